using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using RALNORIA.Base.Download;
using RALNORIA.Base.Download.ExportData;
using RALNORIA.Download;
using RALNORIA.Interpreter;
using Xunit;
using Connection = RALNORIA.Base.Download.Connection;

namespace RALNORIA.Tests.Download
{
    public class DownloadProgramTests
    {
        /// <summary>
        /// Sample meter files kept beside the test binaries; they are copied into the meter's data
        /// folder before downloading.
        /// </summary>
        private static readonly string SampleData = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MeterData");

        /// <summary>
        /// Three rows; the second has no power value, which Save leaves out of what Load reads
        /// back.
        /// </summary>
        private static DataTable Table()
        {
            var table = new DataTable("Record");
            table.Columns.Add("Va (V)", typeof(decimal));
            table.Columns.Add("Pt (kW)", typeof(decimal));
            table.Rows.Add(230.5m, -1.25m);
            table.Rows.Add(231m, DBNull.Value);
            table.Rows.Add(229.75m, 3m);
            return table;
        }

        private static DownloadResult Result() => new DownloadResult
        {
            RecordTable = Table(),
            Info = "Device: RALNORIA Meter\r\nSerial Number: 9876543\r\n\r\nDownload at 10 Dec 2026 10:00:00",
            Event = "1403/09/01 08:15:00 Power off",
            Meter = "Phase Voltage a: 230.1 V",
            Demand = "Active Power Demand: 3.52 kW",
            MinMax = "Frequency: min 49.91 Hz, max 50.09 Hz",
        };

        [Fact]
        public void DownloadSectionsOfTheMainFormFetchEveryPart()
        {
            using (var meter = new MeterRun())
            using (var form = new MainForm())
            {
                // Section downloads that follow all share one connection to the meter's download
                // port. DownloadSection returns an empty string on success and a message on
                // failure.
                foreach (var file in Directory.GetFiles(SampleData))
                    File.Copy(file, Path.Combine(meter.DataFolder, Path.GetFileName(file)));
                var con = new Connection();
                Assert.True(con.Open("127.0.0.1", (ushort)meter.Server.DownloadPort));

                var record = new DownloadRecord(con);
                Assert.Equal(string.Empty, form.DownloadSection("Record", record));
                var pf = new DownloadPF(con);
                Assert.Equal(string.Empty, form.DownloadSection("Event", pf));
                var info = new DownloadText(con, DownloadTextType.SysInfo);
                Assert.Equal(string.Empty, form.DownloadSection("Device Information", info));
                // a text longer than one receive, with the word End in its first part
                var meterText = "Tariff End Time: 22:00" + string.Concat(Enumerable.Range(0, 100).Select(i => $"\r\nEnergy register {i}: {i * 13} kWh"));
                File.WriteAllText(Path.Combine(meter.DataFolder, "Meter.txt"), meterText);
                var text = new DownloadText(con, DownloadTextType.Meter);
                Assert.Equal(string.Empty, form.DownloadSection("Meter", text));
                // The whole text comes back unchanged, so reading neither stops at the word End in
                // its first part nor after the first receive.
                Assert.Equal(meterText, text.Result);
                // Without PF.txt the Event download fails, and the message shows up in
                // DownloadSection's result.
                File.Delete(Path.Combine(meter.DataFolder, "PF.txt"));
                Assert.NotEqual(string.Empty, form.DownloadSection("Event", new DownloadPF(con)));
                con.Close();

                var table = record.Result.ConvertToDataTable();
                // The row count and the empty value in row 5 come from the copied sample files.
                Assert.Equal(30, table.Rows.Count);
                Assert.Equal(DBNull.Value, table.Rows[5]["Pt (kW)"]);
                Assert.Equal(4, pf.Result.Split('\n').Length);
                Assert.Contains("Serial Number: 7123456", info.Result);
            }
        }

        [Fact]
        public void SaveWritesASerialAndTimeFolderThatLoadReadsBack()
        {
            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Assert.True(Result().Save(folder));

            // Save nests the files in folder/<serial>/<one subfolder>; Single requires exactly one
            // subfolder to exist for one save.
            var leaf = Directory.GetDirectories(Path.Combine(folder, "9876543")).Single();
            Assert.Equal(new[] { "Demand.txt", "Event.txt", "Meter.txt", "MinMax.txt", "Record.txt", "SysInfo.txt" },
                Directory.GetFiles(leaf).Select(Path.GetFileName).OrderBy(n => n));
            var loaded = new DownloadResult();
            Assert.True(loaded.Load(leaf));
            Assert.Equal(Result().Info, loaded.Info);
            Assert.Equal(Result().MinMax, loaded.MinMax);
            // the row with an empty value is left out
            Assert.Equal(new[] { "230.5", "229.75" }, loaded.RecordTable.Rows.Cast<DataRow>().Select(r => (string)r[0]));
            Assert.Equal("Pt (kW)", loaded.RecordTable.Columns[1].ColumnName);

            // The serial folder holds no files of its own, only the subfolder, and Load returns
            // false for it.
            Assert.False(new DownloadResult().Load(Path.Combine(folder, "9876543")));
            Directory.Delete(folder, true);
        }

