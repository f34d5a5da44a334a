/*
 * Supplies fixed card data: a level cap for each Rare value, a date bonus that depends on Rare and
 * a progress count, and a table of skill definitions keyed by skill name. The two switch methods
 * are pure lookups. Each falls back to a constant when the Rare value is not one it lists, and the
 * fallbacks differ: 1 for the cap and 0 for the bonus. GetSkills builds a fresh dictionary of
 * SkillInfo objects on every call, so callers share no state and the order of calls does not
 * matter.
 */
using System.Collections.Generic;

namespace GirlFriendCommon
{
    /// <summary>
    /// Static and internal, so these tables are reached without an instance and only from inside
    /// this assembly.
    /// </summary>
    internal static class Card
    {
        /// <summary>
        /// Maps each listed Rare value to a level cap. The caps climb by 10 per case in declaration
        /// order, from 20 to 80, so GetMaxLv(Rare.SR) returns 60.
        /// </summary>
        public static int GetMaxLv(Rare rare)
        {
            // Every listed case returns directly. Only a value with no case reaches the default
            // branch, and its break leads to the fallback after the switch.
            switch (rare)
            {
                // The first case gives the lowest cap, 20, and each later case adds 10 to the one
                // before it.
                case Rare.N: return 20;
                case Rare.HN: return 30;
                case Rare.R: return 40;
                case Rare.HR: return 50;
                case Rare.SR: return 60;
                case Rare.SSR: return 70;
                // This is the highest listed cap; no Rare value yields more than 80.
                case Rare.UR: return 80;
                // Reached by any Rare value not named above, such as an integer cast to Rare that
                // matches no member.
                default: break;
            }

            // The fallback cap of 1 means a caller never gets zero or a negative cap from this
            // method, even for an unlisted value.
            return 1;
        }

        /// <summary>
        /// Returns a flat 50 while progress is below 3, and from 3 upward a value chosen by rare.
        /// For example, GetDateBonus(Rare.SR, 2) returns 50 from the early check, while
        /// GetDateBonus(Rare.SR, 3) passes that check and returns 70.
        /// </summary>
        public static double GetDateBonus(Rare rare, int progress)
        {
            // This check runs before the switch, so for progress 0, 1, 2 or any negative value
            // every Rare value, including unlisted ones, gets 50 instead of the 0 fallback.
            if (progress < 3)
            {
                // Returning early here skips the rarity switch entirely.
                return 50.0;
            }

            // From progress 3 onward the bonus depends only on rare; larger progress values make
            // no further difference.
            switch (rare)
            {
                // The first three cases give the same 50 as the early return, so for these values
                // progress has no effect at all.
                case Rare.N: return 50.0;
                case Rare.HN: return 50.0;
                case Rare.R: return 50.0;
                // From this case the bonus rises by 10 per case, from 60 to 80.
                case Rare.HR: return 60.0;
                case Rare.SR: return 70.0;
                case Rare.SSR: return 80.0;
                // This is the highest listed bonus, 100, which is double the flat 50 applied
                // before progress reaches 3.
                case Rare.UR: return 100.0;
                // Unlisted values break out of the switch and reach the fallback below.
                default: break;
            }

            // The fallback of 0 applies only to unlisted Rare values with progress 3 or more.
            // Unlike GetMaxLv, it yields no bonus rather than a minimum.
            return 0;
        }

