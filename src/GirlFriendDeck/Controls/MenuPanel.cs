/*
 * An items control whose menu width opens and closes by animation. The static constructor
 * registers MenuSize (default 120) and IsOpened, and sets this type as the default style key.
 * OnApplyTemplate finds the template's outer part, sets its width right away to MenuSize or 0
 * depending on IsOpened, and builds a MoveAnimation on its Width. After that, each change of
 * IsOpened animates the width from its current rendered width.
 */
using System.Windows;
using System.Windows.Controls;

namespace GirlFriendDeck.Controls
{
    public sealed class MenuPanel : ItemsControl
    {
        public static readonly DependencyProperty MenuSizeProperty;
        public static readonly DependencyProperty IsOpenedProperty;

        private const string InnerTemplateName = "PART_Inner";
        private const string OuterTemplateName = "PART_Outer";

        static MenuPanel()
        {
            MenuSizeProperty = DependencyProperty.Register("MenuSize", typeof(double), typeof(MenuPanel),
                new PropertyMetadata(120.0));
            IsOpenedProperty = DependencyProperty.Register("IsOpened", typeof(bool), typeof(MenuPanel),
                new PropertyMetadata(false, IsOpenedPropertyChangedCallback));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MenuPanel),
                new FrameworkPropertyMetadata(typeof(MenuPanel)));
        }

        public double MenuSize
        {
            get => (double)GetValue(MenuSizeProperty);
            set => SetValue(MenuSizeProperty, value);
        }

        public bool IsOpened
        {
            get => (bool)GetValue(IsOpenedProperty);
            set => SetValue(IsOpenedProperty, value);
        }

        private static void IsOpenedPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var panel = d as MenuPanel;
            // Until the template has been applied there is no animation, so a change only stores
            // the value. OnApplyTemplate later reads it to set the starting width.
            if (panel?.expand == null)
            {
                return;
            }
            if ((bool)e.NewValue)
            {
                // Starting from ActualWidth rather than a fixed value means a toggle mid-animation
                // continues from the width shown now.
                panel.expand.Move(panel.OuterPanel.ActualWidth, panel.MenuSize);
            }
            else
            {
                panel.expand.Move(panel.OuterPanel.ActualWidth, 0);
            }
        }

        private MoveAnimation<double> expand;

        private FrameworkElement InnerPanel { get; set; }

        private FrameworkElement OuterPanel { get; set; }

        private static ResourceKey _menuStyleKey;

        /// <summary>
        /// The key is created on first read and then cached, giving one ComponentResourceKey tied
        /// to this type for a menu style.
        /// </summary>
        public static ResourceKey MenuStyleKey => _menuStyleKey ?? (_menuStyleKey = new ComponentResourceKey(typeof(MenuPanel), "MenuStyleKey"));

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            InnerPanel = GetTemplateChild(InnerTemplateName) as FrameworkElement;
            OuterPanel = GetTemplateChild(OuterTemplateName) as FrameworkElement;

            if (IsOpened)
            {
                // The width is set directly, without animation, so the first layout already shows
                // the open or closed state.
                OuterPanel.Width = MenuSize;
            }
            else
            {
                OuterPanel.Width = 0;
            }
            expand = new MoveAnimation<double>(OuterPanel, WidthProperty);
        }
    }
}
