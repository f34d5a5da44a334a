/*
 * Shows an element named DialogScreen in the owner window while this window is open, and offers
 * helpers for placement and DataGrid sorting. On Loaded the element is looked up and made visible.
 * On close the stored reference is collapsed, so nothing changes when there is no owner or no such
 * element.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace GirlFriendCommon
{
    public class GFWindowBase : Window
    {
        /// <summary>
        /// Set only on Loaded and read on close. It stays null when there is no owner or no match,
        /// and both visibility helpers then do nothing.
        /// </summary>
        private FrameworkElement dialogScreen;

        private void GetDialogScreen()
        {
            if (Owner != null)
            {
                dialogScreen = Owner.FindName("DialogScreen") as FrameworkElement;
            }
        }

        private void OnDialogScreen()
        {
            if (dialogScreen != null)
            {
                dialogScreen.Visibility = Visibility.Visible;
            }
        }

        private void OffDialogScreen()
        {
            if (dialogScreen != null)
            {
                dialogScreen.Visibility = Visibility.Collapsed;
            }
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // Deferred to Loaded, so an Owner assigned after construction but before the window is
            // shown is still found.
            Loaded += delegate
            {
                GetDialogScreen();
                OnDialogScreen();
            };
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            this.OffDialogScreen();
        }

        protected static void CorrectWindowPosition(Window window)
        {
            if (window.Owner != null)
            {
                window.WindowStartupLocation = WindowStartupLocation.Manual;
                // Centers the window on its owner using the actual sizes. For example, an owner at
                // Left 100 with width 800 and a window 400 wide gives Left 100 + 400 - 200 = 300.
                window.Left = window.Owner.Left + (window.Owner.ActualWidth / 2) - (window.ActualWidth / 2);
                window.Top = window.Owner.Top + (window.Owner.ActualHeight / 2) - (window.ActualHeight / 2);
            }
            if (window.Left < 0)
            {
                window.Left = 0;
            }
            if (window.Top < 0)
            {
                window.WindowStartupLocation = WindowStartupLocation.Manual;
                window.Top = 0;
            }
            // The right and bottom edges are clamped against the primary screen's working area
            // after the left and top clamps.
            var area = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;
            if (area.Width < window.Left + window.ActualWidth)
            {
                window.WindowStartupLocation = WindowStartupLocation.Manual;
                window.Left = area.Width - window.ActualWidth;
            }
            if (area.Height < window.Top + window.ActualHeight)
            {
                window.WindowStartupLocation = WindowStartupLocation.Manual;
                window.Top = area.Height - window.ActualHeight;
            }
        }

        protected void DataGridSorting(object sender, DataGridSortingEventArgs e)
        {
            // For an unsorted column this marks the column Ascending before the grid's own sort
            // runs; the grid's toggle then flips it, so the first click sorts descending.
            if (e.Column.SortDirection == null)
            {
                e.Column.SortDirection = ListSortDirection.Ascending;
            }
        }
    }
}
