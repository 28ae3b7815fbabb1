/*
 * Stores one named preference per user in AddinPreferences, as text in TEXT_VALUE or as a number
 * in INT_VALUE. The public overloads all funnel into the private SavePreference, which first
 * selects the row for the user and name. It then updates the chosen column if that row exists, or
 * inserts a new row otherwise. Parameters builds a fresh parameter set for each of those queries.
 */
using System.Data;
using System.Data.SqlClient;

namespace VellaVan.Models
{
    class SaveUserPreference
    {
        //Insert or update the user's text preference in AddinPreferences
        public static void SavePreference(string strConnectionString, string strPreferenceName, string strUserCode, string strValue)
        {
            // A null value is stored as an empty string, so TEXT_VALUE is never written as null
            // from here.
            SavePreference(strConnectionString, strPreferenceName, strUserCode, "TEXT_VALUE", strValue ?? "");
        }

        //Insert or update the user's number preference in AddinPreferences
        public static void SavePreference(string strConnectionString, string strPreferenceName, string strUserCode, int intValue)
        {
            SavePreference(strConnectionString, strPreferenceName, strUserCode, "INT_VALUE", intValue);
        }

        /// <summary>
        /// Goes through the text overload under the fixed name Outlook_LastFileCode, so a null code
        /// is saved as "".
        /// </summary>
        public static void SaveLastFileCodeUsed(string strConnectionString, string strUserCode, string strFileCode)
        {
            SavePreference(strConnectionString, "Outlook_LastFileCode", strUserCode, strFileCode);
        }

        /// <summary>
        /// strColumn names the only column written; on update the other value column keeps what it
        /// had, and on insert it is left out of the statement.
        /// </summary>
        private static void SavePreference(string strConnectionString, string strPreferenceName, string strUserCode, string strColumn, object objValue)
        {
            DataTable tblPreference = TypeLibrary.SQLSelect(strConnectionString, "SELECT PREFERENCE_NAME FROM AddinPreferences WHERE USER_CODE = @UserCode AND PREFERENCE_NAME = @PreferenceName", "", Parameters(strPreferenceName, strUserCode, objValue));
            // Any matching row counts as existing, so a second save for the same user and name
            // updates instead of adding a row.
            if (tblPreference.Rows.Count > 0)
            {
                TypeLibrary.SQLNonQuery(strConnectionString, "UPDATE AddinPreferences SET " + strColumn + " = @Value WHERE USER_CODE = @UserCode AND PREFERENCE_NAME = @PreferenceName", Parameters(strPreferenceName, strUserCode, objValue));
            }
            else
            {
                TypeLibrary.SQLNonQuery(strConnectionString, "INSERT INTO AddinPreferences (USER_CODE, PREFERENCE_NAME, " + strColumn + ") VALUES (@UserCode, @PreferenceName, @Value)", Parameters(strPreferenceName, strUserCode, objValue));
            }
        }

        //A parameter belongs to one command, so each query gets its own
        private static SqlParameter[] Parameters(string strPreferenceName, string strUserCode, object objValue)
        {
            // A null user code is sent as "", while the preference name and value go through
            // unchanged.
            return new SqlParameter[] {
                new SqlParameter("@UserCode", strUserCode ?? ""),
                new SqlParameter("@PreferenceName", strPreferenceName),
                new SqlParameter("@Value", objValue) };
        }
    }
}
