/*
 * Looks up and creates supplier rows. GetInstance creates one shared instance on its first call
 * and reuses it. Lookups by number, match code or company name go through GetByField and return
 * SupplierI rows. Insert skips company names already present. It then picks a supplier number from
 * a preset next number or from the table maximum and tries up to 100 numbers. On success it
 * records the used number and creates a matching accounts entry through AccountsCode.
 */
using System.Collections.Generic;
using DortaNex.SQLAnywhere;

// Lieferanten

namespace DortaNex.Tables
{
    class Supplier : AbstractTable
    {
        // Tabelle
        public const string m_sTableLIEFERANT = "FK_Lieferant";

        // Felder
        public const string m_sLIEFERANTEN_NR           = "LieferantenNr";
        public const string m_sMATCHCODE                = "Matchcode";
        public const string m_sANSCHRIFT_FIRMA          = "Anschrift_Firma";
        public const string m_sKREDITOREN_NR            = "Kontierung_KreditorenNr";
        public const string m_sKONDITIONEN_EK_BRUTTO    = "bKonditionen_EK_brutto";


        /// <summary>
        /// Created lazily by GetInstance; the public constructor still allows separate instances.
        /// </summary>
        private static Supplier m_rT_Supplier;


        // Konstruktor
        public Supplier() : base(m_sTableLIEFERANT)
        { }

        public static Supplier GetInstance()
        {
            if (m_rT_Supplier == null) m_rT_Supplier = new Supplier();

            return m_rT_Supplier;
        }

        protected override AbstractTableI CreateRowInstance(string[] i_saData)
        {
            return new SupplierI(this, i_saData);
        }


        public SupplierI GetBySupplierNo(string i_sSupplierNo)
        {
            return (SupplierI)GetByField(m_sLIEFERANTEN_NR, i_sSupplierNo);
        }

        public SupplierI GetByMatchcode(string i_sMatchCode)
        {
            return (SupplierI)GetByField(m_sMATCHCODE, i_sMatchCode);
        }


        public SupplierI GetByCompanyName(string i_sName)
        {
            return (SupplierI)GetByField(m_sANSCHRIFT_FIRMA, i_sName);
        }


        public bool Insert(string i_sSupplierNo, string i_sMatchcode, string i_sCompanyName, string i_sStreet, string i_sStreetNumber, string i_sCityName, string i_sAreaCode)
        {
            // A company name already present counts as success: true is returned without writing
            // anything.
            if (GetByCompanyName(i_sCompanyName) == null)
            {
                int iMax = 1;
                string mMax = null;

                // Datenbank kann mit fixen Nummern arbeiten, welche in der Default-Tabelle oder XML-Datei hinterlegt sind
                KeyValuePair<string, string> lSupplier = xLx.GetIDNextSupplier();
                // The preset number is used only when key and value are non-empty and no supplier
                // has it yet. A non-numeric value leaves iMax at 0 from TryParse, so retries after
                // it continue at 1.
                if (lSupplier.Key != "" && lSupplier.Value != "" && GetBySupplierNo(lSupplier.Value) == null) { mMax = lSupplier.Value; int.TryParse(mMax, out iMax); }
                // Datenbank arbeitet mit aufsteigenden Nummern ohne Restriktionen bezueglich einzelner Kontenklassen
                if (mMax == null)
                {
                    // Fallback: table maximum plus one, at least 1; a maximum of 70012 gives
                    // 70013.
                    iMax = SQLAnywhereQuerys.GetMaxID(m_sTableLIEFERANT, m_sLIEFERANTEN_NR) + 1;
                    if (iMax < 1) iMax = 1;
                    mMax = iMax.ToString();
                }

                AccountsCode rAccountsCode = new AccountsCode();

                for (int k = 0; k < 100; k++)
                {
                    if (GetBySupplierNo(mMax) == null)
                    {
                        // The creditor account equals the supplier number unless AccountsCode
                        // already has that account number, in which case "0" is stored.
                        string lAccount = "0";
                        if (rAccountsCode.GetByAccountNo(mMax) == null) lAccount = mMax;
                        string[] saKeys     = { m_sLIEFERANTEN_NR   , m_sMATCHCODE  , "Anschrift_Anrede", m_sANSCHRIFT_FIRMA, "Anschrift_Strasse", "Anschrift_HausNr", "Anschrift_Ort", "Anschrift_PLZ", m_sKREDITOREN_NR };
                        string[] saValues   = { mMax                        , i_sMatchcode  , "Firma"           , i_sCompanyName  , i_sStreet           , i_sStreetNumber , i_sCityName , i_sAreaCode , lAccount        };
                        bool     bSuccess   = SQLAnywhereQuerys.RowInsert(m_sTableLIEFERANT, saKeys, saValues);
                        Refresh(false);
                        if (bSuccess)
                        {
                            // Only after a successful insert is the number stored as used and an
                            // accounts entry created under the company name.
                            xLx.SetIDNextSupplier(mMax);
                            rAccountsCode.Insert(mMax, i_sCompanyName);
                            return true;
                        }
                    }
                    iMax += 1;
                    mMax = iMax.ToString();
                }
                // All 100 candidates were taken or failed to insert.
                return false;
            }

            return true;
        }
    }
}
