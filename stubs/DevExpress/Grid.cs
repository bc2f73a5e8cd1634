// Stand-in for the commercial UI suite's banded grid (DevExpress.XtraGrid and its Columns and
// Views namespaces): an owner-drawn WinForms control bound to an IList/ITypedList, with band and
// column headers, sorting, per-cell events, hit testing and image export, written from the
// plug-in's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.BandedGrid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraGrid.Columns
{
	public enum FixedStyle { None, Left, Right }

	public class GridColumn
	{
		public string Caption { get; set; }
		public string FieldName { get; set; }
		public bool Visible { get; set; }
		public int Width { get; set; } = 100;
		public ColumnSortOrder SortOrder { get; set; }
		public RepositoryItem ColumnEdit { get; set; }
		internal GridColumnCollection Owner;
		public int AbsoluteIndex { get { return Owner == null ? -1 : Owner.IndexOf(this); } }
	}

	public class GridColumnCollection : IEnumerable
	{
		protected readonly List<GridColumn> list = new List<GridColumn>();
		public int Count { get { return list.Count; } }
		public GridColumn this[int index] { get { return list[index]; } }
		public GridColumn this[string fieldName] { get { return list.Find(c => c.FieldName == fieldName); } }
		public int IndexOf(GridColumn column) { return list.IndexOf(column); }

		public void Add(GridColumn column)
		{
			column.Owner = this;
			list.Add(column);
		}

		public void Clear() { list.Clear(); }
		public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
	}
}

namespace DevExpress.XtraGrid.Views.Base
{
	public class CustomColumnDisplayTextEventArgs : EventArgs
	{
		public GridColumn Column { get; internal set; }
		public object Value { get; internal set; }
		public string DisplayText { get; set; }
	}
	public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);

	public class RowCellCustomDrawEventArgs : EventArgs
	{
		public GridColumn Column { get; internal set; }
		public int RowHandle { get; internal set; }
		public Rectangle Bounds { get; internal set; }
		public AppearanceObject Appearance { get; internal set; }
		public Graphics Graphics { get; internal set; }
		public GraphicsCache Cache { get; internal set; }
		public object Cell { get; internal set; }
		public string DisplayText { get; set; }
		public bool Handled { get; set; }
	}
	public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
	public enum GridHitTest { None, RowCell, Column, Band, EmptyRow }

	public class GridHitInfo
	{
		public GridColumn Column { get; internal set; }
		public int RowHandle { get; internal set; } = -1;
		public GridHitTest HitTest { get; internal set; }
		public bool InRow { get { return HitTest == GridHitTest.RowCell; } }
		public bool InRowCell { get { return HitTest == GridHitTest.RowCell && Column != null; } }
	}

	public class GridCellViewInfo
	{
		public string ErrorIconText { get; set; }
		public bool ShowErrorIcon { get; set; }
		public bool FillBackground { get; set; }
		public Image ErrorIcon { get; set; }
		/// <summary>
		/// Does nothing in this stub, whereas DevExpress calculates the cell's layout here; the
		/// error icon is placed only by the painting code, from ShowErrorIcon and ErrorIcon.
		/// </summary>
		public void CalcViewInfo(Graphics g) { }
	}

	public class GridCellInfo
	{
		public GridCellViewInfo ViewInfo { get; } = new GridCellViewInfo();
	}
}

