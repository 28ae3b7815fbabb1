using System;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace VellaVan
{
    public partial class ThisAddIn
    {
        private void ThisAddIn_Startup(object sender, System.EventArgs e)
        {
            this.Application.ItemSend += new Outlook.ApplicationEvents_11_ItemSendEventHandler(Application_ItemSend);

            // Give the Inbox's emails that were saved before the category, as the stored user's settings say
            fOutlook frmOutlook = new fOutlook();
            if (!frmOutlook.bExit && frmOutlook.GetStoredUserLogin() && !frmOutlook.BScanNoEmails && frmOutlook.BDradeVoCategory)
            {
                Outlook.MAPIFolder folderInbox = this.Application.GetNamespace("MAPI").GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox);
                foreach (object item in folderInbox.Items)
                {
                    Outlook.MailItem mail = item as Outlook.MailItem;
                    if (mail != null && (frmOutlook.BScanAllEmails || mail.UnRead) && !TypeLibrary.IsCategorised(mail)
                        && TypeLibrary.CheckIfSaved(frmOutlook.STRConnectionString, mail).Rows.Count > 0)
                    {
                        TypeLibrary.AddCategory(mail);
                        mail.Save();
                    }
                }
            }
            frmOutlook.Dispose();
        }

        // Opens the Save tab for each email sent when the user's Save All Emails setting is Yes
        private void Application_ItemSend(object Item, ref bool Cancel)
        {
            Outlook.MailItem mail = Item as Outlook.MailItem;
            if (mail == null)
            {
                return;
            }
            fOutlook frmOutlook = new fOutlook();
            if (!frmOutlook.bExit && frmOutlook.GetStoredUserLogin() && frmOutlook.BSaveAllEmails)
            {
                frmOutlook.enumSaveType = fOutlook.SaveType.Email;
                frmOutlook.mailSelectedEmails = new Outlook.MailItem[] { mail };
                frmOutlook.bAutoSaving = true;
                frmOutlook.SetActiveTab(fOutlook.TAB_NAMES.SAVE_TAB, true, "");
                frmOutlook.ShowDialog();
            }
            frmOutlook.Dispose();
        }

        private void ThisAddIn_Shutdown(object sender, System.EventArgs e)
        {
        }

        #region VSTO generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InternalStartup()
        {
            this.Startup += new System.EventHandler(ThisAddIn_Startup);
            this.Shutdown += new System.EventHandler(ThisAddIn_Shutdown);
        }

        #endregion
    }
}
