using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using GirlFriendDeck.Statistics;

namespace GirlFriendDeck.Controls
{
    public enum PieMode
    {
        Manual,
        EndAngle,
        Slice
    }

    /// <summary>
    /// Pie chart of a graph data's values: one Pie per value, each turned to start where the one
    /// before it ends.
    /// </summary>
    public partial class PieChart : UserControl
    {
        static readonly Brush[] SliceBrushes = { Brushes.HotPink, Brushes.DeepSkyBlue, Brushes.Orange, Brushes.MediumSeaGreen, Brushes.MediumPurple };

        IGraphData _data;
        ObservableCollection<double> _values;

        public PieChart()
        {
            InitializeComponent();
        }

        public void SetData(IGraphData data)
        {
            _data = data;
            _values = data.GetValues();
            // The data updates the same collection when its source changes, so the chart follows it.
            _values.CollectionChanged += (s, e) => Draw();
            Draw();
        }

        void Draw()
        {
            GrdPie.Children.Clear();
            var labels = _data.GetValueLabel();
            var total = _values.Sum();
            double start = 0;
            for (int i = 0; i < _values.Count; i++)
            {
                var share = total > 0 ? _values[i] / total : 0;
                GrdPie.Children.Add(new Pie
                {
                    Slice = share,
                    Fill = SliceBrushes[i % SliceBrushes.Length],
                    RenderTransformOrigin = new Point(0.5, 0.5),
                    RenderTransform = new RotateTransform(start * 360),
                    ToolTip = (i < labels.Count ? labels[i] + " : " : "") + _values[i],
                });
                start += share;
            }
        }
    }
}
