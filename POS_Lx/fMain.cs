/*
 * Main window of a tray program that runs article, customer and receipt imports and logs their
 * progress. Buttons set m_eActivity and start bwActivity, whose DoWork calls the Import singleton;
 * the constructor registers the form with Import so that code can report back. Messages from a
 * second instance reach WndProc and are passed to tAutoImport, which exists only once the form has
 * been shown. While m_bProcessing is set by ProcessTask, AddTextLine buffers lines in m_saText,
 * and ProcessTask(false) writes them all to tbMain. In tray mode, closing only hides the window
 * unless m_bShallClose was set first.
 */
using POS_Lx.DlgMessageBox;
using POS_Lx.Properties;
using POS_Lx.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace POS_Lx {
	public class fMain : Form {
		public delegate void ShowErrorEx(Exception e);
		public delegate void ShowErrorText(string i_sError);
		public delegate void ProcessTask_(bool i_bbegin = true);

		// --- globals ---
		private ShowErrorText m_rShowErrorText = null;
		private ShowErrorEx m_rShowErrorEx = null;
		private ProcessTask_ m_rProcessTask = null;
		/// <summary>
		/// Switches AddTextLine between buffering and appending, and makes closing ask before
		/// ending a running task.
		/// </summary>
		private bool m_bProcessing = false;
		/// <summary>
		/// Set in fMain_Shown; when true, closing and minimizing hide the window instead.
		/// </summary>
		private bool m_bTrayMode = true;
		/// <summary>
		/// Must be set before Close or Application.Exit, or fMain_FormClosing cancels the close in
		/// tray mode.
		/// </summary>
		private bool m_bShallClose = false;
		private bool m_bForceShow = false;
		/// <summary>
		/// True only while ShowInfo or ShowError has a message box up; ShowWindowIfDialogOpen reads
		/// it.
		/// </summary>
		private bool m_bDialogOpen = false;
		private List<string> m_saText = new List<string>();
		/// <summary>
		/// Stays null until fMain_Shown, so WndProc ignores single-instance messages before then.
		/// </summary>
		private tAutoImport m_tAutoImport = null;
		private bool m_bHideBalloonTips = true;
		int m_iProgressCounter = 0;
		private eActivity m_eActivity;
		/// <summary>
		/// Saved by HideMe and restored by ShowMe; the enum default is Normal.
		/// </summary>
		private FormWindowState m_rOldWindowState;

		// --- controls ---
		private IContainer components = null;
		private TextBox tbMain;
		private TableLayoutPanel tlpMain;
		private Panel panel1;
		private Button bReceipts;
		private Button bArticles;
		private NotifyIcon niTray;
		private ContextMenuStrip cmsTray;
		private ToolStripMenuItem tsmiOpen;
		private ToolStripMenuItem tsmiExit;
		private ToolStripMenuItem tsmiConfig;
		private ProgressBar pbProgress;
		private Label lActivity;
		private Button bCustomers;
		private ContextMenuStrip cmsArticles;
		private ToolStripMenuItem tsmiArticlesQuick;
		private ToolStripMenuItem tsmiArticlesFull;
		private BackgroundWorker bwActivity;
		private PictureBox imgArticles;

		// --- interface ---
		public fMain(bool i_bForceShow)
		{
			InitializeComponent();

			Icon = Resources.Icon_Lx2Kasse_ICO;
			Text = "Lx2Kasse 2022 1.54 für 2022";
			Text += Program.m_sEvalLicenseText;
			niTray.Text = "Lx2Kasse";
			niTray.Icon = Resources.Icon_Lx2Kasse_ICO;
			imgArticles.Image = Resources.Rabbit;

			m_bForceShow = i_bForceShow;

			// Gives the Import singleton this form so import code can log and report to it.
			Import.GetInstance().SetForm(this);
			// Delegates are built once so the worker thread can marshal calls onto the UI thread
			// with Invoke.
			m_rShowErrorText = new ShowErrorText(ShowError);
			m_rShowErrorEx = new ShowErrorEx(ShowError);
			m_rProcessTask = new ProcessTask_(ProcessTask);
		}
		private void fMain_Shown(object sender, EventArgs e)
		{
			Cursor = Cursors.WaitCursor;
			m_bTrayMode = Program.CheckStandardActivities();
			// The window is hidden only in tray mode and only when the caller did not force it to
			// show.
			if (!m_bForceShow && m_bTrayMode)
			{
				// --- we are in tray mode ---
				Hide();
			}
			niTray.Visible = true;
			ShowBalloonTip("Lx2Kasse bereit");
			// Customer import is enabled only when the Kundenimport feature is active;
			// ProcessTask(false) repeats this check.
			bCustomers.Enabled = Program.IsFeatureActive("Kundenimport");
			// Starting here, after the window exists, makes WndProc begin forwarding messages.
			m_tAutoImport = new tAutoImport(this);
			m_tAutoImport.Start();
			Cursor = Cursors.Default;
		}
		public void ThreadStop()
		{
			if (m_tAutoImport != null)
			{
				m_tAutoImport.Stop();
			}
		}
		protected override void WndProc(ref Message message)
		{
			if (m_tAutoImport != null)
			{
				// --- single instance ---
				if (message.Msg == SingleInstance.WM_SHOWFIRSTINSTANCE)
				{
					ShowWindow();
				}
				else if (message.Msg == SingleInstance.WM_SHOWCONFIG)
				{
					ShowBalloonTip("Konfiguration wird geöffnet...");
					m_tAutoImport.MsgShowConfig();
				}
				else if (message.Msg == SingleInstance.WM_EXIT)
				{
					ShowBalloonTip("Beenden...");
					m_bShallClose = true;
					Application.Exit();
				}
				else if (message.Msg == SingleInstance.WM_ARTICLES)
				{
					m_tAutoImport.MsgArticles(true);
				}
				else if (message.Msg == SingleInstance.WM_ARTICLES_FULL)
				{
					m_tAutoImport.MsgArticles(false);
				}
				else if (message.Msg == SingleInstance.WM_CUSTOMERS)
				{
					m_tAutoImport.MsgCustomers();
				}
				else if (message.Msg == SingleInstance.WM_RECEIPTS)
				{
					m_tAutoImport.MsgReceipts();
				}
			}
			// Every message, handled or not, still goes to the base handler.
			base.WndProc(ref message);
		}
		public void ShowWindow()
		{
			WinApi.ShowToFront(Handle);
		}
		public void ShowWindowIfDialogOpen()
		{
			if (m_bDialogOpen)
			{
				WinApi.ShowToFront(Handle);
			}
		}
		private void bArticles_Click(object sender, EventArgs e)
		{
			Button l_bSender = (Button)sender;
			bool l_bQuick = false;
			// Quick mode follows the check state of tsmiArticlesQuick in the button's menu; if the
			// item is not found, l_bQuick stays false and a full import runs.
			foreach (ToolStripMenuItem l_rMenuItem in l_bSender.ContextMenuStrip.Items)
			{
				if (l_rMenuItem == tsmiArticlesQuick)
				{
					l_bQuick = l_rMenuItem.Checked;
					break;
				}
			}
			m_eActivity = eActivity.Articles;
			// The flag travels as the worker argument and is unboxed in bwActivity_DoWork;
			// RunWorkerAsync throws InvalidOperationException while the worker is still busy.
			bwActivity.RunWorkerAsync(l_bQuick);
		}
		private void imgArticles_Click(object sender, EventArgs e)
		{
			PictureBox l_imgSender = (PictureBox)sender;
			// Opens the mode menu at the picture's top-left corner, so a click on the image
			// chooses quick or full import.
			this.bArticles.ContextMenuStrip.Show(l_imgSender, 0, 0);
		}
		private void bCustomers_Click(object sender, EventArgs e)
		{
			m_eActivity = eActivity.Customers;
			bwActivity.RunWorkerAsync();
		}
		private void bReceipts_Click(object sender, EventArgs e)
		{
			m_eActivity = eActivity.Receipts;
			bwActivity.RunWorkerAsync();
		}
		private void niTray_MouseClick(object sender, MouseEventArgs e)
		{
			// Only the left button toggles the window; the right button opens cmsTray through the
			// NotifyIcon's ContextMenuStrip.
			if (e.Button != MouseButtons.Left)
			{
				return;
			}
			if (!Visible)
			{
				ShowMe();
			}
			else
			{
				HideMe();
			}
		}
		private void cmsTray_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			ToolStripItem l_rSender = e.ClickedItem;
			if (l_rSender == tsmiOpen)
			{
				ShowMe();
			}
			else if (l_rSender == tsmiExit)
			{
				// Set before Close so fMain_FormClosing does not cancel and hide.
				m_bShallClose = true;
				Close();
			}
		}
		private void cmsArticles_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			ToolStripItem l_rSender = e.ClickedItem;
			// Unchecking every item and then checking the clicked one makes the menu act like
			// radio buttons; the image then shows the chosen mode.
			foreach (ToolStripItem l_rMenuItem in l_rSender.Owner.Items)
			{
				if (l_rMenuItem is ToolStripMenuItem)
				{
					((ToolStripMenuItem)l_rMenuItem).Checked = false;
				}
			}
			if (l_rSender is ToolStripMenuItem)
			{
				((ToolStripMenuItem)l_rSender).Checked = true;
			}
			if (l_rSender == tsmiArticlesQuick)
			{
				imgArticles.Image = Resources.Rabbit;
			}
			else if (l_rSender == tsmiArticlesFull)
			{
				imgArticles.Image = Resources.Turtle;
			}
		}
		public void HideMe()
		{
			m_rOldWindowState = WindowState;
			Hide();
		}
		public void ShowMe()
		{
			// A saved Minimized state becomes Normal, so showing the window does not minimize it
			// again.
			if (m_rOldWindowState == FormWindowState.Minimized)
			{
				m_rOldWindowState = FormWindowState.Normal;
			}
			Show();
			Activate();
			WindowState = m_rOldWindowState;
			this.Focus();
			this.BringToFront();
		}
		private void fMain_FormClosing(object sender, FormClosingEventArgs e)
		{
			// In tray mode, a close without m_bShallClose becomes a hide.
			if (m_bTrayMode && !m_bShallClose)
			{
				e.Cancel = true;
				HideMe();
			}
			else
			{
				// With a task running, answering No keeps the form open; otherwise ThreadStop
				// stops the auto-import thread.
				if (m_bProcessing)
				{
					if (MessageBox.Show(
						"Laufenden Vorgang abbrechen?",
						"Frage",
						MessageBoxButtons.YesNo) == DialogResult.No)
					{
						e.Cancel = true;
						return;
					}
				}
				ThreadStop();
			}
		}
		private void fMain_Resize(object sender, EventArgs e)
		{
			if (m_bTrayMode && WindowState == FormWindowState.Minimized)
			{
				Hide();
			}
		}
		public void AddTextLine(string i_sLine, int i_iProgress = -1)
		{
			if (i_sLine != null)
			{
				// Newlines become spaces, so each call adds exactly one log line.
				i_sLine = i_sLine.Replace("\n", " ");
				if (m_bProcessing)
				{
					// During a task, lines are kept for ProcessTask(false), and the box shows only
					// the latest one.
					m_saText.Add(i_sLine);
					tbMain.Text = i_sLine;
				}
				else
				{
					// The caret goes to the start of the new line; for example, text "ab\r\n"
					// (length 4) plus "cd" puts it at 4.
					int l_iColBegin = tbMain.Text.Length;
					tbMain.Text += i_sLine + "\r\n";
					tbMain.SelectionStart = l_iColBegin;
					tbMain.SelectionLength = 0;
					tbMain.ScrollToCaret();
				}
			}
			// The default -1, or any value above Maximum, leaves the bar unchanged.
			if (i_iProgress >= 0 && i_iProgress <= pbProgress.Maximum)
			{
				pbProgress.Value = i_iProgress;
			}
			m_iProgressCounter++;
			if (m_iProgressCounter == 10)
			{
				m_iProgressCounter = 0;
			}
		}
		public void SetHideBalloonTips(bool i_bHide)
		{
			m_bHideBalloonTips = i_bHide;
		}
		public void ShowBalloonTip(string i_sMessage)
		{
			if (!m_bHideBalloonTips)
			{
				// The balloon is shown with a 1000 ms timeout.
				niTray.ShowBalloonTip(1000, "Info", i_sMessage, ToolTipIcon.Info);
			}
		}
		public void SetActivity(string i_sText)
		{
			lActivity.Text = i_sText;
		}
		/// <summary>
		/// true clears the log, shows the bar and disables the buttons; false writes the buffered
		/// lines and re-enables them.
		/// </summary>
		public void ProcessTask(bool i_bBegin)
		{
			this.m_bProcessing = i_bBegin;

			if (i_bBegin)
			{
				Cursor = Cursors.WaitCursor;
				pbProgress.Visible = true;
				pbProgress.Value = 0;
				// --- disable controls ---
				bArticles.Enabled = false;
				bCustomers.Enabled = false;
				bReceipts.Enabled = false;
				tbMain.Text = "";
				m_saText.Clear();
				lActivity.Text = "...";
			}
			else
			{
				// The empty entry makes the joined text end in CRLF; for example, ["a","b",""]
				// gives "a\r\nb\r\n", length 6, and the caret goes to 6.
				m_saText.Add("");
				string l_sTotal = String.Join("\r\n", m_saText);
				int l_iColEnd = l_sTotal.Length;
				tbMain.Text = l_sTotal;
				tbMain.SelectionStart = l_iColEnd;
				tbMain.SelectionLength = 0;
				tbMain.ScrollToCaret();
				lActivity.Text = "";
				pbProgress.Visible = false;
				pbProgress.Value = 0;
				// --- enable controls ---
				bArticles.Enabled = true;
				bCustomers.Enabled = Program.IsFeatureActive("Kundenimport");
				bReceipts.Enabled = true;
				Cursor = Cursors.Default;
			}
		}
		public DialogResult ShowChild(Form i_fChild)
		{
			ShowWindow();
			// Brings this window to the front first, then shows the child modally with this form
			// as owner.
			return i_fChild.ShowDialog(this);
		}
		public void ShowConfig()
		{
			ShowWindow();
			fConfig l_fConfig = new fConfig();
			l_fConfig.ShowDialog();
			// Forms shown with ShowDialog are not disposed when closed, so this is done
			// explicitly.
			l_fConfig.Dispose();
		}
		public void ShowInfo(string i_sInfo)
		{
			m_bDialogOpen = true;
			ShowWindow();
			Msg.ShowInfo(i_sInfo);
			m_bDialogOpen = false;
		}
		public void ShowError(string i_sError)
		{
			string l_sError = i_sError;
			const int SK_MESSAGE_MAX_LENGTH = 1000;
			// Only the dialog text is cut to 1000 characters plus "..."; the log still gets the
			// full message.
			if (l_sError.Length > SK_MESSAGE_MAX_LENGTH)
			{
				l_sError = l_sError.Substring(0, SK_MESSAGE_MAX_LENGTH) + "\r\n\r\n...";
			}
			m_bDialogOpen = true;
			ShowWindow();
			Msg.ShowError(l_sError, this);
			// The log line is written after the modal box is closed.
			AddTextLine(i_sError);
			m_bDialogOpen = false;
		}
		public void ShowError(Exception e)
		{
			m_bDialogOpen = true;
			ShowWindow();
			Msg.ShowError(e, this);
			AddTextLine(e.Message);
			m_bDialogOpen = false;
		}
		public void ProgressSet(int i_iProgress)
		{
			if (i_iProgress >= 0 && i_iProgress <= pbProgress.Maximum)
			{
				pbProgress.Value = i_iProgress;
			}
		}
		public bool IsInTrayMode()
		{
			return m_bTrayMode;
		}
		/// <summary>
		/// Runs on the worker thread and picks the import from m_eActivity, which the click handler
		/// sets before RunWorkerAsync.
		/// </summary>
		private void bwActivity_DoWork(object sender, DoWorkEventArgs e)
		{
			try
			{
				switch (m_eActivity)
				{

					case eActivity.Articles:
						{
							// Only bArticles_Click passes an argument; the other activities pass
							// none.
							bool l_bQuick = (bool)e.Argument;
							Import.GetInstance().ImportArticles(l_bQuick);
						}
						break;

					case eActivity.Customers:
						{
							Import.GetInstance().ImportCustomers();
						}
						break;

					case eActivity.Receipts:
						{
							Import.GetInstance().ImportReceipts();
						}
						break;
				}
			}
			catch (Exception E)
			{
				try
				{
					// Reports the error on the UI thread; a failure of Invoke itself is swallowed.
					this.Invoke(this.m_rShowErrorEx, E);
				}
				catch
				{
					// --- NOP ---
				};
				;

				try
				{
					// Only the failure path calls ProcessTask(false) here, which resets the
					// buttons and writes the buffered log.
					this.Invoke(this.m_rProcessTask, false);
				}
				catch (Exception)
				{
					// --- NOP ---
				}
			}
		}

		// --- designer ---
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Layout uses three rows: a 30 px button panel, a log box that fills the rest, and a 20 px
		/// bottom row.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.tbMain = new TextBox();
			this.tlpMain = new TableLayoutPanel();
			this.panel1 = new Panel();
			this.imgArticles = new PictureBox();
			this.bCustomers = new Button();
			this.lActivity = new Label();
			this.pbProgress = new ProgressBar();
			this.bReceipts = new Button();
			this.bArticles = new Button();
			this.cmsArticles = new ContextMenuStrip(this.components);
			this.tsmiArticlesQuick = new ToolStripMenuItem();
			this.tsmiArticlesFull = new ToolStripMenuItem();
			this.niTray = new NotifyIcon(this.components);
			this.cmsTray = new ContextMenuStrip(this.components);
			this.tsmiOpen = new ToolStripMenuItem();
			this.tsmiConfig = new ToolStripMenuItem();
			this.tsmiExit = new ToolStripMenuItem();
			this.bwActivity = new BackgroundWorker();
			this.tlpMain.SuspendLayout();
			this.panel1.SuspendLayout();
			((ISupportInitialize)(this.imgArticles)).BeginInit();
			this.cmsArticles.SuspendLayout();
			this.cmsTray.SuspendLayout();
			this.SuspendLayout();
			//
			// tbMain
			//
			this.tbMain.Dock = DockStyle.Fill;
			this.tbMain.Location = new Point(3, 33);
			this.tbMain.Multiline = true;
			this.tbMain.Name = "tbMain";
			this.tbMain.ReadOnly = true;
			this.tbMain.ScrollBars = ScrollBars.Both;
			this.tbMain.Size = new Size(482, 293);
			this.tbMain.TabIndex = 0;
			this.tbMain.WordWrap = false;
			//
			// tlpMain
			//
			this.tlpMain.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
				| AnchorStyles.Left)
				| AnchorStyles.Right)));
			this.tlpMain.ColumnCount = 1;
			this.tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tlpMain.Controls.Add(this.tbMain, 0, 1);
			this.tlpMain.Controls.Add(this.panel1, 0, 0);
			this.tlpMain.Location = new Point(12, 12);
			this.tlpMain.Name = "tlpMain";
			this.tlpMain.RowCount = 3;
			this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
			this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
			this.tlpMain.Size = new Size(488, 349);
			this.tlpMain.TabIndex = 1;
			//
			// panel1
			//
			this.panel1.Controls.Add(this.imgArticles);
			this.panel1.Controls.Add(this.bCustomers);
			this.panel1.Controls.Add(this.lActivity);
			this.panel1.Controls.Add(this.pbProgress);
			this.panel1.Controls.Add(this.bReceipts);
			this.panel1.Controls.Add(this.bArticles);
			this.panel1.Dock = DockStyle.Fill;
			this.panel1.Location = new Point(0, 0);
			this.panel1.Margin = new Padding(0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(488, 30);
			this.panel1.TabIndex = 2;
			//
			// imgArticles
			//
			this.imgArticles.BackColor = SystemColors.Control;
			this.imgArticles.Image = Resources.Turtle;
			this.imgArticles.Location = new Point(101, 3);
			this.imgArticles.Name = "imgArticles";
			this.imgArticles.Size = new Size(24, 24);
			this.imgArticles.SizeMode = PictureBoxSizeMode.Zoom;
			this.imgArticles.TabIndex = 6;
			this.imgArticles.TabStop = false;
			this.imgArticles.Click += new EventHandler(this.imgArticles_Click);
			//
			// bCustomers
			//
			this.bCustomers.Enabled = false;
			this.bCustomers.Location = new Point(140, 3);
			this.bCustomers.Name = "bCustomers";
			this.bCustomers.Size = new Size(110, 24);
			this.bCustomers.TabIndex = 5;
			this.bCustomers.Text = "Kunden importieren";
			this.bCustomers.UseVisualStyleBackColor = true;
			this.bCustomers.Click += new EventHandler(this.bCustomers_Click);
			//
			// lActivity
			//
			this.lActivity.Font = new Font("Microsoft Sans Serif", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.lActivity.Location = new Point(394, 15);
			this.lActivity.Name = "lActivity";
			this.lActivity.Size = new Size(94, 12);
			this.lActivity.TabIndex = 4;
			//
			// pbProgress
			//
			this.pbProgress.Location = new Point(394, 3);
			this.pbProgress.Name = "pbProgress";
			this.pbProgress.Size = new Size(94, 11);
			this.pbProgress.TabIndex = 3;
			this.pbProgress.Visible = false;
			//
			// bReceipts
			//
			this.bReceipts.Location = new Point(278, 3);
			this.bReceipts.Name = "bReceipts";
			this.bReceipts.Size = new Size(110, 24);
			this.bReceipts.TabIndex = 2;
			this.bReceipts.Text = "Belege übernehmen";
			this.bReceipts.UseVisualStyleBackColor = true;
			this.bReceipts.Click += new EventHandler(this.bReceipts_Click);
			//
			// bArticles
			//
			this.bArticles.ContextMenuStrip = this.cmsArticles;
			this.bArticles.Location = new Point(3, 3);
			this.bArticles.Name = "bArticles";
			this.bArticles.Size = new Size(98, 24);
			this.bArticles.TabIndex = 1;
			this.bArticles.Text = "Artikel importieren";
			this.bArticles.UseVisualStyleBackColor = true;
			this.bArticles.Click += new EventHandler(this.bArticles_Click);
			//
			// cmsArticles
			//
			this.cmsArticles.Items.AddRange(new ToolStripItem[] {
				this.tsmiArticlesQuick,
				this.tsmiArticlesFull});
			this.cmsArticles.Name = "cmsArticles";
			this.cmsArticles.Size = new Size(171, 70);
			this.cmsArticles.ItemClicked += new ToolStripItemClickedEventHandler(this.cmsArticles_ItemClicked);
			//
			// tsmiArticlesQuick
			//
			this.tsmiArticlesQuick.Checked = true;
			this.tsmiArticlesQuick.CheckState = CheckState.Checked;
			this.tsmiArticlesQuick.Image = Resources.Rabbit;
			this.tsmiArticlesQuick.Name = "tsmiArticlesQuick";
			this.tsmiArticlesQuick.Size = new Size(170, 22);
			this.tsmiArticlesQuick.Text = "Schnellimport";
			//
			// tsmiArticlesFull
			//
			this.tsmiArticlesFull.Image = Resources.Turtle;
			this.tsmiArticlesFull.Name = "tsmiArticlesFull";
			this.tsmiArticlesFull.Size = new Size(170, 22);
			this.tsmiArticlesFull.Text = "Vollständiger Import";
			//
			// niTray
			//
			this.niTray.ContextMenuStrip = this.cmsTray;
			this.niTray.MouseClick += new MouseEventHandler(this.niTray_MouseClick);
			//
			// cmsTray
			//
			this.cmsTray.Items.AddRange(new ToolStripItem[] {
				this.tsmiOpen,
				this.tsmiConfig,
				this.tsmiExit});
			this.cmsTray.Name = "cmsTray";
			this.cmsTray.Size = new Size(147, 70);
			this.cmsTray.ItemClicked += new ToolStripItemClickedEventHandler(this.cmsTray_ItemClicked);
			//
			// tsmiOpen
			//
			this.tsmiOpen.Name = "tsmiOpen";
			this.tsmiOpen.Size = new Size(146, 22);
			this.tsmiOpen.Text = "Fenster öffnen";
			//
			// tsmiConfig
			//
			this.tsmiConfig.Name = "tsmiConfig";
			this.tsmiConfig.Size = new Size(146, 22);
			this.tsmiConfig.Text = "Konfiguration";
			this.tsmiConfig.Visible = false;
			//
			// tsmiExit
			//
			this.tsmiExit.Name = "tsmiExit";
			this.tsmiExit.Size = new Size(146, 22);
			this.tsmiExit.Text = "Beenden";
			//
			// bwActivity
			//
			this.bwActivity.DoWork += new DoWorkEventHandler(this.bwActivity_DoWork);
			//
			// fMain
			//
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(512, 373);
			this.Controls.Add(this.tlpMain);
			this.MinimumSize = new Size(520, 200);
			this.Name = "fMain";
			this.Text = "POS-Lx";
			this.FormClosing += new FormClosingEventHandler(this.fMain_FormClosing);
			this.Shown += new EventHandler(this.fMain_Shown);
			this.Resize += new EventHandler(this.fMain_Resize);
			this.tlpMain.ResumeLayout(false);
			this.tlpMain.PerformLayout();
			this.panel1.ResumeLayout(false);
			((ISupportInitialize)(this.imgArticles)).EndInit();
			this.cmsArticles.ResumeLayout(false);
			this.cmsTray.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}//class
}
