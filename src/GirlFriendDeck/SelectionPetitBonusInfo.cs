/*
 * DisplayBonusPower shows BonusPower with a percent sign; for example, 3 gives "3%".
 */
namespace GirlFriendDeck
{
	sealed class SelectionPetitBonusInfo
	{
		public string BonusName { get; set; }
		public double BonusPower { get; set; }
		public int Power { get; set; }
		public string DisplayBonusPower { get { return this.BonusPower.ToString() + "%"; } }
	}
}
