/*
 * Holds the device's Wi-Fi settings and maps them onto a fixed block of 113 registers starting at
 * register 1259. Read decodes the block from a big-endian byte buffer, Write turns it into one
 * CommandWriteFunction6 per register, and WriteArray stores it into a register array. All three
 * walk the same field order and widths, so a field added or resized in one must be changed the
 * same way in the other two. Strings take one register per character, with the character in the
 * low byte and zero padding after it. EqualWith compares every field.
 */
namespace RALNORIA.Base.Modbus.Config
{
    public class Wifi: ConfigChild
    {
        /// <summary>
        /// First register of the block; the last field, Port, sits 112 registers later at 1371.
        /// </summary>
        private const int ADDRESS = 1259;

        public Wifi()
        {
        }

        public bool Enable { get; set; }

        public bool AutoPowerOffEnable { get; set; }

        /// <summary>
        /// The Description texts are what GetStringOfEnum returns, e.g. AccesspointAndStation gives
        /// "Access Point + Station".
        /// </summary>
        public enum WifiType : ushort
        {
            [System.ComponentModel.Description("Access Point")]
            Accesspoint = 0,
            [System.ComponentModel.Description("Station")]
            Station = 1,
            [System.ComponentModel.Description("Access Point + Station")]
            AccesspointAndStation = 2
        }
        public WifiType Type { get; set; }

        public string AccesspointSSID { get; set; }

        public enum APEncryption : ushort
        {
            [System.ComponentModel.Description("Open")]
            Open = 0,
            [System.ComponentModel.Description("WPA_PSK")]
            WPA_PSK = 1,
            [System.ComponentModel.Description("WPA2_PSK")]
            WPA2_PSK = 2,
            [System.ComponentModel.Description("WPA_WPA2_PSK")]
            WPA_WPA2_PSK = 3
        }
        public APEncryption AccesspointEncryption { get; set; }

        public string AccesspointPassword { get; set; }

        public string AccesspointIP { get; set; }

        public bool AccesspointHiddenSSID { get; set; }



        public string StationSSID { get; set; }

        public string StationPassword { get; set; }

        public string StationIP { get; set; }

        public string StationSubnetMask { get; set; }

        public string StationGateway { get; set; }

        public bool StationDhcpEnable { get; set; }

        public ushort Port { get; set; }

        internal override void Read(int baseAddress, byte[] data)
        {
            // baseAddress is the register that data[0] belongs to; each register is two bytes, so
            // the register offset is doubled into a byte offset, e.g. baseAddress 1200 gives byte
            // 118.
            int index = ADDRESS - baseAddress;
            index *= 2;

            // Flags and enums read only the second, low-order byte of their register, so the high
            // byte is ignored and any nonzero low byte counts as true.
            Enable = data[index + 1] != 0;
            index += 2;
            AutoPowerOffEnable = data[index + 1] != 0;
            index += 2;
            // A byte outside 0..2 is kept as an undefined WifiType value.
            Type = (WifiType)data[index + 1];
            index += 2;
            // 10 registers of text take 20 bytes, hence each string is followed by a step of twice
            // its character count.
            AccesspointSSID = ConvertDataToAscii(data, index, 10);
            index += 20;
            AccesspointEncryption = (APEncryption)data[index + 1];
            index += 2;
            AccesspointPassword = ConvertDataToAscii(data, index, 13);
            index += 26;
            AccesspointIP = ConvertDataToAscii(data, index, 15);
            index += 30;
            AccesspointHiddenSSID = data[index + 1] != 0;
            index += 2;
            StationSSID = ConvertDataToAscii(data, index, 10);
            index += 20;
            StationPassword = ConvertDataToAscii(data, index, 13);
            index += 26;
            StationIP = ConvertDataToAscii(data, index, 15);
            index += 30;
            StationSubnetMask = ConvertDataToAscii(data, index, 15);
            index += 30;
            StationGateway = ConvertDataToAscii(data, index, 15);
            index += 30;
            StationDhcpEnable = data[index + 1] != 0;
            index += 2;
            // Port is the only field read as a full 16-bit value, from both bytes in big-endian
            // order.
            Port = BigEndian.ToUInt16(data, index);
            index += 2;
        }

