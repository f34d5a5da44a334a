/*
 * Contract for chart data: value labels, plus values and counts as observable collections that a
 * chart can subscribe to, a top setter and axis metadata. It comes with enums for sort order and
 * value kind.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace GirlFriendDeck.Statistics
{
    public enum GraphSortOrder
    {
        Unspecified,
        Ascending,
        Descending
    }

    public enum GraphValue
    { 
        Value,
        Count
    }

    public interface IGraphData
    {
        List<string> GetValueLabel();
        ObservableCollection<double> GetValues();
        ObservableCollection<double> GetCounts();
        void SetTop(int top);

        bool IsVariable { get; }
        int AxisCount { get; }
    }
}
