/*
 * Collects rows in a DataTable and, in GetBytes, renders them as a single-sheet Excel 2007
 * workbook using the Open XML SDK. It follows the same staged chain as the CSV exporter:
 * ColumnNames stores the column list and adds typed DataTable columns, BeginRow closes the header
 * stage, AddRow appends rows, and EndRow closes the row stage. The stored columns array drives
 * both the header row and the per-cell type switch, so ColumnNames must run before GetBytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Data;
using SMAH1;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace RALNORIA.Base.Download.ExportData
{
    public class ExportExcel2007 : IExportData, IExportDataWithColumns, IExportDataReadyForRow, IExportDataByte, IDisposable
    {
        /// <summary>
        /// Kept in the same order as the DataTable columns, because ExportDataSet pairs each row's
        /// values with this array by position.
        /// </summary>
        private ExportColumn[] columns;
        private DataTable dt;
        private bool bFinishColumn;
        private bool bFinishRow;

        public ExportExcel2007(string sheetName)
        {
            this.dt = new DataTable(sheetName);
            this.bFinishColumn = false;
            this.bFinishRow = false;        
        }

        public IExportDataWithColumns ColumnNames(params ExportColumn[] cols)
        {
            if (this.bFinishColumn)
            {
                throw new Exception("Write column finished!");
            }
            this.columns = cols;
            foreach (ExportColumn c in cols)
            {
                // The column's data type comes from System.Type.GetType applied to the text that
                // EnumInfoBase returns for c.Type, and the DataTable converts added values to that
                // type.
                this.dt.Columns.Add(c.Name, System.Type.GetType(EnumInfoBase<ExportType>.GetFieldDescription(c.Type, 0)));
            }
            return this;
        }

        public IExportDataReadyForRow BeginRow()
        {
            this.bFinishColumn = true;
            return this;
        }

        public IExportDataReadyForRow AddRow(params object[] datas)
        {
            if (this.bFinishRow)
            {
                throw new Exception("Write row finished!");
            }
            // DataRowCollection.Add assigns the values to columns by position and converts each
            // one to its column's type; a value that cannot be converted throws.
            this.dt.Rows.Add(datas);
            return this;
        }

        public IExportDataByte EndRow()
        {
            this.bFinishRow = true;
            return this;
        }

        public byte[] GetBytes()
        {
            byte[] buf = null;
            using (MemoryStream ss = new MemoryStream())
            {
                // ExportDataSet disposes the SpreadsheetDocument before it returns, and that
                // disposal writes the package into ss, so the stream is complete by the next line.
                ExportDataSet(this.dt, ss);            
                buf = new byte[ss.Length];
                // Only ss.Length bytes are copied, because GetBuffer may include unused capacity
                // beyond the data.
                Array.Copy(ss.GetBuffer(), buf, buf.Length);
            }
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
            // Only an explicit Dispose releases the table; the finalizer path does nothing.
            if (disposing)
            {
                this.dt.Dispose();
                this.dt = null;
            }
        }

        ~ExportExcel2007()
        {
            this.Dispose(false);
        }
        #endregion


        private void ExportDataSet(DataTable table, Stream stream)
        {
            using (SpreadsheetDocument document = SpreadsheetDocument.Create(stream, SpreadsheetDocumentType.Workbook))
            {
                // Add a WorkbookPart to the document.
                document.AddWorkbookPart();
                document.WorkbookPart.Workbook = new Workbook();
                document.WorkbookPart.Workbook.Sheets = new Sheets();

                // Add a WorksheetPart to the WorkbookPart.
                WorksheetPart worksheetPart = document.WorkbookPart.AddNewPart<WorksheetPart>();
                SheetData sheetData = new SheetData();
                worksheetPart.Worksheet = new Worksheet(sheetData);                

                // Get the Sheets of the Workbook.
                Sheets sheets = document.WorkbookPart.Workbook.GetFirstChild<Sheets>();
                // Get the relationship ID of the WorksheetPart.
                string relationshipID = document.WorkbookPart.GetIdOfPart(worksheetPart);
                // Get a unique ID for the new sheet.
                uint sheetID = 1;
                // Sheets was created empty just above, so this branch is not taken and the single
                // sheet always gets ID 1.
                if (sheets.Elements<Sheet>().Count() > 0)
                {
                    sheetID = sheets.Elements<Sheet>().Select(s => s.SheetId.Value).Max() + 1;
                }
                // Append a new worksheet and associate it with the workbook.
                Sheet sheet = new Sheet()
                {
                    Id = relationshipID,
                    SheetId = sheetID,
                    Name = table.TableName
                };
                // The sheet takes the name passed to the constructor, by way of the DataTable's
                // TableName.
                sheets.Append(sheet);


                // Append Column header
                Row r1 = new Row();
                foreach (ExportColumn c in this.columns)
                {
                    // Construct a new cell.
                    Cell cell = new Cell() { DataType = CellValues.String };
                    // Cells are appended without cell references, so they fill successive columns
                    // in order, and the header row comes first.
                    cell.CellValue = new CellValue(c.Name);
                    r1.AppendChild(cell);
                }
                sheetData.AppendChild(r1);

                // Append rows
                foreach (DataRow dr in table.Rows)
                {
                    Row r = new Row();
                    for (int i = 0; i < this.columns.Length; i++)
                    {
                        // Construct a new cell.
                        Cell cell = new Cell();
                        // The cell type follows the declared ExportType, not the stored value's
                        // type; any ExportType other than String or Decimal throws and aborts the
                        // whole export.
                        switch (this.columns[i].Type)
                        {
                            case ExportType.String:
                                cell.DataType = CellValues.String;
                                cell.CellValue = new CellValue(dr[i].ToString());
                                break;
                            case ExportType.Decimal:
                                cell.DataType = CellValues.Number;
                                // This unboxing cast succeeds only when the stored value is a
                                // boxed decimal; any other type, including DBNull for a missing
                                // value, throws InvalidCastException.
                                cell.CellValue = new CellValue((decimal)dr[i]);
                                break;
                            default:
                                throw new Exception(string.Format("'{0}' is not in switch (2).", this.columns[i]));
                        }                        
                        r.AppendChild(cell);
                    }
                    sheetData.AppendChild(r);
                }
            }
        }

    }
}
