// Stand-in for Unity's Animator: a RuntimeAnimatorController is data the host registers (states with a
// length, transitions on a bool parameter or after the state's length, animation events that call a
// method by name on the animator's object, and a rotation a state turns that object to); the Animator
// steps through it each frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimatorState
    {
        public string name;
        public float length = 1f;
        /// <summary>The local rotation (Euler angles) the state turns the animator's object to over its length, if any.</summary>
        public Vector3? rotation;
        /// <summary>Animation events: the time in the state, and the method called on the animator's object.</summary>
        public List<KeyValuePair<float, string>> events = new List<KeyValuePair<float, string>>();
        public List<AnimatorTransition> transitions = new List<AnimatorTransition>();
    }

    public class AnimatorTransition
    {
        public string to;
        /// <summary>The bool parameter and value that start it; with no parameter, it starts at the state's end.</summary>
        public string parameter;
        public bool value = true;
    }

    public class RuntimeAnimatorController : Object
    {
        public List<AnimatorState> states = new List<AnimatorState>();
        public AnimatorState State(string stateName) { return states.FirstOrDefault(s => s.name == stateName); }
    }

    public struct AnimatorStateInfo
    {
        internal string stateName;
        public bool IsName(string name) { return stateName == name; }
    }

    public class Animator : Behaviour
    {
        RuntimeAnimatorController controller;
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        AnimatorState current;
        float stateTime;
        Quaternion startRotation;

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return controller; }
            set { controller = value; bools.Clear(); Enter(value == null ? null : value.states.FirstOrDefault()); }
        }

        void Enter(AnimatorState state) { current = state; stateTime = 0f; startRotation = transform.localRotation; }

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
        public void Play(string stateName) { if (controller != null) Enter(controller.State(stateName) ?? current); }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return current == null ? new AnimatorStateInfo() : new AnimatorStateInfo { stateName = current.name };
        }

        void Update()
        {
            if (current == null) return;
            AnimatorState state = current;
            float before = stateTime;
            stateTime += Time.deltaTime;
            if (state.rotation.HasValue) transform.localRotation = Quaternion.Lerp(startRotation, Quaternion.Euler(state.rotation.Value), stateTime / state.length);
            foreach (KeyValuePair<float, string> e in state.events)
                if (e.Key > before && e.Key <= stateTime || before == 0 && e.Key == 0)
                    foreach (MonoBehaviour m in gameObject.GetComponents<MonoBehaviour>())
                        Engine.Send(m, e.Value);
            if (current != state) return;
            AnimatorTransition next = state.transitions.FirstOrDefault(t => t.parameter == null ? stateTime >= state.length : GetBool(t.parameter) == t.value);
            if (next != null) Enter(controller.State(next.to));
        }
    }
}
