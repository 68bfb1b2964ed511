using System;

namespace DortaNex.SQLAnywhere
{
	/// <summary>
	/// Anmeldedaten der Lexware-Datenbanken: Hauptdatenbank (Mandantenliste) und Datenbank des Mandanten.
	/// </summary>
	class SQLAnywhereConnData
	{
		// Datenbankserver von Lexware und seine Hauptdatenbank
		public const string m_sSA_SERVER = "lxdbsrv";
		public const string m_sSA_DATABASE_MAIN = "LXOffice";

		// Anmeldung an der Hauptdatenbank: fester Benutzer, Kennwort = verschlüsseltes Datenbank-Kennwort ("" = keines)
		public const string m_sSA_LOGIN_USER = "_login_";

		// Anmeldung am Mandanten ohne hinterlegten Benutzer
		public const string m_sSA_USER_DEFAULT = "Supervisor";

		/// <summary>
		/// Empty means no password. SetLoginPassword also turns null into empty.
		/// </summary>
		public static string m_sSA_LoginPassword = "";
		/// <summary>
		/// Null or empty makes SetSQLConnection log on as m_sSA_USER_DEFAULT.
		/// </summary>
		public static string m_sSA_User = null;
		public static string m_sSA_Password = null;

		public static void SetLoginPassword(string i_sEncryptedPassword)
		{
			m_sSA_LoginPassword = i_sEncryptedPassword ?? "";
		}

		public static void SetUser(string i_sUser, string i_sEncryptedPassword)
		{
			m_sSA_User = i_sUser;
			m_sSA_Password = i_sEncryptedPassword;
		}

		/// <summary>
		/// Returns to the state before any logon data was set.
		/// </summary>
		public static void Reset()
		{
			m_sSA_LoginPassword = "";
			m_sSA_User = null;
			m_sSA_Password = null;
		}
	}
}
