/*
 * Holds an ID, several integer and double values and an IsMain flag as a plain mutable container.
 * It has no logic, so whoever fills it sets how the values relate.
 */
namespace GirlFriendDeck
{
    public sealed class PowerInfo
    {
        public string ID { get; set; }
        public int SelectionPower { get; set; }
        public int Power { get; set; }
        public int BasePower { get; set; }
        public int OriginalPower { get; set; }
        public int SkillPower { get; set; }
        public double BonusEtc { get; set; }
        public double BonusSkill { get; set; }
        public double BonusRole { get; set; }
        public double BonusClub { get; set; }
        public double BonusAttr { get; set; }
        public double BonusItem { get; set; }
        public int PetitPower { get; set; }
        public bool IsMain { get; set; }
    }
}
