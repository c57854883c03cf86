// Stand-in for the author's helper library SMAH1 (not served anywhere), written from its callers.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SMAH1.Character
{
    public enum NumeralSystemSign
    {
        Default,
    }
}

namespace SMAH1.Forms.DataGridViewComponent
{
    /// <summary>A read-only column whose cells show their row number plus Start.</summary>
    public class DataGridViewRowNumberColumn : DataGridViewColumn
    {
        public DataGridViewRowNumberColumn() : base(new DataGridViewRowNumberCell())
        {
            ReadOnly = true;
        }

        public int Start { get; set; }

        public SMAH1.Character.NumeralSystemSign NumeralSign { get; set; }

        public override object Clone()
        {
            var column = (DataGridViewRowNumberColumn)base.Clone();
            column.Start = Start;
            column.NumeralSign = NumeralSign;
            return column;
        }
    }

    public class DataGridViewRowNumberCell : DataGridViewTextBoxCell
    {
        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle,
            TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            int start = (OwningColumn as DataGridViewRowNumberColumn)?.Start ?? 0;
            return (rowIndex + start).ToString();
        }
    }
}
