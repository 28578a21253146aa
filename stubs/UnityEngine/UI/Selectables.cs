// Stand-in for Unity's uGUI (UnityEngine.UI) controls: Selectable, Button, Slider and Toggle. They hold
// their values and raise their events (setting Slider.value / Toggle.isOn to a new value invokes
// onValueChanged); selection goes through EventSystem.current. No drawing, no colour transitions.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
    {
        bool isInteractable = true;

        // Turning it off while it is selected clears the selection, as Unity does.
        public bool interactable
        {
            get { return isInteractable; }
            set
            {
                if (isInteractable == value) return;
                isInteractable = value;
                EventSystem es = EventSystem.current;
                if (!value && es != null && es.currentSelectedGameObject == gameObject) es.SetSelectedGameObject(null);
            }
        }

        // A control's event, made its own if the control is a clone still sharing its original's event.
        protected T Own<T>(ref T e) where T : UnityEventBase
        {
            if (!ReferenceEquals(e.owner, this)) e = (T)e.CopyFor(this);
            return e;
        }

        public virtual void Select()
        {
            EventSystem es = EventSystem.current;
            if (es == null || es.alreadySelecting) return;
            es.SetSelectedGameObject(gameObject);
        }

        // In Unity these only change the control's highlighted/selected look.
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
        public virtual void OnSelect(BaseEventData eventData) { }
        public virtual void OnDeselect(BaseEventData eventData) { }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        ButtonClickedEvent click;

        public Button() { click = new ButtonClickedEvent { owner = this }; }
        public ButtonClickedEvent onClick { get { return Own(ref click); } }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }

        float min, max = 1, current;
        bool whole;
        SliderEvent changed;

        public Slider() { changed = new SliderEvent { owner = this }; }
        public SliderEvent onValueChanged { get { return Own(ref changed); } }

        // Changing the range or wholeNumbers re-fits the value, which may notify.
        public float minValue { get { return min; } set { if (min == value) return; min = value; Set(current); } }
        public float maxValue { get { return max; } set { if (max == value) return; max = value; Set(current); } }
        public bool wholeNumbers { get { return whole; } set { if (whole == value) return; whole = value; Set(current); } }

        public virtual float value
        {
            get { return whole ? (float)Math.Round(current) : current; }
            set { Set(value); }
        }

        void Set(float input)
        {
            float v = Math.Clamp(input, Math.Min(min, max), Math.Max(min, max));
            if (whole) v = (float)Math.Round(v);
            if (v == current) return;
            current = v;
            onValueChanged.Invoke(v);
        }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }

        bool on;
        ToggleEvent changed;

        public Toggle() { changed = new ToggleEvent { owner = this }; }
        public ToggleEvent onValueChanged { get { return Own(ref changed); } }

        public bool isOn
        {
            get { return on; }
            set { if (on == value) return; on = value; onValueChanged.Invoke(value); }
        }
    }
}
