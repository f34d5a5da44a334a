/*
 * Checks that GraphRowData and GraphGroupData, bound to a DataView of display cards, recount as
 * rows are removed or edited. Row graphs count each named condition, and SetTop limits counting to
 * the first rows in the set order. Group graphs count rows per key and keep the five largest
 * groups. No files are touched, so the class sits outside the Files collection.
 */
using System.Linq;
using GirlFriendDeck.DataSets;
using GirlFriendDeck.Statistics;
using Xunit;

namespace GirlFriendDeck.Tests
{
    public class GraphDataTests
    {
        readonly DsDispCard dsDispCard = new DsDispCard();

        /// <summary>
        /// Each row gets an ID and 表示順 one past the current row count, so numbers follow insertion
        /// order.
        /// </summary>
        DsDispCard.DispCardRow Add(string name, string attr)
        {
            var row = dsDispCard.DispCard.NewDispCardRow();
            row.ID = (dsDispCard.DispCard.Rows.Count + 1).ToString();
            row.名前 = name;
            row.属性 = attr;
            row.表示順 = dsDispCard.DispCard.Rows.Count + 1;
            dsDispCard.DispCard.AddDispCardRow(row);
            return row;
        }

        [Fact]
        public void 属性グラフは条件ごとに数え直し上位件数で絞る()
        {
            Add("朝倉 ひなた", "Sweet");
            var kaede = Add("水瀬 かえで", "Cool");
            var kotori = Add("桜木 ことり", "Pop");
            Add("白石 つばさ", "Sweet");
            Add("日向 みずき", "Cool");

            // MainWindow.CreateDispGraphData (with the table's own view: Mono lacks AsDataView)
            var graph = new GraphRowData<DsDispCard.DispCardRow>();
            // The order of AddCondition calls is the order of the labels and counts returned
            // below.
            graph.AddCondition("Sweet", r => r.Sweet_可, r => 1.0);
            graph.AddCondition("Cool", r => r.Cool_可, r => 1.0);
            graph.AddCondition("Pop", r => r.Pop_可, r => 1.0);
            graph.SetOrder(r => r.表示順, GraphSortOrder.Descending);
            graph.SetDataView(dsDispCard.DispCard.DefaultView);

            Assert.Equal(new[] { "Sweet", "Cool", "Pop" }, graph.GetValueLabel());
            Assert.Equal(new[] { 2.0, 2.0, 1.0 }, graph.GetCounts());

            dsDispCard.DispCard.RemoveDispCardRow(kaede);
            // Removing a table row changes the counts without calling SetDataView again.
            Assert.Equal(new[] { 2.0, 1.0, 1.0 }, graph.GetCounts());

            // The two cards last in display order: つばさ (Sweet) and みずき (Cool).
            graph.SetTop(2);
            // After the removal, descending 表示順 is 5, 4, 3, 1, so the top two are rows 5 and 4.
            Assert.Equal(new[] { 1.0, 1.0, 0.0 }, graph.GetCounts());
            // Every condition values a row at 1.0, so the values equal the counts.
            Assert.Equal(new[] { 1.0, 1.0, 0.0 }, graph.GetValues());

            // 行の書き換えも数え直す (an edit of several cells names no column): ことり goes last.
            kotori.BeginEdit();
            kotori.表示順 = 10;
            kotori.Name = "KOTORI";
            kotori.EndEdit();
            // With 表示順 10, ことり now comes first, so the top two are 10 (Pop) and 5 (Cool).
            Assert.Equal(new[] { 0.0, 1.0, 1.0 }, graph.GetCounts());
        }

        [Fact]
        public void 分類グラフは多い順に5つまで数え直す()
        {
            var hinata = new[] { Add("朝倉 ひなた", "Sweet"), Add("朝倉 ひなた", "Sweet"), Add("朝倉 ひなた", "Sweet") };
            var kaede = Add("水瀬 かえで", "Cool");
            Add("水瀬 かえで", "Cool");
            foreach (var name in new[] { "桜木 ことり", "白石 つばさ", "日向 みずき", "真白 のぞみ" })
            {
                Add(name, "Pop");
            }

            var graph = new GraphGroupData<DsDispCard.DispCardRow>();
            graph.SetCondition(r => r.名前, r => 1.0);
            graph.SetOrder(r => r.表示順, GraphSortOrder.Descending);
            graph.SetDataView(dsDispCard.DispCard.DefaultView);

            // Nine rows form six groups and only five are kept. Ties at 1 keep the order their
            // names were added, so のぞみ, added last, is left out.
            Assert.Equal(new[] { "朝倉 ひなた", "水瀬 かえで", "桜木 ことり", "白石 つばさ", "日向 みずき" }, graph.GetValueLabel());
            Assert.Equal(new[] { 3.0, 2.0, 1.0, 1.0, 1.0 }, graph.GetCounts());

            foreach (var row in hinata)
            {
                dsDispCard.DispCard.RemoveDispCardRow(row);
            }
            // With ひなた's three rows gone, のぞみ fits in the five.
            Assert.Equal(new[] { "水瀬 かえで", "桜木 ことり", "白石 つばさ", "日向 みずき", "真白 のぞみ" }, graph.GetValueLabel());
            Assert.Equal(new[] { 2.0, 1.0, 1.0, 1.0, 1.0 }, graph.GetCounts());

            kaede.BeginEdit();
            kaede.名前 = "真白 のぞみ";
            kaede.属性 = "Pop";
            kaede.EndEdit();
            // The edit moves one row from かえで to のぞみ, giving のぞみ 2 and かえで 1, so のぞみ leads.
            Assert.Equal(new[] { "真白 のぞみ", "水瀬 かえで", "桜木 ことり", "白石 つばさ", "日向 みずき" }, graph.GetValueLabel());
            Assert.Equal(new[] { 2.0, 1.0, 1.0, 1.0, 1.0 }, graph.GetCounts());
        }
    }
}
