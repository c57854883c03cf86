/*
 * Runs serial request/response exchanges through the port's BaseStream with asynchronous writes
 * and reads. Open opens the named port and starts a watcher thread. When the port stops reporting
 * open, or threadStop is signalled, the watcher closes and disposes the port and clears the field.
 * Close signals threadStop and waits for the field to become null. Send holds the lock for the
 * whole exchange: it discards both buffers, writes and waits on sendDone, then reads and waits on
 * receiveDone. ReceiveCallback gathers bytes in a MemoryStream and asks the checker after each
 * read whether the reply is complete, rejected or still short.
 */
using System;
using System.Linq;
using System.IO.Ports;
using System.Threading;
using System.IO;
namespace RALNORIA.Base.ModbusConnection.Com
{
    internal class PortDialoge2
    {
        #region Buffer class
        /// <summary>
        /// Holds the state of one exchange. Send creates a new one for each call.
        /// </summary>
        private class StateObject
        {
            public readonly SerialPort SerialPort;
            public readonly byte[] Buffer;
            public readonly DataReceiveCheckerExtracter Checker;
            /// <summary>
            /// Milliseconds allowed for each read to complete.
            /// </summary>
            public int Timeout { get; set; }
            public bool TimeoutError { get; set; }
            public bool HasError { get; set; }

            /// <summary>
            /// Gathers every byte read during the exchange, across several callbacks.
            /// </summary>
            public readonly MemoryStream Stream = new MemoryStream();
            internal ManualResetEvent sendDone = new ManualResetEvent(false);
            internal ManualResetEvent receiveDone = new ManualResetEvent(false);


            public StateObject(SerialPort serialPort, DataReceiveCheckerExtracter checker)
            {
                SerialPort = serialPort;
                Buffer = new byte[BUFFER_SIZE];
                Checker = checker;

                TimeoutError = false;
                HasError = false;
                Timeout = 0;
            }

            /// <summary>
            /// Set only when the checker accepts the reply, so it stays null on any error.
            /// </summary>
            public byte[] Data { get; set; }
        }
        #endregion

        /// <summary>
        /// Each read asks for up to this many bytes.
        /// </summary>
        private const int BUFFER_SIZE = 256;
        protected const int WAIT_FOR_ANSWER = 3 * 1000;    // 3 seconds
        private SerialPort _serialPort;
        private readonly object _objLock = new object();
        /// <summary>
        /// Replaced by each successful Open, so Close signals the current watcher.
        /// </summary>
        protected ManualResetEvent threadStop = new ManualResetEvent(false);


        /// <summary>
        /// check whether port is opened
        /// </summary>
        public bool IsStarted
        {
            get
            {
                try
                {
                    // Takes the lock, so it waits while Open or Send holds it. Any exception is
                    // reported as false.
                    lock (_objLock)
                    {
                        if (_serialPort == null) return false;
                        return _serialPort.IsOpen;
                    }
                }
                catch { }
                return false;
            }
        }

