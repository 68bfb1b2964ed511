using System;
using System.Collections.Generic;
using System.Linq;
using DortaNex.SQLAnywhere;
using DortaNex.Tables;

namespace DortaNex
{
	public static partial class xLx
	{
		#region Konfiguration

		// Kassen (Arbeitsplätze) in Lexware
		private const string m_sTableKASSE = "FK_Kasse";
		private const string m_sKASSE_ID = "lID";
		private const string m_sKASSE_BEZEICHNUNG = "szBezeichnung";
		private const string m_sKASSE_ARBEITSPLATZ = "szArbeitsplatz";

		// Kassen dieses Arbeitsplatzes: Key = ID, Value = Bezeichnung
		public static KeyValuePair<string, string>[] RegistersGetByCompName(string i_sComputerName)
		{
			List<KeyValuePair<string, string>> l_lRegisters = new List<KeyValuePair<string, string>>();
			string[] l_saCols;
			List<string[]> l_saaRows;
			try
			{
				// The computer name is escaped and compared as a literal; null is matched as an
				// empty name. Rows come ordered by lID.
				l_saaRows = SQLAnywhereQuerys.GetTableContent(m_sTableKASSE, out l_saCols,
					new string[] { m_sKASSE_ARBEITSPLATZ + "='" + SqlText.Escape(i_sComputerName ?? "") + "'" }, m_sKASSE_ID);
			}
			catch (Exception)
			{
				// A query error gives an empty array, the same result as a workstation without
				// registers.
				return l_lRegisters.ToArray();
			}
			// Column names are matched ignoring case.
			int l_iID = Array.FindIndex(l_saCols, l_s => string.Equals(l_s, m_sKASSE_ID, StringComparison.OrdinalIgnoreCase));
			int l_iName = Array.FindIndex(l_saCols, l_s => string.Equals(l_s, m_sKASSE_BEZEICHNUNG, StringComparison.OrdinalIgnoreCase));
			foreach (string[] l_saRow in l_saaRows)
			{
				l_lRegisters.Add(new KeyValuePair<string, string>(l_saRow[l_iID], l_saRow[l_iName]));
			}
			return l_lRegisters.ToArray();
		}

		// { Artikelnummer, Bezeichnung }, null wenn es den Artikel nicht gibt
		public static string[] ProductGetShort(string i_sArticleNo)
		{
			ProductI l_rProduct = Product.GetInstance().GetByArticleNo(i_sArticleNo);
			if (l_rProduct == null)
			{
				return null;
			}
			return new string[] { l_rProduct.GetArticleNo(), l_rProduct.GetArticleName() };
		}

		// Artikel, deren Nummer, Bezeichnung oder Matchcode i_sText enthält: Key = Artikelnummer, Value = Bezeichnung
		public static KeyValuePair<string, string>[] ProductsSearch(string i_sText)
		{
			List<KeyValuePair<string, string>> l_lProducts = new List<KeyValuePair<string, string>>();
			foreach (ProductI l_rProduct in Product.GetInstance().GetAll())
			{
				// Matching ignores case; a null search text becomes "", which every name contains,
				// so it matches every article.
				if (new string[] { l_rProduct.GetArticleNo(), l_rProduct.GetArticleName(), l_rProduct.GetMatchcode() }
					.Any(l_s => l_s.IndexOf(i_sText ?? "", StringComparison.OrdinalIgnoreCase) >= 0))
				{
					l_lProducts.Add(new KeyValuePair<string, string>(l_rProduct.GetArticleNo(), l_rProduct.GetArticleName()));
				}
			}
			// Ordinal, case-insensitive ordering by article number keeps the order independent of
			// culture.
			return l_lProducts.OrderBy(l_kv => l_kv.Key, StringComparer.OrdinalIgnoreCase).ToArray();
		}

		// Lager (ab Lexware 2018) ohne die inaktiven: Key = ID, Value = Name
		public static KeyValuePair<string, string>[] StocksGetAll2018()
		{
			List<KeyValuePair<string, string>> l_lStocks = new List<KeyValuePair<string, string>>();
			foreach (StockI l_rStock in new Stock().GetAll())
			{
				if (!l_rStock.GetInactive())
				{
					l_lStocks.Add(new KeyValuePair<string, string>(l_rStock.GetID(), l_rStock.GetName()));
				}
			}
			return l_lStocks.ToArray();
		}

		// Name des Lagers, null wenn es das Lager nicht gibt
		public static string StockGetNameById2018(string i_sStockId)
		{
			StockI l_rStock = new Stock().GetByID(i_sStockId);
			return l_rStock != null ? l_rStock.GetName() : null;
		}

		// Kostenstelle: Key = ID, Value = Bezeichnung; Key null, wenn es sie nicht gibt
		public static KeyValuePair<string, string> CostCenterGetById(string i_sId)
		{
			CostCenterI l_rCostCenter = new CostCenter().GetByID(i_sId);
			if (l_rCostCenter == null)
			{
				// A null key marks an unknown ID, so callers must test Key and not the pair.
				return new KeyValuePair<string, string>(null, null);
			}
			return new KeyValuePair<string, string>(l_rCostCenter.GetID(), l_rCostCenter.GetName());
		}

		// Kostenstellen (nicht stillgelegt), vorne "0" = keine Kostenstelle
		public static KeyValuePair<string, string>[] CostCenterGetAllID_Names()
		{
			// The "0" entry always comes first, ahead of the table's entries.
			return new KeyValuePair<string, string>[] { new KeyValuePair<string, string>("0", "<keine>") }
				.Concat(new CostCenter().GetAllID_Names()).ToArray();
		}

