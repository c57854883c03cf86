using System;
using System.Windows.Forms;

using RALNORIA.Base.Modbus.Config;

namespace RALNORIA.Settings.Forms
{
    /// <summary>
    /// The date-time strip: shows the device's date and time and sets it (only while connected).
    /// </summary>
    public class DateTimeForm : Form
    {
        /// <summary>
        /// Used with the invariant culture, so '/' and ':' stay literal on every locale.
        /// </summary>
        private const string FORMAT = "yyyy/MM/dd HH:mm:ss";

        private Label lblTitle;
        private Label lblDevice;
        private DateTimePicker dtpValue;
        private Button btnSet;

        public class SetDateTimeEventArgs : EventArgs
        {
            public System.DateTime DT { get; set; }
        }

        public event EventHandler<SetDateTimeEventArgs> SetDateTime;

        public DateTimeForm()
        {
            this.InitializeComponent();
            // Set after InitializeComponent, because the picker does not exist before that.
            this.dtpValue.Value = System.DateTime.Now;
        }

        public Form Form => this;

        public void UpdateConnectionState(bool connected)
        {
            // The button starts disabled and follows the connection state from here on.
            this.btnSet.Enabled = connected;
        }

        public bool UpdateFormFromConfig(Config config)
        {
            if (config.DateTime == null)
            {
                return false;
            }

            System.DateTime value = config.DateTime.Value;
            // The device label changes only when a config is read back, not when the picker
            // changes.
            this.lblDevice.Text = value.ToString(FORMAT, System.Globalization.CultureInfo.InvariantCulture);
            this.dtpValue.Value = value;

            return true;
        }

        private void btnSet_Click(object sender, EventArgs e)
        {
            // Sends the picker's value to the listeners, and does nothing if none are attached.
            this.SetDateTime?.Invoke(this, new SetDateTimeEventArgs() { DT = this.dtpValue.Value });
        }

        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblDevice = new System.Windows.Forms.Label();
            this.dtpValue = new System.Windows.Forms.DateTimePicker();
            this.btnSet = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Location = new System.Drawing.Point(3, 10);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(120, 20);
            this.lblTitle.Text = "Device Date Time:";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDevice
            // 
            this.lblDevice.Location = new System.Drawing.Point(129, 10);
            this.lblDevice.Name = "lblDevice";
            this.lblDevice.Size = new System.Drawing.Size(150, 20);
            this.lblDevice.Text = "-";
            this.lblDevice.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtpValue
            // 
            this.dtpValue.CustomFormat = FORMAT;
            this.dtpValue.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpValue.Location = new System.Drawing.Point(400, 10);
            this.dtpValue.Name = "dtpValue";
            this.dtpValue.Size = new System.Drawing.Size(180, 20);
            this.dtpValue.TabIndex = 0;
            // 
            // btnSet
            // 
            this.btnSet.Enabled = false;
            this.btnSet.Location = new System.Drawing.Point(590, 8);
            this.btnSet.Name = "btnSet";
            this.btnSet.Size = new System.Drawing.Size(120, 25);
            this.btnSet.TabIndex = 1;
            this.btnSet.Text = "Set Date Time";
            this.btnSet.UseVisualStyleBackColor = true;
            this.btnSet.Click += new System.EventHandler(this.btnSet_Click);
            // 
            // DateTimeForm
            // 
            this.ClientSize = new System.Drawing.Size(759, 41);
            this.Controls.Add(this.btnSet);
            this.Controls.Add(this.dtpValue);
            this.Controls.Add(this.lblDevice);
            this.Controls.Add(this.lblTitle);
            this.Name = "DateTimeForm";
            this.Text = "Date Time";
            this.ResumeLayout(false);
        }
    }
}
