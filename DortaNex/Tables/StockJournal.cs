/*
 * Reads and writes stock journal rows, either across all articles or, through WHERE conditions set
 * in the constructors, for one article and optionally one receipt number and receipt type. Lookups
 * go through the base GetByField, which builds StockJournalI rows via CreateRowInstance. Both
 * write paths need an article-scoped instance. Each takes the table's highest lNr plus one and
 * tries up to 100 numbers until an insert succeeds.
 */
using System;
using System.Linq;
using DortaNex.SQLAnywhere;

// Lagerjournal

namespace DortaNex.Tables
{
    class StockJournal : AbstractTable
    {
        // Tabelle
        private const string m_sTableStockJournal = "FK_LagerJournal";

        // Felder
        public const string m_sID = "lNr";
        public const string m_sARTIKEL_NR = "szArtikelNr";
        public const string m_sTYPE = "lType";
        public const string m_sTS_AKTION = "tsAktion";
        public const string m_sBESCHREIBUNG = "szBeschreibung";
        public const string m_sAUFTRAG_NR = "szAuftragNr";
        public const string m_sAUFTRAGSKENNUNG = "lAuftragsKennung";
        public const string m_sPOS = "lPos";
        public const string m_sMENGE = "dftMenge";
        public const string m_sUSER = "szUser";
        public const string m_sSERIEN_CHARGEN_NR = "fSerienChargenNr";
        public const string m_sBESTAND = "dftBestand";
        public const string m_sBESTELLT = "dftBestellt";
        public const string m_sLAGER_ID = "lLagerId";

        // Typen
        private const string m_sTYPE_INIT_STOCK    = "7";
        private const string m_sDESC_INIT_STOCK    = "Lagerstatus gesetzt";
        private const string m_sTYPE_INIT_LOT      = "15";
        private const string m_sDESC_INIT_LOT      = "Status Serien-/Chargen-Nr. gesetzt";
        public  const string m_sTYPE_TAKE_STOCK    = "1";
        public  const string m_sDESC_TAKE_STOCK    = "Abgang";
        public  const string m_sDESC_PUT_STOCK     = "Zugang";

        // Artikelnummer
        private string m_sArticleNo;


        // Konstruktor
        public StockJournal() : base(m_sTableStockJournal)
        { }


        public StockJournal(string i_sArticleNo) : base(m_sTableStockJournal)
        {
            m_saTableWHERE = new string[1];
            // A null article number concatenates as szArtikelNr='' while m_sArticleNo stays null,
            // so single-article calls still throw.
            m_saTableWHERE[0] = m_sARTIKEL_NR + "='" + EscapeSql(i_sArticleNo) + "'";

            m_sArticleNo = i_sArticleNo;
        }


        public StockJournal(string i_sArticleNo, string i_sReceiptNo, string i_sReceiptType) : base(m_sTableStockJournal)
        {
            // Three separate conditions narrow the rows to one article booked on one receipt.
            m_saTableWHERE = new string[3];

            m_saTableWHERE[0] = m_sARTIKEL_NR + "='" + EscapeSql(i_sArticleNo) + "'";
            m_saTableWHERE[1] = m_sAUFTRAG_NR + "='" + EscapeSql(i_sReceiptNo) + "'";
            m_saTableWHERE[2] = m_sAUFTRAGSKENNUNG + "='" + EscapeSql(i_sReceiptType) + "'";

            m_sArticleNo = i_sArticleNo;
        }


        // Hochkommas in SQL-Literalen maskieren
        private static string EscapeSql(string i_sValue)
        {
            // Doubles each single quote, so O'Neil becomes O''Neil inside the literal; null passes
            // through.
            return i_sValue == null ? null : i_sValue.Replace("'", "''");
        }


        protected override AbstractTableI CreateRowInstance(string[] i_saData)
        {
            return new StockJournalI(this, i_saData);
        }


        private void CheckSingleArticle()
        {
            // Both the article number and the filter must be set, which only the article
            // constructors do.
            if (m_sArticleNo == null || m_saTableWHERE == null)
            {
                throw new Exception("StockJournal: kein Artikel gesetzt");
            }
        }


        private void CheckAllArticles()
        {
            // Throws only when both are set, so the default constructor passes.
            if (m_sArticleNo != null && m_saTableWHERE != null)
            {
                throw new Exception("StockJournal: Artikel ist gesetzt");
            }
        }


        public new StockJournalI GetByID(string i_sID)
        {
            // Hides the base GetByID so lookups by lNr only run on an instance built without an
            // article.
            CheckAllArticles();

            return (StockJournalI)GetByField(m_sID, i_sID);
        }


        public StockJournalI GetByType(string i_sType)
        {
            // Returns null when the article has no row of that type; Insert relies on this.
            CheckSingleArticle();

            return (StockJournalI)GetByField(m_sTYPE, i_sType);
        }


        public bool InsertStock()
        {
            // Writes the Lagerstatus init entry once per article.
            return Insert(true);
        }


        public bool InsertSerialNo()
        {
            // Writes the serial/lot status init entry once per article.
            return Insert(false);
        }


