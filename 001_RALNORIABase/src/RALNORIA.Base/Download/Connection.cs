/*
 * Opens a TCP client socket to a given IP address and port, waits a bounded time for the
 * connection, and reports whether it is open. Open stores the address and the timeout, checks the
 * IP through IsValidateIP, and then calls Start. Start begins an asynchronous connect and blocks
 * on an event that ConnectCallback sets when the connect completes or fails. A single lock object
 * guards creating the socket, closing it and reading IsOpen. A failed or timed-out connect leaves
 * the socket field null, so Open can be called again.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace RALNORIA.Base.Download
{
    public class Connection
    {
        private const int COUNT_LOG = 15;

        private object objLock = new object();

        public string Ip { get; private set; }
        public UInt16 Port { get; private set; }
        public UInt16 Timeout { get; private set; }
        /// <summary>
        /// Timeout is in seconds, so the default of 5 gives 5000 ms.
        /// </summary>
        public int TimeoutInMillisecond { get { return Timeout * 1000; } }

        private Socket client = null;
        internal Socket Client { get { return client; } }

        /// <summary>
        /// Ip, Port and Timeout are assigned before the IP is checked, so an invalid address still
        /// overwrites them before the ArgumentException is thrown. Returns false if a socket
        /// already exists.
        /// </summary>
        public bool Open(string ip, UInt16 port, UInt16 timeout = 5)
        {
            Ip = ip;
            Port = port;
            Timeout = timeout;

            if (!ip.IsValidateIP())
                throw new ArgumentException("ip");

            return Start();
        }

        #region private
        private bool Start()
        {
            // Quick check without the lock. It is repeated inside the lock because another thread
            // may create the socket between the two checks.
            if (client != null)
                return false;

            bool result = false;
            try
            {
                lock (objLock)
                {
                    if (client != null) return result;

                    // IPAddress.Parse throws on text it cannot parse. The catch below turns that
                    // into a false result.
                    IPAddress ipAddress = IPAddress.Parse(Ip);

                    //set the ip address
                    IPEndPoint remoteEP = new IPEndPoint(ipAddress, Port);

                    // Create a TCP/IP socket
                    client = new Socket(ipAddress.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                    // The receive timeout is 90% of the connect timeout. For example, 5 s gives
                    // 5000 * 90 / 100 = 4500 ms.
                    client.ReceiveTimeout = TimeoutInMillisecond * 90 / 100;

                    var state = new StateObject();
                    state.client = client;
                    state.hasError = false;
                    client.BeginConnect(remoteEP, new AsyncCallback(ConnectCallback), state);
                    // If the callback has not signalled within the full timeout, the attempt
                    // counts as failed. The socket is then closed and the field cleared.
                    if (!state.connectDone.WaitOne(TimeoutInMillisecond))
                        state.hasError = true;

                    result = !state.hasError;
                    if (!result)
                    {
                        client.Close();
                        client = null;
                    }
                    state = null;
                }
            }
            catch
            {
                // Any exception, from parsing or from creating the socket, gives false and clears
                // the field so a later Open can try again.
                result = false;
                client = null;
            }

            // A successful connect pauses 200 ms before Start returns.
            if (result == true)
                Thread.Sleep(200);
            return result;
        }

        /// <summary>
        /// EndConnect throws if the connect failed, and the catch then sets hasError. Both paths
        /// set connectDone, so Start's wait ends as soon as the outcome is known.
        /// </summary>
        private void ConnectCallback(IAsyncResult ar)
        {
            StateObject state = null;
            try
            {
                state = (StateObject)ar.AsyncState;

                // Complete the connection.
                state.client.EndConnect(ar);
                state.connectDone.Set();
            }
            catch
            {
                if (state != null) state.hasError = true;
                state.connectDone.Set();
            }
        }

        /// <summary>
        /// Passes the socket, the error flag and the connect event from Start to ConnectCallback
        /// for a single connect attempt.
        /// </summary>
        private class StateObject
        {
            internal const int BufferSize = 1024;
            internal Socket client = null;
            internal bool hasError;
            internal List<Byte> data;
            internal int timeout;
            internal byte[] buffer = new byte[BufferSize];

            internal ManualResetEvent connectDone = new ManualResetEvent(false);
            internal ManualResetEvent sendDone = new ManualResetEvent(false);
            internal ManualResetEvent receiveDone = new ManualResetEvent(false);
        }
        #endregion

        /// <summary>
        /// Errors raised while shutting down are ignored, and the field is always cleared.
        /// Afterwards IsOpen is false and Open can reconnect.
        /// </summary>
        public void Close()
        {
            if (client != null)
            {
                //give a time for dialoge closings
                System.Threading.Thread.Sleep(500);

                lock (objLock)
                {
                    try
                    {
                        client.Shutdown(SocketShutdown.Both);
                        client.Close();
                        client.Dispose();
                    }
                    catch
                    {
                    }
                    finally 
                    {
                        client?.Close();
                        client = null;
                    }
                }
            }
        }

        #region IsOpen
        /// <summary>
        /// Return whether the connection has been established and is open or not.
        /// </summary>
        public bool IsOpen
        {
            get 
            {
                lock (objLock)
                {
                    // Socket.Connected reflects the state as of the most recent operation on the
                    // socket. It does not probe the peer.
                    return (client != null) && client.Connected;
                }
            }
        }
        #endregion
    }
}
