namespace VellaVan
{
    partial class fOutlook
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
            this.btnSettingsTab = new System.Windows.Forms.Button();
            this.btnSaveTab = new System.Windows.Forms.Button();
            this.btnAboutTab = new System.Windows.Forms.Button();
            this.pnlSettings = new System.Windows.Forms.Panel();
            this.pnlSaveEmail = new System.Windows.Forms.Panel();
            this.pnlSaveAppointment = new System.Windows.Forms.Panel();
            this.pnlAttachDocument = new System.Windows.Forms.Panel();
            this.pnlAbout = new System.Windows.Forms.Panel();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblUserName = new System.Windows.Forms.Label();
            this.edtUserName = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.edtPassword = new System.Windows.Forms.TextBox();
            this.lblDatabase = new System.Windows.Forms.Label();
            this.cboDatabases = new System.Windows.Forms.ComboBox();
            this.btnLogin = new System.Windows.Forms.Button();
            this.pnlUserPreference = new System.Windows.Forms.Panel();
            this.lblSettingsDocumentType = new System.Windows.Forms.Label();
            this.cboSettingsDocumentType = new System.Windows.Forms.ComboBox();
            this.lblSettingsFolder = new System.Windows.Forms.Label();
            this.treeSettingsFolders = new System.Windows.Forms.TreeView();
            this.lblSaveAllEmails = new System.Windows.Forms.Label();
            this.cboSaveAllEmails = new System.Windows.Forms.ComboBox();
            this.lblLeaveFileCode = new System.Windows.Forms.Label();
            this.cboLeaveFileCode = new System.Windows.Forms.ComboBox();
            this.lblAutoAddReviewer = new System.Windows.Forms.Label();
            this.cboAutoAddReviewer = new System.Windows.Forms.ComboBox();
            this.lblDefaultOverwriteNewVersion = new System.Windows.Forms.Label();
            this.cboDefaultOverwriteNewVersion = new System.Windows.Forms.ComboBox();
            this.lblCustomSaveNamePrefix = new System.Windows.Forms.Label();
            this.cboCustomSaveNamePrefix = new System.Windows.Forms.ComboBox();
            this.lblCustomSaveName = new System.Windows.Forms.Label();
            this.edtCustomSaveName = new System.Windows.Forms.TextBox();
            this.lblDefaultFileCodeOptions = new System.Windows.Forms.Label();
            this.chkListDefaultFileCode = new System.Windows.Forms.CheckedListBox();
            this.lblDefaultFileCode = new System.Windows.Forms.Label();
            this.cboDefaultFileCode = new System.Windows.Forms.ComboBox();
            this.chkDradeVoCategory = new System.Windows.Forms.CheckBox();
            this.chkHideProperties = new System.Windows.Forms.CheckBox();
            this.chkAlreadySaved = new System.Windows.Forms.CheckBox();
            this.grpPreviouslySaved = new System.Windows.Forms.GroupBox();
            this.chkNonePreviouslySaved = new System.Windows.Forms.RadioButton();
            this.chkAllPreviouslySaved = new System.Windows.Forms.RadioButton();
            this.chkUnreadPreviouslySaved = new System.Windows.Forms.RadioButton();
            this.lblBulkSaveHeading = new System.Windows.Forms.Label();
            this.btnPreviousEmail = new System.Windows.Forms.Button();
            this.btnNextEmail = new System.Windows.Forms.Button();
            this.btnBulkSave = new System.Windows.Forms.Button();
            this.lblSubjectCaption = new System.Windows.Forms.Label();
            this.lblSubject = new System.Windows.Forms.Label();
            this.lblSenderCaption = new System.Windows.Forms.Label();
            this.lblSender = new System.Windows.Forms.Label();
            this.lblAttachments = new System.Windows.Forms.Label();
            this.lblPreviouslySaved = new System.Windows.Forms.Label();
            this.lblSaveEmailChoice = new System.Windows.Forms.Label();
            this.cboSaveEmailChoice = new System.Windows.Forms.ComboBox();
            this.lblSelectBulkAttachment = new System.Windows.Forms.Label();
            this.lblFileCode = new System.Windows.Forms.Label();
            this.cboFileCode = new System.Windows.Forms.ComboBox();
            this.radioOpen = new System.Windows.Forms.RadioButton();
            this.radioArchive = new System.Windows.Forms.RadioButton();
            this.lblEmailDefaultFileCodeMatch = new System.Windows.Forms.Label();
            this.lblArchiveWarning = new System.Windows.Forms.Label();
            this.lblFileNameText = new System.Windows.Forms.Label();
            this.lblMatterText = new System.Windows.Forms.Label();
            this.lblSaveName = new System.Windows.Forms.Label();
            this.edtSaveName = new System.Windows.Forms.TextBox();
            this.lblKeywords = new System.Windows.Forms.Label();
            this.edtKeywords = new System.Windows.Forms.TextBox();
            this.lblSaveDocumentType = new System.Windows.Forms.Label();
            this.cboSaveDocumentType = new System.Windows.Forms.ComboBox();
            this.lblSaveDate = new System.Windows.Forms.Label();
            this.cboSaveDate = new System.Windows.Forms.DateTimePicker();
            this.chkDiscoverable = new System.Windows.Forms.CheckBox();
            this.chkOpenItem = new System.Windows.Forms.CheckBox();
            this.lblSaveFolder = new System.Windows.Forms.Label();
            this.treeSaveFolders = new System.Windows.Forms.TreeView();
            this.lblReviewer = new System.Windows.Forms.Label();
            this.cboReviewer = new System.Windows.Forms.ComboBox();
            this.lblReviewDate = new System.Windows.Forms.Label();
            this.cboReviewDate = new System.Windows.Forms.DateTimePicker();
            this.lblReviewNotes = new System.Windows.Forms.Label();
            this.edtReviewNotes = new System.Windows.Forms.TextBox();
            this.lblOverwriteDocument = new System.Windows.Forms.Label();
            this.edtOverwriteDocument = new System.Windows.Forms.TextBox();
            this.lblOverwriteDocument2 = new System.Windows.Forms.Label();
            this.chkOverwriteAsNewVersion = new System.Windows.Forms.CheckBox();
            this.lblSaveComplete = new System.Windows.Forms.Label();
            this.btnSaveEmail = new System.Windows.Forms.Button();
            this.lblAppSubjectCaption = new System.Windows.Forms.Label();
            this.lblAppSubject = new System.Windows.Forms.Label();
            this.lblAppStartCaption = new System.Windows.Forms.Label();
            this.lblAppStart = new System.Windows.Forms.Label();
            this.lblAppEndCaption = new System.Windows.Forms.Label();
            this.lblAppEnd = new System.Windows.Forms.Label();
            this.lblAppFileCode = new System.Windows.Forms.Label();
            this.cboAppFileCode = new System.Windows.Forms.ComboBox();
            this.lblAppDefaultFileCodeMatch = new System.Windows.Forms.Label();
            this.lblAppOwner = new System.Windows.Forms.Label();
            this.cboAppOwner = new System.Windows.Forms.ComboBox();
            this.ucAttachDocument = new ucAttachDocument();
            this.lblAboutVersion = new System.Windows.Forms.Label();
            this.btnCheckForUpdate = new System.Windows.Forms.Button();
            this.timerCloseCombo = new System.Windows.Forms.Timer(this.components);
            this.pnlSettings.SuspendLayout();
            this.pnlSaveEmail.SuspendLayout();
            this.pnlSaveAppointment.SuspendLayout();
            this.pnlAttachDocument.SuspendLayout();
            this.pnlAbout.SuspendLayout();
            this.pnlUserPreference.SuspendLayout();
            this.grpPreviouslySaved.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSettingsTab
            // 
            this.btnSettingsTab.Location = new System.Drawing.Point(10, 13);
            this.btnSettingsTab.Name = "btnSettingsTab";
            this.btnSettingsTab.BackColor = System.Drawing.Color.White;
            this.btnSettingsTab.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSettingsTab.Size = new System.Drawing.Size(120, 25);
            this.btnSettingsTab.TabIndex = 0;
            this.btnSettingsTab.Text = "Settings";
            this.btnSettingsTab.Click += new System.EventHandler(this.btnSettingsTab_Click);
            // 
            // btnSaveTab
            // 
            this.btnSaveTab.Location = new System.Drawing.Point(135, 13);
            this.btnSaveTab.Name = "btnSaveTab";
            this.btnSaveTab.BackColor = System.Drawing.Color.White;
            this.btnSaveTab.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSaveTab.Size = new System.Drawing.Size(120, 25);
            this.btnSaveTab.TabIndex = 1;
            this.btnSaveTab.Text = "Save to Documents";
            this.btnSaveTab.Click += new System.EventHandler(this.btnSaveTab_Click);
            // 
            // btnAboutTab
            // 
            this.btnAboutTab.Location = new System.Drawing.Point(260, 13);
            this.btnAboutTab.Name = "btnAboutTab";
            this.btnAboutTab.BackColor = System.Drawing.Color.White;
            this.btnAboutTab.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAboutTab.Size = new System.Drawing.Size(120, 25);
            this.btnAboutTab.TabIndex = 2;
            this.btnAboutTab.Text = "About";
            this.btnAboutTab.Click += new System.EventHandler(this.btnAboutTab_Click);
            // 
            // pnlSettings
            // 
            this.pnlSettings.Controls.Add(this.pnlUserPreference);
            this.pnlSettings.Controls.Add(this.btnLogin);
            this.pnlSettings.Controls.Add(this.cboDatabases);
            this.pnlSettings.Controls.Add(this.lblDatabase);
            this.pnlSettings.Controls.Add(this.edtPassword);
            this.pnlSettings.Controls.Add(this.lblPassword);
            this.pnlSettings.Controls.Add(this.edtUserName);
            this.pnlSettings.Controls.Add(this.lblUserName);
            this.pnlSettings.Location = new System.Drawing.Point(5, 38);
            this.pnlSettings.Name = "pnlSettings";
            this.pnlSettings.BackColor = System.Drawing.Color.White;
            this.pnlSettings.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlSettings.Visible = false;
            this.pnlSettings.Size = new System.Drawing.Size(750, 640);
            this.pnlSettings.TabIndex = 3;
            // 
            // pnlSaveEmail
            // 
            this.pnlSaveEmail.Controls.Add(this.btnSaveEmail);
            this.pnlSaveEmail.Controls.Add(this.lblSaveComplete);
            this.pnlSaveEmail.Controls.Add(this.chkOverwriteAsNewVersion);
            this.pnlSaveEmail.Controls.Add(this.lblOverwriteDocument2);
            this.pnlSaveEmail.Controls.Add(this.edtOverwriteDocument);
            this.pnlSaveEmail.Controls.Add(this.lblOverwriteDocument);
            this.pnlSaveEmail.Controls.Add(this.edtReviewNotes);
            this.pnlSaveEmail.Controls.Add(this.lblReviewNotes);
            this.pnlSaveEmail.Controls.Add(this.cboReviewDate);
            this.pnlSaveEmail.Controls.Add(this.lblReviewDate);
            this.pnlSaveEmail.Controls.Add(this.cboReviewer);
            this.pnlSaveEmail.Controls.Add(this.lblReviewer);
            this.pnlSaveEmail.Controls.Add(this.treeSaveFolders);
            this.pnlSaveEmail.Controls.Add(this.lblSaveFolder);
            this.pnlSaveEmail.Controls.Add(this.chkOpenItem);
            this.pnlSaveEmail.Controls.Add(this.chkDiscoverable);
            this.pnlSaveEmail.Controls.Add(this.cboSaveDate);
            this.pnlSaveEmail.Controls.Add(this.lblSaveDate);
            this.pnlSaveEmail.Controls.Add(this.cboSaveDocumentType);
            this.pnlSaveEmail.Controls.Add(this.lblSaveDocumentType);
            this.pnlSaveEmail.Controls.Add(this.edtKeywords);
            this.pnlSaveEmail.Controls.Add(this.lblKeywords);
            this.pnlSaveEmail.Controls.Add(this.edtSaveName);
            this.pnlSaveEmail.Controls.Add(this.lblSaveName);
            this.pnlSaveEmail.Controls.Add(this.lblMatterText);
            this.pnlSaveEmail.Controls.Add(this.lblFileNameText);
            this.pnlSaveEmail.Controls.Add(this.lblArchiveWarning);
            this.pnlSaveEmail.Controls.Add(this.lblEmailDefaultFileCodeMatch);
            this.pnlSaveEmail.Controls.Add(this.radioArchive);
            this.pnlSaveEmail.Controls.Add(this.radioOpen);
            this.pnlSaveEmail.Controls.Add(this.cboFileCode);
            this.pnlSaveEmail.Controls.Add(this.lblFileCode);
            this.pnlSaveEmail.Controls.Add(this.lblSelectBulkAttachment);
            this.pnlSaveEmail.Controls.Add(this.cboSaveEmailChoice);
            this.pnlSaveEmail.Controls.Add(this.lblSaveEmailChoice);
            this.pnlSaveEmail.Controls.Add(this.lblPreviouslySaved);
            this.pnlSaveEmail.Controls.Add(this.lblAttachments);
            this.pnlSaveEmail.Controls.Add(this.lblSender);
            this.pnlSaveEmail.Controls.Add(this.lblSenderCaption);
            this.pnlSaveEmail.Controls.Add(this.lblSubject);
            this.pnlSaveEmail.Controls.Add(this.lblSubjectCaption);
            this.pnlSaveEmail.Controls.Add(this.btnBulkSave);
            this.pnlSaveEmail.Controls.Add(this.btnNextEmail);
            this.pnlSaveEmail.Controls.Add(this.btnPreviousEmail);
            this.pnlSaveEmail.Controls.Add(this.lblBulkSaveHeading);
            this.pnlSaveEmail.Location = new System.Drawing.Point(5, 38);
            this.pnlSaveEmail.Name = "pnlSaveEmail";
            this.pnlSaveEmail.BackColor = System.Drawing.Color.White;
            this.pnlSaveEmail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlSaveEmail.Visible = false;
            this.pnlSaveEmail.Size = new System.Drawing.Size(750, 640);
            this.pnlSaveEmail.TabIndex = 4;
            // 
            // pnlSaveAppointment
            // 
            this.pnlSaveAppointment.Controls.Add(this.cboAppOwner);
            this.pnlSaveAppointment.Controls.Add(this.lblAppOwner);
            this.pnlSaveAppointment.Controls.Add(this.lblAppDefaultFileCodeMatch);
            this.pnlSaveAppointment.Controls.Add(this.cboAppFileCode);
            this.pnlSaveAppointment.Controls.Add(this.lblAppFileCode);
            this.pnlSaveAppointment.Controls.Add(this.lblAppEnd);
            this.pnlSaveAppointment.Controls.Add(this.lblAppEndCaption);
            this.pnlSaveAppointment.Controls.Add(this.lblAppStart);
            this.pnlSaveAppointment.Controls.Add(this.lblAppStartCaption);
            this.pnlSaveAppointment.Controls.Add(this.lblAppSubject);
            this.pnlSaveAppointment.Controls.Add(this.lblAppSubjectCaption);
            this.pnlSaveAppointment.Location = new System.Drawing.Point(5, 38);
            this.pnlSaveAppointment.Name = "pnlSaveAppointment";
            this.pnlSaveAppointment.BackColor = System.Drawing.Color.White;
            this.pnlSaveAppointment.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlSaveAppointment.Visible = false;
            this.pnlSaveAppointment.Size = new System.Drawing.Size(750, 640);
            this.pnlSaveAppointment.TabIndex = 5;
            // 
            // pnlAttachDocument
            // 
            this.pnlAttachDocument.Controls.Add(this.ucAttachDocument);
            this.pnlAttachDocument.Location = new System.Drawing.Point(5, 38);
            this.pnlAttachDocument.Name = "pnlAttachDocument";
            this.pnlAttachDocument.BackColor = System.Drawing.Color.White;
            this.pnlAttachDocument.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlAttachDocument.Visible = false;
            this.pnlAttachDocument.Size = new System.Drawing.Size(750, 640);
            this.pnlAttachDocument.TabIndex = 6;
            // 
            // pnlAbout
            // 
            this.pnlAbout.Controls.Add(this.btnCheckForUpdate);
            this.pnlAbout.Controls.Add(this.lblAboutVersion);
            this.pnlAbout.Location = new System.Drawing.Point(5, 38);
            this.pnlAbout.Name = "pnlAbout";
            this.pnlAbout.BackColor = System.Drawing.Color.White;
            this.pnlAbout.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlAbout.Visible = false;
            this.pnlAbout.Size = new System.Drawing.Size(750, 640);
            this.pnlAbout.TabIndex = 7;
            // 
            // lblVersion
            // 
            this.lblVersion.Location = new System.Drawing.Point(650, 685);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(100, 13);
            this.lblVersion.TabIndex = 8;
            this.lblVersion.Text = "";
            // 
            // lblUserName
            // 
            this.lblUserName.Location = new System.Drawing.Point(10, 13);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.AutoSize = true;
            this.lblUserName.TabIndex = 0;
            this.lblUserName.Text = "User Name";
            // 
            // edtUserName
            // 
            this.edtUserName.Location = new System.Drawing.Point(110, 10);
            this.edtUserName.Name = "edtUserName";
            this.edtUserName.Size = new System.Drawing.Size(150, 20);
            this.edtUserName.TabIndex = 1;
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new System.Drawing.Point(280, 13);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.AutoSize = true;
            this.lblPassword.TabIndex = 2;
            this.lblPassword.Text = "Password";
            // 
            // edtPassword
            // 
            this.edtPassword.Location = new System.Drawing.Point(370, 10);
            this.edtPassword.Name = "edtPassword";
            this.edtPassword.PasswordChar = '*';
            this.edtPassword.Size = new System.Drawing.Size(150, 20);
            this.edtPassword.TabIndex = 3;
            // 
            // lblDatabase
            // 
            this.lblDatabase.Location = new System.Drawing.Point(10, 43);
            this.lblDatabase.Name = "lblDatabase";
            this.lblDatabase.AutoSize = true;
            this.lblDatabase.TabIndex = 4;
            this.lblDatabase.Text = "Company";
            // 
            // cboDatabases
            // 
            this.cboDatabases.Location = new System.Drawing.Point(110, 40);
            this.cboDatabases.Name = "cboDatabases";
            this.cboDatabases.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDatabases.Size = new System.Drawing.Size(250, 21);
            this.cboDatabases.TabIndex = 5;
            // 
            // btnLogin
            // 
            this.btnLogin.Location = new System.Drawing.Point(390, 38);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(100, 25);
            this.btnLogin.TabIndex = 6;
            this.btnLogin.Text = "&Login";
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // 
            // pnlUserPreference
            // 
            this.pnlUserPreference.Controls.Add(this.grpPreviouslySaved);
            this.pnlUserPreference.Controls.Add(this.chkAlreadySaved);
            this.pnlUserPreference.Controls.Add(this.chkHideProperties);
            this.pnlUserPreference.Controls.Add(this.chkDradeVoCategory);
            this.pnlUserPreference.Controls.Add(this.cboDefaultFileCode);
            this.pnlUserPreference.Controls.Add(this.lblDefaultFileCode);
            this.pnlUserPreference.Controls.Add(this.chkListDefaultFileCode);
            this.pnlUserPreference.Controls.Add(this.lblDefaultFileCodeOptions);
            this.pnlUserPreference.Controls.Add(this.edtCustomSaveName);
            this.pnlUserPreference.Controls.Add(this.lblCustomSaveName);
            this.pnlUserPreference.Controls.Add(this.cboCustomSaveNamePrefix);
            this.pnlUserPreference.Controls.Add(this.lblCustomSaveNamePrefix);
            this.pnlUserPreference.Controls.Add(this.cboDefaultOverwriteNewVersion);
            this.pnlUserPreference.Controls.Add(this.lblDefaultOverwriteNewVersion);
            this.pnlUserPreference.Controls.Add(this.cboAutoAddReviewer);
            this.pnlUserPreference.Controls.Add(this.lblAutoAddReviewer);
            this.pnlUserPreference.Controls.Add(this.cboLeaveFileCode);
            this.pnlUserPreference.Controls.Add(this.lblLeaveFileCode);
            this.pnlUserPreference.Controls.Add(this.cboSaveAllEmails);
            this.pnlUserPreference.Controls.Add(this.lblSaveAllEmails);
            this.pnlUserPreference.Controls.Add(this.treeSettingsFolders);
            this.pnlUserPreference.Controls.Add(this.lblSettingsFolder);
            this.pnlUserPreference.Controls.Add(this.cboSettingsDocumentType);
            this.pnlUserPreference.Controls.Add(this.lblSettingsDocumentType);
            this.pnlUserPreference.Location = new System.Drawing.Point(0, 75);
            this.pnlUserPreference.Name = "pnlUserPreference";
            this.pnlUserPreference.Enabled = false;
            this.pnlUserPreference.Size = new System.Drawing.Size(748, 560);
            this.pnlUserPreference.TabIndex = 7;
            // 
            // lblSettingsDocumentType
            // 
            this.lblSettingsDocumentType.Location = new System.Drawing.Point(10, 13);
            this.lblSettingsDocumentType.Name = "lblSettingsDocumentType";
            this.lblSettingsDocumentType.AutoSize = true;
            this.lblSettingsDocumentType.TabIndex = 0;
            this.lblSettingsDocumentType.Text = "Default Document Type";
            // 
            // cboSettingsDocumentType
            // 
            this.cboSettingsDocumentType.Location = new System.Drawing.Point(200, 10);
            this.cboSettingsDocumentType.Name = "cboSettingsDocumentType";
            this.cboSettingsDocumentType.Size = new System.Drawing.Size(200, 21);
            this.cboSettingsDocumentType.TabIndex = 1;
            // 
            // lblSettingsFolder
            // 
            this.lblSettingsFolder.Location = new System.Drawing.Point(10, 40);
            this.lblSettingsFolder.Name = "lblSettingsFolder";
            this.lblSettingsFolder.AutoSize = true;
            this.lblSettingsFolder.TabIndex = 2;
            this.lblSettingsFolder.Text = "Default Folder";
            // 
            // treeSettingsFolders
            // 
            this.treeSettingsFolders.Location = new System.Drawing.Point(200, 40);
            this.treeSettingsFolders.Name = "treeSettingsFolders";
            this.treeSettingsFolders.HideSelection = false;
            this.treeSettingsFolders.Size = new System.Drawing.Size(300, 150);
            this.treeSettingsFolders.TabIndex = 3;
            // 
            // lblSaveAllEmails
            // 
            this.lblSaveAllEmails.Location = new System.Drawing.Point(10, 203);
            this.lblSaveAllEmails.Name = "lblSaveAllEmails";
            this.lblSaveAllEmails.AutoSize = true;
            this.lblSaveAllEmails.TabIndex = 4;
            this.lblSaveAllEmails.Text = "Save All Emails on Send";
            // 
            // cboSaveAllEmails
            // 
            this.cboSaveAllEmails.Items.AddRange(new object[] {"Yes", "No"});
            this.cboSaveAllEmails.Location = new System.Drawing.Point(200, 200);
            this.cboSaveAllEmails.Name = "cboSaveAllEmails";
            this.cboSaveAllEmails.Size = new System.Drawing.Size(80, 21);
            this.cboSaveAllEmails.TabIndex = 5;
            // 
            // lblLeaveFileCode
            // 
            this.lblLeaveFileCode.Location = new System.Drawing.Point(10, 230);
            this.lblLeaveFileCode.Name = "lblLeaveFileCode";
            this.lblLeaveFileCode.AutoSize = true;
            this.lblLeaveFileCode.TabIndex = 6;
            this.lblLeaveFileCode.Text = "Leave File Code";
            // 
            // cboLeaveFileCode
            // 
            this.cboLeaveFileCode.Items.AddRange(new object[] {"Yes", "No"});
            this.cboLeaveFileCode.Location = new System.Drawing.Point(200, 227);
            this.cboLeaveFileCode.Name = "cboLeaveFileCode";
            this.cboLeaveFileCode.Size = new System.Drawing.Size(80, 21);
            this.cboLeaveFileCode.TabIndex = 7;
            // 
            // lblAutoAddReviewer
            // 
            this.lblAutoAddReviewer.Location = new System.Drawing.Point(10, 257);
            this.lblAutoAddReviewer.Name = "lblAutoAddReviewer";
            this.lblAutoAddReviewer.AutoSize = true;
            this.lblAutoAddReviewer.TabIndex = 8;
            this.lblAutoAddReviewer.Text = "Auto Add Reviewer";
            // 
            // cboAutoAddReviewer
            // 
            this.cboAutoAddReviewer.Items.AddRange(new object[] {"None", "File Owner", "File Manager"});
            this.cboAutoAddReviewer.Location = new System.Drawing.Point(200, 254);
            this.cboAutoAddReviewer.Name = "cboAutoAddReviewer";
            this.cboAutoAddReviewer.Size = new System.Drawing.Size(120, 21);
            this.cboAutoAddReviewer.TabIndex = 9;
            // 
            // lblDefaultOverwriteNewVersion
            // 
            this.lblDefaultOverwriteNewVersion.Location = new System.Drawing.Point(10, 284);
            this.lblDefaultOverwriteNewVersion.Name = "lblDefaultOverwriteNewVersion";
            this.lblDefaultOverwriteNewVersion.AutoSize = true;
            this.lblDefaultOverwriteNewVersion.TabIndex = 10;
            this.lblDefaultOverwriteNewVersion.Text = "Overwrite as New Version";
            // 
            // cboDefaultOverwriteNewVersion
            // 
            this.cboDefaultOverwriteNewVersion.Items.AddRange(new object[] {"Yes", "No"});
            this.cboDefaultOverwriteNewVersion.Location = new System.Drawing.Point(200, 281);
            this.cboDefaultOverwriteNewVersion.Name = "cboDefaultOverwriteNewVersion";
            this.cboDefaultOverwriteNewVersion.Size = new System.Drawing.Size(80, 21);
            this.cboDefaultOverwriteNewVersion.TabIndex = 11;
            // 
            // lblCustomSaveNamePrefix
            // 
            this.lblCustomSaveNamePrefix.Location = new System.Drawing.Point(10, 311);
            this.lblCustomSaveNamePrefix.Name = "lblCustomSaveNamePrefix";
            this.lblCustomSaveNamePrefix.AutoSize = true;
            this.lblCustomSaveNamePrefix.TabIndex = 12;
            this.lblCustomSaveNamePrefix.Text = "Custom Save Name Prefix";
            // 
            // cboCustomSaveNamePrefix
            // 
            this.cboCustomSaveNamePrefix.Items.AddRange(new object[] {"Subject/Attachment Name"});
            this.cboCustomSaveNamePrefix.Location = new System.Drawing.Point(200, 308);
            this.cboCustomSaveNamePrefix.Name = "cboCustomSaveNamePrefix";
            this.cboCustomSaveNamePrefix.Size = new System.Drawing.Size(200, 21);
            this.cboCustomSaveNamePrefix.TabIndex = 13;
            // 
            // lblCustomSaveName
            // 
            this.lblCustomSaveName.Location = new System.Drawing.Point(10, 338);
            this.lblCustomSaveName.Name = "lblCustomSaveName";
            this.lblCustomSaveName.AutoSize = true;
            this.lblCustomSaveName.TabIndex = 14;
            this.lblCustomSaveName.Text = "Custom Save Name";
            // 
            // edtCustomSaveName
            // 
            this.edtCustomSaveName.Location = new System.Drawing.Point(200, 335);
            this.edtCustomSaveName.Name = "edtCustomSaveName";
            this.edtCustomSaveName.Size = new System.Drawing.Size(200, 20);
            this.edtCustomSaveName.TabIndex = 15;
            // 
            // lblDefaultFileCodeOptions
            // 
            this.lblDefaultFileCodeOptions.Location = new System.Drawing.Point(10, 365);
            this.lblDefaultFileCodeOptions.Name = "lblDefaultFileCodeOptions";
            this.lblDefaultFileCodeOptions.AutoSize = true;
            this.lblDefaultFileCodeOptions.TabIndex = 16;
            this.lblDefaultFileCodeOptions.Text = "Default File Code from";
            // 
            // chkListDefaultFileCode
            // 
            this.chkListDefaultFileCode.Items.AddRange(new object[] {"File Code", "File Email", "Attach Contact Email", "Attach Contact Rep Email"});
            this.chkListDefaultFileCode.Location = new System.Drawing.Point(200, 362);
            this.chkListDefaultFileCode.Name = "chkListDefaultFileCode";
            this.chkListDefaultFileCode.CheckOnClick = true;
            this.chkListDefaultFileCode.Size = new System.Drawing.Size(200, 64);
            this.chkListDefaultFileCode.TabIndex = 17;
            // 
            // lblDefaultFileCode
            // 
            this.lblDefaultFileCode.Location = new System.Drawing.Point(10, 435);
            this.lblDefaultFileCode.Name = "lblDefaultFileCode";
            this.lblDefaultFileCode.AutoSize = true;
            this.lblDefaultFileCode.TabIndex = 18;
            this.lblDefaultFileCode.Text = "When nothing matches";
            // 
            // cboDefaultFileCode
            // 
            this.cboDefaultFileCode.Items.AddRange(new object[] {"Last File Code Used", "None"});
            this.cboDefaultFileCode.Location = new System.Drawing.Point(200, 432);
            this.cboDefaultFileCode.Name = "cboDefaultFileCode";
            this.cboDefaultFileCode.Size = new System.Drawing.Size(160, 21);
            this.cboDefaultFileCode.TabIndex = 19;
            // 
            // chkDradeVoCategory
            // 
            this.chkDradeVoCategory.Location = new System.Drawing.Point(520, 200);
            this.chkDradeVoCategory.Name = "chkDradeVoCategory";
            this.chkDradeVoCategory.Size = new System.Drawing.Size(220, 17);
            this.chkDradeVoCategory.TabIndex = 20;
            this.chkDradeVoCategory.Text = "Categorise saved emails";
            // 
            // chkHideProperties
            // 
            this.chkHideProperties.Location = new System.Drawing.Point(520, 227);
            this.chkHideProperties.Name = "chkHideProperties";
            this.chkHideProperties.Size = new System.Drawing.Size(220, 17);
            this.chkHideProperties.TabIndex = 21;
            this.chkHideProperties.Text = "Hide custom properties when printing";
            // 
            // chkAlreadySaved
            // 
            this.chkAlreadySaved.Location = new System.Drawing.Point(520, 254);
            this.chkAlreadySaved.Name = "chkAlreadySaved";
            this.chkAlreadySaved.Size = new System.Drawing.Size(220, 17);
            this.chkAlreadySaved.TabIndex = 22;
            this.chkAlreadySaved.Text = "Check if already saved";
            // 
            // grpPreviouslySaved
            // 
            this.grpPreviouslySaved.Controls.Add(this.chkUnreadPreviouslySaved);
            this.grpPreviouslySaved.Controls.Add(this.chkAllPreviouslySaved);
            this.grpPreviouslySaved.Controls.Add(this.chkNonePreviouslySaved);
            this.grpPreviouslySaved.Location = new System.Drawing.Point(520, 281);
            this.grpPreviouslySaved.Name = "grpPreviouslySaved";
            this.grpPreviouslySaved.Size = new System.Drawing.Size(220, 100);
            this.grpPreviouslySaved.TabIndex = 23;
            this.grpPreviouslySaved.Text = "Mark saved Inbox emails at startup";
            // 
            // chkNonePreviouslySaved
            // 
            this.chkNonePreviouslySaved.Location = new System.Drawing.Point(10, 20);
            this.chkNonePreviouslySaved.Name = "chkNonePreviouslySaved";
            this.chkNonePreviouslySaved.Checked = true;
            this.chkNonePreviouslySaved.Size = new System.Drawing.Size(200, 17);
            this.chkNonePreviouslySaved.TabIndex = 0;
            this.chkNonePreviouslySaved.Text = "None";
            // 
            // chkAllPreviouslySaved
            // 
            this.chkAllPreviouslySaved.Location = new System.Drawing.Point(10, 45);
            this.chkAllPreviouslySaved.Name = "chkAllPreviouslySaved";
            this.chkAllPreviouslySaved.Size = new System.Drawing.Size(200, 17);
            this.chkAllPreviouslySaved.TabIndex = 1;
            this.chkAllPreviouslySaved.Text = "All emails";
            // 
            // chkUnreadPreviouslySaved
            // 
            this.chkUnreadPreviouslySaved.Location = new System.Drawing.Point(10, 70);
            this.chkUnreadPreviouslySaved.Name = "chkUnreadPreviouslySaved";
            this.chkUnreadPreviouslySaved.Size = new System.Drawing.Size(200, 17);
            this.chkUnreadPreviouslySaved.TabIndex = 2;
            this.chkUnreadPreviouslySaved.Text = "Unread emails";
            // 
            // lblBulkSaveHeading
            // 
            this.lblBulkSaveHeading.Location = new System.Drawing.Point(10, 7);
            this.lblBulkSaveHeading.Name = "lblBulkSaveHeading";
            this.lblBulkSaveHeading.Size = new System.Drawing.Size(500, 13);
            this.lblBulkSaveHeading.TabIndex = 0;
            this.lblBulkSaveHeading.Text = "";
            // 
            // btnPreviousEmail
            // 
            this.btnPreviousEmail.Location = new System.Drawing.Point(520, 3);
            this.btnPreviousEmail.Name = "btnPreviousEmail";
            this.btnPreviousEmail.Size = new System.Drawing.Size(40, 23);
            this.btnPreviousEmail.TabIndex = 1;
            this.btnPreviousEmail.Text = "<";
            this.btnPreviousEmail.Click += new System.EventHandler(this.btnPreviousEmail_Click);
            // 
            // btnNextEmail
            // 
            this.btnNextEmail.Location = new System.Drawing.Point(565, 3);
            this.btnNextEmail.Name = "btnNextEmail";
            this.btnNextEmail.Size = new System.Drawing.Size(40, 23);
            this.btnNextEmail.TabIndex = 2;
            this.btnNextEmail.Text = ">";
            this.btnNextEmail.Click += new System.EventHandler(this.btnNextEmail_Click);
            // 
            // btnBulkSave
            // 
            this.btnBulkSave.Location = new System.Drawing.Point(615, 3);
            this.btnBulkSave.Name = "btnBulkSave";
            this.btnBulkSave.Size = new System.Drawing.Size(120, 23);
            this.btnBulkSave.TabIndex = 3;
            this.btnBulkSave.Text = "Bulk Save Emails";
            this.btnBulkSave.Click += new System.EventHandler(this.btnBulkSave_Click);
            // 
            // lblSubjectCaption
            // 
            this.lblSubjectCaption.Location = new System.Drawing.Point(10, 32);
            this.lblSubjectCaption.Name = "lblSubjectCaption";
            this.lblSubjectCaption.AutoSize = true;
            this.lblSubjectCaption.TabIndex = 4;
            this.lblSubjectCaption.Text = "Subject";
            // 
            // lblSubject
            // 
            this.lblSubject.Location = new System.Drawing.Point(100, 32);
            this.lblSubject.Name = "lblSubject";
            this.lblSubject.Size = new System.Drawing.Size(630, 13);
            this.lblSubject.TabIndex = 5;
            this.lblSubject.Text = "";
            // 
            // lblSenderCaption
            // 
            this.lblSenderCaption.Location = new System.Drawing.Point(10, 52);
            this.lblSenderCaption.Name = "lblSenderCaption";
            this.lblSenderCaption.AutoSize = true;
            this.lblSenderCaption.TabIndex = 6;
            this.lblSenderCaption.Text = "From";
            // 
            // lblSender
            // 
            this.lblSender.Location = new System.Drawing.Point(100, 52);
            this.lblSender.Name = "lblSender";
            this.lblSender.Size = new System.Drawing.Size(630, 13);
            this.lblSender.TabIndex = 7;
            this.lblSender.Text = "";
            // 
            // lblAttachments
            // 
            this.lblAttachments.Location = new System.Drawing.Point(100, 72);
            this.lblAttachments.Name = "lblAttachments";
            this.lblAttachments.Size = new System.Drawing.Size(250, 13);
            this.lblAttachments.TabIndex = 8;
            this.lblAttachments.Text = "";
            // 
            // lblPreviouslySaved
            // 
            this.lblPreviouslySaved.Location = new System.Drawing.Point(400, 72);
            this.lblPreviouslySaved.Name = "lblPreviouslySaved";
            this.lblPreviouslySaved.ForeColor = System.Drawing.Color.Red;
            this.lblPreviouslySaved.Visible = false;
            this.lblPreviouslySaved.Size = new System.Drawing.Size(330, 13);
            this.lblPreviouslySaved.TabIndex = 9;
            this.lblPreviouslySaved.Text = "This email has been saved before";
            // 
            // lblSaveEmailChoice
            // 
            this.lblSaveEmailChoice.Location = new System.Drawing.Point(10, 98);
            this.lblSaveEmailChoice.Name = "lblSaveEmailChoice";
            this.lblSaveEmailChoice.AutoSize = true;
            this.lblSaveEmailChoice.TabIndex = 10;
            this.lblSaveEmailChoice.Text = "Save";
            // 
            // cboSaveEmailChoice
            // 
            this.cboSaveEmailChoice.Location = new System.Drawing.Point(100, 95);
            this.cboSaveEmailChoice.Name = "cboSaveEmailChoice";
            this.cboSaveEmailChoice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSaveEmailChoice.Size = new System.Drawing.Size(300, 21);
            this.cboSaveEmailChoice.TabIndex = 11;
            this.cboSaveEmailChoice.SelectedValueChanged += new System.EventHandler(this.cboSaveEmailChoice_SelectedValueChanged);
            // 
            // lblSelectBulkAttachment
            // 
            this.lblSelectBulkAttachment.Location = new System.Drawing.Point(410, 98);
            this.lblSelectBulkAttachment.Name = "lblSelectBulkAttachment";
            this.lblSelectBulkAttachment.Visible = false;
            this.lblSelectBulkAttachment.Size = new System.Drawing.Size(320, 13);
            this.lblSelectBulkAttachment.TabIndex = 12;
            this.lblSelectBulkAttachment.Text = "";
            // 
            // lblFileCode
            // 
            this.lblFileCode.Location = new System.Drawing.Point(10, 125);
            this.lblFileCode.Name = "lblFileCode";
            this.lblFileCode.AutoSize = true;
            this.lblFileCode.TabIndex = 13;
            this.lblFileCode.Text = "File Code";
            // 
            // cboFileCode
            // 
            this.cboFileCode.Location = new System.Drawing.Point(100, 122);
            this.cboFileCode.Name = "cboFileCode";
            this.cboFileCode.DropDownHeight = 1;
            this.cboFileCode.DropDownWidth = 1;
            this.cboFileCode.IntegralHeight = false;
            this.cboFileCode.Size = new System.Drawing.Size(130, 21);
            this.cboFileCode.TabIndex = 14;
            this.cboFileCode.DropDown += new System.EventHandler(this.cboFileCode_DropDown);
            this.cboFileCode.TextChanged += new System.EventHandler(this.cboFileCode_TextChanged);
            this.cboFileCode.Leave += new System.EventHandler(this.cboFileCode_Leave);
            // 
            // radioOpen
            // 
            this.radioOpen.Location = new System.Drawing.Point(240, 123);
            this.radioOpen.Name = "radioOpen";
            this.radioOpen.Checked = true;
            this.radioOpen.Size = new System.Drawing.Size(60, 17);
            this.radioOpen.TabIndex = 15;
            this.radioOpen.Text = "Open";
            // 
            // radioArchive
            // 
            this.radioArchive.Location = new System.Drawing.Point(300, 123);
            this.radioArchive.Name = "radioArchive";
            this.radioArchive.Size = new System.Drawing.Size(80, 17);
            this.radioArchive.TabIndex = 16;
            this.radioArchive.Text = "Archived";
            // 
            // lblEmailDefaultFileCodeMatch
            // 
            this.lblEmailDefaultFileCodeMatch.Location = new System.Drawing.Point(385, 125);
            this.lblEmailDefaultFileCodeMatch.Name = "lblEmailDefaultFileCodeMatch";
            this.lblEmailDefaultFileCodeMatch.ForeColor = System.Drawing.Color.Red;
            this.lblEmailDefaultFileCodeMatch.Visible = false;
            this.lblEmailDefaultFileCodeMatch.Size = new System.Drawing.Size(200, 13);
            this.lblEmailDefaultFileCodeMatch.TabIndex = 17;
            this.lblEmailDefaultFileCodeMatch.Text = "More than one file matched";
            // 
            // lblArchiveWarning
            // 
            this.lblArchiveWarning.Location = new System.Drawing.Point(590, 125);
            this.lblArchiveWarning.Name = "lblArchiveWarning";
            this.lblArchiveWarning.ForeColor = System.Drawing.Color.Red;
            this.lblArchiveWarning.Visible = false;
            this.lblArchiveWarning.Size = new System.Drawing.Size(140, 13);
            this.lblArchiveWarning.TabIndex = 18;
            this.lblArchiveWarning.Text = "Archived file";
            // 
            // lblFileNameText
            // 
            this.lblFileNameText.Location = new System.Drawing.Point(100, 147);
            this.lblFileNameText.Name = "lblFileNameText";
            this.lblFileNameText.Size = new System.Drawing.Size(630, 13);
            this.lblFileNameText.TabIndex = 19;
            this.lblFileNameText.Text = "";
            // 
            // lblMatterText
            // 
            this.lblMatterText.Location = new System.Drawing.Point(100, 167);
            this.lblMatterText.Name = "lblMatterText";
            this.lblMatterText.Size = new System.Drawing.Size(630, 13);
            this.lblMatterText.TabIndex = 20;
            this.lblMatterText.Text = "";
            // 
            // lblSaveName
            // 
            this.lblSaveName.Location = new System.Drawing.Point(10, 192);
            this.lblSaveName.Name = "lblSaveName";
            this.lblSaveName.AutoSize = true;
            this.lblSaveName.TabIndex = 21;
            this.lblSaveName.Text = "Name";
            // 
            // edtSaveName
            // 
            this.edtSaveName.Location = new System.Drawing.Point(100, 189);
            this.edtSaveName.Name = "edtSaveName";
            this.edtSaveName.Size = new System.Drawing.Size(630, 20);
            this.edtSaveName.TabIndex = 22;
            // 
            // lblKeywords
            // 
            this.lblKeywords.Location = new System.Drawing.Point(10, 219);
            this.lblKeywords.Name = "lblKeywords";
            this.lblKeywords.AutoSize = true;
            this.lblKeywords.TabIndex = 23;
            this.lblKeywords.Text = "Keywords";
            // 
            // edtKeywords
            // 
            this.edtKeywords.Location = new System.Drawing.Point(100, 216);
            this.edtKeywords.Name = "edtKeywords";
            this.edtKeywords.Size = new System.Drawing.Size(630, 20);
            this.edtKeywords.TabIndex = 24;
            // 
            // lblSaveDocumentType
            // 
            this.lblSaveDocumentType.Location = new System.Drawing.Point(10, 246);
            this.lblSaveDocumentType.Name = "lblSaveDocumentType";
            this.lblSaveDocumentType.AutoSize = true;
            this.lblSaveDocumentType.TabIndex = 25;
            this.lblSaveDocumentType.Text = "Type";
            // 
            // cboSaveDocumentType
            // 
            this.cboSaveDocumentType.Location = new System.Drawing.Point(100, 243);
            this.cboSaveDocumentType.Name = "cboSaveDocumentType";
            this.cboSaveDocumentType.Size = new System.Drawing.Size(200, 21);
            this.cboSaveDocumentType.TabIndex = 26;
            // 
            // lblSaveDate
            // 
            this.lblSaveDate.Location = new System.Drawing.Point(320, 246);
            this.lblSaveDate.Name = "lblSaveDate";
            this.lblSaveDate.AutoSize = true;
            this.lblSaveDate.TabIndex = 27;
            this.lblSaveDate.Text = "Date";
            // 
            // cboSaveDate
            // 
            this.cboSaveDate.Location = new System.Drawing.Point(360, 243);
            this.cboSaveDate.Name = "cboSaveDate";
            this.cboSaveDate.CustomFormat = "dd/MM/yyyy";
            this.cboSaveDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.cboSaveDate.ShowCheckBox = true;
            this.cboSaveDate.Size = new System.Drawing.Size(130, 20);
            this.cboSaveDate.TabIndex = 28;
            // 
            // chkDiscoverable
            // 
            this.chkDiscoverable.Location = new System.Drawing.Point(510, 245);
            this.chkDiscoverable.Name = "chkDiscoverable";
            this.chkDiscoverable.Size = new System.Drawing.Size(100, 17);
            this.chkDiscoverable.TabIndex = 29;
            this.chkDiscoverable.Text = "Discoverable";
            // 
            // chkOpenItem
            // 
            this.chkOpenItem.Location = new System.Drawing.Point(620, 245);
            this.chkOpenItem.Name = "chkOpenItem";
            this.chkOpenItem.Size = new System.Drawing.Size(100, 17);
            this.chkOpenItem.TabIndex = 30;
            this.chkOpenItem.Text = "Open Item";
            // 
            // lblSaveFolder
            // 
            this.lblSaveFolder.Location = new System.Drawing.Point(10, 273);
            this.lblSaveFolder.Name = "lblSaveFolder";
            this.lblSaveFolder.AutoSize = true;
            this.lblSaveFolder.TabIndex = 31;
            this.lblSaveFolder.Text = "Folder";
            // 
            // treeSaveFolders
            // 
            this.treeSaveFolders.Location = new System.Drawing.Point(100, 270);
            this.treeSaveFolders.Name = "treeSaveFolders";
            this.treeSaveFolders.HideSelection = false;
            this.treeSaveFolders.Size = new System.Drawing.Size(630, 150);
            this.treeSaveFolders.TabIndex = 32;
            // 
            // lblReviewer
            // 
            this.lblReviewer.Location = new System.Drawing.Point(10, 432);
            this.lblReviewer.Name = "lblReviewer";
            this.lblReviewer.AutoSize = true;
            this.lblReviewer.TabIndex = 33;
            this.lblReviewer.Text = "Reviewer";
            // 
            // cboReviewer
            // 
            this.cboReviewer.Location = new System.Drawing.Point(100, 429);
            this.cboReviewer.Name = "cboReviewer";
            this.cboReviewer.Size = new System.Drawing.Size(120, 21);
            this.cboReviewer.TabIndex = 34;
            // 
            // lblReviewDate
            // 
            this.lblReviewDate.Location = new System.Drawing.Point(240, 432);
            this.lblReviewDate.Name = "lblReviewDate";
            this.lblReviewDate.AutoSize = true;
            this.lblReviewDate.TabIndex = 35;
            this.lblReviewDate.Text = "Review Due";
            // 
            // cboReviewDate
            // 
            this.cboReviewDate.Location = new System.Drawing.Point(320, 429);
            this.cboReviewDate.Name = "cboReviewDate";
            this.cboReviewDate.Checked = false;
            this.cboReviewDate.CustomFormat = "dd/MM/yyyy";
            this.cboReviewDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.cboReviewDate.ShowCheckBox = true;
            this.cboReviewDate.Size = new System.Drawing.Size(130, 20);
            this.cboReviewDate.TabIndex = 36;
            // 
            // lblReviewNotes
            // 
            this.lblReviewNotes.Location = new System.Drawing.Point(10, 459);
            this.lblReviewNotes.Name = "lblReviewNotes";
            this.lblReviewNotes.AutoSize = true;
            this.lblReviewNotes.TabIndex = 37;
            this.lblReviewNotes.Text = "Review Notes";
            // 
            // edtReviewNotes
            // 
            this.edtReviewNotes.Location = new System.Drawing.Point(100, 456);
            this.edtReviewNotes.Name = "edtReviewNotes";
            this.edtReviewNotes.Size = new System.Drawing.Size(630, 20);
            this.edtReviewNotes.TabIndex = 38;
            // 
            // lblOverwriteDocument
            // 
            this.lblOverwriteDocument.Location = new System.Drawing.Point(10, 489);
            this.lblOverwriteDocument.Name = "lblOverwriteDocument";
            this.lblOverwriteDocument.AutoSize = true;
            this.lblOverwriteDocument.ForeColor = System.Drawing.Color.Gray;
            this.lblOverwriteDocument.TabIndex = 39;
            this.lblOverwriteDocument.Text = "Overwrite Document ID";
            // 
            // edtOverwriteDocument
            // 
            this.edtOverwriteDocument.Location = new System.Drawing.Point(150, 486);
            this.edtOverwriteDocument.Name = "edtOverwriteDocument";
            this.edtOverwriteDocument.Enabled = false;
            this.edtOverwriteDocument.Size = new System.Drawing.Size(100, 20);
            this.edtOverwriteDocument.TabIndex = 40;
            // 
            // lblOverwriteDocument2
            // 
            this.lblOverwriteDocument2.Location = new System.Drawing.Point(260, 489);
            this.lblOverwriteDocument2.Name = "lblOverwriteDocument2";
            this.lblOverwriteDocument2.AutoSize = true;
            this.lblOverwriteDocument2.ForeColor = System.Drawing.Color.Gray;
            this.lblOverwriteDocument2.TabIndex = 41;
            this.lblOverwriteDocument2.Text = "(blank saves a new document)";
            // 
            // chkOverwriteAsNewVersion
            // 
            this.chkOverwriteAsNewVersion.Location = new System.Drawing.Point(520, 488);
            this.chkOverwriteAsNewVersion.Name = "chkOverwriteAsNewVersion";
            this.chkOverwriteAsNewVersion.Enabled = false;
            this.chkOverwriteAsNewVersion.Size = new System.Drawing.Size(200, 17);
            this.chkOverwriteAsNewVersion.TabIndex = 42;
            this.chkOverwriteAsNewVersion.Text = "Overwrite as new version";
            // 
            // lblSaveComplete
            // 
            this.lblSaveComplete.Location = new System.Drawing.Point(100, 527);
            this.lblSaveComplete.Name = "lblSaveComplete";
            this.lblSaveComplete.ForeColor = System.Drawing.Color.Green;
            this.lblSaveComplete.Visible = false;
            this.lblSaveComplete.Size = new System.Drawing.Size(480, 13);
            this.lblSaveComplete.TabIndex = 43;
            this.lblSaveComplete.Text = "";
            // 
            // btnSaveEmail
            // 
            this.btnSaveEmail.Location = new System.Drawing.Point(610, 520);
            this.btnSaveEmail.Name = "btnSaveEmail";
            this.btnSaveEmail.Size = new System.Drawing.Size(120, 30);
            this.btnSaveEmail.TabIndex = 44;
            this.btnSaveEmail.Text = "&Save";
            this.btnSaveEmail.Click += new System.EventHandler(this.btnSaveEmail_Click);
            // 
            // lblAppSubjectCaption
            // 
            this.lblAppSubjectCaption.Location = new System.Drawing.Point(10, 12);
            this.lblAppSubjectCaption.Name = "lblAppSubjectCaption";
            this.lblAppSubjectCaption.AutoSize = true;
            this.lblAppSubjectCaption.TabIndex = 0;
            this.lblAppSubjectCaption.Text = "Subject";
            // 
            // lblAppSubject
            // 
            this.lblAppSubject.Location = new System.Drawing.Point(100, 12);
            this.lblAppSubject.Name = "lblAppSubject";
            this.lblAppSubject.Size = new System.Drawing.Size(630, 13);
            this.lblAppSubject.TabIndex = 1;
            this.lblAppSubject.Text = "";
            // 
            // lblAppStartCaption
            // 
            this.lblAppStartCaption.Location = new System.Drawing.Point(10, 34);
            this.lblAppStartCaption.Name = "lblAppStartCaption";
            this.lblAppStartCaption.AutoSize = true;
            this.lblAppStartCaption.TabIndex = 2;
            this.lblAppStartCaption.Text = "Start";
            // 
            // lblAppStart
            // 
            this.lblAppStart.Location = new System.Drawing.Point(100, 34);
            this.lblAppStart.Name = "lblAppStart";
            this.lblAppStart.Size = new System.Drawing.Size(630, 13);
            this.lblAppStart.TabIndex = 3;
            this.lblAppStart.Text = "";
            // 
            // lblAppEndCaption
            // 
            this.lblAppEndCaption.Location = new System.Drawing.Point(10, 56);
            this.lblAppEndCaption.Name = "lblAppEndCaption";
            this.lblAppEndCaption.AutoSize = true;
            this.lblAppEndCaption.TabIndex = 4;
            this.lblAppEndCaption.Text = "End";
            // 
            // lblAppEnd
            // 
            this.lblAppEnd.Location = new System.Drawing.Point(100, 56);
            this.lblAppEnd.Name = "lblAppEnd";
            this.lblAppEnd.Size = new System.Drawing.Size(630, 13);
            this.lblAppEnd.TabIndex = 5;
            this.lblAppEnd.Text = "";
            // 
            // lblAppFileCode
            // 
            this.lblAppFileCode.Location = new System.Drawing.Point(10, 85);
            this.lblAppFileCode.Name = "lblAppFileCode";
            this.lblAppFileCode.AutoSize = true;
            this.lblAppFileCode.TabIndex = 6;
            this.lblAppFileCode.Text = "File Code";
            // 
            // cboAppFileCode
            // 
            this.cboAppFileCode.Location = new System.Drawing.Point(100, 82);
            this.cboAppFileCode.Name = "cboAppFileCode";
            this.cboAppFileCode.Size = new System.Drawing.Size(130, 21);
            this.cboAppFileCode.TabIndex = 7;
            // 
            // lblAppDefaultFileCodeMatch
            // 
            this.lblAppDefaultFileCodeMatch.Location = new System.Drawing.Point(240, 85);
            this.lblAppDefaultFileCodeMatch.Name = "lblAppDefaultFileCodeMatch";
            this.lblAppDefaultFileCodeMatch.ForeColor = System.Drawing.Color.Red;
            this.lblAppDefaultFileCodeMatch.Visible = false;
            this.lblAppDefaultFileCodeMatch.Size = new System.Drawing.Size(200, 13);
            this.lblAppDefaultFileCodeMatch.TabIndex = 8;
            this.lblAppDefaultFileCodeMatch.Text = "More than one file matched";
            // 
            // lblAppOwner
            // 
            this.lblAppOwner.Location = new System.Drawing.Point(10, 112);
            this.lblAppOwner.Name = "lblAppOwner";
            this.lblAppOwner.AutoSize = true;
            this.lblAppOwner.TabIndex = 9;
            this.lblAppOwner.Text = "Owner";
            // 
            // cboAppOwner
            // 
            this.cboAppOwner.Location = new System.Drawing.Point(100, 109);
            this.cboAppOwner.Name = "cboAppOwner";
            this.cboAppOwner.Size = new System.Drawing.Size(130, 21);
            this.cboAppOwner.TabIndex = 10;
            // 
            // ucAttachDocument
            // 
            this.ucAttachDocument.Location = new System.Drawing.Point(3, 3);
            this.ucAttachDocument.Name = "ucAttachDocument";
            this.ucAttachDocument.Size = new System.Drawing.Size(740, 626);
            this.ucAttachDocument.TabIndex = 0;
            // 
            // lblAboutVersion
            // 
            this.lblAboutVersion.Location = new System.Drawing.Point(20, 20);
            this.lblAboutVersion.Name = "lblAboutVersion";
            this.lblAboutVersion.Size = new System.Drawing.Size(400, 13);
            this.lblAboutVersion.TabIndex = 0;
            this.lblAboutVersion.Text = "";
            // 
            // btnCheckForUpdate
            // 
            this.btnCheckForUpdate.Location = new System.Drawing.Point(20, 50);
            this.btnCheckForUpdate.Name = "btnCheckForUpdate";
            this.btnCheckForUpdate.Size = new System.Drawing.Size(150, 30);
            this.btnCheckForUpdate.TabIndex = 1;
            this.btnCheckForUpdate.Text = "Check for Update";
            this.btnCheckForUpdate.Click += new System.EventHandler(this.btnCheckForUpdate_Click);
            // 
            // timerCloseCombo
            // 
            this.timerCloseCombo.Interval = 10;
            this.timerCloseCombo.Tick += new System.EventHandler(this.timerCloseCombo_Tick);
            // 
            // fOutlook
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(237, 239, 242);
            this.ClientSize = new System.Drawing.Size(760, 705);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.pnlAbout);
            this.Controls.Add(this.pnlAttachDocument);
            this.Controls.Add(this.pnlSaveAppointment);
            this.Controls.Add(this.pnlSaveEmail);
            this.Controls.Add(this.pnlSettings);
            this.Controls.Add(this.btnAboutTab);
            this.Controls.Add(this.btnSaveTab);
            this.Controls.Add(this.btnSettingsTab);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "fOutlook";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Outlook Addin";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.fOutlook_FormClosing);
            this.pnlSettings.ResumeLayout(false);
            this.pnlSettings.PerformLayout();
            this.pnlSaveEmail.ResumeLayout(false);
            this.pnlSaveEmail.PerformLayout();
            this.pnlSaveAppointment.ResumeLayout(false);
            this.pnlSaveAppointment.PerformLayout();
            this.pnlAttachDocument.ResumeLayout(false);
            this.pnlAttachDocument.PerformLayout();
            this.pnlAbout.ResumeLayout(false);
            this.pnlAbout.PerformLayout();
            this.pnlUserPreference.ResumeLayout(false);
            this.pnlUserPreference.PerformLayout();
            this.grpPreviouslySaved.ResumeLayout(false);
            this.grpPreviouslySaved.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button btnSettingsTab;
        private System.Windows.Forms.Button btnSaveTab;
        private System.Windows.Forms.Button btnAboutTab;
        private System.Windows.Forms.Panel pnlSettings;
        private System.Windows.Forms.Panel pnlSaveEmail;
        private System.Windows.Forms.Panel pnlSaveAppointment;
        private System.Windows.Forms.Panel pnlAttachDocument;
        private System.Windows.Forms.Panel pnlAbout;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.TextBox edtUserName;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox edtPassword;
        private System.Windows.Forms.Label lblDatabase;
        private System.Windows.Forms.ComboBox cboDatabases;
        private System.Windows.Forms.Button btnLogin;
        private System.Windows.Forms.Panel pnlUserPreference;
        private System.Windows.Forms.Label lblSettingsDocumentType;
        private System.Windows.Forms.ComboBox cboSettingsDocumentType;
        private System.Windows.Forms.Label lblSettingsFolder;
        private System.Windows.Forms.TreeView treeSettingsFolders;
        private System.Windows.Forms.Label lblSaveAllEmails;
        private System.Windows.Forms.ComboBox cboSaveAllEmails;
        private System.Windows.Forms.Label lblLeaveFileCode;
        private System.Windows.Forms.ComboBox cboLeaveFileCode;
        private System.Windows.Forms.Label lblAutoAddReviewer;
        private System.Windows.Forms.ComboBox cboAutoAddReviewer;
        private System.Windows.Forms.Label lblDefaultOverwriteNewVersion;
        private System.Windows.Forms.ComboBox cboDefaultOverwriteNewVersion;
        private System.Windows.Forms.Label lblCustomSaveNamePrefix;
        private System.Windows.Forms.ComboBox cboCustomSaveNamePrefix;
        private System.Windows.Forms.Label lblCustomSaveName;
        private System.Windows.Forms.TextBox edtCustomSaveName;
        private System.Windows.Forms.Label lblDefaultFileCodeOptions;
        private System.Windows.Forms.CheckedListBox chkListDefaultFileCode;
        private System.Windows.Forms.Label lblDefaultFileCode;
        private System.Windows.Forms.ComboBox cboDefaultFileCode;
        private System.Windows.Forms.CheckBox chkDradeVoCategory;
        private System.Windows.Forms.CheckBox chkHideProperties;
        private System.Windows.Forms.CheckBox chkAlreadySaved;
        private System.Windows.Forms.GroupBox grpPreviouslySaved;
        private System.Windows.Forms.RadioButton chkNonePreviouslySaved;
        private System.Windows.Forms.RadioButton chkAllPreviouslySaved;
        private System.Windows.Forms.RadioButton chkUnreadPreviouslySaved;
        private System.Windows.Forms.Label lblBulkSaveHeading;
        private System.Windows.Forms.Button btnPreviousEmail;
        private System.Windows.Forms.Button btnNextEmail;
        private System.Windows.Forms.Button btnBulkSave;
        private System.Windows.Forms.Label lblSubjectCaption;
        private System.Windows.Forms.Label lblSubject;
        private System.Windows.Forms.Label lblSenderCaption;
        private System.Windows.Forms.Label lblSender;
        private System.Windows.Forms.Label lblAttachments;
        private System.Windows.Forms.Label lblPreviouslySaved;
        private System.Windows.Forms.Label lblSaveEmailChoice;
        private System.Windows.Forms.ComboBox cboSaveEmailChoice;
        private System.Windows.Forms.Label lblSelectBulkAttachment;
        private System.Windows.Forms.Label lblFileCode;
        private System.Windows.Forms.ComboBox cboFileCode;
        private System.Windows.Forms.RadioButton radioOpen;
        private System.Windows.Forms.RadioButton radioArchive;
        private System.Windows.Forms.Label lblEmailDefaultFileCodeMatch;
        private System.Windows.Forms.Label lblArchiveWarning;
        private System.Windows.Forms.Label lblFileNameText;
        private System.Windows.Forms.Label lblMatterText;
        private System.Windows.Forms.Label lblSaveName;
        private System.Windows.Forms.TextBox edtSaveName;
        private System.Windows.Forms.Label lblKeywords;
        private System.Windows.Forms.TextBox edtKeywords;
        private System.Windows.Forms.Label lblSaveDocumentType;
        private System.Windows.Forms.ComboBox cboSaveDocumentType;
        private System.Windows.Forms.Label lblSaveDate;
        private System.Windows.Forms.DateTimePicker cboSaveDate;
        private System.Windows.Forms.CheckBox chkDiscoverable;
        private System.Windows.Forms.CheckBox chkOpenItem;
        private System.Windows.Forms.Label lblSaveFolder;
        private System.Windows.Forms.TreeView treeSaveFolders;
        private System.Windows.Forms.Label lblReviewer;
        private System.Windows.Forms.ComboBox cboReviewer;
        private System.Windows.Forms.Label lblReviewDate;
        private System.Windows.Forms.DateTimePicker cboReviewDate;
        private System.Windows.Forms.Label lblReviewNotes;
        private System.Windows.Forms.TextBox edtReviewNotes;
        private System.Windows.Forms.Label lblOverwriteDocument;
        private System.Windows.Forms.TextBox edtOverwriteDocument;
        private System.Windows.Forms.Label lblOverwriteDocument2;
        private System.Windows.Forms.CheckBox chkOverwriteAsNewVersion;
        private System.Windows.Forms.Label lblSaveComplete;
        private System.Windows.Forms.Button btnSaveEmail;
        private System.Windows.Forms.Label lblAppSubjectCaption;
        private System.Windows.Forms.Label lblAppSubject;
        private System.Windows.Forms.Label lblAppStartCaption;
        private System.Windows.Forms.Label lblAppStart;
        private System.Windows.Forms.Label lblAppEndCaption;
        private System.Windows.Forms.Label lblAppEnd;
        private System.Windows.Forms.Label lblAppFileCode;
        private System.Windows.Forms.ComboBox cboAppFileCode;
        private System.Windows.Forms.Label lblAppDefaultFileCodeMatch;
        private System.Windows.Forms.Label lblAppOwner;
        private System.Windows.Forms.ComboBox cboAppOwner;
        private ucAttachDocument ucAttachDocument;
        private System.Windows.Forms.Label lblAboutVersion;
        private System.Windows.Forms.Button btnCheckForUpdate;
        private System.Windows.Forms.Timer timerCloseCombo;
    }
}
