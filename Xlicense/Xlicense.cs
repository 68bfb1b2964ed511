using System;
using System.Linq;
using System.Text;
using POS_Lx.DlgMessageBox;
using System.Windows.Forms;
using System.IO;
using System.Net;

/************************************************************************************************
*                                                                                               *
* class Xlicense														                                        *
*                                                                                               *
* Provides license generation and verification for programs of several devices                  *
*                                                                                               *
*                                                                                               *
*                                                                                               *
* Notes                                                                                         *
* -----                                                                                         *
*                                                                                               *
* usage                                                                                         *
* -----                                                                                         *
* 1) setup with related parameters as shown below:                                              *
*   Xlicense.Setup(PROGRAM_ID, PROGRAM_VERSION, PROGRAM_VERSION_NICE, PATH_PROGRAM,             *
*     PATH_COMMON_FILES, URL_AUTO, URL_MANUAL, URL_UPDATE);                                     *
* 2) Call verify function(s), which will return false if license request unsuccessful           *
* 3) ShowLicenseDialog() lets the user choose their license                                     *
*                                                                                               *
************************************************************************************************/
namespace Xlicense
{
    /// <summary>
    /// Static entry point. Setup must run before any Get... call: the helper objects are created
    /// lazily from the Setup paths and kept for the process lifetime, so a later Setup does not
    /// change them.
    /// </summary>
    class Xlicense
    {
        // constants
        private const string m_sFILENAME_UPDATE_FEATURES = "update";
        private const string m_sFILENAME_UPDATE_DOWNLOAD = "update_d";
        public const string m_sFILE_DOWNLOAD_FOLDER = "temp";
        public const string m_sFILE_DOWNLOAD_ZIP = "download.zip";

        // static fields
        public static string m_sProgramID;
        static string m_sProgramVersion;
        static string m_sProgramVersionNice;
        static string m_sProgramPath;
        static string m_sCommonFilesPath;
        public static string m_sURL_auto;
        public static string m_sURL_manual;
        public static string m_sURL_update;

        static DalratraRequest m_rDalratraRequest; // xlicense.dll
        static DalratraSerial2 m_rDalratraSerial2; // xlicenseserial time
        static DalratraSerial m_rDalratraSerial; // xlicenseserial

        // methods

        /************************************************************************************************
        * Setup																                                        *
        *                                                                                               *
        * Must be used once in order to provide the necessary paths to the Xlicense library.		        *
        *                                                                                               *
        * parameters                                                                                    *
        * ----------                                                                                    *
        * i_sProgramID      ID string of the main program, which is embedded in the license file        *
        *                   to describe vendor and device                                               *
        * i_sProgramPath    The program's path where the key file is located                            *
        * i_sCommonFilesPath Common application files path where the license files are created         *
        *                                                                                               *
        ************************************************************************************************/
        public static void Setup(
          string i_sProgramID,
          string i_sProgramVersion, string i_sProgramVersionNice,
          string i_sProgramPath, string i_sCommonFilesPath,
          string i_sURL_auto, string i_sURL_manual, string i_sURL_update)
        {
            m_sProgramID = i_sProgramID;
            m_sProgramVersion = i_sProgramVersion;
            m_sProgramVersionNice = i_sProgramVersionNice;
            m_sProgramPath = i_sProgramPath;
            m_sCommonFilesPath = i_sCommonFilesPath;
            m_sURL_auto = i_sURL_auto;
            m_sURL_manual = i_sURL_manual;
            m_sURL_update = i_sURL_update;
        }

        /************************************************************************************************
        * GetFilePathUpdateFeatures															                                *
        *                                                                                               *
        * Returns a file path which is to be used for update timing			                              *
        *                                                                                               *
        ************************************************************************************************/
        private static string GetFilePathUpdateFeatures()
        {
            return Path.Combine(m_sCommonFilesPath, m_sFILENAME_UPDATE_FEATURES);
        }

        /************************************************************************************************
        * GetFilePathUpdateDownload															                                *
        *                                                                                               *
        * Returns a file path which is to be used for update timing			                              *
        *                                                                                               *
        ************************************************************************************************/
        private static string GetFilePathUpdateDownload()
        {
            return Path.Combine(m_sCommonFilesPath, m_sFILENAME_UPDATE_DOWNLOAD);
        }

