/*
 * Represents the receipt table ordered by ID, either whole or limited to one terminal's receipts
 * above a given ID. Each row becomes a ReceiptI.
 */
using LorraTra;
using LorraTra.MS_SQL;

namespace LorraTra.Tables
{
	/// <summary>
	/// 
	/// </summary>
	class Receipt : AbstractTable
	{
		private const string m_sTableRECEIPT = "receipt";

		public const string m_sAMOUNT = "AMOUNT";
		public const string m_sID_PAYMENT = "ID_PAYMENT";
		public const string m_sID_EMPLOYEE = "ID_EMPLOYEE";
		public const string m_sID_TERMINAL = "ID_TERMINAL";
		public const string m_sTIMESTAMP = "TIMESTAMP";
		public const string m_sID_DAYCLOSING = "ID_DAYCLOSING";
		public const string m_sID_MONTHCLOSING = "ID_MONTHCLOSING";
		public const string m_sID_YEARCLOSING = "ID_YEARCLOSING";
		public const string m_sCANCELED = "CANCELED";
		public const string m_sID_CUSTOMER = "ID_CUSTOMER";
		public const string m_sMONEY_GET = "MONEY_GET";
		public const string m_sMONEY_BACK = "MONEY_BACK";

		/// <summary>
		/// 
		/// </summary>
		private int m_iMinID;

		public Receipt()
			: base(m_sTableRECEIPT)
		{
			this.m_sTableORDER_BY = m_sID;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="i_iMinID"></param>
		public Receipt(int i_iMinID, int i_iTerminalID)
			: base(m_sTableRECEIPT)
		{
			m_iMinID = i_iMinID;
			// For example, Receipt(100, 3) selects receipts with ID above 100 from terminal 3, in
			// ID order. The values are integers, so they are written without quotes.
			m_saTableWHERE = new string[] { "ID > " + i_iMinID, "ID_TERMINAL = " + i_iTerminalID };
			this.m_sTableORDER_BY = m_sID;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="i_saData"></param>
		/// <returns></returns>
		protected override AbstractTableI CreateRowInstance(string[] i_saData)
		{
			return new ReceiptI(this, i_saData);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public int GetMaxID()
		{
			// Queries the maximum ID over the whole table, without the ID or terminal filter set
			// by the second constructor.
			return SQLQuerys.GetMaxID(m_sTableRECEIPT, m_sID);
		}
	}
}