        /// <summary>
        /// Collects the low byte of len consecutive registers and cuts at the first zero: registers
        /// 0x0041, 0x0042, 0x0000, ... give "AB", a leading zero gives an empty string, and with no
        /// zero all len characters are kept.
        /// </summary>
        private string ConvertDataToAscii(byte[] data, int index, int len)
        {
            var ls = new System.Collections.Generic.List<byte>();
            for (int n = 0; n < len; n++)
            {
                ls.Add(data[index + n * 2 + 1]);
            }
            int x = ls.IndexOf(0);
            if (x == 0)
            {
                return "";
            }
            else
            {
                if (x == -1)
                    x = ls.Count;
                return System.Text.Encoding.ASCII.GetString(ls.ToArray(), 0, x);
            }
        }
        /// <summary>
        /// Emits exactly len commands at consecutive registers, one character per register followed
        /// by zero fills; e.g. "AB" with len 10 gives writes of 0x41 and 0x42 then eight zeros.
        /// Text longer than len bytes throws ArgumentException, and Encoding.ASCII turns characters
        /// outside ASCII into '?'.
        /// </summary>
        private CommandWriteFunction6[] ConvertAsciiToCommand(byte netNumber, string str, ushort index, int len)
        {
            var bs = System.Text.Encoding.ASCII.GetBytes(str);
            if (bs.Length > len)
            {
                throw new System.ArgumentException("Length of str is invalid");
            }
            var cs = new System.Collections.Generic.List<CommandWriteFunction6>();
            for (int n = 0; n < bs.Length; n++)
            {
                cs.Add(new CommandWriteFunction6(netNumber, index, bs[n]));
                index++;
            }
            for (int n = bs.Length; n < len; n++)
            {
                cs.Add(new CommandWriteFunction6(netNumber, index, 0));
                index++;
            }
            return cs.ToArray();
        }

        /// <summary>
        /// Same layout and length rule as ConvertAsciiToCommand, but stores the values into array
        /// starting at register offset index instead of building commands.
        /// </summary>
        private void ConvertASCIIToArray(ushort[] array, string str, ushort index, int len)
        {
            var bs = System.Text.Encoding.ASCII.GetBytes(str);
            if (bs.Length > len)
            {
                throw new System.ArgumentException("Length of str is invalid");
            }
            for (int n = 0; n < bs.Length; n++)
            {
                array[(int)index] = bs[n];
                index++;
            }
            for (int n = bs.Length; n < len; n++)
            {
                array[(int)index] = 0;
                index++;
            }
        }


        internal override CommandWriteFunction6[] Write(byte netNumber)
        {
            var commands = new System.Collections.Generic.List<CommandWriteFunction6>();
            // Write uses absolute register numbers, while Read and WriteArray work relative to a
            // base address.
            ushort index = ADDRESS;

            commands.Add(new CommandWriteFunction6(netNumber, index, (ushort)(Enable ? 1 : 0)));
            index++;
            commands.Add(new CommandWriteFunction6(netNumber, index, (ushort)(AutoPowerOffEnable ? 1 : 0)));
            index++;
            commands.Add(new CommandWriteFunction6(netNumber, index, (ushort)Type));
            index++;

            // A null string here makes Encoding.GetBytes throw, so every string property must be
            // set before Write or WriteArray.
            commands.AddRange(ConvertAsciiToCommand(netNumber, AccesspointSSID, index, 10));
            index += 10;
            commands.Add(new CommandWriteFunction6(netNumber, index, (ushort)AccesspointEncryption));
            index++;
            commands.AddRange(ConvertAsciiToCommand(netNumber, AccesspointPassword, index, 13));
            index += 13;
            commands.AddRange(ConvertAsciiToCommand(netNumber, AccesspointIP, index, 15));
            index += 15;
            commands.Add(new CommandWriteFunction6(netNumber, index, (ushort)(AccesspointHiddenSSID ? 1 : 0)));
            index++;
            commands.AddRange(ConvertAsciiToCommand(netNumber, StationSSID, index, 10));
            index += 10;
            commands.AddRange(ConvertAsciiToCommand(netNumber, StationPassword, index, 13));
            index += 13;
            commands.AddRange(ConvertAsciiToCommand(netNumber, StationIP, index, 15));
            index += 15;
            commands.AddRange(ConvertAsciiToCommand(netNumber, StationSubnetMask, index, 15));
            index += 15;
            commands.AddRange(ConvertAsciiToCommand(netNumber, StationGateway, index, 15));
            index += 15;
            commands.Add(new CommandWriteFunction6(netNumber, index, (ushort)(StationDhcpEnable ? 1 : 0)));
            index++;
            commands.Add(new CommandWriteFunction6(netNumber, index, Port));
            index++;

            // The result holds 113 commands, one per register of the block.
            return commands.ToArray();
        }

