/*
 * Computes the total power of a deck of card IDs, split into main and sub members, under one of
 * four calculation modes chosen through SetCalcType. Every mode follows the same path. It reads
 * global settings from CalcCommon and card data from GirlFriendDeckCommon, and it collects the
 * active skills of the deck. For 攻援 and 守援 only, it first works out the selection bonus. It then
 * prices each main card, lets GetSubSkillInfo decide which sub cards receive the skill effects,
 * and prices each sub card. Each card's value is stored in a PowerInfo, and the card values are
 * summed. The instance holds the chosen delegate, RaidBossType and a per-ID cache of
 * selection-bonus keys that only ClearCache and ClearCacheByID empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GirlFriendDeck.DataSets;

namespace GirlFriendDeck
{
    /// <summary>
    /// 各種計算処理クラス
    /// </summary>
    internal sealed class DeckCalc
    {

        #region プロパティ

        /// <summary>
        /// レイドボスの種別を設定します。
        /// </summary>
        public RaidBoss RaidBossType { get; set; }

        #endregion

        #region パブリックメソッド

        /// <summary>
        /// 特定のキーのキャッシュを削除する
        /// </summary>
        public void ClearCacheByID(string id)
        {
            // The cached key for an ID is never rebuilt on its own, so call this after that card's
            // 名前, レア, コスト, 進展 or 種別 changes. An ID that is not cached is ignored.
            if (girlDistinctGirlBonusList.ContainsKey(id))
            {
                girlDistinctGirlBonusList.Remove(id);
            }
        }

        /// <summary>
        /// キャッシュを削除する
        /// </summary>
        public void ClearCache()
        {
            // Drops every cached selection-bonus key. Later calls rebuild keys on demand from the
            // current card rows.
            girlDistinctGirlBonusList.Clear();
        }

        /// <summary>
        /// 計算種別を設定します。
        /// </summary>
        /// <param name="calcType">計算種別</param>
        public void SetCalcType(CalcType calcType)
        {
            // The method groups bind to the private overloads that take isCalcBonus, because only
            // those match the CalcFunc signature. A CalcType value outside these four cases leaves
            // currentCalc as it was, which is null if this method has never run.
            switch (calcType)
            {
                case CalcType.攻援:
                    currentCalc = this.CalcTotalAtk;
                    break;
                case CalcType.守援:
                    currentCalc = this.CalcTotalDef;
                    break;
                case CalcType.ハンターズ:
                    currentCalc = this.CalcTotalEvent_Hunters;
                    break;
                case CalcType.レイド:
                    currentCalc = this.CalcTotalEvent_Raid;
                    break;
            }
        }

        /// <summary>
        /// イベントの合計値を計算する（レイド）
        /// </summary>
        public static void GetEventTotal(Dictionary<string, PowerInfo> atkList, out int totalPower)
        {
            // Sums BasePower, not Power, and truncates each card separately. A main card counts at
            // AtkCost percent and a sub card at half that. Example: with BasePower 10000 and
            // AtkCost 150, a main card adds 15000 and a sub card adds 7500. RaidBossType is not
            // consulted here.
            int totalMain = atkList.Where(p => p.Value.IsMain).Sum(p => (int)(p.Value.BasePower * (double)CalcCommon.AtkCost / 100));
            int totalSub = atkList.Where(p => !p.Value.IsMain).Sum(p => (int)(p.Value.BasePower * (double)CalcCommon.AtkCost / 200));
            totalPower = totalMain + totalSub;
        }

        /// <summary>
        /// イベントの合計値を計算する（ハンターズ）
        /// </summary>
        public static void GetEventTotalHouse(Dictionary<string, PowerInfo> atkList, out int totalPower)
        {
            // Main cards count double and sub cards count at 1.6 times, with each sub value
            // truncated to an int. Example: a BasePower of 10001 gives 20002 for a main card and
            // 16001 for a sub card (16001.6 truncated).
            int totalMain = atkList.Where(p => p.Value.IsMain).Sum(p => p.Value.BasePower * 2);
            int totalSub = atkList.Where(p => !p.Value.IsMain).Sum(p => (int)(p.Value.BasePower * 1.6));
            totalPower = totalMain + totalSub;
        }

        /// <summary>
        /// 合計値を計算する
        /// </summary>
        public int CalcTotal(List<string> mainIDs, List<string> subIDs, List<string> activeSkillId, PetitCalc petitCalc, out Dictionary<string, PowerInfo> powerList, out BonusInfo bonusInfo, out List<PetitCalc.EffectivePetitBonusInfo> effectivePetitBonusInfo)
        {
            // Passing true makes the chosen calculation fill bonusInfo and the effective petit
            // bonus list. Invoking currentCalc before SetCalcType has run throws
            // NullReferenceException, because the delegate is still null.
            return currentCalc(mainIDs, subIDs, activeSkillId, petitCalc, true, out powerList, out bonusInfo, out effectivePetitBonusInfo);
        }

        /// <summary>
        /// 合計値を計算する
        /// </summary>
        public int CalcTotal(List<string> mainIDs, List<string> subIDs, List<string> activeSkillId, PetitCalc petitCalc, out Dictionary<string, PowerInfo> atkList)
        {
            // This is the cheaper variant. With isCalcBonus false, the bonus object and petit list
            // are still created but left unfilled, and they are discarded here.
            return currentCalc(mainIDs, subIDs, activeSkillId, petitCalc, false, out atkList, out _, out _);
        }

        #endregion

        #region プライベート

        /// <summary>
        /// 同じガールズボーナスの組合せを判定するためのキーを返す
        /// </summary>
        private string GetDistinctGirlsBonus(string id)
        {
            // The key joins 名前, レア, コスト, 進展 and 種別 with "/", so two different IDs with equal
            // values in those fields share one key. CalcTotalSelectionBonus then counts such cards
            // only once.
            if (girlDistinctGirlBonusList.ContainsKey(id))
            {
                return girlDistinctGirlBonusList[id];
            }
            else
            {
                var cardRow = GirlFriendDeckCommon.CardsList[id];

                StringBuilder sb = new StringBuilder(64);
                sb.Append(cardRow.名前);
                sb.Append("/");
                sb.Append(cardRow.レア);
                sb.Append("/");
                sb.Append(cardRow.コスト);
                sb.Append("/");
                sb.Append(cardRow.進展);
                sb.Append("/");
                sb.Append(cardRow.種別);
                var result = sb.ToString();
                girlDistinctGirlBonusList.Add(id, result);
                return result;

            }
        }

        /// <summary>
        /// 誕生日のボーナス（各種計算で共通）
        /// </summary>
        private static double GetBirthdayBonus(DsGirls.GirlsRow girlsRow)
        {
            // Adds 20 percentage points to the card bonus when the configured birthday is set and
            // equals the girl's 誕生日 exactly. An empty or null setting never matches.
            if (!string.IsNullOrEmpty(CalcCommon.Birthday) && girlsRow.誕生日 == CalcCommon.Birthday)
            {
                return 20.0;
            }
            else
            {
                return 0.0;
            }

        }

        /// <summary>
        /// デートボーナス（各種計算で共通）
        /// </summary>
        private static double GetDateBonus(DsCards.CardsRow cardRow)
        {
            // Only the single card whose ID equals CalcCommon.DateID gets a date bonus. Its レア
            // string must name a Rare member exactly, since Enum.Parse is case-sensitive here and
            // throws ArgumentException otherwise.
            if (CalcCommon.DateID == cardRow.ID)
            {
                return GirlFriendCommon.Card.GetDateBonus((GirlFriendCommon.Rare)Enum.Parse(typeof(GirlFriendCommon.Rare), cardRow.レア), cardRow.進展);
            }
            else
            {
                return 0.0;
            }
        }

        /// <summary>
        /// 共通のボーナス値を取得するための関数
        /// </summary>
        private static void GetCommonBonusValue(out string club, out HashSet<string> items, out string ownKind)
        {
            // Each owned item flag adds one attribute name to the set. The calculations test
            // items.Contains(card 属性), so the item bonus applies only when card attributes use
            // exactly the strings "Sweet", "Cool" and "Pop".
            items = new HashSet<string>();
            if (CalcCommon.HasRocker) { items.Add("Sweet"); }
            if (CalcCommon.HasWhiteBoard) { items.Add("Cool"); }
            if (CalcCommon.HasTv) { items.Add("Pop"); }
            ownKind = CalcCommon.Attribute;
            club = CalcCommon.Club;
        }

        /// <summary>
        /// 攻援計算で使用するボーナス値を取得するための関数
        /// </summary>
        private static void GetCalcAtkBonusValue(out int rolePower)
        {

            // The role is matched by exact string. The two leader roles pay in both attack and
            // defence modes, but only 攻キャプテン pays here. Any other role, including null, gives 0.
            string role = CalcCommon.Role;
            if (role == "部長")
            {
                rolePower = CalcCommon.ClubLeaderBonus;
            }
            else if (role == "副部長")
            {
                rolePower = CalcCommon.ClubSubLeaderBonus;
            }
            else if (role == "攻キャプテン")
            {
                rolePower = CalcCommon.ClubAtkBonus;
            }
            else
            {
                rolePower = 0;
            }
        }

        /// <summary>
        /// IsUp is the inverse of the skill's IsDown flag. ID keeps the owning card's ID so that
        /// own-card skills can be matched against it in CalcMainSkillPower. Attr is copied as a
        /// string and later tested by substring.
        /// </summary>
        private static ActiveSkill CreateActiveSkill(double power, double subPower, bool isActive, DsCards.CardsRow skillCardRow, GirlFriendCommon.SkillInfo skill)
        {
            return new ActiveSkill()
            {
                Power = power,
                SubPower = subPower,
                ID = skillCardRow.ID,
                IsActive = isActive,
                IsUp = !skill.IsDown,
                IsSub = skill.IsSub,
                IsOwn = skillCardRow.自身スキル,
                IsAll = skillCardRow.全属性スキル,
                IsSame = skillCardRow.同ガールスキル,
                IsAddSub = skillCardRow.プラス副選抜,
                Attr = skillCardRow.スキル属性,
                Name = skillCardRow.スキル,
                GirlName = skillCardRow.名前
            };
        }

        /// <summary>
        /// Produces one entry for every main card, including non-attack skills, whose Power stays
        /// 0. BonusInfo.Skills therefore lists the skill of every main card. Sub cards contribute
        /// only under the narrower rule in the second loop.
        /// </summary>
        private static List<ActiveSkill> GetCalcAtkSkill(List<string> mainIDs, List<string> subIDs, List<string> activeSkillIds)
        {
            List<ActiveSkill> retSkills = new List<ActiveSkill>();

            foreach (var item in mainIDs)
            {
                var skillCardRow = GirlFriendDeckCommon.CardsList[item];
                var skill = GirlFriendDeckCommon.Skills[skillCardRow.スキル];
                double power = 0;
                double subPower = 0;
                if (skill.IsAttack)
                {
                    GetCalcSkillPower(skillCardRow, skill, out power, out subPower);
                }
                // A main card's skill counts only if its ID is in activeSkillIds. A スイッチ card
                // whose スイッチモード is false is forced inactive while in the main group.
                var oneActive = activeSkillIds.Contains(item);
                if (skillCardRow.スイッチ && !skillCardRow.スイッチモード)
                {
                    oneActive = false;
                }

                retSkills.Add(CreateActiveSkill(power, subPower, oneActive, skillCardRow, skill));
            }
            // A sub card adds a skill only when it is listed as active and is exactly the case
            // excluded from the main group: スイッチ true with スイッチモード false. All other sub cards add
            // no entry.
            foreach (var item in subIDs)
            {
                if (activeSkillIds.Contains(item))
                {
                    var skillCardRow = GirlFriendDeckCommon.CardsList[item];
                    if (skillCardRow.スイッチ && !skillCardRow.スイッチモード)
                    {
                        var skill = GirlFriendDeckCommon.Skills[skillCardRow.スキル];
                        double power = 0;
                        double subPower = 0;
                        if (skill.IsAttack)
                        {
                            GetCalcSkillPower(skillCardRow, skill, out power, out subPower);
                        }
                        // Sub entries are always created as active, since they were already
                        // filtered on the active list above.
                        retSkills.Add(CreateActiveSkill(power, subPower, true, skillCardRow, skill));
                    }
                }
            }
            return retSkills;
        }

        /// <summary>
        /// スキル値を取得するための関数
        /// </summary>
        private static void GetCalcSkillPower(DsCards.CardsRow skillCardRow, GirlFriendCommon.SkillInfo skill, out double power, out double subPower)
        {
            // A down skill keeps power 0. SubPower is copied from power only for プラス副選抜 cards, and
            // only SubPower feeds the add-sub effects in GetSubSkillInfo.
            power = 0;
            subPower = 0;
            if (!skill.IsDown)
            {
                power = GirlFriendDeckCommon.Card.GetSkillPower(skillCardRow, skill);
                if (skillCardRow.プラス副選抜)
                {
                    subPower = power;
                }
            }
        }

        /// <summary>
        /// 守援計算で使用するボーナス値を取得するための関数
        /// </summary>
        private static void GetCalcDefBonusValue(out int rolePower)
        {

            string role = CalcCommon.Role;
            if (role == "部長")
            {
                rolePower = CalcCommon.ClubLeaderBonus;
            }
            else if (role == "副部長")
            {
                rolePower = CalcCommon.ClubSubLeaderBonus;
            }
            else if (role == "守キャプテン")
            {
                rolePower = CalcCommon.ClubDefBonus;
            }
            else
            {
                rolePower = 0;
            }

        }

        /// <summary>
        /// 守援計算で使用するスキル値を取得するための関数
        /// </summary>
        private static List<ActiveSkill> GetCalcDefSkill(List<string> mainIDs, List<string> subIDs, List<string> activeSkillIds)
        {
            // Mirrors GetCalcAtkSkill, including the switch rules, but gives a power only to
            // skills flagged IsDefense.
            List<ActiveSkill> retSkills = new List<ActiveSkill>();

            foreach (var item in mainIDs)
            {
                var skillCardRow = GirlFriendDeckCommon.CardsList[item];
                var skill = GirlFriendDeckCommon.Skills[skillCardRow.スキル];
                double power = 0;
                double subPower = 0;
                if (skill.IsDefense)
                {
                    GetCalcSkillPower(skillCardRow, skill, out power, out subPower);
                }
                var oneActive = activeSkillIds.Contains(item);
                if (skillCardRow.スイッチ && !skillCardRow.スイッチモード)
                {
                    oneActive = false;
                }

                retSkills.Add(CreateActiveSkill(power, subPower, oneActive, skillCardRow, skill));
            }
            foreach (var item in subIDs)
            {
                if (activeSkillIds.Contains(item))
                {
                    var skillCardRow = GirlFriendDeckCommon.CardsList[item];
                    if (skillCardRow.スイッチ && !skillCardRow.スイッチモード)
                    {
                        var skill = GirlFriendDeckCommon.Skills[skillCardRow.スキル];
                        double power = 0;
                        double subPower = 0;
                        if (skill.IsDefense)
                        {
                            GetCalcSkillPower(skillCardRow, skill, out power, out subPower);
                        }
                        retSkills.Add(CreateActiveSkill(power, subPower, true, skillCardRow, skill));
                    }
                }
            }
            return retSkills;
        }

        private static Dictionary<string, int> GetPetitSelectionBonus(PetitCalc petitCalc, CalcType calcType)
        {
            // Counts how often each petit selection bonus name occurs. With a petit list of A, A,
            // B, where both names are in the mode's set, the result is {A:2, B:1}.
            Dictionary<string, int> selectionList = new Dictionary<string, int>();
            var bonus = petitCalc.GetPetitSelectionBonus();
            foreach (var item in bonus)
            {

                // Because && binds tighter than ||, this reads as (攻援 and in AtkBonus) or (守援 and
                // in DefBonus). For the Hunters and raid types nothing is counted.
                if (calcType == CalcType.攻援 && SelectionBonus.AtkBonus.Contains(item) || calcType == CalcType.守援 && SelectionBonus.DefBonus.Contains(item))
                {
                    if (selectionList.ContainsKey(item))
                    {
                        selectionList[item]++;
                    }
                    else
                    {
                        selectionList.Add(item, 1);
                    }
                }
            }

            return selectionList;
        }

        private void CalcTotalSelectionBonus(CalcType calcType, List<string> mainIDs, List<string> subIDs, PetitCalc petitCalc, out int selectionBonusTotal, out Dictionary<string, int> selectionBonusPower, out SelectionBonusList selectionBonusList)
        {
            // Main and sub members are pooled, so a girl in the sub group counts toward selection
            // bonuses the same as one in the main group.
            List<string> allList = new List<string>(mainIDs.Count + subIDs.Count);

            allList.AddRange(mainIDs);
            allList.AddRange(subIDs);

            Dictionary<string, int> totalList = new Dictionary<string, int>();
            Dictionary<string, int> additionalList = new Dictionary<string, int>();
            Dictionary<string, int> petitBonusList = GetPetitSelectionBonus(petitCalc, calcType);

            // The result object holds references to the same dictionaries that the loop below
            // fills, so every count added later shows up in selectionBonusList.
            selectionBonusList = new SelectionBonusList
            {
                TotalSelectionList = totalList,
                AdditionoalSelectionList = additionalList,
                PetitSelectionList = petitBonusList
            };


            selectionBonusTotal = 0;

            HashSet<string> distinctGirls = new HashSet<string>();
            foreach (var item in allList)
            {

                // Cards that share a distinct key are counted once. Two copies of the same card
                // variant therefore add one count, not two, to each of the girl's bonus targets.
                var key = GetDistinctGirlsBonus(item);
                if (!distinctGirls.Contains(key))
                {
                    distinctGirls.Add(key);
                    var cardRow = GirlFriendDeckCommon.CardsList[item];
                    // Each target returned for this calculation type gains one count per distinct
                    // card, so a girl with three targets adds 1 to three entries.
                    var bonusInfo = SelectionBonus.GetGirlsSelectionBonus(cardRow.名前);

                    var allTarget = bonusInfo.GetBonus(calcType);
                    foreach (var target in allTarget)
                    {
                        if (!totalList.ContainsKey(target))
                        {
                            totalList.Add(target, 0);
                        }
                        totalList[target] = totalList[target] + 1;
                    }

                    if (!string.IsNullOrEmpty(cardRow.特殊センバツ))
                    {
                        SelectionBonus.SelectionBonusInfo selectionBonusInfo = SelectionBonus.GetSelectionBonusInfo(cardRow.特殊センバツ);
                        // The special selection is gated on IsAttack even in the 守援 mode. IsAppend
                        // and IsSpecial are checked independently, so one card can add to both the
                        // additional list and the total list.
                        if (selectionBonusInfo.IsAttack)
                        {
                            if (selectionBonusInfo.IsAppend)
                            {
                                if (!additionalList.ContainsKey(cardRow.特殊センバツ))
                                {
                                    additionalList.Add(cardRow.特殊センバツ, 0);
                                }
                                additionalList[cardRow.特殊センバツ] = additionalList[cardRow.特殊センバツ] + 1;
                            }
                            if (selectionBonusInfo.IsSpecial)
                            {
                                if (!totalList.ContainsKey(cardRow.特殊センバツ))
                                {
                                    totalList.Add(cardRow.特殊センバツ, 0);
                                }
                                totalList[cardRow.特殊センバツ] = totalList[cardRow.特殊センバツ] + 1;
                            }
                        }
                    }
                }
            }
            // The counts are turned into percentages only after every card has been counted,
            // because capping and ranking need the final counts.
            CalcSelectionBonus(totalList, additionalList, petitBonusList, out selectionBonusTotal, out selectionBonusPower);
        }

        private static void CalcSelectionBonus(Dictionary<string, int> bonusList, Dictionary<string, int> additionalBonusList, Dictionary<string, int> petitBonusList, out int selectionBonusTotal, out Dictionary<string, int> selectionBonusPower)
        {
            // Each regular count is capped at 5 before the petit count for the same name is added.
            // Petit-only names are then added uncapped. SelectBonus must hold at least as many
            // entries as the largest combined count.
            Dictionary<string, int> cutList = new Dictionary<string, int>();

            foreach (var item in bonusList)
            {
                cutList.Add(item.Key, item.Value > 5 ? 5 : item.Value);
                if (petitBonusList.ContainsKey(item.Key))
                {
                    cutList[item.Key] += petitBonusList[item.Key];
                }
            }

            foreach (var item in petitBonusList)
            {
                if (!cutList.ContainsKey(item.Key))
                {
                    cutList.Add(item.Key, item.Value);
                }
            }

            selectionBonusPower = new Dictionary<string, int>();
            selectionBonusTotal = 0;

            // Only the five largest counts pay. The stable LINQ ordering breaks ties by insertion
            // order. Example: counts {X:7, Y:2} plus petit {Y:1, Z:1} become {X:5, Y:3, Z:1},
            // which pays SelectBonus[4] + SelectBonus[2] + SelectBonus[0].
            foreach (var item in cutList.OrderByDescending(b => b.Value).Take(5))
            {
                var power = CalcCommon.SelectBonus[item.Value - 1];
                selectionBonusPower.Add(item.Key, power);
                selectionBonusTotal = selectionBonusTotal + power;
            }
            // Additional selections pay from SpSelectBonus by raw count, outside the top-five
            // limit. Their count is never capped, so a count of n reads SpSelectBonus[n-1].
            foreach (var item in additionalBonusList)
            {
                var power = CalcCommon.SpSelectBonus[item.Value - 1];
                selectionBonusPower.Add(item.Key, power);
                selectionBonusTotal = selectionBonusTotal + power;
            }
        }

        /// <summary>
        /// 副選抜情報を取得する
        /// </summary>
        private static void GetSubSkillInfo(List<string> subIDs, List<ActiveSkill> skills, bool isSubAll, out Dictionary<string, double> subAddSkillPower, out Dictionary<string, int> subSkillTarget, out Dictionary<string, string> subAddSkillTarget)
        {
            Dictionary<string, double> tmpSubAddSkillPower;
            // Every AttrList key and "All" is pre-seeded at 0, so the per-attribute += below can
            // index without a ContainsKey check, provided the card's 属性 is one of those keys.
            // Girl-name keys are added on demand.
            tmpSubAddSkillPower = GirlFriendCommon.Status.AttrList.ToDictionary(a => a.Key, a => 0.0);
            tmpSubAddSkillPower.Add("All", 0.0);

            // Sub-directed skills reach at most the first 10 sub members in list order. The raid
            // and Hunters modes can lift this limit to 999 through their SubAll settings.
            int takeCount = 10;
            if (isSubAll)
            {
                takeCount = 999;
            }

            Dictionary<string, int> tmpSubSkillTarget = new Dictionary<string, int>();

            var subTargetData = subIDs.Select(id => new { Id = id, 属性 = GirlFriendDeckCommon.CardsList[id].属性, Name = GirlFriendDeckCommon.CardsList[id].名前 }).ToList();

            // Only skills that are active and up take part. IsSub skills add their Power to
            // specific sub IDs. IsAddSub skills instead pool their SubPower under a key, and that
            // key is later bound to one sub ID.
            skills.ForEach(s =>
            {
                if (s.IsActive)
                {
                    if (s.IsUp)
                    {
                        if (s.IsSub)
                        {
                            if (s.IsAll)
                            {
                                foreach (var item in subTargetData.Take(takeCount))
                                {
                                    if (tmpSubSkillTarget.ContainsKey(item.Id))
                                    {
                                        // Power is truncated to int before it is summed, so two
                                        // skills of 12.5 add 24, not 25.
                                        tmpSubSkillTarget[item.Id] += (int)s.Power;
                                    }
                                    else
                                    {
                                        tmpSubSkillTarget.Add(item.Id, (int)s.Power);
                                    }
                                }
                            }
                            else
                            {
                                // Attr is a string, so Contains is a substring test: an Attr value
                                // that contains several attribute names matches sub members of any
                                // of them.
                                foreach (var item in subTargetData.Where(t => s.Attr.Contains(t.属性)).Take(takeCount))
                                {
                                    if (tmpSubSkillTarget.ContainsKey(item.Id))
                                    {
                                        tmpSubSkillTarget[item.Id] += (int)s.Power;
                                    }
                                    else
                                    {
                                        tmpSubSkillTarget.Add(item.Id, (int)s.Power);
                                    }
                                }
                            }
                        }
                        else if (s.IsAddSub)
                        {
                            // The else-if means a skill flagged IsSub never contributes add-sub
                            // power, even if it also has IsAddSub.
                            if (s.IsAll)
                            {
                                tmpSubAddSkillPower["All"] += s.SubPower;
                            }
                            else if (s.IsSame)
                            {
                                if (!tmpSubAddSkillPower.ContainsKey(s.GirlName))
                                {
                                    tmpSubAddSkillPower.Add(s.GirlName, 0.0);
                                }
                                tmpSubAddSkillPower[s.GirlName] += s.SubPower;
                            }
                            else
                            {
                                // Here the key is the attribute of the skill's own card, not the
                                // skill's Attr. A card outside the seeded AttrList keys makes this
                                // lookup throw.
                                tmpSubAddSkillPower[GirlFriendDeckCommon.CardsList[s.ID].属性] += s.SubPower;
                            }
                        }
                    }
                }
            });

            subSkillTarget = tmpSubSkillTarget;
            subAddSkillPower = tmpSubAddSkillPower;

            subAddSkillTarget = new Dictionary<string, string>();
            // For each attribute, only the first sub member with that attribute is bound as the
            // receiver. Example: subs [s1 Cool, s2 Cool, s3 Pop] bind Cool to s1 and Pop to s3.
            foreach (var attr in GirlFriendCommon.Status.AttrList)
            {
                if (subTargetData.Any(s => s.属性 == attr.Key))
                {
                    subAddSkillTarget.Add(attr.Key, subTargetData.Where(s => s.属性 == attr.Key).First().Id);
                }
            }

            foreach (ActiveSkill s in skills)
            {
                // Same-girl add-sub power goes to the first sub card with that 名前. The ContainsKey
                // check prevents a duplicate-key exception when two skills name the same girl.
                if (s.IsSame && s.IsActive && s.IsAddSub && subTargetData.Any(t => t.Name == s.GirlName) && !subAddSkillTarget.ContainsKey(s.GirlName))
                {
                    subAddSkillTarget.Add(s.GirlName, subTargetData.Where(t => t.Name == s.GirlName).First().Id);
                }
            }

            //ブラックタイの場合選抜全員扱いなので、最初の1人をオールの対象にする
            if (subIDs.Count > 0)
            {
                // With no sub members, "All" is never bound, so its pooled power reaches no one
                // unless a caller uses the SubAll branch.
                subAddSkillTarget.Add("All", subTargetData.First().Id);
            }
        }

        /// <summary>
        /// メインスキル値を計算して返す（各種計算の共通処理）
        /// </summary>
        private static double CalcMainSkillPower(List<ActiveSkill> skills, DsCards.CardsRow cardRow)
        {
            // Sums the Power of every skill that is up, active and not sub-directed and that
            // matches this card. An own-card skill matches by card ID, a same-girl skill by 名前,
            // and any other skill by IsAll or by its Attr string containing the card's 属性.
            // Example: active Sweet +10 and all +5 skills on a Sweet card give 15.
            string id = cardRow.ID;
            string cardAttr = cardRow.属性;
            string girlName = cardRow.名前;
            return skills.Sum(s =>
            {
                if (s.IsUp)
                {
                    if (s.IsActive)
                    {
                        if (!s.IsSub)
                        {
                            if (s.IsOwn)
                            {
                                //自身
                                if (s.ID == id)
                                {
                                    return s.Power;
                                }

                            }
                            else if (s.IsSame)
                            {
                                if (s.GirlName == girlName)
                                {
                                    return s.Power;
                                }
                            }
                            else
                            {
                                if (s.IsAll || s.Attr.Contains(cardAttr))
                                {
                                    return s.Power;
                                }
                            }
                        }
                    }
                }

                return 0;
            });
        }

        /// <summary>
        /// 攻援値を計算して返す
        /// </summary>
        public int CalcTotalAtk(List<string> mainIDs, List<string> subIDs, List<string> activeSkillId, PetitCalc petitCalc, out Dictionary<string, PowerInfo> atkList, out BonusInfo bonusInfo, out List<PetitCalc.EffectivePetitBonusInfo> effectivePetitBonusInfo)
        {
            // Used directly by SetCalcType's delegate only through the private overload. This
            // public form always fills bonus details.
            return CalcTotalAtk(mainIDs, subIDs, activeSkillId, petitCalc, true, out atkList, out bonusInfo, out effectivePetitBonusInfo);
        }

        /// <summary>
        /// 攻援値を計算して返す
        /// </summary>
        public int CalcTotalAtk(List<string> mainIDs, List<string> subIDs, List<string> activeSkillId, PetitCalc petitCalc, out Dictionary<string, PowerInfo> atkList)
        {
            // Skips the bonus details but computes the same total.
            return CalcTotalAtk(mainIDs, subIDs, activeSkillId, petitCalc, false, out atkList, out _, out _);
        }

        /// <summary>
        /// 攻援値を計算して返す
        /// </summary>
        private int CalcTotalAtk(List<string> mainIDs, List<string> subIDs, List<string> activeSkillIDs, PetitCalc petitCalc, bool isCalcBonus, out Dictionary<string, PowerInfo> atkList, out BonusInfo bonusInfo, out List<PetitCalc.EffectivePetitBonusInfo> effectivePetitBonusInfo)
        {
            atkList = new Dictionary<string, PowerInfo>();

            // The selection bonus is computed first, because every main and sub card adds a
            // separate percentage of its own 攻援 for each paying selection entry.
            CalcTotalSelectionBonus(CalcType.攻援, mainIDs, subIDs, petitCalc, out int selectionBonus, out Dictionary<string, int> totalSelectionBonus, out SelectionBonusList selectionBonusList);

            GetCommonBonusValue(out string club, out HashSet<string> items, out string ownKind);
            GetCalcAtkBonusValue(out int calcAtkBonus);

            List<ActiveSkill> skills = GetCalcAtkSkill(mainIDs, subIDs, activeSkillIDs);
            bonusInfo = new BonusInfo();

            // Without isCalcBonus, bonusInfo stays a fresh object whose collections are null.
            // Callers of the lightweight overloads must not read them.
            if (isCalcBonus)
            {
                bonusInfo.Attribute = CalcCommon.SameAttributeBonus;
                bonusInfo.AttributeTarget = ownKind;
                bonusInfo.Items = new Dictionary<string, double>();
                foreach (var item in new[] { "Pop", "Cool", "Sweet" })
                {
                    bonusInfo.Items.Add(item, items.Contains(item) ? CalcCommon.ClubItemBonus : 0.0);
                }
                bonusInfo.Role = calcAtkBonus;
                bonusInfo.Selection = selectionBonus;
                bonusInfo.SelectionList = totalSelectionBonus;
                bonusInfo.Skills = skills;
                bonusInfo.SelectionBonusList = selectionBonusList;
            }

            effectivePetitBonusInfo = new List<PetitCalc.EffectivePetitBonusInfo>();

            int total = 0;
            foreach (var item in mainIDs)
            {
                var cardRow = GirlFriendDeckCommon.CardsList[item];
                var girlsRow = GirlFriendDeckCommon.GirlsList[cardRow.名前];

                // The bonus is a percentage: the card's own ボーナス only when ボーナス有無 is set, plus 20
                // on the birthday, plus any date bonus. It is applied to the unmodified 攻援.
                double bonus = (cardRow.ボーナス有無 ? cardRow.ボーナス : 0.0);
                bonus += GetBirthdayBonus(girlsRow);
                bonus += GetDateBonus(cardRow);

                double originalPower = Convert.ToDouble(cardRow.攻援);
                // BasePower is reported as 攻援 plus the rounded-up bonus. Example: 攻援 10001 with a
                // bonus of 20 gives ceil(2000.2) = 2001, so BasePower is 12002.
                double basePower = Math.Ceiling(cardRow.攻援 * bonus / 100);
                double iBasePower = Convert.ToDouble(cardRow.攻援) + basePower;
                double oneAtkValue = originalPower;
                double selectionPower = 0;
                double selectionBonusPower = 0;
                double itemPower = 0;
                double selectionRolePower;

                string cardAttr = cardRow.属性;
                double skillPower = CalcMainSkillPower(skills, cardRow);

                var itemBonus = items.Contains(cardAttr) ? CalcCommon.ClubItemBonus : 0.0;
                var selectionLoveBonus = girlsRow.部室 == club ? CalcCommon.ClubSameBonus : 0.0;
                var sameAttrBonus = cardAttr == ownKind ? CalcCommon.SameAttributeBonus : 0.0;
                // A matching attribute loses 0.4 points, and a further 0.1 when the club bonus
                // also applies. Example: a SameAttributeBonus of 5 becomes 4.6, or 4.5 with a club
                // match. A zero bonus is left untouched.
                if (sameAttrBonus > 0)
                {
                    sameAttrBonus -= 0.4;

                    if (selectionLoveBonus > 0)
                    {
                        sameAttrBonus -= 0.1;
                    }
                }

                // The petit bonus is a flat value, not a percentage. It is rounded up when added
                // below.
                double petitAtkAppendBonus = petitCalc.CalcPetitAtkBonus(cardRow, girlsRow, out var petitBonusInfoList);
                if (isCalcBonus)
                {
                    effectivePetitBonusInfo.AddRange(petitBonusInfoList);
                }

                // Each selection entry is rounded up on its own. Example: 攻援 10001 with entries of
                // 5 and 3 gives 501 + 301 = 802, one more than rounding the sum.
                foreach (var power in totalSelectionBonus.Values)
                {
                    selectionBonusPower += Math.Ceiling(oneAtkValue * power / 100);
                }
                // Role and item share a single ceiling, while attribute, club and petit are each
                // rounded up separately. Example: 攻援 10001 with role 3 and item 2 gives
                // ceil(500.05) = 501.
                selectionRolePower = Math.Ceiling(oneAtkValue * (calcAtkBonus + itemBonus) / 100) + Math.Ceiling(oneAtkValue * sameAttrBonus / 100) + Math.Ceiling(oneAtkValue * selectionLoveBonus / 100) + Math.Ceiling(petitAtkAppendBonus);
                // Despite its name, itemPower holds the skill contribution: the skill percentage
                // of the original 攻援, rounded up.
                itemPower = Math.Ceiling(oneAtkValue * skillPower / 100);

                // SelectionPower excludes both the selection bonus and the skill part. It is base
                // plus role, item, attribute, club, petit and card bonus.
                selectionPower = (oneAtkValue + selectionRolePower + Math.Ceiling(oneAtkValue * bonus / 100));
                // Every percentage is taken from the original 攻援 and none compounds. Example: 攻援
                // 10000 with bonus 20, role 5, skill 30 and selection 8 gives 10000 + 500 + 800 +
                // 3000 + 2000 = 16300.
                oneAtkValue = oneAtkValue + selectionRolePower + selectionBonusPower + itemPower + Math.Ceiling(oneAtkValue * bonus / 100);

                // Convert.ToInt32 on a double rounds to nearest with ties to even, and so can
                // shift a non-integral petit value.
                atkList.Add(item, new PowerInfo() { ID = item, Power = Convert.ToInt32(oneAtkValue), BasePower = Convert.ToInt32(iBasePower), SelectionPower = Convert.ToInt32(selectionPower), PetitPower = Convert.ToInt32(petitAtkAppendBonus), SkillPower = Convert.ToInt32(itemPower), BonusEtc = Convert.ToInt32(bonus), BonusSkill = Convert.ToInt32(skillPower), BonusRole = Convert.ToInt32(calcAtkBonus), BonusClub = Convert.ToInt32(selectionLoveBonus), BonusAttr = Convert.ToInt32(sameAttrBonus), BonusItem = Convert.ToInt32(itemBonus) });
                total = total + Convert.ToInt32(oneAtkValue);
            }

            //副選抜のスキル効果を取得
            GetSubSkillInfo(subIDs, skills, false, out Dictionary<string, double> subAddSkillPower, out Dictionary<string, int> subSkillTarget, out Dictionary<string, string> subAddSkillTarget);

            int subTotal = 0;
            //副選抜の総合値計算
            foreach (var item in subIDs)
            {
                var cardRow = GirlFriendDeckCommon.CardsList[item];
                var girlsRow = GirlFriendDeckCommon.GirlsList[cardRow.名前];

                double bonus = (cardRow.ボーナス有無 ? cardRow.ボーナス : 0.0);
                bonus += GetBirthdayBonus(girlsRow);
                bonus += GetDateBonus(cardRow);

                //バイタル補正
                double oneBasePower = Convert.ToDouble(cardRow.攻援);
                // A sub card works from 80 percent of its 攻援, with the card bonus also taken on
                // that 80 percent and the result truncated. Example: 10000 with bonus 20 gives
                // 8000 + 1600 = 9600.
                double powerBonus = Math.Truncate(oneBasePower * 0.8 + Math.Ceiling(oneBasePower * 0.8 * bonus / 100));
                double skillPower = 0;
                double subSkillPower = 0;
                double selectionPower = 0;
                double subSelectionPower = 0;
                double subSelectionBonusPower = 0;
                double oneAtkValue = 0;

                if (subSkillTarget.ContainsKey((item)))
                {
                    skillPower = skillPower + subSkillTarget[item];
                }

                // Adds the pooled add-sub power of each key that GetSubSkillInfo bound to this sub
                // ID, whether that key is an attribute, a girl name or "All".
                foreach (var subSkill in subAddSkillTarget.Where(s => s.Value == item))
                {
                    subSkillPower = subSkillPower + subAddSkillPower[subSkill.Key];
                }

                foreach (var bonusRow in totalSelectionBonus.Values)
                {
                    // Selection bonuses on a sub card are taken from the full 攻援, not from the 80
                    // percent value.
                    subSelectionBonusPower += Math.Ceiling(oneBasePower * bonusRow / 100); //選抜ボーナスは倍率がちがうが共通計算
                }

                var petitAtkAppendBonus = petitCalc.CalcPetitAtkBonus(cardRow, girlsRow, out var petitBonusInfoList);
                if (isCalcBonus)
                {
                    effectivePetitBonusInfo.AddRange(petitBonusInfoList);
                }

                // Both skill percentages apply to the 80 percent value and are rounded up
                // separately. Example: 9600 with 12 and 5 gives 1152 + 480.
                subSelectionPower = Math.Ceiling(powerBonus * skillPower / 100) + Math.Ceiling(powerBonus * subSkillPower / 100);
                selectionPower = powerBonus + Math.Ceiling(petitAtkAppendBonus);
                // Role, item, attribute and club bonuses do not apply to sub cards in this mode.
                oneAtkValue = powerBonus + Math.Ceiling(petitAtkAppendBonus) + subSelectionPower + subSelectionBonusPower;

                // The sub PowerInfo leaves IsMain and the role, club, attribute and item fields at
                // their defaults.
                atkList.Add(item, new PowerInfo() { ID = item, Power = Convert.ToInt32(oneAtkValue), BasePower = Convert.ToInt32(powerBonus), SelectionPower = Convert.ToInt32(selectionPower), SkillPower = Convert.ToInt32(subSelectionPower), PetitPower = Convert.ToInt32(petitAtkAppendBonus), BonusEtc = Convert.ToInt32(bonus), BonusSkill = Convert.ToInt32(subSkillPower + skillPower) });
                subTotal = subTotal + Convert.ToInt32(oneAtkValue);
            }
            return total + subTotal;
        }

        /// <summary>
        /// 守援値を計算して返す
        /// </summary>
        public int CalcTotalDef(List<string> mainIDs, List<string> subIDs, List<string> activeSkillId, PetitCalc petitCalc, out Dictionary<string, PowerInfo> atkList, out BonusInfo bonusInfo, out List<PetitCalc.EffectivePetitBonusInfo> effectivePetitBonusInfo)
        {
            return CalcTotalDef(mainIDs, subIDs, activeSkillId, petitCalc, true, out atkList, out bonusInfo, out effectivePetitBonusInfo);
        }

        /// <summary>
        /// 守援値を計算して返す
        /// </summary>
        public int CalcTotalDef(List<string> mainIDs, List<string> subIDs, List<string> activeSkillId, PetitCalc petitCalc, out Dictionary<string, PowerInfo> atkList)
        {
            return CalcTotalDef(mainIDs, subIDs, activeSkillId, petitCalc, false, out atkList, out _, out _);
        }

        /// <summary>
        /// 守援値を計算して返す
        /// </summary>
        private int CalcTotalDef(List<string> mainIDs, List<string> subIDs, List<string> activeSkillIDs, PetitCalc petitCalc, bool isCalcBonus, out Dictionary<string, PowerInfo> defList, out BonusInfo bonusInfo, out List<PetitCalc.EffectivePetitBonusInfo> effectivePetitBonusInfo)
        {
            defList = new Dictionary<string, PowerInfo>();

            // The 守援 selection bonus is computed from DefBonus targets and petit names. The
            // special selection still requires IsAttack, as noted in CalcTotalSelectionBonus.
            CalcTotalSelectionBonus(CalcType.守援, mainIDs, subIDs, petitCalc, out int selectionBonus, out Dictionary<string, int> totalSelectionBonus, out SelectionBonusList selectionBonusList);

            GetCommonBonusValue(out string club, out HashSet<string> items, out string ownKind);
            GetCalcDefBonusValue(out int calcDefBonus);

            List<ActiveSkill> skills = GetCalcDefSkill(mainIDs, subIDs, activeSkillIDs);
            bonusInfo = new BonusInfo();
            if (isCalcBonus)
            {
                bonusInfo.Attribute = CalcCommon.SameAttributeBonus;
                bonusInfo.AttributeTarget = ownKind;
                bonusInfo.Items = new Dictionary<string, double>();
                foreach (var item in new[] { "Pop", "Cool", "Sweet" })
                {
                    bonusInfo.Items.Add(item, items.Contains(item) ? CalcCommon.ClubItemBonus : 0.0);
                }
                bonusInfo.Role = calcDefBonus;
                bonusInfo.Selection = selectionBonus;
                bonusInfo.SelectionList = totalSelectionBonus;
                bonusInfo.Skills = skills;
                bonusInfo.SelectionBonusList = selectionBonusList;

            }

            effectivePetitBonusInfo = new List<PetitCalc.EffectivePetitBonusInfo>();

            int total = 0;
            foreach (var item in mainIDs)
            {
                var cardRow = GirlFriendDeckCommon.CardsList[item];
                var girlsRow = GirlFriendDeckCommon.GirlsList[cardRow.名前];

                double bonus = (cardRow.ボーナス有無 ? cardRow.ボーナス : 0.0);
                bonus += GetBirthdayBonus(girlsRow);
                bonus += GetDateBonus(cardRow);

                double originalPower = Convert.ToDouble(cardRow.守援);
                double oneDefValue = originalPower;
                double selectionPower = 0;
                double selectionRolePower = 0;
                double selectionBonusPower = 0;
                double itemPower = 0;

                var itemBonus = items.Contains(cardRow.属性) ? CalcCommon.ClubItemBonus : 0.0;
                string cardAttr = cardRow.属性;
                // Unlike the 攻援 mode, the same-attribute bonus is used at full value, with no 0.4
                // or 0.1 reduction.
                var sameAttrBonus = cardAttr == ownKind ? CalcCommon.SameAttributeBonus : 0.0;
                var selectionLoveBonus = girlsRow.部室 == club ? CalcCommon.ClubSameBonus : 0.0;

                double skillPower = CalcMainSkillPower(skills, cardRow);

                var petitDefAppendBonus = petitCalc.CalcPetitDefBonus(cardRow, girlsRow, out var effectivePetitBonusList);
                if (isCalcBonus)
                {
                    effectivePetitBonusInfo.AddRange(effectivePetitBonusList);
                }

                foreach (var bonusRow in totalSelectionBonus.Values)
                {
                    selectionBonusPower += Math.Ceiling(oneDefValue * bonusRow / 100);
                }
                // Rounding follows the 攻援 mode: role and item share a single ceiling, and the
                // other parts are each rounded up, all based on the original 守援.
                selectionRolePower = Math.Ceiling(oneDefValue * (calcDefBonus + itemBonus) / 100) + Math.Ceiling(oneDefValue * sameAttrBonus / 100) + Math.Ceiling(oneDefValue * selectionLoveBonus / 100) + Math.Ceiling(petitDefAppendBonus);
                itemPower = Math.Ceiling(oneDefValue * skillPower / 100);

                selectionPower = oneDefValue + selectionRolePower + Math.Ceiling(oneDefValue * bonus / 100);
                // Example: 守援 8000 with bonus 10, role 5, skill 20 and no selection gives 8000 +
                // 400 + 1600 + 800 = 10800.
                oneDefValue = oneDefValue + selectionRolePower + selectionBonusPower + itemPower + Math.Ceiling(oneDefValue * bonus / 100);

                // BasePower here is the bare 守援, whereas the 攻援 mode reports the 攻援 plus its card
                // bonus.
                defList.Add(item, new PowerInfo() { ID = item, Power = Convert.ToInt32(oneDefValue), BasePower = Convert.ToInt32(originalPower), SelectionPower = Convert.ToInt32(selectionPower), PetitPower = Convert.ToInt32(petitDefAppendBonus), SkillPower = Convert.ToInt32(itemPower), BonusEtc = Convert.ToInt32(bonus), BonusSkill = Convert.ToInt32(skillPower), BonusRole = Convert.ToInt32(calcDefBonus), BonusClub = Convert.ToInt32(selectionLoveBonus), BonusAttr = Convert.ToInt32(sameAttrBonus), BonusItem = Convert.ToInt32(itemBonus) });
                total = total + Convert.ToInt32(oneDefValue);
            }

            //副選抜のスキル効果を取得
            GetSubSkillInfo(subIDs, skills, false, out var subAddSkillPower, out var subSkillTarget, out var subAddSkillTarget);

            int subTotal = 0;
            //副選抜の総合値計算
            foreach (var item in subIDs)
            {
                var cardRow = GirlFriendDeckCommon.CardsList[item];
                var girlsRow = GirlFriendDeckCommon.GirlsList[cardRow.名前];

                double bonus = (cardRow.ボーナス有無 ? cardRow.ボーナス : 0.0);
                bonus += GetBirthdayBonus(girlsRow);
                bonus += GetDateBonus(cardRow);

                double defValue = Convert.ToDouble(cardRow.守援);
                // iPowerBonus is the 80 percent value without the card bonus. It is reported as
                // BasePower only when ボーナス有無 is false.
                double powerBonus = Math.Truncate(defValue * 0.8 + Math.Ceiling(defValue * 0.8 * bonus / 100));
                double iPowerBonus = Math.Truncate(defValue * 0.8);

                double skillCal = 0;
                double skillPower = 0;
                double selectionPower = 0;
                double subSelectionPower = 0;
                double subSelectionBonusPower = 0;

                if (subSkillTarget.ContainsKey((item)))
                {
                    skillCal = skillCal + subSkillTarget[item];
                }

                foreach (var subSkill in subAddSkillTarget.Where(s => s.Value == item))
                {
                    skillPower = skillPower + subAddSkillPower[subSkill.Key];
                }

                foreach (var bonusRow in totalSelectionBonus.Values)
                {
                    // As in the 攻援 mode, selection bonuses on a sub card use the full 守援.
                    subSelectionBonusPower += Math.Ceiling(defValue * bonusRow / 100); //選抜ボーナスは倍率がちがうが共通計算
                }


                List<PetitCalc.EffectivePetitBonusInfo> effectivePetitBonusInfoList;
                var petitDefAppendBonus = petitCalc.CalcPetitDefBonus(cardRow, girlsRow, out effectivePetitBonusInfoList);
                if (isCalcBonus)
                {
                    effectivePetitBonusInfo.AddRange(effectivePetitBonusInfoList);
                }

                // skillCal holds the sub-directed skill total and skillPower the bound add-sub
                // power. Both percentages apply to the 80 percent value.
                subSelectionPower = Math.Ceiling(powerBonus * skillCal / 100) + Math.Ceiling(powerBonus * skillPower / 100);
                selectionPower = powerBonus + Math.Ceiling(petitDefAppendBonus);
                double defPower = powerBonus + Math.Ceiling(petitDefAppendBonus) + subSelectionPower + subSelectionBonusPower;

                defList.Add(item, new PowerInfo() { ID = item, Power = Convert.ToInt32(defPower), BasePower = Convert.ToInt32(cardRow.ボーナス有無 ? powerBonus : iPowerBonus), SelectionPower = Convert.ToInt32(selectionPower), SkillPower = Convert.ToInt32(subSelectionPower), BonusEtc = Convert.ToInt32(bonus), PetitPower = Convert.ToInt32(petitDefAppendBonus), BonusSkill = Convert.ToInt32(skillPower + skillCal) });
                subTotal = subTotal + Convert.ToInt32(defPower);
            }
            return total + subTotal;
        }

        /// <summary>
        /// Normal is the first member and therefore the default of RaidBossType. House is handled
        /// through the cost override and the sub factor, not by attribute scaling.
        /// </summary>
        public enum RaidBoss { Normal, Sweet, Pop, Cool, House };

        /// <summary>
        /// レイドイベント値を計算して返す
        /// </summary>
        public int CalcTotalEvent_Raid(List<string> mainIDs, List<string> subIDs, List<string> activeSkillId, PetitCalc petitCalc, out Dictionary<string, PowerInfo> atkList, out BonusInfo bonusInfo, out List<PetitCalc.EffectivePetitBonusInfo> effectivePetitBonusInfo)
        {
            // Fills bonus details for display. The raid mode reports no selection bonus.
            return CalcTotalEvent_Raid(mainIDs, subIDs, activeSkillId, petitCalc, true, out atkList, out bonusInfo, out effectivePetitBonusInfo);
        }

        /// <summary>
        /// レイドイベント値を計算して返す
        /// </summary>
        public int CalcTotalEvent_Raid(List<string> mainIDs, List<string> subIDs, List<string> activeSkillId, PetitCalc petitCalc, out Dictionary<string, PowerInfo> atkList)
        {
            // Skips the bonus details.
            return CalcTotalEvent_Raid(mainIDs, subIDs, activeSkillId, petitCalc, false, out atkList, out _, out _);
        }

        /// <summary>
        /// レイドイベント値を計算して返す
        /// </summary>
        /// <param name="bonusInfo">ボーナス情報</param>
        private int CalcTotalEvent_Raid(List<string> mainIDs, List<string> subIDs, List<string> activeSkillIDs, PetitCalc petitCalc, bool isCalcBonus, out Dictionary<string, PowerInfo> atkList, out BonusInfo bonusInfo, out List<PetitCalc.EffectivePetitBonusInfo> effectivePetitBonusInfo)
        {
            atkList = new Dictionary<string, PowerInfo>();

            GetCommonBonusValue(out string club, out HashSet<string> items, out string ownKind);
            GetCalcAtkBonusValue(out int calcAtkBonus);

            List<ActiveSkill> skills = GetCalcAtkSkill(mainIDs, subIDs, activeSkillIDs);
            bonusInfo = new BonusInfo();
            if (isCalcBonus)
            {
                // Selection fields are filled with zero and empty collections because the raid
                // mode never computes a selection bonus.
                bonusInfo.Attribute = CalcCommon.SameAttributeBonus;
                bonusInfo.AttributeTarget = ownKind;
                bonusInfo.Items = new Dictionary<string, double>();
                foreach (var item in new[] { "Pop", "Cool", "Sweet" })
                {
                    bonusInfo.Items.Add(item, items.Contains(item) ? CalcCommon.ClubItemBonus : 0.0);
                }
                bonusInfo.Role = calcAtkBonus;
                bonusInfo.Selection = 0;
                bonusInfo.SelectionList = new Dictionary<string, int>();
                bonusInfo.Skills = skills;
                bonusInfo.SelectionBonusList = new SelectionBonusList { AdditionoalSelectionList = new Dictionary<string, int>(), PetitSelectionList = new Dictionary<string, int>(), TotalSelectionList = new Dictionary<string, int>() };

            }

            effectivePetitBonusInfo = new List<PetitCalc.EffectivePetitBonusInfo>();

            //コスト
            double cost = CalcCommon.AtkCost / 100.0;
            if (RaidBossType == RaidBoss.House)
            {
                cost = 2;
            }

            int total = 0;
            foreach (var item in mainIDs)
            {
                var cardRow = GirlFriendDeckCommon.CardsList[item];
                var girlsRow = GirlFriendDeckCommon.GirlsList[cardRow.名前];

                double bonus = (cardRow.ボーナス有無 ? cardRow.ボーナス : 0.0);
                bonus += GetBirthdayBonus(girlsRow);
                bonus += GetDateBonus(cardRow);

                double originalPower = Convert.ToDouble(cardRow.攻援);
                // basePower includes the card bonus but is never boss-scaled, so selectionPower
                // below ignores the boss attribute.
                double basePower = Convert.ToDouble(cardRow.攻援) + Math.Ceiling(cardRow.攻援 * bonus / 100);
                double oneAtkValue = basePower;
                double totalPower = 0;
                double itemPower = 0;
                double selectionPower = 0;
                double selectionRolePower = 0;
                double petitPower = 0;

                string cardAttr = cardRow.属性;
                // The boss factor multiplies both the bare 攻援 and the bonus-included value, so
                // every later percentage is taken on the scaled base.
                GetRaidBossAtk(ref originalPower, ref oneAtkValue, cardAttr);

                double skillPower = CalcMainSkillPower(skills, cardRow);

                var itemBonus = items.Contains(cardAttr) ? CalcCommon.ClubItemBonus : 0.0;
                var sameAttrBonus = cardAttr == ownKind ? CalcCommon.SameAttributeBonus : 0.0;
                var selectionLoveBonus = girlsRow.部室 == club ? CalcCommon.ClubSameBonus : 0.0;

                var petitAtkAppendBonus = petitCalc.CalcPetitAtkBonus(cardRow, girlsRow, out var petitBonusInfoList);
                if (isCalcBonus)
                {
                    effectivePetitBonusInfo.AddRange(petitBonusInfoList);
                }
                // Role with item, attribute and club are each rounded up, then their sum is
                // multiplied by cost and rounded up again.
                selectionRolePower = Math.Ceiling((Math.Ceiling(originalPower * (calcAtkBonus + itemBonus) / 100) + Math.Ceiling(originalPower * sameAttrBonus / 100) + Math.Ceiling(originalPower * selectionLoveBonus / 100)) * cost);
                petitPower = Math.Ceiling(petitAtkAppendBonus * cost);
                itemPower = Math.Ceiling(originalPower * (skillPower / 100) * cost);

                // Example: a Pop card of 10000 against a Sweet boss is scaled to 13000. At cost
                // 1.5 with 10 percent skill and no other bonus, the total is 19500 + ceil(13000 ×
                // 0.1 × 1.5) = 19500 + 1950 = 21450.
                totalPower = Math.Ceiling(oneAtkValue * cost) + itemPower + selectionRolePower + petitPower;
                selectionPower = Math.Ceiling(basePower * cost);

                // BasePower stores the boss-scaled value, and OriginalPower stores the scaled bare
                // 攻援.
                atkList.Add(item, new PowerInfo() { ID = item, IsMain = true, OriginalPower = Convert.ToInt32(originalPower), Power = Convert.ToInt32(totalPower), BasePower = Convert.ToInt32(oneAtkValue), SelectionPower = Convert.ToInt32(selectionPower), PetitPower = Convert.ToInt32(petitPower), SkillPower = Convert.ToInt32(itemPower), BonusEtc = Convert.ToInt32(bonus), BonusSkill = Convert.ToInt32(skillPower), BonusRole = Convert.ToInt32(calcAtkBonus), BonusClub = Convert.ToInt32(selectionLoveBonus), BonusAttr = Convert.ToInt32(sameAttrBonus), BonusItem = Convert.ToInt32(itemBonus) });
                total = total + Convert.ToInt32(totalPower);
            }

            //副選抜のスキル効果を取得
            GetSubSkillInfo(subIDs, skills, CalcCommon.IsRaidSubAll, out var subAddSkillPower, out var subSkillTarget, out var subAddSkillTarget);

            int subTotal = 0;
            //副選抜の総合値計算
            foreach (var item in subIDs)
            {
                var cardRow = GirlFriendDeckCommon.CardsList[item];
                var girlsRow = GirlFriendDeckCommon.GirlsList[cardRow.名前];

                double bonus = (cardRow.ボーナス有無 ? cardRow.ボーナス : 0.0);
                bonus += GetBirthdayBonus(girlsRow);
                bonus += GetDateBonus(cardRow);

                double originalPower = Convert.ToDouble(cardRow.攻援);
                // oneAtkValue is the card-bonus value with no 80 percent reduction and no boss
                // scaling. It is the base for the skill part below.
                double oneAtkValue = Math.Truncate(cardRow.攻援 * (100 + bonus) / 100);

                double basePower = oneAtkValue;

                double skillPower = 0;
                double subSkillPower = 0;
                double petitPower = 0;
                double totalPower = 0;
                double itemPower = 0;
                double selectionPower = 0;
                double skillUpPower = 0;

                string cardAttr = cardRow.属性;
                // Only basePower and originalPower receive the boss factor. oneAtkValue stays
                // unscaled.
                GetRaidBossAtk(ref originalPower, ref basePower, cardAttr);

                if (subSkillTarget.ContainsKey((item)))
                {
                    skillPower = skillPower + subSkillTarget[item];
                }

                // With IsRaidSubAll, every sub card gets its attribute's pooled power plus the
                // "All" pool, instead of only the card bound as receiver.
                if (CalcCommon.IsRaidSubAll)
                {
                    if (subAddSkillPower.ContainsKey(cardAttr))
                    {
                        subSkillPower = subSkillPower + subAddSkillPower[cardAttr];
                    }
                    if (subAddSkillPower.ContainsKey("All"))
                    {
                        subSkillPower = subSkillPower + subAddSkillPower["All"];
                    }
                }
                else
                {
                    foreach (var subSkill in subAddSkillTarget.Where(s => s.Value == item))
                    {
                        subSkillPower = subSkillPower + subAddSkillPower[subSkill.Key];
                    }
                }


                var itemBonus = items.Contains(cardAttr) ? CalcCommon.ClubItemBonus : 0.0;
                var sameAttrBonus = cardAttr == ownKind ? CalcCommon.SameAttributeBonus : 0.0;
                var selectionLoveBonus = girlsRow.部室 == club ? CalcCommon.ClubSameBonus : 0.0;

                var petitAtkAppendBonus = petitCalc.CalcPetitAtkBonus(cardRow, girlsRow, out var petitBonusInfoList);
                if (isCalcBonus)
                {
                    effectivePetitBonusInfo.AddRange(petitBonusInfoList);
                }

                petitPower = Math.Ceiling(petitAtkAppendBonus * cost);
                // Unlike the 攻援 mode, raid sub cards do receive role, item, attribute and club
                // bonuses, rounded as for main cards and scaled by cost.
                itemPower = Math.Ceiling((Math.Ceiling(originalPower * (calcAtkBonus + itemBonus) / 100) + Math.Ceiling(originalPower * sameAttrBonus / 100) + Math.Ceiling(originalPower * selectionLoveBonus / 100)) * cost);
                // Skill percentages apply to the unscaled card-bonus value times cost, then to 80
                // percent of that. Example: 10000 with 15 percent at cost 1.5 gives 1800.
                skillUpPower = Math.Ceiling((oneAtkValue * (skillPower + subSkillPower) / 100) * cost * 0.8);
                // Sub cards normally count at half. Against House they count at 0.8. Example: a
                // basePower of 10000 gives 7500 at cost 1.5, or 16000 at the House cost of 2.
                if (RaidBossType != RaidBoss.House)
                {
                    totalPower = Math.Ceiling(basePower * cost * 0.5) + skillUpPower + itemPower + petitPower;
                }
                else
                {
                    totalPower = Math.Ceiling(basePower * cost * 0.8) + skillUpPower + itemPower + petitPower;
                }

                // The reported selection power always uses the 0.5 factor, even against House.
                selectionPower = Math.Ceiling(basePower * cost * 0.5);

                // PetitPower records the unscaled petit bonus, whereas the total uses the
                // cost-scaled petitPower.
                atkList.Add(item, new PowerInfo() { ID = item, IsMain = false, OriginalPower = Convert.ToInt32(originalPower), Power = Convert.ToInt32(totalPower), BasePower = Convert.ToInt32(basePower), SelectionPower = Convert.ToInt32(selectionPower), SkillPower = Convert.ToInt32(skillUpPower), PetitPower = Convert.ToInt32(petitAtkAppendBonus), BonusEtc = Convert.ToInt32(bonus), BonusSkill = Convert.ToInt32(skillPower), BonusRole = Convert.ToInt32(calcAtkBonus), BonusClub = Convert.ToInt32(selectionLoveBonus), BonusAttr = Convert.ToInt32(sameAttrBonus), BonusItem = Convert.ToInt32(itemBonus) });
                subTotal = subTotal + Convert.ToInt32(totalPower);
            }
            return total + subTotal;
        }

        /// <summary>
        /// レイドのボスの属性力の攻援アップを取得する
        /// </summary>
        private void GetRaidBossAtk(ref double originalAtk, ref double mainAtk, string cardAttr)
        {
            // Normal and House fall through to the default case, which leaves both values
            // untouched.
            switch (RaidBossType)
            {
                case RaidBoss.Sweet:
                    GetRaidBossAtkSweet(ref originalAtk, ref mainAtk, cardAttr);
                    break;
                case RaidBoss.Pop:
                    GetRaidBossAtkPop(ref originalAtk, ref mainAtk, cardAttr);
                    break;
                case RaidBoss.Cool:
                    GetRaidBossAtkCool(ref originalAtk, ref mainAtk, cardAttr);
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Against a Sweet boss, Pop cards are multiplied by 1.3 and Cool cards by 0.7. Sweet cards
        /// and any other attribute string stay unchanged.
        /// </summary>
        private static void GetRaidBossAtkSweet(ref double originalAtk, ref double mainAtk, string cardAttr)
        {
            switch (cardAttr)
            {
                case "Pop":
                    originalAtk *= 1.3;
                    mainAtk *= 1.3;
                    break;
                case "Cool":
                    originalAtk *= 0.7;
                    mainAtk *= 0.7;
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Against a Pop boss, Cool cards gain ×1.3 and Sweet cards drop to ×0.7.
        /// </summary>
        private static void GetRaidBossAtkPop(ref double originalAtk, ref double mainAtk, string cardAttr)
        {
            switch (cardAttr)
            {
                case "Cool":
                    originalAtk *= 1.3;
                    mainAtk *= 1.3;
                    break;
                case "Sweet":
                    originalAtk *= 0.7;
                    mainAtk *= 0.7;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Against a Cool boss, Sweet cards gain ×1.3 and Pop cards drop to ×0.7.
        /// </summary>
        private static void GetRaidBossAtkCool(ref double originalAtk, ref double mainAtk, string cardAttr)
        {
            switch (cardAttr)
            {
                case "Sweet":
                    originalAtk *= 1.3;
                    mainAtk *= 1.3;
                    break;
                case "Pop":
                    originalAtk *= 0.7;
                    mainAtk *= 0.7;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// レイドでなく、ハンターズイベントの値を計算して返す
        /// </summary>
        public int CalcTotalEvent_Hunters(List<string> mainIDs, List<string> subIDs, List<string> activeSkillId, PetitCalc petitCalc, out Dictionary<string, PowerInfo> atkList, out BonusInfo bonusInfo, out List<PetitCalc.EffectivePetitBonusInfo> effectivePetitBonusInfo)
        {
            // Fills bonus details. Like the raid mode, Hunters reports no selection bonus.
            return CalcTotalEvent_Hunters(mainIDs, subIDs, activeSkillId, petitCalc, true, out atkList, out bonusInfo, out effectivePetitBonusInfo);
        }

        /// <summary>
        /// レイドでなく、ハンターズイベントの値を計算して返す
        /// </summary>
        public int CalcTotalEvent_Hunters(List<string> mainIDs, List<string> subIDs, List<string> activeSkillId, PetitCalc petitCalc, out Dictionary<string, PowerInfo> atkList)
        {
            return CalcTotalEvent_Hunters(mainIDs, subIDs, activeSkillId, petitCalc, false, out atkList, out _, out _);
        }

        /// <summary>
        /// レイドでなく、ハンターズイベントの値を計算して返す
        /// </summary>
        /// <param name="bonusInfo">ボーナス情報</param>
        private int CalcTotalEvent_Hunters(List<string> mainIDs, List<string> subIDs, List<string> activeSkillIDs, PetitCalc petitCalc, bool isCalcBonus, out Dictionary<string, PowerInfo> atkList, out BonusInfo bonusInfo, out List<PetitCalc.EffectivePetitBonusInfo> effectivePetitBonusInfo)
        {
            atkList = new Dictionary<string, PowerInfo>();

            GetCommonBonusValue(out string club, out HashSet<string> items, out string ownKind);
            GetCalcAtkBonusValue(out int calcAtkBonus);

            List<ActiveSkill> skills = GetCalcAtkSkill(mainIDs, subIDs, activeSkillIDs);
            bonusInfo = new BonusInfo();
            if(isCalcBonus)
            {
                bonusInfo.Attribute = CalcCommon.SameAttributeBonus;
                bonusInfo.AttributeTarget = ownKind;
                bonusInfo.Items = new Dictionary<string, double>();
                foreach (var item in new[] { "Pop", "Cool", "Sweet" })
                {
                    bonusInfo.Items.Add(item, items.Contains(item) ? CalcCommon.ClubItemBonus : 0.0);
                }
                bonusInfo.Role = calcAtkBonus;
                bonusInfo.Selection = 0;
                bonusInfo.SelectionList = new Dictionary<string, int>();
                bonusInfo.Skills = skills;
                bonusInfo.SelectionBonusList = new SelectionBonusList { AdditionoalSelectionList = new Dictionary<string, int>(), PetitSelectionList = new Dictionary<string, int>(), TotalSelectionList = new Dictionary<string, int>() };

            }

            effectivePetitBonusInfo = new List<PetitCalc.EffectivePetitBonusInfo>();

            // Cost comes from AtkCost alone. Hunters has no boss or House override.
            double cost = CalcCommon.AtkCost / 100.0;

            int total = 0;
            foreach (var item in mainIDs)
            {
                var cardRow = GirlFriendDeckCommon.CardsList[item];
                var girlsRow = GirlFriendDeckCommon.GirlsList[cardRow.名前];

                double bonus = (cardRow.ボーナス有無 ? cardRow.ボーナス : 0.0);
                bonus += GetBirthdayBonus(girlsRow);
                bonus += GetDateBonus(cardRow);

                double originalPower = Convert.ToDouble(cardRow.攻援);
                double basePower = Convert.ToDouble(cardRow.攻援) + Math.Ceiling(cardRow.攻援 * bonus / 100);
                double oneAtkValue = originalPower;
                double itemPower = 0;
                double petitPower = 0;
                double totalPower = 0;
                double skillUpPower = 0;

                string cardAttr = cardRow.属性;
                double skillPower = CalcMainSkillPower(skills, cardRow);


                var itemBonus = items.Contains(cardAttr) ? CalcCommon.ClubItemBonus : 0.0;
                // The same-attribute bonus is reduced by a flat 0.5, with no dependence on the
                // club bonus, unlike the 攻援 mode's 0.4 and 0.1.
                var sameAttrBonus = cardAttr == ownKind ? CalcCommon.SameAttributeBonus - 0.5 : 0.0;
                var selectionLoveBonus = girlsRow.部室 == club ? CalcCommon.ClubSameBonus : 0.0;

                var petitAtkAppendBonus = petitCalc.CalcPetitAtkBonus(cardRow, girlsRow, out var petitBonusInfoList);
                if (isCalcBonus)
                {
                    effectivePetitBonusInfo.AddRange(petitBonusInfoList);
                }

                petitPower = Math.Ceiling(petitAtkAppendBonus * cost);
                // All four percentages are summed into a single ceiling, not rounded part by part.
                // Example: 10000 × (3 + 2 + 1 + 4.5) × 1.5 / 100 = 1575.
                itemPower = Math.Ceiling(originalPower * (calcAtkBonus + itemBonus + selectionLoveBonus + sameAttrBonus) * cost / 100);

                skillUpPower = Math.Ceiling(originalPower * (skillPower / 100) * cost);
                // The raw petit bonus is added to the base before the cost multiplier. petitPower
                // is computed only for the report.
                totalPower = Math.Ceiling((basePower + petitAtkAppendBonus) * cost) + skillUpPower + itemPower;
                // oneAtkValue is reused as the reported selection power: the bonus-included base
                // times cost, rounded up.
                oneAtkValue = Math.Ceiling(basePower * cost);

                atkList.Add(item, new PowerInfo() { ID = item, IsMain = true, OriginalPower = Convert.ToInt32(originalPower), Power = Convert.ToInt32(totalPower), BasePower = Convert.ToInt32(basePower), SelectionPower = Convert.ToInt32(oneAtkValue), PetitPower = Convert.ToInt32(petitPower), SkillPower = Convert.ToInt32(skillUpPower), BonusSkill = Convert.ToInt32(skillPower), BonusEtc = Convert.ToInt32(bonus), BonusRole = Convert.ToInt32(calcAtkBonus), BonusClub = Convert.ToInt32(selectionLoveBonus), BonusAttr = Convert.ToInt32(sameAttrBonus), BonusItem = Convert.ToInt32(itemBonus) });
                total = total + Convert.ToInt32(totalPower);
            }

            //副選抜のスキル効果を取得
            GetSubSkillInfo(subIDs, skills, CalcCommon.IsHuntersSubAll, out var subAddSkillPower, out var subSkillTarget, out var subAddSkillTarget);

            int subTotal = 0;
            //副選抜の総合値計算
            foreach (var item in subIDs)
            {
                var cardRow = GirlFriendDeckCommon.CardsList[item];
                var girlsRow = GirlFriendDeckCommon.GirlsList[cardRow.名前];

                double bonus = (cardRow.ボーナス有無 ? cardRow.ボーナス : 0.0);
                bonus += GetBirthdayBonus(girlsRow);
                bonus += GetDateBonus(cardRow);

                double originalPower = Convert.ToDouble(cardRow.攻援);
                double oneAtkValue = Math.Truncate(cardRow.攻援 * (100 + bonus) / 100);

                // basePower is the 80 percent value with the card bonus on that 80 percent.
                // baseSkillPower, 80 percent of the truncated bonus value, is reported only as
                // BasePower.
                double basePower = Math.Truncate(originalPower * 0.8 + Math.Ceiling(originalPower * 0.8 * bonus / 100));
                double baseSkillPower = Math.Truncate(oneAtkValue * 0.8);

                double skillPower = 0;
                double subSkillPower = 0;
                double petitPower = 0;
                double totalPower = 0;
                double itemPower = 0;
                double selectionPower = 0;

                string cardAttr = cardRow.属性;

                //自からのスキル
                if (subSkillTarget.ContainsKey((item)))
                {
                    // In this method subSkillPower holds the sub-directed total and skillPower
                    // holds the add-sub power, the reverse of the names used in the raid mode.
                    subSkillPower = subSkillPower + subSkillTarget[item];
                }

                // As in the raid mode, SubAll gives every sub card its attribute pool plus the
                // "All" pool. Otherwise only bound receivers get them.
                if (CalcCommon.IsHuntersSubAll)
                {
                    if (subAddSkillPower.ContainsKey(cardAttr))
                    {
                        skillPower = skillPower + subAddSkillPower[cardAttr];
                    }
                    if (subAddSkillPower.ContainsKey("All"))
                    {
                        skillPower = skillPower + subAddSkillPower["All"];
                    }
                }
                else
                {
                    foreach (var subSkill in subAddSkillTarget.Where(s => s.Value == item))
                    {
                        skillPower = skillPower + subAddSkillPower[subSkill.Key];
                    }
                }

                var itemBonus = items.Contains(cardAttr) ? CalcCommon.ClubItemBonus : 0.0;
                var sameAttrBonus = cardAttr == ownKind ? CalcCommon.SameAttributeBonus : 0.0;
                var selectionLoveBonus = girlsRow.部室 == club ? CalcCommon.ClubSameBonus : 0.0;

                var petitAtkAppendBonus = petitCalc.CalcPetitAtkBonus(cardRow, girlsRow, out var petitBonusInfoList);
                if (isCalcBonus)
                {
                    effectivePetitBonusInfo.AddRange(petitBonusInfoList);
                }
                petitPower = Math.Ceiling(petitAtkAppendBonus * cost);
                // Sub cards get role, item, attribute and club from the bare 攻援 in a single
                // ceiling. Here the same-attribute bonus is not reduced by 0.5.
                itemPower = Math.Ceiling((originalPower * (calcAtkBonus + itemBonus + sameAttrBonus + selectionLoveBonus) * cost / 100));


                // skillPower is overwritten here, turning the summed percentage into points.
                // Example: 10000 with 20 percent at cost 1.5 gives ceil(10000 × 0.2 × 1.5 × 0.8) =
                // 2400.
                skillPower = Math.Ceiling((originalPower * (subSkillPower + skillPower) / 100) * cost * 0.8);

                // Example: basePower 8000 at cost 1.5 gives 12000, plus the skill, item and petit
                // points.
                totalPower = Math.Ceiling(basePower * cost) + skillPower + itemPower + petitPower;
                selectionPower = Math.Ceiling(basePower * cost);

                // BonusSkill records only the sub-directed percentage, not the add-sub part that
                // was folded into skillPower above.
                atkList.Add(item, new PowerInfo() { ID = item, IsMain = false, OriginalPower = Convert.ToInt32(originalPower), Power = Convert.ToInt32(totalPower), BasePower = Convert.ToInt32(baseSkillPower), SelectionPower = Convert.ToInt32(selectionPower), SkillPower = Convert.ToInt32(skillPower), PetitPower = Convert.ToInt32(petitAtkAppendBonus), BonusEtc = Convert.ToInt32(bonus), BonusSkill = Convert.ToInt32(subSkillPower), BonusRole = Convert.ToInt32(calcAtkBonus), BonusClub = Convert.ToInt32(selectionLoveBonus), BonusAttr = Convert.ToInt32(sameAttrBonus), BonusItem = Convert.ToInt32(itemBonus) });
                subTotal = subTotal + Convert.ToInt32(totalPower);
            }
            return total + subTotal;
        }

        #endregion

        /// <summary>
        /// Maps a card ID to its selection-bonus key. Each DeckCalc instance holds its own cache,
        /// which grows with every ID seen until it is cleared.
        /// </summary>
        private Dictionary<string, string> girlDistinctGirlBonusList = new Dictionary<string, string>();

        /// <summary>
        /// 計算関数の型宣言
        /// </summary>
        private delegate int CalcFunc(List<string> mainIDs, List<string> subIDs, List<string> activeSkillIDs, PetitCalc petitCalc, bool isCalcBonus, out Dictionary<string, PowerInfo> atkList, out BonusInfo bonusInfo, out List<PetitCalc.EffectivePetitBonusInfo> effectivePetitBonusInf);
        /// <summary>
        /// Holds the calculation chosen by SetCalcType. It stays null until that method runs, and
        /// CalcTotal invokes it unchecked.
        /// </summary>
        private CalcFunc currentCalc;

        #region クラス

        /// <summary>
        /// スキル計算に必要なデータ
        /// </summary>
        public sealed class ActiveSkill
        {
            /// <summary>
            /// 計算対象か？
            /// </summary>
            public bool IsActive { get; set; }

            /// <summary>
            /// スキル名
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            /// カードのID
            /// </summary>
            public string ID { get; set; }

            /// <summary>
            /// 自身に効くか
            /// </summary>
            public bool IsOwn { get; set; }

            /// <summary>
            /// アップか？
            /// </summary>
            public bool IsUp { get; set; }

            /// <summary>
            /// 同ガールズ効果か
            /// </summary>
            public bool IsSame { get; set; }

            /// <summary>
            /// 副効果か
            /// </summary>
            public bool IsSub { get; set; }

            /// <summary>
            /// 副効果+副選対象か
            /// </summary>
            public bool IsAddSub { get; set; }

            /// <summary>
            /// 効果値
            /// </summary>
            public double Power { get; set; }

            /// <summary>
            /// 副選抜効果値
            /// </summary>
            public double SubPower { get; set; }

            /// <summary>
            /// 全体効果か
            /// </summary>
            public bool IsAll { get; set; }

            /// <summary>
            /// 効果対象属性
            /// </summary>
            public string Attr { get; set; }

            /// <summary>
            /// 効果対象ガール
            /// </summary>
            public string GirlName { get; set; }
        }

        /// <summary>
        /// 選抜ボーナスの対象リスト
        /// </summary>
        public sealed class SelectionBonusList
        {
            /// <summary>
            /// トータル選抜リスト
            /// </summary>
            public Dictionary<string, int> TotalSelectionList { get; set; }

            /// <summary>
            /// 特殊選抜リスト
            /// </summary>
            public Dictionary<string, int> AdditionoalSelectionList { get; set; }

            /// <summary>
            /// プチ選抜リスト
            /// </summary>
            public Dictionary<string, int> PetitSelectionList { get; set; }
        }

        /// <summary>
        /// ボーナス情報
        /// </summary>
        public sealed class BonusInfo
        {
            /// <summary>
            /// 選抜ボーナス
            /// </summary>
            public int Selection { get; set; }

            /// <summary>
            /// 選抜ボーナスのリスト
            /// </summary>
            public Dictionary<string, int> SelectionList { get; set; }

            /// <summary>
            /// 属性ボーナス対象
            /// </summary>
            public string AttributeTarget { get; set; }

            /// <summary>
            /// 属性ボーナス値
            /// </summary>
            public double Attribute { get; set; }

            /// <summary>
            /// 役職ボーナス値
            /// </summary>
            public double Role { get; set; }

            /// <summary>
            /// アイテムボーナスリスト
            /// </summary>
            public Dictionary<string, double> Items { get; set; }

            /// <summary>
            /// スキルリスト
            /// </summary>
            public List<ActiveSkill> Skills { get; set; }

            /// <summary>
            /// 選抜ボーナスをリストで取得する
            ///     <see cref="SelectionBonusList"/>
            /// </summary>
            public SelectionBonusList SelectionBonusList { get; set; }
        }

        #endregion
    }

}
