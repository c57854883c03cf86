/*
 * Base for multi-register writes. The payload is sent as the big-endian word count, then a
 * one-byte byte count, then the bytes themselves. Subclasses set CountWordToWrite and fill the
 * payload before the build, so 4 bytes and 2 words give 00 02 04 followed by the data.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RALNORIA.Base.ModbusConnection;

namespace RALNORIA.Base.Modbus
{
    public abstract class CommandWriterMultiRegisterBase : CommandBase
    {
        protected ushort CountWordToWrite { get; set; }

        public CommandWriterMultiRegisterBase(byte netNumber, byte function, ushort address) : base(netNumber, function, address)
        {


        }

        protected override byte[] BuildModbusDataInternal()
        {
            List<byte> data = new List<byte>();
            byte[] dataList = GetBytes().ToArray();

            data.AddRange(BigEndian.GetBytes(CountWordToWrite));
            data.Add((byte)(dataList.Length));
            data.AddRange(dataList);

            return data.ToArray();
        }
    }
}
