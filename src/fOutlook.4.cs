using System;
using System.Windows.Forms;
using VellaVan.Models;

using Microsoft.Office.Interop.Outlook;


namespace VellaVan
{
   public partial class fOutlook : Form
    {
        private static string strQuerydcTypes = "SELECT TYPE FROM dcTypes WHERE TYPE <> '<Add New Type>' ORDER BY TYPE";
        private static string strQuerydcFolders = "SELECT NODE_ID, FOLDER_NAME FROM dcFolders WHERE PARENT_ID IS NULL";

        public enum SaveType
        {
            Email,
            Appointment,
            Task,
            AttachDocument
        }

    }

}
