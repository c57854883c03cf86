/*
 * Maps the recording settings, an on/off flag and a window time, onto registers 1024 and 1025.
 * Read decodes them from a byte buffer of two bytes per register, and Write builds one command per
 * register. WriteArray fills a register image, and EqualWith compares both values.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace RALNORIA.Base.Modbus.Config
{
    public class Record : ConfigChild
    {
        private const int ADDRESS = 1024;
        public Record()
        {
        }

        public bool RecordingEnable { get; set; }
        public WindowTime WindowTimeMinute { get; set; }
        public ushort Port { get; set; }

        /// <summary>
        /// Stored as its position, so _60 is sent as 7 rather than 60.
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
        /// With baseAddress 1000, the flag is read from byte 49 and the window from byte 51. Any
        /// nonzero flag byte counts as enabled.
        /// </summary>
        internal override void Read(int baseAddress, byte[] data)
        {
            int address = ADDRESS - baseAddress;
            address *= 2;
            RecordingEnable = data[address + 1] != 0;
            address += 2;
            WindowTimeMinute = (WindowTime)data[address + 1];
            address += 2;
        }

        /// <summary>
        /// The flag goes out as 1 or 0 to register 1024, and the window's position to 1025, both
        /// addressed to netNumber.
        /// </summary>
        internal override CommandWriteFunction6[] Write(byte netNumber)
        {
            var list = new List<CommandWriteFunction6>();
            ushort address = ADDRESS;
            list.Add(new CommandWriteFunction6(netNumber, address, (ushort)(RecordingEnable? 1:0)));
            address++;
            list.Add(new CommandWriteFunction6(netNumber, address, (ushort)WindowTimeMinute));
            address++;
            return list.ToArray();
        }

        /// <summary>
        /// Indexes in registers, so baseAddress 1000 fills array[24] and array[25].
        /// </summary>
        internal override void WriteArray(int baseAddress, ushort[] array)
        {
            int address = ADDRESS - baseAddress;
            array[address] = (ushort)(RecordingEnable ? 1 : 0); address++;
            array[address] = (ushort)WindowTimeMinute; address++;
        }

        internal override bool SendSaveConfig { get { return true; } }
        internal override bool LoadSaveInFile { get { return true; } }

        /// <summary>
        /// True only when cc is exactly a Record with the same flag and window.
        /// </summary>
        public override bool EqualWith(ConfigChild cc)
        {
            if (cc == null)
                return false;
            if (cc.GetType() != typeof(Record))
                return false;
            Record item = cc as Record;
            bool equal = true;
            equal &= item.RecordingEnable == RecordingEnable;
            equal &= item.WindowTimeMinute == WindowTimeMinute;
            return equal;
        }
    }
}
