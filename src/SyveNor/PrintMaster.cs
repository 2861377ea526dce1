using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace SyveNor
{
    /// <summary>
    /// Asks its owner for one formatted line of a printout. Line stays null past the last line.
    /// </summary>
    public class RequestFormattedLineEventArgs : EventArgs
    {
        public RequestFormattedLineEventArgs(int lineNumber, bool selectionOnly)
        {
            LineNumber = lineNumber;
            SelectionOnly = selectionOnly;
        }

        public int LineNumber { get; private set; }

        public bool SelectionOnly { get; private set; }

        public string Line { get; set; }
    }

    /// <summary>
    /// Prints text lines pulled one by one through RequestFormattedLine, as many to a page as
    /// fit, until a request gives no line.
    /// </summary>
    public class PrintMaster
    {
        private readonly PrintDocument m_Document = new PrintDocument();
        private bool m_SelectionOnly;
        private int m_NextLine;
        private int m_Page;

        public event EventHandler<RequestFormattedLineEventArgs> RequestFormattedLine;

        public PrintMaster(Font font)
        {
            Font = font;
            m_Document.BeginPrint += (s, e) => { m_NextLine = 0; m_Page = 0; };
            m_Document.PrintPage += document_PrintPage;
        }

        public Font Font { get; set; }

        public PrinterSettings PrinterSettings
        {
            get { return m_Document.PrinterSettings; }
        }

        public void ShowPageSetup(bool selectionExists, string documentName)
        {
            Prepare(selectionExists, documentName);
            using (var dlg = new PageSetupDialog { Document = m_Document })
            {
                dlg.ShowDialog();
            }
        }

        public void ShowPrintPreview(bool selectionExists, string documentName)
        {
            Prepare(selectionExists, documentName);
            using (var dlg = new PrintPreviewDialog { Document = m_Document })
            {
                dlg.ShowDialog();
            }
            // The preview leaves its own controller on the document, which prints into a preview
            // again; the standard one sends the pages to the printer.
            m_Document.PrintController = new StandardPrintController();
        }

        public void ShowPrinterSettings(bool selectionExists, string documentName)
        {
            Prepare(selectionExists, documentName);
            using (var dlg = new PrintDialog { Document = m_Document, AllowSomePages = true, AllowSelection = selectionExists })
            {
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    m_SelectionOnly = PrinterSettings.PrintRange == PrintRange.Selection;
                    m_Document.Print();
                }
            }
        }

        private void Prepare(bool selectionExists, string documentName)
        {
            m_SelectionOnly = selectionExists;
            m_Document.DocumentName = documentName ?? "";
        }

        private void document_PrintPage(object sender, PrintPageEventArgs e)
        {
            m_Page++;
            float lineHeight = Font.GetHeight(e.Graphics);
            int linesPerPage = Math.Max(1, (int)(e.MarginBounds.Height / lineHeight));
            bool somePages = PrinterSettings.PrintRange == PrintRange.SomePages;
            // Pages before FromPage are skipped, so the printout starts at the first chosen page.
            while (somePages && m_Page < PrinterSettings.FromPage)
            {
                m_NextLine += linesPerPage;
                m_Page++;
            }
            string line = null;
            for (int i = 0; i < linesPerPage; i++)
            {
                line = GetLine(m_NextLine++);
                if (line == null) break;
                e.Graphics.DrawString(line, Font, Brushes.Black, e.MarginBounds.Left, e.MarginBounds.Top + i * lineHeight);
            }
            e.HasMorePages = line != null && GetLine(m_NextLine) != null && !(somePages && m_Page >= PrinterSettings.ToPage);
        }

        private string GetLine(int lineNumber)
        {
            var args = new RequestFormattedLineEventArgs(lineNumber, m_SelectionOnly);
            RequestFormattedLine?.Invoke(this, args);
            return args.Line;
        }
    }
}
