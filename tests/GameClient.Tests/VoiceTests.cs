/*
 * Tests of the voice manager driven from Lua, and of the voice SDK's listener registry. Play
 * starts a test server through NetTests with a script whose CloudVoiceCallback appends each
 * callback string to the Lua table cb, and whose M.Start runs the given code. Lua evaluates code
 * in that script state. Tests advance frames with TestGame.RunUntil and check callbacks, which are
 * fields joined by '|'. They also check log messages caught through
 * Application.logMessageReceived.
 */
using System.Collections.Generic;
using System.IO;
using CloudVoiceIM;
using UnityEngine;
using Xunit;

namespace GameClient.Tests
{
    public class VoiceTests
    {
        static TestServer Play(string start)
        {
            // cb keeps callbacks in arrival order, so #cb counts them and cb[n] is the nth.
            // M.started is set only after the given start code has run.
            return NetTests.Play("vm = GameClient.VoiceManager.GetInstance()\ncb = {}\nfunction M.CloudVoiceCallback(s) cb[#cb + 1] = s end\n" +
                "function M.Start()\n" + start + "\n  M.started = true\nend");
        }

        static object Lua(string code) => NetTests.Lua(code);

        [Fact]
        public void ScriptRecordsRecognisesAndPlays()
        {
            using (Play("vm:Init(1, 'voice', false)\nvm:Login('42', 'p1', 's1')"))
            {
                // Login completes over later frames; RunUntil polls until it succeeds.
                Assert.True(TestGame.RunUntil(() => (bool)Lua("return vm:IsLoginSuccess()")));
                Assert.Equal(true, Lua("return vm:StartRecord('a.amr', 'e1')"));
                // A predicate that is never true simply runs 45 frames while recording.
                TestGame.RunUntil(() => false, 45);
                Lua("vm:StopRecord()");
                Assert.True(TestGame.RunUntil(() => (long)Lua("return #cb") == 1));
                string path = Path.Combine(TestGame.PersistentPath, "voice", "a.amr"), rec = (string)Lua("return cb[1]");
                // Record callback: type 1, the saved path under the persistent voice folder, a
                // length from 950 to 1049, and the extra tag e1.
                Assert.Matches("^1\\|" + path + "\\|(9[5-9]\\d|10[0-4]\\d)\\|e1$", rec);
                Lua("vm:SpeechVoice('" + path + "', true, 'e2') vm:SpeechVoice('b.amr', false, 'e3')");
                Assert.True(TestGame.RunUntil(() => (long)Lua("return #cb") == 3));
                // The length is rounded down to a multiple of 20 (for example 1003 gives 1000),
                // the value the recognised text reports.
                int ms = int.Parse(rec.Split('|')[2]) / 20 * 20;
                Assert.Equal("2|1|[a:" + ms + " ms]|file://" + path + "|e2", Lua("return cb[2]"));
                // A missing file gives success 0, an error message and the caller's tag.
                Assert.Equal("2|0|file not found: b.amr|e3", Lua("return cb[3]"));
                var logs = new List<string>();
                Application.LogCallback onLog = (m, s, t) => logs.Add(m);
                // Logging is switched on so that messages reach logMessageReceived.
                Debug.unityLogger.logEnabled = true;
                Application.logMessageReceived += onLog;
                Lua("vm:PlayFromUrl('" + new System.Uri(path).AbsoluteUri + "') vm:StopPlay()");
                TestGame.RunUntil(() => logs.Contains("CloudVoiceImSDK.instance.PlayFromUrl: 0"));
                // The handler is removed as soon as the SDK's play result is seen.
                Application.logMessageReceived -= onLog;
                Assert.Equal(new[] { "VoiceManager:PlayFromUrl file://" + path, "VoiceManager:StopPlay", "CloudVoiceImSDK.instance.PlayFromUrl: 0" }, logs);
            }
        }

        [Fact]
        public void NothingIsRecordedBeforeLoginAndStopDropsPendingCallbacks()
        {
            // Login and record are called before Init.
            using (Play("vm:Login('42', 'p1', 's1')\nearly = vm:StartRecord('a.amr', 'e1')\nvm:StopRecord()"))
            {
                TestGame.RunUntil(() => false, 5);
                // Nothing succeeded. #cb is a Lua integer and comes back as long, hence 0L.
                Assert.Equal(new object[] { false, false, 0L }, new[] { Lua("return vm:IsLoginSuccess()"), Lua("return early"), Lua("return #cb") });
                Lua("vm:Init(1, 'voice', false) vm:Login('42', 'p1', 's1')");
                Assert.True(TestGame.RunUntil(() => (bool)Lua("return vm:IsLoginSuccess()")));
                // Requests whose callbacks would arrive in later frames.
                Lua("vm:StartRecord('a.amr', 'e1') vm:StopRecord() vm:SpeechVoice('b.amr', false, 'e3')");
                TestGame.RunUntil(() => false, 2);
                Singleton<VoiceManager>.Instance.Stop();
                // Stopping and restarting the manager drops those pending callbacks, so none
                // arrive in the following five frames.
                Singleton<VoiceManager>.Instance.Start();
                TestGame.RunUntil(() => false, 5);
                Assert.Equal(0L, Lua("return #cb"));
            }
        }

        [Fact]
        public void ListenersAreAddedRemovedAndInvokedAndAThrowingOneIsLogged()
        {
            Debug.unityLogger.logEnabled = true;
            var got = new List<string>();
            var logs = new List<string>();
            // bad throws, to check that Invoke logs the exception.
            Callback<object> a = o => got.Add("a" + o), b = o => got.Add("b" + o), bad = o => throw new System.InvalidOperationException("boom");
            const ProtocolEnum P = ProtocolEnum.IM_TEXT_TO_VOICE_RESP;
            EventListenerManager.AddListener(P, a);
            EventListenerManager.AddListener(P, b);
            EventListenerManager.Invoke(P, 1);
            EventListenerManager.RemoveListener(P, a);
            // After a is removed, only b receives 2; after both are removed, 3 reaches no one.
            EventListenerManager.Invoke(P, 2);
            EventListenerManager.RemoveListener(P, b);
            EventListenerManager.Invoke(P, 3);
            EventListenerManager.AddListener(P, bad);
            EventListenerManager.AddListener(P, a);
            Application.LogCallback onLog = (m, s, t) => logs.Add(m);
            Application.logMessageReceived += onLog;
            // bad was added before a; got shows no a4, and the exception's message is logged.
            EventListenerManager.Invoke(P, 4);
            Application.logMessageReceived -= onLog;
            EventListenerManager.UnInit();
            Assert.Equal(new[] { "a1", "b1", "b2" }, got);
            Assert.Contains(logs, m => m.Contains("boom"));
        }
    }
}
