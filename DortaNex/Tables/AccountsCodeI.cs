/*
 * Row type of the accounts table: AccountsCode.CreateRowInstance wraps each LX_KONTEN row in it,
 * and its values are read through the inherited AbstractTableI accessors.
 */
using DortaNex.SQLAnywhere;

namespace DortaNex.Tables
{
    internal class AccountsCodeI : AbstractTableI
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="i_rAccountsCode"></param>
        /// <param name="i_saData"></param>
        public AccountsCodeI(
            AccountsCode    i_rAccountsCode
        ,   string[]        i_saData
        )
            : base(i_rAccountsCode, i_saData)
        {
        }
    }
}
