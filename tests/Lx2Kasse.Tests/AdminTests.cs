using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DortaNex;
using Xunit;

namespace Lx2Kasse.Tests
{
	/// <summary>
	/// Admin dialog: fAdmin's Lexware checks (xLx.ReceiptsCheckAll, StockCheck, StockAmount2018_Repair) on receipts
	/// that xLx.ReceiptInsert wrote into the stand-in f1.db, each with one wrong entry, before and after the fix.
	/// </summary>
	public class AdminTests : IDisposable
	{
		private const string m_sCOMPANY = "CAFMLLER";

		// Lexware 2022, register store 3: on stock (journal holds their stock-in), P-1 not.
		private const string m_sLEXWARE_SEED =
			"INSERT INTO stub_logins (user, password) VALUES ('Supervisor', '');" +
			"INSERT INTO FK_Config (lID, szName, lState) VALUES (2, 'lWaehrung', 978);" +
			"INSERT INTO FK_Warengruppe (WarengrpNr, Bezeichnung, Kontierung_inland) VALUES (1, 'Café', 8400), (2, 'Backwaren', 8300);" +
			"INSERT INTO FK_Artikel (SheetNr, ArtikelNr, Bezeichnung, Einheit, WarengrpNr, bStatus_lager, fSerienChargenNr, Menge_bestellt) VALUES " +
			"(5, 'A-100', 'Kaffee', 'Tasse', 1, 1, 0, 0), (6, 'A-200', 'Kuchen', 'Stück', 2, 1, 0, 0), (7, 'P-1', 'Pfand', 'Stück', 1, 0, 0, 0);" +
			"INSERT INTO FK_Lager (lId, Name) VALUES (3, 'Kasse'), (4, 'Keller');" +
			"INSERT INTO FK_LagerBestand (lArtikelId, lLagerId, Bestand) VALUES (5, 3, 10), (6, 3, 4), (5, 4, 50);" +
			"INSERT INTO FK_LagerJournal (szArtikelNr, lType, szBeschreibung, dftMenge, lLagerId) VALUES " +
			"('A-100', 1, 'Zugang', 10, 3), ('A-200', 1, 'Zugang', 4, 3), ('A-100', 1, 'Zugang', 50, 4);";

		private StubDb m_rDb = new StubDb();

		public AdminTests()
		{
			m_rDb.CreateDatabase("LXOffice", "lexware_main.sql",
				"INSERT INTO FK_Firmen_LXG (szName, szPath, szDBVersion) VALUES ('Café Müller GmbH', 'F1', '22.03.00.0045');" +
				"INSERT INTO stub_logins (user, password) VALUES ('_login_', '');");
			m_rDb.CreateDatabase("F1", "lexware_company.sql", m_sLEXWARE_SEED);
			xLx.LxResetDbCredentials();
			xLx.SetLX_VERSION_YEAR("2022");
			Assert.True(xLx.SetLXG_FIRMA("F1"));
			xLx.SetStockId2018("3");
			xLx.SetCreateRegisterJournal(false);
			xLx.SetCostCenterId(null);
			xLx.ClearCache();

			// Two receipts of this register company (2 coffee at 19 %, 1 cake at 7 %; 1 coffee), one of another company.
			Assert.True(Insert("1", m_sCOMPANY + "1", Pos("A-100", "Kaffee", 2, 2.10m, 2.50m, 19m), Pos("A-200", "Kuchen", 1, 2.80m, 3.00m, 7m)));
			Assert.True(Insert("2", m_sCOMPANY + "2", Pos("A-100", "Kaffee", 1, 2.10m, 2.50m, 19m)));
			Assert.True(Insert("1", "ANDERE1", Pos("P-1", "Pfand", 1, 0.42m, 0.50m, 19m)));
			xLx.ClearCache();
		}

		public void Dispose()
		{
			xLx.LxResetDbCredentials();
			xLx.SetLXG_FIRMA(null);
			xLx.CloseDBConnection();
			m_rDb.Dispose();
		}

		// A position as xPOS_GS.ReceiptPositionsGet gives it to xLx.ReceiptInsert.
		private static string[] Pos(string i_sArticleNo, string i_sName, int i_iQty, decimal i_dNet, decimal i_dGross, decimal i_dVAT)
		{
			return new[] { "", i_sArticleNo, S(i_iQty), i_sName, S(i_dNet), S(i_dGross), S(i_dNet * i_iQty), S(i_dGross * i_iQty), S(i_dVAT),
				S((i_dGross - i_dNet) * i_iQty), "", "", "", "1" };
		}

		private static bool Insert(string i_sRecID, string i_sForeignID, params string[][] i_saaPositions)
		{
			decimal l_dNet = i_saaPositions.Sum(p => decimal.Parse(p[6], CultureInfo.InvariantCulture));
			decimal l_dGross = i_saaPositions.Sum(p => decimal.Parse(p[7], CultureInfo.InvariantCulture));
			return xLx.ReceiptInsert(i_sRecID, i_sForeignID, "KASSE-PC", i_saaPositions.ToList(), S(l_dNet), S(l_dGross), S(l_dGross - l_dNet),
				S(l_dGross), "2022.03.01 10:15:00", null, "1", "Anna", null, null);
		}

		private static string S(decimal i_dValue)
		{
			return i_dValue.ToString(CultureInfo.InvariantCulture);
		}

		private List<string[]> Lexware(string i_sSql)
		{
			return m_rDb.Query("F1", i_sSql);
		}

