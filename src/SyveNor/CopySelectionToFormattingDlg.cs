/*
 * A WinForms dialog that lets the user pick how selected bytes are rendered as text and shows a
 * live preview of the rows passed in. The choices are number base or text encoding, bytes per
 * group, prefix and suffix strings, endianness, fixed width, the address column and line breaks.
 * The constructor fills the combo boxes and sets each control from persisted settings or from the
 * active column's view mode. It then copies the control state into m_FormatSetting while noEvents
 * holds back redraws. Every control handler updates its field in m_FormatSetting and calls
 * DrawPreview, which sends each row through formatDataRow. OK writes the control state back to the
 * shared settings.
 */
using System;
using System.Text;

namespace SyveNor
{
    public class CopySelectionToFormattingDlg : System.Windows.Forms.Form
    {
		/// <summary>
		/// Built from the form's font. It is used only by the Unicode preview, whose decoded text
		/// goes through ReplaceAbsent together with the replacement character.
		/// </summary>
		FontLibrary.FontGlyphSet m_fgs;
		
		#region IDynamicString Implementation
		/// <summary>
		/// Each row holds the data bytes for one line followed by two count bytes, which
		/// formatDataRow reads. Row length minus 2 is therefore that row's number of data bytes.
		/// When this is null, no preview is drawn.
		/// </summary>
		byte[][] m_dataRow;
		/// <summary>
		/// Address printed for the first row; DrawPreview adds each row's data length to get the
		/// next row's address.
		/// </summary>
		long m_FirstLineAddress;
		AddressViewMode m_AddressViewMode;
		int m_AddressLengthHex;
		int m_AddressLengthDec;
		/// <summary>
		/// While true, DrawPreview returns at once. Handlers still run and still update
		/// m_FormatSetting, so only the redraw is held back while controls are set in bulk.
		/// </summary>
		bool noEvents;
		#endregion
		
        #region Windows Form Designer generated code

		/// <summary>
		/// The setter pushes a complete setting into the controls. The control changes raise the
		/// handlers, which write the controls back into m_FormatSetting, but noEvents keeps
		/// DrawPreview from running. The setter itself does not redraw the preview.
		/// </summary>
		public SyveNor.StructCopyPasteFormatting FormatSetting
		{
			get { return m_FormatSetting; }
			set
			{
				noEvents=true;
				m_FormatSetting=value;
				// Each case sets the combo text to the same translated label used to fill the
				// list, so the match depends on using identical label strings everywhere.
				switch(m_FormatSetting.FormatStyle)
				{
					case FormatStyle.Binary:
						this.comboBoxFormatStyle.Text=Common_Globalization.CommonGlobalization.Instance.Translate("<!--SaveSelection-->Binary");
						break;
					case FormatStyle.Hexadecimal:
						this.comboBoxFormatStyle.Text=Common_Globalization.CommonGlobalization.Instance.Translate("<!--SaveSelection-->Hexadecimal");
						break;
					case FormatStyle.Octal:
						this.comboBoxFormatStyle.Text=Common_Globalization.CommonGlobalization.Instance.Translate("<!--SaveSelection-->Octal");
						break;
					case FormatStyle.SignedDecimal:
						this.comboBoxFormatStyle.Text=Common_Globalization.CommonGlobalization.Instance.Translate("<!--SaveSelection-->Signed Integer");
						break;
					case FormatStyle.TextAscii:
						this.comboBoxFormatStyle.Text=Common_Globalization.CommonGlobalization.Instance.Translate("Text ASCII");
						break;
					case FormatStyle.TextUnicode:
						this.comboBoxFormatStyle.Text=Common_Globalization.CommonGlobalization.Instance.Translate("UNICODE");
						break;
					case FormatStyle.UnsignedDecimal:
						this.comboBoxFormatStyle.Text=Common_Globalization.CommonGlobalization.Instance.Translate("<!--SaveSelection-->Unsigned Integer");
						break;
				}
				this.radioButtonLittleEndian.Checked=m_FormatSetting.LittleEndian;
				// The two radio buttons are kept as exact opposites.
				this.radioButtonBigEndian.Checked=!this.radioButtonLittleEndian.Checked;

				this.chkAllItemsHaveFixedWidth.Checked=m_FormatSetting.FixedWidth;
				
				// Picks singular or plural wording: a group size of 4 gives "4 " plus the
				// translated "Bytes", and 1 gives "1 " plus the translated "Byte".
				if(m_FormatSetting.NumberOFBytesPerGroup>1)
				{
					this.comboBoxNumberOfBytesPerGroup.Text=m_FormatSetting.NumberOFBytesPerGroup.ToString()+" "+Common_Globalization.CommonGlobalization.Instance.Translate("Bytes");
				}
				else
				{
					this.comboBoxNumberOfBytesPerGroup.Text=m_FormatSetting.NumberOFBytesPerGroup.ToString()+" "+Common_Globalization.CommonGlobalization.Instance.Translate("Byte");
				}
				// Cleared first so that only the user-defined case below refills it.
				this.textBoxUserDefinedPrefix.Text="";
				// The six known separators map to their labels. Any other string goes into the
				// text box, and <User Defined> is selected.
				switch(value.PrefixByteGroupWith)
				{
					case "":
						this.comboBoxGroupPrefix.Text=Common_Globalization.CommonGlobalization.Instance.Translate("<Blank>");
						break;
					case " ":
						this.comboBoxGroupPrefix.Text=Common_Globalization.CommonGlobalization.Instance.Translate("<Space>");
						break;
					case "\t":
						this.comboBoxGroupPrefix.Text=Common_Globalization.CommonGlobalization.Instance.Translate("<Tab>");
						break;
					case ",":
						this.comboBoxGroupPrefix.Text=Common_Globalization.CommonGlobalization.Instance.Translate("<Comma>");
						break;
					case ":":
						this.comboBoxGroupPrefix.Text=Common_Globalization.CommonGlobalization.Instance.Translate("<Colon>");
						break;
					case ";":
						this.comboBoxGroupPrefix.Text=Common_Globalization.CommonGlobalization.Instance.Translate("<Semicolon>");
						break;
					default:
						this.textBoxUserDefinedPrefix.Text=value.PrefixByteGroupWith;
						this.comboBoxGroupPrefix.Text=Common_Globalization.CommonGlobalization.Instance.Translate("<User Defined>");
						break;
				}
				// Same mapping as for the prefix, applied to the suffix controls.
				this.textBoxUserDefinedSuffix.Text="";
				switch(value.SuffixByteGroupWith)
				{
					case "":
						this.comboBoxGroupSuffix.Text=Common_Globalization.CommonGlobalization.Instance.Translate("<Blank>");
						break;
					case " ":
						this.comboBoxGroupSuffix.Text=Common_Globalization.CommonGlobalization.Instance.Translate("<Space>");
						break;
					case "\t":
						this.comboBoxGroupSuffix.Text=Common_Globalization.CommonGlobalization.Instance.Translate("<Tab>");
						break;
					case ",":
						this.comboBoxGroupSuffix.Text=Common_Globalization.CommonGlobalization.Instance.Translate("<Comma>");
						break;
					case ":":
						this.comboBoxGroupSuffix.Text=Common_Globalization.CommonGlobalization.Instance.Translate("<Colon>");
						break;
					case ";":
						this.comboBoxGroupSuffix.Text=Common_Globalization.CommonGlobalization.Instance.Translate("<Semicolon>");
						break;
					default:
						this.textBoxUserDefinedSuffix.Text=value.SuffixByteGroupWith;
						this.comboBoxGroupSuffix.Text=Common_Globalization.CommonGlobalization.Instance.Translate("<User Defined>");
						break;
				}
				noEvents=false;

			}
		}

		#region winforms generated code
        private System.Windows.Forms.CheckBox chkIncludeAddressColumn;
        private System.Windows.Forms.ComboBox comboBoxGroupPrefix;
        private System.Windows.Forms.Label labelPrefixWith;
        private System.Windows.Forms.Label labelFormatByteGroupAs;
        private System.Windows.Forms.ComboBox comboBoxFormatStyle;
        private System.Windows.Forms.Label labelBytesPerGroup;
        private System.Windows.Forms.ComboBox comboBoxNumberOfBytesPerGroup;
        private System.Windows.Forms.Label labelSuffixWith;
        private System.Windows.Forms.ComboBox comboBoxGroupSuffix;
        private System.Windows.Forms.CheckBox chkIgnoreNewLines;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labelPreview;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.TextBox textBoxPreview;
        private System.Windows.Forms.GroupBox groupBoxEndianness;
        private System.Windows.Forms.RadioButton radioButtonBigEndian;
        private System.Windows.Forms.RadioButton radioButtonLittleEndian;
        private System.Windows.Forms.Label labelUserDefinedSuffix;
        private System.Windows.Forms.TextBox textBoxUserDefinedSuffix;
        private System.Windows.Forms.Label labelUserDefinedPrefix;
        private System.Windows.Forms.TextBox textBoxUserDefinedPrefix;
        private System.Windows.Forms.CheckBox chkAllItemsHaveFixedWidth;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// The setting the preview renders with. The handlers keep it in step with the controls.
		/// </summary>
		SyveNor.StructCopyPasteFormatting m_FormatSetting=new StructCopyPasteFormatting();
		/// <summary>
		/// Within this class it is only chosen in the constructor and saved on OK; the preview uses
		/// each row's own length instead.
		/// </summary>
		int? m_BytesPerLine=0;
		
