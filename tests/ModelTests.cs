/*
 * Checks that a model written with SoapFormatter to a temporary file loads back through
 * SmartGridModel.LoadModel with every part intact. The model sets a preview image, one connection
 * with two schemas and one query with grouping, hidden columns, a version and a custom format. The
 * asserts cover the stored values and the strings that ToString, QueryDescription and
 * AlarmDescription build from them.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Soap;
using Torritix.Toad.SmartGrid.Model;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Runs in the host collection, so it never overlaps the form tests.
	/// </summary>
	[Collection("host")]
	public class ModelTests
	{
		[Fact]
		public void SavedModelLoadsWithAllItsParts()
		{
			Bitmap preview = new Bitmap(20, 10);
			// One red pixel at (3, 4) is compared after loading to prove the image data survived,
			// not just its size.
			preview.SetPixel(3, 4, Color.Red);
			SmartGridModel model = new SmartGridModel
			{
				IsFullyQualified = true,
				Preview = preview,
				Connections = new[] { new SmartGridConnection { ConnectionIdentifier = "one", Schemas = new[] { "a", "b" } } },
				Queries = new[]
				{
					new SmartGridQuery
					{
						Name = "q", Grouping = new[] { "kind" }, HideColumns = new[] { "id" },
						Versions = new[] { new SmartGridVersion { VersionConnectionType = "PostgreSQL", VersionMinimumVersion = new Version(9, 6), VersionQuery = "select 1", VersionQueryEvaluation = "column = 1", Query = "select 2" } },
						Formats = new[] { new SmartGridFormat { IsSimple = false, CustomRule = "column > 1", BackgroundColor = Color.Red, Severity = SmartGridSeverity.Warning, Message = "m", FormatColumns = new[] { "n" } } }
					}
				}
			};
			string file = Path.GetTempFileName();
			// The model is written with SoapFormatter directly, so LoadModel must read that format
			// back.
			using (Stream stream = File.Create(file)) new SoapFormatter().Serialize(stream, model);

			SmartGridModel loaded = SmartGridModel.LoadModel(file);

			Assert.True(loaded.IsFullyQualified);
			// A connection's text is its schema count in brackets followed by the schemas, joined
			// with commas.
			Assert.Equal("(2) a, b", loaded.Connections[0].ToString());
			Assert.Equal("one", loaded.Connections[0].ConnectionIdentifier);
			SmartGridQuery query = loaded.Queries[0];
			Assert.Equal(new[] { "kind" }, query.Grouping);
			Assert.Equal(new[] { "id" }, query.HideColumns);
			// A version's text joins connection type, minimum version and "Custom:" with its
			// VersionQuery.
			Assert.Equal("PostgreSQL 9.6 Custom: select 1", query.Versions[0].ToString());
			Assert.Equal("column = 1", query.Versions[0].VersionQueryEvaluation);
			// QueryDescription gives the version's Query, not its VersionQuery.
			Assert.Equal("select 2", query.QueryDescription());
			SmartGridFormat format = query.Formats[0];
			Assert.False(format.IsSimple);
			Assert.Equal("column > 1", format.FormatEvaluator);
			// Colors are compared by ARGB value, because Color equality also compares whether the
			// color is named.
			Assert.Equal(Color.Red.ToArgb(), format.BackgroundColor.ToArgb());
			Assert.Equal(SmartGridSeverity.Warning, format.Severity);
			// AlarmDescription here returns the format's message.
			Assert.Equal("m", query.AlarmDescription());
			Assert.Equal(Color.Red.ToArgb(), ((Bitmap)loaded.Preview).GetPixel(3, 4).ToArgb());
		}
	}
}
