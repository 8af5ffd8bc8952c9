/*
 * Descriptor assets are registered with AssetKit.Desc, which fills named private fields of each
 * descriptor under a bundle and asset name. Lua then reaches them through AssetManager. The tests
 * check that layouts, models and particles built from the descriptors get the right sprites,
 * controllers and materials, and that lookups return the same objects that were registered.
 */
using System.Collections.Generic;
using SLua;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace GameClient.Tests
{
    public class DescTests
    {
        /// <summary>
        /// Builds a 4×4 sprite whose name is what atlas lookups match against.
        /// </summary>
        static Sprite NewSprite(string name)
        {
            Sprite s = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero);
            s.name = name;
            return s;
        }

        [Fact]
        public void ScriptCreatesALayoutWhoseImagesTakeTheirAtlasSprites()
        {
            AssetKit.Start();
            Sprite icon = NewSprite("icon");
            // The "atlas_alpha" texture is what GetAlphaTexture('atlas.ab', 'atlas') returns
            // further on.
            Texture2D main = new Texture2D(4, 4) { name = "atlas" }, alpha = new Texture2D(4, 4) { name = "atlas_alpha" };
            var run = new List<Sprite> { icon };
            AssetKit.Desc<UIAtlasDesc>("atlas.ab", "ui_atlas_desc", "_spriteList", new List<Sprite> { icon }, "_textureList", new List<Texture2D> { main, alpha },
                "_animationInfoList", new List<UIAnimationInfo> { new UIAnimationInfo { _animName = "run", _spriteList = run } });
            // Images whose sprite cannot be found in the atlas fall back to this default.
            GameConfig.DefaultSprite = NewSprite("empty");
            var prefab = new GameObject("login");
            new GameObject("icon", typeof(Image)).transform.SetParent(prefab.transform);
            new GameObject("gone", typeof(Image)).transform.SetParent(prefab.transform);
            // The "gone" image asks for sprite "none", which the atlas lacks, so CreateLayout
            // gives it the default sprite.
            AssetKit.Desc<UIPrefabDesc>("login.ab", "login", "_uiPrefab", prefab, "_atlasBundleList", new List<string> { "atlas.ab" },
                "_spriteInfoList", new List<UIPrefabDesc.SpriteInfo> {
                    new UIPrefabDesc.SpriteInfo { _transformPath = "icon", _atlasBundleName = "atlas.ab", _spriteName = "icon" },
                    new UIPrefabDesc.SpriteInfo { _transformPath = "gone", _atlasBundleName = "atlas.ab", _spriteName = "none" } },
                "_transformPathList", new List<UIPrefabDesc.TransformPathInfo> { new UIPrefabDesc.TransformPathInfo { _transformName = "btn", _transformPath = "a/b" } });
            LuaState lua = AssetKit.Lua();
            // CreateLayout returns both the created Transform and the descriptor, as two Lua
            // values.
            lua.doString("A = GameClient.AssetManager.GetInstance()\natlas = A:GetUIAtlasDesc('atlas.ab', 'ui_atlas_desc')\n" +
                "t, d = GameClient.UIManager.GetInstance():CreateLayout('login.ab', 'login')");

            var t = (Transform)lua.doString("return t");
            Assert.Same(icon, t.Find("icon").GetComponent<Image>().sprite);
            Assert.Same(GameConfig.DefaultSprite, t.Find("gone").GetComponent<Image>().sprite);
            // 'btn' maps to the path "a/b", and the atlas bundle shows up as the layout's
            // dependency.
            Assert.Equal("a/b atlas.ab", lua.doString("return d:GetTransformPath('btn') .. ' ' .. d:GetDependBundleList()[1]"));
            Assert.Same(icon, lua.doString("return A:GetSprite('atlas.ab', 'icon')"));
            // A name that is not in _spriteList gives nil rather than an error.
            Assert.Null(lua.doString("return atlas:GetSprite('none')"));
            Assert.Same(alpha, lua.doString("return A:GetAlphaTexture('atlas.ab', 'atlas')"));
            Assert.Same(main, lua.doString("return atlas:GetMainTexture()"));
            Assert.Same(run, lua.doString("return atlas:GetAnimationSprites('run')"));
            // A descriptor registered without _animationInfoList returns null for any animation
            // name.
            Assert.Null(AssetKit.Desc<UIAtlasDesc>("plain.ab", "ui_atlas_desc").GetAnimationSprites("run"));
        }

        [Fact]
        public void ScriptReadsModelParticleAudioAndShaderDescs()
        {
            AssetKit.Start();
            var model = new GameObject("hero", typeof(Animator));
            new GameObject("body", typeof(MeshRenderer)).transform.SetParent(model.transform);
            // The 1.5 length becomes GetAnimTime('run') below.
            var run = new AnimationClip { name = "run", length = 1.5f };
            GameConfig.DefaultAnimatorController = new RuntimeAnimatorController();
            var material = new Material(Shader.Find("Hero")) { name = "armor" };
            // "_meshObjPath" names the child "body", where CreateModelObj adds the
            // MaterialController.
            AssetKit.Desc<ModelPrefabDesc>("hero.ab", "hero", "_modelObj", model, "_animationClipList", new List<AnimationClip> { run },
                "_material", material, "_depBundleList", new List<string> { "tex.ab" }, "_meshObjPath", "body");
            // The music and the sound share the name "a", so GetMusic and GetSound must search
            // separate lists.
            AudioClip bgm = new AudioClip { name = "a" }, hit = new AudioClip { name = "a" };
            AssetKit.Desc<AudioDesc>("audio.ab", "audio", "_musicList", new List<AudioClip> { bgm }, "_soundList", new List<AudioClip> { hit });
            AssetKit.Desc<ShaderDesc>("shader.ab", "shader_desc", "_shaderList", new List<Shader> { Shader.Find("Hero") });
            AssetKit.Desc<ParticleDesc>("fx.ab", "fire", "_prefab", new GameObject("fire"), "_isLoop", true, "_lifeTime", 2f, "_depBundleList", new List<string> { "fx_tex.ab" });
            LuaState lua = AssetKit.Lua();
            lua.doString("A = GameClient.AssetManager.GetInstance()\nm = A:GetModelPrefabDesc('hero.ab', 'hero')\np = A:GetParticleDesc('fx.ab', 'fire')\n" +
                "audio = A:GetAssetObj('audio.ab', 'audio')\nhero, fire = m:CreateModelObj(), p:CreateParticleObj()");

            var hero = (Transform)lua.doString("return hero");
            // CreateModelObj wraps the default controller in an AnimatorOverrideController and
            // maps the "run" clip by name.
            var oc = (AnimatorOverrideController)hero.GetComponent<Animator>().runtimeAnimatorController;
            Assert.Same(GameConfig.DefaultAnimatorController, oc.runtimeAnimatorController);
            Assert.Same(run, oc["run"]);
            Assert.NotNull(hero.Find("body").GetComponent<MaterialController>());
            // Traced: run is 1.5 and the unknown 'walk' gives 0.0. Then come the model dependency,
            // the loop flag, a lifetime of 2.0 and the particle dependency.
            Assert.Equal("1.5 0.0 tex.ab true 2.0 fx_tex.ab", lua.doString(
                "return m:GetAnimTime('run') .. ' ' .. m:GetAnimTime('walk') .. ' ' .. m:GetDependentBundleList()[1] .. ' ' .. tostring(p:IsLoop()) .. ' ' .. p:GetLifeTime() .. ' ' .. p:GetDependentBundleList()[1]"));
            // The particle object is an instantiated copy, so its name carries the "(Clone)"
            // suffix.
            Assert.Equal("fire(Clone)", ((Transform)lua.doString("return fire")).name);
            Assert.Equal("armor(Clone)", ((Material)lua.doString("return m:CreateMaterial()")).name);
            Assert.Same(bgm, lua.doString("return audio:GetMusic('a')"));
            Assert.Same(hit, lua.doString("return audio:GetSound('a')"));
            Assert.Same(Shader.Find("Hero"), lua.doString("return A:GetShaderDesc('shader.ab', 'shader_desc'):GetShader('Hero')"));
        }
    }
}
