using System;
using System.IO;
using MeterStandIn;
using RALNORIA.UI;

namespace RALNORIA.Tests
{
    /// <summary>The meter stand-in on free ports, with a data folder of the test's own.</summary>
    public sealed class MeterRun : IDisposable
    {
        public const ushort Password = 1234;

        public MeterRun(string serial = "7123456")
        {
            DataFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(DataFolder);
            Server = new MeterServer(0, 0, DataFolder, serial, Password);
            Server.Start();
        }

        public MeterServer Server { get; }
        public string DataFolder { get; }

        /// <summary>
        /// A new ConnectionInfo is built on each read.
        /// </summary>
        public ConnectionInfo Info => new ConnectionInfo { IsTcp = true, NetIp = "127.0.0.1", NetPort = (ushort)Server.ModbusPort, NetNumber = 1 };

        public void Dispose()
        {
            Server.Stop();
            // The server is stopped before its data folder is deleted recursively.
            Directory.Delete(DataFolder, true);
        }
    }
}
