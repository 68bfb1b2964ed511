using System;
using System.Collections.Generic;
using System.Linq;
using LorraTra.MS_SQL;

namespace LorraTra.Tables
{
	/// <summary>
	/// 
	/// </summary>
	/// <remarks> Warning: only works with SQL where "ID" is first column.</remarks>
	abstract class AbstractTable
	{
		/// <summary>
		/// Matches no row, so a query with it returns only column names.
		/// </summary>
		public static string[] m_saWHERE_NONE = new string[] { "1=0" };

		/// <summary>
		/// 
		/// </summary>
		public const string m_sID = "ID";

		/// <summary>
		/// 
		/// </summary>
		private string m_sTableName;

		/// <summary>
		/// 
		/// </summary>
		protected string[] m_saTableWHERE;

		/// <summary>
		/// 
		/// </summary>
		protected string m_sTableORDER_BY;

		/// <summary>
		/// 
		/// </summary>
		private string[] m_saCols;

		/// <summary>
		/// 
		/// </summary>
		private List<string[]> m_saaData;

		/// <summary>
		/// 
		/// </summary>
		private List<AbstractTableI> m_raData;

		/// <summary>
		/// 
		/// </summary>
		private List<string[]> m_saaCache;

		/// <summary>
		/// 
		/// </summary>
		private List<AbstractTableI> m_raCache;

