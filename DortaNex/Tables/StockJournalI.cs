/*
 * Wraps one stock journal row and returns selected columns as strings from the base GetFieldValue,
 * using the field names defined in StockJournal.
 */
using DortaNex.SQLAnywhere;

// Lagerjournal Eintrag

namespace DortaNex.Tables
{
    class StockJournalI : AbstractTableI
    {
        public StockJournalI(StockJournal i_rStockJournal, string[] i_saData) : base(i_rStockJournal, i_saData)
        {
        }

        public string GetID()
        {
            return GetFieldValue(StockJournal.m_sID);
        }

        public string GetEntryType()
        {
            // Returns lType, for example "1" for every booking written by InsertAmountTaken.
            return GetFieldValue(StockJournal.m_sTYPE);
        }

        public string GetAmount()
        {
            return GetFieldValue(StockJournal.m_sMENGE);
        }

        public string GetStateSerialNo()
        {
            return GetFieldValue(StockJournal.m_sSERIEN_CHARGEN_NR);
        }

        public string GetStockId2018()
        {
            return GetFieldValue(StockJournal.m_sLAGER_ID);  // nur ab 2018 vorhanden!
        }
    }
}
