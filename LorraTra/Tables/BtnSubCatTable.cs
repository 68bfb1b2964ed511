using System.Collections.Generic;
using LorraTra.MS_SQL;

namespace LorraTra.Tables {
	/** Button categories.
	 * A subcategory for BtnCategories.
	 */
	internal class BtnSubCat : AbstractTable {
		/** C'tor */
		public BtnSubCat() : base(m_sTableBtnSubCat) {
			// Conditions ID_TEMPLATE=1 and APP='GASTRO'. Insert writes these same two values.
			m_saTableWHERE = new string[] {m_sID_TEMPLATE + "=" + m_sC_ID_TEMPLATE_1, m_sAPP + "='" + m_sC_APP_GASTRO + "'"};
		}

		//Constants:
		//Table name:
		private const string m_sTableBtnSubCat = "btn_categories";
		//Field names:
		/** App field name */
		public const string m_sAPP = "APP";
		/** Category name field name */
		public const string m_sCATEGORYNAME = "CATEGORYNAME";
		/** Sort field name */
		public const string m_sSORT = "SORT";
		public const string m_sPICTURE = "PICTURE";
		/** Template ID field name */
		public const string m_sID_TEMPLATE = "ID_TEMPLATE";
		//Field value candidates:
		private const string m_sC_APP_GASTRO = "GASTRO";
		private const string m_sC_ID_TEMPLATE_1 = "1";

		/** @copydoc AbstractTable::CreateRowInstance()
		*/
		protected override AbstractTableI CreateRowInstance(string[] i_saData) {
			return new BtnSubCatI(this, i_saData);
		}

		/** Get all rows.
		*/
		public new List<BtnSubCatI> GetAll() {
			List<AbstractTableI> raBtnSubCat = base.GetAll();
			List<BtnSubCatI> raBtnSubCatI = new List<BtnSubCatI>();
			if (raBtnSubCat != null) {
				foreach (AbstractTableI rBtnSubCatI in raBtnSubCat) {
					raBtnSubCatI.Add((BtnSubCatI) rBtnSubCatI);
				}
			}
			return raBtnSubCatI;
		}

		/** @param i_sName Subcategory name
		    @return First matching row.
		*/
		public BtnSubCatI GetByName(string i_sName) {
			// Insert and GetByName apply the same 50-character limit, so a long name is looked up
			// by the same shortened text it was stored with.
			i_sName = Tools.LimitLength(i_sName, 50);
			return (BtnSubCatI) GetByField(m_sCATEGORYNAME, i_sName);
		}

		/** Insert row

		    @param i_sName Subcategory name
		    @return True = success, False = error.
		*/
		public bool Insert(string i_sName) {
			i_sName = Tools.LimitLength(i_sName, 50);
			// The row is inserted only when the name is not present yet, so repeated calls create
			// no duplicate. New rows start with SORT 0, and success means the name is found
			// afterwards.
			if (GetByName(i_sName) == null) {
				string[] saFields = new string[] {m_sAPP, m_sCATEGORYNAME, m_sSORT, m_sID_TEMPLATE};
				string[] saData = new string[] {m_sC_APP_GASTRO, i_sName, "0", m_sC_ID_TEMPLATE_1};
				SQLQuerys.RowInsert(m_sTableBtnSubCat, saFields, saData);
				Refresh(false);
			}
			return (GetByName(i_sName) != null);
		}

		/** Update: set sort.
		*/
		public bool Update(string i_sID, int i_iSort) {
			// An unknown ID writes nothing and returns false.
			BtnSubCatI buttonSubCat = (BtnSubCatI) GetByID(i_sID);
			if (buttonSubCat != null) {
				//Update existing button:
				string[] saFields = new string[] {m_sSORT};
				string[] saData = new string[] {i_iSort.ToString()};
				if (!SQLQuerys.RowUpdate(m_sTableBtnSubCat, m_sID, buttonSubCat.GetID(), saFields, saData, null)) {
					return false;
				}
				Refresh(false);
			}
			//Has insert/update worked?
			buttonSubCat = (BtnSubCatI) GetByID(i_sID);
			return (buttonSubCat != null);
		}

		/** Delete all rows.
		 * All rows having APP = GASTRO and ID_TEMPLATE=1.
		 *
		 * @return True = success, False = error.
		*/
		public bool DeleteAllGroups() {
			// Removes every GASTRO category of template 1. Button mappings that point at them are
			// not touched here.
			return SQLQuerys.RowDelete(m_sTableBtnSubCat, null, null,
			                           new string[] {m_sID_TEMPLATE + "=" + m_sC_ID_TEMPLATE_1, m_sAPP + "='" + m_sC_APP_GASTRO + "'"});
		}
	}

	/** Row.
	 * @see BtnSubCat
	 */
	internal class BtnSubCatI : AbstractTableI {
		/** C'tor.
		*/
		public BtnSubCatI(BtnSubCat i_rBtnSubCat, string[] i_saData) : base(i_rBtnSubCat, i_saData) { }

		/** @return Subcategory name.
		*/
		public string GetName() {
			return GetFieldValue(BtnSubCat.m_sCATEGORYNAME);
		}

		/** @return Sort.
		*/
		public int GetSort() {
			return (int) xPOS_GS.String2Decimal(GetFieldValue(BtnSubCat.m_sSORT));
		}
	}
}
