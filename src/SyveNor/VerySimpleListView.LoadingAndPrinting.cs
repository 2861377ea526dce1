/*
 * Loads a file, physical drive or volume into a stream on a worker thread and keeps the list view,
 * menus and printing in step with it. prepareData loops forever on the worker thread. Each pass
 * loads m_FileSpec into mms and sizes the virtual list. It then hands menu enabling to the UI
 * thread through setGuiMenusFromPrepareData, sets resetEvent, and sleeps until an interrupt
 * requests another load. Printing goes through the lazily built PrintMaster, whose line requests
 * are answered by getLineForPrinting from a 50-row cache. Edits in mms raise HistoryChanged, which
 * resizes the list and forwards the event to this control's own subscribers.
 */
namespace SyveNor
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;

    public partial class VerySimpleListView : UserControl, IDisposable
    {
        /// <summary>
        /// Lets the user pick a new font and applies it to both the inner list and this control.
        /// The column widths are then recomputed from that font, and the view is redrawn. Any
        /// exception from the dialog or the relayout is shown in a message box and is not rethrown.
        /// </summary>
        public void SelectFont()
        {
            try
            {
                fontDialog1.Font = this.Font;
                fontDialog1.AllowScriptChange = true;
                fontDialog1.AllowSimulations = true;
                fontDialog1.AllowVectorFonts = true;
                // Only fixed-pitch fonts are offered, so every character of a row has the same
                // width.
                fontDialog1.FixedPitchOnly = true;
                fontDialog1.FontMustExist = true;
                fontDialog1.ScriptsOnly = false;

                if (fontDialog1.ShowDialog() == DialogResult.OK)
                {
                    userDrawnObjectListView1.Font = fontDialog1.Font;
                    this.Font = fontDialog1.Font;
                    // The minimum widths must be recomputed before the loop below copies them into
                    // the column widths.
                    SetMinimumColumnSizes(); //to make sure that columns width also changes

                    // Only the columns at index 1 and 2 are reset to their new minimum width;
                    // column 0 keeps its current width.
                    for (int i = 1; i < 3; i++)
                    {
                        this.userDrawnObjectListView1.AllColumns[i].Width = this.userDrawnObjectListView1.AllColumns[i].MinimumWidth;
                    }

                    RedrawItems();

                    // Listeners are told about the change only after the layout and redraw are
                    // done, and only when the user confirmed with OK.
                    OnFontChanged(fontDialog1.Font);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Common_Globalization.CommonGlobalization.Instance.Translate("Cannot change font for the following reason:") + " \n" + ex.Message, Common_Globalization.CommonGlobalization.Instance.Translate("Cannot change font"),
                   MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void toolStripMenuItemSeparatorAfterFindAndGo_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The body is empty, so calls to it do nothing, although their message strings are still
        /// built by the callers.
        /// </summary>
        private void DEBUG_MESSAGE(string Message)
        {
        }

        #region IDisposable Members

        /// <summary>
        /// Public disposal runs the full path with disposing true.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            // The finalizer no longer needs to run, so Dispose(false) is not called a second time
            // by the destructor.
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Managed parts (components and the loader thread) are released only when disposing is
        /// true. The remaining resources are released on both paths, including the finalizer path.
        /// Any exception, even one from base.Dispose, is logged and swallowed, so disposal never
        /// throws to the caller.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            LogServices.Log.AddTraceAction(string.Format("VerySimpleList View: Dispose({0})", disposing));
            try
            {
                if (disposing)
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                    // loader is a thread. The loop in prepareData never returns by itself, so it
                    // is aborted here when still alive.
                    if (loader != null && loader.IsAlive)
                    {
                        loader.Abort();
                    }
                    loader = null;
                }

                if (fgs != null)
                {
                    fgs.Dispose();
                }
                // A cloned control leaves mms open; only a control with IsCloned false closes it.
                if (mms != null && !IsCloned)
                {
                    mms.Close();
                }

                HexViewer.PersistedBookmarks.Instance.DisposeBrushesAndPens(false);

                if (this.SelectedActiveCellBrush != null)
                {
                    this.SelectedActiveCellBrush.Dispose();
                }

                // Each font kept per byte type is disposed, and null entries are skipped. The same
                // is done below for the brushes.
                if (this.ByteTypeFonts != null)
                {
                    foreach (var font in this.ByteTypeFonts.Values)
                    {
                        if (font != null) { font.Dispose(); }
                    }
                }

                if (this.ByteTypeBrushes != null)
                {
                    foreach (var brush in this.ByteTypeBrushes.Values)
                    {
                        if (brush != null) { brush.Dispose(); }
                    }
                }

                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                LogServices.Log.AddTraceAction("Error while disposig VerySimle ListView: " + ex.Message);
            }
        }

        #endregion

        /// <summary>
        /// Destructor
        /// </summary>
        ~VerySimpleListView()
        {
            // The finalizer path skips components and the loader thread and releases only the
            // remaining resources.
            this.Dispose(false);
        }

        /// <summary>
        /// Does nothing when the go-to dialog was never created or is already disposed.
        /// </summary>
        public void CloseGotoDialog()
        {
            if (m_GoToDialog != null && !m_GoToDialog.IsDisposed)
            {
                m_GoToDialog.Close();
            }
        }

        /// <summary>
        /// Same guard as CloseGotoDialog, for the insert/overwrite dialog.
        /// </summary>
        public void CloseInsertOverWriteDialog()
        {
            if (m_InsertOverwriteDlg != null && !m_InsertOverwriteDlg.IsDisposed)
            {
                m_InsertOverwriteDlg.Close();
            }
        }

        /// <summary>
        /// Applies an undo or redo to mms, then refreshes the size, the scroll position and the
        /// drawing. The row to show is the action's start address divided by the bytes per line.
        /// For example, start address 100 with 16 bytes per line gives row 6.
        /// </summary>
        public void UndoRedo(UndoRedoRequestEventArgs e)
        {
            mms.UndoRedo(e);

            // The text line cache is emptied both before and after the size notification, so no
            // line cached while its handlers run is kept.
            this.m_CachedTextLines.Clear();
            OnFileSizeChanged(mms.Length);
            this.m_CachedTextLines.Clear();
            this.EnsureVisible(e.ActionItem.StartAddress / m_BytesPerLine);

            RedrawItems();
        }

        #region METHODS

        #region Multithreading

        /// <summary>
        /// Runs on the worker thread. Each pass loads m_FileSpec into mms unless suspendFlag is
        /// set, updates the list size and menus, sets resetEvent and raises the loaded event. A
        /// missing file, a failed load and an exception all still set resetEvent and raise that
        /// event. After each pass the thread blocks until it is interrupted, then clears
        /// suspendFlag and loads again.
        /// </summary>
        private void prepareData()
        {
            DateTime OpeningTime = DateTime.Now;
            System.IO.FileInfo fi = null;
            while (true)  //the flag was set in order to be able to reset the Stream and stream data
            {
                try
                {
                    DEBUG_MESSAGE("prepareData(): m_FileSpec=" + m_FileSpec);
                    // The error message is cleared at the start of each pass; only the catch block
                    // below sets it again.
                    m_ErrorMessage = "";
                    if (!suspendFlag)
                    {
                        OpeningTime = DateTime.Now;
                        // The control reports that it cannot be closed while a load is in
                        // progress; both the normal end and the catch block set this back to true.
                        this.CanBeClosed = false;

                        // A load is attempted only when the size is already known, the file
                        // exists, or the spec names a physical drive or volume. Otherwise the pass
                        // only signals completion, with fi still null.
                        if (FileSize != -1 || System.IO.File.Exists(m_FileSpec) || m_FileSpec.StartsWith(PHYSICAL_DRIVE_SIG) || m_FileSpec.StartsWith(VOLUME_SIG))
                        {
                            DEBUG_MESSAGE("prepareData(): m_FileSize = " + FileSize);
                            if (!suspendFlag)
                            {
                                // The size is read from the file system only for a regular file
                                // whose size is still -1. Drives, volumes and files of known size
                                // keep FileSize as it is, and fi stays null for them.
                                if (this.FileSize == -1 && !m_FileSpec.StartsWith(PHYSICAL_DRIVE_SIG) && !m_FileSpec.StartsWith(VOLUME_SIG))
                                {
                                    fi = new System.IO.FileInfo(m_FileSpec);
                                    this.FileSize = fi.Length;
                                    this.OnFileSizeChanged(FileSize);
                                }
                                else
                                {
                                    fi = null;
                                }

                                if (FileSize >= 0 || m_FileSpec.StartsWith(PHYSICAL_DRIVE_SIG) || m_FileSpec.StartsWith(VOLUME_SIG))
                                {
                                    // The stream is created once and reused on later passes, so
                                    // the HistoryChanged handler is attached only once.
                                    if (mms == null)
                                    {
                                        this.mms = new VeryGenericStream();
                                        mms.HistoryChanged += mms_HistoryChanged;
                                    }
                                    DEBUG_MESSAGE("prepareData(): Before mms.LoadFromFile()");
                                    // LoadFromFile returns false on failure; the reason is then in
                                    // mms.LastError and the list is emptied below.
                                    if (mms.LoadFromFile(m_FileSpec, 1, FileSize, ad))
                                    {
                                        DEBUG_MESSAGE("prepareData():  mms.LoadFromFile() - completed");

                                        // The size reported now is the stream's length after
                                        // loading, which replaces the value taken from FileInfo.
                                        OnFileSizeChanged(mms.Length);

                                        // suspendFlag is checked again after the load, because it
                                        // may have been set while the load was running; the
                                        // dimensions and menus are then left unchanged.
                                        if (!suspendFlag)
                                        {
                                            // The row count rounds up. For example, 33 bytes at 16
                                            // per line gives (33 + 15) / 16 = 3 rows.
                                            DEBUG_MESSAGE("prepareData():  mms.LoadFromFile() - set VirtulaListSize to:" + ((FileSize + m_BytesPerLine - 1) / BytesPerLine).ToString());
                                            this.SetListViewDimensions(mms.Size, this.BytesPerLine);
                                            setGuiMenusFromPrepareData(true);
                                        }
                                    }
                                    else
                                    {
                                        DEBUG_MESSAGE("prepareData(): mms.LastError = " + mms.LastError);
                                        // On a failed load the virtual list is set to zero rows
                                        // and the file-dependent menus are disabled.
                                        setVirtualListSize(0);
                                        setGuiMenusFromPrepareData(false);
                                    }
                                }
                                else
                                {
                                    setVirtualListSize(0);
                                    setGuiMenusFromPrepareData(false);
                                }
                            }
                        }
                    }
                    else
                    {
                        DEBUG_MESSAGE("There is Suspend Flag active");
                    }

                    //signal that operaion was completed
                    resetEvent.Set();

                    // resetEvent is set just before this, so a waiting thread may resume before
                    // these handlers run. fi is null for drives, volumes and known-size loads, and
                    // the exception argument is null on this path.
                    this.OnFileLoadedChanged(m_FileSpec, DateTime.Now.Subtract(OpeningTime), fi, null);
                    RedrawItems();
                    this.CanBeClosed = true;
                }
                catch (Exception ex)
                {
                    // An exception anywhere in the pass is logged, the control is made closable
                    // again, and the message is kept in m_ErrorMessage.
                    LogServices.Log.LogThis("Error Loading File: " + ex.Message, LogServices.eloglevel.normal);
                    this.CanBeClosed = true;

                    m_ErrorMessage = ex.Message;
                    // The text is passed as message and caption joined by '|', the form that
                    // setGuiMenusFromPrepareData splits to show a message box.
                    setGuiMenusFromPrepareData(false, ex.Message + "|" + Common_Globalization.CommonGlobalization.Instance.Translate("Cannot load") + " " + m_FileSpec);

                    //signal that operation was completed with error
                    resetEvent.Set();
                    OnFileLoadedChanged(m_FileSpec, DateTime.Now.Subtract(OpeningTime), fi, ex);
                    RedrawItems();
                }
                try
                {
                    // Sleep(-1) waits forever. The thread wakes only through Thread.Interrupt,
                    // which clears suspendFlag and starts the next pass, or ends through the Abort
                    // in Dispose.
                    System.Threading.Thread.Sleep(-1);   //User Abortion Happened
                }
                catch (System.Threading.ThreadInterruptedException )
                {
                    //User Continued
                    suspendFlag = false;
                    DEBUG_MESSAGE("Interrupt was called: suspendFlag=false;");
                }
            }   //while(true)
        }

        void mms_HistoryChanged(HistoryChangedEventArgs e)
        {
            // An edit, undo or redo can change the size: the rows and the selection's limit follow.
            SelectedRange.MaxValue = mms.Size - 1;
            // The row count rounds up. For example, a size of 33 with 16 bytes per line gives 3
            // rows, and MaxValue becomes 32.
            setVirtualListSize((mms.Size + BytesPerLine - 1) / BytesPerLine);
            OnFileSizeChanged(mms.Size);
            // The edit event from mms is forwarded to subscribers of this control's HistoryChanged
            // only after the list has been resized.
            this.OnHistoryChanged(e);
        }

        #endregion

        #endregion

        #region History

        #region Event
        [Description("Fires when Edit Action was perormed.")]
        [Category("Action")]
        public event HistoryChangedRequestHandler HistoryChanged;
        /// <summary>
        /// Raises HistoryChanged only when it has at least one subscriber.
        /// </summary>
        protected virtual void OnHistoryChanged(HistoryChangedEventArgs eargs)
        {
            if (HistoryChanged != null)
            {
                HistoryChanged(eargs);
            }
        }

        #endregion

        #endregion


        #region GUI Methods

        //particularly for keeping controls enabled only if file is loaded.
        //the main thread will call this method to set GUI Controls
        private void setGuiMenusFromPrepareData(bool value)
        {
            // A null error message means the menus are updated without showing a message box.
            setGuiMenusFromPrepareData(value, null);
        }

        /// <summary>
        /// Called from the worker thread. Off the UI thread it re-posts itself with BeginInvoke, so
        /// the worker does not wait. If the window handle does not exist yet, the update is only
        /// logged and is lost. On the UI thread it sets the global open flag, enables Find and Go
        /// To, and shows errorMessage. errorMessage must hold a '|' between the text and the
        /// caption, or parms[1] is out of range.
        /// </summary>
        private void setGuiMenusFromPrepareData(bool value, string errorMessage)
        {
            // Nothing is touched once the control is being disposed, because the posted call may
            // arrive after the controls are gone.
            if (this.Disposing || this.IsDisposed)
            {
                return;
            }
            if (this.InvokeRequired)
            {
                if (this.IsHandleCreated)
                    this.BeginInvoke(new setGuiMenusFromPrepareDataDelegate(setGuiMenusFromPrepareData), value, errorMessage);
                else
                    LogServices.Log.LogThis("setGuiMenusFromPrepareData - handle not created - cannot invoke", LogServices.eloglevel.important);
            }
            else
            {
                HexViewer.Settings.Instance.IsFileOpen = value;
                findToolStripMenuItem.Enabled = value;   //There is Find All and Find
                goToToolStripMenuItem.Enabled = value;
                if (errorMessage != null)
                {
                    var parms = errorMessage.Split('|');
                    MessageBox.Show(parms[0], parms[1],MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }
        #endregion

        #region PrintMaster

        /// <summary>
        /// PrintMaster is built on first read with the control's font, attached to the line-request
        /// handler, and starts with an empty print cache. Setting it to null makes the next read
        /// build a new one.
        /// </summary>
        public PrintMaster PrintMaster
        {
            get
            {
                if (m_printMaster == null)
                {
                    m_printMaster = new PrintMaster(this.Font);
                    m_printMaster.RequestFormattedLine += m_printMaster_RequestFormattedLine;
                    m_PrinterCashedLines.Clear();
                }
                return m_printMaster;
            }
            set
            {
                m_printMaster = value;
            }
        }

        /// <summary>
        /// Answers each line request from PrintMaster with the formatted text of that line, or null
        /// when there is none.
        /// </summary>
        void m_printMaster_RequestFormattedLine(object o, RequestFormattedLineEventArgs e)
        {
            e.Line = getLineForPrinting(e.LineNumber, e.SelectionOnly);
        }

        private string getLineForPrinting(int lineNumber, bool SelectionOnly)
        {
            if (mms == null) { return null; }

            //Optimized to read predefined number of lines
            //Because the sequential lines are asked for printing using the same hadle on the multiple thread
            //Thus we can read 50 lines and save 50*48 operations on consequent numbers
            if (m_PrinterCashedLines.ContainsKey(lineNumber))
            {
                return m_PrinterCashedLines[lineNumber];
            }

            //We are here the first time or dictionary has no such number
            m_PrinterCashedLines = new Dictionary<int, string>();

            long from = 0;
            long to = 0;
            if (SelectionOnly)
            {
                //SelectedRange.StartRow saved in the run of the program, and it is impossible to have negative here
                from = (long)lineNumber * BytesPerLine + SelectedRange.StartAddress;

                if (SelectedRange.EndAddress == -1 || SelectedRange.EndRow == -1)
                {
                    // With no selection end, to equals from and the method returns null below, so
                    // nothing is printed for that line.
                    to = from;      
                }
                else
                {
                    // The selection end address is inclusive, so the bound is one past it.
                    to = Math.Min(SelectedRange.EndAddress + 1, from + BytesPerLine * 50);
                }
            }
            else
            {
                from = (long)lineNumber * BytesPerLine;
                to = Math.Min(mms.Size , from + BytesPerLine * 50);
            }

            // An empty or inverted range produces no line.
            if (from >= to) { return null; }

            var row = new byte[to - from];
            ByteType[] BytesInfo;
            // bytesRead can be smaller than the buffer, and only that many bytes are turned into
            // lines below.
            int bytesRead = mms.Read (ref row, from, out BytesInfo);

            // z moves one row at a time inside the block. A last, short row is still formatted,
            // and FormatDataForPrint pads the bytes it lacks with spaces.
            for (int z = 0; z < bytesRead; z += BytesPerLine)
            {
                string line = "";
                line = FormatDataForPrint(row, from +z, z);

                // The dictionary is new for every block, so the keys from lineNumber upward cannot
                // collide.
                m_PrinterCashedLines.Add(lineNumber + z / BytesPerLine, line);
            }

            // The key is missing only when nothing was read, and then null is returned.
            if (m_PrinterCashedLines.ContainsKey(lineNumber))
            {
                return m_PrinterCashedLines[lineNumber];
            }
            else { return null; }
        }

        /// <summary>
        /// Builds one print line from the row that starts at OffsetInData in dataRow: the address
        /// of offsetAddress, a tab, then two data columns, each followed by a tab. Each column uses
        /// the view mode from the settings for first or second column, and positions past the end
        /// of dataRow become spaces.
        /// </summary>
        private string FormatDataForPrint(byte[] dataRow, long offsetAddress, int OffsetInData)
        {
            //Address
            var sb = new System.Text.StringBuilder();
            string format;
            // The hex width is twice m_AddressLengthHex. With 4 and upper case the format is
            // "{0:X8} ", so address 416 prints as "000001A0 ".
            if (this.AddressViewMode == AddressViewMode.Hex)
            {
                //When upper-case is not specified for hex - the letters are not capitalized - we need to get it done in here too  / No - there is user in hexviewer ([0][0][0][a] in either case)
                if (UseUpperCaseForHex == EditControlTextCasing.UpperCase)
                    format = "{0:X" + (m_AddressLengthHex << 1).ToString() + "} ";
                else
                    format = "{0:x" + (m_AddressLengthHex << 1).ToString() + "} ";
            }
            else
            {
                // The decimal width is three times m_AddressLengthDec zeros. With 3, address 416
                // prints as "000000416 ".
                format = "{0:" + new string('0', m_AddressLengthDec * 3) + "} ";
            }

            sb.Append(string.Format(format, offsetAddress));
            sb.Append('\t');

            //Data
            for (int i = 0; i < 2; i++)
            {
                // dRow starts zeroed for each column and holds the copied bytes that the text
                // modes decode.
                var dRow = new byte[this.BytesPerLine];
                string sAscii = "";
                var context = ContextMenuStripColumnViewMode.Instance(i, HexViewer.Settings.Instance.FirstColumnViewMode, HexViewer.Settings.Instance.SecondColumnViewMode).Value;
                switch (context.Mode)
                {
                    case HexViewerDataDispalyMode.Hexadecimal:
                        {
                            System.Text.StringBuilder sbx = new System.Text.StringBuilder();
                            // Groups of context.SizeInBytes are appended with a space. For
                            // example, 16 bytes per line with 4-byte groups gives 4 groups.
                            // Padding for missing groups collects in sbx and follows the printed
                            // groups, 2 characters per byte plus one space each.
                            for (int x = 0; x < (int)this.BytesPerLine; x += context.SizeInBytes)
                            {
                                // Only the first byte of a group is checked for presence before
                                // the whole group is converted.
                                if (dataRow.Length > x + OffsetInData)
                                {
                                    sb.Append(Converters.toHex(dataRow, x + OffsetInData, context.SizeInBytes, context.Endianness == Endianness.LittleEndian, HexViewer.Settings.Instance.ShowHexInUpperCase));
                                    sb.Append(' ');
                                }
                                else
                                {
                                    sbx.Append(new string(' ', context.SizeInBytes * 2 + 1));
                                }
                            }
                            sb.Append(sbx.ToString());
                            sb.Append('\t');
                        }
                        break;

                    case HexViewerDataDispalyMode.Binary:
                        {
                            System.Text.StringBuilder sbx = new System.Text.StringBuilder();
                            for (int x = 0; x < this.BytesPerLine; x++)
                            {
                                if (dataRow.Length > x + OffsetInData)
                                {
                                    // The binary digits from Convert.ToString are parsed as a
                                    // decimal number and padded by the custom format. For example,
                                    // byte 5 gives "101", then 101, then " 00000101". Missing
                                    // bytes take 9 spaces, the same width.
                                    sb.Append(int.Parse(Convert.ToString(dataRow[x + OffsetInData], 2)).ToString(" 00000000"));
                                }
                                else
                                {
                                    sbx.Append("         ");
                                }
                            }
                            sb.Append(sbx.ToString());
                            sb.Append('\t');
                        }
                        break;

                    case HexViewerDataDispalyMode.Decimal1:
                        {
                            System.Text.StringBuilder sbx = new System.Text.StringBuilder();
                            for (int x = 0; x < (int)this.BytesPerLine; x += context.SizeInBytes)
                            {
                                if (dataRow.Length > x + OffsetInData)
                                {
                                    // Each group is printed as an unsigned number in the format
                                    // chosen in the settings. Missing groups are padded to
                                    // context.SizeInChars plus one space.
                                    sb.Append(Converters.toUint(dataRow, x + OffsetInData, context.SizeInBytes, context.Endianness == Endianness.LittleEndian, HexViewer.Settings.Instance.UnsignedIntegerFormat.Value));
                                    sb.Append(' ');
                                }
                                else
                                {
                                    sbx.Append(new string(' ', context.SizeInChars + 1));
                                }
                            }
                            sb.Append(sbx.ToString());
                            sb.Append('\t');
                        }
                        break;

                    case HexViewerDataDispalyMode.Octal:
                        {
                            System.Text.StringBuilder sbx = new System.Text.StringBuilder();
                            for (int x = 0; x < (int)this.BytesPerLine; x += context.SizeInBytes)
                            {
                                if (dataRow.Length > x + OffsetInData)
                                {
                                    // Octal groups are always zero-padded, whatever the unsigned
                                    // format setting is. The padding for missing groups is
                                    // appended directly after the printed groups.
                                    sb.Append(Converters.toOctal(dataRow, x + OffsetInData, context.SizeInBytes, context.Endianness == Endianness.LittleEndian, UintFormat.ZeroPadded));
                                    sb.Append(' ');
                                }
                                else
                                {
                                    sb.Append(new string(' ', context.SizeInChars + 1));
                                }
                            }
                            sb.Append('\t');
                        }
                        break;
                    case HexViewerDataDispalyMode.Text_Ascii:
                        {
                            // Bytes outside the printable range 32 to 126 are flagged in bArray
                            // and printed as the replacement character from the settings.
                            // Printable bytes are decoded one at a time. For example, 0x41 prints
                            // "A " and 0x0A prints the replacement character followed by a space.
                            var bArray = new System.Collections.BitArray((int)this.BytesPerLine);
                            for (int x = 0; x < this.BytesPerLine; x++)
                            {
                                if (dataRow.Length > x + OffsetInData)
                                {
                                    if (dataRow[x + OffsetInData] < 32 || dataRow[x + OffsetInData] >= 127)
                                    {
                                        bArray[x] = true;
                                    }
                                    else
                                    {
                                        dRow[x] = dataRow[x + OffsetInData];
                                    }
                                }
                            }
                           
                            for (int x = 0; x < (int)this.BytesPerLine; x++)
                            {
                                if (bArray[x])
                                {
                                    sb.Append(HexViewer.Settings.Instance.NonAsciCharacterReplacement);
                                }
                                else
                                {
                                    sb.Append(System.Text.Encoding.ASCII.GetString(dRow, x, 1));
                                }
                                sb.Append(' ');
                            }
                            sb.Append('\t');
                        }
                        break;
                    // Copies the row into dRow and clears any byte-order mark pair found at an
                    // even offset. It then decodes the bytes as UTF-16 in the column's byte order
                    // and passes the text through fgs.ReplaceAbsent with '.'. Each character is
                    // followed by a space, so 16 bytes give 8 characters.
                    case HexViewerDataDispalyMode.Text_Unicode:
                        {
                            var sbx = new System.Text.StringBuilder();
                            for (int x = 0; x < (int)this.BytesPerLine; x++)
                            {
                                if (dataRow.Length > x + OffsetInData)
                                {
                                    dRow[x] = dataRow[x + OffsetInData];
                                }
                                else
                                {
                                    sbx.Append(" ");
                                }
                            }

                            if (ContextMenuStripColumnViewMode.Instance(i, HexViewer.Settings.Instance.FirstColumnViewMode, HexViewer.Settings.Instance.SecondColumnViewMode).Value.Endianness == Endianness.LittleEndian)
                            {
                                // The step of 2 keeps x + 1 inside dRow as long as BytesPerLine is
                                // even. FF FE is the little-endian byte-order mark and is cleared
                                // to two zero bytes.
                                for (int x = 0; x < dRow.Length; x += 2)
                                {
                                    if (dRow[x] == 0x00FF && dRow[x + 1] == 0x00fe)
                                    {
                                        dRow[x] = 0;
                                        dRow[x + 1] = 0;
                                    }
                                }
                                sAscii = fgs.ReplaceAbsent(System.Text.Encoding.Unicode.GetString(dRow), '.');
                            }
                            else
                            {//big endian
                                for (int x = 0; x < dRow.Length; x += 2)
                                {
                                    // FE FF is the big-endian byte-order mark and is cleared the
                                    // same way before decoding.
                                    if (dRow[x] == 0xFE && dRow[x + 1] == 0xFF)
                                    {
                                        dRow[x] = 0;
                                        dRow[x + 1] = 0;
                                    }
                                }
                                sAscii = fgs.ReplaceAbsent(System.Text.Encoding.BigEndianUnicode.GetString(dRow), '.');
                            }
                            sb.Append(' ');
                            for (int x = 0; x < sAscii.Length; x++)
                            {
                                sb.Append(sAscii[x]);
                                sb.Append(' ');
                            }
                            sb.Append('\t');
                        }
                        break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Syncs the print font and passes whether a selection exists (its end address is not -1)
        /// together with the file name.
        /// </summary>
        public void ShowPageSetup()
        {
            this.PrintMaster.Font = this.Font;
            this.PrintMaster.ShowPageSetup(this.SelectedRange.EndAddress != -1 , this.m_FileSpec);
        }


        private void toolStripMenuItemSelectAll_Click(object sender, EventArgs e)
        {
            SelectAll();
        }

        /// <summary>
        /// Selects every byte of the stream and redraws. For example, a stream of 1000 bytes gives
        /// the range 0 to 999. An empty stream changes nothing.
        /// </summary>
        public void SelectAll()
        {
            //What if the already selected all?
            if (mms != null && SelectedRange.StartAddress != mms.Size - 1 && SelectedRange.StartAddress != 0)
            {
                SaveGridPositionForUndo();
            }

            if (mms != null && mms.Size > 0)
            {
                SelectedRange.setAddressRange(0, mms.Size - 1
                                                , mms.Size - 1, (int)BytesPerLine);

                RedrawItems();
            }
        }

        private void toolStripMenuItemSaveSelectionToFileBinary_Click(object sender, EventArgs e)
        {
            SaveSelectionToFileAsBinary();
        }

        /// <summary>
        /// Copies the selected rows, formatted by dlg, to the clipboard. Each row is read with two
        /// extra trailing bytes that tell formatDataRow how many bytes to skip at the start and at
        /// the end. Selections over 10000 rows first ask for confirmation. Errors are shown in a
        /// message box, and the cursor is restored in every case.
        /// </summary>
        private void copyToClipboard(CopySelectionToFormattingDlg dlg)
        {
            // The range is inclusive, so start 10 and end 19 give 10 bytes. An end address of -1
            // means only the start cell is selected, which counts as one byte.
            var fileSize = SelectedRange.EndAddress - SelectedRange.StartAddress + 1;
            if (SelectedRange.EndAddress == -1) { fileSize = 1; }  //1 Byte - if we select last cell +1 overflab it is allowed

            if (fileSize > 0)
            {
                try
                {
                    this.Cursor = Cursors.WaitCursor;
                    long firstrow = SelectedRange.StartRow;
                    // This is the offset of the first selected byte within its row. For example,
                    // start address 37 in row 2 at 16 per line gives 37 - 32 = 5.
                    int posInFirstRow = (int)(SelectedRange.StartAddress - (SelectedRange.StartRow * BytesPerLine));
                    // This is the offset of the last selected byte within its row. For example,
                    // end address 70 in row 4 gives 70 - 64 = 6, so 16 - 6 - 1 = 9 bytes are
                    // trimmed after it.
                    int posInLastRow = (int)(SelectedRange.EndAddress - (SelectedRange.EndRow * BytesPerLine));
                    long lastrow = SelectedRange.EndRow;

                    // A single-cell selection is treated as one row that starts and ends at the
                    // start position.
                    if (SelectedRange.EndAddress == -1) { posInLastRow = posInFirstRow; lastrow = firstrow; }

                    // The two bytes after the row data carry the start and stop positions, so a
                    // position must fit in a byte.
                    var rowData = new byte[BytesPerLine + 2];
                    var sb = new System.Text.StringBuilder(200000);

                    if (lastrow - firstrow > 10000 && dlg != null)
                    {
                        var confirm = new SyveNor.HexViewerControl.ConfirmCopyDialog(lastrow - firstrow);
                        var confirmCopyValue = confirm.ShowDialog();
                        confirm.Dispose();
                        // OK continues the copy, Cancel stops it, and Yes saves the selection to a
                        // text file instead.
                        switch (confirmCopyValue)
                        {
                            case DialogResult.OK:
                                break;  //continue
                            case DialogResult.Cancel:
                                return;
                            case DialogResult.Yes:
                                this.SaveSelectionToFileAsText(dlg);
                                return;
                        }
                    }
                    //------------------------------------------
                    for (var row = firstrow; row <= lastrow; row++)
                    {
                        var offset = BytesPerLine * row;
                        if (mms != null)
                        {
                            // Each pass reads exactly one full row at its row offset into the
                            // start of rowData.
                            mms.Read(rowData, offset, (int)BytesPerLine);
                            var startPos = 0;
                            var stopPos = 0;

                            if (row == firstrow)
                            {
                                startPos = posInFirstRow;
                            }

                            // Rows between the first and the last keep both positions at 0, so
                            // they are copied whole.
                            if (row == lastrow)
                                stopPos = (int)BytesPerLine - posInLastRow - 1;

                            rowData[BytesPerLine] = (byte)startPos;
                            rowData[BytesPerLine + 1] = (byte)stopPos;

                            dlg.formatDataRow(rowData, offset, sb, BytesPerLine, this.AddressViewMode, m_AddressLengthHex, m_AddressLengthDec);
                        }
                    }
                    //------------------------------------------

                    if (sb.Length > 0)
                    {
                        bool success = false;
                        int tries = 0;

                        // Setting the clipboard is attempted up to 4 times, 20 ms apart, because
                        // the clipboard can be held open by another process.
                        while (!success && tries < 4)
                        {
                            try
                            {
                                System.Windows.Forms.Clipboard.Clear();
                                System.Windows.Forms.Clipboard.SetText(sb.ToString());
                                success = true;
                            }
                            catch (Exception)
                            {
                                tries++;
                                System.Threading.Thread.Sleep(20);
                            }
                        }
                        if (!success)
                        {
                            // This exception is caught by the general handler below and shown in a
                            // message box.
                            throw new Exception("Cannot copy to Clipboard");
                        }
                    }
                }
                catch (OutOfMemoryException)
                {
                    // Very large selections can exhaust memory while the text is being built; the
                    // user is told, and nothing is copied.
                    this.Cursor = Cursors.Default;
                    System.Windows.Forms.MessageBox.Show(Common_Globalization.CommonGlobalization.Instance.Translate("There is not enough memory to complete operation."), Common_Globalization.CommonGlobalization.Instance.Translate("Out Of Memory Exception"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                }
                catch (Exception ex)
                {
                    this.Cursor = Cursors.Default;
                    System.Windows.Forms.MessageBox.Show(Common_Globalization.CommonGlobalization.Instance.Translate("Out Of Memory Exception") + "\r\n" + ex.Message, Common_Globalization.CommonGlobalization.Instance.Translate("Cannot Complete"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                finally
                {
                    // Runs on every exit, including the early returns from the confirmation
                    // dialog.
                    this.Cursor = Cursors.Default;
                }
            }
        }

        public void ShowPrintPreview()
        {
            // Setting PrintMaster to null forces the getter to build a fresh instance, which also
            // empties the stale lines of the print cache.
            this.PrintMaster = null;
            this.PrintMaster.Font = this.Font;
            // The user's page range is saved here so it can be restored after the preview.
            var OldPrintRange = this.PrintMaster.PrinterSettings.PrintRange;
            var OldFromPage = this.PrintMaster.PrinterSettings.FromPage;
            var OldToPage = this.PrintMaster.PrinterSettings.ToPage;
            this.PrintMaster.PrinterSettings.PrintRange = System.Drawing.Printing.PrintRange.SomePages;
            this.PrintMaster.PrinterSettings.FromPage = 1;
            // The preview is limited to pages 1 to 10.
            this.PrintMaster.PrinterSettings.ToPage = 10;

            this.PrintMaster.ShowPrintPreview(this.SelectedRange.EndAddress != -1, this.m_FileSpec); //SELECTED RANGE IS BEING CHANGED BY USER TOO!

            // The saved range is restored, so the preview's page limit does not carry over to
            // later printing.
            this.PrintMaster.PrinterSettings.PrintRange = OldPrintRange;
            this.PrintMaster.PrinterSettings.FromPage = OldFromPage;
            this.PrintMaster.PrinterSettings.ToPage = OldToPage;

        }

        /// <summary>
        /// Syncs the print font, then opens the printer settings with the selection flag and file
        /// name.
        /// </summary>
        public void ShowPrinterSettings()
        {
            this.PrintMaster.Font = this.Font;
            this.PrintMaster.ShowPrinterSettings(this.SelectedRange.EndAddress != -1, this.m_FileSpec);
        }
        #endregion PrintMaster

        private void bytesLineToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Recomputes every menu item's state each time the context menu opens, from the address
        /// mode, the global open flag, the selection, bytes per line, whether the source is a
        /// drive, and the editing flags.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            hexadecimalToolStripMenuItem.Checked = m_AddressViewMode == AddressViewMode.Hex;
            decimalToolStripMenuItem.Checked = m_AddressViewMode == AddressViewMode.Decimal;

            goToToolStripMenuItem.Enabled = HexViewer.Settings.Instance.IsFileOpen;
            findToolStripMenuItem.Enabled = HexViewer.Settings.Instance.IsFileOpen;
            // StartRow is -1 when nothing is selected, which disables the selection-based items.
            saveSelectionToFileBinaryToolStripMenuItem.Enabled = SelectedRange.StartRow != -1 ;
            bookmarkSelectionToolStripMenuItem.Enabled = SelectedRange.StartRow != -1;
            copySelectedLinesToClipboardToolStripMenuItem.Enabled = SelectedRange.StartRow != -1;

            toolStripMenuItem8BytesPerLine.Checked = this.BytesPerLine == 8;
            toolStripMenuItem16BytesPerLine.Checked = this.BytesPerLine == 16;
            toolStripMenuItem32BytesPerLine.Checked = this.BytesPerLine == 32;

            // Folder and open-with actions are hidden for drives and volumes, when no file spec is
            // set, and under limited editing.
            openFolderToolStripMenuItem.Visible = !isPhysicalDrive() && !string.IsNullOrEmpty(m_FileSpec) && !LimitedEditing;
            openFileWithToolStripMenuItem.Visible = !isPhysicalDrive() && !string.IsNullOrEmpty(m_FileSpec) && !LimitedEditing;

            // The edit items are enabled only when they are visible and a selection start exists
            // as well.
            bool enable = HexViewer.Settings.Instance.IsFileOpen && Editable && !HexViewer.Settings.Instance.EditingSuspended && SelectedRange.StartAddress >= 0 && !LimitedEditing;

                insertOverwriteToolStripMenuItem.Visible = HexViewer.Settings.Instance.IsFileOpen && Editable && !HexViewer.Settings.Instance.EditingSuspended && !LimitedEditing;
                cutToolStripMenuItem.Visible = HexViewer.Settings.Instance.IsFileOpen && Editable && !HexViewer.Settings.Instance.EditingSuspended && !LimitedEditing;
                pasteToolStripMenuItem.Visible = HexViewer.Settings.Instance.IsFileOpen && Editable && !HexViewer.Settings.Instance.EditingSuspended && !LimitedEditing;

            insertOverwriteToolStripMenuItem.Enabled = enable;
            cutToolStripMenuItem.Enabled = enable;
            pasteToolStripMenuItem.Enabled = enable;

            var hasSelection = SelectedRange.StartAddress >= 0;
            // Copy is enabled only when a file is open and a selection start exists.
            copyToolStripMenuItem.Enabled = !HexViewer.Settings.Instance.IsFileOpen ? false : hasSelection ? true : false;

            // The separator is shown or hidden together with the insert/overwrite item.
            toolStripMenuItemSeparatorAfterInsOvr.Visible = insertOverwriteToolStripMenuItem.Visible;
        }

        /// <summary>
        /// True when the spec starts with the physical drive or the volume signature; a null spec
        /// gives false.
        /// </summary>
        public bool isPhysicalDrive()
        {
            return m_FileSpec != null && (m_FileSpec.StartsWith(PHYSICAL_DRIVE_SIG) || m_FileSpec.StartsWith(VOLUME_SIG));
        }

        /// <summary>
        /// Gives outside code access to this control's context menu.
        /// </summary>
        public ContextMenuStrip ContextMenuStripVSLV
        {
            get { return this.contextMenuStrip1; }
        }

    }
}
