// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.EventSystems): widgets hold their values and raise their events; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() => isActiveAndEnabled;
    }

    public class BaseEventData { }

    public class PointerEventData : BaseEventData
    {
        public Vector2 delta { get; set; }
    }

    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IScrollHandler { void OnScroll(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    public abstract class Graphic : UIBehaviour
    {
        Color _color = new Color(1, 1, 1, 1);

        public virtual Color color { get { return _color; } set { _color = value; } }
        public virtual bool raycastTarget { get; set; } = true;

        // No fading here: the target is taken at once.
        public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => color = new Color(color.r, color.g, color.b, alpha);
        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) =>
            color = new Color(targetColor.r, targetColor.g, targetColor.b, useAlpha ? targetColor.a : color.a);
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
    }

    public class Image : MaskableGraphic
    {
        float _fill = 1;

        public Sprite sprite { get; set; }
        public float fillAmount { get { return _fill; } set { _fill = Mathf.Clamp(value, 0, 1); } }
    }

    public class Selectable : UIBehaviour
    {
        [SerializeField] Graphic m_TargetGraphic;

        public bool interactable { get; set; } = true;
        public Graphic targetGraphic { get { return m_TargetGraphic; } set { m_TargetGraphic = value; } }
    }

    /// <summary>
    /// Unlike Unity's Button, this one implements no pointer-click handler, so a pointer click
    /// never reaches onClick; only code that invokes onClick raises it, and interactable is not
    /// checked there.
    /// </summary>
    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }

        public Graphic graphic;
        public ToggleEvent onValueChanged = new ToggleEvent();
        [SerializeField] bool m_IsOn;
        // No group unless one is set (not filled in like other serialized fields): a lone toggle can go off.
        ToggleGroup m_Group;

        public bool isOn { get { return m_IsOn; } set { Set(value, true); } }
        public void SetIsOnWithoutNotify(bool value) => Set(value, false);

        // Joining a group while on turns the group's other toggles off.
        public ToggleGroup group
        {
            get { return m_Group; }
            set
            {
                m_Group = value;
                if (value != null && m_IsOn && IsActive()) value.NotifyToggleOn(this, true);
            }
        }

        // As in Unity: in an active group a toggle going on turns the others off, and the last one on
        // cannot go off unless the group allows it (the event still fires).
        void Set(bool value, bool notify)
        {
            if (m_IsOn == value) return;
            m_IsOn = value;
            if (m_Group != null && m_Group.isActiveAndEnabled && IsActive() && (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff)))
            {
                m_IsOn = true;
                m_Group.NotifyToggleOn(this, notify);
            }
            if (notify) onValueChanged.Invoke(m_IsOn);
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff { get; set; }

        IEnumerable<Toggle> Toggles() => EngineLoop.Behaviours.OfType<Toggle>().Where(t => t.group == this && t.IsActive());
        internal bool AnyTogglesOn() => Toggles().Any(t => t.isOn);
        internal void NotifyToggleOn(Toggle toggle, bool notify)
        {
            foreach (var t in Toggles().ToArray())
                if (t != toggle)
                {
                    if (notify) t.isOn = false; else t.SetIsOnWithoutNotify(false);
                }
        }
    }

    public class InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string> { }

        // Raised when the user leaves the field (the host's `set`), not when code sets the text.
        public SubmitEvent onEndEdit = new SubmitEvent();
        string _text = "";
        int _anchor, _focus;

        public string text { get { return _text; } set { _text = value ?? ""; caretPosition = Math.Min(caretPosition, _text.Length); } }
        public int caretPosition { get { return _focus; } set { _anchor = _focus = Math.Clamp(value, 0, _text.Length); } }
        public int selectionAnchorPosition { get { return _anchor; } set { _anchor = Math.Clamp(value, 0, _text.Length); } }
        public int selectionFocusPosition { get { return _focus; } set { _focus = Math.Clamp(value, 0, _text.Length); } }
        public bool isFocused { get; private set; }

        /// <summary>
        /// Focus is set at once and nothing here ever clears it; Unity's ActivateInputField takes
        /// effect in a later update, and focus ends when the user leaves the field.
        /// </summary>
        public void ActivateInputField() => isFocused = true;
    }

    public class Slider : Selectable
    {
        float _value, _max = 1;

        // The minimum is 0.
        public float maxValue { get { return _max; } set { _max = value; _value = Mathf.Clamp(_value, 0, _max); } }
        public virtual float value { get { return _value; } set { _value = Mathf.Clamp(value, 0, _max); } }
    }

    public class Scrollbar : Selectable
    {
        float _value;

        public float value { get { return _value; } set { _value = Mathf.Clamp(value, 0, 1); } }
    }

    // 0 is the bottom, 1 the top; dragging or scrolling moves by the content's overflow past the view.
    public class ScrollRect : UIBehaviour
    {
        [SerializeField] RectTransform m_Content;
        float _vertical = 1;

        public RectTransform content { get { return m_Content; } set { m_Content = value; } }
        public float verticalNormalizedPosition { get { return _vertical; } set { _vertical = Mathf.Clamp(value, 0, 1); } }

        /// <summary>
        /// Unlike Unity's ScrollRect, this class declares none of the drag or scroll handler
        /// interfaces, so these methods run only when called directly or through a subclass that
        /// declares them; the start and end of a drag do nothing, with no inertia or elastic
        /// bounce.
        /// </summary>
        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnEndDrag(PointerEventData eventData) { }
        public virtual void OnDrag(PointerEventData eventData) => Move(eventData.delta.y);
        public virtual void OnScroll(PointerEventData eventData) => Move(-eventData.delta.y);

        void Move(float dy)
        {
            var view = transform as RectTransform;
            float overflow = (m_Content != null ? m_Content.sizeDelta.y : 0) - (view != null ? view.sizeDelta.y : 0);
            if (overflow > 0) verticalNormalizedPosition -= dy / overflow;
            // 内容不超出视口时，Unity 按内容是否被拉过头或尾报 1 或 0。
            else if (dy != 0) verticalNormalizedPosition = dy < 0 ? 1 : 0;
        }
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public OptionData(string text) { this.text = text; }
            public string text { get; set; }
        }

        public class DropdownEvent : UnityEvent<int> { }

        [SerializeField] Text m_CaptionText;
        public DropdownEvent onValueChanged = new DropdownEvent();
        int _value;

        public Text captionText { get { return m_CaptionText; } set { m_CaptionText = value; } }
        public List<OptionData> options { get; set; } = new List<OptionData>();
        // Kept within the options; the caption shows the chosen option; a change raises onValueChanged.
        public int value
        {
            get { return _value; }
            set
            {
                int old = _value;
                _value = Math.Clamp(value, 0, Math.Max(0, options.Count - 1));
                if (m_CaptionText != null && _value < options.Count) m_CaptionText.text = options[_value].text;
                if (_value != old) onValueChanged.Invoke(_value);
            }
        }
    }

    // Layout is not computed here.
    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }

    public abstract class BaseMeshEffect : UIBehaviour
    {
        public abstract void ModifyMesh(VertexHelper vh);
    }

    // A mesh as a triangle stream of UI vertices (three per triangle).
    public class VertexHelper
    {
        readonly List<UIVertex> _verts = new List<UIVertex>();

        public int currentVertCount => _verts.Count;
        public int currentIndexCount => _verts.Count;
        public void Clear() => _verts.Clear();
        public void AddUIVertexTriangleStream(List<UIVertex> verts) => _verts.AddRange(verts);
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            stream.AddRange(_verts);
        }
    }
}
