/*
 * Keeps every registered entity in a list, gives each a sequential ID, and forwards each Tick to
 * all of them in registration order.
 */
using System.Collections.Generic;
using UnityEngine;
using Ixberex;


namespace SydaTia.Game
{
    public class EntityMgr : TSingleton<EntityMgr>
    {
        private List<EntityBase> _entities = new List<EntityBase>();
        private int _nCounter = 0;

        public void RegisterEntity(EntityBase entity)
        {
            // IDs start at 0, and an ID is not handed out again after its entity is unregistered.
            entity.EntityID = _nCounter++;
            _entities.Add(entity);
        }


        public void UnRegisterEntity(EntityBase entity)
        {
            _entities.Remove(entity);
            entity.Dispose();
        }

        public void Tick(float fDeltaTime)
        {
            // Count is read again on every step, so an entity added during a pass is ticked in
            // that same pass.
            for (int i = 0; i < _entities.Count; i++)
            {
                _entities[i].Tick(fDeltaTime);
            }
        }
    }
}
