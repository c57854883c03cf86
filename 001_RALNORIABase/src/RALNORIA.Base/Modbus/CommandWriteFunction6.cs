/*
 * Writes one register with Modbus function 6: the payload is just the value in big-endian, and the
 * answer is checked by the base's 4-byte rule.
 */
using RALNORIA.Base.ModbusConnection;

namespace RALNORIA.Base.Modbus
{
    public class CommandWriteFunction6 : CommandBase
    {
        public ushort Value { get; protected set; }

        public CommandWriteFunction6(byte netNumber, ushort address, ushort value) : base(netNumber, 6, address)
        {
            Value = value;

            ResetBytes();
            Add(Value);
        }
    }
}
