using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using SMAH1;
using RALNORIA.Base.DnpMap;
using RALNORIA.UI;

namespace RALNORIA.DnpMap.SubForm {
    public partial class BIForm : Form, IDragMove {

        /// <summary>
        /// dic is true while a title is in the list box and false once it has a grid row. The
        /// Classes column holds the ClassType value as a byte.
        /// </summary>
        private DragLbxDgvManager manager;
        private DataTable dtDgv;
        private Dictionary<string, bool> dic;
        private Map<string,ushort> map;

        /// <summary>
        /// Initializes a new instance of the <see cref="BIForm"/> class.
        /// </summary>
        public BIForm() {
            InitializeComponent();

            this.Text = EnumInfoBase<CellType>.GetFieldDescription(CellType.BinaryInput);

            // Each ClassType name becomes one combo item, pairing its description with its value
            // cast to byte, the same type the Classes column stores. Names that share a value give
            // items with equal values.
            var itemList =
                Enum.GetNames(typeof(ClassType)).Select(
                    x => new { Name = EnumInfoBase<ClassType>.GetFieldDescription((ClassType)Enum.Parse(typeof(ClassType), x)), Value = (byte)Enum.Parse(typeof(ClassType), x) }).ToList();

            this.Column4.DataSource = itemList;
            // Setting MaxDisplayedItems to the item count lets the drop-down show every class
            // without scrolling.
            this.Column4.MaxDisplayedItems = itemList.Count;
            // Tells the column that its item source changed so the drop-down uses the new list.
            this.Column4.NotifyItemsCollectionChanged();

            this.manager = new DragLbxDgvManager(this.dgv, this.lbx, this, new int[] { 1, 0 });

            this.dic = new Dictionary<string, bool>();
            this.map = new Map<string, ushort>();

            this.dtDgv = new DataTable(this.Text);
            this.dtDgv.Columns.Add("Index", typeof(int));
            this.dtDgv.Columns.Add("Name", typeof(string));
            this.dtDgv.Columns.Add("Classes", typeof(byte));
            this.dtDgv.Columns.Add("COS", typeof(bool));

            foreach (var field in EnumInfoBase<BinaryInputField>.GetFields()) {
                var binaryInfo = BinaryInputFieldInfo.Of(field);
                // Dictionary.Add throws if two fields share a title.
                this.dic.Add(binaryInfo.Title, true);
                this.map.Add(binaryInfo.Title, binaryInfo.Index);
            }

            this.dgv.EnabledChanged += (s, e) => {
                if (this.dgv.Enabled) {
                    this.dgv.PerformLayout();
                }
            };

            this.dgv.DataSource = this.dtDgv;

            this.UpdateListBox();
            this.UpdateDataTable();
        }

        /// <summary>
        /// Gets the selected.
        /// </summary>
        public Cell[] GetSelected() {
            var cellList = new List<Cell>();

            // EndEdit commits a pending combo or checkbox edit before the table is read.
            this.dgv.EndEdit();

            foreach (DataRow dr in this.dtDgv.Rows) {
                var cell = (Cell)this.DataRow2Cell(dr);
                cellList.Add(cell);
            }

            return cellList.ToArray();
        }

        /// <summary>
        /// Sets the selected.
        /// </summary>
        /// <param name="cells">The cells.</param>
        public void SetSelected(Cell[] cells) {
            this.UIThreadInvoke(() => {
                // The keys are copied first so that setting values does not alter the collection
                // being enumerated.
                foreach (var key in new List<string>(this.dic.Keys)) {
                    this.dic[key] = true;
                }
                this.dtDgv.Rows.Clear();

                foreach (Cell cell in cells) {
                    // A cell of another type throws here. Rows added before it stay in the table,
                    // and the list box is not refreshed.
                    if (cell.Type != CellType.BinaryInput) {
                        throw new Exception("Invalid Type.");
                    }

                    var binaryInput = (IBinaryInputCell)cell;

                    // The cell's index must be a key of map.Reverse.
                    var key = this.map.Reverse[binaryInput.Index];
                    this.dic[key] = false;

                    var dr = this.Cell2DataRow(key, (BinaryInputCell)binaryInput);
                    this.dtDgv.Rows.Add(dr);
                }

                this.UpdateListBox();
                this.UpdateDataTable();
            });
        }

