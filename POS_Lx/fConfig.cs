/*
 * A settings dialog that loads a Config object, shows its accounting-side (xLx) and register-side
 * (xPOS_GS) values in controls, and writes the edited values back when Ok is pressed.
 * fConfig_Shown reads the config, opens the accounting database and asks for a login password
 * until one works, then fills the controls. Choosing a company in cbLx_Company runs
 * cbCompany_SelectedIndexChanged, which asks for a database user until the company opens and then
 * loads registers, deposit and voucher articles, stocks and cost centers. bOk_Click checks the
 * company identifier against the register database, copies every control into m_rConfig and writes
 * it. The cached credential strings and their change flags are shared by the dialogs, Ok,
 * FormClosing and bDeleteDbLogin_Click. Each combo box item is a KeyValuePair whose Key is the
 * value that gets stored.
 */
namespace POS_Lx {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using System.Security.Principal;
    using System.Drawing;
    using DortaNex;
    using LorraTra;
    using POS_Lx.Win32;

    public partial class fConfig: Form {
        /// <summary>
        /// Handles the custom SingleInstance.WM_SHOWCONFIG message by bringing this window forward.
        /// Every message, including that one, is still passed to base.WndProc, so normal window
        /// processing is not skipped.
        /// </summary>
        protected override void WndProc(ref Message message) {
            if(message.Msg == SingleInstance.WM_SHOWCONFIG)
                ShowWindow();
            base.WndProc(ref message);
        }

        /// <summary>
        /// Reading Handle creates the window handle if it does not exist yet, so WinApi.ShowToFront
        /// always receives a valid handle.
        /// </summary>
        public void ShowWindow() {
            WinApi.ShowToFront(this.Handle);
        }

        /// <summary>
        /// Placeholder text for an article label with nothing chosen. ResetLabel pairs it with a
        /// null Tag, and bOk_Click reads only the Tag, so this text never reaches the config.
        /// </summary>
        private string m_sNOT_SELECTED = "<nicht ausgewählt>";

        /// <summary>
        /// Working copy of the article-group setting. Shown loads it from the config, the group
        /// dialog replaces it, and bOk_Click stores it only when "Alle" is unchecked.
        /// </summary>
        string m_sArticleGroups;

        /// <summary>
        /// Payment-mode mapping that is edited in fPaymentModes. It stays null unless the
        /// "Zahlungsarten zuordnen" feature is active, so without that licence nothing is carried
        /// over.
        /// </summary>
        private Dictionary<string, string> m_dcPaymentModes;

        /// <summary>
        /// Shown rereads this instance every time it runs, and bOk_Click fills it and writes it.
        /// The controls are therefore the only place where edits live until Ok is pressed.
        /// </summary>
        public Config m_rConfig = new Config();

        /// <summary>
        /// The constructor only prepares the controls. The data is loaded later in fConfig_Shown,
        /// after the window exists, so that its error dialogs and Close calls have a visible owner.
        /// </summary>
        public fConfig() {
            InitializeComponent();

            // The wait cursor stays until the end of fConfig_Shown, which sets it back to Default
            // once loading has finished.
            Cursor = Cursors.WaitCursor;

            this.Icon = POS_Lx.Properties.Resources.Icon_Lx2Kasse_ICO;
            this.Text = "Konfiguration Lx2Kasse 2022 1.54 für 2022";
            this.Text += Program.m_sEvalLicenseText;

            // The designer creates exactly two pages. The count guard keeps the index access from
            // failing if pages are ever removed.
            if(tcGroups.TabPages.Count > 1) {
                tcGroups.TabPages[0].Text = "Lexware";
                tcGroups.TabPages[1].Text = "Kasse";
            }

            // Each article label starts with the placeholder text and a null Tag, so until a
            // company is loaded none of them carries an article key.
            ResetLabel(lLx_DepositArticle);
            ResetLabel(lLx_DepositBackArticle);
            ResetLabel(lLx_VoucherArticle);

            // These controls stay disabled until their data is loaded. Shown enables cbLx_Company
            // at its end, and the company handler enables the article-group, search and stock
            // controls, so the user cannot act before a connection exists.
            cbLx_Company.Enabled = false;
            cbLx_Register.Enabled = false;
            tbLx_LexwareRegisterID.Enabled = false;
            chLx_ArticleGroups.Enabled = false;
            bLx_ArticleGroups.Enabled = false;
            bLx_DepositSearch.Enabled = false;
            bLx_DepositBackSearch.Enabled = false;
            bLx_VoucherSearch.Enabled = false;
            cbLx_RegStockNo.Enabled = false;
            
            // The Admin button is hidden and disabled in the designer. Only an X-admin run, as
            // flagged by Program, shows and enables it.
            if(Program.m_bIsXAdmin) {
                bAdmin.Visible = bAdmin.Enabled = true;
            }
        }

        /// <summary>
        /// Resets an article label to "nothing chosen". The Tag normally holds the chosen
        /// KeyValuePair, and bOk_Click treats a null Tag as "no article" and stores null.
        /// </summary>
        protected void ResetLabel(Label i_rLabel) {
            i_rLabel.Text = m_sNOT_SELECTED;
            i_rLabel.Tag = null;
        }
        
        /// <summary>
        /// Plain-text credentials held between the login and user dialogs and bOk_Click. Shown
        /// copies them from the config unless a reset is pending. Only bOk_Click puts them back
        /// into the config.
        /// </summary>
        private string m_sDbLoginPassword;
        private string m_sDbUserName;
        private string m_sDbUserPassword;
        /// <summary>
        /// Set by bDeleteDbLogin_Click so that the next Shown keeps the cleared null credentials
        /// instead of reloading the stored ones. Shown resets it right after that check, so it
        /// lasts for one run only.
        /// </summary>
        private bool m_bDbResetCredentials;
        /// <summary>
        /// The two change flags drive the "discard changes?" question in fConfig_FormClosing. A
        /// successful write in bOk_Click clears them, so a normal save closes the form without
        /// asking.
        /// </summary>
        private bool m_bDbLoginPwChanged;
        private bool m_bDbUserChanged;

