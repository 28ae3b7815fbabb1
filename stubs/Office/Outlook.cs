// Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook), which can't be had here.
// Plain in-memory items, folders and collections with the members that the add-in and the host call.
// Collections are 1-based as Outlook's are; members that Outlook hands back as untyped objects return dynamic.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlDefaultFolders { olFolderDeletedItems = 3, olFolderSentMail = 5, olFolderInbox = 6, olFolderCalendar = 9 }
    public enum OlItemType { olMailItem = 0, olAppointmentItem = 1 }
    public enum OlImportance { olImportanceLow = 0, olImportanceNormal = 1, olImportanceHigh = 2 }
    public enum OlUserPropertyType { olText = 1 }

    public delegate void ApplicationEvents_11_ItemSendEventHandler(object Item, ref bool Cancel);

    public class _Application
    {
        public Application Application { get { return (Application)this; } }
    }

    public class Application : _Application
    {
        private readonly NameSpace nsMAPI = new NameSpace();
        private readonly Explorer explorer = new Explorer();
        private Inspector inspector;

        public event ApplicationEvents_11_ItemSendEventHandler ItemSend;

        /// <summary>
        /// The Type argument is ignored here. Outlook accepts only "MAPI" as a namespace type.
        /// </summary>
        public NameSpace GetNamespace(string Type) { return nsMAPI; }
        public Explorer ActiveExplorer() { return explorer; }
        public Inspector ActiveInspector() { return inspector; }

        public dynamic CreateItem(OlItemType ItemType)
        {
            if (ItemType == OlItemType.olAppointmentItem)
                return new AppointmentItem();
            return new MailItem(this);
        }

        internal void Display(MailItem mail) { inspector = new Inspector(this, mail); }

        internal void Close(Inspector closed)
        {
            if (inspector == closed)
                inspector = null;
        }

        internal void Send(MailItem mail)
        {
            bool bCancel = false;
            ItemSend?.Invoke(mail, ref bCancel);
            if (bCancel)
                return;
            mail.ReceivedTime = DateTime.Now;
            mail.Move(nsMAPI.GetDefaultFolder(OlDefaultFolders.olFolderSentMail));
            if (inspector != null && inspector.CurrentItem == mail)
                Close(inspector);
        }
    }

    public class NameSpace
    {
        private readonly Dictionary<OlDefaultFolders, MAPIFolder> folders = new Dictionary<OlDefaultFolders, MAPIFolder>();

        internal NameSpace()
        {
            foreach (OlDefaultFolders folder in Enum.GetValues(typeof(OlDefaultFolders)))
                folders[folder] = new MAPIFolder();
        }

        public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType) { return folders[FolderType]; }
    }

    public class MAPIFolder
    {
        public Items Items { get; } = new Items();
    }

    public class OneBasedList<T> : IEnumerable
    {
        internal readonly List<T> list = new List<T>();

        public int Count { get { return list.Count; } }
        public T this[int Index] { get { return list[Index - 1]; } }
        /// <summary>
        /// This enumerates a copy of the list, so items added or removed during a foreach do not
        /// change what the loop visits. Outlook's own enumerator follows the live collection and
        /// can skip items when items are removed from it during the loop.
        /// </summary>
        public IEnumerator GetEnumerator() { return list.ToList().GetEnumerator(); }
    }

    public class Items : OneBasedList<object>
    {
        /// <summary>
        /// This takes an existing item and files it in this folder, first taking a mail out of its
        /// former folder. Outlook's Items.Add instead takes an item type and returns a new item.
        /// </summary>
        public void Add(object Item)
        {
            if (Item is MailItem mail)
            {
                mail.Parent?.Remove(mail);
                mail.Parent = this;
            }
            list.Add(Item);
        }

        internal void Remove(object Item) { list.Remove(Item); }
    }

    public class Explorer
    {
        public Selection Selection { get; } = new Selection();

        public void ClearSelection() { Selection.list.Clear(); }
        public void AddToSelection(object Item) { Selection.list.Add(Item); }
    }

    public class Selection : OneBasedList<object>
    {
        public new dynamic this[int Index] { get { return list[Index - 1]; } }
    }

    public class Inspector
    {
        private readonly Application app;

        internal Inspector(Application app, object item)
        {
            this.app = app;
            CurrentItem = item;
        }

        public object CurrentItem { get; }

        /// <summary>
        /// SaveMode is ignored, so closing neither saves nor discards the item. Outlook saves,
        /// discards or prompts according to that argument.
        /// </summary>
        public void Close(object SaveMode = null) { app.Close(this); }
    }

    public class PropertyAccessor
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        internal PropertyAccessor Clone()
        {
            PropertyAccessor copy = new PropertyAccessor();
            foreach (KeyValuePair<string, object> property in properties)
                copy.properties[property.Key] = property.Value;
            return copy;
        }

        public dynamic GetProperty(string SchemaName)
        {
            object value;
            if (properties.TryGetValue(SchemaName, out value))
                return value;
            // An attachment's flags are 0 until it is marked inline or hidden.
            if (SchemaName.EndsWith("/0x37140003", StringComparison.OrdinalIgnoreCase))
                return 0;
            throw new System.Runtime.InteropServices.COMException("The property \"" + SchemaName + "\" is unknown or cannot be found.");
        }

        public void SetProperty(string SchemaName, object Value) { properties[SchemaName] = Value; }
    }

    public class ExchangeUser
    {
        public string PrimarySmtpAddress { get; set; }
    }

    public class ExchangeDistributionList
    {
        public string PrimarySmtpAddress { get; set; }
    }

    public class AddressEntry
    {
        // Only Exchange entries answer these; the stand-in's addresses are all SMTP.
        public ExchangeUser GetExchangeUser() { return null; }
        public ExchangeDistributionList GetExchangeDistributionList() { return null; }
    }

    public class Recipient
    {
        internal Recipient(string name)
        {
            Name = name;
            Type = 1;
        }

        public string Name { get; }
        /// <summary>
        /// Address is the text passed to Recipients.Add, unresolved. Outlook gives the address of
        /// the resolved recipient.
        /// </summary>
        public string Address { get { return Name; } }
        public int Type { get; set; }
        public AddressEntry AddressEntry { get { return new AddressEntry(); } }
    }

    public class Recipients : OneBasedList<Recipient>
    {
        public Recipient Add(string Name)
        {
            Recipient recipient = new Recipient(Name);
            list.Add(recipient);
            return recipient;
        }
    }

    public class UserProperty
    {
        internal readonly MailItem owner;
        private object value;

        internal UserProperty(MailItem owner, string name)
        {
            this.owner = owner;
            Name = name;
        }

        public string Name { get; }

        public dynamic Value
        {
            get { return value; }
            set { this.value = value; owner.Saved = false; }
        }
    }

    public class UserProperties : OneBasedList<UserProperty>
    {
        private readonly MailItem owner;

        internal UserProperties(MailItem owner) { this.owner = owner; }

        public UserProperty Find(string Name, object Custom = null)
        {
            return list.FirstOrDefault(p => string.Equals(p.Name, Name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Type, AddToFolderFields and DisplayFormat are ignored, so the property holds a value of
        /// any type. Outlook fixes the property's type from Type.
        /// </summary>
        public UserProperty Add(string Name, OlUserPropertyType Type, object AddToFolderFields = null, object DisplayFormat = null)
        {
            UserProperty property = new UserProperty(owner, Name);
            list.Add(property);
            owner.Saved = false;
            return property;
        }
    }

    public class Attachment
    {
        internal Attachments parent;
        internal byte[] data;

        public string FileName { get; internal set; }
        public int Size { get { return data.Length; } }
        public PropertyAccessor PropertyAccessor { get; internal set; } = new PropertyAccessor();

        public void SaveAsFile(string Path) { File.WriteAllBytes(Path, data); }

        public void Delete() { parent.list.Remove(this); }
    }

    public class Attachments : OneBasedList<Attachment>
    {
        /// <summary>
        /// Source is read only as a file path, and Type, Position and DisplayName are ignored;
        /// FileName is the last part of the path. Outlook also accepts an Outlook item as Source
        /// and shows DisplayName.
        /// </summary>
        public Attachment Add(object Source, object Type = null, object Position = null, object DisplayName = null)
        {
            string strPath = Source.ToString();
            string strFileName = strPath.Split('/', '\\').Last();
            return Add(strFileName, File.ReadAllBytes(strPath));
        }

        internal Attachment Add(string fileName, byte[] data)
        {
            Attachment attachment = new Attachment { parent = this, data = data, FileName = fileName };
            list.Add(attachment);
            return attachment;
        }
    }

    public class MailItem
    {
        private readonly Application app;
        private string categories;

        internal MailItem(Application app)
        {
            this.app = app;
            UserProperties = new UserProperties(this);
            CreationTime = DateTime.Now;
            ReceivedTime = new DateTime(4501, 1, 1);   // Outlook's "none" until the mail is received or sent
            Importance = OlImportance.olImportanceNormal;
            SenderEmailType = "SMTP";
        }

        internal Items Parent { get; set; }

        public string Subject { get; set; }
        public string Body { get; set; }
        public string SenderName { get; set; }
        public string SenderEmailAddress { get; set; }
        public string SenderEmailType { get; set; }
        public AddressEntry Sender { get { return new AddressEntry(); } }
        public Recipients Recipients { get; private set; } = new Recipients();
        public DateTime ReceivedTime { get; set; }
        public DateTime CreationTime { get; set; }
        public OlImportance Importance { get; set; }
        public bool UnRead { get; set; }
        public bool Saved { get; internal set; }
        public UserProperties UserProperties { get; private set; }
        public Attachments Attachments { get; private set; } = new Attachments();
        public PropertyAccessor PropertyAccessor { get; private set; } = new PropertyAccessor();

        public string Categories
        {
            get { return categories; }
            set { categories = value; Saved = false; }
        }

        /// <summary>
        /// This counts only the UTF-8 bytes of the subject and body plus the attachment bytes.
        /// Outlook's Size covers the whole item with all its properties.
        /// </summary>
        public int Size
        {
            get { return Encoding.UTF8.GetByteCount((Subject ?? "") + (Body ?? "")) + Attachments.list.Sum(a => a.Size); }
        }

        public void Save() { Saved = true; }

        // The mail as a text file: its headers, its body, then each attachment in base64.
        public void SaveAs(string Path, object Type = null)
        {
            // The same text layout is written whatever Type is. Outlook saves in the format that
            // Type names, and in MSG format when Type is left out.
            StringBuilder text = new StringBuilder();
            text.AppendLine("From: " + SenderName + " <" + SenderEmailAddress + ">");
            foreach (Recipient recipient in Recipients.list)
                text.AppendLine((recipient.Type == 2 ? "Cc: " : recipient.Type == 3 ? "Bcc: " : "To: ") + recipient.Address);
            text.AppendLine("Subject: " + Subject);
            text.AppendLine("Date: " + ReceivedTime.ToString("R"));
            text.AppendLine();
            text.AppendLine(Body);
            foreach (Attachment attachment in Attachments.list)
                text.AppendLine("Attachment: " + attachment.FileName + " " + Convert.ToBase64String(attachment.data));
            File.WriteAllText(Path, text.ToString());
        }

        public dynamic Copy()
        {
            MailItem copy = (MailItem)MemberwiseClone();
            copy.UserProperties = new UserProperties(copy);
            foreach (UserProperty property in UserProperties.list)
                copy.UserProperties.Add(property.Name, OlUserPropertyType.olText).Value = property.Value;
            copy.Recipients = new Recipients();
            foreach (Recipient recipient in Recipients.list)
                copy.Recipients.Add(recipient.Name).Type = recipient.Type;
            copy.Attachments = new Attachments();
            foreach (Attachment attachment in Attachments.list)
                copy.Attachments.Add(attachment.FileName, attachment.data).PropertyAccessor = attachment.PropertyAccessor.Clone();
            copy.PropertyAccessor = PropertyAccessor.Clone();
            copy.Parent = null;
            Parent?.Add(copy);
            return copy;
        }

        public object Move(MAPIFolder DestFldr)
        {
            Parent?.Remove(this);
            Parent = null;
            DestFldr?.Items.Add(this);
            return this;
        }

        public void Delete()
        {
            MAPIFolder deleted = app.GetNamespace("MAPI").GetDefaultFolder(OlDefaultFolders.olFolderDeletedItems);
            if (Parent == deleted.Items)
                Move(null);
            else
                Move(deleted);
        }

        public void Display() { app.Display(this); }

        public void Send() { app.Send(this); }
    }

    public class AppointmentItem
    {
        internal AppointmentItem() { }

        public string Subject { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
    }
}
