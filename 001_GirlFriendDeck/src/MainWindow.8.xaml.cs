using GirlFriendDeck.Controls;

namespace GirlFriendDeck
{
    /// <summary>
    ///     MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : GFMainWindow {
    }
}
