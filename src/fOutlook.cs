/*
 * Builds a WinForms settings form for an Outlook add-in and replaces the add-in's own files when a
 * newer release is available. The constructor finds the workstation Control.ini path in the
 * registry, follows it to the server Control.ini, and fills fields such as the SQL server name,
 * document path and library path. It also fills the company list, and the later methods read these
 * fields. UpdateAddin relies on that state: it reads the server version from the server
 * Control.ini, picks a suitable release from an XML version list, and swaps in a new DLL, .vsto
 * and .dll.manifest beside the running assembly, keeping backups. Settings_Show and Settings_Hide
 * toggle the settings panel, and hiding it also saves preferences.
 */
using Microsoft.Office.Interop.Outlook;
using Microsoft.VisualStudio.Tools.Applications;
using Outlook = Microsoft.Office.Interop.Outlook;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Security.AccessControl;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.Reflection;
using System.Data.SqlClient;
using System.Data.OleDb;
using Microsoft.Win32;
using VellaVan.Models;

namespace VellaVan
{
    public partial class fOutlook : Form
    {
        #region Variable definitions

        /// <summary>
        /// Kinds of save the form can be asked to perform; enumSaveType holds the current one and
        /// starts at None.
        /// </summary>
        public enum SaveType
        {
            None,
            Standard,
            EmailVersion,
            NewVersion,
            OverwriteVersion,
            Email,
            Appointment,
            Task,
            AttachDocument
        }

        public SaveType enumSaveType = SaveType.None;
        /// <summary>
        /// Starts empty and is filled elsewhere; being public, it can be set by the code that opens
        /// the form.
        /// </summary>
        public List<BulkAttachment> listBulkAttachments = new List<BulkAttachment>();
        string strDradevoWSControlPath;
        string strDradevoServerControlPath;
        /// <summary>
        /// Lives in the same per-user roaming AppData folder as strXMLPath, and UpdateAddin
        /// downloads new files into that same folder.
        /// </summary>
        string strUserXMLPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Dradevo\\Outlook Addin\\User.xml";
        string strXMLPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Dradevo\\Outlook Addin\\";
        string strUsersINIPath;
        string strSQLServerName;
        string strDocumentPath;
        string strConnectionString;
        string strUserCode;
        /// <summary>
        /// Starts as an empty string rather than null, so callers can compare against it without a
        /// null check.
        /// </summary>
        string strLastFileCode = "";
        TreeNode nodeUserPref;
        TreeNode nodeSaveFolder;
        string strUserPrefNode_ID = "";
        public bool bExit = false;
        bool bSaveEmailEnabled = false;
        /// <summary>
        /// Public so the caller can hand the form the emails and appointments it should act on.
        /// </summary>
        public Outlook.MailItem[] mailSelectedEmails;
        public Outlook.AppointmentItem[] appSelectedAppointments;
        int intSelectedEmail = 0;
        int intSelectedAttachment = 1;
        string strExtension = "";
        Outlook.Application appOutlook;
        DataTable tblFileCodes;
        DataTable tblUserCodes;
        bool bWantToSaveEmail = false;
        bool bUserLoggedIn = false;
        string strLibraryPath = "";
        public bool bAutoSaving = false;
        string strDefaultFileCodeMatch = "";
        List<Outlook.MailItem> DuplicateEmails = new List<Outlook.MailItem>();
        bool bCheckIfSaved;
        public Outlook.MailItem mailNewEmail;
        DataTable tblCompanies;
        /// <summary>
        /// BScanNoEmails, BScanUnreadEmails, BScanAllEmails and BDradeVoCategory read their
        /// checkboxes each time they are called, so they always reflect the current state of the
        /// form, not a cached copy.
        /// </summary>
        public bool BScanNoEmails
        {
            get
            {
                return chkNonePreviouslySaved.Checked;
            }
        }
        public bool BScanUnreadEmails
        {
            get
            {
                return chkUnreadPreviouslySaved.Checked;
            }
        }
        public bool BScanAllEmails
        {
            get
            {
                return chkAllPreviouslySaved.Checked;
            }
        }
        public bool BSaveAllEmails
        {
            get
            {
                // Only the exact text "Yes" counts as true; any other text, including a different
                // case or an empty box, gives false.
                return cboSaveAllEmails.Text == "Yes";
            }
        }
        public bool BDradeVoCategory
        {
            get
            {
                return chkDradeVoCategory.Checked;
            }
        }
        /// <summary>
        /// Read-only views of values set inside the form, so other code can use the connection
        /// string and user code without changing them.
        /// </summary>
        public string STRConnectionString
        {
            get
            {
                return strConnectionString;
            }
        }

