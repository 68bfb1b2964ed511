/*
 * Loads and saves the program settings as string values under one HKEY_LOCAL_MACHINE key. Read
 * fills the public fields through SetFields, either from a fresh registry snapshot or from the
 * snapshot cached by an earlier Read. Write stores the fields back and then clears that cache, so
 * the next Read sees the saved state. Booleans are kept as "1"/"0", enums by name, and the three
 * passwords through Encrypt and Decrypt. Company data is stored as one value per eRegisterType,
 * and payment modes as one joined string. The transfer progress values bypass the cache and are
 * read and written directly, apart from Write.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Text;
using Microsoft.Win32;
using DortaNex;
using LorraTra;
using Xlicense;

namespace POS_Lx
{
	// Einstellungen von Lx2Kasse in der Registry: HKEY_LOCAL_MACHINE\SOFTWARE\tornerel_GmbH\Lx2Kasse
	// (Speichern nur als Administrator). Kennwörter werden wie die Lizenzdaten verschleiert abgelegt.
	public class Config
	{
		/// <summary>
		/// Read, Write, ReadState and WriteState all use this path relative to LocalMachine.
		/// </summary>
		private const string m_sREG_KEY = @"SOFTWARE\tornerel_GmbH\Lx2Kasse";

		/// <summary>
		/// These prefixes get the eRegisterType name appended, e.g. Rg_Company_Possoft for
		/// eRegisterType.Possoft.
		/// </summary>
		private const string m_sREG_COMPANY_NAME = "Rg_Company_";
		private const string m_sREG_COMPANY_ID = "Rg_CompanyId_";
		private const string m_sREG_PAYMENT_MODES = "Rg_PaymentModes";
		/// <summary>
		/// Neither Write nor SetFields touches these two progress values, so saving the
		/// configuration does not reset transfer progress.
		/// </summary>
		private const string m_sREG_LAST_TRANSFER_ID = "LastTransferID";
		private const string m_sREG_LAST_ARTICLES_TIME = "LastArticlesTime";

		#region Einstellungen

		// '1' Lexware-Datenbank
		public string m_sLx_DbLoginPassword;
		public string m_sLx_DbUserName;
		public string m_sLx_DbUserPassword;
		public string m_sLx_Company;
		public string m_sLx_Register;
		public string m_sLx_RegisterId;
		public string m_sLx_ArticleGroups;             // kommagetrennte Warengruppen, "0" = alle
		public bool m_bLx_ArticlesOnlyStock;
		public bool m_bLx_ArticlesDeleteInGS;
		public bool m_bLx_CreateRegisterJournal;       // nur per Registry
		public eLexwareText m_eLx_TextName;
		public eLexwareText m_eLx_TextInfo;
		public eLexwareText m_eLx_TextIngredients;
		public bool m_bLx_Cust_MatchcodeInReceipt;
		public bool m_bLx_Cust_No_In_Receipt;
		public string m_sLx_Deposit;
		public string m_sLx_DepositCustFieldNo;
		public string m_sLx_DepositCustFieldName;
		public string m_sLx_DepositBack;
		public string m_sLx_DepositBackCustFieldNo;
		public string m_sLx_DepositBackCustFieldName;
		public string m_sLx_Voucher;
		public string m_sLx_Reg_Stock_No;
		public string m_sLx_Cost_Center;
		public string m_sDebug;                        // nur per Registry, "1" = Debug-Ausgaben

		// '5' Kasse
		public eRegisterType m_eRg_Type;
		public eSQL_Login m_eRg_Sql_Login;
		public string m_sRg_Sql_Host;
		public string m_sRg_Sql_User;
		public string m_sRg_Sql_Password;
		public string m_sRg_Sql_Params;                // nur per Registry
		public string m_sRg_Company;
		public string m_sRg_Terminal_No;
		public string m_sRg_Terminal_Name;
		public bool m_bRg_Prices_Zero_Defgh;
		public bool m_bRg_Btn_Setting_Auto;
		public bool m_bRg_Btn_Setting_Sort;
		public bool m_bRg_Btn_Subcat_Sort;
		public bool m_bRg_Btn_Subcat_Del_Empty;
		public bool m_bRg_Art_Inactive;
		public bool m_bRg_Cust_Inactive;
		public bool m_bRg_Balloon_Tips_Hide;

		// Firma (Belegnummernkreis) und Startbeleg je Kassentyp, Zuordnung der Zahlungsarten
		private Dictionary<eRegisterType, string> m_dcCompanyName = new Dictionary<eRegisterType, string>();
		private Dictionary<eRegisterType, string> m_dcCompanyId = new Dictionary<eRegisterType, string>();
		private Dictionary<string, string> m_dcPaymentModes;

		// zuletzt aus der Registry gelesene Werte
		private Dictionary<string, string> m_dcCache;

		#endregion

		#region Lesen / Schreiben

		/// <summary>
		/// Makes the next Read go back to the registry instead of reusing the last snapshot.
		/// </summary>
		public void ClearCache()
		{
			m_dcCache = null;
		}

		/// <summary>
		/// Returns true when the key existed or a cached snapshot was reused. Returns false when
		/// the key is missing or reading threw, and in both of those cases every field is set to
		/// its default. A missing key leaves the cache null, so each later Read tries the registry
		/// again.
		/// </summary>
		public bool Read()
		{
			if (m_dcCache == null)
			{
				try
				{
					using (RegistryKey l_rKey = Registry.LocalMachine.OpenSubKey(m_sREG_KEY))
					{
						Dictionary<string, string> l_dcValues = new Dictionary<string, string>();
						if (l_rKey != null)
						{
							foreach (string l_sName in l_rKey.GetValueNames())
							{
								// Convert.ToString turns non-string values such as DWORDs into
								// decimal text, so a DWORD 1 still reads as true.
								l_dcValues[l_sName] = Convert.ToString(l_rKey.GetValue(l_sName));
							}
							m_dcCache = l_dcValues;
						}
						// Fields are set even from an empty map, which gives all defaults.
						SetFields(l_dcValues);
						return l_rKey != null;
					}
				}
				catch (Exception)
				{
					SetFields(new Dictionary<string, string>());
					return false;
				}
			}
			// The cached path does not touch the registry and always reports success.
			SetFields(m_dcCache);
			return true;
		}

		/// <summary>
		/// Maps the name/value snapshot onto the fields. A missing name gives null for strings,
		/// false for booleans and the listed default for enums.
		/// </summary>
		private void SetFields(Dictionary<string, string> i_dcValues)
		{
			Func<string, string> l_Get = l_sName => i_dcValues.ContainsKey(l_sName) ? i_dcValues[l_sName] : null;
			// Only the exact text "1" counts as true; "0", "true" or a missing value all give
			// false.
			Func<string, bool> l_GetBool = l_sName => l_Get(l_sName) == "1";

			m_sLx_DbLoginPassword = Decrypt(l_Get("Lx_DbLoginPassword"));
			m_sLx_DbUserName = l_Get("Lx_DbUserName");
			m_sLx_DbUserPassword = Decrypt(l_Get("Lx_DbUserPassword"));
			m_sLx_Company = l_Get("Lx_Company");
			m_sLx_Register = l_Get("Lx_Register");
			m_sLx_RegisterId = l_Get("Lx_RegisterId");
			m_sLx_ArticleGroups = l_Get("Lx_ArticleGroups");
			m_bLx_ArticlesOnlyStock = l_GetBool("Lx_ArticlesOnlyStock");
			m_bLx_ArticlesDeleteInGS = l_GetBool("Lx_ArticlesDeleteInGS");
			m_bLx_CreateRegisterJournal = l_GetBool("Lx_CreateRegisterJournal");
			// A stored name that does not parse falls back to the given default, e.g. a missing
			// Lx_TextName gives eLt_Txt_Bez1k.
			m_eLx_TextName = GetEnum(l_Get("Lx_TextName"), eLexwareText.eLt_Txt_Bez1k);
			m_eLx_TextInfo = GetEnum(l_Get("Lx_TextInfo"), eLexwareText.eLt_NoUse);
			m_eLx_TextIngredients = GetEnum(l_Get("Lx_TextIngredients"), eLexwareText.eLt_NoUse);
			m_bLx_Cust_MatchcodeInReceipt = l_GetBool("Lx_Cust_MatchcodeInReceipt");
			m_bLx_Cust_No_In_Receipt = l_GetBool("Lx_Cust_No_In_Receipt");
			m_sLx_Deposit = l_Get("Lx_Deposit");
			m_sLx_DepositCustFieldNo = l_Get("Lx_DepositCustFieldNo");
			m_sLx_DepositCustFieldName = l_Get("Lx_DepositCustFieldName");
			m_sLx_DepositBack = l_Get("Lx_DepositBack");
			m_sLx_DepositBackCustFieldNo = l_Get("Lx_DepositBackCustFieldNo");
			m_sLx_DepositBackCustFieldName = l_Get("Lx_DepositBackCustFieldName");
			m_sLx_Voucher = l_Get("Lx_Voucher");
			m_sLx_Reg_Stock_No = l_Get("Lx_Reg_Stock_No");
			m_sLx_Cost_Center = l_Get("Lx_Cost_Center");
			m_sDebug = l_Get("Debug");

			m_eRg_Type = GetEnum(l_Get("Rg_Type"), eRegisterType.Possoft);
			m_eRg_Sql_Login = GetEnum(l_Get("Rg_Sql_Login"), eSQL_Login.Win);
			m_sRg_Sql_Host = l_Get("Rg_Sql_Host");
			m_sRg_Sql_User = l_Get("Rg_Sql_User");
			m_sRg_Sql_Password = Decrypt(l_Get("Rg_Sql_Password"));
			m_sRg_Sql_Params = l_Get("Rg_Sql_Params");
			m_sRg_Company = l_Get("Rg_Company");
			m_sRg_Terminal_No = l_Get("Rg_Terminal_No");
			m_sRg_Terminal_Name = l_Get("Rg_Terminal_Name");
			m_bRg_Prices_Zero_Defgh = l_GetBool("Rg_Prices_Zero_Defgh");
			m_bRg_Btn_Setting_Auto = l_GetBool("Rg_Btn_Setting_Auto");
			m_bRg_Btn_Setting_Sort = l_GetBool("Rg_Btn_Setting_Sort");
			m_bRg_Btn_Subcat_Sort = l_GetBool("Rg_Btn_Subcat_Sort");
			m_bRg_Btn_Subcat_Del_Empty = l_GetBool("Rg_Btn_Subcat_Del_Empty");
			m_bRg_Art_Inactive = l_GetBool("Rg_Art_Inactive");
			m_bRg_Cust_Inactive = l_GetBool("Rg_Cust_Inactive");
			m_bRg_Balloon_Tips_Hide = l_GetBool("Rg_Balloon_Tips_Hide");

			// Clearing first drops entries left from an earlier Read for types that no longer have
			// a stored value.
			m_dcCompanyName.Clear();
			m_dcCompanyId.Clear();
			foreach (eRegisterType l_eType in Enum.GetValues(typeof(eRegisterType)))
			{
				// Only types with a stored value get an entry, so for the rest
				// GetCompanyNameByType returns null and GetCompanyIdByType returns -1.
				if (l_Get(m_sREG_COMPANY_NAME + l_eType) != null)
					m_dcCompanyName[l_eType] = l_Get(m_sREG_COMPANY_NAME + l_eType);
				if (l_Get(m_sREG_COMPANY_ID + l_eType) != null)
					m_dcCompanyId[l_eType] = l_Get(m_sREG_COMPANY_ID + l_eType);
			}

			// "Kasse=Lexware;Kasse=Lexware"
			m_dcPaymentModes = null;
			string l_sPaymentModes = l_Get(m_sREG_PAYMENT_MODES);
			if (!string.IsNullOrEmpty(l_sPaymentModes))
			{
				m_dcPaymentModes = new Dictionary<string, string>();
				foreach (string l_sPair in l_sPaymentModes.Split(';'))
				{
					// For example, "Bar=1;Karte=2" becomes {Bar:1, Karte:2}. A pair like "A" or
					// "A=B=C" does not split into exactly two parts and is skipped, and a repeated
					// key keeps its last value.
					string[] l_saPair = l_sPair.Split('=');
					if (l_saPair.Length == 2)
						m_dcPaymentModes[l_saPair[0]] = l_saPair[1];
				}
			}
		}

		// false + Meldung: Fehler; false ohne Meldung: keine Rechte (fConfig verlangt dann den Administrator)
		public bool Write(out string o_sMessage)
		{
			o_sMessage = null;
			try
			{
				// CreateSubKey opens the key for writing and creates it if needed; missing rights
				// show up as one of the first two catch types.
				using (RegistryKey l_rKey = Registry.LocalMachine.CreateSubKey(m_sREG_KEY))
				{
					// Passwords pass through Encrypt first; a null password deletes the stored
					// value.
					SetValue(l_rKey, "Lx_DbLoginPassword", Encrypt(m_sLx_DbLoginPassword));
					SetValue(l_rKey, "Lx_DbUserName", m_sLx_DbUserName);
					SetValue(l_rKey, "Lx_DbUserPassword", Encrypt(m_sLx_DbUserPassword));
					SetValue(l_rKey, "Lx_Company", m_sLx_Company);
					SetValue(l_rKey, "Lx_Register", m_sLx_Register);
					SetValue(l_rKey, "Lx_RegisterId", m_sLx_RegisterId);
					SetValue(l_rKey, "Lx_ArticleGroups", m_sLx_ArticleGroups);
					SetValue(l_rKey, "Lx_ArticlesOnlyStock", m_bLx_ArticlesOnlyStock);
					SetValue(l_rKey, "Lx_ArticlesDeleteInGS", m_bLx_ArticlesDeleteInGS);
					// Enums are stored by name, the form GetEnum parses back.
					SetValue(l_rKey, "Lx_TextName", m_eLx_TextName.ToString());
					SetValue(l_rKey, "Lx_TextInfo", m_eLx_TextInfo.ToString());
					SetValue(l_rKey, "Lx_TextIngredients", m_eLx_TextIngredients.ToString());
					SetValue(l_rKey, "Lx_Cust_MatchcodeInReceipt", m_bLx_Cust_MatchcodeInReceipt);
					SetValue(l_rKey, "Lx_Cust_No_In_Receipt", m_bLx_Cust_No_In_Receipt);
					SetValue(l_rKey, "Lx_Deposit", m_sLx_Deposit);
					SetValue(l_rKey, "Lx_DepositCustFieldNo", m_sLx_DepositCustFieldNo);
					SetValue(l_rKey, "Lx_DepositCustFieldName", m_sLx_DepositCustFieldName);
					SetValue(l_rKey, "Lx_DepositBack", m_sLx_DepositBack);
					SetValue(l_rKey, "Lx_DepositBackCustFieldNo", m_sLx_DepositBackCustFieldNo);
					SetValue(l_rKey, "Lx_DepositBackCustFieldName", m_sLx_DepositBackCustFieldName);
					SetValue(l_rKey, "Lx_Voucher", m_sLx_Voucher);
					SetValue(l_rKey, "Lx_Reg_Stock_No", m_sLx_Reg_Stock_No);
					// Lx_CreateRegisterJournal, Debug and Rg_Sql_Params are not written here, so
					// values set directly in the registry survive a save.
					SetValue(l_rKey, "Lx_Cost_Center", m_sLx_Cost_Center);

					SetValue(l_rKey, "Rg_Type", m_eRg_Type.ToString());
					SetValue(l_rKey, "Rg_Sql_Login", m_eRg_Sql_Login.ToString());
					SetValue(l_rKey, "Rg_Sql_Host", m_sRg_Sql_Host);
					SetValue(l_rKey, "Rg_Sql_User", m_sRg_Sql_User);
					SetValue(l_rKey, "Rg_Sql_Password", Encrypt(m_sRg_Sql_Password));
					SetValue(l_rKey, "Rg_Company", m_sRg_Company);
					SetValue(l_rKey, "Rg_Terminal_No", m_sRg_Terminal_No);
					SetValue(l_rKey, "Rg_Terminal_Name", m_sRg_Terminal_Name);
					SetValue(l_rKey, "Rg_Prices_Zero_Defgh", m_bRg_Prices_Zero_Defgh);
					SetValue(l_rKey, "Rg_Btn_Setting_Auto", m_bRg_Btn_Setting_Auto);
					SetValue(l_rKey, "Rg_Btn_Setting_Sort", m_bRg_Btn_Setting_Sort);
					SetValue(l_rKey, "Rg_Btn_Subcat_Sort", m_bRg_Btn_Subcat_Sort);
					SetValue(l_rKey, "Rg_Btn_Subcat_Del_Empty", m_bRg_Btn_Subcat_Del_Empty);
					SetValue(l_rKey, "Rg_Art_Inactive", m_bRg_Art_Inactive);
					SetValue(l_rKey, "Rg_Cust_Inactive", m_bRg_Cust_Inactive);
					SetValue(l_rKey, "Rg_Balloon_Tips_Hide", m_bRg_Balloon_Tips_Hide);

					foreach (eRegisterType l_eType in Enum.GetValues(typeof(eRegisterType)))
					{
						// A type without an entry, or one set to null, has its value deleted
						// instead of written empty.
						SetValue(l_rKey, m_sREG_COMPANY_NAME + l_eType, m_dcCompanyName.ContainsKey(l_eType) ? m_dcCompanyName[l_eType] : null);
						SetValue(l_rKey, m_sREG_COMPANY_ID + l_eType, m_dcCompanyId.ContainsKey(l_eType) ? m_dcCompanyId[l_eType] : null);
					}

					string l_sPaymentModes = null;
					// An empty map is written as null, which deletes the value, so after the next
					// Read it comes back as null rather than empty.
					if (m_dcPaymentModes != null && m_dcPaymentModes.Count > 0)
						l_sPaymentModes = string.Join(";", m_dcPaymentModes.Select(l_kv => l_kv.Key + "=" + l_kv.Value).ToArray());
					SetValue(l_rKey, m_sREG_PAYMENT_MODES, l_sPaymentModes);
				}
			}
			catch (UnauthorizedAccessException)
			{
				return false;
			}
			catch (SecurityException)
			{
				return false;
			}
			catch (Exception e)
			{
				o_sMessage = "Fehler beim Speichern der Konfiguration:\n" + e.Message;
				return false;
			}
			// This is reached only on success, so the next Read rereads what was just saved.
			ClearCache();
			return true;
		}

		/// <summary>
		/// Booleans become "1" or "0", the form that l_GetBool tests for.
		/// </summary>
		private static void SetValue(RegistryKey i_rKey, string i_sName, bool i_bValue)
		{
			i_rKey.SetValue(i_sName, i_bValue ? "1" : "0");
		}

		private static void SetValue(RegistryKey i_rKey, string i_sName, string i_sValue)
		{
			// Null deletes the value; passing false avoids an exception when the value is already
			// absent.
			if (i_sValue == null)
				i_rKey.DeleteValue(i_sName, false);
			else
				i_rKey.SetValue(i_sName, i_sValue);
		}

		/// <summary>
		/// Uses the case-sensitive Enum.TryParse, so a stored name must match exactly; null or
		/// unparsable text gives the default.
		/// </summary>
		private static T GetEnum<T>(string i_sValue, T i_eDefault) where T : struct
		{
			T l_eValue;
			if (i_sValue != null && Enum.TryParse(i_sValue, out l_eValue))
				return l_eValue;
			return i_eDefault;
		}

		// Gegenstück zu Dalratra.PseudoDecrypt
		private static string Encrypt(string i_sSource)
		{
			// Null passes through, so SetValue deletes the value instead of storing anything.
			if (i_sSource == null)
				return null;
			// Reverses the characters, turns their UTF-8 bytes into text through
			// Dalratra.GetByteString, then reverses that text. Decrypt hands the stored text to
			// Dalratra.PseudoDecrypt.
			i_sSource = new string(i_sSource.ToCharArray().Reverse().ToArray());
			i_sSource = Dalratra.GetByteString(new UTF8Encoding().GetBytes(i_sSource));
			return new string(i_sSource.ToCharArray().Reverse().ToArray());
		}

		private static string Decrypt(string i_sSource)
		{
			if (i_sSource == null)
				return null;
			return Dalratra.PseudoDecrypt(i_sSource);
		}

		#endregion

		#region Zahlungsarten, Firma je Kassentyp

		// Zahlungsart der Kasse -> Zahlungsart Lexware, null = keine Zuordnung
		public Dictionary<string, string> GetPaymentModes()
		{
			// Returns a copy, so a caller can edit it without changing the config until it is
			// passed to SetPaymentModes, which copies again.
			if (m_dcPaymentModes == null)
				return null;
			return new Dictionary<string, string>(m_dcPaymentModes);
		}

		public void SetPaymentModes(Dictionary<string, string> i_dcPaymentModes)
		{
			m_dcPaymentModes = i_dcPaymentModes == null ? null : new Dictionary<string, string>(i_dcPaymentModes);
		}

		// Firma (Belegnummernkreis) der Kasse, null = nicht gesetzt
		public string GetCompanyNameByType(eRegisterType i_eType)
		{
			return m_dcCompanyName.ContainsKey(i_eType) ? m_dcCompanyName[i_eType] : null;
		}

		public void SetCompanyNameByType(eRegisterType i_eType, string i_sName)
		{
			// A null name is stored as is and later makes Write delete the registry value.
			m_dcCompanyName[i_eType] = i_sName;
		}

		// Startbeleg: ab dem nachfolgenden Beleg wird übernommen, < 0 = ungültig
		public long GetCompanyIdByType(eRegisterType i_eType)
		{
			long l_lId;
			// A missing or non-numeric entry gives -1, e.g. "abc" gives -1 and "120" gives 120.
			if (m_dcCompanyId.ContainsKey(i_eType) && long.TryParse(m_dcCompanyId[i_eType], out l_lId))
				return l_lId;
			return -1;
		}

		public void SetCompanyIdByType(eRegisterType i_eType, int i_iId)
		{
			// Stored as decimal text, the form GetCompanyIdByType parses; it reaches the registry
			// only on the next Write.
			m_dcCompanyId[i_eType] = i_iId.ToString();
		}

		#endregion

		#region Terminal, Pfand-Freifelder

		// < 1 = ungültig
		public int GetTerminalID()
		{
			int l_iId;
			// Null or non-numeric text gives -1; a stored "0" or a negative number is returned
			// unchanged.
			if (int.TryParse(m_sRg_Terminal_No, out l_iId))
				return l_iId;
			return -1;
		}

		// 0 = kein Freifeld, 1..6 = Freifeld, -1 = ungültig
		public int GetDepositCustomFieldIndex()
		{
			return GetCustomFieldIndex(m_sLx_DepositCustFieldNo);
		}

		public int GetDepositBackCustomFieldIndex()
		{
			return GetCustomFieldIndex(m_sLx_DepositBackCustFieldNo);
		}

		/// <summary>
		/// Empty means no field (0), a number is returned as parsed, and other text gives -1. For
		/// example, "" gives 0, "3" gives 3 and "x" gives -1.
		/// </summary>
		private static int GetCustomFieldIndex(string i_sFieldNo)
		{
			if (string.IsNullOrEmpty(i_sFieldNo))
				return 0;
			int l_iIndex;
			if (int.TryParse(i_sFieldNo, out l_iIndex))
				return l_iIndex;
			return -1;
		}

		#endregion

		#region Stand der Übernahme

		// Letzter übertragener Beleg, -1 = keiner
		public int ReadLastTransferID()
		{
			int l_iId;
			// Reads the registry on every call, not the cache; a missing key, a missing value or
			// non-numeric text all give -1.
			if (int.TryParse(ReadState(m_sREG_LAST_TRANSFER_ID), out l_iId))
				return l_iId;
			return -1;
		}

		/// <summary>
		/// Stores the ID text unchecked; null deletes the value, which ReadLastTransferID then
		/// reports as -1.
		/// </summary>
		public void WriteLastTransferID(string i_sReceiptID)
		{
			WriteState(m_sREG_LAST_TRANSFER_ID, i_sReceiptID);
		}

		// Zeitpunkt (UTC-Ticks) des letzten Artikelimports, -1 = keiner
		public long ReadLastArticlesTime()
		{
			long l_lTicks;
			if (long.TryParse(ReadState(m_sREG_LAST_ARTICLES_TIME), out l_lTicks))
				return l_lTicks;
			return -1;
		}

		public void WriteLastArticlesTime(string i_sTicks)
		{
			// The ticks arrive as text and are stored unchecked; text that does not parse reads
			// back as -1.
			WriteState(m_sREG_LAST_ARTICLES_TIME, i_sTicks);
		}

		/// <summary>
		/// Any exception is swallowed and reported like a missing key, as null.
		/// </summary>
		private static string ReadState(string i_sName)
		{
			try
			{
				using (RegistryKey l_rKey = Registry.LocalMachine.OpenSubKey(m_sREG_KEY))
				{
					if (l_rKey != null)
						return Convert.ToString(l_rKey.GetValue(i_sName));
				}
			}
			catch (Exception) { }
			return null;
		}

		// ohne Schreibrechte bleibt der Stand ungespeichert: die Übernahme beginnt dann wieder beim Startbeleg bzw. ist vollständig
		private static void WriteState(string i_sName, string i_sValue)
		{
			try
			{
				using (RegistryKey l_rKey = Registry.LocalMachine.CreateSubKey(m_sREG_KEY))
				{
					SetValue(l_rKey, i_sName, i_sValue);
				}
			}
			catch (Exception) { }
		}

		#endregion
	}
}
