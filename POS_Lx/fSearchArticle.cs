/*
 * Searches articles by number or name and returns the one chosen. In configuration mode the
 * Lexware product search does the matching; otherwise the register's whole article list is
 * filtered here. Each hit becomes a list row carrying its pair in Tag. OK copies the selected
 * row's pair into m_kvArticle, which the caller reads once the dialog has closed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DortaNex;
using LorraTra;

namespace POS_Lx
{
	// Artikelsuche nach Nummer oder Bezeichnung
	// i_bConfig = true:  Lexware-Artikel (Konfiguration: Pfand-, Pfandrücknahme-, Gutscheinartikel), Key = Artikelnummer
	// i_bConfig = false: Artikel der Kasse (Belegübernahme: Artikel-ID einer Belegposition ändern), Key = Artikel-ID der Kasse
	public partial class fSearchArticle : Form
	{
		private bool m_bConfig;
		private KeyValuePair<string, string> m_kvSelected = new KeyValuePair<string, string>("", "");

		// gewählter Artikel, Key "" = keiner
		public KeyValuePair<string, string> m_kvArticle
		{
			get { return m_kvSelected; }
		}

		public fSearchArticle(bool i_bConfig)
		{
			InitializeComponent();
			Icon = POS_Lx.Properties.Resources.Icon_Lx2Kasse_ICO;

			m_bConfig = i_bConfig;
			if (m_bConfig)
			{
				Text = "Lexware-Artikel suchen";
				chNo.Text = "Artikel-Nr.";
			}
			else
			{
				Text = "Artikel der Kasse suchen";
				chNo.Text = "Artikel-ID";
			}
		}

		private void bSearch_Click(object sender, EventArgs e)
		{
			Cursor = Cursors.WaitCursor;

			string l_sSearch = tbSearch.Text.Trim();
			KeyValuePair<string, string>[] l_aArticles;
			if (m_bConfig)
			{
				l_aArticles = xLx.ProductsSearch(l_sSearch);
			}
			else
			{
				// This is a case-insensitive substring test on ID or name, with null parts treated
				// as empty, so an empty search text matches every article.
				l_aArticles = xPOS_GS.GetProductsByArticleGroup(null)
					.Where(l_kv => (l_kv.Key ?? "").IndexOf(l_sSearch, StringComparison.OrdinalIgnoreCase) >= 0
						|| (l_kv.Value ?? "").IndexOf(l_sSearch, StringComparison.OrdinalIgnoreCase) >= 0)
					.ToArray();
			}

			lvArticles.BeginUpdate();
			lvArticles.Items.Clear();
			foreach (KeyValuePair<string, string> l_kv in l_aArticles)
			{
				ListViewItem l_rItem = new ListViewItem(new string[] { l_kv.Key, l_kv.Value });
				l_rItem.Tag = l_kv;
				lvArticles.Items.Add(l_rItem);
			}
			lvArticles.EndUpdate();
			// The first hit is preselected, so pressing OK right after a search takes it.
			if (lvArticles.Items.Count > 0)
				lvArticles.Items[0].Selected = true;

			Cursor = Cursors.Default;
		}

		private void bOk_Click(object sender, EventArgs e)
		{
			// The field is reset first, so OK with no row selected leaves an empty pair rather
			// than an earlier choice.
			m_kvSelected = new KeyValuePair<string, string>("", "");
			if (lvArticles.SelectedItems.Count > 0)
				m_kvSelected = (KeyValuePair<string, string>)lvArticles.SelectedItems[0].Tag;
		}

		private void lvArticles_DoubleClick(object sender, EventArgs e)
		{
			// A double-click goes through the OK button, so the selection is stored and the dialog
			// closes with OK.
			bOk.PerformClick();
		}
	}
}
