using System;
using iAnywhere.Data.SQLAnywhere;

namespace DortaNex.SQLAnywhere
{
	/// <summary>
	/// Verbindungen zu den Lexware-Datenbanken über den ADO.NET-Provider von SQL Anywhere.
	/// Jede Abfrage öffnet ihre Verbindung (der Provider hält sie im Pool, CloseConnection leert ihn).
	/// </summary>
	class SQLAnywhereConnection
	{
		// SQL Anywhere: "Ungültige Benutzer-ID oder ungültiges Kennwort"
		public const int m_iSQLE_INVALID_LOGON = -103;

		public static string m_sSQLConnectionStringMain;
		public static string m_sSQLConnectionString;


		/// <summary>
		/// The server is always m_sSA_SERVER. A null password is sent as empty.
		/// </summary>
		public static string GetConnectionString(string i_sDatabase, string i_sUser, string i_sPassword)
		{
			SAConnectionStringBuilder csb = new SAConnectionStringBuilder();
			csb.ServerName = SQLAnywhereConnData.m_sSA_SERVER;
			csb.DatabaseName = i_sDatabase;
			csb.UserID = i_sUser;
			csb.Password = i_sPassword ?? "";
			return csb.ConnectionString;
		}


		// Hauptdatenbank mit dem festen Benutzer und dem (verschlüsselten) Datenbank-Kennwort
		public static string GetConnectionStringMain(string i_sLoginPassword)
		{
			return GetConnectionString(SQLAnywhereConnData.m_sSA_DATABASE_MAIN, SQLAnywhereConnData.m_sSA_LOGIN_USER, i_sLoginPassword);
		}


		public static void CheckDatabaseConnection(string i_sConnectionString)
		{
			// Opens and closes immediately. Any failure, including a refused logon, is thrown to
			// the caller.
			using (SAConnection cn = new SAConnection(i_sConnectionString))
			{
				cn.Open();
			}
		}


		// true: die Anmeldung wurde abgewiesen (falscher Benutzer oder falsches Kennwort)
		public static bool IsLoginRefused(Exception i_rException)
		{
			SAException saEx = i_rException as SAException;
			return saEx != null && saEx.NativeError == m_iSQLE_INVALID_LOGON;
		}


		// Anmeldung an der Hauptdatenbank; false, wenn sie nicht möglich ist
		public static bool SetSQLConnectionMain()
		{
			// Both strings are cleared first. A new main logon also drops the company logon, and
			// after a failed check Open throws.
			m_sSQLConnectionStringMain = null;
			m_sSQLConnectionString = null;

			string sConnectionString = GetConnectionStringMain(SQLAnywhereConnData.m_sSA_LoginPassword);
			if (!Check(sConnectionString))
			{
				return false;
			}
			m_sSQLConnectionStringMain = sConnectionString;
			return true;
		}


		// Anmeldung an der Datenbank des Mandanten; false, wenn sie nicht möglich ist
		public static bool SetSQLConnection(string i_sDatabase)
		{
			// Cleared before the check, so a failed logon does not leave the previous company in
			// use.
			m_sSQLConnectionString = null;

			string sUser = SQLAnywhereConnData.m_sSA_User;
			if (string.IsNullOrEmpty(sUser))
			{
				sUser = SQLAnywhereConnData.m_sSA_USER_DEFAULT;
			}
			string sConnectionString = GetConnectionString(i_sDatabase, sUser, SQLAnywhereConnData.m_sSA_Password);
			if (!Check(sConnectionString))
			{
				return false;
			}
			m_sSQLConnectionString = sConnectionString;
			return true;
		}


		private static bool Check(string i_sConnectionString)
		{
			try
			{
				CheckDatabaseConnection(i_sConnectionString);
				return true;
			}
			catch (Exception ex)
			{
				// A refused logon only goes to the debug log. Other errors are reported through
				// PrintError.
				if (IsLoginRefused(ex))
				{
					xLx.LogDebug("SQLAnywhereConnection.cs/Check: " + ex.Message);
				}
				else
				{
					xLx.PrintError(ex);
				}
				return false;
			}
		}


		// Offene Verbindung zur Hauptdatenbank oder zum Mandanten, für eine Abfrage
		public static SAConnection Open(bool i_bMainDB)
		{
			// Throws when the matching Set call has not succeeded. The caller must dispose the
			// returned connection.
			string sConnectionString = i_bMainDB ? m_sSQLConnectionStringMain : m_sSQLConnectionString;
			if (sConnectionString == null)
			{
				throw new Exception(i_bMainDB ? "Lexware-DB: nicht angemeldet." : "Lexware-DB: kein Mandant angemeldet.");
			}
			SAConnection cn = new SAConnection(sConnectionString);
			cn.Open();
			return cn;
		}


		// Verbindungen im Pool des Providers schließen
		public static void CloseConnection()
		{
			// Clears every pool of the provider, not only those for these connection strings.
			SAConnection.ClearAllPools();
		}
	}
}
