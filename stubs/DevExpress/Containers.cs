// Stand-in for the commercial UI suite's bars, layout, wizard, tab, wait-form, printing and
// report parts (DevExpress.XtraBars, XtraLayout, XtraWizard, XtraTab, XtraWaitForm, XtraPrinting,
// XtraReports.UI): plain WinForms with only the members the plug-in uses.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraBars
{
	public class BarItem : Component
	{
		public string Caption { get; set; }
		public int Id { get; set; }
		public string Name { get; set; }
		public event ItemClickEventHandler ItemClick;
		internal void PerformClick() { ItemClick?.Invoke(this, new ItemClickEventArgs(this)); }
	}

	public class BarButtonItem : BarItem
	{
	}

	public class ItemClickEventArgs : EventArgs
	{
		public ItemClickEventArgs(BarItem item) { Item = item; }
		public BarItem Item { get; }
	}
	public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

	public class LinkPersistInfo
	{
		public LinkPersistInfo(BarItem item) { Item = item; }
		public BarItem Item { get; }
	}

	public class BarDockControl : Control
	{
	}

	public class BarManager : Component, ISupportInitialize
	{
		public void BeginInit() { }
		public void EndInit() { }
		public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();
		public List<BarItem> Items { get; } = new List<BarItem>();
		public Control Form { get; set; }
		public int MaxItemId { get; set; }

		public void SetPopupContextMenu(Control control, PopupMenu menu)
		{
			control.MouseUp += delegate(object sender, MouseEventArgs e)
			{
				if (e.Button == MouseButtons.Right) menu.ShowPopup(control, e.Location);
			};
		}
	}

	/// <summary>A context menu of bar items; BeforePopup may cancel it.</summary>
	public class PopupMenu : Component, ISupportInitialize
	{
		public void BeginInit() { }
		public void EndInit() { }
		private readonly List<BarItem> items = new List<BarItem>();

		public BarManager Manager { get; set; }
		public string Name { get; set; }
		public event CancelEventHandler BeforePopup;

		public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();

		public void AddItem(BarItem item) { items.Add(item); }

		public void ShowPopup(Control control, Point location)
		{
			CancelEventArgs args = new CancelEventArgs();
			BeforePopup?.Invoke(this, args);
			if (args.Cancel) return;
			ContextMenuStrip menu = new ContextMenuStrip();
			List<BarItem> all = new List<BarItem>(items);
			foreach (LinkPersistInfo link in LinksPersistInfo) all.Add(link.Item);
			foreach (BarItem item in all)
			{
				BarItem clicked = item;
				menu.Items.Add(item.Caption, null, delegate { clicked.PerformClick(); });
			}
			menu.Show(control, location);
		}
	}
}

namespace DevExpress.XtraLayout.Utils
{
	public enum InsertType { Left, Top, Right, Bottom }
}

namespace DevExpress.XtraLayout
{
	public class OptionsCustomizationForm
	{
		public Rectangle DesignTimeCustomizationFormPositionAndSize { get; set; }
	}

	/// <summary>A rectangle of the layout; an item with a control places the control there.</summary>
	public class BaseLayoutItem : Component, ISupportInitialize
	{
		public void BeginInit() { }
		public void EndInit() { }
		public string Name { get; set; }
		/// <summary>
		/// Text and TextVisible are only stored here, and this stub never draws an item's caption,
		/// unlike DevExpress, which shows it beside the control when TextVisible is true.
		/// </summary>
		public string Text { get; set; }
		public string CustomizationFormText { get; set; }
		public bool TextVisible { get; set; }
		public bool AllowHotTrack { get; set; }
		public Size TextSize { get; set; }
		public int TextToControlDistance { get; set; }
		public Locations TextLocation { get; set; }
		public Point Location { get; set; }
		public Size Size { get; set; }
		public int Width { get { return Size.Width; } set { Size = new Size(value, Size.Height); } }
		public int Height { get { return Size.Height; } set { Size = new Size(Size.Width, value); } }
		public Rectangle Bounds { get { return new Rectangle(Location, Size); } set { Location = value.Location; Size = value.Size; } }
	}

	public class LayoutControlItem : BaseLayoutItem
	{
		public Control Control { get; set; }
	}

	public class EmptySpaceItem : BaseLayoutItem
	{
	}

