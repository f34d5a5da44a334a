using System.Windows;

namespace GirlFriendEditor
{
    /// <summary>
    /// App
    /// </summary>
    public partial class App : Application
    {
    }
}
