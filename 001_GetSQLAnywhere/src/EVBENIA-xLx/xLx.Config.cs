using System;
using System.Collections.Generic;

namespace DortaNex
{
	public static partial class xLx
	{
		private const string m_sTODO_CONFIG = "Configuration dialog (fConfig) end to end";

		public static KeyValuePair<string, string>[] RegistersGetByCompName(string i_sComputerName) { throw new NotImplementedException(m_sTODO_CONFIG); }
		public static string[] ProductGetShort(string i_sArticleNo) { throw new NotImplementedException(m_sTODO_CONFIG); }
		public static KeyValuePair<string, string>[] ProductsSearch(string i_sText) { throw new NotImplementedException(m_sTODO_CONFIG); }
		public static KeyValuePair<string, string>[] StocksGetAll2018() { throw new NotImplementedException(m_sTODO_CONFIG); }
		public static string StockGetNameById2018(string i_sStockId) { throw new NotImplementedException(m_sTODO_CONFIG); }
		public static KeyValuePair<string, string> CostCenterGetById(string i_sId) { throw new NotImplementedException(m_sTODO_CONFIG); }
		public static KeyValuePair<string, string>[] CostCenterGetAllID_Names() { throw new NotImplementedException(m_sTODO_CONFIG); }
		public static KeyValuePair<string, string>[] GetCustomFieldsArticle() { throw new NotImplementedException(m_sTODO_CONFIG); }
		public static bool HasCustomFieldArticle(int i_iIndex) { throw new NotImplementedException(m_sTODO_CONFIG); }
		public static KeyValuePair<string, string>[] PaymentModesGetAll() { throw new NotImplementedException(m_sTODO_CONFIG); }
		public static KeyValuePair<string, string>[] GetArticleGroupChildren(string i_sParentID, bool i_bSub = false) { throw new NotImplementedException(m_sTODO_CONFIG); }
		public static int ReceiptGetCountForeign(string i_sCompanyIdentifier, bool i_bCanceled) { throw new NotImplementedException(m_sTODO_CONFIG); }
		public static int ReceiptGetCountProbablyForeign(bool i_bCanceled) { throw new NotImplementedException(m_sTODO_CONFIG); }
	}
}
