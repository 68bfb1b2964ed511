/*
 * Reports an article on a receipt that could not be found in the register; it keeps the receipt ID
 * and the product's ID, PLU and name as values readable through the getters.
 */
using System;

namespace LorraTra {
	public class ChangeArticleException : Exception {
		/// <summary>
		/// The German message puts the receipt number first, then a blank line, then the product
		/// ID, with the PLU and name added in parentheses as a hint.
		/// </summary>
		public ChangeArticleException(string i_sReceiptID, string i_sProductID, string i_sProductPLU, string i_sProductName)
			: base("Beleg Nr.: " + i_sReceiptID + "\n\n" +
			       "Artikel nicht in der Kasse gefunden.\n" +
			       "ID: " + i_sProductID + "\n(Hinweis:\n" +
			       "PLU: " + i_sProductPLU + ", " + "Name: " + i_sProductName + ")") {
			m_sReceiptID = i_sReceiptID;
			m_sProductID = i_sProductID;
			m_sProductPLU = i_sProductPLU;
			m_sProductName = i_sProductName;
		}

		public string GetReceiptID() { return m_sReceiptID; }

		public string GetProductID() { return m_sProductID; }

		public string GetProductPLU() { return m_sProductPLU; }

		public string GetProductName() { return m_sProductName; }

		private string m_sReceiptID;
		private string m_sProductID;
		private string m_sProductPLU;
		private string m_sProductName;
	}
}
