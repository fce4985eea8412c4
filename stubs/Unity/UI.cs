// Stand-in for Unity's UI packages: UnityEngine.Events, UnityEngine.EventSystems, UnityEngine.UI
// (uGUI) and TextMeshPro's TMPro. They keep the state they are given and draw nothing.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal readonly List<System.Delegate> calls = new();
        public void RemoveAllListeners() => calls.Clear();
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() { foreach (UnityAction a in calls.ToArray()) a(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in calls.ToArray()) a(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour { }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }
        void OnEnable() => current = this;
    }

    public abstract class AbstractEventData { }
    public class BaseEventData : AbstractEventData { internal BaseEventData() { } }
    public class PointerEventData : BaseEventData { internal PointerEventData() { } }

    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        internal bool nativeSize;
        public virtual Color color { get; set; } = Color.white;
        /// <summary>
        /// Only a flag is set in this stub, while Unity resizes the RectTransform to the graphic's
        /// source size.
        /// </summary>
        public virtual void SetNativeSize() => nativeSize = true;
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        internal string txt = "";
        public virtual string text { get => txt; set => UnityPlayer.Player.SetText(this, ref txt, value); }
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1;
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }

    public class Selectable : UIBehaviour { }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new();
        internal override void OnCopied() { base.OnCopied(); onClick = new(); }
    }

    public class InputField : Selectable
    {
        internal static InputField focused;
        Graphic ph;
        public string text { get; set; } = "";
        public bool isFocused => focused == this && Alive && go.activeInHierarchy;
        public void ActivateInputField() => focused = this;
        public Graphic placeholder
        {
            get => ph == null && gameObject != null ? ph = transform.Find("Placeholder").GetComponent<Text>() : ph;
            set => ph = value;
        }
    }

    public class ScrollRect : UIBehaviour
    {
        public class ScrollRectEvent : UnityEvent<Vector2> { }
        public ScrollRectEvent onValueChanged { get; set; } = new();
        public float verticalNormalizedPosition { get; set; }
        internal override void OnCopied() { base.OnCopied(); onValueChanged = new(); }
    }

    public class Slider : Selectable
    {
        /// <summary>
        /// Setting the value neither clamps it to a range nor raises an event in this stub, unlike
        /// Unity's Slider.
        /// </summary>
        public float value { get; set; }
    }

    public class Dropdown : Selectable
    {
        int v;
        public class DropdownEvent : UnityEvent<int> { }
        public DropdownEvent onValueChanged { get; set; } = new();
        /// <summary>
        /// The value is not clamped to the option list in this stub, unlike Unity's Dropdown.
        /// </summary>
        public int value { get => v; set { if (v == value) return; v = value; onValueChanged.Invoke(value); } }
        internal override void OnCopied() { base.OnCopied(); onValueChanged = new(); }
    }
}

namespace TMPro
{
    public abstract class TMP_Text : UnityEngine.UI.MaskableGraphic
    {
        internal string txt = "";
        public virtual string text { get => txt; set => UnityPlayer.Player.SetText(this, ref txt, value); }
        public void SetText(string text) => this.text = text;
    }

    public class TextMeshProUGUI : TMP_Text { }
}
