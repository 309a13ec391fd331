/*
 * A component that holds a resource loader and a model GameObject and exposes the model and its
 * transform; OnDestory only drops both references.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class EntityModel : BaseComponent
    {
        protected ResLoader m_Loader;
        protected GameObject m_ObjModel;

        public EntityModel(ResLoader loader)
        {
            m_Loader = loader;
        }

        public Transform TrsModel
        {
            // Gives null while no model object is set, instead of throwing.
            get { return m_ObjModel == null ? null : m_ObjModel.transform; }
        }

        public GameObject ObjModel
        {
            get { return m_ObjModel; }
        }

        public override void OnDestory()
        {
            m_Loader = null;
            m_ObjModel = null;
        }
    }
}
