/*
 * Dialog that lets the user tick article groups in a tree and returns the ticked keys as one
 * comma-separated string. The caller passes the current selection to SetGroupSettings before
 * showing the dialog. On Shown, the tree is rebuilt recursively from xLx.GetArticleGroupChildren
 * and every node whose key is in that selection starts checked. OK walks the tree and collects the
 * checked keys. GetGroupSettings joins them, or returns null if OK was never clicked.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using DortaNex;

namespace POS_Lx
{
	public partial class fConfigArticleGroups : Form
	{
		/// <summary>
		/// Keys from SetGroupSettings; while null, no node starts checked.
		/// </summary>
		private List<string> m_saGroupsIn;
		/// <summary>
		/// Filled only by OK, so after Cancel it stays null.
		/// </summary>
		private List<string> m_saGroupsOut;


		public fConfigArticleGroups()
		{
			InitializeComponent();
            Icon = POS_Lx.Properties.Resources.Icon_Lx2Kasse_ICO;
        }

		private void fConfigArticleGroups_Shown(object sender, EventArgs e)
		{
			// Reads Owner, so the dialog must be shown with an owner form.
			Owner.Cursor = Cursors.WaitCursor;
			tvArticleGroups.BeginUpdate();
			tvArticleGroups.Nodes.Clear();
			FillTreeView(tvArticleGroups, null);
			tvArticleGroups.EndUpdate();
			Owner.Cursor = Cursors.Default;
		}

		private void FillTreeView(TreeView i_rTreeView, TreeNode i_rNode, int i_iLevel = 0)
		{
			// Depth guard that stops recursion past 100 levels, even if the group data loops back
			// on itself.
			if (i_iLevel > 100)
				return;

			KeyValuePair<string, string>[] kva = null;
			if (i_rNode == null)
			{
				// The top level asks for the children of key "0". Deeper levels use the key stored
				// in the parent node's Tag.
				kva = xLx.GetArticleGroupChildren("0");
			} else
			{
				object o = i_rNode.Tag;
				if (o is KeyValuePair<string, string>)
					kva = xLx.GetArticleGroupChildren(((KeyValuePair<string, string>)o).Key, true);
			}
			i_iLevel++;

			if (kva != null)
			{
				foreach (KeyValuePair<string, string> kv in kva)
				{
					TreeNode rNode = new TreeNode(kv.Value);
					rNode.Tag = kv;

					string sKey = kv.Key;
					// Nodes with an empty key are never checked; their checkbox is hidden below.
					if (sKey != "" && m_saGroupsIn != null)
					{
						bool bChecked = m_saGroupsIn.Contains(sKey);
						rNode.Checked = bChecked;
					}

					if (i_rNode == null)
					{
						i_rTreeView.Nodes.Add(rNode);
					} else
					{
						i_rNode.Nodes.Add(rNode);
					}

					// Children are filled before Expand and HideCheckBox, and the node is already
					// in the tree when its native item is changed.
					FillTreeView(i_rTreeView, rNode, i_iLevel);
					rNode.Expand();

					if (sKey == "")
						HideCheckBox(tvArticleGroups, rNode);
				}
			}

			i_iLevel--;
		}

		private void ReadTreeView(List<string> i_saGroups, TreeView i_rTreeView, TreeNode i_rNode, int i_iLevel = 0)
		{
			if (i_iLevel > 100)
				return;

			TreeNodeCollection rTNC = null;
			if (i_rNode == null)
			{
				rTNC = i_rTreeView.Nodes;
			} else
			{
				rTNC = i_rNode.Nodes;
			}
			i_iLevel++;

			// Pre-order walk, so a parent's key comes before its children's keys. For example,
			// checked parent 3 with checked child 7 gives 3,7. The cast assumes every Tag was set
			// by FillTreeView.
			foreach (TreeNode rNodeT in rTNC)
			{
				KeyValuePair<string, string> kv = (KeyValuePair<string, string>)rNodeT.Tag;
				if (rNodeT.Checked)
					i_saGroups.Add(kv.Key);

				ReadTreeView(i_saGroups, i_rTreeView, rNodeT, i_iLevel);
			}

			i_iLevel--;
		}


		private void bOk_Click(object sender, EventArgs e)
		{
			this.m_saGroupsOut = new List<string>();
			ReadTreeView(this.m_saGroupsOut, tvArticleGroups, null);
		}

		private void bCancel_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Null keeps the previous list. Keys are not trimmed, so "3, 7" yields " 7", which does
		/// not match key "7".
		/// </summary>
		public void SetGroupSettings(string i_sGroupsIn)
		{
			if (i_sGroupsIn != null)
				this.m_saGroupsIn = i_sGroupsIn.Split(new char[] { ',' }).ToList();
		}

		public string GetGroupSettings()
		{
			if (this.m_saGroupsOut != null)
				return (string.Join(",", this.m_saGroupsOut));
			return (null);
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto, Pack = 8)]
		private struct TVITEM
		{
			public int mask;
			public IntPtr hItem;
			public int state;
			public int stateMask;
			[MarshalAs(UnmanagedType.LPTStr)]
			public String lpszText;
			public int cchTextMax;
			public int iImage;
			public int iSelectedImage;
			public int cChildren;
			public IntPtr lParam;
		};

		/// <summary>
		/// Win32 tree-view message and flags used to change one item's state image.
		/// </summary>
		private const int TV_FIRST = 0x1100; // TreeView messages
		private const int TVM_SETITEM = TV_FIRST + 63;
		private const int TVIF_STATE = 8;
		private const int TVIS_STATEIMAGEMASK = 0xF000;

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		private static extern IntPtr SendMessage(
			IntPtr hWnd, int Msg, IntPtr wParam, ref TVITEM lParam);

		/// <summary>
		/// Setting the state-image bits to 0 removes that node's checkbox image. Errors are shown
		/// in a message box instead of being thrown.
		/// </summary>
		private void HideCheckBox(TreeView tvw, TreeNode node)
		{
			try
			{
				TVITEM tvi = new TVITEM();
				tvi.hItem = node.Handle;
				tvi.mask = TVIF_STATE;
				tvi.stateMask = TVIS_STATEIMAGEMASK;
				tvi.state = 0;
				SendMessage(tvw.Handle, TVM_SETITEM, IntPtr.Zero, ref tvi);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Fehler");
			}
		}

		/// <summary>
		/// Double-click does nothing beyond the control's default behaviour.
		/// </summary>
		private void tvArticleGroups_DoubleClick(object sender, EventArgs e)
		{
		}
    }
}
