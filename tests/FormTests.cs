/*
 * Exercises the wizard form, the query dialog and the formatting-rule popup against the shared
 * host fixture, whose databases sgtest_a and sgtest_b supply the servers, schemas and result
 * columns. Forms are built inside host.OnUi, and host.WaitFor polls from the test thread for work
 * the forms finish later, such as loading schemas or preview columns. Private controls and
 * handlers are reached by reflection through Field and Call, and handlers are invoked directly
 * with null senders in place of real user input. WizardWithSchemas leaves a wizard open on its
 * servers page for the tests built on it.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraWizard;
using Host;
using Torritix.Toad.Interface;
using Torritix.Toad.SmartGrid.Model;
using Torritix.Toad.SmartGrid.Wizard;
using Xunit;

namespace Tests
{
	/// <summary>The wizard, the query dialog and the rule popup, driven on the host's UI thread through their own handlers.</summary>
	[Collection("host")]
	public class FormTests
	{
		/// <summary>
		/// Injected by xUnit as the collection fixture, so every test here shares one UI thread and
		/// one pair of databases.
		/// </summary>
		private readonly HostFixture host;

		public FormTests(HostFixture host)
		{
			this.host = host;
		}

		private static T Field<T>(object form, string name)
		{
			// Reads a non-public instance field by name; a misspelled name makes GetField return
			// null, so the call throws instead of returning a default.
			return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		private static void Call(object form, string name, params object[] args)
		{
			// Invokes a non-public instance method, letting tests fire event handlers directly
			// with whatever sender and arguments they pass.
			form.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
		}

		private static TreeListNode Node(TreeList list, string text)
		{
			Func<TreeListNodes, TreeListNode> find = null;
			// Depth-first search: each node is tested on column 0 before its children are
			// searched, and the lazy Select stops at the first match, so the earliest matching
			// node in tree order wins, or null if none.
			find = nodes => nodes.Select(n => Equals(n.GetValue(0), text) ? n : find(n.Nodes)).FirstOrDefault(n => n != null);
			return find(list.Nodes);
		}

		/// <summary>Opens the wizard on its servers page and checks connection a with schemas alpha and beta.</summary>
		private SmartGridWizardForm WizardWithSchemas(SmartGridModel model = null)
		{
			// Building and showing the wizard must happen on the UI thread that owns the host
			// form.
			SmartGridWizardForm form = host.OnUi(() =>
			{
				SmartGridWizardForm wizard = new SmartGridWizardForm(model);
				wizard.SetStartPage(1);
				wizard.Show();
				TreeListNode a = Node(Field<TreeList>(wizard, "serverList"), "sgtest_a");
				a.Checked = true;
				// The handler is called directly so the wizard reacts to the check as if a user
				// had made it.
				Call(wizard, "serverList_AfterCheckNode", null, new NodeEventArgs(a));
				return wizard;
			});
			TreeList schemas = Field<TreeList>(form, "schemaList");
			// Schemas load after the check; waiting from the test thread leaves the UI thread free
			// to fill the list with public, alpha and beta.
			host.WaitFor(() => schemas.Nodes.Count == 3);
			host.OnUi(() =>
			{
				// A newly checked connection starts in the model with only its public schema.
				Assert.Equal(new[] { "public" }, form.GetModel().Connections[0].Schemas);
				Node(schemas, "public").Checked = false;
				Node(schemas, "alpha").Checked = true;
				Node(schemas, "beta").Checked = true;
				// Called once after all three checks so the model picks up alpha and beta in place
				// of public.
				Call(form, "schemaList_AfterCheckNode", null, null);
			});
			return form;
		}

		[Fact]
		public void WizardModelFollowsCheckedServersSchemasAndMode()
		{
			SmartGridWizardForm form = WizardWithSchemas();
			host.OnUi(() =>
			{
				TreeList servers = Field<TreeList>(form, "serverList");
				// The top-level server nodes are the folder names of the fixture's group paths,
				// not the connections themselves.
				Assert.Equal(new[] { "first", "second" }, servers.Nodes.Select(n => (string)n.GetValue(0)));
				SmartGridModel model = form.GetModel();
				Assert.False(model.IsFullyQualified);
				Assert.Equal("sgtest_a", model.Connections.Single().ConnectionIdentifier);
				Assert.Equal(new[] { "alpha", "beta" }, model.Connections[0].Schemas);

				// Index 0 switches to fully qualified mode, which collapses the chosen schemas to
				// public.
				Field<RadioGroup>(form, "rgPickSchemas").SelectedIndex = 0;
				model = form.GetModel();
				Assert.True(model.IsFullyQualified);
				Assert.Equal(new[] { "public" }, model.Connections.Single().Schemas);
				form.Close();
			});
		}

		[Fact]
		public void FullyQualifiedModeResetsTopLevelConnectionsToTheirDefaultSchema()
		{
			// One connection with no group path (the API allows null groups), so it is a top-level node.
			PgConnection ungrouped = new PgConnection("sgtest_a", null, HostFixture.Server + ";Database=sgtest_a");
			// Clears the auto-property's backing field directly, so ParentGroups reads null
			// whatever the constructor made of the null argument.
			typeof(PgConnection).GetField("<ParentGroups>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ungrouped, null);
			IPluginImplementation both = PluginInterface.Implementation;
			// The wizard reads connections from PluginInterface.Implementation, so this swap gives
			// it only the ungrouped connection.
			PluginInterface.Implementation = new HostImplementation(host.Form, new IToadConnection[] { ungrouped });
			SmartGridWizardForm form;
			// Restored in finally so later tests in the collection see connections A and B again,
			// even if the wizard setup fails.
			try { form = WizardWithSchemas(); }
			finally { PluginInterface.Implementation = both; }
			host.OnUi(() =>
			{
				// Without a group path, the connection itself is the single top-level node.
				Assert.Equal("sgtest_a", Field<TreeList>(form, "serverList").Nodes.Single().GetValue(0));
				Assert.Equal(new[] { "alpha", "beta" }, form.GetModel().Connections[0].Schemas);
				Field<RadioGroup>(form, "rgPickSchemas").SelectedIndex = 0;
				Assert.Equal(new[] { "public" }, form.GetModel().Connections.Single().Schemas);
				form.Close();
			});
		}

		[Fact]
		public void MoverReordersTheQueriesOfTheModel()
		{
			host.OnUi(() =>
			{
				SmartGridModel model = EngineTests.Model(EngineTests.Query("one", "select 1"), EngineTests.Query("two", "select 2"));
				using (SmartGridWizardForm form = new SmartGridWizardForm(model))
				{
					// Start page 2 opens the wizard on its query list.
					form.SetStartPage(2);
					form.Show();
					TreeList queries = Field<TreeList>(form, "queryList");
					queries.FocusedNode = queries.Nodes[1];
					((Button)Field<TreeListMover>(form, "listMover").Controls[0]).PerformClick();
					// Pressing the mover's first button with the second query focused swaps the
					// order in the model, as the assertion shows.
					Assert.Equal(new[] { "two", "one" }, form.GetModel().Queries.Select(q => q.Name));
				}
			});
		}

		[Fact]
		public void FiltersHideServersAndSchemasAndHeaderBoxSelectsTheRest()
		{
			// The model already selects alpha on sgtest_b, so after WizardWithSchemas both
			// connections are checked.
			SmartGridWizardForm form = WizardWithSchemas(new SmartGridModel { Connections = new[] { new SmartGridConnection { ConnectionIdentifier = "sgtest_b", Schemas = new[] { "alpha" } } } });
			host.OnUi(() =>
			{
				// Simulates a left-button release at (8, 8) on the schema list, the spot the tests
				// use to toggle the header check box.
				Action clickHeader = () => typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Field<TreeList>(form, "schemaList"), new object[] { new MouseEventArgs(MouseButtons.Left, 1, 8, 8, 0) });
				TreeList servers = Field<TreeList>(form, "serverList"), schemas = Field<TreeList>(form, "schemaList");
				Field<ButtonEdit>(form, "serverFilterEdit").EditValue = "_B";
				// The filter matches case-insensitively ("_B" finds sgtest_b), and a folder stays
				// visible when one of its connections matches.
				Assert.Equal(new[] { false, true }, servers.Nodes.Select(n => n.Visible));
				Field<ButtonEdit>(form, "serverFilterEdit").EditValue = null;
				Assert.True(servers.Nodes.All(n => n.Visible));

				Field<ButtonEdit>(form, "schemaFilterEdit").EditValue = "li";
				// "li" matches only public, leaving alpha and beta hidden.
				Assert.Equal(new[] { "public" }, schemas.Nodes.Where(n => n.Visible).Select(n => (string)n.GetValue(0)));
				clickHeader();
				clickHeader();
				// Two clicks check and then uncheck the one visible node, leaving the hidden alpha
				// and beta as they were.
				Assert.Equal(new[] { "alpha", "beta" }, form.GetModel().Connections[0].Schemas);
				Field<ButtonEdit>(form, "schemaFilterEdit").EditValue = "";
				clickHeader();
				// With the filter emptied and public unchecked, the header click checks every
				// schema.
				Assert.Equal(new[] { "alpha", "beta", "public" }, form.GetModel().Connections[0].Schemas);

				// Clearing every schema of a leaves b, so Next stays allowed.
				clickHeader();
				Assert.Equal("sgtest_b", form.GetModel().Connections.Single().ConnectionIdentifier);
				Assert.True(Field<WizardPage>(form, "serverPage").AllowNext);
				form.Close();
			});
		}

		[Fact]
		public void DecodeExpressionReadsSimpleMirroredAndCustomCriteria()
		{
			SmartGridQueryForm form = host.OnUi(() => new SmartGridQueryForm(host.A, "alpha", new SmartGridQuery()));
			Action<string, int, string> check = (text, type, criteria) =>
			{
				int decodedType;
				string decodedCriteria;
				form.DecodeExpression(text, out decodedType, out decodedCriteria);
				Assert.Equal(type, decodedType);
				Assert.Equal(criteria, decodedCriteria);
			};
			// Expected codes are compared as plain numbers; the literal after the operator comes
			// back as the criteria.
			check("column > 5", 2, "5");
			// The same operator with the column on the right gives a different code, 3 rather than
			// 2.
			check("5 > column", 3, "5");
			// A quoted literal comes back unquoted, with the doubled quote reduced to one.
			check("'it''s' = column", 0, "it's");
			// Expressions that fit none of the simple shapes give code 6 with the text unchanged:
			// two conditions, a column other than column, or a negated column.
			check("column >= 1 AND column <= 9", 6, "column >= 1 AND column <= 9");
			check("a = 1", 6, "a = 1");
			check("-column > 5", 6, "-column > 5");
			check("", 0, "");
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			// Under de-DE the comma is the decimal separator, so this shows "2.5" is decoded the
			// same whatever the thread culture.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			try { check("column > 2.5", 2, "2.5"); }
			finally { Thread.CurrentThread.CurrentCulture = culture; }
			host.OnUi(() => form.Dispose());
		}

		[Fact]
		public void QueryDialogGivesVersionsFormatsGroupingAndHiddenColumns()
		{
			// The format object is kept so the test can later check that edits in the dialog leave
			// it untouched.
			SmartGridFormat format = new SmartGridFormat { CellsColumns = new[] { "name" }, FormatColumns = new[] { "name" }, Condition = "=", Value = "'fig'", BackgroundColor = Color.Red, Severity = SmartGridSeverity.Warning, Message = "figs" };
			SmartGridQuery query = new SmartGridQuery
			{
				Name = "q",
				Grouping = new[] { "kind" },
				HideColumns = new[] { "id" },
				Formats = new[] { format },
				Versions = new[]
				{
					new SmartGridVersion { VersionConnectionType = "PostgreSQL", VersionMinimumVersion = new Version(9, 0), Query = "select kind, name, id from items" },
					new SmartGridVersion { Query = "select kind, name, id from items order by id" },
				}
			};
			SmartGridQueryForm form = host.OnUi(() =>
			{
				SmartGridQueryForm dialog = new SmartGridQueryForm(host.A, "alpha", query);
				dialog.Show();
				return dialog;
			});
			CheckedComboBoxEdit grouping = Field<CheckedComboBoxEdit>(form, "groupingCheckEdit"), hide = Field<CheckedComboBoxEdit>(form, "hideColumnsEdit");
			// The grouping and hide editors stay disabled until the dialog has learned the query's
			// columns.
			host.WaitFor(() => grouping.Enabled && hide.Enabled);
			host.OnUi(() =>
			{
				// Grouping items follow the column order of the select list.
				Assert.Equal(new[] { "kind", "name", "id" }, grouping.Properties.Items.Select(i => i.Value));
				Assert.Equal("kind", grouping.Text);
				SmartGridQuery result = form.GetQuery();
				Assert.Equal("q", result.Name);
				Assert.Equal(new[] { "kind" }, result.Grouping);
				Assert.Equal(new[] { "id" }, result.HideColumns);
				// A version without a connection type keeps null rather than gaining a value.
				Assert.Equal(new[] { "PostgreSQL", null }, result.Versions.Select(v => v.VersionConnectionType));
				Assert.Equal(new Version(9, 0), result.Versions[0].VersionMinimumVersion);
				Assert.Equal("select kind, name, id from items order by id", result.Versions[1].Query);
				Assert.Equal(SmartGridSeverity.Warning, result.Formats.Single().Severity);
				Assert.Equal(new[] { "name" }, result.Formats[0].FormatColumns);
				Field<TreeList>(form, "formatList").Nodes[0].SetValue(Field<TreeListColumn>(form, "messageColumn"), "changed");
				Assert.Equal("changed", form.GetQuery().Formats[0].Message);
				// GetQuery returns a format separate from the one passed in, since the edited
				// message did not reach it.
				Assert.Equal("figs", format.Message);

				// The grouped column kind is not offered for hiding.
				Assert.Equal(new[] { "name", "id" }, hide.Properties.Items.Select(i => i.Value));
				hide.Properties.Items[0].CheckState = CheckState.Checked;
				hide.Properties.Items[1].CheckState = CheckState.Unchecked;
				grouping.Properties.Items.Cast<CheckedListBoxItem>().ToList().ForEach(i => i.CheckState = CheckState.Checked);
				result = form.GetQuery();
				Assert.Equal(new[] { "name" }, result.HideColumns);
				// After hiding name and showing id, checking every grouping item yields kind and
				// name, as asserted.
				Assert.Equal(new[] { "kind", "name" }, result.Grouping);
				form.Close();
			});
		}

		[Fact]
		public void NewQueryPreviewsOnRefresh()
		{
			SmartGridQueryForm form = host.OnUi(() =>
			{
				SmartGridQueryForm dialog = new SmartGridQueryForm(host.A, "beta", new SmartGridQuery());
				// SetName(3) gives the new query the name NewQuery3.
				dialog.SetName(3);
				dialog.Show();
				return dialog;
			});
			SimpleButton refresh = Field<SimpleButton>(form, "generatePreview");
			CheckedComboBoxEdit hide = Field<CheckedComboBoxEdit>(form, "hideColumnsEdit");
			host.WaitFor(() => refresh.Enabled);
			host.OnUi(() =>
			{
				form.SetSql("select name from items");
				refresh.PerformClick();
			});
			// Clicking refresh runs the SQL in the background; the hide editor is enabled once its
			// columns arrive.
			host.WaitFor(() => hide.Enabled);
			host.OnUi(() =>
			{
				Assert.Equal(new object[] { "name" }, hide.Properties.Items.Select(i => i.Value));
				Assert.Equal("NewQuery3", form.GetQuery().Name);
				form.Close();
			});
		}

		[Fact]
		public void LayoutToggleMovesPreviewBetweenRightAndBottom()
		{
			host.OnUi(() =>
			{
				SmartGridQueryForm form = new SmartGridQueryForm(host.A, "alpha", new SmartGridQuery());
				form.Show();
				Control sql = Field<Control>(form, "panelSQL"), formatting = Field<Control>(form, "panelFormatting"), preview = Field<Control>(form, "panelPreview");
				// The first toggle puts the preview to the right of the SQL panel, below
				// formatting.
				Call(form, "simpleButton1_Click", null, EventArgs.Empty);
				Assert.True(formatting.Left >= sql.Right && preview.Left >= sql.Right && preview.Top >= formatting.Bottom);
				Call(form, "simpleButton1_Click", null, EventArgs.Empty);
				// The second toggle moves the preview under the SQL panel, starting at or left of
				// its left edge.
				Assert.True(formatting.Left >= sql.Right && preview.Top >= sql.Bottom && preview.Left <= sql.Left);
				form.Close();
			});
		}

		private static FormattingRule Rule()
		{
			FormattingRule rule = new FormattingRule();
			PopupContainerControl container = new PopupContainerControl();
			container.Controls.Add(rule);
			// The rule needs a parent container with an owner edit, because UpdateFormat writes
			// the rule's description into that edit's Text.
			typeof(PopupContainerControl).GetProperty("OwnerEdit").SetValue(container, new PopupContainerEdit());
			return rule;
		}

		[Fact]
		public void RulePopupLoadsAndUpdatesSimpleAndCustomRules()
		{
			host.OnUi(() =>
			{
				FormattingRule rule = Rule();
				rule.LoadFormat(new SmartGridFormat { CellsColumns = new[] { "b" }, Condition = ">", Value = "'x'" }, new[] { "a", "b" });
				SmartGridFormat updated = new SmartGridFormat();
				// A fresh format receives every value from the popup, which shows UpdateFormat
				// fills it entirely from the controls.
				rule.UpdateFormat(updated);
				Assert.True(updated.IsSimple);
				Assert.Equal("b > 'x'", updated.FormatDescription());
				Assert.Equal("b > 'x'", ((PopupContainerControl)rule.Parent).OwnerEdit.Text);

				Field<TreeList>(rule, "conditionList").FocusedNode = Node(Field<TreeList>(rule, "conditionList"), "<=");
				Field<TextEdit>(rule, "textEdit1").Text = "10";
				rule.UpdateFormat(updated);
				// The evaluator has no spaces, and the number is written unquoted.
				Assert.Equal("b<=10", updated.FormatEvaluator);
				Field<TextEdit>(rule, "textEdit1").Text = "1,000";
				rule.UpdateFormat(updated);
				// Text such as "1,000" is written quoted, as the assertion shows.
				Assert.Equal("b<='1,000'", updated.FormatEvaluator);

				rule.LoadFormat(new SmartGridFormat { IsSimple = false, CustomRule = "a > b" }, new[] { "a", "b" });
				// Loading a custom rule selects the second radio option.
				Assert.Equal(1, Field<RadioGroup>(rule, "radioGroup1").SelectedIndex);
				Field<MemoEdit>(rule, "textEdit2").Text = "a < b";
				rule.UpdateFormat(updated);
				Assert.False(updated.IsSimple);
				Assert.Equal("a < b", updated.FormatEvaluator);
			});
		}
	}
}