		private static decimal Dec(string i_sValue)
		{
			return decimal.Parse(i_sValue, CultureInfo.InvariantCulture);
		}

		[Fact]
		public void ReceiptSumsCheckListsAndFixesWrongAndMissingVATSums()
		{
			Assert.Equal(new[] { "Belege der Firma CAFMLLER: 2, Abweichungen: 0" }, xLx.ReceiptsCheckAll(false, m_sCOMPANY));

			// Receipt 1: the 19 % sum wrong, the 7 % sum gone; the other company's receipt is not looked at.
			m_rDb.Execute("F1", "UPDATE FK_PosSum SET UstSumme = 0.99, Summe_brutto = 5.19 WHERE AuftragsNr = '1' AND UstSatz = 19;" +
				"DELETE FROM FK_PosSum WHERE AuftragsNr = '1' AND UstSatz = 7;" +
				"UPDATE FK_PosSum SET UstSumme = 0 WHERE AuftragsNr = '3';");
			xLx.ClearCache();
			string[] l_saCheck = xLx.ReceiptsCheckAll(false, m_sCOMPANY);
			Assert.Equal(3, l_saCheck.Length);
			Assert.Equal("Belege der Firma CAFMLLER: 2, Abweichungen: 2", l_saCheck[0]);
			Assert.Equal("Beleg 1 (CAFMLLER1), USt 19%: netto 4.2, brutto 5.19, USt 0.99 statt netto 4.2, brutto 5, USt 0.8", l_saCheck[1]);
			Assert.Equal("Beleg 1 (CAFMLLER1), USt 7%: Summen fehlen (netto 2.8, brutto 3, USt 0.2)", l_saCheck[2]);
			Assert.Single(Lexware("SELECT * FROM FK_PosSum WHERE AuftragsNr = '1'"));   // checking changes nothing

			string[] l_saFix = xLx.ReceiptsCheckAll(true, m_sCOMPANY);
			Assert.Equal(l_saCheck.Skip(1).Select(s => s + " -> korrigiert"), l_saFix.Skip(1));
			List<string[]> l_raSums = Lexware("SELECT UstSatz, Summe_netto, UstSumme, Summe_brutto, UstKonto FROM FK_PosSum WHERE AuftragsNr = '1' ORDER BY UstSatz DESC");
			Assert.Equal(new[] { 19m, 4.2m, 0.8m, 5m, 8400m }, l_raSums[0].Select(Dec));
			Assert.Equal(new[] { 7m, 2.8m, 0.2m, 3m, 8300m }, l_raSums[1].Select(Dec));
			Assert.Equal(new[] { "Belege der Firma CAFMLLER: 2, Abweichungen: 0" }, xLx.ReceiptsCheckAll(false, m_sCOMPANY));
		}

		[Fact]
		public void StockJournalCheckListsAndBooksTheDifference()
		{
			Assert.Equal(new[] { "Belege der Firma CAFMLLER: 2, Abweichungen im Lagerjournal: 0" }, xLx.StockCheck(false, m_sCOMPANY));

			m_rDb.Execute("F1", "UPDATE FK_LagerJournal SET dftMenge = -1 WHERE szArtikelNr = 'A-100' AND szAuftragNr = '1';");
			xLx.ClearCache();
			Assert.Equal(new[] { "Belege der Firma CAFMLLER: 2, Abweichungen im Lagerjournal: 1", "Beleg 1 (CAFMLLER1), Artikel A-100: Lagerjournal -1 statt -2" },
				xLx.StockCheck(false, m_sCOMPANY));

			Assert.Equal("Beleg 1 (CAFMLLER1), Artikel A-100: Lagerjournal -1 statt -2 -> korrigiert", xLx.StockCheck(true, m_sCOMPANY)[1]);
			Assert.Equal(new[] { -1m, -1m }, Lexware("SELECT dftMenge FROM FK_LagerJournal WHERE szArtikelNr = 'A-100' AND szAuftragNr = '1' AND lAuftragsKennung = 16 AND lLagerId = 3").Select(r => Dec(r[0])));
			Assert.Equal(new[] { "Belege der Firma CAFMLLER: 2, Abweichungen im Lagerjournal: 0" }, xLx.StockCheck(false, m_sCOMPANY));
		}

		[Fact]
		public void StockAmount2018RepairRecomputesTheRegisterStoreFromTheJournal()
		{
			// After the receipts: A-100 10 - 3 = 7, A-200 4 - 1 = 3 in store 3; store 4 untouched.
			Assert.Equal(new[] { "Kassenlager 3: 2 Lagerartikel, geänderte Bestände: 0" }, xLx.StockAmount2018_Repair());

			m_rDb.Execute("F1", "UPDATE FK_LagerBestand SET Bestand = NULL WHERE lArtikelId = 5 AND lLagerId = 3;" +
				"UPDATE FK_LagerBestand SET Bestand = 99 WHERE lArtikelId = 5 AND lLagerId = 4;");
			xLx.ClearCache();
			Assert.Equal(new[] { "Kassenlager 3: 2 Lagerartikel, geänderte Bestände: 1", "Artikel A-100: Bestand leer -> 7" }, xLx.StockAmount2018_Repair());
			Assert.Equal(new[] { 7m, 99m, 3m }, Lexware("SELECT Bestand FROM FK_LagerBestand ORDER BY lArtikelId, lLagerId").Select(r => Dec(r[0])));
			Assert.Equal(new[] { "Kassenlager 3: 2 Lagerartikel, geänderte Bestände: 0" }, xLx.StockAmount2018_Repair());
		}
	}
}
