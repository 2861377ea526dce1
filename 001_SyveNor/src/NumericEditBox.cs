using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace SyveNor
{
    /// <summary>Size of the value an edit box holds.</summary>
    public enum LengthInBytes
    {
        ONE = 1,
        TWO = 2,
        FOUR = 4,
        EIGHT = 8
    }

    /// <summary>Letter case of hex digits shown by the view and typed into its edit box.</summary>
    public enum EditControlTextCasing
    {
        UpperCase,
        LowerCase
    }

    /// <summary>
    /// Raised when a key tries to leave the edit box. Setting CancelFlag keeps the box open.
    /// </summary>
    public class ExitAttemptEventArgs : EventArgs
    {
        public ExitAttemptEventArgs(Keys keyPressed, long initialValue, long maxAllowedValue)
        {
            KeyPressed = keyPressed;
            InitialValue = initialValue;
            MaxAllowedValue = maxAllowedValue;
        }

        public Keys KeyPressed { get; private set; }

        public long InitialValue { get; private set; }

        public long MaxAllowedValue { get; private set; }

        public bool CancelFlag { get; set; }
    }

    /// <summary>
    /// The in-place editor the view lays over one value: the value's bytes as hex digits, in the
    /// column's byte order. Enter, Escape and the arrow keys at the box's edges raise ExitAttempt.
    /// </summary>
    public class NumericEditBox : MaskedTextBox
    {
        public delegate void ExitAttemptHandler(Control source, ExitAttemptEventArgs e);

        public event ExitAttemptHandler ExitAttempt;

        private bool m_Loading;

        public bool DirtyFlag { get; private set; }

        public HexViewerDataDispalyMode EditStyle { get; set; }

        public Endianness Endian { get; set; }

        public LengthInBytes Length { get; set; }

        public EditControlTextCasing Casing { get; set; }

        public static NumericEditBox Instantiate(HexViewerDataDispalyMode mode, LengthInBytes length, Color okColor, Color errorColor,
            int borderWidth, Endianness endian, EditControlTextCasing casing, Font font, Control parent, Rectangle bounds)
        {
            var box = new NumericEditBox();
            box.EditStyle = mode;
            box.Length = length;
            box.Endian = endian;
            box.Casing = casing;
            box.ForeColor = okColor;
            box.Font = font;
            box.BorderStyle = borderWidth > 0 ? BorderStyle.FixedSingle : BorderStyle.None;
            box.Bounds = bounds;
            parent.Controls.Add(box);
            return box;
        }

        /// <summary>Sizes the box to the digits of one value.</summary>
        public void AutosizeIt()
        {
            this.MaxLength = 2 * (int)Length;
            this.Size = TextRenderer.MeasureText(new string('0', MaxLength + 1), Font);
        }

        /// <summary>
        /// The value's bytes in file order. Digits not typed count as 0.
        /// </summary>
        public byte[] Bytes
        {
            get
            {
                int n = (int)Length;
                string digits = Text.Trim().PadLeft(2 * n, '0');
                var bytes = new byte[n];
                for (int i = 0; i < n; i++)
                {
                    byte b;
                    byte.TryParse(digits.Substring(2 * i, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out b);
                    bytes[Endian == Endianness.LittleEndian ? n - 1 - i : i] = b;
                }
                return bytes;
            }
            set
            {
                m_Loading = true;
                Text = Converters.toHex(value, 0, value.Length, Endian == Endianness.LittleEndian, Casing == EditControlTextCasing.UpperCase);
                m_Loading = false;
                DirtyFlag = false;
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (!m_Loading)
            {
                DirtyFlag = true;
            }
            base.OnTextChanged(e);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            bool leaves = keyData == Keys.Return || keyData == Keys.Escape || keyData == Keys.Up || keyData == Keys.Down
                || (keyData == Keys.Left && SelectionStart == 0)
                || (keyData == Keys.Right && SelectionStart >= Text.Length);
            if (leaves && ExitAttempt != null)
            {
                ExitAttempt(this, new ExitAttemptEventArgs(keyData, 0, long.MaxValue));
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
