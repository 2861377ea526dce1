namespace SyveNor.WinForms
{
    partial class EncryptionDlg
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
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.checkBoxHelp = new System.Windows.Forms.CheckBox();
            this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.labelPassword = new System.Windows.Forms.Label();
            this.labelAlgorithm = new System.Windows.Forms.Label();
            this.groupBoxEncryptionDecryption = new System.Windows.Forms.GroupBox();
            this.buttonClose = new System.Windows.Forms.Button();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.btnEncrypt = new System.Windows.Forms.Button();
            this.btnDecrypt = new System.Windows.Forms.Button();
            this.LabelOutputFile = new System.Windows.Forms.Label();
            this.buttonSelectOutputFile = new System.Windows.Forms.Button();
            this.tbOutput = new System.Windows.Forms.TextBox();
            this.LabelSourceFile = new System.Windows.Forms.Label();
            this.buttonSelectSourceFile = new System.Windows.Forms.Button();
            this.tbInput = new System.Windows.Forms.TextBox();
            this.grpFiles = new System.Windows.Forms.GroupBox();
            this.textBoxPassword = new SyveNor.WinForms.PasswordTextBox();
            this.comboBoxAlgos = new SyveNor.WinForms.ComboBoxExtended();
            this.statusStrip1.SuspendLayout();
            this.groupBoxEncryptionDecryption.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.grpFiles.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBoxHelp
            // 
            this.checkBoxHelp.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxHelp.AutoSize = true;
            this.checkBoxHelp.Location = new System.Drawing.Point(160, 41);
            this.checkBoxHelp.Name = "checkBoxHelp";
            this.checkBoxHelp.Size = new System.Drawing.Size(23, 23);
            this.checkBoxHelp.TabIndex = 8;
            this.checkBoxHelp.Text = "?";
            this.toolTip1.SetToolTip(this.checkBoxHelp, "Click for more info...");
            this.checkBoxHelp.UseVisualStyleBackColor = true;
            this.checkBoxHelp.CheckedChanged += new System.EventHandler(this.checkBoxHelp_CheckedChanged);
            this.checkBoxHelp.MouseEnter += new System.EventHandler(this.checkBoxHelp_MouseEnter);
            // 
            // statusLabel
            // 
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(39, 17);
            this.statusLabel.Text = "Ready";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabel});
            this.statusStrip1.Location = new System.Drawing.Point(0, 232);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(364, 22);
            this.statusStrip1.TabIndex = 14;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // labelPassword
            // 
            this.labelPassword.AutoSize = true;
            this.labelPassword.Location = new System.Drawing.Point(190, 26);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(53, 13);
            this.labelPassword.TabIndex = 10;
            this.labelPassword.Text = "Password";
            // 
            // labelAlgorithm
            // 
            this.labelAlgorithm.AutoSize = true;
            this.labelAlgorithm.Location = new System.Drawing.Point(6, 25);
            this.labelAlgorithm.Name = "labelAlgorithm";
            this.labelAlgorithm.Size = new System.Drawing.Size(50, 13);
            this.labelAlgorithm.TabIndex = 0;
            this.labelAlgorithm.Text = "Algorithm";
            // 
            // groupBoxEncryptionDecryption
            // 
            this.groupBoxEncryptionDecryption.Controls.Add(this.checkBoxHelp);
            this.groupBoxEncryptionDecryption.Controls.Add(this.labelPassword);
            this.groupBoxEncryptionDecryption.Controls.Add(this.textBoxPassword);
            this.groupBoxEncryptionDecryption.Controls.Add(this.comboBoxAlgos);
            this.groupBoxEncryptionDecryption.Controls.Add(this.labelAlgorithm);
            this.groupBoxEncryptionDecryption.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxEncryptionDecryption.Location = new System.Drawing.Point(0, 117);
            this.groupBoxEncryptionDecryption.Name = "groupBoxEncryptionDecryption";
            this.groupBoxEncryptionDecryption.Size = new System.Drawing.Size(364, 75);
            this.groupBoxEncryptionDecryption.TabIndex = 6;
            this.groupBoxEncryptionDecryption.TabStop = false;
            this.groupBoxEncryptionDecryption.Text = "Encryption/Decryption";
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(283, 9);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 13;
            this.buttonClose.Text = "&Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonClose);
            this.panelButtons.Controls.Add(this.btnEncrypt);
            this.panelButtons.Controls.Add(this.btnDecrypt);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 197);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(364, 35);
            this.panelButtons.TabIndex = 10;
            // 
            // btnEncrypt
            // 
            this.btnEncrypt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEncrypt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnEncrypt.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btnEncrypt.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnEncrypt.Location = new System.Drawing.Point(47, 9);
            this.btnEncrypt.Name = "btnEncrypt";
            this.btnEncrypt.Size = new System.Drawing.Size(78, 23);
            this.btnEncrypt.TabIndex = 11;
            this.btnEncrypt.Text = "Encrypt";
            this.btnEncrypt.UseVisualStyleBackColor = true;
            this.btnEncrypt.Click += new System.EventHandler(this.btnEncrypt_Click);
            // 
            // btnDecrypt
            // 
            this.btnDecrypt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDecrypt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDecrypt.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btnDecrypt.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDecrypt.Location = new System.Drawing.Point(150, 9);
            this.btnDecrypt.Name = "btnDecrypt";
            this.btnDecrypt.Size = new System.Drawing.Size(78, 23);
            this.btnDecrypt.TabIndex = 12;
            this.btnDecrypt.Text = "Decrypt";
            this.btnDecrypt.UseVisualStyleBackColor = true;
            this.btnDecrypt.Click += new System.EventHandler(this.btnDecrypt_Click);
            // 
            // LabelOutputFile
            // 
            this.LabelOutputFile.AutoSize = true;
            this.LabelOutputFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelOutputFile.ForeColor = System.Drawing.SystemColors.WindowText;
            this.LabelOutputFile.Location = new System.Drawing.Point(3, 65);
            this.LabelOutputFile.Name = "LabelOutputFile";
            this.LabelOutputFile.Size = new System.Drawing.Size(58, 13);
            this.LabelOutputFile.TabIndex = 3;
            this.LabelOutputFile.Text = "Output File";
            // 
            // buttonSelectOutputFile
            // 
            this.buttonSelectOutputFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSelectOutputFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonSelectOutputFile.ForeColor = System.Drawing.Color.Navy;
            this.buttonSelectOutputFile.Location = new System.Drawing.Point(333, 80);
            this.buttonSelectOutputFile.Name = "buttonSelectOutputFile";
            this.buttonSelectOutputFile.Size = new System.Drawing.Size(25, 20);
            this.buttonSelectOutputFile.TabIndex = 5;
            this.buttonSelectOutputFile.Tag = "tbOutput";
            this.buttonSelectOutputFile.Text = "...";
            this.buttonSelectOutputFile.UseVisualStyleBackColor = true;
            this.buttonSelectOutputFile.Click += new System.EventHandler(this.SelectOutputFile_Click);
            // 
            // tbOutput
            // 
            this.tbOutput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbOutput.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbOutput.ForeColor = System.Drawing.SystemColors.WindowText;
            this.tbOutput.Location = new System.Drawing.Point(6, 81);
            this.tbOutput.Name = "tbOutput";
            this.tbOutput.Size = new System.Drawing.Size(321, 20);
            this.tbOutput.TabIndex = 4;
            // 
            // LabelSourceFile
            // 
            this.LabelSourceFile.AutoSize = true;
            this.LabelSourceFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelSourceFile.ForeColor = System.Drawing.SystemColors.WindowText;
            this.LabelSourceFile.Location = new System.Drawing.Point(6, 20);
            this.LabelSourceFile.Name = "LabelSourceFile";
            this.LabelSourceFile.Size = new System.Drawing.Size(50, 13);
            this.LabelSourceFile.TabIndex = 0;
            this.LabelSourceFile.Text = "Input File";
            // 
            // buttonSelectSourceFile
            // 
            this.buttonSelectSourceFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSelectSourceFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonSelectSourceFile.ForeColor = System.Drawing.Color.Navy;
            this.buttonSelectSourceFile.Location = new System.Drawing.Point(333, 36);
            this.buttonSelectSourceFile.Name = "buttonSelectSourceFile";
            this.buttonSelectSourceFile.Size = new System.Drawing.Size(25, 20);
            this.buttonSelectSourceFile.TabIndex = 2;
            this.buttonSelectSourceFile.Tag = "tbInput";
            this.buttonSelectSourceFile.Text = "...";
            this.buttonSelectSourceFile.UseVisualStyleBackColor = true;
            this.buttonSelectSourceFile.Click += new System.EventHandler(this.SelectSourceFile_Click);
            // 
            // tbInput
            // 
            this.tbInput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbInput.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbInput.ForeColor = System.Drawing.SystemColors.WindowText;
            this.tbInput.Location = new System.Drawing.Point(6, 36);
            this.tbInput.Name = "tbInput";
            this.tbInput.Size = new System.Drawing.Size(321, 20);
            this.tbInput.TabIndex = 1;
            // 
            // grpFiles
            // 
            this.grpFiles.Controls.Add(this.LabelOutputFile);
            this.grpFiles.Controls.Add(this.buttonSelectOutputFile);
            this.grpFiles.Controls.Add(this.tbOutput);
            this.grpFiles.Controls.Add(this.LabelSourceFile);
            this.grpFiles.Controls.Add(this.buttonSelectSourceFile);
            this.grpFiles.Controls.Add(this.tbInput);
            this.grpFiles.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpFiles.Location = new System.Drawing.Point(0, 0);
            this.grpFiles.Name = "grpFiles";
            this.grpFiles.Size = new System.Drawing.Size(364, 117);
            this.grpFiles.TabIndex = 11;
            this.grpFiles.TabStop = false;
            this.grpFiles.Text = "Files";
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxPassword.AutoSize = true;
            this.textBoxPassword.Location = new System.Drawing.Point(193, 25);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Password = "";
            this.textBoxPassword.Size = new System.Drawing.Size(165, 39);
            this.textBoxPassword.TabIndex = 9;
            // 
            // comboBoxAlgos
            // 
            this.comboBoxAlgos.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAlgos.FormattingEnabled = true;
            this.comboBoxAlgos.Items.AddRange(new object[] {
            "AES",
            "DES",
            "RC2",
            "Rijndael",
            "Triple DES"});
            this.comboBoxAlgos.Location = new System.Drawing.Point(9, 41);
            this.comboBoxAlgos.Name = "comboBoxAlgos";
            this.comboBoxAlgos.Size = new System.Drawing.Size(148, 21);
            this.comboBoxAlgos.TabIndex = 7;
            this.comboBoxAlgos.DropdownItemSelected += new SyveNor.WinForms.ComboBoxExtended.DropdownItemSelectedEventHandler(this.comboBoxAlgos_DropdownItemSelected);
            this.comboBoxAlgos.SelectedIndexChanged += new System.EventHandler(this.comboBoxAlgos_SelectedIndexChanged);
            // 
            // EncryptionDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxEncryptionDecryption);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.grpFiles);
            this.Controls.Add(this.statusStrip1);
            this.MinimumSize = new System.Drawing.Size(364, 254);
            this.Name = "EncryptionDlg";
            this.Size = new System.Drawing.Size(364, 254);
            this.Load += new System.EventHandler(this.EncryptionDlg_Load);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.groupBoxEncryptionDecryption.ResumeLayout(false);
            this.groupBoxEncryptionDecryption.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.grpFiles.ResumeLayout(false);
            this.grpFiles.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.CheckBox checkBoxHelp;
        
        private System.Windows.Forms.ToolStripStatusLabel statusLabel;
        private System.Windows.Forms.StatusStrip statusStrip1;
        
        private System.Windows.Forms.Label labelPassword;
        private ComboBoxExtended comboBoxAlgos;
        private System.Windows.Forms.Label labelAlgorithm;
        private System.Windows.Forms.GroupBox groupBoxEncryptionDecryption;
        private PasswordTextBox textBoxPassword;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Panel panelButtons;
        internal System.Windows.Forms.Button btnEncrypt;
        internal System.Windows.Forms.Button btnDecrypt;
        internal System.Windows.Forms.Label LabelOutputFile;
        internal System.Windows.Forms.Button buttonSelectOutputFile;
        internal System.Windows.Forms.TextBox tbOutput;
        internal System.Windows.Forms.Label LabelSourceFile;
        internal System.Windows.Forms.Button buttonSelectSourceFile;
        internal System.Windows.Forms.TextBox tbInput;
        internal System.Windows.Forms.GroupBox grpFiles;                        
    }                                                  
}
