/*
 * Lets the user pick which binary-output points go into the map and set each one's options: the
 * ListBox holds the points not yet chosen, and the grid, bound to dtDgv, holds the chosen ones.
 * dicShow covers every point title, dicInfo gives its field info and map gives its UInt16 index.
 * Each button, double-click and drag callback changes dicShow and dtDgv, then calls UpdateListBox
 * and UpdateDataTable so the list, row numbers and locked cells match again. SetSelected loads
 * cells into the grid, and GetSelected reads them back in grid order.
 */
using SMAH1;
using DataGridViewRadioButtonElements;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using RALNORIA.Base.DnpMap;
using RALNORIA.UI;

namespace RALNORIA.DnpMap.SubForm
{
    public partial class BOForm : Form, IDragMove
    {
        /// <summary>
        /// Built with this form as its IDragMove, so drags between or within the two controls land
        /// in the Move* methods below.
        /// </summary>
        DragLbxDgvManager manager;
        DataTable dtDgv;
        /// <summary>
        /// True means the title is shown in the ListBox, and false means dtDgv has a row for it.
        /// Keys are added once in the constructor and never removed, so the ListBox order follows
        /// the key order, not the order in which items came back.
        /// </summary>
        Dictionary<string, bool> dicShow;
        Dictionary<string, BinaryOutputFieldInfo> dicInfo;
        /// <summary>
        /// Two-way lookup between title and point index. Add throws on a repeated title or index,
        /// so every field needs distinct ones.
        /// </summary>
        Map<string, UInt16> map;

        public BOForm()
        {
            InitializeComponent();

            // Title
            this.Text = EnumInfoBase<CellType>.GetFieldDescription(CellType.BinaryOutput);

            // 讓 DataGridView 中用來選擇的 RadioButton 顯示中、英文
            var allcombos = Enum.GetNames(typeof(ClassType)).Select(x => new
            {
                Name = EnumInfoBase<ClassType>.GetFieldDescription((ClassType)Enum.Parse(typeof(ClassType), x)),
                Value = (byte)Enum.Parse(typeof(ClassType), x)
            }).ToList();
            // The radio choices cover every ClassType, showing its description and storing its
            // byte value, which matches the byte-typed Classes column through ValueMember.
            this.Column4.DataSource = allcombos;
            this.Column4.MaxDisplayedItems = allcombos.Count;
            this.Column4.NotifyItemsCollectionChanged();

            // 建立拖曳管理物件（類別）
            // 將左（listbox）或右（datagridview）左邊數來的第一個欄位視爲 Name（ListBox 第一欄只有名稱，DataGridView 第二欄纔是名稱）
            manager = new DragLbxDgvManager(dgv, lbx, this, new int[] { 1, 0 });

            dicShow = new Dictionary<string, bool>();
            dicInfo = new Dictionary<string, BinaryOutputFieldInfo>();
            map = new Map<string, UInt16>();

            // 建立欄位及其資料結構
            dtDgv = new DataTable(this.Text);
            // Column positions are fixed: 0 Index, 1 Name, 2 Classes, 3 to 9 flags, 10 EnableP, 11
            // EnableL. Cell2DataRow, DataRow2Cell and UpdateDataTable index rows by these numbers,
            // so any change here must be made there too.
            dtDgv.Columns.Add("Index", typeof(int));
            dtDgv.Columns.Add("Name", typeof(string));
            dtDgv.Columns.Add("Classes", typeof(byte));
            dtDgv.Columns.Add("PulseOn", typeof(bool));
            dtDgv.Columns.Add("LatchOn", typeof(bool));
            dtDgv.Columns.Add("LatchOff", typeof(bool));
            dtDgv.Columns.Add("Close", typeof(bool));
            dtDgv.Columns.Add("Trip", typeof(bool));
            dtDgv.Columns.Add("SBO", typeof(bool));
            dtDgv.Columns.Add("COS", typeof(bool));
            dtDgv.Columns.Add("EnableP", typeof(bool));
            dtDgv.Columns.Add("EnableL", typeof(bool));

            foreach (BinaryOutputField e in EnumInfoBase<BinaryOutputField>.GetFields())
            {
                var info = BinaryOutputFieldInfo.Of(e);
                dicShow.Add(info.Title, true);
                dicInfo.Add(info.Title, info);
                map.Add(info.Title, info.Index);
            }

            dgv.EnabledChanged += (s, e) =>
            {
                if (dgv.Enabled)
                    dgv.PerformLayout();
            };

            // Binding is done after the columns exist and before UpdateDataTable, which walks
            // dgv.Rows in step with dtDgv.Rows.
            dgv.DataSource = dtDgv;

            // 初始化 UI 類別＆事件
            UpdateListBox();
            UpdateDataTable();
        }

        public Cell[] GetSelected()
        {
            List<Cell> cells = new List<Cell>();
            // Commits any cell still being edited, such as a checkbox just clicked, so that the
            // table holds its value before the rows are read.
            dgv.EndEdit();
            UInt16 index = 0;
            foreach (DataRow row in dtDgv.Rows)
            {
                var cell = (Cell)DataRow2Cell(row);
                cells.Add(cell);
                index++;
            }
            return cells.ToArray();
        }