namespace DevExpress.XtraGrid.Views.Grid
{
	public class RowCellStyleEventArgs : EventArgs
	{
		public GridColumn Column { get; internal set; }
		public int RowHandle { get; internal set; }
		public AppearanceObject Appearance { get; internal set; }
	}
	public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);

	public class GroupLevelStyleEventArgs : EventArgs
	{
		public int Level { get; internal set; }
		public AppearanceObject LevelAppearance { get; internal set; }
	}
	public delegate void GroupLevelStyleEventHandler(object sender, GroupLevelStyleEventArgs e);

	public class GridOptionsBehavior
	{
		public bool AutoPopulateColumns { get; set; } = true;
		/// <summary>
		/// Editable is never read in this stub, so cells are never edited in place, unlike
		/// DevExpress, where an editable view opens an in-place editor for a cell.
		/// </summary>
		public bool Editable { get; set; } = true;
	}

	public class GridOptionsView
	{
		/// <summary>
		/// ColumnAutoWidth defaults to false and is never read in this stub, so every column keeps
		/// its own Width; DevExpress defaults it to true and then stretches the columns to fill the
		/// view's width.
		/// </summary>
		public bool ColumnAutoWidth { get; set; }
		/// <summary>
		/// ShowBands defaults to false here, so band headers stay hidden until it is set, while a
		/// DevExpress banded view shows its bands by default.
		/// </summary>
		public bool ShowBands { get; set; }
	}

	/// <summary>
	/// Rows are the data source's items in the order of the sorted columns; a row handle is a
	/// position in that order. Painting raises CustomColumnDisplayText, RowCellStyle and
	/// CustomDrawCell for every cell.
	/// </summary>
	public class GridView
	{
		protected const int RowHeight = 20, HeaderHeight = 22;
		private GridColumnCollection columns;
		private List<int> order = new List<int>();
		internal int updates;

		public GridControl GridControl { get; internal set; }
		public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
		public GridOptionsView OptionsView { get; } = new GridOptionsView();

		public GridColumnCollection Columns { get { return columns ?? (columns = CreateColumns()); } }
		protected virtual GridColumnCollection CreateColumns() { return new GridColumnCollection(); }
		protected virtual GridColumn CreateColumn() { return new GridColumn(); }

		public event RowCellStyleEventHandler RowCellStyle;
		public event RowCellCustomDrawEventHandler CustomDrawCell;
		/// <summary>
		/// GroupLevelStyle is declared but never raised in this stub, which has no grouping.
		/// </summary>
		public event GroupLevelStyleEventHandler GroupLevelStyle;
		public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
		public event EventHandler DoubleClick;

		internal void RaiseDoubleClick() { DoubleClick?.Invoke(this, EventArgs.Empty); }

		public List<GridColumn> SortedColumns
		{
			get
			{
				List<GridColumn> sorted = new List<GridColumn>();
				// Sort priority follows the columns' position in Columns in this stub, whereas
				// DevExpress orders sorted columns by their SortIndex.
				foreach (GridColumn column in Columns) if (column.SortOrder != ColumnSortOrder.None) sorted.Add(column);
				return sorted;
			}
		}

		public int RowCount { get { return List == null ? 0 : List.Count; } }

		internal IList List { get { return GridControl == null ? null : ListBindingHelper.GetList(GridControl.DataSource) as IList; } }

		public int GetDataSourceRowIndex(int rowHandle)
		{
			Sort();
			return rowHandle >= 0 && rowHandle < order.Count ? order[rowHandle] : rowHandle;
		}

		public object GetRowCellValue(int rowHandle, GridColumn column)
		{
			IList list = List;
			int index = GetDataSourceRowIndex(rowHandle);
			if (list == null || column == null || index < 0 || index >= list.Count) return null;
			PropertyDescriptor property = ListBindingHelper.GetListItemProperties(GridControl.DataSource).Find(column.FieldName, false);
			return property == null ? null : property.GetValue(list[index]);
		}

		public void BeginUpdate() { updates++; }
		public void EndUpdate() { updates--; GridControl?.Changed(); }

		internal void PopulateColumns()
		{
			Columns.Clear();
			foreach (PropertyDescriptor property in ListBindingHelper.GetListItemProperties(GridControl.DataSource))
			{
				if (!property.IsBrowsable) continue;
				GridColumn column = CreateColumn();
				column.FieldName = property.Name;
				column.Caption = property.DisplayName;
				column.Visible = true;
				Columns.Add(column);
			}
		}

		/// <summary>Orders the rows by the sorted columns' values, as text when types differ.</summary>
		internal void Sort()
		{
			IList list = List;
			order = new List<int>();
			if (list == null) return;
			for (int i = 0; i < list.Count; i++) order.Add(i);
			List<GridColumn> sorted = SortedColumns;
			if (sorted.Count == 0) return;
			Dictionary<int, object[]> keys = new Dictionary<int, object[]>();
			foreach (int i in order)
			{
				object[] key = new object[sorted.Count];
				for (int c = 0; c < sorted.Count; c++) key[c] = GetValue(i, sorted[c]);
				keys[i] = key;
			}
			order.Sort((a, b) =>
			{
				for (int c = 0; c < sorted.Count; c++)
				{
					int cmp = CompareValues(keys[a][c], keys[b][c]);
					if (cmp != 0) return sorted[c].SortOrder == ColumnSortOrder.Descending ? -cmp : cmp;
				}
				return a.CompareTo(b);
			});
		}

		private static int CompareValues(object a, object b)
		{
			bool na = a == null || a is DBNull, nb = b == null || b is DBNull;
			if (na || nb) return na == nb ? 0 : na ? -1 : 1;
			if (a.GetType() == b.GetType() && a is IComparable) return ((IComparable)a).CompareTo(b);
			return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture);
		}

		internal object GetValue(int index, GridColumn column)
		{
			IList list = List;
			PropertyDescriptor property = ListBindingHelper.GetListItemProperties(GridControl.DataSource).Find(column.FieldName, false);
			return property == null || index >= list.Count ? null : property.GetValue(list[index]);
		}

		/// <summary>The columns shown, in order; the first count of them stay fixed at the left.</summary>
		internal virtual List<GridColumn> ShownColumns(out int fixedCount)
		{
			fixedCount = 0;
			List<GridColumn> shown = new List<GridColumn>();
			foreach (GridColumn column in Columns) if (column.Visible) shown.Add(column);
			return shown;
		}

		internal virtual int BandRows { get { return 0; } }
		internal virtual void DrawBands(Graphics g, Dictionary<GridColumn, Rectangle> headers) { }

		internal string DisplayText(int rowHandle, GridColumn column, object value)
		{
			CustomColumnDisplayTextEventArgs args = new CustomColumnDisplayTextEventArgs { Column = column, Value = value, DisplayText = column.ColumnEdit != null ? column.ColumnEdit.GetDisplayText(value) : value == null || value is DBNull ? "" : Convert.ToString(value) };
			CustomColumnDisplayText?.Invoke(this, args);
			return args.DisplayText;
		}

		/// <summary>Column header rectangles, scrolled by the horizontal offset except the fixed ones.</summary>
		internal Dictionary<GridColumn, Rectangle> Headers(int scrollX, out List<GridColumn> shown)
		{
			int fixedCount;
			shown = ShownColumns(out fixedCount);
			Dictionary<GridColumn, Rectangle> headers = new Dictionary<GridColumn, Rectangle>();
			int x = 0, top = BandRows * HeaderHeight;
			for (int i = 0; i < shown.Count; i++)
			{
				headers[shown[i]] = new Rectangle(x - (i >= fixedCount ? scrollX : 0), top, shown[i].Width, HeaderHeight);
				x += shown[i].Width;
			}
			return headers;
		}

		internal int TotalWidth()
		{
			int fixedCount, width = 0;
			foreach (GridColumn column in ShownColumns(out fixedCount)) width += column.Width;
			return width;
		}

		internal void Paint(Graphics g, Size size, int scrollX, int firstRow)
		{
			Sort();
			List<GridColumn> shown;
			Dictionary<GridColumn, Rectangle> headers = Headers(scrollX, out shown);
			int top = (BandRows + 1) * HeaderHeight;
			IList list = List;
			using (GraphicsCache cache = new GraphicsCache(g))
			{
				for (int handle = firstRow; list != null && handle < order.Count; handle++)
				{
					int y = top + (handle - firstRow) * RowHeight;
					if (y > size.Height) break;
					foreach (GridColumn column in shown)
					{
						Rectangle h = headers[column];
						DrawCell(g, cache, handle, column, new Rectangle(h.X, y, h.Width, RowHeight));
					}
				}
			}
			g.FillRectangle(SystemBrushes.Control, 0, 0, size.Width, top);
			foreach (GridColumn column in shown)
			{
				Rectangle h = headers[column];
				g.DrawRectangle(SystemPens.ControlDark, h.X, h.Y, h.Width - 1, h.Height - 1);
				TextRenderer.DrawText(g, column.Caption, Control.DefaultFont, Rectangle.Inflate(h, -3, 0), SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
			}
			DrawBands(g, headers);
		}

		private void DrawCell(Graphics g, GraphicsCache cache, int handle, GridColumn column, Rectangle bounds)
		{
			object value = GetValue(order[handle], column);
			AppearanceObject appearance = new AppearanceObject { BackColor = SystemColors.Window, ForeColor = SystemColors.WindowText };
			string text = DisplayText(handle, column, value);
			RowCellStyle?.Invoke(this, new RowCellStyleEventArgs { Column = column, RowHandle = handle, Appearance = appearance });
			GridCellInfo cell = new GridCellInfo();
			RowCellCustomDrawEventArgs args = new RowCellCustomDrawEventArgs { Column = column, RowHandle = handle, Bounds = bounds, Appearance = appearance, Graphics = g, Cache = cache, Cell = cell, DisplayText = text };
			// The handler may paint the background itself and then make the appearance transparent.
			Color back = appearance.BackColor;
			using (Brush brush = new SolidBrush(back.IsEmpty || back.A == 0 ? SystemColors.Window : back)) g.FillRectangle(brush, bounds);
			CustomDrawCell?.Invoke(this, args);
			if (args.Handled) return;
			if (appearance.BackColor != back && appearance.BackColor.A != 0)
				using (Brush brush = new SolidBrush(appearance.BackColor)) g.FillRectangle(brush, bounds);
			TextRenderer.DrawText(g, args.DisplayText, appearance.Font, Rectangle.Inflate(bounds, -3, 0), appearance.ForeColor.IsEmpty ? SystemColors.WindowText : appearance.ForeColor,
				TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | (value is string || value == null ? 0 : TextFormatFlags.Right));
			if (cell.ViewInfo.ShowErrorIcon && cell.ViewInfo.ErrorIcon != null)
				g.DrawImage(cell.ViewInfo.ErrorIcon, bounds.Right - cell.ViewInfo.ErrorIcon.Width - 2, bounds.Top + (bounds.Height - cell.ViewInfo.ErrorIcon.Height) / 2);
			g.DrawRectangle(SystemPens.ControlLight, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
		}

		public GridHitInfo CalcHitInfo(Point point)
		{
			GridHitInfo info = new GridHitInfo();
			Fill(info, point);
			return info;
		}

		protected void Fill(GridHitInfo info, Point point)
		{
			List<GridColumn> shown;
			foreach (KeyValuePair<GridColumn, Rectangle> header in Headers(GridControl == null ? 0 : GridControl.ScrollX, out shown))
				if (point.X >= header.Value.Left && point.X < header.Value.Right) info.Column = header.Key;
			int top = (BandRows + 1) * HeaderHeight;
			if (point.Y < top)
			{
				info.HitTest = point.Y < BandRows * HeaderHeight ? GridHitTest.Band : GridHitTest.Column;
				return;
			}
			int handle = (point.Y - top) / RowHeight + (GridControl == null ? 0 : GridControl.FirstRow);
			if (handle < RowCount && info.Column != null)
			{
				info.RowHandle = handle;
				info.HitTest = GridHitTest.RowCell;
			}
			else info.HitTest = GridHitTest.EmptyRow;
		}

		/// <summary>Widens each column to its caption and its values.</summary>
		public void BestFitColumns()
		{
			IList list = List;
			foreach (GridColumn column in Columns)
			{
				int width = TextRenderer.MeasureText(column.Caption ?? "", Control.DefaultFont).Width + 12;
				// Only the first 200 rows are measured here, and widths are capped at 400 pixels,
				// whereas DevExpress by default measures every row.
				for (int i = 0; list != null && i < Math.Min(list.Count, 200); i++)
					width = Math.Max(width, TextRenderer.MeasureText(DisplayText(i, column, GetValue(i, column)) ?? "", Control.DefaultFont).Width + 12);
				column.Width = Math.Min(width, 400);
			}
			GridControl?.Changed();
		}

		/// <summary>Writes the grid as it looks, at its full width and height, as an image.</summary>
		public void Export(ExportTarget target, Stream stream, ImageExportOptions options)
		{
			// The target is ignored here and the output is always an image, PNG unless
			// options.Format is set, whereas DevExpress writes the format that the export target
			// names.
			Size size = new Size(Math.Max(100, TotalWidth()), (BandRows + 1) * HeaderHeight + RowCount * RowHeight + 1);
			using (Bitmap bitmap = new Bitmap(size.Width, size.Height))
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.Clear(SystemColors.Window);
				Paint(g, size, 0, 0);
				bitmap.Save(stream, options.Format ?? ImageFormat.Png);
			}
		}
	}
}

