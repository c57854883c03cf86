/*
 * Converts a byte between packed BCD, with the tens digit in the high nibble and the units in the
 * low nibble, and plain binary: 0x42 becomes 42 and 42 becomes 0x42.
 */
namespace RALNORIA.Base
{
    public static class BCD
    {
        public static byte FromBCD(byte value)
        {
            byte msb = (byte)(value & 0xF0);
            byte lsb = (byte)(value & 0x0F);

            return (byte)(((msb >> 4) * 10) + lsb);
        }

        public static byte ToBCD(byte value)
        {
            byte msb = (byte)(value / 10);
            byte lsb = (byte)(value % 10);

            return (byte)((msb << 4) + lsb);
        }
    }
}
