// Stand-in for the commercial UI suite's tree list (DevExpress.XtraTreeList and its Nodes,
// Columns and ViewInfo namespaces): an owner-drawn WinForms control with nodes, columns, check
// boxes, images, focus, selection and in-place cell editors, written from the plug-in's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;

namespace DevExpress.XtraTreeList.Nodes
{
	public class TreeListNode
	{
		private bool isChecked;
		private bool hasChildren;
		internal object[] values;

		internal TreeListNode(TreeList treeList, TreeListNode parent, object[] values, object tag)
		{
			TreeList = treeList;
			ParentNode = parent;
			this.values = values ?? new object[0];
			Tag = tag;
			Nodes = new TreeListNodes(treeList, this);
		}

		public TreeList TreeList { get; }
		public TreeListNode ParentNode { get; internal set; }
		public TreeListNodes Nodes { get; }
		public object Tag { get; set; }
		public int ImageIndex { get; set; } = -1;
		public int SelectImageIndex { get; set; } = -1;
		public int StateImageIndex { get; set; } = -1;
		public int Level { get { return ParentNode == null ? 0 : ParentNode.Level + 1; } }

		public bool Visible { get { return visible; } set { visible = value; TreeList.Changed(); } }
		private bool visible = true;

		/// <summary>
		/// Setting Expanded here only repaints and raises no expand or collapse events, unlike
		/// DevExpress, which raises BeforeExpand/AfterExpand or BeforeCollapse/AfterCollapse.
		/// </summary>
		public bool Expanded { get { return expanded; } set { expanded = value; TreeList.Changed(); } }
		private bool expanded;

		public bool HasChildren { get { return hasChildren || Nodes.Count > 0; } set { hasChildren = value; } }

		public bool Checked
		{
			get { return isChecked; }
			set { isChecked = value; TreeList.Changed(); }
		}

		public CheckState CheckState
		{
			get { return isChecked ? CheckState.Checked : CheckState.Unchecked; }
			set { Checked = value == CheckState.Checked; }
		}

		public bool Selected
		{
			get { return TreeList.Selection.Contains(this); }
			set
			{
				// With single selection, selecting a node focuses it.
				if (value) TreeList.FocusedNode = this;
				else TreeList.Selection.Remove(this);
			}
		}

		public object this[object column] { get { return GetValue(column); } set { SetValue(column, value); } }

		public object GetValue(object column)
		{
			int index = TreeList.ValueIndex(column);
			return index >= 0 && index < values.Length ? values[index] : null;
		}

		public void SetValue(object column, object value)
		{
			int index = TreeList.ValueIndex(column);
			if (index < 0) return;
			if (index >= values.Length) Array.Resize(ref values, index + 1);
			values[index] = value;
			TreeList.Changed();
		}
	}

	public class TreeListNodes : IEnumerable<TreeListNode>
	{
		private readonly TreeList treeList;
		private readonly TreeListNode owner;
		internal readonly List<TreeListNode> list = new List<TreeListNode>();

		internal TreeListNodes(TreeList treeList, TreeListNode owner)
		{
			this.treeList = treeList;
			this.owner = owner;
		}

		public int Count { get { return list.Count; } }
		public TreeListNode this[int index] { get { return list[index]; } }
		public int IndexOf(TreeListNode node) { return list.IndexOf(node); }

		public void Remove(TreeListNode node) { treeList.DeleteNode(node); }

		/// <summary>Moves a node to another place among its siblings.</summary>
		public void SetNodeIndex(TreeListNode node, int index)
		{
			list.Remove(node);
			list.Insert(Math.Max(0, Math.Min(index, list.Count)), node);
			treeList.Changed();
		}

		public IEnumerator<TreeListNode> GetEnumerator() { return new List<TreeListNode>(list).GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}
}

namespace DevExpress.XtraTreeList.Columns
{
	public class TreeListOptionsColumn
	{
		public bool AllowEdit { get; set; } = true;
		/// <summary>
		/// The stub has no header dragging, sorting or column resizing, so AllowMove, AllowSort,
		/// FixedWidth and the column's MinWidth have no effect, unlike DevExpress, where the user
		/// can move, sort and resize columns from the header.
		/// </summary>
		public bool AllowMove { get; set; } = true;
		public bool AllowSort { get; set; } = true;
		public bool ReadOnly { get; set; }
		public bool FixedWidth { get; set; }
		public bool AllowMoveToCustomizationForm { get; set; }
	}

	public class TreeListColumn : Component
	{
		internal TreeList TreeList;
		private bool visible;
		private string caption;

