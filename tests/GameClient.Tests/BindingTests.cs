/*
 * Tests drive game classes from Lua scripts and check that the bindings reach them. Each test
 * starts a Lua state with LuaGame.Start, whose script puts functions on the table M. It then calls
 * those functions from C#, or lets the game call them, and compares the script's globals or return
 * values. Several results are joined into one space-separated string, so a single assertion covers
 * many calls at once.
 */
using System.Collections.Generic;
using System.Reflection;
using SLua;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace GameClient.Tests
{
    public class BindingTests
    {
        [Fact]
        public void ScriptReachesTheGameClassesThroughTheirBindings()
        {
            // M.Run touches singletons, a bound generic list, an enum, a script callback and three
            // descriptor lists. It joins every result with spaces, so the assertion below checks
            // them all in their written order.
            var lua = LuaGame.Start(@"function M.Echo(a) echoed = a end
function M.Run(ui, model, particle)
  local am, dm = GameClient.AssetManager.GetInstance(), GameClient.ResDownloadMgr.GetInstance()
  dm._getFileListRetryCount = 4
  am:InitDependency('a.ab', {'b.ab', 'c.ab'})
  dm:SetFileFinishCallback(function(name, ok) finished = name .. tostring(ok) end)
  local list = ListInt()
  list:Add(5) list[0] = list[0] + 1
  local w, h = GameClient.UIManager.GetInstance():GetFullScreenUISize()
  return table.concat({GameClient.FileUtils.CombinePath('a', 'b'), GameClient.GameConstants.DitchIDKey, dm._getFileListRetryCount,
    list[0], list.Count, w, h, DG.Tweening.TweenType.Sequence, tostring(GameClient.ScriptManager.GetInstance():CallFunction('Echo', 'x')),
    table.concat(dm:GetDownloadList(), ','), table.concat(ui:GetDependBundleList(), ','),
    table.concat(model:GetDependentBundleList(), ','), table.concat(particle:GetDependentBundleList(), ',')}, ' ')
end");
            var dm = Singleton<ResDownloadMgr>.Instance;
            var ui = ScriptableObject.CreateInstance<UIPrefabDesc>();
            var model = ScriptableObject.CreateInstance<ModelPrefabDesc>();
            var particle = ScriptableObject.CreateInstance<ParticleDesc>();
            ui.GetDependBundleList().Add("u.ab");
            model.GetDependentBundleList().AddRange(new[] { "m.ab", "n.ab" });
            particle.GetDependentBundleList().Add("p.ab");
            // The private _taskMap gets a task keyed "d.ab" by reflection, so GetDownloadList has
            // one entry without a real download.
            var tasks = typeof(ResDownloadMgr).GetField("_taskMap", BindingFlags.NonPublic | BindingFlags.Instance);
            ((Dictionary<string, ResDownloadTask>)tasks.GetValue(dm))["d.ab"] = new ResDownloadTask();

            var run = (LuaFunction)((LuaTable)lua.doString("return M"))["Run"];
            // Traced: CombinePath gives "a/b", then DitchIDKey, then the retry count of 4 set by
            // the script. Add(5) followed by list[0] + 1 gives 6, with Count 1. Next come the
            // full-screen size 1280.0 720.0, TweenType.Sequence as 1, true from
            // CallFunction('Echo'), and then the four bundle lists.
            Assert.Equal("a/b DitchID 4 6 1 1280.0 720.0 1 true d.ab u.ab m.ab,n.ab p.ab", run.call(ui, model, particle));
            // CallFunction('Echo', 'x') in M.Run reached M.Echo, which stored its argument in the
            // global echoed.
            Assert.Equal("x", lua.doString("return echoed"));
            Assert.Equal(new[] { "b.ab", "c.ab" }, Singleton<AssetManager>.Instance.GetDependency("a.ab"));
            // Invoking the private OnDownloadFinish fires the callback the script registered,
            // which concatenates the name with tostring(ok).
            typeof(ResDownloadMgr).GetMethod("OnDownloadFinish", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dm, new object[] { "d.ab", true });
            Assert.Equal("d.abtrue", lua.doString("return finished"));
        }

        [Fact]
        public void ScriptReadsValuesOfUnboundTypesAndArraysByReflection()
        {
            var lua = LuaGame.Start("");
            // Traced: the parsed dictionary gives "b", Count 1 and ContainsKey true. LoadingWords
            // has 12 entries and w[1] is its first, since Lua indexes from 1. ResolutionSize.x is
            // 1280.0.
            Assert.Equal("b 1 true 12 正在获取服务器信息 1280.0", lua.doString(@"local ok, d = GameClient.JsonConverter.ParseJson('{""a"": ""b""}')
local w = GameClient.GameConstants.LoadingWords
return table.concat({d.a, d.Count, tostring(d:ContainsKey('a')), #w, w[1], GameClient.UIManager.ResolutionSize.x}, ' ')"));
        }

        [Fact]
        public void ListenersCallScriptFunctionsAndDestroyTakesTheGameObject()
        {
            // _onClick is assigned outright, while _onDragEnd takes the {'+=', f} form, which adds
            // the function as a handler.
            var lua = LuaGame.Start(@"function M.Listen(t)
  GameClient.UIManager.GetInstance():AddToUIRoot(t)
  ClickEventTriggerListener.Get(t)._onClick = function(x, y) got = 'click ' .. x .. ',' .. y end
  local drag = DragEventTriggerListener.Get(t)
  drag._onDrag = function(x, y) got = got .. ' drag ' .. x end
  drag._onDragEnd = {'+=', function(x, y) got = got .. ' end ' .. x end}
end");
            // Canvas plus GraphicRaycaster let the box take pointer raycasts itself, once Listen
            // has put it under the UI root.
            var box = new GameObject("Box", typeof(RectTransform), typeof(Image), typeof(Canvas), typeof(GraphicRaycaster));
            box.GetComponent<Canvas>().sortingOrder = 1;
            Singleton<ScriptManager>.Instance.CallFunction("Listen", box.transform);

            PointerInput.Click(new Vector2(640, 360));
            PointerInput.Drag(new Vector2(640, 360), new Vector2(650, 360), 1);
            // The click lands at the screen centre, and the one-step drag ends at x 650, which
            // both the drag and the drag-end handlers see.
            Assert.Equal("click 640.0,360.0 drag 650.0 end 650.0", lua.doString("return got"));
            var other = new GameObject("Other");
            ((LuaFunction)lua.doString("return function(t, o) UnityEngine.Object.Destroy(t) UnityEngine.Object.Destroy(o, 0.5) end")).call(box.transform, other);
            EngineHost.RunFrame();
            Assert.True(box == null && other != null);
            // Up to 60 frames are run so that the delayed destroy can happen.
            TestGame.RunUntil(() => other == null, 60);
            Assert.True(other == null);
        }

        [Fact]
        public void NavMeshCallsAndWrongArgumentsGiveScriptResultsOrErrors()
        {
            var lua = LuaGame.Start("n = 0 function M.Update() n = n + 1 end");
            // Traced: SamplePosition(3, 4, 1, -1) hits at 3, 4, while a distance of -1 gives
            // false. CalculatePath returns two corners: the first with y 0.0, and the second with
            // x + z = 7.0.
            Assert.Equal("true 3.0 4.0|false|true 2 0.0 7.0", lua.doString(@"local NM = UnityEngine.AI.NavMesh
local hit, x, z = NM.SamplePosition(3, 4, 1, -1)
local found, path = NM.CalculatePath(0, 1, 0, 3, 0, 4, -1)
return table.concat({tostring(hit), x, z}, ' ') .. '|' .. tostring(NM.SamplePosition(3, 4, -1, -1)) .. '|' .. tostring(found) .. ' ' .. #path .. ' ' .. path[1].y .. ' ' .. path[2].x + path[2].z"));

            // Each of the eight calls has wrong arguments or a wrong receiver, such as a dot call
            // where a colon call is needed, an assignment to NewVersion, or a bare number given to
            // Destroy. pcall records true or the error text.
            var errors = (LuaTable)lua.doString(@"local e = {}
for _, f in ipairs({
  function() GameClient.FileUtils.CombinePath({}, 'b') end,
  function() GameClient.SdkHelper.GetInstance().GetDitchID() end,
  function() GameClient.AssetManager.GetInstance():InitDependency('a.ab') end,
  function() GameClient.ResDownloadMgr.GetInstance().NewVersion = 1 end,
  function() GameClient.ScriptManager.GetInstance():CallFunction() end,
  function() ClickEventTriggerListener.Get(GameClient.UIManager.GetInstance()) end,
  function() UnityEngine.Object.Destroy(1) end,
  function() UnityEngine.AI.NavMesh.SamplePosition(1, 2) end}) do
  local ok, msg = pcall(f)
  e[#e + 1] = ok or tostring(msg)
end
return e");
            var messages = new List<object>();
            foreach (var pair in errors) messages.Add(pair.value);
            Assert.Equal(8, messages.Count);
            // None of the eight calls succeeded.
            Assert.DoesNotContain(true, messages);
            // After those errors the state still runs M.Update, so one more frame raises n by
            // exactly one.
            long n = (long)lua.doString("return n");
            EngineHost.RunFrame();
            Assert.Equal(n + 1, lua.doString("return n"));
        }
    }
}
