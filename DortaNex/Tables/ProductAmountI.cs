/*
 * Reads one row of the amount table and gives access to its price matrix rows. These are loaded
 * for the owning table's article and this row's amount number. All three price-group getters use
 * the same cached ProductAmountPrice.
 */
using DortaNex.SQLAnywhere;

namespace DortaNex.Tables
{
	class ProductAmountI : AbstractTableI // Zeile aus FK_Menge.
	{
		public ProductAmountI( ProductAmount i_rProductAmount, string[] i_saData ) : base( i_rProductAmount, i_saData )
		{
			m_rProductAmount = i_rProductAmount;
		}

		public string GetAmountNo()
		{
			return GetFieldValue( "MengenNr" );
		}

		public ProductAmountPrice GetProductAmountPrice()
		{
			// Created on the first call and reused afterwards, so the price rows load at most once
			// per amount row.
			if ( m_rT_Price == null )
				m_rT_Price = new ProductAmountPrice( m_rProductAmount.GetArticleNo(), GetAmountNo() );
			return m_rT_Price;
		}

		public ProductAmountPriceI GetProductAmountPrice1()
		{
			return GetProductAmountPrice().GetByPricegroup( "1" );
		}
		public ProductAmountPriceI GetProductAmountPrice2()
		{
			return GetProductAmountPrice().GetByPricegroup( "2" );
		}
		public ProductAmountPriceI GetProductAmountPrice3()
		{
			return GetProductAmountPrice().GetByPricegroup( "3" );
		}

		private ProductAmount m_rProductAmount;
		private ProductAmountPrice m_rT_Price;
	}
}
