using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// A UI object that stands at a world position. Setting followPosition places it there once;
    /// later moves (such as a score text rising) start from that point.
    /// </summary>
    public class WorldUIBindPos : MonoBehaviour
    {
        private Vector3 m_FollowPosition;

        public Vector3 followPosition
        {
            get { return m_FollowPosition; }
            set
            {
                m_FollowPosition = value;
                // The UI canvas sits at the world origin with one unit a pixel, so the world
                // point is the UI point.
                transform.position = m_FollowPosition;
            }
        }
    }
}
