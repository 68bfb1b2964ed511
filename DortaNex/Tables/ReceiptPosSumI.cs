/*
 * Represents one FK_PosSum row, returning its VAT rate, VAT sum, net sum and gross sum as raw
 * stored text. The column names come from the constants in ReceiptPosSum.
 */
using DortaNex;
using DortaNex.SQLAnywhere;

namespace DortaNex.Tables
{
    internal class ReceiptPosSumI : AbstractTableI
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="i_rReceiptPosSum"></param>
        /// <param name="i_saData"></param>
        public ReceiptPosSumI(
            ReceiptPosSum  i_rReceiptPosSum
        ,   string[]    i_saData
        )
            : base(i_rReceiptPosSum, i_saData)
        {
        }

        public string GetVAT_Percent()
        {
            // ReceiptPosSum.GetWhereVAT quotes this value to address the row in Update and Delete.
            return GetFieldValue(ReceiptPosSum.m_sUST_SATZ);
        }

        public string GetVAT_Sum()
        {
            return GetFieldValue(ReceiptPosSum.m_sUST_SUMME);
        }

        public string GetSum_Net()
        {
            return GetFieldValue(ReceiptPosSum.m_sSUMME_NETTO);
        }

        public string GetSum_Gross()
        {
            return GetFieldValue(ReceiptPosSum.m_sSUMME_BRUTTO);
        }

    }
}