        /************************************************************************************************
        * GetDalratraRequest																		                                *
        *                                                                                               *
        *                                                                                               *
        * returns                                                                                       *
        * -------                                                                                       *
        * DalratraRequest object																            *
        *                                                                                               *
        ************************************************************************************************/
        public static DalratraRequest GetDalratraRequest()
        {
            if (m_rDalratraRequest == null)
            {
                m_rDalratraRequest = new DalratraRequest(m_sProgramPath, m_sCommonFilesPath);
            }
            return m_rDalratraRequest;
        }

        /************************************************************************************************
        * GetDalratraSerial2																		                            *
        *                                                                                               *
        *                                                                                               *
        * returns                                                                                       *
        * -------                                                                                       *
        * DalratraSerial2 object																        			      *
        *                                                                                               *
        ************************************************************************************************/
        public static DalratraSerial2 GetDalratraSerial2()
        {
            if (m_rDalratraSerial2 == null)
            {
                m_rDalratraSerial2 = new DalratraSerial2(m_sCommonFilesPath);
            }
            return m_rDalratraSerial2;
        }

        /************************************************************************************************
        * GetDalratraSerial																			                            *
        *                                                                                               *
        *                                                                                               *
        * returns                                                                                       *
        * -------                                                                                       *
        * GetDalratraSerial object																        			*
        *                                                                                               *
        ************************************************************************************************/
        public static DalratraSerial GetDalratraSerial()
        {
            if (m_rDalratraSerial == null)
            {
                m_rDalratraSerial = new DalratraSerial(m_sCommonFilesPath);
            }
            return m_rDalratraSerial;
        }

        /************************************************************************************************
        * ParseLicense																			                                *
        *                                                                                               *
        *                                                                                               *
        * parameters                                                                                    *
        * ----------                                                                                    *
        * i_sLicense        License response of the licensing backend			           		        *
        *                                                                                               *
        * returns                                                                                       *
        * -------                                                                                       *
        * Array of parsed license components (name, information, features, features signature)	        *
        *                                                                                               *
        ************************************************************************************************/
        public static string[] ParseLicense(string i_sLicense)
        {
            // accept response from licensing backend (online request only)
            if (i_sLicense.Contains("_")) // response contains multiple components concatenated with "_"
            {
                // i_sLicense must not be null. Example: "7_LIC_INFO_FEAT_SIG" splits into five
                // parts, the first is dropped and ["LIC", "INFO", "FEAT", "SIG"] is returned.
                // Components cannot contain '_' themselves, and any count other than four or five
                // yields null.
                string[] saLicUnparsed = i_sLicense.Split(new char[] { '_' });
                if (saLicUnparsed.Length == 5) // another number was added at the beginning of the line
                {
                    saLicUnparsed = saLicUnparsed.Skip(1).ToArray(); // remove first UID
                }
                if (saLicUnparsed.Length == 4) // name*, info*, features*, signature
                { // * = may be empty
                    // trim each component from white spaces
                    for (int i = 0; i < saLicUnparsed.Length; i++) { saLicUnparsed[i] = saLicUnparsed[i].Trim(); }
                    // alright, we have our license signature
                    return saLicUnparsed;
                } // unparsed license had at least correct structure (4 components)
            }

            // Also returned for a response without any '_'.
            return null;
        }

