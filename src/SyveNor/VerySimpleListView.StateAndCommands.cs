using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using HexViewer;

namespace SyveNor
{
    //State, layout metrics, loading and the events the view raises
    public partial class VerySimpleListView
    {
        #region State

        private const string PHYSICAL_DRIVE_SIG = @"\\.\";
        private const string VOLUME_SIG = @"\\?\";

        /// <summary>The loaded data. Created by the loader thread on the first load.</summary>
        private VeryGenericStream mms;

        /// <summary>The cursor (StartAddress) and the selection.</summary>
        internal gridPosition SelectedRange;

        /// <summary>Formatted lines, by the address of the line's first byte.</summary>
        private Dictionary<long, SubitemTextInfo[]> m_CachedTextLines = new Dictionary<long, SubitemTextInfo[]>();

        private NumericEditBox m_dynamicEditBox;

        /// <summary>0 is the address column, 1 and 2 the data columns.</summary>
        private int ActiveColumn = 1;

        private ushort m_BytesPerLine = 16;
        private long m_VirtualListSize;
        private float? m_ClipBoundsY;
        private float m_LineHeight;
        private AddressViewMode m_AddressViewMode = AddressViewMode.Hex;

        /// <summary>Address width in bytes (two hex digits each) and in groups of three decimal digits.</summary>
        private int m_AddressLengthHex = 4;
        private int m_AddressLengthDec = 3;

        /// <summary>For each data column: characters of one value, pixel width of one value and values per line.</summary>
        private int[] m_CharacterGroupSize = new int[2];
        private float[] m_CharacterGroupWidth = new float[2];
        private int[] m_NumberOfCharacterGroupsPerLine = new int[2];

        private SizeF m_SingleCharacterSzie;
        private SizeF m_SingleCharacterSizeWithMargin;

        private BackgroundWorker m_SaveToFileWorker;
        private Dictionary<ColumnDisplayMode, Bitmap> m_HoverBitmapsCache = new Dictionary<ColumnDisplayMode, Bitmap>();

        /// <summary>Set until Load has set the view up, so early size changes do not repaint.</summary>
        private bool IgnoreEvents = true;
        private bool ShowEdtBoxIgnoreEvents;

        private string m_EmptyGridMessage;
        private Font m_EmptyGridFont;
        private Color m_EmptyGridTextColor;

        private Dictionary<ByteType, Font> ByteTypeFonts = new Dictionary<ByteType, Font>();
        private Dictionary<ByteType, Brush> ByteTypeBrushes = new Dictionary<ByteType, Brush>
        {
            { ByteType.None, new SolidBrush(Color.Black) },
            { ByteType.Modified, new SolidBrush(Color.Red) },
            { ByteType.NewSegment, new SolidBrush(Color.Blue) },
        };

        private List<ToolTippedDisplayArea> m_ToolTippedAreas = new List<ToolTippedDisplayArea>();
        private bool m_noPaintFlag;
        private BrightIdeasSoftware.TextOverlay m_textOverlay;
        private BrightIdeasSoftware.ImageOverlay m_MouseHoverOverly = new BrightIdeasSoftware.ImageOverlay();

        private GoToDialog m_GoToDialog;
        private SearchForHexViewer m_FindDlg;
        private InsertOverwriteDlg m_InsertOverwriteDlg;
        private PopupWindow m_ppw;
        private NamedAddressRanges m_NamedAddressRanges;

        private Brush m_SelectedActiveCellsBgBrush;
        private Brush m_SelectedInactiveCellsBgBrush;
        /// <summary>Outline of the selection.</summary>
        private Pen SelectedActiveCellBrush;

        private long m_DragOverAddress = -1;
        private long m_PreviousHoverAddress = -1;
        private bool m_DragoverInProgress;
        private string m_PrevText;
        private DateTime lastTimeTooltip;
        private bool m_DebugMessages;

        private Dictionary<int, string> m_PrinterCashedLines = new Dictionary<int, string>();
        private PrintMaster m_printMaster;
        private FontLibrary.FontGlyphSet fgs;

        /// <summary>Positions saved before each cursor move, newest on top.</summary>
        private Stack<ReversibleAction> m_UndoStack = new Stack<ReversibleAction>();

        private string m_FileSpec;
        private long m_FileSize = -1;
        private string m_ErrorMessage;
        private bool IsCloned;
        private bool m_Loaded;

