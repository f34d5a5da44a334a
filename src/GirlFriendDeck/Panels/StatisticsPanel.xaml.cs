/*
 * Hosts a user control whose constructor only loads its markup-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace GirlFriendDeck.Panels
{
  public partial class StatisticsPanel : UserControl
  {
    public StatisticsPanel()
    {
      InitializeComponent();
    }
  }
}
