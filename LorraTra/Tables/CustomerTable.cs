using System;
using System.Collections.Generic;
using System.Linq;
using LorraTra.MS_SQL;

namespace LorraTra.Tables {
	/** Everything to customer
	 * such as customer name.
	 */
	internal class Customers : AbstractTable {
		/** C'tor */
		public Customers() : base(m_sTableCustomer) { }

		/** Field names */
		//Table name:
		private const string m_sTableCustomer = "customer";
		//Field names:
		/** Title */
		public const string m_sANREDE = "ANREDE";
		/** Firstname */
		public const string m_sVORNAME = "VORNAME";
		/** Lastname */
		public const string m_sNACHNAME = "NACHNAME";
		/** Street */
		public const string m_sSTRASSE = "STRASSE";
		/** Zipcode */
		public const string m_sPOSTLEITZAHL = "POSTLEITZAHL";
		/** City */
		public const string m_sSTADT = "STADT";
		/** Tel: home */
		public const string m_sFESTNETZ = "FESTNETZ";
		/** Tel: mobile */
		public const string m_sMOBIL = "MOBIL";
		/** Fax */
		public const string m_sFAX = "FAX";
		/** Customer number */
		public const string m_sKUNDENNUMMER = "KUNDENNUMMER";
		public const string m_sPICTURE = "PICTURE";
		/** Email */
		public const string m_sEMAIL = "EMAIL";
		public const string m_sINFO = "INFO";
		public const string m_sGEBURTSTAG = "GEBURTSTAG";
		public const string m_sDEBIT = "DEBIT";
		/** House number */
		public const string m_sHAUSNR = "HAUSNR";
		/** Tax ID number */
		public const string m_sUSTID = "USTID";
		public const string m_sIDENT = "IDENT";
		public const string m_sDISCOUNT = "DISCOUNT";
		public const string m_sPRICEGROUP = "PRICEGROUP";
		public const string m_sCONTACT_DETAILS = "CONTACT_DETAILS";
		public const string m_sNOTICE = "NOTICE";
		/** Company name */
		public const string m_sFIRMA = "FIRMA";
		/** Country */
		public const string m_sLAND = "LAND";

		/** @copydoc AbstractTable::CreateRowInstance()
		*/
		protected override AbstractTableI CreateRowInstance(string[] i_saData) {
			return new CustomersI(this, i_saData);
		}

		/** @return All customers {Customerno, Title, Lastname, Firstname, Company, Street, HouseNo, ZIP, City, Country, Tel, Mobile,
		   Fax, Email, TaxID}.
		   Fields are: KUNDENNUMMER, ANREDE, NACHNAME, VORNAME, FIRMA, STRASSE, HAUSNR, POSTLEITZAHL, STADT, LAND, FESTNETZ, MOBIL,
		   FAX, EMAIL, USTID.
		*/
		public string[][] GetAllFullData() {
			// The column order matches Insert's i_saCustomer layout, so a returned row can be
			// passed back to Insert. A null from GetAll gives an empty array.
			List<AbstractTableI> raRows = GetAll();
			List<string[]> saaCustomers = new List<string[]>();
			if (raRows != null) {
				foreach (CustomersI row in raRows) {
					string[] saCustomer = new string[] {row.GetCustomerNo(), row.GetTitle(),
					                                    row.GetLastname(), row.GetFirstname(), row.GetCompanyName(),
					                                    row.GetStreet(), row.GetStreetNo(), row.GetZipcode(), row.GetCity(),
					                                    row.GetCountry(), row.GetTel(), row.GetMobile(), row.GetFax(),
					                                    row.GetEmail(), row.GetTaxID()};
					saaCustomers.Add(saCustomer);
				}
			}
			return saaCustomers.ToArray();
		}

		/** @param i_sCustomerNo Customer number
		    @return First matching row.
		*/
		public CustomersI GetByCustomerNo(string i_sCustomerNo) {
			return (CustomersI) GetByField(m_sKUNDENNUMMER, i_sCustomerNo);
		}


