// A stand-in for the Unity engine: colliders, rigidbodies, rays and triggers. Colliders stand upright.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        // The collider as a vertical segment from bottom to top, with a radius round it.
        internal virtual (Vector3 bottom, Vector3 top, float radius) Shape => default;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override (Vector3, Vector3, float) Shape
        {
            get
            {
                var c = transform.position + transform.rotation * center;
                return (c, c, radius);
            }
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2f;

        internal override (Vector3, Vector3, float) Shape
        {
            get
            {
                var c = transform.position + transform.rotation * center;
                var half = Vector3.up * MathF.Max(0, height / 2 - radius);
                return (c - half, c + half, radius);
            }
        }
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// Nothing here applies gravity or collisions; Unity's Rigidbody falls under gravity by
        /// default.
        /// </summary>
        public Vector3 velocity;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Transform transform => collider?.transform;
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Vector3 origin, Vector3 direction) => Raycast(origin, direction, out _);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = float.PositiveInfinity)
        {
            hit = default;
            var d = direction.normalized;
            // Trigger colliders are skipped, unlike Unity, where rays hit triggers by default.
            foreach (var c in Engine.components.OfType<Collider>().Where(c => c.enabled && !c.isTrigger && Engine.Live(c)))
            {
                float t = Cast(origin, d, c.Shape);
                if (t <= maxDistance && (hit.collider == null || t < hit.distance))
                    hit = new RaycastHit { collider = c, distance = t };
            }
            return hit.collider != null;
        }

        // Where the ray enters the shape; a shape that holds the origin is not hit.
        static float Cast(Vector3 o, Vector3 d, (Vector3 bottom, Vector3 top, float radius) s)
        {
            if (Gap(s.bottom, s.top, o, o) <= s.radius) return float.PositiveInfinity;
            float t = MathF.Min(Ball(o, d, s.bottom, s.radius), Ball(o, d, s.top, s.radius));
            var p = o - s.bottom;
            float side = Root(d.x * d.x + d.z * d.z, p.x * d.x + p.z * d.z, p.x * p.x + p.z * p.z - s.radius * s.radius);
            float y = o.y + side * d.y;
            return y >= s.bottom.y && y <= s.top.y ? MathF.Min(t, side) : t;
        }

        static float Ball(Vector3 o, Vector3 d, Vector3 c, float r)
        {
            var p = o - c;
            return Root(1, Vector3.Dot(p, d), Vector3.Dot(p, p) - r * r);
        }

        // The smaller root of a t^2 + 2 b t + c = 0, when it is ahead.
        static float Root(float a, float b, float c)
        {
            float disc = b * b - a * c;
            if (a == 0 || disc < 0) return float.PositiveInfinity;
            float t = (-b - MathF.Sqrt(disc)) / a;
            return t >= 0 ? t : float.PositiveInfinity;
        }

        // The distance between two vertical segments.
        static float Gap(Vector3 bottom1, Vector3 top1, Vector3 bottom2, Vector3 top2)
        {
            float dx = bottom1.x - bottom2.x, dz = bottom1.z - bottom2.z;
            float dy = MathF.Max(0, MathF.Max(bottom1.y, bottom2.y) - MathF.Min(top1.y, top2.y));
            return MathF.Sqrt(dx * dx + dy * dy + dz * dz);
        }

        // Moves the rigidbodies, and calls OnTriggerEnter on both sides when a trigger begins to overlap.
        internal static void Step(float dt)
        {
            foreach (var r in Engine.components.OfType<Rigidbody>().Where(Engine.Live).ToList())
                r.transform.position += r.velocity * dt;
            var cs = Engine.components.OfType<Collider>().Where(c => c.enabled && Engine.Live(c)).Select(c => (c, c.Shape)).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cs.Count; i++)
                for (int j = i + 1; j < cs.Count; j++)
                {
                    var (a, (ab, at, ar)) = cs[i];
                    var (b, (bb, bt, br)) = cs[j];
                    // Fires with no Rigidbody on either side and sends only OnTriggerEnter. Unity
                    // needs a Rigidbody on one of the two and also sends OnTriggerStay and
                    // OnTriggerExit.
                    if (!(a.isTrigger || b.isTrigger) || Gap(ab, at, bb, bt) > ar + br) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    foreach (var m in a.gameObject.GetComponents<MonoBehaviour>()) Engine.Call(m, "OnTriggerEnter", b);
                    foreach (var m in b.gameObject.GetComponents<MonoBehaviour>()) Engine.Call(m, "OnTriggerEnter", a);
                }
            touching = now;
        }
    }
}
