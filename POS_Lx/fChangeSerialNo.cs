/*
 * Dialog that lists the serial numbers passed in, each with its free amount, and keeps OK disabled
 * until a row is selected. After the dialog closes, the caller reads the choice through
 * GetSelected.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace POS_Lx
{
	// Seriennummer einer Belegposition ändern: Auswahl aus den Seriennummern des Artikels in Lexware
	public partial class fChangeSerialNo : Form
	{
		// i_aSerialNos: Seriennummer -> freie Menge
		public fChangeSerialNo(string i_sArticleNo, string i_sArticleName, KeyValuePair<string, string>[] i_aSerialNos)
		{
			InitializeComponent();
			Icon = POS_Lx.Properties.Resources.Icon_Lx2Kasse_ICO;

			lArticle.Text = "Artikel: " + i_sArticleNo + " - " + i_sArticleName;

			// A null array leaves the list empty, so OK can never be enabled.
			if (i_aSerialNos != null)
			{
				foreach (KeyValuePair<string, string> l_kv in i_aSerialNos)
				{
					// The serial number goes in the first column, which GetSelected later reads as
					// the item's Text.
					lvSerialNos.Items.Add(new ListViewItem(new string[] { l_kv.Key, l_kv.Value }));
				}
			}
			bOk.Enabled = false;
		}

		// gewählte Seriennummer, null = keine
		public string GetSelected()
		{
			if (lvSerialNos.SelectedItems.Count == 0)
				return null;
			return lvSerialNos.SelectedItems[0].Text;
		}

		private void lvSerialNos_SelectedIndexChanged(object sender, EventArgs e)
		{
			bOk.Enabled = lvSerialNos.SelectedItems.Count > 0;
		}
	}
}
