/*
 * Dialog for the company login: the caller fills user and password, shows the dialog, then reads
 * both back.
 */
using System;
using System.Windows.Forms;

namespace POS_Lx
{
	// Benutzer und Kennwort für die Anmeldung am Lexware-Mandanten
	public partial class fConfigLxDbUser : Form
	{
		public fConfigLxDbUser()
		{
			InitializeComponent();
			Icon = POS_Lx.Properties.Resources.Icon_Lx2Kasse_ICO;
		}

		public void _SetUser(string i_sName, string i_sPassword)
		{
			tbUserName.Text = i_sName ?? "";
			tbPassword.Text = i_sPassword ?? "";
		}

		public string _GetUserName()
		{
			// Only the name is trimmed; the password is returned as typed, so spaces in it are
			// kept.
			return tbUserName.Text.Trim();
		}

		public string _GetUserPassword()
		{
			return tbPassword.Text;
		}
	}
}