		/// <summary>
        /// Constructor
        /// </summary>
        ///<param name="dataRow">
        /// Data
        ///</param>
        ///<param name="FirstLineAddress">
        /// Address of the first line
        ///</param>
        ///<param name="BytesPerLine">
        /// Current BytesPerLine setting
        ///</param>
        ///<param name="AddressViewMode">
        /// AddressViewMode
        ///</param>
        ///<param name="ActiveColumn">
        /// Currently selected column
        ///</param>
        public CopySelectionToFormattingDlg(byte[][] dataRow, long FirstLineAddress, int? BytesPerLine, AddressViewMode AddressViewMode, int ActiveColumn, int AddressLengthHex, int AddressLengthDec, bool UsePersistedormatting)
        {
			#region IDynamicString Implementation
			// Set before InitializeComponent so that events raised while controls are created and
			// filled cannot redraw from a half-built state.
			noEvents=true;
			#endregion
			
			// Uses the Font the form has before InitializeComponent runs.
			m_fgs=new FontLibrary.FontGlyphSet(this.Font);

			InitializeComponent();
			
			// Must follow InitializeComponent, because it writes to the controls that call
			// creates.
			ApplyControlsTextMessages()
				;
			
			m_FirstLineAddress=FirstLineAddress;
			
			m_AddressLengthHex=AddressLengthHex;
			m_AddressLengthDec=AddressLengthDec;
			
            this.m_dataRow=dataRow;
			
			this.chkIgnoreNewLines.Checked=HexViewer.Settings.Instance.SaveSelection_chkIgnoreNewLines;
			this.chkIncludeAddressColumn.Checked=HexViewer.Settings.Instance.SaveSelection_TextFormatIncludeAddressColumn;
			// A saved value is used only when persisted formatting is requested and a value
			// exists. It is capped at the caller's BytesPerLine, so a saved 32 with a current 16
			// gives 16.
			if(HexViewer.Settings.Instance.SaveSelection_BytesPerLine!=null && UsePersistedormatting)
				m_BytesPerLine=Math.Min((int)HexViewer.Settings.Instance.SaveSelection_BytesPerLine, (int)BytesPerLine);
			else
				m_BytesPerLine=BytesPerLine;

			// The saved address mode replaces the caller's mode only under the same two
			// conditions.
			if(HexViewer.Settings.Instance.SaveSelection_AddressViewMode!=null && UsePersistedormatting)
				m_AddressViewMode=(AddressViewMode)HexViewer.Settings.Instance.SaveSelection_AddressViewMode;
			else
				m_AddressViewMode=AddressViewMode;
			
			#region comboBoxNumberOfBytesPerGroup
				// The order 1, 2, 4 matters: NumberOFBytesPerGroup turns index i into 2 to the
				// power i bytes.
				string[] items={
					Common_Globalization.CommonGlobalization.Instance.Translate("1 Byte"),
					Common_Globalization.CommonGlobalization.Instance.Translate("2 Bytes"),
					Common_Globalization.CommonGlobalization.Instance.Translate("4 Bytes")};
				// Setting SelectedIndex below raises
				// comboBoxNumberOfBytesPerGroup_SelectedIndexChanged, which stores the group size
				// at once. Its endianness test sees the still-empty format combo here and is
				// recomputed when the format style is selected further down.
				this.comboBoxNumberOfBytesPerGroup.Items.AddRange(items);
				// A saved index is restored as is. Otherwise the index follows the active column's
				// item size: 1 maps to 0, 2 to 1, 4 to 2, and any other size to 1 (two bytes).
				if(HexViewer.Settings.Instance.SaveSelection_comboBoxNumberOfBytesPerGroupIndex!=null && UsePersistedormatting)
				{
					this.comboBoxNumberOfBytesPerGroup.SelectedIndex=(int)HexViewer.Settings.Instance.SaveSelection_comboBoxNumberOfBytesPerGroupIndex;
				}
				else
				{
					// ActiveColumn - 1 is passed together with both columns' view modes to get the
					// active column's mode.
					switch(ContextMenuStripColumnViewMode.Instance(ActiveColumn-1,
			                                               HexViewer.Settings.Instance.FirstColumnViewMode,
			                                               HexViewer.Settings.Instance.SecondColumnViewMode).Value.SizeInBytes)
					{
						case 1:
							this.comboBoxNumberOfBytesPerGroup.SelectedIndex=0;
							break;
						case 2:
							this.comboBoxNumberOfBytesPerGroup.SelectedIndex=1;
							break;
						case 4:
							this.comboBoxNumberOfBytesPerGroup.SelectedIndex=2;
							break;
						default:
							this.comboBoxNumberOfBytesPerGroup.SelectedIndex=1;
							break;
					}
				}
			#endregion
			#region comboBoxGroupPrefix
				// The same seven labels serve as prefix and suffix choices. Their order is what
				// the saved indices refer to: the default prefix, index 1, is <Space>, and the
				// default suffix, index 0, is <Blank>.
				items=new string[] {
					Common_Globalization.CommonGlobalization.Instance.Translate("<Blank>"),
					Common_Globalization.CommonGlobalization.Instance.Translate("<Space>"),
					Common_Globalization.CommonGlobalization.Instance.Translate("<Comma>"),
					Common_Globalization.CommonGlobalization.Instance.Translate("<Tab>"),
					Common_Globalization.CommonGlobalization.Instance.Translate("<Colon>"),
					Common_Globalization.CommonGlobalization.Instance.Translate("<Semicolon>"),
					Common_Globalization.CommonGlobalization.Instance.Translate("<User Defined>")};
				this.comboBoxGroupPrefix.Items.AddRange(items);
				if(HexViewer.Settings.Instance.SaveSelection_comboBoxGroupPrefixIndex!=null && UsePersistedormatting)
				{
					this.comboBoxGroupPrefix.SelectedIndex=(int)HexViewer.Settings.Instance.SaveSelection_comboBoxGroupPrefixIndex;
				}
				else
				{
					this.comboBoxGroupPrefix.SelectedIndex=1;
				}
			#endregion
			#region comboBoxGropuSuffix
				// Reuses the array just built for the prefix, so both lists always share the same
				// order.
				this.comboBoxGroupSuffix.Items.AddRange(items);
				if(HexViewer.Settings.Instance.SaveSelection_comboBoxGroupSuffixIndex!=null && UsePersistedormatting)
				{
					this.comboBoxGroupSuffix.SelectedIndex=(int)HexViewer.Settings.Instance.SaveSelection_comboBoxGroupSuffixIndex;
				}
				else
				{
					this.comboBoxGroupSuffix.SelectedIndex=0;
				}
			#endregion
			#region comboBoxFormatStyle
				// The order Binary, Octal, Hexadecimal, Unsigned, Signed, ASCII, UNICODE fixes the
				// indices used by the switch below and by the saved format index.
				this.comboBoxFormatStyle.Items.Add(Common_Globalization.CommonGlobalization.Instance.Translate("<!--SaveSelection-->Binary"));
				this.comboBoxFormatStyle.Items.Add(Common_Globalization.CommonGlobalization.Instance.Translate("<!--SaveSelection-->Octal"));
				this.comboBoxFormatStyle.Items.Add(Common_Globalization.CommonGlobalization.Instance.Translate("<!--SaveSelection-->Hexadecimal"));
				this.comboBoxFormatStyle.Items.Add(Common_Globalization.CommonGlobalization.Instance.Translate("<!--SaveSelection-->Unsigned Integer"));
				this.comboBoxFormatStyle.Items.Add(Common_Globalization.CommonGlobalization.Instance.Translate("<!--SaveSelection-->Signed Integer"));
				this.comboBoxFormatStyle.Items.Add(Common_Globalization.CommonGlobalization.Instance.Translate("Text ASCII"));
				this.comboBoxFormatStyle.Items.Add(Common_Globalization.CommonGlobalization.Instance.Translate("UNICODE"));
				if(HexViewer.Settings.Instance.SaveSelection_comboBoxFormatStyleIndex!=null && UsePersistedormatting)
				{
					this.comboBoxFormatStyle.SelectedIndex=(int)HexViewer.Settings.Instance.SaveSelection_comboBoxFormatStyleIndex;
				}
				else
				{
					var displayMode=ContextMenuStripColumnViewMode.Instance(ActiveColumn-1,
			                                               HexViewer.Settings.Instance.FirstColumnViewMode,
			                                               HexViewer.Settings.Instance.SecondColumnViewMode).Value.Mode;
					// Decimal1 maps to Unsigned Integer (index 3). Any mode not listed falls back
					// to Hexadecimal (index 2).
					switch(displayMode)
					{
						case HexViewerDataDispalyMode.Binary:
							this.comboBoxFormatStyle.SelectedIndex=0;
							break;
						case HexViewerDataDispalyMode.Hexadecimal:
							this.comboBoxFormatStyle.SelectedIndex=2;
							break;
						case HexViewerDataDispalyMode.Octal:
							this.comboBoxFormatStyle.SelectedIndex=1;
							break;
						case HexViewerDataDispalyMode.Text_Ascii:
							this.comboBoxFormatStyle.SelectedIndex=5;
							break;
						case HexViewerDataDispalyMode.Text_Unicode:
							this.comboBoxFormatStyle.SelectedIndex=6;
							break;
				        case HexViewerDataDispalyMode.Decimal1:
							this.comboBoxFormatStyle.SelectedIndex=3;
							break;
						default:
							this.comboBoxFormatStyle.SelectedIndex=2;
							break;
					}
				}
				// Without persisted formatting, these three checkboxes are forced to fixed
				// defaults, overriding the saved values loaded earlier. Fixed width is never
				// loaded from settings, so with persisted formatting it keeps its designer state,
				// which is unchecked.
				if(!UsePersistedormatting)
				{
					this.chkIgnoreNewLines.Checked=false;
					this.chkIncludeAddressColumn.Checked=true;
					this.chkAllItemsHaveFixedWidth.Checked=true;
				}
			#endregion
			// Copies the final combo state into m_FormatSetting by comparing the text with the
			// same translated labels. Text that matches no label leaves the field unchanged.
			if(comboBoxFormatStyle.Text==Common_Globalization.CommonGlobalization.Instance.Translate("<!--SaveSelection-->Binary")) m_FormatSetting.FormatStyle=FormatStyle.Binary;
			else if(comboBoxFormatStyle.Text==Common_Globalization.CommonGlobalization.Instance.Translate("<!--SaveSelection-->Octal")) m_FormatSetting.FormatStyle=FormatStyle.Octal;
			else if(comboBoxFormatStyle.Text==Common_Globalization.CommonGlobalization.Instance.Translate("<!--SaveSelection-->Hexadecimal")) m_FormatSetting.FormatStyle=FormatStyle.Hexadecimal;
			else if(comboBoxFormatStyle.Text==Common_Globalization.CommonGlobalization.Instance.Translate("<!--SaveSelection-->Unsigned Integer")) m_FormatSetting.FormatStyle=FormatStyle.UnsignedDecimal;
			else if(comboBoxFormatStyle.Text==Common_Globalization.CommonGlobalization.Instance.Translate("<!--SaveSelection-->Signed Integer")) m_FormatSetting.FormatStyle=FormatStyle.SignedDecimal;
			else if(comboBoxFormatStyle.Text==Common_Globalization.CommonGlobalization.Instance.Translate("Text ASCII")) m_FormatSetting.FormatStyle=FormatStyle.TextAscii;
			else if(comboBoxFormatStyle.Text==Common_Globalization.CommonGlobalization.Instance.Translate("UNICODE")) m_FormatSetting.FormatStyle=FormatStyle.TextUnicode;
			m_FormatSetting.IgnoreNewLines=this.chkIgnoreNewLines.Checked;
			m_FormatSetting.IncludeAddressColumn=this.chkIncludeAddressColumn.Checked;
			m_FormatSetting.NumberOFBytesPerGroup=NumberOFBytesPerGroup();
			// The user-defined text box is still empty at this point, so <User Defined> yields an
			// empty prefix until the user types one.
			if(this.comboBoxGroupPrefix.Text==Common_Globalization.CommonGlobalization.Instance.Translate("<Blank>")) m_FormatSetting.PrefixByteGroupWith="";
			else if(this.comboBoxGroupPrefix.Text==Common_Globalization.CommonGlobalization.Instance.Translate("<Space>")) m_FormatSetting.PrefixByteGroupWith=" ";
			else if(this.comboBoxGroupPrefix.Text==Common_Globalization.CommonGlobalization.Instance.Translate("<Comma>")) m_FormatSetting.PrefixByteGroupWith=",";
			else if(this.comboBoxGroupPrefix.Text==Common_Globalization.CommonGlobalization.Instance.Translate("<Tab>")) m_FormatSetting.PrefixByteGroupWith="\t";
			else if(this.comboBoxGroupPrefix.Text==Common_Globalization.CommonGlobalization.Instance.Translate("<Colon>")) m_FormatSetting.PrefixByteGroupWith=":";
			else if(this.comboBoxGroupPrefix.Text==Common_Globalization.CommonGlobalization.Instance.Translate("<Semicolon>")) m_FormatSetting.PrefixByteGroupWith=";";
			else if(this.comboBoxGroupPrefix.Text==Common_Globalization.CommonGlobalization.Instance.Translate("<User Defined>")) m_FormatSetting.PrefixByteGroupWith=this.textBoxUserDefinedPrefix.Text;
			if(this.comboBoxGroupSuffix.Text==Common_Globalization.CommonGlobalization.Instance.Translate("<Blank>")) m_FormatSetting.SuffixByteGroupWith="";
			else if(this.comboBoxGroupSuffix.Text==Common_Globalization.CommonGlobalization.Instance.Translate("<Space>")) m_FormatSetting.SuffixByteGroupWith=" ";
			else if(this.comboBoxGroupSuffix.Text==Common_Globalization.CommonGlobalization.Instance.Translate("<Comma>")) m_FormatSetting.SuffixByteGroupWith=",";
			else if(this.comboBoxGroupSuffix.Text==Common_Globalization.CommonGlobalization.Instance.Translate("<Tab>")) m_FormatSetting.SuffixByteGroupWith="\t";
			else if(this.comboBoxGroupSuffix.Text==Common_Globalization.CommonGlobalization.Instance.Translate("<Colon>")) m_FormatSetting.SuffixByteGroupWith=":";
			else if(this.comboBoxGroupSuffix.Text==Common_Globalization.CommonGlobalization.Instance.Translate("<Semicolon>")) m_FormatSetting.SuffixByteGroupWith=";";
			else if(this.comboBoxGroupSuffix.Text==Common_Globalization.CommonGlobalization.Instance.Translate("<User Defined>")) m_FormatSetting.SuffixByteGroupWith=this.textBoxUserDefinedSuffix.Text;
			
			// Endianness comes from the saved flag when persisted formatting is requested.
			// Otherwise each radio button is set from a separate comparison with the active
			// column's endianness.
			if(HexViewer.Settings.Instance.SaveSelection_LittleEdianChecked!=null && UsePersistedormatting)
			{
				radioButtonLittleEndian.Checked=(bool)HexViewer.Settings.Instance.SaveSelection_LittleEdianChecked;
				radioButtonBigEndian.Checked=!radioButtonLittleEndian.Checked;
			}
			else
			{
				radioButtonBigEndian.Checked=ContextMenuStripColumnViewMode.Instance(ActiveColumn-1,
			                                               HexViewer.Settings.Instance.FirstColumnViewMode,
			                                               HexViewer.Settings.Instance.SecondColumnViewMode).Value.Endianness==Endianness.BigEndian;
				radioButtonLittleEndian.Checked=ContextMenuStripColumnViewMode.Instance(ActiveColumn-1,
			                                               HexViewer.Settings.Instance.FirstColumnViewMode,
			                                               HexViewer.Settings.Instance.SecondColumnViewMode).Value.Endianness==Endianness.LittleEndian;
			}
			// Read after both radio buttons are set, so the stored flag matches the control even
			// though the big-endian handler fired in between.
			m_FormatSetting.LittleEndian=radioButtonLittleEndian.Checked;

			// Cleared before the single initial draw; with null data no preview is drawn.
			noEvents=false;

            if(dataRow!=null)
        		DrawPreview();
        }
        #endregion
        #region methods
		/// <summary>
		/// Index i gives 2 to the power i: 0 is 1 byte, 1 is 2 bytes, 2 is 4 bytes. With no
		/// selection, the leading number of the combo text is parsed instead, so "4 Bytes" gives 4.
		/// Empty text keeps the default of 2, and text that does not parse gives 0, because
		/// TryParse sets its out value to 0 on failure.
		/// </summary>
		private int NumberOFBytesPerGroup()
		{
			int NumberOFBytesPerGroup=2;

			if(comboBoxNumberOfBytesPerGroup.SelectedIndex!=-1)
			{
				NumberOFBytesPerGroup=(int)Math.Pow(2, comboBoxNumberOfBytesPerGroup.SelectedIndex);
				return NumberOFBytesPerGroup;
			}
			
			try
			{
				string Text=comboBoxNumberOfBytesPerGroup.Text;
				if(!string.IsNullOrEmpty(Text))
				{
					string intString=Text.Split(new char[]{' '})[0];
					Int32.TryParse(intString, out NumberOFBytesPerGroup);
				}
			}
			catch
			{
			}
			return NumberOFBytesPerGroup;
		}
		#endregion
		#region winforms generated methods
        /// <summary>
        /// Endianness can be chosen only for groups of 2 or more bytes and when the format is not
        /// ASCII text.
        /// </summary>
        private void comboBoxNumberOfBytesPerGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
			this.groupBoxEndianness.Enabled=NumberOFBytesPerGroup()>=2 &&
				comboBoxFormatStyle.Text!=Common_Globalization.CommonGlobalization.Instance.Translate("Text ASCII");
			m_FormatSetting.NumberOFBytesPerGroup=NumberOFBytesPerGroup();
        	DrawPreview();
        }

