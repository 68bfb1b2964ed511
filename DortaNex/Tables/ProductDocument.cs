/*
 * Loads the article-document link rows for one article id. The constructor escapes the id into the
 * only WHERE condition. Rows come back as ProductDocumentI, which adds nothing to the base row.
 */
using DortaNex.SQLAnywhere;

namespace DortaNex.Tables
{
	class ProductDocument
		: AbstractTable // Tabelle FK_ArtikelDokument: Dokumente (FK_Dokument) des Artikels.
	{
		private const string m_sTableARTIKEL_DOKUMENT = "FK_ArtikelDokument";
		public const string m_sARTIKEL_ID = "lArtikelID";

		public ProductDocument( string i_sProductID ) : base( m_sTableARTIKEL_DOKUMENT )
		{
			m_saTableWHERE = new string[ 1 ];
			m_saTableWHERE[ 0 ] = m_sARTIKEL_ID + "='" + SqlText.Escape( i_sProductID ) + "'";
		}

		protected override AbstractTableI CreateRowInstance( string[] i_saData )
		{
			return new ProductDocumentI( this, i_saData );
		}
	}

	class ProductDocumentI
		: AbstractTableI
	{
		public ProductDocumentI( ProductDocument i_rProductDocument, string[] i_saData ) : base( i_rProductDocument, i_saData )
		{
		}
	}
}
