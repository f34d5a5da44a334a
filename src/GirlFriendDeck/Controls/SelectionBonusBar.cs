/*
 * A bar meter for two bonus levels. Setting SelectionBonus shows BarBonus1 to BarBonus5 and
 * setting PetitBonus shows BarPetit1 to BarPetit3, with element i visible when the value is at
 * least i.
 */
using System.Windows;
using System.Windows.Controls;

namespace GirlFriendDeck.Controls
{
    public partial class SelectionBonusBar : UserControl
    {
        private int _selectionBonus;
        private int _petitBonus;

        public SelectionBonusBar()
        {
            InitializeComponent();
            SelectionBonus = 0;
            PetitBonus = 0;
        }

        /// <summary>
        ///     Повышение бонуса
        /// </summary>
        public int SelectionBonus
        {
            get { return _selectionBonus; }
            set
            {
                _selectionBonus = value;
                // Example: SelectionBonus 3 shows BarBonus1 to 3 and hides 4 and 5. Values of 0 or
                // below hide every bar, and values above 5 show all of them. Hidden bars keep
                // their layout space, and the named elements must exist in the XAML.
                for (var i = 1; i <= 5; i++)
                {
                    var bar = FindName("BarBonus" + i) as FrameworkElement;
                    if (_selectionBonus >= i)
                        bar.Visibility = System.Windows.Visibility.Visible;
                    else
                        bar.Visibility = System.Windows.Visibility.Hidden;
                }
            }
        }

        /// <summary>
        ///     Мелкий бонус
        /// </summary>
        public int PetitBonus
        {
            get { return _petitBonus; }
            set
            {
                _petitBonus = value;
                for (var i = 1; i <= 3; i++)
                {
                    var bar = FindName("BarPetit" + i) as FrameworkElement;
                    if (_petitBonus >= i)
                        bar.Visibility = System.Windows.Visibility.Visible;
                    else
                        bar.Visibility = System.Windows.Visibility.Hidden;
                }
            }
        }
    }
}
