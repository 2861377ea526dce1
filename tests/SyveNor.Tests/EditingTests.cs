/*
 * Drives the hex view as a user would: editing in the edit box, cut, copy and paste, bookmarks,
 * the Insert/Overwrite dialog and saving a selection. Each test opens a new 1000-byte file in its
 * own form. It then works the view's private controls, menu items and key handlers through the
 * TestViews reflection helpers, and checks the result by reading the view's stream. The assertions
 * take the byte at each low address to equal that address, and every expected byte below is worked
 * out from that. Settings.Instance and PersistedBookmarks.Instance are shared across tests, so a
 * test that changes them resets them.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using HexViewer;
using Xunit;
using static SyveNor.Tests.TestViews;

namespace SyveNor.Tests
{
    /// <summary>
    /// Editing in the hex view, driven through its keys, menu items and dialogs as the program
    /// joins them.
    /// </summary>
    public class EditingTests : IDisposable
    {
        /// <summary>
        /// A random folder for each test instance; Dispose deletes it along with everything inside.
        /// </summary>
        private readonly string m_Dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly Form m_Form = new Form { ClientSize = new Size(900, 600) };
        private VerySimpleListView m_View;

        public EditingTests()
        {
            Directory.CreateDirectory(m_Dir);
            m_View = Open(m_Form, MakeFile(m_Dir, "a.bin", 1000));
        }

        public void Dispose()
        {
            m_Form.Dispose();
            Directory.Delete(m_Dir, true);
        }

        /// <summary>
        /// The tests set StartAddress on the object returned here to place the cursor before a
        /// command.
        /// </summary>
        private gridPosition Range
        {
            get { return Field<gridPosition>(m_View, "SelectedRange"); }
        }

        private void Click(string menuItem)
        {
            Field<ToolStripMenuItem>(m_View, menuItem).PerformClick();
        }

        private byte[] Bytes(long address, int count)
        {
            var data = new byte[count];
            m_View.Stream.Read(data, address, count);
            return data;
        }

        /// <summary>Types text into the open edit box and presses a key in it.</summary>
        private static void TypeAndPress(NumericEditBox box, string text, Keys key)
        {
            box.Text = text;
            // Calls the box's ProcessCmdKey directly with an empty Message instead of sending a
            // real key press.
            Call(box, "ProcessCmdKey", new Message(), key);
        }

        /// <summary>Runs fill on the view's Insert/Overwrite dialog once it is shown, then presses its OK.</summary>
        private void InsertOverwrite(Action<InsertOverwriteDlg> fill)
        {
            EventHandler idle = null;
            // The dialog is filled from Application.Idle, which keeps being raised while the
            // dialog is shown. The handler removes itself on its first real run, so it fills the
            // dialog and presses OK only once.
            idle = (s, e) =>
            {
                var dlg = Field<InsertOverwriteDlg>(m_View, "m_InsertOverwriteDlg");
                // Idle can fire before the dialog exists or is visible. Those calls do nothing and
                // leave the handler attached.
                if (dlg == null || !dlg.Visible) return;
                Application.Idle -= idle;
                fill(dlg);
                Field<Button>(dlg, "buttonOK").PerformClick();
            };
            Application.Idle += idle;
            Click("insertOverwriteToolStripMenuItem");
        }

        [Fact]
        public void AnInPlaceEditWritesTheValueAndCtrlZRestoresIt()
        {
            // A double-click reaches the list as a second MouseDown.
            Call(Field<ListView>(m_View, "userDrawnObjectListView1"), "OnMouseDown", ClickOn(m_View, 5, 2));
            var box = Field<NumericEditBox>(m_View, "m_dynamicEditBox");
            Assert.True(box.Visible);
            Assert.Equal("05", box.Text);

            // Enter writes the value over the byte and moves the box to the next one.
            TypeAndPress(box, "AB", Keys.Return);
            // Only byte 5 changes: AB replaces 05, and the 04 and 06 on either side stay.
            Assert.Equal(new byte[] { 4, 0xAB, 6 }, Bytes(4, 3));
            ByteType[] types;
            var one = new byte[1];
            m_View.Stream.Read(ref one, 5, out types);
            Assert.Equal(ByteType.Modified, types[0]);
            // Enter moves the selection to address 6 and reloads the box with that byte, ready for
            // the next value.
            Assert.Equal(6, Range.StartAddress);
            Assert.Equal("06", box.Text);

            // Escape drops a typed value.
            TypeAndPress(box, "CD", Keys.Escape);
            Assert.False(box.Visible);
            // Escape closes the box without writing, so byte 6 keeps its value.
            Assert.Equal(6, Bytes(6, 1)[0]);

            Key(m_View, Keys.Control | Keys.Z);
            // The one write made with Enter is the edit Ctrl+Z takes back.
            Assert.Equal(5, Bytes(5, 1)[0]);
        }

        [Fact]
        public void TheEditBoxInsertsInInsertModeAndWritesNoValueItCannotHold()
        {
            Range.StartAddress = 5;
            Key(m_View, Keys.F2);
            var box = Field<NumericEditBox>(m_View, "m_dynamicEditBox");

            // "ZZ" is not hex, so the box shows it in red as soon as it is typed.
            box.Text = "ZZ";
            Assert.Equal(Color.Red, box.ForeColor);
            TypeAndPress(box, "ZZ", Keys.Return);
            // Enter writes nothing for a value the box can't hold, so the size and bytes 5 and 6
            // stay as they were.
            Assert.Equal(1000, m_View.Stream.Size);
            Assert.Equal(new byte[] { 5, 6 }, Bytes(5, 2));

            // Reset in finally so the shared Overwrite setting comes back even if the key press
            // throws.
            Settings.Instance.EditMode = KeyboardEditMode.Insert;
            try
            {
                TypeAndPress(box, "EE", Keys.Return);
            }
            finally
            {
                Settings.Instance.EditMode = KeyboardEditMode.Overwrite;
            }
            Assert.Equal(1001, m_View.Stream.Size);
            // EE lands at address 6 and the old byte 6 moves up to address 7.
            Assert.Equal(new byte[] { 5, 0xEE, 6 }, Bytes(5, 3));
            // At 16 bytes a row, 1001 bytes fill 62 rows with 9 left over, so the list needs 63
            // rows.
            Assert.Equal(63, m_View.VirtualListSize);
        }

        [Fact]
        public void CutCopyAndPasteMoveBytesThroughTheClipboard()
        {
            gridPosition copied = null;
            long size = 0;
            m_View.ClipboardContentChanged += e => copied = e.ClipboardPosition;
            m_View.FileSizeChanged += e => size = e.Size;

            Select(m_View, 2, 5);
            Key(m_View, Keys.Control | Keys.X);
            // The range is inclusive: 2 to 5 is four bytes, so the size drops from 1000 to 996.
            Assert.Equal(new long[] { 2, 5 }, new[] { copied.StartAddress, copied.EndAddress });
            Assert.Equal(996, size);
            // After the cut, each address from 2 upward holds the byte four places above it, so
            // addresses 1 to 3 read 1, 6, 7.
            Assert.Equal(new byte[] { 1, 6, 7 }, Bytes(1, 3));

            Range.StartAddress = 10;
            Click("pasteToolStripMenuItem");
            Assert.Equal(1000, size);
            // Address 10 held byte 14 after the cut. The paste puts 2 3 4 5 in front of it, giving
            // 13, 2, 3, 4, 5, 14 from address 9.
            Assert.Equal(new byte[] { 13, 2, 3, 4, 5, 14 }, Bytes(9, 6));

            // From address 14 upward each byte is back at its own address, so 20 and 21 hold 20
            // and 21.
            Select(m_View, 20, 21);
            Click("copyToolStripMenuItem");
            Range.StartAddress = 0;
            Key(m_View, Keys.Control | Keys.V);
            // Copying doesn't change the stream. Ctrl+V then inserts the two bytes at 0, and the
            // size grows to 1002.
            Assert.Equal(new byte[] { 20, 21, 0, 1 }, Bytes(0, 4));
            Assert.Equal(1002, m_View.Stream.Size);
        }

        [Fact]
        public void ABookmarkCoversTheSelectedBytesAndIsMarkedOnTheScrollBar()
        {
            // Bookmarks are shared and persisted between tests, so they are cleared before this
            // test adds its own.
            PersistedBookmarks.Instance.ActiveBookmarks.RemoveAll();
            Select(m_View, 0x20, 0x27);
            Key(m_View, Keys.Control | Keys.B);
            Select(m_View, 0x30, 0x30);
            Click("bookmarkSelectionToolStripMenuItem");
            // Refresh and DoEvents let the view repaint before its scroll-bar marks and tooltip
            // areas are checked.
            m_View.Refresh();
            Application.DoEvents();

            var bookmarks = PersistedBookmarks.Instance.ActiveBookmarks.GetBookmarksPerAddressRange(0, 1000, m_View.FileSpec);
            Assert.Equal(new long[] { 0x20, 0x27, 0x30, 0x30 }, bookmarks.SelectMany(b => new[] { b.StartAddress, b.EndAddress }));
            var marks = Field<SyveNor.WinForms.ScrollBarEnhanced>(m_View, "scrollBarEnhanced1").Bookmarks;
            // The marks hold row numbers at 16 bytes a row, so 0x20 is row 2 and 0x30 is row 3.
            // Only marks with a name are compared.
            Assert.Equal(new decimal[] { 2, 3 }, marks.Where(m => m.Name != null).Select(m => m.Value));
            Assert.Contains(Field<System.Collections.Generic.List<ToolTippedDisplayArea>>(m_View, "m_ToolTippedAreas"),
                a => a.StartAddress == 0x20 && a.EndAddress == 0x27);
        }

        [Fact]
        public void BookmarksMayNotOverlapOrPassTheirLength()
        {
            var bookmarks = new Bookmarks();
            // The fourth argument is a length and the end is inclusive, so start 10 with length 3
            // covers 10 to 13. That is why 13 with length 0 overlaps, and 8 with length 2, which
            // reaches 10, does too.
            bookmarks.Add("a", "s", 10, 3, "");
            Assert.Equal("Bookmarks cannot overlap", Assert.Throws<Exception>(() => bookmarks.Add("b", "s", 13, 0, "")).Message);
            Assert.Equal("Bookmarks cannot overlap", Assert.Throws<Exception>(() => bookmarks.Add("c", "s", 5, 20, "")).Message);
            Assert.Equal("Bookmarks cannot overlap", Assert.Throws<Exception>(() => bookmarks.Add("d", "s", 8, 2, "")).Message);
            // 256 is the longest length allowed, so 257 is refused.
            Assert.Equal("Bookmark cannot be longer than 256 bytes", Assert.Throws<Exception>(() => bookmarks.Add("e", "s", 100, 257, "")).Message);
            Assert.Equal("Bookmark 'a' already exists", Assert.Throws<Exception>(() => bookmarks.Add("a", "s", 50, 0, "")).Message);
            bookmarks.Add("f", "s", 14, 0, "");
            Assert.Equal(new[] { "a", "f" }, bookmarks.BookmarksForScrollBar["s"].Select(m => m.Name));
        }

        [Fact]
        public void BookmarksAreFoundByAddressAndWindowAndRemovedByName()
        {
            var bookmarks = new Bookmarks();
            bookmarks.Add("a", "s", 10, 3, "");
            bookmarks.Add("b", "s", 20, 3, "");
            bookmarks.Add("c", "s", 30, 3, "");
            // Ends are inclusive, so "c" (30, length 3) covers 33, and 15 is in no bookmark, which
            // gives a null status.
            Assert.Equal(new[] { "a", "b", "c", null }, new long[] { 11, 20, 33, 15 }.Select(a => bookmarks.BookmarkStatus(a)?.BookmarkName));
            // A window holds the markers that reach into it, and none past its end.
            Assert.Equal(new[] { "a", "b" }, bookmarks.GetBookmarksPerAddressRange(12, 25).Select(b => b.BookmarkName).OrderBy(n => n));
            // Removing needs the second argument given to Add as well as the name, so "t" matches
            // nothing and returns false.
            Assert.False(bookmarks.Remove("b", "t"));
            Assert.True(bookmarks.Remove("b", "s"));
            Assert.Null(bookmarks.BookmarkStatus(20));
        }

        [Fact]
        public void InsertOverwriteInsertsTheRepeatedPatternAndXorsOverwrites()
        {
            Range.StartAddress = 0x10;
            InsertOverwrite(dlg =>
            {
                Field<RadioButton>(dlg, "radioButtonInsert").Checked = true;
                Field<Syvenor.HexOrTextInputBox.HexOrTextInputBoxExtended>(dlg, "hexOrTextInputBoxExtended1").SequenceToSearchFor = new byte[] { 0xAB, 0xCD };
                Field<NumericUpDown>(dlg, "numericUpDownRepeatCount").Value = 3;
            });
            // Two bytes repeated three times insert six bytes, and the file grows from 1000 to
            // 1006.
            Assert.Equal(1006, m_View.Stream.Size);
            Assert.Equal(new byte[] { 0x0F, 0xAB, 0xCD, 0xAB, 0xCD, 0xAB, 0xCD, 0x10 }, Bytes(0x0F, 8));

            InsertOverwrite(dlg =>
            {
                Field<RadioButton>(dlg, "radioButtonOverwrite").Checked = true;
                // Index 3 selects XOR, as the Settings check below shows. The choice is stored in
                // the shared settings.
                Field<ComboBox>(dlg, "comboBoxOverwriteMode").SelectedIndex = 3;
                Field<Syvenor.HexOrTextInputBox.HexOrTextInputBoxExtended>(dlg, "hexOrTextInputBoxExtended1").SequenceToSearchFor = new byte[] { 0xFF };
                Field<NumericUpDown>(dlg, "numericUpDownRepeatCount").Value = 3;
            });
            Assert.Equal(OverWriteModes.XOR, Settings.Instance.InsertOvewriteMode);
            Assert.Equal(1006, m_View.Stream.Size);
            // Three XORs with FF turn AB into 54, CD into 32 and AB into 54. The fourth byte, CD,
            // is past the count and stays as it was.
            Assert.Equal(new byte[] { 0x0F, 0x54, 0x32, 0x54, 0xCD }, Bytes(0x0F, 5));
        }

        [Fact]
        public void AnEmptyPatternChangesNothingAndAnOverwriteStopsAtTheEnd()
        {
            Range.StartAddress = 0;
            // No pattern is typed, so Insert adds nothing and the size stays at 1000.
            InsertOverwrite(dlg => Field<RadioButton>(dlg, "radioButtonInsert").Checked = true);
            Assert.Equal(1000, m_View.Stream.Size);
            Assert.Equal(new byte[] { 0, 1 }, Bytes(0, 2));

            Range.StartAddress = 998;
            InsertOverwrite(dlg =>
            {
                Field<RadioButton>(dlg, "radioButtonOverwrite").Checked = true;
                Field<ComboBox>(dlg, "comboBoxOverwriteMode").SelectedIndex = 0;
                Field<Syvenor.HexOrTextInputBox.HexOrTextInputBoxExtended>(dlg, "hexOrTextInputBoxExtended1").SequenceToSearchFor = new byte[] { 1, 2, 3 };
            });
            Assert.Equal(1000, m_View.Stream.Size);
            // From 998 only two of the three bytes fit, so the overwrite stops at the last byte
            // and the file doesn't grow.
            Assert.Equal(new byte[] { 1, 2 }, Bytes(998, 2));
        }

        [Fact]
        public void SaveSelectionWritesTheSelectedBytes()
        {
            string path = Path.Combine(m_Dir, "sel.bin");
            var dialog = Field<SaveFileDialog>(m_View, "saveFileDialog1");
            dialog.FileName = path;
            EventHandler idle = null;
            idle = (s, e) =>
            {
                // The save path is set on the dialog beforehand. The form clicked here is the last
                // visible one other than the test form, and its AcceptButton confirms the save.
                var form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f != m_Form && f.Visible);
                if (form == null) return;
                Application.Idle -= idle;
                form.AcceptButton.PerformClick();
            };
            Application.Idle += idle;
            Select(m_View, 0x30, 0x37);
            Key(m_View, Keys.Control | Keys.S);
            // The selection is inclusive, so 0x30 to 0x37 saves eight bytes.
            Assert.Equal(Enumerable.Range(0x30, 8).Select(i => (byte)i), File.ReadAllBytes(path));
        }
    }
}
