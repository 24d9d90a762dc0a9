// Stand-in for the Unity engine's physics: rigidbodies that move under force, drag and gravity, and box
// triggers along the axes that send OnTriggerEnter when they begin to overlap.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Each step moves rigidbodies by force over mass, gravity and drag. It then tests every pair
    /// of active box colliders as boxes along the axes and sends OnTriggerEnter, only to awoken
    /// behaviours, once a pair begins to overlap. Unlike Unity, any overlap counts as a trigger:
    /// there is no isTrigger, no rigidbody is needed, boxes ignore rotation, and there is no
    /// collision response.
    /// </summary>
    public sealed class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public float drag;
        public float mass = 1;
        private Vector3 force;

        public Quaternion rotation
        {
            get => transform.rotation;
            set => transform.rotation = value;
        }

        public void AddForce(float x, float y, float z) => force += new Vector3(x, y, z);

        internal void Step(float dt)
        {
            velocity += (force / mass + (useGravity ? new Vector3(0, -9.81f, 0) : Vector3.zero)) * dt;
            velocity *= Mathf.Clamp01(1 - drag * dt);
            force = Vector3.zero;
            transform.position += velocity * dt;
        }
    }

    public abstract class Collider : Component
    {
        internal abstract Vector3 extents { get; }

        internal override void Activated(bool active)
        {
            if (!active) Physics.touching.RemoveWhere(pair => pair.Item1 == this || pair.Item2 == this);
        }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 extents => Vector3.Scale(transform.lossyScale, size) / 2;
    }

    internal static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Step(float dt)
        {
            GameObject[] active = Engine.objects.Where(o => o.activeInHierarchy).ToArray();
            foreach (Rigidbody body in active.SelectMany(o => o.GetComponents<Rigidbody>())) body.Step(dt);

            Collider[] colliders = active.SelectMany(o => o.GetComponents<Collider>()).ToArray();
            Vector3[] centres = colliders.Select(c => c.transform.position).ToArray();
            Vector3[] extents = colliders.Select(c => c.extents).ToArray();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (!Overlap(centres[i] - centres[j], extents[i], extents[j]) || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) continue;
                    if (!touching.Add((a, b))) continue;
                    Enter(a.gameObject, b);
                    if (b.gameObject.activeInHierarchy) Enter(b.gameObject, a);
                }
            touching.RemoveWhere(pair => !pair.Item1.gameObject.activeInHierarchy || !pair.Item2.gameObject.activeInHierarchy
                || !Overlap(pair.Item1.transform.position - pair.Item2.transform.position, pair.Item1.extents, pair.Item2.extents));
        }

        private static bool Overlap(Vector3 d, Vector3 a, Vector3 b) =>
            Mathf.Abs(d.x) < Mathf.Abs(a.x) + Mathf.Abs(b.x) && Mathf.Abs(d.y) < Mathf.Abs(a.y) + Mathf.Abs(b.y) && Mathf.Abs(d.z) < Mathf.Abs(a.z) + Mathf.Abs(b.z);

        private static void Enter(GameObject gameObject, Collider other)
        {
            foreach (MonoBehaviour behaviour in gameObject.GetComponents<MonoBehaviour>())
                if (behaviour.awoken) Engine.Send(behaviour, "OnTriggerEnter", other);
        }
    }
}
