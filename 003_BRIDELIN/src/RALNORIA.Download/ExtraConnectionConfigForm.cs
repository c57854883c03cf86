/*
 * Provides a small options panel with five check boxes that mirror the DownloadRecord,
 * DownloadEvent, DownloadDemand, DownloadMeter and DownloadMinMax flags in the shared
 * Settings.Instance. It presents itself through IExtraConnectionConfig. The constructor copies the
 * settings into the boxes, each toggle raises FormChanged, and only SaveState writes the boxes
 * back, so toggling alone changes nothing that is stored.
 */
using System;
using System.Windows.Forms;
using RALNORIA.UI;


namespace RALNORIA.Download
{
    public class ExtraConnectionConfigForm : Form, IExtraConnectionConfig
    {
        private System.ComponentModel.IContainer components;       
        private CheckBox chbxRecord;
        private CheckBox chbxDemand;
        private CheckBox chbxMinMax;
        private CheckBox chbxEvent;
        private CheckBox chbxMeter;

        public ExtraConnectionConfigForm()
        {
            this.InitializeComponent();

            RALNORIA.UI.Settings s = RALNORIA.UI.Settings.Instance;
            this.chbxRecord.Checked = s.DownloadRecord;
            this.chbxEvent.Checked = s.DownloadEvent;
            this.chbxDemand.Checked = s.DownloadDemand;
            this.chbxMeter.Checked = s.DownloadMeter;
            this.chbxMinMax.Checked = s.DownloadMinMax;
            // The handlers are attached only after the initial values are set, so loading the
            // settings does not raise FormChanged.
            this.chbxRecord.CheckedChanged += new EventHandler(Chbx_CheckedChanged);
            this.chbxEvent.CheckedChanged += new EventHandler(Chbx_CheckedChanged);
            this.chbxDemand.CheckedChanged += new EventHandler(Chbx_CheckedChanged);
            this.chbxMeter.CheckedChanged += new EventHandler(Chbx_CheckedChanged);
            this.chbxMinMax.CheckedChanged += new EventHandler(Chbx_CheckedChanged);
        }

        void Chbx_CheckedChanged(object sender, EventArgs e)
        {
            this.OnFormChanged();
        }

        #region for IExtraConnectionConfig Members

        public System.Windows.Forms.Form Form
        {
            get { return this; }
        }

        public event EventHandler<EventArgs> FormChanged;

        protected void OnFormChanged()
        {
            // The null check skips raising the event when nobody has subscribed.
            if (this.FormChanged != null)
            {
                this.FormChanged(this, new EventArgs());
            }
        }

        public bool IsValidate()
        {
            // No combination of check boxes is rejected, so validation always passes.
            return true;
        }

        public void SaveState()
        {
            RALNORIA.UI.Settings s = RALNORIA.UI.Settings.Instance;
            s.DownloadRecord = this.chbxRecord.Checked;
            s.DownloadEvent = this.chbxEvent.Checked;
            s.DownloadDemand = this.chbxDemand.Checked;
            s.DownloadMeter = this.chbxMeter.Checked;
            s.DownloadMinMax = this.chbxMinMax.Checked;
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Releases the designer components container when one exists, then lets the base Form
        /// dispose its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.chbxRecord = new System.Windows.Forms.CheckBox();
            this.chbxDemand = new System.Windows.Forms.CheckBox();
            this.chbxMinMax = new System.Windows.Forms.CheckBox();
            this.chbxEvent = new System.Windows.Forms.CheckBox();
            this.chbxMeter = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // chbxRecord
            // 
            this.chbxRecord.AutoSize = true;
            this.chbxRecord.Location = new System.Drawing.Point(5, 12);
            this.chbxRecord.Name = "chbxRecord";
            this.chbxRecord.Size = new System.Drawing.Size(61, 17);
            this.chbxRecord.TabIndex = 0;
            this.chbxRecord.Text = "Record";
            this.chbxRecord.UseVisualStyleBackColor = true;
            // 
            // chbxDemand
            // 
            this.chbxDemand.AutoSize = true;
            this.chbxDemand.Location = new System.Drawing.Point(215, 12);
            this.chbxDemand.Name = "chbxDemand";
            this.chbxDemand.Size = new System.Drawing.Size(66, 17);
            this.chbxDemand.TabIndex = 1;
            this.chbxDemand.Text = "Demand";
            this.chbxDemand.UseVisualStyleBackColor = true;
            // 
            // chbxMinMax
            // 
            this.chbxMinMax.AutoSize = true;
            this.chbxMinMax.Location = new System.Drawing.Point(290, 12);
            this.chbxMinMax.Name = "chbxMinMax";
            this.chbxMinMax.Size = new System.Drawing.Size(68, 17);
            this.chbxMinMax.TabIndex = 2;
            this.chbxMinMax.Text = "Min/Max";
            this.chbxMinMax.UseVisualStyleBackColor = true;
            // 
            // chbxEvent
            // 
            this.chbxEvent.AutoSize = true;
            this.chbxEvent.Location = new System.Drawing.Point(75, 12);
            this.chbxEvent.Name = "chbxEvent";
            this.chbxEvent.Size = new System.Drawing.Size(54, 17);
            this.chbxEvent.TabIndex = 3;
            this.chbxEvent.Text = "Event";
            this.chbxEvent.UseVisualStyleBackColor = true;
            // 
            // chbxMeter
            // 
            this.chbxMeter.AutoSize = true;
            this.chbxMeter.Location = new System.Drawing.Point(145, 12);
            this.chbxMeter.Name = "chbxMeter";
            this.chbxMeter.Size = new System.Drawing.Size(53, 17);
            this.chbxMeter.TabIndex = 4;
            this.chbxMeter.Text = "Meter";
            this.chbxMeter.UseVisualStyleBackColor = true;
            // 
            // ExtraConnectionConfigForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(375, 42);
            this.Controls.Add(this.chbxMeter);
            this.Controls.Add(this.chbxEvent);
            this.Controls.Add(this.chbxMinMax);
            this.Controls.Add(this.chbxDemand);
            this.Controls.Add(this.chbxRecord);
            this.Name = "ExtraConnectionConfigForm";
            this.Text = "ExtraConnectionConfigForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
