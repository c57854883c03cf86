// Stand-in for the RALNORIA power meter: starts MeterServer with the ports and values given as arguments.
// mono Meter.exe --modbus 1502 --download 1503 --data stubs/Meter/data --serial 7123456 --password 1234
using System;
using System.Collections.Generic;
using System.Threading;

namespace MeterStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var options = new Dictionary<string, string>();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                options[args[i].TrimStart('-')] = args[i + 1];
            }
            foreach (var name in new[] { "modbus", "download", "data", "serial", "password" })
            {
                if (!options.ContainsKey(name))
                {
                    Console.Error.WriteLine("usage: Meter.exe --modbus PORT --download PORT --data FOLDER --serial DIGITS --password NUMBER");
                    return 2;
                }
            }

            var server = new MeterServer(int.Parse(options["modbus"]), int.Parse(options["download"]),
                options["data"], options["serial"], ushort.Parse(options["password"]));
            server.Start();
            Console.WriteLine("Meter stand-in: Modbus TCP on 127.0.0.1:{0}, download on 127.0.0.1:{1}, serial {2}",
                server.ModbusPort, server.DownloadPort, options["serial"]);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
