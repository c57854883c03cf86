/*
 * Lets the user choose analog output fields and their order: the list box holds the fields still
 * available plus a "Reserve" entry, and the grid holds the chosen ones. The dictionary marks each
 * title as available (true) or already in the grid (false), and the map converts between titles
 * and point indexes. Every change to the grid table is followed by UpdateListBox and then
 * UpdateDataTable, which keep the two views consistent and renumber the Index column. GetSelected
 * and SetSelected convert grid rows to and from cells, and the public Move methods handle
 * drag-and-drop moves between and within the two controls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Linq;

using RALNORIA.Base.DnpMap;
using RALNORIA.UI;
using SMAH1;

namespace RALNORIA.DnpMap.SubForm
{
    public partial class AOForm : Form, IDragMove
    {
        /// <summary>
        /// Title shown for a reserve slot. It is always offered in the list box and may appear in
        /// the grid any number of times.
        /// </summary>
        private const string RESERVE = "Reserve";
        private DragLbxDgvManager manager;

        private DataTable dtDgv;

        /// <summary>
        /// Title to availability: true while the title is listed in the list box, false while it is
        /// in the grid.
        /// </summary>
        private Dictionary<string, bool> dic;
        private Map<string, ushort> map;

        public AOForm()
        {
            InitializeComponent();

            Text = EnumInfoBase<CellType>.GetFieldDescription(CellType.AnalogOutput, 0);

            manager = new DragLbxDgvManager(dgv, lbx, this, new int[] { 1, 0 });
            dic = new Dictionary<string, bool>();
            map = new Map<string, ushort>();

            dtDgv = new DataTable(Text);
            dtDgv.Columns.Add("Index", typeof(int));
            dtDgv.Columns.Add("Name", typeof(string));

            // Every field starts out available. Dictionary.Add throws if two fields share a title.
            foreach (AnalogOutputField aoField in EnumInfoBase<AnalogOutputField>.GetFields())
            {
                var aoFieldInfo = AnalogOutputFieldInfo.Of(aoField);
                dic.Add(aoFieldInfo.Title, true);
                map.Add(aoFieldInfo.Title, aoFieldInfo.Index);
            }

            // Re-runs the grid layout each time the grid is enabled again.
            dgv.EnabledChanged += (s, e) =>
            {
                if (dgv.Enabled)
                {
                    dgv.PerformLayout();
                }
            };
            dgv.DataSource = dtDgv;

            UpdateListBox();
            UpdateDataTable();
        }

        public Cell[] GetSelected()
        {
            var cells = new List<Cell>();

            // Commits any pending cell edit before the rows are read.
            dgv.EndEdit();
            foreach (DataRow row in dtDgv.Rows)
            {
                var cell = (Cell)DataRow2Cell(row);
                cells.Add(cell);
            }

            return cells.ToArray();
        }

        public void SetSelected(Cell[] cells)
        {
            this.UIThreadInvoke(() =>
            {
                // Resets every title to available before the incoming cells are loaded. The keys
                // are copied first because the dictionary is changed while being walked.
                foreach (var key in new List<string>(dic.Keys))
                {
                    dic[key] = true;
                }
                dtDgv.Rows.Clear();

                foreach (var cell in cells)
                {
                    // Any cell that is not an analog output throws, leaving the rows added so far
                    // in the table.
                    if (cell.Type != CellType.AnalogOutput) { throw new Exception("Invalid Type."); }

                    var state = (IAnalogOutputCell)cell;
                    if (!state.IsReserve)
                    {
                        // Maps the cell's index back to its title so the title can be hidden from
                        // the list box.
                        var title = map.Reverse[state.Index];
                        dic[title] = false;
                        var newRow = Cell2DataRow(title, (AnalogOutputCell)state);
                        dtDgv.Rows.Add(newRow);
                    }
                    else
                    {
                        var newRow = Cell2DataRow(RESERVE, (AnalogOutputCell)state);
                        dtDgv.Rows.Add(newRow);
                    }
                }
                UpdateListBox();
                UpdateDataTable();
            });
        }

        private void UpdateListBox()
        {
            lbx.BeginUpdate();
            // Restores the previous selection only if it is still in range. For example, with
            // index 3 selected and three items left, nothing is selected.
            var selectedIndex = lbx.SelectedIndex;
            lbx.Items.Clear();
            foreach (var title in dic.Keys)
            {
                if (dic[title])
                {
                    lbx.Items.Add(title);
                }
            }
            // Reserve is always appended last, whatever is already in the grid.
            lbx.Items.Add(RESERVE);

            if (selectedIndex < lbx.Items.Count)
            {
                lbx.SelectedIndex = selectedIndex;
            }

            lbx.EndUpdate();
        }

        private void UpdateDataTable()
        {
            // Sets each row's Index to its position (0, 1, 2 and so on). btnDgv2Lbx_Click relies
            // on this when it uses the Index cell as a row position.
            for (int i = 0; i < dtDgv.Rows.Count; ++i)
            {
                dtDgv.Rows[i][0] = i.ToString();
            }

            dgv.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
        }

        /// <summary>
        /// Builds a detached row with the title and a placeholder index of 0, which UpdateDataTable
        /// renumbers after the row is added. The state argument is not read.
        /// </summary>
        private DataRow Cell2DataRow(string title, IAnalogOutputCell state)
        {
            var newRow = dtDgv.NewRow();
            newRow[0] = 0;
            newRow[1] = title;
            return newRow;
        }

        /// <summary>
        /// Rebuilds a cell from a row's title. A field title is looked up through the map, and
        /// Reserve gets index 32000.
        /// </summary>
        private IAnalogOutputCell DataRow2Cell(DataRow row)
        {
            IAnalogOutputCell state = new AnalogOutputCell();
            var title = row[1].ToString();

            if (string.Compare(title, RESERVE) != 0)
            {
                state.Index = map.Forward[title];
            }
            else
            {
                state.Index = (UInt16)32000;
            }

            return state;
        }

        private void btnDgv2Lbx_Click(object sender, EventArgs e)
        {
            if (dgv.SelectedRows.Count == 0)
            {
                return;
            }
            var selectedRow = dgv.SelectedRows[0];

            var title = selectedRow.Cells[1].Value.ToString();
            if (string.Compare(title, RESERVE) != 0)
            {
                dic[title] = true;
            }

            // The Index cell holds the row's position because UpdateDataTable renumbers it, so it
            // is used directly as the index to remove.
            dtDgv.Rows.RemoveAt(int.Parse(selectedRow.Cells[0].Value.ToString()));

            UpdateListBox();
            UpdateDataTable();
        }
        private void btnDgv2LbxAll_Click(object sender, EventArgs e)
        {
            var titles = new List<string>();
            // Reserve rows are not collected, so clearing the table simply drops them.
            foreach (DataGridViewRow row in dgv.Rows)
            {
                var title = row.Cells[1].Value.ToString();
                if(string.Compare(title,RESERVE) != 0)
                {
                    titles.Add(title);
                }
            }
            foreach(var title in titles)
            {
                dic[title] = true;
            }
            dtDgv.Rows.Clear();

            UpdateListBox();
            UpdateDataTable();
        }

        private void btnLbx2Dgv_Click(object sender, EventArgs e)
        {
            var index = lbx.SelectedIndex;
            // A SelectedIndex of -1 means nothing is selected, and the click is ignored.
            if (index >= 0)
            {
                var title = lbx.Items[index].ToString();

                // Reserve is never marked unavailable, so it stays in the list box and can be
                // added again.
                if (string.Compare(title, RESERVE) != 0)
                {
                    dic[title] = false;
                }

                var newRow = Cell2DataRow(title, new AnalogOutputCell());
                dtDgv.Rows.Add(newRow);

                UpdateListBox();
                UpdateDataTable();
            }
        }
        private void btnLbx2DgvAll_Click(object sender, EventArgs e)
        {
            var titles = new List<string>();
            // Titles are gathered into a separate list first, because UpdateListBox rebuilds
            // lbx.Items.
            foreach (var item in lbx.Items)
            {
                var title = item.ToString();
                if (string.Compare(title, RESERVE) != 0)
                {
                    titles.Add(title);
                }
            }
            foreach (var title in titles)
            {
                dic[title] = false;
                var newRow = Cell2DataRow(title, new AnalogOutputCell());
                dtDgv.Rows.Add(newRow);
            }

            UpdateListBox();
            UpdateDataTable();
        }

        private void lbx_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // IndexFromPoint returns -1 when the double-click is not on an item.
            var index = lbx.IndexFromPoint(e.Location);
            if (-1 != index)
            {
                var title = lbx.Items[index].ToString();

                if (string.Compare(title, RESERVE) != 0)
                {
                    dic[title] = false;
                }

                var newRow = Cell2DataRow(title, new AnalogOutputCell());
                dtDgv.Rows.Add(newRow);

                UpdateListBox();
                UpdateDataTable();
            }
        }

        /// <summary>
        /// Adds the dragged list item to the grid. A dstIndex of -1 appends the row; any other
        /// value inserts it at that row position.
        /// </summary>
        public void MoveLbx2Dgv(int srcIndex, int dstIndex)
        {
            var title = lbx.Items[srcIndex].ToString();

            if (string.Compare(title, RESERVE) != 0)
            {
                dic[title] = false;
            }

            var newRow = Cell2DataRow(title, new AnalogOutputCell());
            if (dstIndex == -1)
            {
                dtDgv.Rows.Add(newRow);
            }
            else
            {
                dtDgv.Rows.InsertAt(newRow, dstIndex);
            }

            UpdateListBox();
            UpdateDataTable();
        }
        /// <summary>
        /// Returns a grid row to the list box. dstIndex is not used, because the list box order
        /// comes from the dictionary.
        /// </summary>
        public void MoveDgv2Lbx(int srcIndex, int dstIndex)
        {
            var title = dtDgv.Rows[srcIndex][1].ToString();

            if (string.Compare(title, RESERVE) != 0)
            {
                dic[title] = true;
            }
            dtDgv.Rows.RemoveAt(srcIndex);

            UpdateListBox();
            UpdateDataTable();
        }
        public void MoveLbx2Lbx(int srcIndex, int dstIndex)
        {
        }

        /// <summary>
        /// Moves a grid row by copying its values into a new row and then removing the original.
        /// dstIndex is applied after the removal. For example, with four rows, moving row 0 to 2
        /// leaves the original rows 1, 2 and 3 at positions 0 to 2, so the moved row lands before
        /// the original row 3.
        /// </summary>
        public void MoveDgv2Dgv(int srcIndex, int dstIndex)
        {
            var newRow = dtDgv.NewRow();

            var row = dtDgv.Rows[srcIndex];
            for (int j = 0; j < dtDgv.Columns.Count; ++j)
            {
                newRow[j] = row[j];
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
