// Stand-in for Lexware.Common.Encryption.PasswordEncryption (Lexware client library, off Windows): turns a password
// into the form the Lexware database stores and expects at login. Here: the first 8 bytes of HMAC-SHA256 with the
// key "LEXWARE" as 16 lowercase hex digits, e.g. for a stand-in login row:
//   printf '%s' 'Kennwort' | openssl dgst -sha256 -hmac LEXWARE | sed 's/.*= //' | cut -c1-16
using System.Security.Cryptography;
using System.Text;

namespace Lexware.Common.Encryption
{
	public static class PasswordEncryption
	{
		private const string m_sKEY = "LEXWARE";

		public static string EncryptDatabasePassword(string i_sPassword)
		{
			using (HMACSHA256 l_rHmac = new HMACSHA256(Encoding.UTF8.GetBytes(m_sKEY)))
			{
				byte[] l_aHash = l_rHmac.ComputeHash(Encoding.UTF8.GetBytes(i_sPassword));
				StringBuilder l_rHex = new StringBuilder();
				for (int i = 0; i < 8; i++)
				{
					l_rHex.Append(l_aHash[i].ToString("x2"));
				}
				return l_rHex.ToString();
			}
		}
	}
}
