/*
 * Holds the process-wide state of the static xLx class and the helpers its other parts share.
 * Setters store import settings in static fields: deposit, voucher and cost-center choices, the
 * stock filter and the journal flag. Article export and receipt import read these fields later, so
 * the settings must be set first. The connection part finds the client install through the
 * registry and loads its password-encryption library by reflection. It logs on to the main
 * database and then to one company through SetLXG_FIRMA, which keeps that company for version
 * checks and names. Number helpers convert between comma or point text and decimal in invariant
 * culture.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using Microsoft.Win32;
using DortaNex.SQLAnywhere;
using DortaNex.Tables;

namespace DortaNex
{
	public static partial class xLx
	{
		#region Einstellungen

		/// <summary>
		/// Custom-field indexes whose values fill slots 19 and 18 of article rows; 0 until set.
		/// </summary>
		private static int m_iDepositCustomFieldIndex = 0;
		private static int m_iDepositBackCustomFieldIndex = 0;
		/// <summary>
		/// Written into every receipt header; null until set.
		/// </summary>
		private static string m_sCostCenterId = null;
		private static bool m_bCreateRegisterJournal = false;
		/// <summary>
		/// Affects only Product objects built after it is set, because the filter is passed in at
		/// construction.
		/// </summary>
		private static bool m_bArticlesOnlyStock = false;
		/// <summary>
		/// Only GetRegisterNo returns this value; ReceiptInsert takes its register number as a
		/// parameter instead.
		/// </summary>
		private static string m_sRegisterNo = null;
		/// <summary>
		/// With these two unset, ReceiptInsert falls back as described there. A null voucher number
		/// makes voucher positions throw.
		/// </summary>
		private static string m_sDepositArticleNo = null;
		private static string m_sDepositBackArticleNo = null;
		private static string m_sVoucherArticleNo = null;

		public static void SetDepositCustomFieldIndex(int i_iIndex)
		{
			m_iDepositCustomFieldIndex = i_iIndex;
		}
		public static void SetDepositBackCustomFieldIndex(int i_iIndex)
		{
			m_iDepositBackCustomFieldIndex = i_iIndex;
		}
		public static void SetCostCenterId(string i_sId)
		{
			m_sCostCenterId = i_sId;
		}
		public static void SetCreateRegisterJournal(bool i_bCreate)
		{
			m_bCreateRegisterJournal = i_bCreate;
		}
		public static void SetArticlesOnlyStock(bool i_bOnlyStock)
		{
			m_bArticlesOnlyStock = i_bOnlyStock;
		}
		public static void SetRegisterNo(string i_sRegisterNo)
		{
			m_sRegisterNo = i_sRegisterNo;
		}
		public static string GetRegisterNo()
		{
			return m_sRegisterNo;
		}
		public static void SetDepositArticleNo(string i_sArticleNo)
		{
			m_sDepositArticleNo = i_sArticleNo;
		}
		public static void SetDepositBackArticleNo(string i_sArticleNo)
		{
			m_sDepositBackArticleNo = i_sArticleNo;
		}
		public static void SetVoucherArticleNo(string i_sArticleNo)
		{
			m_sVoucherArticleNo = i_sArticleNo;
		}

		#endregion

		#region MessageHandler

		/// <summary>
		/// While this is null, PrintError and LogDebug drop their input without any output.
		/// </summary>
		private static iMessageHandler m_rMessageHandler;
		public static void SetMessageHandler(iMessageHandler i_rMessageHandler)
		{
			m_rMessageHandler = i_rMessageHandler;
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

		// Lexware speichert Zahlen mit Dezimalpunkt
		public static string String2String(string i_sNumber)
		{
			// Turns a decimal comma into a point. It throws on null, unlike String2Decimal, which
			// maps null to "" first.
			return i_sNumber.Replace(',', '.');
		}
		public static decimal String2Decimal(string i_sNumber)
		{
			decimal l_dNumber;
			// The TryParse result is ignored, so a failed parse leaves 0. Example: "12,5" gives
			// 12.5, and "abc" gives 0.
			decimal.TryParse(String2String(i_sNumber ?? ""), NumberStyles.Number, CultureInfo.InvariantCulture, out l_dNumber);
			return l_dNumber;
		}
		// i_iRoundDigits = -1: nicht runden
		public static string Decimal2String(decimal i_dNumber, int i_iRoundDigits = 2)
		{
			// Negative digits skip rounding. Math.Round rounds midpoints to even by default, so
			// 2.345 becomes 2.34 and 2.355 becomes 2.36.
			if (i_iRoundDigits >= 0)
			{
				i_dNumber = Math.Round(i_dNumber, i_iRoundDigits);
			}
			return i_dNumber.ToString(CultureInfo.InvariantCulture);
		}
		public static decimal AddVAT(decimal i_dNumber, decimal i_dVat, bool i_bRound)
		{
			// Example: 10 at rate 7 gives 10 * 1.07 = 10.70. Rounding uses the same
			// midpoint-to-even rule.
			i_dNumber = i_dNumber * (decimal.One + i_dVat / 100M);
			if (i_bRound)
			{
				i_dNumber = Math.Round(i_dNumber, 2);
			}
			return i_dNumber;
		}
		public static string GetDate()
		{
			// Local time, in the same format that ReceiptInsert converts register dates to.
			return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		}

		#endregion

		#region Verbindung

		// Wo das Setup von Lexware seinen Client-Ordner einträgt (mit Lexware.Common.Encryption.dll)
		private const string m_sLX_REGISTRY_KEY = @"HKEY_LOCAL_MACHINE\SOFTWARE\Lexware\Client";
		private const string m_sLX_REGISTRY_PROGRAM_PATH = "ProgramPath";

		// Bibliothek des Lexware-Clients zur Verschlüsselung der Datenbank-Kennwörter
		private const string m_sLX_ENCRYPTION_ASSEMBLY = "Lexware.Common.Encryption";
		private const string m_sLX_ENCRYPTION_CLASS = "Lexware.Common.Encryption.PasswordEncryption";
		private const string m_sLX_ENCRYPTION_METHOD = "EncryptDatabasePassword";

		// Prozess der Lexware Datensicherung
		private const string m_sLX_BACKUP_PROCESS = "LxDatensicherung";

		// Matchcode des Lieferanten ITscope
		private const string m_sITSCOPE_MATCHCODE = "ITSCOPE";

		/// <summary>
		/// Year text from the caller, compared with the database version by LxIsVersionSupported.
		/// </summary>
		private static string m_sLX_VERSION_YEAR = null;
		/// <summary>
		/// The logged-on company. It is null until SetLXG_FIRMA succeeds with a company, and every
		/// SetLXG_FIRMA call resets it first.
		/// </summary>
		private static Company_LXG_I m_rCompany = null;
		private static string m_sStockId2018 = null;

		private static Company_LXG m_rT_Company_LXG = new Company_LXG();
		/// <summary>
		/// Shared by the article, configuration and receipt code for account numbers, currency, the
		/// gross-price mode and number ranges.
		/// </summary>
		private static CompanyOptions m_rT_CompanyOptions = new CompanyOptions();

		// Ordner des Lexware-Clients, null wenn Lexware nicht installiert ist
		public static string LxGetProgramPath()
		{
			try
			{
				// Registry.GetValue returns null when the key or value is missing, and 'as string'
				// also gives null for a value that is not a string.
				return Registry.GetValue(m_sLX_REGISTRY_KEY, m_sLX_REGISTRY_PROGRAM_PATH, null) as string;
			}
			catch (Exception e)
			{
				LogDebug("LxGetProgramPath: " + e.Message);
				return null;
			}
		}

		public static bool LxRunningBackupDB()
		{
			// True while any process with this name is running.
			return Process.GetProcessesByName(m_sLX_BACKUP_PROCESS).Length > 0;
		}

		public static void SetLX_VERSION_YEAR(string i_sYear)
		{
			m_sLX_VERSION_YEAR = i_sYear;
		}

		// true: die Hauptdatenbank verlangt ein Datenbank-Kennwort (Anmeldung ohne wird abgewiesen)
		public static bool LxHasDbLoginPassword()
		{
			try
			{
				// Tries the main database with an empty password; success means no password is
				// needed. Only a refused logon counts as true, and any other error gives false.
				SQLAnywhereConnection.CheckDatabaseConnection(SQLAnywhereConnection.GetConnectionStringMain(""));
				return false;
			}
			catch (Exception e)
			{
				return SQLAnywhereConnection.IsLoginRefused(e);
			}
		}

		// Kennwort so verschlüsselt, wie die Lexware-Datenbank es erwartet; null, wenn die Lexware-Bibliothek fehlt
		public static string LxEncryptLoginPassword(string i_sPassword)
		{
			MethodInfo l_rEncrypt;
			try
			{
				// aus dem Ordner des Lexware-Clients (Program.CurrentDomain_AssemblyResolve)
				Assembly l_rAssembly = Assembly.Load(m_sLX_ENCRYPTION_ASSEMBLY);
				// GetType with true throws when the class is missing, so that case ends in the
				// catch. GetMethod returns null when no overload taking one string exists.
				l_rEncrypt = l_rAssembly.GetType(m_sLX_ENCRYPTION_CLASS, true).GetMethod(m_sLX_ENCRYPTION_METHOD, new Type[] { typeof(string) });
			}
			catch (Exception e)
			{
				LogDebug("LxEncryptLoginPassword: " + e.Message);
				return null;
			}
			if (l_rEncrypt == null)
			{
				return null;
			}
			// Empty input is returned as an empty string without encrypting, but only after the
			// library was found.
			if (string.IsNullOrEmpty(i_sPassword))
			{
				return "";
			}
			// The method is static, so it is invoked with no target object.
			return (string)l_rEncrypt.Invoke(null, new object[] { i_sPassword });
		}

		public static void LxSetDbLoginPassword(string i_sEncryptedPassword)
		{
			SQLAnywhereConnData.SetLoginPassword(i_sEncryptedPassword);
		}

		public static void LxSetDbUser(string i_sUserName, string i_sEncryptedPassword)
		{
			SQLAnywhereConnData.SetUser(i_sUserName, i_sEncryptedPassword);
		}

		public static void LxResetDbCredentials()
		{
			SQLAnywhereConnData.Reset();
		}

		// Mandanten: Key = Ordner (Name der Datenbank), für SetLXG_FIRMA; Value = Name
		public static KeyValuePair<string, string>[] GetCompanies()
		{
			return m_rT_Company_LXG.GetAllPath_Names();
		}

		// Anmeldung an der Hauptdatenbank und, wenn i_sCompany nicht null ist, am Mandanten.
		// false, wenn eine Anmeldung nicht möglich ist (z.B. falsches Kennwort) oder es den Mandanten nicht gibt.
		public static bool SetLXG_FIRMA(string i_sCompany)
		{
			// Clears the company and all cached tables first, so a failed switch leaves no company
			// selected.
			m_rCompany = null;
			ClearCache();

			if (!SQLAnywhereConnection.SetSQLConnectionMain())
			{
				return false;
			}
			if (i_sCompany == null)
			{
				// With a null company only the main database is connected, and m_rCompany stays
				// null.
				return true;
			}

			Company_LXG_I l_rCompany = m_rT_Company_LXG.GetByPath(i_sCompany);
			if (l_rCompany == null)
			{
				LogDebug("SetLXG_FIRMA: Mandant nicht gefunden: " + i_sCompany);
				return false;
			}
			if (!SQLAnywhereConnection.SetSQLConnection(l_rCompany.GetPath()))
			{
				return false;
			}
			m_rCompany = l_rCompany;
			return true;
		}

		public static string GetLXG_FIRMA()
		{
			return m_rCompany != null ? m_rCompany.GetPath() : null;
		}

		// wirft eine Ausnahme, wenn die Datenbank (des Mandanten, sonst die Hauptdatenbank) nicht erreichbar ist
		public static void LxIsDBAlive()
		{
			try
			{
				if (m_rCompany == null)
				{
					// Without a company, the main database is checked with the stored password.
					// With a company, a connection is opened and disposed at once.
					SQLAnywhereConnection.CheckDatabaseConnection(SQLAnywhereConnection.GetConnectionStringMain(SQLAnywhereConnData.m_sSA_LoginPassword));
				}
				else
				{
					SQLAnywhereConnection.Open(false).Dispose();
				}
			}
			catch (Exception e)
			{
				// Every failure is rethrown as a plain Exception carrying the original message.
				// The inner exception is not attached.
				throw new Exception("Lexware-DB CheckDatabaseConnection:\n\n" + e.Message);
			}
		}

		// Version der Datenbank des Mandanten passt zum Lexware-Jahrgang (SetLX_VERSION_YEAR)
		public static bool LxIsVersionSupported()
		{
			int l_iYear;
			// An unparsable year leaves 0, which expects version -2000, so the comparison fails
			// for any parsed version.
			int.TryParse(m_sLX_VERSION_YEAR, out l_iYear);
			// Example: year "2022" expects database version 22.
			return GetLX_DB_VERSION_INT() == l_iYear - 2000;
		}

		public static string LxGetDBVersion(out string o_sDbVersion)
		{
			o_sDbVersion = m_rCompany != null ? m_rCompany.GetDBVersion() : "";
			int l_iVersion = GetLX_DB_VERSION_INT();
			if (l_iVersion < 0)
			{
				return "unbekannt";
			}
			// Adds 2000 back to the two-digit version to show it as a year beside the expected
			// year.
			return "Lexware " + (2000 + l_iVersion).ToString() + ", erwartet: Lexware " + m_sLX_VERSION_YEAR;
		}

		// Jahrgang der Datenbank des Mandanten: erster Teil von szDBVersion (z.B. "22.03.00.0045" -> 22); -1 unbekannt
		public static int GetLX_DB_VERSION_INT()
		{
			int l_iVersion;
			// Returns -1 when no company is selected or when the text before the first dot is not
			// an integer.
			if (m_rCompany == null || !int.TryParse(m_rCompany.GetDBVersion().Split('.')[0], out l_iVersion))
			{
				return -1;
			}
			return l_iVersion;
		}

		public static string LxGetCompanyName()
		{
			return m_rCompany != null ? m_rCompany.GetName() : "";
		}

		// Gelesene Tabellen verwerfen (alle Tabellenklassen)
		public static void ClearCache()
		{
			// SetLXG_FIRMA calls this before connecting, so tables read for a previous company are
			// not reused.
			AbstractTable.RefreshAll();
		}

		public static void CloseDBConnection()
		{
			SQLAnywhereConnection.CloseConnection();
		}

		public static string C_GetCurrency()
		{
			return m_rT_CompanyOptions.GetCurrency();
		}

		public static bool C_HasGrossPrices()
		{
			return m_rT_CompanyOptions.HasGrossPrices();
		}

		public static bool DocumentExistsByID(string i_sID)
		{
			return new Document().GetByID(i_sID) != null;
		}

		public static bool StockJournalExistsByID(string i_sID)
		{
			return new StockJournal().GetByID(i_sID) != null;
		}

		// Nummernkreis der Aufträge hinter die vergebene Nummer setzen
		public static void SetIDNextOrder(string i_sID)
		{
			m_rT_CompanyOptions.SetNumberRangeUsed(CompanyOptions.m_sNAME_NR_AUFTRAG, i_sID);
		}

		// Nummernkreis der Lieferanten: Key = Nummernkreis, Value = nächste Nummer; beide "", wenn der Mandant keinen hat
		public static KeyValuePair<string, string> GetIDNextSupplier()
		{
			CompanyConfigI l_rRange = m_rT_CompanyOptions.GetNumberRange(CompanyOptions.m_sNAME_NR_LIEFERANT);
			if (l_rRange == null)
			{
				return new KeyValuePair<string, string>("", "");
			}
			// The key is the range-name constant itself and the value is the range's current
			// state.
			return new KeyValuePair<string, string>(CompanyOptions.m_sNAME_NR_LIEFERANT, l_rRange.GetState());
		}

		public static void SetIDNextSupplier(string i_sID)
		{
			m_rT_CompanyOptions.SetNumberRangeUsed(CompanyOptions.m_sNAME_NR_LIEFERANT, i_sID);
		}

		// Lieferantennummer von ITscope, null wenn es den Lieferanten nicht gibt
		public static string SupplierGetITScopeSupplierNo()
		{
			SupplierI l_rSupplier = Supplier.GetInstance().GetByMatchcode(m_sITSCOPE_MATCHCODE);
			return l_rSupplier != null ? l_rSupplier.GetSupplierNo() : null;
		}

		public static void SetStockId2018(string i_sStockId)
		{
			m_sStockId2018 = i_sStockId;
		}

		public static string GetStockId2018()
		{
			return m_sStockId2018;
		}

		#endregion
	}
}
