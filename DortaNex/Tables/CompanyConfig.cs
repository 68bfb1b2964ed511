/*
 * Reads settings from the FK_Config table, where each row holds a name or a numeric lID together
 * with an lState value. GetOption turns the state of a named row into a flag, and GetSerialNo
 * returns the serial-number row. The account getters pass fixed lID values to GetAccountNo, which
 * returns that row's state as an account number. Rows are built as CompanyConfigI through
 * CreateRowInstance.
 */
using DortaNex.SQLAnywhere;

namespace DortaNex.Tables   // FK_Config
{
    internal class CompanyConfig : AbstractTable
    {
        public const string     m_sTableFIRMA           = "FK_Config";

        /// <summary>
        /// These column names are shared with CompanyConfigI, which reads lState through m_sSTATE.
        /// </summary>
        public const string     m_sID                   = "lID";
        public const string     m_sNAME                 = "szName";
        public const string     m_sSTATE                = "lState";

        private const string    m_sNAME_SERIEN_NR       = "fSerienNr";

        /// <summary>
        /// These are lID values of the config rows whose lState holds the account for each payment
        /// type. GetAccountNo finds these rows by lID, not by name.
        /// </summary>
        private const string    m_sID_ACC_EC            = "1200";  // ZK: Zahlung_EC
        private const string    m_sID_ACC_VISA          = "1201";  // ZK: Zahlung_Visa
        private const string    m_sID_ACC_MASTERCARD    = "1202";  // ZK: Zahlung_Eurocard
        private const string    m_sID_ACC_AMEX          = "1203";  // ZK: Zahlung_AmerExpress
        private const string    m_sID_ACC_DINERS        = "1204";  // ZK: Zahlung_Diners
        private const string    m_sID_ACC_CHEQUE        = "1205";  // ZK: Zahlung_Scheck
        private const string    m_sID_ACC_REGISTER_DIFF = "1208";  // ZK: Zahlung_Kassendifferenz



        /// <summary>
        /// Constructor
        /// </summary>
        public CompanyConfig()
            : base(
                  m_sTableFIRMA
            )
        {
       }

        /// <summary>
        /// create row instance
        /// </summary>
        /// <param name="i_saData"></param>
        /// <returns></returns>
        protected override AbstractTableI CreateRowInstance(string[] i_saData)
        {
            return new CompanyConfigI(this, i_saData);
        }

        /// <summary>
        /// Reads an on/off option by its name
        /// </summary>
        /// <param name="i_sNAME"></param>
        /// <param name="i_bDefault"></param>
        /// <returns></returns>
        protected bool GetOption(
            string  i_sNAME
        ,   bool    i_bDefault = false)
        {
            // The row is found by its szName column.
            CompanyConfigI rCompanyConfigI = (CompanyConfigI)GetByField(
                m_sNAME, 
                i_sNAME
            );
            if(rCompanyConfigI != null)
            {
                string sValue = rCompanyConfigI.GetState();
                if(sValue != null && sValue != "")
                {
                    // Only "1" yields true. Any other non-empty state, such as "0", yields false,
                    // while a missing row or an empty or null state falls back to i_bDefault.
                    return sValue == "1";
                }
            }
            return i_bDefault;
        }

        /// <summary>
        /// Serial number option row
        /// </summary>
        /// <returns></returns>
        public CompanyConfigI GetSerialNo()
        {
            // The row is found by its szName value fSerienNr, unlike the account rows, which are
            // found by lID.
            return (CompanyConfigI)GetByField(
                m_sNAME, 
                m_sNAME_SERIEN_NR
            );
        }

        protected string GetAccountNo(string i_sID_ACC)
        {
            CompanyConfigI rCompanyConfigI = (CompanyConfigI)GetByField(
                m_sID,
                i_sID_ACC
            );
            if (rCompanyConfigI != null)
            {
                string sValue = rCompanyConfigI.GetState();
                // "0" is treated like an empty state. E.g. an lState of "1360" is returned as it
                // is, while "0", "" or a missing row give null, which callers have to handle.
                if (
                    sValue != null 
                    && sValue != "" 
                    && sValue != "0"
                    )
                {
                    return sValue;
                }
            }
            return null;
        }

        /// <summary>
        /// Each of these getters differs only in the lID it passes to GetAccountNo.
        /// </summary>
        public string GetAccountNo_EC()
        {
            return GetAccountNo(m_sID_ACC_EC);
        }

        public string GetAccountNo_VISA()
        {
            return GetAccountNo(m_sID_ACC_VISA);
        }

        public string GetAccountNo_MasterCard()
        {
            return GetAccountNo(m_sID_ACC_MASTERCARD);
        }

        public string GetAccountNo_AmEx()
        {
            return GetAccountNo(m_sID_ACC_AMEX);
        }

        public string GetAccountNo_DinersClub()
        {
            return GetAccountNo(m_sID_ACC_DINERS);
        }

        public string GetAccountNo_RegisterDiff()
        {
            return GetAccountNo(m_sID_ACC_REGISTER_DIFF);
        }
    }
}
