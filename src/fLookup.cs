/*
 * Shows file or user codes in a grid, filters them as the user types and returns the chosen code.
 * Callers set strConnectionString, strFileStatus and arrLookupOrder before calling LookupType,
 * which builds the column list and loads tblLookup. Typing in the search box sets a row filter
 * that searches across every loaded column. OK or a double-click copies the Code column of the
 * current row into strResult and closes the dialog with OK.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace VellaVan
{
    /// <summary>
    /// Lists the file codes or user codes, narrows them as the user types and returns the code chosen
    /// </summary>
    public partial class fLookup : Form
    {
        public string strConnectionString;
        /// <summary>
        /// "0" selects files with FILE_STATUS 0; any other value, null included, selects status 1.
        /// </summary>
        public string strFileStatus;
        /// <summary>
        /// Holds display names from the dictionaries below; any name not found there is dropped.
        /// </summary>
        public List<string> arrLookupOrder = new List<string>();
        /// <summary>
        /// Stays "" unless OK closes the dialog with a row selected.
        /// </summary>
        public string strResult = "";

        /// <summary>
        /// Null until LookupType runs, and the search handler reads its columns.
        /// </summary>
        private DataTable tblLookup;

        //The columns that each lookup can show, by the names that the user's INI gives them
        private static Dictionary<string, string> dicFileColumns = new Dictionary<string, string> {
            { "Code", "FILE_CODE" }, { "Search Value", "FILE_NAME" }, { "Matter", "MATTER" }, { "Third Party", "THIRD_PARTY" } };
        private static Dictionary<string, string> dicUserColumns = new Dictionary<string, string> {
            { "Code", "USER_CODE" }, { "Search Value", "USER_NAME" } };

        public fLookup()
        {
            InitializeComponent();
        }

        public void LookupType(string strLookupType)
        {
            // Any lookup type other than User_Code gets the file columns.
            Dictionary<string, string> dicColumns = strLookupType == "User_Code" ? dicUserColumns : dicFileColumns;
            List<string> lstOrder = new List<string>(arrLookupOrder);
            // Code is always added first so that btnOK_Click can read it from the chosen row.
            if (!lstOrder.Contains("Code"))
            {
                lstOrder.Insert(0, "Code");
            }
            List<string> lstColumns = new List<string>();
            foreach (string strColumn in lstOrder)
            {
                if (strColumn != null && dicColumns.ContainsKey(strColumn))
                {
                    // The display name becomes the column alias, e.g. "FILE_NAME 'Search Value'",
                    // so the grid headers and the Code lookup use display names.
                    lstColumns.Add(dicColumns[strColumn] + " '" + strColumn + "'");
                }
            }

            if (strLookupType == "User_Code")
            {
                Text = "User Code Lookup";
                tblLookup = TypeLibrary.SQLSelect(strConnectionString, "SELECT " + string.Join(", ", lstColumns) + " FROM Users WITH (NOLOCK) WHERE ACTIVE = 1 ORDER BY USER_CODE");
            }
            else
            {
                Text = "File Code Lookup";
                tblLookup = TypeLibrary.SQLSelect(strConnectionString, "SELECT " + string.Join(", ", lstColumns) + " FROM Files WITH (NOLOCK) WHERE FILE_STATUS = @FileStatus ORDER BY FILE_CODE", "", new SqlParameter[] {
                    new SqlParameter("@FileStatus", strFileStatus == "0" ? 0 : 1) });
            }
            grdLookup.DataSource = tblLookup.DefaultView;
        }

        private void edtSearch_TextChanged(object sender, EventArgs e)
        {
            string strSearch = "";
            foreach (char c in edtSearch.Text)
            {
                // Brackets, * and % are wrapped in brackets so that RowFilter's LIKE treats them
                // as plain characters, and a quote is doubled; "50%" becomes "50[%]".
                strSearch += (c == '[' || c == ']' || c == '*' || c == '%') ? "[" + c + "]" : c == '\'' ? "''" : c.ToString();
            }
            List<string> lstFilter = new List<string>();
            foreach (DataColumn column in tblLookup.Columns)
            {
                // Converting each column to a string lets numeric columns match the typed text
                // too.
                lstFilter.Add("Convert([" + column.ColumnName + "], 'System.String') LIKE '%" + strSearch + "%'");
            }
            // An empty search box clears the filter and shows every row.
            tblLookup.DefaultView.RowFilter = strSearch == "" ? "" : string.Join(" OR ", lstFilter);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // With no current row the click does nothing and the dialog stays open.
            if (grdLookup.CurrentRow != null)
            {
                strResult = Convert.ToString(((DataRowView)grdLookup.CurrentRow.DataBoundItem)["Code"]);
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            strResult = "";
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