namespace DevExpress.XtraGrid.Views.BandedGrid
{
	public class BandedGridColumn : GridColumn
	{
	}

	public class BandedGridColumnCollection : GridColumnCollection
	{
		public new BandedGridColumn this[int index] { get { return (BandedGridColumn)list[index]; } }
	}

	public class GridBandColumnCollection : List<BandedGridColumn>
	{
		public new void Add(BandedGridColumn column)
		{
			Remove(column);
			base.Add(column);
		}
	}

	public class GridBand
	{
		public GridBand(string caption) { Caption = caption; }
		public string Caption { get; set; }
		public FixedStyle Fixed { get; set; }
		public GridBandColumnCollection Columns { get; } = new GridBandColumnCollection();
		public GridBandCollection Children { get; } = new GridBandCollection();

		internal int Depth()
		{
			int depth = 0;
			foreach (GridBand child in Children) depth = Math.Max(depth, child.Depth());
			return depth + 1;
		}

		internal void Leaves(List<GridColumn> leaves)
		{
			foreach (BandedGridColumn column in Columns) if (column.Visible) leaves.Add(column);
			foreach (GridBand child in Children) child.Leaves(leaves);
		}
	}

	public class GridBandCollection : List<GridBand>
	{
		public GridBand AddBand(string caption)
		{
			GridBand band = new GridBand(caption);
			Add(band);
			return band;
		}
	}

