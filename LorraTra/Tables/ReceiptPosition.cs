using System;

using LorraTra;
using LorraTra.MS_SQL;

namespace LorraTra.Tables
{
	/// <summary>
	/// 
	/// </summary>
	class ReceiptPosition : AbstractTable
	{
		/// <summary>
		/// 
		/// </summary>
		private const string m_sTablePOSITIONS = "positions";

		/// <summary>
		/// 
		/// </summary>
		private string m_sReceiptNo;

		/// <summary>
		/// 
		/// </summary>
		/// <param name="i_sReceiptID"> filter</param>
		public ReceiptPosition(string i_sReceiptID)
			: base(m_sTablePOSITIONS)
		{
			// Filters all reads to one receipt. Single quotes are doubled so the ID stays inside
			// the SQL literal: "12'3" becomes ID_RECEIPT='12''3'. A null ID filters on an empty
			// string.
			m_saTableWHERE = new string[] { ReceiptPositionI.m_sID_RECEIPT + "='" + (i_sReceiptID ?? "").Replace("'", "''") + "'" };
			m_sReceiptNo = i_sReceiptID;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="i_saData"></param>
		/// <returns></returns>
		protected override AbstractTableI CreateRowInstance(string[] i_saData)
		{
			return new ReceiptPositionI(this, i_saData);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="i_rReceiptPosition"></param>
		/// <param name="i_saCols"></param>
		/// <param name="i_saValues"></param>
		/// <returns> true on success</returns>
		public bool Update(ReceiptPositionI i_rReceiptPosition, string[] i_saCols, string[] i_saValues)
		{
			bool bSucc = false;
			// A null position returns false and skips the refresh.
			if (i_rReceiptPosition != null)
			{
				bSucc = LorraTra.MS_SQL.SQLQuerys.RowUpdate(m_sTablePOSITIONS, m_sID, i_rReceiptPosition.GetID(), i_saCols, i_saValues, null);
				Refresh();
			}
			return bSucc;
		}
	}
}
