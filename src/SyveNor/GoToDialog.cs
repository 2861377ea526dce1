/*
 * Runs a small form where the user types a number in hex or decimal and picks how it becomes a
 * file position: as an absolute address, as an address counted back from the last byte, or as an
 * offset forward or backward from the current selection. The caller supplies the file length and
 * current position through setGridDimensions. After that, each edit, format switch, mode switch or
 * direction change re-runs checks that show a red message or destination label and turn the OK
 * button on or off. Pressing OK raises GoToRequested with the computed address, and Address()
 * recomputes the same value for callers that read it later. GoToEventArgs carries that address to
 * subscribers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace SyveNor
{
    /// <summary>
    /// Summary description for GoTo.
    /// </summary>
    public class GoToDialog : Form
    {
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.TextBox textBoxAddress;
        private System.Windows.Forms.ComboBox comboBoxFormat;
        private System.Windows.Forms.Label labelMessage;
        private System.Windows.Forms.RadioButton radioButtonAbsoluteAddress;
        private System.Windows.Forms.RadioButton radioButtonOffsetAddress;
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.GroupBox groupBoxAddressMode;
        private System.Windows.Forms.Label labelCalculatedAddress;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Read only by ApplyLanguage, which picks the bind captions from it, and OnGoToRequest,
        /// which uses it to suppress the no-handler message box.
        /// </summary>
        private bool m_BindingMode = false;
        /// <summary>
        /// True while the format combo is at index 0. It chooses hex or decimal for key filtering,
        /// parsing and format conversion, and starts true to match the index 0 that ApplyLanguage
        /// selects.
        /// </summary>
        private bool hexVieMode = true;
        private System.Windows.Forms.ComboBox comboBoxDirection;
        /// <summary>
        /// Counts the typed value back from the last byte, and shares its CheckedChanged handler
        /// with the plain absolute radio.
        /// </summary>
        private System.Windows.Forms.RadioButton radioButtonAbsoluteAddressEO;
        /// <summary>
        /// Leaves binding mode off, so ApplyLanguage sets the Go To captions.
        /// </summary>
        public GoToDialog()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            ApplyLanguage();
        }

        /// <summary>
        /// Construct GotoDialog
        /// </summary>
        /// <param name="bidingMode">If true, dialog is used to bind a structure to an address</param>
        public GoToDialog(Boolean bidingMode)
        {
            // Set before InitializeComponent and ApplyLanguage so the captions ApplyLanguage picks
            // already reflect the mode.
            BindingMode = bidingMode;
            InitializeComponent();
            ApplyLanguage();
        }


        /// <summary>
        /// Binding mode is used when the dialog binds a selected structure to an address
        /// </summary>
        public bool BindingMode
        {
            // Only stores the flag; the captions change only if ApplyLanguage runs again
            // afterwards.
            set
            {
                m_BindingMode = value;
            }
        }

        /// <summary>
        /// Rebuilds both combo lists from translated strings, which drops their selections, so both
        /// indexes are set again at the end. Setting them raises their SelectedIndexChanged
        /// handlers, so this also re-runs the format conversion and the offset check.
        /// </summary>
        public void ApplyLanguage()
        {
            if (m_BindingMode == true)
            {
                this.Text = Common_Globalization.CommonGlobalization.Instance.Translate("<!--MappedStructures-->Bind Selected Structure to Address");
                buttonOK.Text = Common_Globalization.CommonGlobalization.Instance.Translate("<!--MappedStructures-->Bind");
            }
            else
            {
                this.Text = Common_Globalization.CommonGlobalization.Instance.Translate("Go To");
                buttonOK.Text = Common_Globalization.CommonGlobalization.Instance.Translate("&Go To");
            }
            groupBoxAddressMode.Text = Common_Globalization.CommonGlobalization.Instance.Translate("Addressing mode");
            labelCalculatedAddress.Text = Common_Globalization.CommonGlobalization.Instance.Translate("Destination address:");
            radioButtonAbsoluteAddress.Text = Common_Globalization.CommonGlobalization.Instance.Translate("Absolute Address");
            radioButtonAbsoluteAddressEO.Text = Common_Globalization.CommonGlobalization.Instance.Translate("<!--GoTo-->Absolute Address from End of File");
            radioButtonOffsetAddress.Text = Common_Globalization.CommonGlobalization.Instance.Translate("Offset from current selection");

            comboBoxFormat.Items.Clear();
            comboBoxFormat.Items.Add(Common_Globalization.CommonGlobalization.Instance.Translate("<!--GoTo-->Hexadecimal"));
            comboBoxFormat.Items.Add(Common_Globalization.CommonGlobalization.Instance.Translate("<!--GoTo-->Decimal"));

            comboBoxDirection.Items.Clear();
            comboBoxDirection.Items.Add(Common_Globalization.CommonGlobalization.Instance.Translate("Forward(+)"));
            comboBoxDirection.Items.Add(Common_Globalization.CommonGlobalization.Instance.Translate("Backward(-)"));
            // Forward is chosen before the offset mode is first checked, so its destination is
            // worked out with a direction.
            comboBoxDirection.SelectedIndex = 0;
            buttonCancel.Text = Common_Globalization.CommonGlobalization.Instance.Translate("&Close");
            // Raises comboBoxFormat_SelectedIndexChanged, which sets hex mode from index 0, so the
            // items must stay in the order hex first, decimal second.
            comboBoxFormat.SelectedIndex = 0;
        }


        /// <summary>
        /// Additional information that is send after dialog is closed
        /// </summary>
        public long Address()
        {
            // Works out the same destination as OnGoToRequest from the current text and controls.
            // In hex with m_CurrentAddress 0x100, text "10" gives 0x110 forward, 0xF0 backward and
            // 0x10 in absolute mode.
            long retVal = 0;
            if (hexVieMode)
            {
                // Empty or non-hex text makes long.Parse throw here, not the "Invalid Address"
                // exception of the decimal branch.
                retVal = long.Parse(textBoxAddress.Text, NumberStyles.HexNumber);
                if (radioButtonOffsetAddress.Checked == true)
                {
                    if (comboBoxDirection.SelectedIndex == 0)
                    {
                        retVal += m_CurrentAddress;
                    }
                    else
                    {
                        // Backward subtracts the typed value from the current address, so a larger
                        // offset gives a negative result.
                        retVal = m_CurrentAddress - retVal;
                    }
                }
                else if (radioButtonAbsoluteAddressEO.Checked == true)
                {
                    // Counted from the end as OnGoToRequest does: 0 is the last byte.
                    retVal = m_maxSize - 1 - retVal;
                }
                return retVal;
            }
            else
            {
                if (long.TryParse(textBoxAddress.Text, out retVal))
                {
                    if (radioButtonOffsetAddress.Checked == true)
                    {
                        if (comboBoxDirection.SelectedIndex == 0)
                        {
                            retVal += m_CurrentAddress;
                        }
                        else
                        {
                            retVal = m_CurrentAddress - retVal;
                        }
                    }
                    else if (radioButtonAbsoluteAddressEO.Checked == true)
                    {
                        retVal = m_maxSize - 1 - retVal;
                    }
                    return retVal;
                }
                else
                {
                    // Decimal text that fails TryParse, empty text included, ends here with a
                    // plain Exception.
                    throw new Exception("Invalid Address");
                }
            }
        }

        /// <summary>
        /// Carries only EventArgs; raised by GoToDialog_KeyDown on Ctrl+F.
        /// </summary>
        public delegate void FindDialogRequestedHandler(EventArgs e);

        /// <summary>
        /// Raised by OnGoToRequest with the destination address. With no handler attached and
        /// binding mode off, a message box is shown instead.
        /// </summary>
        [Category("Action"),
        Description("Fires when Find All Button is selected.")]
        public event GoToRequestHandler GoToRequested;
        public delegate void GoToRequestHandler(GoToEventArgs e);

        /// <summary>
        /// Parses only when a handler is attached. A hex parse failure shows the exception text,
        /// disables OK and returns without raising the event. In decimal mode TryParse does not
        /// throw, so text that fails it goes on as address 0.
        /// </summary>
        protected virtual void OnGoToRequest()
        {
            if (GoToRequested != null)
            {
                long calcAddress = 0;
                try
                {
                    if (hexVieMode)
                    {
                        calcAddress = Int64.Parse(textBoxAddress.Text, System.Globalization.NumberStyles.HexNumber);
                    }
                    else
                    {
                        Int64.TryParse(textBoxAddress.Text, out calcAddress);
                    } 
                }
                catch (Exception exc)
                {
                    labelMessage.Text = exc.Message;
                    labelMessage.Visible = true;
                    buttonOK.Enabled = false;
                    return;
                }
                // Same offset and end-of-file arithmetic as Address(). With m_maxSize 1000 and a
                // typed 0 in end-of-file mode, the event carries 999.
                if (radioButtonOffsetAddress.Checked == true)
                {
                    if (comboBoxDirection.SelectedIndex == 0)
                    {
                        calcAddress += m_CurrentAddress;
                    }
                    else
                    {
                        calcAddress = m_CurrentAddress - calcAddress;
                    }
                }
                else if (radioButtonAbsoluteAddressEO.Checked == true)
                {
                    calcAddress = m_maxSize - 1 - calcAddress;
                }
                // No stream name is set, so subscribers get null for StreamName.
                GoToEventArgs args = new GoToEventArgs(calcAddress, null);
                GoToRequested(args);
            }
            else
                if (this.m_BindingMode == false)
                {
                    // In binding mode a missing handler passes silently.
                    MessageBox.Show("There is no event associated with 'Go To' button");
                }
        }

        /// <summary>
        /// Raised only from GoToDialog_KeyDown, and only when a handler is attached.
        /// </summary>
        public event FindDialogRequestedHandler FindDialogRequested;

        /// <summary>
        /// Empty text becomes "0" before raising, so OnGoToRequest has a number to parse; assigning
        /// the text also triggers TextChanged. buttonOK has DialogResult OK, so a modally shown
        /// dialog closes after this handler returns.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (textBoxAddress.Text.Trim().Length == 0)
            {
                textBoxAddress.Text = "0";
            }

            this.OnGoToRequest();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Also reached through the Escape key, since this button is the form's CancelButton.
            Close();
        }

        /// <summary>
        /// Filters typed characters. Hex mode lets through 0-9, A-F and a-f, decimal mode only 0-9,
        /// and both keep backspace so deletion still works. Any other key, '-' included, has its
        /// character replaced with the BEL control character 0x07. The box's CharacterCasing
        /// upper-cases lowercase hex letters.
        /// </summary>
        private void textBoxAddress_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            switch (hexVieMode)
            {
                case true:
                    if (e.KeyChar >= '0' && e.KeyChar <= '9' || e.KeyChar >= 'A' && e.KeyChar <= 'F' || e.KeyChar >= 'a' && e.KeyChar <= 'f')
                    {
                        return;
                    }
                    else
                        if (e.KeyChar == '\b')
                        {
                            return;
                        }
                        else
                        {
                            e.KeyChar = (char)0x07;
                            return;
                        }
                case false:
                    if (e.KeyChar >= '0' && e.KeyChar <= '9')
                    {
                        return;
                    }
                    else
                        if (e.KeyChar == '\b')
                        {
                            return;
                        }
                        else
                        {
                            e.KeyChar = (char)0x07;
                            return;
                        }
            }
        }

        /// <summary>
        /// File length in bytes as given by the caller; valid absolute addresses run from 0 to
        /// m_maxSize - 1. It stays 0 until setGridDimensions runs, so until then every typed
        /// address fails the range check in TextChanged.
        /// </summary>
        long m_maxSize;
        /// <summary>
        /// Base for offset mode; never below 0 because setGridDimensions clamps it.
        /// </summary>
        long m_CurrentAddress;
        /// <summary>
        /// Must run before the dialog is used, since both stored values feed all checks and
        /// arithmetic. A negative CurrentLocation such as -1 is clamped to 0. The offset caption
        /// shows the position twice: in an English culture, 4096 reads "4,096 Dec /1000 Hex", and
        /// X2 pads 5 to "05". It ends by re-running the text check against the new length.
        /// </summary>
        public void setGridDimensions(long MaxSize, long CurrentLocation)
        {
            m_maxSize = MaxSize;
            m_CurrentAddress = Math.Max(CurrentLocation, 0);
            radioButtonOffsetAddress.Text = Common_Globalization.CommonGlobalization.Instance.Translate("Offset from current selection") + " " + m_CurrentAddress.ToString("###,##0") + " Dec /" + m_CurrentAddress.ToString("X2") + " Hex";
            textBoxAddress_TextChanged(null, null);
        }

        private void comboBoxFormat_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The parse below would fail on empty text, so an empty box becomes "0".
            if (textBoxAddress.Text.Trim().Length == 0)
            {
                textBoxAddress.Text = "0";
            }

            // The text is read in the old format and rewritten in the new one. Switching to hex
            // turns "255" into "FF", and switching to decimal turns "FF" into "255". Each rewrite
            // raises TextChanged, which checks the text in the new mode because the flag is set
            // first.
            hexVieMode = (comboBoxFormat.SelectedIndex == 0);
            // Text that is no number in the old format (too long, or pasted) stays as it is, with
            // the message and the disabled OK that TextChanged gave it.
            long calcAddress;
            if (this.hexVieMode)
            {
                if (Int64.TryParse(textBoxAddress.Text, out calcAddress))
                    textBoxAddress.Text = calcAddress.ToString("X");
            }
            else
            {
                if (Int64.TryParse(textBoxAddress.Text, NumberStyles.HexNumber, null, out calcAddress))
                    textBoxAddress.Text = calcAddress.ToString();
            }
        }

        /// <summary>
        /// Checks the typed value as an absolute address, then hands over to the offset handler. In
        /// offset mode that handler replaces this verdict with one based on the destination. Empty
        /// text counts as valid and returns early, skipping the offset recomputation.
        /// </summary>
        private void textBoxAddress_TextChanged(object sender, System.EventArgs e)
        {
            long calcAddress = 0;
            if (textBoxAddress.Text.Length == 0)
            {
                labelMessage.Visible = false;
                buttonOK.Enabled = true;
                return;
            }
            if (this.hexVieMode)
            {
                try
                {
                    // Bad digits, or more than sixteen hex digits (an overflow), put the
                    // exception's own message in the label.
                    calcAddress = Int64.Parse(textBoxAddress.Text, System.Globalization.NumberStyles.HexNumber);
                }
                catch (Exception exc)
                {
                    labelMessage.Text = exc.Message;
                    labelMessage.Visible = true;
                    buttonOK.Enabled = false;
                    return;
                }
            }
            else
            {
                try
                {
                    calcAddress = Int64.Parse(textBoxAddress.Text);
                }
                catch (Exception exc)
                {
                    labelMessage.Text = exc.Message;
                    labelMessage.Visible = true;
                    buttonOK.Enabled = false;
                    return;
                }
            }
            // This is the absolute check. With m_maxSize 0x100, 0xFF passes and 0x100 is rejected,
            // as is sixteen hex digits with the top bit set, which parse as a negative number.
            if (calcAddress >= m_maxSize || calcAddress < 0)
            {
                labelMessage.Text = Common_Globalization.CommonGlobalization.Instance.Translate("Provided address exceeds open file length");
                labelMessage.Visible = true;
                buttonOK.Enabled = false;
            }
            else
            {
                labelMessage.Visible = false;
                buttonOK.Enabled = true;
            }


            // Runs in every mode. In offset mode it hides labelMessage and sets OK from the
            // destination, so OK follows the destination and not the typed value. Otherwise it
            // only hides the direction combo and the destination label.
            radioButtonOffsetAddress_CheckedChanged(null, null);
        }

        /// <summary>
        /// Puts the cursor in the address box each time the form is activated, not only the first
        /// time.
        /// </summary>
        private void GoToDialog_Activated(object sender, System.EventArgs e)
        {
            textBoxAddress.Focus();
        }

        /// <summary>
        /// Computes the destination as current address plus or minus the typed value, and shows it
        /// and sets OK only while offset mode is checked. If the parse fails going forward, the
        /// destination becomes m_maxSize and is reported as past the end; going backward, the text
        /// resets to "0" and 0 is used. It runs from its own radio, from TextChanged and from the
        /// direction combo, so it also fires when the offset radio is unchecked.
        /// </summary>
        private void radioButtonOffsetAddress_CheckedChanged(object sender, System.EventArgs e)
        {
            if (textBoxAddress.Text.Trim().Length == 0)
            {
                // Writing "0" raises TextChanged, which calls back here once with non-empty text.
                textBoxAddress.Text = "0";
            }

            long NewLocation;

            if (comboBoxDirection.SelectedIndex == 0)
            {
                try
                {
                    if (this.hexVieMode)
                    {
                        NewLocation = m_CurrentAddress + long.Parse(textBoxAddress.Text, System.Globalization.NumberStyles.HexNumber);
                    }
                    else
                    {
                        NewLocation = m_CurrentAddress + long.Parse(textBoxAddress.Text);
                    } 

                }
                catch
                {
                    NewLocation = m_maxSize;
                }
            }
            else
            {
                try
                {
                    if (this.hexVieMode)
                    {
                        NewLocation = m_CurrentAddress - long.Parse(textBoxAddress.Text, System.Globalization.NumberStyles.HexNumber);
                    }
                    else
                    {
                        NewLocation = m_CurrentAddress - long.Parse(textBoxAddress.Text);
                    }
                }
                catch
                {
                    textBoxAddress.Text = "0";
                    NewLocation = 0;
                }

            }

            if (radioButtonOffsetAddress.Checked)
            {
                labelMessage.Visible = false;
                // Should the index be -1, Forward is used as the default. Setting it raises
                // comboBoxDirection_SelectedIndexChanged, which calls this handler.
                if (comboBoxDirection.SelectedIndex == -1)
                {
                    comboBoxDirection.SelectedIndex = 0;
                }

                comboBoxDirection.Visible = true;

                // With m_maxSize 0x100 and m_CurrentAddress 0x80, forward 0x80 gives 0x100 and is
                // refused. Backward 0x81 gives -1, which X2 shows as FFFFFFFFFFFFFFFF because a
                // negative long is formatted in two's complement.
                if (NewLocation >= m_maxSize)
                {
                    labelCalculatedAddress.ForeColor = Color.Red;
                    labelCalculatedAddress.Text = Common_Globalization.CommonGlobalization.Instance.Translate("Destination address:") + " " + NewLocation.ToString("###,##0 Dec / ") + NewLocation.ToString("X2") + " Hex " + Common_Globalization.CommonGlobalization.Instance.Translate("exceeds files size!");
                    buttonOK.Enabled = false;
                }
                else
                    if (NewLocation < 0)
                    {
                        labelCalculatedAddress.ForeColor = Color.Red;
                        labelCalculatedAddress.Text = Common_Globalization.CommonGlobalization.Instance.Translate("Destination address:") + " " + NewLocation.ToString("###,##0 Dec / ") + NewLocation.ToString("X2") + " Hex " + Common_Globalization.CommonGlobalization.Instance.Translate("is negative!");
                        buttonOK.Enabled = false;
                    }
                    else
                    {
                        labelCalculatedAddress.ForeColor = SystemColors.ControlText;
                        labelCalculatedAddress.Text = Common_Globalization.CommonGlobalization.Instance.Translate("Destination address:") + " " + NewLocation.ToString("###,##0 Dec / ") + NewLocation.ToString("X2") + " Hex";
                        buttonOK.Enabled = true;
                    }
            }
            else
            {
                comboBoxDirection.Visible = false;
            }

            // The destination label is visible only in offset mode.
            labelCalculatedAddress.Visible = radioButtonOffsetAddress.Checked;
        }

        /// <summary>
        /// Both absolute modes check the typed address again, so leaving the offset mode does not
        /// keep the state its destination gave.
        /// </summary>
        private void radioButtonAbsoluteAddress_CheckedChanged(object sender, EventArgs e)
        {
            textBoxAddress_TextChanged(null, null);
        }

        private void comboBoxDirection_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing direction recomputes the destination from the same text.
            radioButtonOffsetAddress_CheckedChanged(sender, e);
        }

        /// <summary>
        /// KeyPreview lets the form see keys first even while the text box has focus. Modifiers
        /// must equal Control alone, so Ctrl+Shift+F does not match, and nothing happens when no
        /// handler is attached.
        /// </summary>
        private void GoToDialog_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.F && FindDialogRequested != null)
            {
                FindDialogRequested(new EventArgs());
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only a disposing call releases the designer container; base.Dispose runs in both
            // cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.textBoxAddress = new System.Windows.Forms.TextBox();
            this.comboBoxFormat = new System.Windows.Forms.ComboBox();
            this.labelMessage = new System.Windows.Forms.Label();
            this.radioButtonAbsoluteAddress = new System.Windows.Forms.RadioButton();
            this.radioButtonOffsetAddress = new System.Windows.Forms.RadioButton();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.groupBoxAddressMode = new System.Windows.Forms.GroupBox();
            this.radioButtonAbsoluteAddressEO = new System.Windows.Forms.RadioButton();
            this.labelCalculatedAddress = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.comboBoxDirection = new System.Windows.Forms.ComboBox();
            this.panelButtons.SuspendLayout();
            this.groupBoxAddressMode.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(221, 7);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(95, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "&GoTo";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(332, 7);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(95, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // textBoxAddress
            // 
            this.textBoxAddress.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxAddress.Location = new System.Drawing.Point(3, 9);
            this.textBoxAddress.Name = "textBoxAddress";
            this.textBoxAddress.Size = new System.Drawing.Size(212, 20);
            this.textBoxAddress.TabIndex = 2;
            this.textBoxAddress.Text = "0";
            this.textBoxAddress.TextChanged += new System.EventHandler(this.textBoxAddress_TextChanged);
            this.textBoxAddress.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxAddress_KeyPress);
            // 
            // comboBoxFormat
            // 
            this.comboBoxFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFormat.FormattingEnabled = true;
            this.comboBoxFormat.Items.AddRange(new object[] {
            "Hexadecimal",
            "Decimal"});
            this.comboBoxFormat.Location = new System.Drawing.Point(221, 8);
            this.comboBoxFormat.Name = "comboBoxFormat";
            this.comboBoxFormat.Size = new System.Drawing.Size(95, 21);
            this.comboBoxFormat.TabIndex = 6;
            this.comboBoxFormat.SelectedIndexChanged += new System.EventHandler(this.comboBoxFormat_SelectedIndexChanged);
            // 
            // labelMessage
            // 
            this.labelMessage.AutoSize = true;
            this.labelMessage.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMessage.ForeColor = System.Drawing.Color.Red;
            this.labelMessage.Location = new System.Drawing.Point(10, 42);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new System.Drawing.Size(35, 13);
            this.labelMessage.TabIndex = 7;
            this.labelMessage.Text = "label2";
            this.labelMessage.Visible = false;
            // 
            // radioButtonAbsoluteAddress
            // 
            this.radioButtonAbsoluteAddress.AutoSize = true;
            this.radioButtonAbsoluteAddress.Checked = true;
            this.radioButtonAbsoluteAddress.Location = new System.Drawing.Point(14, 25);
            this.radioButtonAbsoluteAddress.Name = "radioButtonAbsoluteAddress";
            this.radioButtonAbsoluteAddress.Size = new System.Drawing.Size(107, 17);
            this.radioButtonAbsoluteAddress.TabIndex = 8;
            this.radioButtonAbsoluteAddress.TabStop = true;
            this.radioButtonAbsoluteAddress.Text = "Absolute Address";
            this.radioButtonAbsoluteAddress.UseVisualStyleBackColor = true;
            this.radioButtonAbsoluteAddress.CheckedChanged += new System.EventHandler(this.radioButtonAbsoluteAddress_CheckedChanged);
            // 
            // radioButtonOffsetAddress
            // 
            this.radioButtonOffsetAddress.AutoSize = true;
            this.radioButtonOffsetAddress.Location = new System.Drawing.Point(14, 48);
            this.radioButtonOffsetAddress.Name = "radioButtonOffsetAddress";
            this.radioButtonOffsetAddress.Size = new System.Drawing.Size(368, 17);
            this.radioButtonOffsetAddress.TabIndex = 9;
            this.radioButtonOffsetAddress.Text = "Offset from current selection (123,3445,123,123,123 Dec /FFGGHH Hex\r\n";
            this.radioButtonOffsetAddress.UseVisualStyleBackColor = true;
            this.radioButtonOffsetAddress.CheckedChanged += new System.EventHandler(this.radioButtonOffsetAddress_CheckedChanged);
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Controls.Add(this.buttonOK);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(10, 161);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(435, 33);
            this.panelButtons.TabIndex = 10;
            // 
            // groupBoxAddressMode
            // 
            this.groupBoxAddressMode.Controls.Add(this.radioButtonAbsoluteAddressEO);
            this.groupBoxAddressMode.Controls.Add(this.labelCalculatedAddress);
            this.groupBoxAddressMode.Controls.Add(this.radioButtonAbsoluteAddress);
            this.groupBoxAddressMode.Controls.Add(this.radioButtonOffsetAddress);
            this.groupBoxAddressMode.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBoxAddressMode.Location = new System.Drawing.Point(10, 61);
            this.groupBoxAddressMode.Name = "groupBoxAddressMode";
            this.groupBoxAddressMode.Size = new System.Drawing.Size(435, 100);
            this.groupBoxAddressMode.TabIndex = 12;
            this.groupBoxAddressMode.TabStop = false;
            this.groupBoxAddressMode.Text = "Addressing mode";
            // 
            // radioButtonAbsoluteAddressEO
            // 
            this.radioButtonAbsoluteAddressEO.AutoSize = true;
            this.radioButtonAbsoluteAddressEO.Location = new System.Drawing.Point(164, 22);
            this.radioButtonAbsoluteAddressEO.Name = "radioButtonAbsoluteAddressEO";
            this.radioButtonAbsoluteAddressEO.Size = new System.Drawing.Size(186, 17);
            this.radioButtonAbsoluteAddressEO.TabIndex = 11;
            this.radioButtonAbsoluteAddressEO.Text = "Absolute Address  from End of File";
            this.radioButtonAbsoluteAddressEO.UseVisualStyleBackColor = true;
            this.radioButtonAbsoluteAddressEO.CheckedChanged += new System.EventHandler(this.radioButtonAbsoluteAddress_CheckedChanged);
            // 
            // labelCalculatedAddress
            // 
            this.labelCalculatedAddress.AutoSize = true;
            this.labelCalculatedAddress.Location = new System.Drawing.Point(3, 84);
            this.labelCalculatedAddress.Name = "labelCalculatedAddress";
            this.labelCalculatedAddress.Size = new System.Drawing.Size(226, 13);
            this.labelCalculatedAddress.TabIndex = 10;
            this.labelCalculatedAddress.Text = "Destination address: 12345678901234567890";
            this.labelCalculatedAddress.Visible = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.comboBoxDirection);
            this.panel1.Controls.Add(this.textBoxAddress);
            this.panel1.Controls.Add(this.comboBoxFormat);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(10, 10);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(435, 32);
            this.panel1.TabIndex = 13;
            // 
            // comboBoxDirection
            // 
            this.comboBoxDirection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDirection.FormattingEnabled = true;
            this.comboBoxDirection.Items.AddRange(new object[] {
            "Forward (+)",
            "Backward (-)"});
            this.comboBoxDirection.Location = new System.Drawing.Point(332, 8);
            this.comboBoxDirection.Name = "comboBoxDirection";
            this.comboBoxDirection.Size = new System.Drawing.Size(95, 21);
            this.comboBoxDirection.TabIndex = 7;
            this.comboBoxDirection.Visible = false;
            this.comboBoxDirection.SelectedIndexChanged += new System.EventHandler(this.comboBoxDirection_SelectedIndexChanged);
            // 
            // GoToDialog
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(455, 204);
            this.Controls.Add(this.labelMessage);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.groupBoxAddressMode);
            this.Controls.Add(this.panelButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.Name = "GoToDialog";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Go To";
            this.Activated += new System.EventHandler(this.GoToDialog_Activated);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GoToDialog_KeyDown);
            this.panelButtons.ResumeLayout(false);
            this.groupBoxAddressMode.ResumeLayout(false);
            this.groupBoxAddressMode.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
    /// <summary>
    /// Holds the destination for GoToRequested subscribers. Both values are set once in the
    /// constructor and exposed only through getters, and GoToDialog passes null for StreamName.
    /// </summary>
    public class GoToEventArgs : EventArgs
    {
        private long m_Address;
        public GoToEventArgs(long Address, string StreamName)
        {
            m_Address = Address;
            m_StreamName = StreamName;
        }

        public long Address
        {
            get
            {
                return m_Address;
            }
        }

        private string m_StreamName;
        public string StreamName
        {
            get
            {
                return m_StreamName;
            }
        }
    }
}
