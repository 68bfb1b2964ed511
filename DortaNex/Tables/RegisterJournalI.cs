using DortaNex.SQLAnywhere;

namespace DortaNex.Tables
{
    /// <summary>
    /// Row of the cash register journal with no accessors of its own. RegisterJournal.GetById
    /// returns it to show that an id is taken.
    /// </summary>
    internal class RegisterJournalI : AbstractTableI
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="i_rRegisterJournal"></param>
        /// <param name="i_saData"></param>
        public RegisterJournalI(
            RegisterJournal     i_rRegisterJournal
        ,   string[]            i_saData
        )
            : base(i_rRegisterJournal, i_saData)
        {
        }
    }
}
