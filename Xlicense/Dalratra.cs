/*
 * Loads an RSA key from a text dump in openssl's printed form, gathers machine data (MAC and IP
 * addresses, OS, computer and user name) to form a serial and a license request, and checks RSA
 * signatures against that serial. The base constructor builds the license file path and loads the
 * key through DalratraRSAKey, and that key's success becomes IsOK.
 * DalratraRequest.GenerateLicenseRequest encrypts the carriage-return-joined info with a fresh AES
 * key and encrypts that key with the RSA public part, then writes both as 3-digit decimal strings
 * separated by 'S' and ending in "V1". VerifySignature checks an SHA-512 RSA signature, given as a
 * 3-digit string, over a text, and reads the license file when no signature is passed. CollectInfo
 * has to run first, because until it finds an Ethernet or Wi-Fi adapter the serial stays empty and
 * the info list stays empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Net.NetworkInformation;
using System.Net;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Text.RegularExpressions;

/************************************************************************************************
*                                                                                               *
* abstract class Dalratra                                                                           *
* class DalratraRequest extends Dalratra								                                                *
* class DalratraRSAKey												                                                *
*                                                                                               *
* Provides information for license generation and verification of licenses                      *
*                                                                                               *
************************************************************************************************/
namespace Xlicense
{
    /// <summary>
    /// GetKeyFilename is called from this base constructor before any derived constructor body
    /// runs, so an override may only rely on constants or field initializers.
    /// </summary>
    abstract class Dalratra
    {
        // constants
        protected const string m_sLICENSE_FILE = "xlicense";
        /// <summary>
        /// Version tag that BuildV1 appends after the 'V' marker at the very end of a request.
        /// </summary>
        protected const string m_sVERSION_1 = "1";
        /// <summary>
        /// Joins the info lines in FormatDataV1 and splits them again in GetLocalLicenseSerial.
        /// FormatDataV1 turns every whitespace character inside an item into a space, so no item
        /// can carry its own carriage return and add a line.
        /// </summary>
        protected const string m_sDATA_SEP_V1 = "\r";
        protected const char m_cDATA_SEP_V1 = '\r';
        /// <summary>
        /// Sits between the encrypted data digits and the encrypted key digits. The byte strings
        /// contain only digits, so 'S' and 'V' cannot clash with them: BuildV1 on data "456" and
        /// key "123" gives "456S123V1".
        /// </summary>
        protected const string m_sKEY_SEP_V1 = "S";
        protected const char m_cKEY_SEP_V1 = 'S';
        protected const char m_cV_SEP = 'V';

        // fields
        protected DalratraRSAKey m_rRSAKey;
        /// <summary>
        /// Copied once from the key's IsOK in the constructor and not recomputed afterwards.
        /// </summary>
        protected bool m_bOK;
        protected string m_sPath = "";
        /// <summary>
        /// Full path of the license file: the common files folder plus the fixed name "xlicense".
        /// </summary>
        protected string m_sPathFileName = "";
        /// <summary>
        /// File name of the RSA key, relative to the program path given to the constructor.
        /// </summary>
        abstract protected string GetKeyFilename();

        /************************************************************************************************
        * constructor																                                    *
        *                                                                                               *
        * Loads RSA key, checks if file is present and functional. Sets flag accordingly				*
        *                                                                                               *
        * parameters                                                                                    *
        * ----------                                                                                    *
        * i_sProgramPath      path to the key file                                                      *
        * i_sCommonFilesPath  path to license file (where to create the license file at)                *
        *                                                                                               *
        ************************************************************************************************/
        public Dalratra(string i_sProgramPath, string i_sCommonFilesPath)
        {
            m_sPathFileName = Path.Combine(i_sCommonFilesPath, m_sLICENSE_FILE); // encrypted ID information file (license)
            // The key is read right away. DalratraRSAKey catches its own exceptions, so a missing
            // file or a wrong public exponent leaves the key not OK instead of failing this
            // constructor.
            m_rRSAKey = new DalratraRSAKey(Path.Combine(i_sProgramPath, GetKeyFilename())); // RSA private key

            // Only the key's load result counts here; whether the license file exists is checked
            // separately by IsLicenseExisting.
            m_bOK = m_rRSAKey.IsOK();
        }

        /************************************************************************************************
        * IsOK																				                                *
        *                                                                                               *
        * Indicates if the key file was found and it is functional                                      *
        *                                                                                               *
        * returns                                                                                       *
        * -------                                                                                       *
        * true, if the file exists and is functional, otherwise false													*
        *                                                                                               *
        ************************************************************************************************/
        public bool IsOK()
        {
            // Reports the key state captured in the constructor; it says nothing about whether a
            // license is present or valid.
            return m_bOK;
        }

        /************************************************************************************************
        * GetSerialFromInfo																	                             *
        *                                                                                               *
        * Provides device serial number								                                           *
        *                                                                                               *
        * parameters                                                                                    *
        * ----------                                                                                    *
        * i_saInfo		array with all info strings										                        *
        *                                                                                               *
        * returns                                                                                       *
        * -------                                                                                       *
        * serial number (first info string), or empty string                                            *
        *                                                                                               *
        ************************************************************************************************/
        protected string GetSerialFromInfo(string[] i_saInfo)
        {
            // For data built by FormatDataV1, element 0 is the serial line; an empty array yields
            // the empty string.
            string sSerial = "";
            if (i_saInfo.Length > 0)
            {
                sSerial = i_saInfo[0];
            }
            return sSerial;
        }

        /************************************************************************************************
        * IsLicenseExisting																	                             *
        *                                                                                               *
        * Checks if license file exists. Returns true if so, else false.                                *
        *																														        *
        ************************************************************************************************/
        public bool IsLicenseExisting()
        {
            // Existence only; the content is not checked here, VerifySignature does that.
            return File.Exists(m_sPathFileName);
        }