        // The loader thread, its pause flag and the signal it gives after each load.
        private Thread loader;
        private volatile bool suspendFlag;
        private ManualResetEvent resetEvent = new ManualResetEvent(false);

        // The buffer and the text of the file search in doesFileContainsBinaryPattern.
        private byte[] m_TmpArr;
        private string SearchForText = "";

        private byte[] TmpArr
        {
            get { return m_TmpArr ?? (m_TmpArr = new byte[1024 * 1024]); }
        }

        /// <summary>
        /// The access the stream is opened with: writable, with edits kept in memory, unless the
        /// host made the view read-only.
        /// </summary>
        private PInvoke.EFileAccess ad
        {
            get
            {
                return Editable && !LimitedEditing
                    ? PInvoke.EFileAccess.GENERIC_READ | PInvoke.EFileAccess.GENERIC_WRITE
                    : PInvoke.EFileAccess.GENERIC_READ;
            }
        }

        #endregion State

        #region Properties

        /// <summary>
        /// The file shown. Setting it loads the file on the loader thread: the first time the
        /// thread is started, later it is woken from its sleep.
        /// </summary>
        public string FileSpec
        {
            get { return m_FileSpec; }
            set
            {
                m_FileSpec = value;
                FileSize = -1;
                if (m_Loaded)
                {
                    StartLoading();
                }
            }
        }

        /// <summary>Size of the file, -1 while it is not known.</summary>
        public long FileSize
        {
            get { return m_FileSize; }
            private set { m_FileSize = value; }
        }

        /// <summary>The loaded stream, null before the first load.</summary>
        public VeryGenericStream Stream
        {
            get { return mms; }
        }

        public bool CanBeClosed { get; set; } = true;

        /// <summary>The host allows editing.</summary>
        public bool Editable { get; set; } = true;

        /// <summary>The host restricts the view to viewing (no editing, no file commands).</summary>
        public bool LimitedEditing { get; set; }

        public EditControlTextCasing UseUpperCaseForHex { get; set; } = EditControlTextCasing.UpperCase;

        public ushort BytesPerLine
        {
            get { return m_BytesPerLine; }
            set
            {
                if (value == m_BytesPerLine)
                {
                    return;
                }
                // The line that holds the top address stays on top.
                long topAddress = TopLineIndex * m_BytesPerLine;
                m_BytesPerLine = value;
                SelectedRange.BytesPerLine = value;
                if (mms != null)
                {
                    SetListViewDimensions(mms.Size, value);
                }
                else
                {
                    SetupCharacterGroupWidth();
                }
                TopLineIndex = topAddress / value;
                OnBytesPerLineChanged(value);
                RedrawItems();
            }
        }

        public AddressViewMode AddressViewMode
        {
            get { return m_AddressViewMode; }
            set
            {
                m_AddressViewMode = value;
                m_CachedTextLines.Clear();
                SetMinimumColumnSizes();
                userDrawnObjectListView1.AllColumns[0].Width = userDrawnObjectListView1.AllColumns[0].MinimumWidth;
                RedrawItems();
                OnAddressColumnViewModeChanged(value);
            }
        }

        /// <summary>Number of lines of data: the size divided by the bytes per line, rounded up.</summary>
        public long VirtualListSize
        {
            get { return m_VirtualListSize; }
        }

        /// <summary>Pixel height of one line.</summary>
        private float LineHeight
        {
            get { return m_LineHeight; }
        }

        /// <summary>The y of the first line: the bottom of the column headers.</summary>
        private float ClipBoundsY
        {
            get
            {
                if (m_ClipBoundsY == null)
                {
                    m_ClipBoundsY = VSLV.NativeMethods.GetHeaderRectangle(userDrawnObjectListView1, 0).Bottom;
                }
                return m_ClipBoundsY.Value;
            }
        }

        /// <summary>Number of whole lines that fit below the headers.</summary>
        private int VisibleLines
        {
            get
            {
                if (m_LineHeight <= 0)
                {
                    return 0;
                }
                return Math.Max(0, (int)((userDrawnObjectListView1.ClientSize.Height - ClipBoundsY) / m_LineHeight));
            }
        }

        public Color SelectedActiveCellsBgColor
        {
            get { return m_SelectedActiveCellsBgColor; }
            set
            {
                m_SelectedActiveCellsBgColor = value;
                m_SelectedActiveCellsBgBrush = new SolidBrush(Color.FromArgb(128, value));
                SelectedActiveCellBrush = new Pen(value, 1);
            }
        }
        private Color m_SelectedActiveCellsBgColor;

