namespace LorraTra.Tables
{
	/// <summary>
	/// 
	/// </summary>
	class ProductI : AbstractTableI
	{
		/// <summary>
		/// 
		/// </summary>
		/// <param name="i_rProduct"></param>
		public ProductI(Product i_rProduct, string[] i_saData)
			: base(i_rProduct, i_saData)
		{
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public string GetPLU()
		{
			// Column names come from Product's constants, so renaming one there changes what these
			// getters read.
			return GetFieldValue(Product.m_sPLU);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public string GetName()
		{
			return GetFieldValue(Product.m_sPRODUCTNAME);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public string GetProductNr()
		{
			return GetFieldValue(Product.m_sPRODUCT_NR);
		}
	}
}