        /************************************************************************************************
        * WriteLicense																			                                 *
        *                                                                                               *
        * Writes the given string to the license file, or deletes the license file if empty             *
        *                                                                                               *
        * parameters                                                                                    *
        * ----------                                                                                    *
        * i_sSignature      license file content							                                           *
        *																														                          *
        ************************************************************************************************/
        public bool WriteLicense(string i_sSignature)
        {
            // Null and empty input share the delete branch, so passing "" is how a caller removes
            // a license. File.Delete does not fail when the file is already absent from an
            // existing folder, so that case also returns true.
            string newSig = m_sPathFileName;
            // write empty signature -> delete file
            if (i_sSignature == null || i_sSignature == "")
            {
                try
                {
                    File.Delete(newSig);
                    return true; // deleted file
                }
                catch (Exception e)
                {
                    // Failures are only printed to the console; the caller sees false and has to
                    // decide what to tell the user.
                    Console.WriteLine(e.Message);
                }
                return false; // not deleted file
            }
            // write nonempty signature
            else
            {
                try
                {
                    // WriteAllText replaces the whole file with the text as given, so any trailing
                    // line break is stored too.
                    File.WriteAllText(newSig, i_sSignature);
                    return true; // put file
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
                return false; // not put file
            }
        }

        /************************************************************************************************
        * GetByteString																		                             *
        *                                                                                               *
        * Provides a zero-padded string where 3 digits represent one character						    *
        *                                                                                               *
        * parameters                                                                                    *
        * ----------                                                                                    *
        * i_sString			string for which byte string shall be returned							    *
        *														                                                        *
        * returns                                                                                       *
        * -------                                                                                       *
        * zero-padded string where each character is represented by 3 digits                  			*
        *                                                                                               *
        ************************************************************************************************/
        protected static string GetByteString(string i_sString)
        {
            // Convert.ToByte(char) throws OverflowException for characters above U+00FF, so the
            // input must stay in that range. Example: "Ab" maps 'A' to 65 and 'b' to 98, padded to
            // "065098". The capacity is only an initial size; the builder grows as needed.
            StringBuilder sbB = new StringBuilder(i_sString.Length * 2);
            for (int i = 0; i < i_sString.Length; i++)
            {
                string sChar = Convert.ToByte(i_sString.ElementAt(i)).ToString();
                sChar = sChar.PadLeft(3, '0');
                sbB.Append(sChar);
            }
            return sbB.ToString();
        }
        /// <summary>
        /// Byte-array form used for the AES and RSA ciphertexts: every byte becomes exactly three
        /// digits, so {7, 200} gives "007200" and the output length is three times the input
        /// length.
        /// </summary>
        public static string GetByteString(byte[] i_baString)
        {
            StringBuilder sbB = new StringBuilder(i_baString.Length * 2);
            for (int i = 0; i < i_baString.Length; i++)
            {
                string sChar = i_baString[i].ToString();
                sChar = sChar.PadLeft(3, '0');
                sbB.Append(sChar);
            }
            return sbB.ToString();
        }

        /************************************************************************************************
        * GetStringBytes																		                             *
        *                                                                                               *
        * Provides a byte array of the given 3-zero-padded-byte string									*
        *                                                                                               *
        * parameters                                                                                    *
        * ----------                                                                                    *
        * i_sByteString			zero-padded string where each byte is represented by 3 digits			*
        *														                                                        *
        * returns                                                                                       *
        * -------                                                                                       *
        * array of bytes                                                                    			*
        *                                                                                               *
        ************************************************************************************************/
        public static byte[] GetStringBytes(string i_sByteString)
        {
            // we read 3 chars at once
            int iByteStringLen = i_sByteString.Length / 3;
            // Integer division drops a trailing group of one or two characters: a 770-character
            // input, for example 768 digits plus "\r\n", yields 256 bytes and ignores the last two
            // characters.
            byte[] baBytes = new byte[iByteStringLen];
            for (int i = 0; i < iByteStringLen; i++)
            {
                // read one byte
                int iChr = i * 3;
                // Takes the triple at offset 3*i, so the parse relies on every byte having been
                // padded to three digits as GetByteString does.
                String ssChr = i_sByteString.Substring(iChr, 3);
                byte bChr = 0;
                try
                {
                    // Byte.Parse throws for non-digits or values over 255 such as "999"; the catch
                    // leaves that byte as 0 instead of failing the whole conversion. Example:
                    // "065098" gives {65, 98}.
                    bChr = Convert.ToByte(Byte.Parse(ssChr));
                }
                catch { }
                baBytes[i] = bChr;
            }
            return baBytes;
        }

        /************************************************************************************************
        * PseudoDecrypt																		                             *
        *                                                                                               *
        * not really secure, but no one cares                                                           *
        *                                                                                               *
        * parameters                                                                                    *
        * ----------                                                                                    *
        * i_sSource			reversed byte string						         				        *
        *				                                                                                *
        * returns                                                                                       *
        * -------                                                                                       *
        * decoded string                                                                                *
        *                                                                                               *
        ************************************************************************************************/
        public static string PseudoDecrypt(string i_sSource)
        {
            // Reversing the whole text first means the digit triples are read from the end
            // backwards. Example: "890560" becomes "065098", then bytes {65, 98}, then "Ab", then
            // after the second reversal "bA".
            i_sSource = new string(i_sSource.ToCharArray().Reverse().ToArray());
            byte[] baBytes = GetStringBytes(i_sSource);
            // A default UTF8Encoding replaces invalid byte sequences with U+FFFD instead of
            // throwing, so malformed input still yields a string.
            i_sSource = new UTF8Encoding().GetString(baBytes);
            i_sSource = new string(i_sSource.ToCharArray().Reverse().ToArray());
            return i_sSource;
        }

        /************************************************************************************************
        * SaveBinary																			                             *
        *                                                                                               *
        *																							    						  *
        * Saves the given data in the given file                                                        *
        *																														                          *
        * parameters                                                                                    *
        * ----------                                                                                    *
        * i_sFile			file path											                                *
        * i_baData			data to be saved											                  *
        *																														                          *
        ************************************************************************************************/
        protected void SaveBinary(string i_sFile, byte[] i_baData)
        {
            // Write errors are swallowed, so callers cannot tell whether the file was written.
            try
            {
                File.WriteAllBytes(i_sFile, i_baData);
            }
            catch { }
        }
    }

