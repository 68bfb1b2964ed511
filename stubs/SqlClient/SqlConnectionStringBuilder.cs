// Stand-in for System.Data.SqlClient.SqlConnectionStringBuilder (MS SQL Server, register database), used off Windows:
// only the properties that LorraTra.MS_SQL.SQLConnection sets, written with the keywords of the real class.
using System.Data.Common;

namespace System.Data.SqlClient
{
	internal sealed class SqlConnectionStringBuilder : DbConnectionStringBuilder
	{
		public const string m_sDATA_SOURCE = "Data Source";
		public const string m_sINITIAL_CATALOG = "Initial Catalog";
		public const string m_sINTEGRATED_SECURITY = "Integrated Security";
		public const string m_sUSER_ID = "User ID";
		public const string m_sPASSWORD = "Password";

		public string DataSource
		{
			set { this[m_sDATA_SOURCE] = value; }
		}

		public string InitialCatalog
		{
			set { this[m_sINITIAL_CATALOG] = value; }
		}

		public bool IntegratedSecurity
		{
			set { this[m_sINTEGRATED_SECURITY] = value.ToString(); }
		}

		public string UserID
		{
			set { this[m_sUSER_ID] = value; }
		}

		public string Password
		{
			set { this[m_sPASSWORD] = value; }
		}
	}
}
