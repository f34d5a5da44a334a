/*
 * Tab control that copies the selected StripTabItem's SelectedBrush into its own StripBrush. Left
 * clicks on the template's PART_Header element are re-raised as the control's own header events,
 * with double clicks told apart by ClickCount.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace GirlFriendDeck.Controls
{
    public class StripTabControl : TabControl
    {
        private const string PART_HEADER = "PART_Header";
        /// <summary>
        /// Aqua is the value until a selection copies an item's brush in.
        /// </summary>
        public static readonly DependencyProperty StripBrushProperty =
            DependencyProperty.Register("StripBrush", typeof(Brush), typeof(StripTabControl),
                                        new FrameworkPropertyMetadata(Brushes.Aqua));
        public Brush StripBrush
        {
            get { return (Brush)GetValue(StripBrushProperty); }
            set { SetValue(StripBrushProperty, value); }
        }

        /// <summary>
        /// With Direct routing, only handlers attached to this control receive the event.
        /// </summary>
        public static readonly RoutedEvent HeaderMouseLeftButtonDownEvent =
            EventManager.RegisterRoutedEvent(
                "HeaderMouseLeftButtonDownEvent",
                RoutingStrategy.Direct,
                typeof(MouseButtonEventHandler),
                typeof(StripTabControl)
                );
        public event MouseButtonEventHandler HeaderMouseLeftButtonDown
        {
            add { AddHandler(HeaderMouseLeftButtonDownEvent, value); }
            remove { RemoveHandler(HeaderMouseLeftButtonDownEvent, value); }
        }
        protected void OnHeaderMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            RaiseEvent(e);
        }

        public static readonly RoutedEvent HeaderMouseDoubleClickEvent =
            EventManager.RegisterRoutedEvent(
                "HeaderMouseDoubleClickEvent",
                RoutingStrategy.Direct,
                typeof(MouseButtonEventHandler),
                typeof(StripTabControl)
                );
        public event MouseButtonEventHandler HeaderMouseDoubleClick
        {
            add { AddHandler(HeaderMouseDoubleClickEvent, value); }
            remove { RemoveHandler(HeaderMouseDoubleClickEvent, value); }
        }

        protected void OnHeaderMouseDoubleClick(MouseButtonEventArgs e)
        {
            RaiseEvent(e);
        }
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            if (e.AddedItems != null && e.AddedItems.Count > 0)
            {
                // Precondition: the added items must be StripTabItem instances, otherwise this
                // cast throws InvalidCastException. Only the first added item is used.
                var selected = (StripTabItem)e.AddedItems[0];
                StripBrush = selected.SelectedBrush;
            }

            base.OnSelectionChanged(e);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // If the template has no PART_Header, neither header event is ever raised.
            var header = this.Template.FindName(PART_HEADER, this) as FrameworkElement;

            if (header != null)
            {
                header.MouseLeftButtonDown += header_MouseLeftButtonDown;
            }
        }
        /// <summary>
        /// The handler is static and finds the owning control through the TemplatedParent of
        /// e.Source.
        /// </summary>
        private static void header_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var header = e.Source as FrameworkElement;
            var c = (StripTabControl)header.TemplatedParent;

            // The event raised depends only on the RoutedEvent set on the new args, because both
            // On methods just call RaiseEvent. The first click of a double click has already
            // raised HeaderMouseLeftButtonDown.
            if (e.ClickCount == 2)
            {
                var doubleClickEvent = new MouseButtonEventArgs(e.MouseDevice, e.Timestamp, e.ChangedButton, e.StylusDevice);
                doubleClickEvent.RoutedEvent = HeaderMouseDoubleClickEvent;
                doubleClickEvent.Source = c;

                c.OnHeaderMouseLeftButtonDown(doubleClickEvent);
                // Marking the original event handled stops it from bubbling on after it has been
                // re-raised.
                e.Handled = true;
                return;
            }
            else
            {
                var newEvent = new MouseButtonEventArgs(e.MouseDevice, e.Timestamp, e.ChangedButton, e.StylusDevice);
                newEvent.RoutedEvent = HeaderMouseLeftButtonDownEvent;
                newEvent.Source = c;

                c.OnHeaderMouseLeftButtonDown(newEvent);
                e.Handled = true;
            }
        }
    }
}