    /// <summary>
    /// Uses the key file "xlicensepkey" from the program path. In both the request and the
    /// verification only the public half of the key (GetRSAParams(false)) goes into the RSA
    /// provider.
    /// </summary>
    class DalratraRequest : Dalratra
    {
        // fields
        private List<string> m_saInfo = new List<string>();
        /// <summary>
        /// Passed to FormatSerialNumber as the first argument; that method's result depends only on
        /// the device serial.
        /// </summary>
        private string m_sReaderType = "";
        /// <summary>
        /// Set by CollectInfo to the program ID, an underscore and the first adapter's MAC. With ID
        /// "P1" and MAC 00-11-22-AA-BB-CC it becomes "P1_001122AABBCC". It stays "" when no
        /// Ethernet or Wi-Fi adapter exists.
        /// </summary>
        private string m_sSerial = "";
        private string m_sSAPSystem = "<SAP System Dummy>";

        /************************************************************************************************
        * constructor of DalratraRequest															                             *
        ************************************************************************************************/
        public DalratraRequest(string i_sProgramPath, string i_sCommonFilesPath) : base(i_sProgramPath, i_sCommonFilesPath) { }

        /// <summary>
        /// Constant result, so it is fine to call from the base constructor before this class's
        /// constructor body runs.
        /// </summary>
        protected override string GetKeyFilename()
        {
            return "xlicensepkey";
        }

        /************************************************************************************************
        * CollectInfo 																			                             *
        *                                                                                               *
        * Collects information relevant for serial number and system				                      *
        *																														                          *
        ************************************************************************************************/
        public void CollectInfo()
        {
            // MACs, IPs
            List<IPAddress> full_ip_list = new List<IPAddress>();
            // One entry per matching adapter, in the order the OS reports them; the serial takes
            // the first, so it depends on that order.
            List<PhysicalAddress> full_mac_list = new List<PhysicalAddress>();
            NetworkInterface[] nis = NetworkInterface.GetAllNetworkInterfaces();
            foreach (var ni in nis)
            {
                // Only Ethernet and Wi-Fi adapters count, with no check of their operational
                // status, so disconnected adapters still add their MAC and addresses while
                // loopback and tunnel adapters are skipped.
                if (ni.NetworkInterfaceType == NetworkInterfaceType.Ethernet ||
                  ni.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)
                {
                    // Every unicast address of the adapter is taken, IPv4 and IPv6 alike.
                    var ips = ni.GetIPProperties().UnicastAddresses;
                    foreach (var ip in ips)
                    {
                        full_ip_list.Add(ip.Address);
                    }
                    // The MAC is added once per adapter, after all of that adapter's addresses.
                    full_mac_list.Add(ni.GetPhysicalAddress());
                }
            }

            //      System
            string os_name = "?"; // Windows' name
            // os_name stays "?" for any platform or version not listed in the switch below, for
            // example a major version of 10.
            OperatingSystem os = System.Environment.OSVersion;
            Version os_ver = os.Version;
            switch (os.Platform)
            {
                case PlatformID.Win32Windows:
                    // For the 9x family the minor version alone decides: 0, 10 and 90.
                    switch (os_ver.Minor)
                    {
                        case 0: os_name = "Windows 95"; break;
                        // Minor 10 covers both Windows 98 names, chosen by comparing the
                        // revision's text.
                        case 10: if (os_ver.Revision.ToString() == "2222A") { os_name = "Windows 98SE"; } else { os_name = "Windows 98"; } break;
                        case 90: os_name = "Windows ME"; break;
                    }break;

                case PlatformID.Win32NT:
                    // For the NT family the major version selects the group and, for 5 and 6, the
                    // minor version picks the name.
                    switch (os_ver.Major)
                    {
                        case 3: os_name = "Win NT 3[.51]"; break;
                        case 4: os_name = "Win NT 4[.0]"; break;
                        case 5:
                            if (os.Version.Minor == 0) os_name = "Win 2000"; else
                            if (os.Version.Minor == 1) os_name = "Win XP"; else
                            if (os.Version.Minor == 2) os_name = "Win XP64/Server 2003 [R2]";
                            break;
                        case 6:
                            if (os_ver.Minor == 0) os_name = "Win Vista/Server 2008"; else
                            if (os_ver.Minor == 1) os_name = "Win 7/Server 2008 R2"; else
                            if (os_ver.Minor == 2) os_name = "Win 8/Server 2012"; else
                            if (os_ver.Minor == 3) os_name = "Win 8.1/Server 2012 R2";
                            break;
                    }break;
            }
            // Version string
            string os_version = os.VersionString.Replace("Microsoft Windows", "Win");
            os_version = os_version.Replace("Service Pack", "SP");
            os_name = os_name + " (" + os_version + ")";

            /* now, alltogether : */
            m_saInfo.Clear();
            // MACs, IPs
            m_saInfo.Add("MACs: " + string.Join("//", full_mac_list));
            // string.Join uses each address's ToString with "//" between entries; an empty list
            // leaves just the "IPs: " prefix.
            m_saInfo.Add("IPs: " + string.Join("//", full_ip_list));
            // System
            m_saInfo.Add("OS: " + os_name);
            // The item order is fixed (MACs, IPs, OS, CN, UN, TS): six items that FormatDataV1
            // places after its two header lines.
            m_saInfo.Add("CN: " + SystemInformation.ComputerName);
            m_saInfo.Add("UN: " + SystemInformation.UserDomainName + "\\" + SystemInformation.UserName);
            // The bool prints as "True" or "False".
            m_saInfo.Add("TS: " + SystemInformation.TerminalServerSession.ToString());

            // serial of this Program
            if (full_mac_list.Count > 0)
            {
                // The program ID comes from Xlicense.Setup. If Setup was never called it is null,
                // and the concatenation treats null as empty, giving "_" plus the MAC.
                // PhysicalAddress.ToString prints hex digits without separators.
                m_sSerial = Xlicense.m_sProgramID + "_" + full_mac_list[0].ToString();
            }
        }

