/*
 * Records which serial number was booked on which receipt item in FK_SerNrAuftPos. A single,
 * lazily created instance is shared through GetInstance. Insert picks a new lID, stores the
 * receipt item data from ReceiptItemSerNoInfo together with the serial number's ID and article ID,
 * and refreshes the table. SerialNumber.Check calls it after booking a serial number.
 */
using DortaNex.SQLAnywhere;

namespace DortaNex.Tables  // FK_SerNrAuftPos
{
    internal class ReceiptItemSerNo : AbstractTable
    {
        private const string    m_sTableSER_NR_AUFT_POS = "FK_SerNrAuftPos";

        public const string     m_sID                   = "lID";
        public const string     m_sAUFTRAGS_POS_ID      = "lAuftragsPosID";
        public const string     m_sAUFTRAGS_NR          = "szAuftragsNr";
        public const string     m_sAUFTRAGS_KENNUNG     = "lAuftragsKennung";
        public const string     m_sSERIEN_NR_ID         = "lSerienNrID";
        public const string     m_sARTIKEL_ID           = "lArtikelID";
        public const string     m_sMENGE                = "dftMenge";

        private static ReceiptItemSerNo m_oINSTANCE = null;

        private ReceiptItemSerNo()
            : base(m_sTableSER_NR_AUFT_POS)
        {

        }

        public static ReceiptItemSerNo GetInstance()
        {
            if (m_oINSTANCE == null)
            {
                // Because the constructor is private, callers can only get the table here; the
                // first call creates it and later calls return that same object.
                m_oINSTANCE = new ReceiptItemSerNo();
            }
            return m_oINSTANCE;
        }


        protected override AbstractTableI CreateRowInstance(string[] i_saData)
        {
            return new ReceiptItemSerNoI(this, i_saData);
        }

        public ReceiptItemSerNoI GetById(string i_sId)
        {
            return (ReceiptItemSerNoI)GetByField(
                m_sID,
                i_sId
            );
        }


        public bool Insert(
            ReceiptItemSerNoInfo    i_rReceipItemSerNoInfo
        ,   SerialNumberI           i_rSerialNumber
        ,   string                  i_sAmount
        )
        {
            bool    bRet    = true;
            // The new lID starts one above the current maximum. E.g. a maximum of 41 gives 42, and
            // any sum below 1 is raised to 1.
            int     nId     = SQLAnywhereQuerys.GetMaxID(m_sTableSER_NR_AUFT_POS, m_sID) + 1;
            if (nId < 1)
            {
                nId = 1;
            }
            // Up to 100 consecutive IDs are tried. An ID that GetById already finds is skipped,
            // and a failed insert moves on to the next ID.
            for (int i = 0; i < 100; i++)
            { 
                string sId = nId.ToString();
                if(GetById(sId) == null)
                {
                    string[] saKeys = new string[]
                    {
                        m_sID
                    ,   m_sAUFTRAGS_POS_ID
                    ,   m_sAUFTRAGS_NR
                    ,   m_sAUFTRAGS_KENNUNG
                    ,   m_sSERIEN_NR_ID
                    ,   m_sARTIKEL_ID
                    ,   m_sMENGE
                    };
                    string[] saValues = new string[]
                    {
                        sId
                    ,   i_rReceipItemSerNoInfo.ReceiptItemId
                    ,   i_rReceipItemSerNoInfo.ReceiptNo
                    ,   i_rReceipItemSerNoInfo.ReceiptType
                    ,   i_rSerialNumber.GetID()
                    ,   i_rSerialNumber.GetArticleID()
                    ,   i_sAmount
                    };

                    // saKeys and saValues must match one to one by position. The table is
                    // refreshed after every attempt, successful or not, before the next ID is
                    // checked.
                    bRet = SQLAnywhereQuerys.RowInsert(m_sTableSER_NR_AUFT_POS, saKeys, saValues);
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
            return bRet;
        }
    }
}
