/*
 * Runs a modal dialog where the user picks a serial or TCP link, fills in its settings and accepts
 * them into a ConnectionInfo. The constructor stores the incoming ConnectionInfo and flags. Load
 * then sizes the form around an optional extra settings form, fills the port list and copies any
 * stored values into the controls. Each edit to the IP, serial port, password, transport choice or
 * extra form reruns UpdateView, which enables the active transport's fields and decides whether
 * Connect is allowed. Connect writes the control values back into Connection and closes with OK;
 * Cancel closes with Cancel.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;
using RALNORIA.Base;
using RALNORIA.Base.ModbusConnection;

namespace RALNORIA.UI
{
    public class ConnectionForm : Form
    {
        /// <summary>
        /// Optional extension. When set, its Form is embedded in pnlExtra, its IsValidate result
        /// also gates Connect, and SaveState runs before values are accepted.
        /// </summary>
        IExtraConnectionConfig extra = null;

        /// <summary>
        /// May be null on entry, in which case btnConnect_Click creates one. When a ConnectionInfo
        /// is given, that same object is overwritten in place on Connect, so the caller's reference
        /// sees the new values.
        /// </summary>
        public ConnectionInfo Connection { get; private set; }

        private bool _supportChangeBaudRate = true;
        /// <summary>
        /// When true, the password row is shown and Connect also requires a non-empty password made
        /// only of digits.
        /// </summary>
        public bool ShowPassword { get; private set; }
        /// <summary>
        /// Forces TCP mode and disables the Serial radio button in Load, even if the stored
        /// connection is serial.
        /// </summary>
        public bool OnlyTcpSupport { get; private set; }

        /// <summary>
        /// The setter applies at once to the baud combo. UpdateView reapplies it each time serial
        /// mode is shown, because TCP mode disables the combo regardless of this flag.
        /// </summary>
        public bool SupportChangeBaudRate
        {
            get { return _supportChangeBaudRate; }
            set
            {
                _supportChangeBaudRate = value;
                cbxBaudRate.Enabled = value;
            }
        }
        private bool _supportChangeParity = true;
        /// <summary>
        /// Same pattern as SupportChangeBaudRate, applied to the parity combo.
        /// </summary>
        public bool SupportChangeParity
        {
            get { return _supportChangeParity; }
            set
            {
                _supportChangeParity = value;
                cbxParity.Enabled = value;
            }
        }

        System.ComponentModel.IContainer components;

        Label lblTimeOut;
        NumericUpDown numTimeout;
        GroupBox gbxConnection;
        Label lblTcpPort;
        NumericUpDown numTcpPort;
        Label lblIp;
        TextBox txtIp;
        ComboBox cbxSerialPort;
        Button btnRefresh;
        RadioButton rbtnTCP;
        RadioButton rbtnSerial;
        Button btnConnect;
        Label lblPass;
        TextBox txtPass;
        Label lblSerialPort;
        Label lblParity;
        ComboBox cbxParity;
        Label lblBaudRate;
        ComboBox cbxBaudRate;
        Label lblNetNumber;
        NumericUpDown numNetNumber;
        Button btnCancel;
        Panel pnlExtra;

        public ConnectionForm(ConnectionInfo info, bool showPassword, bool onlyTcp, IExtraConnectionConfig extra = null)
        {
            InitializeComponent();
            txtPass.Text = "";
            Connection = info;
            ShowPassword = showPassword;
            OnlyTcpSupport = onlyTcp;
            this.extra = extra;
        }

        private void ConnectionForm_Load(object sender, EventArgs e)
        {
            if (extra == null)
            {
                // Without an extra form the panel is hidden and the dialog shrinks by the panel's
                // height; a 16-pixel panel makes the form 16 pixels shorter.
                var oldH = pnlExtra.Height;
                var newSize = new System.Drawing.Size(this.Size.Width, this.Height - oldH);
                pnlExtra.Visible = false;
                this.Size = newSize;
            }
            else
            {
                var form = extra.Form;
                // Subscribing here keeps Connect's enabled state in step with edits made inside
                // the extra form.
                extra.FormChanged += Extra_FormChanged;
                form.Dock = DockStyle.Fill;
                form.FormBorderStyle = FormBorderStyle.None;
                // TopLevel must be false before a Form can be parented inside another control.
                form.TopLevel = false;
                var oldH = pnlExtra.Height;
                // The panel's height is swapped for the child's: with a 16-pixel panel and a
                // 100-pixel child, the dialog grows by 84 pixels.
                var newSize = new System.Drawing.Size(this.Size.Width, this.Height - oldH + form.Height);

                // Width gets 10% slack in integer math: a 380-pixel panel admits children up to
                // 418 pixels wide, and anything wider makes Load throw.
                if (form.Width > pnlExtra.Width * 110 / 100)
                {
                    throw new Exception("Child form is bigger than connection form!");
                }

                this.Size = newSize;
                pnlExtra.Controls.Add(form);
                form.Parent = pnlExtra;
                form.Show();
            }

            // Checking Serial here fires CheckedChanged and UpdateView before any ports are
            // listed; the lines below set the final choice.
            rbtnSerial.Checked = true;

            FillComboPorts();

            // Index 3 is "9600" and index 0 is "None", the same defaults that ConnectionInfo's
            // constructor uses.
            cbxBaudRate.SelectedIndex = 3;
            cbxParity.SelectedIndex = 0;

            lblPass.Visible = ShowPassword;
            txtPass.Visible = ShowPassword;

            if (Connection != null)
            {
                // OnlyTcpSupport overrides a stored serial choice.
                bool isTcp = OnlyTcpSupport || Connection.IsTcp;
                txtPass.Text = Connection.Password;
                (isTcp ? rbtnTCP : rbtnSerial).Checked = true;
                txtIp.Text = Connection.NetIp;

                // NumericUpDown throws on out-of-range values, so Load throws if the stored
                // timeout is outside 2–120, the port outside 0–65535 or the net number outside
                // 1–99.
                numTimeout.Value = Connection.NetTimeout;
                numTcpPort.Value = Connection.NetPort;

                // Stored strings not present in a list fall back to that list's first item.
                SelectInCombo(cbxSerialPort, Connection.SerialPort);
                SelectInCombo(cbxParity, Connection.Parity);
                SelectInCombo(cbxBaudRate, Connection.BaudRate);
                
                numNetNumber.Value = Connection.NetNumber;
            }
            else
            {
                (OnlyTcpSupport ? rbtnTCP : rbtnSerial).Checked = true;
            }
            rbtnSerial.Enabled = !OnlyTcpSupport;
        }

        /// <summary>
        /// Selects the item whose text exactly equals str. A null, empty or unmatched value selects
        /// index 0 instead; for example, a stored baud rate of "115200" shows "1200". An empty list
        /// is left untouched.
        /// </summary>
        private void SelectInCombo(ComboBox cbx, string str)
        {
            int indx = -1;
            if (!string.IsNullOrEmpty(str))
            {
                for (int i = 0; i < cbx.Items.Count; i++)
                {
                    if (string.Compare(cbx.Items[i].ToString(), str) == 0)
                    {
                        indx = i;
                        break;
                    }
                }
            }

            if (cbx.Items.Count > 0)
                cbx.SelectedIndex = indx == -1 ? 0 : indx;
        }

        /// <summary>
        /// Relists the OS serial port names and selects the first one, or disables the combo when
        /// there are none. Any earlier selection is lost.
        /// </summary>
        private void FillComboPorts()
        {
            cbxSerialPort.Items.Clear();
            foreach (string nPort in SerialPort.GetPortNames())
                cbxSerialPort.Items.Add(nPort);

            if (cbxSerialPort.Items.Count > 0)
                cbxSerialPort.SelectedIndex = 0;
            cbxSerialPort.Enabled = cbxSerialPort.Items.Count > 0;
        }

        /// <summary>
        /// Recomputes enabled states for the active transport and decides whether Connect may be
        /// pressed. Serial needs at least one port; TCP needs text that
        /// UtilityExtensions.IsValidateIP accepts. An extra form must also report IsValidate, and
        /// with ShowPassword the password must be non-empty digits.
        /// </summary>
        private void UpdateView()
        {
            bool validate = false;

            if (rbtnSerial.Checked)
            {
                cbxSerialPort.Enabled = cbxSerialPort.Items.Count > 0;
                btnRefresh.Enabled = true;
                numNetNumber.Enabled = true;
                cbxBaudRate.Enabled = SupportChangeBaudRate;
                cbxParity.Enabled = SupportChangeParity;

                lblSerialPort.Enabled = true;
                lblNetNumber.Enabled = true;
                lblBaudRate.Enabled = true;
                lblParity.Enabled = true;

                lblIp.Enabled = false;
                lblTcpPort.Enabled = false;
                txtIp.Enabled = false;
                numTcpPort.Enabled = false;

                lblTimeOut.Enabled = false;
                numTimeout.Enabled = false;

                // If the selected port has vanished from the OS list, the list is rebuilt and the
                // whole method reruns so the states reflect the new list.
                if (cbxSerialPort.Enabled)
                {
                    string currCom = cbxSerialPort.Text;
                    bool found = false;
                    foreach (string item in SerialPort.GetPortNames())
                    {
                        if (item.Equals(currCom))
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        FillComboPorts();
                        UpdateView();
                        return;
                    }
                }

                validate = cbxSerialPort.Items.Count > 0;
            }

            if (rbtnTCP.Checked)
            {
                cbxSerialPort.Enabled = false;
                btnRefresh.Enabled = false;

                numNetNumber.Enabled = false;
                cbxBaudRate.Enabled = false;
                cbxParity.Enabled = false;

                lblSerialPort.Enabled = false;
                lblNetNumber.Enabled = false;
                lblBaudRate.Enabled = false;
                lblParity.Enabled = false;

                lblIp.Enabled = true;
                lblTcpPort.Enabled = true;
                txtIp.Enabled = true;
                numTcpPort.Enabled = true;

                lblTimeOut.Enabled = true;
                numTimeout.Enabled = true;

                validate = !string.IsNullOrEmpty(txtIp.Text) && UtilityExtensions.IsValidateIP(txtIp.Text);
            }

            if (extra != null)
            {
                // Using &= keeps a transport failure even when the extra form is valid.
                validate &= extra.IsValidate();
            }

            if (ShowPassword)
            {
                // Trimming digits from both ends leaves nothing only when every character is a
                // digit: "1234" passes, while "12a4" leaves "a" and fails.
                bool validatePass = !string.IsNullOrEmpty(txtPass.Text) && txtPass.Text.Trim("0123456789".ToCharArray()).Length == 0;
                btnConnect.Enabled = validate && validatePass;
            }
            else
                btnConnect.Enabled = validate;
        }

        private void txtPass_TextChanged(object sender, EventArgs e)
        {
            UpdateView();
        }

        private void txtPass_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits and backspace (char 8) reach the box; any other key is swallowed and
            // beeps. Pasted text is not filtered here, but UpdateView's digit check still applies
            // to it.
            e.Handled = !char.IsDigit(e.KeyChar);

            if (e.Handled && e.KeyChar == 8) //Back
                e.Handled = false;

            if (e.Handled)
                System.Media.SystemSounds.Beep.Play();
        }

        private void cbxPort_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateView();
        }

        private void rbtn_CheckedChanged(object sender, EventArgs e)
        {
            UpdateView();
        }

        private void txtIp_TextChanged(object sender, EventArgs e)
        {
            UpdateView();
        }

        private void Extra_FormChanged(object sender, EventArgs e)
        {
            UpdateView();
        }

        /// <summary>
        /// Rescans the ports and keeps the previous selection if that port still exists; otherwise
        /// FillComboPorts leaves index 0 selected. The drop-down then opens so the user sees the
        /// new list.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            var prevVal = string.Empty;
            if (cbxSerialPort.SelectedIndex >= 0)
                prevVal = cbxSerialPort.Text;
            FillComboPorts();

            if (!string.IsNullOrEmpty(prevVal))
            {
                int indx = 0;
                foreach (var port in cbxSerialPort.Items)
                {
                    if (port.Equals(prevVal))
                    {
                        cbxSerialPort.SelectedIndex = indx;
                        break;
                    }
                    indx++;
                }
            }

            if (cbxSerialPort.Enabled)
                cbxSerialPort.DroppedDown = true;
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            // Does nothing unless UpdateView has enabled the button.
            if (btnConnect.Enabled)
            {
                if (extra != null)
                {
                    extra.SaveState();
                }

                // Values for both transports are captured whichever one is chosen, so the inactive
                // transport's settings are kept too.
                ConnectionInfo tmp = new ConnectionInfo
                {
                    IsTcp = rbtnTCP.Checked,
                    SerialPort = cbxSerialPort.Text,
                    Parity = cbxParity.Text,
                    BaudRate = cbxBaudRate.Text,
                    NetNumber = (byte)numNetNumber.Value,
                    NetIp = txtIp.Text,
                    NetPort = (ushort)numTcpPort.Value,
                    NetTimeout = (ushort)numTimeout.Value
                };
                // Without ShowPassword, tmp.Password stays null and CopyFrom writes that null over
                // any stored password.
                if (ShowPassword)
                    tmp.Password = txtPass.Text;

                if (Connection == null)
                {
                    Connection = new ConnectionInfo();
                }

                // Copying into the existing object rather than replacing it keeps the caller's
                // reference current.
                Connection.CopyFrom(tmp);

                DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Releases the designer components container; base Form disposal takes care of the child
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the controls and wires their events. Only txtIp, the serial port
        /// combo, both radio buttons and the password box trigger UpdateView, so baud rate and
        /// parity changes do not revalidate. pnlExtra's design height of 16 is the amount Load
        /// removes or replaces.
        /// </summary>
        private void InitializeComponent()
        {
            lblTimeOut = new System.Windows.Forms.Label();
            numTimeout = new System.Windows.Forms.NumericUpDown();
            gbxConnection = new System.Windows.Forms.GroupBox();
            lblNetNumber = new System.Windows.Forms.Label();
            numNetNumber = new System.Windows.Forms.NumericUpDown();
            lblBaudRate = new System.Windows.Forms.Label();
            cbxBaudRate = new System.Windows.Forms.ComboBox();
            lblParity = new System.Windows.Forms.Label();
            cbxParity = new System.Windows.Forms.ComboBox();
            lblSerialPort = new System.Windows.Forms.Label();
            lblTcpPort = new System.Windows.Forms.Label();
            numTcpPort = new System.Windows.Forms.NumericUpDown();
            lblIp = new System.Windows.Forms.Label();
            txtIp = new System.Windows.Forms.TextBox();
            cbxSerialPort = new System.Windows.Forms.ComboBox();
            btnRefresh = new System.Windows.Forms.Button();
            rbtnTCP = new System.Windows.Forms.RadioButton();
            rbtnSerial = new System.Windows.Forms.RadioButton();
            btnConnect = new System.Windows.Forms.Button();
            lblPass = new System.Windows.Forms.Label();
            txtPass = new System.Windows.Forms.TextBox();
            btnCancel = new System.Windows.Forms.Button();
            pnlExtra = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(numTimeout)).BeginInit();
            gbxConnection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(numNetNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(numTcpPort)).BeginInit();
            SuspendLayout();
            // 
            // lblTimeOut
            // 
            lblTimeOut.AutoSize = true;
            lblTimeOut.Location = new System.Drawing.Point(219, 92);
            lblTimeOut.Name = "lblTimeOut";
            lblTimeOut.Size = new System.Drawing.Size(89, 13);
            lblTimeOut.TabIndex = 15;
            lblTimeOut.Text = "Timeout (second)";
            // 
            // numTimeout
            // 
            numTimeout.Location = new System.Drawing.Point(251, 117);
            numTimeout.Maximum = new decimal(new int[] { 120, 0, 0, 0 });
            numTimeout.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
            numTimeout.Name = "numTimeout";
            numTimeout.Size = new System.Drawing.Size(105, 20);
            numTimeout.TabIndex = 16;
            numTimeout.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // gbxConnection
            // 
            gbxConnection.Controls.Add(lblNetNumber);
            gbxConnection.Controls.Add(numNetNumber);
            gbxConnection.Controls.Add(lblBaudRate);
            gbxConnection.Controls.Add(cbxBaudRate);
            gbxConnection.Controls.Add(lblParity);
            gbxConnection.Controls.Add(cbxParity);
            gbxConnection.Controls.Add(lblSerialPort);
            gbxConnection.Controls.Add(lblTcpPort);
            gbxConnection.Controls.Add(lblTimeOut);
            gbxConnection.Controls.Add(numTcpPort);
            gbxConnection.Controls.Add(lblIp);
            gbxConnection.Controls.Add(numTimeout);
            gbxConnection.Controls.Add(txtIp);
            gbxConnection.Controls.Add(cbxSerialPort);
            gbxConnection.Controls.Add(btnRefresh);
            gbxConnection.Controls.Add(rbtnTCP);
            gbxConnection.Controls.Add(rbtnSerial);
            gbxConnection.Location = new System.Drawing.Point(12, 12);
            gbxConnection.Name = "gbxConnection";
            gbxConnection.Size = new System.Drawing.Size(380, 154);
            gbxConnection.TabIndex = 0;
            gbxConnection.TabStop = false;
            gbxConnection.Text = "Connection";
            // 
            // lblNetNumber
            // 
            lblNetNumber.AutoSize = true;
            lblNetNumber.Location = new System.Drawing.Point(31, 65);
            lblNetNumber.Name = "lblNetNumber";
            lblNetNumber.Size = new System.Drawing.Size(64, 13);
            lblNetNumber.TabIndex = 4;
            lblNetNumber.Text = "Net Number";
            // 
            // numNetNumber
            // 
            numNetNumber.Location = new System.Drawing.Point(101, 63);
            numNetNumber.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            numNetNumber.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            numNetNumber.Name = "numNetNumber";
            numNetNumber.Size = new System.Drawing.Size(61, 20);
            numNetNumber.TabIndex = 5;
            numNetNumber.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // lblBaudRate
            // 
            lblBaudRate.AutoSize = true;
            lblBaudRate.Location = new System.Drawing.Point(31, 92);
            lblBaudRate.Name = "lblBaudRate";
            lblBaudRate.Size = new System.Drawing.Size(58, 13);
            lblBaudRate.TabIndex = 6;
            lblBaudRate.Text = "Baud Rate";
            // 
            // cbxBaudRate
            // 
            cbxBaudRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cbxBaudRate.FormattingEnabled = true;
            cbxBaudRate.Items.AddRange(new object[] { "1200", "2400", "4800", "9600", "19200", "38400" });
            cbxBaudRate.Location = new System.Drawing.Point(95, 89);
            cbxBaudRate.Name = "cbxBaudRate";
            cbxBaudRate.Size = new System.Drawing.Size(70, 21);
            cbxBaudRate.TabIndex = 7;
            // 
            // lblParity
            // 
            lblParity.AutoSize = true;
            lblParity.Location = new System.Drawing.Point(31, 119);
            lblParity.Name = "lblParity";
            lblParity.Size = new System.Drawing.Size(33, 13);
            lblParity.TabIndex = 8;
            lblParity.Text = "Parity";
            // 
            // cbxParity
            // 
            cbxParity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cbxParity.FormattingEnabled = true;
            cbxParity.Items.AddRange(new object[] { "None", "Even", "Odd" });
            cbxParity.Location = new System.Drawing.Point(95, 116);
            cbxParity.Name = "cbxParity";
            cbxParity.Size = new System.Drawing.Size(70, 21);
            cbxParity.TabIndex = 9;
            // 
            // lblSerialPort
            // 
            lblSerialPort.AutoSize = true;
            lblSerialPort.Location = new System.Drawing.Point(28, 39);
            lblSerialPort.Name = "lblSerialPort";
            lblSerialPort.Size = new System.Drawing.Size(26, 13);
            lblSerialPort.TabIndex = 1;
            lblSerialPort.Text = "Port";
            // 
            // lblTcpPort
            // 
            lblTcpPort.AutoSize = true;
            lblTcpPort.Location = new System.Drawing.Point(219, 65);
            lblTcpPort.Name = "lblTcpPort";
            lblTcpPort.Size = new System.Drawing.Size(26, 13);
            lblTcpPort.TabIndex = 13;
            lblTcpPort.Text = "Port";
            // 
            // numTcpPort
            // 
            numTcpPort.Location = new System.Drawing.Point(251, 63);
            numTcpPort.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            numTcpPort.Name = "numTcpPort";
            numTcpPort.Size = new System.Drawing.Size(105, 20);
            numTcpPort.TabIndex = 14;
            numTcpPort.Value = new decimal(new int[] { 502, 0, 0, 0 });
            // 
            // lblIp
            // 
            lblIp.AutoSize = true;
            lblIp.Location = new System.Drawing.Point(219, 39);
            lblIp.Name = "lblIp";
            lblIp.Size = new System.Drawing.Size(17, 13);
            lblIp.TabIndex = 11;
            lblIp.Text = "IP";
            // 
            // txtIp
            // 
            txtIp.Location = new System.Drawing.Point(251, 36);
            txtIp.Name = "txtIp";
            txtIp.Size = new System.Drawing.Size(105, 20);
            txtIp.TabIndex = 12;
            txtIp.TextChanged += txtIp_TextChanged;
            // 
            // cbxSerialPort
            // 
            cbxSerialPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cbxSerialPort.FormattingEnabled = true;
            cbxSerialPort.Location = new System.Drawing.Point(60, 36);
            cbxSerialPort.Name = "cbxSerialPort";
            cbxSerialPort.Size = new System.Drawing.Size(66, 21);
            cbxSerialPort.TabIndex = 2;
            cbxSerialPort.SelectedIndexChanged += cbxPort_SelectedIndexChanged;
            // 
            // btnRefresh
            // 
            btnRefresh.BackgroundImage = RALNORIA.UI.Properties.Resources.refresh;
            btnRefresh.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            btnRefresh.Location = new System.Drawing.Point(132, 34);
            btnRefresh.Name = "btnRefresh";
            btnRefresh.Size = new System.Drawing.Size(30, 23);
            btnRefresh.TabIndex = 3;
            btnRefresh.UseVisualStyleBackColor = true;
            btnRefresh.Click += btnRefresh_Click;
            // 
            // rbtnTCP
            // 
            rbtnTCP.AutoSize = true;
            rbtnTCP.Location = new System.Drawing.Point(197, 19);
            rbtnTCP.Name = "rbtnTCP";
            rbtnTCP.Size = new System.Drawing.Size(46, 17);
            rbtnTCP.TabIndex = 10;
            rbtnTCP.TabStop = true;
            rbtnTCP.Text = "TCP";
            rbtnTCP.UseVisualStyleBackColor = true;
            rbtnTCP.CheckedChanged += rbtn_CheckedChanged;
            // 
            // rbtnSerial
            // 
            rbtnSerial.AutoSize = true;
            rbtnSerial.Location = new System.Drawing.Point(6, 19);
            rbtnSerial.Name = "rbtnSerial";
            rbtnSerial.Size = new System.Drawing.Size(51, 17);
            rbtnSerial.TabIndex = 0;
            rbtnSerial.TabStop = true;
            rbtnSerial.Text = "Serial";
            rbtnSerial.UseVisualStyleBackColor = true;
            rbtnSerial.CheckedChanged += rbtn_CheckedChanged;
            // 
            // btnConnect
            // 
            btnConnect.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnConnect.Location = new System.Drawing.Point(307, 194);
            btnConnect.Name = "btnConnect";
            btnConnect.Size = new System.Drawing.Size(85, 23);
            btnConnect.TabIndex = 3;
            btnConnect.Text = "C&onnect";
            btnConnect.UseVisualStyleBackColor = true;
            btnConnect.Click += btnConnect_Click;
            // 
            // lblPass
            // 
            lblPass.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            lblPass.AutoSize = true;
            lblPass.Location = new System.Drawing.Point(10, 199);
            lblPass.Name = "lblPass";
            lblPass.Size = new System.Drawing.Size(53, 13);
            lblPass.TabIndex = 1;
            lblPass.Text = "Password";
            // 
            // txtPass
            // 
            txtPass.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            txtPass.Location = new System.Drawing.Point(69, 196);
            txtPass.MaxLength = 6;
            txtPass.Name = "txtPass";
            txtPass.PasswordChar = '*';
            txtPass.Size = new System.Drawing.Size(105, 20);
            txtPass.TabIndex = 2;
            txtPass.TextChanged += txtPass_TextChanged;
            txtPass.KeyPress += txtPass_KeyPress;
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.Location = new System.Drawing.Point(216, 194);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(85, 23);
            btnCancel.TabIndex = 4;
            btnCancel.Text = "&Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += btnCancel_Click;
            // 
            // pnlExtra
            // 
            pnlExtra.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            pnlExtra.Location = new System.Drawing.Point(12, 172);
            pnlExtra.Name = "pnlExtra";
            pnlExtra.Size = new System.Drawing.Size(380, 16);
            pnlExtra.TabIndex = 5;
            // 
            // ConnectionForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(406, 229);
            Controls.Add(pnlExtra);
            Controls.Add(btnCancel);
            Controls.Add(lblPass);
            Controls.Add(txtPass);
            Controls.Add(btnConnect);
            Controls.Add(gbxConnection);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ConnectionForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "RALNORIA Connection";
            Load += ConnectionForm_Load;
            ((System.ComponentModel.ISupportInitialize)(numTimeout)).EndInit();
            gbxConnection.ResumeLayout(false);
            gbxConnection.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(numNetNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(numTcpPort)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