	public class SplitterItem : BaseLayoutItem
	{
	}

	/// <summary>
	/// Items keep the bounds the designer gave them. AddItem beside another item splits that
	/// item's area in two on the given side; a splitter item takes a thin strip.
	/// </summary>
	public class LayoutControlGroup : BaseLayoutItem
	{
		internal LayoutControl Owner;

		public DefaultBoolean EnableIndentsWithoutBorders { get; set; }
		public bool GroupBordersVisible { get; set; }
		public List<BaseLayoutItem> Items { get; } = new List<BaseLayoutItem>();

		public void BeginUpdate() { }
		public void EndUpdate() { Owner?.PlaceItems(); }
		public void Clear() { Items.Clear(); }

		public void AddItem(BaseLayoutItem item)
		{
			// Without a neighbour the item takes the whole group area, so a second such item lies
			// over the first; DevExpress instead adds it below the items already there.
			item.Bounds = new Rectangle(Point.Empty, Size);
			Items.Add(item);
		}

		public void AddItem(BaseLayoutItem item, BaseLayoutItem beside, InsertType type)
		{
			Rectangle area = beside.Bounds;
			bool horizontal = type == InsertType.Left || type == InsertType.Right;
			int length = horizontal ? area.Width : area.Height;
			int part = item is SplitterItem ? 6 : (length - 6) / 2;
			if (beside is SplitterItem) part = length;
			Rectangle taken, kept;
			if (horizontal)
			{
				taken = new Rectangle(type == InsertType.Right ? area.Right - part : area.Left, area.Top, part, area.Height);
				kept = new Rectangle(type == InsertType.Right ? area.Left : area.Left + part, area.Top, area.Width - part, area.Height);
			}
			else
			{
				taken = new Rectangle(area.Left, type == InsertType.Bottom ? area.Bottom - part : area.Top, area.Width, part);
				kept = new Rectangle(area.Left, type == InsertType.Bottom ? area.Top : area.Top + part, area.Width, area.Height - part);
			}
			if (beside is SplitterItem)
			{
				// Beside a splitter, the new item takes the whole area on that side of it.
				Rectangle parent = new Rectangle(Point.Empty, Size);
				taken = horizontal
					? (type == InsertType.Right ? new Rectangle(area.Right, area.Top, parent.Right - area.Right, area.Height) : new Rectangle(parent.Left, area.Top, area.Left, area.Height))
					: (type == InsertType.Bottom ? new Rectangle(area.Left, area.Bottom, area.Width, parent.Bottom - area.Bottom) : new Rectangle(area.Left, parent.Top, area.Width, area.Top));
			}
			else
			{
				beside.Bounds = kept;
			}
			item.Bounds = taken;
			Items.Add(item);
		}
	}

	public class LayoutControl : Panel, ISupportInitialize
	{
		public void BeginInit() { }
		public void EndInit() { }
		private LayoutControlGroup root;

		public List<BaseLayoutItem> HiddenItems { get; } = new List<BaseLayoutItem>();
		public OptionsCustomizationForm OptionsCustomizationForm { get; } = new OptionsCustomizationForm();

		public LayoutControlGroup Root
		{
			get { return root; }
			set { root = value; root.Owner = this; }
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			PlaceItems();
		}

		/// <summary>Scales the items' layout to the control's size and moves each control there.</summary>
		internal void PlaceItems()
		{
			if (root == null || root.Size.Width <= 0 || root.Size.Height <= 0) return;
			float sx = (float)ClientSize.Width / root.Size.Width, sy = (float)ClientSize.Height / root.Size.Height;
			foreach (BaseLayoutItem item in root.Items)
			{
				LayoutControlItem controlItem = item as LayoutControlItem;
				if (controlItem == null || controlItem.Control == null) continue;
				Rectangle b = item.Bounds;
				// Every control is stretched by the window's ratio, so a 20-pixel editor in a
				// layout drawn 300 high becomes 40 pixels in a 600-high control; DevExpress keeps
				// single-line editors at their own height and gives the room to resizable items.
				controlItem.Control.Bounds = Rectangle.FromLTRB((int)(b.Left * sx), (int)(b.Top * sy), (int)(b.Right * sx), (int)(b.Bottom * sy));
				controlItem.Control.Visible = true;
			}
		}
	}
}

