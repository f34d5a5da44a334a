using System.Collections.Generic;

namespace GirlFriendDeck
{
    /// <summary>
    /// ガルフレシミュレータ共通クラス
    /// </summary>
    public static class CalcCommon
    {
        /// <summary>
        /// 選択ボーナスリスト
        /// </summary>
        public static List<int> SelectBonus = new List<int>() { 3, 8, 13, 18, 23, 28, 33, 38, 43, 48, 53 };

        /// <summary>
        /// 特別選択ボーナスリスト
        /// </summary>
        public static List<int> SpSelectBonus = new List<int>() { 3, 5, 7, 9, 11, 13, 15, 17, 19, 21, 23 };


        /// <summary>
        /// 属性UP
        /// </summary>
        public static string Attribute { get; set; }

        /// <summary>
        /// 誕生日UP
        /// </summary>
        private static string birthday;
        /// <summary>
        /// Birthday, FavoriteID and DateID use backing fields so that their setters can have a side
        /// effect. Attribute, Club, Role and the other settings are auto-properties, so changing
        /// them resets nothing.
        /// </summary>
        public static string Birthday
        {
            get
            {
                return birthday;
            }
            set
            {
                birthday = value;
                // Every assignment clears the stored petit calculation result, even when the value
                // is unchanged, so no result computed for the previous birthday is kept.
                PetitCalc.CurrentPetitCalc.ClearCalcResult();
            }
        }

        /// <summary>
        /// 部活UP
        /// </summary>
        public static string Club { get; set; }

        /// <summary>
        /// 役職UP
        /// </summary>
        public static string Role { get; set; }

        /// <summary>
        /// ロッカーの有無
        /// </summary>
        public static bool HasRocker { get; set; }

        /// <summary>
        /// テレビの有無
        /// </summary>
        public static bool HasTv { get; set; }

        /// <summary>
        /// ホワイトボードの有無
        /// </summary>
        public static bool HasWhiteBoard { get; set; }

        /// <summary>
        /// 攻援消費
        /// </summary>
        public static int AtkCost { get; set; }

        /// <summary>
        /// 守援消費
        /// </summary>
        public static int DefCost { get; set; }

        /// <summary>
        /// 上昇人数
        /// </summary>
        public static int SubMax { get; set; }

        /// <summary>
        /// 追加人数
        /// </summary>
        public static int AppendSub { get; set; }

        /// <summary>
        /// 本命ID
        /// </summary>
        private static string favoriteID;
        public static string FavoriteID
        {
            get
            {
                return favoriteID;
            }
            set
            {
                favoriteID = value;
                // Changing the favorite clears the petit calculation result, the same as Birthday,
                // so it is worked out again for the new favorite.
                PetitCalc.CurrentPetitCalc.ClearCalcResult();
            }
        }

        /// <summary>
        /// デートID
        /// </summary>
        private static string dateID;
        public static string DateID
        {
            get
            {
                return dateID;
            }
            set
            {
                dateID = value;
                // Changing the date partner also clears the petit calculation result. Setting it
                // triggers that reset every time, so assign it only when the value really changes.
                PetitCalc.CurrentPetitCalc.ClearCalcResult();
            }
        }

        /// <summary>
        /// レイド時サブ全員
        /// </summary>
        public static bool IsRaidSubAll { get; set; }

        /// <summary>
        /// ハンターズ時サブ全員
        /// </summary>
        public static bool IsHuntersSubAll { get; set; }

        /// <summary>
        /// 属性一致ボーナス
        /// </summary>
        public static int SameAttributeBonus { get; set; } = 5;

        /// <summary>
        /// 部活道具ボーナス
        /// </summary>
        public static int ClubItemBonus { get; set; } = 2;

        /// <summary>
        /// 部長ボーナス
        /// </summary>
        public static int ClubLeaderBonus { get; set; } = 2;

        /// <summary>
        /// 副部長ボーナス
        /// </summary>
        public static int ClubSubLeaderBonus { get; set; } = 2;

        /// <summary>
        /// 部活攻援ボーナス
        /// </summary>
        public static int ClubAtkBonus { get; set; } = 5;

        /// <summary>
        /// 部活守援ボーナス
        /// </summary>
        public static int ClubDefBonus { get; set; } = 5;

        /// <summary>
        /// 部活属性ボーナス
        /// </summary>
        public static int ClubSameBonus { get; set; } = 10;
    }
}
