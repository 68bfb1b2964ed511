using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DortaNex;
using POS_Lx;
using POS_Lx.Win32;
using Xunit;

namespace Lx2Kasse.Tests
{
	public class StartTests
	{
		// Job 1 and 2: the main window comes up; the registered command message that SingleInstance posts closes it.
		[Fact]
		public void MainWindowShowsAndExitsOnRegisteredMessage()
		{
			// as Program.Main, with a temp folder for the licence files (there is none: unlicensed)
			string l_sPath = Path.Combine(Path.GetTempPath(), "Lx2KasseStart");
			// The folder is reused by later runs and never deleted.
			Directory.CreateDirectory(l_sPath);
			global::Xlicense.Xlicense.Setup(Program.m_sPROGRAM_ID, Program.m_sVERSION, Program.m_sVERSION_LX_YEAR + "-" + Program.m_sVERSION,
				l_sPath, l_sPath, Program.m_sURL_LICENSE_AUTO, Program.m_sURL_LICENSE_MANUAL, Program.m_sURL_UPDATE);

			fMain l_fMain = new fMain(true);
			l_fMain.Show();
			// Shown only fires once messages are pumped.
			Application.DoEvents();   // Shown: starts tAutoImport

			Assert.True(l_fMain.Visible);
			Assert.StartsWith("Lx2Kasse 2022 1.54 für 2022", l_fMain.Text);
			// Messages from RegisterWindowMessage always fall in 0xC000-0xFFFF.
			Assert.InRange(SingleInstance.WM_EXIT, 0xC000, 0xFFFF);
			// Each command needs its own message, or one would be taken for another.
			Assert.Equal(7, new[] { SingleInstance.WM_SHOWFIRSTINSTANCE, SingleInstance.WM_SHOWCONFIG, SingleInstance.WM_EXIT,
				SingleInstance.WM_ARTICLES, SingleInstance.WM_ARTICLES_FULL, SingleInstance.WM_RECEIPTS, SingleInstance.WM_CUSTOMERS }.Distinct().Count());

			// The worker is paused when the window closes: it must still end.
			tAutoImport l_rAutoImport = (tAutoImport)typeof(fMain).GetField("m_tAutoImport", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(l_fMain);
			Thread l_tWorker = (Thread)typeof(tAutoImport).GetField("m_tThread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(l_rAutoImport);
			l_rAutoImport.Pause();
			// Gives the worker time to reach its paused state before the window closes.
			Thread.Sleep(1500);

			SingleInstance.Exit();   // as "Lx2Kasse.exe exit": posted to every window through the user32 stand-in
			// Waits at most 200 x 25 ms = 5 s for the window to close.
			for (int i = 0; i < 200 && !l_fMain.IsDisposed; i++)
			{
				Application.DoEvents();
				Thread.Sleep(25);
			}

			Assert.True(l_fMain.IsDisposed);
			// Checked before Continue, so only a worker that ended by itself counts.
			bool l_bWorkerEnded = l_tWorker.Join(0);
			l_rAutoImport.Continue();   // lets a hanging worker go
			Assert.True(l_bWorkerEnded);
		}

		[Fact]
		public void PaymentModesMapToLexware()
		{
			Assert.Equal(ePaymentGS.Barzahlung, Util.GetPaymentModeGS("1"));
			Assert.Equal(ePaymentGS.Ausgebuchte_Ware, Util.GetPaymentModeGS("13"));
			Assert.Equal(ePaymentGS.Eigendefiniert, Util.GetPaymentModeGS("14"));
			Assert.Equal(1, Util.GetPaymentModeLX("1"));
			Assert.Equal(2, Util.GetPaymentModeLX("2"));
			Assert.Equal(3, Util.GetPaymentModeLX("3"));
			// Code 6 books like cash (1).
			Assert.Equal(1, Util.GetPaymentModeLX("6"));   // Eigenverbrauch wie bar
			// Unmapped codes, and text that is not a code, give -1.
			Assert.Equal(-1, Util.GetPaymentModeLX("4"));  // Rechnung: keine Lexware-Zahlungsart
			Assert.Equal(-1, Util.GetPaymentModeLX("x"));
		}

		[Fact]
		public void NumberHelpersIgnoreCulture()
		{
			CultureInfo l_rCulture = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				Assert.Equal(12.5m, xLx.String2Decimal("12,50"));
				// Both comma and dot are accepted as decimal separator. Unparsable text gives 0.
				Assert.Equal(12.5m, xLx.String2Decimal("12.50"));
				Assert.Equal(0m, xLx.String2Decimal("abc"));
				Assert.Equal("1.5", xLx.String2String("1,5"));
				// Rounds to 2 places; -1 keeps every digit.
				Assert.Equal("12.35", xLx.Decimal2String(12.3456m));
				Assert.Equal("12.3456", xLx.Decimal2String(12.3456m, -1));
				// 10.01 x 1.19 = 11.9119; true rounds to 11.91.
				Assert.Equal(11.91m, xLx.AddVAT(10.01m, 19m, true));
				Assert.Equal(11.9119m, xLx.AddVAT(10.01m, 19m, false));
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = l_rCulture;
			}
		}
	}
}