namespace DevExpress.XtraWizard
{
	public enum WizardStyle { Wizard97, WizardAero }

	public class BaseWizardPage : Panel
	{
		private bool allowNext = true;
		internal WizardControl Owner;

		public bool AllowNext
		{
			get { return allowNext; }
			set { allowNext = value; Owner?.UpdateButtons(); }
		}
	}

	public class WelcomeWizardPage : BaseWizardPage
	{
		/// <summary>
		/// Stored only, so the welcome page never shows this text, whereas DevExpress prints it on
		/// the page.
		/// </summary>
		public string IntroductionText { get; set; }
	}

	public class WizardPage : BaseWizardPage
	{
		public string DescriptionText { get; set; }
	}

	public class WizardPageChangedEventArgs : EventArgs
	{
		public WizardPageChangedEventArgs(BaseWizardPage prevPage, BaseWizardPage page)
		{
			PrevPage = prevPage;
			Page = page;
		}
		public BaseWizardPage PrevPage { get; }
		public BaseWizardPage Page { get; }
	}
	public delegate void WizardPageChangedEventHandler(object sender, WizardPageChangedEventArgs e);

	public class WizardPageChangingEventArgs : WizardPageChangedEventArgs
	{
		public WizardPageChangingEventArgs(BaseWizardPage prevPage, BaseWizardPage page) : base(prevPage, page) { }
		public bool Cancel { get; set; }
	}
	public delegate void WizardPageChangingEventHandler(object sender, WizardPageChangingEventArgs e);

	public class WizardButtonClickEventArgs : EventArgs
	{
	}
	public delegate void WizardButtonClickEventHandler(object sender, WizardButtonClickEventArgs e);

	/// <summary>
	/// Shows one page at a time with a title strip and Help, Back, Next, Finish and Cancel
	/// buttons; Finish closes the form with OK and Cancel with Cancel.
	/// </summary>
	public class WizardControl : Control, ISupportInitialize
	{
		public void BeginInit() { }
		public void EndInit() { }
		private readonly Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 56 };
		private readonly Label title = new Label { Dock = DockStyle.Top, Height = 90, Font = new Font(Control.DefaultFont.FontFamily, 12f), Padding = new Padding(8, 4, 0, 0) };
		private readonly Button help = new Button { Text = "Help", Left = 8 };
		private readonly Button back = new Button { Text = "< Back" };
		private readonly Button next = new Button { Text = "Next >" };
		private readonly Button finish = new Button { Text = "Finish" };
		private readonly Button cancel = new Button { Text = "Cancel" };
		private int selectedIndex = -1;

		public WizardControl()
		{
			buttons.Controls.AddRange(new Control[] { help, back, next, finish, cancel });
			Controls.Add(title);
			Controls.Add(buttons);
			buttons.Resize += delegate
			{
				int x = buttons.Width - 8;
				foreach (Button button in new[] { cancel, finish, next, back })
				{
					x -= button.Width + 6;
					button.Location = new Point(x, 8);
				}
				help.Top = 8;
			};
			help.Click += delegate { HelpClick?.Invoke(this, new WizardButtonClickEventArgs()); };
			back.Click += delegate { SelectedPageIndex = selectedIndex - 1; };
			next.Click += delegate { SelectedPageIndex = selectedIndex + 1; };
			finish.Click += delegate { Close(DialogResult.OK); };
			cancel.Click += delegate { Close(DialogResult.Cancel); };
		}

		public List<BaseWizardPage> Pages { get; } = new List<BaseWizardPage>();
		/// <summary>
		/// Stored only, so both styles look alike in this stub; in DevExpress each style lays out
		/// the pages and buttons differently.
		/// </summary>
		public WizardStyle WizardStyle { get; set; }
		public bool HelpVisible { get { return help.Visible; } set { help.Visible = value; } }

		public event WizardPageChangingEventHandler SelectedPageChanging;
		public event WizardPageChangedEventHandler SelectedPageChanged;
		public event WizardButtonClickEventHandler HelpClick;

		public BaseWizardPage SelectedPage
		{
			get { return selectedIndex >= 0 && selectedIndex < Pages.Count ? Pages[selectedIndex] : null; }
			set { SelectedPageIndex = Pages.IndexOf(value); }
		}

