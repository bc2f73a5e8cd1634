// Stand-in for the commercial UI suite's editors (DevExpress.XtraEditors and its Controls,
// Repository, ViewInfo and Drawing namespaces): each editor is the nearest WinForms control with
// only the members the plug-in uses.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors
{
	public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }
	public enum ImageLocation { Default, MiddleCenter, MiddleLeft, MiddleRight }

	public class XtraForm : Form
	{
		/// <summary>Keeps the form on the screen where centring over a smaller parent would push it off.</summary>
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			Rectangle area = Screen.FromControl(this).WorkingArea;
			Location = new Point(Math.Max(area.Left, Math.Min(Left, area.Right - Width)), Math.Max(area.Top, Math.Min(Top, area.Bottom - Height)));
		}
	}

	public class XtraUserControl : UserControl
	{
	}

	public class PanelControl : Panel, ISupportInitialize
	{
		public void BeginInit() { }
		public void EndInit() { }
		public AppearanceObject Appearance { get; } = new AppearanceObject();
		public new BorderStyles BorderStyle { get; set; }

		/// <summary>In a flow of panels each keeps its own height (Mono's flow layout stretches anchored ones to nothing),
		/// whether it is anchored before or after it joins the flow.</summary>
		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			Anchor = base.Anchor;
		}

		public override AnchorStyles Anchor
		{
			get { return base.Anchor; }
			set { base.Anchor = Parent is FlowLayoutPanel ? AnchorStyles.Top | AnchorStyles.Left : value; }
		}
	}

	public class GroupControl : GroupBox, ISupportInitialize
	{
		public void BeginInit() { }
		public void EndInit() { }
	}

	/// <summary>Hidden until an editor pops it up.</summary>
	public class PopupContainerControl : PanelControl
	{
		public PopupContainerControl() { Visible = false; }

		public override bool AutoSize { get { return false; } set { } }


		public PopupContainerEdit OwnerEdit { get; internal set; }
	}

	public class SplitContainerControl : SplitContainer, ISupportInitialize
	{
		public new void BeginInit() { }
		public new void EndInit() { }
		/// <summary>
		/// DevExpress starts with Horizontal true, with the panels side by side; this stub starts
		/// with it false, with the panels stacked, until it is set.
		/// </summary>
		public SplitContainerControl() { Orientation = Orientation.Horizontal; }

		public bool Horizontal
		{
			get { return Orientation == Orientation.Vertical; }
			set { Orientation = value ? Orientation.Vertical : Orientation.Horizontal; }
		}

		public int SplitterPosition
		{
			get { return SplitterDistance; }
			set { try { SplitterDistance = value; } catch (Exception) { } }
		}
	}

	/// <summary>A label that sizes itself to its text unless its AutoSizeMode says otherwise, and wraps it;
	/// with HTML allowed, tags are dropped, not shown.</summary>
	public class LabelControl : Label
	{
		public LabelControl() { AutoSize = true; }

		public AppearanceObject Appearance { get; } = new AppearanceObject();
		public bool AllowHtmlString { get; set; }
		public object StyleController { get; set; }

		public LabelAutoSizeMode AutoSizeMode
		{
			get { return AutoSize ? LabelAutoSizeMode.Default : LabelAutoSizeMode.Vertical; }
			// Horizontal is treated as Default and None as Vertical, so the getter returns only
			// Default or Vertical; DevExpress returns the mode that was set, and its Horizontal
			// mode grows the width without wrapping.
			set { AutoSize = value != LabelAutoSizeMode.Vertical && value != LabelAutoSizeMode.None; }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// DevExpress renders the supported tags, such as <b>, as formatting.
			string text = AllowHtmlString ? ControlHelper.Strip(Text) : Text;
			TextRenderer.DrawText(e.Graphics, text, Font, ClientRectangle, Enabled ? ForeColor : SystemColors.GrayText, TextFormatFlags.WordBreak | TextFormatFlags.Left);
		}
	}

	public class SimpleButton : Button
	{
		private static readonly ToolTip tips = new ToolTip();
		private string toolTip;

		public string ToolTip
		{
			get { return toolTip; }
			set { toolTip = value; tips.SetToolTip(this, value); }
		}
	}

	public class TextEdit : TextBox
	{
		private static readonly ErrorProvider errors = new ErrorProvider();
		private string errorText = string.Empty;

		public TextEdit() { Properties = CreateProperties(); }

		protected virtual RepositoryItemTextEdit CreateProperties() { return new RepositoryItemTextEdit(); }

		public RepositoryItemTextEdit Properties { get; }
		public object MenuManager { get; set; }
		public event EventHandler EditValueChanged;

		public virtual object EditValue
		{
			// EditValue is always the text here, so setting 5 reads back "5"; a DevExpress
			// TextEdit keeps the object it was given.
			get { return Text; }
			set { Text = value == null ? string.Empty : value.ToString(); }
		}

		public string ErrorText
		{
			get { return errorText; }
			set { errorText = value ?? string.Empty; errors.SetError(this, errorText); }
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			OnEditValueChanged();
		}

		protected void OnEditValueChanged() { EditValueChanged?.Invoke(this, EventArgs.Empty); }
	}

	public class MemoEdit : TextEdit
	{
		public MemoEdit()
		{
			Multiline = true;
			AcceptsReturn = true;
			ScrollBars = ScrollBars.Vertical;
		}
	}

	/// <summary>A text box with its editor buttons docked at its right edge.</summary>
	public class ButtonEdit : TextEdit
	{
		protected override RepositoryItemTextEdit CreateProperties()
		{
			RepositoryItemButtonEdit properties = NewProperties();
			properties.Buttons.Changed = AddButtons;
			return properties;
		}

		protected virtual RepositoryItemButtonEdit NewProperties() { return new RepositoryItemButtonEdit(); }

		public new RepositoryItemButtonEdit Properties { get { return (RepositoryItemButtonEdit)base.Properties; } }
		public event ButtonPressedEventHandler ButtonClick;

		private void AddButtons()
		{
			foreach (EditorButton button in Properties.Buttons)
			{
				if (button.Control != null) continue;
				EditorButton pressed = button;
				button.Control = new Button
				{
					Dock = DockStyle.Right, Width = 20, Cursor = Cursors.Default, Image = button.Image, Visible = button.Visible,
					FlatStyle = FlatStyle.Flat, BackColor = SystemColors.Control, Padding = Padding.Empty, Font = new Font(Control.DefaultFont.FontFamily, 6.5f),
					Text = button.Image != null ? "" : button.Kind == ButtonPredefines.Delete ? "x" : "...",
				};
				button.Control.Click += delegate { OnButtonClick(pressed); };
				Controls.Add(button.Control);
			}
		}

		protected virtual void OnButtonClick(EditorButton button)
		{
			ButtonClick?.Invoke(this, new ButtonPressedEventArgs(button));
		}
	}

	/// <summary>Opens a control in a borderless window under an owner; closing it, or clicking elsewhere, calls back once.</summary>
	public class PopupHost
	{
		private readonly Form window = new Form { FormBorderStyle = FormBorderStyle.FixedSingle, ControlBox = false, ShowInTaskbar = false, StartPosition = FormStartPosition.Manual, Text = "" };

		public PopupHost(Control content, Action closed)
		{
			Control parent = content.Parent;
			DockStyle dock = content.Dock;
			window.ClientSize = content.Size;
			content.Parent = window;
			content.Dock = DockStyle.Fill;
			content.Visible = true;
			window.Deactivate += delegate { window.BeginInvoke(new MethodInvoker(window.Close)); };
			window.FormClosed += delegate
			{
				content.Visible = false;
				content.Dock = dock;
				content.Parent = parent;
				closed?.Invoke();
			};
		}

		/// <summary>Keeps the window at the size the control asks for as its content changes.</summary>
		public void FitTo(Control measured)
		{
			LayoutEventHandler fit = delegate
			{
				Size want = measured.GetPreferredSize(Size.Empty);
				if (want.Width > 0 && want.Height > 0 && want != window.ClientSize) window.ClientSize = want;
			};
			measured.Layout += fit;
			window.FormClosed += delegate { measured.Layout -= fit; };
			fit(null, null);
		}

		public void Show(Control owner, Rectangle bounds)
		{
			window.Location = owner.PointToScreen(new Point(bounds.Left, bounds.Bottom));
			window.Show(owner.FindForm());
		}

		public void Close() { if (!window.IsDisposed) window.Close(); }
	}

	public class PopupContainerEdit : ButtonEdit
	{
		private PopupHost host;
		public RepositoryItemPopupContainerEdit Item { get; internal set; }

		public void ShowPopup(Rectangle bounds)
		{
			if (Item.PopupControl == null) return;
			Item.PopupControl.OwnerEdit = this;
			CancelEventArgs args = new CancelEventArgs();
			Item.RaiseQueryPopUp(this, args);
			if (args.Cancel) return;
			host = new PopupHost(Item.PopupControl, delegate { Item.RaiseClosed(this); });
			if (Item.PopupControl.Controls.Count > 0) host.FitTo(Item.PopupControl.Controls[0]);
			host.Show(Parent ?? this, bounds);
		}

		public void ClosePopup()
		{
			host?.Close();
		}
	}

	/// <summary>A drop-down list; its items come from Properties.Items.</summary>
	public class ComboBoxEdit : ComboBox
	{
		public ComboBoxEdit()
		{
			// DropDownList allows no typed text; a DevExpress ComboBoxEdit accepts free text
			// unless its text editing style forbids it.
			DropDownStyle = ComboBoxStyle.DropDownList;
			Properties = new RepositoryItemComboBox();
			Properties.Items.Changed = delegate
			{
				Items.Clear();
				foreach (object item in Properties.Items) Items.Add(item);
			};
		}

		public RepositoryItemComboBox Properties { get; }
		public object MenuManager { get; set; }
		public event EventHandler EditValueChanged;

		public object EditValue
		{
			get { return SelectedItem; }
			set { if (value == null) SelectedIndex = -1; else SelectedItem = value; }
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			EditValueChanged?.Invoke(this, EventArgs.Empty);
		}
	}

	/// <summary>A read-only box showing the checked items joined by the separator; its button drops a check list.</summary>
	public class CheckedComboBoxEdit : ButtonEdit
	{
		private PopupHost host;

		public CheckedComboBoxEdit()
		{
			ReadOnly = true;
			BackColor = SystemColors.Window;
			Properties.Items.Changed = delegate { Text = Properties.JoinChecked(); };
		}

		protected override RepositoryItemButtonEdit NewProperties() { return new RepositoryItemCheckedComboBoxEdit(); }

		public new RepositoryItemCheckedComboBoxEdit Properties { get { return (RepositoryItemCheckedComboBoxEdit)base.Properties; } }

		protected override void OnButtonClick(EditorButton button)
		{
			base.OnButtonClick(button);
			CheckedListBox list = Properties.CreateList(delegate { Text = Properties.JoinChecked(); });
			host = new PopupHost(list, null);
			host.Show(this, new Rectangle(0, 0, Width, Height));
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			if (Properties.Buttons.Count > 0) OnButtonClick(Properties.Buttons[0]);
		}
	}

	public class CheckEdit : CheckBox
	{
		public CheckEdit() { Properties = new RepositoryItemCheckEdit { Owner = this }; }

		public RepositoryItemCheckEdit Properties { get; }
		public event EventHandler EditValueChanged;

		protected override void OnClick(EventArgs e)
		{
			// A radio-style box is unchecked only by checking another of its group.
			if (Properties.CheckStyle == CheckStyles.Radio && Checked) return;
			base.OnClick(e);
		}

		protected override void OnCheckedChanged(EventArgs e)
		{
			if (Checked && Properties.RadioGroupIndex >= 0 && Parent != null)
			{
				foreach (Control control in Parent.Controls)
				{
					CheckEdit other = control as CheckEdit;
					if (other != null && other != this && other.Properties.RadioGroupIndex == Properties.RadioGroupIndex) other.Checked = false;
				}
			}
			base.OnCheckedChanged(e);
			EditValueChanged?.Invoke(this, EventArgs.Empty);
		}
	}

	public class RadioGroup : Panel
	{
		private int selectedIndex = -1;

		public RadioGroup()
		{
			Properties = new RepositoryItemRadioGroup();
			Properties.Items.Changed = Build;
		}

		public RepositoryItemRadioGroup Properties { get; }
		public event EventHandler SelectedIndexChanged;

		public int SelectedIndex
		{
			get { return selectedIndex; }
			set
			{
				if (selectedIndex == value) return;
				selectedIndex = value;
				for (int i = 0; i < Controls.Count; i++) ((RadioButton)Controls[i]).Checked = i == value;
				SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public object EditValue { get { return selectedIndex < 0 ? null : Properties.Items[selectedIndex].Value; } }

		/// <summary>Items stack while they fit the height, else they stand side by side.</summary>
		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			int count = Controls.Count;
			bool stack = Height >= 22 * count + 4;
			for (int i = 0; i < count; i++)
				Controls[i].Location = stack ? new Point(4, 2 + 22 * i) : new Point(4 + i * (Width / Math.Max(1, count)), Math.Max(0, (Height - 22) / 2));
		}

		private void Build()
		{
			Controls.Clear();
			for (int i = 0; i < Properties.Items.Count; i++)
			{
				int index = i;
				RadioButton button = new RadioButton { Text = Properties.Items[i].Description, AutoSize = true, Checked = i == selectedIndex };
				button.CheckedChanged += delegate { if (button.Checked) SelectedIndex = index; };
				Controls.Add(button);
			}
		}
	}
}

