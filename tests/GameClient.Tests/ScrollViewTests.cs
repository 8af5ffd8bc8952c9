/*
 * Builds real scroll views on a fresh engine and drives them with simulated pointer drags and
 * frame runs, to check the recycling list InfiniteScrollView and the paging PageView. View makes
 * the scroll rect, viewport and content. Fill wires one index callback per child view, so the
 * shown array records the 1-based item each view last got, indexed by the view's name.
 * AssertShowsItemsInPlace compares that array and the layout's leading padding with
 * GetFirstItemIndex. After each drag, RunUntil with a false condition just runs the given number
 * of frames so inertia and snapping settle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace GameClient.Tests
{
    public class ScrollViewTests
    {
        // A UI object of size w x h under parent (centred in it) with the given components.
        internal static RectTransform UI(Transform parent, float w, float h, params Type[] comps)
        {
            // A new GameObject keeps centre anchors, so sizeDelta is the real width and height;
            // SetParent with false keeps the local placement instead of the world one.
            var rt = (RectTransform)new GameObject("UI", typeof(RectTransform)).transform;
            rt.SetParent(parent, false);
            rt.sizeDelta = new Vector2(w, h);
            foreach (var t in comps) rt.gameObject.AddComponent(t);
            return rt;
        }

        // A fresh engine with an event system and a canvas holding a scroll view of w x h at the screen's
        // centre (640, 360): a viewport over all of it and a content stretched over the viewport, sized by
        // its fitter and holding n views named by their child index.
        internal static ScrollRect View(float w, float h, Type layout, int n, float vw, float vh)
        {
            TestGame.Reset();
            new GameObject("EventSystem", typeof(EventSystem));
            var canvas = UI(null, 0, 0, typeof(Canvas), typeof(GraphicRaycaster));
            var sr = UI(canvas, w, h, typeof(Image), typeof(ScrollRect)).GetComponent<ScrollRect>();
            // Anchors 0..1 with a zero sizeDelta make the viewport fill the scroll rect and the
            // content start out filling the viewport.
            sr.viewport = UI(sr.transform, 0, 0, typeof(RectMask2D));
            sr.content = UI(sr.viewport, 0, 0, layout, typeof(ContentSizeFitter));
            sr.viewport.anchorMax = sr.content.anchorMax = Vector2.one;
            sr.viewport.anchorMin = sr.content.anchorMin = Vector2.zero;
            // A top-left pivot makes the content extend right and down from the viewport's
            // top-left corner, so anchoredPosition (0, 0) shows the start of the list.
            sr.content.pivot = new Vector2(0, 1);
            var fit = sr.content.GetComponent<ContentSizeFitter>();
            // The content's size then follows the layout group's preferred size on both axes.
            fit.horizontalFit = fit.verticalFit = ContentSizeFitter.FitMode.PreferredSize;
            // Names "0" to "n-1" are what Fill's array and AssertShowsItemsInPlace use to find
            // each view's last item.
            for (int i = 0; i < n; i++) UI(sr.content, vw, vh, typeof(Image)).name = "" + i;
            // Grid layouts start out vertical here; the grid test sets both flags itself.
            sr.horizontal = layout == typeof(HorizontalLayoutGroup);
            sr.vertical = !sr.horizontal;
            return sr;
        }

        // The list's own setup: one index callback per view, then the item count and a refresh.
        static int[] Fill(InfiniteScrollView isv, int views, int items)
        {
            var shown = new int[views];
            // k copies i on each pass so every callback writes its own slot; capturing i would
            // give all callbacks the loop's final value.
            for (int i = 0; i < views; i++) { int k = i; isv.RegiseterGameObjectIndexChange(v => shown[k] = v); }
            isv.SetMaxItemCount(items);
            isv.Refresh();
            return shown;
        }

        // Each active view, in sibling order from the first shown item on, shows the next item (1-based),
        // and the layout's leading padding puts the first shown item at its place in the full list.
        static void AssertShowsItemsInPlace(ScrollRect sr, InfiniteScrollView isv, int[] shown, int perLine, float padding, float step)
        {
            var views = sr.content.Cast<Transform>().Where(t => t.gameObject.activeSelf).ToList();
            // Example: with first index 12 and 8 active views, the views in order must show items
            // 13 to 20.
            Assert.Equal(Enumerable.Range(isv.GetFirstItemIndex() + 1, views.Count), views.Select(t => shown[int.Parse(t.name)]));
            var p = sr.content.GetComponent<LayoutGroup>().padding;
            Assert.Equal(padding + isv.GetFirstItemIndex() / perLine * step, sr.horizontal ? p.left : p.top);
        }

        [Fact]
        public void VerticalListRecyclesItsViewsAsTheUserScrollsJumpsAndResets()
        {
            // The 200 x 300 view at the screen's centre spans y 210 to 510, so drags between y 250
            // and 450 stay inside it; each item takes 50 plus 10 spacing, the step of 60 used
            // below.
            var sr = View(200, 300, typeof(VerticalLayoutGroup), 6, 200, 50);
            var layout = sr.content.GetComponent<VerticalLayoutGroup>();
            layout.spacing = 10;
            layout.padding = new RectOffset(0, 0, 10, 40);
            var isv = sr.gameObject.AddComponent<InfiniteScrollView>();
            isv.Refresh();
            // The two inserted views bring the children to 8, and the renaming below makes each
            // name its current sibling index.
            isv.InsertItem(UI(null, 200, 50, typeof(Image)), 0);
            isv.InsertItem(UI(null, 200, 50, typeof(Image)), -1);
            int index = 0;
            foreach (Transform t in sr.content) t.name = "" + index++;
            int bottoms = 0;
            isv.RegiseterEnterBottomEvent(() => bottoms++);
            var shown = Fill(isv, 8, 3);
            // With 3 items, only 3 of the 8 views stay active.
            Assert.Equal(3, sr.content.Cast<Transform>().Count(t => t.gameObject.activeSelf));
            isv.SetMaxItemCount(20);
            isv.Refresh();

            // Dragging upward in screen space moves the content up, toward later items.
            PointerInput.Drag(new Vector2(640, 250), new Vector2(640, 450), 10);
            TestGame.RunUntil(() => false, 60);
            Assert.InRange(isv.GetFirstItemIndex(), 1, 11);
            AssertShowsItemsInPlace(sr, isv, shown, 1, 10, 60);
            Assert.Equal(0, bottoms);
            for (int i = 0; i < 3; i++) { PointerInput.Drag(new Vector2(640, 250), new Vector2(640, 450), 10); TestGame.RunUntil(() => false, 60); }
            // 12 is the last possible first index, 20 items minus 8 views, and reaching it fires
            // the bottom event once.
            Assert.Equal(12, isv.GetFirstItemIndex());
            AssertShowsItemsInPlace(sr, isv, shown, 1, 10, 60);
            Assert.Equal(1, bottoms);
            PointerInput.Drag(new Vector2(640, 450), new Vector2(640, 250), 10);
            TestGame.RunUntil(() => false, 60);
            Assert.InRange(isv.GetFirstItemIndex(), 1, 11);
            AssertShowsItemsInPlace(sr, isv, shown, 1, 10, 60);

            isv.ShowItemInTop(3);
            // Item 3 starts after the top padding of 10 and three steps of 60, so the content
            // moves up by 190.
            Assert.Equal(3 * 60 + 10, sr.content.anchoredPosition.y);
            AssertShowsItemsInPlace(sr, isv, shown, 1, 10, 60);
            isv.ShowItemInBottom(15);
            TestGame.RunUntil(() => false, 2);
            // Item 15 as the last of the 8 views makes items 8 to 15 the shown range.
            Assert.Equal(8, isv.GetFirstItemIndex());
            AssertShowsItemsInPlace(sr, isv, shown, 1, 10, 60);
            isv.ResetSV();
            Assert.Equal(Vector2.zero, sr.content.anchoredPosition);
            AssertShowsItemsInPlace(sr, isv, shown, 1, 10, 60);
        }

        /// <summary>
        /// Each case gives kind, views, items and the first index expected once the drags reach the
        /// end. Example for kind 1: 12 views make 4 rows of 3, item 29 sits in row 9 (28 / 3), so
        /// rows 6 to 9 are shown and the first index is 18. For kind 2, 8 views make 4 columns of
        /// 2, and both 20 and 19 items end in column 9, giving 12.
        /// </summary>
        [Theory]
        [InlineData(0, 6, 20, 14)] // a horizontal list
        [InlineData(1, 12, 29, 18)] // a grid of 3 columns scrolled vertically
        [InlineData(2, 8, 20, 12)] // a grid of 2 rows scrolled horizontally
        [InlineData(2, 8, 19, 12)] // that grid with its last column half full
        [InlineData(3, 8, 10, 2)] // that grid flung to its end
        public void HorizontalListAndGridsKeepTheirViewsInPlace(int kind, int views, int items, int lastFirst)
        {
            // Kinds 2 and 3 get height 110, exactly two rows of 50 with 10 spacing; every cell is
            // 100 x 50.
            var sr = View(300, kind >= 2 ? 110 : 200, kind == 0 ? typeof(HorizontalLayoutGroup) : typeof(GridLayoutGroup), views, 100, 50);
            sr.horizontal = kind != 1;
            sr.vertical = kind == 1;
            var g = sr.content.GetComponent<GridLayoutGroup>();
            if (g == null) sr.content.GetComponent<HorizontalLayoutGroup>().spacing = 10;
            else
            {
                g.constraint = kind == 1 ? GridLayoutGroup.Constraint.FixedColumnCount : GridLayoutGroup.Constraint.FixedRowCount;
                g.constraintCount = kind == 1 ? 3 : 2;
                g.startAxis = kind == 1 ? GridLayoutGroup.Axis.Horizontal : GridLayoutGroup.Axis.Vertical;
                g.cellSize = new Vector2(100, 50);
                g.spacing = new Vector2(10, 10);
            }
            var isv = sr.gameObject.AddComponent<InfiniteScrollView>();
            var shown = Fill(isv, views, items);
            // step is one line's length along the scroll axis: a row of 50 plus 10 for the
            // vertical grid, a column of 100 plus 10 for the others.
            int perLine = g == null ? 1 : g.constraintCount, step = kind == 1 ? 60 : 110;
            // The 300-wide view spans x 490 to 790, so the start point lies inside it; the
            // vertical grid is dragged up, the rest leftward.
            Vector2 from = new Vector2(760, 340), to = kind == 1 ? new Vector2(760, 440) : new Vector2(600, 340);
            // Kind 3 drags far off-screen in only 2 steps, a fast fling; six drags reach the end
            // in every case.
            for (int i = 0; i < 6; i++) { PointerInput.Drag(from, kind == 3 ? new Vector2(-600, 340) : to, kind == 3 ? 2 : 10); TestGame.RunUntil(() => false, 60); }
            Assert.Equal(lastFirst, isv.GetFirstItemIndex());
            // The largest item on any active view equals the item count, so the last item is on
            // screen even with a half-full final column.
            Assert.Equal(items, sr.content.Cast<Transform>().Where(t => t.gameObject.activeSelf).Max(t => shown[int.Parse(t.name)]));
            AssertShowsItemsInPlace(sr, isv, shown, perLine, 0, step);
            PointerInput.Drag(to, from, 10);
            TestGame.RunUntil(() => false, 60);
            // After one drag back, every view is active again.
            Assert.Equal(views, sr.content.Cast<Transform>().Count(t => t.gameObject.activeSelf));
            AssertShowsItemsInPlace(sr, isv, shown, perLine, 0, step);
            if (kind > 0) return;
            isv.ShowItemInLeft(5);
            // Putting item 5 at the left edge takes five steps of 110, so x = -550.
            Assert.Equal(-550, sr.content.anchoredPosition.x);
            AssertShowsItemsInPlace(sr, isv, shown, 1, 0, 110);
        }

        [Fact]
        public void PageViewSnapsAtMostOnePageAwayJumpsAndResets()
        {
            // Each page matches the 400 x 200 viewport, so page p sits at content x = -400 * p.
            var sr = View(400, 200, typeof(HorizontalLayoutGroup), 4, 400, 200);
            var pv = sr.gameObject.AddComponent<PageView>();
            var pages = new List<int>();
            pv._onPageChange = pages.Add;
            TestGame.RunUntil(() => false, 2);
            pv.jumpToPage(1);
            Assert.Equal(-400, sr.content.anchoredPosition.x, 0);

            // A 960 px drag, more than two pages long, still lands only one page further, on page
            // 2.
            PointerInput.Drag(new Vector2(830, 300), new Vector2(-130, 300), 10);
            TestGame.RunUntil(() => false, 30);
            Assert.Equal(-800, sr.content.anchoredPosition.x, 0);
            // A 150 px drag leaves the page as it was and adds nothing to pages.
            PointerInput.Drag(new Vector2(830, 300), new Vector2(680, 300), 10);
            TestGame.RunUntil(() => false, 30);
            Assert.Equal(-800, sr.content.anchoredPosition.x, 0);
            pv.jumpToPage(3);
            Assert.Equal(-1200, sr.content.anchoredPosition.x, 0);
            // jumpToPage is checked at once, ResetToTop only after frames have run.
            pv.ResetToTop();
            TestGame.RunUntil(() => false, 30);
            Assert.Equal(0, sr.content.anchoredPosition.x, 0);
            // Every page change is recorded in order; the short drag added none.
            Assert.Equal(new[] { 1, 2, 3, 0 }, pages);
        }
    }
}
