using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SyveNor
{
    /// <summary>
    /// How a data column shows its bytes: the kind of value, how many bytes make one value, their
    /// order, and how many characters one value takes. Each mode exists once, in All, so two
    /// columns showing the same mode hold the same object.
    /// </summary>
    public class ColumnDisplayMode
    {
        public static readonly ColumnDisplayMode HexBytes = new ColumnDisplayMode(HexViewerDataDispalyMode.Hexadecimal, 1, Endianness.LittleEndian, "Hex");
        public static readonly ColumnDisplayMode AsciiText = new ColumnDisplayMode(HexViewerDataDispalyMode.Text_Ascii, 1, Endianness.LittleEndian, "ASCII Text");

        /// <summary>
        /// Every mode a column can show, in the order the drop-down lists them and a header click
        /// steps through them.
        /// </summary>
        public static readonly IList<ColumnDisplayMode> All = new List<ColumnDisplayMode>
        {
            HexBytes,
            new ColumnDisplayMode(HexViewerDataDispalyMode.Hexadecimal, 2, Endianness.LittleEndian, "Hex 16-bit LE"),
            new ColumnDisplayMode(HexViewerDataDispalyMode.Hexadecimal, 2, Endianness.BigEndian, "Hex 16-bit BE"),
            new ColumnDisplayMode(HexViewerDataDispalyMode.Hexadecimal, 4, Endianness.LittleEndian, "Hex 32-bit LE"),
            new ColumnDisplayMode(HexViewerDataDispalyMode.Hexadecimal, 4, Endianness.BigEndian, "Hex 32-bit BE"),
            new ColumnDisplayMode(HexViewerDataDispalyMode.Hexadecimal, 8, Endianness.LittleEndian, "Hex 64-bit LE"),
            new ColumnDisplayMode(HexViewerDataDispalyMode.Hexadecimal, 8, Endianness.BigEndian, "Hex 64-bit BE"),
            new ColumnDisplayMode(HexViewerDataDispalyMode.Binary, 1, Endianness.LittleEndian, "Binary"),
            new ColumnDisplayMode(HexViewerDataDispalyMode.Decimal1, 1, Endianness.LittleEndian, "Unsigned 8-bit"),
            new ColumnDisplayMode(HexViewerDataDispalyMode.Decimal1, 2, Endianness.LittleEndian, "Unsigned 16-bit LE"),
            new ColumnDisplayMode(HexViewerDataDispalyMode.Decimal1, 2, Endianness.BigEndian, "Unsigned 16-bit BE"),
            new ColumnDisplayMode(HexViewerDataDispalyMode.Decimal1, 4, Endianness.LittleEndian, "Unsigned 32-bit LE"),
            new ColumnDisplayMode(HexViewerDataDispalyMode.Decimal1, 4, Endianness.BigEndian, "Unsigned 32-bit BE"),
            new ColumnDisplayMode(HexViewerDataDispalyMode.Decimal1, 8, Endianness.LittleEndian, "Unsigned 64-bit LE"),
            new ColumnDisplayMode(HexViewerDataDispalyMode.Decimal1, 8, Endianness.BigEndian, "Unsigned 64-bit BE"),
            new ColumnDisplayMode(HexViewerDataDispalyMode.Octal, 1, Endianness.LittleEndian, "Octal 8-bit"),
            new ColumnDisplayMode(HexViewerDataDispalyMode.Octal, 2, Endianness.LittleEndian, "Octal 16-bit LE"),
            new ColumnDisplayMode(HexViewerDataDispalyMode.Octal, 2, Endianness.BigEndian, "Octal 16-bit BE"),
            new ColumnDisplayMode(HexViewerDataDispalyMode.Octal, 4, Endianness.LittleEndian, "Octal 32-bit LE"),
            new ColumnDisplayMode(HexViewerDataDispalyMode.Octal, 4, Endianness.BigEndian, "Octal 32-bit BE"),
            AsciiText,
            new ColumnDisplayMode(HexViewerDataDispalyMode.Text_Unicode, 2, Endianness.LittleEndian, "UTF-16 LE Text"),
            new ColumnDisplayMode(HexViewerDataDispalyMode.Text_Unicode, 2, Endianness.BigEndian, "UTF-16 BE Text"),
        };

        private ColumnDisplayMode(HexViewerDataDispalyMode mode, int sizeInBytes, Endianness endianness, string caption)
        {
            Mode = mode;
            SizeInBytes = sizeInBytes;
            Endianness = endianness;
            Caption = caption;
        }

        public HexViewerDataDispalyMode Mode { get; private set; }

        public int SizeInBytes { get; private set; }

        public Endianness Endianness { get; private set; }

        /// <summary>The column header text and the drop-down item text.</summary>
        public string Caption { get; private set; }

        /// <summary>
        /// Characters one value takes: two hex digits a byte, eight binary digits, the digits of
        /// the largest unsigned or octal value, and one character for text.
        /// </summary>
        public int SizeInChars
        {
            get
            {
                switch (Mode)
                {
                    case HexViewerDataDispalyMode.Hexadecimal:
                        return SizeInBytes * 2;
                    case HexViewerDataDispalyMode.Binary:
                        return SizeInBytes * 8;
                    case HexViewerDataDispalyMode.Decimal1:
                        return Converters.MaxValue(SizeInBytes).ToString().Length;
                    case HexViewerDataDispalyMode.Octal:
                        return (SizeInBytes * 8 + 2) / 3;
                    default:
                        return 1;
                }
            }
        }
    }

    public class ChangeColumnDisplayModeEventArgs : EventArgs
    {
    }

    /// <summary>
    /// The drop-down that picks the view mode of one data column. There is one for each of the two
    /// data columns, shared by every view, so the column keeps its mode for the run.
    /// </summary>
    public class ContextMenuStripColumnViewMode : ContextMenuStrip
    {
        private static readonly ContextMenuStripColumnViewMode[] m_Instances = new ContextMenuStripColumnViewMode[2];

        private ColumnDisplayMode m_Value;

        public event EventHandler<ChangeColumnDisplayModeEventArgs> ChangeColumnDisplayMode;

        /// <summary>
        /// Returns the drop-down of data column 0 or 1, creating it on first use with the mode the
        /// settings give for that column. A column outside 0..1 (the address column, when it is the
        /// active one) gets the first data column's drop-down.
        /// </summary>
        public static ContextMenuStripColumnViewMode Instance(int dataColumn, ColumnDisplayMode firstColumnViewMode, ColumnDisplayMode secondColumnViewMode)
        {
            int idx = dataColumn == 1 ? 1 : 0;
            if (m_Instances[idx] == null)
            {
                m_Instances[idx] = new ContextMenuStripColumnViewMode(idx == 0 ? firstColumnViewMode : secondColumnViewMode);
            }
            return m_Instances[idx];
        }

        private ContextMenuStripColumnViewMode(ColumnDisplayMode initial)
        {
            foreach (var mode in ColumnDisplayMode.All)
            {
                var item = new ToolStripMenuItem(mode.Caption);
                item.Tag = mode;
                item.Click += item_Click;
                this.Items.Add(item);
            }
            SetValue(initial ?? ColumnDisplayMode.HexBytes);
        }

        public ColumnDisplayMode Value
        {
            get { return m_Value; }
        }

        public string CurrentCaption
        {
            get { return m_Value.Caption; }
        }

        /// <summary>
        /// Moves to the next mode in the list, after the last back to the first. The caller applies
        /// the new mode to its column.
        /// </summary>
        public void Next()
        {
            int idx = ColumnDisplayMode.All.IndexOf(m_Value);
            SetValue(ColumnDisplayMode.All[(idx + 1) % ColumnDisplayMode.All.Count]);
        }

        private void SetValue(ColumnDisplayMode mode)
        {
            m_Value = mode;
            foreach (ToolStripMenuItem item in this.Items)
            {
                item.Checked = item.Tag == mode;
            }
        }

        private void item_Click(object sender, EventArgs e)
        {
            SetValue((ColumnDisplayMode)((ToolStripItem)sender).Tag);
            ChangeColumnDisplayMode?.Invoke(this, new ChangeColumnDisplayModeEventArgs());
        }
    }
}