        public Color SelectedInctiveCellsBgColor
        {
            get { return m_SelectedInctiveCellsBgColor; }
            set
            {
                m_SelectedInctiveCellsBgColor = value;
                m_SelectedInactiveCellsBgBrush = new SolidBrush(Color.FromArgb(128, value));
            }
        }
        private Color m_SelectedInctiveCellsBgColor;

        public Color SelectedActiveFirstCellColor { get; set; }
        public Color SelectedActiveLastCellColor { get; set; }
        public Color SelectedInactiveFirstCellColor { get; set; }
        public Color SelectedInactiveLastCellColor { get; set; }

        #endregion Properties

        #region Loading

        protected override void OnLoad(EventArgs e)
        {
            // Load suspends the loader; a file named before it is loaded from here on.
            base.OnLoad(e);
            m_Loaded = true;
            if (m_FileSpec != null)
            {
                StartLoading();
            }
        }

        /// <summary>
        /// Empties the view and has the loader thread load m_FileSpec: a new thread loads at once,
        /// a sleeping one is woken by Interrupt.
        /// </summary>
        private void StartLoading()
        {
            setVirtualListSize(0);
            if (loader == null)
            {
                suspendFlag = false;
                loader = new Thread(prepareData);
                loader.IsBackground = true;
                loader.Start();
            }
            else
            {
                loader.Interrupt();
            }
        }

