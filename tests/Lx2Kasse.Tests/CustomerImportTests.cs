/*
 * Exercises the customer import. It builds a register database and a company database F1 holding
 * three customers, then runs the import loop: full customer rows come from xLx and each is written
 * into the register by xPOS_GS.CustomersInsert. xLx and xPOS_GS keep static state and caches, so
 * the constructor rebuilds both databases and connections in a fixed order, and Dispose resets
 * them and restores the thread culture. The tests check which customers land in the register, how
 * their fields map onto register columns, and that a second import updates rows instead of adding
 * new ones.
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
	/// Customer import: what Import.ImportCustomers runs after the licence check, with the arguments it passes:
	/// xLx.GetCustomersFull reads Lexware's customers (stand-in f1.db), xPOS_GS.CustomersInsert writes them (stand-in possoft.db).
	/// </summary>
	public class CustomerImportTests : IDisposable
	{
		/// <summary>
		/// Name of the register database, used both to create it and to query it.
		/// </summary>
		private const string m_sREGISTER = "possoft";

		// 10001 active person, 10002 inactive, 10003 active company without a name.
		private const string m_sLEXWARE_SEED =
			"INSERT INTO stub_logins (user, password) VALUES ('Supervisor', '');" +
			"INSERT INTO FK_Kunde (KundenNr, Matchcode, Anschrift_Anrede, Anschrift_Firma, Anschrift_Name, Anschrift_Vorname, Anschrift_Strasse, Anschrift_HausNr," +
			" Anschrift_Plz, Anschrift_Ort, Anschrift_Land, Anschrift_Tel1, Anschrift_Tel2, Anschrift_Fax, Anschrift_Email, UStIdNr, bInaktiv) VALUES " +
			"(10001, 'MEIER', 'Herr', '', 'Meier', 'Hans', 'Hauptstr.', '5', '10115', 'Berlin', 'DE', '030 1', '0170 1', '030 2', 'h@example.de', '', 0)," +
			"(10002, 'ALT', 'Frau', '', 'Alt', 'Erna', 'Nebenweg', '1', '50667', 'Köln', 'DE', '', '', '', '', '', 1)," +
			"(10003, 'BAU', '', 'Bau GmbH', '', '', 'Ring', '7', '80331', 'München', 'DE', '089 1', '', '', 'info@bau.de', 'DE123456789', 0);";

		private StubDb m_rDb = new StubDb();
		/// <summary>
		/// Taken before the constructor switches to de-DE, so Dispose can put the caller's culture
		/// back.
		/// </summary>
		private CultureInfo m_rCulture = Thread.CurrentThread.CurrentCulture;

		public CustomerImportTests()
		{
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			// The private static flag m_bStopLoops outlives a test instance, so it is cleared by
			// reflection before each test.
			typeof(xPOS_GS).GetField("m_bStopLoops", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);

			// The register database must exist before the connection data is set and GsIsDBAlive
			// opens it.
			m_rDb.CreateDatabase(m_sREGISTER, "register.sql", "INSERT INTO company (FIRMA) VALUES ('Café Müller');");
			xPOS_GS.ClearCache();
			SQLConnData.Set(null, "localhost", eRegisterType.Possoft, eSQL_Login.Win);
			xPOS_GS.GsIsDBAlive();

			m_rDb.CreateDatabase("LXOffice", "lexware_main.sql",
				"INSERT INTO FK_Firmen_LXG (szName, szPath, szDBVersion) VALUES ('Café Müller GmbH', 'F1', '22.03.00.0045');" +
				"INSERT INTO stub_logins (user, password) VALUES ('_login_', '');");
			m_rDb.CreateDatabase("F1", "lexware_company.sql", m_sLEXWARE_SEED);
			// With the credentials reset, the default Supervisor login with an empty password is
			// used, which the F1 seed accepts.
			xLx.LxResetDbCredentials();
			xLx.SetLX_VERSION_YEAR("2022");
			Assert.True(xLx.SetLXG_FIRMA("F1"));
		}

		public void Dispose()
		{
			// Static xLx and xPOS_GS state is reset first, and the databases are released last.
			xLx.LxResetDbCredentials();
			xLx.SetLXG_FIRMA(null);
			xLx.CloseDBConnection();
			xPOS_GS.ClearCache();
			Thread.CurrentThread.CurrentCulture = m_rCulture;
			m_rDb.Dispose();
		}

		// Import.ImportCustomers' loop; i_bCreateInactive = Config.m_bRg_Cust_Inactive ("Inaktive anlegen: Kunden").
		private static List<bool> ImportCustomers(bool i_bCreateInactive)
		{
			// Both caches are cleared so each run reads the current rows, which the second test
			// needs after changing F1.
			xLx.ClearCache();
			xPOS_GS.ClearCache();
			List<bool> l_baResults = new List<bool>();
			foreach (string[] l_arCustomer in xLx.GetCustomersFull())
			{
				// Field 0 is the active flag, "1" or "" as the first test asserts, and l_bImport
				// is true only when it is non-empty.
				bool l_bImport = !String.IsNullOrEmpty(l_arCustomer[0]);
				// Only the 15 customer fields are passed. For 10002 with i_bCreateInactive false
				// the second argument is false, so it is not added, yet the call still returns
				// true.
				l_baResults.Add(xPOS_GS.CustomersInsert(l_arCustomer.Skip(1).ToArray(), i_bCreateInactive || l_bImport));
			}
			return l_baResults;
		}

		private List<string[]> Register()
		{
			// Sorting by KUNDENNUMMER gives a fixed row order for index-based asserts.
			return m_rDb.Query(m_sREGISTER, "SELECT KUNDENNUMMER, ANREDE, NACHNAME, VORNAME, FIRMA, STRASSE, HAUSNR, POSTLEITZAHL, STADT, LAND," +
				" FESTNETZ, MOBIL, FAX, EMAIL, USTID FROM customer ORDER BY KUNDENNUMMER");
		}

		[Fact]
		public void ActiveCustomersLandInRegisterInactiveOnlyWhenWanted()
		{
			string[][] l_saaCustomers = xLx.GetCustomersFull();
			Assert.Equal(new[] { "1", "", "1" }, l_saaCustomers.Select(r => r[0]));
			// Each row has 16 fields: the flag plus the 15 columns read by Register.
			Assert.All(l_saaCustomers, r => Assert.Equal(16, r.Length));

			Assert.Equal(new[] { true, true, true }, ImportCustomers(false));
			List<string[]> l_raRegister = Register();
			Assert.Equal(new[] { "10001", "10003" }, l_raRegister.Select(r => r[0]));
			Assert.Equal(new[] { "10001", "Herr", "Meier", "Hans", "", "Hauptstr.", "5", "10115", "Berlin", "DE", "030 1", "0170 1", "030 2", "h@example.de", "" }, l_raRegister[0]);
			// 10003 has no name, so its company name "Bau GmbH" also fills NACHNAME.
			Assert.Equal(new[] { "10003", "", "Bau GmbH", "", "Bau GmbH", "Ring", "7", "80331", "München", "DE", "089 1", "", "", "info@bau.de", "DE123456789" }, l_raRegister[1]);

			// "Inaktive anlegen": the inactive customer too.
			Assert.Equal(new[] { true, true, true }, ImportCustomers(true));
			Assert.Equal(new[] { "10001", "10002", "10003" }, Register().Select(r => r[0]));
			Assert.Equal("Alt", Register()[1][2]);
		}

		[Fact]
		public void ImportingAgainUpdatesCustomersInsteadOfDoublingThem()
		{
			ImportCustomers(true);
			// Customer 10001 becomes inactive here, to show that the next import without inactive
			// customers still updates it.
			m_rDb.Execute("F1", "UPDATE FK_Kunde SET Anschrift_Ort = 'Potsdam', bInaktiv = 1 WHERE KundenNr = 10001;" +
				"UPDATE FK_Kunde SET Anschrift_Name = 'Alt-Neu' WHERE KundenNr = 10002;");

			// Now inactive or not: customers already in the register are updated.
			Assert.Equal(new[] { true, true, true }, ImportCustomers(false));
			List<string[]> l_raRegister = Register();
			Assert.Equal(new[] { "10001", "10002", "10003" }, l_raRegister.Select(r => r[0]));
			Assert.Equal("Potsdam", l_raRegister[0][8]);
			Assert.Equal("Alt-Neu", l_raRegister[1][2]);
		}
	}
}
