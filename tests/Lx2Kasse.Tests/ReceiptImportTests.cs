/*
 * Exercises the receipt import. It seeds a register database with four receipts and a company
 * database F1 with articles, stock in store 3 and serial numbers, then writes receipts through the
 * same xLx.ReceiptInsert call the import makes. The tests check the order head, positions, VAT
 * sums, stock, stock and register journals, and the EC account rule. They also cover the
 * exceptions that ask for an article or serial number to be corrected in the register before the
 * insert is retried. Static xLx and xPOS_GS settings are applied in the constructor after login
 * and are reset in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using DortaNex;
using LorraTra;
using POS_Lx;
using Xunit;

namespace Lx2Kasse.Tests
{
	/// <summary>
	/// Receipt import: what Import.ImportReceipts runs after the licence check, with the arguments it passes:
	/// xPOS_GS reads the register receipt (stand-in possoft.db), xLx writes it into Lexware (stand-in f1.db).
	/// </summary>
	public class ReceiptImportTests : IDisposable
	{
		private const string m_sREGISTER = "possoft";

		/// <summary>
		/// Receipt 1 is 2 × 2.50 + 3.00 + 0.50 = 8.50, matching AMOUNT, with the deposit as TYPE 1.
		/// Receipt 2 has payment 2, receipt 3 refers to product 99, which does not exist, and
		/// receipt 4 sells serial SN1.
		/// </summary>
		private const string m_sREGISTER_SEED =
			"INSERT INTO company (FIRMA) VALUES ('Café Müller');" +
			"INSERT INTO terminals (TERMINALNAME) VALUES ('Kasse 1');" +
			"INSERT INTO employees (EMPLOYEENAME) VALUES ('Anna');" +
			"INSERT INTO products (ID, PRODUCT_NR, PLU, PRODUCTNAME) VALUES (1, 'A-100', '55', 'Kaffee'), (2, 'A-200', '56', 'Kuchen'), (3, 'P-1', '57', 'Pfand'), (4, 'S-1', '58', 'Handy');" +
			"INSERT INTO receipt (ID, AMOUNT, MONEY_GET, TIMESTAMP, ID_PAYMENT, ID_EMPLOYEE, ID_TERMINAL, CANCELED) VALUES " +
			"(1, 8.50, 10, '2022-03-01 10:15:00', 1, 1, 1, 0), (2, 2.50, 2.50, '2022-03-01 10:20:00', 2, 1, 1, 0)," +
			"(3, 3.00, 3.00, '2022-03-01 10:30:00', 1, 1, 1, 0), (4, 119.00, 119.00, '2022-03-01 10:40:00', 1, 1, 1, 0);" +
			"INSERT INTO positions (ID, ID_RECEIPT, ID_PRODUCT, PLU, PRODUCTNAME, PRICE, VAT, QTY, SNR, TYPE) VALUES " +
			"(1, 1, 1, '55', 'Kaffee', 2.50, 19, 2, '', 0), (2, 1, 2, '56', 'Kuchen', 3.00, 7, 1, '', 0), (3, 1, 3, '57', 'Pfand', 0.50, 19, 1, '', 1)," +
			"(4, 2, 1, '55', 'Kaffee', 2.50, 19, 1, '', 0), (5, 3, 99, '77', 'Torte', 3.00, 7, 1, '', 0), (6, 4, 4, '58', 'Handy', 119.00, 19, 1, 'SN1', 0);";

		// Lexware 2022 (stock per store: register store 3); A-100/A-200/S-1 stock articles, S-1 with serial numbers, P-1 not on stock.
		private const string m_sLEXWARE_SEED =
			"INSERT INTO stub_logins (user, password) VALUES ('Supervisor', '');" +
			"INSERT INTO FK_Config (lID, szName, lState) VALUES (2, 'lWaehrung', 978);" +
			"INSERT INTO FK_Warengruppe (WarengrpNr, Bezeichnung, Kontierung_inland) VALUES (1, 'Café', 8400), (2, 'Backwaren', 8300);" +
			"INSERT INTO FK_Artikel (SheetNr, ArtikelNr, Bezeichnung, Einheit, WarengrpNr, bStatus_lager, fSerienChargenNr, Menge_bestellt) VALUES " +
			"(5, 'A-100', 'Kaffee', 'Tasse', 1, 1, 0, 0), (6, 'A-200', 'Kuchen', 'Stück', 2, 1, 0, 0), (7, 'P-1', 'Pfand', 'Stück', 1, 0, 0, 0), (8, 'S-1', 'Handy', 'Stück', 1, 1, 1, 0);" +
			"INSERT INTO FK_Lager (lId, Name) VALUES (3, 'Kasse');" +
			"INSERT INTO FK_LagerBestand (lArtikelId, lLagerId, Bestand) VALUES (5, 3, 10), (6, 3, 4), (8, 3, 1);" +
			"INSERT INTO FK_SerienNr (lID, lArtikelID, szSerienNr, dftMengeGesamt, dftMengeFrei, lLagerId) VALUES (1, 8, 'SN1', 1, 0, 3), (2, 8, 'SN2', 1, 1, 3);";

		private StubDb m_rDb = new StubDb();
		private CultureInfo m_rCulture = Thread.CurrentThread.CurrentCulture;

		public ReceiptImportTests()
		{
			// The program runs on German Windows: xPOS_GS parses numbers with the current culture.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			// The private static flag m_bStopLoops is shared across tests, so it is cleared by
			// reflection first.
			typeof(xPOS_GS).GetField("m_bStopLoops", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);

			m_rDb.CreateDatabase(m_sREGISTER, "register.sql", m_sREGISTER_SEED);
			xPOS_GS.ClearCache();
			SQLConnData.Set(null, "localhost", eRegisterType.Possoft, eSQL_Login.Win);
			xPOS_GS.GsIsDBAlive();
			// With these bounds all four seeded receipts are listed, as NewReceipts asserts for
			// ids 1 to 4.
			xPOS_GS.SetReceiptMinID(0, 1);

			m_rDb.CreateDatabase("LXOffice", "lexware_main.sql",
				"INSERT INTO FK_Firmen_LXG (szName, szPath, szDBVersion) VALUES ('Café Müller GmbH', 'F1', '22.03.00.0045');" +
				"INSERT INTO stub_logins (user, password) VALUES ('_login_', '');");
			m_rDb.CreateDatabase("F1", "lexware_company.sql", m_sLEXWARE_SEED);
			xLx.LxResetDbCredentials();
			xLx.SetLX_VERSION_YEAR("2022");
			Assert.True(xLx.SetLXG_FIRMA("F1"));
			// Store 3 is the register's store, and all stock, journal and serial bookings below
			// refer to it.
			xLx.SetStockId2018("3");

			// As Import.SetConfig and ImportReceipts set xLx up.
			xLx.SetCreateRegisterJournal(true);
			xLx.ClearCache();
			xLx.SetRegisterNo("KASSE-PC");
			// The TYPE 1 deposit position is booked as article P-1.
			xLx.SetDepositArticleNo("P-1");
			xLx.SetDepositBackArticleNo("");
			xLx.SetVoucherArticleNo("");
		}

		public void Dispose()
		{
			// This static flag would otherwise stay on for any later test.
			xLx.SetCreateRegisterJournal(false);
			xLx.LxResetDbCredentials();
			xLx.SetLXG_FIRMA(null);
			xLx.CloseDBConnection();
			xPOS_GS.ClearCache();
			Thread.CurrentThread.CurrentCulture = m_rCulture;
			m_rDb.Dispose();
		}

		private List<string[]> Lexware(string i_sSql)
		{
			return m_rDb.Query("F1", i_sSql);
		}

		// The receipts Import would take over now: those not yet found in Lexware by their foreign id.
		private static string[] NewReceipts()
		{
			// A receipt counts as new while no order is found for its foreign id. After
			// Insert("1"), receipt 1 drops out.
			return xPOS_GS.ReceiptGetAllIDs().Where(s => xLx.ReceiptAllGetByForeignID(xPOS_GS.BuildIDForeign(s), null) == null).ToArray();
		}

		// Import.ImportReceipts' call of xLx.ReceiptInsert (payment mode without a configured assignment).
		private static bool Insert(string i_sRecID)
		{
			// ReceiptGet fields 0 to 4 go through unchanged. Field 5 is turned into a foreign id,
			// and field 6 is mapped to a payment mode by Util.GetPaymentModeLX.
			string[] l_saReceipt = xPOS_GS.ReceiptGet(i_sRecID);
			List<string[]> l_raPositions = xPOS_GS.ReceiptPositionsGet(i_sRecID);
			return xLx.ReceiptInsert(i_sRecID, xPOS_GS.BuildIDForeign(i_sRecID), xLx.GetRegisterNo(), l_raPositions,
				l_saReceipt[0], l_saReceipt[1], l_saReceipt[2], l_saReceipt[3], l_saReceipt[4], xPOS_GS.BuildIDForeign(l_saReceipt[5]),
				Util.GetPaymentModeLX(l_saReceipt[6]).ToString(), l_saReceipt[7], null, null);
		}

		private static decimal Dec(string i_sValue)
		{
			// Query results come back with a point ("7.5"), so they are parsed invariantly despite
			// the de-DE thread culture.
			return decimal.Parse(i_sValue, CultureInfo.InvariantCulture);
		}

		[Fact]
		public void CashReceiptWithDepositLandsInLexwareOnce()
		{
			Assert.Equal(new[] { "1", "2", "3", "4" }, NewReceipts());
			Assert.True(Insert("1"));

			Assert.Equal("1", xLx.ReceiptAllGetByForeignID("CAFMLLER1", null));
			Assert.Equal(new[] { "2", "3", "4" }, NewReceipts());   // not written twice

			string[] l_saHead = Lexware("SELECT AuftragsNr, AuftragsKennung, Datum_erfassung, Summen_brutto_haupt, dftSummen_Gegeben, Konditionen_Zahlungsart," +
				" szBearbeiter, szKassenNr, szFremdBelegNr, Konditionen_Waehrung FROM FK_Auftrag")[0];
			// The order number is 1 and the order kind is 16, which the position sums and journals
			// also carry.
			Assert.Equal(new[] { "1", "16" }, l_saHead.Take(2));
			Assert.Equal(new DateTime(2022, 3, 1, 10, 15, 0), DateTime.Parse(l_saHead[2], CultureInfo.InvariantCulture));
			// The amount is 8.50, the money given is 10, and payment 1 maps to mode 1.
			Assert.Equal(new[] { 8.5m, 10m, 1m }, l_saHead.Skip(3).Take(3).Select(Dec));
			Assert.Equal(new[] { "Anna", "KASSE-PC", "CAFMLLER1", "978" }, l_saHead.Skip(6));

			// Positions: the deposit as the configured deposit article.
			List<string[]> l_raPos = Lexware("SELECT LfdNr, ArtikelNr, lArtikelID, Artikel_Menge, Summen_brutto, Summen_ust_proz FROM FK_AuftragPos WHERE AuftragsNr = '1' ORDER BY LfdNr");
			Assert.Equal(new[] { "A-100", "A-200", "P-1" }, l_raPos.Select(p => p[1]));
			Assert.Equal(new[] { "5", "6", "7" }, l_raPos.Select(p => p[2]));
			Assert.Equal(new[] { 2m, 1m, 1m }, l_raPos.Select(p => Dec(p[3])));
			Assert.Equal(new[] { 5m, 3m, 0.5m }, l_raPos.Select(p => Dec(p[4])));

			// VAT sums per rate, with the revenue account of the article group.
			List<string[]> l_raSums = Lexware("SELECT UstSatz, Summe_netto, UstSumme, Summe_brutto, UstKonto FROM FK_PosSum WHERE AuftragsNr = '1' AND AuftragsKennung = 16 ORDER BY UstSatz DESC");
			// At 19%, 5.00 + 0.50 = 5.50 gross, 5.50 / 1.19 = 4.62 net and 0.88 VAT, on the
			// account of group 1. At 7%, 3.00 / 1.07 = 2.80 net and 0.20 VAT, on group 2's
			// account.
			Assert.Equal(new[] { 19m, 4.62m, 0.88m, 5.5m, 8400m }, l_raSums[0].Select(Dec));
			Assert.Equal(new[] { 7m, 2.8m, 0.2m, 3m, 8300m }, l_raSums[1].Select(Dec));

			// Stock of the register store and its journal; the deposit is no stock article.
			Assert.Equal(new[] { 8m, 3m }, Lexware("SELECT Bestand FROM FK_LagerBestand WHERE lArtikelId IN (5, 6) ORDER BY lArtikelId").Select(r => Dec(r[0])));
			List<string[]> l_raJournal = Lexware("SELECT szArtikelNr, szAuftragNr, lAuftragsKennung, szUser, lLagerId, dftMenge, dftBestand FROM FK_LagerJournal ORDER BY lNr");
			Assert.Equal(2, l_raJournal.Count);
			Assert.Equal(new[] { "A-100", "1", "16", "Anna", "3" }, l_raJournal[0].Take(5));
			Assert.Equal(new[] { -2m, 8m }, l_raJournal[0].Skip(5).Select(Dec));
			Assert.Equal(new[] { "1", "1", "KASSE-PC" }, Lexware("SELECT COUNT(*), MIN(lZahlungsart), MIN(szKassenNr) FROM FK_KassenJournal")[0]);

			// A receipt table of another register company numbers after all receipts.
			Assert.Equal("2", new DortaNex.Tables.Receipt("ANDERE").Insert("2022-03-02", null, null, "1", "1", "0", "1", "1", null, null, "Anna", "KASSE-PC", "ANDERE1", null));
		}

		[Fact]
		public void EcReceiptNeedsTheEcAccount()
		{
			// Without an EC account the insert of receipt 2 returns false and writes neither the
			// order nor any stock change.
			Assert.False(xLx.C_HasAccount_EC());
			Assert.False(Insert("2"));
			Assert.Empty(Lexware("SELECT * FROM FK_Auftrag"));
			Assert.Equal(10m, Dec(Lexware("SELECT Bestand FROM FK_LagerBestand WHERE lArtikelId = 5")[0][0]));

			// Credit cards need one account for all of them.
			m_rDb.Query("F1", "INSERT INTO FK_Config (lID, szName, lState) VALUES (1200, 'Zahlung_EC', 1360), (1201, '', 1361), (1202, '', 1361), (1203, '', 1361), (1204, '', 1362)");
			// The configuration is cached, so each change needs ClearCache before it is read
			// again.
			xLx.ClearCache();
			Assert.False(xLx.C_HasAccount_CreditCard());
			m_rDb.Query("F1", "UPDATE FK_Config SET lState = 1361 WHERE lID = 1204");
			xLx.ClearCache();
			Assert.True(xLx.C_HasAccount_CreditCard());

			Assert.True(xLx.C_HasAccount_EC());
			Assert.True(Insert("2"));
			// The order records payment mode 2 and the EC account 1360 as its receivables account.
			Assert.Equal(new[] { "2", "1360" }, Lexware("SELECT Konditionen_Zahlungsart, Kontierung_Forderungskonto FROM FK_Auftrag")[0]);
		}

		[Fact]
		public void UnknownArticleIsCorrectedInTheRegister()
		{
			// Product 99 is not in the register's products, so the insert throws and the test
			// picks product 2 (A-200) in its place.
			ChangeArticleException l_rEx = Assert.Throws<ChangeArticleException>(() => Insert("3"));
			// Import: fSearchArticle(false) gives the article chosen, its id is written back to the position.
			Assert.True(xPOS_GS.ReceiptPositionUpdateArticleID("3", l_rEx.GetProductID(), "2"));
			Assert.Equal("2", m_rDb.Query(m_sREGISTER, "SELECT ID_PRODUCT FROM positions WHERE ID = 5")[0][0]);

			Assert.True(Insert("3"));
			Assert.Equal("A-200", Lexware("SELECT ArtikelNr FROM FK_AuftragPos")[0][0]);
		}

		[Fact]
		public void SerialNumberNotInStockIsChangedAndBooked()
		{
			// SN1 has no free quantity left, so the insert throws before anything is written.
			ChangeSerialException l_rEx = Assert.Throws<ChangeSerialException>(() => Insert("4"));
			Assert.Contains("Seriennummer bereits verbraucht: SN1", l_rEx.Message);
			Assert.Empty(Lexware("SELECT * FROM FK_Auftrag"));   // nothing written

			// Import: fChangeSerialNo offers the free serial numbers of the article; the chosen one goes back to the position.
			Assert.Equal("6", l_rEx.GetReceiptItemId());
			// For a sale only free serials are offered, which here is SN2. With false, as for a
			// return, both serials are listed.
			Assert.True(l_rEx.IsStockTake());
			Assert.Equal("Handy", xLx.GetProductByArticleNo(l_rEx.GetArticleNo()).Value);
			KeyValuePair<string, string>[] l_aSerials = xLx.SerialsGetAllByArticleNo(l_rEx.GetArticleNo(), l_rEx.IsStockTake());
			Assert.Equal(new[] { "SN2" }, l_aSerials.Select(kv => kv.Key));
			Assert.Equal(2, xLx.SerialsGetAllByArticleNo("S-1", false).Length);   // a return may take back any of them
			// The chosen serial replaces the old one on position 6 in the register before the
			// retry.
			Assert.True(xPOS_GS.ReceiptPositionUpdateSerialNo("4", l_rEx.GetReceiptItemId(), l_rEx.GetSerialNo(), l_aSerials[0].Key));
			Assert.Equal("SN2", m_rDb.Query(m_sREGISTER, "SELECT SNR FROM positions WHERE ID = 6")[0][0]);

			Assert.True(Insert("4"));
			// Booking SN2 uses up its free quantity and links it to the order position.
			Assert.Equal(0m, Dec(Lexware("SELECT dftMengeFrei FROM FK_SerienNr WHERE szSerienNr = 'SN2'")[0][0]));
			string l_sItemId = Lexware("SELECT lNr FROM FK_AuftragPos")[0][0];
			Assert.Equal(new[] { l_sItemId, "1", "16", "2" }, Lexware("SELECT lAuftragsPosID, szAuftragsNr, lAuftragsKennung, lSerienNrID FROM FK_SerNrAuftPos")[0]);
		}
	}
}
