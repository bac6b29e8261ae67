// Stand-in for the Unity engine's physics (UnityEngine: Collider, BoxCollider, SphereCollider,
// CharacterController, Collision, Ray, RaycastHit, Physics), written from how src/ uses it. Every
// collider is an axis-aligned box in world space; rotation and scale are ignored.
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Colliders come from Engine.Colliders. CharacterController.Move lifts a falling controller
    /// onto the top of the solid boxes beneath it, and the casts return the nearest solid box by
    /// entry distance along the ray.
    /// </summary>
    public abstract class Collider : Behaviour
    {
        public bool isTrigger;
        public Vector3 center;
        internal abstract Vector3 Half { get; }
        internal Vector3 Min => transform.position + center - Half;
        internal Vector3 Max => transform.position + center + Half;

        internal static bool Overlap(Collider a, Collider b) =>
            a.Min.x < b.Max.x && b.Min.x < a.Max.x && a.Min.y < b.Max.y && b.Min.y < a.Max.y && a.Min.z < b.Max.z && b.Min.z < a.Max.z;

        internal override string Describe() => enabled ? (isTrigger ? "trigger" : "collider") : null;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 Half => size / 2;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override Vector3 Half => Vector3.one * radius;
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f;
        public float height = 2;
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }
        internal override Vector3 Half => new Vector3(radius, height / 2, radius);

        /// <summary>A downward move stops on top of a solid collider below the controller's centre.</summary>
        public void Move(Vector3 motion)
        {
            var from = transform.position;
            transform.position = from + motion;
            isGrounded = false;
            // Only a downward move is stopped here; Unity's Move also blocks sideways and upward
            // motion.
            if (motion.y < 0)
                foreach (var c in Engine.Colliders().Where(c => !c.isTrigger && c.gameObject != gameObject))
                {
                    Vector3 min = Min, max = Max, top = c.Max;
                    if (c.Min.x < max.x && min.x < top.x && c.Min.z < max.z && min.z < top.z &&
                        top.y <= from.y + center.y && top.y >= min.y)
                    {
                        transform.position += new Vector3(0, top.y - min.y, 0);
                        isGrounded = true;
                    }
                }
            velocity = Time.deltaTime > 0 ? (transform.position - from) / Time.deltaTime : Vector3.zero;
        }

        internal override string Describe() => $"controller height {height:0.##}{(enabled ? "" : " off")}";
    }

    public class Collision
    {
        readonly Collider other;
        internal Collision(Collider other) => this.other = other;
        public GameObject gameObject => other.gameObject;
        public Transform transform => other.transform;
        public override string ToString() => "Collision with " + other.name;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) =>
            Cast(ray.origin, ray.direction, 0, float.PositiveInfinity, out hitInfo);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) =>
            Cast(origin, direction, 0, maxDistance, out hitInfo);

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance) =>
            Cast(origin, direction, radius, maxDistance, out hitInfo);

        /// <summary>The nearest solid box, grown by radius, along the ray; boxes that hold the origin are skipped.</summary>
        static bool Cast(Vector3 o, Vector3 d, float radius, float maxDistance, out RaycastHit hit)
        {
            hit = default;
            d = d.normalized;
            // Triggers are never hit here; Unity's casts hit them by default unless
            // queriesHitTriggers is off.
            foreach (var c in Engine.Colliders().Where(c => !c.isTrigger))
            {
                Vector3 min = c.Min - Vector3.one * radius, max = c.Max + Vector3.one * radius;
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                bool inside = true, miss = false;
                for (int i = 0; i < 3; i++)
                {
                    float oi = Axis(o, i), di = Axis(d, i), lo = Axis(min, i), hi = Axis(max, i);
                    inside &= oi > lo && oi < hi;
                    if (Math.Abs(di) < 1e-9f) { miss |= oi < lo || oi > hi; continue; }
                    float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (inside || miss || enter > exit || exit <= 0 || enter > maxDistance) continue;
                if (hit.collider == null || enter < hit.distance)
                    hit = new RaycastHit { collider = c, distance = Math.Max(enter, 0), point = o + d * Math.Max(enter, 0) };
            }
            return hit.collider != null;
        }

        static float Axis(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;
    }
}
