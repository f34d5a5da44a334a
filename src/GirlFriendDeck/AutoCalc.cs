/*
 * Suggests card IDs to add to the sub deck, filling the slots left free (CalcCommon.SubMax minus
 * the current sub count). AutoCalcHunters and AutoCalcRaid score every non-dummy card by adding it
 * alone to the current subs and reading that card's event power from DeckCalc, then keep the
 * strongest. AutoCalcDef and AutoCalcAtk group cards by the selection bonuses their girls carry.
 * They then call CreateSelectionBonusList and CreateAddCardList to seed picks from the best-placed
 * bonuses and fill any rest by raw stat. Last, they try swapping the weakest pick for the
 * strongest unused card while the deck total rises. Each method returns a list of suggested IDs,
 * not the whole sub deck.
 */
using AuoCalcCommon;
using GirlFriendDeck.DataSets;
using System;
using System.Linq;
using System.Collections.Generic;

namespace GirlFriendDeck
{
    static class AutoCalc
    {
        #region 自動探索用メソッド

        /// <summary>
        /// 守援付き用
        /// </summary>
        /// <param name="subIDs"></param>
        /// <param name="tmpBonusCardList"></param>
        /// <param name="selectionBonusTotalList"></param>
        /// <param name="selectBonusCardList"></param>
        /// <param name="addCardList"></param>
        /// <param name="lastCount"></param>
        private static void CreateAddCardList(List<string> subIDs, Dictionary<string, List<CardInfo>> tmpBonusCardList, Dictionary<string, SelectionBonusCount> selectionBonusTotalList, Dictionary<string, List<CardInfo>> selectBonusCardList, out Dictionary<string, CardInfo> addCardList, out int lastCount)
        {
            addCardList = new Dictionary<string, CardInfo>();

            // Free sub slots. When the subs already fill SubMax, this is zero or less and both
            // loops below stop before adding anything.
            lastCount = CalcCommon.SubMax - subIDs.Count;

            // Ranks bonuses by how many candidates they have (at most five), then by how many are
            // still missing once the deck's own cards are counted, then by the top-five power sum.
            // Only the first five bonuses in that order are considered.
            var sortTotalPower = selectionBonusTotalList.OrderByDescending(b => b.Value.MaxCount).ThenByDescending(b => b.Value.LastCount).ThenByDescending(b => b.Value.TotalPower).Take(5);

            foreach (var bonus in sortTotalPower)
            {
                if (lastCount <= 0)
                {
                    break;
                }

                // Candidates are walked strongest first, because CreateSelectionBonusList stored
                // them sorted by Power and removals below keep that order.
                for (int i = 0; i < selectBonusCardList[bonus.Key].Count; i++)
                {
                    if (lastCount <= 0)
                        break;

                    string id = selectBonusCardList[bonus.Key][i].ID;

                    // A card carrying several bonuses may already have been taken through an
                    // earlier bonus; it then uses no slot.
                    if (!addCardList.ContainsKey(id))
                    {
                        addCardList.Add(id, selectBonusCardList[bonus.Key][i]);
                        lastCount--;
                    }

                    // Takes the card out of every other bonus's candidate list so a later bonus
                    // cannot pick it again. This also happens when the card was a duplicate.
                    // tmpBonusCardList is read here only for its keys.
                    foreach (var b in tmpBonusCardList)
                    {
                        if (bonus.Key == b.Key)
                            continue;

                        var removeCardInfo = selectBonusCardList[b.Key].FirstOrDefault(c => c.ID == id);

                        if (removeCardInfo != null)
                        {
                            selectBonusCardList[b.Key].Remove(removeCardInfo);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the five strongest candidates per bonus by Power, with their power sum and how
        /// many there are. Example: seven cards of power 10 to 70 keep 70, 60, 50, 40 and 30,
        /// giving TotalPower 250 and MaxCount 5; a bonus with two cards gets MaxCount 2. Both
        /// outputs share the input's keys, which CreateAddCardList relies on when it indexes one by
        /// the other's key.
        /// </summary>
        private static void CreateSelectionBonusList(Dictionary<string, List<CardInfo>> tmpBonusCardList, out Dictionary<string, SelectionBonusCount> selectionBonusTotalList, out Dictionary<string, List<CardInfo>> selectBonusCardList)
        {
            selectionBonusTotalList = new Dictionary<string, SelectionBonusCount>();
            selectBonusCardList = new Dictionary<string, List<CardInfo>>();

            foreach (var list in tmpBonusCardList)
            {
                var results = list.Value.OrderByDescending(r => r.Power).ToList();

                selectBonusCardList.Add(list.Key, list.Value.OrderByDescending(r => r.Power).Take(5).ToList());

                selectionBonusTotalList.Add(
                    list.Key,
                    new SelectionBonusCount()
                    {
                        TotalPower = list.Value.OrderByDescending(r => r.Power).Take(5).Sum(r => r.Power),
                        MaxCount = results.Count > 5 ? 5 : results.Count
                    });
            }
        }

        /// <summary>
        /// Tally for one bonus. MaxCount is its candidate count capped at five, and CurrentCount is
        /// how many main or sub cards already carry it.
        /// </summary>
        sealed class SelectionBonusCount
        {
            public int TotalPower { get; set; }

            public int MaxCount { get; set; }

            public int CurrentCount { get; set; }

            /// <summary>
            /// Goes negative when the existing deck holds more cards with this bonus than MaxCount;
            /// such bonuses sort after the rest in CreateAddCardList.
            /// </summary>
            public int LastCount
            {
                get
                {
                    return MaxCount - CurrentCount;
                }
            }
        }

        #endregion

        #region いつもの
        /// <summary>
        /// Each trial deck is the existing subs plus one candidate, and the candidate's own power
        /// from CalcTotalEvent_Hunters is its score. The IDs with the highest scores are returned,
        /// as many as there are free slots.
        /// </summary>
        public static List<string> AutoCalcHunters(List<string> mainIDs, List<string> subIDs, List<string> activeSkillIDs, DsDeckCard deckCard, PetitCalc petitCalc)
        {
            Dictionary<string, CardInfo> cardList = new Dictionary<string, CardInfo>();
            object lockobj = new object();

            DeckCalc deck = new DeckCalc();

            // The filter runs through PLINQ, the dictionary insert is done under lockobj, and a
            // repeated ID keeps its first score.
            foreach (var card in deckCard.DeckCard.AsParallel().Where(r => !r.ダミー))
            {
                string id = card.ID;

                List<string> addSubIds = new List<string>();

                // A fresh list per card keeps each trial to exactly the existing subs plus this
                // one card.
                addSubIds.AddRange(subIDs);

                addSubIds.Add(id);

                Dictionary<string, PowerInfo> powerList;

                deck.CalcTotalEvent_Hunters(mainIDs, addSubIds, activeSkillIDs, petitCalc, out powerList);

                int totalPower = powerList[id].Power;

                var cardinfo = new CardInfo()
                {
                    ID = card.ID,
                    Name = card.名前,
                    Cost = card.コスト,
                    Power = totalPower
                };

                lock (lockobj)
                {
                    if (!cardList.ContainsKey(card.ID))
                    {
                        cardList.Add(card.ID, cardinfo);
                    }
                }
            }

            // Take with zero or a negative count yields an empty list, so a full sub deck gets no
            // suggestions.
            int unuseCount = CalcCommon.SubMax - subIDs.Count;

            return cardList.OrderByDescending(c => c.Value.Power).Take(unuseCount).Select(c => c.Key).ToList();
        }

        /// <summary>
        /// Same scoring as AutoCalcHunters, except that each trial deck is valued by
        /// CalcTotalEvent_Raid.
        /// </summary>
        public static List<string> AutoCalcRaid(List<string> mainIDs, List<string> subIDs, List<string> activeSkillIDs, DsDeckCard deckCard, PetitCalc petitCalc)
        {
            Dictionary<string, CardInfo> cardList = new Dictionary<string, CardInfo>();
            object lockobj = new object();

            DeckCalc deck = new DeckCalc();

            foreach (var card in deckCard.DeckCard.AsParallel().Where(r => !r.ダミー))
            {
                string id = card.ID;

                List<string> addSubIds = new List<string>();

                Dictionary<string, PowerInfo> powerList;

                addSubIds.AddRange(subIDs);

                addSubIds.Add(id);

                deck.CalcTotalEvent_Raid(mainIDs, addSubIds, activeSkillIDs, petitCalc, out powerList);

                int totalPower = powerList[id].Power;

                var cardinfo = new CardInfo()
                {
                    ID = card.ID,
                    Name = card.名前,
                    Cost = card.コスト,
                    Power = totalPower
                };

                lock (lockobj)
                {
                    if (!cardList.ContainsKey(card.ID))
                    {
                        cardList.Add(card.ID, cardinfo);
                    }
                }
            }

            // Zero or fewer free slots gives an empty result.
            int unuseCount = CalcCommon.SubMax - subIDs.Count;

            return cardList.OrderByDescending(c => c.Value.Power).Take(unuseCount).Select(c => c.Key).ToList();
        }

        /// <summary>
        /// Fills the free slots for defence in three steps: bonus-driven seeding, a 守援 fill, then a
        /// swap search scored by CalcTotalDef.
        /// </summary>
        public static List<string> AutoCalcDef(List<string> mainIDs, List<string> subIDs, List<string> activeSkillIDs, DsDeckCard deckCard, PetitCalc petitCalc)
        {
            Dictionary<string, CardInfo> idCardList = new Dictionary<string, CardInfo>();

            Dictionary<string, List<CardInfo>> selectBonusCardList = new Dictionary<string, List<CardInfo>>();
            Dictionary<string, SelectionBonusCount> selectionBonusTotalList;
            Dictionary<string, List<CardInfo>> selectionBonusCardList;
            Dictionary<string, CardInfo> addCardList;
            int leftEmptyCount;
            List<string> addIds;
            List<string> addSubIds;
            DeckCalc deck;
            Dictionary<string, PowerInfo> powerList;

            // This lookup includes dummy cards too, and a repeated ID keeps its first row. Power
            // here is the raw 守援 value used for all ranking below.
            foreach (var card in deckCard.DeckCard)
            {
                CardInfo cardInfo = new CardInfo()
                {
                    ID = card.ID,
                    Name = card.名前,
                    Cost = card.コスト,
                    Power = card.守援
                };

                if (!idCardList.ContainsKey(card.ID))
                {
                    idCardList.Add(card.ID, cardInfo);
                }
            }

            // Lists, for each defence bonus name, the non-dummy cards whose girl (looked up by
            // card name) carries it. A name repeated in DefBonus would make Add throw.
            foreach (var bonus in SelectionBonus.DefBonus)
            {
                selectBonusCardList.Add(bonus, new List<CardInfo>());

                foreach (var card in deckCard.DeckCard.Where(r => !r.ダミー))
                {
                    DsCards.CardsRow cardRow = GirlFriendDeckCommon.CardsList[card.ID];

                    foreach (var fName in SelectionBonus.GetGirlsSelectionBonus(cardRow.名前).DefBonus)
                    {
                        if (fName == bonus)
                            selectBonusCardList[bonus].Add(idCardList[cardRow.ID]);
                    }
                }
            }

            // selectBonusCardList keeps the full candidate lists, while selectionBonusCardList
            // receives the top five per bonus that the seeding draws from.
            CreateSelectionBonusList(selectBonusCardList, out selectionBonusTotalList, out selectionBonusCardList);

            // 既に守援付きの場合は、フリーにするため一時削除
            foreach (var id in mainIDs)
            {
                var g = GirlFriendDeckCommon.CardsList[id].名前;

                var spe = SelectionBonus.GetGirlsSelectionBonus(g);

                foreach (var fName in spe.DefBonus)
                {
                    // Each existing card with the bonus raises CurrentCount, which lowers that
                    // bonus's LastCount, and is dropped from the top-five pool. Every bonus a girl
                    // names must be a DefBonus key, or the dictionary indexer throws.
                    selectionBonusTotalList[fName].CurrentCount++;
                    var removeCardInfo = selectionBonusCardList[fName].FirstOrDefault(b => b.ID == id);

                    if (removeCardInfo != null)
                    {
                        selectionBonusCardList[fName].Remove(removeCardInfo);
                    }
                }
            }

            // 既に守援付きの場合は、フリーにするため一時削除
            foreach (var id in subIDs)
            {
                var g = GirlFriendDeckCommon.CardsList[id].名前;

                var spe = SelectionBonus.GetGirlsSelectionBonus(g);

                foreach (var fName in spe.DefBonus)
                {
                    selectionBonusTotalList[fName].CurrentCount++;
                    var removeCardInfo = selectionBonusCardList[fName].FirstOrDefault(b => b.ID == id);

                    if (removeCardInfo != null)
                    {
                        selectionBonusCardList[fName].Remove(removeCardInfo);
                    }
                }
            }

            // leftEmptyCount comes back as the slots the bonus seeding could not fill.
            CreateAddCardList(subIDs, selectBonusCardList, selectionBonusTotalList, selectionBonusCardList, out addCardList, out leftEmptyCount);

            if (leftEmptyCount > 0)
            {
                // Remaining slots go to the highest 守援 non-dummy cards not yet chosen.
                deckCard.DeckCard.Where(r => !addCardList.ContainsKey(r.ID) && !r.ダミー).OrderByDescending(r => r.守援).Take(leftEmptyCount).Select(r => r.ID).ToList().ForEach(
                    id =>
                    {
                        addCardList.Add(id, idCardList[id]);
                    });
            }

            addIds = addCardList.Select(c => c.Key).ToList();

            addSubIds = new List<string>();

            addSubIds.AddRange(subIDs);
            addSubIds.AddRange(addIds);

            deck = new DeckCalc();

            // basePower is the total for the existing subs plus the seeded picks. basePower2
            // tracks the best total the swap search finds.
            int basePower = deck.CalcTotalDef(mainIDs, addSubIds, activeSkillIDs, petitCalc, out powerList);
            int basePower2 = basePower;

            List<string> maxPowerIds = new List<string>();

            // Picks already tried as the swap-out card since the last improvement; once this
            // covers every pick, no swap is left.
            HashSet<string> mustIds = new HashSet<string>();

            // The loop variable is not read. Each pass restarts from the seeded picks but must
            // beat the best total so far. mustIds is not cleared between passes, so once a pass
            // has tried every pick, later passes stop at their first check.
            foreach (var id in addIds)
            {
                List<string> SubIdTmp = new List<string>(addIds);

                while (true)
                {
                    List<string> tmpAddSubIds = new List<string>(SubIdTmp);

                    // With no picks this stops at once. Otherwise the weakest untried pick by 守援
                    // is chosen, and the strongest non-dummy card outside the trial set replaces
                    // it. If no card is outside the set, the search ends.
                    if (addIds.Count == mustIds.Count)
                        break;

                    // 最低値を除き
                    string lowID = idCardList.Where(c => tmpAddSubIds.Contains(c.Key) && !mustIds.Contains(c.Key)).OrderBy(c => c.Value.Power).First().Key;

                    // 代わりに守護表からIDを補填する
                    var query = deckCard.DeckCard
                        .Where(r => !tmpAddSubIds.Contains(r.ID) && !r.ダミー)
                        .OrderByDescending(r => r.守援);

                    // 更新されないのは、納得する結果でないから
                    if (query.Count() == 0)
                        break;

                    // Example: picks A 100, B 200 and C 300, with D 400 the best outside card. A
                    // is swapped for D first. If the total rises, the set becomes B, C, D and the
                    // tried set resets; otherwise A is marked tried and B is swapped for D next.
                    string highID = query.First().ID;

                    tmpAddSubIds.Remove(lowID);
                    tmpAddSubIds.Add(highID);

                    List<string> addSubIds2 = new List<string>();
                    addSubIds2.AddRange(subIDs);
                    addSubIds2.AddRange(tmpAddSubIds);

                    // The trial total counts the existing subs plus the swapped picks, the same
                    // way basePower was measured.
                    int totalPower = deck.CalcTotalDef(mainIDs, addSubIds2, activeSkillIDs, petitCalc, out powerList);

                    // Marked before the comparison; an improvement clears the set anyway, since
                    // the trial set changed.
                    mustIds.Add(lowID);

                    // 弱きを助け強きをくじく
                    if (totalPower > basePower2)
                    {
                        // The improved set becomes the base for the next swap. Later iterations
                        // copy it rather than change it, so maxPowerIds keeps this result.
                        mustIds.Clear();
                        SubIdTmp = tmpAddSubIds;
                        basePower2 = totalPower;
                        maxPowerIds = tmpAddSubIds;
                    }
                }
            }

            // maxPowerIds is filled only after an improvement, so the seeded picks are returned
            // when no swap beat basePower.
            return basePower < basePower2 ? maxPowerIds : addIds;
        }

        /// <summary>
        /// Same steps as AutoCalcDef, but candidates are ranked by 攻援 and decks are scored by
        /// CalcTotalAtk.
        /// </summary>
        public static List<string> AutoCalcAtk(List<string> mainIDs, List<string> subIDs, List<string> activeSkillIDs, DsDeckCard deckCard, PetitCalc petitCalc)
        {
            Dictionary<string, CardInfo> idCardList = new Dictionary<string, CardInfo>();

            Dictionary<string, List<CardInfo>> selectBonusCardList = new Dictionary<string, List<CardInfo>>();
            Dictionary<string, SelectionBonusCount> selectionBonusTotalList;
            Dictionary<string, List<CardInfo>> selectionBonusCardList;
            Dictionary<string, CardInfo> addCardList;
            int leftEmptyCount;
            List<string> addIds;
            List<string> addSubIds;
            Dictionary<string, PowerInfo> powerList;

            // Includes dummy cards, and the first row wins for a repeated ID; Power holds the 攻援
            // value.
            foreach (var card in deckCard.DeckCard)
            {
                CardInfo cardInfo = new CardInfo()
                {
                    ID = card.ID,
                    Name = card.名前,
                    Cost = card.コスト,
                    Power = card.攻援
                };

                if (!idCardList.ContainsKey(card.ID))
                {
                    idCardList.Add(card.ID, cardInfo);
                }
            }

            // Groups non-dummy cards by attack bonus. A name repeated in AtkBonus would make Add
            // throw.
            foreach (var bonus in SelectionBonus.AtkBonus)
            {
                selectBonusCardList.Add(bonus, new List<CardInfo>());

                foreach (var card in deckCard.DeckCard.Where(r => !r.ダミー))
                {
                    DsCards.CardsRow cardRow = GirlFriendDeckCommon.CardsList[card.ID];

                    foreach (var fName in SelectionBonus.GetGirlsSelectionBonus(cardRow.名前).AtkBonus)
                    {
                        if (fName == bonus)
                            selectBonusCardList[bonus].Add(idCardList[cardRow.ID]);
                    }
                }
            }

            CreateSelectionBonusList(selectBonusCardList, out selectionBonusTotalList, out selectionBonusCardList);

            // 既に守援付きの場合は、フリーにするため一時削除
            foreach (var id in mainIDs)
            {
                var g = GirlFriendDeckCommon.CardsList[id].名前;

                var spe = SelectionBonus.GetGirlsSelectionBonus(g);

                foreach (var fName in spe.AtkBonus)
                {
                    // Counts the existing card toward the bonus and removes it from the top-five
                    // pool. Each bonus the girl names must be an AtkBonus key.
                    selectionBonusTotalList[fName].CurrentCount++;
                    var removeCardInfo = selectionBonusCardList[fName].FirstOrDefault(b => b.ID == id);

                    if (removeCardInfo != null)
                    {
                        selectionBonusCardList[fName].Remove(removeCardInfo);
                    }
                }
            }

            // 既に守援付きの場合は、フリーにするため一時削除
            foreach (var id in subIDs)
            {
                var g = GirlFriendDeckCommon.CardsList[id].名前;

                var spe = SelectionBonus.GetGirlsSelectionBonus(g);

                foreach (var fName in spe.AtkBonus)
                {
                    selectionBonusTotalList[fName].CurrentCount++;
                    var removeCardInfo = selectionBonusCardList[fName].FirstOrDefault(b => b.ID == id);

                    if (removeCardInfo != null)
                    {
                        selectionBonusCardList[fName].Remove(removeCardInfo);
                    }
                }
            }

            CreateAddCardList(subIDs, selectBonusCardList, selectionBonusTotalList, selectionBonusCardList, out addCardList, out leftEmptyCount);

            if (leftEmptyCount > 0)
            {
                // Fills leftover slots with the strongest 攻援 non-dummy cards not already seeded.
                deckCard.DeckCard.Where(r => !addCardList.ContainsKey(r.ID) && !r.ダミー).OrderByDescending(r => r.攻援).Take(leftEmptyCount).Select(r => r.ID).ToList().ForEach(
                    id =>
                    {
                        addCardList.Add(id, idCardList[id]);
                    });
            }

            addIds = addCardList.Select(c => c.Key).ToList();

            addSubIds = new List<string>();

            addSubIds.AddRange(subIDs);
            addSubIds.AddRange(addIds);

            DeckCalc deck = new DeckCalc();

            // Baseline attack total for the existing subs plus the seeded picks, which the swap
            // search must beat.
            int basePower = deck.CalcTotalAtk(mainIDs, addSubIds, activeSkillIDs, petitCalc, out powerList);
            int basePower2 = basePower;

            List<string> maxPowerIds = new List<string>();

            HashSet<string> mustIds = new HashSet<string>();

            foreach (var id in addIds)
            {
                List<string> SubIdTmp = new List<string>(addIds);

                while (true)
                {
                    List<string> tmpAddSubIds = new List<string>(SubIdTmp);

                    // Ends the pass once every pick in the current set was tried without
                    // improvement, or at once when nothing was seeded.
                    if (addIds.Count == mustIds.Count)
                        break;

                    // 最低値を除き
                    string lowID = idCardList.Where(c => tmpAddSubIds.Contains(c.Key) && !mustIds.Contains(c.Key)).OrderBy(c => c.Value.Power).First().Key;

                    // 代わりに守護表からIDを補填する
                    var query = deckCard.DeckCard
                        .Where(r => !tmpAddSubIds.Contains(r.ID) && !r.ダミー)
                        .OrderByDescending(r => r.攻援);


                    // 更新されないのは、納得する結果でないから
                    if (query.Count() == 0)
                        break;

                    // Always the strongest card outside the trial set. After a failed swap, the
                    // same card is offered for the next weakest pick.
                    string highID = query.First().ID;

                    tmpAddSubIds.Remove(lowID);
                    tmpAddSubIds.Add(highID);

                    List<string> addSubIds2 = new List<string>();
                    addSubIds2.AddRange(subIDs);
                    addSubIds2.AddRange(tmpAddSubIds);

                    int totalPower = deck.CalcTotalAtk(mainIDs, addSubIds2, activeSkillIDs, petitCalc, out powerList);

                    // A failed swap leaves lowID marked as tried, and the next iteration restarts
                    // from the unchanged SubIdTmp.
                    mustIds.Add(lowID);

                    // An improvement resets the tried set, so every remaining pick can be swapped
                    // again against the new best total.
                    if (totalPower > basePower2)//弱きを助け強きをくじく
                    {
                        mustIds.Clear();
                        SubIdTmp = tmpAddSubIds;
                        basePower2 = totalPower;
                        maxPowerIds = tmpAddSubIds;
                    }
                }
            }

            // Returns the seeded picks unless the swap search found a higher attack total.
            return basePower < basePower2 ? maxPowerIds : addIds;
        }
        #endregion

    }
}
