// Stand-in for iAnywhere.Data.SQLAnywhere.SAConnection, SAConnectionStringBuilder and SAException (SQL Anywhere
// ADO.NET provider, Lexware database), used off Windows. The DatabaseName of the connection string (LXOffice, the
// company databases F1, F2, ...) is a SQLite file in the stand-in data folder (Lx2KasseStubs.StubData), opened
// through Mono.Data.Sqlite; the ServerName is not used. Each database keeps the logins it accepts in its table
// stub_logins(user, password): another login fails in Open() with SQL Anywhere's error -103, a missing database
// with -83, as on the real server. The stand-in does not pool connections.
using System.Collections.Generic;
using System.Data.Common;
using Mono.Data.Sqlite;
using Lx2KasseStubs;

namespace iAnywhere.Data.SQLAnywhere
{
	internal sealed class SAConnection : System.IDisposable
	{
		private const int m_iSQLE_DATABASE_NOT_FOUND = -83;
		private const int m_iSQLE_INVALID_LOGON = -103;

		private string m_sConnectionString;
		private SqliteConnection m_rConnection;
		private List<System.IDisposable> m_raOpen = new List<System.IDisposable>();

		public SAConnection(string i_sConnectionString)
		{
			m_sConnectionString = i_sConnectionString;
		}

		// No pool in the stand-in: every connection is closed when its user disposes it.
		public static void ClearAllPools()
		{
		}

		public void Open()
		{
			SAConnectionStringBuilder l_rCsb = new SAConnectionStringBuilder();
			l_rCsb.ConnectionString = m_sConnectionString;

			string l_sFile;
			try
			{
				l_sFile = StubData.GetDatabaseFile(l_rCsb.DatabaseName);
			}
			catch (System.Exception e)
			{
				throw new SAException(m_iSQLE_DATABASE_NOT_FOUND, "Die angegebene Datenbank wurde nicht gefunden. " + e.Message);
			}

			SqliteConnection l_rConnection = new SqliteConnection("Data Source=" + l_sFile);
			l_rConnection.Open();

			long l_lFound;
			using (SqliteCommand l_rCmd = l_rConnection.CreateCommand())
			{
				// User IDs are case-insensitive in SQL Anywhere, passwords are not.
				l_rCmd.CommandText = "SELECT COUNT(*) FROM stub_logins WHERE user = @user COLLATE NOCASE AND password = @password COLLATE BINARY";
				l_rCmd.Parameters.Add(new SqliteParameter("@user", l_rCsb.UserID));
				l_rCmd.Parameters.Add(new SqliteParameter("@password", l_rCsb.Password));
				l_lFound = System.Convert.ToInt64(l_rCmd.ExecuteScalar());
			}
			if (l_lFound == 0)
			{
				l_rConnection.Dispose();
				throw new SAException(m_iSQLE_INVALID_LOGON, "Ungültige Benutzer-ID oder ungültiges Kennwort");
			}
			m_rConnection = l_rConnection;
		}

		internal SqliteConnection GetConnection()
		{
			return m_rConnection;
		}

		// Commands and readers end with their connection.
		internal void Track(System.IDisposable i_rOpen)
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

	internal sealed class SAConnectionStringBuilder : DbConnectionStringBuilder
	{
		public string ServerName
		{
			get { return Get("ServerName", "ENG"); }
			set { this["ServerName"] = value; }
		}

		public string DatabaseName
		{
			get { return Get("DatabaseName", "DBN"); }
			set { this["DatabaseName"] = value; }
		}

		public string UserID
		{
			get { return Get("UserID", "UID"); }
			set { this["UserID"] = value; }
		}

		public string Password
		{
			get { return Get("Password", "PWD"); }
			set { this["Password"] = value; }
		}

		// Long keyword or its short form, as SQL Anywhere reads both.
		private string Get(string i_sKeyword, string i_sShort)
		{
			object l_oValue;
			if (TryGetValue(i_sKeyword, out l_oValue) || TryGetValue(i_sShort, out l_oValue))
			{
				return System.Convert.ToString(l_oValue);
			}
			return "";
		}
	}

	internal sealed class SAException : System.Exception
	{
		public SAException(int i_iNativeError, string i_sMessage)
			: base(i_sMessage)
		{
			NativeError = i_iNativeError;
		}

		public int NativeError { get; private set; }
	}
}
