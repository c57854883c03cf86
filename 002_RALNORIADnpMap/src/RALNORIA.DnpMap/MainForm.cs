/*
 * Shows five point-type sub forms as tabs and moves their point lists between them and either a
 * map file or a device. The two dictionaries route each CellType to the matching sub form's getter
 * or setter, so saving, loading and sending all loop over the same routing. Device work goes
 * through a wait dialog: the main form is disabled, the load or send runs with its progress
 * forwarded to the dialog, and then the form is re-enabled and either an error is shown or the
 * result is applied. Connection settings come from the shared Settings instance at start, are
 * written back after each accepted connection dialog, and are saved on close.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using SMAH1.Forms.Wait;
using RALNORIA.Base.DnpMap;
using RALNORIA.Base.ModbusConnection;
using RALNORIA.DnpMap.SubForm;
using RALNORIA.UI;

namespace RALNORIA.DnpMap
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Current connection settings, replaced by what the connection dialog returns and used as
        /// that dialog's starting values the next time.
        /// </summary>
        private ConnectionInfo ci;
        private readonly AIForm aiForm = new AIForm();
        private readonly AOForm aoForm = new AOForm();
        private readonly BIForm biForm = new BIForm();
        private readonly BOForm boForm = new BOForm();
        private readonly BCForm bcForm = new BCForm();
        /// <summary>
        /// Both tables must cover the same types: GetMap and sending read only the types in
        /// getSelected, and SetMap writes only the types in setSelected, so a type missing from one
        /// table is skipped there.
        /// </summary>
        private readonly Dictionary<CellType, Func<Cell[]>> getSelected;
        private readonly Dictionary<CellType, Action<Cell[]>> setSelected;

        public MainForm()
        {
            InitializeComponent();

            getSelected = new Dictionary<CellType, Func<Cell[]>>()
            {
                { CellType.AnalogInput, aiForm.GetSelected },
                { CellType.AnalogOutput, aoForm.GetSelected },
                { CellType.BinaryInput, biForm.GetSelected },
                { CellType.BinaryOutput, boForm.GetSelected },
                { CellType.BinaryCounter, bcForm.GetSelected },
            };
            setSelected = new Dictionary<CellType, Action<Cell[]>>()
            {
                { CellType.AnalogInput, aiForm.SetSelected },
                { CellType.AnalogOutput, aoForm.SetSelected },
                { CellType.BinaryInput, biForm.SetSelected },
                { CellType.BinaryOutput, boForm.SetSelected },
                { CellType.BinaryCounter, bcForm.SetSelected },
            };

            // one tab each sub form, embedded before any data is set
            foreach (Form f in new Form[] { aiForm, aoForm, biForm, boForm, bcForm })
            {
                var page = new TabPage(f.Text);
                // A form must stop being top-level before it can be added to another control's
                // Controls collection.
                f.TopLevel = false;
                f.FormBorderStyle = FormBorderStyle.None;
                f.Dock = DockStyle.Fill;
                page.Controls.Add(f);
                tc.TabPages.Add(page);
            }

            ci = new ConnectionInfo();
            RALNORIA.UI.Settings.Instance.CopyTo(ci);
        }

        /// <summary>
        /// The points of every sub form as a map file.
        /// </summary>
        public LoadSaveDnpFile GetMap()
        {
            var file = new LoadSaveDnpFile();
            foreach (var item in getSelected)
            {
                file[item.Key] = item.Value();
            }
            return file;
        }

        /// <summary>
        /// The delegate is called once for each type in setSelected, and its result goes to that
        /// type's sub form.
        /// </summary>
        public void SetMap(Func<CellType, Cell[]> cells)
        {
            foreach (var item in setSelected)
            {
                item.Value(cells(item.Key));
            }
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // each sub form shown here and each page once, so that every grid fits its page and has bound its rows
            // before data is set (a grid binds again when it is first shown, and drops what was set on its cells)
            foreach (TabPage page in tc.TabPages)
            {
                page.Controls[0].Show();
                tc.SelectedTab = page;
            }
            // The pass above leaves the last tab selected, so the first tab is selected again.
            tc.SelectedIndex = 0;
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            RALNORIA.UI.Settings.Instance.Save();
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            using var dlg = new OpenFileDialog { Title = "Open", Filter = "DNP map files|*.dnp|All files|*.*" };
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            try
            {
                // Both a null result and an exception reach the message below, and only a
                // successful load returns early.
                LoadSaveDnpFile file = LoadSaveDnpFile.Load(dlg.FileName);
                if (file != null)
                {
                    SetMap(t => file[t]);
                    return;
                }
            }
            catch
            {
                // shown below
            }

            MessageBox.Show("Open map file failed.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            using var dlg = new SaveFileDialog { Title = "Save", Filter = "DNP map files|*.dnp|All files|*.*" };
            // Save runs only after OK, so a cancelled dialog shows no message.
            if (dlg.ShowDialog() == DialogResult.OK && !GetMap().Save(dlg.FileName))
            {
                MessageBox.Show("Save map file failed.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private DeviceConnection Connect()
        {
            using var dlg = new ConnectionForm(ci, true, false);
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                return null;
            }

            // Only an accepted dialog changes ci and the stored settings; a cancel returns null,
            // which both callers treat as stop.
            ci = dlg.Connection;
            RALNORIA.UI.Settings.Instance.CopyFrom(ci);
            return ci.BuildConnection();
        }

        private void btnLoadDevice_Click(object sender, EventArgs e)
        {
            DeviceConnection con = Connect();
            if (con != null)
            {
                var device = new LoadSendDevice();
                // The loaded points reach the sub forms only through the done callback, which runs
                // only when the load reports no error.
                RunOnDevice(device, () => device.Load(con, ci.NetNumber), () => SetMap(t => device[t]));
            }
        }

        private void btnSendDevice_Click(object sender, EventArgs e)
        {
            DeviceConnection con = Connect();
            if (con != null)
            {
                var device = new LoadSendDevice();
                // Fills the device object from every sub form, in the same way GetMap fills a
                // file.
                foreach (var item in getSelected)
                {
                    device[item.Key] = item.Value();
                }
                // The password must parse as a ushort (0 to 65535), and it is parsed before the
                // wait form opens; after a send there is nothing to apply, so done is empty.
                RunOnDevice(device, () => device.Send(con, ci.NetNumber, ushort.Parse(ci.Password)), () => { });
            }
        }

        private void RunOnDevice(LoadSendDevice device, Action work, Action done)
        {
            Form waitForm = new WaitProgressForm(this, delegate (WaitProgressForm dlg)
            {
                // The handler is attached before work runs, and it sets Maximum before Value so
                // that each step fits its range, such as step 3 of 10.
                device.Progress += delegate (object s, LoadSendDevice.ProgressEventArgs ee)
                {
                    dlg.Message = ee.Message;
                    dlg.Maximum = ee.StepCount;
                    dlg.Value = ee.Step;
                };
                work();
            }
            , delegate ()
            {
                // Re-enables the form disabled below, and done runs only when ErrorMessage is null
                // or empty.
                this.Enabled = true;
                if (!string.IsNullOrEmpty(device.ErrorMessage))
                {
                    MessageBox.Show(device.ErrorMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    done();
                }
            }
            , false);

            // Disabled so that no edit or second device run can start while the wait form is open;
            // the width works out as, for example, 800 × 90 / 100 = 720.
            this.Enabled = false;
            waitForm.Width = this.Width * 90 / 100;
            waitForm.Show();
        }

        private void btnAbout_Click(object sender, EventArgs e)
        {
            new AboutForm(Assembly.GetExecutingAssembly()).ShowDialog();
        }
    }
}
