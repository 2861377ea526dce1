/*
 * Handles the hex view control's input: it sets up the control on load, turns mouse positions into
 * byte addresses, and responds to mouse, keyboard, drag-and-drop, context-menu and scrollbar
 * events. XY2Address is the shared core: hover, drag-over and tooltip logic all call it, then draw
 * a cached highlight bitmap through m_MouseHoverOverly. m_PreviousHoverAddress is shared state: it
 * limits redraws to moves onto a new address, and DragOver stores the last address in
 * m_DragOverAddress for DragDrop to bind. Selection export reads at most two lines into buffers
 * for a formatting dialog. Editing creates one numeric edit box on first use and reuses it.
 */
using System;
using System.Configuration;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using LogServices;
using SyveNor.WinForms;
using Common_Globalization;
using HexViewer;
using BrightIdeasSoftware;

namespace SyveNor {
	public partial class VerySimpleListView : UserControl {

		/// <summary>
		/// Setup order matters here: the popup window must exist before any drag-over uses it, and
		/// the per-column group sizes and groups-per-line are filled before OnFontChanged and
		/// SetMinimumColumnSizes run. The glyph set is built from the current font before that font
		/// is replaced by a regular-style copy.
		/// </summary>
		private void VerySimpleListView_Load(object sender, EventArgs e) {
			ApplyLanguage();
			m_ppw = new PopupWindow();

			ApplyDataColumnsCount();
			firstDataColumnViewModeToolStripMenuItem.DropDown = ContextMenuStripColumnViewMode.Instance(0, HexViewer.Settings.Instance.FirstColumnViewMode, HexViewer.Settings.Instance.SecondColumnViewMode);
			secondDataColumnViewModeToolStripMenuItem.DropDown = ContextMenuStripColumnViewMode.Instance(1, HexViewer.Settings.Instance.FirstColumnViewMode, HexViewer.Settings.Instance.SecondColumnViewMode);
			// Both column menus raise the same event type, but menu 0 routes to SetViewMode(1) and
			// menu 1 to SetViewMode(2), because list column 0 holds the addresses.
			ContextMenuStripColumnViewMode.Instance(0, HexViewer.Settings.Instance.FirstColumnViewMode, HexViewer.Settings.Instance.SecondColumnViewMode).ChangeColumnDisplayMode += VerySimpleListView_ChangeColumnDisplayMode;
			ContextMenuStripColumnViewMode.Instance(1, HexViewer.Settings.Instance.FirstColumnViewMode, HexViewer.Settings.Instance.SecondColumnViewMode).ChangeColumnDisplayMode += VerySimpleListView_ChangeColumnDisplayMode2;
			suspendFlag = true;
			findToolStripMenuItem.Enabled = false;
			goToToolStripMenuItem.Enabled = false;
			SelectedActiveCellsBgColor = Color.SteelBlue;
			SelectedActiveLastCellColor = Color.SteelBlue;
			SelectedActiveFirstCellColor = Color.SteelBlue;
			SelectedInctiveCellsBgColor = Color.LightSteelBlue;
			SelectedInactiveLastCellColor = Color.LightSteelBlue;
			SelectedInactiveFirstCellColor = Color.LightSteelBlue;
			try {
				string sval = ConfigurationManager.AppSettings.Get("DebugMessages");
				// Any value whose upper-cased form starts with "T", such as "true" or "t", turns
				// debug messages on. A missing value or a config read error leaves them off, and
				// the error is only logged.
				if (!string.IsNullOrEmpty(sval) && sval.ToUpper().StartsWith("T")) m_DebugMessages = true;
			} catch (Exception ex) {
				Log.LogThis("Canot access config file: " + ex.Message, eloglevel.error);
			}

            fgs = new FontLibrary.FontGlyphSet(this.Font);

            Font = new Font(Font, FontStyle.Regular);
			fontDialog1.AllowVerticalFonts = false;
			fontDialog1.ShowColor = true;
			fontDialog1.ShowEffects = false;
			scrollBarEnhanced1.Maximum = int.MaxValue;
			m_CharacterGroupSize[0] = ContextMenuStripColumnViewMode.Instance(0, HexViewer.Settings.Instance.FirstColumnViewMode, HexViewer.Settings.Instance.SecondColumnViewMode).Value.SizeInChars;
			m_CharacterGroupSize[1] = ContextMenuStripColumnViewMode.Instance(1, HexViewer.Settings.Instance.FirstColumnViewMode, HexViewer.Settings.Instance.SecondColumnViewMode).Value.SizeInChars;
			m_NumberOfCharacterGroupsPerLine[0] = GetNumberOfGroupsPerLine(0);
			m_NumberOfCharacterGroupsPerLine[1] = GetNumberOfGroupsPerLine(1);
			OnFontChanged(Font);
			SetMinimumColumnSizes();
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.EnableNotifyMessage, true);
			IgnoreEvents = false;
			this.AddressViewMode = AddressViewMode.Decimal;
			userDrawnObjectListView1.AllColumns[1].Text = ContextMenuStripColumnViewMode.Instance(0, HexViewer.Settings.Instance.FirstColumnViewMode, HexViewer.Settings.Instance.SecondColumnViewMode).CurrentCaption;
			userDrawnObjectListView1.AllColumns[2].Text = ContextMenuStripColumnViewMode.Instance(1, HexViewer.Settings.Instance.FirstColumnViewMode, HexViewer.Settings.Instance.SecondColumnViewMode).CurrentCaption;
			userDrawnObjectListView1.AllColumns[0].Width = userDrawnObjectListView1.AllColumns[0].MinimumWidth;
			userDrawnObjectListView1.AllColumns[1].Width = userDrawnObjectListView1.AllColumns[1].MinimumWidth;
			userDrawnObjectListView1.AllColumns[2].Width = userDrawnObjectListView1.AllColumns[2].MinimumWidth;
			ApplyEmptyGridMessage();
			ResizeView(0);
			// Runs the header-click handler with column index -1, so its logic runs once at load
			// without a real header click.
			ColumnClickEventArgs e3 = new ColumnClickEventArgs(-1);
			listViewHeader_ColumnClick(null, e3);
		}

