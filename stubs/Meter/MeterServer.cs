// Stand-in for the RALNORIA power meter (a device is not rebuilt): a Modbus TCP register table and the
// download port that serves files of a data folder. Binds 127.0.0.1 only. Written from the callers in 001.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace MeterStandIn
{
    public sealed class MeterServer
    {
        private const ushort PasswordAddress = 1051;
        private const ushort SerialAddress = 993;

        private readonly ushort[] registers = new ushort[65536];
        private readonly string dataFolder;
        private readonly ushort password;
        private readonly TcpListener modbusListener;
        private readonly TcpListener downloadListener;
        private readonly List<TcpClient> clients = new List<TcpClient>();

        /// <summary>Port 0 takes a free port; ModbusPort and DownloadPort tell which after Start.</summary>
        public MeterServer(int modbusPort, int downloadPort, string dataFolder, string serial, ushort password)
        {
            this.dataFolder = dataFolder;
            this.password = password;
            for (int i = 0; i < serial.Length && i < 7; i++)
            {
                registers[SerialAddress + i] = (byte)serial[i];
            }
            modbusListener = new TcpListener(IPAddress.Loopback, modbusPort);
            downloadListener = new TcpListener(IPAddress.Loopback, downloadPort);
        }

        public int ModbusPort => ((IPEndPoint)modbusListener.LocalEndpoint).Port;
        public int DownloadPort => ((IPEndPoint)downloadListener.LocalEndpoint).Port;

        public void Start()
        {
            modbusListener.Start();
            downloadListener.Start();
            Accept(modbusListener, ServeModbus);
            Accept(downloadListener, ServeDownload);
        }

        public void Stop()
        {
            modbusListener.Stop();
            downloadListener.Stop();
            lock (clients)
            {
                clients.ForEach(c => c.Close());
                clients.Clear();
            }
        }

        private void Accept(TcpListener listener, Action<NetworkStream> serve)
        {
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client;
                    try { client = listener.AcceptTcpClient(); }
                    catch (SocketException) { return; }
                    catch (ObjectDisposedException) { return; }
                    lock (clients) clients.Add(client);
                    new Thread(() =>
                    {
                        try { using (client) serve(client.GetStream()); }
                        catch (IOException) { }
                        catch (ObjectDisposedException) { }
                        lock (clients) clients.Remove(client);
                    }) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        private static bool ReadExactly(Stream stream, byte[] buffer)
        {
            for (int read = 0, n; read < buffer.Length; read += n)
            {
                if ((n = stream.Read(buffer, read, buffer.Length - read)) == 0)
                    return false;
            }
            return true;
        }

        private static ushort Word(byte[] data, int offset) => (ushort)(data[offset] << 8 | data[offset + 1]);

        private void ServeModbus(NetworkStream stream)
        {
            bool passwordGiven = false;
            var header = new byte[7];
            while (ReadExactly(stream, header))
            {
                var pdu = new byte[Math.Max(0, Word(header, 4) - 1)];
                if (!ReadExactly(stream, pdu) || pdu.Length == 0)
                    return;
                byte[] answer = Answer(pdu, ref passwordGiven);
                var reply = new byte[7 + answer.Length];
                Array.Copy(header, reply, 4);
                reply[4] = (byte)((answer.Length + 1) >> 8);
                reply[5] = (byte)(answer.Length + 1);
                reply[6] = header[6];
                Array.Copy(answer, 0, reply, 7, answer.Length);
                stream.Write(reply, 0, reply.Length);
            }
        }

        /// <summary>The reply PDU (function code onward) to one request PDU.</summary>
        private byte[] Answer(byte[] pdu, ref bool passwordGiven)
        {
            byte function = pdu[0];
            if (pdu.Length < 5)
                return Exception(function, 3);
            int address = Word(pdu, 1);
            int value = Word(pdu, 3);
            lock (registers)
            {
                switch (function)
                {
                    case 3:
                    case 4:
                        if (pdu.Length != 5 || value < 1 || value > 125 || address + value > registers.Length)
                            return Exception(function, 3);
                        var read = new byte[2 + value * 2];
                        read[0] = function;
                        read[1] = (byte)(value * 2);
                        for (int i = 0; i < value; i++)
                        {
                            read[2 + i * 2] = (byte)(registers[address + i] >> 8);
                            read[3 + i * 2] = (byte)registers[address + i];
                        }
                        return read;
                    case 6:
                        if (pdu.Length != 5)
                            return Exception(function, 3);
                        if (address == PasswordAddress)
                        {
                            if (value != password)
                                return Exception(function, 3);
                            passwordGiven = true;
                            return pdu;
                        }
                        if (!passwordGiven)
                            return Exception(function, 3);
                        registers[address] = (ushort)value;
                        return pdu;
                    case 16:
                        if (!passwordGiven || pdu.Length != 6 + value * 2 || pdu[5] != value * 2 || address + value > registers.Length)
                            return Exception(function, 3);
                        for (int i = 0; i < value; i++)
                        {
                            registers[address + i] = Word(pdu, 6 + i * 2);
                        }
                        return new[] { function, pdu[1], pdu[2], pdu[3], pdu[4] };
                    default:
                        return Exception(function, 1);
                }
            }
        }

        private static byte[] Exception(byte function, byte code) => new[] { (byte)(function | 0x80), code };

        /// <summary>Answers each request 'Action=name' of one session with the file 'name' of the data folder.</summary>
        private void ServeDownload(NetworkStream stream)
        {
            var buffer = new byte[1024];
            int n;
            while ((n = stream.Read(buffer, 0, buffer.Length)) > 0)
            {
                string request = Encoding.ASCII.GetString(buffer, 0, n).Trim();
                if (!request.StartsWith("Action="))
                    return;
                string name = request.Substring("Action=".Length);
                string file = Path.Combine(dataFolder, name);
                if (name.IndexOfAny(new[] { '/', '\\' }) >= 0 || !File.Exists(file))
                    return;
                var content = new List<byte>(File.ReadAllBytes(file));
                if (name != "Record.txt" && name != "PF.txt")
                {
                    content.AddRange(Encoding.ASCII.GetBytes("\r\nEnd\r\n"));
                }
                stream.Write(content.ToArray(), 0, content.Count);
            }
        }
    }
}
