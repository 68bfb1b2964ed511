/*
 * Represents one FK_SerienNr row, returning its ID, article ID, serial number, free amount and
 * stock ID as raw text. SerialNumber.Check compares the free amount and the stock ID, and
 * ReceiptItemSerNo.Insert stores the ID and the article ID.
 */
using DortaNex;
using DortaNex.SQLAnywhere;

namespace DortaNex.Tables
{
    internal class SerialNumberI : AbstractTableI
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="i_rSerialNumber"></param>
        /// <param name="i_saData"></param>
        public SerialNumberI(
            SerialNumber    i_rSerialNumber
        ,   string[]        i_saData
        )
            : base(i_rSerialNumber, i_saData)
        {
        }

        public string GetID()
        {
            return GetFieldValue(SerialNumber.m_sID);
        }

        public string GetArticleID()
        {
            return GetFieldValue(SerialNumber.m_sARTIKEL_ID);
        }

        public string GetSerialNo()
        {
            return GetFieldValue(SerialNumber.m_sSERIEN_NR);
        }

        /// <summary>
        /// Always returns false, so no row is treated as a batch number.
        /// </summary>
        public bool IsBatchNumber()
        {
            // keine Chargerntabelle mehr...
            return false;
        }

        public string GetAmountFree()
        {
            // SerialNumber converts this with xLx.String2Decimal before comparing it with the
            // amount sold.
            return GetFieldValue(SerialNumber.m_sMENGE_FREI);
        }

        public string GetStockId2018()
        {
            return GetFieldValue(SerialNumber.m_sLAGER_ID);  // nur ab 2018 vorhanden!
        }
    }
}
