namespace SydaTia.Game
{
    /// <summary>
    /// A game entity ticked by EntityMgr, which gives it its id and disposes it on unregister.
    /// </summary>
    public class EntityBase
    {
        private int m_EntityID;

        public int EntityID
        {
            get { return m_EntityID; }
            set { m_EntityID = value; }
        }

        public virtual void Tick(float deltaTime)
        {
        }

        public virtual void Dispose()
        {
        }
    }
}
