/*
 * Base for Modbus requests. Subclasses fill a per-command payload buffer through the big-endian
 * Add helpers. BuildModbusData puts the net number, the function code and the big-endian address
 * in front of that payload. Execute hands the command to a DeviceConnection and then lets the
 * subclass check the answer. No checksum is appended here.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using RALNORIA.Base.ModbusConnection;

namespace RALNORIA.Base.Modbus
{
    public abstract class CommandBase
    {
        public CommandBase(byte netNumber, byte function, ushort address)
        {
            Function = function;
            NetNumber = netNumber;
            Address = address;
        }

        public byte Function { get; private set; }
        public byte NetNumber { get; private set; }
        public ushort Address { get; private set; }

        /// <summary>
        /// Holds the payload bytes of this command; subclasses call ResetBytes before filling it,
        /// so the bytes of earlier builds are not added twice.
        /// </summary>
        List<byte> lst = new List<byte>();

        protected virtual byte[] BuildModbusDataInternal()
        {
            return GetBytes().ToArray();
        }

        /// <summary>
        /// The frame is net number, function, address high byte, address low byte, then the
        /// payload: net 1, function 3, address 0x0010 and count 2 give 01 03 00 10 00 02.
        /// </summary>
        public byte[] BuildModbusData()
        {
            byte[] internalData = BuildModbusDataInternal();

            List<byte> data = new List<byte>(internalData.Length + 6) { NetNumber, Function };
            data.AddRange(BigEndian.GetBytes(Address));
            data.AddRange(internalData);

            return data.ToArray();
        }

        protected void ResetBytes()
        {
            lst.Clear();
        }

        protected ReadOnlyCollection<byte> GetBytes()
        {
            return lst.AsReadOnly();
        }

        protected void Add(byte[] data)
        {
            lst.AddRange(data);
        }

        protected void Add(ushort value)
        {
            lst.AddRange(BigEndian.GetBytes(value));
        }

        protected void Add(uint value)
        {
            lst.AddRange(BigEndian.GetBytes(value));
        }

        protected void Add(short value)
        {
            lst.AddRange(BigEndian.GetBytes(value));
        }

        protected void Add(int value)
        {
            lst.AddRange(BigEndian.GetBytes(value));
        }

        protected void Add(float value)
        {
            lst.AddRange(BigEndian.GetBytes(value));
        }

        /// <summary>
        /// Only an Ok result from the connection reaches Interpreter; any other result comes back
        /// unchanged, together with whatever data the connection returned.
        /// </summary>
        public Tuple<Result, byte[]> Execute(DeviceConnection dc)
        {
            Result r;
            byte[] d;

            (r, d) = dc.SendAndReceive(this);

            if (r.Type == ResultType.Ok) return Interpreter(r, d);

            return Tuple.Create(r, d);
        }

       
        /// <summary>
        /// The default accepts only a 4-byte answer and then returns empty data; any other length
        /// becomes InterpretAnswerError, and the raw bytes are kept with it.
        /// </summary>
        protected virtual Tuple<Result, byte[]> Interpreter(Result res, byte[] data)
        {
            if ((res.Type == ResultType.Ok) && (data.Length == 4))
            {
                return Tuple.Create(res, new byte[0]);
            }

            return Tuple.Create(new Result(ResultType.InterpretAnswerError), data);
        }
    }
}
