/*
 * Holds the program-wide lookup tables for girls, cards, petit girls and skills, which the Init
 * methods and AddCardRow fill and the rest of the code reads through static fields. The nested
 * Card class builds display and sort names and skill labels and computes skill power from those
 * tables. Utility holds level-based limits and calc type checks, and CommonData holds shared flags
 * and datasets. InitSkill and InitGirls must run before the Card helpers that look up Skills or
 * GirlsList.
 */
using System;
using GirlFriendCommon;
using GirlFriendDeck.DataSets;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace GirlFriendDeck
{
	static class GirlFriendDeckCommon
	{
		public static Dictionary<string, DsGirls.GirlsRow> GirlsList = new Dictionary<string, DsGirls.GirlsRow>();
		public static Dictionary<string, DsCards.CardsRow> CardsList = new Dictionary<string, DsCards.CardsRow>();
		public static Dictionary<int, DsPetitGirls.PetitGirlsRow> PetitGirlsList = new Dictionary<int, DsPetitGirls.PetitGirlsRow>();
		public static Dictionary<string, DsMyPetitGirls.PetitGirlsRow> MyPetitGirlsList = new Dictionary<string, DsMyPetitGirls.PetitGirlsRow>();
		
		public static List<NameInfo> GirlsNameInfoList = new List<NameInfo>();
		public static List<PetitNameInfo> PetitNameList = new List<PetitNameInfo>();

		public static Dictionary<string, SkillInfo> Skills;

		public static void InitSkill()
		{
			Skills = GirlFriendCommon.Card.GetSkills();
		}

		/// <summary>
		/// On a duplicate ID the first row added is kept.
		/// </summary>
		public static void AddCardRow(DsCards.CardsRow cardRow)
		{
			if (!CardsList.ContainsKey(cardRow.ID))
			{
				CardsList.Add(cardRow.ID, cardRow);
			}
		}

		public static DsCards.CardsRow GetCardRow(string id)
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
		/// Both the name list and GirlsList keep only the first row for each 名前; later rows with
		/// the same name are ignored.
		/// </summary>
		public static void InitGirls(DsGirls dsGirls)
		{
			GirlsList.Clear();
			GirlsNameInfoList.Clear();
			var set = new HashSet<string>();
			foreach (var g in dsGirls.Girls)
			{
				if (!set.Contains(g.名前))
				{
					set.Add(g.名前);
					GirlsNameInfoList.Add(new NameInfo
					{
						Name = g.名前,
						Hiragana = g.なまえ,
						Roma = g.Name,
						Attr = g.属性
					});
				}
				if (!GirlsList.ContainsKey(g.名前))
				{
					GirlsList.Add(g.名前, g);
				}
			}
		}

		public static void InitPetitGirls(DsPetitGirls dsPetitGirls)
		{
			PetitGirlsList.Clear();
			PetitNameList.Clear();
			foreach (var petitGirl in dsPetitGirls.PetitGirls)
			{
				// Dictionary.Add throws on a repeated ID, so IDs in the dataset must be unique.
				// The same holds in InitMyPetitGirls.
				PetitGirlsList.Add(petitGirl.ID, petitGirl);
				PetitNameList.Add(new PetitNameInfo
				{
					Name = petitGirl.名前,
					Kind = petitGirl.種別,
					Attr = petitGirl.属性,
					Rare = petitGirl.レア
				});
			}
		}

		public static void InitMyPetitGirls(DsMyPetitGirls dsMyPetitGirls)
		{
			MyPetitGirlsList.Clear();
			foreach (var petitGirl in dsMyPetitGirls.PetitGirls)
			{
				MyPetitGirlsList.Add(petitGirl.ID, petitGirl);
			}
		}

		public static class Card
		{
			public static string GetSortName(DsCards.CardsRow cardRow)
			{
				// Puts the name first, then "+" when 進展 is 2 or a space otherwise, then [種別].
				// Names therefore sort by girl before type.
				return cardRow.名前
					+ (cardRow.進展 == 2 ? "+" : " ")
					+ (string.IsNullOrEmpty(cardRow.種別) ? string.Empty : "[" + cardRow.種別 + "] ");
			}

			public static string GetDispName(DsCards.CardsRow cardRow)
			{
				if (string.IsNullOrEmpty(cardRow.仲良し))
				{
					return (string.IsNullOrEmpty(cardRow.種別) ? string.Empty : "[" + cardRow.種別 + "] ") + cardRow.名前
					+ (cardRow.進展 == 2 ? "+" : string.Empty);
				}
				else
				{
					// When 仲良し is set, it shows both girls' 名 joined by "&", and both names must
					// be keys in GirlsList.
					return (string.IsNullOrEmpty(cardRow.種別) ? string.Empty : "[" + cardRow.種別 + "] ") + GirlsList[cardRow.名前].名 + "&" + GirlsList[cardRow.仲良し].名;
				}
			}

			public static string GetSkillName(DsCards.CardsRow cardRow)
			{
				// "なし" returns early, so no lookup in Skills happens. The same short-circuit
				// appears in the power and IsDownSkill helpers.
				if (cardRow.スキル == "なし") { return cardRow.スキル; }
				var skillInfo = GirlFriendDeckCommon.Skills[cardRow.スキル];
				if (!skillInfo.IsSub)
				{
					if (skillInfo.IsDown)
					{
						return    (cardRow.全属性スキル ? "全属性" : GetSkillAttr(cardRow))
								+ cardRow.スキル
								+ (cardRow.プラス副選抜 ? "+副１" : string.Empty)
								+ " Lv:" + cardRow.スキルLv;
					}
					else
					{
						// The prefix is chosen in priority order: 全属性, then 同ガール, then 自身, then
						// the attribute list from GetSkillAttr.
						return    (cardRow.全属性スキル ? "全属性" : (cardRow.同ガールスキル ? "同ガール" : (cardRow.自身スキル ? "自身" : GetSkillAttr(cardRow))))
								+ cardRow.スキル
								+ (cardRow.プラス副選抜 ? "+副１" : string.Empty)
								+ " Lv:" + cardRow.スキルLv;
					}
				}
				else
				{
					return (cardRow.全属性スキル ? string.Empty : GetSkillAttr(cardRow))
								+ cardRow.スキル
								+ " Lv:" + cardRow.スキルLv;
				}
			}

			public static string GetSkillAttr(DsCards.CardsRow cardRow)
			{
				var sb = new StringBuilder();
				// Joins with "&" every attribute key found as a substring of スキル属性, in the key
				// order of Status.AttrList.
				foreach (var v in Status.AttrList.Keys)
				{
					if (cardRow.スキル属性.Contains(v))
					{
						if (sb.Length > 0)
						{
							sb.Append("&");
						}
						sb.Append(v);
					}
				}
				return sb.ToString();
			}

			public static double GetSkillPower(DsCards.CardsRow cardRow, SkillInfo skillInfo)
			{
				double power = 0;
				if (!skillInfo.IsDown)
				{
					if (cardRow.全属性スキル)
					{
						// Each skill level above 1 adds one point. For example, AllPower 12 at
						// level 3 gives 14.
						power = skillInfo.AllPower + (cardRow.スキルLv - 1);
					}
					else if (cardRow.同ガールスキル)
					{
						power = skillInfo.SamePower + (cardRow.スキルLv - 1);
					}
					else if (cardRow.自身スキル)
					{
						power = skillInfo.OwnPower + (cardRow.スキルLv - 1);
					}
					else
					{
						power = skillInfo.Power + (cardRow.スキルLv - 1);
						// MultiPower replaces Power when スキル属性 holds exactly two entries separated
						// by semicolons.
						if (cardRow.スキル属性.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries).Length == 2)
						{
							power = skillInfo.MultiPower + (cardRow.スキルLv - 1);
						}
					}
				}
				else
				{
					if (cardRow.全属性スキル)
					{
						power = skillInfo.AllPower + (cardRow.スキルLv - 1);
					}
					else
					{
						power = skillInfo.Power + (cardRow.スキルLv - 1);
					}
				}
				return power;
			}

			public static double GetAtkSkillPower(DsCards.CardsRow cardRow)
			{
				if (cardRow.スキル == "なし") { return 0; }
				var skillInfo = GirlFriendDeckCommon.Skills[cardRow.スキル];
				if (skillInfo.IsAttack)
				{
					return GetSkillPower(cardRow, skillInfo);
				}
				return 0;
			}

			public static double GetDefSkillPower(DsCards.CardsRow cardRow)
			{
				if (cardRow.スキル == "なし") { return 0; }
				var skillInfo = GirlFriendDeckCommon.Skills[cardRow.スキル];
				if (skillInfo.IsDefense)
				{
					return GetSkillPower(cardRow, skillInfo);
				}
				return 0;
			}

			public static bool IsDownSkill(DsCards.CardsRow cardRow)
			{
				if (cardRow.スキル == "なし") { return false; }
				var skillInfo = GirlFriendDeckCommon.Skills[cardRow.スキル];
				return skillInfo.IsDown;
			}

		}

		public static class Petit
		{
			public static string GetPetitGirlName(DsPetitGirls.PetitGirlsRow row)
			{
				return (row.Is種別Null() || string.IsNullOrEmpty(row.種別) ? string.Empty : "[" + row.種別 + "]")
					+ row.名前 + "(" + row.レア + ")";
			}
		}

		public static class Utility
		{
			/// <summary>
			/// Non-numeric levels return 0 and ignore appendSub. Examples: level 300 gives
			/// (40/20)+36 = 38; level 155 gives (55/10)+18+1 = 24; level 12 gives 2/5 = 0; level 5
			/// gives -1, which is clamped to 0. appendSub is added after the clamp.
			/// </summary>
			public static int GetSubMax(string userLv, int appendSub)
			{
				int lv;
				var subMax = 0;
				if (int.TryParse(userLv, out lv))
				{
					if (lv > 260)
					{
						subMax = (lv - 260) / 20;
						subMax += 36;
					}
					else if (lv > 100)
					{
						subMax = (lv - 100) / 10;
						subMax += 18;
						if (lv >= 150) { subMax++; }
						if (lv >= 200) { subMax++; }
					}
					else
					{
						subMax = (lv - 10) / 5;
					}
					if (subMax < 0) { subMax = 0; }
					subMax += appendSub;
				}
				else
				{
					subMax = 0;
				}
				return subMax;
			}

			/// <summary>
			/// Returns true for 攻援, レイド and ハンターズ, and false for any other type, such as 守援.
			/// </summary>
			public static bool IsAttack(CalcType calcType)
			{
				switch (calcType)
				{
					case CalcType.攻援:
					case CalcType.レイド:
					case CalcType.ハンターズ:
						return true;
					default:
						return false;
				}
			}

		}

		public static class CommonData
		{
			public static bool NeedReCalc { get; set; }
			public static bool NeedReCalcPetit { get; set; }
			public static DsCards Cards { get; set; }
			public static DsMyPetitGirls MyPetitGirls { get; set; }
		}
	}

}
