/*
 * Reads the FK_Freifelder rows of one lKennung value, ordered by lIndex, and wraps each row as
 * CustomFieldsI. Callers get index/description pairs or the row for one index.
 * m_sKENNUNG_ARTIKEL_3 is a Kennung value in the string form the constructor takes.
 */
using System.Collections.Generic;
using DortaNex.SQLAnywhere;

namespace DortaNex.Tables
{
    internal class CustomFields : AbstractTable
    {
        /// <summary>
        /// Name of Table
        /// </summary>
        public const string m_sTableFREIFELDER           = "FK_Freifelder";
        public const string m_sKENNUNG_ARTIKEL_3    = "3";

        public const string m_sID = "lID";
        public const string m_sKENNUNG = "lKennung";
        public const string m_sINDEX = "lIndex";
        public const string m_sBEZEICHNUNG = "szBezeichnung";

        /// <summary>
        /// Constructor
        /// </summary>
        public CustomFields(string i_sKennung)
            : base(m_sTableFREIFELDER)
        {
            long nKennung;
            // The Kennung is parsed to a number and written back with ToString, so only the parsed
            // number reaches the condition. If parsing fails, nKennung is 0 and the condition
            // becomes "lKennung = 0".
            long.TryParse(i_sKennung, out nKennung);
            m_saTableWHERE = new string[]
            {
                m_sKENNUNG + " = " + nKennung.ToString()
            };
            // lIndex is set as the ORDER BY column, so fields come in the order of their index.
            m_sTableORDER_BY = m_sINDEX;
        }

        /// <summary>
        /// create row instance
        /// </summary>
        /// <param name="i_saData"></param>
        /// <returns></returns>
        protected override AbstractTableI CreateRowInstance(string[] i_saData)
        {
            return new CustomFieldsI(this, i_saData);
        }

        /// <summary>
        /// Array of field indices and descriptions
        /// </summary>
        /// <returns></returns>
        public KeyValuePair<string, string>[] GetAllIndices_Names()
        {
            List<AbstractTableI> rL_Tables = GetAll();
            List<KeyValuePair<string, string>> rL_Subject = new List<KeyValuePair<string, string>>();

            if (rL_Tables != null)
            {
                foreach (CustomFieldsI rT in rL_Tables)
                {
                    // The key is the lIndex value and the value is szBezeichnung. A null result
                    // from GetAll yields an empty array.
                    rL_Subject.Add(
                        new KeyValuePair<string, string>(
                            rT.GetFieldNo(),
                            rT.GetDescription()
                        )
                    );
                }
            }
            return rL_Subject.ToArray();
        }

        public CustomFieldsI GetByCustomFieldsIndex(string i_sCustomFieldsIndex)
        {
            return (CustomFieldsI)GetByField(
                m_sINDEX,
                i_sCustomFieldsIndex
            );
        }
    }
}
