/*
 * Unity component that listens on the loopback address, port 23456, once the scene starts, and
 * accepts connections asynchronously. Each connection keeps its own 1024-byte buffer and receive
 * chain. Each received chunk is read as UTF-8 text whose first four characters are a message type
 * number and whose remainder is the payload. HandleMsg acts on the type and answers the same
 * socket with text.
 */
using System;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

namespace SydaTia.Game
{
    public class MyServer : MonoBehaviour
    {
        Socket socket;

        void Awake()
        {
            // Keeps the game updating while its window is not focused.
            Application.runInBackground = true;
        }
        // Use this for initialization
        void Start()
        {
            StartServer();
        }

        public void StartServer()
        {
            // A second call does nothing.
            if (socket != null)
            {
                return;
            }
            socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            // Only processes on the same machine can connect.
            socket.Bind(new IPEndPoint(IPAddress.Loopback, 23456));
            socket.Listen(10);
            socket.BeginAccept(ServerAccept, socket);
        }

        void ServerAccept(IAsyncResult ar)
        {
            socket = ar.AsyncState as Socket;
            Socket receiveSocket = socket.EndAccept(ar);
            // Each connection reads into a buffer of its own.
            byte[] buffer = new byte[1024];
            receiveSocket.BeginReceive(buffer, 0, buffer.Length, SocketFlags.None, r => ServerRecive(r, buffer), receiveSocket);
            // Accepting again after each connection lets more clients connect.
            socket.BeginAccept(ServerAccept, socket);
        }

        void ServerRecive(IAsyncResult ar, byte[] buffer)
        {
            Socket receiveSocket = ar.AsyncState as Socket;
            // A reset connection or a message without a four-digit number and a count closes the connection.
            try
            {
                int lenght = receiveSocket.EndReceive(ar);
                // A zero-length read means the client closed the connection: there is nothing to parse.
                if (lenght == 0)
                {
                    receiveSocket.Close();
                    return;
                }
                // Each receive is taken as exactly one whole message.
                string tmp = string.Empty;
                if (lenght > 0)
                {
                    tmp = System.Text.Encoding.UTF8.GetString(buffer, 0, lenght);
                }

                // For example, "00035" gives type 3 and message "5"; fewer than four characters or
                // a non-number throws and closes the connection.
                short type = short.Parse(tmp.Substring(0, 4));
                string msg = tmp.Substring(4);

                //处理信息
                lock (this)
                {
                    HandleMsg(receiveSocket, (ClientMsgType)type, msg);
                }

                Debug.LogError("ID:" + type + "MSG"+msg);
                Debug.LogError("Send:" + tmp);
                // Waits for the next message with the same buffer.
                receiveSocket.BeginReceive(buffer, 0, buffer.Length, SocketFlags.None, r => ServerRecive(r, buffer), receiveSocket);
            }
            catch (Exception)
            {
                receiveSocket.Close();
            }
        }

        private void SendMessageToClient(Socket receiveSocket, string msg)
        {
            byte[] bytes = System.Text.Encoding.Default.GetBytes(msg);
            receiveSocket.Send(bytes);
        }

        private void SendMessageToClient(Socket receiveSocket, ServerMsgType type, string msg)
        {
            // Formatting an enum with {0} gives its name, not its number, so the reply starts with
            // text such as SC_Data.
            SendMessageToClient(receiveSocket, string.Format("{0}{1}", type, msg));
        }

        /// <summary>
        /// 网络信息处理入口
        /// </summary>
        /// <param name="receiveSocket">the connection that sent it, which gets the answer</param>
        /// <param name="type"></param>
        /// <param name="msg"></param>
        private void HandleMsg(Socket receiveSocket, ClientMsgType type, string msg)
        {
            // Any other type gets no reply.
            switch (type)
            {
                case ClientMsgType.CS_Token:
                    // A non-numeric payload throws here, and ServerRecive then closes the
                    // connection.
                    int num = int.Parse(msg);
                    PlayerInfoMgr.AddTokens(num);
                    // Replies with the token total after the addition.
                    SendMessageToClient(receiveSocket, ServerMsgType.SC_Data, Ixberex.DataClassHandler<GameData>.data.GetTokens().ToString());
                    break;
            }
        }
    }
}
