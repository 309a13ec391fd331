/*
 * Base for pop-up pages hosted by CommonPopPanel. Init stores the host panel and shared loader for
 * subclasses, Show receives the panel's open arguments, and BtnClick is what the host's close
 * button triggers.
 */
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class BasePop: MonoBehaviour
    {
        protected CommonPopPanel m_Panel;
        protected ResLoader m_Loader;

        public virtual void Init(CommonPopPanel panel,ResLoader loader)
        {
            m_Panel = panel;
            m_Loader = loader;
        }

        public virtual void Show(params object[] args)
        {
            if (args == null || args.Length <= 0)
            {
                return;
            }
        }
        public virtual void BtnClick()
        {

        }
    }
}
