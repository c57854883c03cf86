/*
 * Lets the user choose which binary-counter fields go into a list of cells, with the list box
 * holding unused field titles and the grid holding chosen ones plus their Class 0 and COS flags.
 * The dic dictionary records where each title currently sits, and map pairs each title with its
 * numeric index so grid rows and cells convert both ways. Every move (buttons, double-click, or
 * the Move methods that implement IDragMove and are handed to DragLbxDgvManager) first edits dic
 * and dtDgv, then calls UpdateListBox and UpdateDataTable to rebuild the list and renumber the
 * Index column. GetSelected reads the grid back as cells; SetSelected replaces its contents.
 */
using System;
using System.Windows.Forms;
using System.Data;
using SMAH1;
using System.Collections.Generic;
using RALNORIA.Base.DnpMap;
using RALNORIA.UI;

namespace RALNORIA.DnpMap.SubForm
{
    public partial class BCForm : Form, IDragMove
    {
        DragLbxDgvManager manager;
        private DataTable dtDgv;
        /// <summary>
        /// Title to availability: true while the title is shown in the list box, false while it is
        /// a grid row. Insertion order, taken from the field enumeration, fixes the list box order.
        /// </summary>
        private Dictionary<string, bool> dic;
        /// <summary>
        /// Title to field index. Forward turns a grid row's name into a cell index; Reverse turns a
        /// cell's index back into a title.
        /// </summary>
        private Map<string, ushort> map;

        public BCForm()
        {
            InitializeComponent();

            // The same text also names the DataTable below.
            Text = EnumInfoBase<CellType>.GetFieldDescription(CellType.BinaryCounter, 0);
            manager = new DragLbxDgvManager(dgv, lbx, this, new int[] { 1, 0 });

            dic = new Dictionary<string, bool>();
            map = new Map<string, ushort>();
            dtDgv = new DataTable(Text);
            // Rows are addressed by position elsewhere (0 Index, 1 Name, 2 Class0, 3 COS), and the
            // designer's grid columns bind by these names, so order and spelling must stay in
            // step.
            dtDgv.Columns.Add("Index", typeof(int));
            dtDgv.Columns.Add("Name", typeof(string));
            dtDgv.Columns.Add("Class0", typeof(bool));
            dtDgv.Columns.Add("COS", typeof(bool));
            // Every field starts out available; a repeated title would make dic.Add throw.
            foreach (var field in EnumInfoBase<BinaryCounterField>.GetFields())
            {
                var info = BinaryCounterFieldInfo.Of(field);
                dic.Add(info.Title, true);
                map.Add(info.Title, info.Index);
            }

            dgv.EnabledChanged += (s, e) =>
            {
                if (dgv.Enabled) dgv.PerformLayout();
            };

            dgv.DataSource = dtDgv;
            // The table is still empty here, so every title lands in the list box.
            UpdateListBox();
            UpdateDataTable();
        }

        /// <summary>
        /// dgvに表示されているCellを取得する
        /// </summary>
        /// <returns></returns>
        public Cell[] GetSelected()
        {
            List<Cell> list = new List<Cell>();

            // Commits a checkbox edit still in progress so the DataTable holds the value the user
            // sees.
            dgv.EndEdit();
            // Cells come out in table order; the Index column is not read, since the cell index is
            // looked up from the row's name.
            foreach (DataRow row in dtDgv.Rows)
            {
                // Cellを求める
                BinaryCounterCell cell = (BinaryCounterCell)DataRow2Cell(row);

                // 格納
                list.Add(cell);
            }

            return list.ToArray();
        }

        public void SetSelected(Cell[] cells)
        {
            this.UIThreadInvoke(() =>
            {
                // Iterates over a copy of the keys because assigning through the indexer while
                // enumerating dic.Keys directly would invalidate the enumerator.
                foreach (string key in new List<string>(dic.Keys))
                {
                    dic[key] = true;
                }
                dtDgv.Rows.Clear();

                foreach (Cell cell in cells)
                {
                    // Rows added for earlier cells stay in the table when this throws.
                    if (cell.Type != CellType.BinaryCounter) throw new Exception("Invalid Type.");

                    IBinaryCounterCell bcell = (IBinaryCounterCell)cell;
                    string title = map.Reverse[bcell.Index];
                    dic[title] = false;
                    DataRow row = Cell2DataRow(title, (BinaryCounterCell)bcell);
                    dtDgv.Rows.Add(row);
                }

                UpdateListBox();
                UpdateDataTable();
            });
        }


