using Microsoft.Office.Interop.Outlook;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.IO;


namespace VellaVan.Models
{
    class Email
    {
        #region Variable Declaration

        private int intItem_ID;

        public Microsoft.Office.Interop.Outlook.Application appOutlook { get; set; }
        public MailItem mailSelected_Email { get; set; }
        public MailItem[] mailBulkEmails { get; set; }
        public string strSaveChoice { get; set; }
        public int intSelectedAttachment { get; set; }
        /// <summary>
        /// Connection string to DMS Database
        /// </summary>
        public string strConnectionString { get; set; }
        /// <summary>
        /// FileCode for Email/s
        /// </summary>
        public string strFileCode { get; set; }
        /// <summary>
        /// Email Display Name
        /// </summary>
        public string strName { get; set; }
        /// <summary>
        /// Key Words for Search purposes
        /// </summary>
        public string strKeywords { get; set; }
        /// <summary>
        /// Document Group/Type to which Email belongs to
        /// </summary>
        public string strDocumentType { get; set; }
        public string strReviewerCode { get; set; }
        public string strReviewDate { get; set; }
        public string strReviewNotes { get; set; }
        public string strNodeID { get; set; }
        public string strDiscoverable { get; set; }
        public string strDocumentDate { get; set; }
        public string strUserCode { get; set; }
        //Database info is used to create Folder structure
        public string strDatabase { get; set; }
        public string strDocumentPath { get; set; }
        public string strExtension { get; set; }
        public string strOverwriteDocumentID { get; set; }
        public string strCustomSaveNamePrefix { get; set; }
        public string strCustomSaveName { get; set; }
        public int intBulkSaveError { get; set; }
        public bool bOverwriteAsNewVersion { get; set; }
        public string strOpenItem { get; set; }
        public bool DradeVoCategory { get; set; }

        public bool HideUserProperties { get; set; }
        public bool CheckIfSaved { get; set; }
        #endregion Variable Declaration

        private static void SuppressUserPropertyPrinting(MailItem message)
        {
            try
            {
                //the flags of a user property are only reachable through their DispID
                long lngFlagsDispID = 107L;
                long lngPrintFlag = 4L;
                string strFlagsMember = string.Format("[DispID={0}]", lngFlagsDispID);
                if (message.UserProperties.Count == 0)
                {
                    return;
                }
                foreach (UserProperty userProperty in message.UserProperties.Cast<UserProperty>())
                {
                    if (userProperty != null)
                    {
                        System.Type propertyType = userProperty.GetType();
                        object objFlags = propertyType.InvokeMember(strFlagsMember, BindingFlags.GetProperty, null, userProperty, null);
                        long lngFlags = long.Parse(objFlags.ToString());
                        lngFlags &= ~lngPrintFlag;
                        propertyType.InvokeMember(strFlagsMember, BindingFlags.SetProperty, null, userProperty, new object[] { lngFlags });
                    }
                }
            }
            catch
            {
                //catching any exceptions
            }
        }

