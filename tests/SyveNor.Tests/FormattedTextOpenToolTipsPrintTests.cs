using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using SyveNor.WinForms;
using Xunit;
using static SyveNor.Tests.TestViews;

namespace SyveNor.Tests
{
    /// <summary>
    /// The view's clipboard, modal dialogs, settings, column modes and PATH are shared by the
    /// process, so these tests run alone.
    /// </summary>
    [CollectionDefinition("FormattedTextOpenToolTipsPrint", DisableParallelization = true)]
    public class FormattedTextOpenToolTipsPrintCollection
    {
    }

    /// <summary>
    /// Copying the selection as formatted text, opening its folder or the file with another
    /// program, the hover tooltips and printing, on a loaded file.
    /// </summary>
    [Collection("FormattedTextOpenToolTipsPrint")]
    public class FormattedTextOpenToolTipsPrintTests : IDisposable
    {
        private readonly string m_Dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly Form m_Form = new Form { ClientSize = new Size(900, 600) };

        public FormattedTextOpenToolTipsPrintTests()
        {
            Directory.CreateDirectory(m_Dir);
            DefaultColumnModes();
        }

        public void Dispose()
        {
            m_Form.Dispose();
            Directory.Delete(m_Dir, true);
        }

        /// <summary>Sets the dialog's format, group size, prefix and byte order as a user picks them.</summary>
        private static void Choose(CopySelectionToFormattingDlg dlg, int format, int groupSize, int prefix, bool littleEndian)
        {
            Field<ComboBox>(dlg, "comboBoxFormatStyle").SelectedIndex = format;
            Field<ComboBox>(dlg, "comboBoxNumberOfBytesPerGroup").SelectedIndex = groupSize;
            Field<ComboBox>(dlg, "comboBoxGroupPrefix").SelectedIndex = prefix;
            Field<RadioButton>(dlg, littleEndian ? "radioButtonLittleEndian" : "radioButtonBigEndian").Checked = true;
        }

        [Fact]
        public void ATwoLineSelectionGoesToTheClipboardAndToAFileAsFormattedText()
        {
            var view = Open(m_Form, MakeFile(m_Dir, "a.bin", 1000));
            Select(view, 0x14, 0x29);
            const string expected = "000000016            ,5141,5655,6169,6683,7197,7711\r\n000000032,8225,8739,9253,9767,10281\r\n";

            // Unsigned, 2-byte big-endian groups after a comma; the preview follows each choice.
            CopySelectionToFormattingDlg dlg = null;
            WithDialogs(() => view.SaveToFileOrClipboard(false), form =>
            {
                dlg = (CopySelectionToFormattingDlg)form;
                Choose(dlg, 3, 1, 2, false);
                Assert.Equal(expected, Field<TextBox>(dlg, "textBoxPreview").Text);
                Field<Button>(dlg, "buttonOK").PerformClick();
            });
            Assert.Equal(expected, Clipboard.GetText());

            // The save worker writes the same text and reports when it is done.
            string path = Path.Combine(m_Dir, "out.txt");
            string caption = null;
            WithDialogs(() =>
            {
                Field<BackgroundWorker>(view, "m_SaveToFileWorker").RunWorkerAsync(new object[] { path, dlg });
                WaitFor(() => caption != null);
            }, form => { caption = form.Text; form.Close(); });
            Assert.Equal("Save Selection", caption);
            Assert.Equal(expected, File.ReadAllText(path));

            // The choices last for the run: the next dialog opens with them.
            WithDialogs(() => view.SaveToFileOrClipboard(true), form =>
            {
                Assert.Equal(expected, Field<TextBox>(form, "textBoxPreview").Text);
                Field<Button>(form, "buttonCancel").PerformClick();
            });
        }

        [Fact]
        public void MoreThanTenThousandLinesAreCopiedOnlyAfterConfirmation()
        {
            var view = Open(m_Form, MakeFile(m_Dir, "a.bin", 16 * 10003));
            Select(view, 0, 16 * 10003 - 1);
            Clipboard.SetText("before");
            var asked = new List<string>();
            WithDialogs(() => view.SaveToFileOrClipboard(false), form =>
            {
                asked.Add(form.GetType().Name);
                form.DialogResult = form is CopySelectionToFormattingDlg ? DialogResult.OK : DialogResult.Cancel;
            });
            Assert.Equal(new[] { "CopySelectionToFormattingDlg", "ConfirmCopyDialog" }, asked);
            Assert.Equal("before", Clipboard.GetText());
        }

