/*
 * Recognises the end of a serial reply and strips its checksum: a reply is complete when its first
 * byte is the command's NetNumber and its last two bytes equal the little-endian Modbus CRC of all
 * bytes before them.
 */
using System.Linq;
using RALNORIA.Base.Modbus;
namespace RALNORIA.Base.ModbusConnection.Com
{
    internal class DataReceiveCheckerExtracter: IDataReceiveCheckerExtracter
    {
        CommandBase cmd;

        public DataReceiveCheckerExtracter(CommandBase cmd)
        {
            this.cmd = cmd;
            if (cmd == null) throw new System.ArgumentNullException("cmd");
        }


        public bool? IsFinishedReceive(System.Collections.Generic.List<byte> data)
        {
            // Five bytes or fewer, or a CRC that does not match yet, return null so more bytes are
            // awaited; a wrong first byte returns false at once.
            if (data.Count > 4)
            {
                var len = data.Count - 2;

                if (data[0] != cmd.NetNumber)
                {
                    return false;
                }

                var sum = LittleEndian.GetBytes(ModbusCrcExtension.CalculateCrcModbus(data, 0, len));

                if (data[len] == sum[0] && data[len + 1] == sum[1])
                {
                    return true;
                }
            }
            return null;
        }

        public byte[] Extract(byte[] data)
        {
            if (data.Length < 5) return null;
            if (IsFinishedReceive(data.ToList()) != true) return null;
            // Only the two CRC bytes are dropped; address and function bytes stay for
            // SendAndReceive to check.
            var rec = new byte[data.Length-2];
            System.Array.Copy(data, 0, rec, 0, rec.Length);
            return rec;
        }

    }
}