		/** Insert (into database) (or update if customer already exists).
		    @param i_saCustomer Customer data, fields: KUNDENNUMMER, ANREDE, NACHNAME, VORNAME, (FIRMA), STRASSE,
		   HAUSNR, POSTLEITZAHL, STADT, LAND, FESTNETZ, MOBIL, FAX, EMAIL, USTID
		    @param i_bCreateIfNonExistant False: Only existing (in database) customers are updated. True: All customers are updated
		   (or inserted).
		    @return True = success, False = error.
		*/
		public bool Insert(string[] i_saCustomer, bool i_bCreateIfNonExistant) {
			//Validate: Customer number is required:
			string sCustomerNo = i_saCustomer[0];
			// A non-numeric customer number fails before anything is written. The array must hold
			// at least 15 entries, otherwise an IndexOutOfRangeException is thrown below. It is
			// changed in place, so the caller sees the limited and null-replaced values.
			if (!Tools.IsNumeric(sCustomerNo)) {
				return false;
			}
			//Validate: Company name or lastname is required:
			if (string.IsNullOrEmpty(i_saCustomer[2])) {
				// The copy runs before the limits, so a company name used as lastname gets the
				// lastname limit of 100, while FIRMA keeps up to 200. If the company is empty too,
				// the lastname stays empty or becomes empty in the null loop.
				i_saCustomer[2] = i_saCustomer[4];
			}
			//Limit lengths:
			i_saCustomer[1] = Tools.LimitLength(i_saCustomer[1], 50);
			// Limits by index: 1 title 50, 2 lastname 100, 3 firstname 50, 4 company 200, 5 street
			// 100, 6 house number 20, 7 to 14 at 50 each. Entries beyond index 14 are not limited.
			i_saCustomer[2] = Tools.LimitLength(i_saCustomer[2], 100);
			i_saCustomer[3] = Tools.LimitLength(i_saCustomer[3], 50);
			i_saCustomer[4] = Tools.LimitLength(i_saCustomer[4], 200);
			i_saCustomer[5] = Tools.LimitLength(i_saCustomer[5], 100);
			i_saCustomer[6] = Tools.LimitLength(i_saCustomer[6], 20);
			i_saCustomer[7] = Tools.LimitLength(i_saCustomer[7], 50);
			i_saCustomer[8] = Tools.LimitLength(i_saCustomer[8], 50);
			i_saCustomer[9] = Tools.LimitLength(i_saCustomer[9], 50);
			i_saCustomer[10] = Tools.LimitLength(i_saCustomer[10], 50);
			i_saCustomer[11] = Tools.LimitLength(i_saCustomer[11], 50);
			i_saCustomer[12] = Tools.LimitLength(i_saCustomer[12], 50);
			i_saCustomer[13] = Tools.LimitLength(i_saCustomer[13], 50);
			i_saCustomer[14] = Tools.LimitLength(i_saCustomer[14], 50);
			//Replace nulls with empty strings (to avoid big database problems):
			for (int i = 0; i < i_saCustomer.Count<string>(); i++) {
				// This runs after the limits, so every element, including ones beyond index 14, is
				// non-null when written.
				if (i_saCustomer[i] == null) {
					i_saCustomer[i] = "";
				}
			}
			//Update existing customers, create new ones only if requested:
			bool bRet = false;
			CustomersI customer = GetByCustomerNo(sCustomerNo);
			if (customer == null) {
				// A missing customer with creation disabled counts as success. True is returned
				// and nothing is written.
				if (!i_bCreateIfNonExistant) {
					return true;
				}
				//Create new customer:
				string[] saFields = new string[] {m_sKUNDENNUMMER, m_sANREDE,   m_sNACHNAME, m_sVORNAME, m_sFIRMA,
				                                  m_sSTRASSE,      m_sHAUSNR,   m_sPOSTLEITZAHL,
				                                  m_sSTADT,        m_sLAND,     m_sFESTNETZ, m_sMOBIL, m_sFAX, m_sEMAIL, m_sUSTID};
				// The caller's array is passed directly as saData, so its element order alone maps
				// values to the fields above. Index 0 is KUNDENNUMMER, 2 is NACHNAME, 4 is FIRMA,
				// and so on up to 14, USTID.
				string[] saData = i_saCustomer;
				bRet = SQLQuerys.RowInsert(m_sTableCustomer, saFields, saData);
				// Both branches refresh before the re-read below, so the check sees the table
				// after the write.
				Refresh(false);
			} else {
				//Update existing customer:
				string[] saFields = new string[] {m_sKUNDENNUMMER, m_sANREDE,   m_sNACHNAME, m_sVORNAME, m_sFIRMA,
				                                  m_sSTRASSE,      m_sHAUSNR,   m_sPOSTLEITZAHL, m_sSTADT,    m_sLAND,
				                                  m_sFESTNETZ,     m_sMOBIL,    m_sFAX,       m_sEMAIL,   m_sUSTID};
				string[] saData = i_saCustomer;
				// The update also writes KUNDENNUMMER, with the same number the row was found by.
				bRet = SQLQuerys.RowUpdate(m_sTableCustomer, m_sID, customer.GetID(), saFields, saData, null);
				Refresh(false);
			}
			customer = GetByCustomerNo(sCustomerNo);
			// The row must be found again after either branch. A missing row is logged and makes
			// the result false even when the SQL call reported success.
			if (customer == null) {
				//Error, this point should not be reached:
				xPOS_GS.PrintError("GetByCustomerNo null: " + sCustomerNo);
			}
			// Both operands are already evaluated, so & gives the same result as && here.
			return (customer != null) & bRet;
		}
	}

