namespace POS_Lx
{
    partial class fConfig
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fConfig));
            this.pbTornerel = new System.Windows.Forms.PictureBox();
            this.bOk = new System.Windows.Forms.Button();
            this.bCancel = new System.Windows.Forms.Button();
            this.bReset = new System.Windows.Forms.Button();
            this.pButtons = new System.Windows.Forms.Panel();
            this.bAdmin = new System.Windows.Forms.Button();
            this.tlpRegister = new System.Windows.Forms.TableLayoutPanel();
            this.chPriceZero_DEFGH = new System.Windows.Forms.CheckBox();
            this.lPricesDEF = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.chBalloonTipsHide = new System.Windows.Forms.CheckBox();
            this.lPaymentModes = new System.Windows.Forms.Label();
            this.lInactives = new System.Windows.Forms.Label();
            this.lButtonGroups = new System.Windows.Forms.Label();
            this.lBtnSetting = new System.Windows.Forms.Label();
            this.cbTerminal = new System.Windows.Forms.ComboBox();
            this.lTerminal = new System.Windows.Forms.Label();
            this.pNumberRange = new System.Windows.Forms.Panel();
            this.lRgCompany = new System.Windows.Forms.Label();
            this.bRgCompany = new System.Windows.Forms.Button();
            this.lSQL_Company = new System.Windows.Forms.Label();
            this.cbSQL_Login = new System.Windows.Forms.ComboBox();
            this.lSQL_Login = new System.Windows.Forms.Label();
            this.lReg_Type = new System.Windows.Forms.Label();
            this.tbSQL_Pass = new System.Windows.Forms.TextBox();
            this.lSQL_Pass = new System.Windows.Forms.Label();
            this.tbSQL_User = new System.Windows.Forms.TextBox();
            this.lSQL_User = new System.Windows.Forms.Label();
            this.lSQL_Host = new System.Windows.Forms.Label();
            this.tbSQL_Host = new System.Windows.Forms.TextBox();
            this.cbReg_Type = new System.Windows.Forms.ComboBox();
            this.pRg_BtnSetting = new System.Windows.Forms.Panel();
            this.chBtnSort = new System.Windows.Forms.CheckBox();
            this.chBtnAuto = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.chBtnSubCatSort = new System.Windows.Forms.CheckBox();
            this.chBtnDelEmpty = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chCustomersCreateInactive = new System.Windows.Forms.CheckBox();
            this.chArticlesCreateInactives = new System.Windows.Forms.CheckBox();
            this.pPaymentModes = new System.Windows.Forms.Panel();
            this.bPaymentModes = new System.Windows.Forms.Button();
            this.lBalloonTips = new System.Windows.Forms.Label();
            this.tlpLexware = new System.Windows.Forms.TableLayoutPanel();
            this.tbLx_LexwareRegisterID = new System.Windows.Forms.TextBox();
            this.cbLx_CostCenter = new System.Windows.Forms.ComboBox();
            this.cbLx_RegStockNo = new System.Windows.Forms.ComboBox();
            this.pDepositBackCustomField = new System.Windows.Forms.Panel();
            this.bLx_DepositBackCF_Reset = new System.Windows.Forms.Button();
            this.cbLx_DepositBackCustomField = new System.Windows.Forms.ComboBox();
            this.pLx_DepositBack = new System.Windows.Forms.Panel();
            this.bLx_DepositBackArt_Reset = new System.Windows.Forms.Button();
            this.lLx_DepositBackArticle = new System.Windows.Forms.Label();
            this.bLx_DepositBackSearch = new System.Windows.Forms.Button();
            this.lLx_Company = new System.Windows.Forms.Label();
            this.cbLx_Company = new System.Windows.Forms.ComboBox();
            this.cbLx_Register = new System.Windows.Forms.ComboBox();
            this.lLx_Register = new System.Windows.Forms.Label();
            this.pLx_ArticleGroups = new System.Windows.Forms.Panel();
            this.chLx_ArticlesOnlyStock = new System.Windows.Forms.CheckBox();
            this.chLx_ArticlesDeleteInGS = new System.Windows.Forms.CheckBox();
            this.bLx_ArticleGroups = new System.Windows.Forms.Button();
            this.chLx_ArticleGroups = new System.Windows.Forms.CheckBox();
            this.pLx_Deposit = new System.Windows.Forms.Panel();
            this.bLx_DepositArt_Reset = new System.Windows.Forms.Button();
            this.lLx_DepositArticle = new System.Windows.Forms.Label();
            this.bLx_DepositSearch = new System.Windows.Forms.Button();
            this.pLxVoucher = new System.Windows.Forms.Panel();
            this.bLx_Voucher_Reset = new System.Windows.Forms.Button();
            this.lLx_VoucherArticle = new System.Windows.Forms.Label();
            this.bLx_VoucherSearch = new System.Windows.Forms.Button();
            this.cbLx_TxArticlename = new System.Windows.Forms.ComboBox();
            this.cbLx_TxInfo = new System.Windows.Forms.ComboBox();
            this.cbLx_TxIngredients = new System.Windows.Forms.ComboBox();
            this.pDepositCustomField = new System.Windows.Forms.Panel();
            this.bLx_DepositCF_Reset = new System.Windows.Forms.Button();
            this.cbLx_DepositCustomField = new System.Windows.Forms.ComboBox();
            this.pCustomers = new System.Windows.Forms.Panel();
            this.chCust_NoInReceipt = new System.Windows.Forms.CheckBox();
            this.chCust_MatchcodeInReceipt = new System.Windows.Forms.CheckBox();
            this.lLx_CostCenter = new System.Windows.Forms.Label();
            this.lLx_RegStockNo = new System.Windows.Forms.Label();
            this.lCustomers = new System.Windows.Forms.Label();
            this.lLx_Ingredients = new System.Windows.Forms.Label();
            this.lLx_Info = new System.Windows.Forms.Label();
            this.lLx_Articlename = new System.Windows.Forms.Label();
            this.lLx_Voucher = new System.Windows.Forms.Label();
            this.lLx_DepositBackCustomField = new System.Windows.Forms.Label();
            this.lLx_DepositCustomField = new System.Windows.Forms.Label();
            this.lLx_DepositBack = new System.Windows.Forms.Label();
            this.lLx_Deposit = new System.Windows.Forms.Label();
            this.lLx_ArticleGroups = new System.Windows.Forms.Label();
            this.lLx_RegisterID = new System.Windows.Forms.Label();
            this.bLicense = new System.Windows.Forms.Button();
            this.tcGroups = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.bDeleteDbLogin = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pbTornerel)).BeginInit();
            this.pButtons.SuspendLayout();
            this.tlpRegister.SuspendLayout();
            this.panel3.SuspendLayout();
            this.pNumberRange.SuspendLayout();
            this.pRg_BtnSetting.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.pPaymentModes.SuspendLayout();
            this.tlpLexware.SuspendLayout();
            this.pDepositBackCustomField.SuspendLayout();
            this.pLx_DepositBack.SuspendLayout();
            this.pLx_ArticleGroups.SuspendLayout();
            this.pLx_Deposit.SuspendLayout();
            this.pLxVoucher.SuspendLayout();
            this.pDepositCustomField.SuspendLayout();
            this.pCustomers.SuspendLayout();
            this.tcGroups.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // pbTornerel
            // 
            this.pbTornerel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbTornerel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbTornerel.BackgroundImage")));
            this.pbTornerel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pbTornerel.InitialImage = null;
            this.pbTornerel.Location = new System.Drawing.Point(12, 0);
            this.pbTornerel.Name = "pbTornerel";
            this.pbTornerel.Size = new System.Drawing.Size(478, 53);
            this.pbTornerel.TabIndex = 3;
            this.pbTornerel.TabStop = false;
            // 
            // bOk
            // 
            this.bOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bOk.Location = new System.Drawing.Point(0, 3);
            this.bOk.Name = "bOk";
            this.bOk.Size = new System.Drawing.Size(75, 23);
            this.bOk.TabIndex = 3;
            this.bOk.Text = "Ok";
            this.bOk.UseVisualStyleBackColor = true;
            this.bOk.Click += new System.EventHandler(this.bOk_Click);
            // 
            // bCancel
            // 
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(80, 3);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 23);
            this.bCancel.TabIndex = 4;
            this.bCancel.Text = "Abbrechen";
            this.bCancel.UseVisualStyleBackColor = true;
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // bReset
            // 
            this.bReset.Location = new System.Drawing.Point(161, 3);
            this.bReset.Name = "bReset";
            this.bReset.Size = new System.Drawing.Size(75, 23);
            this.bReset.TabIndex = 5;
            this.bReset.Text = "Rückgängig";
            this.bReset.UseVisualStyleBackColor = true;
            this.bReset.Click += new System.EventHandler(this.bReset_Click);
            // 
            // pButtons
            // 
            this.pButtons.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pButtons.AutoSize = true;
            this.pButtons.Controls.Add(this.bAdmin);
            this.pButtons.Controls.Add(this.bReset);
            this.pButtons.Controls.Add(this.bCancel);
            this.pButtons.Controls.Add(this.bOk);
            this.pButtons.Location = new System.Drawing.Point(11, 524);
            this.pButtons.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.pButtons.Name = "pButtons";
            this.pButtons.Size = new System.Drawing.Size(389, 30);
            this.pButtons.TabIndex = 2;
            // 
            // bAdmin
            // 
            this.bAdmin.Enabled = false;
            this.bAdmin.Location = new System.Drawing.Point(242, 3);
            this.bAdmin.Name = "bAdmin";
            this.bAdmin.Size = new System.Drawing.Size(75, 23);
            this.bAdmin.TabIndex = 6;
            this.bAdmin.Text = "Admin";
            this.bAdmin.UseVisualStyleBackColor = true;
            this.bAdmin.Visible = false;
            this.bAdmin.Click += new System.EventHandler(this.bAdmin_Click);
            // 
            // tlpRegister
            // 
            this.tlpRegister.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tlpRegister.ColumnCount = 2;
            this.tlpRegister.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tlpRegister.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpRegister.Controls.Add(this.chPriceZero_DEFGH, 1, 7);
            this.tlpRegister.Controls.Add(this.lPricesDEF, 0, 7);
            this.tlpRegister.Controls.Add(this.panel3, 0, 12);
            this.tlpRegister.Controls.Add(this.lPaymentModes, 0, 11);
            this.tlpRegister.Controls.Add(this.lInactives, 0, 10);
            this.tlpRegister.Controls.Add(this.lButtonGroups, 0, 9);
            this.tlpRegister.Controls.Add(this.lBtnSetting, 0, 8);
            this.tlpRegister.Controls.Add(this.cbTerminal, 1, 6);
            this.tlpRegister.Controls.Add(this.lTerminal, 0, 6);
            this.tlpRegister.Controls.Add(this.pNumberRange, 1, 5);
            this.tlpRegister.Controls.Add(this.lSQL_Company, 0, 5);
            this.tlpRegister.Controls.Add(this.cbSQL_Login, 1, 1);
            this.tlpRegister.Controls.Add(this.lSQL_Login, 0, 1);
            this.tlpRegister.Controls.Add(this.lReg_Type, 0, 0);
            this.tlpRegister.Controls.Add(this.tbSQL_Pass, 1, 4);
            this.tlpRegister.Controls.Add(this.lSQL_Pass, 0, 4);
            this.tlpRegister.Controls.Add(this.tbSQL_User, 1, 3);
            this.tlpRegister.Controls.Add(this.lSQL_User, 0, 3);
            this.tlpRegister.Controls.Add(this.lSQL_Host, 0, 2);
            this.tlpRegister.Controls.Add(this.tbSQL_Host, 1, 2);
            this.tlpRegister.Controls.Add(this.cbReg_Type, 1, 0);
            this.tlpRegister.Controls.Add(this.pRg_BtnSetting, 1, 8);
            this.tlpRegister.Controls.Add(this.panel2, 1, 9);
            this.tlpRegister.Controls.Add(this.panel1, 1, 10);
            this.tlpRegister.Controls.Add(this.pPaymentModes, 1, 11);
            this.tlpRegister.Controls.Add(this.lBalloonTips, 0, 12);
            this.tlpRegister.Location = new System.Drawing.Point(6, 6);
            this.tlpRegister.Name = "tlpRegister";
            this.tlpRegister.RowCount = 13;
            this.tlpRegister.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpRegister.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpRegister.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpRegister.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpRegister.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpRegister.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpRegister.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpRegister.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpRegister.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpRegister.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpRegister.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpRegister.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpRegister.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpRegister.Size = new System.Drawing.Size(368, 326);
            this.tlpRegister.TabIndex = 0;
            // 
            // chPriceZero_DEFGH
            // 
            this.chPriceZero_DEFGH.AutoSize = true;
            this.chPriceZero_DEFGH.Checked = true;
            this.chPriceZero_DEFGH.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chPriceZero_DEFGH.Location = new System.Drawing.Point(103, 178);
            this.chPriceZero_DEFGH.Name = "chPriceZero_DEFGH";
            this.chPriceZero_DEFGH.Size = new System.Drawing.Size(93, 17);
            this.chPriceZero_DEFGH.TabIndex = 28;
            this.chPriceZero_DEFGH.Text = "D,E,F,G,H = 0";
            this.chPriceZero_DEFGH.UseVisualStyleBackColor = true;
            // 
            // lPricesDEF
            // 
            this.lPricesDEF.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lPricesDEF.AutoSize = true;
            this.lPricesDEF.Location = new System.Drawing.Point(3, 181);
            this.lPricesDEF.Name = "lPricesDEF";
            this.lPricesDEF.Size = new System.Drawing.Size(36, 13);
            this.lPricesDEF.TabIndex = 27;
            this.lPricesDEF.Text = "Preise";
            this.lPricesDEF.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.chBalloonTipsHide);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(100, 300);
            this.panel3.Margin = new System.Windows.Forms.Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(268, 26);
            this.panel3.TabIndex = 26;
            // 
            // chBalloonTipsHide
            // 
            this.chBalloonTipsHide.AutoSize = true;
            this.chBalloonTipsHide.Location = new System.Drawing.Point(3, 5);
            this.chBalloonTipsHide.Name = "chBalloonTipsHide";
            this.chBalloonTipsHide.Size = new System.Drawing.Size(74, 17);
            this.chBalloonTipsHide.TabIndex = 17;
            this.chBalloonTipsHide.Text = "verbergen";
            this.chBalloonTipsHide.UseVisualStyleBackColor = true;
            // 
            // lPaymentModes
            // 
            this.lPaymentModes.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lPaymentModes.AutoSize = true;
            this.lPaymentModes.Location = new System.Drawing.Point(3, 281);
            this.lPaymentModes.Name = "lPaymentModes";
            this.lPaymentModes.Size = new System.Drawing.Size(75, 13);
            this.lPaymentModes.TabIndex = 23;
            this.lPaymentModes.Text = "Zahlungsarten";
            this.lPaymentModes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lInactives
            // 
            this.lInactives.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lInactives.AutoSize = true;
            this.lInactives.Location = new System.Drawing.Point(3, 256);
            this.lInactives.Name = "lInactives";
            this.lInactives.Size = new System.Drawing.Size(86, 13);
            this.lInactives.TabIndex = 20;
            this.lInactives.Text = "Inaktive anlegen";
            this.lInactives.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lButtonGroups
            // 
            this.lButtonGroups.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lButtonGroups.AutoSize = true;
            this.lButtonGroups.Location = new System.Drawing.Point(3, 231);
            this.lButtonGroups.Name = "lButtonGroups";
            this.lButtonGroups.Size = new System.Drawing.Size(79, 13);
            this.lButtonGroups.TabIndex = 18;
            this.lButtonGroups.Text = "Tastengruppen";
            this.lButtonGroups.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lBtnSetting
            // 
            this.lBtnSetting.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lBtnSetting.AutoSize = true;
            this.lBtnSetting.Location = new System.Drawing.Point(3, 206);
            this.lBtnSetting.Name = "lBtnSetting";
            this.lBtnSetting.Size = new System.Drawing.Size(84, 13);
            this.lBtnSetting.TabIndex = 16;
            this.lBtnSetting.Text = "Tastenbelegung";
            this.lBtnSetting.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbTerminal
            // 
            this.cbTerminal.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbTerminal.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTerminal.FormattingEnabled = true;
            this.cbTerminal.Location = new System.Drawing.Point(103, 153);
            this.cbTerminal.Name = "cbTerminal";
            this.cbTerminal.Size = new System.Drawing.Size(262, 21);
            this.cbTerminal.TabIndex = 15;
            this.cbTerminal.DropDown += new System.EventHandler(this.cbTerminal_DropDown);
            // 
            // lTerminal
            // 
            this.lTerminal.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lTerminal.AutoSize = true;
            this.lTerminal.Location = new System.Drawing.Point(3, 156);
            this.lTerminal.Name = "lTerminal";
            this.lTerminal.Size = new System.Drawing.Size(64, 13);
            this.lTerminal.TabIndex = 14;
            this.lTerminal.Text = "Terminal Nr.";
            this.lTerminal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pNumberRange
            // 
            this.pNumberRange.Controls.Add(this.lRgCompany);
            this.pNumberRange.Controls.Add(this.bRgCompany);
            this.pNumberRange.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pNumberRange.Location = new System.Drawing.Point(100, 125);
            this.pNumberRange.Margin = new System.Windows.Forms.Padding(0);
            this.pNumberRange.Name = "pNumberRange";
            this.pNumberRange.Size = new System.Drawing.Size(268, 25);
            this.pNumberRange.TabIndex = 13;
            // 
            // lRgCompany
            // 
            this.lRgCompany.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lRgCompany.AutoSize = true;
            this.lRgCompany.Location = new System.Drawing.Point(84, 8);
            this.lRgCompany.Name = "lRgCompany";
            this.lRgCompany.Size = new System.Drawing.Size(16, 13);
            this.lRgCompany.TabIndex = 6;
            this.lRgCompany.Text = "...";
            this.lRgCompany.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // bRgCompany
            // 
            this.bRgCompany.Location = new System.Drawing.Point(3, 3);
            this.bRgCompany.Name = "bRgCompany";
            this.bRgCompany.Size = new System.Drawing.Size(75, 20);
            this.bRgCompany.TabIndex = 5;
            this.bRgCompany.Text = "Firma setzen";
            this.bRgCompany.UseVisualStyleBackColor = true;
            this.bRgCompany.Click += new System.EventHandler(this.bRgCompany_Click);
            // 
            // lSQL_Company
            // 
            this.lSQL_Company.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lSQL_Company.AutoSize = true;
            this.lSQL_Company.Location = new System.Drawing.Point(3, 131);
            this.lSQL_Company.Name = "lSQL_Company";
            this.lSQL_Company.Size = new System.Drawing.Size(32, 13);
            this.lSQL_Company.TabIndex = 12;
            this.lSQL_Company.Text = "Firma";
            this.lSQL_Company.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbSQL_Login
            // 
            this.cbSQL_Login.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbSQL_Login.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSQL_Login.FormattingEnabled = true;
            this.cbSQL_Login.Location = new System.Drawing.Point(103, 28);
            this.cbSQL_Login.Name = "cbSQL_Login";
            this.cbSQL_Login.Size = new System.Drawing.Size(262, 21);
            this.cbSQL_Login.TabIndex = 11;
            this.cbSQL_Login.SelectedIndexChanged += new System.EventHandler(this.cbSQL_Login_SelectedIndexChanged);
            // 
            // lSQL_Login
            // 
            this.lSQL_Login.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lSQL_Login.AutoSize = true;
            this.lSQL_Login.Location = new System.Drawing.Point(3, 31);
            this.lSQL_Login.Name = "lSQL_Login";
            this.lSQL_Login.Size = new System.Drawing.Size(86, 13);
            this.lSQL_Login.TabIndex = 10;
            this.lSQL_Login.Text = "SQL Anmeldetyp";
            this.lSQL_Login.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lReg_Type
            // 
            this.lReg_Type.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lReg_Type.AutoSize = true;
            this.lReg_Type.Location = new System.Drawing.Point(3, 6);
            this.lReg_Type.Name = "lReg_Type";
            this.lReg_Type.Size = new System.Drawing.Size(82, 13);
            this.lReg_Type.TabIndex = 8;
            this.lReg_Type.Text = "Kassensoftware";
            this.lReg_Type.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbSQL_Pass
            // 
            this.tbSQL_Pass.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbSQL_Pass.Location = new System.Drawing.Point(103, 103);
            this.tbSQL_Pass.Name = "tbSQL_Pass";
            this.tbSQL_Pass.Size = new System.Drawing.Size(262, 20);
            this.tbSQL_Pass.TabIndex = 7;
            this.tbSQL_Pass.UseSystemPasswordChar = true;
            // 
            // lSQL_Pass
            // 
            this.lSQL_Pass.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lSQL_Pass.AutoSize = true;
            this.lSQL_Pass.Location = new System.Drawing.Point(3, 106);
            this.lSQL_Pass.Name = "lSQL_Pass";
            this.lSQL_Pass.Size = new System.Drawing.Size(74, 13);
            this.lSQL_Pass.TabIndex = 6;
            this.lSQL_Pass.Text = "SQL Passwort";
            this.lSQL_Pass.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbSQL_User
            // 
            this.tbSQL_User.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbSQL_User.Location = new System.Drawing.Point(103, 78);
            this.tbSQL_User.Name = "tbSQL_User";
            this.tbSQL_User.Size = new System.Drawing.Size(262, 20);
            this.tbSQL_User.TabIndex = 5;
            // 
            // lSQL_User
            // 
            this.lSQL_User.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lSQL_User.AutoSize = true;
            this.lSQL_User.Location = new System.Drawing.Point(3, 81);
            this.lSQL_User.Name = "lSQL_User";
            this.lSQL_User.Size = new System.Drawing.Size(73, 13);
            this.lSQL_User.TabIndex = 4;
            this.lSQL_User.Text = "SQL Benutzer";
            this.lSQL_User.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lSQL_Host
            // 
            this.lSQL_Host.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lSQL_Host.AutoSize = true;
            this.lSQL_Host.Location = new System.Drawing.Point(3, 56);
            this.lSQL_Host.Name = "lSQL_Host";
            this.lSQL_Host.Size = new System.Drawing.Size(53, 13);
            this.lSQL_Host.TabIndex = 0;
            this.lSQL_Host.Text = "SQL Host";
            this.lSQL_Host.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbSQL_Host
            // 
            this.tbSQL_Host.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbSQL_Host.Location = new System.Drawing.Point(103, 53);
            this.tbSQL_Host.Name = "tbSQL_Host";
            this.tbSQL_Host.Size = new System.Drawing.Size(262, 20);
            this.tbSQL_Host.TabIndex = 3;
            // 
            // cbReg_Type
            // 
            this.cbReg_Type.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbReg_Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbReg_Type.FormattingEnabled = true;
            this.cbReg_Type.Location = new System.Drawing.Point(103, 3);
            this.cbReg_Type.Name = "cbReg_Type";
            this.cbReg_Type.Size = new System.Drawing.Size(262, 21);
            this.cbReg_Type.TabIndex = 9;
            // 
            // pRg_BtnSetting
            // 
            this.pRg_BtnSetting.Controls.Add(this.chBtnSort);
            this.pRg_BtnSetting.Controls.Add(this.chBtnAuto);
            this.pRg_BtnSetting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pRg_BtnSetting.Location = new System.Drawing.Point(100, 200);
            this.pRg_BtnSetting.Margin = new System.Windows.Forms.Padding(0);
            this.pRg_BtnSetting.Name = "pRg_BtnSetting";
            this.pRg_BtnSetting.Size = new System.Drawing.Size(268, 25);
            this.pRg_BtnSetting.TabIndex = 17;
            // 
            // chBtnSort
            // 
            this.chBtnSort.AutoSize = true;
            this.chBtnSort.Location = new System.Drawing.Point(60, 5);
            this.chBtnSort.Name = "chBtnSort";
            this.chBtnSort.Size = new System.Drawing.Size(66, 17);
            this.chBtnSort.TabIndex = 18;
            this.chBtnSort.Text = "sortieren";
            this.chBtnSort.UseVisualStyleBackColor = true;
            // 
            // chBtnAuto
            // 
            this.chBtnAuto.AutoSize = true;
            this.chBtnAuto.Location = new System.Drawing.Point(3, 5);
            this.chBtnAuto.Name = "chBtnAuto";
            this.chBtnAuto.Size = new System.Drawing.Size(58, 17);
            this.chBtnAuto.TabIndex = 17;
            this.chBtnAuto.Text = "autom.";
            this.chBtnAuto.UseVisualStyleBackColor = true;
            this.chBtnAuto.CheckedChanged += new System.EventHandler(this.chBtnAuto_CheckedChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.chBtnSubCatSort);
            this.panel2.Controls.Add(this.chBtnDelEmpty);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(100, 225);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(268, 25);
            this.panel2.TabIndex = 19;
            // 
            // chBtnSubCatSort
            // 
            this.chBtnSubCatSort.AutoSize = true;
            this.chBtnSubCatSort.Location = new System.Drawing.Point(3, 5);
            this.chBtnSubCatSort.Name = "chBtnSubCatSort";
            this.chBtnSubCatSort.Size = new System.Drawing.Size(66, 17);
            this.chBtnSubCatSort.TabIndex = 20;
            this.chBtnSubCatSort.Text = "sortieren";
            this.chBtnSubCatSort.UseVisualStyleBackColor = true;
            // 
            // chBtnDelEmpty
            // 
            this.chBtnDelEmpty.AutoSize = true;
            this.chBtnDelEmpty.Location = new System.Drawing.Point(75, 5);
            this.chBtnDelEmpty.Name = "chBtnDelEmpty";
            this.chBtnDelEmpty.Size = new System.Drawing.Size(89, 17);
            this.chBtnDelEmpty.TabIndex = 19;
            this.chBtnDelEmpty.Text = "leere löschen";
            this.chBtnDelEmpty.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.chCustomersCreateInactive);
            this.panel1.Controls.Add(this.chArticlesCreateInactives);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(100, 250);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(268, 25);
            this.panel1.TabIndex = 22;
            // 
            // chCustomersCreateInactive
            // 
            this.chCustomersCreateInactive.AutoSize = true;
            this.chCustomersCreateInactive.Location = new System.Drawing.Point(64, 5);
            this.chCustomersCreateInactive.Name = "chCustomersCreateInactive";
            this.chCustomersCreateInactive.Size = new System.Drawing.Size(63, 17);
            this.chCustomersCreateInactive.TabIndex = 20;
            this.chCustomersCreateInactive.Text = "Kunden";
            this.chCustomersCreateInactive.UseVisualStyleBackColor = true;
            // 
            // chArticlesCreateInactives
            // 
            this.chArticlesCreateInactives.AutoSize = true;
            this.chArticlesCreateInactives.Location = new System.Drawing.Point(3, 5);
            this.chArticlesCreateInactives.Name = "chArticlesCreateInactives";
            this.chArticlesCreateInactives.Size = new System.Drawing.Size(55, 17);
            this.chArticlesCreateInactives.TabIndex = 22;
            this.chArticlesCreateInactives.Text = "Artikel";
            this.chArticlesCreateInactives.UseVisualStyleBackColor = true;
            // 
            // pPaymentModes
            // 
            this.pPaymentModes.Controls.Add(this.bPaymentModes);
            this.pPaymentModes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pPaymentModes.Location = new System.Drawing.Point(100, 275);
            this.pPaymentModes.Margin = new System.Windows.Forms.Padding(0);
            this.pPaymentModes.Name = "pPaymentModes";
            this.pPaymentModes.Size = new System.Drawing.Size(268, 25);
            this.pPaymentModes.TabIndex = 24;
            // 
            // bPaymentModes
            // 
            this.bPaymentModes.Enabled = false;
            this.bPaymentModes.Location = new System.Drawing.Point(3, 3);
            this.bPaymentModes.Name = "bPaymentModes";
            this.bPaymentModes.Size = new System.Drawing.Size(75, 20);
            this.bPaymentModes.TabIndex = 0;
            this.bPaymentModes.Text = "Zuordnen";
            this.bPaymentModes.UseVisualStyleBackColor = true;
            this.bPaymentModes.Click += new System.EventHandler(this.bPaymentModes_Click);
            // 
            // lBalloonTips
            // 
            this.lBalloonTips.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lBalloonTips.AutoSize = true;
            this.lBalloonTips.Location = new System.Drawing.Point(3, 306);
            this.lBalloonTips.Name = "lBalloonTips";
            this.lBalloonTips.Size = new System.Drawing.Size(77, 13);
            this.lBalloonTips.TabIndex = 25;
            this.lBalloonTips.Text = "Infomeldungen";
            this.lBalloonTips.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tlpLexware
            // 
            this.tlpLexware.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tlpLexware.ColumnCount = 2;
            this.tlpLexware.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 130F));
            this.tlpLexware.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpLexware.Controls.Add(this.tbLx_LexwareRegisterID, 1, 2);
            this.tlpLexware.Controls.Add(this.cbLx_CostCenter, 1, 14);
            this.tlpLexware.Controls.Add(this.cbLx_RegStockNo, 1, 13);
            this.tlpLexware.Controls.Add(this.pDepositBackCustomField, 1, 7);
            this.tlpLexware.Controls.Add(this.pLx_DepositBack, 1, 5);
            this.tlpLexware.Controls.Add(this.lLx_Company, 0, 0);
            this.tlpLexware.Controls.Add(this.cbLx_Company, 1, 0);
            this.tlpLexware.Controls.Add(this.cbLx_Register, 1, 1);
            this.tlpLexware.Controls.Add(this.lLx_Register, 0, 1);
            this.tlpLexware.Controls.Add(this.pLx_ArticleGroups, 1, 3);
            this.tlpLexware.Controls.Add(this.pLx_Deposit, 1, 4);
            this.tlpLexware.Controls.Add(this.pLxVoucher, 1, 8);
            this.tlpLexware.Controls.Add(this.cbLx_TxArticlename, 1, 9);
            this.tlpLexware.Controls.Add(this.cbLx_TxInfo, 1, 10);
            this.tlpLexware.Controls.Add(this.cbLx_TxIngredients, 1, 11);
            this.tlpLexware.Controls.Add(this.pDepositCustomField, 1, 6);
            this.tlpLexware.Controls.Add(this.pCustomers, 1, 12);
            this.tlpLexware.Controls.Add(this.lLx_CostCenter, 0, 14);
            this.tlpLexware.Controls.Add(this.lLx_RegStockNo, 0, 13);
            this.tlpLexware.Controls.Add(this.lCustomers, 0, 12);
            this.tlpLexware.Controls.Add(this.lLx_Ingredients, 0, 11);
            this.tlpLexware.Controls.Add(this.lLx_Info, 0, 10);
            this.tlpLexware.Controls.Add(this.lLx_Articlename, 0, 9);
            this.tlpLexware.Controls.Add(this.lLx_Voucher, 0, 8);
            this.tlpLexware.Controls.Add(this.lLx_DepositBackCustomField, 0, 7);
            this.tlpLexware.Controls.Add(this.lLx_DepositCustomField, 0, 6);
            this.tlpLexware.Controls.Add(this.lLx_DepositBack, 0, 5);
            this.tlpLexware.Controls.Add(this.lLx_Deposit, 0, 4);
            this.tlpLexware.Controls.Add(this.lLx_ArticleGroups, 0, 3);
            this.tlpLexware.Controls.Add(this.lLx_RegisterID, 0, 2);
            this.tlpLexware.Location = new System.Drawing.Point(6, 6);
            this.tlpLexware.Name = "tlpLexware";
            this.tlpLexware.RowCount = 15;
            this.tlpLexware.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpLexware.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpLexware.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpLexware.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpLexware.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpLexware.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpLexware.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpLexware.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpLexware.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpLexware.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpLexware.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpLexware.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpLexware.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpLexware.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpLexware.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpLexware.Size = new System.Drawing.Size(461, 376);
            this.tlpLexware.TabIndex = 1;
            this.tlpLexware.Paint += new System.Windows.Forms.PaintEventHandler(this.tlpLexware_Paint);
            // 
            // tbLx_LexwareRegisterID
            // 
            this.tbLx_LexwareRegisterID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbLx_LexwareRegisterID.Location = new System.Drawing.Point(133, 53);
            this.tbLx_LexwareRegisterID.Name = "tbLx_LexwareRegisterID";
            this.tbLx_LexwareRegisterID.Size = new System.Drawing.Size(325, 20);
            this.tbLx_LexwareRegisterID.TabIndex = 31;
            // 
            // cbLx_CostCenter
            // 
            this.cbLx_CostCenter.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbLx_CostCenter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLx_CostCenter.Enabled = false;
            this.cbLx_CostCenter.FormattingEnabled = true;
            this.cbLx_CostCenter.Location = new System.Drawing.Point(133, 353);
            this.cbLx_CostCenter.Name = "cbLx_CostCenter";
            this.cbLx_CostCenter.Size = new System.Drawing.Size(325, 21);
            this.cbLx_CostCenter.TabIndex = 29;
            // 
            // cbLx_RegStockNo
            // 
            this.cbLx_RegStockNo.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbLx_RegStockNo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLx_RegStockNo.FormattingEnabled = true;
            this.cbLx_RegStockNo.Location = new System.Drawing.Point(133, 328);
            this.cbLx_RegStockNo.Name = "cbLx_RegStockNo";
            this.cbLx_RegStockNo.Size = new System.Drawing.Size(325, 21);
            this.cbLx_RegStockNo.TabIndex = 27;
            // 
            // pDepositBackCustomField
            // 
            this.pDepositBackCustomField.Controls.Add(this.bLx_DepositBackCF_Reset);
            this.pDepositBackCustomField.Controls.Add(this.cbLx_DepositBackCustomField);
            this.pDepositBackCustomField.Dock = System.Windows.Forms.DockStyle.Top;
            this.pDepositBackCustomField.Location = new System.Drawing.Point(130, 175);
            this.pDepositBackCustomField.Margin = new System.Windows.Forms.Padding(0);
            this.pDepositBackCustomField.Name = "pDepositBackCustomField";
            this.pDepositBackCustomField.Size = new System.Drawing.Size(331, 25);
            this.pDepositBackCustomField.TabIndex = 23;
            // 
            // bLx_DepositBackCF_Reset
            // 
            this.bLx_DepositBackCF_Reset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bLx_DepositBackCF_Reset.Location = new System.Drawing.Point(303, 3);
            this.bLx_DepositBackCF_Reset.Name = "bLx_DepositBackCF_Reset";
            this.bLx_DepositBackCF_Reset.Size = new System.Drawing.Size(25, 20);
            this.bLx_DepositBackCF_Reset.TabIndex = 19;
            this.bLx_DepositBackCF_Reset.Text = "X";
            this.bLx_DepositBackCF_Reset.UseVisualStyleBackColor = true;
            this.bLx_DepositBackCF_Reset.Click += new System.EventHandler(this.bLx_DepositBackRemove_Click);
            // 
            // cbLx_DepositBackCustomField
            // 
            this.cbLx_DepositBackCustomField.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbLx_DepositBackCustomField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLx_DepositBackCustomField.FormattingEnabled = true;
            this.cbLx_DepositBackCustomField.Location = new System.Drawing.Point(3, 3);
            this.cbLx_DepositBackCustomField.Name = "cbLx_DepositBackCustomField";
            this.cbLx_DepositBackCustomField.Size = new System.Drawing.Size(294, 21);
            this.cbLx_DepositBackCustomField.TabIndex = 18;
            this.cbLx_DepositBackCustomField.DropDown += new System.EventHandler(this.cbLx_DepositBackCustomField_DropDown);
            // 
            // pLx_DepositBack
            // 
            this.pLx_DepositBack.Controls.Add(this.bLx_DepositBackArt_Reset);
            this.pLx_DepositBack.Controls.Add(this.lLx_DepositBackArticle);
            this.pLx_DepositBack.Controls.Add(this.bLx_DepositBackSearch);
            this.pLx_DepositBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pLx_DepositBack.Location = new System.Drawing.Point(130, 125);
            this.pLx_DepositBack.Margin = new System.Windows.Forms.Padding(0);
            this.pLx_DepositBack.Name = "pLx_DepositBack";
            this.pLx_DepositBack.Size = new System.Drawing.Size(331, 25);
            this.pLx_DepositBack.TabIndex = 21;
            // 
            // bLx_DepositBackArt_Reset
            // 
            this.bLx_DepositBackArt_Reset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bLx_DepositBackArt_Reset.Location = new System.Drawing.Point(303, 3);
            this.bLx_DepositBackArt_Reset.Name = "bLx_DepositBackArt_Reset";
            this.bLx_DepositBackArt_Reset.Size = new System.Drawing.Size(25, 20);
            this.bLx_DepositBackArt_Reset.TabIndex = 20;
            this.bLx_DepositBackArt_Reset.Text = "X";
            this.bLx_DepositBackArt_Reset.UseVisualStyleBackColor = true;
            this.bLx_DepositBackArt_Reset.Click += new System.EventHandler(this.bLx_DepositBackArt_Reset_Click);
            // 
            // lLx_DepositBackArticle
            // 
            this.lLx_DepositBackArticle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lLx_DepositBackArticle.AutoSize = true;
            this.lLx_DepositBackArticle.Location = new System.Drawing.Point(84, 6);
            this.lLx_DepositBackArticle.Name = "lLx_DepositBackArticle";
            this.lLx_DepositBackArticle.Size = new System.Drawing.Size(25, 13);
            this.lLx_DepositBackArticle.TabIndex = 6;
            this.lLx_DepositBackArticle.Text = "......";
            this.lLx_DepositBackArticle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // bLx_DepositBackSearch
            // 
            this.bLx_DepositBackSearch.Location = new System.Drawing.Point(3, 3);
            this.bLx_DepositBackSearch.Name = "bLx_DepositBackSearch";
            this.bLx_DepositBackSearch.Size = new System.Drawing.Size(75, 20);
            this.bLx_DepositBackSearch.TabIndex = 5;
            this.bLx_DepositBackSearch.Text = "Auswahl";
            this.bLx_DepositBackSearch.UseVisualStyleBackColor = true;
            this.bLx_DepositBackSearch.Click += new System.EventHandler(this.bLx_DepositBackSearch_Click);
            // 
            // lLx_Company
            // 
            this.lLx_Company.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lLx_Company.AutoSize = true;
            this.lLx_Company.Location = new System.Drawing.Point(3, 6);
            this.lLx_Company.Name = "lLx_Company";
            this.lLx_Company.Size = new System.Drawing.Size(32, 13);
            this.lLx_Company.TabIndex = 1;
            this.lLx_Company.Text = "Firma";
            this.lLx_Company.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbLx_Company
            // 
            this.cbLx_Company.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbLx_Company.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLx_Company.FormattingEnabled = true;
            this.cbLx_Company.Location = new System.Drawing.Point(133, 3);
            this.cbLx_Company.Name = "cbLx_Company";
            this.cbLx_Company.Size = new System.Drawing.Size(325, 21);
            this.cbLx_Company.TabIndex = 1;
            this.cbLx_Company.SelectedIndexChanged += new System.EventHandler(this.cbCompany_SelectedIndexChanged);
            // 
            // cbLx_Register
            // 
            this.cbLx_Register.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbLx_Register.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLx_Register.FormattingEnabled = true;
            this.cbLx_Register.Location = new System.Drawing.Point(133, 28);
            this.cbLx_Register.Name = "cbLx_Register";
            this.cbLx_Register.Size = new System.Drawing.Size(325, 21);
            this.cbLx_Register.TabIndex = 3;
            // 
            // lLx_Register
            // 
            this.lLx_Register.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lLx_Register.AutoSize = true;
            this.lLx_Register.Location = new System.Drawing.Point(3, 31);
            this.lLx_Register.Name = "lLx_Register";
            this.lLx_Register.Size = new System.Drawing.Size(79, 13);
            this.lLx_Register.TabIndex = 2;
            this.lLx_Register.Text = "Lexware Kasse";
            this.lLx_Register.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pLx_ArticleGroups
            // 
            this.pLx_ArticleGroups.Controls.Add(this.chLx_ArticlesOnlyStock);
            this.pLx_ArticleGroups.Controls.Add(this.chLx_ArticlesDeleteInGS);
            this.pLx_ArticleGroups.Controls.Add(this.bLx_ArticleGroups);
            this.pLx_ArticleGroups.Controls.Add(this.chLx_ArticleGroups);
            this.pLx_ArticleGroups.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pLx_ArticleGroups.Location = new System.Drawing.Point(130, 75);
            this.pLx_ArticleGroups.Margin = new System.Windows.Forms.Padding(0);
            this.pLx_ArticleGroups.Name = "pLx_ArticleGroups";
            this.pLx_ArticleGroups.Size = new System.Drawing.Size(331, 25);
            this.pLx_ArticleGroups.TabIndex = 7;
            // 
            // chLx_ArticlesOnlyStock
            // 
            this.chLx_ArticlesOnlyStock.AutoSize = true;
            this.chLx_ArticlesOnlyStock.Location = new System.Drawing.Point(133, 5);
            this.chLx_ArticlesOnlyStock.Name = "chLx_ArticlesOnlyStock";
            this.chLx_ArticlesOnlyStock.Size = new System.Drawing.Size(86, 17);
            this.chLx_ArticlesOnlyStock.TabIndex = 3;
            this.chLx_ArticlesOnlyStock.Text = "nur Lagerart.";
            this.chLx_ArticlesOnlyStock.UseVisualStyleBackColor = true;
            // 
            // chLx_ArticlesDeleteInGS
            // 
            this.chLx_ArticlesDeleteInGS.AutoSize = true;
            this.chLx_ArticlesDeleteInGS.Location = new System.Drawing.Point(222, 5);
            this.chLx_ArticlesDeleteInGS.Name = "chLx_ArticlesDeleteInGS";
            this.chLx_ArticlesDeleteInGS.Size = new System.Drawing.Size(106, 17);
            this.chLx_ArticlesDeleteInGS.TabIndex = 2;
            this.chLx_ArticlesDeleteInGS.Text = "in Kasse löschen";
            this.chLx_ArticlesDeleteInGS.UseVisualStyleBackColor = true;
            // 
            // bLx_ArticleGroups
            // 
            this.bLx_ArticleGroups.Location = new System.Drawing.Point(52, 2);
            this.bLx_ArticleGroups.Name = "bLx_ArticleGroups";
            this.bLx_ArticleGroups.Size = new System.Drawing.Size(75, 20);
            this.bLx_ArticleGroups.TabIndex = 1;
            this.bLx_ArticleGroups.Text = "Auswahl";
            this.bLx_ArticleGroups.UseVisualStyleBackColor = true;
            this.bLx_ArticleGroups.Click += new System.EventHandler(this.bArticleGroups_Click);
            // 
            // chLx_ArticleGroups
            // 
            this.chLx_ArticleGroups.AutoSize = true;
            this.chLx_ArticleGroups.Location = new System.Drawing.Point(3, 5);
            this.chLx_ArticleGroups.Name = "chLx_ArticleGroups";
            this.chLx_ArticleGroups.Size = new System.Drawing.Size(43, 17);
            this.chLx_ArticleGroups.TabIndex = 0;
            this.chLx_ArticleGroups.Text = "Alle";
            this.chLx_ArticleGroups.UseVisualStyleBackColor = true;
            this.chLx_ArticleGroups.CheckedChanged += new System.EventHandler(this.chArticleGroups_CheckedChanged);
            // 
            // pLx_Deposit
            // 
            this.pLx_Deposit.Controls.Add(this.bLx_DepositArt_Reset);
            this.pLx_Deposit.Controls.Add(this.lLx_DepositArticle);
            this.pLx_Deposit.Controls.Add(this.bLx_DepositSearch);
            this.pLx_Deposit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pLx_Deposit.Location = new System.Drawing.Point(130, 100);
            this.pLx_Deposit.Margin = new System.Windows.Forms.Padding(0);
            this.pLx_Deposit.Name = "pLx_Deposit";
            this.pLx_Deposit.Size = new System.Drawing.Size(331, 25);
            this.pLx_Deposit.TabIndex = 9;
            // 
            // bLx_DepositArt_Reset
            // 
            this.bLx_DepositArt_Reset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bLx_DepositArt_Reset.Location = new System.Drawing.Point(303, 3);
            this.bLx_DepositArt_Reset.Name = "bLx_DepositArt_Reset";
            this.bLx_DepositArt_Reset.Size = new System.Drawing.Size(25, 20);
            this.bLx_DepositArt_Reset.TabIndex = 20;
            this.bLx_DepositArt_Reset.Text = "X";
            this.bLx_DepositArt_Reset.UseVisualStyleBackColor = true;
            this.bLx_DepositArt_Reset.Click += new System.EventHandler(this.bLx_DepositArt_Reset_Click);
            // 
            // lLx_DepositArticle
            // 
            this.lLx_DepositArticle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lLx_DepositArticle.AutoSize = true;
            this.lLx_DepositArticle.Location = new System.Drawing.Point(84, 6);
            this.lLx_DepositArticle.Name = "lLx_DepositArticle";
            this.lLx_DepositArticle.Size = new System.Drawing.Size(25, 13);
            this.lLx_DepositArticle.TabIndex = 6;
            this.lLx_DepositArticle.Text = "......";
            this.lLx_DepositArticle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // bLx_DepositSearch
            // 
            this.bLx_DepositSearch.Location = new System.Drawing.Point(3, 3);
            this.bLx_DepositSearch.Name = "bLx_DepositSearch";
            this.bLx_DepositSearch.Size = new System.Drawing.Size(75, 20);
            this.bLx_DepositSearch.TabIndex = 5;
            this.bLx_DepositSearch.Text = "Auswahl";
            this.bLx_DepositSearch.UseVisualStyleBackColor = true;
            this.bLx_DepositSearch.Click += new System.EventHandler(this.bDepositSearch_Click);
            // 
            // pLxVoucher
            // 
            this.pLxVoucher.Controls.Add(this.bLx_Voucher_Reset);
            this.pLxVoucher.Controls.Add(this.lLx_VoucherArticle);
            this.pLxVoucher.Controls.Add(this.bLx_VoucherSearch);
            this.pLxVoucher.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pLxVoucher.Location = new System.Drawing.Point(130, 200);
            this.pLxVoucher.Margin = new System.Windows.Forms.Padding(0);
            this.pLxVoucher.Name = "pLxVoucher";
            this.pLxVoucher.Size = new System.Drawing.Size(331, 25);
            this.pLxVoucher.TabIndex = 10;
            // 
            // bLx_Voucher_Reset
            // 
            this.bLx_Voucher_Reset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bLx_Voucher_Reset.Location = new System.Drawing.Point(303, 3);
            this.bLx_Voucher_Reset.Name = "bLx_Voucher_Reset";
            this.bLx_Voucher_Reset.Size = new System.Drawing.Size(25, 20);
            this.bLx_Voucher_Reset.TabIndex = 20;
            this.bLx_Voucher_Reset.Text = "X";
            this.bLx_Voucher_Reset.UseVisualStyleBackColor = true;
            this.bLx_Voucher_Reset.Click += new System.EventHandler(this.bLx_Voucher_Reset_Click);
            // 
            // lLx_VoucherArticle
            // 
            this.lLx_VoucherArticle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lLx_VoucherArticle.AutoSize = true;
            this.lLx_VoucherArticle.Location = new System.Drawing.Point(84, 6);
            this.lLx_VoucherArticle.Name = "lLx_VoucherArticle";
            this.lLx_VoucherArticle.Size = new System.Drawing.Size(25, 13);
            this.lLx_VoucherArticle.TabIndex = 6;
            this.lLx_VoucherArticle.Text = "......";
            this.lLx_VoucherArticle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // bLx_VoucherSearch
            // 
            this.bLx_VoucherSearch.Location = new System.Drawing.Point(3, 3);
            this.bLx_VoucherSearch.Name = "bLx_VoucherSearch";
            this.bLx_VoucherSearch.Size = new System.Drawing.Size(75, 20);
            this.bLx_VoucherSearch.TabIndex = 5;
            this.bLx_VoucherSearch.Text = "Auswahl";
            this.bLx_VoucherSearch.UseVisualStyleBackColor = true;
            this.bLx_VoucherSearch.Click += new System.EventHandler(this.bVoucherSearch_Click);
            // 
            // cbLx_TxArticlename
            // 
            this.cbLx_TxArticlename.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbLx_TxArticlename.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLx_TxArticlename.FormattingEnabled = true;
            this.cbLx_TxArticlename.Location = new System.Drawing.Point(133, 228);
            this.cbLx_TxArticlename.Name = "cbLx_TxArticlename";
            this.cbLx_TxArticlename.Size = new System.Drawing.Size(325, 21);
            this.cbLx_TxArticlename.TabIndex = 11;
            // 
            // cbLx_TxInfo
            // 
            this.cbLx_TxInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbLx_TxInfo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLx_TxInfo.FormattingEnabled = true;
            this.cbLx_TxInfo.Location = new System.Drawing.Point(133, 253);
            this.cbLx_TxInfo.Name = "cbLx_TxInfo";
            this.cbLx_TxInfo.Size = new System.Drawing.Size(325, 21);
            this.cbLx_TxInfo.TabIndex = 15;
            // 
            // cbLx_TxIngredients
            // 
            this.cbLx_TxIngredients.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbLx_TxIngredients.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLx_TxIngredients.FormattingEnabled = true;
            this.cbLx_TxIngredients.Location = new System.Drawing.Point(133, 278);
            this.cbLx_TxIngredients.Name = "cbLx_TxIngredients";
            this.cbLx_TxIngredients.Size = new System.Drawing.Size(325, 21);
            this.cbLx_TxIngredients.TabIndex = 13;
            // 
            // pDepositCustomField
            // 
            this.pDepositCustomField.Controls.Add(this.bLx_DepositCF_Reset);
            this.pDepositCustomField.Controls.Add(this.cbLx_DepositCustomField);
            this.pDepositCustomField.Dock = System.Windows.Forms.DockStyle.Top;
            this.pDepositCustomField.Location = new System.Drawing.Point(130, 150);
            this.pDepositCustomField.Margin = new System.Windows.Forms.Padding(0);
            this.pDepositCustomField.Name = "pDepositCustomField";
            this.pDepositCustomField.Size = new System.Drawing.Size(331, 25);
            this.pDepositCustomField.TabIndex = 18;
            // 
            // bLx_DepositCF_Reset
            // 
            this.bLx_DepositCF_Reset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bLx_DepositCF_Reset.Location = new System.Drawing.Point(303, 3);
            this.bLx_DepositCF_Reset.Name = "bLx_DepositCF_Reset";
            this.bLx_DepositCF_Reset.Size = new System.Drawing.Size(25, 20);
            this.bLx_DepositCF_Reset.TabIndex = 19;
            this.bLx_DepositCF_Reset.Text = "X";
            this.bLx_DepositCF_Reset.UseVisualStyleBackColor = true;
            this.bLx_DepositCF_Reset.Click += new System.EventHandler(this.bLx_DepositRemove_Click);
            // 
            // cbLx_DepositCustomField
            // 
            this.cbLx_DepositCustomField.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbLx_DepositCustomField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLx_DepositCustomField.FormattingEnabled = true;
            this.cbLx_DepositCustomField.Location = new System.Drawing.Point(3, 3);
            this.cbLx_DepositCustomField.Name = "cbLx_DepositCustomField";
            this.cbLx_DepositCustomField.Size = new System.Drawing.Size(294, 21);
            this.cbLx_DepositCustomField.TabIndex = 18;
            this.cbLx_DepositCustomField.DropDown += new System.EventHandler(this.cbLx_DepositCustomField_DropDown);
            // 
            // pCustomers
            // 
            this.pCustomers.Controls.Add(this.chCust_NoInReceipt);
            this.pCustomers.Controls.Add(this.chCust_MatchcodeInReceipt);
            this.pCustomers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pCustomers.Location = new System.Drawing.Point(130, 300);
            this.pCustomers.Margin = new System.Windows.Forms.Padding(0);
            this.pCustomers.Name = "pCustomers";
            this.pCustomers.Size = new System.Drawing.Size(331, 25);
            this.pCustomers.TabIndex = 25;
            // 
            // chCust_NoInReceipt
            // 
            this.chCust_NoInReceipt.AutoSize = true;
            this.chCust_NoInReceipt.Enabled = false;
            this.chCust_NoInReceipt.Location = new System.Drawing.Point(87, 5);
            this.chCust_NoInReceipt.Name = "chCust_NoInReceipt";
            this.chCust_NoInReceipt.Size = new System.Drawing.Size(59, 17);
            this.chCust_NoInReceipt.TabIndex = 2;
            this.chCust_NoInReceipt.Text = "Kd.-Nr.";
            this.chCust_NoInReceipt.UseVisualStyleBackColor = true;
            // 
            // chCust_MatchcodeInReceipt
            // 
            this.chCust_MatchcodeInReceipt.AutoSize = true;
            this.chCust_MatchcodeInReceipt.Enabled = false;
            this.chCust_MatchcodeInReceipt.Location = new System.Drawing.Point(3, 5);
            this.chCust_MatchcodeInReceipt.Name = "chCust_MatchcodeInReceipt";
            this.chCust_MatchcodeInReceipt.Size = new System.Drawing.Size(80, 17);
            this.chCust_MatchcodeInReceipt.TabIndex = 1;
            this.chCust_MatchcodeInReceipt.Text = "Matchcode";
            this.chCust_MatchcodeInReceipt.UseVisualStyleBackColor = true;
            // 
            // lLx_CostCenter
            // 
            this.lLx_CostCenter.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lLx_CostCenter.AutoSize = true;
            this.lLx_CostCenter.Location = new System.Drawing.Point(3, 357);
            this.lLx_CostCenter.Name = "lLx_CostCenter";
            this.lLx_CostCenter.Size = new System.Drawing.Size(64, 13);
            this.lLx_CostCenter.TabIndex = 28;
            this.lLx_CostCenter.Text = "Kostenstelle";
            this.lLx_CostCenter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lLx_RegStockNo
            // 
            this.lLx_RegStockNo.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lLx_RegStockNo.AutoSize = true;
            this.lLx_RegStockNo.Location = new System.Drawing.Point(3, 331);
            this.lLx_RegStockNo.Name = "lLx_RegStockNo";
            this.lLx_RegStockNo.Size = new System.Drawing.Size(65, 13);
            this.lLx_RegStockNo.TabIndex = 26;
            this.lLx_RegStockNo.Text = "Kassenlager";
            this.lLx_RegStockNo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lCustomers
            // 
            this.lCustomers.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lCustomers.AutoSize = true;
            this.lCustomers.Location = new System.Drawing.Point(3, 306);
            this.lCustomers.Name = "lCustomers";
            this.lCustomers.Size = new System.Drawing.Size(85, 13);
            this.lCustomers.TabIndex = 24;
            this.lCustomers.Text = "Kunden in Beleg";
            this.lCustomers.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lLx_Ingredients
            // 
            this.lLx_Ingredients.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lLx_Ingredients.AutoSize = true;
            this.lLx_Ingredients.Location = new System.Drawing.Point(3, 281);
            this.lLx_Ingredients.Name = "lLx_Ingredients";
            this.lLx_Ingredients.Size = new System.Drawing.Size(91, 13);
            this.lLx_Ingredients.TabIndex = 12;
            this.lLx_Ingredients.Text = "Text: Inhaltsstoffe";
            this.lLx_Ingredients.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lLx_Info
            // 
            this.lLx_Info.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lLx_Info.AutoSize = true;
            this.lLx_Info.Location = new System.Drawing.Point(3, 256);
            this.lLx_Info.Name = "lLx_Info";
            this.lLx_Info.Size = new System.Drawing.Size(86, 13);
            this.lLx_Info.TabIndex = 14;
            this.lLx_Info.Text = "Text: Information";
            this.lLx_Info.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lLx_Articlename
            // 
            this.lLx_Articlename.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lLx_Articlename.AutoSize = true;
            this.lLx_Articlename.Location = new System.Drawing.Point(3, 231);
            this.lLx_Articlename.Name = "lLx_Articlename";
            this.lLx_Articlename.Size = new System.Drawing.Size(89, 13);
            this.lLx_Articlename.TabIndex = 10;
            this.lLx_Articlename.Text = "Text: Artikelname";
            this.lLx_Articlename.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lLx_Voucher
            // 
            this.lLx_Voucher.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lLx_Voucher.AutoSize = true;
            this.lLx_Voucher.Location = new System.Drawing.Point(3, 206);
            this.lLx_Voucher.Name = "lLx_Voucher";
            this.lLx_Voucher.Size = new System.Drawing.Size(83, 13);
            this.lLx_Voucher.TabIndex = 16;
            this.lLx_Voucher.Text = "Gutscheinartikel";
            this.lLx_Voucher.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lLx_DepositBackCustomField
            // 
            this.lLx_DepositBackCustomField.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lLx_DepositBackCustomField.AutoSize = true;
            this.lLx_DepositBackCustomField.Location = new System.Drawing.Point(3, 181);
            this.lLx_DepositBackCustomField.Name = "lLx_DepositBackCustomField";
            this.lLx_DepositBackCustomField.Size = new System.Drawing.Size(120, 13);
            this.lLx_DepositBackCustomField.TabIndex = 22;
            this.lLx_DepositBackCustomField.Text = "Pfandart. Freifeld RÜCK";
            this.lLx_DepositBackCustomField.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lLx_DepositCustomField
            // 
            this.lLx_DepositCustomField.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lLx_DepositCustomField.AutoSize = true;
            this.lLx_DepositCustomField.Location = new System.Drawing.Point(3, 156);
            this.lLx_DepositCustomField.Name = "lLx_DepositCustomField";
            this.lLx_DepositCustomField.Size = new System.Drawing.Size(87, 13);
            this.lLx_DepositCustomField.TabIndex = 17;
            this.lLx_DepositCustomField.Text = "Pfandart. Freifeld";
            this.lLx_DepositCustomField.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lLx_DepositBack
            // 
            this.lLx_DepositBack.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lLx_DepositBack.AutoSize = true;
            this.lLx_DepositBack.Location = new System.Drawing.Point(3, 131);
            this.lLx_DepositBack.Name = "lLx_DepositBack";
            this.lLx_DepositBack.Size = new System.Drawing.Size(96, 13);
            this.lLx_DepositBack.TabIndex = 19;
            this.lLx_DepositBack.Text = "Pfandartikel RÜCK";
            this.lLx_DepositBack.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lLx_Deposit
            // 
            this.lLx_Deposit.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lLx_Deposit.AutoSize = true;
            this.lLx_Deposit.Location = new System.Drawing.Point(3, 106);
            this.lLx_Deposit.Name = "lLx_Deposit";
            this.lLx_Deposit.Size = new System.Drawing.Size(63, 13);
            this.lLx_Deposit.TabIndex = 8;
            this.lLx_Deposit.Text = "Pfandartikel";
            this.lLx_Deposit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lLx_ArticleGroups
            // 
            this.lLx_ArticleGroups.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lLx_ArticleGroups.AutoSize = true;
            this.lLx_ArticleGroups.Location = new System.Drawing.Point(3, 81);
            this.lLx_ArticleGroups.Name = "lLx_ArticleGroups";
            this.lLx_ArticleGroups.Size = new System.Drawing.Size(118, 13);
            this.lLx_ArticleGroups.TabIndex = 6;
            this.lLx_ArticleGroups.Text = "Warengruppen / Artikel";
            this.lLx_ArticleGroups.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lLx_RegisterID
            // 
            this.lLx_RegisterID.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lLx_RegisterID.AutoSize = true;
            this.lLx_RegisterID.Location = new System.Drawing.Point(3, 56);
            this.lLx_RegisterID.Name = "lLx_RegisterID";
            this.lLx_RegisterID.Size = new System.Drawing.Size(99, 13);
            this.lLx_RegisterID.TabIndex = 30;
            this.lLx_RegisterID.Text = "Lexware Kassen-ID";
            // 
            // bLicense
            // 
            this.bLicense.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bLicense.Location = new System.Drawing.Point(11, 489);
            this.bLicense.Name = "bLicense";
            this.bLicense.Size = new System.Drawing.Size(56, 23);
            this.bLicense.TabIndex = 4;
            this.bLicense.Text = "Lizenz";
            this.bLicense.UseVisualStyleBackColor = true;
            this.bLicense.Click += new System.EventHandler(this.bLicense_Click);
            // 
            // tcGroups
            // 
            this.tcGroups.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tcGroups.Controls.Add(this.tabPage1);
            this.tcGroups.Controls.Add(this.tabPage2);
            this.tcGroups.Location = new System.Drawing.Point(12, 55);
            this.tcGroups.Name = "tcGroups";
            this.tcGroups.SelectedIndex = 0;
            this.tcGroups.Size = new System.Drawing.Size(478, 415);
            this.tcGroups.TabIndex = 1;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.tlpLexware);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(470, 389);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "LX";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.tlpRegister);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(470, 389);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "POS";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // bDeleteDbLogin
            // 
            this.bDeleteDbLogin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bDeleteDbLogin.Location = new System.Drawing.Point(73, 489);
            this.bDeleteDbLogin.Name = "bDeleteDbLogin";
            this.bDeleteDbLogin.Size = new System.Drawing.Size(107, 23);
            this.bDeleteDbLogin.TabIndex = 5;
            this.bDeleteDbLogin.Text = "DB Login löschen";
            this.bDeleteDbLogin.UseVisualStyleBackColor = true;
            this.bDeleteDbLogin.Click += new System.EventHandler(this.bDeleteDbLogin_Click);
            // 
            // fConfig
            // 
            this.AcceptButton = this.bOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(502, 573);
            this.Controls.Add(this.bDeleteDbLogin);
            this.Controls.Add(this.tcGroups);
            this.Controls.Add(this.bLicense);
            this.Controls.Add(this.pButtons);
            this.Controls.Add(this.pbTornerel);
            this.MaximumSize = new System.Drawing.Size(65536, 700);
            this.MinimumSize = new System.Drawing.Size(510, 560);
            this.Name = "fConfig";
            this.Text = "POS-Lx Konfiguration";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.fConfig_FormClosing);
            this.Shown += new System.EventHandler(this.fConfig_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.pbTornerel)).EndInit();
            this.pButtons.ResumeLayout(false);
            this.tlpRegister.ResumeLayout(false);
            this.tlpRegister.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.pNumberRange.ResumeLayout(false);
            this.pNumberRange.PerformLayout();
            this.pRg_BtnSetting.ResumeLayout(false);
            this.pRg_BtnSetting.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.pPaymentModes.ResumeLayout(false);
            this.tlpLexware.ResumeLayout(false);
            this.tlpLexware.PerformLayout();
            this.pDepositBackCustomField.ResumeLayout(false);
            this.pLx_DepositBack.ResumeLayout(false);
            this.pLx_DepositBack.PerformLayout();
            this.pLx_ArticleGroups.ResumeLayout(false);
            this.pLx_ArticleGroups.PerformLayout();
            this.pLx_Deposit.ResumeLayout(false);
            this.pLx_Deposit.PerformLayout();
            this.pLxVoucher.ResumeLayout(false);
            this.pLxVoucher.PerformLayout();
            this.pDepositCustomField.ResumeLayout(false);
            this.pCustomers.ResumeLayout(false);
            this.pCustomers.PerformLayout();
            this.tcGroups.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pbTornerel;
        private System.Windows.Forms.TableLayoutPanel tlpLexware;
        private System.Windows.Forms.ComboBox cbLx_Register;
        private System.Windows.Forms.Label lLx_Register;
        private System.Windows.Forms.Label lLx_Company;
        private System.Windows.Forms.ComboBox cbLx_Company;
        private System.Windows.Forms.TableLayoutPanel tlpRegister;
        private System.Windows.Forms.ComboBox cbSQL_Login;
        private System.Windows.Forms.Label lSQL_Login;
        private System.Windows.Forms.Label lReg_Type;
        private System.Windows.Forms.TextBox tbSQL_Pass;
        private System.Windows.Forms.Label lSQL_Pass;
        private System.Windows.Forms.TextBox tbSQL_User;
        private System.Windows.Forms.Label lSQL_User;
        private System.Windows.Forms.Label lSQL_Host;
        private System.Windows.Forms.TextBox tbSQL_Host;
        private System.Windows.Forms.ComboBox cbReg_Type;
        private System.Windows.Forms.Panel pButtons;
        private System.Windows.Forms.Button bReset;
        private System.Windows.Forms.Button bCancel;
        private System.Windows.Forms.Button bOk;
        private System.Windows.Forms.Label lLx_ArticleGroups;
        private System.Windows.Forms.Panel pLx_ArticleGroups;
        private System.Windows.Forms.Button bLx_ArticleGroups;
        private System.Windows.Forms.CheckBox chLx_ArticleGroups;
        private System.Windows.Forms.Label lLx_Deposit;
        private System.Windows.Forms.Panel pLx_Deposit;
        private System.Windows.Forms.Label lLx_DepositArticle;
        private System.Windows.Forms.Button bLx_DepositSearch;
        private System.Windows.Forms.Label lSQL_Company;
        private System.Windows.Forms.Panel pNumberRange;
        private System.Windows.Forms.Label lRgCompany;
        private System.Windows.Forms.Button bRgCompany;
        private System.Windows.Forms.ComboBox cbLx_TxIngredients;
        private System.Windows.Forms.Label lLx_Ingredients;
        private System.Windows.Forms.ComboBox cbLx_TxArticlename;
        private System.Windows.Forms.Label lLx_Articlename;
        private System.Windows.Forms.ComboBox cbTerminal;
        private System.Windows.Forms.Label lTerminal;
        private System.Windows.Forms.ComboBox cbLx_TxInfo;
        private System.Windows.Forms.Label lLx_Info;
        private System.Windows.Forms.Label lBtnSetting;
        private System.Windows.Forms.Panel pRg_BtnSetting;
        private System.Windows.Forms.CheckBox chBtnSort;
        private System.Windows.Forms.CheckBox chBtnAuto;
        private System.Windows.Forms.Button bAdmin;
        private System.Windows.Forms.Button bLicense;
        private System.Windows.Forms.CheckBox chBtnDelEmpty;
        private System.Windows.Forms.CheckBox chLx_ArticlesDeleteInGS;
        private System.Windows.Forms.TabControl tcGroups;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Panel pLxVoucher;
        private System.Windows.Forms.Label lLx_VoucherArticle;
        private System.Windows.Forms.Button bLx_VoucherSearch;
        private System.Windows.Forms.Label lLx_Voucher;
        private System.Windows.Forms.Label lLx_DepositCustomField;
        private System.Windows.Forms.ComboBox cbLx_DepositCustomField;
        private System.Windows.Forms.Panel pDepositCustomField;
        private System.Windows.Forms.Button bLx_DepositCF_Reset;
        private System.Windows.Forms.Button bLx_DepositArt_Reset;
        private System.Windows.Forms.Button bLx_Voucher_Reset;
        private System.Windows.Forms.Label lButtonGroups;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.CheckBox chBtnSubCatSort;
        private System.Windows.Forms.Label lLx_DepositBackCustomField;
        private System.Windows.Forms.Panel pLx_DepositBack;
        private System.Windows.Forms.Button bLx_DepositBackArt_Reset;
        private System.Windows.Forms.Label lLx_DepositBackArticle;
        private System.Windows.Forms.Button bLx_DepositBackSearch;
        private System.Windows.Forms.Label lLx_DepositBack;
        private System.Windows.Forms.Panel pDepositBackCustomField;
        private System.Windows.Forms.Button bLx_DepositBackCF_Reset;
        private System.Windows.Forms.ComboBox cbLx_DepositBackCustomField;
        private System.Windows.Forms.Label lInactives;
        private System.Windows.Forms.CheckBox chCustomersCreateInactive;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox chArticlesCreateInactives;
        private System.Windows.Forms.Label lCustomers;
        private System.Windows.Forms.Label lPaymentModes;
        private System.Windows.Forms.Panel pPaymentModes;
        private System.Windows.Forms.Button bPaymentModes;
        private System.Windows.Forms.Panel pCustomers;
        private System.Windows.Forms.CheckBox chCust_NoInReceipt;
        private System.Windows.Forms.CheckBox chCust_MatchcodeInReceipt;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.CheckBox chBalloonTipsHide;
        private System.Windows.Forms.Label lBalloonTips;
        private System.Windows.Forms.ComboBox cbLx_RegStockNo;
        private System.Windows.Forms.Label lLx_RegStockNo;
        private System.Windows.Forms.CheckBox chPriceZero_DEFGH;
        private System.Windows.Forms.Label lPricesDEF;
        private System.Windows.Forms.ComboBox cbLx_CostCenter;
        private System.Windows.Forms.Label lLx_CostCenter;
        private System.Windows.Forms.CheckBox chLx_ArticlesOnlyStock;
        private System.Windows.Forms.Button bDeleteDbLogin;
        private System.Windows.Forms.Label lLx_RegisterID;
        private System.Windows.Forms.TextBox tbLx_LexwareRegisterID;
    }
}