        /// <summary>
        /// Sets the rows, the address width and the selection limits for a stream of the given
        /// size. Called from the loader thread, so it runs on the UI thread.
        /// </summary>
        private void SetListViewDimensions(long Size, ushort BytesPerLine)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new SetListViewDimensionsDelegate(SetListViewDimensions), Size, BytesPerLine);
                return;
            }
            long lastAddress = Math.Max(0, Size - 1);
            m_AddressLengthHex = 4;
            while (m_AddressLengthHex < 8 && (lastAddress >> (8 * m_AddressLengthHex)) != 0)
            {
                m_AddressLengthHex++;
            }
            m_AddressLengthDec = Math.Max(3, (lastAddress.ToString().Length + 2) / 3);
            SelectedRange.MaxValue = Size - 1;
            SelectedRange.BytesPerLine = BytesPerLine;
            SetupCharacterGroupWidth();
            userDrawnObjectListView1.AllColumns[0].Width = userDrawnObjectListView1.AllColumns[0].MinimumWidth;
            setVirtualListSize((Size + BytesPerLine - 1) / BytesPerLine);
        }

        private void setVirtualListSize(long Size)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new setVirtualListSizeDelegate(setVirtualListSize), Size);
                return;
            }
            m_VirtualListSize = Size;
            m_CachedTextLines.Clear();
            scrollBarEnhanced1.Maximum = Size;
            if (scrollBarEnhanced1.Value > Size)
            {
                scrollBarEnhanced1.Value = 0;
            }
            ApplyEmptyGridMessage();
            RedrawItems();
        }

        #endregion Loading

        #region Layout

        /// <summary>
        /// Measures the font: the line height, the width of one character, and the fonts each
        /// byte type is drawn with.
        /// </summary>
        private void RecalculateLineHeight()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new RecalculateLineHeighDelegate(RecalculateLineHeight));
                return;
            }
            using (var bmp = new Bitmap(1, 1))
            using (var g = Graphics.FromImage(bmp))
            {
                var one = g.MeasureString("0", Font);
                var many = g.MeasureString(new string('0', 101), Font);
                float width = (many.Width - one.Width) / 100;
                m_SingleCharacterSzie = new SizeF(width, Font.GetHeight(g));
                m_SingleCharacterSizeWithMargin = one;
                m_LineHeight = (float)Math.Ceiling(Font.GetHeight(g)) + 1;
            }
            foreach (var font in ByteTypeFonts.Values)
            {
                font.Dispose();
            }
            ByteTypeFonts[ByteType.None] = new Font(Font, FontStyle.Regular);
            ByteTypeFonts[ByteType.Modified] = new Font(Font, FontStyle.Bold);
            ByteTypeFonts[ByteType.NewSegment] = new Font(Font, FontStyle.Bold);
            m_CachedTextLines.Clear();
            SetupCharacterGroupWidth();
        }

        /// <summary>
        /// Takes each data column's value size and characters from its view mode, and sizes the
        /// columns to fit a line. Text modes draw their characters without a gap.
        /// </summary>
        private void SetupCharacterGroupWidth()
        {
            for (int i = 0; i < 2; i++)
            {
                var mode = ContextMenuStripColumnViewMode.Instance(i, Settings.Instance.FirstColumnViewMode, Settings.Instance.SecondColumnViewMode).Value;
                bool text = mode.Mode == HexViewerDataDispalyMode.Text_Ascii || mode.Mode == HexViewerDataDispalyMode.Text_Unicode;
                m_CharacterGroupSize[i] = mode.SizeInChars;
                m_CharacterGroupWidth[i] = m_SingleCharacterSzie.Width * (mode.SizeInChars + (text ? 0 : 1));
                m_NumberOfCharacterGroupsPerLine[i] = GetNumberOfGroupsPerLine(i);
            }
            m_CachedTextLines.Clear();
            SetMinimumColumnSizes();
            for (int i = 1; i < 3; i++)
            {
                userDrawnObjectListView1.AllColumns[i].Width = userDrawnObjectListView1.AllColumns[i].MinimumWidth;
            }
        }

        private int GetNumberOfGroupsPerLine(int column)
        {
            int size = ContextMenuStripColumnViewMode.Instance(column, Settings.Instance.FirstColumnViewMode, Settings.Instance.SecondColumnViewMode).Value.SizeInBytes;
            return (BytesPerLine + size - 1) / size;
        }

        /// <summary>
        /// The smallest widths that show a whole line: the address digits, and each data
        /// column's values, with half a character of margin on each side.
        /// </summary>
        private void SetMinimumColumnSizes()
        {
            float ch = m_SingleCharacterSzie.Width;
            float address = AddressViewMode == AddressViewMode.Hex
                ? m_AddressLengthHex * ch * 2.25f
                : m_AddressLengthDec * ch * 3.25f;
            var addressColumn = userDrawnObjectListView1.AllColumns[0];
            addressColumn.MinimumWidth = (int)Math.Ceiling(address + ch * 2);
            addressColumn.Width = Math.Max(addressColumn.Width, addressColumn.MinimumWidth);
            for (int i = 0; i < 2; i++)
            {
                userDrawnObjectListView1.AllColumns[i + 1].MinimumWidth =
                    (int)Math.Ceiling(m_NumberOfCharacterGroupsPerLine[i] * m_CharacterGroupWidth[i] + ch * 2);
            }
        }

        /// <summary>Shows the second data column only when the settings ask for two.</summary>
        private void ApplyDataColumnsCount()
        {
            bool second = Settings.Instance.DataColumns >= 2;
            if (userDrawnObjectListView1.GetColumnVisiblity(2) != second)
            {
                if (second)
                    userDrawnObjectListView1.UnHideColumn(2);
                else
                    userDrawnObjectListView1.HideColumn(2);
            }
        }

        private void ApplyLanguage()
        {
            foreach (ToolStripItem item in contextMenuStrip1.Items)
            {
                item.Text = Common_Globalization.CommonGlobalization.Instance.Translate(item.Text);
            }
        }

        /// <summary>Scrolls the least needed to bring the row into view.</summary>
        private void EnsureVisible(long row)
        {
            long top = TopLineIndex;
            int lines = Math.Max(1, VisibleLines);
            if (row < top)
            {
                TopLineIndex = row;
            }
            else if (row >= top + lines)
            {
                TopLineIndex = row - lines + 1;
            }
            RedrawItems();
        }

        private void toolStripComboBoxBytesPErLineValue_SelectedIndexChanged(object sender, EventArgs e)
        {
            BytesPerLine = ushort.Parse(((ToolStripItem)sender).Text);
        }

        /// <summary>Three lines a notch, down for a negative delta, kept within the data.</summary>
        private void userDrawnObjectListView1_MouseWheelChanged(object sender, GenericEventArg<MouseEventArgs> e)
        {
            long lines = -(long)e.Value.Delta * 3 / 120;
            long last = Math.Max(0, VirtualListSize - VisibleLines);
            TopLineIndex = Math.Max(0, Math.Min(TopLineIndex + lines, last));
        }

        /// <summary>A page of the scroll bar is the lines that fit.</summary>
        private void userDrawnObjectListView1_SizeChanged(object sender, EventArgs e)
        {
            scrollBarEnhanced1.LargeChange = Math.Max(1, VisibleLines);
        }

        #endregion Layout

        #region Cursor, mouse and edit box

        /// <summary>Saves the cursor and selection for Undo.</summary>
        private void SaveGridPositionForUndo()
        {
            var position = new gridPosition();
            position.setAddressRange(SelectedRange.StartAddress, SelectedRange.EndAddress,
                mms == null ? 0 : mms.Size - 1, BytesPerLine);
            position.MovingEnd = SelectedRange.MovingEnd;
            m_UndoStack.Push(new ReversibleAction { Type = ReversibleActionType.ScreenSelection, previousPosition = position });
        }

        /// <summary>
        /// A left click puts the cursor on the value under the mouse and makes its column active;
        /// with Shift it moves the selection's moving end there instead.
        /// </summary>
        private void pxHexViewer_MouseDown(object sender, MouseEventArgs e)
        {
            userDrawnObjectListView1.Focus();
            if (e.Button != MouseButtons.Left || mms == null)
            {
                return;
            }
            int col;
            long row;
            Rectangle cell;
            int hScroll = VSLV.NativeMethods.GetScrollPosition(userDrawnObjectListView1, true);
            long address = XY2Address(e.X, e.Y, hScroll, out col, out row, out cell);
            if (address < 0)
            {
                return;
            }
            if (col > 0)
            {
                ActiveColumn = col;
            }
            SaveGridPositionForUndo();
            if (Control.ModifierKeys == Keys.Shift && SelectedRange.StartAddress >= 0)
            {
                SelectedRange.MovingAddress = address;
            }
            else
            {
                SelectedRange.StartAddress = address;
            }
        }

        /// <summary>
        /// The address of the value under x (unscrolled) in the row: the value's first byte.
        /// </summary>
        private long getClickedAddress(long row, int col, int x)
        {
            int headerX = VSLV.NativeMethods.GetHeaderPositon(userDrawnObjectListView1, col).X;
            int size = ContextMenuStripColumnViewMode.Instance(col - 1, Settings.Instance.FirstColumnViewMode, Settings.Instance.SecondColumnViewMode).Value.SizeInBytes;
            float offset = x - headerX - m_SingleCharacterSzie.Width / 2;
            int group = m_CharacterGroupWidth[col - 1] > 0 ? (int)(offset / m_CharacterGroupWidth[col - 1]) : 0;
            group = Math.Max(0, Math.Min(group, m_NumberOfCharacterGroupsPerLine[col - 1] - 1));
            return row * BytesPerLine + group * size;
        }

        /// <summary>
        /// Places an open edit box over the value at the address in the column and loads the
        /// value. A box that is hidden, or a value that is off screen, is left alone.
        /// </summary>
        private void ShowEditBox(long address, int column)
        {
            if (m_dynamicEditBox == null || !m_dynamicEditBox.Visible || ShowEdtBoxIgnoreEvents || address < 0 || column < 1 || mms == null)
            {
                return;
            }
            Point? location = AdressToXY(address, column - 1);
            if (location == null || location.Value.Y - ClipBoundsY >= VisibleLines * LineHeight)
            {
                return;
            }
            m_dynamicEditBox.Location = location.Value;
            var buffer = new byte[ContextMenuStripColumnViewMode.Instance(column - 1, Settings.Instance.FirstColumnViewMode, Settings.Instance.SecondColumnViewMode).Value.SizeInBytes];
            mms.Read(ref buffer, address);
            m_dynamicEditBox.Bytes = buffer;
        }

        #endregion Cursor, mouse and edit box

        #region Find dialog

        private void m_FindDlg_ShowLocationRequested(ShowLocationEventArgs e)
        {
            ShowAddress(e.Address);
        }

        /// <summary>Puts the cursor on the address, saving the old one for Undo, and scrolls to it.</summary>
        private void ShowAddress(long address)
        {
            SaveGridPositionForUndo();
            SelectedRange.StartAddress = address;
            EnsureVisible(SelectedRange.StartRow);
        }

        private void m_FindDlg_CaseSensistiveChangedRequested(Syvenor.HexOrTextInputBox.CaseSensitiveChangedEventArgs e)
        {
            OnCaseSensitiveChanged(e);
        }

        private void m_FindDlg_EncodingChangedRequested(Syvenor.HexOrTextInputBox.EncodingChangedEventArgs e)
        {
            OnEncodingChanged(e);
        }

        #endregion Find dialog

        #region Events

        [Category("Action"), Description("Fires when a file was loaded, or failed to load.")]
        public event FileLoadedHandler FileLoaded;
        private void OnFileLoadedChanged(string fileName, TimeSpan duration, FileInfo fi, Exception ex)
        {
            FileLoaded?.Invoke(new FileLoadingCompleteEventArgs(fileName, duration, fi, mms, ex));
        }

        [Category("Action"), Description("Fires when the size of the selection changes.")]
        public event SelectionChangedRequestHandler SelectionChanged;
        private void OnSelectionChanged(FileSizeChangedEventArgs e)
        {
            SelectionChanged?.Invoke(e);
        }

        [Category("Action"), Description("Fires when the Find dialog's case sensitivity changes.")]
        public event CaseSensitiveChangedRequestHandler CaseSensitiveChanged;
        private void OnCaseSensitiveChanged(Syvenor.HexOrTextInputBox.CaseSensitiveChangedEventArgs e)
        {
            CaseSensitiveChanged?.Invoke(e);
        }

        [Category("Action"), Description("Fires when the view has put data on the clipboard.")]
        public event ClipboardContentChangedRequestHandler ClipboardContentChanged;
        private void OnClipboardContentChanged(gridPosition position)
        {
            ClipboardContentChanged?.Invoke(new ClipboardSelectionChangedEventArgs(position, mms));
        }

        [Category("Action"), Description("Fires when the Find dialog's text encoding changes.")]
        public event EncodingChangedRequestHandler EncodingChanged;
        private void OnEncodingChanged(Syvenor.HexOrTextInputBox.EncodingChangedEventArgs e)
        {
            EncodingChanged?.Invoke(e);
        }

        [Category("Action"), Description("Fires when a file is dropped on the view.")]
        public event FileDropRequestHandler FileDropped;

        [Category("Action"), Description("Fires when a bookmark was added.")]
        public event BookmarkAddedHandler BookmarkAdded;
        private void OnBookmarkAdded(string streamName, BookmarkItem bookmark)
        {
            BookmarkAdded?.Invoke(new BookmarkEventArgs(streamName, bookmark));
        }

        [Category("Action"), Description("Fires when a data column's view mode changes.")]
        public event DataColumnViewModeChangedHandler DataColumnViewModeChanged;
        private void OnDataColumnViewModeChanged(ColumnDisplayMode mode, int column)
        {
            DataColumnViewModeChanged?.Invoke(new DataColumnViewModeChangedEventArgs(mode, column));
        }

        [Category("Action"), Description("Fires when the number of bytes per line changes.")]
        public event BytesPerLineChangedHandler BytesPerLineChanged;
        private void OnBytesPerLineChanged(ushort bytesPerLine)
        {
            BytesPerLineChanged?.Invoke(new BytesPerLineChangedEventArgs(bytesPerLine));
        }

        [Category("Action"), Description("Fires with the bytes at the cursor.")]
        public event EditedItemChangedHandler EditedItemChanged;
        private void OnEditedItemChanged(long address, byte[] data, int count)
        {
            EditedItemChanged?.Invoke(new EditedItemChangedEventArgs(address, data, count));
        }

        [Category("Action"), Description("Fires with the address under the mouse, -1 when there is none.")]
        public event EditedItemChangedHandler HotItemChanged;
        private void OnHotItemChanged(long address, byte[] data, int count)
        {
            HotItemChanged?.Invoke(new EditedItemChangedEventArgs(address, data, count));
        }

        [Category("Action"), Description("Fires when the size of the data changes.")]
        public event FileSizeChangedChangedHandler FileSizeChanged;
        private void OnFileSizeChanged(long size)
        {
            FileSizeChanged?.Invoke(new FileSizeChangedEventArgs(size));
        }

        [Category("Action"), Description("Fires when the user picked a new font.")]
        public new event FontChangedHandler FontChanged;
        private void OnFontChanged(Font font)
        {
            FontChanged?.Invoke(new FontChangedEventArgs(font));
        }

        [Category("Action"), Description("Fires when a structure is dropped on an address.")]
        public event BindRequestHandler BindRequested;
        private void OnBindRequested(long address)
        {
            BindRequested?.Invoke(new BindRequestEventArgs(address, mms));
        }

        [Category("Action"), Description("Fires when the address column changes between hex and decimal.")]
        public event AddressColumnViewModeChangedHandler AddressColumnViewModeChanged;
        private void OnAddressColumnViewModeChanged(AddressViewMode mode)
        {
            AddressColumnViewModeChanged?.Invoke(new AddressColumnViewModeChangedEventArgs(mode));
        }

        [Category("Action"), Description("Fires when the grid was clicked.")]
        public event OnGridMouseClickRequestHandler GridMouseClick;
        private void OnGridMouseClickRequest(gridPosition position)
        {
            GridMouseClick?.Invoke(new GridClickEventArgs(position));
        }

        #endregion Events
    }
}

