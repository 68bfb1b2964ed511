using System;

namespace DortaNex {
	/// <summary>
	/// Carries the article and serial number of a rejected serial change. The receipt item is added
	/// later through SetReceiptItemId.
	/// </summary>
	public class ChangeSerialException : Exception {
		public ChangeSerialException(string i_sMessage, string i_sArticleNo, string i_sSerialNo, bool i_bPositiveAmount)
			: base(i_sMessage) {
			m_sArticleNo = i_sArticleNo;
			m_sSerialNo = i_sSerialNo;
			m_bPositiveAmount = i_bPositiveAmount;
		}

		// Die Belegposition kennt erst der Aufrufer von SerialNumber.Check
		public void SetReceiptItemId(string i_sReceiptItemId) { m_sReceiptItemId = i_sReceiptItemId; }

		/// <summary>
		/// Null until SetReceiptItemId has been called.
		/// </summary>
		public string GetReceiptItemId() { return m_sReceiptItemId; }

		// positive Menge (Abgang aus dem Lager, wie StockJournal.m_sTYPE_TAKE_STOCK): die Seriennummer muss frei sein
		public bool IsStockTake() { return m_bPositiveAmount; }

		public string GetArticleNo() { return m_sArticleNo; }

		public string GetSerialNo() { return m_sSerialNo; }

		private string m_sReceiptItemId;
		private string m_sArticleNo;
		private string m_sSerialNo;
		private bool m_bPositiveAmount;
	}
}
