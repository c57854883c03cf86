/*
 * Holds whether maximum-demand current is rated from the CT or from a fuse, and the fuse rating in
 * amperes. These go in registers 1022 and 1023, in that order, for Read, Write and WriteArray, and
 * EqualWith compares both.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace RALNORIA.Base.Modbus.Config
{
    public class MaxDemandCurrent : ConfigChild
    {
        public enum Calculation : ushort
        {
            [Description("CT Rating")]
            CtRating,
            [Description("Fuse Rating")]
            FuseRating
        }

        private const int ADDRESS = 1022;

        /// <summary>
        /// Starts at 5, the lowest rating the setter accepts.
        /// </summary>
        private ushort _fuseRatingAmpere;

        public MaxDemandCurrent()
        {
            _fuseRatingAmpere = 5;
        }

        public Calculation CalculationType { get; set; }

        public ushort FuseRatingAmpere
        {
            get => _fuseRatingAmpere;
            // A value outside 5 to 6000 is ignored without error, and the previous rating stays.
            set
            {
                if (value >= 5 && value <= 6000)
                    _fuseRatingAmpere = value;
            }
        }

        /// <summary>
        /// Sets the field directly, so a rating from the device is kept even outside the setter's
        /// range. The type comes from the second byte of register 1022, and the rating from both
        /// bytes of 1023.
        /// </summary>
        internal override void Read(int baseAddress, byte[] data)
        {
            int address = ADDRESS - baseAddress;
            address *= 2;
            CalculationType = ((Calculation)data[address + 1]);
            address += 2;
            _fuseRatingAmpere = BigEndian.ToUInt16(data, address);
            address += 2;
        }

        /// <summary>
        /// Sends the type to 1022 and the rating to 1023, both addressed to netNumber.
        /// </summary>
        internal override CommandWriteFunction6[] Write(byte netNumber)
        {
            var list = new List<CommandWriteFunction6>();
            ushort address = ADDRESS;
            list.Add(new CommandWriteFunction6(netNumber, address, (ushort)CalculationType));
            address++;
            list.Add(new CommandWriteFunction6(netNumber, address, _fuseRatingAmpere));
            address++;
            return list.ToArray();
        }

        /// <summary>
        /// Indexes in registers, so baseAddress 1000 fills array[22] and array[23].
        /// </summary>
        internal override void WriteArray(int baseAddress, ushort[] array)
        {
            int address = ADDRESS - baseAddress;
            array[address] = (ushort)CalculationType; address++;
            array[address] = _fuseRatingAmpere; address++;
        }

        internal override bool SendSaveConfig { get { return true; } }
        internal override bool LoadSaveInFile { get { return true; } }

        /// <summary>
        /// True only when cc is exactly a MaxDemandCurrent and both values match.
        /// </summary>
        public override bool EqualWith(ConfigChild cc)
        {
            if (cc == null)
                return false;
            if (cc.GetType() != typeof(MaxDemandCurrent))
                return false;
            MaxDemandCurrent item = cc as MaxDemandCurrent;
            bool equal = true;
            equal &= item.CalculationType == CalculationType;
            equal &= item.FuseRatingAmpere == FuseRatingAmpere;
            return equal;
        }
    }
}