        internal override void WriteArray(int baseAddress, ushort[] array)
        {
            // The array holds one ushort per register, so this offset is not doubled as in Read;
            // the array must reach at least offset plus 113.
            int index = ADDRESS - baseAddress;

            array[index] = (ushort)(Enable ? 1 : 0);
            index++;
            array[index] = (ushort)(AutoPowerOffEnable ? 1 : 0);
            index++;
            array[index] = (ushort)Type;
            index++;

            ConvertASCIIToArray(array, AccesspointSSID, (ushort)index, 10);
            index += 10;
            array[index] = (ushort)AccesspointEncryption;
            index++;
            ConvertASCIIToArray(array, AccesspointPassword, (ushort)index, 13);
            index += 13;
            ConvertASCIIToArray(array, AccesspointIP, (ushort)index, 15);
            index += 15;
            array[index] = (ushort)(AccesspointHiddenSSID ? 1 : 0);
            index++;
            ConvertASCIIToArray(array, StationSSID, (ushort)index, 10);
            index += 10;
            ConvertASCIIToArray(array, StationPassword, (ushort)index, 13);
            index += 13;
            ConvertASCIIToArray(array, StationIP, (ushort)index, 15);
            index += 15;
            ConvertASCIIToArray(array, StationSubnetMask, (ushort)index, 15);
            index += 15;
            ConvertASCIIToArray(array, StationGateway, (ushort)index, 15);
            index += 15;
            array[index] = (ushort)(StationDhcpEnable ? 1 : 0);
            index++;
            array[index] = Port;
            index++;
        }

        internal override bool SendSaveConfig { get { return true; } }
        internal override bool LoadSaveInFile { get { return true; } }

        /// <summary>
        /// Requires the exact runtime type Wifi, so a derived type never compares equal; strings
        /// compare by ordinal value and two nulls are equal.
        /// </summary>
        public override bool EqualWith(ConfigChild cc)
        {
            if (cc == null)
            {
                return false;
            }
            if (cc.GetType() != typeof(Wifi))
            {
                return false;
            }
            var cr = cc as Wifi;
            return
                cr.Enable == Enable &&
                cr.AutoPowerOffEnable == AutoPowerOffEnable &&
                cr.Type == Type &&
                cr.AccesspointSSID == AccesspointSSID &&
                cr.AccesspointEncryption == AccesspointEncryption &&
                cr.AccesspointPassword == AccesspointPassword &&
                cr.AccesspointIP == AccesspointIP &&
                cr.AccesspointHiddenSSID == AccesspointHiddenSSID &&
                cr.StationSSID == StationSSID &&
                cr.StationPassword == StationPassword &&
                cr.StationIP == StationIP &&
                cr.StationSubnetMask == StationSubnetMask &&
                cr.StationGateway == StationGateway &&
                cr.StationDhcpEnable == StationDhcpEnable &&
                cr.Port == Port;
        }

    }
}
