namespace RALNORIA.DnpMap.SubForm
{
    partial class BCForm
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.btnLbx2Dgv = new System.Windows.Forms.Button();
            this.btnDgv2Lbx = new System.Windows.Forms.Button();
            this.lbx = new System.Windows.Forms.ListBox();
            this.dgv = new System.Windows.Forms.DataGridView();
            this.btnDgv2LbxAll = new System.Windows.Forms.Button();
            this.btnLbx2DgvAll = new System.Windows.Forms.Button();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).BeginInit();
            this.SuspendLayout();
            // 
            // btnLbx2Dgv
            // 
            this.btnLbx2Dgv.Location = new System.Drawing.Point(297, 223);
            this.btnLbx2Dgv.Name = "btnLbx2Dgv";
            this.btnLbx2Dgv.Size = new System.Drawing.Size(50, 40);
            this.btnLbx2Dgv.TabIndex = 6;
            this.btnLbx2Dgv.Text = ">";
            this.btnLbx2Dgv.UseVisualStyleBackColor = true;
            this.btnLbx2Dgv.Click += new System.EventHandler(this.btnLbx2Dgv_Click);
            // 
            // btnDgv2Lbx
            // 
            this.btnDgv2Lbx.Location = new System.Drawing.Point(297, 163);
            this.btnDgv2Lbx.Name = "btnDgv2Lbx";
            this.btnDgv2Lbx.Size = new System.Drawing.Size(50, 40);
            this.btnDgv2Lbx.TabIndex = 5;
            this.btnDgv2Lbx.Text = "<";
            this.btnDgv2Lbx.UseVisualStyleBackColor = true;
            this.btnDgv2Lbx.Click += new System.EventHandler(this.btnDgv2Lbx_Click);
            // 
            // lbx
            // 
            this.lbx.AllowDrop = true;
            this.lbx.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lbx.FormattingEnabled = true;
            this.lbx.Location = new System.Drawing.Point(11, 15);
            this.lbx.Name = "lbx";
            this.lbx.Size = new System.Drawing.Size(280, 420);
            this.lbx.TabIndex = 4;
            this.lbx.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lbx_MouseDoubleClick);
            // 
            // dgv
            // 
            this.dgv.AllowUserToAddRows = false;
            this.dgv.AllowUserToDeleteRows = false;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Info;
            this.dgv.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle2;
            this.dgv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3,
            this.Column5});
            this.dgv.Location = new System.Drawing.Point(353, 15);
            this.dgv.MultiSelect = false;
            this.dgv.Name = "dgv";
            this.dgv.RowHeadersVisible = false;
            this.dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv.Size = new System.Drawing.Size(671, 420);
            this.dgv.TabIndex = 7;
            // 
            // btnDgv2LbxAll
            // 
            this.btnDgv2LbxAll.Location = new System.Drawing.Point(297, 103);
            this.btnDgv2LbxAll.Name = "btnDgv2LbxAll";
            this.btnDgv2LbxAll.Size = new System.Drawing.Size(50, 40);
            this.btnDgv2LbxAll.TabIndex = 9;
            this.btnDgv2LbxAll.Text = "<<";
            this.btnDgv2LbxAll.UseVisualStyleBackColor = true;
            this.btnDgv2LbxAll.Click += new System.EventHandler(this.btnDgv2LbxAll_Click);
            // 
            // btnLbx2DgvAll
            // 
            this.btnLbx2DgvAll.Location = new System.Drawing.Point(297, 283);
            this.btnLbx2DgvAll.Name = "btnLbx2DgvAll";
            this.btnLbx2DgvAll.Size = new System.Drawing.Size(50, 40);
            this.btnLbx2DgvAll.TabIndex = 10;
            this.btnLbx2DgvAll.Text = ">>";
            this.btnLbx2DgvAll.UseVisualStyleBackColor = true;
            this.btnLbx2DgvAll.Click += new System.EventHandler(this.btnLbx2DgvAll_Click);
            // 
            // Column1
            // 
            this.Column1.DataPropertyName = "Index";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column1.DefaultCellStyle = dataGridViewCellStyle4;
            this.Column1.HeaderText = "Index";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Width = 50;
            // 
            // Column2
            // 
            this.Column2.DataPropertyName = "Name";
            this.Column2.HeaderText = "Name";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.Width = 200;
            // 
            // Column3
            // 
            this.Column3.DataPropertyName = "Class0";
            this.Column3.HeaderText = "Class 0";
            this.Column3.Name = "Column3";
            this.Column3.Width = 65;
            // 
            // Column5
            // 
            this.Column5.DataPropertyName = "COS";
            this.Column5.HeaderText = "COS";
            this.Column5.Name = "Column5";
            this.Column5.Width = 45;
            // 
            // BCForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1036, 450);
            this.Controls.Add(this.btnLbx2DgvAll);
            this.Controls.Add(this.btnDgv2LbxAll);
            this.Controls.Add(this.dgv);
            this.Controls.Add(this.btnLbx2Dgv);
            this.Controls.Add(this.btnDgv2Lbx);
            this.Controls.Add(this.lbx);
            this.Name = "BCForm";
            this.Text = "BCForm";
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnLbx2Dgv;
        private System.Windows.Forms.Button btnDgv2Lbx;
        private System.Windows.Forms.ListBox lbx;
        private System.Windows.Forms.DataGridView dgv;
        private System.Windows.Forms.Button btnDgv2LbxAll;
        private System.Windows.Forms.Button btnLbx2DgvAll;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column3;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column5;
    }
}
