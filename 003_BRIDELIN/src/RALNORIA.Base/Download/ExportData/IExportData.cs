using SMAH1.Attributes;

namespace RALNORIA.Base.Download.ExportData
{
    /// <summary>
    /// Export in steps: ColumnNames, then BeginRow, AddRow for each row, EndRow, GetBytes.
    /// </summary>
    public interface IExportData
    {
        /// <summary>
        /// Each step returns the next interface, so calls chain only in the order listed above.
        /// </summary>
        IExportDataWithColumns ColumnNames(params ExportColumn[] cols);
    }

    public interface IExportDataWithColumns
    {
        IExportDataReadyForRow BeginRow();
    }

    public interface IExportDataReadyForRow
    {
        IExportDataReadyForRow AddRow(params object[] datas);

        IExportDataByte EndRow();
    }

    public interface IExportDataByte
    {
        byte[] GetBytes();
    }

    /// <summary>
    /// Type of a column; description 0 is the CLR type name.
    /// </summary>
    public enum ExportType
    {
        /// <summary>
        /// GetFieldDescription(type, 0) reads this name, which must resolve through
        /// System.Type.GetType.
        /// </summary>
        [Descriptions("System.String")]
        String,

        [Descriptions("System.Decimal")]
        Decimal,
    }

    public enum ExportFormat
    {
        Excel,
        CsvTab,
        CsvComma,
        CsvSemicolon,
    }
}
