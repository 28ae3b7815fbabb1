/*
 * Each method checks that a code or id exists by running one parameterised SELECT and returning
 * true when at least one row comes back. A null text argument is sent as "", which then matches
 * only rows whose stored value is empty. No method changes data.
 */
using System.Data.SqlClient;

namespace VellaVan.Models
{
    class Validation_Functions
    {
        //A file with this code exists
        public static bool VerifyFileCode(string strConnectionString, string strFileCode)
        {
            return TypeLibrary.SQLSelect(strConnectionString, "SELECT FILE_CODE FROM Files WITH (NOLOCK) WHERE FILE_CODE = @FileCode", "", new SqlParameter[] {
                new SqlParameter("@FileCode", strFileCode ?? "") }).Rows.Count > 0;
        }

        //The document type is in dcTypes
        public static bool VerifyDocumentType(string strConnectionString, string strDocumentType)
        {
            return TypeLibrary.SQLSelect(strConnectionString, "SELECT TYPE FROM dcTypes WHERE TYPE = @Type", "", new SqlParameter[] {
                new SqlParameter("@Type", strDocumentType ?? "") }).Rows.Count > 0;
        }

        //An active user has this code
        public static bool VerifyUserCode(string strConnectionString, string strUserCode)
        {
            // An inactive user with this code gives false, the same as a code that does not exist.
            return TypeLibrary.SQLSelect(strConnectionString, "SELECT USER_CODE FROM Users WITH (NOLOCK) WHERE USER_CODE = @UserCode AND ACTIVE = 1", "", new SqlParameter[] {
                new SqlParameter("@UserCode", strUserCode ?? "") }).Rows.Count > 0;
        }

        //The folder exists and is shared by all files or belongs to this file
        public static bool VerifyDocFolder(string strConnectionString, int intNodeID, string strFileCode)
        {
            // ISNULL makes a folder with a null or empty FILE_CODE pass for any file, so a folder
            // with FILE_CODE A1 passes only when strFileCode is A1.
            return TypeLibrary.SQLSelect(strConnectionString, "SELECT NODE_ID FROM dcFolders WHERE NODE_ID = @NodeID AND (ISNULL(FILE_CODE,'') = '' OR FILE_CODE = @FileCode)", "", new SqlParameter[] {
                new SqlParameter("@NodeID", intNodeID),
                new SqlParameter("@FileCode", strFileCode ?? "") }).Rows.Count > 0;
        }
    }
}
