using Microsoft.Office.Tools.Ribbon;

namespace VellaVan
{
    partial class ribOutlook : RibbonBase
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public ribOutlook()
            : base(Globals.Factory.GetRibbonFactory())
        {
            InitializeComponent();
        }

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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tab1 = this.Factory.CreateRibbonTab();
            this.group1 = this.Factory.CreateRibbonGroup();
            this.btnSettings = this.Factory.CreateRibbonButton();
            this.btnSaveEmail = this.Factory.CreateRibbonButton();
            this.btnAttachDocument = this.Factory.CreateRibbonButton();
            // 
            // tab1
            // 
            this.tab1.Groups.Add(this.group1);
            this.tab1.Label = "Documents";
            this.tab1.Name = "tab1";
            // 
            // group1
            // 
            this.group1.Items.Add(this.btnSettings);
            this.group1.Items.Add(this.btnSaveEmail);
            this.group1.Items.Add(this.btnAttachDocument);
            this.group1.Label = "Documents";
            this.group1.Name = "group1";
            // 
            // btnSettings
            // 
            this.btnSettings.Label = "Settings";
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnSettings_Click);
            // 
            // btnSaveEmail
            // 
            this.btnSaveEmail.Label = "Save Email";
            this.btnSaveEmail.Name = "btnSaveEmail";
            this.btnSaveEmail.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnSaveEmail_Click);
            // 
            // btnAttachDocument
            // 
            this.btnAttachDocument.Label = "Attach Document";
            this.btnAttachDocument.Name = "btnAttachDocument";
            this.btnAttachDocument.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnAttachDocument_Click);
            // 
            // ribOutlook
            // 
            this.Name = "ribOutlook";
            this.RibbonType = "Microsoft.Outlook.Explorer";
            this.Tabs.Add(this.tab1);
            this.Load += new Microsoft.Office.Tools.Ribbon.RibbonUIEventHandler(this.Ribbon1_Load);
        }

        #endregion

        internal Microsoft.Office.Tools.Ribbon.RibbonTab tab1;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup group1;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnSettings;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnSaveEmail;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnAttachDocument;
    }
}
