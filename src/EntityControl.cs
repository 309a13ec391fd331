/*
 * Registers item-display prefabs and a table prefab in the shared object pool, then hands out
 * pooled instances by key and logs an error when a key yields nothing. CreatWinTable takes one
 * "SingleTable" instance and passes it the remembered parent transform. If the instance has no
 * SingleTable component, it goes straight back to the pool. InitEntityControl must run first;
 * GameplayMgr.InitGamePool calls it.
 */
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class EntityControl : TMonoSingleton<EntityControl>
    {
        [SerializeField] private Transform m_EffectRoot;
        private ResLoader m_ResLoader;
        /// <summary>
        /// Set by the one-argument CreatWinTable, so later parameterless calls reuse the same
        /// parent. It stays null until that overload runs.
        /// </summary>
        private Transform m_TrsSingleTableParent;

        public EntityControl()
        {
        }

        public void InitEntityControl(ResLoader loader)
        {
            Log.i("InitEntityControl.");
            m_ResLoader = loader;
            Init();
        }

        /// <summary>
        /// Keys match the resource names. The banner, big ad and table pools get sizes 5 and 3;
        /// every other item gets 2 and 1.
        /// </summary>
        private void Init()
        {
            GameObject obj = null;
            obj = m_ResLoader.LoadSync("ItemBannerBig") as GameObject;
            GameObjectPoolMgr.S.AddPool("ItemBannerBig", obj, 5, 3);
            obj = m_ResLoader.LoadSync("ItemBannerSmall") as GameObject;
            GameObjectPoolMgr.S.AddPool("ItemBannerSmall", obj, 5, 3);
            obj = m_ResLoader.LoadSync("ItemFreeToken") as GameObject;
            GameObjectPoolMgr.S.AddPool("ItemFreeToken", obj, 2, 1);
            obj = m_ResLoader.LoadSync("ItemLotteryTicket") as GameObject;
            GameObjectPoolMgr.S.AddPool("ItemLotteryTicket", obj, 2, 1);
            obj = m_ResLoader.LoadSync("ItemTicketOne") as GameObject;
            GameObjectPoolMgr.S.AddPool("ItemTicketOne", obj, 2, 1);
            obj = m_ResLoader.LoadSync("ItemTicketTwo") as GameObject;
            GameObjectPoolMgr.S.AddPool("ItemTicketTwo", obj, 2, 1);
            obj = m_ResLoader.LoadSync("ItemEveryDay") as GameObject;
            GameObjectPoolMgr.S.AddPool("ItemEveryDay", obj, 2, 1);
            obj = m_ResLoader.LoadSync("ItemSpread") as GameObject;
            GameObjectPoolMgr.S.AddPool("ItemSpread", obj, 2, 1);
            obj = m_ResLoader.LoadSync("ItemGrandTotal") as GameObject;
            GameObjectPoolMgr.S.AddPool("ItemGrandTotal", obj, 2, 1);
            obj = m_ResLoader.LoadSync("ItemLuckySpin") as GameObject;
            GameObjectPoolMgr.S.AddPool("ItemLuckySpin", obj, 2, 1);
            obj = m_ResLoader.LoadSync("ItemAdShowCD") as GameObject;
            GameObjectPoolMgr.S.AddPool("ItemAdShowCD", obj, 2, 1);
            obj = m_ResLoader.LoadSync("ItemCommon") as GameObject;
            GameObjectPoolMgr.S.AddPool("ItemCommon", obj, 2, 1);
            obj = m_ResLoader.LoadSync("ItemAdBig") as GameObject;
            GameObjectPoolMgr.S.AddPool("ItemAdBig", obj, 5, 3);
            obj = m_ResLoader.LoadSync("ItemFlopCard") as GameObject;
            GameObjectPoolMgr.S.AddPool("ItemFlopCard", obj, 2, 1);
            obj = m_ResLoader.LoadSync("SingleTable") as GameObject;
            GameObjectPoolMgr.S.AddPool("SingleTable", obj, 5, 3);
        }

        /// <summary>
        /// Returns null instead of throwing when the pool has nothing for the key, so each caller
        /// has to handle null.
        /// </summary>
        public GameObject GetObjByName(string name)
        {
            GameObject obj = GameObjectPoolMgr.S.Allocate(name);
            if (obj == null)
            {
                Log.e("obj==null   name = " + name);
            }

            return obj;
        }

        public void CreatWinTable(Transform trsParent)
        {
            m_TrsSingleTableParent = trsParent;
            CreatWinTable();
        }

        /// <summary>
        /// An instance without a SingleTable component is returned to the pool right away, so it is
        /// never left active outside it.
        /// </summary>
        public void CreatWinTable()
        {
            GameObject obj = TMonoSingleton<EntityControl>.S.GetObjByName("SingleTable");
            SingleTable singleTable = obj.GetComponent<SingleTable>();
            if (singleTable == null)
            {
                Recycle(obj);
            }
            else
            {
                singleTable.SetPro(m_TrsSingleTableParent);
            }
        }

        public void Recycle(GameObject obj)
        {
            GameObjectPoolMgr.S.Recycle(obj);
        }
    }
}
