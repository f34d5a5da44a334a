/*
 * Builds deck rows for three shipped girls and checks SearchUtility.SearchText, which keeps the
 * rows whose 名前 or なまえ contain every word of the text. It also checks SearchName, which matches
 * girl names typed in romaji.
 */
using System.Data;
using System.Linq;
using GirlFriendDeck.DataSets;
using GirlFriendDeck.Utilities;
using Xunit;

namespace GirlFriendDeck.Tests
{
    [Collection("Files")]
    public class SearchUtilityTests
    {
        [Fact]
        public void 名前検索は語ごとに名前かなまえに含むカードを残す()
        {
            DataFolder.Clear();
            // LoadMasterData fills GirlsList, which OwnedCards.Add reads for each girl's 属性 and
            // DeckCards reads for her なまえ.
            OwnedCards.LoadMasterData();
            var cards = new DsCards();
            var deckCard = OwnedCards.DeckCards(new[]
            {
                OwnedCards.Add(cards, "suA", "朝倉 ひなた", 1000, 1000),
                OwnedCards.Add(cards, "suB", "水瀬 かえで", 1000, 1000),
                OwnedCards.Add(cards, "suC", "桜木 ことり", 1000, 1000),
            });

            // MainWindow.SearchDeck
            string[] Search(string text) => SearchUtility.SearchText(text, deckCard.Tables[0].AsEnumerable()).Select(r => (string)r["ID"]).ToArray();

            // Empty text filters nothing and keeps the rows in their order.
            Assert.Equal(new[] { "suA", "suB", "suC" }, Search(string.Empty));
            Assert.Equal(new[] { "suB" }, Search("水瀬"));
            Assert.Equal(new[] { "suA" }, Search("ひなた"));
            // Every word must be found, each in 名前 or なまえ (here a full-width space between them).
            Assert.Equal(new[] { "suC" }, Search("桜木　ことり"));
            // "あさくら" is not in the 名前 "朝倉 ひなた", so this card can only match it through なまえ.
            Assert.Equal(new[] { "suA" }, Search("朝倉 あさくら"));
            // Each word matches some card, but no single card matches both, so nothing is kept.
            Assert.Empty(Search("朝倉 ことり"));

            // ガール名称検索: ローマ字は小文字で打っても見つかる
            Assert.Equal(new[] { "朝倉 ひなた" }, SearchUtility.SearchName("hinata", GirlFriendDeckCommon.GirlsNameInfoList));
        }
    }
}
