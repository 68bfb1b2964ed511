/*
 * Reads the product group table FK_Warengruppe through one shared instance sorted by group number.
 * It finds a group by its number, and it filters the cached full table down to the groups whose
 * parent matches a given ID.
 */
using System.Collections.Generic;
using DortaNex.SQLAnywhere;

namespace DortaNex.Tables   // FK_Warengruppe
{
    internal class ArticleGroup : AbstractTable
    {
        /// <summary>
        /// Name of Table
        /// </summary>
        public const string m_sTableWARENGRUPPE = "FK_Warengruppe";

        public const string m_sID               = "WarengrpNr";

        /// <summary>
        /// Created on the first GetInstance call and reused afterwards, so all callers share one
        /// row cache; AbstractTable.RefreshAll still empties that cache.
        /// </summary>
        private static ArticleGroup m_oINSTANCE = null;

        /// <summary>
        /// Constructor
        /// </summary>
        private ArticleGroup()
            : base(m_sTableWARENGRUPPE)
        {
            // Sets the ORDER BY used by GetAll and GetByField, so child lists come out in
            // group-number order.
            m_sTableORDER_BY = m_sID;
        }

        public static ArticleGroup GetInstance()
        {
            if (m_oINSTANCE == null)
            {
                m_oINSTANCE = new ArticleGroup();
            }
            return m_oINSTANCE;
        }

        /// <summary>
        /// create row instance
        /// </summary>
        /// <param name="i_saData"></param>
        /// <returns></returns>
        protected override AbstractTableI CreateRowInstance(string[] i_saData)
        {
            return new ArticleGroupI(this, i_saData);
        }

        public ArticleGroupI GetByID(string i_sID)
        {
            return (ArticleGroupI)GetByField(
                m_sID,
                i_sID
            );
        }

        /// <summary>
        /// Groups below the given group ("0": top level)
        /// </summary>
        /// <param name="i_sParentID"></param>
        /// <returns></returns>
        public List<ArticleGroupI> GetByParent(string i_sParentID)
        {
            // Works on the whole table held in the cache, which is reloaded after a refresh,
            // instead of running one query per parent.
            List<AbstractTableI> rL_Tables = GetAll();
            List<ArticleGroupI> rL_Children = new List<ArticleGroupI>();

            if (rL_Tables != null)
            {
                // The cast holds because CreateRowInstance creates only ArticleGroupI rows.
                foreach (ArticleGroupI rT in rL_Tables)
                {
                    // Keeps only exact matches of the parent value against i_sParentID. With no
                    // match the result is an empty list, never null.
                    if (rT.GetParent() == i_sParentID)
                    {
                        rL_Children.Add(rT);
                    }
                }
            }
            return rL_Children;
        }
    }
}