        public void SetSelected(Cell[] cells)
        {
            this.UIThreadInvoke(() =>
            {
                // Iterates over a copy of the keys so that dicShow is not changed while its own
                // key collection is being enumerated.
                foreach (var t1 in new List<String>(dicShow.Keys))
                {
                    dicShow[t1] = true;
                }
                dtDgv.Rows.Clear();
                foreach (var cell in cells)
                {
                    // If this throws, the rows already added for earlier cells stay in dtDgv, and
                    // the two refresh calls are not reached.
                    if (cell.Type != CellType.BinaryOutput)
                        throw new Exception("Invalid Type.");
                    var c = (IBinaryOutputCell)cell;

                    // An index that is not in map makes Reverse throw KeyNotFoundException.
                    string title = this.map.Reverse[c.Index];

                    dicShow[title] = false;
                    var row = this.Cell2DataRow(title, (BinaryOutputCell)c);
                    dtDgv.Rows.Add(row);
                }
                UpdateListBox();
                UpdateDataTable();
            });
        }

        private void UpdateListBox()
        {
            this.lbx.BeginUpdate();
            // The old position is reselected while it is still in range. For example, moving out
            // item 2 of 5 leaves 4 items, so the next title, now at 2, is selected. A value of -1
            // also passes the check and leaves nothing selected.
            int index = this.lbx.SelectedIndex;
            this.lbx.Items.Clear();
            foreach (var title in this.dicShow.Keys)
            {
                if (dicShow[title])
                    this.lbx.Items.Add(title);
            }
            if (index < this.lbx.Items.Count)
                this.lbx.SelectedIndex = index;
            this.lbx.EndUpdate();
        }

        private void UpdateDataTable()
        {
            // 整理每列的行號（其實就是 index）
            for (int i = 0; i < dtDgv.Rows.Count; i++)
            {
                // Renumbers column 0 to each row's position. btnDgv2Lbx relies on this to find the
                // row to remove, so this method must run after every add, insert or remove.
                dtDgv.Rows[i][0] = i.ToString();
            }
            // 其實下面這行都沒用
            dgv.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;

            // 準備醒目的灰色
            var grayStyle = new DataGridViewCellStyle
            {
                BackColor = Color.Gray,
                SelectionBackColor = Color.Gray
            };

            // PulseOn 一欄，以及 LatchOn, LatchOff, Close, Trip 四欄
            int[] idxPL = new int[] { 3 };
            // These are grid cell positions and assume the designer's column order matches the
            // table's. Each row's gate is row[10] for PulseOn and row[11] for the other four
            // columns.
            int[] idxSC = new int[] { 4, 5, 6, 7 };

            // 每列檢查一次
            // 如果要修改這幾欄的儲存格「允不允許」使用與「顏色」，需同時使用 DataRow, DataGridViewRow
            for (int i = 0; i < dtDgv.Rows.Count; i++)
            {
                // Assumes grid row i shows table row i, which holds while the grid is unsorted.
                DataRow row = dtDgv.Rows[i];
                bool enablePL = (bool)row[10]; // EnableP
                bool enableSC = (bool)row[11]; // EnableL

                foreach (int col in idxPL)
                {
                    if (enablePL)
                    {
                        var cell = dgv.Rows[i].Cells[col];

                        // A null Style makes the cell fall back to the column and grid styles,
                        // which clears any gray set on an earlier pass.
                        cell.ReadOnly = false;
                        cell.Style = null;
                    }
                    else
                    {
                        var cell = dgv.Rows[i].Cells[col];

                        cell.ReadOnly = true;
                        cell.Style = grayStyle;
                    }
                }
                foreach (int col in idxSC)
                {
                    if (enableSC)
                    {
                        var cell = dgv.Rows[i].Cells[col];

                        cell.ReadOnly = false;
                        cell.Style = null;
                    }
                    else
                    {
                        var cell = dgv.Rows[i].Cells[col];

                        cell.ReadOnly = true;
                        cell.Style = grayStyle;
                    }
                }
            }
        }

        private DataRow Cell2DataRow(string title, IBinaryOutputCell state)
        {
            var info = this.dicInfo[title];
            DataRow dr = dtDgv.NewRow();
            // Placeholder only; UpdateDataTable sets the real position once the row is in the
            // table.
            dr[0] = 0;
            dr[1] = title;
            dr[2] = (byte)state.Class;
            dr[3] = state.PulseOn;
            dr[4] = state.LatchOn;
            dr[5] = state.LatchOff;
            dr[6] = state.Close;
            dr[7] = state.Trip;
            dr[8] = state.SBO;
            dr[9] = state.COS;
            // The enable flags come from the field info, not from the cell state.
            dr[10] = info.EnablePulse;
            dr[11] = info.EnableLatch;

            return dr;
        }