namespace DevExpress.XtraEditors.Controls
{
	public enum BorderStyles { Default, NoBorder, Simple, Flat }
	public enum CheckStyles { Standard, Radio }
	public enum ButtonPredefines { Ellipsis, Combo, Delete, Glyph }

	public class EditorButton
	{
		public EditorButton() : this(ButtonPredefines.Ellipsis) { }
		public EditorButton(ButtonPredefines kind) { Kind = kind; }

		/// <summary>
		/// Only image and visible are kept, and caption, width, enabled, isLeft, the tooltip and
		/// the shortcut are ignored, while DevExpress applies them to the button.
		/// </summary>
		public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, ImageLocation imageLocation, Image image,
			KeyShortcut shortcut, SerializableAppearanceObject appearance, string toolTip, object tag, SuperToolTip superTip, bool enableImageTransparency)
			: this(kind)
		{
			Image = image;
			visibleValue = visible;
		}

		private bool visibleValue = true;
		internal Button Control;
		public ButtonPredefines Kind { get; }
		public Image Image { get; }

		public bool Visible
		{
			get { return visibleValue; }
			set { visibleValue = value; if (Control != null) Control.Visible = value; }
		}
	}

	/// <summary>A list that tells its owner when it changes.</summary>
	public class NotifyingCollection<T> : Collection<T>
	{
		internal Action Changed;

		public void AddRange(T[] items)
		{
			foreach (T item in items) Items.Add(item);
			Changed?.Invoke();
		}

		protected override void InsertItem(int index, T item) { base.InsertItem(index, item); Changed?.Invoke(); }
		protected override void RemoveItem(int index) { base.RemoveItem(index); Changed?.Invoke(); }
		protected override void ClearItems() { base.ClearItems(); Changed?.Invoke(); }
		protected override void SetItem(int index, T item) { base.SetItem(index, item); Changed?.Invoke(); }
	}

	public class EditorButtonCollection : NotifyingCollection<EditorButton> { }
	public class ComboBoxItemCollection : NotifyingCollection<object> { }
	public class ImageComboBoxItemCollection : NotifyingCollection<ImageComboBoxItem> { }
	public class RadioGroupItemCollection : NotifyingCollection<RadioGroupItem> { }

	public class CheckedListBoxItemCollection : NotifyingCollection<CheckedListBoxItem>
	{
		protected override void InsertItem(int index, CheckedListBoxItem item)
		{
			item.Owner = this;
			base.InsertItem(index, item);
		}

		public int Add(object value)
		{
			InsertItem(Count, new CheckedListBoxItem(value));
			return Count - 1;
		}
	}

	public class RadioGroupItem
	{
		public RadioGroupItem(object value, string description)
		{
			Value = value;
			Description = description;
		}
		public object Value { get; }
		public string Description { get; }
	}

	public class ImageComboBoxItem
	{
		public ImageComboBoxItem(string description, object value, int imageIndex)
		{
			Description = description;
			Value = value;
			ImageIndex = imageIndex;
		}
		public string Description { get; }
		public object Value { get; }
		public int ImageIndex { get; }
		public override string ToString() { return Description; }
	}

	public class CheckedListBoxItem
	{
		private CheckState checkState;
		internal CheckedListBoxItemCollection Owner;

		public CheckedListBoxItem(object value) { Value = value; }
		public object Value { get; }

		public CheckState CheckState
		{
			get { return checkState; }
			set { checkState = value; Owner?.Changed?.Invoke(); }
		}
		public override string ToString() { return Convert.ToString(Value); }
	}

	public class ButtonPressedEventArgs : EventArgs
	{
		public ButtonPressedEventArgs(EditorButton button) { Button = button; }
		public EditorButton Button { get; }
	}
	public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

	public enum PopupCloseMode { Normal, Cancel }

	public class ClosedEventArgs : EventArgs
	{
		public ClosedEventArgs(PopupCloseMode closeMode) { CloseMode = closeMode; }
		public PopupCloseMode CloseMode { get; }
	}
	public delegate void ClosedEventHandler(object sender, ClosedEventArgs e);

	public class CustomDisplayTextEventArgs : EventArgs
	{
		public CustomDisplayTextEventArgs(object value, string displayText)
		{
			Value = value;
			DisplayText = displayText;
		}
		public object Value { get; }
		public string DisplayText { get; set; }
	}
	public delegate void CustomDisplayTextEventHandler(object sender, CustomDisplayTextEventArgs e);
}

