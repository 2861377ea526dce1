/*
 * Lets the user build a byte pattern, typed into the hex input box or taken from the start of a
 * chosen file, and ask for it to be inserted at, or written over, a start address a set number of
 * times. The constructor fixes the file size and start address. ApplyLanguage then fills the mode
 * combo, and only after that can ApplyStickySettings select the saved mode in it. OK and Cancel
 * both store the mode choices in Settings, but only OK raises InsertOverwriteRequested, with
 * arguments read from the controls at that moment. Reset undoes a file selection and empties the
 * pattern.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Common_Globalization;
using HexViewer;
using MemoryMappedFiles;


namespace SyveNor
{
    public partial class InsertOverwriteDlg : Form
    {
        /// <summary>
        /// Only passed to the address picker; it is never changed after construction.
        /// </summary>
        private long m_FileSize;
        /// <summary>
        /// Sent with every request; it is replaced only when the address picker returns OK.
        /// </summary>
        private long m_StartAddress;
        private string m_FileName;



        public delegate void InsertOverwriteRequestHandler(InsertOverwriteRequestEventArgs e);
        [Category("Action"), Description("Fires when Insert/Overwrite is requested.")]
        public event InsertOverwriteRequestHandler InsertOverwriteRequested;
        /// <summary>
        /// Does nothing when there are no subscribers. RepeatCount is the box's decimal truncated
        /// to int, within the designer's range of 1 to 1,000,000. FileName is whatever the
        /// read-only box holds, which is empty after Reset.
        /// </summary>
        protected virtual void OnInsertOverwriteRequest()
        {
            if (InsertOverwriteRequested != null)
            {
                byte[] PatternToEnter = hexOrTextInputBoxExtended1.SequenceToSearchFor;
                bool InsertEditMode = radioButtonInsert.Checked;
                int RepeatCount = (int)numericUpDownRepeatCount.Value;
                InsertOverwriteRequestEventArgs args = new InsertOverwriteRequestEventArgs(PatternToEnter, RepeatCount, InsertEditMode, m_StartAddress, textBoxFileName.Text);
                InsertOverwriteRequested(args);
            }
        }
        public InsertOverwriteDlg(long StartAddress, long CurrentFileSize)
        {
            m_FileSize = CurrentFileSize;
            // A start address of -1 becomes 0.
            if (StartAddress == -1) m_StartAddress = 0; else m_StartAddress = StartAddress;
            
            InitializeComponent();

            hexOrTextInputBoxExtended1.ShowCaseSensitive = false;
            hexOrTextInputBoxExtended1.ShowBinaryPatternTab = false;
            // Shows the same address in both bases. For example, 65280 gives "0000FF00 Hex/65,280
            // Dec", with digit grouping that follows the current culture.
            labelStartAddress.Text = string.Format("{0:X8} Hex/{0:###,##0} Dec", m_StartAddress);
            hexOrTextInputBoxExtended1.ShowTextTab = false;

            ApplyLanguage();
            ApplyStickySettings();
        }
        public void ApplyLanguage()
        {
            this.Text = CommonGlobalization.Instance.Translate("<!--InsOvrDlg-->Insert/Overwrite");
            groupBoxMode.Text = CommonGlobalization.Instance.Translate("<!--InsOvrDlg-->Mode");
            radioButtonInsert.Text = CommonGlobalization.Instance.Translate("<!--InsOvrDlg-->Insert at Start Position");
            radioButtonOverwrite.Text = CommonGlobalization.Instance.Translate("<!--InsOvrDlg-->Overwrite from Start Position Using Operation:");
            // Clearing and re-adding the items drops any selection, so a caller who runs this
            // again must reselect the mode. The constructor does this through ApplyStickySettings.
            comboBoxOverwriteMode.Items.Clear();
            comboBoxOverwriteMode.Items.Add(new ComboBoxItem(OverWriteModes.Replace));
            comboBoxOverwriteMode.Items.Add(new ComboBoxItem(OverWriteModes.OR));
            comboBoxOverwriteMode.Items.Add(new ComboBoxItem(OverWriteModes.AND));
            comboBoxOverwriteMode.Items.Add(new ComboBoxItem(OverWriteModes.XOR));
            comboBoxOverwriteMode.Enabled = radioButtonOverwrite.Checked;
            groupBoxStartAddress.Text = CommonGlobalization.Instance.Translate("<!--InsOvrDlg-->Start Address");
            buttonChangeStartAddress.Text = CommonGlobalization.Instance.Translate("<!--InsOvrDlg-->&Change...");
            linkLabelSelectFromFile.Text = CommonGlobalization.Instance.Translate("<!--InsOvrDlg-->Select Inserts from File...");
            labelFileName.Text = CommonGlobalization.Instance.Translate("<!--InsOvrDlg-->File Name:");
            // The translated sentence is split at its "{0" placeholder so the number box sits
            // where the count belongs. For the English text, labelRepeatCount gets "Repeat
            // insert/overwrite values ", the remainder is "} times.", and labelMultiplier gets "
            // times." after the "}". Without a placeholder, the whole sentence goes into the first
            // label and the second label is blank.
            String s = CommonGlobalization.Instance.Translate("<!--InsOvrDlg-->Repeat insert/overwrite values {0} times.");
            int indx = s.IndexOf("{0");
            if (indx >= 0)
            {
                labelRepeatCount.Text = s.Substring(0, indx);
                s = s.Substring(indx + 2);
                indx = s.IndexOf("}");
                if (indx >= 0)
                {
                    labelMultiplier.Text = s.Substring(indx + 1);
                }
                else
                {
                    labelMultiplier.Text = "";
                }
            }
            else
            {
                labelRepeatCount.Text = s;
                labelMultiplier.Text = "";
            }
            // Places the number box right after the first label, and the second label right after
            // the box, using their current widths.
            numericUpDownRepeatCount.Left = labelRepeatCount.Left + labelRepeatCount.Width;
            labelMultiplier.Left = numericUpDownRepeatCount.Left + numericUpDownRepeatCount.Width;
            hexOrTextInputBoxExtended1.ApplyLanguage();

            buttonOK.Text = CommonGlobalization.Instance.Translate("&OK");
            buttonCancel.Text = CommonGlobalization.Instance.Translate("&Cancel");
            buttonReset.Text = CommonGlobalization.Instance.Translate("<!--InsOvrDlg-->Reset");
        }
        private void SaveStickySettings()
        {
            Settings.Instance.InsertOverwriteRadioButtonInsertSelected = radioButtonInsert.Checked;
            // The cast expects a ComboBoxItem to be selected; with no selection, reading Method
            // throws NullReferenceException.
            Settings.Instance.InsertOvewriteMode = ((ComboBoxItem)comboBoxOverwriteMode.SelectedItem).Method;
        }
        private void ApplyStickySettings()
        {
            if (Settings.Instance.InsertOverwriteRadioButtonInsertSelected)
            {
                radioButtonInsert.Checked = true;
                comboBoxOverwriteMode.Enabled = false;
            }
            else
            {
                radioButtonOverwrite.Checked = true;
                comboBoxOverwriteMode.Enabled = true;
            }

            OverWriteModes mode = Settings.Instance.InsertOvewriteMode;
            // Selects the first item whose mode equals the stored one. If none matches, nothing is
            // selected, because ApplyLanguage has just cleared the list.
            for (int i = 0; i < comboBoxOverwriteMode.Items.Count; ++i)
            {
                if (((ComboBoxItem)comboBoxOverwriteMode.Items[i]).Method == mode)
                {
                    comboBoxOverwriteMode.SelectedIndex = i;
                    break;
                }
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The handler reads the operation from the sticky settings.
            SaveStickySettings();
            OnInsertOverwriteRequest();
        }

        private void buttonChangeStartAddress_Click(object sender, EventArgs e)
        {
            // The picker receives the file size and the current address. Cancel leaves both the
            // address and the label unchanged.
            InsertOverwriteSelectAddressDlg dlg = new InsertOverwriteSelectAddressDlg(m_FileSize, m_StartAddress);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                m_StartAddress = dlg.StartAddress;
                labelStartAddress.Text = String.Format("{0:X8} Hex/{0:###,##0} Dec", m_StartAddress);
            }
        }

        private void linkLabelSelectFromFile_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (openFileDialogSelectFromFile.ShowDialog() == DialogResult.OK)
            {
                MemoryMappedStream file = new MemoryMappedStream();
                file.LoadFromFile(openFileDialogSelectFromFile.FileName, 0);
                // The pattern is the file's first bytes, at most 128.
                byte[] data = new byte[128];
                // Trims the buffer to the count that Read returns, so a 10-byte file yields a
                // 10-byte pattern.
                Array.Resize(ref data, file.Read(data));
                file.Close();
                hexOrTextInputBoxExtended1.SequenceToSearchFor = data;
                m_FileName = openFileDialogSelectFromFile.FileName;
                textBoxFileName.Text = m_FileName;
                panelSelectFromFile.Visible = true;
                // The input box stays disabled until Reset. Its previous tab is saved in
                // TabIndexSaved before tab 1 is shown.
                hexOrTextInputBoxExtended1.Enabled = false;
                TabIndexSaved = hexOrTextInputBoxExtended1.ActiveTabIndex;
                hexOrTextInputBoxExtended1.ActiveTabIndex = 1;
            }
        }

        /// <summary>
        /// Clears the file name, hides the file panel, empties the pattern and re-enables the box.
        /// The saved tab is restored once and then set to null, so a second Reset keeps the current
        /// tab.
        /// </summary>
        private void buttonReset_Click(object sender, EventArgs e)
        {
            textBoxFileName.Text = "";
            panelSelectFromFile.Visible = false;
            hexOrTextInputBoxExtended1.EmptyBox();
            hexOrTextInputBoxExtended1.SequenceToSearchFor = new byte[0];
            hexOrTextInputBoxExtended1.Enabled = true;
            if (TabIndexSaved != null)
                hexOrTextInputBoxExtended1.ActiveTabIndex = TabIndexSaved.Value;
            TabIndexSaved = null;
        }
        /// <summary>
        /// Null while no file pattern is loaded. If a second file is loaded without Reset, it
        /// stores 1, the tab the first load showed.
        /// </summary>
        private int? TabIndexSaved = null;

        /// <summary>
        /// Only this radio button's event is wired. Both buttons share groupBoxMode, so checking
        /// either one unchecks the other and fires this handler.
        /// </summary>
        private void radioButtonInsert_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxOverwriteMode.Enabled = radioButtonOverwrite.Checked;
        }
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // The mode choices are stored even on cancel, but no request is raised.
            SaveStickySettings();
            this.Close();
        }
    }
}
