using System;
using System.Collections.Generic;
using System.Linq;
using GirlFriendDeck.DataSets;
using Xunit;

namespace GirlFriendDeck.Tests
{
    /// <summary>
    /// Two free sub slots, one main card of 1000 and four candidates: two weaker girls (500 each)
    /// who share the main girl's bonus, and two stronger girls (520, 515) with a bonus each of
    /// their own. The shared bonus at Lv.3 (13%) beats two Lv.1 bonuses (3% each): main 1130 + 2 *
    /// (400 + 65) = 2060 against 1110 + 455 + 474 = 2039 for a shared girl and the 520 one, and
    /// 2014 for the two stronger ones. Cards are only swapped in strongest first, so the pair is
    /// found only when the bonus's candidate list holds the two girls who have it.
    /// </summary>
    [Collection("Files")]
    public class AutoCalcTests : IDisposable
    {
        readonly CalcCommonBackup backup = new CalcCommonBackup();
        readonly DsCards cards = new DsCards();

        public AutoCalcTests()
        {
            DataFolder.Clear();
            OwnedCards.LoadMasterData();
            CalcCommon.Attribute = null;
            CalcCommon.Club = null;
            CalcCommon.Role = null;
            CalcCommon.Birthday = null;
            CalcCommon.DateID = null;
            CalcCommon.HasRocker = false;
            CalcCommon.HasWhiteBoard = false;
            CalcCommon.HasTv = false;
            CalcCommon.SubMax = 2;
        }

        public void Dispose()
        {
            backup.Dispose();
        }

        [Fact]
        public void 攻援の自動編成は同じボーナスのガールで空きを埋める()
        {
            OwnedCards.Add(cards, "acM", "朝倉 ひなた", 1000, 0);   // 早起き同盟
            var deckCard = OwnedCards.DeckCards(new[]
            {
                OwnedCards.Add(cards, "acW1", "日向 みずき", 500, 0),   // 早起き同盟
                OwnedCards.Add(cards, "acW2", "桜木 ことり", 500, 0),   // 早起き同盟
                OwnedCards.Add(cards, "acR1", "早乙女 りん", 520, 0),   // 夜空の約束
                OwnedCards.Add(cards, "acR2", "真白 のぞみ", 515, 0),   // スイーツ部
            });

            var added = AutoCalc.AutoCalcAtk(new List<string> { "acM" }, new List<string>(), new List<string> { "acM" }, deckCard, new PetitCalc());

            Assert.Equal(new[] { "acW1", "acW2" }, added.OrderBy(id => id));
        }

        [Fact]
        public void 守援の自動編成は同じボーナスのガールで空きを埋める()
        {
            OwnedCards.Add(cards, "adM", "水瀬 かえで", 0, 1000);   // 月見の会
            var deckCard = OwnedCards.DeckCards(new[]
            {
                OwnedCards.Add(cards, "adW1", "真白 のぞみ", 0, 500),   // 月見の会
                OwnedCards.Add(cards, "adW2", "星野 あかり", 0, 500),   // 月見の会
                OwnedCards.Add(cards, "adR1", "日向 みずき", 0, 520),   // 図書委員会
                OwnedCards.Add(cards, "adR2", "白石 つばさ", 0, 515),   // 雨の日の傘
            });

            var added = AutoCalc.AutoCalcDef(new List<string> { "adM" }, new List<string>(), new List<string> { "adM" }, deckCard, new PetitCalc());

            Assert.Equal(new[] { "adW1", "adW2" }, added.OrderBy(id => id));
        }
    }
}
