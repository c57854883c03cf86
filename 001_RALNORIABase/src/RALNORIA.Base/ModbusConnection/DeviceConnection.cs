/*
 * Provides the shared send path for device connections: SendAndReceive spaces commands at least
 * 100 ms apart, calls the transport-specific SendAndReceiveInternal, then checks the reply's
 * address and function bytes and returns the payload after them. GetStringOfEnum reads an enum
 * value's Description attribute.
 */
using System;
using System.Linq;
using RALNORIA.Base.Modbus;
namespace RALNORIA.Base.ModbusConnection
{
    public abstract class DeviceConnection
    {
        private static int MIN_DELAY_BETWEEN_COMMANDS = 100;
        protected long lasttime;
        protected int waitForReadWrite;

        public abstract void Open();

        public abstract void Close();

        public abstract bool IsOpen { get; }

        public bool WaitFinishReadWrite
        {
            get { return waitForReadWrite > 0; }
        }

        protected abstract System.Tuple<Result, byte[]> SendAndReceiveInternal(CommandBase cmd);

        internal System.Tuple<Result, byte[]> SendAndReceive(CommandBase cmd)
        {
            long now = System.DateTime.Now.Ticks;
            // 100 ms is 1,000,000 ticks; if the last exchange ended 40 ms ago, the thread sleeps
            // 60 ms plus 1.
            long minticks = MIN_DELAY_BETWEEN_COMMANDS * System.TimeSpan.TicksPerSecond / 1000;
            // Counts exchanges in progress; WaitFinishReadWrite is true while it is above zero.
            waitForReadWrite++;
            if (now < (lasttime + minticks))
            {
                System.Threading.Thread.Sleep((int)((lasttime + minticks - now) / System.TimeSpan.TicksPerMillisecond + 1));
            }
            var (r, data) = SendAndReceiveInternal(cmd);
            // Set after every exchange, failed or not; the TCP keep-alive loop measures idle time
            // from it.
            lasttime = System.DateTime.Now.Ticks;
            waitForReadWrite--;
            if (r.Type == ResultType.Ok)
            {
                var lst = data.ToList();
                lst.RemoveAt(0);
                lst.RemoveAt(0);

                if (data[0] != cmd.NetNumber)
                    return System.Tuple.Create(new Result(ResultType.ResponseError), (byte[])null);
                // Bit 7 of the function byte marks an error reply: for function 3, a reply 0x01,
                // 0x83, 0x02 passes this check, fails the next, and returns a Result built from
                // the byte 0x02.
                if ((data[1] & 0x7F) != cmd.Function)
                    return System.Tuple.Create(new Result(ResultType.ResponseError), (byte[])null);
                if (data[1] != cmd.Function)
                    return System.Tuple.Create(new Result(data[2]), (byte[])null);
                return System.Tuple.Create(r, lst.ToArray());
            }
            return System.Tuple.Create(r, data);
        }
    }

    internal static class GetStringOfEnumExtension
    {
        /// <summary>
        /// Falls back to the value's name when no Description attribute is present.
        /// </summary>
        internal static string GetStringOfEnum(this System.Enum value)
        {
            var fi = value.GetType().GetField(value.ToString());
            var arr = fi.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false) as System.ComponentModel.DescriptionAttribute[];
            if (arr.Length == 0)
            {
                return value.ToString();
            }
            return arr[0].Description;
        }
    }

}
