/*
 * Reads a device's serial number as 7 holding registers from address 993. It keeps the low byte of
 * each register and stops at the first byte that is not an ASCII digit.
 */
using System;
using System.Collections.Generic;
using System.Text;
using RALNORIA.Base.ModbusConnection;

namespace RALNORIA.Base.Modbus
{
    public class Serial
    {
        public byte NetNumber { get; private set; }
        public string Value { get; protected set; }

        public Serial(byte netNumber)
        {
            NetNumber = netNumber;
            Value = string.Empty;
        }


        protected void OnProgress(ProgressEventArgs e)
        {
            Progress?.Invoke(this, e);
        }

        public event EventHandler<ProgressEventArgs> Progress;



        public bool Read(DeviceConnection dc)
        {
            CommandReadFunction3 f = new CommandReadFunction3(NetNumber, 993, 7);
            Result r;
            byte[] d;

            (r, d) = f.Execute(dc);

            // A failed read, or an answer other than 14 bytes, returns false and leaves Value as
            // it was.
            if ((r.Type != ResultType.Ok) || (d.Length != 14)) return false;

            List<byte> t = new List<byte>();

            // The low bytes sit at the odd indexes of the big-endian register pairs, so registers
            // 0x0031 0x0032 0x0000 give "12".
            for (int i = 0; i < 7; i++)
            {
                byte b = d[i * 2 + 1];

                if ((b >= 0x30) && (b <= 0x39)) t.Add(b);
                else break;
            }

            d = t.ToArray();
            Value = Encoding.ASCII.GetString(d);

            return true;
        }
    }
}
