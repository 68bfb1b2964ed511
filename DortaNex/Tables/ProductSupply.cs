/*
 * Reads and writes the supplier-source rows of FK_ArtikelBezugsQ: supplier number, order number,
 * purchase price and delivery priority per supplier. Three constructors scope the table by
 * supplier alone, by supplier plus order number, or by article. Only the article constructor
 * stores the article number and product, which Insert writes and the gross-price conversion needs.
 * The query helpers walk the rows from GetAll through ProductSupplyI getters, optionally skipping
 * one supplier, and build order-number lists, prices, an average and a maximum priority on top of
 * them. Insert adds or updates one supplier's row, DeleteMissing decides which supplier rows
 * outlast an import, and StraightenPriorities closes gaps in the priority numbers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DortaNex.SQLAnywhere;

namespace DortaNex.Tables // Namespace für Tabellen im Mandanten.
{
    internal static class SqlText
    {
        /// <summary>
        /// Returns null for null; otherwise each single quote is doubled, e.g. a'b becomes a''b, so
        /// the value can sit inside a quoted SQL literal.
        /// </summary>
        public static string Escape(string i_sValue)
        {
            return i_sValue == null ? null : i_sValue.Replace("'", "''");
        }
    }

    class ProductSupply : AbstractTable // Tabelle FK_ArtikelBezugsQ.
    {
        private const string m_sTableBEZUGSQ = "FK_ArtikelBezugsQ";

        //
        // Feldnamen:
        public const string m_sARTIKEL_NR  = "ArtikelNr";
        public const string m_sLIEFERANTEN_NR = "LieferantenNr";
        public const string m_sLIEFER_PRIO = "LieferPrio";
        public const string m_sBESTELL_NR = "BestellNr";
        public const string m_sEK_PREIS_EUR = "Ek_preis_eur";

        //
        // Private:
        private string m_sArticleNo;
        private ProductI m_rProduct;



        /// <summary>
        /// The bool argument only selects this overload and is not read. Article number and product
        /// stay null here, so GetAllPrices never converts to gross for a table built this way.
        /// </summary>
        public ProductSupply(string i_sITS_SupplierNo, bool l_bDummyITScope) // Konstruktor bei Übergabe von ITScopeSupplierNo
            : base(m_sTableBEZUGSQ)
        {
            m_saTableWHERE = new string[1];
            m_saTableWHERE[0] = m_sLIEFERANTEN_NR + "='" + SqlText.Escape(i_sITS_SupplierNo) + "'";
        }



        /// <summary>
        /// Scopes to the row(s) of one supplier with one order number; article number and product
        /// stay null.
        /// </summary>
        public ProductSupply(string i_sSupplierNo, string i_sOrderNo) // Konstruktor bei Übergabe von SupplierNo und OrderNo
            : base(m_sTableBEZUGSQ)
        {
            m_saTableWHERE = new string[2];
            m_saTableWHERE[0] = m_sLIEFERANTEN_NR + "='" + SqlText.Escape(i_sSupplierNo) + "'";
            m_saTableWHERE[1] = m_sBESTELL_NR + "='" + SqlText.Escape(i_sOrderNo) + "'";
        }



        /// <summary>
        /// The only constructor that sets m_sArticleNo and m_rProduct.
        /// </summary>
        public ProductSupply(string i_sArticleNo, ProductI i_rProduct) // Normaler Konstruktor.
            : base(m_sTableBEZUGSQ)
        {
            m_saTableWHERE = new string[1];
            m_saTableWHERE[0] = m_sARTIKEL_NR + "='" + SqlText.Escape(i_sArticleNo) + "'";

            m_sArticleNo = i_sArticleNo;
            m_rProduct   = i_rProduct;
        }



        protected override AbstractTableI CreateRowInstance(string[] i_saData)
        {
            return new ProductSupplyI(this, i_saData);
        }



        /// <summary>
        /// Collects order numbers of all rows in this table's scope in GetAll order, duplicates
        /// included; the array is empty when GetAll returns null.
        /// </summary>
        public string[] GetAllOrderNo()
        {
            List<AbstractTableI> lAllProductSupply = GetAll();
            List<string> lAllOrderNo = new List<string>();

            if (lAllProductSupply != null)
            {
                foreach (ProductSupplyI local_rProductSupply in lAllProductSupply)
                {
                    string local_sOrderNo = local_rProductSupply.GetOrderNo();
                    lAllOrderNo.Add(local_sOrderNo);
                }
            }

            return lAllOrderNo.ToArray();
        }

        /// <summary>
        /// Supplier numbers of all rows except the given ITScope supplier; duplicates are kept.
        /// </summary>
        public string[] GetAllSupplierNo(string i_sITScope_SupplierNo)
        {
            List<AbstractTableI> lAllProductSupply = GetAll();
            List<string> lAllSupplierNo = new List<string>();

            if (lAllProductSupply != null)
            {
                foreach (ProductSupplyI local_rProductSupply in lAllProductSupply)
                {
                    string local_sSupplierNo = local_rProductSupply.GetSupplierNo();

                    if (local_sSupplierNo != i_sITScope_SupplierNo) // ITScope nicht mit in die Liste aufnehmen, da i.d.R. nicht im Update enthalten.
                    {
                        lAllSupplierNo.Add(local_sSupplierNo);
                    }
                }
            }

            return lAllSupplierNo.ToArray();
        }

        /// <summary>
        /// Returns one price per row, skipping rows of i_sExceptSupplierNo when it is given, and
        /// converting to gross only when asked to and the table was built by article.
        /// </summary>
        public decimal[] GetAllPrices(bool i_bForceGrossPrices, string i_sExceptSupplierNo = null)
        {
            List<AbstractTableI> lAllProductSupply = GetAll();
            List<decimal> lAllPrices = new List<decimal>();

            if (lAllProductSupply != null)
            {
                foreach (ProductSupplyI local_rProductSupply in lAllProductSupply)
                {
                    if (i_sExceptSupplierNo == null || local_rProductSupply.GetSupplierNo() != i_sExceptSupplierNo)
                    {
                        string  local_sPrice = local_rProductSupply.GetPrice();
                        decimal local_cPrice = 0.0M;

                        // An unparsable price leaves the out value at 0, so the row still
                        // contributes 0 to the list and to any average. Parsing follows the
                        // current culture.
                        Decimal.TryParse(local_sPrice, out local_cPrice);

                        // Muss Brutto zurückgegeben werden? Falls Lieferant Netto und ProductI lädt Brutto, muss umgerechnet werden:
                        if (i_bForceGrossPrices && m_sArticleNo != null && m_rProduct != null)
                        {
                            // Conversion happens only when the supplier is found and keeps net
                            // prices and the product's article group resolves; otherwise the
                            // parsed price is used as is.
                            SupplierI       local_rSupplier = Supplier.GetInstance().GetBySupplierNo(local_rProductSupply.GetSupplierNo());
                            if (local_rSupplier != null && local_rSupplier.HasGrossPrices() == false)
                            {
                                string local_sArticleGroup = m_rProduct.GetArticleGroup();
                                ArticleGroupI local_rArticleGroup = ArticleGroup.GetInstance().GetByID(local_sArticleGroup);
                                if (local_rArticleGroup != null)
                                {
                                    // The VAT rate comes from the article group's inland account.
                                    decimal local_cTax = SQLAnywhereQuerys.GetAccountTaxRate(local_rArticleGroup.GetAccountNoInland());
                                    local_cPrice = xLx.AddVAT(local_cPrice, local_cTax, true);
                                }
                            }
                        }

                        lAllPrices.Add(local_cPrice);
                    }
                }
            }

            return lAllPrices.ToArray();
        }

        /// <summary>
        /// Arithmetic mean of GetAllPrices, e.g. prices 10, 20 and an unparsable one (0) give 30 /
        /// 3 = 10. With no rows the division is skipped and 0 is formatted; i_iDigits is passed to
        /// Decimal2String unchanged.
        /// </summary>
        public string GetPriceAverage(string i_sExceptSupplierNo = null, int i_iDigits = -1, bool i_bForceGrossPrices = false)
        {
            decimal[] lAllPrices   = GetAllPrices(i_bForceGrossPrices, i_sExceptSupplierNo);
            decimal   lPriceAverage = 0.0M;

            foreach (decimal local_cPrice in lAllPrices)
            {
                lPriceAverage += local_cPrice;
            }

            if (lAllPrices.Length > 0)
            {
                lPriceAverage /= lAllPrices.Length;
            }

            return xLx.Decimal2String(lPriceAverage, i_iDigits);
        }

        /// <summary>
        /// Priority strings of all rows, skipping the excluded supplier when one is given.
        /// </summary>
        public string[] GetAllPriorities(string i_sExceptSupplierNo = null)
        {
            List<AbstractTableI> lAllProductSupply = GetAll();
            List<string> lAllPriorities = new List<string>();

            if (lAllProductSupply != null)
            {
                foreach (ProductSupplyI local_rProductSupply in lAllProductSupply)
                {
                    if (i_sExceptSupplierNo == null || local_rProductSupply.GetSupplierNo() != i_sExceptSupplierNo)
                    {
                        string local_sPriority = local_rProductSupply.GetPriority();
                        lAllPriorities.Add(local_sPriority);
                    }
                }
            }

            return lAllPriorities.ToArray();
        }

        /// <summary>
        /// Highest numeric priority, ignoring the ITScope supplier's row; unparsable values count
        /// as 0, and with no rows the result is 0.
        /// </summary>
        public int GetMaxPriority()
        {
            string[] lAllPriorities = GetAllPriorities(xLx.SupplierGetITScopeSupplierNo());

            int lPriorityMax = 0;
            foreach (string local_sPriority in lAllPriorities)
            {
                int local_iPriority;
                int.TryParse(local_sPriority, out local_iPriority);

                if (local_iPriority > lPriorityMax)
                {
                    lPriorityMax = local_iPriority;
                }
            }

            return lPriorityMax;
        }

        /// <summary>
        /// Returns whatever GetByField yields for this supplier number within the table's scope,
        /// cast to ProductSupplyI.
        /// </summary>
        public ProductSupplyI GetBySupplierNo(string i_sSupplierNo)
        {
            return (ProductSupplyI)GetByField(m_sLIEFERANTEN_NR, i_sSupplierNo);
        }

        /// <summary>
        /// Inserts a row for a supplier not yet present in the scope, or otherwise updates its row
        /// under conditions. The purchase price is normalized first, and the parameter is
        /// overwritten with the formatted value used in both branches. Always returns true.
        /// </summary>
        public bool Insert(string i_sSupplierNo, string i_sProductName, string i_sOrderNo, string i_sOrderAmount, string i_sPurchasePrice, string i_sDeliveryTime, string i_sSupplierPrority = null)
        {
            // Preis im richtigen Format setzen:
            decimal lPurchasePrice = xLx.String2Decimal(i_sPurchasePrice);
            i_sPurchasePrice = xLx.Decimal2String(lPurchasePrice);

            // Update oder Insert?
            if (GetBySupplierNo(i_sSupplierNo) == null)
            {
                // A new supplier goes to the end: the highest LieferPrio in scope plus one, e.g.
                // existing 1 to 3 gives 4; any result below 1 is raised to 1.
                int local_iPriority = SQLAnywhereQuerys.GetMaxID(m_sTableBEZUGSQ, m_sLIEFER_PRIO, m_saTableWHERE) + 1;
                if (local_iPriority < 1)
                {
                    local_iPriority = 1;
                }

                string local_sPriority = local_iPriority.ToString();
                string[] local_saColumns = new string[12] { m_sARTIKEL_NR, m_sLIEFERANTEN_NR, "Bezeichnung", m_sLIEFER_PRIO, m_sBESTELL_NR, "BestellMenge_default", m_sEK_PREIS_EUR, "Lieferzeit", "dftEk_Preisfaktor", "bDatanormArtikel", "lDatanormKatalog", "lDatanormOptionen" };
                // Values line up with the columns above; the price factor is fixed at "1" and the
                // three Datanorm fields at "0".
                string[] local_saValues  = new string[12] { m_sArticleNo, i_sSupplierNo, i_sProductName, local_sPriority, i_sOrderNo, i_sOrderAmount, i_sPurchasePrice, i_sDeliveryTime, "1", "0", "0", "0" };

                SQLAnywhereQuerys.RowInsert(m_sTableBEZUGSQ, local_saColumns, local_saValues);
                Refresh(false);
            }
            else
            {
                // Andere Lieferanten als ITScope nur updaten, wenn Preis != 0, ansonsten belassen.
                if (i_sSupplierNo == xLx.SupplierGetITScopeSupplierNo() || lPurchasePrice != 0.0M)
                {
                    // The update is narrowed to this article and supplier, independent of how
                    // m_saTableWHERE was scoped.
                    string[] local_saWHERE  = new string[2] { m_sARTIKEL_NR + "='" + SqlText.Escape(m_sArticleNo) + "'", m_sLIEFERANTEN_NR + "='" + SqlText.Escape(i_sSupplierNo) + "'" };
                    string[] local_saColumns = new string[6] { "Bezeichnung", m_sBESTELL_NR, "BestellMenge_default", m_sEK_PREIS_EUR, "Lieferzeit", "dftEk_Preisfaktor" };
                    string[] local_saValues  = new string[6] { i_sProductName, i_sOrderNo, i_sOrderAmount, i_sPurchasePrice, i_sDeliveryTime, "1" };

                    // Priority is only changed when passed; appending to both arrays keeps columns
                    // and values aligned by position.
                    if (i_sSupplierPrority != null)
                    {
                        string[] local_saColumnsAddendum = new string[1] { m_sLIEFER_PRIO };
                        string[] local_saValuesAddendum  = new string[1] { i_sSupplierPrority };

                        local_saColumns = local_saColumns.Concat(local_saColumnsAddendum).ToArray();
                        local_saValues  = local_saValues .Concat(local_saValuesAddendum) .ToArray();
                    }

                    SQLAnywhereQuerys.RowUpdate(m_sTableBEZUGSQ, null, null, local_saColumns, local_saValues, local_saWHERE);
                    Refresh(false);
                }
            }

            return true;
        }

        /// <summary>
        /// Builds the list of suppliers to keep and hands it, with the old list, to the base
        /// DeleteMissing. Old suppliers are all except ITScope, which is only added when
        /// i_iAllSuppliersNo is 0. The keep list starts with the new suppliers and gains every old
        /// one that is neither new nor selected, so only selected suppliers absent from the import
        /// fall out. Example: old {A, B, C}, new {A}, selected {B} gives keep {A, C}, so B is the
        /// only old supplier not kept.
        /// </summary>
        public void DeleteMissing(int i_iAllSuppliersNo, List<string> i_saSuppliersSelected, string i_sITScope_SupplierNo, string[] i_saNewSupplierNo)
        {
            string[] lAllOldSupplierNo = GetAllSupplierNo(i_sITScope_SupplierNo);

            if (i_iAllSuppliersNo == 0) // ITScope-Lieferant nur löschen wenn nur Datanorm.
            {
                string[] lITScopeSupplierNo = new string[1] { i_sITScope_SupplierNo };
                lAllOldSupplierNo = lAllOldSupplierNo.Concat(lITScopeSupplierNo).ToArray();
            }

            List<string> lSuppliersInUseNow = new List<string>(i_saNewSupplierNo);
            foreach (string local_sOldSupplierNo in lAllOldSupplierNo)
            {
                if (lSuppliersInUseNow.Contains(local_sOldSupplierNo) == false && i_saSuppliersSelected.Contains(local_sOldSupplierNo) == false)
                {
                    lSuppliersInUseNow.Add(local_sOldSupplierNo); // Lieferanten mit eingetragenen Bezügen, die nicht im Update enthalten oder nur manuell in x.Lx erfasst wurden, sollen nicht gelöscht werden.
                }
            }
            // Reassigning the parameter replaces only the local reference; the caller's array is
            // unchanged.
            i_saNewSupplierNo = lSuppliersInUseNow.ToArray();

            DeleteMissing(m_sLIEFERANTEN_NR, i_saNewSupplierNo, lAllOldSupplierNo);
        }

        /// <summary>
        /// Existing WHERE conditions are copied and one slot is reserved at the end for the
        /// priority being renumbered.
        /// </summary>
        public void StraightenPriorities() // Prioritäten lückenlos aufschein und entsprechend bereinigen. Z.B. Priorität 6 -> Priorität 2, wenn 2 bis 5 nicht vorhanden.
        {
            string[] lNewWHERE = new string[m_saTableWHERE.Length + 1];
            for (int i = 0; i < m_saTableWHERE.Length; i++)
            {
                lNewWHERE[i] = m_saTableWHERE[i];
            }

            string[] lColumns = new string[1] { m_sLIEFER_PRIO };
            string[] lValues  = new string[1] { "" };

            string[] lAllPriorities = GetAllPriorities();
            List<int> lPriorities = new List<int>();
            foreach (string local_sPriority in lAllPriorities)
            {
                int local_iPriority = 0;
                // Unparsable priorities become 0; duplicates are removed before sorting, so all
                // rows sharing a priority are moved together by one update.
                int.TryParse(local_sPriority, out local_iPriority);
                lPriorities.Add(local_iPriority);
            }

            int[] lAllPrioritiesSorted = lPriorities.Distinct().ToArray();
            Array.Sort(lAllPrioritiesSorted);

            int lLastSeenPriority = 0;
            // Each step expects the previous expected value plus one; a larger value is moved down
            // to it. Example: priorities 1, 3, 3, 6 become distinct 1, 3, 6; 3 is updated to 2 and
            // 6 to 3. Values not above the expected number, such as 0, stay and still use up a
            // number: 0 and 2 both stay as they are.
            foreach (int local_iPriority in lAllPrioritiesSorted)
            {
                int local_iPriorityCorrect = lLastSeenPriority + 1;
                if (local_iPriority > local_iPriorityCorrect)
                {
                    lValues[0] = local_iPriorityCorrect.ToString();
                    // The reserved last slot is overwritten for each update, leaving the copied
                    // scope conditions in front of it intact.
                    lNewWHERE[lNewWHERE.Length - 1] = m_sLIEFER_PRIO + "='" + local_iPriority + "'"; // Ja, letzter Eintrag zwingend. ;)

                    SQLAnywhereQuerys.RowUpdate(m_sTableBEZUGSQ, null, null, lColumns, lValues, lNewWHERE);
                }

                lLastSeenPriority = local_iPriorityCorrect;
            }
        }
    }
}
