/*
 * Records document actions in the DocLog table, with one method per action: adding a document,
 * overwriting its content and saving a new version. Each method first reads SUPPRESS_DOCLOG from
 * the top SystemControl row and writes nothing when it is 1. The overwrite and version methods
 * also read the item's current NAME from dcItems to fill the name columns. Each insert runs
 * between SET DATEFORMAT dmy and SET DATEFORMAT mdy, and any exception is swallowed, so a logging
 * failure never reaches the caller.
 */
using System.Data;
using System.Data.SqlClient;

namespace VellaVan.Models
{
    class DocumentLog
    {
        /// <summary>
        /// Logs an ADDIN row with the new item's file code, node, name, type, extension, keywords
        /// and size. The row is marked version 1, unlocked and not discoverable.
        /// </summary>
        public static void DocumentLogAdd(string strConnectionString, int intItem_ID, int intSizeBefore, int intSizeAfter, string strSaveName, string strDocumentDate, string strFileCode, string strUserCode, string strNodeID, string strDocumentType, string strExtension, string strKeywords)
        {
            try
            {
                // When SystemControl has several rows, the one with the highest COMPANY value
                // decides. ISNULL turns a missing flag into 0, so logging is on by default. An
                // empty table makes Rows[0] throw, and the catch then ends the call with no entry
                // written.
                DataTable ds = TypeLibrary.SQLSelect(strConnectionString, "SELECT TOP 1 ISNULL(SUPPRESS_DOCLOG,0) 'SUPPRESS_DOCLOG' FROM SystemControl ORDER BY COMPANY DESC", "", null);
                // Field<byte> expects the column to hold a tinyint value; any other type throws,
                // and the entry is skipped.
                if (ds.Rows[0].Field<byte>("SUPPRESS_DOCLOG") != 1)
                {
                    string strSQL = "";
                    strSQL = @"
SET DATEFORMAT dmy
INSERT INTO DocLog(ACTION, FILE_CODE_AFTER, USER_CODE, ITEM_ID_AFTER, NODE_ID_AFTER, NAME_AFTER, TYPE_AFTER, DATE_IN, 
    LOCKED_AFTER, EXTENSION_AFTER, KEYWORD_AFTER, DISCOVERABLE_AFTER, SIZE_AFTER, DOCUMENT_DATE_AFTER, DOC_VERSION_AFTER)
VALUES ('ADDIN', '" + TypeLibrary.ProcessString(strFileCode) + "', '" + TypeLibrary.ProcessString(strUserCode) + "', " +
intItem_ID.ToString() + ", @NodeID, '" + TypeLibrary.ProcessString(strSaveName) + "', '" + TypeLibrary.ProcessString(strDocumentType) + "', GetDate(), 0, '" +
TypeLibrary.ProcessString(strExtension) + "', '" + TypeLibrary.ProcessString(strKeywords) + "', 0, " + intSizeAfter.ToString() + ", @DocumentDate, 1)" +
@"
SET DATEFORMAT mdy";

                    //The document date comes quoted ('dd/MM/yyyy'), as the save's own insert takes it; SET DATEFORMAT dmy reads its value
                    TypeLibrary.SQLNonQuery(strConnectionString, strSQL, new SqlParameter[] {
                        new SqlParameter("@NodeID", strNodeID),
                        new SqlParameter("@DocumentDate", strDocumentDate.Trim('\'')) });
                }
            }
            catch { }
        }

        /// <summary>
        /// Logs an OVERWRITE row with the sizes before and after. The name is read from dcItems
        /// rather than passed in.
        /// </summary>
        public static void DocumentLogOverwrite(string strConnectionString, int intItem_ID, int intSizeBefore, int intSizeAfter, string strFileCode, string strUserCode, string strExtension)
        {
            try
            {
                DataTable ds = TypeLibrary.SQLSelect(strConnectionString, "SELECT TOP 1 ISNULL(SUPPRESS_DOCLOG,0) 'SUPPRESS_DOCLOG' FROM SystemControl ORDER BY COMPANY DESC", "", null);
                if (ds.Rows[0].Field<byte>("SUPPRESS_DOCLOG") != 1)
                {
                    string strSQL = "";
                    // If no dcItems row has this ITEM_ID, Rows[0] below throws and nothing is
                    // logged.
                    DataTable dsName = TypeLibrary.SQLSelect(strConnectionString, "SELECT NAME FROM dcItems WHERE ITEM_ID = " + intItem_ID.ToString(), "", null);
                    strSQL = @"
SET DATEFORMAT dmy
INSERT INTO DocLog(ACTION, FILE_CODE_AFTER, USER_CODE, ITEM_ID_AFTER, NAME_AFTER, DATE_IN, EXTENSION_AFTER, SIZE_BEFORE, SIZE_AFTER)
VALUES ('OVERWRITE', '" + TypeLibrary.ProcessString(strFileCode) + "', '" + TypeLibrary.ProcessString(strUserCode) + "', " + intItem_ID.ToString() + ", '" +
TypeLibrary.ProcessString(dsName.Rows[0].Field<string>("NAME")) + @"',
        GetDate(), '" + TypeLibrary.ProcessString(strExtension) + "', " + intSizeBefore.ToString() + ", " + intSizeAfter.ToString() + ")" +
@"
SET DATEFORMAT mdy";

                    TypeLibrary.SQLNonQuery(strConnectionString, strSQL);
                }
            }
            catch { }
        }

        /// <summary>
        /// Logs a VERSION row whose before and after columns share the same file code, item, name
        /// and extension, so only the sizes and version numbers differ. For example, intVersion 3
        /// gives DOC_VERSION_BEFORE 3 and DOC_VERSION_AFTER 4.
        /// </summary>
        public static void DocumentLogNewVersion(string strConnectionString, int intItem_ID, int intSizeBefore, int intSizeAfter, string strFileCode, string strUserCode, string strExtension, int intVersion)
        {
            try
            {
                DataTable ds = TypeLibrary.SQLSelect(strConnectionString, "SELECT TOP 1 ISNULL(SUPPRESS_DOCLOG,0) 'SUPPRESS_DOCLOG' FROM SystemControl ORDER BY COMPANY DESC", "", null);
                if (ds.Rows[0].Field<byte>("SUPPRESS_DOCLOG") != 1)
                {
                    string strSQL = "";
                    DataTable dsName = TypeLibrary.SQLSelect(strConnectionString, "SELECT NAME FROM dcItems WHERE ITEM_ID = " + intItem_ID.ToString(), "", null);
                    // DATE_OUT and DATE_IN both take GetDate(), so the row marks a single moment
                    // for checking the old version out and the new one in.
                    strSQL = @"
SET DATEFORMAT dmy
INSERT INTO DocLog(ACTION, FILE_CODE_BEFORE, FILE_CODE_AFTER, USER_CODE, ITEM_ID_BEFORE, ITEM_ID_AFTER, NAME_BEFORE, NAME_AFTER, DATE_OUT, DATE_IN,
   EXTENSION_BEFORE, EXTENSION_AFTER, SIZE_BEFORE, SIZE_AFTER, DOC_VERSION_BEFORE, DOC_VERSION_AFTER)
VALUES ('VERSION', '" + TypeLibrary.ProcessString(strFileCode) + "', '" + TypeLibrary.ProcessString(strFileCode) + "', '" + TypeLibrary.ProcessString(strUserCode) + "', " +
intItem_ID.ToString() + ", " + intItem_ID.ToString() + ", '" + TypeLibrary.ProcessString(dsName.Rows[0].Field<string>("NAME")) + "', '" + TypeLibrary.ProcessString(dsName.Rows[0].Field<string>("NAME")) + @"',
   GetDate(),  GetDate(), '" + TypeLibrary.ProcessString(strExtension) + "', '" + TypeLibrary.ProcessString(strExtension) + "', " + intSizeBefore.ToString() + ", " + intSizeAfter.ToString() + ", " + intVersion.ToString() + ", " + (intVersion + 1).ToString() + ")" +
@"
SET DATEFORMAT mdy";

                    // The trailing SET DATEFORMAT mdy sets the session's date order back to mdy
                    // once the insert has run.
                    TypeLibrary.SQLNonQuery(strConnectionString, strSQL);
                }
            }
            catch { }
        }
    }

}
