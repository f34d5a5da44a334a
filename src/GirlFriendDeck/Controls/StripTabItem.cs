/*
 * Tab item with a SelectedBrush dependency property, defaulting to Aqua. StripTabControl copies
 * this brush into its StripBrush whenever this item becomes selected.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GirlFriendDeck.Controls
{
    public class StripTabItem : TabItem
    {
        public static readonly DependencyProperty SelectedBrushProperty =
            DependencyProperty.Register("SelectedBrush", typeof(Brush), typeof(StripTabItem),
                                        new FrameworkPropertyMetadata(Brushes.Aqua));
        public Brush SelectedBrush
        {
            get { return (Brush)GetValue(SelectedBrushProperty); }
            set { SetValue(SelectedBrushProperty, value); }
        }
    }
}
