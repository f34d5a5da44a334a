/*
 * Holds a static registry of selection bonuses: which names count for attack or defense, which
 * bonuses each girl name carries, and a set of flags per bonus name. InitGirlSelectionBonus fills
 * the sets and per-girl bonuses from girl rows. InitSelectionBonus then loads the saved
 * DsBonusInfo, or builds one from those sets when none is saved, and merges its rows into the
 * registry. The info lookups call InitSelectionBonus on first use, but GetGirlsSelectionBonus
 * relies on InitGirlSelectionBonus having already run.
 */
using GirlFriendCommon;
using GirlFriendDeck.DataSets;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace GirlFriendDeck
{
    static class SelectionBonus
    {
        /// <summary>
        /// Every bonus name seen in a girl's 攻援 slots, or flagged for attack in the bonus info.
        /// CreateBonusInfo builds its default rows from this set and DefBonus.
        /// </summary>
        public static HashSet<string> AtkBonus = new HashSet<string>();
        public static HashSet<string> DefBonus = new HashSet<string>();

        /// <summary>
        /// Bonus name mapped to its flags. Both InitGirlSelectionBonus and ReadSelectionBonusInfo
        /// add a name only when it is absent, so whichever adds a name first keeps its entry.
        /// </summary>
        static Dictionary<string, SelectionBonusInfo> selectionBonusInfoList = new Dictionary<string, SelectionBonusInfo>();
        /// <summary>
        /// Girl name mapped to her merged bonuses; rows that share a name add to the same entry.
        /// </summary>
        static Dictionary<string, GirlsSelectionBonus> girlsSelectionBonusList = new Dictionary<string, GirlsSelectionBonus>();

        public sealed class GirlsSelectionBonus
        {
            public GirlsSelectionBonus()
            {
                AtkBonus = new HashSet<string>();
                DefBonus = new HashSet<string>();
            }

            public string Name { get; set; }
            public HashSet<string> AtkBonus { get; set; }
            public HashSet<string> DefBonus { get; set; }

            /// <summary>
            /// 守援 returns the defense set, and every other calc type, including ハンターズ and レイド,
            /// returns the attack set.
            /// </summary>
            public HashSet<string> GetBonus(CalcType calcType)
            {
                if (calcType == CalcType.守援)
                {
                    return DefBonus;
                }
                return AtkBonus;
            }
        }

        public sealed class SelectionBonusInfo
        {
            public string Name { get; set; }
            public bool IsAttack { get; set; }
            public bool IsDefense { get; set; }
            public bool IsSpecial { get; set; }
            public bool IsAppend { get; set; }
        }

        /// <summary>
        /// Scans slots 1 to 6 of each girl row for attack and defense bonus names, skipping blanks
        /// and "-". The local names set tracks bonuses first added during this call, so a bonus
        /// seen on both sides ends with both IsAttack and IsDefense true. An entry already in
        /// selectionBonusInfoList before the call is neither re-added nor re-flagged. Only the
        /// per-girl list is cleared, so repeat calls add to AtkBonus and DefBonus.
        /// </summary>
        public static void InitGirlSelectionBonus(DsGirls dsGirls)
        {
            girlsSelectionBonusList.Clear();
            var names = new HashSet<string>();
            foreach (var girlsRow in dsGirls.Girls)
            {
                if (!girlsSelectionBonusList.ContainsKey(girlsRow.名前))
                {
                    girlsSelectionBonusList.Add(girlsRow.名前, new GirlsSelectionBonus { Name = girlsRow.名前 });
                }
                for (var i = 1; i <= 6; i++)
                {
                    var bonus = girlsRow["攻援" + i.ToString()] as string;
                    if (!string.IsNullOrWhiteSpace(bonus) && bonus != "-")
                    {
                        girlsSelectionBonusList[girlsRow.名前].AtkBonus.Add(bonus);

                        if (!SelectionBonus.AtkBonus.Contains(bonus))
                        {
                            SelectionBonus.AtkBonus.Add(bonus);
                        }

                        // Raises IsAttack on a name that was first added from a defense slot; for
                        // a name first added from an attack slot it is already true.
                        if (names.Contains(bonus))
                        {
                            selectionBonusInfoList[bonus].IsAttack = true;
                        }

                        if (!selectionBonusInfoList.ContainsKey(bonus))
                        {
                            selectionBonusInfoList.Add(bonus,
                                new SelectionBonusInfo
                                {
                                    Name = bonus,
                                    IsAttack = true,
                                    IsDefense = false,
                                    IsAppend = false,
                                    IsSpecial = false
                                });
                            names.Add(bonus);
                        }
                    }

                    var defBonus = girlsRow["守援" + i.ToString()] as string;
                    if (!string.IsNullOrWhiteSpace(defBonus) && defBonus != "-")
                    {
                        girlsSelectionBonusList[girlsRow.名前].DefBonus.Add(defBonus);

                        if (!SelectionBonus.DefBonus.Contains(defBonus))
                        {
                            SelectionBonus.DefBonus.Add(defBonus);
                        }

                        // Raises IsDefense on a name that was first added from an attack slot.
                        if (names.Contains(defBonus))
                        {
                            selectionBonusInfoList[defBonus].IsDefense = true;
                        }

                        if (!selectionBonusInfoList.ContainsKey(defBonus))
                        {
                            selectionBonusInfoList.Add(defBonus,
                                new SelectionBonusInfo
                                {
                                    Name = defBonus,
                                    IsAttack = false,
                                    IsDefense = true,
                                    IsAppend = false,
                                    IsSpecial = false
                                });
                            names.Add(defBonus);
                        }
                    }
                }
            }
        }

        static bool isInitializeSelectionBonusInfo = false;

        /// <summary>
        /// Loads the saved bonus info, or builds it from AtkBonus and DefBonus and saves it when
        /// none exists, then merges its rows into the registry. When the first saved row has a null
        /// IsUser, every row gets IsUser = false and the file is saved again; only the first row is
        /// checked. If nothing is saved and InitGirlSelectionBonus has not run, the built info
        /// holds only the two fixed entries.
        /// </summary>
        public static DsBonusInfo InitSelectionBonus()
        {
            DsBonusInfo dsBonusInfo;
            if (SettingsManager.Exists<DsBonusInfo>())
            {
                dsBonusInfo = SettingsManager.LoadSettings<DsBonusInfo>();
                if (dsBonusInfo.SelectionBonus.Count > 0 && dsBonusInfo.SelectionBonus[0].IsIsUserNull())
                {
                    foreach (var row in dsBonusInfo.SelectionBonus)
                    {
                        row.IsUser = false;
                    }
                    SettingsManager.SaveSettings<DsBonusInfo>(dsBonusInfo);
                }
            }
            else
            {
                dsBonusInfo = CreateBonusInfo();
                SettingsManager.SaveSettings<DsBonusInfo>(dsBonusInfo);
            }

            ReadSelectionBonusInfo(dsBonusInfo);

            isInitializeSelectionBonusInfo = true;

            return dsBonusInfo;
        }

        /// <summary>
        /// Writes every registry entry to selectionBonus.json as a quoted name followed by an
        /// object literal with lower-case true/false flags. No outer braces are added, and each
        /// entry, including the last, ends with "},\n".
        /// </summary>
        public static void createSelectionBonusInfoJSON()
        {
            var sb = new StringBuilder();

            foreach (var item in selectionBonusInfoList)
            {
                sb.Append(string.Format("\"{0}\" :{{ Name:\"{1}\",IsAttack:{2},IsDefense:{3},IsAppend:{4},IsSpecial:{5}",
                    item.Value.Name, item.Value.Name,
                    item.Value.IsAttack.ToString().ToLower(),
                    item.Value.IsDefense.ToString().ToLower(),
                    item.Value.IsAppend.ToString().ToLower(),
                    item.Value.IsSpecial.ToString().ToLower()));
                sb.Append("},\n");
            }

            File.WriteAllText(GirlFriendCommon.Utility.GetFilePath("selectionBonus.json"), sb.ToString());
        }

        /// <summary>
        /// Loads the bonus info on first use. A name that is not in the registry throws
        /// KeyNotFoundException.
        /// </summary>
        public static SelectionBonusInfo GetSelectionBonusInfo(string bonusName)
        {
            if (!isInitializeSelectionBonusInfo)
            {
                InitSelectionBonus();
            }
            return selectionBonusInfoList[bonusName];
        }

        /// <summary>
        /// Uses the same lazy load. The Where result is deferred, so it reflects the registry at
        /// the time it is enumerated, not when this method returns.
        /// </summary>
        public static IEnumerable<SelectionBonusInfo> GetSelectionBonusInfo(System.Func<SelectionBonusInfo, bool> predicate)
        {
            if (!isInitializeSelectionBonusInfo)
            {
                InitSelectionBonus();
            }
            return selectionBonusInfoList.Values.Where(predicate);
        }

        /// <summary>
        /// Needs InitGirlSelectionBonus to have run; an unknown girl name throws
        /// KeyNotFoundException.
        /// </summary>
        public static GirlsSelectionBonus GetGirlsSelectionBonus(string name)
        {
            return girlsSelectionBonusList[name];
        }

        /// <summary>
        /// Adds the entry only if its name is new, so an existing entry keeps its flags. The attack
        /// and defense sets still take the name whenever this entry's flags say so.
        /// </summary>
        static void SetSelectionBonusInfo(SelectionBonusInfo selectionBonusInfo)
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

        /// <summary>
        /// Passes each saved row through SetSelectionBonusInfo, copying its Attack, Defense, Append
        /// and Special columns into the flags.
        /// </summary>
        static void ReadSelectionBonusInfo(DsBonusInfo dsBonusInfo)
        {
            foreach (var selectionBonusRow in dsBonusInfo.SelectionBonus)
            {
                SetSelectionBonusInfo(new SelectionBonusInfo
                {
                    Name = selectionBonusRow.Name,
                    IsAttack = selectionBonusRow.Attack,
                    IsDefense = selectionBonusRow.Defense,
                    IsAppend = selectionBonusRow.Append,
                    IsSpecial = selectionBonusRow.Special
                });
            }
        }

        /// <summary>
        /// Builds the default bonus info. It adds one row per attack name; each defense name then
        /// either sets Defense on the row already made for it or gets a row of its own, so a name
        /// on both sides ends up as one row. Two fixed names are added with the flag values shown
        /// when they are not already present.
        /// </summary>
        static DsBonusInfo CreateBonusInfo()
        {
            var dsBonusInfo = new DsBonusInfo();

            foreach (var bonus in AtkBonus)
            {
                dsBonusInfo.SelectionBonus.AddSelectionBonusRow(bonus, true, false, false, false, false);
            }

            foreach (var bonus in DefBonus)
            {
                var row = dsBonusInfo.SelectionBonus.FirstOrDefault(r => r.Name == bonus);
                if (row != null)
                {
                    row.Defense = true;
                }
                else
                {
                    dsBonusInfo.SelectionBonus.AddSelectionBonusRow(bonus, false, true, false, false, false);
                }
            }

            if (!dsBonusInfo.SelectionBonus.Any(r => r.Name == "シャイニング★スプラッシュ"))
            {
                dsBonusInfo.SelectionBonus.AddSelectionBonusRow("シャイニング★スプラッシュ", true, true, true, false, false);
            }

            if (!dsBonusInfo.SelectionBonus.Any(r => r.Name == "JUMP↑JUMP↑JUMP"))
            {
                dsBonusInfo.SelectionBonus.AddSelectionBonusRow("JUMP↑JUMP↑JUMP", true, true, false, true, false);
            }

            return dsBonusInfo;
        }
    }
}
