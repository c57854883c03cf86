/*
 * Parses a record file whose first line describes fields as packed numbers a given number of
 * nibbles wide, followed by a record length line, a record count line and a binary body of
 * fixed-size records. Load reads the three header lines, and the constructor parses the field list
 * with InterpreterHeader, computes a sentinel value per width and checks that the fields fill the
 * record length. Load then checks the file size and passes each record to InterpreterData, which
 * splits its bytes into nibbles and converts each field. ConvertToDataTable turns the collected
 * rows into a table of decimal columns, showing sentinel values as DBNull.
 */
using System;
using System.IO;
using System.Data;
using System.Collections.Generic;

namespace RALNORIA.Interpreter
{
    /// <summary>
    /// Parameter
    /// </summary>
    public class Parameter
    {
        /// <summary>
        /// Parameter Name (a..zz)
        /// </summary>
        public string Name { get; internal set; }

        /// <summary>
        /// Distinct Page
        /// </summary>
        public string Index { get; internal set; }

        /// <summary>
        /// Use 'n' nibble
        /// </summary>
        internal int NibbleCount { get; set; }

        /// <summary>
        /// Neg sign status
        /// </summary>
        public SignState IsSign { get; internal set; }

        /// <summary>
        /// Decimal place
        /// </summary>
        public int DecimalPlace { get; internal set; }

        /// <summary>
        /// dimension
        /// </summary>
        public string Dimension { get; internal set; }