        /// <summary>
        /// One line of 16 bytes at 0x10 in each format, with the dialog's defaults otherwise: hex
        /// address, a space before each group, fixed width.
        /// </summary>
        [Theory]
        [InlineData(2, 0, true, "00000010 48 00 65 00 78 00 21 00 FF 80 7F 01 41 42 43 44")]
        [InlineData(0, 1, false, "00000010 0100100000000000 0110010100000000 0111100000000000 0010000100000000 1111111110000000 0111111100000001 0100000101000010 0100001101000100")]
        [InlineData(1, 1, true, "00000010 000110 000145 000170 000041 100377 000577 041101 042103")]
        [InlineData(3, 2, true, "00000010 0006619208 0002162808 0025133311 1145258561")]
        [InlineData(4, 0, true, "00000010  072  000  101  000  120  000  033  000 -001 -128  127  001  065  066  067  068")]
        [InlineData(5, 0, true, "00000010 H . e . x . ! . . . . . A B C D")]
        [InlineData(6, 2, true, "00000010 He x! \u80FF\u017F \u4241\u4443")]
        public void EachFormatWritesEveryGroupOfTheLine(int format, int groupSize, bool littleEndian, string expected)
        {
            // "Hex!" in UTF-16LE, FF 80 7F 01, "ABCD", and the two offsets (none skipped).
            var row = new byte[] { 0x48, 0, 0x65, 0, 0x78, 0, 0x21, 0, 0xFF, 0x80, 0x7F, 0x01, 0x41, 0x42, 0x43, 0x44, 0, 0 };
            using (var dlg = new CopySelectionToFormattingDlg(null, 0, 16, AddressViewMode.Hex, 1, 4, 3, false))
            {
                Choose(dlg, format, groupSize, 1, littleEndian);
                var sb = new StringBuilder();
                dlg.formatDataRow(row, 0x10, sb, 16, AddressViewMode.Hex, 4, 3);
                Assert.Equal(expected + "\r\n", sb.ToString());
            }
        }