		public string Name { get; set; }
		public string FieldName { get; set; }
		/// <summary>
		/// VisibleIndex and Visible are independent in this stub: only Visible decides whether a
		/// column is drawn, and VisibleIndex only orders the drawn columns. In DevExpress the two
		/// are linked, so a VisibleIndex of -1 hides a column and making it visible assigns it an
		/// index.
		/// </summary>
		public int VisibleIndex { get; set; } = -1;
		public int Width { get; set; } = 75;
		public int MinWidth { get; set; }
		public RepositoryItem ColumnEdit { get; set; }
		public TreeListOptionsColumn OptionsColumn { get; } = new TreeListOptionsColumn();
		public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
		public int AbsoluteIndex { get { return TreeList == null ? -1 : TreeList.Columns.IndexOf(this); } }

		public string Caption { get { return caption; } set { caption = value; TreeList?.Changed(); } }
		public bool Visible { get { return visible; } set { visible = value; TreeList?.Changed(); } }
	}

	public class TreeListColumnCollection : IEnumerable<TreeListColumn>
	{
		private readonly TreeList treeList;
		private readonly List<TreeListColumn> list = new List<TreeListColumn>();

		internal TreeListColumnCollection(TreeList treeList) { this.treeList = treeList; }

		public int Count { get { return list.Count; } }
		public TreeListColumn this[int index] { get { return index >= 0 && index < list.Count ? list[index] : null; } }
		public TreeListColumn this[string fieldName] { get { return list.Find(c => c.FieldName == fieldName); } }
		public int IndexOf(TreeListColumn column) { return list.IndexOf(column); }

		public void AddRange(TreeListColumn[] columns)
		{
			foreach (TreeListColumn column in columns)
			{
				column.TreeList = treeList;
				list.Add(column);
			}
			treeList.Changed();
		}

		public IEnumerator<TreeListColumn> GetEnumerator() { return list.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}
}

namespace DevExpress.XtraTreeList.ViewInfo
{
	public class IndentInfo
	{
		public int LevelWidth { get; internal set; }
	}

	public class RowInfo
	{
		public IndentInfo IndentInfo { get; } = new IndentInfo();
	}

	public class ColumnInfo
	{
		public TreeListColumn Column { get; internal set; }
		public Rectangle Bounds { get; internal set; }
		public Rectangle CaptionRect { get; set; }
		public string Caption { get; internal set; }
	}

	public class ResourceCache
	{
		public Brush TreeLineBrush { get; } = new SolidBrush(SystemColors.ControlDark);
	}

	public class TreeListViewInfo
	{
		private readonly TreeList treeList;
		internal TreeListViewInfo(TreeList treeList) { this.treeList = treeList; }

		public ResourceCache RC { get; } = new ResourceCache();

		public Dictionary<TreeListNode, RowInfo> RowsInfo
		{
			get
			{
				Dictionary<TreeListNode, RowInfo> rows = new Dictionary<TreeListNode, RowInfo>();
				foreach (TreeListNode node in treeList.ShownNodes())
				{
					RowInfo info = new RowInfo();
					info.IndentInfo.LevelWidth = treeList.TreeLevelWidth;
					rows[node] = info;
				}
				return rows;
			}
		}

		public Dictionary<TreeListColumn, ColumnInfo> ColumnsInfo
		{
			get
			{
				Dictionary<TreeListColumn, ColumnInfo> columns = new Dictionary<TreeListColumn, ColumnInfo>();
				foreach (ColumnInfo info in treeList.HeaderInfos()) columns[info.Column] = info;
				return columns;
			}
		}
	}

	/// <summary>Draws a column header with its caption.</summary>
	public class HeaderPainter
	{
		private readonly Graphics graphics;
		private readonly Font font;
		internal HeaderPainter(Graphics graphics, Font font)
		{
			this.graphics = graphics;
			this.font = font;
		}

		public void DrawObject(object info)
		{
			ColumnInfo column = (ColumnInfo)info;
			graphics.FillRectangle(SystemBrushes.Control, column.Bounds);
			graphics.DrawRectangle(SystemPens.ControlDark, column.Bounds.X, column.Bounds.Y, column.Bounds.Width - 1, column.Bounds.Height - 1);
			TextRenderer.DrawText(graphics, column.Caption, font, column.CaptionRect, SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
		}
	}
}

namespace DevExpress.XtraTreeList
{
	public enum FilterConditionEnum { None, Equals, NotEquals, Contains, NotContains }
	public enum ShowFilterPanelMode { Default, ShowAlways, Never }
	public enum HitInfoType { None, Cell, Column, Button, StateImage, SelectImage, Empty }

	public class FilterCondition
	{
		public FilterConditionEnum Condition { get; set; }
		public TreeListColumn Column { get; set; }
		public object Value1 { get; set; }
		public bool Visible { get; set; }
	}