		public int SelectedPageIndex
		{
			get { return selectedIndex; }
			set
			{
				if (value < 0 || value >= Pages.Count || value == selectedIndex) return;
				BaseWizardPage prev = SelectedPage, page = Pages[value];
				WizardPageChangingEventArgs changing = new WizardPageChangingEventArgs(prev, page);
				SelectedPageChanging?.Invoke(this, changing);
				if (changing.Cancel) return;
				selectedIndex = value;
				ShowPage();
				SelectedPageChanged?.Invoke(this, new WizardPageChangedEventArgs(prev, page));
				UpdateButtons();
			}
		}

		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			foreach (BaseWizardPage page in Pages) page.Owner = this;
			if (selectedIndex < 0) SelectedPageIndex = 0;
			else ShowPage();
		}

		private void ShowPage()
		{
			foreach (BaseWizardPage page in Pages)
			{
				page.Owner = this;
				page.Visible = page == SelectedPage;
			}
			BaseWizardPage shown = SelectedPage;
			if (shown == null) return;
			// Pages keep the margins they were designed with: 30 at the sides, 8 above and below.
			shown.Bounds = new Rectangle(30, title.Height + 8, Width - 60, Height - title.Height - buttons.Height - 16);
			shown.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			shown.BringToFront();
			WizardPage inner = shown as WizardPage;
			title.Text = shown.Text + (inner != null && !string.IsNullOrEmpty(inner.DescriptionText) ? Environment.NewLine + "    " + inner.DescriptionText : "");
		}

		internal void UpdateButtons()
		{
			BaseWizardPage page = SelectedPage;
			back.Enabled = selectedIndex > 0;
			next.Enabled = page != null && page.AllowNext && selectedIndex < Pages.Count - 1;
			finish.Enabled = page != null && page.AllowNext && selectedIndex == Pages.Count - 1;
		}

		private void Close(DialogResult result)
		{
			Form form = FindForm();
			if (form == null) return;
			form.DialogResult = result;
			form.Close();
		}
	}
}

namespace DevExpress.XtraTab
{
	public enum TabButtons { None, Close, Next, Prev }
	public enum TabButtonShowMode { Default, Always, WhenNeeded, Never }

	public class XtraTabPage : TabPage
	{
		/// <summary>
		/// Only a flag in this stub, and false leaves the tab showing, while DevExpress hides the
		/// tab.
		/// </summary>
		public bool PageVisible { get; set; } = true;
	}

	public class XtraTabControl : TabControl, ISupportInitialize
	{
		public void BeginInit() { }
		public void EndInit() { }
		public TabButtons HeaderButtons { get; set; }
		public TabButtonShowMode HeaderButtonsShowMode { get; set; }
		public XtraTabPage SelectedTabPage { get { return SelectedTab as XtraTabPage; } set { SelectedTab = value; } }

		private DefaultBoolean showTabHeader;

		/// <summary>Without tab headers the tabs take no room and only the selected page shows.</summary>
		public DefaultBoolean ShowTabHeader
		{
			get { return showTabHeader; }
			set
			{
				showTabHeader = value;
				// Setting True or Default later leaves the headers hidden, because nothing undoes
				// these settings; DevExpress shows them again.
				if (value == DefaultBoolean.False)
				{
					Appearance = TabAppearance.FlatButtons;
					ItemSize = new Size(0, 1);
					SizeMode = TabSizeMode.Fixed;
				}
			}
		}
	}
}

namespace DevExpress.XtraWaitForm
{
	/// <summary>A panel that shows a caption and a description while something loads.</summary>
	public class ProgressPanel : Control
	{
		public ProgressPanel() { SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw, true); }

		public AppearanceObject Appearance { get; } = new AppearanceObject();
		public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();
		public AppearanceObject AppearanceDescription { get; } = new AppearanceObject();
		public string Caption { get; set; } = "Please Wait";
		public string Description { get; set; } = "Loading ...";
		public int ImageHorzOffset { get; set; }
		public int TextHorzOffset { get; set; }

