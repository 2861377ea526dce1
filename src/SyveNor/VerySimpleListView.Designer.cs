namespace SyveNor
{
    partial class VerySimpleListView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private void openFileWithToolStripMenuItem_Click( object sender, System.EventArgs e )
        {
            if ( !string.IsNullOrEmpty( m_FileSpec ) )
            {
                try
                {
                    HexViewer.Utils.OpenWith( m_FileSpec );
                }
                catch ( System.Exception ex )
                {
                    System.Windows.Forms.MessageBox.Show( ex.Message, "Cannot open file", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk );
                }
            }
        }

        #region Windows Form Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container( );
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader( );
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader( );
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader( );
            this.panelVScrollBar = new System.Windows.Forms.Panel( );
            this.scrollBarEnhanced1 = new SyveNor.WinForms.ScrollBarEnhanced( );
            this.panelCornerSquare = new System.Windows.Forms.Panel( );
            this.toolTip1 = new System.Windows.Forms.ToolTip( this.components );
            this.fontDialog1 = new System.Windows.Forms.FontDialog( );
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip( this.components );
            this.bookmarkSelectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem( );
            this.toolStripSeparatorAfterBookmarks = new System.Windows.Forms.ToolStripSeparator( );
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem( );
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem( );
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem( );
            this.toolStripMenuItemEditsSeparatorAterPaste = new System.Windows.Forms.ToolStripSeparator( );
            this.findToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem( );
            this.goToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem( );
            this.toolStripMenuItemSeparatorAfterFindAndGo = new System.Windows.Forms.ToolStripSeparator( );
            this.insertOverwriteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem( );
            this.toolStripMenuItemSeparatorAfterInsOvr = new System.Windows.Forms.ToolStripSeparator( );
            this.copySelectedLinesToClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem( );
            this.CopyToFileDefaultFormatToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem( );
            this.CopyToClipboardCustomFormaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem( );
            this.saveSelectionToFileBinaryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem( );
            this.toolStripMenuItemSeparatorAfterCopySaveSelections = new System.Windows.Forms.ToolStripSeparator( );
            this.alternateDataStreamsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem( );
            this.ADStoolStripMenuItemSeparator = new System.Windows.Forms.ToolStripSeparator( );
            this.addressColumnViewModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem( );
            this.hexadecimalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem( );
            this.decimalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem( );
            this.toolStripMenuItemSeparatorAfterAddressViewMode = new System.Windows.Forms.ToolStripSeparator( );
            this.firstDataColumnViewModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem( );
            this.secondDataColumnViewModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem( );
            this.toolStripMenuItemSeparatorAfterColumnsViewMode = new System.Windows.Forms.ToolStripSeparator( );
            this.fontToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem( );
            this.bytesPerLineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem( );
            this.toolStripMenuItem8BytesPerLine = new System.Windows.Forms.ToolStripMenuItem( );
            this.toolStripMenuItem16BytesPerLine = new System.Windows.Forms.ToolStripMenuItem( );
            this.toolStripMenuItem32BytesPerLine = new System.Windows.Forms.ToolStripMenuItem( );
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator( );
            this.openFileWithToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem( );
            this.openFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem( );
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog( );
            this.userDrawnObjectListView1 = new VSLV.UserDrawnObjectListView( );
            this.olvColumnAddress = new BrightIdeasSoftware.OLVColumn( );
            this.olvColumnData1 = new BrightIdeasSoftware.OLVColumn( );
            this.olvColumnData2 = new BrightIdeasSoftware.OLVColumn( );
            this.panelVScrollBar.SuspendLayout( );
            this.contextMenuStrip1.SuspendLayout( );
            ( (System.ComponentModel.ISupportInitialize)( this.userDrawnObjectListView1 ) ).BeginInit( );
            this.SuspendLayout( );
            // 
            // columnHeader1
            // 
            this.columnHeader1.Width = 57;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Width = 98;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Width = 103;
            // 
            // panelVScrollBar
            // 
            this.panelVScrollBar.Controls.Add( this.scrollBarEnhanced1 );
            this.panelVScrollBar.Controls.Add( this.panelCornerSquare );
            this.panelVScrollBar.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelVScrollBar.Location = new System.Drawing.Point( 290, 0 );
            this.panelVScrollBar.Margin = new System.Windows.Forms.Padding( 0 );
            this.panelVScrollBar.Name = "panelVScrollBar";
            this.panelVScrollBar.Size = new System.Drawing.Size( 56, 325 );
            this.panelVScrollBar.TabIndex = 6;
            this.panelVScrollBar.Paint += new System.Windows.Forms.PaintEventHandler( this.panelVScrollBar_Paint );
            // 
            // scrollBarEnhanced1
            // 
            this.scrollBarEnhanced1.Dock = System.Windows.Forms.DockStyle.Right;
            this.scrollBarEnhanced1.InitialDelay = 400;
            this.scrollBarEnhanced1.LargeChange = new decimal( new int[] {
            10,
            0,
            0,
            0} );
            this.scrollBarEnhanced1.Location = new System.Drawing.Point( 39, 0 );
            this.scrollBarEnhanced1.Maximum = new decimal( new int[] {
            100,
            0,
            0,
            0} );
            this.scrollBarEnhanced1.Minimum = new decimal( new int[] {
            0,
            0,
            0,
            0} );
            this.scrollBarEnhanced1.Name = "scrollBarEnhanced1";
            this.scrollBarEnhanced1.RepeatRate = 62;
            this.scrollBarEnhanced1.Size = new System.Drawing.Size( 17, 292 );
            this.scrollBarEnhanced1.SmallChange = new decimal( new int[] {
            1,
            0,
            0,
            0} );
            this.scrollBarEnhanced1.TabIndex = 4;
            this.scrollBarEnhanced1.Value = new decimal( new int[] {
            0,
            0,
            0,
            0} );
            this.scrollBarEnhanced1.ToolTipNeeded += new System.EventHandler<SyveNor.WinForms.TooltipNeededEventArgs>( this.scrollBarEnhanced1_ScrollBarToolTipNeeded );
            this.scrollBarEnhanced1.ValueChanged += new System.EventHandler( this.scrollBarEnhanced1_ValueChanged );
            // 
            // panelCornerSquare
            // 
            this.panelCornerSquare.BackColor = System.Drawing.SystemColors.ControlLight;
            this.panelCornerSquare.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelCornerSquare.Location = new System.Drawing.Point( 0, 292 );
            this.panelCornerSquare.Name = "panelCornerSquare";
            this.panelCornerSquare.Size = new System.Drawing.Size( 56, 33 );
            this.panelCornerSquare.TabIndex = 2;
            // 
            // fontDialog1
            // 
            this.fontDialog1.AllowVectorFonts = false;
            this.fontDialog1.AllowVerticalFonts = false;
            this.fontDialog1.Color = System.Drawing.SystemColors.ControlText;
            this.fontDialog1.FixedPitchOnly = true;
            this.fontDialog1.FontMustExist = true;
            this.fontDialog1.MaxSize = 20;
            this.fontDialog1.MinSize = 6;
            this.fontDialog1.ShowEffects = false;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.bookmarkSelectionToolStripMenuItem,
            this.toolStripSeparatorAfterBookmarks,
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.toolStripMenuItemEditsSeparatorAterPaste,
            this.findToolStripMenuItem,
            this.goToToolStripMenuItem,
            this.toolStripMenuItemSeparatorAfterFindAndGo,
            this.insertOverwriteToolStripMenuItem,
            this.toolStripMenuItemSeparatorAfterInsOvr,
            this.copySelectedLinesToClipboardToolStripMenuItem,
            this.saveSelectionToFileBinaryToolStripMenuItem,
            this.toolStripMenuItemSeparatorAfterCopySaveSelections,
            this.alternateDataStreamsToolStripMenuItem,
            this.ADStoolStripMenuItemSeparator,
            this.addressColumnViewModeToolStripMenuItem,
            this.toolStripMenuItemSeparatorAfterAddressViewMode,
            this.firstDataColumnViewModeToolStripMenuItem,
            this.secondDataColumnViewModeToolStripMenuItem,
            this.toolStripMenuItemSeparatorAfterColumnsViewMode,
            this.fontToolStripMenuItem,
            this.bytesPerLineToolStripMenuItem,
            this.toolStripMenuItem3,
            this.openFileWithToolStripMenuItem,
            this.openFolderToolStripMenuItem} );
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size( 289, 454 );
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler( this.contextMenuStrip1_Opening );
            // 
            // bookmarkSelectionToolStripMenuItem
            // 
            this.bookmarkSelectionToolStripMenuItem.Image = global::SyveNor.Properties.Resources.star_32;
            this.bookmarkSelectionToolStripMenuItem.Name = "bookmarkSelectionToolStripMenuItem";
            this.bookmarkSelectionToolStripMenuItem.ShortcutKeys = ( (System.Windows.Forms.Keys)( ( System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.B ) ) );
            this.bookmarkSelectionToolStripMenuItem.Size = new System.Drawing.Size( 288, 22 );
            this.bookmarkSelectionToolStripMenuItem.Text = "Bookmark selected range";
            this.bookmarkSelectionToolStripMenuItem.Click += new System.EventHandler( this.bookmarkSelectionToolStripMenuItem_Click );
            // 
            // toolStripSeparatorAfterBookmarks
            // 
            this.toolStripSeparatorAfterBookmarks.Name = "toolStripSeparatorAfterBookmarks";
            this.toolStripSeparatorAfterBookmarks.Size = new System.Drawing.Size( 285, 6 );
            this.toolStripSeparatorAfterBookmarks.Click += new System.EventHandler( this.toolStripSeparator1_Click );
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.ShortcutKeys = ( (System.Windows.Forms.Keys)( ( System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X ) ) );
            this.cutToolStripMenuItem.Size = new System.Drawing.Size( 288, 22 );
            this.cutToolStripMenuItem.Text = "Cu&t";
            this.cutToolStripMenuItem.Click += new System.EventHandler( this.cutToolStripMenuItem_Click );
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = ( (System.Windows.Forms.Keys)( ( System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C ) ) );
            this.copyToolStripMenuItem.Size = new System.Drawing.Size( 288, 22 );
            this.copyToolStripMenuItem.Text = "&Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler( this.copyToolStripMenuItem_Click );
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeys = ( (System.Windows.Forms.Keys)( ( System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V ) ) );
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size( 288, 22 );
            this.pasteToolStripMenuItem.Text = "&Paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler( this.pasteToolStripMenuItem_Click );
            // 
            // toolStripMenuItemEditsSeparatorAterPaste
            // 
            this.toolStripMenuItemEditsSeparatorAterPaste.Name = "toolStripMenuItemEditsSeparatorAterPaste";
            this.toolStripMenuItemEditsSeparatorAterPaste.Size = new System.Drawing.Size( 285, 6 );
            this.toolStripMenuItemEditsSeparatorAterPaste.Click += new System.EventHandler( this.toolStripMenuItemEditsSeparatorAterPaste_Click );
            // 
            // findToolStripMenuItem
            // 
            this.findToolStripMenuItem.Name = "findToolStripMenuItem";
            this.findToolStripMenuItem.ShortcutKeys = ( (System.Windows.Forms.Keys)( ( System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F ) ) );
            this.findToolStripMenuItem.Size = new System.Drawing.Size( 288, 22 );
            this.findToolStripMenuItem.Text = "&Find...";
            this.findToolStripMenuItem.Click += new System.EventHandler( this.toolStripMenuItemFind_Click );
            // 
            // goToToolStripMenuItem
            // 
            this.goToToolStripMenuItem.Name = "goToToolStripMenuItem";
            this.goToToolStripMenuItem.ShortcutKeys = ( (System.Windows.Forms.Keys)( ( System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.G ) ) );
            this.goToToolStripMenuItem.Size = new System.Drawing.Size( 288, 22 );
            this.goToToolStripMenuItem.Text = "&Go To...";
            this.goToToolStripMenuItem.Click += new System.EventHandler( this.toolStripMenuItemGoTo_Click );
            // 
            // toolStripMenuItemSeparatorAfterFindAndGo
            // 
            this.toolStripMenuItemSeparatorAfterFindAndGo.Name = "toolStripMenuItemSeparatorAfterFindAndGo";
            this.toolStripMenuItemSeparatorAfterFindAndGo.Size = new System.Drawing.Size( 285, 6 );
            this.toolStripMenuItemSeparatorAfterFindAndGo.Click += new System.EventHandler( this.toolStripMenuItemSeparatorAfterFindAndGo_Click );
            // 
            // insertOverwriteToolStripMenuItem
            // 
            this.insertOverwriteToolStripMenuItem.Name = "insertOverwriteToolStripMenuItem";
            this.insertOverwriteToolStripMenuItem.Size = new System.Drawing.Size( 288, 22 );
            this.insertOverwriteToolStripMenuItem.Text = "Insert/Overwrite...";
            this.insertOverwriteToolStripMenuItem.Click += new System.EventHandler( this.insertOverwriteToolStripMenuItem_Click );
            // 
            // toolStripMenuItemSeparatorAfterInsOvr
            // 
            this.toolStripMenuItemSeparatorAfterInsOvr.Name = "toolStripMenuItemSeparatorAfterInsOvr";
            this.toolStripMenuItemSeparatorAfterInsOvr.Size = new System.Drawing.Size( 285, 6 );
            // 
            // copySelectedLinesToClipboardToolStripMenuItem
            // 
            this.copySelectedLinesToClipboardToolStripMenuItem.DropDownItems.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.CopyToFileDefaultFormatToolStripMenuItem,
            this.CopyToClipboardCustomFormaToolStripMenuItem} );
            this.copySelectedLinesToClipboardToolStripMenuItem.Name = "copySelectedLinesToClipboardToolStripMenuItem";
            this.copySelectedLinesToClipboardToolStripMenuItem.Size = new System.Drawing.Size( 288, 22 );
            this.copySelectedLinesToClipboardToolStripMenuItem.Text = "Copy Selection As Formatted Text";
            // 
            // CopyToFileDefaultFormatToolStripMenuItem
            // 
            this.CopyToFileDefaultFormatToolStripMenuItem.Name = "CopyToFileDefaultFormatToolStripMenuItem";
            this.CopyToFileDefaultFormatToolStripMenuItem.ShortcutKeys = ( (System.Windows.Forms.Keys)( ( ( System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt )
            | System.Windows.Forms.Keys.F ) ) );
            this.CopyToFileDefaultFormatToolStripMenuItem.Size = new System.Drawing.Size( 217, 22 );
            this.CopyToFileDefaultFormatToolStripMenuItem.Text = "To File...";
            this.CopyToFileDefaultFormatToolStripMenuItem.Click += new System.EventHandler( this.saveSelectionToFileTextCustomFormatToolStripMenuItem_Click );
            // 
            // CopyToClipboardCustomFormaToolStripMenuItem
            // 
            this.CopyToClipboardCustomFormaToolStripMenuItem.Name = "CopyToClipboardCustomFormaToolStripMenuItem";
            this.CopyToClipboardCustomFormaToolStripMenuItem.ShortcutKeys = ( (System.Windows.Forms.Keys)( ( ( System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt )
            | System.Windows.Forms.Keys.C ) ) );
            this.CopyToClipboardCustomFormaToolStripMenuItem.Size = new System.Drawing.Size( 217, 22 );
            this.CopyToClipboardCustomFormaToolStripMenuItem.Text = "To Clipboard...";
            this.CopyToClipboardCustomFormaToolStripMenuItem.Click += new System.EventHandler( this.CopyToClipboardCustomFormaToolStripMenuItem_Click );
            // 
            // saveSelectionToFileBinaryToolStripMenuItem
            // 
            this.saveSelectionToFileBinaryToolStripMenuItem.Name = "saveSelectionToFileBinaryToolStripMenuItem";
            this.saveSelectionToFileBinaryToolStripMenuItem.ShortcutKeys = ( (System.Windows.Forms.Keys)( ( System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S ) ) );
            this.saveSelectionToFileBinaryToolStripMenuItem.Size = new System.Drawing.Size( 288, 22 );
            this.saveSelectionToFileBinaryToolStripMenuItem.Text = "Save Selection To File (Binary)...";
            this.saveSelectionToFileBinaryToolStripMenuItem.Click += new System.EventHandler( this.toolStripMenuItemSaveSelectionToFileBinary_Click );
            // 
            // toolStripMenuItemSeparatorAfterCopySaveSelections
            // 
            this.toolStripMenuItemSeparatorAfterCopySaveSelections.Name = "toolStripMenuItemSeparatorAfterCopySaveSelections";
            this.toolStripMenuItemSeparatorAfterCopySaveSelections.Size = new System.Drawing.Size( 285, 6 );
            // 
            // alternateDataStreamsToolStripMenuItem
            // 
            this.alternateDataStreamsToolStripMenuItem.Name = "alternateDataStreamsToolStripMenuItem";
            this.alternateDataStreamsToolStripMenuItem.Size = new System.Drawing.Size( 288, 22 );
            this.alternateDataStreamsToolStripMenuItem.Text = "Alternate Data Streams (ADS)";
            // 
            // ADStoolStripMenuItemSeparator
            // 
            this.ADStoolStripMenuItemSeparator.Name = "ADStoolStripMenuItemSeparator";
            this.ADStoolStripMenuItemSeparator.Size = new System.Drawing.Size( 285, 6 );
            // 
            // addressColumnViewModeToolStripMenuItem
            // 
            this.addressColumnViewModeToolStripMenuItem.DropDownItems.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.hexadecimalToolStripMenuItem,
            this.decimalToolStripMenuItem} );
            this.addressColumnViewModeToolStripMenuItem.Name = "addressColumnViewModeToolStripMenuItem";
            this.addressColumnViewModeToolStripMenuItem.ShortcutKeys = ( (System.Windows.Forms.Keys)( ( System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A ) ) );
            this.addressColumnViewModeToolStripMenuItem.Size = new System.Drawing.Size( 288, 22 );
            this.addressColumnViewModeToolStripMenuItem.Text = "Address Column View Mode";
            // 
            // hexadecimalToolStripMenuItem
            // 
            this.hexadecimalToolStripMenuItem.Checked = true;
            this.hexadecimalToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.hexadecimalToolStripMenuItem.Name = "hexadecimalToolStripMenuItem";
            this.hexadecimalToolStripMenuItem.Size = new System.Drawing.Size( 142, 22 );
            this.hexadecimalToolStripMenuItem.Text = "Hexadecimal";
            this.hexadecimalToolStripMenuItem.Click += new System.EventHandler( this.hexadecimalToolStripMenuItem_Click );
            // 
            // decimalToolStripMenuItem
            // 
            this.decimalToolStripMenuItem.Name = "decimalToolStripMenuItem";
            this.decimalToolStripMenuItem.Size = new System.Drawing.Size( 142, 22 );
            this.decimalToolStripMenuItem.Text = "Decimal";
            this.decimalToolStripMenuItem.Click += new System.EventHandler( this.decimalToolStripMenuItem_Click );
            // 
            // toolStripMenuItemSeparatorAfterAddressViewMode
            // 
            this.toolStripMenuItemSeparatorAfterAddressViewMode.Name = "toolStripMenuItemSeparatorAfterAddressViewMode";
            this.toolStripMenuItemSeparatorAfterAddressViewMode.Size = new System.Drawing.Size( 285, 6 );
            // 
            // firstDataColumnViewModeToolStripMenuItem
            // 
            this.firstDataColumnViewModeToolStripMenuItem.Name = "firstDataColumnViewModeToolStripMenuItem";
            this.firstDataColumnViewModeToolStripMenuItem.ShortcutKeys = ( (System.Windows.Forms.Keys)( ( ( ( System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Space )
            | System.Windows.Forms.Keys.ShiftKey )
            | System.Windows.Forms.Keys.LButton ) ) );
            this.firstDataColumnViewModeToolStripMenuItem.Size = new System.Drawing.Size( 288, 22 );
            this.firstDataColumnViewModeToolStripMenuItem.Text = "First Data Column View Mode";
            // 
            // secondDataColumnViewModeToolStripMenuItem
            // 
            this.secondDataColumnViewModeToolStripMenuItem.Name = "secondDataColumnViewModeToolStripMenuItem";
            this.secondDataColumnViewModeToolStripMenuItem.ShortcutKeys = ( (System.Windows.Forms.Keys)( ( ( ( System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Space )
            | System.Windows.Forms.Keys.ShiftKey )
            | System.Windows.Forms.Keys.RButton ) ) );
            this.secondDataColumnViewModeToolStripMenuItem.Size = new System.Drawing.Size( 288, 22 );
            this.secondDataColumnViewModeToolStripMenuItem.Text = "Second Data Column View Mode";
            // 
            // toolStripMenuItemSeparatorAfterColumnsViewMode
            // 
            this.toolStripMenuItemSeparatorAfterColumnsViewMode.Name = "toolStripMenuItemSeparatorAfterColumnsViewMode";
            this.toolStripMenuItemSeparatorAfterColumnsViewMode.Size = new System.Drawing.Size( 285, 6 );
            // 
            // fontToolStripMenuItem
            // 
            this.fontToolStripMenuItem.Name = "fontToolStripMenuItem";
            this.fontToolStripMenuItem.ShortcutKeys = ( (System.Windows.Forms.Keys)( ( System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T ) ) );
            this.fontToolStripMenuItem.Size = new System.Drawing.Size( 288, 22 );
            this.fontToolStripMenuItem.Text = "Font...";
            this.fontToolStripMenuItem.Click += new System.EventHandler( this.fontToolStripMenuItem_Click );
            // 
            // bytesPerLineToolStripMenuItem
            // 
            this.bytesPerLineToolStripMenuItem.DropDownItems.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem8BytesPerLine,
            this.toolStripMenuItem16BytesPerLine,
            this.toolStripMenuItem32BytesPerLine} );
            this.bytesPerLineToolStripMenuItem.Name = "bytesPerLineToolStripMenuItem";
            this.bytesPerLineToolStripMenuItem.ShortcutKeys = ( (System.Windows.Forms.Keys)( ( System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.B ) ) );
            this.bytesPerLineToolStripMenuItem.Size = new System.Drawing.Size( 288, 22 );
            this.bytesPerLineToolStripMenuItem.Text = "Bytes per Display Line";
            // 
            // toolStripMenuItem8BytesPerLine
            // 
            this.toolStripMenuItem8BytesPerLine.Name = "toolStripMenuItem8BytesPerLine";
            this.toolStripMenuItem8BytesPerLine.Size = new System.Drawing.Size( 86, 22 );
            this.toolStripMenuItem8BytesPerLine.Text = "8";
            this.toolStripMenuItem8BytesPerLine.Click += new System.EventHandler( this.toolStripComboBoxBytesPErLineValue_SelectedIndexChanged );
            // 
            // toolStripMenuItem16BytesPerLine
            // 
            this.toolStripMenuItem16BytesPerLine.Checked = true;
            this.toolStripMenuItem16BytesPerLine.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripMenuItem16BytesPerLine.Name = "toolStripMenuItem16BytesPerLine";
            this.toolStripMenuItem16BytesPerLine.Size = new System.Drawing.Size( 86, 22 );
            this.toolStripMenuItem16BytesPerLine.Text = "16";
            this.toolStripMenuItem16BytesPerLine.Click += new System.EventHandler( this.toolStripComboBoxBytesPErLineValue_SelectedIndexChanged );
            // 
            // toolStripMenuItem32BytesPerLine
            // 
            this.toolStripMenuItem32BytesPerLine.Name = "toolStripMenuItem32BytesPerLine";
            this.toolStripMenuItem32BytesPerLine.Size = new System.Drawing.Size( 86, 22 );
            this.toolStripMenuItem32BytesPerLine.Text = "32";
            this.toolStripMenuItem32BytesPerLine.Click += new System.EventHandler( this.toolStripComboBoxBytesPErLineValue_SelectedIndexChanged );
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size( 285, 6 );
            // 
            // openFolderToolStripMenuItem
            // 
            this.openFolderToolStripMenuItem.Name = "openFolderToolStripMenuItem";
            this.openFolderToolStripMenuItem.ShortcutKeys = ( (System.Windows.Forms.Keys)( ( System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.O ) ) );
            this.openFolderToolStripMenuItem.Size = new System.Drawing.Size( 288, 22 );
            this.openFolderToolStripMenuItem.Text = "Open Folder Containing This File";
            this.openFolderToolStripMenuItem.Click += new System.EventHandler( this.openFolderToolStripMenuItem_Click );
            // 
            // userDrawnObjectListView1
            // 
            this.userDrawnObjectListView1.AllColumns.Add( this.olvColumnAddress );
            this.userDrawnObjectListView1.AllColumns.Add( this.olvColumnData1 );
            this.userDrawnObjectListView1.AllColumns.Add( this.olvColumnData2 );
            this.userDrawnObjectListView1.AllowDrop = true;
            this.userDrawnObjectListView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.userDrawnObjectListView1.CheckBoxes = false;
            this.userDrawnObjectListView1.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this.olvColumnAddress,
            this.olvColumnData1,
            this.olvColumnData2} );
            this.userDrawnObjectListView1.CopySelectionOnControlC = false;
            this.userDrawnObjectListView1.CopySelectionOnControlCUsesDragSource = false;
            this.userDrawnObjectListView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.userDrawnObjectListView1.HasCollapsibleGroups = false;
            this.userDrawnObjectListView1.HideSelection = false;
            this.userDrawnObjectListView1.IsSearchOnSortColumn = false;
            this.userDrawnObjectListView1.LabelWrap = false;
            this.userDrawnObjectListView1.LineHeight = 15.09375F;
            this.userDrawnObjectListView1.Location = new System.Drawing.Point( 0, 0 );
            this.userDrawnObjectListView1.MultiSelect = false;
            this.userDrawnObjectListView1.Name = "userDrawnObjectListView1";
            this.userDrawnObjectListView1.SelectAllOnControlA = false;
            this.userDrawnObjectListView1.SelectColumnsMenuStaysOpen = false;
            this.userDrawnObjectListView1.SelectColumnsOnRightClick = false;
            this.userDrawnObjectListView1.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.None;
            this.userDrawnObjectListView1.ShowFilterMenuOnRightClick = false;
            this.userDrawnObjectListView1.ShowGroups = false;
            this.userDrawnObjectListView1.ShowSortIndicators = false;
            this.userDrawnObjectListView1.Size = new System.Drawing.Size( 290, 325 );
            this.userDrawnObjectListView1.SortGroupItemsByPrimaryColumn = false;
            this.userDrawnObjectListView1.TabIndex = 7;
            this.userDrawnObjectListView1.UseCompatibleStateImageBehavior = false;
            this.userDrawnObjectListView1.UseFilterIndicator = false;
            this.userDrawnObjectListView1.View = System.Windows.Forms.View.Details;
            this.userDrawnObjectListView1.VirtualMode = true;
            this.userDrawnObjectListView1.Paint += new VSLV.OnPaintEventHandler( this.userDrawnObjectListView1_Paint );
            this.userDrawnObjectListView1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler( this.listViewHeader_ColumnClick );
            this.userDrawnObjectListView1.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler( this.listViewHeader_ColumnWidthChanged );
            this.userDrawnObjectListView1.DragDrop += new System.Windows.Forms.DragEventHandler( this.userDrawnObjectListView1_DragDrop );
            this.userDrawnObjectListView1.DragEnter += new System.Windows.Forms.DragEventHandler( this.userDrawnObjectListView1_DragEnter );
            this.userDrawnObjectListView1.DragOver += new System.Windows.Forms.DragEventHandler( this.userDrawnObjectListView1_DragOver );
            this.userDrawnObjectListView1.DragLeave += new System.EventHandler( this.userDrawnObjectListView1_DragLeave );
            this.userDrawnObjectListView1.DoubleClick += new System.EventHandler( this.userDrawnObjectListView1_DoubleClick );
            this.userDrawnObjectListView1.KeyDown += new System.Windows.Forms.KeyEventHandler( this.pxHexViewer_KeyDown );
            this.userDrawnObjectListView1.MouseDown += new System.Windows.Forms.MouseEventHandler( this.userDrawnObjectListView1_MouseDown );
            this.userDrawnObjectListView1.MouseLeave += new System.EventHandler( this.userDrawnObjectListView1_MouseLeave );
            this.userDrawnObjectListView1.MouseMove += new System.Windows.Forms.MouseEventHandler( this.userDrawnObjectListView1_MouseMove );
            this.userDrawnObjectListView1.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler( this.userDrawnObjectListView1_PreviewKeyDown );
            // 
            // olvColumnAddress
            // 
            this.olvColumnAddress.ToolTipText = "Click to toggle address display mode (Hex or Dec)";
            this.olvColumnAddress.Width = 123;
            // 
            // olvColumnData1
            // 
            this.olvColumnData1.ToolTipText = "Click to toggle data display mode";
            this.olvColumnData1.Width = 95;
            // 
            // olvColumnData2
            // 
            this.olvColumnData2.ToolTipText = "Click to toggle data display mode";
            // 
            // openFileWithToolStripMenuItem
            // 
            this.openFileWithToolStripMenuItem.Name = "openFileWithToolStripMenuItem";
            this.openFileWithToolStripMenuItem.Size = new System.Drawing.Size( 288, 22 );
            this.openFileWithToolStripMenuItem.Text = "Open File With...";
            this.openFileWithToolStripMenuItem.Click += new System.EventHandler( this.openFileWithToolStripMenuItem_Click );
            // 
            // VerySimpleListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 7F, 15F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.Controls.Add( this.userDrawnObjectListView1 );
            this.Controls.Add( this.panelVScrollBar );
            this.Font = new System.Drawing.Font( "Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.Name = "VerySimpleListView";
            this.Size = new System.Drawing.Size( 346, 325 );
            this.Resize += new System.EventHandler( this.VerySimpleListView_Resize );
            this.panelVScrollBar.ResumeLayout( false );
            this.contextMenuStrip1.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.userDrawnObjectListView1 ) ).EndInit( );
            this.ResumeLayout( false );

        }
        #endregion
    }
}
