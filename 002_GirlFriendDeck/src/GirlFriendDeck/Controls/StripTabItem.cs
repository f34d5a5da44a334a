using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GirlFriendDeck.Controls
{
    /// <summary>
    /// TabItem with style like plain old Windows app
    /// </summary>
    public class StripTabItem : TabItem
    {
        #region Dependency Properties

        #region SelectedBrush

        /// <summary>
        /// Each tab carries its own colour; the tab control copies it to its strip when the tab is
        /// selected.
        /// </summary>
        public static readonly DependencyProperty SelectedBrushProperty =
            DependencyProperty.Register("SelectedBrush",
                                        typeof (Brush),
                                        typeof (StripTabItem),
                                        new FrameworkPropertyMetadata(Brushes.Aqua));

        public Brush SelectedBrush
        {
            get { return (Brush) GetValue(SelectedBrushProperty); }
            set { SetValue(SelectedBrushProperty, value); }
        }

        #endregion
        #endregion
    }
}
