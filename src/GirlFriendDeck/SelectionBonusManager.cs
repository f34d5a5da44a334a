/*
 * Keeps per-bonus counters for the attack and defense sides in two static dictionaries keyed by
 * bonus name, and exposes them as SelectionBonusCurrentInfo objects for display. The parameterless
 * Initialize methods must run first: they rebuild each dictionary from SelectionBonus.AtkBonus or
 * DefBonus. The DsCards and DsMyPetitGirls overloads then only reset and recount fields on those
 * existing entries, indexing by name. SetAtkCurrentUseInfo and SetDefCurrentUseInfo copy usage
 * counts from a DeckCalc.SelectionBonusList and decide which bonuses are in the effect range and
 * which are active. SelectGirl and UnSelectGirl flip a WPF dependency property so bindings can
 * highlight one girl's bonuses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace GirlFriendDeck
{
    /// <summary>
    /// センバツボーナスの状態を取得・設定するクラス
    /// </summary>
    internal class SelectionBonusManager
    {
        /// <summary>
        /// Entries are created only by the parameterless initializers; every other method mutates
        /// them in place, so objects already handed out by the getters see later changes.
        /// </summary>
        private static Dictionary<string, SelectionBonusCurrentInfo> atkSelectionBonusInfo = new Dictionary<string, SelectionBonusCurrentInfo>();
        private static Dictionary<string, SelectionBonusCurrentInfo> defSelectionBonusInfo = new Dictionary<string, SelectionBonusCurrentInfo>();

        /// <summary>
        /// 攻撃側のセンバツボーナス情報を取得
        /// </summary>
        /// <returns></returns>
        public static IEnumerable<SelectionBonusCurrentInfo> GetAtkSelectionBonusInfo()
        {
            // Returns the live values of the dictionary rather than a copy, so a caller
            // enumerating it while an initializer clears or adds entries gets an exception.
            return atkSelectionBonusInfo.Values.AsEnumerable();
        }

        /// <summary>
        /// 守備側のセンバツボーナス情報を取得
        /// </summary>
        /// <returns></returns>
        public static IEnumerable<SelectionBonusCurrentInfo> GetDefSelectionBonusInfo()
        {
            return defSelectionBonusInfo.Values.AsEnumerable();
        }

        /// <summary>
        /// 攻撃側のセンバツボーナス情報を初期化
        /// </summary>
        public static void InitializeAtkSelectionBonusInfo()
        {
            // Clearing drops the old info objects, so anything still bound to them stops seeing
            // updates; a repeated name in AtkBonus would make Add throw.
            atkSelectionBonusInfo.Clear();
            foreach (var name in SelectionBonus.AtkBonus)
            {
                var atkInfo = new SelectionBonusCurrentInfo();
                atkInfo.Name = name;

                atkSelectionBonusInfo.Add(name, atkInfo);
            }
        }

        /// <summary>
        /// 攻撃側のセンバツボーナス情報を初期化する
        /// </summary>
        /// <param name="dsCards"></param>
        public static void InitializeAtkSelectionBonusInfo(GirlFriendDeck.DataSets.DsCards dsCards)
        {
            // 個数をクリヤ
            foreach (var bonus in atkSelectionBonusInfo)
            {
                // Counts are reset on the existing objects instead of recreating them, which keeps
                // bound objects valid across recounts.
                bonus.Value.Count = 0;
                bonus.Value.IsAdditional = false;
            }

            // 計算
            foreach (var card in dsCards.Cards)
            {
                // Each name a girl contributes must already be a key, otherwise the indexer throws
                // KeyNotFoundException; the parameterless initializer supplies those keys.
                foreach (var name in SelectionBonus.GetGirlsSelectionBonus(card.名前).AtkBonus)
                {
                    atkSelectionBonusInfo[name].Count++;
                }

                // A card's 特殊センバツ adds one more occurrence of that bonus, and IsAdditional is
                // taken from the IsAppend flag that SelectionBonus reports for it.
                if (!string.IsNullOrEmpty(card.特殊センバツ))
                {
                    atkSelectionBonusInfo[card.特殊センバツ].Count++;
                    var bonusInfo = SelectionBonus.GetSelectionBonusInfo(card.特殊センバツ);
                    atkSelectionBonusInfo[card.特殊センバツ].IsAdditional = bonusInfo.IsAppend;
                }
            }
        }

        /// <summary>
        /// 攻撃側の個数チェックでユーザープチの情報を設定する
        /// </summary>
        /// <param name="dsMyPetitGirls"></param>
        public static void InitializeAtkSelectionBonusInfo(GirlFriendDeck.DataSets.DsMyPetitGirls dsMyPetitGirls)
        {
            foreach (var name in SelectionBonus.AtkBonus)
            {
                // Only PetitCount is reset here; Count and IsAdditional from the card pass
                // survive, so the card and petit overloads can run in either order.
                atkSelectionBonusInfo[name].PetitCount = 0;
            }

            // 計算
            foreach (var petitGirls in dsMyPetitGirls.PetitGirls)
            {
                // Each owned petit is resolved through the shared PetitGirlsList by its
                // PetitGirlID to read its bonus name.
                var petit = GirlFriendDeckCommon.PetitGirlsList[petitGirls.PetitGirlID];
                // Unlike the card pass, a petit bonus name that is not a key on this side is
                // skipped instead of throwing.
                if (!string.IsNullOrEmpty(petit.センバツボーナス) && atkSelectionBonusInfo.ContainsKey(petit.センバツボーナス))
                {
                    atkSelectionBonusInfo[petit.センバツボーナス].PetitCount++;
                }
            }
        }

        /// <summary>
        /// 守備側のセンバツボーナス情報を初期化
        /// </summary>
        public static void InitializeDefSelectionBonusInfo()
        {
            // Defense-side twin of the attack initializer: same rebuild, with the same
            // duplicate-name and stale-binding rules.
            defSelectionBonusInfo.Clear();
            foreach (var name in SelectionBonus.DefBonus)
            {
                var defInfo = new SelectionBonusCurrentInfo();
                defInfo.Name = name;

                defSelectionBonusInfo.Add(name, defInfo);
            }
        }

        /// <summary>
        /// 守備側のセンバツボーナス情報を初期化する
        /// </summary>
        /// <param name="dsCards"></param>
        public static void InitializeDefSelectionBonusInfo(GirlFriendDeck.DataSets.DsCards dsCards)
        {
            // 個数をクリヤ
            foreach (var bonus in defSelectionBonusInfo)
            {
                bonus.Value.Count = 0;
                bonus.Value.IsAdditional = false;
            }

            // 計算
            foreach (var card in dsCards.Cards)
            {
                // Same counting as the attack side but with each girl's DefBonus list; unknown
                // names throw here too.
                foreach (var name in SelectionBonus.GetGirlsSelectionBonus(card.名前).DefBonus)
                {
                    defSelectionBonusInfo[name].Count++;
                }

                if (!string.IsNullOrEmpty(card.特殊センバツ))
                {
                    defSelectionBonusInfo[card.特殊センバツ].Count++;
                    var bonusInfo = SelectionBonus.GetSelectionBonusInfo(card.特殊センバツ);
                    defSelectionBonusInfo[card.特殊センバツ].IsAdditional = bonusInfo.IsAppend;
                }
            }
        }

        /// <summary>
        /// 守備側の個数チェックでユーザープチの情報を設定する
        /// </summary>
        /// <param name="dsMyPetitGirls"></param>
        public static void InitializeDefSelectionBonusInfo(GirlFriendDeck.DataSets.DsMyPetitGirls dsMyPetitGirls)
        {
            foreach (var name in SelectionBonus.DefBonus)
            {
                defSelectionBonusInfo[name].PetitCount = 0;
            }

            // 計算
            foreach (var petitGirls in dsMyPetitGirls.PetitGirls)
            {
                var petit = GirlFriendDeckCommon.PetitGirlsList[petitGirls.PetitGirlID];
                // As on the attack side, petit bonus names absent from the defense dictionary are
                // ignored.
                if (!string.IsNullOrEmpty(petit.センバツボーナス) && defSelectionBonusInfo.ContainsKey(petit.センバツボーナス))
                {
                    defSelectionBonusInfo[petit.センバツボーナス].PetitCount++;
                }
            }
        }

        /// <summary>
        /// 攻撃側のセンバツ使用状態をセットする
        /// </summary>
        /// <param name="selectionBonusList"></param>
        public static void SetAtkCurrentUseInfo(DeckCalc.SelectionBonusList selectionBonusList)
        {
            SetCurrentUserInfo(atkSelectionBonusInfo, selectionBonusList);
        }

        /// <summary>
        /// 守備側のセンバツ使用状態をセットする
        /// </summary>
        /// <param name="selectionBonusList"></param>
        public static void SetDefCurrentUseInfo(DeckCalc.SelectionBonusList selectionBonusList)
        {
            SetCurrentUserInfo(defSelectionBonusInfo, selectionBonusList);
        }

        /// <summary>
        /// First pass: clears both flags, then takes UsePetitCount from PetitSelectionList and
        /// UseCount from TotalSelectionList, falling back to 0 when a name is missing. Second pass
        /// sets IsEffection by a fifth-place threshold; third pass marks the active five.
        /// </summary>
        private static void SetCurrentUserInfo(Dictionary<string, SelectionBonusCurrentInfo> selectionBonusInfo, DeckCalc.SelectionBonusList selectionBonusList)
        {
            foreach (var bonus in selectionBonusInfo.Values)
            {
                bonus.IsEffection = false;
                bonus.IsActive = false;
                var key = bonus.Name;
                if (selectionBonusList.PetitSelectionList.ContainsKey(key))
                {
                    bonus.UsePetitCount = selectionBonusList.PetitSelectionList[key];
                }
                else
                {
                    bonus.UsePetitCount = 0;
                }

                // TotalSelectionList takes precedence; the additional list is consulted only for
                // names absent from it.
                if (selectionBonusList.TotalSelectionList.ContainsKey(key))
                {
                    bonus.UseCount = selectionBonusList.TotalSelectionList[key];
                }
                else if (selectionBonusList.AdditionoalSelectionList.ContainsKey(key))
                {
                    // Bonuses found only in the additional list are marked in range and active
                    // straight away; the later passes skip entries whose IsAdditional is set, so
                    // for those the flags stand.
                    bonus.UseCount = selectionBonusList.AdditionoalSelectionList[key];
                    bonus.IsEffection = true;
                    bonus.IsActive = true;
                }
                else
                {
                    bonus.UseCount = 0;
                }
            }

            // 効果範囲
            int minEffectionCount = 99;
            // Threshold is the fifth-largest EffectionCount, or the smallest if fewer than five
            // entries exist; additional bonuses take part in this ranking. Example: 5,4,3,3,3,2
            // gives top five 5,4,3,3,3 and threshold 3. The starting 99 survives only when the
            // dictionary is empty.
            foreach (var item in selectionBonusInfo.Values.OrderByDescending(b => b.EffectionCount).Take(5))
            {
                if (minEffectionCount > item.EffectionCount)
                {
                    minEffectionCount = item.EffectionCount;
                }
            }

            foreach (var bonus in selectionBonusInfo.Values)
            {
                // Entries with IsAdditional set keep the IsEffection value from the first pass.
                if (!bonus.IsAdditional)
                {
                    // EffectionCount is compared with the threshold built from it. Ties with fifth
                    // place also pass, so more than five bonuses can be in range. EffectionCount > 0
                    // keeps unused bonuses out when the threshold is 0.
                    bonus.IsEffection = bonus.EffectionCount >= minEffectionCount && bonus.EffectionCount > 0;
                }
            }

            // 効果大きさ
            foreach (var item in selectionBonusInfo.Values.Where(b => b.EffectionCount > 0  && !b.IsAdditional).OrderByDescending(b => b.EffectionCount).Take(5))
            {
                // Unlike the range pass, zero and additional entries are removed before ranking
                // and exactly five are taken with no tie extension. Example: 5,4,3,3,3,3 puts all
                // four 3s in range but only two of them become active.
                item.IsActive = true;
            }
        }

        /// <summary>
        /// 女の子カードを選択するメソッド
        /// </summary>
        /// <param name="name"></param>
        public static void SelectGirl(string name)
        {
            // Each entry on both sides ends with IsBonusSelected true exactly when its name is in
            // this girl's bonus lists.
            var girlsSelectionBonus = SelectionBonus.GetGirlsSelectionBonus(name);

            // 攻撃側
            foreach (var bonus in atkSelectionBonusInfo.Values)
            {
                if (girlsSelectionBonus.AtkBonus.Contains(bonus.Name))
                {
                    bonus.IsBonusSelected = true;
                }
                else
                {
                    bonus.IsBonusSelected = false;
                }
            }

            // 守備側
            foreach (var bonus in defSelectionBonusInfo.Values)
            {
                if (girlsSelectionBonus.DefBonus.Contains(bonus.Name))
                {
                    bonus.IsBonusSelected = true;
                }
                else
                {
                    bonus.IsBonusSelected = false;
                }
            }
        }

        /// <summary>
        /// 選択解除
        /// </summary>
        public static void UnSelectGirl()
        {
            // Clears the highlight on every entry of both sides.
            foreach (var bonus in atkSelectionBonusInfo.Values)
            {
                bonus.IsBonusSelected = false;
            }

            foreach (var bonus in defSelectionBonusInfo.Values)
            {
                bonus.IsBonusSelected = false;
            }
        }

        /// <summary>
        /// 表示 状態列挙型
        /// </summary>
        public enum SelectionBonusStatus
        {
            /// <summary>
            /// Values that Status maps onto according to Count, UseCount and IsEffection.
            /// </summary>
            なし,
            未使用,
            適用範囲外,
            適用範囲内,
            MAX,
            オーバー,
            追加
        }

        /// <summary>
        /// All properties are plain CLR properties except IsBonusSelected, a dependency property;
        /// only that one raises change notifications to WPF bindings.
        /// </summary>
        public sealed class SelectionBonusCurrentInfo : DependencyObject
        {
            /// <summary>
            /// 女の子カード選択状態
            /// </summary>
            public static DependencyProperty IsBonusSelectedProperty = DependencyProperty.Register("IsBonusSelected", typeof(bool), typeof(SelectionBonusCurrentInfo), new PropertyMetadata(false));

            /// <summary>
            /// 名前
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            /// 個数
            /// </summary>
            public int Count { get; set; }

            /// <summary>
            /// 使用個数
            /// </summary>
            public int UseCount { get; set; }

            /// <summary>
            /// 効果ありかどうか
            /// </summary>
            public bool IsEffection { get; set; }

            /// <summary>
            /// ぷち個数
            /// </summary>
            public int PetitCount { get; set; }

            /// <summary>
            /// 使用ぷち個数
            /// </summary>
            public int UsePetitCount { get; set; }

            /// <summary>
            /// 効果 大きさ
            /// </summary>
            public bool IsActive { get; set; }


            /// <summary>
            /// レベル加算
            /// </summary>
            public bool IsAdditional { get; set; }

            /// <summary>
            /// 実効果
            /// </summary>
            public int EffectionCount
            {
                get
                {
                    // Card usage is capped at 5 while petit usage is added uncapped. Example:
                    // UseCount 7 and UsePetitCount 2 give 5 + 2 = 7.
                    return (UseCount > 5 ? 5 : UseCount) + this.UsePetitCount;
                }
            }

            /// <summary>
            /// 女の子カード選択状態を管理する
            /// </summary>
            public bool IsBonusSelected
            {
                get { return (bool)GetValue(IsBonusSelectedProperty); }
                set { SetValue(IsBonusSelectedProperty, value); }
            }

            /// <summary>
            /// 行の色を取得
            /// </summary>
            public SelectionBonusManager.SelectionBonusStatus Status
            {
                get
                {
                    // A bonus with no owned girls is なし even if UseCount is positive; otherwise
                    // more than 5 uses is オーバー, exactly 5 is MAX, 1 to 4 depends on IsEffection,
                    // and 0 is 未使用. Example: Count 3, UseCount 2, IsEffection false gives 適用範囲外.
                    if (this.Count == 0)
                    {
                        return SelectionBonusManager.SelectionBonusStatus.なし;
                    }
                    else
                    {
                        if (this.UseCount > 0)
                        {
                            if (this.UseCount > 5)
                            {
                                return SelectionBonusManager.SelectionBonusStatus.オーバー;
                            }
                            else if (this.UseCount == 5)
                            {
                                return SelectionBonusManager.SelectionBonusStatus.MAX;
                            }
                            else if (this.IsEffection)
                            {
                                return SelectionBonusManager.SelectionBonusStatus.適用範囲内;
                            }
                            else
                            {
                                return SelectionBonusManager.SelectionBonusStatus.適用範囲外;
                            }
                        }
                        else
                        {
                            return SelectionBonusManager.SelectionBonusStatus.未使用;
                        }
                    }
                }
            }

            /// <summary>
            /// 表示用(0/0)
            /// </summary>
            public string Display
            {
                get
                {
                    // Example: EffectionCount 6, UseCount 4, UsePetitCount 2, Name X, Count 3,
                    // PetitCount 1 gives "Lv.6 (4/2):X (3girls/1petit)".
                    return "Lv." + this.EffectionCount + " (" + this.UseCount + "/" + this.UsePetitCount + "):" + this.Name + " (" + this.Count + "girls/" + this.PetitCount + "petit)";
                }
            }

            /// <summary>
            /// 表示用
            /// </summary>
            public string DisplayLv
            {
                get
                {
                    // The level and usage part of Display, without the name and owned counts.
                    return "Lv." + this.EffectionCount + " (" + this.UseCount + "/" + this.UsePetitCount + ")";
                }
            }

            /// <summary>
            /// 表示用
            /// </summary>
            public string DisplayCount
            {
                get
                {
                    // The owned counts from Display alone.
                    return this.Count + "girls/" + this.PetitCount + "petit";
                }
            }

            /// <summary>
            /// 表示用
            /// </summary>
            public string DisplayNoUseCount
            {
                get
                {
                    // Display without the level and usage prefix.
                    return this.Name + " (" + this.Count + "girls/" + this.PetitCount + "petit)";
                }
            }
        }
    }
}
