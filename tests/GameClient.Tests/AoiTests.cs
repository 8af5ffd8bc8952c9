/*
 * Drives the area-of-interest manager from Lua and checks the enter and leave callbacks it
 * delivers. Each callback is recorded as 'e' or 'l', the watcher handle and the object's user
 * value, so a test can compare one frame's events as a single string.
 */
using System.Linq;
using Xunit;

namespace GameClient.Tests
{
    public class AoiTests
    {
        /// <summary>
        /// The handlers append to ev, and the module's Update calls the manager's Update, which is
        /// where the tests expect events to arrive. In the first test the watcher, added after
        /// three objects, shows up as 4 in the expected strings.
        /// </summary>
        const string Script = "aoi = GameClient.AoiManager.GetInstance()\nev = {}\n" +
            "aoi:RegisterLuaHandler(function(w, o, t, u) ev[#ev + 1] = 'e' .. w .. ':' .. u end, function(w, o, t, u) ev[#ev + 1] = 'l' .. w .. ':' .. u end)\n" +
            "function M.Update() aoi:Update() end\nfunction M.Start() M.started = true end\n";

        /// <summary>
        /// ev is emptied before the given Lua runs, then one frame runs, so the result holds only
        /// that frame's events, separated by spaces.
        /// </summary>
        static string Frame(string lua)
        {
            NetTests.Lua("ev = {} " + lua);
            TestGame.RunUntil(() => false, 1);
            return (string)NetTests.Lua("return table.concat(ev, ' ')");
        }

        [Fact]
        public void WatchersSeeObjectsComeAndGo()
        {
            using (NetTests.Play(Script + "aoi:InitAoiInfo(100, 100, 10, 10)\n" +
                "a, b, c = aoi:AddObj(50, 50, 1, 11), aoi:AddObj(52, 52, 2, 12), aoi:AddObj(80, 80, 1, 13)\nw = aoi:AddWatcher(50, 50, 20, 20, 2)"))
            {
                Assert.Equal("e4:11", Frame(""));
                // At 75,75 the 20 by 20 area no longer holds object a at 50,50 but does hold
                // object c at 80,80. Object b, of type 2, never appears, because its type is not
                // in mask 2.
                Assert.Equal("l4:11 e4:13", Frame("aoi:UpdateWatcher(w, 75, 75)"));
                Assert.Equal("l4:13", Frame("aoi:DelObj(c)"));
                Assert.Equal("e4:11", Frame("aoi:UpdateObj(a, 70, 70)"));
                Assert.Equal("4=11", NetTests.Lua("aoi:GetAoiZoneObjs(w, function(id, t) got = id .. '=' .. t[a] end) return got"));
                // After Clear the frame brings no events and the zone callback is never called, so
                // got keeps "4=11".
                Assert.Equal("", Frame("aoi:Clear() aoi:GetAoiZoneObjs(w, function() got = 'x' end)"));
                Assert.Equal("4=11", NetTests.Lua("return got"));
            }
        }

        [Fact]
        public void WatcherSeesHalfItsSizeEachWayAcrossZonesForTypesInItsMask()
        {
            using (NetTests.Play(Script + "aoi:InitAoiInfo(100, 60, 10, 10)\naoi:AddWatcher(25, 25, 10, 6, 9)\n" +
                "for i, o in ipairs({{30, 28, 0}, {31, 25, 0}, {20, 22, 0}, {25, 21, 0}, {25, 25, 3}, {25, 25, 1}}) do aoi:AddObj(o[1], o[2], o[3], i) end"))
            {
                // Size 10 by 6 at 25,25 covers x from 20 to 30 and y from 22 to 28, edges
                // included. Objects 1 and 3 are inside, 2 and 4 are one unit out, and of the two
                // at the centre only type 3 matches mask 9, which holds types 0 and 3.
                Assert.Equal(new[] { "e1:1", "e1:3", "e1:5" }, Frame("").Split(' ').OrderBy(e => e));
            }
        }
    }
}
