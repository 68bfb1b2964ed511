using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using DortaNex;
using DortaNex.Tables;
using Xunit;

namespace Lx2Kasse.Tests
{
	/// <summary>
	/// Lexware database: xLx's login and company members and the DortaNex.SQLAnywhere table layer on the
	/// SQL Anywhere stand-in (main database lxoffice.db, company databases f1.db / f2.db).
	/// </summary>
	public class LexwareDbTests : IDisposable
	{
		// "Geheim" as the stand-in of Lexware.Common.Encryption encrypts it (stubs/LexwareEncryption)
		private const string m_sGEHEIM = "c0ff3ca9d14f9a46";

		/// <summary>
		/// F2 carries version 21, which VersionCheck expects to be unsupported. Companies are
		/// inserted F1 first, but GetCompanies returns F2 first.
		/// </summary>
		private const string m_sMAIN =
			"INSERT INTO FK_Firmen_LXG (szName, szPath, szDBVersion) VALUES ('Café Müller GmbH', 'F1', '22.03.00.0045'), ('Altfirma', 'F2', '21.05.00.0012');" +
			"INSERT INTO stub_logins (user, password) VALUES ('_login_', '');";

		/// <summary>
		/// Cost center 2 is shut down and never listed. Document 9 holds the description that
		/// Insert later reuses. Journal number 41 makes the next booking 42. A-100's supplier
		/// priorities are 1 and 4; B-1's 9 belongs to another article.
		/// </summary>
		private const string m_sF1 =
			"INSERT INTO stub_logins (user, password) VALUES ('Supervisor', '" + m_sGEHEIM + "');" +
			"INSERT INTO LX_KOSTENSTELLE (lID_Kostenstelle, szBezeichnung, bStillgelegt) VALUES (1, 'Laden', 0), (2, 'Alt', 1), (10, 'Café', 0);" +
			"INSERT INTO FK_Config (lID, szName, lState) VALUES (1, 'fPreiseBrutto', 1), (2, 'lWaehrung', 1), (3, 'lNaechsteLieferantenNr', 70005);" +
			"INSERT INTO FK_Dokument (lID, lKennung, szDokumentDateiPfad, szUser, szBeschreibung) VALUES (9, 1, 'C:\\a.pdf', 'Supervisor', 'Datenblatt');" +
			"INSERT INTO FK_Artikel (SheetNr, ArtikelNr, Bezeichnung, WarengrpNr, bStatus_lager, fSerienChargenNr, Menge_bestellt) VALUES (5, 'A-100', 'Kaffee', 1, 1, 1, 0);" +
			"INSERT INTO FK_Lager (lId, Name) VALUES (3, 'Kasse');" +
			"INSERT INTO FK_LagerBestand (lArtikelId, lLagerId, Bestand) VALUES (5, 3, 10), (5, 4, 7);" +
			"INSERT INTO FK_SerienNr (lID, lArtikelID, szSerienNr, dftMengeGesamt, dftMengeFrei, lLagerId) VALUES (1, 5, 'SN1', 1, 1, 3);" +
			"INSERT INTO FK_LagerJournal (lNr, szArtikelNr, lType) VALUES (41, 'A-100', 7);" +
			"INSERT INTO FK_Lieferant (LieferantenNr, Matchcode, Anschrift_Firma) VALUES (70001, 'ITSCOPE', 'ITscope GmbH');" +
			"INSERT INTO FK_ArtikelBezugsQ (ArtikelNr, LieferantenNr, LieferPrio) VALUES ('A-100', 70001, 1), ('A-100', 70002, 4), ('B-1', 70003, 9);";

		private StubDb m_rDb = new StubDb();
		private CultureInfo m_rCulture = Thread.CurrentThread.CurrentCulture;

		public LexwareDbTests()
		{
			// The program runs on German Windows: decimals come back as "1,5".
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			m_rDb.CreateDatabase("LXOffice", "lexware_main.sql", m_sMAIN);
			m_rDb.CreateDatabase("F1", "lexware_company.sql", m_sF1);
			// F2's Supervisor has an empty password, so the default login opens it.
			m_rDb.CreateDatabase("F2", "lexware_company.sql", "INSERT INTO stub_logins (user, password) VALUES ('Supervisor', '');");
			xLx.LxResetDbCredentials();
			xLx.SetLX_VERSION_YEAR("2022");
		}

		public void Dispose()
		{
			xLx.LxResetDbCredentials();
			xLx.SetLXG_FIRMA(null);
			xLx.CloseDBConnection();
			Thread.CurrentThread.CurrentCulture = m_rCulture;
			m_rDb.Dispose();
		}