        /************************************************************************************************
        * GetSerial																			                            *
        *                                                                                               *
        * Getter for serial number                                                                      *
        *                                                                                               *
        * returns                                                                                       *
        * -------                                                                                       *
        * serial number																	                *
        *                                                                                               *
        ************************************************************************************************/
        public string GetSerial()
        {
            // Returns "" until CollectInfo has found at least one adapter.
            return m_sSerial;
        }

        /************************************************************************************************
        * SetSAPSystem																		                             *
        *                                                                                               *
        * Setter for SAP system serial number                                                           *
        *                                                                                               *
        * parameters                                                                                    *
        * ----------                                                                                    *
        * i_sSAPSystem		a SAP system serial number (e.g. P2Y, Q2Y, ...)							        *
        *																										                              *
        *                                                                                               *
        ************************************************************************************************/
        public void SetSAPSystem(string i_sSAPSystem)
        {
            // Stores the value only; no other code in this class reads it.
            m_sSAPSystem = i_sSAPSystem;
        }

        /************************************************************************************************
        * GetLocalLicenseSerial																                         *
        *                                                                                               *
        * Returns the serial number as it would appear when described as a license                      *
        *                                                                                               *
        * returns                                                                                       *
        * -------                                                                                       *
        * serial number string for database entry																 *
        *                                                                                               *
        ************************************************************************************************/
        public string GetLocalLicenseSerial()
        {
            // format
            string sData = FormatDataV1(m_saInfo);

            // serial
            string[] saData = sData.Split(m_cDATA_SEP_V1);
            // FormatDataV1 puts the serial at element 0, so this returns m_sSerial as long as it
            // holds no carriage return. FormatDataV1 also rewrites whitespace in m_saInfo in place
            // as a side effect.
            string sSerial = GetSerialFromInfo(saData);

            return sSerial;
        }

        /************************************************************************************************
        * GenerateLicenseRequest															                             *
        *                                                                                               *
        * Generates a license request: the collected data is encrypted with AES, the AES key with RSA   *
        *                                                                                               *
        * returns                                                                                       *
        * -------                                                                                       *
        * license request                                                                               *
        *                                                                                               *
        ************************************************************************************************/
        public string GenerateLicenseRequest()
        {
            // "error" is what callers get back when a CryptographicException stops the work before
            // BuildV1 runs.
            string sSignature = "error";
            string sKey = "nokey";
            DalratraRSAKey rKey = m_rRSAKey;

            AesCryptoServiceProvider rAES = null;
            RSACryptoServiceProvider rRSA = null;

            try
            {
                // engine
                UTF8Encoding rEncoding = new UTF8Encoding();

                // AES for data
                rAES = new AesCryptoServiceProvider();
                // A fresh random 128-bit key is made on every call. AES defaults to PKCS7 padding,
                // so 40 bytes of data give 48 cipher bytes and 144 digits, and even empty data
                // gives one 16-byte block.
                rAES.Mode = CipherMode.ECB;
                // The key size is set before GenerateKey so that the generated key is 16 bytes
                // long.
                rAES.KeySize = 128;
                rAES.GenerateKey();

                // get data
                // format the data according to structural agreement
                string sData = FormatDataV1(m_saInfo);
                // The data is encoded as UTF-8, so non-ASCII machine or user names take several
                // bytes each.
                byte[] baDataBytes = rEncoding.GetBytes(sData);

                // encipher data
                byte[] baCipher = rAES.CreateEncryptor().TransformFinalBlock(baDataBytes, 0, baDataBytes.Length);

                // get key
                byte[] baKey = rAES.Key;

                // get rsa parameters for public key
                RSAParameters rRSAParams = rKey.GetRSAParams(false);

                // check key size (i.e. modulus size)
                int RSAkeysize = 2048; // default is 2048 (often used)
                // check if modulus is present
                if (rRSAParams.Modulus != null)
                {
                    // The modulus length in bytes times 8: GetKeyBytes strips openssl's leading
                    // zero byte, so a 2048-bit key gives 256 bytes and 2048 here.
                    RSAkeysize = 8 * rRSAParams.Modulus.Length;
                }

                // set parameters
                rRSA = new RSACryptoServiceProvider(RSAkeysize);
                // Importing replaces the provider's own generated key with the file's modulus and
                // exponent. No private fields are passed, so only public operations such as
                // Encrypt and VerifyData work.
                rRSA.ImportParameters(rRSAParams);

                // RSA for AES key
                byte[] baKeyCipher = rRSA.Encrypt(baKey, false);
                // Released right after use. The cleanup block below may call Clear again on the
                // same object.
                rRSA.Clear();

                // get bytestrings
                sKey = Dalratra.GetByteString(baKeyCipher);
                // With PKCS#1 v1.5 (the false flag) the encrypted key is as long as the modulus,
                // so 256 bytes become 768 digits. The request reads: data digits, 'S', key digits,
                // "V1".
                sSignature = Dalratra.GetByteString(baCipher); // data now in sSignature (one variable used to save memory usage)

                // assemble license
                sSignature = BuildV1(sKey, sSignature);
            }
            catch (CryptographicException crypto_ex)
            {
                // Only CryptographicException is caught here; any other exception leaves the
                // method and skips the cleanup block that follows.
                Console.WriteLine(crypto_ex.Message);
            }
            {
                // this deletes everything
                try
                {
                    // This is a plain block, not a finally, so it runs after the try finishes or
                    // after a CryptographicException was caught.
                    if (rAES != null) { rAES.Clear(); }
                    if (rRSA != null) { rRSA.Clear(); }
                }
                catch (CryptographicException crypto_ex)
                {
                    Console.WriteLine(crypto_ex.Message);
                }
            }
            // Either the assembled request or "error"; "error" contains no 'S', which tells the
            // two apart.
            return sSignature;
        }