	public class TreeListOptionsView
	{
		public bool ShowRoot { get; set; } = true;
		/// <summary>
		/// ShowIndicator and ShowFilterPanelMode are stored but never drawn in this stub, unlike
		/// DevExpress, which paints an indicator column and a filter panel according to them.
		/// </summary>
		public bool ShowIndicator { get; set; } = true;
		public bool ShowCheckBoxes { get; set; }
		public bool ShowHorzLines { get; set; } = true;
		public bool ShowVertLines { get; set; } = true;
		public bool ShowButtons { get; set; } = true;
		public bool ShowColumns { get; set; } = true;
		public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
	}

	public class TreeListOptionsBehavior
	{
		public bool Editable { get; set; } = true;
		public bool ResizeNodes { get; set; }
	}

	public class TreeListOptionsMenu
	{
		/// <summary>
		/// No column or footer menu is ever shown by this stub, so these flags do nothing, unlike
		/// DevExpress, which opens those context menus when they are enabled.
		/// </summary>
		public bool EnableColumnMenu { get; set; }
		public bool EnableFooterMenu { get; set; }
		public bool ShowAutoFilterRowItem { get; set; }
	}

	public class TreeListOptionsSelection
	{
		public bool EnableAppearanceFocusedCell { get; set; }
	}

	public class TreeListOptionsPrint
	{
		public bool UsePrintStyles { get; set; }
	}

	public class NodeEventArgs : EventArgs
	{
		public NodeEventArgs(TreeListNode node) { Node = node; }
		public TreeListNode Node { get; }
	}
	public delegate void NodeEventHandler(object sender, NodeEventArgs e);

	public class FocusedNodeChangedEventArgs : NodeEventArgs
	{
		public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node) : base(node) { OldNode = oldNode; }
		public TreeListNode OldNode { get; }
	}
	public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

	public class CellValueChangedEventArgs : NodeEventArgs
	{
		public CellValueChangedEventArgs(TreeListNode node, TreeListColumn column, object value) : base(node)
		{
			Column = column;
			Value = value;
		}
		public TreeListColumn Column { get; }
		public object Value { get; }
	}
	public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

	public class CustomDrawNodeCheckBoxEventArgs : NodeEventArgs
	{
		public CustomDrawNodeCheckBoxEventArgs(TreeListNode node, Graphics graphics, Rectangle bounds) : base(node)
		{
			Graphics = graphics;
			Bounds = bounds;
		}
		public Graphics Graphics { get; }
		public Rectangle Bounds { get; }
		public bool Handled { get; set; }
	}
	public delegate void CustomDrawNodeCheckBoxEventHandler(object sender, CustomDrawNodeCheckBoxEventArgs e);

	public class CustomDrawColumnHeaderEventArgs : EventArgs
	{
		public CustomDrawColumnHeaderEventArgs(ColumnInfo info, Graphics graphics, HeaderPainter painter)
		{
			ObjectArgs = info;
			Graphics = graphics;
			Painter = painter;
		}
		public TreeListColumn Column { get { return ObjectArgs.Column; } }
		public Rectangle Bounds { get { return ObjectArgs.Bounds; } }
		public ColumnInfo ObjectArgs { get; }
		public Graphics Graphics { get; }
		public HeaderPainter Painter { get; }
		public bool Handled { get; set; }
	}
	public delegate void CustomDrawColumnHeaderEventHandler(object sender, CustomDrawColumnHeaderEventArgs e);

	public class TreeListHitInfo
	{
		public TreeListNode Node { get; internal set; }
		public TreeListColumn Column { get; internal set; }
		public HitInfoType HitInfoType { get; internal set; }
	}

	public class TreeListCellToolTipInfo
	{
		public TreeListCellToolTipInfo(TreeListNode node, TreeListColumn column, object obj)
		{
			Node = node;
			Column = column;
		}
		public TreeListNode Node { get; }
		public TreeListColumn Column { get; }
		public override bool Equals(object obj) { TreeListCellToolTipInfo o = obj as TreeListCellToolTipInfo; return o != null && o.Node == Node && o.Column == Column; }
		public override int GetHashCode() { return (Node?.GetHashCode() ?? 0) ^ (Column?.GetHashCode() ?? 0); }
		public override string ToString() { return GetHashCode().ToString(); }
	}

	public class RepositoryItemCollection : List<RepositoryItem>
	{
		/// <summary>
		/// Only the name "CheckEdit" yields a check editor here, and every other name gives a plain
		/// text editor, unlike DevExpress, which creates the editor registered under any given
		/// name.
		/// </summary>
		public RepositoryItem Add(string editorName)
		{
			RepositoryItem item = editorName == "CheckEdit" ? new RepositoryItemCheckEdit() : (RepositoryItem)new RepositoryItemTextEdit();
			Add(item);
			return item;
		}
	}

