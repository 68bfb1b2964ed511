/*
 * Fixed payment-mode identifiers kept as public string constants with the values "1" to "13"; the
 * class holds no state, so its empty constructor only allows creating instances.
 */
using LorraTra.MS_SQL;
using LorraTra.Tables;

namespace LorraTra
{
	public class PaymentMode
	{
		public PaymentMode()
		{
		}
		/// <summary>
		/// Compare these by string equality; as strings, "10" sorts before "2".
		/// </summary>
		public const string m_sID_CASH = "1";
		public const string m_sID_EC = "2";
		public const string m_sID_CREDIT_CARD = "3";
		public const string m_sID_INVOICE = "4";
		public const string m_sID_OPEN = "5";
		public const string m_sID_CONSUMPTION_OWN = "6";
		public const string m_sID_CONSUMPTION_INHOUSE = "7";
		public const string m_sID_VOUCHER = "8";
		public const string m_sID_SCHANKKONTO = "9";
		public const string m_sID_HOTEL = "10";
		public const string m_sID_PAYLEVEN = "11";
		public const string m_sID_INTERNAL_NET = "12";
		public const string m_sID_PRODUCT_TAKEN = "13";
	}
}
