/*
 * Wraps one receipt row and gives access to its column values and to the positions that belong to
 * it. Positions come from a ReceiptPosition table object that is created on first use and filtered
 * by this receipt's ID. The update methods send single-column changes for one position through
 * that same object, which refreshes its cached rows after each update.
 */
using System.Collections.Generic;
using System.Linq;

namespace LorraTra.Tables
{
	/// <summary>
	/// 
	/// </summary>
	class ReceiptI : AbstractTableI
	{
		/// <summary>
		/// 
		/// </summary>
		private ReceiptPosition m_rT_ReceiptPosition;

		/// <summary>
		/// 
		/// </summary>
		/// <param name="i_rReceipt"></param>
		public ReceiptI(Receipt i_rReceipt, string[] i_saData)
			: base(i_rReceipt, i_saData)
		{
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public ReceiptPositionI[] GetAllReceiptPositions()
		{
			// GetAll loads the positions once and then serves them from cache until an update
			// refreshes it. The cast holds because ReceiptPosition creates ReceiptPositionI rows.
			List<AbstractTableI> oList = GetReceiptPosition().GetAll();
			List<ReceiptPositionI> oRes = new List<ReceiptPositionI>();
			foreach (AbstractTableI oRow in oList)
			{
				oRes.Add((ReceiptPositionI)oRow);
			}
			return oRes.ToArray();
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		protected ReceiptPosition GetReceiptPosition()
		{
			if (m_rT_ReceiptPosition == null)
			{
				// Created once per receipt object and reused, so every position read and update
				// shares the same cache.
				m_rT_ReceiptPosition = new ReceiptPosition(GetID());
			}
			return m_rT_ReceiptPosition;
		}
		
		/// <summary>
		/// 
		/// </summary>
		/// <param name="i_rReceiptPosition"> position</param>
		/// <param name="i_sSerialNew"> updated value, null to not update</param>
		/// <returns></returns>
		public bool UpdateSerialNo(ReceiptPositionI i_rReceiptPosition, string i_sSerialNew)
		{
			// Writes only the SNR column of the given position. The update is sent only when the
			// position is non-null.
			string[] saCols = { ReceiptPositionI.m_sSNR };
			string[] saValues = { i_sSerialNew };
			return GetReceiptPosition().Update(i_rReceiptPosition, saCols, saValues);
		}

		public bool UpdateProductID(ReceiptPositionI i_rReceiptPosition, string i_sProduct_ID)
		{
			string[] saCols = { ReceiptPositionI.m_sID_PRODUCT };
			string[] saValues = { i_sProduct_ID };
			return GetReceiptPosition().Update(i_rReceiptPosition, saCols, saValues);
		}

		/// <summary>
		/// 
		/// </summary>
		public string GetSumGross()
		{
			// The gross sum is read from the AMOUNT column.
			return GetFieldValue(Receipt.m_sAMOUNT);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public string GetDate()
		{
			// The date is returned as the raw TIMESTAMP text.
			return GetFieldValue(Receipt.m_sTIMESTAMP);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public string GetCanceledID()
		{
			return GetFieldValue(Receipt.m_sCANCELED);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public string GetSumGet()
		{
			return GetFieldValue(Receipt.m_sMONEY_GET);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public string GetPaymentID()
		{
			return GetFieldValue(Receipt.m_sID_PAYMENT);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public string GetEmployeeID()
		{
			return GetFieldValue(Receipt.m_sID_EMPLOYEE);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public string GetCustomerID()
		{
			return GetFieldValue(Receipt.m_sID_CUSTOMER);
		}
	}
}
