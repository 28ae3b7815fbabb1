/*
 * Runs xUnit checks on the add-in's rules: Email validation and overwrite checks, numbering of
 * repeated names, detecting an email saved before, the document log, INI reading, lookup order,
 * the lookup grid, string clean-up and the stored login. Each check runs its code through Run on
 * Ui.Run, inside a Modal that is given the DialogResult answers to use and that collects the
 * message boxes shown. NewEmail supplies a baseline Email, and most cases change one field of it.
 * The expected results depend on rows already in the database behind ConnectionString, such as the
 * file codes, documents 1 to 3 and the mail already saved to COAST03.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using OutlookHost;
using VellaVan.Models;
using Xunit;
using static VellaVan.Tests.AddIn;

namespace VellaVan.Tests
{
    // The rules, branches and error paths that the jobs rest on
    public class RuleTests
    {
        /// <summary>
        /// Runs action on Ui.Run inside a Modal that holds the given answers, and returns the
        /// action's string. When boxes is given, the texts of the boxes the Modal recorded are
        /// appended to it. When boxes is null, the ?. operator skips the copy.
        /// </summary>
        private static string Run(Func<string> action, List<string> boxes = null, params DialogResult[] answers)
        {
            // This is a captured local because the delegate handed to Ui.Run returns nothing, so
            // the result has to come out through the closure.
            string strResult = null;
            Ui.Run(() =>
            {
                using (Modal modal = new Modal(answers))
                {
                    strResult = action();
                    // The copy happens inside the using, so Boxes is read before the Modal is
                    // disposed.
                    boxes?.AddRange(modal.Boxes);
                }
            });
            return strResult;
        }

        private static Email NewEmail(MailItem mail = null)
        {
            return new Email
            {
                appOutlook = App, mailSelected_Email = mail, strConnectionString = ConnectionString, strFileCode = "ACME01", strName = "Letter", strKeywords = "",
                strDocumentType = "Email", strReviewerCode = "", strReviewDate = "null", strReviewNotes = "", strNodeID = "3", strDiscoverable = "0", strDocumentDate = "",
                strUserCode = "JS", strDatabase = "DB1", strDocumentPath = Docs, strOpenItem = "0"
            };
        }

        [Fact]
        public void Validate_checks_file_code_name_keywords_type_reviewer_and_folder()
        {
            // Builds a fresh Email for each case, so changes never carry over between cases. A
            // result of "" means every check passed, and otherwise it is the code of the failing
            // check.
            Func<Action<Email>, bool, string> validate = (change, bSingle) =>
            {
                Email email = NewEmail();
                change(email);
                return Run(() => email.Validate(bSingle));
            };
            Assert.Equal("", validate(e => e.strReviewerCode = "MB", true));
            // The lowercase "acme01" is accepted, so the file code is matched without regard to
            // case.
            Assert.Equal("", validate(e => e.strFileCode = "acme01", true));
            Assert.Equal("Invalid_File_Code", validate(e => e.strFileCode = " ", true));
            Assert.Equal("Invalid_File_Code", validate(e => e.strFileCode = "NOPE99", true));
            Assert.Equal("Invalid_Name", validate(e => e.strName = "", true));
            // An empty name fails only when bSingle is true.
            Assert.Equal("", validate(e => e.strName = "", false));
            // A 256-character name, 81 characters of keywords and 256 characters of review notes
            // are each rejected.
            Assert.Equal("Invalid_Name", validate(e => e.strName = new string('n', 256), true));
            Assert.Equal("Invalid_Keywords", validate(e => e.strKeywords = new string('k', 81), true));
            Assert.Equal("Invalid_Type", validate(e => e.strDocumentType = "Fax", true));
            Assert.Equal("Invalid_Reviewer_Code", validate(e => e.strReviewerCode = "OLD", true));
            Assert.Equal("Invalid_Review_Notes", validate(e => e.strReviewNotes = new string('r', 256), true));
            Assert.Equal("", validate(e => e.strNodeID = "5", true));
            // Node 5 is valid for ACME01 but not for COAST03, so the folder is checked against the
            // file code. Unknown and empty node IDs fail as well.
            Assert.Equal("Invalid_Folder", validate(e => { e.strFileCode = "COAST03"; e.strNodeID = "5"; }, true));
            Assert.Equal("Invalid_Folder", validate(e => e.strNodeID = "99", true));
            Assert.Equal("Invalid_Folder", validate(e => e.strNodeID = "", true));
        }

        [Fact]
        public void ValidateOverwrite_refuses_a_bad_id_another_files_document_a_locked_one_and_another_extension()
        {
            // Returns the result code followed by every box text, so one string checks both what
            // was returned and what the user was told.
            Func<string, string, string> overwrite = (strId, strExtension) =>
            {
                Email email = NewEmail();
                email.strOverwriteDocumentID = strId;
                email.strExtension = strExtension;
                List<string> boxes = new List<string>();
                return Run(email.ValidateOverwrite, boxes) + string.Concat(boxes);
            };
            Assert.Equal("", overwrite("1", "txt"));
            Assert.StartsWith("Invalid_OverwriteIDPlease enter a valid Document ID", overwrite("1x", "txt"));
            Assert.StartsWith("Invalid_OverwriteIDDocument ID for Overwriting Document does not exist", overwrite("3", "txt"));
            // Document 2 with "pdf" gets exactly the locked message and no extension message, so
            // the lock check decides this case on its own.
            Assert.Equal("Invalid_OverwriteIDNot allowed to overwrite Locked Document.", overwrite("2", "pdf"));
            // Document 1 passes with "txt" and fails with "pdf", so the extension must match the
            // stored document's extension.
            Assert.StartsWith("Invalid_OverwriteIDDocument ID for Overwriting Document does not have the same extension", overwrite("1", "pdf"));
        }

        [Fact]
        public void Saving_the_same_name_again_numbers_it()
        {
            MailItem mail = Mail("ACME01 signed lease");
            // Saves the same attachment under the same name three times, each time with a fresh
            // Email for the same mail.
            for (int i = 0; i < 3; i++)
            {
                Email email = NewEmail(mail);
                email.strFileCode = "DELTA04";
                email.strName = "Schedule";
                email.strSaveChoice = "Attachment: Schedule.txt";
                email.intSelectedAttachment = 2;
                email.strExtension = "txt";
                Assert.Equal("Attachment saved successfully", Run(email.Save));
            }
            // The first save keeps the plain name, and later saves add " (2)" and " (3)" in
            // ITEM_ID order.
            Assert.Equal(new[] { "Schedule", "Schedule (2)", "Schedule (3)" }, Sql("SELECT NAME FROM dcItems WHERE FILE_CODE = 'DELTA04' ORDER BY ITEM_ID").Rows.Cast<DataRow>().Select(r => r[0]));
        }

        [Fact]
        public void Saving_an_email_saved_before_asks_first()
        {
            Login();
            MailItem mail = Mail("Payment plan offer", false);
            int intBefore = LastItemId();
            List<string> boxes = new List<string>();
            // The single answer, No, goes to the "already saved" prompt, and Save then returns
            // "Email previously saved".
            Assert.Equal("Email previously saved", Run(() =>
            {
                Email email = NewEmail(mail);
                email.strFileCode = "COAST03";
                email.strSaveChoice = "With all Attachments";
                email.strExtension = "msg";
                email.CheckIfSaved = true;
                email.DradeVoCategory = true;
                return email.Save();
            }, boxes, DialogResult.No));
            Assert.Equal(new[] { "This email has already been saved to file, do you want to save it again?" }, boxes);
            // No item was added after the refusal.
            Assert.Equal(intBefore, LastItemId());
            // The mail still ends up categorised, because DradeVoCategory is set, even though the
            // save was declined.
            Assert.True(TypeLibrary.IsCategorised(mail));
        }

        [Fact]
        public void Saved_before_is_found_by_message_id_else_by_sender_recipients_subject_and_date()
        {
            MailItem mail = Mail("Payment plan offer", false);
            Func<bool> saved = () => TypeLibrary.CheckIfSaved(ConnectionString, mail).Rows.Count > 0;
            Assert.True(saved());
            // Changing only the subject keeps the mail found, because the message ID still
            // matches.
            mail.Subject = "Payment plan offer, revised";
            Assert.True(saved());
            mail.PropertyAccessor.SetProperty(Mailbox.MessageIdTag, "<another@coastal.example>");
            // With a new message ID and a changed subject, nothing matches.
            Assert.False(saved());
            mail.Subject = "Payment plan offer";
            // With the subject restored, the mail is found again even though its message ID is
            // new. This shows the fallback match on sender, recipients, subject and date.
            Assert.True(saved());
            // The per-file check finds the mail under COAST03 only.
            Assert.True(TypeLibrary.CheckIfSavedToFile(mail, ConnectionString, "COAST03"));
            Assert.False(TypeLibrary.CheckIfSavedToFile(mail, ConnectionString, "ACME01"));
        }

        [Fact]
        public void DocumentLog_is_kept_unless_SUPPRESS_DOCLOG_is_set()
        {
            string strDB2 = new SqlConnectionStringBuilder(ConnectionString) { InitialCatalog = "DB2" }.ConnectionString;
            DocumentLog.DocumentLogAdd(strDB2, 501, 0, 10, "Accounts", "'14/12/2026'", "TRUST01", "JS", "2", "Email", "txt", "");
            // The DB2 database is expected to keep no DocLog row for the same call.
            Assert.Empty(TypeLibrary.SQLSelect(strDB2, "SELECT * FROM DocLog").Rows);
            DocumentLog.DocumentLogAdd(ConnectionString, 501, 0, 10, "Accounts", "'14/12/2026'", "ACME01", "JS", "2", "Email", "txt", "");
            // The quoted, day-first date string passed in is stored as a date value.
            Assert.Equal(new DateTime(2026, 12, 14), Sql("SELECT DOCUMENT_DATE_AFTER FROM DocLog WHERE ITEM_ID_AFTER = 501").Rows[0][0]);
        }

        [Fact]
        public void ReadINIFile_reads_a_key_only_within_its_own_section()
        {
            string strPath = Path.Combine(Root, "sections.ini");
            // "Path" appears in both SERVER and USER, so a match that ignored sections would
            // return the wrong value.
            File.WriteAllLines(strPath, new[] { "[SERVER]", "Path=/server", "[USER]", "Name=jsmith", "Path=/users", "[MODULES]", "ContactPath=/c/x.exe" });
            Assert.Equal("/users", TypeLibrary.ReadINIFile(strPath, "USER", "Path"));
            Assert.Equal("/server", TypeLibrary.ReadINIFile(strPath, "SERVER", "Path"));
            // "Name" exists only under USER, and a missing section also gives "".
            Assert.Equal("", TypeLibrary.ReadINIFile(strPath, "SERVER", "Name"));
            Assert.Equal("", TypeLibrary.ReadINIFile(strPath, "OTHER", "Path"));
        }

        [Fact]
        public void SetLookupOrder_follows_the_INI_and_falls_back_to_the_default_order()
        {
            string strPath = Path.Combine(Root, "lookup.ini");
            File.WriteAllLines(strPath, new[] { "[DB1 LG_FILE]", "0_Line=Matter", "1_Line=", "2_Line=Search Value", "[DB1 LG_CONTACT]", "0_Line=Search Value" });
            // The blank 1_Line entry is skipped, and for File_Code "Code" is added after the
            // listed entries.
            Assert.Equal(new[] { "Matter", "Search Value", "Code" }, TypeLibrary.SetLookupOrder("File_Code", strPath, "DB1"));
            // The contact section gives only "Search Value", with nothing added.
            Assert.Equal(new[] { "Search Value" }, TypeLibrary.SetLookupOrder("User_Code", strPath, "DB1"));
            // DB2 has no section in the file, so the default order is used.
            Assert.Equal(new[] { "Code", "Search Value", "Matter", "Third Party" }, TypeLibrary.SetLookupOrder("File_Code", strPath, "DB2"));
        }

        [Fact]
        public void Lookup_lists_archived_files_or_active_users()
        {
            // Opens fLookup for the given type and status, then reads each grid row as
            // "Code=Search Value".
            Func<string, string, string[]> lookup = (strType, strStatus) =>
            {
                string[] codes = null;
                Ui.Run(() =>
                {
                    fLookup form = new fLookup { strConnectionString = ConnectionString, strFileStatus = strStatus, arrLookupOrder = new List<string> { "Search Value" } };
                    form.LookupType(strType);
                    codes = Get<DataGridView>(form, "grdLookup").Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Code"].Value + "=" + r.Cells["Search Value"].Value).ToArray();
                    form.Dispose();
                });
                return codes;
            };
            // Status "0" lists only OLD05.
            Assert.Equal(new[] { "OLD05=Old Mill Co" }, lookup("File_Code", "0"));
            // With no status given, the user lookup lists the three users.
            Assert.Equal(new[] { "JS=Jane Smith", "MB=Mark Brown", "TK=Tom King" }, lookup("User_Code", null));
        }

        [Fact]
        public void ProcessString_doubles_quotes_and_RemoveIllegalChar_replaces_what_a_file_name_cannot_hold()
        {
            Assert.Equal("O''Brien''s", TypeLibrary.ProcessString("O'Brien's"));
            Assert.Equal("", TypeLibrary.ProcessString(null));
            // Each of the nine characters shown is replaced by an underscore.
            Assert.Equal("a_b_c_d_e_f_g_h_i_j", TypeLibrary.RemoveIllegalChar("a\\b/c:d*e?f\"g<h>i|j"));
        }

        [Fact]
        public void SaveUserXML_is_read_back_by_GetStoredUserLogin_as_is_a_plain_password_stored_before()
        {
            string strFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Dradevo\\Outlook Addin\\";
            // The password includes XML-special characters, so the round trip has to escape them
            // and read them back unchanged.
            TypeLibrary.SaveUserXML(strFolder, strFolder + "User.xml", "jsmith", "p&<'\">", "DB2", "false");
            Ui.Run(() =>
            {
                fOutlook form = new fOutlook();
                // The call returns false here but still fills the user name, password and database
                // controls.
                Assert.False(form.GetStoredUserLogin());
                Assert.Equal(new object[] { "jsmith", "p&<'\">", "DB2" }, new[] { Get<TextBox>(form, "edtUserName").Text, Get<TextBox>(form, "edtPassword").Text, Get<ComboBox>(form, "cboDatabases").SelectedValue });
                // a login stored before the password was protected
                File.WriteAllText(strFolder + "User.xml", "<User><UserName>jsmith</UserName><Password>p&amp;1</Password><Database>DB1</Database><LoggedIn>false</LoggedIn></User>");
                Assert.False(form.GetStoredUserLogin());
                // The stored "p&amp;1" is read back as "p&1", so a password stored as plain text
                // before is still read.
                Assert.Equal("p&1", Get<TextBox>(form, "edtPassword").Text);
                form.Dispose();
            });
        }
    }
}
