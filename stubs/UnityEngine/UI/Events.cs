// Stand-in for Unity's UnityEngine.Events: UnityAction delegates and UnityEvent / UnityEvent<T>, a list of
// listeners called in the order they were added. Listeners added by the host while building a scene play
// the part of the inspector-wired (persistent) calls.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        List<Delegate> calls = new List<Delegate>();
        // The component whose field holds this event. Instantiate copies components field by field, so a
        // clone first shares its original's event; the control then calls CopyFor to get its own.
        internal Component owner;

        protected void Add(Delegate call) { calls.Add(call); }
        protected Delegate[] Calls() { return calls.ToArray(); } // a copy: listeners may change the list

        internal UnityEventBase CopyFor(Component clone)
        {
            UnityEventBase copy = (UnityEventBase)MemberwiseClone();
            copy.calls = calls.ConvertAll(d => Retarget(d, owner, clone));
            copy.owner = clone;
            return copy;
        }

        // A listener whose target sits on the original's GameObject or below it now calls the matching
        // object in the clone, as Instantiate remaps Unity's persistent calls; other listeners are kept.
        static Delegate Retarget(Delegate d, Component from, Component to)
        {
            Object target = d.Target as Object;
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (ReferenceEquals(from, null) || ReferenceEquals(go, null)) return d;
            List<int> path = new List<int>();
            Transform t = go.transform;
            for (; t != null && t != from.transform; t = t.parent) path.Insert(0, t.GetSiblingIndex());
            if (t == null) return d;
            Transform mapped = to.transform;
            foreach (int i in path) { if (i >= mapped.childCount) return d; mapped = mapped.GetChild(i); }
            Object newTarget = mapped.gameObject;
            if (target is Component)
            {
                int index = Array.IndexOf(go.GetComponents<Component>(), target);
                Component[] found = mapped.gameObject.GetComponents<Component>();
                if (index < 0 || index >= found.Length) return d;
                newTarget = found[index];
            }
            return Delegate.CreateDelegate(d.GetType(), newTarget, d.Method, false) ?? d;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Add(call); }
        public void Invoke() { foreach (UnityAction call in Calls()) call(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in Calls()) call(arg0); }
    }
}
