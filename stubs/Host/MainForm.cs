// Stand-in host program: the main window with documents as tabs, a menu that reaches the plug-in
// and its documents' actions, and a status bar; connections come from Host.ini beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Torritix.Toad.Interface;
using Torritix.Toad.SmartGrid;

namespace Host
{
	public class MainForm : Form
	{
		private readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill };
		private readonly ToolStripStatusLabel message = new ToolStripStatusLabel { Spring = true, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
		private readonly int autoRefreshSeconds;

		public MainForm(int autoRefreshSeconds)
		{
			this.autoRefreshSeconds = autoRefreshSeconds;
			Text = "Database Host";
			Width = 1100;
			Height = 750;
			Status.Items.Add(message);
			MenuStrip menu = new MenuStrip();
			ToolStripMenuItem file = new ToolStripMenuItem("&File");
			file.DropDownItems.Add("&New query set...", null, delegate { SmartGridPlugin.NewQuerySet(); });
			file.DropDownItems.Add("&Open...", null, delegate { OpenFile(); });
			file.DropDownItems.Add(Action("&Save", "Save", delegate { Save(false); }));
			file.DropDownItems.Add(Action("Save &As...", "SaveAs", delegate { Save(true); }));
			file.DropDownItems.Add(Action("&Print", "Print", delegate { Active.Invoke("Print", null); }));
			file.DropDownItems.Add(Action("Print pre&view", "PrintPreview", delegate { Active.Invoke("PrintPreview", null); }));
			file.DropDownItems.Add("E&xit", null, delegate { Close(); });
			ToolStripMenuItem view = new ToolStripMenuItem("&Query set");
			view.DropDownItems.Add(Action("&Refresh", "Refresh", delegate { Active.Invoke("Refresh", null); }));
			view.DropDownItems.Add(Action("&Edit query set...", null, delegate { ((SmartGridControl)Active.ClientControl).EditModel(); }));
			view.DropDownItems.Add(Action("&Auto refresh on/off", null, delegate { ((SmartGridControl)Active.ClientControl).RunAutorefresh(autoRefreshSeconds); }));
			foreach (ToolStripMenuItem top in new[] { file, view })
			{
				top.DropDownOpening += delegate
				{
					foreach (ToolStripItem item in top.DropDownItems)
					{
						string operation = item.Tag as string;
						if (operation != null) item.Enabled = Active != null && (operation.Length == 0 || Active.Available(operation));
					}
				};
			}
			menu.Items.AddRange(new ToolStripItem[] { file, view });
			Controls.Add(tabs);
			Controls.Add(Status);
			Controls.Add(menu);
			MainMenuStrip = menu;
			CreateHandle();
		}

		public StatusStrip Status { get; } = new StatusStrip();

		/// <summary>The selected document, or null.</summary>
		public Document Active { get { return tabs.SelectedTab == null ? null : (Document)tabs.SelectedTab.Tag; } }

		private static ToolStripMenuItem Action(string text, string operation, EventHandler click)
		{
			return new ToolStripMenuItem(text, null, click) { Tag = operation ?? string.Empty };
		}

		public void OnUi(MethodInvoker action)
		{
			if (InvokeRequired) BeginInvoke(action);
			else action();
		}

		public void SetStatus(string text) { OnUi(delegate { message.Text = text; }); }

		public void ShowDocument(Document document)
		{
			document.Page.Tag = document;
			tabs.TabPages.Add(document.Page);
			tabs.SelectedTab = document.Page;
		}

		private void OpenFile()
		{
			Document document = (Document)PluginInterface.Implementation.CreateDocumentControl(typeof(SmartGridControl));
			using (OpenFileDialog dialog = new OpenFileDialog { Filter = document.FilterForSave })
			{
				if (dialog.ShowDialog(this) != DialogResult.OK || !document.Available("Open"))
				{
					document.ClientControl.Dispose();
					return;
				}
				document.FileName = dialog.FileName;
				document.ShowDocument();
				document.Invoke("Open", dialog.FileName);
				document.Caption = Path.GetFileNameWithoutExtension(dialog.FileName);
			}
		}

		private void Save(bool saveAs)
		{
			Document document = Active;
			if (saveAs || document.FileName == null)
			{
				using (SaveFileDialog dialog = new SaveFileDialog { Filter = document.FilterForSave, FileName = document.FileName })
				{
					if (dialog.ShowDialog(this) != DialogResult.OK) return;
					document.FileName = dialog.FileName;
				}
			}
			document.Invoke(saveAs ? "SaveAs" : "Save", document.FileName);
			document.Caption = Path.GetFileNameWithoutExtension(document.FileName);
		}

		/// <summary>Reads Host.ini: one [section] per connection with group and connection keys, and [host] autorefresh.</summary>
		public static IToadConnection[] ReadSettings(string file, out int autoRefreshSeconds)
		{
			List<IToadConnection> connections = new List<IToadConnection>();
			Dictionary<string, Dictionary<string, string>> sections = new Dictionary<string, Dictionary<string, string>>();
			List<string> order = new List<string>();
			Dictionary<string, string> current = null;
			foreach (string raw in File.ReadAllLines(file))
			{
				string line = raw.Trim();
				if (line.Length == 0 || line.StartsWith(";") || line.StartsWith("#")) continue;
				if (line.StartsWith("["))
				{
					string name = line.Trim('[', ']').Trim();
					sections[name] = current = new Dictionary<string, string>();
					order.Add(name);
				}
				else if (current != null && line.Contains("="))
				{
					int eq = line.IndexOf('=');
					current[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
				}
			}
			autoRefreshSeconds = 30;
			foreach (string name in order)
			{
				Dictionary<string, string> section = sections[name];
				string value;
				if (name == "host")
				{
					if (section.TryGetValue("autorefresh", out value)) autoRefreshSeconds = int.Parse(value);
					continue;
				}
				section.TryGetValue("group", out value);
				connections.Add(new PgConnection(name, value, section["connection"]));
			}
			return connections.ToArray();
		}

		[STAThread]
		public static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			int seconds;
			IToadConnection[] connections = ReadSettings(args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Host.ini"), out seconds);
			MainForm form = new MainForm(seconds);
			PluginInterface.Implementation = new HostImplementation(form, connections);
			Application.Run(form);
		}
	}
}
