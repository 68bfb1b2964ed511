/*
 * Groups the tables behind multi-stock inventory. Per-article stock options hold the minimum
 * stock, and per-article stock amounts hold the stock count. Both are filtered by lArtikelId and
 * looked up by lLagerId. The file also covers the list of stock locations and the links between
 * stock journal entries and serial numbers. Stock amounts change through a SQL expression relative
 * to the stored value or through a literal value. Missing stock rows are created with an amount of
 * 0. Serial links get IDs from maximum+1 with up to 100 retries.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DortaNex.SQLAnywhere;

namespace DortaNex.Tables
{
	class StockAmountOptions2018
		: AbstractTable
	{
		private const string m_sTableStockAmountOptions = "FK_ArtikelBestandOptionen";
		public const string m_sID = "lId";
		public const string m_sARTIKEL_ID = "lArtikelId";
		public const string m_sLAGER_ID = "lLagerId";
		public const string m_sLAGERORT = "Lagerort";
		public const string m_sMINDESTBESTAND = "Mindestbestand";

		public StockAmountOptions2018( string i_sArticleId ) : base( m_sTableStockAmountOptions )
		{
			m_saTableWHERE = new string[1];
			// Quotes in the article ID are doubled and null becomes empty, so "12" gives
			// lArtikelId='12'.
			m_saTableWHERE[0] = m_sARTIKEL_ID + "='" + ( i_sArticleId ?? "" ).Replace( "'", "''" ) + "'";
			m_sArticleId = i_sArticleId;
		}

		protected override AbstractTableI CreateRowInstance( string[] i_saData )
		{
			return new StockAmountOptions2018I( this, i_saData );
		}

		public StockAmountOptions2018I GetByStockID( string i_sStockID )
		{
			return (StockAmountOptions2018I)GetByField( m_sLAGER_ID, i_sStockID, null );
		}
		private string m_sArticleId;
	}

	class StockAmount2018
		: AbstractTable
	{
		public const string m_sTableStockAmount = "FK_LagerBestand";
		public const string m_sID = "lId";
		public const string m_sARTIKEL_ID = "lArtikelId";
		public const string m_sLAGER_ID = "lLagerId";
		public const string m_sBESTAND = "Bestand";
		public const string m_sMENGE_BESTELLT = "Menge_Bestellt";

		public StockAmount2018( string i_sArticleId ) : base( m_sTableStockAmount )
		{
			m_saTableWHERE = new string[ 1 ];
			m_saTableWHERE[ 0 ] = m_sARTIKEL_ID + "='" + ( i_sArticleId ?? "" ).Replace( "'", "''" ) + "'";
			m_sArticleId = i_sArticleId;
		}

		protected override AbstractTableI CreateRowInstance( string[] i_saData )
		{
			return new StockAmount2018I( this, i_saData );
		}

		public StockAmount2018I GetByStockID( string i_sStockID )
		{
			return (StockAmount2018I)GetByField( m_sLAGER_ID, i_sStockID, null );
		}

		public bool Update( StockAmount2018I i_rStockAmount2018, string i_sOperator, string i_sAmount )
		{
			// Only + - * / are accepted. Any other operator returns false before the database is
			// touched.
			if ( i_sOperator != "+" && i_sOperator != "-" && i_sOperator != "*" && i_sOperator != "/" )
				return false;

			decimal dAmount;
			// Parsing uses the invariant culture and allows only a sign and a decimal point, so
			// "1,5" or "1e3" are rejected.
			if ( !decimal.TryParse( ( i_sAmount ?? "" ).Trim(), NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out dAmount ) )
				return false;

			string[] sColumnNames = { m_sBESTAND };
			// The parsed number is written back in invariant form inside parentheses, so "-" with
			// "-3" becomes Bestand-(-3) and " 2.5 " becomes Bestand-(2.5). The database applies
			// this to its current value, not to the cached row.
			string[] sValues = { m_sBESTAND + i_sOperator + "(" + dAmount.ToString( CultureInfo.InvariantCulture ) + ")" };

			bool b = SQLAnywhereQuerys.RowUpdateExpr( m_sTableStockAmount, m_sID, i_rStockAmount2018.GetID(), sColumnNames, sValues, null );
			Refresh();
			return b;
		}

		public bool SetAmount( StockAmount2018I i_rStockAmount2018, string i_sAmount )
		{
			string[] sColumnNames = { m_sBESTAND };
			string[] sValues = { i_sAmount };

			// Unlike Update, the amount is written as given, without parsing or checking.
			bool b = SQLAnywhereQuerys.RowUpdate( m_sTableStockAmount, m_sID, i_rStockAmount2018.GetID(), sColumnNames, sValues, null );
			Refresh();
			return b;
		}

		public bool Insert( string i_sStockID )
		{
			bool bRet = true;

			// A row is added only when this stock has none, starting at Bestand "0". An existing
			// row leaves the table unchanged and returns true.
			if( GetByStockID( i_sStockID ) == null )
			{
				string[] sColumnNames = { m_sARTIKEL_ID, m_sLAGER_ID, m_sBESTAND };
				string[] sValues = { m_sArticleId, i_sStockID, "0" };
				bRet = SQLAnywhereQuerys.RowInsert( m_sTableStockAmount, sColumnNames, sValues );
				Refresh();
			}

			return bRet;
		}

		public bool RepairAll()
		{
			string[] sColumnNames = { m_sBESTAND };
			string[] sValues = { "0" };

			bool b = SQLAnywhereQuerys.RowUpdateExpr( m_sTableStockAmount, null, null, sColumnNames, sValues, null );
			Refresh();
			return b;
		}

		private string m_sArticleId;
	}

	class Stock
		: AbstractTable
	{
		private const string m_sTableStock = "FK_Lager";
		public const string m_sID = "lId";
		public const string m_sNAME = "Name";
		public const string m_sINAKTIV = "bInaktiv";

		public Stock() : base( m_sTableStock ) { }

		protected override AbstractTableI CreateRowInstance( string[] i_saData )
		{
			return new StockI( this, i_saData );
		}

		/// <summary>
		/// Returns one (ID, name) pair per loaded stock row, with no filter on inactive stocks. The
		/// array is empty when GetAll returns null.
		/// </summary>
		public KeyValuePair<string, string>[] GetAllID_Names()
		{
			List<AbstractTableI> rAbstractTableItemList = GetAll();
			List<KeyValuePair<string,string>> rItemList = new List<KeyValuePair<string, string>>();
			if ( rAbstractTableItemList != null )
			{
				foreach( StockI rItem in rAbstractTableItemList )
				{
					string sID = rItem.GetID();
					string sName = rItem.GetName();
					rItemList.Add( new KeyValuePair<string, string>( sID, sName ) );
				}
			}
			return rItemList.ToArray();
		}

		public StockI GetByID( string i_sID )
		{
			return (StockI)GetByField( m_sID, i_sID, null );
		}
	}

	class StockAmountOptions2018I
		: AbstractTableI
	{
		public StockAmountOptions2018I( StockAmountOptions2018 i_rStockAmount, string[] i_saData ) : base( i_rStockAmount, i_saData )
		{
		}

		public string GetID()
		{
			return GetFieldValue( StockAmountOptions2018.m_sID );
		}
		public string GetAmountMin()
		{
			return GetFieldValue( StockAmountOptions2018.m_sMINDESTBESTAND );
		}
	}

	class StockAmount2018I
		: AbstractTableI
	{
		public StockAmount2018I( StockAmount2018 i_rStockAmount, string[] i_saData ) : base( i_rStockAmount, i_saData )
		{
		}

		public string GetID()
		{
			return GetFieldValue( StockAmount2018.m_sID );
		}
		public string GetAmount()
		{
			return GetFieldValue( StockAmount2018.m_sBESTAND );
		}
		public string GetAmountOrdered()
		{
			return GetFieldValue( StockAmount2018.m_sMENGE_BESTELLT );
		}
	}

	class StockI
		: AbstractTableI
	{
		public StockI( Stock i_rStock, string[] i_saData ) : base( i_rStock, i_saData )
		{
		}

		public string GetID()
		{
			return GetFieldValue( Stock.m_sID );
		}
		public string GetName()
		{
			return GetFieldValue( Stock.m_sNAME );
		}
		public bool GetInactive()
		{ 
			// Only "1" counts as inactive.
			return GetFieldValue( Stock.m_sINAKTIV ) == "1";
		}
	}

	class StockJournalSerialI
		: AbstractTableI
	{
		public StockJournalSerialI( StockJournalSerial i_rStockJournalSerial, string[] i_saData ) : base( i_rStockJournalSerial, i_saData )
		{
		}

		public string GetID()
		{
			return GetFieldValue( StockJournalSerial.m_sID );
		}
	}

	class StockJournalSerial
		: AbstractTable
	{
		private const string m_sTableSTOCK_JOURNAL_SERIAL = "FK_LagerjournalSerienNr";
		public const string m_sID = "lID";
		public const string m_sSERIEN_NR_ID = "lSerienNrID";
		public const string m_sLAGERJOURNAL_ID = "lLagerjournalID";
		public const string m_sL_MENGE = "lMenge";
		public const string m_sDFT_MENGE = "dftMenge";

		public static StockJournalSerial GetInstance()
		{
			// The shared instance is created on first use and then reused.
			if ( m_rT_StockJournalSerial == null )
			{
				m_rT_StockJournalSerial = new StockJournalSerial();
			}
			return m_rT_StockJournalSerial;
		}

		public StockJournalSerial() : base( m_sTableSTOCK_JOURNAL_SERIAL ) { }

		protected override AbstractTableI CreateRowInstance( string[] i_saData )
		{
			return new StockJournalSerialI( this, i_saData );
		}

		public StockJournalSerialI GetByID( string i_sID )
		{
			return (StockJournalSerialI)GetByField( m_sID, i_sID, null );
		}

		public bool Insert( SerialNumberI i_rSerialNumber, string i_sStockJournalID, string i_sAmount )
		{
			// The sign is dropped, so "-3" is stored as 3. lMenge is always "1" and dftMenge holds
			// the absolute amount.
			decimal dQuantity = xLx.String2Decimal( i_sAmount );
			if ( dQuantity < 0 ) dQuantity *= -1;
			i_sAmount = xLx.Decimal2String( dQuantity, - 1 );

			bool bRet = false;
			// The first candidate ID is maximum+1, raised to 1 if the sum is below 1. bRet stays
			// false when none of the 100 candidates inserts.
			int i = SQLAnywhereQuerys.GetMaxID( m_sTableSTOCK_JOURNAL_SERIAL, m_sID ) + 1;
			if ( i < 1 ) i = 1;

			string sID = i.ToString();
			for ( int ii = 0 ; ii < 100 ; ii++ ) //...100 Versuche für eine freie ID
			{
				// The free-ID check goes through the shared instance from GetInstance, even when
				// Insert is called on another instance.
				if ( GetInstance().GetByID( sID ) == null )
				{
					string[] sColumnNames = { m_sID, m_sSERIEN_NR_ID, m_sLAGERJOURNAL_ID, m_sL_MENGE, m_sDFT_MENGE };
					string[] sValues = { sID, i_rSerialNumber.GetID(), i_sStockJournalID, "1", i_sAmount };
					bRet = SQLAnywhereQuerys.RowInsert( m_sTableSTOCK_JOURNAL_SERIAL, sColumnNames, sValues );
					Refresh();
					if ( bRet )
					{
						break;
					}
				}
				i++;
				sID = i.ToString();
			}
			return bRet;
		}

		private static StockJournalSerial m_rT_StockJournalSerial;
	}
}
