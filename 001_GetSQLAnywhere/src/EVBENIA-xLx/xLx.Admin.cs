using System;
using System.Collections.Generic;

namespace DortaNex
{
	public static partial class xLx
	{
		private const string m_sTODO_ADMIN = "Admin dialog (fAdmin)";

		public static string[] ReceiptsCheckAll(bool i_bFix, string i_sCompany) { throw new NotImplementedException(m_sTODO_ADMIN); }
		public static string[] StockCheck(bool i_bFix, string i_sCompany) { throw new NotImplementedException(m_sTODO_ADMIN); }
		public static string[] StockAmount2018_Repair() { throw new NotImplementedException(m_sTODO_ADMIN); }
	}
}
