/*
 * Base for entity components: InitComponent stores the owning EntityBase in m_Owner for
 * subclasses, and the Start, Tick, OnDestory and OnDrawGizmos hooks do nothing until overridden.
 */
namespace SydaTia.Game
{
    public class BaseComponent
    {
        protected EntityBase m_Owner;

        public BaseComponent()
        {
        }

        public virtual void InitComponent(EntityBase owner)
        {
            m_Owner = owner;
        }

        public virtual void Start()
        {
        }

        public virtual void Tick(float deltaTime)
        {
        }

        public virtual void OnDestory()
        {
        }

        public virtual void OnDrawGizmos()
        {
        }
    }
}
