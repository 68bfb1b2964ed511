/*
 * Maps the FK_Auftrag table to receipt rows whose AuftragsKennung equals m_sKENNUNG_KASSENBELEG,
 * optionally narrowed further to rows whose szFremdBelegNr starts with a company identifier. The
 * constructors build the WHERE list in m_saTableWHERE. Lookups go through the base GetByField with
 * one of the column name constants, and each fetched row is wrapped as a ReceiptI by
 * CreateRowInstance. Insert picks the next free AuftragsNr across all receipt rows and writes one
 * row whose key and value arrays are matched by position. It calls Refresh(false) after each
 * insert attempt.
 */
using DortaNex.SQLAnywhere;

namespace DortaNex.Tables  // FK_Auftrag (Kassenbelege)
{
    internal class Receipt : AbstractTable
    {
        /// <summary>
        /// Table name passed to the base class; Insert also uses it directly for the maximum-number
        /// query and the row insert.
        /// </summary>
        private const string    m_sTableAUFTRAG             = "FK_Auftrag";

        /// <summary>
        /// AuftragsKennung der Kassenbelege
        /// </summary>
        public const string     m_sKENNUNG_KASSENBELEG      = "16";

        /// <summary>
        /// Column names of FK_Auftrag. Insert lists them as keys in the same order as its value
        /// array, so a column added here must be added to both arrays at the same position.
        /// </summary>
        public const string     m_sAUFTRAGS_NR              = "AuftragsNr";
        public const string     m_sAUFTRAGS_KENNUNG         = "AuftragsKennung";
        public const string     m_sDATUM_ERFASSUNG          = "Datum_erfassung";
        public const string     m_sKUNDEN_NR                = "KundenNr";
        public const string     m_sKUNDEN_MATCHCODE         = "KundenMatchcode";
        public const string     m_sSUMMEN_NETTO             = "Summen_netto_haupt";
        public const string     m_sSUMMEN_BRUTTO            = "Summen_brutto_haupt";
        public const string     m_sSUMMEN_UST               = "Summen_ust_gesamt";
        public const string     m_sSUMMEN_GESAMT            = "Summen_gesamt";
        public const string     m_sSUMMEN_GEGEBEN           = "dftSummen_Gegeben";
        public const string     m_sBRUTTO                   = "bKonditionen_ist_brutto";
        public const string     m_sWAEHRUNG                 = "Konditionen_Waehrung";
        public const string     m_sZAHLUNGSART              = "Konditionen_Zahlungsart";
        public const string     m_sFORDERUNGSKONTO          = "Kontierung_Forderungskonto";
        public const string     m_sKOSTENSTELLE             = "lKostenstelleID";
        public const string     m_sBEARBEITER               = "szBearbeiter";
        public const string     m_sKASSEN_NR                = "szKassenNr";
        public const string     m_sFREMD_BELEG_NR           = "szFremdBelegNr";
        public const string     m_sFREMD_BELEG_NR_STORNO    = "szFremdBelegNrStorno";

        /// <summary>
        /// Constructor: alle Kassenbelege
        /// </summary>
        public Receipt()
            : base(m_sTableAUFTRAG)
        {
            // Every query on this instance is limited to rows with this AuftragsKennung, quoted as
            // a string literal.
            m_saTableWHERE = new string[]
            {
                m_sAUFTRAGS_KENNUNG + "='" + m_sKENNUNG_KASSENBELEG + "'"
            };
        }

        /// <summary>
        /// Constructor: Kassenbelege einer Kassenfirma (ihre Fremdbeleg-Nr. beginnt mit der Kennung der Firma)
        /// </summary>
        /// <param name="i_sCompanyIdentifier"></param>
        public Receipt(string i_sCompanyIdentifier)
            : this()
        {
            // this() has already run and set the Kennung filter, so element 0 can be copied before
            // the array is replaced. The result holds two conditions: the Kennung and a LIKE
            // prefix match on szFremdBelegNr. A null identifier becomes an empty string before
            // SqlText.Escape is applied.
            m_saTableWHERE = new string[]
            {
                m_saTableWHERE[0]
            ,   m_sFREMD_BELEG_NR + " LIKE '" + SqlText.Escape(i_sCompanyIdentifier ?? "") + "%'"
            };
        }

        /// <summary>
        /// create row instance
        /// </summary>
        /// <param name="i_saData"></param>
        /// <returns></returns>
        protected override AbstractTableI CreateRowInstance(string[] i_saData)
        {
            // The base class calls this for each fetched row, so lookups on this table yield
            // ReceiptI objects and the casts in the lookup methods below hold.
            return new ReceiptI(this, i_saData);
        }

        /// <summary>
        /// Kassenbeleg mit der Belegnummer
        /// </summary>
        /// <param name="i_sReceiptNo"></param>
        /// <returns></returns>
        public ReceiptI GetByReceiptNo(string i_sReceiptNo)
        {
            // Insert treats a null result from this lookup as a free receipt number.
            return (ReceiptI)GetByField(m_sAUFTRAGS_NR, i_sReceiptNo);
        }

