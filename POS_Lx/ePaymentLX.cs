/*
 * The numeric codes start at 1, so 0 matches no defined member.
 */
namespace POS_Lx
{
    // Zahlungsarten der Lexware-Kasse
    public enum ePaymentLX
    {
        Bar = 1,
        EC_Karte = 2,
        Kreditkarte = 3,
        Privat = 4,
        Versand = 5,
    }
}
