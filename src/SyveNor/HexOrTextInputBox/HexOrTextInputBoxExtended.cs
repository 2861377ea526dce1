using System;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using SyveNor;

namespace Syvenor.HexOrTextInputBox
{
    /// <summary>
    /// The pattern input of the Find and Insert/Overwrite dialogs, with three tabs: Hex (bytes
    /// typed as hex digits), Text (encoded with the chosen encoding, with a case-sensitive check
    /// box) and Binary Pattern (eight bits a byte, '?' or 'x' for a bit that may be anything,
    /// which gives the pattern a mask). The active tab is the ViewMode: HEX, TEXT or BINARY.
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

        private readonly TabControl m_Tabs = new TabControl();
        private readonly TabPage m_HexPage = new TabPage("Hex");
        private readonly TabPage m_TextPage = new TabPage("Text");
        private readonly TabPage m_PatternPage = new TabPage("Binary Pattern");
        private readonly TextBox m_HexBox = new TextBox();
        private readonly TextBox m_TextBox = new TextBox();
        private readonly TextBox m_PatternBox = new TextBox();
        private readonly ComboBox m_EncodingBox = new ComboBox();
        private readonly CheckBox m_CaseSensitiveBox = new CheckBox();
        private readonly Label m_EncodingLabel = new Label();
        private readonly Label m_PatternLabel = new Label();
        private bool m_ShowTextTab = true;
        private bool m_ShowBinaryPatternTab = true;

        public HexOrTextInputBoxExtended()
        {
            var font = new Font(FontFamily.GenericMonospace, 9F);
            foreach (var box in new[] { m_HexBox, m_TextBox, m_PatternBox })
            {
                box.Dock = DockStyle.Fill;
                box.Multiline = true;
                box.ScrollBars = ScrollBars.Vertical;
                box.Font = font;
            }
            m_HexBox.CharacterCasing = CharacterCasing.Upper;
            m_HexBox.KeyPress += (s, e) => e.Handled = !IsAllowed(e.KeyChar, "0123456789ABCDEFabcdef ");
            m_HexBox.TextChanged += (s, e) => OnSearchedValueChanged();
            m_HexPage.Controls.Add(m_HexBox);

            m_EncodingLabel.Text = "Encoding:";
            m_EncodingLabel.AutoSize = true;
            m_EncodingLabel.Location = new Point(0, 7);
            m_EncodingBox.DropDownStyle = ComboBoxStyle.DropDownList;
            m_EncodingBox.Location = new Point(60, 3);
            m_EncodingBox.Width = 150;
            AddEncodingNames(0);
            m_EncodingBox.SelectedIndexChanged += (s, e) =>
            {
                EncodingChanged?.Invoke(new EncodingChangedEventArgs(Encoding));
                OnSearchedValueChanged();
            };
            m_CaseSensitiveBox.Text = "Case sensitive";
            m_CaseSensitiveBox.AutoSize = true;
            m_CaseSensitiveBox.Location = new Point(225, 5);
            m_CaseSensitiveBox.CheckedChanged += (s, e) => CaseSensitiveChanged?.Invoke(new CaseSensitiveChangedEventArgs(CaseSensitiveSearch));
            var textOptions = new Panel { Dock = DockStyle.Bottom, Height = 28 };
            textOptions.Controls.AddRange(new Control[] { m_EncodingLabel, m_EncodingBox, m_CaseSensitiveBox });
            m_TextBox.TextChanged += (s, e) => OnSearchedValueChanged();
            m_TextPage.Controls.Add(m_TextBox);
            m_TextPage.Controls.Add(textOptions);

            m_PatternLabel.Dock = DockStyle.Bottom;
            m_PatternLabel.Height = 18;
            m_PatternBox.KeyPress += (s, e) => e.Handled = !IsAllowed(e.KeyChar, "01?xX ");
            m_PatternBox.TextChanged += (s, e) => OnSearchedBinaryPatternChanged();
            m_PatternPage.Controls.Add(m_PatternBox);
            m_PatternPage.Controls.Add(m_PatternLabel);

            m_Tabs.Dock = DockStyle.Fill;
            ArrangeTabs();
            m_Tabs.SelectedIndexChanged += (s, e) =>
            {
                ViewModeChanged?.Invoke(new ViewModeChangedEventArgs());
                if (ViewMode == HexOrTextViewMode.BINARY)
                    OnSearchedBinaryPatternChanged();
                else
                    OnSearchedValueChanged();
            };
            Controls.Add(m_Tabs);
            ApplyLanguage();
        }