	/// <summary>Shows the visible columns that belong to a band, in band order, under band headers.</summary>
	public class BandedGridView : GridView
	{
		public GridBandCollection Bands { get; } = new GridBandCollection();
		public new BandedGridColumnCollection Columns { get { return (BandedGridColumnCollection)base.Columns; } }
		protected override GridColumnCollection CreateColumns() { return new BandedGridColumnCollection(); }
		protected override GridColumn CreateColumn() { return new BandedGridColumn(); }

		private IEnumerable<GridBand> Ordered()
		{
			foreach (GridBand band in Bands) if (band.Fixed == FixedStyle.Left) yield return band;
			// Bands fixed to the right are ordered and scrolled like unfixed ones in this stub,
			// whereas DevExpress keeps them pinned at the view's right edge.
			foreach (GridBand band in Bands) if (band.Fixed != FixedStyle.Left) yield return band;
		}

		internal override List<GridColumn> ShownColumns(out int fixedCount)
		{
			if (Bands.Count == 0) return base.ShownColumns(out fixedCount);
			List<GridColumn> shown = new List<GridColumn>();
			fixedCount = 0;
			foreach (GridBand band in Ordered())
			{
				band.Leaves(shown);
				if (band.Fixed == FixedStyle.Left) fixedCount = shown.Count;
			}
			return shown;
		}