        /************************************************************************************************
        * VerifyLicense																		                             *
        *                                                                                               *
        * Reads license from file. Provides the respective license for the Xlicense object which	       *
        * is then used to verify the existing license			                                               *
        *                                                                                               *
        * returns                                                                                       *
        * -------                                                                                       *
        * true if license is valid, false if license is invalid													*
        *                                                                                               *
        ************************************************************************************************/
        public static bool VerifyLicense(out string io_sEvalLicenseText)
        {
            io_sEvalLicenseText = null;
            // The license file decides the path. Without it CollectInfo is skipped, the serial
            // stays empty, and VerifyLicense(null) finds no license and falls through to the
            // test-period check.
            DalratraRequest rDalratraRequest = Xlicense.GetDalratraRequest();
            // collect info only if a license exists
            if (rDalratraRequest.IsLicenseExisting())
            {
                rDalratraRequest.CollectInfo();
            }
            // verify license
            if (!rDalratraRequest.VerifyLicense(null))
            {
                // not verified, maybe this is a time-limited testversion -> try that time version
                DalratraSerial2 xs2 = Xlicense.GetDalratraSerial2();
                // With neither a valid license nor a test-period file the result is false, without
                // a message.
                if (!xs2.IsFileExisting()) // not attempted yet
                {
                    return false;
                }
                // testversion file found in this machine -> verify
                string sDate;
                if (!xs2.Check(out sDate, false)) // invalid!
                {
                    MessageBox.Show("Testzeitraum ist abgelaufen am: " + sDate, "Fehler");
                    return false;
                }
                // Set only on the test-period path; it stays null for a verified license.
                io_sEvalLicenseText = " (Testlizenz bis: " + sDate + ")";
            }
            return true;
        }

        /************************************************************************************************
        * GetFeatures																				                                *
        *                                                                                               *
        *																							    					          *
        * Returns the features (array of all strings, with '~' as delimiter) from the license file				*
        *																														                          *
        * returns                                                                                       *
        * -------                                                                                       *
        * array with features																			                              *
        *                                                                                               *
        ************************************************************************************************/
        protected static string[] GetFeatures()
        {
            // get license features (empty if no license exists)
            DalratraSerial xs = Xlicense.GetDalratraSerial();
            // verify the features signature
            if (!xs.VerifySignature())
            {
                // Null stands for both an unverified and an empty feature set; callers treat both
                // as no features.
                return null;
            }
            // license is verified, signature fits
            string sFeatures = xs.GetFeatures();
            if (string.IsNullOrEmpty(sFeatures))
            {
                return null; // license has no features defined
            }
            // Example: "1.2~>3~A,B" gives ["1.2", ">3", "A,B"].
            return sFeatures.Split(new char[] { '~' });
        }

        /************************************************************************************************
        * HasFeature																				                                *
        *                                                                                               *
        *																							    					          *
        * Checks if the license features contain the given feature                                      *
        *																														                          *
        * parameters                                                                                    *
        * ----------                                                                                    *
        * i_sFeature        Feature as string which is checked                                          *
        * i_iIndex          Index of the feature category (',' as delimiter), -1 for all features       *
        *																														                          *
        * returns                                                                                       *
        * -------                                                                                       *
        * if license has feature																			                      *
        *                                                                                               *
        ************************************************************************************************/
        public static bool HasFeature(string i_sFeature, int i_iIndex = -1)
        {
            // get license features (empty if no license exists)
            string[] sFeatures = GetFeatures();
            if (sFeatures == null || sFeatures.Length == 0)
            {
                return false;
            }
            // get list of features for a specified category, if index is given
            if (i_iIndex != -1)
            {
                // i_iIndex must lie within the feature array, otherwise IndexOutOfRangeException.
                // With "1.2~A,B", HasFeature("B", 1) is true while HasFeature("B") is false,
                // because without an index whole entries are compared.
                sFeatures = sFeatures[i_iIndex].Split(new char[] { ',' });
            }
            return sFeatures.Contains(i_sFeature);
        }