	public class TreeListSelection : List<TreeListNode>
	{
		internal Action Changed;
		public new void Add(TreeListNode node) { if (!Contains(node)) base.Add(node); Changed?.Invoke(); }
		public new void Remove(TreeListNode node) { base.Remove(node); Changed?.Invoke(); }
		public new void Clear() { base.Clear(); Changed?.Invoke(); }
	}

	/// <summary>
	/// Rows are the visible nodes under expanded parents, drawn as: indent, expand box, state
	/// image, check box, select image, then one cell per visible column in VisibleIndex order.
	/// </summary>
	public class TreeList : Control, ISupportInitialize
	{
		/// <summary>
		/// BeginInit and EndInit have empty bodies in this stub, so nothing is held back during
		/// initialization, unlike DevExpress, where the control defers layout and refresh work
		/// until EndInit.
		/// </summary>
		public void BeginInit() { }
		public void EndInit() { }
		private const int RowHeight = 20, HeaderHeight = 22, Box = 12, Image = 16;
		private readonly TreeListNodes nodes;
		private readonly VScrollBar scroll = new VScrollBar { Dock = DockStyle.Right, Visible = false };
		private TreeListNode focusedNode;
		private int updates;
		private Control editor;

		public TreeList()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
			BackColor = SystemColors.Window;
			nodes = new TreeListNodes(this, null);
			Columns = new TreeListColumnCollection(this);
			Selection.Changed = delegate { Invalidate(); SelectionChanged?.Invoke(this, EventArgs.Empty); };
			ViewInfo = new TreeListViewInfo(this);
			scroll.Scroll += delegate { Invalidate(); };
			Controls.Add(scroll);
		}

		public TreeListNodes Nodes { get { return nodes; } }
		public TreeListColumnCollection Columns { get; }
		public TreeListSelection Selection { get; } = new TreeListSelection();
		public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
		/// <summary>
		/// Nothing in this stub reads FilterConditions, so no node is ever hidden by a condition,
		/// unlike DevExpress, which filters nodes by these conditions.
		/// </summary>
		public List<FilterCondition> FilterConditions { get; } = new List<FilterCondition>();
		public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
		public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
		public TreeListOptionsMenu OptionsMenu { get; } = new TreeListOptionsMenu();
		public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
		public TreeListOptionsPrint OptionsPrint { get; } = new TreeListOptionsPrint();
		public TreeListViewInfo ViewInfo { get; }
		public ImageList SelectImageList { get; set; }
		public ImageList StateImageList { get; set; }
		public int TreeLevelWidth { get; set; } = 18;

		private ToolTipController toolTipController;
		public ToolTipController ToolTipController
		{
			get { return toolTipController; }
			set { toolTipController = value; value?.AddClientControl(this); }
		}

		public event NodeEventHandler AfterCheckNode;
		public event FocusedNodeChangedEventHandler FocusedNodeChanged;
		public event EventHandler SelectionChanged;
		public event CellValueChangedEventHandler CellValueChanged;
		public event CustomDrawNodeCheckBoxEventHandler CustomDrawNodeCheckBox;
		public event CustomDrawColumnHeaderEventHandler CustomDrawColumnHeader;

		public TreeListNode FocusedNode
		{
			get { return focusedNode; }
			set
			{
				if (focusedNode == value) return;
				CloseEditor();
				TreeListNode old = focusedNode;
				focusedNode = value;
				// The focused node becomes the selection before focus listeners run.
				if (value != null && !(Selection.Count == 1 && Selection[0] == value))
				{
					Action changed = Selection.Changed;
					Selection.Changed = null;
					Selection.Clear();
					Selection.Changed = changed;
					Selection.Add(value);
				}
				Invalidate();
				FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(old, value));
			}
		}

		public int AllNodesCount { get { int n = 0; foreach (TreeListNode node in AllNodes(nodes)) n++; return n; } }

		/// <summary>
		/// This stub counts every node whose own Visible flag is set, including the children of
		/// collapsed parents, unlike DevExpress, which counts only the nodes that can appear in the
		/// view.
		/// </summary>
		public int VisibleNodesCount { get { int n = 0; foreach (TreeListNode node in AllNodes(nodes)) if (node.Visible) n++; return n; } }

		public TreeListNode AppendNode(object nodeData, TreeListNode parentNode) { return AppendNode(nodeData, parentNode, null); }

