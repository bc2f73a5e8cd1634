// Stand-in for the commercial UI suite's shared utilities (DevExpress.Utils, DevExpress.Data):
// appearances, enums and a tooltip controller built on WinForms, with only what the plug-in uses.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;

namespace DevExpress.Data
{
	/// <summary>
	/// Imitates the UI suite's shared types with plain WinForms: appearance, tooltip and enum types
	/// are mostly simple property holders, while ToolTipController shows a standard WinForms
	/// tooltip. On each mouse move over a client control, ToolTipController raises
	/// GetActiveObjectInfo and shows the tooltip again only when the returned object and text
	/// change.
	/// </summary>
	public enum ColumnSortOrder { None, Ascending, Descending }
}

namespace DevExpress.Utils.Menu
{
	/// <summary>The plug-in names this namespace in a using directive only.</summary>
	public static class NamespaceMarker
	{
	}
}

namespace DevExpress.Utils.Drawing
{
	public class GraphicsCache : IDisposable
	{
		public GraphicsCache(Graphics graphics) { Graphics = graphics; }
		public Graphics Graphics { get; }
		/// <summary>
		/// Disposing does nothing in this stub, and the wrapped Graphics is not disposed; in the
		/// suite the cache also releases the pens and brushes it created.
		/// </summary>
		public void Dispose() { }
	}
}

namespace DevExpress.Utils
{
	public enum DefaultBoolean { Default, True, False }
	public enum HorzAlignment { Default, Near, Center, Far }
	public enum Locations { Default, Left, Right, Top, Bottom }
	public enum ToolTipLocation { Default, Fixed, BottomRight }
	public enum ToolTipIconType { None, Error, Information, Warning }
	public enum ToolTipType { Default, Standard, SuperTip }

	public class KeyShortcut
	{
		public KeyShortcut(Keys key) { Key = key; }
		public Keys Key { get; }
	}

	public class AppearanceOptions
	{
		public bool UseBackColor { get; set; }
		public bool UseForeColor { get; set; }
		public bool UseFont { get; set; }
		public bool UseImage { get; set; }
		public bool UseTextOptions { get; set; }
	}

	public class TextOptions
	{
		public HorzAlignment HAlignment { get; set; } = HorzAlignment.Near;
	}

	public class AppearanceObject
	{
		private readonly TextOptions textOptions = new TextOptions();
		public Color BackColor { get; set; } = Color.Empty;
		public Color ForeColor { get; set; } = Color.Empty;
		public Font Font { get; set; } = Control.DefaultFont;
		public AppearanceOptions Options { get; } = new AppearanceOptions();
		public TextOptions GetTextOptions() { return textOptions; }
		/// <summary>
		/// Each call creates a new brush that the caller must dispose, and an empty BackColor falls
		/// back to the window colour; the suite's version takes its brush from the cache instead.
		/// </summary>
		public Brush GetBackBrush(GraphicsCache cache) { return new SolidBrush(BackColor.IsEmpty ? SystemColors.Window : BackColor); }
	}

	public class SerializableAppearanceObject : AppearanceObject
	{
	}

	/// <summary>Helpers the stand-in controls share.</summary>
	internal static class ControlHelper
	{
		/// <summary>Text with tags such as &lt;b&gt; removed, for labels that allow HTML.</summary>
		public static string Strip(string text) { return text == null ? null : Regex.Replace(text, "<[^>]+>", ""); }

		/// <summary>Scrolls a visible scroll bar three lines per wheel notch; false when it is hidden.</summary>
		public static bool Wheel(ScrollBar bar, int delta)
		{
			if (!bar.Visible) return false;
			bar.Value = Math.Max(0, Math.Min(bar.Maximum - bar.LargeChange + 1, bar.Value - Math.Sign(delta) * 3));
			return true;
		}
	}

	public class ToolTipControlInfo
	{
		public ToolTipControlInfo(object obj, string text) : this(obj, text, ToolTipIconType.None) { }
		public ToolTipControlInfo(object obj, string text, ToolTipIconType iconType)
		{
			Object = obj;
			Text = text;
			IconType = iconType;
		}
		public object Object { get; }
		public string Text { get; }
		public ToolTipIconType IconType { get; }
	}

	public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
	{
		public ToolTipControllerGetActiveObjectInfoEventArgs(Control control, Point position)
		{
			SelectedControl = control;
			ControlMousePosition = position;
		}
		public Control SelectedControl { get; }
		public Point ControlMousePosition { get; }
		public ToolTipControlInfo Info { get; set; }
	}

	public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

	public class BaseToolTipItem
	{
		public string Text { get; set; }
		public DefaultBoolean AllowHtmlText { get; set; }
	}
	public class ToolTipItem : BaseToolTipItem { }
	public class ToolTipTitleItem : BaseToolTipItem { }
	public class ToolTipSeparatorItem : BaseToolTipItem { }

	public class SuperToolTip
	{
		public List<BaseToolTipItem> Items { get; } = new List<BaseToolTipItem>();
	}

	public class ToolTipControllerShowEventArgs : EventArgs
	{
		public SuperToolTip SuperTip { get; set; }
		public ToolTipType ToolTipType { get; set; }
	}

	/// <summary>
	/// Asks its client controls' owner for the tooltip of the point under a resting mouse and
	/// shows it; the icon type becomes the tooltip's icon.
	/// </summary>
	public class ToolTipController : Component
	{
		private readonly ToolTip toolTip = new ToolTip();
		private readonly Dictionary<Control, object> shown = new Dictionary<Control, object>();

		public ToolTipLocation ToolTipLocation { get; set; }
		public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;

		public void AddClientControl(Control control)
		{
			control.MouseMove += delegate(object sender, MouseEventArgs e) { Query(control, e.Location); };
			control.MouseLeave += delegate { toolTip.Hide(control); shown.Remove(control); };
		}

		private void Query(Control control, Point position)
		{
			ToolTipControllerGetActiveObjectInfoEventArgs args = new ToolTipControllerGetActiveObjectInfoEventArgs(control, position);
			GetActiveObjectInfo?.Invoke(this, args);
			object key = args.Info == null ? null : args.Info.Object + args.Info.Text;
			object old;
			if (shown.TryGetValue(control, out old) && Equals(old, key)) return;
			shown[control] = key;
			toolTip.Hide(control);
			if (args.Info == null) return;
			toolTip.ToolTipIcon = args.Info.IconType == ToolTipIconType.Error ? ToolTipIcon.Error
				: args.Info.IconType == ToolTipIconType.Warning ? ToolTipIcon.Warning
				: args.Info.IconType == ToolTipIconType.Information ? ToolTipIcon.Info : ToolTipIcon.None;
			toolTip.Show(args.Info.Text, control, position.X + 12, position.Y + 16);
		}

		public void ShowHint(string text, Point screenPoint)
		{
			Form form = Form.ActiveForm;
			if (form != null) toolTip.Show(text, form, form.PointToClient(screenPoint), 3000);
		}

		public void ShowHint(ToolTipControllerShowEventArgs args)
		{
			List<string> lines = new List<string>();
			foreach (BaseToolTipItem item in args.SuperTip.Items)
				lines.Add(item is ToolTipSeparatorItem ? "" : ControlHelper.Strip(item.Text));
			ShowHint(string.Join(Environment.NewLine, lines), Control.MousePosition);
		}

		public void HideHint()
		{
			Form form = Form.ActiveForm;
			if (form != null) toolTip.Hide(form);
		}

		protected override void Dispose(bool disposing)
		{
			toolTip.Dispose();
			base.Dispose(disposing);
		}
	}
}
