/*
 * Helpers for WPF element trees and combo boxes: they unwrap list items that may be DataRowView
 * rows, walk up logical or visual parents to find an ancestor, collect descendants of a given
 * control type, find or remove the first child of a type in a Panel, and fill a ComboBox from an
 * enum as key/value pairs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using GirlFriendCommon;

namespace GirlFriendDeck.Utilities
{
	public static class ControlUtility
	{
		#region Methods (10) 

		// Public Methods (10) 

		public static T GetRowByItem<T>( this Object item ) where T : class {
			// A direct cast wins first; otherwise a DataRowView yields its Row cast to T, and any
			// other item yields null.
			var value = item as T;
			if( value != null ) {
				return value;
			}
			var rowView = item as DataRowView;
			return rowView == null ? value : rowView.Row as T;
		}

		public static Boolean ContainsChild<T>( Panel parent ) where T : UIElement {
			return parent.Children.Cast<object>( ).Select( child => child as T ).Any( uie => uie != null );
		}

		/// <summary>
		/// Walks the logical Parent chain and returns the element whose Parent is the given parent,
		/// i.e. the direct child of parent containing ui (for ui inside a Border inside parent, the
		/// Border); null if the chain ends first.
		/// </summary>
		public static FrameworkElement GetParent( FrameworkElement ui, FrameworkElement parent ) {
			for( ; ; ) {
				if( ui == null ) {
					return null;
				}
				if( ui.Parent == parent ) {
					return ui;
				}
				ui = ( ui.Parent as FrameworkElement );
			}
		}

		public static T GetParent<T>( this FrameworkElement element ) where T : FrameworkElement {
			for( ; ; ) {
				// The visual parent is preferred; the logical Parent is the fallback when it is
				// null, and default(T) comes back when both are missing. The starting element
				// itself is never tested.
				var parent = VisualTreeHelper.GetParent( element ) as FrameworkElement;
				if( parent == null ) {
					if( element.Parent == null ) {
						return default( T );
					}
					parent = ( element.Parent as FrameworkElement );
				}
				var value = parent as T;
				if( value != null ) {
					return value;
				}
				element = parent;
			}
		}

		/// <summary>
		/// Depth-first in visual child order; a match is not searched further, so a T nested inside
		/// another T is not collected.
		/// </summary>
		public static List<T> GetChilds<T>( this Visual element ) where T : ContentControl {
			var items = new List<T>( );
			var childrenCount = VisualTreeHelper.GetChildrenCount( element );
			if( childrenCount > 0 ) {
				for( var i = 0; i < childrenCount; i++ ) {
					var child = VisualTreeHelper.GetChild( element, i );
					var visual = child as Visual;
					var item = visual as T;
					if( item != null ) {
						items.Add( item );
					}
					else if( visual != null ) {
						var childItems = GetChilds<T>( visual );
						items.AddRange( childItems );
					}
				}
			}
			return items;
		}

		/// <summary>
		/// Returns the first child of type T, or null when none matches.
		/// </summary>
		public static T GetChild<T>( Panel parent ) where T : class {
			foreach( var child in parent.Children ) {
				var uie = child as UIElement;
				var uiEle = uie as T;
				if( uiEle != null ) {
					return ( uiEle );
				}
			}
			return default( T );
		}

		public static void RemoveChild<T>( Panel parent ) where T : UIElement {
			foreach( var child in parent.Children ) {
				var uie = child as UIElement;
				var uiEle = uie as T;
				if( uiEle != null ) {
					// Only the first match is removed, and the loop stops at once so enumeration
					// does not continue over the changed collection.
					parent.Children.Remove( uiEle );
					break;
				}
			}
		}

		public static void RemoveChild<T>( Panel parent, Action<T> action ) where T : UIElement {
			foreach( var child in parent.Children ) {
				var uie = child as UIElement;
				var uiEle = uie as T;
				if( uiEle != null ) {
					// The action runs while the element is still attached to parent.
					action( uiEle );
					parent.Children.Remove( uiEle );
					break;
				}
			}
		}

		public static void SetComboBox<T>( this ComboBox comboBox, SortOrder order = SortOrder.None ) {
			var names = Enum.GetNames( typeof( T ) );
			var values = Enum.GetValues( typeof( T ) );
			var valueName = new Dictionary<T, string>( );

			for( var i = 0; i < names.Length; i++ ) {
				// Names and values are paired by index; an enum with two names for one value would
				// make Add throw on the duplicate key.
				valueName.Add( (T)values.GetValue( i ), names[ i ] );
			}
			// SelectedValue becomes the enum value and the shown text its name.
			comboBox.SelectedValuePath = "Key";
			comboBox.DisplayMemberPath = "Value";
			switch( order ) {
				case SortOrder.Ascending:
					comboBox.ItemsSource = from v in valueName orderby v.Key select v;
					break;
				case SortOrder.Descending:
					comboBox.ItemsSource = from v in valueName orderby v.Key descending select v;
					break;
				case SortOrder.None:
					comboBox.ItemsSource = valueName;
					break;
			}
		}

		public static void SetComboBoxString<T>( ComboBox comboBox, Boolean isEmpty = false ) {
			var names = Enum.GetNames( typeof( T ) );
			var valueName = new Dictionary<string, string>( );
			// With isEmpty, an empty entry is added first, so choosing it gives an empty string as
			// SelectedValue.
			if( isEmpty ) {
				valueName.Add( String.Empty, String.Empty );
			}

			for( var i = 0; i < names.Length; i++ ) {
				valueName.Add( names[ i ], names[ i ] );
			}
			comboBox.SelectedValuePath = "Key";
			comboBox.DisplayMemberPath = "Value";
			comboBox.ItemsSource = valueName;
		}

		#endregion Methods
	}
}
