using System;
using System.Collections.Generic;
using LorraTra.MS_SQL;

namespace LorraTra.Tables {
	/** Layout of buttons on CR.
	*/
	internal class BtnMapping : AbstractTable {
		/**C'tor */
		public BtnMapping() : base(m_sTableBtnMapping) {
			m_saTableWHERE = new string[]
			{m_sID_TEMPLATE + "=" + m_sC_ID_TEMPLATE_1,
			 m_sAPP + "='" + m_sC_APP_GASTRO + "'",
			 m_sTYPE + "='" + m_sC_TYPE_PROD + "'",
			 m_sBTN_TYPE + "='" + m_sC_BTN_TYPE_PRODUCT + "'"};
			// Buttons are ordered by category, then layer, row and column. ROW is in square
			// brackets to quote it as an identifier; keep them when editing this clause.
			m_sTableORDER_BY = m_sID_CAT + ", " + m_sLAYER + ", [" + m_sROW + "], " + m_sCOL;
		}

		//Constants:
		//Table name:
		private const string m_sTableBtnMapping = "btn_mapping";
		//Field names:
		/** (Field name) App */
		public const string m_sAPP = "APP";
		/** (Field name) Type: 'CAT' or 'PROD' */
		public const string m_sTYPE = "TYPE";
		/** (Field name) Category ID */
		public const string m_sID_CAT = "ID_CAT";
		/**  Layer index */
		public const string m_sLAYER = "LAYER";
		/**  Button position: column */
		public const string m_sCOL = "COL";
		/**  Button position: row */
		public const string m_sROW = "ROW";
		public const string m_sCOLOR = "COLOR";
		/** Product ID */
		public const string m_sID_PRODUCT = "ID_PRODUCT";
		/**  Button type: 'PRODUCT' or 'PAYMENT' */
		public const string m_sBTN_TYPE = "BTN_TYPE";
		/** Terminal ID */
		public const string m_sID_TERMINAL = "ID_TERMINAL";
		/** Template ID */
		public const string m_sID_TEMPLATE = "ID_TEMPLATE";
		//Field value candidates:
		/** App name: Gastro */
		public const string m_sC_APP_GASTRO = "GASTRO";
		/** Template ID: 1 */
		public const string m_sC_ID_TEMPLATE_1 = "1";
		/** Type: Category */
		public const string m_sC_TYPE_CAT = "CAT";
		/** Type: Product */
		public const string m_sC_TYPE_PROD = "PROD";
		/** Button type: 'PRODUCT'*/
		public const string m_sC_BTN_TYPE_PRODUCT = "PRODUCT";
		/**  Button color: 'PaleTurquoise' */
		public const string m_sC_COLOR_PALE_TURQUOISE = "PaleTurquoise";

		/** A 'high' order number (for choosing the last position) */
		public const int m_iORDER_LAST = int.MaxValue;

		/** @copydoc AbstractTable::CreateRowInstance()
		*/
		protected override AbstractTableI CreateRowInstance(string[] i_saData) {
			return new BtnMappingI(this, i_saData);
		}

		/** @return All (sub) category IDs.
		*/
		public List<string> GetAllCatIDs() {
			return GetIDsGrouped(m_sID_CAT);
		}

		public List<KeyValuePair<string, string>> GetAllID_ProductID() {
			List<KeyValuePair<string, string>> raRet = new List<KeyValuePair<string, string>>();
			List<AbstractTableI> raBtnMapping = GetAll();
			if (raBtnMapping != null) {
				// The foreach casts each row to BtnMappingI. A null from GetAll yields an empty
				// list.
				foreach (BtnMappingI buttonMapping in raBtnMapping) {
					raRet.Add(new KeyValuePair<string, string>(buttonMapping.GetID(), buttonMapping.GetProductID()));
				}
			}
			return raRet;
		}

		/** @param i_bOldButtonsNull If true, buttons that already have a position (layer, column and row set) are returned with an empty ID ("").
		     \return Pairs: (ButtonMapping.ID, Product.ID)
		*/
		public KeyValuePair<string, string>[] GetBySubcatID(string i_sSubcatID, bool i_bOldButtonsNull) {
			List<KeyValuePair<string, string>> raRet = new List<KeyValuePair<string, string>>();
			foreach (BtnMappingI buttonMapping in GetAllByField(m_sID_CAT, i_sSubcatID)) {
				string sBtnMappingID = buttonMapping.GetID();
				string sProductID = buttonMapping.GetProductID();
				// A button counts as placed only when layer, column and row all differ from
				// m_iORDER_LAST. If even one of them is still unset, the button keeps its ID.
				if (i_bOldButtonsNull && buttonMapping.GetLayer() != m_iORDER_LAST && buttonMapping.GetCol() != m_iORDER_LAST
				    && buttonMapping.GetRow() != m_iORDER_LAST) {
					sBtnMappingID = "";
				}
				raRet.Add(new KeyValuePair<string, string>(sBtnMappingID, sProductID));
			}
			return raRet.ToArray();
		}

		/** @param i_sProductID Product ID
		    @return First matching row.
		*/
		public BtnMappingI GetByProductID(string i_sProductID) {
			return (BtnMappingI) GetByField(m_sID_PRODUCT, i_sProductID);
		}

