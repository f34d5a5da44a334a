using System;
using System.Collections.Generic;
using System.Linq;

namespace GirlFriendDeck
{
    static class SelectionBonus
    {
        /// <summary>
        /// Set only by InitSelectionBonus; the lookup methods use it to load lazily on first use.
        /// </summary>
        static Boolean isInitializeSelectionBonusInfo = false;

        public static HashSet<String> AtkBonus = new HashSet<String>();
        public static HashSet<String> DefBonus = new HashSet<String>();

        static Dictionary<String, SelectionBonusInfo> selectionBonusInfoList = new Dictionary<string, SelectionBonusInfo>();
        static Dictionary<String, GirlsSelectionBonus> girlsSelectionBonusList = new Dictionary<string, GirlsSelectionBonus>();

        public sealed class GirlsSelectionBonus
        {
            public String Name { get; set; }
            public HashSet<String> AtkBonus { get; set; }
            public HashSet<String> DefBonus { get; set; }

            public GirlsSelectionBonus()
            {
                AtkBonus = new HashSet<string>();
                DefBonus = new HashSet<string>();
            }

            public HashSet<String> GetBonus(CalcType calcType)
            {
                // Only 守援 selects the defence set; every other calculation type uses the attack
                // set.
                if (calcType == CalcType.守援) return DefBonus;
                return AtkBonus;
            }
        }

        public sealed class SelectionBonusInfo
        {
            public String Name { get; set; }
            public Boolean IsAttack { get; set; }
            public Boolean IsDefense { get; set; }
            public Boolean IsSpecial { get; set; }
            public Boolean IsAppend { get; set; }
        }

        public static void InitGirlSelectionBonus(DataSets.DsGirls dsGirls)
        {
            girlsSelectionBonusList.Clear();

            HashSet<String> existsSelection = new HashSet<string>();

            foreach (var girlRow in dsGirls.Girls)
            {
                if (!girlsSelectionBonusList.ContainsKey(girlRow.名前))
                {
                    girlsSelectionBonusList.Add(girlRow.名前, new GirlsSelectionBonus() { Name = girlRow.名前 });
                }

                // Each girl row has six attack and six defence columns; blank values and "-" are
                // skipped.
                for (int i = 1; i <= 6; i++)
                {
                    string bonus = girlRow["攻援" + i.ToString()] as string;

                    if (!String.IsNullOrWhiteSpace(bonus) && bonus != "-")
                    {
                        girlsSelectionBonusList[girlRow.名前].AtkBonus.Add(bonus);

                        if (!AtkBonus.Contains(bonus))
                        {
                            AtkBonus.Add(bonus);
                        }

                        // 2重定義の場合
                        if (existsSelection.Contains(bonus))
                        {
                            // 単方向の定義なので無理やり設定する
                            selectionBonusInfoList[bonus].IsAttack = true;
                        }
                        // The first time a bonus name appears it is recorded as attack-only; the
                        // flag set earlier fills in the other side when it turns up in a defence
                        // column.
                        if (!selectionBonusInfoList.ContainsKey(bonus))
                        {
                            selectionBonusInfoList.Add(bonus, new SelectionBonusInfo()
                            {
                                Name = bonus,
                                IsAttack = true,
                                IsDefense = false,
                                IsAppend = false,
                                IsSpecial = false
                            });
                            existsSelection.Add(bonus);
                        }
                    }
                    bonus = girlRow["守援" + i.ToString()] as string;

                    if (!String.IsNullOrWhiteSpace(bonus) && bonus != "-")
                    {
                        girlsSelectionBonusList[girlRow.名前].DefBonus.Add(bonus);

                        if (!DefBonus.Contains(bonus))
                        {
                            DefBonus.Add(bonus);
                        }

                        // 2重定義の場合
                        if (existsSelection.Contains(bonus))
                        {
                            // 単方向の定義なので無理やり設定する
                            selectionBonusInfoList[bonus].IsDefense = true;
                        }
                        if (!selectionBonusInfoList.ContainsKey(bonus))
                        {
                            selectionBonusInfoList.Add(bonus, new SelectionBonusInfo()
                            {
                                Name = bonus,
                                IsAttack = false,
                                IsDefense = true,
                                IsAppend = false,
                                IsSpecial = false
                            });
                            existsSelection.Add(bonus);
                        }
                    }
                }
            }
        }

