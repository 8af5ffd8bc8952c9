/*
 * Keeps a fixed pool of child views under a ScrollRect's content and reuses them, so a data list
 * longer than the pool can be scrolled with only those views. Awake finds the ScrollRect, the
 * content's LayoutGroup (grid, horizontal or vertical) and ContentSizeFitter, sets the content
 * pivot and subscribes OnValueChanged. Init then records the padding, spacing and viewport size in
 * a ResetInfo. While scrolling, OnValueChanged moves views from one end of mActiveChildrenList to
 * the other and grows or shrinks the layout's leading padding (mExtentX/mExtentY), so recycled
 * views land beyond the visible ones. Each view that takes a new position has its matching
 * callback in mUnityActionList invoked with a one-based data index. SetMaxItemCount sets the data
 * length and must run before recycling can happen; ShowItemInTop, ShowItemInBottom and
 * ShowItemInLeft jump straight to an index.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// 无限滚动视图
/// 
/// 使用方法:
/// 
/// 1. 挂载在ScrollView上，最好设置一个空白节点挂载其中（ScrollView）；
/// 2. 将ScrollRect组件引用赋值给ScrollView
/// 3. 将要显示Item的布局（layout）组件挂载Content节点上，一个节点只有一个layout布局（Content）
/// 4. 将Item模板节点设置为Content的子节点，并确定是几层级的Item布局；
/// 5. 将ScrollView的Viewport的Image组件上的Raycast取消勾选
/// 6. 将Slider的方向MaxToMin
/// 7. 以下滑刷新为例：ScrollView的InfiniteScrollView组件调用SetMaxItemCount方法设置最大Item个数（一定要在ScrollView.onValueChanged的方法最后调用）
/// 8. ScrollView的InfiniteScrollView组件调用Refresh更新滑动出来图层
/// 9. 以滑动加载为例：每当滑动到底部后出现新的数据时调用该组件的ResetSV方法，刷新底部背景图层
/// 
/// </summary>
public class InfiniteScrollView : MonoBehaviour
{
    public ScrollViewEvent valueChange = new ScrollViewEvent();

    /// <summary>
    /// 滚动视图事件（参数为索引）
    /// </summary>
    public class ScrollViewEvent : UnityEvent<int>
    {
    }

    /// <summary>
    /// 索引重置信息结构
    /// 用于保存滚动视图重置时的原始布局参数
    /// </summary>
    private class ResetInfo
    {
        // X方向间距
        public float spacingX;
        // Y方向间距
        public float spacingY;
        // Item原始尺寸
        public Vector2 itemSizeDelta;
        // 内容区域原始尺寸
        public Vector2 contentSizeDelta;
        // 内容区域原始锚点位置
        public Vector2 contentAnchoredPosition;
        // 视口原始尺寸
        public Vector2 viewPortSizeDelta;
        // 视口原始锚点位置
        public Vector2 viewPortanchoredPosition;
        // Item列表
        public List<RectTransform> itemList;
        // 内边距信息
        public RectOffset padding = new RectOffset();
    }

    /// <summary>
    /// Init and the first GetItem fill this snapshot. _Reset, ResetPadding, ResetExtent and the
    /// Show methods restore or compute from it, so it must be filled before they run. All size math
    /// assumes every view has itemSizeDelta, which is taken from the first cached view.
    /// </summary>
    private ResetInfo mResetInfo = new ResetInfo();
    // 当前显示的第一个Item索引
    private int mFirstItemIndex;
    // 活跃Item的数量
    private int mActiveItemCount = -1;
    // 最大Item数量
    private int mMaxItemCount;

    /// <summary>
    /// 布局组类型枚举
    /// 用于区分Unity支持的三种主要布局组件类型
    /// </summary>
    private enum LayoutGroupType
    {
        /// <summary>
        /// Stays None when the content's LayoutGroup is not exactly one of the three types, because
        /// Awake compares with GetType equality, so subclasses land here. OnValueChanged then
        /// changes nothing.
        /// </summary>
        None,
        Grid,       // 网格布局
        Horizontal, // 水平布局
        Vertical    // 垂直布局
    }
    private ScrollRect mScrollRect;             // ScrollRect组件引用
    private RectTransform mContentTran;         // 内容区域的RectTransform引用
    private GridLayoutGroup mGridLayoutGroup;   // 网格布局组件
    private HorizontalLayoutGroup mHorizontalLayoutGroup; // 水平布局组件
    private VerticalLayoutGroup mVerticalLayoutGroup;     // 垂直布局组件
    private LayoutGroup mLayoutGroup;           // 布局组件基类
    private ContentSizeFitter mContentSizeFitter; // 内容尺寸适配器
    private LayoutGroupType mLayoutGroupType;   // 当前使用的布局类型

    // 活跃Item的RectTransform列表
    private List<RectTransform> mActiveChildrenList = new List<RectTransform>();
    // 每个Item当前对应的数据索引
    private int[] itemCurrIndexArr;
    // 总子Item数量
    private int mChildCount;

    // X方向累积偏移量（用于水平滚动）
    private float mExtentX;
    // Y方向累积偏移量（用于垂直滚动）
    private float mExtentY;

    // 到达底部时的回调
    private UnityAction mEnterBottomUA;
    // 离开底部时的回调
    private UnityAction mExitBottomUA;
    // 当前是否在底部标志
    private bool mIsInBottom = false;

    // 回调函数列表
    private List<UnityAction<int>> mUnityActionList = new List<UnityAction<int>>();
    // 是否已初始化标志
    private bool mIsInit;
    // 是否边缘可拖拽
    private bool mEdgeDragable = true;

    // 索引顺序是否相反
    private bool mCornerReverse;

    /// <summary>
    /// Each early return below also skips the AddListener at the end, so without a ScrollRect,
    /// LayoutGroup or ContentSizeFitter no scroll event ever reaches OnValueChanged.
    /// </summary>
    void Awake()
    {
        // 获取ScrollRect组件
        mScrollRect = GetComponent<ScrollRect>();
        if (mScrollRect == null)
        {
            return;
        }
        // 保存Content引用
        mContentTran = mScrollRect.content;
        // 获取布局组件
        mLayoutGroup = mContentTran.GetComponent<LayoutGroup>();
        if (mLayoutGroup == null)
        {
            return;
        }

        // 获取内容尺寸适配器
        mContentSizeFitter = mContentTran.GetComponent<ContentSizeFitter>();
        if (mContentSizeFitter == null)
        {
            return;
        }
        // 根据布局组件类型进行初始化配置
        if (mLayoutGroup.GetType() == typeof(GridLayoutGroup))
        {
            mLayoutGroupType = LayoutGroupType.Grid;
            mGridLayoutGroup = mLayoutGroup as GridLayoutGroup;
            
            // 检查是否为反向布局
            if (mGridLayoutGroup.startCorner == GridLayoutGroup.Corner.UpperRight
           || mGridLayoutGroup.startCorner == GridLayoutGroup.Corner.LowerRight)
            {
                // A right-hand start corner makes the layout fill from the right. That is why
                // GetItem, SetMaxItemCount, RegiseterGameObjectIndexChange and the two sibling
                // helpers reverse their order when this flag is set.
                mCornerReverse = true;
            }

            // 设置内容区域的锚点和轴心为左上角
            mContentTran.pivot = new Vector2(0, 1);
        }
        else if (mLayoutGroup.GetType() == typeof(HorizontalLayoutGroup))
        {
            mLayoutGroupType = LayoutGroupType.Horizontal;
            mHorizontalLayoutGroup = mLayoutGroup as HorizontalLayoutGroup;
            // 水平布局只需设置X轴心为0
            mContentTran.pivot = new Vector2(0, mContentTran.pivot.y);

            // When the viewport itself carries a HorizontalLayoutGroup, the content pivot goes to
            // the centre instead of the left edge.
            if (mScrollRect.viewport.GetComponent<HorizontalLayoutGroup>())
            {
                // 如果视口本身有水平布局，则设置轴心为中心
                mContentTran.pivot = new Vector2(0.5f, 0.5f);
            }
        }
        else if (mLayoutGroup.GetType() == typeof(VerticalLayoutGroup))
        {
            mLayoutGroupType = LayoutGroupType.Vertical;
            mVerticalLayoutGroup = mLayoutGroup as VerticalLayoutGroup;
            // 垂直布局只需设置Y轴心为1
            mContentTran.pivot = new Vector2(mContentTran.pivot.x, 1);
        }

        // 注册滚动视图值改变事件
        mScrollRect.onValueChanged.AddListener(OnValueChanged);
    }

    /// <summary>
    /// 初始化滚动视图
    /// 设置初始布局参数和Item列表
    /// </summary>
    public void Init()
    {
        // 保存原始布局参数
        mResetInfo.contentSizeDelta = mContentTran.sizeDelta;
        mResetInfo.contentAnchoredPosition = mContentTran.anchoredPosition;

        // The padding is copied field by field into a separate RectOffset because ChangeExtentX/Y
        // later overwrite mLayoutGroup.padding.left/top while scrolling. ResetPadding writes these
        // saved values back.
        mResetInfo.padding.left = mLayoutGroup.padding.left;
        mResetInfo.padding.right = mLayoutGroup.padding.right;
        mResetInfo.padding.top = mLayoutGroup.padding.top;
        mResetInfo.padding.bottom = mLayoutGroup.padding.bottom;

        // 根据布局类型保存间距信息
        if (mLayoutGroup.GetType() == typeof(GridLayoutGroup))
        {
            mResetInfo.spacingX = mGridLayoutGroup.spacing.x;
            mResetInfo.spacingY = mGridLayoutGroup.spacing.y;
        }
        else if (mLayoutGroup.GetType() == typeof(HorizontalLayoutGroup))
        {
            // The extent accumulator starts equal to the real padding, so the first ChangeExtentX
            // adds to the value the layout already uses.
            mExtentX = mHorizontalLayoutGroup.padding.left;
            mResetInfo.spacingX = mHorizontalLayoutGroup.spacing;
        }
        else if (mLayoutGroup.GetType() == typeof(VerticalLayoutGroup))
        {
            mExtentY = mVerticalLayoutGroup.padding.top;
            mResetInfo.spacingY = mVerticalLayoutGroup.spacing;
        }

        // 强制重建布局，确保尺寸计算正确
        LayoutRebuilder.ForceRebuildLayoutImmediate(mContentTran);
        // 计算并保存视口尺寸信息
        mResetInfo.viewPortSizeDelta.x = (this.transform as RectTransform).sizeDelta.x + mScrollRect.viewport.sizeDelta.x;
        mResetInfo.viewPortSizeDelta.y = (this.transform as RectTransform).sizeDelta.y + mScrollRect.viewport.sizeDelta.y;
        mResetInfo.viewPortanchoredPosition.x = mScrollRect.viewport.anchoredPosition.x;
        mResetInfo.viewPortanchoredPosition.y = mScrollRect.viewport.anchoredPosition.y;
        // The lazy checks in OnValueChanged and SetMaxItemCount make Init run once. An explicit
        // second call would record the current, possibly already enlarged, padding as the
        // original.
        mIsInit = true;
    }

    /// <summary>
    /// 滚动视图值改变时的回调函数
    /// 处理滚动过程中的Item复用逻辑
    /// </summary>
    private void OnValueChanged(Vector2 vect2)
    {
        // Runs on every ScrollRect position change. The direction is read from velocity rather
        // than from the normalized position argument, so a change with zero velocity (such as
        // after StopScroll) recycles nothing.
        if (!mIsInit)
        {
            Init();
        }
        // Zero after SetMaxItemCount(0) has hidden every view. The -1 set before the first
        // SetMaxItemCount passes through, but the end-of-data checks below then return, because
        // mMaxItemCount is still 0.
        if (mActiveItemCount == 0)
        {
            return;
        }



        // 根据布局类型处理滚动逻辑
        if (mLayoutGroupType == LayoutGroupType.Grid)
        {
            // 水平方向滚动处理
            if (mScrollRect.velocity.x != 0)
            {
                // A negative x velocity means the content is moving left, which brings later
                // columns into view.
                if (mScrollRect.velocity.x < 0)
                {
                    // 向右滚动（显示下一页）
                    //判断当前最大完全显示的行数 数量是否可以覆盖
                    if (!mEdgeDragable &&
                        mFirstItemIndex >= mMaxItemCount - mActiveItemCount)
                    {

                        //计算最小偏移量
                        float minOffset = mMaxItemCount * (mResetInfo.itemSizeDelta.x + mResetInfo.spacingX) - mResetInfo.spacingX + mResetInfo.padding.left + mResetInfo.padding.right;

                        float actOffset = mResetInfo.viewPortanchoredPosition.x + (mScrollRect.transform as RectTransform).sizeDelta.x;

                        if (-mContentTran.anchoredPosition.x + actOffset > minOffset)
                        {
                            Vector2 position;
                            // If the view is wider than all the data, x goes to 0. Otherwise the
                            // right edges are aligned: with a 500-wide view and 2200 of content, x
                            // = 500-2200 = -1700. The velocity is then zeroed.
                            position.x = actOffset >= minOffset ? 0 : actOffset - minOffset;
                            position.y = mContentTran.anchoredPosition.y;
                            mContentTran.anchoredPosition = position;
                            StopScroll();
                            return;
                        }
                    }

                    //第一个正在显示范围出最大x数量禁止滚动
                    if (mFirstItemIndex + mChildCount >= mMaxItemCount)
                    {
                        return;
                    }

                    // Grid, content moving left: each pass recycles one full column of
                    // constraintCount views from the front to the back. Then it widens the left
                    // padding by one view width plus spacing, so the remaining columns keep their
                    // on-screen place.
                    while ((mContentTran.anchoredPosition.x + mExtentX < -mActiveChildrenList[0].sizeDelta.x) && mFirstItemIndex + mChildCount < mMaxItemCount)
                    {
                        // The loop above triggers once the first column has slid fully past the
                        // left edge: with an extent of 5 and views 100 wide, when x < -105. One
                        // column holds constraintCount views, so that many are moved.
                        int maxCount = mGridLayoutGroup.constraintCount;

                        for (int i = 0; i < maxCount; i++)
                        {
                            RectTransform trans = mActiveChildrenList[0];

                            MoveToNext_X(trans);

                        }

                        // This uses the view that is now first. With width 100 and spacing 10, the
                        // extent goes from 5 to 115, and the loop re-tests x + 115 < -100 in case
                        // a fast fling skipped several columns.
                        ChangeExtentX(mActiveChildrenList[0].sizeDelta.x + mResetInfo.spacingX);
                    }

                }
                else
                {

                    // With edge dragging disabled, content pulled right past its start (x > 0)
                    // snaps back to 0 and its inertia stops.
                    if (!mEdgeDragable)
                    {
                        if (mContentTran.anchoredPosition.x > 0)
                        {
                            Vector2 position;
                            position.x = 0;
                            position.y = mContentTran.anchoredPosition.y;
                            mContentTran.anchoredPosition = position;
                            StopScroll();
                            return;
                        }
                    }

                    // Nothing precedes data index 0, so there is no column to bring back.
                    if (mFirstItemIndex == 0)
                    {
                        return;
                    }

                    // Grid, content moving right: while the left padding edge is in view, one
                    // column of constraintCount views moves from the back to the front and the
                    // padding shrinks by one view width plus spacing. The loop stops at first index 0.
                    while (mContentTran.anchoredPosition.x + mExtentX > 0 && mFirstItemIndex > 0)
                    {
                        // Each pass brings back one column of constraintCount views.
                        int maxCount = mGridLayoutGroup.constraintCount;

                        for (int i = 0; i < maxCount; i++)
                        {
                            // The last entry is read again on each pass: MoveToPrevious_X moves it
                            // to the front, so a different view is last next time.
                            int index = mActiveChildrenList.Count - 1;
                            RectTransform trans = mActiveChildrenList[index];
                            MoveToPrevious_X(trans);
                        }

                        // This uses the view just moved to the front. The extent shrinks by one
                        // column step, undoing the step added when that column went to the back.
                        ChangeExtentX(-mActiveChildrenList[0].sizeDelta.x - mResetInfo.spacingX);
                    }
                }
            }


            // A positive y velocity means the content is moving up, which brings later rows into
            // view.
            if (mScrollRect.velocity.y != 0)
            {

                if (mScrollRect.velocity.y > 0)
                {
                    //垂直方向滚动处理
                    //判断是否进入底部
                    if (!mIsInBottom)
                    {
                        // The remaining height below the scroll position is compared with the
                        // bottom padding. With content 2000 high, y = 1950 and bottom padding 60,
                        // 50 <= 60 counts as bottom. mIsInBottom makes the callback fire once
                        // until an exit or ResetInButtom clears it.
                        if (mContentTran.sizeDelta.y - mContentTran.anchoredPosition.y <= mLayoutGroup.padding.bottom)
                        {
                            mIsInBottom = true;

                            if (mEnterBottomUA != null)
                            {
                                mEnterBottomUA();
                            }
                        }
                    }

                    //判断当前最大完全显示的行数 数量是否可以覆盖
                    if (!mEdgeDragable &&
                        mFirstItemIndex >= mMaxItemCount - mActiveItemCount)
                    {

                        //计算最小偏移量
                        float minOffset = mMaxItemCount * (mResetInfo.itemSizeDelta.y + mResetInfo.spacingY) - mResetInfo.spacingY + mResetInfo.padding.top + mResetInfo.padding.bottom;

                        float actOffset = mResetInfo.viewPortanchoredPosition.y + (mScrollRect.transform as RectTransform).sizeDelta.y;

                        if (mContentTran.anchoredPosition.y + actOffset > minOffset)
                        {
                            Vector2 position;
                            position.x = mContentTran.anchoredPosition.x;
                            // If the content is shorter than the view, y goes to 0. Otherwise it
                            // goes to the scroll position that shows the last row: with 2200 of
                            // content and a 500-high view, y = 1700.
                            position.y = minOffset <= actOffset ? 0 : minOffset - actOffset;
                            mContentTran.anchoredPosition = position;
                            StopScroll();
                            return;
                        }
                    }

                    //第一个正在显示范围出最大x数量禁止滚动
                    if (mFirstItemIndex + mChildCount >= mMaxItemCount)
                    {
                        return;
                    }
                    // Triggers when the first row has scrolled fully above the top. With an extent
                    // of 10 and rows 80 high, that is when y > 90.
                    while ((mContentTran.anchoredPosition.y - mExtentY > mActiveChildrenList[0].sizeDelta.y) && mFirstItemIndex + mChildCount < mMaxItemCount)
                    {
                        int maxCount = mGridLayoutGroup.constraintCount;
                        for (int i = 0; i < maxCount; i++)
                        {
                            RectTransform trans = mActiveChildrenList[0];

                            MoveToNext_Y(trans);
                        }
                        // Each pass moves one row of constraintCount views to the back and adds
                        // the row height plus spacingY to the top padding.
                        ChangeExtentY(mActiveChildrenList[0].sizeDelta.y + mResetInfo.spacingY);
                    }
                }
                else
                {
                    if (!mEdgeDragable)
                    {
                        // With edge dragging disabled, content pulled down past its top (y < 0)
                        // snaps back to 0.
                        if (mContentTran.anchoredPosition.y < 0)
                        {
                            Vector2 position;
                            position.x = mContentTran.anchoredPosition.x;
                            position.y = 0;
                            mContentTran.anchoredPosition = position;
                            StopScroll();
                            return;
                        }
                    }

                    if (mFirstItemIndex == 0)
                    {
                        return;
                    }

                    //判断是否退出底部
                    if (mIsInBottom)
                    {
                        // Fires the exit callback once the remaining height is larger than the
                        // bottom padding again.
                        if (mContentTran.sizeDelta.y - mContentTran.anchoredPosition.y > mLayoutGroup.padding.bottom)
                        {
                            mIsInBottom = false;
                            if (mExitBottomUA != null)
                            {
                                mExitBottomUA();
                            }
                        }
                    }
                    // The top padding edge has come into view, so rows are brought back until it
                    // is hidden again or index 0 is reached.
                    while ((mContentTran.anchoredPosition.y - mExtentY < 0) && mFirstItemIndex > 0)
                    {
                        int maxCount = mGridLayoutGroup.constraintCount;
                        for (int i = 0; i < maxCount; i++)
                        {
                            int index = mActiveChildrenList.Count - 1;
                            RectTransform trans = mActiveChildrenList[index];
                            MoveToPrevious_Y(trans);
                        }

                        ChangeExtentY(-mActiveChildrenList[0].sizeDelta.y - mResetInfo.spacingY);
                    }
                }
            }

        }
        else if (mLayoutGroupType == LayoutGroupType.Horizontal)
        {
            // The horizontal and vertical layouts never read mEdgeDragable; only the Grid branch
            // clamps at the edges.
            if (mScrollRect.velocity.x == 0)
            {
                return;
            }
            if (mScrollRect.velocity.x < 0)
            {
                //第一个正在显示范围出最大x数量禁止滚动
                if (mFirstItemIndex + mChildCount >= mMaxItemCount)
                {
                    return;
                }
                // The same trigger as the Grid branch, but each pass moves a single view, because
                // a horizontal layout has one view per column.
                while ((mContentTran.anchoredPosition.x + mExtentX < -mActiveChildrenList[0].sizeDelta.x) && mFirstItemIndex + mChildCount < mMaxItemCount)
                {
                    RectTransform trans = mActiveChildrenList[0];
                    MoveToNext_X(trans);
                    // trans is now the last entry. Its width stands in for the width of the view
                    // that became first, so all views must share a size.
                    ChangeExtentX(trans.sizeDelta.x + mResetInfo.spacingX);
                }
            }
            else
            {
                if (mFirstItemIndex == 0)
                {
                    return;
                }

                // Brings single views back from the end while the left padding edge is visible.
                while (mContentTran.anchoredPosition.x + mExtentX > 0 && mFirstItemIndex > 0)
                {
                    int index = mActiveChildrenList.Count - 1;
                    RectTransform trans = mActiveChildrenList[index];
                    MoveToPrevious_X(trans);
                    ChangeExtentX(-trans.sizeDelta.x - mResetInfo.spacingX);
                }
            }
        }
        else if (mLayoutGroupType == LayoutGroupType.Vertical)
        {
            if (mScrollRect.velocity.y == 0)
            {
                return;
            }
            // Bottom detection here works the same way as in the Grid branch.
            if (mScrollRect.velocity.y > 0)
            {
                //垂直方向滚动处理
                //判断是否进入底部
                if (!mIsInBottom)
                {
                    if (mContentTran.sizeDelta.y - mContentTran.anchoredPosition.y <= mLayoutGroup.padding.bottom)
                    {
                        mIsInBottom = true;

                        if (mEnterBottomUA != null)
                        {
                            mEnterBottomUA();
                        }
                    }
                }
                //第一个正在显示范围出最大x数量禁止滚动
                if (mFirstItemIndex + mChildCount >= mMaxItemCount)
                {
                    return;
                }
                // This reads the layout's real padding.top, which ChangeExtentY keeps equal to
                // (int)mExtentY, and the row must also clear its spacing. With padding 10, height
                // 80 and spacing 20, a view is recycled when y > 110.
                while ((mContentTran.anchoredPosition.y - mVerticalLayoutGroup.padding.top > mActiveChildrenList[0].sizeDelta.y + mResetInfo.spacingY) && mFirstItemIndex + mChildCount < mMaxItemCount)
                {

                    RectTransform trans = mActiveChildrenList[0];
                    MoveToNext_Y(trans);
                    ChangeExtentY(trans.sizeDelta.y + mResetInfo.spacingY);
                }
            }
            else
            {

                //判断是否退出底部
                if (mIsInBottom)
                {
                    if (mContentTran.sizeDelta.y - mContentTran.anchoredPosition.y > mLayoutGroup.padding.bottom)
                    {
                        mIsInBottom = false;
                        if (mExitBottomUA != null)
                        {
                            mExitBottomUA();
                        }
                    }
                }

                // mFirstItemIndex is tested first, so at index 0 the loop ends without touching
                // the list.
                while (mFirstItemIndex > 0 && mContentTran.anchoredPosition.y - mVerticalLayoutGroup.padding.top < 0)
                {
                    int index = mActiveChildrenList.Count - 1;
                    RectTransform trans = mActiveChildrenList[index];
                    MoveToPrevious_Y(trans);
                    ChangeExtentY(-trans.sizeDelta.y - mResetInfo.spacingY);
                }
            }
        }
    }

    /// <summary>
    /// 设置最大Item数量
    /// </summary>
    /// <param name="maxItemCount">最大Item数量</param>
    public void SetMaxItemCount(int maxItemCount)
    {
        // Sets the data length. The first call fixes mActiveItemCount at the child count and fills
        // itemCurrIndexArr. Later calls either activate more pooled views when the data grows or
        // hide the surplus and call ResetSV when it shrinks below the pool. Every call ends by
        // rebuilding mActiveChildrenList from sibling order.
        if (!mIsInit)
        {
            Init();
        }

        // Read again on every call, so children added directly under the content change the pool
        // size used by the scroll math.
        mChildCount = mContentTran.childCount;

        mActiveItemCount = mActiveItemCount == -1 ? mChildCount : mActiveItemCount;
        // A negative count returns after the counts are refreshed but before any view or
        // mMaxItemCount changes.
        if (maxItemCount < 0)
        {
            return;
        }

        if (itemCurrIndexArr == null)
        {
            // The indices stored here are one-based. With a reversed corner and 4 children they
            // are 4,3,2,1; otherwise 1,2,3,4. ItemIndexChange compares against them to skip
            // callbacks whose index has not changed.
            itemCurrIndexArr = new int[mChildCount];
            for (int i = 0; i < itemCurrIndexArr.Length; i++)
            {
                if (mCornerReverse)
                {
                    itemCurrIndexArr[i] = itemCurrIndexArr.Length - i;
                }
                else
                {
                    itemCurrIndexArr[i] = i + 1;
                }
            }
        }

        // Example: a pool of 10, 6 views active from an earlier call, new count 8. active =
        // min(8,10) = 8, and views 6 and 7 are switched on. Once all 10 are active, a larger count
        // changes nothing here.
        if (maxItemCount > mActiveItemCount)

        {
            if (mActiveItemCount != mChildCount)
            {
                int active = Mathf.Min(maxItemCount, mChildCount);

                for (int i = mActiveItemCount; i < active; i++)
                {
                    GetItem(i).gameObject.SetActive(true);
                    GetItem(i).SetSiblingIndex(i);
                }
                mActiveItemCount = active;
            }
        }
        else if (maxItemCount < mChildCount)
        {
            for (int i = 0; i < mChildCount - maxItemCount; i++)
            {
                GetItem(mChildCount - i - 1).gameObject.SetActive(false);
            }
            mActiveItemCount = maxItemCount;
            mFirstItemIndex = 0;
            // _Reset invokes mUnityActionList[i] for every i below the active count, so a callback
            // must already be registered for each active view.
            ResetSV();
        }

        // In the reversed case the list is built backwards, matching the reversed itemList from
        // GetItem.
        mActiveChildrenList.Clear();
        for (int i = 0; i < mActiveItemCount; i++)
        {
            if (mCornerReverse)
            {
                mActiveChildrenList.Insert(0, mContentTran.GetChild(i) as RectTransform);
            }
            else
            {
                mActiveChildrenList.Add(mContentTran.GetChild(i) as RectTransform);
            }
        }

        // Set last. The end-of-data tests in OnValueChanged and the MoveToNext methods read it.
        mMaxItemCount = maxItemCount;
    }

    /// <summary>
    /// 获取每页显示的Item数量
    /// </summary>
    /// <returns>每页Item数量</returns>
    public int GetItemCountPerPage()
    {
        // Returns the pool size (the child count), not the number of views on screen.
        return mChildCount;
    }

    /// <summary>
    /// 获取第一个显示的Item索引
    /// </summary>
    /// <returns>第一个Item索引</returns>
    public int GetFirstItemIndex()
    {
        // The zero-based data index held by the first entry of mActiveChildrenList.
        return mFirstItemIndex;
    }

    /// <summary>
    /// 注册Item索引变化回调
    /// </summary>
    /// <param name="ua">回调函数</param>
    public void RegiseterGameObjectIndexChange(UnityAction<int> ua)
    {
        // The list is built in reverse for a reversed corner, mirroring itemList, so position i in
        // both lists refers to the same view. Register one callback per child, in sibling order.
        if (mCornerReverse)
        {
            mUnityActionList.Insert(0, ua);
        }
        else
        {
            mUnityActionList.Add(ua);
        }
    }

    /// <summary>
    /// 清除Item索引变化回调
    /// </summary>
    public void ClearIndexChangeAction()
    {
        // _Reset, Refresh and ItemIndexChange all index into this list, so it must be refilled
        // before they run again.
        mUnityActionList.Clear();
    }

    /// <summary>
    /// 重置滚动视图
    /// </summary>
    public void ResetSV()
    {
        // Rebuilds with the active count that SetMaxItemCount last set.
        _Reset(mActiveItemCount);
    }

    /// <summary>
    /// 显示顶部指定索引的Item
    /// </summary>
    /// <param name="index">Item索引</param>
    public void ShowItemInTop(int index)
    {
        // Scrolls vertically so that data index `index` is the top row. The math treats every row
        // as one view height plus spacingY, which fits a single-column layout. The GetItem(0) call
        // that follows only ensures itemList and itemSizeDelta are filled.
        StopScroll();
        float maxOffset;
        // 计算内容总高度
        GetItem(0);
        // Height of all the data. For 50 items 80 high, spacing 20 and padding 10/10: 50*100-20+20
        // = 5000. Nothing moves when it is shorter than the view.
        maxOffset = mMaxItemCount * (mResetInfo.itemSizeDelta.y + mResetInfo.spacingY) - mResetInfo.spacingY + mResetInfo.padding.top + mResetInfo.padding.bottom;
        float viewHeight = mResetInfo.viewPortanchoredPosition.y + (mScrollRect.transform as RectTransform).sizeDelta.y;

        // 内容比视口短，直接返回
        if (maxOffset < viewHeight)
        {
            return;
        }

        // 重置内边距和扩展量
        ResetExtent();

        // Keeps the target within the data length.
        index = Mathf.Min(index, mMaxItemCount);
        // 计算目标偏移量
        float topOffset = index * (mResetInfo.itemSizeDelta.y + mResetInfo.spacingY) + mResetInfo.padding.top;
        // maxOffset now holds the height of the pool below the target: with 8 active views,
        // 8*100-20+10 = 790.
        maxOffset = mActiveItemCount * (mResetInfo.itemSizeDelta.y + mResetInfo.spacingY) - mResetInfo.spacingY + mResetInfo.padding.bottom;
        float actOffset = 0;

        // 根据目标位置计算滚动偏移
        if (topOffset + maxOffset <= mMaxItemCount * (mResetInfo.itemSizeDelta.y + mResetInfo.spacingY) - mResetInfo.spacingY + mResetInfo.padding.top + mResetInfo.padding.bottom)
        {
            // The pool fits below the target. Example: index 10 gives topOffset 1010, and 1010+790
            // = 1800 <= 5000, so the first index is 10 and y = 1010.
            mFirstItemIndex = index;
            actOffset = topOffset;
        }
        else
        {
            // Otherwise the pool is placed on the last page. Example: index 45, 8 active views, a
            // 500-high view. The first index is 42 and diff is 3; the offset 500-20+10-500 is not
            // positive, so y = 5000-500 = 4500, the bottom.
            mFirstItemIndex = mMaxItemCount - mActiveItemCount;
            float diff = index - mFirstItemIndex;
            if (diff > 0)
            {
                float offset = (mActiveItemCount - diff) * (mResetInfo.itemSizeDelta.y + mResetInfo.spacingY) - mResetInfo.spacingY + mResetInfo.padding.bottom - viewHeight;
                if (offset > 0)
                {
                    actOffset = -offset;
                }
            }
            actOffset += mMaxItemCount * (mResetInfo.itemSizeDelta.y + mResetInfo.spacingY) - mResetInfo.spacingY + mResetInfo.padding.top + mResetInfo.padding.bottom - viewHeight;
        }

        // 设置内容区域尺寸
        float height = (mFirstItemIndex + mActiveItemCount) * (mResetInfo.itemSizeDelta.y + mResetInfo.spacingY) - mResetInfo.spacingY + mResetInfo.padding.top + mResetInfo.padding.bottom;

        // The content is made only as tall as the rows up to the end of the pool: with first index
        // 10 and 8 active, 18*100-20+20 = 1800.
        Vector2 positon;
        positon.x = mContentTran.sizeDelta.x;
        positon.y = height;
        mContentTran.sizeDelta = positon;

        // 重新排列活跃的Item
        for (int i = mFirstItemIndex; i < mFirstItemIndex + mActiveItemCount; i++)
        {
            // Data index i is always shown by pool view i mod pool size, the same mapping the
            // scroll handlers keep. Example: with a pool of 8, data index 10 goes to view 2,
            // placed at sibling 0.
            int realIndex = i % mChildCount;
            RectTransform itemTran = GetItem(realIndex);
            itemTran.SetSiblingIndex(i - mFirstItemIndex);
            mActiveChildrenList[i - mFirstItemIndex] = itemTran;
            // The callback fires only if the view's stored one-based index differs from i + 1.
            ItemIndexChange(realIndex, i);
        }

        positon.x = mContentTran.anchoredPosition.x;
        positon.y = actOffset;
        mContentTran.anchoredPosition = positon;

        // ResetExtent set mExtentY back to the original top padding, so this makes padding.top =
        // 10 + 10*100 = 1010 in the example, the same as topOffset, which puts the first view
        // exactly at the scroll top.
        float firstItemTopOffset = mFirstItemIndex * (mResetInfo.itemSizeDelta.y + mResetInfo.spacingY);

        ChangeExtentY(firstItemTopOffset);
    }

    /// <summary>
    /// 显示底部指定索引的Item
    /// </summary>
    /// <param name="index">Item索引</param>
    public void ShowItemInBottom(int index)
    {
        // Scrolls vertically so that data index `index` is the bottom row, using the same
        // single-column row math as ShowItemInTop. It returns early when the pool, or all the
        // data, fits in the view.
        StopScroll();
        // 计算内容总高度
        float maxOffset;
        float height;
        GetItem(0);
        height = mResetInfo.viewPortanchoredPosition.y + (mScrollRect.transform as RectTransform).sizeDelta.y;
        maxOffset = mActiveItemCount * (mResetInfo.itemSizeDelta.y + mResetInfo.spacingY) - mResetInfo.spacingY + mResetInfo.padding.top + mResetInfo.padding.bottom;

        // 内容比视口短，直接返回
        if (maxOffset <= height)
        {
            return;
        }

        maxOffset = mMaxItemCount * (mResetInfo.itemSizeDelta.y + mResetInfo.spacingY) - mResetInfo.spacingY + mResetInfo.padding.top + mResetInfo.padding.bottom;
        if (maxOffset < height)
        {
            return;
        }
        // 重置内边距和扩展量
        ResetExtent();

        // 计算目标偏移量
        mFirstItemIndex = index - mActiveItemCount + 1;
        // Holds the rows missing above the target when it lies inside the first page. Example:
        // index 3 with 8 active gives a first index of -4 and an extra of -400 before the clamp to
        // 0.
        float extraFirstItemIndex = 0;
        if (mFirstItemIndex < 0)
        {
            extraFirstItemIndex = mFirstItemIndex * (mResetInfo.itemSizeDelta.y + mResetInfo.spacingY);
        }
        mFirstItemIndex = Mathf.Max(0, Mathf.Min(mFirstItemIndex, mMaxItemCount));

        float topOffset = mFirstItemIndex * (mResetInfo.itemSizeDelta.y + mResetInfo.spacingY) + mResetInfo.padding.top;
        maxOffset = (mFirstItemIndex + mActiveItemCount) * (mResetInfo.itemSizeDelta.y + mResetInfo.spacingY) - mResetInfo.spacingY + mResetInfo.padding.top + mResetInfo.padding.bottom;
        // Puts the content's bottom at the view's bottom, shifted by any missing rows. Example:
        // index 20, 8 active, a 500-high view. The first index is 13, the content is 21*100-20+20
        // = 2100 high and y = 1600.
        float actOffset = maxOffset - height + extraFirstItemIndex;

        // 设置内容区域尺寸
        Vector2 positon;

        positon.x = mContentTran.sizeDelta.x;
        positon.y = maxOffset;
        mContentTran.sizeDelta = positon;

        // 重新排列活跃的Item
        for (int i = mFirstItemIndex; i < mFirstItemIndex + mActiveItemCount; i++)
        {
            int realIndex = i % mChildCount;
            RectTransform itemTran = GetItem(realIndex);
            itemTran.SetSiblingIndex(i - mFirstItemIndex);
            mActiveChildrenList[i - mFirstItemIndex] = itemTran;
            // Same pool mapping and notification as in ShowItemInTop.
            ItemIndexChange(realIndex, i);
        }

        positon.x = mContentTran.anchoredPosition.x;
        positon.y = actOffset;
        mContentTran.anchoredPosition = positon;

        float firstItemTopOffset = mFirstItemIndex * (mResetInfo.itemSizeDelta.y + mResetInfo.spacingY);
        // 更新扩展量
        ChangeExtentY(firstItemTopOffset);
    }

    /// <summary>
    /// 显示左侧指定索引的Item
    /// </summary>
    /// <param name="index">Item索引</param>
    public void ShowItemInLeft(int index)
    {
        // Horizontal counterpart of ShowItemInTop: the same math with widths, spacingX and
        // left/right padding. The result is negated, because content scrolls left with negative x.
        StopScroll();
        float maxOffset;
        GetItem(0);
        // 计算内容总宽度
        maxOffset = mMaxItemCount * (mResetInfo.itemSizeDelta.x + mResetInfo.spacingX) - mResetInfo.spacingX + mResetInfo.padding.left + mResetInfo.padding.right;
        float width = mResetInfo.viewPortanchoredPosition.x + (mScrollRect.transform as RectTransform).sizeDelta.x;

        // 内容比视口短，直接返回
        if (maxOffset < width)
        {
            return;
        }

        // 重置内边距和扩展量
        ResetExtent();

        index = Mathf.Min(index, mMaxItemCount);
        // 计算目标偏移量
        float leftOffset = index * (mResetInfo.itemSizeDelta.x + mResetInfo.spacingX) + mResetInfo.padding.left;
        maxOffset = mActiveItemCount * (mResetInfo.itemSizeDelta.x + mResetInfo.spacingX) - mResetInfo.spacingX + mResetInfo.padding.right;
        float actOffset = 0;

        // 根据目标位置计算滚动偏移
        if (leftOffset + maxOffset <= mMaxItemCount * (mResetInfo.itemSizeDelta.x + mResetInfo.spacingX) - mResetInfo.spacingX + mResetInfo.padding.left + mResetInfo.padding.right)
        {
            mFirstItemIndex = index;
            actOffset = leftOffset;
        }
        else
        {
            mFirstItemIndex = mMaxItemCount - mActiveItemCount;
            float diff = index - mFirstItemIndex;
            if (diff > 0)
            {
                float offset = (mActiveItemCount - diff) * (mResetInfo.itemSizeDelta.x + mResetInfo.spacingX) - mResetInfo.spacingX + mResetInfo.padding.right - width;
                if (offset > 0)
                {
                    actOffset = -offset;
                }
            }
            actOffset += mMaxItemCount * (mResetInfo.itemSizeDelta.x + mResetInfo.spacingX) - mResetInfo.spacingX + mResetInfo.padding.left + mResetInfo.padding.right - width;
        }

        // 设置内容区域尺寸
        float contentWidth = (mFirstItemIndex + mActiveItemCount) * (mResetInfo.itemSizeDelta.x + mResetInfo.spacingX) - mResetInfo.spacingX + mResetInfo.padding.left + mResetInfo.padding.right;
        Vector2 positon;
        positon.x = contentWidth;
        positon.y = mContentTran.sizeDelta.y;
        mContentTran.sizeDelta = positon;

        // 重新排列活跃的Item
        for (int i = mFirstItemIndex; i < mFirstItemIndex + mActiveItemCount; i++)
        {
            int realIndex = i % mChildCount;
            RectTransform itemTran = GetItem(realIndex);
            // Called in ascending i, so the siblings end up in data order, reversed through the
            // helper when the corner is reversed.
            SetAsLastSibling(itemTran);
            mActiveChildrenList[i - mFirstItemIndex] = itemTran;
            ItemIndexChange(realIndex, i);
        }

        // 设置滚动位置
        positon.x = -actOffset;
        positon.y = mContentTran.anchoredPosition.y;
        // Negated, since scrolling right means a more negative anchoredPosition.x.
        mContentTran.anchoredPosition = positon;
        // Added to the reset left extent, so padding.left = original padding + one column step per
        // data index before the first.
        float firstItemLeftOffset = mFirstItemIndex * (mResetInfo.itemSizeDelta.x + mResetInfo.spacingX);

        // 更新扩展量
        ChangeExtentX(firstItemLeftOffset);
    }

    /// <summary>
    /// 强制立即重建布局
    /// </summary>
    public void ForceRebuildLayoutImmediate()
    {
        // Lets callers apply size changes made in their callbacks before reading layout sizes.
        LayoutRebuilder.ForceRebuildLayoutImmediate(mContentTran);
    }
    /// <summary>
    /// 插入Item到指定位置
    /// </summary>
    /// <param name="itemTran">Item变换组件</param>
    /// <param name="index">插入位置</param>
    public void InsertItem(Transform itemTran, int index)
    {
        // worldPositionStays is false, so the item keeps its local layout values. SetParent also
        // makes it the last child.
        itemTran.SetParent(mContentTran, false); // 设置为Content的子节点
        // A negative index appends to itemList and leaves the item as the last sibling.
        if (index >= 0)
        {
            mResetInfo.itemList.Insert(index, itemTran as RectTransform); // 插入到列表指定位置
            itemTran.SetSiblingIndex(index); // 设置层级索引
        }
        else
        {
            mResetInfo.itemList.Add(itemTran as RectTransform); // 添加到列表末尾
        }
    }

    /// <summary>
    /// 刷新滚动视图中的Item数据
    /// </summary>
    public void Refresh()
    {
        // 遍历活动Item，触发索引改变回调
        for (int i = 0; i < mActiveItemCount && i < mUnityActionList.Count; i++)
        {
            // Re-sends each callback the index already stored for its pool slot, without moving
            // any view, so bound data can be redrawn. The loop stops at the shorter of the active
            // count and the callback list.
            UnityAction<int> ua = mUnityActionList[i];
            ua.Invoke(itemCurrIndexArr[i]); // 触发回调传递当前Item的真实索引
        }
        // Builds itemList on first use. The returned view is not used.
        GetItem(0);//触发排序
    }

    /// <summary>
    /// 内部重置方法
    /// </summary>
    /// <param name="count">重置的Item数量</param>
    private void _Reset(int count)
    {
        // Restores the unscrolled state. Views return to sibling order i, the indices reset to
        // 1..n, and the first `count` views are activated with their callbacks invoked. Views at
        // or past `count` keep their current active state. Padding, content position and size,
        // extents and velocity are then reset.
        mActiveChildrenList.Clear();
        // 遍历所有Item进行重新定位
        RectTransform itemTran;
        for (int i = 0; i < mChildCount; i++)
        {
            itemTran = GetItem(i);
            itemTran.SetSiblingIndex(i);
            Vector2 Offset;
            if (i == 0)
            {   // 第一个Item定位到内边距位置
                Offset.x = mResetInfo.padding.left;
                Offset.y = mResetInfo.padding.top;
                itemTran.anchoredPosition = Offset;
            }
            else
            {   // 后续Item紧接在前一个Item后面
                RectTransform prevItemTran = GetItem(i - 1);
                Offset.x = prevItemTran.anchoredPosition.x;
                // Places views manually in a column: with top padding 10, height 80 and spacing
                // 20, the y values run 10, -90, -190.
                Offset.y = prevItemTran.anchoredPosition.y - prevItemTran.sizeDelta.y - mResetInfo.spacingY;
                itemTran.anchoredPosition = Offset;
            }
            // 更新Item的当前索引
            itemCurrIndexArr[i] = i + 1;

            // 激活需要显示的Item
            if (i < count)
            {
                mActiveChildrenList.Add(itemTran);
                itemTran.gameObject.SetActive(true);
                UnityAction<int> ua = mUnityActionList[i];
                ua.Invoke(i + 1);
            }
        }

        // The padding must be restored here because the extents wrote scroll offsets into it.
        ResetPadding();
        mContentTran.anchoredPosition = mResetInfo.contentAnchoredPosition;
        mContentTran.sizeDelta = mResetInfo.contentSizeDelta;
        ResetExtent();
        StopScroll();
        mFirstItemIndex = 0;
    }

    /// <summary>
    /// 重置内边距
    /// </summary>
    private void ResetPadding()
    {
        mLayoutGroup.padding.left = mResetInfo.padding.left;
        mLayoutGroup.padding.right = mResetInfo.padding.right;
        mLayoutGroup.padding.top = mResetInfo.padding.top;
        mLayoutGroup.padding.bottom = mResetInfo.padding.bottom;
    }
    /// <summary>
    /// 停止滚动
    /// </summary>
    private void StopScroll()
    {
        // Zeroing the velocity ends inertia. Since OnValueChanged branches on velocity, position
        // changes after this recycle nothing until a new drag.
        mScrollRect.velocity = Vector2.zero; // 将滚动速度设为0
    }

    /// <summary>
    /// Item索引改变时触发回调
    /// </summary>
    /// <param name="realIndex">真实数据索引</param>
    /// <param name="index">显示索引</param>
    private void ItemIndexChange(int realIndex, int index)
    {
        // A slot beyond the index array is ignored.
        if (itemCurrIndexArr.Length <= realIndex)
        {
            return;
        }
        // The stored and passed values are one-based. The callback is skipped when the slot
        // already shows this index, so repeated calls cost little.
        if (itemCurrIndexArr[realIndex] != index + 1)
        {
            itemCurrIndexArr[realIndex] = index + 1;
            UnityAction<int> ua = mUnityActionList[realIndex];
            ua.Invoke(index + 1);
        }
    }

    /// <summary>
    /// 第一排索引改变
    /// </summary>
    /// <param name="newIndex">新索引</param>
    private void FirstItemIndexChange(int newIndex)
    {
        // ItemIndexChange stores newIndex + 1 for the slot returned by GetRealIndex.
        int realIndex = GetRealIndex(newIndex);
        ItemIndexChange(realIndex, newIndex);
    }

    /// <summary>
    /// 获取真实数据索引
    /// </summary>
    /// <param name="showIndex">显示索引</param>
    /// <returns>真实数据索引</returns>
    private int GetRealIndex(int showIndex)
    {
        return mFirstItemIndex % mActiveItemCount;
    }

    /// <summary>
    /// 获取顶部Item
    /// </summary>
    /// <returns>顶部Item的Transform</returns>
    private RectTransform GetTopItem()
    {
        return mActiveChildrenList[0];
    }

    /// <summary>
    /// 获取指定索引的Item
    /// </summary>
    /// <param name="realIndex">真实索引</param>
    /// <returns>Item的Transform</returns>
    private RectTransform GetItem(int realIndex)
    {
        // Built once, on the first call. It fixes mChildCount and itemSizeDelta; after that,
        // children added other than through InsertItem are not in the cache.
        if (mResetInfo.itemList == null)
        {
            mResetInfo.itemList = new List<RectTransform>();
            mChildCount = mContentTran.childCount;
            // Rebuilding first makes each child's sizeDelta reflect the layout before
            // itemSizeDelta is read.
            LayoutRebuilder.ForceRebuildLayoutImmediate(mContentTran);
            if (mChildCount > 0)
            {
                // 缓存所有子Item
                RectTransform item;
                for (int i = 0; i < mChildCount; i++)
                {
                    item = mContentTran.GetChild(i) as RectTransform;
                    if (mCornerReverse)
                    {
                        // For a reversed corner the cache runs from the last child to the first.
                        mResetInfo.itemList.Insert(0, item);
                    }
                    else
                    {
                        mResetInfo.itemList.Add(item);
                    }
                }
                // This entry is the last child when the corner is reversed.
                mResetInfo.itemSizeDelta = mResetInfo.itemList[0].sizeDelta;
            }
        }
        // An index outside the cache throws ArgumentOutOfRangeException from List.
        return mResetInfo.itemList[realIndex];
    }

    /// <summary>
    /// 将队首Item移动到队尾（X方向）
    /// </summary>
    /// <param name="rectTrans">要移动的Item</param>
    private void MoveToNext_X(RectTransform rectTrans)
    {
        // Rotates the first entry to the back and makes it the layout's last sibling.
        if (mLayoutGroupType == LayoutGroupType.Grid)
        {
            mActiveChildrenList.RemoveAt(0);
            mActiveChildrenList.Add(rectTrans);
            SetAsLastSibling(rectTrans);
            // The notice goes out before mFirstItemIndex is incremented. Changing this order would
            // change the view slot that FirstItemIndexChange picks. As in MoveToNext_Y, a view
            // past the last entry is hidden instead.
            if (mFirstItemIndex + mChildCount + 1 > mMaxItemCount)
            {
                // Example: pool 8, 20 items, first index 12. 12+8+1 = 21 > 20, so the view has no
                // data and is hidden; MoveToPrevious_X switches it back on.
                rectTrans.gameObject.SetActive(false);
            }
            else
            {
                FirstItemIndexChange(mFirstItemIndex + mChildCount);
            }
            mFirstItemIndex++;
        }
        else if (mLayoutGroupType == LayoutGroupType.Horizontal)
        {
            // There is no end-of-data check here, because the OnValueChanged loop only runs while
            // the first index plus the pool size is below the data length.
            mActiveChildrenList.RemoveAt(0);
            mActiveChildrenList.Add(rectTrans);
            rectTrans.SetAsLastSibling(); // 移到同级最后（显示在最右侧）
            FirstItemIndexChange(mFirstItemIndex + mChildCount);
            mFirstItemIndex++;
        }
    }

    /// <summary>
    /// 将队尾Item移动到队首（X方向）
    /// </summary>
    /// <param name="rectTrans">要移动的Item</param>
    private void MoveToPrevious_X(RectTransform rectTrans)
    {
        // Moves the last entry to the front. It also reactivates views that MoveToNext_X hid past
        // the end.
        if (mLayoutGroupType == LayoutGroupType.Grid)
        {
            int index = mActiveChildrenList.Count - 1;
            mActiveChildrenList.RemoveAt(index);
            mActiveChildrenList.Insert(0, rectTrans);
            SetAsFirstSibling(rectTrans);
            rectTrans.gameObject.SetActive(true);
            // Decremented before the notice, the reverse of MoveToNext_X, so the notice carries
            // the new first index.
            mFirstItemIndex--;
            FirstItemIndexChange(mFirstItemIndex);
        }
        else if (mLayoutGroupType == LayoutGroupType.Horizontal)
        {
            int index = mActiveChildrenList.Count - 1;
            mActiveChildrenList.RemoveAt(index);
            mActiveChildrenList.Insert(0, rectTrans);
            rectTrans.SetAsFirstSibling(); // 移到同级开头（显示在最左侧）
            mFirstItemIndex--;
            FirstItemIndexChange(mFirstItemIndex);
        }
    }

    /// <summary>
    /// 将队首Item移动到队尾（Y方向）
    /// </summary>
    /// <param name="rectTrans">要移动的Item</param>
    private void MoveToNext_Y(RectTransform rectTrans)
    {
        // Same rotation and hiding rule as the Grid case of MoveToNext_X, for rows.
        if (mLayoutGroupType == LayoutGroupType.Grid)
        {
            mActiveChildrenList.RemoveAt(0);
            mActiveChildrenList.Add(rectTrans);
            SetAsLastSibling(rectTrans);
            // Example: pool 8, 20 items, first index 13. 13+8+1 = 22 > 20, so the view is hidden.
            if (mFirstItemIndex + mChildCount + 1 > mMaxItemCount)
            {
                rectTrans.gameObject.SetActive(false);
            }
            else
            {
                FirstItemIndexChange(mFirstItemIndex + mChildCount);
            }

            mFirstItemIndex++;
        }
        else if (mLayoutGroupType == LayoutGroupType.Vertical)
        {
            // Both notices go out before the rotation and increment. Example: pool 8, first index
            // 5. Slot 5 gets display index 13, stored as 14.
            FirstItemIndexChange(mFirstItemIndex + mChildCount);
            ItemIndexChange(mFirstItemIndex % mChildCount, mFirstItemIndex + mChildCount);
            mActiveChildrenList.RemoveAt(0);
            mActiveChildrenList.Add(rectTrans);
            rectTrans.SetAsLastSibling(); // 移到同级最后（显示在最下面）
            mFirstItemIndex++;
        }

    }

    /// <summary>
    /// 将队尾Item移动到队首（Y方向）
    /// </summary>
    /// <param name="rectTrans">要移动的Item</param>
    private void MoveToPrevious_Y(RectTransform rectTrans)
    {
        // Mirrors MoveToPrevious_X for rows, including reactivating views hidden at the end.
        if (mLayoutGroupType == LayoutGroupType.Grid)
        {
            int index = mActiveChildrenList.Count - 1;
            mActiveChildrenList.RemoveAt(index);
            mActiveChildrenList.Insert(0, rectTrans);
            SetAsFirstSibling(rectTrans);
            rectTrans.gameObject.SetActive(true);
            mFirstItemIndex--;
            FirstItemIndexChange(mFirstItemIndex);
        }
        else if (mLayoutGroupType == LayoutGroupType.Vertical)
        {
            int index = mActiveChildrenList.Count - 1;
            mActiveChildrenList.RemoveAt(index);
            mActiveChildrenList.Insert(0, rectTrans);
            rectTrans.SetAsFirstSibling(); // 移到同级开头（显示在顶部）
            mFirstItemIndex--;
            FirstItemIndexChange(mFirstItemIndex);
        }

    }

    /// <summary>
    /// 改变X方向的扩展量
    /// </summary>
    /// <param name="val">要改变的值</param>
    private void ChangeExtentX(float val)
    {
        // The float accumulator keeps fractional steps while the padding gets a truncated int: an
        // extent of 115.5 gives padding 115.
        mExtentX += val;
        mLayoutGroup.padding.left = (int)mExtentX;
    }

    /// <summary>
    /// 改变Y方向的扩展量
    /// </summary>
    /// <param name="val">要改变的值</param>
    private void ChangeExtentY(float val)
    {
        // Same accumulate-then-truncate rule for the top padding.
        mExtentY += val;
        mLayoutGroup.padding.top = (int)mExtentY;
    }

    /// <summary>
    /// 重置扩展量到初始状态
    /// </summary>
    private void ResetExtent()
    {
        // Only the accumulators are reset. The padding changes at the next ChangeExtentX/Y or when
        // ResetPadding runs.
        mExtentX = mResetInfo.padding.left;
        mExtentY = mResetInfo.padding.top;
    }


    /// <summary>
    /// 根据第一个Item索引计算布局顶部内边距
    /// </summary>
    private void CalcLayoutTopPadding()
    {
        if (mLayoutGroupType == LayoutGroupType.Grid)
        {
            int rowIndex = mFirstItemIndex / mGridLayoutGroup.constraintCount;
            float itemHeight = mResetInfo.itemSizeDelta.y;
            mLayoutGroup.padding.top = (int)(rowIndex * (mResetInfo.padding.top + itemHeight) + mResetInfo.spacingY);

        }
        else if (mLayoutGroupType == LayoutGroupType.Vertical)
        {
            int rowIndex = mFirstItemIndex;
            float itemHeight = mResetInfo.itemSizeDelta.y;
            mLayoutGroup.padding.top = (int)(rowIndex * (mResetInfo.padding.top + itemHeight) + mResetInfo.spacingY);
        }
    }

    /// <summary>
    /// 注册到达底部事件
    /// </summary>
    /// <param name="ua">事件回调</param>
    public void RegiseterEnterBottomEvent(UnityAction ua)
    {
        // Replaces any earlier callback; only one is kept.
        mEnterBottomUA = ua;
    }

    /// <summary>
    /// 重置底部状态
    /// </summary>
    public void ResetInButtom()
    {
        // Clears the flag so the enter callback can fire again on the next bottom check without
        // first scrolling away.
        mIsInBottom = false;
    }

    /// <summary>
    /// 设置边缘拖拽状态
    /// </summary>
    /// <param name="value">是否可拖拽边缘</param>
    public void SetEdgeDragable(bool value)
    {
        // Read only in the Grid branch of OnValueChanged.
        mEdgeDragable = value;
    }

    /// <summary>
    /// 根据反向索引设置Item为同级最后
    /// </summary>
    /// <param name="rectTrans">要操作的Item</param>
    private void SetAsLastSibling(RectTransform rectTrans)
    {
        // For a reversed corner the layout order runs opposite to sibling order, so the layout's
        // last position is the first sibling.
        if (mCornerReverse)
        {
            rectTrans.SetAsFirstSibling();
        }
        else
        {
            rectTrans.SetAsLastSibling();
        }

    }

    /// <summary>
    /// 根据反向索引设置Item为同级开头
    /// </summary>
    /// <param name="rectTrans">要操作的Item</param>
    private void SetAsFirstSibling(RectTransform rectTrans)
    {
        // Mirror of SetAsLastSibling: the layout's first position is the last sibling when the
        // corner is reversed.
        if (mCornerReverse)
        {
            rectTrans.SetAsLastSibling();
        }
        else
        {
            rectTrans.SetAsFirstSibling();
        }

    }
}
