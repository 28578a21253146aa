// The engine loop of the Unity stand-in (not a Unity type): keeps every GameObject, sends Unity's messages
// by reflection in Unity's order, runs coroutines, Invoke, deferred Destroy, scene loads and trigger checks.
// The host program registers scene builders and steps frames through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal const BindingFlags AllInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly HashSet<Component> awoken = new HashSet<Component>();
        static readonly HashSet<Behaviour> live = new HashSet<Behaviour>();
        static readonly HashSet<Behaviour> started = new HashSet<Behaviour>();
        static readonly List<Component> pendingAwake = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        static readonly Dictionary<string, MethodInfo> messageCache = new Dictionary<string, MethodInfo>();
        static bool building;
        internal static string pendingScene;
        internal static AsyncOperation pendingAsync;
        static int frame;

        /// <summary>Printed output: Debug.Log, exceptions, scene loads. The host sets it; default the console.</summary>
        public static Action<string> Output = Console.WriteLine;

        class Timer { public MonoBehaviour owner; public string method; public Action action; public float at, repeat; }

        public static void RegisterScene(string name, Action builder) { sceneBuilders[name] = builder; }
        public static IEnumerable<GameObject> AllObjects { get { return objects.ToArray(); } }

        /// <summary>Takes a prefab out of the scene: it is kept for Instantiate only, never found or updated.</summary>
        public static void MakeAsset(GameObject go)
        {
            foreach (Transform t in go.transform.SelfAndDescendants(true)) objects.Remove(t.gameObject);
        }

        /// <summary>Runs one frame of fixed length Time.captureDeltaTime.</summary>
        public static void Step()
        {
            if (pendingScene != null) LoadNow();
            frame++;
            Time.Advance();
            RunStarts();
            // FixedUpdate and the trigger check run exactly once per frame while timeScale is
            // above zero, whereas Unity runs as many fixed steps as the elapsed time holds, zero
            // or more.
            if (Time.timeScale > 0)
            {
                Broadcast("FixedUpdate");
                Physics.CheckTriggers();
            }
            Broadcast("Update");
            RunTimers();
            RunCoroutines(false);
            Broadcast("LateUpdate");
            // OnGUI is sent once per frame here; Unity calls it once per GUI event, so often
            // several times a frame.
            Broadcast("OnGUI");
            RunCoroutines(true);
            foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
            destroyQueue.Clear();
            Input.EndFrame();
        }

        static void LoadNow()
        {
            string name = pendingScene;
            pendingScene = null;
            Action builder;
            if (!sceneBuilders.TryGetValue(name, out builder)) { Output("Scene '" + name + "' couldn't be loaded"); return; }
            foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.keep).ToArray()) DestroyNow(go);
            SceneManagement.SceneManager.activeName = name;
            Output("[scene] " + name);
            building = true;
            try { builder(); }
            finally { building = false; }
            foreach (Component c in pendingAwake.ToArray()) Wake(c);
            pendingAwake.Clear();
            if (pendingAsync != null) { pendingAsync.isDone = true; pendingAsync = null; }
        }

        internal static void Added(Component c)
        {
            if (building) pendingAwake.Add(c);
            else Wake(c);
        }

        static void Wake(Component c)
        {
            if (!c || !c.gameObject.activeInHierarchy) return;
            if (awoken.Add(c)) Send(c, "Awake");
            Behaviour b = c as Behaviour;
            if (b != null && b && b.enabled && b.gameObject.activeInHierarchy && live.Add(b)) Send(b, "OnEnable");
        }

        internal static void Activated(GameObject go)
        {
            if (building) { pendingAwake.AddRange(go.transform.SelfAndDescendants(false).SelectMany(t => t.gameObject.components)); return; }
            foreach (Transform t in go.transform.SelfAndDescendants(false).ToArray())
                foreach (Component c in t.gameObject.components.ToArray()) Wake(c);
        }

        internal static void Deactivated(GameObject go)
        {
            foreach (Transform t in go.transform.SelfAndDescendants(true).ToArray())
                foreach (Component c in t.gameObject.components.ToArray())
                {
                    Behaviour b = c as Behaviour;
                    if (b != null && live.Remove(b)) Send(b, "OnDisable");
                    StopOwned(c);
                }
        }

        internal static void EnabledChanged(Behaviour b, bool value)
        {
            if (building) { if (value) pendingAwake.Add(b); return; }
            if (value) Wake(b);
            else if (live.Remove(b)) Send(b, "OnDisable");
        }

        internal static void DestroyNow(Object o)
        {
            if (!o) return;
            GameObject go = o as GameObject;
            if (go != null)
            {
                foreach (Transform t in go.transform.SelfAndDescendants(true).Reverse().ToArray())
                {
                    foreach (Component c in t.gameObject.components.ToArray()) DestroyComponent(c);
                    t.gameObject.destroyed = true;
                    objects.Remove(t.gameObject);
                }
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                return;
            }
            Component comp = o as Component;
            // A Transform passed here is destroyed and removed like any other component; Unity
            // refuses to destroy a Transform and logs an error instead.
            if (comp != null) { DestroyComponent(comp); comp.gameObject.components.Remove(comp); return; }
            o.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b != null && live.Remove(b)) Send(b, "OnDisable");
            if (awoken.Remove(c)) Send(c, "OnDestroy");
            StopOwned(c);
            started.Remove(b);
            c.destroyed = true;
        }

        static void StopOwned(Component c)
        {
            foreach (Coroutine co in coroutines) if (co.owner == c) co.stopped = true;
            timers.RemoveAll(t => t.owner == c);
        }

        static void RunStarts()
        {
            Behaviour[] toStart;
            while ((toStart = OrderedLive().Where(b => b.isActiveAndEnabled && !started.Contains(b)).ToArray()).Length > 0)
                foreach (Behaviour b in toStart)
                    if (b && b.isActiveAndEnabled && started.Add(b)) Send(b, "Start");
        }

        internal static void Broadcast(string message)
        {
            foreach (Behaviour b in OrderedLive())
                if (b && b.isActiveAndEnabled && started.Contains(b)) Send(b, message);
        }

        static IEnumerable<Behaviour> OrderedLive()
        {
            return objects.ToArray().SelectMany(o => o.components).OfType<Behaviour>().Where(b => live.Contains(b)).ToArray();
        }

        internal static MethodInfo FindMessage(Type type, string message)
        {
            string key = type.FullName + "." + message;
            MethodInfo m;
            if (messageCache.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && t != typeof(Component) && m == null; t = t.BaseType)
                m = t.GetMethods(AllInstance | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == message);
            messageCache[key] = m;
            return m;
        }

        /// <summary>Sends a Unity message to a component, with an argument where the method takes one.</summary>
        public static void Send(Component c, string message, object arg = null)
        {
            MethodInfo m = FindMessage(c.GetType(), message);
            if (m == null) return;
            object result = Call(c, m, m.GetParameters().Length == 0 ? null : new[] { arg });
            IEnumerator routine = result as IEnumerator;
            // Any message whose method returns an IEnumerator is started as a coroutine here,
            // Update included; Unity allows this for Start and some event messages and reports an
            // error for Update and the like.
            if (routine != null && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, routine);
        }

        static object Call(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            return null;
        }

        internal static void Report(Exception e)
        {
            // the first frame with a source line: where the game's code failed
            string[] frames = (e.StackTrace ?? "").Split('\n');
            string trace = (frames.FirstOrDefault(f => f.Contains(" in ")) ?? frames[0]).Trim();
            Output(e.GetType().Name + ": " + e.Message + " " + trace);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Output("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine co in coroutines)
                if (co.owner == owner && (routine == null || co.routine == routine)) co.stopped = true;
        }

        static void Advance(Coroutine co)
        {
            while (!co.stopped)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); co.stopped = true; break; }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { co.done = true; break; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
                co.waiting = y;
                co.waitFrame = frame;
                if (y is WaitForSeconds) co.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
                if (y is WaitForSecondsRealtime) co.resumeAt = Time.realtimeSinceStartup + ((WaitForSecondsRealtime)y).seconds;
                return;
            }
            coroutines.Remove(co);
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object y = co.waiting;
            if (y is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (y is WaitForSeconds) return Time.time >= co.resumeAt;
            if (y is WaitForSecondsRealtime) return Time.realtimeSinceStartup >= co.resumeAt;
            if (y is WaitUntil) return ((WaitUntil)y).predicate();
            if (y is WaitWhile) return !((WaitWhile)y).predicate();
            if (y is Coroutine) return ((Coroutine)y).done || ((Coroutine)y).stopped;
            if (y is AsyncOperation) return ((AsyncOperation)y).isDone;
            return co.waitFrame < frame;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.stopped) { coroutines.Remove(co); continue; }
                bool ready;
                try { ready = Ready(co, endOfFrame); }
                catch (Exception e) { Report(e); co.stopped = true; continue; }
                if (ready) Advance(co);
            }
        }

        // ---- Invoke and timed actions ----

        internal static void Invoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            timers.Add(new Timer { owner = owner, method = method, at = Time.time + time, repeat = repeat });
        }

        internal static void Delay(float time, Action action) { timers.Add(new Timer { action = action, at = Time.time + time, repeat = -1 }); }

        static void RunTimers()
        {
            foreach (Timer t in timers.ToArray())
            {
                if (Time.time < t.at) continue;
                if (t.repeat > 0) t.at += t.repeat; else timers.Remove(t);
                if (t.action != null) t.action();
                else if (t.owner) Call(t.owner, t.owner.GetType().GetMethod(t.method, AllInstance), null);
            }
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Transform parent)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            bool wasBuilding = building;
            building = true;
            GameObject copy = CloneTree(source, map);
            building = wasBuilding;
            foreach (Object o in map.Values)
                foreach (FieldInfo f in FieldsOf(o.GetType()))
                {
                    object v = f.GetValue(o);
                    if (v is Object && map.ContainsKey((Object)v)) f.SetValue(o, map[(Object)v]);
                    else if (v is IList && !(v is Array && ((Array)v).Rank > 1))
                    {
                        // serialized lists and arrays are copied for each clone, their references remapped
                        IList list = v is Array ? (IList)((Array)v).Clone() : (IList)Activator.CreateInstance(v.GetType(), v);
                        for (int i = 0; i < list.Count; i++)
                            if (list[i] is Object && map.ContainsKey((Object)list[i])) list[i] = map[(Object)list[i]];
                        f.SetValue(o, list);
                    }
                }
            copy.transform.SetParent(parent, false);
            Activated(copy);
            return original is GameObject ? copy : map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name + (source.transform.parent == null ? "(Clone)" : "")) { tag = source.tag, keep = false };
            if (!source.activeSelf) go.SetActive(false);
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            MethodInfo clone = typeof(object).GetMethod("MemberwiseClone", AllInstance);
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                // MemberwiseClone copies every field, private and non-serialized ones included,
                // and the clone shares any plain class object with its source; Unity's Instantiate
                // copies only serialized fields and gives each clone its own serializable class
                // objects.
                Component nc = (Component)clone.Invoke(c, null);
                nc.Attach(go);
                go.components.Add(nc);
                map[c] = nc;
            }
            foreach (Transform child in source.transform.children.ToArray())
                CloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        static IEnumerable<FieldInfo> FieldsOf(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(AllInstance | BindingFlags.DeclaredOnly))
                    if (typeof(Object).IsAssignableFrom(f.FieldType) || typeof(IList).IsAssignableFrom(f.FieldType)) yield return f;
        }
    }
}
