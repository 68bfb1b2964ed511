/*
 * Tests the registry configuration, the configuration dialogs, the xLx lookups and the set-company
 * flow of fConfig. A static constructor points Mono's registry at a new temp folder before any
 * access. Each instance saves and deletes the configuration key, and Dispose puts the saved values
 * back. Dialogs are driven by Run, which acts inside the Shown event of a modal dialog, and by
 * Get, which finds controls by name. fConfig's private handlers are invoked by Call, while
 * MessageBoxAnswers closes message boxes on a timer and records their texts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DortaNex;
using LorraTra;
using Microsoft.Win32;
using POS_Lx;
using Xunit;

namespace Lx2Kasse.Tests
{
	/// <summary>
	/// Configuration: POS_Lx.Config in the registry, the dialogs of fConfig, fConfig's "Firma setzen"
	/// and the xLx lookups behind them.
	/// </summary>
	public class ConfigTests : IDisposable
	{
		/// <summary>
		/// The key under HKEY_LOCAL_MACHINE that Config writes and reads; tests open it directly to
		/// check or plant values.
		/// </summary>
		private const string m_sREG_KEY = @"SOFTWARE\tornerel_GmbH\Lx2Kasse";

		// Mono keeps HKEY_LOCAL_MACHINE in files under MONO_REGISTRY_PATH (read once, at the first registry access).
		static ConfigTests()
		{
			// A new GUID per run gives an empty store, so the first Read in a run finds no
			// configuration.
			string l_sStore = Path.Combine(Path.GetTempPath(), "lx2kasse-registry-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(l_sStore);
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", l_sStore);
		}

		/// <summary>
		/// Values found under the key before a test, kept so Dispose can restore them.
		/// </summary>
		private Dictionary<string, object> m_dcSaved = new Dictionary<string, object>();
		private StubDb m_rDb = new StubDb();

		public ConfigTests()
		{
			// where the tests run on the machine's registry, a configuration there is kept and restored afterwards
			using (RegistryKey l_rKey = Registry.LocalMachine.OpenSubKey(m_sREG_KEY))
			{
				if (l_rKey != null)
					foreach (string l_sName in l_rKey.GetValueNames())
						m_dcSaved[l_sName] = l_rKey.GetValue(l_sName);
			}
			// Passing false makes the delete a no-op when the key does not exist yet.
			Registry.LocalMachine.DeleteSubKeyTree(m_sREG_KEY, false);
		}

		public void Dispose()
		{
			Registry.LocalMachine.DeleteSubKeyTree(m_sREG_KEY, false);
			// The key is only created again when values were saved, so a machine that had no key
			// is left without one.
			if (m_dcSaved.Count > 0)
			{
				using (RegistryKey l_rKey = Registry.LocalMachine.CreateSubKey(m_sREG_KEY))
				{
					foreach (KeyValuePair<string, object> l_kv in m_dcSaved)
						l_rKey.SetValue(l_kv.Key, l_kv.Value);
				}
			}
			m_rDb.Dispose();
		}

		#region Config

		[Fact]
		public void ConfigWrittenIsReadBackByANewInstance()
		{
			Config l_rConfig = new Config();
			// Read returns false when nothing is stored. The getters then give -1 for missing IDs,
			// null for names and payment modes, and 0 for the deposit field index.
			Assert.False(l_rConfig.Read());   // nothing saved yet
			Assert.Equal(-1, l_rConfig.GetCompanyIdByType(eRegisterType.Gastrosoft));
			Assert.Null(l_rConfig.GetCompanyNameByType(eRegisterType.Gastrosoft));
			Assert.Null(l_rConfig.GetPaymentModes());
			Assert.Equal(-1, l_rConfig.GetTerminalID());
			Assert.Equal(0, l_rConfig.GetDepositCustomFieldIndex());

			// An umlaut and a quote in the password check that it survives the round trip through
			// the registry.
			l_rConfig.m_sLx_DbLoginPassword = "Dbä'Pw";
			l_rConfig.m_sLx_DbUserName = "Supervisor";
			l_rConfig.m_sLx_DbUserPassword = "";
			l_rConfig.m_sLx_Company = "F1";
			l_rConfig.m_sLx_ArticleGroups = "3,7";
			l_rConfig.m_bLx_ArticlesOnlyStock = true;
			l_rConfig.m_eLx_TextName = eLexwareText.eLt_Txt_Bez;
			l_rConfig.m_eLx_TextInfo = eLexwareText.eLt_Empty;
			l_rConfig.m_sLx_Deposit = "PF1";
			l_rConfig.m_sLx_DepositCustFieldNo = "2";
			l_rConfig.m_sLx_DepositCustFieldName = "Pfand";
			// A field number that is not a number; GetDepositBackCustomFieldIndex reads it back as
			// -1.
			l_rConfig.m_sLx_DepositBackCustFieldNo = "x";
			l_rConfig.m_eRg_Type = eRegisterType.Gastrosoft;
			l_rConfig.m_eRg_Sql_Login = eSQL_Login.SQL;
			l_rConfig.m_sRg_Sql_Password = "Geheim";
			l_rConfig.m_sRg_Company = "CAFEMLLER";
			l_rConfig.m_sRg_Terminal_No = "2";
			l_rConfig.m_sRg_Terminal_Name = "Theke";
			l_rConfig.m_bRg_Balloon_Tips_Hide = true;
			l_rConfig.SetCompanyNameByType(eRegisterType.Gastrosoft, "CAFEMLLER");
			l_rConfig.SetCompanyIdByType(eRegisterType.Gastrosoft, 41);
			l_rConfig.SetPaymentModes(new Dictionary<string, string> { { "1", "1" }, { "3", "5" } });
			string l_sMessage;
			Assert.True(l_rConfig.Write(out l_sMessage));
			Assert.Null(l_sMessage);

			// These two values are written outside Write and are read back by ReadLastTransferID
			// and ReadLastArticlesTime as numbers.
			l_rConfig.WriteLastTransferID("57");
			l_rConfig.WriteLastArticlesTime("636000000000000000");

			Config l_rRead = new Config();
			Assert.True(l_rRead.Read());
			Assert.Equal("Dbä'Pw", l_rRead.m_sLx_DbLoginPassword);
			Assert.Equal("Supervisor", l_rRead.m_sLx_DbUserName);
			Assert.Equal("", l_rRead.m_sLx_DbUserPassword);
			Assert.Equal("F1", l_rRead.m_sLx_Company);
			Assert.Equal("3,7", l_rRead.m_sLx_ArticleGroups);
			Assert.True(l_rRead.m_bLx_ArticlesOnlyStock);
			// Never set above, so it comes back with its default of false, just as
			// m_sLx_DepositBack comes back null.
			Assert.False(l_rRead.m_bLx_ArticlesDeleteInGS);
			Assert.Equal(eLexwareText.eLt_Txt_Bez, l_rRead.m_eLx_TextName);
			Assert.Equal(eLexwareText.eLt_Empty, l_rRead.m_eLx_TextInfo);
			Assert.Equal("PF1", l_rRead.m_sLx_Deposit);
			Assert.Null(l_rRead.m_sLx_DepositBack);
			Assert.Equal(2, l_rRead.GetDepositCustomFieldIndex());
			Assert.Equal(-1, l_rRead.GetDepositBackCustomFieldIndex());
			Assert.Equal(eRegisterType.Gastrosoft, l_rRead.m_eRg_Type);
			Assert.Equal(eSQL_Login.SQL, l_rRead.m_eRg_Sql_Login);
			Assert.Equal("Geheim", l_rRead.m_sRg_Sql_Password);
			Assert.Equal("CAFEMLLER", l_rRead.m_sRg_Company);
			Assert.Equal(2, l_rRead.GetTerminalID());
			Assert.Equal("Theke", l_rRead.m_sRg_Terminal_Name);
			Assert.True(l_rRead.m_bRg_Balloon_Tips_Hide);
			Assert.Equal("CAFEMLLER", l_rRead.GetCompanyNameByType(eRegisterType.Gastrosoft));
			Assert.Equal(41, l_rRead.GetCompanyIdByType(eRegisterType.Gastrosoft));
			Assert.Null(l_rRead.GetCompanyNameByType(eRegisterType.Possoft));
			Assert.Equal("5", l_rRead.GetPaymentModes()["3"]);
			Assert.Equal(2, l_rRead.GetPaymentModes().Count);
			Assert.Equal(57, l_rRead.ReadLastTransferID());
			Assert.Equal(636000000000000000L, l_rRead.ReadLastArticlesTime());

			// passwords are not stored readable; settings only kept in the registry are read
			using (RegistryKey l_rKey = Registry.LocalMachine.CreateSubKey(m_sREG_KEY))
			{
				// The stored password value must not contain the plain text.
				Assert.DoesNotContain("Geheim", (string)l_rKey.GetValue("Rg_Sql_Password"));
				l_rKey.SetValue("Debug", "1");
				l_rKey.SetValue("Lx_CreateRegisterJournal", "1");
			}
			// A value planted directly in the registry is not seen by Read until ClearCache has
			// run on that instance.
			l_rRead.Read();
			Assert.Null(l_rRead.m_sDebug);   // cached until ClearCache
			l_rRead.ClearCache();
			l_rRead.Read();
			Assert.Equal("1", l_rRead.m_sDebug);
			Assert.True(l_rRead.m_bLx_CreateRegisterJournal);

			// removing the payment modes and a deposit article removes them from the registry
			l_rRead.SetPaymentModes(null);
			l_rRead.m_sLx_Deposit = null;
			Assert.True(l_rRead.Write(out l_sMessage));
			Config l_rRead2 = new Config();
			l_rRead2.Read();
			Assert.Null(l_rRead2.GetPaymentModes());
			Assert.Null(l_rRead2.m_sLx_Deposit);
			Assert.Equal("1", l_rRead2.m_sDebug);
		}

		#endregion

		#region Dialoge

		[Fact]
		public void DialogsReturnWhatWasEnteredOrChosen()
		{
			fConfigLxDbLogin l_dlgLogin = new fConfigLxDbLogin();
			l_dlgLogin._SetDbLoginPassword("alt");
			// Run returns the dialog result; the lambda runs while the dialog is shown and closes
			// it by clicking.
			Assert.Equal(DialogResult.OK, Run(l_dlgLogin, () =>
			{
				Assert.Equal("alt", Get<TextBox>(l_dlgLogin, "tbPassword").Text);
				Get<TextBox>(l_dlgLogin, "tbPassword").Text = "neu";
				Get<Button>(l_dlgLogin, "bOk").PerformClick();
			}));
			Assert.Equal("neu", l_dlgLogin._GetDbLoginPassword());

			fConfigLxDbUser l_dlgUser = new fConfigLxDbUser();
			Assert.Equal(DialogResult.Cancel, Run(l_dlgUser, () => Get<Button>(l_dlgUser, "bCancel").PerformClick()));
			l_dlgUser = new fConfigLxDbUser();
			l_dlgUser._SetUser("Supervisor", null);
			Assert.Equal(DialogResult.OK, Run(l_dlgUser, () =>
			{
				Assert.Equal("Supervisor", Get<TextBox>(l_dlgUser, "tbUserName").Text);
				Get<TextBox>(l_dlgUser, "tbUserName").Text = " Kasse ";
				Get<TextBox>(l_dlgUser, "tbPassword").Text = "Geheim";
				Get<Button>(l_dlgUser, "bOk").PerformClick();
			}));
			// The user name is stored trimmed, so " Kasse " comes back as "Kasse".
			Assert.Equal("Kasse", l_dlgUser._GetUserName());
			Assert.Equal("Geheim", l_dlgUser._GetUserPassword());

			// register payment mode -> Lexware payment mode; "<Standard>" = no entry
			fPaymentModes l_dlgModes = new fPaymentModes();
			// The first list holds the register payment modes and becomes the labels, and the
			// second holds the modes each combo box offers.
			l_dlgModes._SetChoiceData(
				new[] { KV("1", "Bar"), KV("2", "EC"), KV("7", "Lieferung") },
				new[] { KV("1", "Bar"), KV("2", "EC-Karte"), KV("5", "Versand") });
			l_dlgModes._SetPaymentModes(new Dictionary<string, string> { { "2", "5" } });
			Assert.Equal(DialogResult.OK, Run(l_dlgModes, () =>
			{
				ComboBox[] l_aChoice = Get<Panel>(l_dlgModes, "pModes").Controls.OfType<ComboBox>().ToArray();
				Label[] l_aRegister = Get<Panel>(l_dlgModes, "pModes").Controls.OfType<Label>().ToArray();
				Assert.Equal(new[] { "Bar", "EC", "Lieferung" }, l_aRegister.Select(l_l => l_l.Text).ToArray());
				Assert.All(l_aRegister, l_l => Assert.True(l_l.Height >= l_l.PreferredHeight));   // high enough to draw its text
				// The preset {2:5} selects Versand in the combo of register mode 2.
				Assert.Equal("Versand", ((KeyValuePair<string, string>)l_aChoice[1].SelectedItem).Value);
				// Index 0 of each combo is "<Standard>", so index 3 is Versand (key 5) and
				// register mode 7 maps to 5.
				l_aChoice[2].SelectedIndex = 3;
				Get<Button>(l_dlgModes, "bOk").PerformClick();
			}));
			Dictionary<string, string> l_dcModes = l_dlgModes._GetPaymentModes();
			// Bar stays on "<Standard>" and gives no entry, so only 2=5 and 7=5 remain.
			Assert.Equal(new[] { "2=5", "7=5" }, l_dcModes.Select(l_kv => l_kv.Key + "=" + l_kv.Value).OrderBy(l_s => l_s).ToArray());
			l_dlgModes._SetPaymentModes(null);
			// After null the dialog returns an empty dictionary, not null.
			Assert.Empty(l_dlgModes._GetPaymentModes());

			// serial numbers with their free amount; the chosen serial number goes into the register's receipt
			fChangeSerialNo l_dlgSerial = new fChangeSerialNo("100", "Handy", new[] { KV("SN-1", "0"), KV("SN-2", "1") });
			Assert.Equal(DialogResult.OK, Run(l_dlgSerial, () =>
			{
				Assert.Equal("Artikel: 100 - Handy", Get<Label>(l_dlgSerial, "lArticle").Text);
				// OK stays disabled until a serial number is selected.
				Assert.False(Get<Button>(l_dlgSerial, "bOk").Enabled);
				Get<ListView>(l_dlgSerial, "lvSerialNos").Items[1].Selected = true;
				Get<Button>(l_dlgSerial, "bOk").PerformClick();
			}));
			Assert.Equal("SN-2", l_dlgSerial.GetSelected());
		}

		[Fact]
		public void SearchArticleInImportFindsRegisterArticlesByIdOrName()
		{
			// The products get their IDs 1 to 3 in insert order; the dialog's result key is this
			// ID, not PRODUCT_NR.
			m_rDb.CreateDatabase("gastrosoft", "register.sql",
				"INSERT INTO products (PRODUCTNAME, PRODUCT_NR) VALUES ('Cola 0,3', '1001'), ('Wasser', '1002'), ('Apfelschorle', '1003');");
			xPOS_GS.ClearCache();
			SQLConnData.Set(null, "localhost", eRegisterType.Gastrosoft, eSQL_Login.Win);
			xPOS_GS.GsIsDBAlive();

			fSearchArticle l_dlg = new fSearchArticle(false);
			Assert.Equal(DialogResult.OK, Run(l_dlg, () =>
			{
				// The search ignores case: "SCHOR" finds only Apfelschorle, and the chosen key is
				// "3", not its number "1003".
				Get<TextBox>(l_dlg, "tbSearch").Text = "SCHOR";
				Get<Button>(l_dlg, "bSearch").PerformClick();
				Assert.Single(Get<ListView>(l_dlg, "lvArticles").Items);
				Get<Button>(l_dlg, "bOk").PerformClick();
			}));
			Assert.Equal(KV("3", "Apfelschorle"), l_dlg.m_kvArticle);

			l_dlg = new fSearchArticle(false);
			Assert.Equal(DialogResult.OK, Run(l_dlg, () =>
			{
				Get<TextBox>(l_dlg, "tbSearch").Text = "2";
				Get<Button>(l_dlg, "bSearch").PerformClick();
				Assert.Equal("Wasser", Get<ListView>(l_dlg, "lvArticles").Items[0].SubItems[1].Text);
				// With no row selected, OK still returns OK, but the article key is an empty
				// string.
				Get<ListView>(l_dlg, "lvArticles").SelectedItems.Clear();
				Get<Button>(l_dlg, "bOk").PerformClick();
			}));
			Assert.Equal("", l_dlg.m_kvArticle.Key);   // nothing chosen
			xPOS_GS.ClearCache();
		}

		#endregion

		#region xLx

		private const string m_sLX_MAIN =
			"INSERT INTO FK_Firmen_LXG (szName, szPath, szDBVersion) VALUES ('Cafe Mueller', 'F1', '22.03.00.0045');" +
			"INSERT INTO stub_logins (user, password) VALUES ('_login_', '');";

		private const string m_sLX_F1 =
			"INSERT INTO stub_logins (user, password) VALUES ('Supervisor', '');" +
			"INSERT INTO FK_Artikel (SheetNr, ArtikelNr, Bezeichnung, Matchcode) VALUES (1, 'PF-15', 'Pfand 0,15', 'PFAND'), (2, 'GS', 'Gutschein', 'GUTSCHEIN'), (3, 'K-1', 'Kaffee', 'KAFFEE');" +
			"INSERT INTO FK_Kasse (lID, szBezeichnung, szArbeitsplatz) VALUES (1, 'Theke', 'KASSE-PC'), (2, 'Laden', 'BUERO');" +
			"INSERT INTO FK_Lager (lId, Name, bInaktiv) VALUES (1, 'Hauptlager', 0), (2, 'Alt', 1), (3, 'Kasse', 0);" +
			"INSERT INTO LX_KOSTENSTELLE (lID_Kostenstelle, szBezeichnung, bStillgelegt) VALUES (1, 'Laden', 0), (2, 'Alt', 1);" +
			"INSERT INTO FK_Freifelder (lKennung, lIndex, szBezeichnung) VALUES (3, 2, 'Pfand'), (3, 5, 'Pfand zurück'), (1, 1, 'Kunde');" +
			"INSERT INTO FK_Warengruppe (WarengrpNr, Parent, Bezeichnung, Bezeichnung_kurz) VALUES (1, 0, 'Getränke', 'GET'), (2, 1, 'Getränke im Haus', 'GET_19'), (3, 1, 'Säfte', 'SAFT'), (4, 0, 'Speisen', 'SPEI');";

		private void CreateLexware(string i_sExtraSql)
		{
			m_rDb.CreateDatabase("LXOffice", "lexware_main.sql", m_sLX_MAIN);
			m_rDb.CreateDatabase("F1", "lexware_company.sql", m_sLX_F1 + i_sExtraSql);
			xLx.LxResetDbCredentials();
			xLx.SetLX_VERSION_YEAR("2022");
		}

		private static void CloseLexware()
		{
			xLx.LxResetDbCredentials();
			xLx.SetLXG_FIRMA(null);
			xLx.CloseDBConnection();
		}

		// Kassenbelege in Lexware: Fremdbeleg-Nr. = Kennung der Kassenfirma + Beleg-Nr. der Kasse
		private static string LxReceipts(params string[] i_saForeignIDs)
		{
			// Builds one FK_Auftrag insert per ID with AuftragsNr 1, 2, …; text after a '/' goes
			// to szFremdBelegNrStorno. Example: "CAFE2/CAFE1" in second place gives ('2', 16,
			// 'CAFE2', 'CAFE1').
			return string.Concat(i_saForeignIDs.Select((l_sID, i) =>
				"INSERT INTO FK_Auftrag (AuftragsNr, AuftragsKennung, szFremdBelegNr, szFremdBelegNrStorno) VALUES ('" + (i + 1) + "', 16, '"
				+ l_sID.Split('/')[0] + "', " + (l_sID.Contains("/") ? "'" + l_sID.Split('/')[1] + "'" : "NULL") + ");"));
		}

		[Fact]
		public void LookupsReadTheLexwareCompany()
		{
			CreateLexware(
				"INSERT INTO FK_Config (lID, szName, lState) VALUES (1200, 'Zahlung_EC', 1360);" +
				LxReceipts("CAFE1", "CAFE2/CAFE1", "BAR7") +
				"INSERT INTO FK_Auftrag (AuftragsNr, AuftragsKennung, szFremdBelegNr) VALUES ('9', 0, 'CAFE9');");   // no receipt
			Assert.True(xLx.SetLXG_FIRMA("F1"));
			try
			{
				// The workplace name is matched without regard to case.
				Assert.Equal(new[] { KV("1", "Theke") }, xLx.RegistersGetByCompName("kasse-pc"));
				Assert.Empty(xLx.RegistersGetByCompName("ANDERER"));

				Assert.Equal(new[] { "PF-15", "Pfand 0,15" }, xLx.ProductGetShort("PF-15"));
				Assert.Null(xLx.ProductGetShort("PF-99"));
				Assert.Null(xLx.ProductGetShort(null));
				// "N" matches Gutschein and Pfand 0,15 but not Kaffee; results are sorted by
				// article number.
				Assert.Equal(new[] { KV("GS", "Gutschein"), KV("PF-15", "Pfand 0,15") }, xLx.ProductsSearch("N"));
				Assert.Equal(new[] { KV("K-1", "Kaffee") }, xLx.ProductsSearch("k-"));

				// The inactive store 2 is left out of the list.
				Assert.Equal(new[] { KV("1", "Hauptlager"), KV("3", "Kasse") }, xLx.StocksGetAll2018());
				Assert.Equal("Kasse", xLx.StockGetNameById2018("3"));
				Assert.Null(xLx.StockGetNameById2018("9"));

				Assert.Equal(KV("1", "Laden"), xLx.CostCenterGetById("1"));
				// A retired cost center comes back as a pair with a null key, and the full list
				// leaves it out but starts with ("0", "<keine>").
				Assert.Null(xLx.CostCenterGetById("2").Key);   // retired
				Assert.Equal(new[] { KV("0", "<keine>"), KV("1", "Laden") }, xLx.CostCenterGetAllID_Names());

				Assert.Equal(new[] { KV("2", "Pfand"), KV("5", "Pfand zurück") }, xLx.GetCustomFieldsArticle());
				Assert.True(xLx.HasCustomFieldArticle(5));
				// Only fields with lKennung 3 count as article fields; index 1 has lKennung 1.
				Assert.False(xLx.HasCustomFieldArticle(1));   // a customer field

				// EC only with its account, credit cards without theirs
				Assert.Equal(new[] { "1", "2", "4", "5" }, xLx.PaymentModesGetAll().Select(l_kv => l_kv.Key).ToArray());

				// the in-house VAT group below "Getränke" is shown without a key (no checkbox)
				Assert.Equal(new[] { KV("1", "Getränke"), KV("4", "Speisen") }, xLx.GetArticleGroupChildren("0"));
				// With true, the in-house child group is returned with an empty key, and a group
				// without children gives an empty list.
				Assert.Equal(new[] { KV("", "Getränke im Haus"), KV("3", "Säfte") }, xLx.GetArticleGroupChildren("1", true));
				Assert.Empty(xLx.GetArticleGroupChildren("3", true));

				// CAFE2 carries a cancellation, so it is counted only when cancellations are asked
				// for. CAFE9 has AuftragsKennung 0 and is never counted.
				Assert.Equal(1, xLx.ReceiptGetCountForeign("CAFE", false));
				Assert.Equal(1, xLx.ReceiptGetCountForeign("CAFE", true));   // the cancellation
				Assert.Equal(0, xLx.ReceiptGetCountForeign("TEE", false));
				Assert.Equal(2, xLx.ReceiptGetCountProbablyForeign(false));
				Assert.Equal(1, xLx.ReceiptGetCountProbablyForeign(true));
			}
			finally
			{
				CloseLexware();
			}
			// With the connection closed the count is -1 instead of 0.
			Assert.Equal(-1, xLx.ReceiptGetCountProbablyForeign(false));   // no database
		}

		#endregion

		#region fConfig

		// "Firma setzen": the register's company becomes the prefix of the receipt numbers in Lexware and its last receipt
		// the start receipt; what is already in Lexware is counted first (no / some / all receipts of the register).
		[Theory]
		[InlineData("", "Noch keine Belege dieser Firma (CAFEMUELLE) im Lexware-Mandanten gefunden.\nEs sind vermutlich keine Probleme zu erwarten.")]
		[InlineData("CAFEMUELLE1,CAFEMUELLE2,ALTFIRMA5", "Anzahl der Belege ist unterschiedlich.")]
		[InlineData("CAFEMUELLE1,CAFEMUELLE2,CAFEMUELLE3/CAFEMUELLE2", "Anzahl der Belege ist gleich.")]
		public void SetCompanyCountsTheReceiptsAlreadyInLexware(string i_sLxReceipts, string i_sInfo)
		{
			// Each case seeds F1 with none, some or all of the register's receipts.
			CreateLexware(i_sLxReceipts == "" ? "" : LxReceipts(i_sLxReceipts.Split(',')));
			// The register has three receipts, the third one canceled, and 3 is still expected as
			// the start receipt.
			m_rDb.CreateDatabase("gastrosoft", "register.sql",
				"INSERT INTO company (FIRMA) VALUES ('Cafe Mueller');" +
				"INSERT INTO terminals (TERMINALNAME) VALUES ('Kasse 1'), ('Theke');" +
				"INSERT INTO receipt (AMOUNT, ID_TERMINAL, CANCELED) VALUES (1, 1, 0), (2, 1, 0), (3, 1, 1);");
			Config l_rConfig = new Config();
			l_rConfig.m_sLx_Company = "F1";
			l_rConfig.m_eRg_Type = eRegisterType.Gastrosoft;
			l_rConfig.m_sRg_Sql_Host = "localhost";
			string l_sMessage;
			Assert.True(l_rConfig.Write(out l_sMessage));

			// as Program.Main, with a temp folder for the licence files (there is none: unlicensed)
			string l_sPath = Path.Combine(Path.GetTempPath(), "Lx2KasseConfig");
			Directory.CreateDirectory(l_sPath);
			// Licence files are looked for in the temp folder, and none are placed there.
			global::Xlicense.Xlicense.Setup(Program.m_sPROGRAM_ID, Program.m_sVERSION, Program.m_sVERSION_LX_YEAR + "-" + Program.m_sVERSION,
				l_sPath, l_sPath, Program.m_sURL_LICENSE_AUTO, Program.m_sURL_LICENSE_MANUAL, Program.m_sURL_UPDATE);

			using (MessageBoxAnswers l_rAnswers = new MessageBoxAnswers())
			using (fConfig l_fConfig = new fConfig())
			{
				try
				{
					l_fConfig.Show();
					Application.DoEvents();   // Shown: reads the configuration, logs in to F1
					Assert.Empty(l_rAnswers.m_saTexts);

					// Private handlers are invoked with a null sender, as if the button had been
					// clicked.
					Call(l_fConfig, "bRgCompany_Click");
					string l_sTexts = string.Join("\n", l_rAnswers.m_saTexts);
					Assert.Contains(i_sInfo, l_sTexts);
					Assert.Contains("Mandantenkennung: 'CAFEMUELLE'\nund Startbelegnummer: 3\n", l_sTexts);
					Assert.Equal("CAFEMUELLE", Get<Label>(l_fConfig, "lRgCompany").Text);
					Assert.Equal("CAFEMUELLE", l_fConfig.m_rConfig.GetCompanyNameByType(eRegisterType.Gastrosoft));
					Assert.Equal(3, l_fConfig.m_rConfig.GetCompanyIdByType(eRegisterType.Gastrosoft));

					// saving: the register's terminal is required
					l_rAnswers.m_saTexts.Clear();
					// The first OK fails because no terminal is selected, and the message is
					// recorded.
					Call(l_fConfig, "bOk_Click");
					Assert.Equal(new[] { "Sie müssen für diese Kasse ein Terminal der Kassensoftware auswählen!" }, l_rAnswers.m_saTexts);
					ComboBox l_cbTerminal = Get<ComboBox>(l_fConfig, "cbTerminal");
					// The drop-down handler fills the terminal list before an entry can be
					// selected.
					Call(l_fConfig, "cbTerminal_DropDown", l_cbTerminal);
					// Index 1 is Theke, the second register terminal, which is read back as
					// terminal ID 2.
					l_cbTerminal.SelectedIndex = 1;
					Call(l_fConfig, "bOk_Click");
					// A successful OK saves and closes fConfig, which leaves it disposed.
					Assert.True(l_fConfig.IsDisposed);
				}
				finally
				{
					CloseLexware();
					xPOS_GS.ClearCache();
				}
			}

			Config l_rRead = new Config();
			Assert.True(l_rRead.Read());
			Assert.Equal("CAFEMUELLE", l_rRead.m_sRg_Company);
			Assert.Equal("CAFEMUELLE", l_rRead.GetCompanyNameByType(eRegisterType.Gastrosoft));
			Assert.Equal(3, l_rRead.GetCompanyIdByType(eRegisterType.Gastrosoft));
			Assert.Equal(2, l_rRead.GetTerminalID());
			Assert.Equal("Theke", l_rRead.m_sRg_Terminal_Name);
			Assert.Equal("F1", l_rRead.m_sLx_Company);
		}

		#endregion

		#region Hilfen

		private static KeyValuePair<string, string> KV(string i_sKey, string i_sValue)
		{
			return new KeyValuePair<string, string>(i_sKey, i_sValue);
		}

		private static void Call(Form i_rForm, string i_sHandler, object i_rSender = null)
		{
			// GetMethod returns null when no such private instance method exists, and the call
			// then ends in a NullReferenceException.
			i_rForm.GetType().GetMethod(i_sHandler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(i_rForm, new object[] { i_rSender, EventArgs.Empty });
		}

		// Answers every message box (Yes where asked, else OK) and notes its text; cancels any other modal dialog.
		private sealed class MessageBoxAnswers : IDisposable
		{
			public List<string> m_saTexts = new List<string>();
			private Timer m_rTimer = new Timer();

			public MessageBoxAnswers()
			{
				// The timer ticks on the UI thread every 50 ms while a modal loop is running, so
				// it can reach boxes opened by the handlers.
				m_rTimer.Interval = 50;
				m_rTimer.Tick += (sender, e) =>
				{
					// OpenForms is copied first because closing a form changes the collection
					// while it is being walked.
					foreach (Form l_rForm in Application.OpenForms.Cast<Form>().ToArray())
					{
						Type l_tForm = l_rForm.GetType();
						// Message boxes are recognised by the class name MessageBoxForm, and their
						// text and buttons are read from its private fields.
						if (l_tForm.Name == "MessageBoxForm")
						{
							m_saTexts.Add((string)l_tForm.GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(l_rForm));
							MessageBoxButtons l_eButtons = (MessageBoxButtons)l_tForm.GetField("msgbox_buttons", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(l_rForm);
							// Setting DialogResult on a modal form closes it, just as clicking the
							// answer would.
							l_rForm.DialogResult = l_eButtons == MessageBoxButtons.YesNo ? DialogResult.Yes : DialogResult.OK;
						}
						else if (l_rForm.Modal)
						{
							// Any other modal dialog is recorded by its title and cancelled, so a
							// test never waits on it.
							m_saTexts.Add("Dialog: " + l_rForm.Text);
							l_rForm.DialogResult = DialogResult.Cancel;
						}
					}
				};
				m_rTimer.Start();
			}

			public void Dispose()
			{
				// Disposing the timer ends the answering, so boxes opened afterwards are left to
				// the user.
				m_rTimer.Dispose();
			}
		}

		private static T Get<T>(Form i_rForm, string i_sName) where T : Control
		{
			// Controls.Find searches nested containers too, and Single throws if the name matches
			// no control or more than one.
			return (T)i_rForm.Controls.Find(i_sName, true).Single();
		}

		// shows the dialog modally and acts on it as the user would once it is shown
		private static DialogResult Run(Form i_rForm, Action i_rAction)
		{
			Exception l_rFailure = null;
			EventHandler l_rShown = null;
			l_rShown = (sender, e) =>
			{
				// The handler removes itself so the action runs only on the first Shown event.
				i_rForm.Shown -= l_rShown;
				try
				{
					i_rAction();
				}
				catch (Exception l_rEx)
				{
					l_rFailure = l_rEx;
					// An exception inside the action closes the dialog with Abort, so the modal
					// loop ends.
					i_rForm.DialogResult = DialogResult.Abort;
				}
			};
			i_rForm.Shown += l_rShown;
			DialogResult l_eResult = i_rForm.ShowDialog();
			// The saved exception is thrown again once ShowDialog has returned, wrapped with the
			// dialog's name.
			if (l_rFailure != null)
				throw new Exception("im Dialog " + i_rForm.Name, l_rFailure);
			return l_eResult;
		}

		#endregion
	}
}
