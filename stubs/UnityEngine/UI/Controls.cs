// Stand-in for Unity's UI: Selectable, Button, InputField, ScrollRect, RectMask2D.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
        /// <summary>
        /// Only the interactable flag is read in this stub; Unity's Selectable also reports false
        /// when a parent CanvasGroup has interactable turned off.
        /// </summary>
        public virtual bool IsInteractable() => interactable;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable()) onClick.Invoke();
        }
    }

    // Keeps the text and the caret/selection; no keyboard input reaches it here.
    public class InputField : Selectable
    {
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [SerializeField] string m_Text = "";
        public Text textComponent { get; set; }
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public int selectionAnchorPosition { get; set; }
        public int selectionFocusPosition { get; set; }
        public int caretPosition { get => selectionFocusPosition; set => selectionAnchorPosition = selectionFocusPosition = Mathf.Clamp(value, 0, m_Text.Length); }

        public string text
        {
            get => m_Text;
            set
            {
                // Assigned text is stored exactly as given in this stub. Unity's InputField can
                // pass it through character validation and cut it to characterLimit first.
                value = value ?? "";
                if (m_Text == value) return;
                m_Text = value;
                if (textComponent != null) textComponent.text = value;
                caretPosition = caretPosition;
                onValueChanged.Invoke(value);
            }
        }

        public void MoveTextEnd(bool shift) { selectionFocusPosition = m_Text.Length; if (!shift) selectionAnchorPosition = m_Text.Length; }
    }

    // Clips nothing visibly; blocks raycasts outside its rect, as Unity does.
    [RequireComponent(typeof(RectTransform))]
    public class RectMask2D : UIBehaviour, ICanvasRaycastFilter
    {
        public RectTransform rectTransform => transform as RectTransform;

        public virtual bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera) => !isActiveAndEnabled || RectTransformUtility.RectangleContainsScreenPoint(rectTransform, sp, eventCamera);
    }

    // Dragging moves the content with the pointer (rubber-banded past the edges when Elastic, stopped
    // at them when Clamped); LateUpdate tracks velocity, runs inertia and the elastic return, and
    // raises onValueChanged when the content or view moved.
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        /// <summary>
        /// This stub has no scroll-wheel handling and no scrollbars. Unity's ScrollRect implements
        /// IScrollHandler and updates linked scrollbars when it moves.
        /// </summary>
        public enum MovementType { Unrestricted, Elastic, Clamped }
        [Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }
        public RectTransform content { get; set; }
        public RectTransform viewport { get; set; }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public MovementType movementType { get; set; } = MovementType.Elastic;
        public float elasticity { get; set; } = 0.1f;
        public bool inertia { get; set; } = true;
        public float decelerationRate { get; set; } = 0.135f;
        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();
        public Vector2 velocity { get; set; }

        [NonSerialized] bool dragging, hasPrev;
        [NonSerialized] Vector2 startCursor, startPos, prevPos;
        [NonSerialized] Bounds vb, cb, pvb, pcb;
        RectTransform viewRect => viewport != null ? viewport : (RectTransform)transform;

        public Vector2 normalizedPosition { get => new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); set { SetNorm(value.x, 0); SetNorm(value.y, 1); } }
        public float horizontalNormalizedPosition { get => GetNorm(0); set => SetNorm(value, 0); }
        public float verticalNormalizedPosition { get => GetNorm(1); set => SetNorm(value, 1); }

        float GetNorm(int a)
        {
            UpdateBounds();
            if (cb.size[a] <= vb.size[a]) return vb.min[a] > cb.min[a] ? 1 : 0;
            return (vb.min[a] - cb.min[a]) / (cb.size[a] - vb.size[a]);
        }

        void SetNorm(float value, int a)
        {
            UpdateBounds();
            float minPos = vb.min[a] - value * (cb.size[a] - vb.size[a]);
            var lp = content.localPosition;
            float np = lp[a] + minPos - cb.min[a];
            if (Mathf.Abs(lp[a] - np) <= 0.01f) return;
            lp[a] = np;
            content.localPosition = lp;
            var v = velocity; v[a] = 0; velocity = v;
            UpdateBounds();
        }

        // View and content bounds in the view's space; content smaller than the view is widened around its pivot.
        void UpdateBounds()
        {
            var r = viewRect.rect;
            vb = new Bounds(r.center, r.size);
            if (content == null) { cb = default; return; }
            var w = new Vector3[4];
            content.GetWorldCorners(w);
            var b = new Bounds(viewRect.InverseTransformPoint(w[0]), Vector3.zero);
            for (int i = 1; i < 4; i++) b.Encapsulate(viewRect.InverseTransformPoint(w[i]));
            Vector3 size = b.size, pos = b.center;
            for (int a = 0; a < 2; a++)
                if (size[a] < vb.size[a]) { pos[a] -= (vb.size[a] - size[a]) * (content.pivot[a] - 0.5f); size[a] = vb.size[a]; }
            cb = new Bounds(pos, size);
        }

        Vector2 CalculateOffset(Vector2 delta)
        {
            var off = Vector2.zero;
            if (movementType == MovementType.Unrestricted) return off;
            for (int a = 0; a < 2; a++)
            {
                if (!(a == 0 ? horizontal : vertical)) continue;
                float min = cb.min[a] + delta[a], max = cb.max[a] + delta[a];
                // Any gap between the content and view edges counts as an offset here, however
                // small. Unity's CalculateOffset ignores gaps within 0.001 units.
                if (min > vb.min[a]) off[a] = vb.min[a] - min;
                else if (max < vb.max[a]) off[a] = vb.max[a] - max;
            }
            return off;
        }

        protected virtual void SetContentAnchoredPosition(Vector2 position)
        {
            if (!horizontal) position.x = content.anchoredPosition.x;
            if (!vertical) position.y = content.anchoredPosition.y;
            if (position == content.anchoredPosition) return;
            content.anchoredPosition = position;
            UpdateBounds();
        }

        /// <summary>
        /// Any pointer button zeroes the velocity in this stub. Unity's ScrollRect returns early
        /// for buttons other than Left.
        /// </summary>
        public virtual void OnInitializePotentialDrag(PointerEventData eventData) => velocity = Vector2.zero;

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || content == null) return;
            UpdateBounds();
            RectTransformUtility.ScreenPointToLocalPointInRectangle(viewRect, eventData.position, eventData.pressEventCamera, out startCursor);
            startPos = content.anchoredPosition;
            dragging = true;
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!dragging || eventData.button != PointerEventData.InputButton.Left || !IsActive()) return;
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(viewRect, eventData.position, eventData.pressEventCamera, out var local)) return;
            UpdateBounds();
            var pos = startPos + local - startCursor;
            var off = CalculateOffset(pos - content.anchoredPosition);
            pos += off;
            if (movementType == MovementType.Elastic)
                for (int a = 0; a < 2; a++)
                    if (off[a] != 0) pos[a] -= (1 - 1 / (Mathf.Abs(off[a]) * 0.55f / vb.size[a] + 1)) * vb.size[a] * Mathf.Sign(off[a]);
            SetContentAnchoredPosition(pos);
        }

        public virtual void OnEndDrag(PointerEventData eventData) { if (eventData.button == PointerEventData.InputButton.Left) dragging = false; }

        protected virtual void LateUpdate()
        {
            if (content == null) return;
            UpdateBounds();
            float dt = Time.unscaledDeltaTime;
            var off = CalculateOffset(Vector2.zero);
            if (!dragging && (off != Vector2.zero || velocity != Vector2.zero))
            {
                var pos = content.anchoredPosition;
                var vel = velocity;
                for (int a = 0; a < 2; a++)
                {
                    if (movementType == MovementType.Elastic && off[a] != 0)
                    {
                        // Critically damped spring towards the edge, reaching it in about elasticity seconds.
                        float w = 2 / Math.Max(elasticity, 0.0001f), x = w * dt, e = 1 / (1 + x + 0.48f * x * x + 0.235f * x * x * x);
                        float c = -off[a], tmp = (vel[a] + w * c) * dt;
                        vel[a] = (vel[a] - w * tmp) * e;
                        pos[a] = pos[a] + off[a] + (c + tmp) * e;
                        if (Mathf.Abs(vel[a]) < 1) vel[a] = 0;
                    }
                    else if (inertia)
                    {
                        vel[a] *= Mathf.Pow(decelerationRate, dt);
                        if (Mathf.Abs(vel[a]) < 1) vel[a] = 0;
                        pos[a] += vel[a] * dt;
                    }
                    else vel[a] = 0;
                }
                velocity = vel;
                if (movementType == MovementType.Clamped) pos += CalculateOffset(pos - content.anchoredPosition);
                SetContentAnchoredPosition(pos);
            }
            if (dragging && inertia && dt > 0)
                velocity = Vector2.Lerp(velocity, (content.anchoredPosition - prevPos) / dt, dt * 10);
            if (hasPrev && (vb.center != pvb.center || vb.size != pvb.size || cb.center != pcb.center || cb.size != pcb.size || content.anchoredPosition != prevPos))
                onValueChanged.Invoke(normalizedPosition);
            hasPrev = true;
            prevPos = content.anchoredPosition;
            pvb = vb;
            pcb = cb;
        }
    }
}
