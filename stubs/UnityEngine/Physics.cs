// Stand-in for the engine's physics and navigation: colliders are boxes in world space (from their
// transforms), ray and line casts find the nearest one, overlaps that begin send OnTriggerEnter or
// OnCollisionEnter, rigidbodies move with their velocity and agents walk straight to their target.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Each collider's world box comes from its transform, and a CharacterController's box stays
    /// upright. Raycasts test these boxes with the slab method and keep the nearest entry distance.
    /// Each step first moves active rigidbodies by their velocity and moves agents toward their
    /// target. It then tests every pair of colliders on different objects and unignored layers
    /// where at least one collider moves. Only pairs that were not touching in the last step get
    /// enter messages, sent as trigger messages if either collider is a trigger, and no stay or
    /// exit messages are ever sent.
    /// </summary>
    public class Collider : Behaviour
    {
        public bool isTrigger;
        public Vector3 center;
        public Vector3 size = Vector3.one;

        // The box's eight corners through the transform, bounded on the world axes.
        internal virtual (Vector3 min, Vector3 max) WorldBox()
        {
            var min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            var max = -min;
            var s = LocalSize();
            for (int i = 0; i < 8; i++)
            {
                var corner = center + Vector3.Scale(s, new Vector3((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f));
                var p = transform.TransformPoint(corner);
                min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
            }
            return (min, max);
        }

        internal virtual Vector3 LocalSize() => size;
    }

    public class BoxCollider : Collider { }

    public class MeshCollider : Collider { }

    public class CharacterController : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;
        internal override Vector3 LocalSize() => new Vector3(radius * 2, height, radius * 2);

        // An upright capsule: turning the body does not turn its box.
        internal override (Vector3 min, Vector3 max) WorldBox()
        {
            var half = Vector3.Scale(transform.lossyScale, LocalSize()) / 2;
            var middle = transform.TransformPoint(center);
            return (middle - half, middle + half);
        }
        /// <summary>
        /// Moves by the full motion through any collider, unlike Unity, which stops at colliders
        /// and returns collision flags.
        /// </summary>
        public void Move(Vector3 motion) => transform.position += motion;
    }

    /// <summary>
    /// No gravity acts on a body in this stub, unlike Unity, where a body falls by default.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        // A force acts for one physics step on a body of mass 1.
        public void AddForce(Vector3 force) => velocity += force * Time.fixedDeltaTime;
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public float distance { get; internal set; }
        public Vector3 point { get; internal set; }
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        const int IgnoreRaycastLayer = 2;
        static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Reset()
        {
            ignoredLayers.Clear();
            touching.Clear();
        }

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            var key = (Math.Min(layer1, layer2), Math.Max(layer1, layer2));
            if (ignore) ignoredLayers.Add(key); else ignoredLayers.Remove(key);
        }

        public static bool GetIgnoreLayerCollision(int layer1, int layer2) => ignoredLayers.Contains((Math.Min(layer1, layer2), Math.Max(layer1, layer2)));

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            hitInfo = default;
            var dir = direction.normalized;
            float best = maxDistance;
            foreach (var c in Colliders().Where(c => c.gameObject.layer != IgnoreRaycastLayer))
            {
                var (min, max) = c.WorldBox();
                // A ray that starts inside a collider does not hit it, as in the engine.
                if (Inside(origin, min, max)) continue;
                float near = 0, far = float.PositiveInfinity;
                if (!Slab(origin.x, dir.x, min.x, max.x, ref near, ref far) || !Slab(origin.y, dir.y, min.y, max.y, ref near, ref far) ||
                    !Slab(origin.z, dir.z, min.z, max.z, ref near, ref far) || near > best) continue;
                best = near;
                hitInfo = new RaycastHit { collider = c, distance = near, point = origin + dir * near };
            }
            return hitInfo.collider != null;
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo) =>
            Raycast(start, end - start, out hitInfo, (end - start).magnitude);

        static bool Inside(Vector3 p, Vector3 min, Vector3 max) =>
            p.x > min.x && p.x < max.x && p.y > min.y && p.y < max.y && p.z > min.z && p.z < max.z;

        static bool Slab(float origin, float dir, float min, float max, ref float near, ref float far)
        {
            if (Math.Abs(dir) < 1e-8f) return origin >= min && origin <= max;
            float t1 = (min - origin) / dir, t2 = (max - origin) / dir;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }

        static List<Collider> Colliders() => Engine.Live<Collider>();

        static bool Moves(Collider c) => c.GetComponent<Rigidbody>() != null || c is CharacterController;

        // One physics step: bodies and agents move, then the overlaps that begin this step are sent
        // to both objects.
        internal static void Step()
        {
            foreach (var body in Engine.Objects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody>()).Where(b => b != null).ToList())
                body.transform.position += body.velocity * Time.deltaTime;
            foreach (var agent in Engine.Live<NavMeshAgent>()) agent.Move(Time.deltaTime);

            var colliders = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || !(Moves(a) || Moves(b)) || GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer)) continue;
                    var (amin, amax) = a.WorldBox();
                    var (bmin, bmax) = b.WorldBox();
                    if (amin.x > bmax.x || bmin.x > amax.x || amin.y > bmax.y || bmin.y > amax.y || amin.z > bmax.z || bmin.z > amax.z) continue;
                    now.Add((a, b));
                }
            var begun = now.Where(p => !touching.Contains(p)).ToList();
            touching = now;
            foreach (var (a, b) in begun)
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Send(a, "OnTriggerEnter", b);
                    Send(b, "OnTriggerEnter", a);
                }
                else
                {
                    Send(a, "OnCollisionEnter", new Collision { collider = b });
                    Send(b, "OnCollisionEnter", new Collision { collider = a });
                }
            }
        }

        static void Send(Collider target, string message, object other)
        {
            if (target.destroyed || !target.gameObject.activeInHierarchy) return;
            // Disabled behaviours get no message in this stub, unlike Unity, which sends trigger
            // and collision messages to them too.
            foreach (var b in target.gameObject.components.OfType<MonoBehaviour>().Where(b => b.isActiveAndEnabled).ToList())
                Engine.Call(b, message, other, true);
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        bool hasPath;
        Vector3 target;
        public Vector3 steeringTarget => hasPath ? target : transform.position;

        public bool SetDestination(Vector3 target)
        {
            this.target = target;
            hasPath = true;
            return true;
        }

        internal void Move(float deltaTime)
        {
            var destination = target;
            if (hasPath && (destination - transform.position).magnitude > stoppingDistance)
                transform.position = Vector3.MoveTowards(transform.position, destination, speed * deltaTime);
        }
    }
}
