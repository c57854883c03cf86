/*
 * Reads Count input registers from Address with Modbus function 4 and sends the count as the
 * payload. An answer passes only when it holds a leading byte count equal to Count × 2 plus
 * exactly that many bytes, and the count byte is then removed.
 */
using System;
using System.Linq;
using RALNORIA.Base.ModbusConnection;

namespace RALNORIA.Base.Modbus
{
    public class CommandReadFunction4 : CommandBase
    {
        public ushort Count { get; protected set; }
        public CommandReadFunction4(byte netNumber, ushort address, ushort count) : base(netNumber, 4, address)
        {
            Count = count;

            ResetBytes();

            Add(count);
        }

        protected override Tuple<Result, byte[]> Interpreter(Result res, byte[] data)
        {
            // With Count 80 the answer must be 161 bytes whose first byte is 160, and the 160
            // register bytes are returned.
            if ((res.Type == ResultType.Ok) && (data.Length == (Count * 2 + 1)) && (data[0] == Count * 2))
            {
                var t = data.ToList();
                t.RemoveAt(0);

                return Tuple.Create(res, t.ToArray());
            }

            return Tuple.Create(new Result(ResultType.InterpretAnswerError), data);
        }
    }
}
