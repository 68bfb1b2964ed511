/*
 * Represents the products table, with lookups by PLU, product number or name, and lists of IDs,
 * names and article numbers. CreateRowInstance wraps each row as a ProductI, and lookups through
 * GetByField use the base class's per-instance cache. Insert acts as an upsert keyed on
 * PRODUCT_NR. It normalizes stock, EAN, prices and text lengths, then either inserts a full row
 * with a unique PLU or updates a subset of columns on the existing row. After either write it
 * calls Refresh and looks the product up again, so success requires both the write and the re-read
 * to succeed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using LorraTra;
using LorraTra.MS_SQL;

namespace LorraTra.Tables
{
	/// <summary>
	/// 
	/// </summary>
	class Product : AbstractTable
	{
		/// <summary>
		/// Table name.
		/// </summary>
		const string m_sTableProduct = "products";

		public const string m_sPLU = "PLU";
		public const string m_sPRODUCTNAME = "PRODUCTNAME";
		public const string m_sID_CATEGORY = "ID_CATEGORY";
		public const string m_sID_SUBCATEGORY = "ID_SUBCATEGORY";
		public const string m_sPRICE_A = "PRICE_A";
		public const string m_sPRICE_B = "PRICE_B";
		public const string m_sPRICE_C = "PRICE_C";
		public const string m_sPRICE_D = "PRICE_D";
		public const string m_sID_SUPPLIER = "ID_SUPPLIER";
		public const string m_sID_STORE = "ID_STORE";
		public const string m_sID_VAT = "ID_VAT";
		public const string m_sID_VAT_OUT = "ID_VAT_OUT";
		public const string m_sFAVORITE = "FAVORITE";
		public const string m_sID_PRINTER = "ID_PRINTER";
		public const string m_sVARPRICE = "VARPRICE";
		public const string m_sVARNAME = "VARNAME";
		public const string m_sEAN = "EAN";
		public const string m_sPURCHASE_PRICE = "PURCHASE_PRICE";
		public const string m_sSTOCK_COUNT = "STOCK_COUNT";
		public const string m_sPICTURE = "PICTURE";
		public const string m_sGROUP = "GROUP";
		public const string m_sSTOCK_REORDER_LEVEL = "STOCK_REORDER_LEVEL";
		public const string m_sSTOCK_DISABLE_NEGATIVE = "STOCK_DISABLE_NEGATIVE";
		public const string m_sUNIT = "UNIT";
		public const string m_sPRICE_E = "PRICE_E";
		public const string m_sPRICE_F = "PRICE_F";
		public const string m_sPRICE_G = "PRICE_G";
		public const string m_sPRICE_H = "PRICE_H";
		public const string m_sINFO = "INFO";
		public const string m_sSTOCK_COUNT_OLD = "STOCK_COUNT_OLD";
		public const string m_sVARQTY = "VARQTY";
		public const string m_sDEPOSIT = "DEPOSIT";
		public const string m_sPRODUCT_NR = "PRODUCT_NR";

		protected static readonly string[] m_saID_NAME = new string[] { m_sID, m_sPRODUCTNAME };

		/// <summary>
		/// Column pair read by GetAllID_ArticleNo, which expects the ID at index 0 and PRODUCT_NR
		/// at index 1.
		/// </summary>
		protected static readonly string[] m_saID_ARTICLENO = new string[] { m_sID, m_sPRODUCT_NR };

		public const string m_sINGREDIENTS = "INGREDIENTS";
		public const string m_sVARSNR = "VARSNR";

		/// <summary>
		/// 
		/// </summary>
		public Product()
			: base(m_sTableProduct)
		{
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="i_saData"></param>
		/// <returns></returns>
		protected override AbstractTableI CreateRowInstance(string[] i_saData)
		{
			return new ProductI(this, i_saData);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public string[] GetAllIDs()
		{
			// Built from the cached row list of GetAll, so the result reflects the cache until
			// Refresh clears it. It hides the base GetAllIDs, which queries the database and
			// returns a list.
			List<AbstractTableI> oList = GetAll();
			List<string> oIDs = new List<string>();
			if (oList != null)
			{
				foreach (AbstractTableI oRow in oList)
				{

					string sID = oRow.GetID();
					oIDs.Add(sID);
				}
			}
			return oIDs.ToArray();
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public KeyValuePair<string, string>[] GetAllID_ArticleNo()
		{
			List<string[]> saaT_Productes = GetAllCols(m_saID_ARTICLENO);
			List<KeyValuePair<string, string>> oItems = new List<KeyValuePair<string, string>>();
			foreach (string[] sa in saaT_Productes)
			{
				// Stops at the first row with fewer than two columns, which drops that row and
				// every row after it.
				if (sa.Length < 2)
				{
					break;
				}
				string sID = sa[0];
				string sProductNr = sa[1];
				oItems.Add(new KeyValuePair<string, string>(sID, sProductNr));
			}
			return oItems.ToArray();
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public KeyValuePair<string, string>[] GetAllID_Names(string i_sArticleGroupID = null)
		{
			List<AbstractTableI> oList;
			// A null group returns all rows; otherwise rows are filtered on ID_SUBCATEGORY.
			// GetAllByField returns null when nothing matches, which the null check below covers.
			if (i_sArticleGroupID == null)
			{
				oList = GetAll();
			}
			else
			{
				oList = GetAllByField(m_sID_SUBCATEGORY, i_sArticleGroupID);
			}
			List<KeyValuePair<string, string>> oItems = new List<KeyValuePair<string, string>>();
			if (oList != null)
			{
				// The cast holds because CreateRowInstance creates every row as a ProductI.
				foreach (ProductI oPos in oList)
				{
					oItems.Add(new KeyValuePair<string, string>(oPos.GetID(), oPos.GetName()));
				}
			}
			return oItems.ToArray();
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns>null if none found</returns>
		public ProductI GetByPLU(string i_sPLU)
		{
			return (ProductI)GetByField(m_sPLU, i_sPLU);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns>null if none found</returns>
		public ProductI GetByProductNr(string i_sProductNr)
		{
			return (ProductI)GetByField(m_sPRODUCT_NR, i_sProductNr);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns>null if none found</returns>
		public ProductI GetByName(string i_sName)
		{
			return (ProductI)GetByField(m_sPRODUCTNAME, i_sName);
		}

		/// <summary>
		/// Insert or update.
		/// </summary>
		/// <param name="i_bCreateIfNonExistant"> true if create new, or false to simply get old for inspection.</param>
		/// <param name="i_sProductNr"> identifies article.</param>
		/// <returns></returns>
		public bool Insert(bool i_bCreateIfNonExistant, 
			string i_sProductNr,
			string i_sPLU,
			string i_sName, 
			string i_sInfo,
			string i_sIngredients,
			string i_sID_Category,
			string i_sID_Subcategory,
			string[] i_saPrice,
			string i_sID_VAT,
			string i_sID_VAT_Out,
			bool i_bVarPrice,
			bool i_bVarName,
			string i_sEAN,
			string i_sPurchase_Price,
			string i_sStock_Count,
			string i_sStockAmountMin,
			string i_sUnit,
			bool i_bVarQty,
			string i_sDeposit,
			bool i_bSerialNo,
			bool i_bSetPriceZero_DEFGH)
		{
			bool bSucc = false;

			// Becomes "1" only when a stock count is passed and xPOS_GS.GetStockDisableNeg() is
			// true. An empty count resets it to "0" below.
			string STOCK_DISABLE_NEGATIVE = "0";
			if (i_sStock_Count != null)
			{
				if (xPOS_GS.GetStockDisableNeg())
				{
					STOCK_DISABLE_NEGATIVE = "1";
				}
			}

			string sStock_IsCounted = "2";
			// With no stock count, the count and minimum become "0" and the value later written to
			// ID_STORE becomes "1". For example, i_sStock_Count "" leads to STOCK_COUNT "0",
			// ID_STORE "1" and STOCK_DISABLE_NEGATIVE "0".
			if (String.IsNullOrEmpty(i_sStock_Count))
			{
				i_sStock_Count = "0";
				i_sStockAmountMin = "0";
				sStock_IsCounted = "1";
				STOCK_DISABLE_NEGATIVE = "0";
			}
			else
			{
				// The count is normalized by a round trip through xPOS_GS.String2Decimal and
				// Decimal2String with argument 2.
				i_sStock_Count = xPOS_GS.Decimal2String(xPOS_GS.String2Decimal(i_sStock_Count), 2);
			}
			i_sStockAmountMin = xPOS_GS.String2String(i_sStockAmountMin, true);


			// An empty or null EAN is stored as " -".
			if (String.IsNullOrEmpty(i_sEAN))
			{
				i_sEAN = " -";
			}

			// i_saPrice needs at least three entries, since only the first three are read.
			// Indexing past its end throws.
			string sPriceA = xPOS_GS.String2String(i_saPrice[0], false);
			string sPriceB = xPOS_GS.String2String(i_saPrice[1], false);
			string sPriceC = xPOS_GS.String2String(i_saPrice[2], false);

			// silent overflow protection
			i_sName = Tools.LimitLength(i_sName, 100);
			i_sInfo = Tools.LimitLength(i_sInfo, 100);
			i_sIngredients = Tools.LimitLength(i_sIngredients, 500);
			i_sEAN = Tools.LimitLength(i_sEAN, 100);
			i_sUnit = Tools.LimitLength(i_sUnit, 50);

			// An existing product is identified by PRODUCT_NR only, not by PLU or ID.
			ProductI oProductEx = GetByProductNr(i_sProductNr);
			if (oProductEx == null)
			{
				if (!i_bCreateIfNonExistant)
				{
					// Nothing is written in this case, and true is returned.
					return true;
				}

				// Make sure PLU is unique.
				string sPLU_Try = i_sPLU;
				// Tries the given PLU first, then the original PLU with 0, 1, 2… appended, for up
				// to 10000 lookups. For example, if "12" and "120" are taken, "121" is used. The
				// suffix is always added to the original PLU, not to the last candidate. If every
				// candidate is taken, i_sPLU keeps its original value.
				for (int i = 0; i < 10000; i++)
				{
					AbstractTableI oPLU_ExItem = GetByPLU(sPLU_Try);
					if (oPLU_ExItem == null)
					{
						i_sPLU = sPLU_Try;
						break;
					}
					sPLU_Try = i_sPLU + i.ToString();
				}

				// On insert a null deposit is stored as "0"; on update a null deposit leaves the
				// column out.
				if (i_sDeposit == null)
				{
					i_sDeposit = "0";
				}

				// Column non-existant, insertion.
				string[] saCols = 
				{ 
					m_sPRODUCTNAME, 
					m_sPRICE_A, m_sPRICE_B, m_sPRICE_C, m_sPRICE_D, 
					m_sID_SUPPLIER, m_sID_STORE, 
					m_sID_VAT, m_sID_VAT_OUT,
					m_sEAN, 
					m_sPURCHASE_PRICE, 
					m_sSTOCK_COUNT, m_sGROUP,
		            m_sSTOCK_REORDER_LEVEL, m_sSTOCK_DISABLE_NEGATIVE,
					m_sUNIT,
					m_sPRICE_E, m_sPRICE_F, m_sPRICE_G, m_sPRICE_H,
					m_sSTOCK_COUNT_OLD, m_sVARSNR,
					m_sPRODUCT_NR, m_sPLU, m_sID_CATEGORY, m_sID_SUBCATEGORY, 
					m_sFAVORITE, m_sID_PRINTER,
					m_sVARPRICE, m_sVARNAME, 
					m_sVARQTY, m_sDEPOSIT
				};
				// Matched to saCols by index. Prices D–H, the supplier, group, favorite, printer
				// and STOCK_COUNT_OLD get fixed values here, and sStock_IsCounted is written to
				// ID_STORE.
				string[] saValues =
				{ 
					i_sName, 
					sPriceA, sPriceB, sPriceC, "0", 
					"1", sStock_IsCounted, 
					i_sID_VAT, i_sID_VAT_Out,
					i_sEAN,
					i_sPurchase_Price, 
					i_sStock_Count, "1",
		            i_sStockAmountMin, STOCK_DISABLE_NEGATIVE,
					i_sUnit,
					"0", "0", "0", "0",
					"0", i_bSerialNo ? "1" : "0",
					i_sProductNr, i_sPLU, i_sID_Category, i_sID_Subcategory, 
					"0", "1", 
					i_bVarPrice ? "1" : "0", i_bVarName ? "1" : "0", 
					i_bVarQty ? "1" : "0", i_sDeposit
				};
				// INFO and INGREDIENTS are appended only when non-null, so a null value omits the
				// column from the insert.
				AddText(ref saCols, ref saValues, m_sINFO, i_sInfo, 100);
				AddText(ref saCols, ref saValues, m_sINGREDIENTS, i_sIngredients, 500);

				// Insert nulls as empty strings.
				for (int i = 0; i < saValues.Count(); i++)
				{
					string sValue = saValues[i];
					if (sValue == null)
					{
						saValues[i] = "";
					}
				}

				// Refresh clears the row and lookup caches, so the verification lookup below
				// queries the database again.
				bSucc = SQLQuerys.RowInsert(m_sTableProduct, saCols, saValues);
				Refresh(false);
			}
			else
			{
				// Column exists, update.

				string[] saCols = 
				{ 
					m_sPRODUCTNAME, 
					m_sPRICE_A, m_sPRICE_B, m_sPRICE_C, 
					m_sID_SUPPLIER, m_sID_STORE, 
					m_sID_VAT, m_sID_VAT_OUT,
					m_sEAN, 
					m_sPURCHASE_PRICE, 
					m_sSTOCK_COUNT, m_sGROUP,
		            m_sSTOCK_REORDER_LEVEL, m_sSTOCK_DISABLE_NEGATIVE,
					m_sUNIT,
					m_sSTOCK_COUNT_OLD, m_sVARSNR,
					m_sPRODUCT_NR, m_sID_CATEGORY, m_sID_SUBCATEGORY
				};
				// The update leaves PLU, PRICE_D, favorite, printer, the VAR flags and deposit
				// untouched unless the optional blocks below add them.
				string[] saValues =
				{ 
					i_sName, 
					sPriceA, sPriceB, sPriceC, 
					"1", sStock_IsCounted, 
					i_sID_VAT, i_sID_VAT_Out,
					i_sEAN,
					i_sPurchase_Price, 
					i_sStock_Count, "1",
					i_sStockAmountMin, STOCK_DISABLE_NEGATIVE,
					i_sUnit,
					"0", i_bSerialNo ? "1" : "0",
					i_sProductNr, i_sID_Category, i_sID_Subcategory
				};

				// PRICE_D to PRICE_H are written, all as "0", only when this flag is set.
				if (i_bSetPriceZero_DEFGH)
				{
					string[] saColsAdd =
					{
						m_sPRICE_D,
						m_sPRICE_E, 
						m_sPRICE_F, 
						m_sPRICE_G, 
						m_sPRICE_H
					};
					string[] saValuesAdd =
					{
						"0",
						"0",
						"0",
						"0",
						"0"
					};
					saCols = saCols.Concat(saColsAdd).ToArray();
					saValues = saValues.Concat(saValuesAdd).ToArray();
				}

				if (i_sDeposit != null)
				{
					string[] saColsAdd =
					{
						m_sDEPOSIT
					};
					string[] saValuesAdd =
					{
						i_sDeposit
					};
					saCols = saCols.Concat(saColsAdd).ToArray();
					saValues = saValues.Concat(saValuesAdd).ToArray();
				}


				AddText(ref saCols, ref saValues, m_sINFO, i_sInfo, 100);
				AddText(ref saCols, ref saValues, m_sINGREDIENTS, i_sIngredients, 500);

				// Insert nulls as empty strings.
				for (int i = 0; i < saValues.Count(); i++)
				{
					string sValue = saValues[i];
					if (sValue == null)
					{
						saValues[i] = "";
					}
				}

				// Updates the row by the ID of the product found earlier, so PRODUCT_NR itself is
				// rewritten with the same value.
				bSucc = SQLQuerys.RowUpdate(m_sTableProduct, m_sID, oProductEx.GetID(), saCols, saValues, null);
				Refresh(false);
			}

			// Verify.
			ProductI oPosEx = GetByProductNr(i_sProductNr);
			// A missing row after the write is logged through xPOS_GS.PrintError, and the method
			// then returns false even if the write reported success.
			if (oPosEx == null)
			{
				xPOS_GS.PrintError("GetByProductNr null: " + i_sProductNr);
			}

			return oPosEx != null && bSucc;
		}

		/// <summary>
		/// Replaces the caller's arrays through ref with copies that have one more column/value
		/// pair. A null value adds nothing, and a longer value is cut to i_iLength characters.
		/// </summary>
		protected void AddText(ref string[] i_saCols, ref string[] i_saValues, string i_sCol, string i_sValue, int i_iLength)
		{
			if (i_sValue != null)
			{
				i_sValue = Tools.LimitLength(i_sValue, i_iLength);
				string[] saCols2 =
				{
					i_sCol
				};
				string[] saValues2 =
				{
					i_sValue
				};
				i_saCols = i_saCols.Concat(saCols2).ToArray();
				i_saValues = i_saValues.Concat(saValues2).ToArray();
			}
		}

	}
}