		internal override int BandRows
		{
			get
			{
				if (!OptionsView.ShowBands) return 0;
				int depth = 0;
				foreach (GridBand band in Bands) depth = Math.Max(depth, band.Depth());
				return depth;
			}
		}

		internal override void DrawBands(Graphics g, Dictionary<GridColumn, Rectangle> headers)
		{
			int rows = BandRows;
			foreach (GridBand band in Ordered()) DrawBand(g, band, 0, rows, headers);
		}

		private void DrawBand(Graphics g, GridBand band, int level, int rows, Dictionary<GridColumn, Rectangle> headers)
		{
			if (level >= rows) return;
			List<GridColumn> leaves = new List<GridColumn>();
			band.Leaves(leaves);
			if (leaves.Count == 0) return;
			int left = int.MaxValue, right = int.MinValue;
			foreach (GridColumn column in leaves)
			{
				left = Math.Min(left, headers[column].Left);
				right = Math.Max(right, headers[column].Right);
			}
			int height = band.Children.Count == 0 ? (rows - level) * HeaderHeight : HeaderHeight;
			Rectangle bounds = new Rectangle(left, level * HeaderHeight, right - left, height);
			g.FillRectangle(SystemBrushes.Control, bounds);
			g.DrawRectangle(SystemPens.ControlDark, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
			TextRenderer.DrawText(g, band.Caption, Control.DefaultFont, bounds, SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
			foreach (GridBand child in band.Children) DrawBand(g, child, level + 1, rows, headers);
		}

		public new BandedGridHitInfo CalcHitInfo(Point point)
		{
			BandedGridHitInfo info = new BandedGridHitInfo();
			Fill(info, point);
			return info;
		}
	}
}

namespace DevExpress.XtraGrid.Views.BandedGrid.ViewInfo
{
	public enum BandedGridHitTest { None, RowCell, Column, Band, EmptyRow }

