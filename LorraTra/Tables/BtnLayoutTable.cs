using System;
using LorraTra.MS_SQL;

namespace LorraTra.Tables {
	/**
	* @see BtnLayoutI
	*/
	internal class BtnLayout : AbstractTable {
		/** C'tor */
		public BtnLayout() : base(m_sTableBtnLayout) {
			// Builds the conditions ID_TEMPLATE=1 and APP='GASTRO'. The template value is unquoted
			// and the app value quoted.
			m_saTableWHERE = new string[] {m_sID_TEMPLATE + "=" + m_sC_ID_TEMPLATE_1, m_sAPP + "='" + m_sC_APP_GASTRO + "'"};
		}

		//Constants:
		//Table name:
		private const string m_sTableBtnLayout = "btn_layout";
		//Field names:
		/** App (field name) */
		public const string m_sAPP = "APP";
		/** Type (field name) 'CAT' or 'PROD' */
		public const string m_sTYPE = "TYPE";
		/** Button position: columns */
		public const string m_sCOLS = "COLS";
		/** Button position: rows */
		public const string m_sROWS = "ROWS";
		/** No. of layers per button page */
		public const string m_sLAYER = "LAYER";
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

		/** @copydoc AbstractTable::CreateRowInstance()
		*/
		protected override AbstractTableI CreateRowInstance(string[] i_saData) {
			return new BtnLayoutI(this, i_saData);
		}

		/** @param i_sType Type: CAT|PROD
		    @return First matching row.
		*/
		public BtnLayoutI GetByType(string i_sType) {
			return (BtnLayoutI) GetByField(m_sTYPE, i_sType);
		}

		/** Update: set products grid layer number.
		*/
		public bool UpdateProdLayers(int i_iLayers) {
			return UpdateLayers(m_sC_TYPE_PROD, i_iLayers);
		}

		/// <summary>
		/// Writes LAYER only on the first row of the given type, e.g. 4 is stored as "4". If no row
		/// of that type exists, nothing is written and the result is false. A failed RowUpdate also
		/// returns false.
		/// </summary>
		protected bool UpdateLayers(string i_sTYPE, int i_iLayers) {
			string sLAYERS = i_iLayers.ToString();
			BtnLayoutI design = GetByType(i_sTYPE);
			if (design != null) {
				string[] saFields = new string[] {m_sLAYER};
				string[] saData = new string[] {sLAYERS};
				if (!SQLQuerys.RowUpdate(m_sTableBtnLayout, m_sID, design.GetID(), saFields, saData, null)) {
					return false;
				}
				Refresh(false);
			}
			//Has insert/update worked?
			design = GetByType(i_sTYPE);
			return (design != null);
		}
	}

	internal class BtnLayoutI : AbstractTableI {
		public BtnLayoutI(BtnLayout i_rBtnLayout, string[] i_saData) : base(i_rBtnLayout, i_saData) { }
		public int GetColsNo() {
			return (int) xPOS_GS.String2Decimal(GetFieldValue(BtnLayout.m_sCOLS));
		}
		public int GetRowsNo() {
			return (int) xPOS_GS.String2Decimal(GetFieldValue(BtnLayout.m_sROWS));
		}
		public int GetLayersNo() {
			// The int cast drops any fraction and throws OverflowException for values outside the
			// int range.
			return (int) xPOS_GS.String2Decimal(GetFieldValue(BtnLayout.m_sLAYER));
		}
	}
}
