/*
 * Exercises the material controller that models created from a prefab desc carry, driven from Lua
 * and from C#. Model registers the material and shader-rule descs and a hero prefab with AssetKit;
 * each test starts MaterialManager with those descs, creates the model, toggles and tweens common
 * materials and reads back the renderer's shared materials. Destroying the model, or calling
 * ClearAllMaterial(true), returns common materials to MaterialManager's pool, so CreateMaterial
 * later hands out the same instance.
 */
using System.Collections.Generic;
using System.Linq;
using SLua;
using UnityEngine;
using Xunit;

namespace GameClient.Tests
{
    public class MaterialTests
    {
        /// <summary>
        /// Assertions compare these by reference, to show which source a renderer or material took
        /// them from.
        /// </summary>
        static readonly Texture2D SkinTex = new Texture2D(4, 4), ArmorTex = new Texture2D(4, 4);
        static readonly Mesh Armor = new Mesh();

        static Material Mat(string name, string shader, Texture2D tex)
        {
            var m = new Material(Shader.Find(shader)) { name = name };
            m.SetTexture("_MainTex", tex);
            return m;
        }

        static MaterialDesc.MaterialItem Item(string name, int priority, int slot)
        {
            // Every common material uses the "Glow" shader and has no texture, so the one shader
            // rule registered in Model governs each of them.
            return new MaterialDesc.MaterialItem { _material = Mat(name, "Glow", null), _priority = priority, _slot = slot };
        }

        // The material and shader-rule descs in "mat.ab" and a model whose "body" renders the skin material.
        static ModelPrefabDesc Model()
        {
            AssetKit.Start();
            // ice (priority 2) outranks fire (priority 1) for slot 0, while glow is alone in slot
            // 1.
            AssetKit.Desc<MaterialDesc>("mat.ab", "material_desc", "_materialList", new List<MaterialDesc.MaterialItem> { Item("glow", 1, 1), Item("ice", 2, 0), Item("fire", 1, 0) });
            var props = new List<ShaderRuleDesc.ShaderProperty> { new ShaderRuleDesc.ShaderProperty { _propertyName = "_MainTex", _propertyType = ShaderRuleDesc.ShaderPropType.Texture } };
            // For "Glow" materials, _MainTex is a rule property, which is how a common material
            // picks up the main material's texture.
            AssetKit.Desc<ShaderRuleDesc>("mat.ab", "shader_rule_desc", "_shaderRuleList", new List<ShaderRuleDesc.ShaderRuleItem> { new ShaderRuleDesc.ShaderRuleItem { _shaderName = "Glow", _extendPropList = props } });
            var model = new GameObject("hero");
            new GameObject("body", typeof(SkinnedMeshRenderer)).transform.SetParent(model.transform);
            model.GetComponentInChildren<Renderer>().sharedMaterial = Mat("skin", "Hero", SkinTex);
            return AssetKit.Desc<ModelPrefabDesc>("hero.ab", "hero", "_modelObj", model, "_material", Mat("armor", "Hero", ArmorTex), "_mesh", Armor, "_meshObjPath", "body");
        }

