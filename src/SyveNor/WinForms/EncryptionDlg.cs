/*
 * Provides a user control that encrypts or decrypts one file into another with a password and an
 * algorithm picked from a list. Clicking Encrypt or Decrypt validates the inputs, builds the
 * matching BaseEncryption object from the combo box text, and runs it on the trimmed paths, timing
 * the run and reporting the result in the status strip and a message box. All user-facing strings
 * live in one array indexed by the Texts enum; ApplyLanguage must fill it before the constructor
 * copies those strings onto the controls. A separate InfoDlg window shows a description of the
 * selected algorithm, and the help check box, the combo box and the window's own visibility are
 * kept in step.
 */
using System;
using System.Windows.Forms;

using System.Security.Cryptography;

using System.IO;

namespace SyveNor.WinForms
{
    public partial class EncryptionDlg : UserControl
    {
        /// <summary>
        /// Raised by the Close button so the hosting form decides how to close; the control never
        /// closes or disposes itself.
        /// </summary>
        public event EventHandler<EventArgs> CloseRequested;

        /// <summary>
        /// One info window is created per control and reused; it is shown and hidden rather than
        /// recreated, so its text and description persist between openings.
        /// </summary>
        private InfoDlg m_InfoDlg = new InfoDlg();
        
        /// <summary>
        /// Each value is cast to int to index m_Texts, so declaration order fixes the slot of every
        /// string; the names are only keys and their spelling does not affect behavior.
        /// </summary>
        private enum Texts
        {
            AlgoDesc_AES,
            AlgoDesc_DES,
            AlgoDesc_RC2,
            AlgoDesc_Rijndael,
            AlgoDesc_TripleDes,

            OpenFileDialogCaption,
            OpenFileDialogFilter,
            SaveFileDialogCaption,
            
            StatusBarEnryptionComplete,
            
            DialogBoxEncyptionCompleteText,
            DialogBoxEncyptionCompleteTitle,

            StatusBarEnryptionProblem,
            DialogBoxEnryptionProblemTitle,
            
            StatusBarDecryptionComplete,
            
            DialogBoxDecryptionCompleteText,
            DialogBoxDecryptionCompleteTitle,

            StatusBarDecryptionProblem,
            DialogBoxDecryptionProblemTitle,
            
            MessageBoxSourceFileEmpty,
            MessageBoxSourceFileEmptyTitle,

            MessageBoxSourceFileDoesNotExist,
            MessageBoxSourceFileDoesNotExistTitle,
            
            MessageBoxOutputFileEmpty,
            MessageBoxOutputFileAlreadyExists,
            MessageBoxPleaseConfirmTitle,

            MessageBoxPleaseEnterPassword,
            MessageBoxPleaseEnterPasswordTitle,

            TooltipClickForMoreInfo,
            TooltipClickToCloseInfo,

            statusBarReady,
            lablePassword,
            labelAlgorithm,
            GroupBoxEncryptionDecryption,
            buttonCloseText,
            btnEncryptText,
            btnDecryptText,
            LabelOutputFileText,
            LabelSourceFileText,
            grpFilesText
        }

        /// <summary>
        /// Holds one string per Texts value, 39 in all, so the 40 slots cover the enum; adding
        /// values beyond 40 would make the indexing throw.
        /// </summary>
        string[] m_Texts = new string[40];