        /************************************************************************************************
        * VerifyLicense																		                            *
        *                                                                                               *
        * Verifies the license for the collected serial                                                 *
        *																					                                      *
        * parameters                                                                                    *
        * ----------                                                                                    *
        * i_sSignature		license file content												                    *
        *																														                          *
        * returns                                                                                       *
        * -------                                                                                       *
        * true if suitable license is present                                                           *
        *                                                                                               *
        ************************************************************************************************/
        public bool VerifyLicense(string i_sSignature)
        {
            // fetch serial
            string sSerialface = GetSerial();

            // The serial is whatever CollectInfo last produced, "" if it never ran. Passing null
            // or "" makes VerifySignature fall back to the license file.
            return VerifySignature(sSerialface, i_sSignature);
        }
        /// <summary>
        /// Also used by DalratraSerial with a features string and its signature. If that signature
        /// is empty, the license file content is checked against the features text instead.
        /// </summary>
        public bool VerifySignature(string i_sSerial, string i_sSignature)
        {
            if (i_sSignature == null || i_sSignature == "")
            {
                // Reading the file covers the startup path, where callers pass null and the stored
                // license is checked.
                i_sSignature = ReadLicense();
            }
            if (i_sSignature == null || i_sSignature == "")
            {
                // No signature from the argument or the file counts as not licensed; no crypto
                // work is done.
                return false;
            }

            // Stays false unless VerifyData succeeds, so a caught crypto error also reports not
            // verified.
            bool bOK = false;
            DalratraRSAKey rKey = m_rRSAKey; // RSA for verifying signature
            RSACryptoServiceProvider rRSA = null;

            try
            {
                // engine
                UTF8Encoding rEncoding = new UTF8Encoding();

                // The signed message is the UTF-8 bytes of the given text, for example
                // "P1_001122AABBCC".
                byte[] baData = rEncoding.GetBytes(i_sSerial);

                // use public key for signature verification
                RSAParameters rRSAParams = rKey.GetRSAParams(false);

                // check key size (i.e. modulus size)
                int RSAkeysize = 2048; // default is 2048 (often used)
                // check if modulus is present
                if (rRSAParams.Modulus != null)
                {
                    // Same key-size rule as in GenerateLicenseRequest: modulus bytes times 8.
                    RSAkeysize = 8 * rRSAParams.Modulus.Length;
                }

                // set parameters
                rRSA = new RSACryptoServiceProvider(RSAkeysize);
                // Only modulus and exponent are imported, which is all signature verification
                // needs.
                rRSA.ImportParameters(rRSAParams);

                // get signature from string
                byte[] baSignature = Dalratra.GetStringBytes(i_sSignature);
                // The signature text is parsed three digits per byte: non-numeric triples become 0
                // and a trailing group of one or two characters, such as a final "\r\n", is
                // dropped. The check is PKCS#1 v1.5 over an SHA-512 hash.
                bOK = rRSA.VerifyData(baData, new SHA512CryptoServiceProvider(), baSignature);
            }
            catch (CryptographicException crypto_ex)
            {
                Console.WriteLine(crypto_ex.Message);
            }
            {
                try
                {
                    // Runs as plain code after the try/catch; exceptions other than
                    // CryptographicException skip it.
                    if (rRSA != null) { rRSA.Clear(); }
                }
                catch (CryptographicException crypto_ex)
                {
                    Console.WriteLine(crypto_ex.Message);
                }
            }
            // True only when the signature matches the hash of the given text under the loaded
            // public key.
            return bOK;
        }

        /************************************************************************************************
        * ReadLicense 																		                            *
        *                                                                                               *
        * Reads license file				                                                                *
        *																														                          *
        * returns                                                                                       *
        * -------                                                                                       *
        * string with license information                                                               *
        *                                                                                               *
        ************************************************************************************************/
        public string ReadLicense()
        {
            // A missing file gives "", which VerifySignature treats as no license.
            if (!IsLicenseExisting())
            {
                return "";
            }

            string sSignature = "";
            try
            {
                // The whole file text is returned, including any line breaks; GetStringBytes later
                // ignores a trailing group of one or two characters.
                sSignature = File.ReadAllText(m_sPathFileName);
            }
            catch (Exception e)
            {
                // Read errors are printed and turn into "", the same result as a missing file.
                Console.WriteLine(e.Message);
            }
            return sSignature;
        }

        /************************************************************************************************
        * BuildV1																			                             *
        *                                                                                               *
        * Builds a license based on a data string and a key string according to structure               *
        * version 1                                                                                     *
        *                                                                                               *
        * parameters                                                                                    *
        * ----------                                                                                    *
        * i_sKey			key of license			                                                      *
        * i_sData			data of the license							                                          *
        *																														                          *
        * returns                                                                                       *
        * -------                                                                                       *
        * license file																	                *
        *                                                                                               *
        ************************************************************************************************/
        private string BuildV1(string i_sKey, string i_sData)
        {
            // Appends 'S', the key digits, 'V' and "1" to the data digits: data "456" with key
            // "123" gives "456S123V1".
            i_sData += m_sKEY_SEP_V1 + i_sKey + m_cV_SEP + m_sVERSION_1;
            return i_sData;
        }

