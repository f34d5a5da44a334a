/*
 * Turns a petit bonus name into a calculation. InitPetitBonusList fills a dictionary mapping each
 * bonus name to a function, and CalcPetitBonus looks up the name and applies the function to a
 * PetitGirlInfo. Every function returns Power × PetitBonusPower / 100 when its condition holds and
 * 0 otherwise. The conditions cover attribute, school year, favorite card, date card, same girl
 * and birthday. Some conditions read shared values from CalcCommon.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GirlFriendDeck
{
	static class PetitBonusCalc
	{
		static Dictionary<string, Func<PetitGirlInfo, double>> petitBonusFuncList = new Dictionary<string, Func<PetitGirlInfo, double>>();

		public static double CalcPetitBonus(string bonusName, PetitGirlInfo petitGirlInfo)
		{
			if (petitBonusFuncList.ContainsKey(bonusName))
			{
				return petitBonusFuncList[bonusName](petitGirlInfo);
			}
			// Returns -1 for an unknown bonus name, which keeps it distinct from 0, the result for
			// a bonus that applies but does not match.
			return -1;
		}

		public static void InitPetitBonusList()
		{
			// Clearing first lets the method run again without duplicate-key exceptions. It
			// registers 3 kinds × 10 names plus the date bonus, 31 entries in all.
			petitBonusFuncList.Clear();
			foreach (var kind in new string[] { "攻守", "攻援", "守援" })
			{
				foreach (var attr in new string[] { "Sweet", "Cool", "Pop", "全" })
				{
					// Upper-casing gives keys such as SWEETタイプの攻援UP. "全" is unchanged by ToUpper.
					var tmpAttr = attr.ToUpper();
					// Each lambda captures its own local copy, so it keeps this iteration's
					// values.
					var tmpKind = kind;
					petitBonusFuncList.Add(tmpAttr + "タイプの" + kind + "UP", p => GetPetitBonusAttr(p, tmpAttr, tmpKind));
				}
				foreach (var grade in new string[] { "1", "2", "3" })
				{
					var tmpGrade = grade;
					var tmpKind = kind;
					petitBonusFuncList.Add(grade + "年生の" + kind + "UP", p => GetPetitBonusGrade(p, tmpGrade, tmpKind));
				}
				{
					var tmpKind = kind;
					petitBonusFuncList.Add("本命ガールの" + kind + "UP", p => GetPetitBonusFavorite(p, tmpKind));
				}
				{
					var tmpKind = kind;
					petitBonusFuncList.Add("同ガールの" + kind + "UP", p => GetPetitBonusSame(p, tmpKind));
				}
				{
					var tmpKind = kind;
					petitBonusFuncList.Add("誕生日のガールの" + kind + "UP", p => GetPetitBonusBirthDay(p, tmpKind));
				}
			}
			{
				var tmpKind = "攻守";
				petitBonusFuncList.Add("デート中のガールの攻守UP", p => GetPetitBonusDate(p, tmpKind));
			}
		}


		private static double GetPetitBonusAttr(PetitGirlInfo petitGirlInfo, string attr, string kind)
		{
			// The card attribute is upper-cased too, so the match ignores case. "全" matches every
			// attribute.
			if (petitGirlInfo.Card.属性.ToUpper() == attr || attr == "全")
			{
				// A combined kind such as 攻守 matches any Kind that is a substring of it.
				if (kind.Contains(petitGirlInfo.Kind))
				{
					// For example, Power 5000 with PetitBonusPower 3 gives 150.
					return petitGirlInfo.Power * petitGirlInfo.PetitBonusPower / 100.0;
				}
			}
			return 0;
		}

		private static double GetPetitBonusGrade(PetitGirlInfo petitGirlInfo, string grade, string kind)
		{
			if (petitGirlInfo.Girl.学年.StartsWith(grade) && kind.Contains(petitGirlInfo.Kind))
			{
				return petitGirlInfo.Power * petitGirlInfo.PetitBonusPower / 100.0;
			}
			return 0;
		}

		private static double GetPetitBonusFavorite(PetitGirlInfo petitGirlInfo, string kind)
		{
			if (CalcCommon.FavoriteID == petitGirlInfo.Card.ID && kind.Contains(petitGirlInfo.Kind))
			{
				return petitGirlInfo.Power * petitGirlInfo.PetitBonusPower / 100.0;
			}
			return 0;
		}

		private static double GetPetitBonusDate(PetitGirlInfo petitGirlInfo, string kind)
		{
			if (CalcCommon.DateID == petitGirlInfo.Card.ID && kind.Contains(petitGirlInfo.Kind))
			{
				return petitGirlInfo.Power * petitGirlInfo.PetitBonusPower / 100.0;
			}
			return 0;
		}

		private static double GetPetitBonusSame(PetitGirlInfo petitGirlInfo, string kind)
		{
			// Applies when any petit girl in PetitGirls has the same 名前 as the card's girl.
			if (petitGirlInfo.PetitGirls.Any(p => p.名前 == petitGirlInfo.Girl.名前 && kind.Contains(petitGirlInfo.Kind)))
			{
				return petitGirlInfo.Power * petitGirlInfo.PetitBonusPower / 100.0;
			}
			return 0;
		}

		private static double GetPetitBonusBirthDay(PetitGirlInfo petitGirlInfo, string kind)
		{
			// No bonus applies while CalcCommon.Birthday is null or empty.
			if (kind.Contains(petitGirlInfo.Kind) && !string.IsNullOrEmpty(CalcCommon.Birthday) && CalcCommon.Birthday == petitGirlInfo.Girl.誕生日)
			{
				return petitGirlInfo.Power * petitGirlInfo.PetitBonusPower / 100.0;
			}
			return 0;
		}
	}
}
