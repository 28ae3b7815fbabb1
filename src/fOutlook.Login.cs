/*
 * Handles the login side of the add-in form: switching among the Settings, Save and About tabs,
 * signing in and out against a SQL Server database, and reading and writing the signed-in user's
 * preferences. LoginUser builds the connection string from the credential fields and reads the
 * user code from a per-user INI file. It then resets every preference control to a default,
 * overlays rows from AddinPreferences, and fills the document type list, folder tree, file code
 * and user code pickers. SavePreferences writes those controls back under the same preference
 * names, and the login button's caption doubles as the signed-in marker that it checks.
 * GetStoredUserLogin restores the last credentials from the user XML file and signs in silently
 * when that file records a signed-in state.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;

namespace VellaVan
{
    public partial class fOutlook : Form
    {
        /// <summary>
        /// Shows the one panel matching enumSaveType, hides the other two, and styles the save tab
        /// as active; an enumSaveType outside the three handled values leaves everything unchanged.
        /// </summary>
        private void SaveEmail_Show()
        {
            if (enumSaveType == SaveType.Email)
            {
                // The restyle runs only when the target panel is not already showing, so repeated
                // calls are harmless.
                if (!pnlSaveEmail.Visible)
                {
                    pnlSaveEmail.Visible = true;
                    pnlSaveAppointment.Visible = false;
                    pnlAttachDocument.Visible = false;
                    
                    // Active tab geometry: height 30 at top 8 puts the bottom edge at 38, the same
                    // as the inactive 25 at top 13, so the tab grows upward only.
                    btnSaveTab.Height = 30;
                    btnSaveTab.Top = 8;
                    btnSaveTab.BackColor = Color.FromArgb(42, 110, 187);
                    btnSaveTab.ForeColor = Color.White;
                    btnSaveTab.Text = "Save to DradeVo";
                }
            }
            else if (enumSaveType == SaveType.Appointment)
            {
                if (!pnlSaveAppointment.Visible)
                {
                    pnlSaveAppointment.Visible = true;
                    pnlSaveEmail.Visible = false;
                    pnlAttachDocument.Visible = false;
                    
                    btnSaveTab.Height = 30;
                    btnSaveTab.Top = 8;
                    btnSaveTab.BackColor = Color.FromArgb(42, 110, 187);
                    btnSaveTab.ForeColor = Color.White;
                    btnSaveTab.Text = "Save to DradeVo";
                }
            }
            else if (enumSaveType == SaveType.AttachDocument)
            {
                if (!pnlAttachDocument.Visible)
                {
                    pnlAttachDocument.Visible = true;
                    pnlSaveEmail.Visible = false;
                    pnlSaveAppointment.Visible = false;

                    btnSaveTab.Height = 30;
                    btnSaveTab.Top = 8;
                    btnSaveTab.BackColor = Color.FromArgb(42, 110, 187);
                    btnSaveTab.ForeColor = Color.White;
                    btnSaveTab.Text = "Attach Document";
                }
            }
        }
        /// <summary>
        /// Hides all three save panels and returns the save tab to its inactive look; the tab is
        /// restyled only if one of the panels was actually showing.
        /// </summary>
        private void SaveEmail_Hide()
        {
            if (pnlSaveEmail.Visible || pnlSaveAppointment.Visible || pnlAttachDocument.Visible)
            {
                btnSaveTab.Height = 25;
                btnSaveTab.Top = 13;
                btnSaveTab.BackColor = Color.White;

                // A gray caption on the inactive tab marks saving as unavailable, matching
                // btnSaveTab_Click, which ignores clicks while bSaveEmailEnabled is false.
                if (this.bSaveEmailEnabled)
                    btnSaveTab.ForeColor = Color.Black;
                else
                    btnSaveTab.ForeColor = Color.DarkGray;
            }
            // The panels are hidden unconditionally, even when the style block above was skipped.
            pnlSaveEmail.Visible = false;
            pnlSaveAppointment.Visible = false;
            pnlAttachDocument.Visible = false;
        }
        /// <summary>
        /// Shows the About panel with the same active tab styling as the save tab, again only when
        /// it is not already visible.
        /// </summary>
        private void About_Show()
        {
            if (!pnlAbout.Visible)
            {
                pnlAbout.Visible = true;

                btnAboutTab.Height = 30;
                btnAboutTab.Top = 8;
                btnAboutTab.BackColor = Color.FromArgb(42, 110, 187);
                btnAboutTab.ForeColor = Color.White;                
            }
        }
        /// <summary>
        /// Reverses About_Show; the caption always goes back to black because the About tab is
        /// never shown as disabled.
        /// </summary>
        private void About_Hide()
        {
            if (pnlAbout.Visible)
            {
                pnlAbout.Visible = false;

                btnAboutTab.Height = 25;
                btnAboutTab.Top = 13;
                btnAboutTab.BackColor = Color.White;
                btnAboutTab.ForeColor = Color.Black;
            }
        }
        /// <summary>
        /// Opens the Settings tab and closes the other two, then moves focus to the first field the
        /// user is likely to need.
        /// </summary>
        private void btnSettingsTab_Click(object sender, EventArgs e)
        {
            Settings_Show();
            SaveEmail_Hide();
            About_Hide();

            // While signed out, an empty user name takes focus, otherwise the password. Once
            // signed in both fields are disabled, so focus falls to the document type list.
            if (edtUserName.Enabled && edtUserName.Text == "")
                edtUserName.Focus();
            else if (edtPassword.Enabled)
                edtPassword.Focus();
            else
                cboSettingsDocumentType.Focus();
        }
        /// <summary>
        /// Clicks are ignored while saving is disabled; otherwise settings close and SetActiveTab
        /// is asked to open the save tab.
        /// </summary>
        private void btnSaveTab_Click(object sender, EventArgs e)
        {
            if (bSaveEmailEnabled)
            {
                Settings_Hide();
                SetActiveTab(TAB_NAMES.SAVE_TAB, false, "");
            }
        }
        /// <summary>
        /// Focus goes to the update button because the About panel is now the one showing.
        /// </summary>
        private void btnAboutTab_Click(object sender, EventArgs e)
        {
            About_Show();
            Settings_Hide();
            SaveEmail_Hide();
            btnCheckForUpdate.Focus();
        }
        private void btnLogin_Click(object sender, EventArgs e)
        {
            // The caption is the state flag: "&Login" means signed out, and any other text means
            // signed in and this click signs out.
            if (btnLogin.Text == "&Login")
            {
                if (LoginUser(true))
                {
                    // Save to User.xml
                    TypeLibrary.SaveUserXML(this.strXMLPath, this.strUserXMLPath, edtUserName.Text, edtPassword.Text, cboDatabases.SelectedValue.ToString(), "true");

                    // When a save was requested before signing in, the flag is cleared first so
                    // the switch to the save tab happens only once.
                    if (this.bWantToSaveEmail == true)
                    {
                        this.bWantToSaveEmail = false;
                        SetActiveTab(TAB_NAMES.SAVE_TAB, true, "");
                    }
                }
            }
            else
            {
                // Preferences are saved before the caption changes, because SavePreferences writes
                // only while the caption reads "&Log Out".
                SavePreferences();
                bUserLoggedIn = false;
                btnLogin.Text = "&Login";
                pnlUserPreference.Enabled = false;
                edtUserName.Enabled = true;
                edtPassword.Enabled = true;
                cboDatabases.Enabled = true;

                // Save to User.xml
                TypeLibrary.SaveUserXML(this.strXMLPath, this.strUserXMLPath, edtUserName.Text, edtPassword.Text, cboDatabases.SelectedValue.ToString(), "false");
            }
        }

        /// <summary>
        /// Signs in with the entered credentials and loads everything the panels need, returning
        /// true on success; bWarnUser decides whether failures are reported in a message box. A
        /// user already signed in gets true at once with nothing reloaded.
        /// </summary>
        private bool LoginUser(bool bWarnUser)
        {
            TreeNode nodeData = null;

            if (bUserLoggedIn == false)
            {
                if (edtUserName.Text != "")
                {
                    // Build connection string
                    SqlConnectionStringBuilder connectionBuilder = new SqlConnectionStringBuilder();
                    connectionBuilder.DataSource = this.strSQLServerName ?? "";
                    connectionBuilder.InitialCatalog = Convert.ToString(cboDatabases.SelectedValue);
                    connectionBuilder.UserID = edtUserName.Text;
                    // An empty password box leaves Password unset in the builder instead of
                    // setting an empty one.
                    if (edtPassword.Text != "")
                        connectionBuilder.Password = edtPassword.Text;
                    // The connection string is kept even before it has been proven to work; the
                    // catch below clears it if any step fails.
                    this.strConnectionString = connectionBuilder.ConnectionString;

                    try
                    {
                        // Get userCode
                        strUserCode = TypeLibrary.ReadINIFile(this.strUsersINIPath + "\\" + edtUserName.Text + "\\" + edtUserName.Text + ".ini", cboDatabases.SelectedValue + " SETTINGS", "UserCode", true);

                        // Set initial values
                        cboSaveAllEmails.Text = "No";
                        // Every preference control is reset before the stored rows are read, so a
                        // preference with no row keeps its default and no value from an earlier
                        // user remains.
                        cboLeaveFileCode.Text = "No";
                        cboAutoAddReviewer.Text = "None";
                        cboDefaultOverwriteNewVersion.Text = "No";
                        cboDefaultFileCode.Text = "Last File Code Used";
                        chkDradeVoCategory.Checked = true;
                        chkHideProperties.Checked = true;
                        chkAlreadySaved.Checked = true;
                        chkAllPreviouslySaved.Checked = false;
                        chkUnreadPreviouslySaved.Checked = false;
                        chkNonePreviouslySaved.Checked = true;
                        // All four default file code options start unchecked; only rows whose
                        // INT_VALUE is 1 check them again below.
                        for (int i = 0; i < 4; i++)
                            this.chkListDefaultFileCode.SetItemCheckState(i, CheckState.Unchecked);

                        // Get Preferences
                        DataTable tblResults = TypeLibrary.SQLSelect(this.strConnectionString, "SELECT * FROM AddinPreferences WHERE USER_CODE = '" + TypeLibrary.ProcessString(strUserCode) + "'", "TYPE", null);

                        // Each AddinPreferences row is matched on PREFERENCE_NAME. Text
                        // preferences go into combo and edit text, flags are 1 for checked, and
                        // unknown names are skipped.
                        for (int r = 0; r < tblResults.Rows.Count; r++)
                        {
                            if (tblResults.Rows[r].Field<string>("PREFERENCE_NAME") == "Outlook_DocumentType")
                                this.cboSettingsDocumentType.Text = tblResults.Rows[r].Field<string>("TEXT_VALUE");
                            else if (tblResults.Rows[r].Field<string>("PREFERENCE_NAME") == "Outlook_DocFolder")
                                this.strUserPrefNode_ID = tblResults.Rows[r].Field<int>("INT_VALUE").ToString();
                            else if (tblResults.Rows[r].Field<string>("PREFERENCE_NAME") == "Outlook_SaveAllEmails")
                                cboSaveAllEmails.Text = tblResults.Rows[r].Field<string>("TEXT_VALUE");
                            else if (tblResults.Rows[r].Field<string>("PREFERENCE_NAME") == "Outlook_LeaveFileCode")
                                this.cboLeaveFileCode.Text = tblResults.Rows[r].Field<string>("TEXT_VALUE");
                            else if (tblResults.Rows[r].Field<string>("PREFERENCE_NAME") == "Outlook_AutoAddReviewer")
                                this.cboAutoAddReviewer.Text = tblResults.Rows[r].Field<string>("TEXT_VALUE");
                            else if (tblResults.Rows[r].Field<string>("PREFERENCE_NAME") == "Outlook_OverwriteAsNewVersion")
                                this.cboDefaultOverwriteNewVersion.Text = tblResults.Rows[r].Field<string>("TEXT_VALUE");
                            else if (tblResults.Rows[r].Field<string>("PREFERENCE_NAME") == "Outlook_CustomSaveNamePrefix")
                                this.cboCustomSaveNamePrefix.Text = tblResults.Rows[r].Field<string>("TEXT_VALUE");
                            else if (tblResults.Rows[r].Field<string>("PREFERENCE_NAME") == "Outlook_CustomSaveName")
                                this.edtCustomSaveName.Text = tblResults.Rows[r].Field<string>("TEXT_VALUE");
                            else if (tblResults.Rows[r].Field<string>("PREFERENCE_NAME") == "Outlook_LastFileCode")
                                strLastFileCode = tblResults.Rows[r].Field<string>("TEXT_VALUE");
                            else if (tblResults.Rows[r].Field<string>("PREFERENCE_NAME") == "Outlook_DefaultFileCodeOption")
                                this.cboDefaultFileCode.Text = tblResults.Rows[r].Field<string>("TEXT_VALUE");
                            else if (tblResults.Rows[r].Field<string>("PREFERENCE_NAME") == "Outlook_DefaultFileCode_FileCode")
                            {
                                // The checklist positions are fixed: FileCode 0, FileEmail 1,
                                // AttachContactEmail 2, AttachContactRepEmail 3. SavePreferences
                                // reads the same positions, so both places must change together.
                                if (tblResults.Rows[r].Field<int>("INT_VALUE") == 1)
                                {
                                    this.chkListDefaultFileCode.SetItemCheckState(0, CheckState.Checked);
                                }
                            }
                            else if (tblResults.Rows[r].Field<string>("PREFERENCE_NAME") == "Outlook_DefaultFileCode_FileEmail")
                            {
                                if (tblResults.Rows[r].Field<int>("INT_VALUE") == 1)
                                {
                                    this.chkListDefaultFileCode.SetItemCheckState(1, CheckState.Checked);
                                }
                            }
                            else if (tblResults.Rows[r].Field<string>("PREFERENCE_NAME") == "Outlook_DefaultFileCode_AttachContactEmail")
                            {
                                if (tblResults.Rows[r].Field<int>("INT_VALUE") == 1)
                                {
                                    this.chkListDefaultFileCode.SetItemCheckState(2, CheckState.Checked);
                                }
                            }
                            else if (tblResults.Rows[r].Field<string>("PREFERENCE_NAME") == "Outlook_DefaultFileCode_AttachContactRepEmail")
                            {
                                if (tblResults.Rows[r].Field<int>("INT_VALUE") == 1)
                                {
                                    this.chkListDefaultFileCode.SetItemCheckState(3, CheckState.Checked);
                                }
                            }
                            else if (tblResults.Rows[r].Field<string>("PREFERENCE_NAME") == "Outlook_DradeVoCategory")
                            {
                                if (tblResults.Rows[r].Field<int>("INT_VALUE") == 1)
                                    this.chkDradeVoCategory.Checked = true;
                                else
                                    this.chkDradeVoCategory.Checked = false;
                            }
                            else if (tblResults.Rows[r].Field<string>("PREFERENCE_NAME") == "Outlook_CheckAlreadySaved")
                            {
                                if (tblResults.Rows[r].Field<int>("INT_VALUE") == 1)
                                    this.chkAlreadySaved.Checked = true;
                                else
                                    this.chkAlreadySaved.Checked = false;
                            }
                            else if (tblResults.Rows[r].Field<string>("PREFERENCE_NAME") == "Outlook_HideCustomProperties")
                            {
                                if (tblResults.Rows[r].Field<int>("INT_VALUE") == 1)
                                    this.chkHideProperties.Checked = true;
                                else
                                    this.chkHideProperties.Checked = false;
                            }
                            else if (tblResults.Rows[r].Field<string>("PREFERENCE_NAME") == "Outlook_ScanReadEmails")
                            {
                                // Scan mode codes: 0 sets the "none" box, 1 "all", 2 "unread". Any
                                // other value leaves the defaults, where "none" is checked.
                                int iSelectedType = tblResults.Rows[r].Field<int>("INT_VALUE");

                                if (iSelectedType == 0)
                                    this.chkNonePreviouslySaved.Checked = true;
                                else if (iSelectedType == 1)
                                    this.chkAllPreviouslySaved.Checked = true;
                                else if (iSelectedType == 2)
                                    this.chkUnreadPreviouslySaved.Checked = true;
                            }
                        }

                        // Get document types
                        DataTable tblDocumentTypes = TypeLibrary.SQLSelect(this.strConnectionString, strQuerydcTypes, "", null);

                        // The document type list is rebuilt from the query each time, so a second
                        // sign-in does not duplicate entries.
                        cboSettingsDocumentType.Items.Clear();
                        for (int i = 0; i < tblDocumentTypes.Rows.Count; i++)
                            cboSettingsDocumentType.Items.Add(tblDocumentTypes.Rows[i].Field<string>("TYPE"));
                        tblDocumentTypes.Dispose();

                        // Get dcFolders
                        DataTable tblFolders = TypeLibrary.SQLSelect(this.strConnectionString, strQuerydcFolders, "", null);

                        // The tree is cleared and rebuilt. Each top-level folder is keyed by its
                        // NODE_ID, and its subfolders are added depth-first through
                        // AddSubFolderSettings.
                        treeSettingsFolders.Nodes.Clear();
                        nodeData = null;
                        for (int i = 0; i < tblFolders.Rows.Count; i++)
                        {
                            TreeNode node = treeSettingsFolders.Nodes.Add(tblFolders.Rows[i].Field<int>("NODE_ID").ToString(), tblFolders.Rows[i].Field<string>("FOLDER_NAME"));
                            nodeData = node;
                            // The first top-level node always becomes nodeUserPref, so the tree
                            // has a selection even when no folder preference matches.
                            if (i == 0 || this.nodeUserPref.Name != strUserPrefNode_ID)
                                this.nodeUserPref = node;
                            // Only folders with an empty or null FILE_CODE are loaded as children;
                            // folders tied to a file code stay out of the settings tree.
                            DataTable tblSubFolders = TypeLibrary.SQLSelect(this.strConnectionString, "SELECT NODE_ID, FOLDER_NAME FROM dcFolders WHERE ISNULL(FILE_CODE,'') = '' AND PARENT_ID = " + tblFolders.Rows[i].Field<int>("NODE_ID").ToString() + "ORDER BY FOLDER_NAME", "", null);
                            for (int j = 0; j < tblSubFolders.Rows.Count; j++)
                            {
                                AddSubFolderSettings(node, tblSubFolders.Rows[j].Field<int>("NODE_ID").ToString(), tblSubFolders.Rows[j].Field<string>("FOLDER_NAME"));
                            }
                            tblSubFolders.Dispose();
                        }
                        tblFolders.Dispose();

                        // After the loop, nodeData holds the last top-level folder, and only that
                        // node is expanded.
                        if (nodeData != null)
                            nodeData.Expand();

                        // Selects the preferred folder if AddSubFolderSettings found it, otherwise
                        // the fallback chosen above.
                        this.treeSettingsFolders.SelectedNode = this.nodeUserPref;

                        // Get file codes
                        tblFileCodes = TypeLibrary.SQLSelect(this.strConnectionString, "SELECT FILE_CODE, FILE_STATUS, FILE_NAME, MATTER, FILE_OWNER, FILE_MANAGER FROM Files WITH (NOLOCK) WHERE (FILE_STATUS = 1 OR FILE_CODE = '" + TypeLibrary.ProcessString(strLastFileCode) + "') ORDER BY FILE_CODE", "", null);
                        // The file list holds active files plus the last file code used, so a
                        // closed file saved to last time can still be shown.
                        cboFileCode.DataSource = tblFileCodes;
                        cboFileCode.ValueMember = "FILE_CODE";
                        cboFileCode.DisplayMember = "FILE_CODE";
                        // Both file code combos are bound to the same DataTable. Under one binding
                        // context on a form they share a currency manager, so their current
                        // positions move together.
                        cboAppFileCode.DataSource = tblFileCodes;
                        cboAppFileCode.ValueMember = "FILE_CODE";
                        cboAppFileCode.DisplayMember = "FILE_CODE";

                        // Get user codes
                        tblUserCodes = TypeLibrary.SQLSelect(this.strConnectionString, "SELECT USER_CODE FROM Users WITH (NOLOCK) WHERE ACTIVE = 1 UNION ALL SELECT '' 'USER_CODE' ORDER BY USER_CODE", "", null);
                        // The user list has a blank USER_CODE row joined in; it sorts ahead of
                        // every real code and lets the reviewer and owner be left empty.
                        cboReviewer.DataSource = tblUserCodes;
                        cboReviewer.ValueMember = "USER_CODE";
                        cboReviewer.DisplayMember = "USER_CODE";
                        cboAppOwner.DataSource = tblUserCodes;
                        cboAppOwner.ValueMember = "USER_CODE";
                        cboAppOwner.DisplayMember = "USER_CODE";

                        // Success locks the credential fields and opens the preference panel; from
                        // here on the caption and bUserLoggedIn both mark the user as signed in.
                        btnLogin.Text = "&Log Out";
                        pnlUserPreference.Enabled = true;
                        edtUserName.Enabled = false;
                        edtPassword.Enabled = false;
                        cboDatabases.Enabled = false;
                        bUserLoggedIn = true;
                        return true;
                    }
                    catch
                    {
                        // Any failure in the block, whether the INI read, a query or a column
                        // cast, ends here. Controls already filled before the failure keep their
                        // new values.
                        strConnectionString = "";
                        if (bWarnUser == true)
                            MessageBox.Show("Login failed");
                        return false;
                    }
                }
                else
                {
                    // An empty user name fails without contacting the server, and only warns and
                    // moves focus when bWarnUser is set.
                    if (bWarnUser == true)
                    {
                        MessageBox.Show("Please enter in a User Name.");
                        edtUserName.Focus();
                    }
                    return false;
                }
            }
            else
                return true;
        }

        /// <summary>
        /// Adds a folder under nodeParent, then recursively adds its subfolders that have no file
        /// code, one query per folder. Recursion depth equals the folder depth.
        /// </summary>
        private void AddSubFolderSettings(TreeNode nodeParent, string strNode_ID, string strFolder_Name)
        {

            TreeNode nodeData = nodeParent.Nodes.Add(strNode_ID, strFolder_Name);
            // When this folder's id matches the stored preference, it replaces the fallback set in
            // LoginUser as the node to select.
            if (strNode_ID == strUserPrefNode_ID)
                this.nodeUserPref = nodeData;
            
            DataTable tblFolders = TypeLibrary.SQLSelect(this.strConnectionString, "SELECT NODE_ID, FOLDER_NAME FROM dcFolders WHERE ISNULL(FILE_CODE,'') = '' AND PARENT_ID = " + strNode_ID + "ORDER BY FOLDER_NAME", "", null);
           
            for (int i = 0; i < tblFolders.Rows.Count; i++)
            {
                AddSubFolderSettings(nodeData, tblFolders.Rows[i].Field<int>("NODE_ID").ToString(), tblFolders.Rows[i].Field<string>("FOLDER_NAME"));
            }
           
            tblFolders.Dispose();
        
        }
        /// <summary>
        /// Writes every settings control back as a user preference. The caption check makes it do
        /// nothing while signed out, so it is safe to call from form closing.
        /// </summary>
        private void SavePreferences()
        {
            // Save preferences
            if (btnLogin.Text == "&Log Out")
            {
                // An empty document type is not written at all, so the stored value stays as it
                // was.
                if (this.cboSettingsDocumentType.Text != "")
                {
                    // Text typed in that is not one of the listed types is cleared, and an empty
                    // value is then written in its place.
                    if (this.cboSettingsDocumentType.Items.IndexOf(this.cboSettingsDocumentType.Text) == -1)
                        this.cboSettingsDocumentType.Text = "";
                    VellaVan.Models.SaveUserPreference.SavePreference(this.strConnectionString, "Outlook_DocumentType", this.strUserCode, this.cboSettingsDocumentType.Text);
                }
                VellaVan.Models.SaveUserPreference.SavePreference(this.strConnectionString, "Outlook_SaveAllEmails", this.strUserCode, this.cboSaveAllEmails.Text);
                VellaVan.Models.SaveUserPreference.SavePreference(this.strConnectionString, "Outlook_LeaveFileCode", this.strUserCode, this.cboLeaveFileCode.Text);
                VellaVan.Models.SaveUserPreference.SavePreference(this.strConnectionString, "Outlook_AutoAddReviewer", this.strUserCode, this.cboAutoAddReviewer.Text);
                VellaVan.Models.SaveUserPreference.SavePreference(this.strConnectionString, "Outlook_OverwriteAsNewVersion", this.strUserCode, this.cboDefaultOverwriteNewVersion.Text);
                VellaVan.Models.SaveUserPreference.SavePreference(this.strConnectionString, "Outlook_CustomSaveNamePrefix", this.strUserCode, this.cboCustomSaveNamePrefix.Text);
                VellaVan.Models.SaveUserPreference.SavePreference(this.strConnectionString, "Outlook_CustomSaveName", this.strUserCode, this.edtCustomSaveName.Text);
                // The folder preference is the selected node's name parsed back to the integer
                // NODE_ID; with no selection it is not written.
                if (treeSettingsFolders.SelectedNode != null)
                    VellaVan.Models.SaveUserPreference.SavePreference(this.strConnectionString, "Outlook_DocFolder", this.strUserCode, int.Parse(treeSettingsFolders.SelectedNode.Name));
                VellaVan.Models.SaveUserPreference.SavePreference(this.strConnectionString, "Outlook_DefaultFileCodeOption", this.strUserCode, this.cboDefaultFileCode.Text);
                // Checkbox preferences are stored as 1 or 0, the same values LoginUser reads back.
                if (this.chkDradeVoCategory.Checked == true)
                    VellaVan.Models.SaveUserPreference.SavePreference(this.strConnectionString, "Outlook_DradeVoCategory", this.strUserCode, 1);
                else
                    VellaVan.Models.SaveUserPreference.SavePreference(this.strConnectionString, "Outlook_DradeVoCategory", this.strUserCode, 0);
                if (this.chkHideProperties.Checked == true)
                    VellaVan.Models.SaveUserPreference.SavePreference(this.strConnectionString, "Outlook_HideCustomProperties", this.strUserCode, 1);
                else
                    VellaVan.Models.SaveUserPreference.SavePreference(this.strConnectionString, "Outlook_HideCustomProperties", this.strUserCode, 0);
                if (this.chkAlreadySaved.Checked == true)
                    VellaVan.Models.SaveUserPreference.SavePreference(this.strConnectionString, "Outlook_CheckAlreadySaved", this.strUserCode, 1);
                else
                    VellaVan.Models.SaveUserPreference.SavePreference(this.strConnectionString, "Outlook_CheckAlreadySaved", this.strUserCode, 0);
                // "All" takes priority over "unread", and neither checked stores 0. This gives the
                // same 0, 1, 2 codes LoginUser decodes.
                if (this.chkAllPreviouslySaved.Checked == true)
                    VellaVan.Models.SaveUserPreference.SavePreference(this.strConnectionString, "Outlook_ScanReadEmails", this.strUserCode, 1);
                else if (this.chkUnreadPreviouslySaved.Checked == true)
                    VellaVan.Models.SaveUserPreference.SavePreference(this.strConnectionString, "Outlook_ScanReadEmails", this.strUserCode, 2);
                else
                    VellaVan.Models.SaveUserPreference.SavePreference(this.strConnectionString, "Outlook_ScanReadEmails", this.strUserCode, 0);
                if (this.chkListDefaultFileCode.GetItemChecked(0))
                    VellaVan.Models.SaveUserPreference.SavePreference(this.strConnectionString, "Outlook_DefaultFileCode_FileCode", this.strUserCode, 1);
                else
                    VellaVan.Models.SaveUserPreference.SavePreference(this.strConnectionString, "Outlook_DefaultFileCode_FileCode", this.strUserCode, 0);
                if (this.chkListDefaultFileCode.GetItemChecked(1))
                    VellaVan.Models.SaveUserPreference.SavePreference(this.strConnectionString, "Outlook_DefaultFileCode_FileEmail", this.strUserCode, 1);
                else
                    VellaVan.Models.SaveUserPreference.SavePreference(this.strConnectionString, "Outlook_DefaultFileCode_FileEmail", this.strUserCode, 0);
                if (this.chkListDefaultFileCode.GetItemChecked(2))
                    VellaVan.Models.SaveUserPreference.SavePreference(this.strConnectionString, "Outlook_DefaultFileCode_AttachContactEmail", this.strUserCode, 1);
                else
                    VellaVan.Models.SaveUserPreference.SavePreference(this.strConnectionString, "Outlook_DefaultFileCode_AttachContactEmail", this.strUserCode, 0);
                if (this.chkListDefaultFileCode.GetItemChecked(3))
                    VellaVan.Models.SaveUserPreference.SavePreference(this.strConnectionString, "Outlook_DefaultFileCode_AttachContactRepEmail", this.strUserCode, 1);
                else
                    VellaVan.Models.SaveUserPreference.SavePreference(this.strConnectionString, "Outlook_DefaultFileCode_AttachContactRepEmail", this.strUserCode, 0);
            }
        }
        /// <summary>
        /// Preferences are saved on close only when the Settings panel is open; SavePreferences
        /// also skips the write when no one is signed in.
        /// </summary>
        private void fOutlook_FormClosing(object sender, FormClosingEventArgs e)
        {
            // If the Settings panel is visible, save the preferences
            if (pnlSettings.Visible)
            {
                SavePreferences();
            }
        }
        /// <summary>
        /// Restores the stored user name, password and database from the user XML file. It returns
        /// true only if that file marks the user as signed in and a silent LoginUser succeeds. A
        /// missing file or any read error returns false.
        /// </summary>
        internal bool GetStoredUserLogin()
        {
            if (File.Exists(this.strUserXMLPath))
            {
                try
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.Load(this.strUserXMLPath);
                    // Only the first User element is read. A missing element or child makes the
                    // lookup fail, and the outer catch turns that into false.
                    XmlNode rootNode = xmlDoc.GetElementsByTagName("User")[0];   // first User element
                    string strUserName = rootNode["UserName"].InnerText.Trim();
                    string strPassword = rootNode["Password"].InnerText;
                    try
                    {
                        // A stored password is first taken as Base64 text protected for the
                        // current Windows user and decoded to UTF-8.
                        strPassword = Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(strPassword), null, DataProtectionScope.CurrentUser));
                    }
                    catch
                    {
                        // a password stored before it was protected is read as it is
                    }
                    string strDatabase = rootNode["Database"].InnerText;
                    string strLoggedIn = rootNode["LoggedIn"].InnerText;

                    this.edtUserName.Text = strUserName;
                    this.edtPassword.Text = strPassword;

                    // Assign DB
                    if (strDatabase != "")
                    {
                        this.cboDatabases.SelectedValue = strDatabase;
                    }
                    else
                    {
                        // A blank stored database falls back to the fixed value "DB1".
                        this.cboDatabases.SelectedValue = "DB1";
                    }

                    // "true" is the flag btnLogin_Click writes after a successful sign-in, so the
                    // user is signed back in without any message boxes.
                    if (strLoggedIn == "true")
                    {
                        return LoginUser(false);
                    }
                    else
                        return false;
                }
                catch
                {
                    return false;
                }
            }
            else
                return false;
        }
    }
}