		/** Update: set category ID for product ID.
		*/
		public bool Update(string i_sProductID, string i_sBtnSubCatID) {
			// New buttons get int.MaxValue ("2147483647") for layer, column and row. This marks
			// them as not yet placed and sorts them after every placed button in the ORDER BY.
			string sLAYER = m_iORDER_LAST.ToString();
			string sCOL = m_iORDER_LAST.ToString();
			string sROW = m_iORDER_LAST.ToString();
			//Check if button exists:
			BtnMappingI buttonMapping = GetByProductID(i_sProductID);
			// A new row gets terminal "0" and PaleTurquoise. Its app, type, button type and
			// template values equal the four constructor conditions.
			if (buttonMapping == null) {
				//Insert new button:
				string[] saFields = new string[] {
				                   m_sID_CAT, m_sID_TERMINAL, m_sAPP,  m_sTYPE, m_sLAYER, m_sCOL, m_sROW, m_sID_PRODUCT, m_sBTN_TYPE,
				                   m_sID_TEMPLATE, m_sCOLOR};
				string[] saData = new string[] {
				                   i_sBtnSubCatID, "0", m_sC_APP_GASTRO, m_sC_TYPE_PROD, sLAYER, sCOL, sROW, i_sProductID,
				                   m_sC_BTN_TYPE_PRODUCT, m_sC_ID_TEMPLATE_1, m_sC_COLOR_PALE_TURQUOISE};
				SQLQuerys.RowInsert(m_sTableBtnMapping, saFields, saData);
				Refresh(false);
			} else {
				//Update existing button:
				string[] saFields = new string[] {m_sID_CAT, m_sID_TERMINAL};
				string[] saData = new string[] {i_sBtnSubCatID, "0"};
				if (!SQLQuerys.RowUpdate(m_sTableBtnMapping, m_sID, buttonMapping.GetID(), saFields, saData, null)) {
					return false;
				}
				Refresh(false);
			}
			//Has insert/update worked?
			buttonMapping = GetByProductID(i_sProductID);
			return (buttonMapping != null);
		}

		/** Update: set layout for BtnMapping.ID.
		*/
		public bool Update(string i_sID, int i_iLayer, int i_iCol, int i_iRow) {
			// An unknown ID writes nothing and returns false.
			BtnMappingI buttonMapping = (BtnMappingI) GetByID(i_sID);
			if (buttonMapping != null) {
				//Update existing button:
				string sLAYER = i_iLayer.ToString();
				string sCOL = i_iCol.ToString();
				string sROW = i_iRow.ToString();
				string[] saFields = new string[] {m_sLAYER, m_sCOL, m_sROW};
				string[] saData = new string[] {sLAYER, sCOL, sROW};
				if (!SQLQuerys.RowUpdate(m_sTableBtnMapping, m_sID, buttonMapping.GetID(), saFields, saData, null)) {
					return false;
				}
				Refresh(false);
			}
			//Has insert/update worked?
			buttonMapping = (BtnMappingI) GetByID(i_sID);
			return (buttonMapping != null);
		}

		/** Delete buttons with missing category.

		    @param i_saKeepSubCatIDs Sub category IDs to be kept.

		    All buttons with any other (missing) category IDs are deleted.
		*/
		public bool DeleteByMissingSubCatIDs(List<string> i_saKeepSubCatIDs) {
			// A null list throws NullReferenceException at ToArray before anything is deleted.
			return DeleteByMissingIDs(m_sID_CAT, i_saKeepSubCatIDs.ToArray());
		}

		/** Delete all products.
		 * All rows having APP = GASTRO, TYPE = PROD and ID_TEMPLATE=1.
		 *
		 * @return True = success, False = error.
		*/
		public bool DeleteAllProducts() {
			// Unlike the constructor's conditions, BTN_TYPE is not restricted here, so PROD rows
			// of every button type are deleted.
			return SQLQuerys.RowDelete(m_sTableBtnMapping, null, null,
			                           new string[] {m_sID_TEMPLATE + "=" + m_sC_ID_TEMPLATE_1, m_sAPP + "='" + m_sC_APP_GASTRO + "'",
			                                         m_sTYPE + "='" + m_sC_TYPE_PROD + "'"});
		}
	}

	/**
	 * Row.
	 */
	internal class BtnMappingI : AbstractTableI {
		/** C'tor.
		*/
		public BtnMappingI(BtnMapping i_rBtnMapping, string[] i_saData) : base(i_rBtnMapping, i_saData) { }

		public int GetCol() {
			// The int cast drops any fraction. The unplaced marker 2147483647 still fits exactly.
			return (int) xPOS_GS.String2Decimal(GetFieldValue(BtnMapping.m_sCOL));
		}
		public int GetRow() {
			return (int) xPOS_GS.String2Decimal(GetFieldValue(BtnMapping.m_sROW));
		}
		public int GetLayer() {
			return (int) xPOS_GS.String2Decimal(GetFieldValue(BtnMapping.m_sLAYER));
		}
		public string GetProductID() {
			return GetFieldValue(BtnMapping.m_sID_PRODUCT);
		}
	}
}
