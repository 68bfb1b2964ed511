/*
 * Represents one LX_KOSTENSTELLE row, giving its ID and name as raw text.
 */
using DortaNex.SQLAnywhere;

namespace DortaNex.Tables
{
    internal class CostCenterI : AbstractTableI
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="i_rCostCenter"></param>
        /// <param name="i_saData"></param>
        public CostCenterI(
            CostCenter     i_rCostCenter
        ,   string[]    i_saData
        )
            : base(i_rCostCenter, i_saData)
        {
        }

        public string GetID()
        {
            return GetFieldValue(CostCenter.m_sID);
        }

        public string GetName()
        {
            return GetFieldValue(CostCenter.m_sBEZEICHNUNG);
        }

        public bool IsActive()
        {
            // Only the value "1" marks a cost center as shut down; an empty or any other value
            // counts as active, which matches the table condition.
            return GetFieldValue(CostCenter.m_sSTILLGELEGT) != "1";
        }
    }
}
