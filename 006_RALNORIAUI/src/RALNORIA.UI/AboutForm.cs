using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace RALNORIA.UI
{
    public class AboutForm : Form
    {
        public AboutForm(Assembly assembly)
        {
            // Falls back to the assembly name when there is no AssemblyTitle attribute or its
            // Title is null.
            var title = assembly.GetCustomAttribute<AssemblyTitleAttribute>()?.Title ?? assembly.GetName().Name;

            Label lblTitle = new Label();
            lblTitle.Location = new Point(12, 12);
            lblTitle.Size = new Size(260, 40);
            // The label is 40 high so both the title line and the version line fit.
            lblTitle.Text = title + "\r\nVersion " + assembly.GetName().Version;

            Button btnOk = new Button();
            btnOk.DialogResult = DialogResult.OK;
            btnOk.Location = new Point(197, 60);
            btnOk.Text = "OK";

            AcceptButton = btnOk;
            ClientSize = new Size(284, 95);
            Controls.Add(lblTitle);
            Controls.Add(btnOk);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "About " + title;
        }
    }
}
