/*
 * Turns a UI pointer click on its GameObject into a call of the _onClick delegate with the click's
 * screen position. Get attaches at most one listener per GameObject, and callers set _onClick
 * directly.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using SLua;

[CustomLuaClass]
public class ClickEventTriggerListener : MonoBehaviour, IPointerClickHandler
{
    public EventPosDelegate _onClick;

    public delegate void EventPosDelegate(float x, float y);
    public delegate void EventIntDelegate(int value);

    /// <summary>
    /// Adds the component only when missing, so repeated calls return the same listener.
    /// </summary>
    public static ClickEventTriggerListener Get(Transform t)
    {
        ClickEventTriggerListener listener = t.gameObject.GetComponent<ClickEventTriggerListener>();
        if (listener == null) listener = t.gameObject.AddComponent<ClickEventTriggerListener>();
        return listener;
    }

    // 点击
    public virtual void OnPointerClick(PointerEventData eventData)
    {
        // With no callback set, clicks are dropped; assigning _onClick replaces any earlier
        // callback instead of adding to it.
        if (null != _onClick)
            _onClick(eventData.position.x, eventData.position.y);
    }
}