        /// <summary>
        /// listboxの表示を更新する
        /// </summary>
        private void UpdateListBox()
        {
            lbx.BeginUpdate();

            // Keeps the selected position across the rebuild. If the list shrinks, e.g. index 3
            // with only 3 items left, nothing is reselected; an index of -1 stays unselected.
            int index = lbx.SelectedIndex;
            lbx.Items.Clear();
            foreach (string key in dic.Keys)
            {
                if (dic[key]) lbx.Items.Add(key);
            }

            if (index < lbx.Items.Count)
            {
                lbx.SelectedIndex = index;
            }

            lbx.EndUpdate();
        }

        /// <summary>
        /// dgvにあるdatatableの表示を更新する。主にindexの値
        /// </summary>
        private void UpdateDataTable()
        {
            // Renumbers rows 0..n-1 so the Index cell always equals the row's position in dtDgv;
            // btnDgv2Lbx_Click depends on that to remove the right row. E.g. removing the middle
            // of three rows leaves indices 0 and 1.
            for (int n = 0; n < dtDgv.Rows.Count; n++)
            {
                dtDgv.Rows[n][0] = n.ToString();
            }

            dgv.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
        }

        /// <summary>
        /// 指定したタイトルのCellをdgvのdatatable形式で出力する
        /// </summary>
        /// <param name="title"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        private DataRow Cell2DataRow(string title, IBinaryCounterCell state)
        {
            DataRow row = dtDgv.NewRow();
            // Placeholder; UpdateDataTable writes the real position after the row is added.
            row[0] = 0;
            row[1] = title;
            // Only ClassType.Class0 shows as checked; any other class shows unchecked.
            row[2] = state.Class == ClassType.Class0;
            row[3] = state.COS;

            return row;
        }

        /// <summary>
        /// 指定した行のCellを求める
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        private IBinaryCounterCell DataRow2Cell(DataRow row)
        {
            IBinaryCounterCell cell = new BinaryCounterCell();
            string name = row[1].ToString();

            cell.Index = map.Forward[name];
            // An unchecked box becomes ClassType.None, so a class other than Class0 read in by
            // SetSelected comes back as None.
            cell.Class = ((bool)row[2]) ? ClassType.Class0 : ClassType.None;
            cell.COS = (bool)row[3];

            return cell;
        }

        /// <summary>
        /// dgvからlbxに選択した行を移動する
        /// </summary>
        private void btnDgv2Lbx_Click(object sender, EventArgs e)
        {
            // The grid allows a single selected row, so only the first entry is used.
            if (dgv.SelectedRows.Count == 0) return;

            // ユーザー選択item
            DataGridViewRow item = dgv.SelectedRows[0];
            string name = item.Cells[1].Value.ToString();

            dic[name] = true;

            // Index cell doubles as the DataTable position, which stays valid even if the grid
            // view is re-sorted.
            dtDgv.Rows.RemoveAt(int.Parse(item.Cells[0].Value.ToString()));

            UpdateListBox();
            UpdateDataTable();
        }

        /// <summary>
        /// dgvからlbxにすべての行を移動する
        /// </summary>
        private void btnDgv2LbxAll_Click(object sender, EventArgs e)
        {
            List<string> names = new List<string>();
            // Names are gathered before the table is cleared, then each is marked available again.
            foreach (DataGridViewRow item in dgv.Rows)
            {
                string name = item.Cells[1].Value.ToString();
                names.Add(name);
            }

            foreach (string name in names)
            {
                dic[name] = true;
            }

            dtDgv.Rows.Clear();

            UpdateListBox();
            UpdateDataTable();
        }

