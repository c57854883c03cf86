namespace RALNORIA.Settings.OptionForms
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Dialog for an hour and minute, with an optional Disable checkbox.
    /// </summary>
    public class HourMinuteForm : Form
    {
        private System.ComponentModel.IContainer components;
        private Button btnCancel;
        private Label lblTitle;
        private Button btnOk;
        private NumericUpDown nudHour;
        private Label lblColon;
        private NumericUpDown nudMinute;
        private CheckBox chkDisable;

        public HourMinuteForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Sets the label inside the dialog; Text stays the window caption.
        /// </summary>
        public string Text2
        {
            get { return this.lblTitle.Text; }
            set { this.lblTitle.Text = value; }
        }

        /// <summary>
        /// Hiding the checkbox does not clear IsDisable.
        /// </summary>
        public bool HasDisable
        {
            get { return this.chkDisable.Visible; }
            set { this.chkDisable.Visible = value; }
        }

        public byte HourValue
        {
            get { return (byte)this.nudHour.TypedValue(); }
            // NumericUpDown throws for a Value above Maximum, so the value is clamped: 30 becomes
            // 23 here, and 75 becomes 59 for minutes. A byte cannot fall below the minimum of 0.
            set { this.nudHour.Value = Math.Min(value, this.nudHour.Maximum); }
        }

        public byte MinuteValue
        {
            get { return (byte)this.nudMinute.TypedValue(); }
            set { this.nudMinute.Value = Math.Min(value, this.nudMinute.Maximum); }
        }

        public bool IsDisable
        {
            get { return this.chkDisable.Checked; }
            set { this.chkDisable.Checked = value; }
        }

        /// <summary>
        /// The spinners keep their values while disabled. This also runs when IsDisable is changed
        /// in code.
        /// </summary>
        private void chkDisable_CheckedChanged(object sender, EventArgs e)
        {
            this.nudHour.Enabled = !this.chkDisable.Checked;
            this.nudMinute.Enabled = !this.chkDisable.Checked;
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
            this.nudHour = new System.Windows.Forms.NumericUpDown();
            this.lblColon = new System.Windows.Forms.Label();
            this.nudMinute = new System.Windows.Forms.NumericUpDown();
            this.chkDisable = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.nudHour)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMinute)).BeginInit();
            this.SuspendLayout();
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(160, 88);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 27);
            this.btnCancel.TabIndex = 5;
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
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            //
            // nudHour
            //
            this.nudHour.Location = new System.Drawing.Point(34, 36);
            this.nudHour.Maximum = new decimal(new int[] { 23, 0, 0, 0 });
            this.nudHour.Name = "nudHour";
            this.nudHour.Size = new System.Drawing.Size(60, 20);
            this.nudHour.TabIndex = 1;
            //
            // lblColon
            //
            this.lblColon.Location = new System.Drawing.Point(96, 36);
            this.lblColon.Name = "lblColon";
            this.lblColon.Size = new System.Drawing.Size(10, 20);
            this.lblColon.Text = ":";
            this.lblColon.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // nudMinute
            //
            this.nudMinute.Location = new System.Drawing.Point(108, 36);
            this.nudMinute.Maximum = new decimal(new int[] { 59, 0, 0, 0 });
            this.nudMinute.Name = "nudMinute";
            this.nudMinute.Size = new System.Drawing.Size(60, 20);
            this.nudMinute.TabIndex = 2;
            //
            // chkDisable
            //
            this.chkDisable.Location = new System.Drawing.Point(34, 60);
            this.chkDisable.Name = "chkDisable";
            this.chkDisable.Size = new System.Drawing.Size(140, 22);
            this.chkDisable.TabIndex = 3;
            this.chkDisable.Text = "Disable";
            this.chkDisable.CheckedChanged += new System.EventHandler(this.chkDisable_CheckedChanged);
            //
            // HourMinuteForm
            //
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(252, 127);
            this.Controls.Add(this.chkDisable);
            this.Controls.Add(this.nudMinute);
            this.Controls.Add(this.lblColon);
            this.Controls.Add(this.nudHour);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HourMinuteForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "HourMinuteForm";
            ((System.ComponentModel.ISupportInitialize)(this.nudHour)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMinute)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
