/*
 * Administrative checks on one cash-register company's receipts and on stock data.
 * ReceiptsCheckAll compares the per-VAT-rate sums with the positions. StockCheck compares each
 * stock article's journal total with the receipt quantities. StockAmount2018_Repair recomputes the
 * per-stock amounts from the journal. Each method returns report lines with a summary at index 0.
 * When asked to correct, it adds the outcome of each change through AdminFixResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DortaNex.Tables;

namespace DortaNex
{
	public static partial class xLx
	{
		#region Admin

		/// <summary>
		/// Written as the cashier name on the journal entries StockCheck books as corrections.
		/// </summary>
		private const string m_sADMIN_USER = "Supervisor";

		// USt-Summen (FK_PosSum) der Kassenbelege einer Kassenfirma gegen ihre Positionen prüfen; i_bFix: richtige Summen schreiben
		public static string[] ReceiptsCheckAll(bool i_bFix, string i_sCompany)
		{
			List<string> l_saResult = new List<string>();
			// All receipts of the company are loaded. Each then loads its own positions and sums
			// under the cash receipt type.
			List<ReceiptI> l_raReceipts = new Receipt(i_sCompany).GetAll().Cast<ReceiptI>().ToList();

			foreach (ReceiptI l_rReceipt in l_raReceipts)
			{
				string l_sReceiptNo = l_rReceipt.GetReceiptNo();
				string l_sInfo = "Beleg " + l_sReceiptNo + " (" + l_rReceipt.GetForeignID() + "), USt ";
				List<ReceiptItemI> l_raItems = new ReceiptItem(l_sReceiptNo, Receipt.m_sKENNUNG_KASSENBELEG).GetAll().Cast<ReceiptItemI>().ToList();
				ReceiptPosSum l_rT_PosSum = new ReceiptPosSum(l_sReceiptNo, Receipt.m_sKENNUNG_KASSENBELEG);
				List<ReceiptPosSumI> l_raPosSums = l_rT_PosSum.GetAll().Cast<ReceiptPosSumI>().ToList();

				// Soll je Steuersatz: Summen der Positionen (wie ReceiptInsert sie schreibt)
				foreach (IGrouping<decimal, ReceiptItemI> l_rGroup in l_raItems.GroupBy(r => String2Decimal(r.GetVAT_Percent())))
				{
					// Positions are grouped by their parsed VAT rate: two positions at 19 with net
					// 10 and 5 give a target net of 15 for rate 19, and likewise for gross and
					// VAT.
					string l_sRate = Decimal2String(l_rGroup.Key, -1);
					string l_sNet = Decimal2String(l_rGroup.Sum(r => String2Decimal(r.GetSum_Net())));
					string l_sGross = Decimal2String(l_rGroup.Sum(r => String2Decimal(r.GetSum_Gross())));
					string l_sVAT = Decimal2String(l_rGroup.Sum(r => String2Decimal(r.GetVAT_Sum())));
					string l_sTarget = "netto " + l_sNet + ", brutto " + l_sGross + ", USt " + l_sVAT;

					// The matching sum row is found by comparing parsed rates.
					ReceiptPosSumI l_rPosSum = l_raPosSums.FirstOrDefault(r => String2Decimal(r.GetVAT_Percent()) == l_rGroup.Key);
					if (l_rPosSum == null)
					{
						string l_sLine = l_sInfo + l_sRate + "%: Summen fehlen (" + l_sTarget + ")";
						if (i_bFix)
						{
							// The account comes from the article group of the group's first
							// position. If the group is missing or its account is empty, "0" is
							// written.
							ArticleGroupI l_rArticleGroup = ArticleGroup.GetInstance().GetByID(l_rGroup.First().GetArticleGroup());
							string l_sAccountNo = l_rArticleGroup != null ? l_rArticleGroup.GetAccountNoInland() : null;
							l_sLine += AdminFixResult(l_rT_PosSum.Insert(l_sRate, l_sVAT, String.IsNullOrEmpty(l_sAccountNo) ? "0" : l_sAccountNo, l_sNet, l_sGross));
						}
						l_saResult.Add(l_sLine);
						continue;
					}

					// Removing each matched row leaves only sum rows without positions for the
					// loop below.
					l_raPosSums.Remove(l_rPosSum);
					// Values are compared after parsing, so differences in formatting alone are
					// not reported.
					if (String2Decimal(l_rPosSum.GetSum_Net()) != String2Decimal(l_sNet)
						|| String2Decimal(l_rPosSum.GetSum_Gross()) != String2Decimal(l_sGross)
						|| String2Decimal(l_rPosSum.GetVAT_Sum()) != String2Decimal(l_sVAT))
					{
						string l_sLine = l_sInfo + l_sRate + "%: netto " + l_rPosSum.GetSum_Net() + ", brutto " + l_rPosSum.GetSum_Gross()
							+ ", USt " + l_rPosSum.GetVAT_Sum() + " statt " + l_sTarget;
						if (i_bFix)
						{
							l_sLine += AdminFixResult(l_rT_PosSum.Update(l_rPosSum, l_sVAT, l_sNet, l_sGross));
						}
						l_saResult.Add(l_sLine);
					}
				}

				// Summen zu einem Steuersatz ohne Positionen
				foreach (ReceiptPosSumI l_rPosSum in l_raPosSums)
				{
					string l_sLine = l_sInfo + l_rPosSum.GetVAT_Percent() + "%: Summen ohne Positionen (netto " + l_rPosSum.GetSum_Net()
						+ ", brutto " + l_rPosSum.GetSum_Gross() + ", USt " + l_rPosSum.GetVAT_Sum() + ")";
					if (i_bFix)
					{
						l_sLine += AdminFixResult(l_rT_PosSum.Delete(l_rPosSum));
					}
					l_saResult.Add(l_sLine);
				}
			}

			// The count is taken before the summary is inserted, so it is the number of deviation
			// lines only.
			l_saResult.Insert(0, "Belege der Firma " + i_sCompany + ": " + l_raReceipts.Count + ", Abweichungen: " + l_saResult.Count);
			return l_saResult.ToArray();
		}

		// Lagerjournal der Kassenbelege einer Kassenfirma gegen ihre Positionen prüfen (je Lagerartikel die Summe der Mengen);
		// i_bFix: die Differenz als weiteren Eintrag zum Beleg ins Lagerjournal buchen
		public static string[] StockCheck(bool i_bFix, string i_sCompany)
		{
			List<string> l_saResult = new List<string>();
			List<ReceiptI> l_raReceipts = new Receipt(i_sCompany).GetAll().Cast<ReceiptI>().ToList();

			foreach (ReceiptI l_rReceipt in l_raReceipts)
			{
				string l_sReceiptNo = l_rReceipt.GetReceiptNo();
				string l_sReceiptType = Receipt.m_sKENNUNG_KASSENBELEG;
				List<ReceiptItemI> l_raItems = new ReceiptItem(l_sReceiptNo, l_sReceiptType).GetAll().Cast<ReceiptItemI>().ToList();

				// Article numbers are grouped ignoring case, so "a1" and "A1" are totalled
				// together.
				foreach (IGrouping<string, ReceiptItemI> l_rGroup in l_raItems.GroupBy(r => r.GetArticleNo(), StringComparer.OrdinalIgnoreCase))
				{
					ProductI l_rProduct = Product.GetInstance().GetByArticleNo(l_rGroup.Key);
					// Unknown articles and non-stock articles are skipped.
					if (l_rProduct == null || l_rProduct.GetStateStock() != "1")
					{
						continue; //...kein Lagerartikel: keine Lagerbuchung
					}

					// Abgang im Lagerjournal negativ
					decimal l_dTarget = -l_rGroup.Sum(r => String2Decimal(r.GetAmount()));
					// Positions of 2 and 3 give a target of -5. The journal total sums every entry
					// for this article and receipt.
					decimal l_dJournal = new StockJournal(l_rGroup.Key, l_sReceiptNo, l_sReceiptType).GetAll().Cast<StockJournalI>().Sum(r => String2Decimal(r.GetAmount()));
					// A matching total produces no line.
					if (l_dJournal == l_dTarget)
					{
						continue;
					}

					string l_sLine = "Beleg " + l_sReceiptNo + " (" + l_rReceipt.GetForeignID() + "), Artikel " + l_rGroup.Key + ": Lagerjournal "
						+ Decimal2String(l_dJournal, -1) + " statt " + Decimal2String(l_dTarget, -1);
					if (i_bFix)
					{
						// The amount booked is the journal total minus the target: a journal of -3
						// against a target of -5 gives 2. Stock and ordered amount are taken from
						// the article row unchanged.
						string l_sID = l_rProduct.GetStockJournal().InsertAmountTaken(l_sReceiptNo, l_sReceiptType, l_rProduct.GetStateSerial() == "1" ? "1" : "0",
							m_sADMIN_USER, Decimal2String(l_dJournal - l_dTarget, -1), Decimal2String(String2Decimal(l_rProduct.GetAmountStock()), -1),
							Decimal2String(String2Decimal(l_rProduct.GetAmountOrdered()), -1));
						l_sLine += AdminFixResult(l_sID != null);
					}
					l_saResult.Add(l_sLine);
				}
			}

			l_saResult.Insert(0, "Belege der Firma " + i_sCompany + ": " + l_raReceipts.Count + ", Abweichungen im Lagerjournal: " + l_saResult.Count);
			return l_saResult.ToArray();
		}

		// Ab Lexware 2018: Bestand jedes Lagerartikels im Kassenlager aus dem Lagerjournal neu berechnen
		public static string[] StockAmount2018_Repair()
		{
			// Below version 18 only a single message is returned.
			if (GetLX_DB_VERSION_INT() < 18)
			{
				return new string[] { "Nur für Lexware ab 2018: Bestände je Lager gibt es erst ab Datenbankversion 18." };
			}
			string l_sStockId = GetStockId2018();
			// Without a configured stock id only a single message is returned.
			if (String.IsNullOrEmpty(l_sStockId))
			{
				return new string[] { "Kassenlager nicht ausgewählt!" };
			}

			List<string> l_saResult = new List<string>();
			int l_iCount = 0;

			foreach (ProductI l_rProduct in Product.GetInstance().GetAll().ToList())
			{
				if (l_rProduct.GetStateStock() != "1")
				{
					continue;
				}
				l_iCount++;

				// Totals the article's journal entries that belong to the configured stock.
				decimal l_dAmount = new StockJournal(l_rProduct.GetArticleNo()).GetAll().Cast<StockJournalI>()
					.Where(r => r.GetStockId2018() == l_sStockId).Sum(r => String2Decimal(r.GetAmount()));

				StockAmount2018 l_rT_StockAmount = l_rProduct.GetStockAmount2018();
				StockAmount2018I l_rStockAmount = l_rT_StockAmount.GetByStockID(l_sStockId);
				string l_sOld = l_rStockAmount != null ? l_rStockAmount.GetAmount() : "";
				// Skipped when the stored amount equals the total, or when no row exists and the
				// total is 0. A row with an empty amount is always rewritten.
				if ((l_sOld != "" && String2Decimal(l_sOld) == l_dAmount) || (l_rStockAmount == null && l_dAmount == 0))
				{
					continue;
				}

				// Insert, lookup and SetAmount run in sequence. SetAmount runs only if the steps
				// before it succeeded, and any failure marks the line with FEHLER.
				bool l_bOk = l_rT_StockAmount.Insert(l_sStockId);
				l_rStockAmount = l_rT_StockAmount.GetByStockID(l_sStockId);
				l_bOk = l_bOk && l_rStockAmount != null && l_rT_StockAmount.SetAmount(l_rStockAmount, Decimal2String(l_dAmount, -1));
				// The old value reads "leer" when no row exists or its amount is empty.
				l_saResult.Add("Artikel " + l_rProduct.GetArticleNo() + ": Bestand " + (l_sOld == "" ? "leer" : Decimal2String(String2Decimal(l_sOld), -1))
					+ " -> " + Decimal2String(l_dAmount, -1) + (l_bOk ? "" : " -> FEHLER"));
			}

			// Reports the number of stock articles checked and of lines added, counted before this
			// header.
			l_saResult.Insert(0, "Kassenlager " + l_sStockId + ": " + l_iCount + " Lagerartikel, geänderte Bestände: " + l_saResult.Count);
			return l_saResult.ToArray();
		}

		/// <summary>
		/// Suffix appended to a report line after a correction attempt.
		/// </summary>
		private static string AdminFixResult(bool i_bOk)
		{
			return i_bOk ? " -> korrigiert" : " -> FEHLER beim Korrigieren";
		}

		#endregion
	}
}