		// Job 6: fConfig logs in to the main database, lists the companies, logs in to the chosen one; a refused login
		// gives false (fConfig then asks for the credentials), the right ones are taken.
		[Fact]
		public void LoginToCompanyAndRefusedLogin()
		{
			// '_login_' has an empty password in the main seed.
			Assert.False(xLx.LxHasDbLoginPassword());
			// With no company, only the main database is opened.
			Assert.True(xLx.SetLXG_FIRMA(null));
			Assert.Equal(new[] { new KeyValuePair<string, string>("F2", "Altfirma"), new KeyValuePair<string, string>("F1", "Café Müller GmbH") },
				xLx.GetCompanies());

			// The company stays unset after a refused login.
			Assert.False(xLx.SetLXG_FIRMA("F1"));   // Supervisor without password
			Assert.Null(xLx.GetLXG_FIRMA());
			// Only the password's case differs from m_sGEHEIM.
			xLx.LxSetDbUser("supervisor", "C0D0FBE242901378");   // user ids are case-insensitive, passwords not
			Assert.False(xLx.SetLXG_FIRMA("F1"));
			// An unknown company path is refused even with valid credentials.
			Assert.False(xLx.SetLXG_FIRMA("F9"));   // no such company

			xLx.LxSetDbUser("supervisor", m_sGEHEIM);
			Assert.True(xLx.SetLXG_FIRMA("F1"));
			Assert.Equal("F1", xLx.GetLXG_FIRMA());
			Assert.Equal("Café Müller GmbH", xLx.LxGetCompanyName());
			xLx.LxIsDBAlive();

			// the company's data, not the other one's (the singletons' caches go with the company)
			Assert.Equal("70001", xLx.SupplierGetITScopeSupplierNo());
			// F2 accepts only the default login. The null shows that F1's cached supplier number
			// did not carry over.
			xLx.LxResetDbCredentials();
			Assert.True(xLx.SetLXG_FIRMA("F2"));
			Assert.Null(xLx.SupplierGetITScopeSupplierNo());
		}

		// A database password: the main database refuses "_login_" without it.
		[Fact]
		public void DatabasePasswordIsAskedFor()
		{
			m_rDb.Query("LXOffice", "UPDATE stub_logins SET password = '" + m_sGEHEIM + "'");

			Assert.True(xLx.LxHasDbLoginPassword());
			// Without the password, the login fails and LxIsDBAlive throws instead of returning.
			Assert.False(xLx.SetLXG_FIRMA(null));
			Assert.Throws<Exception>(() => xLx.LxIsDBAlive());
			xLx.LxSetDbLoginPassword(m_sGEHEIM);
			Assert.True(xLx.SetLXG_FIRMA(null));
			xLx.LxIsDBAlive();
		}

		// No Lexware client library in reach (tests do not run Program.Main's resolver): fConfig's "not found" case.
		[Fact]
		public void EncryptionWithoutLexwareLibraryIsNull()
		{
			// Null rather than an exception when the library cannot be loaded.
			Assert.Null(xLx.LxEncryptLoginPassword("Geheim"));
		}

		[Fact]
		public void VersionCheck()
		{
			xLx.LxSetDbUser("Supervisor", m_sGEHEIM);
			Assert.True(xLx.SetLXG_FIRMA("F1"));
			// The major part of szDBVersion: "22.03.00.0045" gives 22 and "21.05.00.0012" gives
			// 21.
			Assert.Equal(22, xLx.GetLX_DB_VERSION_INT());
			Assert.True(xLx.LxIsVersionSupported());

			xLx.LxResetDbCredentials();
			Assert.True(xLx.SetLXG_FIRMA("F2"));
			Assert.Equal(21, xLx.GetLX_DB_VERSION_INT());
			// With the version year set to 2022, version 21 is refused. The message names 2021 and
			// the expected 2022.
			Assert.False(xLx.LxIsVersionSupported());
			string l_sDbVersion;
			Assert.Equal("Lexware 2021, erwartet: Lexware 2022", xLx.LxGetDBVersion(out l_sDbVersion));
			Assert.Equal("21.05.00.0012", l_sDbVersion);
		}

