/*
 * Checks a byte list for finished reception, returning a nullable bool, and extracts a byte array
 * from received data.
 */
using System.Collections.Generic;


namespace RALNORIA.Base.ModbusConnection
{
    public interface IDataReceiveCheckerExtracter
    {
        bool? IsFinishedReceive(List<byte> data);

        byte[] Extract(byte[] data);
    }
}
