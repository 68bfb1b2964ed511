/*
 * Handles the positions of one order in the position table. The constructor restricts the row set
 * to one order number plus the first condition Order supplies. Insert appends new positions: their
 * position numbers continue after the highest one in this order, and their row ids follow the
 * table-wide highest id, with retries when an insert fails. At the end Insert reloads the row set.
 */
using System.Collections.Generic;
using DortaNex.SQLAnywhere;

namespace DortaNex.Tables
{
	class OrderItem
		: AbstractTable // Tabelle FK_AuftragPos: Positionen eines Auftrags (Order).
	{
		public const string m_sTableAUFTRAG_POS = "FK_AuftragPos";

		public const string m_sID = "lNr";
		public const string m_sAUFTRAGS_NR = "AuftragsNr";
		public const string m_sAUFTRAGS_KENNUNG = "AuftragsKennung";
		public const string m_sLFD_NR = "LfdNr";

		private string m_sOrderNo;

		public OrderItem( string i_sOrderNo ) : base( m_sTableAUFTRAG_POS )
		{
			// Both conditions limit the rows this instance loads and the position numbers GetMaxID
			// sees in Insert. The order number is escaped before it goes into the SQL text.
			m_saTableWHERE = new string[ 2 ];
			m_saTableWHERE[ 0 ] = m_sAUFTRAGS_NR + "='" + SqlText.Escape( i_sOrderNo ) + "'";
			m_saTableWHERE[ 1 ] = Order.GetSQL_WHERE()[ 0 ];
			m_sTableORDER_BY = m_sLFD_NR;

			m_sOrderNo = i_sOrderNo;
		}

		protected override AbstractTableI CreateRowInstance( string[] i_saData )
		{
			return new OrderItemI( this, i_saData );
		}

		// Positionen anhängen. i_saaProducts: je Position wie xPOS_GS.ReceiptPositionsGet
		// {Art, ArtikelNr, Menge, Name, Netto, Brutto, Netto*Menge, Brutto*Menge, USt %, USt, ...}, i_aProducts: der Artikel dazu.
		public bool Insert( List<string[]> i_saaProducts, List<ProductI> i_aProducts )
		{
			bool bReturn = true;
			// Positions continue after the highest one of this order: with positions 1 to 3
			// present, the first new one is 4. A result below 1, as for an order without
			// positions, starts at 1.
			int iPos = SQLAnywhereQuerys.GetMaxID( m_sTableAUFTRAG_POS, m_sLFD_NR, m_saTableWHERE ) + 1;
			if ( iPos < 1 ) iPos = 1;
			// The row id is counted over the whole table, not per order.
			int i = SQLAnywhereQuerys.GetMaxID( m_sTableAUFTRAG_POS, m_sID ) + 1;
			if ( i < 1 ) i = 1;

			for ( int iItem = 0 ; iItem < i_saaProducts.Count ; iItem++ )
			{
				string[] saItem = i_saaProducts[ iItem ];
				// The two lists are paired by index, so i_aProducts needs at least as many entries
				// as i_saaProducts.
				ProductI rProduct = i_aProducts[ iItem ];
				bool b = false;
				for ( int ii = 0 ; ii < 100 ; ii++ ) //...100 Versuche für eine freie ID
				{
					string[] sColumnNames = { m_sID, m_sAUFTRAGS_NR, m_sAUFTRAGS_KENNUNG, m_sLFD_NR, "ArtikelNr", "lArtikelID", "WarengrpNr",
						"Artikel_Bezeichnung", "Artikel_Einheit", "Artikel_Menge", "dftArtikelpreisNetto", "dftArtikelpreisBrutto",
						"Summen_netto", "Summen_brutto", "Summen_ust_proz", "Summen_ust_gesamt" };
					// Quantity, prices, sums and VAT values from the item array pass through
					// String2String. The order identifier column is always written as "0".
					string[] sValues = { i.ToString(), m_sOrderNo, "0", iPos.ToString(), saItem[ 1 ], rProduct.GetID(), rProduct.GetArticleGroup(),
						saItem[ 3 ], rProduct.GetUnit(), xLx.String2String( saItem[ 2 ] ), xLx.String2String( saItem[ 4 ] ), xLx.String2String( saItem[ 5 ] ),
						xLx.String2String( saItem[ 6 ] ), xLx.String2String( saItem[ 7 ] ), xLx.String2String( saItem[ 8 ] ), xLx.String2String( saItem[ 9 ] ) };
					b = SQLAnywhereQuerys.RowInsert( m_sTableAUFTRAG_POS, sColumnNames, sValues );
					// The id moves on after every attempt, successful or not, so the next position
					// starts from a new id.
					i++;
					if ( b ) break;
				}
				// A position that fails all 100 attempts makes the result false, but the remaining
				// positions are still inserted, each with the next position number.
				bReturn &= b;
				iPos++;
			}
			// Reloads the rows so the new positions show up in this instance.
			Refresh( false );
			return bReturn;
		}
	}

	class OrderItemI : AbstractTableI
	{
		public OrderItemI( OrderItem i_rOrderItem, string[] i_saData ) : base( i_rOrderItem, i_saData )
		{
		}
	}
}