        [Fact]
        public void ScriptShowsACommonMaterialTweensItAndItsPooledCopyReturnsOnDestroy()
        {
            Model();
            LuaState lua = AssetKit.Lua();
            lua.doString("A, MM = GameClient.AssetManager.GetInstance(), GameClient.MaterialManager.GetInstance()\n" +
                "MM:Start(A:GetAssetObj('mat.ab', 'material_desc'), A:GetAssetObj('mat.ab', 'shader_rule_desc'))\n" +
                "hero = A:GetModelPrefabDesc('hero.ab', 'hero'):CreateModelObj()");
            var hero = (Transform)lua.doString("return hero");
            Renderer r = hero.GetComponentInChildren<Renderer>();
            int f = Shader.PropertyToID("_Power"), c = Shader.PropertyToID("_Tint"), i = Shader.PropertyToID("_Steps");
            // Each call tweens one property of glow; the values after 0.5 go from 0 to 1, from all
            // zeros to all ones, and from 0 to 10.
            AssetKit.Call(lua, "function(mc, f, c, i) mc:SetCommonMaterial('glow', true); mc:DoCommonMaterialFloat('glow', f, 0.5, 0, 1)\n" +
                "mc:DoCommonMaterialColor('glow', c, 0.5, 0, 0, 0, 0, 1, 1, 1, 1); mc:DoCommonMaterialInt('glow', i, 0.5, 0, 10) end",
                r.GetComponent<MaterialController>(), f, c, i);

            Material glow = r.sharedMaterials[1];
            // The main material shows as an instance, and glow as a clone added after it in slot
            // 1.
            Assert.Equal("skin (Instance) glow(Clone)", string.Join(" ", r.sharedMaterials.Select(m => m.name)));
            Assert.Same(SkinTex, glow.GetTexture("_MainTex"));
            // With a condition that never holds, RunUntil just runs that many frames; after 15
            // frames each tween is near its midpoint, hence the tolerances.
            TestGame.RunUntil(() => false, 15);
            Assert.Equal(0.5f, glow.GetFloat(f), 1);
            Assert.Equal(0.5f, glow.GetColor(c).b, 1);
            Assert.InRange(glow.GetInt(i), 4, 6);
            TestGame.RunUntil(() => false, 20);
            Assert.Equal(new object[] { 1f, Color.white, 10 }, new object[] { glow.GetFloat(f), glow.GetColor(c), glow.GetInt(i) });

            Object.Destroy(hero.gameObject);
            TestGame.RunUntil(() => false, 1);
            // One frame after the destroy, the pooled instance comes back with priority and slot
            // 1, as listed in Model, and with its copied texture cleared.
            Assert.Same(glow, lua.doString("m, p, s = MM:CreateMaterial('glow') return m"));
            Assert.Equal("1 1", lua.doString("return p .. ' ' .. s"));
            Assert.Null(glow.GetTexture("_MainTex"));
        }

        [Fact]
        public void HighestPriorityEnabledMaterialShowsInItsSlotAndRulesFollowTheMainMaterial()
        {
            ModelPrefabDesc desc = Model();
            MaterialManager.Instance.Start(AssetManager.Instance.GetAssetObjWithType<MaterialDesc>("mat.ab", "material_desc"), AssetManager.Instance.GetAssetObjWithType<ShaderRuleDesc>("mat.ab", "shader_rule_desc"));
            Transform body = desc.CreateModelObj().Find("body");
            var mc = body.GetComponent<MaterialController>();
            var r = body.GetComponent<Renderer>();
            var steps = new List<string>();
            System.Action<string, bool> set = (name, on) => { mc.SetCommonMaterial(name, on); steps.Add(string.Join(" ", r.sharedMaterials.Select(m => m.name))); };
            set("fire", true);
            set("ice", true);
            set("fire", false);
            set("fire", true);
            set("ice", false);
            set("glow", true);
            // Slot 0 shows only the highest-priority enabled material, in place of the main one:
            // ice beats fire, turning fire off under ice changes nothing, and fire returns once
            // ice goes off.
            Assert.Equal(new[] { "fire(Clone)", "ice(Clone)", "ice(Clone)", "ice(Clone)", "fire(Clone)", "fire(Clone) glow(Clone)" }, steps);

            Material glow = r.sharedMaterials[1];
            // ChangeAvatar gives body the armor mesh and main material, and the rule copies the
            // new _MainTex into glow.
            desc.ChangeAvatar(body.parent, body);
            Assert.Same(Armor, ((SkinnedMeshRenderer)r).sharedMesh);
            Assert.Same(ArmorTex, glow.GetTexture("_MainTex"));
            // With false, common materials leave the renderer but stay with the controller, so
            // enabling glow again brings back the same instance.
            mc.ClearAllMaterial(false);
            Assert.Equal("armor(Clone)", r.sharedMaterials.Single().name);
            set("glow", true);
            Assert.Same(glow, r.sharedMaterials[1]);
            // With true, glow goes back to the pool, which hands it out again after a frame.
            mc.ClearAllMaterial(true);
            TestGame.RunUntil(() => false, 1);
            Assert.Same(glow, MaterialManager.Instance.CreateMaterial("glow", out _, out _));
            Assert.Equal("armor(Clone)", r.sharedMaterials.Single().name);

            // A second original material keeps its own look when the main material changes.
            var two = new GameObject("two", typeof(MeshRenderer)).GetComponent<Renderer>();
            two.sharedMaterials = new[] { Mat("skin", "Hero", SkinTex), Mat("aura", "Glow", SkinTex) };
            two.gameObject.AddComponent<MaterialController>().SetMainMaterial(Mat("armor", "Hero", ArmorTex));
            Assert.Same(SkinTex, two.sharedMaterials[1].GetTexture("_MainTex"));
        }
    }
}