        /// <summary>
        /// Builds the complete skill table, keyed by skill name. Each call allocates a new
        /// dictionary and new SkillInfo objects, so a caller may change or remove entries without
        /// affecting any other caller. Looking up a name that is not in the table through the
        /// indexer throws KeyNotFoundException, so code holding arbitrary names should use
        /// TryGetValue or ContainsKey. The integer literals assigned to the power properties
        /// convert implicitly to double.
        /// </summary>
        public static Dictionary<string, SkillInfo> GetSkills()
        {
            // Each key repeats its entry's Name. The collection initializer calls Add, so a
            // repeated key would throw ArgumentException when the method runs. Entries fall into
            // groups by their flags: both IsAttack and IsDefense set, only one of them set, IsSub
            // set, IsDown set, and one entry with no flags. Omitted properties keep their
            // defaults. Main entries leave IsSub false, while IsSub and IsDown entries leave
            // SamePower at 0. IsDown entries also set MultiPower and OwnPower to 0. The なし entry
            // is all false and all 0, so adding its powers changes nothing.
            return new Dictionary<string, SkillInfo>()
            {
                #region スキル
                {
                    "攻守ウルトラ特大",
                    new SkillInfo()
                    {
                        Name = "攻守ウルトラ特大",
                        IsAttack = true, IsDefense=true, IsDown=false,
                        Power = 60,
                        AllPower = 60,
                        MultiPower = 60, OwnPower=60, SamePower=60,
                    }
                },
                {
                    "攻援ウルトラ特大",
                    new SkillInfo()
                    {
                        Name = "攻援ウルトラ特大",
                        IsAttack = true, IsDefense=false, IsDown=false,
                        Power = 50,
                        AllPower = 50,
                        MultiPower = 50, OwnPower=50, SamePower=50,
                    }
                },
                {
                    "守援ウルトラ特大",
                    new SkillInfo()
                    {
                        Name = "守援ウルトラ特大",
                        IsAttack = false, IsDefense=true, IsDown=false,
                        Power = 50,
                        AllPower = 50,
                        MultiPower = 50, OwnPower=50, SamePower=50,
                    }
                },
                {
                    "攻守超スーパー特大",
                    new SkillInfo()
                    {
                        Name = "攻守超スーパー特大",
                        IsAttack = true, IsDefense=true, IsDown=false,
                        Power = 30,
                        AllPower = 30,
                        MultiPower = 30, OwnPower=40, SamePower=35,
                    }
                },
                {
                    "攻援超スーパー特大",
                    new SkillInfo()
                    {
                        Name = "攻援超スーパー特大",
                        IsAttack = true, IsDefense=false, IsDown=false,
                        Power = 30,
                        AllPower = 30,
                        MultiPower = 30, OwnPower=40, SamePower=35,
                    }
                },
                {
                    "守援超スーパー特大",
                    new SkillInfo()
                    {
                        Name = "守援超スーパー特大",
                        IsAttack = false, IsDefense=true, IsDown=false,
                        Power = 30,
                        AllPower = 30,
                        MultiPower = 30, OwnPower=40, SamePower=35,
                    }
                },
                {
                    "攻守スーパー特大",
                    new SkillInfo()
                    {
                        Name = "攻守スーパー特大",
                        IsAttack = true, IsDefense=true, IsDown=false,
                        Power = 25,
                        AllPower = 25,
                        MultiPower = 25, OwnPower=30, SamePower=30,
                    }
                },
                {
                    "攻援スーパー特大",
                    new SkillInfo()
                    {
                        Name = "攻援スーパー特大",
                        IsAttack = true, IsDefense=false, IsDown=false,
                        Power = 25,
                        AllPower = 25,
                        MultiPower = 25, OwnPower=35, SamePower=30,
                    }
                },
                {
                    "守援スーパー特大",
                    new SkillInfo()
                    {
                        Name = "守援スーパー特大",
                        IsAttack = false, IsDefense=true, IsDown=false,
                        Power = 25,
                        AllPower = 25,
                        MultiPower = 25, OwnPower=35, SamePower=30,
                    }
                },
                {
                    "攻守特大",
                    new SkillInfo()
                    {
                        Name = "攻守特大",
                        IsAttack = true, IsDefense=true, IsDown=false,
                        Power = 22,
                        AllPower = 22,
                        MultiPower = 20, OwnPower=25, SamePower=25,
                    }
                },
                {
                    "攻援特大",
                    new SkillInfo()
                    {
                        Name = "攻援特大",
                        IsAttack = true, IsDefense=false, IsDown=false,
                        Power = 20,
                        AllPower = 22,
                        MultiPower = 20, OwnPower=25, SamePower=25,
                    }
                },
                {
                    "守援特大",
                    new SkillInfo()
                    {
                        Name = "守援特大",
                        IsAttack = false, IsDefense=true, IsDown=false,
                        Power = 20,
                        AllPower = 22,
                        MultiPower = 20, OwnPower=25, SamePower=25,
                    }
                },
                {
                    "攻守大",
                    new SkillInfo()
                    {
                        Name = "攻守大",
                        IsAttack = true, IsDefense=true, IsDown=false,
                        Power = 15,
                        AllPower = 11,
                        MultiPower = 14, OwnPower=15, SamePower=20,
                    }
                },
                {
                    "攻援大",
                    new SkillInfo()
                    {
                        Name = "攻援大",
                        IsAttack = true, IsDefense=false, IsDown=false,
                        Power = 13,
                        AllPower = 15,
                        MultiPower = 19, OwnPower=20, SamePower=20,
                    }
                },
                {
                    "守援大",
                    new SkillInfo()
                    {
                        Name = "守援大",
                        IsAttack = false, IsDefense=true, IsDown=false,
                        Power = 13,
                        AllPower = 15,
                        MultiPower = 19, OwnPower=20, SamePower=20,
                    }
                },
                {
                    "攻守中",
                    new SkillInfo()
                    {
                        Name = "攻守中",
                        IsAttack = true, IsDefense=true, IsDown=false,
                        Power = 8,
                        AllPower = 6,
                        MultiPower = 7, OwnPower=10, SamePower=15,
                    }
                },
                {
                    "攻援中",
                    new SkillInfo()
                    {
                        Name = "攻援中",
                        IsAttack = true, IsDefense=false, IsDown=false,
                        Power = 10,
                        AllPower = 8,
                        MultiPower = 9, OwnPower=10, SamePower=15,
                    }
                },
                {
                    "守援中",
                    new SkillInfo()
                    {
                        Name = "守援中",
                        IsAttack = false, IsDefense=true, IsDown=false,
                        Power = 10,
                        AllPower = 8,
                        MultiPower = 9, OwnPower=10, SamePower=15,
                    }
                },
                {
                    "攻守小",
                    new SkillInfo()
                    {
                        Name = "攻守小",
                        IsAttack = true, IsDefense=true, IsDown=false,
                        Power = 5,
                        AllPower = 5,
                        MultiPower = 5, OwnPower=5, SamePower=10,
                    }
                },
                {
                    "攻援小",
                    new SkillInfo()
                    {
                        Name = "攻援小",
                        IsAttack = true, IsDefense=false, IsDown=false,
                        Power = 5,
                        AllPower = 5,
                        MultiPower = 5, OwnPower=5, SamePower=10,
                    }
                },
                {
                    "守援小",
                    new SkillInfo()
                    {
                        Name = "守援小",
                        IsAttack = false, IsDefense=true, IsDown=false,
                        Power = 5,
                        AllPower = 5,
                        MultiPower = 5, OwnPower=5, SamePower=10,
                    }
                },
                // サブセンバツ
                {
                    "副センバツ攻援特大",
                    new SkillInfo()
                    {
                        Name = "副センバツ攻援特大",
                        IsAttack = true, IsDefense=false, IsDown=false, IsSub=true,
                        Power = 20,
                        AllPower = 20,
                        MultiPower = 20, OwnPower=25,
                    }
                },
                {
                    "副センバツ守援特大",
                    new SkillInfo()
                    {
                        Name = "副センバツ守援特大",
                        IsAttack = false, IsDefense=true, IsDown=false,  IsSub=true,
                        Power = 20,
                        AllPower = 20,
                        MultiPower = 20, OwnPower=25,
                    }
                },
                {
                    "副センバツ攻援大",
                    new SkillInfo()
                    {
                        Name = "副センバツ攻援大",
                        IsAttack = true, IsDefense=false, IsDown=false,  IsSub=true,
                        Power = 13,
                        AllPower = 11,
                        MultiPower = 9, OwnPower=15,
                    }
                },
                {
                    "副センバツ守援大",
                    new SkillInfo()
                    {
                        Name = "副センバツ守援大",
                        IsAttack = false, IsDefense=true, IsDown=false,  IsSub=true,
                        Power = 13,
                        AllPower = 11,
                        MultiPower = 9, OwnPower=15,
                    }
                },
                {
                    "副センバツ攻援中",
                    new SkillInfo()
                    {
                        Name = "副センバツ攻援中",
                        IsAttack = true, IsDefense=false, IsDown=false,  IsSub=true,
                        Power = 9,
                        AllPower = 9,
                        MultiPower = 9, OwnPower=9,
                    }
                },
                {
                    "副センバツ守援中",
                    new SkillInfo()
                    {
                        Name = "副センバツ守援中",
                        IsAttack = false, IsDefense=true, IsDown=false,  IsSub=true,
                        Power = 9,
                        AllPower = 9,
                        MultiPower = 9, OwnPower=9,
                    }
                },
                {
                    "副センバツ攻援小",
                    new SkillInfo()
                    {
                        Name = "副センバツ攻援小",
                        IsAttack = true, IsDefense=false, IsDown=false,  IsSub=true,
                        Power = 5,
                        AllPower = 5,
                        MultiPower = 5, OwnPower=5,
                    }
                },
                {
                    "副センバツ守援小",
                    new SkillInfo()
                    {
                        Name = "副センバツ守援小",
                        IsAttack = false, IsDefense=true, IsDown=false,  IsSub=true,
                        Power = 5,
                        AllPower = 5,
                        MultiPower = 5, OwnPower=5,
                    }
                },
                // ずっと下がる
                {
                    "守援超スーパー特大DOWN",
                    new SkillInfo()
                    {
                        Name = "守援超スーパー特大DOWN",
                        IsAttack = true, IsDefense=false, IsDown=true,
                        Power = 40, AllPower=40,
                        MultiPower = 0, OwnPower=0,
                    }
                },
                {
                    "攻援超スーパー特大DOWN",
                    new SkillInfo()
                    {
                        Name = "攻援超スーパー特大DOWN",
                        IsAttack = false, IsDefense=true, IsDown=true,
                        Power = 40, AllPower=40,
                        MultiPower = 0, OwnPower=0,
                    }
                },
                {
                    "守援スーパー特大DOWN",
                    new SkillInfo()
                    {
                        Name = "守援スーパー特大DOWN",
                        IsAttack = true, IsDefense=false, IsDown=true,
                        Power = 30, AllPower=30,
                        MultiPower = 0, OwnPower=0,
                    }
                },
                {
                    "攻援スーパー特大DOWN",
                    new SkillInfo()
                    {
                        Name = "攻援スーパー特大DOWN",
                        IsAttack = false, IsDefense=true, IsDown=true,
                        Power = 30, AllPower=30,
                        MultiPower = 0, OwnPower=0,
                    }
                },
                {
                    "守援特大DOWN",
                    new SkillInfo()
                    {
                        Name = "守援特大DOWN",
                        IsAttack = true, IsDefense=false, IsDown=true,
                        Power = 25, AllPower=20,
                        MultiPower = 0, OwnPower=0,
                    }
                },
                {
                    "攻援特大DOWN",
                    new SkillInfo()
                    {
                        Name = "攻援特大DOWN",
                        IsAttack = false, IsDefense=true, IsDown=true,
                        Power = 25, AllPower=20,
                        MultiPower = 0, OwnPower=0,
                    }
                },
                {
                    "守援大DOWN",
                    new SkillInfo()
                    {
                        Name = "守援大DOWN",
                        IsAttack = true, IsDefense=false, IsDown=true,
                        Power = 18, AllPower=15,
                        MultiPower = 0, OwnPower=0,
                    }
                },
                {
                    "攻援大DOWN",
                    new SkillInfo()
                    {
                        Name = "攻援大DOWN",
                        IsAttack = false, IsDefense=true, IsDown=true,
                        Power = 18, AllPower=15,
                        MultiPower = 0, OwnPower=0,
                    }
                },
                {
                    "守援中DOWN",
                    new SkillInfo()
                    {
                        Name = "守援中DOWN",
                        IsAttack = true, IsDefense=false, IsDown=true,
                        Power = 10, AllPower=8,
                        MultiPower = 0, OwnPower=0,
                    }
                },
                {
                    "攻援中DOWN",
                    new SkillInfo()
                    {
                        Name = "攻援中DOWN",
                        IsAttack = false, IsDefense=true, IsDown=true,
                        Power = 10, AllPower=8,
                        MultiPower = 0, OwnPower=0,
                    }
                },
                {
                    "守援小DOWN",
                    new SkillInfo()
                    {
                        Name = "守援小DOWN",
                        IsAttack = true, IsDefense=false, IsDown=true,
                        Power = 5, AllPower=5,
                        MultiPower = 0, OwnPower=0,
                    }
                },
                {
                    "攻援小DOWN",
                    new SkillInfo()
                    {
                        Name = "攻援小DOWN",
                        IsAttack = false, IsDefense=true, IsDown=true,
                        Power = 5, AllPower=5,
                        MultiPower = 0, OwnPower=0,
                    }
                },
                // 何もなし
                {
                    "なし",
                    new SkillInfo()
                    {
                        Name = "なし",
                        IsAttack = false, IsDefense=false, IsDown=false,
                        Power = 0,
                        AllPower = 0,
                        MultiPower = 0, OwnPower=0,
                    }
                },
                #endregion
            };
        }
    }
}
