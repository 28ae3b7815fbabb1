/*
 * Starts one shared Outlook session with the add-in loaded, over a temporary copy of the sample
 * files and a local TDS server, and gives tests helpers to drive its mail, SQL data and forms. Ui
 * runs every Windows Forms action on a single STA thread, and the static constructor of AddIn goes
 * through it to start the add-in. The form helpers pump messages with Application.DoEvents after
 * each step, so they are meant to run on that same thread. Modal answers dialogs from a Windows
 * Forms timer, which ticks only while its creating thread pumps messages. Tests share all this
 * static state, so parallel test runs are turned off.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Application = System.Windows.Forms.Application;
using Microsoft.Office.Interop.Outlook;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Microsoft.Win32;
using OutlookHost;
using SqlServerStandIn;
using Outlook = Microsoft.Office.Interop.Outlook;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace VellaVan.Tests
{
    // The workstation, the SQL Server stand-in and the add-in, started once as the host starts them, over a
    // fresh copy of the sample workstation and data
    public static class AddIn
    {
        public static string Root, Docs, ConnectionString;
        public static Outlook.Application App;
        public static ThisAddIn Loaded;
        /// <summary>
        /// Shared by every Mails call, so the numbers keep rising through the whole run: a first
        /// call over three mails gives #1 to #3, and the next one starts at #4.
        /// </summary>
        private static int intMail;

        /// <summary>
        /// The order matters: files are copied before the server starts, and the placeholders are
        /// filled only once server.Port is known, so both control files hold the real port before
        /// the add-in starts.
        /// </summary>
        static AddIn()
        {
            string strBase = AppDomain.CurrentDomain.BaseDirectory;
            Root = Path.Combine(Path.GetTempPath(), "vellavan-" + Guid.NewGuid().ToString("N"));
            foreach (string strFile in Directory.GetFiles(Path.Combine(strBase, "Sample"), "*", SearchOption.AllDirectories))
            {
                // Cuts the sample folder off the path and keeps the leading separator, so
                // base\Sample\Server\a.mdf becomes Root\Server\a.mdf.
                string strTarget = Root + strFile.Substring(Path.Combine(strBase, "Sample").Length);
                Directory.CreateDirectory(Path.GetDirectoryName(strTarget));
                File.Copy(strFile, strTarget);
            }
            TdsServer server = new TdsServer(0, Path.Combine(Root, "data"), strBase, new Dictionary<string, string> { { "jsmith", "secret" }, { "sa", "sa" } });
            foreach (string strIni in new[] { "Workstation/Control.ini", "Server/Control.ini" })
                File.WriteAllText(Path.Combine(Root, strIni), File.ReadAllText(Path.Combine(Root, strIni)).Replace("{ROOT}", Root).Replace("{PORT}", server.Port.ToString()));
            Docs = Path.Combine(Root, "Server/Documents");
            ConnectionString = new SqlConnectionStringBuilder { DataSource = "127.0.0.1," + server.Port, InitialCatalog = "DB1", UserID = "jsmith", Password = "secret" }.ConnectionString;
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));
            Registry.SetValue(Program.RegistryKey, "WSControlPath", Path.Combine(Root, "Workstation"));
            // Locals only: this runs on the UI thread while the type is still being initialised
            Outlook.Application app = new Outlook.Application();
            IEntryPoint addin = new ThisAddIn(new Microsoft.Office.Tools.Outlook.Factory(), new HostServices(app));
            // Initialize, FinishInitialization and OnStartup run in that order on the UI thread. A
            // failure is rethrown here, which fails the type initializer, so every later use of
            // AddIn throws a TypeInitializationException.
            Ui.Run(() =>
            {
                addin.Initialize(null);
                addin.FinishInitialization();
                addin.OnStartup();
            });
            Mailbox.Load(app, Path.Combine(Root, "Mailbox.xml"));
            // The statics are assigned only after startup and the mailbox load succeed.
            App = app;
            Loaded = (ThisAddIn)addin;
        }

        // The sample mailbox, loaded again into the Inbox; each mail is new (its subject and message id made unique) unless asked not to be
        public static List<MailItem> Mails(bool bNew = true)
        {
            MAPIFolder inbox = App.GetNamespace("MAPI").GetDefaultFolder(OlDefaultFolders.olFolderInbox);
            // The count is taken before loading, so Skip keeps only the added mails, provided new
            // items follow the existing ones in Items order.
            int intBefore = inbox.Items.Count;
            Mailbox.Load(App, Path.Combine(Root, "Mailbox.xml"));
            List<MailItem> mails = inbox.Items.OfType<MailItem>().Skip(intBefore).ToList();
            if (bNew)
                foreach (MailItem mail in mails)
                {
                    intMail++;
                    // For example, a subject "Invoice" becomes "Invoice #7".
                    mail.Subject += " #" + intMail;
                    mail.PropertyAccessor.SetProperty(Mailbox.MessageIdTag, "<test-" + intMail + "@example>");
                }
            return mails;
        }

        public static MailItem Mail(string strSubject, bool bNew = true)
        {
            // StartsWith is used because new mails carry the " #n" suffix. First throws
            // InvalidOperationException if no subject matches.
            return Mails(bNew).First(m => m.Subject.StartsWith(strSubject));
        }

        // The stored login that fOutlook and the startup read, and the user's preferences, from a clean start
        public static void Login(bool bLoggedIn = true, params object[] preferences)
        {
            string strFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Dradevo\\Outlook Addin\\";
            TypeLibrary.SaveUserXML(strFolder, strFolder + "User.xml", "jsmith", "secret", "DB1", bLoggedIn ? "true" : "false");
            // Clears earlier preferences so each test starts clean.
            TypeLibrary.SQLNonQuery(ConnectionString, "DELETE FROM AddinPreferences WHERE USER_CODE = @UserCode", new[] { new SqlParameter("@UserCode", "JS") });
            // preferences holds name/value pairs. An odd count fails at i + 1, and a value that is
            // neither int nor string fails the string cast.
            for (int i = 0; i < preferences.Length; i += 2)
            {
                if (preferences[i + 1] is int intValue)
                    Models.SaveUserPreference.SavePreference(ConnectionString, (string)preferences[i], "JS", intValue);
                else
                    Models.SaveUserPreference.SavePreference(ConnectionString, (string)preferences[i], "JS", (string)preferences[i + 1]);
            }
        }

        public static DataTable Sql(string strQuery, params object[] values)
        {
            // Values are named by position, so Sql("... WHERE ITEM_ID = @p0", 5) binds 5 to @p0.
            return TypeLibrary.SQLSelect(ConnectionString, strQuery, "", values.Select((v, i) => new SqlParameter("@p" + i, v)).ToArray());
        }

        public static int LastItemId()
        {
            // On an empty table MAX gives DBNull, and Convert.ToInt32 then throws
            // InvalidCastException.
            return Convert.ToInt32(Sql("SELECT MAX(ITEM_ID) 'ID' FROM dcItems").Rows[0]["ID"]);
        }

        // The Save tab of fOutlook for these items, as the ribbon's Save Email opens it, shown so that its controls work
        public static fOutlook SaveForm(params object[] items)
        {
            fOutlook form = new fOutlook();
            // Only the first item decides the save type, so a mixed array fails in Cast.
            if (items.Length > 0 && items[0] is AppointmentItem)
            {
                form.enumSaveType = fOutlook.SaveType.Appointment;
                form.appSelectedAppointments = items.Cast<AppointmentItem>().ToArray();
            }
            else
            {
                form.enumSaveType = fOutlook.SaveType.Email;
                form.mailSelectedEmails = items.Cast<MailItem>().ToArray();
            }
            form.SetActiveTab(fOutlook.TAB_NAMES.SAVE_TAB, true, "");
            form.Show();
            // Lets the form's load and layout messages run before the test touches its controls.
            Application.DoEvents();
            return form;
        }

        public static T Get<T>(object owner, string strName)
        {
            // Reads fields only, not properties. An unknown name makes GetField return null, and
            // the call then throws NullReferenceException.
            return (T)owner.GetType().GetField(strName, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
        }

        public static void Click(object owner, string strButton)
        {
            Get<Button>(owner, strButton).PerformClick();
            Application.DoEvents();
        }

        public static void Set(object owner, string strControl, string strText)
        {
            Get<Control>(owner, strControl).Text = strText;
            Application.DoEvents();
        }
    }

    // All the Windows Forms work runs on one thread, as in Outlook
    public static class Ui
    {
        /// <summary>
        /// Unbounded; the one consumer thread runs actions strictly in the order they were added.
        /// </summary>
        private static readonly BlockingCollection<System.Action> queue = new BlockingCollection<System.Action>();

        static Ui()
        {
            // Background, so a stuck queue does not keep the test process alive. The apartment is
            // set before Start, as it must be, because Windows Forms and COM need STA.
            Thread thread = new Thread(() => { foreach (System.Action action in queue.GetConsumingEnumerable()) action(); }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static void Run(System.Action action)
        {
            // Captured so the exception is rethrown on the caller's thread with its original
            // stack.
            ExceptionDispatchInfo error = null;
            ManualResetEventSlim done = new ManualResetEventSlim();
            queue.Add(() =>
            {
                try { action(); }
                catch (System.Exception ex) { error = ExceptionDispatchInfo.Capture(ex); }
                finally { done.Set(); }
            });
            // Must not be called from inside a queued action: the single thread would then wait on
            // itself until this timeout. After a timeout the action may still be running, and
            // later Run calls queue behind it.
            if (!done.Wait(TimeSpan.FromSeconds(60))) throw new TimeoutException("The UI did not finish");
            error?.Throw();
        }
    }

    // Answers the modal windows that open while it lives: each message box with the answer given for it (else
    // with its first button), and each other form with the action given for its type
    public class Modal : IDisposable
    {
        /// <summary>
        /// Message box texts, in the order the boxes were answered.
        /// </summary>
        public readonly List<string> Boxes = new List<string>();
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
        private readonly Dictionary<Type, Action<Form>> actions = new Dictionary<Type, Action<Form>>();
        private readonly Queue<DialogResult> answers;
        /// <summary>
        /// Makes each form handled once; otherwise every tick would answer the same open form
        /// again.
        /// </summary>
        private readonly HashSet<Form> seen = new HashSet<Form>();

        public Modal(params DialogResult[] answers)
        {
            this.answers = new Queue<DialogResult>(answers);
            timer.Tick += (s, e) =>
            {
                // A snapshot is taken because setting DialogResult closes forms, which changes
                // OpenForms.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && seen.Add(f)).ToList())
                {
                    if (form.GetType().Name == "MessageBoxForm")
                    {
                        // The text is read from a private field of the message box form by
                        // reflection.
                        Boxes.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
                        // Answers are used in order: with Modal(Yes, No), the first box gets Yes,
                        // the second No, and any later one OK.
                        form.DialogResult = this.answers.Count > 0 ? this.answers.Dequeue() : DialogResult.OK;
                    }
                    else if (actions.TryGetValue(form.GetType(), out Action<Form> action))
                        form.BeginInvoke(action, form);
                }
            };
            timer.Start();
        }

        // A failure inside the action closes the form and is thrown again when the Modal ends
        public Modal On<T>(Action<T> action) where T : Form
        {
            // Registering the same form type again replaces the earlier action.
            actions[typeof(T)] = f =>
            {
                try { action((T)f); }
                catch (System.Exception ex)
                {
                    // Keeps only the first failure; later ones still close their forms.
                    error = error ?? ExceptionDispatchInfo.Capture(ex);
                    f.Close();
                }
            };
            return this;
        }

        private ExceptionDispatchInfo error;

        public void Dispose()
        {
            // Stops answering, so modal windows that open after Dispose are left alone.
            timer.Dispose();
            error?.Throw();
        }
    }
}
