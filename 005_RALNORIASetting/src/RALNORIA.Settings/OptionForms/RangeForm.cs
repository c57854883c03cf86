namespace RALNORIA.Settings.OptionForms
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Dialog for one number within a range, with an optional Disable box that greys the number
    /// out.
    /// </summary>
    public class RangeForm : Form
    {
        private System.ComponentModel.IContainer components;
        private Button btnCancel;
        private Label lblTitle;
        private Button btnOk;
        private NumericUpDown nud;
        private Label lblDimension;
        private CheckBox chkDisable;

        public RangeForm()
        {
            this.InitializeComponent();
        }

        public string Text2
        {
            get { return this.lblTitle.Text; }
            set { this.lblTitle.Text = value; }
        }

        public int DecimalPlaces
        {
            get { return this.nud.DecimalPlaces; }
            set { this.nud.DecimalPlaces = value; }
        }

        /// <summary>
        /// Set Minimum and Maximum before Value, because the Value setter clamps to whatever range
        /// is current at that moment.
        /// </summary>
        public decimal Minimum
        {
            get { return this.nud.Minimum; }
            set { this.nud.Minimum = value; }
        }

        public decimal Maximum
        {
            get { return this.nud.Maximum; }
            set { this.nud.Maximum = value; }
        }

        public decimal Increment
        {
            get { return this.nud.Increment; }
            set { this.nud.Increment = value; }
        }

        /// <summary>
        /// Reading takes the typed text, so an edit not yet committed still counts. Writing clamps
        /// instead of throwing, e.g. 150 into 0..100 stores 100.
        /// </summary>
        public decimal Value
        {
            get { return this.nud.TypedValue(); }
            set { this.nud.Value = Math.Max(this.nud.Minimum, Math.Min(this.nud.Maximum, value)); }
        }

        public string Dimension
        {
            get { return this.lblDimension.Text; }
            set { this.lblDimension.Text = value; }
        }

        /// <summary>
        /// This only shows or hides the box; IsDisable still reports Checked while it is hidden.
        /// </summary>
        public bool HasDisable
        {
            get { return this.chkDisable.Visible; }
            set { this.chkDisable.Visible = value; }
        }

        public bool IsDisable
        {
            get { return this.chkDisable.Checked; }
            set { this.chkDisable.Checked = value; }
        }

        /// <summary>
        /// This also runs when IsDisable is set in code, so the number's enabled state always
        /// follows the box.
        /// </summary>
        private void chkDisable_CheckedChanged(object sender, EventArgs e)
        {
            this.nud.Enabled = !this.chkDisable.Checked;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblTitle = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.nud = new System.Windows.Forms.NumericUpDown();
            this.lblDimension = new System.Windows.Forms.Label();
            this.chkDisable = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.nud)).BeginInit();
            this.SuspendLayout();
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(160, 88);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 27);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            //
            // lblTitle
            //
            this.lblTitle.Location = new System.Drawing.Point(12, 9);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(228, 23);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "label1";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // btnOk
            //
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(74, 88);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(80, 27);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            //
            // nud
            //
            this.nud.Location = new System.Drawing.Point(34, 36);
            this.nud.Name = "nud";
            this.nud.Size = new System.Drawing.Size(140, 20);
            this.nud.TabIndex = 1;
            //
            // lblDimension
            //
            this.lblDimension.Location = new System.Drawing.Point(180, 36);
            this.lblDimension.Name = "lblDimension";
            this.lblDimension.Size = new System.Drawing.Size(60, 20);
            this.lblDimension.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // chkDisable
            //
            this.chkDisable.Location = new System.Drawing.Point(34, 60);
            this.chkDisable.Name = "chkDisable";
            this.chkDisable.Size = new System.Drawing.Size(140, 22);
            this.chkDisable.TabIndex = 2;
            this.chkDisable.Text = "Disable";
            this.chkDisable.CheckedChanged += new System.EventHandler(this.chkDisable_CheckedChanged);
            //
            // RangeForm
            //
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(252, 127);
            this.Controls.Add(this.chkDisable);
            this.Controls.Add(this.lblDimension);
            this.Controls.Add(this.nud);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RangeForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "RangeForm";
            ((System.ComponentModel.ISupportInitialize)(this.nud)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
