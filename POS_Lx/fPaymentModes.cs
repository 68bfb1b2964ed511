/*
 * Maps each register payment mode to a Lexware mode with one row per register mode: a label and a
 * drop-down of Lexware modes headed by a <Standard> entry. Each drop-down is kept under its
 * register mode ID. The caller builds the rows with _SetChoiceData, presets them with
 * _SetPaymentModes and, after OK, reads the mapping with _GetPaymentModes. Both later calls only
 * walk the rows the first call built.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace POS_Lx
{
	// Zuordnung der Zahlungsarten: Zahlungsart der Kasse -> Zahlungsart Lexware
	public partial class fPaymentModes : Form
	{
		/// <summary>
		/// Its key "" marks the &lt;Standard&gt; entry, which _GetPaymentModes leaves out of the
		/// result.
		/// </summary>
		private KeyValuePair<string, string> m_kvSTANDARD = new KeyValuePair<string, string>("", "<Standard>");

		// je Zahlungsart der Kasse (ID) die Auswahl der Lexware-Zahlungsart
		private Dictionary<string, ComboBox> m_dcChoice = new Dictionary<string, ComboBox>();

		public fPaymentModes()
		{
			InitializeComponent();
			Icon = POS_Lx.Properties.Resources.Icon_Lx2Kasse_ICO;
		}

		public void _SetChoiceData(KeyValuePair<string, string>[] i_aRegisterModes, KeyValuePair<string, string>[] i_aLexwareModes)
		{
			pModes.Controls.Clear();
			m_dcChoice.Clear();

			// Rows are 27 pixels apart, with each label 3 pixels lower than its drop-down:
			// drop-downs at 3, 30 and 57, labels at 6, 33 and 60.
			int l_iTop = 3;
			foreach (KeyValuePair<string, string> l_kvRegister in i_aRegisterModes)
			{
				Label l_rLabel = new Label();
				l_rLabel.AutoSize = true;
				l_rLabel.Location = new Point(3, l_iTop + 3);
				l_rLabel.Text = l_kvRegister.Value;

				ComboBox l_rComboBox = new ComboBox();
				l_rComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
				l_rComboBox.DisplayMember = "Value";
				l_rComboBox.Location = new Point(159, l_iTop);
				l_rComboBox.Size = new Size(170, 21);
				l_rComboBox.Items.Add(m_kvSTANDARD);
				foreach (KeyValuePair<string, string> l_kvLexware in i_aLexwareModes)
				{
					l_rComboBox.Items.Add(l_kvLexware);
				}
				l_rComboBox.SelectedIndex = 0;

				pModes.Controls.Add(l_rLabel);
				pModes.Controls.Add(l_rComboBox);
				// If a register mode ID occurs twice, only the last drop-down is kept here, though
				// both rows are shown.
				m_dcChoice[l_kvRegister.Key] = l_rComboBox;

				l_iTop += 27;
			}
		}

		public void _SetPaymentModes(Dictionary<string, string> i_dcPaymentModes)
		{
			foreach (KeyValuePair<string, ComboBox> l_kvChoice in m_dcChoice)
			{
				ComboBox l_rComboBox = l_kvChoice.Value;
				// The drop-down is reset to <Standard> first, so a mode that is absent from the
				// dictionary, or whose value matches no entry, shows <Standard>.
				l_rComboBox.SelectedIndex = 0;
				if (i_dcPaymentModes == null || !i_dcPaymentModes.ContainsKey(l_kvChoice.Key))
					continue;

				foreach (KeyValuePair<string, string> l_kvLexware in l_rComboBox.Items)
				{
					if (l_kvLexware.Key == i_dcPaymentModes[l_kvChoice.Key])
						l_rComboBox.SelectedItem = l_kvLexware;
				}
			}
		}

		public Dictionary<string, string> _GetPaymentModes()
		{
			Dictionary<string, string> l_dcPaymentModes = new Dictionary<string, string>();
			foreach (KeyValuePair<string, ComboBox> l_kvChoice in m_dcChoice)
			{
				// Every drop-down holds only pairs and starts at index 0, so the cast finds a
				// pair.
				KeyValuePair<string, string> l_kvLexware = (KeyValuePair<string, string>)l_kvChoice.Value.SelectedItem;
				if (l_kvLexware.Key != m_kvSTANDARD.Key)
					l_dcPaymentModes[l_kvChoice.Key] = l_kvLexware.Key;
			}
			return l_dcPaymentModes;
		}
	}
}
