/*
 * Main window that downloads data sections from a device over a network connection, loads and
 * saves those results from a folder, and exports the record table to an Excel file. Each long job
 * starts from a button handler, runs on its own thread, and updates controls through UiInvoke and
 * the wait-area helpers. The bWait flag is shared by every job: it disables the other buttons,
 * shows the wait area and blocks closing, and bLoadOrDownload decides whether Save is enabled. A
 * download runs its sections one after another, and each section blocks in DownloadSection until
 * its downloader reports that it finished or failed.
 */
using SMAH1;
using SMAH1.Forms.DataGridViewComponent;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using RALNORIA.Base.Download;
using RALNORIA.Interpreter;
using RALNORIA.UI;
using ExportData = RALNORIA.Base.Download.ExportData;

namespace RALNORIA.Download {
    public partial class MainForm : Form {
        /// <summary>
        /// Connection parameters. The constructor seeds them from Settings, the connection dialog
        /// replaces them, and they are copied back to Settings so they are saved when the form
        /// closes.
        /// </summary>
        private ConnectionInfo ci;
        /// <summary>
        /// Holds the sections from the last load or download. UpdateResultView shows them, and they
        /// are cleared before a download and again if the download fails.
        /// </summary>
        private DownloadResult result;
        /// <summary>
        /// True only after a successful load or an error-free download. UpdateView uses it to
        /// enable Save.
        /// </summary>
        private bool bLoadOrDownload = false;
        /// <summary>
        /// Row-number column of dgv. It is created and configured in InitializeComponent; the
        /// Designer declares no field for it, so the field lives here.
        /// </summary>
        private DataGridViewRowNumberColumn Column1;
        /// <summary>
        /// True while a background job (download, load or export) runs. Worker threads set and
        /// clear it, so call UpdateView after changing it.
        /// </summary>
        private bool bWait = false;

        public MainForm() {
            InitializeComponent();

            this.result = new DownloadResult();

            ci = new ConnectionInfo();
            Settings.Instance.CopyTo(ci);

            // The designer leaves the wait label, progress bar and cancel button visible. This
            // call hides them because bWait starts false.
            UpdateView();
        }

        /// <summary>
        /// Closing is refused while a job runs. Otherwise Settings are saved, including the
        /// connection and folder values copied into them elsewhere.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e) {
            if (bWait) {
                MessageBox.Show("Please wait while the process is complete or cancel it.");
                e.Cancel = true;
                return;
            }

            Settings.Instance.Save();
        }

        /*
         * Update view of UI
         */
        private void UpdateView() {
            this.btnConnect.Enabled  = !bWait;
            this.btnLoad.Enabled     = !bWait;
            this.tc.Enabled          = !bWait;
            // Export needs the Record tab (index 0) selected and a bound table. For example,
            // switching to the Event tab disables Export until Record is selected again.
            this.btnExport.Enabled   = (!bWait && tc.SelectedIndex == 0) && (dgv.DataSource != null);
            this.btnSave.Enabled     = !bWait && bLoadOrDownload;

            this.lblWait.Visible      = bWait;
            this.pbWait.Visible       = bWait;
            this.btnWaitCancel.Visible= bWait;
        }

        /*
         * Update view of UI with result
         */
        private void UpdateResultView() {
            // Clears the old binding before binding the current table, so the grid is rebuilt even
            // when the same table instance is assigned.
            this.dgv.DataSource = null;
            this.dgv.DataSource = result.RecordTable;

            this.txtEvent.Text = result.Event;
            this.txtMeter.Text = result.Meter;
            this.txtDemand.Text = result.Demand;
            this.txtMinMax.Text = result.MinMax;
            this.txtInfo.Text = result.Info;
        }

        /*
         * Show connection form
         */
        private void btnConnect_Click(object sender, EventArgs e) {
            // Extra guard against starting a second job, on top of the button being disabled by
            // UpdateView.
            if (bWait) {
                return;
            }

            ExtraConnectionConfigForm c = new ExtraConnectionConfigForm();
            ConnectionForm f = new ConnectionForm(ci, false, true, c);
            if (f.ShowDialog() == DialogResult.OK) {
                ci = f.Connection;

                // Stores the accepted connection in Settings so it is persisted when the form
                // closes.
                Settings.Instance.CopyFrom(ci);

                // Old results are discarded before the new download. DownloadProcess returns at
                // once, and the real work continues on its thread.
                result.Clear();
                DownloadProcess();
            }
        }

