using DortaNex.SQLAnywhere;

namespace DortaNex.Tables   // FK_Config
{
    /// <summary>
    /// Einstellungen des Mandanten aus FK_Config
    /// </summary>
    internal class CompanyOptions : CompanyConfig
    {
        /// <summary>
        /// Option names are looked up in the m_sNAME column.
        /// </summary>
        private const string    m_sNAME_PREISE_BRUTTO       = "fPreiseBrutto";
        private const string    m_sNAME_WAEHRUNG            = "lWaehrung";
        private const string    m_sNAME_LAGER_NEGATIV       = "fLagerNegativ";

        // Nummernkreise: lState = nächste freie Nummer
        public const string     m_sNAME_NR_AUFTRAG          = "lNaechsteAuftragsNr";
        public const string     m_sNAME_NR_LIEFERANT        = "lNaechsteLieferantenNr";

        /// <summary>
        /// Verkaufspreise sind Bruttopreise
        /// </summary>
        /// <returns></returns>
        public bool HasGrossPrices()
        {
            return GetOption(m_sNAME_PREISE_BRUTTO);
        }

        /// <summary>
        /// Negativer Lagerbestand ist erlaubt
        /// </summary>
        /// <returns></returns>
        public bool AllowsNegativeStock()
        {
            return GetOption(m_sNAME_LAGER_NEGATIV);
        }

        /// <summary>
        /// Währung des Mandanten, null wenn nicht eingestellt
        /// </summary>
        /// <returns></returns>
        public string GetCurrency()
        {
            CompanyConfigI rCompanyConfigI = (CompanyConfigI)GetByField(m_sNAME, m_sNAME_WAEHRUNG);
            // An empty state is treated like a missing row.
            if (rCompanyConfigI != null && rCompanyConfigI.GetState() != "")
            {
                return rCompanyConfigI.GetState();
            }
            return null;
        }

        /// <summary>
        /// Nummernkreis: Zeile mit der nächsten Nummer oder null, wenn der Mandant keinen hat
        /// </summary>
        /// <param name="i_sNAME"></param>
        /// <returns></returns>
        public CompanyConfigI GetNumberRange(string i_sNAME)
        {
            return (CompanyConfigI)GetByField(m_sNAME, i_sNAME);
        }

        /// <summary>
        /// Nummernkreis hinter die vergebene Nummer setzen (nie zurück)
        /// </summary>
        /// <param name="i_sNAME"></param>
        /// <param name="i_sNoUsed"></param>
        public void SetNumberRangeUsed(string i_sNAME, string i_sNoUsed)
        {
            CompanyConfigI rCompanyConfigI = GetNumberRange(i_sNAME);
            long nUsed;
            long nNext;
            // For an unknown range or a non-numeric number, nothing happens.
            if (rCompanyConfigI != null && long.TryParse(i_sNoUsed, out nUsed))
            {
                // An empty or unparsable state counts as 0.
                long.TryParse(rCompanyConfigI.GetState(), out nNext);
                // The range only moves forward. Used 41 with next 40 writes 42; used 39 with next
                // 40 writes nothing.
                if (nUsed + 1 > nNext)
                {
                    // The row is keyed by name. The refresh makes GetNumberRange read the new
                    // value.
                    SQLAnywhereQuerys.RowUpdate(m_sTableFIRMA, m_sNAME, i_sNAME, new string[] { m_sSTATE }, new string[] { (nUsed + 1).ToString() });
                    Refresh(false);
                }
            }
        }
    }
}
