// Stand-in for System.Data.SqlClient.SqlDataReader (MS SQL Server, register database), used off Windows:
// the members that LorraTra.MS_SQL.SQLQuerys reads, handed on to the Mono.Data.Sqlite reader.
using Mono.Data.Sqlite;

namespace System.Data.SqlClient
{
	internal sealed class SqlDataReader
	{
		private SqliteDataReader m_rReader;

		internal SqlDataReader(SqliteDataReader i_rReader)
		{
			m_rReader = i_rReader;
		}

		public int VisibleFieldCount
		{
			get { return m_rReader.VisibleFieldCount; }
		}

		public object this[int i_iField]
		{
			get { return m_rReader[i_iField]; }
		}

		public string GetName(int i_iField)
		{
			return m_rReader.GetName(i_iField);
		}

		public bool Read()
		{
			return m_rReader.Read();
		}
	}
}
