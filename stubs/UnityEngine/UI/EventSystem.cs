// Stand-in for Unity's UnityEngine.EventSystems: UIBehaviour, the EventSystem that holds the selected
// GameObject (EventSystem.current is the most recently enabled one), event data and the handler interfaces.
// No input module or raycasting: pointer events reach handlers only when something calls them.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
    }

    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public class EventSystem : UIBehaviour
    {
        // Enabled event systems, the current one first.
        static readonly List<EventSystem> systems = new List<EventSystem>();
        GameObject selected;

        public static EventSystem current
        {
            get { return systems.Count > 0 ? systems[0] : null; }
            set { if (value == null) return; systems.Remove(value); systems.Insert(0, value); }
        }

        /// <summary>True while SetSelectedGameObject is sending deselect/select; a nested call is refused.</summary>
        public bool alreadySelecting { get; private set; }
        public GameObject currentSelectedGameObject { get { return selected; } }

        protected override void OnEnable() { base.OnEnable(); current = this; }
        protected override void OnDisable() { systems.Remove(this); base.OnDisable(); }

        public void SetSelectedGameObject(GameObject selected) { SetSelectedGameObject(selected, new BaseEventData(this)); }

        // The old selection's IDeselectHandlers hear OnDeselect, then the new one's ISelectHandlers hear OnSelect.
        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            if (alreadySelecting) { Debug.Log("Attempting to select " + selected + " while already selecting an object."); return; }
            alreadySelecting = true;
            try
            {
                if (selected == this.selected) return;
                GameObject previous = this.selected;
                foreach (IDeselectHandler h in Handlers<IDeselectHandler>(previous)) Run(() => h.OnDeselect(pointer));
                this.selected = selected;
                foreach (ISelectHandler h in Handlers<ISelectHandler>(selected)) Run(() => h.OnSelect(pointer));
            }
            finally { alreadySelecting = false; }
        }

        // Components of an active GameObject that take the event: behaviours only while enabled.
        static List<T> Handlers<T>(GameObject go)
        {
            List<T> found = new List<T>();
            if (go == null || !go.activeInHierarchy) return found;
            foreach (T h in go.GetComponents<T>())
            {
                Behaviour b = h as Behaviour;
                if (b == null || b.isActiveAndEnabled) found.Add(h);
            }
            return found;
        }

        static void Run(Action call)
        {
            try { call(); }
            catch (Exception e) { Debug.Log(e.GetType().Name + ": " + e.Message); } // logged, as Unity does
        }
    }
}
