using DortaNex.SQLAnywhere;

namespace DortaNex.Tables   // LX_KONTEN
{
    /// <summary>
    /// Konten der Buchhaltung (Sachkonten und Personenkonten)
    /// </summary>
    internal class AccountsCode : AbstractTable
    {
        /// <summary>
        /// Name of Table
        /// </summary>
        public const string m_sTableKONTEN  = "LX_KONTEN";

        /// <summary>
        /// Column names of LX_KONTEN.
        /// </summary>
        public const string m_sKONTO_NR     = "lKontoNr";
        public const string m_sBEZEICHNUNG  = "szBezeichnung";

        /// <summary>
        /// Constructor
        /// </summary>
        public AccountsCode()
            : base(m_sTableKONTEN)
        {
        }

        /// <summary>
        /// create row instance
        /// </summary>
        /// <param name="i_saData"></param>
        /// <returns></returns>
        protected override AbstractTableI CreateRowInstance(string[] i_saData)
        {
            return new AccountsCodeI(this, i_saData);
        }

        /// <summary>
        /// Goes through GetByField, so a found account stays cached until the next refresh.
        /// </summary>
        public AccountsCodeI GetByAccountNo(string i_sAccountNo)
        {
            return (AccountsCodeI)GetByField(
                m_sKONTO_NR,
                i_sAccountNo
            );
        }

        /// <summary>
        /// Konto anlegen, falls es die Nummer noch nicht gibt
        /// </summary>
        /// <param name="i_sAccountNo"></param>
        /// <param name="i_sName"></param>
        /// <returns></returns>
        public bool Insert(
            string  i_sAccountNo
        ,   string  i_sName
        )
        {
            bool bRet = true;

            // If the number already exists, nothing is written and true is returned. The name is
            // neither compared nor updated.
            if (GetByAccountNo(i_sAccountNo) == null)
            {
                string[] saKeys = new string[]
                {
                    m_sKONTO_NR
                ,   m_sBEZEICHNUNG
                };
                string[] saValues = new string[]
                {
                    i_sAccountNo
                ,   i_sName
                };

                bRet = SQLAnywhereQuerys.RowInsert(m_sTableKONTEN, saKeys, saValues);
                // Refreshed even when the insert failed, so the next lookup queries the database
                // again.
                this.Refresh(false);
            }

            return bRet;
        }
    }
}
