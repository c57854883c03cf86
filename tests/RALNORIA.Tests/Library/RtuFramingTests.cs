/*
 * Checks the Modbus CRC helpers against a known frame, and how the RTU receive checker decides
 * whether a reply to a read-holding-registers command is complete, comes from its unit and carries
 * a valid CRC, and what it extracts.
 */
using System.Linq;
using RALNORIA.Base.Modbus;
using RALNORIA.Base.ModbusConnection.Com;
using Xunit;

namespace RALNORIA.Tests.Library
{
    public class RtuFramingTests
    {
        // Read holding registers: unit 1, address 0, count 1; its CRC is 0x0A84 (sent low byte first).
        private static readonly byte[] Request = { 0x01, 0x03, 0x00, 0x00, 0x00, 0x01 };

        [Fact]
        public void CrcOfAKnownFrame()
        {
            // The array and list overloads must agree.
            Assert.Equal((ushort)0x0A84, Request.CalculateCrcModbus());
            Assert.Equal((ushort)0x0A84, Request.ToList().CalculateCrcModbus());
        }

        [Fact]
        public void CheckerAcceptsOnlyACompleteFrameOfItsUnitWithTheRightCrc()
        {
            var checker = new DataReceiveCheckerExtracter(new CommandReadFunction3(1, 0, 1));
            // answer: unit 1, fc 3, 2 bytes, value 0x1234
            var answer = new byte[] { 0x01, 0x03, 0x02, 0x12, 0x34 }.ToList();
            // The CRC is appended low byte first, as Modbus RTU sends it.
            var crc = answer.CalculateCrcModbus();
            answer.Add((byte)(crc & 0xFF));
            answer.Add((byte)(crc >> 8));

            // Null means keep waiting: a partial frame is neither accepted nor rejected.
            Assert.Null(checker.IsFinishedReceive(answer.Take(4).ToList()));
            Assert.True(checker.IsFinishedReceive(answer));
            Assert.Equal(new byte[] { 0x01, 0x03, 0x02, 0x12, 0x34 }, checker.Extract(answer.ToArray()));

            var otherUnit = answer.ToList();
            otherUnit[0] = 2;
            // A reply from another unit is rejected outright with false.
            Assert.False(checker.IsFinishedReceive(otherUnit));

            var wrongCrc = answer.ToList();
            // Index 6 is the CRC high byte; a bad CRC gives null rather than false, and nothing is
            // extracted.
            wrongCrc[6] ^= 0xFF;
            Assert.Null(checker.IsFinishedReceive(wrongCrc));
            Assert.Null(checker.Extract(wrongCrc.ToArray()));

            // exception reply: unit 1, fc 3 | 0x80, code 2
            var exception = new byte[] { 0x01, 0x83, 0x02 }.ToList();
            crc = exception.CalculateCrcModbus();
            exception.Add((byte)(crc & 0xFF));
            exception.Add((byte)(crc >> 8));
            // The exception reply is 5 bytes in all, shorter than a normal reply, yet complete;
            // Extract strips only the CRC.
            Assert.True(checker.IsFinishedReceive(exception));
            Assert.Equal(new byte[] { 0x01, 0x83, 0x02 }, checker.Extract(exception.ToArray()));
        }
    }
}
