/*
 * Process-wide SQL Server connection settings kept in static fields. Set overwrites all of them in
 * one call, deriving integrated security from the login kind and choosing a fixed instance and
 * database name from the register type.
 */
using System;

using LorraTra.MS_SQL;
using LorraTra.Tables;

namespace LorraTra
{
	public class SQLConnData
	{
		public static bool m_bIntegratedSecurity;
		public static string m_sSQL_Host;
		public static string m_sSQL_Instance;
		public static string m_sSQL_Database;
		public static string m_sSQL_User;
		public static string m_sSQL_Password;

		public static string m_sSQL_Params;

		public static void Set(string i_sParams, string i_sHost, eRegisterType i_eRegisterType, eSQL_Login i_eSQL_Login, string i_sUser = null, string i_sPassword = null)
		{
			m_sSQL_Params = i_sParams;

			m_sSQL_Host = i_sHost;
			m_bIntegratedSecurity = i_eSQL_Login == eSQL_Login.Win;
			m_sSQL_User = i_sUser;
			m_sSQL_Password = i_sPassword;
			switch (i_eRegisterType)
			{
				case eRegisterType.Possoft:
					m_sSQL_Instance = "POSSOFT";
					m_sSQL_Database = "possoft";
					break;
				case eRegisterType.Gastrosoft:
					m_sSQL_Instance = "GASTROSOFT";
					m_sSQL_Database = "gastrosoft";
					break;
				case eRegisterType.Ritosoft:
					m_sSQL_Instance = "RITOSOFT";
					m_sSQL_Database = "ritosoft";
					break;
				default:
					// An unknown register type throws only after params, host and credentials were
					// already overwritten, so instance and database keep the values of any earlier
					// call.
					throw new Exception("Keine gültige DB-Verbindung gewählt!");
			}
		}
	}
}
