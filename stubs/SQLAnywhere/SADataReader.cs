// Stand-in for iAnywhere.Data.SQLAnywhere.SADataReader (SQL Anywhere ADO.NET provider, Lexware database), used off
// Windows: the members that DortaNex.SQLAnywhere reads, handed on to the Mono.Data.Sqlite reader.
using Mono.Data.Sqlite;

namespace iAnywhere.Data.SQLAnywhere
{
	internal sealed class SADataReader : System.IDisposable
	{
		private SqliteDataReader m_rReader;

		internal SADataReader(SqliteDataReader i_rReader)
		{
			m_rReader = i_rReader;
		}

		public int FieldCount
		{
			get { return m_rReader.FieldCount; }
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

		public void Dispose()
		{
			m_rReader.Dispose();
		}
	}
}
