using System;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using SyveNor;

namespace Syvenor.HexOrTextInputBox
{
    /// <summary>
    /// The pattern input of the Find and Insert/Overwrite dialogs. This form has the hex input
    /// only: the bytes typed as hex digits. The text and masked-pattern inputs are not written
    /// yet; their settings are kept and handed back.
    /// </summary>
    public class HexOrTextInputBoxExtended : UserControl
    {
        public delegate void EncodingChangedRequestHandler(EncodingChangedEventArgs e);
        public delegate void ViewModeChangedRequestHandler(ViewModeChangedEventArgs e);
        public delegate void SearchedValueChangedRequestHandler(SearchedValueChangedEventArgs e);
        public delegate void SearchedBinaryPatternChangedRequestHandler(BinaryPatternValueChangedEvenArgs e);
        public delegate void CaseSensitiveChangedRequestHandler(CaseSensitiveChangedEventArgs e);

        public event EncodingChangedRequestHandler EncodingChanged;
        public event ViewModeChangedRequestHandler ViewModeChanged;
        public event SearchedValueChangedRequestHandler SearchedValueChanged;
        public event SearchedBinaryPatternChangedRequestHandler SearchedBinaryPatternChanged;
        public event CaseSensitiveChangedRequestHandler CaseSensitiveChanged;

        private readonly TextBox m_HexBox = new TextBox();

        public HexOrTextInputBoxExtended()
        {
            m_HexBox.Dock = DockStyle.Fill;
            m_HexBox.Multiline = true;
            m_HexBox.CharacterCasing = CharacterCasing.Upper;
            m_HexBox.TextChanged += (s, e) => SearchedValueChanged?.Invoke(new SearchedValueChangedEventArgs(SequenceToSearchFor));
            Controls.Add(m_HexBox);
        }

        public int BytesPerLine { get; set; }

        public TextEncoding Encoding { get; set; }

        public bool CaseSensitiveSearch { get; set; }

        public HexOrTextViewMode ViewMode { get; set; }

        public int ActiveTabIndex { get; set; }

        public bool ShowCaseSensitive { get; set; }

        public bool ShowBinaryPatternTab { get; set; }

        public bool ShowTextTab { get; set; }

        /// <summary>
        /// The bytes typed, two hex digits each; a trailing odd digit is left out.
        /// </summary>
        public byte[] SequenceToSearchFor
        {
            get
            {
                var digits = new StringBuilder();
                foreach (char c in m_HexBox.Text)
                {
                    if (Uri.IsHexDigit(c)) digits.Append(c);
                }
                var bytes = new byte[digits.Length / 2];
                for (int i = 0; i < bytes.Length; i++)
                {
                    bytes[i] = byte.Parse(digits.ToString(2 * i, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                }
                return bytes;
            }
            set
            {
                m_HexBox.Text = BitConverter.ToString(value).Replace('-', ' ');
            }
        }

        /// <summary>The typed bytes, each compared whole.</summary>
        public void BytePatternToSearch(out byte[] pattern, out byte[] mask)
        {
            pattern = SequenceToSearchFor;
            mask = new byte[pattern.Length];
            for (int i = 0; i < mask.Length; i++) mask[i] = 0xFF;
        }

        public void ApplyLanguage()
        {
        }

        public void FocusActiveBox()
        {
            m_HexBox.Focus();
        }

        public void EmptyBox()
        {
            m_HexBox.Text = "";
        }
    }

    public class CaseSensitiveChangedEventArgs : EventArgs
    {
        public CaseSensitiveChangedEventArgs(bool caseSensitive)
        {
            CaseSensitive = caseSensitive;
        }

        public bool CaseSensitive { get; private set; }
    }

    public class EncodingChangedEventArgs : EventArgs
    {
        public EncodingChangedEventArgs(TextEncoding encoding)
        {
            Encoding = encoding;
        }

        public TextEncoding Encoding { get; private set; }
    }

    public class ViewModeChangedEventArgs : EventArgs
    {
    }

    public class SearchedValueChangedEventArgs : EventArgs
    {
        public SearchedValueChangedEventArgs(byte[] searchedValue)
        {
            SearchedValue = searchedValue;
        }

        public byte[] SearchedValue { get; private set; }
    }

    public class BinaryPatternValueChangedEvenArgs : EventArgs
    {
        public BinaryPatternValueChangedEvenArgs(byte[] mask)
        {
            Mask = mask;
        }

        public byte[] Mask { get; private set; }
    }
}
