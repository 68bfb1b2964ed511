/*
 * Copies articles and customers from the xLx side into xPOS_GS, and receipts from xPOS_GS into
 * xLx. One shared Import instance holds the form, the UI callbacks and a lock. Every import that
 * runs takes that lock and reports through fMain.Invoke. It calls SetConfig to check the license
 * and configuration and to set up both helpers for the run, then loops over its records. SetForm
 * has to run before any import, because every report and the closing error display go through the
 * form. At the normal end of a run, CheckForErrors shows what the message handlers collected, and
 * the xLx connection is closed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DortaNex;
using LorraTra;

namespace POS_Lx
{
    /// <summary>
    /// Holds the state that all imports share: the lock that runs them one at a time, and the stop
    /// flag checked inside their loops. It also keeps the article-group filter and the receipt
    /// start values that SetConfig fills in, and the delegates that carry UI updates to fMain.
    /// </summary>
    class Import
    {
    // ################################################################################################
    // ##########################################################################  unsynchronized interface

        public delegate void AddTextLine(string i_sLine, int i_iProgress);
        /// <summary>
        /// Imports call this with true when a run begins, and with false when it ends or when
        /// SetConfig fails.
        /// </summary>
        public delegate void ProcessTask(bool i_bbegin = true);
        /// <summary>
        /// Used by the receipt and customer loops to set a 0 to 100 progress value on the form.
        /// </summary>
        public delegate void ProgressSet(int i_iValue);
        public delegate void SetActivity(string i_sText);
        public delegate void ShowBalloonTip(string i_sMessage);
        public delegate void ShowConfig();
        /// <summary>
        /// Bound to the Exception overload of fMain.ShowError. The string overload goes through
        /// ShowErrorText.
        /// </summary>
        public delegate void ShowErrorEx(Exception e);
        public delegate void ShowErrorText(string i_sError);
        public delegate void ShowInfo(string i_sInfo);

        /// <summary>
        /// Taken by ShowConfigWindow, SetConfig and all three imports. C# locks are reentrant for
        /// the thread that holds them, so an import can call SetConfig while it already holds the
        /// lock. Other threads wait until the whole run has finished.
        /// </summary>
        object m_oLock = new object();

        /// <summary>
        /// Created on the first GetInstance call and shared after that.
        /// </summary>
        private static Import m_oINSTANCE;

        /// <summary>
        /// Checked at the top of every article, receipt and customer loop, and between the button
        /// steps. Only StopLoops assigns it and nothing sets it back to false, so after a stop
        /// every later run also ends at its first check.
        /// </summary>
        private bool m_bStopLoops;

        fMain m_fMain;
        /// <summary>
        /// Built by SetConfig and used as a set: only the keys matter, and every value is "1". Null
        /// means no filter, so every group is queried and no article is deleted because of its
        /// group.
        /// </summary>
        Dictionary<string, string> m_rDictArticleGroups;
        /// <summary>
        /// SetConfig resets this and m_iReg_Receipt_ID to null and -1 first and assigns them only
        /// after every check has passed. After a failed SetConfig they keep those reset values.
        /// </summary>
        string m_sReg_Company;
        int m_iReg_Receipt_ID = -1;
        /// <summary>
        /// Handed to xLx and xPOS_GS by SetConfig, and read by CheckForErrors after each run. Both
        /// stay null until the first SetConfig, and CheckForErrors skips a null handler.
        /// </summary>
        DlgMessageBox.MsgHandler m_rMsgHandlerLX;
        DlgMessageBox.MsgHandler m_rMsgHandlerGS;

        /// <summary>
        /// Bound to fMain methods by SetForm and passed to fMain.Invoke, so the form methods run on
        /// the form's UI thread.
        /// </summary>
        ShowConfig m_rShowConfig;
        ShowBalloonTip m_rShowBalloonTip;
        SetActivity m_rSetActivity;
        ProcessTask m_rProcessTask;
        AddTextLine m_rAddTextLine;
        ShowInfo m_rShowInfo;
        ShowErrorText m_rShowErrorText;
        ShowErrorEx m_rShowErrorEx;
        ProgressSet m_rProgressSet;

        // ########################################################################  constructor and start

        private Import()
        {
        }

        /// <summary>
        /// Returns the single shared instance and creates it on the first call. The constructor is
        /// private, so no other instance can exist.
        /// </summary>
        public static Import GetInstance()
        {
            if (m_oINSTANCE == null)
            {
                m_oINSTANCE = new Import();
            }
            return m_oINSTANCE;
        }

        /// <summary>
        /// Only sets the flags and does not wait. A loop notices the request the next time it
        /// checks, and xPOS_GS gets the same request for its own loops.
        /// </summary>
        public void StopLoops()
        {
            m_bStopLoops = true;

            xPOS_GS.StopLoops();
        }

        // ########################################################################  Form integration

        public void SetForm(fMain i_fMain)
        {
            // Instances only come from GetInstance, so this writes the same object as this. Every
            // later callback uses the form stored here.
            m_oINSTANCE.m_fMain = i_fMain;

            // Each delegate wraps the matching form method. ShowError is bound twice, once for
            // each of its two overloads.
            m_rShowConfig = new ShowConfig(m_fMain.ShowConfig);
            m_rShowBalloonTip = new ShowBalloonTip(m_fMain.ShowBalloonTip);
            m_rSetActivity = new SetActivity(m_fMain.SetActivity);
            m_rProcessTask = new ProcessTask(m_fMain.ProcessTask);
            m_rAddTextLine = new AddTextLine(m_fMain.AddTextLine);
            m_rShowInfo = new ShowInfo(m_fMain.ShowInfo);
            m_rShowErrorText = new ShowErrorText(m_fMain.ShowError);
            m_rShowErrorEx = new ShowErrorEx(m_fMain.ShowError);
            m_rProgressSet = new ProgressSet(m_fMain.ProgressSet);
        }

        public void ShowConfigWindow()
        {
            // Waits for any running import, because imports hold the same lock. It then opens the
            // configuration window on the UI thread. Exceptions from Invoke are swallowed.
            lock (m_oLock)
            {
                try
                {
                    m_fMain.Invoke(m_rShowConfig);
                }
                catch (Exception)
                {
                }
            }
        }

        // ########################################################################  configuration

        public void SetConfig(bool i_bForReceipts)
        {
            // Checks the license, the configuration and both databases, and sets up xLx and
            // xPOS_GS for one run. Every failed check throws an Exception with a message for the
            // user; the imports end the busy state and then rethrow it. The checks run in a fixed
            // order, so the first one that fails decides the message. With i_bForReceipts the
            // receipt-only steps run as well: resuming after the last transferred receipt, the
            // cost center and the register journal.
            lock (m_oLock)
            {
                if (!Program.VerifyLicense())
                {
                    throw new Exception("Lizenz ungültig!");
                }

                if (!Program.VerifyFeatures())
                {
                    throw new Exception("Lizenz ungenügend!");
                }

                // Cleared first, so a run that fails below leaves no company or start ID from an
                // earlier run.
                m_sReg_Company = null;
                m_iReg_Receipt_ID = -1;

                // Both helper caches and the Config cache are cleared before Read, so every value
                // below is read fresh.
                xLx.ClearCache();
                xPOS_GS.ClearCache();

                Config l_Config = Program.m_rConfig;
                l_Config.ClearCache();

                if (!l_Config.Read())
                {
                    throw new Exception("Konfiguration konnte nicht gelesen werden!");
                }

                // Debug output is on only when m_sDebug is exactly "1". New handler objects are
                // made on every call, so CheckForErrors sees only the messages of the current run.
                m_rMsgHandlerLX = new DlgMessageBox.MsgHandler(l_Config.m_sDebug == "1");
                xLx.SetMessageHandler(m_rMsgHandlerLX);

                m_rMsgHandlerGS = new DlgMessageBox.MsgHandler(l_Config.m_sDebug == "1");
                xPOS_GS.SetMessageHandler(m_rMsgHandlerGS);

                // A running backup stops only this run, as the message says: the import is skipped
                // once.
                if (xLx.LxRunningBackupDB())
                {
                    throw new Exception("Es wird gerade eine Lexware Datensicherung durchgeführt!\n\nImport wird einmalig ausgesetzt.");
                }

                // These catch blocks only rethrow, so failures of the SQL setup and of the two
                // alive checks reach the caller unchanged, just like the explicit throws.
                try
                {
                    SQLConnData.Set(l_Config.m_sRg_Sql_Params, l_Config.m_sRg_Sql_Host, l_Config.m_eRg_Type, l_Config.m_eRg_Sql_Login, l_Config.m_sRg_Sql_User, l_Config.m_sRg_Sql_Password);
                }
                catch (Exception)
                {
                    throw;
                }

                xLx.SetLX_VERSION_YEAR(Program.m_sVERSION_LX_YEAR);
                // Both passwords go through LxEncryptLoginPassword before they reach xLx.
                // SetLXG_FIRMA then selects the configured company and returns false when login is
                // not possible.
                xLx.LxSetDbLoginPassword(xLx.LxEncryptLoginPassword(l_Config.m_sLx_DbLoginPassword));
                xLx.LxSetDbUser(l_Config.m_sLx_DbUserName, xLx.LxEncryptLoginPassword(l_Config.m_sLx_DbUserPassword));
                if (!xLx.SetLXG_FIRMA(l_Config.m_sLx_Company))
                {
                    throw new Exception("Lexware-Datenbank: Anmeldung nicht möglich.\n\nBitte Konfiguration starten, um neue Anmeldedaten einzugeben.");
                }

                try
                {
                    // Throws when the database cannot be reached. The exception is passed on
                    // unchanged.
                    xLx.LxIsDBAlive();
                }
                catch (Exception)
                {
                    throw;
                }

                try
                {
                    xPOS_GS.GsIsDBAlive();
                }
                catch (Exception)
                {
                    throw;
                }

                // For an unsupported version, the message names the company from GetLXG_FIRMA and
                // the version text, with the raw version in brackets.
                if (!xLx.LxIsVersionSupported())
                {
                    string l_sDbVersion;
                    string l_sMsg = xLx.LxGetDBVersion(out l_sDbVersion);
                    l_sMsg += " [" +  l_sDbVersion + "]";

                    string l_sInfo = "Mandant: <" + xLx.GetLXG_FIRMA() + ">, Version: " + l_sMsg;

                    throw new Exception("Diese Version von Lexware wird nicht unterstützt.\n" + l_sInfo + "\n\nAktualisieren Sie Ihr Lexware-Produkt incl. Mandanten und/oder diese Anwendung.");
                }

                // Deposit field rule: 0 turns the deposit field off, 1 to 6 must be a custom field
                // present on articles, and anything else throws. For example, 3 with
                // HasCustomFieldArticle(3) true sets index 3; 7 throws.
                int l_iCustomFieldIndex = l_Config.GetDepositCustomFieldIndex();
                if (l_iCustomFieldIndex < 0 || l_iCustomFieldIndex > 6)
                {
                    throw new Exception("Kein gültiges Pfand Freifeld gewählt!");
                }
                if (l_iCustomFieldIndex != 0)
                {
                    if (xLx.HasCustomFieldArticle(l_iCustomFieldIndex))
                    {
                        xLx.SetDepositCustomFieldIndex(l_iCustomFieldIndex);
                    }
                    else
                    {
                        throw new Exception("Freifeld unbekannt! Nr: " + l_iCustomFieldIndex);
                    }
                }
                else
                {
                    xLx.SetDepositCustomFieldIndex(0);
                }

                // The same rule applies to the deposit-return field. Both checks use the same
                // out-of-range message, so that message does not say which of the two fields
                // failed.
                l_iCustomFieldIndex = l_Config.GetDepositBackCustomFieldIndex();
                if (l_iCustomFieldIndex < 0 || l_iCustomFieldIndex > 6)
                {
                    throw new Exception("Kein gültiges Pfand Freifeld gewählt!");
                }
                if (l_iCustomFieldIndex != 0)
                {
                    if (xLx.HasCustomFieldArticle(l_iCustomFieldIndex))
                    {
                        xLx.SetDepositBackCustomFieldIndex(l_iCustomFieldIndex);
                    }
                    else
                    {
                        throw new Exception("Freifeld unbekannt! Nr: " + l_iCustomFieldIndex);
                    }
                }
                else
                {
                    xLx.SetDepositBackCustomFieldIndex(0);
                }

                // Database versions of 18 or higher need a register stock. It must be set in the
                // config, and StockGetNameById2018 must find a name for it.
                if (xLx.GetLX_DB_VERSION_INT() >= 18)
                {
                    string l_sStockId = l_Config.m_sLx_Reg_Stock_No;
                    if (String.IsNullOrEmpty(l_sStockId))
                    {
                        throw new Exception("Kassenlager nicht ausgewählt!");
                    }

                    if (xLx.StockGetNameById2018(l_sStockId) == null)
                    {
                        throw new Exception("Kassenlager nicht gefunden, ID: " + l_sStockId);
                    }

                    xLx.SetStockId2018(l_sStockId);
                }

                // Two company checks: the configured register company must equal the identifier
                // that xPOS_GS reports, and it must also equal the company Config stores for the
                // configured register type.
                string l_sCompany = l_Config.m_sRg_Company;
                string l_sCompanyId = xPOS_GS.GetCompanyIdentifier();
                if (l_sCompany != l_sCompanyId)
                {
                    throw new Exception("Die Firma der Kasse stimmt nicht mit dem Belegnummernkreis von Lx2Kasse überein!\n\nKonfiguration öffnen und Firma setzen, um weitere Hinweise zu erhalten.");
                }

                eRegisterType l_eType = l_Config.m_eRg_Type;
                string l_sCompanyKassesoftware = l_Config.GetCompanyNameByType(l_eType);
                if (l_sCompanyKassesoftware != l_sCompany)
                {
                    throw new Exception("Diese Kassenfirma ist derzeit nicht zur Verwendung der Schnittstelle konfiguriert!\n\nFirma Kassensoftware: " + l_sCompanyKassesoftware);
                }

                // The start receipt number stored for that type must be 0 or higher. It becomes
                // the base ID for SetReceiptMinID below.
                long l_lID = l_Config.GetCompanyIdByType(l_eType);
                if (l_lID < 0)
                {
                    throw new Exception("Die Nummer des Startbelegs ist ungültig!\n\nFirma: " + l_sCompany + "\nBeleg Nr.: " + l_lID);
                }

                if (i_bForReceipts)
                {
                    // If the last transferred ID, written by ImportReceipts, is above the
                    // configured start and xLx has a receipt with that foreign ID for this
                    // register, the start moves up to it. Example: start 100 and last 250 found
                    // gives start 250 and the log line "Starte ab Beleg Nr.: 251". If 250 is not
                    // found, the start stays 100 and the log shows 101. With -1, or with a value
                    // not above the start, nothing changes and nothing is logged.
                    int l_iCheckId = l_Config.ReadLastTransferID();
                    if ((l_iCheckId > -1) && (l_iCheckId > l_lID))
                    {
                        if (xLx.ReceiptAllGetByForeignID(xPOS_GS.BuildIDForeign(l_iCheckId.ToString()), l_Config.m_sLx_RegisterId) != null)
                        {
                            l_lID = l_iCheckId;
                        }

                        try
                        {
                            m_fMain.Invoke(m_rAddTextLine, new object[] { "Starte ab Beleg Nr.: " + (l_lID + 1), -1 });
                        }
                        catch
                        {
                        }
                    }

                    string l_sCostCenter = l_Config.m_sLx_Cost_Center;
                    // A cost center is applied only when it is set to something other than "0",
                    // and it needs the "Kostenstelle" license feature.
                    if (!String.IsNullOrEmpty(l_sCostCenter) && l_sCostCenter != "0")
                    {
                        if (!Program.IsFeatureActive("Kostenstelle"))
                        {
                            throw new Exception("Lizenz nicht ausreichend: Kostenstelle");
                        }

                        xLx.SetCostCenterId(l_sCostCenter);
                    }

                    // The register journal flag is passed on only for receipt runs.
                    xLx.SetCreateRegisterJournal(l_Config.m_bLx_CreateRegisterJournal);
                }

                // The terminal ID must be at least 1 and known to xPOS_GS. It goes to
                // SetReceiptMinID together with the start ID.
                int l_iTerminalID = l_Config.GetTerminalID();
                if (l_iTerminalID < 1)
                {
                    throw new Exception("Kein gültiges Terminal gewählt!");
                }
                if (xPOS_GS.TerminalGet(l_iTerminalID.ToString()) == null)
                {
                    throw new Exception("Terminal unbekannt! ID: " + l_iTerminalID);
                }

                // If the other application is not running, the user only gets a balloon hint and
                // the run goes on.
                if (!Program.CheckRunningLX())
                {
                    try
                    {
                        m_fMain.Invoke(m_rShowBalloonTip, new object[] {
                                    "Lexware ist vermutlich nicht geöffnet. Öffnen Sie die eingestellte Firma in Lexware, um die Verarbeitung zu beschleunigen."
                                }
                        );
                    }
                    catch (Exception)
                    {
                    }
                }

                // Reached only when every check has passed, so the company and start ID are either
                // both set or both left at their reset values.
                m_sReg_Company = l_sCompany;
                m_iReg_Receipt_ID = (int) l_lID;
                xPOS_GS.SetReceiptMinID(m_iReg_Receipt_ID, l_iTerminalID);

                // A null list or "0" means all groups. Otherwise the list is split on commas and
                // duplicates are dropped: "10,20,10" gives the keys "10" and "20". Entries are
                // used exactly as written, without trimming.
                string l_sGroups = l_Config.m_sLx_ArticleGroups;
                m_rDictArticleGroups = null;
                if (l_sGroups != null && l_sGroups != "0")
                {
                    m_rDictArticleGroups = new Dictionary<string, string>();
                    foreach (string l_sArticleGroup in l_sGroups.Split(new Char[] { ',' }))
                    {
                        if (!m_rDictArticleGroups.ContainsKey(l_sArticleGroup))
                        {
                            m_rDictArticleGroups.Add(l_sArticleGroup, "1");
                        }
                    }
                }

                // These last settings are outside the receipt-only block, so article and customer
                // runs get them too.
                xLx.SetArticlesOnlyStock(l_Config.m_bLx_ArticlesOnlyStock);

                m_fMain.SetHideBalloonTips(l_Config.m_bRg_Balloon_Tips_Hide);
            }
        }

        // ################################################################################################
        // ##########################################################################  import articles

        public void ImportArticles(bool i_bQuick)
        {
            // Copies articles from xLx into xPOS_GS in phases. First it sets up the run and
            // selects xLx rows: all of them, or for i_bQuick only those changed since the last
            // run. It then deletes xPOS_GS products that are no longer valid and inserts each xLx
            // row. Optionally it rebuilds the button groups, and finally it stores the run time
            // and reports the counts. Each phase's duration in milliseconds goes to LogDebug.
            lock (m_oLock)
            {
                // ########################################################################  start
                Int64 l_lTicksAll = 0;
                // Timers start negative, so adding DateTime.Now.Ticks later gives the elapsed
                // ticks. Dividing by TicksPerMillisecond (10,000) gives milliseconds: 25,000,000
                // ticks becomes 2500. l_lTicksSum covers the whole run, while l_lTicksAll adds up
                // only the measured phases.
                Int64 l_lTicksSum = -DateTime.Now.Ticks;
                Int64 l_lTicksCur = -DateTime.Now.Ticks;

                try
                {
                    m_fMain.Invoke(m_rProcessTask, new object[] { true });
                }
                catch (Exception) { }

                try
                {
                    m_fMain.Invoke(m_rSetActivity, new object[] { "Konfiguration laden" });
                }
                catch (Exception) { }

                // If SetConfig throws, the busy state on the form is ended before the exception
                // reaches the caller.
                try
                {
                    SetConfig(false);
                }
                catch (Exception)
                {
                    try
                    {
                        m_fMain.Invoke(m_rProcessTask, new object[] { false });
                    }
                    catch (Exception) { }

                    throw;
                }

                l_lTicksCur += DateTime.Now.Ticks;
                l_lTicksCur /= TimeSpan.TicksPerMillisecond;
                l_lTicksAll += l_lTicksCur;
                xLx.LogDebug("TIME ### SetConfig: " + l_lTicksCur);

                // Read again after SetConfig. The text choices, price flags, delete option and
                // button options below come from this read.
                Config l_Config = Program.m_rConfig;
                l_Config.Read();

                try
                {
                    m_fMain.Invoke(m_rSetActivity, new object[] { "Artikel suchen" });
                }
                catch (Exception) { }

                xLx.ClearCache();
                xPOS_GS.ClearCache();

                // xPOS_GS is told to forbid negative stock exactly when xLx reports that negative
                // stock is not allowed.
                xPOS_GS.SetStockDisableNeg(!xLx.C_StockAllowNegative());
                xPOS_GS.SetPricesZero_DEFGH(l_Config.m_bRg_Prices_Zero_Defgh);

                // ########################################################################  select articles in lx

                Int64 l_lLastTime = l_Config.ReadLastArticlesTime();
                DateTime l_dateFrom = DateTime.MinValue;
                // Quick import starts from the stored UTC ticks of the last run, converted to
                // local time, minus one hour of overlap. Example: a last run at 14:30 local time
                // selects articles changed since 13:30. Ticks outside DateTime's range, or a
                // conversion that throws, leave DateTime.MinValue, which the summary below treats
                // as a full import.
                if (i_bQuick && l_lLastTime >= DateTime.MinValue.Ticks && l_lLastTime <= DateTime.MaxValue.Ticks)
                {
                    try
                    {
                        l_dateFrom = new DateTime(l_lLastTime, DateTimeKind.Utc).ToLocalTime();
                        l_dateFrom = l_dateFrom.AddHours(-1);
                    }
                    catch
                    {
                        l_dateFrom = DateTime.MinValue;
                    }
                }

                l_lTicksCur = -DateTime.Now.Ticks;
                List<string[]> l_rRowsLX;
                // Without a group filter there is one query with a null group. With a filter there
                // is one query per group, and the results are appended in dictionary order.
                if (m_rDictArticleGroups == null)
                {
                    l_rRowsLX = xLx.ProductsGetByArticleGroup(null, l_Config.m_eLx_TextName, l_Config.m_eLx_TextInfo, l_Config.m_eLx_TextIngredients, l_dateFrom);
                }
                else
                {
                    l_rRowsLX = new List<string[]>();
                    foreach (KeyValuePair<string, string> l_kvArticleGroup in m_rDictArticleGroups)
                    {
                        List<string[]> l_rTmpRows = xLx.ProductsGetByArticleGroup(l_kvArticleGroup.Key, l_Config.m_eLx_TextName, l_Config.m_eLx_TextInfo, l_Config.m_eLx_TextIngredients, l_dateFrom);
                        l_rRowsLX.AddRange(l_rTmpRows);
                    }
                }

                l_lTicksCur += DateTime.Now.Ticks;
                l_lTicksCur /= TimeSpan.TicksPerMillisecond;
                l_lTicksAll += l_lTicksCur;
                xLx.LogDebug("TIME ### ProductsLX: " + l_lTicksCur);

                // ########################################################################  list articles in gs

                l_lTicksCur = -DateTime.Now.Ticks;
                // Pairs of (xPOS_GS product ID, article number) for the products in xPOS_GS. Only
                // the delete phase uses them.
                KeyValuePair<string, string>[] l_arGsIdAn = xPOS_GS.ProductsGetAllID_ArticleNo();
                l_lTicksCur += DateTime.Now.Ticks;
                l_lTicksCur /= TimeSpan.TicksPerMillisecond;
                l_lTicksAll += l_lTicksCur;
                xLx.LogDebug("TIME ### GS.ProdGAID_AN: " + l_lTicksCur);

                // ########################################################################  delete in gs

                int l_iCntDel = 0;
                int l_iCntImp = 0;
                int l_iCntErr = 0;

                double l_fProgress = 0;
                // Spreads 100 percent over the xPOS_GS products: 400 products give 0.25 per
                // product, and the value is cast to int when it is reported.
                double l_fStep = (100 / ((double)l_arGsIdAn.Length));

                try
                {
                    m_fMain.Invoke(m_rSetActivity, new object[] { "Gelöschte ermitteln" });
                }
                catch (Exception) { }

                l_lTicksCur = -DateTime.Now.Ticks;
                // The delete phase runs only when enabled in the config. A product is deleted when
                // its article number is empty, when xLx does not know that number, when the xLx
                // row has "LOCKED" in field 20, or when a group filter is active and the row's
                // group in field 6 is not in it.
                if (l_Config.m_bLx_ArticlesDeleteInGS)
                {
                    int l_iCntDelLine = 0;
                    foreach (KeyValuePair<string, string> l_kvGsIdAn in l_arGsIdAn)
                    {
                        if (m_bStopLoops)
                        {
                            // Leaves the method at once. The timestamp, summary, end of the busy
                            // state, CheckForErrors and connection close below do not run.
                            return;
                        }

                        l_fProgress += l_fStep;

                        string l_sArtID = l_kvGsIdAn.Key;
                        string l_sArticleNo = l_kvGsIdAn.Value;

                        bool l_bArtNoNotEmpty = !string.IsNullOrEmpty(l_sArticleNo);
                        bool l_bDelete = false;
                        if (l_bArtNoNotEmpty)
                        {
                            // The IGNORE arguments leave out the three text fields, because only
                            // the lock flag and the group are read here.
                            string[] l_arLxData = xLx.ProductGet(l_sArticleNo, eLexwareText.IGNORE, eLexwareText.IGNORE, eLexwareText.IGNORE);
                            l_bDelete = l_arLxData == null;
                            if (!l_bDelete)
                            {
                                l_bDelete = l_arLxData[20] == "LOCKED";
                                if (!l_bDelete && m_rDictArticleGroups != null)
                                {
                                    string l_sArticleGroup = l_arLxData[6];
                                    l_bDelete = !m_rDictArticleGroups.ContainsKey(l_sArticleGroup);
                                }
                            }
                        }

                        if (!l_bArtNoNotEmpty || l_bDelete)
                        {
                            bool l_bJup = xPOS_GS.ProductDelete(l_sArtID);

                            // Numbers every attempted deletion, whether it succeeds or fails.
                            // l_iCntDel and l_iCntErr count the outcomes.
                            l_iCntDelLine++;

                            try
                            {
                                string l_sLine = (l_bJup ? "OK" : "FEHLER") + " #" + l_iCntDelLine + " - Löschen Artikelnr.: " + l_sArticleNo;
                                m_fMain.Invoke(m_rAddTextLine, new object[] { l_sLine, (int)l_fProgress });
                            }
                            catch (Exception) { }

                            if (l_bJup)
                            {
                                l_iCntDel++;
                            }
                            else
                            {
                                l_iCntErr++;
                            }
                        }
                        else
                        {
                            try
                            {
                                // Products that are kept still move the progress value, through a
                                // line with null text.
                                m_fMain.Invoke(m_rAddTextLine, new object[] { null, (int)l_fProgress });
                            }
                            catch (Exception) { }
                        }
                    }

                    l_lTicksCur += DateTime.Now.Ticks;
                    l_lTicksCur /= TimeSpan.TicksPerMillisecond;
                    l_lTicksAll += l_lTicksCur;
                    xLx.LogDebug("TIME ### LX->GS Del: " + l_lTicksCur);
                }

                // ########################################################################  insert in gs

                l_fProgress = 0;
                // Progress restarts at 0, and the step is now spread over the xLx rows.
                l_fStep = (100 / ((double)l_rRowsLX.Count));
                try
                {
                    m_fMain.Invoke(m_rAddTextLine, new object[] { null, (int)l_fProgress });
                }
                catch (Exception) { }

                try
                {
                    m_fMain.Invoke(m_rSetActivity, new object[] { "Artikel abgleichen" });
                }
                catch (Exception) { }

                l_lTicksCur = -DateTime.Now.Ticks;
                // With l_bBtnSetting the loop collects subcategories and article-to-group pairs
                // for the button steps after it. l_bImport_Inactive decides whether locked
                // articles are imported or only passed on with import set to false.
                bool l_bBtnSetting = l_Config.m_bRg_Btn_Setting_Auto;
                bool l_bImport_Inactive = l_Config.m_bRg_Art_Inactive;

                List<String> l_rSubCategories = new List<string>();
                Dictionary<string, string> l_rDictArtGroup = new Dictionary<string, string>();
                List<string> l_rInactiveArticles = new List<string>();

                int l_iCntPrint = 0;
                // Each row is handled on its own. Errors are counted and reported, and the loop
                // goes on.
                foreach (string[] l_arLxRow in l_rRowsLX)
                {
                    if (m_bStopLoops)
                    {
                        return;
                    }

                    l_fProgress += l_fStep;

                    // Column layout of each xLx row as used here. Fields 17 and 18 are not read.
                    string l_sAID = l_arLxRow[0];
                    string l_sANR = l_arLxRow[1];
                    string l_sANA = l_arLxRow[2];
                    string l_sPrice1 = l_arLxRow[3];
                    string l_sEAN = l_arLxRow[4];
                    string l_sUnit = l_arLxRow[5];
                    string l_sWGN = l_arLxRow[6];
                    string l_sVAT = l_arLxRow[7];
                    string l_sVAT_InHouse = l_arLxRow[8];
                    string l_sStock = l_arLxRow[9];
                    string l_sSerialNoState = l_arLxRow[10];
                    string l_sStockMin = l_arLxRow[11];
                    string l_sPrice2 = l_arLxRow[12];
                    string l_sPrice3 = l_arLxRow[13];
                    string l_sIngredients = l_arLxRow[14];
                    string l_sPurchasePrice = l_arLxRow[15];
                    string l_sInfo = l_arLxRow[16];
                    string l_sSCO = l_arLxRow[19];      // pfand
                    bool l_bInactive = l_arLxRow[20] == "LOCKED";

                    // Price levels 1 to 3 are handed to ProductInsert as one array in that order.
                    string[] l_saPrices = new string[] { l_sPrice1, l_sPrice2, l_sPrice3 };

                    bool l_bVarPrice = false;
                    bool l_bVarName = false;
                    bool l_bVarQty = false;
                    // The three variable flags are passed as false on every call. Serial numbers
                    // are on whenever field 10 is not null.
                    bool l_bSerialNo = l_sSerialNoState != null;

                    // Unless inactive import is on, locked articles are still passed to
                    // ProductInsert, with import set to false.
                    bool l_bImport = l_bImport_Inactive || !l_bInactive;

                    // Article numbers longer than 50 characters are reported and counted as
                    // errors, and no insert is tried.
                    if (l_sANR.Length > 50)
                    {
                        try
                        {
                            m_fMain.Invoke(m_rShowErrorText, new object[] { "FEHLER - Artikelnummer ist zu lang (>50 Zeichen): " + l_sANR });
                        }
                        catch (Exception) { }
                        l_iCntErr++;
                    }
                    else
                    {
                        // Level 0 is the name of the group's root, or "<kein>" when
                        // GetArticleGroupRoot returns null. Level 1 is the name of the row's own
                        // group.
                        string l_sLvl0Name = "<kein>";
                        string l_sLvl0 = xLx.GetArticleGroupRoot(l_sWGN);
                        if (l_sLvl0 != null)
                        {
                            l_sLvl0Name = xLx.GetArticleGroupName(l_sLvl0);
                        }

                        string l_sLvl1Name = l_arLxRow[5] = xLx.GetArticleGroupName(l_sWGN);

                        // Active articles add their group name to the subcategory list once and
                        // map their article number to it, keeping the first mapping. Locked
                        // articles go to l_rInactiveArticles instead.
                        if (l_bBtnSetting)
                        {
                            if (!l_bInactive)
                            {
                                if (!l_rSubCategories.Contains(l_sLvl1Name))
                                {
                                    l_rSubCategories.Add(l_sLvl1Name);
                                }

                                if (!l_rDictArtGroup.ContainsKey(l_sANR))
                                {
                                    l_rDictArtGroup.Add(l_sANR, l_sLvl1Name);
                                }
                            }
                            else
                            {
                                l_rInactiveArticles.Add(l_sANR);
                            }
                        }

                        string l_sDepositId;
                        // A deposit article number in field 19 must resolve in xLx, and field 3 of
                        // its row, passed through String2String, becomes the deposit ID. If it
                        // does not resolve, the article is reported, counted as an error and
                        // skipped by continue. By then it has already been added to the button
                        // lists above.
                        if (!String.IsNullOrEmpty(l_sSCO))
                        {
                            string[] l_arDepRow = xLx.ProductGet(l_sSCO, eLexwareText.IGNORE, eLexwareText.IGNORE, eLexwareText.IGNORE);
                            if (l_arDepRow == null)
                            {
                                try
                                {
                                    m_fMain.Invoke(m_rShowErrorText, new object[] { "FEHLER - Pfandartikel nicht gefunden. Artikelnr.: " + l_sANR + ", Pfandartikelnr.: " + l_sSCO });
                                }
                                catch (Exception) { }
                                l_iCntErr++;
                                continue;
                            }

                            l_sDepositId = xLx.String2String(l_arDepRow[3]);
                        }
                        else
                        {
                            l_sDepositId = null;
                        }

                        // Called for every row that reaches this point, locked or not. l_bImport
                        // tells xPOS_GS whether the article is really imported.
                        bool l_bInsertJup = xPOS_GS.ProductInsert(l_bImport, l_sANR, l_sAID, l_sANA, l_sInfo, l_sIngredients, l_sLvl0Name, l_sLvl1Name, l_saPrices, l_sVAT_InHouse, l_sVAT, l_bVarPrice, l_bVarName, l_sEAN, l_sPurchasePrice, l_sUnit, l_sDepositId, l_sStock, l_sStockMin, l_bVarQty, l_bSerialNo);

                        // Same condition as l_bImport. Only imported articles get a numbered log
                        // line and are counted as imported or failed.
                        if (l_bImport_Inactive || !l_bInactive)
                        {
                            l_iCntPrint++;

                            try
                            {
                                string l_sLine = (l_bInsertJup ? "OK" : "FEHLER") + " #" + l_iCntPrint + " - " + String.Join(", ", l_arLxRow);
                                m_fMain.Invoke(m_rAddTextLine, new object[] { l_sLine, (int)l_fProgress });
                            }
                            catch (Exception) { }

                            if (l_bInsertJup)
                            {
                                l_iCntImp++;
                            }
                            else
                            {
                                l_iCntErr++;
                            }
                        }
                    }
                }

                l_lTicksCur += DateTime.Now.Ticks;
                l_lTicksCur /= TimeSpan.TicksPerMillisecond;
                l_lTicksAll += l_lTicksCur;
                xLx.LogDebug("TIME ### LX->GS Imp: " + l_lTicksCur);

                // ########################################################################  set button tab subcategories

                if (l_bBtnSetting)
                {
                    if (m_bStopLoops)
                    {
                        return;
                    }

                    try
                    {
                        // Sets the progress value to 100 before the button steps.
                        m_fMain.Invoke(m_rAddTextLine, new object[] { null, 100 });
                    }
                    catch (Exception) { }

                    l_lTicksCur = -DateTime.Now.Ticks;

                    // #########################  button subcats

                    try
                    {
                        m_fMain.Invoke(m_rSetActivity, new object[] { "Tastengruppen" });
                    }
                    catch (Exception) { }

                    xPOS_GS.BtnSubCatInsert(l_rSubCategories.ToArray(), l_Config.m_bRg_Btn_Subcat_Sort);

                    // #########################  button tab insert

                    if (m_bStopLoops)
                    {
                        return;
                    }

                    try
                    {
                        m_fMain.Invoke(m_rSetActivity, new object[] { "Tastenbelegung" });
                    }
                    catch (Exception) { }

                    xPOS_GS.BtnProdInsert(l_rDictArtGroup, l_rInactiveArticles, l_Config.m_bRg_Btn_Setting_Sort, l_Config.m_bRg_Btn_Subcat_Del_Empty);

                    if (m_bStopLoops)
                    {
                        return;
                    }

                    l_lTicksCur += DateTime.Now.Ticks;
                    l_lTicksCur /= TimeSpan.TicksPerMillisecond;
                    l_lTicksAll += l_lTicksCur;
                    xLx.LogDebug("TIME ### BtnSubCat Ins: " + l_lTicksCur);
                }

                // Stores the current UTC ticks. The next quick import reads them back through
                // ReadLastArticlesTime.
                l_Config.WriteLastArticlesTime(DateTime.UtcNow.Ticks.ToString());

                try
                {
                    m_fMain.Invoke(m_rProcessTask, new object[] { false });
                }
                catch (Exception) { }

                try
                {
                    // If nothing was found and nothing deleted, the message is either the
                    // quick-import one with its start time or the empty-groups one. Otherwise it
                    // shows the counts of imported, deleted and failed articles.
                    if (l_rRowsLX.Count == 0 && l_iCntDel == 0)
                    {
                        if (l_dateFrom > DateTime.MinValue)
                        {
                            m_fMain.Invoke(m_rShowBalloonTip, new object[] {
                                "Schnellimport: keine geänderten Artikel gefunden (seit " + l_dateFrom.ToShortDateString() + " - " + l_dateFrom.ToShortTimeString() + ")."
                            }
                        );
                        }
                        else
                        {
                            m_fMain.Invoke(m_rShowBalloonTip, new object[] {
                                "Keine Artikel in den ausgewählten Warengruppen gefunden."
                            }
                        );
                        }
                    }
                    else
                    {
                        m_fMain.Invoke(m_rShowBalloonTip, new object[] {
                                "Importierte Artikel: " + l_iCntImp + ".\nGelöschte Artikel: " + l_iCntDel + "." + (l_iCntErr > 0 ? "\nFehler bei: " + l_iCntErr + " Artikel(n)." : "")
                            }
                        );
                    }
                }
                catch (Exception) { }

                // "All" is the wall time since the start. "Sum" adds only the phases, so the
                // difference is time spent outside them, such as the config reread and UI calls.
                l_lTicksSum += DateTime.Now.Ticks;
                l_lTicksSum /= TimeSpan.TicksPerMillisecond;
                xLx.LogDebug("TIME ### All: " + l_lTicksSum);

                xLx.LogDebug("TIME ### Sum: " + l_lTicksAll);

                // Shows the collected handler messages before the xLx connection is closed.
                CheckForErrors();

                xLx.CloseDBConnection();
            }
        }

        // ################################################################################################
        // ##########################################################################  import receipts

        public void ImportReceipts()
        {
            // Copies receipts from xPOS_GS into xLx in the order ReceiptGetAllIDs returns them.
            // Each receipt not yet in xLx is fetched, its payment mode resolved and its positions
            // read, and then it is inserted. The loop ends at the first receipt that cannot be
            // imported. The last imported ID is stored, so that the next SetConfig(true) can
            // resume after it.
            lock (m_oLock)
            {
                try
                {
                    m_fMain.Invoke(m_rProcessTask, new object[] { true });
                }
                catch (Exception) { }

                try
                {
                    m_fMain.Invoke(m_rSetActivity, new object[] { "Konfiguration laden" });
                }
                catch (Exception) { }

                try
                {
                    // SetConfig(true) also resolves the resume point and sets the receipt minimum
                    // in xPOS_GS.
                    SetConfig(true);
                }
                catch (Exception)
                {
                    try
                    {
                        m_fMain.Invoke(m_rProcessTask, new object[] { false });
                    }
                    catch (Exception) { }

                    throw;
                }

                Config l_Config = Program.m_rConfig;
                l_Config.Read();

                // Keys are xPOS_GS payment IDs and values are xLx payment numbers as text.
                // l_aiPaymentModesLX holds the allowed ePaymentLX values.
                Dictionary<string, string> l_dictPaymentModes = l_Config.GetPaymentModes();
                int[] l_aiPaymentModesLX = Enum.GetValues(typeof(ePaymentLX)) as int[];
                // These license checks throw after SetConfig has succeeded, when a configured
                // option needs a feature that is not active.
                if (!Program.IsFeatureActive("Zahlungsarten zuordnen"))
                {
                    if (l_dictPaymentModes != null && l_dictPaymentModes.Count > 0)
                    {
                        throw new Exception("Zahlungsarten werden nicht übernommen!\n(Lizenz ungenügend)");
                    }
                }

                if (!Program.IsFeatureActive("Kundenimport"))
                {
                    if (l_Config.m_bLx_Cust_MatchcodeInReceipt)
                    {
                        throw new Exception("Kunden-Matchcode wird nicht übernommen!\n(Lizenz ungenügend)");
                    }
                }

                if (!Program.IsFeatureActive("Kundennummer in Beleg"))
                {
                    if (l_Config.m_bLx_Cust_No_In_Receipt)
                    {
                        throw new Exception("Kd.-Nr. wird nicht übernommen!\n(Lizenz ungenügend)");
                    }
                }

                xLx.ClearCache();

                // The register number is the machine name. The deposit, deposit-return and voucher
                // article numbers come from the config.
                xLx.SetRegisterNo(SystemInformation.ComputerName);
                xLx.SetDepositArticleNo(l_Config.m_sLx_Deposit);
                xLx.SetDepositBackArticleNo(l_Config.m_sLx_DepositBack);
                xLx.SetVoucherArticleNo(l_Config.m_sLx_Voucher);

                xPOS_GS.ClearCache();

                // The cutoff is three seconds before now, and receipts dated later are left for a
                // later run. The comparison is textual, so it follows time order only when field 4
                // of a receipt uses this same "yyyy.MM.dd HH:mm:ss" layout.
                string l_sFormat = "yyyy.MM.dd HH:mm:ss";
                DateTime l_dtMinDate = DateTime.Now.AddSeconds(-3);
                string l_sLastDate = l_dtMinDate.ToString(l_sFormat);

                // State for daily mode: the day the user was last asked about, and whether the
                // user declined it.
                string l_sLastImp = null;
                bool l_bAlwaysDeny = false;

                try
                {
                    m_fMain.Invoke(m_rSetActivity, new object[] { "Belege suchen" });
                }
                catch (Exception) { }

                string[] l_arReceiptIDs = xPOS_GS.ReceiptGetAllIDs();
                int l_iCntNew = 0;
                int l_iCntImp = 0;
                int l_iCntErr = 0;
                string l_sLastGood = null;

                double l_fProgress = 0;
                double l_fStep = 0;
                // The step stays 0 for an empty list, so there is no division by zero.
                if (l_arReceiptIDs.Length > 0)
                {
                    l_fStep = (100 / ((double)l_arReceiptIDs.Length));
                }

                try
                {
                    m_fMain.Invoke(m_rSetActivity, new object[] { "Belege abgleichen" });
                }
                catch (Exception) { }

                // A stop request uses break, not return, so the last good ID is still saved and
                // the summary is still shown.
                foreach (string l_sRecID in l_arReceiptIDs)
                {
                    if (m_bStopLoops)
                    {
                        break;
                    }

                    l_fProgress += l_fStep;
                    try
                    {
                        m_fMain.Invoke(m_rProgressSet, new object[] { (int)l_fProgress });
                    }
                    catch (Exception) { }

                    string l_sRecIDf = xPOS_GS.BuildIDForeign(l_sRecID);
                    // Only receipts without a matching foreign ID in xLx for this register count
                    // as new. Receipts already imported are passed over without a message.
                    if (xLx.ReceiptAllGetByForeignID(l_sRecIDf, l_Config.m_sLx_RegisterId) == null)
                    {
                        l_iCntNew++;

                        // ########################################################################  get receipt from gs

                        if (Program.m_bIsXAdmin && !Program.m_bXAdmin_Daily_Receipts)
                        {
                            DialogResult l_dlgResult = MessageBox.Show("Beleg importieren: " + l_sRecID, "Frage", MessageBoxButtons.YesNoCancel);
                            if (l_dlgResult == DialogResult.No)
                            {
                                continue;
                            }
                            else
                            if (l_dlgResult == DialogResult.Cancel)
                            {
                                break;
                            }
                        }

                        string[] l_arReceiptGS = xPOS_GS.ReceiptGet(l_sRecID);
                        // A receipt that cannot be fetched ends the whole loop with a plain
                        // MessageBox, and it is not counted as an error.
                        if (l_arReceiptGS == null)
                        {
                            MessageBox.Show("Abbruch\n\nRechnung nicht gefunden, ID: " + l_sRecID, "Fehler");
                            break;
                        }

                        if (l_sLastDate.CompareTo(l_arReceiptGS[4]) >= 0)
                        {
                            // ########################################################################  only daily and ask

                            if (Program.m_bIsXAdmin && Program.m_bXAdmin_Daily_Receipts)
                            {
                                // Daily mode asks once per calendar day, using the first 10
                                // characters of field 4. No sets l_bAlwaysDeny, so every later
                                // receipt of that day is skipped. Yes imports them without asking
                                // again, and Cancel ends the loop. A new day clears the refusal
                                // and asks again.
                                string l_sDateLast = l_arReceiptGS[4];
                                l_sDateLast = l_sDateLast.Substring(0, 10);   // date only

                                if (String.IsNullOrEmpty(l_sLastImp) || l_sLastImp != l_sDateLast)
                                {
                                    l_bAlwaysDeny = false;
                                    l_sLastImp = l_sDateLast;
                                    DialogResult l_dlgResult = MessageBox.Show("Belege importieren: " + l_sDateLast, "Frage", MessageBoxButtons.YesNoCancel);
                                    if (l_dlgResult == DialogResult.No)
                                    {
                                        l_bAlwaysDeny = true;
                                    }
                                    else
                                    if (l_dlgResult == DialogResult.Cancel)
                                    {
                                        break;
                                    }
                                }

                                if (l_bAlwaysDeny)
                                {
                                    continue;
                                }
                            }

                            // ########################################################################  import

                            bool l_bSkip = false;

                            // A mapping from the config wins, and it must parse to a member of
                            // ePaymentLX. Without a mapping, CheckPaymentModeOK checks the
                            // built-in mode and Util.GetPaymentModeLX converts it, where -1 means
                            // no match. Any failure sets l_bSkip.
                            string l_sPaymentID = l_arReceiptGS[6];
                            int l_iPaymentLX = -1;

                            if (l_dictPaymentModes != null && l_dictPaymentModes.ContainsKey(l_sPaymentID))
                            {
                                string l_sPaymentLX = l_dictPaymentModes[l_sPaymentID];

                                int l_iPaymentTest = -1;
                                Int32.TryParse(l_sPaymentLX, out l_iPaymentTest);

                                if (l_iPaymentTest != -1 && l_aiPaymentModesLX.Contains(l_iPaymentTest))
                                {
                                    l_iPaymentLX = l_iPaymentTest;
                                }
                                else
                                {
                                    try
                                    {
                                        m_fMain.Invoke(m_rShowErrorText, new object[] {
                                            "Zuordnung der Zahlungsart fehlerhaft!\nBeleg nicht importiert.\n\nPaymentMode-ID: " + l_sPaymentID
                                        });
                                    }
                                    catch (Exception) { }

                                    l_bSkip = true;
                                }
                            }
                            else
                            if (CheckPaymentModeOK(l_sRecID, l_sPaymentID))
                            {
                                l_iPaymentLX = Util.GetPaymentModeLX(l_sPaymentID);
                                if (l_iPaymentLX == -1)
                                {
                                    try
                                    {
                                        m_fMain.Invoke(m_rShowErrorText, new object[] {
                                            "Zahlungsart kann nicht zugeordnet werden!\nBeleg nicht importiert.\n\nPaymentMode-ID: " + l_sPaymentID
                                        });
                                    }
                                    catch (Exception) { }

                                    l_bSkip = true;
                                }
                            }
                            else
                            {
                                l_bSkip = true;
                            }

                            // Passed to ReceiptInsert as text, for example "3".
                            string l_sPaymentMode = l_iPaymentLX.ToString();

                            List<string[]> l_arPositions = null;
                            try
                            {
                                // A ChangeArticleException lets the user pick a replacement
                                // article in fSearchArticle, which is written into the xPOS_GS
                                // receipt. The receipt is still skipped in this run, so it is
                                // still missing in xLx and comes up again in the next run. Other
                                // exceptions are shown on the form.
                                l_arPositions = xPOS_GS.ReceiptPositionsGet(l_sRecID);
                            }
                            catch (ChangeArticleException l_exChangeArticle)
                            {
                                if (MessageBox.Show(l_exChangeArticle.Message + "\n\nArtikel-ID ändern?", "Frage", MessageBoxButtons.YesNo) == DialogResult.Yes)
                                {
                                    fSearchArticle l_fSearchArticle = new fSearchArticle(false);
                                    l_fSearchArticle.StartPosition = FormStartPosition.Manual;

                                    if (l_fSearchArticle.ShowDialog() == DialogResult.OK)
                                    {
                                        KeyValuePair<string, string> l_kvArticle = l_fSearchArticle.m_kvArticle;

                                        // An empty key means no article was chosen, so nothing is
                                        // changed.
                                        if (l_kvArticle.Key != "")
                                        {
                                            string l_sOldArticle = l_exChangeArticle.GetProductID() + " - " + l_exChangeArticle.GetProductName();
                                            string l_sNewArticle = l_kvArticle.Key + " - " + l_kvArticle.Value;

                                            if (MessageBox.Show("Artikel ändern\n\nvon:\n" + l_sOldArticle + "\nnach\n" + l_sNewArticle, "Frage", MessageBoxButtons.YesNo) == DialogResult.Yes)
                                            {
                                                string l_sNewArticleID = l_kvArticle.Key;
                                                xPOS_GS.ReceiptPositionUpdateArticleID(l_sRecID, l_exChangeArticle.GetProductID(), l_sNewArticleID);
                                            }
                                        }
                                    }
                                }

                                l_bSkip = true;
                            }
                            catch (Exception l_exEx)
                            {
                                try
                                {
                                    m_fMain.Invoke(m_rShowErrorEx, new object[] { l_exEx });
                                }
                                catch (Exception) { }

                                l_bSkip = true;
                            }

                            // Any skip counts one error and ends the loop, so no later receipt is
                            // tried until the problem is fixed.
                            if (l_bSkip)
                            {
                                l_iCntErr++;
                                break;
                            }

                            // ########################################################################  correct minimal cancel

                            if (xLx.String2Decimal(l_arReceiptGS[3]) == new Decimal(0, 0, 0, false, 1))
                            {
                                if (l_iPaymentLX == (int)ePaymentLX.Privat || l_iPaymentLX == (int)ePaymentLX.Versand)
                                {
                                    l_arReceiptGS[3] = l_arReceiptGS[1];
                                }
                            }

                            // The terminal ID is converted to the same foreign-ID form that is
                            // used for receipts.
                            string l_sTerminalIDf = xPOS_GS.BuildIDForeign(l_arReceiptGS[5]);

                            string l_sCashier = l_arReceiptGS[7];
                            if (String.IsNullOrWhiteSpace(l_sCashier))
                            {
                                l_sCashier = "Supervisor";
                            }

                            string[] l_arCustomer = null;
                            // A customer is looked up only when one of the customer options is on
                            // and field 8 holds an ID.
                            if (l_Config.m_bLx_Cust_MatchcodeInReceipt || l_Config.m_bLx_Cust_No_In_Receipt)
                            {
                                string l_sCustomerId = l_arReceiptGS[8];
                                if (!String.IsNullOrEmpty(l_sCustomerId))
                                {
                                    l_arCustomer = xPOS_GS.CustomerGetByID(l_sCustomerId);
                                }
                            }

                            string l_sCustomerMatchcode = null;
                            if (l_Config.m_bLx_Cust_MatchcodeInReceipt && l_arCustomer != null)
                            {
                                // Joins every customer field after the first with spaces:
                                // {"7","A","B"} gives "A B".
                                l_sCustomerMatchcode = String.Join(" ", l_arCustomer.Skip(1).ToArray());
                            }

                            string l_sCustomerNo = null;
                            if (l_Config.m_bLx_Cust_No_In_Receipt && l_arCustomer != null)
                            {
                                // Field 0 is looked up with xLx.GetCustomer, and the key it
                                // returns is passed on as the customer number.
                                string l_sCustomerNo2 = l_arCustomer[0];
                                if (!String.IsNullOrEmpty(l_sCustomerNo2))
                                {
                                    KeyValuePair<string, string> l_kvCust = xLx.GetCustomer(l_sCustomerNo2);
                                    l_sCustomerNo = l_kvCust.Key;
                                }
                            }

                            // ########################################################################  insert

                            bool l_bImportJup = false;
                            try
                            {
                                // On success a balloon also shows the receipt ID and the amount
                                // from field 1 in euros.
                                l_bImportJup = xLx.ReceiptInsert(
                                    l_sRecID,
                                    l_sRecIDf,
                                    xLx.GetRegisterNo(),
                                    l_arPositions,
                                    l_arReceiptGS[0],
                                    l_arReceiptGS[1],
                                    l_arReceiptGS[2],
                                    l_arReceiptGS[3],
                                    l_arReceiptGS[4],
                                    l_sTerminalIDf,
                                    l_sPaymentMode,
                                    l_sCashier,
                                    l_sCustomerMatchcode,
                                    l_sCustomerNo
                                    );

                                try
                                {
                                    m_fMain.Invoke(m_rShowBalloonTip, new object[] { "Beleg Nr.: " + l_sRecID + " // " + l_arReceiptGS[1] + "€" });
                                }
                                catch (Exception) { }
                            }
                            catch (ChangeSerialException l_exChangeSerial)
                            {
                                // The user may choose another serial number in fChangeSerialNo,
                                // and it is written into the xPOS_GS receipt item. l_bImportJup
                                // stays false, so the receipt counts as an error, the loop ends,
                                // and the corrected receipt is tried again in the next run.
                                if (MessageBox.Show("Beleg Nr.: " + l_sRecID + "\n\n" + l_exChangeSerial.Message + "\n\nErfasste Seriennummer ändern?", "Frage", MessageBoxButtons.YesNo) == DialogResult.Yes)
                                {
                                    string l_sItemId = l_exChangeSerial.GetReceiptItemId();
                                    bool l_bForInventory = l_exChangeSerial.IsStockTake();

                                    string l_sArtNo = l_exChangeSerial.GetArticleNo();
                                    string l_sArticle = xLx.GetProductByArticleNo(l_sArtNo).Value;

                                    KeyValuePair<string, string>[] l_arSerialNos = xLx.SerialsGetAllByArticleNo(l_sArtNo, l_bForInventory);

                                    fChangeSerialNo l_fSerial = new fChangeSerialNo(l_sArtNo, l_sArticle, l_arSerialNos);
                                    if (l_fSerial.ShowDialog() == DialogResult.OK)
                                    {
                                        string l_sSerialNoId = l_fSerial.GetSelected();
                                        xPOS_GS.ReceiptPositionUpdateSerialNo(l_sRecID, l_sItemId, l_exChangeSerial.GetSerialNo(), l_sSerialNoId);
                                    }
                                }
                            }
                            catch (Exception l_exEx)
                            {
                                try
                                {
                                    // Other insert exceptions are shown on the form, and the
                                    // receipt is treated as not imported.
                                    m_fMain.Invoke(m_rShowErrorEx, new object[] { l_exEx });
                                }
                                catch (Exception) { }
                            }

                            // The log line shows the amount and the number of positions, or
                            // "<keine>" when no positions were read. It starts with "FEHLER" when
                            // the insert failed.
                            string l_sInfo = "Beleg Nr.: " + l_sRecID + " // " + l_arReceiptGS[1] + "€" + (l_arPositions != null ? " - Positionen: " + l_arPositions.Count : "<keine>");
                            if (l_bImportJup)
                            {
                                l_iCntImp++;
                                l_sLastGood = l_sRecID;
                            }
                            else
                            {
                                l_iCntErr++;
                                l_sInfo = "FEHLER " + l_sInfo;
                            }

                            try
                            {
                                m_fMain.Invoke(m_rAddTextLine, new object[] { l_sInfo, -1 });
                            }
                            catch (Exception) { }

                            if (!l_bImportJup)
                            {
                                break;      // bail out on any error
                            }
                        }
                    }
                }

                // l_sLastGood changes only on success, and the loop ends at the first failure, so
                // it holds the last receipt imported in this run. SetConfig(true) uses it as the
                // resume point next time.
                if (l_sLastGood != null)
                {
                    l_Config.WriteLastTransferID(l_sLastGood);
                }

                try
                {
                    m_fMain.Invoke(m_rProcessTask, new object[] { false });
                }
                catch (Exception) { }

                try
                {
                    // l_iCntNew counts the receipts missing in xLx, including those the user chose
                    // to skip.
                    if (l_iCntNew == 0)
                    {
                        string l_sText = "Keine abzuholenden Belege gefunden.";
                        m_fMain.Invoke(m_rShowBalloonTip, new object[] { l_sText });
                        m_fMain.Invoke(m_rAddTextLine, new object[] { l_sText, -1 });
                    }
                    else
                    {
                        string l_sText = "Importierte Belege: " + l_iCntImp + "." + (l_iCntErr > 0 ? "\nFehler bei: " + l_iCntErr + " Beleg(en)." : "");
                        m_fMain.Invoke(m_rShowBalloonTip, new object[] { l_sText });
                        m_fMain.Invoke(m_rAddTextLine, new object[] { l_sText, -1 });
                    }
                }
                catch (Exception) { }

                // Any error adds a general error dialog after the summary.
                if (l_iCntErr > 0)
                {
                    try
                    {
                        m_fMain.Invoke(m_rShowErrorText, new object[] {
                            "Nicht alle Belege konnten importiert werden.\n\nKorrigieren Sie die zuvor gemeldeten Probleme, damit alle Belege in die Buchhaltung übernommen werden können."
                        });
                    }
                    catch (Exception) { }
                }

                CheckForErrors();

                xLx.CloseDBConnection();
            }
        }

        // ################################################################################################
        // ##########################################################################  import customers

        public void ImportCustomers()
        {
            // Without the license feature the method returns before taking the lock and does not
            // touch the UI. Otherwise every customer row from GetCustomersFull is passed to
            // xPOS_GS.CustomersInsert, with progress shown and counts reported.
            if (!Program.IsFeatureActive("Kundenimport"))
            {
                return;
            }

            lock (m_oLock)
            {
                // ########################################################################  start

                Int64 l_lTicksAll = 0;
                Int64 l_lTicksCur = -DateTime.Now.Ticks;

                try
                {
                    m_fMain.Invoke(m_rProcessTask, new object[] { true });
                }
                catch (Exception) { }

                try
                {
                    m_fMain.Invoke(m_rSetActivity, new object[] { "Konfiguration laden" });
                }
                catch (Exception) { }

                try
                {
                    SetConfig(false);
                }
                catch (Exception)
                {
                    try
                    {
                        m_fMain.Invoke(m_rProcessTask, new object[] { false });
                    }
                    catch (Exception) { }

                    throw;
                }

                l_lTicksCur += DateTime.Now.Ticks;
                l_lTicksCur /= TimeSpan.TicksPerMillisecond;
                l_lTicksAll += l_lTicksCur;
                xLx.LogDebug("TIME ### SetConfig: " + l_lTicksCur);

                Config l_Config = Program.m_rConfig;
                l_Config.Read();

                try
                {
                    m_fMain.Invoke(m_rSetActivity, new object[] { "Kunden suchen" });
                }
                catch (Exception) { }

                xLx.ClearCache();

                xPOS_GS.ClearCache();

                l_lTicksCur = -DateTime.Now.Ticks;
                string[][] l_arCustomers = xLx.GetCustomersFull();
                l_lTicksCur += DateTime.Now.Ticks;
                l_lTicksCur /= TimeSpan.TicksPerMillisecond;
                l_lTicksAll += l_lTicksCur;
                xLx.LogDebug("TIME ### CustomersLX: " + l_lTicksCur);

                l_lTicksCur = -DateTime.Now.Ticks;
                xPOS_GS.CustomersGetFull();
                l_lTicksCur += DateTime.Now.Ticks;
                l_lTicksCur /= TimeSpan.TicksPerMillisecond;
                l_lTicksAll += l_lTicksCur;
                xLx.LogDebug("TIME ### CustomersGS: " + l_lTicksCur);

                l_lTicksCur = -DateTime.Now.Ticks;

                double l_fProgress = 0;
                double l_fStep = 0;
                // The step stays 0 when there are no customers.
                if (l_arCustomers.Length != 0)
                {
                    l_fStep = (100 / ((double)l_arCustomers.Length));
                }

                try
                {
                    m_fMain.Invoke(m_rSetActivity, new object[] { "Kunden abgleichen" });
                }
                catch (Exception) { }

                int l_iCntImp = 0, l_iCntErr = 0;

                for (int li = 0; li < l_arCustomers.Length; li++)
                {
                    if (m_bStopLoops)
                    {
                        break;
                    }

                    string[] l_arCustomer = l_arCustomers[li];

                    l_fProgress += l_fStep;
                    try
                    {
                        m_fMain.Invoke(m_rProgressSet, new object[] { (int)l_fProgress });
                    }
                    catch (Exception) { }

                    // Field 0 of each row is an import flag, where any non-empty value means
                    // import. The row is inserted without that field. The second argument to
                    // CustomersInsert is true when the flag is set or when m_bRg_Cust_Inactive is
                    // on, and only those rows are counted and logged.
                    bool l_bDeleteCustomer = l_Config.m_bRg_Cust_Inactive;

                    bool l_bImport = !String.IsNullOrEmpty(l_arCustomer[0]);

                    l_arCustomer = l_arCustomer.Skip(1).ToArray();

                    bool l_bImportJup = xPOS_GS.CustomersInsert(l_arCustomer, l_bDeleteCustomer || l_bImport);

                    if (l_bDeleteCustomer || l_bImport)
                    {
                        // The indexes refer to the row after the flag has been removed: field 0,
                        // then fields 4, 2 and 3.
                        string l_sInfo = "Kunde: " + l_arCustomer[0] + " // " + l_arCustomer[4] + " " + l_arCustomer[2] + " " + l_arCustomer[3];

                        if (l_bImportJup)
                        {
                            l_iCntImp++;
                        }
                        else
                        {
                            l_iCntErr++;
                            l_sInfo = "FEHLER " + l_sInfo;
                        }

                        try
                        {
                            m_fMain.Invoke(m_rAddTextLine, new object[] { l_sInfo, -1 });
                        }
                        catch (Exception) { }
                    }
                }

                l_lTicksCur += DateTime.Now.Ticks;
                l_lTicksCur /= TimeSpan.TicksPerMillisecond;
                l_lTicksAll += l_lTicksCur;
                xLx.LogDebug("TIME ### CustomersLoop: " + l_lTicksCur);

                try
                {
                    m_fMain.Invoke(m_rProcessTask, new object[] { false });
                }
                catch (Exception) { }

                try
                {
                    // An empty xLx customer list gets its own message. Otherwise the message shows
                    // the counts.
                    if (l_arCustomers.Length == 0)
                    {
                        m_fMain.Invoke(m_rShowBalloonTip, new object[] { "Keine Kunden in Lexware gefunden." });
                    }
                    else
                    {
                        m_fMain.Invoke(m_rShowBalloonTip, new object[] { "Importierte Kunden: " + l_iCntImp + "." + (l_iCntErr > 0 ? "\nFehler bei: " + l_iCntErr + " Kunde(n)." : "") });
                    }
                }
                catch (Exception) { }

                if (l_iCntErr > 0)
                {
                    try
                    {
                        m_fMain.Invoke(m_rShowErrorText, new object[] { "Nicht alle Kunden konnten importiert werden." });
                    }
                    catch (Exception) { }
                }

                CheckForErrors();

                xLx.CloseDBConnection();
            }
        }

        // ################################################################################################
        // ##########################################################################  common

        protected bool CheckPaymentModeOK(string i_sReceiptID, string i_sPaymentID)
        {
            // Maps the ID with Util.GetPaymentModeGS. Barzahlung, Eigenverbrauch, Hausverbrauch
            // and Ausgebuchte_Ware pass. The two card modes pass only when xLx has the matching
            // account. Eigendefiniert and every mode not listed fail. On failure a message naming
            // the receipt is shown, and false is returned.
            bool l_bResult = false;

            ePaymentGS l_ePaymentGS = Util.GetPaymentModeGS(i_sPaymentID);
            switch (l_ePaymentGS)
            {
                case ePaymentGS.Barzahlung:
                    l_bResult = true;
                    break;

                case ePaymentGS.EC_Karte:
                    l_bResult = xLx.C_HasAccount_EC();
                    break;

                case ePaymentGS.Kreditkarte:
                    l_bResult = xLx.C_HasAccount_CreditCard();
                    break;

                case ePaymentGS.Eigenverbrauch:
                    l_bResult = true;
                    break;

                case ePaymentGS.Hausverbrauch:
                    l_bResult = true;
                    break;

                case ePaymentGS.Ausgebuchte_Ware:
                    l_bResult = true;
                    break;

                case ePaymentGS.Eigendefiniert:
                    break;
            }

            if (!l_bResult)
            {
                string l_sMsg = null;

                switch (l_ePaymentGS)
                {
                    case ePaymentGS.Eigendefiniert:
                        l_sMsg = "Eigendefinierte Zahlungsarten müssen zuerst konfiguriert werden!";
                        break;

                    case ePaymentGS.EC_Karte:
                        l_sMsg = "Konto EC-Karte fehlt! In Lexware (WaWi->Kasse->Verrechnungskonten...) muss ein Konto für EC-Karte hinterlegt werden.";
                        break;

                    case ePaymentGS.Kreditkarte:
                        l_sMsg = "Konto Kreditkarte fehlt! In Lexware (WaWi->Kasse->Verrechnungskonten...) muss für alle Kreditkarten das selbe Konto hinterlegt werden.";
                        break;

                    case ePaymentGS.Rechnung:
                        l_sMsg = "Zahlung auf Rechnung wird (noch) nicht unterstützt!";
                        break;

                    case ePaymentGS.Offen:
                        l_sMsg = "Zahlung ist noch offen. Ändern Sie die Zahlungsart, um den Beleg zu importieren.";
                        break;

                    case ePaymentGS.Gutschein:
                        l_sMsg = "Gutscheine werden (noch) nicht unterstützt!";
                        break;
                }

                // Modes without their own text get a generic message with the enum name, where
                // underscores become spaces: A_B becomes "A B".
                if (l_sMsg == null)
                {
                    l_sMsg = "Zahlungsart nicht unterstützt: " + l_ePaymentGS.ToString().Replace('_', ' ');
                }

                l_sMsg = "Beleg Nr.: " + i_sReceiptID + " - " + l_sMsg + "\n\nNicht importiert.";

                try
                {
                    m_fMain.Invoke(m_rShowErrorText, new object[] { l_sMsg });
                }
                catch (Exception) { }
            }

            return l_bResult;
        }

        protected void CheckForErrors()
        {
            // Handles the xLx handler first and then the xPOS_GS one. Errors are shown as one
            // joined text, and debug lines as info. Only the activity update is wrapped in try, so
            // exceptions from the error and info calls reach the caller.
            if (m_rMsgHandlerLX != null)
            {
                string[] l_arErrors = m_rMsgHandlerLX.GetErrors();
                if (l_arErrors.Length > 0)
                {
                    try
                    {
                        m_fMain.Invoke(m_rSetActivity, new object[] { "Fehleranzeige LX" });
                    }
                    catch (Exception) { }

                    // Caps the list at 1000 entries, and the last kept entry becomes the "... ...
                    // ..." marker: 1500 errors show the first 999 plus the marker.
                    if (l_arErrors.Length > 1000)
                    {
                        l_arErrors = l_arErrors.Take(1000).ToArray();
                        l_arErrors[l_arErrors.Length - 1] = "... ... ...";
                    }

                    m_fMain.Invoke(m_rShowErrorText, new object[] { "Fehler LX: " + String.Join("\r\n", l_arErrors) });
                }

                string[] l_arDebug = m_rMsgHandlerLX.GetDebug();
                if (l_arDebug.Length > 0)
                {
                    m_fMain.Invoke(m_rShowInfo, new object[] { "Debug LX: " + String.Join("\r\n", l_arDebug) });
                }
            }

            if (m_rMsgHandlerGS != null)
            {
                string[] l_arErrors = m_rMsgHandlerGS.GetErrors();
                if (l_arErrors.Length > 0)
                {
                    try
                    {
                        m_fMain.Invoke(m_rSetActivity, new object[] { "Fehleranzeige GS" });
                    }
                    catch (Exception) { }

                    // The same 1000-entry cap as for the xLx handler.
                    if (l_arErrors.Length > 1000)
                    {
                        l_arErrors = l_arErrors.Take(1000).ToArray();
                        l_arErrors[l_arErrors.Length - 1] = "... ... ...";
                    }

                    m_fMain.Invoke(m_rShowErrorText, new object[] { "Fehler GS: " + String.Join("\r\n", l_arErrors) });
                }

                string[] l_arDebug = m_rMsgHandlerGS.GetDebug();
                if (l_arDebug.Length > 0)
                {
                    m_fMain.Invoke(m_rShowInfo, new object[] { "Debug GS: " + String.Join("\r\n", l_arDebug) });
                }
            }
        }
    }
}