	/**  Table with visitors/waiters/employees.
	 * Table is read only.
	* @see EmployeesI
	*/
	internal class Employees : AbstractTable {
		/** C'tor */
		public Employees() : base(m_sTableEmployee) { }

		/** Field names */
		//Table name:
		private const string m_sTableEmployee = "employees";
		//Field names:
		/** Employee name (Field name) */
		public const string m_sEMPLOYEE_NAME = "EMPLOYEENAME";
		/** Employee type ID (Field name).
		 */
		public const string m_sID_EMPLOYEE_TYPE = "ID_EMPLOYEETYPE";

		/** @copydoc AbstractTable::CreateRowInstance()
		*/
		protected override AbstractTableI CreateRowInstance(string[] i_saData) {
			return new EmployeesI(this, i_saData);
		}
	}

	/** Everything to customer
	 * such as customer name.
	 */
	internal class CustomersI : AbstractTableI {
		/** C'tor */
		public CustomersI(Customers i_rCustomer, string[] i_saData) : base(i_rCustomer, i_saData) { }

		public string GetTitle() {
			return GetFieldValue(Customers.m_sANREDE);
		}
		public string GetFirstname() {
			return GetFieldValue(Customers.m_sVORNAME);
		}
		public string GetLastname() {
			return GetFieldValue(Customers.m_sNACHNAME);
		}
		public string GetStreet() {
			return GetFieldValue(Customers.m_sSTRASSE);
		}
		public string GetZipcode() {
			return GetFieldValue(Customers.m_sPOSTLEITZAHL);
		}
		public string GetCity() {
			return GetFieldValue(Customers.m_sSTADT);
		}
		/** @return Tel number (e.g. fixed net tel number).
		*/
		public string GetTel() {
			return GetFieldValue(Customers.m_sFESTNETZ);
		}
		public string GetMobile() {
			return GetFieldValue(Customers.m_sMOBIL);
		}
		public string GetFax() {
			return GetFieldValue(Customers.m_sFAX);
		}
		/**
		   @return Customer number.
		*/
		public string GetCustomerNo() {
			return GetFieldValue(Customers.m_sKUNDENNUMMER);
		}
		public string GetPicture() {
			return GetFieldValue(Customers.m_sPICTURE);
		}
		public string GetEmail() {
			return GetFieldValue(Customers.m_sEMAIL);
		}
		public string GetInfo() {
			return GetFieldValue(Customers.m_sINFO);
		}
		public string GetBirthday() {
			return GetFieldValue(Customers.m_sGEBURTSTAG);
		}
		public string GetDebit() {
			return GetFieldValue(Customers.m_sDEBIT);
		}
		public string GetStreetNo() {
			return GetFieldValue(Customers.m_sHAUSNR);
		}
		public string GetTaxID() {
			return GetFieldValue(Customers.m_sUSTID);
		}
		public string GetIdent() {
			return GetFieldValue(Customers.m_sIDENT);
		}
		public string GetDiscount() {
			return GetFieldValue(Customers.m_sDISCOUNT);
		}
		public string GetPricegroup() {
			return GetFieldValue(Customers.m_sPRICEGROUP);
		}
		public string GetDetails() {
			return GetFieldValue(Customers.m_sCONTACT_DETAILS);
		}
		public string GetNotice() {
			return GetFieldValue(Customers.m_sNOTICE);
		}
		public string GetCompanyName() {
			return GetFieldValue(Customers.m_sFIRMA);
		}
		public string GetCountry() {
			return GetFieldValue(Customers.m_sLAND);
		}
	}

