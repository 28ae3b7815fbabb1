// Stand-in for Outlook as the program that loads the add-in, which can't be had here. It does Outlook's part
// and no more: it fills the stand-in Outlook Application with a mailbox read from a file, creates the add-in,
// initialises and starts it as VSTO does, and shows one window with the add-in's ribbon buttons, the Inbox and
// the Calendar (the selection is the explorer's Selection) and a compose window for a new email.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Microsoft.Win32;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace OutlookHost
{
    /// <summary>
    /// Mailbox.Load fills the Inbox and Calendar before the add-in is created, so the add-in's
    /// startup already sees them. MainWindow then rebuilds both lists from the folders each time it
    /// is activated and passes the selection of the list last used to the explorer. Each
    /// ComposeWindow holds one new MailItem as the active inspector until it closes.
    /// </summary>
    public static class Mailbox
    {
        public const string MessageIdTag = "http://schemas.microsoft.com/mapi/proptag/0x1035001F";
        public const string AttachFlagsTag = "http://schemas.microsoft.com/mapi/proptag/0x37140003";

        // Reads the mailbox file: Inbox mails and Calendar appointments; attachment files are relative to it
        public static void Load(Outlook.Application app, string strPath)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(strPath);
            string strFolder = Path.GetDirectoryName(Path.GetFullPath(strPath));
            NameSpace ns = app.GetNamespace("MAPI");
            foreach (XmlElement element in doc.DocumentElement.ChildNodes.OfType<XmlElement>())
            {
                string Attr(string name) { return element.GetAttribute(name); }
                if (element.Name == "Appointment")
                {
                    AppointmentItem appointment = app.CreateItem(OlItemType.olAppointmentItem);
                    appointment.Subject = Attr("subject");
                    appointment.Start = DateTime.Parse(Attr("start"));
                    appointment.End = DateTime.Parse(Attr("end"));
                    ns.GetDefaultFolder(OlDefaultFolders.olFolderCalendar).Items.Add(appointment);
                    continue;
                }
                MailItem mail = app.CreateItem(OlItemType.olMailItem);
                mail.Subject = Attr("subject");
                // In Outlook, SenderName, SenderEmailAddress, ReceivedTime and CreationTime are
                // read-only on a MailItem, but here the host sets them from the file.
                mail.SenderName = Attr("senderName");
                mail.SenderEmailAddress = Attr("senderAddress");
                mail.ReceivedTime = DateTime.Parse(Attr("received"));
                mail.CreationTime = Attr("created") != "" ? DateTime.Parse(Attr("created")) : mail.ReceivedTime;
                mail.UnRead = Attr("unread") == "true";
                mail.Importance = Attr("importance") == "High" ? OlImportance.olImportanceHigh : Attr("importance") == "Low" ? OlImportance.olImportanceLow : OlImportance.olImportanceNormal;
                if (Attr("messageId") != "")
                    mail.PropertyAccessor.SetProperty(MessageIdTag, Attr("messageId"));
                foreach (XmlElement part in element.ChildNodes.OfType<XmlElement>())
                {
                    if (part.Name == "To" || part.Name == "CC")
                        mail.Recipients.Add(part.InnerText).Type = part.Name == "To" ? 1 : 2;
                    else if (part.Name == "Body")
                        mail.Body = part.InnerText;
                    else if (part.Name == "Attachment")
                    {
                        Attachment attachment = mail.Attachments.Add(Path.Combine(strFolder, part.GetAttribute("file")));
                        if (part.GetAttribute("inline") == "true")
                            attachment.PropertyAccessor.SetProperty(AttachFlagsTag, 4);
                    }
                }
                mail.Save();
                ns.GetDefaultFolder(OlDefaultFolders.olFolderInbox).Items.Add(mail);
            }
        }
    }

    // What the add-in asks its host for: the Application
    public class HostServices : IServiceProvider
    {
        private readonly Outlook.Application app;

        public HostServices(Outlook.Application app) { this.app = app; }

        public object GetService(Type serviceType) { return serviceType == typeof(Outlook.Application) ? app : null; }
    }

    public static class Program
    {
        public const string RegistryKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\CALROREX Pty Ltd\CALROREX dradevo\Parameters";

        // Host.exe [--workstation DIR] MAILBOX.xml: --workstation records where the workstation's Control.ini is, as its setup does
        [STAThread]
        public static void Main(string[] args)
        {
            string strMailbox = "Mailbox.xml";
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--workstation" && i + 1 < args.Length)
                    Registry.SetValue(RegistryKey, "WSControlPath", Path.GetFullPath(args[++i]));
                else
                    strMailbox = args[i];
            }
            System.Windows.Forms.Application.EnableVisualStyles();
            Outlook.Application app = new Outlook.Application();
            Mailbox.Load(app, strMailbox);
            Microsoft.Office.Tools.Outlook.Factory factory = new Microsoft.Office.Tools.Outlook.Factory();
            IEntryPoint addin = new VellaVan.ThisAddIn(factory, new HostServices(app));
            addin.Initialize(null);
            addin.FinishInitialization();
            addin.OnStartup();
            System.Windows.Forms.Application.Run(new MainWindow(app, factory.GetRibbonFactory().Ribbons));
            addin.OnShutdown();
        }
    }

    public class MainWindow : Form
    {
        private readonly Outlook.Application app;
        private readonly ListView lvInbox = NewList("From", "Subject", "Received", "Attachments", "Categories", "Unread");
        private readonly ListView lvCalendar = NewList("Subject", "Start", "End");
        private readonly Label lblFolders = new Label { Dock = DockStyle.Bottom, Height = 20 };

        public MainWindow(Outlook.Application app, List<RibbonBase> ribbons)
        {
            this.app = app;
            Text = "Outlook (stand-in)";
            Size = new Size(900, 600);
            FlowLayoutPanel ribbon = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 40 };
            // Only RibbonButton items become buttons, in one flat row, so other ribbon controls
            // and the tab and group layout that Outlook shows are left out.
            foreach (RibbonButton button in ribbons.SelectMany(r => r.Tabs).SelectMany(t => t.Groups).SelectMany(g => g.Items).OfType<RibbonButton>())
                ribbon.Controls.Add(NewButton(button.Label, (s, e) => button.PerformClick()));
            ribbon.Controls.Add(NewButton("New Email", (s, e) => new ComposeWindow(app) { StartPosition = FormStartPosition.Manual, Location = new Point(Left + 60, Top + 110) }.Show(this)));
            SplitContainer split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal, SplitterDistance = 330 };
            split.Panel1.Controls.Add(lvInbox);
            split.Panel1.Controls.Add(new Label { Text = "Inbox", Dock = DockStyle.Top });
            split.Panel2.Controls.Add(lvCalendar);
            split.Panel2.Controls.Add(new Label { Text = "Calendar", Dock = DockStyle.Top });
            Controls.Add(split);
            Controls.Add(lblFolders);
            Controls.Add(ribbon);
            lvInbox.SelectedIndexChanged += (s, e) => Select(lvInbox);
            lvInbox.Enter += (s, e) => Select(lvInbox);
            lvCalendar.SelectedIndexChanged += (s, e) => Select(lvCalendar);
            lvCalendar.Enter += (s, e) => Select(lvCalendar);
            Activated += (s, e) => ShowFolders();
            Load += (s, e) => ribbons.ForEach(r => r.OnLoad());
            ShowFolders();
        }

        private static ListView NewList(params string[] columns)
        {
            ListView list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = true, HideSelection = false };
            foreach (string column in columns)
                list.Columns.Add(column, 140);
            return list;
        }

        private static Button NewButton(string text, EventHandler click)
        {
            Button button = new Button { Text = text, AutoSize = true };
            button.Click += click;
            return button;
        }

        // The selection of the list last used is the explorer's Selection
        private void Select(ListView list)
        {
            Explorer explorer = app.ActiveExplorer();
            explorer.ClearSelection();
            foreach (ListViewItem item in list.SelectedItems)
                explorer.AddToSelection(item.Tag);
        }

        private void ShowFolders()
        {
            NameSpace ns = app.GetNamespace("MAPI");
            lvInbox.Items.Clear();
            foreach (MailItem mail in ns.GetDefaultFolder(OlDefaultFolders.olFolderInbox).Items.OfType<MailItem>())
                lvInbox.Items.Add(new ListViewItem(new[] { mail.SenderName, mail.Subject, mail.ReceivedTime.ToString("g"), mail.Attachments.Count.ToString(), mail.Categories, mail.UnRead ? "yes" : "" }) { Tag = mail });
            lvCalendar.Items.Clear();
            foreach (AppointmentItem appointment in ns.GetDefaultFolder(OlDefaultFolders.olFolderCalendar).Items.OfType<AppointmentItem>())
                lvCalendar.Items.Add(new ListViewItem(new[] { appointment.Subject, appointment.Start.ToString("g"), appointment.End.ToString("g") }) { Tag = appointment });
            lblFolders.Text = "Sent Items: " + ns.GetDefaultFolder(OlDefaultFolders.olFolderSentMail).Items.Count + "    Deleted Items: " + ns.GetDefaultFolder(OlDefaultFolders.olFolderDeletedItems).Items.Count;
            // Outlook keeps the explorer's selection when its window regains focus, but each
            // refresh here clears it. The add-in then sees no selection until a list item is
            // selected or a list is entered again.
            app.ActiveExplorer().ClearSelection();
        }
    }

    // The window of a new email: the active Inspector while it is open
    public class ComposeWindow : Form
    {
        private readonly MailItem mail;
        private readonly TextBox edtTo = new TextBox { Dock = DockStyle.Top };
        private readonly TextBox edtSubject = new TextBox { Dock = DockStyle.Top };
        private readonly ListBox lstAttachments = new ListBox { Dock = DockStyle.Bottom, Height = 80 };

        public ComposeWindow(Outlook.Application app)
        {
            mail = app.CreateItem(OlItemType.olMailItem);
            mail.Display();
            Inspector inspector = app.ActiveInspector();
            Text = "New Email";
            Size = new Size(600, 450);
            TextBox edtBody = new TextBox { Dock = DockStyle.Fill, Multiline = true };
            Button btnSend = new Button { Text = "Send", Dock = DockStyle.Top };
            btnSend.Click += (s, e) =>
            {
                foreach (string strTo in edtTo.Text.Split(';').Select(t => t.Trim()).Where(t => t != ""))
                    mail.Recipients.Add(strTo);
                mail.Subject = edtSubject.Text;
                mail.Body = edtBody.Text;
                mail.Send();
                Close();
            };
            Controls.Add(edtBody);
            Controls.Add(lstAttachments);
            Controls.Add(edtSubject);
            Controls.Add(new Label { Text = "Subject", Dock = DockStyle.Top, Height = 16 });
            Controls.Add(edtTo);
            Controls.Add(new Label { Text = "To", Dock = DockStyle.Top, Height = 16 });
            Controls.Add(btnSend);
            Timer timer = new Timer { Interval = 500, Enabled = true };
            timer.Tick += (s, e) =>
            {
                // Only the count is compared, so an attachment replaced by another between ticks
                // is not shown. Outlook's compose window, by contrast, lists attachments as they
                // change.
                if (lstAttachments.Items.Count == mail.Attachments.Count) return;
                lstAttachments.Items.Clear();
                foreach (Attachment attachment in mail.Attachments)
                    lstAttachments.Items.Add("Attachment: " + attachment.FileName);
            };
            FormClosed += (s, e) =>
            {
                timer.Dispose();
                inspector.Close();
            };
        }
    }
}