        /************************************************************************************************
        * FormatDataV1																		   *
        *                                                                                               *
        * Builds a data string with the given device serial as seed											    *
        *                                                                                               *
        * parameters                                                                                    *
        * ----------                                                                                    *
        * i_saList			list of all collected information				                    *
        *																														                          *
        * returns                                                                                       *
        * -------                                                                                       *
        * data string used for a signature														*
        *                                                                                               *
        ************************************************************************************************/
        protected string FormatDataV1(List<string> i_saList)
        {
            // replace any whitespace in this list (would conflict with splitting, causing an info line not to appear)
            for (int i = 0; i < i_saList.Count; i++)
            {
                // Rewrites the caller's list in place, so after the call m_saInfo itself holds the
                // cleaned items.
                string sItemCurrent = i_saList[i];
                // Each whitespace character, including carriage return, newline and tab, becomes
                // one space, so "a\tb" becomes "a b" and the item's length does not change.
                sItemCurrent = Regex.Replace(sItemCurrent, @"\s", " ");
                i_saList[i] = sItemCurrent;
            }

            // Resulting layout: serial, then an empty line, then the items. With six items this
            // gives eight lines, and the data starts with the serial followed by two carriage
            // returns.
            List<string> saList = new List<string>();
            /* line 0 : serial */
            saList.Add(FormatSerialNumber(m_sReaderType, m_sSerial));
            /* line 1 : license */
            // (construct the line but store empty data there, will be filled with signature later)
            saList.Add("");
            /* line 2+...: all items of array *.
             * those represent the device info (MACs, IPs, OS, computer and user name, terminal session)
             * determined by this device. It's all info that will be sent to the server.*/
            saList = saList.Concat(i_saList).ToList();

            // Lines are joined with a single carriage return and no separator after the last line.
            return string.Join(m_sDATA_SEP_V1, saList);
        }

        /************************************************************************************************
        * FormatSerialNumber																                                  *
        *                                                                                               *
        * Formats the device serial number (uses the collected serial if none is given)                 *
        *																														                          *
        ************************************************************************************************/
        public string FormatSerialNumber(string i_sReaderType = null, string i_sDeviceSN = null)
        {
            // Only a null device serial falls back to m_sSerial, so calling with no arguments
            // returns the collected serial. An explicit "" is returned as is, and the reader type
            // does not affect the result.
            if (i_sDeviceSN == null) { i_sDeviceSN = m_sSerial; }
            return i_sDeviceSN;
        }

        /************************************************************************************************
        * SignSelf																			                             *
        *                                                                                               *
        * Signs the given serial number string by surrounding it with its second-last and last           *
        * character (each modulo 256)											                            *
        *                                                                                               *
        * parameters                                                                                    *
        * ----------                                                                                    *
        * i_sSerial			serial number string													    *
        *																														                          *
        * returns                                                                                       *
        * -------                                                                                       *
        * signed serial string																		    *
        *                                                                                               *
        ************************************************************************************************/
        protected string SignSelf(string i_sSerial)
        {
            // A null input gives null; every other input comes back two characters longer.
            if (i_sSerial == null) { return null; }
            int chr1 = 0;
            int chr2 = 0;

            // The second-to-last character goes in front. For "ABCD" that is 'C' and the last is
            // 'D', so the result is "CABCDD".
            if (i_sSerial.Length > 1) { chr1 = i_sSerial[i_sSerial.Length - 2]; }
            // For a one-character input such as "X", the front character stays code 0 and the
            // result is '\0' + "X" + "X". An empty input gives two '\0' characters.
            if (i_sSerial.Length > 0) { chr2 = i_sSerial[i_sSerial.Length - 1]; }

            // Characters above 255 wrap, for example code 256 becomes 0, so both added characters
            // stay in the 0 to 255 range.
            chr1 %= 256;
            chr2 %= 256;

            StringBuilder sbBuffer = new StringBuilder();
            sbBuffer.Append((char)chr1);
            sbBuffer.Append(i_sSerial);
            sbBuffer.Append((char)chr2);

            return sbBuffer.ToString(); // sign with last+second-last byte, surround each with that
        }

        /************************************************************************************************
        * Swap																				                                 *
        *                                                                                               *
        * Swaps the signature												                                    *
        *																							    							  *
        * parameters                                                                                    *
        * ----------                                                                                    *
        * i_sSignature		signature					     							                        *
        *																														                          *
        * returns                                                                                       *
        * -------                                                                                       *
        * signature with swapped parts																    *
        *                                                                                               *
        ************************************************************************************************/
        protected string Swap(string i_sSignature)
        {
            // Null passes through as null.
            if (i_sSignature == null) { return null; }

            StringBuilder sbBuffer = new StringBuilder();
            // Walks in steps of three over whole groups only. Inputs shorter than three characters
            // give "", and one or two trailing characters after the last full group are dropped.
            for (int i = 0; i < i_sSignature.Length - 2; i += 3)
            {
                char sb1 = i_sSignature[i];
                char sb2 = i_sSignature[i + 1];
                char sb3 = i_sSignature[i + 2];

                // Offsets 0, 12 and 24 keep their order. Other even offsets (6, 18) swap the first
                // two characters, and odd offsets (3, 9, 15) move the third character to the
                // front. Example: "123456789" becomes "123" + "645" + "879".
                if (i % 4 == 0)
                {
                    sbBuffer.Append(sb1);
                    sbBuffer.Append(sb2);
                    sbBuffer.Append(sb3);
                }
                else if (i % 2 == 0)
                {
                    sbBuffer.Append(sb2);
                    sbBuffer.Append(sb1);
                    sbBuffer.Append(sb3);
                }
                else
                {
                    sbBuffer.Append(sb3);
                    sbBuffer.Append(sb1);
                    sbBuffer.Append(sb2);
                }
            }
            return sbBuffer.ToString();
        }

