/*
 * Dialog for showing or entering a license activation code. The constructor fills the first tab in
 * one of two ways: a read-only view of an existing activation, or the generated installation
 * request with the trial-license status. It also detaches the browser tab until it is needed. The
 * online-activation button reattaches that tab and posts the request, plus the key when known, to
 * Xlicense.m_sURL_auto. A result page carrying an "activation" field has its value copied into the
 * license box. OK parses that box with Xlicense.ParseLicense into license, serial, features and
 * signature, which callers read through the getters after DialogResult.OK.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Text;
using System.Drawing;
using System.Diagnostics;
using System.Web;


namespace Xlicense
{
    public class fLicense : Form
    {
        /// <summary>
        /// Keeps the online page while it is detached (Parent null), so ActivateOnlineTab can
        /// reattach it; stays null when the tab control has fewer than two pages.
        /// </summary>
        private Control m_rDisabledTabControl           = null;                  // when activation page not shown
        /// <summary>
        /// Result for GetLicense; set only by CollectLicense and null after ResetLicense or Cancel.
        /// </summary>
        private string m_sLicense;
        private string m_sActivatedSerial;
        private string m_sFeatures;
        private string m_sFeaturesSignature;

        /// <summary>
        /// Generated lazily once in SetRequest, so every display and every post uses the same
        /// request text.
        /// </summary>
        private string m_sRequest;
        /// <summary>
        /// Set only when SetLicense gets a non-empty license; when non-null it is sent as "key" in
        /// the activation post and shown on the offline page.
        /// </summary>
        private string m_sLicenseKey;

        /// <summary>
        /// Navigated to in order to clear the browser; OnDocumentCompleted ignores its completion.
        /// </summary>
        private string m_sURL_BLANK                     = "about:blank";

        private DalratraSerial m_rDalratraSerial                = Xlicense.GetDalratraSerial();
        private DalratraSerial2 m_rDalratraSerial2              = Xlicense.GetDalratraSerial2();

        private IContainer              components;
        private TabControl              m_rTabControl;
        private TabPage                 tabPage1;
        private Label                   m_rLabelLicense;
        private TextBox                 m_rTextBoxRequest;
        private Button                  m_rButtonCancel;
        private Button                  m_rButtonOk;
        private TextBox                 m_rTextBoxLicense;
        private Label                   m_rLabelRequest;
        private TabPage                 tabPage2;
        private WebBrowser              m_rWebBrowser;
        private StatusStrip             m_rStatusStrip;
        private ToolStripStatusLabel    m_rToolStripStatusLabel;
        private Button                  m_rButtonLicenseEval;
        private Label                   m_rLabelLicenseEval;
        private Button                  m_rButtonOnlineActivation;
        private LinkLabel               m_rLinkLabelActivation;

        public fLicense()
        {
            InitializeComponent();
            ClientSize = Size;                  // for the TabControl to work

            // Chooses between the read-only status view and the activation view below.
            bool bIsActivated               = Xlicense.GetDalratraRequest().IsLicenseExisting();
            string sResText01               = "Ihre Installationskennung:";
            string sResText02               = "oder kopieren Sie den Aktivierungscode hier hinein:";

            Text                            = "Lizenzschlüssel";
            m_rLinkLabelActivation.Text     = "Öffne manuelle Aktivierung im Webbrowser";

            SetMessage(sResText01, sResText02);
            m_sActivatedSerial              = m_rDalratraSerial.GetSerial();

            if (m_rTabControl.Controls.Count > 1)
            {   m_rTabControl.Controls[0].Text  = "Lizenz";
                m_rTabControl.Controls[1].Text  = "Online";

                if (bIsActivated)
                    m_rTabControl.Controls[0].Text  = "Lizenzstatus";

                m_rDisabledTabControl           = m_rTabControl.Controls[1];
                // Clearing Parent removes the page from the tab strip while m_rDisabledTabControl
                // keeps the reference.
                m_rTabControl.Controls[1].Parent= null;
            }

            m_rButtonOnlineActivation.Text      = "Geführte Online-Aktivierung";

            // Activated: the request box shows the serial, license entry, OK and the manual link
            // are hidden, and the online button becomes a re-download.
            if (bIsActivated)
            {   byte[] arb                  = Dalratra.GetStringBytes(m_sActivatedSerial);                // cancel converting UTF8 to Windows-1252
                m_sActivatedSerial              = (new UTF8Encoding()).GetString(arb);
                m_rLabelRequest.Text            = "Die Lizenz ist bereits aktiviert:";
                m_rTextBoxRequest.Text          = m_sActivatedSerial;
                m_rLabelLicense.Text            = "Ihr Aktivierungscode lautet:";

                m_rTextBoxLicense.ReadOnly      = true;
                m_rLinkLabelActivation.Visible  = false;
                m_rButtonOk.Enabled             = false;
                m_rLabelLicense.Visible         = false;
                m_rTextBoxLicense.Visible       = false;
                m_rLabelLicenseEval.Visible     = false;
                m_rButtonOnlineActivation.Text  = "Lizenz neu herunterladen";
            }
            else
            {
                // Not activated: the request is generated and shown, and the trial status is
                // printed.
                SetRequest();
                IfEvalLicenseCreated();
            }

            // Without an activation this stays "", so SetLicense returns early and m_sLicenseKey
            // stays null, meaning no key is posted.
            string sLicense     = "";
            if (bIsActivated)
            {   sLicense        = Xlicense.GetDalratraSerial().GetSerial();
            }

            SetLicense(m_sActivatedSerial, sLicense);
        }

        public void                     SetMessage(string i_sMessage1, string i_sMessage2)
        {
            m_rLabelRequest.Text            = i_sMessage1;
            m_rLabelLicense.Text            = i_sMessage2;
        }

        public void                     SetRequest()
        {
            if (m_sRequest == null)
            {   string sRequest             = Xlicense.GetDalratraRequest().GenerateLicenseRequest();
                m_sRequest                  = sRequest;
            }

            m_rTextBoxRequest.Text      = m_sRequest;
        }

        public string                   GetActivatedSerial()                // license key
        {   return m_sActivatedSerial;
        }

        public string                   GetFeatures()
        {   return m_sFeatures;
        }

        public string                   GetFeaturesSignature()
        {   return m_sFeaturesSignature;
        }

        public string                   GetLicense()
        {   return m_sLicense;
        }

        private void                    ResetLicense()
        {   m_sLicense                  = null;
        }

        public void                     SetLicense(string i_sKey, string i_sLicense)
        {
            // The collected result is cleared even on the early return; an empty license leaves
            // the text box and key unchanged.
            ResetLicense();

            if (i_sLicense == null || i_sLicense.Length == 0)
                return;

            m_sLicenseKey               = i_sKey;
            m_rTextBoxLicense.Text      = i_sLicense;
        }

        public void                     CollectLicense()
        {
            ResetLicense();
            string sLicense                 = m_rTextBoxLicense.Text;

            // A non-null result must hold at least four entries, read as license, serial, features
            // and signature. On null, the raw text becomes the license and the other fields keep
            // their earlier values.
            string[] sLicenses              = Xlicense.ParseLicense(sLicense);
            if (sLicenses != null)
            {   sLicense                    = sLicenses[0];
                m_sActivatedSerial          = sLicenses[1];
                m_sFeatures                 = sLicenses[2];
                m_sFeaturesSignature        = sLicenses[3];
            }
            
            m_sLicense                      = sLicense;
        }

        private void                    m_rButtonOk_Click(object sender, EventArgs e)
        {   CollectLicense();
            // CollectLicense runs before OK is set, so the getters already hold the parsed values
            // when the caller sees OK.
            DialogResult                    = DialogResult.OK;
            Close();
        }

        private void                    m_rButtonCancel_Click(object sender, EventArgs e)
        {   ResetLicense();
            DialogResult                    = DialogResult.Cancel;
            Close();
        }

        private void                    m_rButtonLicenseEval_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The message depends on the trial file. A valid trial gives "gültig bis" plus the end
        /// date. An invalid trial whose Check still returns a date gives "abgelaufen am" plus that
        /// date. Otherwise the trial is reported as invalid. With i_bTestValid true, Check is
        /// skipped through short-circuiting and the date comes from i_sEndDate.
        /// </summary>
        private void IfEvalLicenseCreated(string i_sEndDate = null, bool i_bTestValid = false)
        {
            if (m_rDalratraSerial2.IsFileExisting())
            {   string sEndDate         = "";
                if (i_sEndDate != null) sEndDate        = i_sEndDate;

                string sMessage;
                if (i_bTestValid || m_rDalratraSerial2.Check(out sEndDate, true))
                    sMessage                = "Testlizenz für \"" + m_rDalratraSerial2.GetCustomer() + "\"\r\ngültig bis: ";
                else if (sEndDate.Length > 0)
                    sMessage                = "Testlizenz für \"" + m_rDalratraSerial2.GetCustomer() + "\"\r\nabgelaufen am: ";
                else
                    sMessage                = "Testlizenz ungültig.";

                // For the invalid case sEndDate is empty, so nothing is appended.
                sMessage                    +=  sEndDate;

            // print
                m_rLabelLicenseEval.Text    = sMessage;
            }
            else
            {   m_rLabelLicenseEval.Text    = "";
            }
        }

        private void                        m_rButtonOnlineActivation_Click(
                                                object          sender,
                                                EventArgs       e)
        {   ActivateOnlineTab();
        }

        private void                        ActivateOnlineTab()
        {

            m_rWebBrowser.Navigate(m_sURL_BLANK);                 // destroy earlier activation page

        // restore activation page
            if (m_rDisabledTabControl != null)
            {   m_rDisabledTabControl.Parent= m_rTabControl;
            }

            // Index 1 exists only while the online page is attached, so this guard avoids
            // selecting a missing tab.
            if (m_rTabControl.TabCount > 1)
            {   m_rTabControl.SelectedIndex = 1;
            }

        // variants: new activation, re-activate, download license, re-download license
            SetRequest();

            string sRequest                 = System.Web.HttpUtility.UrlEncode(m_sRequest);     // delivers encoding UTF8

            // For example, a request "A B" gives "mode=auto&req=A+B".
            string sPostBuffer              = "mode=auto&req=" + sRequest;

            if (m_sLicenseKey != null)
            {   string sKey                 = System.Web.HttpUtility.UrlEncode(m_sLicenseKey);
                sPostBuffer                 += "&key=" + sKey;
            }

            m_rTextBoxRequest.Text          = m_sRequest;

            // The body is sent as UTF-8 bytes with a form content type, matching the encoding
            // UrlEncode used.
            byte[] arbPostBuffer            = (new UTF8Encoding()).GetBytes(sPostBuffer);

            string sURL                     = Xlicense.m_sURL_auto;
            // For example, "base?x=1" becomes "base", so the only parameters reaching the server
            // are those in the posted body.
            int nLength                     = sURL.LastIndexOf("?");
            if (nLength != -1)
            {   sURL                        = sURL.Substring(0, nLength);       // remove trouble maker GET parameter
            }

            string sAdditionalHeaders       = "Content-Type: application/x-www-form-urlencoded";

            // Passing post data makes this navigation a POST to the current frame.
            m_rWebBrowser.Navigate(sURL, "", arbPostBuffer, sAdditionalHeaders);
        }

        private void                    OnDocumentCompleted(
                                            object sender, 
                                            WebBrowserDocumentCompletedEventArgs e)
        {           
            if (e.Url.AbsoluteUri == m_sURL_BLANK)  return;                         // fire event only for real file name

            WebBrowser rWeb                 = (WebBrowser)sender;

            // The fallback page shows the manual URL together with the HTML-encoded request and
            // key. The license box below is then opened for manual entry.
            if (rWeb.Document.GetElementById("xtraport") == null)     // Dalratra port hard-wired in page? so page is not the our app!
            {   rWeb.DocumentText           = 
                                            "Keine Internetverbindung zum Aktivierungsserver." +
                                            "<br><br>" +
                                            "Manuelle Aktivierung: <b>" + Xlicense.m_sURL_manual + "</b>" +
                                            "<br><br>" +
                                            "Installationskennung: " + HttpUtility.HtmlEncode(m_sRequest) + 
                                            "<br>" + 
                                            "Lizenzschlüssel: " + HttpUtility.HtmlEncode(m_sLicenseKey);

                m_rLabelLicense.Text        = "Neuer Aktivierungscode:";
                m_rLabelLicense.Visible     = true;
                m_rTextBoxLicense.Text      = "";
                m_rTextBoxLicense.ReadOnly  = false;
                m_rTextBoxLicense.Visible   = true;
                m_rButtonOk.Text            = "Ok";
                m_rButtonOk.Enabled         = true;
            }

            // The result page is recognised by this title, and a value is taken only from an INPUT
            // or TEXTAREA element with id "activation".
            if (rWeb.DocumentTitle == "--activation--")
            {   HtmlElement htmlE       = rWeb.Document.GetElementById("activation");
                if (htmlE != null)
                {   if (htmlE.TagName == "INPUT" || htmlE.TagName == "TEXTAREA")
                    {   string sValue   = htmlE.GetAttribute("value");

                        m_rTextBoxLicense.Visible   = true;
                        m_rTextBoxLicense.Text      = sValue;

                        if (m_rTabControl.TabCount > 0)
                        {   m_rTabControl.SelectedIndex = 0;
                        }

                    // lock activation page
                        if (m_rTabControl.Controls.Count > 1)
                        {   m_rTabControl.Controls.RemoveAt(1);
                        }

                        // Button and link are disabled against a second run; the user confirms
                        // with OK, which parses the copied value in CollectLicense.
                        m_rButtonOnlineActivation.Enabled   = false;
                        m_rLinkLabelActivation.Enabled      = false;
                        m_rLabelRequest.Text        = "Ihre Installationskennung:";
                        m_rLabelLicense.Text        = "Ihr Aktivierungscode:";
                        m_rLabelLicenseEval.Visible = false;
                        m_rButtonOk.Text            = "Ok";
                        m_rButtonOk.Enabled         = true;
                        m_rButtonOk.Focus();
                        m_rButtonOk.Select();
                    }
                }
            }
        }

        private void                    LinkLabelActivation_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the manual activation address through the shell's default handler.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(Xlicense.m_sURL_manual));
        }

        protected override void         Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void                    InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = 
                new System.ComponentModel.ComponentResourceManager(typeof(fLicense));
            this.m_rTabControl = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.m_rLinkLabelActivation = new System.Windows.Forms.LinkLabel();
            this.m_rButtonOnlineActivation = new System.Windows.Forms.Button();
            this.m_rLabelLicenseEval = new System.Windows.Forms.Label();
            this.m_rButtonLicenseEval = new System.Windows.Forms.Button();
            this.m_rLabelLicense = new System.Windows.Forms.Label();
            this.m_rTextBoxRequest = new System.Windows.Forms.TextBox();
            this.m_rButtonCancel = new System.Windows.Forms.Button();
            this.m_rButtonOk = new System.Windows.Forms.Button();
            this.m_rTextBoxLicense = new System.Windows.Forms.TextBox();
            this.m_rLabelRequest = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.m_rStatusStrip = new System.Windows.Forms.StatusStrip();
            this.m_rToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.m_rWebBrowser = new System.Windows.Forms.WebBrowser();
            this.m_rTabControl.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.m_rStatusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_rTabControl
            // 
            this.m_rTabControl.Controls.Add(this.tabPage1);
            this.m_rTabControl.Controls.Add(this.tabPage2);
            this.m_rTabControl.Location = new System.Drawing.Point(12, 12);
            this.m_rTabControl.Name = "m_rTabControl";
            this.m_rTabControl.SelectedIndex = 0;
            this.m_rTabControl.Size = new System.Drawing.Size(318, 399);
            this.m_rTabControl.TabIndex = 7;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.m_rLinkLabelActivation);
            this.tabPage1.Controls.Add(this.m_rButtonOnlineActivation);
            this.tabPage1.Controls.Add(this.m_rLabelLicenseEval);
            this.tabPage1.Controls.Add(this.m_rButtonLicenseEval);
            this.tabPage1.Controls.Add(this.m_rLabelLicense);
            this.tabPage1.Controls.Add(this.m_rTextBoxRequest);
            this.tabPage1.Controls.Add(this.m_rButtonCancel);
            this.tabPage1.Controls.Add(this.m_rButtonOk);
            this.tabPage1.Controls.Add(this.m_rTextBoxLicense);
            this.tabPage1.Controls.Add(this.m_rLabelRequest);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(310, 373);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // m_rLinkLabelActivation
            // 
            this.m_rLinkLabelActivation.AutoSize = true;
            this.m_rLinkLabelActivation.Location = new System.Drawing.Point(3, 144);
            this.m_rLinkLabelActivation.Name = "m_rLinkLabelActivation";
            this.m_rLinkLabelActivation.Size = new System.Drawing.Size(117, 13);
            this.m_rLinkLabelActivation.TabIndex = 15;
            this.m_rLinkLabelActivation.TabStop = true;
            this.m_rLinkLabelActivation.Text = "m_rLinkLabelActivation";
            this.m_rLinkLabelActivation.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkLabelActivation_LinkClicked);
            // 
            // m_rButtonOnlineActivation
            // 
            this.m_rButtonOnlineActivation.Location = new System.Drawing.Point(6, 78);
            this.m_rButtonOnlineActivation.Name = "m_rButtonOnlineActivation";
            this.m_rButtonOnlineActivation.Size = new System.Drawing.Size(153, 23);
            this.m_rButtonOnlineActivation.TabIndex = 14;
            this.m_rButtonOnlineActivation.Text = "m_rButtonOnlineActivation";
            this.m_rButtonOnlineActivation.UseVisualStyleBackColor = true;
            this.m_rButtonOnlineActivation.Click += new System.EventHandler(this.m_rButtonOnlineActivation_Click);
            // 
            // m_rLabelLicenseEval
            // 
            this.m_rLabelLicenseEval.Location = new System.Drawing.Point(3, 182);
            this.m_rLabelLicenseEval.Name = "m_rLabelLicenseEval";
            this.m_rLabelLicenseEval.Size = new System.Drawing.Size(289, 33);
            this.m_rLabelLicenseEval.TabIndex = 13;
            this.m_rLabelLicenseEval.Text = "m_rLabelLicenseEval";
            // 
            // m_rButtonLicenseEval
            // 
            this.m_rButtonLicenseEval.Enabled = false;
            this.m_rButtonLicenseEval.Location = new System.Drawing.Point(9, 218);
            this.m_rButtonLicenseEval.Name = "m_rButtonLicenseEval";
            this.m_rButtonLicenseEval.Size = new System.Drawing.Size(153, 23);
            this.m_rButtonLicenseEval.TabIndex = 12;
            this.m_rButtonLicenseEval.Text = "m_rButtonLicenseEval";
            this.m_rButtonLicenseEval.UseVisualStyleBackColor = true;
            this.m_rButtonLicenseEval.Visible = false;
            this.m_rButtonLicenseEval.Click += new System.EventHandler(this.m_rButtonLicenseEval_Click);
            // 
            // m_rLabelLicense
            // 
            this.m_rLabelLicense.Location = new System.Drawing.Point(3, 104);
            this.m_rLabelLicense.Name = "m_rLabelLicense";
            this.m_rLabelLicense.Size = new System.Drawing.Size(295, 14);
            this.m_rLabelLicense.TabIndex = 11;
            this.m_rLabelLicense.Text = "m_rLabelLicense";
            // 
            // m_rTextBoxRequest
            // 
            this.m_rTextBoxRequest.Cursor = System.Windows.Forms.Cursors.Default;
            this.m_rTextBoxRequest.Location = new System.Drawing.Point(6, 43);
            this.m_rTextBoxRequest.Name = "m_rTextBoxRequest";
            this.m_rTextBoxRequest.ReadOnly = true;
            this.m_rTextBoxRequest.Size = new System.Drawing.Size(292, 20);
            this.m_rTextBoxRequest.TabIndex = 10;
            this.m_rTextBoxRequest.WordWrap = false;
            // 
            // m_rButtonCancel
            // 
            this.m_rButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_rButtonCancel.Location = new System.Drawing.Point(87, 345);
            this.m_rButtonCancel.Name = "m_rButtonCancel";
            this.m_rButtonCancel.Size = new System.Drawing.Size(75, 22);
            this.m_rButtonCancel.TabIndex = 9;
            this.m_rButtonCancel.Text = "Abbrechen";
            this.m_rButtonCancel.UseVisualStyleBackColor = true;
            this.m_rButtonCancel.Click += new System.EventHandler(this.m_rButtonCancel_Click);
            // 
            // m_rButtonOk
            // 
            this.m_rButtonOk.Location = new System.Drawing.Point(6, 345);
            this.m_rButtonOk.Name = "m_rButtonOk";
            this.m_rButtonOk.Size = new System.Drawing.Size(75, 22);
            this.m_rButtonOk.TabIndex = 8;
            this.m_rButtonOk.Text = "Ok";
            this.m_rButtonOk.UseVisualStyleBackColor = true;
            this.m_rButtonOk.Click += new System.EventHandler(this.m_rButtonOk_Click);
            // 
            // m_rTextBoxLicense
            // 
            this.m_rTextBoxLicense.Cursor = System.Windows.Forms.Cursors.Default;
            this.m_rTextBoxLicense.Location = new System.Drawing.Point(6, 121);
            this.m_rTextBoxLicense.Name = "m_rTextBoxLicense";
            this.m_rTextBoxLicense.Size = new System.Drawing.Size(292, 20);
            this.m_rTextBoxLicense.TabIndex = 7;
            this.m_rTextBoxLicense.WordWrap = false;
            // 
            // m_rLabelRequest
            // 
            this.m_rLabelRequest.Location = new System.Drawing.Point(3, 25);
            this.m_rLabelRequest.Name = "m_rLabelRequest";
            this.m_rLabelRequest.Size = new System.Drawing.Size(292, 15);
            this.m_rLabelRequest.TabIndex = 6;
            this.m_rLabelRequest.Text = "m_rLabelRequest";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.m_rStatusStrip);
            this.tabPage2.Controls.Add(this.m_rWebBrowser);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(310, 373);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // m_rStatusStrip
            // 
            this.m_rStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_rToolStripStatusLabel});
            this.m_rStatusStrip.Location = new System.Drawing.Point(3, 348);
            this.m_rStatusStrip.Name = "m_rStatusStrip";
            this.m_rStatusStrip.Size = new System.Drawing.Size(304, 22);
            this.m_rStatusStrip.TabIndex = 8;
            this.m_rStatusStrip.Text = "statusStrip1";
            this.m_rStatusStrip.Visible = false;
            // 
            // m_rToolStripStatusLabel
            // 
            this.m_rToolStripStatusLabel.Name = "m_rToolStripStatusLabel";
            this.m_rToolStripStatusLabel.Size = new System.Drawing.Size(19, 17);
            this.m_rToolStripStatusLabel.Text = "---";
            // 
            // m_rWebBrowser
            // 
            this.m_rWebBrowser.AllowWebBrowserDrop = false;
            this.m_rWebBrowser.IsWebBrowserContextMenuEnabled = false;
            this.m_rWebBrowser.Location = new System.Drawing.Point(6, 6);
            this.m_rWebBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.m_rWebBrowser.Name = "m_rWebBrowser";
            this.m_rWebBrowser.Size = new System.Drawing.Size(298, 361);
            this.m_rWebBrowser.TabIndex = 7;
            this.m_rWebBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.OnDocumentCompleted);
            // 
            // fLicense
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(344, 425);
            this.Controls.Add(this.m_rTabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(350, 450);
            this.MinimumSize = new System.Drawing.Size(350, 450);
            this.Name = "fLicense";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Lizenzschlüssel";
            this.m_rTabControl.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.m_rStatusStrip.ResumeLayout(false);
            this.m_rStatusStrip.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
