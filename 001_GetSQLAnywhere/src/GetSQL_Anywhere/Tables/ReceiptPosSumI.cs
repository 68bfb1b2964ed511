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

    }
}