        /// <summary>
        /// open port @port with configuration @config
        /// </summary>
        /// <param name="port">name of the port e.g COM? or /dev/tty*</param>
        /// <param name="config">port configuration for comunication</param>
        public void Open(string port, ConfigurationPort config)
        {
            lock (_objLock)
            {
                // Names are matched case-insensitively, and an unknown name returns silently.
                // Unlike PortDialoge, a failed Open disposes the port and then rethrows.
                bool bfind = false;
                String[] allPort = System.IO.Ports.SerialPort.GetPortNames();
                foreach (String pinfo in allPort)
                    if (String.Compare(pinfo, port, true) == 0)
                    {
                        bfind = true;
                        break;
                    }
                if (bfind == false)
                    return;

                // If a port is already open, Open does nothing beyond the name check.
                if (_serialPort == null)
                {
                    _serialPort = new SerialPort(port)
                    {
                        Handshake = config.Handshake,
                        Parity = config.Parity,
                        StopBits = config.StopBits,
                        BaudRate = config.BaudRate,
                        DataBits = config.DataBits
                    };
                    try
                    {
                        _serialPort.Open();
                    }
                    catch
                    {
                        _serialPort.Dispose();
                        _serialPort = null;
                        throw;
                    }

                    threadStop = new ManualResetEvent(false);
                    // Checks every 10 ms and stops when the port stops reporting open or
                    // threadStop is set. Its finally block then closes, disposes and clears the
                    // port under the lock, so a dropped port makes IsStarted false.
                    new Thread(() =>
                    {
                        try
                        {
                            while (_serialPort.IsOpen)
                            {
                                Thread.Sleep(10);
                                if (threadStop.WaitOne(0))
                                    break;
                            }
                        }
                        catch
                        { }

                        finally
                        {
                            lock (_objLock)
                            {
                                if (_serialPort != null)
                                {
                                    _serialPort.Close();
                                    Thread.Sleep(10);
                                    _serialPort.Dispose();
                                }

                                _serialPort = null;
                            }
                        }
                    }).Start();
                }
            }
        }

        /// <summary>
        /// close the started port
        /// </summary>
        public void Close()
        {
            // The event is set under the lock, but the wait runs outside it because the watcher
            // needs the lock to clear the field. If no port was open, the wait returns at once.
            lock (_objLock)
            {
                threadStop.Set();
            }
            while (_serialPort != null)
                Thread.Sleep(10);
        }

        /// <summary>
        /// send modbus command @cmd and receive a data
        /// </summary>
        /// <param name="cmd">command as byte array</param>
        /// <returns></returns>
        public Tuple<byte[], bool, bool> Send(byte[] cmd, DataReceiveCheckerExtracter checker, int timeout)
        {
            // A null or empty command throws ArgumentNullException.
            if ((cmd == null) || (cmd.Length == 0))
                throw new ArgumentNullException("command");

            if (IsStarted == true)
            {
                // The state object captures the current port before the lock is taken. IsStarted
                // is checked again inside the lock because the watcher may have closed the port in
                // between.
                StateObject so = new StateObject(_serialPort, checker)
                {
                    Timeout = timeout
                };

                lock (_objLock)
                {
                    if (!IsStarted)
                        throw new IOException("Serial port is closed.");
                    // Leftover bytes are dropped so the stream holds only this exchange's reply.
                    _serialPort.DiscardOutBuffer();
                    _serialPort.DiscardInBuffer();
                    Send(so, cmd);
                    // Both the write callback and Send's 2000 ms limit set sendDone, so this wait
                    // ends.
                    so.sendDone.WaitOne();

                    // A read is started only after a write without errors.
                    if (!so.HasError)
                    {
                        Receive(so);
                        so.receiveDone.WaitOne();
                    }
                }
                // Returns the data (null unless the reply was accepted), the error flag and the
                // timeout flag, in that order.
                return Tuple.Create<byte[], bool, bool>(so.Data, so.HasError, so.TimeoutError);
            }
            else
                throw new IOException("Serial port is closed.");
        }


        /// <summary>
        /// Disposing only closes the port through Close.
        /// </summary>
        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// The Action runs on the calling thread, so this blocks for up to Timeout on the first
        /// read. On expiry it sets both flags and signals receiveDone.
        /// </summary>
        private void Receive(StateObject state)
        {
            new Action(() =>
            {
                try
                {
                    var result = _serialPort.BaseStream.BeginRead(state.Buffer, 0, state.Buffer.Length, ReceiveCallback, state);

                    if (result.AsyncWaitHandle.WaitOne(state.Timeout) == false)
                    {
                        state.HasError = true;
                        state.TimeoutError = true;
                        state.receiveDone.Set();
                    }
                }
                catch (Exception)
                {
                    state.HasError = true;
                    state.receiveDone.Set();
                }
            }).Invoke();
        }

