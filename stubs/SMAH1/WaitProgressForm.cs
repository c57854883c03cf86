// Stand-in for the author's helper library SMAH1 (not served anywhere), written from its callers.
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace SMAH1.Forms.Wait
{
    /// <summary>
    /// Shows a message and a progress bar while 'work' runs off the UI thread, then closes and runs 'done' on it.
    /// Message, Maximum and Value may be set from the worker thread.
    /// </summary>
    public class WaitProgressForm : Form
    {
        private readonly Action<WaitProgressForm> work;
        private readonly Action done;
        private readonly Label lblMessage;
        private readonly ProgressBar progress;

        public WaitProgressForm(Form owner, Action<WaitProgressForm> work, Action done, bool canCancel)
        {
            this.work = work;
            this.done = done;
            Owner = owner;

            lblMessage = new Label { Location = new Point(12, 9), Size = new Size(360, 20), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
            progress = new ProgressBar { Location = new Point(12, 34), Size = new Size(360, 20), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
            ClientSize = new Size(384, 66);
            Controls.Add(lblMessage);
            Controls.Add(progress);
            ControlBox = canCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = owner?.Text;
        }

        public string Message
        {
            set => OnUI(() => lblMessage.Text = value);
        }

        public int Maximum
        {
            set => OnUI(() => progress.Maximum = Math.Max(value, 0));
        }

        public int Value
        {
            set => OnUI(() => progress.Value = Math.Max(progress.Minimum, Math.Min(value, progress.Maximum)));
        }

        private void OnUI(Action action)
        {
            if (InvokeRequired)
                BeginInvoke(action);
            else
                action();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (Owner != null)
                Location = new Point(Owner.Left + (Owner.Width - Width) / 2, Owner.Top + (Owner.Height - Height) / 2);
            new Thread(() =>
            {
                Exception error = null;
                try
                {
                    work(this);
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                BeginInvoke(new Action(() =>
                {
                    Close();
                    done();
                    if (error != null)
                    {
                        // surfaces on the UI thread as one thrown in an event handler does
                        Application.OnThreadException(error);
                    }
                }));
            }) { IsBackground = true }.Start();
        }
    }
}
