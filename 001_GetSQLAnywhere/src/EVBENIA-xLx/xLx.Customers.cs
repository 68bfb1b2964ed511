using System;
using System.Collections.Generic;

namespace DortaNex
{
	public static partial class xLx
	{
		public static string[][] GetCustomersFull() { throw new NotImplementedException("Customer import, Lexware to register"); }
	}
}
