/*
 * Reads the barcodes of one article: each instance limits FK_ArtikelBarcode to its article ID, and
 * GetMainBarcode finds the row flagged as the main barcode within that limit.
 */
using DortaNex.SQLAnywhere;

namespace DortaNex.Tables
{
	class Barcode
		: AbstractTable // Tabelle FK_ArtikelBarcode: Barcodes des Artikels, einer davon der Hauptbarcode.
	{
		private const string m_sTableARTIKEL_BARCODE = "FK_ArtikelBarcode";
		public const string m_sARTIKEL_ID = "lArtikelID";
		public const string m_sBARCODE = "szBarcode";
		public const string m_sHAUPTBARCODE = "bHauptbarcode";

		public Barcode( string i_sProductID ) : base( m_sTableARTIKEL_BARCODE )
		{
			m_saTableWHERE = new string[ 1 ];
			// The table WHERE is added to every query of this instance, so its lookups never leave
			// this article.
			m_saTableWHERE[ 0 ] = m_sARTIKEL_ID + "='" + SqlText.Escape( i_sProductID ) + "'";
		}

		protected override AbstractTableI CreateRowInstance( string[] i_saData )
		{
			return new BarcodeI( this, i_saData );
		}

		public BarcodeI GetMainBarcode() //...oder null, falls keiner.
		{
			// The first matching row is kept in this instance's cache, so repeated calls query
			// only once until a refresh.
			return (BarcodeI)GetByField( m_sHAUPTBARCODE, "1" );
		}
	}
}
