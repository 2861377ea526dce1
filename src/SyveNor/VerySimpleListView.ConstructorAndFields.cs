/*
 * Builds the byte list view: the constructor creates the selection tracker, has the designer code
 * create the child controls, then hooks the load, key, wheel and resize events and sets up a
 * background saver. The selection tracker is made first and takes the control's bytes-per-line
 * value, and its change event feeds OnSelectionChanged. Everything that touches a child control
 * comes after InitializeComponent, since those fields are null until it runs. Saving the selection
 * as text runs on a BackgroundWorker, whose progress and completion reports come back through the
 * two handlers wired last. The long field list holds the designer-made menus, columns, panels and
 * dialogs.
 */
namespace SyveNor {
    partial class VerySimpleListView {
        private ContextMenuStripColumnViewMode m_ContextMenuStripColumnViewModeInstance1 = null;
        private ContextMenuStripColumnViewMode m_ContextMenuStripColumnViewModeInstance2 = null;

        /// <summary>
        /// Builds the layout of VerySimpleListView.Designer.cs, attaches the load and key handlers, and sets up
        /// the cursor and selection for the default line width.
        /// </summary>
        public VerySimpleListView() {
            // The tracker exists before InitializeComponent runs, so it is already set up when the
            // designer code builds the child controls. Its MaxValue starts at 0, and its selection
            // changes are routed to this control's OnSelectionChanged.
            SelectedRange = new gridPosition();
            SelectedRange.BytesPerLine = m_BytesPerLine;
            SelectedRange.MaxValue = 0;
            SelectedRange.OnSelectionChanged += OnSelectionChanged;
            InitializeComponent();
            // Set after InitializeComponent, so this header text replaces whatever the designer
            // code gave the column.
            this.olvColumnAddress.Text = "Address";
            // Load and PreviewKeyDown belong to this control. The next two lines subscribe to the
            // inner list view, which exists only once InitializeComponent has run, so none of
            // these lines can move above that call.
            this.Load += new System.EventHandler(this.VerySimpleListView_Load);
            this.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.userDrawnObjectListView1_PreviewKeyDown);
            this.userDrawnObjectListView1.MouseWheelChanged += userDrawnObjectListView1_MouseWheelChanged;
            this.userDrawnObjectListView1.SizeChanged += userDrawnObjectListView1_SizeChanged;
            // Slot 0 of the scroll bar's marks is the range of the selection (see userDrawnObjectListView1_Paint).
            this.scrollBarEnhanced1.Bookmarks.Insert(0, new SyveNor.WinForms.ValueRangeScrollBarBookmark());
            // Writes the selection as formatted text (m_SaveToTextFileWorker_DoWork).
            m_SaveToFileWorker = new System.ComponentModel.BackgroundWorker { WorkerReportsProgress = true };
            // WorkerReportsProgress is set above because ReportProgress throws
            // InvalidOperationException when it is false. DoWork runs on a thread-pool thread.
            // ProgressChanged and RunWorkerCompleted are raised through the synchronization
            // context captured by RunWorkerAsync, which is the UI thread when the worker is
            // started from there.
            m_SaveToFileWorker.DoWork += m_SaveToTextFileWorker_DoWork;
            m_SaveToFileWorker.ProgressChanged += m_SaveToFileWorker_ProgressChanged;
            m_SaveToFileWorker.RunWorkerCompleted += m_SaveToFileWorker_RunWorkerCompleted;
        }

        /// <summary>
        /// These fields are assigned by InitializeComponent and are null until the constructor
        /// calls it.
        /// </summary>
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ContextMenuStrip cmStructureBinding;
        private System.Windows.Forms.ContextMenuStrip cmFileClosed;
        private System.Windows.Forms.FontDialog fontDialog1;
        private System.Windows.Forms.ToolStripMenuItem saveSelectionToFileTextCustomFormatToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip cmOpenFile;
        private System.Windows.Forms.ToolStripMenuItem CopyToClipboardCustomFormaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ADScopySelectedADSToFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ADSaddEmptyADSToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ADSaddADSFromFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemEdits;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItemEditsSeparatorAterPaste;
        private System.Windows.Forms.ToolStripMenuItem insertOverwriteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem findToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem bookmarkSelectionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openFolderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem firstDataColumnViewModeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem secondDataColumnViewModeToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem goToToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem hexadecimalToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem decimalToolStripMenuItem;
        private System.Windows.Forms.SplitContainer splitContainer0;
        private VSLV.UserDrawnObjectListView userDrawnObjectListView1;
        private System.Windows.Forms.ColumnHeader colAddress;
        private System.Windows.Forms.ColumnHeader colCharView;
        private System.Windows.Forms.ColumnHeader colHexView;
        private System.Windows.Forms.Timer highlightTimer;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ContextMenuStrip cmRow;
        private System.Windows.Forms.ToolStripMenuItem cmRowCutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cmRowDeleteToolStripMenuItem;
        private System.Windows.Forms.ToolTip toolTip1;
        // Created by VerySimpleListView.Designer.cs.
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.Panel panelVScrollBar;
        private System.Windows.Forms.Panel panelCornerSquare;
        /// <summary>
        /// Insert(0, ...) in the constructor puts the selection mark ahead of any marks already
        /// present, so marks appended later with Add land at index 1 or above.
        /// </summary>
        private SyveNor.WinForms.ScrollBarEnhanced scrollBarEnhanced1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparatorAfterBookmarks;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItemSeparatorAfterFindAndGo;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItemSeparatorAfterInsOvr;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItemSeparatorAfterCopySaveSelections;
        private System.Windows.Forms.ToolStripSeparator ADStoolStripMenuItemSeparator;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItemSeparatorAfterAddressViewMode;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItemSeparatorAfterColumnsViewMode;
        private System.Windows.Forms.ToolStripMenuItem copySelectedLinesToClipboardToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CopyToFileDefaultFormatToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveSelectionToFileBinaryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem alternateDataStreamsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addressColumnViewModeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fontToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bytesPerLineToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem8BytesPerLine;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem16BytesPerLine;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem32BytesPerLine;
        private System.Windows.Forms.ToolStripMenuItem openFileWithToolStripMenuItem;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private BrightIdeasSoftware.OLVColumn olvColumnAddress;
        private BrightIdeasSoftware.OLVColumn olvColumnData1;
        private BrightIdeasSoftware.OLVColumn olvColumnData2;
    }
}
