// Stand-in for Spine's Unity runtime (Spine.Unity): SkeletonGraphic, SkeletonAnimation and the SpineAnimation attribute; they draw nothing and advance their AnimationState each frame.
using System;
using UnityEngine;

namespace Spine.Unity
{
    /// <summary>Marks a string field as an animation name; no effect here.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SpineAnimationAttribute : Attribute
    {
        public SpineAnimationAttribute(string dataField = "")
        {
        }
    }

    /// <summary>Skeleton in the world; timeScale speeds its animations.</summary>
    public class SkeletonAnimation : MonoBehaviour
    {
        public float timeScale = 1f;
        private Spine.AnimationState m_State;

        public Spine.AnimationState AnimationState
        {
            get { return m_State ?? (m_State = new Spine.AnimationState()); }
        }

        /// <summary>A skeleton in the world draws through the MeshRenderer beside it (FishAnimBinder switches it).</summary>
        private void Awake()
        {
            if (GetComponent<MeshRenderer>() == null) gameObject.AddComponent<MeshRenderer>();
        }

        private void Update()
        {
            if (m_State != null) m_State.Update(Time.deltaTime * timeScale);
        }
    }

    /// <summary>Skeleton drawn in the UI.</summary>
    public class SkeletonGraphic : MonoBehaviour
    {
        private Spine.AnimationState m_State;
        private Material m_Material;

        public Spine.AnimationState AnimationState
        {
            get { return m_State ?? (m_State = new Spine.AnimationState()); }
        }

        public Material material
        {
            get { return m_Material ?? (m_Material = new Material(Shader.Find("Spine/SkeletonGraphic"))); }
        }

        private void Update()
        {
            if (m_State != null) m_State.Update(Time.deltaTime);
        }
    }
}
