using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using MeterStandIn;
using RALNORIA.Base;
using RALNORIA.Base.Modbus;
using RALNORIA.Base.Modbus.Config;
using RALNORIA.Base.Modbus.Online;
using RALNORIA.Base.ModbusConnection.Net;
using RALNORIA.UI;
using Xunit;

namespace RALNORIA.Tests.Library
{
    public class DeviceTests
    {
        [Fact]
        public void SerialIsReadFromTheMeter()
        {
            using (var meter = new MeterRun("9876543"))
            {
                var dc = meter.Info.BuildConnection();
                dc.Open();
                var serial = new Serial(1);
                Assert.True(serial.Read(dc));
                dc.Close();
                Assert.Equal("9876543", serial.Value);
            }
        }

        [Fact]
        public void MeasurementAndHarmonicGiveTheRegistersFloats()
        {
            using (var meter = new MeterRun())
            {
                var dc = meter.Info.BuildConnection();
                dc.Open();
                // The password is written to register 1051 with function 6, and its result must be
                // Ok before the block writes follow.
                Assert.Equal(ResultType.Ok, new CommandWriteFunction6(1, 1051, MeterRun.Password).Execute(dc).Item1.Type);
                // Three floats as big-endian groups of four bytes, 12 bytes written from register
                // 40000. Measurement reads the first one back as PhaseVoltageA and the third as
                // PhaseVoltageC.
                var measured = new[] { 230.5f, 231.25f, 229.75f }.SelectMany(BigEndian.GetBytes).ToArray();
                Assert.Equal(ResultType.Ok, new CommandWriteFunction16(1, 40000, measured).Execute(dc).Item1.Type);
                // Forty values from 0.5 to 20 written from 40120. Harmonic then gives 0.5 for
                // order 1 and 20 for order 40, and 0 for order 41, which lies beyond what was
                // written.
                var harmonics = Enumerable.Range(1, 40).Select(i => i * 0.5f).SelectMany(BigEndian.GetBytes).ToArray();
                Assert.Equal(ResultType.Ok, new CommandWriteFunction16(1, 40120, harmonics).Execute(dc).Item1.Type);

                var measurement = new Measurement(1);
                Assert.True(measurement.Read(dc));
                var harmonic = new Harmonic(1, HarmonicType.AmplitudeVa);
                Assert.True(harmonic.Read(dc));
                dc.Close();

                Assert.Equal(230.5f, measurement[Measurement.Field.PhaseVoltageA]);
                Assert.Equal(229.75f, measurement[Measurement.Field.PhaseVoltageC]);
                Assert.Equal(0.5f, harmonic[1]);
                Assert.Equal(20f, harmonic[40]);
                Assert.Equal(0f, harmonic[41]);
            }
        }

        /// <summary>
        /// Binding to port 0 lets the system choose a free port, and the port is released again for
        /// the test to use.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void ConnectionsThatFailedToOpenOpenOnceTheMeterListens()
        {
            int modbusPort = FreePort(), downloadPort = FreePort();
            var dc = new ConnectionInfo { IsTcp = true, NetIp = "127.0.0.1", NetPort = (ushort)modbusPort, NetNumber = 1 }.BuildConnection();
            var download = new RALNORIA.Base.Download.Connection();
            // With nothing listening, both kinds of connection fail without throwing: dc reports
            // not open and download.Open returns false. The same objects are opened again once the
            // server runs.
            dc.Open();
            Assert.False(dc.IsOpen);
            Assert.False(download.Open("127.0.0.1", (ushort)downloadPort));

            var meter = new MeterServer(modbusPort, downloadPort, Path.GetTempPath(), "7123456", MeterRun.Password);
            meter.Start();
            try
            {
                dc.Open();
                Assert.True(dc.IsOpen);
                Assert.True(new Serial(1).Read(dc));
                dc.Close();
                Assert.True(download.Open("127.0.0.1", (ushort)downloadPort));
                download.Close();
            }
            finally
            {
                meter.Stop();
            }
        }

        /// <summary>
        /// A Modbus TCP request: transaction id 0/id, protocol 0, length 6, unit 1, function 3
        /// (read holding registers), start 0, count 1.
        /// </summary>
        private static byte[] Request(byte id) => new byte[] { 0, id, 0, 0, 0, 6, 1, 3, 0, 0, 0, 1 };

        [Fact]
        public void AReplyThatStallsMidwayLeavesTheNextCommandItsOwnAnswer()
        {
            // a device that sends only 8 of the 11 bytes of its first reply, then answers in whole frames
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int replies = 0;
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        var socket = listener.AcceptSocket();
                        new Thread(() =>
                        {
                            var request = new byte[12];
                            try
                            {
                                // Each request must arrive as one 12-byte read; a shorter read or
                                // a closed socket ends the loop and the thread.
                                while (socket.Receive(request) == 12)
                                {
                                    // An 11-byte reply echoes the transaction id, with length 5,
                                    // unit 1, function 3, a byte count of 2 and the value 0x1234.
                                    var reply = new byte[] { request[0], request[1], 0, 0, 0, 5, 1, 3, 2, 0x12, 0x34 };
                                    // The counter is shared by all connection threads, so only the
                                    // very first reply over all connections is cut short to 8
                                    // bytes.
                                    socket.Send(reply, Interlocked.Increment(ref replies) == 1 ? 8 : 11, SocketFlags.None);
                                }
                            }
                            catch (Exception) { }
                        }) { IsBackground = true }.Start();
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();

            var client = new Client();
            client.Open("127.0.0.1", (ushort)((IPEndPoint)listener.LocalEndpoint).Port);
            // The checker matches on the request's first four bytes, transaction id and protocol.
            // With a 300 ms timeout, SendCommand gives back the 8 bytes that did arrive.
            Assert.Equal(8, client.SendCommand(Request(1), new DataReceiveCheckerExtracter(Request(1).Take(4).ToArray()), 300).Length);
            var checker = new DataReceiveCheckerExtracter(Request(2).Take(4).ToArray());
            // The second command must receive the reply for transaction 2, and Extract gives the
            // unit id onward: 1, 3, 2, 0x12, 0x34.
            Assert.Equal(new byte[] { 1, 3, 2, 0x12, 0x34 }, checker.Extract(client.SendCommand(Request(2), checker, 2000)));
            client.Close();
            listener.Stop();
        }
    }
}