		public TreeListNode AppendNode(object nodeData, TreeListNode parentNode, object tag)
		{
			TreeListNode node = new TreeListNode(this, parentNode, nodeData as object[], tag);
			(parentNode == null ? nodes : parentNode.Nodes).list.Add(node);
			Changed();
			return node;
		}

		public void DeleteNode(TreeListNode node)
		{
			if (node == null) return;
			(node.ParentNode == null ? nodes : node.ParentNode.Nodes).list.Remove(node);
			if (Selection.Contains(node)) Selection.Remove(node);
			if (focusedNode == node || !Contains(focusedNode)) FocusedNode = ShownNodes().Count > 0 ? ShownNodes()[0] : null;
			Changed();
		}

		public void ClearNodes()
		{
			CloseEditor();
			nodes.list.Clear();
			Selection.Clear();
			FocusedNode = null;
			Changed();
		}

		public void SetNodeCheckState(TreeListNode node, CheckState state) { node.CheckState = state; }
		public void BeginUpdate() { updates++; }
		public void EndUpdate() { updates--; Changed(); }
		public void RefreshNode(TreeListNode node) { Invalidate(); }
		public void RefreshCell(TreeListNode node, TreeListColumn column) { Invalidate(); }
		public void InvalidateColumnPanel() { Invalidate(new Rectangle(0, 0, Width, HeaderHeight)); }

		internal void Changed()
		{
			if (updates > 0) return;
			int rows = ShownNodes().Count, fit = Math.Max(1, (ClientSize.Height - Top0) / RowHeight);
			scroll.Visible = rows > fit;
			scroll.Maximum = Math.Max(0, rows - 1);
			scroll.LargeChange = fit;
			Invalidate();
		}

		private int Top0 { get { return OptionsView.ShowColumns ? HeaderHeight : 0; } }

		internal int ValueIndex(object column)
		{
			if (column is TreeListColumn) return ((TreeListColumn)column).AbsoluteIndex;
			if (column is int) return (int)column;
			if (column is string) { TreeListColumn c = Columns[(string)column]; return c == null ? -1 : c.AbsoluteIndex; }
			return -1;
		}

		private static IEnumerable<TreeListNode> AllNodes(TreeListNodes list)
		{
			foreach (TreeListNode node in list.list)
			{
				yield return node;
				foreach (TreeListNode child in AllNodes(node.Nodes)) yield return child;
			}
		}

		private bool Contains(TreeListNode node)
		{
			foreach (TreeListNode n in AllNodes(nodes)) if (n == node) return true;
			return false;
		}

		internal List<TreeListNode> ShownNodes()
		{
			List<TreeListNode> shown = new List<TreeListNode>();
			AddShown(nodes, shown);
			return shown;
		}

		private static void AddShown(TreeListNodes list, List<TreeListNode> shown)
		{
			foreach (TreeListNode node in list.list)
			{
				if (!node.Visible) continue;
				shown.Add(node);
				if (node.Expanded) AddShown(node.Nodes, shown);
			}
		}

		private List<TreeListColumn> ShownColumns()
		{
			List<TreeListColumn> shown = new List<TreeListColumn>();
			foreach (TreeListColumn column in Columns) if (column.Visible) shown.Add(column);
			shown.Sort((a, b) => a.VisibleIndex.CompareTo(b.VisibleIndex));
			return shown;
		}

		/// <summary>Header bounds of the visible columns; the last one takes the remaining width.</summary>
		internal List<ColumnInfo> HeaderInfos()
		{
			List<ColumnInfo> infos = new List<ColumnInfo>();
			List<TreeListColumn> shown = ShownColumns();
			int x = 0, width = ClientSize.Width - (scroll.Visible ? scroll.Width : 0);
			for (int i = 0; i < shown.Count; i++)
			{
				int w = i == shown.Count - 1 ? Math.Max(shown[i].Width, width - x) : shown[i].Width;
				Rectangle bounds = new Rectangle(x, 0, w, HeaderHeight);
				infos.Add(new ColumnInfo { Column = shown[i], Bounds = bounds, CaptionRect = Rectangle.Inflate(bounds, -3, 0), Caption = shown[i].Caption });
				x += w;
			}
			return infos;
		}

		private int IndentOf(TreeListNode node)
		{
			int indent = node.Level * TreeLevelWidth;
			return OptionsView.ShowRoot ? indent + Box + 4 : indent;
		}

		private Rectangle CheckBounds(TreeListNode node, int y)
		{
			int x = IndentOf(node) + (StateImageList != null && node.StateImageIndex >= 0 ? Image + 2 : 0) + 2;
			return new Rectangle(x, y + (RowHeight - Box) / 2, Box + 2, Box);
		}

