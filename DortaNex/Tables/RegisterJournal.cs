/*
 * Writes cash register journal entries. Insert starts at the id after the table's highest, skips
 * ids already among the loaded rows, and tries up to 100 ids. It refreshes after each insert
 * attempt and reports whether one succeeded. GetById finds a row by id among the loaded rows.
 */
using DortaNex.SQLAnywhere;

namespace DortaNex.Tables  // FK_KassenJournal
{
    internal class RegisterJournal : AbstractTable
    {
        private const string    m_sTableKASSEN_JOURNAL  = "FK_KassenJournal";

        public const string     m_sID                   = "lNr";
        public const string     m_sDATUM                = "tsDatum";
        public const string     m_sKASSEN_NR            = "szKassenNr";
        public const string     m_sAUFTRAGS_NR          = "szAuftragsNr";
        public const string     m_sAUFTRAGS_KENNUNG     = "lAuftragsKennung";
        public const string     m_sZAHLUNGSART          = "lZahlungsart";
        public const string     m_sBETRAG               = "dftBetrag";
        public const string     m_sBESCHREIBUNG         = "szBeschreibung";
        public const string     m_sUSER                 = "szUser";

        /// <summary>
        /// Constructor
        /// </summary>
        public RegisterJournal()
            : base(m_sTableKASSEN_JOURNAL)
        {
        }

        /// <summary>
        /// create row instance
        /// </summary>
        /// <param name="i_saData"></param>
        /// <returns></returns>
        protected override AbstractTableI CreateRowInstance(string[] i_saData)
        {
            return new RegisterJournalI(this, i_saData);
        }

        /// <summary>
        /// Row with the given id
        /// </summary>
        /// <param name="i_sId"></param>
        /// <returns></returns>
        public RegisterJournalI GetById(string i_sId)
        {
            // Searches the loaded rows and returns null when no entry has that id.
            return (RegisterJournalI)GetByField(m_sID, i_sId);
        }

        /// <summary>
        /// Kassenbeleg ins Kassenjournal eintragen
        /// </summary>
        public bool Insert(
            string  i_sDate
        ,   string  i_sRegisterNo
        ,   string  i_sReceiptNo
        ,   string  i_sReceiptType
        ,   string  i_sPaymentMode
        ,   string  i_sAmount
        ,   string  i_sDescription
        ,   string  i_sCashier
        )
        {
            bool    bRet    = false;
            // With 99 as the highest id the first try is 100; an empty table starts at 1.
            int     nId     = SQLAnywhereQuerys.GetMaxID(m_sTableKASSEN_JOURNAL, m_sID) + 1;
            if (nId < 1)
            {
                nId = 1;
            }
            // At most 100 ids are tried. Ids skipped because they exist and ids whose insert
            // failed both use up a try.
            for (int i = 0; i < 100; i++)
            {
                string sId = nId.ToString();
                // An id already present in the loaded rows is passed over without an insert, and
                // the loop moves to the next one.
                if (GetById(sId) == null)
                {
                    string[] saKeys = new string[]
                    {
                        m_sID
                    ,   m_sDATUM
                    ,   m_sKASSEN_NR
                    ,   m_sAUFTRAGS_NR
                    ,   m_sAUFTRAGS_KENNUNG
                    ,   m_sZAHLUNGSART
                    ,   m_sBETRAG
                    ,   m_sBESCHREIBUNG
                    ,   m_sUSER
                    };
                    // The caller's values are written as given, in the same order as saKeys; only
                    // the id is generated here.
                    string[] saValues = new string[]
                    {
                        sId
                    ,   i_sDate
                    ,   i_sRegisterNo
                    ,   i_sReceiptNo
                    ,   i_sReceiptType
                    ,   i_sPaymentMode
                    ,   i_sAmount
                    ,   i_sDescription
                    ,   i_sCashier
                    };

                    bRet = SQLAnywhereQuerys.RowInsert(m_sTableKASSEN_JOURNAL, saKeys, saValues);
                    // The refresh lets GetById on the next try see rows added in the meantime.
                    this.Refresh(false);
                    if (bRet == true)
                    {
                        break;
                    }
                }
                /*
                 * Den nächsten versuchen...
                 */
                nId++;
            }
            // False when every id tried was already taken or every insert failed.
            return bRet;
        }
    }
}