        /// <summary>
        /// Joins Name and Index, so "a" and "1" give "a1", the same text ConvertToDataTable uses
        /// for column names.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}{1}", Name, Index);
        }
    }

    /// <summary>
    /// Record
    /// </summary>
    public class InterpreterRecord
    {
        /// <summary>
        /// Record count
        /// </summary>
        public int RecordCount { get; private set; }

        /// <summary>
        /// Record length
        /// </summary>
        public int RecordLength { get; private set; }

        /// <summary>
        /// 全データ
        /// </summary>
        public byte[] Bytes { get; private set; }

        /// <summary>
        /// Data parameters
        /// </summary>
        private List<Parameter> parameters;

        /// <summary>
        /// Data 
        /// </summary>
        private List<List<decimal>> rows;

        /// <summary>
        /// Maps a field width in nibbles to the largest value that width can hold; a field equal to
        /// it is treated as having no value.
        /// </summary>
        private Dictionary<int, decimal> dicMax = new Dictionary<int, decimal>();

        /// <summary>
        /// Constractor
        /// </summary>
        /// <param name="lineHeader">Header</param>
        /// <param name="lineLength">Record length</param>
        /// <param name="lineCount">Record count</param>
        private InterpreterRecord(string lineHeader, string lineLength, string lineCount)
        {
            this.parameters = new List<Parameter>();
            this.rows = new List<List<decimal>>();

            var sp1 = lineLength.ToLower().Replace("_", " ").Split('=');
            var sp2 = lineCount.ToLower().Replace("_", " ").Split('=');

            if (sp1[0].StartsWith("record len"))
            {
                this.RecordLength = int.Parse(sp1[1]);
            }
            else
            {
                throw new Exception("Invalid 'Record Length' signature.");
            }

            if (sp2[0].StartsWith("record number"))
            {
                this.RecordCount = int.Parse(sp2[1]);
            }
            else
            {
                throw new Exception("Invalid 'Record Count' signature.");
            }

            this.InterpreterHeader(lineHeader);

            foreach (var p in parameters)
            {
                // The entry comes from the first parameter with a given width, so that parameter's
                // signedness sets the sentinel for every parameter of that width; 4 unsigned
                // nibbles give 65535, 4 signed give 32767.
                if (!dicMax.ContainsKey(p.NibbleCount))
                {
                    dicMax[p.NibbleCount] = Utility.CreateMaxValue(p.NibbleCount, p.IsSign == SignState.Signed);
                }
            }

            var len = 0;
            foreach (var p in parameters)
            {
                len += p.NibbleCount;
            }
            // Rounds the nibble total up to whole bytes, e.g. fields of 4 and 3 nibbles make 7
            // nibbles and (7 + 1) / 2 = 4 bytes; the header's record length must equal this.
            len = (len + 1) / 2;

            if (len != this.RecordLength)
            {
                throw new Exception("Invalid 'Record Length' value.");
            }
        }

        /// <summary>
        /// Interpreter for header
        /// </summary>
        /// <param name="lineHeader"></param>
        private void InterpreterHeader(string lineHeader)
        {
            // The header is a ';'-separated list. A plain token such as "a,1:4" declares a field
            // named "a" with index "1" and a width of 4 nibbles. A token starting with '(' such as
            // "(S,2,mm)" sets sign, decimal places and dimension for all fields declared since the
            // previous such token.
            var sp1 = lineHeader.Split(';');

            var tmpParameters = new List<Parameter>();
            foreach (var s in sp1)
            {
                // An empty token, such as one after a trailing ';', has no first character and
                // makes this index throw.
                if (s[0] == '(')
                {
                    var sp = s.Split("(,)".ToCharArray());
                    // Splitting "(S,2,mm)" on '(', ',' and ')' gives "", "S", "2", "mm" and "",
                    // hence exactly five parts.
                    if (sp.Length != 5)
                    {
                        throw new Exception("Invalid format.");
                    }
                    if (sp[1][0] != 'S' && sp[1][0] != 'U' && sp[1][0] != 'N')
                    {
                        throw new Exception("Invalid format (Not detect 'S', 'U' or 'N').");
                    }

                    // Only 'S' makes a field signed for conversion; 'U' and 'N' both convert as
                    // unsigned, because callers compare only against SignState.Signed.
                    var sign = sp[1][0] == 'S' ? SignState.Signed : sp[1][0] == 'U' ? SignState.Unsigned : SignState.Nonsigned;
                    var dp = int.Parse(sp[2]);
                    var di = sp[3];

                    // Pending fields reach parameters only here, so fields keep declaration order
                    // and fields after the last '(' token are never added.
                    foreach (var tmp in tmpParameters)
                    {
                        tmp.IsSign = sign;
                        tmp.DecimalPlace = dp;
                        tmp.Dimension = di;

                        parameters.Add(tmp);
                    }
                    tmpParameters.Clear();
                }
                else
                {
                    var sp = s.Split(",:".ToCharArray());
                    tmpParameters.Add(new Parameter()
                    {
                        Name = sp[0],
                        Index = sp[1],
                        NibbleCount = int.Parse(sp[2])
                    });
                }
            }
        }

        /// <summary>
        /// Interpreter for data
        /// </summary>
        /// <param name="ys"></param>
        private void InterpreterData(byte[] ys)
        {
            // Expands each byte into two nibbles, high half first, so 0xA5 becomes 0x0A then 0x05.
            var arr = new List<byte>();
            foreach (var y in ys)
            {
                arr.Add((byte)((y & 0xf0) >> 4));
                arr.Add((byte)((y & 0x0f)));
            }

            // Every record starts its nibble index at 0; when the nibble total is odd, the
            // record's last nibble is padding and is never read.
            var index = 0;
            var row = new List<decimal>();
            foreach (var p in parameters)
            {
                var n = Utility.ConvertNibbleToNumber(arr, index, p.NibbleCount, p.IsSign == SignState.Signed);
                // Sentinel values are stored unscaled so ConvertToDataTable can recognise them by
                // exact comparison; other values are divided by ten to the power of the decimal
                // places, e.g. 0x0123 = 291 with 2 places becomes 2.91.
                if (n == this.dicMax[p.NibbleCount])
                {
                    row.Add(n);
                }
                else
                {
                    row.Add(n / (decimal)Math.Pow(10, p.DecimalPlace));
                }
                index += p.NibbleCount;
            }

            this.rows.Add(row);
        }

        /// <summary>
        /// Convert to DataTable
        /// </summary>
        /// <returns></returns>
        public DataTable ConvertToDataTable()
        {
            var dt = new DataTable("Record");

            foreach (var p in parameters)
            {
                if (!string.IsNullOrEmpty(p.Dimension))
                {
                    // A column is named Name plus Index, with the dimension in parentheses when
                    // there is one, e.g. "a1 (mm)"; two parameters with the same name make the Add
                    // call throw.
                    dt.Columns.Add(string.Format("{0}{1} ({2})", p.Name, p.Index, p.Dimension), typeof(decimal));
                }
                else
                {
                    dt.Columns.Add(string.Format("{0}{1}", p.Name, p.Index), typeof(decimal));
                }
            }

            foreach (var row in this.rows)
            {
                var dr = dt.NewRow();
                for (int i = 0; i < parameters.Count; i++)
                {
                    // Row values are in parameter order, so cell i is checked against the sentinel
                    // for parameter i's width.
                    if (row[i] != this.dicMax[parameters[i].NibbleCount])
                    {
                        dr[i] = row[i];
                    }
                    else
                    {
                        dr[i] = DBNull.Value;
                    }
                }
                dt.Rows.Add(dr);
            }

            return dt;
        }

        /// <summary>
        /// Load to record file
        /// </summary>
        /// <param name="filename">filename</param>
        /// <param name="onlyHeader">Load to header only</param>
        /// <returns>A data container for record file</returns>
        public static InterpreterRecord Load(string filename, bool onlyHeader = false)
        {
            InterpreterRecord result = null;
            long headerLength = 0;

            string lineHeader = string.Empty;
            string lineLength = string.Empty;
            string lineCount = string.Empty;

            using (var file = File.OpenText(filename))
            {
                headerLength = 0;
                string line;
                while ((line = file.ReadLine()) != null)
                {
                    switch (headerLength)
                    {
                        case 0:
                            lineHeader = line;
                            break;
                        case 1:
                            lineLength = line;
                            break;
                        case 2:
                            lineCount = line;
                            break;
                        default:
                            throw new Exception("Invalid format (Not detect data index).");
                    }

                    headerLength++;
                    if (headerLength == 3) break;
                }

                if (headerLength == 3)
                {
                    // The header byte offset is the characters of the three lines plus two bytes
                    // per line break, which assumes CRLF endings and single-byte characters.
                    headerLength = lineHeader.Length + lineLength.Length + lineCount.Length + 6;
                    result = new InterpreterRecord(lineHeader, lineLength, lineCount);
                }
                else
                {
                    throw new Exception("Invalid format (Not detect header).");
                }
            }

            var info = new FileInfo(filename);
            // The file must hold exactly the header plus RecordCount × RecordLength bytes; with
            // onlyHeader it must end right after the header.
            if (info.Length != (headerLength + (onlyHeader ? 0 : result.RecordCount * result.RecordLength)))
            {
                throw new Exception("Invalid length.");
            }

            if (onlyHeader == false)
            {
                // One buffer of a single record's length is reused; InterpreterData copies its
                // nibbles out before the next read overwrites it.
                var ba = new byte[result.RecordLength];

                // Bytes receives the whole file, header included, not only the record body.
                result.Bytes = File.ReadAllBytes(filename);
                using (var file = File.OpenRead(filename))
                {
                    file.Seek(headerLength, SeekOrigin.Begin);
                    for (int i = 0; i < result.RecordCount; i++)
                    {
                        if (file.Read(ba, 0, ba.Length) != ba.Length)
                        {
                            throw new Exception("Invalid format (read error)");
                        }

                        result.InterpreterData(ba);
                    }
                }
            }
            return result;
        }
    }
}
