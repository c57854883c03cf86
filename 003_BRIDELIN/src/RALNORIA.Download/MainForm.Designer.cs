namespace RALNORIA.Download {
    partial class MainForm {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.btnConnect = new System.Windows.Forms.Button();
            this.dgv = new System.Windows.Forms.DataGridView();
            this.btnExport = new System.Windows.Forms.Button();
            this.tc = new System.Windows.Forms.TabControl();
            this.tpRecord = new System.Windows.Forms.TabPage();
            this.tpEvent = new System.Windows.Forms.TabPage();
            this.txtEvent = new System.Windows.Forms.TextBox();
            this.tpMeter = new System.Windows.Forms.TabPage();
            this.txtMeter = new System.Windows.Forms.TextBox();
            this.tpDemand = new System.Windows.Forms.TabPage();
            this.txtDemand = new System.Windows.Forms.TextBox();
            this.tpMinMax = new System.Windows.Forms.TabPage();
            this.txtMinMax = new System.Windows.Forms.TextBox();
            this.tpInfo = new System.Windows.Forms.TabPage();
            this.txtInfo = new System.Windows.Forms.TextBox();
            this.btnAbout = new RALNORIA.UI.AboutButton();
            this.btnLoad = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.lblWait = new System.Windows.Forms.Label();
            this.pbWait = new System.Windows.Forms.ProgressBar();
            this.btnWaitCancel = new System.Windows.Forms.Button();
            this.Column1 = new SMAH1.Forms.DataGridViewComponent.DataGridViewRowNumberColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).BeginInit();
            this.tc.SuspendLayout();
            this.tpRecord.SuspendLayout();
            this.tpEvent.SuspendLayout();
            this.tpMeter.SuspendLayout();
            this.tpDemand.SuspendLayout();
            this.tpMinMax.SuspendLayout();
            this.tpInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnConnect
            // 
            this.btnConnect.Location = new System.Drawing.Point(12, 12);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(100, 40);
            this.btnConnect.TabIndex = 4;
            this.btnConnect.Text = "D&ownload";
            this.btnConnect.UseVisualStyleBackColor = true;
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // dgv
            // 
            this.dgv.AllowUserToAddRows = false;
            this.dgv.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Info;
            this.dgv.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1});
            this.dgv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv.Location = new System.Drawing.Point(3, 3);
            this.dgv.Name = "dgv";
            this.dgv.ReadOnly = true;
            this.dgv.RowHeadersVisible = false;
            this.dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv.Size = new System.Drawing.Size(846, 425);
            this.dgv.TabIndex = 3;
            // 
            // btnExport
            // 
            this.btnExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExport.Location = new System.Drawing.Point(628, 521);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(119, 28);
            this.btnExport.TabIndex = 2;
            this.btnExport.Text = "E&xport";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // tc
            // 
            this.tc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tc.Controls.Add(this.tpRecord);
            this.tc.Controls.Add(this.tpEvent);
            this.tc.Controls.Add(this.tpMeter);
            this.tc.Controls.Add(this.tpDemand);
            this.tc.Controls.Add(this.tpMinMax);
            this.tc.Controls.Add(this.tpInfo);
            this.tc.Location = new System.Drawing.Point(12, 58);
            this.tc.Multiline = true;
            this.tc.Name = "tc";
            this.tc.SelectedIndex = 0;
            this.tc.Size = new System.Drawing.Size(860, 457);
            this.tc.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tc.TabIndex = 4;
            this.tc.SelectedIndexChanged += new System.EventHandler(this.tc_SelectedIndexChanged);
            // 
            // tpRecord
            // 
            this.tpRecord.Controls.Add(this.dgv);
            this.tpRecord.Location = new System.Drawing.Point(4, 22);
            this.tpRecord.Name = "tpRecord";
            this.tpRecord.Padding = new System.Windows.Forms.Padding(3);
            this.tpRecord.Size = new System.Drawing.Size(852, 431);
            this.tpRecord.TabIndex = 0;
            this.tpRecord.Text = "Record";
            this.tpRecord.UseVisualStyleBackColor = true;
            // 
            // tpEvent
            // 
            this.tpEvent.Controls.Add(this.txtEvent);
            this.tpEvent.Location = new System.Drawing.Point(4, 22);
            this.tpEvent.Name = "tpEvent";
            this.tpEvent.Padding = new System.Windows.Forms.Padding(3);
            this.tpEvent.Size = new System.Drawing.Size(852, 431);
            this.tpEvent.TabIndex = 1;
            this.tpEvent.Text = "Event";
            this.tpEvent.UseVisualStyleBackColor = true;
            // 
            // txtEvent
            // 
            this.txtEvent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtEvent.Location = new System.Drawing.Point(3, 3);
            this.txtEvent.Multiline = true;
            this.txtEvent.Name = "txtEvent";
            this.txtEvent.ReadOnly = true;
            this.txtEvent.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtEvent.Size = new System.Drawing.Size(846, 425);
            this.txtEvent.TabIndex = 0;
            // 
            // tpMeter
            // 
            this.tpMeter.Controls.Add(this.txtMeter);
            this.tpMeter.Location = new System.Drawing.Point(4, 22);
            this.tpMeter.Name = "tpMeter";
            this.tpMeter.Padding = new System.Windows.Forms.Padding(3);
            this.tpMeter.Size = new System.Drawing.Size(852, 431);
            this.tpMeter.TabIndex = 2;
            this.tpMeter.Text = "Meter";
            this.tpMeter.UseVisualStyleBackColor = true;
            // 
            // txtMeter
            // 
            this.txtMeter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtMeter.Location = new System.Drawing.Point(3, 3);
            this.txtMeter.Multiline = true;
            this.txtMeter.Name = "txtMeter";
            this.txtMeter.ReadOnly = true;
            this.txtMeter.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtMeter.Size = new System.Drawing.Size(846, 425);
            this.txtMeter.TabIndex = 1;
            // 
            // tpDemand
            // 
            this.tpDemand.Controls.Add(this.txtDemand);
            this.tpDemand.Location = new System.Drawing.Point(4, 22);
            this.tpDemand.Name = "tpDemand";
            this.tpDemand.Padding = new System.Windows.Forms.Padding(3);
            this.tpDemand.Size = new System.Drawing.Size(852, 431);
            this.tpDemand.TabIndex = 3;
            this.tpDemand.Text = "Demand";
            this.tpDemand.UseVisualStyleBackColor = true;
            // 
            // txtDemand
            // 
            this.txtDemand.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtDemand.Location = new System.Drawing.Point(3, 3);
            this.txtDemand.Multiline = true;
            this.txtDemand.Name = "txtDemand";
            this.txtDemand.ReadOnly = true;
            this.txtDemand.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtDemand.Size = new System.Drawing.Size(846, 425);
            this.txtDemand.TabIndex = 1;
            // 
            // tpMinMax
            // 
            this.tpMinMax.Controls.Add(this.txtMinMax);
            this.tpMinMax.Location = new System.Drawing.Point(4, 22);
            this.tpMinMax.Name = "tpMinMax";
            this.tpMinMax.Padding = new System.Windows.Forms.Padding(3);
            this.tpMinMax.Size = new System.Drawing.Size(852, 431);
            this.tpMinMax.TabIndex = 4;
            this.tpMinMax.Text = "Min/Max";
            this.tpMinMax.UseVisualStyleBackColor = true;
            // 
            // txtMinMax
            // 
            this.txtMinMax.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtMinMax.Location = new System.Drawing.Point(3, 3);
            this.txtMinMax.Multiline = true;
            this.txtMinMax.Name = "txtMinMax";
            this.txtMinMax.ReadOnly = true;
            this.txtMinMax.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtMinMax.Size = new System.Drawing.Size(846, 425);
            this.txtMinMax.TabIndex = 1;
            // 
            // tpInfo
            // 
            this.tpInfo.Controls.Add(this.txtInfo);
            this.tpInfo.Location = new System.Drawing.Point(4, 22);
            this.tpInfo.Name = "tpInfo";
            this.tpInfo.Padding = new System.Windows.Forms.Padding(3);
            this.tpInfo.Size = new System.Drawing.Size(852, 431);
            this.tpInfo.TabIndex = 5;
            this.tpInfo.Text = "Information";
            this.tpInfo.UseVisualStyleBackColor = true;
            // 
            // txtInfo
            // 
            this.txtInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtInfo.Location = new System.Drawing.Point(3, 3);
            this.txtInfo.Multiline = true;
            this.txtInfo.Name = "txtInfo";
            this.txtInfo.ReadOnly = true;
            this.txtInfo.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtInfo.Size = new System.Drawing.Size(846, 425);
            this.txtInfo.TabIndex = 2;
            // 
            // btnAbout
            // 
            this.btnAbout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAbout.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnAbout.BackgroundImage")));
            this.btnAbout.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnAbout.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAbout.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.btnAbout.FlatAppearance.BorderSize = 0;
            this.btnAbout.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.btnAbout.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.btnAbout.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAbout.Location = new System.Drawing.Point(832, 12);
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.Size = new System.Drawing.Size(40, 40);
            this.btnAbout.TabIndex = 14;
            this.btnAbout.UseVisualStyleBackColor = true;
            this.btnAbout.Click += new System.EventHandler(this.btnAbout_Click);
            // 
            // btnLoad
            // 
            this.btnLoad.Location = new System.Drawing.Point(118, 12);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Size = new System.Drawing.Size(100, 40);
            this.btnLoad.TabIndex = 15;
            this.btnLoad.Text = "Lo&ad";
            this.btnLoad.UseVisualStyleBackColor = true;
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(753, 521);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(119, 28);
            this.btnSave.TabIndex = 16;
            this.btnSave.Text = "Sa&ve";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // lblWait
            // 
            this.lblWait.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblWait.Location = new System.Drawing.Point(16, 524);
            this.lblWait.Name = "lblWait";
            this.lblWait.Size = new System.Drawing.Size(211, 23);
            this.lblWait.TabIndex = 17;
            this.lblWait.Text = "label1";
            this.lblWait.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pbWait
            // 
            this.pbWait.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pbWait.Location = new System.Drawing.Point(233, 524);
            this.pbWait.Name = "pbWait";
            this.pbWait.Size = new System.Drawing.Size(142, 23);
            this.pbWait.TabIndex = 18;
            // 
            // btnWaitCancel
            // 
            this.btnWaitCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnWaitCancel.Location = new System.Drawing.Point(381, 521);
            this.btnWaitCancel.Name = "btnWaitCancel";
            this.btnWaitCancel.Size = new System.Drawing.Size(75, 28);
            this.btnWaitCancel.TabIndex = 19;
            this.btnWaitCancel.Text = "&Cancel";
            this.btnWaitCancel.UseVisualStyleBackColor = true;
            // 
            // Column1
            // 
            this.Column1.HeaderText = "Row";
            this.Column1.Name = "Column1";
            this.Column1.NumeralSign = default(SMAH1.Character.NumeralSystemSign);
            this.Column1.ReadOnly = true;
            this.Column1.Start = 1;
            this.Column1.Width = 50;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 561);
            this.Controls.Add(this.btnWaitCancel);
            this.Controls.Add(this.pbWait);
            this.Controls.Add(this.lblWait);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnLoad);
            this.Controls.Add(this.btnAbout);
            this.Controls.Add(this.tc);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.btnConnect);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(800, 500);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "RALNORIA Download";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).EndInit();
            this.tc.ResumeLayout(false);
            this.tpRecord.ResumeLayout(false);
            this.tpEvent.ResumeLayout(false);
            this.tpEvent.PerformLayout();
            this.tpMeter.ResumeLayout(false);
            this.tpMeter.PerformLayout();
            this.tpDemand.ResumeLayout(false);
            this.tpDemand.PerformLayout();
            this.tpMinMax.ResumeLayout(false);
            this.tpMinMax.PerformLayout();
            this.tpInfo.ResumeLayout(false);
            this.tpInfo.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button btnConnect;
        private System.Windows.Forms.DataGridView dgv;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.TabControl tc;
        private System.Windows.Forms.TabPage tpRecord;
        private System.Windows.Forms.TabPage tpEvent;
        private System.Windows.Forms.TabPage tpMeter;
        private System.Windows.Forms.TabPage tpDemand;
        private System.Windows.Forms.TabPage tpMinMax;
        private System.Windows.Forms.TabPage tpInfo;
        private System.Windows.Forms.TextBox txtEvent;
        private System.Windows.Forms.TextBox txtMeter;
        private System.Windows.Forms.TextBox txtDemand;
        private System.Windows.Forms.TextBox txtMinMax;
        private System.Windows.Forms.TextBox txtInfo;
        private RALNORIA.UI.AboutButton btnAbout;
        private System.Windows.Forms.Button btnLoad;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Label lblWait;
        private System.Windows.Forms.ProgressBar pbWait;
        private System.Windows.Forms.Button btnWaitCancel;
    }
}
