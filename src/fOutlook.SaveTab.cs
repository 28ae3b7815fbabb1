/*
 * Drives the save panel of the fOutlook form, which files the selected Outlook emails, their
 * attachments or appointments under a file code and folder in the document database. SetActiveTab
 * switches between the settings, about and save panels. For the save panel it fills the labels,
 * the save-choice list, the document types and the folder tree from the email at intSelectedEmail.
 * The change and click handlers then build an Email object from the form's controls and call its
 * Validate, Save, Overwrite or BulkSave methods. The methods share form fields such as
 * intSelectedEmail, intSelectedAttachment, strExtension, listBulkAttachments, DuplicateEmails and
 * nodeSaveFolder. Any change to the file code rebuilds the folder tree through PositionSaveFolder,
 * because the subfolders offered depend on that code.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using Microsoft.Office.Interop.Outlook;
using VellaVan;
using VellaVan.Models;

namespace VellaVan
{
    public partial class fOutlook : Form
    {
        #region Declarations/Classes

        /// <summary>
        /// Shows one of three panels. With bLoading false the save panel is only shown, and the
        /// controls keep what they hold. With bLoading true they are refilled for the current save
        /// type. A non-empty strFileCode overrides the default file code and rebuilds the folder
        /// tree for it.
        /// </summary>
        public void SetActiveTab(int intTab, bool bLoading = true, string strFileCode = "")
        {
            //intTab = Tab Number, bLoading = To Call / Load Data, strFileCode = Default File Code
            if (intTab == TAB_NAMES.SETTINGS_TAB)
            {
                Settings_Show();
                SaveEmail_Hide();
                About_Hide();
                // The login is refreshed here, but its result is ignored because the settings
                // panel is where a login gets entered.
                GetStoredUserLogin();
            }
            else if (intTab == TAB_NAMES.ABOUT_TAB)
            {
                About_Show();
                SaveEmail_Hide();
                Settings_Hide();
            }
            else //Save Email
            {
                bSaveEmailEnabled = true;
                // Saving needs a valid stored login. Without one, control falls to the else
                // branch, which sends the user to the settings panel.
                if (GetStoredUserLogin() == true)
                {
                    SaveEmail_Show();
                    Settings_Hide();
                    About_Hide();
                    cboSaveEmailChoice.Focus();

                    if (bLoading)
                    {
                        if (enumSaveType == SaveType.Email)
                        {

                            // intSelectedEmail is zero-based, so the heading adds one. For
                            // example, index 0 of 3 selected emails reads "Viewing Email 1 of 3".
                            lblBulkSaveHeading.Text = $"Bulk Save Emails - Viewing Email {intSelectedEmail + 1} of {mailSelectedEmails.GetLength(0)}";
                            // With a single email there is nothing to page through or bulk save,
                            // so all three buttons are disabled. Otherwise Previous is disabled
                            // only on the first email and Next only on the last, so the click
                            // handlers never step outside the array.
                            if (mailSelectedEmails.GetLength(0) == 1)
                            {
                                btnPreviousEmail.Enabled = false;
                                btnBulkSave.Enabled = false;
                                btnNextEmail.Enabled = false;
                            }
                            else
                            {
                                btnPreviousEmail.Enabled = intSelectedEmail > 0;
                                btnNextEmail.Enabled = intSelectedEmail < mailSelectedEmails.GetLength(0) - 1;
                            }

                            try
                            {
                                // Reading a property from the interop item can throw. Any failure
                                // leaves the label blank and does not stop the rest of the load.
                                lblSubject.Text = mailSelectedEmails[intSelectedEmail].Subject;
                            }
                            catch
                            {
                                lblSubject.Text = "";
                            }

                            try
                            {
                                lblSender.Text = mailSelectedEmails[intSelectedEmail].SenderName;
                            }
                            catch                            {
                                lblSender.Text = "";
                            }
                            // The count comes from Email.Get_Email_Attachment_Count, not from
                            // Attachments.Count. The same count decides whether the bulk option is
                            // offered.
                            int intEmailAttachmentCount = Email.Get_Email_Attachment_Count(mailSelectedEmails[intSelectedEmail]);
                            lblAttachments.Text = $"{intEmailAttachmentCount} Attachments";
                            lblSelectBulkAttachment.Text = $"{intEmailAttachmentCount} Attachment(s) selected";
                            cboSaveEmailChoice.Items.Clear();
                            // The order of these items matters.
                            // cboSaveEmailChoice_SelectedValueChanged turns a SelectedIndex back
                            // into an attachment by subtracting one fixed entry, or two when "Bulk
                            // save Attachments" is present.
                            cboSaveEmailChoice.Items.Add("With all Attachments");
                            cboSaveEmailChoice.Items.Add("Without Attachments");
                            // Bulk saving is offered only when the count is above one.
                            if (intEmailAttachmentCount > 1)
                            {
                                cboSaveEmailChoice.Items.Add("Bulk save Attachments");
                            }
                            // intAttachmentCounter numbers only the attachments that are shown,
                            // while i walks the Outlook collection, which is 1-based.
                            int intAttachmentCounter = 1;
                            listBulkAttachments.Clear();
                            for (int i = 1; i <= mailSelectedEmails[intSelectedEmail].Attachments.Count; i++)
                            {
                                bool bShowAttachment = true;
                                try
                                {
                                    // The value read from this MAPI property decides whether the
                                    // attachment is listed. Any non-zero value hides it, and a
                                    // failed read leaves it shown.
                                    dynamic attachFlags = mailSelectedEmails[intSelectedEmail].Attachments[i].PropertyAccessor.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x37140003");
                                    if (attachFlags != 0)
                                    {
                                        bShowAttachment = false;
                                    }
                                }
                                catch
                                {

                                }
                                if (bShowAttachment == true)
                                {
                                    try
                                    {
                                        cboSaveEmailChoice.Items.Add($"Attachment: {mailSelectedEmails[intSelectedEmail].Attachments[i].FileName}");
                                        // Both the running counter and the Outlook index i are
                                        // stored, so hidden attachments leave no gap in the list.
                                        // Later lookups use AttachmentIndex to reach the right
                                        // Outlook attachment. For example, if attachment 1 is
                                        // hidden and attachment 2 is shown, list entry 0 carries
                                        // AttachmentIndex 2.
                                        listBulkAttachments.Add(new Models.BulkAttachment(intAttachmentCounter, mailSelectedEmails[intSelectedEmail].Attachments[i].FileName, 1, i));
                                        intAttachmentCounter++;
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            // Setting the text selects the whole-email option by default. That
                            // also fires the choice handler, which fills the save name and the
                            // extension.
                            cboSaveEmailChoice.Text = "With all Attachments";

                            // GetDefaultFileCode gets the current file code, the subject and the
                            // sender. An empty result clears the file code, and the match label
                            // shows only when strDefaultFileCodeMatch holds text.
                            string strDefaultFileCode = GetDefaultFileCode(cboFileCode.Text, mailSelectedEmails[intSelectedEmail].Subject, TypeLibrary.GetEmailSender(mailSelectedEmails[intSelectedEmail]));
                            if (strDefaultFileCode != "")
                            {
                                cboFileCode.Text = strDefaultFileCode;
                                lblEmailDefaultFileCodeMatch.Visible = false;
                            }
                            else
                            {
                                cboFileCode.Text = null;
                                if (strDefaultFileCodeMatch == "")
                                {
                                    lblEmailDefaultFileCodeMatch.Visible = false;
                                }
                                else
                                {
                                    lblEmailDefaultFileCodeMatch.Visible = true;
                                }
                            }

                            // The tree is first built with the user's preferred folder as the
                            // selection target.
                            PositionSaveFolder(strUserPrefNode_ID);

                            // The document type list is reloaded from the database on every load.
                            // The save panel then starts with the type chosen in settings.
                            DataTable dtTypes = TypeLibrary.SQLSelect(strConnectionString, strQuerydcTypes);
                            cboSaveDocumentType.Items.Clear();
                            for (int i = 0; i < dtTypes.Rows.Count; i++)
                            {
                                cboSaveDocumentType.Items.Add(dtTypes.Rows[i].Field<string>("TYPE"));
                            }
                            dtTypes.Dispose();
                            cboSaveDocumentType.Text = cboSettingsDocumentType.Text;
                            cboSaveDate.Value = DateTime.Now.Date;
                            cboReviewDate.Value = DateTime.Now.Date;

                            // A file code passed in by the caller wins over the default one. The
                            // tree is rebuilt afterwards, keeping the current folder where
                            // possible and falling back to node ID "1", because subfolders are
                            // filtered by file code.
                            if (strFileCode != "")
                            {
                                cboFileCode.Text = strFileCode;
                                string strCurrentSelectionID;
                                if (treeSaveFolders.SelectedNode == null)
                                {
                                    strCurrentSelectionID = "1";
                                }
                                else
                                {
                                    strCurrentSelectionID = treeSaveFolders.SelectedNode.Name;
                                }

                                PositionSaveFolder(strCurrentSelectionID);
                            }
                            // The overwrite-as-new-version box follows the "Yes" or "No" default
                            // from settings.
                            if (cboDefaultOverwriteNewVersion.Text == "Yes")
                            {
                                chkOverwriteAsNewVersion.Checked = true;
                            }
                            else
                            {
                                chkOverwriteAsNewVersion.Checked = false;
                            }

                            #region Check If Saved

                            // The duplicate list is rebuilt from scratch for the whole selection.
                            // The database check runs only while chkAlreadySaved is ticked, so
                            // with it unticked the list stays empty.
                            DuplicateEmails.Clear();
                            foreach (MailItem email in mailSelectedEmails)
                            {
                                if (chkAlreadySaved.Checked == true)
                                {
                                    DataTable dtSavedEmails = TypeLibrary.CheckIfSaved(strConnectionString, email);
                                    if (dtSavedEmails.Rows.Count > 0)
                                    {
                                        DuplicateEmails.Add(email);
                                    }
                                }
                            }
                            if (DuplicateEmails.Count > 0)
                            {
                                foreach (MailItem email in DuplicateEmails)
                                {
                                    try
                                    {
                                        // Emails already saved get the category and are saved back
                                        // to Outlook. A failure on one email is ignored, so it
                                        // does not block the others.
                                        if (chkDradeVoCategory.Checked == true)
                                        {
                                            TypeLibrary.AddCategory(email);
                                            email.Save();
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }

                            }
                            // When every selected email is already saved, bCheckIfSaved is turned
                            // off, which lets the save go ahead for them. Otherwise it follows the
                            // checkbox. For example, 2 duplicates out of 2 selected gives false,
                            // and 1 out of 2 gives the checkbox value.
                            if (DuplicateEmails.Count() == mailSelectedEmails.Count())
                            {
                                bCheckIfSaved = false;
                            }
                            else
                            {
                                bCheckIfSaved = chkAlreadySaved.Checked;
                            }
                            // The warning label only concerns the email currently shown, not the
                            // rest of the selection.
                            if (DuplicateEmails.Contains(mailSelectedEmails[intSelectedEmail]))
                            {
                                lblPreviouslySaved.Visible = true;
                            }
                            else
                            {
                                lblPreviouslySaved.Visible = false;
                            }

                            #endregion
                                                        
                        }
                        else if (enumSaveType == SaveType.Appointment)
                        {
                            try
                            {
                                // Only the first selected appointment is shown and used.
                                lblAppSubject.Text = appSelectedAppointments[0].Subject;
                            }
                            catch
                            {
                                lblAppSubject.Text = "";
                            }
                            // Start and end use a day/month/year pattern with two spaces before
                            // the 12-hour time.
                            lblAppStart.Text = appSelectedAppointments[0].Start.ToString("dd/MM/yyyy  h:mm tt");
                            lblAppEnd.Text = appSelectedAppointments[0].End.ToString("dd/MM/yyyy  h:mm tt");

                            // The default code for an appointment is matched on the subject alone.
                            // Blank and match-label handling work the same way as for emails.
                            string strDefaultFileCode = GetDefaultFileCode(cboAppFileCode.Text, appSelectedAppointments[0].Subject);
                            if (strDefaultFileCode != "")
                            {
                                cboAppFileCode.Text = strDefaultFileCode;
                                lblAppDefaultFileCodeMatch.Visible = false;
                            }
                            else
                            {
                                cboAppFileCode.Text = null;
                                if (strDefaultFileCodeMatch == "")
                                {
                                    lblAppDefaultFileCodeMatch.Visible = false;
                                }
                                else
                                {
                                    lblAppDefaultFileCodeMatch.Visible = true;
                                }

                            }

                            // The appointment owner defaults to the logged-in user's code.
                            cboAppOwner.Text = strUserCode;
                        }
                        else if (enumSaveType == SaveType.AttachDocument)
                        {
                            // The file code comes from the new email's "DradeVoFileCode" user
                            // property when it has one, and otherwise from strLastFileCode. When
                            // neither exists, the control keeps whatever code it already holds.
                            if (mailNewEmail.UserProperties.Find("DradeVoFileCode", Type.Missing) != null)
                            {
                                ucAttachDocument.strFileCode = mailNewEmail.UserProperties.Find("DradeVoFileCode", Type.Missing).Value;
                            }
                            else if (strLastFileCode != null)
                            {
                                ucAttachDocument.strFileCode = strLastFileCode;
                            }
                            ucAttachDocument.strUserCode = strUserCode;
                            ucAttachDocument.strLogin = edtUserName.Text;
                            ucAttachDocument.strConnectionString = strConnectionString;
                            ucAttachDocument.mailNewEmail = mailNewEmail;
                            ucAttachDocument.strServerDocPath = strDocumentPath;
                            ucAttachDocument.strINIPath = strUsersINIPath + "\\" + edtUserName.Text + "\\" + edtUserName.Text + ".ini";
                            ucAttachDocument.strDatabase = cboDatabases.SelectedValue.ToString();

                        }
                    }
                }
                else
                {
                    // With no valid login, the settings panel opens and focus goes to the first
                    // login field still to fill. bWantToSaveEmail records that the user was trying
                    // to save an email.
                    Settings_Show();
                    SaveEmail_Hide();
                    About_Hide();
                    if (edtUserName.Text == "")
                    {
                        edtUserName.Focus();
                    }
                    else
                    {
                        edtPassword.Focus();
                    }
                    bWantToSaveEmail = true;
                    MessageBox.Show("Please enter in a valid login.");
                }
            }
        }


        /// <summary>
        /// Runs whenever the save choice changes. It fills the save name and strExtension for the
        /// chosen item, and it turns the overwrite controls on only for a single attachment. It
        /// then applies any custom save name and resets the keywords and the saved state.
        /// </summary>
        private void cboSaveEmailChoice_SelectedValueChanged(object sender, EventArgs e)
        {
            #region Bulk Saving

            //Bulk Save will only be saving the attachments as individual documents

            lblSaveName.Visible = cboSaveEmailChoice.Text != "Bulk save Attachments";
            // The bulk option names each attachment on its own at save time, so the single name
            // box is hidden and the selection count is shown in its place.
            edtSaveName.Visible = cboSaveEmailChoice.Text != "Bulk save Attachments";
            lblSelectBulkAttachment.Visible = cboSaveEmailChoice.Text == "Bulk save Attachments";

            if (cboSaveEmailChoice.Text == "With all Attachments")
            {
                string strAttachmentCaption = "";

                // The attachment count is added to the name only when it is non-zero. For example,
                // subject "Invoice" with 2 attachments becomes "Invoice (2 Attachments)".
                if (Email.Get_Email_Attachment_Count(mailSelectedEmails[intSelectedEmail]) > 0)
                {
                    strAttachmentCaption = $" ({Email.Get_Email_Attachment_Count(mailSelectedEmails[intSelectedEmail])} Attachments)";
                }
                edtSaveName.Text = mailSelectedEmails[intSelectedEmail].Subject + strAttachmentCaption;
                // Whole-email saves always use the msg extension. Overwriting applies only to a
                // single attachment, so those controls are greyed, cleared and disabled here.
                strExtension = "msg";
                lblOverwriteDocument.ForeColor = Color.Gray;
                lblOverwriteDocument2.ForeColor = Color.Gray;
                edtOverwriteDocument.Text = "";
                edtOverwriteDocument.Enabled = false;
            }
            else if (cboSaveEmailChoice.Text == "Without Attachments")
            {
                edtSaveName.Text = mailSelectedEmails[intSelectedEmail].Subject;
                strExtension = "msg";
                lblOverwriteDocument.ForeColor = Color.Gray;
                lblOverwriteDocument2.ForeColor = Color.Gray;
                edtOverwriteDocument.Text = "";
                edtOverwriteDocument.Enabled = false;
            }
            else if (cboSaveEmailChoice.Text == "Bulk save Attachments")
            {
                lblOverwriteDocument.ForeColor = Color.Gray;
                lblOverwriteDocument2.ForeColor = Color.Gray;
                edtOverwriteDocument.Text = "";
                edtOverwriteDocument.Enabled = false;
            }
            else
            {
                // The SelectedIndex is mapped back to an attachment. With the bulk entry present,
                // the first attachment sits at index 3, so 3 - 2 = 1. Without it, the first
                // attachment sits at index 2, so 2 - 1 = 1. Both give a 1-based position, and the
                // next line makes it 0-based for listBulkAttachments.
                if (Email.Get_Email_Attachment_Count(mailSelectedEmails[intSelectedEmail]) > 1)
                {
                    intSelectedAttachment = cboSaveEmailChoice.SelectedIndex - 2;
                }
                else
                {
                    intSelectedAttachment = cboSaveEmailChoice.SelectedIndex - 1;
                }
                // intSelectedAttachment is replaced by the stored Outlook index, so from here on
                // it indexes the 1-based Attachments collection directly.
                intSelectedAttachment = listBulkAttachments[intSelectedAttachment - 1].AttachmentIndex;
                edtSaveName.Text = Path.GetFileNameWithoutExtension(mailSelectedEmails[intSelectedEmail].Attachments[intSelectedAttachment].FileName.ToString());
                // Path.GetExtension keeps the leading dot, which is stripped. For example,
                // "report.pdf" gives the name "report" and the extension "pdf". A file with no
                // extension gives an empty string, which is left as it is.
                strExtension = Path.GetExtension(mailSelectedEmails[intSelectedEmail].Attachments[intSelectedAttachment].FileName.ToString());
                if (strExtension.Length > 0)
                {
                    strExtension = strExtension.Substring(1, strExtension.Length - 1);
                }
                // Using lblKeywords' colour makes the overwrite labels look enabled, to match the
                // other field labels.
                lblOverwriteDocument.ForeColor = lblKeywords.ForeColor;
                lblOverwriteDocument2.ForeColor = lblKeywords.ForeColor;
                edtOverwriteDocument.Enabled = true;
            }
            // The new-version option is only meaningful when an overwrite ID can be entered, so it
            // follows the overwrite box.
            chkOverwriteAsNewVersion.Enabled = edtOverwriteDocument.Enabled;
            // A custom name or prefix replaces the default name. The result is prefix + custom
            // text + a space + the email's creation time in a day/month/year hour-minute-second
            // form. Hyphens are used in the time instead of colons.
            if (edtCustomSaveName.Text.Trim() != "" || cboCustomSaveNamePrefix.Text.Trim() != "")
            {
                string strPrefix = "";
                if (cboCustomSaveNamePrefix.Text == "Subject/Attachment Name")
                {
                    // The "Subject/Attachment Name" prefix is the subject for whole-email saves
                    // and the file name for a single attachment. For the bulk choice it stays
                    // empty here, because btnSaveEmail_Click builds a name for each attachment.
                    if (cboSaveEmailChoice.Text == "With all Attachments" || cboSaveEmailChoice.Text == "Without Attachments")
                    {
                        strPrefix = mailSelectedEmails[intSelectedEmail].Subject;
                    }
                    else if (cboSaveEmailChoice.Text != "Bulk save Attachments")
                    {
                        strPrefix = Path.GetFileNameWithoutExtension(mailSelectedEmails[intSelectedEmail].Attachments[intSelectedAttachment].FileName.ToString());
                    }
                }

                edtSaveName.Text = strPrefix + edtCustomSaveName.Text + " " + mailSelectedEmails[intSelectedEmail].CreationTime.ToString("dd/MM/yyyy H-mm-ss");
            }

            #endregion
            #region Set Keyword

            try
            {
                // Keywords default to the sender's name. Any failure reading it leaves them blank.
                edtKeywords.Text = mailSelectedEmails[intSelectedEmail].SenderName;
            }
            catch
            {
                edtKeywords.Text = "";
            }

            #endregion

            // A new choice means a new save can be made, so the completion message is hidden and
            // the button is enabled again.
            lblSaveComplete.Visible = false;
            btnSaveEmail.Enabled = true;

        }

        /// <summary>
        /// Saves the current email or a single attachment, or else every ticked attachment, using
        /// the values on the panel. Validation failures put focus on the offending control. A
        /// successful save shows the result and disables the button until something changes.
        /// </summary>
        private void btnSaveEmail_Click(object sender, EventArgs e)
        {
            string discoverable;
            string openItem;
            string docDate = "";
            string reviewDate = "null";

            // The flags are passed on as "1" or "0" strings.
            if (chkDiscoverable.Checked)
            {
                discoverable = "1";
            }
            else
            {
                discoverable = "0";
            }
            if (chkOpenItem.Checked)
            {
                openItem = "1";
            }
            else
            {
                openItem = "0";
            }
            // A ticked date is passed as a day/month/year string already wrapped in single quotes.
            // An unticked document date is an empty string, while an unticked review date is the
            // bare word null.
            if (cboSaveDate.Checked)
            {
                docDate = "'" + cboSaveDate.Value.Date.ToString("dd/MM/yyyy") + "'";
            }
            if (cboReviewDate.Checked)
            {
                reviewDate = "'" + cboReviewDate.Value.Date.ToString("dd/MM/yyyy") + "'";
            }
            string strCurrentFolderID = "";
            // With no folder selected, reading SelectedNode.Name throws. The folder ID is then
            // left empty.
            try
            {
                strCurrentFolderID = treeSaveFolders.SelectedNode.Name;
            }
            catch
            {

            }
            if (cboSaveEmailChoice.Text != "Bulk save Attachments")
            {
                Email email = new Email()
                {
                    appOutlook = appOutlook,
                    mailSelected_Email = mailSelectedEmails[intSelectedEmail],
                    strSaveChoice = cboSaveEmailChoice.Text,
                    intSelectedAttachment = intSelectedAttachment,
                    strConnectionString = strConnectionString,
                    strFileCode = cboFileCode.Text,
                    strName = edtSaveName.Text,
                    strKeywords = edtKeywords.Text,
                    strDocumentType = cboSaveDocumentType.Text,
                    strReviewerCode = cboReviewer.Text,
                    strReviewDate = reviewDate,
                    strReviewNotes = edtReviewNotes.Text,
                    strNodeID = strCurrentFolderID,
                    strDiscoverable = discoverable,
                    strDocumentDate = docDate,
                    strUserCode = strUserCode,
                    strDatabase = cboDatabases.SelectedValue.ToString(),
                    strDocumentPath = strDocumentPath,
                    strExtension = strExtension,
                    strOpenItem = openItem,
                    DradeVoCategory = chkDradeVoCategory.Checked,
                    HideUserProperties = chkHideProperties.Checked,
                    CheckIfSaved = bCheckIfSaved
                };
                // Validate(true) returns an empty string when all fields pass, or a code naming
                // the first bad field. The codes are mapped to focus below.
                string strValidation = email.Validate(true);
                if (strValidation == "")
                {
                    // Overwriting is used only for a single attachment with an overwrite document
                    // ID entered. Otherwise a new document is saved.
                    if (cboSaveEmailChoice.Text != "With all Attachments" && cboSaveEmailChoice.Text != "Without Attachments" && edtOverwriteDocument.Text != "")
                    {
                        email.strOverwriteDocumentID = edtOverwriteDocument.Text;
                        email.bOverwriteAsNewVersion = chkOverwriteAsNewVersion.Checked;
                        // An invalid overwrite ID moves focus back to its box. Any other non-empty
                        // code from ValidateOverwrite does nothing further here.
                        string strValidationOverwrite = email.ValidateOverwrite();
                        if (strValidationOverwrite == "") //Valid Overwrite Document ID
                        {
                            string strResult = email.Overwrite();
                            if (strResult != "")
                            {
                                lblSaveComplete.Text = strResult;
                                lblSaveComplete.Visible = true;
                                btnSaveEmail.Enabled = false;
                            }
                        }
                        else if (strValidationOverwrite == "Invalid_OverwriteID")
                        {
                            edtOverwriteDocument.Focus();
                        }
                    }
                    else
                    {
                        // Save returns a message on success and an empty string otherwise. A saved
                        // email is added to DuplicateEmails, so it counts as already saved the
                        // next time the tab loads.
                        string strResult = email.Save();
                        if (strResult != "")
                        {
                            lblSaveComplete.Text = strResult;
                            lblSaveComplete.Visible = true;
                            btnSaveEmail.Enabled = false;
                            DuplicateEmails.Add(mailSelectedEmails[intSelectedEmail]);
                        }
                    }

                }
                else if (strValidation == "Invalid_File_Code")
                {
                    cboFileCode.Focus();
                }
                else if (strValidation == "Invalid_Name")
                {
                    edtSaveName.Focus();
                }
                else if (strValidation == "Invalid_Keywords")
                {
                    edtKeywords.Focus();
                }
                else if (strValidation == "Invalid_Type")
                {
                    cboSaveDocumentType.Focus();
                }
                else if (strValidation == "Invalid_Reviewer_Code")
                {
                    cboReviewer.Focus();
                }
                else if (strValidation == "Invalid_Review_Notes")
                {
                    edtReviewNotes.Focus();
                }
                // When the form is auto-saving and a whole email with attachments has just saved,
                // the form closes itself. The visible label and the disabled button are the signs
                // of that save.
                if (lblSaveComplete.Visible == true && btnSaveEmail.Enabled == false && bAutoSaving == true && cboSaveEmailChoice.Text == "With all Attachments")
                {
                    this.Close();
                }

            }
            else
            {
                #region Bulk Saving

                int intSaveCount = 0;
                string strValidation = "";
                // Each ticked attachment is saved as its own document. Once any attachment fails
                // validation, strValidation stays non-empty and the remaining ones are skipped.
                // For example, with 3 ticked and the second invalid, only the first is saved.
                for (int i = 0; i < listBulkAttachments.Count; i++)
                {
                    if (strValidation == "" && listBulkAttachments[i].Checked == 1)
                    {
                        string strName = "";

                        // Naming follows the same rule as the choice handler. The prefix can only
                        // be the attachment's file name, and with no custom text the plain file
                        // name is used.
                        if (edtCustomSaveName.Text.Trim() != "" || cboCustomSaveNamePrefix.Text.Trim() != "")
                        {
                            string strPrefix = "";
                            if (cboCustomSaveNamePrefix.Text == "Subject/Attachment Name")
                            {
                                strPrefix = Path.GetFileNameWithoutExtension(mailSelectedEmails[intSelectedEmail].Attachments[listBulkAttachments[i].AttachmentIndex].FileName.ToString());
                            }


                            strName = strPrefix + edtCustomSaveName.Text + " " + mailSelectedEmails[intSelectedEmail].CreationTime.ToString("dd/MM/yyyy H-mm-ss");
                        }
                        else
                        {
                            strName = Path.GetFileNameWithoutExtension(mailSelectedEmails[intSelectedEmail].Attachments[listBulkAttachments[i].AttachmentIndex].FileName.ToString());
                        }

                        // The leading dot is stripped from the extension, as in the
                        // single-attachment case.
                        string strAttachmentExtension = Path.GetExtension(mailSelectedEmails[intSelectedEmail].Attachments[listBulkAttachments[i].AttachmentIndex].FileName.ToString());
                        if (strAttachmentExtension.Length > 0)
                        {
                            strAttachmentExtension = strAttachmentExtension.Substring(1, strAttachmentExtension.Length - 1);
                        }

                        Email email = new Email()
                        {
                            appOutlook = appOutlook,
                            mailSelected_Email = mailSelectedEmails[intSelectedEmail],
                            strSaveChoice = cboSaveEmailChoice.Text,
                            intSelectedAttachment = listBulkAttachments[i].AttachmentIndex,
                            strConnectionString = strConnectionString,
                            strFileCode = cboFileCode.Text,
                            strName = strName,
                            strKeywords = edtKeywords.Text,
                            strDocumentType = cboSaveDocumentType.Text,
                            strReviewerCode = cboReviewer.Text,
                            strReviewDate = reviewDate,
                            strReviewNotes = edtReviewNotes.Text,
                            strNodeID = strCurrentFolderID,
                            strDiscoverable = discoverable,
                            strDocumentDate = docDate,
                            strUserCode = strUserCode,
                            strDatabase = cboDatabases.SelectedValue.ToString(),
                            strDocumentPath = strDocumentPath,
                            strExtension = strAttachmentExtension,
                            strOpenItem = openItem,
                            DradeVoCategory = chkDradeVoCategory.Checked,
                            HideUserProperties = chkHideProperties.Checked,
                            CheckIfSaved = false
                        };
                        strValidation = email.Validate(true);
                        if (strValidation == "")
                        {
                            // Only non-empty results from Save are counted.
                            if (email.Save() != "")
                            {
                                intSaveCount++;
                            }
                        }
                        else if (strValidation == "Invalid_File_Code")
                        {
                            cboFileCode.Focus();
                        }
                        else if (strValidation == "Invalid_Name")
                        {
                            edtSaveName.Focus();
                        }
                        else if (strValidation == "Invalid_Keywords")
                        {
                            edtKeywords.Focus();
                        }
                        else if (strValidation == "Invalid_Type")
                        {
                            cboSaveDocumentType.Focus();
                        }
                        else if (strValidation == "Invalid_Reviewer_Code")
                        {
                            cboReviewer.Focus();
                        }
                        else if (strValidation == "Invalid_Review_Notes")
                        {
                            edtReviewNotes.Focus();
                        }
                    }
                }
                // The count is shown even after a validation stop. It then reports only the saves
                // made before the stop.
                lblSaveComplete.Text = intSaveCount.ToString() + " attachments saved";
                lblSaveComplete.Visible = true;
                btnSaveEmail.Enabled = false;
                #endregion

            }
        }

        /// <summary>
        /// Moves to the previous email and reloads the whole panel for it. The Previous button is
        /// disabled on the first email, which keeps the index from going below zero.
        /// </summary>
        private void btnPreviousEmail_Click(object sender, EventArgs e)
        {
            intSelectedEmail--;
            SetActiveTab(TAB_NAMES.SAVE_TAB, true, "");
        }

        /// <summary>
        /// Moves to the next email and reloads the panel. The Next button is disabled on the last
        /// email, which keeps the index inside the array.
        /// </summary>
        private void btnNextEmail_Click(object sender, EventArgs e)
        {
            intSelectedEmail++;
            SetActiveTab(TAB_NAMES.SAVE_TAB, true, "");
        }

        /// <summary>
        /// Saves every selected email in one go through Email.BulkSave, using the custom name
        /// settings instead of a per-email name. Validate(false) is used, and only file-code and
        /// type failures move focus.
        /// </summary>
        private void btnBulkSave_Click(object sender, EventArgs e)
        {
            string strCurrentFolderID = "";
            try
            {
                strCurrentFolderID = treeSaveFolders.SelectedNode.Name;
            }
            catch
            {

            }
            Email email = new Email()
            {
                appOutlook = appOutlook,
                mailSelected_Email = mailSelectedEmails[intSelectedEmail],
                mailBulkEmails = mailSelectedEmails,
                strConnectionString = strConnectionString,
                strFileCode = cboFileCode.Text,
                strDocumentType = cboSaveDocumentType.Text,
                strNodeID = strCurrentFolderID,
                strUserCode = strUserCode,
                strDatabase = cboDatabases.SelectedValue.ToString(),
                strDocumentPath = strDocumentPath,
                strCustomSaveName = edtCustomSaveName.Text,
                strCustomSaveNamePrefix = cboCustomSaveNamePrefix.Text,
                DradeVoCategory = chkDradeVoCategory.Checked,
                HideUserProperties = chkHideProperties.Checked,
                CheckIfSaved = bCheckIfSaved
            };
            string strValidation = email.Validate(false);
            if (strValidation == "")
            {
                lblSaveComplete.Text = email.BulkSave();
                // The result label shows only when BulkSave returns text.
                lblSaveComplete.Visible = lblSaveComplete.Text != "";
            }
            else if (strValidation == "Invalid_File_Code")
            {
                cboFileCode.Focus();
            }
            else if (strValidation == "Invalid_Type")
            {
                cboSaveDocumentType.Focus();
            }
        }

        /// <summary>
        /// Opening the drop-down opens the lookup dialog in place of the list. A chosen code fills
        /// the box and rebuilds the folder tree, keeping the current folder or falling back to node
        /// ID "1".
        /// </summary>
        private void cboFileCode_DropDown(object sender, EventArgs e)
        {
            fLookup fl = new fLookup();
            fl.strConnectionString = strConnectionString;
            // The archive option looks up files with status "0", and anything else looks up status
            // "1". This matches the archive warning in cboFileCode_TextChanged, which appears when
            // FILE_STATUS is 0.
            if (radioArchive.Checked)
            {
                fl.strFileStatus = "0";
            }
            else
            {
                fl.strFileStatus = "1";
            }
            // The lookup column order is read from the user's INI file for the selected database.
            fl.arrLookupOrder = TypeLibrary.SetLookupOrder("File_Code", strUsersINIPath + "\\" + edtUserName.Text + "\\" + edtUserName.Text + ".ini", cboDatabases.SelectedValue.ToString());
            fl.LookupType("File_Code");
            fl.ShowDialog();

            // A cancelled or empty lookup leaves the file code and the tree as they were.
            if ((fl.strResult != "") && (fl.strResult != null))
            {
                cboFileCode.Text = fl.strResult;
                string strCurrentSelectionID;
                if (treeSaveFolders.SelectedNode == null)
                {
                    strCurrentSelectionID = "1";
                }
                else
                {
                    strCurrentSelectionID = treeSaveFolders.SelectedNode.Name;
                }
                PositionSaveFolder(strCurrentSelectionID);
            }
            fl.Dispose();

            // The native list is still open once the dialog closes. The combo is disabled and the
            // timer is started so that timerCloseCombo_Tick can close the list and hand focus
            // back.
            cboFileCode.Enabled = false;
            timerCloseCombo.Enabled = true;
        }

        /// <summary>
        /// Fires once after a lookup. Each of the four lookup combos still dropped down is closed,
        /// re-enabled and focused. The timer then stops itself.
        /// </summary>
        private void timerCloseCombo_Tick(object sender, EventArgs e)
        {
            if (cboFileCode.DroppedDown == true)
            {
                cboFileCode.DroppedDown = false;
                cboFileCode.Enabled = true;
                cboFileCode.Focus();
            }
            if (cboReviewer.DroppedDown == true)
            {
                cboReviewer.DroppedDown = false;
                cboReviewer.Enabled = true;
                cboReviewer.Focus();
            }
            if (cboAppFileCode.DroppedDown == true)
            {
                cboAppFileCode.DroppedDown = false;
                cboAppFileCode.Enabled = true;
                cboAppFileCode.Focus();
            }
            if (cboAppOwner.DroppedDown == true)
            {
                cboAppOwner.DroppedDown = false;
                cboAppOwner.Enabled = true;
                cboAppOwner.Focus();
            }
            timerCloseCombo.Enabled = false;
        }

        /// <summary>
        /// Rebuilds the save-folder tree from the database and selects nodeSaveFolder. That is the
        /// node whose ID matches strCurrentSelectionID when there is one. Otherwise it is the
        /// user's preferred subfolder, and failing that a root folder.
        /// </summary>
        private void PositionSaveFolder(string strCurrentSelectionID)
        {
            bool bFoundCurrentSelection = false;
            // strQuerydcFolders supplies the root rows. Each root's subfolders are loaded
            // recursively, and only those with no file code or the current one are kept.
            DataTable tblFolders = TypeLibrary.SQLSelect(strConnectionString, strQuerydcFolders);
            treeSaveFolders.Nodes.Clear();
            TreeNode nodeData = null;
            TreeNode node;
            for (int j = 0; j < tblFolders.Rows.Count; j++)
            {
                node = treeSaveFolders.Nodes.Add(tblFolders.Rows[j].Field<int>("NODE_ID").ToString(), tblFolders.Rows[j].Field<string>("FOLDER_NAME"));

                nodeData = node;
                // The first root always resets nodeSaveFolder, so a node left over from the
                // cleared tree is never reused. While no match has been found, each later root
                // replaces a root default. A preferred subfolder has a parent, so it is kept.
                if (j == 0 || (nodeSaveFolder.Parent == null && !bFoundCurrentSelection))
                {
                    nodeSaveFolder = node;
                }
                if (strCurrentSelectionID == tblFolders.Rows[j].Field<int>("NODE_ID").ToString())
                {
                    nodeSaveFolder = node;
                    bFoundCurrentSelection = true;
                }
                DataTable tblSubFolders = TypeLibrary.SQLSelect(strConnectionString, "SELECT NODE_ID, FOLDER_NAME FROM dcFolders WHERE (ISNULL(FILE_CODE,'') = '' OR FILE_CODE = '" + TypeLibrary.ProcessString(cboFileCode.Text) + "') AND PARENT_ID = " + tblFolders.Rows[j].Field<int>("NODE_ID") + "ORDER BY FOLDER_NAME");

                for (int i = 0; i < tblSubFolders.Rows.Count; i++)
                {
                    // The found flag is passed down and returned. Once a match is found deeper in
                    // the tree, later roots and the preferred node can no longer take the
                    // selection.
                    bFoundCurrentSelection = AddSubFolderSave(node, tblSubFolders.Rows[i].Field<int>("NODE_ID").ToString(), tblSubFolders.Rows[i].Field<string>("FOLDER_NAME"), bFoundCurrentSelection, strCurrentSelectionID);

                }
                tblSubFolders.Dispose();
            }
            tblFolders.Dispose();
            if (nodeData != null)
            {
                // Only the last root added is expanded.
                nodeData.Expand();
            }
            treeSaveFolders.SelectedNode = nodeSaveFolder;

        }

        /// <summary>
        /// Adds one folder under nodeParent and then recurses through its children, depth first. It
        /// returns the updated found flag, so the caller knows whether strCurrentSelectionID has
        /// been matched.
        /// </summary>
        private bool AddSubFolderSave(TreeNode nodeParent, string strNode_ID, string strFolder_Name, bool bFoundCurrentSelection, string strCurrentSelectionID)
        {
            TreeNode nodeData = nodeParent.Nodes.Add(strNode_ID, strFolder_Name);

            // An exact match always takes the selection and sets the flag.
            if (strNode_ID == strCurrentSelectionID)
            {
                nodeSaveFolder = nodeData;
                bFoundCurrentSelection = true;
            }
            // The user's preferred folder takes the selection only while no exact match has been
            // seen. A match found later still overrides it.
            if (strNode_ID == strUserPrefNode_ID && bFoundCurrentSelection == false)
            {
                nodeSaveFolder = nodeData;
            }
            //Instantiate child nodes
            DataTable tblFolders = TypeLibrary.SQLSelect(strConnectionString, "SELECT NODE_ID, FOLDER_NAME FROM dcFolders WHERE (ISNULL(FILE_CODE,'') = '' OR FILE_CODE = '" + TypeLibrary.ProcessString(cboFileCode.Text) + "') AND PARENT_ID = " + strNode_ID + "ORDER BY FOLDER_NAME");
            for (int i = 0; i < tblFolders.Rows.Count; i++)
            {
                bFoundCurrentSelection = AddSubFolderSave(nodeData, 
                    tblFolders.Rows[i].Field<int>("NODE_ID").ToString(), 
                    tblFolders.Rows[i].Field<string>("FOLDER_NAME"), 
                    bFoundCurrentSelection,
                    strCurrentSelectionID);
                
            }
            tblFolders.Dispose();
            return bFoundCurrentSelection;
        }

        /// <summary>
        /// Looks up the typed file code. With exactly one match it shows the file name, the matter,
        /// an archive warning for FILE_STATUS 0 and the auto reviewer. It then rebuilds the folder
        /// tree, because the subfolders depend on the code.
        /// </summary>
        private void cboFileCode_TextChanged(object sender, EventArgs e)
        {
            #region Get File Information
            try
            {
                DataTable dtFile = TypeLibrary.SQLSelect(strConnectionString, 
                    $"SELECT * FROM Files WITH (NOLOCK) WHERE FILE_CODE = '{TypeLibrary.ProcessString(cboFileCode.Text)}'");
                // Zero or several matching rows are treated the same way: the file details are
                // hidden.
                if (dtFile.Rows.Count == 1)
                {
                    if (dtFile.Rows[0].Field<byte>("FILE_STATUS") == 0)
                    {
                        lblArchiveWarning.Visible = true;
                    }
                    else
                    {
                        lblArchiveWarning.Visible = false;
                    }
                    lblFileNameText.Text = dtFile.Rows[0].Field<string>("FILE_NAME");
                    lblFileNameText.Visible = true;
                    lblMatterText.Text = dtFile.Rows[0].Field<string>("MATTER");
                    lblMatterText.Visible = true;

                    // The reviewer is filled from FILE_OWNER or FILE_MANAGER according to the
                    // setting. Any other setting leaves it unchanged.
                    if (cboAutoAddReviewer.Text == "File Owner")
                    {
                        cboReviewer.Text = dtFile.Rows[0].Field<string>("FILE_OWNER");
                    }
                    else if (cboAutoAddReviewer.Text == "File Manager")
                    {
                        cboReviewer.Text = dtFile.Rows[0].Field<string>("FILE_MANAGER");
                    }
                    // A valid code re-enables saving and clears the previous completion message.
                    btnSaveEmail.Enabled = true;
                    lblSaveComplete.Visible = false;
                }
                else
                {
                    lblFileNameText.Visible = false;
                    lblMatterText.Visible = false;
                    lblArchiveWarning.Visible = false;
                }
                #endregion

                #region Fill Folder Tree

                // The current folder is kept where possible, with node ID "1" used when nothing is
                // selected.
                string strCurrentSelectionID;
                if (treeSaveFolders.SelectedNode == null)
                {
                    strCurrentSelectionID = "1";
                }
                else
                {
                    strCurrentSelectionID = treeSaveFolders.SelectedNode.Name;
                }
                PositionSaveFolder(strCurrentSelectionID);
            }
            catch
            {
                // Any failure in the lookup or the rebuild hides the file details and is otherwise
                // ignored.
                lblFileNameText.Visible = false;
                lblMatterText.Visible = false;
                lblArchiveWarning.Visible = false;
                #endregion


            }
        }



        /// <summary>
        /// When focus leaves, the file code is upper-cased and the tree is rebuilt. If the case
        /// actually changed, setting Text also raises TextChanged, so the tree is rebuilt twice.
        /// </summary>
        private void cboFileCode_Leave(object sender, EventArgs e)
        {
            cboFileCode.Text = cboFileCode.Text.ToUpper();
            string strCurrentSelectionID;
            if (treeSaveFolders.SelectedNode == null)
            {
                strCurrentSelectionID = "1";
            }
            else
            {
                strCurrentSelectionID = treeSaveFolders.SelectedNode.Name;
            }
            PositionSaveFolder(strCurrentSelectionID);
        }
        #endregion
    }
}
