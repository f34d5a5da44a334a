/*
 * Exercises the on-disk data layer. It reads the shipped girl and petit-girl master data into the
 * shared lookup lists, saves and reloads owned cards, user settings and the system settings file,
 * and builds selection-bonus info from the girls. Each test starts from an emptied data folder.
 * The system settings test changes statics in CalcCommon and GirlFriendDeckCommon and restores
 * them in finally, since other tests read those values.
 */
using System.Linq;
using GirlFriendDeck.DataSets;
using GirlFriendDeck.Systems;
using Xunit;

namespace GirlFriendDeck.Tests
{
    [Collection("Files")]
    public class DataFilesTests
    {
        public DataFilesTests()
        {
            DataFolder.Clear();
        }

        [Fact]
        public void 同梱のGirlsとpetitGirlsを読み込んで一覧を作る()
        {
            // Load returns the girls data set and also fills the static lists in
            // GirlFriendDeckCommon, so both the returned table and GirlsList hold eight girls.
            var girls = MasterData.Load();

            Assert.Equal(8, girls.Girls.Count);
            Assert.Equal(8, GirlFriendDeckCommon.GirlsList.Count);
            Assert.Equal("Sweet", GirlFriendDeckCommon.GirlsList["朝倉 ひなた"].属性);
            Assert.Equal("あさくら ひなた", GirlFriendDeckCommon.GirlsNameInfoList.First(n => n.Name == "朝倉 ひなた").Hiragana);
            Assert.Equal(6, GirlFriendDeckCommon.PetitGirlsList.Count);
            // Display is expected to combine the attribute in brackets, the name, and a
            // parenthesised suffix.
            Assert.Equal("[Pop]ミニ天使(N)", GirlFriendDeckCommon.PetitNameList.Single(n => n.Name == "ミニ天使").Display);
            Assert.Equal("Pop", GirlFriendDeckCommon.PetitGirlsList[4].属性);
            // 呼魔娘タブは全ての行のボーナス1～6を型付きで読む
            Assert.All(GirlFriendDeckCommon.PetitGirlsList.Values, p => string.Concat(p.ボーナス1, p.ボーナス2, p.ボーナス3, p.ボーナス4, p.ボーナス5, p.ボーナス6));
            // An empty bonus cell reads back as an empty string rather than throwing.
            Assert.Equal(string.Empty, GirlFriendDeckCommon.PetitGirlsList[1].ボーナス4);
        }

        [Fact]
        public void 所持カードを保存して読み戻すと値が残る()
        {
            var cards = new DsCards();
            var row = cards.Cards.NewCardsRow();
            row.ID = "1"; row.名前 = "朝倉 ひなた"; row.属性 = "Sweet"; row.種別 = "浴衣"; row.レア = "SR";
            row.進展 = 2; row.好感度 = 3; row.コスト = 18; row.Lv = 60; row.成長 = 1; row.攻援 = 12000; row.守援 = 9000;
            row.スキル = "攻援大"; row.全属性スキル = false; row.自身スキル = true; row.スキルLv = 5; row.スキル属性 = "Sweet;";
            row.プラス副選抜 = false; row.仲良し = string.Empty; row.ボーナス有無 = true; row.ボーナス = 20; row.スイッチ = false;
            row.スイッチモード = false; row.特殊センバツ = string.Empty; row.ダミー = false; row.表示順 = 1;
            row.フリー1 = "a"; row.フリー2 = "b"; row.フリー3 = "c"; row.画像 = "img.png";
            cards.Cards.AddCardsRow(row);
            // The system row's version string is saved alongside the cards and must reload
            // unchanged.
            cards.System.AddSystemRow("20150711_1");

            DataSetManager.SaveData(cards);
            var loaded = DataSetManager.LoadData<DsCards>();

            Assert.Equal(row.ItemArray, loaded.Cards[0].ItemArray);
            // 同ガールスキル was never assigned, yet the ItemArray match and this read succeed, so the
            // column carries a false default instead of DBNull.
            Assert.False(loaded.Cards[0].同ガールスキル);
            Assert.Equal("20150711_1", loaded.System[0].Version);
        }

