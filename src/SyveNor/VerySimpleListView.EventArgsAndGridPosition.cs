/*
 * Declares the shared types for a data viewer control: delegate signatures for its events and
 * cross-thread calls, EventArgs classes that carry values such as load results, column modes,
 * bytes per line, edits and bind requests, and enums and structs for formatting and copy/paste
 * options. The central type is gridPosition, which holds a selection as a start and end address
 * with rows derived from them. It tracks which end is moving, clamps and reorders the ends when
 * moved, and raises MovingPositionChanged and OnSelectionChanged after changes. Addresses and rows
 * use -1 for unset, and each row is the address divided by bytes per line, so a nonzero
 * bytes-per-line value must be set before a non-negative address is assigned.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using STR = System.String;
using IO = System.IO;

namespace SyveNor
{
    public partial class VerySimpleListView : UserControl, IDisposable
    {
        #region Variables
        /// <summary>
        /// Static, so one lock object is shared by every instance of the control.
        /// </summary>
        static readonly object lockobj = new object();

        /// <summary>
        /// Win32 window message identifiers for non-client paint, background erase and paint; they
        /// are static but not readonly, so any code in the class can reassign them.
        /// </summary>
        static int WM_NCPAINT = 0x85;  //133. I Hate Hex.
        static int WM_ERASEBKGND = 0x0014; //20
        static int WM_PAINT = 0x000F;
        #endregion Variables

        #region asynchronous calls to controls

        /// <summary>
        /// Signatures for the calls grouped as asynchronous; a delegate of this kind is what
        /// Control.Invoke and BeginInvoke take to run a method on the control's own thread.
        /// </summary>
        private delegate void setGuiMenusFromPrepareDataDelegate(bool value, STR errorMessage);

        private delegate void SetListViewDimensionsDelegate(long Size, ushort BytesPerLine);

        private delegate void SetViewModeThreadSafeDelegate();


        private delegate void setVirtualListSizeDelegate(long Size);

        private delegate void RecalculateLineHeighDelegate();

        #endregion asynchronous calls to controls

        #region public event handlers
        /// <summary>
        /// Public handler signatures for the control's events; each takes a single event-args
        /// object and returns nothing.
        /// </summary>
        public delegate void FileLoadedHandler(FileLoadingCompleteEventArgs e);

        public delegate void SelectionChangedRequestHandler(FileSizeChangedEventArgs e);

        public delegate void CaseSensistiveChangedRequestHandler(Syvenor.HexOrTextInputBox.CaseSensitiveChangedEventArgs e);

        public delegate void CaseSensitiveChangedRequestHandler(Syvenor.HexOrTextInputBox.CaseSensitiveChangedEventArgs e);

        public delegate void ClipboardContentChangedRequestHandler(ClipboardSelectionChangedEventArgs e);

        public delegate void HistoryChangedRequestHandler(HistoryChangedEventArgs e);

        public delegate void EncodingChangedRequestHandler(Syvenor.HexOrTextInputBox.EncodingChangedEventArgs e);

        public delegate void FileDropRequestHandler(DragEventArgs e);

        public delegate void BookmarkAddedHandler(BookmarkEventArgs e);

        public delegate void DataColumnViewModeChangedHandler(DataColumnViewModeChangedEventArgs e);

        public delegate void BytesPerLineChangedHandler(BytesPerLineChangedEventArgs e);

        public delegate void EditedItemChangedHandler(EditedItemChangedEventArgs e);

        public delegate void FileSizeChangedChangedHandler(FileSizeChangedEventArgs e);

        public delegate void FontChangedHandler(FontChangedEventArgs e);

        public delegate void BindRequestHandler(BindRequestEventArgs e);

        public delegate void AddressColumnViewModeChangedHandler(AddressColumnViewModeChangedEventArgs e);

        public delegate void OnGridMouseClickRequestHandler(GridClickEventArgs e);
        #endregion
    }

    /// <summary>
    /// Value type pairing an address range with its tooltip text; assigning it copies all three
    /// fields.
    /// </summary>
    public struct ToolTippedDisplayArea
    {
        public long StartAddress;
        public long EndAddress;
        public string Text;
    }


    /// <summary>
    /// This defines the binary values are converted to displayed string.
    /// do not mistake it for the group items and FormattingStructure.
    /// </summary>
    public enum FormatStyle
    {
        Binary,
        Hexadecimal,
        UnsignedDecimal,
        SignedDecimal,
        Octal,
        TextAscii,
        TextUnicode
    }


    /// <summary>
    /// Immutable: the view mode is fixed at construction and has no setter.
    /// </summary>
    public class AddressColumnViewModeChangedEventArgs : EventArgs
    {
        private AddressViewMode m_ViewMode;

        public AddressColumnViewModeChangedEventArgs(AddressViewMode AddressViewMode) {
            m_ViewMode = AddressViewMode;
        }

        public AddressViewMode AddressViewMode {
            get { return m_ViewMode; }
        }
    }


    /// <summary>
    /// Stores a reference to the gridPosition rather than a copy, so a handler sees, and can
    /// change, the same object the sender holds.
    /// </summary>
    public class GridClickEventArgs : EventArgs
    {
        private gridPosition m_hti;

        public GridClickEventArgs(gridPosition h) {
            m_hti = h;
        }

        public gridPosition hitTestInfo {
            get { return m_hti; }
        }
    }

    /// <summary>
    /// Both properties have setters, so a handler can replace the stream name or bookmark on the
    /// instance the raiser still holds.
    /// </summary>
    public class BookmarkEventArgs : EventArgs
    {
        private STR m_StreamName;
        private BookmarkItem m_Bookmark;

        public BookmarkEventArgs(STR StreamName, BookmarkItem Bookmark) {
            m_Bookmark = Bookmark;
            m_StreamName = StreamName;
        }

        public STR StreamName
        {
            get { return m_StreamName; }
            set { m_StreamName = value; }
        }

        public BookmarkItem Bookmark
        {
            get { return m_Bookmark; }
            set { m_Bookmark = value; }
        }

    }

    public class FontChangedEventArgs : EventArgs
    {
        private Font m_Font;

        public FontChangedEventArgs(Font Font) {
            m_Font = Font;
        }
        public Font Font {
            get { return m_Font; }
        }
    }

    /// <summary>
    /// Reports the outcome of a file load; file name and exception are read-only, while stream,
    /// file info and duration can be replaced after construction.
    /// </summary>
    public class FileLoadingCompleteEventArgs : EventArgs
    {
        private STR m_FileName;
        private Exception m_RaisedException;
        private TimeSpan m_Duration;
        private VeryGenericStream m_Stream;
        private IO.FileInfo m_FileInfo;
        public VeryGenericStream Stream {
            get { return m_Stream; }
            set { m_Stream = value; }
        }

        /// <summary>
        /// The argument named memoryMappedStream is what the Stream property returns.
        /// </summary>
        public FileLoadingCompleteEventArgs(STR FileName, TimeSpan Duration, IO.FileInfo fi, VeryGenericStream memoryMappedStream, Exception RaisedException) {
            m_FileName = FileName;
            m_RaisedException = RaisedException;
            m_FileInfo = fi;
            m_Duration = Duration;

            m_Stream = memoryMappedStream;
        }

        public STR FileName {
            get { return m_FileName; }
        }

        public Exception RaisedException {
            get { return m_RaisedException; }
        }

        public IO.FileInfo FileInfo
        {
            get { return m_FileInfo; }
            set { m_FileInfo = value; }
        }

        public TimeSpan Duration
        {
            get { return m_Duration; }
            set { m_Duration = value; }
        }
    }

    /// <summary>
    /// The column index travels with the mode so a handler knows which data column changed.
    /// </summary>
    public class DataColumnViewModeChangedEventArgs : EventArgs
    {
        private ColumnDisplayMode m_ViewMode;
        private int m_ColumnNumber;

        public DataColumnViewModeChangedEventArgs(ColumnDisplayMode DataViewMode, int Column) {
            m_ViewMode = DataViewMode;
            m_ColumnNumber = Column;
        }

        public ColumnDisplayMode DataViewMode {
            get { return m_ViewMode; }
        }

        public int Column {
            get { return m_ColumnNumber; }
        }
    }

    public class BytesPerLineChangedEventArgs : EventArgs
    {
        private ushort m_BytesPerLine;

        /// <summary>
        /// Being a ushort, the value lies in 0 to 65535.
        /// </summary>
        public BytesPerLineChangedEventArgs(ushort BytesPerLine) {
            m_BytesPerLine = BytesPerLine;
        }

        public ushort BytesPerLine {
            get { return m_BytesPerLine; }
        }
    }

    public class SelectedStreamChangedEventArgs : EventArgs
    {

        private STR m_StreamName;
        private long m_StreamSize;
        private VeryGenericStream m_Stream;

        /// <summary>
        /// Size is stored as given and is not read from the stream.
        /// </summary>
        public SelectedStreamChangedEventArgs(STR Name, long Size, VeryGenericStream Stream) {
            m_StreamName = Name;
            m_StreamSize = Size;
            m_Stream = Stream;
        }

        public VeryGenericStream Stream {
            get { return m_Stream; }
        }

        public STR Name
        {
            get { return m_StreamName; }
        }
        public long Size {
            get { return m_StreamSize; }
        }
    }

    public class ClipboardSelectionChangedEventArgs : EventArgs
    {
        private gridPosition m_ClipboardPosition;
        private VeryGenericStream m_Stream;

        public VeryGenericStream Stream {
            get { return m_Stream; }
            set { m_Stream = value; }
        }

        public gridPosition ClipboardPosition
        {
            get { return m_ClipboardPosition; }
            set { m_ClipboardPosition = value; }
        }


        /// <summary>
        /// ClipboardPosition is a gridPosition reference, so later changes to that object show
        /// through this instance.
        /// </summary>
        public ClipboardSelectionChangedEventArgs(gridPosition ClipboardPosition, VeryGenericStream mms) {
            m_ClipboardPosition = ClipboardPosition;
            m_Stream = mms;
        }
    }

    /// <summary>
    /// Besides file sizes, gridPosition reuses this type to report the selection length in bytes.
    /// </summary>
    public class FileSizeChangedEventArgs : EventArgs
    {
        private long m_Size;

        public FileSizeChangedEventArgs(long Size) {
            m_Size = Size;
        }

        public long Size {
            get { return m_Size; }
        }
    }

    public class BindRequestEventArgs : EventArgs
    {
        private long m_Size;
        private VeryGenericStream m_vgs;

        /// <summary>
        /// The value passed as Size is the one returned by DropAddress.
        /// </summary>
        public BindRequestEventArgs(long Size, VeryGenericStream VGS) {
            m_Size = Size;
            m_vgs = VGS;
        }

        public long DropAddress {
            get { return m_Size; }
        }

        public VeryGenericStream VGS {
            get { return m_vgs; }
        }
    }

    public class EditedItemChangedEventArgs : EventArgs
    {
        private long m_Address;
        private byte[] m_Data;
        private int m_DataLength;

        /// <summary>
        /// DataLength is stored as given and not checked against Data.Length, and the array
        /// reference is kept, not copied.
        /// </summary>
        public EditedItemChangedEventArgs(long Address, byte[] Data, int DataLength) {
            m_Address = Address;
            m_Data = Data;
            m_DataLength = DataLength;
        }

        public long Address {
            get { return m_Address; }
        }

        public byte[] Data {
            get { return m_Data; }
        }

        public int DataLength {
            get { return m_DataLength; }
        }


    }

    /// <summary>
    /// Defines action of Moving subject 
    /// </summary>
    internal enum ReversibleActionType : int
    {
        ScreenSelection,
        Insert,
        Delete,
        Overwrite
    }

    /// <summary>
    /// Pairs an action kind with a gridPosition reference; a later change to that object is visible
    /// here unless a separate instance is stored.
    /// </summary>
    internal class ReversibleAction
    {
        public ReversibleActionType Type;
        public gridPosition previousPosition;
    }

    public class gridPosition
    {
        /// <summary>
        /// Upper clamp used only by AddOffset; it is 0 until setAddressRange or MaxValue sets it,
        /// so before then AddOffset pins the moving end at 0.
        /// </summary>
        private long m_maxValue;
        /// <summary>
        /// Defaults to selectionStart, the first member of MovingEnd.
        /// </summary>
        private MovingEnd m_MovingEnd;



        /// <summary>
        /// Divisor that turns addresses into rows; it is 0 until set, and any row computation for a
        /// non-negative address then throws a DivideByZeroException.
        /// </summary>
        private int m_bytesPerLine;

        /// <summary>
        /// Raised with the current MovingAddress when a setter or AddOffset moves the selection.
        /// </summary>
        [Category("Action"), Description("Fires when Find All Button is selected.")]
        public event GoToRequestHandler MovingPositionChanged;
        public delegate void GoToRequestHandler(GoToEventArgs e);

        /// <summary>
        /// Raised with the selection length in bytes, which is 1 while the end is unset.
        /// </summary>
        [Category("Action"), Description("Fires when Find selection changes .")]
        public event OnSelectionChangedHandler OnSelectionChanged;
        public delegate void OnSelectionChangedHandler(FileSizeChangedEventArgs e);



        public gridPosition() {
        }

        public MovingEnd MovingEnd
        {
            get { return m_MovingEnd; }
            set { m_MovingEnd = value; }
        }


        /// <summary>
        /// Equal when start row and start address match; end address and moving end are ignored, so
        /// selections with the same start but different ends compare equal. This overload does not
        /// override object.Equals.
        /// </summary>
        public bool Equals(gridPosition toCompare) {

            if (m_StartRow == toCompare.m_StartRow && StartAddress == toCompare.StartAddress)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Moves the active end by Offset, clamps it to 0..maxValue, swaps the ends if they cross,
        /// recomputes rows and raises both events. Example with 16 bytes per line, start 20, end
        /// 25, moving end, offset -10: end becomes 15, the ends swap to 15..20, the moving end
        /// flips to selectionStart, rows are 0 and 1, and the reported length is 6.
        /// </summary>
        public void AddOffset(long Offset) {
            // A single address (end -1) is first widened to a one-byte range so either end can
            // move from it.
            if (EndAddress == -1) {
                EndAddress = StartAddress;
                m_EndRow = m_StartRow;
            }
            // Only the moving end is clamped; the other end is left as it was.
            if (m_MovingEnd == MovingEnd.selectionStart) {
                m_StartAddress += Offset;
                if (StartAddress < 0)
                    m_StartAddress = 0;
                if (StartAddress > m_maxValue)
                    m_StartAddress = m_maxValue;
            }
            else {
                m_EndAddress += Offset;
                if (EndAddress < 0) {
                    m_EndAddress = 0;
                }
                if (EndAddress > m_maxValue)
                    m_EndAddress = m_maxValue;
            }
            // Keeps StartAddress no greater than EndAddress; flipping MovingEnd keeps the same
            // physical end under the caret after the swap.
            if (EndAddress < StartAddress) {
                var tempAddress = EndAddress;
                m_EndAddress = StartAddress;
                m_StartAddress = tempAddress;
                if (m_MovingEnd == MovingEnd.selectionEnd)
                    m_MovingEnd = MovingEnd.selectionStart;
                else
                    m_MovingEnd = MovingEnd.selectionEnd;
            }

            // Rows follow from addresses: with 16 bytes per line, address 37 lies in row 2.
            if (m_StartAddress >= 0)
                m_StartRow = StartAddress / m_bytesPerLine;
            else
                m_StartRow = -1;

            if (EndAddress >= 0)
                m_EndRow = EndAddress / m_bytesPerLine;
            else {
                m_EndRow = -1;
            }

            if (MovingPositionChanged != null) {
                var e = new GoToEventArgs(MovingAddress, null);
                MovingPositionChanged(e);
            }

            if (OnSelectionChanged != null) {
                // Inclusive length: start 16 and end 31 give 16 bytes.
                var e = new FileSizeChangedEventArgs(EndAddress == -1 ? 1 : EndAddress - StartAddress + 1);
                OnSelectionChanged(e);
            }
        }

        /// <summary>
        /// -1 means no start row, matching an unset start address.
        /// </summary>
        private long m_StartRow = -1;
        public long StartRow {
            get { return m_StartRow; }
        }

        private long m_EndRow = -1;
        public long EndRow {
            get { return m_EndRow; }
        }

        /// <summary>
        /// Row of whichever end is moving, for scrolling or caret placement.
        /// </summary>
        public long MovingRow {
            get {
                if (m_MovingEnd == MovingEnd.selectionStart)
                    return m_StartRow;
                else
                    return m_EndRow;
            }
        }

        /// <summary>
        /// Replaces the whole selection and its limits at once without clamping, then recomputes
        /// rows and resets the moving end to the start.
        /// </summary>
        public void setAddressRange(long startAddress, long endAddress, long maxValue, int bytesPerLine) {
            if (startAddress != StartAddress && MovingPositionChanged != null) {
                var e = new GoToEventArgs(MovingAddress, null);
                MovingPositionChanged(e);
            }
            m_maxValue = maxValue;
            m_StartAddress = startAddress;
            m_EndAddress = endAddress;
            m_bytesPerLine = bytesPerLine;
            // A negative start, such as -1 for no selection, gives row -1 instead of a division.
            if (StartAddress >= 0)
                m_StartRow = startAddress / bytesPerLine;
            else
                m_StartRow = -1;

            if (EndAddress >= 0)
                m_EndRow = endAddress / bytesPerLine;
            else {
                m_EndRow = -1;
            }

            m_MovingEnd = MovingEnd.selectionStart;

            // No selection event is raised when the start is unset.
            if (OnSelectionChanged != null && StartAddress != -1) {
                var e = new FileSizeChangedEventArgs(EndAddress == -1 ? 1 : EndAddress - StartAddress + 1);
                OnSelectionChanged(e);
            }

        }

        /// <summary>
        /// Reads and moves whichever end is active; the setter reorders the ends when the new value
        /// crosses the fixed one.
        /// </summary>
        public long MovingAddress
        {
            get {
                if (m_MovingEnd == MovingEnd.selectionEnd)
                    return EndAddress; ;
                return StartAddress;

            }
            set {
                // As in AddOffset, a single address is widened to a one-byte range before moving.
                if (EndAddress == -1) {
                    m_EndAddress = StartAddress;
                    m_EndRow = m_StartRow;
                }
                // Example: start 10, end 10, moving end, value 4: the end takes the old start, the
                // start becomes 4 and the moving end flips to selectionStart, giving 4..10.
                if (m_MovingEnd == MovingEnd.selectionEnd) {
                    if (value >= StartAddress)
                        m_EndAddress = value;
                    else
                    if (value < StartAddress) {
                        m_EndAddress = StartAddress;
                        m_StartAddress = value;
                        m_StartRow = StartAddress / m_bytesPerLine;
                        MovingEnd = MovingEnd.selectionStart;
                    }
                }
                else {
                    // Moving the start to a value before the end only shifts the start.
                    if (value < EndAddress) {
                        m_StartAddress = value;
                        m_StartRow = StartAddress / m_bytesPerLine;
                    }
                    else {
                        StartAddress = EndAddress;
                        m_EndAddress = value;
                        MovingEnd = MovingEnd.selectionEnd;
                    }
                }


                // Both rows are recomputed at the end because either branch may have changed
                // either address.
                if (EndAddress != -1)
                    m_EndRow = EndAddress / m_bytesPerLine;
                else {
                    m_EndRow = -1;
                }
                if (StartAddress != -1)
                    m_StartRow = StartAddress / m_bytesPerLine;
                else {
                    m_StartRow = -1;
                }

                if (MovingPositionChanged != null) {
                    var e = new GoToEventArgs(MovingAddress, null);
                    MovingPositionChanged(e);
                }

                if (OnSelectionChanged != null && StartAddress != -1) {
                    var e = new FileSizeChangedEventArgs(EndAddress == -1 ? 1 : EndAddress - StartAddress + 1);
                    OnSelectionChanged(e);
                }

            }
        }

        /// <summary>
        /// Setting the start collapses the selection to one address: the end and its row go to -1,
        /// the moving end resets to the start, and the length reported is 1.
        /// </summary>
        public long StartAddress
        {
            get { return m_StartAddress; }
            set {
                m_StartAddress = value;
                m_EndAddress = -1;
                m_EndRow = -1;
                if (StartAddress >= 0)
                    m_StartRow = StartAddress / m_bytesPerLine;
                else {
                    m_StartRow = -1; ;
                }

                m_MovingEnd = MovingEnd.selectionStart;

                if (MovingPositionChanged != null) {
                    var e = new GoToEventArgs(MovingAddress, null);
                    MovingPositionChanged(e);
                }

                if (OnSelectionChanged != null && StartAddress != -1 && StartAddress != -1) {
                    var e = new FileSizeChangedEventArgs(EndAddress == -1 ? 1 : EndAddress - StartAddress + 1);
                    OnSelectionChanged(e);
                }
            }
        }
        private long m_StartAddress = -1;

        /// <summary>
        /// Raw set: it neither recomputes EndRow nor raises events, so callers that use it must
        /// keep the row in step themselves.
        /// </summary>
        public long EndAddress
        {
            get { return m_EndAddress; }
            set { m_EndAddress = value; }
        }

        private long m_EndAddress = -1;

        /// <summary>
        /// Sets the maximum boundary of moving
        /// </summary>
        public long MaxValue
        {
            // Write-only; only AddOffset clamps against it, so the MovingAddress setter and
            // setAddressRange accept addresses beyond it.
            set { m_maxValue = value; }
        }

        /// <summary>
        /// Write-only; recomputes both rows from the existing addresses without raising events.
        /// Example: address 40 is row 2 at 16 bytes per line and row 5 at 8.
        /// </summary>
        public int BytesPerLine
        {
            set {
                m_bytesPerLine = value;
                if (EndAddress >= 0)
                    m_EndRow = EndAddress / m_bytesPerLine;
                else {
                    m_EndRow = -1; ;
                }

                if (StartAddress >= 0)
                    m_StartRow = StartAddress / m_bytesPerLine;
                else {
                    m_StartRow = -1;
                }
            }
        }

    }

    /// <summary>
    /// Which end of the selection AddOffset and MovingAddress move.
    /// </summary>
    public enum MovingEnd
    {
        selectionStart,
        selectionEnd
    }

    /// <summary>
    /// Options for rendering bytes as text on copy: grouping size, byte order within a group,
    /// number style, prefix and suffix strings, and whether the address column and new lines are
    /// included.
    /// </summary>
    public struct StructCopyPasteFormatting
    {
        public bool IncludeAddressColumn;
        public bool IgnoreNewLines;
        public STR PrefixByteGroupWith;
        public int NumberOFBytesPerGroup;
        public bool LittleEndian;
        public FormatStyle FormatStyle;
        public STR SuffixByteGroupWith;
        public bool FixedWidth;
    }
    public enum FormattedTextPrefixSuffix : int
    {
        /// <summary>
        /// Separator choices for byte groups; UserDefined stands for a custom string in place of
        /// the fixed ones.
        /// </summary>
        Blank, Space, Comma, Tab, Colon, Semicolon, UserDefined
    }

}

namespace HexViewerControl
{
    /// <summary>
    /// Defines the direction of changes after pressing Tab
    /// </summary>
    public enum HexEditiorTabHandling
    {
        /// <summary>
        /// Default keeps the usual Tab behaviour, while AttemptExit moves on from the editor.
        /// </summary>
        Default,
        AttemptExit
    }

    public enum HexEditorCasing
    {
        /// <summary>
        /// Letter case used when hex digits are shown.
        /// </summary>
        ToUpper,
        ToLower
    }
}
