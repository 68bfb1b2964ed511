using System;
using System.Collections.Generic;

namespace DortaNex
{
	public static partial class xLx
	{
		private const string m_sTODO_ARTICLES = "Article import, Lexware to register";

		public static List<string[]> ProductsGetByArticleGroup(string i_sArticleGroupID, eLexwareText i_eName, eLexwareText i_eInfo, eLexwareText i_eIngredients, DateTime i_dtChangedSince) { throw new NotImplementedException(m_sTODO_ARTICLES); }
		public static string[] ProductGet(string i_sArticleNo, eLexwareText i_eName, eLexwareText i_eInfo, eLexwareText i_eIngredients) { throw new NotImplementedException(m_sTODO_ARTICLES); }
		public static string GetArticleGroupRoot(string i_sArticleGroupID) { throw new NotImplementedException(m_sTODO_ARTICLES); }
		public static string GetArticleGroupName(string i_sArticleGroupID) { throw new NotImplementedException(m_sTODO_ARTICLES); }
		public static bool C_StockAllowNegative() { throw new NotImplementedException(m_sTODO_ARTICLES); }
	}
}
