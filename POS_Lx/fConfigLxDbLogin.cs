/*
 * Dialog that shows and returns the Lexware database login password; a null password is shown as
 * an empty box.
 */
using System;
using System.Windows.Forms;

namespace POS_Lx
{
	// Kennwort der Lexware-Datenbank (Datenbankanmeldung)
	public partial class fConfigLxDbLogin : Form
	{
		public fConfigLxDbLogin()
		{
			InitializeComponent();
			Icon = POS_Lx.Properties.Resources.Icon_Lx2Kasse_ICO;
		}

		public void _SetDbLoginPassword(string i_sPassword)
		{
			tbPassword.Text = i_sPassword ?? "";
		}

		public string _GetDbLoginPassword()
		{
			// The text is returned as typed, with no trimming.
			return tbPassword.Text;
		}
	}
}
