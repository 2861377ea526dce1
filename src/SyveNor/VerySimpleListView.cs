/*
 * Part of a user control that shows a file's bytes as rows, each row holding an address and two
 * data columns. Each data column is formatted in its own mode. Keyboard input moves or extends
 * SelectedRange, and an in-place NumericEditBox writes edited bytes back into mms. Both then clear
 * or refresh cached drawing so the list paints again. Searching reads the file in 1 MiB chunks
 * into TmpArr and matches bytes or decoded text. A background worker writes the selection line by
 * line through a formatting dialog. Most paths read the shared HexViewer.Settings singleton for
 * view modes, edit mode and casing.
 */
using Common_Globalization;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace SyveNor
{
    public partial class VerySimpleListView : UserControl
    {
        /// <summary>
        /// Runs when the user leaves the edit box with a key. Escape hides it and writes nothing.
        /// For any other key, the edit is committed if the box's contents changed, the key is
        /// passed on as navigation, and the box is moved and refilled at the new address.
        /// </summary>
        void m_dynamicEditBox_ExitAttempt(Control source, ExitAttemptEventArgs e)
        {
            if (e.KeyPressed == Keys.Escape)
            {
                ShowEditBox(false);
                return;
            }
            var neb = (NumericEditBox)source;
            // A write happens only when the box reports changed contents and mms accepts writes.
            // Otherwise the key still navigates below.
            if (neb.DirtyFlag)
            {
                var bytes = neb.Bytes;
                if (mms.CanWrite)
                {
                    HexViewer.Settings.Instance.Dirty = true;
                    // An address at or past the end of the data writes nothing, but the cached
                    // lines are still cleared.
                    if (SelectedRange.StartAddress < mms.Length)
                    {
                        // Insert mode grows the data by the typed bytes; Overwrite replaces the
                        // bytes at the same address. Any other mode writes nothing.
                        if (HexViewer.Settings.Instance.EditMode == KeyboardEditMode.Insert)
                        {
                            mms.InsertValue(
                                SelectedRange.StartAddress, //***!!! do not clear selection
                                bytes, 1, "Typed/insert");
                        }
                        else if (HexViewer.Settings.Instance.EditMode == KeyboardEditMode.Overwrite)
                        {
                            mms.ReplaceValue(
                                SelectedRange.StartAddress, //***!!! do not clear selection
                                bytes, "Typed/overwite");
                        }
                    }
                    // Cached row text is dropped so the next paint reformats from the changed
                    // data.
                    m_CachedTextLines.Clear();
                }
            }
            Keys ek = e.KeyPressed;
            // Return is forwarded as Right, so committing a value advances to the next value just
            // as the arrow does.
            if (e.KeyPressed == Keys.Return)
            {
                ek = Keys.Right;
            }
            var kea = new KeyEventArgs(ek);
            // The key goes through the normal key handler, which moves SelectedRange. So
            // StartAddress below is already the new position.
            pxHexViewer_KeyDown(source, kea);
            MaskedTextBox eb = (MaskedTextBox)source;
            // ActiveColumn counts the address column as 0, so the data column index passed on is
            // one less.
            Point? newLoc = AdressToXY(SelectedRange.StartAddress, ActiveColumn - 1);
            // When InitialValue plus 33 exceeds MaxAllowedValue, the event is cancelled before the
            // box is moved or refilled. The selection has already moved by then.
            if (e.InitialValue + 33 > e.MaxAllowedValue)
            {
                //overflow
                e.CancelFlag = true;
                return;
            }
            byte[] buffer;
            // Each arrow case places the box over the new selection and reloads it with one
            // value's bytes. The buffer length is the value size of the active column's view mode.
            switch (e.KeyPressed)
            {
                case Keys.Return:
                case Keys.Right:
                    eb.Location = newLoc.Value;
                    buffer = new byte[
                        ContextMenuStripColumnViewMode.Instance(
                            ActiveColumn - 1,
                            HexViewer.Settings.Instance.FirstColumnViewMode,
                            HexViewer.Settings.Instance.SecondColumnViewMode
                            ).Value.SizeInBytes];
                    mms.Read(ref buffer, SelectedRange.StartAddress);
                    neb.Bytes = buffer;
                    break;
                case Keys.Left:
                    eb.Location = newLoc.Value;
                    buffer = new byte[
                        ContextMenuStripColumnViewMode.Instance(
                            ActiveColumn - 1,
                            HexViewer.Settings.Instance.FirstColumnViewMode,
                            HexViewer.Settings.Instance.SecondColumnViewMode
                            ).Value.SizeInBytes];
                    mms.Read(ref buffer, SelectedRange.StartAddress);
                    neb.Bytes = buffer;
                    break;
                case Keys.Down:
                    eb.Location = newLoc.Value;
                    buffer = new byte[
                        ContextMenuStripColumnViewMode.Instance(
                            ActiveColumn - 1,
                            HexViewer.Settings.Instance.FirstColumnViewMode,
                            HexViewer.Settings.Instance.SecondColumnViewMode
                            ).Value.SizeInBytes];
                    mms.Read(ref buffer, SelectedRange.StartAddress);
                    // The caret position is read before the new bytes are set. It is then written
                    // back, so Down does not move the caret inside the box.
                    int Intermediate = eb.SelectionStart;
                    neb.Bytes = buffer;

                    if (neb is NumericEditBox)
                    {
                        eb.SelectionStart = Intermediate;
                        break;
                    }
                    break;
                case Keys.Up:
                    eb.Location = newLoc.Value;
                    // The caret position is saved before the reload and restored after, so Up
                    // leaves the caret where it was inside the box.
                    Intermediate = eb.SelectionStart;
                    buffer = new byte[
                        ContextMenuStripColumnViewMode.Instance(
                            ActiveColumn - 1,
                            HexViewer.Settings.Instance.FirstColumnViewMode,
                            HexViewer.Settings.Instance.SecondColumnViewMode
                            ).Value.SizeInBytes];
                    mms.Read(ref buffer, SelectedRange.StartAddress);
                    neb.Bytes = buffer;
                    eb.SelectionStart = Intermediate;


                    break;
            }
        }

        /// <summary>
        /// Repaints the whole list view at once. The row and column arguments do not narrow the
        /// area.
        /// </summary>
        void Invalidate(Int64 Row, int Col)
        {
            this.userDrawnObjectListView1.Refresh();
        }


        /// <summary>
        /// Decodes the first arrLength bytes of arr with the chosen encoding, then searches the
        /// text ignoring case, starting at StartPosition. The result is an index into the decoded
        /// characters, not into the bytes, or -1 when there is no hit. For any encoding not listed,
        /// nothing is decoded and the search runs on an empty string.
        /// </summary>
        public static int isMatchCaseInsensitive(byte[] arr, int StartPosition, int arrLength, string stringToSearchFor, TextEncoding Encoding)
        {
            string decodedText = "";
            switch (Encoding)
            {
                case TextEncoding.ASCII:
                    decodedText = System.Text.Encoding.ASCII.GetString(arr, 0, arrLength);
                    break;

                case TextEncoding.BigEndianUnicode:
                    decodedText = System.Text.Encoding.BigEndianUnicode.GetString(arr, 0, arrLength);
                    break;

                case TextEncoding.Unicode:
                    decodedText = System.Text.Encoding.Unicode.GetString(arr, 0, arrLength);
                    break;

                case TextEncoding.UTF8:
                    decodedText = System.Text.Encoding.UTF8.GetString(arr, 0, arrLength);
                    break;

                default:
                    break;
            }

            return decodedText.IndexOf(stringToSearchFor, StartPosition, StringComparison.OrdinalIgnoreCase);
        }


        /// <summary>
        /// Tries each start from startPos up to arrLength minus the pattern length and returns the
        /// first offset where the pattern matches, or -1. Example: arr "ABCD", pattern "CD",
        /// arrLength 4 gives a last start of 2. Starts 0 and 1 fail, start 2 matches, so 2 is
        /// returned. A pattern longer than arrLength makes the last start negative, so -1 comes
        /// back without any compare.
        /// </summary>
        public static int isMatch(byte[] arr, int startPos, int arrLength, byte[] pattern)
        {
            int lastPosToFindAt = arrLength - pattern.Length;
            int matchResult = -1;
            while (startPos <= lastPosToFindAt)
            {
                matchResult = isMatchAt(arr, startPos, pattern);

                // isMatchAt gives a negative number on a hit, encoding the start as -start-1. This
                // line turns it back into the start.
                if (matchResult < 0)
                {
                    return -matchResult - 1;
                }

                // A miss returns 0 from isMatchAt, so the scan moves on by exactly one byte.
                startPos += matchResult + 1;
            }

            return -1;
        }

        /// <summary>
        /// Compares the pattern byte by byte at startPos. The caller's bound keeps startPos plus
        /// the pattern length within arrLength. A hit returns -startPos-1, which stays negative
        /// even for start 0, so it cannot be confused with the 0 that means no match. An empty
        /// pattern matches at once.
        /// </summary>
        static int isMatchAt(byte[] arr, int startPos, byte[] pattern)
        {
            for (int i = 0; i < pattern.Length; i++)
                if (arr[i + startPos] != pattern[i])
                    return 0;
            return -startPos - 1;
        }

        /// <summary>
        /// Searches the first arrLength bytes of arr from offset 0.
        /// </summary>
        public static int isMatch(byte[] arr, int arrLength, byte[] pattern)
        {
            return VerySimpleListView.isMatch(arr, 0, arrLength, pattern);
        }

        private void toolStripMenuItemFind_Click(object sender, EventArgs e)
        {
            ShowFindDialog();
        }

        /// <summary>
        /// Returns the absolute file offset of the first hit at or after StartPosition, or -1 when
        /// there is none. Any exception while opening or reading also gives -1. TmpArr must hold at
        /// least 1 MiB, because each read asks for a whole chunk.
        /// </summary>
        private long doesFileContainsBinaryPattern(string sFileSpec, long StartPosition, byte[] binaryPattern, bool caseSensistive,
            @HexOrTextViewMode ViewMode, @TextEncoding Encoding)
        {
            //Multiple memory compares - best approach for sub 1 Gb file size
            FileStream fs = null;

            try
            {
                // The file is opened read-only and shared for reading, so other readers of the
                // same file are not blocked during the search.
                fs = ADS.CreateFileStream(sFileSpec, FileAccess.Read, FileMode.Open, FileShare.Read);

                long done = 0;
                // 1,048,576 bytes are read per pass.
                int m_ChunkSize = 1024 * 1024;

                int patternSize = binaryPattern.Length;
                int numRead = 0;

                fs.Seek(StartPosition, SeekOrigin.Begin);

                // Hex mode and case-sensitive text both reduce to an exact byte compare. Only
                // case-insensitive text needs decoding.
                if (caseSensistive || ViewMode == HexOrTextViewMode.HEX)
                {
                    // The loop stops once a read returns fewer bytes than the pattern, because
                    // such a tail cannot hold a whole match.
                    while ((numRead = fs.Read(this.TmpArr, 0, m_ChunkSize)) >= patternSize)
                    {
                        int n = VerySimpleListView.isMatch(TmpArr, numRead, binaryPattern);

                        if (n >= 0)
                        {
                            // done counts the bytes already searched past StartPosition, so adding
                            // the offset within the chunk gives the file position.
                            return StartPosition + done + n;
                        }

                        // Stepping back by pattern length minus one lets a match that straddles
                        // two chunks be found in the next one. Example: for a 4-byte pattern the
                        // stream moves back 3, and done grows by 1,048,573 per chunk.
                        fs.Seek(-patternSize + 1, SeekOrigin.Current);
                        done += m_ChunkSize - patternSize + 1;
                    }
                }
                else
                {
                    while ((numRead = fs.Read(this.TmpArr, 0, m_ChunkSize)) >= patternSize)
                    {
                        // The search text comes from SearchForText, not from binaryPattern.
                        // binaryPattern only sets the chunk overlap and the loop's end.
                        int index = FindinFile.isMatchCaseInsensitive(TmpArr, 0, numRead, this.SearchForText, Encoding);

                        if (index >= 0)
                        {
                            // FindinFile turns the index in the decoded text into the byte offset
                            // of the hit in this chunk (twice the index for UTF-16).
                            return StartPosition + done + index;
                        }

                        // Steps back by whole characters, so UTF-16 chunks keep the alignment of
                        // the first one.
                        fs.Seek(-patternSize + FindinFile.charLength(Encoding), SeekOrigin.Current);
                        done += m_ChunkSize - patternSize + FindinFile.charLength(Encoding);
                    }
                }

                return -1;
            }
            catch
            {
                return -1;
            }
            finally
            {
                if (fs != null)
                {
                    // The stream is closed on every path, including a hit returned from inside the
                    // loop and the exception path.
                    fs.Close();
                }
            }
        }

        /// <summary>
        /// Handlers are attached only to a dialog that exists and is not disposed. Each is removed
        /// before it is added, so calling this twice attaches each once.
        /// </summary>
        public void AssingFindDialogEvents()
        {
            if (this.m_FindDlg != null && !this.m_FindDlg.IsDisposed)
            {
                this.m_FindDlg.ShowLocationRequested -= new SearchForHexViewer.ShowLocationRequestHandler(m_FindDlg_ShowLocationRequested);
                this.m_FindDlg.ShowLocationRequested += new SearchForHexViewer.ShowLocationRequestHandler(m_FindDlg_ShowLocationRequested);
                this.m_FindDlg.CaseSensistiveChangedRequested -= new SearchForHexViewer.CaseSensistiveChangedRequestHandler(m_FindDlg_CaseSensistiveChangedRequested);
                this.m_FindDlg.CaseSensistiveChangedRequested += new SearchForHexViewer.CaseSensistiveChangedRequestHandler(m_FindDlg_CaseSensistiveChangedRequested);
                this.m_FindDlg.EncodingChangedRequested -= new SearchForHexViewer.EncodingChangedRequestHandler(m_FindDlg_EncodingChangedRequested);
                this.m_FindDlg.EncodingChangedRequested += new SearchForHexViewer.EncodingChangedRequestHandler(m_FindDlg_EncodingChangedRequested);
                this.m_FindDlg.GoToDialogRequested -= new SearchForHexViewer.GoToDialogRequestedHandler(m_FindDlg_GoToDialogRequested);
                this.m_FindDlg.GoToDialogRequested += new SearchForHexViewer.GoToDialogRequestedHandler(m_FindDlg_GoToDialogRequested);
            }
        }



        /// <summary>
        /// Reads and writes the View of the inner list view.
        /// </summary>
        public View View
        {
            get
            {
                return userDrawnObjectListView1.View;
            }
            set
            {
                userDrawnObjectListView1.View = value;
            }
        }

        public bool VirtualMode
        {
            get
            {
                return userDrawnObjectListView1.VirtualMode;
            }
            set
            {
            }
        }

        public bool OwnerDraw
        {
            get
            {
                return userDrawnObjectListView1.OwnerDraw;
            }
            set
            {
            }
        }

        public bool GridLines
        {
            get
            {
                return userDrawnObjectListView1.GridLines;
            }
            set
            {
            }
        }

        /// <summary>
        /// Reads and writes the HeaderStyle of the inner list view.
        /// </summary>
        public ColumnHeaderStyle HeaderStyle
        {
            get
            {
                return userDrawnObjectListView1.HeaderStyle;
            }
            set
            {
                userDrawnObjectListView1.HeaderStyle = value;
            }
        }

        public bool HotTracking
        {
            get
            {
                return userDrawnObjectListView1.HotTracking;
            }
            set
            {
            }
        }

        public bool HoverSelection
        {
            get
            {
                return userDrawnObjectListView1.HoverSelection;
            }
            set
            {
            }
        }








        /// <summary>
        /// The control's key handler, also called from the edit box with synthesized keys. Ctrl
        /// shortcuts are handled first. Then come plain navigation keys, which move the whole
        /// selection to one address, and finally Shift and Ctrl+Shift keys, which move only the
        /// moving end of SelectedRange. Each move that changes the position first records the grid
        /// position for Undo.
        /// </summary>
        private void pxHexViewer_KeyDown(object sender, KeyEventArgs e)
        {
            // The menu's shortcuts for these do not reach their items under Mono.
            if (e.KeyData == (Keys.Control | Keys.T))
                SelectFont();
            // Alt+O works even when no file is loaded, because it comes before the check below.
            if (e.KeyData == (Keys.Alt | Keys.O))
                openFolderToolStripMenuItem_Click(this, EventArgs.Empty);
            // With no file loaded there is nothing else for the keys to act on.
            if (mms == null)
                return;
            if (e.KeyCode == Keys.Escape)
            {
                ShowEditBox(false);
            }
            // F2 starts editing and nothing else is done with the key.
            if (e.KeyCode == Keys.F2)
            {
                initiateEditing();
                return;
            }
            if (e.Modifiers == Keys.Control)
            {
                switch (e.KeyCode)
                {
                    case Keys.C:
                        Copy();
                        break;

                    case Keys.Home:
                        // The undo point is recorded only when the jump actually changes the
                        // position.
                        if (SelectedRange.StartAddress != 0)
                        {
                            SaveGridPositionForUndo();
                        }
                        SelectedRange.StartAddress = 0;
                        EnsureVisible(0);
                        return;

                    case Keys.End:
                        // The last address is Size - 1. An empty stream would give -1 here.
                        if (SelectedRange.StartAddress != mms.Size - 1)
                        {
                            SaveGridPositionForUndo();
                        }
                        SelectedRange.StartAddress = mms.Size - 1;
                        EnsureVisible(SelectedRange.StartRow);
                        return;

                    // The menu's own shortcuts for these do not reach the menu under Mono.
                    case Keys.F:
                        ShowFindDialog();
                        return;

                    case Keys.G:
                        toolStripMenuItemGoTo_Click(this, EventArgs.Empty);
                        return;

                    case Keys.A:
                        SelectAll();
                        this.userDrawnObjectListView1.Refresh();
                        return;

                    case Keys.V:
                        Paste();
                        // Ctrl keys that break instead of returning fall through to the checks
                        // below. The Modifiers value is not None, so the plain navigation block
                        // ignores them.
                        break;
                    case Keys.Z:
                        Undo();
                        this.userDrawnObjectListView1.Refresh();
                        break;
                    // The menu's shortcuts for these do not reach the view under every runtime.
                    case Keys.X:
                        Cut();
                        break;
                    case Keys.B:
                        AddBookmark();
                        break;
                    case Keys.S:
                        SaveSelectionToFileAsBinary();
                        break;
                }
            }
            // A StartRow of -1 means nothing is selected, so there is nothing to move.
            if (SelectedRange.StartRow == -1)
                return;

            // Column 0 is the address column and has no value size, so navigation needs a data
            // column.
            if (ActiveColumn < 1) return;
            // dSize is the active column's view mode. Its SizeInBytes is the step for Left and
            // Right, so a column showing 4-byte values moves 4 bytes per key.
            var dSize = ContextMenuStripColumnViewMode.Instance(ActiveColumn - 1, HexViewer.Settings.Instance.FirstColumnViewMode, HexViewer.Settings.Instance.SecondColumnViewMode).Value;
            if (e.Modifiers == Keys.None)
            {
                switch (e.KeyCode)
                {
                    case Keys.Left:
                        SaveGridPositionForUndo();
                        // The result is clamped to 0, so stepping left at the start of the data
                        // stays at address 0.
                        SelectedRange.StartAddress -= dSize.SizeInBytes;
                        SelectedRange.StartAddress = Math.Max(0, SelectedRange.StartAddress);
                        EnsureVisible(SelectedRange.StartRow);
                        return;

                    case Keys.Right:
                        SaveGridPositionForUndo();
                        // The result is clamped to the last byte, so a step past the end stops at
                        // Size - 1.
                        SelectedRange.StartAddress += dSize.SizeInBytes;
                        SelectedRange.StartAddress = Math.Min(SelectedRange.StartAddress, mms.Size - 1);
                        EnsureVisible(SelectedRange.StartRow);
                        return;

                    case Keys.Enter:
                        SaveGridPositionForUndo();
                        SelectedRange.StartAddress += dSize.SizeInBytes;
                        SelectedRange.StartAddress = Math.Min(SelectedRange.StartAddress, mms.Size - 1);
                        EnsureVisible(SelectedRange.StartRow);
                        return;

                    case Keys.Up:
                        // Up is allowed only below the first row, so the address cannot go
                        // negative.
                        if (SelectedRange.StartRow > 0)
                        {
                            SaveGridPositionForUndo();
                            SelectedRange.StartAddress -= BytesPerLine;
                            EnsureVisible(SelectedRange.StartRow);
                        }
                        this.userDrawnObjectListView1.Refresh();
                        return;

                    case Keys.Down:
                        // Down is allowed only above the last row. When that row is short, the
                        // step can pass the end; the next check pulls it back to the last byte.
                        if (SelectedRange.StartRow < VirtualListSize - 1)
                        {
                            SaveGridPositionForUndo();
                            SelectedRange.StartAddress += BytesPerLine;
                        }

                        if (SelectedRange.StartAddress >= mms.Size)
                        {
                            SaveGridPositionForUndo();
                            SelectedRange.StartAddress = mms.Size - 1;
                        }
                        EnsureVisible(SelectedRange.StartRow);
                        this.userDrawnObjectListView1.Refresh();
                        return;

                    case Keys.Home:
                        SaveGridPositionForUndo();
                        // Rounds down to the start of the line. Example: 16 bytes per line,
                        // address 37 gives 32.
                        SelectedRange.StartAddress = SelectedRange.StartAddress / BytesPerLine * BytesPerLine;
                        this.userDrawnObjectListView1.Refresh();
                        return;

                    case Keys.End:
                        SaveGridPositionForUndo();
                        // Moves to the last byte of the line, or the last byte of the data when
                        // the line is short. Example: 16 bytes per line, address 37 gives 47, or
                        // Size - 1 when that is smaller.
                        SelectedRange.StartAddress = Math.Min(mms.Size - 1, SelectedRange.StartAddress / BytesPerLine * BytesPerLine + BytesPerLine - 1);
                        this.userDrawnObjectListView1.Refresh();
                        return;

                    case Keys.PageDown:
                        {
                            SaveGridPositionForUndo();
                            // Keeps the column within the line. The limit is the same column on
                            // the last line, or the last byte when the last line is short.
                            // Example: 16 bytes per line, Size 100, offset 5 gives 99, not 101.
                            var fraction = (int)(SelectedRange.StartAddress % BytesPerLine);
                            SelectedRange.StartAddress = Math.Min(SelectedRange.StartAddress + VisibleLines * BytesPerLine,
                                Math.Min(mms.Size - 1, (mms.Size - 1) / BytesPerLine * BytesPerLine + fraction));
                            EnsureVisible(SelectedRange.StartRow);
                            return;
                        }

                    case Keys.PageUp:
                        {
                            SaveGridPositionForUndo();
                            var fraction = (int)(SelectedRange.StartAddress % BytesPerLine);
                            // Keeps the column within the line by flooring at the column's offset
                            // on the first line. Example: 16 bytes per line, 10 visible lines,
                            // address 37 gives max(37 - 160, 5) = 5.
                            SelectedRange.StartAddress = Math.Max(SelectedRange.StartAddress - VisibleLines * BytesPerLine,
                                fraction);
                            EnsureVisible(SelectedRange.StartRow);
                            return;
                        }
                }
            }

            // The Shift and Ctrl+Shift blocks test the live keyboard state, not e.Modifiers. A key
            // synthesized by the edit box therefore still extends the selection while Shift is
            // held down.
            if (Control.ModifierKeys == Keys.Shift)
            {
                switch (e.KeyCode)
                {
                    case Keys.Left:
                        SaveGridPositionForUndo();
                        // AddOffset moves only the moving end of the range. The start stays
                        // anchored, and the view follows the moving row.
                        SelectedRange.AddOffset(-dSize.SizeInBytes);
                        EnsureVisible(SelectedRange.MovingRow);
                        break;

                    case Keys.Right:
                        SaveGridPositionForUndo();
                        SelectedRange.AddOffset(dSize.SizeInBytes);
                        EnsureVisible(SelectedRange.MovingRow);
                        break;

                    case Keys.Up:
                        if (SelectedRange.StartRow > 0)
                        {
                            SaveGridPositionForUndo();
                            SelectedRange.AddOffset(-BytesPerLine);
                            EnsureVisible(SelectedRange.MovingRow);
                        }
                        break;

                    case Keys.Down:
                        if (SelectedRange.StartRow < VirtualListSize - 1)
                        {
                            SelectedRange.AddOffset(BytesPerLine);
                            EnsureVisible(SelectedRange.MovingRow);
                        }
                        break;

                    case Keys.Home:
                        SaveGridPositionForUndo();
                        // The offset carries the moving end back to its line start. Example: 16
                        // bytes per line, moving address 37 on row 2 gives 32 - 37 = -5.
                        SelectedRange.AddOffset(SelectedRange.MovingRow * BytesPerLine - SelectedRange.MovingAddress);
                        this.userDrawnObjectListView1.Refresh();
                        break;

                    case Keys.End:
                        SaveGridPositionForUndo();
                        // The offset carries the moving end to its line's last byte, capped at the
                        // data's last byte. Example: 16 bytes per line, moving address 37 on row 2
                        // gives min(Size - 1, 47) - 37, which is +10 when the data is long enough.
                        SelectedRange.AddOffset(Math.Min(mms.Size - 1, SelectedRange.MovingRow * BytesPerLine + BytesPerLine - 1) - SelectedRange.MovingAddress);
                        this.userDrawnObjectListView1.Refresh();
                        break;
                    case Keys.PageDown:
                        SaveGridPositionForUndo();
                        SelectedRange.AddOffset(VisibleLines * BytesPerLine);
                        EnsureVisible(SelectedRange.MovingRow);
                        break;
                    case Keys.PageUp:
                        SaveGridPositionForUndo();
                        SelectedRange.AddOffset(-VisibleLines * BytesPerLine);
                        EnsureVisible(SelectedRange.MovingRow);
                        break;
                }
            }
            if (Control.ModifierKeys == (Keys.Control | Keys.Shift))
            {
                switch (e.KeyCode)
                {
                    case Keys.Home:
                        SaveGridPositionForUndo();
                        // Subtracting the moving address puts the moving end at address 0.
                        SelectedRange.AddOffset(-SelectedRange.MovingAddress);
                        EnsureVisible(0);
                        break;
                    case Keys.End:
                        SaveGridPositionForUndo();
                        // Adds the distance from the moving address to the last byte, so the
                        // moving end lands on Size - 1.
                        SelectedRange.AddOffset(mms.Size - 1 - SelectedRange.MovingAddress);
                        EnsureVisible(SelectedRange.EndRow);
                        break;
                }
            }

        }

        public void RedrawItems()
        {
            userDrawnObjectListView1.Invalidate();

        }

        /// <summary>
        /// Invalidates the whole list regardless of the index range. The edit box is then shown
        /// again at the selection's start address and the active column.
        /// </summary>
        public void RedrawItems(long StartIndex, long EndIndex, bool InvalidateOnly)
        {
            this.RedrawItems();
            ShowEditBox(SelectedRange.StartAddress, this.ActiveColumn);

        }


        /// <summary>
        /// Maps a point in the control to a row and a column. Row is the pixel distance below
        /// ClipBoundsY divided by the line height, plus the first visible row. Example: ClipBoundsY
        /// 20, line height 16, Y 70 and top row 100 gives 50 / 16 = 3, so row 103. Col is 0 to 2,
        /// or -1 when X falls outside all three header columns.
        /// </summary>
        public void HitTest(Point Location, out long Row, out int Col)
        {
            Row = (int)(Location.Y - ClipBoundsY) / (int)LineHeight + (long)scrollBarEnhanced1.Value;

            Col = -1;

            for (int i = 0; i < 3; i++)
            {
                var headerPosition = VSLV.NativeMethods.GetHeaderPositon(userDrawnObjectListView1, i);
                // Header positions are measured in scrolled content, so the horizontal scroll
                // offset is added to X before comparing.
                var scrolledX = Location.X + VSLV.NativeMethods.GetScrollPosition(userDrawnObjectListView1, true);

                if (headerPosition.X <= scrolledX && headerPosition.X + this.userDrawnObjectListView1.AllColumns[i].Width >= scrolledX)
                {
                    Col = i;
                    break;
                }
            }
        }

        /// <summary>
        /// The scroll bar's value is the index of the first visible row, so setting it scrolls the
        /// view.
        /// </summary>
        public long TopLineIndex
        {
            get
            {
                return (long)scrollBarEnhanced1.Value;
            }
            set
            {
                scrollBarEnhanced1.Value = value;
            }
        }

        /// <summary>
        /// Builds the three cells of one row. Cell 0 holds the formatted address, and cells 1 and 2
        /// hold one TextChunkInfo per displayed value. Each value is formatted by that column's
        /// view mode from RealNumnerOfBytes bytes starting at OffsetInData. When byteType is given,
        /// it is indexed at the same positions as dataRow, and the value's type tints its chunk.
        /// </summary>
        private SubitemTextInfo[] populateSubitemsWithFormattedText(byte[] dataRow, long offsetAddress, int OffsetInData, int RealNumnerOfBytes, ByteType[] byteType)
        {
            SubitemTextInfo[] subitems = new SubitemTextInfo[3];
            subitems[0] = new SubitemTextInfo();
            subitems[1] = new SubitemTextInfo();
            subitems[2] = new SubitemTextInfo();
            subitems[0].LineDecorationInfo = null;
            subitems[1].LineDecorationInfo = new List<TextChunkInfo>();
            subitems[2].LineDecorationInfo = new List<TextChunkInfo>();
            string addressFormat;
            if (this.AddressViewMode == AddressViewMode.Hex)
            {
                if (this.UseUpperCaseForHex == EditControlTextCasing.UpperCase)
                {
                    // The hex address has twice m_AddressLengthHex digits, zero-padded. Example: 4
                    // gives "{0:X8}".
                    addressFormat = "{0:X" + ((m_AddressLengthHex << 1)).ToString() + "}";
                }
                else
                {
                    addressFormat = "{0:x" + ((m_AddressLengthHex << 1)).ToString() + "}";
                }
            }
            else //dec
            {
                // Decimal addresses are zero-padded to three times m_AddressLengthDec digits.
                addressFormat = "{0:" + new string('0', m_AddressLengthDec * 3) + "}";
            }


            subitems[0].Text = string.Format(addressFormat, offsetAddress);

            for (int colIdx = 0; colIdx < 2; colIdx++)
            {
                // The buffer is rounded up to an even length so UTF-16 decoding always sees whole
                // two-byte units. Example: 15 bytes give a 16-byte buffer.
                byte[] dataChunk = new byte[((RealNumnerOfBytes + 1) >> 1) * 2];
                string ChunkAsString = "";
                var columnViewMode = ContextMenuStripColumnViewMode.Instance(colIdx, HexViewer.Settings.Instance.FirstColumnViewMode, HexViewer.Settings.Instance.SecondColumnViewMode).Value;
                switch (columnViewMode.Mode)
                {
                    case HexViewerDataDispalyMode.Hexadecimal:
                        // One chunk per value of SizeInBytes. Its type is taken from the value's
                        // first byte only.
                        for (int i = 0; i < RealNumnerOfBytes; i += columnViewMode.SizeInBytes)
                        {
                            var hex = Converters.toHex(dataRow, i + OffsetInData, columnViewMode.SizeInBytes,
                                columnViewMode.Endianness == Endianness.LittleEndian, HexViewer.Settings.Instance.ShowHexInUpperCase);
                            TextChunkInfo tchi;
                            if (byteType == null)
                            {
                                tchi = new TextChunkInfo(i, m_CharacterGroupSize[colIdx], ByteType.None, hex);
                            }
                            else
                            {
                                tchi = new TextChunkInfo(i, m_CharacterGroupSize[colIdx], byteType[i + OffsetInData], hex);
                            }
                            subitems[colIdx + 1].LineDecorationInfo.Add(tchi);
                        }
                        break;
                    case HexViewerDataDispalyMode.Binary:
                        // One chunk per byte, written as eight binary digits with leading zeros.
                        for (int i = 0; i < RealNumnerOfBytes; i++)
                        {
                            TextChunkInfo tchi;
                            if (byteType == null)
                            {
                                tchi = new TextChunkInfo(i, m_CharacterGroupSize[colIdx], ByteType.None,
                                    Convert.ToString(dataRow[i + OffsetInData], 2).PadLeft(8, '0'));
                            }
                            else
                            {
                                tchi = new TextChunkInfo(i, m_CharacterGroupSize[colIdx], byteType[i + OffsetInData],
                                    Convert.ToString(dataRow[i + OffsetInData], 2).PadLeft(8, '0'));
                            }
                            subitems[colIdx + 1].LineDecorationInfo.Add(tchi);
                        }
                        break;
                    case HexViewerDataDispalyMode.Decimal1:
                        for (int i = 0; i < RealNumnerOfBytes; i += columnViewMode.SizeInBytes)
                        {
                            var decimalText = Converters.toUint(dataRow, i + OffsetInData, columnViewMode.SizeInBytes,
                                columnViewMode.Endianness == Endianness.LittleEndian, HexViewer.Settings.Instance.UnsignedIntegerFormat.Value);
                            // The type of a decimal value is taken from its first two bytes,
                            // through byteTypeFor2Bytes.
                            var bt = byteTypeFor2Bytes(byteType, i + OffsetInData);
                            TextChunkInfo tchi = new TextChunkInfo(i, m_CharacterGroupSize[colIdx], bt, decimalText);
                            subitems[colIdx + 1].LineDecorationInfo.Add(tchi);
                        }
                        break;
                    case HexViewerDataDispalyMode.Octal:
                        for (int i = 0; i < RealNumnerOfBytes; i += columnViewMode.SizeInBytes)
                        {
                            var octalText = Converters.toOctal(dataRow, i + OffsetInData, columnViewMode.SizeInBytes,
                                columnViewMode.Endianness == Endianness.LittleEndian, HexViewer.Settings.Instance.UnsignedIntegerFormat.Value);
                            TextChunkInfo tchi;
                            if (byteType == null)
                            {
                                tchi = new TextChunkInfo(i, m_CharacterGroupSize[colIdx], ByteType.None, octalText);

                            }
                            else
                            {
                                tchi = new TextChunkInfo(i, m_CharacterGroupSize[colIdx], byteType[i + OffsetInData], octalText);

                            }
                            subitems[colIdx + 1].LineDecorationInfo.Add(tchi);
                        }
                        break;
                    case HexViewerDataDispalyMode.Text_Ascii:
                        // Bytes below 0x20 or from 0x7F up are marked non-printable and left as
                        // zero in dataChunk.
                        BitArray nonPrintable = new BitArray(RealNumnerOfBytes);
                        for (int i = 0; i < RealNumnerOfBytes; i++)
                        {
                            if (dataRow[i + OffsetInData] < 0x20 || dataRow[i + OffsetInData] >= 0x7F)
                                nonPrintable[i] = true;
                            else
                                dataChunk[i] = dataRow[i + OffsetInData];
                        }
                        // Text is cut into groups of m_CharacterGroupSize bytes. Whether a group
                        // shows the replacement text depends only on its first byte.
                        for (int i = 0; i < RealNumnerOfBytes; i += m_CharacterGroupSize[colIdx])
                        {
                            string groupText;

                            if (nonPrintable[i])
                            {
                                groupText = HexViewer.Settings.Instance.NonAsciCharacterReplacement;
                            }
                            else
                            {
                                groupText = System.Text.Encoding.ASCII.GetString(dataChunk, i, m_CharacterGroupSize[colIdx]);
                            }
                            TextChunkInfo tchi;
                            if (byteType == null)
                            {
                                tchi = new TextChunkInfo(i, m_CharacterGroupSize[colIdx], ByteType.None, groupText);
                            }
                            else
                            {
                                tchi = new TextChunkInfo(i, m_CharacterGroupSize[colIdx], byteType[i + OffsetInData], groupText);
                            }

                            subitems[colIdx + 1].LineDecorationInfo.Add(tchi);
                        }
                        break;
                    case HexViewerDataDispalyMode.Text_Unicode:
                        for (int i = 0; i < RealNumnerOfBytes; i++)
                        {
                            dataChunk[i] = dataRow[i + OffsetInData];
                        }
                        if (columnViewMode.Endianness == Endianness.LittleEndian)
                        {
                            ChunkAsString = System.Text.Encoding.Unicode.GetString(dataChunk);
                        }
                        else
                        {
                            ChunkAsString = System.Text.Encoding.BigEndianUnicode.GetString(dataChunk);
                        }
                        // The whole row is decoded first to count its characters. Each character
                        // is then decoded again from its own two bytes. Here the chunk position is
                        // the character index, where the other modes use the byte index.
                        for (int i = 0; i < ChunkAsString.Length; i++)
                        {
                            string character;

                            if (columnViewMode.Endianness == Endianness.LittleEndian)
                            {
                                character = System.Text.Encoding.Unicode.GetString(dataChunk, 2 * i, 2);
                            }
                            else
                            {
                                character = System.Text.Encoding.BigEndianUnicode.GetString(dataChunk, 2 * i, 2);
                            }
                            var byteType2 = byteTypeFor2Bytes(byteType, 2 * i + OffsetInData);
                            TextChunkInfo tchi = new TextChunkInfo(i, m_CharacterGroupSize[colIdx], byteType2, character);
                            subitems[colIdx + 1].LineDecorationInfo.Add(tchi);
                        }
                        break;
                }
            }
            return subitems;
        }

        /// <summary>
        /// Merges the types of the bytes at idx and idx + 1. NewSegment wins over Modified, which
        /// wins over None. Example: Modified and NewSegment give NewSegment. With no type array the
        /// result is None, and at the last index only that byte counts.
        /// </summary>
        private ByteType byteTypeFor2Bytes(ByteType[] bt, int idx)
        {
            if (bt == null) return ByteType.None;
            if (idx + 1 == bt.Length) return bt[idx];
            if (bt[idx] == ByteType.NewSegment || bt[idx + 1] == ByteType.NewSegment)
                return ByteType.NewSegment;

            if (bt[idx] == ByteType.Modified || bt[idx + 1] == ByteType.Modified)
                return ByteType.Modified;

            return ByteType.None;
        }

        /// <summary>
        /// Repaints the whole control when focus leaves it, then lets the base class raise
        /// LostFocus.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            this.Invalidate();
            base.OnLostFocus(e);
        }

        /// <summary>
        /// Worker body that writes the selected rows as formatted text to a file. The argument
        /// array holds the path, then the formatting dialog. Progress calls carry cursors as user
        /// state while the work starts and ends. Text builds up in a StringBuilder, which is
        /// written out whenever it passes 500,000 characters. Cancellation stops the row loop, and
        /// the file keeps what was already written.
        /// </summary>
        void m_SaveToTextFileWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            object[] arguments = (object[])e.Argument;

            string sFilePath = (string)arguments[0];

            CopySelectionToFormattingDlg dlg = (CopySelectionToFormattingDlg)arguments[1];

            m_SaveToFileWorker.ReportProgress(0, Cursors.WaitCursor);
            Thread.Sleep(0);
            DateTime tmrStarted = System.DateTime.Now;
            m_SaveToFileWorker.ReportProgress(0, Cursors.AppStarting);

            var elapsed = DateTime.Now.Subtract(tmrStarted);
            double totalSeconds = elapsed.TotalSeconds;

            Thread.Sleep(0);

            if (!m_SaveToFileWorker.CancellationPending)
            {
                // Two spare slots after the line's data carry the begin and end offsets into
                // formatDataRow.
                byte[] lineBytes = new byte[this.BytesPerLine + 2];

                StringBuilder strToWrite = new StringBuilder(500 * 1000 + 200);

                System.IO.TextWriter writer = System.IO.File.CreateText(sFilePath);

                long startAddrMod = this.SelectedRange.StartRow;
                // The selection's column within its first line. Example: 16 bytes per line, start
                // address 37 on row 2 gives 5.
                int StartOffsetInChunk = (int)(this.SelectedRange.StartAddress - this.SelectedRange.StartRow * BytesPerLine);
                int EndOffsetInChunk = (int)(this.SelectedRange.EndAddress - this.SelectedRange.EndRow * BytesPerLine);
                long endAddrMod = this.SelectedRange.EndRow;

                // An end address of -1 means a single position, so only the start row is written
                // and it starts and ends at the same column.
                if ( this.SelectedRange.EndAddress == -1)
                {
                    EndOffsetInChunk = StartOffsetInChunk;
                    endAddrMod = startAddrMod;
                }

                var totalRows = endAddrMod - startAddrMod + 1;

                for (long i = 0; i < totalRows; i++)
                {
                    if (m_SaveToFileWorker.CancellationPending)
                    {
                        break;
                    }

                    // Each line is read from its own line-start address, so whole lines are read
                    // even when the selection begins mid-line.
                    long addressOfLine = this.BytesPerLine * (this.SelectedRange.StartRow + i);
                    
                    if (mms != null)
                    {
                        mms.Read(lineBytes, addressOfLine, (int)this.BytesPerLine);

                        if ((i % 10) == 0)
                        {
                            Thread.Sleep(0);
                        }

                        int beginOffset = 0;
                        int endOffset = 0;
                        if (i == 0)
                        {
                            beginOffset = StartOffsetInChunk;
                        }
                        if (i == endAddrMod - startAddrMod)
                        {
                            // Counts the bytes to leave off the end of the last line. Example: 16
                            // bytes per line, end address 50 on row 3 gives offset 2 and endOffset
                            // 13.
                            endOffset = this.BytesPerLine - EndOffsetInChunk - 1;
                        }
                        //I am using arrays slots after the data to pass there the beginning and endign offsets
                        lineBytes[(int)BytesPerLine] = (byte)beginOffset;
                        // Both offsets are stored as bytes, so they must fit in 0 to 255.
                        lineBytes[BytesPerLine + 1] = (byte)endOffset; ;
                        dlg.formatDataRow(lineBytes, addressOfLine, strToWrite, this.BytesPerLine, this.AddressViewMode, m_AddressLengthHex, m_AddressLengthDec);

                        if (strToWrite.Length > 500 * 1000)
                        {
                            Thread.Sleep(0);
                            writer.Write(strToWrite.ToString());
                            strToWrite.Remove(0, strToWrite.Length);
                            // Progress is reported only when the buffer is written out, as the
                            // share of rows done so far.
                            m_SaveToFileWorker.ReportProgress((int)((double)(i + 1) / (double)(totalRows) * 100));
                        }
                    }
                }

                if (strToWrite.Length > 0)
                {
                    writer.Write(strToWrite.ToString());
                    strToWrite.Remove(0, strToWrite.Length);

                    m_SaveToFileWorker.ReportProgress(100);
                }

                writer.Close();

            }
            m_SaveToFileWorker.ReportProgress(0, Cursors.Default);
            // The result message is set even when the work was cancelled. Cancel is then flagged
            // so the completion handler can tell the difference.
            e.Result = CommonGlobalization.Instance.Translate("Selection was saved to the file");

            if (m_SaveToFileWorker.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Showing the box gives it focus and moves a caret at position 2 back to 0. Hiding it
        /// returns focus to the list view. Nothing happens while no edit box exists.
        /// </summary>
        public void ShowEditBox(bool visibility)
        {
            if (this.m_dynamicEditBox != null)
            {
                this.m_dynamicEditBox.Visible = visibility;

                if (visibility)
                {
                    m_dynamicEditBox.Focus();
                    if (m_dynamicEditBox.SelectionStart == 2)
                    {
                        m_dynamicEditBox.SelectionStart = 0;
                    }
                }
                else
                {
                    userDrawnObjectListView1.Focus();
                }
            }
        }

        protected override void OnFontChanged(EventArgs e)
        {
            // Cached hover bitmaps were drawn with the old font, so they are disposed and the
            // cache is emptied.
            foreach(Bitmap bitmap in this.m_HoverBitmapsCache.Values)
            {
                bitmap.Dispose();
            }
            m_HoverBitmapsCache.Clear();
            this.m_ClipBoundsY = null;

            // The line height is recalculated before the base class raises FontChanged, so
            // handlers of that event see the new height.
            this.RecalculateLineHeight();
            base.OnFontChanged(e);
            // The children were scaled to the new font; docking places them again.
            this.PerformLayout();

            if (m_dynamicEditBox != null)
            {
                m_dynamicEditBox.Font = this.Font;
            }
            userDrawnObjectListView1.Font = this.Font;
            ResizeView(this.userDrawnObjectListView1.Width);
            // One large scroll step equals the number of visible lines, so a page click scrolls by
            // one screen.
            this.scrollBarEnhanced1.LargeChange = VisibleLines;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // The corner panel is shown only while the inner list view has a horizontal scroll
            // bar.
            panelCornerSquare.Visible = VSLV.NativeMethods.HasHorizontalScrollBar(userDrawnObjectListView1);
        }

        protected override void OnClientSizeChanged(EventArgs e)
        {
            base.OnClientSizeChanged(e);
            // Each client size change shows the edit box again and gives it focus.
            ShowEditBox(true);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
        }
    }
}
