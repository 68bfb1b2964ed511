using System;
using System.Collections.Generic;
using DortaNex.Tables;

namespace DortaNex
{
	public static partial class xLx
	{
		#region Kunden

		// Alle Kunden aus Lexware: [0] nicht leer = aktiver Kunde (inaktive nur mit "Inaktive anlegen"),
		// ab [1] die Felder für xPOS_GS.CustomersInsert
		public static string[][] GetCustomersFull()
		{
			// Inactive customers stay in the result and are recognised by an empty [0].
			return new Customer().GetAllFullData();
		}

		#endregion
	}
}