        /// <summary>Bytes per line when bytes are written into the hex box.</summary>
        public int BytesPerLine { get; set; }

        public TextEncoding Encoding
        {
            get { return (TextEncoding)Math.Max(0, m_EncodingBox.SelectedIndex); }
            set { m_EncodingBox.SelectedIndex = (int)value; }
        }

        public bool CaseSensitiveSearch
        {
            get { return m_CaseSensitiveBox.Checked; }
            set { m_CaseSensitiveBox.Checked = value; }
        }

        /// <summary>The mode of the active tab; setting it selects that mode's tab when it is shown.</summary>
        public HexOrTextViewMode ViewMode
        {
            get
            {
                if (m_Tabs.SelectedTab == m_TextPage) return HexOrTextViewMode.TEXT;
                if (m_Tabs.SelectedTab == m_PatternPage) return HexOrTextViewMode.BINARY;
                return HexOrTextViewMode.HEX;
            }
            set
            {
                var page = value == HexOrTextViewMode.TEXT ? m_TextPage : value == HexOrTextViewMode.BINARY ? m_PatternPage : m_HexPage;
                if (m_Tabs.TabPages.Contains(page)) m_Tabs.SelectedTab = page;
            }
        }

        /// <summary>Index of the selected tab among those shown; an index with no tab is ignored.</summary>
        public int ActiveTabIndex
        {
            get { return m_Tabs.SelectedIndex; }
            set
            {
                if (value >= 0 && value < m_Tabs.TabCount) m_Tabs.SelectedIndex = value;
            }
        }

        public bool ShowCaseSensitive
        {
            set { m_CaseSensitiveBox.Visible = value; }
        }

        public bool ShowBinaryPatternTab
        {
            set { m_ShowBinaryPatternTab = value; ArrangeTabs(); }
        }

        public bool ShowTextTab
        {
            set { m_ShowTextTab = value; ArrangeTabs(); }
        }

        /// <summary>
        /// The bytes entered: the hex digits of the hex tab (two a byte, a trailing odd digit left
        /// out) or the text of the text tab in its encoding. Null on the binary pattern tab, whose
        /// bytes come from BytePatternToSearch. Setting it writes the bytes into the text tab when
        /// that is active, else into the hex tab.
        /// </summary>
        public byte[] SequenceToSearchFor
        {
            get
            {
                switch (ViewMode)
                {
                    case HexOrTextViewMode.TEXT:
                        return GetEncoding().GetBytes(m_TextBox.Text);
                    case HexOrTextViewMode.BINARY:
                        return null;
                }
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
                var box = ViewMode == HexOrTextViewMode.TEXT ? m_TextBox : m_HexBox;
                string text;
                if (box == m_TextBox)
                {
                    text = GetEncoding().GetString(value);
                }
                else
                {
                    var sb = new StringBuilder();
                    for (int i = 0; i < value.Length; i++)
                    {
                        if (i > 0) sb.Append(BytesPerLine > 0 && i % BytesPerLine == 0 ? "\r\n" : " ");
                        sb.Append(value[i].ToString("X2"));
                    }
                    text = sb.ToString();
                }
                // An unchanged text raises no TextChanged, so the value is announced here.
                if (box.Text == text)
                    OnSearchedValueChanged();
                else
                    box.Text = text;
            }
        }

        /// <summary>
        /// The binary pattern tab's bytes, eight bits each: '0' and '1' must match, '?' or 'x'
        /// may be anything. The mask has a 1 for each bit that must match; the pattern holds
        /// those bits (so data AND mask equals pattern on a hit). Bits of an unfinished last
        /// byte are left out.
        /// </summary>
        public void BytePatternToSearch(out byte[] pattern, out byte[] mask)
        {
            var bits = new StringBuilder();
            foreach (char c in m_PatternBox.Text)
            {
                if ("01?xX".IndexOf(c) >= 0) bits.Append(c);
            }
            pattern = new byte[bits.Length / 8];
            mask = new byte[pattern.Length];
            for (int i = 0; i < bits.Length / 8 * 8; i++)
            {
                if (bits[i] == '0' || bits[i] == '1')
                    mask[i / 8] |= (byte)(0x80 >> (i % 8));
                if (bits[i] == '1')
                    pattern[i / 8] |= (byte)(0x80 >> (i % 8));
            }
        }

