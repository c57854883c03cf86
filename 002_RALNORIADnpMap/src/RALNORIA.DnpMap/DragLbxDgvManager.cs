using System.Drawing;
using System.Windows.Forms;

namespace RALNORIA.DnpMap
{
    /// <summary>
    /// Drags items between a ListBox and a DataGridView (both ways, and within each) and hands each drop to the
    /// owner's IDragMove methods; a drop past the last item gives the destination index -1 (append).
    /// </summary>
    public class DragLbxDgvManager
    {
        private readonly DataGridView dgv;
        private readonly ListBox lbx;
        private readonly IDragMove owner;

        private Control dragSource;
        private int dragIndex = -1;
        private Rectangle dragBox = Rectangle.Empty;

        private class DragItem
        {
            public Control Source;
            public int Index;
        }

        /// <param name="nameColumns">The name column of the grid and of the list; a drop hands on indexes only.</param>
        public DragLbxDgvManager(DataGridView dgv, ListBox lbx, IDragMove owner, int[] nameColumns)
        {
            this.dgv = dgv;
            this.lbx = lbx;
            this.owner = owner;

            dgv.AllowDrop = true;
            lbx.AllowDrop = true;

            lbx.MouseDown += (s, e) => BeginWatch(lbx, e, lbx.IndexFromPoint(e.Location));
            dgv.MouseDown += (s, e) => BeginWatch(dgv, e, dgv.HitTest(e.X, e.Y).RowIndex);
            lbx.MouseMove += Control_MouseMove;
            dgv.MouseMove += Control_MouseMove;
            lbx.MouseUp += (s, e) => dragBox = Rectangle.Empty;
            dgv.MouseUp += (s, e) => dragBox = Rectangle.Empty;

            lbx.DragOver += Control_DragOver;
            dgv.DragOver += Control_DragOver;
            lbx.DragDrop += Lbx_DragDrop;
            dgv.DragDrop += Dgv_DragDrop;
        }

        private void BeginWatch(Control source, MouseEventArgs e, int index)
        {
            dragBox = Rectangle.Empty;
            if (e.Button != MouseButtons.Left || index < 0)
            {
                return;
            }

            dragSource = source;
            dragIndex = index;
            Size size = SystemInformation.DragSize;
            dragBox = new Rectangle(new Point(e.X - size.Width / 2, e.Y - size.Height / 2), size);
        }

        private void Control_MouseMove(object sender, MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == 0 || dragBox == Rectangle.Empty || dragBox.Contains(e.X, e.Y))
            {
                return;
            }

            dragBox = Rectangle.Empty;
            var data = new DataObject(typeof(DragItem).FullName, new DragItem() { Source = dragSource, Index = dragIndex });
            dragSource.DoDragDrop(data, DragDropEffects.Move);
        }

        private static DragItem ItemOf(DragEventArgs e)
        {
            return e.Data.GetData(typeof(DragItem).FullName) as DragItem;
        }

        private void Control_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = ItemOf(e) != null ? DragDropEffects.Move : DragDropEffects.None;
        }

        private void Dgv_DragDrop(object sender, DragEventArgs e)
        {
            DragItem item = ItemOf(e);
            if (item == null)
            {
                return;
            }

            Point pt = dgv.PointToClient(new Point(e.X, e.Y));
            int dst = dgv.HitTest(pt.X, pt.Y).RowIndex;
            if (item.Source == lbx)
            {
                owner.MoveLbx2Dgv(item.Index, dst);
            }
            else if (item.Index != dst)
            {
                owner.MoveDgv2Dgv(item.Index, dst);
            }
        }

        private void Lbx_DragDrop(object sender, DragEventArgs e)
        {
            DragItem item = ItemOf(e);
            if (item == null)
            {
                return;
            }

            int dst = lbx.IndexFromPoint(lbx.PointToClient(new Point(e.X, e.Y)));
            if (item.Source == dgv)
            {
                owner.MoveDgv2Lbx(item.Index, dst);
            }
            else if (item.Index != dst)
            {
                owner.MoveLbx2Lbx(item.Index, dst);
            }
        }
    }
}
