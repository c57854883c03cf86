/*
 * Computes the Modbus CRC-16 over byte arrays or lists, bit by bit, with the reflected polynomial
 * 0xA001 and the start value 0xFFFF. It also hands out transaction ids from a single process-wide
 * counter guarded by a lock. The whole-buffer overloads forward to the ranged ones, and the two
 * ranged bodies differ only in the buffer type.
 */
using System;
using System.Collections.Generic;

namespace RALNORIA.Base.Modbus
{
    public static class ModbusCrcExtension
    {
        public static ushort CalculateCrcModbus(this byte[] buf)
        {
            return CalculateCrcModbus(buf, 0, buf.Length);
        }

        public static ushort CalculateCrcModbus(this List<byte> buf)
        {
            return CalculateCrcModbus(buf, 0, buf.Count);
        }

        #region "Native Code"

        private const ushort POLY = 0xA001;

        /// <summary>
        /// length becomes an end index, so start 2 and length 3 cover indexes 2, 3 and 4. The ASCII
        /// text 123456789 gives 0x4B37.
        /// </summary>
        public static ushort CalculateCrcModbus(this byte[] buf, int start, int length)
        {
            ushort crc = 0xFFFF;

            length += start;

            for (int i = start; i < length; i++)
            {
                ushort temp = buf[i];

                crc ^= temp;

                // For each data bit the register shifts right, and the polynomial is applied when
                // the bit shifted out was 1.
                for (int y = 0; y < 8; y++)
                {

                    bool b = ((crc & 0x0001) == 0x0001);

                    crc >>= 1;

                    if (b)
                    {
                        crc ^= POLY;
                    }
                }

            }

            return crc;
        }

        public static ushort CalculateCrcModbus(this List<byte> buf, int start, int length)
        {
            ushort crc = 0xFFFF;

            length += start;

            for (int i = start; i < length; i++)
            {
                ushort temp = buf[i];

                crc ^= temp;

                for (int y = 0; y < 8; y++)
                {

                    bool b = ((crc & 0x0001) == 0x0001);

                    crc >>= 1;

                    if (b)
                    {
                        crc ^= POLY;
                    }
                }

            }

            return crc;
        }

        #endregion
    }

    /// <summary>
    /// Ids start at 1 and wrap to 0 after 65535 in the default unchecked context. The lock makes
    /// the increment and its read one step, so two callers cannot get the same id from one
    /// increment.
    /// </summary>
    internal sealed class ModbusTransactionIdGenerator
    {
        private static readonly Lazy<ModbusTransactionIdGenerator> lazy = new Lazy<ModbusTransactionIdGenerator>(() => new ModbusTransactionIdGenerator());

        private ushort id;
        private object objLock = new object();

        private ModbusTransactionIdGenerator() { }

        private static ModbusTransactionIdGenerator Instance
        {
            get
            {
                return lazy.Value;
            }
        }

        public static ushort NewId()
        {
            var gen = Instance;

            lock (gen.objLock)
            {
                gen.id++;
                return gen.id;
            }



        }
    }
}
