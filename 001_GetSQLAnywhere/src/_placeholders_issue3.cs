// TEMPORARY placeholders so the tree compiles; the issue-3 work replaces every type here and deletes this file.
using System;
using System.Collections.Generic;
using DortaNex.SQLAnywhere;

namespace DortaNex.SQLAnywhere
{
	public abstract class AbstractTable
	{
		protected string[] m_saTableWHERE;
		protected string m_sTableORDER_BY;
		protected AbstractTable(string i_sTableName) { }
		protected abstract AbstractTableI CreateRowInstance(string[] i_saData);
		protected List<AbstractTableI> GetAll() { throw new NotImplementedException(); }
		protected AbstractTableI GetByField(string i_sFieldName, string i_sValue, string[] i_saWhere = null) { throw new NotImplementedException(); }
		protected void Refresh(bool i_bLoadNow = true) { throw new NotImplementedException(); }
		protected string[] DeleteMissing(string i_sKeyName, string[] i_saNewIDs, string[] i_saOldIDs) { throw new NotImplementedException(); }
	}
	public class AbstractTableI
	{
		protected AbstractTableI(AbstractTable i_rTable, string[] i_saData) { }
		protected string GetFieldValue(string i_sFieldName) { throw new NotImplementedException(); }
	}
	public static class SQLAnywhereQuerys
	{
		public static int GetMaxID(string i_sTable, string i_sColumn, string[] i_saWhere = null) { throw new NotImplementedException(); }
		public static bool RowInsert(string i_sTable, string[] i_saCols, string[] i_saValues) { throw new NotImplementedException(); }
		public static bool RowUpdate(string i_sTable, string i_sKey, string i_sValue, string[] i_saCols, string[] i_saValues, string[] i_saWhere = null) { throw new NotImplementedException(); }
		public static bool RowUpdateExpr(string i_sTable, string i_sKey, string i_sValue, string[] i_saCols, string[] i_saExpr, string[] i_saWhere = null) { throw new NotImplementedException(); }
		public static decimal GetAccountTaxRate(string i_sAccountNo) { throw new NotImplementedException(); }
	}
}

namespace DortaNex.Tables
{
	class Product : AbstractTable
	{
		private Product() : base("") { }
		protected override AbstractTableI CreateRowInstance(string[] i_saData) { throw new NotImplementedException(); }
		public bool UpdateStock(string i_sReceiptNo, string i_sReceiptType, ProductI i_rProduct, string i_sAmountTaken, string i_sSerialNo, string i_sCashierName, string i_sReceiptItemId) { throw new NotImplementedException(); }
	}
	class ProductAmountI : AbstractTableI
	{
		public ProductAmountI(ProductAmount i_rTable, string[] i_saData) : base(i_rTable, i_saData) { }
		public ProductAmountPriceI GetProductAmountPrice1() { throw new NotImplementedException(); }
		public ProductAmountPriceI GetProductAmountPrice2() { throw new NotImplementedException(); }
		public ProductAmountPriceI GetProductAmountPrice3() { throw new NotImplementedException(); }
	}
	class ProductAmountPriceI : AbstractTableI
	{
		public ProductAmountPriceI(ProductAmountPrice i_rTable, string[] i_saData) : base(i_rTable, i_saData) { }
		public string GetPrice() { throw new NotImplementedException(); }
	}
	class ProductDocument { public ProductDocument(string i_sProductID) { } }
	class Barcode
	{
		public Barcode(string i_sProductID) { }
		public BarcodeI GetMainBarcode() { throw new NotImplementedException(); }
	}
	class BarcodeI { public string GetBarcode() { throw new NotImplementedException(); } }
	class OrderItem
	{
		public OrderItem(string i_sOrderNo) { }
		public bool Insert(List<string[]> i_saaProducts, List<ProductI> i_aProducts) { throw new NotImplementedException(); }
	}
	class ArticleGroup : AbstractTable
	{
		private ArticleGroup() : base("") { }
		protected override AbstractTableI CreateRowInstance(string[] i_saData) { throw new NotImplementedException(); }
		public static ArticleGroup GetInstance() { throw new NotImplementedException(); }
		public ArticleGroupI GetByID(string i_sID) { throw new NotImplementedException(); }
		public List<ArticleGroupI> GetByParent(string i_sParentID) { throw new NotImplementedException(); }
	}
	class Company_LXG : AbstractTable
	{
		private Company_LXG() : base("") { }
		protected override AbstractTableI CreateRowInstance(string[] i_saData) { throw new NotImplementedException(); }
	}
	class AccountsCode
	{
		public object GetByAccountNo(string i_sAccountNo) { throw new NotImplementedException(); }
		public void Insert(string i_sAccountNo, string i_sName) { throw new NotImplementedException(); }
	}
	class ReceiptItemSerNoInfo
	{
		public string ReceiptItemId;
		public string ReceiptNo;
		public string ReceiptType;
	}
}