		/// <summary>
		/// 
		/// </summary>
		/// <param name="i_sTableName"></param>
		protected AbstractTable(string i_sTableName)
		{
			m_sTableName = i_sTableName;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="i_saData"> table data row</param>
		/// <returns></returns>
		protected virtual AbstractTableI CreateRowInstance(string[] i_saData)
		{
			// Subclasses must override this; GetAll and GetAllByField call it once per loaded row.
			throw new NotImplementedException("Missing: CreateRowInstance()");
		}


		/// <summary>
		/// 
		/// </summary>
		/// <param name="i_bLoadNow"> true to not wait for refill at first read.</param>
		public void Refresh(bool i_bLoadNow = false)
		{
			// Lists are cleared in place, so a list a caller got from GetAll is emptied and later
			// refilled by the next GetAll.
			m_saCols = null;
			m_saaData = null;
			if (m_raData != null)
			{
				m_raData.Clear();
			}
			m_saaCache = null;
			if (m_raCache != null)
			{
				m_raCache.Clear();
			}
			if (i_bLoadNow)
			{
				// Without i_bLoadNow the next GetAll reloads on demand.
				GetAll();
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns>empty fields if no connection</returns>
		public string[] GetFields()
		{
			// Stays null if connecting fails, since errors are swallowed here. The next call then
			// retries.
			if (m_saCols == null)
			{
				try
				{
					// Rebuilds and tests the connection before each load; a failure throws and
					// ends in the empty catch.
					SQLConnection.SetSQLConnection();
					SQLQuerys.GetTableContent(m_sTableName, out m_saCols, m_saWHERE_NONE, null, -1);
				}
				catch (Exception)
				{
				}
			}
			return m_saCols;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="i_sFieldName"></param>
		/// <returns>-1 on all errors</returns>
		public int GetFieldIndex(string i_sFieldName)
		{
			GetFields();
			int iIndex = -1;
			if (m_saCols != null)
			{
				iIndex = Array.IndexOf(m_saCols, i_sFieldName);
			}
			return iIndex;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns>empty list if no connection</returns>
		public List<AbstractTableI> GetAll()
		{
			// A null m_saaData marks a cache miss. After a failed load it stays null, so every
			// call retries and returns an empty list.
			if (m_saaData == null)
			{
				// Cache miss.
				try
				{
					SQLConnection.SetSQLConnection();
					// Also replaces m_saCols, so field indexes match these rows.
					m_saaData = SQLQuerys.GetTableContent(m_sTableName, out m_saCols, m_saTableWHERE, m_sTableORDER_BY, -1);
				}
				catch (Exception)
				{
				}
				if (m_raData == null)
				{
					m_raData = new List<AbstractTableI>();
				}
				else
				{
					m_raData.Clear();
				}

				if (m_saaData != null)
				{
					foreach (string[] sa in m_saaData)
					{
						m_raData.Add(CreateRowInstance(sa));
					}
				}
			}

			return m_raData;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public List<string> GetIDsGrouped(string i_sGroup)
		{
			return SQLQuerys.GetIDsGrouped(m_sTableName, i_sGroup);
		}

		/// <summary>
		/// Store items for potential usage as cache.
		/// </summary>
		/// <param name="i_rAbstractTable"></param>
		protected void CachePut(AbstractTableI i_rAbstractTable)
		{
			List<AbstractTableI> oRA = m_raCache;
			if (oRA == null)
			{
				oRA = new List<AbstractTableI>();
				m_raCache = oRA;
			}
			oRA.Add(i_rAbstractTable);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="i_sFieldName"></param>
		/// <param name="i_sValue"></param>
		/// <returns></returns>
		protected List<AbstractTableI> CacheGet(string i_sFieldName, string i_sValue)
		{
			// Get local cache, cause the cache could be cleared at any time.
			List<AbstractTableI> oRA = m_raCache;
			if (oRA == null || oRA.Count == 0)
			{
				return null;
			}
			List<AbstractTableI> oRes = new List<AbstractTableI>();

			// Indexes come from the current column list, which may trigger a database read. Values
			// are compared exactly with ==, so matching is case-sensitive.
			int iField = GetFieldIndex(i_sFieldName);
			if (iField != -1)
			{
				for (int i = 0; i < oRA.Count; i++)
				{
					AbstractTableI oT = oRA[i];
					if (oT.GetArray()[iField] == i_sValue)
					{
						oRes.Add(oT);
					}
				}
			}
			if (oRes != null && oRes.Count == 0)
			{
				return null;
			}
			return oRes;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="i_sFieldName"></param>
		/// <param name="i_sValue"></param>
		/// <returns>null if none found</returns>
		protected List<AbstractTableI> GetAllByField(string i_sFieldName, string i_sValue, int i_iLimit)
		{
			// Query.
			List<AbstractTableI> oRes = null;

			if (LorraTra.MS_SQL.Tools.IsNumeric(i_sValue))
			{
				i_sValue = xPOS_GS.String2String(i_sValue, false);
			}

    		// silent security check, because no support for parameters.
			if (i_sValue.Contains('\''))
			{
				i_sValue = i_sValue.Replace("'", "''");
			}
			// Example: field Name with value a'b gives "Name='a''b'".
			string[] saWHERE = { i_sFieldName + "='" + i_sValue + "'" };
			if (m_saTableWHERE != null)
			{
				// Link eventually predefined selection restrictions.
				saWHERE = m_saTableWHERE.Concat(saWHERE).ToArray();
			}
			List<string[]> oData = null;
			try
			{
				SQLConnection.SetSQLConnection();
				oData = SQLQuerys.GetTableContent(m_sTableName, out m_saCols, saWHERE, m_sTableORDER_BY, i_iLimit);
			}
			catch (Exception)
			{
			}

			// Process.
			if (oData != null)
			{
				// oData stays null when the load throws, so both an error and no match end as
				// null.
				oRes = new List<AbstractTableI>();
				foreach (string[] saRow in oData)
				{
					AbstractTableI oT = CreateRowInstance(saRow);
					oRes.Add(oT);
				}
			}

			// Normalize special case (since Count > 0 expected)
			if (oRes != null && oRes.Count == 0)
			{
				return null;
			}
			return oRes;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="i_sFieldName"></param>
		/// <param name="i_sValue"></param>
		/// <returns>null if non found</returns>
		public List<AbstractTableI> GetAllByField(string i_sFieldName, string i_sValue)
		{
			return GetAllByField(i_sFieldName, i_sValue, -1);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="i_sFieldName"></param>
		/// <param name="i_sValue"></param>
		/// <returns>null if non found</returns>
		public AbstractTableI GetByField(string i_sFieldName, string i_sValue)
		{
			// The cache is checked first. Only a database hit is cached, and that query is limited
			// to one row; Refresh empties the cache.
			List<AbstractTableI> oRes = CacheGet(i_sFieldName, i_sValue);
			if (oRes != null && oRes.Count > 0)
			{
				return oRes[0];
			}

			oRes = GetAllByField(i_sFieldName, i_sValue, 1);
			if (oRes != null && oRes.Count > 0)
			{
				AbstractTableI oT = oRes[0] ;
				CachePut(oT);
				return oT;
			}

			return null;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="i_sID"></param>
		/// <returns>null if non found</returns>
		public AbstractTableI GetByID(string i_sID)
		{
			return GetByField(m_sID, i_sID);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public int GetCount()
		{
			return SQLQuerys.GetCount(m_sTableName);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="i_sID"></param>
		/// <returns>true on success</returns>
		public bool Delete(string i_sID)
		{
			// Refresh runs whether or not the delete worked, so the next GetAll reloads.
			bool bSucc = SQLQuerys.RowDelete(m_sTableName, m_sID, i_sID, null);
			Refresh();
			return bSucc;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="i_sKeyName"> table key column</param>
		/// <param name="i_saNewIDs"> all wanted items</param>
		/// <param name="i_saOldIDs"> all found items</param>
		/// <returns></returns>
		public string[] DeleteMissing(string i_sKeyName, string[] i_saNewIDs, string[] i_saOldIDs)
		{
			// Copy filter and match for "except" function:
			string[] saWHERE_ByFilterExceptThis = new string[(m_saTableWHERE?.Length ?? 0) + 1];
			// The last slot stays free for the key condition, which is filled per deleted ID.
			for (int i = 0; i < (m_saTableWHERE?.Length ?? 0); i++)
			{
				saWHERE_ByFilterExceptThis[i] = m_saTableWHERE[i];
			}

			// Delete items that do not match "new" list.
			List<string> oDeleted = new List<string>();
			// Old IDs missing from i_saNewIDs are deleted one at a time. A null old ID matches
			// key=''. The returned array lists every ID tried, whatever RowDelete returned.
			foreach (string sOldID in i_saOldIDs)
			{
				bool bFound = false;
				foreach (string sNewID in i_saNewIDs)
				{
					if (sNewID == sOldID)
					{
						bFound = true;
						break;
					}
				}
				if (!bFound)
				{
					// Delete.
					saWHERE_ByFilterExceptThis[saWHERE_ByFilterExceptThis.Length - 1] = i_sKeyName + "='" + (sOldID ?? "").Replace("'", "''") + "'";
					// With a WHERE array, RowDelete ignores key and value, so nulls are fine here.
					SQLQuerys.RowDelete(m_sTableName, null, null, saWHERE_ByFilterExceptThis);
					Refresh();
					oDeleted.Add(sOldID);
				}
			}
			return oDeleted.ToArray();
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="i_sKey"> table key to compare</param>
		/// <param name="i_saValuesExcept"> values not to delete.</param>
		/// <returns> true on success</returns>
		public bool DeleteByMissingIDs(string i_sKey, string[] i_saValuesExcept)
		{
			return SQLQuerys.DeleteByMissingIDs(m_sTableName, m_saTableWHERE, i_sKey, i_saValuesExcept);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns>empty on errors</returns>
		public List<string> GetAllIDs()
		{
			return SQLQuerys.GetAllIDs(m_sTableName, m_saTableWHERE, m_sTableORDER_BY);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="i_saCols"></param>
		/// <returns>empty on errors</returns>
		public List<string[]> GetAllCols(string[] i_saCols)
		{
			return SQLQuerys.GetAllCols(i_saCols, m_sTableName, m_saTableWHERE, m_sTableORDER_BY);
		}
	}

	/// <summary>
	/// 
	/// </summary>
	class AbstractTableI
	{
		object m_oTag;
		public object Tag
		{
			get { return m_oTag; }
			set { m_oTag = value; }
		}

		/// <summary>
		/// 
		/// </summary>
		private AbstractTable m_rAbstractTable;

		/// <summary>
		/// 
		/// </summary>
		private string[] m_saData;

		/// <summary>
		/// 
		/// </summary>
		/// <param name="i_rAbstractTable"></param>
		protected AbstractTableI(AbstractTable i_rAbstractTable, string[] i_saData)
		{
			// The row keeps its table so field names resolve to indexes. m_saData is in the column
			// order of the load.
			m_rAbstractTable = i_rAbstractTable;
			m_saData = i_saData;
		}

		/// <summary>
		/// Returns ID.
		/// </summary>
		/// <returns></returns>
		public string GetID()
		{
			return GetFieldValue(AbstractTable.m_sID);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="i_sFieldName"></param>
		/// <returns></returns>
		public string GetFieldValue(string i_sFieldName)
		{
			string sVal = "";
			int iIndex = GetFieldIndex(i_sFieldName);
			// An unknown field or a short row gives "", never null.
			if (iIndex != -1 && iIndex < m_saData.Length)
			{
				sVal = m_saData[iIndex];
			}
			return sVal;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="i_sFieldName"></param>
		/// <returns></returns>
		protected int GetFieldIndex(string i_sFieldName)
		{
			return m_rAbstractTable.GetFieldIndex(i_sFieldName);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public string[] GetArray()
		{
			return m_saData;
		}
	}
}
