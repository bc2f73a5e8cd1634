/*
 * Drives query-set documents through the shared host fixture, always touching controls inside
 * host.OnUi and polling from the test thread with host.WaitFor. Each test builds its model with
 * the EngineTests helpers, opens it as a document and waits until its first run has finished. The
 * tests then check that Save As writes a file whose preview holds the rule colours and that
 * reopening it runs again, that the print report table matches the grid, and that auto refresh
 * runs again and can be turned back off.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Host;
using Torritix.Toad.SmartGrid;
using Torritix.Toad.SmartGrid.Model;
using Xunit;

namespace Tests
{
	/// <summary>Query set documents in the host, as its menu drives them.</summary>
	[Collection("host")]
	public class DocumentTests
	{
		/// <summary>
		/// Injected by xUnit for the "host" collection; it supplies the form and the OnUi and
		/// WaitFor helpers that every UI step here uses.
		/// </summary>
		private readonly HostFixture host;

		public DocumentTests(HostFixture host)
		{
			this.host = host;
		}

		/// <summary>
		/// CreateDocument and the read of host.Form.Active run in one UI call, so this returns the
		/// new document only if creating it leaves its page as the selected tab.
		/// </summary>
		private Document Open(SmartGridModel model)
		{
			Document document = host.OnUi(() =>
			{
				SmartGridControl.CreateDocument(model);
				return host.Form.Active;
			});
			// The run is complete once the grid is sorted by server and schema.
			host.WaitFor(() => Grid(document).MainView.RowCount > 0 && Grid(document).MainView.SortedColumns.Count > 0);
			return document;
		}

		/// <summary>
		/// Takes the first GridControl directly among the client control's children; First throws
		/// if there is none, which fails the test.
		/// </summary>
		private static GridControl Grid(Document document)
		{
			return document.ClientControl.Controls.OfType<GridControl>().First();
		}

		/// <summary>
		/// Colours name cells red in both background and foreground where the name equals 'apple'.
		/// EngineTests.Model runs it over both test connections and both schemas, so every schema
		/// holding apple shows red cells.
		/// </summary>
		private static SmartGridModel RedApples()
		{
			SmartGridQuery query = EngineTests.Query("names", "select name from items order by id");
			query.Formats = new[] { new SmartGridFormat { CellsColumns = new[] { "name" }, FormatColumns = new[] { "name" }, Condition = "=", Value = "'apple'", BackgroundColor = Color.Red, ForegroundColor = Color.Red } };
			return EngineTests.Model(query);
		}

		[Fact]
		public void SaveAsWritesAPreviewWithTheRuleColoursAndOpenRunsIt()
		{
			Document document = Open(RedApples());
			Assert.True(host.OnUi(() => document.Available("SaveAs") && document.Available("PrintPreview")));
			// The file name is fixed in the temp directory, so each run overwrites the file from
			// the previous one.
			string file = Path.Combine(Path.GetTempPath(), "saved.tsg");
			host.OnUi(() => document.Invoke("SaveAs", file));
			// After Save As the document must no longer count as modified.
			Assert.False(document.IsModified);

			SmartGridModel saved = SmartGridModel.LoadModel(file);
			Bitmap preview = (Bitmap)saved.Preview;
			bool red = false;
			// The !red conditions stop both loops at the first pure red pixel; ToArgb compares
			// colour values rather than Color identities, so a named and an unnamed red still
			// match.
			for (int x = 0; x < preview.Width && !red; x++)
				for (int y = 0; y < preview.Height && !red; y++)
					red = preview.GetPixel(x, y).ToArgb() == Color.Red.ToArgb();
			Assert.True(red);

			// Created through the plug-in API in the same way MainForm.OpenFile does it, and shown
			// before Open is invoked, as that method does.
			Document opened = host.OnUi(() => (Document)Torritix.Toad.Interface.PluginInterface.Implementation.CreateDocumentControl(typeof(SmartGridControl)));
			host.OnUi(() => { opened.ShowDocument(); opened.Invoke("Open", file); });
			host.WaitFor(() => Grid(opened).MainView.RowCount == 10);
		}

		[Fact]
		public void ReportHoldsTheGridAsShown()
		{
			Document document = Open(RedApples());
			SmartGridControl control = (SmartGridControl)document.ClientControl;
			GridView view = Grid(document).MainView;
			DataTable table = host.OnUi(() => (DataTable)new PrintReportDataTable("Report", RedApples(), view).DataSource);
			Assert.Equal(new[] { "Server", "Schema", "names" + Environment.NewLine + "name" }, table.Columns.Cast<DataColumn>().Select(c => c.Caption));
			Assert.Equal(10, table.Rows.Count);
			Assert.Equal(new object[] { "sgtest_a", "alpha", "apple" }, table.Rows[0].ItemArray);
		}

		[Fact]
		public void AutoRefreshRerunsUntilTurnedOff()
		{
			Document document = Open(RedApples());
			SmartGridControl control = (SmartGridControl)document.ClientControl;
			object first = host.OnUi(() => Grid(document).DataSource);
			host.OnUi(() => control.RunAutorefresh(1));
			host.WaitFor(() => Grid(document).DataSource != first && Grid(document).MainView.RowCount == 10);
			// A second call with the same interval must turn auto refresh off, which the test
			// checks through the control's autoRefreshEnable field.
			host.OnUi(() => control.RunAutorefresh(1));
			Assert.False(control.autoRefreshEnable);
		}
	}
}
