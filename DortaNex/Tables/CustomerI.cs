/*
 * Wraps one customer row and reads each column by the name constant defined on Customer, so
 * renaming a column there changes the matching getter here. Every getter returns the raw string
 * from GetFieldValue, with no conversion or trimming.
 */
using DortaNex.SQLAnywhere;


// Kunden

namespace DortaNex.Tables
{
    class CustomerI : AbstractTableI
    {
        /// <summary>
        /// Built by Customer.CreateRowInstance from the owning table and the row's column values.
        /// </summary>
        public CustomerI(Customer i_rCustomer, string[] i_saData) : base(i_rCustomer, i_saData)
        {
        }

        public string GetCustomerNo()   { return GetFieldValue(Customer.m_sKUNDEN_NR); }
        public string GetMatchcode()    { return GetFieldValue(Customer.m_sMATCHCODE); }
        public string GetTitle()        { return GetFieldValue(Customer.m_sANSCHRIFT_ANREDE); }
        public string GetCompanyName()  { return GetFieldValue(Customer.m_sANSCHRIFT_FIRMA); }
        public string GetLastname()     { return GetFieldValue(Customer.m_sANSCHRIFT_NAME); }
        public string GetFirstname()    { return GetFieldValue(Customer.m_sANSCHRIFT_VORNAME); }
        public string GetStreet()       { return GetFieldValue(Customer.m_sANSCHRIFT_STRASSE); }
        public string GetStreetNo()     { return GetFieldValue(Customer.m_sANSCHRIFT_HAUS_NR); }
        public string GetZipcode()      { return GetFieldValue(Customer.m_sANSCHRIFT_PLZ); }
        public string GetCity()         { return GetFieldValue(Customer.m_sANSCHRIFT_ORT); }
        public string GetCountry()      { return GetFieldValue(Customer.m_sANSCHRIFT_LAND); }
        /// <summary>
        /// GetTel reads Tel1 and GetMobile reads Tel2. Customer.GetAllFullData relies on this
        /// pairing.
        /// </summary>
        public string GetTel()          { return GetFieldValue(Customer.m_sANSCHRIFT_TEL1); }
        public string GetMobile()       { return GetFieldValue(Customer.m_sANSCHRIFT_TEL2); }
        public string GetFax()          { return GetFieldValue(Customer.m_sANSCHRIFT_FAX); }
        public string GetEmail()        { return GetFieldValue(Customer.m_sANSCHRIFT_EMAIL); }
        public string GetTaxID()        { return GetFieldValue(Customer.m_sUST_ID_NR); }

        /// <summary>
        /// True only when the flag holds exactly "1"; "0", an empty string or any other text counts
        /// as active.
        /// </summary>
        public bool IsInactive()
        {
            return GetFieldValue(Customer.m_sINAKTIV) == "1";
        }
    }
}
