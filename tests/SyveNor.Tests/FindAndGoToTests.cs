/*
 * Drives Find and Go To as the hex view opens them, and also tests the pattern box and the Go To
 * dialog on their own. The constructor writes a 2000-byte file with hex, ASCII, UTF-16 and
 * bit-pattern targets at known addresses. Each test opens that file in the shared form, works the
 * dialogs' private controls through reflection and reads the result back as the view's cursor.
 * Searches run in the background, so Search waits for the dialog's buttons to come back. The
 * dialogs stay open, so Dispose closes every form a test left behind.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Syvenor.HexOrTextInputBox;
using Xunit;
using static SyveNor.Tests.TestViews;

namespace SyveNor.Tests
{
    /// <summary>
    /// Find (Ctrl+F) and Go To (Ctrl+G) as the hex view opens them, driven through the dialogs'
    /// own boxes and buttons. Both dialogs are modeless.
    /// </summary>
    public class FindAndGoToTests : IDisposable
    {
        private readonly string m_Path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly Form m_Form = new Form { ClientSize = new Size(900, 600) };

        public FindAndGoToTests()
        {
            var data = new byte[2000];
            Action<int, byte[]> put = (at, bytes) => bytes.CopyTo(data, at);
            // The same four bytes at 0x100 and 0x300 give Find Next two hits, and a third search
            // misses.
            put(0x100, new byte[] { 0xDE, 0xAD, 0xBE, 0xEF });
            put(0x300, new byte[] { 0xDE, 0xAD, 0xBE, 0xEF });
            put(0x180, Encoding.ASCII.GetBytes("Hello World"));
            // Differs from the text at 0x180 only in case, so a search that ignores case finds
            // both.
            put(0x400, Encoding.ASCII.GetBytes("HELLO world"));
            // Stored as UTF-16 with two bytes a character, so only a Unicode text search finds it.
            put(0x500, Encoding.Unicode.GetBytes("SyveNor"));
            // The target for the bit pattern: A7 is 1010 0111 and 35 is 0011 0101.
            put(0x600, new byte[] { 0xA7, 0x35 });
            File.WriteAllBytes(m_Path, data);
        }

        public void Dispose()
        {
            // The list is copied first because disposing a form changes Application.OpenForms.
            foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f != m_Form).ToList())
            {
                form.Dispose();
            }
            m_Form.Dispose();
            File.Delete(m_Path);
        }

        private static bool Shows(VerySimpleListView view, long row)
        {
            // A row is visible if it lies at or after TopLineIndex and before TopLineIndex plus
            // the count read by reflection.
            int lines = (int)view.GetType().GetProperty("VisibleLines", Any).GetValue(view);
            return view.TopLineIndex <= row && row < view.TopLineIndex + lines;
        }

        /// <summary>Clicks a search button of the Find dialog and waits until the search is over.</summary>
        private static void Search(Form find, string button)
        {
            Field<Button>(find, button).PerformClick();
            // When Find and Close are both enabled again, the background search is taken to be
            // over.
            WaitFor(() => Field<Button>(find, "buttonFind").Enabled && Field<Button>(find, "buttonClose").Enabled);
        }

        private static HexOrTextInputBoxExtended Box(Form find)
        {
            return Field<HexOrTextInputBoxExtended>(find, "hexOrTextInputBoxExtended1");
        }

        [Fact]
        public void FindNextFindsAHexPatternThenItsNextHitFindAllListsThemAndADoubleClickShowsOne()
        {
            var view = Open(m_Form, m_Path);
            Key(view, Keys.Control | Keys.F);
            var find = Field<Form>(view, "m_FindDlg");
            Assert.True(find.Visible);
            // Opening it again brings back the same dialog, with its handlers attached once.
            view.ShowFindDialog();
            Assert.Same(find, Field<Form>(view, "m_FindDlg"));
            Assert.Single(Field<Delegate>(find, "ShowLocationRequested").GetInvocationList());
            // Nothing has been typed yet, so both search buttons stay disabled.
            Assert.False(Field<Button>(find, "buttonFind").Enabled);
            Assert.False(Field<Button>(find, "buttonFundAll").Enabled);

            Field<TextBox>(Box(find), "m_HexBox").Text = "de ad be ef";
            Search(find, "buttonFind");
            Assert.Equal(0x100, Cursor(view));
            Search(find, "buttonFind");
            Assert.Equal(0x300, Cursor(view));
            // Rows are 16 bytes, so the hit at 0x300 is row 0x30, and the view has scrolled so
            // that row shows.
            Assert.True(Shows(view, 0x30));
            // A miss leaves the cursor; the next search starts again at the start of the file.
            Search(find, "buttonFind");
            Assert.Equal(0x300, Cursor(view));
            Search(find, "buttonFind");
            Assert.Equal(0x100, Cursor(view));
            Assert.True(find.Visible);

            Field<RadioButton>(find, "radioButtonStartOfTherFile").Checked = true;
            Search(find, "buttonFundAll");
            // The decimal addresses 256 and 768 are 0x100 and 0x300.
            var list = Field<ListView>(find, "objectListView1");
            // Rows: the hidden Row column, then Decimal and Hex.
            Assert.Equal(new[] { "1 256 100", "1 768 300" },
                list.Items.Cast<ListViewItem>().Select(i => string.Join(" ", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))));
            list.Items[1].Selected = true;
            typeof(Control).GetMethod("OnDoubleClick", Any).Invoke(list, new object[] { EventArgs.Empty });
            Assert.Equal(0x300, Cursor(view));
            // Find Next then starts at the chosen hit, not at the start of the file.
            Search(find, "buttonFind");
            Assert.Equal(0x300, Cursor(view));

            // Ctrl+G in the Find dialog opens Go To.
            Key(find, Keys.Control | Keys.G, "SearchForHexViewer_KeyDown");
            Assert.True(Field<Form>(view, "m_GoToDialog").Visible);
        }

        [Fact]
        public void FindNextFindsTextIgnoringCaseUtf16TextAndAMaskedPatternAndTellsTheViewOfCaseAndEncoding()
        {
            var view = Open(m_Form, m_Path);
            bool? caseSensitive = null;
            TextEncoding? encoding = null;
            view.CaseSensitiveChanged += e => caseSensitive = e.CaseSensitive;
            view.EncodingChanged += e => encoding = e.Encoding;
            view.ShowFindDialog();
            var find = Field<Form>(view, "m_FindDlg");
            var box = Box(find);
            var fromStart = Field<RadioButton>(find, "radioButtonStartOfTherFile");

            Field<TabControl>(box, "m_Tabs").SelectedIndex = 1;
            // Clearing the case box raises CaseSensitiveChanged on the view right away, before any
            // search.
            Field<CheckBox>(box, "m_CaseSensitiveBox").Checked = false;
            Assert.False(caseSensitive);
            Field<TextBox>(box, "m_TextBox").Text = "hello";
            // The start-of-file option is checked again before each new search.
            fromStart.Checked = true;
            Search(find, "buttonFind");
            Assert.Equal(0x180, Cursor(view));
            Search(find, "buttonFind");
            // With case ignored, "hello" matches "Hello World" at 0x180 and then "HELLO world" at
            // 0x400.
            Assert.Equal(0x400, Cursor(view));

            // The combo index is the TextEncoding value, and choosing an item raises
            // EncodingChanged on the view.
            Field<ComboBox>(box, "m_EncodingBox").SelectedIndex = (int)TextEncoding.Unicode;
            Assert.Equal(TextEncoding.Unicode, encoding);
            Field<TextBox>(box, "m_TextBox").Text = "syvenor";
            fromStart.Checked = true;
            Search(find, "buttonFind");
            Assert.Equal(0x500, Cursor(view));

            // Eight bits a byte, '?' and 'x' for any bit: A? ?5 matches A7 35.
            Field<TabControl>(box, "m_Tabs").SelectedIndex = 2;
            // The pattern tab is still empty, so Find is disabled again.
            Assert.False(Field<Button>(find, "buttonFind").Enabled);
            Field<TextBox>(box, "m_PatternBox").Text = "1010???? xxxx0101";
            fromStart.Checked = true;
            Search(find, "buttonFind");
            Assert.Equal(0x600, Cursor(view));
        }

        [Fact]
        public void ThePatternBoxAsTheInsertDialogUsesItGivesTheHexBytesTyped()
        {
            using (var box = new HexOrTextInputBoxExtended())
            {
                box.ShowTextTab = false;
                box.ShowBinaryPatternTab = false;
                // Only the hex tab is left. "AB CD e" gives two bytes, and the lone trailing e
                // makes none.
                Field<TextBox>(box, "m_HexBox").Text = "AB CD e";
                Assert.Equal(new byte[] { 0xAB, 0xCD }, box.SequenceToSearchFor);
                box.ActiveTabIndex = 1;
                // With the other tabs hidden, index 1 still reports HEX.
                Assert.Equal(HexOrTextViewMode.HEX, box.ViewMode);
                box.EmptyBox();
                // EmptyBox leaves an empty sequence, not null.
                Assert.Empty(box.SequenceToSearchFor);
            }
        }

        [Fact]
        public void GoToMovesTheCursorThereAndCtrlFInItOpensFind()
        {
            var view = Open(m_Form, m_Path);
            Key(view, Keys.Control | Keys.G);
            var goTo = Field<Form>(view, "m_GoToDialog");
            Assert.True(goTo.Visible);
            Field<TextBox>(goTo, "textBoxAddress").Text = "7C0";
            Field<Button>(goTo, "buttonOK").PerformClick();
            // The address is read as hex: 7C0 is 1984, which is inside the 2000-byte file.
            Assert.Equal(0x7C0, Cursor(view));
            Assert.True(Shows(view, 0x7C));
            // OK moves the cursor but leaves Go To open.
            Assert.True(goTo.Visible);

            // The handler name passed to Key selects Go To's key handler, so Ctrl+F goes through
            // that handler.
            Key(goTo, Keys.Control | Keys.F, "GoToDialog_KeyDown");
            Assert.True(Field<Form>(view, "m_FindDlg").Visible);
        }

        [Fact]
        public void GoToTakesAnAbsoluteAddressOneFromTheEndOrAnOffsetAndRefusesOnesOutsideTheFile()
        {
            using (var goTo = new GoToDialog())
            {
                long? address = null;
                goTo.GoToRequested += e => address = e.Address;
                goTo.Show();
                // With 0x100 and 0x80 given here, the checks below behave as a 0x100-byte file
                // with the cursor at 0x80.
                goTo.setGridDimensions(0x100, 0x80);
                var text = Field<TextBox>(goTo, "textBoxAddress");
                var ok = Field<Button>(goTo, "buttonOK");
                var message = Field<Label>(goTo, "labelMessage");
                var destination = Field<Label>(goTo, "labelCalculatedAddress");
                var direction = Field<ComboBox>(goTo, "comboBoxDirection");
                // Clears the last result, types the text and presses OK. It returns the address
                // raised, or null if OK raised none.
                Func<string, long?> go = s =>
                {
                    address = null;
                    text.Text = s;
                    ok.PerformClick();
                    return address;
                };

                Assert.Equal(0xFF, go("FF"));
                // 0x100 is one past the last byte, so it is refused, the message shows and OK is
                // disabled.
                Assert.Null(go("100"));
                Assert.True(message.Visible);
                Assert.False(ok.Enabled);

                Field<RadioButton>(goTo, "radioButtonAbsoluteAddressEO").Checked = true;
                Assert.Equal(0xFF, go("0"));
                // Counting from the end, 0 is the last byte 0xFF, and 0x10 counts back to 0xEF.
                Assert.Equal(0xEF, go("10"));
                Assert.Equal(0xEF, goTo.Address());

                Field<RadioButton>(goTo, "radioButtonOffsetAddress").Checked = true;
                // An offset counts from 0x80, so 0x10 forward is 0x90, shown as 144 in decimal.
                Assert.Equal(0x90, go("10"));
                Assert.StartsWith("Destination address: 144 Dec", destination.Text);
                // 0x80 forward reaches 0x100, past the end, so the destination turns red and
                // nothing is raised.
                Assert.Null(go("80"));
                Assert.Equal(Color.Red, destination.ForeColor);
                direction.SelectedIndex = 1;
                // Index 1 counts backward: 0x80 minus 0x10 is 0x70, while going back 0x81 would
                // fall below 0.
                Assert.Equal(0x70, go("10"));
                Assert.Null(go("81"));
                Assert.False(ok.Enabled);

                // Back in absolute mode the typed address is checked again.
                Field<RadioButton>(goTo, "radioButtonAbsoluteAddress").Checked = true;
                // The text still holds 81, and as an absolute address 0x81 is inside the file, so
                // OK is enabled again.
                Assert.True(ok.Enabled);
                Field<ComboBox>(goTo, "comboBoxFormat").SelectedIndex = 1;
                // Switching to index 1 rewrites the hex 81 as the decimal 129.
                Assert.Equal("129", text.Text);
                Assert.Equal(129, go("129"));
                // A number too long for 64 bits stays as typed when the format changes.
                text.Text = "99999999999999999999";
                Field<ComboBox>(goTo, "comboBoxFormat").SelectedIndex = 0;
                Assert.Equal("99999999999999999999", text.Text);
                // The text stays as typed and OK stays disabled.
                Assert.False(ok.Enabled);
            }
        }
    }
}
