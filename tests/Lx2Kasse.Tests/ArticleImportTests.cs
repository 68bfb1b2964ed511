/*
 * Repeats the article import against company F1 and a register database gastrosoft, both built per
 * test. The constructor sets German culture, clears xPOS_GS's m_bStopLoops, creates and connects
 * the register, then the company database, and sets the static xLx options. Dispose undoes those
 * options, the culture and the caches. ImportArticles follows the import: read the rows, delete
 * register products that are gone or locked, insert each row with its group names and deposit, and
 * optionally fill the button tables. The tests read products, btn_categories and btn_mapping back
 * with SQL.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using DortaNex;
using LorraTra;
using Xunit;

namespace Lx2Kasse.Tests
{
	/// <summary>
	/// Article import: what Import.ImportArticles runs after the licence check, with the arguments it passes:
	/// xLx reads Lexware's articles (stand-in f1.db, Lexware 2022, register stock 3), xPOS_GS writes them (stand-in gastrosoft.db).
	/// </summary>
	public class ArticleImportTests : IDisposable
	{
		private const string m_sREGISTER = "gastrosoft";

		// Groups: 1 Getränke (19 %), 2 Speisen (7 %) > 3 Suppen (7 %, sold in house at 19 %: child SUP_19).
		// Articles: A-100 net prices, stock, EAN, deposit PF-1 (custom field 2); PF-1 deposit; B-200 soup; C-300 locked.
		private const string m_sLEXWARE_SEED =
			"INSERT INTO stub_logins (user, password) VALUES ('Supervisor', '');" +
			"INSERT INTO FK_Config (lID, szName, lState) VALUES (1, 'fPreiseBrutto', 0), (2, 'fLagerNegativ', 0);" +
			"INSERT INTO LX_STEUER (lID_Steuer, dftSteuersatz) VALUES (1, 19), (2, 7);" +
			"INSERT INTO LX_KONTEN (lKontoNr, szBezeichnung, lID_Steuer) VALUES (8400, 'Erlöse 19 %', 1), (8300, 'Erlöse 7 %', 2);" +
			"INSERT INTO FK_Warengruppe (WarengrpNr, Parent, Bezeichnung, Bezeichnung_kurz, Kontierung_inland) VALUES " +
			"(1, 0, 'Getränke', 'GET', 8400), (2, 0, 'Speisen', 'SP', 8300), (3, 2, 'Suppen', 'SUP', 8300), (4, 3, 'Suppen im Haus', 'SUP_19', 8400);" +
			"INSERT INTO FK_Artikel (SheetNr, ArtikelNr, Bezeichnung, szKurzbezeichnung, Beschreibung, Einheit, WarengrpNr, bPreise_Brutto, bStatus_lager," +
			" fSerienChargenNr, fGesperrt, szUserdefined2, System_updated) VALUES " +
			"(10, 'A-100', 'Cola 0,5 l', 'Cola', 'Zucker, Koffein', 'Flasche', 1, 0, 1, 0, 0, 'PF-1', '2022-03-01 10:00:00')," +
			"(11, 'PF-1', 'Pfand 0,25', '', '', 'Stück', 1, 1, 0, 0, 0, '', '2022-03-01 10:00:00')," +
			"(12, 'B-200', 'Tomatensuppe', 'Suppe', 'Tomaten', 'Teller', 3, 1, 0, 0, 0, '', '2022-03-05 12:00:00')," +
			"(13, 'C-300', 'Altbier', 'Alt', '', 'Flasche', 1, 1, 0, 0, 1, '', '2022-03-01 10:00:00');" +
			"INSERT INTO FK_Menge (MengenNr, ArtikelNr, Menge) VALUES (1, 'A-100', 0), (1, 'PF-1', 0), (1, 'B-200', 0), (1, 'C-300', 0);" +
			"INSERT INTO FK_Preismatrix (ArtikelNr, MengeNr, PreisgrpNr, Vk_preis_eur) VALUES " +
			"('A-100', 1, 1, 2.00), ('A-100', 1, 2, 1.00), ('PF-1', 1, 1, 0.25), ('B-200', 1, 1, 4.50), ('C-300', 1, 1, 2.20);" +
			"INSERT INTO FK_ArtikelBarcode (lArtikelID, szBarcode, bHauptbarcode) VALUES (10, '4000000000099', 0), (10, '4000000000017', 1);" +
			"INSERT INTO FK_LagerBestand (lArtikelId, lLagerId, Bestand) VALUES (10, 3, 24), (10, 4, 100);" +
			"INSERT INTO FK_ArtikelBestandOptionen (lArtikelId, lLagerId, Mindestbestand) VALUES (10, 3, 6);";

		private const string m_sREGISTER_SEED =
			"INSERT INTO company (FIRMA) VALUES ('Café Müller');" +
			"INSERT INTO prod_vat (VAT) VALUES (19), (7), (0);" +
			"INSERT INTO prod_categories (CATEGORYNAME, ID_PRINTER) VALUES ('Cafe-Bar', 1);" +
			"INSERT INTO btn_layout (APP, TYPE, COLS, ROWS, LAYER, ID_TEMPLATE) VALUES ('GASTRO', 'CAT', 5, 5, 1, 1), ('GASTRO', 'PROD', 5, 5, 1, 1);";

		private StubDb m_rDb = new StubDb();
		/// <summary>
		/// The thread culture is kept from construction and put back in Dispose, since the
		/// constructor changes it for the whole thread.
		/// </summary>
		private CultureInfo m_rCulture = Thread.CurrentThread.CurrentCulture;

		public ArticleImportTests()
		{
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			// The field is private and static, so it is set by reflection with a null target, to
			// false before every test.
			typeof(xPOS_GS).GetField("m_bStopLoops", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);

			m_rDb.CreateDatabase(m_sREGISTER, "register.sql", m_sREGISTER_SEED);
			xPOS_GS.ClearCache();
			// No stub_logins row is seeded in the register. SqlConnection.Open only checks that
			// table when Integrated Security is not True, so this connection must run with the Win
			// login.
			SQLConnData.Set(null, "localhost", eRegisterType.Gastrosoft, eSQL_Login.Win);
			xPOS_GS.GsIsDBAlive();

			m_rDb.CreateDatabase("LXOffice", "lexware_main.sql",
				"INSERT INTO FK_Firmen_LXG (szName, szPath, szDBVersion) VALUES ('Café Müller GmbH', 'F1', '22.03.00.0045');" +
				"INSERT INTO stub_logins (user, password) VALUES ('_login_', '');");
			m_rDb.CreateDatabase("F1", "lexware_company.sql", m_sLEXWARE_SEED);
			xLx.LxResetDbCredentials();
			xLx.SetLX_VERSION_YEAR("2022");
			// The import needs this company selected; a false result ends the test in setup.
			Assert.True(xLx.SetLXG_FIRMA("F1"));
			// as Import.SetConfig
			xLx.SetStockId2018("3");
			// Custom field 2 becomes the deposit field, so A-100's szUserdefined2 value 'PF-1'
			// turns up as its deposit article at index 19.
			xLx.SetDepositCustomFieldIndex(2);
			xLx.SetArticlesOnlyStock(false);
		}

		public void Dispose()
		{
			// These options are static on xLx, so each one the constructor set is reset here;
			// otherwise it would carry into the next test.
			xLx.SetDepositCustomFieldIndex(0);
			xLx.SetArticlesOnlyStock(false);
			xLx.SetStockId2018(null);
			xLx.LxResetDbCredentials();
			xLx.SetLXG_FIRMA(null);
			xLx.CloseDBConnection();
			xPOS_GS.ClearCache();
			Thread.CurrentThread.CurrentCulture = m_rCulture;
			m_rDb.Dispose();
		}

		// Import.ImportArticles after SetConfig, all article groups, name/info/ingredients = Kurztext/Kurzbezeichnung/Langtext,
		// "Artikel in Kasse löschen" on, "Inaktive anlegen" off; i_dtFrom = DateTime.MinValue: full import.
		private static void ImportArticles(DateTime i_dtFrom, bool i_bBtnSetting)
		{
			// Both caches are cleared at the start of every run, because two tests change F1
			// between two runs and the second run must read the new rows.
			xLx.ClearCache();
			xPOS_GS.ClearCache();
			// With fLagerNegativ 0 in F1, the register products get STOCK_DISABLE_NEGATIVE 1, as
			// the first test asserts.
			xPOS_GS.SetStockDisableNeg(!xLx.C_StockAllowNegative());
			xPOS_GS.SetPricesZero_DEFGH(false);
			// A null group takes all article groups.
			List<string[]> l_rRowsLX = xLx.ProductsGetByArticleGroup(null, eLexwareText.eLt_Txt_Bez1k, eLexwareText.eLt_Txt_Bez_gekuerzt, eLexwareText.eLt_Txt_Bez, i_dtFrom);

			// Delete phase: a register product whose article number F1 no longer returns, or
			// returns with "LOCKED" at index 20, is removed before anything is inserted.
			foreach (KeyValuePair<string, string> l_kvGsIdAn in xPOS_GS.ProductsGetAllID_ArticleNo())
			{
				string[] l_arLxData = xLx.ProductGet(l_kvGsIdAn.Value, eLexwareText.IGNORE, eLexwareText.IGNORE, eLexwareText.IGNORE);
				if (l_arLxData == null || l_arLxData[20] == "LOCKED")
				{
					Assert.True(xPOS_GS.ProductDelete(l_kvGsIdAn.Key));
				}
			}

			List<string> l_rSubCategories = new List<string>();
			Dictionary<string, string> l_rDictArtGroup = new Dictionary<string, string>();
			List<string> l_rInactiveArticles = new List<string>();
			foreach (string[] l_arLxRow in l_rRowsLX)
			{
				bool l_bInactive = l_arLxRow[20] == "LOCKED";
				// The root of the article's group becomes the register category and the group
				// itself the subcategory; "<kein>" stands in when no root is found.
				string l_sLvl0 = xLx.GetArticleGroupRoot(l_arLxRow[6]);
				string l_sLvl0Name = l_sLvl0 != null ? xLx.GetArticleGroupName(l_sLvl0) : "<kein>";
				string l_sUnit = l_arLxRow[5];
				// Index 5 holds the unit until here. It is saved in l_sUnit first, because this
				// line overwrites the same field with the group name.
				string l_sLvl1Name = l_arLxRow[5] = xLx.GetArticleGroupName(l_arLxRow[6]);
				// Active articles go into the button map under their subgroup, and each subgroup
				// name is listed once. Dictionary.Add throws if an article number appears twice in
				// one run. Locked articles only go on the inactive list.
				if (i_bBtnSetting && !l_bInactive)
				{
					if (!l_rSubCategories.Contains(l_sLvl1Name))
					{
						l_rSubCategories.Add(l_sLvl1Name);
					}
					l_rDictArtGroup.Add(l_arLxRow[1], l_sLvl1Name);
				}
				else if (i_bBtnSetting)
				{
					l_rInactiveArticles.Add(l_arLxRow[1]);
				}
				string l_sDepositId = null;
				// Index 19 holds the deposit article number from the custom field. If that article
				// is not found, the whole row is skipped, although it was already added to the
				// button lists above.
				if (!String.IsNullOrEmpty(l_arLxRow[19]))
				{
					string[] l_arDepRow = xLx.ProductGet(l_arLxRow[19], eLexwareText.IGNORE, eLexwareText.IGNORE, eLexwareText.IGNORE);
					if (l_arDepRow == null)
					{
						continue;   // "Pfandartikel nicht gefunden"
					}
					// For A-100 the value at index 3 of PF-1's row is passed on, and the
					// register's DEPOSIT column ends up 0.25.
					l_sDepositId = xLx.String2String(l_arDepRow[3]);
				}
				// The first argument is the active flag. The first test shows that locked C-300,
				// passed with false, gets no register row.
				Assert.True(xPOS_GS.ProductInsert(!l_bInactive, l_arLxRow[1], l_arLxRow[0], l_arLxRow[2], l_arLxRow[16], l_arLxRow[14], l_sLvl0Name, l_sLvl1Name,
					new string[] { l_arLxRow[3], l_arLxRow[12], l_arLxRow[13] }, l_arLxRow[8], l_arLxRow[7], false, false, l_arLxRow[4], l_arLxRow[15], l_sUnit,
					l_sDepositId, l_arLxRow[9], l_arLxRow[11], false, l_arLxRow[10] != null));
			}

			if (i_bBtnSetting)
			{
				// The subgroup names collected in the loop become the button categories, and the
				// article map places each product on one of them.
				Assert.True(xPOS_GS.BtnSubCatInsert(l_rSubCategories.ToArray(), false));
				Assert.True(xPOS_GS.BtnProdInsert(l_rDictArtGroup, l_rInactiveArticles, true, true));
			}
		}

		private List<string[]> Register(string i_sCols)
		{
			// PRODUCT_NR is always column 0 and the sort key, so the requested columns start at
			// index 1.
			return m_rDb.Query(m_sREGISTER, "SELECT PRODUCT_NR, " + i_sCols + " FROM products ORDER BY PRODUCT_NR");
		}

		[Fact]
		public void ArticlesOfTwoGroupsLandWithPricesVatUnitStockEanAndDeposit()
		{
			ImportArticles(DateTime.MinValue, false);

			// VAT ids: 1 = 19 %, 2 = 7 %; the soup sells at 7 % and at 19 % in house. Net prices of A-100 + 19 %.
			List<string[]> l_raRows = Register("PLU, PRODUCTNAME, INFO, INGREDIENTS, PRICE_A, PRICE_B, ID_VAT, ID_VAT_OUT, UNIT, STOCK_COUNT, STOCK_REORDER_LEVEL," +
				" STOCK_DISABLE_NEGATIVE, EAN, DEPOSIT, (SELECT CATEGORYNAME FROM prod_categories c WHERE c.ID = ID_CATEGORY)," +
				" (SELECT SUBCATEGORYNAME FROM prod_subcategories s WHERE s.ID = ID_SUBCATEGORY)");
			// Only three products exist and in number order; the locked C-300 is missing.
			Assert.Equal(new[] { "A-100", "B-200", "PF-1" }, l_raRows.Select(r => r[0]));   // locked C-300 not created
			// A-100 is priced net in F1 (bPreise_Brutto 0), so PRICE_A is 2.00 × 1.19 = 2.38 and
			// PRICE_B is 1.00 × 1.19 = 1.19. Stock 24 and reorder level 6 come from store 3, not
			// store 4's 100. The EAN is the barcode flagged bHauptbarcode 1.
			Assert.Equal(new[] { "A-100", "10", "Cola 0,5 l", "Cola", "Zucker, Koffein", "2.38", "1.19", "1", "1", "Flasche", "24", "6", "1", "4000000000017", "0.25",
				"Getränke", "Getränke" }, l_raRows[0]);
			// B-200 is priced gross, so 4.50 is kept and stored as 4.5. ID_VAT 1 and ID_VAT_OUT 2
			// follow the group comment above: 19 % in house through child group SUP_19, 7 %
			// otherwise. Its category is the root Speisen and its subcategory Suppen.
			Assert.Equal(new[] { "B-200", "12", "Tomatensuppe", "Suppe", "Tomaten", "4.5", "0", "1", "2", "Teller", "0", "0", "0", " -", "0",
				"Speisen", "Suppen" }, l_raRows[1]);
			// The deposit article PF-1 keeps its gross price 0.25 and carries no deposit of its
			// own.
			Assert.Equal(new[] { "0.25", "0" }, new[] { l_raRows[2][5], l_raRows[2][14] });

			string[] l_saRow = xLx.ProductGet("A-100", eLexwareText.IGNORE, eLexwareText.IGNORE, eLexwareText.IGNORE);
			// With all three text kinds set to IGNORE the row still has 21 fields, and field 2
			// comes back null.
			Assert.Equal(21, l_saRow.Length);
			Assert.Null(l_saRow[2]);
			Assert.Null(xLx.ProductGet("X-999", eLexwareText.IGNORE, eLexwareText.IGNORE, eLexwareText.IGNORE));
		}

		[Fact]
		public void ArticleLockedInLexwareIsDeletedFromRegister()
		{
			ImportArticles(DateTime.MinValue, false);
			m_rDb.Execute("F1", "UPDATE FK_Artikel SET fGesperrt = 1 WHERE ArtikelNr = 'B-200'; DELETE FROM FK_Artikel WHERE ArtikelNr = 'PF-1';");

			// On this run B-200 (locked) and PF-1 (gone) are deleted. A-100 is not deleted, but
			// its deposit PF-1 is now missing, so the loop skips it and its earlier row stays.
			ImportArticles(DateTime.MinValue, false);
			Assert.Equal(new[] { "A-100" }, Register("PLU").Select(r => r[0]));
		}

		[Fact]
		public void QuickImportTakesOnlyChangedArticles()
		{
			// Only B-200's System_updated lies after this cut-off, so a quick import brings in
			// B-200 alone.
			ImportArticles(new DateTime(2022, 3, 5, 11, 0, 0), false);
			Assert.Equal(new[] { "B-200" }, Register("PLU").Select(r => r[0]));

			// per article group (configured groups); "nur Lagerartikel"
			Assert.Equal(new[] { "A-100", "C-300", "PF-1" },
				xLx.ProductsGetByArticleGroup("1", eLexwareText.eLt_ArticleNo, eLexwareText.eLt_NoUse, eLexwareText.eLt_Empty, DateTime.MinValue).Select(r => r[2]));
			// Only A-100 has bStatus_lager 1, so it alone is left. Dispose sets the static option
			// back to false.
			xLx.SetArticlesOnlyStock(true);
			Assert.Equal(new[] { "A-100" },
				xLx.ProductsGetByArticleGroup(null, eLexwareText.eLt_ArticleNo, eLexwareText.eLt_NoUse, eLexwareText.eLt_Empty, DateTime.MinValue).Select(r => r[1]));
		}

		[Fact]
		public void AutomaticButtonSettingFollowsArticleGroups()
		{
			string l_sMapping = "SELECT p.PRODUCT_NR, c.CATEGORYNAME FROM btn_mapping m JOIN products p ON p.ID = m.ID_PRODUCT JOIN btn_categories c ON c.ID = m.ID_CAT ORDER BY p.PRODUCT_NR";
			ImportArticles(DateTime.MinValue, true);
			// Button categories are the subgroup names of active articles, in the order first met.
			// PF-1 shares Getränke with A-100.
			Assert.Equal(new[] { "Getränke", "Suppen" }, m_rDb.Query(m_sREGISTER, "SELECT CATEGORYNAME FROM btn_categories ORDER BY ID").Select(r => r[0]));
			Assert.Equal(new[] { new[] { "A-100", "Getränke" }, new[] { "B-200", "Suppen" }, new[] { "PF-1", "Getränke" } }, m_rDb.Query(m_sREGISTER, l_sMapping));

			// The soup moves to Getränke (Suppen is left empty and goes), the Cola is locked (its button goes).
			m_rDb.Execute("F1", "UPDATE FK_Artikel SET WarengrpNr = 1 WHERE ArtikelNr = 'B-200'; UPDATE FK_Artikel SET fGesperrt = 1 WHERE ArtikelNr = 'A-100';");
			// On the second run B-200 is counted under Getränke, so no active article is left in
			// Suppen. A-100 is locked, deleted first and then goes on the inactive list.
			ImportArticles(DateTime.MinValue, true);
			Assert.Equal(new[] { "Getränke" }, m_rDb.Query(m_sREGISTER, "SELECT CATEGORYNAME FROM btn_categories").Select(r => r[0]));
			Assert.Equal(new[] { new[] { "B-200", "Getränke" }, new[] { "PF-1", "Getränke" } }, m_rDb.Query(m_sREGISTER, l_sMapping));
		}
	}
}
