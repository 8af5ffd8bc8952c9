/*
 * Checks that the game forwards native SDK messages and application events to the Lua script's M
 * handlers. Native messages are queued and reach the script one per frame, while pause, focus,
 * quit and low-memory calls arrive at once. Destroying the GameClient object stops the voice,
 * network, path cache and user record services.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace GameClient.Tests
{
    public class SdkTests
    {
        [Fact]
        public void NativeMessagesReachTheScriptOnePerFrame()
        {
            var lua = LuaGame.Start(@"got = {}
function M.OnSdkEvent(ev, t) for k, v in pairs(t) do ev = ev .. ' ' .. k .. '=' .. v end got[#got + 1] = ev end");
            // Only the first '#' splits a message, so acc#1 stays whole; SyncDitchID and Unknown
            // never reach the script, and SyncDitchID stores the ditch id instead.
            foreach (var msg in new[] { "LoginSuccess#acc#1", "AuthFail", "SyncDitchID#42", "Unknown#x", "PayLimit#0" })
            {
                EngineHost.SendNativeMessage("GameClient", "OnNativeMessage", msg);
            }
            lua.doString("GameClient.SdkHelper.GetInstance():DoSdkEvent('Custom', {a = 1})");

            EngineHost.RunFrame();
            // After one frame, only the first queued event has reached the script.
            Assert.Equal(1L, lua.doString("return #got"));
            TestGame.RunUntil(() => false, 4);
            Assert.Equal("LoginSuccess account=acc#1|AuthFail|PayLimit limit=0|Custom a=1", lua.doString("return table.concat(got, '|')"));
            Assert.Equal("42", Singleton<SdkHelper>.Instance.GetDitchID());
            // QuitGame takes effect without running a frame.
            EngineHost.SendNativeMessage("GameClient", "OnNativeMessage", "QuitGame");
            Assert.True(EngineHost.QuitRequested);
        }

        [Fact]
        public void AppEventsReachTheScriptAndDestroyShutsTheGameDown()
        {
            var lua = LuaGame.Start(@"got = ''
function M.OnPause(p) got = got .. 'pause ' .. tostring(p) end
function M.OnFocus(f) got = got .. ' focus ' .. tostring(f) end
function M.OnQuit() got = got .. ' quit' end
function M.OnAppLowMemory() low = true end");
            EngineHost.ApplicationPause(true);
            EngineHost.ApplicationFocus(false);
            EngineHost.ApplicationQuit();
            EngineHost.LowMemory();
            Assert.Equal("pause true focus false quit", lua.doString("return got"));
            Assert.Equal(true, lua.doString("return low"));

            // Reads a private instance field by name, to see whether each service still holds its
            // running flag, thread or database.
            Func<object, string, object> field = (o, name) => o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
            Func<object[]> running = () => new[] { field(Singleton<VoiceManager>.Instance, "_isRunning"), field(Singleton<NetManager>.Instance, "_thread"),
                field(Singleton<AssetPathCache>.Instance, "_sqlTool"), field(Singleton<UserRecord>.Instance, "_db") };
            Singleton<AssetPathCache>.Instance.InitDB();
            Assert.Equal(true, running()[0]);
            Assert.DoesNotContain(null, running());
            // Destroy takes effect at the end of a frame, so a frame runs before the check.
            UnityEngine.Object.Destroy(GameObject.Find("GameClient"));
            EngineHost.RunFrame();
            Assert.Equal(new object[] { false, null, null, null }, running());
        }
    }
}
