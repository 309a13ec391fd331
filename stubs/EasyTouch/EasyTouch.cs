// Stand-in for EasyTouch (HedgehogTeam.EasyTouch): touch start/down/up events raised from the engine stand-in's pointer (mouse button 0).
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    /// <summary>What a touch event carries: the pointer's screen position.</summary>
    public class Gesture
    {
        public Vector2 position;
    }

    public class EasyTouch : MonoBehaviour
    {
        public delegate void TouchHandler(Gesture gesture);

        private static TouchHandler s_TouchStart;
        private static TouchHandler s_TouchDown;
        private static TouchHandler s_TouchUp;
        private static EasyTouch s_Instance;

        /// <summary>The frame the pointer goes down.</summary>
        public static event TouchHandler On_TouchStart
        {
            add { EnsureInstance(); s_TouchStart += value; }
            remove { s_TouchStart -= value; }
        }

        /// <summary>Every frame the pointer is held, the first one included.</summary>
        public static event TouchHandler On_TouchDown
        {
            add { EnsureInstance(); s_TouchDown += value; }
            remove { s_TouchDown -= value; }
        }

        /// <summary>The frame the pointer is released.</summary>
        public static event TouchHandler On_TouchUp
        {
            add { EnsureInstance(); s_TouchUp += value; }
            remove { s_TouchUp -= value; }
        }

        /// <summary>The hidden object whose Update reads the pointer, made at the first subscription.</summary>
        private static void EnsureInstance()
        {
            if (s_Instance == null)
            {
                GameObject go = new GameObject("[EasyTouch]");
                DontDestroyOnLoad(go);
                s_Instance = go.AddComponent<EasyTouch>();
            }
        }

        private void Update()
        {
            Vector3 mouse = Input.mousePosition;
            Gesture gesture = new Gesture();
            gesture.position = new Vector2(mouse.x, mouse.y);
            if (Input.GetMouseButtonDown(0) && s_TouchStart != null)
            {
                s_TouchStart(gesture);
            }
            if (Input.GetMouseButton(0) && s_TouchDown != null)
            {
                s_TouchDown(gesture);
            }
            if (Input.GetMouseButtonUp(0) && s_TouchUp != null)
            {
                s_TouchUp(gesture);
            }
        }
    }
}
