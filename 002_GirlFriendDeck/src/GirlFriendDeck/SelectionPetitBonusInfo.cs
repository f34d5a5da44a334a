using System;

namespace GirlFriendDeck
{
    /// <summary>
    /// BonusPower is shown with a percent sign, e.g. 12.5 displays as "12.5%", using the current
    /// culture's number format.
    /// </summary>
    sealed class SelectionPetitBonusInfo
    {
        public String BonusName { get; set; }
        public Double BonusPower { get; set; }
        public String DisplayBonusPower { get { return BonusPower.ToString() + "%"; } }
        public Int32 Power { get; set; }
    }
}
