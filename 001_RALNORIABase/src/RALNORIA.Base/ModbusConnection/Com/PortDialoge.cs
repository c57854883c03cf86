/*
 * Runs one request/response exchange at a time over a System.IO.Ports serial port. Open checks
 * that the name exists among the system's ports, then configures and opens it. The DataReceived
 * handler appends incoming bytes to a shared answer list under a lock. SendCommand needs the Idle
 * state and an open port: it writes the frame in chunks, then polls a checker against the growing
 * answer while a MyWait on another thread counts down the timeout. The exchange ends in
 * WaitForRead with an Error code. Callers then read GetAnswer and GetError and call ResetState
 * before the next command. EndWork is raised at the end of each exchange.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Ports;
using System.Threading;
using System.IO;
using System.ComponentModel;

namespace RALNORIA.Base.ModbusConnection.Com
{
    internal sealed class PortDialoge
    {
        /// <summary>
        /// Idle while free, Work during SendCommand, then WaitForRead until ResetState or Reset
        /// returns it to Idle.
        /// </summary>
        ActionState state = ActionState.Idle;
        /// <summary>
        /// Guards answer, which the serial port's event thread fills while SendCommand and
        /// GetAnswer read it.
        /// </summary>
        object objLock = new object();

        /// <summary>
        /// Set in Open from the baud rate and applied before every 128-byte chunk is written.
        /// </summary>
        private int delayBeforEachChunkSend;
        private const int CHUNK_SIZE_SEND = 128;

        public ActionState State
        {
            get { return state; }
        }

        /// <summary>
        /// Reused by each DataReceived call as the target for one Read of up to BUFFER_SIZE bytes.
        /// </summary>
        byte[] _buffer = new byte[BUFFER_SIZE];

        /// <summary>
        /// Failures are negative and success is zero.
        /// </summary>
        public enum Error
        {
            /// <summary>
            /// Port is not opened
            /// </summary>
            [Description("Port is not opened")]
            NotOpened = -4,
            /// <summary>
            /// invalid send signal
            /// </summary>
            [Description("Port is not operational")]
            CtsError = -3,
            /// <summary>
            /// send answer was not started successfully
            /// </summary>
            [Description("Send command failed")]
            SendCommandError = -2,
            /// <summary>
            /// any command needs too much time
            /// </summary>
            [Description("Timeout")]
            TimeoutError = -1,
            /// <summary>
            /// everything is active
            /// </summary>
            [Description("Success")]
            NoError = 0
        }
        /// <summary>
        /// Keeps the result of the last SendCommand until ResetState clears it.
        /// </summary>
        private Error error;

        private const int BUFFER_SIZE = 1000;
        /// <summary>
        /// A new instance is created for each command and shared with the countdown thread.
        /// </summary>
        private MyWait waitReceiveAll;
        SerialPort _serialPort;
        /// <summary>
        /// Cleared at the start of each exchange and filled only by SerialPort_DataReceived.
        /// </summary>
        List<byte> answer;

        internal PortDialoge()
        {
            answer = new List<byte>();
        }

        private event EventHandler endWork;

        /// <summary>
        /// Raised at the end of every SendCommand that passes the state checks, whether the
        /// exchange succeeded or failed.
        /// </summary>
        public event EventHandler EndWork
        {
            add
            {
                endWork += value;
            }
            remove
            {
                endWork -= value;
            }
        }

        private void OnEndWork()
        {
            if (endWork != null)
                endWork(this, new EventArgs());
        }


        public enum ActionState
        {
            Work,
            WaitForRead,
            Idle
        }

        /// <summary>
        /// Returns to Idle and clears the error without checking the current state. Reset, by
        /// contrast, refuses while in Work.
        /// </summary>
        public void ResetState()
        {
            state = ActionState.Idle;
            error = Error.NoError;
        }

        /// <summary>
        /// send a request and wait for a respond
        /// after receiving a respond please use the function GetAnswer()
        /// </summary>
        /// <param name="cmd">byte string of the command</param>
        /// <param name="checker">object to check the receiving answer</param>
        /// <param name="timeout">time that the receiving data can be last(minimum is 2 ms)</param>
        public void SendCommand(byte[] cmd, IDataReceiveCheckerExtracter checker, int timeout)
        {
            // A null command is treated as empty: nothing is written, but the method still waits
            // for an answer.
            if (cmd == null)
                cmd = new byte[0];

            // Throws "busy(1)" if the previous exchange was not reset, and "busy(2)" if the port
            // is not open. In both cases the state is unchanged.
            if (state == ActionState.Idle)
            {
                if (IsStarted == true)
                {
                    try
                    {
                        state = ActionState.Work;
                        answer.Clear();

                        error = Error.NoError;
                        bool bload = true;
                        int waitCounter = 0;
                        // Waits up to 10 × 50 ms = 500 ms for the port to report open. If the
                        // counter reaches 10, the result is NotOpened.
                        while ((_serialPort.IsOpen == false) && (waitCounter < 10))
                        {
                            Thread.Sleep(50);
                            waitCounter++;
                        }
                        if (waitCounter < 10)
                        {
                            try
                            {
                                #region write command message
                                // For example, a 300-byte frame is written as 128, 128 and 44
                                // bytes, each after the chunk delay. At 9600 baud that delay is
                                // 9600 / 1024 + 10 = 19 ms.
                                for (int i = 0; i < cmd.Length; i += CHUNK_SIZE_SEND)
                                {
                                    Thread.Sleep(delayBeforEachChunkSend);
                                    _serialPort.Write(cmd, i, Math.Min(CHUNK_SIZE_SEND, cmd.Length - i));
                                }
                                #endregion
                            }
                            catch (UnauthorizedAccessException)
                            {
                                // Any failure while writing stops the exchange with
                                // SendCommandError, and no answer is waited for.
                                bload = false;
                                error = Error.SendCommandError;
                            }
                            catch (IOException)
                            {
                                bload = false;
                                error = Error.SendCommandError;
                            }
                            catch (Exception)
                            {
                                bload = false;
                                error = Error.SendCommandError;
                            }

                            if (bload == true)
                            {
                                // Timeouts below 2 ms fall back to MyWait's default of 5000 ms.
                                waitReceiveAll = new MyWait(timeout);

                                Thread threadForAnswer = new Thread(new ThreadStart(waitReceiveAll.Wait));
                                threadForAnswer.Start();
                                // Polls every 50 ms until the checker reports a result, the
                                // countdown thread sets Aborted, or the port reference is cleared.
                                while ((_serialPort != null) && !IsFinishedReceive(checker) && (waitReceiveAll.Aborted == false))
                                {
                                    Thread.Sleep(50);
                                }

                                // Aborted is read before it is forced to true. Forcing it true
                                // stops the countdown thread if it is still running.
                                bool bTOut = waitReceiveAll.Aborted;
                                Thread.Sleep(50);
                                waitReceiveAll.Aborted = true;

                                if (bTOut == true)
                                    error = Error.TimeoutError;
                                else
                                {
                                    // If the loop ended without a timeout but the checker still
                                    // has no result, for example because the port reference became
                                    // null, the error is reported as a timeout.
                                    if (!IsFinishedReceive(checker))
                                        error = Error.TimeoutError;
                                }
                            }
                        }
                        else
                        {
                            error = Error.NotOpened;
                        }

                        // Successful and failed exchanges both end in WaitForRead. The caller must
                        // call ResetState or Reset before the next SendCommand.
                        state = ActionState.WaitForRead;

                        OnEndWork();
                    }
                    catch
                    {
                        // Any other exception during the exchange is reported as CtsError, and the
                        // exchange ends the same way.
                        error = Error.CtsError;
                        state = ActionState.WaitForRead;

                        OnEndWork();
                    }
                }
                else
                    throw new Exception("port is busy(2)!");
            }
            else
                throw new Exception("port is busy(1)!");
        }

        //************************** get *******************************
        /// <summary>
        /// this function get the answer(that is important) of the device
        /// </summary>
        /// <returns></returns>
        public byte[] GetAnswer()
        {
            // Throws while an exchange is running. Otherwise it returns a new array holding all
            // bytes received so far.
            if (state == ActionState.Work)
                throw new Exception("Not answer complete!");

            lock (objLock)
            {
                return answer.ToArray();
            }
        }

        private bool IsFinishedReceive(IDataReceiveCheckerExtracter checker)
        {
            lock (objLock)
            {
                // A null checker never finishes, so only the timeout ends the wait. Any non-null
                // verdict, whether true or false, ends the wait, and this method does not tell the
                // two apart.
                return (checker != null) && checker.IsFinishedReceive(answer).HasValue;
            }
        }

        public Error GetError()
        {
            return error;
        }

        //***********************************************************

        public void Reset()
        {
            // Unlike ResetState, this leaves the last error in place.
            if (state == ActionState.Work)
                throw new Exception("Not work complete!");
            else
                state = ActionState.Idle;
        }

        /// <summary>
        /// open port @port with configuration @config
        /// </summary>
        /// <param name="port">name of the port e.g COM? or /dev/tty*</param>
        /// <param name="config">port configuration for comunication</param>
        public void Open(string port, ConfigurationPort config)
        {
            // A second Open is ignored while a port object exists.
            if (_serialPort != null)
                return;


            bool bfind = false;
            String[] allPort = System.IO.Ports.SerialPort.GetPortNames();
            // Port names are compared case-insensitively. An unknown name returns silently, and
            // IsStarted stays false.
            foreach (String pinfo in allPort)
                if (String.Compare(pinfo, port, true) == 0)
                {
                    bfind = true;
                    break;
                }
            if (bfind == false)
                return;
            
            // For example, 115200 baud gives 112 + 10 = 122 ms per chunk, and 9600 baud gives 19
            // ms.
            delayBeforEachChunkSend = config.BaudRate / 1024;
            delayBeforEachChunkSend += 10;

            _serialPort = new SerialPort(port);
            _serialPort.Handshake = config.Handshake;
            _serialPort.Parity = config.Parity;
            _serialPort.StopBits = config.StopBits;
            _serialPort.BaudRate = config.BaudRate;
            _serialPort.DataBits = config.DataBits;
            _serialPort.DataReceived += new SerialDataReceivedEventHandler(SerialPort_DataReceived);
            _serialPort.ErrorReceived += new SerialErrorReceivedEventHandler(SerialPort_ErrorReceived);
            _serialPort.PinChanged += new SerialPinChangedEventHandler(SerialPort_PinChanged);
            _serialPort.Disposed += new EventHandler(SerialPort_Disposed);
            try
            {
                if (_serialPort.IsOpen == false)
                {
                    _serialPort.Open();
                    // RTS is raised manually only when the handshake setting does not drive it.
                    if ((config.Handshake != Handshake.RequestToSend) && // the handshake protocol is not supported on Unix
                        (config.Handshake != Handshake.RequestToSendXOnXOff))
                        _serialPort.RtsEnable = true;
                }
            }
            catch (UnauthorizedAccessException)
            {
                // A failed open disposes the port and clears the field without throwing. Callers
                // detect the failure through IsStarted.
                _serialPort.Dispose();
                _serialPort = null;
            }
            catch (Exception)
            {
                _serialPort.Dispose();
                _serialPort = null;
            }
        }

        public bool IsStarted
        {
            get
            {
                // Any exception while reading IsOpen is reported as false.
                try
                {
                    if (_serialPort == null)
                        return false;
                    return _serialPort.IsOpen;
                }
                catch
                { }
                return false;
            }
        }

        /// <summary>
        /// close the started port
        /// </summary>
        public void Close()
        {
            if (_serialPort == null)
                return;

            // New delegates for the same methods remove the handlers that Open attached. The
            // Disposed handler stays attached.
            _serialPort.DataReceived -=
                        new SerialDataReceivedEventHandler(SerialPort_DataReceived);
            _serialPort.ErrorReceived -= new SerialErrorReceivedEventHandler(SerialPort_ErrorReceived);
            _serialPort.PinChanged -= new SerialPinChangedEventHandler(SerialPort_PinChanged);
            try
            {
                if (_serialPort.IsOpen == true)
                    _serialPort.Close();
            }
            catch
            {
                // Errors from Close are swallowed. The field is cleared in every case, so Open can
                // create a new port.
                if (_serialPort != null)
                    GC.SuppressFinalize(_serialPort);
            }

            _serialPort = null;
        }


        //***************** Help functions *******************

        private void SerialPort_Disposed(object sender, EventArgs e)
        {
        }

        void SerialPort_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
        }

        void SerialPort_PinChanged(object sender, SerialPinChangedEventArgs e)
        {
            // On a CTS change both buffers are discarded, which can drop bytes of an exchange that
            // is in progress.
            if ((e.EventType == SerialPinChange.CtsChanged) && (_serialPort != null))
            {
                _serialPort.DiscardInBuffer();
                _serialPort.DiscardOutBuffer();
            }
        }

        /// <summary>
        /// this function receive the char from the com port and it write it into answer
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void SerialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // Eof notifications carry no data to store.
            if (e.EventType == SerialData.Eof)
                return;
            lock (objLock)
            {
                SerialPort port = ((SerialPort)sender);
                // Reads what is available, up to BUFFER_SIZE bytes, and appends it in arrival
                // order under the lock, so the polling checker sees each read as a whole.
                int len = port.Read(_buffer, 0, BUFFER_SIZE);

                for (int i = 0; i < len; i++)
                    answer.Add(_buffer[i]);
            }
        }

        #region trace
        /// <summary>
        /// Calls to these trace helpers are compiled in only when DEBUG is defined.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        void TraceWrite(string msg)
        {
            System.Diagnostics.Trace.Write(msg);
        }

        [System.Diagnostics.Conditional("DEBUG")]
        void TraceWriteLine(string msg)
        {
            System.Diagnostics.Trace.WriteLine(msg);
        }

        [System.Diagnostics.Conditional("DEBUG")]
        void TraceWriteLine(string title, byte[] ys, bool showAll = false, int len = -1)
        {
        }
        #endregion
        // Let this thread waiting answer

        #region class MyWait
        private class MyWait
        {
            /// <summary>
            /// Set by Wait when the countdown expires, or by SendCommand to stop it early.
            /// </summary>
            private bool bAbort;
            private int waitTime;
            /// <summary>
            /// Countdown step in milliseconds.
            /// </summary>
            private int time = 100;
            /// <summary>
            /// Timeout used when the constructor is given less than 2 ms.
            /// </summary>
            private int minWaitMilliSecond = 5000;
            /// <summary>
            ///  for waiting answer of any comand
            ///  if you set it under 2 ms then the timeout will be set to default-value(5 sec)
            /// </summary>
            /// <param name="milliSecond">set the delay time a command wait for answer</param>
            public MyWait(int milliSecond)
            {
                if (milliSecond >= 2)
                {
                    minWaitMilliSecond = milliSecond;
                }
            }
            public bool Aborted
            {
                get
                {
                    bool b = false;
                    lock (this)
                    {
                        b = bAbort;
                    }
                    return b;
                }
                set
                {
                    lock (this)
                    {
                        bAbort = value;
                    }
                }
            }
            /// <summary>
            /// Counts down in 100 ms steps, then sets bAbort. For example, 1292 ms leaves 92 after
            /// 12 steps and -8 after 13, so the wait lasts about 1300 ms.
            /// </summary>
            public void Wait()
            {
                waitTime = minWaitMilliSecond;
                while ((waitTime > 0) && (bAbort == false))
                {
                    Thread.Sleep(time);
                    lock (this)
                    {
                        waitTime -= time;
                    }
                }

                bAbort = true;
            }

            /// <summary>
            /// Restarts the countdown only while time remains. After expiry it has no effect.
            /// </summary>
            public void Reset()
            {
                lock (this)
                {
                    if (waitTime > 0)
                        waitTime = minWaitMilliSecond;
                }
            }

            #region trace
            /// <summary>
            /// Compiled in only when DEBUG is defined.
            /// </summary>
            [System.Diagnostics.Conditional("DEBUG")]
            void TraceWrite(string msg)
            {
                System.Diagnostics.Trace.Write(msg);
            }

            [System.Diagnostics.Conditional("DEBUG")]
            void TraceWriteLine(string msg)
            {
                System.Diagnostics.Trace.WriteLine(msg);
            }
            #endregion
        }
        #endregion
    }
}
