/*
 * Runs one request/response exchange at a time over a TCP socket, turning the socket's
 * asynchronous Begin/End calls into blocking steps with ManualResetEvents. Start connects and
 * waits for ConnectCallback; SendCommand, holding objLock, sends the frame, then Receive and
 * ReceiveCallback gather bytes until the supplied checker reports a complete reply or the timeout
 * passes. A receive timeout drops the socket and sets autoConnect, so the next SendCommand may
 * reconnect. Close sets cancel so pending steps give up, then shuts the socket down under the same
 * lock.
 */
namespace RALNORIA.Base.ModbusConnection.Net
{
    internal class Client
    {
        public string Ip { get; private set; }
        public ushort Port { get; private set; }
        const int COUNT_LOG = 15;
        System.Net.Sockets.Socket client;
        private bool cancel;
        /// <summary>
        /// A reconnect is attempted only while the count of consecutive unanswered receives is at
        /// most this value; an exchange without error resets the count.
        /// </summary>
        const int COUNT_RETRY_IN_NOT_RESPONSE = 1;
        private int countRetryInNotResponse;
        private bool autoConnect;

        public void Open(string ip, ushort port)
        {
            this.Ip = ip;
            this.Port = port;
            Start();
        }

        private void Start()
        {
            // Returns at once when a socket exists; the check is repeated inside the lock so two
            // callers cannot both create one.
            if (client != null) return;
            cancel = false;
            try
            {
                lock (objLock)
                {
                    if(client != null) return;

                    System.Net.IPAddress ipAddress = System.Net.IPAddress.Parse(this.Ip);
                    System.Net.IPEndPoint remoteEP = new System.Net.IPEndPoint(ipAddress, this.Port);
                    client = new System.Net.Sockets.Socket(ipAddress.AddressFamily,
                        System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
                    // Initial receive timeout in milliseconds; SendCommand replaces it with the
                    // timeout of each exchange.
                    client.ReceiveTimeout = 500;
                    var state = new StateObject();
                    state.client = client;
                    state.hasError = false;
                    client.BeginConnect(remoteEP, new System.AsyncCallback(ConnectCallback), state);
                    // Blocks until ConnectCallback signals; a failed connect leaves client null,
                    // so IsOpen reports false.
                    state.connectDone.WaitOne();
                    if (state.hasError)
                    {
                        client.Close();
                        client = null;
                    }
                    state = null;
                }
            }
            catch
            {
                // Reached for example when Ip is not a valid address literal and IPAddress.Parse
                // throws.
                client = null;
            }

        }

        /// <summary>
        /// Runs on a pool thread and signals connectDone on success and on failure, so Start stops
        /// waiting; hasError marks a throwing EndConnect.
        /// </summary>
        private void ConnectCallback(System.IAsyncResult ar)
        {
            StateObject state = null;
            try
            {
                state = (StateObject)ar.AsyncState;
                state.client.EndConnect(ar);
                state.connectDone.Set();
            }
            catch (System.Exception)
            {
                if (state != null) state.hasError = true;
                state.connectDone.Set();
            }
        }

        public void Close()
        {
            // Setting cancel first makes a running SendCommand return an empty array at its next
            // check and makes ReceiveCallback abandon the receive.
            this.cancel = true;
            if (client != null)
            {
                System.Threading.Thread.Sleep(500);
                // SendCommand holds objLock for its whole exchange, so the socket is not shut down
                // in the middle of one.
                lock (objLock)
                {
                    try
                    {
                        client.Shutdown(System.Net.Sockets.SocketShutdown.Both);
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

        public bool IsOpen
        {
            get
            {
                lock (objLock)
                {
                    return client != null && client.Connected;
                }
            }
        }


        private object objLock = new object();
        /// <summary>
        /// Returns the bytes collected, which may be a partial reply when an error came after some
        /// data arrived, or an empty array when cancelled, not connected or an exception is thrown.
        /// timeout is in milliseconds and bounds the send and each receive wait.
        /// </summary>
        public byte[] SendCommand(byte[] cmd, IDataReceiveCheckerExtracter checker, int timeout)
        {
            byte[] data = null;

            // A previous receive timeout dropped the socket; Start takes objLock itself.
            if (autoConnect)
            {
                autoConnect = false;
                if (countRetryInNotResponse <= COUNT_RETRY_IN_NOT_RESPONSE)
                {
                    Start();
                }
            }
            lock (objLock)
            {
                if (cancel || client == null)
                {
                    return new byte[0];
                }
                try
                {
                    if (cancel)
                    {
                        return new byte[0];
                    }
                    var state = new StateObject();
                    state.client = client;
                    state.checker = checker;
                    state.timeout = timeout;
                    state.hasError = false;
                    state.data = new System.Collections.Generic.List<byte>();
                    client.ReceiveTimeout = timeout;

                    if (!state.hasError)
                    {
                        Send(state, cmd);
                        // Each step waits on its own event, so the send finishes before the
                        // receive starts.
                        state.sendDone.WaitOne();
                    }
                    if (cancel)
                    {
                        return new byte[0];
                    }
                    if (!state.hasError)
                    {
                        Receive(state);
                        state.receiveDone.WaitOne();
                    }
                    if (cancel)
                    {
                        return new byte[0];
                    }

                    if (!state.hasError)
                    {
                        // Only an exchange without error resets the retry count, which re-enables
                        // reconnects after later timeouts.
                        countRetryInNotResponse = 0;
                    }

                    data = state.data.ToArray();


                }
                catch
                {
                    data = new byte[0] { };
                }
                return data;
            }
        }


        /// <summary>
        /// This wait covers only the first chunk; on timeout the socket is closed and dropped, the
        /// retry count rises and autoConnect makes the next SendCommand call Start.
        /// </summary>
        private void Receive(StateObject state)
        {
            try
            {
                if (!state.client.BeginReceive(state.buffer, 0, StateObject.BufferSize, 0,
                new System.AsyncCallback(ReceiveCallback), state).AsyncWaitHandle.WaitOne(state.timeout))
                {
                    state.hasError = true;
                    client.Close();
                    client = null;
                    countRetryInNotResponse++;
                    autoConnect = true;
                    state.receiveDone.Set();
                }
            }
            catch
            {
                state.hasError = true;
                state.receiveDone.Set();
            }
        }

        private void ReceiveCallback(System.IAsyncResult ar)
        {
            int i;
            StateObject state = null;
            try
            {
                // Retrieve the state object and the client socket 
                // from the asynchronous state object.
                state = (StateObject)ar.AsyncState;
                System.Net.Sockets.Socket client = state.client;

                if (cancel)
                {
                    throw new System.Exception("Download canceled.");
                }

                if (state.hasError) return;

                // Read data from the remote device.
                int bytesRead = client.EndReceive(ar);

                // A read of zero bytes means the peer closed the connection, which ends the
                // exchange with an error.
                if (bytesRead > 0)
                {
                    for (i = 0; i < bytesRead; i++)
                    {
                        state.data.Add(state.buffer[i]);
                    }
                    // Only true ends the receive; null, and also false, start another receive and
                    // wait up to the timeout for more bytes, so a reply the checker rejects runs
                    // until the timeout.
                    var t = state.checker.IsFinishedReceive(state.data);
                    if (t == true)
                    {
                        state.receiveDone.Set();
                    }
                    else
                    {
                        // This wait runs inside the callback, so each further chunk again gets the
                        // full timeout.
                        if (!client.BeginReceive(state.buffer, 0, StateObject.BufferSize, 0,
                        new System.AsyncCallback(ReceiveCallback), state).AsyncWaitHandle.WaitOne(state.timeout))
                        {
                            state.hasError = true;
                            client.Close();
                            this.client = null;
                            countRetryInNotResponse++;
                            autoConnect = true;
                            state.receiveDone.Set();
                        }
                    }
                }
                else
                {
                    state.hasError = true;
                    state.receiveDone.Set();
                }


            }
            catch
            {
                if (state != null) state.hasError = true;
                if (state != null) state.receiveDone.Set();
            }
        }

        private void Send(StateObject state, byte[] byteData)
        {
            try
            {
                // Begin sending the data to the remote device.
                if (!state.client.BeginSend(byteData, 0, byteData.Length, 0,
                    new System.AsyncCallback(SendCallback), state).AsyncWaitHandle.WaitOne(state.timeout))
                {
                    state.hasError = true;
                    state.sendDone.Set();
                }
            }
            catch
            {
                state.hasError = true;
                state.sendDone.Set();
            }
        }

        private void SendCallback(System.IAsyncResult ar)
        {
            StateObject state = null;

            try
            {
                // Retrieve the state object and the client socket 
                // from the asynchronous state object.
                state = (StateObject)ar.AsyncState;

                // Complete sending the data to the remote device.
                state.client.EndSend(ar);
                state.sendDone.Set();
            }
            catch
            {
                if (state != null) state.hasError = true;
                state.sendDone.Set();
            }
        }


        /// <summary>
        /// Per-exchange state carried through the async calls; Start and SendCommand each create a
        /// fresh one, keeping the events and buffers of separate exchanges apart.
        /// </summary>
        private class StateObject
        {
            public StateObject()
            {
                this.Guid = System.Guid.NewGuid();
            }
            internal System.Guid Guid { get; private set; }

            // Size of receive buffer.
            internal const int BufferSize = 1024;
            // Client socket.
            internal System.Net.Sockets.Socket client;
            internal bool hasError;
            // Signal that the connection has been made.
            internal System.Threading.ManualResetEvent connectDone = new System.Threading.ManualResetEvent(false);
            // Signal that the send has completed.
            internal System.Threading.ManualResetEvent sendDone = new System.Threading.ManualResetEvent(false);
            // Signal that the receive has completed.
            internal System.Threading.ManualResetEvent receiveDone = new System.Threading.ManualResetEvent(false);

            // Receive buffer.
            internal byte[] buffer = new byte[BufferSize];

            /// <summary>
            /// Decides from the bytes gathered so far whether the reply is complete.
            /// </summary>
            internal IDataReceiveCheckerExtracter checker;
            internal System.Collections.Generic.List<byte> data;
            internal int timeout;

        }


        #region "Trace"
        /// <summary>
        /// Conditional("DEBUG") removes calls to these methods from builds without the DEBUG
        /// symbol.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        private void TraceWrite(string msg)
        {
            System.Diagnostics.Trace.Write(msg);
        }
        [System.Diagnostics.Conditional("DEBUG")]
        private void TraceWriteLine(string msg)
        {
            System.Diagnostics.Trace.WriteLine(msg);
        }
        [System.Diagnostics.Conditional("DEBUG")]
        private void TraceWriteLine(string title, byte[] ys, bool showAll = false, int len = -1)
        {
        }
        #endregion "Trace"
    }
}