		/// <summary>
		/// Draws only the two texts. DevExpress also draws an animated wait image, which
		/// ImageHorzOffset moves, and TextHorzOffset moves the text; both offsets are ignored here.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			int y = Height / 2 - 20;
			TextRenderer.DrawText(e.Graphics, Caption, AppearanceCaption.Font, new Rectangle(0, y, Width, 24), ForeColor, TextFormatFlags.HorizontalCenter);
			TextRenderer.DrawText(e.Graphics, Description, AppearanceDescription.Font, new Rectangle(0, y + 26, Width, 20), ForeColor, TextFormatFlags.HorizontalCenter);
		}
	}
}

namespace DevExpress.XtraPrinting
{
	public enum ExportTarget { Image }

	public class ImageExportOptions
	{
		public ImageFormat Format { get; set; } = ImageFormat.Png;
		public string PageRange { get; set; }
	}
}

namespace DevExpress.XtraReports.UI
{
	/// <summary>
	/// A report over a table: DisplayName is the title, then the table's column captions (which
	/// may hold several lines) and its rows, paged to fit. The preview draws the pages itself, so
	/// it needs no printer; its Print button sends them to the default printer.
	/// </summary>
	public class XtraReport : Component
	{
		public string DisplayName { get; set; }
		public object DataSource { get; set; }

		/// <summary>Draws the page that starts at row first and returns the row after it.</summary>
		private int DrawPage(Graphics g, Rectangle page, int first)
		{
			// DevExpress draws only the bands and controls a report was built with, so a
			// DataSource alone gives an empty report and DisplayName is not printed; this stub
			// instead draws the table itself, in equal-width columns, under DisplayName as a
			// title.
			DataTable table = (DataTable)DataSource;
			Font font = Control.DefaultFont;
			using (Font titleFont = new Font(font.FontFamily, 14f, FontStyle.Bold))
			using (Font bold = new Font(font, FontStyle.Bold))
			{
				int y = page.Top;
				g.DrawString(DisplayName, titleFont, Brushes.Black, page.Left, y);
				y += titleFont.Height + 8;
				int width = table.Columns.Count == 0 ? page.Width : page.Width / table.Columns.Count;
				int header = 0;
				for (int c = 0; c < table.Columns.Count; c++)
				{
					g.DrawString(table.Columns[c].Caption, bold, Brushes.Black, new RectangleF(page.Left + c * width, y, width, 100));
					header = Math.Max(header, (int)g.MeasureString(table.Columns[c].Caption, bold, width).Height);
				}
				y += header + 4;
				g.DrawLine(Pens.Black, page.Left, y - 2, page.Right, y - 2);
				int row = first;
				while (row < table.Rows.Count && y + font.Height <= page.Bottom)
				{
					for (int c = 0; c < table.Columns.Count; c++)
						g.DrawString(Convert.ToString(table.Rows[row][c]), font, Brushes.Black, new RectangleF(page.Left + c * width, y, width, font.Height));
					y += font.Height + 2;
					row++;
				}
				return row;
			}
		}

		public void ShowPreviewDialog()
		{
			DataTable table = (DataTable)DataSource;
			using (Form preview = new Form { Text = DisplayName, Width = 900, Height = 750, StartPosition = FormStartPosition.CenterParent })
			{
				FlowLayoutPanel pages = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false, BackColor = SystemColors.AppWorkspace };
				Button print = new Button { Text = "Print", Dock = DockStyle.Top };
				print.Click += delegate
				{
					try { Print(); }
					catch (Exception e) { MessageBox.Show(preview, e.Message, DisplayName); }
				};
				int row = 0;
				do
				{
					Bitmap page = new Bitmap(827, 1169);
					using (Graphics g = Graphics.FromImage(page))
					{
						g.Clear(Color.White);
						row = DrawPage(g, new Rectangle(60, 60, 707, 1049), row);
					}
					pages.Controls.Add(new PictureBox { Image = page, Size = page.Size, Margin = new Padding(10) });
				} while (row < table.Rows.Count);
				preview.Controls.Add(pages);
				preview.Controls.Add(print);
				preview.ShowDialog();
			}
		}

		private void Print()
		{
			int row = 0;
			using (PrintDocument document = new PrintDocument { DocumentName = DisplayName })
			{
				document.BeginPrint += delegate { row = 0; };
				document.PrintPage += delegate(object sender, PrintPageEventArgs e)
				{
					row = DrawPage(e.Graphics, e.MarginBounds, row);
					e.HasMorePages = row < ((DataTable)DataSource).Rows.Count;
				};
				document.Print();
			}
		}
	}
}