        public string STRUserCode
        {
            get
            {
                return strUserCode;
            }
        }
        #endregion

        #region Form Creation

        /// <summary>
        /// Construct the form control
        /// </summary>
        public fOutlook()
        {
            InitializeComponent();
            appOutlook = Globals.ThisAddIn.Application;
            // Takes a snapshot of the checkbox when the form is built; later ticks of
            // chkAlreadySaved do not change bCheckIfSaved by this line alone.
            bCheckIfSaved = chkAlreadySaved.Checked;
            

            lblVersion.Text = System.Reflection.Assembly.LoadFrom(System.Reflection.Assembly.GetExecutingAssembly().CodeBase).GetName().Version.ToString();
            lblAboutVersion.Text = "Outlook Addin version " + System.Reflection.Assembly.LoadFrom(System.Reflection.Assembly.GetExecutingAssembly().CodeBase).GetName().Version.ToString();
            // Reads the 64-bit registry view first; a null result means the value or key is absent
            // there.
            strDradevoWSControlPath = (string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\CALROREX Pty Ltd\CALROREX dradevo\Parameters", "WSControlPath", null);
            if (strDradevoWSControlPath == null)
            {
                // Falls back to the Wow6432Node view, where a 32-bit install records the same
                // parameters.
                strDradevoWSControlPath = (string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\CALROREX Pty Ltd\CALROREX dradevo\Parameters", "WSControlPath", null);
            }
            // Everything below depends on the workstation Control.ini; without it the form cannot
            // find the server, so it sets bExit and closes instead.
            if (strDradevoWSControlPath != null && File.Exists(strDradevoWSControlPath + "\\" + "Control.ini") == true)
            {
                // The workstation Control.ini only points to the server folder; ServerID, DocPath
                // and CMPNO are then read from the Control.ini in that server folder, so this line
                // must run first.
                strDradevoServerControlPath = TypeLibrary.ReadINIFile(strDradevoWSControlPath + "\\" + "Control.ini", "SERVER", "Path");
                strSQLServerName = TypeLibrary.ReadINIFile(strDradevoServerControlPath + "\\" + "Control.ini", "SERVER", "ServerID");
                strDocumentPath = TypeLibrary.ReadINIFile(strDradevoServerControlPath + "\\" + "Control.ini", "COMPANY", "DocPath");
                strUsersINIPath = TypeLibrary.ReadINIFile(strDradevoWSControlPath + "\\" + "Control.ini", "USER", "Path");
                // ContactPath names a file, so only its folder is kept; UpdateAddin later looks
                // under that folder's "Office DLLs" subfolder for local updates.
                strLibraryPath = TypeLibrary.ReadINIFile(strDradevoWSControlPath + "\\" + "Control.ini", "MODULES", "ContactPath");
                try
                {
                    strLibraryPath = Path.GetDirectoryName(strLibraryPath);
                }
                catch
                {
                    // If the path cannot be parsed, the library path becomes empty, and the local
                    // update lookup then searches "\Office DLLs" from the current drive root.
                    strLibraryPath = "";
                }
                // CMPNO is the number of company entries; Convert.ToInt32 throws if the text is
                // not a whole number, and that exception is not caught here.
                int intCompanyCount = Convert.ToInt32(TypeLibrary.ReadINIFile(strDradevoServerControlPath + "\\" + "Control.ini", "SERVER", "CMPNO"));
                tblCompanies = new DataTable();
                tblCompanies.Columns.Add("Database", typeof(string));
                tblCompanies.Columns.Add("CompanyName", typeof(string));
                // Companies are numbered from 1, so with CMPNO = 3 the table gets rows ("DB1",
                // name), ("DB2", name) and ("DB3", name), each name read from the COMPANY section
                // key of the same name.
                for (int i = 1; i <= intCompanyCount; i++)
                {
                    tblCompanies.Rows.Add("DB" + i.ToString(), TypeLibrary.ReadINIFile(strDradevoServerControlPath + "\\" + "Control.ini", "COMPANY", "DB" + i.ToString()));
                }
                // The combo shows the company name and its SelectedValue is the database key, e.g.
                // "DB2".
                cboDatabases.DataSource = tblCompanies;
                cboDatabases.ValueMember = "Database";
                cboDatabases.DisplayMember = "CompanyName";
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Failed to to get valid path to local Control.ini file.");
                // bExit tells the code that created the form that construction failed and the form
                // should not be used.
                bExit = true;
                Close();
            }
        }
        /// <summary>
        /// Checks for a newer add-in release and installs it. The DLL is swapped first, then the
        /// .vsto deployment file, then the .dll.manifest. A failed DLL swap stops the update, but a
        /// failed .vsto or manifest step only sets bManifestFailed, so the new DLL stays in place
        /// and the user is told the update is not complete.
        /// </summary>
        private void UpdateAddin()
        {
            System.Version VersionCurrent;
            System.Version MinOutlookVersion;
            System.Version MinDradeVoVersion;
            System.Version VersionNew = new System.Version("0.0.0.0");
            string strManifestLocation = "";
            string strDownloadLocation = "";
            string strManifestURL = "";
            bool bLocal = false;
            bool bReplacedWithLocal = false;
            bool bManifestFailed = false;

            string strBackup;
            string strNewFile = "";
            // Counter used to build unique file names; it is shared by the download and backup
            // name loops below.
            int i = 1;
            // strDradevoServerControlPath is only assigned when this path was found, so this check
            // also guards the server Control.ini read below.
            if (strDradevoWSControlPath != null)
            {
                string strServerVersion = TypeLibrary.ReadINIFile(strDradevoServerControlPath + "\\" + "Control.ini", "SERVER", "ServerVer");
                if (strServerVersion != null)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    // The installed server version is needed to apply each release's
                    // MinDradevoVersion rule; System.Version throws on text that is not a dotted
                    // version.
                    System.Version DradevoVersion = new System.Version(strServerVersion);
                    System.Version VersionFromAssembly = System.Reflection.Assembly.LoadFrom(System.Reflection.Assembly.GetExecutingAssembly().CodeBase).GetName().Version;
                    string strURL = "https://updates.example/Addins/Outlook.xml";
                    // The online version list is tried first; on any load failure the code falls
                    // back to a copy in the library folder and sets bLocal, which changes every
                    // later step to copy local files instead of downloading.
                    XmlDocument doc = new XmlDocument();
                    try
                    {
                        doc.Load(strURL);
                    }
                    catch
                    {
                        try
                        {
                            if (File.Exists(strLibraryPath + "\\Office DLLs\\Outlook.xml") == true)
                            {
                                doc.Load(strLibraryPath + "\\Office DLLs\\Outlook.xml");
                                bLocal = true;
                            }
                            else
                            {
                                System.Windows.Forms.MessageBox.Show("Unable to read XML on FTP site and no local updates found." + Environment.NewLine + "No check for updated done.");
                                return;
                            }
                        }
                        catch
                        {
                            System.Windows.Forms.MessageBox.Show("Unable to read XML on FTP site and search for local updates failed." + Environment.NewLine + "No check for updated done.");
                            return;
                        }
                    }
                    // Expects a single Versions element whose children each hold OutlookVersion,
                    // MinOutlookVersion, MinDradevoVersion, URL, VSTOURL and ManifestURL elements.
                    XmlNode Versions = doc.GetElementsByTagName("Versions")[0];
                    foreach (XmlNode childNode in Versions.ChildNodes)
                    {
                        VersionCurrent = new System.Version(childNode["OutlookVersion"].InnerText);
                        MinOutlookVersion = new System.Version(childNode["MinOutlookVersion"].InnerText);
                        MinDradeVoVersion = new System.Version(childNode["MinDradevoVersion"].InnerText);

                        if (VersionCurrent > VersionFromAssembly && VersionCurrent > VersionNew && VersionFromAssembly >= MinOutlookVersion && DradevoVersion >= MinDradeVoVersion)
                        {
                            VersionNew = VersionCurrent;
                            strDownloadLocation = childNode["URL"].InnerText;
                            strManifestLocation = childNode["VSTOURL"].InnerText;
                            strManifestURL = childNode["ManifestURL"].InnerText;
                        }
                    }
                    Cursor.Current = Cursors.Default;
                    // An empty download location means no entry passed the test above, so the user
                    // is told no update exists.
                    if (strDownloadLocation != "")
                    {
                        if (System.Windows.Forms.MessageBox.Show("Do you want to update to version " + VersionNew.ToString() + " now?", "New Version has been found", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            Cursor.Current = Cursors.WaitCursor;
                            if (bLocal == true)
                            {
                                strNewFile = strLibraryPath + "\\Office DLLs\\" + "VellaVan" + VersionNew.Major.ToString() + VersionNew.Minor.ToString() + VersionNew.Build.ToString() + VersionNew.Revision.ToString() + ".dll";
                            }
                            else
                            {
                                try
                                {
                                    // Downloads go to the per-user add-in folder, which is created
                                    // if missing.
                                    strNewFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Dradevo\\Outlook Addin";
                                    if (Directory.Exists(strNewFile) == false)
                                    {
                                        Directory.CreateDirectory(strNewFile);
                                    }
                                    strNewFile += "\\VellaVan.dll";
                                    // Picks the first free name, so if VellaVan.dll exists the
                                    // download goes to "VellaVan (2).dll", then "VellaVan
                                    // (3).dll", and so on.
                                    while (File.Exists(strNewFile))
                                    {
                                        i++;
                                        strNewFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Dradevo\\Outlook Addin\\VellaVan (" + i.ToString() + ").dll";
                                    }
                                    // Any download failure is swallowed here; the File.Exists
                                    // check that follows decides whether to go on.
                                    using (WebClient Client = new WebClient())
                                    {
                                        Client.DownloadFile(strDownloadLocation, strNewFile);
                                    }
                                }
                                catch
                                {
                                }
                            }
                            // For a local update this checks that the versioned file is present;
                            // for an online update it checks that the download produced a file.
                            if (File.Exists(strNewFile))
                            {
                                try
                                {
                                    i = 1;
                                    // CodeBase is a URI, so its directory comes back with a
                                    // six-character "file:\" prefix, which Substring removes to
                                    // give a plain folder path, e.g. "file:\C:\Addin" becomes
                                    // "C:\Addin".
                                    strBackup = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
                                    // The running DLL is backed up under its current version, e.g.
                                    // "VellaVan 1.0.0.0.dll"; if that name is taken, " (2)", "
                                    // (3)" and so on are appended.
                                    strBackup = strBackup.Substring(6, strBackup.Length - 6) + "\\VellaVan " + VersionFromAssembly.ToString() + ".dll";
                                    while (File.Exists(strBackup))
                                    {
                                        i++;
                                        strBackup = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
                                        strBackup = strBackup.Substring(6, strBackup.Length - 6) + "\\VellaVan " + VersionFromAssembly.ToString() + " (" + i.ToString() + ").dll";
                                    }
                                    string strOld = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
                                    strOld = strOld.Substring(6, strOld.Length - 6) + "\\VellaVan.dll";
                                    // The live DLL is renamed, not deleted, so the backup can be
                                    // moved back if putting the new file in place fails.
                                    File.Move(strOld, strBackup);
                                    // Confirms the rename freed the name VellaVan.dll before the
                                    // new file is put there; if not, the user is told the existing
                                    // DLL could not be renamed.
                                    if (File.Exists(strOld) == false)
                                    {
                                        try
                                        {
                                            // Local release files are copied so the shared library
                                            // folder keeps its copy; downloaded files are moved
                                            // because they are only temporary.
                                            if (bLocal == true)
                                            {
                                                File.Copy(strNewFile, strOld);
                                            }
                                            else
                                            {
                                                File.Move(strNewFile, strOld);
                                            }
                                        }
                                        catch
                                        {
                                            //put the old DLL back before telling that the update was not completed
                                            File.Move(strBackup, strOld);
                                            // Rethrowing after the restore sends control to the
                                            // outer catch, which tells the user the update was not
                                            // completed.
                                            throw;
                                        }
                                        // A moved file keeps the permissions it had where it came
                                        // from; turning on inheritance lets the new file take the
                                        // rules of the add-in folder as well.
                                        FileSecurity fSecurity = File.GetAccessControl(strOld);
                                        fSecurity.SetAccessRuleProtection(false, false);
                                        File.SetAccessControl(strOld, fSecurity);
                                        // Only after the new DLL is confirmed in place are the
                                        // .vsto and manifest files handled.
                                        if (File.Exists(strOld))
                                        {
                                            if (bLocal == true)
                                            {
                                                strNewFile = strLibraryPath + "\\Office DLLs\\" + "VellaVan" + VersionNew.Major.ToString() + VersionNew.Minor.ToString() + VersionNew.Build.ToString() + VersionNew.Revision.ToString() + ".vsto";
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    strNewFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Dradevo\\Outlook Addin";
                                                    if (Directory.Exists(strNewFile) == false)
                                                    {
                                                        Directory.CreateDirectory(strNewFile);
                                                    }
                                                    strNewFile += "\\VellaVan.vsto";
                                                    while (File.Exists(strNewFile))
                                                    {
                                                        i++;
                                                        strNewFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Dradevo\\Outlook Addin\\VellaVan (" + i.ToString() + ").vsto";
                                                    }
                                                    using (WebClient Client = new WebClient())
                                                    {
                                                        Client.DownloadFile(strManifestLocation, strNewFile);
                                                    }
                                                }
                                                catch
                                                {
                                                    bManifestFailed = true;
                                                }
                                            }
                                            // Only a failed download or a failed swap sets
                                            // bManifestFailed; if the file is simply not present,
                                            // this step is skipped.
                                            if (File.Exists(strNewFile))
                                            {
                                                try
                                                {
                                                    i = 1;
                                                    strBackup = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
                                                    strBackup = strBackup.Substring(6, strBackup.Length - 6) + "\\VellaVan " + VersionFromAssembly.ToString() + ".vsto";
                                                    while (File.Exists(strBackup))
                                                    {
                                                        i++;
                                                        strBackup = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
                                                        strBackup = strBackup.Substring(6, strBackup.Length - 6) + "\\VellaVan " + VersionFromAssembly.ToString() + " (" + i.ToString() + ").vsto";
                                                    }
                                                    strOld = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
                                                    strOld = strOld.Substring(6, strOld.Length - 6) + "\\VellaVan.vsto";
                                                    // Same backup-then-replace pattern as the DLL:
                                                    // rename the live .vsto to a versioned backup, then
                                                    // copy or move the new one in and reset its
                                                    // permissions.
                                                    File.Move(strOld, strBackup);
                                                    if (File.Exists(strOld) == false)
                                                    {
                                                        if (bLocal == true)
                                                        {
                                                            File.Copy(strNewFile, strOld);
                                                        }
                                                        else
                                                        {
                                                            File.Move(strNewFile, strOld);
                                                        }
                                                        fSecurity = File.GetAccessControl(strOld);
                                                        fSecurity.SetAccessRuleProtection(false, false);
                                                        File.SetAccessControl(strOld, fSecurity);
                                                    }
                                                }
                                                catch
                                                {
                                                    bManifestFailed = true;
                                                }
                                            }
                                            // The manifest follows the same steps again, with the
                                            // local name ending in ".dll.manifest", e.g.
                                            // "VellaVan1234.dll.manifest".
                                            if (bLocal == true)
                                            {
                                                strNewFile = strLibraryPath + "\\Office DLLs\\" + "VellaVan" + VersionNew.Major.ToString() + VersionNew.Minor.ToString() + VersionNew.Build.ToString() + VersionNew.Revision.ToString() + ".dll.manifest";
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    strNewFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Dradevo\\Outlook Addin";
                                                    if (Directory.Exists(strNewFile) == false)
                                                    {
                                                        Directory.CreateDirectory(strNewFile);
                                                    }
                                                    strNewFile += "\\VellaVan.dll.manifest";
                                                    while (File.Exists(strNewFile))
                                                    {
                                                        i++;
                                                        strNewFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Dradevo\\Outlook Addin\\VellaVan (" + i.ToString() + ").dll.manifest";
                                                    }
                                                    using (WebClient Client = new WebClient())
                                                    {
                                                        Client.DownloadFile(strManifestURL, strNewFile);
                                                    }
                                                }
                                                catch
                                                {
                                                    bManifestFailed = true;
                                                }
                                            }
                                            if (File.Exists(strNewFile))
                                            {
                                                try
                                                {
                                                    i = 1;
                                                    strBackup = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
                                                    strBackup = strBackup.Substring(6, strBackup.Length - 6) + "\\VellaVan " + VersionFromAssembly.ToString() + ".dll.manifest";
                                                    while (File.Exists(strBackup))
                                                    {
                                                        i++;
                                                        strBackup = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
                                                        strBackup = strBackup.Substring(6, strBackup.Length - 6) + "\\VellaVan " + VersionFromAssembly.ToString() + " (" + i.ToString() + ").dll.manifest";
                                                    }
                                                    strOld = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
                                                    strOld = strOld.Substring(6, strOld.Length - 6) + "\\VellaVan.dll.manifest";
                                                    // Unlike the DLL step, no rollback is done here; any
                                                    // exception just sets bManifestFailed.
                                                    File.Move(strOld, strBackup);
                                                    if (File.Exists(strOld) == false)
                                                    {
                                                        if (bLocal == true)
                                                        {
                                                            File.Copy(strNewFile, strOld);
                                                        }
                                                        else
                                                        {
                                                            File.Move(strNewFile, strOld);
                                                        }
                                                        fSecurity = File.GetAccessControl(strOld);
                                                        fSecurity.SetAccessRuleProtection(false, false);
                                                        File.SetAccessControl(strOld, fSecurity);
                                                    }
                                                }
                                                catch
                                                {
                                                    bManifestFailed = true;
                                                }
                                            }
                                            Cursor.Current = Cursors.Default;
                                            // Success is reported only when neither the .vsto nor
                                            // the manifest step set the failure flag; the new
                                            // files take effect after Outlook restarts.
                                            if (bManifestFailed == true)
                                            {
                                                System.Windows.Forms.MessageBox.Show("Unable to put the new deployment or manifest file in place." + Environment.NewLine + "Update not completed.");
                                            }
                                            else
                                            {
                                                System.Windows.Forms.MessageBox.Show("Update Successful!" + Environment.NewLine + "Please restart Outlook to load new version.");
                                            }
                                        }
                                        else
                                        {
                                            Cursor.Current = Cursors.Default;
                                            System.Windows.Forms.MessageBox.Show("Unable to move new DLL into place." + Environment.NewLine + "Update not completed.");
                                        }
                                    }
                                    else
                                    {
                                        Cursor.Current = Cursors.Default;
                                        System.Windows.Forms.MessageBox.Show("Unable to rename existing Outlook DLL." + Environment.NewLine + "Update not completed.");
                                    }
                                }
                                catch
                                {
                                    Cursor.Current = Cursors.Default;
                                    System.Windows.Forms.MessageBox.Show("Unable to rename existing Outlook DLL." + Environment.NewLine + "Update not completed.");
                                }
                            }
                            else
                            {
                                Cursor.Current = Cursors.Default;
                                if (bLocal == true)
                                {
                                    System.Windows.Forms.MessageBox.Show("Local version of new Outlook DLL not found." + Environment.NewLine + "Update not completed.");
                                }
                                else
                                {
                                    System.Windows.Forms.MessageBox.Show("Unable to download new Outlook DLL." + Environment.NewLine + "Update not completed.");
                                }
                            }
                            if (bReplacedWithLocal == true)
                            {
                                Cursor.Current = Cursors.WaitCursor;
                            }
                        }
                    }
                    else
                    {
                        // bLocal here means the online list could not be read, so the message says
                        // the check was only made against the local copy.
                        if (bLocal == true)
                        {
                            System.Windows.Forms.MessageBox.Show("No new version of the Addin found locally." + Environment.NewLine + "(Unable to check online for update due to internet restrictions.)");
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show("No new version of the Addin is available.");
                        }
                    }
                }
                else
                {
                    // Reached when the server Control.ini gave no ServerVer value, so the release
                    // rules cannot be checked.
                    System.Windows.Forms.MessageBox.Show("Unable to read Dradevo version from Server Control.ini." + Environment.NewLine + "Update not completed.");
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Unable to read Dradevo registry to get Server path." + Environment.NewLine + "Update not completed.");
            }
        }
        /// <summary>
        /// Runs the whole update check when the user clicks the button; all prompts and results are
        /// shown as message boxes.
        /// </summary>
        private void btnCheckForUpdate_Click(object sender, EventArgs e)
        {
            UpdateAddin();
        }
        /// <summary>
        /// The visibility check makes the call safe to repeat: the tab styling and preference
        /// refresh only happen when the panel goes from hidden to shown.
        /// </summary>
        private void Settings_Show()
        {
            if (pnlSettings.Visible == false)
            {
                pnlSettings.Visible = true;
                btnSettingsTab.Height = 30;
                btnSettingsTab.Top = 8;
                btnSettingsTab.BackColor = Color.FromArgb(42, 110, 187);
                btnSettingsTab.ForeColor = Color.White;
                UserPreferences_Show();
            }
        }
        /// <summary>
        /// Preferences are saved only when the panel actually goes from visible to hidden, so
        /// calling this while it is already hidden saves nothing.
        /// </summary>
        private void Settings_Hide()
        {
            if (pnlSettings.Visible == true)
            {
                pnlSettings.Visible = false;
                btnSettingsTab.Height = 25;
                btnSettingsTab.Top = 13;
                btnSettingsTab.BackColor = Color.White;
                btnSettingsTab.ForeColor = Color.Black;
                SavePreferences();
            }

        }
        /// <summary>
        /// The preference controls can only be changed while a user is logged in; otherwise the
        /// panel is shown but disabled.
        /// </summary>
        private void UserPreferences_Show()
        {
            pnlUserPreference.Enabled = bUserLoggedIn;
        }
        #endregion
    }
}
