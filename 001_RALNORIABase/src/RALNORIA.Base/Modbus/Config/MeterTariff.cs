/*
 * Maps a time-of-use tariff onto twenty registers, 1026 to 1045. There are six zones, two each of
 * low, peak and normal, and each is stored as an enable flag, an hour and a minute. A day-off flag
 * and the day off follow. Read, Write, WriteArray and EqualWith all walk this same order, so a new
 * value must take the same position in all four. The hour and minute setters refuse out-of-range
 * values, while Read fills the backing fields straight from the device.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace RALNORIA.Base.Modbus.Config
{
    public class MeterTariff : ConfigChild
    {
        /// <summary>
        /// Sent as its position, from Sunday 0 to Saturday 6. Read casts any byte, so a value above
        /// 6 gives an unnamed Day.
        /// </summary>
        public enum Day : ushort
        {
            [Description("Sunday")]
            Sunday,
            [Description("Monday")]
            Monday,
            [Description("Tuesday")]
            Tuesday,
            [Description("Wednesday")]
            Wednesday,
            [Description("Thursday")]
            Thursday,
            [Description("Friday")]
            Friday,
            [Description("Saturday")]
            Saturday
        }

        /// <summary>
        /// This is the register of LowZone1Enable, and each later value takes the next register.
        /// </summary>
        private const int ADDRESS = 1026;
        /// <summary>
        /// Read writes these backing fields directly, so device values skip the setter checks.
        /// </summary>
        private ushort _lowZone1Hour;
        private ushort _lowZone1Minute;
        private ushort _lowZone2Hour;
        private ushort _lowZone2Minute;
        private ushort _peakZone1Hour;
        private ushort _peakZone1Minute;
        private ushort _peakZone2Hour;
        private ushort _peakZone2Minute;
        private ushort _normalZone1Hour;
        private ushort _normalZone1Minute;
        private ushort _normalZone2Hour;
        private ushort _normalZone2Minute;

        /// <summary>
        /// All twelve times start at 00:00. The flags and DayOffDay keep their defaults of false
        /// and Sunday.
        /// </summary>
        public MeterTariff()
        {
            _lowZone1Hour = 0;
            _lowZone1Minute = 0;
            _lowZone2Hour = 0;
            _lowZone2Minute = 0;
            _peakZone1Hour = 0;
            _peakZone1Minute = 0;
            _peakZone2Hour = 0;
            _peakZone2Minute = 0;
            _normalZone1Hour = 0;
            _normalZone1Minute = 0;
            _normalZone2Hour = 0;
            _normalZone2Minute = 0;
        }

        /// <summary>
        /// The first low zone uses registers 1026 for the flag, 1027 for the hour and 1028 for the
        /// minute.
        /// </summary>
        public bool LowZone1Enable { get; set; }

        public ushort LowZone1Hour
        {
            get => _lowZone1Hour;
            // An hour outside 0 to 23 is dropped silently, and the old hour remains.
            set
            {
                if (value >= 0 && value <= 23)
                    _lowZone1Hour = value;
            }
        }

        public ushort LowZone1Minute
        {
            get => _lowZone1Minute;
            // A minute above 59 is ignored the same way, leaving the previous minute.
            set
            {
                if (value >= 0 && value <= 59)
                    _lowZone1Minute = value;
            }
        }

        /// <summary>
        /// The second low zone uses registers 1029 to 1031.
        /// </summary>
        public bool LowZone2Enable { get; set; }

        public ushort LowZone2Hour
        {
            get => _lowZone2Hour;
            set
            {
                if (value >= 0 && value <= 23)
                    _lowZone2Hour = value;
            }
        }

        public ushort LowZone2Minute
        {
            get => _lowZone2Minute;
            set
            {
                if (value >= 0 && value <= 59)
                    _lowZone2Minute = value;
            }
        }

        /// <summary>
        /// The first peak zone uses registers 1032 to 1034.
        /// </summary>
        public bool PeakZone1Enable { get; set; }

        public ushort PeakZone1Hour
        {
            get => _peakZone1Hour;
            set
            {
                if (value >= 0 && value <= 23)
                    _peakZone1Hour = value;
            }
        }

        public ushort PeakZone1Minute
        {
            get => _peakZone1Minute;
            set
            {
                if (value >= 0 && value <= 59)
                    _peakZone1Minute = value;
            }
        }

        /// <summary>
        /// The second peak zone uses registers 1035 to 1037.
        /// </summary>
        public bool PeakZone2Enable { get; set; }

        public ushort PeakZone2Hour
        {
            get => _peakZone2Hour;
            set
            {
                if (value >= 0 && value <= 23)
                    _peakZone2Hour = value;
            }
        }

        public ushort PeakZone2Minute
        {
            get => _peakZone2Minute;
            set
            {
                if (value >= 0 && value <= 59)
                    _peakZone2Minute = value;
            }
        }

        /// <summary>
        /// The first normal zone uses registers 1038 to 1040.
        /// </summary>
        public bool NormalZone1Enable { get; set; }

        public ushort NormalZone1Hour
        {
            get => _normalZone1Hour;
            set
            {
                if (value >= 0 && value <= 23)
                    _normalZone1Hour = value;
            }
        }

        public ushort NormalZone1Minute
        {
            get => _normalZone1Minute;
            set
            {
                if (value >= 0 && value <= 59)
                    _normalZone1Minute = value;
            }
        }

        /// <summary>
        /// The second normal zone uses registers 1041 to 1043.
        /// </summary>
        public bool NormalZone2Enable { get; set; }

        public ushort NormalZone2Hour
        {
            get => _normalZone2Hour;
            set
            {
                if (value >= 0 && value <= 23)
                    _normalZone2Hour = value;
            }
        }

        public ushort NormalZone2Minute
        {
            get => _normalZone2Minute;
            set
            {
                if (value >= 0 && value <= 59)
                    _normalZone2Minute = value;
            }
        }

        /// <summary>
        /// The day-off flag is in register 1044 and the day itself in 1045.
        /// </summary>
        public bool DayOffEnable { get; set; }

        public Day DayOffDay { get; set; }

        /// <summary>
        /// data holds two bytes per register from baseAddress on, so with baseAddress 1000 this
        /// block spans bytes 52 to 91. Each value comes from the second byte of its register only,
        /// so anything in the first byte is not seen.
        /// </summary>
        internal override void Read(int baseAddress, byte[] data)
        {
            int address = ADDRESS - baseAddress;
            address *= 2;

            // Any nonzero byte counts as enabled.
            LowZone1Enable = data[address + 1] != 0;
            address += 2;
            // Assigned without the 0 to 23 check, so the device value is kept even if the setter
            // would refuse it.
            _lowZone1Hour = data[address + 1];
            address += 2;
            _lowZone1Minute = data[address + 1];
            address += 2;

            // With baseAddress 1000, the second low zone's flag is at byte 59.
            LowZone2Enable = data[address + 1] != 0;
            address += 2;
            _lowZone2Hour = data[address + 1];
            address += 2;
            _lowZone2Minute = data[address + 1];
            address += 2;

            // The first peak zone's flag is at byte 65 for baseAddress 1000.
            PeakZone1Enable = data[address + 1] != 0;
            address += 2;
            _peakZone1Hour = data[address + 1];
            address += 2;
            _peakZone1Minute = data[address + 1];
            address += 2;

            // The second peak zone's flag is at byte 71 for baseAddress 1000.
            PeakZone2Enable = data[address + 1] != 0;
            address += 2;
            _peakZone2Hour = data[address + 1];
            address += 2;
            _peakZone2Minute = data[address + 1];
            address += 2;

            // The first normal zone's flag is at byte 77 for baseAddress 1000.
            NormalZone1Enable = data[address + 1] != 0;
            address += 2;
            _normalZone1Hour = data[address + 1];
            address += 2;
            _normalZone1Minute = data[address + 1];
            address += 2;

            // The second normal zone's flag is at byte 83 for baseAddress 1000.
            NormalZone2Enable = data[address + 1] != 0;
            address += 2;
            _normalZone2Hour = data[address + 1];
            address += 2;
            _normalZone2Minute = data[address + 1];
            address += 2;

            // The day-off flag is at byte 89, and the day follows at byte 91.
            DayOffEnable = data[address + 1] != 0;
            address += 2;
            // A day outside 0 to 6 still casts and is kept as it is.
            DayOffDay = ((Day)data[address + 1]);
            address += 2;
        }

        /// <summary>
        /// Builds twenty commands for registers 1026 to 1045 in the order Read expects, each
        /// addressed to netNumber.
        /// </summary>
        internal override CommandWriteFunction6[] Write(byte netNumber)
        {
            var list = new List<CommandWriteFunction6>();
            ushort address = ADDRESS;
            // Flags go out as 1 or 0, and Read takes any nonzero value back as true.
            list.Add(new CommandWriteFunction6(netNumber, address, (ushort)(LowZone1Enable ? 1 : 0)));
            address++;
            list.Add(new CommandWriteFunction6(netNumber, address, LowZone1Hour));
            address++;
            list.Add(new CommandWriteFunction6(netNumber, address, LowZone1Minute));
            address++;

            list.Add(new CommandWriteFunction6(netNumber, address, (ushort)(LowZone2Enable ? 1 : 0)));
            address++;
            list.Add(new CommandWriteFunction6(netNumber, address, LowZone2Hour));
            address++;
            list.Add(new CommandWriteFunction6(netNumber, address, LowZone2Minute));
            address++;

            list.Add(new CommandWriteFunction6(netNumber, address, (ushort)(PeakZone1Enable ? 1 : 0)));
            address++;
            list.Add(new CommandWriteFunction6(netNumber, address, PeakZone1Hour));
            address++;
            list.Add(new CommandWriteFunction6(netNumber, address, PeakZone1Minute));
            address++;

            list.Add(new CommandWriteFunction6(netNumber, address, (ushort)(PeakZone2Enable ? 1 : 0)));
            address++;
            list.Add(new CommandWriteFunction6(netNumber, address, PeakZone2Hour));
            address++;
            list.Add(new CommandWriteFunction6(netNumber, address, PeakZone2Minute));
            address++;

            list.Add(new CommandWriteFunction6(netNumber, address, (ushort)(NormalZone1Enable ? 1 : 0)));
            address++;
            list.Add(new CommandWriteFunction6(netNumber, address, NormalZone1Hour));
            address++;
            list.Add(new CommandWriteFunction6(netNumber, address, NormalZone1Minute));
            address++;

            list.Add(new CommandWriteFunction6(netNumber, address, (ushort)(NormalZone2Enable ? 1 : 0)));
            address++;
            list.Add(new CommandWriteFunction6(netNumber, address, NormalZone2Hour));
            address++;
            list.Add(new CommandWriteFunction6(netNumber, address, NormalZone2Minute));
            address++;

            // The day-off pair at 1044 and 1045 closes the block.
            list.Add(new CommandWriteFunction6(netNumber, address, (ushort)(DayOffEnable ? 1 : 0)));
            address++;
            list.Add(new CommandWriteFunction6(netNumber, address, (ushort)DayOffDay));
            address++;
            return list.ToArray();
        }

        /// <summary>
        /// Indexes in registers, so baseAddress 1000 fills array[26] to array[45], and the array
        /// must reach that far.
        /// </summary>
        internal override void WriteArray(int baseAddress, ushort[] array)
        {
            int address = ADDRESS - baseAddress;
            array[address] = (ushort)(LowZone1Enable ? 1 : 0); address++;
            array[address] = LowZone1Hour; address++;
            array[address] = LowZone1Minute; address++;

            array[address] = (ushort)(LowZone2Enable ? 1 : 0); address++;
            array[address] = LowZone2Hour; address++;
            array[address] = LowZone2Minute; address++;

            array[address] = (ushort)(PeakZone1Enable ? 1 : 0); address++;
            array[address] = PeakZone1Hour; address++;
            array[address] = PeakZone1Minute; address++;

            array[address] = (ushort)(PeakZone2Enable ? 1 : 0); address++;
            array[address] = PeakZone2Hour; address++;
            array[address] = PeakZone2Minute; address++;

            array[address] = (ushort)(NormalZone1Enable ? 1 : 0); address++;
            array[address] = NormalZone1Hour; address++;
            array[address] = NormalZone1Minute; address++;

            array[address] = (ushort)(NormalZone2Enable ? 1 : 0); address++;
            array[address] = NormalZone2Hour; address++;
            array[address] = NormalZone2Minute; address++;

            array[address] = (ushort)(DayOffEnable ? 1 : 0); address++;
            array[address] = (ushort)DayOffDay; address++;
        }

        internal override bool SendSaveConfig
        {
            get { return true; }
        }
        internal override bool LoadSaveInFile
        {
            get { return true; }
        }

        /// <summary>
        /// Compares all twenty values in register order and needs cc to be exactly a MeterTariff.
        /// Because &amp;= runs every comparison, a single mismatch makes the result false.
        /// </summary>
        public override bool EqualWith(ConfigChild cc)
        {
            if (cc == null)
                return false;
            if (cc.GetType() != typeof(MeterTariff))
                return false;
            MeterTariff item = cc as MeterTariff;
            bool equal = true;
            equal &= item.LowZone1Enable == LowZone1Enable;
            equal &= item.LowZone1Hour == LowZone1Hour;
            equal &= item.LowZone1Minute == LowZone1Minute;
            equal &= item.LowZone2Enable == LowZone2Enable;
            equal &= item.LowZone2Hour == LowZone2Hour;
            equal &= item.LowZone2Minute == LowZone2Minute;

            equal &= item.PeakZone1Enable == PeakZone1Enable;
            equal &= item.PeakZone1Hour == PeakZone1Hour;
            equal &= item.PeakZone1Minute == PeakZone1Minute;
            equal &= item.PeakZone2Enable == PeakZone2Enable;
            equal &= item.PeakZone2Hour == PeakZone2Hour;
            equal &= item.PeakZone2Minute == PeakZone2Minute;

            equal &= item.NormalZone1Enable == NormalZone1Enable;
            equal &= item.NormalZone1Hour == NormalZone1Hour;
            equal &= item.NormalZone1Minute == NormalZone1Minute;
            equal &= item.NormalZone2Enable == NormalZone2Enable;
            equal &= item.NormalZone2Hour == NormalZone2Hour;
            equal &= item.NormalZone2Minute == NormalZone2Minute;

            equal &= item.DayOffEnable == DayOffEnable;
            equal &= item.DayOffDay == DayOffDay;

            return equal;
        }
    }
}
