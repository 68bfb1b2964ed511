/*
 * Reads cost centers from LX_KOSTENSTELLE and builds CostCenterI rows through CreateRowInstance.
 * It offers them as ID/name pairs or as single rows found by ID. The constructor's condition
 * leaves out rows whose bStillgelegt is 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DortaNex.SQLAnywhere;

namespace DortaNex.Tables   // LX_KOSTENSTELLE
{
    internal class CostCenter : DortaNex.SQLAnywhere.AbstractTable
    {
        /// <summary>
        /// Name of Table
        /// </summary>
        public const string m_sTableKOSTENSTELLE = "LX_KOSTENSTELLE";

        public const string m_sID           = "lID_Kostenstelle";
        public const string m_sBEZEICHNUNG  = "szBezeichnung";
        public const string m_sKURZ         = "szKurz";
        public const string m_sSTILLGELEGT  = "bStillgelegt";

        /// <summary>
        /// Constructor
        /// </summary>
        public CostCenter()
            : base(
                m_sTableKOSTENSTELLE
            )
        {
            // The stored condition is "bStillgelegt != 1". CostCenterI.IsActive applies the same
            // test to the field value.
            m_saTableWHERE = new string[]
            {
                m_sSTILLGELEGT + " != 1"
            };
        }

        /// <summary>
        /// create row instance
        /// </summary>
        /// <param name="i_saData"></param>
        /// <returns></returns>
        protected override AbstractTableI CreateRowInstance(string[] i_saData)
        {
            return new CostCenterI(this, i_saData);
        }

        /// <summary>
        /// Array of cost center IDs and names
        /// </summary>
        /// <returns></returns>
        public KeyValuePair<string, string>[] GetAllID_Names()
        {
            List<AbstractTableI> rL_Tables = GetAll();
            List<KeyValuePair<string, string>> rL_Subject = new List<KeyValuePair<string, string>>();

            // When GetAll yields null, the loop is skipped and an empty array is returned rather
            // than null.
            if (rL_Tables != null)
            {
                // Each pair holds lID_Kostenstelle as key and szBezeichnung as value, in the order
                // GetAll returns the rows.
                foreach (CostCenterI rT in rL_Tables)
                {
                    string sID = rT.GetID();
                    string sName = rT.GetName();
                    rL_Subject.Add(
                        new KeyValuePair<string, string>(
                            sID,
                            sName
                        )
                    );
                }
            }
            return rL_Subject.ToArray();
        }

        public CostCenterI GetByID(string i_sID)
        {
            // The row is matched on lID_Kostenstelle; the cast relies on the rows having been
            // built by CreateRowInstance.
            return (CostCenterI)GetByField(
                m_sID,
                i_sID
            );
        }
    }
}
