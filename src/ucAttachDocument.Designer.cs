namespace VellaVan
{
    partial class ucAttachDocument
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnAttach = new System.Windows.Forms.Button();
            this.grdDocLookup = new System.Windows.Forms.DataGridView();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.edtKeyword = new System.Windows.Forms.TextBox();
            this.label51 = new System.Windows.Forms.Label();
            this.edtName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cboFileCode = new System.Windows.Forms.ComboBox();
            this.timerCloseCombo = new System.Windows.Forms.Timer(this.components);
            this.cboDocumentType = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cboUserCode = new System.Windows.Forms.ComboBox();
            this.cboDocumentExtension = new System.Windows.Forms.ComboBox();
            this.chkShowDiscoverable = new System.Windows.Forms.CheckBox();
            this.cboCreatedDateFrom = new System.Windows.Forms.DateTimePicker();
            this.cboCreatedDateTo = new System.Windows.Forms.DateTimePicker();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdDocLookup)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.btnAttach);
            this.panel1.Controls.Add(this.grdDocLookup);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(742, 429);
            this.panel1.TabIndex = 4;
            // 
            // btnAttach
            // 
            this.btnAttach.BackColor = System.Drawing.Color.FromArgb(237, 239, 242);
            this.btnAttach.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAttach.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAttach.ForeColor = System.Drawing.Color.Black;
            this.btnAttach.Location = new System.Drawing.Point(602, 388);
            this.btnAttach.Margin = new System.Windows.Forms.Padding(0);
            this.btnAttach.Name = "btnAttach";
            this.btnAttach.Size = new System.Drawing.Size(121, 30);
            this.btnAttach.TabIndex = 1;
            this.btnAttach.Text = "Attach Document";
            this.btnAttach.UseVisualStyleBackColor = false;
            this.btnAttach.Click += new System.EventHandler(this.btnAttach_Click);
            // 
            // grdDocLookup
            // 
            this.grdDocLookup.AllowUserToAddRows = false;
            this.grdDocLookup.AllowUserToDeleteRows = false;
            this.grdDocLookup.AllowUserToOrderColumns = true;
            this.grdDocLookup.AllowUserToResizeRows = false;
            this.grdDocLookup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grdDocLookup.BackgroundColor = System.Drawing.Color.FromArgb(237, 239, 242);
            this.grdDocLookup.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.grdDocLookup.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdDocLookup.Location = new System.Drawing.Point(16, 16);
            this.grdDocLookup.MultiSelect = false;
            this.grdDocLookup.Name = "grdDocLookup";
            this.grdDocLookup.ReadOnly = true;
            this.grdDocLookup.RowHeadersWidth = 24;
            this.grdDocLookup.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.grdDocLookup.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdDocLookup.Size = new System.Drawing.Size(707, 363);
            this.grdDocLookup.TabIndex = 0;
            this.grdDocLookup.TabStop = false;
            this.grdDocLookup.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.grdDocLookup_ColumnHeaderMouseClick);
            this.grdDocLookup.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.grdDocLookup_DataBindingComplete);
            this.grdDocLookup.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdDocLookup_RowEnter);
            this.grdDocLookup.DoubleClick += new System.EventHandler(this.btnAttach_Click);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.label8);
            this.panel2.Controls.Add(this.label7);
            this.panel2.Controls.Add(this.label6);
            this.panel2.Controls.Add(this.label5);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Controls.Add(this.cboCreatedDateTo);
            this.panel2.Controls.Add(this.cboCreatedDateFrom);
            this.panel2.Controls.Add(this.chkShowDiscoverable);
            this.panel2.Controls.Add(this.cboDocumentExtension);
            this.panel2.Controls.Add(this.cboUserCode);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.cboDocumentType);
            this.panel2.Controls.Add(this.cboFileCode);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.edtKeyword);
            this.panel2.Controls.Add(this.label51);
            this.panel2.Controls.Add(this.edtName);
            this.panel2.Location = new System.Drawing.Point(0, 458);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(742, 165);
            this.panel2.TabIndex = 5;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(139, 43);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 13);
            this.label1.TabIndex = 22;
            this.label1.Text = "Keyword";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // edtKeyword
            // 
            this.edtKeyword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.edtKeyword.BackColor = System.Drawing.Color.FromArgb(237, 239, 242);
            this.edtKeyword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.edtKeyword.Location = new System.Drawing.Point(194, 41);
            this.edtKeyword.Name = "edtKeyword";
            this.edtKeyword.Size = new System.Drawing.Size(338, 20);
            this.edtKeyword.TabIndex = 1;
            this.edtKeyword.TextChanged += new System.EventHandler(this.edtName_TextChanged);
            // 
            // label51
            // 
            this.label51.AutoSize = true;
            this.label51.Location = new System.Drawing.Point(129, 17);
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(58, 13);
            this.label51.TabIndex = 20;
            this.label51.Text = "Doc Name";
            this.label51.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // edtName
            // 
            this.edtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.edtName.BackColor = System.Drawing.Color.FromArgb(237, 239, 242);
            this.edtName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.edtName.Location = new System.Drawing.Point(194, 15);
            this.edtName.Name = "edtName";
            this.edtName.Size = new System.Drawing.Size(338, 20);
            this.edtName.TabIndex = 0;
            this.edtName.TextChanged += new System.EventHandler(this.edtName_TextChanged);
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.FromArgb(42, 110, 187);
            this.label3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(0, 439);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(742, 20);
            this.label3.TabIndex = 9;
            this.label3.Text = "Search Filters";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cboFileCode
            // 
            this.cboFileCode.BackColor = System.Drawing.Color.FromArgb(237, 239, 242);
            this.cboFileCode.DropDownHeight = 1;
            this.cboFileCode.DropDownWidth = 1;
            this.cboFileCode.FormattingEnabled = true;
            this.cboFileCode.IntegralHeight = false;
            this.cboFileCode.Location = new System.Drawing.Point(194, 67);
            this.cboFileCode.Name = "cboFileCode";
            this.cboFileCode.Size = new System.Drawing.Size(128, 21);
            this.cboFileCode.TabIndex = 2;
            this.cboFileCode.DropDown += new System.EventHandler(this.cboFileCode_DropDown);
            this.cboFileCode.TextChanged += new System.EventHandler(this.edtName_TextChanged);
            this.cboFileCode.Leave += new System.EventHandler(this.cboFileCode_Leave);
            // 
            // timerCloseCombo
            // 
            this.timerCloseCombo.Interval = 10;
            this.timerCloseCombo.Tick += new System.EventHandler(this.timerCloseCombo_Tick);
            // 
            // cboDocumentType
            // 
            this.cboDocumentType.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            this.cboDocumentType.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cboDocumentType.BackColor = System.Drawing.Color.FromArgb(237, 239, 242);
            this.cboDocumentType.FormattingEnabled = true;
            this.cboDocumentType.Items.AddRange(new object[] {
            "Test Company",
            "Other Pty Ltd"});
            this.cboDocumentType.Location = new System.Drawing.Point(404, 67);
            this.cboDocumentType.Name = "cboDocumentType";
            this.cboDocumentType.Size = new System.Drawing.Size(128, 21);
            this.cboDocumentType.TabIndex = 3;
            this.cboDocumentType.TextChanged += new System.EventHandler(this.edtName_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(136, 70);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(51, 13);
            this.label2.TabIndex = 26;
            this.label2.Text = "File Code";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // cboUserCode
            // 
            this.cboUserCode.BackColor = System.Drawing.Color.FromArgb(237, 239, 242);
            this.cboUserCode.DropDownHeight = 1;
            this.cboUserCode.DropDownWidth = 1;
            this.cboUserCode.FormattingEnabled = true;
            this.cboUserCode.IntegralHeight = false;
            this.cboUserCode.Location = new System.Drawing.Point(194, 94);
            this.cboUserCode.Name = "cboUserCode";
            this.cboUserCode.Size = new System.Drawing.Size(128, 21);
            this.cboUserCode.TabIndex = 4;
            this.cboUserCode.DropDown += new System.EventHandler(this.cboUserCode_DropDown);
            this.cboUserCode.TextChanged += new System.EventHandler(this.edtName_TextChanged);
            this.cboUserCode.Leave += new System.EventHandler(this.cboUserCode_Leave);
            // 
            // cboDocumentExtension
            // 
            this.cboDocumentExtension.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            this.cboDocumentExtension.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cboDocumentExtension.BackColor = System.Drawing.Color.FromArgb(237, 239, 242);
            this.cboDocumentExtension.FormattingEnabled = true;
            this.cboDocumentExtension.Items.AddRange(new object[] {
            "Test Company",
            "Other Pty Ltd"});
            this.cboDocumentExtension.Location = new System.Drawing.Point(404, 94);
            this.cboDocumentExtension.Name = "cboDocumentExtension";
            this.cboDocumentExtension.Size = new System.Drawing.Size(128, 21);
            this.cboDocumentExtension.TabIndex = 5;
            this.cboDocumentExtension.TextChanged += new System.EventHandler(this.edtName_TextChanged);
            // 
            // chkShowDiscoverable
            // 
            this.chkShowDiscoverable.AutoSize = true;
            this.chkShowDiscoverable.Location = new System.Drawing.Point(553, 123);
            this.chkShowDiscoverable.Name = "chkShowDiscoverable";
            this.chkShowDiscoverable.Size = new System.Drawing.Size(118, 17);
            this.chkShowDiscoverable.TabIndex = 8;
            this.chkShowDiscoverable.Text = "Show Discoverable";
            this.chkShowDiscoverable.UseVisualStyleBackColor = true;
            this.chkShowDiscoverable.CheckedChanged += new System.EventHandler(this.edtName_TextChanged);
            // 
            // cboCreatedDateFrom
            // 
            this.cboCreatedDateFrom.Checked = false;
            this.cboCreatedDateFrom.CustomFormat = "dd/MM/yyyy";
            this.cboCreatedDateFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.cboCreatedDateFrom.Location = new System.Drawing.Point(194, 121);
            this.cboCreatedDateFrom.Name = "cboCreatedDateFrom";
            this.cboCreatedDateFrom.ShowCheckBox = true;
            this.cboCreatedDateFrom.Size = new System.Drawing.Size(128, 20);
            this.cboCreatedDateFrom.TabIndex = 6;
            this.cboCreatedDateFrom.ValueChanged += new System.EventHandler(this.edtName_TextChanged);
            // 
            // cboCreatedDateTo
            // 
            this.cboCreatedDateTo.Checked = false;
            this.cboCreatedDateTo.CustomFormat = "dd/MM/yyyy";
            this.cboCreatedDateTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.cboCreatedDateTo.Location = new System.Drawing.Point(404, 120);
            this.cboCreatedDateTo.Name = "cboCreatedDateTo";
            this.cboCreatedDateTo.ShowCheckBox = true;
            this.cboCreatedDateTo.Size = new System.Drawing.Size(128, 20);
            this.cboCreatedDateTo.TabIndex = 7;
            this.cboCreatedDateTo.ValueChanged += new System.EventHandler(this.edtName_TextChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(149, 97);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(38, 13);
            this.label4.TabIndex = 32;
            this.label4.Text = "Owner";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(91, 124);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(96, 13);
            this.label5.TabIndex = 33;
            this.label5.Text = "Created Date From";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(367, 73);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(31, 13);
            this.label6.TabIndex = 34;
            this.label6.Text = "Type";
            this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(345, 97);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(53, 13);
            this.label7.TabIndex = 35;
            this.label7.Text = "Extension";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(378, 123);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(20, 13);
            this.label8.TabIndex = 36;
            this.label8.Text = "To";
            this.label8.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ucAttachDocument
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ucAttachDocument";
            this.Size = new System.Drawing.Size(740, 626);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdDocLookup)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnAttach;
        private System.Windows.Forms.DataGridView grdDocLookup;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TextBox edtName;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox edtKeyword;
        private System.Windows.Forms.Label label51;
        private System.Windows.Forms.ComboBox cboFileCode;
        private System.Windows.Forms.Timer timerCloseCombo;
        private System.Windows.Forms.ComboBox cboDocumentType;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cboUserCode;
        private System.Windows.Forms.ComboBox cboDocumentExtension;
        private System.Windows.Forms.CheckBox chkShowDiscoverable;
        private System.Windows.Forms.DateTimePicker cboCreatedDateFrom;
        private System.Windows.Forms.DateTimePicker cboCreatedDateTo;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
    }
}