        /// <summary>
        /// The user-defined label and text box are shown only while &lt;User Defined&gt; is
        /// selected. The chosen label is then mapped to its separator string.
        /// </summary>
        private void comboBoxGroupPrefix_SelectedIndexChanged(object sender, EventArgs e)
        {
        	this.labelUserDefinedPrefix.Visible=this.comboBoxGroupPrefix.Text==Common_Globalization.CommonGlobalization.Instance.Translate("<User Defined>");
        	this.textBoxUserDefinedPrefix.Visible=this.comboBoxGroupPrefix.Text==Common_Globalization.CommonGlobalization.Instance.Translate("<User Defined>");
			if(this.comboBoxGroupPrefix.Text==Common_Globalization.CommonGlobalization.Instance.Translate("<Blank>")) m_FormatSetting.PrefixByteGroupWith="";
			else if(this.comboBoxGroupPrefix.Text==Common_Globalization.CommonGlobalization.Instance.Translate("<Space>")) m_FormatSetting.PrefixByteGroupWith=" ";
			else if(this.comboBoxGroupPrefix.Text==Common_Globalization.CommonGlobalization.Instance.Translate("<Comma>")) m_FormatSetting.PrefixByteGroupWith=",";
			else if(this.comboBoxGroupPrefix.Text==Common_Globalization.CommonGlobalization.Instance.Translate("<Tab>")) m_FormatSetting.PrefixByteGroupWith="\t";
			else if(this.comboBoxGroupPrefix.Text==Common_Globalization.CommonGlobalization.Instance.Translate("<Colon>")) m_FormatSetting.PrefixByteGroupWith=":";
			else if(this.comboBoxGroupPrefix.Text==Common_Globalization.CommonGlobalization.Instance.Translate("<Semicolon>")) m_FormatSetting.PrefixByteGroupWith=";";
			else if(this.comboBoxGroupPrefix.Text==Common_Globalization.CommonGlobalization.Instance.Translate("<User Defined>")) m_FormatSetting.PrefixByteGroupWith=this.textBoxUserDefinedPrefix.Text;
			DrawPreview();
		}