namespace SyveNor
{
    //Commands of the context menu and keys: editing, formatted text, Find and Go To
    public partial class VerySimpleListView
    {
        #region Editing

        /// <summary>The clipboard format under which Copy and Cut put the selected bytes.</summary>
        private const string ClipboardBytesFormat = "SyveNor.Bytes";

        /// <summary>Bytes selected: from the cursor to the selection's end, or the one at the cursor.</summary>
        private long SelectionLength
        {
            get { return SelectedRange.EndAddress == -1 ? 1 : SelectedRange.EndAddress - SelectedRange.StartAddress + 1; }
        }

        private byte[] ReadSelection()
        {
            var data = new byte[Math.Max(0, Math.Min(SelectionLength, mms.Size - SelectedRange.StartAddress))];
            mms.Read(data, SelectedRange.StartAddress, data.Length);
            return data;
        }

        /// <summary>Removes the selected bytes after copying them to the clipboard.</summary>
        public void Cut()
        {
            if (mms == null || !mms.CanWrite || SelectedRange.StartAddress < 0)
            {
                return;
            }
            Copy();
            Settings.Instance.Dirty = true;
            mms.DeleteValue(SelectedRange.StartAddress, SelectionLength, "Cut");
            SelectedRange.StartAddress = Math.Min(SelectedRange.StartAddress, Math.Max(0, mms.Size - 1));
        }

