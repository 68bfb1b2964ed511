/*
 * Reads articles and article groups from the accounting database and flattens each article into
 * the 21-slot string row described above. ProductsGetByArticleGroup and ProductGet both pass
 * through ProductGetRow. ProductGetRow looks up the article's group to get the tax rate from the
 * group's inland revenue account, turns net prices into gross with that rate, and picks the name,
 * info and ingredient texts by the caller's setting. It reads the shared settings
 * m_bArticlesOnlyStock and the two deposit custom-field indexes, so their setters must run before
 * rows are built. Numbers are written in invariant culture with a decimal point.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using DortaNex.SQLAnywhere;
using DortaNex.Tables;

namespace DortaNex
{
	public static partial class xLx
	{
		#region Artikel

		// Zeile eines Artikels für den Artikelimport (Import.ImportArticles -> xPOS_GS.ProductInsert):
		//  [0] PLU (SheetNr)         [1] Artikelnummer        [2] Name                 [3] Preis 1 (brutto)
		//  [4] EAN                   [5] Einheit              [6] Warengruppe (Nr.)    [7] Steuersatz
		//  [8] Steuersatz im Haus (Warengruppe "<Kurzbez.>_19", sonst null)            [9] Bestand (null: kein Lagerartikel)
		// [10] Seriennummernartikel (null: nein)               [11] Mindestbestand      [12] Preis 2 (brutto)
		// [13] Preis 3 (brutto)     [14] Zutaten             [15] Einkaufspreis       [16] Info
		// [17] -                    [18] Pfandrückgabe-Artikelnr. (Freifeld)          [19] Pfand-Artikelnr. (Freifeld)
		// [20] "LOCKED" wenn gesperrt, sonst ""
		private const int m_iPRODUCT_ROW_LENGTH = 21;
		/// <summary>
		/// Marker for slot 20; every other article gets an empty string there, never null.
		/// </summary>
		private const string m_sPRODUCT_LOCKED = "LOCKED";
		/// <summary>
		/// Returned by GetArticleGroupName for an unknown group ID, so that method never returns
		/// null.
		/// </summary>
		private const string m_sARTICLE_GROUP_NONE = "<kein>";

		// Artikel einer Warengruppe (null: alle), geändert seit i_dtChangedSince (DateTime.MinValue: alle)
		public static List<string[]> ProductsGetByArticleGroup(string i_sArticleGroupID, eLexwareText i_eName, eLexwareText i_eInfo, eLexwareText i_eIngredients, DateTime i_dtChangedSince)
		{
			List<string[]> l_saaRows = new List<string[]>();
			// The filter is fixed when the object is built: group, change date and the stock-only
			// setting. GetAll then yields only the articles that match.
			Product l_rT_Product = new Product(i_sArticleGroupID, i_dtChangedSince, m_bArticlesOnlyStock);
			foreach (ProductI l_rProduct in l_rT_Product.GetAll())
			{
				l_saaRows.Add(ProductGetRow(l_rProduct, i_eName, i_eInfo, i_eIngredients));
			}
			return l_saaRows;
		}

		// Zeile eines Artikels (auch gesperrt), null wenn es ihn nicht gibt
		public static string[] ProductGet(string i_sArticleNo, eLexwareText i_eName, eLexwareText i_eInfo, eLexwareText i_eIngredients)
		{
			ProductI l_rProduct = Product.GetInstance().GetByArticleNo(i_sArticleNo);
			if (l_rProduct == null)
			{
				return null;
			}
			return ProductGetRow(l_rProduct, i_eName, i_eInfo, i_eIngredients);
		}

		/// <summary>
		/// Slot 17 is never assigned and stays null. Slots 9 and 11 stay null for non-stock
		/// articles, slot 10 for non-serial ones, and slot 8 when the group has no _19 child.
		/// </summary>
		private static string[] ProductGetRow(ProductI i_rProduct, eLexwareText i_eName, eLexwareText i_eInfo, eLexwareText i_eIngredients)
		{
			string[] l_saRow = new string[m_iPRODUCT_ROW_LENGTH];

			// Steuersatz über das Erlöskonto der Warengruppe
			decimal l_dVAT = 0;
			// Without a group the rate stays 0, so PriceGross only rounds the prices and slot 7
			// becomes "0".
			string l_sVAT_InHouse = null;
			ArticleGroupI l_rArticleGroup = ArticleGroup.GetInstance().GetByID(i_rProduct.GetArticleGroup());
			if (l_rArticleGroup != null)
			{
				l_dVAT = SQLAnywhereQuerys.GetAccountTaxRate(l_rArticleGroup.GetAccountNoInland());
				ArticleGroupI l_rArticleGroup19 = l_rArticleGroup.GetChildDummy_19();
				if (l_rArticleGroup19 != null)
				{
					// Only the rate of the _19 child's account is used here, formatted the same
					// way as slot 7.
					l_sVAT_InHouse = VAT2String(SQLAnywhereQuerys.GetAccountTaxRate(l_rArticleGroup19.GetAccountNoInland()));
				}
			}
			// This one flag says whether the stored prices already include tax; all three prices
			// use it together with the same rate.
			bool l_bGross = i_rProduct.GetHasGrossPrice();

			l_saRow[0] = i_rProduct.GetID();
			l_saRow[1] = i_rProduct.GetArticleNo();
			l_saRow[2] = GetLexwareText(i_rProduct, i_eName);
			l_saRow[3] = PriceGross(i_rProduct.GetPrice1(), l_dVAT, l_bGross);
			l_saRow[4] = i_rProduct.GetMainBarcode();
			l_saRow[5] = i_rProduct.GetUnit();
			l_saRow[6] = i_rProduct.GetArticleGroup();
			l_saRow[7] = VAT2String(l_dVAT);
			l_saRow[8] = l_sVAT_InHouse;
			// Stock and minimum quantities are not rounded (digits -1), unlike the prices.
			if (i_rProduct.GetStateStock() == "1")
			{
				l_saRow[9] = Decimal2String(String2Decimal(i_rProduct.GetAmountStock()), -1);
				l_saRow[11] = Decimal2String(String2Decimal(i_rProduct.GetAmountMin()), -1);
			}
			if (i_rProduct.GetStateSerial() == "1")
			{
				// Writes the flag value itself, which is always "1" inside this branch.
				l_saRow[10] = i_rProduct.GetStateSerial();
			}
			l_saRow[12] = PriceGross(i_rProduct.GetPrice2(), l_dVAT, l_bGross);
			l_saRow[13] = PriceGross(i_rProduct.GetPrice3(), l_dVAT, l_bGross);
			l_saRow[14] = GetLexwareText(i_rProduct, i_eIngredients);
			l_saRow[15] = i_rProduct.GetProductSupply().GetPriceAverage(null, 2);
			l_saRow[16] = GetLexwareText(i_rProduct, i_eInfo);
			// The custom-field indexes come from the setters in xLx.cs and are 0 until set.
			l_saRow[18] = i_rProduct.GetCustomFieldValue(m_iDepositBackCustomFieldIndex);
			l_saRow[19] = i_rProduct.GetCustomFieldValue(m_iDepositCustomFieldIndex);
			l_saRow[20] = i_rProduct.IsLocked() ? m_sPRODUCT_LOCKED : "";

			return l_saRow;
		}

		// Text des Artikels, den die Einstellung wählt; null: nicht übernehmen
		private static string GetLexwareText(ProductI i_rProduct, eLexwareText i_eText)
		{
			// eLt_Empty differs from the default case: it yields an empty string, not null.
			switch (i_eText)
			{
				case eLexwareText.eLt_Txt_Bez1k:
					return i_rProduct.GetArticleName();
				case eLexwareText.eLt_Txt_Bez_gekuerzt:
					return i_rProduct.GetDescShort();
				case eLexwareText.eLt_Txt_Bez:
					return i_rProduct.GetArticleDesc();
				case eLexwareText.eLt_ArticleNo:
					return i_rProduct.GetArticleNo();
				case eLexwareText.eLt_Empty:
					return "";
				default:
					return null;
			}
		}

		// Kasse: Bruttopreise
		private static string PriceGross(string i_sPrice, decimal i_dVAT, bool i_bGross)
		{
			// Null or unparsable price text becomes 0. Example: net "10,00" at rate 19 gives 10 *
			// 1.19 = 11.90. A price that is already gross is only rounded to two places.
			decimal l_dPrice = String2Decimal(i_sPrice);
			if (!i_bGross)
			{
				l_dPrice = AddVAT(l_dPrice, i_dVAT, true);
			}
			return Decimal2String(l_dPrice);
		}

		// Steuersatz in Prozent ohne Nachkommanullen (19, 7, 5.5)
		private static string VAT2String(decimal i_dVAT)
		{
			// Invariant culture keeps the decimal point whatever the machine locale is. '#' drops
			// trailing zeros and rounds anything past two places.
			return i_dVAT.ToString("0.##", CultureInfo.InvariantCulture);
		}

		#endregion

		#region Warengruppen

		// Oberste Warengruppe über der Warengruppe (sie selbst, wenn sie oben ist), null wenn es sie nicht gibt
		public static string GetArticleGroupRoot(string i_sArticleGroupID)
		{
			ArticleGroupI l_rArticleGroup = ArticleGroup.GetInstance().GetByID(i_sArticleGroupID);
			if (l_rArticleGroup == null)
			{
				return null;
			}
			// Follows parent links until a group has no parent. A group that has no parent returns
			// its own ID.
			for (ArticleGroupI l_rParent = l_rArticleGroup.GetParentGroup(); l_rParent != null; l_rParent = l_rParent.GetParentGroup())
			{
				l_rArticleGroup = l_rParent;
			}
			return l_rArticleGroup.GetID();
		}

		public static string GetArticleGroupName(string i_sArticleGroupID)
		{
			ArticleGroupI l_rArticleGroup = ArticleGroup.GetInstance().GetByID(i_sArticleGroupID);
			if (l_rArticleGroup == null)
			{
				return m_sARTICLE_GROUP_NONE;
			}
			return l_rArticleGroup.GetName();
		}

		#endregion

		// Mandant erlaubt negativen Lagerbestand
		public static bool C_StockAllowNegative()
		{
			return m_rT_CompanyOptions.AllowsNegativeStock();
		}
	}
}
