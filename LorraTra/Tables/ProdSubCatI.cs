namespace LorraTra.Tables
{
	/// <summary>
	/// 
	/// </summary>
	class ProdSubCatI : AbstractTableI
	{
		/// <summary>
		/// 
		/// </summary>
		/// <param name="i_rProdSubCat"></param>
		public ProdSubCatI(ProdSubCat i_rProdSubCat, string[] i_saData)
			: base(i_rProdSubCat, i_saData)
		{
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public string GetName()
		{
			// The column name is a literal here and must match the subcategory column spelling
			// exactly.
			return GetFieldValue("SUBCATEGORYNAME");
		}
	}
}
