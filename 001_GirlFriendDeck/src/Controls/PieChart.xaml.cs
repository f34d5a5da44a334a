using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;

namespace GirlFriendDeck.Controls
{
    public enum PieMode
    {
        Manual,
        EndAngle,
        Slice
    }
}
