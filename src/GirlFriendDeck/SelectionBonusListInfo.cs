/*
 * Pairs a bonus Name with an IsBonusSelected flag stored as a WPF dependency property that
 * defaults to false, so bindings see changes to it.
 */
using System.Windows;

namespace GirlFriendDeck
{
	public sealed class SelectionBonusListInfo : DependencyObject
	{
		public string Name { get; set; }

		public static DependencyProperty IsBonusSelectedProperty = DependencyProperty.Register(
			"IsBonusSelected",
			typeof(bool),
			typeof(SelectionBonusListInfo),
			new PropertyMetadata(false));

		public bool IsBonusSelected
		{
			get { return (bool)GetValue(IsBonusSelectedProperty); }
			set { SetValue(IsBonusSelectedProperty, value); }
		}
	}
}
