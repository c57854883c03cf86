/*
 * Sends a request with any function code and a raw payload. Data is copied into the payload at
 * each build with no count in front, and answers use the base's 4-byte check.
 */
using System.Linq;
using RALNORIA.Base.ModbusConnection;

namespace RALNORIA.Base.Modbus
{
    public class Unformat : CommandBase
    {

        public byte[] Data { get; set; }

        public Unformat(byte netNumber, byte function, ushort address, byte[] data) : base(netNumber, function, address)
        {
            Data = data;
        }

        protected override byte[] BuildModbusDataInternal()
        {

            ResetBytes();
            Add(Data);

            return GetBytes().ToArray();
        }


    }
}
