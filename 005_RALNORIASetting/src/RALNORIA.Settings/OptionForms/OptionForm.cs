namespace RALNORIA.Settings.OptionForms
{
    using System.Windows.Forms;

    /// <summary>
    /// Dialog for picking one entry from a list. OK and Cancel close it through their DialogResult,
    /// so the caller reads SelectedIndex once ShowDialog returns OK.
    /// </summary>
    public class OptionForm : Form
    {
        private System.ComponentModel.IContainer components;
        private Button btnCancel;
        private Label lblTitle;
        private Button btnOk;
        private ComboBox cbx;
        private Label lblDim;

        public OptionForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// This is the title label above the list; the inherited Text stays the window caption.
        /// </summary>
        public string Text2
        {
            get { return this.lblTitle.Text; }
            set { this.lblTitle.Text = value; }
        }

        public string Dim
        {
            get { return this.lblDim.Text; }
            set { this.lblDim.Text = value; }
        }

        public ComboBox.ObjectCollection Items
        {
            get { return this.cbx.Items; }
        }

        /// <summary>
        /// -1 clears the selection; an index past the items throws.
        /// </summary>
        public int SelectedIndex
        {
            get { return this.cbx.SelectedIndex; }
            set { this.cbx.SelectedIndex = value; }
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
            this.cbx = new System.Windows.Forms.ComboBox();
            this.lblDim = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(160, 62);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 27);
            this.btnCancel.TabIndex = 3;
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
            this.btnOk.Location = new System.Drawing.Point(74, 62);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(80, 27);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            //
            // cbx
            //
            this.cbx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbx.Location = new System.Drawing.Point(34, 36);
            this.cbx.Name = "cbx";
            this.cbx.Size = new System.Drawing.Size(140, 21);
            this.cbx.TabIndex = 1;
            //
            // lblDim
            //
            this.lblDim.Location = new System.Drawing.Point(180, 36);
            this.lblDim.Name = "lblDim";
            this.lblDim.Size = new System.Drawing.Size(60, 21);
            this.lblDim.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // OptionForm
            //
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(252, 101);
            this.Controls.Add(this.lblDim);
            this.Controls.Add(this.cbx);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "OptionForm";
            this.ResumeLayout(false);
        }
    }
}
