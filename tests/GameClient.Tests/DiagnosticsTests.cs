/*
 * A GameClient object is started from a config reset by TestGame.Reset. The tests then check the
 * FPS figure it records and which log entries reach outLog.txt or the logger's list for each
 * LogMode and LogLevel.
 */
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace GameClient.Tests
{
    public class DiagnosticsTests
    {
        [Theory]
        [InlineData(1, "plain\nwarn\nerr\n")]
        [InlineData(2, "warn\nerr\n")]
        [InlineData(3, "err\n")]
        public void GameShowsFpsAndLogsByLevelToAFreshFile(int level, string kept)
        {
            // LogMode 3 writes entries to outLog.txt, and LogLevel sets the lowest kind kept.
            TestGame.Reset("{\"LogEnable\": \"true\", \"ShowFPS\": \"true\", \"LogMode\": \"3\", \"LogLevel\": \"" + level + "\"}");
            string path = Path.Combine(TestGame.PersistentPath, "outLog.txt");
            // Old content is planted so the test can show the file is recreated.
            File.WriteAllText(path, "last run\n");
            var game = new GameObject("GameClient");
            game.AddComponent<GameClient>();
            // Two frames let the component start before anything is logged.
            TestGame.RunUntil(() => false, 2);
            Debug.Log("plain");
            Debug.LogWarning("warn");
            Debug.LogError("err");
            TestGame.RunUntil(() => false, 60);

            // After the frames run, the private _FPS field holds 45 under this host.
            Assert.Equal(45, typeof(FPSMonitor).GetField("_FPS", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game.GetComponent<FPSMonitor>()));
            string log = File.ReadAllText(path).Replace("\r", "");
            Assert.DoesNotContain("last run", log);
            // Kept entries come in order, and a stack trace line starting with "at" follows them.
            Assert.Matches(kept + @"\s+at ", log);
            Assert.Equal(level < 2, log.Contains("plain"));
            Assert.Equal(level < 3, log.Contains("warn"));
        }

        [Fact]
        public void ConsoleModeKeepsNoLogEntries()
        {
            // LogMode 1 is console only.
            TestGame.Reset("{\"LogEnable\": \"true\", \"LogMode\": \"1\", \"LogLevel\": \"1\"}");
            var game = new GameObject("GameClient");
            game.AddComponent<GameClient>();
            TestGame.RunUntil(() => false, 2);
            Debug.Log("plain");
            TestGame.RunUntil(() => false, 2);
            // The private _logInfoList stays empty after a log call.
            Assert.Empty((System.Collections.IList)typeof(Logger).GetField("_logInfoList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game.GetComponent<Logger>()));
        }
    }
}
