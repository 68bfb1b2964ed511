using System;
using System.Collections.Generic;

namespace DortaNex
{
	public static partial class xLx
	{
		private const string m_sTODO_RECEIPTS = "Receipt import, register to Lexware";

		public static string[] ReceiptAllGetByForeignID(string i_sForeignID, string i_sRegisterId) { throw new NotImplementedException(m_sTODO_RECEIPTS); }
		public static bool ReceiptInsert(string i_sReceiptID, string i_sReceiptIDForeign, string i_sRegisterNo, List<string[]> i_saaPositions,
			string i_sAmountNet, string i_sAmountGross, string i_sAmountVAT, string i_sMoneyGiven, string i_sDate,
			string i_sTerminalIDForeign, string i_sPaymentMode, string i_sCashier, string i_sCustomerMatchcode, string i_sCustomerNo) { throw new NotImplementedException(m_sTODO_RECEIPTS); }
		public static bool C_HasAccount_EC() { throw new NotImplementedException(m_sTODO_RECEIPTS); }
		public static bool C_HasAccount_CreditCard() { throw new NotImplementedException(m_sTODO_RECEIPTS); }
		public static KeyValuePair<string, string> GetCustomer(string i_sCustomerNo) { throw new NotImplementedException(m_sTODO_RECEIPTS); }
		public static KeyValuePair<string, string> GetProductByArticleNo(string i_sArticleNo) { throw new NotImplementedException(m_sTODO_RECEIPTS); }
		public static KeyValuePair<string, string>[] SerialsGetAllByArticleNo(string i_sArticleNo, bool i_bForInventory) { throw new NotImplementedException(m_sTODO_RECEIPTS); }
	}
}
