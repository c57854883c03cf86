/*
 * Implements the Modbus device connection over a serial port. It stores a port name and
 * configuration and forwards Open, Close and IsOpen to a PortDialoge. SendAndReceiveInternal
 * builds the command frame and appends its Modbus CRC. It passes the frame to PortDialoge with a
 * timeout derived from the baud rate and waits while the dialogue is in the Work state. It then
 * maps the dialogue's error code to a Result and extracts the payload with a
 * DataReceiveCheckerExtracter. The dialogue state is reset before every error return and before
 * extraction, so the next command finds it Idle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RALNORIA.Base.ModbusConnection;
using RALNORIA.Base.Modbus;
using System.IO.Ports;

namespace RALNORIA.Base.ModbusConnection.Com
{
    /// <summary>
    /// setting of a device modbus
    /// </summary>
    public class DeviceConnection : RALNORIA.Base.ModbusConnection.DeviceConnection
    {
        /// <summary>
        /// Throws ArgumentNullException for a null or empty port name or a null config. The
        /// PortDialoge is created here, but no port is opened until Open.
        /// </summary>
        public DeviceConnection(string port, ConfigurationPort config)
        {
            Port = port;
            PortDialoge = new PortDialoge();

            ConfigurationPort = config;

            if (String.IsNullOrEmpty(port))
                throw new ArgumentNullException("port");
            if (config == null)
                throw new ArgumentNullException("config");
        }

        //**** public properties ****
        /// <summary>
        /// value that is set by constructor
        /// </summary>
        public string Port { get; protected set; }

        //**** internal properties ****
        internal PortDialoge PortDialoge { get; private set; }

        internal ConfigurationPort ConfigurationPort { get; private set; }

        /// <summary>
        /// This function start the port
        /// </summary>
        public override void Open()
        {
            PortDialoge.Open(Port, ConfigurationPort);
        }

        /// <summary>
        /// This function close the port
        /// </summary>
        public override void Close()
        {
            PortDialoge.Close();
        }

        #region IsOpen
        public override bool IsOpen
        {
            get { return PortDialoge.IsStarted; }
        }
        #endregion

        #region SendReceiveInternal
        protected override Tuple<Result, byte[]> SendAndReceiveInternal(CommandBase cmd)
        {
            PortDialoge pd = PortDialoge;

            // The same extracter object checks the reply for completeness during the exchange and
            // extracts the payload afterwards.
            var drce = new DataReceiveCheckerExtracter(cmd); // for modbus commands
            byte[] cmdBytes = cmd.BuildModbusData();

            List<byte> data = new List<byte>();
            data.AddRange(cmdBytes);
            // The CRC is computed over the command bytes only and appended after them in
            // little-endian byte order.
            data.AddRange(LittleEndian.GetBytes(cmdBytes.CalculateCrcModbus()));

            // The timeout is 1000 ms plus 2805 / baud seconds in milliseconds, truncated. For
            // example, 9600 baud gives 292.19 ms, truncated to 292, for a total of 1292 ms.
            int timeoutMilliseconds = 1000 + // standard timeout
                (int)(2805f * (1f / ConfigurationPort.BaudRate) * 1000);

            pd.SendCommand(data.ToArray(), drce, timeoutMilliseconds);
            // SendCommand returns only after the exchange has ended and the state has left Work.
            // In the normal case this loop does not sleep.
            while (pd.State == PortDialoge.ActionState.Work)
            {
                System.Threading.Thread.Sleep(100);
            }

            // Not-opened, CTS and send errors become ConnectionError, carrying the text that
            // GetStringOfEnum returns for the error.
            if ((pd.GetError() != PortDialoge.Error.NoError) && (pd.GetError() != PortDialoge.Error.TimeoutError))
            {
                pd.ResetState();
                return Tuple.Create(
                    new Result(ResultType.ConnectionError, pd.GetError().GetStringOfEnum()),
                    (byte[])null);
            }

            byte[] receiveBytes = pd.GetAnswer();
            // A timeout, or a reply with no bytes, is reported as a timeout ConnectionError. Any
            // partial bytes received are discarded.
            if ((pd.GetError() == PortDialoge.Error.TimeoutError) || (receiveBytes.Length == 0))
            {
                pd.ResetState();
                return Tuple.Create(
                    new Result(ResultType.ConnectionError, PortDialoge.Error.TimeoutError.GetStringOfEnum()),
                    (byte[])null);
            }
            pd.ResetState();

            // Replies shorter than 4 bytes are rejected before extraction.
            if (receiveBytes.Length < 4)
            {
                pd.ResetState();
                return Tuple.Create<Result, byte[]>(new Result(ResultType.ConnectionError, "The data structure is not correct"), null);
            }

            // A null result from Extract is reported as FormatError. Otherwise the extracted bytes
            // are returned with Ok.
            cmdBytes = drce.Extract(receiveBytes);
            if (cmdBytes == null)
                return Tuple.Create<Result, byte[]>(new Result(ResultType.FormatError), null);

            return Tuple.Create<Result, byte[]>(new Result(ResultType.Ok), cmdBytes);
        }
        #endregion

        #region ToString
        public override string ToString()
        {
            return $"Port: {Port}";
        }
        #endregion
    }
}