        /************************************************************************************************
        * DeleteFile																			                             *
        *                                                                                               *
        * Deletes file	                                                                                *
        *																														                          *
        * returns                                                                                       *
        * -------                                                                                       *
        * success or failure														                    *
        *                                                                                               *
        ************************************************************************************************/
        public bool DeleteFile()
        {
            // Deletes the license file; unlike WriteLicense with an empty string, it prints
            // nothing when it fails.
            try
            {
                File.Delete(m_sPathFileName);
                return true;
            }
            catch { return false; }
        }
    }

    /// <summary>
    /// Holds the key components as big-endian byte arrays parsed from openssl's text printout. The
    /// arrays are public and are handed to RSAParameters as they are.
    /// </summary>
    class DalratraRSAKey
    {
        // fields
        private bool m_bOk;
        /// <summary>
        /// Stays null if the key file does not exist, because ReadFile returns before parsing.
        /// </summary>
        public byte[] l_baModulus;
        /// <summary>
        /// Fixed public exponent bytes {1, 0, 1}, the big-endian form of 65537, which is the only
        /// exponent ReadFile accepts. The exponent in the file is checked but never converted.
        /// </summary>
        public byte[] l_baPublic = { 1, 0, 1 };
        /// <summary>
        /// This field and the five below come from privateExponent, prime1, prime2, exponent1,
        /// exponent2 and coefficient, and are only used by GetRSAParams(true).
        /// </summary>
        public byte[] l_baPrivate;
        public byte[] l_baPrime1;
        public byte[] l_baPrime2;
        public byte[] l_baExp1;
        public byte[] l_baExp2;
        public byte[] l_baCoeff;

        /// <summary>
        /// Full path of the key file, combined by Dalratra from the program path and
        /// GetKeyFilename.
        /// </summary>
        private string m_sPath = "";

        /************************************************************************************************
        * constructor 																		                             *
        *                                                                                               *
        * On creation, the key will be loaded from a text file (RSA key as printed by openssl)          *
        *																														                          *
        * parameters                                                                                    *
        * ----------                                                                                    *
        * i_sPath		String of filename which contains the rsa key                                   *
        *                                                                                               *
        ************************************************************************************************/
        public DalratraRSAKey(string i_sPath)
        {
            // The path is kept before reading so that ReadFile can use it.
            m_sPath = i_sPath;
            try
            {
                // A false return (missing file) or an exception (wrong exponent, read error) both
                // leave m_bOk false. An exception is only printed.
                bool bSuccess = ReadFile();
                m_bOk = bSuccess;
            }
            catch (Exception e) { Console.WriteLine(e.Message); }
        }

        /************************************************************************************************
        * IsOK																				                                *
        *                                                                                               *
        *																							      						  *
        * Returns if the file exists and is functional						                                   *
        *																														                          *
        * returns                                                                                       *
        * -------                                                                                       *
        * functionality																	                *
        *                                                                                               *
        ************************************************************************************************/
        public bool IsOK()
        {
            // Reflects the single load attempt in the constructor.
            return m_bOk;
        }

        /************************************************************************************************
        * ReadFile																			                                *
        *                                                                                               *
        * Reads public and private key parameters stored in the (openssl rsa text) file    		        *
        *																														                          *
        * returns                                                                                       *
        * -------                                                                                       *
        * success or failure																			                      *
        *                                                                                               *
        ************************************************************************************************/
        private bool ReadFile()
        {
            // A missing file is a plain false, not an exception.
            if (!File.Exists(m_sPath))
            {
                return false;
            }

            // read parameters in string
            string ssModulus = "", ssPrivate = "", ssPublic = "", ssPrime1 = "", ssPrime2 = "", ssExp1 = "", ssExp2 = "", ssCoeff = "";

            // Line endings are unified first; then every line ending in ':' is joined to the next.
            // A block like "modulus:" followed by "    00:c3:" and "    ab:cd" becomes one line
            // "modulus:    00:c3:    ab:cd".
            string[] saFile = File.ReadAllText(m_sPath).Replace("\r\n", "\n").Replace(":\n", ":").Split('\n');
            foreach (string l in saFile)
            {
                string sl = l;
                // Trimming removes the indentation so that the name starts at position 0.
                sl = sl.Trim(); // no whitespace characters
                // Only ": " counts as a separator: after the join, "modulus:" is followed by a
                // space, while hex values like "00:c3" have no space after their colons. Lines
                // without it are ignored.
                int iSep = sl.IndexOf(": ");
                // skip this line if it has no separator (delimiter: ": ", i.e. a colon with one space on right side)
                if (iSep != -1)
                {
                    // The name is matched exactly and case-sensitively below; unknown names are
                    // ignored.
                    string ssName = sl.Substring(0, iSep).Trim(); // left side (identificator), trimmed
                    // Starting one past the colon keeps the space, and Trim removes it. Spaces
                    // inside the joined hex value stay until FilterKey removes them.
                    string ssValue = sl.Substring(iSep + 1).Trim(); // right side (byte values), trimmed
                    if (ssName.Equals("modulus")) { ssModulus = ssValue; } // will come before priv.exp.!
                    else if (ssName.Equals("publicExponent"))
                    {
                        // cut additional information after exponent (openssl)
                        int iCutAt = ssValue.IndexOf(" ");
                        // A value such as "65537 (0x10001)" is cut at the first space to "65537".
                        if (iCutAt != -1)
                        {
                            ssValue = ssValue.Substring(0, iCutAt);
                        }
                        ssPublic = ssValue;
                    }
                    else if (ssName.Equals("privateExponent")) { ssPrivate = ssValue; }
                    else if (ssName.Equals("prime1")) { ssPrime1 = ssValue; }
                    else if (ssName.Equals("prime2")) { ssPrime2 = ssValue; }
                    else if (ssName.Equals("exponent1")) { ssExp1 = ssValue; }
                    else if (ssName.Equals("exponent2")) { ssExp2 = ssValue; }
                    else if (ssName.Equals("coefficient")) { ssCoeff = ssValue; }
                }
            }

            // convert strings to bytes and assign it
            l_baModulus = GetKeyBytes(ssModulus);
            // The modulus and private exponent are converted before the exponent check, so a
            // rejected file still leaves these two fields set.
            l_baPrivate = GetKeyBytes(ssPrivate);
            // The exponent text must be exactly "65537"; a missing entry ("") or any other value
            // throws, and the constructor turns that into IsOK false.
            if (ssPublic != "65537") // is not our assumed RSA pubkey
            {
                throw new Exception("public key invalid");
            }
            // A missing entry stays "", which GetKeyBytes turns into a single 0 byte rather than
            // null.
            l_baPrime1 = GetKeyBytes(ssPrime1);
            l_baPrime2 = GetKeyBytes(ssPrime2);
            l_baExp1 = GetKeyBytes(ssExp1);
            l_baExp2 = GetKeyBytes(ssExp2);
            l_baCoeff = GetKeyBytes(ssCoeff);

            // Reaching this point means the exponent check passed; the other values are not
            // checked here.
            return true;
        }

