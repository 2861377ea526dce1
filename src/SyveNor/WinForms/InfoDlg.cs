using System.Drawing;
using System.Windows.Forms;

namespace SyveNor.WinForms
{
    /// <summary>
    /// Small tool window showing the description of the selected algorithm.
    /// Closing it with its X only hides it, so it can be shown again.
    /// </summary>
    public class InfoDlg : Form
    {
        private TextBox textBoxInfo = new TextBox();

        public InfoDlg()
        {
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ClientSize = new Size(360, 240);

            textBoxInfo.Multiline = true;
            textBoxInfo.ReadOnly = true;
            textBoxInfo.ScrollBars = ScrollBars.Vertical;
            textBoxInfo.Dock = DockStyle.Fill;
            this.Controls.Add(textBoxInfo);
        }

        public string Info
        {
            get { return textBoxInfo.Text; }
            set { textBoxInfo.Text = value; }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
            base.OnFormClosing(e);
        }
    }
}
