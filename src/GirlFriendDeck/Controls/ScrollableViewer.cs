using System.Windows;
using System.Windows.Controls;

namespace GirlFriendDeck.Controls
{
    /// <summary>
    /// ScrollViewer whose horizontal offset can be driven by an animation.
    /// </summary>
    public sealed class ScrollableViewer : ScrollViewer
    {
        // essential new item here - a dependency property which can control 
        // a scrollViewer and is animatable!
        public static readonly DependencyProperty ScrollableHorizontalOffsetProperty =
            DependencyProperty.Register( "ScrollableHorizontalOffset", typeof(double),
                        typeof(ScrollableViewer),
                        new FrameworkPropertyMetadata(OnHorizontalOffsetWrapperPropertyChanged) );

        // Provide CLR property wrapper for convenience 
        public double ScrollableHorizontalOffset 
        {   get { return (double)GetValue(ScrollableHorizontalOffsetProperty); } 
            set { SetValue(ScrollableHorizontalOffsetProperty, value); } 
        } 

        // Callback for property changes 
        static void OnHorizontalOffsetWrapperPropertyChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e) 
        {   ScrollableViewer scrollViewer = depObj as ScrollableViewer; 
            if (scrollViewer != null) 
                // Make the real call to change the ScrollViewer's viewport based 
                //  on the property that's actually animatable in the wrapper control 
                scrollViewer.ScrollToHorizontalOffset((double)e.NewValue); 
        } 
    }
}
