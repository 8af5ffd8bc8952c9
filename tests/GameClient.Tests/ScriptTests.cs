/*
 * LuaGame boots the game on a fresh engine with generated Lua scripts, either as loose files or
 * zipped into data.ab. It returns the ScriptManager's Lua state once PlayingState is entered or
 * main.lua has failed to load. ScriptTests uses it to check module loading, the per-frame Update,
 * CallFunction with different argument counts, error logging and __G__TRACEBACK__, garbage
 * collection, Lua tracebacks and the unhandled-exception file. Log is shared and cleared on each
 * Start, so assertions see only the latest run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using SLua;
using UnityEngine;
using Xunit;

namespace GameClient.Tests
{
    /// <summary>
    /// Starts the game on a fresh engine with the scripts main.lua (the global table M, whose Preload,
    /// UpdatePreload and Update are set before body runs) and a/b.lua, loose or in data.ab, and runs
    /// it into PlayingState. Log holds the messages logged since.
    /// </summary>
    public static class LuaGame
    {
        public static readonly TestServer Server = new TestServer();
        public static readonly List<string> Log = new List<string>();

        static LuaGame()
        {
            // Registered once per process; Start clears the list rather than hooking again.
            Application.logMessageReceived += (msg, stack, type) => Log.Add(msg);
        }

        public static LuaState Start(string body, bool bundle = false)
        {
            Server.AddServerInfo();
            // !bundle prints as "True" or "False", so ScriptRawMode is "False" exactly when the
            // bundle is used.
            TestGame.Reset("{\"LogEnable\": \"true\", \"DitchID\": \"7\", \"ScriptRawPath\": \"Scripts\", \"ScriptRawMode\": \"" + !bundle + "\", \"RootUrl\": \"" + Server.Url + "info\"}");
            var files = new Dictionary<string, byte[]>
            {
                { "main.lua", Encoding.UTF8.GetBytes("M = {Preload = function() return 0 end, UpdatePreload = function() return 0 end, Update = function() end}\n" + body + "\nreturn M") },
                { "a/b.lua", Encoding.UTF8.GetBytes("return {v = 'ab'}") }
            };
            // The bundle is a zip holding one entry, "data", which is itself a zip of the script
            // files.
            if (bundle) TestGame.WriteFile(Path.Combine(TestGame.StreamingPath, "android/data.ab"), Zip(new Dictionary<string, byte[]> { { "data", Zip(files) } }));
            else foreach (var f in files) TestGame.WriteFile(Path.Combine(TestGame.DataPath, "Scripts", f.Key), f.Value);
            Log.Clear();
            new GameObject("GameClient").AddComponent<GameClient>();
            TestGame.RunUntil(() => Log.Contains("GameClient PlayingState Enter!") || Log.Contains("ScriptManager: Load main.lua Error!"));
            TestGame.RunUntil(() => false, 2);
            return Singleton<ScriptManager>.Instance.GetLuaState();
        }

        static byte[] Zip(Dictionary<string, byte[]> files)
        {
            var m = new MemoryStream();
            // Disposing the ZipOutputStream finishes the archive and closes m; ToArray still works
            // on a closed MemoryStream.
            using (var z = new ZipOutputStream(m))
                foreach (var f in files)
                {
                    z.PutNextEntry(new ZipEntry(f.Key));
                    z.Write(f.Value, 0, f.Value.Length);
                }
            return m.ToArray();
        }
    }

    public class ScriptTests
    {
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ScriptsLoadLooseOrFromTheBundleAndAreCalledInEachForm(bool bundle)
        {
            var lua = LuaGame.Start("local b = require('a.b')\nfunction M.Start() started = b.v end\nn = 0\nfunction M.Update() n = n + 1 end\n" +
                "function M.F(...) last = select('#', ...) .. table.concat({...}, ',') return last end", bundle);
            var sm = Singleton<ScriptManager>.Instance;
            object ret;

            Assert.Equal("ab", lua.doString("return started"));
            long n = (long)lua.doString("return n");
            TestGame.RunUntil(() => false, 3);
            // Update runs once per frame, so three frames add exactly 3.
            Assert.Equal(n + 3, lua.doString("return n"));
            Assert.True(sm.CallFunction("F"));
            // F stores the argument count followed by the arguments joined by commas: no arguments
            // give "0", and ("a", 2) gives "2a,2".
            Assert.Equal("0", lua.doString("return last"));
            Assert.True(sm.CallFunction("F", "a"));
            Assert.Equal("1a", lua.doString("return last"));
            Assert.True(sm.CallFunction("F", "a", 2));
            Assert.Equal("2a,2", lua.doString("return last"));
            Assert.True(sm.CallFunction("F", out ret));
            Assert.Equal("0", ret);
            // A missing function reports false rather than throwing.
            Assert.False(sm.CallFunction("G", out ret));
        }

        [Fact]
        public void ErrorsAreLoggedAndOnceLoadedPassedToTraceback()
        {
            LuaGame.Start("function __G__TRACEBACK__(e) tb = e end\nerror('early')");
            Assert.Contains(LuaGame.Log, m => m.StartsWith("main.lua:3: early"));
            Assert.Contains("ScriptManager: Load main.lua Error!", LuaGame.Log);
            // A load error is logged but not passed to __G__TRACEBACK__, even though the script
            // defined it before failing.
            Assert.Null(Singleton<ScriptManager>.Instance.GetLuaState().doString("return tb"));

            var lua = LuaGame.Start("function M.Update() if boom then boom = nil error('late') end end");
            int top = LuaDLL.lua_gettop(lua.L);
            lua.doString("boom = true");
            EngineHost.RunFrame();
            Assert.Contains(LuaGame.Log, m => m.StartsWith("main.lua:2: late"));
            lua.doString("function __G__TRACEBACK__(e) tb = e end boom = true");
            EngineHost.RunFrame();
            Assert.StartsWith("main.lua:2: late", (string)lua.doString("return tb"));
            lua.doString("__G__TRACEBACK__ = 1 boom = true");
            EngineHost.RunFrame();
            // A __G__TRACEBACK__ that is not a function still leaves no values behind on the Lua
            // stack.
            Assert.Equal(top, LuaDLL.lua_gettop(lua.L));
        }

        [Fact]
        public void GcCallsTracebackAndTheUnhandledExceptionFile()
        {
            var lua = LuaGame.Start("function M.Where() local t = GameClient.ScriptManager.GetInstance():GetLuaTraceback() return t end");
            var sm = Singleton<ScriptManager>.Instance;
            object ret;

            sm.RunGC();
            int start = sm.GetMemory();
            lua.doString("for j = 1, 5 do junk = {} for i = 1, 20000 do junk[i] = {} end end junk = nil");
            // PlayingState stopped the collector, so all five batches stay until RunGC.
            Assert.True(sm.GetMemory() > start + 4000);
            // RunGC() returns 0 after freeing all five batches; RunGC(1 << 20) returns 1 and frees
            // the one batch as well.
            Assert.Equal(0, sm.RunGC());
            Assert.True(sm.GetMemory() < start + 100);
            lua.doString("junk = {} for i = 1, 20000 do junk[i] = {} end junk = nil");
            Assert.Equal(1, sm.RunGC(1 << 20));
            Assert.True(sm.GetMemory() < start + 100);

            int top = LuaDLL.lua_gettop(lua.L);
            Assert.True(sm.CallFunction("Where", out ret));
            Assert.Contains("main.lua:2: in ", (string)ret);
            // Fetching the traceback through CallFunction leaves the stack height unchanged.
            Assert.Equal(top, LuaDLL.lua_gettop(lua.L));

            // Reads the UnhandledException event's delegate from AppDomain's private field by
            // reflection and invokes only the handler whose target is AppDelegate, so the
            // exception file can be checked without a real crash.
            var handlers = (UnhandledExceptionEventHandler)typeof(AppDomain).GetField("UnhandledException", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AppDomain.CurrentDomain);
            handlers.GetInvocationList().Single(h => h.Target == Singleton<AppDelegate>.Instance).DynamicInvoke(null, new UnhandledExceptionEventArgs(new Exception(), true));
            Assert.StartsWith("stack traceback:", File.ReadAllText(Directory.GetFiles(TestGame.PersistentPath, "exception_*.txt").Single()));
        }
    }
}
