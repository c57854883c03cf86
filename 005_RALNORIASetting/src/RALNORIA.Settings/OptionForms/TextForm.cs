/*
 * A modal dialog for editing one string: Text2 sets the prompt, Value reads and writes the text
 * box, and Pattern and AcceptEmpty decide when OK may be pressed. The check runs on every text
 * change and once more on load, so the button state reflects the final settings whatever order
 * they were assigned in.
 */
namespace RALNORIA.Settings.OptionForms
{
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    public class TextForm : Form
    {
        private System.ComponentModel.IContainer components;
        private Button btnCancel;
        private Label lblTitle;
        private Button btnOk;
        private TextBox txt;

        public TextForm()
        {
            this.InitializeComponent();
            // A null Pattern means any non-empty text is accepted.
            this.Pattern = null;
        }

        public string Text2
        {
            get
            {
                return this.lblTitle.Text;
            }
            set
            {
                this.lblTitle.Text = value;
            }
        }

        public Regex Pattern { get; set; }

        public bool AcceptEmpty { get; set; }

        public string Value
        {
            get
            {
                return this.txt.Text;
            }
            set
            {
                this.txt.Text = value;
            }
        }

        /// <summary>
        /// Empty text enables OK only with AcceptEmpty; other text needs Pattern to be null or to
        /// match. IsMatch succeeds on a match anywhere in the text unless the pattern is anchored,
        /// so \d+ accepts "a1".
        /// </summary>
        private void txt_TextChanged(object sender, System.EventArgs e)
        {
            bool enabled = true;
            if (string.IsNullOrEmpty(this.txt.Text))
            {
                if (this.AcceptEmpty)
                {
                    enabled = true;
                }
                else
                {
                    enabled = false;
                }
            }
            else
            {
                if (this.Pattern == null)
                {
                    enabled = true;
                }
                else
                {
                    enabled = this.Pattern.IsMatch(this.txt.Text);
                }
            }

            this.btnOk.Enabled = enabled;
        }

        /// <summary>
        /// Assigning an unchanged Value raises no TextChanged (an empty string into an empty box,
        /// say), so without this call OK could stay enabled for empty text that is not allowed.
        /// </summary>
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            this.txt_TextChanged(this, e);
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
            this.txt = new System.Windows.Forms.TextBox();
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
            // txt
            //
            this.txt.Location = new System.Drawing.Point(34, 36);
            this.txt.Name = "txt";
            this.txt.Size = new System.Drawing.Size(206, 20);
            this.txt.TabIndex = 1;
            this.txt.TextChanged += new System.EventHandler(this.txt_TextChanged);
            //
            // TextForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(252, 101);
            this.Controls.Add(this.txt);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TextForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "TextForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
