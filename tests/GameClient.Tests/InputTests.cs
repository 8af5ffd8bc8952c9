/*
 * Pointer input on a canvas set up by the Canvas helper is tested: hit tests through MultiRectMask
 * holes and an undrawn raycast target, Lua click and drag listeners with touch switched off, and
 * the delayed caret move of CustomInputTextField.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static GameClient.Tests.ScrollViewTests;

namespace GameClient.Tests
{
    public class InputTests
    {
        /// <summary>
        /// Resets the game, adds an EventSystem and returns a raycast-enabled canvas.
        /// </summary>
        static RectTransform Canvas()
        {
            TestGame.Reset();
            new GameObject("EventSystem", typeof(EventSystem));
            return UI(null, 0, 0, typeof(Canvas), typeof(GraphicRaycaster));
        }

        [Fact]
        public void MaskHolesPassClicksThroughAndAnUndrawnAreaTakesThem()
        {
            var canvas = Canvas();
            var button = UI(canvas, 600, 400, typeof(Image), typeof(Button));
            int clicks = 0;
            button.GetComponent<Button>().onClick.AddListener(() => clicks++);
            // The guide covers the button at the same size and sits above it, because it is added
            // later.
            var guide = UI(canvas, 600, 400, typeof(Image), typeof(MultiRectMask), typeof(IrregularEventImage));
            var material = new Material(Shader.Find("UI/Guide"));
            guide.GetComponent<Image>().material = material;
            var mask = guide.GetComponent<MultiRectMask>();
            mask.AddPoints(-50, -50, 50, 50);
            mask.AddPoints(100, 100, 200, 150);
            mask.UpdatePoints();
            var blank = UI(canvas, 100, 100, typeof(NoDrawingRayCast));
            blank.anchoredPosition = new Vector2(-250, 0);
            EngineHost.RunFrame();

            // Two AddPoints calls before UpdatePoints give a point count of 2 in the material.
            Assert.Equal(2, material.GetInt(Shader.PropertyToID("_Points_Num")));
            Assert.Equal(0.5f, guide.GetComponent<Image>().alphaHitTestMinimumThreshold);
            // The centre, 640, 360, is local 0, 0, inside the first hole, so the click passes to
            // the button.
            Assert.Equal(button.gameObject, PointerInput.Click(new Vector2(640, 360)));
            // 790, 480 is local 150, 120, inside the second hole spanning 100 to 200 and 100 to
            // 150.
            Assert.Equal(button.gameObject, PointerInput.Click(new Vector2(790, 480)));
            // 840, 360 is local 200, 0, outside both holes, so the guide takes the click.
            Assert.Equal(guide.gameObject, PointerInput.Click(new Vector2(840, 360)));
            Assert.Equal(2, clicks);
            // Placed at −250, the blank area covers screen x 390 and takes the click without
            // drawing any vertices.
            Assert.Equal(blank.gameObject, PointerInput.Click(new Vector2(390, 360)));
            Assert.Empty(blank.GetComponent<CanvasRenderer>().GetMesh().vertices);
        }

        [Fact]
        public void LuaListenersGetClickAndDragPositionsWhileTouchIsEnabled()
        {
            var target = UI(Canvas(), 100, 100, typeof(Image));
            var svr = new SLua.LuaSvr();
            svr.init(null, null);
            // The second call to setup finds log non-empty and switches touch off.
            var setup = (SLua.LuaFunction)svr.luaState.doString(@"log = {}
local function add(what) return function(x, y) log[#log + 1] = what .. x .. ',' .. y end end
return function(t)
  ClickEventTriggerListener.Get(t)._onClick = add('click ')
  local d = DragEventTriggerListener.Get(t)
  d._onDragBegin, d._onDrag, d._onDragEnd = add('begin '), add('drag '), add('end ')
  if #log > 0 then d:SetTouchEnabled(false) end
end");
            setup.call(target);
            PointerInput.Click(new Vector2(600, 330));
            PointerInput.Drag(new Vector2(640, 340), new Vector2(640, 380), 2);
            setup.call(target);
            PointerInput.Drag(new Vector2(640, 340), new Vector2(640, 380), 2);
            PointerInput.Click(new Vector2(610, 330));

            // The drag reports begin and the first drag at 640, 360, then 380. Once touch is off
            // the second drag logs nothing, yet the click is still logged.
            Assert.Equal("click 600.0,330.0;begin 640.0,360.0;drag 640.0,360.0;drag 640.0,380.0;end 640.0,380.0;click 610.0,330.0",
                svr.luaState.doString("return table.concat(log, ';')"));
        }

        [Fact]
        public void InputFieldMovesTheCaretToTheEndOneFrameLater()
        {
            TestGame.Reset();
            var field = new GameObject("Input", typeof(RectTransform)).AddComponent<CustomInputTextField>();
            field.text = "hello";
            field.caretPosition = 1;
            // The move is deferred, so the caret stays at 1 until the next frame, then goes to the
            // end of "hello", which is 5.
            field.DoForceMoveTextEnd();
            Assert.Equal(1, field.caretPosition);
            EngineHost.RunFrame();
            Assert.Equal(5, field.selectionAnchorPosition);
            Assert.Equal(5, field.caretPosition);
        }
    }
}