        /// <summary>
        /// lbxからdgvに選択した行を移動する
        /// </summary>
        private void btnLbx2Dgv_Click(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, making the click a no-op.
            int index = lbx.SelectedIndex;
            if (index >= 0)
            {
                string name = lbx.Items[index].ToString();
                dic[name] = false;
                // A new row takes its Class0 and COS values from a freshly constructed
                // BinaryCounterCell.
                DataRow row = Cell2DataRow(name, new BinaryCounterCell());
                dtDgv.Rows.Add(row);

                UpdateListBox();
                UpdateDataTable();
            }
        }

        /// <summary>
        /// lbxからdgvにすべての行を移動する
        /// </summary>
        private void btnLbx2DgvAll_Click(object sender, EventArgs e)
        {
            List<string> names = new List<string>();
            foreach (object item in lbx.Items)
            {
                string name = item.ToString();
                names.Add(name);
            }

            // Titles are appended to the grid in list box order.
            foreach (string name in names)
            {
                dic[name] = false;
                DataRow row = Cell2DataRow(name, new BinaryCounterCell());
                dtDgv.Rows.Add(row);
            }

            UpdateListBox();
            UpdateDataTable();
        }


        /// <summary>
        /// lbxをダブルクリックしたとき
        /// </summary>
        private void lbx_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // IndexFromPoint gives -1 when the click is not over an item.
            int index = lbx.IndexFromPoint(e.Location);
            if (index != -1)
            {
                string name = lbx.Items[index].ToString();
                dic[name] = false;
                DataRow row = Cell2DataRow(name, new BinaryCounterCell());
                dtDgv.Rows.Add(row);

                UpdateListBox();
                UpdateDataTable();
            }
        }

        /// <summary>
        /// lbxからdgvにドラッグ移動するメソッド
        /// </summary>
        /// <param name="srcIndex"></param>
        /// <param name="dstIndex">-1のときは末尾に追加</param>
        public void MoveLbx2Dgv(int srcIndex, int dstIndex)
        {
            string name = lbx.Items[srcIndex].ToString();
            dic[name] = false;
            DataRow row = Cell2DataRow(name, new BinaryCounterCell());

            // -1 appends; any other value inserts before that row position.
            if (dstIndex == -1) dtDgv.Rows.Add(row);
            else
            {
                dtDgv.Rows.InsertAt(row, dstIndex);
            }

            UpdateListBox();
            UpdateDataTable();
        }

        /// <summary>
        /// dgvからlbxにドラッグ移動するメソッド
        /// </summary>
        /// <param name="srcIndex"></param>
        /// <param name="dstIndex"></param>
        public void MoveDgv2Lbx(int srcIndex, int dstIndex)
        {
            // dstIndex is not used: the list box order comes from dic, so the title returns to its
            // fixed place.
            string name = dtDgv.Rows[srcIndex][1].ToString();
            dic[name] = true;
            dtDgv.Rows.RemoveAt(srcIndex);

            UpdateListBox();
            UpdateDataTable();
        }

        /// <summary>
        /// lbxからlbxにドラッグ移動するメソッド
        /// </summary>
        /// <param name="srcIndex"></param>
        /// <param name="dstIndex"></param>
        public void MoveLbx2Lbx(int srcIndex, int dstIndex)
        {
            // List box order is fixed by dic, so reordering within it does nothing.
            return;
        }

        /// <summary>
        /// dgvからdgvにドラッグ移動するメソッド
        /// </summary>
        /// <param name="srcIndex"></param>
        /// <param name="dstIndex">-1のときは末尾に追加</param>
        public void MoveDgv2Dgv(int srcIndex, int dstIndex)
        {
            // Values are copied into a new row before the source is removed, so the data is kept
            // once the source row is gone.
            DataRow row = dtDgv.NewRow();
            DataRow src = dtDgv.Rows[srcIndex];
            for (int n = 0; n < dtDgv.Columns.Count; n++)
            {
                row[n] = src[n];
            }

            // Removal happens before insertion, so dstIndex counts positions after removal: moving
            // row A of A B C D to 2 gives B C A D.
            dtDgv.Rows.RemoveAt(srcIndex);

            if (dstIndex == -1) dtDgv.Rows.Add(row);
            else dtDgv.Rows.InsertAt(row, dstIndex);

            // The title stays in the grid, so dic and the list box are left unchanged.
            UpdateDataTable();
        }
    }
}
