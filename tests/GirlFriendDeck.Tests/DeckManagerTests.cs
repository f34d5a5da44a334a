/*
 * Tests DeckManager's deck list and saved decks against an emptied data folder. DeckManager keeps
 * its loaded deck info in a private static field, so the constructor and one test clear it by
 * reflection to force a reload from deckinfo.xml. The tests cover the five default decks per calc
 * type, numbering and display order after add, edit and delete, and saving a deck with its cards
 * to a per-type XML file.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using GirlFriendDeck.DataSets;
using Xunit;

namespace GirlFriendDeck.Tests
{
    [Collection("Files")]
    public class DeckManagerTests
    {
        public DeckManagerTests()
        {
            // 初回起動の状態から始める
            DataFolder.Clear();
            // Without clearing this static cache, decks from an earlier test would survive the
            // emptied folder.
            typeof(DeckManager).GetField("deckInfo", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        [Fact]
        public void 初回はタイプごとに5つのデッキを作る()
        {
            // With no file present, this first call builds the defaults and writes deckinfo.xml.
            var all = DeckManager.GetDeckInfoAll().ToList();

            foreach (var type in new[] { "攻援", "守援", "レイド", "ハンターズ" })
            {
                Assert.Equal(new[] { 1, 2, 3, 4, 5 }, all.Where(r => r.Type == type).Select(r => r.Number));
            }
            Assert.Equal("守援デッキ3", all.Single(r => r.Type == "守援" && r.Number == 3).Name);
            Assert.True(File.Exists(Path.Combine(DataFolder.Path, "deckinfo.xml")));
        }

        [Fact]
        public void デッキの追加と編集と削除で番号と表示順を保つ()
        {
            var manager = new DeckManager();
            manager.ChangeCalcType("守援");

            // AddDeckInfo returns the number after the five defaults and makes the new deck
            // current. The lambda sets Lock on it before it is stored.
            var number = manager.AddDeckInfo(r => r.Lock = true);
            Assert.Equal(6, number);
            Assert.Equal("守援デッキ6", manager.CurrentDeckInfo.Name);
            Assert.Equal(6, manager.CurrentDeckInfo.DisplayIndex);

            manager.SelectDeck(2);
            manager.EditDeckInfo(r => r.Name = "二番");
            // The predicate returns true, so the current deck, number 2, is deleted.
            manager.DeleteDeckInfo(r => true);

            var decks = manager.GetDeckInfoList().ToList();
            Assert.Equal(new[] { 1, 3, 4, 5, 6 }, decks.Select(r => r.Number));
            // Numbers keep the gap left by deck 2, while DisplayIndex is renumbered without one.
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, decks.Select(r => r.DisplayIndex));
            Assert.DoesNotContain(decks, r => r.Name == "二番");

            // 読み直しても同じ
            typeof(DeckManager).GetField("deckInfo", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            // Reloading from the file after clearing the cache shows that both the deletion and
            // Lock were persisted.
            Assert.Equal(new[] { 1, 3, 4, 5, 6 }, DeckManager.GetDeckInfoList("守援").Select(r => r.Number));
            Assert.True(DeckManager.GetDeckInfoList("守援").Single(r => r.Number == 6).Lock);

            manager.SelectDeck(1);
            // Returning false cancels the delete, so five decks remain.
            manager.DeleteDeckInfo(r => false);
            Assert.Equal(5, manager.GetDeckInfoList().Count());
        }

        [Fact]
        public void 保存したデッキはカードとデッキ情報ごと読み戻せる()
        {
            MasterData.Load();
            var cards = new DsCards();
            foreach (var id in new[] { "1", "2" })
            {
                var row = cards.Cards.NewCardsRow();
                row.ID = id; row.名前 = "水瀬 かえで"; row.属性 = "Cool"; row.種別 = string.Empty; row.進展 = 1;
                row.コスト = 10; row.攻援 = 1000; row.守援 = 2000; row.スキル = "なし"; row.スキルLv = 1; row.仲良し = string.Empty;
                cards.Cards.AddCardsRow(row);
                // Each card is also registered in the shared card list that deck saving and
                // loading work with by ID.
                GirlFriendDeckCommon.AddCardRow(row);
            }
            var manager = new DeckManager();
            manager.ChangeCalcType("攻援");
            manager.SelectDeck(2);
            manager.EditDeckInfo(r => { r.Cost = 20; r.Power = 3000; });

            // The sub list includes ID 9, which matches no registered card, and the reloaded sub
            // list leaves it out.
            manager.SaveDeck(new List<string> { "1" }, new List<string> { "2", "9" });

            List<string> main, sub;
            var info = DeckManager.LoadDeck("攻援", 2, out main, out sub);
            Assert.Equal(new[] { "1" }, main);
            Assert.Equal(new[] { "2" }, sub);
            Assert.Equal(2, info.Number);
            var saved = new DsUserDeck();
            // The file sits under Deck and is named from the type and number, with 攻援 mapped to
            // the Atk prefix.
            saved.ReadXml(Path.Combine(DataFolder.Path, "Deck", "AtkDeck_2.xml"));
            var deckRow = saved.デッキ情報.Single();
            Assert.Equal("攻援デッキ2", deckRow.名前);
            Assert.Equal("Atk", deckRow.デッキタイプ);
            Assert.Equal(20, deckRow.コスト);
            Assert.Equal(3000, deckRow.総発揮値);
            Assert.Equal("水瀬 かえで", saved.MainDeck.Single().名前);
        }
    }
}
