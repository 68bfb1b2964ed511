/*
 * Writes one register receipt into the accounting database and answers the lookups the register
 * needs around it. ReceiptInsert first resolves the receivables account for the payment mode. It
 * then maps every position to an article, sending deposit, deposit-return and voucher positions to
 * the configured articles. It checks serial numbers and throws before anything is written. Only
 * after that does it write the header, the positions with their stock movements, one tax-sum row
 * per distinct rate and, if enabled, a register journal entry. Once the header exists, failures no
 * longer stop the run; they are gathered into the returned flag.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DortaNex.Tables;

namespace DortaNex
{
	public static partial class xLx
	{
		#region Kassenbelege

		// Positionsarten von xPOS_GS.ReceiptPositionsGet
		private const string m_sPOS_TYPE_DEPOSIT = "DEPOSIT";
		/// <summary>
		/// Voucher positions go to the configured voucher article and never book stock.
		/// </summary>
		private const string m_sPOS_TYPE_VOUCHER = "VOUCHER";

		// Zahlungsarten der Lexware-Kasse (POS_Lx.ePaymentLX)
		private const string m_sPAYMENT_EC = "2";
		/// <summary>
		/// These values must match the keys PaymentModesGetAll offers.
		/// </summary>
		private const string m_sPAYMENT_CREDITCARD = "3";

		// Belegnummer des Kassenbelegs in Lexware oder null, falls der Beleg der Kasse noch nicht übernommen wurde.
		// Gesucht wird in allen Kassenbelegen: die Fremdbeleg-Nr. enthält die Kennung der Kassenfirma und ist damit
		// über alle Kassen eindeutig, i_sRegisterId (Lexware Kassen-ID der Konfiguration) schränkt nicht weiter ein.
		public static string ReceiptAllGetByForeignID(string i_sForeignID, string i_sRegisterId)
		{
			ReceiptI l_rReceipt = new Receipt().GetByForeignID(i_sForeignID);
			if (l_rReceipt == null)
			{
				return null;
			}
			return l_rReceipt.GetReceiptNo();
		}

		// Beleg der Kasse als Kassenbeleg in Lexware schreiben: Kopf, Positionen, USt-Summen, Lager, Seriennummern, Kassenjournal.
		// i_saaPositions: je Position {Art, ArtikelNr, Menge, Name, Netto, Brutto, Netto*Menge, Brutto*Menge, USt %, USt, SerienNr, "", "", PositionsID}
		// Wirft ChangeSerialException (mit der Positions-ID der Kasse), bevor etwas geschrieben ist.
		public static bool ReceiptInsert(string i_sReceiptID, string i_sReceiptIDForeign, string i_sRegisterNo, List<string[]> i_saaPositions,
			string i_sAmountNet, string i_sAmountGross, string i_sAmountVAT, string i_sMoneyGiven, string i_sDate,
			string i_sTerminalIDForeign, string i_sPaymentMode, string i_sCashier, string i_sCustomerMatchcode, string i_sCustomerNo)
		{
			// A null list is rejected before any lookup. An empty list would still write a header,
			// with no positions and no tax sums.
			if (i_saaPositions == null)
			{
				return false;
			}

			// Forderungskonto der Zahlungsart
			string l_sAccountNo = null;
			// Cash, and any mode other than "2" or "3", leaves the account null for the header.
			if (i_sPaymentMode == m_sPAYMENT_EC)
			{
				l_sAccountNo = m_rT_CompanyOptions.GetAccountNo_EC();
				if (l_sAccountNo == null)
				{
					LogDebug("Beleg " + i_sReceiptID + ": Konto EC-Karte fehlt");
					return false;
				}
			}
			else if (i_sPaymentMode == m_sPAYMENT_CREDITCARD)
			{
				// The credit-card check needs all four card accounts to be equal, so the VISA
				// account stands for all of them.
				if (!C_HasAccount_CreditCard())
				{
					LogDebug("Beleg " + i_sReceiptID + ": Konto Kreditkarte fehlt");
					return false;
				}
				l_sAccountNo = m_rT_CompanyOptions.GetAccountNo_VISA();
			}

			// Lexware-Artikel je Position
			List<ProductI> l_raProducts = new List<ProductI>();
			foreach (string[] l_saPos in i_saaPositions)
			{
				string l_sArticleNo = l_saPos[1];
				// For a deposit with a negative total in slot 7, the deposit-return article is
				// used if it is set. Otherwise the deposit article is used. If neither applies,
				// the position's own article number stays.
				if (l_saPos[0] == m_sPOS_TYPE_DEPOSIT)
				{
					if (String2Decimal(l_saPos[7]) < 0 && !String.IsNullOrEmpty(m_sDepositBackArticleNo))
					{
						l_sArticleNo = m_sDepositBackArticleNo;
					}
					else if (!String.IsNullOrEmpty(m_sDepositArticleNo))
					{
						l_sArticleNo = m_sDepositArticleNo;
					}
				}
				else if (l_saPos[0] == m_sPOS_TYPE_VOUCHER)
				{
					l_sArticleNo = m_sVoucherArticleNo;
				}

				// A missing article throws for the whole receipt before the header is written.
				ProductI l_rProduct = String.IsNullOrEmpty(l_sArticleNo) ? null : ProductGetByArticleNo(l_sArticleNo);
				if (l_rProduct == null)
				{
					if (l_saPos[0] == m_sPOS_TYPE_VOUCHER && String.IsNullOrEmpty(l_sArticleNo))
					{
						throw new Exception("Beleg Nr.: " + i_sReceiptID + "\n\nKein Gutscheinartikel eingestellt.\nBeleg nicht importiert.");
					}
					throw new Exception("Beleg Nr.: " + i_sReceiptID + "\n\nArtikel fehlt in Lexware: " + l_sArticleNo + " (" + l_saPos[3] + ")\nBeleg nicht importiert.");
				}
				l_raProducts.Add(l_rProduct);
			}

			// Seriennummern prüfen, bevor etwas geschrieben wird
			for (int i = 0; i < i_saaPositions.Count; i++)
			{
				// l_raProducts lines up index by index with i_saaPositions, because the loop above
				// added exactly one product for each position.
				ProductI l_rProduct = l_raProducts[i];
				if (IsSerialProduct(l_rProduct))
				{
					try
					{
						// Only stocked serial articles are checked. Slot 10 holds the serial and
						// slot 2 the quantity with its comma turned into a point.
						l_rProduct.GetSerialNumber().Check(l_rProduct.GetArticleNo(), i_saaPositions[i][10], String2String(i_saaPositions[i][2]));
					}
					catch (ChangeSerialException l_exChangeSerial)
					{
						// Adds the register's position ID from slot 13 and rethrows the same
						// exception object.
						l_exChangeSerial.SetReceiptItemId(i_saaPositions[i][13]);
						throw;
					}
				}
			}

			// Kopf
			string l_sDate = i_sDate;
			DateTime l_dtDate;
			// Dates in dotted form are rewritten with dashes. Any other format passes through
			// unchanged, and this string is reused for the journal entry.
			if (DateTime.TryParseExact(i_sDate, "yyyy.MM.dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out l_dtDate))
			{
				l_sDate = l_dtDate.ToString("yyyy-MM-dd HH:mm:ss");
			}

			// Returns the new receipt number, or null. The same number keys the items, the tax
			// sums and the journal entry.
			string l_sReceiptNo = new Receipt().Insert(l_sDate, i_sCustomerNo, i_sCustomerMatchcode,
				String2String(i_sAmountNet), String2String(i_sAmountGross), String2String(i_sAmountVAT), String2String(i_sMoneyGiven),
				i_sPaymentMode, l_sAccountNo, m_sCostCenterId, i_sCashier, i_sRegisterNo, i_sReceiptIDForeign, i_sTerminalIDForeign);
			if (l_sReceiptNo == null)
			{
				LogDebug("Beleg " + i_sReceiptID + ": Kopf nicht geschrieben");
				return false;
			}
			string l_sReceiptType = Receipt.m_sKENNUNG_KASSENBELEG;
			bool l_bOk = true;

			// Positionen und Lager
			ReceiptItem l_rT_Items = new ReceiptItem(l_sReceiptNo, l_sReceiptType);
			for (int i = 0; i < i_saaPositions.Count; i++)
			{
				string[] l_saPos = i_saaPositions[i];
				ProductI l_rProduct = l_raProducts[i];
				string l_sAmount = String2String(l_saPos[2]);

				// Positions are numbered from 1 in list order. Slots 4 to 9 must not be null,
				// because String2String calls Replace on them.
				string l_sItemId = l_rT_Items.Insert((i + 1).ToString(), l_rProduct, l_saPos[3], l_sAmount,
					String2String(l_saPos[4]), String2String(l_saPos[5]), String2String(l_saPos[6]), String2String(l_saPos[7]),
					String2String(l_saPos[8]), String2String(l_saPos[9]));
				if (l_sItemId == null)
				{
					l_bOk = false;
					// A failed item skips its stock booking, but the loop goes on with the next
					// position.
					continue;
				}

				if (l_saPos[0] != m_sPOS_TYPE_VOUCHER)
				{
					// Books stock with the quantity and the serial from slot 10. The &= keeps any
					// earlier failure in the result.
					l_bOk &= l_rProduct.UpdateStock(l_sReceiptNo, l_sReceiptType, l_rProduct.GetArticleNo(), l_sAmount, l_saPos[10], i_sCashier, l_sItemId);
				}
			}

			// USt-Summen je Steuersatz
			ReceiptPosSum l_rT_PosSum = new ReceiptPosSum(l_sReceiptNo, l_sReceiptType);
			// Rates are grouped by their text after comma replacement, so "19,00" and "19.00"
			// merge but "19" and "19.00" do not.
			foreach (string l_sVAT in i_saaPositions.Select(sa => String2String(sa[8])).Distinct())
			{
				decimal l_dNet = 0, l_dGross = 0, l_dVAT = 0;
				string l_sVATAccountNo = null;
				for (int i = 0; i < i_saaPositions.Count; i++)
				{
					string[] l_saPos = i_saaPositions[i];
					if (String2String(l_saPos[8]) == l_sVAT)
					{
						l_dNet += String2Decimal(l_saPos[6]);
						l_dGross += String2Decimal(l_saPos[7]);
						l_dVAT += String2Decimal(l_saPos[9]);
						// The tax account comes from the first position with this rate whose
						// article has a known group. If there is none, "0" is written.
						if (l_sVATAccountNo == null)
						{
							ArticleGroupI l_rArticleGroup = ArticleGroup.GetInstance().GetByID(l_raProducts[i].GetArticleGroup());
							if (l_rArticleGroup != null)
							{
								l_sVATAccountNo = l_rArticleGroup.GetAccountNoInland();
							}
						}
					}
				}
				// Sums are rounded to two places only here, after the unrounded per-position
				// values have been added up.
				l_bOk &= l_rT_PosSum.Insert(l_sVAT, Decimal2String(l_dVAT), l_sVATAccountNo ?? "0", Decimal2String(l_dNet), Decimal2String(l_dGross));
			}

			// Kassenjournal
			if (m_bCreateRegisterJournal)
			{
				// Runs only after SetCreateRegisterJournal(true). It records the gross total and
				// the foreign receipt ID as text.
				l_bOk &= new RegisterJournal().Insert(l_sDate, i_sRegisterNo, l_sReceiptNo, l_sReceiptType, i_sPaymentMode,
					String2String(i_sAmountGross), "Kassenbeleg " + i_sReceiptIDForeign, i_sCashier);
			}

			if (!l_bOk)
			{
				// The written receipt number is logged so the partly written receipt can be found.
				LogDebug("Beleg " + i_sReceiptID + ": nicht vollständig geschrieben, Lexware-Beleg " + l_sReceiptNo);
			}
			return l_bOk;
		}

		// EC-Karte: Verrechnungskonto in Lexware hinterlegt
		public static bool C_HasAccount_EC()
		{
			return m_rT_CompanyOptions.GetAccountNo_EC() != null;
		}

		// Kreditkarten: alle Karten auf dem selben Verrechnungskonto
		public static bool C_HasAccount_CreditCard()
		{
			string l_sAccountNo = m_rT_CompanyOptions.GetAccountNo_VISA();
			return l_sAccountNo != null
				&& l_sAccountNo == m_rT_CompanyOptions.GetAccountNo_MasterCard()
				&& l_sAccountNo == m_rT_CompanyOptions.GetAccountNo_AmEx()
				&& l_sAccountNo == m_rT_CompanyOptions.GetAccountNo_DinersClub();
		}

		// Kunde: Key = Kundennummer in Lexware (null, falls unbekannt), Value = Matchcode
		public static KeyValuePair<string, string> GetCustomer(string i_sCustomerNo)
		{
			CustomerI l_rCustomer = new Customer().GetByCustomerNo(i_sCustomerNo);
			if (l_rCustomer == null)
			{
				return new KeyValuePair<string, string>(null, null);
			}
			return new KeyValuePair<string, string>(l_rCustomer.GetCustomerNo(), l_rCustomer.GetMatchcode());
		}

		// Artikel: Key = Artikelnummer, Value = Bezeichnung ("" falls unbekannt)
		public static KeyValuePair<string, string> GetProductByArticleNo(string i_sArticleNo)
		{
			ProductI l_rProduct = ProductGetByArticleNo(i_sArticleNo);
			if (l_rProduct == null)
			{
				// An unknown article keeps the requested number as key with an empty name, unlike
				// GetCustomer, which returns a null key.
				return new KeyValuePair<string, string>(i_sArticleNo, "");
			}
			return new KeyValuePair<string, string>(l_rProduct.GetArticleNo(), l_rProduct.GetArticleName());
		}

		// Seriennummern eines Artikels mit freier Menge: für den Verkauf (Abgang aus dem Lager) nur die freien, für eine Rücknahme alle
		public static KeyValuePair<string, string>[] SerialsGetAllByArticleNo(string i_sArticleNo, bool i_bForInventory)
		{
			ProductI l_rProduct = ProductGetByArticleNo(i_sArticleNo);
			if (l_rProduct == null)
			{
				return new KeyValuePair<string, string>[0];
			}
			return l_rProduct.GetSerialNumber().GetAllNumber_Free(i_bForInventory);
		}

		// Lagerartikel mit Seriennummer: nur diese bucht Product.UpdateStock mit Seriennummer
		private static bool IsSerialProduct(ProductI i_rProduct)
		{
			// Both flags must be "1". A serial article that is not stocked is skipped by the
			// serial check in ReceiptInsert.
			return i_rProduct.GetStateStock() == "1" && i_rProduct.GetStateSerial() == "1";
		}

		private static ProductI ProductGetByArticleNo(string i_sArticleNo)
		{
			return Product.GetInstance().GetByArticleNo(i_sArticleNo);
		}

		#endregion
	}
}
