/*
 * Checks how GetLoadId sorts CSV rows into add and update lists for each load type. a is the same
 * as owned card 1; b is the same card with a different Lv; c and d differ from owned cards in 進展
 * or 種別, so they count as different cards. Normal gives no IDs, All adds c and d and updates a and
 * b, and Selection looks only at b and c. Diff drops a because it has no changes.
 */
using System.Collections.Generic;
using GirlFriendDeck.DataSets;
using Xunit;

namespace GirlFriendDeck.Tests
{
    public class CardCsvLoadTests
    {
        /// <summary>
        /// Rare, 守援, skill level and 好感度 are fixed, so only the name, kind, progress, attack and
        /// level differ between rows.
        /// </summary>
        static DsCards.CardsRow Add(DsCards ds, string id, string name, string kind, int progress, int atk, int lv)
        {
            var row = ds.Cards.NewCardsRow();
            row.ID = id; row.名前 = name; row.種別 = kind; row.レア = "SR"; row.進展 = progress;
            row.攻援 = atk; row.守援 = 9000; row.Lv = lv; row.スキルLv = 5; row.好感度 = 3;
            ds.Cards.AddCardsRow(row);
            return row;
        }

        [Fact]
        public void 読込種別ごとに追加と更新のカードを振り分ける()
        {
            var own = new DsCards();
            Add(own, "1", "朝倉 ひなた", "浴衣", 2, 12000, 60);
            Add(own, "2", "水瀬 かえで", "制服", 2, 11000, 50);
            Add(own, "3", "桜木 ことり", "浴衣", 1, 10000, 40);

            var csv = new DsCards();
            Add(csv, "a", "朝倉 ひなた", "浴衣", 2, 12000, 60);     // 同じカード・同じ値
            var b = Add(csv, "b", "水瀬 かえで", "制服", 2, 11000, 70); // 同じカード・Lvが違う
            var c = Add(csv, "c", "桜木 ことり", "浴衣", 2, 10000, 40); // 進展が違うので別のカード
            Add(csv, "d", "桜木 ことり", "水着", 1, 10000, 40);     // 種別が違うので別のカード

            List<string> addId, updateId;

            CardCsvLoad.GetLoadId(CardCsvLoadType.Normal, csv.Cards, new List<DsCards.CardsRow>(), own.Cards, out addId, out updateId);
            Assert.Empty(addId);
            Assert.Empty(updateId);

            CardCsvLoad.GetLoadId(CardCsvLoadType.All, csv.Cards, new List<DsCards.CardsRow>(), own.Cards, out addId, out updateId);
            Assert.Equal(new[] { "c", "d" }, addId);
            Assert.Equal(new[] { "a", "b" }, updateId);

            // Only b and c are passed as the selected rows, so a and d are never considered.
            CardCsvLoad.GetLoadId(CardCsvLoadType.Selection, csv.Cards, new List<DsCards.CardsRow>() { b, c }, own.Cards, out addId, out updateId);
            Assert.Equal(new[] { "c" }, addId);
            Assert.Equal(new[] { "b" }, updateId);

            // a matches owned card 1 in every value, so Diff leaves it out of the updates.
            CardCsvLoad.GetLoadId(CardCsvLoadType.Diff, csv.Cards, new List<DsCards.CardsRow>(), own.Cards, out addId, out updateId);
            Assert.Equal(new[] { "c", "d" }, addId);
            Assert.Equal(new[] { "b" }, updateId);
        }
    }
}
