/*
 * Component behaviour from the game's effect, camera, GameObject and UI helpers is checked on
 * objects built in code. UI rectangles come from ScrollViewTests.UI. The tests check Animator
 * speeds and ParticleSystem state, clip values copied into a material, Lua render callbacks, and
 * the geometry helpers, using a 1280×720 screen centred at 640, 360.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static GameClient.Tests.ScrollViewTests;

namespace GameClient.Tests
{
    public class EffectTests
    {
        /// <summary>
        /// Creates a child GameObject holding a new component of type T.
        /// </summary>
        static T Child<T>(GameObject parent) where T : Component
        {
            var c = new GameObject("Child").AddComponent<T>();
            c.transform.SetParent(parent.transform);
            return c;
        }

        [Fact]
        public void EffectControllerStopsPausesPlaysAndReplaysItsParts()
        {
            TestGame.Reset();
            var fx = new GameObject("Effect");
            Animator shown = Child<Animator>(fx), hidden = Child<Animator>(fx);
            var particles = Child<ParticleSystem>(fx);
            var effect = fx.AddComponent<EffectController>();

            // Stopping sets Animator speed to 0 and leaves the particles neither playing nor
            // paused.
            effect.StopParticle();
            Assert.True(shown.speed == 0 && !particles.isPlaying && !particles.isPaused);
            effect.PlayParticle();
            Assert.True(shown.speed == 1 && particles.isPlaying);
            effect.PauseParticle();
            Assert.True(hidden.speed == 0 && particles.isPaused);
            // The inactive animator is skipped by ReplayParticle, so its speed stays 0 while the
            // active one returns to 1.
            hidden.gameObject.SetActive(false);
            effect.ReplayParticle();
            Assert.True(shown.speed == 1 && hidden.speed == 0 && particles.isPlaying);
        }

        [Fact]
        public void UIEffectClipsItsParticlesToTheMaskItIsPutUnder()
        {
            TestGame.Reset();
            // A 200×100 RectMask2D centred on the canvas.
            var mask = UI(UI(null, 0, 0, typeof(Canvas)), 200, 100, typeof(RectMask2D));
            Canvas.ForceUpdateCanvases();
            var fx = new GameObject("UIEffect");
            MeshRenderer clipped = Child<MeshRenderer>(fx), plain = Child<MeshRenderer>(fx);
            var clip = new Material(Shader.Find("Particles/Clip"));
            // The clip bounds start at zero, so any nonzero value below must come from the
            // controller.
            foreach (var p in new[] { "_MinX", "_MinY", "_MaxX", "_MaxY" }) clip.SetFloat(Shader.PropertyToID(p), 0);
            clipped.sharedMaterial = clip;
            plain.sharedMaterial = new Material(Shader.Find("Particles/Plain"));
            fx.AddComponent<UIEffectController>();
            // Parenting after the component is added is what makes the controller clip to the
            // mask.
            fx.transform.SetParent(mask, false);

            var own = clipped.sharedMaterial;
            // The controller gives the renderer its own material copy and leaves the shared one
            // alone.
            Assert.NotSame(clip, own);
            // Traced: centre 640, 360 with half sizes 100 and 50 gives x from 540 to 740 and y
            // from 310 to 410.
            Assert.Equal(new[] { 540f, 310, 740, 410 }, new[] { "_MinX", "_MinY", "_MaxX", "_MaxY" }.Select(p => own.GetFloat(Shader.PropertyToID(p))));
            Assert.Equal(0, clip.GetFloat(Shader.PropertyToID("_MaxX")));
            // The renderer whose material has no clip properties is left without them.
            Assert.False(plain.sharedMaterial.HasProperty(Shader.PropertyToID("_MinX")));
            Object.Destroy(fx);
            EngineHost.RunFrame();
            // The copied material is destroyed together with the effect.
            Assert.True(own == null);
        }

        [Fact]
        public void PostEffectorCallsTheLuaCallbacksOnEachRenderedFrame()
        {
            TestGame.Reset();
            var camera = new GameObject("Camera").AddComponent<Camera>();
            camera.targetTexture = new RenderTexture(64, 32, 0);
            var svr = new SLua.LuaSvr();
            svr.init(null, null);
            // The target is passed in, so the image callback counts a frame only when dst is the
            // camera's render texture.
            var setup = (SLua.LuaFunction)svr.luaState.doString(@"pre, images = 0, 0
return function(pe, target)
  pe:SetPreRenderCallback(function() pre = pre + 1 end)
  pe:SetRenderImageCallback(function(src, dst) if src ~= nil and dst == target then images = images + 1 end end)
end");
            setup.call(camera.gameObject.AddComponent<PostEffector>(), camera.targetTexture);
            EngineHost.RunFrame();
            EngineHost.RunFrame();

            // Two frames give exactly two pre-render calls and two image calls.
            Assert.Equal(2L, svr.luaState.doString("return pre"));
            Assert.Equal(2L, svr.luaState.doString("return images"));
        }

        [Fact]
        public void HelpersDoWhatScriptsAskOfThem()
        {
            TestGame.Reset();
            var camera = new GameObject("Camera").AddComponent<Camera>();
            var billboard = new GameObject("Billboard").AddComponent<Billboard>();
            billboard._followCameraTransform = camera.transform;
            camera.transform.rotation = Quaternion.Euler(0, 90, 0);
            EngineHost.RunFrame();
            Assert.Equal(90, billboard.transform.rotation.eulerAngles.y, 3);
            camera.CameraToWorldDir2D(0, 1, out float x, out float z);
            // With yaw 90, forward input (0, 1) maps to world direction (1, 0).
            Assert.True(new Vector2(x, z) == new Vector2(1, 0));
            camera.transform.rotation = Quaternion.Euler(90, 0, 0);
            camera.CameraToWorldDir2D(0, 1, out x, out z);
            // Looking straight down, the flattened direction is zero.
            Assert.Equal(Vector2.zero, new Vector2(x, z));
            // The expected value is the half screen height of 360 divided by tan 30°, half of the
            // default 60° field of view.
            Assert.Equal(360 / Mathf.Tan(30 * Mathf.Deg2Rad), camera.GetSceneUIDistance(1), 3);
            camera.transform.rotation = Quaternion.identity;
            camera.WorldToScreenPos(0, 0, 10, out x, out z);
            // A point straight ahead at depth 10 projects to the screen centre.
            Assert.True(new Vector2(x, z) == new Vector2(640, 360));
            var rect = UI(UI(null, 0, 0, typeof(Canvas)), 200, 100);
            Canvas.ForceUpdateCanvases();
            // The rect spans x 540 to 740, so 735 is inside and 745 is outside, with a null camera
            // used for overlay UI.
            Assert.True(((Camera)null).IsTouchInsideUI(rect, 735, 405));
            Assert.False(((Camera)null).IsTouchInsideUI(rect, 745, 405));
            ((Camera)null).ScreenToUIPos(rect, 700, 400, out x, out z);
            // Local position equals the screen point minus the centre: 700 − 640 = 60 and 400 −
            // 360 = 40.
            Assert.True(new Vector2(x, z) == new Vector2(60, 40));

            var go = new GameObject("Model");
            var child = new GameObject("Part");
            child.SetParent(go, false);
            go.transform.localScale = Vector3.one * 2;
            go.transform.position = Vector3.one;
            go.SetActive(false);
            // Reset reactivates the object and restores unit scale and the origin position.
            go.Reset();
            Assert.True(go.activeSelf && go.transform.localScale == Vector3.one && go.transform.position == Vector3.zero);
            // Without the second argument, SetLayer leaves the child's layer as it was.
            Assert.Equal(0, go.SetLayer(5));
            Assert.Equal(0, child.layer);
            go.SetLayer(3, true);
            Assert.Equal(3, child.layer);
            var image = UI(rect, 10, 10, typeof(Image));
            GameConfig.DefaultSprite = Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), Vector2.zero);
            // An atlas that was never loaded leaves the image with the default sprite.
            image.SetSprite("missing_atlas", "icon");
            Assert.Same(GameConfig.DefaultSprite, image.GetComponent<Image>().sprite);
        }
    }
}
