// Stand-in for System.Data.SqlClient.SqlCommand, SqlParameterCollection and SqlParameter (MS SQL Server, register
// database), used off Windows: runs the T-SQL that LorraTra.MS_SQL.SQLQuerys sends on SQLite. SQLite reads [name]
// and @param itself; "SELECT TOP n ..." becomes "SELECT ... LIMIT n" and "TRUNCATE TABLE x" becomes "DELETE FROM x".
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlClient
{
	internal sealed class SqlCommand
	{
		private static readonly Regex m_rSELECT_TOP = new Regex(@"^\s*SELECT\s+TOP\s+(\d+)\s+", RegexOptions.IgnoreCase);
		private static readonly Regex m_rTRUNCATE = new Regex(@"^\s*TRUNCATE\s+TABLE\s+", RegexOptions.IgnoreCase);

		private string m_sCommandText;
		private SqlConnection m_rConnection;
		private SqlParameterCollection m_rParameters = new SqlParameterCollection();

		public SqlCommand(string i_sCommandText, SqlConnection i_rConnection)
		{
			m_sCommandText = i_sCommandText;
			m_rConnection = i_rConnection;
		}

		public string CommandText
		{
			get { return m_sCommandText; }
		}

		/// <summary>
		/// The type is stored but never read, so StoredProcedure still runs CommandText as SQL,
		/// unlike SqlClient, which calls the procedure of that name.
		/// </summary>
		public CommandType CommandType { get; set; }

		public SqlParameterCollection Parameters
		{
			get { return m_rParameters; }
		}

		public SqlDataReader ExecuteReader()
		{
			SqliteDataReader l_rReader = CreateCommand().ExecuteReader();
			m_rConnection.Track(l_rReader);
			return new SqlDataReader(l_rReader);
		}

		public int ExecuteNonQuery()
		{
			return CreateCommand().ExecuteNonQuery();
		}

		public static string Translate(string i_sSql)
		{
			Match l_rTop = m_rSELECT_TOP.Match(i_sSql);
			if (l_rTop.Success)
			{
				i_sSql = "SELECT " + i_sSql.Substring(l_rTop.Length) + " LIMIT " + l_rTop.Groups[1].Value;
			}
			return m_rTRUNCATE.Replace(i_sSql, "DELETE FROM ");
		}

		private SqliteCommand CreateCommand()
		{
			SqliteCommand l_rCmd = m_rConnection.GetConnection().CreateCommand();
			m_rConnection.Track(l_rCmd);
			l_rCmd.CommandText = Translate(m_sCommandText);
			foreach (SqlParameter l_rParam in m_rParameters.GetAll())
			{
				// As SQL Server: a parameter whose Value is null (not DBNull) is not sent.
				if (l_rParam.Value == null)
				{
					throw new InvalidOperationException("Die parametrisierte Abfrage erwartet den Parameter '" + l_rParam.ParameterName + "', der nicht bereitgestellt wurde.");
				}
				l_rCmd.Parameters.Add(new SqliteParameter(l_rParam.ParameterName, l_rParam.Value));
			}
			return l_rCmd;
		}
	}

	internal sealed class SqlParameterCollection
	{
		private List<SqlParameter> m_raParameters = new List<SqlParameter>();

		public SqlParameter Add(string i_sParameterName, SqlDbType i_eSqlDbType)
		{
			SqlParameter l_rParam = new SqlParameter(i_sParameterName);
			m_raParameters.Add(l_rParam);
			return l_rParam;
		}

		internal List<SqlParameter> GetAll()
		{
			return m_raParameters;
		}
	}

	// The type (always VarChar here) is left to SQLite: like SQL Server, it turns the text into the column's type.
	internal sealed class SqlParameter
	{
		public SqlParameter(string i_sParameterName)
		{
			ParameterName = i_sParameterName;
		}

		public string ParameterName { get; private set; }

		public object Value { get; set; }
	}
}
