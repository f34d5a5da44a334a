/*
 * Helpers for WPF DataGrids: they set a default sort direction, find a DataColumn through a row
 * set, and swap a grid's ItemsSource. Both SetDataGrid overloads hide the scroll bars while the
 * new source is bound and laid out, then set them back to Auto. The three-argument form also saves
 * the grid's sort descriptions and column sort arrows, clears the source, runs the caller's
 * action, and then reapplies the saved sort to the new source.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace GirlFriendDeck.Utilities
{
	public static class DataGridUtility
	{
		// ソートソート
		public static void DataGridSorting( object sender, DataGridSortingEventArgs e )
		{
			// Only a column that has no sort direction yet is set to Ascending; a column that is
			// already sorted keeps its direction.
			if( !e.Column.SortDirection.HasValue ) {
				e.Column.SortDirection = ListSortDirection.Ascending;
			}
		}

		// 名前列を取得
		public static System.Data.DataColumn GetColumn( string name, System.Data.EnumerableRowCollection<System.Data.DataRow> rows )
		{
			// Returns the column from the first row's table, or null when rows is empty.
			foreach( var d in rows ) {
				return d.Table.Columns[name];
			}
			return null;
		}

		public static void SetDataGrid( DataGrid grid, IEnumerable e )
		{
			grid.InvalidateArrange();
			grid.HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;
			grid.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;

			grid.ItemsSource = e;
			grid.UpdateLayout();

			grid.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
			grid.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
		}

		// DataGridのソート状態を記録しつつ操作
		public static void SetDataGrid( DataGrid grid, IEnumerable e, Action action )
		{
			// 情報は切るとき切ってきます。
			var dict = new Dictionary<DataGridColumn, ListSortDirection>();
			var descriptions = new List<SortDescription>();
			// The sort state is copied before ItemsSource is cleared, because a new ItemsSource
			// gets a new view that does not carry the old SortDescriptions or column arrows.
			if( grid.Items != null && grid.Items.SortDescriptions != null ) {
				foreach( var description in grid.Items.SortDescriptions ) {
					descriptions.Add( description );
				}
			}
			foreach( var col in grid.Columns ) {
				if( col.SortDirection.HasValue ) {
					dict.Add( col, col.SortDirection.Value );
				}
			}
			grid.ItemsSource = null;

			action.Invoke();

			grid.InvalidateArrange();
			grid.HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;
			grid.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;

			grid.ItemsSource = e;

			// ソート情報切ったところから戻します。
			descriptions.ForEach( s => grid.Items.SortDescriptions.Add( s ) );
			foreach( var d in dict ) {
				d.Key.SortDirection = d.Value;
			}

			grid.UpdateLayout();

			grid.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
			grid.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
		}
	}
}
