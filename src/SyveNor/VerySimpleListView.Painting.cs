/*
 * Paints a virtual hex grid and keeps it in step with scrolling, resizing and view-mode changes.
 * The Paint handler of userDrawnObjectListView1 reads one screenful of bytes from mms, starting at
 * the row held in scrollBarEnhanced1.Value. It draws the address column and the data columns,
 * reusing formatted lines cached in m_CachedTextLines. Selections, bookmarks, named address
 * ranges, the text overlay and mapped structures are then layered on top. DrawSelectedRange and
 * RowGroupCol2Rectangle turn address ranges into pixels from the header rectangles, the horizontal
 * scroll offset, LineHeight, ClipBoundsY and m_CharacterGroupWidth. m_ToolTippedAreas is emptied
 * at the start of each paint and refilled by DrawBookmarks and DrawMappedAreas. Header clicks and
 * SetViewMode change how addresses and data are shown, then redraw and move the edit box back to
 * the selection.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using HexViewer;
using SyveNor.WinForms;


namespace SyveNor
{
    //Column Headers, scroll bar handling
    public partial class VerySimpleListView
    {
        /// <summary>
        /// Scrolling moves every cell, so the grid is redrawn and a visible edit box is moved to
        /// the selection start again, so it stays over the same byte.
        /// </summary>
        private void vScrollBar_ValueChanged(object sender, EventArgs e)
        {
            RedrawItems();

            if (
                 (m_dynamicEditBox != null) &&
                 m_dynamicEditBox.Visible
                )
            {
                ShowEditBox(this.SelectedRange.StartAddress, ActiveColumn);
            }
        }
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            // -1 is the "no selection" value that the Paint handler checks before drawing
            // selections, so leaving the control clears the highlight.
            this.SelectedRange.StartAddress = -1;
            RedrawItems();

            base.OnLeave(e);
        }
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);


            // The base handler runs first so the new size applies even when IgnoreEvents
            // suppresses the redraw and the edit-box repositioning.
            if (IgnoreEvents)
            {
                return;
            }

            RedrawItems();
            ShowEditBox(this.SelectedRange.StartAddress, ActiveColumn);
        }

        private void ResizeView(int NewWidth)
        {
        }
    }

    //Hex dispaly
    public partial class VerySimpleListView
    {
        /// <summary>
        /// Read by ApplyEmptyGridMessage; a null or empty message means no empty-grid text is
        /// shown.
        /// </summary>
        public string EmptyGridMessage
        {
            get 
            {
                return m_EmptyGridMessage;
            }
            set
            {
                m_EmptyGridMessage = value;
            }
        }
        public Font EmptyGridFont
        {
            get 
            { 
                return m_EmptyGridFont;
            }
            set
            {
                m_EmptyGridFont = value;
            }
        }
        public Color EmptyGridTextColor
        {
            get
            {
                return m_EmptyGridTextColor;
            }
            set
            {
                m_EmptyGridTextColor = value;
            }
        }

        /// <summary>
        /// Draws one data cell of a row. Col is the list-view column number (1 or 2, since column 0
        /// holds addresses), so Col - 1 indexes m_CharacterGroupWidth. Without decoration chunks
        /// the whole text is drawn in black at the cell origin. Otherwise chunks are drawn left to
        /// right, starting half a character in and moving one group width per chunk. Example:
        /// character width 8 and group width 20 put the chunks at X+4, X+24, X+44 until the offset
        /// reaches the cell width.
        /// </summary>
        private void pxHexViewer_DrawSubItem(long Row, int Col, Rectangle Bounds, Graphics g, SubitemTextInfo TextInfo)
        {
            var sub = Bounds;
            var Text = TextInfo.Text;
            //when no color is asssigned, it's black

            if ((null == TextInfo.LineDecorationInfo) ||
                (0 == TextInfo.LineDecorationInfo.Count))
            {
                g.DrawString(Text, Font, Brushes.Black, sub.X, sub.Y, new StringFormat());

                return;
            }
            var curX = sub.X + (int)(m_SingleCharacterSzie.Width / 2);
            var curY = sub.Y;
            float curXfloat = curX;
            StringFormat sf = new StringFormat();

            foreach (var chunk in TextInfo.LineDecorationInfo)
            {
                // Stops once the next chunk would start at or beyond the right edge of the cell,
                // because later chunks lie even further right.
                if (curXfloat - sub.X >= sub.Width)
                {
                    //too far to the right already, the collection is ordered in ascending X
                    break;
                }
                // A chunk either brings its own preformatted string or refers to a slice of the
                // line text; both use the font and brush chosen for the chunk's ByteType.
                if (null != chunk.FormattedString)
                {
                    g.DrawString(chunk.FormattedString,
                        ByteTypeFonts[chunk.ByteType],
                        ByteTypeBrushes[chunk.ByteType],
                        curXfloat,
                        curY,
                        sf);
                }
                else
                {
                    // Takes chunk.Length characters from StartCharIdx, with the length capped at
                    // the length of the whole line text.
                    string TempText = Text.Substring(chunk.StartCharIdx, Math.Min(Text.Length, chunk.Length));
                    g.DrawString(TempText,
                        ByteTypeFonts[chunk.ByteType],
                        ByteTypeBrushes[chunk.ByteType],
                        curXfloat,
                        curY,
                        sf);
                }
                curXfloat += m_CharacterGroupWidth[Col - 1];
            }
        }

        /// <summary>
        /// Clears the inner list view's empty message when there is no message or when rows exist.
        /// Otherwise it pushes the color, the font and then the text, so the message appears with
        /// the configured style.
        /// </summary>
        private void ApplyEmptyGridMessage()
        {
            if ((String.IsNullOrEmpty(EmptyGridMessage)) ||
                 (VirtualListSize > 0))
            {
                userDrawnObjectListView1.EmptyListMsg = null;
                return;
            }
            this.EmptyListForeColor = this.EmptyGridTextColor;
            userDrawnObjectListView1.EmptyListMsgFont = EmptyGridFont;
            userDrawnObjectListView1.EmptyListMsg = EmptyGridMessage;
        }
        /// <summary>
        /// Forwards to the overlay text color of the inner list view, so ApplyEmptyGridMessage's
        /// color assignment lands there.
        /// </summary>
        public Color EmptyListForeColor
        {
            get
            {
                return userDrawnObjectListView1.OverlayText.TextColor;
            }
            set
            {
                userDrawnObjectListView1.OverlayText.TextColor = value;
            }
        }
        private void userDrawnObjectListView1_Paint(object sender, PaintEventArgs e)
        {
            // Read once per paint and subtracted from the data-column header X positions so the
            // cells follow the horizontal scroll.
            var hScrollPos = VSLV.NativeMethods.GetScrollPosition(userDrawnObjectListView1, true);

            var sw = DateTime.Now;

            // Emptied before any early return, so a skipped or empty paint leaves no stale tooltip
            // regions; DrawBookmarks and DrawMappedAreas add the regions drawn in this pass.
            m_ToolTippedAreas.Clear();

            if (m_noPaintFlag)
            {
                return;
            }
            // With no rows, only the text overlay is drawn, in a rectangle shifted by the inner
            // list view's left edge and no wider than either client area.
            if (0 == VirtualListSize)
            {
                if (null != m_textOverlay)
                {
                    Rectangle r = new Rectangle(
                        this.ClientRectangle.X - userDrawnObjectListView1.ClientRectangle.Left,
                        this.ClientRectangle.Y,
                        Math.Min(this.ClientRectangle.Width, userDrawnObjectListView1.ClientRectangle.Width),
                        this.ClientRectangle.Height
                        );
                    m_textOverlay.Draw(null, e.Graphics, r);
                }
                return;
            }

            // Keeps an open go-to dialog informed of the data size and the current moving address
            // on every paint.
            if ((null != m_GoToDialog) && !m_GoToDialog.IsDisposed)
            {
                m_GoToDialog.setGridDimensions(mms.Size, this.SelectedRange.MovingAddress);
            }

            try
            {
                // Header rectangles of the address column (0) and the two data columns (1 and 2);
                // the data rectangles give only X, and the Y of each row is computed below.
                var r0 = VSLV.NativeMethods.GetHeaderRectangle(this.userDrawnObjectListView1, 0);
                var r1 = VSLV.NativeMethods.GetHeaderRectangle(this.userDrawnObjectListView1, 1);
                var r2 = VSLV.NativeMethods.GetHeaderRectangle(this.userDrawnObjectListView1, 2);

                System.Text.StringBuilder sb = new StringBuilder();
                // Builds the address format and the way it is split. Hex uses "X" with twice
                // m_AddressLengthHex digits split into 2-character units, so 4 gives "X8" and 4
                // units. Decimal repeats "000" m_AddressLengthDec times as a zero-padded custom
                // format split into 3-digit units, so 4 gives 12 digits and 4 units.
                int AddressLength = 3; //in characters
                int AddressLengthInUnits = m_AddressLengthDec; //in characters
                if (AddressViewMode.Hex == this.AddressViewMode)
                {
                    AddressLength = 2;
                    AddressLengthInUnits = m_AddressLengthHex;
                    sb.Append("X" + (m_AddressLengthHex * 2).ToString());
                }
                else
                {
                    for (int i = 0; i < m_AddressLengthDec; i++)
                    {
                        sb.Append("000");
                    }
                }
                string AddrFormat;
                // Changing the case of "X8" to "x8" makes .NET print lowercase hex digits; the
                // decimal format of zeros is not affected by either branch.
                if (EditControlTextCasing.UpperCase == UseUpperCaseForHex)
                {
                    AddrFormat = sb.ToString().ToUpper();
                }
                else
                {
                    AddrFormat = sb.ToString().ToLower();
                }


                // Clamps the first visible row to at most one past the last full row of data.
                // Example: 1000 bytes at 16 per line allows values up to 1000/16 + 1 = 63.
                scrollBarEnhanced1.Value = Math.Min(scrollBarEnhanced1.Value, mms.Size / m_BytesPerLine + 1);

                // Absolute byte address of the first visible row; row 10 at 16 bytes per line
                // starts at 160.
                var startAddr = ((long)scrollBarEnhanced1.Value) * m_BytesPerLine;
                // Bytes from the first visible row to the end of the data, capped at one
                // screenful; it limits the bookmark and named-range queries. Example: size 1000,
                // start row 60 (byte 960) and 30 visible lines give min(40, 480) = 40.
                var iMaxBytesInFrame = (int)Math.Min(mms.Size - scrollBarEnhanced1.Value * m_BytesPerLine, VisibleLines * m_BytesPerLine);
                // The frame holds whole lines for the visible rows, but no more than the rows left
                // up to the scroll bar maximum.
                var aFrame = new byte[m_BytesPerLine * Math.Min(VisibleLines, (long)(scrollBarEnhanced1.Maximum - scrollBarEnhanced1.Value))];

                ByteType[] Types;
                // Read fills aFrame and gives one ByteType per byte in Types; bytesRead, not the
                // frame length, decides where the line loop stops.
                var bytesRead = mms.Read(ref aFrame, startAddr, out Types);


                // r0 is the address-column cell of the current row. It starts just below
                // ClipBoundsY and is moved left by the horizontal scroll like the data cells.
                r0.Y = (int)ClipBoundsY + 1; //+1 to allow for borders
                r0.X = -VSLV.NativeMethods.GetScrollPosition(userDrawnObjectListView1, true);
                r0.Height = (int)LineHeight;

                int idx = 0;

                // Selections are drawn before the text so the characters stay on top of the
                // highlight.
                if (this.SelectedRange.StartAddress != -1)
                {
                    DrawSelections(e, this.SelectedRange.StartAddress, this.SelectedRange.EndAddress);
                }
                // On every paint with a selected row, up to 16 bytes at the selection start are
                // read and passed to OnEditedItemChanged together with the count actually read.
                if (this.SelectedRange.StartRow != -1)
                {
                    byte[] TempBytes = new byte[16];
                    ByteType[] Types1;
                    var count = mms.Read(ref TempBytes, this.SelectedRange.StartAddress, out Types1);
                    this.OnEditedItemChanged(this.SelectedRange.StartAddress,
                        TempBytes, count);
                }

                // idx is the offset of the current line inside aFrame. subrow is the number of
                // bytes left for this line, fewer than BytesPerLine on the last line of data. The
                // loop ends when no bytes remain or the line lies past VirtualListSize rows.
                for (int iLayoutLine = 0;
                    iLayoutLine < VisibleLines;
                    iLayoutLine++)
                {
                    var subrow = Math.Min(bytesRead - idx, (int)BytesPerLine);
                    var lineOffset =
                        (long)(scrollBarEnhanced1.Value + iLayoutLine) * m_BytesPerLine;
                    if (
                        (0 == subrow) ||
                        (lineOffset >= VirtualListSize * m_BytesPerLine)
                        )
                    {
                        break;
                    }
                    // The address text is drawn in fixed-size units separated by a
                    // quarter-character gap. Example with "X8": offset 0x1A0 gives "000001A0",
                    // drawn as "00", "00", "01", "A0", each 2.25 character widths apart.
                    var rowHex = lineOffset.ToString(AddrFormat);

                    int smallX = r0.X + (int)m_SingleCharacterSizeWithMargin.Width / 2;
                    for (int i = 0; i < AddressLengthInUnits; i++)
                    {
                        string s = rowHex.Substring(i * AddressLength, AddressLength);
                        e.Graphics.DrawString(s, Font, Brushes.Black, smallX, r0.Y);
                        smallX += (int)(m_SingleCharacterSzie.Width * (AddressLength + 0.25));
                    }
                    // The address cell of the row holding the selection start gets an orange
                    // outline.
                    if ((SelectedRange.StartRow == (scrollBarEnhanced1.Value + iLayoutLine)))
                    {
                        e.Graphics.DrawRectangle(Pens.Orange, r0);
                    }

                    SubitemTextInfo[] TextInfo;
                    // Formatted lines are cached by absolute line offset and reused as they are.
                    // Once more than 2048 lines are held, the whole cache is cleared before the
                    // new line is added, which keeps memory bounded while scrolling.
                    if (m_CachedTextLines.ContainsKey(lineOffset))
                    {
                        TextInfo = m_CachedTextLines[lineOffset];
                    }
                    else
                    {
                        if (m_CachedTextLines.Count > 2048)
                        {
                            m_CachedTextLines.Clear();
                        }
                        // The returned array is indexed by list-view column; entries 1 and 2 are
                        // used for the two data columns.
                        TextInfo = populateSubitemsWithFormattedText(aFrame, lineOffset, idx, subrow, Types);
                        m_CachedTextLines.Add(lineOffset, TextInfo);
                    }

                    // The cell for data column 1 on this row, shifted by the horizontal scroll and
                    // as wide as the column.
                    var r1Clone = new Rectangle(r1.X - hScrollPos, r0.Y, userDrawnObjectListView1.Columns[1].Width, (int)LineHeight);
                    pxHexViewer_DrawSubItem(lineOffset / BytesPerLine, 1, r1Clone, e.Graphics, TextInfo[1]);

                    // The second data column is drawn only when the settings show at least two
                    // data columns.
                    if (
                        (Settings.Instance.DataColumns >= 2)
                        )
                    {
                        var r2Clone = new Rectangle(r2.X - hScrollPos, r0.Y, userDrawnObjectListView1.Columns[2].Width, (int)LineHeight);

                        pxHexViewer_DrawSubItem(lineOffset / BytesPerLine, 2, r2Clone, e.Graphics, TextInfo[2]);
                    }

                    r0.Y += (int)LineHeight;

                    // Advances the frame offset by one line; lineOffset itself is recomputed from
                    // the scroll value and the line index.
                    idx += BytesPerLine;
                }

                // Bookmarks and named ranges are drawn after the text, on top of it, and only for
                // the addresses in this frame.
                DrawBookmarks(e, startAddr, iMaxBytesInFrame);

                DrawNamedAddressRanges(e, startAddr, iMaxBytesInFrame);

                if (null != m_textOverlay)
                {
                    Rectangle r = new Rectangle(
                        this.ClientRectangle.X - userDrawnObjectListView1.Left,
                        this.ClientRectangle.Y,
                        Math.Min(this.ClientRectangle.Width, userDrawnObjectListView1.ClientRectangle.Width),
                        this.ClientRectangle.Height
                        );

                    m_textOverlay.Draw(null, e.Graphics, r);
                }

                // Bookmark 0 of the scroll bar marks the selected rows. DrawBookmarks keeps the
                // existing range bookmarks at the front of the list, which keeps this cast on
                // index 0 valid after it swaps in another list.
                scrollBarEnhanced1.Bookmarks[0].Value = this.SelectedRange.StartRow;
                ((ValueRangeScrollBarBookmark)scrollBarEnhanced1.Bookmarks[0]).EndValue = this.SelectedRange.EndRow;
                DrawMappedAreas(e.Graphics);
                var swtotal = DateTime.Now.Subtract(sw);
            }
            catch (Exception ex)
            {
                // Any exception ends this paint pass with its message logged, so the grid may be
                // left partly drawn.
                LogServices.Log.LogThis("Paint: " + ex.Message, LogServices.eloglevel.error);
            }
        }
        /// <summary>
        /// Highlights the selection in each data column: the active column (ActiveColumn counts
        /// from 1, col from 0) gets the active background brush. The other column gets the inactive
        /// one, but only when two data columns are shown.
        /// </summary>
        private void DrawSelections(PaintEventArgs e,
            long StartAddress, long EndAddress)
        {
            // An end of -1 means a single-byte selection, so the range is reduced to the start
            // address.
            if (-1 == EndAddress)
            {
                EndAddress = StartAddress;
            }

            for (int col = 0; col < 2; col++)
            {
                if (col == (ActiveColumn - 1))
                {
                    DrawSelectedRange(e.Graphics,
                        m_SelectedActiveCellsBgBrush,
                        SelectedActiveCellBrush,
                        StartAddress, EndAddress, col);
                }
                else if (Settings.Instance.DataColumns >= 2)
                {
                    DrawSelectedRange(e.Graphics,
                        m_SelectedInactiveCellsBgBrush,
                        SelectedActiveCellBrush,
                        StartAddress, EndAddress, col);
                }
            }
        }
        /// <summary>
        /// Fills the address-column rows of every named range that overlaps the frame. All ranges
        /// share one brush and one pen, created from the default bookmark color on first use and
        /// cached under a fixed key.
        /// </summary>
        private void DrawNamedAddressRanges(PaintEventArgs e,
            long StartAddress, int Length)
        {
            if (null != this.NamedAddressRanges)
            {
                var m_RangeStatus = this.NamedAddressRanges.RangeInfo((UInt64)StartAddress, Length);
                foreach (var item in m_RangeStatus)
                {
                    var key = "$NamedAddressRanges$";

                    SolidBrush Brush;
                    if (PersistedBookmarks.Instance.BookmarkBrushes.ContainsKey(key))
                    {
                        Brush = PersistedBookmarks.Instance.BookmarkBrushes[key];
                    }
                    else
                    {
                        Brush = new SolidBrush(Color.FromArgb(Settings.Instance.DefalutBookmarkAlpha,
                            Settings.Instance.DefaultBookmarkColor));
                        PersistedBookmarks.Instance.BookmarkBrushes.Add(key, Brush);
                    }


                    Pen p;
                    if (PersistedBookmarks.Instance.BookmarkPens.ContainsKey(key))
                    {
                        p = PersistedBookmarks.Instance.BookmarkPens[key];
                    }
                    else
                    {
                        // The outline pen is 1.5 times as opaque as the fill, capped at 255: alpha
                        // 100 gives 150, and alpha 200 gives 255.
                        var penAlpha = (byte)Math.Min(1.5 * Settings.Instance.DefalutBookmarkAlpha, 255);
                        var bsh = new SolidBrush(
                            Color.FromArgb(penAlpha,
                            Settings.Instance.DefaultBookmarkColor));
                        p = new Pen(bsh, 2);
                        PersistedBookmarks.Instance.BookmarkPens.Add(key, p);
                    }
                    // Range ends are inclusive, so the last byte is start + length - 1.
                    DrawOccupiedAddressRange(e.Graphics,
                        Brush, p,
                        (long)item.m_StartAddress,
                        (long)(item.m_StartAddress + item.m_Length) - 1);
                }
            }
        }
        /// <summary>
        /// Syncs the scroll bar with the active bookmark set of this file, then draws the bookmarks
        /// in view.
        /// </summary>
        private void DrawBookmarks(PaintEventArgs e,
            long StartAddress, int Length)
        {
            //if there is an activebookmark defintion, use it at the scrollbars
            if ((PersistedBookmarks.Instance.ActiveBookmarks.BookmarksForScrollBar.ContainsKey(this.FileSpec)) &&
                 (scrollBarEnhanced1.Bookmarks != PersistedBookmarks.Instance.ActiveBookmarks.BookmarksForScrollBar[this.FileSpec])
               )
            {
                // Before switching to this file's scroll-bar bookmark list, the current range
                // bookmarks (such as the selection marker) are collected and inserted again at the
                // front, in their order, so index 0 still holds the selection marker.
                var hits = new List<ValueRangeScrollBarBookmark>();
                if (scrollBarEnhanced1.Bookmarks != null)
                {
                    foreach (var item in scrollBarEnhanced1.Bookmarks)
                    {
                        if (item is ValueRangeScrollBarBookmark)
                        {
                            hits.Add((ValueRangeScrollBarBookmark)item);
                        }
                    }
                }

                scrollBarEnhanced1.Bookmarks = PersistedBookmarks.Instance.ActiveBookmarks.BookmarksForScrollBar[this.FileSpec];
                //insert the hits into the beginning
                var z = 0;
                foreach (var item in hits)
                {
                    scrollBarEnhanced1.Bookmarks.Insert(z, item);
                    z++;
                }
            }

            // The scroll bar counts rows: each bookmark's mark goes to the row of its start.
            foreach (var mark in scrollBarEnhanced1.Bookmarks)
            {
                BookmarkItem bookmark;
                if (mark.Name != null && PersistedBookmarks.Instance.ActiveBookmarks.BookmarksByName != null &&
                    PersistedBookmarks.Instance.ActiveBookmarks.BookmarksByName.TryGetValue(mark.Name, out bookmark))
                {
                    // Integer division gives the row; a bookmark at 0x1234 with 16 bytes per line
                    // goes to row 0x123.
                    mark.Value = bookmark.StartAddress / m_BytesPerLine;
                }
            }

            //Paint bookmarks only for the current page being viewed
            var visibleBookmarks = HexViewer.PersistedBookmarks.Instance.ActiveBookmarks.GetBookmarksPerAddressRange(
                StartAddress, StartAddress + Length, this.FileSpec);
            if (visibleBookmarks != null)
            {
                foreach (var item in visibleBookmarks)
                {
                    SolidBrush Brush;

                    Brush = HexViewer.PersistedBookmarks.Instance.GetBookmarkBrush(item);
                    var Pen = HexViewer.PersistedBookmarks.Instance.GetBookmarkPen(item);

                    item.NeedsCacheRefresh = false;

                    // Bookmarks starting past the data are skipped; an end past the data is cut to
                    // the last byte, but the tooltip keeps the full stored range.
                    if (item.StartAddress < (mms.Length))
                    {
                        var endAddressThisPage = item.EndAddress;
                        if (item.EndAddress >= (mms.Length))
                        {
                            endAddressThisPage = mms.Length - 1;
                        }
                        // Clamped to 1..2 because only two data columns exist.
                        var DataCols = Settings.Instance.DataColumns;
                        if (DataCols < 1) { DataCols = 1; }
                        if (DataCols > 2) { DataCols = 2; }
                        for (int i = 0; i < DataCols; i++)
                        {
                            DrawSelectedRange(e.Graphics,
                                Brush, Pen,
                                item.StartAddress, endAddressThisPage, i);
                        }

                        // The address appears in hex and in grouped decimal, for example 4660
                        // gives "1234Hex/4,660Dec".
                        var t = new ToolTippedDisplayArea()
                        {
                            EndAddress = item.EndAddress,
                            StartAddress = item.StartAddress,
                            Text = "Bookmark: " + item.BookmarkName + " at address: " +
                                   string.Format("{0:X2}Hex/{0:###,##0}Dec", item.StartAddress)
                        };
                        m_ToolTippedAreas.Add(t);
                    }
                }
            }
        }

        /// <summary>
        /// Highlights every location of every mapped structure bound to this same stream object, in
        /// the first data column and also in the second when more than one is shown. Each location
        /// also adds a tooltip region covering its inclusive byte range.
        /// </summary>
        private void DrawMappedAreas(Graphics g)
        {
            foreach (var parser in StructureMapper.Instance.MappedStructures.Values)
            {
                foreach (var compiledStructure in parser)
                {

                    foreach (var location in compiledStructure.BoundLocations)
                    {
                        if (location.Stream == this.mms)
                        {
                            byte alpha;
                            System.Drawing.Color ResultingColor;
                            {
                                alpha = Settings.Instance.DefalutMappedStructureAlpha;
                                ResultingColor = Settings.Instance.DefaultMappedStructureColor;
                                var Brush = Common_HV_Settings.PensAndBrushes.Instance.GetBrush(ResultingColor, alpha);
                                // The outline is 127 + alpha/2, always more opaque than the fill
                                // for alpha below 255: alpha 64 gives 159, and 255 gives 254,
                                // which still fits a byte.
                                var Pen = Common_HV_Settings.PensAndBrushes.Instance.GetPen(ResultingColor, (byte)(127 + alpha / 2));

                                var t = new ToolTippedDisplayArea()
                                {
                                    EndAddress = location.BoundAddress + location.Size - 1,
                                    StartAddress = location.BoundAddress,
                                    Text = "Binded Structure: " + compiledStructure.Name + " at address: " +
                                           string.Format("{0:X2}Hex/{0:###,##0}Dec", location.BoundAddress)
                                };
                                m_ToolTippedAreas.Add(t);

                                DrawSelectedRange(g,
                                    Brush, Pen,
                                    location.BoundAddress, location.BoundAddress + location.Size - 1, 0);
                                if (Settings.Instance.DataColumns > 1)
                                {
                                    DrawSelectedRange(g,
                                        Brush, Pen,
                                        location.BoundAddress, location.BoundAddress + location.Size - 1, 1);
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Highlights the single byte under a drag (-1 means none) in each visible data column.
        /// </summary>
        private void DrawDraggedAddress(Graphics g)
        {
            if (m_DragOverAddress != -1)
            {
                var alpha = Settings.Instance.DefalutMappedStructureAlpha;
                // The fill alpha is 128 - alpha/2, so a stronger setting gives a fainter fill: 64
                // gives 96, and 255 gives 1. The pen keeps the full alpha.
                byte halfAlpha = (byte)(128 - (alpha / 2));
                var ResultingColor = Settings.Instance.DefaultMappedStructureColor;
                var Brush = Common_HV_Settings.PensAndBrushes.Instance.GetBrush(ResultingColor, halfAlpha);
                var Pen = Common_HV_Settings.PensAndBrushes.Instance.GetPen(ResultingColor, alpha);
                DrawSelectedRange(g,
                    Brush, Pen,
                    m_DragOverAddress, m_DragOverAddress, 0);
                if (Settings.Instance.DataColumns > 1)
                {
                    DrawSelectedRange(g,
                        Brush, Pen,
                        m_DragOverAddress, m_DragOverAddress, 1);
                }
            }
        }
        /// <summary>
        /// Fills the address-column rows spanned by an inclusive byte range; the pen argument is
        /// not drawn here.
        /// </summary>
        private void DrawOccupiedAddressRange(Graphics g,
            Brush Brush, Pen Pen,
            long StartAddress, long EndAddress
            )
        {
            // Rows are counted relative to the first visible row, so negative values lie above the
            // view and a range wholly above it draws nothing.
            var slines = (StartAddress / m_BytesPerLine - scrollBarEnhanced1.Value);
            var elines = (EndAddress / m_BytesPerLine - scrollBarEnhanced1.Value);
            if (slines < 0 && elines < 0)
            {
                return;
            }

            // The start is clamped to one row above the view and the end to a screenful past it,
            // which keeps the band height small. Example: 16 bytes per line at row 10 with bytes
            // 100..300 gives rows -4..8, drawn from -1 to 8.
            var slinesSafe = Math.Max(slines, -1);
            var elinesSafe = Math.Min(elines, slinesSafe + VisibleLines + 1);

            var r = VSLV.NativeMethods.GetHeaderRectangle(this.userDrawnObjectListView1, 0);
            r.Y = (int)LineHeight * (int)slinesSafe + (int)ClipBoundsY;
            r.X -= VSLV.NativeMethods.GetScrollPosition(userDrawnObjectListView1, true);
            r.Height = (int)LineHeight * (int)(elinesSafe - slinesSafe + 1);
            g.FillRectangle(Brush, r);
        }

        private Point? AdressToXY(long Address, int Column)
        {
            var slines = (long)(Address / m_BytesPerLine - scrollBarEnhanced1.Value);
            var col = (int)(Address % m_BytesPerLine);
            var scol = col / ContextMenuStripColumnViewMode.Instance(Column,Settings.Instance.FirstColumnViewMode,Settings.Instance.SecondColumnViewMode).Value.SizeInBytes;

            if (slines < 0)
            {
                return null;
            }
            // Lines start below the headers, and the columns move with the horizontal scroll.
            var startLow = (int)(slines * LineHeight + ClipBoundsY);

            var HeaderBnds = VSLV.NativeMethods.GetHeaderPositon(this.userDrawnObjectListView1, Column + 1);

            var startLeft = HeaderBnds.X - VSLV.NativeMethods.GetScrollPosition(userDrawnObjectListView1, true);

            // Moves right by whole groups, plus half a character and one pixel, matching the text
            // start used when the cells are drawn.
            startLeft += (int)(m_CharacterGroupWidth[Column] * scol) + (int)m_SingleCharacterSzie.Width / 2 + 1;

            var ret = new Point(startLeft, startLow);
            return ret;
        }
        /// <summary>
        /// Outlines and fills the inclusive range StartAddress..EndAddress in data column Column
        /// (counted from 0), measured in value groups of that column's current view mode.
        /// </summary>
        private void DrawSelectedRange(Graphics g, Brush Brush, Pen Pen,
            long StartAddress, long EndAddress, int Column)
        {

            var DataTypeSizeBytes = ContextMenuStripColumnViewMode.Instance(Column,Settings.Instance.FirstColumnViewMode,Settings.Instance.SecondColumnViewMode).Value.SizeInBytes;
            var slines = (StartAddress / m_BytesPerLine - scrollBarEnhanced1.Value);
            // Start and end become a visible row and a group index within the line. Example: 16
            // bytes per line, 1-byte groups, row 0 on top, range 0x13..0x45 gives start row 1
            // group 3 and end row 4 group 5.
            var scol = (int)(StartAddress % m_BytesPerLine) / DataTypeSizeBytes;

            var elines = (EndAddress / m_BytesPerLine - scrollBarEnhanced1.Value);
            var ecol = (int)(EndAddress % m_BytesPerLine) / DataTypeSizeBytes;


            if (slines < 0 && elines < 0)
            {
                return;
            }

            var slinesSafe = Math.Max(slines, -1);
            var elinesSafe = Math.Min(elines, slinesSafe + VisibleLines + 1);

            var arcAngle = 8;

            if (slinesSafe == elinesSafe)
            {
                var Rect = RowGroupCol2Rectangle((int)slinesSafe, scol, ecol, Column, ClipBoundsY, 0);
                // A one-row range is a single rounded rectangle, drawn only when its top lies
                // between 0 and the primary screen height.
                if ((Rect.Y <= Screen.PrimaryScreen.Bounds.Height) && (Rect.Y >= 0))
                {
                    HexViewer.Utils.DrawRoundedRectangle(g, Rect, arcAngle, Pen, Brush, HexViewer.Utils.CornerRounding.Top_Bottom);
                }
            }
            else
            {
                // penHalf holds the pen width rounded up; each rectangle is inset by it on every
                // side so the stroke stays inside the cells.
                var penHalf = (int)Math.Ceiling(Pen.Width);

                // Keeps the corner arcs no larger than half the control height.
                arcAngle = Math.Min(arcAngle, this.Bounds.Height / 2);

                Rectangle selection0;
                // The first row runs from the start group to the end of the line; if the start was
                // clamped above the view, the whole row is used instead.
                if (slinesSafe == slines)
                {
                    selection0 = RowGroupCol2Rectangle((int)slinesSafe, scol, BytesPerLine / DataTypeSizeBytes - 1, Column, ClipBoundsY, 0);
                }
                else
                {
                    selection0 = RowGroupCol2Rectangle((int)slinesSafe, 0, BytesPerLine / DataTypeSizeBytes - 1, Column, ClipBoundsY, 0);
                }
                selection0 = Rectangle.Inflate(selection0, -penHalf, -penHalf);

                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

                GraphicsPath myPath;

                myPath = new GraphicsPath();
                // The outline is traced with zero-length lines, which add single points, and two
                // arcs for the rounded top-left and bottom-right corners. CloseAllFigures then
                // joins the last point back to the first, giving a stepped shape.
                myPath.AddLine(new Point(selection0.X,
                    selection0.Y + selection0.Height),
                    new Point(selection0.X,
                        selection0.Y + selection0.Height));
                myPath.AddArc(selection0.X, selection0.Y, //X & Y
                             arcAngle, arcAngle, //height and width
                             180, 90); //start Angle, sweep Angle
                myPath.AddLine(new Point(selection0.X + selection0.Width,
                    selection0.Y),
                    new Point(selection0.X + selection0.Width,
                    selection0.Y));

                Rectangle selectionCommon;
                selectionCommon = RowGroupCol2Rectangle((int)slinesSafe + 1, 0, BytesPerLine / DataTypeSizeBytes - 1, Column, ClipBoundsY, 0);
                selectionCommon = Rectangle.Inflate(selectionCommon, -penHalf, -penHalf);
                // The middle block covers the full-width rows between the first and last rows;
                // inset height plus both insets equals one line. Example: rows 1 to 4 leave 4 - 1
                // - 1 = 2 middle rows.
                selectionCommon.Height = (int)((selectionCommon.Height + penHalf + penHalf) * (elinesSafe - slinesSafe - 1));

                myPath.AddLine(new Point(selection0.X + selection0.Width,
                    selectionCommon.Y + selectionCommon.Height),
                    new Point(selection0.X + selection0.Width,
                    selectionCommon.Y + selectionCommon.Height));

                Rectangle selection2;
                // The last row runs from group 0 to the end group; if the end was clamped below
                // the view, the whole row is used.
                if (elinesSafe == elines)
                {
                    selection2 = RowGroupCol2Rectangle((int)elinesSafe, 0, ecol, Column, ClipBoundsY, 0);
                }
                else
                {
                    selection2 = RowGroupCol2Rectangle((int)elinesSafe, 0, BytesPerLine / DataTypeSizeBytes - 1, Column, ClipBoundsY, 0);
                }
                selection2 = Rectangle.Inflate(selection2, -penHalf, -penHalf);

                myPath.AddLine(new Point(selection2.X + selection2.Width, selectionCommon.Y + selectionCommon.Height),
                    new Point(selection2.X + selection2.Width, selectionCommon.Y + selectionCommon.Height));

                myPath.AddArc(selection2.X + selection2.Width - arcAngle, selection2.Y + selection2.Height - arcAngle,
                    arcAngle, arcAngle, //height and width
                    0, 90);//start Angle, sweep Angle

                myPath.AddLine(new Point(selection2.X,
                    selection2.Y + selection2.Height),
                    new Point(selection2.X,
                    selection2.Y + selection2.Height));

                // This final point sits on the left edge, just above the middle block, so the
                // closing segment runs up to the first row's bottom-left point.
                myPath.AddLine(new Point(selection2.X,
                    selectionCommon.Y - penHalf - penHalf),
                    new Point(selection2.X,
                    selectionCommon.Y - penHalf - penHalf));

                myPath.CloseAllFigures();

                g.FillPath(Brush, myPath);

                g.DrawPath(Pen, myPath);
                myPath.Dispose();
            }
        }
        /// <summary>
        /// Scrolls the start row into view, moves the selection start there and, for a range longer
        /// than one byte, passes the range, the last byte index and the bytes per line to
        /// setAddressRange before redrawing.
        /// </summary>
        public void SelectRange(BookmarkItem range)
        {
            var miLst = range.StartAddress / m_BytesPerLine;

            EnsureVisible(miLst);
            SelectedRange.StartAddress = range.StartAddress;

            if (range.EndAddress != range.StartAddress)
            {
                SelectedRange.setAddressRange(range.StartAddress, range.EndAddress, (mms.Size - 1), BytesPerLine);
            }
            RedrawItems();
        }
        /// <summary>
        /// Pixel rectangle of groups StartGroup..EndGroup on a visible row of data column Col
        /// (counted from 0, hence header Col + 1). Example: group width 24 and character width 8
        /// with groups 2..4 start 52 pixels right of the column and span 72.
        /// </summary>
        private Rectangle RowGroupCol2Rectangle(int Row, int StartGroup, int EndGroup, int Col, float YOffset, int XOffset)
        {
            var r = VSLV.NativeMethods.GetHeaderRectangle(this.userDrawnObjectListView1, Col + 1);
            r.X -= VSLV.NativeMethods.GetScrollPosition(userDrawnObjectListView1, true);

            r.Y = (int)(Row * (int)LineHeight + YOffset);
            r.X += (int)(m_CharacterGroupWidth[Col] * StartGroup + m_SingleCharacterSzie.Width / 2) - XOffset;
            r.Width = (int)(m_CharacterGroupWidth[Col] * (EndGroup - StartGroup + 1));
            r.Height = (int)LineHeight;
            return r;
        }

        #region Dropdowns
        /// <summary>
        /// Clicking the address header switches between hex and decimal addresses. Clicking a data
        /// header advances that column's view mode to the next one and applies it; any click ends
        /// with a redraw.
        /// </summary>
        private void listViewHeader_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            switch (e.Column)
            {
                case 0:
                    {
                        if (AddressViewMode.Hex == this.AddressViewMode)
                        {
                            this.AddressViewMode = AddressViewMode.Decimal;
                        }
                        else
                        {
                            this.AddressViewMode = AddressViewMode.Hex;
                        }
                    }
                    break;
                case 1:
                case 2:
                    {
                        ContextMenuStripColumnViewMode.Instance(e.Column - 1,
                            Settings.Instance.FirstColumnViewMode,
                            Settings.Instance.SecondColumnViewMode)
                            .Next();
                        SetViewMode(e.Column);
                    }
                    break;
            }
            RedrawItems();
        }
        /// <summary>
        /// Setting a menu also shows or hides the alternate-data-streams menu item and its
        /// separator, depending on whether the menu is null.
        /// </summary>
        public ContextMenuStrip ADSContextMenu
        {
            set
            {
                alternateDataStreamsToolStripMenuItem.DropDown = value;
                ADSEnabled = null != value;
            }
        }
        public bool ADSEnabled
        {
            set
            {
                this.alternateDataStreamsToolStripMenuItem.Visible = value;
                this.ADStoolStripMenuItemSeparator.Visible = value;
            }
        }
        #endregion menu bar
        /// <summary>
        /// Applies the current view modes of both data columns on the UI thread. From another
        /// thread it queues itself with BeginInvoke and returns at once. Without a window handle it
        /// only logs a warning.
        /// </summary>
        public void SetViewModeThreadSafe()
        {
            if (this.Disposing || this.IsDisposed)
            {
                return;
            }
            if (this.InvokeRequired)
            {
                if (this.IsHandleCreated)
                {
                    //User controls may not have handles
                    var dg = new SetViewModeThreadSafeDelegate(SetViewModeThreadSafe);

                    this.BeginInvoke(dg);
                }
                else
                {
                    LogServices.Log.LogThis("SetViewModeThreadSafe - handle not created - cannot invoke",
                        LogServices.eloglevel.warning);
                }

                return;
            }
            SetViewMode(1);
            SetViewMode(2);
        }

        /// <summary>
        /// Applies the view mode of one data column (counted from 1). It hides the edit box and
        /// raises ShowEdtBoxIgnoreEvents while recomputing group widths, the header caption and the
        /// change event. Every path out of the method clears that flag again, except the thrown
        /// exception and the early disposed check.
        /// </summary>
        public void SetViewMode(int column)
        {
            if (this.Disposing || this.IsDisposed)
            {
                return;
            }

            var m = ContextMenuStripColumnViewMode.Instance(column - 1,
                Settings.Instance.FirstColumnViewMode,
                Settings.Instance.SecondColumnViewMode).Value;


            ShowEditBox(false);

            ShowEdtBoxIgnoreEvents = true;
            SetupCharacterGroupWidth();

            userDrawnObjectListView1.AllColumns[column].Text =
                ContextMenuStripColumnViewMode.Instance(column - 1,
                Settings.Instance.FirstColumnViewMode,
                Settings.Instance.SecondColumnViewMode).CurrentCaption;


            OnDataColumnViewModeChanged(m, column);

            // With IgnoreEvents set, the method stops after the layout updates, without
            // invalidating the control or showing the edit box again.
            if (IgnoreEvents)
            {
                ShowEdtBoxIgnoreEvents = false;
                return;
            }

            this.Invalidate();
            if (m_dynamicEditBox != null)
            {
                // Only the edit box of the active column follows the new mode. The group size is
                // mapped to LengthInBytes: 1, 2, 4 and 8 are accepted and any other size throws.
                if (column == ActiveColumn)
                {
                    LengthInBytes NewLength;
                    switch (ContextMenuStripColumnViewMode.Instance(column - 1,
                        Settings.Instance.FirstColumnViewMode,
                        Settings.Instance.SecondColumnViewMode).Value.SizeInBytes)
                    {
                        case 1: NewLength = LengthInBytes.ONE; break;
                        case 2: NewLength = LengthInBytes.TWO; break;
                        case 4: NewLength = LengthInBytes.FOUR; break;
                        case 8: NewLength = LengthInBytes.EIGHT; break;
                        default: throw new Exception("Invalid bytegroup length");
                    }

                    m_dynamicEditBox.EditStyle = m.Mode;
                    m_dynamicEditBox.Endian = m.Endianness;
                    m_dynamicEditBox.Length = NewLength;
                }
            }



            ShowEdtBoxIgnoreEvents = false;

            System.Threading.Thread.Sleep(0);
            // Shows the edit box again at the selection start, now with the new group width and
            // mode.
            ShowEditBox(this.SelectedRange.StartAddress, ActiveColumn);
        }

        /// <summary>
        /// Cell positions come from the header rectangles, so a width change needs a redraw and a
        /// new edit-box position.
        /// </summary>
        private void listViewHeader_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            ResizeView(1);
            RedrawItems();
            ShowEditBox(this.SelectedRange.StartAddress, ActiveColumn);
        }

        #region MouseEvents
        /// <summary>
        /// pxHexViewer_MouseDown handles the click first, so the redraw and the
        /// OnGridMouseClickRequest notification see the updated SelectedRange.
        /// </summary>
        private void userDrawnObjectListView1_MouseDown(object sender, MouseEventArgs e)
        {
            pxHexViewer_MouseDown(sender, e);
            RedrawItems();
            OnGridMouseClickRequest(this.SelectedRange);
        }
        #endregion mouse events

        /// <summary>
        /// Opens the font selection for the grid.
        /// </summary>
        private void fontToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.SelectFont();
        }


    }
}
