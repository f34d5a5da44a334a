/*
 * Works out how much the selected petit girls add to a card's attack or defense, and caches the
 * result for each card. SetPetitGirls stores the owned-petit-girl IDs and builds petitBonusTotal,
 * which holds the sum of each bonus name's values across those girls. SetCalcType points
 * currentCalc at the attack or defense routine. CalcPetitBonus runs that routine, which reuses a
 * cached result for the card and girl if there is one, or else asks PetitBonusCalc for each of the
 * girl's bonuses and caches the outcome. Cached entries are only dropped by ClearCalcResult or
 * ClearCalcResultByID.
 */
using GirlFriendCommon;
using GirlFriendDeck.DataSets;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GirlFriendDeck
{
    public class PetitCalc
    {
        /// <summary>
        /// Shared shape of CalcPetitAtkBonus and CalcPetitDefBonus so SetCalcType can swap between
        /// them. It returns the summed bonus power and fills bonusList with each bonus that
        /// counted.
        /// </summary>
        delegate double CalcFunc(DsCards.CardsRow cardRow, DsGirls.GirlsRow mainGirlsRow, out List<EffectivePetitBonusInfo> bonusList);

        /// <summary>
        /// One bonus that produced a non-negative amount for a card: the bonus name, the petit
        /// girl's value for it (BonusPower), the computed amount (Power), the petit girl's name and
        /// the card ID.
        /// </summary>
        public sealed class EffectivePetitBonusInfo
        {
            public string BonusName { get; set; }
            public double BonusPower { get; set; }
            public double Power { get; set; }
            public string PetitGirlName { get; set; }
            public string CardID { get; set; }
        }

        /// <summary>
        /// Cache keyed first by card ID plus "攻" or "守", then by owned petit girl ID. Both calc
        /// methods fill it on a miss and read it on a hit. An entry stays until ClearCalcResult or
        /// ClearCalcResultByID removes it, even if the card's stats change meanwhile.
        /// </summary>
        Dictionary<string, Dictionary<string, PetitBonusCalcResult>> petitBonusCalcResultList = new Dictionary<string, Dictionary<string, PetitBonusCalcResult>>();

        /// <summary>
        /// Cached outcome for one card and one petit girl: the summed power and the bonuses that
        /// contributed to it.
        /// </summary>
        sealed class PetitBonusCalcResult
        {
            public string ID { get; set; }
            public double Power { get; set; }
            public List<EffectivePetitBonusInfo> BonusInfo { get; set; }
        }

        /// <summary>
        /// Bonus name mapped to the sum of that bonus's values over all selected petit girls. It is
        /// handed to PetitBonusCalc as PetitBonusTotalPower, so it must match favePetitGirls
        /// whenever a calc runs.
        /// </summary>
        Dictionary<string, double> petitBonusTotal = new Dictionary<string, double>();
        /// <summary>
        /// Keys into GirlFriendDeckCommon.MyPetitGirlsList for the selected petit girls. Their
        /// order sets the order of entries in bonusList.
        /// </summary>
        List<string> favePetitGirls = new List<string>();
        /// <summary>
        /// Set only by SetCalcType. CalcPetitBonus invokes it without a check, so SetCalcType must
        /// run first.
        /// </summary>
        CalcFunc currentCalc;
        CalcType currentCalcType;

        /// <summary>
        /// Single shared instance, so the selection, calc type and cache can be kept in one place.
        /// </summary>
        public static PetitCalc CurrentPetitCalc = new PetitCalc();

        /// <summary>
        /// Copies the list so later changes to the caller's list don't alter the selection. It then
        /// drops cached results, since they depend on which girls are selected, and rebuilds the
        /// per-bonus totals.
        /// </summary>
        public void SetPetitGirls(List<string> petitGirls)
        {
            favePetitGirls = new List<string>(petitGirls);
            ClearCalcResult();
            petitBonusTotal = GetPetitBonusTotalList(petitGirls);
        }

        /// <summary>
        /// Gives both the cost-down bonus name for the current calc type and its total over the
        /// selected petit girls; the total is 0 when none of them has that bonus.
        /// </summary>
        public void GetCostDown(out string bonusName, out double power)
        {
            bonusName = GetCostDownBonusName();
            power = GetPetitBonusTotal(bonusName);
        }

        public double GetCostDown()
        {
            return GetPetitBonusTotal(GetCostDownBonusName());
        }

        public List<string> GetPetitGirls()
        {
            return favePetitGirls;
        }

        /// <summary>
        /// 守援 selects the defense routine, while 攻援, ハンターズ and レイド all use the attack routine. Any
        /// other value leaves currentCalc as it was.
        /// </summary>
        public void SetCalcType(CalcType calcType)
        {
            currentCalcType = calcType;
            switch (calcType)
            {
                case CalcType.攻援:
                    currentCalc = CalcPetitAtkBonus;
                    break;

                case CalcType.守援:
                    currentCalc = CalcPetitDefBonus;
                    break;

                case CalcType.ハンターズ:
                    currentCalc = CalcPetitAtkBonus;
                    break;

                case CalcType.レイド:
                    currentCalc = CalcPetitAtkBonus;
                    break;
            }
        }

        /// <summary>
        /// Dispatches to whichever routine SetCalcType chose; that routine reads from and writes to
        /// the shared cache.
        /// </summary>
        public double CalcPetitBonus(DsCards.CardsRow cardRow, DsGirls.GirlsRow mainGirlsRow, out List<EffectivePetitBonusInfo> bonusList)
        {
            return currentCalc(cardRow, mainGirlsRow, out bonusList);
        }

        public Dictionary<string, double> GetPetitBonusTotal()
        {
            return petitBonusTotal;
        }

        /// <summary>
        /// Empties the whole cache and recomputes petitBonusTotal from the current selection. Call
        /// it after anything that changes bonus values or card stats, since cached results would
        /// otherwise be reused.
        /// </summary>
        public void ClearCalcResult()
        {
            petitBonusCalcResultList.Clear();
            petitBonusTotal.Clear();
            petitBonusTotal = GetPetitBonusTotalList(favePetitGirls);
        }

        /// <summary>
        /// Clears the cached results for one card under both its attack and defense keys. The inner
        /// dictionaries are emptied rather than removed, so the next calc for that card misses the
        /// cache and re-adds its entries. An id with no cache entry is ignored.
        /// </summary>
        public void ClearCalcResultByID(string id)
        {
            if (petitBonusCalcResultList.ContainsKey(id + "攻"))
            {
                petitBonusCalcResultList[id + "攻"].Clear();
            }
            if (petitBonusCalcResultList.ContainsKey(id + "守"))
            {
                petitBonusCalcResultList[id + "守"].Clear();
            }
        }

        /// <summary>
        /// Collects the センバツボーナス value of each selected petit girl and skips empty ones. Duplicates
        /// are kept, one per girl that has the bonus.
        /// </summary>
        public List<string> GetPetitSelectionBonus()
        {
            var selectionBonusList = new List<string>();

            foreach (var petitGirlID in favePetitGirls)
            {
                var myPetitGirlsRow = GirlFriendDeckCommon.MyPetitGirlsList[petitGirlID];
                var petitGirlsRow = GirlFriendDeckCommon.PetitGirlsList[myPetitGirlsRow.PetitGirlID];

                if (!string.IsNullOrEmpty(petitGirlsRow.センバツボーナス))
                {
                    selectionBonusList.Add(petitGirlsRow.センバツボーナス);
                }
            }

            return selectionBonusList;
        }

        /// <summary>
        /// Builds the cost-down bonus name from the calc type: 守援 gives "使用守コストDOWN", and every
        /// other type gives "使用攻コストDOWN".
        /// </summary>
        string GetCostDownBonusName()
        {
            var classKind = "攻";
            if (currentCalcType == CalcType.守援)
            {
                classKind = "守";
            }

            return "使用" + classKind + "コストDOWN";
        }

        /// <summary>
        /// Rebuilds the totals first when the dictionary is empty. If no girl is selected or none
        /// has a bonus, the rebuild stays empty and runs again on the next call. A name that is
        /// missing returns 0.
        /// </summary>
        double GetPetitBonusTotal(string bonusName)
        {
            if (petitBonusTotal.Count == 0)
            {
                petitBonusTotal = GetPetitBonusTotalList(favePetitGirls);
            }

            if (petitBonusTotal.ContainsKey(bonusName))
            {
                return petitBonusTotal[bonusName];
            }

            return 0;
        }

        /// <summary>
        /// Sums bonus values per bonus name. For each selected girl, bonus slots 1 to 6 take the
        /// name from the master petit girl row and the value from the matching ボーナス値 column of the
        /// owned row. For example, two girls with the same bonus at values 3 and 5 give that name a
        /// total of 8. Empty names are skipped.
        /// </summary>
        static Dictionary<string, double> GetPetitBonusTotalList(List<string> favePetitGirls)
        {
            var dicResult = new Dictionary<string, double>();

            foreach (var petitGirlID in favePetitGirls)
            {
                var myPetitGirlsRow = GirlFriendDeckCommon.MyPetitGirlsList[petitGirlID];
                var petitGirlsRow = GirlFriendDeckCommon.PetitGirlsList[myPetitGirlsRow.PetitGirlID];

                for (var i = 1; i <= 6; i++)
                {
                    var bonusName = petitGirlsRow["ボーナス" + i.ToString()] as string;
                    if (!string.IsNullOrEmpty(bonusName))
                    {
                        if (dicResult.ContainsKey(bonusName))
                        {
                            dicResult[bonusName] += Convert.ToDouble(myPetitGirlsRow["ボーナス値" + i.ToString()]);
                        }
                        else
                        {
                            dicResult.Add(bonusName, Convert.ToDouble(myPetitGirlsRow["ボーナス値" + i.ToString()]));
                        }
                    }
                }
            }

            return dicResult;
        }

        /// <summary>
        /// Attack-side petit bonus for one card, based on its 攻援. For each selected girl it either
        /// reuses the cached result under the card's "攻" key, or computes each of her bonuses
        /// through PetitBonusCalc and caches the sum. It returns the total over all girls, and
        /// bonusList gathers every bonus entry in selection order.
        /// </summary>
        public double CalcPetitAtkBonus(DsCards.CardsRow cardRow, DsGirls.GirlsRow mainGirlsRow, out List<EffectivePetitBonusInfo> bonusList)
        {
            var totalPower = 0.0;
            bonusList = new List<EffectivePetitBonusInfo>();
            var cardKey = cardRow.ID + "攻";

            List<DsPetitGirls.PetitGirlsRow> allPetitGirlsList;
            // Master rows of every selected girl, passed along in PetitGirlInfo so PetitBonusCalc
            // can see the whole selection. The list is null when nothing is selected, and the loop
            // below then has nothing to run.
            if (favePetitGirls.Count > 0)
            {
                allPetitGirlsList =
                                favePetitGirls
                                .Select(id => GirlFriendDeckCommon.PetitGirlsList[GirlFriendDeckCommon.MyPetitGirlsList[id].PetitGirlID])
                                .ToList();
            }
            else
            {
                allPetitGirlsList = null;
            }

            foreach (var petitGirlID in favePetitGirls)
            {
                var totalPetitPower = 0.0;
                var effectivePetitBonusList = new List<EffectivePetitBonusInfo>();
                // Cache hit: the stored power and bonus entries are reused as they are, without
                // calling PetitBonusCalc.
                if (petitBonusCalcResultList.ContainsKey(cardKey) && petitBonusCalcResultList[cardKey].ContainsKey(petitGirlID))
                {
                    var bonusListByCardKey = petitBonusCalcResultList[cardKey];
                    var petitBonusCalcResult = bonusListByCardKey[petitGirlID];

                    totalPower += petitBonusCalcResult.Power;
                    bonusList.AddRange(petitBonusCalcResult.BonusInfo.AsEnumerable());
                }
                else
                {
                    var myPetitGirlsRow = GirlFriendDeckCommon.MyPetitGirlsList[petitGirlID];
                    var petitGirlsRow = GirlFriendDeckCommon.PetitGirlsList[myPetitGirlsRow.PetitGirlID];
                    // One info object per girl. The fields set in the loop below are overwritten
                    // for each bonus before PetitBonusCalc reads them.
                    var petitGirlInfo = new PetitGirlInfo
                    {
                        PetitGirl = petitGirlsRow,
                        PetitGirls = allPetitGirlsList,
                        Power = cardRow.攻援,
                        Card = cardRow,
                        Girl = mainGirlsRow,
                        Kind = "攻"
                    };
                    var bonusNames = PetitGirlBonus.GetPetitGirlBonus(myPetitGirlsRow.PetitGirlID);

                    // Bonus names come from PetitGirlBonus in slot order with blank slots dropped,
                    // and each value is read from ボーナス値 at the same 1-based position.
                    // petitBonusTotal must hold every name here, because its indexer throws
                    // KeyNotFoundException for a missing key.
                    for (var i = 1; i <= bonusNames.Count; i++)
                    {
                        var bonusName = bonusNames[i - 1];
                        petitGirlInfo.PetitBonusName = bonusName;
                        petitGirlInfo.PetitBonusPower = Convert.ToDouble(myPetitGirlsRow["ボーナス値" + i.ToString()]);
                        petitGirlInfo.PetitBonusTotalPower = petitBonusTotal[bonusName];

                        var petitBonus = PetitBonusCalc.CalcPetitBonus(bonusName, petitGirlInfo);
                        // A negative result is dropped entirely: it neither adds to the power nor
                        // appears in the bonus list. A zero result is kept.
                        if (petitBonus >= 0)
                        {
                            effectivePetitBonusList.Add(new EffectivePetitBonusInfo
                            {
                                BonusName = bonusName,
                                BonusPower = petitGirlInfo.PetitBonusPower,
                                PetitGirlName = myPetitGirlsRow.名前,
                                Power = petitBonus,
                                CardID = petitGirlInfo.Card.ID
                            });
                            totalPetitPower += petitBonus;
                        }
                    }
                    // The card's inner dictionary may not exist yet, or may exist but have been
                    // emptied by ClearCalcResultByID. The Add below can't hit a duplicate because
                    // the cache miss for this girl was checked above.
                    if (!petitBonusCalcResultList.ContainsKey(cardKey))
                    {
                        petitBonusCalcResultList.Add(cardKey, new Dictionary<string, PetitBonusCalcResult>());
                    }
                    petitBonusCalcResultList[cardKey].Add(petitGirlID, new PetitBonusCalcResult { BonusInfo = effectivePetitBonusList, Power = totalPetitPower });

                    totalPower += totalPetitPower;
                    bonusList.AddRange(effectivePetitBonusList.AsEnumerable());
                }
            }

            return totalPower;
        }

        /// <summary>
        /// Defense-side twin of CalcPetitAtkBonus with the same steps. It uses the card's 守援 and
        /// the "守" cache key, so a card's attack and defense results are cached separately.
        /// </summary>
        public double CalcPetitDefBonus(DsCards.CardsRow cardRow, DsGirls.GirlsRow mainGirlsRow, out List<EffectivePetitBonusInfo> bonusList)
        {
            var totalPower = 0.0;
            bonusList = new List<EffectivePetitBonusInfo>();
            var cardKey = cardRow.ID + "守";

            List<DsPetitGirls.PetitGirlsRow> allPetitGirlsList;
            if (favePetitGirls.Count > 0)
            {
                allPetitGirlsList =
                                favePetitGirls
                                .Select(id => GirlFriendDeckCommon.PetitGirlsList[GirlFriendDeckCommon.MyPetitGirlsList[id].PetitGirlID])
                                .ToList();
            }
            else
            {
                allPetitGirlsList = null;
            }

            foreach (var petitGirlID in favePetitGirls)
            {
                var totalPetitPower = 0.0;
                var effectivePetitBonusList = new List<EffectivePetitBonusInfo>();
                if (petitBonusCalcResultList.ContainsKey(cardKey) && petitBonusCalcResultList[cardKey].ContainsKey(petitGirlID))
                {
                    var bonusListByCardKey = petitBonusCalcResultList[cardKey];
                    var petitBonusCalcResult = bonusListByCardKey[petitGirlID];

                    totalPower += petitBonusCalcResult.Power;
                    bonusList.AddRange(petitBonusCalcResult.BonusInfo.AsEnumerable());
                }
                else
                {
                    var myPetitGirlsRow = GirlFriendDeckCommon.MyPetitGirlsList[petitGirlID];
                    var petitGirlsRow = GirlFriendDeckCommon.PetitGirlsList[myPetitGirlsRow.PetitGirlID];
                    var petitGirlInfo = new PetitGirlInfo
                    {
                        PetitGirl = petitGirlsRow,
                        PetitGirls = allPetitGirlsList,
                        Power = cardRow.守援,
                        Card = cardRow,
                        Girl = mainGirlsRow,
                        Kind = "守"
                    };
                    var bonusNames = PetitGirlBonus.GetPetitGirlBonus(myPetitGirlsRow.PetitGirlID);

                    for (var i = 1; i <= bonusNames.Count; i++)
                    {
                        var bonusName = bonusNames[i - 1];
                        petitGirlInfo.PetitBonusName = bonusName;
                        petitGirlInfo.PetitBonusPower = Convert.ToDouble(myPetitGirlsRow["ボーナス値" + i.ToString()]);
                        petitGirlInfo.PetitBonusTotalPower = petitBonusTotal[bonusName];

                        var petitBonus = PetitBonusCalc.CalcPetitBonus(bonusName, petitGirlInfo);
                        if (petitBonus >= 0)
                        {
                            effectivePetitBonusList.Add(new EffectivePetitBonusInfo
                            {
                                BonusName = bonusName,
                                BonusPower = petitGirlInfo.PetitBonusPower,
                                PetitGirlName = myPetitGirlsRow.名前,
                                Power = petitBonus,
                                CardID = petitGirlInfo.Card.ID
                            });
                            totalPetitPower += petitBonus;
                        }
                    }
                    if (!petitBonusCalcResultList.ContainsKey(cardKey))
                    {
                        petitBonusCalcResultList.Add(cardKey, new Dictionary<string, PetitBonusCalcResult>());
                    }
                    petitBonusCalcResultList[cardKey].Add(petitGirlID, new PetitBonusCalcResult { BonusInfo = effectivePetitBonusList, Power = totalPetitPower });

                    totalPower += totalPetitPower;
                    bonusList.AddRange(effectivePetitBonusList.AsEnumerable());
                }
            }

            return totalPower;
        }
    }
}
