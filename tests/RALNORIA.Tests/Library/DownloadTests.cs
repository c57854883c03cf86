using System;
using System.IO;
using RALNORIA.Base.Download;
using Xunit;

namespace RALNORIA.Tests.Library
{
    public class DownloadTests
    {
        private static readonly string SampleData = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MeterData");

        [Fact]
        public void RecordEventsAndTextsComeOverOneConnection()
        {
            using (var meter = new MeterRun())
            {
                foreach (var file in Directory.GetFiles(SampleData))
                    File.Copy(file, Path.Combine(meter.DataFolder, Path.GetFileName(file)));
                var connection = new Connection();
                Assert.True(connection.Open("127.0.0.1", (ushort)meter.Server.DownloadPort));
                var errors = 0;

                var record = new DownloadRecord(connection);
                record.DownloadError += (s, e) => errors++;
                record.Start();
                var pf = new DownloadPF(connection);
                pf.DownloadError += (s, e) => errors++;
                pf.Start();
                var text = new DownloadText(connection, DownloadTextType.SysInfo);
                text.DownloadError += (s, e) => errors++;
                text.Start();
                text.SetType(DownloadTextType.Meter);
                text.Start();
                connection.Close();

                Assert.Equal(0, errors);
                var table = record.Result.ConvertToDataTable();
                Assert.Equal(30, table.Rows.Count);
                Assert.Equal("Va (V)", table.Columns[0].ColumnName);
                Assert.Equal(DBNull.Value, table.Rows[5]["Pt (kW)"]);
                Assert.StartsWith("1403/09/01 08:15:00 Power off" + Environment.NewLine, pf.Result);
                Assert.Equal(File.ReadAllText(Path.Combine(SampleData, "Meter.txt")), text.Result);
            }
        }

        [Fact]
        public void AFileTheMeterDoesNotHaveEndsInAnError()
        {
            using (var meter = new MeterRun())
            {
                var connection = new Connection();
                Assert.True(connection.Open("127.0.0.1", (ushort)meter.Server.DownloadPort));
                var record = new DownloadRecord(connection);
                DownloadErrorEventArgs error = null;
                record.DownloadError += (s, e) => error = e;
                record.Start();
                connection.Close();

                Assert.NotNull(error);
                Assert.Null(record.Result);
            }
        }
    }
}