	public class BandedGridHitInfo : GridHitInfo
	{
		public new BandedGridHitTest HitTest { get { return (BandedGridHitTest)(int)base.HitTest; } }
		public new BandedGridColumn Column { get { return base.Column as BandedGridColumn; } }
	}
}

namespace DevExpress.XtraGrid
{
	/// <summary>Shows its view over the data source and repaints when the source's list changes.</summary>
	public class GridControl : Control
	{
		private readonly HScrollBar hScroll = new HScrollBar { Dock = DockStyle.Bottom };
		private readonly VScrollBar vScroll = new VScrollBar { Dock = DockStyle.Right };
		private object dataSource;
		private GridView mainView;

		public GridControl()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
			BackColor = SystemColors.Window;
			Controls.Add(hScroll);
			Controls.Add(vScroll);
			hScroll.Scroll += delegate { Invalidate(); };
			vScroll.Scroll += delegate { Invalidate(); };
			MainView = new GridView();
		}

		public GridView MainView
		{
			get { return mainView; }
			set { mainView = value; mainView.GridControl = this; }
		}

		internal int ScrollX { get { return hScroll.Visible ? hScroll.Value : 0; } }
		internal int FirstRow { get { return vScroll.Visible ? vScroll.Value : 0; } }

		public object DataSource
		{
			get { return dataSource; }
			set
			{
				IBindingList old = dataSource as IBindingList;
				if (old != null) old.ListChanged -= OnListChanged;
				dataSource = value;
				IBindingList list = value as IBindingList;
				if (list != null) list.ListChanged += OnListChanged;
				if (mainView.OptionsBehavior.AutoPopulateColumns) mainView.PopulateColumns();
				Changed();
			}
		}

		private void OnListChanged(object sender, ListChangedEventArgs e)
		{
			if (InvokeRequired)
			{
				if (IsHandleCreated) BeginInvoke(new MethodInvoker(Changed));
				return;
			}
			if (mainView.OptionsBehavior.AutoPopulateColumns && e.ListChangedType == ListChangedType.PropertyDescriptorAdded && mainView.Columns.Count == 0) mainView.PopulateColumns();
			Changed();
		}

		internal void Changed()
		{
			if (mainView.updates > 0) return;
			int rows = Math.Max(1, (ClientSize.Height - hScroll.Height - (mainView.BandRows + 1) * 22) / 20);
			vScroll.Maximum = Math.Max(0, mainView.RowCount - 1);
			vScroll.LargeChange = rows;
			vScroll.Visible = mainView.RowCount > rows;
			int width = mainView.TotalWidth(), view = Math.Max(1, ClientSize.Width - vScroll.Width);
			hScroll.Maximum = Math.Max(0, width);
			hScroll.LargeChange = view;
			hScroll.Visible = width > view;
			Invalidate();
		}

		protected override void OnResize(EventArgs e) { base.OnResize(e); Changed(); }

		protected override void OnPaint(PaintEventArgs e)
		{
			mainView.Paint(e.Graphics, ClientSize, ScrollX, FirstRow);
		}

		/// <summary>
		/// Clicking a column header does not sort in this stub, unlike DevExpress, where a header
		/// click changes the column's sort order by default; rows follow only SortOrder values set
		/// in code.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Focus();
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			if (ControlHelper.Wheel(vScroll, e.Delta)) Invalidate();
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);
			mainView.RaiseDoubleClick();
		}
	}
}
