/*
 * Checks the asset manager as the game drives it, from C# and from Lua. AssetKit writes zip
 * bundles into the streaming assets folder and starts the manager with a component that updates it
 * every frame. Each test then queues requests, runs frames until the task count falls to zero, and
 * reads back finished requests, reference counts and loaded assets. Unloading a request is
 * expected to release its bundle, and a later load is expected to read the file again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using SLua;
using UnityEngine;
using Xunit;

namespace GameClient.Tests
{
    // Helpers of the asset, descriptor and material tests.
    static class AssetKit
    {
        // A bundle as the stand-in reads it: a zip whose entry X holds "X text", and entry "X=text" holds text.
        public static void Bundle(string name, params string[] entries)
        {
            // The folder is created first, because File.Create fails when its directory does not
            // exist.
            Directory.CreateDirectory(AssetConfig.StreamingAssetsPath);
            using (var z = new ZipOutputStream(File.Create(AssetConfig.StreamingAssetsPath + name)))
                foreach (string e in entries)
                {
                    // For example "x" becomes entry x holding "x text", and "a.json={...}" becomes
                    // entry a.json holding only the part after the first '='.
                    int i = e.IndexOf('=');
                    z.PutNextEntry(new ZipEntry(i < 0 ? e : e.Remove(i)));
                    byte[] b = Encoding.UTF8.GetBytes(i < 0 ? e + " text" : e.Substring(i + 1));
                    z.Write(b, 0, b.Length);
                }
        }

        // What AppDelegate does for the asset manager: started, updated every frame, coroutines on a component.
        public static AssetManager Start(string config = null)
        {
            // Reset comes first with the optional JSON config. The coroutine hook is then set
            // before Start, so any coroutine the manager starts runs on the "app" object, which
            // also carries the AssetDriver that updates the manager.
            TestGame.Reset(config);
            AppInterface.StartCoroutine = new GameObject("app").AddComponent<AssetDriver>().StartCoroutine;
            AssetManager.Instance.Start();
            return AssetManager.Instance;
        }

        public static LuaState Lua()
        {
            // Any Lua error is turned into an exception, so a failing script fails the test
            // instead of only being reported.
            LuaState.errorDelegate = e => throw new Exception(e);
            var svr = new LuaSvr();
            svr.init(null, null);
            return svr.luaState;
        }

        // A descriptor asset with its serialized fields (name, value, ...), handed to a bundle's cache as the loader does.
        public static T Desc<T>(string bundle, string asset, params object[] fields) where T : ScriptableObject
        {
            // Fields come in name, value pairs and must be private instance fields of T. An odd
            // count makes the last name read past the array.
            T d = ScriptableObject.CreateInstance<T>();
            for (int i = 0; i < fields.Length; i += 2)
                typeof(T).GetField((string)fields[i], BindingFlags.NonPublic | BindingFlags.Instance).SetValue(d, fields[i + 1]);
            // The descriptor is stored as the named asset's result in that bundle's cache, so
            // later lookups find it without loading any file.
            AssetManager.Instance.GetBundleInfo(bundle).SetAssetResult(asset, d);
            return d;
        }

        public static object Call(LuaState lua, string fn, params object[] args)
        {
            // Prefixing "return " makes doString yield the named global function itself, which is
            // then called with the arguments.
            return ((LuaFunction)lua.doString("return " + fn)).call(args);
        }
    }

    class AssetDriver : MonoBehaviour
    {
        /// <summary>
        /// This per-frame update is what moves queued tasks forward while TestGame runs frames.
        /// </summary>
        void Update() { AssetManager.Instance.Update(); }
    }

    public class AssetTests
    {
        [Fact]
        public void ScriptLoadsABundleAssetAfterItsDependencyAndReleasesIt()
        {
            using (var server = new TestServer())
            {
                server.AddServerInfo();
                // Scripts are read raw from the Scripts folder under the data path, and RootUrl
                // points at the test server's info path.
                TestGame.Reset("{\"ScriptRawMode\": \"true\", \"ScriptRawPath\": \"Scripts\", \"DitchID\": \"7\", \"RootUrl\": \"" + server.Url + "info\"}");
                AssetKit.Bundle("s_dep.ab", "d");
                AssetKit.Bundle("s_ui.ab", "hello");
                TestGame.WriteFile(Path.Combine(TestGame.DataPath, "Scripts/main.lua"), Encoding.UTF8.GetBytes(
                    "local M = GameClient.AssetManager.GetInstance()\nlog = ''\n" +
                    "return { Init = function() end, Preload = function() return 1 end, UpdatePreload = function() return 1 end,\n" +
                    "  Start = function() M:InitDependency('s_ui.ab', {'s_dep.ab'}); id = M:LoadAssetAsync('s_ui.ab', 'hello'); M:Unload(M:LoadAssetAsync('s_ui.ab', 'hello')) end,\n" +
                    "  Update = function() local r, ok = M:GetFinishRequest()\n" +
                    "    if r ~= 0 then log = log .. (r == id and 'id' or r) .. tostring(ok) .. M:GetBundleNum() .. tostring(M:GetTextAsset('s_ui.ab', 'hello') ~= nil) .. ';'; M:Unload(r) end end }"));
                new GameObject("GameClient").AddComponent<GameClient>();
                AssetManager m = AssetManager.Instance;
                // Two bundles, the dependency and s_ui.ab, must be loaded at the same time before
                // the first unload drops both.
                Assert.True(TestGame.RunUntil(() => m.GetBundleNum() == 2));
                Assert.True(TestGame.RunUntil(() => m.GetBundleNum() == 0 && m.GetTaskNum() == 0));
                // The extra frames show that no further request is reported after the bundles are
                // gone.
                TestGame.RunUntil(() => false, 5);

                Assert.Equal("idtrue2true;", Singleton<ScriptManager>.Instance.GetLuaState().doString("return log"));
                Assert.Null(m.GetAssetObj("s_ui.ab", "hello"));
            }
        }

        [Fact]
        public void FinishedRequestsReportOnceAndReleasedBundlesUnloadAndLoadAgain()
        {
            AssetManager m = AssetKit.Start();
            AssetKit.Bundle("a.ab", "x");
            // The same asset is requested twice: one of these, dropped, is unloaded after it
            // finishes but before polling, so it is never reported.
            int ok = m.LoadAssetAsync("a.ab", "x"), noEntry = m.LoadAssetAsync("a.ab", "y"), noFile = m.LoadAssetAsync("b.ab", "x"), dropped = m.LoadAssetAsync("a.ab", "x");
            TestGame.RunUntil(() => m.GetTaskNum() == 0);
            m.Unload(dropped);
            var got = new List<string>();
            // Polling drains every finished request until it returns 0. The order is not asserted,
            // so the list is sorted before comparing.
            for (int r; (r = m.GetFinishRequest(out bool s)) != 0;) got.Add(r + ":" + s);
            got.Sort();
            Assert.Equal(new[] { ok + ":True", noEntry + ":False", noFile + ":False" }, got);
            Assert.Equal("x text", m.GetTextAsset("a.ab", "x").text);
            // Only a.ab counts, although b.ab still holds a reference from its failed load, as the
            // debug report shows.
            Assert.Equal(1, m.GetBundleNum());
            m.Debug();
            m.Debug();
            // Debug runs twice but the file holds one report, so each call writes it anew. a.ab
            // has ref 2 from ok and noEntry, while dropped no longer counts.
            string report = File.ReadAllText("asset_debug.txt");
            File.Delete("asset_debug.txt");
            Assert.Equal("Asset Bundle Num: 1\na.ab ref:2 loaded:True success:True\nb.ab ref:1 loaded:True success:False\n", report);

            m.Unload(ok);
            m.Unload(noEntry);
            m.Unload(noFile);
            Assert.True(TestGame.RunUntil(() => m.GetTaskNum() == 0));
            Assert.Equal(0, m.GetBundleNum());
            Assert.Null(m.GetAssetObj("a.ab", "x"));
            // b.ab now exists on disk, and the new request succeeds, so the earlier failure was
            // not kept after its last reference was released.
            AssetKit.Bundle("b.ab", "x");
            int again = m.LoadAssetAsync("b.ab", "x");
            Assert.True(TestGame.RunUntil(() => m.GetTaskNum() == 0));
            Assert.Equal(again, m.GetFinishRequest(out bool success));
            Assert.True(success);
        }

        [Fact]
        public void OneTaskAtATimeLoadsTheBundlesOneAfterTheOther()
        {
            AssetManager m = AssetKit.Start();
            AssetKit.Bundle("a1", "x");
            AssetKit.Bundle("b1", "x");
            m.SetMaxTaskNum(1);
            m.UnloadUnusedAsset();
            m.LoadAssetAsync("a1", "x");
            m.LoadAssetAsync("b1", "x");
            var seen = new List<int> { 0 };
            Assert.True(TestGame.RunUntil(() =>
            {
                // Each change of the bundle count is recorded. With one task at a time the count
                // must step 0, 1, 2 and never jump straight to 2.
                if (seen[seen.Count - 1] != m.GetBundleNum()) seen.Add(m.GetBundleNum());
                return m.GetTaskNum() == 0;
            }));
            Assert.Equal(new[] { 0, 1, 2 }, seen);
        }

        [Fact]
        public void ABundlesDescriptorMakesTheLayoutFromItsPrefabWhichStaysOutOfTheScene()
        {
            AssetManager m = AssetKit.Start();
            AssetKit.Bundle("login.ab", "login.json={'type': 'UIPrefabDesc', '_uiPrefab': 'login_prefab', '_spriteInfoList': [{'_transformPath': 'icon', '_atlasBundleName': 'login.ab', '_spriteName': 'icon'}]}",
                "login_prefab.json={'type': 'GameObject', 'components': [{'type': 'RectTransform'}, {'type': 'Canvas'}], 'children': [{'name': 'icon', 'components': [{'type': 'Image'}]}]}",
                "ui_atlas_desc.json={'type': 'UIAtlasDesc', '_spriteList': [{'type': 'Sprite', 'name': 'icon'}]}");
            foreach (string a in new[] { "login", "login_prefab", "ui_atlas_desc" }) m.LoadAssetAsync("login.ab", a);
            Assert.True(TestGame.RunUntil(() => m.GetTaskNum() == 0));

            Transform t = UIManager.Instance.CreateLayout("login.ab", "login", out UIPrefabDesc desc);
            Assert.True(t.GetComponent<Canvas>().isActiveAndEnabled);
            Assert.Equal("icon", t.Find("icon").GetComponent<UnityEngine.UI.Image>().sprite.name);
            // The layout is built from the loaded prefab, while the prefab itself must stay
            // inactive and out of the scene.
            Assert.False(m.GetGameObject("login.ab", "login_prefab").activeInHierarchy);
        }

        [Fact]
        public void ResourceModeLoadsFromResources()
        {
            AssetManager m = AssetKit.Start("{\"ResRawMode\": \"true\"}");
            // In this mode "ui.ab" maps to the Resources/ui folder, and the asset name has no
            // extension.
            TestGame.WriteFile(Path.Combine(TestGame.DataPath, "Resources/ui/hello.txt"), Encoding.UTF8.GetBytes("hi"));
            int ok = m.LoadAssetAsync("ui.ab", "hello"), missing = m.LoadAssetAsync("ui.ab", "none");
            Assert.True(TestGame.RunUntil(() => m.GetTaskNum() == 0));
            // Requests are expected to finish in the order they were made.
            Assert.Equal(ok, m.GetFinishRequest(out bool s1));
            Assert.Equal(missing, m.GetFinishRequest(out bool s2));
            Assert.True(s1 && !s2);
            Assert.Equal("hi", m.GetTextAsset("ui.ab", "hello").text);
        }

        [Fact]
        public void ScriptReadsStreamingAssetsUntilItsLastRequestIsUnloaded()
        {
            AssetManager m = AssetKit.Start();
            TestGame.WriteFile(Path.Combine(TestGame.StreamingPath, "t.txt"), Encoding.UTF8.GetBytes("hi"));
            // A tiny PNG written as raw bytes; the test below expects its texture height to be 3.
            TestGame.WriteFile(Path.Combine(TestGame.StreamingPath, "t.png"), new byte[] { 0x89, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 2, 0, 0, 0, 3 });
            LuaState lua = AssetKit.Lua();
            // Loading t.png twice gives two separate request ids. poll calls itself until no
            // request is left, storing each ok flag, and returns how many have finished so far.
            lua.doString("M = GameClient.AssetManager.GetInstance()\ndone, cnt = {}, 0\n" +
                "a, b, t, n = M:LoadStreamingAssetAsync('t.png'), M:LoadStreamingAssetAsync('t.png'), M:LoadStreamingAssetAsync('t.txt'), M:LoadStreamingAssetAsync('none.txt')\n" +
                "function poll() local r, ok = M:GetFinishStreamingRequest() if r ~= 0 then done[r], cnt = ok, cnt + 1; return poll() end return cnt end");
            Assert.True(TestGame.RunUntil(() => (long)lua.doString("return poll()") == 4));
            // The chain is true only if every request, the missing file included, reported ok as
            // true; the missing file still yields no text below.
            Assert.Equal(true, lua.doString("return a ~= b and done[a] and done[b] and done[t] and done[n]"));
            Assert.Equal("hi", m.GetText_StreamingAsset("t.txt"));
            Assert.Null(m.GetText_StreamingAsset("none.txt"));

            // The texture stays available while the second request on t.png is held, and goes away
            // once that request is unloaded too.
            lua.doString("M:UnloadStreamingAsset(a)");
            Assert.Equal(3, m.GetTexture2D_StreamingAsset("t.png").height);
            lua.doString("M:UnloadStreamingAsset(b)");
            Assert.Null(m.GetTexture2D_StreamingAsset("t.png"));
        }
    }
}
