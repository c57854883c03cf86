/*
 * Writes several registers from raw bytes with Modbus function 16. The constructor rejects empty
 * or odd-length data with an Exception and sets the word count to half the byte count, so 6 bytes
 * write 3 registers.
 */
using System;
using RALNORIA.Base.ModbusConnection;

namespace RALNORIA.Base.Modbus
{
    public class CommandWriteFunction16 : CommandWriterMultiRegisterBase
    {
        public byte[] Data { get; protected set; }
        public CommandWriteFunction16(byte netNumber, ushort address, byte[] data) : base(netNumber, 16, address)
        {
            Data = data;

            if ((data.Length == 0) || ((data.Length % 2) != 0)) throw new Exception("Invalid length of 'data'");

            CountWordToWrite = (ushort)(data.Length / 2);
        }


        /// <summary>
        /// Refills the payload from Data on each build; the base class then puts the word count and
        /// byte count in front of it.
        /// </summary>
        protected override byte[] BuildModbusDataInternal()
        {
            ResetBytes();
            Add(Data);

            return base.BuildModbusDataInternal();
        }


    }
}
