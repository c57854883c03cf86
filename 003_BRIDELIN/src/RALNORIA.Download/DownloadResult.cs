/*
 * Holds one downloaded data set, made of a record table and five text blocks, and saves it to or
 * restores it from a folder of files. Save builds a subfolder from the serial number found in Info
 * and the current local time. It writes the text blocks verbatim and writes the table as
 * tab-separated text through ExportCSV. Load reads the same file names back and parses the table
 * into columns that are all strings. Both methods report failure by returning false rather than
 * throwing, and Load clears every property on failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Data;
using RALNORIA.Base.Download.ExportData;

namespace RALNORIA.Download
{
    public class DownloadResult
    {
        /// <summary>
        /// Starts from the same empty state that Clear produces: a null table and empty strings.
        /// </summary>
        public DownloadResult()
        {
            this.Clear();
        }

        public DataTable RecordTable { get; set; }
        public string Info { get; set; }
        public string Event { get; set; }
        public string MinMax { get; set; }
        public string Demand { get; set; }
        public string Meter { get; set; }


        public void Clear()
        {
            // A null table means there is no record data; Save writes it as an empty Record.txt,
            // and Load turns a file of one byte or less back into null.
            this.RecordTable = null;
            this.Info = string.Empty;
            this.Event = string.Empty;
            this.MinMax = string.Empty;
            this.Demand = string.Empty;
            this.Meter = string.Empty;
        }


        public bool Save(string folder)
        {
            try
            {
                string serial = this.GetSerial();
                string time = this.GetDateTime();
                // The target is folder\serial\time; for example, a serial of 12345 gives
                // folder\12345\ followed by the timestamp. An existing folder is reused, and its
                // files are overwritten.
                folder = Path.Combine(folder, serial);
                folder = Path.Combine(folder, time);
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                File.WriteAllText(Path.Combine(folder, "SysInfo.txt"), this.Info);
                // Record.txt is written after SysInfo.txt, so a failure here leaves SysInfo.txt on
                // disk while the method returns false.
                if (!SaveDtToCsvTab(this.RecordTable, Path.Combine(folder, "Record.txt")))
                {
                    throw new Exception("Save record failed.");
                }
                File.WriteAllText(Path.Combine(folder, "Demand.txt"), this.Demand);
                File.WriteAllText(Path.Combine(folder, "Meter.txt"), this.Meter);
                File.WriteAllText(Path.Combine(folder, "MinMax.txt"), this.MinMax);
                File.WriteAllText(Path.Combine(folder, "Event.txt"), this.Event);
            }
            catch
            {
                // Any exception, whether from building the path, creating the directory or writing
                // a file, is swallowed and reported only as false.
                return false;
            }
            return true;
        }

        private string GetDateTime()
        {
            // Produces a two-digit year, month and day, a dash, then 24-hour time to the second,
            // so two saves within the same second target the same folder.
            return DateTime.Now.ToString("yyMMdd-HHmmss");
        }

        private string GetSerial()
        {            
            string serial = string.Empty;

            try
            {
                // Lines are split on CRLF only, so text separated by a bare LF stays on one line
                // and is matched as a whole.
                string[] lines = this.Info.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string s in lines)
                {
                    string ss = s.ToLower();
                    // Matching ignores case and needs both words somewhere in the line; when
                    // several lines match, the last one wins.
                    if (ss.Contains("serial") && ss.Contains("number"))
                    {
                        // Takes the text between the first and second colon and trims it; for
                        // example, "Serial Number: 12345" gives 12345. A matching line with no
                        // colon throws, and the catch then discards any serial found earlier.
                        serial = s.Split(":".ToCharArray())[1].Trim();
                    }
                }
            }
            catch
            {
                serial = string.Empty;
            }

            if (string.IsNullOrEmpty(serial))
            {
                // Used as the folder name when Info yields no serial, so Save always has a path
                // segment.
                serial = "XXXXXX";
            }
            return serial;
        }

        public bool Load(string folder)
        {
            this.Clear();
            try
            {
                string filename = Path.Combine(folder, "Record.txt");
                FileInfo fi = new FileInfo(filename);
                // FileInfo.Length throws when Record.txt is missing, and the catch turns that into
                // false. A file of zero or one byte, such as the empty file Save writes for a null
                // table, loads as a null table.
                if (fi.Length > 1)
                {
                    this.RecordTable = LoadDtFromCsvTab(filename);
                    if (this.RecordTable == null)
                    {
                        throw new Exception("Load CSV failed.");
                    }
                }
                else
                {
                    this.RecordTable = null;
                }
                this.Info = File.ReadAllText(Path.Combine(folder, "SysInfo.txt"));
                this.Demand = File.ReadAllText(Path.Combine(folder, "Demand.txt"));
                this.Meter = File.ReadAllText(Path.Combine(folder, "Meter.txt"));
                this.MinMax = File.ReadAllText(Path.Combine(folder, "MinMax.txt"));
                // Each of these reads throws if its file is missing, which fails the whole load.
                this.Event = File.ReadAllText(Path.Combine(folder, "Event.txt"));
            }
            catch
            {
                // Resets everything read so far, so a failed load leaves the object in its empty
                // state.
                this.Clear();
                return false;
            }
            return true;
        }



        #region for CSV

        private static bool SaveDtToCsvTab(DataTable dt, string filename)
        {
            // Writes tab-separated fields and CRLF line endings without quoting, so each value
            // appears as its plain text.
            IExportData export = new ExportCSV("\t", "\r\n", false); 
            string tabExport = string.Empty;

            try
            {
                // Empty table => write empty file
                if (dt == null)
                {
                    File.WriteAllBytes(filename, new byte[] { });
                    return true;
                }

                // Create columns
                List<ExportColumn> cols = new List<ExportColumn>();
                foreach (DataColumn dc in dt.Columns)
                {
                    // Only string and the listed numeric types are accepted; any other column type
                    // throws, and the catch turns that into false with no file written.
                    Type type = dc.DataType;
                    if (type == typeof(string))
                    {
                        cols.Add(new ExportColumn(dc.ColumnName, ExportType.String));
                    }
                    else if (type == typeof(int) || type == typeof(short) || type == typeof(long) || type == typeof(byte) || type == typeof(float) || type == typeof(double) || type == typeof(decimal))
                    {
                        cols.Add(new ExportColumn(dc.ColumnName, ExportType.Decimal));
                    }
                    else
                    {
                        throw new Exception(string.Format("Type '{0}' not support.", type));
                    }
                }
                // ColumnNames writes the header from the table's column names in column order, and
                // BeginRow ends that line.
                IExportDataReadyForRow rows = export.ColumnNames(cols.ToArray()).BeginRow();

                // Add row
                for (int iRow = 0; iRow < dt.Rows.Count && string.IsNullOrEmpty(tabExport); iRow++)
                {
                    DataRow row = dt.Rows[iRow];
                    List<object> values = new List<object>();
                    // Setting values to null stops this loop, so a row with DBNull in any column
                    // is skipped entirely instead of being written with an empty cell.
                    for (int i = 0; i < cols.Count && values != null; i++)
                    {
                        switch (cols[i].Type)
                        {
                            case ExportType.String:
                                if (row.ItemArray[i] != DBNull.Value)
                                {
                                    values.Add((row.ItemArray[i]).ToString());
                                }
                                else
                                {
                                    values = null;
                                }
                                break;
                            case ExportType.Decimal:
                                if (row.ItemArray[i] != DBNull.Value)
                                {
                                    // Every numeric column is widened to decimal, and ExportCSV
                                    // then formats it with Convert.ToString under the current
                                    // culture.
                                    values.Add(Convert.ToDecimal(row.ItemArray[i]));
                                }
                                else
                                {
                                    values = null;
                                }
                                break;
                            default:
                                throw new Exception(string.Format("'{0}' is not in switch (1).", cols[i]));
                        }                        
                    }
                    if (values != null)
                    {
                        rows.AddRow(values.ToArray());
                    }
                }

                // Return
                if (string.IsNullOrEmpty(tabExport))
                {
                    IExportDataByte bytes = rows.EndRow();
                    // The file is written only after every row has been built, so a failure before
                    // this point leaves any existing Record.txt untouched.
                    File.WriteAllBytes(filename, bytes.GetBytes());
                }
            }
            catch (Exception ex)
            {
                // The exception message also serves as the failure flag that the return statement
                // checks.
                tabExport = ex.Message;
            }
            return string.IsNullOrEmpty(tabExport);
        }

        private static DataTable LoadDtFromCsvTab(string filename)
        {
            DataTable dt = null;
            try
            {
                // Read data
                string str = File.ReadAllText(filename);        
                // Empty lines are dropped, so a trailing CRLF adds no blank row; the first
                // remaining line is always treated as the header.
                string[] lines = str.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                for(int iRow=0; iRow<lines.Length; iRow++)
                {
                    string[] col = lines[iRow].Split("\t".ToCharArray());
                    if (iRow == 0)
                    {
                        dt = new DataTable();
                        foreach(string s in col)
                        {
                            // Every column is read back as a string, whatever type it had when
                            // saved; duplicate header names make Add throw, and the method then
                            // returns null.
                            dt.Columns.Add(new DataColumn(s, typeof(string)));
                        }
                    }
                    else
                    {
                        DataRow row = dt.NewRow();
                        for(int i=0; i<col.Length; i++)
                        {
                            // Fields map to columns by position: fewer fields leave the remaining
                            // cells as DBNull, while more fields than columns throw, and the
                            // method then returns null.
                            row[i] = col[i];
                        }
                        dt.Rows.Add(row);
                    }
                }
            }
            catch
            {
                if (dt != null)
                {
                    // The partly built table is disposed, so a caller only ever receives a
                    // complete table or null.
                    dt.Dispose();
                }
                dt = null;
            }
            return dt;
        }

        #endregion
    }
}
