/*
 * Runs a background loop that, about once a second, calls Import.ShowConfigWindow and then
 * Import.SetConfig(false) until Stop clears m_bActive. A configuration error is shown as a balloon
 * tip through the form's Invoke, so the tray icon is used on the UI thread. Stop interrupts the
 * sleep and waits up to five seconds.
 */
using System;
using System.Threading;

namespace POS_Lx
{
	class tUpdate
	{
		// --- globals ---
		private Thread m_tThread;
		private bool m_bActive = true;
		private fMain m_fMain;
		private ShowBalloonTip m_rShowBalloonTip;

		// --- init ---
		public tUpdate(fMain i_rForm)
		{
			m_fMain = i_rForm;
			m_rShowBalloonTip = new ShowBalloonTip(m_fMain.ShowBalloonTip);
		}

		// --- interface ---
		public void Start()
		{
			// Only the first call creates a thread; once Stop has run, m_bActive stays false, so a
			// new thread would end at once.
			if (m_tThread == null)
			{
				m_tThread = new Thread(new ThreadStart(this.Run));
				m_tThread.Start();
			}
		}
		public void Stop()
		{
			m_bActive = false;
			if (m_tThread != null)
			{
				try
				{
					// --- interrupt, then wait up to 5 sec ---
					m_tThread.Interrupt();
					m_tThread.Join(5000);
				}
				catch (Exception)
				{
					// --- NOP ---
				}
			}
		}
		public void Notify()
		{
		}

		// --- thread ---
		public void Run()
		{
			for (; m_bActive == true;)
			{
				Import.GetInstance().ShowConfigWindow();
				Exception e = null;
				try
				{
					Import.GetInstance().SetConfig(false);
				}
				catch (Exception e1)
				{
					e = e1;
				}
				if (e != null)
				{
					try
					{
						m_fMain.Invoke(
							m_rShowBalloonTip,
							"Konfigurationsfehler: " + e.Message);
					}
					catch
					{
						// --- NOP ---
					};
				}
				try
				{
					Thread.Sleep(1000);
				}
				catch (Exception)
				{
					// --- NOP ---
				}
			}
		}
	}//class
}
