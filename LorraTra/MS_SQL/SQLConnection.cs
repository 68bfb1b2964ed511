/*
 * Builds a SQL Server connection string from the static settings in SQLConnData and stores it in a
 * static field that every SQLQuerys method reads. It then proves the string by opening one
 * connection. SetSQLConnection must run before any query. It records the outcome in
 * IsConnectedDatabase and, on failure, reports the error and rethrows it to its caller.
 */
using System;
using System.Data.SqlClient;
using System.Security.Principal;

namespace LorraTra.MS_SQL
{
    class SQLConnection
    {
        /// <summary>
        /// Null until SetSQLConnection assigns it. Each query opens and disposes its own connection
        /// from this string.
        /// </summary>
        public static string m_sSQLConnectionString;

        public static bool IsConnectedDatabase;


        public static void CheckDatabaseConnection()
        {
            using (SqlConnection cn = new SqlConnection(m_sSQLConnectionString))
            {
                try
                {
                    cn.Open();
                }
                catch (Exception err)
                {
                    // Only the message of the caught error is carried into the new exception. The
                    // extra note is appended only when the current Windows user is not in the
                    // Administrators role.
                    string sUserMissing = null;
                    WindowsIdentity identity = WindowsIdentity.GetCurrent();
                    WindowsPrincipal principal = new WindowsPrincipal(identity);
                    bool bIsAdmin = principal.IsInRole(WindowsBuiltInRole.Administrator);
                    if (!bIsAdmin)
                    { sUserMissing = "Mögliche Ursache: Das Programm läuft derzeit ohne Administratorrechte."; }
                    throw new Exception("GS-DB CheckDatabaseConnection:\n\n" + err.Message + "\n\n" + sUserMissing);
                }                
            }
    	}


        public static void SetSQLConnection()
        {            
            SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder();
            csb.DataSource = SQLConnData.m_sSQL_Host + "\\" + SQLConnData.m_sSQL_Instance;
            csb.InitialCatalog = SQLConnData.m_sSQL_Database;
            if (SQLConnData.m_bIntegratedSecurity)
            {
                csb.IntegratedSecurity = true;
            }
            else
            {
                csb.UserID = SQLConnData.m_sSQL_User;
                csb.Password = SQLConnData.m_sSQL_Password;
            }
            m_sSQLConnectionString = csb.ConnectionString;
            // Extra parameters are appended after a semicolon, outside the builder, so the builder
            // does not check them.
            if (!string.IsNullOrEmpty(SQLConnData.m_sSQL_Params))
            { m_sSQLConnectionString += ";" + SQLConnData.m_sSQL_Params; }

            try
            {
                CheckDatabaseConnection();
                SQLConnection.IsConnectedDatabase = true;
            }
            catch (Exception ex)
            {
                xPOS_GS.PrintError(ex);
                // The flag is cleared before rethrowing, so a caller that catches the error still
                // sees the failed state.
                SQLConnection.IsConnectedDatabase = false;
                throw;
            }
    	}
    }
}
