// Stand-in for the author's helper library SMAH1 (not served anywhere), written from its callers.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace SMAH1.Forms.DataGridViewComponent
{
    /// <summary>A column of decimal cells, kept within Minimum..Maximum with DecimalPlaces.</summary>
    public class DataGridViewNumTextBoxColumn : DataGridViewTextBoxColumn
    {
        public DataGridViewNumTextBoxColumn()
        {
            CellTemplate = new DataGridViewNumTextBoxCell();
            ValueType = typeof(decimal);
        }

        public int DecimalPlaces { get; set; }
        public decimal Increment { get; set; }
        public decimal Maximum { get; set; }
        public decimal Minimum { get; set; }

        public override object Clone()
        {
            var column = (DataGridViewNumTextBoxColumn)base.Clone();
            column.DecimalPlaces = DecimalPlaces;
            column.Increment = Increment;
            column.Maximum = Maximum;
            column.Minimum = Minimum;
            return column;
        }
    }

    public class DataGridViewNumTextBoxCell : DataGridViewTextBoxCell
    {
        private DataGridViewNumTextBoxColumn Column => OwningColumn as DataGridViewNumTextBoxColumn;

        public override Type ValueType => typeof(decimal);

        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle,
            TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            if (value == null || value == DBNull.Value)
                return string.Empty;
            return Convert.ToDecimal(value).ToString("F" + (Column?.DecimalPlaces ?? 0), CultureInfo.CurrentCulture);
        }

        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle,
            TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
        {
            decimal value = decimal.Parse(Convert.ToString(formattedValue), NumberStyles.Number, CultureInfo.CurrentCulture);
            if (Column != null)
                value = Math.Round(Math.Max(Column.Minimum, Math.Min(Column.Maximum, value)), Column.DecimalPlaces);
            return value;
        }
    }
}
