/*
 * Draws a horizontal bar chart of up to five bars, each built from a named axis label, a value
 * label and a border that are looked up by name. SetData picks either the values or the counts of
 * the graph data. It then shows or collapses grid rows to match the labels, fills the value labels
 * and stores the axis scale through SetGraph, and starts listening to changes on that collection.
 * Bar widths come from SetGraphBar, which runs when the control's width changes or when a
 * collection change moves the scale; any other change redraws only the affected bar. GetScale and
 * GetVScale turn the largest value into a step of 2, 5 or 10 times a power of ten and an axis
 * maximum of at most nine steps. Every bar's width is its share of that maximum times the width of
 * the grid columns past the first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using GirlFriendDeck.Statistics;

namespace GirlFriendDeck.Controls
{
    /// <summary>
    /// GraphSideBar.xaml の相互作用ロジック
    /// </summary>
    public partial class GraphSideBar : UserControl
    {
        /// <summary>
        /// Number of bar slots; elements LblXaxisN, LblValueN and BdrN are found by name for N from
        /// 1 to this value, and grid rows 0 to 4 are indexed directly.
        /// </summary>
        const int MaxXaxis = 5;
        /// <summary>
        /// _maxScale is the axis maximum that bar widths are divided by, and _scale is the step it
        /// was built from; only SetGraph writes them, and the change handler compares fresh values
        /// against them.
        /// </summary>
        double _maxScale, _scale;
        /// <summary>
        /// The collection picked in SetData; its changes drive the incremental redraws.
        /// </summary>
        ObservableCollection<double> _values;

        IGraphData _data;
        GraphValue _graphValue;

        public bool ShowXaxis { get; set; }
        public bool ShowYaxis { get; set; }

        public static readonly DependencyProperty TopCountProperty = DependencyProperty.Register("TopCount", typeof(int), typeof(GraphSideBar),
             new FrameworkPropertyMetadata(new PropertyChangedCallback(OnTopCountPropertyChanged)));

        public int TopCount
        {
            get { return (int)GetValue(TopCountProperty); }
            set { SetValue(TopCountProperty, value); }
        }

        /// <summary>
        /// The new value reaches the data only while _data is set; SetData does not pass TopCount
        /// on itself, so a value set earlier is not forwarded.
        /// </summary>
        static void OnTopCountPropertyChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            GraphSideBar graph = depObj as GraphSideBar;
            if (graph != null && graph._data != null)
            {
                graph._data.SetTop((int)e.NewValue);
            }
        }

        public object Title
        {
            get
            {
                return LblTitle.Content;
            }

            set
            {
                LblTitle.Content = value;
            }
        }
        public double XAxisTitleWidth
        {
            get
            {
                // Auto, set by a width of 0, reads back as 0.
                return GrdGraph.ColumnDefinitions[0].Width.IsAuto ? 0 : GrdGraph.ColumnDefinitions[0].Width.Value;
            }
            set
            {
                if (value == 0)
                {
                    GrdGraph.ColumnDefinitions[0].Width = GridLength.Auto;
                }
                else
                {
                    GrdGraph.ColumnDefinitions[0].Width = new GridLength(value);
                }
            }
        }

        /// <summary>
        /// Reading returns the size of the first axis label only; setting it applies the size to
        /// all five.
        /// </summary>
        public double XAxisTitleFontSize
        {
            get
            {
                return LblXaxis1.FontSize;
            }
            set
            {
                for (int i = 0; i < MaxXaxis; i++)
                {
                    (FindName("LblXaxis" + (i + 1).ToString()) as Label).FontSize = value;
                }
            }
        }

        /// <summary>
        /// The five bar brushes color Bdr1 to Bdr5, whose widths are set by SetGraphBar and the
        /// change handler.
        /// </summary>
        public Brush Bar1Background
        {
            get
            {
                return Bdr1.Background;
            }
            set
            {
                Bdr1.Background = value;
            }
        }
        public Brush Bar2Background
        {
            get
            {
                return Bdr2.Background;
            }
            set
            {
                Bdr2.Background = value;
            }
        }
        public Brush Bar3Background
        {
            get
            {
                return Bdr3.Background;
            }
            set
            {
                Bdr3.Background = value;
            }
        }
        public Brush Bar4Background
        {
            get
            {
                return Bdr4.Background;
            }
            set
            {
                Bdr4.Background = value;
            }
        }
        public Brush Bar5Background
        {
            get
            {
                return Bdr5.Background;
            }
            set
            {
                Bdr5.Background = value;
            }
        }

        public GraphSideBar()
        {
            InitializeComponent();
        }
        public void SetData(IGraphData data, GraphValue graphValue)
        {
            // The number of visible rows follows the label count, while the bar contents follow
            // the value or count collection.
            var valueLabels = data.GetValueLabel();
            _graphValue = graphValue;
            // GraphValue.Value selects the data's values; any other choice selects its counts.
            if (graphValue == GraphValue.Value)
            {
                _values = data.GetValues();
            }
            else
            {
                _values = data.GetCounts();
            }

            // In variable mode every slot's label, value and bar are moved to row i, and row i is
            // shown for item i; with 3 labels, rows 0 to 2 share the height and rows 3 and 4
            // collapse to 0.
            if (data.IsVariable)
            {
                for (int i = 0; i < MaxXaxis; i++)
                {
                    var LblXaxis = FindName("LblXaxis" + (i + 1).ToString()) as Label;
                    var LblValue = FindName("LblValue" + (i + 1).ToString()) as Label;
                    var Bdr = FindName("Bdr" + (i + 1).ToString()) as Border;
                    Grid.SetRow(LblXaxis, i);
                    Grid.SetRow(LblValue, i);
                    Grid.SetRow(Bdr, i);

                    if (i < valueLabels.Count)
                    {
                        GrdGraph.RowDefinitions[i].Height = new GridLength(1, GridUnitType.Star);
                        if (ShowXaxis)
                        {
                            LblXaxis.Content = valueLabels[i];
                        }
                        else
                        {
                            LblXaxis.Content = null;
                        }
                    }
                    else
                    {
                        GrdGraph.RowDefinitions[i].Height = new GridLength(0);
                        LblXaxis.Content = null;
                    }
                }
            }
            else
            {
                // Otherwise the elements keep their XAML rows and the row definitions are
                // addressed from the bottom, so item 0 controls row 4 and item 4 row 0; with 3
                // labels, rows 4, 3 and 2 are shown and rows 1 and 0 collapse.
                for (int i = 0; i < MaxXaxis; i++)
                {
                    var LblXaxis = FindName("LblXaxis" + (i + 1).ToString()) as Label;
                    if (i < valueLabels.Count)
                    {
                        GrdGraph.RowDefinitions[4 - i].Height = new GridLength(1, GridUnitType.Star);
                        if (ShowXaxis)
                        {
                            LblXaxis.Content = valueLabels[i];
                        }
                        else
                        {
                            LblXaxis.Content = null;
                        }
                    }
                    else
                    {
                        GrdGraph.RowDefinitions[4 - i].Height = new GridLength(0);
                        LblXaxis.Content = null;
                    }
                }
            }


            // SetGraph fills the labels and stores the scale but sets no widths; bars get widths
            // when SetGraphBar later runs on a width change or a rescaling change.
            SetGraph(_values);

            _values.CollectionChanged += _values_CollectionChanged;

            _data = data;
        }

        /// <summary>
        /// A Remove hides the row past the new last item and returns without rescaling. Any other
        /// change shows the row and then redraws either every bar or only the changed one.
        /// </summary>
        void _values_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            try
            {
                //イベント中にOldStartingIndex/NewStartingIndexが変更されているのでローカル変数に保存しておく
                var index = e.OldStartingIndex;
                if (e.OldStartingIndex < 0)
                {
                    index = e.NewStartingIndex;
                }

                // In variable mode the row at the changed index is shown and its axis label is
                // reread from the data's current labels before the bars are updated.
                if (_data.IsVariable)
                {
                    if (e.Action == NotifyCollectionChangedAction.Remove)
                    {
                        // Later items move up a row, so the row that falls empty is the last one.
                        GrdGraph.RowDefinitions[_values.Count].Height = new GridLength(0);
                        return;
                    }
                    else
                    {
                        var LblXaxis = FindName("LblXaxis" + (index + 1).ToString()) as Label;
                        GrdGraph.RowDefinitions[index].Height = new GridLength(1, GridUnitType.Star);
                        if (ShowXaxis)
                        {
                            LblXaxis.Content = _data.GetValueLabel()[index];
                        }
                        else
                        {
                            LblXaxis.Content = null;
                        }

                    }
                }

                double scale, maxScale;



                var max = _values.Max();
                GetScale(max, out scale, out maxScale);
                // A different step or axis maximum makes every bar measured against the old
                // maximum stale, so all bars are redrawn. For example, with a maximum of 37 the
                // step is 5 and the axis maximum 40; if a value becomes 45, the step becomes 10
                // and the maximum 50, which forces a full redraw.
                if (_maxScale != maxScale || _scale != scale)
                {
                    SetGraph(_values);
                    SetGraphBar();
                }
                else
                {
                    // Same scale: only the changed slot's label and bar are updated.
                    var LblValue = FindName("LblValue" + (index + 1).ToString()) as Label;
                    var Bdr = FindName("Bdr" + (index + 1).ToString()) as Border;
                    LblValue.Content = _values[index];

                    // Column 0 holds the axis titles, so the drawing width is the sum of the other
                    // columns; before the first layout this is 0 and the bar is left unchanged.
                    var graphWidth = GrdGraph.ColumnDefinitions.Skip(1).Sum(c => c.ActualWidth);
                    if (graphWidth > 0)
                    {
                        // Example: value 37, drawing width 200 and axis maximum 40 give a bar 185
                        // wide.
                        var width = (_values[index] * graphWidth) / _maxScale;
                        Bdr.Width = width;


                        // The label is re-arranged against the grid's desired size so its
                        // ActualWidth reflects the new content before the margin is computed.
                        LblValue.InvalidateMeasure();
                        LblValue.InvalidateArrange();
                        LblValue.Arrange(new Rect(GrdGraph.DesiredSize));

                        // Places the label 10 short of the bar's end, so a bar of 185 with a label
                        // of 30 gives a margin of 145; a negative result, where the label is wider
                        // than the bar, becomes 10.
                        var marginW = width - LblValue.ActualWidth - 10;

                        LblValue.InvalidateMeasure();
                        if (marginW < 0)
                        {
                            marginW = 10;
                        }
                        LblValue.Margin = new Thickness(marginW, 0, 0, 0);
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Width changes recompute every bar; height changes pick the bars' top and bottom margin
        /// from the height available per visible row.
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            if (sizeInfo.WidthChanged && _values != null)
            {
                SetGraphBar();
            }
            if (sizeInfo.HeightChanged && _data != null)
            {
                // Example: a grid 120 high with AxisCount 5 gives 24 per row and a margin of 3; an
                // AxisCount of 8 is capped at 5.
                var count = _data.AxisCount > MaxXaxis ? MaxXaxis : _data.AxisCount;
                if (GrdGraph.ActualHeight / count > 30)
                {
                    for (int i = 0; i < MaxXaxis; i++)
                    {
                        var Bdr = FindName("Bdr" + (i + 1).ToString()) as Border;
                        Bdr.Margin = new Thickness(0, 5, 0, 5);
                    }
                }
                else if (GrdGraph.ActualHeight / count > 14)
                {
                    for (int i = 0; i < MaxXaxis; i++)
                    {
                        var Bdr = FindName("Bdr" + (i + 1).ToString()) as Border;
                        Bdr.Margin = new Thickness(0, 3, 0, 3);
                    }
                }
                else
                {
                    for (int i = 0; i < MaxXaxis; i++)
                    {
                        var Bdr = FindName("Bdr" + (i + 1).ToString()) as Border;
                        Bdr.Margin = new Thickness(0, 2, 0, 2);
                    }
                }
            }
        }

        /// <summary>
        /// Relies on SetGraph having set _maxScale, which SetData does before _values is non-null.
        /// Slots beyond the item count get zero width, and their value labels are left as SetGraph
        /// wrote them.
        /// </summary>
        void SetGraphBar()
        {
            var graphWidth = GrdGraph.ColumnDefinitions.Skip(1).Sum(c => c.ActualWidth);
            for (int i = 0; i < MaxXaxis; i++)
            {
                Border Bdr = FindName("Bdr" + (i + 1).ToString()) as Border;
                if (i < _values.Count)
                {
                    var LblValue = FindName("LblValue" + (i + 1).ToString()) as Label;
                    var width = (_values[i] * graphWidth) / _maxScale;
                    Bdr.Width = width;

                    // Here the label sits 6 short of the bar's end and at least 10 from the left:
                    // a bar of 185 with a label of 30 gives 149, and a bar of 30 with a label of
                    // 30 gives 10.
                    var marginW = width - LblValue.ActualWidth - 6;
                    if (marginW < 10)
                    {
                        marginW = 10;
                    }
                    LblValue.Margin = new Thickness(marginW, 0, 0, 0);
                }
                else
                {
                    Bdr.Width = 0;
                }
            }
        }
        /// <summary>
        /// Writes each value label, clears the unused ones and stores the scale. An empty
        /// collection counts as a maximum of 0, which yields a step of 2 and an axis maximum of 2.
        /// </summary>
        void SetGraph(ObservableCollection<double> values)
        {
            double max;
            if (values.Count > 0)
            {
                max = values.Max();
            }
            else
            {
                max = 0;
            }
            double scale, maxScale;



            GetScale(max, out scale, out maxScale);

            for (int i = 0; i < MaxXaxis; i++)
            {
                Label LblValue = FindName("LblValue" + (i + 1).ToString()) as Label;
                if (i < values.Count)
                {
                    LblValue.Content = values[i];
                }
                else
                {
                    LblValue.Content = null;
                }
            }

            _maxScale = maxScale;
            _scale = scale;
        }

        /// <summary>
        /// The step comes from roughly a ninth of the value plus a half, rounded to a whole number;
        /// the axis maximum is the first multiple of the step above the value. Example: 37 gives v
        /// = 5, step 5 and maximum 40; 150 gives v = 17, step 20 and maximum 160.
        /// </summary>
        void GetScale(double value, out double scale, out double maxScale)
        {
            double v = Math.Round(((Math.Ceiling(value * 10 / 9 + 5) / 10)), 0);
            double d;
            GetVScale(v, 1, out d);

            scale = d;

            // The count of steps is capped at nine, so the axis maximum never exceeds nine steps.
            double ret = Math.Truncate(value / d) + 1;
            if (ret > 9)
            {
                ret = 9;
            }
            maxScale = d * ret;
        }

        /// <summary>
        /// Divides v by ten and multiplies d by ten until v is at most 10, then rounds up to 2, 5
        /// or 10 times d. Example: 17 becomes 1.7 with d of 10, giving 20; 6 gives 10; exactly 10
        /// gives 10.
        /// </summary>
        void GetVScale(double v, int d, out double value)
        {
            if (v > 10)
            {
                GetVScale(v / 10, d = d * 10, out value);
                return;
            }
            else if (v > 5)
            {
                value = 10 * d; return;
            }
            else if (v > 2)
            {
                value = 5 * d; return;
            }
            else
            {
                value = 2 * d; return;
            }
        }
    }
}