	/** @see CompanyI
	*/
	internal class Company : AbstractTable {
		/** C'tor */
		public Company() : base(m_sTableCompany) { }

		//Constants:
		//Table name:
		private const string m_sTableCompany = "company";
		//Field names:
		/** Company name (Field name) */
		public const string m_sFIRMA = "FIRMA";

		/** @copydoc AbstractTable::CreateRowInstance()
		*/
		protected override AbstractTableI CreateRowInstance(string[] i_saData) {
			return new CompanyI(this, i_saData);
		}

		/** @return First row.
		*/
		public CompanyI GetFirst() {
			// Returns the first row in GetAll order, or null when there are none.
			foreach (AbstractTableI company in GetAll()) {
				return (CompanyI) company;
			}
			return null;
		}

		/** Update: set company name.
		    @return True if (a single row) has been updated, false otherwise.
		*/
		public bool Update(string i_sCompanyName) {
			// Only the first row is changed. With no row, nothing is inserted and false is
			// returned.
			bool bRet = false;
			//Update first entry with i_sCompanyName (NOT an add!):
			CompanyI company = GetFirst();
			if (company != null) {
				string sID = company.GetID();
				string[] saFields = new string[] {m_sFIRMA};
				string[] saData = new string[] {i_sCompanyName};
				// bRet holds the RowUpdate result, and Refresh runs whatever that result is.
				bRet = SQLQuerys.RowUpdate(m_sTableCompany, m_sID, sID, saFields, saData, null);
				Refresh(false);
			}
			return bRet;
		}
	}

	/**  Table with terminals.
	 * Table is read only.
	* @see TerminalI
	*/
	internal class Terminal : AbstractTable {
		/** C'tor */
		public Terminal() : base(m_sTableTerminal) { }

		//Table name:
		private const string m_sTableTerminal = "terminals";
		//Field names:
		/** Terminal name (Field name) */
		public const string m_sTERMINALNAME = "TERMINALNAME";
		public const string m_sTABLEPLAN = "TABLEPLAN";
		public const string m_sAUTOLOGOFF = "AUTOLOGOFF";
		public const string m_sID_PRINTER = "ID_PRINTER";
		public const string m_sPRICEGROUP = "PRICEGROUP";
		public const string m_sPROMOTION_TEMPLATE = "PROMOTION_TEMPLATE";
		public const string m_sBUTTON_TEMPLATE = "BUTTON_TEMPLATE";
		public const string m_sGROUP = "GROUP";

		/** @copydoc AbstractTable::CreateRowInstance().
		*/
		protected override AbstractTableI CreateRowInstance(string[] i_saData) {
			return new TerminalI(this, i_saData);
		}

		/** @param i_sName Terminal name
		    @return First matching row.
		*/
		public TerminalI GetByName(string i_sName) {
			return (TerminalI) GetByField(m_sTERMINALNAME, i_sName);
		}

		/** @return Pairs: (ID, Name).
		*/
		public KeyValuePair<string, string>[] GetAllID_Names() {
			// Pairs follow GetAll order, and each row is cast to TerminalI by the foreach. No rows
			// give an empty array.
			List<AbstractTableI> raRows = GetAll();
			List<KeyValuePair<string, string>> raRet = new List<KeyValuePair<string, string>>();
			if (raRows != null) {
				foreach (TerminalI row in raRows) {
					string sID = row.GetID();
					string sName = row.GetName();
					raRet.Add(new KeyValuePair<string, string>(sID, sName));
				}
			}
			return raRet.ToArray();
		}
	}

