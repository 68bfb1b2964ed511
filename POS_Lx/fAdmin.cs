/*
 * Admin window whose buttons each run one maintenance action after a yes/no prompt naming a
 * company read from the configuration form. Receipt and stock-journal actions pass a fix flag to
 * xLx and show the returned lines. The two GS delete actions first connect via SetupConn_GS and
 * then report OK or Fehler.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DortaNex;
using LorraTra;

namespace POS_Lx
{
	public partial class fAdmin : Form
	{
        /// <summary>
        /// Read on every action rather than copied, so configuration changes apply to the next
        /// click.
        /// </summary>
        private fConfig m_fConfig;

		public fAdmin(fConfig i_fConfig)
		{
			InitializeComponent();
            Icon = POS_Lx.Properties.Resources.Icon_Lx2Kasse_ICO;
            Text = "Admin Lx2Kasse 2022 1.54 für 2022";
            m_fConfig = i_fConfig;
            // The warning appears each time the window is constructed, before it is shown.
            MessageBox.Show("Bei unautorisierte Verwendung dieser Funktionen erlischt u.U. die Gewährleistung!\nBenutzung auf eigene Gefahr!", "Warnung", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

		private void b1LxPosSumCheck_Click(object sender, EventArgs e)
		{
			PosSum(false);
        }

		private void b1LxPosSumFix_Click(object sender, EventArgs e)
		{
			PosSum(true);
        }

		/// <summary>
		/// Shared by the check and fix buttons. i_bFix changes the prompt wording and is passed
		/// through to xLx.ReceiptsCheckAll. Nothing runs if the user answers No.
		/// </summary>
		protected void PosSum(bool i_bFix)
		{
            string sCompany = m_fConfig.m_rConfig.m_sRg_Company;
            if (MessageBox.Show("Belege " + (i_bFix ? "korrigieren" : "prüfen") + " für Firma: " + sCompany, "Frage", MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
                string[] sa = xLx.ReceiptsCheckAll(i_bFix, sCompany);
				MessageBox.Show(string.Join("\n", sa));
            }
		}

		private void b2StockCheck_Click(object sender, EventArgs e)
		{
			// Only the check variant is wired to a button.
			StockJournal(false);
        }

		protected void StockJournal(bool i_bFix)
		{
            string sCompany = m_fConfig.m_rConfig.m_sRg_Company;
            if (MessageBox.Show("Lagerjournal " + (i_bFix ? "korrigieren" : "prüfen für Firma: " + sCompany), "Frage", MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
                string[] sa = xLx.StockCheck(i_bFix, sCompany);
				MessageBox.Show(string.Join("\n", sa));
            }
		}

        /// <summary>
        /// Clears the xPOS_GS cache, then sets the SQL connection data and probes it. Returns true
        /// only if neither call throws; otherwise the exception message is shown and false is
        /// returned.
        /// </summary>
        protected bool SetupConn_GS()
        {
            xPOS_GS.ClearCache();

            Config rCfg = m_fConfig.m_rConfig;
            try
            {
                SQLConnData.Set(rCfg.m_sRg_Sql_Params, rCfg.m_sRg_Sql_Host,
                    rCfg.m_eRg_Type, rCfg.m_eRg_Sql_Login, rCfg.m_sRg_Sql_User, rCfg.m_sRg_Sql_Password);
                xPOS_GS.GsIsDBAlive();
                return (true);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Ausnahmefehler: " + ex.Message);
            }
            return (false);
        }

        private void bBtnMappingDelete_Click(object sender, EventArgs e)
        {
            // Abort without deleting when the connection failed, because the error was already
            // shown.
            if (!SetupConn_GS()) return;
            bool bRes = xPOS_GS.BtnDeleteAllProducts();

            MessageBox.Show("Ergebnis: " + (bRes ? "OK" : "Fehler"));
        }

        private void bGroupsDelete_Click(object sender, EventArgs e)
        {
            if (!SetupConn_GS()) return;
            bool bRes = xPOS_GS.BtnDeleteAllGroups();

            MessageBox.Show("Ergebnis: " + (bRes ? "OK" : "Fehler"));
        }

        private void b4StockCount_Click(object sender, EventArgs e)
		{
			StockCount(true);
        }

        /// <summary>
        /// Uses the Lx company rather than the Rg company used by the other checks. The stock id
        /// must be set before the repair call. The button always passes true.
        /// </summary>
        protected void StockCount(bool i_bFix)
        {
            string sCompany = m_fConfig.m_rConfig.m_sLx_Company;
            if (MessageBox.Show("2018 Lagerbestand " + (i_bFix ? "korrigieren" : "prüfen") + " für Firma: " + sCompany, "Frage", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                xLx.SetStockId2018(m_fConfig.m_rConfig.m_sLx_Reg_Stock_No);
                string[] sa = xLx.StockAmount2018_Repair();
                MessageBox.Show(string.Join("\n", sa));
            }
        }


	}
}
