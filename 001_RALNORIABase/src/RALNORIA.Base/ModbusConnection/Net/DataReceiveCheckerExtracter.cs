/*
 * Recognises a complete Modbus TCP reply by its 6-byte header: its first bytes must echo the
 * request's header, and bytes 4-5 hold the big-endian count of bytes that follow. Extract returns
 * those following bytes.
 */
using System.Linq;
using RALNORIA.Base.Modbus;
namespace RALNORIA.Base.ModbusConnection.Net
{
    internal class DataReceiveCheckerExtracter: IDataReceiveCheckerExtracter
    {
        byte[] header;
        public DataReceiveCheckerExtracter(byte[] header)
        {
            this.header = header;
            if (header == null) throw new System.ArgumentNullException("header");
            if (header.Length == 0) throw new System.ArgumentException("header");
        }

        public bool? IsFinishedReceive(System.Collections.Generic.List<byte> data)
        {
            if (data.Count >= 6)
            {
                for (int n = 0; n < header.Length; n++)
                {
                    // A mismatch returns false at once.
                    if (data[n] != header[n]) return false;
                }

                ushort len = BigEndian.ToUInt16(data.ToArray(), 4);

                // E.g. a length field of 5 needs 11 bytes in all; extra bytes still count as
                // complete and Extract ignores them.
                if (data.Count < len + 6)
                {
                    return null;
                }
                else
                {
                    return true;
                }
            }
            return null;
        }

        public byte[] Extract(byte[] data)
        {
            if (data.Length < 6) return null;
            if (IsFinishedReceive(data.ToList()) != true) return null;
            ushort len = BigEndian.ToUInt16(data,4);
            var rec = new byte[len];
            System.Array.Copy(data, 6, rec, 0, len);
            return rec;
        }
    }
}
