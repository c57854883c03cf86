/*
 * Holds the settings chosen in ConnectionForm for one device link and turns them into a Modbus
 * DeviceConnection. IsTcp decides which fields matter: NetIp, NetPort and NetTimeout for TCP, or
 * SerialPort, Parity, BaudRate and NetNumber for serial. Equality, hashing and ToString look only
 * at the active transport's fields, and Password plays no part in any of them. CopyFrom lets the
 * form update an instance in place.
 */
using RALNORIA.Base.Modbus;

namespace RALNORIA.UI
{
    public class ConnectionInfo
    {
        /// <summary>
        /// Defaults match the form's initial selections: serial, 9600 baud, no parity, net number 1
        /// and a 10-second timeout. Strings not set here start as null.
        /// </summary>
        public ConnectionInfo()
        {
            this.IsTcp = false;
            this.BaudRate = "9600";
            this.Parity = "None";
            this.NetNumber = 1;
            this.NetTimeout = 10;
        }

        public bool IsTcp { get; set; }
        public string SerialPort { get; set; }
        public string Parity { get; set; }
        public string BaudRate { get; set; }
        public byte NetNumber { get; set; }
        public string NetIp { get; set; }
        public ushort NetPort { get; set; }
        public ushort NetTimeout { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// TCP builds a network connection from NetIp and NetPort. Serial uses an RTS handshake
        /// with 8 data bits, and BaudRate must parse as an int, otherwise int.Parse throws.
        /// </summary>
        public RALNORIA.Base.ModbusConnection.DeviceConnection BuildConnection()
        {
            if (IsTcp)
            {
                return new Base.ModbusConnection.Net.DeviceConnection(NetIp, NetPort, new CommandReadFunction3(1, 1003, 3), 20);
            }
            else
            {
                var cp = new Base.ModbusConnection.Com.ConfigurationPort()
                {
                    Handshake = System.IO.Ports.Handshake.RequestToSend,
                    DataBits = 8
                };
                cp.BaudRate = int.Parse(BaudRate);
                // No parity pairs with two stop bits, and even or odd with one, so "Even" yields
                // 8E1 and "None" yields 8N2. Unrecognized text falls back to the None settings.
                switch (Parity)
                {
                    case "None":
                        cp.Parity = System.IO.Ports.Parity.None;
                        cp.StopBits = System.IO.Ports.StopBits.Two;
                        break;
                    case "Even":
                        cp.Parity = System.IO.Ports.Parity.Even;
                        cp.StopBits = System.IO.Ports.StopBits.One;
                        break;
                    case "Odd":
                        cp.Parity = System.IO.Ports.Parity.Odd;
                        cp.StopBits = System.IO.Ports.StopBits.One;
                        break;
                    default:
                        cp.Parity = System.IO.Ports.Parity.None;
                        cp.StopBits = System.IO.Ports.StopBits.Two;
                        break;
                }


                return new Base.ModbusConnection.Com.DeviceConnection(SerialPort, cp);

            }
        }

        /// <summary>
        /// Overwrites every property, including Password, so a null in src clears the target's
        /// value.
        /// </summary>
        internal void CopyFrom(ConnectionInfo src)
        {
            this.IsTcp = src.IsTcp;
            this.SerialPort = src.SerialPort;
            this.Parity = src.Parity;
            this.BaudRate = src.BaudRate;
            this.NetNumber = src.NetNumber;
            this.NetIp = src.NetIp;
            this.NetPort = src.NetPort;
            this.NetTimeout = src.NetTimeout;
            this.Password = src.Password;
        }

        /// <summary>
        /// The serial form prints port and net number; "COM3" with net number 5 gives "COM3:5".
        /// </summary>
        public override string ToString()
        {
            if (IsTcp)
            {
                return string.Format("{0}:{1}", this.NetIp, this.NetPort);
            }
            else
            {
                return string.Format("{0}:{1}", this.SerialPort, this.NetNumber);
            }
        }
        /// <summary>
        /// Hashes exactly the fields that Equals compares for the active transport, so equal
        /// instances hash equal. A null string contributes 0.
        /// </summary>
        public override int GetHashCode()
        {
            if (!IsTcp)
            {
                return (SerialPort?.GetHashCode() ?? 0) + (Parity?.GetHashCode() ?? 0) + (BaudRate?.GetHashCode() ?? 0) + NetNumber.GetHashCode();
            }
            else
            {
                return (NetIp?.GetHashCode() ?? 0) + NetPort.GetHashCode() + NetTimeout.GetHashCode();
            }
        }
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            return Equals(obj as ConnectionInfo);
        }
        /// <summary>
        /// Different transports are never equal. Within one transport only its own fields count, so
        /// instances differing just in Password or the other transport's fields compare equal.
        /// </summary>
        public bool Equals(ConnectionInfo tar)
        {
            if ((object)tar == null)
            {
                return false;
            }
            if (this.IsTcp != tar.IsTcp)
                return false;

            if (this.IsTcp)
            {
                if (string.Compare(this.NetIp, tar.NetIp) != 0)
                    return false;

                if (this.NetPort != tar.NetPort)
                    return false;
                if (this.NetTimeout != tar.NetTimeout)
                    return false;
            }
            else
            {
                if (string.Compare(this.SerialPort, tar.SerialPort) != 0)
                    return false;

                if (string.Compare(this.Parity, tar.Parity) != 0)
                    return false;

                if (string.Compare(this.BaudRate, tar.BaudRate) != 0)
                    return false;
                if (this.NetNumber != tar.NetNumber)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// The casts to object avoid recursing into this operator. A non-null a with a null b
        /// reaches Equals, which returns false.
        /// </summary>
        public static bool operator ==(ConnectionInfo a, ConnectionInfo b)
        {
            bool isNullA = (object)a == null;
            bool isNullB = (object)b == null;
            if (isNullA && isNullB)
                return true;
            if (isNullA && !isNullB)
                return false;
            return a.Equals(b);
        }

        public static bool operator !=(ConnectionInfo a, ConnectionInfo b)
        {
            return !(a == b);
        }
    }
}