namespace DevExpress.XtraEditors.Repository
{
	public class RepositoryItem : Component, ISupportInitialize
	{
		public void BeginInit() { }
		public void EndInit() { }
		public string Name { get; set; }
		public bool AutoHeight { get; set; }
		public string NullText { get; set; }

		/// <summary>The text a cell shows for a value.</summary>
		public virtual string GetDisplayText(object value) { return value == null || value is DBNull ? NullText ?? string.Empty : value.ToString(); }
	}

	public class RepositoryItemTextEdit : RepositoryItem
	{
		/// <summary>
		/// Stored only, so an empty editor shows no prompt here, while DevExpress draws the prompt
		/// text in grey.
		/// </summary>
		public string NullValuePrompt { get; set; }
		public bool NullValuePromptShowForEmptyValue { get; set; }
		public BorderStyles BorderStyle { get; set; }
	}

	public class RepositoryItemButtonEdit : RepositoryItemTextEdit
	{
		public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
	}

	public class RepositoryItemPopupBase : RepositoryItemButtonEdit
	{
		public event CancelEventHandler QueryPopUp;
		public event CancelEventHandler QueryCloseUp;
		public event ClosedEventHandler Closed;

		internal void RaiseQueryPopUp(object sender, CancelEventArgs e) { QueryPopUp?.Invoke(sender, e); }
		internal void RaiseQueryCloseUp(object sender) { QueryCloseUp?.Invoke(sender, new CancelEventArgs()); }
		internal void RaiseClosed(object sender) { Closed?.Invoke(sender, new ClosedEventArgs(PopupCloseMode.Normal)); }
	}

