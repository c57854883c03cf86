// Stand-in for the third-party radio-button grid column DataGridViewRadioButtonElements (not served anywhere),
// written from its callers: each cell lists the items of the column's DataSource as radio buttons, one above the
// other, and a click on one makes its ValueMember the cell's value.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DataGridViewRadioButtonElements
{
    public class DataGridViewRadioButtonColumn : DataGridViewColumn
    {
        private List<KeyValuePair<string, object>> items;

        public DataGridViewRadioButtonColumn() : base(new DataGridViewRadioButtonCell())
        {
            SortMode = DataGridViewColumnSortMode.NotSortable;
        }

        public object DataSource { get; set; }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        public int MaxDisplayedItems { get; set; }

        /// <summary>Text and value of each item of DataSource.</summary>
        internal List<KeyValuePair<string, object>> Items
        {
            get
            {
                if (items == null)
                {
                    items = new List<KeyValuePair<string, object>>();
                    foreach (object item in (DataSource as IEnumerable) ?? new object[0])
                    {
                        items.Add(new KeyValuePair<string, object>(
                            Convert.ToString(Member(item, DisplayMember)), Member(item, ValueMember)));
                    }
                }
                return items;
            }
        }

        private static object Member(object item, string name)
        {
            return string.IsNullOrEmpty(name) ? item : TypeDescriptor.GetProperties(item)[name].GetValue(item);
        }

        /// <summary>Reads DataSource again; rows made from now on are high enough for the displayed items.</summary>
        public void NotifyItemsCollectionChanged()
        {
            items = null;
            if (DataGridView != null)
            {
                int shown = MaxDisplayedItems > 0 ? Math.Min(MaxDisplayedItems, Items.Count) : Items.Count;
                DataGridView.RowTemplate.Height = Math.Max(DataGridView.RowTemplate.Height, shown * DataGridViewRadioButtonCell.ITEM_HEIGHT + 4);
                DataGridView.InvalidateColumn(Index);
            }
        }

        public override object Clone()
        {
            var column = (DataGridViewRadioButtonColumn)base.Clone();
            column.DataSource = DataSource;
            column.DisplayMember = DisplayMember;
            column.ValueMember = ValueMember;
            column.MaxDisplayedItems = MaxDisplayedItems;
            return column;
        }
    }

    public class DataGridViewRadioButtonCell : DataGridViewCell
    {
        internal const int ITEM_HEIGHT = 18;

        private List<KeyValuePair<string, object>> Items =>
            (OwningColumn as DataGridViewRadioButtonColumn)?.Items ?? new List<KeyValuePair<string, object>>();

        private int Shown
        {
            get
            {
                int max = (OwningColumn as DataGridViewRadioButtonColumn)?.MaxDisplayedItems ?? 0;
                return max > 0 ? Math.Min(max, Items.Count) : Items.Count;
            }
        }

        public override Type FormattedValueType => typeof(string);

        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle,
            TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            foreach (var item in Items)
            {
                if (Equals(item.Value, value))
                    return item.Key;
            }
            return string.Empty;
        }

        protected override Size GetPreferredSize(Graphics graphics, DataGridViewCellStyle cellStyle, int rowIndex, Size constraintSize)
        {
            return new Size(OwningColumn?.Width ?? 80, Shown * ITEM_HEIGHT + 4);
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            graphics.SetClip(cellBounds);
            bool selected = (cellState & DataGridViewElementStates.Selected) != 0;
            using (var back = new SolidBrush(selected ? cellStyle.SelectionBackColor : cellStyle.BackColor))
            {
                graphics.FillRectangle(back, cellBounds);
            }
            PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);

            Color fore = selected ? cellStyle.SelectionForeColor : cellStyle.ForeColor;
            for (int i = 0; i < Shown; i++)
            {
                var item = Items[i];
                var glyph = new Rectangle(cellBounds.X + 3, cellBounds.Y + 3 + i * ITEM_HEIGHT, 13, 13);
                ControlPaint.DrawRadioButton(graphics, glyph, Equals(item.Value, value) ? ButtonState.Checked : ButtonState.Normal);
                TextRenderer.DrawText(graphics, item.Key, cellStyle.Font,
                    new Rectangle(glyph.Right + 3, glyph.Y - 2, cellBounds.Right - glyph.Right - 4, ITEM_HEIGHT), fore,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
            graphics.ResetClip();
        }

        protected override void OnMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnMouseClick(e);
            int i = (e.Y - 3) / ITEM_HEIGHT;
            if (ReadOnly || e.Button != MouseButtons.Left || i < 0 || i >= Shown)
                return;
            Value = Items[i].Value;
            DataGridView.InvalidateCell(this);
        }
    }
}
