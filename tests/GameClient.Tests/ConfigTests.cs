/*
 * A run of the game against a test server is repeated twice, with the second run continuing from
 * the first. Each time a main.lua reads client and server config values and a user record into
 * globals, which the test checks once the game reaches PlayingState.
 */
using System.IO;
using System.Text;
using Xunit;

namespace GameClient.Tests
{
    public class ConfigTests
    {
        [Fact]
        public void ScriptsReadTheConfigAndKeepUserRecordsAcrossARestart()
        {
            using (var server = new TestServer())
            {
                // The extra server field is what GetServerConfig('extra') returns.
                server.AddServerInfo(", \"extra\": \"e\"");
                for (int run = 0; run < 2; ++run)
                {
                    // The third argument is true on the second run, so that run keeps what the
                    // first one stored.
                    ResUpdateTests.Launch(server, ", \"ResRawMode\": \"true\", \"AppVersion\": \"1.0\", \"Flag\": \"TRUE\", \"N\": \"12\", \"Bad\": \"x\"", run > 0);
                    TestGame.WriteFile(Path.Combine(TestGame.DataPath, "Scripts/main.lua"), Encoding.UTF8.GetBytes(
                        "local U, C = GameClient.UserRecord.GetInstance(), GameClient.GameConfig\n" +
                        "runs, name = U:GetInt('Runs', 0), U:GetString('Name', 'none')\n" +
                        "U:SetInt('Runs', runs + 1) U:SetString('Name', \"it's me\")\n" +
                        "cfg = table.concat({ C.GetClientConfig('AppVersion', '?'), tostring(C.GetClientConfigBool('Flag', false)), C.GetClientConfigInt('N', 9),\n" +
                        "  C.GetClientConfigInt('Bad', 9), tostring(C.GetClientConfigBool('Bad', true)), C.GetClientConfig('None', '-'), C.GetServerConfig('extra'), '[' .. C.GetServerConfig('none') .. ']' }, ' ')\n" +
                        "return { Init = function() end, Preload = function() return 1 end, UpdatePreload = function() return 1 end, Start = function() end, Update = function() end }"));
                    Assert.True(TestGame.RunUntil(() => ResUpdateTests.In("PlayingState")));
                    var lua = Singleton<ScriptManager>.Instance.GetLuaState();
                    // Traced: 'Bad' read as an int falls back to 9, and read as a bool keeps the
                    // default true. A missing client key gives '-', and a missing server key gives
                    // an empty string inside the brackets.
                    Assert.Equal("1.0 true 12 9 true - e []", lua.doString("return cfg"));
                    Assert.Equal((long)run, lua.doString("return runs"));
                    // The user record written in the first run is read back in the second: Runs 1,
                    // with the Name containing an apostrophe unchanged.
                    Assert.Equal(run > 0 ? "it's me" : "none", lua.doString("return name"));
                }
            }
        }
    }
}
