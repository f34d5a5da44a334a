/*
 * Round-trips the CSV readers and writers for owned cards, girls, petit girls and owned petit
 * girls through files in the shared temporary data folder. It also checks how older or malformed
 * card files are completed or reported. The constructor empties the folder and loads master data
 * before each test, because the card assertions expect names and attributes taken from the girl
 * list. The encoding tests change the static CsvUtility.CsvOutput setting and restore it in a
 * finally block, so later tests write UTF-8 again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using GirlFriendDeck.DataSets;
using Xunit;

namespace GirlFriendDeck.Tests
{
    [Collection("Files")]
    public class CsvTests
    {
        public CsvTests()
        {
            DataFolder.Clear();
            // DataFolder.Clear runs first so this load starts from an empty folder. The load
            // refills the girl list that name lookups in CsvCards.Load are checked against.
            MasterData.Load();
        }

        static string CsvPath(string name)
        {
            return Path.Combine(DataFolder.Path, name);
        }

        [Fact]
        public void 所持カードをCSVに書き出して読み込むと全列が残る()
        {
            var cards = new DsCards();
            var row = cards.Cards.NewCardsRow();
            row.ID = "7"; row.名前 = "桜木 ことり"; row.属性 = "Pop"; row.種別 = "ｽｲｯﾁｶﾞｰﾙ"; row.レア = "UR";
            row.進展 = 3; row.好感度 = 4; row.コスト = 22; row.Lv = 70; row.成長 = 2; row.攻援 = 21000; row.守援 = 18000;
            row.スキル = "攻援大"; row.全属性スキル = true; row.自身スキル = true; row.同ガールスキル = true; row.スキルLv = 8;
            row.スキル属性 = "Pop;"; row.プラス副選抜 = true; row.仲良し = "白石 つばさ"; row.ボーナス有無 = true; row.ボーナス = 30;
            row.スイッチ = false; row.スイッチモード = true; row.特殊センバツ = "JUMP↑JUMP↑JUMP"; row.ダミー = true; row.表示順 = 5;
            // フリー1 holds a comma and double quotes, so the round trip covers a field that needs
            // CSV quoting and escaping.
            row.フリー1 = "a, \"b\""; row.フリー2 = "b"; row.フリー3 = "c"; row.画像 = "img.png";
            cards.Cards.AddCardsRow(row);

            CsvCards.Save(CsvPath("cards.csv"), cards);
            List<string> errList;
            var loaded = CsvCards.Load(CsvPath("cards.csv"), out errList);

            Assert.Empty(errList);
            // ItemArray compares every column in order, so any column the writer drops or the
            // reader mis-parses fails the test.
            Assert.Equal(row.ItemArray, loaded.Cards.Single().ItemArray);
        }

        /// <summary>
        /// This header is an older card layout without 属性, 自身スキル, 同ガールスキル, プラス副選抜, 仲良し, スイッチ,
        /// スイッチモード or 特殊センバツ, so the loader has to supply those columns.
        /// </summary>
        const string OldCardsHeader = "ID,名前,種別,レア,Lv,成長,進展,好感度,コスト,攻援,守援,スキル,全属性スキル,スキルLv,スキル属性,ボーナス有無,ボーナス,ダミー,表示順,フリー1,フリー2,フリー3,画像";

        static string OldCardsLine(string id, string name)
        {
            // Fills all 21 columns after ID and name with fixed values, leaving only those two to
            // vary. The id is also reused as 表示順.
            return id + "," + name + ",浴衣,SR,60,1,2,3,18,12000,9000,攻援大,False,5,,False,0,False," + id + ",,,,";
        }

        [Fact]
        public void 所持カードCSVの名前はガール一覧に合わせ二人ガールは仲良しも探す()
        {
            // The names differ from the girl list by katakana, half-width kana, a full-width
            // space, and given-name pairs joined with & or ＆.
            File.WriteAllLines(CsvPath("old.csv"), new[] {
                OldCardsHeader,
                OldCardsLine("1", "朝倉 ヒナタ"),
                OldCardsLine("2", "水瀬　ｶｴﾃﾞ"),
                OldCardsLine("3", "ことり&つばさ"),
                OldCardsLine("4", "みずき＆のぞみ"),
            });

            List<string> errList;
            var cards = CsvCards.Load(CsvPath("old.csv"), out errList).Cards;

            Assert.Empty(errList);
            // Each expected name is the girl list's spelling. A pair resolves to the first girl's
            // full name, and the second girl's full name goes to 仲良し.
            Assert.Equal(new[] { "朝倉 ひなた", "水瀬 かえで", "桜木 ことり", "日向 みずき" }, cards.Select(r => r.名前));
            Assert.Equal(new[] { "", "", "白石 つばさ", "真白 のぞみ" }, cards.Select(r => r.仲良し));
            // 属性列のない古いファイルはガールの属性を使う
            Assert.Equal(new[] { "Sweet", "Cool", "Pop", "Cool" }, cards.Select(r => r.属性));
        }

        [Fact]
        public void 知らないガールや読めない所持カードはエラーに挙げて残りを読み込む()
        {
            // Swaps only the skill field, so this row is valid in every column except its unknown
            // skill.
            var unknownSkill = OldCardsLine("3", "日向 みずき").Replace("攻援大", "謎のスキル");
            File.WriteAllLines(CsvPath("unknown.csv"), new[] {
                OldCardsHeader,
                OldCardsLine("1", "名無し 花子"),
                OldCardsLine("2", "星野 あかり"),
                unknownSkill,
            });

            List<string> errList;
            var cards = CsvCards.Load(CsvPath("unknown.csv"), out errList).Cards;

            // Only the row with both a known girl and a known skill is loaded.
            Assert.Equal("星野 あかり", cards.Single().名前);
            // There is one error per rejected row, in file order, and each message contains the
            // whole source line.
            Assert.Equal(2, errList.Count);
            Assert.Contains(OldCardsLine("1", "名無し 花子"), errList[0]);
            Assert.Contains(unknownSkill, errList[1]);
        }

        [Fact]
        public void ガールをCSVに書き出して読み込むと元に戻る()
        {
            var girls = DataSetManager.LoadData<DsGirls>();

            CsvGirls.Save(CsvPath("girls.csv"), girls);
            var loaded = CsvGirls.Load(CsvPath("girls.csv"));

            // Every girl row must reload with identical values, in the same order.
            Assert.Equal(girls.Girls.Select(r => r.ItemArray), loaded.Girls.Select(r => r.ItemArray));
        }

        [Fact]
        public void ぷちガールをCSVに書き出して読み込むと属性はガールか種別から決まる()
        {
            var petitGirls = DataSetManager.LoadData<DsPetitGirls>();

            CsvPetitGirls.Save(CsvPath("petit.csv"), petitGirls);
            var loaded = CsvPetitGirls.Load(CsvPath("petit.csv"));

            // 空のボーナス欄は空文字で戻る
            Assert.Equal(petitGirls.PetitGirls.Select(r => r.ItemArray.Select(v => v is DBNull ? "" : v)),
                loaded.PetitGirls.Select(r => r.ItemArray));
            // A petit girl sharing a listed girl's name is expected to carry her attribute (Cool
            // here), and one that does not is expected to carry Pop.
            Assert.Equal("Cool", loaded.PetitGirls.Single(r => r.名前 == "水瀬 かえで").属性);
            Assert.Equal("Pop", loaded.PetitGirls.Single(r => r.名前 == "ミニ天使").属性);
        }

        static DsMyPetitGirls MyPetitGirls()
        {
            var ds = new DsMyPetitGirls();
            var row = (DsMyPetitGirls.PetitGirlsRow)ds.PetitGirls.NewRow();
            row.ID = "p1"; row.PetitGirlID = 4; row.名前 = "ミニ天使";
            // Fractional values in several bonus columns check that doubles survive formatting and
            // parsing without loss.
            row.ボーナス値1 = 1.5; row.ボーナス値2 = 2; row.ボーナス値3 = 0.25; row.ボーナス値4 = 4; row.ボーナス値5 = 5; row.ボーナス値6 = 6.75;
            ds.PetitGirls.Rows.Add(row);
            return ds;
        }

        [Fact]
        public void 私のぷちガールをCSVに書き出して読み込むと元に戻る()
        {
            var ds = MyPetitGirls();

            CsvMyPetitGirls.Save(CsvPath("my.csv"), ds);
            var loaded = CsvMyPetitGirls.Load(CsvPath("my.csv"));

            Assert.Equal(ds.PetitGirls.Single().ItemArray, loaded.PetitGirls.Single().ItemArray);
        }

        [Fact]
        public void CSV出力形式がSJISならShiftJISで書き出す()
        {
            // CsvOutput is static, so the finally block restores UTF8 even if Save throws, keeping
            // later tests on the default.
            CsvUtility.CsvOutput = CsvUtility.CSVOutput.SJIS;
            try
            {
                CsvMyPetitGirls.Save(CsvPath("sjis.csv"), MyPetitGirls());
            }
            finally
            {
                CsvUtility.CsvOutput = CsvUtility.CSVOutput.UTF8;
            }

            // Decoding the file as Shift_JIS and finding the name shows the bytes were written in
            // that encoding.
            Assert.Contains("ミニ天使", File.ReadAllText(CsvPath("sjis.csv"), Encoding.GetEncoding("Shift_JIS")));
        }

        [Fact]
        public void ShiftJISのCSVも読み込める()
        {
            var sjis = Encoding.GetEncoding("Shift_JIS");
            File.WriteAllLines(CsvPath("sjis.csv"), new[] {
                "ID,PetitGirlID,名前,ボーナス値1,ボーナス値2,ボーナス値3,ボーナス値4,ボーナス値5,ボーナス値6",
                "p1,4,ミニ天使,1.5,2,0.25,4,5,6.75",
            }, sjis);
            // ReadAllLines decodes as UTF-8 by default, so the header must not read back
            // correctly. This confirms the file really is Shift_JIS before Load reads it.
            Assert.DoesNotContain("名前", File.ReadAllLines(CsvPath("sjis.csv"))[0]);

            var loaded = CsvMyPetitGirls.Load(CsvPath("sjis.csv"));

            Assert.Equal(MyPetitGirls().PetitGirls.Single().ItemArray, loaded.PetitGirls.Single().ItemArray);
        }
    }
}
