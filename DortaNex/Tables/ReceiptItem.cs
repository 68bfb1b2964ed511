/*
 * Handles the positions of one receipt in the position table, limited to one receipt number and
 * receipt type and sorted by position number. Insert adds a single position and returns the id it
 * wrote. It returns null when the position number already exists or when 100 ids in a row fail.
 * Insert reloads the rows after each attempt, so GetByPosNo sees the new position at once.
 */
using DortaNex.SQLAnywhere;

namespace DortaNex.Tables  // FK_AuftragPos
{
    internal class ReceiptItem : AbstractTable
    {
        private const string    m_sTableAUFTRAG_POS     = "FK_AuftragPos";

        public const string     m_sID                   = "lNr";
        public const string     m_sAUFTRAGS_NR          = "AuftragsNr";
        public const string     m_sAUFTRAGS_KENNUNG     = "AuftragsKennung";
        public const string     m_sLFD_NR               = "LfdNr";
        public const string     m_sARTIKEL_NR           = "ArtikelNr";
        public const string     m_sARTIKEL_ID           = "lArtikelID";
        public const string     m_sWARENGRP_NR          = "WarengrpNr";
        public const string     m_sBEZEICHNUNG          = "Artikel_Bezeichnung";
        public const string     m_sEINHEIT              = "Artikel_Einheit";
        public const string     m_sMENGE                = "Artikel_Menge";
        public const string     m_sPREIS_NETTO          = "dftArtikelpreisNetto";
        public const string     m_sPREIS_BRUTTO         = "dftArtikelpreisBrutto";
        public const string     m_sSUMMEN_NETTO         = "Summen_netto";
        public const string     m_sSUMMEN_BRUTTO        = "Summen_brutto";
        public const string     m_sUST_PROZ             = "Summen_ust_proz";
        public const string     m_sUST_GESAMT           = "Summen_ust_gesamt";

        /// <summary>
        /// These keep the unescaped values written into new rows. The WHERE conditions hold the
        /// escaped copies.
        /// </summary>
        private string m_sReceiptNo;
        private string m_sReceiptType;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="i_sReceiptNo"></param>
        /// <param name="i_sReceiptType"></param>
        public ReceiptItem(
            string  i_sReceiptNo
        ,   string  i_sReceiptType
        )
            : base(m_sTableAUFTRAG_POS)
        {
            // Both values are escaped before going into the SQL text. Together they limit the
            // loaded rows, and so every GetByPosNo lookup, to this receipt.
            m_saTableWHERE = new string[]
            {
                m_sAUFTRAGS_NR + "='" + SqlText.Escape(i_sReceiptNo) + "'",
                m_sAUFTRAGS_KENNUNG + "='" + SqlText.Escape(i_sReceiptType) + "'"
            };
            m_sTableORDER_BY = m_sLFD_NR;

            m_sReceiptNo = i_sReceiptNo;
            m_sReceiptType = i_sReceiptType;
        }

        /// <summary>
        /// create row instance
        /// </summary>
        /// <param name="i_saData"></param>
        /// <returns></returns>
        protected override AbstractTableI CreateRowInstance(string[] i_saData)
        {
            return new ReceiptItemI(this, i_saData);
        }

        /// <summary>
        /// Row with the given position no.
        /// </summary>
        /// <param name="i_sPosNo"></param>
        /// <returns></returns>
        public ReceiptItemI GetByPosNo(string i_sPosNo)
        {
            // Searches only the rows loaded for this receipt and returns null when no position has
            // that number.
            return (ReceiptItemI)GetByField(m_sLFD_NR, i_sPosNo);
        }

        /// <summary>
        /// Insert new receipt position, returns its id or null
        /// </summary>
        public string Insert(
            string      i_sPosNo
        ,   ProductI    i_rProduct
        ,   string      i_sName
        ,   string      i_sAmount
        ,   string      i_sPriceNet
        ,   string      i_sPriceGross
        ,   string      i_sSumNet
        ,   string      i_sSumGross
        ,   string      i_sVAT_Percent
        ,   string      i_sVAT_Sum
        )
        {
            string  sItemId = null;
            // The id is counted over the whole table: with 41 as the highest id the first attempt
            // uses 42, and an empty table starts at 1.
            int     nId     = SQLAnywhereQuerys.GetMaxID(m_sTableAUFTRAG_POS, m_sID) + 1;
            if (nId < 1)
            {
                nId = 1;
            }
            // If the position number already exists, nothing is inserted and null is returned, the
            // same result as a failed insert.
            if (GetByPosNo(i_sPosNo) == null)
            {
                for (int i = 0; i < 100; i++)
                {
                    string sId = nId.ToString();
                    string[] saKeys = new string[]
                    {
                        m_sID
                    ,   m_sAUFTRAGS_NR
                    ,   m_sAUFTRAGS_KENNUNG
                    ,   m_sLFD_NR
                    ,   m_sARTIKEL_NR
                    ,   m_sARTIKEL_ID
                    ,   m_sWARENGRP_NR
                    ,   m_sBEZEICHNUNG
                    ,   m_sEINHEIT
                    ,   m_sMENGE
                    ,   m_sPREIS_NETTO
                    ,   m_sPREIS_BRUTTO
                    ,   m_sSUMMEN_NETTO
                    ,   m_sSUMMEN_BRUTTO
                    ,   m_sUST_PROZ
                    ,   m_sUST_GESAMT
                    };
                    // Values match saKeys one for one. Article number, id, group and unit come
                    // from the product; the name, amounts, prices and VAT come from the caller
                    // unchanged.
                    string[] saValues = new string[]
                    {
                        sId
                    ,   m_sReceiptNo
                    ,   m_sReceiptType
                    ,   i_sPosNo
                    ,   i_rProduct.GetArticleNo()
                    ,   i_rProduct.GetID()
                    ,   i_rProduct.GetArticleGroup()
                    ,   i_sName
                    ,   i_rProduct.GetUnit()
                    ,   i_sAmount
                    ,   i_sPriceNet
                    ,   i_sPriceGross
                    ,   i_sSumNet
                    ,   i_sSumGross
                    ,   i_sVAT_Percent
                    ,   i_sVAT_Sum
                    };

                    bool bRet = SQLAnywhereQuerys.RowInsert(m_sTableAUFTRAG_POS, saKeys, saValues);
                    // Refreshing after every attempt keeps the loaded rows in step with the table
                    // before the next try or the caller's next lookup.
                    this.Refresh(false);
                    if (bRet == true)
                    {
                        // The id of the successful attempt is returned: if 42 fails and 43
                        // succeeds, the result is "43".
                        sItemId = sId;
                        break;
                    }
                    /*
                     * Die nächste versuchen...
                     */
                    nId++;
                }
            }
            return sItemId;
        }
    }
}
