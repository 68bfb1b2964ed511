using System;
using System.Collections.Generic;
using DortaNex;
using LorraTra;

namespace POS_Lx
{
    public class Config
    {
        private const string m_sTODO = "Configuration dialog (fConfig) end to end";

        public string m_sLx_DbLoginPassword;
        public string m_sLx_DbUserName;
        public string m_sLx_DbUserPassword;
        public string m_sLx_Company;
        public string m_sLx_Register;
        public string m_sLx_RegisterId;
        public string m_sLx_ArticleGroups;
        public bool m_bLx_ArticlesOnlyStock;
        public bool m_bLx_ArticlesDeleteInGS;
        public bool m_bLx_CreateRegisterJournal;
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
        public string m_sDebug;
        public eRegisterType m_eRg_Type;
        public eSQL_Login m_eRg_Sql_Login;
        public string m_sRg_Sql_Host;
        public string m_sRg_Sql_User;
        public string m_sRg_Sql_Password;
        public string m_sRg_Sql_Params;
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

        public void ClearCache() { throw new NotImplementedException( m_sTODO ); }
        public bool Read() { throw new NotImplementedException( m_sTODO ); }
        public bool Write(out string o_sMessage) { o_sMessage = null; throw new NotImplementedException( m_sTODO ); }
        public Dictionary<string, string> GetPaymentModes() { throw new NotImplementedException( m_sTODO ); }
        public void SetPaymentModes(Dictionary<string, string> i_dcPaymentModes) { throw new NotImplementedException( m_sTODO ); }
        public string GetCompanyNameByType(eRegisterType i_eType) { throw new NotImplementedException( m_sTODO ); }
        public void SetCompanyNameByType(eRegisterType i_eType, string i_sName) { throw new NotImplementedException( m_sTODO ); }
        public long GetCompanyIdByType(eRegisterType i_eType) { throw new NotImplementedException( m_sTODO ); }
        public void SetCompanyIdByType(eRegisterType i_eType, int i_iId) { throw new NotImplementedException( m_sTODO ); }
        public int GetDepositCustomFieldIndex() { throw new NotImplementedException( m_sTODO ); }
        public int GetDepositBackCustomFieldIndex() { throw new NotImplementedException( m_sTODO ); }
        public int GetTerminalID() { throw new NotImplementedException( m_sTODO ); }
        public int ReadLastTransferID() { throw new NotImplementedException( m_sTODO ); }
        public void WriteLastTransferID(string i_sReceiptID) { throw new NotImplementedException( m_sTODO ); }
        public long ReadLastArticlesTime() { throw new NotImplementedException( m_sTODO ); }
        public void WriteLastArticlesTime(string i_sTicks) { throw new NotImplementedException( m_sTODO ); }
    }
}
