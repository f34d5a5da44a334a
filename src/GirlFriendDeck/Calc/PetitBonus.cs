/*
 * Returns the maximum value of a bonus, found from the bonus name and the rarity. Each recognised
 * name picks one of six rarity tables. Names with no exact match can still match by substring, and
 * anything else yields 0.
 */
using System.Collections.Generic;
using GirlFriendCommon;

namespace GirlFriendDeck.Calc
{
    static class PetitBonus
    {
        /// <summary>
        /// A table lookup throws KeyNotFoundException for any Rare without an entry, since each
        /// table holds only SR, HR and R. For example, the third case with Rare.HR returns
        /// pattern[2][Rare.HR], which is 8.4.
        /// </summary>
        public static double GetMax(string bonusName, Rare rare)
        {
            switch (bonusName)
            {
                case "デート中のガールの攻守UP":
                    return pattern[1][rare];
                case "タッチボーナスの効果UP":
                    return pattern[1][rare];
                case "獲得ガルUP":
                    return pattern[2][rare];
                case "本命ガールの攻守UP":
                    return pattern[1][rare];
                case "誕生日のガールの攻守UP":
                    return pattern[5][rare];
                case "同ガールの攻守UP":
                    return pattern[4][rare];
                case "使用攻コストDOWN":
                case "使用守コストDOWN":
                    return pattern[6][rare];
                default:
                    // A name that matches no case goes to table 3 if it contains either fragment
                    // and ends with the suffix, and to table 4 if it contains a fragment but lacks
                    // the suffix. For SR that gives 3.5 or 4.5 respectively.
                    if (bonusName.Contains("年生の") || bonusName.Contains("タイプの"))
                    {
                        if (bonusName.EndsWith("攻守UP"))
                        {
                            return pattern[3][rare];
                        }
                        return pattern[4][rare];
                    }
                    // An unrecognised name gives no bonus rather than an error.
                    return 0;
            }
        }
        /// <summary>
        /// The tables are keyed 1 to 6, and the key is chosen only by GetMax. Several bonus names
        /// share table 1, so editing a value changes all of them.
        /// </summary>
        private static Dictionary<int, Dictionary<Rare, double>> pattern = new Dictionary<int, Dictionary<Rare, double>>{
            { 1, new Dictionary<Rare, double>{
                { Rare.SR, 6.0 },
                { Rare.HR, 2.8 },
                { Rare.R,  1.8 }}},
            { 2, new Dictionary<Rare, double>{
                { Rare.SR, 18 },
                { Rare.HR, 8.4 },
                { Rare.R,  5.4 }}},
            { 3, new Dictionary<Rare, double>{
                { Rare.SR, 3.5 },
                { Rare.HR, 1.9 },
                { Rare.R,  1.4 }}},
            { 4, new Dictionary<Rare, double>{
                { Rare.SR, 4.5 },
                { Rare.HR, 2.9 },
                { Rare.R,  2.4 }}},
            { 5, new Dictionary<Rare, double>{
                { Rare.SR, 9 },
                { Rare.HR, 4.2 },
                { Rare.R,  2.7 }}},
            { 6, new Dictionary<Rare, double>{
                { Rare.SR, 3 },
                { Rare.HR, 1.4 },
                { Rare.R,  1.0 }}}
        };
    }
}