        /// <summary>
        /// Mirrors the prefix handler for the suffix controls.
        /// </summary>
        private void comboBoxGropuSuffix_SelectedIndexChanged(object sender, EventArgs e)
        {
			this.labelUserDefinedSuffix.Visible=this.comboBoxGroupSuffix.Text==Common_Globalization.CommonGlobalization.Instance.Translate("<User Defined>");
        	this.textBoxUserDefinedSuffix.Visible=this.comboBoxGroupSuffix.Text==Common_Globalization.CommonGlobalization.Instance.Translate("<User Defined>");
			if(this.comboBoxGroupSuffix.Text==Common_Globalization.CommonGlobalization.Instance.Translate("<Blank>")) m_FormatSetting.SuffixByteGroupWith="";
			else if(this.comboBoxGroupSuffix.Text==Common_Globalization.CommonGlobalization.Instance.Translate("<Space>")) m_FormatSetting.SuffixByteGroupWith=" ";
			else if(this.comboBoxGroupSuffix.Text==Common_Globalization.CommonGlobalization.Instance.Translate("<Comma>")) m_FormatSetting.SuffixByteGroupWith=",";
			else if(this.comboBoxGroupSuffix.Text==Common_Globalization.CommonGlobalization.Instance.Translate("<Tab>")) m_FormatSetting.SuffixByteGroupWith="\t";
			else if(this.comboBoxGroupSuffix.Text==Common_Globalization.CommonGlobalization.Instance.Translate("<Colon>")) m_FormatSetting.SuffixByteGroupWith=":";
			else if(this.comboBoxGroupSuffix.Text==Common_Globalization.CommonGlobalization.Instance.Translate("<Semicolon>")) m_FormatSetting.SuffixByteGroupWith=";";
			else if(this.comboBoxGroupSuffix.Text==Common_Globalization.CommonGlobalization.Instance.Translate("<User Defined>")) m_FormatSetting.SuffixByteGroupWith=this.textBoxUserDefinedSuffix.Text;
        	DrawPreview();
        }

        private void checkBoxIncludeAddressColumn_CheckedChanged(object sender, EventArgs e)
        {
			m_FormatSetting.IncludeAddressColumn=this.chkIncludeAddressColumn.Checked;
        	DrawPreview();
        }

        private void checkBoxIgnoreNewLines_CheckedChanged(object sender, EventArgs e)
        {
			m_FormatSetting.IgnoreNewLines=this.chkIgnoreNewLines.Checked;
        	DrawPreview();
        }

