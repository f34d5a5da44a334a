using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace GirlFriendDeck.Controls
{
    /// <summary>
    /// TabControl with style like plain old Windows app
    /// </summary>
    public class StripTabControl : TabControl
    {
        /// <summary>
        /// Name the control template must give to the header element; without it no header mouse
        /// events are raised.
        /// </summary>
        private const string PART_HEADER = "PART_Header";

        #region Dependency Properties

        #region StripBrush

        /// <summary>
        /// Defaults to Aqua until a tab is selected, after which it follows that tab's
        /// SelectedBrush.
        /// </summary>
        public static readonly DependencyProperty StripBrushProperty =
            DependencyProperty.Register("StripBrush",
                                        typeof (Brush),
                                        typeof (StripTabControl),
                                        new FrameworkPropertyMetadata(Brushes.Aqua));

        public Brush StripBrush
        {
            get { return (Brush) GetValue(StripBrushProperty); }
            set { SetValue(StripBrushProperty, value); }
        }

        #endregion

        #endregion
        #region Custom Events

        #region HeaderMouseLeftButtonDown Event

        // Create a custom routed event by first registering a RoutedEventID
        public static readonly RoutedEvent HeaderMouseLeftButtonDownEvent =
            EventManager.RegisterRoutedEvent(
                "HeaderMouseLeftButtonDownEvent",
                RoutingStrategy.Direct,
                typeof (MouseButtonEventHandler),
                typeof (StripTabControl));

        // Provide CLR accessors for the event
        public event MouseButtonEventHandler HeaderMouseLeftButtonDown
        {
            add { AddHandler(HeaderMouseLeftButtonDownEvent, value); }
            remove { RemoveHandler(HeaderMouseLeftButtonDownEvent, value); }
        }

        // This method raises the HeaderMouseLeftButtonDown event
        protected void OnHeaderMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            RaiseEvent(e);
        }


        #endregion
        #region HeaderMouseDoubleClick Event

        // Create a custom routed event by first registering a RoutedEventID
        public static readonly RoutedEvent HeaderMouseDoubleClickEvent =
            EventManager.RegisterRoutedEvent(
                "HeaderMouseDoubleClickEvent",
                RoutingStrategy.Direct,
                typeof (MouseButtonEventHandler),
                typeof (StripTabControl));

        // Provide CLR accessors for the event
        public event MouseButtonEventHandler HeaderMouseDoubleClick
        {
            add { AddHandler(HeaderMouseDoubleClickEvent, value); }
            remove { RemoveHandler(HeaderMouseDoubleClickEvent, value); }
        }

        // This method raises the HeaderMouseDoubleClick event
        protected void OnHeaderMouseDoubleClick(MouseButtonEventArgs e)
        {
            RaiseEvent(e);
        }


        #endregion

        #endregion


        /// <summary>
        /// Changes the header strip selected brush when tab changed
        /// </summary>
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            // AddedItems is empty when the selection is cleared; the strip then keeps the last
            // brush.
            if (e.AddedItems != null
                && e.AddedItems.Count > 0)
            {
                // The cast throws if an item is not a StripTabItem, so every tab must be one.
                var selectedTab = (StripTabItem)e.AddedItems[0];
                StripBrush = selectedTab.SelectedBrush;
            }

            // The brush is set before the base call, so SelectionChanged handlers already see the
            // new strip colour.
            base.OnSelectionChanged(e);
        }


        /// <summary>
        /// Register for the header mouse down event
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // A template without PART_Header is tolerated; header events are then never raised.
            var header = Template.FindName(PART_HEADER, this) as FrameworkElement;
            if (header != null)
            {
                header.MouseLeftButtonDown += header_MouseLeftButtonDown;
            }
        }

        /// <summary>
        /// Could't get the TabPanel.MouseLeftButtonDown event to fire, so it's done here
        /// </summary>
        private static void header_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The handler is static, so the owning control is found through the clicked element's
            // TemplatedParent; this assumes e.Source is an element from this control's template.
            var stripTabControl = (StripTabControl)((FrameworkElement)e.Source).TemplatedParent;
            // The second press of a double click also arrives here with ClickCount 2, after the
            // first press was already raised as a single click.
            if (e.ClickCount == 2)
            {
                var newEventArgs =
                    new MouseButtonEventArgs(e.MouseDevice, e.Timestamp, e.ChangedButton, e.StylusDevice);
                // The double-click event is raised by giving the event args the double-click
                // RoutedEvent; RaiseEvent uses that, not the method name.
                newEventArgs.RoutedEvent = StripTabControl.HeaderMouseDoubleClickEvent;
                // Source is set to the tab control so handlers see the control rather than the
                // header element.
                newEventArgs.Source = stripTabControl;
                stripTabControl.OnHeaderMouseLeftButtonDown(newEventArgs);
                // Marking the original event handled stops it routing further up the tree.
                e.Handled = true;
            }
            else
            {
                var newEventArgs =
                    new MouseButtonEventArgs(e.MouseDevice, e.Timestamp, e.ChangedButton, e.StylusDevice);
                newEventArgs.RoutedEvent = StripTabControl.HeaderMouseLeftButtonDownEvent;
                newEventArgs.Source = stripTabControl;
                stripTabControl.OnHeaderMouseLeftButtonDown(newEventArgs);
                e.Handled = true;
            }
        }
    }
}