        /// <summary>
        /// Loads everything into the form. bReset_Click and bDeleteDbLogin_Click also call it with
        /// null arguments, so it must work when run again: it clears the caches and refills every
        /// combo each time. Every failure path closes the form and returns before any control is
        /// filled.
        /// </summary>
        private void fConfig_Shown(object sender, EventArgs e) {

            // The cache is cleared before Read so that each run, including a rerun from
            // "Rückgängig", reads the stored settings again.
            m_rConfig.ClearCache();
            m_rConfig.Read();

            // When a credential reset is pending, the nulls set by bDeleteDbLogin_Click are kept
            // so that the loop below asks the user again.
            if(!m_bDbResetCredentials) {
                m_sDbLoginPassword = m_rConfig.m_sLx_DbLoginPassword;
                m_sDbUserName = m_rConfig.m_sLx_DbUserName;
                m_sDbUserPassword = m_rConfig.m_sLx_DbUserPassword;
            }
            m_bDbResetCredentials = false;

            // If the backup check throws, the exception is shown but l_bIsRunning stays false, so
            // loading goes on as if no backup were running.
            bool l_bIsRunning = false;
            try {
                l_bIsRunning = xLx.LxRunningBackupDB();
            } catch(Exception exc) {
                DlgMessageBox.Msg.ShowError(exc.ToString(), this);
            }

            // While a backup is running the form closes before any database access, so no control
            // gets filled.
            if(l_bIsRunning) {
                DlgMessageBox.Msg.ShowError(
                    "Es wird gerade eine Lexware Datensicherung durchgeführt!\n\n"
                    + "Kein Zugriff auf die Datenbank möglich.", this);
                this.Close();
                return;
            }

            // The version year is set before the password and company calls below, which rely on
            // it.
            xLx.SetLX_VERSION_YEAR(Program.m_sVERSION_LX_YEAR);


            // The password requirement is read once, before the loop. In each pass, if a password
            // is needed, the cached plain password is encrypted and set, and then the company is
            // opened with null. Success ends the loop; otherwise fConfigLxDbLogin asks for a new
            // password and the loop tries again. Example: a stored password is wrong, so
            // SetLXG_FIRMA(null) returns false, the dialog appears, and the user's entry is used
            // on the next pass.
            bool l_bHasDbLoginPassword = xLx.LxHasDbLoginPassword();

            while(true) {
                if(l_bHasDbLoginPassword) {
                    string l_sNewPW = m_sDbLoginPassword;

                    l_sNewPW = xLx.LxEncryptLoginPassword(l_sNewPW);

                    // A null result from the encryption call means its library is missing. Without
                    // it no password can be set, so the form closes.
                    if(l_sNewPW == null) {
                        DlgMessageBox.Msg.ShowError("Lexware-Bibliothek zur Datenbankverschlüsselung nicht gefunden.", this);
                        this.Close();
                        return;
                    }

                    xLx.LxSetDbLoginPassword(l_sNewPW);
                }

                // Without a login password there is nothing to ask for, so the loop stops after
                // one try whatever SetLXG_FIRMA returns.
                if(xLx.SetLXG_FIRMA(null) || !l_bHasDbLoginPassword)
                    break;


                string l_pwOld = m_sDbLoginPassword;

                fConfigLxDbLogin l_dlg = new fConfigLxDbLogin();
                // All sub-dialogs in this form are opened at this form's top-left corner, through
                // manual positioning.
                l_dlg.StartPosition = FormStartPosition.Manual;
                l_dlg.Location = this.Location;

                l_dlg._SetDbLoginPassword(l_pwOld);

                // Cancelling the password dialog closes the whole configuration form. No other way
                // leads out of the retry loop.
                if(l_dlg.ShowDialog(this) != System.Windows.Forms.DialogResult.OK) {
                    this.Close();
                    return;
                }

                string l_pwNew = l_dlg._GetDbLoginPassword();

                // The flag is set only when the entered password differs from the cached one.
                // Re-entering the same password does not trigger the discard question on closing.
                if(m_sDbLoginPassword != l_pwNew) {
                    m_bDbLoginPwChanged = true;
                }

                m_sDbLoginPassword = l_pwNew;
            }

            try {

                // Any exception from the liveness check is shown and closes the form, so the
                // combos below are filled only against a reachable database.
                xLx.LxIsDBAlive();
            } catch(Exception exc) {
                DlgMessageBox.Msg.ShowError(exc, this);
                this.Close();
                return;
            }

            // Both caches are cleared after reconnecting, so the company and register lists below
            // are read fresh rather than reused from an earlier run.
            xLx.ClearCache();

            xPOS_GS.ClearCache();

            // '1'
            // Firmen einlesen und auswählen

            KeyValuePair<string, string>[] l_aCompany = xLx.GetCompanies();

            // A null display member overrides the "Value" default, so each entry shows through
            // KeyValuePair.ToString, for example "[5, Demo]". If the stored company key matches,
            // setting SelectedItem raises SelectedIndexChanged, which runs the whole company load
            // inside Shown.
            FillComboBox(cbLx_Company, l_aCompany, m_rConfig.m_sLx_Company, null);

            // The register ID comes straight from the config. bOk_Click reads the same text box
            // back.
            tbLx_LexwareRegisterID.Text = m_rConfig.m_sLx_RegisterId;

            // '2'
            // Warengruppen und ausgewählte Waren einlesen

            m_sArticleGroups = m_rConfig.m_sLx_ArticleGroups;

            // The two article checkboxes are restored here and are written back unchanged by
            // bOk_Click.
            chLx_ArticlesOnlyStock.Checked = m_rConfig.m_bLx_ArticlesOnlyStock;

            chLx_ArticlesDeleteInGS.Checked = m_rConfig.m_bLx_ArticlesDeleteInGS;

            // '3'
            // Lx-Artikelname der in der Kasse verwendet werden soll auswählbar machen

            KeyValuePair<eLexwareText, string>[] l_aTextNames =
            new KeyValuePair<eLexwareText, string>[] {
                new KeyValuePair<eLexwareText, string>(eLexwareText.eLt_Txt_Bez1k, "Kurztext"),
                new KeyValuePair<eLexwareText, string>(eLexwareText.eLt_Txt_Bez_gekuerzt, "Kurzbezeichnung"),
                new KeyValuePair<eLexwareText, string>(eLexwareText.eLt_Txt_Bez, "Langtext"),
                new KeyValuePair<eLexwareText, string>(eLexwareText.eLt_ArticleNo, "Artikelnummer"),
            };

            // The article-name text can come from one of four sources only. The Info and
            // Ingredients lists below add two extra choices in front.
            FillComboBox(cbLx_TxArticlename, l_aTextNames, m_rConfig.m_eLx_TextName);

            // "<nicht übernehmen>" and "<leer>" are placed in front of the four sources, so
            // cbLx_TxInfo and cbLx_TxIngredients each get six entries while the article name keeps
            // four.
            l_aTextNames = new KeyValuePair<eLexwareText, string>[] {
                new KeyValuePair<eLexwareText, string>(eLexwareText.eLt_NoUse, "<nicht übernehmen>"),
                new KeyValuePair<eLexwareText, string>(eLexwareText.eLt_Empty, "<leer>"),
            }.Concat(l_aTextNames).ToArray();

            // If the stored enum value is not in the list, nothing gets selected, and bOk_Click
            // then falls back to eLt_Txt_Bez1k through ReadComboBox_LT.
            FillComboBox(cbLx_TxInfo, l_aTextNames, m_rConfig.m_eLx_TextInfo);

            FillComboBox(cbLx_TxIngredients, l_aTextNames, m_rConfig.m_eLx_TextIngredients);

            // The customer checkboxes are enabled and restored only when the licence has the
            // features. The customer-number box also needs "Kundenimport". If a feature is missing
            // but the config has the option on, an info message is shown, the box stays disabled,
            // and bOk_Click writes false.
            if(Program.IsFeatureActive("Kundenimport")) {
                chCust_MatchcodeInReceipt.Enabled = true;
                chCust_MatchcodeInReceipt.Checked = m_rConfig.m_bLx_Cust_MatchcodeInReceipt;
                if(Program.IsFeatureActive("Kundennummer in Beleg")) {
                    chCust_NoInReceipt.Enabled = true;
                    chCust_NoInReceipt.Checked = m_rConfig.m_bLx_Cust_No_In_Receipt;
                } else {
                    if(m_rConfig.m_bLx_Cust_No_In_Receipt) {
                        DlgMessageBox.Msg.ShowInfo("Kd.-Nr. wird nicht übernommen!\n(Lizenz ungenügend)");
                    }
                }
            } else {
                if(m_rConfig.m_bLx_Cust_MatchcodeInReceipt) {
                    DlgMessageBox.Msg.ShowInfo("Kunden-Matchcode wird nicht übernommen!\n(Lizenz ungenügend)");
                }
            }

            // '5'
            // Kassenanbindung

            KeyValuePair<eRegisterType, string>[] l_aRegType = new KeyValuePair<eRegisterType, string>[] {
                new KeyValuePair<eRegisterType, string>(eRegisterType.Possoft, "POS/Handel"),
                new KeyValuePair<eRegisterType, string>(eRegisterType.Gastrosoft, "Gastro"),
                new KeyValuePair<eRegisterType, string>(eRegisterType.Ritosoft, "Ritosoft"),
            };
            // Register type and SQL login type are restored through the enum overloads. Selecting
            // the login type raises cbSQL_Login_SelectedIndexChanged, which enables or disables
            // the user and password boxes.
            FillComboBox(cbReg_Type, l_aRegType, m_rConfig.m_eRg_Type);

            KeyValuePair<eSQL_Login, string>[] l_aSQL_Login = new KeyValuePair<eSQL_Login, string>[] {
                new KeyValuePair<eSQL_Login, string>(eSQL_Login.Win, "Windows Auth."),
                new KeyValuePair<eSQL_Login, string>(eSQL_Login.SQL, "SQL-Server Auth."),
            };
            FillComboBox(cbSQL_Login, l_aSQL_Login, m_rConfig.m_eRg_Sql_Login);

            // The stored SQL password is put into a masked text box. SetDBConn_GS and bOk_Click
            // read it back from there.
            tbSQL_Host.Text = m_rConfig.m_sRg_Sql_Host;
            tbSQL_User.Text = m_rConfig.m_sRg_Sql_User;
            tbSQL_Pass.Text = m_rConfig.m_sRg_Sql_Password;

            // '5a'
            // Auswahl des Belegnummernkreises

            string l_sCompany = m_rConfig.m_sRg_Company;

            // The stored company identifier is only shown here. bRgCompany_Click is the only code
            // that changes it, and bOk_Click refuses to save while it is empty or differs from the
            // register database.
            lRgCompany.Text = l_sCompany;

            // '5b'
            // Auswahl Terminal

            if(m_rConfig.m_sRg_Terminal_No != null
               && m_rConfig.m_sRg_Terminal_Name != null) {
                // Only the stored terminal is added, as a single entry, so the combo can show it
                // without connecting. cbTerminal_DropDown loads the full list on the first
                // drop-down. If either stored value is null, the combo is left as it is.
                string l_sNo = m_rConfig.m_sRg_Terminal_No;
                string l_sName = m_rConfig.m_sRg_Terminal_Name;
                KeyValuePair<string, string> l_selTerminal = new KeyValuePair<string, string>(l_sNo, l_sName);

                KeyValuePair<string, string>[] l_aTerminals =
                new KeyValuePair<string, string>[] {
                    l_selTerminal,
                };

                FillComboBox(cbTerminal, l_aTerminals, l_sNo);
            }

            // '5bc'
            // Preisspalte wählbar stellen

            chPriceZero_DEFGH.Checked = m_rConfig.m_bRg_Prices_Zero_Defgh;

            // '5c'
            // Button-Belegung automatisch übernehmen?

            chBtnAuto.Checked = m_rConfig.m_bRg_Btn_Setting_Auto;
            // The button-setting checkboxes are restored from the config.
            chBtnSort.Checked = m_rConfig.m_bRg_Btn_Setting_Sort;
            chBtnSubCatSort.Checked = m_rConfig.m_bRg_Btn_Subcat_Sort;
            chBtnDelEmpty.Checked = m_rConfig.m_bRg_Btn_Subcat_Del_Empty;
            // The handler is called directly because assigning Checked the value it already has
            // raises no CheckedChanged event. Without this call, chBtnSort's Enabled state could
            // be left out of step with chBtnAuto.
            chBtnAuto_CheckedChanged(null, null);

            // '5d'
            // Inaktive Angelegen?

            chArticlesCreateInactives.Checked = m_rConfig.m_bRg_Art_Inactive;

            // Restores whether customers are created inactive.
            chCustomersCreateInactive.Checked = m_rConfig.m_bRg_Cust_Inactive;

            // Restores whether balloon tips are hidden.
            chBalloonTipsHide.Checked = m_rConfig.m_bRg_Balloon_Tips_Hide;

            // 5e Zahlungsarten

            m_dcPaymentModes = null;
            // The stored payment modes are always read. They are kept for editing only when the
            // licence feature is active.
            var dcPayModesRG = m_rConfig.GetPaymentModes();

            // Without the feature the field stays null and the button stays disabled. An info
            // message appears only if some mapping was actually stored, that is, a non-null
            // dictionary with at least one entry.
            if(Program.IsFeatureActive("Zahlungsarten zuordnen")) {
                m_dcPaymentModes = dcPayModesRG;
                bPaymentModes.Enabled = true;
            } else {
                if(dcPayModesRG != null && dcPayModesRG.Count > 0)
                    DlgMessageBox.Msg.ShowInfo("Zahlungsarten werden nicht übernommen!\n(Lizenz ungenügend)");
            }

            // 6) Alles auf einmal freigeben

            cbLx_Company.Enabled = true;

            // cbLx_Company was enabled just above, only after all fields were loaded, so the user
            // cannot switch company while Shown is still filling controls.
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Runs when the accounting company changes, including when Shown selects it through
        /// FillComboBox. It opens the company, retrying with a user dialog, and then loads every
        /// company-dependent control, enabling them at the end.
        /// </summary>
        private void cbCompany_SelectedIndexChanged(object sender, EventArgs e) {

            Cursor = Cursors.WaitCursor;

            // The selection is null after Items.Clear or when no stored key matched. In that case
            // there is no company to open.
            object l_selectedObject = cbLx_Company.SelectedItem;
            if(l_selectedObject == null) {
                return;
            }
            // Every item in cbLx_Company is a KeyValuePair<string,string> added by FillComboBox,
            // so this cast matches what is stored there.
            KeyValuePair<string, string> l_selectedKeyValuePair = (KeyValuePair<string, string>)l_selectedObject;
            string l_sSelectedComp = l_selectedKeyValuePair.Key;

            // The accounting cache is cleared before switching company, so lists from the previous
            // company are read again.
            xLx.ClearCache();

            // Retry loop for the database user. The cached user is set only if a name or password
            // exists, and then the company is opened. On failure fConfigLxDbUser asks for new
            // values and the loop tries again. Cancelling closes the whole form.
            while(true) {

                string l_pwName = m_sDbUserName;
                string l_pwPw = m_sDbUserPassword;

                // Either value alone is enough. Example: the name "Supervisor" with an empty
                // password still passes, the empty password is encrypted, and the pair is set.
                if(!string.IsNullOrEmpty(l_pwName) || !string.IsNullOrEmpty(l_pwPw) ) {

                    l_pwPw = xLx.LxEncryptLoginPassword(l_pwPw);

                    xLx.LxSetDbUser(l_pwName, l_pwPw);
                }

                if(xLx.SetLXG_FIRMA(l_sSelectedComp))
                    break;

                fConfigLxDbUser l_dlg = new fConfigLxDbUser();
                l_dlg.StartPosition = FormStartPosition.Manual;
                l_dlg.Location = this.Location;

                string l_nameOld = m_sDbUserName;

                if(string.IsNullOrEmpty(l_nameOld)) {
                    // "Supervisor" is suggested only when no user name is cached yet. A cached
                    // name is shown unchanged.
                    l_nameOld = "Supervisor";
                }
                l_dlg._SetUser(l_nameOld, m_sDbUserPassword);

                if(l_dlg.ShowDialog(this) != System.Windows.Forms.DialogResult.OK) {
                    this.Close();
                    return;
                }

                string l_nameNew = l_dlg._GetUserName();
                string l_pwNew = l_dlg._GetUserPassword();

                // The flag is set only when the name or the password really differs from the
                // cached one, so confirming the same values does not cause a discard question.
                if(m_sDbUserName != l_nameNew || m_sDbUserPassword != l_pwNew) {
                    m_bDbUserChanged = true;
                }

                m_sDbUserName = l_nameNew;
                m_sDbUserPassword = l_pwNew;
            }

            string l_sDbVersion = null;
            // An unsupported database version only produces an error message; loading continues.
            // The message joins the version text and its number as "text [number]".
            if(!xLx.LxIsVersionSupported()) {
                string l_sMsg = xLx.LxGetDBVersion(out l_sDbVersion);

                l_sMsg += " [" + l_sDbVersion + "]";

                string l_sInfo = "Mandant: <" + xLx.GetLXG_FIRMA() + ">, Version: " + l_sMsg;

                   DlgMessageBox.Msg.ShowError("Diese Version von Lexware wird nicht unterstützt.\n"
                       + l_sInfo
                       + "\n\nAktualisieren Sie Ihr Lexware-Produkt incl. Mandanten und/oder diese Anwendung.",
                       this);
            }

            // '4'
            // Arbeitsplätze einlesen

            KeyValuePair<string, string>[] l_aRegisters = xLx.RegistersGetByCompName(SystemInformation.ComputerName);
            // The first register found for this computer's name is preselected. With none found
            // the key is null and FillComboBox leaves the combo with no selection.
            string l_sKeySelected = null;
            if(l_aRegisters.Length > 0) {
                l_sKeySelected = l_aRegisters[0].Key;
            }

            FillComboBox(cbLx_Register, l_aRegisters, l_sKeySelected);
            // The register combo stays disabled, so the user cannot change the automatic choice.
            // bOk_Click stores its key, or "" when empty.
            cbLx_Register.Enabled = false;

            // "0" in the config means all groups. The box is checked only for exactly "0", and any
            // other value leaves the group button usable.
            chLx_ArticleGroups.Checked = m_rConfig.m_sLx_ArticleGroups == "0";

            // 5 6
            // Pfandartikel + Pfandartikel Freifeld

            string[] aPfand = xLx.ProductGetShort(m_rConfig.m_sLx_Deposit);
            // ProductGetShort returns the article key at index 0 and its name at index 1, or null
            // if nothing was found. The label shows the pair's ToString, and its Tag keeps the
            // pair for bOk_Click.
            if(aPfand != null) {
                KeyValuePair<string, string> kvPfand = new KeyValuePair<string, string>(aPfand[0], aPfand[1]);
                lLx_DepositArticle.Text = kvPfand.ToString();
                lLx_DepositArticle.Tag = kvPfand;
            } else {
                ResetLabel(lLx_DepositArticle);
            }

            // As with the terminal, only the stored custom field is added as a single entry. The
            // drop-down handler loads the full field list later.
            if(m_rConfig.m_sLx_DepositCustFieldNo != null && m_rConfig.m_sLx_DepositCustFieldName != null) {
                string l_sNo = m_rConfig.m_sLx_DepositCustFieldNo;
                string l_sName = m_rConfig.m_sLx_DepositCustFieldName;
                KeyValuePair<string, string> l_selField = new KeyValuePair<string, string>(l_sNo, l_sName);
                KeyValuePair<string, string>[] l_aFields =
                new KeyValuePair<string, string>[] {
                    l_selField,
                };

                FillComboBox(cbLx_DepositCustomField, l_aFields, l_sNo);
            }

            // The same lookup runs for the return-deposit article, with a null result resetting
            // the label.
            aPfand = xLx.ProductGetShort(m_rConfig.m_sLx_DepositBack);
            if(aPfand != null) {
                KeyValuePair<string, string> kvPfand = new KeyValuePair<string, string>(aPfand[0], aPfand[1]);
                lLx_DepositBackArticle.Text = kvPfand.ToString();
                lLx_DepositBackArticle.Tag = kvPfand;
            } else {
                ResetLabel(lLx_DepositBackArticle);
            }

            // The stored return-deposit custom field is added as a single entry, the same way as
            // the deposit field above.
            if(m_rConfig.m_sLx_DepositBackCustFieldNo != null && m_rConfig.m_sLx_DepositBackCustFieldName != null) {
                string l_sNo = m_rConfig.m_sLx_DepositBackCustFieldNo;
                string l_sName = m_rConfig.m_sLx_DepositBackCustFieldName;
                KeyValuePair<string, string> l_selField = new KeyValuePair<string, string>(l_sNo, l_sName);
                KeyValuePair<string, string>[] l_aFields =
                new KeyValuePair<string, string>[] {
                    l_selField,
                };

                FillComboBox(cbLx_DepositBackCustomField, l_aFields, l_sNo);
            }

            // '5db'
            // Gutscheinartikel

            string[] aGutschein = xLx.ProductGetShort(m_rConfig.m_sLx_Voucher);
            // The voucher article follows the same pattern: index 0 is the key, index 1 is the
            // name, and a null result resets the label.
            if(aGutschein != null) {
                KeyValuePair<string, string> kvGutschein = new KeyValuePair<string, string>(aGutschein[0], aGutschein[1]);
                lLx_VoucherArticle.Text = kvGutschein.ToString();
                lLx_VoucherArticle.Tag = kvGutschein;
            } else {
                ResetLabel(lLx_VoucherArticle);
            }

             
            // Stocks are loaded only for database version 18 or later. Otherwise the combo keeps
            // its current items and, if it has none, stays disabled and stores "" on Ok.
            if(xLx.GetLX_DB_VERSION_INT() >= 18) {
                KeyValuePair<string, string>[] l_aStocks = xLx.StocksGetAll2018();

                FillComboBox(cbLx_RegStockNo, l_aStocks, m_rConfig.m_sLx_Reg_Stock_No);
            }

            // The cost center is loaded only with the licence feature. If the stored ID is not
            // known to the database, "0" is selected instead. Example: a stored "7" whose cost
            // center is gone becomes "0", provided the list contains that key.
            if(Program.IsFeatureActive("Kostenstelle")) {
                cbLx_CostCenter.Enabled = true;

                string l_sCCno = m_rConfig.m_sLx_Cost_Center;
                if(string.IsNullOrEmpty(xLx.CostCenterGetById(l_sCCno).Key)) {
                    l_sCCno = "0";
                }

                KeyValuePair<string, string>[] l_aKVStr = xLx.CostCenterGetAllID_Names();
                FillComboBox(cbLx_CostCenter, l_aKVStr, l_sCCno);
            }

            // Alles was switch abhängig

            chLx_ArticleGroups.Enabled = true;
            // The handler is called directly so the group button's Enabled state matches the box
            // just restored.
            chArticleGroups_CheckedChanged(null, null);

            bLx_DepositSearch.Enabled = true;
            bLx_DepositBackSearch.Enabled = true;
            bLx_VoucherSearch.Enabled = true;
            
            // The stock combo is enabled only when it has entries to choose from.
            if(cbLx_RegStockNo.Items.Count > 0) {
                cbLx_RegStockNo.Enabled = true;
            }

            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Fills a string-keyed combo with every pair, in order, and selects the last pair whose
        /// key equals i_sKeySelected. A null key leaves the combo without a selection after Clear.
        /// A key that matches nothing selects the default (null, null) pair, which is not in the
        /// list, so nothing ends up selected. Passing a null display member makes items show
        /// through ToString as "[key, value]". A successful selection raises SelectedIndexChanged.
        /// </summary>
        private void FillComboBox(
                    ComboBox i_cbComboBox
                    , KeyValuePair<string, string>[] i_aItems
                    , string i_sKeySelected
                    , string i_sDisplayMember = "Value") {

            KeyValuePair<string, string> l_SelectedPair = default(KeyValuePair<string, string>);

            i_cbComboBox.Items.Clear();

            i_cbComboBox.DisplayMember = i_sDisplayMember;

            foreach(KeyValuePair<string, string> l_pair in i_aItems) {
                i_cbComboBox.Items.Add(l_pair);
                if(i_sKeySelected != null && i_sKeySelected == l_pair.Key)
                    l_SelectedPair = l_pair;
            }

            if(i_sKeySelected != null)
                i_cbComboBox.SelectedItem = l_SelectedPair;
        }
        /// <summary>
        /// Enum variant of FillComboBox. It always assigns SelectedItem; when no pair matches, the
        /// default pair is not among the items and nothing is selected, so the matching Read method
        /// returns its fallback.
        /// </summary>
        private void FillComboBox(
                    ComboBox i_cbComboBox
                    , KeyValuePair<eRegisterType, string>[] i_aItems
                    , eRegisterType i_eKeySelected) {

            KeyValuePair<eRegisterType, string> l_SelectedPair = default(KeyValuePair<eRegisterType, string>);

            i_cbComboBox.Items.Clear();

            i_cbComboBox.DisplayMember = "Value";
            i_cbComboBox.ValueMember = "Key";

            foreach(KeyValuePair<eRegisterType, string> l_pair in i_aItems) {
                i_cbComboBox.Items.Add(l_pair);
                if(i_eKeySelected == l_pair.Key)
                    l_SelectedPair = l_pair;
            }
            i_cbComboBox.SelectedItem = l_SelectedPair;
        }

        /// <summary>
        /// Same pattern for the SQL login type. Its selection raises
        /// cbSQL_Login_SelectedIndexChanged.
        /// </summary>
        private void FillComboBox(
                    ComboBox i_cbComboBox
                    , KeyValuePair<eSQL_Login, string>[] i_aItems
                    , eSQL_Login i_eKeySelected) {

            KeyValuePair<eSQL_Login, string> l_SelectedPair = default(KeyValuePair<eSQL_Login, string>);

            i_cbComboBox.Items.Clear();

            i_cbComboBox.DisplayMember = "Value";
            i_cbComboBox.ValueMember = "Key";

            foreach(KeyValuePair<eSQL_Login, string> l_pair in i_aItems) {
                i_cbComboBox.Items.Add(l_pair);
                if(i_eKeySelected == l_pair.Key)
                    l_SelectedPair = l_pair;
            }
            i_cbComboBox.SelectedItem = l_SelectedPair;
        }

        /// <summary>
        /// Same pattern for the text-source choices. Info and Ingredients receive the six-entry
        /// list, the article name the four-entry list.
        /// </summary>
        private void FillComboBox(
                    ComboBox i_cbComboBox
                    , KeyValuePair<eLexwareText, string>[] i_aItems
                    , eLexwareText i_eKeySelected) {

            KeyValuePair<eLexwareText, string> l_SelectedPair = default(KeyValuePair<eLexwareText, string>);

            i_cbComboBox.Items.Clear();

            i_cbComboBox.DisplayMember = "Value";
            i_cbComboBox.ValueMember = "Key";

            foreach(KeyValuePair<eLexwareText, string> l_pair in i_aItems) {
                i_cbComboBox.Items.Add(l_pair);
                if(i_eKeySelected == l_pair.Key)
                    l_SelectedPair = l_pair;
            }
            i_cbComboBox.SelectedItem = l_SelectedPair;
        }

        /// <summary>
        /// Returns "" rather than null when nothing is selected, so config keys written through it
        /// never become null. ReadComboBoxKV behaves differently.
        /// </summary>
        private string ReadComboBoxString(ComboBox i_cbComboBox) {
            object so = i_cbComboBox.SelectedItem;
            if(so == null)
                return "";
            KeyValuePair<string, string> kv = (KeyValuePair<string, string>)so;
            return kv.Key;
        }
        private string ReadLexwareRegisterID(TextBox i_tbTextBox) {
            return i_tbTextBox.Text;
        }
        /// <summary>
        /// Returns a (null, null) pair when nothing is selected, so the terminal and custom-field
        /// settings are stored as null in that case.
        /// </summary>
        private KeyValuePair<string, string> ReadComboBoxKV(ComboBox i_cbComboBox) {
            object so = i_cbComboBox.SelectedItem;
            if(so == null)
                return new KeyValuePair<string, string>(null, null);
            KeyValuePair<string, string> kv = (KeyValuePair<string, string>)so;
            return kv;
        }
        /// <summary>
        /// Fallback is Possoft when nothing is selected, which also sets the register type used by
        /// SetDBConn_GS.
        /// </summary>
        private eRegisterType ReadComboBox_RT(ComboBox i_cbComboBox) {
            object so = i_cbComboBox.SelectedItem;
            if(so == null)
                return eRegisterType.Possoft;
            KeyValuePair<eRegisterType, string> kv =
                (KeyValuePair<eRegisterType, string>)so;
            return kv.Key;
        }

        /// <summary>
        /// Fallback is Windows authentication when nothing is selected.
        /// </summary>
        private eSQL_Login ReadComboBox_SL(ComboBox i_cbComboBox) {
            object so = i_cbComboBox.SelectedItem;
            if(so == null)
                return eSQL_Login.Win;
            KeyValuePair<eSQL_Login, string> kv =
                (KeyValuePair<eSQL_Login, string>)so;
            return kv.Key;
        }

        /// <summary>
        /// Fallback is eLt_Txt_Bez1k when nothing is selected, for example when a stored value was
        /// not among the entries.
        /// </summary>
        private eLexwareText ReadComboBox_LT(ComboBox i_cbComboBox) {
            object so = i_cbComboBox.SelectedItem;
            if(so == null)
                return eLexwareText.eLt_Txt_Bez1k;
            KeyValuePair<eLexwareText, string> kv =
                (KeyValuePair<eLexwareText, string>)so;
            return kv.Key;
        }

        /// <summary>
        /// Saves the dialog. First it checks the company label, connects to the register database,
        /// compares identifiers and requires a terminal; each failed check shows a message and
        /// returns before m_rConfig is touched. Then every control is copied into m_rConfig and
        /// written.
        /// </summary>
        private void bOk_Click(object sender, EventArgs e) {
            // The label holds the identifier set by Shown or by bRgCompany_Click. An empty label
            // means "Firma setzen" was never pressed.
            string l_sCompFull = lRgCompany.Text.Trim();
            if(l_sCompFull == null || l_sCompFull == "") {
                DlgMessageBox.Msg.ShowInfo("Noch keine Firma/Belegnummernkreis gesetzt.\n\n"
                    + "Drücken Sie vor dem Speichern zuerst 'Firma setzen', um den Belegnummernkreis der Fremdbelege der Kassenfirma (" + l_sCompFull + ") in Lexware zu eröffnen.\nSpätere Änderungen sind nur in Ausnahmefällen erlaubt, jedoch z.B. beim Wechsel des Mandanten der Kassensoftware unbedingt nötig. Bei Fragen hierzu kontaktieren Sie tornerel.");
                return;
            }
            eRegisterType l_eRt;
            // The connection is built from the current text boxes, not from the saved settings. On
            // failure SetDBConn_GS has already shown the error.
            if(!SetDBConn_GS(out l_eRt))
                return;
            string l_sCompGS = xPOS_GS.GetCompanyIdentifier();
            // The stored identifier must equal the one the register database reports now. Example:
            // stored "A", database "B" means an error, nothing is saved, and the user is pointed
            // to "Firma setzen".
            if(l_sCompFull != l_sCompGS) {
                DlgMessageBox.Msg.ShowError("Die Firma der Kasse stimmt nicht mit dem Belegnummernkreis von Lx2Kasse überein!\n\n"
                    + "alt: " + l_sCompFull
                    + "\nneu: " + l_sCompGS
                    + "\n\nHinweis: Nach der Ersteinrichtung von Lx2Kasse darf das Feld 'Firma' in den Firmeneinstellungen der Kassensoftware nicht nachträglich manuell verändert werden."
                    + "\nIn allen anderen Fällen wählen wählen Sie nun 'Firma setzen' (es werden dann weitere Hinweise angezeigt).",
                    this);

                return;
            }

            // A terminal must be chosen. The single preloaded entry from Shown is enough.
            if(cbTerminal.SelectedItem == null) {
                DlgMessageBox.Msg.ShowError("Sie müssen für diese Kasse ein Terminal der Kassensoftware auswählen!", this);
                return;
            }

            // The licence checks only show a message; saving continues after either error.
            if(!Program.VerifyLicense()) {
                DlgMessageBox.Msg.ShowError("Lizenz ungültig!", this);
            } else if(!Program.VerifyFeatures()) {
                DlgMessageBox.Msg.ShowError("Lizenz ungenügend!", this);
            }

            // '1' Datenbank Benutzer
            m_rConfig.m_sLx_DbLoginPassword = m_sDbLoginPassword;
            // The cached credentials from the login and user dialogs are handed to the config
            // exactly as held in the fields.
            m_rConfig.m_sLx_DbUserName = m_sDbUserName;
            m_rConfig.m_sLx_DbUserPassword = m_sDbUserPassword;

            // '2'
            m_rConfig.m_sLx_RegisterId = ReadLexwareRegisterID(tbLx_LexwareRegisterID);

            // '3'
            if(chLx_ArticleGroups.Checked) {
                // "0" stands for all article groups.
                m_rConfig.m_sLx_ArticleGroups = "0";
            } else {
                // An unchecked box with no real selection ("" or "0") is stored as null, so it is
                // not saved as "0", which would mean all groups.
                if(m_sArticleGroups == "" || m_sArticleGroups == "0")
                    m_sArticleGroups = null;
                m_rConfig.m_sLx_ArticleGroups = m_sArticleGroups;
            }

            //!! 5 6
            //!! Pfandartikel + Pfandartikel Freifeld

            object pfandart = lLx_DepositArticle.Tag;
            // A null Tag means the label was reset or never set, so the deposit article is stored
            // as null.
            if(pfandart != null) {
                KeyValuePair<string, string> kvPfand = (KeyValuePair<string, string>)pfandart;
                m_rConfig.m_sLx_Deposit = kvPfand.Key;
            } else {
                m_rConfig.m_sLx_Deposit = null;
            }

            // With no field selected the pair is (null, null), so both number and name are stored
            // as null.
            KeyValuePair<string, string> kvPfCNo = ReadComboBoxKV(cbLx_DepositCustomField);
            m_rConfig.m_sLx_DepositCustFieldNo = kvPfCNo.Key;
            m_rConfig.m_sLx_DepositCustFieldName = kvPfCNo.Value;

            pfandart = lLx_DepositBackArticle.Tag;
            if(pfandart != null) {
                KeyValuePair<string, string> kvPfand = (KeyValuePair<string, string>)pfandart;
                m_rConfig.m_sLx_DepositBack = kvPfand.Key;
            } else {
                m_rConfig.m_sLx_DepositBack = null;
            }

            kvPfCNo = ReadComboBoxKV(cbLx_DepositBackCustomField);
            m_rConfig.m_sLx_DepositBackCustFieldNo = kvPfCNo.Key;
            m_rConfig.m_sLx_DepositBackCustFieldName = kvPfCNo.Value;

            // Gutscheinartikel

            object gutschein = lLx_VoucherArticle.Tag;
            if(gutschein != null) {
                KeyValuePair<string, string> kvGutschein = (KeyValuePair<string, string>)gutschein;
                m_rConfig.m_sLx_Voucher = kvGutschein.Key;
            } else {
                m_rConfig.m_sLx_Voucher = null;
            }

            // The stock number becomes "" when the combo is empty or has no selection.
            m_rConfig.m_sLx_Reg_Stock_No = ReadComboBoxString(cbLx_RegStockNo);


            // The cost center is reset to "" and filled only with the licence feature, so an
            // unlicensed run clears any stored value.
            m_rConfig.m_sLx_Cost_Center = "";

            if(Program.IsFeatureActive("Kostenstelle")) {
                m_rConfig.m_sLx_Cost_Center = ReadComboBoxString(cbLx_CostCenter);
            }

            // The company and register keys are taken from the combos, each "" when nothing is
            // selected.
            m_rConfig.m_sLx_Company = ReadComboBoxString(cbLx_Company);
            m_rConfig.m_sLx_Register = ReadComboBoxString(cbLx_Register);
            m_rConfig.m_sLx_RegisterId = tbLx_LexwareRegisterID.Text;

            m_rConfig.m_bLx_ArticlesOnlyStock = chLx_ArticlesOnlyStock.Checked;
            m_rConfig.m_bLx_ArticlesDeleteInGS = chLx_ArticlesDeleteInGS.Checked;

            // The three text sources are read back, each falling back to eLt_Txt_Bez1k without a
            // selection.
            m_rConfig.m_eLx_TextName = ReadComboBox_LT(cbLx_TxArticlename);
            m_rConfig.m_eLx_TextInfo = ReadComboBox_LT(cbLx_TxInfo);
            m_rConfig.m_eLx_TextIngredients = ReadComboBox_LT(cbLx_TxIngredients);

            // Both customer options are reset to false first and set from their boxes only where
            // the licence features allow.
            m_rConfig.m_bLx_Cust_MatchcodeInReceipt = false;
            m_rConfig.m_bLx_Cust_No_In_Receipt = false;
            if(Program.IsFeatureActive("Kundenimport")) {
                m_rConfig.m_bLx_Cust_MatchcodeInReceipt = chCust_MatchcodeInReceipt.Checked;

                if(Program.IsFeatureActive("Kundennummer in Beleg")) {
                    m_rConfig.m_bLx_Cust_No_In_Receipt = chCust_NoInReceipt.Checked;
                }
            }

            //5? Kasse

            m_rConfig.m_eRg_Type = ReadComboBox_RT(cbReg_Type);
            m_rConfig.m_eRg_Sql_Login = ReadComboBox_SL(cbSQL_Login);

            m_rConfig.m_sRg_Sql_Host = tbSQL_Host.Text.Trim();
            m_rConfig.m_sRg_Sql_User = tbSQL_User.Text.Trim();

            // The SQL password is kept only for SQL-Server authentication. With Windows
            // authentication it is stored as null.
            if(m_rConfig.m_eRg_Sql_Login == eSQL_Login.SQL) {
                m_rConfig.m_sRg_Sql_Password = tbSQL_Pass.Text.Trim();
            } else {
                m_rConfig.m_sRg_Sql_Password = null;
            }

            // '5b'
            // Auswahl Terminal

            KeyValuePair<string, string> kvTerminal = ReadComboBoxKV(cbTerminal);
            // The terminal key and name come as a pair from the combo, or both null when nothing
            // is selected.
            m_rConfig.m_sRg_Terminal_No = kvTerminal.Key;
            m_rConfig.m_sRg_Terminal_Name = kvTerminal.Value;

            // '5bc'
            // Preisspalte wählbar stellen

            m_rConfig.m_bRg_Prices_Zero_Defgh = chPriceZero_DEFGH.Checked;

            // '5c'
            // Button-Belegung automatisch übernehmen?

            m_rConfig.m_bRg_Btn_Setting_Auto = chBtnAuto.Checked;
            // The button-setting checkboxes are copied back as they are, whether or not chBtnSort
            // is enabled.
            m_rConfig.m_bRg_Btn_Setting_Sort = chBtnSort.Checked;
            m_rConfig.m_bRg_Btn_Subcat_Sort = chBtnSubCatSort.Checked;
            m_rConfig.m_bRg_Btn_Subcat_Del_Empty = chBtnDelEmpty.Checked;

            // '5d'
            // Inaktive Angelegt?

            m_rConfig.m_bRg_Art_Inactive = chArticlesCreateInactives.Checked;
            // The inactive and balloon-tip options are copied back unchanged.
            m_rConfig.m_bRg_Cust_Inactive = chCustomersCreateInactive.Checked;
            m_rConfig.m_bRg_Balloon_Tips_Hide = chBalloonTipsHide.Checked;

            // Payment modes are cleared first and set only with the licence feature, so without it
            // an empty mapping is stored.
            m_rConfig.SetPaymentModes(null);

            if(Program.IsFeatureActive("Zahlungsarten zuordnen")) {
                m_rConfig.SetPaymentModes(m_dcPaymentModes);
            }

            // The company identifier from the label, set by Shown or bRgCompany_Click, is stored
            // last.
            m_rConfig.m_sRg_Company = l_sCompFull;

            string l_sRes;
            // When writing fails, a returned message is shown first. Without one, a missing
            // administrator role is reported, and otherwise an unknown error. On success both
            // change flags are cleared before Close, so FormClosing does not ask about discarding.
            if(!m_rConfig.Write(out l_sRes)) {
                if(l_sRes != null) {
                    DlgMessageBox.Msg.ShowError(l_sRes, this);
                } else if(!(new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator)))
                    DlgMessageBox.Msg.ShowError("Sie müssen das Programm als Administrator ausführen, um Änderungen zu speichern.", this);
                else
                    DlgMessageBox.Msg.ShowError("Unbekannter Fehler beim Speichern.", this);
            } else {

                m_bDbLoginPwChanged = false;
                m_bDbUserChanged = false;

                this.Close();
            }
        }

        /// <summary>
        /// Close runs fConfig_FormClosing, which asks before discarding changed credentials.
        /// </summary>
        private void bCancel_Click(object sender, EventArgs e) {
            this.Close();
        }

        /// <summary>
        /// Reruns the whole load, dropping unsaved edits in the controls. The cached credentials
        /// are reloaded from the config because no reset is pending, but the change flags keep
        /// their values.
        /// </summary>
        private void bReset_Click(object sender, EventArgs e) {
            fConfig_Shown(null, null);
        }

        /// <summary>
        /// The group selection button is usable only when "Alle" is unchecked.
        /// </summary>
        private void chArticleGroups_CheckedChanged(object sender, EventArgs e) {
            CheckBox l_cbSrc = chLx_ArticleGroups;
            bLx_ArticleGroups.Enabled = !l_cbSrc.Checked;
        }

        /// <summary>
        /// Sorting can be chosen only while automatic button setting is on.
        /// </summary>
        private void chBtnAuto_CheckedChanged(object sender, EventArgs e) {
            bool l_bChecked = chBtnAuto.Checked;
            chBtnSort.Enabled = l_bChecked;
        }

        /// <summary>
        /// Opens the group dialog with the working copy. Only OK replaces m_sArticleGroups;
        /// cancelling keeps the earlier selection.
        /// </summary>
        private void bArticleGroups_Click(object sender, EventArgs e) {
            fConfigArticleGroups l_dlg = new fConfigArticleGroups();
            l_dlg.StartPosition = FormStartPosition.Manual;
            l_dlg.Location = this.Location;

            l_dlg.SetGroupSettings(m_sArticleGroups);

            if(l_dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK) {
                m_sArticleGroups = l_dlg.GetGroupSettings();
            }
        }

        /// <summary>
        /// User and password boxes are enabled only for SQL-Server authentication. FillComboBox in
        /// Shown also raises this event.
        /// </summary>
        private void cbSQL_Login_SelectedIndexChanged(object sender, EventArgs e) {
            object so = ((ComboBox)sender).SelectedItem;
            if(so == null)
                return;
            KeyValuePair<eSQL_Login, string> kvSqlT = (KeyValuePair<eSQL_Login, string>)so;
            bool l_bUse = kvSqlT.Key == eSQL_Login.SQL;
            tbSQL_User.Enabled = l_bUse;
            tbSQL_Pass.Enabled = l_bUse;
        }

        /// <summary>
        /// A key of "" from the search dialog means nothing was picked, so the label and its Tag
        /// keep their earlier article.
        /// </summary>
        private void bDepositSearch_Click(object sender, EventArgs e) {
            fSearchArticle l_dlg = new fSearchArticle(true);
            l_dlg.StartPosition = FormStartPosition.Manual;
            l_dlg.Location = this.Location;

            if(l_dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK) {
                if(l_dlg.m_kvArticle.Key != "") {
                    lLx_DepositArticle.Text = l_dlg.m_kvArticle.ToString();
                    lLx_DepositArticle.Tag = l_dlg.m_kvArticle;
                }
            }
        }

        /// <summary>
        /// Same selection flow for the return-deposit article.
        /// </summary>
        private void bLx_DepositBackSearch_Click(object sender, EventArgs e) {
            fSearchArticle l_dlg = new fSearchArticle(true);
            l_dlg.StartPosition = FormStartPosition.Manual;
            l_dlg.Location = this.Location;

            if(l_dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK) {
                if(l_dlg.m_kvArticle.Key != "") {
                    lLx_DepositBackArticle.Text = l_dlg.m_kvArticle.ToString();
                    lLx_DepositBackArticle.Tag = l_dlg.m_kvArticle;
                }
            }
        }

        /// <summary>
        /// Same selection flow for the voucher article.
        /// </summary>
        private void bVoucherSearch_Click(object sender, EventArgs e) {
            fSearchArticle l_dlg = new fSearchArticle(true);
            l_dlg.StartPosition = FormStartPosition.Manual;
            l_dlg.Location = this.Location;

            if(l_dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK) {
                if(l_dlg.m_kvArticle.Key != "") {
                    lLx_VoucherArticle.Text = l_dlg.m_kvArticle.ToString();
                    lLx_VoucherArticle.Tag = l_dlg.m_kvArticle;
                }
            }
        }

        /// <summary>
        /// Clears the Tag, so bOk_Click stores the deposit article as null.
        /// </summary>
        private void bLx_DepositArt_Reset_Click(object sender, EventArgs e) {
            ResetLabel(lLx_DepositArticle);
         }

        /// <summary>
        /// Clears the Tag of the return-deposit label, so it is stored as null.
        /// </summary>
        private void bLx_DepositBackArt_Reset_Click(object sender, EventArgs e) {
            ResetLabel(lLx_DepositBackArticle);
        }

        /// <summary>
        /// Clears the Tag of the voucher label, so it is stored as null.
        /// </summary>
        private void bLx_Voucher_Reset_Click(object sender, EventArgs e) {
            ResetLabel(lLx_VoucherArticle);

        }

        /// <summary>
        /// Sets the register company identifier and starting receipt number in m_rConfig; they are
        /// written only by a later Ok. The steps are: connect, confirm, align company names,
        /// compare with the stored identifier, count receipts already imported, decide whether to
        /// update, then find the starting receipt ID.
        /// </summary>
        private void bRgCompany_Click(object sender, EventArgs e) {
            eRegisterType l_eRt;
            if(!SetDBConn_GS(out l_eRt))
                return;

            DialogResult l_resBtn = MessageBox.Show("Fortsetzen kann zu Problemen mit der Synchronisation nach Lexware führen (u.U. doppelte/fehlende Belege)."
                + "\nBei Fragen kontaktieren Sie zuerst den Produktsupport.\n\nFortfahren?"
                , "Warnung", MessageBoxButtons.YesNo);
            if(l_resBtn == System.Windows.Forms.DialogResult.No)
                return;


            // If the two company names differ, the user may copy the accounting name into the
            // register database. Answering No keeps both names unchanged.
            string l_sLxComp = xLx.LxGetCompanyName();
            string l_sGsComp = xPOS_GS.GetCompanyName();
            if(l_sLxComp != l_sGsComp) {
                l_resBtn = MessageBox.Show("Die Mandantennamen von Lexware und der Kassensoftware stimmen nicht überein!"
                    + "\nDiese sollten normalweise gleich sein, um einen eindeutigen Präfix für den Belegnummernkreis zu erhalten."
                    + "\n\nMandant Lexware: '"
                    + l_sLxComp + "'" + "\nMandant Kassensoftware: '" + l_sGsComp + "'"
                    + "\n\nMandantenname aus Lexware in die Kassensoftware übernehmen?\n(Dieser darf danach nicht mehr verändert werden)"
                , "Warnung", MessageBoxButtons.YesNo);
                if(l_resBtn == System.Windows.Forms.DialogResult.Yes) {
                    xPOS_GS.UpdateCompanyName(l_sLxComp);
                }
            }


            // The cache is cleared so the identifier below is read after any rename just made.
            xPOS_GS.ClearCache();

            string l_sCompGS = xPOS_GS.GetCompanyIdentifier();
            // The stored name is looked up for the chosen register type, so each register type
            // keeps its own identifier.
            string l_sCompConfig = m_rConfig.GetCompanyNameByType(l_eRt);


            bool l_bUpdateCompany = false;

            DlgMessageBox.Msg.ShowInfo("Es dürfen nun bis zum Speichern der Änderungen keine neuen Belege erzeugt/kassiert werden!"
                + "\nAlle bisherig kassierten Belege müssen bereits nach Lexware übertragen worden sein!"
                + "\nBei mehreren Firmen/Instanzen der Kassensoftware muss jede Firma einen eigenen Belegnummernkreis erhalten (per Feld 'Firma')."
                + "\n\nEine Datensicherung des Lexware-Mandanten und der Kassensoftware sollte vorher angefertigt worden sein.");

            // No stored name counts as Yes without asking. A different name asks the user. An
            // equal name goes to the else branch, which always updates.
            if(l_sCompConfig == null || l_sCompConfig != l_sCompGS) {
                l_resBtn = System.Windows.Forms.DialogResult.No;

                if(l_sCompConfig == null) {
                    l_resBtn = System.Windows.Forms.DialogResult.Yes;

                } else if(l_sCompConfig != l_sCompGS) {
                    l_resBtn = MessageBox.Show("Firma/Mandant der Kassensoftware wurde möglicherweise umbenannt. Beim Übernehmen kann der Nummernkreis der bisherigen Fremdbelege verloren gehen!"
                    + "\n\nMandant alt: " + l_sCompConfig
                    + "\nnMandant neu: " + l_sCompGS
                    + "\nNeuen Mandanten übernehmen?\n(Kassenbelege in Lexware werden dann nach Hinweisen auf Lx2Kasse geprüft)",
                    "Warnung", MessageBoxButtons.YesNo);
                }

                if(l_resBtn == System.Windows.Forms.DialogResult.Yes) {

                    // A negative count signals an error. The second count is added only if the
                    // first one is not negative. Example: 3 + 2 gives 5, while -1 stays -1 and
                    // leads to the error path.
                    int l_iLx1 = xLx.ReceiptGetCountForeign(l_sCompGS, false);
                    if(l_iLx1 >= 0) {
                        l_iLx1 += xLx.ReceiptGetCountForeign(l_sCompGS, true);
                    }

                    // Same error handling for the count of receipts that probably came from this
                    // tool.
                    int l_iLxP = xLx.ReceiptGetCountProbablyForeign(false);
                    if(l_iLxP >= 0) {
                        l_iLxP += xLx.ReceiptGetCountProbablyForeign(true);
                    }

                    string l_sInfo = null;

                    if(l_iLx1 < 0 || l_iLxP < 0) {
                        l_sInfo = "Es ist ein Fehler aufgetreten.";
                    } else if(l_iLx1 == 0) {
                        l_sInfo = ("Noch keine Belege dieser Firma (" + l_sCompGS + ") im Lexware-Mandanten gefunden.");

                        if(l_iLxP == 0) {
                            l_sInfo += "\nEs sind vermutlich keine Probleme zu erwarten.";
                        } else {
                            l_sInfo += "\nEs wurden (vermutlich durch Lx2Kasse) bereits importierte Belege gefunden.";
                        }
                    } else {
                        l_sInfo = ("Es wurden Belege dieser Firma (" + l_sCompGS + ")  im Lexware-Mandanten gefunden.");
                    }

                    if(l_sInfo != null)
                        DlgMessageBox.Msg.ShowInfo("Vermutliche Anzahl gefundener Fremdbelege in Lexware\n\n" + l_sCompGS + ": " + l_iLx1
                            + "\nLx2Kasse gesamt: " + l_iLxP + "\n\n" + l_sInfo);

                    // After an error the summary has already been shown, and the method returns
                    // without changing anything.
                    if(l_iLx1 < 0 || l_iLxP < 0) {
                        return;
                    }

                    // With no receipts for this company, the update happens directly when no
                    // probable ones exist either, and otherwise only after confirmation. With
                    // existing receipts, the user confirms after the counts are compared.
                    if(l_iLx1 == 0) {
                        if(l_iLxP > 0) {
                            if(MessageBox.Show("Achtung es wurden bestehende Kassenbelege erkannt, dadurch entstehen eventuell Inkonsistenzen (Firma in der Kassensoftware darf nicht nachträglich umbenannt worden sein)"
                            + "\n\nNeue Firma (" + l_sCompGS + ") übernehmen ?\n(Präfix zur Mandantenerkennung im Lexware Feld Bestellnr. ändert sich zukünftig)",
                                "Frage", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                                l_bUpdateCompany = true;
                        } else {
                            l_bUpdateCompany = true;
                        }
                    } else {

                        int l_iGs = xPOS_GS.GetReceiptMaxID();

                        l_sInfo = "[Alle Angaben unter der Voraussetzung, dass keine Firma in der Kassensoftware manuell umbenannt wurde]";

                        // The imported count is compared with the register's highest receipt ID.
                        // Example: 120 imported and a maximum ID of 120 gives the "equal" message.
                        if(l_iLx1 == l_iGs)
                            l_sInfo += "\n\nAnzahl der Belege ist gleich.\nnEs werden vermutlich beim Import keine Belege fehlen.";
                        else
                            l_sInfo += "\n\nAnzahl der Belege ist unterschiedlich.\nEs werden vermutlich beim Import Belege fehlen!\n\nEine manuelle Korrektur durch den Produktsupport ist möglich.";

                        DlgMessageBox.Msg.ShowInfo("Anzahl gefundener Fremdbelege in Lexware\n\n" + l_sCompGS + ": " + l_iLx1
                             + "\nKassensoftware: " + l_iGs
                             + "\n\n" + l_sInfo);

                        if(MessageBox.Show("Es wurden bereits importierte Belege dieser Firma ("
                            + l_sCompGS + ") im Lexware-Mandaten gefunden. Import startet ab letzter Beleg Nr.: "
                                + l_iGs + ".\n\nSind dies alle Belege?",
                            "Frage", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes) {

                            l_bUpdateCompany = true;
                        }
                    }
                }
            } else {
                DlgMessageBox.Msg.ShowInfo("Firma hat sich nicht geändert: "
                    + l_sCompGS + "\n\nNeue Startbelegnummer wird nun übernommen (auf den aktuellen Stand erhöht).");
                // An unchanged company still updates, which raises the starting receipt number to
                // the current state.
                l_bUpdateCompany = true;
            }


            if(l_bUpdateCompany) {
                // -1 marks an error. A receipt count of 0 gives a start of 0, a positive count
                // gives the maximum ID, and a negative count keeps -1 and aborts.
                int l_iGsBelegIdMax = -1;

                int l_iGsBelegCount = xPOS_GS.GetReceiptCount();
                if(l_iGsBelegCount == 0) {
                    l_iGsBelegIdMax = 0;
                } else if(l_iGsBelegCount > 0) {
                    l_iGsBelegIdMax = xPOS_GS.GetReceiptMaxID();
                }

                if(l_iGsBelegIdMax == -1) {
                    DlgMessageBox.Msg.ShowError("Abbruch.\n\nBeim Ermitteln der Belegnummer ist ein Fehler aufgetreten!", this);
                    return;
                }

                // Only m_rConfig changes here. The label is updated as well, so the identifier
                // check in bOk_Click compares against the new value.
                m_rConfig.SetCompanyNameByType(l_eRt, l_sCompGS);
                m_rConfig.SetCompanyIdByType(l_eRt, l_iGsBelegIdMax);

                lRgCompany.Text = l_sCompGS;

                DlgMessageBox.Msg.ShowInfo("Nach dem Speichern wird nun die Mandantenkennung: '" + l_sCompGS
                    + "'\nund Startbelegnummer: " + l_iGsBelegIdMax + "\nübernommen!"
                    + "\nNur nachfolgende Belege werden nach Lexware exportiert."
                    + "\nBisherige Datensicherungen dürfen danach nicht mehr zurückgesichert werden!"
                    +"\n\nBei Änderungswünschen zur Startbelegnummer wenden Sie sich an den Produktsupport, bevor Sie mit dem Kassieren fortfahren.");
            }

        }

        /// <summary>
        /// Loads all terminals on the first drop-down. More than one item means they were already
        /// loaded, since Shown adds just one. If the register database has a single terminal, every
        /// drop-down reloads the list.
        /// </summary>
        private void cbTerminal_DropDown(object sender, EventArgs e) {
            var cb = ((ComboBox)sender);
            if(cb.Items.Count > 1)
                return;
            eRegisterType l_eRt;
            if(!SetDBConn_GS(out l_eRt))
                return;


            KeyValuePair<string, string>[] l_aTerminals = xPOS_GS.TerminalsGetAllID_Names();
            // The stored terminal number is reselected in the full list, so the preloaded choice
            // stays selected after loading.
            FillComboBox(cb, l_aTerminals, m_rConfig.m_sRg_Terminal_No, null);
        }

        /// <summary>
        /// The full list of article custom fields is loaded on the first drop-down, with the same
        /// more-than-one-item check. No register connection is needed, because the accounting
        /// company is already open.
        /// </summary>
        private void cbLx_DepositCustomField_DropDown(object sender, EventArgs e) {
            var cb = ((ComboBox)sender);
            if(cb.Items.Count > 1)
                return;

            KeyValuePair<string, string>[] l_aArtField = xLx.GetCustomFieldsArticle();

            FillComboBox(cb, l_aArtField, m_rConfig.m_sLx_DepositCustFieldNo, null);
        }

        /// <summary>
        /// Same lazy loading for the return-deposit custom field.
        /// </summary>
        private void cbLx_DepositBackCustomField_DropDown(object sender, EventArgs e) {
            var cb = ((ComboBox)sender);
            if(cb.Items.Count > 1)
                return;

            KeyValuePair<string, string>[] l_aArtField = xLx.GetCustomFieldsArticle();

            FillComboBox(cb, l_aArtField, m_rConfig.m_sLx_DepositBackCustFieldNo, null);
        }

        /// <summary>
        /// A null selection makes ReadComboBoxKV return (null, null), so the field is stored as
        /// null on Ok.
        /// </summary>
        private void bLx_DepositRemove_Click(object sender, EventArgs e) {
            cbLx_DepositCustomField.SelectedItem = null;
        }

        /// <summary>
        /// Same clearing for the return-deposit custom field.
        /// </summary>
        private void bLx_DepositBackRemove_Click(object sender, EventArgs e) {
            cbLx_DepositBackCustomField.SelectedItem = null;
        }

        /// <summary>
        /// Builds the register database connection from the current, unsaved text boxes and combos;
        /// only the extra parameters come from the config. It then checks that the database is
        /// alive and clears its cache. Any exception shows a message and returns false. The out
        /// value is set even when the method fails.
        /// </summary>
        private bool SetDBConn_GS(out eRegisterType o_eRegisterType) {
            o_eRegisterType = ReadComboBox_RT(cbReg_Type);

            try {
                SQLConnData.Set(m_rConfig.m_sRg_Sql_Params,
                                             tbSQL_Host.Text.Trim(),
                                             o_eRegisterType,
                                             ReadComboBox_SL(cbSQL_Login),
                                             tbSQL_User.Text.Trim(),
                                             tbSQL_Pass.Text.Trim());

            } catch(Exception exc) {
                DlgMessageBox.Msg.ShowError(exc.Message, this);
                return false;
            }

            try {
                xPOS_GS.GsIsDBAlive();
            } catch(Exception exc) {
                DlgMessageBox.Msg.ShowError(exc.Message, this);
                return false;
            }

            xPOS_GS.ClearCache();
            return true;
        }

        /// <summary>
        /// Opens the admin window without blocking and passes this form to it. This form stays
        /// usable meanwhile.
        /// </summary>
        private void bAdmin_Click(object sender, EventArgs e) {
            fAdmin l_dlg = new fAdmin(this);

            l_dlg.StartPosition = FormStartPosition.Manual;
            l_dlg.Location = this.Location;
            l_dlg.Show();
        }

        private void bLicense_Click(object sender, EventArgs e) {
            Xlicense.Xlicense.ShowLicenseDialog(this);
        }

        /// <summary>
        /// The feature is checked again even though the button is enabled only with it. Both
        /// payment-mode lists are fetched after connecting, and OK replaces the mapping kept for
        /// saving.
        /// </summary>
        private void bPaymentModes_Click(object sender, EventArgs e) {
            if(!Program.IsFeatureActive("Zahlungsarten zuordnen"))
                return;

            eRegisterType l_eRt;
            if(!SetDBConn_GS(out l_eRt))
                return;


            KeyValuePair<string, string>[] aKvGS = xPOS_GS.PaymentModesGetAll();
            KeyValuePair<string, string>[] aKvLx = xLx.PaymentModesGetAll();

            fPaymentModes l_dlg = new fPaymentModes();
            l_dlg.StartPosition = FormStartPosition.Manual;
            l_dlg.Location = this.Location;

            l_dlg._SetChoiceData(aKvGS, aKvLx);
            l_dlg._SetPaymentModes(m_dcPaymentModes);

            if(l_dlg.ShowDialog(this) == DialogResult.OK) {
                m_dcPaymentModes = l_dlg._GetPaymentModes();
            }
        }

        private void tlpLexware_Paint(object sender, PaintEventArgs e) {

        }

        /// <summary>
        /// If credentials changed and were not saved, closing asks first. No cancels the close,
        /// including closes started by error paths in Shown.
        /// </summary>
        private void fConfig_FormClosing(object sender, FormClosingEventArgs e) {
            if(m_bDbLoginPwChanged || m_bDbUserChanged) {
                if(MessageBox.Show("Datenbankbenutzer und/oder Kennwörter wurden geändert." + 
                    "\n\nUngespeicherte Änderungen verwerfen?"
                    ,"Nachfrage", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No) {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Clears all cached credentials, marks them changed, resets the stored ones in xLx and
        /// sets the reset flag. It then reruns Shown, which keeps the nulls, so the login and user
        /// dialogs ask again. The config keeps the old values until Ok writes the nulls.
        /// </summary>
        private void bDeleteDbLogin_Click(object sender, EventArgs e) {
            m_bDbLoginPwChanged = m_bDbUserChanged = true;
            m_sDbLoginPassword = m_sDbUserName = m_sDbUserPassword = null;

            xLx.LxResetDbCredentials();

            m_bDbResetCredentials = true;
            fConfig_Shown(null, null);
        }
    }
}
