// A plain stand-in for the Unity engine, not the engine: boxes, rigidbodies, contacts and raycasts.
// No gravity, no friction and no collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force,
        Acceleration
    }

    /// <summary>
    /// The box of its transform: centre, rotation and scale.
    /// </summary>
    public class Collider : Component
    {
        public bool isTrigger;

        internal Vector3 Axis(int i) => transform.rotation * (i == 0 ? Vector3.right : i == 1 ? Vector3.up : Vector3.forward);

        internal float Half(int i) => Math.Abs(transform.lossyScale[i]) / 2;

        /// <summary>
        /// Half the box's extent along a direction.
        /// </summary>
        internal float Reach(Vector3 n) => Enumerable.Range(0, 3).Sum(i => Half(i) * Math.Abs(Vector3.Dot(Axis(i), n)));
    }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 linearVelocity;
        // Kept as set; the stand-in turns no body.
        public Vector3 angularVelocity;
        internal Vector3 acceleration;
        private bool kinematic;

        /// <summary>
        /// A kinematic body keeps no velocity of its own and is not moved.
        /// </summary>
        public bool isKinematic
        {
            get => kinematic;
            set
            {
                kinematic = value;
                if (value)
                    linearVelocity = acceleration = Vector3.zero;
            }
        }

        /// <summary>
        /// Acts in the next physics step; Force is divided by the mass.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) =>
            acceleration += mode == ForceMode.Force ? force / mass : force;
    }

    public struct ContactPoint
    {
        public Vector3 normal;
    }

    public class Collision
    {
        internal ContactPoint contact;

        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;

        public ContactPoint GetContact(int index) => contact;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public Transform transform;
    }

    public static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> contacts = new();

        /// <summary>
        /// The nearest active box that the ray enters ahead of its origin; a box holding the origin is
        /// not hit.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
        {
            hit = default;
            Vector3 d = direction.normalized;
            float best = float.PositiveInfinity;
            foreach (Collider box in Colliders())
            {
                Quaternion inverse = Quaternion.Inverse(box.transform.rotation);
                Vector3 o = inverse * (origin - box.transform.position), u = inverse * d;
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                int face = -1;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    float h = box.Half(i);
                    if (Math.Abs(u[i]) < 1e-7f)
                    {
                        if (Math.Abs(o[i]) > h)
                            far = float.NegativeInfinity;
                        continue;
                    }
                    float t1 = (-h - o[i]) / u[i], t2 = (h - o[i]) / u[i];
                    if (Math.Min(t1, t2) > near)
                    {
                        near = Math.Min(t1, t2);
                        face = i;
                    }
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near > far || near <= 1e-4f || near >= best)
                    continue;
                best = near;
                hit.point = origin + d * near;
                hit.normal = box.Axis(face) * -Math.Sign(u[face]);
                hit.transform = box.transform;
            }
            return hit.transform != null;
        }

        private static List<Collider> Colliders() =>
            Engine.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<Collider>()).ToList();

        /// <summary>
        /// Moves the bodies by their velocity, then raises the enter messages of pairs that start to
        /// overlap.
        /// </summary>
        internal static void Step(float dt)
        {
            foreach (GameObject go in Engine.objects.ToArray())
                foreach (Rigidbody body in go.components.OfType<Rigidbody>())
                {
                    if (go.activeInHierarchy && !body.isKinematic)
                    {
                        body.linearVelocity += body.acceleration * dt;
                        body.transform.position += body.linearVelocity * dt;
                    }
                    body.acceleration = Vector3.zero;
                }
            List<Collider> boxes = Colliders();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    Collider a = boxes[i], b = boxes[j];
                    if (!Overlap(a, b, out Vector3 normal))
                        contacts.Remove((a, b));
                    else if (contacts.Add((a, b)))
                    {
                        if (a.isTrigger || b.isTrigger)
                        {
                            Send(a, "OnTriggerEnter", b);
                            Send(b, "OnTriggerEnter", a);
                        }
                        else
                        {
                            Send(a, "OnCollisionEnter", new Collision { collider = b, contact = new ContactPoint { normal = normal } });
                            Send(b, "OnCollisionEnter", new Collision { collider = a, contact = new ContactPoint { normal = -normal } });
                        }
                    }
                }
            contacts.RemoveWhere(pair => !boxes.Contains(pair.Item1) || !boxes.Contains(pair.Item2));
        }

        private static void Send(Collider to, string message, object argument)
        {
            foreach (MonoBehaviour behaviour in to.gameObject.components.OfType<MonoBehaviour>().ToArray())
                if (to.gameObject.activeInHierarchy)
                    Engine.Send(behaviour, message, argument);
        }

        /// <summary>
        /// Separating axes of both boxes' faces (exact for boxes turned about one shared axis). The
        /// normal, from b toward a, is the axis on which they came to overlap last: least overlap over
        /// closing speed, or least overlap where they do not close.
        /// </summary>
        private static bool Overlap(Collider a, Collider b, out Vector3 normal)
        {
            normal = Vector3.zero;
            Vector3 between = a.transform.position - b.transform.position;
            Vector3 relative = Velocity(a) - Velocity(b);
            float bestTime = float.PositiveInfinity, bestDepth = float.PositiveInfinity;
            foreach (Vector3 axis in Enumerable.Range(0, 6).Select(i => i < 3 ? a.Axis(i) : b.Axis(i - 3)))
            {
                float distance = Vector3.Dot(between, axis);
                float depth = a.Reach(axis) + b.Reach(axis) - Math.Abs(distance);
                if (depth <= 0)
                    return false;
                Vector3 outward = distance < 0 ? -axis : axis;
                float closing = -Vector3.Dot(relative, outward);
                float time = closing > 1e-5f ? depth / closing : float.PositiveInfinity;
                if (time < bestTime || (float.IsPositiveInfinity(bestTime) && depth < bestDepth))
                {
                    bestTime = time;
                    bestDepth = depth;
                    normal = outward;
                }
            }
            return true;
        }

        private static Vector3 Velocity(Collider c) => c.GetComponent<Rigidbody>() is Rigidbody body ? body.linearVelocity : Vector3.zero;
    }
}
