namespace RALNORIA.DnpMap.SubForm
{
    partial class AIForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.btnLbx2Dgv = new System.Windows.Forms.Button();
            this.btnDgv2Lbx = new System.Windows.Forms.Button();
            this.lbx = new System.Windows.Forms.ListBox();
            this.dgv = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new DataGridViewRadioButtonElements.DataGridViewRadioButtonColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Column6 = new DataGridViewRadioButtonElements.DataGridViewRadioButtonColumn();
            this.Column7 = new SMAH1.Forms.DataGridViewComponent.DataGridViewNumTextBoxColumn();
            this.btnDgv2LbxAll = new System.Windows.Forms.Button();
            this.btnLbx2DgvAll = new System.Windows.Forms.Button();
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
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Info;
            this.dgv.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column4,
            this.Column5,
            this.Column6,
            this.Column7});
            this.dgv.Location = new System.Drawing.Point(353, 15);
            this.dgv.MultiSelect = false;
            this.dgv.Name = "dgv";
            this.dgv.RowHeadersVisible = false;
            this.dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv.Size = new System.Drawing.Size(671, 420);
            this.dgv.TabIndex = 7;
            // 
            // Column1
            // 
            this.Column1.DataPropertyName = "Index";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column1.DefaultCellStyle = dataGridViewCellStyle2;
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
            // Column4
            // 
            this.Column4.DataPropertyName = "Classes";
            this.Column4.DisplayMember = "Name";
            this.Column4.HeaderText = "Classes";
            this.Column4.Name = "Column4";
            this.Column4.ValueMember = "Value";
            this.Column4.Width = 90;
            // 
            // Column5
            // 
            this.Column5.DataPropertyName = "COS";
            this.Column5.HeaderText = "COS";
            this.Column5.Name = "Column5";
            this.Column5.Width = 45;
            // 
            // Column6
            // 
            this.Column6.DataPropertyName = "Scale";
            this.Column6.DisplayMember = "Name";
            this.Column6.HeaderText = "Scale";
            this.Column6.Name = "Column6";
            this.Column6.ValueMember = "Value";
            this.Column6.Width = 65;
            // 
            // Column7
            // 
            this.Column7.DataPropertyName = "Deadband";
            this.Column7.DecimalPlaces = 2;
            this.Column7.HeaderText = "Deadband";
            this.Column7.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.Column7.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.Column7.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.Column7.Name = "Column7";
            this.Column7.Width = 75;
            // 
            // btnDgv2LbxAll
            // 
            this.btnDgv2LbxAll.Location = new System.Drawing.Point(297, 103);
            this.btnDgv2LbxAll.Name = "btnDgv2LbxAll";
            this.btnDgv2LbxAll.Size = new System.Drawing.Size(50, 40);
            this.btnDgv2LbxAll.TabIndex = 8;
            this.btnDgv2LbxAll.Text = "<<";
            this.btnDgv2LbxAll.UseVisualStyleBackColor = true;
            this.btnDgv2LbxAll.Click += new System.EventHandler(this.btnDgv2LbxAll_Click);
            // 
            // btnLbx2DgvAll
            // 
            this.btnLbx2DgvAll.Location = new System.Drawing.Point(297, 283);
            this.btnLbx2DgvAll.Name = "btnLbx2DgvAll";
            this.btnLbx2DgvAll.Size = new System.Drawing.Size(50, 40);
            this.btnLbx2DgvAll.TabIndex = 9;
            this.btnLbx2DgvAll.Text = ">>";
            this.btnLbx2DgvAll.UseVisualStyleBackColor = true;
            this.btnLbx2DgvAll.Click += new System.EventHandler(this.btnLbx2DgvAll_Click);
            // 
            // AIForm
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
            this.Name = "AIForm";
            this.Text = "AIForm";
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnLbx2Dgv;
        private System.Windows.Forms.Button btnDgv2Lbx;
        private System.Windows.Forms.ListBox lbx;
        private System.Windows.Forms.DataGridView dgv;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private DataGridViewRadioButtonElements.DataGridViewRadioButtonColumn Column4;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column5;
        private DataGridViewRadioButtonElements.DataGridViewRadioButtonColumn Column6;
        private SMAH1.Forms.DataGridViewComponent.DataGridViewNumTextBoxColumn Column7;
        private System.Windows.Forms.Button btnDgv2LbxAll;
        private System.Windows.Forms.Button btnLbx2DgvAll;
    }
}
