/*
 * Window base for custom chrome. Three static routed commands are bound on each instance to close,
 * minimise and toggle maximise. Named rectangles in the template become resize handles. Resizing
 * runs in order: Resize_Begin sets the shared _isResizing flag and captures the mouse, Resize
 * moves an edge on each MouseMove while the flag is set, and Resize_End clears the flag. DragMove
 * checks the same flag, so a window drag cannot start during a resize.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Shapes;

namespace GirlFriendDeck.Controls
{
    public class GFMainWindow : Window
    {
        /// <summary>
        /// The commands are static and are created once in the static constructor, so template
        /// buttons can refer to them.
        /// </summary>
        public static RoutedUICommand WindowClose;
        public static RoutedUICommand Minimum;
        public static RoutedUICommand Maximum;
        static GFMainWindow()
        {
            WindowClose = new RoutedUICommand(
                "Windowを閉じます",
                "WindowClose",
                typeof(GFMainWindow));

            Minimum = new RoutedUICommand(
                "Windowを閉じます",
                "Minimum",
                typeof(GFMainWindow));

            Maximum = new RoutedUICommand(
                "Windowを閉じます",
                "Maximum",
                typeof(GFMainWindow));

            // This makes WPF look up the default style keyed by this type, which is where the
            // chrome template comes from.
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(GFMainWindow),
                new FrameworkPropertyMetadata(typeof(GFMainWindow)));
        }

        public GFMainWindow()
        {
            // The bindings are added per instance so that invoking a command with this window as
            // target reaches the static handlers below. Each handler then acts on whatever Window
            // the target is.
            var cbClose = new CommandBinding(WindowClose, ExcecuteClose);
            this.CommandBindings.Add(cbClose);

            var cbMinimum = new CommandBinding(Minimum, ExcecuteMinimum);
            this.CommandBindings.Add(cbMinimum);

            var cbMaximum = new CommandBinding(Maximum, ExcecuteMaximum);
            this.CommandBindings.Add(cbMaximum);
        }
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // All nine names are tried, including Rectangle_MiddleCenter. A name missing from the
            // template is skipped, so a template can supply any subset of handles.
            string[] upDownMode = { "Top", "Middle", "Bottom", };
            string[] leftRightMode = { "Left", "Center", "Right", };
            foreach (var umode in upDownMode)
            {
                foreach (var lrmode in leftRightMode)
                {
                    // For example, this builds "Rectangle_TopLeft". Resize later lowercases the
                    // element's Name to "rectangle_topleft", which contains both "top" and "left",
                    // so one corner moves two edges.
                    var name = "Rectangle_" + umode + lrmode;
                    var rectangle = this.Template.FindName(name, this) as Rectangle;

                    if (rectangle != null)
                    {
                        rectangle.MouseLeftButtonDown += Resize_Begin;
                        rectangle.MouseLeftButtonUp += Resize_End;
                        rectangle.MouseMove += Resize;
                    }
                }
            }
        }

        private static void ExcecuteClose(object target, ExecutedRoutedEventArgs args)
        {
            var window = target as Window;

            if (window != null)
                window.Close();
        }
        private static void ExcecuteMinimum(object target, ExecutedRoutedEventArgs args)
        {
            var window = target as Window;

            if (window != null)
                window.WindowState = WindowState.Minimized;
        }
        private static void ExcecuteMaximum(object target, ExecutedRoutedEventArgs args)
        {
            var window = target as Window;

            if (window != null)
                ChangeWindowMaximum(window);
        }
        /// <summary>
        /// Any state other than Maximized, including Minimized, switches to Maximized; only
        /// Maximized goes back to Normal.
        /// </summary>
        protected static void ChangeWindowMaximum(Window w)
        {
            if (w.WindowState != WindowState.Maximized)
                w.WindowState = WindowState.Maximized;
            else
                w.WindowState = WindowState.Normal;
        }
        /// <summary>
        /// The flag is shared by the three resize handlers and DragMove.
        /// </summary>
        private bool _isResizing = false;
        private const double RESIZE_MARGIN = 30;
        private const double CURSOR_OFFSET_SMALL = 3;
        private const double CURSOR_OFFSET_LARGE = 5;
        /// <summary>
        /// Capturing the mouse keeps MouseMove coming to this element after the pointer leaves the
        /// thin handle, so the drag keeps tracking.
        /// </summary>
        private void Resize_Begin(object sender, MouseButtonEventArgs e)
        {
            if (sender is Rectangle)
            {
                _isResizing = true;
                ((Rectangle)sender).CaptureMouse();
            }
            else if (sender is ResizeGrip)
            {
                _isResizing = true;
                ((ResizeGrip)sender).CaptureMouse();
            }
        }
        private void Resize_End(object sender, MouseButtonEventArgs e)
        {
            if (sender is Rectangle)
            {
                _isResizing = false;
                ((Rectangle)sender).ReleaseMouseCapture();
            }
            else if (sender is ResizeGrip)
            {
                _isResizing = false;
                ((ResizeGrip)sender).ReleaseMouseCapture();
            }
        }
        private void Resize(object sender, MouseEventArgs e)
        {
            // MouseMove on a handle does nothing unless Resize_Begin has set the flag.
            if (_isResizing)
            {
                #region サイズ
                if (     sender is System.Windows.Shapes.Rectangle
                    ||   sender is ResizeGrip
                    ||   sender is System.Windows.Shapes.Ellipse
                   )
                {
                    // Positions are relative to the window's top-left corner, so x goes negative
                    // when the pointer is left of the window.
                    double x = e.GetPosition(this).X;
                    double y = e.GetPosition(this).Y;

                    double resize_margin = 0;

                    // For an Ellipse sender the name stays empty, so none of the edge branches
                    // below applies.
                    var resizeModeName = string.Empty;

                    if (sender is System.Windows.Shapes.Rectangle)
                    {
                        resizeModeName = ((System.Windows.Shapes.Rectangle)sender).Name.ToLower();
                        resize_margin = RESIZE_MARGIN;
                    }
                    else if (sender is ResizeGrip)
                    {
                        // A ResizeGrip acts as the bottom-right corner.
                        resizeModeName = "bottomright";
                        resize_margin = RESIZE_MARGIN;
                    }

                    if (resizeModeName.Contains("left"))
                    {
                        // The adjusted x is how far the left edge should move. With the pointer at
                        // x = 10, x becomes 10 - 3 - 30 = -23, so Width grows by 23 and Left moves
                        // 23 to the left, which keeps the right edge fixed. A width outside
                        // MinWidth..MaxWidth skips the change entirely instead of clamping it.
                        x = x - CURSOR_OFFSET_SMALL - resize_margin;
                        if (this.Width - x >= this.MinWidth
                            && this.Width - x <= this.MaxWidth
                            )
                        {
                            this.Width = this.Width - x;
                            this.Left = this.Left + x;
                        }
                    }
                    if (resizeModeName.Contains("right"))
                    {
                        // The right edge is set straight from the pointer and clamped. With x =
                        // 500 the width becomes 500 + 5 + 30 = 535.
                        this.Width = Math.Max(this.MinWidth, Math.Min(this.MaxWidth, x + CURSOR_OFFSET_LARGE + resize_margin));
                    }
                    if (resizeModeName.Contains("top"))
                    {
                        // This mirrors the left-edge logic: Height and Top change by the same
                        // amount, and an out-of-range height is ignored rather than clamped.
                        y = y - CURSOR_OFFSET_SMALL - resize_margin;
                        if (this.Height - y >= this.MinHeight
                            && this.Height - y <= this.MaxHeight
                            )
                        {
                            this.Height = this.Height - y;
                            this.Top = this.Top + y;
                        }
                    }
                    if (resizeModeName.Contains("bottom"))
                    {
                        // The bottom edge adds the small offset (3) where the right edge adds the
                        // large one (5). With y = 400 the height is 433 before clamping.
                        this.Height = Math.Max(this.MinHeight, Math.Min(this.MaxHeight, y + CURSOR_OFFSET_SMALL + resize_margin));
                    }
                }
                #endregion
            }
        }
        /// <summary>
        /// This hides Window.DragMove only for calls made through a GFMainWindow-typed reference.
        /// Base DragMove runs until the button is released, so the window shows at 0.6 opacity for
        /// the whole drag and is restored afterwards.
        /// </summary>
        public new void DragMove()
        {
            if (!_isResizing)
            {
                this.Opacity = 0.6;
                base.DragMove();
                this.Opacity = 1;
            }
        }
    }
}