		private int ContentLeft(TreeListNode node)
		{
			int x = CheckBounds(node, 0).Left + (OptionsView.ShowCheckBoxes ? Box + 6 : 0);
			if (SelectImageList != null && (node.Selected ? node.SelectImageIndex : node.ImageIndex) >= 0) x += Image + 2;
			return x;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			List<ColumnInfo> headers = HeaderInfos();
			List<TreeListNode> shown = ShownNodes();
			int first = scroll.Visible ? scroll.Value : 0;
			for (int r = first; r < shown.Count; r++)
			{
				int y = Top0 + (r - first) * RowHeight;
				if (y > ClientSize.Height) break;
				TreeListNode node = shown[r];
				bool selected = node == focusedNode || node.Selected;
				Rectangle row = new Rectangle(0, y, ClientSize.Width, RowHeight);
				if (selected) g.FillRectangle(Focused ? SystemBrushes.Highlight : SystemBrushes.ControlLight, row);
				Color fore = selected && Focused ? SystemColors.HighlightText : Enabled ? SystemColors.WindowText : SystemColors.GrayText;
				int indent = IndentOf(node);
				if (node.HasChildren && OptionsView.ShowButtons && (OptionsView.ShowRoot || node.Level > 0))
				{
					Rectangle box = new Rectangle(indent - Box - 2, y + (RowHeight - 9) / 2, 9, 9);
					g.DrawRectangle(SystemPens.ControlDark, box);
					g.DrawLine(SystemPens.ControlText, box.Left + 2, box.Top + 4, box.Right - 2, box.Top + 4);
					if (!node.Expanded) g.DrawLine(SystemPens.ControlText, box.Left + 4, box.Top + 2, box.Left + 4, box.Bottom - 2);
				}
				if (StateImageList != null && node.StateImageIndex >= 0 && node.StateImageIndex < StateImageList.Images.Count)
					g.DrawImage(StateImageList.Images[node.StateImageIndex], indent, y + 2, Image, Image);
				if (OptionsView.ShowCheckBoxes)
				{
					Rectangle check = CheckBounds(node, y);
					CustomDrawNodeCheckBoxEventArgs args = new CustomDrawNodeCheckBoxEventArgs(node, g, check);
					CustomDrawNodeCheckBox?.Invoke(this, args);
					if (!args.Handled) ControlPaint.DrawCheckBox(g, new Rectangle(check.X, check.Y, Box, Box), (node.Checked ? ButtonState.Checked : ButtonState.Normal) | ButtonState.Flat);
				}
				int imageIndex = node.Selected ? node.SelectImageIndex : node.ImageIndex;
				if (SelectImageList != null && imageIndex >= 0 && imageIndex < SelectImageList.Images.Count)
					g.DrawImage(SelectImageList.Images[imageIndex], ContentLeft(node) - Image - 2, y + 2, Image, Image);
				for (int c = 0; c < headers.Count; c++)
				{
					Rectangle cell = new Rectangle(headers[c].Bounds.X, y, headers[c].Bounds.Width, RowHeight);
					if (c == 0) cell = Rectangle.FromLTRB(ContentLeft(node), y, cell.Right, cell.Bottom);
					DrawCell(g, node, headers[c].Column, cell, fore);
					if (OptionsView.ShowVertLines) g.DrawLine(SystemPens.ControlLight, cell.Right - 1, y, cell.Right - 1, y + RowHeight);
				}
				if (OptionsView.ShowHorzLines) g.DrawLine(SystemPens.ControlLight, 0, y + RowHeight - 1, ClientSize.Width, y + RowHeight - 1);
			}
			if (OptionsView.ShowColumns)
			{
				HeaderPainter painter = new HeaderPainter(g, Font);
				foreach (ColumnInfo info in headers)
				{
					CustomDrawColumnHeaderEventArgs args = new CustomDrawColumnHeaderEventArgs(info, g, painter);
					CustomDrawColumnHeader?.Invoke(this, args);
					if (!args.Handled) painter.DrawObject(info);
				}
			}
			g.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
		}

