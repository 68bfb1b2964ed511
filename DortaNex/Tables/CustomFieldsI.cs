/*
 * Represents one FK_Freifelder row, giving its lIndex as the field number and its szBezeichnung as
 * the description, both as raw text.
 */
using DortaNex.SQLAnywhere;

namespace DortaNex.Tables
{
    internal class CustomFieldsI : AbstractTableI
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="i_rCustomFields"></param>
        /// <param name="i_saData"></param>
        public CustomFieldsI(
            CustomFields    i_rCustomFields
        ,   string[]        i_saData
        )
            : base(i_rCustomFields, i_saData)
        {
        }

        public string GetFieldNo()
        {
            // The field number is the lIndex column, the same column that CustomFields sorts by
            // and searches by.
            return GetFieldValue(CustomFields.m_sINDEX);
        }

        public string GetDescription()
        {
            return GetFieldValue(CustomFields.m_sBEZEICHNUNG);
        }
    }
}
