/*
 * Forwards EventSystem begin-drag, drag and end-drag events to optional delegates as screen x and
 * y, gated by one touch-enabled flag. Get attaches a listener to a transform's object or reuses
 * the existing one, and callers set delegates on the returned instance.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using SLua;

[CustomLuaClass]
public class DragEventTriggerListener : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public EventPosDelegate _onDragBegin;
    public EventPosDelegate _onDragEnd;
    public EventPosDelegate _onDrag;
    public bool _touchEnabled = true;

    /// <summary>
    /// 委托定义
    /// </summary>
    public delegate void EventPosDelegate(float x, float y);

    public static DragEventTriggerListener Get(Transform t)
    {
        DragEventTriggerListener listener = t.gameObject.GetComponent<DragEventTriggerListener>();
        // Reusing the existing component means repeated Get calls on one object share a single
        // listener and its delegates.
        if (listener == null) listener = t.gameObject.AddComponent<DragEventTriggerListener>();
        return listener;
    }

    public void SetTouchEnabled(bool value)
    {
        _touchEnabled = value;
    }

    #region 调用对象

    // 拖动开始
    public virtual void OnBeginDrag(PointerEventData eventData)
    {
        // While disabled, events are dropped rather than queued. A delegate that is not assigned
        // is skipped.
        if (_touchEnabled)
        {
            if (null != _onDragBegin)
                _onDragBegin(eventData.position.x, eventData.position.y);
        }
    }

    // 拖动结束
    public virtual void OnEndDrag(PointerEventData eventData)
    {
        if (_touchEnabled)
        {
            if (null != _onDragEnd)
                _onDragEnd(eventData.position.x, eventData.position.y);
        }
    }

    // 拖动
    public virtual void OnDrag(PointerEventData eventData)
    {
        if (_touchEnabled)
        {
            if (null != _onDrag)
                _onDrag(eventData.position.x, eventData.position.y);
        }
    }
    #endregion
}