        public EncryptionDlg()
        {
            // Controls must exist before the info window's event is hooked and before the texts
            // below are assigned to them.
            InitializeComponent();

            m_InfoDlg.VisibleChanged += new EventHandler(m_InfoDlg_VisibleChanged);

            // ApplyLanguage has to run first: until then every slot of m_Texts is null and the
            // assignments below would blank the labels.
            ApplyLanguage();
            toolTip1.SetToolTip(checkBoxHelp, m_Texts[(int)Texts.TooltipClickForMoreInfo]);
            statusLabel.Text = m_Texts[(int)Texts.statusBarReady];

            labelPassword.Text = m_Texts[(int)Texts.lablePassword];
            labelAlgorithm.Text = m_Texts[(int)Texts.labelAlgorithm];

            groupBoxEncryptionDecryption.Text = m_Texts[(int)Texts.GroupBoxEncryptionDecryption];
            buttonClose.Text = m_Texts[(int)Texts.buttonCloseText];

            btnEncrypt.Text = m_Texts[(int)Texts.btnEncryptText];
            btnDecrypt.Text = m_Texts[(int)Texts.btnDecryptText];

            LabelOutputFile.Text = m_Texts[(int)Texts.LabelOutputFileText];
            LabelSourceFile.Text = m_Texts[(int)Texts.LabelSourceFileText];
            grpFiles.Text = m_Texts[(int)Texts.grpFilesText];
        }

        /// <summary>
        /// Backing field for DefaultInstance; stays null until the property is first read.
        /// </summary>
        private static EncryptionDlg _DefaultInstance;
        public static EncryptionDlg DefaultInstance
        {
            get
            {
                // Lazy creation on first read; every later read returns the same control, while
                // calling the constructor directly still yields independent instances.
                if (_DefaultInstance == null)
                {
                    _DefaultInstance = new EncryptionDlg();
                }
                return _DefaultInstance;
            }
        }

        #region Text changing region

