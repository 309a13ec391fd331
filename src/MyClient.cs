/*
 * Runs a TCP client on a background thread that is steered by the shared socketClientState value:
 * ToConnect starts an asynchronous connect, OnConnect sets Connected or None, Connected polls the
 * socket, and ToDisconnect closes everything and parks in DisConnected. Received bytes are
 * gathered in memStream and cut into packets, each with two little-endian Int16 header fields
 * (total length including the header, then a command id) followed by the body. Bytes that do not
 * yet make a whole packet stay in memStream for the next read. Outgoing strings are written as
 * plain ASCII bytes with no header.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Text;
using UnityEngine;


namespace SydaTia.Game
{
    public class MyClient
    {

        private TcpClient client;
        private NetworkStream outStream;
        /// <summary>
        /// Holds received bytes not yet taken as whole packets; reader reads from it, and
        /// OnRegister must create both before any data arrives.
        /// </summary>
        private MemoryStream memStream;
        private BinaryReader br;
        private BinaryReader reader;
        private Thread thread;
        private string _ip;
        private int _port;

        /// <summary>
        /// Shared by every instance, and Close sets it back to false.
        /// </summary>
        public static bool loggedIn = false;

        /// <summary>
        /// Cap on one socket read and the size of byteBuffer.
        /// </summary>
        private const int MAX_READ = 10240;

        /// <summary>
        /// Written by the worker thread, the connect callback and outside callers such as
        /// NetWorkMgr, and read by the loop in Start on every pass.
        /// </summary>
        public netState socketClientState;

        byte[] byteBuffer = new byte[MAX_READ];

        /// <summary>
        /// -1 means no header is pending; any other value means a header was read and its body is
        /// still awaited, with its length in _len.
        /// </summary>
        int _cmdId = -1;
        /// <summary>
        /// Includes the 4 header bytes, so the body is _len - 4 bytes long.
        /// </summary>
        int _len;

        public MyClient()
        {

        }

        /// <summary>
        /// Calling this again replaces the stream and reader but keeps the thread that is already
        /// running.
        /// </summary>
        public void Init(string ip, int port)
        {
            _ip = ip;
            _port = port;
            OnRegister();
            if (thread == null)
            {
                // The loop never ends, so the thread must not keep the process alive.
                thread = new Thread(Start) { IsBackground = true };
                thread.Start();
            }
        }

        /// <summary>
        /// States with no branch here, such as Connecting and DisConnected, do nothing until
        /// another thread changes the state.
        /// </summary>
        void Start()
        {
            while (true)
            {
                if (socketClientState == netState.None)
                {
                    continue;
                }

                else if (socketClientState == netState.ToConnect)
                {
                    // ConnectServer sets Connecting before it returns (or None if starting fails),
                    // so the next pass does not start a second connect.
                    SendConnect();
                    Thread.Sleep(50);
                }

                else if (socketClientState == netState.Connected)
                {
                    ReadMessage();
                }

                else if (socketClientState == netState.ToDisconnect)
                {
                    // Reconnecting after this needs Init again, because OnRemove closes the stream
                    // and reader that OnRegister creates.
                    OnRemove();
                    socketClientState = netState.DisConnected;
                    Thread.Sleep(50);
                }
            }
        }

        public void OnRegister()
        {
            memStream = new MemoryStream();
            reader = new BinaryReader(memStream);
        }

        /// <summary>
        /// 删除
        /// </summary>
        public void OnRemove()
        {
            this.Close();
            reader.Close();
            memStream.Close();
        }

        /// <summary>
        /// Each attempt uses a fresh TcpClient with 1000 ms send and receive timeouts; NoDelay
        /// makes small writes go out at once instead of being batched.
        /// </summary>
        void ConnectServer(string host, int port)
        {
            client = null;
            client = new TcpClient();
            client.SendTimeout = 1000;
            client.ReceiveTimeout = 1000;
            client.NoDelay = true;
            // Until OnConnect, the thread waits for this connect instead of starting another.
            socketClientState = netState.Connecting;
            try
            {
                // Returns at once; OnConnect runs later on a pool thread and gets this exact
                // client as its state.
                client.BeginConnect(host, port, OnConnect, client);
            }
            catch (Exception e)
            {
                Close();
                socketClientState = netState.None;
            }
        }

        /// <summary>
        /// An EndConnect error is only logged; the Connected flag alone decides the next state.
        /// </summary>
        void OnConnect(IAsyncResult asr)
        {
            TcpClient connecting = asr.AsyncState as TcpClient;
            try
            {
                connecting.EndConnect(asr);
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
            }
            if (connecting.Connected)
                socketClientState = netState.Connected;
            else
            {
                socketClientState = netState.None;
            }
        }

        /// <summary>
        /// 写数据包
        /// </summary>
        void WriteMessage(byte[] message)
        {
            MemoryStream ms = null;
            using (ms = new System.IO.MemoryStream())
            {
                ms.Position = 0;
                BinaryWriter writer = new BinaryWriter(ms);
                // BinaryWriter.Write(byte[]) writes the bytes without a length prefix, so the
                // payload equals message; if not connected it is dropped.
                writer.Write(message);
                writer.Flush();
                if (client != null && client.Connected)
                {
                    NetworkStream stream = client.GetStream();
                    byte[] payload = ms.ToArray();
                    stream.Write(payload, 0, payload.Length);
                }
            }
        }

        /// <summary>
        /// 接收数据包
        /// </summary>
        void ReadMessage()
        {
            // Read is only called when bytes are waiting, so the loop does not sit blocked in it.
            if (!client.GetStream().DataAvailable)
            {
                return;
            }
            int len = 0;
            try
            {
                // This is the same lock object that SendMessage takes.
                lock (client.GetStream())
                {
                    // One read can hold part of a packet or several packets, up to 10240 bytes.
                    len = client.GetStream().Read(byteBuffer, 0, MAX_READ);
                }
                string a =System.Text.Encoding.Default.GetString(byteBuffer);
                UnityEngine.Debug.LogError("ReadMessage:"+a);
                OnReceive(byteBuffer, len);
                // Zeroes only the bytes this read filled.
                Array.Clear(byteBuffer, 0, len);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                // The loop closes the connection on its next pass.
                socketClientState = netState.ToDisconnect;
            }

        }

        void PrintBytes()
        {
            string returnStr = string.Empty;
            for (int i = 0; i < byteBuffer.Length; i++)
            {
                returnStr += byteBuffer[i].ToString("X2");
            }
        }

        /// <summary>
        /// 向链接写入数据
        /// </summary>
        void OnWrite(IAsyncResult r)
        {
            try
            {
                outStream.EndWrite(r);
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
            }

        }

        /// <summary>
        /// 接收从服务器发来的数据包
        /// </summary>
        void OnReceive(byte[] bytes, int length)
        {
            // Appends after any leftover bytes, then rewinds so parsing starts at the oldest byte.
            memStream.Write(bytes, 0, length);
            memStream.Position = 0;
            long remaining = this.RemainingBytes();
            bool next = remaining >= 4;
            // Enters when a whole header is there, or when an earlier header is pending and its
            // body is complete. Example: 2 leftover bytes plus 8 new ones give 10; the header says
            // length 10, command 3; the 6-byte body is read and 0 bytes remain, so the loop ends.
            while (next || ((_cmdId >= 0) && (remaining >= (_len - 4))))
            {
                next = ReadAPack();
                remaining = this.RemainingBytes();
                if (next == false)
                {
                    break;
                }
            }

            // Moves the unread bytes to the start of the stream and leaves Position at the end, so
            // the next Write appends after them.
            byte[] leftover = reader.ReadBytes((int)this.RemainingBytes());
            memStream.SetLength(0);
            memStream.Position = 0;
            memStream.Write(leftover, 0, leftover.Length);
        }

        /// <summary>
        /// 分包处理:读一个包
        /// </summary>
        bool ReadAPack()
        {
            // A header whose body has not fully arrived stays in _len and _cmdId across calls, so
            // it is not read twice.
            if (_cmdId < 0)
            {
                _len = reader.ReadInt16();
                _cmdId = reader.ReadInt16();
            }
            //接收包体，解析包数据
            byte[] buffer;
            long remain = this.RemainingBytes();
            // For example, _len 20 needs 16 body bytes.
            if (remain >= (_len - 4))//收到足够的数据
            {
                buffer = reader.ReadBytes(_len - 4);//包体CONTENT
                this.OnReceivedMessage(buffer, _cmdId);
                _cmdId = -1;
                // Returns true only if another full header can be read; 1 to 3 loose bytes wait
                // for the next receive.
                if (this.RemainingBytes() >= 4)
                {
                    return true;//还有下一个
                }
                else
                {
                    return false;//读完了
                }
            }
            else
            {
                // The header stays stored and the body is read once enough bytes arrive.
                return false;
            }
        }

        long RemainingBytes()
        {
            return memStream.Length - memStream.Position;
        }
        /// <summary>
        /// 解析包 MemoryStream
        /// </summary>
        void OnReceivedMessage(MemoryStream ms)
        {

        }

        /// <summary>
        /// 解析包
        /// </summary>
        void OnReceivedMessage(byte[] ba, int cmdId)
        {

            // Only the command id is logged; the body is not used.
            Debug.Log("OnReceivedMessage:" + cmdId);

        }

        void SessionSend(byte[] bytes)
        {
            this.WriteMessage(bytes);
        }

        /// <summary>
        /// 关闭链接
        /// </summary>
        public void Close()
        {

            // A second call only resets loggedIn.
            if (client != null)
            {
                client.Close();
                client = null;
            }
            loggedIn = false;
        }

        public void SendConnect()
        {
            ConnectServer(_ip, _port);
        }

        /// <summary>
        /// Stops the worker thread but leaves the connection open.
        /// </summary>
        public void OnDestory()
        {
            if (thread != null)
            {
                thread.Abort();
                thread = null;
            }
        }

        /// <summary>
        /// Characters outside ASCII become '?'. If the client is null or closed, the error is
        /// logged and nothing is sent.
        /// </summary>
        public void SendMessage(string message)
        {
            try
            {
                NetworkStream writer = null;
                lock (client.GetStream())
                {
                    writer = client.GetStream();
                }

                byte[] byteArray = Encoding.ASCII.GetBytes(message);
                writer.Write(byteArray, 0, byteArray.Length);
                writer.Flush();

            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }

        }

    }
}
