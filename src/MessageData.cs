/*
 * Routes server messages by number to registered callbacks. MessageData maps each message number
 * to one MessageTypeMethod, created on the first RegisterHandler for that number with T as its
 * message type; later registrations only add callbacks. A MessageTypeMethod looks up a public
 * Deserialize(byte[]) on that type by reflection to turn raw bytes into an object. Its ExecSuccess
 * and ExecError pass an object to every stored success or error delegate. Once-only callbacks stay
 * registered until UnRegisterAllOnce is called.
 */
using System;

using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using DG.Tweening;
using Ixberex;

namespace SydaTia.Game
{
    public class MessageTypeMethod
    {
        private Type msgType;
        private List<CallBackInfo> callbackInfos = new List<CallBackInfo>();
        /// <summary>
        /// Null when the message type has no public Deserialize taking a byte array, in which case
        /// Deserialize returns null.
        /// </summary>
        private MethodInfo deserialize;

        #region Methods

        public MessageTypeMethod(Type msgType, Delegate callback, Delegate errCallBack = null, bool isOnce = false)
        {
            this.msgType = msgType;
            var tmp = new CallBackInfo();
            tmp.successDel = callback;
            tmp.errorDel = errCallBack;
            tmp.Is_Once = isOnce;
            callbackInfos.Add(tmp);

            MethodInfo mi = msgType.GetMethod("Deserialize", new Type[] { typeof(byte[]) });

            if (mi != null)
            {
                deserialize = mi;
            }
        }


        public void AddCallBack(Delegate callback, Delegate errCallBack = null, bool isOnce = false)
        {
            var tmp = new CallBackInfo();
            tmp.successDel = callback;
            tmp.errorDel = errCallBack;
            tmp.Is_Once = isOnce;
            // Dropping an existing entry for the same delegate first means registering the same
            // handler twice replaces it instead of calling it twice.
            RemoveCallBack(callback != null ? callback : errCallBack);
            callbackInfos.Add(tmp);
        }

        /// <summary>
        /// 删除每个消息监听器
        /// </summary>
        /// <param name="callback"></param>
        public void RemoveCallBack(Delegate callback)
        {
            // Removes only the first entry whose success or error delegate equals the given one; a
            // null argument removes nothing.
            if (callback != null)
            {
                for (int i = 0; i < callbackInfos.Count; i++)
                {
                    if (callbackInfos[i].successDel == callback)
                    {
                        callbackInfos.Remove(callbackInfos[i]);
                        break;
                    }
                    else if (callbackInfos[i].errorDel != null && callbackInfos[i].errorDel == callback)
                    {
                        callbackInfos.Remove(callbackInfos[i]);
                        break;

                    }
                }
            }

        }

        public void RemoveAllOnce()
        {
            CallBackInfo tmp;
            for (int i = 0; i < callbackInfos.Count; i++)
            {
                tmp = callbackInfos[i];
                if (tmp.Is_Once)
                {
                    callbackInfos.RemoveAt(i);
                    // Stepping back keeps the index on the element that slid into the removed
                    // slot.
                    i--;
                }
            }
        }

        public object Deserialize(byte[] data)
        {
            if (deserialize != null)
            {
                return deserialize.Invoke(msgType, new object[] { data });
            }
            else
            {
                return null;
            }

        }



        public void ExecSuccess(object obj = null)
        {
            CallBackInfo tmp;
            // A copy, so that a handler unregistering itself does not make the next one be skipped.
            CallBackInfo[] infos = callbackInfos.ToArray();
            for (int i = 0; i < infos.Length; i++)
            {
                tmp = infos[i];
                if (tmp.successDel != null)
                {
                    tmp.ExecSuccess(obj);
                }
            }
        }

        public void ExecError(object obj = null)
        {
            CallBackInfo tmp;
            CallBackInfo[] infos = callbackInfos.ToArray();
            for (int i = 0; i < infos.Length; i++)
            {
                tmp = infos[i];
                if (tmp.errorDel != null)
                {
                    tmp.ExecError(obj);
                }
            }
        }
        #endregion
    }

    internal class CallBackInfo
    {
        public Delegate successDel;
        public Delegate errorDel;
        /// <summary>
        /// The flag only marks the entry; nothing here removes it after it runs.
        /// </summary>
        public bool Is_Once;

        public void ExecSuccess(object obj = null)
        {
            if (this.successDel != null)
            {
                // Called by reflection with a single argument, so the delegate's method must take
                // exactly one parameter that obj can be passed as. A failing handler's exception
                // arrives wrapped in a TargetInvocationException and stops the remaining handlers
                // in the calling loop.
                successDel.Method.Invoke(successDel.Target, new object[] { obj });
            }
        }

        public void ExecError(object obj = null)
        {
            if (this.errorDel != null)
            {
                errorDel.Method.Invoke(errorDel.Target, new object[] { obj });
            }
        }
    }

    /// <summary>
    /// 框架基类
    /// </summary>
    public class MessageData
    {
        #region Inner Methods
        internal Dictionary<int, MessageTypeMethod> serverMessages = new Dictionary<int, MessageTypeMethod>();
        #endregion

        #region MyRegion

        public void RegisterHandler<T>(int msgNo, GameMsgFunc<T> handle, GameMsgFunc<object> errHandle = null, bool isOnce = false)
        {
            int cmd = msgNo;

            // A message number keeps the type from its first registration; a later T for the same
            // number is not used for deserializing.
            if (serverMessages.ContainsKey(cmd))
            {
                serverMessages[cmd].AddCallBack(handle, errHandle, isOnce);
            }
            else
            {
                var tmp = new MessageTypeMethod(typeof(T), handle, errHandle, isOnce);
                serverMessages.Add(cmd, tmp);
            }

        }

        public void UnRegister<T>(int cmd, GameMsgFunc<T> handle)
        {
            // Unknown numbers return null from GetMsg, so unregistering them does nothing.
            MessageTypeMethod tmp = GetMsg(cmd);

            if (tmp != null)
            {
                tmp.RemoveCallBack(handle);
            }
        }

        public void UnRegisterAllOnce(int cmd)
        {
            MessageTypeMethod tmp = GetMsg(cmd);
            if (tmp != null)
            {
                tmp.RemoveAllOnce();
            }
        }

        /// <summary>
        /// Returns null rather than throwing for a number never registered.
        /// </summary>
        public MessageTypeMethod GetMsg(int msgNo)
        {
            if (serverMessages.ContainsKey(msgNo))
            {
                return serverMessages[msgNo];
            }
            else
            {
                return null;
            }
        }



        #endregion

    }
}
