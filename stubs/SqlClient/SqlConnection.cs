// Stand-in for System.Data.SqlClient.SqlConnection (MS SQL Server, register database), used off Windows.
// The catalog of the connection string (possoft, gastrosoft, ritosoft) is a SQLite file in the stand-in data
// folder (Lx2KasseStubs.StubData), opened through Mono.Data.Sqlite. A missing file or a refused login fails in
// Open(), as an unreachable server does. SQL logins are checked against the table stub_logins(user, password)
// of that database; Windows integrated security is accepted.
using System.Collections.Generic;
using System.Data.Common;
using Mono.Data.Sqlite;
using Lx2KasseStubs;

namespace System.Data.SqlClient
{
	internal sealed class SqlConnection : IDisposable
	{
		private string m_sConnectionString;
		private SqliteConnection m_rConnection;
		private List<IDisposable> m_raOpen = new List<IDisposable>();

		public SqlConnection(string i_sConnectionString)
		{
			m_sConnectionString = i_sConnectionString;
		}

		public void Open()
		{
			DbConnectionStringBuilder l_rCsb = new DbConnectionStringBuilder();
			l_rCsb.ConnectionString = m_sConnectionString;

			object l_oCatalog;
			l_rCsb.TryGetValue(SqlConnectionStringBuilder.m_sINITIAL_CATALOG, out l_oCatalog);
			string l_sFile = StubData.GetDatabaseFile(Convert.ToString(l_oCatalog));

			SqliteConnection l_rConnection = new SqliteConnection("Data Source=" + l_sFile);
			l_rConnection.Open();

			object l_oIntegrated;
			l_rCsb.TryGetValue(SqlConnectionStringBuilder.m_sINTEGRATED_SECURITY, out l_oIntegrated);
			if (!string.Equals(Convert.ToString(l_oIntegrated), "True", StringComparison.OrdinalIgnoreCase))
			{
				object l_oUser, l_oPassword;
				l_rCsb.TryGetValue(SqlConnectionStringBuilder.m_sUSER_ID, out l_oUser);
				l_rCsb.TryGetValue(SqlConnectionStringBuilder.m_sPASSWORD, out l_oPassword);
				long l_lFound;
				using (SqliteCommand l_rCmd = l_rConnection.CreateCommand())
				{
					// Login names are case-insensitive on SQL Server, passwords are not.
					l_rCmd.CommandText = "SELECT COUNT(*) FROM stub_logins WHERE user = @user COLLATE NOCASE AND password = @password";
					l_rCmd.Parameters.Add(new SqliteParameter("@user", Convert.ToString(l_oUser)));
					l_rCmd.Parameters.Add(new SqliteParameter("@password", Convert.ToString(l_oPassword)));
					l_lFound = Convert.ToInt64(l_rCmd.ExecuteScalar());
				}
				if (l_lFound == 0)
				{
					l_rConnection.Dispose();
					throw new Exception("Fehler bei der Anmeldung für den Benutzer '" + l_oUser + "'.");
				}
			}
			m_rConnection = l_rConnection;
		}

		internal SqliteConnection GetConnection()
		{
			return m_rConnection;
		}

		// Commands and readers are left open by the callers: they end with the connection.
		internal void Track(IDisposable i_rOpen)
		{
			m_raOpen.Add(i_rOpen);
		}

		public void Dispose()
		{
			for (int i = m_raOpen.Count - 1; i >= 0; i--)
			{
				m_raOpen[i].Dispose();
			}
			m_raOpen.Clear();
			if (m_rConnection != null)
			{
				m_rConnection.Dispose();
				m_rConnection = null;
			}
		}
	}
}
