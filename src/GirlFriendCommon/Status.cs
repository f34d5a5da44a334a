/*
 * Declares plain data holders for skills, character names and petit names, plus a static Status
 * class holding shared option lists and the attribute and grade constants. The properties return
 * the static List and Dictionary instances directly, so a change made through one caller is seen
 * by all others. The Display properties rebuild their strings from the stored fields on every
 * read.
 */
using System.Collections.Generic;

namespace GirlFriendCommon
{
    /// <summary>
    /// Filled by Card.GetSkills; any flag or power that GetSkills does not set stays false or 0.
    /// </summary>
    internal sealed class SkillInfo
    {
        public string Name { get; set; }
        public bool IsAttack { get; set; }
        public bool IsDefense { get; set; }
        public bool IsDown { get; set; }
        public bool IsSub { get; set; }
        public double Power { get; set; }
        public double AllPower { get; set; }
        public double MultiPower { get; set; }
        public double OwnPower { get; set; }
        public double SamePower { get; set; }
    }

    internal sealed class NameInfo
    {
        public string Name { get; set; }
        public string Hiragana { get; set; }
        public string Roma { get; set; }
        public string Attr { get; set; }
        /// <summary>
        /// Prefixes the first character of Attr. For example, Attr Cool with Name X gives C:X,
        /// while a blank Attr gives :X with the colon kept.
        /// </summary>
        public string Display 
        { 
            get 
            {
                string head;
                if (string.IsNullOrWhiteSpace(Attr))
                {
                    head = string.Empty;
                }
                else
                {
                    head = Attr.Substring(0, 1);
                }
                return head + ":" + Name;
            } 
        }
    }

    internal sealed class PetitNameInfo
    {
        public string Name { get; set; }
        public string Kind { get; set; }
        public string Attr { get; set; }
        public string Rare { get; set; }
        public string DisplayName
        {
            get
            {
                if (string.IsNullOrWhiteSpace(Kind))
                {
                    return Name;
                }
                return "[" +Kind + "]" + Name;
            }
        }
        /// <summary>
        /// Same as DisplayName with Rare appended in parentheses. For example, Kind K, Name N and
        /// Rare SR give [K]N(SR), and a blank Kind drops the bracketed part.
        /// </summary>
        public string Display 
        { 
            get { 
                if (string.IsNullOrWhiteSpace(Kind))
	            {
                    return Name + "(" + this.Rare + ")";
	            }
                return "[" +Kind + "]" + this.Name + "(" + this.Rare + ")";
            }
        }
    }

    internal static class Status
    {
        public static List<string>ClubList
        {
            get
            {
                return clubList;
            }
        }

        public static List<string> RoleList
        {
            get
            {
                return roleList;
            }
        }

        public static List<string> GradeList
        {
            get
            {
                return gradeList;
            }
        }

        static List<string> clubList = new List<string>()
        {
            "委員会＆団体",
            "運動部",
            "運動部(個人競技)",
            "帰宅部",
            "研究会",
            "文化部",
            "文化部(音楽系)",
            "文化部(日本)",
            "なし",
        };

        static List<string> roleList = new List<string>()
        {
            "なし",
            "部長",
            "副部長",
            "攻キャプテン",
            "守キャプテン",
        };

        /// <summary>
        /// The GRADE_ constants are compile-time values, so they are already available when this
        /// initializer runs even though they are declared later.
        /// </summary>
        static List<string> gradeList = new List<string>() 
        {
            GRADE_1,
            GRADE_2,
            GRADE_3,
            GRADE_ETC
        };

        /// <summary>
        /// Each attribute maps to itself, so keys and values are interchangeable.
        /// </summary>
        static Dictionary<string, string> attrList = new Dictionary<string, string>()
        {
            { ATTR_SWEET, ATTR_SWEET},
            { ATTR_COOL, ATTR_COOL},
            { ATTR_POP, ATTR_POP},
        };

        public static Dictionary<string, string> AttrList
        {
            get
            {
                return attrList;
            }
        }

        public const string ATTR_POP = "Pop";
        public const string ATTR_COOL = "Cool";
        public const string ATTR_SWEET = "Sweet";
        public const string GRADE_1 = "1年";
        public const string GRADE_2 = "2年";
        public const string GRADE_3 = "3年";
        public const string GRADE_ETC = "その他";
    }
}