		// Freifelder der Artikel: Key = Nummer (1..6), Value = Bezeichnung
		public static KeyValuePair<string, string>[] GetCustomFieldsArticle()
		{
			return new CustomFields(CustomFields.m_sKENNUNG_ARTIKEL_3).GetAllIndices_Names();
		}

		public static bool HasCustomFieldArticle(int i_iIndex)
		{
			// The index is looked up by its decimal text, e.g. 3 -> "3".
			return new CustomFields(CustomFields.m_sKENNUNG_ARTIKEL_3).GetByCustomFieldsIndex(i_iIndex.ToString()) != null;
		}

		// Zahlungsarten der Lexware-Kasse (Konditionen_Zahlungsart der Kassenbelege): Key = Nummer, Value = Name.
		// EC-Karte und Kreditkarte nur, wenn der Mandant das Konto dafür hat (sonst wird der Beleg nicht übernommen).
		public static KeyValuePair<string, string>[] PaymentModesGetAll()
		{
			List<KeyValuePair<string, string>> l_lModes = new List<KeyValuePair<string, string>>();
			// "1", "4" and "5" are always offered; "2" and "3" come from the constants in the
			// receipts file and only appear when ReceiptInsert can find their account.
			l_lModes.Add(new KeyValuePair<string, string>("1", "Bar"));
			if (C_HasAccount_EC())
			{
				l_lModes.Add(new KeyValuePair<string, string>(m_sPAYMENT_EC, "EC-Karte"));
			}
			if (C_HasAccount_CreditCard())
			{
				l_lModes.Add(new KeyValuePair<string, string>(m_sPAYMENT_CREDITCARD, "Kreditkarte"));
			}
			l_lModes.Add(new KeyValuePair<string, string>("4", "Privat"));
			l_lModes.Add(new KeyValuePair<string, string>("5", "Versand"));
			return l_lModes.ToArray();
		}

		// Warengruppen unter i_sParentID ("0": oberste Ebene): Key = Nummer, Value = Bezeichnung.
		// Unter einer Warengruppe (i_bSub) hat ihre Warengruppe für den Steuersatz im Haus (<Kurzbez.>_19) Key "":
		// ihr sind keine Artikel zugeordnet, sie wird nur angezeigt.
		public static KeyValuePair<string, string>[] GetArticleGroupChildren(string i_sParentID, bool i_bSub = false)
		{
			List<KeyValuePair<string, string>> l_lGroups = new List<KeyValuePair<string, string>>();
			// The parent is looked up only when i_bSub is set, so at top level no entry gets an
			// empty key.
			ArticleGroupI l_rParent = i_bSub ? ArticleGroup.GetInstance().GetByID(i_sParentID) : null;
			ArticleGroupI l_rDummy19 = l_rParent != null ? l_rParent.GetChildDummy_19() : null;
			foreach (ArticleGroupI l_rGroup in ArticleGroup.GetInstance().GetByParent(i_sParentID))
			{
				// The "_19" child gets an empty key, so it is shown by name but cannot be selected
				// as an article's group.
				if (l_rDummy19 != null && l_rGroup.GetID() == l_rDummy19.GetID())
				{
					l_lGroups.Add(new KeyValuePair<string, string>("", l_rGroup.GetName()));
				}
				else
				{
					l_lGroups.Add(new KeyValuePair<string, string>(l_rGroup.GetID(), l_rGroup.GetName()));
				}
			}
			return l_lGroups.ToArray();
		}

		// Anzahl der Kassenbelege einer Kassenfirma (Fremdbeleg-Nr. beginnt mit ihrer Kennung),
		// i_bCanceled: nur die Stornobelege, sonst nur die übrigen; -1 bei einem Fehler
		public static int ReceiptGetCountForeign(string i_sCompanyIdentifier, bool i_bCanceled)
		{
			// The escaped identifier followed by % makes LIKE match foreign numbers that start
			// with it.
			return ReceiptGetCount(Receipt.m_sFREMD_BELEG_NR + " LIKE '" + SqlText.Escape(i_sCompanyIdentifier ?? "") + "%'", i_bCanceled);
		}

		// Anzahl der Kassenbelege mit einer Fremdbeleg-Nr. (vermutlich von Lx2Kasse übernommen, alle Kassenfirmen),
		// i_bCanceled: nur die Stornobelege, sonst nur die übrigen; -1 bei einem Fehler
		public static int ReceiptGetCountProbablyForeign(bool i_bCanceled)
		{
			// A NULL foreign number fails "<> ''" in SQL, so only receipts with a non-empty number
			// are counted.
			return ReceiptGetCount(Receipt.m_sFREMD_BELEG_NR + " <> ''", i_bCanceled);
		}

		private static int ReceiptGetCount(string i_sWhereForeign, bool i_bCanceled)
		{
			string l_sCanceled = Receipt.m_sFREMD_BELEG_NR_STORNO;
			string[] l_saWhere = new string[]
			{
				Receipt.m_sAUFTRAGS_KENNUNG + "='" + Receipt.m_sKENNUNG_KASSENBELEG + "'",
				i_sWhereForeign,
				i_bCanceled ? l_sCanceled + " <> ''" : "(" + l_sCanceled + " IS NULL OR " + l_sCanceled + " = '')"
			};
			try
			{
				string[] l_saCols;
				// Whole rows are fetched only to count them.
				return SQLAnywhereQuerys.GetTableContent(Order.m_sTableAUFTRAG, out l_saCols, l_saWhere).Count;
			}
			catch (Exception)
			{
				// -1 separates a failed query from zero receipts.
				return -1;
			}
		}

		#endregion
	}
}
