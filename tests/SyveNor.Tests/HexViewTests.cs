/*
 * Tests a hex viewer by opening temporary files and calling the view's private event handlers
 * directly with hand-built mouse, key, drag and column-click arguments. The checks then read back
 * the cursor, the selection, the scroll position and the painted text of single lines. Each test
 * gets its own temporary directory and form, and all files are made there. Line renders one line
 * through the same formatter the view paints with, so the expected strings are exactly what
 * appears on screen.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static SyveNor.Tests.TestViews;

namespace SyveNor.Tests
{
    /// <summary>
    /// The hex view on a loaded file, driven through its own handlers as the keys, mouse and
    /// menus call them.
    /// </summary>
    public class HexViewTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets a fresh random directory
        /// and form, and DefaultColumnModes runs before each test.
        /// </summary>
        private readonly string m_Dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly Form m_Form = new Form { ClientSize = new Size(900, 600) };

        public HexViewTests()
        {
            Directory.CreateDirectory(m_Dir);
            DefaultColumnModes();
        }

        public void Dispose()
        {
            m_Form.Dispose();
            // The recursive delete removes every file the test made with MakeFile.
            Directory.Delete(m_Dir, true);
        }

        /// <summary>The address, first and second data column of a line as the view paints them.</summary>
        private static string[] Line(VerySimpleListView view, long line)
        {
            // Reads one line's bytes at offset line * BytesPerLine; count can be shorter than the
            // line, as on the last line of a 1000-byte file. The hex cells are joined with spaces
            // and the text cells run together.
            var buffer = new byte[view.BytesPerLine];
            ByteType[] types;
            int count = view.Stream.Read(ref buffer, line * view.BytesPerLine, out types);
            var cells = (SubitemTextInfo[])Call(view, "populateSubitemsWithFormattedText", buffer, line * view.BytesPerLine, 0, count, types);
            return new[]
            {
                cells[0].Text,
                string.Join(" ", cells[1].LineDecorationInfo.Select(c => c.FormattedString)),
                string.Concat(cells[2].LineDecorationInfo.Select(c => c.FormattedString)),
            };
        }

        [Fact]
        public void OpenShowsAddressesAndBothColumnsAndTheWheelScrolls()
        {
            var view = Open(m_Form, MakeFile(m_Dir, "a.bin", 1000, 0x40));

            // 1000 bytes at 16 per line need 62.5 lines, so the partial last line makes 63.
            Assert.Equal(63, view.VirtualListSize);
            Assert.Equal(new[] { "000000016", "50 51 52 53 54 55 56 57 58 59 5A 5B 5C 5D 5E 5F", "PQRSTUVWXYZ[\\]^_" }, Line(view, 1));
            // The last line starts at 62 * 16 = 992 and holds only 1000 - 992 = 8 bytes.
            Assert.Equal(new[] { "000000992", "20 21 22 23 24 25 26 27", " !\"#$%&'" }, Line(view, 62));

            // Two notches of the wheel down scroll six lines; the scroll bar's page is the lines that fit.
            Call(view, "userDrawnObjectListView1_MouseWheelChanged", view, new GenericEventArg<MouseEventArgs>(new MouseEventArgs(MouseButtons.None, 0, 0, 0, -240), ""));
            // A delta of -240 is two notches of 120, and six lines is three lines per notch.
            Assert.Equal(6, view.TopLineIndex);
        }

        /// <summary>Drops the file on the main window's hex view and waits for it to load.</summary>
        private static VerySimpleListView Drop(MainForm main, string path)
        {
            var view = Field<VerySimpleListView>(main, "hexView");
            // Builds FileDrop data holding the path and hands it straight to the drag-drop
            // handler, then waits until the whole file length has loaded.
            var drop = new DataObject(DataFormats.FileDrop, new[] { path });
            Call(view, "userDrawnObjectListView1_DragDrop", view, new DragEventArgs(drop, 0, 0, 0, DragDropEffects.All, DragDropEffects.All));
            WaitLoaded(view, new FileInfo(path).Length);
            Assert.Equal(path, view.FileSpec);
            return view;
        }

        [Fact]
        public void TheMainWindowOpensAFileDroppedOnTheView()
        {
            using (var main = new MainForm(MakeFile(m_Dir, "a.bin", 1000)))
            {
                main.Show();
                WaitLoaded(Field<VerySimpleListView>(main, "hexView"), 1000);

                var view = Drop(main, MakeFile(m_Dir, "b.bin", 40));
                Assert.Equal(new[] { "000000032", "20 21 22 23 24 25 26 27", " !\"#$%&'" }, Line(view, 2));
            }
        }

        [Fact]
        public void AMissingFileLeavesTheViewEmptyToMouseAndKeysUntilAFileIsDropped()
        {
            using (var main = new MainForm(Path.Combine(m_Dir, "missing.bin")))
            {
                main.Show();
                var view = Field<VerySimpleListView>(main, "hexView");
                // With no stream loaded, a mouse move and Ctrl+End must pass without error, and
                // the later drop shows the view still accepts a file.
                Call(view, "userDrawnObjectListView1_MouseMove", view, new MouseEventArgs(MouseButtons.None, 0, 200, 100, 0));
                Key(view, Keys.Control | Keys.End);
                Assert.Null(view.Stream);

                Drop(main, MakeFile(m_Dir, "b.bin", 40));
            }
        }

        [Fact]
        public void KeysMoveTheCursorCtrlASelectsAllAndAClickSelectsAValue()
        {
            var view = Open(m_Form, MakeFile(m_Dir, "a.bin", 1000));
            // The range is read once and checked after each step, so the test expects the view to
            // update this same object.
            var range = Field<gridPosition>(view, "SelectedRange");

            Call(view, "userDrawnObjectListView1_MouseDown", view, ClickOn(view, 37));
            Assert.Equal(37, Cursor(view));

            Key(view, Keys.Right);
            Assert.Equal(38, Cursor(view));
            Key(view, Keys.Down);
            // Down adds one line of 16 bytes: 38 + 16 = 54. End then goes to the last byte of row
            // 48..63, and Home goes to its first byte.
            Assert.Equal(54, Cursor(view));
            Key(view, Keys.End);
            Assert.Equal(63, Cursor(view));
            Key(view, Keys.Home);
            Assert.Equal(48, Cursor(view));
            Key(view, Keys.PageDown);
            Assert.Equal(48 + 16 * (int)view.GetType().GetProperty("VisibleLines", Any).GetValue(view), Cursor(view));
            Key(view, Keys.Control | Keys.End);
            Assert.Equal(999, Cursor(view));
            // Ctrl+End scrolls the last line, 62, to the bottom, so the top line is 62 -
            // VisibleLines + 1.
            Assert.Equal(62 - (int)view.GetType().GetProperty("VisibleLines", Any).GetValue(view) + 1, view.TopLineIndex);
            Key(view, Keys.PageUp);
            Key(view, Keys.Control | Keys.Home);
            Assert.Equal(0, Cursor(view));
            Assert.Equal(0, view.TopLineIndex);

            Key(view, Keys.Control | Keys.A);
            Assert.Equal(0, range.StartAddress);
            Assert.Equal(999, range.EndAddress);

            // PageDown stops on the last byte of a short last line.
            Select(view, 975, -1);
            Key(view, Keys.PageDown);
            Assert.Equal(999, Cursor(view));

            // Shift moves the selection's moving end to the ends of its row, and not below 0.
            Select(view, 37, -1);
            Key(view, Keys.Shift | Keys.End);
            Assert.Equal(new long[] { 37, 47 }, new[] { range.StartAddress, range.EndAddress });
            Select(view, 37, 40);
            range.MovingEnd = MovingEnd.selectionEnd;
            Key(view, Keys.Shift | Keys.Home);
            // The moving end at 40 goes to the row start 32, past the fixed start 37, so the range
            // is reported as 32 to 37.
            Assert.Equal(new long[] { 32, 37 }, new[] { range.StartAddress, range.EndAddress });
            Select(view, 20, 30);
            Key(view, Keys.Shift | Keys.PageUp);
            Assert.Equal(new long[] { 0, 30 }, new[] { range.StartAddress, range.EndAddress });

            // Shift+click on the fixed start of a selection whose end moves leaves that one byte.
            Select(view, 37, -1);
            Key(view, Keys.Shift | Keys.Right);
            // The mouse-down handler runs through Key with Shift as the modifier.
            Key(view, Keys.Shift, "userDrawnObjectListView1_MouseDown", ClickOn(view, 37));
            Assert.Equal(new long[] { 37, 37 }, new[] { range.StartAddress, range.EndAddress });
        }

        [Fact]
        public void TheFlickerFreePanelsWindowIsCreatedComposited()
        {
            var panel = new FlickerFreePanel();
            m_Form.Controls.Add(panel);
            m_Form.Show();
            // Looks up the toolkit's internal Hwnd record for the panel's handle to read the
            // extended style the window was created with.
            var hwnd = typeof(Form).Assembly.GetType("System.Windows.Forms.Hwnd").GetMethod("ObjectFromHandle").Invoke(null, new object[] { panel.Handle });
            // Masks the extended-style bit the test checks as the composited flag.
            Assert.Equal(0x02000000, Convert.ToInt32(Field<object>(hwnd, "initial_ex_style")) & 0x02000000);
        }

        [Fact]
        public void AddressAndDataColumnsChangeModeByMenuAndHeaderClick()
        {
            var view = Open(m_Form, MakeFile(m_Dir, "a.bin", 1000));

            Field<ToolStripMenuItem>(view, "hexadecimalToolStripMenuItem").PerformClick();
            Assert.Equal("00000010", Line(view, 1)[0]);
            // Clicking the address header moves the address column from hexadecimal back to
            // nine-digit decimal.
            Call(view, "listViewHeader_ColumnClick", null, new ColumnClickEventArgs(0));
            Assert.Equal("000000016", Line(view, 1)[0]);

            // A header click moves the first column to its next mode, 16-bit little-endian hex.
            Call(view, "listViewHeader_ColumnClick", null, new ColumnClickEventArgs(1));
            // Bytes 0x10 and 0x11 read little-endian give 0x1110.
            Assert.StartsWith("1110 1312 ", Line(view, 1)[1]);
            Assert.Equal("Hex 16-bit LE", Field<ListView>(view, "userDrawnObjectListView1").Columns[1].Text);

            MenuItem(ContextMenuStripColumnViewMode.Instance(1, null, null), "Unsigned 8-bit").PerformClick();
            // The text column now shows 0x10, 0x11 and 0x12 as three-digit decimals, run together:
            // 016017018.
            Assert.StartsWith("016017018", Line(view, 1)[2]);
            MenuItem(ContextMenuStripColumnViewMode.Instance(0, null, null), "Octal 8-bit").PerformClick();
            // In octal, 0x10 is 020.
            Assert.StartsWith("020 021 022 ", Line(view, 1)[1]);
        }

        [Fact]
        public void BytesPerLineComeFromTheMenuAndAFontChangesTheLayout()
        {
            var view = Open(m_Form, MakeFile(m_Dir, "a.bin", 1000));

            Field<ToolStripMenuItem>(view, "toolStripMenuItem8BytesPerLine").PerformClick();
            Assert.Equal(8, view.BytesPerLine);
            // 1000 / 8 = 125 lines exactly, with no partial line.
            Assert.Equal(125, view.VirtualListSize);
            Assert.Equal(new[] { "000000008", "08 09 0A 0B 0C 0D 0E 0F", "........" }, Line(view, 1));
            Field<ToolStripMenuItem>(view, "toolStripMenuItem32BytesPerLine").PerformClick();
            // Thirty-two values joined by single spaces split into 32 parts.
            Assert.Equal(32, Line(view, 1)[1].Split(' ').Length);

            var list = Field<ListView>(view, "userDrawnObjectListView1");
            int width = list.Columns[1].Width;
            var lineHeight = (float)view.GetType().GetProperty("LineHeight", Any).GetValue(view);
            view.Font = new Font(view.Font.FontFamily, view.Font.Size * 2);
            // Doubling the font size must grow both the line height and the data column width by
            // more than half.
            Assert.True((float)view.GetType().GetProperty("LineHeight", Any).GetValue(view) > lineHeight * 1.5);
            Assert.True(list.Columns[1].Width > width * 1.5);
        }
    }
}