	/** Category for products ("Warengruppe").
	 * A subcategory is PROD_SUBCAT.
	 */
	internal class ProdCat : AbstractTable {
		/** C'tor */
		public ProdCat() : base(m_sTableProdCat) { }

		//Table name:
		private const string m_sTableProdCat = "prod_categories";
		//Field names:
		public const string m_sCATEGORYNAME = "CATEGORYNAME";
		/** Printer ID */
		public const string m_sID_PRINTER = "ID_PRINTER";

		/** @copydoc AbstractTable::CreateRowInstance()
		*/
		protected override AbstractTableI CreateRowInstance(string[] i_saData) {
			return new ProdCatI(this, i_saData);
		}

		/** @param i_sName category name
		    @return First matching row.
		*/
		public ProdCatI GetByName(string i_sName) {
			// The same 50-character limit as in Insert, so a long name matches its stored form.
			i_sName = Tools.LimitLength(i_sName, 50);
			return (ProdCatI) GetByField(m_sCATEGORYNAME, i_sName);
		}

		/** Insert row

		    @param i_sName Category name
		    @return True = success, False = error.
		*/
		public bool Insert(string i_sName) {
			i_sName = Tools.LimitLength(i_sName, 50);
			// A category is inserted only when its name is not present yet, and always with
			// ID_PRINTER "1". Success means the name is found afterwards.
			if (GetByName(i_sName) == null) {
				string[] saFields = new string[] {m_sCATEGORYNAME, m_sID_PRINTER};
				string[] saData = new string[] {i_sName, "1"};
				SQLQuerys.RowInsert(m_sTableProdCat, saFields, saData);
				Refresh(false);
			}
			return (GetByName(i_sName) != null);
		}
	}

	/** Employee.
	* @see Employees
	*/
	internal class EmployeesI : AbstractTableI {
		/** C'tor.
		*/
		public EmployeesI(Employees i_rEmployee, string[] i_saData) : base(i_rEmployee, i_saData) { }

		public string GetName() {
			return GetFieldValue(Employees.m_sEMPLOYEE_NAME);
		}
	}

	/** Terminal.
	     @see Terminal
	*/
	internal class TerminalI : AbstractTableI {
		/** C'tor.
		*/
		public TerminalI(Terminal i_rTerminal, string[] i_saData) : base(i_rTerminal, i_saData) { }

		public string GetName() {
			return GetFieldValue(Terminal.m_sTERMINALNAME);
		}
	}

	internal class ProdCatI : AbstractTableI {
		/** C'tor.
		*/
		public ProdCatI(ProdCat i_rProdCat, string[] i_saData) : base(i_rProdCat, i_saData) { }

		public string GetName() {
			return GetFieldValue(ProdCat.m_sCATEGORYNAME);
		}
	}

	/** Row.
	*/
	internal class CompanyI : AbstractTableI {
		/** C'tor.
		*/
		public CompanyI(Company i_rCompany, string[] i_saData) : base(i_rCompany, i_saData) { }

		/** @return Company name.
		*/
		public string GetName() {
			return GetFieldValue(Company.m_sFIRMA);
		}
	}

	/** Table with payment modes
	 * Table is read only.
	 */
	internal class PaymentModes : AbstractTable {
		/** C'tor */
		public PaymentModes() : base(m_sTablePaymentModes) { }

		/** Field names */
		//Table name:
		private const string m_sTablePaymentModes = "payment_modes";
		//Field names:
		/** Payment name */
		public const string m_sPAYMENTNAME = "PAYMENTNAME";
		/** Visible field name */
		public const string m_sVISIBLE = "VISIBLE";
		/** Sort field name */
		public const string m_sSORT = "SORT";
		/** Vartext field name */
		public const string m_sVARTEXT = "VARTEXT";
		public const string m_sGROUP = "GROUP";

		/** @copydoc AbstractTable::CreateRowInstance()
		*/
		protected override AbstractTableI CreateRowInstance(string[] i_saData) {
			return new PaymentModesI(this, i_saData);
		}
	}

	/** Table with payment modes
	 * Table is read only.
	* @see PaymentModes
	*/
	internal class PaymentModesI : AbstractTableI {
		/** C'tor.
		*/
		public PaymentModesI(PaymentModes i_rPaymentModes, string[] i_saData) : base(i_rPaymentModes, i_saData) { }

