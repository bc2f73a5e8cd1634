/*
 * Runs SmartGridEngine from end to end against two test connections, sgtest_a and sgtest_b, each
 * with schemas alpha and beta. Run creates a banded grid control and the engine on the host's UI
 * thread and lets a test adjust the engine before Start. It then blocks on WaitForCompletion from
 * the test thread, and Rows reads the finished grid back as text. Query and Model are static so
 * that DocumentTests can build the same models. The tests cover merging and sorting, fully
 * qualified output, grouping bands, failures in a single schema, choice among query versions,
 * logging, format validation and null conversion.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using Torritix.Toad.Interface;
using Torritix.Toad.SmartGrid;
using Torritix.Toad.SmartGrid.Model;
using Xunit;

namespace Tests
{
	/// <summary>The engine run as the plug-in runs it: made and started on the host's UI thread, over its connections.</summary>
	[Collection("host")]
	public class EngineTests
	{
		private readonly HostFixture host;
		/// <summary>
		/// Set by each Run and read by Rows and the assertions that follow it. xUnit creates a new
		/// class instance for each test, so a grid never carries over from one test to the next.
		/// </summary>
		private IGridControl grid;

		public EngineTests(HostFixture host)
		{
			this.host = host;
		}

		/// <summary>
		/// Builds a query with a single version that sets only the SQL, leaving connection type,
		/// version bounds and probe unset.
		/// </summary>
		public static SmartGridQuery Query(string name, string sql)
		{
			return new SmartGridQuery { Name = name, Versions = new[] { new SmartGridVersion { Query = sql } } };
		}

		/// <summary>
		/// Both the connections and the schemas are listed out of order. Tests that expect sgtest_a
		/// alpha first are therefore checking the engine's own sorting rather than the order of the
		/// model.
		/// </summary>
		public static SmartGridModel Model(params SmartGridQuery[] queries)
		{
			return new SmartGridModel
			{
				Connections = new[]
				{
					new SmartGridConnection { ConnectionIdentifier = "sgtest_b", Schemas = new[] { "beta", "alpha" } },
					new SmartGridConnection { ConnectionIdentifier = "sgtest_a", Schemas = new[] { "alpha", "beta" } },
				},
				Queries = queries
			};
		}

		/// <summary>
		/// Construction and Start go through host.OnUi, while WaitForCompletion runs on the test
		/// thread outside it. The optional hook runs on the test thread between those two steps.
		/// </summary>
		private SmartGridEngine Run(SmartGridModel model, Action<SmartGridEngine> before = null)
		{
			grid = host.OnUi(() => PluginInterface.Implementation.CreateBandedViewControl());
			SmartGridEngine engine = host.OnUi(() => new SmartGridEngine(model, grid));
			before?.Invoke(engine);
			host.OnUi(() => engine.Start());
			engine.WaitForCompletion();
			return engine;
		}

		/// <summary>Each shown row as its visible cells' values joined by spaces.</summary>
		private List<string> Rows()
		{
			// Only visible columns are collected, band by band through Leaves, so hidden columns
			// such as id drop out. Convert.ToString turns null and DBNull into empty strings, and
			// Trim removes the space left behind, so a row with no value reads "sgtest_b beta".
			return host.OnUi(() =>
			{
				BandedGridView view = (BandedGridView)grid.GridView;
				List<GridColumn> shown = new List<GridColumn>();
				foreach (GridBand band in view.Bands) Leaves(band, shown);
				List<string> rows = new List<string>();
				for (int handle = 0; handle < view.RowCount; handle++)
					rows.Add(string.Join(" ", shown.Select(c => Convert.ToString(view.GetRowCellValue(handle, c)))).Trim());
				return rows;
			});
		}

		/// <summary>
		/// Walks depth-first: a band's own visible columns come first, then those of each child
		/// band in order.
		/// </summary>
		private static void Leaves(GridBand band, List<GridColumn> shown)
		{
			shown.AddRange(band.Columns.Where(c => c.Visible));
			foreach (GridBand child in band.Children) Leaves(child, shown);
		}

		[Fact]
		public void MergesAllConnectionsAndSchemasSortedByServerAndSchema()
		{
			// Five rows per connection, two in alpha and three in beta. Within a schema the rows
			// keep the query's order by id.
			Run(Model(Query("names", "select name from items order by id")));
			Assert.Equal(new[]
			{
				"sgtest_a alpha apple", "sgtest_a alpha leek", "sgtest_a beta pear", "sgtest_a beta kale", "sgtest_a beta fig",
				"sgtest_b alpha apple", "sgtest_b alpha leek", "sgtest_b beta pear", "sgtest_b beta kale", "sgtest_b beta fig",
			}, Rows());
		}

		[Fact]
		public void FullyQualifiedHidesTheSchemaColumn()
		{
			SmartGridModel model = Model(Query("names", "select name from items where id = 1"));
			// With a fully qualified model the first row carries only server and name, with no
			// schema value.
			model.IsFullyQualified = true;
			Run(model);
			Assert.Equal("sgtest_a apple", Rows()[0]);
		}

		[Fact]
		public void GroupingGivesOneBandPerValueAndHidesColumns()
		{
			// Band 1 must be the query's band, containing a "kind" band with one child band per
			// value, fruit and veg. Each row then pairs the nth fruit with the nth veg of a
			// schema. Beta's pear, kale and fig therefore give "pear kale" and then "fig" with an
			// empty veg cell. The id column stays hidden throughout. ColumnsForQuery must include
			// the grouping column when passed true and leave it out when passed false.
			SmartGridQuery query = Query("kinds", "select kind, name, id from items order by id");
			query.Grouping = new[] { "kind" };
			query.HideColumns = new[] { "id" };
			SmartGridEngine engine = Run(Model(query));
			BandedGridView view = (BandedGridView)grid.GridView;
			GridBand kinds = view.Bands[1];
			Assert.Equal("kinds", kinds.Caption);
			Assert.Equal("kind", kinds.Children[0].Caption);
			Assert.Equal(new[] { "fruit", "veg" }, kinds.Children[0].Children.Select(b => b.Caption));
			Assert.True(view.OptionsView.ShowBands);
			Assert.Equal(new[] { "sgtest_a alpha apple leek", "sgtest_a beta pear kale", "sgtest_a beta fig" }, Rows().Take(3));
			Assert.Equal(new[] { "kind", "name", "id" }, engine.ColumnsForQuery(engine.Model.Queries[0], true));
			Assert.Equal(new[] { "name", "id" }, engine.ColumnsForQuery(engine.Model.Queries[0], false));
		}

		[Fact]
		public void FailureOnOneSchemaIsReportedWhileOtherRowsStay()
		{
			SmartGridEngine engine = Run(Model(Query("extra", "select n from extra")));
			Assert.Equal(new[] { "sgtest_a alpha 1", "sgtest_a beta 1", "sgtest_b alpha 2", "sgtest_b beta" }, Rows());
			SmartGridError[] errors = engine.GetAllErrors();
			Assert.Equal(2, errors.Length);
			Assert.All(errors, e => Assert.Equal("beta", e.Schema));
			Assert.All(errors, e => Assert.Equal("sgtest_b", e.Connection.ConnectionIdentifier));
			Assert.Contains(errors, e => e.Severity == SmartGridSeverity.Fatal && e.Message.Contains("extra"));
			Assert.Contains(errors, e => e.Severity == SmartGridSeverity.Error && e.Message == "Failed to produce any data");
		}

		[Fact]
		public void NoDataAtAllShowsTheErrorColumn()
		{
			SmartGridEngine engine = Run(Model(Query("broken", "select * from missing")));
			Assert.Equal("error", grid.GridView.Columns[2].FieldName);
			Assert.Contains("missing", Convert.ToString(grid.GridView.GetRowCellValue(0, grid.GridView.Columns[2])));
		}

		[Fact]
		public void VersionFollowsTypeServerVersionAndProbe()
		{
			SmartGridQuery query = new SmartGridQuery
			{
				Name = "v",
				Versions = new[]
				{
					new SmartGridVersion { VersionConnectionType = "Oracle", Query = "select 'oracle' as v" },
					new SmartGridVersion { VersionConnectionType = "PostgreSQL", VersionMinimumVersion = new Version(99, 0), Query = "select 'future' as v" },
					new SmartGridVersion { VersionConnectionType = "PostgreSQL", VersionMaximumVersion = new Version(9, 0), Query = "select 'old' as v" },
					new SmartGridVersion { VersionConnectionType = "Any", VersionQuery = "select count(*), :schema from items", VersionQueryEvaluation = "column > 2 AND COLUMN_2 = schema", Query = "select 'big' as v" },
					new SmartGridVersion { Query = "select 'default' as v" },
				}
			};
			Run(Model(query));
			Assert.Equal(new[] { "sgtest_a alpha default", "sgtest_a beta big", "sgtest_b alpha default", "sgtest_b beta big" }, Rows());
		}

		[Fact]
		public void StartLogsEachConnectionAndSchemaAndWaitReturns()
		{
			// As a calling program with no grid does it: made, started and waited for on the UI thread.
			ConcurrentQueue<string> log = new ConcurrentQueue<string>();
			SmartGridEngine engine = host.OnUi(() => new SmartGridEngine(Model(Query("names", "select name from items")), null));
			// The handler is attached before Start so that no message is missed. A ConcurrentQueue
			// accepts enqueues from any thread.
			engine.Log += (sender, args) => log.Enqueue(args.Message);
			// Start and WaitForCompletion run together in one UI-thread call. If WaitForCompletion
			// blocks, the 20-second wait fails the test, and EndInvoke rethrows any exception the
			// call raised.
			IAsyncResult run = host.Form.BeginInvoke(new Action(() => { engine.Start(); engine.WaitForCompletion(); }));
			Assert.True(run.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(20)), "WaitForCompletion did not return");
			host.Form.EndInvoke(run);
			Assert.False(engine.Processing);
			foreach (string connection in new[] { "sgtest_a", "sgtest_b" })
			{
				Assert.Contains("Connecting to " + connection, log);
				Assert.Contains("Changing " + connection + " to alpha", log);
				Assert.Contains("Changing " + connection + " to beta", log);
			}
		}

		[Fact]
		public void ValidateFormatRejectsARuleThatIsNotLogical()
		{
			SmartGridFormat logical = new SmartGridFormat { CellsColumns = new[] { "name" }, Condition = "=", Value = "'apple'" };
			SmartGridFormat arithmetic = new SmartGridFormat { IsSimple = false, CustomRule = "1 + 1" };
			SmartGridFormat missing = new SmartGridFormat { IsSimple = false, CustomRule = "nosuch = 1" };
			SmartGridQuery query = Query("names", "select name from items");
			query.Formats = new[] { logical, arithmetic, missing };
			SmartGridEngine engine = Run(Model(query));
			Assert.True(engine.ValidateFormat(engine.Model.Queries[0].Formats[0]));
			SmartGridFormat checkedFormat = engine.Model.Queries[0].Formats[1];
			Assert.False(engine.ValidateFormat(checkedFormat));
			Assert.Equal("Formatting rule must be a logical expression", checkedFormat.ErrorMessage);
			Assert.False(engine.ValidateFormat(engine.Model.Queries[0].Formats[2]));
			Assert.Contains("No column named nosuch", engine.Model.Queries[0].Formats[2].ErrorMessage);
		}

		/// <summary>
		/// Its Value property returns null, so it stands for a provider value that wraps a null.
		/// </summary>
		private class NullValue
		{
			public object Value { get { return null; } }
		}

		[Fact]
		public void ProviderValueHoldingNullBecomesDBNull()
		{
			// Assert.Same requires the very DBNull.Value instance, not merely an equal object.
			Assert.Same(DBNull.Value, Global.ConvertToSystemObject(new NullValue()));
		}
	}
}
