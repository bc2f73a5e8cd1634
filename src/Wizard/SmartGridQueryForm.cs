/*
 * Runs a modal editor for one SmartGridQuery: its main SQL, alternate SQL versions chosen by
 * connection type and database version, cell formatting rules, grouping and hidden columns, all
 * checked against a live preview grid. The constructor copies the query into the controls and
 * disables the preview tools. On Load a worker thread opens the connection, then Completed on the
 * UI thread wires the editors and calls GeneratePreview. GeneratePreview builds a one-query model
 * from GetQuery and starts a fresh SmartGridEngine. When it finishes, CompleteEngine refills the
 * column pickers. Grouping, hidden-column and format edits are written into workingQuery, the
 * engine's own copy of the query, before the engine is refreshed, while GetQuery builds the result
 * the caller reads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Torritix.Toad.Interface;
using Torritix.Toad.SmartGrid.Model;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.BandedGrid.ViewInfo;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;
using Torritix.Toad.SmartGrid.Evaluator;

namespace Torritix.Toad.SmartGrid.Wizard
{
	public partial class SmartGridQueryForm : XtraForm
	{
		/// <summary>
		/// Order matters beyond display: DecodeExpression swaps index 2 with 3 and 4 with 5 when
		/// the operands are reversed, so "&gt;" must sit next to "&lt;" and "&gt;=" next to
		/// "&lt;=".
		/// </summary>
		public static string[] PredefinedOperators = { "=", "<>", ">", "<", ">=", "<=" };
		/// <summary>
		/// Marker value that the identifier "column" evaluates to while decoding, so the operand
		/// holding the current column can be told apart from every other identifier, which
		/// evaluates to 0.
		/// </summary>
		private const int CurrentColumnValue = int.MaxValue - 1;
		private IToadConnection connection;
		private string schema;
		private Point tooltipPoint;
		/// <summary>
		/// Three editors: the main query, the focused alternate version's SQL, and the custom query
		/// used with a version's criteria.
		/// </summary>
		private ISqlEditorControl sqlEditor, versionSqlEditor, versionCustomEditor;
		private IGridControl gridControl;
		private FormattingRule formattingRule;
		/// <summary>
		/// The version being edited and its list node; saveCurrentVersion writes the version
		/// controls back into these two.
		/// </summary>
		private SmartGridVersion currentVersion;
		private TreeListNode currentVersionNode;
		private SmartGridEngine engine;
		/// <summary>
		/// The query object inside the running engine's model; grouping, hidden-column and format
		/// changes are applied here before regenerating, so they show without a full rebuild.
		/// </summary>
		private SmartGridQuery workingQuery;
		/// <summary>
		/// True while versionList_FocusedNodeChanged loads controls; their change events call
		/// saveCurrentVersion, which must not write half-loaded values back.
		/// </summary>
		private bool updateCurrent;
		private int oldOperand;
		private string originalName;
		/// <summary>
		/// Grouping and hidden columns from the incoming query, returned by the Generate methods
		/// until an engine exists.
		/// </summary>
		private string[] initialGrouping, initialHideColumns;
		/// <summary>
		/// Set when CheckColumns gives up waiting; CompleteEngine then shows a "columns are now
		/// available" hint at tooltipPoint.
		/// </summary>
		private bool showHintOnComplete;
		/// <summary>
		/// Column names from the last completed engine run, handed to the formatting rule editor.
		/// </summary>
		private string[] columns;
		private ImageList stateImageList;
		/// <summary>
		/// Caption and cell text under the mouse, captured in popupMenu_BeforePopup for
		/// addFormattingButton_ItemClick.
		/// </summary>
		private string menuColumnCaption;
		private string menuCellValue;

		public SmartGridQueryForm(IToadConnection connection, string schema, SmartGridQuery query)
		{
			InitializeComponent();
			originalName = query.Name;
			this.connection = connection;
			this.schema = schema;

			// Each connection type becomes a version type choice; with one type or none there is
			// nothing to choose, so the selector is hidden.
			string[] types = PluginInterface.Implementation.GetConnectionTypes();
			foreach (string type in types)
				versionType.Properties.Items.Add(type);

			if (types.Length <= 1)
				versionType.Visible = false;

			// Image positions 0 to 5 line up with the severity combo items None to Fatal, whose
			// image indexes are 0 to 5.
			imageList.Images.Add(Properties.Resources.empty16);
			imageList.Images.Add(Properties.Resources.information16);
			imageList.Images.Add(Properties.Resources.normal16);
			imageList.Images.Add(Properties.Resources.warning16);
			imageList.Images.Add(Properties.Resources.error16);
			imageList.Images.Add(Properties.Resources.critical16);

			sqlEditor = PluginInterface.Implementation.CreateSqlEditorControl();
			sqlEditor.Control.Dock = DockStyle.Fill;
			sqlEditor.Control.Parent = panelSQL;
			// Bringing a filled control to the front makes it dock last, so it takes only the
			// space left below the docked header panel.
			sqlEditor.Control.BringToFront();

			versionSqlEditor = PluginInterface.Implementation.CreateSqlEditorControl();
			versionSqlEditor.Control.Dock = DockStyle.Fill;
			versionSqlEditor.Control.Parent = versionSplitter.Panel2;
			versionSqlEditor.Control.Enabled = false;
			versionSqlEditor.Control.BringToFront();

			// This editor takes the placeholder's location, size and parent, then the placeholder
			// is disposed, so the designer layout decides where it sits.
			versionCustomEditor = PluginInterface.Implementation.CreateSqlEditorControl();
			versionCustomEditor.Control.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
			versionCustomEditor.Control.Location = versionCustomPlaceholder.Location;
			versionCustomEditor.Control.Size = versionCustomPlaceholder.Size;
			versionCustomEditor.Control.Enabled = false;
			versionCustomEditor.Control.Parent = versionCustomPlaceholder.Parent;
			versionCustomPlaceholder.Dispose();
			versionCustomPlaceholder = null;

			operatorEdit.Properties.Items.AddRange(PredefinedOperators);

			gridControl = PluginInterface.Implementation.CreateBandedViewControl();
			gridControl.Control.Dock = DockStyle.Fill;
			gridControl.Control.Parent = panelPreview;
			gridControl.ShowNavigator = false;
			gridControl.ShowContextMenu = false;
			gridControl.Control.BringToFront();
			// The grid's own menu is turned off and the bar manager's popup menu, offering "Add
			// Formatting", is shown instead.
			barManager.SetPopupContextMenu(gridControl.Control, popupMenu);

			// The rule editor fills the popup of the condition column's popup editor.
			formattingRule = new FormattingRule();
			popupContainerControl.Controls.Add(formattingRule);
			popupContainerControl.Controls[0].Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
			popupContainerControl.Controls[0].Dock = DockStyle.Fill;

			initialGrouping = query.Grouping;
			initialHideColumns = query.HideColumns;

			if (query.Versions != null)
			{
				// A version with no connection type is the main query and goes into the main
				// editor; if several exist, the last one wins. Marking it modified makes
				// CheckColumns run a preview before column lists open. Other versions are cloned,
				// so editing them leaves the caller's objects untouched.
				foreach (SmartGridVersion version in query.Versions)
				{
					if (version.VersionConnectionType == null)
					{
						sqlEditor.Text = version.Query;
						sqlEditor.IsModified = true;
					}
					else
					{
						// The versionColumn cell holds the version object itself, and the
						// versionSqlColumn cell holds its SQL text for display.
						versionList.AppendNode(new object[] { version.Clone(), version.Query }, null);
					}
				}
			}

			// State image 0 marks an invalid format and 1 a valid one.
			stateImageList = new ImageList();
			stateImageList.Images.Add(Torritix.Toad.SmartGrid.Properties.Resources.error16);
			stateImageList.Images.Add(Torritix.Toad.SmartGrid.Properties.Resources.normal16);
			formatList.StateImageList = stateImageList;

			if (query.Formats != null)
			{
				foreach (var format in query.Formats)
				{
					// Columns are joined with the editor's separator so the checked combo box
					// shows them as selected; no columns leave the cell null. Like the versions,
					// each format is kept as a clone, so a cancelled dialog leaves the caller's.
					var node = formatList.AppendNode(new object[] { format.FormatDescription(), format.FormatColumns == null || format.FormatColumns.Length == 0 ? null : string.Join(repositoryItemColumns.SeparatorChar.ToString(), format.FormatColumns), format.ForegroundColor, format.BackgroundColor, (int)format.Severity, format.Message }, null, format.Clone());
					if (format.IsValid)
					{
						node.StateImageIndex = 1;
					}
					else
					{
						node.StateImageIndex = 0;
					}
				}
			}

			captionEdit.EditValue = query.Name;
			CenterProgress();
			// These stay disabled until CompleteEngine or Completed turns them back on.
			DisableControlsWhileLoading();

			Load += OnLoad;
		}

		#region Version tab

		/// <summary>
		/// Turns an operator index and criteria into an expression: for example index 2 with
		/// criteria 10 yields "column &gt; " followed by the quoted 10. Any index outside the table
		/// returns the criteria unchanged as a custom expression.
		/// </summary>
		private string FormatExpression(int oper, string criteria)
		{
			if (oper >= 0 && oper < PredefinedOperators.Length)
				return string.Format("column {0} {1}", PredefinedOperators[oper], FormattingRule.Quote(criteria));
			else
				return criteria;
		}

		/// <summary>
		/// Reverses FormatExpression by evaluating the text with hooks that record its single
		/// binary operator. A second operator, an operator outside the table or no "column" operand
		/// throws, and the text is kept as a custom expression with type
		/// PredefinedOperators.Length. Null or empty text gives type 0 and empty criteria.
		/// </summary>
		public void DecodeExpression(string formatEvaluator, out int type, out string criteria)
		{
			if (string.IsNullOrEmpty(formatEvaluator))
			{
				type = 0;
				criteria = "";
				return;
			}

			var evaluator = new Evaluator.Evaluator();
			bool first = true;
			int evaluatedType = PredefinedOperators.Length;
			string evaluatedCriteria = formatEvaluator;

			try
			{
				evaluator.SetIdentifierEvaluationHandler((tag, token) => token == "column" ? CurrentColumnValue : 0);
				evaluator.SetOperatorEvaluationHandler((tag, oper, values) =>
				{
					// Only the first operator call is accepted; a second one means a compound
					// expression, which cannot be shown as operator plus criteria.
					if (!first || values == null || values.Length != 2)
						throw new InvalidOperationException();

					first = false;

					bool rev;
					if (values[0].Equals(CurrentColumnValue))
					{
						evaluatedCriteria = FormattingRule.Unquote(Convert.ToString(values[1], CultureInfo.InvariantCulture));
						rev = false;
					}
					else if (values[1].Equals(CurrentColumnValue))
					{
						evaluatedCriteria = FormattingRule.Unquote(Convert.ToString(values[0], CultureInfo.InvariantCulture));
						rev = true;
					}
					else
						throw new InvalidOperationException();

					evaluatedType = Array.IndexOf(PredefinedOperators, oper);
					if (evaluatedType < 0)
						throw new InvalidOperationException();

					// With "column" on the right the comparison flips: "5 < column" has index 3,
					// odd, so it becomes 2 (">") with criteria 5, which is "column > 5". "=" and
					// "<>" (0 and 1) read the same either way.
					if (rev && evaluatedType > 1)
					{
						if (evaluatedType % 2 == 0)
							evaluatedType++;
						else
							evaluatedType--;
					}

					// Evaluation continues normally so Evaluate runs to its end.
					return evaluator.DefaultOperatorEvaluatorHandler(tag, oper, values);
				});
				evaluator.Evaluate(new DefaultTokenizer(formatEvaluator));
			}
			catch (Exception e)
			{
				// The evaluator passes the handler's exception on wrapped, so the inner exception
				// is tested; any other failure is rethrown.
				if (e.InnerException is InvalidOperationException)
				{
					first = false;
					evaluatedType = PredefinedOperators.Length;
					evaluatedCriteria = formatEvaluator;
				}
				else
					throw;
			}

			// If no operator was ever evaluated, for instance a lone literal, the result is type 0
			// with empty criteria and the text is not kept.
			if (first)
			{
				type = 0;
				criteria = "";
			}
			else
			{
				type = evaluatedType;
				criteria = evaluatedCriteria;
			}
		}


		private void addVersionButton_Click(object sender, EventArgs e)
		{
			SmartGridVersion version = new SmartGridVersion();
			version.VersionConnectionType = (string)versionType.Properties.Items[0];
			// Setting the focused node raises versionList_FocusedNodeChanged, which loads the new
			// version into the editors.
			versionList.FocusedNode = versionList.AppendNode(new object[] { version, version.Query }, null);
		}

		private void removeVersionButton_Click(object sender, EventArgs e)
		{
			if (versionList.FocusedNode != null)
			{
				versionList.Nodes.Remove(versionList.FocusedNode);
			}
		}

		private void versionList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
		{
			// The outgoing version is saved before updateCurrent is raised, because every control
			// assignment below fires saveCurrentVersion.
			saveCurrentVersion(null, EventArgs.Empty);
			updateCurrent = true;
			try
			{

				panelControl.Enabled = versionSqlEditor.Control.Enabled = versionList.FocusedNode != null;
				if (versionList.FocusedNode != null)
				{
					currentVersionNode = versionList.FocusedNode;
					currentVersion = (SmartGridVersion)currentVersionNode[versionColumn];
					versionType.EditValue = currentVersion.VersionConnectionType;

					// A major number of int.MaxValue is the "no bound" marker written by
					// saveCurrentVersion, so the check box stays clear.
					if (currentVersion.VersionMinimumVersion.Major != int.MaxValue)
					{
						minimumVersionCheck.Checked = true;
						minimumVersionEdit.EditValue = currentVersion.VersionMinimumVersion.ToString();
					}
					else
					{
						minimumVersionCheck.Checked = false;
						minimumVersionEdit.EditValue = null;
					}

					if (currentVersion.VersionMaximumVersion.Major != int.MaxValue)
					{
						maximumVersionCheck.Checked = true;
						maximumVersionEdit.EditValue = currentVersion.VersionMaximumVersion.ToString();
					}
					else
					{
						maximumVersionCheck.Checked = false;
						maximumVersionEdit.EditValue = null;
					}

					versionCustomEditor.Text = currentVersion.VersionQuery;

					int type;
					string criteria = null;
					// Splits the stored evaluation into an operator index and criteria for the two
					// criteria controls.
					DecodeExpression(currentVersion.VersionQueryEvaluation, out type, out criteria);
					operatorEdit.SelectedIndex = oldOperand = type;
					criteriaEdit.EditValue = criteria;

					customCheck.Checked = !string.IsNullOrEmpty(currentVersion.VersionQueryEvaluation);

					versionSqlEditor.Text = currentVersion.Query;
				}
				else
				{
					currentVersion = null;
					versionType.EditValue = null;
					minimumVersionCheck.Checked = false;
					maximumVersionCheck.Checked = false;

					customCheck.Checked = false;
					versionCustomEditor.Text = null;
					operatorEdit.SelectedIndex = 0;
					criteriaEdit.EditValue = null;
					versionCustomEditor.Text = null;
				}
			}
			finally
			{
				updateCurrent = false;
			}
			// The help button on the criteria box appears only when the last operator item is
			// selected.
			criteriaEdit.Properties.Buttons[0].Visible = operatorEdit.SelectedIndex == operatorEdit.Properties.Items.Count - 1;
		}

		/// <summary>
		/// Writes every version control back into currentVersion; it runs on each control edit, on
		/// focus change and from GetQuery. Version bounds are first reset to the no-bound marker,
		/// then parsed: "12.1" gives 12.1, while "12" or "abc" throw, the error is swallowed and
		/// the bound stays unbounded. The node's SQL cell is then refreshed from the saved text.
		/// </summary>
		private void saveCurrentVersion(object sender, EventArgs empty)
		{
			if (currentVersion != null && !updateCurrent)
			{
				if (customCheck.Checked)
				{
					currentVersion.VersionQuery = versionCustomEditor.Text;
					currentVersion.VersionQueryEvaluation = FormatExpression(operatorEdit.SelectedIndex, (string)criteriaEdit.EditValue);
				}
				else
				{
					currentVersion.VersionQuery = versionCustomEditor.Text;
					currentVersion.VersionQueryEvaluation = null;
				}

				currentVersion.VersionMinimumVersion = new Version(int.MaxValue, int.MaxValue);
				if (minimumVersionCheck.Checked)
				{
					try
					{
						currentVersion.VersionMinimumVersion = new Version((string)minimumVersionEdit.EditValue);
					}
					catch
					{
					}
				}
				currentVersion.VersionMaximumVersion = new Version(int.MaxValue, int.MaxValue);
				if (maximumVersionCheck.Checked)
				{
					try
					{
						currentVersion.VersionMaximumVersion = new Version((string)maximumVersionEdit.EditValue);
					}
					catch
					{
					}
				}
				currentVersion.VersionConnectionType = (string)versionType.EditValue;

				currentVersion.Query = versionSqlEditor.Text;
				currentVersionNode[versionSqlColumn] = currentVersion.Query;
				versionList.RefreshNode(currentVersionNode);
			}
		}

		private void minimumVersionCheck_CheckedChanged(object sender, EventArgs e)
		{
			minimumVersionEdit.Enabled = minimumVersionCheck.Checked;
		}

		private void maximumVersionCheck_CheckedChanged(object sender, EventArgs e)
		{
			maximumVersionEdit.Enabled = maximumVersionCheck.Checked;
		}

		private void customCheck_CheckedChanged(object sender, EventArgs e)
		{
			// The custom query, operator and criteria only matter with a custom query, so all
			// three follow the check box.
			versionCustomEditor.Control.Enabled = operatorEdit.Enabled = criteriaEdit.Enabled = customCheck.Checked;
		}

		#region Query

		private void ShowCustomTip(object sender, ButtonPressedEventArgs e)
		{
			var super = new SuperToolTip();
			super.Items.Add(new ToolTipTitleItem { Text = Global.GetString(typeof(SmartGridQueryForm), "Custom Criterias") });
			super.Items.Add(new ToolTipItem { Text = Global.GetString(typeof(SmartGridQueryForm), "Allows you to specify a custom expression") });
			super.Items.Add(new ToolTipSeparatorItem());
			super.Items.Add(new ToolTipItem { AllowHtmlText = DefaultBoolean.True, Text = Global.GetString(typeof(SmartGridQueryForm), "You can address any column in the query by its column name or <b>column</b> to indicate the current column. For a complete list of operators and predefined columns see the help. ") });
			// Shown when the help button on the criteria box is clicked, and it explains the
			// "column" identifier.
			toolTipController.ShowHint(new ToolTipControllerShowEventArgs { SuperTip = super, ToolTipType = ToolTipType.SuperTip });
		}

		#endregion

		private void versionLoadButton_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog fileDialog = new OpenFileDialog())
			{
				fileDialog.DefaultExt = "sql";
				fileDialog.Multiselect = false;
				fileDialog.Filter = Global.GetString(typeof(SmartGridQueryForm), "SQL files (*.sql)|*.sql|All files (*.*)|*.*");

				if (fileDialog.ShowDialog() == DialogResult.OK)
				{
					// Open document
					versionSqlEditor.Text = File.ReadAllText(fileDialog.FileName);
				}
			}
		}

		#endregion

		#region Query tab

		private void operatorEdit_SelectedIndexChanged(object sender, EventArgs e)
		{
		}


		#region Preview

		private void addButton_Click(object sender, EventArgs e)
		{
			// A blank rule with default colors and severity 0; its Tag holds a new SmartGridFormat
			// that GetFormats later fills from the row.
			formatList.FocusedNode = formatList.AppendNode(new object[] { "", null, SystemColors.ControlText, Color.Transparent, 0, "" }, null, new SmartGridFormat());
			if (workingQuery != null)
				workingQuery.Formats = GetFormats();
		}

		private void removeButton_Click(object sender, EventArgs e)
		{
			if (formatList.FocusedNode != null)
			{
				formatList.Nodes.Remove(formatList.FocusedNode);
			}
		}

		#endregion

		#endregion

		private void okButton_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			// A running engine is cancelled before the dialog closes.
			if (engine != null && engine.Processing)
				engine.Cancel();
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void TableOnListChanged(object sender, ListChangedEventArgs listChangedEventArgs)
		{
			((Quest.FastData.FastTable)sender).ListChanged -= TableOnListChanged;
			gridControl.GridView.BestFitColumns();
			gridControl.GridView.OptionsBehavior.AutoPopulateColumns = true;
		}

		private void generatePreview_Click(object sender, EventArgs e)
		{
			GeneratePreview();
		}

		private void groupingCheckEdit_EditValueChanged(object sender, EventArgs e)
		{
			if (engine != null)
			{
				// Grouping is part of the model, so the whole preview is rebuilt.
				workingQuery.Grouping = GenerateGrouping();
				GeneratePreview();
			}
		}

		private void hideColumnsEdit_EditValueChanged(object sender, EventArgs e)
		{
			if (engine != null)
			{
				// Hiding columns only needs the engine's schema regenerated, not a new query run.
				workingQuery.HideColumns = GenerateHideColumn();
				engine.RegenerateSchema();
			}
		}

		private void formatList_CellValueChanged(object sender, CellValueChangedEventArgs e)
		{
			if (e != null)
				CheckFormatAndRegenerate((SmartGridFormat)e.Node.Tag);
		}

		/// <summary>
		/// Only a valid format pushes the rule list to the engine; an invalid one waits until it is
		/// fixed.
		/// </summary>
		private void CheckFormatAndRegenerate(SmartGridFormat format)
		{
			if (engine != null && format != null && format.IsValid)
			{
				workingQuery.Formats = GetFormats();
				engine.RegenerateSchema();
			}
		}

		private void formattingCloseUp(object sender, CancelEventArgs e)
		{
			// Deferred with BeginInvoke so PostEditor runs after the popup closes and the editor
			// holds the picked value, which then commits it to the node.
			formatList.BeginInvoke(new MethodInvoker(PostFormattingChanges));
		}

		private void PostFormattingChanges()
		{
			formatList.PostEditor();
		}

		private void progressPanel_Resize(object sender, EventArgs e)
		{
			CenterProgress();
		}

		/// <summary>
		/// Builds a fresh query: saveCurrentVersion first captures pending version edits, then the
		/// alternate versions follow in list order, with the main SQL last as a version without
		/// connection type, the form the constructor recognises. The version objects are the list's
		/// own instances.
		/// </summary>
		public SmartGridQuery GetQuery()
		{
			saveCurrentVersion(null, null);
			SmartGridQuery query = new SmartGridQuery();
			List<SmartGridVersion> versions = new List<SmartGridVersion>();
			foreach (TreeListNode node in versionList.Nodes)
			{
				versions.Add((SmartGridVersion)node[versionColumn]);
			}
			versions.Add(new SmartGridVersion { Query = sqlEditor.Text });
			query.Versions = versions.ToArray();

			query.Formats = GetFormats();

			query.Grouping = GenerateGrouping();
			query.HideColumns = GenerateHideColumn();
			query.Name = (string)captionEdit.EditValue;

			return query;
		}

		/// <summary>
		/// Copies each row back into the format stored in its Tag, which is changed in place. A
		/// columns cell of "A; B" splits on the separator and trims to ["A","B"]; an empty cell
		/// yields null.
		/// </summary>
		private SmartGridFormat[] GetFormats()
		{
			var formats = new List<SmartGridFormat>();
			foreach (TreeListNode node in formatList.Nodes)
			{
				var format = (SmartGridFormat)node.Tag;
				string cols = (string)node[columnsColumn];
				string[] all = null;
				if (!string.IsNullOrEmpty(cols))
				{
					all = cols.Split(repositoryItemColumns.SeparatorChar);
					for (int i = 0; i < all.Length; i++)
					{
						all[i] = all[i].TrimStart();
					}
				}
				format.FormatColumns = all;
				format.BackgroundColor = (Color)node[backgroundColor];
				format.ForegroundColor = (Color)node[foregroundColor];
				format.Message = (string)node[messageColumn];
				format.Severity = (SmartGridSeverity)node[severityColumn];
				formats.Add(format);
			}
			return formats.ToArray();
		}

		#region Asynchronous calls

		/// <summary>
		/// 	Called after the form loaded, this is a good time to open the connection
		/// </summary>
		/// <param name="sender"> </param>
		/// <param name="eventArgs"> </param>
		private void OnLoad(object sender, EventArgs eventArgs)
		{
			// A separate thread keeps the form responsive while the connection opens.
			new Thread(new ThreadStart(OpenConnection)).Start();
		}

		/// <summary>
		/// 	Called in a separate thread to open the connection
		/// </summary>
		private void OpenConnection()
		{
			try
			{
				// The connection is opened and released only to prove it can be reached. Completed
				// is posted only once the form's handle exists. On failure nothing is posted, so
				// the progress panel stays and Refresh remains disabled.
				IDbConnection sqlConnection = connection.GetTemporaryConnection();
				connection.ReleaseConnection(sqlConnection);
				if (Created)
				{
					BeginInvoke(new MethodInvoker(Completed));
				}
			}
			catch
			{
				// Eh, not much we can do here...
			}
		}

		/// <summary>
		/// 	Called after the connection opened successfully, initializes the main controls
		/// </summary>
		private void Completed()
		{
			sqlEditor.Connection = connection;
			sqlEditor.SelectedSchema = schema;

			versionSqlEditor.Connection = connection;
			versionSqlEditor.SelectedSchema = schema;

			versionCustomEditor.Connection = connection;
			versionCustomEditor.SelectedSchema = schema;

			// With no SQL there is nothing to run.
			if (!string.IsNullOrEmpty(sqlEditor.Text))
				GeneratePreview();
			else
			{
				// Nothing to preview yet: the connection is ready, so Refresh may be used.
				progressPanel.Visible = false;
				generatePreview.Enabled = true;
			}
		}

		/// <summary>
		/// On the engine thread it first pulses the engine monitor to wake a CheckColumns wait, and
		/// only then takes lock(this); CheckColumns holds that lock while waiting, so taking it
		/// first would deadlock. It then re-posts itself to the UI thread. There, a completion from
		/// an engine that GeneratePreview has already replaced is ignored.
		/// </summary>
		private void EngineOnCompleted(object sender, EventArgs eventArgs)
		{
			if (InvokeRequired)
			{
				lock (engine)
					Monitor.Pulse(engine);
				lock (this)
				{
					if (engine != null)
						BeginInvoke(new EventHandler(EngineOnCompleted), sender, eventArgs);
				}
			}
			else if (engine == sender)
				CompleteEngine();
		}

		/// <summary>
		/// Refills every column picker from the finished engine. The edit-value handlers are
		/// detached while items are re-checked, so restoring grouping and hidden columns does not
		/// start another preview. The finally block re-enables Refresh even if filling fails.
		/// </summary>
		private void CompleteEngine()
		{
			try
			{

				if (showHintOnComplete)
				{
					showHintOnComplete = false;
					toolTipController.HideHint();
					toolTipController.ShowHint(Global.GetString(typeof(SmartGridQueryForm), "Columns are now available"), tooltipPoint);
				}

				repositoryItemColumns.Items.Clear();
				columns = engine.ColumnsForQuery(workingQuery, false);
				foreach (string column in columns)
				{
					repositoryItemColumns.Items.Add(column);
				}
				foreach (TreeListNode node in formatList.Nodes)
				{
					var format = (SmartGridFormat)node.Tag;
					// Rows whose format covers as many columns as now exist are redrawn, so
					// CustomDisplayText can show "(all)".
					if (format.FormatColumns != null && format.FormatColumns.Length == columns.Length)
						formatList.RefreshCell(node, columnsColumn);
				}

				groupingCheckEdit.EditValueChanged -= groupingCheckEdit_EditValueChanged;
				groupingCheckEdit.Enabled = true;
				groupingCheckEdit.Properties.Items.Clear();
				foreach (string column in engine.ColumnsForQuery(engine.Model.Queries[0], true))
				{
					int index = groupingCheckEdit.Properties.Items.Add(column);
					if (workingQuery.Grouping != null && Array.IndexOf(workingQuery.Grouping, column) >= 0)
						groupingCheckEdit.Properties.Items[index].CheckState = CheckState.Checked;
				}
				groupingCheckEdit.EditValueChanged += groupingCheckEdit_EditValueChanged;

				hideColumnsEdit.EditValueChanged -= hideColumnsEdit_EditValueChanged;
				hideColumnsEdit.Enabled = true;
				hideColumnsEdit.Properties.Items.Clear();
				foreach (string column in engine.ColumnsForQuery(workingQuery, false))
				{
					int index = hideColumnsEdit.Properties.Items.Add(column);
					if (workingQuery.HideColumns != null && Array.IndexOf(workingQuery.HideColumns, column) >= 0)
						hideColumnsEdit.Properties.Items[index].CheckState = CheckState.Checked;
				}
				hideColumnsEdit.EditValueChanged += hideColumnsEdit_EditValueChanged;


			}
			finally
			{
				progressPanel.Visible = false;
				generatePreview.Enabled = true;
			}
		}

		/// <summary>
		/// Returns true to cancel a popup while columns are unknown. If the main SQL changed, it
		/// starts a preview and waits up to 500 ms for the completion pulse. On time-out it shows a
		/// hint and leaves the "available" hint to CompleteEngine. Otherwise it cancels while there
		/// is no engine or it is still running. The lock order, this then engine, matches
		/// EngineOnCompleted.
		/// </summary>
		private bool CheckColumns()
		{
			bool retVal = false;
			if (sqlEditor.IsModified && connection != null && schema != null)
			{
				GeneratePreview(); // Renew first

				// Wait for the completion
				lock (this)
				{
					lock (engine)
					{
						if (Monitor.Wait(engine, 500))
							CompleteEngine();
						else
						{
							retVal = true; // Still no columns availble so stop here
							showHintOnComplete = true;
							tooltipPoint = Control.MousePosition;
							toolTipController.ShowHint(Global.GetString(typeof(SmartGridQueryForm), "Fetching available columns"), tooltipPoint);
						}
					}
				}
			}
			else if (engine == null || engine.Processing)
			{
				retVal = true; // stop here
			}

			return retVal;
		}

		private void GeneratePreview()
		{
			DisableControlsWhileLoading();
			// Cleared so CheckColumns does not rebuild again until the SQL is edited.
			sqlEditor.IsModified = false;

			SmartGridModel model = new SmartGridModel
			{
				Connections = new[] { new SmartGridConnection { ConnectionIdentifier = connection.Identifier, Schemas = new[] { schema } } },
				Queries = new[] { GetQuery() }
			};

			if (engine != null)
				engine.Dispose();
			engine = new SmartGridEngine(model, gridControl);
			engine.AddConnections(new[] { connection });
			engine.Completed += EngineOnCompleted;

			// GetQuery uses the caption, so after a rename no query matches originalName and the
			// model's only query, Queries[0], is used.
			workingQuery = engine.Model.Queries.Where(x => x.Name == originalName).FirstOrDefault();
			if (workingQuery == null)
				workingQuery = engine.Model.Queries[0];

			engine.Start();
		}

		#endregion

		private void DisableControlsWhileLoading()
		{
			progressPanel.Visible = true;
			generatePreview.Enabled = false;
			groupingCheckEdit.Enabled = false;
			hideColumnsEdit.Enabled = false;
		}

		/// <summary>
		/// Collects the checked columns, dropping the last one if all are checked, so at least one
		/// column is left out: A, B and C all checked give A and B. None checked gives null. While
		/// the list is disabled during loading, it keeps the engine's or the incoming grouping.
		/// </summary>
		private string[] GenerateGrouping()
		{
			if (groupingCheckEdit.Enabled)
			{
				var list = new List<string>();
				foreach (CheckedListBoxItem item in groupingCheckEdit.Properties.Items)
				{
					if (item.CheckState == CheckState.Checked)
						list.Add((string)item.Value);
				}
				if (list.Count > 0 && list.Count == groupingCheckEdit.Properties.Items.Count)
					list.RemoveAt(list.Count - 1);
				if (list.Count == 0)
					return null;
				else
					return list.ToArray();
			}
			else
			{
				if (engine != null)
					return workingQuery.Grouping;
				else
					return initialGrouping;
			}
		}

		/// <summary>
		/// Same rules as GenerateGrouping: checking every column still leaves the last one visible.
		/// </summary>
		private string[] GenerateHideColumn()
		{
			if (hideColumnsEdit.Enabled)
			{
				var list = new List<string>();
				foreach (CheckedListBoxItem item in hideColumnsEdit.Properties.Items)
				{
					if (item.CheckState == CheckState.Checked)
						list.Add((string)item.Value);
				}
				if (list.Count > 0 && list.Count == hideColumnsEdit.Properties.Items.Count)
					list.RemoveAt(list.Count - 1);
				if (list.Count == 0)
					return null;
				else
					return list.ToArray();
			}
			else
			{
				if (engine != null)
					return workingQuery.HideColumns;
				else
					return initialHideColumns;
			}
		}

		/// <summary>
		/// Only an empty name is replaced; for example 3 gives "NewQuery3".
		/// </summary>
		public void SetName(int numberOfQueries)
		{
			if (string.IsNullOrEmpty((string)captionEdit.EditValue))
				captionEdit.Text = "NewQuery" + numberOfQueries;
		}

		public void SetSql(string sql)
		{
			sqlEditor.Text = sql;
		}

		private void CenterProgress()
		{
			progressPanel.BringToFront();
			// The image offset is half the panel width less a fixed amount: a width of 994 gives
			// 440. A non-positive result leaves the old offset.
			int w = progressPanel.Width / 2 - 57;
			if (w > 0)
				progressPanel.ImageHorzOffset = w;
		}

		private void repositoryItemColumns_QueryPopUp(object sender, CancelEventArgs e)
		{
			// The column picker opens only once column names are known.
			e.Cancel = CheckColumns();
		}

		private void repositoryItemColumns_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
		{
			// A value listing as many columns as exist, with more than one column, shows as
			// "(all)": "A;B;C" with three columns.
			if (e.Value != null && ((string)e.Value).Split(repositoryItemColumns.SeparatorChar).Length == repositoryItemColumns.Items.Count && repositoryItemColumns.Items.Count > 1)
			{
				e.DisplayText = Global.GetString(typeof(SmartGridQueryForm), "(all)");
			}
		}

		private void popupMenu_BeforePopup(object sender, CancelEventArgs e)
		{
			var info = ((BandedGridView)gridControl.GridView).CalcHitInfo(gridControl.Control.PointToClient(Control.MousePosition));
			// Only data cells in columns with absolute index 2 or more offer the menu; a null cell
			// value is captured as empty text.
			if (info.HitTest == BandedGridHitTest.RowCell && info.Column != null && info.Column.AbsoluteIndex >= 2)
			{
				menuCellValue = (gridControl.GridView.GetRowCellValue(info.RowHandle, info.Column) ?? string.Empty).ToString();
				menuColumnCaption = info.Column.Caption;
			}
			else
			{
				e.Cancel = true;
			}
		}

		private void addFormattingButton_ItemClick(object sender, ItemClickEventArgs e)
		{
			// Builds an "=" rule for the clicked value and column and marks it valid without
			// calling the engine's validation.
			var format = new SmartGridFormat { Value = FormattingRule.Quote(menuCellValue), CellsColumns = new[] { menuColumnCaption }, Condition = "=" };
			formatList.FocusedNode = formatList.AppendNode(new object[] { format.FormatDescription(), menuColumnCaption, SystemColors.ControlText, Color.Transparent, 0, "" }, null, format);
			formatList.FocusedNode.StateImageIndex = 1;
			if (workingQuery != null)
				workingQuery.Formats = GetFormats();
		}

		private void repositoryItemPopupContainerEdit1_QueryPopUp(object sender, CancelEventArgs e)
		{
			e.Cancel = CheckColumns();
			if (!e.Cancel)
			{
				var format = (SmartGridFormat)formatList.FocusedNode.Tag;
				// The focused rule is loaded into the editor together with the known columns.
				formattingRule.LoadFormat(format, columns);
			}
		}

		private void repositoryItemPopupContainerEdit1_Closed(object sender, ClosedEventArgs e)
		{
			if (formatList.FocusedNode != null)
			{
				var node = formatList.FocusedNode;
				var format = (SmartGridFormat)node.Tag;
				// Writes the edited rule back. If the row had no format columns and the rule
				// targets exactly one column, that column is filled in.
				if (formattingRule.CanUpdate)
				{
					formattingRule.UpdateFormat(format);
					if (string.IsNullOrEmpty((string)node.GetValue(columnsColumn)) && format.CellsColumns != null && format.CellsColumns.Length == 1)
						node.SetValue(columnsColumn, format.CellsColumns[0]);
				}

				// The engine's check decides the row's valid or invalid icon.
				if (engine.ValidateFormat(format))
					node.StateImageIndex = 1;
				else
					node.StateImageIndex = 0;

				formatList.Focus();
				node.SetValue(conditionColumn, format.FormatDescription());
			}
		}

		private void SmartGridQueryForm_KeyUp(object sender, KeyEventArgs e)
		{
			// KeyPreview is set on the form, so F1 is seen whichever control has focus.
			if (e.KeyCode == Keys.F1)
			{
				PluginInterface.Implementation.ShowHelpTopic("1149");
			}
		}

		/// <summary>
		/// Rebuilds the root layout group, toggling between two arrangements. The first puts the
		/// SQL, splitter and formatting in a row with the preview below formatting. The other
		/// stacks SQL, splitter and preview, with formatting to the right of SQL. Either way the
		/// preview gets half the layout height.
		/// </summary>
		private void simpleButton1_Click(object sender, EventArgs e)
		{
			layoutControlGroup1.BeginUpdate();
			layoutControlGroup1.Clear();
			if (defaultLayout)
			{
				layoutControlGroup1.AddItem(lcSQL);
				layoutControlGroup1.AddItem(verticalSplitter, lcSQL, DevExpress.XtraLayout.Utils.InsertType.Right);
				layoutControlGroup1.AddItem(lcFormatting, verticalSplitter, DevExpress.XtraLayout.Utils.InsertType.Right);
				layoutControlGroup1.AddItem(horizontalSplitter, lcFormatting, DevExpress.XtraLayout.Utils.InsertType.Bottom);
				layoutControlGroup1.AddItem(lcPreview, horizontalSplitter, DevExpress.XtraLayout.Utils.InsertType.Bottom);
			}
			else
			{
				layoutControlGroup1.AddItem(lcSQL);
				layoutControlGroup1.AddItem(horizontalSplitter, lcSQL, DevExpress.XtraLayout.Utils.InsertType.Bottom);
				layoutControlGroup1.AddItem(lcPreview, horizontalSplitter, DevExpress.XtraLayout.Utils.InsertType.Bottom);
				layoutControlGroup1.AddItem(lcFormatting, lcSQL, DevExpress.XtraLayout.Utils.InsertType.Right);
				layoutControlGroup1.AddItem(verticalSplitter, lcFormatting, DevExpress.XtraLayout.Utils.InsertType.Left);
				verticalSplitter.Width = 6;
			}
			lcPreview.Size = new Size(lcPreview.Width, layoutControl1.Height / 2);
			layoutControlGroup1.EndUpdate();

			defaultLayout = !defaultLayout;
		}

		private bool defaultLayout = true;

		private void toolTipController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
		{
			// Shows a format's ErrorMessage as a tooltip over any cell of its row; rows without a
			// format or message get none.
			if (e.SelectedControl is TreeList)
			{
				TreeList tree = (TreeList)e.SelectedControl;
				TreeListHitInfo info = tree.CalcHitInfo(e.ControlMousePosition);
				if (info.HitInfoType == DevExpress.XtraTreeList.HitInfoType.Cell)
				{
					SmartGridFormat format = (SmartGridFormat)info.Node.Tag;
					if (format != null && !string.IsNullOrEmpty(format.ErrorMessage))
					{
						e.Info = new ToolTipControlInfo(new TreeListCellToolTipInfo(info.Node, info.Column, null), format.ErrorMessage);
					}
				}
			}
		}
	}
}
