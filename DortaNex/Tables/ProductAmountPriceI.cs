/*
 * Row of the price matrix. GetPrice returns the sales price column as an unconverted string.
 */
using DortaNex.SQLAnywhere;

namespace DortaNex.Tables
{
	class ProductAmountPriceI : AbstractTableI // Zeile aus FK_Preismatrix.
	{
		public ProductAmountPriceI( ProductAmountPrice i_rProductAmountPrice, string[] i_saData ) : base( i_rProductAmountPrice, i_saData )
		{
		}

		public string GetPrice()
		{
			return GetFieldValue( ProductAmountPrice.m_sVK_PREIS_EUR );
		}
	}
}
