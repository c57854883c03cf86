/*
 * Connects to a device over Modbus TCP through Client: SendAndReceiveInternal wraps each command's
 * data in a header with a new transaction id and maps Client's outcome to a Result. Open connects
 * and starts a thread that, whenever no exchange has finished for TimeoutKeepAliveLoopSecond
 * seconds, runs CommandKeepAliveLoop and closes the connection if it fails. objLock keeps Close
 * and the keep-alive command from overlapping.
 */
using System;
using RALNORIA.Base.Modbus;
namespace RALNORIA.Base.ModbusConnection.Net
{
    public class DeviceConnection: RALNORIA.Base.ModbusConnection.DeviceConnection
    {
        protected object objLock;
        /// <summary>
        /// Milliseconds passed to Client as the send and receive timeout of each exchange.
        /// </summary>
        protected const int WAIT_FOR_ANSWER = 10000;

        public DeviceConnection(string ip, ushort port,
            CommandBase cmdKeepAliveLoop,  uint timeoutKeepAliveLoopSecond)
        {
            this.IP = ip;
            this.Port = port;
            if (string.IsNullOrEmpty(ip)) throw new System.ArgumentNullException("ip");
            if (cmdKeepAliveLoop == null) throw new System.ArgumentNullException("cmdKeepAliveLoop");
            // The value is unsigned, so this rejects only zero.
            if (timeoutKeepAliveLoopSecond <= 0) throw new System.ArgumentException("timeoutKeepAliveLoopSecond is positive number in second");
            this.CommandKeepAliveLoop = cmdKeepAliveLoop;
            this.TimeoutKeepAliveLoopSecond = timeoutKeepAliveLoopSecond;
            this.Client = new Client();
            this.objLock = new object();
        }

        public string IP { get; protected set; }
        public ushort Port { get; protected set; }
        public CommandBase CommandKeepAliveLoop { get; protected set; }
        public uint TimeoutKeepAliveLoopSecond { get; private set; }

        internal Client Client { get; private set; }

        public override void Open()
        {
            this.Client.Open(this.IP, this.Port);
            // Starts the loop even if the connect failed; it then sees IsOpen false and ends at
            // once.
            KeepAliveLoop();
        }
        public override void Close()
        {
            lock (objLock)
            {
                this.Client.Close();
            }
        }

        public override bool IsOpen
        {
            get
            {
                return this.Client.IsOpen;
            }
        }



        protected override System.Tuple<Result, byte[]> SendAndReceiveInternal(CommandBase cmd)
        {
            var data = cmd.BuildModbusData();
            var lst = new System.Collections.Generic.List<byte>();
            lst.AddRange(BigEndian.GetBytes(ModbusTransactionIdGenerator.NewId()));
            // Two zero bytes form the protocol identifier, followed by the big-endian byte count
            // of the command data.
            lst.Add(0);
            lst.Add(0);
            lst.AddRange(BigEndian.GetBytes((ushort)data.Length));
            lst.AddRange(data);
            data = lst.ToArray();
            var header = new byte[4];
            // The reply must echo these first four bytes, so a reply to another transaction is not
            // accepted.
            System.Array.Copy(data, 0, header, 0, 4);
            var dr = new DataReceiveCheckerExtracter(header);
            var rec = this.Client.SendCommand(data, dr, WAIT_FOR_ANSWER);
            if (rec == null) return System.Tuple.Create(new Result(ResultType.ConnectionError), (byte[])null);
            // An empty array from Client means no connection, a cancel or a failed exchange with
            // no bytes received.
            if (rec.Length == 0) return System.Tuple.Create(new Result(ResultType.NotResponse), (byte[])null);
            data = dr.Extract(rec);
            // Extract fails on a partial or mismatched reply, which is reported as a format error.
            if (data == null) return System.Tuple.Create(new Result(ResultType.FormatError), (byte[])null);
            return System.Tuple.Create(new Result(ResultType.Ok), data);
        }

        public override string ToString()
        {
            return string.Format("TCP: '{0}', {1}", this.IP, this.Port);
        }

        protected void KeepAliveLoop()
        {
            // Seconds to milliseconds, e.g. 30 becomes 30000.
            var timeout = TimeoutKeepAliveLoopSecond * 1000;

            new System.Threading.Thread(() =>
            {
                while (this.IsOpen)
                {
                    System.Threading.Thread.Sleep(100);

                    ResultType t = ResultType.Ok;

                    // lasttime starts at zero, so unless a command has already run, the first
                    // pass, about 100 ms after Open, sends a keep-alive.
                    if ((System.DateTime.Now.Ticks - this.lasttime) / System.TimeSpan.TicksPerMillisecond > timeout && IsOpen)
                    {
                        lock (objLock)
                        {
                            if (IsOpen)
                            {
                                System.Diagnostics.Trace.WriteLine("Send 'Keep Alive'");
                                var (r, _) = CommandKeepAliveLoop.Execute(this);
                                t = r.Type;
                            }
                        }
                        // Closing makes IsOpen false, which ends this loop.
                        if (t != ResultType.Ok && this.IsOpen)
                        {
                            this.Close();
                        }
                    }
                }
            }).Start();

        }
    }
}
