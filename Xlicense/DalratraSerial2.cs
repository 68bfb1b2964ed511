/*
 * Reads and checks a five-line license file kept in a configured directory. Line one is an encoded
 * version number, lines two and three are encoded end and validity-start dates, line four is the
 * customer text, and line five is a hash of the other lines. ReadFile caches the lines in
 * m_saFile, and the other readers reuse that cache, so Check reloads first when asked and then
 * runs its version, hash, timestamp and date-range tests in order. A missing, unreadable or
 * wrongly sized file is replaced by the built-in default lines.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Security.Cryptography;
using System.Net.Sockets;

namespace Xlicense
{
    class DalratraSerial2
    {
        #region <<< FIELDS & CONSTS >>>
        private const int m_iVERSION_CURRENT = 1;
        private const string m_sFILENAME = "xlicensetest";

        private string m_sFullPath;
        private string[] m_saFile;
        /// <summary>
        /// Default content used when the file cannot be read or has the wrong line count; its
        /// length of five also sets the expected line count, and its last index is the hash line.
        /// </summary>
        private string[] m_saINITIAL = new string[] {"0", "0", "0", "tornerel GmbH, Sampletown (DE)", ""};
        /// <summary>
        /// Digit count of Int64.MaxValue (19), so every encoded date is two 19-digit blocks, 38
        /// characters in all.
        /// </summary>
        private int m_iLENGTH_LONG = Int64.MaxValue.ToString().Length;
        string m_sPath = ".";
        #endregion <<< FIELDS & CONSTS >>>

        #region <<< CONSTRUCTOR & GET / SET >>>
        public DalratraSerial2(string i_sPath)
        {
            m_sPath = i_sPath;
        }
        #endregion <<< CONSTRUCTOR & GET / SET >>>

        #region <<< DATA ACCESS & FEEDBACK >>>
        private string GetFullPath()
        {
            if (m_sFullPath == null)
            {
                // Built once and cached, since m_sPath is only set in the constructor.
                m_sFullPath = System.IO.Path.Combine(m_sPath, m_sFILENAME);
            }
            return m_sFullPath;
        }
        public bool IsFileExisting()
        {
            return File.Exists(GetFullPath());
        }
        public bool IsFileOriginal(DateTime i_rDate)
        {
            DateTime Creation = File.GetCreationTimeUtc(GetFullPath());
            DateTime Modification = File.GetLastWriteTimeUtc(GetFullPath());
            // Both UTC timestamps must equal the validity date exactly, to the tick.
            if ((Creation.CompareTo(i_rDate) == 0) && (Modification.CompareTo(i_rDate) == 0))
            {
                return true;
            }

            // Workaround, um Zeitzonen abgleichen: file zählt Zeitzonen mit?
            try
            {
                // AddHours throws if the result would fall below DateTime.MinValue; the empty
                // catch then leaves the date unchanged for the second comparison.
                i_rDate = i_rDate.AddHours(-1);
            }
            catch
            {
            }
            return ((Creation.CompareTo(i_rDate) == 0) && (Modification.CompareTo(i_rDate) == 0));
        }
        public bool IsLicenseForVersion()
        {
            string[] saFile = ReadFile();
            string sVersion = saFile[0];
            return (ParseVersionString(sVersion) == m_iVERSION_CURRENT);
        }
        public bool Check(out string i_sEndDate, bool i_bForceReload = false)
        {
            // Loading here with the caller's force flag refreshes the cache that
            // IsLicenseForVersion and VerifyHashCode read without forcing.
            string[] saFile = ReadFile(i_bForceReload);
            i_sEndDate = "";

            // stimmt die Version der Datei?
            if (! IsLicenseForVersion())
            {
                return false;
            }
            // stimmt der Hashcode?
            if (! VerifyHashCode())
            {
                return false;
            }
            // nun liegt eine XLicense-Datei der aktuellen Version vor,
            // die auf Unversehrtheit geprüft ist.

            DateTime NowUtcDateTimeExact = DateTime.Now.ToUniversalTime();

            // 1) Prüfung auf Datumsbereiche
            string sEnd = saFile[1];
            DateTime End = DateTime.Now;
            bool bEndParsed = ParseDateString(sEnd, out End);

            string sValidates = saFile[2];
            DateTime Validates = DateTime.Now;
            bool bValidatesParsed = ParseDateString(sValidates, out Validates);

            if (bEndParsed && bValidatesParsed)
            {
                // The file's creation and write times must match the validity-start date stored
                // inside it.
                if (! IsFileOriginal(Validates))
                {
                    return false;
                }
                DateTime Expiration = End;
                // Moves the end date to 23:59:59 of the same day while keeping any sub-second
                // part, e.g. 10:15:30 becomes 23:59:59.
                Expiration = Expiration.AddHours(23 - Expiration.Hour);
                Expiration = Expiration.AddMinutes(59 - Expiration.Minute);
                Expiration = Expiration.AddSeconds(59 - Expiration.Second);

                // A validity start later than now makes the license not yet valid.
                if (Validates.CompareTo(NowUtcDateTimeExact) > 0)
                {
                    return false;
                }
                if (Expiration.CompareTo(NowUtcDateTimeExact) < 0)
                {
                    // The end date is still reported for an expired license; earlier failures
                    // leave it empty.
                    i_sEndDate = Expiration.ToShortDateString();
                    return false;
                }
                i_sEndDate = Expiration.ToShortDateString();
                return true;
            }
            return false;
        }
        public string GetCustomer()
        {
            string[] saFile = ReadFile();
            return saFile[3];
        }
        #endregion <<< DATA ACCESS & FEEDBACK >>>

        #region <<< LOGIC & FUNCTIONS >>>
        protected string[] ReadFile(bool i_bForceReload = false)
        {
            // Returns the cached lines unless a reload is forced.
            if ((! i_bForceReload) && (m_saFile != null))
            {
                return m_saFile;
            }
            string[] saFile = null;
            try
            {
                if (File.Exists(GetFullPath()))
                {
                    saFile = File.ReadAllLines(GetFullPath());
                }
            }
            catch
            {
            }
            if ((saFile == null) || (saFile.Length != m_saINITIAL.Length))
            {
                // The cache then holds the default array itself, not a copy.
                saFile = m_saINITIAL;
            }
            m_saFile = saFile;
            return saFile;
        }
        protected void WriteFile(string[] i_saFile, string i_sFileNameSuffix = null)
        {
            if (i_saFile.Length != m_saINITIAL.Length)
            {
                // Input of the wrong length is silently replaced by the defaults.
                i_saFile = m_saINITIAL;
            }
            string sPath = GetFullPath();
            if (i_sFileNameSuffix != null)
            {
                sPath += i_sFileNameSuffix;
            }
            try
            {
                // Lines joined with CRLF and no trailing line break, so ReadAllLines gives back
                // exactly the same number of lines.
                File.WriteAllText(sPath, String.Join(
                    "\r\n", i_saFile));
            }
            catch { }
            // The cache is updated even when the write failed.
            m_saFile = i_saFile;
        }
        protected string GetHashCode(string[] i_saFile)
        {
            string sFullLine = i_saFile[m_saINITIAL.Length - 1];
            // The hash line is blanked while hashing so the stored hash does not feed into itself,
            // then restored, leaving the array as it was.
            i_saFile[m_saINITIAL.Length - 1] = "";
            int iHashCode = String.Join("#", i_saFile).GetHashCode();
            i_saFile[m_saINITIAL.Length - 1] = sFullLine;
            return iHashCode.ToString();
        }
        protected bool VerifyHashCode(string[] i_saFile = null)
        {
            if (i_saFile == null)
            {
                i_saFile = ReadFile();
            }
            string sHashStored = i_saFile[m_saINITIAL.Length - 1];
            string sHashCalculated = GetHashCode(i_saFile);
            return (sHashStored == sHashCalculated);
        }
        protected string GetVersionString(int i_iVersion)
        {
            string sVersion = "";
            string sVersionString = i_iVersion.ToString();

            UTF8Encoding encoding = new UTF8Encoding();
            try
            {
                byte[] saBytes = encoding.GetBytes(sVersionString);
                for (int i = 0; i < saBytes.Length; i++)
                {
                    // Maps each byte b to 197 - b; applying the mapping twice gives the original
                    // byte back (49 becomes 148, and 148 becomes 49), so ParseVersionString undoes
                    // it.
                    saBytes[i] = (byte)(197 - saBytes[i]);
                }
                sVersion = Dalratra.GetByteString(saBytes);
            }
            catch
            {
            }
            return sVersion;
        }
        protected int ParseVersionString(string i_sVersion)
        {
            int iValue = 0;
            byte[] saBytes = Dalratra.GetStringBytes(i_sVersion);
            for (int i = 0; i < saBytes.Length; i++)
            {
                saBytes[i] = (byte)(197 - saBytes[i]);
            }
            try
            {
                // Any input that is not a decimal number yields 0.
                iValue = Convert.ToInt32(new UTF8Encoding().GetString(saBytes));
            }
            catch
            {
            }
            return iValue;
        }
        protected string GetDateString(DateTime i_rDate)
        {
            // First block: Int64.MaxValue minus the ticks, zero-padded to 19 digits; second block:
            // year times day of year, used as a check value.
            Int64 i64AntiTickFill = Int64.MaxValue - i_rDate.Ticks;
            Int64 i64TickFill = ((Int64)i_rDate.Year) * i_rDate.DayOfYear;

            string strAntiTickFill = i64AntiTickFill.ToString().PadLeft(m_iLENGTH_LONG, '0');
            string strTickFill = i64TickFill.ToString().PadLeft(m_iLENGTH_LONG, '0');

            return strAntiTickFill + strTickFill;
        }
        protected bool ParseDateString(string i_sDateLine, out DateTime io_Date)
        {
            io_Date = DateTime.MinValue;

            // Only strings of exactly two 19-digit blocks are accepted; anything else returns
            // false with DateTime.MinValue.
            if (i_sDateLine.Length == 2 * m_iLENGTH_LONG)
            {
                string sAntiTickFill = i_sDateLine.Substring(0, m_iLENGTH_LONG);
                string sTickFill = i_sDateLine.Substring(m_iLENGTH_LONG, m_iLENGTH_LONG);

                Int64 i64AntiTickFill = 0;
                Int64 i64TickFill = 0;
                try
                {
                    i64AntiTickFill = Convert.ToInt64(sAntiTickFill);
                    i64TickFill = Convert.ToInt64(sTickFill);
                }
                catch
                {
                    return false;
                }
                i64AntiTickFill = Int64.MaxValue - i64AntiTickFill;
                // Range check before constructing the DateTime, so out-of-range tick counts return
                // false instead of throwing.
                if ((i64AntiTickFill >= DateTime.MinValue.Ticks)
                    && (i64AntiTickFill <= DateTime.MaxValue.Ticks))
                {
                    DateTime Test = new DateTime(i64AntiTickFill, DateTimeKind.Utc);
                    // The second block must equal year × day of year for the decoded ticks; the
                    // result is always marked as UTC.
                    if ((Test.Year * Test.DayOfYear) == i64TickFill)
                    {
                        io_Date = Test;
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion <<< LOGIC & FUNCTIONS >>>
    }
}
