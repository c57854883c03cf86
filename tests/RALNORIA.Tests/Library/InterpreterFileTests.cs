/*
 * Tests that the interpreter loaders read a temp file of an ASCII text header followed by raw
 * bytes, turn fixed-length records into a table of decimals, and reject files whose header and
 * data disagree.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using RALNORIA.Interpreter;
using Xunit;

namespace RALNORIA.Tests.Library
{
    public class InterpreterFileTests
    {
        /// <summary>
        /// Each call creates a new temp file holding the ASCII header immediately followed by the
        /// given bytes, with no separator between them.
        /// </summary>
        private static string Write(string header, params byte[] data)
        {
            var file = Path.GetTempFileName();
            File.WriteAllBytes(file, Encoding.ASCII.GetBytes(header).Concat(data).ToArray());
            return file;
        }

        // a1 and b1: 4 signed nibbles with 2 decimals in V; c1: 2 unsigned nibbles -> 5 bytes a record.
        private const string RecordHeader = "a,1:4;b,1:4;(S,2,V);c,1:2;(U,0,)\r\nRecord Len=5\r\nRecord Number=2\r\n";

        [Fact]
        public void RecordFileGivesValuesWithDecimalsSignAndNoValue()
        {
            // First record: 0x0123 = 291 with two decimals gives 2.91, 0xFFFE read signed gives
            // -0.02, and 0x2A gives 42; in the second record the test expects 0x7FFF and 0xFF to
            // become DBNull while 0x0005 gives 0.05.
            var file = Write(RecordHeader,
                0x01, 0x23, 0xFF, 0xFE, 0x2A,
                0x7F, 0xFF, 0x00, 0x05, 0xFF);

            var record = InterpreterRecord.Load(file);
            var table = record.ConvertToDataTable();

            Assert.Equal(new[] { "a1 (V)", "b1 (V)", "c1" }, table.Columns.Cast<System.Data.DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal(2.91m, table.Rows[0][0]);
            Assert.Equal(-0.02m, table.Rows[0][1]);
            Assert.Equal(42m, table.Rows[0][2]);
            Assert.Equal(DBNull.Value, table.Rows[1][0]);
            Assert.Equal(0.05m, table.Rows[1][1]);
            Assert.Equal(DBNull.Value, table.Rows[1][2]);
        }

        [Fact]
        public void RecordFileWithWrongLengthOrHeaderThrows()
        {
            // Only 3 bytes follow a header promising 2 records of 5.
            Assert.Throws<Exception>(() => InterpreterRecord.Load(Write(RecordHeader, 0x01, 0x23, 0xFF)));
            // One 4-nibble field fills 2 bytes, not the stated 3.
            Assert.Throws<Exception>(() => InterpreterRecord.Load(
                Write("a,1:4;(S,2,V)\r\nRecord Len=3\r\nRecord Number=0\r\n")));
            // X is neither the S nor the U kind.
            Assert.Throws<Exception>(() => InterpreterRecord.Load(
                Write("a,1:4;(X,2,V)\r\nRecord Len=2\r\nRecord Number=0\r\n")));
        }

        [Fact]
        public void PfFileGivesItsLines()
        {
            // Each line is 20 bytes including its CRLF, and the second line's trailing space is
            // expected to be trimmed.
            var file = Write("PF Record Len=20\r\nPF Record Number=2\r\n",
                Encoding.ASCII.GetBytes("01/02/03 Power off\r\n01/02/03 Power on \r\n"));

            var pf = InterpreterPF.Load(file);

            Assert.Equal(new[] { "01/02/03 Power off", "01/02/03 Power on" }, pf.Lines);
            // Rejected headers: here Record Len lacks the PF prefix, and below 40 bytes hold 2
            // records, not 3.
            Assert.Throws<Exception>(() => InterpreterPF.Load(Write("Record Len=20\r\nPF Record Number=0\r\n")));
            Assert.Throws<Exception>(() => InterpreterPF.Load(Write("PF Record Len=20\r\nPF Record Number=3\r\n", new byte[40])));
        }
    }
}