        /// <summary>
        /// Fills the texts used by all user interface elements
        /// </summary>
        public void ApplyLanguage()
        {
            // The five description entries are plain text shown in the info window by
            // ApplyInfoDescription; Environment.NewLine pairs give blank lines between paragraphs.
            m_Texts[(int) Texts.AlgoDesc_AES] =
                "The Advanced Encryption Standard is a Federal Information Processing Standards (FIPS) cryptographic algorithm, approved in 2001, that can be used to encrypt and decrypt electronic data.  " +
                Environment.NewLine + 
                Environment.NewLine + 
                "The AES algorithm is capable of using cryptographic keys of 128, 192, and 256 bits to encrypt and decrypt data blocks of 128 bits." +
                Environment.NewLine +
                Environment.NewLine +
                "AES is currently used to encrypt government classified information up to the Top Secret level.";

            m_Texts[(int) Texts.AlgoDesc_DES] =
                "The Data Encryption Standard is a Federal Information Processing Standards (FIPS) cryptographic algorithm approved in 1976 that can be used to encrypt and decrypt electronic data." +
                    Environment.NewLine +
                    Environment.NewLine + 
                    "The DES algorithm is capable of using cryptographic keys of 56 bits to encrypt and decrypt data blocks of 64 bits." +
                    Environment.NewLine + 
                    Environment.NewLine +
                    "The DES algorithm is now considered to be insecure for many applications, although it is still widely used by financial services and other industries worldwide to protect sensitive on-line information.";
            
            m_Texts[(int) Texts.AlgoDesc_RC2] = 
                "RC2 is a Lotus Software custom cryptographic algorithm created for use with the Lotus Notes software.  It was approved for export in 1989." +
                Environment.NewLine + 
                Environment.NewLine + 
                "The RC2 algorithm is capable of using cryptographic keys of variable sizes in any multiple of 8 bits, with a minimum of 8 bits, and a maximum of 128 bits, to encrypt and decrypt data blocks of 64 bits.";

            m_Texts[(int) Texts.AlgoDesc_Rijndael] =
                "The Rijndael encryption algorithm won the Advanced Encryption Standards competition, and has become what is known today as AES, which is a Federal Information Processing Standards (FIPS) cryptographic algorith, approved in 2001, that can be used to encrypt and decrypt electronic data." +
                    Environment.NewLine + 
                    Environment.NewLine +
                    "The Rijndael algorithm supports a larger range of key and block sizes than AES, and is capable of using cryptographic keys and block sizes in any multiple of 32 bits, with a minimum of 128 bits, and a maximum of 256 bits.";


            m_Texts[(int) Texts.AlgoDesc_TripleDes] =
                "The Triple Data Encryption Standard is a Federal Information Processing Standards (FIPS) cryptographic algorith preferred in 1999 that can be used to encrypt and decrypt electronic data." +
                    Environment.NewLine + 
                    Environment.NewLine +
                    "The Triple DES algorithm is capable of using cryptographic keys of 112 and 168 bits to encrypt and decrypt data blocks of 64 bits." +
                    Environment.NewLine +
                    Environment.NewLine +
                    "The Triple DES algorithm was derived from the DES algorithm.  It expanded the key space without switching to a new algorithm.  The Triple DES algorithm uses the DES algorithm 3 times." +
                    Environment.NewLine +
                    Environment.NewLine +
                    "Triple DES is slowly disappearing from use, superseded by AES.  However, it is still approved through the year 2030 for sensitive government information.";





            // The entries with {0} are composite format strings; callers pass the file name,
            // exception message or elapsed seconds through string.Format.
            m_Texts[(int) Texts.OpenFileDialogCaption] = "Please select an Input file";
            m_Texts[(int) Texts.OpenFileDialogFilter] = "All Files";
            m_Texts[(int) Texts.SaveFileDialogCaption] = "Please enter an output file.";
            // With the format ##0.0000 an elapsed time of 1.23456 seconds appears as 1.2346, and
            // 0.5 seconds as 0.5000.
            m_Texts[(int) Texts.StatusBarEnryptionComplete] = "Encryption completed successfully in {0:##0.0000} seconds.";
            m_Texts[(int) Texts.DialogBoxEncyptionCompleteText] = "Encryption complete!";
            m_Texts[(int) Texts.DialogBoxEncyptionCompleteTitle] = "Encryption complete";
            m_Texts[(int) Texts.StatusBarEnryptionProblem] = "There was a problem with encryption: {0}.";
            m_Texts[(int) Texts.DialogBoxEnryptionProblemTitle] = "Cannot encrypt";
            m_Texts[(int) Texts.StatusBarDecryptionComplete] = "Decryption completed successfully in {0:##0.0000} seconds.";
            m_Texts[(int) Texts.DialogBoxDecryptionCompleteText] = "Decryption complete!";
            m_Texts[(int) Texts.DialogBoxDecryptionCompleteTitle] = "Decryption complete";
            m_Texts[(int) Texts.StatusBarDecryptionProblem] = "There was a problem with decryption: {0}.";
            m_Texts[(int) Texts.DialogBoxDecryptionProblemTitle] = "Cannot decrypt";
            m_Texts[(int) Texts.MessageBoxSourceFileEmpty] = "Please enter source file name.";
            m_Texts[(int) Texts.MessageBoxSourceFileEmptyTitle] = "File name cannot be empty";
            m_Texts[(int) Texts.MessageBoxSourceFileDoesNotExist] = "Source file '{0}' does not exist.";
            m_Texts[(int) Texts.MessageBoxSourceFileDoesNotExistTitle] = "Cannot find source file";
            m_Texts[(int) Texts.MessageBoxOutputFileEmpty] = "Please enter output file name.";
            m_Texts[(int) Texts.MessageBoxOutputFileAlreadyExists] = "Output file '{0}' already exists. Do you want to override?";
            m_Texts[(int) Texts.MessageBoxPleaseConfirmTitle] = "Please confirm";
            m_Texts[(int) Texts.MessageBoxPleaseEnterPassword] = "Please enter Password.";
            m_Texts[(int) Texts.MessageBoxPleaseEnterPasswordTitle] = "Password can not be empty";
            m_Texts[(int) Texts.TooltipClickToCloseInfo] = "Click to close info...";
            m_Texts[(int) Texts.TooltipClickForMoreInfo] = "Click for more info...";

            // These entries only fill the array; the constructor copies them to the controls, so
            // calling ApplyLanguage again later does not relabel controls already shown.
            m_Texts[(int) Texts.statusBarReady] = "Ready";
            m_Texts[(int) Texts.lablePassword]  = "Password";
            m_Texts[(int) Texts.labelAlgorithm] = "Algorithm";
            m_Texts[(int) Texts.GroupBoxEncryptionDecryption] = "Encryption/Decryption";
            m_Texts[(int) Texts.buttonCloseText] = "&Close";
            m_Texts[(int) Texts.btnEncryptText] = "Encrypt";
            m_Texts[(int) Texts.btnDecryptText] = "Decrypt";
            m_Texts[(int) Texts.LabelOutputFileText] = "Output File";
            m_Texts[(int) Texts.LabelSourceFileText] = "Input File";
            m_Texts[(int) Texts.grpFilesText] = "Files";
        }

