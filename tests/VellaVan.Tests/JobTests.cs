/*
 * Drives the add-in's main form, ribbon buttons and startup handler from end to end, and judges
 * each job by what ends up in the database tables, the document share, the mail items and the
 * message boxes. Each test calls Login first to seed preferences, then does its UI work inside
 * Ui.Run. Dialogs go through a Modal, which is given the answers to use, records the message texts
 * in Boxes and, through On, acts on a form of a given type when that form opens. SaveFromRibbon
 * and FileAs are the shared save path: select, press the ribbon button, fill the Save tab, save,
 * and read the result label. Results are read back with Sql and LastItemId, so the newest ITEM_ID
 * is taken as the row the save just wrote.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Xunit;
using Application = System.Windows.Forms.Application;
using static VellaVan.Tests.AddIn;

namespace VellaVan.Tests
{
    // One short test a job, through the add-in as the host starts it
    public class JobTests
    {
        /// <summary>
        /// Logs in with a wrong password and then the right one, checks the lists loaded after
        /// login, and checks that a preference changed on the form survives a logout and a new
        /// form.
        /// </summary>
        [Fact]
        public void Settings_logs_in_and_out_and_reads_saved_preferences_back()
        {
            // The seeded values are the ones read back below: Yes shows in cboLeaveFileCode, and
            // folder node 3 is selected in treeSettingsFolders.
            Login(false, "Outlook_LeaveFileCode", "Yes", "Outlook_DocFolder", 3);
            Ui.Run(() =>
            {
                fOutlook form = new fOutlook();
                // The settings tab is chosen before Show so that the login controls are the ones
                // this test drives.
                form.SetActiveTab(fOutlook.TAB_NAMES.SETTINGS_TAB, true, "");
                form.Show();
                Set(form, "edtUserName", "jsmith");
                Set(form, "edtPassword", "wrong");
                // The Modal covers only the failed attempt, and its Boxes must hold exactly the
                // one failure message.
                using (Modal modal = new Modal())
                {
                    Click(form, "btnLogin");
                    Assert.Equal(new[] { "Login failed" }, modal.Boxes);
                }
                // A failed login leaves the caption at &Login. The ampersand marks the keyboard
                // mnemonic.
                Assert.Equal("&Login", Get<Button>(form, "btnLogin").Text);

                Set(form, "edtPassword", "secret");
                Click(form, "btnLogin");
                // After a good login the same button becomes Log Out, and the later Click on it
                // relies on that.
                Assert.Equal("&Log Out", Get<Button>(form, "btnLogin").Text);
                // The user file saved under the roaming application data folder must not contain
                // the password as it was typed.
                Assert.DoesNotContain("secret", File.ReadAllText(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Dradevo\\Outlook Addin\\User.xml"));
                Assert.Equal("Yes", Get<ComboBox>(form, "cboLeaveFileCode").Text);
                // These lists are filled only after login. The file codes come back as a DataTable
                // bound to the combo, so they are read from its rows.
                Assert.Equal(new[] { "Agreement", "Correspondence", "Email", "Memo" }, Get<ComboBox>(form, "cboSettingsDocumentType").Items.Cast<string>());
                TreeNode nodeRoot = Get<TreeView>(form, "treeSettingsFolders").Nodes[0];
                Assert.Equal("Documents", nodeRoot.Text);
                Assert.Equal(new[] { "Agreements", "Correspondence" }, nodeRoot.Nodes.Cast<TreeNode>().Select(n => n.Text));
                // Folder node names are folder ids, so the name 3 matches the folder preference
                // seeded above.
                Assert.Equal("3", Get<TreeView>(form, "treeSettingsFolders").SelectedNode.Name);
                Assert.Equal(new[] { "ACME01", "BAKER02", "COAST03", "DELTA04" }, ((DataTable)Get<ComboBox>(form, "cboFileCode").DataSource).Rows.Cast<DataRow>().Select(r => r["FILE_CODE"]));

                // The choice is changed, the tabs are switched away and back, and the user logs
                // out. The second form must still show Yes after logging in again.
                Set(form, "cboSaveAllEmails", "Yes");
                Click(form, "btnAboutTab");
                Click(form, "btnSettingsTab");
                // Clearing the tree selection shows that logout works when no folder is chosen.
                Get<TreeView>(form, "treeSettingsFolders").SelectedNode = null;
                Click(form, "btnLogin");
                Assert.Equal("&Login", Get<Button>(form, "btnLogin").Text);
                form.Close();

                // A new form starts logged out, so its first click logs in and reloads the
                // preferences.
                form = new fOutlook();
                form.SetActiveTab(fOutlook.TAB_NAMES.SETTINGS_TAB, true, "");
                form.Show();
                Assert.Equal("&Login", Get<Button>(form, "btnLogin").Text);
                Click(form, "btnLogin");
                Assert.Equal("Yes", Get<ComboBox>(form, "cboSaveAllEmails").Text);
                form.Close();
            });
        }
    
        // Saves the mail from the ribbon's Save Email, with the Save tab filled in by fill; returns what the tab said
        private static string SaveFromRibbon(MailItem mail, Action<fOutlook> fill, params DialogResult[] answers)
        {
            // The lambda captures this variable so the label text read on the UI thread can be
            // returned. It stays null if the Save form never opens.
            string strSaved = null;
            Ui.Run(() =>
            {
                // The ribbon button acts on the explorer selection, so clearing it first leaves
                // this mail as the only item chosen.
                App.ActiveExplorer().ClearSelection();
                App.ActiveExplorer().AddToSelection(mail);
                // answers go to the Modal for any message boxes the save raises. The handler must
                // finish everything, including Close, inside PerformClick, because the Modal is
                // disposed when the using block ends.
                using (new Modal(answers).On<fOutlook>(f =>
                {
                    fill(f);
                    Click(f, "btnSaveEmail");
                    // The label is read before Close. Callers compare it with texts such as Email
                    // saved successfully, or with empty text when nothing was saved.
                    strSaved = Get<Label>(f, "lblSaveComplete").Text;
                    f.Close();
                }))
                {
                    Globals.Ribbons.ribOutlook.btnSaveEmail.PerformClick();
                }
            });
            return strSaved;
        }

        /// <summary>
        /// Fills the fields every save needs: the file code, the Email document type, and the
        /// folder node whose Name is strFolderId, searched through all tree levels. Find returns an
        /// empty array when no node has that name, so [0] throws for an unknown id.
        /// </summary>
        private static void FileAs(fOutlook form, string strFileCode, string strFolderId = "3")
        {
            Set(form, "cboFileCode", strFileCode);
            Set(form, "cboSaveDocumentType", "Email");
            TreeView tree = Get<TreeView>(form, "treeSaveFolders");
            tree.SelectedNode = tree.Nodes.Find(strFolderId, true)[0];
        }

        /// <summary>
        /// Saves a seeded email with its attachments, then checks the item row, the .msg file, the
        /// email row, the log, the review and the marks left on the mail.
        /// </summary>
        [Fact]
        public void Save_email_with_all_attachments()
        {
            // Folder 3 is seeded so that the Save tab opens with it already selected, which the
            // first assertion in the fill checks.
            Login(true, "Outlook_DocFolder", 3);
            MailItem mail = Mail("ACME01 signed lease");
            string strSaved = SaveFromRibbon(mail, f =>
            {
                Assert.Equal("3", Get<TreeView>(f, "treeSaveFolders").SelectedNode.Name);
                FileAs(f, "ACME01");
                // Choosing a reviewer produces the dcReviews row checked at the end.
                Set(f, "cboReviewer", "MB");
            });

            Assert.Equal("Email saved successfully", strSaved);
            DataRow item = Sql("SELECT * FROM dcItems WHERE ITEM_ID = @p0", LastItemId()).Rows[0];
            int intId = item.Field<int>("ITEM_ID");
            // The saved name gets the attachment count added, so two attachments give the subject
            // followed by (2 Attachments).
            Assert.Equal(mail.Subject + " (2 Attachments)", item["NAME"]);
            // CREATED is a fixed expected value, not the save time, so it is taken from the mail
            // itself.
            Assert.Equal(new DateTime(2026, 12, 10, 9, 15, 0), item["CREATED"]);
            Assert.Equal("\\DB1\\" + DateTime.Now.Year + "\\" + DateTime.Now.Month + "\\ACME01\\" + intId + ".msg", item["DOC_PATH"]);
            // DOC_PATH is relative to the Docs root. The saved file's text must name the
            // attachment.
            Assert.Contains("Attachment: Schedule.txt", File.ReadAllText(Docs + item["DOC_PATH"]));
            DataRow email = Sql("SELECT * FROM dcItemsEmail WHERE ITEM_ID = @p0", intId).Rows[0];
            // MESSAGEID must equal the mail's property read through the mailbox's MessageIdTag,
            // which ties the stored row back to the mail.
            Assert.Equal(new object[] { "legal@acme.example", mail.Subject, 2, mail.PropertyAccessor.GetProperty(OutlookHost.Mailbox.MessageIdTag) },
                new[] { email["EMAIL_FROM"], email["SUBJECT"], email["ATTACHMENT_COUNT"], email["MESSAGEID"] });
            // Each save writes exactly one ADDIN log row. A second row would mean the save ran
            // twice.
            Assert.Single(Sql("SELECT * FROM DocLog WHERE ACTION = 'ADDIN' AND ITEM_ID_AFTER = @p0", intId).Rows);
            Assert.Equal("MB", Sql("SELECT REQUESTEE FROM dcReviews WHERE DOC_ID = @p0", intId).Rows[0][0]);
            // The mail is marked as saved in two ways: a user property holding 1 and its category.
            // The startup test checks the category as well.
            Assert.Equal("1", mail.UserProperties.Find("DradeVoSaved").Value);
            Assert.True(TypeLibrary.IsCategorised(mail));
        }

        /// <summary>
        /// Saves only the body. The stored file must name no attachment, a copy with no attachments
        /// ends up in Deleted Items, and the original keeps all three.
        /// </summary>
        [Fact]
        public void Save_email_without_attachments()
        {
            Login();
            MailItem mail = Mail("ACME01 signed lease");
            Assert.Equal("Email saved successfully", SaveFromRibbon(mail, f =>
            {
                FileAs(f, "ACME01");
                Set(f, "cboSaveEmailChoice", "Without Attachments");
            }));

            DataRow item = Sql("SELECT * FROM dcItems WHERE ITEM_ID = @p0", LastItemId()).Rows[0];
            Assert.Equal(mail.Subject, item["NAME"]);
            Assert.DoesNotContain("Attachment:", File.ReadAllText(Docs + item["DOC_PATH"]));
            // Single throws unless exactly one deleted mail has this subject, so a copy left over
            // from another save would fail here.
            MailItem copy = App.GetNamespace("MAPI").GetDefaultFolder(OlDefaultFolders.olFolderDeletedItems).Items.OfType<MailItem>().Single(m => m.Subject == mail.Subject);
            Assert.Equal(0, copy.Attachments.Count);
            Assert.Equal(3, mail.Attachments.Count);
        }

        /// <summary>
        /// Saves one attachment as a document of its own: the name comes from the file, the
        /// extension has no dot, the content is identical to the source, and no email row is
        /// written.
        /// </summary>
        [Fact]
        public void Save_one_attachment()
        {
            Login();
            MailItem mail = Mail("ACME01 signed lease");
            Assert.Equal("Attachment saved successfully", SaveFromRibbon(mail, f =>
            {
                FileAs(f, "ACME01");
                Set(f, "cboSaveEmailChoice", "Attachment: Schedule.txt");
            }));

            DataRow item = Sql("SELECT * FROM dcItems WHERE ITEM_ID = @p0", LastItemId()).Rows[0];
            Assert.StartsWith("Schedule", (string)item["NAME"]);
            Assert.Equal("txt", item["DOC_EXTENSION"]);
            // Root is the test data folder the attachment came from, so the two texts match only
            // if the content was copied unchanged.
            Assert.Equal(File.ReadAllText(Path.Combine(Root, "Attachments/Schedule.txt")), File.ReadAllText(Docs + item["DOC_PATH"]));
            Assert.Empty(Sql("SELECT * FROM dcItemsEmail WHERE ITEM_ID = @p0", item["ITEM_ID"]).Rows);
        }

        /// <summary>
        /// Overwrites item 1 with an attachment, first in place and then as a new version, and then
        /// tries a document whose folder is absent from the share.
        /// </summary>
        [Fact]
        public void Overwrite_a_document_plainly_and_as_a_new_version()
        {
            Login();
            // This is item 1's file on the share, and both overwrites below replace it.
            string strPath = Docs + "/DB1/2026/11/ACME01/1.txt";
            string strLease = File.ReadAllText(Path.Combine(Root, "Attachments/Lease.txt"));
            // overwrite fetches the seeded lease email again each time, saves its Lease.txt
            // attachment over the given item id with the new-version box set as asked, and returns
            // the result text.
            Func<string, bool, string> overwrite = (strId, bNewVersion) => SaveFromRibbon(Mail("ACME01 signed lease"), f =>
            {
                FileAs(f, "ACME01");
                Set(f, "cboSaveEmailChoice", "Attachment: Lease.txt");
                Set(f, "edtOverwriteDocument", strId);
                Get<CheckBox>(f, "chkOverwriteAsNewVersion").Checked = bNewVersion;
            });

            // A plain overwrite replaces the file and logs one OVERWRITE row, but DOC_VERSION
            // stays at 1.
            Assert.Equal("Document overwritten successfully", overwrite("1", false));
            Assert.Equal(strLease, File.ReadAllText(strPath));
            Assert.Single(Sql("SELECT * FROM DocLog WHERE ACTION = 'OVERWRITE' AND ITEM_ID_AFTER = 1").Rows);
            Assert.Equal(1, Sql("SELECT DOC_VERSION FROM dcItems WHERE ITEM_ID = 1").Rows[0][0]);

            // The current file is given known text so that the new-version overwrite can be seen
            // moving it aside.
            File.WriteAllText(strPath, "version one");
            // As a new version, the old file is kept as 1.1.txt and the item goes from version 1
            // to 2. A dcVersions row records version 1 with that path and the user code.
            Assert.Equal("Document overwritten successfully", overwrite("1", true));
            Assert.Equal(strLease, File.ReadAllText(strPath));
            Assert.Equal("version one", File.ReadAllText(Docs + "/DB1/2026/11/ACME01/1.1.txt"));
            Assert.Equal(2, Sql("SELECT DOC_VERSION FROM dcItems WHERE ITEM_ID = 1").Rows[0][0]);
            DataRow version = Sql("SELECT * FROM dcVersions WHERE ITEM_ID = 1").Rows[0];
            Assert.Equal(new object[] { 1, "\\DB1\\2026\\11\\ACME01\\1.1.txt", "JS" }, new[] { version["DOC_VERSION"], version["DOC_PATH"], version["USER_CODE"] });

            // A document whose folder is gone from the share: the attachment can't be saved there, and nothing changes
            TypeLibrary.SQLNonQuery(ConnectionString, "INSERT INTO dcItems (FILE_CODE, NODE_ID, NAME, OWNER, DOC_PATH, DOC_EXTENSION) VALUES ('ACME01', 4, 'Moved Lease', 'JS', '\\DB1\\2026\\11\\MOVED\\9.txt', 'txt')");
            // LastItemId gives the id of the row just inserted. An empty result means the save
            // reported no success.
            Assert.Equal("", overwrite(LastItemId().ToString(), false));
        }

        /// <summary>
        /// Bulk saves the seeded email's attachments as separate items. It then checks that the
        /// bulk-attachment label shows after an attachment choice on the previous email.
        /// </summary>
        [Fact]
        public void Bulk_save_the_attachments_of_an_email()
        {
            Login();
            // Items with an id above intBefore are the ones this save adds.
            int intBefore = LastItemId();
            Assert.Equal("2 attachments saved", SaveFromRibbon(Mail("ACME01 signed lease"), f =>
            {
                FileAs(f, "ACME01");
                Set(f, "cboSaveEmailChoice", "Bulk save Attachments");
            }));
            // Each name is cut at its first space, so only the attachment's base name is compared,
            // whatever suffix the save adds. Ordering by NAME keeps the sequence fixed.
            Assert.Equal(new[] { "Lease", "Schedule" }, Sql("SELECT NAME FROM dcItems WHERE ITEM_ID > @p0 ORDER BY NAME", intBefore).Rows.Cast<DataRow>().Select(r => ((string)r[0]).Split(' ')[0]));

            // Named after each attachment, after a fourth attachment of the email viewed before was chosen
            Login(true, "Outlook_CustomSaveNamePrefix", "Subject/Attachment Name");
            MailItem first = Mail("ACME01 signed lease");
            // Adding this file gives the first email a fourth attachment that the second email
            // does not have.
            first.Attachments.Add(Path.Combine(Root, "Attachments/logo.png"));
            Ui.Run(() =>
            {
                // SaveForm is given two emails, so Next Email has somewhere to go.
                fOutlook form = SaveForm(first, Mail("ACME01 signed lease"));
                Set(form, "cboSaveEmailChoice", "Attachment: logo.png");
                // Choosing logo.png, moving to the next email and then picking bulk save must make
                // lblSelectBulkAttachment visible.
                Click(form, "btnNextEmail");
                Set(form, "cboSaveEmailChoice", "Bulk save Attachments");
                Assert.True(Get<Label>(form, "lblSelectBulkAttachment").Visible);
                form.Close();
            });
        }
    
        /// <summary>
        /// Bulk saves the Invoice emails plus one more mail three times, pressing the ConfirmSave
        /// dialog's third, second and first buttons in turn, and checks what each answer stores.
        /// </summary>
        [Fact]
        public void Bulk_save_several_emails_answering_Cancel_Save_New_and_Save_All_for_those_saved_before()
        {
            Login();
            // bulkSave opens the Save form on the mails, files them all under one code, clicks the
            // named ConfirmSave button when that dialog opens, and returns the result label text.
            Func<string, List<MailItem>, string> bulkSave = (strButton, mails) =>
            {
                string strResult = null;
                Ui.Run(() =>
                {
                    fOutlook form = SaveForm(mails.ToArray());
                    Assert.True(Get<Button>(form, "btnBulkSave").Enabled);
                    FileAs(form, "COAST03");
                    using (new Modal().On<Models.ConfirmSave>(c => Click(c, strButton)))
                        Click(form, "btnBulkSave");
                    strResult = Get<Label>(form, "lblSaveComplete").Text;
                    form.Close();
                });
                return strResult;
            };
            // select builds a new list on each call: every mail whose subject starts with Invoice,
            // followed by the Payment plan offer mail.
            Func<List<MailItem>> select = () => Mails().Where(m => m.Subject.StartsWith("Invoice")).Concat(new[] { Mail("Payment plan offer", false) }).ToList();
            int intBefore = LastItemId();

            // Both statements run as one batch: the option row is deleted and then inserted again
            // with 1, so logging is on for the cancelled run whether or not the row existed
            // before.
            TypeLibrary.SQLNonQuery(ConnectionString, "DELETE FROM SystemOptions WHERE NAME = 'OutlookErrorLogging' INSERT INTO SystemOptions (CATEGORY, NAME, INT_VALUE) VALUES ('Outlook', 'OutlookErrorLogging', 1)");
            List<MailItem> cancelled = select();
            // Cancel stores nothing, so the label is empty and LastItemId is unchanged. Logging is
            // switched off straight after.
            Assert.Equal("", bulkSave("btnThird", cancelled));
            TypeLibrary.SQLNonQuery(ConnectionString, "UPDATE SystemOptions SET INT_VALUE = 0 WHERE NAME = 'OutlookErrorLogging'");
            Assert.Equal(intBefore, LastItemId());
            string[] log = File.ReadAllLines(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Dradevo\\Outlook Addin\\OutlookLog.txt");
            // While logging was on, the log file got an Email Subject line for every cancelled
            // mail.
            Assert.All(cancelled, m => Assert.Contains("Email Subject: " + m.Subject, log));

            List<MailItem> mails = select();
            // This answer stores only the two Invoice mails, in order. The third mail gets no new
            // row but is still categorised.
            Assert.Equal("Emails saved successfully", bulkSave("btnSecond", mails));
            Assert.Equal(mails.Take(2).Select(m => m.Subject), Sql("SELECT NAME FROM dcItems WHERE ITEM_ID > @p0 ORDER BY ITEM_ID", intBefore).Rows.Cast<DataRow>().Select(r => r[0]));
            Assert.True(TypeLibrary.IsCategorised(mails[2]));

            intBefore = LastItemId();
            // This answer stores every mail, so three items are added and the repeated name gets a
            // (2) suffix.
            Assert.Equal("Emails saved successfully", bulkSave("btnFirst", select()));
            Assert.Equal(3, LastItemId() - intBefore);
            Assert.Equal("Payment plan offer (2)", Sql("SELECT NAME FROM dcItems WHERE ITEM_ID = @p0", LastItemId()).Rows[0][0]);
        }

        /// <summary>
        /// Steps the multi-email Save form forward and back, checking the heading, the subject, the
        /// attachment count and which navigation buttons are enabled.
        /// </summary>
        [Fact]
        public void Next_and_previous_email()
        {
            Login();
            List<MailItem> mails = Mails().Take(3).ToList();
            Ui.Run(() =>
            {
                fOutlook form = SaveForm(mails.ToArray());
                // viewing joins the shown state into one string. Its last two words are the
                // Enabled flags of Previous and Next, so False True means the first of several
                // emails.
                Func<string> viewing = () => Get<Label>(form, "lblBulkSaveHeading").Text + " | " + Get<Label>(form, "lblSubject").Text + " | " + Get<Label>(form, "lblAttachments").Text
                    + " | " + Get<Button>(form, "btnPreviousEmail").Enabled + " " + Get<Button>(form, "btnNextEmail").Enabled;
                Assert.Equal("Bulk Save Emails - Viewing Email 1 of 3 | " + mails[0].Subject + " | 2 Attachments | False True", viewing());
                Click(form, "btnNextEmail");
                Assert.Equal("Bulk Save Emails - Viewing Email 2 of 3 | " + mails[1].Subject + " | 0 Attachments | True True", viewing());
                // Moving to an email puts that email's subject into the save name.
                Assert.Equal(mails[1].Subject, Get<TextBox>(form, "edtSaveName").Text);
                Click(form, "btnNextEmail");
                Assert.Equal("Bulk Save Emails - Viewing Email 3 of 3 | " + mails[2].Subject + " | 0 Attachments | True False", viewing());
                // Going back from the last email returns to 2 of 3.
                Click(form, "btnPreviousEmail");
                Assert.StartsWith("Bulk Save Emails - Viewing Email 2 of 3", viewing());
                form.Close();
            });
        }

        /// <summary>
        /// With an appointment selected, Save Email opens the appointment panel showing the
        /// subject, start, end, default file code and owner.
        /// </summary>
        [Fact]
        public void Appointment_shows_its_details_default_file_code_and_owner()
        {
            Login(true, "Outlook_DefaultFileCode_FileCode", 1);
            // OfType keeps only appointments from the default calendar, and First takes the first
            // of them.
            AppointmentItem appointment = App.GetNamespace("MAPI").GetDefaultFolder(OlDefaultFolders.olFolderCalendar).Items.OfType<AppointmentItem>().First();
            Ui.Run(() =>
            {
                App.ActiveExplorer().ClearSelection();
                App.ActiveExplorer().AddToSelection(appointment);
                App.ActiveExplorer().AddToSelection(new object());   // a task: neither an email nor an appointment
                using (new Modal().On<fOutlook>(f =>
                {
                    Assert.True(Get<Panel>(f, "pnlSaveAppointment").Visible);
                    // The expected times use the form's own format, with two spaces between the
                    // date and the time.
                    Assert.Equal(new[] { "COAST03 mediation", "16/12/2026  10:00 AM", "16/12/2026  12:30 PM", "COAST03", "JS" },
                        new[] { "lblAppSubject", "lblAppStart", "lblAppEnd", "cboAppFileCode", "cboAppOwner" }.Select(c => Get<Control>(f, c).Text));
                    f.Close();
                }))
                {
                    Globals.Ribbons.ribOutlook.btnSaveEmail.PerformClick();
                }
            });
        }

        /// <summary>
        /// Attaching needs an open new email. Without one the ribbon shows a message; with one it
        /// opens a lookup for finding and attaching a stored document.
        /// </summary>
        [Fact]
        public void Attach_a_stored_document_to_a_new_email()
        {
            Login();
            // The Modal is created outside Ui.Run so that its Boxes can still be read after the
            // run ends.
            Modal noEmail = new Modal();
            Ui.Run(() =>
            {
                using (noEmail)
                    Globals.Ribbons.ribOutlook.btnAttachDocument.PerformClick();
            });
            Assert.Equal(new[] { "Please open a new email to attach a document to." }, noEmail.Boxes);
            // Display opens an inspector for the new mail, which the second press of the attach
            // button works with.
            MailItem mail = App.CreateItem(OlItemType.olMailItem);
            mail.Display();
            Ui.Run(() =>
            {
                using (new Modal().On<fOutlook>(f =>
                {
                    ucAttachDocument uc = Get<ucAttachDocument>(f, "ucAttachDocument");
                    DataGridView grid = Get<DataGridView>(uc, "grdDocLookup");
                    Set(uc, "cboFileCode", "ACME01");
                    // Filtering by file code lists both stored documents. Sorting makes the check
                    // independent of grid order.
                    Assert.Equal(new[] { "Signed Lease", "Warehouse Lease" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["NAME"].Value).OrderBy(n => n));
                    // Part of a name narrows the grid to the one matching document.
                    Set(uc, "edtName", "ware");
                    Assert.Equal(1, grid.Rows.Count);
                    // Checked enables the To date. The first date empties the grid and the date
                    // one day later brings the document back; DoEvents lets the picker's events
                    // refilter the grid before the count is read.
                    Get<DateTimePicker>(uc, "cboCreatedDateTo").Checked = true;
                    Get<DateTimePicker>(uc, "cboCreatedDateTo").Value = new DateTime(2026, 11, 1);
                    Application.DoEvents();
                    Assert.Equal(0, grid.Rows.Count);
                    Get<DateTimePicker>(uc, "cboCreatedDateTo").Value = new DateTime(2026, 11, 2);
                    Application.DoEvents();
                    grid.Rows[0].Selected = true;
                    // The selected row is attached to the open email. Changing the file code and
                    // clearing the name must then leave the grid empty.
                    Click(uc, "btnAttach");
                    Set(uc, "cboFileCode", "BAKER02");
                    Set(uc, "edtName", "");
                    Assert.Equal(0, grid.Rows.Count);
                    f.Close();
                }))
                {
                    Globals.Ribbons.ribOutlook.btnAttachDocument.PerformClick();
                }
            });
            // The inspector is closed once the lookup is done, and the attachment stays on the
            // mail item.
            App.ActiveInspector().Close();

            // Outlook attachment collections start at 1, so [1] is the first attachment. Its file
            // name is the document name plus the stored extension.
            Assert.Equal("Warehouse Lease.txt", mail.Attachments[1].FileName);
            mail.Attachments[1].SaveAsFile(Path.Combine(Root, "attached.txt"));
            // The attachment, saved back out, must match item 1's stored file.
            Assert.Equal(File.ReadAllText(Docs + "/DB1/2026/11/ACME01/1.txt"), File.ReadAllText(Path.Combine(Root, "attached.txt")));
        }

        /// <summary>
        /// Opening the file code dropdown brings up fLookup. A search narrows it to one row, and OK
        /// puts that row's code into the combo.
        /// </summary>
        [Fact]
        public void File_code_lookup_returns_the_chosen_code()
        {
            Login();
            Ui.Run(() =>
            {
                fOutlook form = SaveForm(Mail("Site meeting"));
                using (new Modal().On<fLookup>(l =>
                {
                    Set(l, "edtSearch", "builders");
                    Assert.Equal(1, Get<DataGridView>(l, "grdLookup").Rows.Count);
                    Click(l, "btnOK");
                }))
                {
                    // The dropdown is opened and DoEvents runs inside the Modal's block, so the
                    // lookup is answered before the Modal is disposed.
                    Get<ComboBox>(form, "cboFileCode").DroppedDown = true;
                    Application.DoEvents();
                }
                Assert.Equal("DELTA04", Get<ComboBox>(form, "cboFileCode").Text);
                form.Close();
            });
        }

        [Fact]
        public void Default_file_code_from_each_option()
        {
            // defaultFileCode logs in with the given preference pairs, opens the Save form on one
            // mail and returns its code. It adds (more than one) when the several-matches label
            // shows.
            Func<MailItem, object[], string> defaultFileCode = (mail, preferences) =>
            {
                Login(true, preferences);
                string strFileCode = null;
                Ui.Run(() =>
                {
                    fOutlook form = SaveForm(mail);
                    strFileCode = Get<ComboBox>(form, "cboFileCode").Text + (Get<Label>(form, "lblEmailDefaultFileCodeMatch").Visible ? " (more than one)" : "");
                    form.Close();
                });
                return strFileCode;
            };
            MailItem lease = Mail("ACME01 signed lease"), site = Mail("Site meeting"), invoice = Mail("Invoice query"), other = Mail("Payment plan");
            other.SenderEmailAddress = "counsel@lawyers.example";

            Assert.Equal("ACME01", defaultFileCode(lease, new object[] { "Outlook_DefaultFileCode_FileCode", 1 }));
            Assert.Equal("ACME01", defaultFileCode(lease, new object[] { "Outlook_DefaultFileCode_FileEmail", 1 }));
            Assert.Equal("COAST03", defaultFileCode(invoice, new object[] { "Outlook_DefaultFileCode_AttachContactEmail", 1 }));
            // Several matches leave the combo empty and show the label, so only the suffix comes
            // back.
            Assert.Equal(" (more than one)", defaultFileCode(site, new object[] { "Outlook_DefaultFileCode_AttachContactEmail", 1 }));
            Assert.Equal("COAST03", defaultFileCode(other, new object[] { "Outlook_DefaultFileCode_AttachContactRepEmail", 1 }));
            // The same mail gives the last file code used while FileEmail is on, and nothing when
            // the option is None.
            Assert.Equal("BAKER02", defaultFileCode(site, new object[] { "Outlook_DefaultFileCode_FileEmail", 1, "Outlook_LastFileCode", "BAKER02" }));
            Assert.Equal("", defaultFileCode(site, new object[] { "Outlook_LastFileCode", "BAKER02", "Outlook_DefaultFileCodeOption", "None" }));
        }

        /// <summary>
        /// Checks for an update against the local Outlook.xml, first with the version it holds and
        /// then with a higher one, answering No to the prompt.
        /// </summary>
        [Fact]
        public void Check_for_update_with_and_without_a_newer_version()
        {
            string strXml = Path.Combine(Root, "Library/Office DLLs/Outlook.xml");
            string strDll = typeof(fOutlook).Assembly.Location;
            Func<string[]> check = () =>
            {
                // DialogResult.No answers the update prompt, and Boxes keeps the texts shown so
                // the caller can compare them.
                Modal modal = new Modal(DialogResult.No);
                Ui.Run(() =>
                {
                    fOutlook form = new fOutlook();
                    form.SetActiveTab(fOutlook.TAB_NAMES.ABOUT_TAB, true, "");
                    form.Show();
                    using (modal)
                        Click(form, "btnCheckForUpdate");
                    form.Close();
                });
                return modal.Boxes.ToArray();
            };

            Assert.Equal(new[] { "No new version of the Addin found locally." + Environment.NewLine + "(Unable to check online for update due to internet restrictions.)" }, check());

            string strOriginal = File.ReadAllText(strXml);
            File.WriteAllText(strXml, strOriginal.Replace("<OutlookVersion>1.0.0.0", "<OutlookVersion>1.2.0.0"));
            try
            {
                Assert.Equal(new[] { "Do you want to update to version 1.2.0.0 now?" }, check());
            }
            finally
            {
                File.WriteAllText(strXml, strOriginal);
            }
            // After the No answer, the add-in assembly must still be in place, and its folder must
            // hold no file matching VellaVan *.
            Assert.True(File.Exists(strDll));
            Assert.Empty(Directory.GetFiles(Path.GetDirectoryName(strDll), "VellaVan *"));
        }

        /// <summary>
        /// Runs the add-in's startup handler with the scan preference set to 1, 2 and 0. Only 1
        /// categorises the first mail, and the second mail is not categorised even then.
        /// </summary>
        [Fact]
        public void Startup_gives_the_Inbox_emails_saved_before_the_category()
        {
            Func<int, MailItem[]> startup = intScan =>
            {
                Login(true, "Outlook_ScanReadEmails", intScan);
                MailItem[] mails = { Mail("Payment plan offer", false), Mail("Site meeting", false) };
                Ui.Run(() =>
                {
                    // The private startup handler is invoked by reflection on the loaded add-in
                    // instance with a null sender, the way the host calls it.
                    typeof(ThisAddIn).GetMethod("ThisAddIn_Startup", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(Loaded, new object[] { null, EventArgs.Empty });
                    // A delegate built for the same instance and method compares equal, so -=
                    // removes one Application_ItemSend subscription. Without it, every startup
                    // call would leave one more handler.
                    App.ItemSend -= (ApplicationEvents_11_ItemSendEventHandler)Delegate.CreateDelegate(typeof(ApplicationEvents_11_ItemSendEventHandler), Loaded, "Application_ItemSend");
                });
                return mails;
            };

            MailItem[] scanned = startup(1);
            Assert.True(TypeLibrary.IsCategorised(scanned[0]));
            Assert.False(TypeLibrary.IsCategorised(scanned[1]));
            Assert.False(TypeLibrary.IsCategorised(startup(2)[0]));
            Assert.False(TypeLibrary.IsCategorised(startup(0)[0]));
        }

        /// <summary>
        /// With Save All Emails set to Yes, sending a new email opens the Save form. Saving from it
        /// closes the form, and the mail still ends up in Sent Items.
        /// </summary>
        [Fact]
        public void Save_on_send_when_Save_All_Emails_is_Yes()
        {
            Login(true, "Outlook_SaveAllEmails", "Yes");
            MailItem mail = App.CreateItem(OlItemType.olMailItem);
            mail.Subject = "Completion statement";
            mail.Recipients.Add("legal@acme.example");
            mail.Display();
            bool bClosedItself = false;
            Ui.Run(() =>
            {
                using (new Modal().On<fOutlook>(f =>
                {
                    FileAs(f, "ACME01");
                    Click(f, "btnSaveEmail");
                    // This is read before Close, so it shows whether the save click already hid
                    // the form.
                    bClosedItself = !f.Visible;
                    f.Close();
                }))
                {
                    // Send is inside the using block because the Save form opens while Send runs.
                    mail.Send();
                }
            });

            Assert.True(bClosedItself);
            Assert.Equal("Completion statement", Sql("SELECT NAME FROM dcItems WHERE ITEM_ID = @p0", LastItemId()).Rows[0][0]);
            // The mail was still sent after being saved.
            Assert.Contains(mail, App.GetNamespace("MAPI").GetDefaultFolder(OlDefaultFolders.olFolderSentMail).Items.OfType<MailItem>());
        }
    }
}