        [Fact]
        public void 設定を保存して読み戻すと値が残る()
        {
            MasterData.CopyShipped();
            var setting = new DsSetting();
            var user = setting.User.NewUserRow();
            user.Lv = 120; user.Role = "部長"; user.Club = "運動部"; user.AtkCost = 200; user.DefCost = 150;
            user.Attribute = "Cool"; user.Sub = 2;
            setting.User.AddUserRow(user);
            var etc = setting.Etc.NewEtcRow();
            etc.EditColumn = true; etc.ShowGirlPath = "C:\\girls"; etc.CSVOutput = "SJIS";
            setting.Etc.AddEtcRow(etc);

            SettingsManager.SaveSettings(setting);
            var loaded = SettingsManager.LoadSettings<DsSetting>();

            Assert.Equal(user.ItemArray, loaded.User[0].ItemArray);
            // HasRocker was not set on the user row and reads back false.
            Assert.False(loaded.User[0].HasRocker);
            Assert.Equal("SJIS", loaded.Etc[0].CSVOutput);
            Assert.Equal("C:\\girls", loaded.Etc[0].ShowGirlPath);
        }

        [Fact]
        public void システム設定を作って読み戻す()
        {
            MasterData.Load();
            // These are saved so finally can restore them, because SystemSettings.Load overwrites
            // them.
            var clubDefBonus = CalcCommon.ClubDefBonus;
            var selectBonus = CalcCommon.SelectBonus;
            try
            {
                // The first Load runs with no system settings file, and Exists then confirms the
                // file was created.
                SystemSettings.Load();
                Assert.True(SettingsManager.Exists<DsSystemSetting>());

                // The lambda edits the stored settings, and the next Load must carry each edit
                // into the statics checked below.
                SettingsManager.SaveSettings<DsSystemSetting>(ds =>
                {
                    ds.Bonus[0].守援隊長 = 7;
                    ds.センバツ[0]["Lv1"] = 4;
                    ds.声援.First(r => r.名前 == "攻援大").Power = 99;
                    // 手で足した声援は読み込み時に追加される
                    var added = ds.声援.New声援Row();
                    added.ItemArray = ds.声援.First().ItemArray;
                    added.名前 = "新しい声援";
                    added.Power = 33;
                    ds.声援.Add声援Row(added);
                });
                SystemSettings.Load();

                Assert.Equal(7, CalcCommon.ClubDefBonus);
                // Only Lv1 was edited to 4, and the other nine entries are expected to keep their
                // values.
                Assert.Equal(new[] { 4, 8, 13, 18, 23, 28, 33, 38, 43, 48 }, CalcCommon.SelectBonus);
                Assert.Equal(99, GirlFriendDeckCommon.Skills["攻援大"].Power);
                Assert.Equal(33, GirlFriendDeckCommon.Skills["新しい声援"].Power);

                // 古い版のファイルは今の値で作り直す
                SettingsManager.SaveSettings<DsSystemSetting>(ds => ds.System[0].Version = "old");
                SystemSettings.Load();
                // A file with a different version is replaced, so the stored version returns to
                // the current one.
                Assert.Equal("20150710_1", SettingsManager.LoadSettings<DsSystemSetting>().System[0].Version);
            }
            finally
            {
                CalcCommon.ClubDefBonus = clubDefBonus;
                CalcCommon.SelectBonus = selectBonus;
                // InitSkill rebuilds the skill table so the edited power and the added skill do
                // not reach later tests.
                GirlFriendDeckCommon.InitSkill();
            }
        }

        [Fact]
        public void センバツボーナス情報を同梱のガールから作る()
        {
            var girls = MasterData.Load();
            // The girl-side bonuses are set up from the loaded girls before InitSelectionBonus,
            // whose DsBonusInfo settings are read next.
            SelectionBonus.InitGirlSelectionBonus(girls);

            SelectionBonus.InitSelectionBonus();
            var info = SettingsManager.LoadSettings<DsBonusInfo>().SelectionBonus;

            var early = info.Single(r => r.Name == "早起き同盟");
            Assert.True(early.Attack);
            Assert.False(early.Defense);
            Assert.True(info.Single(r => r.Name == "図書委員会").Defense);
            Assert.True(info.Single(r => r.Name == "シャイニング★スプラッシュ").Append);
            Assert.True(info.Single(r => r.Name == "JUMP↑JUMP↑JUMP").Special);
            // Lookup by girl name returns the names of the attack bonuses she belongs to.
            Assert.Contains("夜空の約束", SelectionBonus.GetGirlsSelectionBonus("星野 あかり").AtkBonus);
        }
    }
}
