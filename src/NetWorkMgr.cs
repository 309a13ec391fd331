/*
 * Singleton that owns one MyClient, created on first use, and reports its connection state. Init
 * starts the client's worker thread and then sets ToConnect, which that thread turns into a
 * connect attempt.
 */
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class NetWorkMgr : TSingleton<NetWorkMgr>
    {
        private bool m_Isinit = false;

        MyClient socket;
        private MyClient SocketClient
        {
            get
            {
                if (socket == null)
                {
                    socket = new MyClient();
                }

                return socket;
            }
        }

        public netState NetState
        {
            get
            {
                return SocketClient.socketClientState;
            }
        }

        public void Init(string ip, int port)
        {
            SocketClient.Init(ip, port);
            m_Isinit = true;
            SendConnect();
        }

        public void SendConnect()
        {
            // Only sets the state; the worker thread started by Init does the connect.
            SocketClient.socketClientState = netState.ToConnect;
        }

        public void SendMessage(string msg)
        {
            SocketClient.SendMessage(msg);
        }

        public void Tick(float dt)
        {
        }
    }
}