        /// <summary>
        /// Updates the list box.
        /// </summary>
        private void UpdateListBox() {
            this.lbx.BeginUpdate();

            // The selection is restored by position, not by item. A position past the new end
            // leaves nothing selected.
            var selectIndex = this.lbx.SelectedIndex;

            this.lbx.Items.Clear();
            foreach (var key in this.dic.Keys) {
                if (this.dic[key]) {
                    this.lbx.Items.Add(key);
                }
            }

            if (selectIndex < this.lbx.Items.Count) {
                this.lbx.SelectedIndex = selectIndex;
            }

            this.lbx.EndUpdate();
        }

        /// <summary>
        /// Updates the data table.
        /// </summary>
        private void UpdateDataTable() {
            for (var i = 0; i < this.dtDgv.Rows.Count; i++) {
                // Column 0 is rewritten with each row's position, for example 0, 1 after one of
                // three rows is removed. btnDgv2Lbx_Click finds rows by this value.
                this.dtDgv.Rows[i][0] = i.ToString();
            }

            this.dgv.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
        }

        /// <summary>
        /// Cells the data row.
        /// </summary>
        /// <param name="title">The key.</param>
        /// <param name="state">The state.</param>
        private DataRow Cell2DataRow(string title, IBinaryInputCell state) {
            var dr = this.dtDgv.NewRow();
            // 0 is a placeholder that UpdateDataTable replaces.
            dr[0] = 0;
            dr[1] = title;
            // Class is stored as its byte value, and DataRow2Cell reverses the cast.
            dr[2] = (byte)state.Class;
            dr[3] = state.COS;
            return dr;
        }

        /// <summary>
        /// Datas the row2 cell.
        /// </summary>
        /// <param name="row">The row.</param>
        private IBinaryInputCell DataRow2Cell(DataRow row) {
            var cell = new BinaryInputCell();
            var key = row[1].ToString();
            cell.Index = this.map.Forward[key];
            // The (byte) cast unboxes directly. This works because the column type makes the table
            // store a byte.
            cell.Class = (ClassType)(byte)row[2];
            cell.COS = (bool)row[3];

            return cell;
        }

        /// <summary>
        /// Handles the Click event of the btnDgv2Lbx control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnDgv2Lbx_Click(object sender, EventArgs e) {
            if (this.dgv.SelectedRows.Count == 0) {
                return;
            }

            var row = this.dgv.SelectedRows[0];
            var key = row.Cells[1].Value.ToString();
            this.dic[key] = true;
            // The row is found by its Index cell, which equals its table position after each
            // renumbering.
            this.dtDgv.Rows.RemoveAt(int.Parse(row.Cells[0].Value.ToString()));
            this.UpdateListBox();
            this.UpdateDataTable();
        }

        /// <summary>
        /// Handles the Click event of the btnDgv2LbxAll control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnDgv2LbxAll_Click(object sender, EventArgs e) {
            var keyList = new List<string>();
            // The keys are collected before dic is changed.
            foreach (DataGridViewRow row in this.dgv.Rows) {
                var key = row.Cells[1].Value.ToString();
                keyList.Add(key);
            }

            foreach (var key in keyList) {
                this.dic[key] = true;
            }