        [Fact]
        public void AFailedSaveKeepsTheDataAndSaysSo()
        {
            var file = Path.GetTempFileName();
            var result = Result();
            // Saving to a path that is an existing file fails with false, and the Info and all
            // three rows are still there afterwards.
            Assert.False(result.Save(file));
            Assert.Equal(Result().Info, result.Info);
            Assert.Equal(3, result.RecordTable.Rows.Count);

            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // The added DateTime column is empty in every row. Save fails, yet it leaves the
            // folder behind, since Directory.Delete would throw if the folder were missing.
            result.RecordTable.Columns.Add("Time", typeof(System.DateTime));
            Assert.False(result.Save(folder));
            Directory.Delete(folder, true);
            File.Delete(file);
        }

        [Fact]
        public void InfoWithoutSerialIsSavedUnderXXXXXX()
        {
            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var result = Result();
            // With no Serial Number line in Info, Save uses XXXXXX as the serial folder name.
            result.Info = "Device: RALNORIA Meter";
            Assert.True(result.Save(folder));
            Assert.True(Directory.Exists(Path.Combine(folder, "XXXXXX")));
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Runs any exporter through ColumnNames, BeginRow, AddRow and EndRow to GetBytes, with a
        /// header, one plain row and one text holding quotes.
        /// </summary>
        private static byte[] Export(IExportData exporter)
        {
            var row = exporter.ColumnNames(new ExportColumn("Name", ExportType.String), new ExportColumn("Va (V)", ExportType.Decimal)).BeginRow();
            row.AddRow("a", 230.5m);
            row.AddRow("b \"x\"", -1m);
            return row.EndRow().GetBytes();
        }

        [Fact]
        public void ExcelExportHoldsTheTableInSheetData()
        {
            using (var stream = new MemoryStream(Export(new ExportExcel2007("Data"))))
            using (var document = SpreadsheetDocument.Open(stream, false))
            {
                var workbook = document.WorkbookPart;
                Assert.Equal("Data", workbook.Workbook.Sheets.Elements<Sheet>().Single().Name.Value);
                // CellValue.Text is compared directly, so each text must sit in its cell itself;
                // an index into a shared string table would fail these checks.
                var rows = workbook.WorksheetParts.Single().Worksheet.Descendants<Row>()
                    .Select(r => r.Elements<Cell>().Select(c => c.CellValue.Text).ToArray()).ToArray();
                Assert.Equal(new[] { "Name", "Va (V)" }, rows[0]);
                Assert.Equal(new[] { "a", "230.5" }, rows[1]);
                Assert.Equal(new[] { "b \"x\"", "-1" }, rows[2]);
                // The last cell, the −1 in the decimal column, is typed as a number.
                Assert.Equal(CellValues.Number, workbook.WorksheetParts.Single().Worksheet.Descendants<Cell>().Last().DataType.Value);
            }
        }

        [Fact]
        public void CsvExportQuotesValuesWhenAsked()
        {
            // With quoting on, every value is quoted and each embedded quote is doubled, as in "b
            // ""x""". Any UTF-8 byte order mark is trimmed before comparing.
            Assert.Equal("\"Name\";\"Va (V)\"\r\n\"a\";\"230.5\"\r\n\"b \"\"x\"\"\";\"-1\"\r\n",
                Encoding.UTF8.GetString(Export(new ExportCSV(";", "\r\n", true))).TrimStart('\uFEFF'));
            Assert.Equal("Name\tVa (V)\r\na\t230.5\r\nb \"x\"\t-1\r\n",
                Encoding.UTF8.GetString(Export(new ExportCSV("\t", "\r\n", false))).TrimStart('\uFEFF'));
            // A null value gives an empty field.
            var missing = new ExportCSV(",", "\r\n", false).ColumnNames(new ExportColumn("Name", ExportType.String), new ExportColumn("Va (V)", ExportType.Decimal))
                .BeginRow().AddRow("a", null).EndRow().GetBytes();
            Assert.Equal("Name,Va (V)\r\na,\r\n", Encoding.UTF8.GetString(missing).TrimStart('\uFEFF'));
        }

        [Fact]
        public void SizeSuffixTakesTheLargestUnitBelowTheSize()
        {
            Assert.Equal("1023.0 bytes", Utility.SizeSuffix(1023, 1));
            // 12595 / 1024 ≈ 12.2998, shown with one decimal as 12.3 KB; 1023 is below 1024 and
            // stays in bytes.
            Assert.Equal("12.3 KB", Utility.SizeSuffix(12595, 1));
            Assert.Equal("3.0 MB", Utility.SizeSuffix(3 * 1024 * 1024, 1));
        }
    }
}
