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
        private TabPage tabPageHex = new TabPage("Hex");
        private VerySimpleListView hexView = new VerySimpleListView();
        private TabPage tabPageEncryption = new TabPage("Encryption");
        private EncryptionDlg encryptionDlg = new EncryptionDlg();

        public MainForm(string fileSpec)
        {
            this.Text = "SyveNor";
            this.ClientSize = new Size(900, 640);

            hexView.Dock = DockStyle.Fill;
            // A plain file has no named address ranges and no alternate data streams.
            hexView.NamedAddressRanges = new NamedAddressRanges();
            hexView.ADSEnabled = false;
            hexView.FileDropped += hexView_FileDropped;
            hexView.FileSpec = fileSpec;
            tabPageHex.Controls.Add(hexView);

            encryptionDlg.Dock = DockStyle.Fill;
            encryptionDlg.CloseRequested += encryptionDlg_CloseRequested;
            tabPageEncryption.Controls.Add(encryptionDlg);

            tabControl.Dock = DockStyle.Fill;
            tabControl.TabPages.Add(tabPageHex);
            tabControl.TabPages.Add(tabPageEncryption);
            this.Controls.Add(tabControl);
        }

        /// <summary>
        /// A file dropped on the hex view is opened in it.
        /// </summary>
        private void hexView_FileDropped(DragEventArgs e)
        {
            var files = (string[])e.Data.GetData(DataFormats.FileDrop);
            if (files != null && files.Length > 0)
            {
                hexView.FileSpec = files[0];
            }
        }

        private void encryptionDlg_CloseRequested(object sender, EventArgs e)
        {
            tabControl.SelectedIndex = 0;
        }
    }
}
