// Stand-in for the app framework (Ixberex): guide steps and triggers, created by class name.
using System;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Ixberex
{
    /// <summary>Finds the UI node a guide step works on.</summary>
    public interface IUINodeFinder
    {
        Transform FindNode(bool search);
    }

    /// <summary>Finds a node by its path below the UI root, e.g. "MainGamePanel/m_BtnMoney".</summary>
    public class UINodeFinder : IUINodeFinder
    {
        private readonly string m_Path;

        public UINodeFinder(string path)
        {
            m_Path = path;
        }

        public Transform FindNode(bool search)
        {
            return UIMgr.S.uiRoot.transform.Find(m_Path);
        }
    }

    /// <summary>A trigger reports (ready, itself) to its listener after Start until Stop.</summary>
    public interface ITrigger
    {
        bool isReady { get; }

        void SetParam(object[] param);

        void Start(Action<bool, ITrigger> l);

        void Stop();
    }

    /// <summary>A guide step: SetParam, then Start (OnStart); FinishStep ends it (OnFinish(false)).</summary>
    public abstract class AbstractGuideCommand
    {
        private Action<AbstractGuideCommand> m_OnFinish;
        private bool m_Running;

        public bool isRunning
        {
            get { return m_Running; }
        }

        public abstract void SetParam(object[] param);

        public void Start(Action<AbstractGuideCommand> onFinish = null)
        {
            m_OnFinish = onFinish;
            m_Running = true;
            OnStart();
        }

        /// <summary>Ends the step; forceClean is true when it is cleaned up without finishing.</summary>
        public void Finish(bool forceClean)
        {
            if (!m_Running)
            {
                return;
            }
            m_Running = false;
            OnFinish(forceClean);
            Action<AbstractGuideCommand> callback = m_OnFinish;
            m_OnFinish = null;
            if (callback != null && !forceClean)
            {
                callback(this);
            }
        }

        protected void FinishStep()
        {
            Finish(false);
        }

        protected abstract void OnStart();

        protected abstract void OnFinish(bool forceClean);
    }

    /// <summary>
    /// Makes guide commands and triggers by class name (looked up over the loaded assemblies) with
    /// their parameters, as the guide tables would, and runs them.
    /// </summary>
    public class GuideModule : AbstractModule
    {
        public static GuideModule S
        {
            get { return Object.FindObjectOfType<GuideModule>(); }
        }

        public AbstractGuideCommand RunCommand(string className, object[] param, Action<AbstractGuideCommand> onFinish = null)
        {
            AbstractGuideCommand command = Create(className) as AbstractGuideCommand;
            if (command == null)
            {
                Log.w("[GuideModule] no guide command " + className);
                return null;
            }
            command.SetParam(param);
            command.Start(onFinish);
            return command;
        }

        public ITrigger StartTrigger(string className, object[] param, Action<bool, ITrigger> listener)
        {
            ITrigger trigger = Create(className) as ITrigger;
            if (trigger == null)
            {
                Log.w("[GuideModule] no guide trigger " + className);
                return null;
            }
            trigger.SetParam(param);
            trigger.Start(listener);
            return trigger;
        }

        private static object Create(string className)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                foreach (Type type in types)
                {
                    if (type == null || type.IsAbstract || (type.Name != className && type.FullName != className))
                    {
                        continue;
                    }
                    if (typeof(AbstractGuideCommand).IsAssignableFrom(type) || typeof(ITrigger).IsAssignableFrom(type))
                    {
                        return Activator.CreateInstance(type);
                    }
                }
            }
            return null;
        }
    }
}
