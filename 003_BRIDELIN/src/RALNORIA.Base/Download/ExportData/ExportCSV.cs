/*
 * Builds delimited text, UTF-8 encoded, in an in-memory stream through a fixed call chain.
 * ColumnNames writes the header cells, and BeginRow ends the header line and closes the header
 * stage. AddRow then appends one complete line per call, EndRow closes the row stage, and GetBytes
 * copies out whatever has been written. The bFinishColumn and bFinishRow flags enforce that order
 * by throwing once a stage is closed. When quoting is on, every cell is wrapped in double quotes
 * and its inner quotes are doubled.
 */
using System;
using System.Text;
using System.IO;

namespace RALNORIA.Base.Download.ExportData
{
    public class ExportCSV : IExportData, IExportDataWithColumns, IExportDataReadyForRow, IExportDataByte, IDisposable
    {
        private byte[] delimiter;
        private byte[] endLine;
        private bool useQuotationForString;
        private MemoryStream mem;
        /// <summary>
        /// Starts true and is cleared by the first header cell; it never resets, so a second
        /// ColumnNames call before BeginRow continues the same header line with a delimiter between
        /// the batches.
        /// </summary>
        private bool bFirstColumn;
        private bool bFinishColumn;
        private bool bFinishRow;
        private Encoding encoding;

        public ExportCSV(string delimiter, string endLine, bool useQuotationForString=true)
        {
            this.encoding = Encoding.UTF8;            
            // Encoding.GetBytes never emits the UTF-8 byte order mark, so neither the separators
            // nor the finished output carry one.
            this.delimiter = encoding.GetBytes(delimiter);
            this.endLine = encoding.GetBytes(endLine);
            this.useQuotationForString = useQuotationForString;
            this.mem = new MemoryStream();
            this.bFirstColumn = true;
            this.bFinishColumn = false;
            this.bFinishRow = false;
        }
		
        public IExportDataWithColumns ColumnNames(params ExportColumn [] cols)
        {
            if (this.bFinishColumn)
            {
                throw new Exception("Write column finished!");
            }
            foreach (ExportColumn c in cols)
            {
                if (this.bFirstColumn)
                {
                    this.bFirstColumn = false;
                }
                else
                {
                    mem.Write(this.delimiter, 0, this.delimiter.Length);
                }                
                // With quoting on, a name written as a"b becomes "a""b"; with quoting off, the
                // name is written exactly as given.
                byte[] dt = this.encoding.GetBytes(useQuotationForString ? "\"" + c.Name.Replace("\"", "\"\"") + "\"" : c.Name);
                mem.Write(dt, 0, dt.Length);
            }
            return this;
        }

        public IExportDataReadyForRow BeginRow()
        {
            mem.Write(endLine, 0, endLine.Length);
            this.bFinishColumn = true;
            return this;
        }

        public IExportDataReadyForRow AddRow(params object[] datas)
        {
            if (this.bFinishRow)
            {
                throw new Exception("Write row finished!");
            }
            for (int i = 0; i < datas.Length; i++)
            {
                if (i > 0)
                {
                    mem.Write(this.delimiter, 0, this.delimiter.Length);                    
                }
                // Convert.ToString turns a null value into an empty cell and formats numbers with
                // the current culture; quoting follows the same rule as the header.
                byte[] dt = this.encoding.GetBytes(this.useQuotationForString ? "\"" + Convert.ToString(datas[i]).Replace("\"", "\"\"") + "\"" : Convert.ToString(datas[i]));
                mem.Write(dt, 0, dt.Length);
            }
            // Every row carries its own terminator, so after at least one row the output ends with
            // endLine.
            mem.Write(endLine, 0, endLine.Length);
            return this;
        }

        public IExportDataByte EndRow()
        {
            this.bFinishRow = true;
            return this;
        }

        public byte[] GetBytes()
        {
            byte[] buf = new byte[mem.Length];
            // GetBuffer returns the whole internal array, which can be longer than the data, so
            // only mem.Length bytes are copied.
            Array.Copy(mem.GetBuffer(), buf, buf.Length);
            return buf;
        }

        #region IDisposable 成員

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only an explicit Dispose releases the stream; the finalizer path, with disposing
            // false, leaves it alone.
            if (this.mem != null)
                if (disposing)
                {
                    mem.Dispose();
                    mem = null;
                }
        }

        ~ExportCSV()
        {
            this.Dispose(false);
            mem = null;
        }
        #endregion
    }
}
