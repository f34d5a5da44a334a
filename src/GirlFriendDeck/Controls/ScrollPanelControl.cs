/*
 * Shows the content of one selected item at a time and slides horizontally between the old and new
 * content when the selection moves from one valid index to another. Selection changes, template
 * application and container generation all lead to UpdateSelectedContent, which copies the
 * selected container's content, header and template into read-only dependency properties for the
 * control template to bind. For a slide, it makes the template's ScrollableViewer visible, hides
 * the main content host and animates the viewer's ScrollableHorizontalOffset across the control's
 * width for 1200 ms. When the storyboard completes, the handler hides the viewer, clears the old
 * and new content and raises ScrollCompleted. The oldContent field and _oldSelectedIndex carry the
 * previous selection from one update to the next.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;

namespace GirlFriendDeck.Controls
{


    /// <summary>
    /// The template is expected to supply the three ContentPresenters named here plus the
    /// PART_ScrView viewer. The slide code and its completion handler use these parts directly, so
    /// any template used with a changing selection needs all of them.
    /// </summary>
    [StyleTypedProperty(Property = "ItemContainerStyle", StyleTargetType = typeof(ScrollPanelItem))]
    [TemplatePart(Name = SelectedContentHostTemplateName, Type = typeof(ContentPresenter))]
    [TemplatePart(Name = SelectedContentHostOldTemplateName, Type = typeof(ContentPresenter))]
    [TemplatePart(Name = SelectedContentHostNewTemplateName, Type = typeof(ContentPresenter))]
    public class ScrollPanelControl : Selector
    {
        #region fields

        /// <summary>
        /// Content of the container that was selected at the last update. The next selection
        /// publishes it as SelectedContentOld, so the slide can show the previous page next to the
        /// new one.
        /// </summary>
        object oldContent = null;

        #endregion

        #region Dependancy Properties

        /// <summary>
        /// Read-write flag with a default of false, kept in a dependency property so the template
        /// can bind to it.
        /// </summary>
        public static readonly DependencyProperty HeaderOverlayProperty =
            DependencyProperty.Register("HeaderOverlay", typeof(bool), typeof(ScrollPanelControl), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Each public read-only property comes from a private key, so only this class can assign
        /// it through the internal or private setters, while bindings can still read it.
        /// </summary>
        private static readonly DependencyPropertyKey SelectedContentHeaderPropertyKey =
            DependencyProperty.RegisterReadOnly("SelectedContentHeader", typeof(object), typeof(ScrollPanelControl), new FrameworkPropertyMetadata(null));
        public static readonly DependencyProperty SelectedContentHeaderProperty = SelectedContentHeaderPropertyKey.DependencyProperty;

        private static readonly DependencyPropertyKey SelectedContentPropertyKey =
            DependencyProperty.RegisterReadOnly("SelectedContent", typeof(object), typeof(ScrollPanelControl), new FrameworkPropertyMetadata(null));
        public static readonly DependencyProperty SelectedContentProperty = SelectedContentPropertyKey.DependencyProperty;

        /// <summary>
        /// SelectedContentOld and SelectedContentNew hold the outgoing and incoming content. They
        /// are set on every selection update that finds a container, and the storyboard completion
        /// handler sets them back to null.
        /// </summary>
        private static readonly DependencyPropertyKey SelectedContentOldPropertyKey =
            DependencyProperty.RegisterReadOnly("SelectedContentOld", typeof(object), typeof(ScrollPanelControl), new FrameworkPropertyMetadata(null));
        public static readonly DependencyProperty SelectedContentOldProperty = SelectedContentOldPropertyKey.DependencyProperty;

        private static readonly DependencyPropertyKey SelectedContentNewPropertyKey =
            DependencyProperty.RegisterReadOnly("SelectedContentNew", typeof(object), typeof(ScrollPanelControl), new FrameworkPropertyMetadata(null));
        public static readonly DependencyProperty SelectedContentNewProperty = SelectedContentNewPropertyKey.DependencyProperty;

        /// <summary>
        /// This is the template that is actually used for the selected content. It is the selected
        /// item's own template or selector, or the control-level ContentTemplate and
        /// ContentTemplateSelector when the item has neither.
        /// </summary>
        private static readonly DependencyPropertyKey SelectedContentTemplatePropertyKey =
            DependencyProperty.RegisterReadOnly("SelectedContentTemplate",
                                                typeof(DataTemplate),
                                                typeof(ScrollPanelControl),
                                                new FrameworkPropertyMetadata((DataTemplate)null));
        public static readonly DependencyProperty SelectedContentTemplateProperty = SelectedContentTemplatePropertyKey.DependencyProperty;

        private static readonly DependencyPropertyKey SelectedContentTemplateSelectorPropertyKey =
            DependencyProperty.RegisterReadOnly("SelectedContentTemplateSelector",
                                                typeof(DataTemplateSelector),
                                                typeof(ScrollPanelControl),
                                                new FrameworkPropertyMetadata(null));
        public static readonly DependencyProperty SelectedContentTemplateSelectorProperty = SelectedContentTemplateSelectorPropertyKey.DependencyProperty;

        /// <summary>
        /// These fallback templates are copied into the SelectedContentTemplate properties whenever
        /// the selected container has neither a template nor a selector of its own.
        /// </summary>
        public static readonly DependencyProperty ContentTemplateProperty =
            DependencyProperty.Register("ContentTemplate",
                                        typeof(DataTemplate),
                                        typeof(ScrollPanelControl),
                                        new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty ContentTemplateSelectorProperty =
            DependencyProperty.Register("ContentTemplateSelector",
                                        typeof(DataTemplateSelector),
                                        typeof(ScrollPanelControl),
                                        new FrameworkPropertyMetadata(null));

        #endregion

        #region Constructors

        static ScrollPanelControl()
        {
            // Points the default style key at this type, so the theme style written for
            // ScrollPanelControl supplies the template and its PART_ elements.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ScrollPanelControl), new FrameworkPropertyMetadata(typeof(ScrollPanelControl)));
        }

        public ScrollPanelControl()
        {
        }

        #endregion

        /// <summary>
        /// Raised after a slide storyboard finishes and the viewer is hidden again. It is not
        /// raised for updates that start no slide, such as the first selection, a cleared
        /// selection, a repeated index or a missing template.
        /// </summary>
        public event EventHandler ScrollCompleted;

        #region Properties

        public bool HeaderOverlay
        {
            get { return (bool)GetValue(HeaderOverlayProperty); }
            set { SetValue(HeaderOverlayProperty, value); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object SelectedContentHeader
        {
            get { return GetValue(SelectedContentHeaderProperty); }
            internal set { SetValue(SelectedContentHeaderPropertyKey, value); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object SelectedContent
        {
            get { return GetValue(SelectedContentProperty); }
            internal set { SetValue(SelectedContentPropertyKey, value); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object SelectedContentOld
        {
            get { return GetValue(SelectedContentOldProperty); }
            internal set { SetValue(SelectedContentOldPropertyKey, value); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object SelectedContentNew
        {
            get { return GetValue(SelectedContentNewProperty); }
            private set { SetValue(SelectedContentNewPropertyKey, value); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataTemplate SelectedContentTemplate
        {
            get { return (DataTemplate)GetValue(SelectedContentTemplateProperty); }
            internal set { SetValue(SelectedContentTemplatePropertyKey, value); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataTemplateSelector SelectedContentTemplateSelector
        {
            get { return (DataTemplateSelector)GetValue(SelectedContentTemplateSelectorProperty); }
            internal set { SetValue(SelectedContentTemplateSelectorPropertyKey, value); }
        }

        public DataTemplate ContentTemplate
        {
            get { return (DataTemplate)GetValue(ContentTemplateProperty); }
            set { SetValue(ContentTemplateProperty, value); }
        }

        public DataTemplateSelector ContentTemplateSelector
        {
            get { return (DataTemplateSelector)GetValue(ContentTemplateSelectorProperty); }
            set { SetValue(ContentTemplateSelectorProperty, value); }
        }

        #endregion
        #region Overrides

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // Container generation finishes after initialization. Until it does,
            // ContainerFromIndex returns null and no content can be published, so the status
            // handler selects and fills content once containers exist.
            this.ItemContainerGenerator.StatusChanged += OnGeneratorStatusChanged;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Runs the update again once the template is applied, so the template's presenters get
            // the current content, header and template.
            this.UpdateSelectedContent();
        }

        /// <summary>
        /// This is the index recorded at the end of the previous OnSelectionChanged. It stays at -1
        /// until the first selection, and because the slide requires a value of 0 or more, the
        /// first selection never animates.
        /// </summary>
        private int _oldSelectedIndex = -1;

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);

            // Keyboard focus moves to the new container only when focus was already inside the
            // control, so a selection made by code does not take focus from elsewhere.
            if (IsKeyboardFocusWithin)
            {
                ScrollPanelItem selectedContainer = this.GetSelectedScrollPanelItem();

                if (selectedContainer != null)
                {
                    selectedContainer.Focus();
                }
            }

            // The update must run before _oldSelectedIndex is overwritten, because
            // UpdateSelectedContent compares SelectedIndex with the previous index to decide
            // whether to slide and in which direction.
            UpdateSelectedContent();
            _oldSelectedIndex = this.SelectedIndex;
        }

        protected override void OnItemsChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);

            // When a removal leaves nothing selected, a neighbouring enabled, visible container is
            // selected instead.
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove
                && this.SelectedIndex == -1)
            {
                // The search steps backwards, so starting one past the removed slot checks the
                // removed slot first. Example: from A, B, C, removing B (old index 1) gives
                // nextIndex 2, the first check is index 1, and C now sits there.
                int nextIndex = e.OldStartingIndex + 1;

                // If the last item was removed, nextIndex exceeds the new Count. Restarting at 0
                // lets the backward step wrap to the new last item. Example: removing C (index 2)
                // from A, B, C gives Count 2 and nextIndex 3, which becomes 0; the step to -1
                // wraps to index 1, which is B.
                if (nextIndex > this.Items.Count)
                {
                    nextIndex = 0;
                }

                var nextContainer = this.FindNextScrollPanelItem(nextIndex, -1);

                if (nextContainer != null)
                {
                    nextContainer.IsSelected = true;
                }
            }
        }

        /// <summary>
        /// Scans circularly from startIndex in steps of direction and checks at most Items.Count
        /// positions. It returns the first container that is generated, enabled and Visible, or
        /// null if there is none. With a direction of 0 it returns null at once. Wrapping resets
        /// the index to 0 or to Count-1 rather than taking a remainder.
        /// </summary>
        private ScrollPanelItem FindNextScrollPanelItem(int startIndex, int direction)
        {
            ScrollPanelItem retVal = null;

            if (direction != 0)
            {
                int index = startIndex;

                for (int i = 0; i < this.Items.Count; ++i)
                {
                    index += direction;

                    if (index >= this.Items.Count)
                    {
                        index = 0;
                    }
                    else if (index < 0)
                    {
                        index = this.Items.Count - 1;
                    }

                    // Items whose containers are not generated give null here and are skipped, the
                    // same as disabled or non-visible containers.
                    var container = this.ItemContainerGenerator.ContainerFromIndex(index) as ScrollPanelItem;

                    if (container != null
                        && container.IsEnabled
                        && container.Visibility == Visibility.Visible)
                    {
                        retVal = container;
                        break;
                    }
                }
            }

            return retVal;
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            // An item that already is a ScrollPanelItem serves as its own container. Any other
            // item is wrapped in a new ScrollPanelItem by GetContainerForItemOverride.
            return item is ScrollPanelItem;
        }
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new ScrollPanelItem();
        }
        #endregion

        #region Template and Presenters

        internal ContentPresenter SelectedContentPresenter
        {
            // Looked up in the applied template on every read. It is null when no template is
            // applied or when the part is missing or is not a ContentPresenter.
            get { return GetTemplateChild(SelectedContentHostTemplateName) as ContentPresenter; }
        }

        #endregion



        #region protected methods

        /// <summary>
        /// Names of the template parts. The slide code and the completion handler find them with
        /// Template.FindName.
        /// </summary>
        private const string SelectedContentHostTemplateName = "PART_SelectedContentHost";
        private const string SelectedContentHostNewTemplateName = "PART_SelectedContentHostNew";
        private const string SelectedContentHostOldTemplateName = "PART_SelectedContentHostOld";
        private const string ScrollViewerTemplateName = "PART_ScrView";

        #endregion

        #region Private Methods

        private void OnGeneratorStatusChanged(object sender, EventArgs e)
        {
            // Acts only once containers exist. A non-empty list with no selection gets index 0,
            // and then the content properties are refreshed.
            if (this.ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated)
            {
                if (this.HasItems && this.SelectedItem == null)
                {
                    this.SelectedIndex = 0;
                }

                this.UpdateSelectedContent();
            }
        }

        private ScrollPanelItem GetSelectedScrollPanelItem()
        {
            ScrollPanelItem retVal = null;

            // An item that is its own container is returned directly. Otherwise the container is
            // looked up by SelectedIndex, which gives null while it is not generated.
            object selectedItem = this.SelectedItem;
            if (selectedItem != null)
            {
                retVal = selectedItem as ScrollPanelItem;

                if (retVal == null)
                {
                    retVal = this.ItemContainerGenerator.ContainerFromIndex(this.SelectedIndex) as ScrollPanelItem;
                }
            }

            return retVal;
        }

        private void UpdateSelectedContent()
        {
            // With no selection, only the content and template properties are cleared.
            // SelectedContentHeader, SelectedContentOld, SelectedContentNew and oldContent keep
            // their previous values.
            if (this.SelectedIndex < 0)
            {
                this.SelectedContent = null;
                this.SelectedContentTemplate = null;
                this.SelectedContentTemplateSelector = null;
            }
            else
            {
                ScrollPanelItem selectedContainer = this.GetSelectedScrollPanelItem();
                if (selectedContainer != null)
                {
                    // The previous call's content becomes the old content. oldContent then moves
                    // forward to the new content, so the next call sees this selection as the old
                    // one.
                    this.SelectedContentOld = this.oldContent;
                    this.SelectedContentNew = selectedContainer.Content;

                    this.SelectedContent = selectedContainer.Content;
                    this.oldContent = selectedContainer.Content;

                    // A slide runs only when a template is applied, a previous selection exists
                    // and the index has really changed. Calls from OnApplyTemplate or the
                    // generator handler reuse _oldSelectedIndex as it was last recorded.
                    if (this.Template != null && _oldSelectedIndex >= 0 && SelectedIndex != _oldSelectedIndex)
                    {

                        var contentHost = this.Template.FindName(SelectedContentHostTemplateName, this) as ContentPresenter;
                        var contentHostOld = this.Template.FindName(SelectedContentHostOldTemplateName, this) as ContentPresenter;
                        var contentHostNew = this.Template.FindName(SelectedContentHostNewTemplateName, this) as ContentPresenter;
                        var viewer = this.Template.FindName(ScrollViewerTemplateName, this) as ScrollableViewer;

                        // The viewer, which shows the old and new presenters, covers the
                        // transition while the main host is hidden. The completion handler
                        // reverses both settings.
                        viewer.Visibility = System.Windows.Visibility.Visible;
                        contentHost.Visibility = System.Windows.Visibility.Hidden;

                        // The three key frames hold the start offset from 0 to 100 ms, then ease
                        // to the end offset at 1200 ms along the spline. The direction branch
                        // below fills in their values.
                        var horizontalScrollAnimation = new DoubleAnimationUsingKeyFrames();

                        var keyFrame1 = new SplineDoubleKeyFrame()
                        {
                            KeyTime = TimeSpan.FromMilliseconds(0),
                            Value = 0
                        };
                        var keyFrame2 = new SplineDoubleKeyFrame()
                        {
                            KeyTime = TimeSpan.FromMilliseconds(100),
                            Value = 0
                        };
                        var keyFrame3 = new SplineDoubleKeyFrame()
                        {
                            KeyTime = TimeSpan.FromMilliseconds(1200),
                            KeySpline = new System.Windows.Media.Animation.KeySpline(0.6, 0.1, 0.4, 0.9),
                            Value = 0
                        };

                        // Moving to a lower index puts the new content in column 0 and the old
                        // content in column 1, and the offset runs from ActualWidth to 0. Example:
                        // with a width of 800, going from index 3 to 1 holds the offset at 800
                        // until 100 ms and then eases it to 0 by 1200 ms.
                        if (_oldSelectedIndex > SelectedIndex)
                        {
                            Grid.SetColumn(contentHostNew, 0);
                            Grid.SetColumn(contentHostOld, 1);

                            // The shadow on the new content's presenter gets a direction that
                            // depends on which side it enters from: 0 here and 180 in the other
                            // branch.
                            contentHostNew.Effect = new DropShadowEffect()
                            {
                                BlurRadius = 6,
                                Color = Color.FromArgb(70, 20, 20, 20),
                                Direction = 0
                            };

                            keyFrame1.Value = this.ActualWidth;
                            keyFrame2.Value = this.ActualWidth;
                            keyFrame3.Value = 0;
                        }
                        else
                        {
                            // Moving to a higher index puts the new content in column 1 and the
                            // old content in column 0, and the offset runs from 0 to ActualWidth.
                            // keyFrame2 keeps its value of 0, so the hold stays at 0. Example:
                            // with a width of 800, going from 1 to 3 holds at 0 and then eases to
                            // 800.
                            Grid.SetColumn(contentHostNew, 1);
                            Grid.SetColumn(contentHostOld, 0);

                            contentHostNew.Effect = new DropShadowEffect()
                            {
                                BlurRadius = 6,
                                Color = Color.FromArgb(70, 20, 20, 20),
                                Direction = 180
                            };

                            keyFrame1.Value = 0;
                            keyFrame3.Value = this.ActualWidth;
                        }

                        Storyboard.SetTarget(horizontalScrollAnimation, viewer);
                        // ScrollViewer.HorizontalOffset is read-only, so the animation targets
                        // ScrollableViewer's ScrollableHorizontalOffset, whose change callback
                        // calls ScrollToHorizontalOffset with each animated value.
                        Storyboard.SetTargetProperty(horizontalScrollAnimation, new PropertyPath("ScrollableHorizontalOffset"));

                        horizontalScrollAnimation.KeyFrames.Add(keyFrame1);
                        horizontalScrollAnimation.KeyFrames.Add(keyFrame2);
                        horizontalScrollAnimation.KeyFrames.Add(keyFrame3);

                        var horizontalScrollStoryboard = new Storyboard()
                        {
                            Children = {horizontalScrollAnimation}
                        };

                        // Every slide builds its own storyboard and subscribes the completion
                        // handler, which restores visibility and clears the old and new content.
                        horizontalScrollStoryboard.Completed += horizontalScrollStoryboard_Completed;

                        // The duration equals the last key time, 1200 ms.
                        horizontalScrollStoryboard.Duration = TimeSpan.FromMilliseconds(1200);
                        horizontalScrollStoryboard.Begin();
                    }

                    // The header and templates are refreshed on every update that finds a
                    // container, whether or not a slide runs.
                    this.SelectedContentHeader = selectedContainer.Header;

                    // If the item has a template or a selector of its own, both are copied
                    // together. An item with only a selector therefore publishes a null
                    // SelectedContentTemplate, and control-level values are not mixed in.
                    if (selectedContainer.ContentTemplate != null
                        || selectedContainer.ContentTemplateSelector != null)
                    {
                        this.SelectedContentTemplate = selectedContainer.ContentTemplate;
                        this.SelectedContentTemplateSelector = selectedContainer.ContentTemplateSelector;
                    }
                    else
                    {
                        this.SelectedContentTemplate = this.ContentTemplate;
                        this.SelectedContentTemplateSelector = this.ContentTemplateSelector;
                    }
                }
            }
        }

        private void horizontalScrollStoryboard_Completed(object sender, EventArgs e)
        {
            // Runs when a slide storyboard ends. It hides the viewer, shows the main host, which
            // already holds the new SelectedContent, drops the transition content and then
            // notifies subscribers.
            var contentHost = this.Template.FindName(SelectedContentHostTemplateName, this) as ContentPresenter;
            var viewer = this.Template.FindName(ScrollViewerTemplateName, this) as ScrollableViewer;

            viewer.Visibility = Visibility.Hidden;
            contentHost.Visibility = Visibility.Visible;

            SelectedContentNew = null;
            SelectedContentOld = null;

            if (ScrollCompleted != null)
            {
                ScrollCompleted(this, e);
            }
        }



        #endregion

    }
}
