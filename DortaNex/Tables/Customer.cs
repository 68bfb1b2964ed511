/*
 * Maps the customer table to CustomerI rows and offers lookups on it. The constructor names the
 * table and sets the sort column. The base class loads the rows through GetAll and builds each one
 * via CreateRowInstance, so every row it hands back is a CustomerI. GetAllFullData turns all rows
 * into string arrays in a fixed field order that callers depend on.
 */
using System.Collections.Generic;
using DortaNex.SQLAnywhere;

// Kunden

namespace DortaNex.Tables
{
    class Customer : AbstractTable
    {
        // Tabelle
        public const string m_sTableKUNDE = "FK_Kunde";

        // Felder
        public const string m_sKUNDEN_NR                = "KundenNr";
        public const string m_sMATCHCODE                = "Matchcode";
        public const string m_sANSCHRIFT_ANREDE         = "Anschrift_Anrede";
        public const string m_sANSCHRIFT_FIRMA          = "Anschrift_Firma";
        public const string m_sANSCHRIFT_NAME           = "Anschrift_Name";
        public const string m_sANSCHRIFT_VORNAME        = "Anschrift_Vorname";
        public const string m_sANSCHRIFT_STRASSE        = "Anschrift_Strasse";
        public const string m_sANSCHRIFT_HAUS_NR        = "Anschrift_HausNr";
        public const string m_sANSCHRIFT_PLZ            = "Anschrift_Plz";
        public const string m_sANSCHRIFT_ORT            = "Anschrift_Ort";
        public const string m_sANSCHRIFT_LAND           = "Anschrift_Land";
        public const string m_sANSCHRIFT_TEL1           = "Anschrift_Tel1";
        public const string m_sANSCHRIFT_TEL2           = "Anschrift_Tel2";
        public const string m_sANSCHRIFT_FAX            = "Anschrift_Fax";
        public const string m_sANSCHRIFT_EMAIL          = "Anschrift_Email";
        public const string m_sUST_ID_NR                = "UStIdNr";
        /// <summary>
        /// Flag column read by CustomerI.IsInactive, where only the value "1" counts as inactive.
        /// </summary>
        public const string m_sINAKTIV                  = "bInaktiv";


        // Konstruktor
        public Customer() : base(m_sTableKUNDE)
        {
            // GetAll returns rows sorted by customer number, so GetAllFullData lists customers in
            // that order.
            m_sTableORDER_BY = m_sKUNDEN_NR;
        }

        /// <summary>
        /// The base class calls this for each loaded row. Returning CustomerI is what lets
        /// GetByCustomerNo and GetAllFullData cast the rows safely.
        /// </summary>
        protected override AbstractTableI CreateRowInstance(string[] i_saData)
        {
            return new CustomerI(this, i_saData);
        }


        /// <summary>
        /// Delegates to the base GetByField on the customer number column and casts the row it
        /// finds to CustomerI.
        /// </summary>
        public CustomerI GetByCustomerNo(string i_sCustomerNo)
        {
            return (CustomerI)GetByField(m_sKUNDEN_NR, i_sCustomerNo);
        }


        // Alle Kunden: {aktiv ("1" oder ""), KundenNr, Anrede, Name, Vorname, Firma, Strasse, HausNr, Plz, Ort, Land, Tel, Mobil, Fax, Email, UStId}
        // (ab Index 1 die Felder von LorraTra.Tables.Customers.Insert)
        public string[][] GetAllFullData()
        {
            List<AbstractTableI> rL_Rows = GetAll();
            List<string[]> saaCustomers = new List<string[]>();

            // A null result from GetAll gives an empty array, not null.
            if (rL_Rows != null)
            {
                foreach (CustomerI rT in rL_Rows)
                {
                    // The first element inverts the inactive flag: a customer whose flag is "0" or
                    // empty gets "1", and an inactive one gets "". The remaining elements must
                    // keep the order given in the comment above; Tel1 fills the phone slot and
                    // Tel2 the mobile slot.
                    saaCustomers.Add(new string[] { rT.IsInactive() ? "" : "1", rT.GetCustomerNo(), rT.GetTitle(),
                        rT.GetLastname(), rT.GetFirstname(), rT.GetCompanyName(), rT.GetStreet(), rT.GetStreetNo(),
                        rT.GetZipcode(), rT.GetCity(), rT.GetCountry(), rT.GetTel(), rT.GetMobile(), rT.GetFax(),
                        rT.GetEmail(), rT.GetTaxID() });
                }
            }

            return saaCustomers.ToArray();
        }
    }
}