	public class RepositoryItemComboBox : RepositoryItemPopupBase
	{
		public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();
	}

	public class RepositoryItemImageComboBox : RepositoryItemPopupBase
	{
		public ImageComboBoxItemCollection Items { get; } = new ImageComboBoxItemCollection();
		public ImageList SmallImages { get; set; }

		public ImageComboBoxItem ItemFor(object value)
		{
			foreach (ImageComboBoxItem item in Items) if (Equals(item.Value, value)) return item;
			return null;
		}

		public override string GetDisplayText(object value)
		{
			ImageComboBoxItem item = ItemFor(value);
			return item != null ? item.Description : base.GetDisplayText(value);
		}
	}

	public class RepositoryItemColorEdit : RepositoryItemPopupBase
	{
		public HorzAlignment ColorAlignment { get; set; }
		public bool ShowSystemColors { get; set; }
		public bool ShowWebColors { get; set; }
		public override string GetDisplayText(object value) { return ""; }
	}

	public class RepositoryItemCheckedComboBoxEdit : RepositoryItemPopupBase
	{
		public CheckedListBoxItemCollection Items { get; } = new CheckedListBoxItemCollection();
		public char SeparatorChar { get; set; } = ',';
		/// <summary>
		/// Stored only, so the drop-down list has no (Select All) entry, unlike DevExpress, which
		/// adds one when this is true.
		/// </summary>
		public bool SelectAllItemVisible { get; set; }
		public event CustomDisplayTextEventHandler CustomDisplayText;

