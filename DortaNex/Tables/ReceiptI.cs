/*
 * Row of the receipt table. The admin checks use the receipt number to load positions and sums,
 * and the foreign receipt number only in report lines.
 */
using DortaNex.SQLAnywhere;

namespace DortaNex.Tables
{
    internal class ReceiptI : AbstractTableI
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="i_rReceipt"></param>
        /// <param name="i_saData"></param>
        public ReceiptI(
            Receipt     i_rReceipt
        ,   string[]    i_saData
        )
            : base(i_rReceipt, i_saData)
        {
        }

        public string GetReceiptNo()
        {
            return GetFieldValue(Receipt.m_sAUFTRAGS_NR);
        }

        public string GetForeignID()
        {
            return GetFieldValue(Receipt.m_sFREMD_BELEG_NR);
        }
    }
}
