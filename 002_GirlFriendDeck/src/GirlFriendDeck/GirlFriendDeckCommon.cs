using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using GirlFriendCommon;

namespace GirlFriendDeck
{
    /// <summary>
    /// Shared lookup tables filled by the Init methods; each Init clears its own tables first, so
    /// calling it again rebuilds rather than appends.
    /// </summary>
    static class GirlFriendDeckCommon
    {
        public static Dictionary<String, SkillInfo> Skills;

        public static void InitSkill()
        {
            Skills = GirlFriendCommon.Card.GetSkills();
        }

        public static Dictionary<String, DataSets.DsGirls.GirlsRow> GirlsList = new Dictionary<string, DataSets.DsGirls.GirlsRow>();
        public static Dictionary<String, DataSets.DsCards.CardsRow> CardsList = new Dictionary<String, DataSets.DsCards.CardsRow>();
        public static Dictionary<Int32, DataSets.DsPetitGirls.PetitGirlsRow> PetitGirlsList = new Dictionary<Int32, DataSets.DsPetitGirls.PetitGirlsRow>();
        public static Dictionary<String, DataSets.DsMyPetitGirls.PetitGirlsRow> MyPetitGirlsList = new Dictionary<String, DataSets.DsMyPetitGirls.PetitGirlsRow>();

        public static List<NameInfo> GirlsNameInfoList = new List<NameInfo>();
        public static List<PetitNameInfo> PetitNameList = new List<PetitNameInfo>();

        /// <summary>
        /// The first row for an ID wins; later rows with the same ID are ignored.
        /// </summary>
        public static void AddCardRow(DataSets.DsCards.CardsRow cardRow)
        {
            if (!CardsList.ContainsKey(cardRow.ID))
            {
                CardsList.Add(cardRow.ID, cardRow);
            }
        }

