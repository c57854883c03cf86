/*
 * Maps the transformer turn settings onto registers 1012 to 1015. The primary value is split
 * across two registers, low word first, followed by the secondary value and a register written as
 * 0. Read rebuilds the 32-bit primary from its two words, and Write and WriteArray split it again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RALNORIA.Base.Modbus.Config
{
    public class PT : ConfigChild
    {
        private const int ADDRESS = 1012;

        /// <summary>
        /// Both start at 100, the lowest value either setter accepts.
        /// </summary>
        public PT()
        {
            _primaryTurn = 100;
            _secondaryTurn = 100;
        }

        private ulong _primaryTurn;
        private ulong _secondaryTurn;

        public ulong PrimaryTurn
        {
            get => _primaryTurn;
            // Accepts 100 to 400000, and any other value is ignored.
            set
            {
                if (value >= 100 && value <= 400000)
                    _primaryTurn = value;
            }
        }

        public ulong SecondaryTurn {
            get => _secondaryTurn;
            // Accepts only 100 to 200, and any other value leaves the old one.
            set
            {
                if (value >= 100 && value <= 200)
                    _secondaryTurn = value;
            }
        }

        internal override void Read(int baseAddress, byte[] data)
        {
            int address = ADDRESS - baseAddress;
            address *= 2;

            // The low word comes first on the device, so the two words are swapped into temp, high
            // then low, before being read as one 32-bit value. For 400000, the registers hold 6784
            // and 6, and temp gives 6 × 65536 + 6784.
            byte[] temp = new byte[4];
            ushort t1 = BigEndian.ToUInt16(data, address);
            Array.Copy(BigEndian.GetBytes(BigEndian.ToUInt16(data, address + 2)), 0, temp, 0, 2);
            Array.Copy(BigEndian.GetBytes(t1), 0, temp, 2, 2);
            _primaryTurn = BigEndian.ToUInt32(temp, 0);
            address += 4;

            // The secondary uses both bytes of register 1014, and register 1015 is not read.
            _secondaryTurn = BigEndian.ToUInt16(data, address);
            address += 2;
        }

        internal override CommandWriteFunction6[] Write(byte netNumber)
        {
            var list = new List<CommandWriteFunction6>();
            ushort address = ADDRESS;
            // Low word first: 400000 % 65536 is 6784, then 400000 / 65536 is 6.
            list.Add(new CommandWriteFunction6(netNumber, address, (ushort)(_primaryTurn % 65536)));
            address++;
            list.Add(new CommandWriteFunction6(netNumber, address, (ushort)(_primaryTurn / 65536)));
            address++;
            list.Add(new CommandWriteFunction6(netNumber, address, (ushort)_secondaryTurn));
            address++;
            // Register 1015 always gets 0.
            list.Add(new CommandWriteFunction6(netNumber, address, (ushort)0));
            address++;
            return list.ToArray();
        }

        internal override void WriteArray(int baseAddress, ushort[] array)
        {
            int address = ADDRESS - baseAddress;
            // Same split as Write, so baseAddress 1000 fills array[12] to array[15].
            array[address] = (ushort)(_primaryTurn % 65536); address++;
            array[address] = (ushort)(_primaryTurn / 65536); address++;
            array[address] = (ushort)_secondaryTurn; address++;
            array[address] = (ushort)0; address++;
        }

        internal override bool SendSaveConfig { get { return true; } }
        internal override bool LoadSaveInFile { get { return true; } }

        /// <summary>
        /// True only when cc is exactly a PT and both turns match.
        /// </summary>
        public override bool EqualWith(ConfigChild cc)
        {
            if (cc == null)
                return false;
            if (cc.GetType() != typeof(PT))
                return false;
            PT item = cc as PT;
            bool equal = true;
            equal &= item.PrimaryTurn == PrimaryTurn;
            equal &= item.SecondaryTurn == SecondaryTurn;
            return equal;
        }
    }
}
