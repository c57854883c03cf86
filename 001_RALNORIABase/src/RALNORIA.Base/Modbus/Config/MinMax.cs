/*
 * Maps the min/max settings, a window time and a reset period, onto registers 1020 and 1021. Read
 * takes each value from the second byte of its register, and Write makes one CommandWriteFunction6
 * per register. WriteArray fills a register image, and EqualWith compares both values.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace RALNORIA.Base.Modbus.Config
{
    public class MinMax : ConfigChild
    {
        /// <summary>
        /// Stored as its position, not as the minutes in its description, so _30 goes out as 6.
        /// </summary>
        public enum WindowTime : ushort
        {
            [Description("1")]
            _1,
            [Description("2")]
            _2,
            [Description("5")]
            _5,
            [Description("10")]
            _10,
            [Description("15")]
            _15,
            [Description("20")]
            _20,
            [Description("30")]
            _30,
            [Description("60")]
            _60,
        }

        /// <summary>
        /// Sent as Daily 0 through Yearly 3.
        /// </summary>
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

        private const int ADDRESS = 1020;
        public MinMax()
        {
        }

        public WindowTime WindowTimeMinute { get; set; }
        public Reset ResetMode { get; set; }
        public ushort Port { get; set; }

        /// <summary>
        /// The buffer is indexed in bytes, two per register from baseAddress. With baseAddress
        /// 1000, the window is at byte 41 and the reset mode at byte 43. A byte that matches no
        /// member still casts to an unnamed enum value.
        /// </summary>
        internal override void Read(int baseAddress, byte[] data)
        {
            int address = ADDRESS - baseAddress;
            address *= 2;
            WindowTimeMinute = (WindowTime)data[address + 1];
            address += 2;
            ResetMode = (Reset)data[address + 1];
            address += 2;
        }

        /// <summary>
        /// Writes the window to register 1020 and the reset mode to 1021, both addressed to
        /// netNumber.
        /// </summary>
        internal override CommandWriteFunction6[] Write(byte netNumber)
        {
            var list = new List<CommandWriteFunction6>();
            ushort address = ADDRESS;
            list.Add(new CommandWriteFunction6(netNumber, address, (ushort)WindowTimeMinute));
            address++;
            list.Add(new CommandWriteFunction6(netNumber, address, (ushort)ResetMode));
            address++;
            return list.ToArray();
        }

        /// <summary>
        /// Indexes in registers, so baseAddress 1000 fills array[20] and array[21].
        /// </summary>
        internal override void WriteArray(int baseAddress, ushort[] array)
        {
            int address = ADDRESS - baseAddress;
            array[address] = (ushort)WindowTimeMinute; address++;
            array[address] = (ushort)ResetMode; address++;
        }

        internal override bool SendSaveConfig { get { return true; } }
        internal override bool LoadSaveInFile { get { return true; } }

        /// <summary>
        /// True only for an object of exactly type MinMax with the same window and reset mode.
        /// </summary>
        public override bool EqualWith(ConfigChild cc)
        {
            if (cc == null)
                return false;
            if (cc.GetType() != typeof(MinMax))
                return false;
            MinMax item = cc as MinMax;
            bool equal = true;
            equal &= item.WindowTimeMinute == WindowTimeMinute;
            equal &= item.ResetMode == ResetMode;
            return equal;
        }
    }
}
