using System;
using System.Drawing;
using System.Windows.Forms;

using SyveNor.WinForms;

namespace SyveNor
{
    /// <summary>
    /// The main window: one tab page for each of the program's screens.
    /// </summary>
    public class MainForm : Form
    {
        private TabControl tabControl = new TabControl();
        private TabPage tabPageEncryption = new TabPage("Encryption");
        private EncryptionDlg encryptionDlg = new EncryptionDlg();

        public MainForm(string fileSpec)
        {
            this.Text = "SyveNor";
            this.ClientSize = new Size(900, 640);

            encryptionDlg.Dock = DockStyle.Fill;
            encryptionDlg.CloseRequested += encryptionDlg_CloseRequested;
            tabPageEncryption.Controls.Add(encryptionDlg);

            tabControl.Dock = DockStyle.Fill;
            tabControl.TabPages.Add(tabPageEncryption);
            this.Controls.Add(tabControl);
        }

        private void encryptionDlg_CloseRequested(object sender, EventArgs e)
        {
            tabControl.SelectedIndex = 0;
        }
    }
}