        private void btnExport_Click(object sender, EventArgs e) {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Title = "Export Table";
            dialog.Filter =
                "Excel 2007 Files|*.xlsx|" +
                "All files|*.*";
            if (dialog.ShowDialog() != DialogResult.OK) {
                return;
            }

            try {
                // Always exports as Excel, whatever file type the dialog filter shows. The catch
                // here only sees exceptions thrown before the worker thread starts; errors from
                // the thread are reported by Export itself.
                Export((DataTable)dgv.DataSource, ExportData.ExportFormat.Excel, dialog.FileName);
            }
            catch (Exception err) {
                MessageBox.Show(err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Picks an exporter for the format, then builds columns and rows on a worker thread and
        /// writes the bytes to filename. An unknown format throws synchronously, before bWait is
        /// set.
        /// </summary>
        private void Export(DataTable dt, ExportData.ExportFormat format, string filename) {
            string err = string.Empty;
            ExportData.IExportData exporter = null;
            switch (format) {
                case ExportData.ExportFormat.Excel:
                    exporter = new ExportData.ExportExcel2007("Data");
                    break;

                case ExportData.ExportFormat.CsvTab:
                    exporter = new ExportData.ExportCSV("\t", "\r\n", true);
                    break;

                case ExportData.ExportFormat.CsvComma:
                    exporter = new ExportData.ExportCSV(",", "\r\n", true);
                    break;

                case ExportData.ExportFormat.CsvSemicolon:
                    exporter = new ExportData.ExportCSV(";", "\r\n", true);
                    break;

                default:
                    throw new Exception("Invalid export file format");
            }

            bWait = true;
            err = string.Empty;
            SetWaitText("");
            SetWaitProgress(0, 100);
            UpdateView();
            // Cancel only sets err. The row loop checks err and stops, the file write is skipped,
            // and the message is shown as an error at the end.
            EventHandler cancelExport = (sender, e) => err = "Export canceled.";
            btnWaitCancel.Click += cancelExport;
            // Cancel stays hidden while columns are built. It is shown only for the row phase,
            // then hidden again for finalize and save.
            ShowWaitCancel(false);
            new Thread(() => {
                try {
                    SetWaitText("Build Columns ...");

                    List<ExportData.ExportColumn> col = new List<ExportData.ExportColumn>();
                    // String columns become String export columns, and the listed numeric types
                    // become Decimal. Any other type, such as DateTime or bool, throws; the catch
                    // below turns that into an error message and nothing is written.
                    foreach (DataColumn c in dt.Columns) {
                        Type t = c.DataType;
                        if (t == typeof(string)) {
                            col.Add(new ExportData.ExportColumn(c.ColumnName, ExportData.ExportType.String));
                        }
                        else if (
                            (t == typeof(int))     ||
                            (t == typeof(short))   ||
                            (t == typeof(long))    ||
                            (t == typeof(byte))    ||
                            (t == typeof(float))   ||
                            (t == typeof(double))  ||
                            (t == typeof(decimal))
                            ) {
                            col.Add(new ExportData.ExportColumn(c.ColumnName, ExportData.ExportType.Decimal));
                        }
                        else {
                            throw new Exception(string.Format("Type '{0}' not support.", t));
                        }
                    }

                    // Column names must be set before BeginRow returns the row writer used in the
                    // loop below.
                    ExportData.IExportDataReadyForRow row = exporter.ColumnNames(col.ToArray()).BeginRow();

                    ShowWaitCancel(true);
                    SetWaitText("Build Rows ...");

                    // Progress is reported as the row index against the row count. With 200 rows
                    // the bar runs from 0/200 to 199/200.
                    for (int i = 0; (i < dt.Rows.Count) && string.IsNullOrEmpty(err); i++) {
                        SetWaitProgress(i, dt.Rows.Count);

                        DataRow r = dt.Rows[i];
                        List<object> values = new List<object>();
                        // Any DBNull cell sets values to null, which ends the inner loop and drops
                        // the whole row. For example, 10 rows with one null cell in row 3 export 9
                        // rows.
                        for (int j = 0; (j < col.Count) && values != null; j++) {
                            switch (col[j].Type) {
                                case ExportData.ExportType.String:
                                    // Index j lines up with the table's columns because col was
                                    // built in the same order as dt.Columns.
                                    if (r.ItemArray[j] != DBNull.Value) {
                                        values.Add(r.ItemArray[j].ToString());
                                    }
                                    else {
                                        values = null;
                                    }
                                    break;

                                case ExportData.ExportType.Decimal:
                                    if (r.ItemArray[j] != DBNull.Value) {
                                        // Every numeric type is converted to decimal. A float or
                                        // double outside decimal's range throws and aborts the
                                        // export.
                                        values.Add(System.Convert.ToDecimal(r.ItemArray[j]));
                                    }
                                    else {
                                        values = null;
                                    }
                                    break;

                                default:
                                    throw new Exception(string.Format("'{0}' is not in switch (1).", col[j]));
                            }
                        }

                        if (values != null) {
                            row.AddRow(values.ToArray());
                        }
                    }

                    // The file is written only when the export was not cancelled. Any existing
                    // file at the path is deleted first, then replaced with the exporter's bytes.
                    if (string.IsNullOrEmpty(err)) {
                        ShowWaitCancel(false);
                        SetWaitText("Finalize ...");
                        ExportData.IExportDataByte data = row.EndRow();
                        SetWaitText("Save ...");
                        if (File.Exists(filename)) {
                            File.Delete(filename);
                        }
                        File.WriteAllBytes(filename, data.GetBytes());
                    }
                }
                catch (Exception err2) {
                    err = err2.Message;
                }

                // The handler is removed so a later cancel click cannot touch this export's err.
                // Making the button visible again only resets it for the next job; UpdateView then
                // hides it because bWait is false.
                btnWaitCancel.Click -= cancelExport;
                ShowWaitCancel(true);
                bWait = false;

                // The error message and the view refresh run through UiInvoke because this code is
                // still on the worker thread.
                this.UiInvoke(() => {
                    UpdateView();

                    if (!string.IsNullOrEmpty(err)) {
                        MessageBox.Show(err, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                });
            }).Start();
        }

        /*
         * Show About
         */
        private void btnAbout_Click(object sender, EventArgs e) {
            AboutForm f = new AboutForm(Assembly.GetExecutingAssembly());
            f.ShowDialog();
        }

        /*
         * Tab changed
         */
        private void tc_SelectedIndexChanged(object sender, EventArgs e) {
            // Changing tabs can change whether Export is allowed, so the view is re-evaluated.
            UpdateView();
        }

        private void btnLoad_Click(object sender, EventArgs e) {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            dialog.Description = "Select location of data";
            dialog.ShowNewFolderButton = false;
            // Starts at the folder used last time, and the chosen folder is remembered in
            // Settings.
            dialog.SelectedPath = Settings.Instance.DownloadLoadFolder;
            if (dialog.ShowDialog() != DialogResult.OK) {
                return;
            }

            Settings.Instance.DownloadLoadFolder = dialog.SelectedPath;

            new Thread(() => {
                SetWaitText("");
                // Loading has no progress or cancel, so both are hidden and the label moves left.
                // All three are restored after the load.
                SetWaitTextAlign(ContentAlignment.MiddleLeft);
                bWait = true;
                this.UiInvoke(() => UpdateView());
                ShowWaitCancel(false);
                ShowWaitProgress(false);
                SetWaitText("Loading ....");
                // A failed load sets bLoadOrDownload false, which disables Save. A successful load
                // shows the loaded sections in the view.
                if (!result.Load(dialog.SelectedPath)) {
                    bLoadOrDownload = false;
                    this.UiInvoke(() => MessageBox.Show("Load Failed", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error));
                }
                else {
                    bLoadOrDownload = true;
                    SetWaitText("Showing ....");
                    this.UiInvoke(() => UpdateResultView());
                }

                bWait = false;
                this.UiInvoke(() => {
                    ShowWaitCancel(true);
                    ShowWaitProgress(true);
                    UpdateView();
                    SetWaitTextAlign(ContentAlignment.MiddleRight);
                });
            }).Start();
        }

        private void btnSave_Click(object sender, EventArgs e) {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            dialog.Description = "Select location for save data";
            dialog.ShowNewFolderButton = false;
            dialog.SelectedPath = Settings.Instance.DownloadSaveFolder;
            dialog.ShowNewFolderButton = true;
            if (dialog.ShowDialog() != DialogResult.OK) {
                return;
            }

            string path = dialog.SelectedPath;
            Settings.Instance.DownloadSaveFolder = path;

            // Runs synchronously on the UI thread without the wait area, and shows an error if
            // Save returns false.
            if (!result.Save(path)) {
                MessageBox.Show("Save Failed", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }

        #region Wait Area

        /// <summary>
        /// Each wait-area helper wraps its control change in UiInvoke, so worker threads can call
        /// them directly.
        /// </summary>
        private void SetWaitText(string text) {
            this.UiInvoke(() => {
                this.lblWait.Text = text;
            });
        }

        private void SetWaitTextAlign(ContentAlignment align) {
            this.UiInvoke(() => {
                this.lblWait.TextAlign = align;
            });
        }

        private void SetWaitProgress(int value, int maximum) {
            this.UiInvoke(() => {
                // Maximum is set before Value because ProgressBar rejects a Value above its
                // Maximum. For example, moving to 150 of 200 after a maximum of 100 would throw if
                // Value were set first.
                this.pbWait.Maximum = maximum;
                this.pbWait.Value = value;
            });
        }

        private void ShowWaitCancel(bool state) {
            this.UiInvoke(() => {
                this.btnWaitCancel.Visible = state;
            });
        }

        private void ShowWaitProgress(bool state) {
            this.UiInvoke(() => {
                this.pbWait.Visible = state;
            });
        }

        #endregion

        #region Downloader

        /// <summary>
        /// Downloads Record, then Event, then the enabled text sections and always SysInfo, over
        /// one connection. Each section runs only if no earlier step set error. The connection is
        /// then closed, and results are published on the UI thread.
        /// </summary>
        private void DownloadProcess() {
            bWait = true;
            SetWaitText("...");
            SetWaitProgress(0, 100);
            UpdateView();
            ShowWaitCancel(false);

            // The cancel handler captures this variable, and each section reassigns it, so Cancel
            // always reaches the downloader that is currently running.
            IDownloadable dl = null;
            Settings settings = Settings.Instance;
            Connection con = null;

            // Once non-empty, every later section is skipped, and the download ends with a message
            // and a cleared result.
            string error = string.Empty;
            // Collects the text sections. They are copied into result only if the whole download
            // succeeded.
            Dictionary<DownloadTextType, string> dic = new Dictionary<DownloadTextType, string>();
     
            new Thread(() =>
            {
                con = new Connection();
                SetWaitText("Connecting ....");

                // Connect
                if (!con.Open(ci.NetIp, ci.NetPort, ci.NetTimeout))
                {
                    // A failed connect skips every section but still goes through disconnect and
                    // reporting.
                    error = "Connection failed.";
                }

                // handle for cancel download
                EventHandler cancelDownload = (sender2, e2) =>
                {
                    if (dl != null)
                    {
                        dl.Cancel();
                    }
                };
                btnWaitCancel.Click += cancelDownload;
                ShowWaitCancel(true);

                // Download
                if (string.IsNullOrEmpty(error) && settings.DownloadRecord)
                {
                    dl = new DownloadRecord(con);

                    error = DownloadSection("Record", dl);
                    if (string.IsNullOrEmpty(error))
                    {
                        // The record table goes into result as soon as its section succeeds. If a
                        // later section fails, the result.Clear call below discards it.
                        result.RecordTable = ((DownloadRecord)dl).Result.ConvertToDataTable();
                    }

                    Thread.Sleep(500);
                }

                if (string.IsNullOrEmpty(error) && settings.DownloadEvent)
                {
                    dl = new DownloadPF(con);

                    error = DownloadSection("Event", dl);
                    if (string.IsNullOrEmpty(error)) {
                        result.Event = ((DownloadPF)dl).Result;
                    }

                    Thread.Sleep(500);
                }

                List<DownloadTextType> listDownloadType = new List<DownloadTextType>();
                if (settings.DownloadMeter) { 
                    listDownloadType.Add(DownloadTextType.Meter);
                }
                if (settings.DownloadDemand) {
                    listDownloadType.Add(DownloadTextType.Demand);
                }
                if (settings.DownloadMinMax) {
                    listDownloadType.Add(DownloadTextType.MinMax);
                }
                // SysInfo is added unconditionally, so a download always fetches at least one text
                // section even when every setting is off.
                listDownloadType.Add(DownloadTextType.SysInfo);
                for (int i = 0; i < listDownloadType.Count; i++)
                {
                    DownloadTextType t = listDownloadType[i];
                    // The enum field description at index 1 is used as the section title in the
                    // wait label.
                    string description = EnumInfoBase<DownloadTextType>.GetFieldDescription(t, 1);

                    if (string.IsNullOrEmpty(error)) {
                        Thread.Sleep(500);
                        dl = new DownloadText(con, t);

                        error = DownloadSection(description, dl);

                        if (string.IsNullOrEmpty(error)) {
                            // Add would throw on a duplicate key, but each type appears at most
                            // once in listDownloadType.
                            dic.Add(t, string.Empty);

                            if (t == DownloadTextType.SysInfo)
                            {
                                // SysInfo gets the download time appended, formatted with English
                                // month names and a 24-hour clock, whatever the system culture.
                                dic[t] = string.Format("{0}\r\n\r\nDownload at {1}", ((DownloadText)dl).Result, DateTime.Now.ToString("dd MMM yyyy HH:mm:ss", CultureInfo.GetCultureInfo("en-US")));
                            }
                            else {
                                dic[t] = ((DownloadText)dl).Result;
                            }
                        }
                    }
                }

                // Disconnect
                ShowWaitCancel(false);
                SetWaitText("Disconnecting ....");
                // The connection is closed only if it is still open.
                if (con != null && con.IsOpen) {
                    con.Close();
                    con = null;
                }

                SetWaitText("Showing ....");
                this.UiInvoke(() => {
                    if (!string.IsNullOrEmpty(error))
                    {
                        MessageBox.Show(error, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // Clearing also drops sections that were stored before the failure.
                        result.Clear();
                    }
                    else {
                        // Sections that were disabled in the settings have no key and show as
                        // empty text.
                        result.Meter = dic.ContainsKey(DownloadTextType.Meter) ? dic[DownloadTextType.Meter] : string.Empty;
                        result.Demand = dic.ContainsKey(DownloadTextType.Demand) ? dic[DownloadTextType.Demand] : string.Empty;
                        result.MinMax = dic.ContainsKey(DownloadTextType.MinMax) ? dic[DownloadTextType.MinMax] : string.Empty;
                        result.Info = dic.ContainsKey(DownloadTextType.SysInfo) ? dic[DownloadTextType.SysInfo] : string.Empty;
                    }

                    // remove handle for cancel download
                    btnWaitCancel.Click -= cancelDownload;

                    UpdateResultView();
                    // Only an error-free download enables Save.
                    bLoadOrDownload = string.IsNullOrEmpty(error);
                    bWait = false;
                    ShowWaitCancel(true);
                    UpdateView();
                });
            }).Start();
        }

        /// <summary>
        /// Runs dl.Start on a new thread and blocks the calling thread on waitHandle until
        /// DownloadFinish or DownloadError fires. Returns the error message, or an empty string on
        /// success.
        /// </summary>
        public string DownloadSection(string title, IDownloadable dl)
        {
            ManualResetEvent waitHandle = new ManualResetEvent(false);
            string error = string.Empty;
            Thread t = new Thread(() =>
            {
                dl.DownloadState += (s, ee) =>
                {
                    // While data arrives, the label shows the received size. The bar moves only
                    // while the count is below the maximum; for example, 512 of 2048 shows a
                    // quarter, and a count at or above the maximum leaves the bar unchanged.
                    if (ee.State == DownloadState.Received)
                    {
                        this.SetWaitText(string.Format("{0} - {1}: {2}", title, EnumInfoBase<DownloadState>.GetFieldDescription(ee.State, 0), Utility.SizeSuffix(ee.ReceiveCount, 1)));

                        if (ee.ReceiveCount < ee.ReceiveMaxCount)
                        {
                            this.SetWaitProgress(ee.ReceiveCount, ee.ReceiveMaxCount);
                        }
                    }
                    else
                    {
                        this.SetWaitText(string.Format("{0} - {1}", title, EnumInfoBase<DownloadState>.GetFieldDescription(ee.State, 0)));
                    }
                };

                dl.DownloadFinish += (s, ee) =>
                {
                    SetWaitText("Preparing for the show");
                    waitHandle.Set();
                };

                // The message is stored before the handle is set, so the waiting thread reads it
                // after it wakes.
                dl.DownloadError += (s, ee) =>
                {
                    error = ee.Exception.Message;
                    waitHandle.Set();
                };

                dl.Start();
            });
            t.Start();

            waitHandle.WaitOne();

            return error;
        }

        #endregion
    }
}
