using System.Drawing;
using SyveNor;

namespace HexViewer
{
    /// <summary>
    /// The program's settings. They are kept in memory only: each starts at its default, and a
    /// value the program writes lasts until it ends.
    /// </summary>
    public class Settings
    {
        private static readonly Settings m_Instance = new Settings();

        public static Settings Instance
        {
            get { return m_Instance; }
        }

        private Settings()
        {
        }

        /// <summary>True once the data was changed by an edit.</summary>
        public bool Dirty { get; set; }

        /// <summary>Whether a typed value is inserted or overwrites the bytes under the cursor.</summary>
        public KeyboardEditMode EditMode { get; set; } = KeyboardEditMode.Overwrite;

        /// <summary>True while the hex view has a file loaded.</summary>
        public bool IsFileOpen { get; set; }

        public bool EditingSuspended { get; set; }

        /// <summary>The view mode each data column starts with.</summary>
        public ColumnDisplayMode FirstColumnViewMode { get; set; } = ColumnDisplayMode.HexBytes;
        public ColumnDisplayMode SecondColumnViewMode { get; set; } = ColumnDisplayMode.AsciiText;

        /// <summary>Number of data columns painted: 1 or 2.</summary>
        public int DataColumns { get; set; } = 2;

        public bool ShowHexInUpperCase { get; set; } = true;

        public UintFormat? UnsignedIntegerFormat { get; set; } = UintFormat.ZeroPadded;

        /// <summary>Shown in the text columns for a byte that is not printable ASCII.</summary>
        public string NonAsciCharacterReplacement { get; set; } = ".";

        /// <summary>Highlights the cell under the mouse.</summary>
        public bool ShowHotAddress { get; set; } = true;

        public bool VerboseLogging { get; set; }

        /// <summary>The visualizer's colour maps, in the order its menu shows them.</summary>
        public System.Collections.Generic.List<VisualizerColorMap> VisualizerColorMaps { get; } =
            new System.Collections.Generic.List<VisualizerColorMap> { VisualizerColorMap.Grey(), VisualizerColorMap.Rainbow(), VisualizerColorMap.Heat() };

        /// <summary>Name of the visualizer's colour map in use; the first map when none matches.</summary>
        public string ActiveVisualizerColorMapName { get; set; }

        public VisualizerColorMap ActiveVisualizerColorMap()
        {
            return VisualizerColorMaps.Find(cm => cm.Name == ActiveVisualizerColorMapName) ?? VisualizerColorMaps[0];
        }

        public Color DefaultBookmarkColor { get; set; } = Color.Gold;
        public byte DefalutBookmarkAlpha { get; set; } = 100;

        public Color DefaultMappedStructureColor { get; set; } = Color.MediumSeaGreen;
        public byte DefalutMappedStructureAlpha { get; set; } = 80;

        public TextEncoding SearchInFilesTextEncoding { get; set; }

        // Sticky choices of the Insert/Overwrite dialog.
        public bool InsertOverwriteRadioButtonInsertSelected { get; set; } = true;
        public OverWriteModes InsertOvewriteMode { get; set; } = OverWriteModes.Replace;

        // Sticky choices of the "Copy Selection As Formatted Text" dialog; null means never chosen.
        public bool SaveSelection_chkIgnoreNewLines { get; set; }
        public bool SaveSelection_TextFormatIncludeAddressColumn { get; set; } = true;
        public int? SaveSelection_BytesPerLine { get; set; }
        public AddressViewMode? SaveSelection_AddressViewMode { get; set; }
        public int? SaveSelection_comboBoxNumberOfBytesPerGroupIndex { get; set; }
        public int? SaveSelection_comboBoxGroupPrefixIndex { get; set; }
        public int? SaveSelection_comboBoxGroupSuffixIndex { get; set; }
        public int? SaveSelection_comboBoxFormatStyleIndex { get; set; }
        public bool? SaveSelection_LittleEdianChecked { get; set; }
    }

    /// <summary>
    /// How an overwritten byte is combined with the byte already there.
    /// </summary>
    public enum OverWriteModes
    {
        Replace,
        OR,
        AND,
        XOR
    }
}