        /// <summary>Puts the selected bytes on the clipboard.</summary>
        public void Copy()
        {
            if (mms == null || SelectedRange.StartAddress < 0)
            {
                return;
            }
            var data = new DataObject();
            data.SetData(ClipboardBytesFormat, new MemoryStream(ReadSelection()));
            Clipboard.SetDataObject(data, true);
            var position = new gridPosition();
            position.setAddressRange(SelectedRange.StartAddress, SelectedRange.EndAddress, mms.Size - 1, BytesPerLine);
            OnClipboardContentChanged(position);
        }

        /// <summary>Inserts the bytes on the clipboard at the cursor.</summary>
        public void Paste()
        {
            var clip = Clipboard.GetData(ClipboardBytesFormat) as MemoryStream;
            if (mms == null || !mms.CanWrite || SelectedRange.StartAddress < 0 || clip == null)
            {
                return;
            }
            Settings.Instance.Dirty = true;
            mms.InsertValue(SelectedRange.StartAddress, clip.ToArray(), 1, "Paste");
        }

        /// <summary>Undoes the last edit through the stream's history.</summary>
        public void Undo()
        {
            if (mms != null)
            {
                UndoRedo(new UndoRedoRequestEventArgs(true));
            }
        }

        /// <summary>Opens the Insert/Overwrite dialog at the cursor, with the data's size.</summary>
        public void InsertOverwrite()
        {
            if (mms == null)
            {
                return;
            }
            using (m_InsertOverwriteDlg = new InsertOverwriteDlg(SelectedRange.StartAddress, mms.Size))
            {
                m_InsertOverwriteDlg.InsertOverwriteRequested += m_InsertOverwriteDlg_InsertOverwriteRequested;
                m_InsertOverwriteDlg.ShowDialog(this);
            }
        }

