using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using System.ComponentModel;
using System.Windows.Documents;

namespace GirlFriendDeck.Utilities
{
    public static class DataGridUtility
    {
        /// <summary>
        /// Handler for DataGrid.Sorting. When a column has no direction yet, it gets Ascending; the
        /// grid's own toggle then runs from that state.
        /// </summary>
        public static void DataGridSorting(object sender, DataGridSortingEventArgs e)
        {
            if (!e.Column.SortDirection.HasValue)
            {
                e.Column.SortDirection = ListSortDirection.Ascending;
            }
        }

        /// <summary>
        /// Gets the column from the first row's table. An empty sequence gives null, because there
        /// is no row to reach the table through.
        /// </summary>
        public static DataColumn GetColumn(string name, EnumerableRowCollection<DataRow> rows)
        {
            var enumerator = rows.GetEnumerator();
            if (enumerator.MoveNext())
            {
                return enumerator.Current.Table.Columns[name];
            }

            return null;
        }

        public static void SetDataGrid(DataGrid grid, IEnumerable e)
        {
            grid.InvalidateArrange();
            // The scroll bars stay hidden while the source is swapped and layout runs, then go
            // back to Auto.
            grid.HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;
            grid.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
            grid.ItemsSource = e;
            grid.UpdateLayout();
            grid.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            grid.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
        }

        /// <summary>
        /// Rebinds the grid and keeps its sort. Setting ItemsSource clears the SortDescriptions and
        /// the column direction arrows, so both are recorded first and applied again afterwards.
        /// </summary>
        public static void SetDataGrid(DataGrid grid, IEnumerable e, Action action)
        {
            var clmS = new Dictionary<DataGridColumn,ListSortDirection>();

            var desList = new List<SortDescription>();
            if (grid.Items != null && grid.Items.SortDescriptions != null)
                foreach (var des in grid.Items.SortDescriptions)
                {
                    desList.Add(des);
                }

            foreach (var clm in grid.Columns)
            {
                if (clm.SortDirection.HasValue)
                {
                    clmS.Add(clm, clm.SortDirection.Value);
                }
            }

            // The source is detached before action runs, so the action can change the underlying
            // data without the grid reacting to each change.
            grid.ItemsSource = null;
            action();

            grid.InvalidateArrange();
            grid.HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;
            grid.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;

            grid.ItemsSource = e;

            // The descriptions go back only after the new source is set, because they belong to
            // the new items view.
            desList.ForEach(s =>
            {
                grid.Items.SortDescriptions.Add(s);
            });

            foreach (var clm in clmS)
            {
                clm.Key.SortDirection = clm.Value;
            }

            grid.UpdateLayout();
            grid.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            grid.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
        }
    }
}
