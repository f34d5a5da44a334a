/*
 * Carries one card's context into the PetitBonusCalc functions: the card, its girl, the Kind, the
 * base Power and the PetitBonusPower percentage.
 */
using GirlFriendDeck.DataSets;
using System.Collections.Generic;

namespace GirlFriendDeck
{
	sealed class PetitGirlInfo
	{
		public DsPetitGirls.PetitGirlsRow PetitGirl { get; set; }
		
		public List<DsPetitGirls.PetitGirlsRow> PetitGirls { get; set; }
		
		public string PetitBonusName { get; set; }
		
		public DsCards.CardsRow Card { get; set; }
		
		public DsGirls.GirlsRow Girl { get; set; }
		
		public string Kind { get; set; }
		
		public int Power { get; set; }
		
		public double PetitBonusPower { get; set; }

		public double PetitBonusTotalPower { get; set; }
	}
}