		/// <summary>Draws a value through its column's editor: colours as swatches, images, and image combo items with their image.</summary>
		private void DrawCell(Graphics g, TreeListNode node, TreeListColumn column, Rectangle cell, Color fore)
		{
			object value = node.GetValue(column);
			RepositoryItem edit = column.ColumnEdit;
			Rectangle text = Rectangle.Inflate(cell, -2, 0);
			if (value is Image)
			{
				g.DrawImage((Image)value, cell.X + 2, cell.Y + 2, Image, Image);
				return;
			}
			if (value is Color)
			{
				Color color = (Color)value;
				Rectangle swatch = new Rectangle(cell.X + 3, cell.Y + 3, Math.Min(cell.Width - 6, 40), RowHeight - 6);
				using (Brush brush = new SolidBrush(color)) g.FillRectangle(brush, swatch);
				g.DrawRectangle(Pens.Gray, swatch);
				return;
			}
			RepositoryItemImageComboBox combo = edit as RepositoryItemImageComboBox;
			ImageComboBoxItem item = combo?.ItemFor(value);
			if (item != null && combo.SmallImages != null && item.ImageIndex >= 0 && item.ImageIndex < combo.SmallImages.Images.Count)
			{
				g.DrawImage(combo.SmallImages.Images[item.ImageIndex], cell.X + 2, cell.Y + 2, Image, Image);
				text = Rectangle.FromLTRB(cell.X + Image + 4, cell.Y, cell.Right, cell.Bottom);
			}
			string display = edit != null ? edit.GetDisplayText(value) : value == null ? "" : value.ToString();
			TextRenderer.DrawText(g, display, Font, text, fore, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
		}

		public TreeListHitInfo CalcHitInfo(Point point)
		{
			TreeListHitInfo info = new TreeListHitInfo();
			foreach (ColumnInfo header in HeaderInfos())
				if (point.X >= header.Bounds.Left && point.X < header.Bounds.Right) info.Column = header.Column;
			if (point.Y < Top0)
			{
				info.HitInfoType = info.Column != null ? HitInfoType.Column : HitInfoType.None;
				return info;
			}
			List<TreeListNode> shown = ShownNodes();
			int r = (point.Y - Top0) / RowHeight + (scroll.Visible ? scroll.Value : 0);
			if (r < 0 || r >= shown.Count)
			{
				info.HitInfoType = HitInfoType.Empty;
				info.Column = null;
				return info;
			}
			TreeListNode node = shown[r];
			info.Node = node;
			int y = Top0 + (r - (scroll.Visible ? scroll.Value : 0)) * RowHeight;
			int indent = IndentOf(node);
			if (node.HasChildren && point.X >= indent - Box - 4 && point.X < indent) info.HitInfoType = HitInfoType.Button;
			else if (OptionsView.ShowCheckBoxes && CheckBounds(node, y).Contains(point)) info.HitInfoType = HitInfoType.StateImage;
			else if (point.X >= ContentLeft(node) || info.Column != ShownColumns().Find(c => true)) info.HitInfoType = HitInfoType.Cell;
			else info.HitInfoType = HitInfoType.SelectImage;
			return info;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Focus();
			TreeListHitInfo hit = CalcHitInfo(e.Location);
			if (hit.Node == null) return;
			if (hit.HitInfoType == HitInfoType.Button)
			{
				hit.Node.Expanded = !hit.Node.Expanded;
				return;
			}
			FocusedNode = hit.Node;
			if (hit.HitInfoType == HitInfoType.StateImage)
			{
				hit.Node.Checked = !hit.Node.Checked;
				AfterCheckNode?.Invoke(this, new NodeEventArgs(hit.Node));
			}
			else if (hit.HitInfoType == HitInfoType.Cell && e.Button == MouseButtons.Left && hit.Column != null)
			{
				ShowEditor(hit.Node, hit.Column);
			}
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			if (ControlHelper.Wheel(scroll, e.Delta)) Invalidate();
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Only Up, Down and Space are handled in this stub, unlike DevExpress, which also uses
			// keys such as Left and Right to collapse and expand nodes and Home, End and the page
			// keys to move focus.
			base.OnKeyDown(e);
			List<TreeListNode> shown = ShownNodes();
			int i = shown.IndexOf(focusedNode);
			if (e.KeyCode == Keys.Down && i + 1 < shown.Count) FocusedNode = shown[i + 1];
			if (e.KeyCode == Keys.Up && i > 0) FocusedNode = shown[i - 1];
			if (e.KeyCode == Keys.Space && focusedNode != null && OptionsView.ShowCheckBoxes)
			{
				focusedNode.Checked = !focusedNode.Checked;
				AfterCheckNode?.Invoke(this, new NodeEventArgs(focusedNode));
			}
		}

		protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Invalidate(); }
		protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); Invalidate(); }
		protected override void OnResize(EventArgs e) { base.OnResize(e); Changed(); }

		private Rectangle CellBounds(TreeListNode node, TreeListColumn column)
		{
			int r = ShownNodes().IndexOf(node) - (scroll.Visible ? scroll.Value : 0);
			ColumnInfo header = HeaderInfos().Find(h => h.Column == column);
			return header == null ? Rectangle.Empty : new Rectangle(header.Bounds.X, Top0 + r * RowHeight, header.Bounds.Width, RowHeight);
		}

		private void Commit(TreeListNode node, TreeListColumn column, object value)
		{
			node.SetValue(column, value);
			CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(node, column, value));
		}

		/// <summary>Opens the column's editor over the cell, if the list and the column allow editing.</summary>
		public void ShowEditor(TreeListNode node, TreeListColumn column)
		{
			RepositoryItem edit = column.ColumnEdit;
			if (!OptionsBehavior.Editable || !column.OptionsColumn.AllowEdit || column.OptionsColumn.ReadOnly || edit == null) return;
			CloseEditor();
			Rectangle bounds = CellBounds(node, column);
			object value = node.GetValue(column);
			RepositoryItemPopupBase popup = edit as RepositoryItemPopupBase;
			if (edit is RepositoryItemPopupContainerEdit)
			{
				PopupContainerEdit owner = new PopupContainerEdit { Item = (RepositoryItemPopupContainerEdit)edit, Bounds = bounds, Text = Convert.ToString(value), Tag = new object[] { node, column } };
				Controls.Add(owner);
				editor = owner;
				((RepositoryItemPopupContainerEdit)edit).Closed += ClosedOnce;
				owner.ShowPopup(bounds);
			}
			else if (edit is RepositoryItemCheckedComboBoxEdit)
			{
				RepositoryItemCheckedComboBoxEdit check = (RepositoryItemCheckedComboBoxEdit)edit;
				CancelEventArgs args = new CancelEventArgs();
				check.RaiseQueryPopUp(this, args);
				if (args.Cancel) return;
				check.CheckValues(value);
				PopupHost host = new PopupHost(check.CreateList(delegate { }), delegate
				{
					check.RaiseQueryCloseUp(this);
					Commit(node, column, check.JoinChecked());
				});
				host.Show(this, bounds);
			}
			else if (edit is RepositoryItemImageComboBox)
			{
				RepositoryItemImageComboBox combo = (RepositoryItemImageComboBox)edit;
				ContextMenuStrip menu = new ContextMenuStrip();
				foreach (ImageComboBoxItem item in combo.Items)
				{
					ImageComboBoxItem picked = item;
					Image image = combo.SmallImages != null && item.ImageIndex >= 0 && item.ImageIndex < combo.SmallImages.Images.Count ? combo.SmallImages.Images[item.ImageIndex] : null;
					menu.Items.Add(item.Description, image, delegate { Commit(node, column, picked.Value); });
				}
				menu.Closed += delegate { combo.RaiseQueryCloseUp(this); };
				menu.Show(this, new Point(bounds.Left, bounds.Bottom));
			}
			else if (edit is RepositoryItemColorEdit)
			{
				using (ColorDialog dialog = new ColorDialog { Color = value is Color ? (Color)value : Color.Black })
				{
					if (dialog.ShowDialog(FindForm()) == DialogResult.OK) Commit(node, column, dialog.Color);
					popup.RaiseQueryCloseUp(this);
				}
			}
			else if (popup == null)
			{
				TextBox box = new TextBox { Bounds = bounds, Text = Convert.ToString(value), Tag = new object[] { node, column } };
				box.KeyDown += delegate(object sender, KeyEventArgs e)
				{
					if (e.KeyCode == Keys.Enter) PostEditor();
					if (e.KeyCode == Keys.Escape) CloseEditor();
				};
				box.LostFocus += delegate { PostEditor(); };
				Controls.Add(box);
				editor = box;
				box.Focus();
			}
		}

		/// <summary>After the popup's own Closed handlers, the cell's value counts as edited.</summary>
		private void ClosedOnce(object sender, ClosedEventArgs e)
		{
			PopupContainerEdit owner = (PopupContainerEdit)sender;
			owner.Item.Closed -= ClosedOnce;
			object[] cell = (object[])owner.Tag;
			TreeListNode node = (TreeListNode)cell[0];
			CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(node, (TreeListColumn)cell[1], node.GetValue(cell[1])));
			BeginInvoke(new MethodInvoker(CloseEditor));
		}

		/// <summary>Commits an open text editor's value to its cell and closes it.</summary>
		public void PostEditor()
		{
			TextBox box = editor as TextBox;
			if (box == null || box.Tag == null) return;
			object[] cell = (object[])box.Tag;
			box.Tag = null;
			Commit((TreeListNode)cell[0], (TreeListColumn)cell[1], box.Text);
			CloseEditor();
		}

		public void CloseEditor()
		{
			Control open = editor;
			editor = null;
			if (open == null) return;
			Controls.Remove(open);
			open.Dispose();
		}
	}
}