        /// <summary>
        /// Writes the pattern, RepeatCount times, at the address: inserted, or combined with the
        /// bytes there by the operation of the settings (the part past the end is dropped).
        /// </summary>
        private void m_InsertOverwriteDlg_InsertOverwriteRequested(InsertOverwriteRequestEventArgs e)
        {
            var pattern = e.PatternToEnter;
            if (mms == null || !mms.CanWrite || pattern == null || pattern.Length == 0)
            {
                return;
            }
            Settings.Instance.Dirty = true;
            if (e.InsertEditMode)
            {
                mms.InsertValue(e.StartAddress, pattern, e.RepeatCount, "Insert");
                return;
            }
            var data = new byte[Math.Max(0, Math.Min((long)pattern.Length * e.RepeatCount, mms.Size - e.StartAddress))];
            mms.Read(data, e.StartAddress, data.Length);
            for (int i = 0; i < data.Length; i++)
            {
                byte b = pattern[i % pattern.Length];
                switch (Settings.Instance.InsertOvewriteMode)
                {
                    case OverWriteModes.OR: data[i] |= b; break;
                    case OverWriteModes.AND: data[i] &= b; break;
                    case OverWriteModes.XOR: data[i] ^= b; break;
                    default: data[i] = b; break;
                }
            }
            mms.ReplaceValue(e.StartAddress, data, "Overwrite");
        }