        /// <summary>
        /// this handling happens because user can close the dialog box
        /// manually using window close button <X>
        /// </summary>
        private void m_InfoDlg_VisibleChanged(object sender, EventArgs e)
        {
            // Setting Checked raises CheckedChanged, which calls Show or Hide with the same state
            // the window already has, so the sync ends there rather than looping.
            checkBoxHelp.Checked = m_InfoDlg.Visible;
        }

        #endregion Text changing region

        private void EncryptionDlg_Load(object sender, EventArgs e)
        {
            // Selecting the first item raises SelectedIndexChanged, so the info window gets the
            // AES caption and description as soon as the control loads.
            comboBoxAlgos.SelectedIndex = 0;
        }
       
        private void SelectSourceFile_Click(object sender, EventArgs e)
        {
            Button btn = (Button) sender;
            // The button's Tag holds the name of its text box, and the box is looked up by that
            // name among the button's siblings; a Tag that names no sibling leaves tb null.
            TextBox tb = (TextBox) (btn.Parent.Controls[btn.Tag.ToString()]);

            OpenFileDialog d = new OpenFileDialog();
            d.CheckFileExists = true;
            d.CheckPathExists = true;
            d.Multiselect = false;
            d.RestoreDirectory = true;
            d.Title = m_Texts[(int) Texts.OpenFileDialogCaption];
            d.Filter = (m_Texts[(int) Texts.OpenFileDialogFilter] + " (*.*)|*.*");

            if (d.ShowDialog() == DialogResult.OK)
            {
                // On OK the chosen file name is used; an input file with no output yet also
                // proposes an output next to it, e.g. a.txt gives a.txt.out.
                if (d.FileName.Trim() != "")
                {
                    tb.Text = d.FileName;
                    if (tb == this.tbInput && this.tbOutput.Text.Trim() == "")
                    {
                        this.tbOutput.Text = this.tbInput.Text + ".out";
                    }

                }
            }
            // The dialog is disposed only on this normal path; an exception before here would skip
            // it.
            d.Dispose();
        }

        private void SelectOutputFile_Click(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            // Same Tag lookup as the input button, here resolving to tbOutput.
            TextBox tb = (TextBox)(btn.Parent.Controls[btn.Tag.ToString()]);

            SaveFileDialog d = new SaveFileDialog();
            d.AddExtension = true;
            d.CheckFileExists = false;
            d.CheckPathExists = true;
            d.CreatePrompt = false;
            // Filter starts empty on a new dialog, so this yields "All Files (*.*)|*.*".
            d.Filter = d.Filter + m_Texts[(int) (Texts.OpenFileDialogFilter)] + " (*.*)|*.*";
            d.OverwritePrompt = true;
            d.RestoreDirectory = true;
            d.Title = m_Texts[(int) Texts.SaveFileDialogCaption];

            // The dialog result is not checked; on cancel FileName stays empty because none was
            // preset, so the trimmed-empty test below leaves the text box unchanged.
            d.ShowDialog();

            if (d.FileName.Trim() != "")
                tb.Text = d.FileName;

            d.Dispose();
        }