		public string GetPaymentName() {
			return GetFieldValue(PaymentModes.m_sPAYMENTNAME);
		}
		public bool IsVisible() {
			string sVISIBLE = GetFieldValue(PaymentModes.m_sVISIBLE);
			// "1" or "true" in any letter case means visible. Every other value, including "0",
			// means hidden.
			return (sVISIBLE == "1" || sVISIBLE.ToUpper() == "TRUE");
		}
	}

	/** VAT categories and articles
	 */
	internal class ProdVat : AbstractTable {
		/** C'tor */
		public ProdVat() : base(m_sTableProdVat) { }

		//Table name:
		private const string m_sTableProdVat = "prod_vat";
		//Field names:
		/** VAT field name */
		public const string m_sVAT = "VAT";

		/** @copydoc AbstractTable::CreateRowInstance()
		*/
		protected override AbstractTableI CreateRowInstance(string[] i_saData) {
			return new ProdVatI(this, i_saData);
		}

		/** @param i_sVAT_Rel VAT in percent, relative value, e.g. 19% is 0.19
		    @return First matching row.
		*/
		public ProdVatI GetByVAT_Rel(string i_sVAT_Rel) {
			return (ProdVatI) GetByField(m_sVAT, i_sVAT_Rel);
		}
	}

	/** Subcategory for product.
	 * The 'super'category is PROD_CAT.
	 */
	internal class ProdSubCat : AbstractTable {
		/** C'tor */
		public ProdSubCat() : base(m_sTableProdSubCat) { }

		//Table name:
		private const string m_sTableProdSubCat = "prod_subcategories";
		//Field names:
		public const string m_sSUBCATEGORYNAME = "SUBCATEGORYNAME";

		/** @copydoc AbstractTable::CreateRowInstance()
		*/
		protected override AbstractTableI CreateRowInstance(string[] i_saData) {
			return new ProdSubCatI(this, i_saData);
		}

		/// <summary>
		/// This column list fixes saRow[0] as the ID and saRow[1] as the name in GetAllID_Names.
		/// </summary>
		protected static readonly string[] m_saID_NAME = new string[] {"ID", m_sSUBCATEGORYNAME};

		/** @return Pairs: (ID, Name).
		*/
		public KeyValuePair<string, string>[] GetAllID_Names() {
			List<string[]> raRows = GetAllCols(m_saID_NAME);
			List<KeyValuePair<string, string>> raRet = new List<KeyValuePair<string, string>>();
			foreach (string[] saRow in raRows) {
				// A row with fewer than two columns ends the loop, so that row and every later row
				// are left out.
				if (saRow.Length < 2) {
					break;
				}
				string sID = saRow[0];
				string sName = saRow[1];
				raRet.Add(new KeyValuePair<string, string>(sID, sName));
			}
			return raRet.ToArray();
		}

		/** @param i_sName subcategory name
		    @return First matching row.
		*/
		public ProdSubCatI GetByName(string i_sName) {
			// The same 50-character limit as in Insert, so a long name matches its stored form.
			i_sName = Tools.LimitLength(i_sName, 50);
			return (ProdSubCatI) GetByField(m_sSUBCATEGORYNAME, i_sName);
		}

		/** Insert row

		    @param i_sName Subcategory name
		    @return True = success, False = error.
		*/
		public bool Insert(string i_sName) {
			i_sName = Tools.LimitLength(i_sName, 50);
			// The row is inserted only when the name is missing, so repeated calls add no
			// duplicate.
			if (GetByName(i_sName) == null) {
				string[] saFields = new string[] {m_sSUBCATEGORYNAME};
				string[] saData = new string[] {i_sName};
				SQLQuerys.RowInsert(m_sTableProdSubCat, saFields, saData);
				Refresh(false);
			}
			return (GetByName(i_sName) != null);
		}
	}

	/** VAT
	* @see ProdVat
	*/
	internal class ProdVatI : AbstractTableI {
		/** C'tor.
		*/
		public ProdVatI(ProdVat i_rProdVat, string[] i_saData) : base(i_rProdVat, i_saData) { }

		public string GetVAT() {
			return GetFieldValue(ProdVat.m_sVAT);
		}
	}
}
