/*
 * Static helpers for an Outlook add-in: text escaping for SQL, XML and file names, an INI reader,
 * thin SqlClient wrappers that open one connection per call, and lookups on Outlook mail items.
 * ReadINIFile feeds SetLookupOrder, and the SQL wrappers back useUniqueMessageID, writeLog and the
 * two duplicate checks. CheckIfSavedToFile and CheckIfSaved both build sender, To and CC strings
 * with GetEmailSender and GetEmailRecipients. They first try a match on the item's message
 * identifier property when useUniqueMessageID reports that the column exists. Otherwise they match
 * on sender, recipients, subject and received time. No state is shared between calls, so the
 * methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;
using Microsoft.Office.Interop.Outlook;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
namespace VellaVan
{
    /// <summary>
    /// Has no fields and only static members, so callers use TypeLibrary.Method directly and never
    /// need an instance.
    /// </summary>
    class TypeLibrary
    {
        //Read and replace any illegal characters for SQL queries
        //used to replace single quotes
        public static string ProcessString(string strInput)
        {
            // A null input yields an empty string rather than throwing, so callers can pass
            // nullable values straight through.
            if (strInput != null)
            {
                string strOutput = "";

                for (int i = 0; i < strInput.Length; i++)
                {
                    if (strInput[i].ToString() == "'")
                    {
                        // Each single quote is doubled, e.g. O'Neil becomes O''Neil, which is how
                        // a quote is written inside a T-SQL string literal; every other character
                        // is copied unchanged.
                        strOutput = strOutput + "''";
                    }
                    else
                    {
                        strOutput = strOutput + strInput[i];
                    }
                }
                return strOutput;
            }
            else
            {
                return "";
            }
        }

        //Read and replace any illegal characters for XML
        public static string ProcessXMLString(string strInput)
        {
            // As in ProcessString, a null input returns an empty string instead of throwing.
            if (strInput != null)
            {
                string strOutput = "";

                for (int i = 0; i < strInput.Length; i++)
                {
                    // The loop reads the original input one character at a time, so entities it
                    // appends are never escaped again; e.g. a<b&c becomes a&lt;b&amp;c.
                    if (strInput[i].ToString() == "&")
                    {
                        strOutput = strOutput + "&amp;";
                    }
                    else if (strInput[i].ToString() == "<")
                    {
                        strOutput = strOutput + "&lt;";
                    }
                    else if(strInput[i].ToString() == ">")
                    {
                        strOutput = strOutput + "&gt;";
                    }
                    else if(strInput[i].ToString() == "'")
                    {
                        strOutput = strOutput + "&apos;";
                    }
                    else if(strInput[i].ToString() == "\"")
                    {
                        strOutput = strOutput + "&quot;";
                    }
                    else
                    {
                        strOutput = strOutput + strInput[i];
                    }
                }
                return strOutput;
            }
            else
            {
                return "";
            }
        }


        /// <summary>
        /// Replaces each character that Windows forbids in file names with an underscore, e.g.
        /// a:b/c? becomes a_b_c_, so the output always has the same length as the input; there is
        /// no null check, so a null input throws NullReferenceException.
        /// </summary>
        public static string RemoveIllegalChar(string strInput)
        {
            string strOutput = "";
            for (int i = 0; i < strInput.Length; i++)
            {
                if (strInput[i].ToString() == "\\"
                    | strInput[i].ToString() == "/"
                    | strInput[i].ToString() == ":"
                    | strInput[i].ToString() == "*"
                    | strInput[i].ToString() == "?"
                    | strInput[i].ToString() == "\"" // Quote
                    | strInput[i].ToString() == "<"
                    | strInput[i].ToString() == ">"
                    | strInput[i].ToString() == "|")
                {
                    strOutput = strOutput + "_";
                }
                else
                {
                    strOutput = strOutput + strInput[i];
                }
            }
            return strOutput;
        }

        //Read the value of a key under the given header of the INI file
        public static string ReadINIFile(string strPath, string strHeader, string strKey, bool bDoNotReportError = false)
        {
            // Returns an empty string when the file can't be read, when the section is absent, or
            // when the key isn't in it, so callers cannot tell these cases apart.
            string strValue = "";
            try
            {
                StreamReader reader = new StreamReader(strPath);
                // A line must equal [Header] exactly to open the section, and a key line must
                // start with Key= exactly; e.g. key 0_Line matches 0_Line=Code and yields Code,
                // but not 0_Line = Code.
                strHeader = "[" + strHeader + "]";
                strKey = strKey + "=";
                string strLine;
                bool bInSection = false;
                bool bFound = false;
                // The scan stops at the first matching key inside the section, so any later
                // duplicate of that key is ignored; otherwise it runs to end of file.
                while ((strLine = reader.ReadLine()) != null && !bFound)
                {
                    if (!bInSection)
                    {
                        //Look for the header first
                        if (strLine == strHeader)
                        {
                            // The header comparison is exact and case-sensitive, so surrounding
                            // spaces or a different case mean the section is never entered.
                            bInSection = true;
                        }
                    }
                    else if (strLine.Substring(0, Math.Min(strKey.Length, strLine.Length)) == strKey)
                    {
                        // Everything after the '=' is returned verbatim, including spaces. The
                        // Math.Min guard above lets lines shorter than the key, blank lines
                        // included, be compared without Substring throwing.
                        strValue = strLine.Substring(strKey.Length);
                        bFound = true;
                    }
                    else if (strLine.Length > 0 && strLine[0] == '[')
                    {
                        //Another section has started
                        bInSection = false;
                    }
                }
                reader.Close();
                reader.Dispose();
            }
            catch
            {
                // The optional flag suppresses the message box for callers that read optional
                // settings; the empty default is returned either way.
                if (!bDoNotReportError)
                {
                    MessageBox.Show("Failed to open INI file." + Environment.NewLine + "Path: " + strPath);
                }
            }
            return strValue;
        }

        //Can run query return no result
        public static void SQLNonQuery(string strConnectionString, string strQuery, SqlParameter[] parameters = null)
        {
            //Database open and close is under runsafe command to ensure that it always closes when finish or encounter error
            using (SqlConnection cn = new SqlConnection(strConnectionString))
            {
                using (SqlCommand cm = new SqlCommand(strQuery, cn))
                {
                    // Any SqlParameter objects passed in are bound to this command, so values
                    // reach the server as parameters and not as query text.
                    cm.CommandType = CommandType.Text;
                    if (parameters != null)
                    {
                        cm.Parameters.AddRange(parameters);
                    }
                    // The connection opens only after the command is fully built; errors from Open
                    // or ExecuteNonQuery aren't caught here and reach the caller once the using
                    // blocks have run.
                    cn.Open();
                    cm.ExecuteNonQuery();
                    cn.Close();
                    cm.Dispose();
                    cn.Dispose();
                }
            }
        }
        /// <summary>
        /// Takes no parameters, so the query text must be complete. The first column of the first
        /// row becomes an int; when there are no rows ExecuteScalar returns null, which
        /// Convert.ToInt32 turns into 0.
        /// </summary>
        public static int SQLScalarQuery(string strConnectionString, string strQuery)
        {
            //Database open and close is under runsafe command to ensure that it always closes when finish or encounter error
            using (SqlConnection cn = new SqlConnection(strConnectionString))
            {
                using (SqlCommand cm = new SqlCommand(strQuery, cn))
                {
                    cm.CommandType = CommandType.Text;
                    cn.Open();
                    int result = Convert.ToInt32(cm.ExecuteScalar());
                    cn.Close();
                    cm.Dispose();
                    cn.Dispose();
                    return result;
                }
            }
        }
        /// <summary>
        /// Fills a new DataTable with the query's rows. With no rows the table still carries the
        /// result columns, so callers test Rows.Count and never get null.
        /// </summary>
        public static DataTable SQLSelect(string strConnectionString, string strQuery, string strKeyColumn = "", SqlParameter[] parameters = null)
        {
            DataTable dtblResult = new DataTable();
            //Database open and close is under runsafe command to ensure that it always closes when finish or encounter error
            using (SqlConnection cn = new SqlConnection(strConnectionString))
            {
                using (SqlDataAdapter da = new SqlDataAdapter(strQuery, cn))
                {
                    cn.Open();
                    //check if there are parameters, parameters is used to use a secure method of parse values to query
                    if (parameters != null)
                    {
                        // Parameters are attached to the adapter's select command before Fill
                        // runs, so they apply to this query.
                        da.SelectCommand.Parameters.AddRange(parameters);
                    }
                    da.Fill(dtblResult);

                    //Set primary key if the strKeyColumn is present
                    if (strKeyColumn != null && strKeyColumn != "")
                    {
                        // Naming a key column lets callers use Rows.Find on the result; the column
                        // must exist in the result and hold unique values for the key to be set.
                        dtblResult.PrimaryKey = new DataColumn[] { dtblResult.Columns[strKeyColumn] };
                    }

                    cn.Close();
                    da.Dispose();
                    cn.Dispose();
                }
            }
            return dtblResult;
        }

        //Save user information to XML, the password protected for the current Windows user (DPAPI)
        public static void SaveUserXML(string strXMLPath, string strUserXMLPath, string strUserName, string strPassword, string strDatabase, string strLoggedIn)
        {
            //Scope is up here so that xml value will remain throughout event
            string strXML = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + Environment.NewLine +
            "<User>" + Environment.NewLine +
            "\t<UserName>" + TypeLibrary.ProcessXMLString(strUserName) + "</UserName>" + Environment.NewLine +
            "\t<Password>" + Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(strPassword), null, DataProtectionScope.CurrentUser)) + "</Password>" + Environment.NewLine +
            "\t<Database>" + strDatabase + "</Database>" + Environment.NewLine +
            "\t<LoggedIn>" + strLoggedIn + "</LoggedIn>" + Environment.NewLine +
            "</User>";

            // strXMLPath is the folder and strUserXMLPath the full file path; only the folder is
            // created here, so the file must lie in it. The user name is escaped and the password
            // is encrypted for the current Windows user, then Base64-encoded; the database and
            // logged-in values are written as given.
            if (!Directory.Exists(strXMLPath))
            {
                Directory.CreateDirectory(strXMLPath);
            }
            // WriteAllText replaces any existing file, so each save overwrites the whole previous
            // user record.
            File.WriteAllText(strUserXMLPath, strXML);
        }


        // Set the lookup order from INI file
        public static List<string> SetLookupOrder(string strLookupType, string strINIPath, string strDatabase)
        {
            // Lookup types other than the two handled below return this empty list.
            List<string> lstLookupOrder = new List<string>();
            //Read the INI file to initialize the lookup order based on the settings in there
            if (strLookupType == "File_Code")
            {
                // Reads keys 0_Line to 3_Line from the section named by the database plus "
                // LG_FILE", e.g. database X gives [X LG_FILE]. Each read reopens the file, and a
                // missing file shows the error box up to four times.
                for (int b = 0; b < 4; b++)
                {
                    lstLookupOrder.Add(ReadINIFile(strINIPath, strDatabase + " LG_FILE", b.ToString() + "_Line"));
                }
                // Blank or missing entries are dropped, so if only 0_Line and 2_Line are set the
                // list still holds two items in key order.
                lstLookupOrder.RemoveAll(string.IsNullOrEmpty);
                //If there is nothing being read from the INI then use below as default value
                if (lstLookupOrder.Count == 0)
                {
                    // The default order applies only when none of the four keys has a value.
                    lstLookupOrder.Add("Code");
                    lstLookupOrder.Add("Search Value");
                    lstLookupOrder.Add("Matter");
                    lstLookupOrder.Add("Third Party");
                }
                //Always include Code in the lookup order
                if (!lstLookupOrder.Contains("Code"))
                {
                    // Code is appended last when the configured lines omit it, e.g. Matter, Third
                    // Party becomes Matter, Third Party, Code; duplicates from the INI are kept.
                    lstLookupOrder.Add("Code");
                }
            }
            else if (strLookupType == "User_Code")
            {
                // The contact branch reads the " LG_CONTACT" section the same way, but it does not
                // force Code into a configured list.
                lstLookupOrder = new List<string>();
                for (int d = 0; d < 4; d++)
                {
                    lstLookupOrder.Add(ReadINIFile(strINIPath, strDatabase + " LG_CONTACT", d.ToString() + "_Line"));
                }
                lstLookupOrder.RemoveAll(string.IsNullOrEmpty);
                if (lstLookupOrder.Count == 0)
                {
                    lstLookupOrder.Add("Code");
                    lstLookupOrder.Add("Search Value");
                    lstLookupOrder.Add("Matter");
                    lstLookupOrder.Add("Third Party");
                }
            }
            return lstLookupOrder;
        }


        //Get email recipients
        //RecipientType 1 = To, 2 = CC, 3 = BCC
        //https://msdn.microsoft.com/en-us/library/microsoft.office.interop.outlook.mailitem.recipients
        //https://msdn.microsoft.com/en-us/library/microsoft.office.interop.outlook.recipients
        public static string GetEmailRecipients(Microsoft.Office.Interop.Outlook.MailItem Email, int RecipientType)
        {
            // Addresses of the requested type are joined by "; ", e.g. two To recipients give a@x;
            // b@y. A COM failure part-way is swallowed, and the addresses gathered so far are
            // returned.
            string recipient = "";
            try
            {
                string strEmailAddress = "";
                // Outlook's Recipients collection is 1-based, so the loop runs from 1 to Count
                // inclusive.
                for (int r = 1; r <= Email.Recipients.Count; r++)
                {
                    Microsoft.Office.Interop.Outlook.Recipient mailRecipient = Email.Recipients[r];
                    Microsoft.Office.Interop.Outlook.AddressEntry entry = mailRecipient.AddressEntry;
                    Microsoft.Office.Interop.Outlook.ExchangeUser user = entry.GetExchangeUser();
                    // Both Exchange lookups run for every recipient before the type filter. The
                    // order below prefers a distribution list, then an Exchange user, then the raw
                    // Address.
                    Microsoft.Office.Interop.Outlook.ExchangeDistributionList distributionList = entry.GetExchangeDistributionList();

                    //https://msdn.microsoft.com/en-us/library/office/microsoft.office.interop.outlook.exchangedistributionlist.primarysmtpaddress.aspx
                    if (distributionList != null)
                    {
                        // For Exchange entries the primary SMTP address is taken, so the result is
                        // an ordinary address rather than the Exchange-internal form held in
                        // Address.
                        strEmailAddress = distributionList.PrimarySmtpAddress;
                    }
                    //https://msdn.microsoft.com/en-us/library/office/microsoft.office.interop.outlook.exchangeuser.primarysmtpaddress.aspx
                    else if (user != null)
                    {
                        strEmailAddress = user.PrimarySmtpAddress;
                    }
                    //https://msdn.microsoft.com/en-us/library/office/microsoft.office.interop.outlook.recipient.address.aspx
                    else
                    {
                        strEmailAddress = mailRecipient.Address;
                    }

                    // Recipients without an address, or of a different type, are left out; the
                    // type is read again from the collection rather than from mailRecipient.
                    if (strEmailAddress != "" && Email.Recipients[r].Type == RecipientType)
                    {
                        if (recipient == "")
                        {
                            recipient = strEmailAddress;
                        }
                        else
                        {
                            recipient = recipient + "; " + strEmailAddress;
                        }
                    }
                    strEmailAddress = "";

                    // The COM references taken in this iteration are released before the next one,
                    // so Outlook objects aren't held until garbage collection.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(distributionList);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(user);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(entry);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(mailRecipient);
                }
            }
            catch
            {

            }
            return recipient;
        }

        //Get sender's email from the email
        public static string GetEmailSender(Microsoft.Office.Interop.Outlook.MailItem Email)
        {
            string sender = "";
            // Only the exact SenderEmailType "SMTP" uses SenderEmailAddress directly; any other
            // type goes through the sender's Exchange user.
            if (Email.SenderEmailType == "SMTP")
            {
                sender = Email.SenderEmailAddress;
            }
            else // ExchangeUserAddressEntry.
            {
                //https://msdn.microsoft.com/en-us/library/office/microsoft.office.interop.outlook.exchangeuser.primarysmtpaddress.aspx
                //Get actual SMTP email by getting primary SMTP email from the sender entry, instead of email address. (Email address has a static exchange header)
                try
                {
                    Microsoft.Office.Interop.Outlook.ExchangeUser user = Email.Sender.GetExchangeUser();
                    sender = user.PrimarySmtpAddress;
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(user);
                }
                catch
                {
                    // If the Exchange lookup fails, including when GetExchangeUser gives no user
                    // and the property read throws, the display name is returned, so the result is
                    // not always an email address.
                    sender = Email.SenderName;
                }
            }
            return sender;
        }

        public static void AddCategory(Microsoft.Office.Interop.Outlook.MailItem email)
        {
            // Categories is a comma-separated string; the fixed category is appended after ", " so
            // the existing categories are kept. The item is changed in memory only, and no Save is
            // called here.
            string cats = email.Categories;
            if (string.IsNullOrEmpty(cats))
            {
                email.Categories = "DradeVo";
            }
            else if (!email.Categories.Contains("DradeVo"))
            {
                // Contains is a substring test, so an existing category whose name merely includes
                // the fixed text also counts, and nothing is added.
                email.Categories = cats + ", DradeVo";
            }
        }

        /// <summary>
        /// Uses the same substring test as AddCategory, so it returns false for null or empty
        /// Categories and true whenever the fixed text appears anywhere in the string.
        /// </summary>
        public static bool IsCategorised(Microsoft.Office.Interop.Outlook.MailItem email)
        {
            string cats = email.Categories;
            if (string.IsNullOrEmpty(cats))
            {
                return false;
            }
            else if (cats.Contains("DradeVo"))
            {
                return true;
            }

            return false;
        }

        public static bool CheckIfSavedToFile(Microsoft.Office.Interop.Outlook.MailItem Email, string ConnectionString, string fileCode)
        {
            bool bFound = false;

            // Sender, To and CC are built with the same helpers writeEmailSaveLog uses, so the
            // fallback query compares against strings in that exact form.
            string strEmailSender = GetEmailSender(Email);
            string strEmailTo = GetEmailRecipients(Email, 1);
            string strEmailCC = GetEmailRecipients(Email, 2);
           

            DataTable dtblResult = new DataTable();
            string messageID = "";
            try
            {
                // Reading the property can throw for items that lack it; the exception is
                // swallowed and messageID stays empty, which skips the identifier query.
                messageID = Email.PropertyAccessor.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x1035001F");
            }
            catch
            {

            }
            //Check if there is a pre-existed unique number

            if (!string.IsNullOrEmpty(messageID) && useUniqueMessageID(ConnectionString))
            {
                // The identifier query runs only when the item has an identifier and dcItemsEmail
                // has the MESSAGEID column, which costs one extra schema query per call.
                dtblResult = TypeLibrary.SQLSelect(ConnectionString, "SELECT * FROM dcItemsEmail INNER JOIN dcItems ON DcItemsEmail.Item_ID=DcItems.Item_ID WHERE MESSAGEID=@MessageID AND DELETED_DOC='0' AND FILE_CODE=@FileCode", "", new SqlParameter[] {
                    new SqlParameter("@MessageID", messageID),
                    new SqlParameter("@FileCode", fileCode ?? "") });
            }

            // Falls back to matching sender, To, CC, subject and received time when the identifier
            // query was skipped or found nothing. The time is formatted MM/dd/yyyy HH:mm:ss, so
            // the stored value must match that text to the second.
            if (dtblResult.Rows.Count == 0)
            {
                dtblResult = TypeLibrary.SQLSelect(ConnectionString, "SELECT * FROM dcItemsEmail INNER JOIN dcItems ON DcItemsEmail.Item_ID=DcItems.Item_ID WHERE email_from=@EmailFrom AND EMAIL_TO=@EmailTo AND EMAIL_CC=@EmailCC AND SUBJECT=@Subject AND EMAIL_DATE=@EmailDate AND FILE_CODE=@FileCode AND DELETED_DOC='0' ", "", new SqlParameter[] {
                    new SqlParameter("@EmailFrom", strEmailSender ?? ""),
                    new SqlParameter("@EmailTo", strEmailTo ?? ""),
                    new SqlParameter("@EmailCC", strEmailCC ?? ""),
                    new SqlParameter("@Subject", Email.Subject ?? ""),
                    new SqlParameter("@EmailDate", Email.ReceivedTime.ToString("MM/dd/yyyy HH:mm:ss")),
                    new SqlParameter("@FileCode", fileCode ?? "") });
            }

            // Any non-deleted row for this file code counts as already saved; a null file code is
            // matched as an empty string.
            bFound = dtblResult.Rows.Count > 0 ? true : false;
            
            return bFound;
            
        }

        //Check if the MailItem's DCID is in the database
        public static DataTable CheckIfSaved(string ConnectionString, MailItem mail)
        {
            // Uses the same two-stage match as CheckIfSavedToFile but without the file-code
            // filter, and returns the joined rows rather than a flag.
            string sMessageID = "";

            DataTable dt = new DataTable();

            try
            {
                sMessageID = mail.PropertyAccessor.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x1035001F");
            }
            catch
            {

            }
            //Now Check to see if its the same email or not

            string sEmailAddress = GetEmailSender(mail);
            string sEmailTo = GetEmailRecipients(mail, 1);
            string sEmailCC = GetEmailRecipients(mail, 2);

            if(!string.IsNullOrEmpty(sMessageID) && useUniqueMessageID(ConnectionString))
            {
                dt = TypeLibrary.SQLSelect(ConnectionString, "SELECT * FROM dcItemsEmail INNER JOIN dcItems ON DcItemsEmail.Item_ID=DcItems.Item_ID WHERE MESSAGEID=@MessageID AND DELETED_DOC='0'", "", new SqlParameter[] {
                    new SqlParameter("@MessageID", sMessageID) });
            }

            // A fresh DataTable has no rows, so this fallback also runs when the identifier query
            // was skipped.
            if(dt.Rows.Count == 0)
            { 
                string strQuery = "SELECT * FROM dcItemsEmail INNER JOIN dcItems ON DcItemsEmail.Item_ID=DcItems.Item_ID WHERE email_from=@EmailFrom AND EMAIL_TO=@EmailTo AND EMAIL_CC=@EmailCC AND SUBJECT=@Subject AND EMAIL_DATE=@EmailDate AND DELETED_DOC='0' ";
                dt = TypeLibrary.SQLSelect(ConnectionString, strQuery, "", new SqlParameter[] {
                    new SqlParameter("@EmailFrom", sEmailAddress ?? ""),
                    new SqlParameter("@EmailTo", sEmailTo ?? ""),
                    new SqlParameter("@EmailCC", sEmailCC ?? ""),
                    new SqlParameter("@Subject", mail.Subject ?? ""),
                    new SqlParameter("@EmailDate", mail.ReceivedTime.ToString("MM/dd/yyyy HH:mm:ss")) });
            }

            // Callers get an empty table, not null, when nothing matches.
            return dt;
        }

        // Write the details of a saved email to the log
        public static void writeEmailSaveLog(string strConnectionString, Microsoft.Office.Interop.Outlook.MailItem Email, string strFileCode, string strUserCode, bool CheckIfSaved, bool previouslySavedResult)
        {
            // Builds one block of lines framed by asterisk rules and passes it to writeLog. Any
            // failure, such as a COM error reading the item, is swallowed, so logging never
            // interrupts the caller.
            try
            {
                List<string> strLog = new List<string>();
                strLog.Add("****************************************");
                // The current time and CreationTime use the current culture's format, while the
                // received time uses the fixed format the duplicate queries compare against.
                strLog.Add("Email Saved at: " + DateTime.Now.ToString());
                strLog.Add("Email Created at: " + Email.CreationTime.ToString());
                strLog.Add("Error Log - Checking if email has already been saved");
                strLog.Add("Email Sent From: " + TypeLibrary.GetEmailSender(Email));
                strLog.Add("Email Sent To: " + TypeLibrary.GetEmailRecipients(Email, 1));
                strLog.Add("Email CC: " + TypeLibrary.GetEmailRecipients(Email, 2));
                strLog.Add("Email Subject: " + Email.Subject);
                strLog.Add("Email Recieved at: " + Email.ReceivedTime.ToString("MM/dd/yyyy HH:mm:ss"));
                strLog.Add("Selected FileCode " + strFileCode);
                strLog.Add("Outlook Addin Settings:");
                strLog.Add("Logged in User - " + strUserCode);
                // Both flags are only reported in the text; neither changes what is written or
                // whether it is written.
                if (CheckIfSaved)
                {
                    strLog.Add("Check if previously saved is turned ON");
                }
                else
                {
                    strLog.Add("Check if previously saved is turned OFF");
                }
                if (previouslySavedResult)
                {
                    strLog.Add("Email has previously been saved");
                }
                else
                {
                    strLog.Add("No duplicate email detected");
                }
                strLog.Add("****************************************");
                // This final entry, plus the line ending AppendAllLines adds after it, leaves
                // blank space between blocks.
                strLog.Add("\n");
                writeLog(strConnectionString, strLog);
            }
            catch
            {

            }
        }

        public static void writeLog(string strConnectionString, List<string> log)
        {
            // Logging is on only when SystemOptions has an Outlook/OutlookErrorLogging row whose
            // INT_VALUE is 1.
            DataTable dtblCheckSettings = TypeLibrary.SQLSelect(strConnectionString, "SELECT * from SystemOptions where CATEGORY='Outlook' and NAME='OutlookErrorLogging'");
            // A missing setting row is created with INT_VALUE 0, so on a fresh database the first
            // call inserts the row and writes nothing.
            if (dtblCheckSettings.Rows.Count == 0)
            {
                //no setting has been set yet, so we create one, by default OFF
                TypeLibrary.SQLNonQuery(strConnectionString, "INSERT INTO SystemOptions (CATEGORY, NAME, INT_VALUE ) VALUES ('Outlook', 'OutlookErrorLogging', 0)");
            }
           
            // The test uses the table read before the insert, so it passes only when the row
            // already existed; Field<Int32> needs INT_VALUE to be non-null.
            if (dtblCheckSettings.Rows.Count > 0 && dtblCheckSettings.Rows[0].Field<Int32>("INT_VALUE") == 1)
            {
                try
                {
                    // Appends to OutlookLog.txt in a fixed subfolder of the roaming application
                    // data folder. AppendAllLines creates the file but not the folders, so if they
                    // are missing it throws and the block is dropped silently.
                    System.IO.File.AppendAllLines(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Dradevo\\Outlook Addin\\OutlookLog.txt", log);
                }
                catch
                {

                }
            }
        }

        //Check if there are any recent updates that creates a unique MESSAGEID column
        public static bool useUniqueMessageID(string ConnectionString)
        {
            // Checks the schema for a MESSAGEID column on dcItemsEmail; every call queries the
            // database, and a count above zero enables the identifier-based duplicate check.
            return TypeLibrary.SQLScalarQuery(ConnectionString, "SELECT Count(*) FROM INFORMATION_SCHEMA.COLUMNS WHERE table_name='dcItemsEmail' and column_name='MESSAGEID'") > 0;
        }
    }
}
