/*
 * Represents one FK_SerNrAuftPos row. Its only accessor returns lID, the same column that
 * ReceiptItemSerNo.GetById searches to tell whether a candidate ID is already taken.
 */
using DortaNex.SQLAnywhere;

namespace DortaNex.Tables
{
    internal class ReceiptItemSerNoI : AbstractTableI
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="i_rReceiptItemSerNo"></param>
        /// <param name="i_saData"></param>
        public ReceiptItemSerNoI(
            ReceiptItemSerNo    i_rReceiptItemSerNo
        ,   string[]            i_saData)
            : base(i_rReceiptItemSerNo, i_saData)
        {
        }

        /// <summary>
        /// ID
        /// </summary>
        /// <returns></returns>
        public string GetId()
        {
            return GetFieldValue(ReceiptItemSerNo.m_sID);
        }
    }
}