        public void ApplyLanguage()
        {
            var t = Common_Globalization.CommonGlobalization.Instance;
            m_HexPage.Text = t.Translate("Hex");
            m_TextPage.Text = t.Translate("Text");
            m_PatternPage.Text = t.Translate("Binary Pattern");
            m_EncodingLabel.Text = t.Translate("Encoding:");
            m_CaseSensitiveBox.Text = t.Translate("Case sensitive");
            AddEncodingNames(m_EncodingBox.SelectedIndex);
            ShowPatternAndMask();
        }

        public void FocusActiveBox()
        {
            var mode = ViewMode;
            (mode == HexOrTextViewMode.TEXT ? m_TextBox : mode == HexOrTextViewMode.BINARY ? m_PatternBox : m_HexBox).Focus();
        }

        /// <summary>Clears the hex, text and binary pattern inputs.</summary>
        public void EmptyBox()
        {
            m_HexBox.Text = "";
            m_TextBox.Text = "";
            m_PatternBox.Text = "";
        }

        /// <summary>Printable characters not in the list are refused; control keys pass.</summary>
        private static bool IsAllowed(char c, string allowed)
        {
            return char.IsControl(c) || allowed.IndexOf(c) >= 0;
        }

        /// <summary>Shows the pages in their fixed order: Hex, then Text and Binary Pattern when shown.</summary>
        private void ArrangeTabs()
        {
            var selected = m_Tabs.SelectedTab;
            m_Tabs.TabPages.Clear();
            m_Tabs.TabPages.Add(m_HexPage);
            if (m_ShowTextTab) m_Tabs.TabPages.Add(m_TextPage);
            if (m_ShowBinaryPatternTab) m_Tabs.TabPages.Add(m_PatternPage);
            if (selected != null && m_Tabs.TabPages.Contains(selected)) m_Tabs.SelectedTab = selected;
        }

        /// <summary>The encoding names, in the order of TextEncoding's members.</summary>
        private void AddEncodingNames(int selectedIndex)
        {
            var t = Common_Globalization.CommonGlobalization.Instance;
            m_EncodingBox.Items.Clear();
            m_EncodingBox.Items.AddRange(new object[] { t.Translate("ASCII"), t.Translate("UTF-16 Big Endian"), t.Translate("UTF-16 (Unicode)"), t.Translate("UTF-8") });
            m_EncodingBox.SelectedIndex = Math.Max(0, selectedIndex);
        }

        private Encoding GetEncoding()
        {
            switch (Encoding)
            {
                case TextEncoding.BigEndianUnicode:
                    return System.Text.Encoding.BigEndianUnicode;
                case TextEncoding.Unicode:
                    return System.Text.Encoding.Unicode;
                case TextEncoding.UTF8:
                    return System.Text.Encoding.UTF8;
            }
            return System.Text.Encoding.ASCII;
        }

        private void OnSearchedValueChanged()
        {
            var value = SequenceToSearchFor;
            if (value != null) SearchedValueChanged?.Invoke(new SearchedValueChangedEventArgs(value));
        }

        private void OnSearchedBinaryPatternChanged()
        {
            ShowPatternAndMask();
            byte[] pattern, mask;
            BytePatternToSearch(out pattern, out mask);
            SearchedBinaryPatternChanged?.Invoke(new BinaryPatternValueChangedEvenArgs(mask));
        }

        /// <summary>Writes the pattern tab's bytes and mask in hex below its box.</summary>
        private void ShowPatternAndMask()
        {
            byte[] pattern, mask;
            BytePatternToSearch(out pattern, out mask);
            var t = Common_Globalization.CommonGlobalization.Instance;
            m_PatternLabel.Text = t.Translate("Pattern:") + " " + BitConverter.ToString(pattern).Replace('-', ' ')
                + "   " + t.Translate("Mask:") + " " + BitConverter.ToString(mask).Replace('-', ' ');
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