        public static DataSets.DsBonusInfo InitSelectionBonus()
        {
            DataSets.DsBonusInfo dsBonusInfo;

            if (SettingsManager.Exists<DataSets.DsBonusInfo>())
            {
                dsBonusInfo = SettingsManager.LoadSettings<DataSets.DsBonusInfo>();

                // A null IsUser on the first row marks a file saved before that column existed;
                // every row is then marked as not user-added and the file is saved again.
                if (dsBonusInfo.SelectionBonus.Count > 0 && dsBonusInfo.SelectionBonus[0].IsIsUserNull())
                {
                    // 追加対象を既存扱いにしておく
                    foreach (DataSets.DsBonusInfo.SelectionBonusRow row in dsBonusInfo.SelectionBonus)
                    {
                        row.IsUser = false;
                    }

                    SettingsManager.SaveSettings<DataSets.DsBonusInfo>(dsBonusInfo);
                }
            }
            else
            {
                // 新規作成によって行追加
                dsBonusInfo = CreateBonusInfo();

                SettingsManager.SaveSettings<DataSets.DsBonusInfo>(dsBonusInfo);
            }

            ReadSelectionBonusInfo(dsBonusInfo);
            isInitializeSelectionBonusInfo = true;

            return dsBonusInfo;
        }

        public static SelectionBonusInfo GetSelectionBonusInfo(String bonusName)
        {
            if (!isInitializeSelectionBonusInfo)
            {
                InitSelectionBonus();
            }
            // Throws KeyNotFoundException for an unknown bonus name.
            return selectionBonusInfoList[bonusName];
        }

        public static IEnumerable<SelectionBonusInfo> GetSelectionBonusInfo(Func<SelectionBonusInfo, Boolean> predicate)
        {
            if (!isInitializeSelectionBonusInfo)
            {
                InitSelectionBonus();
            }
            return selectionBonusInfoList.Values.Where(predicate);
        }

        public static GirlsSelectionBonus GetGirlsSelectionBonus(String name)
        {
            // Only valid after InitGirlSelectionBonus; an unknown name throws.
            return girlsSelectionBonusList[name];
        }

        /// <summary>
        /// Keeps an existing entry with the same name and only adds the name to the attack and
        /// defence sets.
        /// </summary>
        private static void SetSelectionBonusInfo(SelectionBonusInfo selectionBonusInfo)
        {
            if (!selectionBonusInfoList.ContainsKey(selectionBonusInfo.Name))
            {
                selectionBonusInfoList.Add(selectionBonusInfo.Name, selectionBonusInfo);
            }

            if (!AtkBonus.Contains(selectionBonusInfo.Name) && selectionBonusInfo.IsAttack)
            {
                AtkBonus.Add(selectionBonusInfo.Name);
            }
            if (!DefBonus.Contains(selectionBonusInfo.Name) && selectionBonusInfo.IsDefense)
            {
                DefBonus.Add(selectionBonusInfo.Name);
            }
        }

        private static void ReadSelectionBonusInfo(DataSets.DsBonusInfo dsBonusInfo)
        {
            foreach (DataSets.DsBonusInfo.SelectionBonusRow row in dsBonusInfo.SelectionBonus)
            {
                SetSelectionBonusInfo(
                    new SelectionBonusInfo()
                    {
                        Name = row.Name,
                        IsAttack = row.Attack,
                        IsDefense = row.Defense,
                        IsAppend = row.Append,
                        IsSpecial = row.Special
                    });
            }
        }

        static DataSets.DsBonusInfo CreateBonusInfo()
        {
            DataSets.DsBonusInfo dsBonusInfo = new DataSets.DsBonusInfo();

            // Attack rows are added first, so a bonus found in both sets becomes a single row with
            // Defense set rather than a second row.
            foreach (String bonus in AtkBonus)
            {
                dsBonusInfo.SelectionBonus.AddSelectionBonusRow(bonus, true, false, false, false, false);
            }

            foreach (String bonus in DefBonus)
            {
                DataSets.DsBonusInfo.SelectionBonusRow selRow = dsBonusInfo.SelectionBonus.FirstOrDefault(r => r.Name == bonus);

                if (selRow != null)
                {
                    selRow.Defense = true;
                }
                else
                {
                    dsBonusInfo.SelectionBonus.AddSelectionBonusRow(bonus, false, true, false, false, false);
                }
            }

            // アドホック対応　シャイニング★スプラッシュは攻援として定義されていながら守援として存在する（藤和木詩織SSR2）
            if (!dsBonusInfo.SelectionBonus.Any(r => r.Name == "シャイニング★スプラッシュ"))
            {
                dsBonusInfo.SelectionBonus.AddSelectionBonusRow("シャイニング★スプラッシュ", true, true, true, false, false);
            }
            // アドホック対応　JUMP↑JUMP↑JUMPは特選表に無いので攻守を修正する
            if (!dsBonusInfo.SelectionBonus.Any(r => r.Name == "JUMP↑JUMP↑JUMP"))
            {
                dsBonusInfo.SelectionBonus.AddSelectionBonusRow("JUMP↑JUMP↑JUMP", true, true, false, true, false);
            }

            return dsBonusInfo;
        }
    }
}
