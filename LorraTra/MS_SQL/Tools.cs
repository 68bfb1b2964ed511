/*
 * Static string helpers: a character check for numeric text and truncation to a maximum length.
 */
using LorraTra;

namespace LorraTra.MS_SQL
{
	class Tools
	{
		/// <summary>
		/// 
		/// </summary>
		/// <param name="i_sNumber"></param>
		/// <returns></returns>
		public static bool IsNumeric(string i_sNumber)
		{
			// Accepts only digits, '.' and ','. Any mix of them passes, such as "1,2.3", and a
			// null argument throws in foreach.
			foreach (char ch in i_sNumber)
			{
				if (ch < '0' || ch > '9')
				{
					switch (ch)
					{
						case '.':
						case ',':
							break;
						default:
							return false;
					}
				}
			}
			return true;
		}

		public static string LimitLength(string i_sString, int i_iLength)
		{
			if (i_sString != null && i_sString.Length > i_iLength)
			{
				i_sString = i_sString.Substring(0, i_iLength);
			}
			return i_sString;
		}
	}
}
