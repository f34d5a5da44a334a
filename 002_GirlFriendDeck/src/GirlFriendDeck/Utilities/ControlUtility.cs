using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using GirlFriendCommon;

namespace GirlFriendDeck.Utilities
{
    public static class ControlUtility
    {
        /// <summary>
        /// GridのSelectedItemの行を取得する
        /// </summary>
        public static T GetRowByItem<T>(object item) where T : class
        {
            // Returns the item directly when it already is a T; a DataGrid bound to a DataView
            // instead yields DataRowView items.
            var row = item as T;
            if (row != null)
                return row;

            var rowV = item as System.Data.DataRowView;
            if (rowV != null)
                return rowV.Row as T;

            // Reached only when the item is neither a T nor a DataRowView, so this returns null.
            return row;
        }

        public static bool ContainsChild<T>(Panel parent) where T : UIElement
        {
            foreach (var item in parent.Children)
            {
                var child = item as T;
                if (child != null)
                    return true;
            }
            return false;
        }

        public static FrameworkElement GetParent(FrameworkElement ui, FrameworkElement parent)
        {
            // Walks up the logical tree until it finds the direct child of parent; returns null if
            // parent is never reached.
            while (true)
            {
                if (ui == null)
                    return null;

                if (ui.Parent == parent)
                    return ui;

                ui = ui.Parent as FrameworkElement;
            }
        }

        public static T GetParent<T>(FrameworkElement element) where T : FrameworkElement
        {
            while (true)
            {
                // Prefers the visual parent and falls back to the logical parent, so elements
                // outside the visual tree (for example inside popups) can still be walked.
                var parent = VisualTreeHelper.GetParent(element) as FrameworkElement;
                if (parent == null)
                {
                    if (element.Parent == null)
                        return null;
                    else
                        parent = element.Parent as FrameworkElement;
                }
                var t = parent as T;
                if (t != null) return t;

                element = parent;
            }
        }

        /// <summary>
        /// Collects matching ContentControls in visual-tree order. Recursion stops at a match, so a
        /// T nested inside another T is not returned.
        /// </summary>
        public static List<T> GetChilds<T>(Visual element) where T : ContentControl
        {
            var ret = new List<T>();

            int count = VisualTreeHelper.GetChildrenCount(element);

            if (count > 0)
            {
                for (var i = 0; i < count; i++)
                {
                    // Non-Visual children (such as Visual3D) become null here; the recursive call
                    // would then fail on a null element.
                    var ele = VisualTreeHelper.GetChild(element, i) as Visual;
                    var t = ele as T;
                    if (t != null)
                    {
                        ret.Add(t);
                    }
                    else
                    {
                        var childs = GetChilds<T>(ele);
                        ret.AddRange(childs);
                    }
                }
            }
            return ret;
        }

        public static T GetChild<T>(Panel parent) where T : class
        {
            foreach (var item in parent.Children)
            {
                var child = item as T;
                if (child != null)
                    return child;
            }
            return null;
        }

        public static void RemoveChild<T>(Panel parent) where T : UIElement
        {
            // Removes only the first child of type T. The immediate return matters because
            // Children must not change while it is being enumerated.
            foreach (var item in parent.Children)
            {
                var child = item as T;
                if (child != null)
                {
                    parent.Children.Remove(child);
                    return;
                }
            }
        }

        public static void RemoveChild<T>(Panel parent, Action<T> action) where T : UIElement
        {
            foreach (var item in parent.Children)
            {
                var child = item as T;
                if (child != null)
                {
                    // The action runs before removal, while the child is still attached to the
                    // panel.
                    action(child);
                    parent.Children.Remove(child);
                    return;
                }
            }
        }

        /// <summary>
        /// Binds the enum values as keys and their names as display text. Duplicate enum values
        /// throw on Add, because the dictionary keys must be unique.
        /// </summary>
        public static void SetComboBox<T>(ComboBox comboBox, SortOrder order = SortOrder.None)
        {
            var names = Enum.GetNames(typeof(T));
            var values = Enum.GetValues(typeof(T));
            var list = new Dictionary<T, string>();

            for (var i = 0; i < names.Length; i++)
            {
                list.Add((T)values.GetValue(i), names[i]);
            }

            comboBox.SelectedValuePath = "Key";
            comboBox.DisplayMemberPath = "Value";
            switch (order)
            {
                // Sorts by the underlying enum value, not by name.
                case SortOrder.Ascending:
                    comboBox.ItemsSource = list.OrderBy(v => v.Key);
                    break;
                case SortOrder.Descending:
                    comboBox.ItemsSource = list.OrderByDescending(v => v.Key);
                    break;
                case SortOrder.None:
                    // Shows the enum's declaration order, as returned by GetValues.
                    comboBox.ItemsSource = list;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Keys and display text are both the enum names. With isEmpty, an empty entry goes first
        /// so that "no selection" can be chosen.
        /// </summary>
        public static void SetComboBoxString<T>(ComboBox comboBox, bool isEmpty = false)
        {
            var names = Enum.GetNames(typeof(T));
            var list = new Dictionary<string, string>();
            if (isEmpty)
            {
                list.Add(string.Empty, string.Empty);
            }
            for (var i = 0; i < names.Length; i++)
            {
                list.Add(names[i], names[i]);
            }

            comboBox.SelectedValuePath = "Key";
            comboBox.DisplayMemberPath = "Value";
            comboBox.ItemsSource = list;
        }
    }
}
