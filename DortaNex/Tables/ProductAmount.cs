/*
 * Keeps the quantity rows of FK_Menge and the price rows of FK_Preismatrix for one article, adding
 * whatever is missing. ProductAmount.Insert walks quantity numbers 1 to 4 and adds any missing
 * quantity row. For each of those quantities it then builds a ProductAmountPrice and calls its
 * Insert, which walks price groups 1 to 3 in the same way. Both classes limit their base table to
 * one article (and, for prices, one quantity) through m_saTableWHERE, set in the constructor. Each
 * insert or update is followed by Refresh(false) before the next lookup.
 */
using DortaNex.SQLAnywhere;

namespace DortaNex.Tables // Namespace für Tabellen im Mandanten.
{
    class ProductAmountPrice : AbstractTable // Tabelle FK_Preismatrix.
                                             // Kaum von mir genutzt außer zur Preissetzung bei Mengeneinheit '1' (hinterlegt in ProductAmount)!
    {
        private const string m_sTablePREISMATRIX = "FK_Preismatrix";
        public const string m_sVK_PREIS_EUR = "Vk_preis_eur";

        private string m_sArticleNo;
        private string m_sAmountNo;

        public ProductAmountPrice(string i_sArticleNo, string i_sAmountNo) // Normaler Konstruktor.
            : base(m_sTablePREISMATRIX)
        {
            // Both conditions are joined to scope this table to one article and one quantity
            // number; SqlText.Escape doubles any single quote in the values before they are placed
            // inside the quoted literals.
            m_saTableWHERE = new string[2];
            m_saTableWHERE[0] = "ArtikelNr='" + SqlText.Escape(i_sArticleNo) + "'";
            m_saTableWHERE[1] = "MengeNr='"   + SqlText.Escape(i_sAmountNo)  + "'";

            m_sArticleNo = i_sArticleNo;
            m_sAmountNo = i_sAmountNo;
        }

        /// <summary>
        /// Factory called by the base table: each raw data row is wrapped as a ProductAmountPriceI
        /// bound to this table.
        /// </summary>
        protected override AbstractTableI CreateRowInstance(string[] i_saData)
        {
            return new ProductAmountPriceI(this, i_saData);
        }

        public ProductAmountPriceI GetByPricegroup(string i_sPricegroup)
        {
            return (ProductAmountPriceI)GetByField("PreisgrpNr", i_sPricegroup);
        }

        /// <summary>
        /// The price string is normalized by a round trip through decimal before it is stored; the
        /// method always returns true.
        /// </summary>
        public bool Insert(string i_sPrice)
        {
            // Preis im richtigen Format setzen:
            decimal lPrice = xLx.String2Decimal(i_sPrice);
            string local_sPrice = xLx.Decimal2String(lPrice);

            // Update oder Insert?
            string[] local_saColumns = new string[4] { "ArtikelNr", "MengeNr", "PreisgrpNr", m_sVK_PREIS_EUR };
            // Index 2 (PreisgrpNr) is filled on each pass; index 3 holds the price, which only
            // price group 1 can receive because it is blanked from group 2 on and never restored.
            string[] local_saValues =  new string[4] { m_sArticleNo, m_sAmountNo, "", local_sPrice };

            // Price groups 1, 2 and 3 (the loop stops before 4).
            for (int i = 1; i < 4; i++)
            {
                string local_sPricegroup = i.ToString();

                if (GetByPricegroup(local_sPricegroup) == null)
                {
                    local_saValues[2] = local_sPricegroup;
                    // Once blanked, the value stays blank for the remaining passes, so groups 2
                    // and 3 are written with an empty price.
                    if (i != 1) // Die Werte für VK sind ab dem zweiten Eintrag in der Z.Ä. null.
                    {
                        local_saValues[3] = "";
                    }

                    SQLAnywhereQuerys.RowInsert(m_sTablePREISMATRIX, local_saColumns, local_saValues);
                    Refresh(false);
                }
                else if (m_sAmountNo == "1" && i == 1) // Bei Menge '1' den Wert updaten, immer.
                {
                    // The condition is rebuilt with literal '1' for quantity and group, which
                    // matches this branch, rather than reusing m_saTableWHERE with its instance
                    // quantity.
                    string[] local_saWHERE   = new string[3] { "ArtikelNr='" + SqlText.Escape(m_sArticleNo) + "'", "MengeNr='1'", "PreisgrpNr='1'" };
                    string[] local_saUpdateColumns = new string[1] { m_sVK_PREIS_EUR };
                    string[] local_saUpdateValues  = new string[1] { local_sPrice };

                    SQLAnywhereQuerys.RowUpdate(m_sTablePREISMATRIX, null, null, local_saUpdateColumns, local_saUpdateValues, local_saWHERE);
                    Refresh(false);
                }
            }

            return true;
        }
    }

    class ProductAmount : AbstractTable // Tabelle FK_Menge.
    {
        private const string m_sTableMENGE = "FK_Menge";

        private string m_sArticleNo;
        private ProductAmountPrice[] m_raT_Price;

        public ProductAmount(string i_sArticleNo) // Normaler Konstruktor.
            : base(m_sTableMENGE)
        {
            // Scopes the table to one article; the single quote in the article number is escaped.
            m_saTableWHERE = new string[1];
            m_saTableWHERE[0] = "ArtikelNr='" + SqlText.Escape(i_sArticleNo) + "'";

            m_sArticleNo = i_sArticleNo;
        }

        protected override AbstractTableI CreateRowInstance(string[] i_saData)
        {
            return new ProductAmountI(this, i_saData);
        }

        public string GetArticleNo()
        {
            return m_sArticleNo;
        }

        public ProductAmountI GetByAmountNo(string i_sAmountNo)
        {
            return (ProductAmountI)GetByField("MengenNr", i_sAmountNo);
        }

        public bool Insert(string i_sPrice)
        {
            // Five slots so quantity number i can index directly; slot 0 stays null, and the array
            // is replaced on every call.
            m_raT_Price = new ProductAmountPrice[5];

            string[] local_saColumns = new string[3] { "MengenNr", "ArtikelNr", "Menge" };

            // Quantity numbers 1 to 4.
            for (int i = 1; i < 5; i++)
            {
                // Update oder Insert?
                string local_sAmountNo = i.ToString();

                if (GetByAmountNo(local_sAmountNo) == null)
                {
                    // A newly created quantity row starts with amount "0".
                    string[] local_saValues = new string[3] { local_sAmountNo, m_sArticleNo, "0" };

                    SQLAnywhereQuerys.RowInsert(m_sTableMENGE, local_saColumns, local_saValues);
                    Refresh(false);
                }

                // A price table is built for every quantity, whether its row existed or was just
                // added. Only quantity 1 receives the caller's price; quantities 2 to 4 pass an
                // empty string, and the normalized form of that is what their group 1 rows get.
                ProductAmountPrice local_T_Price = new ProductAmountPrice(m_sArticleNo, local_sAmountNo);
                local_T_Price.Insert(i == 1 ? i_sPrice : "");
                m_raT_Price[i] = local_T_Price;
            }

            return true;
        }
    }
}
