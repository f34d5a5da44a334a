/*
 * A ComboBox whose template contains a search TextBox. While the dropdown is open, typing replaces
 * ItemsSource with a DataView that SearchUtility.SearchText filters from the rows of the original
 * view's table, and an empty text restores the original view. Closing the dropdown clears the text
 * and restores the original view while keeping SelectedValue. The original view is captured each
 * time the dropdown opens, so filtering needs a DataView ItemsSource and an open first. isEvent
 * suppresses filtering during that restore, and IsSelection marks selection changes as handled
 * while it is false.
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GirlFriendDeck.Utilities;
using System.Linq;



namespace GirlFriendDeck.Controls
{
    [StyleTypedProperty(Property = "ItemContainerStyle", StyleTargetType = typeof(ComboBoxItem))]
    [TemplatePart(Name = SearchextBoxTemplateName, Type = typeof(TextBox))]
    [TemplatePart(Name = PopupTemplateName, Type = typeof(System.Windows.Controls.Primitives.Popup))]
    [Localizability (LocalizationCategory.ComboBox)]
    public class SearchComboBox : ComboBox
    {
        #region fields

        private const string SearchextBoxTemplateName = "PART_SearchTextBox";
        private const string PopupTemplateName = "PART_Popup";
        private bool isEvent = true;
        private TextBox _SearchTextBoxSite;
        private System.Windows.Controls.Primitives.Popup _dropDownPopup;
        private DataView _dataView;

        #endregion

        #region Constructors
        static SearchComboBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SearchComboBox), new FrameworkPropertyMetadata(typeof(SearchComboBox)));
        }
        public SearchComboBox()
        {
            Initialize();
        }

        #endregion

        #region Methods
        private void Initialize()
        {
            this.DropDownClosed += SearchComboBox_DropDownClosed;
            this.DropDownOpened += SearchComboBox_DropDownOpened;
            this.SelectionChanged += SearchComboBox_SelectionChanged;


            // Turns off the built-in prefix jump to matching items, so typing in the search box
            // does not move the selection.
            this.IsTextSearchEnabled = false;
        }

        void SearchComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Marking the event handled here affects only the handlers that run after this one on
            // the routed SelectionChanged event.
            if (!isEvent)
            {
                e.Handled = true;
                
            }
            if (!this.IsSelection)
            {
                e.Handled = true;
            }



        }

        void SearchComboBox_DropDownOpened(object sender, EventArgs e)
        {
            _dataView = this.ItemsSource as DataView;
            this.IsSelection = true;

        }

        void SearchComboBox_DropDownClosed(object sender, EventArgs e)
        {
            // isEvent is cleared so that emptying the text does not run a filter. SelectedValue is
            // saved before ItemsSource is swapped back and then reapplied, so the choice made in
            // the filtered list survives on the full view.
            isEvent = false;
            this.IsSelection = false;
            object tempSelect= this.SelectedValue;
            this.SearchTextBoxSite.Text = string.Empty;
            this.ItemsSource = _dataView;
            this.SelectedValue = tempSelect;
            isEvent = true;
        }



        protected override void OnKeyDown(KeyEventArgs e)
        {
            // While the search box has focus, the ComboBox's own key handling is skipped, so keys
            // such as the arrow keys do not change the selection.
            if (!this.SearchTextBoxSite.IsFocused)
            {
                base.OnKeyDown(e);
            }


        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            SearchTextBoxSite = this.GetTemplateChild(SearchextBoxTemplateName) as TextBox;
            _dropDownPopup = this.GetTemplateChild(PopupTemplateName) as System.Windows.Controls.Primitives.Popup;
            if (SearchTextBoxSite != null)
            {
                SearchTextBoxSite.TextChanged += OnSearchTextBoxTextChanged;
                SearchTextBoxSite.PreviewMouseLeftButtonDown +=SearchTextBoxSite_PreviewMouseLeftButtonDown;
            }

        }

         void SearchTextBoxSite_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Uses reflection to set ComboBox's non-public HasMouseEnteredItemsHost to false when
            // the search box is clicked. If that property is not found, nothing happens.
            PropertyInfo info = typeof(ComboBox).GetProperty("HasMouseEnteredItemsHost", BindingFlags.Instance | BindingFlags.NonPublic);
            if (info != null)
            {
                info.SetValue(this, false, null);

            }
        }


        private void OnSearchTextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            if (isEvent)
            {
                // IsSelection stays false while ItemsSource is swapped, so selection changes
                // caused by the swap are marked handled. Afterwards, focus returns to the search
                // box and the caret moves to the end of the text.
                this.IsSelection = false;

                if (SearchTextBoxSite.Text.Length == 0)
                {
                    ItemsSource = _dataView;
                }
                else
                {
                    ItemsSource = 
                        SearchUtility.SearchText(this.SearchTextBoxSite.Text, _dataView.Table.AsEnumerable()).AsDataView();
                }
                
                this.SearchTextBoxSite.Focus();
                this.SearchTextBoxSite.SelectionStart = this.SearchTextBoxSite.Text.Length;
                this.IsSelection = true;
            }
        }

        #endregion

        #region Properies

        internal TextBox SearchTextBoxSite
        {
            get { return _SearchTextBoxSite; }
            set { _SearchTextBoxSite = value; }
        }

        public bool IsSelection
        {
            get;
            private set;
        }

        #endregion
    }
}