		private void VerySimpleListView_ChangeColumnDisplayMode(object sender, ChangeColumnDisplayModeEventArgs data) {
			SetViewMode(1);
		}

		private void VerySimpleListView_ChangeColumnDisplayMode2(object sender, ChangeColumnDisplayModeEventArgs data) {
			SetViewMode(2);
		}

		private void userDrawnObjectListView1_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) {
			// Marking navigation and modifier keys as input keys makes the list view receive them
			// in its own key handling instead of WinForms using them for focus navigation.
			switch (e.KeyCode) {
				case Keys.ShiftKey:
				case Keys.ControlKey:
				case Keys.End:
				case Keys.Home:
				case Keys.Left:
				case Keys.Up:
				case Keys.Right:
				case Keys.Down:
				case Keys.Shift:
				case Keys.Control:
				e.IsInputKey = true;
				break;
			}
		}

		private void panelVScrollBar_Paint(object sender, PaintEventArgs e) {
		}

		public NamedAddressRanges NamedAddressRanges {
			get { return m_NamedAddressRanges; }
			set { this.m_NamedAddressRanges = value; }
		}

		public void AddBookmark() {
			// A start address of -1 means nothing is selected. An end address of -1 means only a
			// caret position, which becomes a one-byte bookmark.
			long startAddr = SelectedRange.StartAddress;
			if (startAddr == -1)
				return;
			int len = 0;
			BookmarkItem bookmarkItem = null;
			if (SelectedRange.EndAddress != -1) {  //not canceled
				// Inclusive length: a selection from 0x10 to 0x1F gives 16 bytes, so Add receives
				// 15. A selection from 0 to 1024 gives 1025 bytes and is refused.
				long selectionLen = SelectedRange.EndAddress - startAddr + 1;
				if (selectionLen > 1024) {
					MessageBox.Show(string.Format(CommonGlobalization.Instance.Translate("Bookmark cannot be longer than {0} bytes"), 1024), CommonGlobalization.Instance.Translate("Cannot insert bookmark"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				} else {
					len = (int)selectionLen;
				}
			} else {
				len = 1;
			}
			// The name is "B" followed by at least two uppercase hex digits: start 10 gives "B0A",
			// and start 0x1234 gives "B1234".
			String bookMarkName = "B" + startAddr.ToString("X2");
			try {
				// Add takes the length past the first byte: its range ends at start + length.
				bookmarkItem = PersistedBookmarks.Instance.ActiveBookmarks.Add(bookMarkName, this.FileSpec, startAddr, len - 1, "", Settings.Instance.DefaultBookmarkColor, Settings.Instance.DefalutBookmarkAlpha);
				RedrawItems();
			} catch (Exception exc) {
				MessageBox.Show(exc.Message, CommonGlobalization.Instance.Translate("Cannot create bookmarks"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			OnBookmarkAdded(FileSpec, bookmarkItem);
		}

		private void bookmarkSelectionToolStripMenuItem_Click(object sender, EventArgs e) {
			AddBookmark();
		}

		/// <summary>
		/// Translates a click at the view's coordinates to a view address. This address is always the beginning of a byte
		/// position within a byte-group displayed by the view. The if the click occcured in the char-column the column is not
		/// determined.
		/// </summary>
		/// <param name="X"></param>
		/// <param name="Y"></param>
		/// <param name="hScrolValue">Amount of horizontal scroll (in pixels).</param>
		/// <param name="Col">The column that was clicked: 0 - address, 1 - hex, 2 - character. </param>
		/// <param name="cellRectangle">Rectangle of the cell where the mouse events occured.</param>
		/// <returns>the view address of the byte or -1 for a click outside of the active data set</returns>
		private long XY2Address(int X, int Y, int hScrolValue, out int Col, out Int64 Row, out Rectangle cellRectangle) {
			Int64 result;
			Point p = new Point(X, Y);
			// HitTest supplies the row and column. X is then shifted by the horizontal scroll, so
			// later address math works in content coordinates. Rows above the scrollbar's top line
			// or below the visible window give -1 with an empty rectangle.
			HitTest(p, out Row, out Col);
			X = X + hScrolValue;
			if (Col < 0 || (Row - scrollBarEnhanced1.Value >= VisibleLines) || (Row - scrollBarEnhanced1.Value < 0)) {
				cellRectangle = new Rectangle();
				return -1;
			}

			int saveX;
			// In the address column, the X position of the first data column's header is used
			// instead of the mouse X, so hovering an address resolves to the first byte of that
			// row.
			if (Col ==0) {
				saveX = VSLV.NativeMethods.GetHeaderPositon(userDrawnObjectListView1,1).X;
				result = getClickedAddress(Row, 1, saveX);
			} else {
			    result = getClickedAddress(Row, Col, X);
			}

			// Addresses at or past the end of the stream count as outside the data.
			if (Col < 0 || result >= mms.Size) {
				cellRectangle = new Rectangle();
				return -1;
			}
			int DataGroupLength;
			Int64 firstDisplayedRow;
			int ByteGroupIndex;
			if (Col > 0) {  //columns are 1-based
				// Example: 16 bytes per line, 4-byte groups, address 43. The group index is (43 %
				// 16) / 4 = 2, the third group, and the rectangle covers only that group in the
				// visible row.
				DataGroupLength = ContextMenuStripColumnViewMode.Instance(Col - 1, HexViewer.Settings.Instance.FirstColumnViewMode, HexViewer.Settings.Instance.SecondColumnViewMode).Value.SizeInBytes;
				firstDisplayedRow = (Int64)((result / BytesPerLine) - scrollBarEnhanced1.Value);
				ByteGroupIndex = (int)(result % BytesPerLine) / DataGroupLength;
				cellRectangle = new Rectangle();
				// When the address's line is above the top visible line, the address is still
				// returned, but with an empty rectangle.
				if (firstDisplayedRow < 0)
					return result;
				if (firstDisplayedRow > Row + VisibleLines + 1)
					return result;
				cellRectangle = RowGroupCol2Rectangle((int)(Row - scrollBarEnhanced1.Value), ByteGroupIndex, ByteGroupIndex, Col - 1, this.ClipBoundsY + 4, hScrolValue);
			} else {
				cellRectangle = new Rectangle();
			}

			return result;
		}

		Bitmap GetHoverBitmap(ColumnDisplayMode cdm, Rectangle rec) {
			// One bitmap is cached per display mode. The size of the first rectangle seen for a
			// mode fixes its bitmap for every later use.
			if (m_HoverBitmapsCache.ContainsKey(cdm)) {
				return m_HoverBitmapsCache[cdm];
			}
			Bitmap bmp = new Bitmap(rec.Width, rec.Height + 3);
			using (Graphics g = Graphics.FromImage(bmp)) {
				using (SolidBrush backgroundBrush = new SolidBrush(Color.FromArgb(192, 255, 0))) {
					Pen pen = new Pen(Color.Goldenrod, 3);
                    // The frame is a 3-pixel goldenrod rounded outline with radius 8 and a
                    // transparent interior, so the cell content stays visible under the overlay.
                    Utils.DrawRoundedRectangle(g, new Rectangle(0, 0, rec.Width - 3, rec.Height + 3), 8, pen, Color.Transparent, Utils.CornerRounding.All);
                }
			}
			m_HoverBitmapsCache.Add(cdm, bmp);
			return bmp;
		}

		private void userDrawnObjectListView1_MouseMove(object sender, MouseEventArgs e) {
			// Hover handling pauses while DragOver runs, because both paths update the same
			// overlay and the same previous-address field.
			if (m_DragoverInProgress)
				return;
			if (string.IsNullOrEmpty(this.FileSpec) || mms == null)
				return;

			int col;
			Int64 row;
			Rectangle cellRectangle;
			float scroll = VSLV.NativeMethods.GetScrollPosition(userDrawnObjectListView1, true);
			long address = XY2Address(e.X, e.Y, (int)scroll,out col, out row, out cellRectangle);
			// Hot-item listeners are notified on every move, including -1 when the pointer leaves
			// the data.
			OnHotItemChanged(address, null, 0);
			// Work is done only when the pointer reaches a new address. Only data columns store
			// that address, so in the address column the tooltip is re-evaluated on each move.
			if (address >= 0 && address!=m_PreviousHoverAddress) {
				if (col==1 || col==2) {
					m_PreviousHoverAddress = address;
					if (Settings.Instance.ShowHotAddress) {
						// The highlight is shown only when the cell's right edge, after scrolling,
						// fits inside the client width. Overlay insets are measured from the
						// client's right and bottom edges.
						if (cellRectangle.X + cellRectangle.Width + (int)scroll <= userDrawnObjectListView1.ClientSize.Width) {
							var cdm = ContextMenuStripColumnViewMode.Instance(col - 1, HexViewer.Settings.Instance.FirstColumnViewMode, HexViewer.Settings.Instance.SecondColumnViewMode).Value;
							cellRectangle.Width += 3;
							m_MouseHoverOverly.Image = GetHoverBitmap(cdm, Rectangle.Inflate(cellRectangle, 2, 2));
							m_MouseHoverOverly.InsetX = userDrawnObjectListView1.ClientSize.Width - cellRectangle.X - cellRectangle.Width-(int)scroll;
							m_MouseHoverOverly.InsetY = userDrawnObjectListView1.ClientSize.Height - cellRectangle.Y - cellRectangle.Height + 1;
							userDrawnObjectListView1.RefreshOverlay(m_MouseHoverOverly);
						}
					}
					string tt = "";
					// Texts from all tool-tipped areas that contain the address are joined, one
					// per line. The tooltip is replaced, and its time stamped, only when the text
					// changes.
					foreach (ToolTippedDisplayArea dispArea in m_ToolTippedAreas) {
						if (address >= dispArea.StartAddress && address <= dispArea.EndAddress) {
							tt += dispArea.Text + "\n";
						}
					}
					if (tt != "") {
						if (tt != toolTip1.GetToolTip(userDrawnObjectListView1)) {
							toolTip1.SetToolTip(userDrawnObjectListView1, tt);
							lastTimeTooltip = DateTime.Now;
						}
					} else {
						toolTip1.SetToolTip(userDrawnObjectListView1, "");
					}
				} else if (col==0) {
					// Looks up the one-byte range at the row's first address. The tooltip appears
					// only when named ranges exist; otherwise it stays as it was.
					List<NamedAddressRange> matchingranges = this.NamedAddressRanges.RangeInfo((ulong)address, 1);
					string ttext = "";
					if (NamedAddressRanges.Count > 0) {
					    if (matchingranges.Count==0) {
					        ttext = CommonGlobalization.Instance.Translate("Unused disk area");
					    } else {
					        ttext = matchingranges[0].Name;
					    }
						if (AddressViewMode == AddressViewMode.Hex) {
							// The format follows the address mode: hex "{0:X2}" turns 255 into
							// "FF", and decimal "###,##0" turns 1234567 into "1,234,567" with the
							// culture's group separator.
							ttext = string.Format(CommonGlobalization.Instance.Translate("Address {0:X2} (hex) belongs to") + " " + ttext, address);}
						else {
						   ttext = string.Format(CommonGlobalization.Instance.Translate("Address {0:###,##0} (dec) belongs to") + " " + ttext, address);
						}
						if (ttext != toolTip1.GetToolTip(userDrawnObjectListView1)) {
							toolTip1.SetToolTip(userDrawnObjectListView1, ttext);
						}
					}
				}
			} else if (address < 0) {
				m_MouseHoverOverly.Image = null;
				userDrawnObjectListView1.RefreshOverlay(m_MouseHoverOverly);
			}
		}

		private void toolStripSeparator1_Click(object sender, EventArgs e) {

		}

		private void hexadecimalToolStripMenuItem_Click(object sender, EventArgs e) {
			this.AddressViewMode = AddressViewMode.Hex;
		}

		private void decimalToolStripMenuItem_Click(object sender, EventArgs e) {
			this.AddressViewMode = AddressViewMode.Decimal;
		}

		private void openFolderToolStripMenuItem_Click(object sender, EventArgs e) {
			if (!string.IsNullOrEmpty(m_FileSpec)) {
				try {
                    Utils.OpenFile(Path.GetDirectoryName(m_FileSpec));
				} catch (Exception exc) {
					MessageBox.Show(exc.Message, "Cannot open directory", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
		}

		public void SaveToFileOrClipboard(bool SaveToFile) {
			if (SelectedRange.StartAddress == -1) return; //no selection
			long saveLen = SelectedRange.EndAddress - SelectedRange.StartAddress + 1;
			if (SelectedRange.EndAddress == -1) saveLen = 1;
			// The export is capped at two lines of data. An end address of -1 means a single byte
			// at the caret.
			saveLen = Math.Min(saveLen, this.BytesPerLine * 2);
			if (saveLen > 0) {
				long startRow = SelectedRange.StartRow;
				// Offset of the first selected byte within its line. Example: 16 bytes per line
				// and a start of 0x13 give start row 1 and offset 3.
				int startOffsetBytes = (int)(SelectedRange.StartAddress - SelectedRange.StartRow * BytesPerLine);
				int endOffsetbytes;
				// When the selection spans more than two lines, the second exported line is taken
				// whole, ending at offset BytesPerLine - 1.
				if (SelectedRange.EndRow <= SelectedRange.StartRow + 1)  //within the same row or spanning 2 consequtive rows
					endOffsetbytes = (int)(SelectedRange.EndAddress - SelectedRange.EndRow * BytesPerLine);
				else
					endOffsetbytes = BytesPerLine - 1;
				long endRow = Math.Min(SelectedRange.EndRow, SelectedRange.StartRow + 1);  //we're only  copying 1 or 2 selected row at most.
				if (SelectedRange.EndAddress == -1) {
					endOffsetbytes = startOffsetBytes;
					endRow = startRow;
				}
				byte[][] buf;
				if (endRow > startRow) {
					buf = new byte[2][];
					// Each buffer holds one full line followed by two trailer bytes: the number of
					// unselected bytes before the selection and after it. Example: 16 bytes per
					// line and a selection from 0x13 to 0x25 give trailers (3,0) for row 1 and
					// (0,10) for row 2. The trailers are stored as bytes, so they hold while a
					// line is at most 256 bytes.
					buf[0] = new byte[(int)this.BytesPerLine + 2]; //2 is for the offset to pos0 and offset to last
					buf[1] = new byte[(int)this.BytesPerLine + 2];
				} else {
					buf = new byte[1][];
					buf[0] = new byte[(int)this.BytesPerLine + 2]; //2 is for the offset to pos0 and offset to last
				}
				StringBuilder formattedData = new StringBuilder((int)this.BytesPerLine * 2);
				try {
					int destBufIndex =0;
					// Whole lines are always read. The trailers, not the read length, mark which
					// bytes the dialog treats as selected.
					for (long row = startRow; row <= endRow; row++) {
						long rowStartAddr = this.BytesPerLine * row;
						if (mms != null) {
							mms.Read(buf[destBufIndex], rowStartAddr, (int)this.BytesPerLine);
							int offsetpos0 = 0;
							int offsetLast = 0;
							if (row == startRow) offsetpos0 = startOffsetBytes;
							if (row == endRow) offsetLast = (int)BytesPerLine - endOffsetbytes - 1;
							buf[destBufIndex][(int)BytesPerLine] = (byte)offsetpos0;
							buf[destBufIndex][(int)BytesPerLine + 1] = (byte)offsetLast;
						}
						destBufIndex++;
					}
				} catch (Exception exc) {
					this.Cursor = Cursors.Default;
					MessageBox.Show(CommonGlobalization.Instance.Translate("Operation cannot be completed for the following reason:") + "\r\n" + exc.Message, CommonGlobalization.Instance.Translate("Cannot Complete"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				// The dialog receives the address of the first exported line's start, the line
				// width, the address mode and lengths, and the active column, so its preview
				// matches the view.
				CopySelectionToFormattingDlg frm = new CopySelectionToFormattingDlg(buf, this.BytesPerLine * startRow, this.BytesPerLine, AddressViewMode, ActiveColumn, this.m_AddressLengthHex, this.m_AddressLengthDec, true);
				frm.DrawPreview();
				if (frm.ShowDialog() == DialogResult.OK) {
					if (SaveToFile) {
						SaveSelectionToFileAsText(frm);
					} else {
						copyToClipboard(frm);
					}
				}
				frm.Dispose();
			}
		}

		private void CopyToClipboardCustomFormaToolStripMenuItem_Click(object sender, EventArgs e) {
			SaveToFileOrClipboard(false);

		}

		private void saveSelectionToFileTextCustomFormatToolStripMenuItem_Click(object sender, EventArgs e) {
			SaveToFileOrClipboard(true);
		}

		private void ADScopySelectedADSToFileToolStripMenuItem_Click(object sender, EventArgs e) {

		}

		private void ADSaddEmptyADSToolStripMenuItem_Click(object sender, EventArgs e) {
		}

		private void ADSaddADSFromFileToolStripMenuItem_Click(object sender, EventArgs e) {
		}

		private void userDrawnObjectListView1_DoubleClick(object sender, EventArgs e) {
			initiateEditing();
		}

		private void initiateEditing() {
			// Editing needs the control to be editable, editing not suspended globally, and no
			// limited-editing mode.
			if (Editable && !HexViewer.Settings.Instance.EditingSuspended && !this.LimitedEditing) {
				// The edit box is created once, on the first edit, and then reused. Its width in
				// bytes comes from the active data column's group size, and only group sizes of 1,
				// 2, 4 or 8 bytes are accepted.
				if (m_dynamicEditBox == null) {
					ColumnDisplayMode cdm = ContextMenuStripColumnViewMode.Instance(ActiveColumn - 1, HexViewer.Settings.Instance.FirstColumnViewMode, HexViewer.Settings.Instance.SecondColumnViewMode).Value;
					LengthInBytes lib;
					switch (cdm.SizeInBytes) {
						case 1:
							lib = LengthInBytes.ONE;
							break;
						case 2:
							lib = LengthInBytes.TWO;
							break;
						case 4:
							lib = LengthInBytes.FOUR;
							break;
						case 8:
							lib = LengthInBytes.EIGHT;
							break;
						default:
							throw new Exception("Invalid bytegroup length");
					}
					// It is created off-screen at (-50, -50) with a 1x1 size, and AutosizeIt then
					// sets its real size.
					m_dynamicEditBox = NumericEditBox.Instantiate(cdm.Mode, lib, Color.Green, Color.Red, 1, cdm.Endianness, UseUpperCaseForHex, userDrawnObjectListView1.Font, userDrawnObjectListView1, new Rectangle(-50, -50, 1, 1));
					m_dynamicEditBox.AutosizeIt();
					m_dynamicEditBox.ExitAttempt += m_dynamicEditBox_ExitAttempt;
				} 
				m_dynamicEditBox.Left = -100; //the correct values will be applied later in vScrollBar_ValueChanged()
				// Shown with the focus, so typing goes to the box.
				ShowEditBox(true);
				vScrollBar_ValueChanged(null, null);
			}
		}
		private void insertOverwriteToolStripMenuItem_Click(object sender, EventArgs e) {
			InsertOverwrite();
		}

		private void cutToolStripMenuItem_Click(object sender, EventArgs e) {
			Cut();
		}

		private void copyToolStripMenuItem_Click(object sender, EventArgs e) {
			Copy();
		}

		private void pasteToolStripMenuItem_Click(object sender, EventArgs e) {
			Paste();
		}

		private void toolStripMenuItemEditsSeparatorAterPaste_Click(object sender, EventArgs e) {

		}

		private void userDrawnObjectListView1_DragOver(object sender, DragEventArgs e) {
			if (e.Data is OLVDataObject) {
				// Only a dragged CompiledMappedStructure over an open stream is considered.
				// Anything else from an object list view is refused.
				if (!(((OLVDataObject)e.Data).ModelObjects[0] is CompiledMappedStructure) || mms==null) {
					e.Effect = DragDropEffects.None;
					return;
				}
				CompiledMappedStructure structure = (CompiledMappedStructure)((OLVDataObject)e.Data).ModelObjects[0];
				if (!structure.Boundable) {
					string message = CommonGlobalization.Instance.Translate("<!--MappedStructures-->This structure cannot be bind to address.");
					// The refusal message is centered horizontally by its measured text width and
					// vertically by the popup's height, over this control in screen coordinates.
					Size size = TextRenderer.MeasureText(message, m_ppw.Font);
					Point p = this.PointToScreen(Point.Empty);
					m_ppw.Left = p.X + (this.Width - size.Width) / 2;
					m_ppw.Top = p.Y + (this.Height - m_ppw.Height) / 2;
					m_ppw.Text = message;
					m_ppw.Show();
					e.Effect = DragDropEffects.None;
					return;
				}
				// While this flag is set, MouseMove returns early. The finally block clears it on
				// every exit, including the early return for addresses outside the data.
				m_DragoverInProgress = true;
				try {
					try {
						Int64 row;
						int col;
						Rectangle cellRectangle = new Rectangle(1, 1, 1, 1);
						float scroll = -1;
						scroll = VSLV.NativeMethods.GetScrollPosition(userDrawnObjectListView1, true); 
						Point p = userDrawnObjectListView1.PointToClient(new Point(e.X, e.Y));
						long address = XY2Address(p.X, p.Y, (int)scroll,out col, out row, out cellRectangle);
						OnHotItemChanged(address, null, 0);
						if (address < 0 ) {
							return;
						}
						// m_DragOverAddress records the last distinct address hovered during the
						// drag, and DragDrop binds the structure to it.
						if (address >= 0 && address != m_PreviousHoverAddress) {
							m_PreviousHoverAddress = address;  // remember in any case (over different columns)
							m_DragOverAddress = address;
							if (cellRectangle.X + cellRectangle.Width+(int)scroll <= userDrawnObjectListView1.ClientSize.Width) {
								if (col>0) {
									ColumnDisplayMode cdm = ContextMenuStripColumnViewMode.Instance(col - 1, HexViewer.Settings.Instance.FirstColumnViewMode, HexViewer.Settings.Instance.SecondColumnViewMode).Value;
									m_MouseHoverOverly.Image = GetHoverBitmap(cdm, cellRectangle);
									m_MouseHoverOverly.InsetX = userDrawnObjectListView1.ClientSize.Width - cellRectangle.X - cellRectangle.Width - (int)scroll;
									m_MouseHoverOverly.InsetY = userDrawnObjectListView1.ClientSize.Height - cellRectangle.Y - cellRectangle.Height + 1;
									userDrawnObjectListView1.RefreshOverlay(m_MouseHoverOverly);
								} else {
									m_MouseHoverOverly.Image = null;
									userDrawnObjectListView1.RefreshOverlay(m_MouseHoverOverly);
								}
							}
						} else if (address < 0) {
							m_MouseHoverOverly.Image = null;
							userDrawnObjectListView1.RefreshOverlay(m_MouseHoverOverly);
						}

						if (col > 0) {
							string msg = CommonGlobalization.Instance.Translate("<!--MappedStructures-->Bind to Address");
							// Example: address 4660 gives "Bind to Address: 1234Hex/4,660Dec". The
							// popup follows the pointer in screen coordinates and is repainted
							// only when its text changes.
							m_ppw.Text = string.Format("  {0}: {1:X2}Hex/{1:###,##0}Dec ", msg, address);
							if (m_ppw.Visible) {
								m_ppw.Left = e.X + 11; m_ppw.Top = e.Y;
								if (m_ppw.Text != m_PrevText) { m_ppw.Invalidate(); m_PrevText = m_ppw.Text; }
							} else {
								m_ppw.Location = new Point(e.X + 7, e.Y);
								if (!m_ppw.Visible) m_ppw.Show();
							}
							// A link effect is set only over data columns.
							e.Effect = DragDropEffects.Link;
						}
					} catch (Exception exc) {
						// Errors while tracking the drag are swallowed, and they are logged only
						// when verbose logging is on.
						if (Settings.Instance.VerboseLogging)
							Log.LogThis("DragOverError: " + exc.Message, eloglevel.warning);
					}
				} finally {
					m_DragoverInProgress = false;
				}
			} else {   //dropping a file - OK to drop it anywhere in this plugin
				// File drops are accepted anywhere in the control.
				if (e.Data.GetDataPresent(DataFormats.FileDrop, false)) e.Effect = DragDropEffects.All;
				return;
			}
		}

		private void userDrawnObjectListView1_DragDrop(object sender, DragEventArgs e) {
			if (e.Data.GetDataPresent(DataFormats.FileDrop, false)) {  //opening a new file
				if (FileDropped != null) { FileDropped(e); }
			} else {  //d&d structure over data
				if (HexViewer.Settings.Instance.IsFileOpen) {
					m_ppw.Hide();
					// Binding happens only when a drag-over address was recorded. Resetting it to
					// -1 afterwards stops a later drop from reusing a stale address.
					if (m_DragOverAddress >= 0) {
						Point p = userDrawnObjectListView1.PointToClient(new Point(e.X, e.Y));
						RedrawItems();
						OnBindRequested(m_DragOverAddress);
						m_DragOverAddress = -1;
						RedrawItems();
					}
				}
			}
		}

		private void userDrawnObjectListView1_DragEnter(object sender, DragEventArgs e) {
			if (e.Data.GetDataPresent(DataFormats.FileDrop, false)) {
				e.Effect = DragDropEffects.All;
			} else {
				if (HexViewer.Settings.Instance.IsFileOpen) {
					// Non-file data gets a link effect only while a file is open.
					e.Effect = DragDropEffects.Link;
				}
			}
		}
		private void userDrawnObjectListView1_DragLeave(object sender, EventArgs e) {
			if (HexViewer.Settings.Instance.IsFileOpen) {
				// Clears the pending bind address and the popup, so leaving the control during a
				// drag cancels the bind.
				m_DragOverAddress = -1;
				m_ppw.Hide();
				RedrawItems();
			}
			OnHotItemChanged(-1, null, 0);
			m_MouseHoverOverly.Image = null;
			userDrawnObjectListView1.RefreshOverlay(m_MouseHoverOverly);
		}

		private void userDrawnObjectListView1_MouseLeave(object sender, EventArgs e) {
			// Resetting the remembered address makes re-entering over the same byte redraw the
			// highlight.
			m_PreviousHoverAddress = -1;
			m_MouseHoverOverly.Image = null;
			userDrawnObjectListView1.RefreshOverlay(m_MouseHoverOverly);
			OnHotItemChanged(-1, null, 0);
		}

		private void VerySimpleListView_Resize(object sender, EventArgs e) {
		}

		private void scrollBarEnhanced1_ValueChanged(object sender, EventArgs e) {
			RedrawItems();
			// A visible edit box is moved to the selection start in the active column after the
			// scroll, so it stays over its byte.
			if (m_dynamicEditBox != null && m_dynamicEditBox.Visible) {
				ShowEditBox(SelectedRange.StartAddress, ActiveColumn);
			}
		}

		private void scrollBarEnhanced1_ScrollBarToolTipNeeded(object sender, TooltipNeededEventArgs e) {
			// A missing stream, or one whose size is -1, gets no tooltip.
			if (Stream == null || Stream.Size == -1) {    //show no tooltip
				e.ToolTip = "";
				return;
			}
			// The selection's range mark is no bookmark: over it alone the address is shown.
			if (e.Bookmarks.Exists(m => !(m is ValueRangeScrollBarBookmark))) {
				string b = string.Format("Bookmark: {0}", e.Bookmarks[e.Bookmarks.Count - 1].Name);
				int bookmarkCount = 0;
				// Only real bookmarks are counted. When more than one lies under the pointer, the
				// total is added to the text.
				foreach (SyveNor.WinForms.ScrollBarBookmark bm in e.Bookmarks) {
					if (!(bm is ValueRangeScrollBarBookmark)) bookmarkCount++;
				}
				if (bookmarkCount > 1) {
					b += string.Format(" (multiple bookmarks under mouse pointer (total: {0}))", bookmarkCount);
				}
				e.ToolTip = b;
			} else {
				// Shows the first address of the line at the scroll value: value 10 with 16 bytes
				// per line gives "A0hex/160dec".
				e.ToolTip = string.Format("{0:X2}hex/{0:###,##0}dec", (long)(e.Value * BytesPerLine));
			}
		}
	}
}
