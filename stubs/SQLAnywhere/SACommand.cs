// Stand-in for iAnywhere.Data.SQLAnywhere.SACommand, SAParameterCollection, SAParameter and SADbType (SQL Anywhere
// ADO.NET provider, Lexware database), used off Windows: runs the SQL that DortaNex.SQLAnywhere sends on SQLite.
// SQLite reads "name" quoting and the positional ? parameters itself; "SELECT TOP n ..." becomes "SELECT ... LIMIT n".
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace iAnywhere.Data.SQLAnywhere
{
	internal sealed class SACommand
	{
		private static readonly Regex m_rSELECT_TOP = new Regex(@"^\s*SELECT\s+TOP\s+(\d+)\s+", RegexOptions.IgnoreCase);

		private string m_sCommandText;
		private SAConnection m_rConnection;
		private SAParameterCollection m_rParameters = new SAParameterCollection();

		public SACommand(string i_sCommandText, SAConnection i_rConnection)
		{
			m_sCommandText = i_sCommandText;
			m_rConnection = i_rConnection;
		}

		public CommandType CommandType { get; set; }

		public SAParameterCollection Parameters
		{
			get { return m_rParameters; }
		}

		public SADataReader ExecuteReader()
		{
			SqliteDataReader l_rReader = CreateCommand().ExecuteReader();
			m_rConnection.Track(l_rReader);
			return new SADataReader(l_rReader);
		}

		public object ExecuteScalar()
		{
			return CreateCommand().ExecuteScalar();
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
			return i_sSql;
		}

		private SqliteCommand CreateCommand()
		{
			SqliteCommand l_rCmd = m_rConnection.GetConnection().CreateCommand();
			m_rConnection.Track(l_rCmd);
			l_rCmd.CommandText = Translate(m_sCommandText);
			// ? parameters are bound by position, as by SQL Anywhere: the names do not matter.
			foreach (SAParameter l_rParam in m_rParameters.GetAll())
			{
				SqliteParameter l_rSqlite = l_rCmd.CreateParameter();
				l_rSqlite.Value = l_rParam.Value ?? System.DBNull.Value;
				l_rCmd.Parameters.Add(l_rSqlite);
			}
			return l_rCmd;
		}
	}

	internal sealed class SAParameterCollection
	{
		private List<SAParameter> m_raParameters = new List<SAParameter>();

		public SAParameter Add(string i_sParameterName, SADbType i_eSADbType)
		{
			SAParameter l_rParam = new SAParameter(i_sParameterName);
			m_raParameters.Add(l_rParam);
			return l_rParam;
		}

		internal List<SAParameter> GetAll()
		{
			return m_raParameters;
		}
	}

	// The type (always VarChar here) is left to SQLite: like SQL Anywhere, it turns the text into the column's type.
	internal sealed class SAParameter
	{
		public SAParameter(string i_sParameterName)
		{
			ParameterName = i_sParameterName;
		}

		public string ParameterName { get; private set; }

		public object Value { get; set; }
	}

	internal enum SADbType
	{
		VarChar
	}
}