        /************************************************************************************************
        * VerifyFeatures																		                             *
        *                                                                                               *
        * Checks compatibility of license features and program own features		                         *
        *                                                                                               *
        * parameters                                                                                    *
        * ----------                                                                                    *
        * i_saFeaturesP     own program features				                                           *
        *                                                                                               *
        * returns                                                                                       *
        * -------                                                                                       *
        * true, if license is valid, false, if license invalid													  *
        *                                                                                               *
        ************************************************************************************************/
        public static bool VerifyFeatures(string[] i_saFeaturesP)
        {
            // Entry i of the program is checked against entry i of the license. Empty program
            // entries are skipped and surplus license entries ignored. i_saFeaturesP must not be
            // null.
            string[] saFeatures = GetFeatures();
            // features empty => no license for this version available
            if (saFeatures == null || saFeatures.Length == 0 || i_saFeaturesP.Length == 0)
            {
                return false;
            }
            // compare individually each feature, i.e. with min/max comparison (< and >)
            bool bOk = true;
            for (int i = 0; i < i_saFeaturesP.Length; i++)
            {
                string version = i_saFeaturesP[i];
                if (!string.IsNullOrEmpty(version)) // check only when not empty
                {
                    if (i >= saFeatures.Length) { return false; } // we have more features than license has

                    string featureLic = saFeatures[i];

                    if (featureLic.StartsWith(">"))
                    {
                        featureLic = featureLic.Substring(1);
                        // CompareTo is a culture-aware string comparison, not a numeric one: "1.6"
                        // passes ">1.5", but "1.10" fails ">1.9" because "1.10" sorts before
                        // "1.9".
                        bOk &= version.CompareTo(featureLic) > 0;
                    }
                    else if (featureLic.StartsWith("<"))
                    {
                        featureLic = featureLic.Substring(1);
                        bOk &= version.CompareTo(featureLic) < 0;
                    }
                    else
                    {
                        // Without a prefix the entry must compare equal under the same string
                        // comparison.
                        bOk &= version.CompareTo(featureLic) == 0;
                    }
                }
                if (!bOk)
                {
                    break; // abort as soon as one feature mismatch occurred
                }
            }
            return bOk;
        }

        /************************************************************************************************
        * ShowLicenseDialog														                                    *
        *                                                                                               *
        * Shows license window, lets user input a license which will be evaluated and stored in file    *
        *                                                                                               *
        ************************************************************************************************/
        public static void ShowLicenseDialog(Form i_rForm)
        {
            DalratraSerial rSerial = Xlicense.GetDalratraSerial();
            // CollectInfo runs first so the license entered below is checked against this
            // machine's current serial.
            DalratraRequest rDalratraRequest = Xlicense.GetDalratraRequest();
            // fill the fields (if anything is missing)
            rDalratraRequest.CollectInfo();
            rDalratraRequest.GetSerial();
            bool bLicenseExists = rDalratraRequest.IsLicenseExisting();
            // create dialog
            fLicense dialog = new fLicense();
            // ok pressed?
            DialogResult result;
            if (i_rForm != null)
            {
                result = dialog.ShowDialog(i_rForm);
            }
            else
            {
                result = dialog.ShowDialog();
            }
            if (result == DialogResult.OK)
            {
                string sLicense = dialog.GetLicense();
                bool bLicenseVerified = false;
                // A non-empty entry is written only if its signature matches this machine's
                // serial.
                if (sLicense != null && sLicense.Length > 0)
                {
                    bLicenseVerified = rDalratraRequest.VerifyLicense(sLicense);
                    MessageBox.Show(bLicenseVerified ? "Test bestanden." : "Test fehlgeschlagen.", "Lizenztest");
                }
                else if (bLicenseExists) // delete license when not valid
                {
                    // Empty entry with an existing license: WriteLicense("") below deletes the
                    // license file, and the serial file is rewritten with the dialog's values.
                    bLicenseVerified = true; // bypass check write license
                    MessageBox.Show("Lizenz wird gelöscht.");
                }
                if (bLicenseVerified) // verify, i.e. write license file only when license verification was successful
                {
                    // write license file
                    bool bSuccess = rDalratraRequest.WriteLicense(sLicense);
                    if (bSuccess) // setting the license succeeded --> put the serial, features and license in the file
                    {
                        // The serial file is written only after the license file succeeded; a
                        // failure in either step shows the message.
                        bSuccess &= rSerial.PutSerial(dialog.GetActivatedSerial(), dialog.GetFeatures(), dialog.GetFeaturesSignature());
                    }
                    if (!bSuccess) { MessageBox.Show("Lizenzdatei konnte nicht abgelegt werden.\nHinweis: Sie benötigen Schreibrechte auf den Programmordner.", "Fehler"); }
                }
            }
        }

