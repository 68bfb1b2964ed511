using System.Collections.Generic;
using DortaNex.SQLAnywhere;

namespace DortaNex.Tables   // FK_Firmen_LXG
{
    /// <summary>
    /// Mandanten (Firmen) der Lexware-Installation, Tabelle der Hauptdatenbank
    /// </summary>
    internal class Company_LXG : AbstractTable
    {
        /// <summary>
        /// Name of Table
        /// </summary>
        public const string m_sTableFIRMEN_LXG  = "FK_Firmen_LXG";

        public const string m_sNAME             = "szName";
        public const string m_sPATH             = "szPath";     // Ordner des Mandanten, zugleich Name seiner Datenbank

        /// <summary>
        /// Constructor
        /// </summary>
        public Company_LXG()
            : base(
                m_sTableFIRMEN_LXG
            ,   true
            )
        {
            // Rows come back sorted by company name, which is the order GetAllPath_Names returns
            // them in.
            m_sTableORDER_BY = m_sNAME;
        }

        /// <summary>
        /// create row instance
        /// </summary>
        /// <param name="i_saData"></param>
        /// <returns></returns>
        protected override AbstractTableI CreateRowInstance(string[] i_saData)
        {
            return new Company_LXG_I(this, i_saData);
        }

        /// <summary>
        /// Array of company paths (database names) and company names
        /// </summary>
        /// <returns></returns>
        public KeyValuePair<string, string>[] GetAllPath_Names()
        {
            List<AbstractTableI> rL_Tables = GetAll();
            List<KeyValuePair<string, string>> rL_Subject = new List<KeyValuePair<string, string>>();

            if (rL_Tables != null)
            {
                // The cast holds because CreateRowInstance only ever builds Company_LXG_I rows.
                foreach (Company_LXG_I rT in rL_Tables)
                {
                    rL_Subject.Add(
                        new KeyValuePair<string, string>(
                            rT.GetPath(),
                            rT.GetName()
                        )
                    );
                }
            }
            // When GetAll yields null the result is an empty array, not null.
            return rL_Subject.ToArray();
        }

        public Company_LXG_I GetByPath(string i_sPath)
        {
            return (Company_LXG_I)GetByField(
                m_sPATH,
                i_sPath
            );
        }
    }
}
