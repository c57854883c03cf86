/*
 * Maps the maximum-demand settings onto registers 1016 to 1019: demand type, window, sliding step
 * and reset period. Read decodes them from a byte buffer that holds two bytes per register. Write
 * turns them into one CommandWriteFunction6 per register, and WriteArray stores them in a register
 * image. All three first call NormalizeSlidingTimeMinute, so the sliding step is 0 unless Type is
 * SlidingWindows, and is otherwise capped by the option list of the chosen window.
 */
using SMAH1;
using SMAH1.Attributes;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace RALNORIA.Base.Modbus.Config
{
    public class MaxDemand : ConfigChild
    {
        /// <summary>
        /// Each member is stored as its position, not as minutes, so _15 goes out as 4.
        /// NormalizeSlidingTimeMinute splits the space-separated list in each member's Descriptions
        /// to bound SlidingTimeMinute.
        /// </summary>
        public enum WindowTime : ushort
        {
            [Descriptions("1", "1")]
            _1,
            [Descriptions("2", "1")]
            _2,
            [Descriptions("5", "1")]
            _5,
            [Descriptions("10", "1 2 5")]
            _10,
            [Descriptions("15", "1 3 5")]
            _15,
            [Descriptions("20", "2 5 10")]
            _20,
            [Descriptions("30", "2 5 10 15")]
            _30,
            [Descriptions("60", "5 10 15 30")]
            _60,
        }

        public enum Reset : ushort
        {
            [Description("Daily")]
            Daily,
            [Description("Weekly")]
            Weekly,
            [Description("Monthly")]
            Monthly,
            [Description("Yearly")]
            Yearly
        }

        public enum DemandType : ushort
        {
            [Description("Fixed Window")]
            FixedWindow,
            [Description("Sliding Windows")]
            SlidingWindows,
            [Description("Thermal Function")]
            ThermalFunction
        }

        private const int ADDRESS = 1016;
        public MaxDemand()
        {
        }

        public DemandType Type { get; set; }
        public WindowTime WindowTimeMinute { get; set; }
        /// <summary>
        /// Used as an index into the window's option list, not as a count of minutes.
        /// </summary>
        public ushort SlidingTimeMinute { get; set; }
        public Reset ResetMode { get; set; }
        public ushort Port { get; set; }

        /// <summary>
        /// The byte offset is twice the register distance, so with baseAddress 1000 the block
        /// starts at byte 32. The enums take only the second byte of their register, while
        /// SlidingTimeMinute uses both bytes.
        /// </summary>
        internal override void Read(int baseAddress, byte[] data)
        {
            int address = ADDRESS - baseAddress;
            address *= 2;
            Type = (DemandType)data[address + 1];
            address += 2;
            WindowTimeMinute = (WindowTime)data[address + 1];
            address += 2;
            SlidingTimeMinute = BigEndian.ToUInt16(data, address);
            address += 2;
            ResetMode = (Reset)data[address + 1];
            address += 2;
            // Clamps a step from the device that lies outside the window's list.
            NormalizeSlidingTimeMinute();
        }

        /// <summary>
        /// Normalizing here can change SlidingTimeMinute on this object. Addresses are absolute,
        /// and every command carries the same netNumber.
        /// </summary>
        internal override CommandWriteFunction6[] Write(byte netNumber)
        {
            NormalizeSlidingTimeMinute();
            var list = new List<CommandWriteFunction6>();
            ushort address = ADDRESS;
            list.Add(new CommandWriteFunction6(netNumber, address, (ushort)Type));
            address++;
            list.Add(new CommandWriteFunction6(netNumber, address, (ushort)WindowTimeMinute));
            address++;
            list.Add(new CommandWriteFunction6(netNumber, address, SlidingTimeMinute));
            address++;
            list.Add(new CommandWriteFunction6(netNumber, address, (ushort)ResetMode));
            address++;
            return list.ToArray();
        }

        /// <summary>
        /// Indexes in registers rather than bytes, so baseAddress 1000 fills array[16] to
        /// array[19].
        /// </summary>
        internal override void WriteArray(int baseAddress, ushort[] array)
        {
            NormalizeSlidingTimeMinute();
            int address = ADDRESS - baseAddress;
            array[address] = (ushort)Type; address++;
            array[address] = (ushort)WindowTimeMinute; address++;
            array[address] = SlidingTimeMinute; address++;
            array[address] = (ushort)ResetMode; address++;
        }

        internal override bool SendSaveConfig { get { return true; } }
        internal override bool LoadSaveInFile { get { return true; } }

        /// <summary>
        /// Only an object of exactly type MaxDemand can match. The &amp;= operator runs every
        /// comparison, so any single mismatch makes the result false.
        /// </summary>
        public override bool EqualWith(ConfigChild cc)
        {
            if (cc == null)
                return false;
            if (cc.GetType() != typeof(MaxDemand))
                return false;
            MaxDemand item = cc as MaxDemand;
            bool equal = true;
            equal &= item.Type == Type;
            equal &= item.WindowTimeMinute == WindowTimeMinute;
            equal &= item.SlidingTimeMinute == SlidingTimeMinute;
            equal &= item.ResetMode == ResetMode;
            return equal;
        }

        /// <summary>
        /// For other types the step is forced to 0. Otherwise the step is capped at the entry count
        /// minus one. With four entries such as "5 10 15 30", a step of 6 becomes 3, while 2 stays.
        /// </summary>
        private void NormalizeSlidingTimeMinute()
        {
            if (Type != DemandType.SlidingWindows)
            {
                SlidingTimeMinute = 0;
                return;
            }
            string description = EnumInfoBase<WindowTime>.GetFieldDescription(WindowTimeMinute, 1);
            string[] split = description.Split(' ');
            if (SlidingTimeMinute >= split.Length)
                SlidingTimeMinute = (ushort)(split.Length - 1);
        }
    }
}