        #region Save Email
        /// <summary>
        /// Validate Email Details before Saving
        /// </summary>
        /// <param name="bSingleSave">True when saving 1 document, can be false for Bulk Saving</param>
        /// <returns>Error messages (or blank when there isn't any)</returns>
        internal string Validate(bool bSingleSave = true)
        {
            string strError = "";

            if (string.IsNullOrWhiteSpace(strFileCode))
            {
                MessageBox.Show("Please enter a File Code.", "Missing File Code", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                strError = "Invalid_File_Code";
            }
            else if (!Validation_Functions.VerifyFileCode(strConnectionString, strFileCode))
            {
                MessageBox.Show("Please enter a valid File Code.", "Invalid File Code", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                strError = "Invalid_File_Code";
            }
            //only validate name when saving 1 document
            else if (bSingleSave && string.IsNullOrWhiteSpace(strName))
            {
                MessageBox.Show("Please enter a Name.", "Invalid Name", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                strError = "Invalid_Name";
            }
            //only validate name when saving 1 document
            else if (bSingleSave && strName.Length > 255)
            {
                MessageBox.Show("Max length for Name is 255 characters.", "Too long Name", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                strError = "Invalid_Name";
            }
            //only validate keywords when saving 1 document
            else if (bSingleSave && !string.IsNullOrWhiteSpace(strKeywords) && strKeywords.Length > 80)
            {
                MessageBox.Show("Max length for Key Words is 80 characters.", "Too long Key Words", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                strError = "Invalid_Keywords";
            }
            else if (!Validation_Functions.VerifyDocumentType(strConnectionString, strDocumentType))
            {
                MessageBox.Show("Please enter a valid Document Type.", "Invalid Document Type", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                strError = "Invalid_Type";
            }
            else if (bSingleSave && !string.IsNullOrWhiteSpace(strReviewerCode) && strReviewerCode != "" && !Validation_Functions.VerifyUserCode(strConnectionString, strReviewerCode))
            {
                MessageBox.Show("Please enter a valid User Code for Reviewer.", "Invalid Reviewer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                strError = "Invalid_Reviewer_Code";
            }
            //only validate notes when saving 1 document
            else if (bSingleSave && !string.IsNullOrWhiteSpace(strReviewNotes) && strReviewNotes.Length > 255)
            {
                MessageBox.Show("Max length for Review Notes is 255 characters.", "Too long Notes", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                strError = "Invalid_Review_Notes";
            }
            else
            {
                int intTempNode;
                bool bIsNodeNumeric;
                try
                {
                    bIsNodeNumeric = int.TryParse(strNodeID, out intTempNode);
                }
                catch
                {
                    //if node can't be parsed, return false
                    bIsNodeNumeric = false;
                }
                if (!bIsNodeNumeric || !Validation_Functions.VerifyDocFolder(strConnectionString, Convert.ToInt32(strNodeID), strFileCode))
                {
                    MessageBox.Show("Please select a folder to save to.", "Invalid Folder selected", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    strError = "Invalid_Folder";
                }

            }
            return strError;
        }

        internal string ValidateOverwrite()
        {
            string strError = "";
            bool bIDNumeric = int.TryParse(strOverwriteDocumentID, out intItem_ID);
            if (!bIDNumeric)
            {
                MessageBox.Show("Please enter a valid Document ID when overwriting a document.", "Invalid Document ID", MessageBoxButtons.OK, MessageBoxIcon.Error);
                strError = "Invalid_OverwriteID";
            }
            else
            {
                DataTable dtTemp = TypeLibrary.SQLSelect(strConnectionString, "SELECT * FROM dcItems WITH (NOLOCK) WHERE FILE_CODE = '" + TypeLibrary.ProcessString(strFileCode) + "' AND DELETED_DOC = 0 AND ITEM_ID = " + intItem_ID.ToString());
                if (dtTemp.Rows.Count == 0)
                {
                    MessageBox.Show("Document ID for Overwriting Document does not exist on the selected File.", "Invalid Document ID for File", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    strError = "Invalid_OverwriteID";
                }
                //if no error so far
                if (strError == "")
                {
                    dtTemp = TypeLibrary.SQLSelect(strConnectionString, "SELECT * FROM dcItems WITH (NOLOCK) WHERE FILE_CODE = '" + TypeLibrary.ProcessString(strFileCode) + "' AND DELETED_DOC = 0 AND ISNULL(LOCKED,0) = 0 AND ITEM_ID = " + intItem_ID.ToString());
                    if (dtTemp.Rows.Count == 0)
                    {
                        MessageBox.Show("Not allowed to overwrite Locked Document.", "Locked Document", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        strError = "Invalid_OverwriteID";
                    }
                }
                if (strError == "")
                {
                    dtTemp = TypeLibrary.SQLSelect(strConnectionString, "SELECT * FROM dcItems WITH (NOLOCK) WHERE FILE_CODE = '" + TypeLibrary.ProcessString(strFileCode) + "' AND DOC_EXTENSION = '" + TypeLibrary.ProcessString(strExtension) + "' AND DELETED_DOC = 0 AND ITEM_ID = " + intItem_ID.ToString());
                    if (dtTemp.Rows.Count == 0)
                    {
                        MessageBox.Show("Document ID for Overwriting Document does not have the same extension as the selected document.", "Invalid Document ID extension", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        strError = "Invalid_OverwriteID";
                    }
                }
            }
            return strError;

        }

        /// <summary>
        /// Trying to move email file from  original path to destination
        /// </summary>
        /// <param name="originalPath">The location on disk of the email file</param>
        /// <param name="newPath">The location on disk where the email file needs to be placed</param>
        /// <returns>A Boolean Value, if the operation has sucessfully moved the email file then the returned value is true, else it is false</returns>
        private bool TryMoveFile(string originalPath, string newPath)
        {
            try
            {
                File.Move(originalPath, newPath);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Saving mailSelected_Email to the DMS with all its Meta Data (Also saving a copy of email details in the cutom Table structure, 
        /// this is used for Reporting purposes)
        /// </summary>
        /// <returns>Message indicating if the Save was successful</returns>
        internal string Save()
        {
            string strReturn = "";
            string strEmailDate = "'" + mailSelected_Email.ReceivedTime.ToString("dd/MM/yyyy HH:mm:ss") + "'";
            string strAccessed = "GetDate()";
            if (strDocumentDate == "")
            {
                strDocumentDate = "'" + mailSelected_Email.ReceivedTime.Date.ToString("dd/MM/yyyy") + "'";
            }

            int intSize = 0,
                intAttached = 0,
                intImportance = 0;

            string strEmail_From = "", 
                strEmail_To = "", 
                strEmail_CC = "", 
                strSubject = "",
                messageID = "";
            DateTime dtEmail_Date = DateTime.Now;

            //only save email properties if saving whole email
            if (strSaveChoice == "With all Attachments" || strSaveChoice == "Without Attachments")
            {
                if (CheckIfSaved && TypeLibrary.CheckIfSavedToFile(mailSelected_Email, strConnectionString, strFileCode))
                {
                    TypeLibrary.writeEmailSaveLog(strConnectionString, mailSelected_Email, strFileCode, this.strUserCode, this.CheckIfSaved, true);

                    if (MessageBox.Show("This email has already been saved to file, do you want to save it again?", "Duplicate Email detected", MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        try
                        {
                            if (DradeVoCategory)
                            {
                                TypeLibrary.AddCategory(mailSelected_Email);
                                mailSelected_Email.Save();
                            }
                        }
                        catch { }

                        return "Email previously saved";
                    }
                } else
                {
                    TypeLibrary.writeEmailSaveLog(strConnectionString, mailSelected_Email, strFileCode, this.strUserCode, this.CheckIfSaved, false);
                }

            }

            Unique_Name();

            string strFilePath;

            string strGuid = Guid.NewGuid().ToString();
            strFilePath = "\\" + strDatabase + "\\" + DateTime.Now.Year.ToString() + "\\" + DateTime.Now.Month.ToString() + "\\" + TypeLibrary.RemoveIllegalChar(strFileCode);

            //Store the saved file in a folder structure with the format ----> "..\DocFolder\<Database Name>\Year\Month\Filecode\<Guid as temporary file name>".

            try
            {
                //create doc folder with Database, Year and Month name if folder does not already exist
                if (!Directory.Exists(strDocumentPath + strFilePath))
                {
                    Directory.CreateDirectory(strDocumentPath + strFilePath);
                }
            }
            catch
            {
                MessageBox.Show("Unable to create document folder.\n\nPlease contact Dradevo if problem persists.", "Unable to save email", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return strReturn;
            }
            strFilePath = strFilePath + "\\" + strGuid;

            strFilePath = strFilePath + "." + strExtension;

            

            while (File.Exists(strDocumentPath + strFilePath))
            {
                strGuid = Guid.NewGuid().ToString();
                strFilePath = "\\" + strDatabase + "\\" + DateTime.Now.Year.ToString() + "\\" + DateTime.Now.Month.ToString() + "\\" + TypeLibrary.RemoveIllegalChar(strFileCode) + "\\" + strGuid + "." + strExtension;
            }

            //Save the email/attachment to the file
            try
            {
                //check to see if saving whole email or just attachment
                if (strSaveChoice == "With all Attachments" || strSaveChoice == "Without Attachments")
                {
                    strEmail_From = TypeLibrary.GetEmailSender(mailSelected_Email);
                    strEmail_To = TypeLibrary.GetEmailRecipients(mailSelected_Email, 1);
                    strEmail_CC = TypeLibrary.GetEmailRecipients(mailSelected_Email, 2);
                    strSubject = mailSelected_Email.Subject;
                    dtEmail_Date = mailSelected_Email.ReceivedTime;
                    intSize = mailSelected_Email.Size;
                    if (mailSelected_Email.Importance == OlImportance.olImportanceHigh)
                    {
                        intImportance = 1;
                    }
                    else if (mailSelected_Email.Importance == OlImportance.olImportanceLow)
                    {
                        intImportance = -1;
                    }
                    else
                    {
                        intImportance = 0;
                    }
                }

                if (strSaveChoice == "With all Attachments")
                {
                    mailSelected_Email.SaveAs(strDocumentPath + strFilePath);
                    try
                    {
                        intAttached = Get_Email_Attachment_Count(mailSelected_Email);
                    }
                    catch
                    {
                        // this if fails because of a bug in the Microsoft Office Interop Libraries
                        // https://stackoverflow.com/questions/20876223/how-can-i-obtain-a-list-of-all-attachment-names-using-outlooks-addin-object-mode/23639948#23639948
                        //Do not add debugging code here, you will develop blind spots, rapidly consume over 1GB of memory and severly impact perforamnce.
                    }

                }
                else if (strSaveChoice == "Without Attachments")
                {
                    MailItem mailCopy = mailSelected_Email.Copy();
                    while (mailCopy.Attachments.Count > 0)
                    {
                        mailCopy.Attachments[1].Delete();
                    }
                    mailCopy.SaveAs(strDocumentPath + strFilePath);

                    mailCopy.Move(appOutlook.Application.GetNamespace("MAPI").GetDefaultFolder(OlDefaultFolders.olFolderDeletedItems));
                }
                else
                {
                    mailSelected_Email.Attachments[intSelectedAttachment].SaveAsFile(strDocumentPath + strFilePath);
                }
            }
            catch
            {
                // this catch is kept because the file path may not exist

                // this if fails because of a bug in the Microsoft Office Interop Libraries
                // https://stackoverflow.com/questions/20876223/how-can-i-obtain-a-list-of-all-attachment-names-using-outlooks-addin-object-mode/23639948#23639948
                //Do not add debugging code here, you will develop blind spots, rapidly consume over 1GB of memory and severly impact perforamnce.
            }

            if (File.Exists(strDocumentPath + strFilePath))
            {
                //Need to add the record to the dcItems table, before we can move the email to the assocciated location folder as we need to give it a unique name
                string strSQLQuery = @"
SET DATEFORMAT dmy
INSERT INTO dcItems (FILE_CODE, NODE_ID, NAME, TYPE, OWNER, CREATED, ACCESSED, DOCUMENT_DATE, KEYWORD, DISCOVERABLE, DOC_PATH, DOC_EXTENSION, OPENITEM)
SELECT '" + TypeLibrary.ProcessString(strFileCode) + @"', " + strNodeID + @",
    '" + TypeLibrary.ProcessString(strName) + @"',
    '" + TypeLibrary.ProcessString(strDocumentType) + @"',
    '" + TypeLibrary.ProcessString(strUserCode) + @"',
    " + strEmailDate + @",
    " + strAccessed + @",
    " + strDocumentDate + @",
    '" + TypeLibrary.ProcessString(strKeywords) + @"',
    " + strDiscoverable + @",
   '" + TypeLibrary.ProcessString(strFilePath) + @"',
   '" + TypeLibrary.ProcessString(strExtension) + @"',
   '" + TypeLibrary.ProcessString(strOpenItem) + @"'

SET DATEFORMAT mdy
SELECT SCOPE_IDENTITY()";
                try
                {
                    //gets ItemID
                    intItem_ID = TypeLibrary.SQLScalarQuery(strConnectionString, strSQLQuery);
                }
                catch
                {
                    // if this fails then it is possible the database was moved, show an error
                    MessageBox.Show("An error occurred while trying to save document record.\n\nPlease contact Dradevo if problem persists.\nError Code 4030", "Unable to save email", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    try
                    {
                        File.Delete(strDocumentPath + strFilePath);
                    }
                    catch { }
                    return strReturn;
                }
                string strTempPath = "";
                strTempPath = "\\" + strDatabase + "\\" + DateTime.Now.Year.ToString() + "\\" + DateTime.Now.Month.ToString() + "\\" + TypeLibrary.RemoveIllegalChar(strFileCode) + "\\" + intItem_ID.ToString() + "." + strExtension;

                if (!TryMoveFile(strDocumentPath + strFilePath, strDocumentPath + strTempPath))
                {
                    // We had problems with the email already on the file, so let's attempt again!
                    System.Threading.Thread.Sleep(250);
                    if (!TryMoveFile(strDocumentPath + strFilePath, strDocumentPath + strTempPath))
                    {
                        AttemptToDeleteDcItemsRecord(intItem_ID);
                        MessageBox.Show("An error occurred while updating path of Document Record.\n\nPlease contact Dradevo if problem persists.\nError Code 4050", "Error saving email", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return "";
                    }
                }

                //Check a few times whether the file is on disk before committing it to the record
                for (int iTries = 0; iTries < 5; iTries++)
                {
                    if (File.Exists(strDocumentPath + strTempPath))
                    {
                        break;
                    }
                }

                if (File.Exists(strDocumentPath + strTempPath))
                {
                    try
                    {
                        //Update the path in the Database
                        TypeLibrary.SQLNonQuery(strConnectionString, @"
UPDATE dcItems
SET DOC_PATH = '" + TypeLibrary.ProcessString(strTempPath) + @"'
WHERE ITEM_ID = " + intItem_ID.ToString());
                    }
                    catch
                    {
                        try
                        {
                            File.Move(strDocumentPath + strTempPath, strDocumentPath + strFilePath);
                            if (!File.Exists(strDocumentPath + strFilePath))
                            {
                                throw new FileNotFoundException();
                            }
                        }
                        catch
                        {
                            // if this fails then it is possible the didn't save properly, show an error
                            AttemptToDeleteDcItemsRecord(intItem_ID);
                            MessageBox.Show("An error occurred while updating path of Document Record.\n\nPlease contact Dradevo if problem persists.\nError Code 4070", "Error saving email", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return strReturn;
                        }
                    }
                }
                else
                {
                    AttemptToDeleteDcItemsRecord(intItem_ID);
                    MessageBox.Show("An error occurred while updating path of Document Record.\n\nPlease contact Dradevo if problem persists.\nError Code 4080", "Error saving email", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return "";
                }

                if (File.Exists(strDocumentPath + strTempPath))
                {
                    strFilePath = strTempPath;
                }

                FileInfo fInfo = new FileInfo(strDocumentPath + strFilePath);
                //Save a copy of the doc as well on the DocumentLog for searchability
                DocumentLog.DocumentLogAdd(strConnectionString, intItem_ID, 0, (int)fInfo.Length, strName, strDocumentDate, strFileCode, strUserCode, strNodeID, strDocumentType, strExtension, this.strKeywords);
                if (!string.IsNullOrWhiteSpace(strReviewerCode) && strReviewerCode != "")
                {
                    AddDocumentReview(intItem_ID);
                }

                try
                {
                    messageID  = mailSelected_Email.PropertyAccessor.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x1035001F");
                } catch
                {

                }

                //only save email details in the case that we are saving a whole email
                if (strSaveChoice == "With all Attachments" || strSaveChoice == "Without Attachments")
                {
                    Store_Email_Details(intItem_ID, strEmail_From, strEmail_To, strEmail_CC, strSubject, dtEmail_Date, intSize, intAttached, intImportance, messageID);
                    if (mailSelected_Email.UserProperties.Find("DradeVoSaved", Missing.Value) == null)
                    {
                        mailSelected_Email.UserProperties.Add("DradeVoSaved", OlUserPropertyType.olText, Missing.Value, Missing.Value);
                    }

                    mailSelected_Email.UserProperties.Find("DradeVoSaved", Missing.Value).Value = "1"; // 1 stands for true

                    if (HideUserProperties)
                    {
                        SuppressUserPropertyPrinting(mailSelected_Email);
                    }
                    
                    if (!mailSelected_Email.Saved)
                        mailSelected_Email.Save();

                    if (DradeVoCategory)
                    {
                        TypeLibrary.AddCategory(mailSelected_Email);

                        if (!mailSelected_Email.Saved)
                            mailSelected_Email.Save();
                    }

                    strReturn = "Email saved successfully";
                }
                else
                {
                    strReturn = "Attachment saved successfully";
                }

                SaveUserPreference.SaveLastFileCodeUsed(strConnectionString, strUserCode, strFileCode);
                return strReturn;
            }
            else
            {
                if (strSaveChoice == "With all Attachments" || strSaveChoice == "Without Attachments")
                {
                    MessageBox.Show("Unable to save email.\n\nPlease contact Dradevo if problem persists.", "Unable to save email", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("Unable to save attachment.\n\nPlease contact Dradevo if problem persists.", "Unable to save attachment", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                return "";
            }
        }

        private void AttemptToDeleteDcItemsRecord(int itemID)
        {
            try
            {
                TypeLibrary.SQLNonQuery(strConnectionString, @"
DELETE dcItems
WHERE ITEM_ID = " + itemID.ToString());
            }
            catch
            {
                //if this fails, then the record won't get deleted, but without the path it will never matter.
            }
        }

        /// <summary>
        /// Overwrites a document on the FileShare Folder (And DocumentLog table) with the selected attachment.
        /// When overwriting as a new version, the old document is kept and a version record is added.
        /// Will also add a Review
        /// </summary>
        /// <returns>Message indicating if the overwrite was successful</returns>
        internal string Overwrite()
        {
            string strReturn = "";
            int intOldFileSize = 0;

            DataTable dtMetaData = TypeLibrary.SQLSelect(strConnectionString, @"SELECT * FROM dcItems WITH (NOLOCK) WHERE ITEM_ID = " + intItem_ID.ToString());

            string strDocumentPath_Old = dtMetaData.Rows[0].Field<string>("DOC_PATH");
            int intDocumentVersion = 0;
            DateTime dtVersionDate = DateTime.Now;
            string strVersionDescription = "";
            string strVersionUser = "";
            string strDocumentPath_New = "";

            if (bOverwriteAsNewVersion)
            {

                intDocumentVersion = dtMetaData.Rows[0].Field<int>("DOC_VERSION");


                if (intDocumentVersion == 1)
                {
                    dtVersionDate = dtMetaData.Rows[0].Field<DateTime>("CREATED");

                    strVersionUser = dtMetaData.Rows[0].Field<string>("OWNER");
                }
                else
                {
                    dtVersionDate = dtMetaData.Rows[0].Field<DateTime>("VERSION_DATE");

                    strVersionDescription = dtMetaData.Rows[0].Field<string>("VERSION_DESCRIPTION");
                    strVersionUser = dtMetaData.Rows[0].Field<string>("VERSION_USER");
                }
            }
            string strBackUpPath = "";
            if (bOverwriteAsNewVersion)
            {
                strDocumentPath_New = strDocumentPath_Old.Substring(0, (strDocumentPath_Old.Length - strExtension.Length)) + intDocumentVersion.ToString() + "." + strExtension;
                strBackUpPath = strDocumentPath + strDocumentPath_New;
            }
            else
            {
                strBackUpPath = strDocumentPath + strDocumentPath_Old + ".bak";
                int intFilenameCopyNumber = 1;

                //make sure we are not overwriting a back up file
                while (System.IO.File.Exists(strBackUpPath))
                {
                    intFilenameCopyNumber++;
                    strBackUpPath = strDocumentPath + strDocumentPath_Old + ".bak" + intFilenameCopyNumber.ToString();
                }
            }
            bool bOldDocumentOnFile = false;
            if (File.Exists(strDocumentPath + strDocumentPath_Old))
            {
                FileInfo fInfo = new FileInfo(strDocumentPath + strDocumentPath_Old);
                intOldFileSize = (int)fInfo.Length;

                bOldDocumentOnFile = true;

                try
                {
                    //Move old file to a copy, just in case the save goes wrong
                    System.IO.File.Move(strDocumentPath + strDocumentPath_Old, strBackUpPath);

                    if (!System.IO.File.Exists(strBackUpPath))
                    {
                        throw new FileNotFoundException();
                    }
                }
                catch
                {
                    // if this fails then it is possible the database was moved, so tell the user to move the database back!
                    MessageBox.Show("Unable to move existing document before doing the overwrite.\n\nNo changes have been made.", "Unable to overwrite", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return "";
                }
            }
            //Save the email attachment to the file, overwriting the old doc
            try
            {
                mailSelected_Email.Attachments[intSelectedAttachment].SaveAsFile(strDocumentPath + strDocumentPath_Old);
            }
            catch
            {
                // the check below reverts the old document when the attachment was not saved
            }

            //Check the email attachment was saved, otherwise revert it back

            if (!File.Exists(strDocumentPath + strDocumentPath_Old))
            {
                try
                {
                    if (bOldDocumentOnFile)
                    {
                        System.IO.File.Move(strBackUpPath, strDocumentPath + strDocumentPath_Old);
                    }
                    if (File.Exists(strDocumentPath + strDocumentPath_Old) || !bOldDocumentOnFile)
                    {
                        MessageBox.Show("Unable to overwrite document.\n\nNo changes have been made.", "Unable to overwrite", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        throw new FileNotFoundException();
                    }
                }
                catch
                {
                    // if this fails then it is possible the database was moved, so tell the user to move the database back!
                    MessageBox.Show("Unable to overwrite document.\n\nAn error has also occurred trying to revert changes.\nPlease contact Dradevo support if the original document is not availabe within Dradevo", "Unable to overwrite", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return "";
            }


            string strSQLQuery;
            if (bOverwriteAsNewVersion)
            {
                strSQLQuery = @"
SET DATEFORMAT dmy
INSERT INTO dcVersions (ITEM_ID, DOC_VERSION, DOC_PATH, DESCRIPTION, USER_CODE, VERSION_DATE)
SELECT " + intItem_ID.ToString() + @",
   " + intDocumentVersion.ToString() + @",
   '" + TypeLibrary.ProcessString(strDocumentPath_New) + @"',
   '" + TypeLibrary.ProcessString(strVersionDescription) + @"',
   '" + TypeLibrary.ProcessString(strVersionUser) + @"',
   '" + dtVersionDate.ToString("dd/MM/yyyy") + @"'
   

SET DATEFORMAT mdy
SELECT SCOPE_IDENTITY()";

                //Add a new version record to the dcVersions table
                try
                {
                    TypeLibrary.SQLNonQuery(strConnectionString, strSQLQuery);
                }
                catch
                {
                    MessageBox.Show("Unable to insert new Version record.\n\nPlease contact Dradevo support if the original document is not availabe within Dradevo", "Unable to insert Version record", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                strSQLQuery = @"
UPDATE dcItems
SET DOC_VERSION = " + (intDocumentVersion + 1).ToString() + @",
   VERSION_DATE = GetDate(),
   ACCESSED = GetDate(),
   VERSION_DESCRIPTION = 'Outlook Addin Overwrite',
   VERSION_USER = '" + TypeLibrary.ProcessString(strUserCode) + @"'
WHERE ITEM_ID = " + intItem_ID.ToString();



                //Update the current open doc to contain new version info
                try
                {
                    TypeLibrary.SQLNonQuery(strConnectionString, strSQLQuery);
                }
                catch
                {
                    MessageBox.Show("Unable to update version information on Document Record.\n\nPlease contact Dradevo support if the original document is not availabe within Dradevo", "Unable to update version information", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            if (bOldDocumentOnFile && !bOverwriteAsNewVersion)
            {
                File.Delete(strBackUpPath);
            }

            FileInfo fInfo_New = new FileInfo(strDocumentPath + strDocumentPath_Old);

            //log either a new version or a plain overwrite in the DMS Records
            if (bOverwriteAsNewVersion)
            {
                DocumentLog.DocumentLogNewVersion(strConnectionString, intItem_ID, intOldFileSize, (int)fInfo_New.Length, strFileCode, strUserCode, strExtension, intDocumentVersion);
            }
            else
            {
                DocumentLog.DocumentLogOverwrite(strConnectionString, intItem_ID, intOldFileSize, (int)fInfo_New.Length, strFileCode, strUserCode, strExtension);
            }

            //Add a review
            if (!string.IsNullOrWhiteSpace(strReviewerCode) && strReviewerCode != "")
            {
                AddDocumentReview(intItem_ID);
            }
            strReturn = "Document overwritten successfully";

            SaveUserPreference.SaveLastFileCodeUsed(strConnectionString, strUserCode, strFileCode);
            return strReturn;
        }

        /// <summary>
        /// Saves an array of email documents to the FileShare
        /// </summary>
        /// <returns>Message indicating if save was a success</returns>
        internal string BulkSave()
        {
            int intItemID;
            strExtension = "msg";

            string strEmailDate,
                strAccessed,
                strEmail_From = "",
                strEmail_To = "",
                strEmail_CC = "",
                strSubject = "",
                messageID = "";

            DateTime dtEmail_Date = DateTime.Now;
            
            int intSize = 0,
                intAttached = 0,
                intImportance = 0;

            List<MailItem> jumpedEmails = new List<MailItem>();
            foreach (MailItem email in mailBulkEmails)
            {
                if (CheckIfSaved && TypeLibrary.CheckIfSavedToFile(email, strConnectionString, strFileCode))
                {
                    TypeLibrary.writeEmailSaveLog(strConnectionString, email, strFileCode, this.strUserCode, this.CheckIfSaved, true);
                    jumpedEmails.Add(email);
                }
                else
                {
                    TypeLibrary.writeEmailSaveLog(strConnectionString, email, strFileCode, this.strUserCode, this.CheckIfSaved, false);
                }
            }
            
            if (jumpedEmails.Count > 0)
            {
                string content = "The following emails you selected have already been saved to DradeVo.\r\n\r\n" +
                    string.Join("", jumpedEmails.Select(e => "Subject: \"" + e.Subject + "\"\r\n").Take(5));

                if (jumpedEmails.Count() > 5)
                {
                    content += "Showing 5 of " + jumpedEmails.Count() + " Emails\r\n";
                }

                content += "\r\nDo you want to save them again?";

             
                 ConfirmSave confirmDialog = new ConfirmSave(content, "Save All", "Save New", "Cancel");
                
  
                DialogResult choice = confirmDialog.ShowDialog();
                if (choice == DialogResult.Ignore)
                {
                    foreach (MailItem email in jumpedEmails)
                    {
                        try
                        {
                            if (DradeVoCategory)
                            {
                                TypeLibrary.AddCategory(email);
                                email.Save();
                            }
                        }
                        catch { }
                    }
                } else if (choice == DialogResult.Yes)
                {
                    jumpedEmails.Clear();
                } else if (choice == DialogResult.No)
                {
                    // cancel everything
                    return "";
                }
            }

            for (int i = 0; i < mailBulkEmails.GetLength(0); i++)
            {
                if (!jumpedEmails.Contains(mailBulkEmails[i]))
                {
                    intItemID = 0;
                    strEmailDate = "'" + mailBulkEmails[i].ReceivedTime.ToString("dd/MM/yyyy HH:mm:ss") + "'";
                    strAccessed = "GetDate()";
                    string strDocumentDate = "'" + mailBulkEmails[i].ReceivedTime.Date.ToString("dd/MM/yyyy") + "'";

                    string strAttachmentCount = "";
                    if (Get_Email_Attachment_Count(mailBulkEmails[i]) > 0)
                    {
                        strAttachmentCount = " (" + Get_Email_Attachment_Count(mailBulkEmails[i]) + " Attachments)";
                    }
                    else
                    {
                        strAttachmentCount = "";
                    }

                    if (strCustomSaveName.Trim() != "" || strCustomSaveNamePrefix.Trim() != "")
                    {
                        string strSavedName = "";
                        if (strCustomSaveNamePrefix == "Subject/Attachment Name")
                        {
                            strSavedName = mailBulkEmails[i].Subject;
                        }
                        strName = strSavedName + strCustomSaveName + ' ' + mailBulkEmails[i].CreationTime.ToString("dd/MM/yyyy H-mm-ss");
                    }
                    else if (mailBulkEmails[i].Subject != "")
                    {
                        strName = mailBulkEmails[i].Subject + strAttachmentCount;
                    }
                    else
                    {
                        strName = "No Subject" + strAttachmentCount;
                    }

                    string strKeywords = mailBulkEmails[i].SenderName;

                    string strFilePath;
                    strEmail_From = strEmail_To = strEmail_CC = strSubject = "";
                    intSize = intAttached = intImportance = 0;
                    try
                    {

                        strEmail_From = TypeLibrary.GetEmailSender(mailBulkEmails[i]);
                        strEmail_To = TypeLibrary.GetEmailRecipients(mailBulkEmails[i], 1);
                        strEmail_CC = TypeLibrary.GetEmailRecipients(mailBulkEmails[i], 2);
                        strSubject = mailBulkEmails[i].Subject;
                        dtEmail_Date = mailBulkEmails[i].ReceivedTime;
                        intSize = mailBulkEmails[i].Size;
                        intAttached = Get_Email_Attachment_Count(mailBulkEmails[i]);
                        if (mailBulkEmails[i].Importance == OlImportance.olImportanceHigh)
                        {
                            intImportance = 1;
                        }
                        else if (mailBulkEmails[i].Importance ==  OlImportance.olImportanceLow)
                        {
                            intImportance = -1;
                        }
                        else
                        {
                            intImportance = 0;
                        }

                    }
                    catch
                    {
                    }


                    Unique_Name();

                    string strGuid = Guid.NewGuid().ToString();
                    strFilePath = "\\" + strDatabase + "\\" + DateTime.Now.Year.ToString() + "\\" + DateTime.Now.Month.ToString() + "\\" + TypeLibrary.RemoveIllegalChar(strFileCode);

                    //Store the saved file in a folder structure with the format ----> "..\DocFolder\<Database Name>\Year\Month\Filecode\<Guid as temporary file name>".

                    try
                    {
                        //create doc folder with Database, Year and Month name if folder does not already exist
                        if (!Directory.Exists(strDocumentPath + strFilePath))
                        {
                            Directory.CreateDirectory(strDocumentPath + strFilePath);
                        }
                    }
                    catch
                    {
                        MessageBox.Show("Unable to create document folder for email number " + i.ToString() + ".\n(Emails up to this one have been saved successfully)\n\nPlease contact Dradevo if problem persists.", "Unable to save email", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        intBulkSaveError = i;
                        return "Error";
                    }
                    strFilePath = strFilePath + "\\" + strGuid;

                    strFilePath = strFilePath + "." + strExtension;

                    while (File.Exists(strDocumentPath + strFilePath))
                    {
                        strGuid = Guid.NewGuid().ToString();
                        strFilePath = "\\" + strDatabase + "\\" + DateTime.Now.Year.ToString() + "\\" + DateTime.Now.Month.ToString() + "\\" + TypeLibrary.RemoveIllegalChar(strFileCode) + "\\" + strGuid + "." + strExtension;
                    }

                    //Save the email with everything it has (Attachment(s) + Email)
                    try
                    {
                        mailBulkEmails[i].SaveAs(strDocumentPath + strFilePath);
                    } catch
                    {

                    }


                    //Need to add the record to the dcItems table, before we can move the email to the assocciated location folder as we need to give it a unique name
                    if (File.Exists(strDocumentPath + strFilePath))
                    {
                        string strSQLQuery = @"
SET DATEFORMAT dmy
INSERT INTO dcItems (FILE_CODE, NODE_ID, NAME, TYPE, OWNER, CREATED, ACCESSED, DOCUMENT_DATE, KEYWORD, DOC_PATH, DOC_EXTENSION)
SELECT '" + TypeLibrary.ProcessString(strFileCode) + @"', " + strNodeID + @",
    LEFT('" + TypeLibrary.ProcessString(strName) + @"',255),
    '" + TypeLibrary.ProcessString(strDocumentType) + @"',
    '" + TypeLibrary.ProcessString(strUserCode) + @"',
    " + strEmailDate + @",
    " + strAccessed + @",
    " + strDocumentDate + @",
    LEFT('" + TypeLibrary.ProcessString(strKeywords) + @"',80),
   '" + TypeLibrary.ProcessString(strFilePath) + @"',
   '" + TypeLibrary.ProcessString(strExtension) + @"'

SET DATEFORMAT mdy
SELECT SCOPE_IDENTITY()";

                        try
                        {
                            intItemID = TypeLibrary.SQLScalarQuery(strConnectionString, strSQLQuery);
                        }
                        catch
                        {
                            // if this fails then it is possible the database was moved, show an error
                            MessageBox.Show("An error occurred while trying to save document record for email number " + i.ToString() + ".\n(Emails up to this one have been saved successfully).\n\nPlease contact Dradevo if problem persists.", "Unable to save email", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            try
                            {
                                File.Delete(strDocumentPath + strFilePath);
                            }
                            catch { }
                            intBulkSaveError = i;
                            return "Error";
                        }
                    }
                    else
                    {
                        MessageBox.Show("Unable to save email number " + (i + 1).ToString() + ".\n(Emails up to this one have been saved successfully).\n\nPlease contact Dradevo if problem persists.", "Unable to save email", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        intBulkSaveError = i;
                        return "Error";
                    }
                    string strTempPath = "";
                    //Move the file from its temporary location to its proper place

                    try
                    {

                        strTempPath = "\\" + strDatabase + "\\" + DateTime.Now.Year.ToString() + "\\" + DateTime.Now.Month.ToString() + "\\" + TypeLibrary.RemoveIllegalChar(strFileCode) + "\\" + intItemID.ToString() + "." + strExtension;
                        System.IO.File.Move(strDocumentPath + strFilePath, strDocumentPath + strTempPath);
                    }
                    catch
                    {
                        // nothing to do here
                    }


                    if (File.Exists(strDocumentPath + strTempPath))
                    {
                        try
                        {
                            //Update the path in the Database
                            TypeLibrary.SQLNonQuery(strConnectionString, @"
UPDATE dcItems
SET DOC_PATH = '" + TypeLibrary.ProcessString(strTempPath) + @"'
WHERE ITEM_ID = " + intItemID.ToString());
                        }
                        catch
                        {
                            try
                            {
                                System.IO.File.Move(strDocumentPath + strTempPath, strDocumentPath + strFilePath);
                                if (!File.Exists(strDocumentPath + strFilePath))
                                {
                                    throw new FileNotFoundException();
                                }
                            }
                            catch
                            {
                                // if this fails then it is possible the didn't save properly, delete the record what was made
                                try
                                {
                                    TypeLibrary.SQLNonQuery(strConnectionString, @"
DELETE dcItems
WHERE ITEM_ID = " + intItemID.ToString());
                                }
                                catch
                                {
                                    // do nothing
                                }
                                MessageBox.Show("An error occurred while trying to save document record for email number " + (i + 1).ToString() + ".\n(Emails up to this one have been saved successfully).\n\nPlease contact Dradevo if problem persists.", "Unable to save email", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                intBulkSaveError = i;
                                return "Error";
                            }
                        }
                    }

                    if (File.Exists(strDocumentPath + strTempPath))
                    {
                        strFilePath = strTempPath;
                    }

                    FileInfo fInfo = new FileInfo(strDocumentPath + strFilePath);
                    //Save a copy of the doc as well on the DocumentLog for searchability
                    DocumentLog.DocumentLogAdd(strConnectionString, intItemID, 0, (int)fInfo.Length, strName, strDocumentDate, strFileCode, strUserCode, strNodeID, strDocumentType, strExtension, strKeywords);

                    try
                    {
                        messageID = mailBulkEmails[i].PropertyAccessor.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x1035001F");
                    }
                    catch
                    {
                        messageID = "";
                    }

                    Store_Email_Details(intItemID, strEmail_From, strEmail_To, strEmail_CC, strSubject, dtEmail_Date, intSize, intAttached, intImportance, messageID);

                    if (mailBulkEmails[i].UserProperties.Find("DradeVoSaved", Missing.Value) == null)
                    {
                        mailBulkEmails[i].UserProperties.Add("DradeVoSaved", OlUserPropertyType.olText, Missing.Value, Missing.Value);
                    }

                    mailBulkEmails[i].UserProperties.Find("DradeVoSaved", Missing.Value).Value = "1"; // 1 stands for true

                    if (HideUserProperties)
                    {
                        SuppressUserPropertyPrinting(mailBulkEmails[i]);
                    }
                    
                    mailBulkEmails[i].Save();

                    if (DradeVoCategory)
                    {
                        TypeLibrary.AddCategory(mailBulkEmails[i]);
                        mailBulkEmails[i].Save();
                    }
                }
            }

            SaveUserPreference.SaveLastFileCodeUsed(strConnectionString, strUserCode, strFileCode);
            return "Emails saved successfully";
        }

        /// <summary>
        /// Adds a review to an existing reviewer.
        /// </summary>
        /// <param name="intItem_ID">The Document ID which we are reviewing</param>
        private void AddDocumentReview(int intItem_ID)
        {
            string strSQLQuery = @"SET DATEFORMAT dmy INSERT INTO dcReviews (DOC_ID, REQUESTOR, REQUESTEE, REQUEST_DATE, DUE_DATE, NOTES) VALUES (" + intItem_ID.ToString() + @", '" + TypeLibrary.ProcessString(strUserCode) + @"', '" + TypeLibrary.ProcessString(strReviewerCode) + @"', '" + DateTime.Now.Date.ToString("dd/MM/yyyy") + @"', " + strReviewDate + @", '" + TypeLibrary.ProcessString(strReviewNotes) + @"') SET DATEFORMAT mdy";
            TypeLibrary.SQLNonQuery(strConnectionString, strSQLQuery);
        }



        /// <summary>
        /// Check to see if same record exists for this FileCode, otherwise add a number in brackets at the end of the name of the email/attachment to make it unique
        /// </summary>
        private void Unique_Name()
        {
            bool bFoundUniqueName = false;
            int intAttachmentCopyNumber = 1;
            string temp_Name = strName;
            while (!bFoundUniqueName)
            {
                DataTable dtFileCodeCheck = TypeLibrary.SQLSelect(strConnectionString, @"SELECT COUNT(ITEM_ID) 'NAME_COUNT' FROM dcItems WHERE FILE_CODE = '" + TypeLibrary.ProcessString(strFileCode) + @"' AND DELETED_DOC = 0 AND NAME = '" + TypeLibrary.ProcessString(temp_Name) + @"'");
                if (dtFileCodeCheck.Rows[0].Field<int>("NAME_COUNT") == 0)
                {
                    bFoundUniqueName = true;
                }
                else
                {
                    intAttachmentCopyNumber++;
                    temp_Name = strName + " (" + intAttachmentCopyNumber + ")";
                }
            }
            strName = temp_Name;
        }

        /// <summary>
        /// Save the details of the Email to the Emailcopy Table (This is used for tracking purposes and the Email report)
        /// </summary>
        /// <param name="intItem_ID">Refers to the ItemID that is used in a document record</param>
        /// <param name="strEmail_From">Refers to the Email Sender</param>
        /// <param name="strEmail_To">Refers to who the Email is sent to</param>
        /// <param name="strEmail_CC">Refers to whom the Email is CC'ed to</param>
        /// <param name="strSubject">Email Subject line</param>
        /// <param name="dtEmail_Date">Date the Email was sent</param>
        /// <param name="intEmail_Size">Size of the Email inclusive of attachments</param>
        /// <param name="intAttachment_Count">Number of attachments</param>
        /// <param name="intImportance">Importance level of the email</param>
        /// <param name="messageID">Internet Message ID of the email</param>
        private void Store_Email_Details(int intItem_ID, string strEmail_From, string strEmail_To, string strEmail_CC, string strSubject, DateTime dtEmail_Date, int intEmail_Size, int intAttachment_Count, int intImportance, string messageID)
        {
            try
            {

                string strSQLQuery;
                if (TypeLibrary.useUniqueMessageID(strConnectionString))
                {
                    strSQLQuery = @"
SET DATEFORMAT dmy
if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[dcItemsEmail]') and OBJECTPROPERTY(id, N'IsUserTable') = 1)
BEGIN
INSERT INTO dcItemsEmail (ITEM_ID, EMAIL_FROM, EMAIL_TO, EMAIL_CC, SUBJECT, EMAIL_DATE, EMAIL_SIZE, ATTACHMENT_COUNT, IMPORTANCE, MESSAGEID)
   VALUES (" + intItem_ID.ToString() + ", '" + TypeLibrary.ProcessString(strEmail_From) + "', LEFT('" + TypeLibrary.ProcessString(strEmail_To) + @"',500), LEFT('" + TypeLibrary.ProcessString(strEmail_CC) + @"',500), LEFT('" + TypeLibrary.ProcessString(strSubject) + "',500), '" + dtEmail_Date.ToString("dd/MM/yyyy HH:mm:ss") + "', " + intEmail_Size.ToString() + ", " + intAttachment_Count.ToString() + "," + intImportance.ToString() + ",'" + TypeLibrary.ProcessString(messageID) + @"')
END
SET DATEFORMAT mdy";
                } else
                {
                    strSQLQuery = @"
SET DATEFORMAT dmy
if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[dcItemsEmail]') and OBJECTPROPERTY(id, N'IsUserTable') = 1)
BEGIN
INSERT INTO dcItemsEmail (ITEM_ID, EMAIL_FROM, EMAIL_TO, EMAIL_CC, SUBJECT, EMAIL_DATE, EMAIL_SIZE, ATTACHMENT_COUNT, IMPORTANCE)
   VALUES (" + intItem_ID.ToString() + ", '" + TypeLibrary.ProcessString(strEmail_From) + "', LEFT('" + TypeLibrary.ProcessString(strEmail_To) + @"',500), LEFT('" + TypeLibrary.ProcessString(strEmail_CC) + @"',500), LEFT('" + TypeLibrary.ProcessString(strSubject) + "',500), '" + dtEmail_Date.ToString("dd/MM/yyyy HH:mm:ss") + "', " + intEmail_Size.ToString() + ", " + intAttachment_Count.ToString() + "," + intImportance.ToString() + @")
END
SET DATEFORMAT mdy";
                }
                TypeLibrary.SQLNonQuery(strConnectionString, strSQLQuery);
            }
            catch
            {

            }
        }

        public static int Get_Email_Attachment_Count(MailItem Email)
        {
            int intCount = 0;
            if (Email.Attachments.Count > 0)
            {

                foreach (Microsoft.Office.Interop.Outlook.Attachment item in Email.Attachments)
                {
                    try
                    {
                        dynamic attachFlags = item.PropertyAccessor.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x37140003");
                        if (attachFlags == 0)
                        {
                            intCount += 1;
                        }
                    } catch
                    {
                        // this try catch block is required to prevent an issue in .net that intermittently causes an error:
                        // Additional information: Unable to cast COM object of type 'Microsoft.Office.Interop.Outlook.AttachmentsClass' to interface type 'Microsoft.Office.Interop.Outlook.Attachment'. This operation failed because the QueryInterface call on the COM component for the interface with IID '{0006303D-0000-0000-C000-000000000046}' failed due to the following error: The object invoked has disconnected from its clients. (Exception from HRESULT: 0x80010108 (RPC_E_DISCONNECTED)).
                        //
                        // This either happens when sending or receiving an email, the cause of the error has not yet been identified

                        // Do not add debugging code here, you will develop blind spots, rapidly consume over 1GB of memory and severly impact perforamnce.

                        intCount += 1;
                    }

                }
            }
            return intCount;
        }
        #endregion
    }
}
