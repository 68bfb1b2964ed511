/*
 * Converts payment identifiers in two steps: a numeric string ID becomes an ePaymentGS value, and
 * GetPaymentModeLX maps that to an integer payment code. Also declares the two delegate types that
 * tAutoImport invokes on the main form.
 */
using Xlicense;

namespace POS_Lx
{
    public delegate void ShowBalloonTip( string i_sMessage );
    public delegate void ShowMe();

    public enum eActivity
    {
        Articles = 0,
        Customers = 1,
        Receipts = 2,
    }

    /// <summary>
    /// Member values run one below the string IDs read in GetPaymentModeGS, so ID "8" maps to
    /// Gutschein = 7; -1 marks any ID not listed.
    /// </summary>
    public enum ePaymentGS
    {
        Eigendefiniert = -1,

        Barzahlung = 0,
        EC_Karte = 1,
        Kreditkarte = 2,
        Rechnung = 3,
        Offen = 4,
        Eigenverbrauch = 5,
        Hausverbrauch = 6,
        Gutschein = 7,
        Schankkonto = 8,
        Hotelbuchung = 9,
        payleven = 10,
        Konzernintern = 11,
        Ausgebuchte_Ware = 12,
    }

    class Util
    {
        /// <summary>
        /// Only the exact strings "1" to "13" match; anything else, including null or " 1", gives
        /// Eigendefiniert.
        /// </summary>
        public static ePaymentGS GetPaymentModeGS( string i_sPaymentID )
        {
            if( i_sPaymentID == "1" ) return ePaymentGS.Barzahlung;
            if( i_sPaymentID == "2" ) return ePaymentGS.EC_Karte;
            if( i_sPaymentID == "3" ) return ePaymentGS.Kreditkarte;
            if( i_sPaymentID == "4" ) return ePaymentGS.Rechnung;
            if( i_sPaymentID == "5" ) return ePaymentGS.Offen;
            if( i_sPaymentID == "6" ) return ePaymentGS.Eigenverbrauch;
            if( i_sPaymentID == "7" ) return ePaymentGS.Hausverbrauch;
            if( i_sPaymentID == "8" ) return ePaymentGS.Gutschein;
            if( i_sPaymentID == "9" ) return ePaymentGS.Schankkonto;
            if( i_sPaymentID == "10" ) return ePaymentGS.Hotelbuchung;
            if( i_sPaymentID == "11" ) return ePaymentGS.payleven;
            if( i_sPaymentID == "12" ) return ePaymentGS.Konzernintern;
            if( i_sPaymentID == "13" ) return ePaymentGS.Ausgebuchte_Ware;

            return ePaymentGS.Eigendefiniert;
        }

        /// <summary>
        /// Barzahlung, EC_Karte and Kreditkarte get codes 1, 2 and 3. Eigenverbrauch, Hausverbrauch
        /// and Ausgebuchte_Ware also map to 1. Every other value, Eigendefiniert included, returns
        /// -1.
        /// </summary>
        public static int GetPaymentModeLX( ePaymentGS i_ePayment )
        {
            int iPayment = -1;
            switch( i_ePayment )
            {
                case ePaymentGS.Barzahlung:
                    {
                        iPayment = 1;
                        break;
                    }
                case ePaymentGS.EC_Karte:
                    {
                        iPayment = 2;
                        break;
                    }
                case ePaymentGS.Kreditkarte:
                    {
                        iPayment = 3;
                        break;
                    }
                case ePaymentGS.Eigenverbrauch:
                    {
                        iPayment = 1;
                        break;
                    }
                case ePaymentGS.Hausverbrauch:
                    {
                        iPayment = 1;
                        break;
                    }
                case ePaymentGS.Ausgebuchte_Ware:
                    {
                        iPayment = 1;
                        break;
                    }
            }
            return iPayment;
        }

        /// <summary>
        /// Example: "7" gives Hausverbrauch and then 1, while "4" gives Rechnung and then -1.
        /// </summary>
        public static int GetPaymentModeLX( string i_sPaymentID )
        {
            return GetPaymentModeLX( GetPaymentModeGS( i_sPaymentID ) );
        }
    }

}