        /************************************************************************************************
        * GetRSAParams																		                             *
        *                                                                                               *
        * Provides the RSA key struct for loadup into modulized encrypting/decrypting engine.	        *
        *																														                          *
        * parameters                                                                                    *
        * ----------                                                                                    *
        * i_bPrivate 		true=with private key, false=only public key                                *
        *																														                          *
        * returns                                                                                       *
        * -------                                                                                       *
        * class containing modulus, exponent, private key and auxilliary values for precise control    *
        *                                                                                               *
        ************************************************************************************************/
        public RSAParameters GetRSAParams(bool i_bPrivate = true)
        {
            // GetRSAParams(false) fills only Modulus and Exponent, enough for encryption and
            // signature checks. The default true also adds the private fields.
            RSAParameters rParams;
            rParams = new RSAParameters();
            rParams.Modulus = l_baModulus;
            rParams.Exponent = l_baPublic;
            if (i_bPrivate)
            {
                rParams.D = l_baPrivate;
                rParams.P = l_baPrime1;
                rParams.Q = l_baPrime2;
                rParams.DP = l_baExp1;
                rParams.DQ = l_baExp2;
                rParams.InverseQ = l_baCoeff;
            }
            return rParams;
        }

        /************************************************************************************************
        * FilterKey																			                             *
        *                                                                                               *
        * Filter the given key for filtering characters like whitespace, newlines etc					    *
        *																														                          *
        * parameters                                                                                    *
        * ----------                                                                                    *
        * i_sHexKey		Key to be filtered as string                            *
        *																														                          *
        * returns                                                                                       *
        * -------                                                                                       *
        * filtered key string                                                                           *
        *                                                                                               *
        ************************************************************************************************/
        private string FilterKey(string i_sHexKey)
        {
            // filter whitespaces
            i_sHexKey = Regex.Replace(i_sHexKey, @"\s", "");

            // Removes every whitespace character, including the spaces left inside values joined
            // from several lines.
            return i_sHexKey;
        }

        /************************************************************************************************
        * GetKeyBytes																		                             *
        *                                                                                               *
        * Gets a string in format "00:12:a0:f2:..." with colons as separators, being bytes in hex.	    *
        * This is used for the RSA key FILE. So remove '00:' and colons and strip empty chars           *
        *																														                          *
        * parameters                                                                                    *
        * ----------                                                                                    *
        * i_sHexKey		Key byte string															        *
        *																														                          *
        * returns                                                                                       *
        * -------                                                                                       *
        * byte array																			                          *
        *                                                                                               *
        ************************************************************************************************/
        private byte[] GetKeyBytes(string i_sHexKey)
        {
            // strip chars
            i_sHexKey = FilterKey(i_sHexKey);
            // optional leading "00:"
            if (i_sHexKey.StartsWith("00:"))
            {
                // Only one leading "00:" is removed. This is the zero byte openssl prints in front
                // of a modulus whose top bit is set, so a 2048-bit modulus printed as 257 bytes
                // ends up as 256. A value that is only "00", with no colon, is kept.
                i_sHexKey = i_sHexKey.Substring(3);
            }
            // split bytestrings into array and get bytes
            byte[] baBytes;
            // Every colon-separated part becomes one byte; a trailing colon produces an empty last
            // part, so "c3:ab:" gives three bytes.
            string[] saByteStr = i_sHexKey.Split(new char[] { ':' });
            baBytes = new byte[saByteStr.Length];
            for (int i = 0; i < saByteStr.Length; i++)
            {
                String ssChr = saByteStr[i];
                byte bChr = 0;
                try
                {
                    // Each part is read as hex, upper or lower case: "c3" and "C3" both give 195.
                    // Empty or invalid parts, or values above "ff", throw and are caught.
                    bChr = byte.Parse(ssChr, System.Globalization.NumberStyles.HexNumber);
                }
                catch { }
                // A part that failed to parse is stored as 0, so the array length always equals
                // the number of parts.
                baBytes[i] = bChr;
            }
            return baBytes;
        }
    }
}