        [Fact]
        public void TheFolderAndOpenWithItemsHandThePathToTheDesktopOpener()
        {
            // A stand-in xdg-open first on PATH records what it was given.
            string bin = Path.Combine(m_Dir, "bin");
            string log = Path.Combine(m_Dir, "opened.log");
            Directory.CreateDirectory(bin);
            File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" >> '" + log + "'\n");
            Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            try
            {
                var view = Open(m_Form, MakeFile(m_Dir, "a.bin", 100));
                // Each opener runs on its own, so the second starts once the first has written.
                Field<ToolStripMenuItem>(view, "openFolderToolStripMenuItem").PerformClick();
                WaitFor(() => File.Exists(log));
                Field<ToolStripMenuItem>(view, "openFileWithToolStripMenuItem").PerformClick();
                WaitFor(() => File.Exists(log) && File.ReadAllLines(log).Length == 2);
                Assert.Equal(new[] { m_Dir, view.FileSpec }, File.ReadAllLines(log));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        [Fact]
        public void HoverShowsTheBookmarkTheNamedRangeAndTheScrollBarsAddress()
        {
            var view = Open(m_Form, MakeFile(m_Dir, "a.bin", 1000));
            var list = Field<ListView>(view, "userDrawnObjectListView1");
            var toolTip = Field<ToolTip>(view, "toolTip1");
            HexViewer.PersistedBookmarks.Instance.ActiveBookmarks.RemoveAll();
            HexViewer.PersistedBookmarks.Instance.ActiveBookmarks.Add("B24", view.FileSpec, 0x24, 4, "", Color.Gold, 100);
            list.Refresh();

            var lineHeight = (float)view.GetType().GetProperty("LineHeight", Any).GetValue(view);
            int y = (int)((float)view.GetType().GetProperty("ClipBoundsY", Any).GetValue(view) + lineHeight * 2.5f);
            int x = VSLV.NativeMethods.GetHeaderPositon(list, 1).X + (int)(Field<float[]>(view, "m_CharacterGroupWidth")[0] * 5.5f);

            // Over data: the bookmark at the address, and the hot cell is drawn over the list.
            Call(view, "userDrawnObjectListView1_MouseMove", list, new MouseEventArgs(MouseButtons.None, 0, x, y, 0));
            Assert.Equal("Bookmark: B24 at address: 24Hex/36Dec\n", toolTip.GetToolTip(list));
            Assert.NotNull(Field<BrightIdeasSoftware.ImageOverlay>(view, "m_MouseHoverOverly").Image);

            // Over the address column: the named range that holds the line, else the code's text.
            var ranges = new NamedAddressRanges();
            Field<List<NamedAddressRange>>(ranges, "m_Ranges").Add(new NamedAddressRange { m_StartAddress = 0x20, m_Length = 0x100, Name = "Partition 1" });
            view.NamedAddressRanges = ranges;
            Call(view, "userDrawnObjectListView1_MouseMove", list, new MouseEventArgs(MouseButtons.None, 0, 5, y, 0));
            Assert.Equal("Address 32 (dec) belongs to Partition 1", toolTip.GetToolTip(list));
            Call(view, "userDrawnObjectListView1_MouseMove", list, new MouseEventArgs(MouseButtons.None, 0, 5, y - (int)lineHeight, 0));
            Assert.Equal("Address 16 (dec) belongs to Unused disk area", toolTip.GetToolTip(list));

            // Over the scroll bar: a bookmark's name, else the address, also over the selection's mark.
            var args = new TooltipNeededEventArgs(5, new List<ScrollBarBookmark> { new ValueRangeScrollBarBookmark(), new ScrollBarBookmark { Name = "B24" } });
            Call(view, "scrollBarEnhanced1_ScrollBarToolTipNeeded", null, args);
            Assert.Equal("Bookmark: B24", args.ToolTip);
            args = new TooltipNeededEventArgs(5, new List<ScrollBarBookmark> { new ValueRangeScrollBarBookmark() });
            Call(view, "scrollBarEnhanced1_ScrollBarToolTipNeeded", null, args);
            Assert.Equal("50hex/80dec", args.ToolTip);
        }

        [Fact]
        public void APrintPreviewOfTheSelectionRendersPagesOfItsLines()
        {
            var view = Open(m_Form, MakeFile(m_Dir, "a.bin", 4096));
            Select(view, 0x10, 0x10 + 16 * 150 - 1);

            // What ShowPrintPreview prepares, rendered by the preview controller without its dialog.
            var master = view.PrintMaster;
            var lines = new SortedDictionary<int, string>();
            master.RequestFormattedLine += (s, e) => lines[e.LineNumber] = e.Line;
            Call(master, "Prepare", true, view.FileSpec);
            var document = Field<PrintDocument>(master, "m_Document");
            var preview = new PreviewPrintController();
            document.PrintController = preview;
            document.Print();

            Assert.True(preview.GetPreviewPageInfo().Length > 1);
            Assert.Equal(Enumerable.Range(0, 151), lines.Keys);
            Assert.Null(lines[150]);
            Assert.StartsWith("000000016 \t10 11 12 13 14 15 16 17 18 19 1A 1B 1C 1D 1E 1F \t", lines[0]);
            Assert.StartsWith("000002400 \t60 61 62 63 64 65 66 67 68 69 6A 6B 6C 6D 6E 6F \t", lines[149]);
        }

        [Fact]
        public void PrintingAfterAPrintPreviewMakesAPdf()
        {
            var view = Open(m_Form, MakeFile(m_Dir, "a.bin", 1000));
            string pdfs = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
            Func<int> count = () => Directory.Exists(pdfs) ? Directory.GetFiles(pdfs, "*.pdf").Length : 0;
            int before = count();

            // The preview is drawn, then closed; Print in the print dialog sends the job to cups-pdf.
            WithDialogs(view.ShowPrintPreview, form => { ((PrintPreviewDialog)form).PrintPreviewControl.Refresh(); form.Close(); });
            WithDialogs(view.ShowPrinterSettings, form => ((Button)form.AcceptButton).PerformClick());
            WaitFor(() => count() > before);
            Assert.True(count() > before);
        }
    }
}