        /************************************************************************************************
        * UpdateFeatures                                                                                *
        *                                                                                               *
        * Updates license files license and features. Used for upgrading licenses from demo to paid     *
        * without user intervention								 										*
        *                                                                                               *
        * Updates are only checked every 24 hours (only if there is an internet connection)             *
        *                                                                                               *
        ************************************************************************************************/
        public static bool UpdateFeatures(out bool io_bConnected)
        {
            // The return value is false on every path; a usable server reply is reported only
            // through io_bConnected.
            io_bConnected = false;

            // update == once per 24h
            string sFilePathUpdateFeatures = GetFilePathUpdateFeatures();
            // The stamp file holds DateTime.Ticks as decimal text. A missing, unreadable,
            // unparsable or zero stamp lets the check run; otherwise it runs only once 24 hours
            // (864,000,000,000 ticks) have passed.
            if (File.Exists(sFilePathUpdateFeatures))
            {
                string sData = null;
                try
                {
                    sData = File.ReadAllText(sFilePathUpdateFeatures);
                }
                catch { }
                if (sData != null)
                {
                    long lTicks = 0;
                    long.TryParse(sData, out lTicks);
                    if (lTicks != 0)
                    {
                        DateTime dtNow = DateTime.Now;
                        DateTime dtData = dtNow;
                        try
                        {
                            // A tick count outside the DateTime range leaves dtData at now, so the
                            // check is skipped as if it had just run.
                            dtData = new DateTime(lTicks);
                        }
                        catch { }
                        dtData = dtData.AddHours(24);
                        if (dtData.CompareTo(dtNow) > 0) // check per 24 hours
                        {
                            return false;
                        }
                    }
                }
            }

            try
            {
                // The stamp is written before the request, so a failed request also waits 24
                // hours.
                File.WriteAllText(sFilePathUpdateFeatures, DateTime.Now.Ticks.ToString());
            }
            catch { }

            // get update for license
            WebClient client = new WebClient();
            // read serial
            string sResponse = null;
            try
            {
                string sSerialSigned = GetDalratraSerial().GetSerial();
                // The serial file stores the serial as digit triples; it is decoded to text before
                // it goes into the query string.
                byte[] baSerialByteChars = Dalratra.GetStringBytes(sSerialSigned);
                sSerialSigned = new UTF8Encoding().GetString(baSerialByteChars);
                // use the manual url instead of the automatic validation url
                string sUrlUpdate = m_sURL_manual + "?key=" + sSerialSigned + "&update=" + m_sProgramVersionNice;
                // Any network or HTTP error leaves sResponse null, and nothing is changed.
                sResponse = client.DownloadString(sUrlUpdate);
            }
            catch { }
            if (sResponse != null)
            {
                // convert the downloaded format to license string pair (license, license signature) and features with features signature
                string[] saLicUnparsed = ParseLicense(sResponse);
                if (saLicUnparsed != null)
                {
                    io_bConnected = true;
                    string sLicUunparsedName = saLicUnparsed[0];
                    string sLicUnparsedFeatures = saLicUnparsed[2];
                    string sLicUnparsedFeaturesSignature = saLicUnparsed[3];
                    // An empty name component passes ParseLicense and makes WriteLicense delete
                    // the license file.
                    if (GetDalratraRequest().ReadLicense() != sLicUunparsedName)
                        GetDalratraRequest().WriteLicense(sLicUunparsedName);
                    DalratraSerial rDalratraSerial = GetDalratraSerial();
                    string sFeatures = rDalratraSerial.GetFeatures();
                    string sFeaturesSignature = rDalratraSerial.GetFeaturesSignature();
                    // Only changed features are written; PutSerial keeps the stored serial and
                    // resets the cached verification.
                    if (sLicUnparsedFeatures != sFeatures || sLicUnparsedFeaturesSignature != sFeaturesSignature)
                    {
                        rDalratraSerial.PutSerial(rDalratraSerial.GetSerial(), sLicUnparsedFeatures, sLicUnparsedFeaturesSignature); // exception already handled here
                    }
                }
            }
            return false;
        }

