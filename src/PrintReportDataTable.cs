/*
 * Turns a grid view into a DataTable of string columns that becomes the report's DataSource. One
 * pass over the bands, or over the view's own columns when it has no bands, fixes the column order
 * and fills a parallel list of grid columns. The row loop then reads each cell through that list,
 * so table column i always matches columns[i].
 */
using System;
using System.Collections.Generic;
using System.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraReports.UI;
using Torritix.Toad.SmartGrid.Model;

namespace Torritix.Toad.SmartGrid
{
	/// <summary>
	/// A report of the grid as shown: the name as title, each visible column captioned with its
	/// query's band over the column caption, and every row's display text in the view's order.
	/// </summary>
	public class PrintReportDataTable : XtraReport
	{
		public PrintReportDataTable(string name, SmartGridModel model, GridView view)
		{
			DisplayName = name;
			DataTable table = new DataTable(name);
			List<GridColumn> columns = new List<GridColumn>();
			BandedGridView banded = view as BandedGridView;
			if (banded != null && banded.Bands.Count > 0)
			{
				foreach (GridBand band in banded.Bands)
				{
					AddColumns(table, columns, band, band.Caption);
				}
			}
			else
			{
				foreach (GridColumn column in view.Columns)
				{
					if (column.Visible) AddColumn(table, columns, column, string.Empty);
				}
			}
			for (int handle = 0; handle < view.RowCount; handle++)
			{
				DataRow row = table.NewRow();
				for (int i = 0; i < columns.Count; i++)
				{
					// Convert.ToString gives an empty string for a null cell.
					row[i] = Convert.ToString(view.GetRowCellValue(handle, columns[i]));
				}
				table.Rows.Add(row);
			}
			DataSource = table;
		}

		private static void AddColumns(DataTable table, List<GridColumn> columns, GridBand band, string query)
		{
			foreach (BandedGridColumn column in band.Columns)
			{
				if (column.Visible) AddColumn(table, columns, column, query);
			}
			foreach (GridBand child in band.Children)
			{
				// A child band is passed the top band's caption, not its own, so a column two
				// bands deep shows only its outermost band's caption.
				AddColumns(table, columns, child, query);
			}
		}

		private static void AddColumn(DataTable table, List<GridColumn> columns, GridColumn column, string query)
		{
			// The names c0, c1 and so on are positional, so grid columns with the same caption
			// never clash in the table.
			DataColumn dataColumn = table.Columns.Add("c" + table.Columns.Count, typeof(string));
			dataColumn.Caption = string.IsNullOrEmpty(query) ? column.Caption : query + Environment.NewLine + column.Caption;
			columns.Add(column);
		}
	}
}
