/*
 * Represents one FK_Config row. GetState returns the raw lState text, while Enabled is true only
 * when that text is exactly "1", so an empty or null state counts as off without any default.
 */
using DortaNex.SQLAnywhere;

namespace DortaNex.Tables
{
    internal class CompanyConfigI : AbstractTableI
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="i_rCompanyConfig"></param>
        /// <param name="i_saData"></param>
        public CompanyConfigI(
            CompanyConfig   i_rCompanyConfig
        ,   string[]        i_saData
        )
            : base(i_rCompanyConfig, i_saData)
        {
        }


        public string GetState()
        {
            return GetFieldValue(CompanyConfig.m_sSTATE);
        }

        public bool Enabled()
        {
            return GetFieldValue(CompanyConfig.m_sSTATE) == "1";
        }
    }
}
