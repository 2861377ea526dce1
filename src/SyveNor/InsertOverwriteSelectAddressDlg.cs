/*
 * Collects a start address as hex text, prefilled with the address the caller passes, and closes
 * with OK only once that text is a valid address. The caller shows the dialog modally and reads
 * StartAddress after an OK result. ok_Click is the only place where the value is checked and
 * accepted, so the constructor and StartAddress hold the caller's value until then.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Common_Globalization;

namespace SyveNor
{
    /// <summary>
    /// Asks for the start address of an insert or overwrite: a hex address from 0 to the file's
    /// size. OK is refused for anything else.
    /// </summary>
    public class InsertOverwriteSelectAddressDlg : Form
    {
        /// <summary>
        /// Holds the hex text being edited; ok_Click parses it only when OK is pressed, not while
        /// typing.
        /// </summary>
        private readonly TextBox m_Address = new TextBox();
        private readonly long m_FileSize;

        public InsertOverwriteSelectAddressDlg(long fileSize, long startAddress)
        {
            m_FileSize = fileSize;
            // Preset so that a cancelled dialog still reports the caller's address.
            StartAddress = startAddress;
            Text = CommonGlobalization.Instance.Translate("<!--InsOvrDlg-->Start Address");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(260, 80);
            var label = new Label { Text = CommonGlobalization.Instance.Translate("<!--InsOvrDlg-->Address (hex):"), Left = 10, Top = 14, Width = 90 };
            m_Address.SetBounds(105, 10, 145, 20);
            // Plain "X" adds no padding or prefix, so 4096 shows as "1000".
            m_Address.Text = startAddress.ToString("X");
            // OK has no DialogResult of its own, so the form stays open until ok_Click sets one.
            var ok = new Button { Text = CommonGlobalization.Instance.Translate("&OK"), Left = 94, Top = 45 };
            var cancel = new Button { Text = CommonGlobalization.Instance.Translate("&Cancel"), Left = 175, Top = 45, DialogResult = DialogResult.Cancel };
            ok.Click += ok_Click;
            Controls.AddRange(new Control[] { label, m_Address, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public long StartAddress { get; private set; }

        private void ok_Click(object sender, EventArgs e)
        {
            long address;
            // HexNumber accepts no sign or "0x" prefix. Sixteen digits with the top bit set parse
            // as a negative long, which the >= 0 test refuses. An address equal to the size is
            // accepted: with fileSize 256, "100" gives 256 and passes, while "101" gives 257 and
            // is refused.
            if (long.TryParse(m_Address.Text.Trim(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out address)
                && address >= 0 && address <= m_FileSize)
            {
                StartAddress = address;
                DialogResult = DialogResult.OK;
            }
            else
            {
                // DialogResult stays None, so the form stays open and the bad text is selected for
                // retyping.
                m_Address.SelectAll();
                m_Address.Focus();
            }
        }
    }
}
