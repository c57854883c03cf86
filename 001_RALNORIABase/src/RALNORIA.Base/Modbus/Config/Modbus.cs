/*
 * Maps the device's serial-link settings onto registers 1048 to 1050: its network number, baud
 * rate and frame format. Read decodes them from a byte buffer of two bytes per register, and Write
 * sends one command per register. WriteArray fills a register image, and EqualWith compares all
 * three.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace RALNORIA.Base.Modbus.Config
{
    public class Modbus : ConfigChild
    {
        /// <summary>
        /// Stored as its position: None is 0, Even is 1 and Odd is 2.
        /// </summary>
        public enum FrameOptions : ushort
        {
            [Description("No Parity, Two Stop Bit")]
            None,
            [Description("Even Parity, One Stop Bit")]
            Even,
            [Description("Odd Parity, One Stop Bit")]
            Odd
        }

        /// <summary>
        /// Stored as its position, not the rate, so _9600 is sent as 3 and _38400 as 5.
        /// </summary>
        public enum BaudRateNumbers : ushort
        {
            [Description("1200")]
            _1200,
            [Description("2400")]
            _2400,
            [Description("4800")]
            _4800,
            [Description("9600")]
            _9600,
            [Description("19200")]
            _19200,
            [Description("38400")]
            _38400,
        }

        private const int ADDRESS = 1048;

        /// <summary>
        /// This is the value for register 1048, separate from the netNumber argument that addresses
        /// each write command.
        /// </summary>
        private ushort _netNumber;

        public Modbus()
        {
            _netNumber = 1;
        }

        public ushort NetNumber
        {
            get => _netNumber;
            // Accepts only 1 to 127. Any other value is ignored, and the current number stays,
            // which starts at 1.
            set
            {
                if (value >= 1 && value <= 127)
                    _netNumber = value;
            }
        }
        public BaudRateNumbers BaudRate { get; set; }
        public FrameOptions Frame { get; set; }

        /// <summary>
        /// Each value comes from the second byte of its register, so baseAddress 1000 puts the net
        /// number at byte 97. The field is set directly, so a device value of 0 or above 127 is
        /// kept.
        /// </summary>
        internal override void Read(int baseAddress, byte[] data)
        {
            int address = ADDRESS - baseAddress;
            address *= 2;
            _netNumber = data[address + 1];
            address += 2;
            BaudRate = (BaudRateNumbers)data[address + 1];
            address += 2;
            Frame = (FrameOptions)data[address + 1];
            address += 2;
        }

        /// <summary>
        /// netNumber addresses the commands, while _netNumber is the value written to register
        /// 1048, and the two differ when the number is being changed.
        /// </summary>
        internal override CommandWriteFunction6[] Write(byte netNumber)
        {
            var list = new List<CommandWriteFunction6>();
            ushort address = ADDRESS;
            list.Add(new CommandWriteFunction6(netNumber, address, _netNumber));
            address++;
            list.Add(new CommandWriteFunction6(netNumber, address, (ushort)BaudRate));
            address++;
            list.Add(new CommandWriteFunction6(netNumber, address, (ushort)Frame));
            address++;
            return list.ToArray();
        }

        /// <summary>
        /// With baseAddress 1000, this fills array[48] to array[50].
        /// </summary>
        internal override void WriteArray(int baseAddress, ushort[] array)
        {
            int address = ADDRESS - baseAddress;
            array[address] = _netNumber; address++;
            array[address] = (ushort)BaudRate; address++;
            array[address] = (ushort)Frame; address++;
        }

        internal override bool SendSaveConfig { get { return true; } }
        internal override bool LoadSaveInFile { get { return true; } }

        /// <summary>
        /// True only when cc is exactly a Modbus and all three values agree.
        /// </summary>
        public override bool EqualWith(ConfigChild cc)
        {
            if (cc == null)
                return false;
            if (cc.GetType() != typeof(Modbus))
                return false;
            Modbus item = cc as Modbus;
            bool equal = true;
            equal &= item.NetNumber == NetNumber;
            equal &= item.BaudRate == BaudRate;
            equal &= item.Frame == Frame;
            return equal;
        }
    }
}
