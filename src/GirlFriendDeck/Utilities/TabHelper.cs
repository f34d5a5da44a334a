/*
 * Shows, hides and disposes tab panels kept as children of a Panel. CreateOrActive reuses the
 * existing child of type T or builds, initializes and adds a new one; RemoveOrDeactive either
 * detaches or just deactivates it according to its PanelPeriod. The optional callback gets the
 * panel plus true when it is created or removed, false when only activated or deactivated.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using GirlFriendDeck.Panels;

namespace GirlFriendDeck.Utilities
{
	internal static class TabHelper
	{
		#region Methods (6) 

		// Public Methods (2) 

		public static void CreateOrActive<T>( Panel parent, Action<T, Boolean> action = null )
			where T : UIElement, ITabPanel, new( ) {
			var child = ControlUtility.GetChild<T>( parent );
			if( child != null ) {
				Active( action, child );
				return;
			}
			Create<T>( parent, action );
		}

		public static void RemoveOrDeactive<T>( Panel parent, Action<T, Boolean> action = null )
			where T : UIElement, ITabPanel, new( ) {
			var child = ControlUtility.GetChild<T>( parent );
			if( child != null ) {
				// With no matching child, nothing happens.
				switch( child.PanelPeriod ) {
					case TabPanelPeriod.Instant:
						Remove( parent, action, child );
						break;
					case TabPanelPeriod.Removable: {
						// Dividing by 1048576 gives whole MiB without forcing a collection:
						// 50,000,000 bytes is 47, above 40, so removed; 41,943,040 bytes is
						// exactly 40, so only deactivated.
						if( ( GC.GetTotalMemory( false ) / 1048576L ) > 40 ) {
							Remove( parent, action, child );
						}
						else {
							Deactive( action, child );
						}
					}
						break;
					case TabPanelPeriod.Permanent:
						Deactive( action, child );
						break;
				}
				return;
			}
		}

		// Private Methods (4) 

		private static void Create<T>( Panel parent, Action<T, Boolean> careate ) where
			T : UIElement, ITabPanel, new( ) {
			var tp = new T( );
			if( careate != null ) {
				// The callback runs before Initialize and before the panel joins parent.
				careate( tp, true );
			}
			tp.Initialize( );
			parent.Children.Add( tp );
		}

		private static void Active<T>( Action<T, Boolean> active, T tabPanel ) where T : UIElement, ITabPanel,
			new( ) {
			tabPanel.Active( );
			if( active != null ) {
				active( tabPanel, false );
			}
		}

		private static void Remove<T>( Panel parent, Action<T, Boolean> remove, T tabPanel ) where T : UIElement,
			ITabPanel, new( ) {
			// The panel's own Remove and the callback both run while it is still a child of
			// parent.
			tabPanel.Remove( );
			if( remove != null ) {
				remove( tabPanel, true );
			}
			parent.Children.Remove( tabPanel );
		}

		private static void Deactive<T>( Action<T, Boolean> deactive, T tabPanel ) where T : UIElement, ITabPanel,
			new( ) {
			tabPanel.Deactive( );
			if( deactive != null ) {
				deactive( tabPanel, false );
			}
		}

		#endregion Methods
	}
}
