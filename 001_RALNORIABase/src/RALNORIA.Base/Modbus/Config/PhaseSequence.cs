/*
 * Maps the expected phase order, A-B-C or A-C-B, onto register 1372. Read, Write and WriteArray
 * move that one register, and EqualWith compares it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace RALNORIA.Base.Modbus.Config
{
    public class PhaseSequence : ConfigChild
    {
        /// <summary>
        /// Sent as ABC 0 and ACB 1.
        /// </summary>
        public enum PhaseSequenceType : ushort
        {
            [Description("A-B-C")]
            ABC,
            [Description("A-C-B")]
            ACB
        }

        private const int ADDRESS = 1372;

        public PhaseSequence()
        {
        }

        public PhaseSequenceType Type { get; set;  }

        /// <summary>
        /// Uses only the second byte of the register, which is byte 745 for baseAddress 1000. Any
        /// value other than 0 or 1 casts to an unnamed member.
        /// </summary>
        internal override void Read(int baseAddress, byte[] data)
        {
            int address = ADDRESS - baseAddress;
            address *= 2;
            Type = (PhaseSequenceType)data[address + 1];
            address += 2;
        }

        internal override CommandWriteFunction6[] Write(byte netNumber)
        {
            var list = new List<CommandWriteFunction6>();
            ushort address = ADDRESS;
            list.Add(new CommandWriteFunction6(netNumber, address, (ushort)Type));
            address++;
            return list.ToArray();
        }

        /// <summary>
        /// Indexes in registers, so the array must reach index 1372 minus baseAddress.
        /// </summary>
        internal override void WriteArray(int baseAddress, ushort[] array)
        {
            int address = ADDRESS - baseAddress;
            array[address] = (ushort)Type; address++;
        }

        internal override bool SendSaveConfig { get { return true; } }
        internal override bool LoadSaveInFile { get { return true; } }

        /// <summary>
        /// Requires exactly type PhaseSequence and the same Type.
        /// </summary>
        public override bool EqualWith(ConfigChild cc)
        {
            if (cc == null)
                return false;
            if (cc.GetType() != typeof(PhaseSequence))
                return false;
            PhaseSequence item = cc as PhaseSequence;
            bool equal = true;
            equal &= item.Type == Type;
            return equal;
        }
    }
}
