/*
 * Hosts a set of settings pages beside a tree and a date-time panel, and moves one device
 * configuration between those pages and a file, an embedded default resource or a connected
 * device. The constructor builds the page list, and Load embeds each page's form in pnlPage and
 * adds a tree node for it, with the generic digital output forms nested under the basic digital
 * output node. Shown clicks Default, so the pages start from the embedded defaults. Device reads
 * and writes run inside a WaitProgressForm, with the main form disabled until the completion
 * callback turns it back on. Disconnecting runs on a worker thread, and closing while connected
 * cancels the close, disconnects, and then closes again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using SMAH1.Forms.Wait;
using RALNORIA.UI;
using RALNORIA.Settings.Forms;
using RALNORIA.Base.Modbus;
using RALNORIA.Base.Modbus.Config;
using RALNORIA.Base.ModbusConnection;

namespace RALNORIA.Settings
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Connection settings, copied to and from RALNORIA.UI.Settings.Instance; every Config
        /// built here takes its NetNumber, and device writes take its Password.
        /// </summary>
        private ConnectionInfo ci;
        /// <summary>
        /// Open connection, or null when disconnected; FormClosing checks it to decide whether the
        /// close must wait for a disconnect.
        /// </summary>
        private DeviceConnection con;
        /// <summary>
        /// Set by FormClosing so the disconnect worker calls Close again once the connection is
        /// released.
        /// </summary>
        private bool closing;
        /// <summary>
        /// Lock taken by the disconnect worker around the wait, the close and the null check of
        /// con.
        /// </summary>
        private object objLock;

        /// <summary>
        /// Pages in tree order; the first entry is the page shown at start, and each page takes
        /// part in every load and save of the configuration.
        /// </summary>
        private List<IChild> lstPages;
        /// <summary>
        /// Kept out of lstPages: it lives in pnlDT, and it is refreshed only by device loads and
        /// date-time writes.
        /// </summary>
        private DateTimeForm dtForm;

        /// <summary>
        /// True after a successful device load or save, false after a file or default load; while
        /// false, Save To Device asks for confirmation first.
        /// </summary>
        private bool isLoadedFromDevice;

        public MainForm()
        {
            this.InitializeComponent();

            this.objLock = new object();

            // Disconnect sits on top of Connect, and UpdateConnection shows only one of the two at
            // a time.
            this.btnDisconnect.Location = this.btnConnect.Location;
            this.btnDisconnect.Visible = false;

            // page list: add new forms
            this.lstPages = new List<IChild>();
            this.dtForm = new DateTimeForm();
            this.lstPages.Add(new DayLightSavingForm());
            this.lstPages.Add(new CTForm());
            this.lstPages.Add(new PTForm());
            this.lstPages.Add(new ElectricalWiringForm());
            this.lstPages.Add(new PhaseSequenceForm());
            this.lstPages.Add(new MaxDemandForm());
            this.lstPages.Add(new MinMaxForm());
            this.lstPages.Add(new MaxDemandCurrentForm());
            this.lstPages.Add(new RecordForm());
            this.lstPages.Add(new MeterTariffForm());
            this.lstPages.Add(new BacklightForm());
            this.lstPages.Add(new BuzzerForm());
            this.lstPages.Add(new ModbusForm());
            this.lstPages.Add(new DigitalOutputBasicForm());
            this.lstPages.Add(new WifiForm());
            this.lstPages.Add(new FrequencyForm());
            this.lstPages.Add(new DefaultMenuForm());
            
            // This Config, built with net number 1, is used only to list the child types; each
            // DigitalOutputBase subclass gets a closed DigitalOutputBaseForm<T>, added after
            // DefaultMenuForm.
            Config testConfig = new Config(1);
            foreach (var t in testConfig.GetAllConfigChildTypes())
            {
                if (t.IsSubclassOf(typeof(DigitalOutputBase)))
                {
                    Type formType = typeof(DigitalOutputBaseForm<>).MakeGenericType(t);
                    this.lstPages.Add((IChild)Activator.CreateInstance(formType));
                }
            }

            this.dtForm.SetDateTime += this.DtForm_SetDateTime;

            // Fills the gap between tree and page panel; with the designer values the tree ends at
            // 12 + 195 = 207, so the label gets X 207, width 271 - 207 = 64 and height 314.
            this.lblTreeSeparator.Location = new System.Drawing.Point(this.tvPages.Location.X + this.tvPages.Width, this.tvPages.Location.Y);
            this.lblTreeSeparator.Size = new System.Drawing.Size(this.pnlPage.Location.X - this.lblTreeSeparator.Location.X, this.pnlPage.Size.Height);
            // The text is cleared because the Paint handler draws the label's whole face.
            this.lblTreeSeparator.Text = string.Empty;
        }        

        private void MainForm_Load(object sender, EventArgs e)
        {
            // load settings
            this.ci = new ConnectionInfo();
            // UpdateConnection(false, false) then shows Connect, hides Disconnect and disables the
            // device buttons until a connection opens.
            RALNORIA.UI.Settings.Instance.CopyTo(this.ci);
            this.UpdateConnection(false, false);

            // add forms
            // data time form
            this.dtForm.Form.Dock = DockStyle.Fill;
            this.dtForm.Form.FormBorderStyle = FormBorderStyle.None;
            // A form must have TopLevel set to false before it can be added to another control's
            // Controls collection; WinForms throws otherwise.
            this.dtForm.Form.TopLevel = false;
            this.pnlDT.Controls.Add(this.dtForm.Form);
            this.dtForm.Form.Parent = this.pnlDT;
            this.dtForm.Form.Show();

            // Holds the DigitalOutputBasicForm node; generic digital output forms become its
            // children, which works because they come after that form in lstPages.
            TreeNode nodeDout = null;
            
            foreach (IChild p in this.lstPages)
            {
                Form f = p.Form;
                f.Dock = DockStyle.Fill;
                f.FormBorderStyle = FormBorderStyle.None;
                f.TopLevel = false;
              
                bool isDOChild = false;
                // GetGenericTypeDefinition throws on a non-generic type, so it is only called
                // after this check.
                if (p.GetType().IsGenericType)
                {
                    isDOChild = p.GetType().GetGenericTypeDefinition() == typeof(DigitalOutputBaseForm<>);
                }

                TreeNode node;
                if (nodeDout == null || !isDOChild)                
                {
                    node = this.tvPages.Nodes.Add(f.Text);              
                    node.Tag = p;

                    if (p is DigitalOutputBasicForm)
                    {
                        nodeDout = node;
                    }
                }
                else
                {
                    node = nodeDout.Nodes.Add(f.Text);
                    node.Tag = p;
                }

                f.BackColor = this.pnlPage.BackColor;
                this.pnlPage.Controls.Add(f);       
                f.Parent = this.pnlPage;
                // Each page is shown once while embedded, then hidden until its tree node is
                // selected.
                f.Show();
                f.Visible = false;
            }

            // Both lines rely on the list and the tree having at least one entry, which the
            // constructor's pages provide.
            this.lstPages[0].Form.Visible = true;
            this.tvPages.SelectedNode = this.tvPages.Nodes[0];
        }
                
        private void MainForm_Shown(object sender, EventArgs e)
        {
            // Loads the embedded defaults into the pages as soon as the window first appears.
            this.btnDefault.PerformClick();       
        }

        /// <summary>
        /// Settings are saved on every close attempt, including the one that gets cancelled.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // save settings
            RALNORIA.UI.Settings.Instance.Save();

            // While connected, the close is cancelled and a disconnect started; the worker then
            // sets con to null and calls Close, so this second pass goes through.
            if (this.con != null)
            {
                this.closing = true;
                this.btnDisconnect.PerformClick();
                e.Cancel = true;
            }
        }
       
        /// <summary>
        /// Hides every page and then shows the one stored in the selected node's Tag; every node
        /// created in Load has an IChild Tag.
        /// </summary>
        private void tvPages_AfterSelect(object sender, TreeViewEventArgs e)
        {
            foreach (IChild p in this.lstPages)
            {
                p.Form.Visible = false;
            }

            if (e.Node != null)
            {
                ((IChild)e.Node.Tag).Form.Visible = true;
            }
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            ConnectionForm dlg = new ConnectionForm(this.ci, true, false);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // The edited connection is stored in the settings even if the connection attempt
                // below fails.
                this.ci = dlg.Connection;
                RALNORIA.UI.Settings.Instance.CopyFrom(this.ci);

                if (this.btnConnect.Enabled)
                {
                    try
                    {
                        // (true, true) keeps Connect visible but disabled and the device buttons
                        // off while the connection is being built and opened.
                        this.UpdateConnection(true, true);
                        this.con = this.ci.BuildConnection();
                        this.con.Open();

                        if(this.con.IsOpen)
                        {
                            this.UpdateConnection(true, false);
                            Console.WriteLine("CONNECT");
                        }
                        else
                        {                            
                            // A connection that opens without an exception but is not open is sent
                            // to the same catch, which resets the buttons, drops con and shows the
                            // message.
                            throw new Exception("Connection failed.");                            
                        }                                                
                    }
                    catch(Exception ex)
                    {
                        this.UpdateConnection(false, false);
                        this.con = null;

                        MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        private void btnDisconnect_Click(object sender, EventArgs e)
        {
            if (this.con != null)
            {
                // The wait for pending reads and writes polls every 200 ms, so it runs off the UI
                // thread to keep the window responsive.
                Thread thread = new Thread(
                    delegate ()
                    {
                        lock (this.objLock)
                        {
                            // Checked again under the lock; a thread that finds con already null
                            // returns without closing or touching the buttons.
                            if (this.con != null)
                            {                                
                                while (this.con.WaitFinishReadWrite)
                                {
                                    Thread.Sleep(200);
                                }

                                this.con.Close();
                                this.UIThreadInvoke( delegate() 
                                    {
                                        this.UpdateConnection(false, false);
                                        this.con = null;
                                    }
                                );

                                Console.WriteLine("DISCONNECT");
                            }
                            else
                            {
                                return;
                            }
                        }

                        // Repeats the reset after the lock is released and, when a close was
                        // deferred by FormClosing, closes the form now that con is null.
                        this.UIThreadInvoke(
                            delegate()
                            {
                                this.UpdateConnection(false, false);
                                this.con = null;
                                
                                if (this.closing)
                                {
                                    this.Close();
                                }
                            }
                        );                        
                    }
                );
                thread.Start();
            }
        }
        
        /// <summary>
        /// State table: (false, false) idle with Connect enabled; (true, true) connecting with
        /// Connect shown but disabled; (true, false) connected with Disconnect shown. Only the
        /// connected state turns on the device buttons and the date-time panel.
        /// </summary>
        private void UpdateConnection(bool stateConnect, bool connecting)
        {
            if (connecting)
            {
                this.btnConnect.Visible = stateConnect;
                this.btnDisconnect.Visible = !stateConnect;
                this.btnConnect.Enabled = false;
            }
            else
            {
                this.btnConnect.Visible = !stateConnect;
                this.btnDisconnect.Visible = stateConnect;
                this.btnConnect.Enabled = true;
            }

            this.btnSaveDevice.Enabled = stateConnect & !connecting;
            this.btnLoadDevice.Enabled = stateConnect & !connecting;

            this.dtForm.UpdateConnectionState(stateConnect & !connecting);
        }        
                                        
        private void btnAbout_Click(object sender, EventArgs e)
        {
            AboutForm dlg = new AboutForm(Assembly.GetExecutingAssembly());
            dlg.ShowDialog();
        }

        /// <summary>
        /// When called off the UI thread the change is queued with BeginInvoke, so it returns
        /// before Enabled actually changes.
        /// </summary>
        public void EnableForm(bool state)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action(() => { this.EnableForm(state); }));
            }
            else
            {
                this.Enabled = state;
            }            
        }
        
        /// <summary>
        /// The date-time panel is refreshed only when updateDateTime is true: device loads pass
        /// true, while file and default loads pass false and leave it as it is.
        /// </summary>
        private bool UpdateFormsFromConfig(Config config, bool updateDateTime)
        {
            foreach (IChild p in this.lstPages)
            {
                p.UpdateFormFromConfig(config);
            }

            if (updateDateTime)
            {
                this.dtForm.UpdateFormFromConfig(config);
            }

            return true;
        }

        /// <summary>
        /// dtForm is not asked, so the date and time never get into a configuration built from the
        /// pages.
        /// </summary>
        private bool UpdateConfigFromForms(Config config)
        {
            foreach (IChild p in this.lstPages)
            {
                p.UpdateConfigFromForm(config);
            }
            
            return true;
        }

        /// <summary>
        /// Writes a Config holding only the DateTime child that the date-time panel sent.
        /// </summary>
        private void DtForm_SetDateTime(object sender, DateTimeForm.SetDateTimeEventArgs e)
        {
            Config write = new Config(this.ci.NetNumber);
            write.DateTime = new RALNORIA.Base.Modbus.Config.DateTime { Value = e.DT };

            // ushort.Parse throws for text that is not a whole number from 0 to 65535, before the
            // wait form is created.
            ushort pass = ushort.Parse(this.ci.Password);
            string msg = string.Empty;
            bool res = false;
            // The first delegate does the device work and sends progress to the dialog; the second
            // runs when the work ends and re-enables this form.
            Form waitForm = new SMAH1.Forms.Wait.WaitProgressForm(this, delegate (WaitProgressForm dlg)
            {
                dlg.Message = "Write To Device";
                write.Progress += delegate (Object ss, ProgressEventArgs ee)
                {
                    dlg.Message = ee.Operation.ToString();
                    dlg.Maximum = ee.Maximum;
                    dlg.Value = ee.Step;
                };

                (res, msg) =  write.WriteToDevice(this.con, pass, true);
            }
            , delegate ()
            {                                            
                this.Enabled = true;

                // Only a failure that carries a message shows an error; a failure with an empty
                // message falls through and refreshes the panel like a success.
                if (!res && !string.IsNullOrEmpty(msg))
                {
                    MessageBox.Show(msg, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    this.dtForm.UpdateFormFromConfig(write);
                }
            }
            , false);

            this.Enabled = false;
            // The wait form is 90% as wide as this form, e.g. 984 * 90 / 100 = 885 pixels.
            waitForm.Width = this.Width * 90 / 100;
            waitForm.Show();            
        }

        private void btnLoadFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog
            {
                Title = "Open",
                Filter = "All files|*.*"
            };

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // A false result and an exception both end in the same message; only a successful
                // read returns early and skips it.
                Config read = new Config(this.ci.NetNumber);
                try
                {
                    if (read.ReadFromFile(dlg.FileName))
                    {
                        this.UpdateFormsFromConfig(read, false);
                        this.isLoadedFromDevice = false;
                        return;
                    }
                }
                catch
                {
                    // ignore
                }

                MessageBox.Show("Load from file failed.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);             
            }
        }
        
        private void btnSaveFile_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog
            {
                Title = "Save",
                Filter = "All files|*.*"
            };

            // The configuration is gathered from the pages before the dialog opens, so it is built
            // even if the user cancels.
            Config write = new Config(this.ci.NetNumber);
            this.UpdateConfigFromForms(write);

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    if (write.WriteToFile(dlg.FileName))
                    {
                        return;
                    }
                }
                catch
                {
                    // ignore
                }

                MessageBox.Show("Save to file failed.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        
        private void btnLoadDevice_Click(object sender, EventArgs e)
        {
            Config read = new Config(this.ci.NetNumber);
            bool res = false;
            Form waitForm = new SMAH1.Forms.Wait.WaitProgressForm(this, delegate (WaitProgressForm dlg)
            {
                dlg.Message = "Load";
                read.Progress += delegate (Object ss, ProgressEventArgs ee)
                {
                    dlg.Message = ee.Operation.ToString();
                    dlg.Maximum = ee.Maximum;
                    dlg.Value = ee.Step;
                };

                // A successful read refreshes all pages and the date-time panel, and marks the
                // pages as matching the device.
                res = read.ReadFromDevice(this.con);
            }
            , delegate ()
            {
                this.Enabled = true;

                if (!res)
                {
                    MessageBox.Show("Load configuration failed", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    this.UpdateFormsFromConfig(read, true);
                    this.isLoadedFromDevice = true;
                }                
            }
            , false);

            this.Enabled = false;
            waitForm.Width = this.Width * 90 / 100;
            waitForm.Show();            
        }

        private void btnSaveDevice_Click(object sender, EventArgs e)
        {
            // Confirmation is asked only when the pages did not come from the device's last load
            // or save, since the whole configuration may then differ.
            if (!this.isLoadedFromDevice && MessageBox.Show(
                "The settings change completely.\nDo you want to continue?",
                "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No )
            {
                return;
            }
                                    
            Config write = new Config(this.ci.NetNumber);
            this.UpdateConfigFromForms(write);

            Config read = new Config(this.ci.NetNumber);
            ushort pass = ushort.Parse(this.ci.Password);
            string msg = string.Empty;
            bool res = false;
            Form waitForm = new SMAH1.Forms.Wait.WaitProgressForm(this, delegate (WaitProgressForm dlg)
            {
                dlg.Message = "Load";
                read.Progress += delegate (Object ss, ProgressEventArgs ee)
                {
                    dlg.Message = ee.Operation.ToString();
                    dlg.Maximum = ee.Maximum;
                    dlg.Value = ee.Step;
                };
                // The current device configuration is read first so that parts equal to it can be
                // dropped from the write.
                res = read.ReadFromDevice(this.con);

                if (res)
                {
                    dlg.Message = "Save";
                    // Date Time Cannot Write in Config
                    foreach (Type t in write.GetAllConfigChildTypes())
                    {
                        if(t == typeof(RALNORIA.Base.Modbus.Config.DateTime))
                        {
                            write[typeof(RALNORIA.Base.Modbus.Config.DateTime)] = null;
                        }
                        else
                        {
                            // if there is no change in a part, do not write it
                            ConfigChild writeChild = write[t];
                            ConfigChild readChild = read[t];

                            // The null check on writeChild keeps EqualWith from being called on a
                            // null child; for example, if only the CT part differs from the
                            // device, every other part is set to null here.
                            if(writeChild != null && writeChild.EqualWith(readChild) )
                            {
                                write[t] = null;
                            }
                        }
                    }

                    // Progress for the write goes to the same dialog as the read before it.
                    write.Progress += delegate (Object ss, ProgressEventArgs ee)
                    {
                        dlg.Message = ee.Operation.ToString();
                        dlg.Maximum = ee.Maximum;
                        dlg.Value = ee.Step;
                    };
                    
                    (res, msg) = write.WriteToDevice(this.con, pass, true);
                }
                else
                {
                    // Gives the completion callback a message to show, since a failed read skips
                    // the write.
                    msg = "Load current configuration failed";
                }
            }
            , delegate ()
            {
                this.Enabled = true;
                
                if (!res)
                {
                    if(!string.IsNullOrEmpty(msg))
                    {
                        MessageBox.Show(msg, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }                    
                }
                else
                {                    
                    this.isLoadedFromDevice = true;
                }

                // The connection is released after every save attempt, whether the read, the write
                // or neither failed.
                this.btnDisconnect.PerformClick();
            }
            , false);

            this.Enabled = false;
            waitForm.Width = this.Width * 90 / 100;
            waitForm.Show();
        }

        private void btnDefault_Click(object sender, EventArgs e)
        {
            // A null result means the resource was missing, and it triggers the error message
            // below.
            byte [] binData = Assembly.GetExecutingAssembly().ReadBinaryResource("cfg_default.bin");
            if (binData != null)
            {
                try
                {
                    // Config is loaded only through ReadFromFile here, so the embedded bytes are
                    // written to a temporary file first and deleted after the read.
                    string tempFile = Path.GetTempFileName();
                    File.WriteAllBytes(tempFile, binData);

                    Config read = new Config(this.ci.NetNumber);
                    try
                    {
                        if (read.ReadFromFile(tempFile))
                        {
                            this.UpdateFormsFromConfig(read, false);
                            this.isLoadedFromDevice = false;
                        }
                        else
                        {
                            // binData is reused as the failure flag: it is set to null on any
                            // failed or throwing read so that one check shows the error.
                            binData = null;
                        }
                    }
                    catch
                    {
                        binData = null;
                        // ignore
                    }
                    File.Delete(tempFile);
                }
                catch
                {
                    binData = null;
                    // ignore
                }
            }

            if (binData == null)
            {
                MessageBox.Show("Load default value failed.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void lblTreeSeparator_Paint(object sender, PaintEventArgs e)
        {            
            // The label is filled with its own color, the tree color; the form's back color is
            // then painted over parts of it.
            Brush fore = new System.Drawing.SolidBrush(this.lblTreeSeparator.BackColor);
            Brush back = new System.Drawing.SolidBrush(this.BackColor);

            Rectangle rect = this.lblTreeSeparator.ClientRectangle;
            System.Drawing.Drawing2D.GraphicsPath p = new System.Drawing.Drawing2D.GraphicsPath();
            // The points go top-left, top-right, bottom-left, bottom-right, so the path crosses
            // itself into a bow-tie whose lobes meet at the centre. With a 64 x 314 label they
            // meet at (32, 157), and the tree color stays only in the left and right triangles.
            p.AddPolygon(new Point[] {
                new Point(rect.Left, rect.Top),
                new Point(rect.Right, rect.Top),
                new Point(rect.Left, rect.Bottom),
                new Point(rect.Right, rect.Bottom)
        });

            e.Graphics.FillRectangle(fore, rect);
            e.Graphics.FillPath(back, p);

            fore.Dispose();
            back.Dispose();
            p.Dispose();
        }
    }
}
