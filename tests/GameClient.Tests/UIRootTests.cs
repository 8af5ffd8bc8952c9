/*
 * UI root tests and their shared helpers. UIRootKit sets non-public fields by reflection,
 * registers assets as the results of a loaded bundle, creates sized RectTransform objects under
 * the UI root or a given parent, and projects a rect's centre to screen pixels. UIRootTests checks
 * two things. A Lua script can load a layout prefab through the asset manager, put it under the
 * root and raycast it. The UI size and scale factor follow the screen resolution.
 */
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace GameClient.Tests
{
    // Helpers of the UI tests: assets made as Unity loads them (serialized fields, cached as a loaded bundle's).
    static class UIRootKit
    {
        public static void Set(object o, string field, object v)
        {
            // Walks the type and each of its base types, so a private field declared in a base
            // class is reached; a name found at no level is ignored.
            for (var t = o.GetType(); t != null; t = t.BaseType)
                t.GetField(field, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)?.SetValue(o, v);
        }

        /// <summary>
        /// Registers o as the loaded result of that asset in that bundle, so later loads find it
        /// there.
        /// </summary>
        public static void Put(string bundle, string asset, Object o) => AssetManager.Instance.GetBundleInfo(bundle).SetAssetResult(asset, o);

        public static T Add<T>(Transform parent = null, float w = 200, float h = 60) where T : Component
        {
            var rt = (RectTransform)new GameObject(typeof(T).Name, typeof(RectTransform)).transform;
            // Without a parent the object goes under the UI root; SetParent with false keeps its
            // local values.
            if (parent == null) UIManager.GetInstance().AddToUIRoot(rt); else rt.SetParent(parent, false);
            rt.sizeDelta = new Vector2(w, h);
            return rt.gameObject.AddComponent<T>();
        }

        public static Vector2 At(Transform t)
        {
            var c = new Vector3[4];
            ((RectTransform)t).GetWorldCorners(c);
            // c[0] and c[2] are opposite corners, so their midpoint is the rect's centre,
            // projected by the UI camera.
            return UIManager.GetInstance().GetCamera().WorldToScreenPoint((c[0] + c[2]) / 2);
        }
    }

    public class UIRootTests
    {
        [Fact]
        public void ScriptBuildsALayoutUnderTheUIRootAndRaycastsIt()
        {
            // The settings point script loading at the Scripts folder under the data path, where
            // main.lua is written below.
            TestGame.Reset("{\"ScriptRawMode\": \"true\", \"ScriptRawPath\": \"Scripts\"}");
            // At 2400x1080 a design unit is 1.5 pixels: the layout, reparented in the frame it was made, keeps its authored place.
            EngineHost.ScreenWidth = 2400;
            EngineHost.ScreenHeight = 1080;
            UIManager.GetInstance().Start();
            // The prefab is an asset: it sits in no live scene. Three nested images, each half its parent's size.
            var assets = new GameObject("assets");
            assets.SetActive(false);
            var prefab = new GameObject("login", typeof(RectTransform), typeof(Canvas), typeof(CanvasScaler), typeof(GraphicRaycaster)).transform;
            prefab.SetParent(assets.transform);
            Transform parent = prefab;
            // Each image is a child of the previous one, at default centred anchors: 400, then
            // 200, then 100 units square.
            foreach (int size in new[] { 400, 200, 100 }) parent = UIRootKit.Add<Image>(parent, size, size).transform;
            var desc = ScriptableObject.CreateInstance<UIPrefabDesc>();
            // Fills the desc's private prefab field as Unity's loader would.
            UIRootKit.Set(desc, "_uiPrefab", prefab.gameObject);
            // Registered under the bundle and asset names that the script asks for.
            UIRootKit.Put("ui/login.ab", "login", desc);
            // A minimal main script lets StartLoadScript complete.
            TestGame.WriteFile(Path.Combine(TestGame.DataPath, "Scripts/main.lua"), System.Text.Encoding.UTF8.GetBytes("return {}"));
            var scripts = ScriptManager.GetInstance();
            scripts.Init();
            scripts.StartLoadScript();

            // Raycast takes screen pixels. (1200, 540) is the screen centre and hits the innermost
            // image. 225 px right is 150 design units at 1.5 px each: outside the 100 and 200
            // images (half-widths 50 and 100) but inside the 400 one. (5, 5) hits nothing. An
            // unknown asset name gives nil.
            var r = (SLua.LuaTable)scripts.GetLuaState().doString(
                "local ui = GameClient.UIManager.GetInstance()\n" +
                "local t, d = ui:CreateLayout('ui/login.ab', 'login')\n" +
                "ui:AddToUIRoot(t)\n" +
                "return { t, d, ui:Raycast(1200, 540), ui:Raycast(1200 + 225, 540), ui:Raycast(5, 5), ui:CreateLayout('ui/login.ab', 'none') }");

            // The Lua table is 1-based: r[1] is the layout's transform and r[2] its desc.
            var layout = (Transform)r[1];
            Assert.Same(desc, r[2]);
            Assert.Equal("_UIRoot", layout.parent.name);
            // The created layout canvas sorts on its own and renders through the UI camera.
            Assert.True(layout.GetComponent<Canvas>().overrideSorting);
            Assert.Same(UIManager.GetInstance().GetCamera(), layout.GetComponent<Canvas>().worldCamera);
            // Parents come before children in this list, so images[0] is the 400 image and
            // images[2] the 100 image.
            var images = layout.GetComponentsInChildren<Image>();
            Assert.Equal(3, images.Length);
            Assert.Same(images[2].gameObject, r[3]);
            Assert.Same(images[0].gameObject, r[4]);
            Assert.Null(r[5]);
            Assert.Null(r[6]);
        }

        /// <summary>
        /// In these cases the UI size is the screen divided by min(w/1280, h/720). For example,
        /// 2400x1080 gives min(1.875, 1.5) = 1.5, so 1600x720. The factor equals 720 divided by the
        /// UI height.
        /// </summary>
        [Theory]
        [InlineData(2400, 1080, 1600, 720, 1)]
        [InlineData(1280, 960, 1280, 960, 0.75)]
        [InlineData(640, 360, 1280, 720, 1)]
        public void UISizeAndScaleFactorFollowTheScreen(int w, int h, float uiW, float uiH, float factor)
        {
            TestGame.Reset();
            EngineHost.ScreenWidth = w;
            EngineHost.ScreenHeight = h;
            UIManager.GetInstance().Start();
            // Forces the canvas scaler to apply the new screen size before the sizes are read.
            Canvas.ForceUpdateCanvases();
            UIManager.GetInstance().GetFullScreenUISize(out float width, out float height);
            UIManager.GetInstance().GetUIScaleFactor(out float f);
            Assert.Equal(uiW, width, 3);
            Assert.Equal(uiH, height, 3);
            Assert.Equal(factor, f, 3);
            // The root under the UI camera must have the same size as the reported UI size.
            var root = (RectTransform)UIManager.GetInstance().GetCamera().transform.Find("_UIRoot");
            Assert.Equal(uiW, root.rect.width, 3);
            Assert.Equal(uiH, root.rect.height, 3);
        }
    }
}
