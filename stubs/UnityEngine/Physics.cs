// Stand-in for Unity's engine (UnityEngine): plain physics (Rigidbody gravity, BoxCollider trigger overlap, OnTriggerEnter).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Rigidbody : Component
    {
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public Vector3 velocity { get; set; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        internal virtual Vector3 Size { get { return Vector3.one; } }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;

        internal override Vector3 Size { get { return size; } }
    }

    public static class Physics
    {
        /// <summary>World units are UI pixels, so gravity is 9.81 m/s² at 100 units a metre.</summary>
        private static readonly Vector3 gravity = new Vector3(0f, -981f, 0f);

        private static readonly HashSet<long> s_Touching = new HashSet<long>();

        /// <summary>Moves falling bodies, then sends OnTriggerEnter once per new overlap, both ways.</summary>
        internal static void Step(float dt)
        {
            foreach (Rigidbody rb in EngineLoop.s_Bodies.ToArray())
            {
                if (rb.m_Destroyed || rb.isKinematic || !rb.gameObject.activeInHierarchy) continue;
                if (rb.useGravity) rb.velocity = rb.velocity + gravity * dt;
                rb.transform.position = rb.transform.position + rb.velocity * dt;
            }
            List<Collider> live = EngineLoop.s_Colliders.FindAll(c => !c.m_Destroyed && c.enabled && c.gameObject.activeInHierarchy);
            HashSet<long> now = new HashSet<long>();
            List<Collider[]> entered = new List<Collider[]>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    if (a.gameObject == b.gameObject) continue;
                    bool eligible = a.isTrigger || b.isTrigger || a.GetComponent<Rigidbody>() != null || b.GetComponent<Rigidbody>() != null;
                    if (!eligible || !Overlap(a, b)) continue;
                    long key = Math.Min(a.GetInstanceID(), b.GetInstanceID()) * 0x100000000L + Math.Max(a.GetInstanceID(), b.GetInstanceID());
                    now.Add(key);
                    if (!s_Touching.Contains(key)) entered.Add(new[] { a, b });
                }
            }
            s_Touching.Clear();
            s_Touching.UnionWith(now);
            foreach (Collider[] pair in entered)
            {
                SendEnter(pair[0], pair[1]);
                SendEnter(pair[1], pair[0]);
            }
        }

        private static void SendEnter(Collider to, Collider other)
        {
            if (to.m_Destroyed || !to.gameObject.activeInHierarchy) return;
            foreach (MonoBehaviour mb in to.gameObject.GetComponents<MonoBehaviour>())
            {
                if (mb.isActiveAndEnabled) EngineLoop.Send(mb, "OnTriggerEnter", other);
            }
        }

        private static bool Overlap(Collider a, Collider b)
        {
            Vector3 pa = a.transform.position, pb = b.transform.position;
            Vector3 sa = Vector3.Scale(a.Size, a.transform.lossyScale), sb = Vector3.Scale(b.Size, b.transform.lossyScale);
            return Math.Abs(pa.x - pb.x) * 2f <= Math.Abs(sa.x) + Math.Abs(sb.x)
                && Math.Abs(pa.y - pb.y) * 2f <= Math.Abs(sa.y) + Math.Abs(sb.y)
                && Math.Abs(pa.z - pb.z) * 2f <= Math.Abs(sa.z) + Math.Abs(sb.z);
        }
    }
}
