/*
 * Lets the user pick and set up analog-input points. A list box holds the field titles not yet
 * chosen, plus a Reserve entry, and a grid bound to a DataTable holds the chosen rows with their
 * class, COS, scale and deadband. The dictionary records which titles are still free, and the
 * title/index map converts between row titles and cell indexes both ways. Every button,
 * double-click and move method updates the dictionary and the table, then calls UpdateListBox and
 * UpdateDataTable. SetSelected loads cells into the table; GetSelected turns the rows back into
 * cells.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using SMAH1.Forms;
using SMAH1;
using RALNORIA.Base.DnpMap;
using RALNORIA.UI;

namespace RALNORIA.DnpMap.SubForm
{
    
    public partial class AIForm : Form, IDragMove
    {
        /// <summary>
        /// Title used for reserve rows. It has no entry in the dictionary or the map, so it can
        /// appear in the grid any number of times and always stays in the list box.
        /// </summary>
        private const string RESERVE = "Reserve";
        
        /// <summary>
        /// Handles dragging between the grid and the list box; this form is passed to it as the
        /// IDragMove target.
        /// </summary>
        private DragLbxDgvManager manager;
        
        /// <summary>
        /// Backing store for the grid; its column names match the DataPropertyName of each designer
        /// column, so renaming one breaks the binding.
        /// </summary>
        private DataTable dtDgv;
        // true is not selected.
        private Dictionary<string, bool> dic;

        /// <summary>
        /// Two-way lookup between a field title and its cell index: Forward gives title to index,
        /// Reverse gives index to title.
        /// </summary>
        private Map<string, ushort> map;

        // AIに必要な値
        // Index, 名前, クラス, COS, Scale, 不感値
        public AIForm()
        {
            // The window title set next is also used as the DataTable name.
            InitializeComponent();

            // Class items: one entry per ClassType name, shown by its description, with the enum
            // value as a byte to match the byte-typed Classes column.
            this.Text = EnumInfoBase<CellType>.GetFieldDescription(CellType.AnalogInput);

            // ====================== ComboBoxに表示する項目
            List<ParamItem<string, byte>> cbxClassItems =
                (from x
                     in Enum.GetNames(typeof(ClassType))
                 select new ParamItem<string, byte>(
                     EnumInfoBase<ClassType>.GetFieldDescription((ClassType)Enum.Parse(typeof(ClassType), x)),
                     (byte)Enum.Parse(typeof(ClassType), x))).ToList();
            // Set ComboBox.
            Column4.DataSource = cbxClassItems;
            // Sized so that every class option is shown.
            Column4.MaxDisplayedItems = cbxClassItems.Count;
            Column4.NotifyItemsCollectionChanged();
            // ======================

            // ====================== ComboBoxに表示する項目
            List<ParamItem<string, ushort>> cbxScaleItems =
                (from x
                     in (from x2
                             in Enum.GetNames(typeof(ScaleValues))
                         select (sbyte)(ScaleValues)Enum.Parse(typeof(ScaleValues), x2))
                 .OrderBy(x => x)
                 select new ParamItem<string, ushort>(
                     EnumInfoBase<ScaleValues>.GetFieldDescription((ScaleValues)x),
                     (ushort)(x + 3))).ToList();
            // Set ComboBox.
            Column6.DataSource = cbxScaleItems;
            // Scale items are sorted by their sbyte value and stored as value + 3 in the ushort
            // Scale column. For example, -2 is stored as 1; Cell2DataRow and DataRow2Cell use the
            // same shift.
            Column6.MaxDisplayedItems = cbxScaleItems.Count;
            Column6.NotifyItemsCollectionChanged();
            // ======================

            manager = new DragLbxDgvManager(dgv, lbx, this, new int[] { 1, 0 });
            // Every title starts as free (true) and is marked false when a row for it is added to
            // the grid.
            dic = new Dictionary<string, bool>();
            map = new Map<string, ushort>();

            // Columns must exist before dgv.DataSource is set so the designer columns can bind by
            // name.
            dtDgv = new DataTable(Text);
            {
                dtDgv.Columns.Add("Index", typeof(int));
                dtDgv.Columns.Add("Name", typeof(string));
                dtDgv.Columns.Add("Classes", typeof(byte));
                dtDgv.Columns.Add("COS", typeof(bool));
                dtDgv.Columns.Add("Scale", typeof(ushort));
                dtDgv.Columns.Add("Deadband", typeof(decimal));
            }

            // One dictionary and map entry per AnalogInputField, keyed by its info Title.
            foreach (AnalogInputField field in EnumInfoBase<AnalogInputField>.GetFields())
            {
                var fieldInfo = AnalogInputFieldInfo.Of(field);
                dic.Add(fieldInfo.Title, true);
                map.Add(fieldInfo.Title, fieldInfo.Index);
            }
            // Tabタブを切り替える際に出てくる黄、青エフェクトを表示しない
            dgv.EnabledChanged += new EventHandler(delegate
            {
                if (dgv.Enabled)
                {
                    dgv.PerformLayout();
                }
            });

            dgv.DataSource = dtDgv;

            UpdateListBox();
            UpdateDataTable();
        }

        /// <summary>
        /// Calls EndEdit first so that a cell still being edited is committed to dtDgv before the
        /// rows are read. Rows are returned in grid order.
        /// </summary>
        public Cell[] GetSelected()
        {
            var lt = new List<Cell>();
            dgv.EndEdit();

            foreach (DataRow row in dtDgv.Rows)
            {
                var ai = (Cell)DataRow2Cell(row);
                lt.Add(ai);
            }

            return lt.ToArray();
        }

        /// <summary>
        /// Runs on the UI thread through UIThreadInvoke. It first marks every title free and clears
        /// the table, then rebuilds both from the given cells.
        /// </summary>
        public void SetSelected(Cell[] cells)
        {
            this.UIThreadInvoke(() =>
            {
                foreach (string s in new List<string>(dic.Keys))
                { dic[s] = true; }

                dtDgv.Rows.Clear();

                foreach (Cell c in cells)
                {
                    if (c.Type != CellType.AnalogInput)
                    {
                        // Throws part way through if a cell is not an analog input, leaving the
                        // rows added so far in the table.
                        throw new Exception("Invalid Type.");
                    }

                    var ai = (IAnalogInputCell)c;

                    // reserve is not exist in map.
                    if (!ai.IsReserve)
                    {
                        // Looks up the title by the cell's index and takes that title out of the
                        // list box.
                        var key = map.Reverse[ai.Index];
                        dic[key] = false;
                        var row = Cell2DataRow(key, (AnalogInputCell)ai);
                        dtDgv.Rows.Add(row);
                    }
                    else
                    {
                        var row = Cell2DataRow(RESERVE, (AnalogInputCell)ai);
                        dtDgv.Rows.Add(row);
                    }
                }
                UpdateListBox();
                UpdateDataTable();
            });
        }

        /// <summary>
        /// Rebuilds the list from the free titles and appends Reserve last. It keeps the old
        /// selected index only if that index still fits the shorter list.
        /// </summary>
        private void UpdateListBox()
        {
            lbx.BeginUpdate();
            int selectedIndex = lbx.SelectedIndex;

            lbx.Items.Clear();
            foreach (string key in dic.Keys)
            {
                if (dic[key])
                {
                    lbx.Items.Add(key);
                }
            }
            lbx.Items.Add(RESERVE);

            if (selectedIndex < lbx.Items.Count)
            {
                lbx.SelectedIndex = selectedIndex;
            }

            lbx.EndUpdate();
        }

        /// <summary>
        /// Renumbers the Index column to match row positions. btnDgv2Lbx relies on this, because it
        /// uses the Index cell as the row position to remove.
        /// </summary>
        private void UpdateDataTable()
        {
            for (int i = 0; i < dtDgv.Rows.Count; i++)
            {
                dtDgv.Rows[i][0] = i.ToString();
            }
            dgv.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
        }

        /// <summary>
        /// Index is a placeholder 0 until UpdateDataTable renumbers it. Scale is shifted by +3 so
        /// it fits the ushort column.
        /// </summary>
        private DataRow Cell2DataRow(string title, IAnalogInputCell state)
        {
            DataRow row = dtDgv.NewRow();
            row[0] = 0;
            row[1] = title;
            row[2] = (byte)state.Class;
            row[3] = state.COS;
            row[4] = (ushort)((int)state.ScaleValue + 3);
            row[5] = state.Deadband;

            return row;
        }

        /// <summary>
        /// Reverses Cell2DataRow. Reserve rows get RESERVE_INDEX; any other title is turned into
        /// its index through map.Forward. The scale is shifted back, for example 1 gives -2.
        /// </summary>
        private IAnalogInputCell DataRow2Cell(DataRow row)
        {
            IAnalogInputCell ai = new AnalogInputCell();
            string key = row[1].ToString();
            
            if (string.Compare(key, RESERVE) != 0)
            {
                ai.Index = map.Forward[key];
            }
            else
            {
                ai.Index = AnalogInputCell.RESERVE_INDEX;
            }

            ai.Class = (ClassType)(byte)row[2];
            ai.COS = (bool)row[3];
            ai.ScaleValue = (ScaleValues)((sbyte)(ushort)row[4] - 3);
            ai.Deadband = decimal.Parse(row[5].ToString());

            return ai;
        }                

        /// <summary>
        /// Returns the selected row's title to the list box; a Reserve row is simply dropped.
        /// </summary>
        private void btnDgv2Lbx_Click(object sender, EventArgs e)
        {
            if (dgv.SelectedRows.Count == 0)
            {
                return;
            }
            var row = dgv.SelectedRows[0];
            var key = row.Cells[1].Value.ToString();

            if (string.Compare(key, RESERVE) != 0)
            {
                dic[key] = true;
            }

            // The Index cell equals the row position because UpdateDataTable renumbers after every
            // change.
            dtDgv.Rows.RemoveAt(int.Parse(row.Cells[0].Value.ToString()));

            UpdateListBox();
            UpdateDataTable();
        }

        /// <summary>
        /// Frees every non-reserve title in the grid and then empties the table.
        /// </summary>
        private void btnDgv2LbxAll_Click(object sender, EventArgs e)
        {
            var removeKeys = new List<string>();
            foreach (DataGridViewRow row in dgv.Rows)
            {
                string key = row.Cells[1].Value.ToString();
                if (string.Compare(key, RESERVE) != 0)
                {
                    removeKeys.Add(key);
                }
            }


            foreach (string s in removeKeys)
            {
                dic[s] = true;
            }

            dtDgv.Rows.Clear();

            UpdateListBox();
            UpdateDataTable();
        }

        /// <summary>
        /// Adds the selected list item as a row with the default values of a new AnalogInputCell;
        /// Reserve stays in the list so it can be added again.
        /// </summary>
        private void btnLbx2Dgv_Click(object sender, EventArgs e)
        {
            int i = lbx.SelectedIndex;
            if (i >= 0)
            {
                string key = lbx.Items[i].ToString();

                if (string.Compare(key, RESERVE) != 0)
                {
                    dic[key] = false;
                }

                var row = Cell2DataRow(key, new AnalogInputCell());

                dtDgv.Rows.Add(row);

                UpdateListBox();
                UpdateDataTable();
            }
        }

        /// <summary>
        /// Adds every free title, but never Reserve, as a default row in list order.
        /// </summary>
        private void btnLbx2DgvAll_Click(object sender, EventArgs e)
        {
            List<string> keys = new List<string>();
            foreach (object item in lbx.Items)
            {
                string key = item.ToString();
                if (string.Compare(key, RESERVE) != 0)
                {
                    keys.Add(key);
                }
            }

            foreach (string key in keys)
            {
                dic[key] = false;
                var row = Cell2DataRow(key, new AnalogInputCell());

                dtDgv.Rows.Add(row);
            }

            UpdateListBox();
            UpdateDataTable();
        }

        /// <summary>
        /// Does the same as btnLbx2Dgv_Click, but for the item under the mouse; a double-click on
        /// empty space gives -1 and is ignored.
        /// </summary>
        private void lbx_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            int i = lbx.IndexFromPoint(e.Location);
            if (i != -1)
            {
                string key = lbx.Items[i].ToString();

                if (string.Compare(key, RESERVE) != 0)
                {
                    dic[key] = false;
                }

                var row = Cell2DataRow(key, new AnalogInputCell());

                dtDgv.Rows.Add(row);

                UpdateListBox();
                UpdateDataTable();
            }
        }

        /// <summary>
        /// A dstIndex of -1 appends the row; any other value inserts the row at that position.
        /// </summary>
        public void MoveLbx2Dgv(int srcIndex, int dstIndex)
        {
            string key = lbx.Items[srcIndex].ToString();

            if (string.Compare(key, RESERVE) != 0)
            {
                dic[key] = false;
            }

            var row = Cell2DataRow(key, new AnalogInputCell());
            if (dstIndex == -1)
            {
                dtDgv.Rows.Add(row);
            }
            else
            {
                dtDgv.Rows.InsertAt(row, dstIndex);
            }

            UpdateListBox();
            UpdateDataTable();
        }

        /// <summary>
        /// dstIndex is not used, because UpdateListBox rebuilds the list in dictionary order.
        /// </summary>
        public void MoveDgv2Lbx(int srcIndex, int dstIndex)
        {
            string key = dtDgv.Rows[srcIndex][1].ToString();
            if (string.Compare(key, RESERVE) != 0)
            {
                dic[key] = true;
            }
            dtDgv.Rows.RemoveAt(srcIndex);

            UpdateListBox();
            UpdateDataTable();
        }

        public void MoveLbx2Lbx(int srcIndex, int dstIndex)
        {

        }

        /// <summary>
        /// Values are copied into a fresh row before the old one is removed. dstIndex then refers
        /// to the shortened table: with 4 rows, moving 0 to 2 places the row after the original
        /// rows 1 and 2.
        /// </summary>
        public void MoveDgv2Dgv(int srcIndex, int dstIndex)
        {
            var newRow = dtDgv.NewRow();

            DataRow oldRow = dtDgv.Rows[srcIndex];

            for (int i = 0; i < dtDgv.Columns.Count; i++)
            {
                newRow[i] = oldRow[i];
            }

            dtDgv.Rows.RemoveAt(srcIndex);
            if (dstIndex == -1)
            {
                dtDgv.Rows.Add(newRow);
            }
            else
            {
                dtDgv.Rows.InsertAt(newRow, dstIndex);
            }

            UpdateDataTable();
        }
    }
}