        /// <summary>
        /// Kassenbeleg mit der Belegnummer der Kasse (Fremdbeleg-Nr.)
        /// </summary>
        /// <param name="i_sForeignID"></param>
        /// <returns></returns>
        public ReceiptI GetByForeignID(string i_sForeignID)
        {
            // Matches on the cash register's own number (szFremdBelegNr) rather than on
            // AuftragsNr.
            return (ReceiptI)GetByField(m_sFREMD_BELEG_NR, i_sForeignID);
        }

        /// <summary>
        /// Insert new receipt, returns its receipt no. or null
        /// </summary>
        public string Insert(
            string  i_sDate
        ,   string  i_sCustomerNo
        ,   string  i_sCustomerMatchcode
        ,   string  i_sSumNet
        ,   string  i_sSumGross
        ,   string  i_sSumVAT
        ,   string  i_sMoneyGiven
        ,   string  i_sPaymentMode
        ,   string  i_sAccountNo
        ,   string  i_sCostCenterId
        ,   string  i_sCashier
        ,   string  i_sRegisterNo
        ,   string  i_sForeignID
        ,   string  i_sForeignIDCanceled
        )
        {
            // Stays null unless an insert succeeds, so a null return means every tried number was
            // taken or its insert failed.
            string  sReceiptNo  = null;
            Receipt rT_All      = new Receipt();    // Belegnummern über alle Kassenbelege, nicht nur die der Firma
            // Starts one above the highest AuftragsNr among the rows matched by the unfiltered
            // filter. For example, a maximum of 41 gives 42.
            int     nNo         = SQLAnywhereQuerys.GetMaxID(m_sTableAUFTRAG, m_sAUFTRAGS_NR, rT_All.m_saTableWHERE) + 1;
            // If the maximum plus one is below 1, numbering starts at 1.
            if (nNo < 1)
            {
                nNo = 1;
            }
            // At most 100 consecutive numbers are tried. For example, starting at 42 with 42 and
            // 43 already present, the row is written as 44. nNo advances both when a number is
            // taken and when its insert fails.
            for (int i = 0; i < 100; i++)
            {
                string sNo = nNo.ToString();
                // The check runs against the unfiltered rT_All, so a number already used by
                // another company's receipts is not reused.
                if (rT_All.GetByReceiptNo(sNo) == null)
                {
                    string[] saKeys = new string[]
                    {
                        m_sAUFTRAGS_NR
                    ,   m_sAUFTRAGS_KENNUNG
                    ,   m_sDATUM_ERFASSUNG
                    ,   m_sKUNDEN_NR
                    ,   m_sKUNDEN_MATCHCODE
                    ,   m_sSUMMEN_NETTO
                    ,   m_sSUMMEN_BRUTTO
                    ,   m_sSUMMEN_UST
                    ,   m_sSUMMEN_GESAMT
                    ,   m_sSUMMEN_GEGEBEN
                    ,   m_sBRUTTO
                    ,   m_sWAEHRUNG
                    ,   m_sZAHLUNGSART
                    ,   m_sFORDERUNGSKONTO
                    ,   m_sKOSTENSTELLE
                    ,   m_sBEARBEITER
                    ,   m_sKASSEN_NR
                    ,   m_sFREMD_BELEG_NR
                    ,   m_sFREMD_BELEG_NR_STORNO
                    };
                    // Values line up with saKeys by index. Summen_gesamt also receives the gross
                    // sum, bKonditionen_ist_brutto is fixed to "1", the currency comes from
                    // xLx.C_GetCurrency(), and a null account or cost center is stored as "0".
                    string[] saValues = new string[]
                    {
                        sNo
                    ,   m_sKENNUNG_KASSENBELEG
                    ,   i_sDate
                    ,   i_sCustomerNo
                    ,   i_sCustomerMatchcode
                    ,   i_sSumNet
                    ,   i_sSumGross
                    ,   i_sSumVAT
                    ,   i_sSumGross
                    ,   i_sMoneyGiven
                    ,   "1"
                    ,   xLx.C_GetCurrency()
                    ,   i_sPaymentMode
                    ,   i_sAccountNo ?? "0"
                    ,   i_sCostCenterId ?? "0"
                    ,   i_sCashier
                    ,   i_sRegisterNo
                    ,   i_sForeignID
                    ,   i_sForeignIDCanceled
                    };

                    bool bRet = SQLAnywhereQuerys.RowInsert(m_sTableAUFTRAG, saKeys, saValues);
                    // Called after every attempt, whether or not the insert succeeded.
                    this.Refresh(false);
                    if (bRet == true)
                    {
                        // The number is returned as the same text that was written to AuftragsNr.
                        sReceiptNo = sNo;
                        break;
                    }
                }
                /*
                 * Die nächste versuchen...
                 */
                nNo++;
            }
            return sReceiptNo;
        }
    }
}