        private void btnEncrypt_Click(object sender, EventArgs e)
        {
            // All inputs are checked, and an existing output file may already be deleted, before
            // any encryption starts; a false result means a message was already shown.
            if (!this.checkFilesAndPassword())
            {
                return;
            }

            Button senderBtn = (Button)sender;

            // Elapsed time is measured with wall-clock DateTime.Now around the whole
            // EncryptDecrypt call, including file reading and writing.
            DateTime beg = DateTime.Now;
            TimeSpan ts;
            try
            {
                // Any exception from choosing or running the algorithm lands in the catch below,
                // which shows its message in the status strip and a dialog.
                EncryptDecrypt(senderBtn);
                ts = DateTime.Now.Subtract(beg);
                statusLabel.Text = string.Format(m_Texts[(int)Texts.StatusBarEnryptionComplete], ts.TotalSeconds);

                MessageBox.Show(m_Texts[(int)Texts.DialogBoxEncyptionCompleteText], m_Texts[(int)Texts.DialogBoxEncyptionCompleteTitle],
                                                MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                string format = m_Texts[(int)Texts.StatusBarEnryptionProblem];
                string msg = string.Format(format, ex.Message);
                statusLabel.Text = msg;
                MessageBox.Show(msg, m_Texts[(int)Texts.DialogBoxEnryptionProblemTitle],
                                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Thresholds for the decrypt heuristic below: a whole-file entropy under this value counts
        /// as too low for encrypted data.
        /// </summary>
        const double ENTROPY_LOW = 0.9;
        /// <summary>
        /// A byte value occurring with a probability above this is treated as too frequent for
        /// encrypted data, whose byte values are close to evenly spread.
        /// </summary>
        const double SINGLE_BYTE_PROB_DEFAULT = 0.06;

        private void btnDecrypt_Click(object sender, EventArgs e)
        {
            if (!this.checkFilesAndPassword())
            {
                return;
            }

            Button senderBtn = (Button)sender;

            DateTime beg = DateTime.Now;
            TimeSpan ts;
            try
            {
                // Unlike encryption, the success dialog here reuses the status text, so it
                // includes the elapsed seconds.
                EncryptDecrypt(senderBtn);
                ts = DateTime.Now.Subtract(beg);
                statusLabel.Text = string.Format(m_Texts[(int)Texts.StatusBarDecryptionComplete], ts.TotalSeconds);
                
                MessageBox.Show(statusLabel.Text, m_Texts[(int)Texts.DialogBoxDecryptionCompleteTitle],
                                                MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (CryptographicException ce)
            {
                string warnMsg;
                string title = "";

                if (senderBtn == btnEncrypt)
                {
                    warnMsg = string.Format(m_Texts[(int)Texts.StatusBarDecryptionProblem], ce.Message);
                    title = "File cannot be encrypted";

                    LogServices.Log.LogThis(string.Format("Encryption problem: {0}", ce.Message), LogServices.eloglevel.error);
                }
                else
                {
                    try
                    {
                        // Files under 1024 bytes skip the statistics check and go straight to the
                        // generic message.
                        FileInfo fi = new FileInfo(tbInput.Text);
                        if (senderBtn == btnDecrypt && fi.Length >= 1024)
                        {
                            FileStats fs = new FileStats(tbInput.Text, 1, 4096);
                            // If the input looks like ordinary data, by low entropy or one
                            // dominant byte, the user is asked whether it is encrypted and the
                            // handler returns without updating the status strip or logging.
                            if( (fs.GlobalStats.Entropy < ENTROPY_LOW) 
                                || (fs.GlobalStats.MaximumProbability > SINGLE_BYTE_PROB_DEFAULT) )
                            {
                                MessageBox.Show("Are you sure, that selected file is encrypted?");
                                return;
                            }
                        }
                    }
                    catch (Exception)
                    {}

                    warnMsg = "Cannot decrypt the file. Did you provide correct password and encryption algorithm?";
                    title = "File cannot be decrypted.";

                    LogServices.Log.LogThis(string.Format("Decryption problem: {0}", ce.Message), LogServices.eloglevel.error);
                }
                statusLabel.Text = warnMsg;
                MessageBox.Show(warnMsg, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // Non-cryptographic failures, such as I/O errors, are reported with the exception
                // message and logged.
                string format = m_Texts[(int)Texts.StatusBarDecryptionProblem];
                string msg = string.Format(format, ex.Message);
                statusLabel.Text = msg;
                MessageBox.Show(msg, m_Texts[(int)Texts.DialogBoxDecryptionProblemTitle],
                                                MessageBoxButtons.OK, MessageBoxIcon.Error);

                LogServices.Log.LogThis(string.Format("Encryption/Decryption problem: {0}", ex.Message), LogServices.eloglevel.error);
            }
        }

        private bool checkFilesAndPassword()
        {
            // Paths are trimmed for the checks here and again in EncryptDecrypt, so surrounding
            // spaces never reach the file system.
            string input = this.tbInput.Text.Trim();
            string output = this.tbOutput.Text.Trim();

            // Checks run in order and stop at the first failure, focusing the offending field:
            // input empty, input missing, output empty, password empty, then the overwrite prompt.
            if (input == "")
            {
                this.tbInput.Focus();
                MessageBox.Show(m_Texts[(int)Texts.MessageBoxSourceFileEmpty],
                    m_Texts[(int)Texts.MessageBoxSourceFileEmptyTitle],
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            if (!File.Exists(input))
            {
                this.tbInput.Focus();
                MessageBox.Show(string.Format(m_Texts[(int)Texts.MessageBoxSourceFileDoesNotExist], input),
                    m_Texts[(int)Texts.MessageBoxSourceFileDoesNotExistTitle],
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            if (output == "")
            {
                this.tbOutput.Focus();
                MessageBox.Show(m_Texts[(int)Texts.MessageBoxOutputFileEmpty],
                    m_Texts[(int)Texts.MessageBoxSourceFileEmptyTitle],
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            // A password of only spaces is rejected, but EncryptDecrypt passes the password
            // untrimmed, so leading or trailing spaces become part of the key.
            if (this.textBoxPassword.Text.Trim() == "")
            {
                this.textBoxPassword.Focus();
                MessageBox.Show(m_Texts[(int)Texts.MessageBoxPleaseEnterPassword],
                    m_Texts[(int)Texts.MessageBoxPleaseEnterPasswordTitle],
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            // Answering Yes deletes the existing output immediately, before encryption or
            // decryption runs, so the old file is gone even if the operation then fails.
            if (File.Exists(output))
            {
                this.tbInput.Focus();
                if (DialogResult.No == MessageBox.Show(string.Format(
                    m_Texts[(int)Texts.MessageBoxOutputFileAlreadyExists], output),
                    m_Texts[(int)Texts.MessageBoxPleaseConfirmTitle],
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    return false;
                }
                else
                {
                    try
                    {
                        File.Delete(output);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show(string.Format("Cannot overwrite the file: '{0}'", output),
                        "Cannot Encode/Decode", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return false;
                    }
                }
            }

            return true;
        }

        private void comboBoxAlgos_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Updates the window caption and description but does not show it; visibility is
            // controlled only by the help check box.
            this.m_InfoDlg.Text = this.comboBoxAlgos.Text;
            ApplyInfoDescription();
            this.m_InfoDlg.TopLevel = true;
            this.m_InfoDlg.BringToFront();
        }

        private void EncryptDecrypt(Button clickedButton)
        {
            // GetEncryptor returns null for unrecognised combo text, in which case the calls below
            // throw and the click handler reports the error.
            BaseEncryption encryptor = GetEncryptor();

            // A button that is neither Encrypt nor Decrypt does nothing; paths are trimmed here
            // while the password is passed as typed.
            if (clickedButton == btnEncrypt)
            {
                encryptor.Encrypt(tbInput.Text.Trim(), tbOutput.Text.Trim(), textBoxPassword.Text);
            }
            else if (clickedButton == btnDecrypt)
            {
                encryptor.Decrypt(tbInput.Text.Trim(), tbOutput.Text.Trim(), textBoxPassword.Text);
            }
        }

        private SyveNor.BaseEncryption GetEncryptor()
        {
            BaseEncryption encryptor = null;
            // The comparisons must match the combo box items exactly, including the space in
            // "Triple DES"; the DropDownList style limits Text to those items once one is
            // selected.
            if (comboBoxAlgos.Text == "AES")
            {
                encryptor = AES.Create();
            }
            else if (comboBoxAlgos.Text == "DES")
            {
                encryptor = SyveNor.DES.Create();
            }
            else if (comboBoxAlgos.Text == "RC2")
            {
                encryptor = SyveNor.Rc2.Create();
            }
            else if (comboBoxAlgos.Text == "Rijndael")
            {
                encryptor = SyveNor.Rijndael.Create();
            }
            else if (comboBoxAlgos.Text == "Triple DES")
            {
                encryptor = SyveNor.TripleDes.Create();
            }
            // Null when nothing is selected or the text matches no case; a new object is created
            // on every call.
            return encryptor;
        }

        private void checkBoxHelp_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxHelp.Checked)
            {
                // magic for info dialog to appear always on the top.
                m_InfoDlg.TopMost = true;
                // TopMost is set only for the moment of showing so the window appears above other
                // windows, then cleared so it can fall behind them normally afterwards.
                m_InfoDlg.TopLevel = true;
                m_InfoDlg.BringToFront();
                m_InfoDlg.Show();
                m_InfoDlg.TopMost = false;
            }
            else
            {   
                // Hiding raises VisibleChanged, which sets Checked to false again; it already is,
                // so no further event fires.
                m_InfoDlg.Hide();
            }
        }

        private void checkBoxHelp_MouseEnter(object sender, EventArgs e)
        {
            // The tooltip is reset on every hover so its wording matches whether clicking will
            // open or close the info window.
            if (checkBoxHelp.Checked)
            {
                toolTip1.SetToolTip(this.checkBoxHelp, m_Texts[(int)Texts.TooltipClickToCloseInfo]);
            }
            else
            {   
                toolTip1.SetToolTip(checkBoxHelp, m_Texts[(int)Texts.TooltipClickForMoreInfo]);
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            // With no subscribers the click does nothing visible, since the control has no other
            // close behavior.
            if (CloseRequested != null)
            {   
                CloseRequested.Invoke(this, EventArgs.Empty);
            }
        }

        private void comboBoxAlgos_DropdownItemSelected(object sender, ComboBoxExtended.DropdownItemSelectedEventArgs e)
        {
            // Refreshes the description from the combo box's current Text when ComboBoxExtended
            // raises this event.
            ApplyInfoDescription();
        }

        private void ApplyInfoDescription()
        {
            // An algorithm object is created only to test its type; a null result matches none of
            // the checks and falls to the empty description.
            BaseEncryption currentAlgo = GetEncryptor();
            m_InfoDlg.Text = this.comboBoxAlgos.Text;

            if (currentAlgo is AES)
            {
                this.m_InfoDlg.Info = m_Texts[(int)Texts.AlgoDesc_AES];
            }
            else if (currentAlgo is SyveNor.DES)
            {
                this.m_InfoDlg.Info = m_Texts[(int)Texts.AlgoDesc_DES];
            }
            else if (currentAlgo is Rc2)
            {
                this.m_InfoDlg.Info = m_Texts[(int)Texts.AlgoDesc_RC2];
            }
            else if (currentAlgo is Rijndael)
            {
                this.m_InfoDlg.Info = m_Texts[(int)Texts.AlgoDesc_Rijndael];
            }
            else if (currentAlgo is TripleDes)
            {
                this.m_InfoDlg.Info = m_Texts[(int)Texts.AlgoDesc_TripleDes];
            }
            else
            {
                // Reached when nothing is selected or the text is unrecognised, leaving the info
                // window with an empty description.
                this.m_InfoDlg.Info = "";
            }
        }
    }
}
