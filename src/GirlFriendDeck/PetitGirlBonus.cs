/*
 * Caches, per petit girl master ID, the names in bonus slots 1 to 6 with whitespace-only ones
 * dropped, so PetitCalc can list a girl's bonuses without re-reading her row.
 * InitializedPetitGirlBonus must run before any lookup.
 */
using System.Collections.Generic;

namespace GirlFriendDeck
{
    static class PetitGirlBonus
    {
        static Dictionary<int, List<string>> petitGirlBonus = new Dictionary<int, List<string>>();

        public static void InitializedPetitGirlBonus()
        {
            // Cleared first so that a repeat call rebuilds the cache instead of failing on IDs
            // that are already present.
            petitGirlBonus.Clear();
            foreach (var row in GirlFriendDeckCommon.PetitGirlsList.Values)
            {
                petitGirlBonus.Add(row.ID, new List<string>());
                for (var i = 1; i <= 6; i++)
                {
                    var bonusName = row["ボーナス" + i.ToString()] as string;
                    if (!string.IsNullOrWhiteSpace(bonusName))
                    {
                        petitGirlBonus[row.ID].Add(bonusName);
                    }
                }
            }
        }

        public static Dictionary<int, List<string>> GetPetitGirlBonus()
        {
            return petitGirlBonus;
        }

        /// <summary>
        /// Throws KeyNotFoundException for an ID that InitializedPetitGirlBonus did not load.
        /// </summary>
        public static List<string> GetPetitGirlBonus(int petitGirlID)
        {
            return petitGirlBonus[petitGirlID];
        }
    }
}
