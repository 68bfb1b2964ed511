using System;
using System.Data.SqlClient;
using System.Security.Principal;

namespace LorraTra.MS_SQL
{
    class SQLConnection
    {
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
            string myHost = SQLConnData.m_sSQL_Host;
            string myInstance = SQLConnData.m_sSQL_Instance;
            string myDatabase = SQLConnData.m_sSQL_Database;
            string myUser = SQLConnData.m_sSQL_User;
            string myPassword = SQLConnData.m_sSQL_Password;

            SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder();
            csb.DataSource = myHost + "\\" + myInstance;
            csb.InitialCatalog = myDatabase;
            if (SQLConnData.m_bIntegratedSecurity)
            {
                csb.IntegratedSecurity = true;
            }
            else
            {
                csb.UserID = myUser;
                csb.Password = myPassword;
            }
            m_sSQLConnectionString = csb.ConnectionString;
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
                SQLConnection.IsConnectedDatabase = false;
                throw;
            }
    	}
    }
}
