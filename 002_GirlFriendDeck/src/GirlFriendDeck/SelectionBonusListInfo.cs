using System;
using System.Windows;

namespace GirlFriendDeck
{
    /// <summary>
    /// Derives from DependencyObject so that IsBonusSelected can raise change notifications for
    /// bindings; Name is a plain property and raises none.
    /// </summary>
    public sealed class SelectionBonusListInfo : DependencyObject
    {
        public String Name { get; set; }
        public Boolean IsBonusSelected
        {
            get { return (Boolean)GetValue(IsBonusSelectedProperty); }
            set { SetValue(IsBonusSelectedProperty, value); }
        }

        public static readonly DependencyProperty IsBonusSelectedProperty =
            DependencyProperty.Register("IsBonusSelected", typeof(Boolean), typeof(SelectionBonusListInfo), new PropertyMetadata(false));

    }
}
