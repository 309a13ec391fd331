using System;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

namespace SydaTia.Game
{
    public class MyServer : MonoBehaviour
    {
        Socket socket;
        byte[] buffer;

        void Awake()
        {
            Application.runInBackground = true;
        }
        // Use this for initialization
        void Start()
        {
            buffer = new byte[1024];
            StartServer();
        }

        public void StartServer()
        {
            if (socket != null)
            {
                return;
            }
            socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            socket.Bind(new IPEndPoint(IPAddress.Any, 23456));
            socket.Listen(10);
            socket.BeginAccept(ServerAccept, socket);
        }

        void ServerAccept(IAsyncResult ar)
        {
            socket = ar.AsyncState as Socket;
            Socket receiveSocket = socket.EndAccept(ar);
            receiveSocket.BeginReceive(buffer, 0, buffer.Length, SocketFlags.None, ServerRecive, receiveSocket);
            // The listener is re-armed from the accept's state, since ServerRecive may have set the
            // field to a connection by now.
            ((Socket)ar.AsyncState).BeginAccept(ServerAccept, ar.AsyncState);
        }

        void ServerRecive(IAsyncResult ar)
        {
            socket = ar.AsyncState as Socket;
            int lenght = socket.EndReceive(ar);
            // A zero-length read means the client closed the connection: there is nothing to parse.
            if (lenght == 0)
            {
                socket.Close();
                return;
            }
            string tmp = string.Empty;
            if (lenght > 0)
            {
                tmp = System.Text.Encoding.UTF8.GetString(buffer, 0, lenght);
            }

            short type = short.Parse(tmp.Substring(0, 4));
            string msg = tmp.Substring(4);

            //处理信息
            HandleMsg((ClientMsgType)type, msg);

            Debug.LogError("ID:" + type + "MSG"+msg);
            Debug.LogError("Send:" + tmp);
            socket.BeginReceive(buffer, 0, buffer.Length, SocketFlags.None, ServerRecive, socket);
        }

        private void SendMessageToClient(string msg)
        {
            byte[] bytes = System.Text.Encoding.Default.GetBytes(msg);
            socket.Send(bytes);
        }

        private void SendMessageToClient(ServerMsgType type, string msg)
        {
            SendMessageToClient(string.Format("{0}{1}", type, msg));
        }

        /// <summary>
        /// 网络信息处理入口
        /// </summary>
        /// <param name="type"></param>
        /// <param name="msg"></param>
        private void HandleMsg(ClientMsgType type, string msg)
        {
            switch (type)
            {
                case ClientMsgType.CS_Token:
                    int num = int.Parse(msg);
                    PlayerInfoMgr.AddTokens(num);
                    SendMessageToClient(ServerMsgType.SC_Data, Ixberex.DataClassHandler<GameData>.data.GetTokens().ToString());
                    break;
            }
        }
    }
}