		public string JoinChecked()
		{
			System.Collections.Generic.List<string> values = new System.Collections.Generic.List<string>();
			foreach (CheckedListBoxItem item in Items) if (item.CheckState == CheckState.Checked) values.Add(item.ToString());
			return values.Count == 0 ? null : string.Join(SeparatorChar + " ", values);
		}

		/// <summary>Checks the items named in a joined value.</summary>
		public void CheckValues(object value)
		{
			string[] names = (Convert.ToString(value) ?? "").Split(SeparatorChar);
			foreach (CheckedListBoxItem item in Items)
				item.CheckState = Array.Exists(names, n => n.Trim() == item.ToString()) ? CheckState.Checked : CheckState.Unchecked;
		}

		/// <summary>A check list over the items; each check change updates them and calls changed.</summary>
		public CheckedListBox CreateList(Action changed)
		{
			CheckedListBox list = new CheckedListBox { CheckOnClick = true, Size = new Size(200, Math.Min(300, 20 + 18 * Math.Max(1, Items.Count))) };
			foreach (CheckedListBoxItem item in Items) list.Items.Add(item, item.CheckState == CheckState.Checked);
			list.ItemCheck += delegate(object sender, ItemCheckEventArgs e)
			{
				Items[e.Index].CheckState = e.NewValue;
				changed();
			};
			return list;
		}