            this.dtDgv.Rows.Clear();
            this.UpdateListBox();
            this.UpdateDataTable();
        }

        /// <summary>
        /// Handles the Click event of the btnLbx2Dgv control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnLbx2Dgv_Click(object sender, EventArgs e) {
            var index = this.lbx.SelectedIndex;
            if (index >= 0) {
                var key = this.lbx.Items[index].ToString();
                this.dic[key] = false;
                // New rows take Classes and COS from the defaults of a fresh BinaryInputCell.
                var dr = this.Cell2DataRow(key, new BinaryInputCell());
                this.dtDgv.Rows.Add(dr);
                this.UpdateListBox();
                this.UpdateDataTable();
            }
        }

        /// <summary>
        /// Handles the Click event of the btnLbx2DgvAll control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnLbx2DgvAll_Click(object sender, EventArgs e) {
            var keyList = new List<string>();
            foreach (var lbxItem in this.lbx.Items) {
                var key = lbxItem.ToString();
                keyList.Add(key);
            }

            foreach (var key in keyList) {
                this.dic[key] = false;
                var dr = this.Cell2DataRow(key, new BinaryInputCell());
                this.dtDgv.Rows.Add(dr);
            }

            this.UpdateListBox();
            this.UpdateDataTable();
        }
        
        /// <summary>
        /// Handles the MouseDoubleClick event of the ListBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseEventArgs"/> instance containing the event data.</param>
        private void lbx_MouseDoubleClick(object sender, MouseEventArgs e) {
            // IndexFromPoint returns -1 when the pointer is not over an item.
            var index = this.lbx.IndexFromPoint(e.Location);
            if (index != -1) {
                var key = this.lbx.Items[index].ToString();
                this.dic[key] = false;
                var dr = this.Cell2DataRow(key, new BinaryInputCell());
                this.dtDgv.Rows.Add(dr);
                this.UpdateListBox();
                this.UpdateDataTable();
            }
        }

        /// <summary>
        /// Moves the LBC2 DGV.
        /// </summary>
        /// <param name="srcIndex">Index of the source.</param>
        /// <param name="dstIndex">Index of the DST.</param>
        public void MoveLbx2Dgv(int srcIndex, int dstIndex) {
            var key = this.lbx.Items[srcIndex].ToString();
            this.dic[key] = false;
            var dr = this.Cell2DataRow(key, new BinaryInputCell());
            // -1 appends. Any other value inserts at that table position.
            if (dstIndex == -1) {
                this.dtDgv.Rows.Add(dr);
            }
            else {
                this.dtDgv.Rows.InsertAt(dr, dstIndex);
            }
            this.UpdateListBox();
            this.UpdateDataTable();
        }

        /// <summary>
        /// Moves the DGV2 Lbx.
        /// </summary>
        /// <param name="srcIndex">Index of the source.</param>
        /// <param name="dstIndex">Index of the DST.</param>
        public void MoveDgv2Lbx(int srcIndex, int dstIndex) {
            var key = this.dtDgv.Rows[srcIndex][1].ToString();
            this.dic[key] = true;
            this.dtDgv.Rows.RemoveAt(srcIndex);
            this.UpdateListBox();
            this.UpdateDataTable();
        }

        /// <summary>
        /// Moves the lbc2 lbc.
        /// </summary>
        /// <param name="srcIndex">Index of the source.</param>
        /// <param name="dstIndex">Index of the DST.</param>
        public void MoveLbx2Lbx(int srcIndex, int dstIndex) {
        }

        /// <summary>
        /// Moves the DGV2 DGV.
        /// </summary>
        /// <param name="srcIndex">Index of the source.</param>
        /// <param name="dstIndex">Index of the DST.</param>
        public void MoveDgv2Dgv(int srcIndex, int dstIndex) {
            // Values are copied into a fresh row before the source is removed, so the moved data
            // does not depend on the removed DataRow.
            var dr = this.dtDgv.NewRow();
            var srcRow = this.dtDgv.Rows[srcIndex];

            for (var i = 0; i < this.dtDgv.Columns.Count; i++) {
                dr[i] = srcRow[i];
            }

            this.dtDgv.Rows.RemoveAt(srcIndex);

            // dstIndex applies to the table after removal. InsertAt appends when the position is
            // past the last row.
            if (dstIndex == -1) {
                this.dtDgv.Rows.Add(dr);
            }
            else {
                this.dtDgv.Rows.InsertAt(dr, dstIndex);
            }

            this.UpdateDataTable();
        }
    }
}
