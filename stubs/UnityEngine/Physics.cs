// Stand-in for Unity's physics: colliders with bounds from their transform, trigger overlaps with the
// player's CharacterController each fixed step (OnTriggerEnter/Stay/Exit to both sides), 2D trigger
// overlaps in the XY plane (OnTriggerEnter2D), and raycasts against enabled colliders (Raycast ignores triggers if asked; every object is on the default layer).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Trigger events come only from a CharacterController whose world-axis box overlaps a trigger
    /// collider's box; unlike Unity, Rigidbody plays no part, so two other colliders never trigger
    /// each other.
    /// </summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        /// <summary>
        /// A MeshCollider gets this unit box around its transform instead of its mesh shape, unlike
        /// Unity.
        /// </summary>
        public virtual Bounds bounds { get { return Box(Vector3.zero, Vector3.one); } }

        protected Bounds Box(Vector3 center, Vector3 size)
        {
            Bounds b = new Bounds(transform.TransformPoint(center), Vector3.zero);
            for (int i = 0; i < 8; i++)
                b.Encapsulate(transform.TransformPoint(center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1))));
            return b;
        }
        internal bool Live { get { return this && enabled && gameObject.activeInHierarchy; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        public override Bounds bounds { get { return Box(center, size); } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public override Bounds bounds { get { return Box(center, Vector3.one * radius * 2f); } }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2f;
        public override Bounds bounds { get { return Box(center, new Vector3(radius * 2f, height, radius * 2f)); } }
    }

    public class MeshCollider : Collider { }

    public class CharacterController : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2f;
        public override Bounds bounds { get { return Box(center, new Vector3(radius * 2f, height, radius * 2f)); } }
        /// <summary>
        /// Unlike Unity, Move ignores collisions and simply shifts the transform, returning
        /// nothing.
        /// </summary>
        public void Move(Vector3 motion) { if (enabled) transform.position += motion; }
    }

    public class Rigidbody : Component { }
    public class Rigidbody2D : Component { }

    public class Collider2D : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        internal virtual Rect Area { get { return new Rect(transform.position.x, transform.position.y, 0, 0); } }
        internal bool Live { get { return this && enabled && gameObject.activeInHierarchy; } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Rect Area
        {
            // The circle is treated as its enclosing square, so corners overlap where a Unity
            // circle would not.
            get { float r = radius * Math.Abs(transform.lossyScale.x); Vector3 p = transform.position; return new Rect(p.x - r, p.y - r, r * 2, r * 2); }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Rect Area
        {
            get { Vector3 s = transform.lossyScale, p = transform.position; float w = size.x * Math.Abs(s.x), h = size.y * Math.Abs(s.y); return new Rect(p.x - w / 2, p.y - h / 2, w, h); }
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Vector3 point;
        public Transform transform { get { return collider.transform; } }
    }

    public enum QueryTriggerInteraction { Ignore = 1 }

    public static class Physics
    {
        static readonly HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
        static readonly HashSet<Tuple<Collider2D, Collider2D>> touching2D = new HashSet<Tuple<Collider2D, Collider2D>>();

        static IEnumerable<T> All<T>() where T : Component
        {
            return Engine.objects.ToArray().Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>();
        }

        internal static void CheckTriggers()
        {
            Collider[] colliders = All<Collider>().Where(c => c.Live).ToArray();
            HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
            foreach (CharacterController player in colliders.OfType<CharacterController>())
                foreach (Collider trigger in colliders.Where(c => c.isTrigger && c != player && c.gameObject != player.gameObject))
                    if (player.bounds.Intersects(trigger.bounds)) now.Add(Tuple.Create((Collider)player, trigger));
            foreach (Tuple<Collider, Collider> pair in now)
                Both(pair.Item1, pair.Item2, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (Tuple<Collider, Collider> pair in touching.Where(p => !now.Contains(p) && p.Item1.Live && p.Item2.Live).ToArray())
                Both(pair.Item1, pair.Item2, "OnTriggerExit");
            touching.Clear();
            touching.UnionWith(now);

            Collider2D[] flat = All<Collider2D>().Where(c => c.Live).ToArray();
            HashSet<Tuple<Collider2D, Collider2D>> now2D = new HashSet<Tuple<Collider2D, Collider2D>>();
            // Any pair with at least one trigger counts, with no Rigidbody2D needed as Unity
            // requires, and only OnTriggerEnter2D is sent; Stay and Exit never are.
            for (int i = 0; i < flat.Length; i++)
                for (int j = i + 1; j < flat.Length; j++)
                    if ((flat[i].isTrigger || flat[j].isTrigger) && flat[i].Area.Overlaps(flat[j].Area)) now2D.Add(Tuple.Create(flat[i], flat[j]));
            foreach (Tuple<Collider2D, Collider2D> pair in now2D.Where(p => !touching2D.Contains(p)).ToArray())
            {
                if (pair.Item1.Live && pair.Item2.Live) Send(pair.Item1.gameObject, "OnTriggerEnter2D", pair.Item2);
                if (pair.Item1.Live && pair.Item2.Live) Send(pair.Item2.gameObject, "OnTriggerEnter2D", pair.Item1);
            }
            touching2D.Clear();
            touching2D.UnionWith(now2D);
        }

        static void Both(Collider a, Collider b, string message)
        {
            Send(a.gameObject, message, b);
            if (a.Live && b.Live) Send(b.gameObject, message, a);
        }

        static void Send(GameObject go, string message, object other)
        {
            foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToArray())
                if (m && m.isActiveAndEnabled) Engine.Send(m, message, other);
        }

        public const int DefaultRaycastLayers = ~(1 << 2);

        /// <summary>
        /// layerMask is ignored here, unlike Unity, and a sphere or capsule is hit where its box is
        /// entered.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            RaycastHit[] hits = RaycastAll(ray, maxDistance).Where(h => queryTriggerInteraction != QueryTriggerInteraction.Ignore || !h.collider.isTrigger).ToArray();
            hitInfo = hits.FirstOrDefault();
            return hits.Length > 0;
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in All<Collider>().Where(c => c.Live))
            {
                float t;
                if (Enter(c.bounds, ray, out t) && t <= maxDistance)
                    hits.Add(new RaycastHit { collider = c, distance = t, point = ray.GetPoint(t) });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        // Slab test; a ray that starts inside a box does not hit it, as in Unity.
        static bool Enter(Bounds b, Ray ray, out float enter)
        {
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float o = ray.origin[i], d = ray.direction[i], lo = b.min[i], hi = b.max[i];
                if (Math.Abs(d) < 1e-8f) { if (o < lo || o > hi) { enter = 0; return false; } continue; }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                tmin = Math.Max(tmin, Math.Min(t1, t2));
                tmax = Math.Min(tmax, Math.Max(t1, t2));
            }
            enter = tmin;
            return tmax >= tmin && tmin >= 0;
        }
    }
}