        private void ReceiveCallback(IAsyncResult ar)
        {
            // Each read result is handled only after a 50 ms pause.
            Thread.Sleep(50);
            StateObject state = null;
            try
            {
                state = (StateObject)ar.AsyncState;

                var sp = state.SerialPort;
                // If an error has already been recorded, for example after the read timed out, the
                // late read is ignored.
                if (state.HasError) return;
                if (state.SerialPort.IsOpen)
                {
                    int read = state.SerialPort.BaseStream.EndRead(ar);

                    state.SerialPort.BaseStream.Flush();
                    state.Stream.Write(state.Buffer, 0, read);
                    state.Stream.Flush();
                    // The stream is read again from the start, so the checker sees every byte so
                    // far. For example, replies arriving as 3 and then 5 bytes give the checker 3
                    // and then 8 bytes. Reading leaves the position at the end, so the next Write
                    // appends.
                    state.Stream.Seek(0, SeekOrigin.Begin);

                    byte[] data = new byte[state.Stream.Length];
                    state.Stream.Read(data, 0, data.Length);

                    // The checker returns true to accept the reply, false to reject it (which sets
                    // HasError), or null to ask for another read.
                    var result = state.Checker.IsFinishedReceive(data.ToList());
                    if (result == true)
                    {
                        state.Data = data;
                        state.receiveDone.Set();
                    }
                    else if (result == false)
                    {
                        state.HasError = true;
                        state.receiveDone.Set();
                    }
                    else
                    {
                        // The next read is chained from inside this callback, and each chunk gets
                        // its own full Timeout. The whole reply can therefore take longer than
                        // Timeout.
                        var resultFRead = _serialPort.BaseStream.BeginRead(state.Buffer, 0, state.Buffer.Length, ReceiveCallback, state);

                        if (resultFRead.AsyncWaitHandle.WaitOne(state.Timeout) == false)
                        {
                            state.HasError = true;
                            state.TimeoutError = true;
                            state.receiveDone.Set();
                        }
                    }
                }
                else
                {
                    // A port that closes during the exchange ends it with an error.
                    state.HasError = true;
                    state.receiveDone.Set();
                }
            }
            catch (Exception)
            {
                if (state != null)
                {
                    state.HasError = true;
                    state.receiveDone.Set();
                }
            }
        }

        /// <summary>
        /// The write limit is fixed at 2000 ms and does not depend on the timeout argument. On
        /// expiry both flags are set.
        /// </summary>
        private void Send(StateObject state, byte[] byteData)
        {
            new Action(() =>
            {
                try
                {
                    var result = _serialPort.BaseStream.BeginWrite(byteData, 0, byteData.Length, SendCallback, state);
                    if (result.AsyncWaitHandle.WaitOne(2000) == false)
                    {
                        state.HasError = true;
                        state.TimeoutError = true;
                        state.sendDone.Set();
                    }
                }
                catch (Exception)
                {
                    state.HasError = true;
                    state.sendDone.Set();
                }
            }).Invoke();
        }

        /// <summary>
        /// Ends the write and flushes the port stream. An exception sets HasError. Both paths set
        /// sendDone.
        /// </summary>
        private void SendCallback(IAsyncResult ar)
        {
            StateObject state = null;
            try
            {
                state = (StateObject)ar.AsyncState;
                if (state.SerialPort.IsOpen)
                {
                    state.SerialPort.BaseStream.EndWrite(ar);
                    state.SerialPort.BaseStream.Flush();
                }

                state.sendDone.Set();
            }
            catch
            {
                if (state != null)
                {
                    state.HasError = true;
                    state.sendDone.Set();
                }
            }
        }



        #region Trace

        /// <summary>
        /// Calls to these trace helpers are compiled in only when DEBUG is defined.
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
        private void TraceWriteLine(string title, int index, Exception exp)
        {
            System.Diagnostics.Trace.WriteLine(
                string.Format("Exception: {0}: {1}: {2}", title, index, exp.Message));
        }

        [System.Diagnostics.Conditional("DEBUG")]
        private void TraceWriteLine(string title, byte[] ys, bool showAll = false, int len = -1)
        {
        }
        #endregion
    }
}
