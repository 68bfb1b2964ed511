/*
 * Row of FK_ArtikelBarcode that exposes the barcode text.
 */
using DortaNex.SQLAnywhere;

namespace DortaNex.Tables
{
	class BarcodeI
		: AbstractTableI
	{
		public BarcodeI( Barcode i_rBarcode, string[] i_saData ) : base( i_rBarcode, i_saData )
		{
		}

		public string GetBarcode()
		{
			// Returns "" when the szBarcode column is not found.
			return GetFieldValue( Barcode.m_sBARCODE );
		}
	}
}
