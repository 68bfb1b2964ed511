/*
 * Exposes one row of the Company_LXG table as its path, name, current database version and new
 * database version. Each is returned as the raw text of szPath, szName, szDBVersion and
 * szNewDBVersion.
 */
using DortaNex.SQLAnywhere;

namespace DortaNex.Tables   // FK_Firmen_LXG
{
    internal class Company_LXG_I : AbstractTableI
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="i_rCompany"></param>
        /// <param name="i_saData"></param>
        public Company_LXG_I(
            Company_LXG  i_rCompany
        ,   string[]    i_saData
        )
            : base(i_rCompany, i_saData)
        {
        }

        public string GetPath()
        {
            return GetFieldValue("szPath");
        }

        public string GetName()
        {
            return GetFieldValue("szName");
        }

        public string GetDBVersion()
        {
            return GetFieldValue("szDBVersion");
        }

        public string GetDBVersionNew()
        {
            return GetFieldValue("szNewDBVersion");
        }
    }
}