        public static DataSets.DsCards.CardsRow GetCardRow(String id)
        {
            if (CardsList.ContainsKey(id))
            {
                return CardsList[id];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Several rows may share a name: the name list and the lookup each keep only the first row
        /// for a name.
        /// </summary>
        public static void InitGirls(DataSets.DsGirls dsGirls)
        {
            GirlsList.Clear();
            GirlsNameInfoList.Clear();
            var nameHash = new HashSet<string>();
            foreach (var girlRow in dsGirls.Girls)
            {
                if (!nameHash.Contains(girlRow.名前))
                {
                    nameHash.Add(girlRow.名前);
                    GirlsNameInfoList.Add(new NameInfo()
                    {
                        Name = girlRow.名前,
                        Hiragana = girlRow.なまえ,
                        Roma = girlRow.Name,
                        Attr = girlRow.属性
                    });
                }
                if (!GirlsList.ContainsKey(girlRow.名前))
                {
                    GirlsList.Add(girlRow.名前, girlRow);
                }
            }
        }

        /// <summary>
        /// Unlike InitGirls, a duplicate ID here throws ArgumentException from Dictionary.Add.
        /// </summary>
        public static void InitPetitGirls(DataSets.DsPetitGirls dsPetitGirls)
        {
            PetitGirlsList.Clear();
            PetitNameList.Clear();
            foreach (var petitGirlsRow in dsPetitGirls.PetitGirls)
            {
                PetitGirlsList.Add(petitGirlsRow.ID, petitGirlsRow);
                PetitNameList.Add(new PetitNameInfo()
                {
                    Name = petitGirlsRow.名前,
                    Kind = petitGirlsRow.種別,
                    Attr = petitGirlsRow.属性,
                    Rare = petitGirlsRow.レア
                });
            }
        }

        public static void InitMyPetitGirls(DataSets.DsMyPetitGirls dsMyPetitGirls)
        {
            MyPetitGirlsList.Clear();
            foreach (var petitGirlsRow in dsMyPetitGirls.PetitGirls)
            {
                MyPetitGirlsList.Add(petitGirlsRow.ID, petitGirlsRow);
            }
        }

        public static class Card
        {
            public static String GetSortName(DataSets.DsCards.CardsRow cardRow)
            {
                // Sort key with a "+" at evolution level 2 and a space otherwise, so both forms of
                // a card sort together.
                return cardRow.名前 + (cardRow.進展 == 2 ? "+" : " ") + (String.IsNullOrEmpty(cardRow.種別) ? String.Empty : "[" + cardRow.種別 + "] ");
            }

            public static String GetDispName(DataSets.DsCards.CardsRow cardRow)
            {
                // Without a paired girl the name is the card name; with one it uses the 名 field of
                // both girls, and both names must be in GirlsList.
                if (String.IsNullOrEmpty(cardRow.仲良し))
                {
                    return (String.IsNullOrEmpty(cardRow.種別) ? String.Empty : "[" + cardRow.種別 + "] ") + cardRow.名前 + (cardRow.進展 == 2 ? "+" : String.Empty);
                }
                else
                {
                    return (String.IsNullOrEmpty(cardRow.種別) ? String.Empty : "[" + cardRow.種別 + "] ") +
                        GirlsList[cardRow.名前].名 + "&" + GirlsList[cardRow.仲良し].名;
                }
            }

            public static String GetSkillName(DataSets.DsCards.CardsRow cardRow)
            {
                // "なし" has no entry in Skills and is returned unchanged; any other unknown skill
                // throws KeyNotFoundException.
                if (cardRow.スキル == "なし")
                {
                    return cardRow.スキル;
                }
                SkillInfo skillInfo = Skills[cardRow.スキル];

                // Sub skills show only the attribute and level; main skills can also show the
                // target scope and a "+副１" marker.
                if (!skillInfo.IsSub)
                {
                    if (skillInfo.IsDown)
                    {
                        return (cardRow.全属性スキル ? "全属性" : GetSkillAttr(cardRow))
                            + cardRow.スキル + (cardRow.プラス副選抜 ? "+副１" : String.Empty) + " Lv:" + cardRow.スキルLv;
                    }
                    else
                    {
                        return (cardRow.全属性スキル ? "全属性" : cardRow.同ガールスキル ? "同ガール" : cardRow.自身スキル ? "自身" : GetSkillAttr(cardRow))
                            + cardRow.スキル + (cardRow.プラス副選抜 ? "+副１" : String.Empty) + " Lv:" + cardRow.スキルLv;
                    }
                }
                else
                {
                    return (cardRow.全属性スキル ? String.Empty : GetSkillAttr(cardRow))
                            + cardRow.スキル + " Lv:" + cardRow.スキルLv;
                }
            }

            public static String GetSkillAttr(DataSets.DsCards.CardsRow cardRow)
            {
                StringBuilder retBuilder = new StringBuilder();

                // Attributes come out in the order of Status.AttrList's keys joined by "&", for
                // example "A&B", and each one is matched as a substring of スキル属性.
                foreach (String attrKey in Status.AttrList.Keys)
                {
                    if (cardRow.スキル属性.Contains(attrKey))
                    {
                        if (retBuilder.Length > 0)
                        {
                            retBuilder.Append("&");
                        }
                        retBuilder.Append(attrKey);
                    }
                }
                return retBuilder.ToString();
            }

            /// <summary>
            /// Strength is the base power for the skill's scope plus level minus one; e.g. a base
            /// of 10 at Lv 5 gives 14. スキルLv must be numeric or Convert throws.
            /// </summary>
            public static Double GetSkillPower(DataSets.DsCards.CardsRow cardRow, SkillInfo skillInfo)
            {
                Double skillPower = 0;
                if (!skillInfo.IsDown)
                {
                    if (cardRow.全属性スキル)
                    {
                        skillPower = skillInfo.AllPower + Convert.ToInt32(cardRow.スキルLv) - 1;
                    }
                    else if (cardRow.同ガールスキル)
                    {
                        skillPower = skillInfo.SamePower + Convert.ToInt32(cardRow.スキルLv) - 1;
                    }
                    else if (cardRow.自身スキル)
                    {
                        skillPower = skillInfo.OwnPower + Convert.ToInt32(cardRow.スキルLv) - 1;
                    }
                    else
                    {
                        skillPower = skillInfo.Power + Convert.ToInt32(cardRow.スキルLv) - 1;
                        // With exactly two non-empty ";"-separated attributes, MultiPower replaces
                        // Power as the base.
                        if (cardRow.スキル属性.Split(new String[] { ";" }, StringSplitOptions.RemoveEmptyEntries).Length == 2)
                        {
                            skillPower = skillInfo.MultiPower + Convert.ToInt32(cardRow.スキルLv) - 1;
                        }
                    }
                }
                else
                {
                    // Down skills only use the all-attributes and plain bases; the same-girl and
                    // own flags do not change them.
                    if (cardRow.全属性スキル)
                    {
                        skillPower = skillInfo.AllPower + Convert.ToInt32(cardRow.スキルLv) - 1;
                    }
                    else
                    {
                        skillPower = skillInfo.Power + Convert.ToInt32(cardRow.スキルLv) - 1;
                    }
                }
                return skillPower;
            }

            public static Double GetAtkSkillPower(DataSets.DsCards.CardsRow cardRow)
            {
                if (cardRow.スキル == "なし")
                {
                    return 0;
                }
                SkillInfo skillInfo = Skills[cardRow.スキル];

                if (skillInfo.IsAttack)
                {
                    return GetSkillPower(cardRow, skillInfo);
                }
                return 0;
            }

            public static Double GetDefSkillPower(DataSets.DsCards.CardsRow cardRow)
            {
                if (cardRow.スキル == "なし")
                {
                    return 0;
                }
                SkillInfo skillInfo = Skills[cardRow.スキル];

                if (skillInfo.IsDefense)
                {
                    return GetSkillPower(cardRow, skillInfo);
                }
                return 0;
            }

            public static Boolean IsDownSkill(DataSets.DsCards.CardsRow cardRow)
            {
                if (cardRow.スキル == "なし")
                {
                    return false;
                }
                return Skills[cardRow.スキル].IsDown;
            }
        }

        public static class Petit
        {
            public static String GetPetitGirlName(DataSets.DsPetitGirls.PetitGirlsRow row)
            {
                return (row.Is種別Null() || String.IsNullOrEmpty(row.種別) ? String.Empty : "[" + row.種別 + "]")
                    + row.名前 + "(" + row.レア + ")";
            }
        }

        public static class Utility
        {
            /// <summary>
            /// Support slot count by player level: 36 at level 280, then one per 20 levels; e.g.
            /// level 150 gives 18+5+1=24. At level 100 and below it is (lv-10)/5, floored at 0, and
            /// appendSub is added after the floor. Text that does not parse gives 0 and ignores
            /// appendSub.
            /// </summary>
            public static Int32 GetSubMax(String userLv, Int32 appendSub)
            {
                int lv;
                int ret = 0;

                if (Int32.TryParse(userLv, out lv))
                {
                    if (lv > 260)
                    {
                        ret = (lv - 260) / 20;
                        ret += 36;
                    }
                    else if (lv > 100)
                    {
                        ret = (lv - 100) / 10;
                        ret += 18;
                        if (lv >= 150) ret++;
                        if (lv >= 200) ret++;
                    }
                    else
                    {
                        ret = (lv - 10) / 5;
                    }
                    if (ret < 0) ret = 0;
                    ret += appendSub;
                }
                else
                {
                    ret = 0;
                }
                return ret;
            }

            public static bool IsAttack(CalcType calcType)
            {
                // The attack-side calculation types; any other type counts as defence.
                return calcType == CalcType.攻援 || calcType == CalcType.レイド || calcType == CalcType.ハンターズ;
            }
        }

        public static class CommonData
        {
            public static Boolean NeedReCalc {get; set;}
            public static Boolean NeedReCalcPetit { get; set; }

            public static DataSets.DsCards Cards { get; set; }
            public static DataSets.DsMyPetitGirls MyPetitGirls { get; set; }
        }
    }
}
