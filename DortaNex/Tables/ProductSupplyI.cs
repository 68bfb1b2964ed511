/*
 * Represents one product-supplier row, returning its article number, supplier number, delivery
 * priority, order number and purchase price as strings read by column name.
 */
using DortaNex.SQLAnywhere;

namespace DortaNex.Tables
{
	class ProductSupplyI
		: AbstractTableI
	{
		public ProductSupplyI( ProductSupply i_rProductSupply, string[] i_saData ) : base( i_rProductSupply, i_saData )
		{
		}

		public string GetArticleNo()
		{
			return GetFieldValue( "ArtikelNr" );
		}
		public string GetSupplierNo()
		{
			return GetFieldValue( "LieferantenNr" );
		}
		public string GetPriority()
		{
			return GetFieldValue( "LieferPrio" );
		}
		public string GetOrderNo()
		{
			return GetFieldValue( "BestellNr" );
		}
		public string GetPrice()
		{
			return GetFieldValue( "Ek_preis_eur" );
		}
	}
}
