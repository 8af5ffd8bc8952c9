/*
 * Runs the whole startup of a GameClient object against a loopback server that serves /info, with
 * scripts loaded raw from the data folder's Scripts/main.lua. A log hook collects the second word
 * of each "GameClient " message to check the order of the startup states. The script's counters
 * then show that Start ran once and Update kept running.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace GameClient.Tests
{
    public class StartupTests
    {
        [Fact]
        public void GameStartsThroughItsStatesAndRunsTheScript()
        {
            using (var server = new TestServer())
            {
                server.AddServerInfo();
                TestGame.Reset("{\"LogEnable\": \"true\", \"ResRawMode\": \"true\", \"ScriptRawMode\": \"true\", \"ScriptRawPath\": \"Scripts\", \"DitchID\": \"7\", \"RootUrl\": \"" + server.Url + "info\"}");
                TestGame.WriteFile(Path.Combine(TestGame.DataPath, "Scripts/main.lua"), System.Text.Encoding.UTF8.GetBytes(
                    "started, updates = 0, 0\n" +
                    "return { Init = function() end, Preload = function() return 1 end, UpdatePreload = function() return 1 end,\n" +
                    "  Start = function() started = started + 1 end, Update = function() updates = updates + 1 end }"));
                var states = new List<string>();
                Application.LogCallback onLog = (msg, stack, type) => { if (msg.StartsWith("GameClient ")) states.Add(msg.Split(' ')[1]); };
                Application.logMessageReceived += onLog;
                new GameObject("GameClient").AddComponent<GameClient>();
                TestGame.RunUntil(() => states.Contains("PlayingState"));
                // Five more frames give Update at least five calls.
                TestGame.RunUntil(() => false, 5);
                Application.logMessageReceived -= onLog;

                Assert.Equal(new[] { "InitialState", "FirstEnterState", "GetServerInfoState", "CheckResState", "LoadingState", "PlayingState" }, states);
                // The config's DitchID is sent as the channel on the server-info request.
                Assert.StartsWith("/info?channel=7&time=", server.Requests[0]);
                var lua = Singleton<ScriptManager>.Instance.GetLuaState();
                Assert.Equal(1L, lua.doString("return started"));
                Assert.True((long)lua.doString("return updates") >= 5);
            }
        }
    }
}
