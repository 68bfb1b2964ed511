/*
 * Static facade that sits between callers and the cached table objects: it reads receipts and
 * their positions into string arrays, inserts products after resolving category, subcategory and
 * VAT rows, and rebuilds the product button layout. Amounts arrive as comma-decimal strings, are
 * computed as decimals and leave as dot-decimal strings through the conversion helpers. All
 * methods share the static table caches, the lazily derived company name and identifier, and a
 * stop flag read by the import loops. SetReceiptMinID replaces the receipt table, so receipt reads
 * after it use the new minimum ID and terminal; ClearCache refreshes every table and drops the
 * derived company values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Text.RegularExpressions;

using LorraTra.MS_SQL;
using LorraTra.Tables;

namespace LorraTra
{
	public class xPOS_GS
	{
		#region Einstellungen

		/// <summary>
		/// Set by StopLoops and read only by BtnSubCatInsert and BtnProdInsert; no method of this
		/// class sets it back to false, so once set, every later call of those two returns true at
		/// once.
		/// </summary>
		private static bool m_bStopLoops = false;

		/// <summary>
		/// Read once from the current UI culture when the type is initialized; later culture
		/// changes do not update them.
		/// </summary>
		public static string m_sDECIMAL_SEP = CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator;
		public static string m_sGROUP_SEP = CultureInfo.CurrentUICulture.NumberFormat.NumberGroupSeparator;
		public static string m_sUnitDefault = "Stück";

		#endregion

		#region Cache

		/// <summary>
		/// One table object per table, created once and shared by every static method; ClearCache
		/// refreshes them in place, and only m_rT_Receipt is ever replaced, by SetReceiptMinID.
		/// </summary>
		private static Receipt m_rT_Receipt = new Receipt();
		private static Product m_rT_Product = new Product();
		private static ProdCat m_rT_ProdCat = new ProdCat();
		private static ProdSubCat m_rT_ProdSubCat = new ProdSubCat();
		private static ProdVat m_rT_ProdVat = new ProdVat();
		private static Company m_rT_Company = new Company();
		private static PaymentModes m_rT_PaymentModes = new PaymentModes();
		private static Terminal m_rT_Terminal = new Terminal();
		private static BtnSubCat m_rT_BtnSubCat = new BtnSubCat();
		private static BtnMapping m_rT_BtnMapping = new BtnMapping();
		private static BtnLayout m_rT_BtnLayout = new BtnLayout();
		private static Employees m_rT_Employee = new Employees();
		private static Customers m_rT_Customers = new Customers();

		/// <summary>
		/// Passed unchanged as the last argument of every Product.Insert call made by
		/// ProductInsert.
		/// </summary>
		private static bool m_bPricesZero_DEFGH = true;
		private static bool m_bStockDisableNeg = false;
		/// <summary>
		/// Both stay -1 until SetReceiptMinID is called.
		/// </summary>
		private static int m_iReceiptMinID = -1;
		private static int m_iTerminalID = -1;
		#endregion

		public static void ClearCache()
		{
			// Alle Caches leeren
			m_rT_Receipt.Refresh(false);
			m_rT_Product.Refresh(false);
			m_rT_ProdCat.Refresh(false);
			m_rT_ProdSubCat.Refresh(false);
			m_rT_ProdVat.Refresh(false);
			m_rT_Company.Refresh(false);
			m_rT_PaymentModes.Refresh(false);
			m_rT_Terminal.Refresh(false);
			m_rT_BtnSubCat.Refresh(false);
			m_rT_BtnMapping.Refresh(false);
			m_rT_BtnLayout.Refresh(false);
			m_rT_Employee.Refresh(false);
			m_rT_Customers.Refresh(false);
			// Abgeleitete Daten leeren
			m_sCompanyName = null;
			m_sCompanyIdentifier = null;
		}

		public static void StopLoops()
		{
			// statisches Feld - theoretisch ist auch Multithreading denkbar mit dieser Verwendung
			m_bStopLoops = true;
		}

		#region MessageHandler

		/// <summary>
		/// Optional: every Print and Log method below does nothing while no handler is set, so
		/// messages sent before SetMessageHandler are dropped.
		/// </summary>
		private static iMessageHandler m_rMessageHandler;
		public static void SetMessageHandler(iMessageHandler i_rMessageHandler)
		{
			m_rMessageHandler = i_rMessageHandler;
		}
		public static void PrintInfo(string i_sInfo)
		{
			if (m_rMessageHandler != null)
			{
				m_rMessageHandler.ShowInfo(i_sInfo);
			}
		}
		public static void PrintError(string i_sError)
		{
			if (m_rMessageHandler != null)
			{
				m_rMessageHandler.ShowError(i_sError);
			}
		}
		public static void PrintError(Exception e)
		{
			if (m_rMessageHandler != null)
			{
				m_rMessageHandler.ShowError(e);
			}
		}
		public static void LogDebug(string i_sDebug)
		{
			if (m_rMessageHandler != null)
			{
				m_rMessageHandler.LogDebug(i_sDebug);
			}
		}

		#endregion

		#region Utility

		/// <summary>
		/// Pads only comma-separated numbers up to the given decimals and never truncates: "12,5"
		/// with 2 gives index 2, length 4, 2 &gt;= 2, padded to length 5 as "12,50"; "12,345" and
		/// "12" come back unchanged.
		/// </summary>
		public static string NumberPad(string i_sNumber, int l_iDecimals)
		{
			int index = i_sNumber.IndexOf(',');
			int l = i_sNumber.Length;
			if (index != -1 && index >= (l - l_iDecimals))
			{
				i_sNumber = i_sNumber.PadRight(index + l_iDecimals + 1, '0');
			}
			return i_sNumber;
		}
		/// <summary>
		/// Turns every comma into a dot; with i_bInt it cuts at the first dot without rounding, so
		/// "12,75" gives "12.75", or "12" as integer.
		/// </summary>
		public static string String2String(string i_sNumber, bool i_bInt = false)
		{
			i_sNumber = i_sNumber.Replace(',', '.');
			if (i_bInt)
			{
				int i = i_sNumber.IndexOf('.');
				if (i != -1)
				{
					i_sNumber = i_sNumber.Substring(0, i);
				}
			}
			return i_sNumber;
		}
		/// <summary>
		/// Dots become commas, then parsing follows the current culture, so the comma is read as
		/// the decimal mark only where that culture uses it; text that cannot be parsed silently
		/// yields 0.
		/// </summary>
		public static Decimal String2Decimal(string i_sNumber)
		{
			i_sNumber = i_sNumber.Replace('.', ',');
			decimal l_dNumber;
			Decimal.TryParse(i_sNumber, out l_dNumber);
			return l_dNumber;
		}
		/// <summary>
		/// Math.Round rounds midpoints to even, so 2.345 becomes 2.34; the culture-formatted text
		/// is then passed through String2String, giving "2.34". Trailing zeros are not added, so
		/// 1.5 stays "1.5".
		/// </summary>
		public static string Decimal2String(decimal i_dNumber, int i_iRoundDigits = 2)
		{
			i_dNumber = Math.Round(i_dNumber, i_iRoundDigits);
			string s = i_dNumber.ToString();
			return String2String(s);
		}

		/// <summary>
		/// Multiplies by 1 + rate/100 and rounds: 100 at 19 gives 119.00, 10.00 at 7 gives 10.70.
		/// SubtractVAT divides by the same factor, so 119 at 19 gives 100.
		/// </summary>
		public static decimal AddVAT(decimal i_dNumber, double i_dVat, int i_iRoundDigits = 2)
		{
			decimal one = decimal.One;
			decimal rr = (decimal)i_dVat / 100M;
			decimal r = one + rr;
			i_dNumber *= r;
			i_dNumber = Math.Round(i_dNumber, i_iRoundDigits);
			return i_dNumber;
		}
		public static decimal SubtractVAT(decimal i_dNumber, double i_dVat, int i_iRoundDigits = 2)
		{
			decimal one = decimal.One;
			decimal rr = (decimal)i_dVat / 100M;
			decimal r = one + rr;
			i_dNumber /= r;
			i_dNumber = Math.Round(i_dNumber, i_iRoundDigits);
			return i_dNumber;
		}

		/// <summary>
		/// Builds today's local date as year-month-day joined by dashes, with month and day padded
		/// to two digits, so 3 becomes "03"; the time part is always "00:00:00".
		/// </summary>
		public static string GetDate()
		{
			DateTime rDate = DateTime.Now;

			int[] l_iDateElements = new int[]
			{
				rDate.Year,
				rDate.Month,
				rDate.Day,
			};

			string[] l_sDateElements = new string[l_iDateElements.Length];
			for (int i = 0; i < l_iDateElements.Length; i++)
			{
				l_sDateElements[i] = l_iDateElements[i].ToString().PadLeft(2, '0');
			}

			string[] l_sTimeElements = new string[]   // Sekunden immer auf 00 - da genaue Uhrzeit uninteressant
			{
				"00", "00", "00"
			};

			string l_sDate =
				string.Join("-", l_sDateElements) + " " +
				string.Join(":", l_sTimeElements);

			return l_sDate;
		}




		#endregion

		#region IsDBAlive

		/// <summary>
		/// Only delegates to SQLConnection.SetSQLConnection; any failure surfaces from that call.
		/// </summary>
		public static void GsIsDBAlive()
		{
			SQLConnection.SetSQLConnection();
		}

		#endregion

		public static int GetTerminalID()
		{
			return m_iTerminalID;
		}

		public static int GetReceiptMinID()
		{
			return m_iReceiptMinID;
		}
		/// <summary>
		/// Creating a new Receipt object discards whatever the previous receipt table held; the
		/// getters above return the stored values, not values read back from the table.
		/// </summary>
		public static void SetReceiptMinID(int i_iReceiptMinID, int i_iTerminalID)
		{
			m_iReceiptMinID = i_iReceiptMinID;
			m_iTerminalID = i_iTerminalID;
			m_rT_Receipt = new Receipt(m_iReceiptMinID, m_iTerminalID);
		}

		public static bool GetStockDisableNeg()
		{
			return m_bStockDisableNeg;
		}
		public static void SetStockDisableNeg(bool i_bStockDisableNeg)
		{
			m_bStockDisableNeg = i_bStockDisableNeg;
		}
		public static bool GetPricesZero_DEFGH()
		{
			return m_bPricesZero_DEFGH;
		}
		public static void SetPricesZero_DEFGH(bool i_bPricesZero_DEFGH)
		{
			m_bPricesZero_DEFGH = i_bPricesZero_DEFGH;
		}

		/// <summary>
		/// Prefixes a usable ID with the company identifier: for an identifier "ABC12" and ID "7"
		/// the result is "ABC127". Null, empty and "0" all map to null.
		/// </summary>
		public static string BuildIDForeign(string i_sID)
		{
			if(i_sID != null && i_sID != "" && i_sID != "0")
			{
				i_sID = GetCompanyIdentifier() + i_sID;
			}
			else
			{
				i_sID = null;
			}

			return i_sID;
		}

		private static string m_sCompanyName = null;
		private static string m_sCompanyIdentifier = null;

		/// <summary>
		/// The derived values are cleared even when the update fails, so the next read always goes
		/// back to the table.
		/// </summary>
		public static bool UpdateCompanyName(string i_sName)
		{
			bool bOk = m_rT_Company.Update(i_sName);
			m_sCompanyName = null;
			m_sCompanyIdentifier = null;
			return bOk;
		}

		public static string GetCompanyName()
		{
			// Setting "" before the lookup caches the result even when there is no company row, so
			// the table is not queried again until the cache is cleared.
			if (m_sCompanyName == null)
			{
				m_sCompanyName = "";
				CompanyI rowCompany = m_rT_Company.GetFirst();
				if (rowCompany != null)
				{
					m_sCompanyName = rowCompany.GetName();
				}
			}
			return m_sCompanyName;
		}

		/// <summary>
		/// Keeps only ASCII letters and digits, so umlauts and spaces are dropped, then cuts to 10
		/// characters and upper-cases: "Ab-c 12 Handel" becomes "Abc12Handel", then "Abc12Hande",
		/// then "ABC12HANDE". The Trim call finds nothing left to remove because whitespace is
		/// already gone.
		/// </summary>
		public static string GetCompanyIdentifier()
		{
			if (m_sCompanyIdentifier == null)
			{
				int l_iMaxIdLength = 10;
				string l_sCompanyName = GetCompanyName();
				l_sCompanyName = Regex.Replace(l_sCompanyName, "[^a-zA-Z0-9]", "");
				l_sCompanyName = l_sCompanyName.Trim();
				if (l_sCompanyName.Length > l_iMaxIdLength)
				{
					l_sCompanyName = l_sCompanyName.Substring(0, l_iMaxIdLength);
				}
				l_sCompanyName = l_sCompanyName.ToUpperInvariant();
				m_sCompanyIdentifier = l_sCompanyName;
			}
			return m_sCompanyIdentifier;
		}


		public static int GetReceiptMaxID()
		{
			return m_rT_Receipt.GetMaxID();
		}

		public static int GetReceiptCount()
		{
			return m_rT_Receipt.GetCount();
		}
		public static KeyValuePair<string, string>[] TerminalsGetAllID_Names()
		{
			return m_rT_Terminal.GetAllID_Names();
		}
		public static string TerminalGet(string i_sTerminalID)
		{
			// Returns null when no terminal row has this ID.
			TerminalI l_rTerminal = (TerminalI)m_rT_Terminal.GetByID(i_sTerminalID);
			if (l_rTerminal != null)
			{
				string l_sTerminal = l_rTerminal.GetName();	// String, nicht ID - Cassen haben noch keine ID!
				return l_sTerminal;
			}
			return null;
		}

		public static KeyValuePair<string, string>[] PaymentModesGetAll()
		{
			List<KeyValuePair<string, string>> l_lPaymentModes = new List<KeyValuePair<string, string>>();
			// Only visible rows whose name is neither empty nor "-" are returned, each as an
			// ID-to-name pair.
			foreach (PaymentModesI l_rRow in m_rT_PaymentModes.GetAll().ToList())
			{
				string l_sPaymentName = l_rRow.GetPaymentName();

				// Bei "Leere-Position" wird als ZAHLART "-" eingetragen, daher zu löschende Paymentmodes hier löschen
				if (l_rRow.IsVisible() && l_sPaymentName != "-" && !string.IsNullOrEmpty(l_sPaymentName))
				{
					KeyValuePair<string, string> l_rPayment = new KeyValuePair<string, string>(l_rRow.GetID(), l_sPaymentName);
					l_lPaymentModes.Add(l_rPayment);
				}
			}
			return l_lPaymentModes.ToArray();
		}


		public static string[] ReceiptGetAllIDs()
		{
			return m_rT_Receipt.GetAllIDs().ToArray();
		}

		/// <summary>
		/// Derives the per-unit figures from the stored gross price and VAT percent, without
		/// rounding: gross 11.90 at 19 gives net 11.90 / 1.19 = 10.00 and VAT 10.00 * 0.19 = 1.90.
		/// Unparseable strings become 0, and a VAT of 0 makes net equal gross.
		/// </summary>
		private static void ReceiptPositionGet(ReceiptPositionI i_rPosition, out decimal io_dPriceNet, out decimal io_dPriceGross, out decimal io_dVAT_Rel, out decimal io_dVAT_Abs, out decimal io_dQuantity)
		{
			string l_sPrice = i_rPosition.GetPrice();
			string l_sVAT = i_rPosition.GetVAT();
			string l_sQuantity = i_rPosition.GetQuantity();

			io_dVAT_Rel = xPOS_GS.String2Decimal(l_sVAT);       // Zahl
			decimal l_dVAT_Rel_Unit = io_dVAT_Rel / 100M;         // < 1    

			io_dPriceGross = xPOS_GS.String2Decimal(l_sPrice); // Gross Preis
			io_dPriceNet = io_dPriceGross / (decimal.One + l_dVAT_Rel_Unit); // Korrigiert Net Preis
			io_dVAT_Abs = io_dPriceNet * l_dVAT_Rel_Unit; // Mehwert Steuer - Berechnung im Rechnungspreis

			io_dQuantity = xPOS_GS.String2Decimal(l_sQuantity);
		}

		private static ReceiptPositionI ReceiptPositionGetByUID(ReceiptPositionI[] i_aReceiptPositions, string i_sUID)
		{
			// A null or empty UID never matches; otherwise the first position with an equal UID
			// wins.
			if (string.IsNullOrEmpty(i_sUID))
			{
				return null;
			}
			foreach (ReceiptPositionI l_rReceiptPosition in i_aReceiptPositions)
			{
				if (l_rReceiptPosition.GetUID() == i_sUID)
				{
					return l_rReceiptPosition;
				}
			}
			return null;
		}

		public static string[] ReceiptGet(string i_sReceiptID)
		{
			// Returns null for an unknown receipt. Net and VAT totals are recomputed from the
			// positions, while gross and the GetSumGet value come from the stored receipt, so net
			// plus VAT can differ from gross by rounding.
			ReceiptI l_rReceipt = (ReceiptI)m_rT_Receipt.GetByID(i_sReceiptID);
			if (l_rReceipt != null)
			{
				decimal l_dAmountNetto = 0.0M;
				decimal l_dAmountVAT = 0.0M;
				// Summen errechnen
				foreach (ReceiptPositionI l_rPosition in l_rReceipt.GetAllReceiptPositions())
				{
					decimal l_dPriceNetto, l_dPriceGross, l_dVAT_Rel, l_dVAT_Abs, l_dQuantity;
					ReceiptPositionGet(l_rPosition, out l_dPriceNetto, out l_dPriceGross, out l_dVAT_Rel, out l_dVAT_Abs, out l_dQuantity);

					// Sums stay unrounded across all positions and are rounded once, to two
					// digits, in Decimal2String below.
					l_dAmountNetto += l_dQuantity * l_dPriceNetto;
					l_dAmountVAT += l_dQuantity * l_dVAT_Abs;
				}
				string l_sAmountNettoNEW, l_sAmountVATNEW;
				l_sAmountNettoNEW = Decimal2String(l_dAmountNetto);
				l_sAmountVATNEW = Decimal2String(l_dAmountVAT);

				// String erstellen
				string l_sSumGross = xPOS_GS.String2String(l_rReceipt.GetSumGross());
				string l_sSumGet = xPOS_GS.String2String(l_rReceipt.GetSumGet());

				// Datum anpassen
				string l_sDate = l_rReceipt.GetDate();
				DateTime l_dtDate;
				// Reformatted only when the current culture can parse the stored text; otherwise
				// the raw string is returned as it is.
				if (DateTime.TryParse(l_sDate, out l_dtDate))
				{
					l_sDate = l_dtDate.ToString("yyyy.MM.dd HH:mm:ss");
				}

				// Bedienername
				string l_sEmployeeID = l_rReceipt.GetEmployeeID();
				EmployeesI l_rEmployee = (EmployeesI)m_rT_Employee.GetByID(l_sEmployeeID);
				// Stays empty when the employee ID matches no row.
				string l_sEmployee = "";
				if (l_rEmployee != null)
				{
					l_sEmployee = l_rEmployee.GetName().Trim();
				}
				// Zurückgeben
				return new string[]
				{
					l_sAmountNettoNEW,
					l_sSumGross, l_sAmountVATNEW, l_sSumGet,
					l_sDate,
					l_rReceipt.GetCanceledID(), l_rReceipt.GetPaymentID(), l_sEmployee, l_rReceipt.GetCustomerID()
				};
			}
			return null;
		}
		/// <summary>
		/// Rechnungspositionen einlesen
		/// </summary>
		/// <param name="i_sReceiptID"></param>
		/// <returns></returns>
		public static List<string[]> ReceiptPositionsGet(string i_sReceiptID)
		{
			// Prefix for every error message, so the caller can tell which receipt failed.
			string hint = "Beleg Nr.: " + i_sReceiptID;
			ReceiptI l_rReceipt = (ReceiptI)m_rT_Receipt.GetByID(i_sReceiptID);
			if (l_rReceipt != null)
			{
				// Positionen mit Uhrzeit zurückgeben
				List<string[]> l_asRet = new List<string[]>();

				ReceiptPositionI[] l_aPositions = l_rReceipt.GetAllReceiptPositions();
				int l_iPosCount = l_aPositions.Count();
				for (int i = 0; i < l_iPosCount; i++)
				{
					ReceiptPositionI l_rPosition = l_aPositions[i];

					// Positionsart prüfen
					string l_sPosType = l_rPosition.GetPositionType();

					// Type "6" is rejected with its own message before the general check; any
					// other type outside "0" to "5" is rejected below. The first bad position
					// aborts the whole receipt, so no partial list is returned.
					if (l_sPosType == "6")
					{
						throw new Exception(hint + "\n\nRabatt Zwischensumme wird nicht unterstützt.\nBeleg nicht importiert.");
					}

					if (l_sPosType != "0"
						&& l_sPosType != "1"
						&& l_sPosType != "2"
						&& l_sPosType != "3"
						&& l_sPosType != "4"
						&& l_sPosType != "5")
					{
						throw new Exception(hint + "\n\nUnbekannte Positionsart: " + l_sPosType + "\nBeleg nicht importiert.");
					}

					// Positionsart auf Spezialfälle prüfen
					bool l_bIsDeposit = (l_sPosType == "1" || l_sPosType == "2");
					bool l_bIsDiscountGlobal = l_sPosType == "4" || l_sPosType == "5";

					// MwSt umrechnen in Menge
					decimal l_dPriceNetto, l_dPriceGross, l_dVAT_Rel, l_dVAT_Abs, l_dQuantity;
					ReceiptPositionGet(l_rPosition, out l_dPriceNetto, out l_dPriceGross, out l_dVAT_Rel, out l_dVAT_Abs, out l_dQuantity);

					// Line values multiply the unrounded unit values and are rounded separately:
					// quantity 2, gross 11.90 at 19 gives line net 20.00, line gross 23.80 and
					// line VAT 3.80.
					decimal l_dPriceNetto2 = l_dPriceNetto * l_dQuantity;
					decimal l_dPriceGross2 = l_dPriceGross * l_dQuantity;
					l_dVAT_Abs *= l_dQuantity;

					// MwSt in String umrechnen
					string l_sPriceNetto = Decimal2String(l_dPriceNetto);
					string l_sPriceGross = Decimal2String(l_dPriceGross);
					string l_sPriceNetto2 = Decimal2String(l_dPriceNetto2);
					string l_sPriceGross2 = Decimal2String(l_dPriceGross2);
					string l_sVAT = Decimal2String(l_dVAT_Rel);
					string l_sVAT_Abs = Decimal2String(l_dVAT_Abs);

					// Artikel einlesen
					string l_sArticleNr = "";
					// Types "4" and "5" skip the product lookup, so their article number stays
					// empty.
					if (!l_bIsDiscountGlobal)
					{
						string l_sArticleID = l_rPosition.GetProductID();
						ProductI l_rArticle = (ProductI)m_rT_Product.GetByID(l_sArticleID);
						if (l_rArticle == null)
						{
							// A product ID missing from the product table raises
							// ChangeArticleException carrying the receipt ID, product ID, PLU and
							// name, rather than a plain Exception.
							throw new ChangeArticleException(i_sReceiptID, l_sArticleID, l_rPosition.GetProductPLU(), l_rPosition.GetProductName());
						}
						l_sArticleNr = l_rArticle.GetProductNr();
						if (string.IsNullOrEmpty(l_sArticleNr))
						{
							throw new Exception(hint + "\n\nArtikel ist nicht mit Lexware verknüpft.\nPLU: " + l_rPosition.GetProductPLU() + "\nID: " + l_sArticleID + "\n\nVergeben Sie die gewünschte Artikelnummer!");
						}
					}

					// Positionsart
					string l_sPositionType = "";
                    if (l_bIsDeposit)
						l_sPositionType = "DEPOSIT";
					else if (l_bIsDiscountGlobal)
						l_sPositionType = "VOUCHER";

					// Fourteen columns: type, article number, raw quantity string (not converted),
					// name, unit net, unit gross, line net, line gross, VAT percent, line VAT,
					// serial number, two empty strings, position ID.
					string[] l_sPosition = new string[]
					{	
						l_sPositionType, l_sArticleNr, l_rPosition.GetQuantity(),
						l_rPosition.GetProductName(),
						l_sPriceNetto, l_sPriceGross, l_sPriceNetto2, l_sPriceGross2, l_sVAT, l_sVAT_Abs,
						l_rPosition.GetSerialNumber(), "", "", l_rPosition.GetID()
					};
					l_asRet.Add(l_sPosition);
				}
				return l_asRet;
			}
			return null;
		}

		public static bool ReceiptPositionUpdateSerialNo(string i_sReceiptID, string i_sReceiptItemId, string i_sSerialOld, string i_sSerialNew)
		{
			if (string.IsNullOrEmpty(i_sSerialOld))
			{
				i_sSerialOld = null;
			}
			// Only the first position with a matching ID is updated; when none matches, the method
			// returns true without changing anything.
			bool bRet = true;
			ReceiptI l_rReceipt = (ReceiptI)m_rT_Receipt.GetByID(i_sReceiptID);
			// Positionen einlesen
			foreach (ReceiptPositionI l_rRecPos in l_rReceipt.GetAllReceiptPositions())
			{
				if (l_rRecPos.GetID() == i_sReceiptItemId)
				{
					bRet &= l_rReceipt.UpdateSerialNo(l_rRecPos, i_sSerialNew);
					break;
				}
			}
			return bRet;
		}

		public static bool ReceiptPositionUpdateArticleID(string i_sReceiptID, string i_sID_Old, string i_sID_New)
		{
			bool bRet = true;
			ReceiptI l_rReceipt = (ReceiptI)m_rT_Receipt.GetByID(i_sReceiptID);
			// Positionen einlesen
			foreach (ReceiptPositionI l_rRecPos in l_rReceipt.GetAllReceiptPositions())
			{
				if (l_rRecPos.GetProductID() == i_sID_Old)
				{
					bRet &= l_rReceipt.UpdateProductID(l_rRecPos, i_sID_New);
				}
			}
			return bRet;
		}


		// Produkt einfügen
		public static bool ProductInsert(
			bool i_bCreateIfNonExistant,
			string i_sProductNr, string i_sPLU, string i_sName, string i_sInfo, string i_sIngredients,
			string i_sID_Category, string i_sID_Subcategory,
			string[] i_saPrice, string i_sID_VAT, string i_sID_VAT_Out, bool i_bVarPrice, bool i_bVarName,
			string i_sEAN, string i_sPurchase_Price, string i_sUnit, string i_sDeposit,
			string i_sStockCount, string i_sStockAmountMin,
			bool i_bVarQty, bool i_bSerialNo
			)
		{
			// On input this parameter holds a category name: the category is inserted and then
			// looked up by name to get the ID passed on. When it is null, the literal "1" is used.
			if (i_sID_Category != null)
			{
				// Kategorie einfügen, falls nicht vorhanden
				m_rT_ProdCat.Insert(i_sID_Category);
				ProdCatI l_rCat = m_rT_ProdCat.GetByName(i_sID_Category);
				if (l_rCat != null)
				{
					i_sID_Category = l_rCat.GetID();
				}
				else
				{
					return false;
				}
			}
			else
			{
				// Standardkategorie Cafe-Bar
				i_sID_Category = "1";
			}

            // Subkategorie
            m_rT_ProdSubCat.Insert(i_sID_Subcategory);
            // The subcategory gets the same insert-then-look-up-by-name step, but without a null
            // check; a failed lookup returns false before any product is written.
            ProdSubCatI    l_rSubCat = m_rT_ProdSubCat.GetByName(i_sID_Subcategory);
			if (l_rSubCat != null)
			{
				i_sID_Subcategory = l_rSubCat.GetID();
			}
			else
			{
				return false;
			}

			// Steuerung einlesen
			ProdVatI l_rVat = m_rT_ProdVat.GetByVAT_Rel(i_sID_VAT_Out);
            // When no VAT row matches the given rate, both VAT parameters reach Product.Insert
            // unchanged. Decimal equality ignores scale, so "19,0" still compares equal to 19M.
            if (l_rVat != null)
			{
				decimal l_dVAT_Rel = xPOS_GS.String2Decimal(i_sID_VAT_Out);

				if (l_dVAT_Rel == 19M || i_sID_VAT == null)
				{
					// Wenn nichts anderes angegeben ist, wird VAT_OUT immer mit VAT_IN belegt

                    i_sID_VAT = l_rVat.GetID();
                    i_sID_VAT_Out = l_rVat.GetID();
				}
				else if (l_dVAT_Rel == 7M)
				{
					// Eilfall 7% bei Produktimport
					// Spezielle Behandlung: 7%er > 19er ID
					ProdVatI l_rVat19 = m_rT_ProdVat.GetByVAT_Rel("19,0");
					string s_ID_VAT = "0";
					if (l_rVat19 != null)
					{
						s_ID_VAT = l_rVat19.GetID();
					}

                    i_sID_VAT = s_ID_VAT;
                    i_sID_VAT_Out = l_rVat.GetID();
				}
				else
				{
					// Wenn VAT_OUT als Abweichung von VAT_IN angegeben ist - nicht in Pos übernommen
					l_rVat = m_rT_ProdVat.GetByVAT_Rel("0,0");
					string s_ID_VAT = "0";
					if (l_rVat != null)
					{
						s_ID_VAT = l_rVat.GetID();
					}

                    i_sID_VAT = s_ID_VAT;
                    i_sID_VAT_Out = s_ID_VAT;
				}
			}

            // Product.Insert takes stock count and minimum before unit, and deposit after the
            // quantity flag, an order that differs from this method's parameters.
            return m_rT_Product.Insert(
			    i_bCreateIfNonExistant,
			    i_sProductNr, i_sPLU, i_sName, i_sInfo, i_sIngredients,
			    i_sID_Category, i_sID_Subcategory,
			    i_saPrice, i_sID_VAT, i_sID_VAT_Out, i_bVarPrice, i_bVarName,
			    i_sEAN, i_sPurchase_Price, i_sStockCount, i_sStockAmountMin,
                i_sUnit, i_bVarQty, i_sDeposit, i_bSerialNo,
			    m_bPricesZero_DEFGH);
		}

		public static KeyValuePair<string, string>[] ProductsGetAllID_ArticleNo()
		{
			return m_rT_Product.GetAllID_ArticleNo();
		}

		public static KeyValuePair<string, string>[] GetProductsByArticleGroup(string i_sParentID)
		{
			return m_rT_Product.GetAllID_Names(i_sParentID);
		}

		public static bool ProductDelete(string i_sProductID)
		{
			return m_rT_Product.Delete(i_sProductID);
		}

		public static KeyValuePair<string, string>[] SubCatGetAllID_Names()
		{
			return m_rT_ProdSubCat.GetAllID_Names();
		}

		public static bool BtnDeleteAllProducts()   // Alle Artikel des Buttonlayouts löschen
		{
			return m_rT_BtnMapping.DeleteAllProducts();
		}
		public static bool BtnDeleteAllGroups() // Alle Buttongruppe löschen
		{
			return m_rT_BtnSubCat.DeleteAllGroups();
		}
		public static bool BtnSubCatInsert(string[] i_saNames, bool i_bSort)
		{
			bool bOk = true;

			// Results are AND-combined; a set stop flag returns true at once, even after earlier
			// failures, and skips the sort.
			foreach (string l_sName in i_saNames)
			{
				if (m_bStopLoops)
				{
					return true;
				}
				bOk &= m_rT_BtnSubCat.Insert(l_sName);
			}
			if (i_bSort)
			{
				bOk &= BtnSubCatSort(i_saNames);
			}

			return bOk;
		}
		protected static bool BtnDelMapping(bool i_bDelEmptySubCats, List<string> i_saArticleNosLocked)
		{
			bool bOk = true;
			// Buttons automatisch löschen, falls der Artikel nicht mehr existiert
			List<string> l_saMappingToDel = new List<string>();
			// First gathers mappings whose product no longer exists, then the mapping of each
			// locked article number. All are deleted without checking results, so only subcategory
			// deletions affect the return value.
			List<KeyValuePair<string, string>> l_lCatProdIDs = m_rT_BtnMapping.GetAllID_ProductID();
			foreach (KeyValuePair<string, string> l_rCatProdID in l_lCatProdIDs)
			{
				string l_sProductID = l_rCatProdID.Value;
				ProductI l_rArticle = (ProductI)m_rT_Product.GetByID(l_sProductID);
				if (l_rArticle == null)
				{
					l_saMappingToDel.Add(l_rCatProdID.Key);
				}
			}
			foreach (string l_sArticleNo in i_saArticleNosLocked)
			{
				ProductI l_rProduct = m_rT_Product.GetByProductNr(l_sArticleNo);
				if (l_rProduct != null)
				{
					BtnMappingI l_rMapping = m_rT_BtnMapping.GetByProductID(l_rProduct.GetID());
					if (l_rMapping != null)
					{
						l_saMappingToDel.Add(l_rMapping.GetID());
					}
				}
			}

			foreach (string l_sMappingID in l_saMappingToDel)
			{
				m_rT_BtnMapping.Delete(l_sMappingID);
			}

			List<string> l_saSubCatIDs = new List<string>();
			foreach (BtnSubCatI l_rSubCat in m_rT_BtnSubCat.GetAll())
			{
				string s = l_rSubCat.GetID();
				if (!l_saSubCatIDs.Contains(s))
				{
					l_saSubCatIDs.Add(s);
				}
			}

			if (i_bDelEmptySubCats)
			{
				// A subcategory counts as empty only after the deletions above have run.
				List<string> l_saUsedSubCatIDs = m_rT_BtnMapping.GetAllCatIDs();
				foreach (string l_sSubCatID in l_saSubCatIDs)
				{
					if (!l_saUsedSubCatIDs.Contains(l_sSubCatID))
					{
						// Nicht verwendete SubCats löschen, bei einzelnem Produkt nicht relevant da einzelne Produkt neu verwendet
						bOk &= m_rT_BtnSubCat.Delete(l_sSubCatID);
					}
				}
			}
			// Buttons für nicht vorhandene Kategorien löschen
			m_rT_BtnMapping.DeleteByMissingSubCatIDs(l_saSubCatIDs);

			return bOk;
		}

		public static bool BtnProdInsert(Dictionary<string, string> l_dcArticleNo_GroupName, List<string> i_saArticleNosLocked, bool i_bSort, bool i_bDelEmpty)
		{
			bool bOk = true;
			List<string> l_saSubCatIDs = new List<string>();
			foreach (KeyValuePair<string, string> l_rArticleNo_GroupName in l_dcArticleNo_GroupName)
			{
				if (m_bStopLoops)
				{
					// kein echter StopLopp - nur bei nächstem Artikel/Gruppe
					return true;
				}
				// Pairs whose article number or group name has no row are skipped silently. The
				// touched subcategory IDs are collected once each and are the only ones laid out
				// again by BtnProdSort.
				ProductI l_rArticle = m_rT_Product.GetByProductNr(l_rArticleNo_GroupName.Key);
				BtnSubCatI l_rCategory = m_rT_BtnSubCat.GetByName(l_rArticleNo_GroupName.Value);
				if (l_rArticle != null && l_rCategory != null)
				{
					string l_sProductID = l_rArticle.GetID();
					string l_sSubcatID = l_rCategory.GetID();
					bOk &= m_rT_BtnMapping.Update(l_sProductID, l_sSubcatID);
					if (!l_saSubCatIDs.Contains(l_sSubcatID))
					{
						l_saSubCatIDs.Add(l_sSubcatID);
					}
				}
			}
			// Cleanup and layout run only when the loop finished without a stop.
			bOk &= BtnDelMapping(i_bDelEmpty, i_saArticleNosLocked);
			bOk &= BtnProdSort(l_saSubCatIDs.ToArray(), i_bSort);
			return bOk;
		}

		protected static bool BtnSubCatSort(string[] i_saNames)
		{
			bool bOk = true;

			// Array.Sort reorders the caller's array in place.
			Array.Sort(i_saNames);

			// Sort-Nummer vorbereiten
			List<string> l_saCatIDs = new List<string>();
			foreach (string l_sName in i_saNames)
			{
				BtnSubCatI l_rSubCat = m_rT_BtnSubCat.GetByName(l_sName);
				if (l_rSubCat != null)
				{
					l_saCatIDs.Add(l_rSubCat.GetID());
				}
			}

			// vorhandene Kategorien sortieren: erst umsortieren, später durchnummerieren
			int l_iSortMax = -1;
			foreach (BtnSubCatI l_rSubCat in m_rT_BtnSubCat.GetAll())
			{
				int l_iSort = l_rSubCat.GetSort();
				if (l_iSort > l_iSortMax)
				{
					l_iSortMax = l_iSort;
				}
			}
			l_iSortMax++;

			// Verwendete Kategorien sortieren
			for (int i = 0; i < l_saCatIDs.Count; i++)
			{
				string l_sSubCatID = l_saCatIDs[i];
				bOk &= m_rT_BtnSubCat.Update(l_sSubCatID, l_iSortMax + i);
			}

			return bOk;
		}

		protected static bool BtnProdSort(string[] i_saSubCatIDs, bool i_bSortOldButtons)
		{
			bool bOk = true;
			// Without a "PROD" layout row nothing is placed and false is returned.
			BtnLayoutI l_rLayout = m_rT_BtnLayout.GetByType("PROD");
			if (l_rLayout == null)
			{
				return false;
			}

			int l_iColsNo = l_rLayout.GetColsNo();
			int l_iRowsNo = l_rLayout.GetRowsNo();
			int l_iLayersNo = l_rLayout.GetLayersNo();
			int l_iLayersCount = 1;
			foreach (string l_sSubCatID in i_saSubCatIDs)
			{
				KeyValuePair<string, string>[] l_asMappingID_ProductID = m_rT_BtnMapping.GetBySubcatID(l_sSubCatID, !i_bSortOldButtons);
				Dictionary<string, ProductI> l_dcArticle = new Dictionary<string, ProductI>();
				List<string> l_lSort = new List<string>();
				foreach (KeyValuePair<string, string> l_rMappingID_ProductID in l_asMappingID_ProductID)
				{
					string l_sMappingID = l_rMappingID_ProductID.Key;
					string l_sProductID = l_rMappingID_ProductID.Value;
					ProductI l_rArticle = (ProductI)m_rT_Product.GetByID(l_sProductID);
					if (l_rArticle != null)
					{
						if (!string.IsNullOrEmpty(l_sMappingID))
                        {
                            // The mapping ID is stored in the product's Tag so the placement loop
                            // below knows which mapping row to update; products without a mapping
                            // ID take a cell but update nothing.
                            l_rArticle.Tag = l_sMappingID;
                        }
						// Name plus ID keeps the key unique per product, and sorting by it puts
						// same-named products in ID order.
						string l_sSortKey = l_rArticle.GetName() + l_rArticle.GetID();
						if (!l_dcArticle.ContainsKey(l_sSortKey))
						{
							l_dcArticle.Add(l_sSortKey, l_rArticle);
						}
						// sortieren nach ID, damit HQ und FIL gleich sortiert werden - falls evtl verschiedene Namen
						l_lSort.Add(l_sSortKey);
					}
				}
				if (i_bSortOldButtons)
				{
					l_lSort.Sort();
				}
				List<ProductI> l_lArticles = new List<ProductI>();
				foreach (string l_sSortKey in l_lSort)
				{
					// Test - Fehler bei doppelten LNro bzw. IDs
					if (l_dcArticle.ContainsKey(l_sSortKey))
					{
						ProductI l_rArticle = l_dcArticle[l_sSortKey];
						l_lArticles.Add(l_rArticle);
					}
				}
				// Positions restart at layer 1 for every subcategory. Cells fill column by column,
				// then row by row, then layer by layer.
				int l_iCol = 1;
				int l_iRow = 1;
				int l_iLayer = 1;
				foreach (ProductI l_rArticle in l_lArticles)
				{
					object l_rTag = l_rArticle.Tag;
					if (l_rTag != null)
					{
						string l_sMappingID = (string)l_rTag;
						bOk &= m_rT_BtnMapping.Update(l_sMappingID, l_iLayer, l_iCol, l_iRow);
						if (l_iLayer > l_iLayersCount)
						{
							l_iLayersCount = l_iLayer;
						}
					}
					l_iCol++;
					if (l_iCol > l_iColsNo)
					{
						l_iCol = 1;
						l_iRow++;
					}
					// The move to the next layer happens on reaching the last column of the last
					// row, so that cell stays free: a 3x2 layout holds five buttons per layer, the
					// sixth going to layer 2 at column 1, row 1.
					if (l_iRow > l_iRowsNo || (l_iRow == l_iRowsNo && l_iCol == l_iColsNo))
                    {
                        l_iCol = 1;
                        l_iRow = 1;
                        l_iLayer++;
                    }
				}
				// Ebenenanzahl anpassen
				if (l_iLayersCount > l_iLayersNo)
				{
					m_rT_BtnLayout.UpdateProdLayers(l_iLayersCount);
				}
            }
			return bOk;
		}

		public static string[] CustomerGetByID(string i_sID)
		{
			// Returns null for an unknown ID, otherwise customer number, company name, first name
			// and last name in that order.
			CustomersI l_rCustomer = (CustomersI)m_rT_Customers.GetByID(i_sID);
			if (l_rCustomer == null)
			{
				return null;
			}
			return new string[]
			{
				l_rCustomer.GetCustomerNo(), l_rCustomer.GetCompanyName(), l_rCustomer.GetFirstname(), l_rCustomer.GetLastname()
			};
		}

		public static string[][] CustomersGetFull()
		{
			return m_rT_Customers.GetAllFullData();
		}

		public static bool CustomersInsert(string[] i_saCustomer, bool i_bCreateIfNonExistant)
		{
			return m_rT_Customers.Insert(i_saCustomer, i_bCreateIfNonExistant);
		}
	}
}
