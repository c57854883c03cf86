namespace RALNORIA.DnpMap
{
    /// <summary>
    /// 實作本介面的 Form 類別可與 <see cref="DragLbxDgvManager"/> 搭配使用，讓使用者能夠在拖拉 ListBox 與 DataGridView 項目時自動修正位置
    /// </summary>
    public interface IDragMove
    {
        /// <summary>
        /// 從 ListBox 拖曳至 DataGridView
        /// </summary>
        void MoveLbx2Dgv(int srcIndex, int dstIndex);

        /// <summary>
        /// 從 DataGridView 拖曳至 ListBox
        /// </summary>
        void MoveDgv2Lbx(int srcIndex, int dstIndex);

        /// <summary>
        /// 從 ListBox 拖曳至 ListBox
        /// </summary>
        void MoveLbx2Lbx(int srcIndex, int dstIndex);

        /// <summary>
        /// 從 DataGridView 拖曳至 DataGridView
        /// </summary>
        void MoveDgv2Dgv(int srcIndex, int dstIndex);
    }
}
