using System.Collections.Generic;
using System.Windows;

namespace GirlFriendDeck
{
    /// <summary>
    /// ガールフレンドデッキツールの共通リソース
    /// </summary>
    internal static class GirlFriendDeckResource
    {
        /// <summary>
        /// 計算の種類とその前景リソース
        /// </summary>
        public static Dictionary<string, string> CalcForegroundResource = new Dictionary<string, string>()
        {
            { CalcType.攻援.ToString(), "AtkForeground" },
            { CalcType.守援.ToString(), "DefForeground" },
            { CalcType.レイド.ToString(), "EventForeground" },
            { CalcType.ハンターズ.ToString(), "EventForeground" },
        };

        /// <summary>
        /// 計算の種類とその背景リソース
        /// </summary>
        public static Dictionary<string, string> CalcBackgroundResource = new Dictionary<string, string>()
        {
            { CalcType.攻援.ToString(), "AtkBackground" },
            { CalcType.守援.ToString(), "DefBackground" },
            { CalcType.レイド.ToString(), "EventBackground" },
            { CalcType.ハンターズ.ToString(), "EventBackground" },
        };
    }
}
