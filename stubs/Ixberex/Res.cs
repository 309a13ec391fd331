// Stand-in for the app framework (Ixberex): ResLoader, ResHolder, SpritesHandler and the GameObject pools.
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Ixberex
{
    /// <summary>Loads prefabs from Resources by the name given; sprites are blank placeholders.</summary>
    public class ResLoader
    {
        public static ResLoader Allocate(string name = null, object strategy = null)
        {
            return new ResLoader();
        }

        public Object LoadSync(string assetName)
        {
            GameObject obj = Resources.Load<GameObject>(assetName);
            if (obj == null)
            {
                Log.w("[ResLoader] not found: " + assetName);
            }
            return obj;
        }

        /// <summary>Loads what was queued; nothing is queued here.</summary>
        public void LoadSync()
        {
        }

        public Sprite FindSprite(string atlasName, string spriteName)
        {
            return GameExtensions.BlankSprite(spriteName);
        }
    }

    public class ResHolder : TSingleton<ResHolder>
    {
        public ResLoader loader = ResLoader.Allocate("ResHolder");
    }

    public class SpritesHandler
    {
    }

    /// <summary>Marks a pool of UI objects: recycled objects stay under their parent, hidden.</summary>
    public class UIPoolStrategy : TSingleton<UIPoolStrategy>
    {
    }

    /// <summary>
    /// Clones of one prefab: Allocate reuses a recycled clone (activated) or makes a new one;
    /// Recycle deactivates it for reuse, or destroys it once maxCount are kept (-1: no limit).
    /// </summary>
    public class GameObjectPool
    {
        private readonly GameObject m_Prefab;
        private readonly int m_MaxCount;
        private readonly UIPoolStrategy m_Strategy;
        private readonly Transform m_Root;
        private readonly Stack<GameObject> m_Cache = new Stack<GameObject>();

        public GameObjectPool(GameObject prefab, int maxCount, UIPoolStrategy strategy, Transform root)
        {
            m_Prefab = prefab;
            m_MaxCount = maxCount;
            m_Strategy = strategy;
            m_Root = root;
        }

        internal GameObject prefab
        {
            get { return m_Prefab; }
        }

        public GameObject Allocate()
        {
            GameObject go = null;
            while (go == null && m_Cache.Count > 0)
            {
                go = m_Cache.Pop();
            }
            if (go == null)
            {
                Transform parent = m_Strategy != null ? m_Prefab.transform.parent : m_Root;
                go = Object.Instantiate(m_Prefab, parent);
                go.name = m_Prefab.name;
            }
            go.SetActive(true);
            GameObjectPoolMgr.S.Track(go, this);
            return go;
        }

        public void Recycle(GameObject go)
        {
            if (go == null)
            {
                return;
            }
            if (m_MaxCount >= 0 && m_Cache.Count >= m_MaxCount)
            {
                Object.Destroy(go);
                return;
            }
            go.SetActive(false);
            if (m_Strategy == null)
            {
                go.transform.SetParent(m_Root, false);
            }
            m_Cache.Push(go);
        }
    }

    public class GameObjectPoolMgr : TMonoSingleton<GameObjectPoolMgr>
    {
        private readonly Dictionary<string, GameObjectPool> m_Pools = new Dictionary<string, GameObjectPool>();
        private readonly Dictionary<GameObject, GameObjectPool> m_Allocated = new Dictionary<GameObject, GameObjectPool>();

        /// <summary>Registering a name again keeps the pool unless the prefab differs.</summary>
        public void AddPool(string poolName, GameObject prefab, int maxCount, int initCount)
        {
            CreatePool(poolName, prefab, maxCount, initCount, null);
        }

        public GameObjectPool CreatePool(string poolName, GameObject prefab, int maxCount, int initCount, UIPoolStrategy strategy)
        {
            if (prefab == null)
            {
                Log.w("[GameObjectPoolMgr] no prefab for pool " + poolName);
                return null;
            }
            GameObjectPool pool;
            if (m_Pools.TryGetValue(poolName, out pool) && pool.prefab == prefab)
            {
                return pool;
            }
            pool = new GameObjectPool(prefab, maxCount, strategy, transform);
            m_Pools[poolName] = pool;
            return pool;
        }

        public GameObject Allocate(string poolName)
        {
            GameObjectPool pool;
            if (!m_Pools.TryGetValue(poolName, out pool))
            {
                Log.w("[GameObjectPoolMgr] no pool " + poolName);
                return null;
            }
            return pool.Allocate();
        }

        /// <summary>An object no pool made is destroyed.</summary>
        public void Recycle(GameObject go)
        {
            if (go == null)
            {
                return;
            }
            GameObjectPool pool;
            if (m_Allocated.TryGetValue(go, out pool))
            {
                pool.Recycle(go);
            }
            else
            {
                Object.Destroy(go);
            }
        }

        internal void Track(GameObject go, GameObjectPool pool)
        {
            m_Allocated[go] = pool;
        }
    }
}
