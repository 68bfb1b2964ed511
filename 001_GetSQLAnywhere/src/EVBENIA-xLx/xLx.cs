using System;
using System.Collections.Generic;
using System.Globalization;

namespace DortaNex
{
	public static partial class xLx
	{
		#region Einstellungen

		private static int m_iDepositCustomFieldIndex = 0;
		private static int m_iDepositBackCustomFieldIndex = 0;
		private static string m_sCostCenterId = null;
		private static bool m_bCreateRegisterJournal = false;
		private static bool m_bArticlesOnlyStock = false;
		private static string m_sRegisterNo = null;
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
			return i_sNumber.Replace(',', '.');
		}
		public static decimal String2Decimal(string i_sNumber)
		{
			decimal l_dNumber;
			decimal.TryParse(String2String(i_sNumber ?? ""), NumberStyles.Number, CultureInfo.InvariantCulture, out l_dNumber);
			return l_dNumber;
		}
		// i_iRoundDigits = -1: nicht runden
		public static string Decimal2String(decimal i_dNumber, int i_iRoundDigits = 2)
		{
			if (i_iRoundDigits >= 0)
			{
				i_dNumber = Math.Round(i_dNumber, i_iRoundDigits);
			}
			return i_dNumber.ToString(CultureInfo.InvariantCulture);
		}
		public static decimal AddVAT(decimal i_dNumber, decimal i_dVat, bool i_bRound)
		{
			i_dNumber = i_dNumber * (decimal.One + i_dVat / 100M);
			if (i_bRound)
			{
				i_dNumber = Math.Round(i_dNumber, 2);
			}
			return i_dNumber;
		}
		public static string GetDate()
		{
			return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		}

		#endregion

		#region Verbindung (Issue: Lexware database access)

		private const string m_sTODO_DB = "Lexware database access: DortaNex.SQLAnywhere, the xLx connection members and the SQL Anywhere stand-in";

		public static string LxGetProgramPath() { throw new NotImplementedException(m_sTODO_DB); }
		public static bool LxRunningBackupDB() { throw new NotImplementedException(m_sTODO_DB); }
		public static void SetLX_VERSION_YEAR(string i_sYear) { throw new NotImplementedException(m_sTODO_DB); }
		public static bool LxHasDbLoginPassword() { throw new NotImplementedException(m_sTODO_DB); }
		public static string LxEncryptLoginPassword(string i_sPassword) { throw new NotImplementedException(m_sTODO_DB); }
		public static void LxSetDbLoginPassword(string i_sEncryptedPassword) { throw new NotImplementedException(m_sTODO_DB); }
		public static void LxSetDbUser(string i_sUserName, string i_sEncryptedPassword) { throw new NotImplementedException(m_sTODO_DB); }
		public static void LxResetDbCredentials() { throw new NotImplementedException(m_sTODO_DB); }
		public static KeyValuePair<string, string>[] GetCompanies() { throw new NotImplementedException(m_sTODO_DB); }
		public static bool SetLXG_FIRMA(string i_sCompany) { throw new NotImplementedException(m_sTODO_DB); }
		public static string GetLXG_FIRMA() { throw new NotImplementedException(m_sTODO_DB); }
		public static void LxIsDBAlive() { throw new NotImplementedException(m_sTODO_DB); }
		public static bool LxIsVersíonSupported() { throw new NotImplementedException(m_sTODO_DB); }
		public static string LxGetDBVersion(out string o_sDbVersion) { throw new NotImplementedException(m_sTODO_DB); }
		public static int GetLX_DB_VERSION_INT() { throw new NotImplementedException(m_sTODO_DB); }
		public static string LxGetCompanyName() { throw new NotImplementedException(m_sTODO_DB); }
		public static void ClearCache() { throw new NotImplementedException(m_sTODO_DB); }
		public static void CloseDBConnection() { throw new NotImplementedException(m_sTODO_DB); }
		public static string C_GetCurrency() { throw new NotImplementedException(m_sTODO_DB); }
		public static bool C_HasGrossPrices() { throw new NotImplementedException(m_sTODO_DB); }
		public static bool DocumentExistsByID(string i_sID) { throw new NotImplementedException(m_sTODO_DB); }
		public static bool StockJournalExistsByID(string i_sID) { throw new NotImplementedException(m_sTODO_DB); }
		public static void SetIDNextOrder(string i_sID) { throw new NotImplementedException(m_sTODO_DB); }
		public static KeyValuePair<string, string> GetIDNextSupplier() { throw new NotImplementedException(m_sTODO_DB); }
		public static void SetIDNextSupplier(string i_sID) { throw new NotImplementedException(m_sTODO_DB); }
		public static string SupplierGetITScopeSupplierNo() { throw new NotImplementedException(m_sTODO_DB); }
		public static void SetStockId2018(string i_sStockId) { throw new NotImplementedException(m_sTODO_DB); }
		public static string GetStockId2018() { throw new NotImplementedException(m_sTODO_DB); }

		#endregion
	}
}