        /// <summary>
        /// Fixed width can be toggled only for octal, unsigned and signed decimal, the three styles
        /// whose output in formatDataRow reads FixedWidth. Binary and hex always pad to full width,
        /// and text styles have no width to fix.
        /// </summary>
        private void comboBoxFormatStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
			this.groupBoxEndianness.Enabled=NumberOFBytesPerGroup()>=2 &&
				comboBoxFormatStyle.Text!=Common_Globalization.CommonGlobalization.Instance.Translate("Text ASCII");
			if(comboBoxFormatStyle.Text==Common_Globalization.CommonGlobalization.Instance.Translate("<!--SaveSelection-->Binary"))
			{
	        	this.chkAllItemsHaveFixedWidth.Enabled=false;
				m_FormatSetting.FormatStyle=FormatStyle.Binary;
			}
			else if(comboBoxFormatStyle.Text==Common_Globalization.CommonGlobalization.Instance.Translate("<!--SaveSelection-->Octal"))
			{
	        	this.chkAllItemsHaveFixedWidth.Enabled=true;
				m_FormatSetting.FormatStyle=FormatStyle.Octal;
			}
			else if(comboBoxFormatStyle.Text==Common_Globalization.CommonGlobalization.Instance.Translate("<!--SaveSelection-->Hexadecimal"))
			{
	        	this.chkAllItemsHaveFixedWidth.Enabled=false;
				m_FormatSetting.FormatStyle=FormatStyle.Hexadecimal;
			}
			else if(comboBoxFormatStyle.Text==Common_Globalization.CommonGlobalization.Instance.Translate("<!--SaveSelection-->Unsigned Integer"))
			{
	        	this.chkAllItemsHaveFixedWidth.Enabled=true;
				m_FormatSetting.FormatStyle=FormatStyle.UnsignedDecimal;
			}
			else if(comboBoxFormatStyle.Text==Common_Globalization.CommonGlobalization.Instance.Translate("<!--SaveSelection-->Signed Integer"))
			{
	        	this.chkAllItemsHaveFixedWidth.Enabled=true;
				m_FormatSetting.FormatStyle=FormatStyle.SignedDecimal;
			}
			else if(comboBoxFormatStyle.Text==Common_Globalization.CommonGlobalization.Instance.Translate("Text ASCII"))
			{
	        	this.chkAllItemsHaveFixedWidth.Enabled=false;
				m_FormatSetting.FormatStyle=FormatStyle.TextAscii;
			}
			else if(comboBoxFormatStyle.Text==Common_Globalization.CommonGlobalization.Instance.Translate("UNICODE"))
			{
	        	this.chkAllItemsHaveFixedWidth.Enabled=false;
				m_FormatSetting.FormatStyle=FormatStyle.TextUnicode;
			}
			DrawPreview();
        }

        /// <summary>
        /// Clicking either radio button raises both handlers, so this one's redraw also covers a
        /// switch to big endian.
        /// </summary>
        private void radioButtonLittleEndian_CheckedChanged(object sender, EventArgs e)
        {
			m_FormatSetting.LittleEndian=radioButtonLittleEndian.Checked;
			DrawPreview();
        }
        /// <summary>
        /// Stores the flag without redrawing, because the little-endian handler fires for the same
        /// click and redraws.
        /// </summary>
        private void radioButtonBigEndian_CheckedChanged(object sender, EventArgs e)
        {
			m_FormatSetting.LittleEndian=radioButtonLittleEndian.Checked;
        }

        /// <summary>
        /// Typing changes the prefix only while &lt;User Defined&gt; is selected. Otherwise the
        /// text waits until that choice is made, and the combo handler picks it up then.
        /// </summary>
        private void textBoxUserDefinedPrefix_TextChanged(object sender, EventArgs e)
        {
        	if(this.comboBoxGroupPrefix.Text==Common_Globalization.CommonGlobalization.Instance.Translate("<User Defined>"))
        	{
				m_FormatSetting.PrefixByteGroupWith=this.textBoxUserDefinedPrefix.Text;
     			DrawPreview();
     		}
        }

        private void textBoxUserDefinedSuffix_TextChanged(object sender, EventArgs e)
        {
        	if(this.comboBoxGroupSuffix.Text==Common_Globalization.CommonGlobalization.Instance.Translate("<User Defined>"))
        	{
				m_FormatSetting.SuffixByteGroupWith=this.textBoxUserDefinedSuffix.Text;
     			DrawPreview();
     		}
        }
        
        /// <summary>
        /// Formats every row into one string and replaces the preview text with it. Addresses
        /// advance by each row's data length, so rows of 18 bytes starting at 0x100 give a second
        /// row at 0x110.
        /// </summary>
        public void DrawPreview()
        {
        	if(noEvents || m_dataRow==null) return;

			StringBuilder sb=new StringBuilder(2000);
			long address=m_FirstLineAddress;
			for (int line=0; line<m_dataRow.GetLength(0);line++)
			{
				// The rows hold the view's bytes per line and the two offsets after them.
				formatDataRow(m_dataRow[line], address, sb,
				              m_dataRow[line].Length-2,
				              m_AddressViewMode, m_AddressLengthHex, m_AddressLengthDec);
				address+=m_dataRow[line].Length-2;
			}
        	this.textBoxPreview.Text=sb.ToString();
        }

        /// <summary>
        /// Returns the display width of one group in characters. Binary uses 8 per byte and hex
        /// uses 2. Octal uses bits divided by 3, rounded up: 2 bytes is 16 bits, 16 / 3 = 5 with 1
        /// left over, so 6. Signed widths leave room for a minus sign, so 1 byte gives 4 for
        /// "-128". Sizes other than those listed fall to the default case. Unicode gives half the
        /// byte count, and an unknown style gives 0.
        /// </summary>
        private int getGroupSizeInCharacters(int numberOfBytesPErGroup, FormatStyle style)
        {
             switch(style)
             {
            	case FormatStyle.Binary:
            		return 8*numberOfBytesPErGroup;
            	case FormatStyle.Hexadecimal:
            		return 2*numberOfBytesPErGroup;
            	case FormatStyle.Octal:
            		int itemSizeInCharactersOctal=(numberOfBytesPErGroup*8)/3;
            		if((numberOfBytesPErGroup*8)-(3*itemSizeInCharactersOctal)>0) itemSizeInCharactersOctal++;
            		return itemSizeInCharactersOctal;
            	case FormatStyle.SignedDecimal:
            		switch(numberOfBytesPErGroup)
            		{
            			case 1:
            				return 4;
            			case 2:
            				return 6;
            			case 4:
            				return 11;
            			case 8:
            				return 20;
            			case 16:
           			default:
            				return 40;
            		}
            	case FormatStyle.UnsignedDecimal:
            		switch(numberOfBytesPErGroup)
            		{
            			case 1:
            				return 3;
            			case 2:
            				return 5;
            			case 4:
          					return 10;
           			case 8:
           				return 20;
            			case 16:
           			default:
            				return 39;
            		}
            	case FormatStyle.TextAscii:
            		return numberOfBytesPErGroup;
            	case FormatStyle.TextUnicode:
            		return numberOfBytesPErGroup/2;
           }
            return 0;
        }
        
        /// <summary>
        /// Builds an unsigned value from the group that starts at item * NumberOFBytesPerGroup. In
        /// big endian the last byte is the lowest, so bytes 12 34 give 0x1234; in little endian the
        /// first byte is the lowest, giving 0x3412.
        /// </summary>
        private ulong ArrayToLong(byte[] dataRow, int item, int NumberOFBytesPerGroup, bool littleEndian)
        {
        	ulong result=0;
			int itemGroupStart=item*NumberOFBytesPerGroup;
			int bitshift=0;
			if(!littleEndian)
			{
				for (int idx=NumberOFBytesPerGroup-1; idx>=0;idx--)
				{
					result+=((ulong)dataRow[idx+itemGroupStart] << bitshift);
					bitshift+=8;
				}
			}
			else
			{
				for (int idx=0; idx<NumberOFBytesPerGroup;idx++)
				{
					result+=((ulong)dataRow[idx+itemGroupStart] << bitshift);
					bitshift+=8;
				}
			}
			return result;
		}
        
        #region formatDataRow
		/// <summary>
		/// Appends one preview line. The count byte after the data gives leading bytes shown as
		/// blank groups, and the next count gives bytes left out at the end. Both counts are
		/// divided by the group size with truncation. For example, with 16 bytes, groups of 2,
		/// counts 4 and 2: two blank groups are written, then items 2 to 6, and item 7 is not
		/// printed.
		/// </summary>
		public void formatDataRow(byte[] dataRow, long offsetAddress, StringBuilder sb,
		                          int BytesPerLine, AddressViewMode AddressViewMode,
		                          int AddressLengthHex, int AddressLengthDec)
		{
				byte[] tempRowOf17Bytes=new byte [BytesPerLine+2];
				int altCount=dataRow[BytesPerLine];
				int unknownCount=dataRow[BytesPerLine+1];
        		int altQuotient=altCount/m_FormatSetting.NumberOFBytesPerGroup;
        		int unknownQuotient=unknownCount/m_FormatSetting.NumberOFBytesPerGroup;
				int availableItems=BytesPerLine/m_FormatSetting.NumberOFBytesPerGroup-altQuotient-unknownQuotient;
				int itemSizeInCharacters=getGroupSizeInCharacters(m_FormatSetting.NumberOFBytesPerGroup, m_FormatSetting.FormatStyle);
				
				
				string formatString;
				if(m_FormatSetting.IncludeAddressColumn)
				{
					// The hex address width is AddressLengthHex * 2 digits, so 4 gives "{0:X8}".
					// The decimal form zero-pads to AddressLengthDec * 3 digits. Nothing is
					// appended after the address, so the first group's prefix is what separates
					// the two.
					if(AddressViewMode==AddressViewMode.Hex)
					{
						if(HexViewer.Settings.Instance.ShowHexInUpperCase)
							formatString="{0:X"+(AddressLengthHex<<1).ToString()+"}";
						else
							formatString="{0:x"+(AddressLengthHex<<1).ToString()+"}";
					}
					else
					{
						formatString="{0:"+(new string('0', AddressLengthDec*3))+"}";
					}
					sb.Append(string.Format(formatString, offsetAddress));
				}
				
				// Blank groups keep later columns aligned. A tab prefix or suffix stays a tab, and
				// any other prefix or suffix becomes the same number of spaces, around
				// itemSizeInCharacters spaces.
				for (int item=0; item<altQuotient;item++)
				{
					if(m_FormatSetting.PrefixByteGroupWith=="\t")
					{
						sb.Append('\t');
					}
					else
					{
						sb.Append(new string(' ', m_FormatSetting.PrefixByteGroupWith.Length));
					}
					sb.Append(new string(' ', itemSizeInCharacters));
					if(FormatSetting.SuffixByteGroupWith=="\t")
					{
						sb.Append('\t');
					}
					else
					{
						sb.Append(new string(' ', m_FormatSetting.SuffixByteGroupWith.Length));
					}
				}
			Endianness endianness;
			if(m_FormatSetting.LittleEndian)
			    endianness=Endianness.LittleEndian;
			else
			    endianness=Endianness.BigEndian;

			// The first character of the replacement setting is used, or '.' when the setting is
			// empty.
			char Replacement='.';
			string ReplacementString=HexViewer.Settings.Instance.NonAsciCharacterReplacement;
			if(ReplacementString.Length>0)
			    Replacement=ReplacementString[0];

			for (int item=altQuotient; item<availableItems+altQuotient;item++)
			{
				sb.Append(m_FormatSetting.PrefixByteGroupWith);
				switch(m_FormatSetting.FormatStyle)
				{
					case FormatStyle.Hexadecimal:
						sb.Append(Converters.toHex(dataRow, item*m_FormatSetting.NumberOFBytesPerGroup, m_FormatSetting.NumberOFBytesPerGroup, endianness==Endianness.LittleEndian, HexViewer.Settings.Instance.ShowHexInUpperCase));
						break;
					case FormatStyle.Binary:
						// The cast to long allows Convert.ToString with base 2. Padding to 8
						// digits per byte makes 0x05 come out as "00000101".
						sb.Append(Convert.ToString((long)ArrayToLong(dataRow, item, m_FormatSetting.NumberOFBytesPerGroup, m_FormatSetting.LittleEndian), 2).PadLeft(8*m_FormatSetting.NumberOFBytesPerGroup, '0'));
						break;
					case FormatStyle.Octal:
						if(FormatSetting.FixedWidth)
						{
							sb.Append(Converters.toOctal(dataRow, item*m_FormatSetting.NumberOFBytesPerGroup, m_FormatSetting.NumberOFBytesPerGroup, endianness==Endianness.LittleEndian,
							                             UintFormat.ZeroPadded));
						}
						else
						{
							sb.Append(Converters.toOctal(dataRow, item*m_FormatSetting.NumberOFBytesPerGroup, m_FormatSetting.NumberOFBytesPerGroup, endianness==Endianness.LittleEndian,
							                             UintFormat.None));
						}
						break;
					case FormatStyle.SignedDecimal:
						ulong element=ArrayToLong(dataRow, item, m_FormatSetting.NumberOFBytesPerGroup, m_FormatSetting.LittleEndian);
						// Sign-extends 1-, 2- and 4-byte groups by hand. For 1 byte, 0xFF is 255,
						// which is above 127; ~255 + 1 truncated to a byte is 1, so the value
						// becomes -1. Eight-byte groups rely on the long cast alone.
						long signedelement=(long)element;
						string fillString=new string('0', itemSizeInCharacters-1);
						switch(m_FormatSetting.NumberOFBytesPerGroup)
						{
							case 1:
						        if(element>127)
								{
									signedelement=-(byte)(~element+1);
								}
								break;
							case 2:
						        if(element>32767)
								{
									signedelement=-(ushort)(~((ushort)element)+1);
								}
								break;
							case 4:
						        if(element>0x7fffffff)
								{
									signedelement=-(uint)(~element+1);
								}
								break;
						}
						// With fixed width, non-negative values get a leading space where the sign
						// would go. For 1 byte the fill is "000", so 5 becomes " 005" and -5
						// becomes "-005"; both are 4 characters.
						if(FormatSetting.FixedWidth)
						{
							if(signedelement>=0)
								sb.Append(signedelement.ToString(" "+fillString));
							else
								sb.Append(signedelement.ToString(fillString));
						}
						else
						{
							sb.Append(signedelement.ToString());
						}
						
						break;
					case FormatStyle.UnsignedDecimal:
						if(FormatSetting.FixedWidth)
						{
							sb.Append(Converters.toUint(dataRow, item*m_FormatSetting.NumberOFBytesPerGroup, m_FormatSetting.NumberOFBytesPerGroup, endianness==Endianness.LittleEndian,
							                            UintFormat.ZeroPadded));
						}
						else
						{
							sb.Append(Converters.toUint(dataRow, item*m_FormatSetting.NumberOFBytesPerGroup, m_FormatSetting.NumberOFBytesPerGroup, endianness==Endianness.LittleEndian,
							                            UintFormat.None));
						}
						break;
					case FormatStyle.TextAscii:
						// Bytes below 32 or from 127 up are replaced; every other byte is decoded
						// on its own as ASCII.
						for( int idxStrElement=0; idxStrElement<m_FormatSetting.NumberOFBytesPerGroup;idxStrElement++)
						{
							int byteIndex=item*m_FormatSetting.NumberOFBytesPerGroup+idxStrElement;
							if(dataRow[byteIndex]<32 || dataRow[byteIndex]>=127)
							{
								sb.Append(Replacement);
							}
							else
							{
								sb.Append(System.Text.ASCIIEncoding.ASCII.GetString(dataRow, byteIndex, 1));
							}
						}
						break;
					case FormatStyle.TextUnicode:
						// Get rid of U+FEFF
						tempRowOf17Bytes=(byte[])dataRow.Clone();
						if(m_FormatSetting.LittleEndian)
						{
							for(int idx=0;idx<tempRowOf17Bytes.Length;idx+=2)
							{
								if(tempRowOf17Bytes[idx]==0xFF && tempRowOf17Bytes[idx+1]==0xFE)
								{
									tempRowOf17Bytes[idx]=0x00;
									tempRowOf17Bytes[idx+1]=0x00;
								}
							}
							string unicode=m_fgs.ReplaceAbsent(Encoding.Unicode.GetString(tempRowOf17Bytes, item*m_FormatSetting.NumberOFBytesPerGroup, m_FormatSetting.NumberOFBytesPerGroup), Replacement);
							sb.Append(unicode);
						}
						else
						{
							for(int idx=0;idx<tempRowOf17Bytes.Length;idx+=2)
							{
								if(tempRowOf17Bytes[idx]==0xFE && tempRowOf17Bytes[idx+1]==0xFF)
								{
									tempRowOf17Bytes[idx]=0x00;
									tempRowOf17Bytes[idx+1]=0x00;
								}
							}
							string unicode=m_fgs.ReplaceAbsent(Encoding.BigEndianUnicode.GetString(tempRowOf17Bytes, item*m_FormatSetting.NumberOFBytesPerGroup, m_FormatSetting.NumberOFBytesPerGroup), Replacement);
							sb.Append(unicode);
						}
						break;
				}
				sb.Append(m_FormatSetting.SuffixByteGroupWith);
			}
			// With IgnoreNewLines set, all rows run together on one line.
			if(!m_FormatSetting.IgnoreNewLines)
			{
				sb.Append("\r\n");
			}
		}
		#endregion

        /// <summary>
        /// Only octal and decimal output read this flag; it is stored for every style and the
        /// preview is redrawn.
        /// </summary>
        private void checkBoxAllItemsHaveFixedWidth_CheckedChanged(object sender, EventArgs e)
        {
			m_FormatSetting.FixedWidth=this.chkAllItemsHaveFixedWidth.Checked;
        	DrawPreview();
        }
        #endregion
        #region IDynamicString Implementation
		/// <summary>
		/// Recursively sets the Text of each control whose Name is a key in the dictionary, then
		/// does the same for all of its child controls.
		/// </summary>
		private void ApplyControlsTextMessages(System.Windows.Forms.Control ctParent, System.Collections.Generic.Dictionary<string, string> allBaseMessages)
		{
			if(allBaseMessages.ContainsKey(ctParent.Name))
			{
				ctParent.Text=allBaseMessages[ctParent.Name];
			}
			foreach(System.Windows.Forms.Control ct in ctParent.Controls)
			{
				ApplyControlsTextMessages(ct, allBaseMessages);
			}
		}
        /// <summary>
        /// Replaces the designer captions with translated text; runs once from the constructor.
        /// </summary>
        private void ApplyControlsTextMessages()
        {
            this.Text = Common_Globalization.CommonGlobalization.Instance.Translate("Format options");
            this.buttonOK.Text = Common_Globalization.CommonGlobalization.Instance.Translate("&OK");
            this.buttonCancel.Text = Common_Globalization.CommonGlobalization.Instance.Translate("&Cancel");
            this.labelPreview.Text = Common_Globalization.CommonGlobalization.Instance.Translate("Preview (first two lines of selection)");
            this.chkAllItemsHaveFixedWidth.Text = Common_Globalization.CommonGlobalization.Instance.Translate("All Items Have Fixed Width");
            this.labelUserDefinedSuffix.Text = Common_Globalization.CommonGlobalization.Instance.Translate("User Defined Suffix");
            this.labelUserDefinedPrefix.Text = Common_Globalization.CommonGlobalization.Instance.Translate("User Defined Prefix");
            this.groupBoxEndianness.Text = Common_Globalization.CommonGlobalization.Instance.Translate("Endianness");
            this.radioButtonBigEndian.Text = Common_Globalization.CommonGlobalization.Instance.Translate("Big");
            this.radioButtonLittleEndian.Text = Common_Globalization.CommonGlobalization.Instance.Translate("Little");
            this.labelPrefixWith.Text = Common_Globalization.CommonGlobalization.Instance.Translate("Prefix Every Byte Group with:");
            this.chkIncludeAddressColumn.Text = Common_Globalization.CommonGlobalization.Instance.Translate("Include Address Column");
            this.chkIgnoreNewLines.Text = Common_Globalization.CommonGlobalization.Instance.Translate("Ignore New Lines");
            this.labelSuffixWith.Text = Common_Globalization.CommonGlobalization.Instance.Translate("Suffix Every Byte Group with:");
            this.labelFormatByteGroupAs.Text = Common_Globalization.CommonGlobalization.Instance.Translate("Format Every Byte Group As:");
            this.labelBytesPerGroup.Text = Common_Globalization.CommonGlobalization.Instance.Translate("Number of Bytes in Group:");
        }

		/// <summary>
		/// Saves the control state as combo indices rather than values, so the constructor restores
		/// it by index next time persisted formatting is requested. Fixed width and the
		/// user-defined prefix and suffix text are not saved. Cancel does not reach this method.
		/// </summary>
		void ButtonOKClick(object sender, EventArgs e)
		{
			HexViewer.Settings.Instance.SaveSelection_chkIgnoreNewLines=this.chkIgnoreNewLines.Checked;
			HexViewer.Settings.Instance.SaveSelection_TextFormatIncludeAddressColumn=this.chkIncludeAddressColumn.Checked;
			HexViewer.Settings.Instance.SaveSelection_BytesPerLine=m_BytesPerLine;
			HexViewer.Settings.Instance.SaveSelection_AddressViewMode=m_AddressViewMode;
			HexViewer.Settings.Instance.SaveSelection_comboBoxNumberOfBytesPerGroupIndex=this.comboBoxNumberOfBytesPerGroup.SelectedIndex;
			HexViewer.Settings.Instance.SaveSelection_comboBoxGroupPrefixIndex=this.comboBoxGroupPrefix.SelectedIndex;
			HexViewer.Settings.Instance.SaveSelection_comboBoxGroupSuffixIndex=this.comboBoxGroupSuffix.SelectedIndex;
			HexViewer.Settings.Instance.SaveSelection_comboBoxFormatStyleIndex=this.comboBoxFormatStyle.SelectedIndex;
			HexViewer.Settings.Instance.SaveSelection_LittleEdianChecked=this.radioButtonLittleEndian.Checked;
		}
		#endregion
		
        #region Dispose
		/// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer's components container is disposed; controls are released by
            // base.Dispose.
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion



		/// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.chkIncludeAddressColumn = new System.Windows.Forms.CheckBox();
            this.comboBoxGroupPrefix = new System.Windows.Forms.ComboBox();
            this.labelPrefixWith = new System.Windows.Forms.Label();
            this.labelFormatByteGroupAs = new System.Windows.Forms.Label();
            this.comboBoxFormatStyle = new System.Windows.Forms.ComboBox();
            this.labelBytesPerGroup = new System.Windows.Forms.Label();
            this.comboBoxNumberOfBytesPerGroup = new System.Windows.Forms.ComboBox();
            this.labelSuffixWith = new System.Windows.Forms.Label();
            this.comboBoxGroupSuffix = new System.Windows.Forms.ComboBox();
            this.chkIgnoreNewLines = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chkAllItemsHaveFixedWidth = new System.Windows.Forms.CheckBox();
            this.labelUserDefinedSuffix = new System.Windows.Forms.Label();
            this.textBoxUserDefinedSuffix = new System.Windows.Forms.TextBox();
            this.labelUserDefinedPrefix = new System.Windows.Forms.Label();
            this.textBoxUserDefinedPrefix = new System.Windows.Forms.TextBox();
            this.groupBoxEndianness = new System.Windows.Forms.GroupBox();
            this.radioButtonBigEndian = new System.Windows.Forms.RadioButton();
            this.radioButtonLittleEndian = new System.Windows.Forms.RadioButton();
            this.labelPreview = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.textBoxPreview = new System.Windows.Forms.TextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.groupBoxEndianness.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkIncludeAddressColumn
            // 
            this.chkIncludeAddressColumn.AutoSize = true;
            this.chkIncludeAddressColumn.Location = new System.Drawing.Point(16, 12);
            this.chkIncludeAddressColumn.Name = "chkIncludeAddressColumn";
            this.chkIncludeAddressColumn.Size = new System.Drawing.Size(140, 17);
            this.chkIncludeAddressColumn.TabIndex = 1;
            this.chkIncludeAddressColumn.Text = "Include Address Column";
            this.chkIncludeAddressColumn.UseVisualStyleBackColor = true;
            this.chkIncludeAddressColumn.CheckedChanged += new System.EventHandler(this.checkBoxIncludeAddressColumn_CheckedChanged);
            // 
            // comboBoxGroupPrefix
            // 
            this.comboBoxGroupPrefix.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxGroupPrefix.FormattingEnabled = true;
            this.comboBoxGroupPrefix.Location = new System.Drawing.Point(214, 60);
            this.comboBoxGroupPrefix.Name = "comboBoxGroupPrefix";
            this.comboBoxGroupPrefix.Size = new System.Drawing.Size(130, 21);
            this.comboBoxGroupPrefix.TabIndex = 2;
            this.comboBoxGroupPrefix.SelectedIndexChanged += new System.EventHandler(this.comboBoxGroupPrefix_SelectedIndexChanged);
            // 
            // labelPrefixWith
            // 
            this.labelPrefixWith.AutoSize = true;
            this.labelPrefixWith.Location = new System.Drawing.Point(15, 64);
            this.labelPrefixWith.Name = "labelPrefixWith";
            this.labelPrefixWith.Size = new System.Drawing.Size(144, 13);
            this.labelPrefixWith.TabIndex = 3;
            this.labelPrefixWith.Text = "Prefix Every Byte Group with:";
            // 
            // labelFormatByteGroupAs
            // 
            this.labelFormatByteGroupAs.AutoSize = true;
            this.labelFormatByteGroupAs.Location = new System.Drawing.Point(15, 122);
            this.labelFormatByteGroupAs.Name = "labelFormatByteGroupAs";
            this.labelFormatByteGroupAs.Size = new System.Drawing.Size(143, 13);
            this.labelFormatByteGroupAs.TabIndex = 4;
            this.labelFormatByteGroupAs.Text = "Format Every Byte Group As:";
            // 
            // comboBoxFormatStyle
            // 
            this.comboBoxFormatStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFormatStyle.FormattingEnabled = true;
            this.comboBoxFormatStyle.Location = new System.Drawing.Point(214, 119);
            this.comboBoxFormatStyle.Name = "comboBoxFormatStyle";
            this.comboBoxFormatStyle.Size = new System.Drawing.Size(130, 21);
            this.comboBoxFormatStyle.TabIndex = 5;
            this.comboBoxFormatStyle.SelectedIndexChanged += new System.EventHandler(this.comboBoxFormatStyle_SelectedIndexChanged);
            // 
            // labelBytesPerGroup
            // 
            this.labelBytesPerGroup.AutoSize = true;
            this.labelBytesPerGroup.Location = new System.Drawing.Point(13, 92);
            this.labelBytesPerGroup.Name = "labelBytesPerGroup";
            this.labelBytesPerGroup.Size = new System.Drawing.Size(131, 13);
            this.labelBytesPerGroup.TabIndex = 6;
            this.labelBytesPerGroup.Text = "Number of Bytes in Group:";
            // 
            // comboBoxNumberOfBytesPerGroup
            // 
            this.comboBoxNumberOfBytesPerGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxNumberOfBytesPerGroup.FormattingEnabled = true;
            this.comboBoxNumberOfBytesPerGroup.Location = new System.Drawing.Point(214, 89);
            this.comboBoxNumberOfBytesPerGroup.Name = "comboBoxNumberOfBytesPerGroup";
            this.comboBoxNumberOfBytesPerGroup.Size = new System.Drawing.Size(130, 21);
            this.comboBoxNumberOfBytesPerGroup.TabIndex = 7;
            this.comboBoxNumberOfBytesPerGroup.SelectedIndexChanged += new System.EventHandler(this.comboBoxNumberOfBytesPerGroup_SelectedIndexChanged);
            // 
            // labelSuffixWith
            // 
            this.labelSuffixWith.AutoSize = true;
            this.labelSuffixWith.Location = new System.Drawing.Point(15, 152);
            this.labelSuffixWith.Name = "labelSuffixWith";
            this.labelSuffixWith.Size = new System.Drawing.Size(144, 13);
            this.labelSuffixWith.TabIndex = 9;
            this.labelSuffixWith.Text = "Suffix Every Byte Group with:";
            // 
            // comboBoxGroupSuffix
            // 
            this.comboBoxGroupSuffix.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxGroupSuffix.FormattingEnabled = true;
            this.comboBoxGroupSuffix.Location = new System.Drawing.Point(214, 148);
            this.comboBoxGroupSuffix.Name = "comboBoxGroupSuffix";
            this.comboBoxGroupSuffix.Size = new System.Drawing.Size(130, 21);
            this.comboBoxGroupSuffix.TabIndex = 8;
            this.comboBoxGroupSuffix.SelectedIndexChanged += new System.EventHandler(this.comboBoxGropuSuffix_SelectedIndexChanged);
            // 
            // chkIgnoreNewLines
            // 
            this.chkIgnoreNewLines.AutoSize = true;
            this.chkIgnoreNewLines.Location = new System.Drawing.Point(16, 35);
            this.chkIgnoreNewLines.Name = "chkIgnoreNewLines";
            this.chkIgnoreNewLines.Size = new System.Drawing.Size(109, 17);
            this.chkIgnoreNewLines.TabIndex = 10;
            this.chkIgnoreNewLines.Text = "Ignore New Lines";
            this.chkIgnoreNewLines.UseVisualStyleBackColor = true;
            this.chkIgnoreNewLines.CheckedChanged += new System.EventHandler(this.checkBoxIgnoreNewLines_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.chkAllItemsHaveFixedWidth);
            this.panel1.Controls.Add(this.labelUserDefinedSuffix);
            this.panel1.Controls.Add(this.textBoxUserDefinedSuffix);
            this.panel1.Controls.Add(this.labelUserDefinedPrefix);
            this.panel1.Controls.Add(this.textBoxUserDefinedPrefix);
            this.panel1.Controls.Add(this.groupBoxEndianness);
            this.panel1.Controls.Add(this.labelPrefixWith);
            this.panel1.Controls.Add(this.chkIncludeAddressColumn);
            this.panel1.Controls.Add(this.chkIgnoreNewLines);
            this.panel1.Controls.Add(this.comboBoxGroupPrefix);
            this.panel1.Controls.Add(this.labelSuffixWith);
            this.panel1.Controls.Add(this.labelFormatByteGroupAs);
            this.panel1.Controls.Add(this.comboBoxGroupSuffix);
            this.panel1.Controls.Add(this.comboBoxFormatStyle);
            this.panel1.Controls.Add(this.comboBoxNumberOfBytesPerGroup);
            this.panel1.Controls.Add(this.labelBytesPerGroup);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(4, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(495, 187);
            this.panel1.TabIndex = 12;
            // 
            // chkAllItemsHaveFixedWidth
            // 
            this.chkAllItemsHaveFixedWidth.AutoSize = true;
            this.chkAllItemsHaveFixedWidth.Location = new System.Drawing.Point(214, 12);
            this.chkAllItemsHaveFixedWidth.Name = "chkAllItemsHaveFixedWidth";
            this.chkAllItemsHaveFixedWidth.Size = new System.Drawing.Size(153, 17);
            this.chkAllItemsHaveFixedWidth.TabIndex = 16;
            this.chkAllItemsHaveFixedWidth.Text = "All Items Have Fixed Width";
            this.chkAllItemsHaveFixedWidth.UseVisualStyleBackColor = true;
            this.chkAllItemsHaveFixedWidth.CheckedChanged += new System.EventHandler(this.checkBoxAllItemsHaveFixedWidth_CheckedChanged);
            // 
            // labelUserDefinedSuffix
            // 
            this.labelUserDefinedSuffix.AutoSize = true;
            this.labelUserDefinedSuffix.Location = new System.Drawing.Point(349, 131);
            this.labelUserDefinedSuffix.Name = "labelUserDefinedSuffix";
            this.labelUserDefinedSuffix.Size = new System.Drawing.Size(98, 13);
            this.labelUserDefinedSuffix.TabIndex = 15;
            this.labelUserDefinedSuffix.Text = "User Defined Suffix";
            // 
            // textBoxUserDefinedSuffix
            // 
            this.textBoxUserDefinedSuffix.Location = new System.Drawing.Point(352, 149);
            this.textBoxUserDefinedSuffix.Name = "textBoxUserDefinedSuffix";
            this.textBoxUserDefinedSuffix.Size = new System.Drawing.Size(130, 20);
            this.textBoxUserDefinedSuffix.TabIndex = 14;
            this.textBoxUserDefinedSuffix.TextChanged += new System.EventHandler(this.textBoxUserDefinedSuffix_TextChanged);
            // 
            // labelUserDefinedPrefix
            // 
            this.labelUserDefinedPrefix.AutoSize = true;
            this.labelUserDefinedPrefix.Location = new System.Drawing.Point(349, 44);
            this.labelUserDefinedPrefix.Name = "labelUserDefinedPrefix";
            this.labelUserDefinedPrefix.Size = new System.Drawing.Size(98, 13);
            this.labelUserDefinedPrefix.TabIndex = 13;
            this.labelUserDefinedPrefix.Text = "User Defined Prefix";
            // 
            // textBoxUserDefinedPrefix
            // 
            this.textBoxUserDefinedPrefix.Location = new System.Drawing.Point(351, 60);
            this.textBoxUserDefinedPrefix.Name = "textBoxUserDefinedPrefix";
            this.textBoxUserDefinedPrefix.Size = new System.Drawing.Size(130, 20);
            this.textBoxUserDefinedPrefix.TabIndex = 12;
            this.textBoxUserDefinedPrefix.TextChanged += new System.EventHandler(this.textBoxUserDefinedPrefix_TextChanged);
            // 
            // groupBoxEndianness
            // 
            this.groupBoxEndianness.Controls.Add(this.radioButtonBigEndian);
            this.groupBoxEndianness.Controls.Add(this.radioButtonLittleEndian);
            this.groupBoxEndianness.Location = new System.Drawing.Point(352, 80);
            this.groupBoxEndianness.Name = "groupBoxEndianness";
            this.groupBoxEndianness.Size = new System.Drawing.Size(130, 48);
            this.groupBoxEndianness.TabIndex = 11;
            this.groupBoxEndianness.TabStop = false;
            this.groupBoxEndianness.Text = "Endianness";
            // 
            // radioButtonBigEndian
            // 
            this.radioButtonBigEndian.AutoSize = true;
            this.radioButtonBigEndian.Location = new System.Drawing.Point(74, 19);
            this.radioButtonBigEndian.Name = "radioButtonBigEndian";
            this.radioButtonBigEndian.Size = new System.Drawing.Size(40, 17);
            this.radioButtonBigEndian.TabIndex = 1;
            this.radioButtonBigEndian.Text = "Big";
            this.radioButtonBigEndian.UseVisualStyleBackColor = true;
            this.radioButtonBigEndian.CheckedChanged += new System.EventHandler(this.radioButtonBigEndian_CheckedChanged);
            // 
            // radioButtonLittleEndian
            // 
            this.radioButtonLittleEndian.AutoSize = true;
            this.radioButtonLittleEndian.Checked = true;
            this.radioButtonLittleEndian.Location = new System.Drawing.Point(6, 19);
            this.radioButtonLittleEndian.Name = "radioButtonLittleEndian";
            this.radioButtonLittleEndian.Size = new System.Drawing.Size(47, 17);
            this.radioButtonLittleEndian.TabIndex = 0;
            this.radioButtonLittleEndian.TabStop = true;
            this.radioButtonLittleEndian.Text = "Little";
            this.radioButtonLittleEndian.UseVisualStyleBackColor = true;
            this.radioButtonLittleEndian.CheckedChanged += new System.EventHandler(this.radioButtonLittleEndian_CheckedChanged);
            // 
            // labelPreview
            // 
            this.labelPreview.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.labelPreview.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelPreview.Location = new System.Drawing.Point(1, 1);
            this.labelPreview.Name = "labelPreview";
            this.labelPreview.Padding = new System.Windows.Forms.Padding(28, 0, 0, 0);
            this.labelPreview.Size = new System.Drawing.Size(477, 24);
            this.labelPreview.TabIndex = 13;
            this.labelPreview.Text = "Preview (first two lines of selection)";
            this.labelPreview.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(273, 270);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 14;
            this.buttonOK.Text = "&OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.ButtonOKClick);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(410, 270);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 15;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // textBoxPreview
            // 
            this.textBoxPreview.Dock = System.Windows.Forms.DockStyle.Top;
            this.textBoxPreview.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxPreview.Location = new System.Drawing.Point(1, 25);
            this.textBoxPreview.Multiline = true;
            this.textBoxPreview.Name = "textBoxPreview";
            this.textBoxPreview.ReadOnly = true;
            this.textBoxPreview.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.textBoxPreview.Size = new System.Drawing.Size(477, 52);
            this.textBoxPreview.TabIndex = 17;
            this.textBoxPreview.Text = "1234  444 444 444 444 444 444 444 444";
            this.textBoxPreview.WordWrap = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(4, 187);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.panel2.Size = new System.Drawing.Size(495, 78);
            this.panel2.TabIndex = 18;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panel3.Controls.Add(this.textBoxPreview);
            this.panel3.Controls.Add(this.labelPreview);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(8, 0);
            this.panel3.Name = "panel3";
            this.panel3.Padding = new System.Windows.Forms.Padding(1);
            this.panel3.Size = new System.Drawing.Size(479, 78);
            this.panel3.TabIndex = 0;
            // 
            // CopySelectionToFormattingDlg
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(503, 301);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CopySelectionToFormattingDlg";
            this.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Format options";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBoxEndianness.ResumeLayout(false);
            this.groupBoxEndianness.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
