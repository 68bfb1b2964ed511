/*
 * Gives access to the article table. It provides an unfiltered shared instance for lookups by
 * article number and a filtered constructor for lists. UpdateStock books one receipt position
 * against stock. It first checks the serial number, then lowers the stock, either in the article
 * row (database version 17 or lower) or in the per-stock amount row of the configured stock. After
 * that it writes a stock journal entry with the resulting amounts and finally records the serial
 * number against that journal entry and the receipt position.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using DortaNex.SQLAnywhere;

namespace DortaNex.Tables
{
	class Product
		: AbstractTable
	{
		public const string m_sTableARTIKEL = "FK_Artikel";
		public const string m_sID = "SheetNr";
		public const string m_sARTIKEL_NR = "ArtikelNr";
		public const string m_sMENGE_BESTAND = "Menge_bestand";
		public const string m_sWARENGRP_NR = "WarengrpNr";
		public const string m_sSTATUS_LAGER = "bStatus_lager";
		public const string m_sSYSTEM_UPDATED = "System_updated";

		public Product() : base( m_sTableARTIKEL ) { }

		// Artikel einer Warengruppe (null: alle), geändert seit i_dtChangedSince (DateTime.MinValue: alle), bei i_bOnlyStock nur Lagerartikel
		public Product( string i_sArticleGroup, DateTime i_dtChangedSince, Boolean i_bOnlyStock ) : base( m_sTableARTIKEL )
		{
			// Each criterion given adds one condition. With none given, the row set stays
			// unfiltered.
			List<string> saWHERE = new List<string>();
			if ( i_sArticleGroup != null )
				saWHERE.Add( m_sWARENGRP_NR + "='" + SqlText.Escape( i_sArticleGroup ) + "'" );
			if ( i_dtChangedSince > DateTime.MinValue )
				saWHERE.Add( m_sSYSTEM_UPDATED + ">='" + i_dtChangedSince.ToString( "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture ) + "'" );
			if ( i_bOnlyStock )
				saWHERE.Add( m_sSTATUS_LAGER + "=1" );
			if ( saWHERE.Count > 0 )
				m_saTableWHERE = saWHERE.ToArray();
			m_sTableORDER_BY = m_sARTIKEL_NR;
		}

		/// <summary>
		/// Creates one shared unfiltered instance on first use. Later calls return the same object,
		/// together with any rows it has already loaded.
		/// </summary>
		public static Product GetInstance()
		{
			if ( m_rT_Product == null )
				m_rT_Product = new Product();
			return m_rT_Product;
		}

		protected override AbstractTableI CreateRowInstance( string[] i_saData )
		{
			return new ProductI( this, i_saData );
		}

		public ProductI GetByArticleNo( string i_sArticleNo ) //...oder null, falls nicht vorhanden.
		{
			return (ProductI)GetByField( m_sARTIKEL_NR, i_sArticleNo );
		}

		// Lagerbuchung einer Belegposition: Bestand, Lagerjournal und (bei Seriennummernartikeln) Seriennummer.
		// i_sAmountTaken > 0: Abgang, < 0: Zugang. Eine ungültige Seriennummer wirft ChangeSerialException, bevor etwas gebucht ist.
		public bool UpdateStock( string i_sReceiptNo, string i_sReceiptType, ProductI i_rProduct, string i_sAmountTaken, string i_sSerialNo, string i_sCashierName, string i_sReceiptItemId )
		{
			// Articles not flagged as stock items are skipped and count as success.
			if ( i_rProduct.GetStateStock() != "1" ) //...kein Lagerartikel
				return true;

			Boolean bSerial = i_rProduct.GetStateSerial() == "1";
			SerialNumber rT_SerialNumber = i_rProduct.GetSerialNumber();
			// The serial check runs before any write, so a rejected serial number leaves stock and
			// journal untouched.
			if ( bSerial )
				rT_SerialNumber.Check( i_rProduct.GetArticleNo(), i_sSerialNo, i_sAmountTaken );

			decimal dAmountTaken = xLx.String2Decimal( i_sAmountTaken );
			// This normalised string is used both in the update expression and in the journal
			// entry.
			string sAmountTaken = xLx.Decimal2String( dAmountTaken, -1 );
			// The stock written to the journal is computed from the row as loaded: stock 10 with 3
			// taken gives 7, and a taken amount of -2 gives 12.
			decimal dAmountStock = xLx.String2Decimal( i_rProduct.GetAmountStock() ) - dAmountTaken;
			string sAmountOrdered = i_rProduct.GetAmountOrdered();
			Boolean bReturn;

			if ( xLx.GetLX_DB_VERSION_INT() <= 17 )
			{
				string[] sColumnNames = { m_sMENGE_BESTAND };
				// The subtraction happens inside the SQL expression, so the column ends up as its
				// current database value minus the amount. The parentheses keep a negative amount
				// an addition, for example Menge_bestand-(-2).
				string[] sValues = { m_sMENGE_BESTAND + "-(" + sAmountTaken + ")" };
				bReturn = SQLAnywhereQuerys.RowUpdateExpr( m_sTableARTIKEL, m_sID, i_rProduct.GetID(), sColumnNames, sValues );
				// Reloads the table so the changed stock is visible.
				Refresh( false );
			}
			else
			{
				// Bestand im Kassenlager
				string sStockID = xLx.GetStockId2018();
				StockAmount2018 rT_StockAmount2018 = i_rProduct.GetStockAmount2018();
				bReturn = rT_StockAmount2018.Insert( sStockID );
				StockAmount2018I rT = rT_StockAmount2018.GetByStockID( sStockID );
				// The update runs only if Insert succeeded and a row for the stock id was found
				// afterwards.
				bReturn = bReturn && rT != null && rT_StockAmount2018.Update( rT, "-", sAmountTaken );
				if ( rT != null )
					sAmountOrdered = rT.GetAmountOrdered();
			}

			string sStockJournalID = i_rProduct.GetStockJournal().InsertAmountTaken( i_sReceiptNo, i_sReceiptType, bSerial ? "1" : "0", i_sCashierName,
				sAmountTaken, xLx.Decimal2String( dAmountStock, -1 ), xLx.Decimal2String( xLx.String2Decimal( sAmountOrdered ), -1 ) );
			// A null journal id counts as failure.
			bReturn &= sStockJournalID != null;

			if ( bSerial )
			{
				ReceiptItemSerNoInfo rInfo = new ReceiptItemSerNoInfo();
				rInfo.ReceiptItemId = i_sReceiptItemId;
				rInfo.ReceiptNo = i_sReceiptNo;
				rInfo.ReceiptType = i_sReceiptType;
				// The second Check call passes the journal id and the receipt position, linking
				// the serial number to the booking.
				rT_SerialNumber.Check( i_rProduct.GetArticleNo(), i_sSerialNo, sAmountTaken, false, sStockJournalID, rInfo );
			}

			return bReturn;
		}

		private static Product m_rT_Product;
	}
}
