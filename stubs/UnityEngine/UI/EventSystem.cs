// Stand-in for Unity's UI: UnityEngine.EventSystems (event system, raycasters, pointer events, handlers).
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
        public virtual bool IsActive() => isActiveAndEnabled;
        protected virtual void OnRectTransformDimensionsChange() { }
        protected virtual void OnTransformParentChanged() { }
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IInitializePotentialDragHandler : IEventSystemHandler { void OnInitializePotentialDrag(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public class BaseEventData
    {
        /// <summary>
        /// The event system argument is dropped in this stub. Unity's BaseEventData keeps it and
        /// exposes its current input module and selected object.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left, Right, Middle }
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position { get; set; }
        public Vector2 pressPosition { get; set; }
        public InputButton button { get; set; }
        public bool dragging { get; set; }
        public bool eligibleForClick { get; set; }
        public bool useDragThreshold { get; set; } = true;
        public GameObject pointerPress { get; set; }
        public GameObject pointerDrag { get; set; }
        public RaycastResult pointerCurrentRaycast { get; set; }
        public RaycastResult pointerPressRaycast { get; set; }
        public Camera pressEventCamera => pointerPressRaycast.module?.eventCamera;
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
        public BaseRaycaster module;
        public float distance;
        public float index;
        public int depth;
        public int sortingOrder;
    }

    public abstract class BaseRaycaster : UIBehaviour
    {
        internal static readonly List<BaseRaycaster> all = new List<BaseRaycaster>();
        public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);
        public abstract Camera eventCamera { get; }
        public virtual int sortOrderPriority => int.MinValue;
        protected override void OnEnable() { all.Add(this); }
        protected override void OnDisable() { all.Remove(this); }
    }

    // Keeps its values; no physics objects are hit here.
    public class PhysicsRaycaster : BaseRaycaster
    {
        public LayerMask eventMask { get; set; } = -1;
        /// <summary>
        /// Gives null when this object has no Camera. Unity's PhysicsRaycaster falls back to
        /// Camera.main.
        /// </summary>
        public override Camera eventCamera => GetComponent<Camera>();
        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList) { }
    }

    public abstract class BaseInputModule : UIBehaviour { }
    // Real input is delivered by the host through PointerInput.
    public class StandaloneInputModule : BaseInputModule { }

    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> systems = new List<EventSystem>();
        /// <summary>
        /// Setting a system that is not in the list still puts it first in this stub. Unity logs an
        /// error and leaves the list unchanged.
        /// </summary>
        public static EventSystem current { get => systems.Count > 0 ? systems[0] : null; set { if (value != null) { systems.Remove(value); systems.Insert(0, value); } } }
        public int pixelDragThreshold { get; set; } = 10;
        protected override void OnEnable() { systems.Add(this); }
        protected override void OnDisable() { systems.Remove(this); }

        // Topmost first: camera depth, canvas sort order, then later-drawn graphics (higher depth).
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            // Unity's RaycastAll does not call CanvasUpdateRegistry.UpdateCanvases; this stub does
            // so before every raycast.
            CanvasUpdateRegistry.UpdateCanvases();
            foreach (var r in BaseRaycaster.all.ToArray())
                if (r != null && r.IsActive()) r.Raycast(eventData, raycastResults);
            // Unity's comparer also orders by renderOrderPriority and by sorting layer. This
            // stub's comparer has neither.
            raycastResults.Sort((a, b) =>
            {
                if (a.module != b.module)
                {
                    Camera ca = a.module.eventCamera, cb = b.module.eventCamera;
                    if (ca != null && cb != null && ca.depth != cb.depth) return cb.depth.CompareTo(ca.depth);
                    if (a.module.sortOrderPriority != b.module.sortOrderPriority) return b.module.sortOrderPriority.CompareTo(a.module.sortOrderPriority);
                }
                if (a.sortingOrder != b.sortingOrder) return b.sortingOrder.CompareTo(a.sortingOrder);
                if (a.depth != b.depth) return b.depth.CompareTo(a.depth);
                if (a.distance != b.distance) return a.distance.CompareTo(b.distance);
                return a.index.CompareTo(b.index);
            });
        }
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);
        static PointerEventData AsPointerEventData(BaseEventData d) => (PointerEventData)d;
        public static readonly EventFunction<IPointerDownHandler> pointerDownHandler = (h, d) => h.OnPointerDown(AsPointerEventData(d));
        public static readonly EventFunction<IPointerUpHandler> pointerUpHandler = (h, d) => h.OnPointerUp(AsPointerEventData(d));
        public static readonly EventFunction<IPointerClickHandler> pointerClickHandler = (h, d) => h.OnPointerClick(AsPointerEventData(d));
        public static readonly EventFunction<IInitializePotentialDragHandler> initializePotentialDrag = (h, d) => h.OnInitializePotentialDrag(AsPointerEventData(d));
        public static readonly EventFunction<IBeginDragHandler> beginDragHandler = (h, d) => h.OnBeginDrag(AsPointerEventData(d));
        public static readonly EventFunction<IDragHandler> dragHandler = (h, d) => h.OnDrag(AsPointerEventData(d));
        public static readonly EventFunction<IEndDragHandler> endDragHandler = (h, d) => h.OnEndDrag(AsPointerEventData(d));

        static List<T> Handlers<T>(GameObject go) where T : IEventSystemHandler
        {
            var l = new List<T>();
            if (go != null && go.activeInHierarchy)
                foreach (var c in go.GetComponents<Component>())
                    if (c is T h && (!(c is Behaviour b) || b.isActiveAndEnabled)) l.Add(h);
            return l;
        }

        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            var l = Handlers<T>(target);
            // A handler that throws stops the remaining handlers here, and the exception reaches
            // the caller. Unity catches each exception and logs it.
            foreach (var h in l) functor(h, eventData);
            return l.Count > 0;
        }

        public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
        {
            for (var t = root != null ? root.transform : null; t != null; t = t.parent)
                if (Handlers<T>(t.gameObject).Count > 0) return t.gameObject;
            return null;
        }

        public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
        {
            var go = GetEventHandler<T>(root);
            if (go != null) Execute(go, eventData, callbackFunction);
            return go;
        }
    }

    // Host only (not part of Unity): delivers one pointer's press, moves, release, clicks and drags at
    // screen points to the topmost raycast target of EventSystem.current, as the input module would.
    public static class PointerInput
    {
        static PointerEventData press;

        public static GameObject Raycast(Vector2 screenPosition, out RaycastResult hit)
        {
            hit = default;
            var es = EventSystem.current;
            if (es == null) return null;
            var pe = new PointerEventData(es) { position = screenPosition };
            var l = new List<RaycastResult>();
            es.RaycastAll(pe, l);
            if (l.Count > 0) hit = l[0];
            return hit.gameObject;
        }

        // Press: pointer down on the hit object's handler (or the click handler), potential drag setup.
        public static GameObject Down(Vector2 screenPosition)
        {
            var go = Raycast(screenPosition, out var hit);
            press = new PointerEventData(EventSystem.current) { position = screenPosition, pressPosition = screenPosition, eligibleForClick = true, pointerCurrentRaycast = hit, pointerPressRaycast = hit };
            if (go == null) return null;
            press.pointerPress = ExecuteEvents.ExecuteHierarchy(go, press, ExecuteEvents.pointerDownHandler) ?? ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
            press.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(go);
            if (press.pointerDrag != null) ExecuteEvents.Execute(press.pointerDrag, press, ExecuteEvents.initializePotentialDrag);
            return go;
        }

        // Move while pressed: begins the drag past EventSystem.pixelDragThreshold, then drags.
        public static void Move(Vector2 screenPosition)
        {
            if (press == null) return;
            press.position = screenPosition;
            Raycast(screenPosition, out var hit);
            press.pointerCurrentRaycast = hit;
            if (press.pointerDrag == null) return;
            float threshold = EventSystem.current != null ? EventSystem.current.pixelDragThreshold : 0;
            if (!press.dragging && (!press.useDragThreshold || (screenPosition - press.pressPosition).sqrMagnitude >= threshold * threshold))
            {
                ExecuteEvents.Execute(press.pointerDrag, press, ExecuteEvents.beginDragHandler);
                press.dragging = true;
                // Any drag start cancels the click in this stub, and pointer up waits for release.
                // Unity's module cancels the click only when the drag object differs from the
                // pressed one, and then sends that pressed object its pointer up at once.
                press.eligibleForClick = false;
            }
            if (press.dragging) ExecuteEvents.Execute(press.pointerDrag, press, ExecuteEvents.dragHandler);
        }

        // Release: pointer up, a click when released over the pressed object, end of drag.
        public static void Up(Vector2 screenPosition)
        {
            if (press == null) return;
            var p = press;
            if (p.position != screenPosition) Move(screenPosition);
            var go = p.pointerCurrentRaycast.gameObject;
            ExecuteEvents.Execute(p.pointerPress, p, ExecuteEvents.pointerUpHandler);
            if (p.eligibleForClick && p.pointerPress != null && p.pointerPress == ExecuteEvents.GetEventHandler<IPointerClickHandler>(go))
                ExecuteEvents.Execute(p.pointerPress, p, ExecuteEvents.pointerClickHandler);
            // Unity's input module also sends a drop to the handler under the pointer before
            // ending the drag. This stub sends none.
            if (p.dragging) ExecuteEvents.Execute(p.pointerDrag, p, ExecuteEvents.endDragHandler);
            p.dragging = false;
            p.pointerPress = p.pointerDrag = null;
            press = null;
        }

        public static GameObject Click(Vector2 screenPosition)
        {
            var go = Down(screenPosition);
            Up(screenPosition);
            return go;
        }

        // Press at from, move to to in the given steps with one engine frame after each, release.
        public static void Drag(Vector2 from, Vector2 to, int steps = 5)
        {
            Down(from);
            EngineHost.RunFrame();
            for (int i = 1; i <= steps; i++) { Move(Vector2.Lerp(from, to, (float)i / steps)); EngineHost.RunFrame(); }
            Up(to);
        }
    }
}
