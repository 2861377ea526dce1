namespace SyveNor
{
    partial class InsertOverwriteDlg
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InsertOverwriteDlg));
            this.panelButtons = new System.Windows.Forms.Panel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonReset = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.groupBoxMode = new System.Windows.Forms.GroupBox();
            this.comboBoxOverwriteMode = new System.Windows.Forms.ComboBox();
            this.radioButtonOverwrite = new System.Windows.Forms.RadioButton();
            this.radioButtonInsert = new System.Windows.Forms.RadioButton();
            this.groupBoxStartAddress = new System.Windows.Forms.GroupBox();
            this.buttonChangeStartAddress = new System.Windows.Forms.Button();
            this.labelStartAddress = new System.Windows.Forms.Label();
            this.linkLabelSelectFromFile = new System.Windows.Forms.LinkLabel();
            this.openFileDialogSelectFromFile = new System.Windows.Forms.OpenFileDialog();
            this.panelSelectFromFile = new System.Windows.Forms.Panel();
            this.textBoxFileName = new System.Windows.Forms.TextBox();
            this.labelFileName = new System.Windows.Forms.Label();
            this.panelRepeatCounter = new System.Windows.Forms.Panel();
            this.labelMultiplier = new System.Windows.Forms.Label();
            this.numericUpDownRepeatCount = new System.Windows.Forms.NumericUpDown();
            this.labelRepeatCount = new System.Windows.Forms.Label();
            this.hexOrTextInputBoxExtended1 = new Syvenor.HexOrTextInputBox.HexOrTextInputBoxExtended();
            this.panelButtons.SuspendLayout();
            this.groupBoxMode.SuspendLayout();
            this.groupBoxStartAddress.SuspendLayout();
            this.panelSelectFromFile.SuspendLayout();
            this.panelRepeatCounter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRepeatCount)).BeginInit();
            this.SuspendLayout();
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Controls.Add(this.buttonReset);
            this.panelButtons.Controls.Add(this.buttonOK);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(8, 328);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(425, 42);
            this.panelButtons.TabIndex = 0;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(344, 13);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonReset
            // 
            this.buttonReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonReset.Location = new System.Drawing.Point(252, 13);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(75, 23);
            this.buttonReset.TabIndex = 1;
            this.buttonReset.Text = "&Reset";
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(138, 13);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "&OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // groupBoxMode
            // 
            this.groupBoxMode.Controls.Add(this.comboBoxOverwriteMode);
            this.groupBoxMode.Controls.Add(this.radioButtonOverwrite);
            this.groupBoxMode.Controls.Add(this.radioButtonInsert);
            this.groupBoxMode.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxMode.Location = new System.Drawing.Point(8, 8);
            this.groupBoxMode.Name = "groupBoxMode";
            this.groupBoxMode.Size = new System.Drawing.Size(425, 72);
            this.groupBoxMode.TabIndex = 1;
            this.groupBoxMode.TabStop = false;
            this.groupBoxMode.Text = "Mode";
            // 
            // comboBoxOverwriteMode
            // 
            this.comboBoxOverwriteMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOverwriteMode.FormattingEnabled = true;
            this.comboBoxOverwriteMode.Items.AddRange(new object[] {
            "Replace",
            "AND",
            "OR",
            "XOR"});
            this.comboBoxOverwriteMode.Location = new System.Drawing.Point(298, 41);
            this.comboBoxOverwriteMode.Name = "comboBoxOverwriteMode";
            this.comboBoxOverwriteMode.Size = new System.Drawing.Size(121, 21);
            this.comboBoxOverwriteMode.TabIndex = 3;
            // 
            // radioButtonOverwrite
            // 
            this.radioButtonOverwrite.AutoSize = true;
            this.radioButtonOverwrite.Location = new System.Drawing.Point(19, 42);
            this.radioButtonOverwrite.Name = "radioButtonOverwrite";
            this.radioButtonOverwrite.Size = new System.Drawing.Size(241, 17);
            this.radioButtonOverwrite.TabIndex = 1;
            this.radioButtonOverwrite.Text = "Overwrite from Start Address Using Operation:";
            this.radioButtonOverwrite.UseVisualStyleBackColor = true;
            // 
            // radioButtonInsert
            // 
            this.radioButtonInsert.AutoSize = true;
            this.radioButtonInsert.Checked = true;
            this.radioButtonInsert.Location = new System.Drawing.Point(19, 19);
            this.radioButtonInsert.Name = "radioButtonInsert";
            this.radioButtonInsert.Size = new System.Drawing.Size(129, 17);
            this.radioButtonInsert.TabIndex = 0;
            this.radioButtonInsert.TabStop = true;
            this.radioButtonInsert.Text = "Insert at Start Address";
            this.radioButtonInsert.UseVisualStyleBackColor = true;
            this.radioButtonInsert.CheckedChanged += new System.EventHandler(this.radioButtonInsert_CheckedChanged);
            // 
            // groupBoxStartAddress
            // 
            this.groupBoxStartAddress.Controls.Add(this.buttonChangeStartAddress);
            this.groupBoxStartAddress.Controls.Add(this.labelStartAddress);
            this.groupBoxStartAddress.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxStartAddress.Location = new System.Drawing.Point(8, 80);
            this.groupBoxStartAddress.Name = "groupBoxStartAddress";
            this.groupBoxStartAddress.Size = new System.Drawing.Size(425, 42);
            this.groupBoxStartAddress.TabIndex = 2;
            this.groupBoxStartAddress.TabStop = false;
            this.groupBoxStartAddress.Text = "Start Adress";
            // 
            // buttonChangeStartAddress
            // 
            this.buttonChangeStartAddress.Location = new System.Drawing.Point(344, 13);
            this.buttonChangeStartAddress.Name = "buttonChangeStartAddress";
            this.buttonChangeStartAddress.Size = new System.Drawing.Size(75, 23);
            this.buttonChangeStartAddress.TabIndex = 1;
            this.buttonChangeStartAddress.Text = "Change...";
            this.buttonChangeStartAddress.UseVisualStyleBackColor = true;
            this.buttonChangeStartAddress.Click += new System.EventHandler(this.buttonChangeStartAddress_Click);
            // 
            // labelStartAddress
            // 
            this.labelStartAddress.AutoSize = true;
            this.labelStartAddress.Location = new System.Drawing.Point(16, 20);
            this.labelStartAddress.Name = "labelStartAddress";
            this.labelStartAddress.Size = new System.Drawing.Size(168, 13);
            this.labelStartAddress.TabIndex = 0;
            this.labelStartAddress.Text = "0000FF00 HEX/123,456,789 Dec";
            // 
            // linkLabelSelectFromFile
            // 
            this.linkLabelSelectFromFile.AutoSize = true;
            this.linkLabelSelectFromFile.Dock = System.Windows.Forms.DockStyle.Top;
            this.linkLabelSelectFromFile.Location = new System.Drawing.Point(8, 122);
            this.linkLabelSelectFromFile.Name = "linkLabelSelectFromFile";
            this.linkLabelSelectFromFile.Size = new System.Drawing.Size(113, 13);
            this.linkLabelSelectFromFile.TabIndex = 18;
            this.linkLabelSelectFromFile.TabStop = true;
            this.linkLabelSelectFromFile.Text = "Select Inserts From File";
            this.linkLabelSelectFromFile.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelSelectFromFile_LinkClicked);
            // 
            // openFileDialogSelectFromFile
            // 
            this.openFileDialogSelectFromFile.FileName = "openFileDialog1";
            // 
            // panelSelectFromFile
            // 
            this.panelSelectFromFile.Controls.Add(this.textBoxFileName);
            this.panelSelectFromFile.Controls.Add(this.labelFileName);
            this.panelSelectFromFile.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelSelectFromFile.Location = new System.Drawing.Point(8, 135);
            this.panelSelectFromFile.Name = "panelSelectFromFile";
            this.panelSelectFromFile.Size = new System.Drawing.Size(425, 38);
            this.panelSelectFromFile.TabIndex = 24;
            // 
            // textBoxFileName
            // 
            this.textBoxFileName.Location = new System.Drawing.Point(70, 13);
            this.textBoxFileName.Name = "textBoxFileName";
            this.textBoxFileName.ReadOnly = true;
            this.textBoxFileName.Size = new System.Drawing.Size(350, 20);
            this.textBoxFileName.TabIndex = 21;
            this.textBoxFileName.Text = "c:\\dd\\ddd\\dd\\ddd\\dddd";
            // 
            // labelFileName
            // 
            this.labelFileName.AutoSize = true;
            this.labelFileName.Location = new System.Drawing.Point(4, 16);
            this.labelFileName.Name = "labelFileName";
            this.labelFileName.Size = new System.Drawing.Size(60, 13);
            this.labelFileName.TabIndex = 20;
            this.labelFileName.Text = "File Name: ";
            // 
            // panelRepeatCounter
            // 
            this.panelRepeatCounter.Controls.Add(this.labelMultiplier);
            this.panelRepeatCounter.Controls.Add(this.numericUpDownRepeatCount);
            this.panelRepeatCounter.Controls.Add(this.labelRepeatCount);
            this.panelRepeatCounter.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelRepeatCounter.Location = new System.Drawing.Point(8, 173);
            this.panelRepeatCounter.Name = "panelRepeatCounter";
            this.panelRepeatCounter.Size = new System.Drawing.Size(425, 29);
            this.panelRepeatCounter.TabIndex = 25;
            // 
            // labelMultiplier
            // 
            this.labelMultiplier.AutoSize = true;
            this.labelMultiplier.Location = new System.Drawing.Point(262, 8);
            this.labelMultiplier.Name = "labelMultiplier";
            this.labelMultiplier.Size = new System.Drawing.Size(34, 13);
            this.labelMultiplier.TabIndex = 25;
            this.labelMultiplier.Text = "times.";
            // 
            // numericUpDownRepeatCount
            // 
            this.numericUpDownRepeatCount.Location = new System.Drawing.Point(174, 6);
            this.numericUpDownRepeatCount.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.numericUpDownRepeatCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownRepeatCount.Name = "numericUpDownRepeatCount";
            this.numericUpDownRepeatCount.Size = new System.Drawing.Size(82, 20);
            this.numericUpDownRepeatCount.TabIndex = 24;
            this.numericUpDownRepeatCount.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // labelRepeatCount
            // 
            this.labelRepeatCount.AutoSize = true;
            this.labelRepeatCount.Location = new System.Drawing.Point(16, 8);
            this.labelRepeatCount.Name = "labelRepeatCount";
            this.labelRepeatCount.Size = new System.Drawing.Size(152, 13);
            this.labelRepeatCount.TabIndex = 23;
            this.labelRepeatCount.Text = "Repeat insert/overwrite values";
            // 
            // hexOrTextInputBoxExtended1
            // 
            this.hexOrTextInputBoxExtended1.ActiveTabIndex = 0;
            this.hexOrTextInputBoxExtended1.BytesPerLine = 8;
            this.hexOrTextInputBoxExtended1.CaseSensitiveSearch = true;
            this.hexOrTextInputBoxExtended1.Dock = System.Windows.Forms.DockStyle.Top;
            this.hexOrTextInputBoxExtended1.Encoding = SyveNor.TextEncoding.ASCII;
            this.hexOrTextInputBoxExtended1.Location = new System.Drawing.Point(8, 202);
            this.hexOrTextInputBoxExtended1.Name = "hexOrTextInputBoxExtended1";
            this.hexOrTextInputBoxExtended1.SequenceToSearchFor = new byte[0];
            this.hexOrTextInputBoxExtended1.ShowCaseSensitive = true;
            this.hexOrTextInputBoxExtended1.Size = new System.Drawing.Size(425, 118);
            this.hexOrTextInputBoxExtended1.TabIndex = 16;
            this.hexOrTextInputBoxExtended1.ViewMode = SyveNor.HexOrTextViewMode.HEX;
            // 
            // InsertOverwriteDlg
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(441, 378);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.hexOrTextInputBoxExtended1);
            this.Controls.Add(this.panelRepeatCounter);
            this.Controls.Add(this.panelSelectFromFile);
            this.Controls.Add(this.linkLabelSelectFromFile);
            this.Controls.Add(this.groupBoxStartAddress);
            this.Controls.Add(this.groupBoxMode);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InsertOverwriteDlg";
            this.Padding = new System.Windows.Forms.Padding(8);
            this.Text = "Insert/Owerwrite";
            this.panelButtons.ResumeLayout(false);
            this.groupBoxMode.ResumeLayout(false);
            this.groupBoxMode.PerformLayout();
            this.groupBoxStartAddress.ResumeLayout(false);
            this.groupBoxStartAddress.PerformLayout();
            this.panelSelectFromFile.ResumeLayout(false);
            this.panelSelectFromFile.PerformLayout();
            this.panelRepeatCounter.ResumeLayout(false);
            this.panelRepeatCounter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRepeatCount)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonReset;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.GroupBox groupBoxMode;
        private System.Windows.Forms.ComboBox comboBoxOverwriteMode;
        private System.Windows.Forms.RadioButton radioButtonOverwrite;
        private System.Windows.Forms.RadioButton radioButtonInsert;
        private System.Windows.Forms.GroupBox groupBoxStartAddress;
        private System.Windows.Forms.Button buttonChangeStartAddress;
        private System.Windows.Forms.Label labelStartAddress;
        private Syvenor.HexOrTextInputBox.HexOrTextInputBoxExtended hexOrTextInputBoxExtended1;
        private System.Windows.Forms.LinkLabel linkLabelSelectFromFile;
        private System.Windows.Forms.OpenFileDialog openFileDialogSelectFromFile;
        private System.Windows.Forms.Panel panelSelectFromFile;
        private System.Windows.Forms.TextBox textBoxFileName;
        private System.Windows.Forms.Label labelFileName;
        private System.Windows.Forms.Panel panelRepeatCounter;
        private System.Windows.Forms.Label labelMultiplier;
        private System.Windows.Forms.NumericUpDown numericUpDownRepeatCount;
        private System.Windows.Forms.Label labelRepeatCount;
    }
}
