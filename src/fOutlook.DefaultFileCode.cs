/*
 * Chooses the file code that the Save tab starts with. GetDefaultFileCode keeps the current code
 * when Leave File Code is "Yes". Otherwise it walks the checked options of chkListDefaultFileCode
 * in list order and asks GetDefaultFileCodeMatches for FILE_STATUS = 1 files that match the
 * subject or the sender address. The first option with one match wins. The first option with
 * several matches ends the search and stores those matches in strDefaultFileCodeMatch. If nothing
 * matches, the result is strLastFileCode or empty.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using VellaVan.Models;

using Microsoft.Office.Interop.Outlook;


namespace VellaVan
{
   public partial class fOutlook : Form
    {
        /// <summary>
        /// Leaves out the '&lt;Add New Type&gt;' placeholder row.
        /// </summary>
        private static string strQuerydcTypes = "SELECT TYPE FROM dcTypes WHERE TYPE <> '<Add New Type>' ORDER BY TYPE";
        /// <summary>
        /// Only root folders, those with no parent.
        /// </summary>
        private static string strQuerydcFolders = "SELECT NODE_ID, FOLDER_NAME FROM dcFolders WHERE PARENT_ID IS NULL";

        // The tab numbers that SetActiveTab takes
        public static class TAB_NAMES
        {
            public const int SETTINGS_TAB = 1;
            public const int SAVE_TAB = 2;
            public const int ABOUT_TAB = 3;
        }

        /// <summary>
        /// The file code to start the Save tab with, from the Default File Code settings.
        /// When several files match, strDefaultFileCodeMatch holds them and no code is given.
        /// </summary>
        private string GetDefaultFileCode(string strCurrentFileCode, string strSubject, string strSenderAddress = "")
        {
            // Cleared on every call so that a list left by an earlier message cannot remain.
            strDefaultFileCodeMatch = "";
            if (cboLeaveFileCode.Text == "Yes" && !string.IsNullOrEmpty(strCurrentFileCode))
            {
                return strCurrentFileCode;
            }
            // Checked options are tried in list order, so an earlier option takes precedence over
            // a later one.
            for (int i = 0; i < chkListDefaultFileCode.Items.Count; i++)
            {
                if (chkListDefaultFileCode.GetItemChecked(i))
                {
                    // Null inputs become "" so that Regex.IsMatch and the empty-address test never
                    // receive null.
                    List<string> lstMatches = GetDefaultFileCodeMatches(i, strSubject ?? "", strSenderAddress ?? "");
                    if (lstMatches.Count == 1)
                    {
                        return lstMatches[0];
                    }
                    else if (lstMatches.Count > 1)
                    {
                        // For example, the subject "AB12 and AB13" gives "AB12, AB13" here and an
                        // empty code; later options are not tried.
                        strDefaultFileCodeMatch = string.Join(", ", lstMatches);
                        return "";
                    }
                }
            }
            if (cboDefaultFileCode.Text == "Last File Code Used")
            {
                return strLastFileCode;
            }
            return "";
        }

        //Open files matched by one option of chkListDefaultFileCode: 0 File Code, 1 File Email, 2 Attach Contact Email, 3 Attach Contact Rep Email
        private List<string> GetDefaultFileCodeMatches(int intOption, string strSubject, string strSenderAddress)
        {
            List<string> lstMatches = new List<string>();
            if (intOption == 0)
            {
                DataTable tblFiles = TypeLibrary.SQLSelect(strConnectionString, "SELECT FILE_CODE FROM Files WITH (NOLOCK) WHERE FILE_STATUS = 1 ORDER BY FILE_CODE");
                foreach (DataRow row in tblFiles.Rows)
                {
                    // The code is escaped and must not touch a letter or digit on either side,
                    // ignoring case. So "AB1" matches "Re: ab1-x" but not "AB12".
                    if (Regex.IsMatch(strSubject, "(?<![A-Za-z0-9])" + Regex.Escape(row.Field<string>("FILE_CODE")) + "(?![A-Za-z0-9])", RegexOptions.IgnoreCase))
                    {
                        lstMatches.Add(row.Field<string>("FILE_CODE"));
                    }
                }
            }
            else if (strSenderAddress != "")
            {
                // Options 1 to 3 need a sender address; with an empty address the list comes back
                // empty.
                string strQuery = "SELECT FILE_CODE FROM Files WITH (NOLOCK) WHERE FILE_STATUS = 1 AND EMAIL = @Email ORDER BY FILE_CODE";
                if (intOption > 1)
                {
                    // DISTINCT stops one file appearing twice when several of its contacts share
                    // the address. Only the column name comes from one of two literals; the
                    // address itself is passed as @Email.
                    strQuery = "SELECT DISTINCT Files.FILE_CODE FROM Files WITH (NOLOCK) INNER JOIN FileContacts ON FileContacts.FILE_CODE = Files.FILE_CODE " +
                        "INNER JOIN Contacts ON Contacts.CONTACT_CODE = FileContacts.CONTACT_CODE " +
                        "WHERE Files.FILE_STATUS = 1 AND Contacts." + (intOption == 2 ? "EMAIL" : "REP_EMAIL") + " = @Email ORDER BY Files.FILE_CODE";
                }
                DataTable tblFiles = TypeLibrary.SQLSelect(strConnectionString, strQuery, "", new SqlParameter[] {
                    new SqlParameter("@Email", strSenderAddress) });
                foreach (DataRow row in tblFiles.Rows)
                {
                    lstMatches.Add(row.Field<string>("FILE_CODE"));
                }
            }
            return lstMatches;
        }

    }

}
