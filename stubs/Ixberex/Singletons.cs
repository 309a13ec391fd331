// Stand-in for the app framework (Ixberex): TSingleton and TMonoSingleton.
using UnityEngine;

namespace Ixberex
{
    /// <summary>Plain-class singleton: S makes one with new T() and calls OnSingletonInit once.</summary>
    public class TSingleton<T> where T : class, new()
    {
        private static T s_Instance;

        public static T S
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new T();
                    TSingleton<T> single = s_Instance as TSingleton<T>;
                    if (single != null)
                    {
                        single.OnSingletonInit();
                    }
                }
                return s_Instance;
            }
        }

        public virtual void OnSingletonInit()
        {
        }
    }

    /// <summary>
    /// MonoBehaviour singleton: an instance already in the scene wins, else one is made on its own
    /// GameObject (kept across scenes). OnSingletonInit runs once per instance.
    /// </summary>
    public class TMonoSingleton<T> : MonoBehaviour where T : TMonoSingleton<T>
    {
        private static T s_Instance;

        public static T S
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = Object.FindObjectOfType<T>();
                    if (s_Instance == null)
                    {
                        GameObject go = new GameObject(typeof(T).Name);
                        Object.DontDestroyOnLoad(go);
                        s_Instance = go.AddComponent<T>();
                    }
                    s_Instance.OnSingletonInit();
                }
                return s_Instance;
            }
        }

        public static T Instance
        {
            get { return S; }
        }

        public virtual void OnSingletonInit()
        {
        }
    }
}
