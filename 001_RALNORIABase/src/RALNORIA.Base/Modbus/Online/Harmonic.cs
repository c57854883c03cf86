/*
 * Reads 40 harmonic values for one HarmonicType as input registers at the address its descriptions
 * give. Each pair of registers is decoded as a big-endian float, and the values are served by
 * order 1 to 40.
 */
using System;
using RALNORIA.Base.ModbusConnection;

namespace RALNORIA.Base.Modbus.Online
{
    public class Harmonic
    {
        CommandReadFunction4 cmd;
        float[] data;

        public Harmonic(byte netNumber, HarmonicType type)
        {
            HarmonicTypeInfo ti = new HarmonicTypeInfo(type);

            // 40 floats need 80 registers of 2 bytes each, so the answer carries 160 data bytes.
            cmd = new CommandReadFunction4(netNumber, ti.Address, 40 * 2);
        }

        public bool Read(DeviceConnection dc)
        {
            Result r;
            byte[] d;

            (r, d) = cmd.Execute(dc);

            if (r.Type == ResultType.Ok)
            {
                data = new float[40];
                for (int i = 0; i < 40; i++)
                {
                    data[i] = BigEndian.ToFloat32(d, i * 4);
                }

                return true;
            }

            data = null;

            return false;
        }

        public float this[byte index]
        {
            get
            {
                // After a failed read the values are cleared, so every index reads 0, as does any
                // index outside 1 to 40.
                if ((data == null) || (index < 1) || (index > 40)) return 0.0f;

                return data[index - 1];
            }
        }
    }
}
