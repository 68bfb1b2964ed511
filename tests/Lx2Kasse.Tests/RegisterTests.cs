/*
 * Runs the static xPOS_GS register API against a SQLite database that StubDb builds for each test
 * from register.sql plus the seed rows below. Results are checked both through xPOS_GS calls and
 * by reading the tables directly with SQL. xUnit creates a new instance for each fact, so every
 * test starts from the same seed and a fresh connection. xPOS_GS keeps its cache, message handler
 * and connection settings in static state, so the constructor and Dispose reset all three around
 * each test. Most tests finish by asserting that the handler recorded no errors, so errors
 * reported only through the handler still fail them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using LorraTra;
using LorraTra.MS_SQL;
using Xunit;

namespace Lx2Kasse.Tests
{
	/// <summary>
	/// Register database: xPOS_GS on the SQL Server stand-in, called as Import and fConfig call it.
	/// </summary>
	public class RegisterTests : IDisposable
	{
		/// <summary>
		/// StubDb lowercases this name into the database file name inside its temporary folder.
		/// </summary>
		private const string m_sDB = "gastrosoft";

		/// <summary>
		/// Tests depend on the row ids given in insert order. Terminals are 1 and 2; VAT 19, 7 and
		/// 0 are ids 1, 2 and 3; Cafe-Bar is category 1. Of payment modes 1 to 5, only 1 and 2 are
		/// visible and named. The employee name has trailing spaces. The login row accepts "KASSE"
		/// with "Geheim" but not "geheim", so the user name match ignores case and the password
		/// match does not. The PROD layout of 2 columns by 1 row drives the button layers.
		/// </summary>
		private const string m_sSEED =
			"INSERT INTO company (FIRMA) VALUES ('Café Müller & Söhne GmbH');" +
			"INSERT INTO terminals (TERMINALNAME) VALUES ('Kasse 1'), ('Theke');" +
			"INSERT INTO employees (EMPLOYEENAME) VALUES ('Anna  ');" +
			"INSERT INTO payment_modes (PAYMENTNAME, VISIBLE) VALUES ('Bar', 1), ('EC', 1), ('Kredit', 0), ('-', 1), ('', 1);" +
			"INSERT INTO prod_vat (VAT) VALUES (19), (7), (0);" +
			"INSERT INTO prod_categories (CATEGORYNAME, ID_PRINTER) VALUES ('Cafe-Bar', 1);" +
			"INSERT INTO btn_layout (APP, TYPE, COLS, ROWS, LAYER, ID_TEMPLATE) VALUES ('GASTRO', 'CAT', 5, 5, 1, 1), ('GASTRO', 'PROD', 2, 1, 1, 1);" +
			"INSERT INTO stub_logins (user, password) VALUES ('kasse', 'Geheim');";

		private StubDb m_rDb = new StubDb();
		/// <summary>
		/// Field initializers run before the constructor body, so this holds the culture from
		/// before the switch to de-DE, and Dispose restores it.
		/// </summary>
		private CultureInfo m_rCulture = Thread.CurrentThread.CurrentCulture;
		/// <summary>
		/// Records only errors, so a test can assert that nothing was reported through the handler.
		/// </summary>
		private Handler m_rHandler = new Handler();

		public RegisterTests()
		{
			// The program runs on German Windows: xPOS_GS parses numbers with the current culture.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			// Import.StopLoops (on exit) stops xPOS_GS's loops for good; an earlier test may have called it.
			typeof(xPOS_GS).GetField("m_bStopLoops", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
			// Installed before the database exists and before Connect, so messages from then on go
			// into this instance's list.
			xPOS_GS.SetMessageHandler(m_rHandler);
			// The folder's environment variable was already set by StubDb's constructor, which
			// runs as a field initializer. The seed runs as one batch after the schema.
			m_rDb.CreateDatabase(m_sDB, "register.sql", m_sSEED);
			// A failing connection check throws here, which fails the test before its body runs.
			Connect(eRegisterType.Gastrosoft, eSQL_Login.Win, null, null);
		}

		public void Dispose()
		{
			// Cleared first so cached reads from this database cannot reach the next test's
			// instance.
			xPOS_GS.ClearCache();
			Thread.CurrentThread.CurrentCulture = m_rCulture;
			m_rDb.Dispose();
		}

		// As Import.SetConfig and fConfig.SetDBConn_GS.
		private static void Connect(eRegisterType i_eType, eSQL_Login i_eLogin, string i_sUser, string i_sPassword)
		{
			// Dropping cached data makes the check and every later read use the new settings.
			xPOS_GS.ClearCache();
			SQLConnData.Set(null, "localhost", i_eType, i_eLogin, i_sUser, i_sPassword);
			// As the first test shows, this throws on a bad login or a missing database and leaves
			// SQLConnection.IsConnectedDatabase false.
			xPOS_GS.GsIsDBAlive();
		}

		private List<string[]> Query(string i_sSql)
		{
			// Values come back as invariant strings, so assertions expect "2.5" even under de-DE.
			return m_rDb.Query(m_sDB, i_sSql);
		}

		[Fact]
		public void ConnectionCheckAcceptsKnownLoginsAndFailsLikeAnUnreachableServer()
		{
			Assert.True(SQLConnection.IsConnectedDatabase);
			// The user name differs only in case from the seeded one and is still accepted.
			Connect(eRegisterType.Gastrosoft, eSQL_Login.SQL, "KASSE", "Geheim");
			Assert.True(SQLConnection.IsConnectedDatabase);

			// Only the password's case differs, yet the login fails.
			Exception l_rEx = Assert.ThrowsAny<Exception>(() => Connect(eRegisterType.Gastrosoft, eSQL_Login.SQL, "kasse", "geheim"));
			Assert.StartsWith("GS-DB CheckDatabaseConnection:", l_rEx.Message);
			Assert.Contains("Anmeldung", l_rEx.Message);
			Assert.False(SQLConnection.IsConnectedDatabase);

			// No database exists for this register type, and the message names the database it
			// looked for.
			l_rEx = Assert.ThrowsAny<Exception>(() => Connect(eRegisterType.Possoft, eSQL_Login.Win, null, null));
			Assert.Contains("possoft", l_rEx.Message);
			// A table class reading without a server sees no rows.
			Assert.Empty(xPOS_GS.TerminalsGetAllID_Names());
		}

		[Fact]
		public void CompanyTerminalsAndPaymentModes()
		{
			Assert.Equal("Café Müller & Söhne GmbH", xPOS_GS.GetCompanyName());
			// The expected value is the upper-cased letters and digits with accented letters
			// dropped, cut to ten characters. The seeded name yields CAF, M, LLER, S, H.
			Assert.Equal("CAFMLLERSH", xPOS_GS.GetCompanyIdentifier());
			Assert.Equal("CAFMLLERSH12", xPOS_GS.BuildIDForeign("12"));
			// Number "0" builds no foreign id.
			Assert.Null(xPOS_GS.BuildIDForeign("0"));

			// fConfig "Firma setzen": take the Lexware name.
			Assert.True(xPOS_GS.UpdateCompanyName("Neue Firma 2"));
			// The identifier is read after clearing the cache, so it derives from the updated
			// name.
			xPOS_GS.ClearCache();
			Assert.Equal("NEUEFIRMA2", xPOS_GS.GetCompanyIdentifier());
			Assert.Equal("Neue Firma 2", Query("SELECT FIRMA FROM company")[0][0]);

			Assert.Equal(new[] { Kv("1", "Kasse 1"), Kv("2", "Theke") }, xPOS_GS.TerminalsGetAllID_Names());
			Assert.Equal("Theke", xPOS_GS.TerminalGet("2"));
			// An unknown id gives null rather than throwing.
			Assert.Null(xPOS_GS.TerminalGet("9"));

			// Hidden, "-" and empty payment modes are left out.
			Assert.Equal(new[] { Kv("1", "Bar"), Kv("2", "EC") }, xPOS_GS.PaymentModesGetAll());
			Assert.Empty(m_rHandler.m_saErrors);
		}

		[Fact]
		public void ProductInsertUpdateAndDelete()
		{
			Assert.True(InsertProduct("A-100", "55", "Kaffee", "Getränke", "Heißgetränke", "2,50", "19,0", "12,5"));
			// A null category falls back to category 1, and a null stock is stored as 0.
			Assert.True(InsertProduct("A-200", "55", "Tee", null, "Heißgetränke", "2,00", "0,0", null));
			// With create false, an unknown product is not inserted, but its subcategory "Kalt" is
			// still created as id 2.
			Assert.True(InsertProduct("A-300", "56", "Saft", null, "Kalt", "3,00", "16,0", null, false));

			string l_sCols = "PRODUCT_NR, PLU, PRODUCTNAME, ID_CATEGORY, ID_SUBCATEGORY, PRICE_A, ID_VAT, ID_VAT_OUT, STOCK_COUNT, ID_STORE, EAN";
			List<string[]> l_raRows = Query("SELECT " + l_sCols + " FROM products ORDER BY ID");
			Assert.Equal(2, l_raRows.Count);   // A-300 is not created (its subcategory is)
			// New category "Getränke" (2); the default is Cafe-Bar (1); 19 % is VAT id 1, 0 % id 3; PLU kept unique.
			Assert.Equal(new[] { "A-100", "55", "Kaffee", "2", "1", "2.5", "1", "1", "12.5", "2", "4001234567890" }, l_raRows[0]);
			// A-200 asks for PLU 55, which A-100 already holds, and is stored as 550. VAT 0 maps
			// to id 3.
			Assert.Equal(new[] { "A-200", "550", "Tee", "1", "1", "2", "3", "3", "0", "1", "4001234567890" }, l_raRows[1]);
			// A null category creates no category row.
			Assert.Equal(new[] { "2", "2" }, Query("SELECT COUNT(*), MAX(ID) FROM prod_categories")[0]);

			// Update of A-100: 7 % sells with VAT id 2 but buys with the 19 % id; new subcategory.
			Assert.True(InsertProduct("A-100", "55", "Kaffee groß", "Getränke", "Kaffee", "2,80", "7,0", ""));
			Assert.Equal(new[] { "1", "Kaffee groß", "3", "2.8", "1", "2", "0", "1" },
				Query("SELECT ID, PRODUCTNAME, ID_SUBCATEGORY, PRICE_A, ID_VAT, ID_VAT_OUT, STOCK_COUNT, ID_STORE FROM products WHERE PRODUCT_NR = 'A-100'")[0]);
			// The subcategory ids are 1, plus 2 from the refused A-300 and 3 from this update.
			Assert.Equal(new[] { Kv("1", "A-100"), Kv("2", "A-200") }, xPOS_GS.ProductsGetAllID_ArticleNo());
			Assert.Equal(new[] { Kv("1", "Heißgetränke"), Kv("2", "Kalt"), Kv("3", "Kaffee") }, xPOS_GS.SubCatGetAllID_Names());
			// Group 1 now holds only Tee, because Kaffee moved to subcategory 3.
			Assert.Equal(new[] { Kv("2", "Tee") }, xPOS_GS.GetProductsByArticleGroup("1"));

			Assert.True(xPOS_GS.ProductDelete("2"));
			Assert.Equal(new[] { Kv("1", "A-100") }, xPOS_GS.ProductsGetAllID_ArticleNo());
			Assert.Empty(m_rHandler.m_saErrors);

			// A null value is inserted as NULL; DeleteMissing on a table without a filter deletes what is not wanted.
			Assert.True(SQLQuerys.RowInsert("products", new[] { "PRODUCT_NR", "EAN" }, new[] { "A-400", null }));
			// The next row id is 3, since deleted product 2 keeps its id.
			Assert.Equal(new[] { "A-400", null }, Query("SELECT PRODUCT_NR, EAN FROM products WHERE ID = 3")[0]);
			Assert.Equal(new[] { "A-400" }, new LorraTra.Tables.Product().DeleteMissing("PRODUCT_NR", new[] { "A-100" }, new[] { "A-100", "A-400" }));
			Assert.Equal(new[] { "A-100" }, Query("SELECT PRODUCT_NR FROM products").Select(r => r[0]));
		}

		[Fact]
		public void ReceiptWithPositionsAndTheirUpdates()
		{
			// The products get ids 1 to 3, and product 3 has an empty product number. Receipt 2 is
			// the only one on terminal 2. Receipt 3 points at product 99, which does not exist.
			// Receipts 4 and 5 use position types 6 and 7.
			Execute(
				"INSERT INTO products (PRODUCT_NR, PLU, PRODUCTNAME) VALUES ('A-100', '55', 'Kaffee'), ('A-200', '56', 'Pfand'), ('', '57', 'Ohne Nr');" +
				"INSERT INTO receipt (ID, AMOUNT, MONEY_GET, TIMESTAMP, ID_PAYMENT, ID_EMPLOYEE, ID_TERMINAL, CANCELED) VALUES " +
				"(1, 4.07, 10, '2022-03-01 10:15:00', 1, 1, 1, 0), (2, 1, 1, '2022-03-01 11:00:00', 1, 1, 2, 0)," +
				"(3, 1, 1, '2022-03-01 12:00:00', 1, 1, 1, 0), (4, 1, 1, '2022-03-01 12:00:00', 1, 1, 1, 0), (5, 1, 1, '2022-03-01 12:00:00', 1, 1, 1, 0);" +
				"INSERT INTO positions (ID_RECEIPT, ID_PRODUCT, PLU, PRODUCTNAME, PRICE, VAT, QTY, TYPE) VALUES " +
				"(1, 1, '55', 'Kaffee', 2.38, 19, 2, 0), (1, 2, '56', 'Pfand', 0.50, 0, 1, 1), (1, 0, '', 'Gutschein', -1.19, 19, 1, 4)," +
				"(3, 99, '77', 'Kuchen', 3, 7, 1, 0), (4, 1, '55', 'Kaffee', 1, 19, 1, 6), (5, 1, '55', 'Kaffee', 1, 19, 1, 7);");

			// fConfig: highest receipt number; Import: the receipts of its terminal after the start number.
			Assert.Equal(5, xPOS_GS.GetReceiptMaxID());
			Assert.Equal(5, xPOS_GS.GetReceiptCount());
			// The arguments are the start number and the terminal. Only ids above the start on
			// terminal 1 are listed, as the call with 3 shows.
			xPOS_GS.SetReceiptMinID(0, 1);
			Assert.Equal(new[] { "1", "3", "4", "5" }, xPOS_GS.ReceiptGetAllIDs());
			xPOS_GS.SetReceiptMinID(3, 1);
			Assert.Equal(new[] { "4", "5" }, xPOS_GS.ReceiptGetAllIDs());
			// Reset so later reads see every receipt of terminal 1.
			xPOS_GS.SetReceiptMinID(0, 1);

			// Net sum, gross sum, VAT sum, money given, date, canceled, payment, employee, customer.
			string[] l_saReceipt = xPOS_GS.ReceiptGet("1");
			// Receipt 1 nets 4.76/1.19 = 4.00, plus 0.50, minus 1.19/1.19 = 1.00, giving 3.50. Its
			// VAT is 0.76 − 0.19 = 0.57. The gross 4.07 matches AMOUNT.
			Assert.Equal(3.5m, decimal.Parse(l_saReceipt[0], CultureInfo.InvariantCulture));
			Assert.Equal(0.57m, decimal.Parse(l_saReceipt[2], CultureInfo.InvariantCulture));
			// Skips the net sum and then the VAT sum at index 2, which are both checked above. The
			// employee name comes back trimmed.
			Assert.Equal(new[] { "4.07", "10", "2022.03.01 10:15:00", "0", "1", "Anna", "" }, l_saReceipt.Skip(1).Where((s, i) => i != 1).ToArray());

			List<string[]> l_raPos = xPOS_GS.ReceiptPositionsGet("1");
			// Position types 0, 1 and 4 map to "", DEPOSIT and VOUCHER.
			Assert.Equal(new[] { "", "DEPOSIT", "VOUCHER" }, l_raPos.Select(p => p[0]));
			Assert.Equal(new[] { "A-100", "A-200", "" }, l_raPos.Select(p => p[1]));
			// For 2 × 2.38: gross 4.76, net 4.76/1.19 = 4, and VAT 0.76.
			Assert.Equal(new[] { "2", "2.38", "4", "4.76", "19", "0.76" }, new[] { l_raPos[0][2], l_raPos[0][5], l_raPos[0][6], l_raPos[0][7], l_raPos[0][8], l_raPos[0][9] });

			// Serial number of one position.
			Assert.True(xPOS_GS.ReceiptPositionUpdateSerialNo("1", l_raPos[0][13], "", "SN-4711"));
			Assert.Equal("SN-4711", xPOS_GS.ReceiptPositionsGet("1")[0][10]);
			Assert.Equal("SN-4711", Query("SELECT SNR FROM positions WHERE ID = " + l_raPos[0][13])[0][0]);

			// Unknown article: ChangeArticleException, then the chosen article id is written to the position.
			ChangeArticleException l_rEx = Assert.Throws<ChangeArticleException>(() => xPOS_GS.ReceiptPositionsGet("3"));
			Assert.Equal(new[] { "3", "99", "77", "Kuchen" }, new[] { l_rEx.GetReceiptID(), l_rEx.GetProductID(), l_rEx.GetProductPLU(), l_rEx.GetProductName() });
			// The arguments are the receipt, the old product id and the chosen product id.
			Assert.True(xPOS_GS.ReceiptPositionUpdateArticleID("3", "99", "1"));
			Assert.Equal("A-100", xPOS_GS.ReceiptPositionsGet("3")[0][1]);
			// Product 3 has an empty product number, so reading the position fails as not linked.
			Assert.True(xPOS_GS.ReceiptPositionUpdateArticleID("3", "1", "3"));
			Assert.Contains("nicht mit Lexware verknüpft", Assert.ThrowsAny<Exception>(() => xPOS_GS.ReceiptPositionsGet("3")).Message);

			// Refused position types.
			Assert.Contains("Rabatt Zwischensumme wird nicht unterstützt", Assert.ThrowsAny<Exception>(() => xPOS_GS.ReceiptPositionsGet("4")).Message);
			Assert.Contains("Unbekannte Positionsart: 7", Assert.ThrowsAny<Exception>(() => xPOS_GS.ReceiptPositionsGet("5")).Message);
			// Receipt 2 is not on terminal 1 and reads as null.
			Assert.Null(xPOS_GS.ReceiptGet("2"));
			Assert.Empty(m_rHandler.m_saErrors);
		}

		[Fact]
		public void CustomersInsertAndUpdate()
		{
			Assert.True(xPOS_GS.CustomersInsert(Customer("10001", "Meier", "", "Berlin"), true));
			Assert.True(xPOS_GS.CustomersInsert(Customer("10002", "", "Bau GmbH", "Köln"), true));
			// With false, only existing customers are updated; 10001 moves to Potsdam.
			Assert.True(xPOS_GS.CustomersInsert(Customer("10001", "Meier", "", "Potsdam"), false));
			Assert.True(xPOS_GS.CustomersInsert(Customer("10003", "Neu", "", "Bonn"), false));   // only existing ones
			// This number is refused and returns false without reporting an error, since the list
			// stays empty.
			Assert.False(xPOS_GS.CustomersInsert(Customer("K-1", "Falsch", "", "Bonn"), true));

			string[][] l_saaAll = xPOS_GS.CustomersGetFull();
			Assert.Equal(2, l_saaAll.Length);
			Assert.Equal(Customer("10001", "Meier", "", "Potsdam"), l_saaAll[0]);
			Assert.Equal("Bau GmbH", l_saaAll[1][2]);   // no last name: the company's name
			// The fields are number, name (the company when the last name is empty), first name
			// and company.
			Assert.Equal(new[] { "10002", "Bau GmbH", "Hans", "Bau GmbH" }, xPOS_GS.CustomerGetByID("2"));
			Assert.Null(xPOS_GS.CustomerGetByID("3"));
			Assert.Empty(m_rHandler.m_saErrors);
		}

		[Fact]
		public void ButtonGroupsMappingAndSorting()
		{
			// The existing mapping points at product 99 in group 1, "Alt".
			Execute(
				"INSERT INTO products (PRODUCT_NR, PLU, PRODUCTNAME) VALUES ('A-100', '1', 'Kaffee'), ('A-200', '2', 'Tee'), ('A-300', '3', 'Saft');" +
				"INSERT INTO btn_categories (APP, CATEGORYNAME, SORT, ID_TEMPLATE) VALUES ('GASTRO', 'Alt', 5, 1);" +
				"INSERT INTO btn_mapping (ID_CAT, ID_TERMINAL, APP, TYPE, LAYER, COL, ROW, ID_PRODUCT, BTN_TYPE, ID_TEMPLATE) VALUES (1, 0, 'GASTRO', 'PROD', 1, 1, 1, 99, 'PRODUCT', 1);");

			// The new groups get ids 2 and 3 after the existing "Alt".
			Assert.True(xPOS_GS.BtnSubCatInsert(new[] { "Kalt", "Heiß" }, true));
			Assert.Equal(new[] { new[] { "Alt", "5" }, new[] { "Kalt", "7" }, new[] { "Heiß", "6" } }, Query("SELECT CATEGORYNAME, SORT FROM btn_categories ORDER BY ID"));

			// Groups 2 Kalt, 3 Heiß; the layout has 2 columns in 1 row and keeps the last cell free: one button per layer.
			Dictionary<string, string> l_dcArticleGroups = new Dictionary<string, string> { { "A-200", "Heiß" }, { "A-100", "Heiß" }, { "A-300", "Kalt" } };
			Assert.True(xPOS_GS.BtnProdInsert(l_dcArticleGroups, new List<string>(), true, true));
			string l_sMapping = "SELECT ID_PRODUCT, ID_CAT, LAYER, COL, ROW FROM btn_mapping ORDER BY ID_PRODUCT";
			// Products 1 and 2 in group 3 take layers 1 and 2. Product 3 is alone in group 2. The
			// mapping to product 99 is gone.
			Assert.Equal(new[] { new[] { "1", "3", "1", "1", "1" }, new[] { "2", "3", "2", "1", "1" }, new[] { "3", "2", "1", "1", "1" } }, Query(l_sMapping));
			Assert.Equal(new[] { "Kalt", "Heiß" }, Query("SELECT CATEGORYNAME FROM btn_categories ORDER BY ID").Select(r => r[0]));   // empty "Alt" deleted
			// The layout's layer count rises to the two layers that group 3 needs.
			Assert.Equal("2", Query("SELECT LAYER FROM btn_layout WHERE TYPE = 'PROD'")[0][0]);

			// A locked article loses its button, an emptied group goes.
			Assert.True(xPOS_GS.BtnProdInsert(new Dictionary<string, string> { { "A-100", "Heiß" } }, new List<string> { "A-300" }, true, true));
			Assert.Equal(new[] { "1", "2" }, Query(l_sMapping).Select(r => r[0]));
			Assert.Equal(new[] { "Heiß" }, Query("SELECT CATEGORYNAME FROM btn_categories").Select(r => r[0]));

			// fAdmin: delete the register's button mappings and groups.
			Assert.True(xPOS_GS.BtnDeleteAllProducts());
			Assert.True(xPOS_GS.BtnDeleteAllGroups());
			Assert.Equal("0", Query("SELECT (SELECT COUNT(*) FROM btn_mapping) + (SELECT COUNT(*) FROM btn_categories)")[0][0]);
			Assert.Empty(m_rHandler.m_saErrors);
		}

		private bool InsertProduct(string i_sNr, string i_sPLU, string i_sName, string i_sCategory, string i_sSubcategory, string i_sPrice, string i_sVat, string i_sStock, bool i_bCreate = true)
		{
			// Buying and selling VAT get the same value, and store, EAN and unit are fixed. Prices
			// use decimal commas, parsed under de-DE.
			return xPOS_GS.ProductInsert(i_bCreate, i_sNr, i_sPLU, i_sName, "Info", "Zutaten", i_sCategory, i_sSubcategory,
				new[] { i_sPrice, "0", "0" }, i_sVat, i_sVat, false, false, "4001234567890", "1,20", "Stück", null, i_sStock, "2", false, false);
		}

		private static string[] Customer(string i_sNo, string i_sLastname, string i_sCompany, string i_sCity)
		{
			// Fields in the order xPOS_GS expects. Only number, last name, company and city vary.
			return new[] { i_sNo, "Herr", i_sLastname, "Hans", i_sCompany, "Hauptstr.", "5", "12345", i_sCity, "DE", "030 1", "0170 1", "030 2", "h@example.de", "DE123" };
		}

		private void Execute(string i_sSql)
		{
			m_rDb.Execute(m_sDB, i_sSql);
		}

		private static KeyValuePair<string, string> Kv(string i_sKey, string i_sValue)
		{
			return new KeyValuePair<string, string>(i_sKey, i_sValue);
		}

		private class Handler : iMessageHandler
		{
			public List<string> m_saErrors = new List<string>();
			/// <summary>
			/// Info and debug messages are dropped, and only errors are kept.
			/// </summary>
			public void ShowInfo(string i_sInfo) { }
			public void ShowError(string i_sError) { m_saErrors.Add(i_sError); }
			public void ShowError(Exception e) { m_saErrors.Add(e.Message); }
			public void LogDebug(string i_sDebug) { }
		}
	}
}
