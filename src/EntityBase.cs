using System.Collections.Generic;

namespace SydaTia.Game
{
    /// <summary>
    /// A game entity ticked by EntityMgr: it carries the id EntityMgr gives it and the parts
    /// (BaseComponent) that make it up, ticks them and tears them down on Dispose.
    /// </summary>
    public class EntityBase
    {
        private int m_EntityID;
        protected List<BaseComponent> m_Components = new List<BaseComponent>();

        public int EntityID
        {
            get { return m_EntityID; }
            set { m_EntityID = value; }
        }

        /// <summary>
        /// The part is bound to this owner and started at once.
        /// </summary>
        public void AddComponent(BaseComponent component)
        {
            m_Components.Add(component);
            component.InitComponent(this);
            component.Start();
        }

        public virtual void Tick(float deltaTime)
        {
            for (int i = 0; i < m_Components.Count; i++)
            {
                m_Components[i].Tick(deltaTime);
            }
        }

        /// <summary>
        /// Called by EntityMgr.UnRegisterEntity; every part gets OnDestory and the list is emptied.
        /// </summary>
        public virtual void Dispose()
        {
            for (int i = 0; i < m_Components.Count; i++)
            {
                m_Components[i].OnDestory();
            }
            m_Components.Clear();
        }
    }
}
