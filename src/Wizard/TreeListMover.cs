using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace Torritix.Toad.SmartGrid.Wizard
{
	/// <summary>
	/// Up and down buttons beside a list that move its focused node one place among its
	/// siblings, so the user can order queries and version variants.
	/// </summary>
	public class TreeListMover : PanelControl
	{
		private TreeList list;

		public TreeListMover()
		{
			SimpleButton up = new SimpleButton { Text = "\u25B2", Size = new Size(25, 25), Location = new Point(2, 0) };
			SimpleButton down = new SimpleButton { Text = "\u25BC", Size = new Size(25, 25), Location = new Point(2, 29) };
			up.Click += delegate { MoveFocusedNode(-1); };
			down.Click += delegate { MoveFocusedNode(1); };
			Controls.Add(up);
			Controls.Add(down);
		}

		public TreeList List {
			get {
				return list;
			}
			set {
				list = value;
			}
		}

		private void MoveFocusedNode(int offset)
		{
			TreeListNode node = list == null ? null : list.FocusedNode;
			if (node == null) return;
			TreeListNodes siblings = node.ParentNode == null ? list.Nodes : node.ParentNode.Nodes;
			int index = siblings.IndexOf(node) + offset;
			if (index >= 0 && index < siblings.Count) siblings.SetNodeIndex(node, index);
		}
	}
}
