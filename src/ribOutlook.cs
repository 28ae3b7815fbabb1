/*
 * Opens a modal fOutlook dialog, set up for the task of the ribbon button that was clicked.
 * Settings opens the settings tab, but only when the new form's bExit flag is false. Save Email
 * sorts the explorer's selection into mail and appointment items and hands one kind to the form
 * before opening its save tab. Attach Document needs a mail item open in the active inspector.
 * Each handler disposes its form after use.
 */
using Microsoft.Office.Tools.Ribbon;


namespace VellaVan
{
    public partial class ribOutlook
    {
        /// <summary>
        /// Wired to the ribbon's Load event in the designer and does nothing.
        /// </summary>
        private void Ribbon1_Load(object sender, RibbonUIEventArgs e)
        {

        }

        private void btnSettings_Click(object sender, RibbonControlEventArgs e)
        {
            fOutlook frmOutlook = new fOutlook();
            // bExit is read right after construction and only decides whether the dialog is shown;
            // the form is disposed either way.
            if (!frmOutlook.bExit)
            {
                frmOutlook.SetActiveTab(VellaVan.fOutlook.TAB_NAMES.SETTINGS_TAB, true, "");
                frmOutlook.ShowDialog();
            }
            frmOutlook.Dispose();
        }

        private void btnSaveEmail_Click(object sender, RibbonControlEventArgs e)
        {
            Microsoft.Office.Interop.Outlook.Application oOutlookApp = Globals.ThisAddIn.Application;
            Microsoft.Office.Interop.Outlook.Explorer oExplorer = oOutlookApp.ActiveExplorer();

            int iMailCount = 0;
            int iAppCount = 0;

            // Outlook collections are 1-based, so the loop runs from 1 to Count inclusive; items
            // that are neither mail nor appointments are counted in neither total.
            for (int i = 1; i <= oExplorer.Selection.Count; i++)
            {
                if (oExplorer.Selection[i] is Microsoft.Office.Interop.Outlook.MailItem)
                    iMailCount++;
                else if (oExplorer.Selection[i] is Microsoft.Office.Interop.Outlook.AppointmentItem)
                    iAppCount++;
            }

            // Mail takes priority over appointments: a selection of 2 emails and 1 appointment
            // sends only the 2 emails to the form.
            if (iMailCount > 0)
            {
                fOutlook frmSaveEmails = new fOutlook();
                frmSaveEmails.enumSaveType = VellaVan.fOutlook.SaveType.Email;
                // The first pass sized this array, so the second pass fills exactly iMailCount
                // slots; iCount is the separate 0-based index, and it skips items that are not
                // mail.
                frmSaveEmails.mailSelectedEmails = new Microsoft.Office.Interop.Outlook.MailItem[iMailCount];
                int iCount = 0;

                for (int i = 1; i <= oExplorer.Selection.Count; i++)
                {
                    if (oExplorer.Selection[i] is Microsoft.Office.Interop.Outlook.MailItem)
                    {
                        frmSaveEmails.mailSelectedEmails[iCount] = oExplorer.Selection[i];
                        iCount++;
                    }
                }

                frmSaveEmails.SetActiveTab(VellaVan.fOutlook.TAB_NAMES.SAVE_TAB, true, "");
                frmSaveEmails.ShowDialog();
                frmSaveEmails.Dispose();
            }
            else if (iAppCount > 0)
            {
                fOutlook frmSaveAppointments = new fOutlook();
                frmSaveAppointments.enumSaveType = VellaVan.fOutlook.SaveType.Appointment;
                frmSaveAppointments.appSelectedAppointments = new Microsoft.Office.Interop.Outlook.AppointmentItem[iAppCount];
                // As for emails, iCount skips the items that are not appointments
                int iCount = 0;

                for (int i = 1; i <= oExplorer.Selection.Count; i++)
                {
                    if (oExplorer.Selection[i] is Microsoft.Office.Interop.Outlook.AppointmentItem)
                    {
                        frmSaveAppointments.appSelectedAppointments[iCount] = oExplorer.Selection[i];
                        iCount++;
                    }
                }

                frmSaveAppointments.SetActiveTab(VellaVan.fOutlook.TAB_NAMES.SAVE_TAB, true, "");
                frmSaveAppointments.ShowDialog();
                frmSaveAppointments.Dispose();
            }
            else
            {
                // Reached when nothing in the selection is a mail or appointment item, which
                // includes an empty selection.
                System.Windows.Forms.MessageBox.Show("Please select at least one email or Appointment to save.");
            }

        }

        private void btnAttachDocument_Click(object sender, RibbonControlEventArgs e)
        {
            // ActiveInspector returns null when no item window is open, so the check below tests
            // for null first.
            Microsoft.Office.Interop.Outlook.Inspector oInspector = Globals.ThisAddIn.Application.ActiveInspector();

            // Documents are attached to the email being written, in the active Inspector
            if (oInspector != null && oInspector.CurrentItem is Microsoft.Office.Interop.Outlook.MailItem)
            {
                fOutlook frmAttachDocument = new fOutlook();
                frmAttachDocument.enumSaveType = VellaVan.fOutlook.SaveType.AttachDocument;
                // The cast is safe because the condition above already confirmed the current item
                // is a MailItem.
                frmAttachDocument.mailNewEmail = (Microsoft.Office.Interop.Outlook.MailItem)oInspector.CurrentItem;
                frmAttachDocument.SetActiveTab(VellaVan.fOutlook.TAB_NAMES.SAVE_TAB, true, "");
                frmAttachDocument.ShowDialog();
                frmAttachDocument.Dispose();
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Please open a new email to attach a document to.");
            }
        }
    }
}
