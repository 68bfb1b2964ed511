/*
 * Row of a receipt position. It exposes the article, group, amount, sum and VAT columns as raw
 * strings. The admin checks parse these with String2Decimal to group positions by VAT rate or by
 * article and to total them.
 */
using DortaNex.SQLAnywhere;

namespace DortaNex.Tables
{
    internal class ReceiptItemI : AbstractTableI
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="i_rReceiptItem"></param>
        /// <param name="i_saData"></param>
        public ReceiptItemI(
            ReceiptItem     i_rReceiptItem
        ,   string[]        i_saData
        )
            : base(i_rReceiptItem, i_saData)
        {
        }

        public string GetArticleNo()
        {
            return GetFieldValue(ReceiptItem.m_sARTIKEL_NR);
        }

        public string GetArticleGroup()
        {
            return GetFieldValue(ReceiptItem.m_sWARENGRP_NR);
        }

        public string GetAmount()
        {
            return GetFieldValue(ReceiptItem.m_sMENGE);
        }

        public string GetSum_Net()
        {
            return GetFieldValue(ReceiptItem.m_sSUMMEN_NETTO);
        }

        public string GetSum_Gross()
        {
            return GetFieldValue(ReceiptItem.m_sSUMMEN_BRUTTO);
        }

        /// <summary>
        /// ReceiptsCheckAll groups positions by this value after parsing it, so rates are compared
        /// as numbers rather than as text.
        /// </summary>
        public string GetVAT_Percent()
        {
            return GetFieldValue(ReceiptItem.m_sUST_PROZ);
        }

        public string GetVAT_Sum()
        {
            return GetFieldValue(ReceiptItem.m_sUST_GESAMT);
        }
    }
}
