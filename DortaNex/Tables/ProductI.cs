/*
 * Represents one product row. It reads columns by name and lazily creates and caches the product's
 * child tables in private fields. Some child tables are keyed by the SheetNr value from GetID and
 * others by the article number. Stock and minimum amounts come from row columns when
 * xLx.GetLX_DB_VERSION_INT() is 17 or less. Otherwise they come from the 2018 per-stock tables for
 * xLx.GetStockId2018(). The three prices all come from amount tier "1". Supplier maintenance
 * deletes unselected suppliers and then inserts the selected ones through the cached ProductSupply
 * table. Stock updates are handed to the owning Product.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DortaNex.SQLAnywhere;

namespace DortaNex.Tables
{
	class ProductI
		: AbstractTableI
	{
		public ProductI( Product i_rProduct, string[] i_saData ) : base( i_rProduct, i_saData )
		{
			// The owning Product is kept so UpdateStock can delegate to it.
			this.m_rTProduct = i_rProduct;
		}

		public string GetID()
		{
			// GetID returns SheetNr, not the article number. ProductDocument, Barcode,
			// SerialNumber and both 2018 stock tables are keyed by it, while ProductAmount,
			// ProductSupply and StockJournal use GetArticleNo.
			return GetFieldValue( "SheetNr" );
		}
		public string GetArticleNo()
		{
			return GetFieldValue( "ArtikelNr" );
		}
		public string GetMatchcode()
		{
			return GetFieldValue( "Matchcode" );
		}
		public string GetUnit()
		{
			return GetFieldValue( "Einheit" );
		}
		public virtual string GetWeight()
		{
			return GetFieldValue( "Gewicht" );
		}
		public string GetArticleName()
		{
			return GetFieldValue( "Bezeichnung" );
		}
		public virtual string GetArticleDesc()
		{
			return GetFieldValue( "Beschreibung" );
		}
		public virtual string GetArticleGroup()
		{
			return GetFieldValue( "WarengrpNr" );
		}
		public virtual string GetPriceFactor()
		{
			return GetFieldValue( "Vk_Preisfaktor" );
		}
		public virtual Boolean GetHasGrossPrice()
		{
			string sHelper = GetFieldValue( "bPreise_Brutto" );

			// "1" means gross. An empty value falls back to the global xLx.C_HasGrossPrices
			// setting, and any other value such as "0" means net.
			return ( sHelper == "1" ) || ( sHelper == "" && xLx.C_HasGrossPrices() );
		}
		public virtual string GetDescShort()
		{
			return GetFieldValue( "szKurzbezeichnung" );
		}
		public string GetStateStock()     { return GetFieldValue( "bStatus_lager" ); }
		public string GetAmountStock()
		{
			if ( xLx.GetLX_DB_VERSION_INT() <= 17 )
			{
				return GetFieldValue( "Menge_bestand" );
			}
			else
			{
				string sAmountStock = null;
				// With no amount row for the current stock, the result is "0" when bStatus_lager
				// is "1" and null otherwise.
				StockAmount2018I rT_StockAmount2018 = GetStockAmount2018().GetByStockID( xLx.GetStockId2018() );
				if ( rT_StockAmount2018 != null )
				{
					sAmountStock = rT_StockAmount2018.GetAmount();
				}
				else if ( GetStateStock() == "1" )
				{
					sAmountStock = "0";
				}
				return sAmountStock;
			}
		}
		public string GetAmountOrdered()
		{
			return GetFieldValue( "Menge_bestellt" );
		}
		public string GetAmountMin()
		{
			if ( xLx.GetLX_DB_VERSION_INT() <= 17 )
			{
				return GetFieldValue( "Menge_minbestand" );
			}
			else
			{
				// Defaults to "0" when no options row exists for the current stock, so unlike
				// GetAmountStock this branch never starts from null.
				string sAmountMin = "0";
				StockAmountOptions2018I rT_StockAmountOptions2018 = GetStockAmountOptions2018().GetByStockID( xLx.GetStockId2018() );
				if ( rT_StockAmountOptions2018 != null )
				{
					sAmountMin = rT_StockAmountOptions2018.GetAmountMin();
				}
				return sAmountMin;
			}
		}
		public string GetStateSerial()    { return GetFieldValue( "fSerienChargenNr" ); }
		/// <summary>
		/// Only the value "1" counts as locked; empty or any other value returns false.
		/// </summary>
		public Boolean IsLocked()         { return GetFieldValue( "fGesperrt" ) == "1" ? true : false; }
		public string GetStateGrossProfit() { return GetFieldValue( "bKeinRohgewinn" ); }
		public string GetGrossProfitType()  { return GetFieldValue( "lMittlererEKBerechnung" ); }

		public string GetCustomFieldValue( int i_iCustomFieldIndex )
		{
			String sFieldName = null;
			// Indexes 1 to 6 map to szUserdefined1 to szUserdefined6. Any other index returns ""
			// without reading a column.
			switch ( i_iCustomFieldIndex )
			{
				case 1:
					sFieldName = "szUserdefined1";
					break;
				case 2:
					sFieldName = "szUserdefined2";
					break;
				case 3:
					sFieldName = "szUserdefined3";
					break;
				case 4:
					sFieldName = "szUserdefined4";
					break;
				case 5:
					sFieldName = "szUserdefined5";
					break;
				case 6:
					sFieldName = "szUserdefined6";
					break;
			}

			if ( sFieldName == null )
				return "";

			return GetFieldValue( sFieldName );
		}

		/// <summary>
		/// GetPrice1, GetPrice2 and GetPrice3 all read amount tier "1" and differ only in the price
		/// slot. Each returns "" when the tier or price is missing.
		/// </summary>
		public string GetPrice1()
		{
			ProductAmountI rT_Amount1 = GetProductAmount1();
			if ( rT_Amount1 != null )
			{
				ProductAmountPriceI rT_Price1 = rT_Amount1.GetProductAmountPrice1();
				if ( rT_Price1 != null )
				{
					return rT_Price1.GetPrice();
				}
			}
			return "";
		}

		public string GetPrice2()
		{
			ProductAmountI rT_Amount1 = GetProductAmount1();
			if ( rT_Amount1 != null )
			{
				ProductAmountPriceI rT_Price2 = rT_Amount1.GetProductAmountPrice2();
				if ( rT_Price2 != null )
				{
					return rT_Price2.GetPrice();
				}
			}
			return "";
		}

		public string GetPrice3()
		{
			ProductAmountI rT_Amount1 = GetProductAmount1();
			if ( rT_Amount1 != null )
			{
				ProductAmountPriceI rT_Price3 = rT_Amount1.GetProductAmountPrice3();
				if ( rT_Price3 != null )
				{
					return rT_Price3.GetPrice();
				}
			}
			return "";
		}

		public string GetMainBarcode()
		{
			// Returns "" when the product has no main barcode.
			BarcodeI rT_Barcode = GetProductBarcode().GetMainBarcode();
			if ( rT_Barcode != null )
			{
				return rT_Barcode.GetBarcode();
			}
			return "";
		}

		public int GetProductSupplyMaxPrio()
		{
			return GetProductSupply().GetMaxPriority();
		}

		/// <summary>
		/// Each child table is created on its first request and reused for as long as this row
		/// object exists.
		/// </summary>
		public ProductAmount GetProductAmount()
		{
			if ( m_rT_Amount == null )
				m_rT_Amount = new ProductAmount( GetArticleNo() );
			return m_rT_Amount;
		}
		public ProductSupply GetProductSupply()
		{
			if ( m_rT_Supply == null )
				m_rT_Supply = new ProductSupply( GetArticleNo(), this );
			return m_rT_Supply;
		}

		public ProductAmountI GetProductAmount1()
		{
			return GetProductAmount().GetByAmountNo("1");
		}
		public ProductAmountI GetProductAmount2()
		{
			return GetProductAmount().GetByAmountNo( "2" );
		}
		public ProductAmountI GetProductAmount3()
		{
			return GetProductAmount().GetByAmountNo( "3" );
		}

		public ProductDocument GetProductDocument()
		{
			if ( m_rT_Document == null )
				m_rT_Document = new ProductDocument( GetID() );
			return m_rT_Document;
		}

		public Barcode GetProductBarcode()
		{
			if ( m_rT_Barcode == null )
				m_rT_Barcode = new Barcode( GetID() );
			return m_rT_Barcode;
		}

		public StockJournal GetStockJournal()
		{
			if ( m_rT_StockJournal == null )
				m_rT_StockJournal = new StockJournal( GetArticleNo() );
			return m_rT_StockJournal;
		}

		public SerialNumber GetSerialNumber()
		{
			if ( m_rT_SerialNumber == null )
				m_rT_SerialNumber = new SerialNumber( GetID() );
			return m_rT_SerialNumber;
		}

		public StockAmount2018 GetStockAmount2018()
		{
			if ( m_rT_StockAmount2018 == null )
				m_rT_StockAmount2018 = new StockAmount2018( GetID() );
			return m_rT_StockAmount2018;
		}

		public StockAmountOptions2018 GetStockAmountOptions2018()
		{
			if ( m_rT_StockAmountOptions2018 == null )
				m_rT_StockAmountOptions2018 = new StockAmountOptions2018( GetID() );
			return m_rT_StockAmountOptions2018;
		}

		/// <summary>
		/// Suppliers missing from the selection are deleted first. Then each non-empty selected
		/// supplier number is inserted. The other arrays are read at the same index i, so each
		/// needs at least as many entries as i_saSupplierNo. The &amp;= makes the result false if
		/// any insert fails, while every selected supplier is still attempted.
		/// </summary>
		public bool InsertProductSupplyAll( double i_dProductVAT, int i_iAllSuppliersNo, List<string> i_saSuppliersSelected, string i_sITScope_SupplierNo,
			string[] i_saSupplierNo, string[] i_saProductName, string[] i_saOrderNo, string[] i_saOrderAmount, string[] i_saPurchasePrice, string[] i_saDeliveryTime )
		{
			Boolean bER = true;

			ProductSupply rT_Supply = GetProductSupply();
			rT_Supply.DeleteMissing( i_iAllSuppliersNo, i_saSuppliersSelected, i_sITScope_SupplierNo, i_saSupplierNo );

			for( int i = 0 ; i < i_saSupplierNo.Length ; i++ )
			{
				string sSupplierNo = i_saSupplierNo[i];
				if( sSupplierNo != "" && i_saSuppliersSelected.Contains( sSupplierNo ) )
				{
					bER &= InsertProductSupply( i_dProductVAT, sSupplierNo, i_saProductName[i], i_saOrderNo[i], i_saOrderAmount[i], i_saPurchasePrice[i], i_saDeliveryTime[i] );
				}
			}

			return bER;
		}

		public bool InsertProductSupply( double i_dProductVAT, string i_sSupplierNo, string i_sProductName, string i_sOrderNo, string i_sOrderAmount,
			string i_sPurchasePrice, string i_sDeliveryTime, Boolean i_bIsITScope = false )
		{
			ProductSupply rT_Supply = GetProductSupply();
			// For the ITScope case the new entry gets priority one above the current highest, and
			// its price is replaced by ProductSupply.GetPriceAverage. In other cases the priority
			// passed on is null.
			string sPriority = i_bIsITScope ? ( GetProductSupplyMaxPrio() + 1 ).ToString() : null;
			if( i_bIsITScope )
				i_sPurchasePrice = rT_Supply.GetPriceAverage( i_sSupplierNo, -1, false );

			SupplierI rT_Supplier = Tables.Supplier.GetInstance().GetBySupplierNo( i_sSupplierNo );

			// For suppliers that keep gross prices, the purchase price goes through xLx.AddVAT
			// with the product's VAT rate before it is stored.
			if ( rT_Supplier != null && rT_Supplier.HasGrossPrices())
			{
				i_sPurchasePrice = xLx.Decimal2String( xLx.AddVAT( xLx.String2Decimal( i_sPurchasePrice ), (decimal)i_dProductVAT, true ), -1 );
			}

			return rT_Supply.Insert( i_sSupplierNo, i_sProductName, i_sOrderNo, i_sOrderAmount, i_sPurchasePrice, i_sDeliveryTime, sPriority );
		}

		public void ProductSupplyStraighten()
		{
			GetProductSupply().StraightenPriorities();
		}

		public bool UpdateStock( string i_sReceiptNo, string i_sReceiptType, string i_sArticleNo, string i_sAmountTaken, string i_sSerialNo, string i_sCashierName, string i_sReceiptItemId )
		{
			// This row is passed to the owning Product in place of an article number.
			return m_rTProduct.UpdateStock( i_sReceiptNo, i_sReceiptType, this, i_sAmountTaken, i_sSerialNo, i_sCashierName, i_sReceiptItemId );
		}

		/// <summary>
		/// The cached child tables stay null until their accessor is first called.
		/// </summary>
		private ProductAmount m_rT_Amount;
		private ProductSupply m_rT_Supply;
		private ProductDocument m_rT_Document;
		private Barcode m_rT_Barcode;
		private StockJournal m_rT_StockJournal;
		private SerialNumber m_rT_SerialNumber;
		private StockAmount2018 m_rT_StockAmount2018;
		private StockAmountOptions2018 m_rT_StockAmountOptions2018;

		private Product m_rTProduct = null;
	}
}
