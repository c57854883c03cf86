/*
 * Holds serial port settings, defaulting to RTS handshake, no parity, two stop bits, 9600 baud and
 * 8 data bits; Clone copies all five values into a new instance.
 */
namespace RALNORIA.Base.ModbusConnection.Com
{
    public class ConfigurationPort
    {
        public ConfigurationPort()
        {
            Handshake = System.IO.Ports.Handshake.RequestToSend;
            Parity = System.IO.Ports.Parity.None;
            StopBits = System.IO.Ports.StopBits.Two; 
            BaudRate = 9600;
            DataBits = 8;
        }


        public System.IO.Ports.Handshake Handshake { get; set; }
        public System.IO.Ports.Parity Parity { get; set; }
        public System.IO.Ports.StopBits StopBits { get; set; }
        public int BaudRate { get; set; }
        public int DataBits { get; set; }


        /// <summary>
        /// Every property is a value type, so the copy shares nothing with the original.
        /// </summary>
        private ConfigurationPort Clone()
        {
            return new ConfigurationPort
            {
                Handshake = this.Handshake,
                Parity = this.Parity,
                StopBits = this.StopBits,
                BaudRate = this.BaudRate,
                DataBits = this.DataBits
            };
        }
    }
}
