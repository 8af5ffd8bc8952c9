/*
 * Snaps a horizontal ScrollRect to discrete pages. When a drag begins (or jumpToPage runs), one
 * normalized scroll position per content child is built into _posList. When the drag ends, the
 * nearest position is chosen, limited to one page away from the current one, and Update eases the
 * scroll there. Page changes go through setPageIndex, which calls _onPageChange only when the
 * index actually differs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PageView : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    /// <summary>
    /// Multiplies elapsed time in Update; at 4 a snap finishes after 0.25 seconds.
    /// </summary>
    public float _smooting = 4; 
    /// <summary>
    /// Receives the new page index, only on a real change.
    /// </summary>
    public ClickEventTriggerListener.EventIntDelegate _onPageChange;
    private List<float> _posList = new List<float>();
    private ScrollRect _rect;
    private bool _stopMove = true;
    private float _targetHorizontal = 0;
    private bool _isDraging = false;
    private int _currentPageIndex = 0;
    /// <summary>
    /// Scales how far the drag distance is extrapolated past the release point.
    /// </summary>
    public float _sensitivity;

    void Awake()
    {

    }

    void Update()
    {
        if (!_isDraging && !_stopMove)
        {
            _startTime += Time.deltaTime;
            // t grows from 0 with time since the snap began; once it reaches 1, Lerp returns the
            // target exactly and the motion stops.
            float t = _startTime* _smooting;
            _rect.horizontalNormalizedPosition = Mathf.Lerp(_rect.horizontalNormalizedPosition, _targetHorizontal, t);
            if (t >= 1)
                _stopMove = true;
        }
    }

    public void jumpToPage(int index)
    {
        // Page positions are built as a drag begins, so a jump builds them the same way first.
        OnBeginDrag(null);
        _isDraging = false;
        // An out-of-range index changes nothing, though positions have still been rebuilt.
        if (index < 0 || index >= _posList.Count)
            return;

        _rect.horizontalNormalizedPosition = _posList[index];
        setPageIndex(index);
    }

    private void setPageIndex(int index)
    {
        if (_currentPageIndex == index)
            return;

        _currentPageIndex = index;
        if (_onPageChange != null)
            _onPageChange(index);

    }

    private float _startTime = 0f;
    private float _startDragHorizontal = 0.0f;
    public void OnBeginDrag(PointerEventData eventData)
    {
        _rect = transform.GetComponent<ScrollRect>();
        // Positions are rebuilt only when the child count changes, so a layout change with the
        // same count keeps stale values.
        if (_posList.Count!= _rect.content.transform.childCount)
        {
            // The scrollable distance is content width minus viewport width, and middle pages sit
            // at multiples of the viewport width. Example: a 400 viewport with 4 children in 1600
            // content gives 1200, so the positions are 0, 0.333, 0.667 and 1.
            float target_width = _rect.content.rect.width - GetComponent<RectTransform>().rect.width;
            _posList.Clear();
            _posList.Add(0);
            for (int ii = 1; ii < _rect.content.transform.childCount - 1; ii++)
            {
                _posList.Add((this.GetComponent<RectTransform>().rect.width * (ii) / target_width));
            }
            _posList.Add(1);
        }
        _isDraging = true;
        _startDragHorizontal = _rect.horizontalNormalizedPosition;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        float horizontal_pos = _rect.horizontalNormalizedPosition;
        // Example: start 0.3, release 0.4, sensitivity 2 gives 0.4 + 0.1 * 2 = 0.6, which is then
        // clamped to [0,1].
        horizontal_pos += (horizontal_pos - _startDragHorizontal) * _sensitivity;
        horizontal_pos = horizontal_pos < 1 ? horizontal_pos : 1;
        horizontal_pos = horizontal_pos > 0 ? horizontal_pos : 0;

        int index = 0;
        float offset = Mathf.Abs(_posList[index] - horizontal_pos);
        // Finds the nearest page; on a tie the lower index wins because the test is strict.
        for (int ii=1; ii < _posList.Count; ii++)
        {
            float temp = Mathf.Abs(_posList[ii] - horizontal_pos);
            if (temp < offset)
            {
                index = ii;
                offset = temp;
            }
        }

        // Even a long fling moves only one page from the current one.
        if (index > _currentPageIndex)
            index = _currentPageIndex + 1;
        else if (index < _currentPageIndex)
            index = _currentPageIndex - 1;

        setPageIndex(index);
        _targetHorizontal = _posList[index];
        _isDraging = false;
        _startTime = 0;
        _stopMove = false;
    }

    public void ResetToTop()
    {
        // Positions exist only after the first drag or jump, so before that there is nothing to
        // snap to.
        if (_posList.Count == 0)
            return;

        setPageIndex(0);
        _targetHorizontal = 0;
        _isDraging = false;
        _startTime = 0;
        _stopMove = false;
    }
}
