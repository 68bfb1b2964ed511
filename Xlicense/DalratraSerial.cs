using System;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Security.Cryptography;

/************************************************************************************************
*                                                                                               *
* class DalratraSerial																				*
*                                                                                               *
* serial number and license features in file, and verification of the features signature        *
*                                                                                               *
************************************************************************************************/
namespace Xlicense
{
    /// <summary>
    /// Caches the four-line serial file: signed serial, license date, features, features signature.
    /// A file with any other line count is treated as m_saINITIAL, so no field may contain a line
    /// break. The features verification result is cached until the file is read or written again.
    /// </summary>
    class DalratraSerial
    {
        // constants
        private const string m_sFILENAME_SERIAL = "xlicenseserial";

        // fields
        /****
         * m_saFile holds the contents as follows (file is saved as array!)
         * 
         * line  0: signed serial number for testing if a program moved to other PC (user copied file, e.g.)
         * line  1: date of this license (as expiry date by default)
         * line  2: saved features as string
         * line  3: signature for these features
         * */
        private string[] m_saFile;
        private string[] m_saINITIAL = { "", "0", "", "" };

        private bool m_bVerified;

        // date of implementing this feature as update, manual way of declaring license
        private DateTime m_rDATE = new DateTime(2014, 8, 15, 2, 10, 29); // date of paste into C#-license library (prefer release date)
        private int m_iLENGTH_LONG = long.MaxValue.ToString().Length;

        private bool m_bToVerify = true;

        protected string m_sPath = "";
        protected string m_sPathFileName_Serial = "";

        /************************************************************************************************
        * constructor of DalratraSerial																		                *
        ************************************************************************************************/
        public DalratraSerial(string i_sPath)
        {
            m_sPath = i_sPath;
            m_sPathFileName_Serial = Path.Combine(i_sPath, m_sFILENAME_SERIAL);
        }

        /************************************************************************************************
        * PutSerial																			                             *
        *                                                                                               *
        * Stores the given serial, features and features signature in the serial file                   *
        *																														                          *
        * parameters                                                                                    *
        * ----------                                                                                    *
        * i_sSerial		        serial string								                              *
        * i_sFeatures		    features string										                  *
        * i_sFeaturesSignature	signature of the features								                  *
        *																														                          *
        ************************************************************************************************/
        public bool PutSerial(string i_sSerial, string i_sFeatures, string i_sFeaturesSignature)
        {
            string[] saFile = ReadFile();
            saFile[0] = i_sSerial;
            // not saved: licensing date
            saFile[2] = i_sFeatures;
            saFile[3] = i_sFeaturesSignature;

            return WriteFile(saFile);
        }

        /************************************************************************************************
        * GetSerial																			                            *
        *                                                                                               *
        *																							    		                    *
        * Gets the serial string stored in the serial file                    						    *
        *																														                          *
        * returns                                                                                       *
        * -------                                                                                       *
        * serial string																	                            *
        *                                                                                               *
        ************************************************************************************************/
        public string GetSerial()
        {
            // Holds the serial as a digit-triple string, which UpdateFeatures decodes with
            // GetStringBytes.
            return ReadFile()[0];
        }

        public string GetFeatures()
        {
            return ReadFile()[2];
        }
        public string GetFeaturesSignature()
        {
            return ReadFile()[3];
        }

        /************************************************************************************************
        * Refresh																			                                 *
        *                                                                                               *
        * Discards the cached file content so it is read again on next access					        *
        *																														                          *
        ************************************************************************************************/
        protected void Refresh()
        {
            m_saFile = null;
        }

        protected string[] ReadFile()
        {
            // Once loaded, the content is served from memory; changes to the file by others are
            // seen only after Refresh.
            if (m_saFile != null)
            {
                return m_saFile;
            }
            // read serial number from file
            string[] saFile = null;
            try
            {
                if (File.Exists(m_sPathFileName_Serial))
                {
                    // ReadAllLines ignores a final line break, so the four lines written by
                    // WriteFile, joined without a trailing break, read back as four.
                    saFile = File.ReadAllLines(m_sPathFileName_Serial);
                }
            }
            catch { }
            if (saFile == null || saFile.Length != m_saINITIAL.Length)
            {
                saFile = m_saINITIAL;
            }
            m_saFile = saFile;

            // A fresh load invalidates the cached verification.
            m_bToVerify = true;
            m_bVerified = false;

            return saFile;
        }

        protected bool WriteFile(string[] i_saFile)
        {
            // A wrong-sized array is replaced by the defaults, so the file never gets a layout
            // that ReadFile would reject.
            if (i_saFile.Length != m_saINITIAL.Length)
            {
                i_saFile = m_saINITIAL;
            }

            // save
            string sContent = string.Join("\r\n", i_saFile);
            bool bSuccess = false;
            try
            {
                File.WriteAllText(m_sPathFileName_Serial, sContent);
                bSuccess = true;
            }
            catch { }

            // keep content in cache
            m_saFile = i_saFile;
            m_bToVerify = true;
            m_bVerified = false;

            return bSuccess;
        }
        /************************************************************************************************
        * DeleteFile																			                             *
        *                                                                                               *
        * Deletes serial file								                                                *
        *																														                          *
        * returns                                                                                       *
        * -------                                                                                       *
        * success or failure																			                    *
        *                                                                                               *
        ************************************************************************************************/
        public bool DeleteFile()
        {
            try
            {
                File.Delete(m_sPathFileName_Serial);
                return true;
            }
            catch { return false; }
        }

        // verifies the features against their signature (result is cached until the file changes)
        public bool VerifySignature()
        {
            // Requires Xlicense.Setup to have run, because the check goes through
            // Xlicense.GetDalratraRequest().
            if (m_bToVerify)
            {
                string sFeatures = GetFeatures();
                m_bVerified = Xlicense.GetDalratraRequest().VerifySignature(sFeatures, GetFeaturesSignature());
                m_bToVerify = false;
            }
            return m_bVerified;
        }
    }
}