        /// <summary>Asks for a file and writes the selected bytes to it.</summary>
        public void SaveSelectionToFileAsBinary()
        {
            if (mms == null || SelectedRange.StartAddress < 0 || saveFileDialog1.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            try
            {
                File.WriteAllBytes(saveFileDialog1.FileName, ReadSelection());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Common_Globalization.CommonGlobalization.Instance.Translate("Cannot save selection"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        #endregion Editing


        #region Formatted text

        /// <summary>
        /// Asks for the file, then writes the selection, formatted by the dialog, on the save
        /// worker.
        /// </summary>
        public void SaveSelectionToFileAsText(CopySelectionToFormattingDlg dlg)
        {
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                m_SaveToFileWorker.RunWorkerAsync(new object[] { saveFileDialog1.FileName, dlg });
            }
        }

        /// <summary>The worker sends the cursor to show while it writes.</summary>
        private void m_SaveToFileWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState is Cursor)
            {
                this.Cursor = (Cursor)e.UserState;
            }
        }

        private void m_SaveToFileWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.Cursor = Cursors.Default;
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, Common_Globalization.CommonGlobalization.Instance.Translate("Cannot Complete"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (!e.Cancelled)
            {
                MessageBox.Show((string)e.Result, Common_Globalization.CommonGlobalization.Instance.Translate("Save Selection"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        #endregion Formatted text


        #region Find and Go To

        /// <summary>
        /// Shows the Find dialog, modeless, over the loaded stream. A new dialog starts its search
        /// at the cursor (at the start of the file when nothing is selected); an open one is
        /// brought to the front and keeps its place.
        /// </summary>
        public void ShowFindDialog()
        {
            if (mms == null)
            {
                return;
            }
            if (m_FindDlg == null || m_FindDlg.IsDisposed)
            {
                m_FindDlg = new SearchForHexViewer();
                m_FindDlg.SetCurrentPosition(SelectedRange.StartAddress);
            }
            m_FindDlg.Stream = mms;
            m_FindDlg.FileSize = mms.Size;
            m_FindDlg.FileName = m_FileSpec;
            AssingFindDialogEvents();
            if (!m_FindDlg.Visible)
            {
                m_FindDlg.Show(FindForm());
            }
            m_FindDlg.Activate();
            m_FindDlg.FocusInputBox();
        }

        private void m_FindDlg_GoToDialogRequested(EventArgs e)
        {
            toolStripMenuItemGoTo_Click(this, e);
        }

        /// <summary>
        /// Shows the Go To dialog, modeless, for the loaded stream's size and the cursor. The
        /// view keeps its dimensions current as it paints.
        /// </summary>
        private void toolStripMenuItemGoTo_Click(object sender, EventArgs e)
        {
            if (mms == null)
            {
                return;
            }
            if (m_GoToDialog == null || m_GoToDialog.IsDisposed)
            {
                m_GoToDialog = new GoToDialog();
                m_GoToDialog.GoToRequested += m_GoToDialog_GoToRequested;
                m_GoToDialog.FindDialogRequested += m_GoToDialog_FindDialogRequested;
            }
            m_GoToDialog.setGridDimensions(mms.Size, SelectedRange.MovingAddress);
            if (!m_GoToDialog.Visible)
            {
                m_GoToDialog.Show(FindForm());
            }
            m_GoToDialog.Activate();
        }

        private void m_GoToDialog_GoToRequested(GoToEventArgs e)
        {
            ShowAddress(e.Address);
        }

        private void m_GoToDialog_FindDialogRequested(EventArgs e)
        {
            ShowFindDialog();
        }

        #endregion Find and Go To
    }
}