        private IBinaryOutputCell DataRow2Cell(DataRow row)
        {
            IBinaryOutputCell cell = new BinaryOutputCell();
            string title = row[1].ToString();
            // A Name that is not in map throws. EnableP and EnableL are not carried into the cell.
            cell.Index = this.map.Forward[title];
            cell.Class = (ClassType)(byte)row[2];
            cell.PulseOn = (bool)row[3];
            cell.LatchOn = (bool)row[4];
            cell.LatchOff = (bool)row[5];
            cell.Close = (bool)row[6];
            cell.Trip = (bool)row[7];
            cell.SBO = (bool)row[8];
            cell.COS = (bool)row[9];

            return cell;
        }

        private void btnDgv2Lbx_Click(object sender, EventArgs e)
        {
            if (dgv.SelectedRows.Count == 0)
                return;

            DataGridViewRow selected = dgv.SelectedRows[0];
            string title = selected.Cells[1].Value.ToString();
            this.dicShow[title] = true;
            // Column 0 holds the row's table position because of the renumbering in
            // UpdateDataTable.
            this.dtDgv.Rows.RemoveAt(int.Parse(selected.Cells[0].Value.ToString()));
            this.UpdateListBox();
            this.UpdateDataTable();
        }

        private void btnDgv2LbxAll_Click(object sender, EventArgs e)
        {
            // Titles are collected before the table is cleared, because clearing it also empties
            // dgv.Rows.
            List<string> list = new List<string>();
            foreach (DataGridViewRow rowToDelete in dgv.Rows)
            {
                var title = rowToDelete.Cells[1].Value.ToString();
                list.Add(title);
            }
            foreach (var title in list)
            {
                this.dicShow[title] = true;
            }
            this.dtDgv.Rows.Clear();

            this.UpdateListBox();
            this.UpdateDataTable();
        }

        private void btnLbx2Dgv_Click(object sender, EventArgs e)
        {
            int index = lbx.SelectedIndex;
            if (index < 0)
                return;
            var title = this.lbx.Items[index].ToString();
            this.dicShow[title] = false;
            // A new BinaryOutputCell gives the row its default class and flags.
            var row = this.Cell2DataRow(title, new BinaryOutputCell());
            dtDgv.Rows.Add(row);
            this.UpdateListBox();
            this.UpdateDataTable();
        }

        private void btnLbx2DgvAll_Click(object sender, EventArgs e)
        {
            List<string> list = new List<string>();
            foreach (var title in this.lbx.Items)
            {
                list.Add(title.ToString());
            }
            foreach (var title in list)
            {
                this.dicShow[title] = false;
                var row = this.Cell2DataRow(title, new BinaryOutputCell());
                dtDgv.Rows.Add(row);
            }

            this.UpdateListBox();
            this.UpdateDataTable();
        }

        private void lbx_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            int index = this.lbx.IndexFromPoint(e.Location);
            // A double-click below the last item returns NoMatches and does nothing.
            if (index == ListBox.NoMatches)
                return;

            var title = this.lbx.Items[index].ToString();
            this.dicShow[title] = false;
            var row = this.Cell2DataRow(title, new BinaryOutputCell());
            dtDgv.Rows.Add(row);

            UpdateListBox();
            UpdateDataTable();
        }

        public void MoveLbx2Dgv(int srcIndex, int dstIndex)
        {
            string title = lbx.Items[srcIndex].ToString();
            this.dicShow[title] = false;
            var row = this.Cell2DataRow(title, new BinaryOutputCell());

            // -1 appends the row; otherwise the row goes in at the drop position and the later
            // rows move down.
            if (dstIndex == -1)
                dtDgv.Rows.Add(row);
            else
                dtDgv.Rows.InsertAt(row, dstIndex);

            this.UpdateListBox();
            this.UpdateDataTable();
        }

        public void MoveDgv2Lbx(int srcIndex, int dstIndex)
        {
            string title = dtDgv.Rows[srcIndex][1].ToString();
            // dstIndex is not used; the title reappears at its fixed place in dicShow's order.
            this.dicShow[title] = true;

            dtDgv.Rows.RemoveAt(srcIndex);

            this.UpdateListBox();
            this.UpdateDataTable();
        }

        public void MoveLbx2Lbx(int srcIndex, int dstIndex)
        {
        }

        public void MoveDgv2Dgv(int srcIndex, int dstIndex)
        {
            // 被拖曳的列
            var moved = dtDgv.NewRow();
            // The values are copied into a new row before RemoveAt, so the data is kept after the
            // original row is removed.
            var selected = dtDgv.Rows[srcIndex];

            for (int j = 0; j < dtDgv.Columns.Count; j++)
            {
                moved[j] = selected[j];
            }

            // 先刪除後插入之後，再呼叫 UpdateDataTable，所有 row 的 index (Index Column) 就都會被自動修正過了
            dtDgv.Rows.RemoveAt(srcIndex);
            // dstIndex counts positions after the removal. For rows A, B, C with src 0 and dst 2,
            // removing A leaves B, C, and inserting at 2 gives B, C, A.
            if (dstIndex == -1)
                dtDgv.Rows.Add(moved);
            else
                dtDgv.Rows.InsertAt(moved, dstIndex);

            this.UpdateDataTable();
        }
    }
}
