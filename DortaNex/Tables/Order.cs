/*
 * Reads and creates rows in FK_Auftrag, seeing only rows that match the shared static filter
 * AuftragsKennung='0'. GetSQL_WHERE passes the same filter to the maximum-number queries. Insert
 * uses the caller's order number if it is free, and otherwise one above the current maximum. It
 * reformats the sums and assembles parallel column and value arrays with optional customer,
 * account, currency and address columns. It then tries up to 100 numbers. On success it records
 * the number through xLx.SetIDNextOrder and returns the row read back. Order positions go through
 * the OrderItem table that each OrderI creates lazily.
 */
using System.Collections.Generic;
using System.Linq;
using DortaNex.SQLAnywhere;

namespace DortaNex.Tables
{
    class Order
        : AbstractTable
    {
        public const string m_sTableAUFTRAG = "FK_Auftrag";

        public const string m_sAUFTRAGS_NR = "AuftragsNr";

        /// <summary>
        /// The constructor assigns the static m_saWHERE array itself, so this instance and
        /// GetSQL_WHERE share one filter array.
        /// </summary>
        public Order() : base( m_sTableAUFTRAG ) { m_saTableWHERE = m_saWHERE; }

        protected override AbstractTableI CreateRowInstance( string[] i_saData )
        {
            return new OrderI( this, i_saData );
        }

        public static string[] GetSQL_WHERE()
        {
            return m_saWHERE;
        }

        public OrderI GetByOrderNo( string i_sOrderNo )
        {
            return (OrderI)GetByField( m_sAUFTRAGS_NR, i_sOrderNo, null );
        }
        public OrderI Insert( string i_sOrderNo, string i_sCustomerNo, string i_sCustomerMatchcode, string[] i_saAddressBuyer,
            string i_sSumNet, string i_sSumGross, string i_sSumVAT, decimal i_dProfit,
            string i_sAccountNo = null, string i_sCurrency = null )
        {
            OrderI rT = null;
            int i = 1;
            string sIDUsed = null;
            // If the requested number is free it is tried first, and i is set to the current
            // maximum without adding 1. If that insert fails, the i++ at the end of the loop
            // continues at maximum+1. Example: requested "500", maximum 42, so "500" is tried,
            // then "43".
            if ( GetByOrderNo( i_sOrderNo ) == null )
            {
                sIDUsed = i_sOrderNo;
                i = SQLAnywhereQuerys.GetMaxID( m_sTableAUFTRAG, m_sAUFTRAGS_NR, GetSQL_WHERE() ); // schlägt sie fehl: ab der nächsten freien Nummer
            }
            // When the requested number is taken, numbering starts at maximum+1, raised to 1 if
            // the sum is below 1.
            if ( sIDUsed == null )
            {
                i = SQLAnywhereQuerys.GetMaxID( m_sTableAUFTRAG, m_sAUFTRAGS_NR, GetSQL_WHERE() ) + 1;
                if ( i < 1 ) i = 1;
                sIDUsed = i.ToString();
            }

            i_sSumNet = xLx.Decimal2String( xLx.String2Decimal( i_sSumNet ), -1 );
            i_sSumGross = xLx.Decimal2String( xLx.String2Decimal( i_sSumGross ), -1 );
            i_sSumVAT = xLx.Decimal2String( xLx.String2Decimal( i_sSumVAT ), -1 );
            string sDateToday = xLx.GetDate();

            if ( i_sCurrency == null )
            {
                i_sCurrency = xLx.C_GetCurrency();
            }
            // With the account defaulted to "0" and the currency filled from xLx.C_GetCurrency,
            // neither value is null after this point.
            if ( i_sAccountNo == null )
            {
                i_sAccountNo = "0";
            }

            //Falls die ID nicht verwendet werden kann, eine Zahl hochzählen und verwenden
            for ( int ii = 0 ; ii < 100 ; ii++ ) //...100 Versuche für eine freie ID
            {
                // Each candidate is checked again before inserting. A taken number or a failed
                // insert advances i by one.
                if ( GetByOrderNo( sIDUsed ) == null )
                {
                    string[] sColumnNames1 = {
						m_sAUFTRAGS_NR, "AuftragsKennung", "bKonditionen_ist_brutto", "Datum_erfassung", "tsLiefertermin", "Texte_Kopftext",
						"Summen_netto_haupt", "Summen_brutto_haupt", "Summen_ust_gesamt", "Summen_abschlag_forderung", "Summen_gesamt",
						"dftSumme_GewinnNetto_NAR", "dftSummen_Gegeben", "lHerkunft", "lSammelRgnOrderUp",
						"lAbschlagRgnOrderUp", "lProvEmpfaengerID", "lProvEmpfaengerVersionID", "dftSummen_Gewicht", "lStatusPoststelle" };
                    string[] sColumnNames2_CustomerNo = { "KundenNr" };
                    string[] sColumnNames2_CustomerMatchcode = { "KundenMatchcode" };
                    string[] sColumnNames2_Account_Currency = { "Kontierung_Forderungskonto", "Konditionen_Waehrung" };
                    string[] sColumnNames3 = { "Anschrift_Firma", "Anschrift_Zusatz", "Anschrift_Name", "Anschrift_Vorname", "Anschrift_Strasse",
						"Anschrift_HausNr", "Anschrift_Plz", "Anschrift_Ort", "Anschrift_Land", "Anschrift_Tel1", "Anschrift_Fax", "Anschrift_Ansprech", "Anschrift_Email"};
                    // The values match sColumnNames1 by position. The gross sum fills
                    // Summen_brutto_haupt, Summen_abschlag_forderung and Summen_gesamt. Any added
                    // column needs its value at the same index.
                    string[] sValues1 = {
						sIDUsed, "0", xLx.C_HasGrossPrices() ? "1" : "0", sDateToday, sDateToday, m_sTEXT_KOPF,
						i_sSumNet, i_sSumGross, i_sSumVAT, i_sSumGross, i_sSumGross, "0", "0", "2", "0",
						"0", "0", "0", "0", "0"
					};
                    string[] sValues2_CustomerNo = { i_sCustomerNo };
                    string[] sValues2_CustomerMatchcode = { i_sCustomerMatchcode };
                    string[] sValues2_AccountNo_Currency = { i_sAccountNo, i_sCurrency };

                    // Customer number and matchcode are appended only when non-empty, and always
                    // as a name and value pair so both arrays keep the same length.
                    if ( i_sCustomerNo != null && i_sCustomerNo != "" )
                    {
                        sColumnNames1 = sColumnNames1.Concat( sColumnNames2_CustomerNo ).ToArray();
                        sValues1 = sValues1.Concat( sValues2_CustomerNo ).ToArray();
                    }
                    if ( i_sCustomerMatchcode != null && i_sCustomerMatchcode != "" )
                    {
                        sColumnNames1 = sColumnNames1.Concat( sColumnNames2_CustomerMatchcode ).ToArray();
                        sValues1 = sValues1.Concat( sValues2_CustomerMatchcode ).ToArray();
                    }
                    // Because of the defaults above, this condition always holds, so account and
                    // currency columns are always written.
                    if ( i_sAccountNo != null && i_sCurrency != null )
                    {
                        sColumnNames1 = sColumnNames1.Concat( sColumnNames2_Account_Currency ).ToArray();
                        sValues1 = sValues1.Concat( sValues2_AccountNo_Currency ).ToArray();
                    }
                    if ( i_saAddressBuyer != null )
                    {
                        sColumnNames1 = sColumnNames1.Concat( sColumnNames3 ).ToArray();
                        // The address array must hold 14 entries: element 0 plus one value per
                        // address column, in the order of sColumnNames3.
                        sValues1 = sValues1.Concat( i_saAddressBuyer.Skip( 1 ) ).ToArray(); //...Arrayelement 0 ist ID_Customer
                    }

                    bool b = SQLAnywhereQuerys.RowInsert( m_sTableAUFTRAG, sColumnNames1, sValues1 );
                    // Refreshing before GetByOrderNo lets the new row be found and returned.
                    Refresh();
                    if ( b )
                    {
                        xLx.SetIDNextOrder( sIDUsed );
                        rT = GetByOrderNo( sIDUsed );
                        break;
                    }
                }
                i++;
                sIDUsed = i.ToString();
            }
            // rT is null when none of the 100 attempts inserted a row.
            return rT;
        }
        public bool InsertPositions( OrderI i_rOrder, List<string[]> i_saaProducts, List<Tables.ProductI> i_aProducts )
        {
            // Delegates to the order's own OrderItem table, which is keyed by its order number.
            return i_rOrder.GetOrderItem().Insert( i_saaProducts, i_aProducts );
        }

        protected string m_sTEXT_KOPF = "Vielen Dank für Ihre Anfrage.";
        protected static string[] m_saWHERE = { "AuftragsKennung='0'" };
    }

    class OrderI : AbstractTableI
    {
        public OrderI( Order rOrder, string[] i_saData ) : base( rOrder, i_saData )
        {
        }

        public string GetOrderNo()
        {
            return GetFieldValue( Order.m_sAUFTRAGS_NR );
        }

        /// <summary>
        /// The OrderItem table is created on the first call with this row's order number and reused
        /// afterwards.
        /// </summary>
        public OrderItem GetOrderItem()
        {
            if ( m_rT_OrderItem == null )
                m_rT_OrderItem = new OrderItem( GetOrderNo() );
            return m_rT_OrderItem;
        }

        private OrderItem m_rT_OrderItem;
    }
}
