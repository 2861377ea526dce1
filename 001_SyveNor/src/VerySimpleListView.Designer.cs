namespace SyveNor {
    partial class VerySimpleListView {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ContextMenuStripColumnViewMode m_ContextMenuStripColumnViewModeInstance1 = null;
        private ContextMenuStripColumnViewMode m_ContextMenuStripColumnViewModeInstance2 = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            bool disposeIt = false;
            lock (this) {
                if (disposing && this.components != null) {
                    this.components.Dispose();
                    disposeIt = true;
                }
                base.Dispose(disposing);
            }
            if (disposeIt)  DisposeIt();
        }
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VerySimpleListView));
            this.label1 = new System.Windows.Forms.Label();
            this.cmStructureBinding = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ADScopySelectedADSToFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ADSaddEmptyADSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ADSaddADSFromFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmOpenFile = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.hexadecimalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.decimalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmFileClosed = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.saveSelectionToFileTextCustomFormatToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CopyToClipboardCustomFormaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.toolStripMenuItemEdits = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemEditsSeparatorAterPaste = new System.Windows.Forms.ToolStripSeparator();
            this.insertOverwriteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.firstDataColumnViewModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.secondDataColumnViewModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.findToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.goToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.bookmarkSelectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer0 = new System.Windows.Forms.SplitContainer();
            this.userDrawnObjectListView1 = new UserDrawnObjectListView();
            this.colAddress = new System.Windows.Forms.ColumnHeader();
            this.colHexView = new System.Windows.Forms.ColumnHeader(0);
            this.colCharView = new System.Windows.Forms.ColumnHeader();
            this.panel1 = new System.Windows.Forms.Panel();
            this.highlightTimer = new System.Windows.Forms.Timer(this.components);
            this.cmRow = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmRowCutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmRowDeleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.label1.SuspendLayout();
            this.cmFileClosed.SuspendLayout();
            this.cmRow.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer0)).BeginInit();
            this.splitContainer0.Panel1.SuspendLayout();
            this.splitContainer0.Panel2.SuspendLayout();
            this.splitContainer0.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoEllipsis = true;
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.ContextMenuStrip = this.cmOpenFile;
            this.label1.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::SyveNor.Common_VerySimpleListView.Properties.Settings.Default, "HexViewerInstructions", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.label1.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::SyveNor.Common_VerySimpleListView.Properties.Settings.Default, "AlphaCell", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.label1.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::SyveNor.Common_VerySimpleListView.Properties.Settings.Default, "HotItemColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.label1.Location = new System.Drawing.Point(55, 16);
            this.label1.MaximumSize = new System.Drawing.Size(351, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(106, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "HexViewerInstructions";
            this.label1.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.label1_PreviewKeyDown);
            this.label1.Paint += new System.Windows.Forms.PaintEventHandler(this.panelVScrollBar_Paint);
            this.label1.DragDrop += new System.Windows.Forms.DragEventHandler(this.label1_DragDrop);
            this.label1.DragEnter += new System.Windows.Forms.DragEventHandler(this.label1_DragEnter);
            this.label1.DragOver += new System.Windows.Forms.DragEventHandler(this.label1_DragOver);
            this.label1.DragLeave += new System.EventHandler(this.label1_DragLeave);
            this.label1.DoubleClick += new System.EventHandler(this.label1_DoubleClick);
            this.label1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.label1_MouseMove);
            // 
            // cmStructureBinding
            // 
            this.cmStructureBinding.Name = "cmSrtructureBindings";
            this.cmStructureBinding.Size = new System.Drawing.Size(53, 4);
            this.cmStructureBinding.Opening += new System.ComponentModel.CancelEventHandler(this.cmStructures_Opening);
            // 
            // ADScopySelectedADSToFileToolStripMenuItem
            // 
            this.ADScopySelectedADSToFileToolStripMenuItem.Name = "ADScopySelectedADSToFileToolStripMenuItem";
            this.ADScopySelectedADSToFileToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.ADScopySelectedADSToFileToolStripMenuItem.Text = "Copy selected ADS to file";
            this.ADScopySelectedADSToFileToolStripMenuItem.Click += new System.EventHandler(this.ADScopySelectedADSToFileToolStripMenuItem_Click);
            // 
            // ADSaddEmptyADSToolStripMenuItem
            // 
            this.ADSaddEmptyADSToolStripMenuItem.Name = "ADSaddEmptyADSToolStripMenuItem";
            this.ADSaddEmptyADSToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.ADSaddEmptyADSToolStripMenuItem.Text = "Add empty ADS";
            this.ADSaddEmptyADSToolStripMenuItem.Click += new System.EventHandler(this.ADSaddEmptyADSToolStripMenuItem_Click);
            // 
            // ADSaddADSFromFileToolStripMenuItem
            // 
            this.ADSaddADSFromFileToolStripMenuItem.Name = "ADSaddADSFromFileToolStripMenuItem";
            this.ADSaddADSFromFileToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.ADSaddADSFromFileToolStripMenuItem.Text = "Add ADS from file";
            this.ADSaddADSFromFileToolStripMenuItem.Click += new System.EventHandler(this.ADSaddADSFromFileToolStripMenuItem_Click);
            // 
            // cmOpenFile
            // 
            this.cmOpenFile.Name = "contextMenuStrip1";
            this.cmOpenFile.Size = new System.Drawing.Size(53, 4);
            this.cmOpenFile.Opening += new System.ComponentModel.CancelEventHandler(this.cmAddressViewMode_Opening);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(149, 6);
            this.toolStripSeparator1.Click += new System.EventHandler(this.toolStripSeparator1_Click);
            // 
            // hexadecimalToolStripMenuItem
            // 
            this.hexadecimalToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.hexadecimalToolStripMenuItem.Name = "hexadecimalToolStripMenuItem";
            this.hexadecimalToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.hexadecimalToolStripMenuItem.Text = "hexadecimal address";
            this.hexadecimalToolStripMenuItem.Click += new System.EventHandler(this.hexadecimalToolStripMenuItem_Click);
            // 
            // decimalToolStripMenuItem
            // 
            this.decimalToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.decimalToolStripMenuItem.Name = "decimalToolStripMenuItem";
            this.decimalToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.decimalToolStripMenuItem.Text = "decimal address";
            this.decimalToolStripMenuItem.Click += new System.EventHandler(this.decimalToolStripMenuItem_Click);
            // 
            // cmFileClosed
            // 
            this.cmFileClosed.Name = "contextMenuStrip1";
            this.cmFileClosed.Size = new System.Drawing.Size(53, 4);
            // 
            // saveSelectionToFileTextCustomFormatToolStripMenuItem
            // 
            this.saveSelectionToFileTextCustomFormatToolStripMenuItem.Name = "saveSelectionToFileTextCustomFormatToolStripMenuItem";
            this.saveSelectionToFileTextCustomFormatToolStripMenuItem.Size = new System.Drawing.Size(207, 22);
            this.saveSelectionToFileTextCustomFormatToolStripMenuItem.Text = "Save selection to file as text";
            this.saveSelectionToFileTextCustomFormatToolStripMenuItem.Click += new System.EventHandler(this.saveSelectionToFileTextCustomFormatToolStripMenuItem_Click);
            // 
            // CopyToClipboardCustomFormaToolStripMenuItem
            // 
            this.CopyToClipboardCustomFormaToolStripMenuItem.Name = "CopyToClipboardCustomFormaToolStripMenuItem";
            this.CopyToClipboardCustomFormaToolStripMenuItem.Size = new System.Drawing.Size(227, 22);
            this.CopyToClipboardCustomFormaToolStripMenuItem.Text = "Copy selection to clipboard as text";
            this.CopyToClipboardCustomFormaToolStripMenuItem.Click += new System.EventHandler(this.CopyToClipboardCustomFormaToolStripMenuItem_Click);
            // 
            // toolStripMenuItemEdits
            // 
            this.toolStripMenuItemEdits.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripMenuItemEdits.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem,
            this.cutToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.toolStripMenuItemEditsSeparatorAterPaste,
            this.insertOverwriteToolStripMenuItem,
            this.toolStripMenuItem1,
            this.firstDataColumnViewModeToolStripMenuItem,
            this.secondDataColumnViewModeToolStripMenuItem,
            this.selectAllToolStripMenuItem,
            this.toolStripMenuItem3,
            this.findToolStripMenuItem,
            this.goToToolStripMenuItem,
            this.toolStripMenuItem2,
            this.bookmarkSelectionToolStripMenuItem,
            this.openFolderToolStripMenuItem});
            this.toolStripMenuItemEdits.Name = "toolStripMenuItemEdits";
            this.toolStripMenuItemEdits.Size = new System.Drawing.Size(40, 20);
            this.toolStripMenuItemEdits.Text = "Edit";
            this.toolStripMenuItemEdits.DropDownOpening += new System.EventHandler(this.toolStripMenuItemEdits_DropDownOpening_1);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(275, 22);
            this.copyToolStripMenuItem.Text = "Copy (Ctrl + c)";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this.cutToolStripMenuItem.Size = new System.Drawing.Size(275, 22);
            this.cutToolStripMenuItem.Text = "Cut (Ctrl + x)";
            this.cutToolStripMenuItem.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(275, 22);
            this.pasteToolStripMenuItem.Text = "Paste (Ctrl + v)";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // toolStripMenuItemEditsSeparatorAterPaste
            // 
            this.toolStripMenuItemEditsSeparatorAterPaste.Name = "toolStripMenuItemEditsSeparatorAterPaste";
            this.toolStripMenuItemEditsSeparatorAterPaste.Size = new System.Drawing.Size(272, 6);
            this.toolStripMenuItemEditsSeparatorAterPaste.Click += new System.EventHandler(this.toolStripMenuItemEditsSeparatorAterPaste_Click);
            // 
            // insertOverwriteToolStripMenuItem
            // 
            this.insertOverwriteToolStripMenuItem.CheckOnClick = true;
            this.insertOverwriteToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.insertOverwriteToolStripMenuItem.Name = "insertOverwriteToolStripMenuItem";
            this.insertOverwriteToolStripMenuItem.Size = new System.Drawing.Size(275, 22);
            this.insertOverwriteToolStripMenuItem.Text = "Insert/Overwrite (Ins-key toggle)";
            this.insertOverwriteToolStripMenuItem.Click += new System.EventHandler(this.insertOverwriteToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(272, 6);
            // 
            // firstDataColumnViewModeToolStripMenuItem
            // 
            this.firstDataColumnViewModeToolStripMenuItem.Name = "firstDataColumnViewModeToolStripMenuItem";
            this.firstDataColumnViewModeToolStripMenuItem.ShowShortcutKeys = false;
            this.firstDataColumnViewModeToolStripMenuItem.Size = new System.Drawing.Size(275, 22);
            this.firstDataColumnViewModeToolStripMenuItem.Text = "First data column view mode (Ctrl + w)";
            // 
            // secondDataColumnViewModeToolStripMenuItem
            // 
            this.secondDataColumnViewModeToolStripMenuItem.Name = "secondDataColumnViewModeToolStripMenuItem";
            this.secondDataColumnViewModeToolStripMenuItem.ShowShortcutKeys = false;
            this.secondDataColumnViewModeToolStripMenuItem.Size = new System.Drawing.Size(275, 22);
            this.secondDataColumnViewModeToolStripMenuItem.Text = "Second data column view mode (Ctrl + q)";
            // 
            // selectAllToolStripMenuItem
            // 
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            this.selectAllToolStripMenuItem.Size = new System.Drawing.Size(275, 22);
            this.selectAllToolStripMenuItem.Text = "Select all (Ctrl + a)";
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(272, 6);
            // 
            // findToolStripMenuItem
            // 
            this.findToolStripMenuItem.Name = "findToolStripMenuItem";
            this.findToolStripMenuItem.Size = new System.Drawing.Size(275, 22);
            this.findToolStripMenuItem.Text = "Find ... (Ctrl + f)";
            // 
            // goToToolStripMenuItem
            // 
            this.goToToolStripMenuItem.Name = "goToToolStripMenuItem";
            this.goToToolStripMenuItem.Size = new System.Drawing.Size(275, 22);
            this.goToToolStripMenuItem.Text = "Goto (Ctrl + g)";
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(272, 6);
            // 
            // bookmarkSelectionToolStripMenuItem
            // 
            this.bookmarkSelectionToolStripMenuItem.Name = "bookmarkSelectionToolStripMenuItem";
            this.bookmarkSelectionToolStripMenuItem.Size = new System.Drawing.Size(275, 22);
            this.bookmarkSelectionToolStripMenuItem.Text = "Bookmark current selection (Ctrl + d)";
            this.bookmarkSelectionToolStripMenuItem.Click += new System.EventHandler(this.bookmarkSelectionToolStripMenuItem_Click);
            // 
            // openFolderToolStripMenuItem
            // 
            this.openFolderToolStripMenuItem.Name = "openFolderToolStripMenuItem";
            this.openFolderToolStripMenuItem.Size = new System.Drawing.Size(275, 22);
            this.openFolderToolStripMenuItem.Text = "Open Folder (Ctrl + o)";
            this.openFolderToolStripMenuItem.Click += new System.EventHandler(this.openFolderToolStripMenuItem_Click);
            // 
            // splitContainer0
            // 
            this.splitContainer0.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer0.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer0.IsSplitterFixed = true;
            this.splitContainer0.Location = new System.Drawing.Point(0, 0);
            this.splitContainer0.Margin = new System.Windows.Forms.Padding(2);
            this.splitContainer0.Name = "splitContainer0";
            // 
            // splitContainer0.Panel1
            // 
            this.splitContainer0.Panel1.Controls.Add(this.label1);
            this.splitContainer0.Panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panelVScrollBar_Paint);
            // 
            // splitContainer0.Panel2
            // 
            this.splitContainer0.Panel2.AutoScroll = true;
            this.splitContainer0.Panel2.AutoScrollMinSize = new System.Drawing.Size(250, 400);
            this.splitContainer0.Panel2.Controls.Add(this.userDrawnObjectListView1);
            this.splitContainer0.Panel2.Controls.Add(this.panel1);
            this.splitContainer0.Panel2.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.label1_PreviewKeyDown);
            this.splitContainer0.Panel2.DragDrop += new System.Windows.Forms.DragEventHandler(this.label1_DragDrop);
            this.splitContainer0.Panel2.DragEnter += new System.Windows.Forms.DragEventHandler(this.label1_DragEnter);
            this.splitContainer0.Panel2.DragOver += new System.Windows.Forms.DragEventHandler(this.label1_DragOver);
            this.splitContainer0.Panel2.DragLeave += new System.EventHandler(this.label1_DragLeave);
            this.splitContainer0.Panel2.DoubleClick += new System.EventHandler(this.label1_DoubleClick);
            this.splitContainer0.Panel2.Layout += new System.Windows.Forms.LayoutEventHandler(this.splitContainer0_Panel2_Layout);
            this.splitContainer0.Panel2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.label1_MouseMove);
            this.splitContainer0.Size = new System.Drawing.Size(424, 430);
            this.splitContainer0.SplitterDistance = 89;
            this.splitContainer0.TabIndex = 12;
            this.splitContainer0.Resize += new System.EventHandler(this.splitContainer0_Resize);
            // 
            // userDrawnObjectListView1
            // 
            this.userDrawnObjectListView1.CellEditUseWholeCell = false;
            this.userDrawnObjectListView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colAddress,
            this.colHexView,
            this.colCharView});
            this.userDrawnObjectListView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.userDrawnObjectListView1.FullRowSelect = true;
            this.userDrawnObjectListView1.HeaderWordWrap = true;
            this.userDrawnObjectListView1.HideSelection = false;
            this.userDrawnObjectListView1.Location = new System.Drawing.Point(0, 0);
            this.userDrawnObjectListView1.Margin = new System.Windows.Forms.Padding(2);
            this.userDrawnObjectListView1.Name = "userDrawnObjectListView1";
            this.userDrawnObjectListView1.OwnerDraw = true;
            this.userDrawnObjectListView1.Size = new System.Drawing.Size(319, 430);
            this.userDrawnObjectListView1.TabIndex = 6;
            this.userDrawnObjectListView1.UseCompatibleStateImageBehavior = false;
            this.userDrawnObjectListView1.View = System.Windows.Forms.View.Details;
            // 
            // colAddress
            // 
            this.colAddress.Text = "Address";
            this.colAddress.Width = 86;
            // 
            // colHexView
            // 
            this.colHexView.DisplayIndex = 2;
            this.colHexView.Text = "Hex view";
            this.colHexView.Width = 130;
            // 
            // colCharView
            // 
            this.colCharView.DisplayIndex = 1;
            this.colCharView.Text = "Character view";
            this.colCharView.Width = 130;
            // 
            // panel1
            // 
            this.panel1.ContextMenuStrip = this.cmRow;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(319, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(0, 427);
            this.panel1.TabIndex = 16;
            this.panel1.Visible = false;
            // 
            // cmRow
            // 
            this.cmRow.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmRowCutToolStripMenuItem,
            this.cmRowDeleteToolStripMenuItem});
            this.cmRow.Name = "cmRow";
            this.cmRow.Size = new System.Drawing.Size(108, 48);
            this.cmRow.Opening += new System.ComponentModel.CancelEventHandler(this.cmRow_Opening);
            // 
            // cmRowCutToolStripMenuItem
            // 
            this.cmRowCutToolStripMenuItem.Name = "cmRowCutToolStripMenuItem";
            this.cmRowCutToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.cmRowCutToolStripMenuItem.Text = "Cut";
            this.cmRowCutToolStripMenuItem.Click += new System.EventHandler(this.cmRowCutToolStripMenuItem_Click);
            // 
            // cmRowDeleteToolStripMenuItem
            // 
            this.cmRowDeleteToolStripMenuItem.Name = "cmRowDeleteToolStripMenuItem";
            this.cmRowDeleteToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.cmRowDeleteToolStripMenuItem.Text = "Delete";
            // 
            // VerySimpleListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer0);
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "VerySimpleListView";
            this.Size = new System.Drawing.Size(424, 430);
            this.Load += new System.EventHandler(this.VerySimpleListView_Load);
            this.Resize += new System.EventHandler(this.VerySimpleListView_Resize);
            this.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.label1_PreviewKeyDown);
            this.label1.ResumeLayout(false);
            this.label1.PerformLayout();
            this.cmFileClosed.ResumeLayout(false);
            this.cmRow.ResumeLayout(false);
            this.splitContainer0.Panel1.ResumeLayout(false);
            this.splitContainer0.Panel1.PerformLayout();
            this.splitContainer0.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer0)).EndInit();
            this.splitContainer0.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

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
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem hexadecimalToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem decimalToolStripMenuItem;
        private System.Windows.Forms.SplitContainer splitContainer0;
        private UserDrawnObjectListView userDrawnObjectListView1;
        private System.Windows.Forms.ColumnHeader colAddress;
        private System.Windows.Forms.ColumnHeader colCharView;
        private System.Windows.Forms.ColumnHeader colHexView;
        private System.Windows.Forms.Timer highlightTimer;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ContextMenuStrip cmRow;
        private System.Windows.Forms.ToolStripMenuItem cmRowCutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cmRowDeleteToolStripMenuItem;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
