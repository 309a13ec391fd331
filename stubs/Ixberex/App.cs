// Stand-in for the app framework (Ixberex): modules, the app loop, config, the start process and the back key.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>A component added to the app root (GameMgr.AddCom); its Awake calls OnComAwake.</summary>
    public class AbstractModule : MonoBehaviour
    {
        private void Awake()
        {
            OnComAwake();
        }

        protected virtual void OnComAwake()
        {
        }
    }

    /// <summary>
    /// The per-frame hook for plain classes (onUpdate), and the source of the application pause and
    /// focus events (EngineEventID).
    /// </summary>
    public class AppLoopMgr : TMonoSingleton<AppLoopMgr>
    {
        public Action onUpdate;

        private void Update()
        {
            if (onUpdate != null)
            {
                onUpdate();
            }
        }

        private void OnApplicationPause(bool paused)
        {
            EventSystem.S.Send(EngineEventID.OnApplicationPauseChange, paused);
        }

        private void OnApplicationFocus(bool focus)
        {
            EventSystem.S.Send(EngineEventID.OnApplicationFocusChange, focus);
        }
    }

    public class AppConfig : TSingleton<AppConfig>
    {
        public bool dumpToFile = false;

        public void InitAppConfig()
        {
        }
    }

    public class ResMgr : TMonoSingleton<ResMgr>
    {
        public void InitResMgr()
        {
        }
    }

    /// <summary>The back key (Escape) goes to the open panels from the top down.</summary>
    public class InputModule : AbstractModule
    {
        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                UIMgr.S.OnBackKeyDown();
            }
        }
    }

    /// <summary>One step of a start process: OnBegin once, then OnExecute each frame until isFinish.</summary>
    public class ExecuteNode
    {
        public bool isFinish;

        public virtual void OnBegin()
        {
        }

        public virtual void OnExecute()
        {
        }
    }

    /// <summary>
    /// Runs the nodes given by InitExechuteContainer in order, polling through AppLoopMgr.onUpdate,
    /// and calls onFinish when all are done.
    /// </summary>
    public abstract class AbstractStartProcess
    {
        private readonly List<ExecuteNode> m_Nodes = new List<ExecuteNode>();
        private int m_Index = -1;
        private Action m_OnFinish;

        protected abstract void InitExechuteContainer();

        protected void Append(ExecuteNode node)
        {
            m_Nodes.Add(node);
        }

        public void StartProcess(Action onFinish)
        {
            m_OnFinish = onFinish;
            InitExechuteContainer();
            AppLoopMgr.S.onUpdate += OnUpdate;
            MoveNext();
        }

        private void MoveNext()
        {
            while (true)
            {
                m_Index++;
                if (m_Index >= m_Nodes.Count)
                {
                    AppLoopMgr.S.onUpdate -= OnUpdate;
                    if (m_OnFinish != null)
                    {
                        m_OnFinish();
                    }
                    return;
                }
                m_Nodes[m_Index].OnBegin();
                if (!m_Nodes[m_Index].isFinish)
                {
                    return;
                }
            }
        }

        private void OnUpdate()
        {
            ExecuteNode node = m_Nodes[m_Index];
            node.OnExecute();
            if (node.isFinish)
            {
                MoveNext();
            }
        }
    }
}
