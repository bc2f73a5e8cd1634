// Stand-in host program: the host's side of the plug-in API, on the UI thread of the main window.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using Torritix.Toad.Interface;

namespace Host
{
	/// <summary>
	/// Plays the host's side of the plug-in API inside a WinForms main window. Its factories give
	/// the plug-in a status-bar progress item, a text-box SQL editor, a banded grid, and tab-page
	/// documents whose client control must be a Control that implements IDocumentClient. GetString
	/// returns the id itself, formatted only when arguments are given. HandleException writes to
	/// the error stream and the status bar, and can queue a message box.
	/// </summary>
	public class HostImplementation : IPluginImplementation
	{
		private readonly MainForm form;
		private readonly IToadConnection[] connections;

		public HostImplementation(MainForm form, IToadConnection[] connections)
		{
			this.form = form;
			this.connections = connections;
		}

		public IToadConnection[] AvailableConnections { get { return connections; } }
		public bool InvokeRequired { get { return form.InvokeRequired; } }
		public void BeginInvoke(MethodInvoker method) { form.BeginInvoke(method); }
		public void BeginInvoke(Delegate method) { form.BeginInvoke(method); }

		public string GetString(Type type, string id, params object[] args)
		{
			return args == null || args.Length == 0 ? id : string.Format(id, args);
		}

		public string[] GetConnectionTypes()
		{
			List<string> types = new List<string>();
			foreach (IToadConnection connection in connections) if (!types.Contains(connection.ConnectionType)) types.Add(connection.ConnectionType);
			return types.ToArray();
		}

		public IBackgroundProcess CreateBackgroundProcess() { return new BackgroundProcess(form); }
		public ISqlEditorControl CreateSqlEditorControl() { return new SqlEditor(); }
		public IGridControl CreateBandedViewControl() { return new HostGrid(); }

		public IDocumentControl CreateDocumentControl(Type type)
		{
			Document document = new Document(form, (Control)Activator.CreateInstance(type));
			((IDocumentClient)document.ClientControl).InitializeDocument(document);
			return document;
		}

		public void HandleException(Exception exception, bool showMessage)
		{
			Console.Error.WriteLine(exception);
			form.SetStatus(exception.Message);
			if (showMessage) form.BeginInvoke(new MethodInvoker(delegate { MessageBox.Show(form, exception.Message, "Error"); }));
		}

		public void ShowHelpTopic(string topic)
		{
			form.SetStatus("No help is installed (topic " + topic + ").");
		}
	}

	/// <summary>A progress bar, description and Cancel button in the main window's status bar.</summary>
	public class BackgroundProcess : IBackgroundProcess
	{
		private readonly MainForm form;
		private readonly ToolStripProgressBar bar = new ToolStripProgressBar();
		private readonly ToolStripStatusLabel label = new ToolStripStatusLabel();
		private readonly ToolStripButton cancel = new ToolStripButton("Cancel");
		private int total, finished;
		private string description;

		public BackgroundProcess(MainForm form)
		{
			this.form = form;
			cancel.Click += delegate { if (CanCancel) Cancelled?.Invoke(this, EventArgs.Empty); };
			form.OnUi(delegate { form.Status.Items.AddRange(new ToolStripItem[] { bar, label, cancel }); });
		}

		public event EventHandler Cancelled;
		public bool CanCancel { get; set; }
		public int TotalSteps { get { return total; } set { total = value; Update(); } }
		public int FinishedSteps { get { return finished; } set { finished = value; Update(); } }
		public string Description { get { return description; } set { description = value; Update(); } }

		private void Update()
		{
			form.OnUi(delegate
			{
				bar.Maximum = Math.Max(1, total);
				bar.Value = Math.Max(0, Math.Min(finished, bar.Maximum));
				label.Text = (description ?? "").Replace('\n', ' ');
				cancel.Enabled = CanCancel;
			});
		}

		public void Dispose()
		{
			form.OnUi(delegate
			{
				form.Status.Items.Remove(bar);
				form.Status.Items.Remove(label);
				form.Status.Items.Remove(cancel);
			});
		}
	}

	/// <summary>A multi-line monospace editor; user edits mark it modified.</summary>
	public class SqlEditor : ISqlEditorControl
	{
		private readonly TextBox box = new TextBox { Multiline = true, AcceptsReturn = true, AcceptsTab = true, ScrollBars = ScrollBars.Both, WordWrap = false, Font = new Font(FontFamily.GenericMonospace, 10f) };
		private bool setting;

		public SqlEditor()
		{
			box.TextChanged += delegate { if (!setting) IsModified = true; };
		}

		public Control Control { get { return box; } }
		public bool IsModified { get; set; }
		public IToadConnection Connection { get; set; }
		public string SelectedSchema { get; set; }

		public string Text
		{
			get { return box.Text; }
			set
			{
				setting = true;
				box.Text = value;
				setting = false;
			}
		}
	}

	/// <summary>The suite's grid with a banded view; a right-click shows the custom popup menu.</summary>
	public class HostGrid : IGridControl
	{
		private readonly GridControl grid = new GridControl();
		private readonly BandedGridView view = new BandedGridView();

		public HostGrid()
		{
			grid.MainView = view;
			grid.MouseUp += delegate(object sender, MouseEventArgs e)
			{
				if (e.Button == MouseButtons.Right && ShowContextMenu) CustomPopupMenu.ShowPopup(grid, e.Location);
			};
		}

		public Control Control { get { return grid; } }
		public GridView GridView { get { return view; } }
		public object DataSource { get { return grid.DataSource; } set { grid.DataSource = value; } }
		public IToadConnection ExportConnection { get; set; }
		public PopupMenu CustomPopupMenu { get; } = new PopupMenu();
		public bool ShowNavigator { get; set; }
		public bool ShowContextMenu { get; set; } = true;
	}

	/// <summary>A document tab of the main window around the plug-in's client control.</summary>
	public class Document : IDocumentControl
	{
		private readonly MainForm form;
		private string caption;
		private bool modified;

		public Document(MainForm form, Control client)
		{
			this.form = form;
			ClientControl = client;
		}

		public TabPage Page { get; } = new TabPage();
		public Control Control { get { return Page; } }
		public Control ClientControl { get; }
		public string FilterForSave { get; set; }
		public bool SupportsFiles { get; set; }
		public string FileName { get; set; }
		public string Caption { get { return caption; } set { caption = value; UpdateCaption(); } }
		public bool IsModified { get { return modified; } set { modified = value; UpdateCaption(); } }

		public event EventHandler<DocumentActionArgs> InvokeAction;
		public event EventHandler<DocumentActionQueryArgs> QueryAction;

		private void UpdateCaption()
		{
			form.OnUi(delegate { Page.Text = caption + (modified ? " *" : ""); });
		}

		public bool Available(string operation)
		{
			DocumentActionQueryArgs args = new DocumentActionQueryArgs(operation);
			QueryAction?.Invoke(this, args);
			return args.Available;
		}

		public void Invoke(string operation, object argument)
		{
			InvokeAction?.Invoke(this, new DocumentActionArgs(operation, argument));
		}

		public void ShowDocument() { form.ShowDocument(this); }
	}
}
