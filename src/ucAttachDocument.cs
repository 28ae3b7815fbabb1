/*
 * A user control that lets the user search document records in a SQL database and attach a chosen
 * document to an Outlook mail item. Assigning the connection string runs InitialConnection, which
 * builds the base SELECT, binds an empty result so the grid gets its columns, and fills the type
 * and extension lists. The filter controls feed FilterResults, which rebuilds the WHERE clause,
 * reruns the query and restores the current sort and row colours. The attach button copies the
 * selected file from the server document path into a local temp folder, adds it to mailNewEmail
 * and then deletes the temp copy.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;

namespace VellaVan
{
    public partial class ucAttachDocument : UserControl
    {// variables and properties
        /// <summary>
        /// Connection used by every query in the control and passed on to the lookup windows.
        /// </summary>
        private string _strConnectionString;
        public string strConnectionString
        {
            get { return ""; }
            // Assigning this loads the grid and lists straight away, so strFileCode must already
            // be set if cboFileCode is to be preset.
            set { _strConnectionString = value; InitialConnection(); }
        }

        /// <summary>
        /// Read only by InitialConnection, so changing it after the connection string is set does
        /// not update cboFileCode.
        /// </summary>
        private string _strFileCode = "";
        public string strFileCode
        {
            get { return _strFileCode; }
            set { _strFileCode = value; }
        }

        /// <summary>
        /// Joined to DOC_PATH by plain concatenation in btnAttach_Click, with no separator added
        /// between them.
        /// </summary>
        public string strServerDocPath { get; set; }
        /// <summary>
        /// Passed with strDatabase to TypeLibrary.SetLookupOrder whenever a lookup window opens.
        /// </summary>
        public string strINIPath { get; set; }
        public string strDatabase { get; set; }
        /// <summary>
        /// Compared with the file owner, the file manager and FilePrivateAccess entries when the
        /// login is not SA.
        /// </summary>
        public string strUserCode { get; set; }
        /// <summary>
        /// A value of SA in any letter case lifts the private-file checks in FilterResults.
        /// </summary>
        public string strLogin { get; set; }
        /// <summary>
        /// Mail that btnAttach_Click adds the document to; it must be set before the attach button
        /// is used.
        /// </summary>
        public MailItem mailNewEmail { get; set; }

        /// <summary>
        /// Leaves out the '&lt;Add New Type&gt;' placeholder row so it does not appear as a filter
        /// choice.
        /// </summary>
        private static string strQuerydcTypes = "SELECT TYPE FROM dcTypes WHERE TYPE <> '<Add New Type>' ORDER BY TYPE";
        /// <summary>
        /// ISNULL folds NULL into the empty string, so both NULL and blank extensions are left out
        /// of the list.
        /// </summary>
        private static string strQueryDocumentExtension = "SELECT DISTINCT DOC_EXTENSION FROM dcItems WHERE ISNULL(DOC_EXTENSION,'') <> '' ORDER BY DOC_EXTENSION";

        /// <summary>
        /// Base query built in InitialConnection; FilterResults appends strWhere to it.
        /// </summary>
        private string strSelect;
        /// <summary>
        /// 1 = 2 matches no rows, so the starting value returns nothing.
        /// </summary>
        private string strWhere = " WHERE 1 = 2";
        private System.Data.DataTable tblDocLookup;
        /// <summary>
        /// Shared by header clicks and FilterResults so that a new query keeps the user's sort
        /// direction; it starts as Ascending, the enum's default.
        /// </summary>
        private ListSortDirection varSortOrder;

        public ucAttachDocument()
        {
            InitializeComponent();
        }

        private void InitialConnection()
        {
            if (_strConnectionString != null && _strConnectionString != "")
            {
                DataTable tblResults;

                // The double cast removes the time of day from CREATED. The column order matters
                // because the grid refers to columns 0 to 8 by index, and DataGridColors reads 7
                // (DISCOVERABLE) and 8 (CHECKED_OUT).
                strSelect = "SELECT NAME, KEYWORD, TYPE, OWNER, CAST(FLOOR(CAST(CREATED AS FLOAT)) AS DATETIME) 'CREATED', DOC_EXTENSION, ISNULL(DOC_PATH,'') 'DOC_PATH', ISNULL(DISCOVERABLE,0) 'DISCOVERABLE', ISNULL(CHECKED_OUT,0) 'CHECKED_OUT' FROM dcItems";
                // WHERE 1 = 2 returns the columns with no rows, so the grid can be laid out before
                // any search runs.
                tblDocLookup = TypeLibrary.SQLSelect(_strConnectionString, strSelect + " WHERE 1 = 2", "");

                // bind the data to the grid
                grdDocLookup.DataSource = tblDocLookup;
                // Fill weights are relative: the six visible weights sum to 450, so Name gets
                // 160/450, about 36% of the width.
                grdDocLookup.Columns[0].FillWeight = 160; grdDocLookup.Columns[0].HeaderText = "Name";
                grdDocLookup.Columns[1].FillWeight = 100; grdDocLookup.Columns[1].HeaderText = "Keywords";
                grdDocLookup.Columns[2].FillWeight = 55; grdDocLookup.Columns[2].HeaderText = "Type";
                grdDocLookup.Columns[3].FillWeight = 55; grdDocLookup.Columns[3].HeaderText = "Owner";
                grdDocLookup.Columns[4].FillWeight = 50; grdDocLookup.Columns[4].HeaderText = "Created";
                grdDocLookup.Columns[5].FillWeight = 30; grdDocLookup.Columns[5].HeaderText = "Ext";
                // DOC_PATH, DISCOVERABLE and CHECKED_OUT stay hidden but remain available for
                // attaching and colouring.
                grdDocLookup.Columns[6].Visible = false;
                grdDocLookup.Columns[7].Visible = false;
                grdDocLookup.Columns[8].Visible = false;

                grdDocLookup.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                // FilterResults reads SortedColumn.Index, and this first sort on Name gives it a
                // column to read.
                grdDocLookup.Sort(grdDocLookup.Columns[0], varSortOrder);

                // fill in the drop-down boxes
                tblResults = TypeLibrary.SQLSelect(_strConnectionString, strQuerydcTypes, "");
                // The list is cleared first so that assigning the connection string again does not
                // add duplicate items.
                cboDocumentType.Items.Clear();
                for (int i = 0; i < tblResults.Rows.Count; i++)
                {
                    cboDocumentType.Items.Add(tblResults.Rows[i].Field<string>("TYPE"));
                }
                tblResults.Dispose();

                tblResults = TypeLibrary.SQLSelect(_strConnectionString, strQueryDocumentExtension, "");
                cboDocumentExtension.Items.Clear();
                for (int i = 0; i < tblResults.Rows.Count; i++)
                {
                    cboDocumentExtension.Items.Add(tblResults.Rows[i].Field<string>("DOC_EXTENSION"));
                }
                tblResults.Dispose();

                if (_strFileCode != "")
                {
                    cboFileCode.Text = _strFileCode;
                }
            }
        }

        private void btnAttach_Click(object sender, EventArgs e)
        {
            // With no row selected there is nothing to copy, so the click does nothing.
            if (grdDocLookup.SelectedRows.Count == 0)
            {
                return;
            }

            // copy to local temp
            string strTempPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Dradevo\Outlook Addin\Temp\";
            // The name and extension are cleaned only for the temp file name; the attachment's
            // display name below uses the raw NAME.
            string strFileName = TypeLibrary.RemoveIllegalChar(grdDocLookup.SelectedRows[0].Cells["NAME"].Value.ToString());
            string strFileExt = TypeLibrary.RemoveIllegalChar(grdDocLookup.SelectedRows[0].Cells["DOC_EXTENSION"].Value.ToString());
            // For example, NAME "Report" with DOC_EXTENSION "pdf" becomes Report.pdf inside the
            // temp folder.
            string strTempFile = strTempPath + strFileName + "." + strFileExt;

            // if temp folder doesn't exist, create it
            if (!Directory.Exists(strTempPath))
            {
                Directory.CreateDirectory(strTempPath);
            }

            // Overwrite is true, so a leftover temp file with the same name is replaced rather
            // than causing an error.
            File.Copy(strServerDocPath + grdDocLookup.SelectedRows[0].Cells["DOC_PATH"].Value.ToString(), strTempFile, true);

            // The finally block removes the temp copy whether or not adding the attachment
            // succeeds.
            try
            {
                // attach document to the email
                mailNewEmail.Attachments.Add(strTempFile, null, 1, grdDocLookup.SelectedRows[0].Cells["NAME"].Value.ToString());
            }
            finally
            {
                // delete temp file
                File.Delete(strTempFile);
            }
        }

        private void edtName_TextChanged(object sender, EventArgs e)
        {
            // Every change to the name text reruns the search.
            FilterResults();
        }

        private void FilterResults()
        {
            // SA sees every document that is not deleted; all other users pass through the
            // private-file checks below.
            if (strLogin != null && strLogin.ToUpper() == "SA")
            {
                strWhere = " WHERE DELETED_DOC = 0";
            }
            else
            {
                // A user who is not SA sees a document when its file is not private (a NULL
                // PRIVATE counts as 0), or when the user is the file owner, the file manager or
                // listed in FilePrivateAccess.
                strWhere = " \r\n" +
                           "WHERE DELETED_DOC = 0\r\n" +
                           "AND (((SELECT ISNULL(PRIVATE,0) FROM Files WHERE FILE_CODE = dcItems.FILE_CODE) = 0)\r\n" +
                           "   OR ((SELECT FILE_OWNER FROM Files WHERE FILE_CODE = dcItems.FILE_CODE) = '" + TypeLibrary.ProcessString(strUserCode) + "') \r\n" +
                           "   OR ((SELECT FILE_MANAGER FROM Files WHERE FILE_CODE = dcItems.FILE_CODE) = '" + TypeLibrary.ProcessString(strUserCode) + "') \r\n" +
                           "   OR ('" + TypeLibrary.ProcessString(strUserCode) + "' IN (SELECT USER_CODE FROM FilePrivateAccess WHERE FILE_CODE = dcItems.FILE_CODE)))\r\n";
            }
            // Name and keyword are prefix matches, so "Inv" matches "Invoice"; blank or
            // whitespace-only boxes add no condition.
            if (edtName.Text.Trim() != "")
            {
                strWhere = strWhere + " AND NAME LIKE '" + TypeLibrary.ProcessString(edtName.Text) + "%'";
            }
            if (edtKeyword.Text.Trim() != "")
            {
                strWhere = strWhere + " AND KEYWORD LIKE '" + TypeLibrary.ProcessString(edtKeyword.Text) + "%'";
            }
            // File code, type, owner and extension must match exactly.
            if (cboFileCode.Text.Trim() != "")
            {
                strWhere = strWhere + " AND FILE_CODE = '" + TypeLibrary.ProcessString(cboFileCode.Text) + "'";
            }
            if (cboDocumentType.Text.Trim() != "")
            {
                strWhere = strWhere + " AND TYPE = '" + TypeLibrary.ProcessString(cboDocumentType.Text) + "'";
            }
            if (cboUserCode.Text.Trim() != "")
            {
                strWhere = strWhere + " AND OWNER = '" + TypeLibrary.ProcessString(cboUserCode.Text) + "'";
            }
            if (cboDocumentExtension.Text.Trim() != "")
            {
                strWhere = strWhere + " AND DOC_EXTENSION = '" + TypeLibrary.ProcessString(cboDocumentExtension.Text) + "'";
            }
            if (chkShowDiscoverable.Checked)
            {
                strWhere = strWhere + " AND ISNULL(DISCOVERABLE,0) = 1";
            }
            if (cboCreatedDateFrom.Checked)
            {
                // The From date is compared with the full CREATED value, and midnight of the
                // chosen day includes every time on that day.
                strWhere = strWhere + " AND CREATED >= '" + cboCreatedDateFrom.Value.Date.ToString("dd MMM yyyy") + "'";
            }
            if (cboCreatedDateTo.Checked)
            {
                // The To side truncates CREATED to its date first, so with a To date of 5 Mar a
                // record created at 16:00 on 5 Mar still passes.
                strWhere = strWhere + " AND CAST(FLOOR(CAST(CREATED AS FLOAT)) AS DATETIME) <= '" + cboCreatedDateTo.Value.Date.ToString("dd MMM yyyy") + "'";
            }

            // The sort column is captured before rebinding so the new rows can be sorted the same
            // way afterwards.
            int intSortColumn = grdDocLookup.SortedColumn.Index;
            tblDocLookup.Clear();
            tblDocLookup = TypeLibrary.SQLSelect(_strConnectionString, strSelect + strWhere, "");
            grdDocLookup.DataSource = tblDocLookup;
            grdDocLookup.Sort(grdDocLookup.Columns[intSortColumn], varSortOrder);
            // Colours are reapplied after the sort so that they match the rows as they now appear.
            DataGridColors();
        }
        /// <summary>
        /// Shows a lookup dialog in place of the combo's own list, with file status "1" passed to
        /// the lookup. The combo is then disabled and the timer started, so the tick can close the
        /// native list that opens after this event.
        /// </summary>
        private void cboFileCode_DropDown(object sender, EventArgs e)
        {
            fLookup frmSearchWindow = new fLookup();

            frmSearchWindow.strConnectionString = _strConnectionString;
            frmSearchWindow.strFileStatus = "1";

            frmSearchWindow.arrLookupOrder = TypeLibrary.SetLookupOrder("File_Code", strINIPath, strDatabase);
            frmSearchWindow.LookupType("File_Code");
            frmSearchWindow.ShowDialog();
            if (frmSearchWindow.strResult != "" && frmSearchWindow.strResult != null)
            {
                cboFileCode.Text = frmSearchWindow.strResult;
            }
            frmSearchWindow.Dispose();
            cboFileCode.Enabled = false;
            timerCloseCombo.Enabled = true;
        }

        private void timerCloseCombo_Tick(object sender, EventArgs e)
        {
            // The tick closes whichever combo list is open, enables that combo again and returns
            // focus to it.
            if (cboFileCode.DroppedDown)
            {
                cboFileCode.DroppedDown = false;
                cboFileCode.Enabled = true;
                cboFileCode.Focus();
            }
            if (cboUserCode.DroppedDown)
            {
                cboUserCode.DroppedDown = false;
                cboUserCode.Enabled = true;
                cboUserCode.Focus();
            }
            // The timer turns itself off, so it fires once for each lookup.
            timerCloseCombo.Enabled = false;
        }

        /// <summary>
        /// Clicking the same column while it is ascending switches it to descending; any other
        /// click sorts ascending, and the glyph on the previous column is cleared.
        /// </summary>
        private void grdDocLookup_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridViewColumn varNewColumn = grdDocLookup.Columns[e.ColumnIndex];
            DataGridViewColumn varOldColumn = grdDocLookup.SortedColumn;


            if (varOldColumn != null)
            {
                // Sort the same column again, reversing the SortOrder.
                if (varOldColumn == varNewColumn && grdDocLookup.SortOrder == SortOrder.Ascending)
                {
                    varSortOrder = ListSortDirection.Descending;

                }
                else
                {
                    // Sort a new column and remove the old SortGlyph.
                    varSortOrder = ListSortDirection.Ascending;
                    varOldColumn.HeaderCell.SortGlyphDirection = SortOrder.None;
                }
            }
            else
            {
                varSortOrder = ListSortDirection.Ascending;
            }

            // Sort the selected column.
            grdDocLookup.Sort(varNewColumn, varSortOrder);
            varNewColumn.HeaderCell.SortGlyphDirection = varSortOrder == ListSortDirection.Ascending ?
                SortOrder.Ascending : SortOrder.Descending;

        }

        private void grdDocLookup_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            foreach (DataGridViewColumn varColumn in grdDocLookup.Columns)
            {
                // Programmatic mode stops the grid from sorting on its own, so header clicks go
                // through grdDocLookup_ColumnHeaderMouseClick and the glyphs are set by hand.
                varColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
            }
            // Colours are reapplied after every bind because rebinding creates new rows with
            // default styles.
            DataGridColors();
        }

        private void cboUserCode_DropDown(object sender, EventArgs e)
        {
            // This works like the file-code lookup, but without a file-status filter.
            fLookup frmSearchWindow = new fLookup();

            frmSearchWindow.strConnectionString = _strConnectionString;

            frmSearchWindow.arrLookupOrder = TypeLibrary.SetLookupOrder("User_Code", strINIPath, strDatabase);
            frmSearchWindow.LookupType("User_Code");
            frmSearchWindow.ShowDialog();
            if (frmSearchWindow.strResult != "" && frmSearchWindow.strResult != null)
            {
                cboUserCode.Text = frmSearchWindow.strResult;
            }
            frmSearchWindow.Dispose();
            cboUserCode.Enabled = false;
            timerCloseCombo.Enabled = true;
        }

        private void cboFileCode_Leave(object sender, EventArgs e)
        {
            // Upper-casing on leave means the FILE_CODE and OWNER filters use upper-case text.
            cboFileCode.Text = cboFileCode.Text.ToUpper();
        }

        private void cboUserCode_Leave(object sender, EventArgs e)
        {
            cboUserCode.Text = cboUserCode.Text.ToUpper();
        }

        private void DataGridColors()
        {
            // A checked-out row (column 8) takes priority and skips the discoverable check through
            // continue; a discoverable row (column 7) gets a green tint. The SELECT wraps both
            // columns in ISNULL with 0, so Convert.ToInt32 receives a value.
            foreach (DataGridViewRow row in grdDocLookup.Rows)
            {
                if (Convert.ToInt32(row.Cells[8].Value) == 1)
                {
                    row.DefaultCellStyle.BackColor = Color.FromArgb(255, 150, 150);
                    if (grdDocLookup.SelectedRows.Count == 1 && grdDocLookup.SelectedRows[0].Index == row.Index)
                    {
                        row.DefaultCellStyle.SelectionBackColor = Color.FromArgb(255, 80, 80);
                        row.DefaultCellStyle.SelectionForeColor = Color.Black;
                    }
                    continue;
                }
                if (Convert.ToInt32(row.Cells[7].Value) == 1)
                {
                    row.DefaultCellStyle.BackColor = Color.FromArgb(180, 255, 180);
                    if (grdDocLookup.SelectedRows.Count == 1 && grdDocLookup.SelectedRows[0].Index == row.Index)
                    {
                        row.DefaultCellStyle.SelectionBackColor = Color.FromArgb(120, 230, 120);
                        row.DefaultCellStyle.SelectionForeColor = Color.Black;
                    }
                }
            }
        }

        private void grdDocLookup_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Applies the same selection colours to the row being entered, with checked-out rows
            // taking priority over discoverable ones, as in DataGridColors.
            if (grdDocLookup.SelectedRows.Count == 1 && grdDocLookup.SelectedRows[0].Index == e.RowIndex &&
                Convert.ToInt32(grdDocLookup.SelectedRows[0].Cells[8].Value) == 1)
            {
                grdDocLookup.SelectedRows[0].DefaultCellStyle.SelectionBackColor = Color.FromArgb(255, 80, 80);
                grdDocLookup.SelectedRows[0].DefaultCellStyle.SelectionForeColor = Color.Black;
                return;
            }
            if (grdDocLookup.SelectedRows.Count == 1 && grdDocLookup.SelectedRows[0].Index == e.RowIndex &&
                Convert.ToInt32(grdDocLookup.SelectedRows[0].Cells[7].Value) == 1)
            {
                grdDocLookup.SelectedRows[0].DefaultCellStyle.SelectionBackColor = Color.FromArgb(120, 230, 120);
                grdDocLookup.SelectedRows[0].DefaultCellStyle.SelectionForeColor = Color.Black;
            }
        }
    }
}