		// Read (table WHERE, cache, ClearCache), insert and update, expression update, max id with WHERE.
		[Fact]
		public void TableLayerReadsAndWrites()
		{
			xLx.LxSetDbUser("Supervisor", m_sGEHEIM);
			Assert.True(xLx.SetLXG_FIRMA("F1"));

			CostCenter l_rCostCenter = new CostCenter();
			// Id 2 is marked bStillgelegt, so it is absent here and GetByID gives null.
			Assert.Equal(new[] { "1", "10" }, Array.ConvertAll(l_rCostCenter.GetAllID_Names(), kv => kv.Key));
			Assert.Equal("Café", l_rCostCenter.GetByID("10").GetName());
			Assert.Null(l_rCostCenter.GetByID("2"));
			// A direct change is not seen until ClearCache, because reads are cached.
			m_rDb.Query("F1", "UPDATE LX_KOSTENSTELLE SET szBezeichnung = 'Bistro' WHERE lID_Kostenstelle = 10");
			Assert.Equal("Café", l_rCostCenter.GetByID("10").GetName());
			xLx.ClearCache();
			Assert.Equal("Bistro", l_rCostCenter.GetByID("10").GetName());

			// lState 1 of fPreiseBrutto means gross prices, and lWaehrung's lState comes back as
			// the currency.
			Assert.True(xLx.C_HasGrossPrices());
			Assert.Equal("1", xLx.C_GetCurrency());

			// insert with the next free id (MAX + 1), then update of the same description
			string l_sID;
			// The highest lID is 9, so the new document gets 10.
			Assert.True(new Document().Insert("Handbuch", "C:\\h.pdf", out l_sID));
			Assert.Equal("10", l_sID);
			Assert.True(xLx.DocumentExistsByID("10"));
			// 'Datenblatt' already exists, so its path is updated under id 9 and no row is added.
			Assert.True(new Document().Insert("Datenblatt", "D:\\neu.pdf", out l_sID));
			Assert.Equal("9", l_sID);
			Assert.Equal(new[] { new[] { "9", "D:\\neu.pdf" }, new[] { "10", "C:\\h.pdf" } },
				m_rDb.Query("F1", "SELECT lID, szDokumentDateiPfad FROM FK_Dokument ORDER BY lID").ToArray());

			// expression update: Bestand - (2) in the register's stock only
			StockAmount2018 l_rStock = new StockAmount2018("5");
			// The amount is given with a dot despite de-DE. 10 - 2.5 = 7.5 is stored, GetAmount
			// shows "7,5", and store 4 keeps 7.
			Assert.True(l_rStock.Update(l_rStock.GetByStockID("3"), "-", "2.5"));
			Assert.Equal("7,5", l_rStock.GetByStockID("3").GetAmount());
			Assert.Equal(new[] { new[] { "3", "7.5" }, new[] { "4", "7" } },
				m_rDb.Query("F1", "SELECT lLagerId, Bestand FROM FK_LagerBestand ORDER BY lLagerId").ToArray());

			// max id with the table's WHERE: priority after the article's highest
			ProductSupply l_rSupply = new ProductSupply("A-100", (ProductI)null);
			// A-100's highest priority is 4, so this one gets 5. B-1's 9 is outside the table's
			// WHERE.
			Assert.True(l_rSupply.Insert("70009", "Kaffee", "K1", "1", "2,50", "3"));
			Assert.Equal("5", l_rSupply.GetBySupplierNo("70009").GetPriority());

			// number range of the suppliers moves past a used number, never back
			Assert.Equal(new KeyValuePair<string, string>("lNaechsteLieferantenNr", "70005"), xLx.GetIDNextSupplier());
			// 70007 moves the next number to 70008. The lower 70002 leaves it there.
			xLx.SetIDNextSupplier("70007");
			xLx.SetIDNextSupplier("70002");
			Assert.Equal("70008", xLx.GetIDNextSupplier().Value);
		}

		// Stock booking of a receipt item (Lexware 2018+: register's stock), with its serial number.
		[Fact]
		public void UpdateStockBooksStockJournalAndSerial()
		{
			xLx.LxSetDbUser("Supervisor", m_sGEHEIM);
			Assert.True(xLx.SetLXG_FIRMA("F1"));
			// Store 3 is the register's stock for Lexware 2018 and later.
			xLx.SetStockId2018("3");

			ProductI l_rProduct = Product.GetInstance().GetByArticleNo("A-100");
			// SN9 is no serial of the article. The exception comes before any booking, so the
			// stock stays at 10.
			Assert.Throws<ChangeSerialException>(() => l_rProduct.UpdateStock("K-1", "16", "A-100", "1", "SN9", "Anna", "77"));
			Assert.Equal("10", m_rDb.Query("F1", "SELECT Bestand FROM FK_LagerBestand WHERE lLagerId = 3")[0][0]);

			// Stock 10 - 1 = 9. Journal number 41 + 1 = 42, with quantity -1 and resulting stock
			// 9. SN1's free quantity goes from 1 to 0, and the serial is linked to position 77,
			// article id 5 and journal 42.
			Assert.True(l_rProduct.UpdateStock("K-1", "16", "A-100", "1", "SN1", "Anna", "77"));
			Assert.Equal("9", m_rDb.Query("F1", "SELECT Bestand FROM FK_LagerBestand WHERE lLagerId = 3")[0][0]);
			Assert.Equal(new[] { "42", "K-1", "16", "-1", "9", "Anna", "3" },
				m_rDb.Query("F1", "SELECT lNr, szAuftragNr, lAuftragsKennung, dftMenge, dftBestand, szUser, lLagerId FROM FK_LagerJournal WHERE lNr = 42")[0]);
			Assert.Equal("0", m_rDb.Query("F1", "SELECT dftMengeFrei FROM FK_SerienNr WHERE lID = 1")[0][0]);
			Assert.Equal(new[] { "77", "K-1", "16", "1", "5" },
				m_rDb.Query("F1", "SELECT lAuftragsPosID, szAuftragsNr, lAuftragsKennung, lSerienNrID, lArtikelID FROM FK_SerNrAuftPos")[0]);
			Assert.Equal(new[] { "1", "42" }, m_rDb.Query("F1", "SELECT lSerienNrID, lLagerjournalID FROM FK_LagerjournalSerienNr")[0]);
		}
	}
}