		/// <summary>
		/// CustomDisplayText is raised only here, for cell text, and the editor's own box shows
		/// JoinChecked without it; DevExpress raises it for the editor too.
		/// </summary>
		public override string GetDisplayText(object value)
		{
			CustomDisplayTextEventArgs args = new CustomDisplayTextEventArgs(value, base.GetDisplayText(value));
			CustomDisplayText?.Invoke(this, args);
			return args.DisplayText;
		}
	}

	public class RepositoryItemPopupContainerEdit : RepositoryItemPopupBase
	{
		public PopupContainerControl PopupControl { get; set; }
		/// <summary>
		/// Both are stored only, so the popup window has no size grip and no close button, which
		/// DevExpress shows when these are set.
		/// </summary>
		public bool PopupSizeable { get; set; }
		public bool ShowPopupCloseButton { get; set; }
	}

	public class RepositoryItemPictureEdit : RepositoryItem
	{
		public ContentAlignment PictureAlignment { get; set; }
	}

	public class RepositoryItemRadioGroup : RepositoryItem
	{
		public BorderStyles BorderStyle { get; set; }
		public RadioGroupItemCollection Items { get; } = new RadioGroupItemCollection();
	}

	public class RepositoryItemCheckEdit : RepositoryItem
	{
		private string caption;
		internal Control Owner;

		public string Caption
		{
			get { return caption; }
			set { caption = value; if (Owner != null) Owner.Text = value; }
		}

		public CheckStyles CheckStyle { get; set; }
		public int RadioGroupIndex { get; set; } = -1;

		public BaseEditViewInfo CreateViewInfo() { return new CheckEditViewInfo(); }
		public object CreatePainter() { return new Drawing.CheckEditPainter(); }
	}
}

namespace DevExpress.XtraEditors.ViewInfo
{
	public class BaseEditViewInfo
	{
		public object EditValue { get; set; }
		public Rectangle Bounds { get; set; }
		/// <summary>
		/// Empty here, so nothing is laid out and the painter uses the bounds handed to it;
		/// DevExpress computes the glyph and caption areas in this call.
		/// </summary>
		public void CalcViewInfo(Graphics g) { }
	}

	public class CheckEditViewInfo : BaseEditViewInfo
	{
	}
}

namespace DevExpress.XtraEditors.Drawing
{
	public class ControlGraphicsInfoArgs
	{
		public ControlGraphicsInfoArgs(BaseEditViewInfo viewInfo, GraphicsCache cache, Rectangle bounds)
		{
			ViewInfo = viewInfo;
			Cache = cache;
			Bounds = bounds;
		}
		public BaseEditViewInfo ViewInfo { get; }
		public GraphicsCache Cache { get; }
		public Rectangle Bounds { get; }
	}

	public class CheckEditPainter
	{
		public void Draw(ControlGraphicsInfoArgs args)
		{
			bool check = args.ViewInfo.EditValue is bool && (bool)args.ViewInfo.EditValue;
			ControlPaint.DrawCheckBox(args.Cache.Graphics, args.Bounds, check ? ButtonState.Checked | ButtonState.Flat : ButtonState.Normal | ButtonState.Flat);
		}
	}
}
