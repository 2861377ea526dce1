/*
 * Builds a fixed-size prompt whose three buttons each close it with a different DialogResult, so
 * the caller tells copy, save and cancel apart by the result it gets back.
 */
using System.Windows.Forms;
using Common_Globalization;

namespace SyveNor.HexViewerControl
{
    /// <summary>
    /// Asked before a large selection is copied to the clipboard as text: OK copies, Yes saves it
    /// to a text file instead, Cancel stops.
    /// </summary>
    public class ConfirmCopyDialog : Form
    {
        public ConfirmCopyDialog(long rowCount)
        {
            Text = CommonGlobalization.Instance.Translate("Copy to Clipboard");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(390, 90);
            var label = new Label
            {
                Text = string.Format(CommonGlobalization.Instance.Translate("The selection has {0:###,##0} lines. Copy them to the clipboard, or save them to a file?"), rowCount),
                Left = 10, Top = 10, Width = 370, Height = 36
            };
            // Buttons start at 100, 195 and 290, each 90 wide with 5-pixel gaps, so Cancel ends at
            // 380 inside the 390-wide client area.
            var copy = new Button { Text = CommonGlobalization.Instance.Translate("&Copy"), Left = 100, Top = 55, Width = 90, DialogResult = DialogResult.OK };
            var save = new Button { Text = CommonGlobalization.Instance.Translate("&Save to File..."), Left = 195, Top = 55, Width = 90, DialogResult = DialogResult.Yes };
            var cancel = new Button { Text = CommonGlobalization.Instance.Translate("Cancel"), Left = 290, Top = 55, Width = 90, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { label, copy, save, cancel });
            // Enter chooses Copy and Escape chooses Cancel.
            AcceptButton = copy;
            CancelButton = cancel;
        }
    }
}
