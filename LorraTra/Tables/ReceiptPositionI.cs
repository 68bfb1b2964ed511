/*
 * Wraps one row of the positions table and exposes its columns through getters built on
 * GetFieldValue. Some of the column name constants are used elsewhere: ID_RECEIPT builds the
 * ReceiptPosition filter, and ID_PRODUCT and SNR name the columns that ReceiptI updates.
 */
namespace LorraTra.Tables
{
	/// <summary>
	/// 
	/// </summary>
	class ReceiptPositionI : AbstractTableI
	{
		/// <summary>
		/// 
		/// </summary>
		public const string m_sID_PRODUCT = "ID_PRODUCT";
		public const string m_sPLU = "PLU";
		public const string m_sPRODUCTNAME = "PRODUCTNAME";
		public const string m_sID_CATEGORY = "ID_CATEGORY";
		public const string m_sCATEGORYNAME = "CATEGORYNAME";
		public const string m_sID_SUBCATEGORY = "ID_SUBCATEGORY";
		public const string m_sSUBCATEGORYNAME = "SUBCATEGORYNAME";
		public const string m_sPRICE = "PRICE";
		public const string m_sVAT = "VAT";
		public const string m_sQTY = "QTY";
		/// <summary>
		/// ReceiptPosition filters on this column, so a position belongs to the receipt whose ID
		/// matches its value.
		/// </summary>
		public const string m_sID_RECEIPT = "ID_RECEIPT";
		public const string m_sID_EMPLOYEE = "ID_EMPLOYEE";
		public const string m_sEMPLOYEENAME = "EMPLOYEENAME";
		public const string m_sTIMESTAMP = "TIMESTAMP";
		public const string m_sSORT = "SORT";
		public const string m_sID_CUSTOMER = "ID_CUSTOMER";
		public const string m_sCUSTOMERNAME = "CUSTOMERNAME";
		public const string m_sUID = "UID";
		public const string m_sUID_PARENT = "UID_PARENT";
		/// <summary>
		/// Written by ReceiptI.UpdateSerialNo and read back by GetSerialNumber.
		/// </summary>
		public const string m_sSNR = "SNR";
		public const string m_sTYPE = "TYPE";

		/// <summary>
		/// 
		/// </summary>
		/// <param name="i_rReceiptPosition"></param>
		public ReceiptPositionI(ReceiptPosition i_rReceiptPosition, string[] i_saData)
			: base(i_rReceiptPosition, i_saData)
		{
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public string GetProductID()
		{
			// Like every getter here, this returns an empty string when the column is not among
			// the table's columns or the row array is shorter than the column's index.
			return GetFieldValue(m_sID_PRODUCT);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public string GetProductPLU()
		{
			return GetFieldValue(m_sPLU);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public string GetProductName()
		{
			return GetFieldValue(m_sPRODUCTNAME);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public string GetPrice()
		{
			return GetFieldValue(m_sPRICE);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public string GetVAT()
		{
			return GetFieldValue(m_sVAT);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public string GetQuantity()
		{
			return GetFieldValue(m_sQTY);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public string GetReceiptID()
		{
			return GetFieldValue(m_sID_RECEIPT);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public string GetUID()
		{
			// The UID and UID_PARENT values are returned as stored; no link between positions is
			// resolved here.
			return GetFieldValue(m_sUID);
		}

		public string GetUID_Parent()
		{
			return GetFieldValue(m_sUID_PARENT);
		}

		public string GetSerialNumber()
		{
			return GetFieldValue(m_sSNR);
		}

		public string GetPositionType()
		{
			return GetFieldValue(m_sTYPE);
		}
	}
}
