using System;
using System.Collections.Generic;
using System.Linq;

namespace DortaNex.SQLAnywhere
{
	/// <summary>
	/// Tabelle der Lexware-Datenbank (SQL Anywhere): liest zeilenweise und hält die gelesenen Zeilen im Cache.
	/// </summary>
	/// <remarks> Tabellen des Mandanten, außer sie liegen in der Hauptdatenbank (i_bMainDB).</remarks>
	abstract class AbstractTable
	{
		/// <summary>
		/// This condition matches no row, so GetFields uses it to read only the column names.
		/// </summary>
		public static string[] m_saWHERE_NONE = new string[] { "1=0" };

		/// <summary>
		/// Stand aller Caches: xLx.ClearCache() zählt hoch, jede Tabelle verwirft dann ihren Cache.
		/// </summary>
		private static int m_iCacheGenerationAll = 0;

		/// <summary>
		/// 
		/// </summary>
		private string m_sTableName;

		/// <summary>
		/// true: Tabelle der Hauptdatenbank (nicht des Mandanten)
		/// </summary>
		private bool m_bMainDB;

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
		private List<AbstractTableI> m_raCache;

		/// <summary>
		/// 
		/// </summary>
		private int m_iCacheGeneration = 0;

		/// <summary>
		/// 
		/// </summary>
		/// <param name="i_sTableName"></param>
		protected AbstractTable(string i_sTableName)
			: this(i_sTableName, false)
		{
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="i_sTableName"></param>
		/// <param name="i_bMainDB"> true: Tabelle der Hauptdatenbank</param>
		protected AbstractTable(string i_sTableName, bool i_bMainDB)
		{
			m_sTableName = i_sTableName;
			m_bMainDB = i_bMainDB;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="i_saData"> table data row</param>
		/// <returns></returns>
		protected abstract AbstractTableI CreateRowInstance(string[] i_saData);

		/// <summary>
		/// Alle Caches verwerfen (xLx.ClearCache, Wechsel des Mandanten).
		/// </summary>
		public static void RefreshAll()
		{
			m_iCacheGenerationAll++;
		}

		/// <summary>
		/// 
		/// </summary>
		private void CheckCache()
		{
			// A table that lags behind the shared counter drops its data once, on its next read.
			// After two RefreshAll calls it catches up in a single step.
			if (m_iCacheGeneration != m_iCacheGenerationAll)
			{
				m_iCacheGeneration = m_iCacheGenerationAll;
				Refresh(false);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="i_bLoadNow"> true to not wait for refill at first read.</param>
		public void Refresh(bool i_bLoadNow = false)
		{
			// The column names are dropped too, so GetFields and GetFieldIndex query the database
			// again after a refresh.
			m_saCols = null;
			m_saaData = null;
			if (m_raData != null)
			{
				// The list is cleared in place rather than replaced, so a list already returned by
				// GetAll is emptied as well.
				m_raData.Clear();
			}
			// Rows cached by GetByField are discarded together with the data.
			m_raCache = null;
			if (i_bLoadNow)
			{
				GetAll();
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns>null if no connection</returns>
		public string[] GetFields()
		{
			CheckCache();
			// On failure m_saCols stays null, and the next call tries again.
			if (m_saCols == null)
			{
				try
				{
					SQLAnywhereQuerys.GetTableContent(m_sTableName, out m_saCols, m_saWHERE_NONE, null, -1, m_bMainDB);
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
				// SQL Anywhere: Spaltennamen ohne Unterscheidung von Groß- und Kleinschreibung
				iIndex = Array.FindIndex(m_saCols, s => string.Equals(s, i_sFieldName, StringComparison.OrdinalIgnoreCase));
			}
			return iIndex;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns>empty list if no connection</returns>
		public List<AbstractTableI> GetAll()
		{
			CheckCache();
			// Null means not loaded. A failed read leaves it null, so this call returns an empty
			// list and the next GetAll queries again.
			if (m_saaData == null)
			{
				// Cache miss.
				try
				{
					// This also rereads m_saCols, so the column positions match the rows just
					// read.
					m_saaData = SQLAnywhereQuerys.GetTableContent(m_sTableName, out m_saCols, m_saTableWHERE, m_sTableORDER_BY, -1, m_bMainDB);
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
						// One row object per data row. Each uses this table to resolve field
						// names.
						m_raData.Add(CreateRowInstance(sa));
					}
				}
			}

			return m_raData;
		}

		/// <summary>
		/// Store items for potential usage as cache.
		/// </summary>
		/// <param name="i_rAbstractTable"></param>
		protected void CachePut(AbstractTableI i_rAbstractTable)
		{
			// Works on a local reference, as in CacheGet, because Refresh may set m_raCache to
			// null.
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
		/// <returns>null if none found</returns>
		protected AbstractTableI CacheGet(string i_sFieldName, string i_sValue)
		{
			// Get local cache, cause the cache could be cleared at any time.
			List<AbstractTableI> oRA = m_raCache;
			if (oRA == null || oRA.Count == 0)
			{
				return null;
			}

			// This may load the column names from the database. An unknown field gives -1 and
			// therefore no cache hit.
			int iField = GetFieldIndex(i_sFieldName);
			if (iField != -1)
			{
				for (int i = 0; i < oRA.Count; i++)
				{
					AbstractTableI oT = oRA[i];
					// Values are compared without regard to case, like the column names.
					if (string.Equals(oT.GetArray()[iField], i_sValue, StringComparison.OrdinalIgnoreCase))
					{
						return oT;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// First row whose field has the value (within the table's WHERE and i_saWhere).
		/// </summary>
		/// <param name="i_sFieldName"></param>
		/// <param name="i_sValue"></param>
		/// <param name="i_saWhere"> further conditions, or null</param>
		/// <returns>null if none found</returns>
		public AbstractTableI GetByField(string i_sFieldName, string i_sValue, string[] i_saWhere = null)
		{
			CheckCache();
			// With extra conditions the cache is bypassed in both directions. Such a row is
			// neither looked up nor stored.
			if (i_saWhere == null)
			{
				AbstractTableI oCached = CacheGet(i_sFieldName, i_sValue);
				if (oCached != null)
				{
					return oCached;
				}
			}

			// A null value returns null without a query.
			if (i_sValue == null)
			{
				return null;
			}
			// Digits with '.' or ',' only, e.g. "12,50", go through xLx.String2String first. An
			// empty string also counts as numeric.
			if (IsNumeric(i_sValue))
			{
				i_sValue = xLx.String2String(i_sValue);
			}

			// silent security check, because no support for parameters.
			string[] saWHERE = { i_sFieldName + "='" + i_sValue.Replace("'", "''") + "'" };
			if (m_saTableWHERE != null)
			{
				// Link eventually predefined selection restrictions.
				saWHERE = m_saTableWHERE.Concat(saWHERE).ToArray();
			}
			if (i_saWhere != null)
			{
				saWHERE = saWHERE.Concat(i_saWhere).ToArray();
			}

			// ein Fehler ist kein "nicht gefunden": die Ausnahme geht an den Aufrufer
			List<string[]> oData = SQLAnywhereQuerys.GetTableContent(m_sTableName, out m_saCols, saWHERE, m_sTableORDER_BY, 1, m_bMainDB);

			if (oData != null && oData.Count > 0)
			{
				AbstractTableI oT = CreateRowInstance(oData[0]);
				if (i_saWhere == null)
				{
					CachePut(oT);
				}
				return oT;
			}

			return null;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="i_sNumber"></param>
		/// <returns></returns>
		private static bool IsNumeric(string i_sNumber)
		{
			// An empty string returns true.
			foreach (char ch in i_sNumber)
			{
				if ((ch < '0' || ch > '9') && ch != '.' && ch != ',')
				{
					return false;
				}
			}
			return true;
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
			// The last slot is kept free for the key condition and rewritten for each ID that is
			// deleted.
			for (int i = 0; i < (m_saTableWHERE?.Length ?? 0); i++)
			{
				saWHERE_ByFilterExceptThis[i] = m_saTableWHERE[i];
			}

			// Delete items that do not match "new" list.
			List<string> oDeleted = new List<string>();
			// IDs are compared exactly, with case. Each deletion refreshes the table, so its cache
			// is dropped after every delete.
			foreach (string sOldID in i_saOldIDs)
			{
				if (!i_saNewIDs.Contains(sOldID))
				{
					// Delete.
					saWHERE_ByFilterExceptThis[saWHERE_ByFilterExceptThis.Length - 1] = i_sKeyName + "='" + (sOldID ?? "").Replace("'", "''") + "'";
					SQLAnywhereQuerys.RowDelete(m_sTableName, null, null, saWHERE_ByFilterExceptThis);
					Refresh();
					oDeleted.Add(sOldID);
				}
			}
			return oDeleted.ToArray();
		}
	}

	/// <summary>
	/// Zeile einer Lexware-Tabelle
	/// </summary>
	class AbstractTableI
	{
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
		/// <param name="i_saData"></param>
		protected AbstractTableI(AbstractTable i_rAbstractTable, string[] i_saData)
		{
			// The row keeps its table so it can map field names to column positions.
			m_rAbstractTable = i_rAbstractTable;
			m_saData = i_saData;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="i_sFieldName"></param>
		/// <returns>"" if the field is unknown</returns>
		public string GetFieldValue(string i_sFieldName)
		{
			string sVal = "";
			int iIndex = GetFieldIndex(i_sFieldName);
			// An unknown field, or a row shorter than the column list, gives "" instead of an
			// exception.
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
			// Returns the internal array, not a copy. Changes to it show up in the cached row.
			return m_saData;
		}
	}
}
