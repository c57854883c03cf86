/*
 * Converts numbers to and from little-endian byte order whatever the host is, reversing only when
 * the host itself is big-endian, so on little-endian hosts the BitConverter bytes pass through
 * unchanged. Readers copy their bytes into a fresh array first, so the caller's buffer is left as
 * it was. There is no float reader in this class.
 */
using System;
using System.Linq;
using System.Text;

namespace RALNORIA.Base
{
    public static class LittleEndian
    {
        /// <summary>
        /// Each GetBytes overload returns a new array with the least significant byte first, so
        /// (ushort)0x1234 gives 34 12; float and double give their IEEE 754 bytes in that same
        /// order.
        /// </summary>
        public static byte[] GetBytes(short value)
        {
            byte[] data = BitConverter.GetBytes(value);

            if (!BitConverter.IsLittleEndian) Array.Reverse(data);

            return data;
        }

        public static byte[] GetBytes(ushort value)
        {
            byte[] data = BitConverter.GetBytes(value);

            if (!BitConverter.IsLittleEndian) Array.Reverse(data);

            return data;
        }

        public static byte[] GetBytes(int value)
        {
            byte[] data = BitConverter.GetBytes(value);

            if (!BitConverter.IsLittleEndian) Array.Reverse(data);

            return data;
        }

        public static byte[] GetBytes(uint value)
        {
            byte[] data = BitConverter.GetBytes(value);

            if (!BitConverter.IsLittleEndian) Array.Reverse(data);

            return data;
        }

        public static byte[] GetBytes(long value)
        {
            byte[] data = BitConverter.GetBytes(value);

            if (!BitConverter.IsLittleEndian) Array.Reverse(data);

            return data;
        }

        public static byte[] GetBytes(ulong value)
        {
            byte[] data = BitConverter.GetBytes(value);

            if (!BitConverter.IsLittleEndian) Array.Reverse(data);

            return data;
        }

        public static byte[] GetBytes(float value)
        {
            byte[] data = BitConverter.GetBytes(value);

            if (!BitConverter.IsLittleEndian) Array.Reverse(data);

            return data;
        }

        public static byte[] GetBytes(double value)
        {
            byte[] data = BitConverter.GetBytes(value);

            if (!BitConverter.IsLittleEndian) Array.Reverse(data);

            return data;
        }

        /// <summary>
        /// Each reader takes exactly its type's size from startIndex, so ToUInt32 on bytes 78 56 34
        /// 12 at offset 0 gives 0x12345678. Array.Copy throws when fewer bytes remain after
        /// startIndex or when the buffer is null.
        /// </summary>
        public static UInt64 ToUInt64(byte[] data, int startIndex = 0)
        {
            byte[] actual = new byte[8];
            Array.Copy(data, startIndex, actual, 0, 8);

            if (!BitConverter.IsLittleEndian) Array.Reverse(actual);

            return BitConverter.ToUInt64(actual, 0);
        }

        public static Int64 ToInt64(byte[] data, int startIndex = 0)
        {
            byte[] actual = new byte[8];
            Array.Copy(data, startIndex, actual, 0, 8);

            if (!BitConverter.IsLittleEndian) Array.Reverse(actual);

            return BitConverter.ToInt64(actual, 0);
        }

        public static UInt32 ToUInt32(byte[] data, int startIndex = 0)
        {
            byte[] actual = new byte[4];
            Array.Copy(data, startIndex, actual, 0, 4);

            if (!BitConverter.IsLittleEndian) Array.Reverse(actual);

            return BitConverter.ToUInt32(actual, 0);
        }

        public static Int32 ToInt32(byte[] data, int startIndex = 0)
        {
            byte[] actual = new byte[4];
            Array.Copy(data, startIndex, actual, 0, 4);

            if (!BitConverter.IsLittleEndian) Array.Reverse(actual);

            return BitConverter.ToInt32(actual, 0);
        }

        public static UInt16 ToUInt16(byte[] data, int startIndex = 0)
        {
            byte[] actual = new byte[2];
            Array.Copy(data, startIndex, actual, 0, 2);

            if (!BitConverter.IsLittleEndian) Array.Reverse(actual);

            return BitConverter.ToUInt16(actual, 0);
        }

        /// <summary>
        /// Signed readers give the two's complement value, so FF FF gives -1 here while ToUInt16 on
        /// the same bytes gives 65535.
        /// </summary>
        public static Int16 ToInt16(byte[] data, int startIndex = 0)
        {
            byte[] actual = new byte[2];
            Array.Copy(data, startIndex, actual, 0, 2);


            if (!BitConverter.IsLittleEndian) Array.Reverse(actual);

            return BitConverter.ToInt16(actual, 0);
        }
    }
}
