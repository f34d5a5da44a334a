/*
 * Finds a rect's center point, and builds a rect of a given size centered on a point. For example,
 * size 10 by 4 around (5,5) starts at (0,3).
 */
using System.Windows;

namespace GirlFriendDeck.Controls
{
    internal static class RectHelper
    {
        public static Point Center(Rect rect)
        {
            return new Point(rect.Left + rect.Width / 2.0, rect.Top + rect.Height / 2.0);
        }

        public static Rect GetRectCenteredOnPoint(Point center, Size size)
        {
            return new Rect(new Point(center.X - size.Width / 2.0, center.Y - size.Height / 2.0), size);
        }
    }
}
