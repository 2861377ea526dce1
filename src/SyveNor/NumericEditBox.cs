using System;
using System.Drawing;
using System.Linq;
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
    /// Raised when a key tries to leave the edit box. InitialValue is the box's top and
    /// MaxAllowedValue the height of the area it lies in; a handler sets CancelFlag when the box
    /// would overflow that area, and the box then closes.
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
    /// The in-place editor the view lays over one value: a masked box for the digits of one value
    /// of the column's size, in the column's style (hex, binary, decimal, octal, or one
    /// character), in the column's byte order. A value the box cannot hold turns the text to the
    /// error colour. Enter, Escape, Up, Down and Left/Right at the box's edges raise ExitAttempt.
    /// </summary>
    public class NumericEditBox : MaskedTextBox
    {
        public delegate void ExitAttemptHandler(Control source, ExitAttemptEventArgs e);

        public event ExitAttemptHandler ExitAttempt;

        private bool m_Loading;
        private HexViewerDataDispalyMode m_EditStyle;
        private Endianness m_Endian;
        private LengthInBytes m_Length = LengthInBytes.ONE;
        private Color m_OkColor;
        private Color m_ErrorColor;

        /// <summary>True once a valid value was typed over the one loaded by Bytes.</summary>
        public bool DirtyFlag { get; private set; }

        public HexViewerDataDispalyMode EditStyle
        {
            get { return m_EditStyle; }
            set { m_EditStyle = value; ApplyMask(); }
        }

        public Endianness Endian
        {
            get { return m_Endian; }
            set { m_Endian = value; ApplyMask(); }
        }

        public LengthInBytes Length
        {
            get { return m_Length; }
            set { m_Length = value; ApplyMask(); }
        }

        public EditControlTextCasing Casing { get; set; }

        public static NumericEditBox Instantiate(HexViewerDataDispalyMode mode, LengthInBytes length, Color okColor, Color errorColor,
            int borderWidth, Endianness endian, EditControlTextCasing casing, Font font, Control parent, Rectangle bounds)
        {
            var box = new NumericEditBox();
            box.m_OkColor = okColor;
            box.m_ErrorColor = errorColor;
            box.InsertKeyMode = InsertKeyMode.Overwrite;
            box.m_EditStyle = mode;
            box.m_Endian = endian;
            box.Length = length;
            box.Casing = casing;
            box.ForeColor = okColor;
            box.Font = font;
            box.BorderStyle = borderWidth > 0 ? BorderStyle.FixedSingle : BorderStyle.None;
            box.Bounds = bounds;
            parent.Controls.Add(box);
            return box;
        }

        /// <summary>Sizes the box to the characters of one value, and one more.</summary>
        public void AutosizeIt()
        {
            this.Size = new Size(TextRenderer.MeasureText(new string('0', Mask.Length + 1), Font).Width, PreferredHeight);
        }

        /// <summary>Digits of a number style; 0 for the text styles, which edit one character.</summary>
        private int Base
        {
            get
            {
                switch (m_EditStyle)
                {
                    case HexViewerDataDispalyMode.Hexadecimal: return 16;
                    case HexViewerDataDispalyMode.Binary: return 2;
                    case HexViewerDataDispalyMode.Octal: return 8;
                    case HexViewerDataDispalyMode.Decimal1: return 10;
                    default: return 0;
                }
            }
        }

        private ulong MaxValue
        {
            get { return Converters.MaxValue((int)m_Length); }
        }

        private string Format(ulong value)
        {
            return Base == 10 ? value.ToString() : Convert.ToString(unchecked((long)value), Base);
        }

        /// <summary>One place a character for the text styles; else the digits of the largest value.</summary>
        private void ApplyMask()
        {
            Mask = Base == 0 ? "C" : new string(Base == 16 ? 'A' : '0', Format(MaxValue).Length);
            ResetOnSpace = Base != 0;
        }

        /// <summary>
        /// The value's bytes in file order. A value the box cannot hold reads as zeros.
        /// </summary>
        public byte[] Bytes
        {
            get
            {
                byte[] bytes;
                return TryGetBytes(out bytes) ? bytes : new byte[(int)m_Length];
            }
            set
            {
                m_Loading = true;
                Text = ToText(value);
                m_Loading = false;
                SelectionStart = 0;
                DirtyFlag = false;
                ForeColor = m_OkColor;
            }
        }

        private string ToText(byte[] bytes)
        {
            switch (m_EditStyle)
            {
                case HexViewerDataDispalyMode.Text_Ascii:
                    return bytes[0] >= 0x20 && bytes[0] < 0x7F ? ((char)bytes[0]).ToString() : "";
                case HexViewerDataDispalyMode.Text_Unicode:
                    string s = TextEncoding.GetString(bytes, 0, 2);
                    return char.IsControl(s, 0) ? "" : s;
            }
            ulong value = Converters.ToUlong(bytes, 0, (int)m_Length, m_Endian == Endianness.LittleEndian);
            string digits = Format(value).PadLeft(Mask.Length, '0');
            return Casing == EditControlTextCasing.UpperCase ? digits.ToUpperInvariant() : digits;
        }

        private System.Text.Encoding TextEncoding
        {
            get { return m_Endian == Endianness.LittleEndian ? System.Text.Encoding.Unicode : System.Text.Encoding.BigEndianUnicode; }
        }

        private bool TryGetBytes(out byte[] bytes)
        {
            bytes = new byte[(int)m_Length];
            string text = Base == 0 ? Text : Text.Replace(" ", "");
            if (text.Length == 0)
            {
                return false;
            }
            if (m_EditStyle == HexViewerDataDispalyMode.Text_Ascii)
            {
                bytes[0] = (byte)text[0];
                return text[0] < 0x80;
            }
            if (m_EditStyle == HexViewerDataDispalyMode.Text_Unicode)
            {
                bytes = TextEncoding.GetBytes(text.Substring(0, 1));
                return true;
            }
            ulong value;
            try
            {
                if (Base == 16 && !text.All(Uri.IsHexDigit)) return false;
                value = Convert.ToUInt64(text, Base);
            }
            catch (FormatException)
            {
                return false;
            }
            catch (OverflowException)
            {
                return false;
            }
            for (int i = 0; i < (int)m_Length; i++)
            {
                bytes[m_Endian == Endianness.LittleEndian ? i : (int)m_Length - 1 - i] = (byte)(value >> (8 * i));
            }
            return value <= MaxValue;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (!m_Loading)
            {
                byte[] bytes;
                DirtyFlag = TryGetBytes(out bytes);
                ForeColor = DirtyFlag ? m_OkColor : m_ErrorColor;
            }
            base.OnTextChanged(e);
        }

        /// <summary>
        /// A key that leaves the value is handed to ExitAttempt with the box's top and the height
        /// of the area it lies in: a handler cancels when the box would overflow that area, and
        /// the box then closes.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            bool leaves = keyData == Keys.Return || keyData == Keys.Escape || keyData == Keys.Up || keyData == Keys.Down
                || (keyData == Keys.Left && SelectionStart == 0)
                || (keyData == Keys.Right && SelectionStart >= Mask.Length);
            if (leaves && ExitAttempt != null)
            {
                var e = new ExitAttemptEventArgs(keyData, Top, Parent.ClientSize.Height);
                ExitAttempt(this, e);
                if (e.CancelFlag)
                {
                    Visible = false;
                    Parent.Focus();
                }
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
