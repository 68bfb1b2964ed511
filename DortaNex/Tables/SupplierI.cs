/*
 * Wraps one supplier row and reads its columns by the names defined in Supplier.
 */
using DortaNex.SQLAnywhere;


// Lieferanten

namespace DortaNex.Tables
{
    class SupplierI : AbstractTableI
    {
        public SupplierI(Supplier i_rSupplier, string[] i_saData) : base(i_rSupplier, i_saData)
        {
        }

        public string GetSupplierNo()
        {
            return GetFieldValue(Supplier.m_sLIEFERANTEN_NR);
        }

        public string GetCompanyName()
        {
            return GetFieldValue(Supplier.m_sANSCHRIFT_FIRMA);
        }

        public bool HasGrossPrices()
        {
            // Only the exact value "1" counts as true; null or any other value gives false.
            return GetFieldValue(Supplier.m_sKONDITIONEN_EK_BRUTTO) == "1";
        }
    }
}