        /************************************************************************************************
        *                                                                                               *
        * Checks whether a newer program version is available on the update server.                    *
        *                                                                                               *
        * Updates are only checked every 24 hours (only if there is an internet connection)             *
        *                                                                                               *
        ************************************************************************************************/
        public static bool UpdateAvailable(out bool io_bConnected, out string io_sUpdatePath)
        {
            io_sUpdatePath = "";
            io_bConnected = false;

            // update == once per 24h
            string sFilePathUpdateDownload = GetFilePathUpdateDownload();
            // Same 24-hour throttle as UpdateFeatures, but with its own stamp file, so both checks
            // run independently.
            if (File.Exists(sFilePathUpdateDownload))
            {
                string sData = null;
                try
                {
                    sData = File.ReadAllText(sFilePathUpdateDownload);
                }
                catch { }
                if (sData != null)
                {
                    long lTicks = 0;
                    long.TryParse(sData, out lTicks);
                    if (lTicks != 0)
                    {
                        DateTime dtNow = DateTime.Now;
                        DateTime dtData = dtNow;
                        try
                        {
                            dtData = new DateTime(lTicks);
                        }
                        catch { }
                        dtData = dtData.AddHours(24);
                        if (dtData.CompareTo(dtNow) > 0) // check per 24 hours
                        {
                            return false;
                        }
                    }
                }
            }

            // does not really matter, anyway
            try
            {
                // Written before the request, so a failed request also waits 24 hours.
                File.WriteAllText(sFilePathUpdateDownload, DateTime.Now.Ticks.ToString());
            }
            catch { }

            // get update for software
            WebClient client = new WebClient();
            string sUrlUpdate = m_sURL_update;
            string sResponse = null;
            try
            {
                string sUrl = sUrlUpdate + "version?";
                // The reply is expected to be a dotted version such as "2.4.1".
                sResponse = client.DownloadString(sUrl);
            }
            catch { }
            bool bUpdateAvailable = false;
            if (sResponse != null)
            {
                io_bConnected = true;
                // Set whenever the server answered, whether or not an update is available.
                io_sUpdatePath = sUrlUpdate + "download?";
                // compare version to current version, i.e. up-to-datedness
                string[] saTorlaraVersion = sResponse.Split(new char[] { '.' });
                string[] saProgramVersion = m_sProgramVersion.Split(new char[] { '.' });
                // A server version with more parts than the program version is never treated as
                // newer. Parts are compared left to right until one differs: "2.4" against "2.3.9"
                // compares 2 = 2, then 4 > 3, so an update is available. Equal parts throughout
                // give false.
                if (saTorlaraVersion.Length <= saProgramVersion.Length) // contains the same number of versioning numbers
                {
                    for (int i = 0; i < saTorlaraVersion.Length; i++)
                    {
                        if (i >= saProgramVersion.Length) { break; }
                        string sTorlara = saTorlaraVersion[i];
                        string sProgram = saProgramVersion[i];
                        Int32 torlara = -1, program = -1;
                        // TryParse stores 0 on failure, so a non-numeric part counts as 0 rather
                        // than -1.
                        Int32.TryParse(sTorlara, out torlara);
                        Int32.TryParse(sProgram, out program);
                        bUpdateAvailable = torlara > program;
                        if (torlara != program) { break; }
                    }
                }
            }

            return bUpdateAvailable;
        }

        /************************************************************************************************
        *                                                                                               *
        * Downloads the update file into the temporary folder of the given path.                        *
        *                                                                                               *
        ************************************************************************************************/
        public static string UpdateDownload(string i_sSource, string i_sPathAppData)
        {
            // get file location
            string sPath = Path.Combine(i_sPathAppData, m_sFILE_DOWNLOAD_FOLDER);
            // A failure to create the folder is reported, but the download is still attempted.
            try
            {
                Directory.CreateDirectory(sPath);
            }
            catch (Exception e) { Msg.ShowError("Update: Fehler beim Ermitteln des temporären Ordners:\n\n" + e.ToString(), null); }
            // Fixed file name, so each download overwrites the previous download.zip.
            sPath = Path.Combine(sPath, m_sFILE_DOWNLOAD_ZIP);

            WebClient client = new WebClient();
            try
            {
                // An invalid source URI or a failed download ends in the catch, and the caller
                // gets null after the message.
                client.DownloadFile(new Uri(i_sSource), sPath);
                return sPath;
            }
            catch (Exception e) { Msg.ShowError("Update: Fehler beim Herunterladen:\n\n" + e.ToString(), null); }
            return null;
        }
    }
}
