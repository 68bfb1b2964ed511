/*
 * Wraps one article-group row, reading its number, parent, names and inland account by field name.
 * It walks the group tree through the ArticleGroup singleton: GetParentGroup resolves the parent,
 * GetChildren loads and keeps the child list, and GetChildDummy_19 searches that list by short
 * name.
 */
using System.Collections.Generic;
using DortaNex.SQLAnywhere;

namespace DortaNex.Tables
{
    internal class ArticleGroupI : AbstractTableI
    {
        /// <summary>
        /// Zugeordnete Kinder der Ware
        /// </summary>
        private List<ArticleGroupI> m_rT_Children = null;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="i_rArticleGroup"></param>
        /// <param name="i_saData"></param>
        public ArticleGroupI(
            ArticleGroup    i_rArticleGroup
        ,   string[]        i_saData)
            : base(i_rArticleGroup, i_saData)
        {
        }

        /// <summary>
        /// ID of the article group
        /// </summary>
        /// <returns></returns>
        public string GetID()
        {
            return GetFieldValue("WarengrpNr");
        }

        /// <summary>
        /// ID of the parent group
        /// </summary>
        /// <returns></returns>
        public string GetParent()
        {
            return GetFieldValue("Parent");
        }

        public string GetName()
        {
            return GetFieldValue("Bezeichnung");
        }

        public string GetNameShort()
        {
            return GetFieldValue("Bezeichnung_kurz");
        }

        public string GetAccountNoInland()
        {
            return GetFieldValue("Kontierung_inland");
        }


        public ArticleGroupI GetParentGroup()
        {
            string sParent = GetParent();
            // A parent of "" or "0" marks a top-level group, so no lookup is made and null is
            // returned.
            if(sParent == "" || sParent == "0")
            {
                return null;
            }

            return ArticleGroup.GetInstance().GetByID(sParent);
        }

        public List<ArticleGroupI> GetChildren()
        {
            if(m_rT_Children == null)
            {
                // The list is loaded on the first call only; later calls return the same list, so
                // groups added afterwards are not seen through this object.
                m_rT_Children = ArticleGroup.GetInstance().GetByParent(this.GetID());
            }
            return m_rT_Children;
        }

        public ArticleGroupI GetChildDummy_19()
        {
            List<ArticleGroupI> rL_Children = GetChildren();
            // E.g. a short name of "GET" makes the search look for a child named "GET_19"; the
            // first matching child is returned, and null when none matches.
            string sName = this.GetNameShort() + "_19";
            foreach(ArticleGroupI rT in rL_Children)
            {
                if(rT.GetNameShort() == sName)
                {
                    return rT;
                }
            }
            return null;
        }
    }
}
