/*
 * Container that ScrollPanelControl creates for each item that is not already one: headered
 * content with its own default style and a plain IsSelected auto-property, not a dependency
 * property.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace GirlFriendDeck.Controls
{
    public sealed class ScrollPanelItem : HeaderedContentControl
    {
        #region Constructors

        static ScrollPanelItem()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ScrollPanelItem), new FrameworkPropertyMetadata(typeof(ScrollPanelItem)));
        }

        #endregion

        #region public properties

        [Category("Appearance")]
        [Bindable(true)]
        public bool IsSelected { get; set; }

        #endregion
    }
}