        private bool Insert(bool i_bStock)
        {
            // Returns false both when an entry of the chosen type already exists and when 100
            // numbering attempts fail.
            CheckSingleArticle();

            bool    bSuccess    = false;
            string  lType;
            string  lDesc;

            if (i_bStock)
            {
                lType = m_sTYPE_INIT_STOCK;
                lDesc = m_sDESC_INIT_STOCK;
            }
            else
            {
                lType = m_sTYPE_INIT_LOT;
                lDesc = m_sDESC_INIT_LOT;
            }

            if (GetByType(lType) == null)
            {
                // The first candidate is the table maximum plus one, raised to 1 if lower; a
                // maximum of 41 gives 42.
                int iLJ_MaxLine = SQLAnywhereQuerys.GetMaxID(m_sTableStockJournal, m_sID) + 1;
                if (iLJ_MaxLine < 1) iLJ_MaxLine = 1;
                string lLJ_MaxLine = iLJ_MaxLine.ToString();
                // A number already in use, or a failed insert, moves on to the next one.
                for (int k = 0; k < 100; k++)
                {
                    if (!xLx.StockJournalExistsByID(lLJ_MaxLine))
                    {
                        string[] saKeys = { m_sID, m_sARTIKEL_NR, m_sTYPE, m_sBESCHREIBUNG, m_sAUFTRAGSKENNUNG, m_sPOS, m_sMENGE, m_sUSER };
                        // Init entries carry zero receipt type, position and quantity and the
                        // fixed user Supervisor.
                        string[] saValues = { lLJ_MaxLine, m_sArticleNo, lType, lDesc, "0", "0", "0", "Supervisor" };
                        bSuccess = SQLAnywhereQuerys.RowInsert(m_sTableStockJournal, saKeys, saValues);
                        Refresh(false);
                        if (bSuccess) break;
                    }
                    iLJ_MaxLine += 1;
                    lLJ_MaxLine = iLJ_MaxLine.ToString();
                }
            }

            return bSuccess;
        }


        // Warenzugang oder Warenabgang buchen und ID des Eintrages zurueckgeben
        public string InsertAmountTaken(string i_sReceiptNo, string i_sReceiptType, string i_sStateSerial, string i_sCashierName, string i_sAmountTaken, string i_sAmountStock, string i_sAmountOrdered, string i_sTimeStamp = null)
        {
            // Returns the inserted lNr, or null after 100 unusable numbers. Every booking gets
            // type 1; only the description tells intake from removal.
            CheckSingleArticle();

            string  lNr = null;
            // The amount is negated: taking 3 stores -3 as Abgang, while -2 stores 2 as Zugang;
            // zero counts as Abgang.
            decimal dftAmountTaken = xLx.String2Decimal(i_sAmountTaken) * -1;
            string  lDesc;
            if (dftAmountTaken > 0) lDesc = m_sDESC_PUT_STOCK;
            else lDesc = m_sDESC_TAKE_STOCK;
            i_sAmountTaken = xLx.Decimal2String(dftAmountTaken, -1);
            i_sAmountStock = xLx.String2String(i_sAmountStock);
            i_sAmountOrdered = xLx.String2String(i_sAmountOrdered);

            int iLJ_MaxLine = SQLAnywhereQuerys.GetMaxID(m_sTableStockJournal, m_sID) + 1;
            if (iLJ_MaxLine < 1) iLJ_MaxLine = 1;
            string lLJ_MaxLine = iLJ_MaxLine.ToString();
            for (int k = 0; k < 100; k++)
            {
                if (!xLx.StockJournalExistsByID(lLJ_MaxLine))
                {
                    // Globale Angaben
                    string[] saKeys = { m_sID, m_sARTIKEL_NR, m_sTYPE, m_sBESCHREIBUNG, m_sAUFTRAG_NR, m_sAUFTRAGSKENNUNG, m_sPOS, m_sMENGE, m_sUSER, m_sSERIEN_CHARGEN_NR, m_sBESTAND, m_sBESTELLT };
                    string[] saValues = { lLJ_MaxLine, m_sArticleNo, m_sTYPE_TAKE_STOCK, lDesc, i_sReceiptNo, i_sReceiptType, "0", i_sAmountTaken, i_sCashierName, i_sStateSerial, i_sAmountStock, i_sAmountOrdered };
                    // tsAktion is written only when a timestamp is given.
                    if (i_sTimeStamp != null)
                    {
                        saKeys      = saKeys.Concat(new[] { m_sTS_AKTION }).ToArray();
                        saValues    = saValues.Concat(new[] { i_sTimeStamp }).ToArray();
                    }
                    // lLagerId is added only when GetLX_DB_VERSION_INT reports 18 or higher.
                    if (xLx.GetLX_DB_VERSION_INT() >= 18)
                    {
                        saKeys      = saKeys.Concat(new[] { m_sLAGER_ID }).ToArray();
                        saValues    = saValues.Concat(new[] { xLx.GetStockId2018() }).ToArray();
                    }
                    bool bSuccess = SQLAnywhereQuerys.RowInsert(m_sTableStockJournal, saKeys, saValues);
                    Refresh(false);
                    if (bSuccess)
                    {
                        // The returned ID can lie above the first candidate when earlier numbers
                        // were taken.
                        lNr = lLJ_MaxLine;
                        break;
                    }
                }
                iLJ_MaxLine += 1;
                lLJ_MaxLine = iLJ_MaxLine.ToString();
            }

            return lNr;
        }
    }
}
