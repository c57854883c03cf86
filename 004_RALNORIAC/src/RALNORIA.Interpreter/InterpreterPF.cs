/*
 * Reads a fixed-layout text file with two header lines, a record length and a record count,
 * followed by a body of exactly count times length bytes. Load reads the header with a text reader
 * and builds the instance through the private constructor, which parses and checks both lines. It
 * then checks the file size against the header before reopening the file as bytes. InterpreterRows
 * decodes the body as UTF-8 and splits it into trimmed lines, so Lines stays empty when only the
 * header is loaded.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

namespace RALNORIA.Interpreter
{
    public class InterpreterPF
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
        /// All data (ASCII string data)
        /// </summary>
        public string[] Lines { get; private set; }

        private InterpreterPF(string lineLength, string lineCount)
        {
            // Each header line is lowercased and its underscores become spaces before the split on
            // '=', so "PF_RECORD_LEN=80" yields the key "pf record len" and the value "80".
            var sp1 = lineLength.ToLower().Replace("_", " ").Split('=');
            var sp2 = lineCount.ToLower().Replace("_", " ").Split('=');

            if (sp1[0].StartsWith("pf record len"))
            {
                this.RecordLength = int.Parse(sp1[1]);
            }
            else
            {
                throw new Exception("Invalid 'Record Length' signature.");
            }

            if (sp2[0].StartsWith("pf record number"))
            {
                this.RecordCount = int.Parse(sp2[1]);
            }
            else
            {
                throw new Exception("Invalid 'Record Count' signature.");
            }

            this.Lines = new string[0];
        }

        /// <summary>
        /// 行に分割
        /// </summary>
        /// <param name="ys"></param>
        private void InterpreterRows(byte[] ys)
        {
            // Splits only on CRLF pairs and drops empty entries, so blank lines vanish and a lone
            // LF stays inside a line; each kept line is then trimmed.
            var s = Encoding.UTF8.GetString(ys).Split(new [] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            var list = new List<string>();

            foreach (var ss in s)
            {
                list.Add(ss.Trim());
            }

            this.Lines = list.ToArray();
        }

        /// <summary>
        /// Load to PF file
        /// </summary>
        /// <param name="filename">filename</param>
        /// <param name="onlyHeader">Load to header only</param>
        /// <returns>A data container for PF file</returns>
        public static InterpreterPF Load(string filename, bool onlyHeader = false)
        {
            InterpreterPF result = null;
            long headerLength = 0;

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
                            lineLength = line;
                            break;
                        case 1:
                            lineCount = line;
                            break;
                        default:
                            throw new Exception("Invalid format (Not detect data index).");
                    }

                    headerLength++;
                    // Only the first two lines are taken as header; the loop stops there and
                    // leaves the body to the byte read below.
                    if (headerLength == 2) break;
                }

                if (headerLength == 2)
                {
                    // Converts the header to a byte offset by counting each line's characters plus
                    // two bytes per line break, e.g. 16 + 19 + 4 = 39 for "PF_RECORD_LEN=80" and
                    // "PF_RECORD_NUMBER=10"; this matches the file only when both lines end with
                    // CRLF and hold single-byte characters.
                    headerLength = lineLength.Length + lineCount.Length + 4;
                    result = new InterpreterPF(lineLength, lineCount);
                }
                else
                {
                    throw new Exception("Invalid format (Not detect header).");
                }
            }

            var info = new FileInfo(filename);
            // With a 39-byte header, 10 records of 80 bytes require a file of exactly 839 bytes;
            // with onlyHeader the file must end right after the header.
            if (info.Length != (headerLength + (onlyHeader ? 0 : result.RecordCount * result.RecordLength)))
            {
                throw new Exception("Invalid length.");
            }
            if (onlyHeader == false)
            {
                var ba = new byte[result.RecordCount * result.RecordLength];
                using (var file = File.OpenRead(filename))
                {
                    // The body is read through a separate byte stream positioned at the computed
                    // offset, because the text reader's position is not counted in bytes.
                    file.Seek(headerLength, SeekOrigin.Begin);
                    if (file.Read(ba, 0, ba.Length) != ba.Length)
                    {
                        throw new Exception("Invalid format (read error)");
                    }

                    result.InterpreterRows(ba);
                }
            }
            return result;
        }
    }
}
