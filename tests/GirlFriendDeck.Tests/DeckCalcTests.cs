using System;
using System.Collections.Generic;
using System.Linq;
using GirlFriendDeck.DataSets;
using Xunit;

namespace GirlFriendDeck.Tests
{
    /// <summary>
    /// A small deck of shipped girls: main 朝倉 ひなた (攻1000/守2000) and 水瀬 かえで (2000/1000), sub
    /// 桜木 ことり (500/800) and 真白 のぞみ (600/400). 攻援 bonuses: 早起き同盟 ひなた, かえで, ことり (3 cards,
    /// 13%), スイーツ部 かえで, のぞみ (2, 8%). 守援 bonuses: 図書委員会 ひなた, ことり (8%), 月見の会 かえで,
    /// のぞみ (8%), 雨の日の傘 ことり (3%). Today is かえで's birthday (+20) and the user is 守キャプテン.
    /// </summary>
    [Collection("Files")]
    public class DeckCalcTests : IDisposable
    {
        readonly CalcCommonBackup backup = new CalcCommonBackup();
        readonly DsCards cards = new DsCards();
        readonly DsMyPetitGirls myPetitGirls = new DsMyPetitGirls();
        readonly List<string> main = new List<string> { "dcA", "dcB" };
        readonly List<string> sub = new List<string> { "dcC", "dcD" };

        public DeckCalcTests()
        {
            DataFolder.Clear();
            OwnedCards.LoadMasterData();
            OwnedCards.Add(cards, "dcA", "朝倉 ひなた", 1000, 2000);
            OwnedCards.Add(cards, "dcB", "水瀬 かえで", 2000, 1000);
            OwnedCards.Add(cards, "dcC", "桜木 ことり", 500, 800);
            OwnedCards.Add(cards, "dcD", "真白 のぞみ", 600, 400);

            // 所持ぷち: 1 朝倉 ひなた (早起き同盟; SWEETタイプの攻援UP 5, 同ガールの攻援UP 10, 本命ガールの攻守UP 20),
            // 2 水瀬 かえで (図書委員会), 3 桜木 ことり (スイーツ部; 全タイプの攻守UP 2)
            AddMyPetit("p1", 1, 5, 10, 20);
            AddMyPetit("p2", 2, 1, 1);
            AddMyPetit("p3", 3, 2);
            GirlFriendDeckCommon.InitMyPetitGirls(myPetitGirls);

            CalcCommon.Attribute = null;
            CalcCommon.Club = null;
            CalcCommon.HasRocker = false;
            CalcCommon.HasWhiteBoard = false;
            CalcCommon.HasTv = false;
            CalcCommon.FavoriteID = null;
            CalcCommon.DateID = null;
            CalcCommon.Birthday = "10月3日";
            CalcCommon.Role = "守キャプテン";
            CalcCommon.ClubAtkBonus = 5;
            CalcCommon.ClubDefBonus = 7;
            CalcCommon.AtkCost = 150;
        }

        public void Dispose()
        {
            backup.Dispose();
        }

        void AddMyPetit(string id, int petitGirlID, params double[] values)
        {
            var row = (DsMyPetitGirls.PetitGirlsRow)myPetitGirls.PetitGirls.NewRow();
            row.ID = id;
            row.PetitGirlID = petitGirlID;
            row.名前 = GirlFriendDeckCommon.PetitGirlsList[petitGirlID].名前;
            for (var i = 0; i < values.Length; i++)
            {
                row["ボーナス値" + (i + 1)] = values[i];
            }
            myPetitGirls.PetitGirls.Rows.Add(row);
        }

        /// <summary>MainWindow.ReCalcAtk/Def/Raid/Hunters: both calculators take the calc type, then the total.</summary>
        static int Total(DeckCalc deck, CalcType calcType, List<string> main, List<string> sub, PetitCalc petit, out Dictionary<string, PowerInfo> powerList, out DeckCalc.BonusInfo bonusInfo)
        {
            deck.SetCalcType(calcType);
            petit.SetCalcType(calcType);
            return deck.CalcTotal(main, sub, new List<string> { main[0] }, petit, out powerList, out bonusInfo, out _);
        }

        [Fact]
        public void 攻援と守援は選抜ボーナスと役職と誕生日を足す()
        {
            var deck = new DeckCalc();

            // 攻援 (守キャプテン gives nothing): ひなた 1000 + 130 + 80 = 1210; かえで 2000 + 260 + 160 + 400
            // (birthday) = 2820; subs at 80% plus the bonuses on the full value: ことり 400 + 65 + 40 = 505,
            // のぞみ 480 + 78 + 48 = 606.
            Assert.Equal(5141, Total(deck, CalcType.攻援, main, sub, new PetitCalc(), out _, out var atkInfo));
            Assert.Equal(13 + 8, atkInfo.Selection);
            Assert.Equal(0, atkInfo.Role);

            // 守援 (守キャプテン 7%): ひなた 2000 + 140 + 160 + 160 + 60 = 2520; かえで 1000 + 70 + 80 + 80 + 30
            // + 200 = 1460; ことり 640 + 64 + 64 + 24 = 792; のぞみ 320 + 32 + 32 + 12 = 396.
            Assert.Equal(5168, Total(deck, CalcType.守援, main, sub, new PetitCalc(), out var defList, out var defInfo));
            Assert.Equal(8 + 8 + 3, defInfo.Selection);
            Assert.Equal(7, defInfo.Role);
            Assert.Equal(1460, defList["dcB"].Power);
        }

        [Fact]
        public void レイドは通常ボスと悪館で副の倍率が変わる()
        {
            // 部活UP 運動部 (ひなた's club, 10%) counts in the total but not in the event value.
            CalcCommon.Club = "運動部";
            var deck = new DeckCalc();

            // Cost 1.5: ひなた 1500 + ceil(100 * 1.5) = 1650; かえで (2000 + 400) * 1.5 = 3600; subs at half
            // cost: ことり 375, のぞみ 450.
            deck.RaidBossType = DeckCalc.RaidBoss.Normal;
            Assert.Equal(6075, Total(deck, CalcType.レイド, main, sub, new PetitCalc(), out var normalList, out _));
            DeckCalc.GetEventTotal(normalList, out var normalEvent);
            Assert.Equal(1500 + 3600 + 375 + 450, normalEvent);

            // 悪館: cost 2, subs at 80%: ひなた 2000 + 200, かえで 4800, ことり 800, のぞみ 960.
            deck.RaidBossType = DeckCalc.RaidBoss.House;
            Assert.Equal(8760, Total(deck, CalcType.レイド, main, sub, new PetitCalc(), out var houseList, out _));
            DeckCalc.GetEventTotalHouse(houseList, out var houseEvent);
            Assert.Equal(2000 + 4800 + 800 + 960, houseEvent);
        }

        [Fact]
        public void ハンターズは主も副もコスト倍率で数える()
        {
            // Cost 1.5: ひなた 1500, かえで (2000 + 400) * 1.5 = 3600; subs take 80% first: ことり 400 * 1.5 = 600,
            // のぞみ 480 * 1.5 = 720.
            Assert.Equal(6420, Total(new DeckCalc(), CalcType.ハンターズ, main, sub, new PetitCalc(), out _, out _));
        }

        [Fact]
        public void ぷちセットのボーナスは条件の合うカードにだけ付く()
        {
            CalcCommon.FavoriteID = "dcA";
            var petit = new PetitCalc();
            petit.SetPetitGirls(new List<string> { "p1", "p3" });
            var hinata = GirlFriendDeckCommon.CardsList["dcA"];
            var kaede = GirlFriendDeckCommon.CardsList["dcB"];

            // ひなた (Sweet, 本命, her own ぷち in the set) 攻援 1000: 5% + 10% + 20% + 2% = 370.
            Assert.Equal(370, petit.CalcPetitAtkBonus(hinata, GirlFriendDeckCommon.GirlsList["朝倉 ひなた"], out var bonusList));
            Assert.Equal(new[] { "SWEETタイプの攻援UP", "同ガールの攻援UP", "本命ガールの攻守UP", "全タイプの攻守UP" }, bonusList.Select(b => b.BonusName));
            // かえで (Cool) 攻援 2000: only 全タイプ 2% = 40.
            Assert.Equal(40, petit.CalcPetitAtkBonus(kaede, GirlFriendDeckCommon.GirlsList["水瀬 かえで"], out _));
            // ひなた 守援 2000: the 攻援UP bonuses count 0, 本命 20% = 400, 全タイプ 2% = 40.
            Assert.Equal(440, petit.CalcPetitDefBonus(hinata, GirlFriendDeckCommon.GirlsList["朝倉 ひなた"], out _));

            // In the deck the set also adds its ぷち's selection bonuses: 早起き同盟 2 cards + 1 = 3 (13%),
            // スイーツ部 1 + 1 = 2 (8%). ひなた 1000 + 370 + 130 + 80 = 1580; かえで as sub (birthday)
            // trunc(1600 + 320) = 1920 + 40 + 260 + 160 = 2380.
            Assert.Equal(3960, Total(new DeckCalc(), CalcType.攻援, new List<string> { "dcA" }, new List<string> { "dcB" }, petit, out var powerList, out _));
            Assert.Equal(370 + 40, powerList.Sum(p => p.Value.PetitPower));
        }

        [Fact]
        public void センバツボーナスの所持数と使用数を数える()
        {
            // MainWindow's Window_Loaded, then the 守援 switch, then ReCalcAtk with the ぷち set of ひなた.
            SelectionBonusManager.InitializeAtkSelectionBonusInfo();
            SelectionBonusManager.InitializeAtkSelectionBonusInfo(cards);
            SelectionBonusManager.InitializeAtkSelectionBonusInfo(myPetitGirls);
            SelectionBonusManager.InitializeDefSelectionBonusInfo();
            SelectionBonusManager.InitializeDefSelectionBonusInfo(cards);
            var petit = new PetitCalc();
            petit.SetPetitGirls(new List<string> { "p1" });
            Total(new DeckCalc(), CalcType.攻援, main, new List<string> { "dcC" }, petit, out _, out var bonusInfo);
            SelectionBonusManager.SetAtkCurrentUseInfo(bonusInfo.SelectionBonusList);

            var atk = SelectionBonusManager.GetAtkSelectionBonusInfo().ToDictionary(b => b.Name);
            // 早起き同盟: 3 cards in the deck + 1 ぷち = Lv.4; スイーツ部: かえで only.
            Assert.Equal("Lv.4 (3/1):早起き同盟 (3girls/1petit)", atk["早起き同盟"].Display);
            Assert.Equal("Lv.1 (1/0):スイーツ部 (2girls/1petit)", atk["スイーツ部"].Display);
            Assert.Equal(SelectionBonusManager.SelectionBonusStatus.適用範囲内, atk["スイーツ部"].Status);
            Assert.Equal(SelectionBonusManager.SelectionBonusStatus.なし, atk["夜空の約束"].Status);

            // 夜空の約束 2 cards, スイーツ部 1 card + 1 ぷち: both Lv.2, so both are in range.
            OwnedCards.Add(cards, "dcE", "早乙女 りん", 700, 700);
            OwnedCards.Add(cards, "dcF", "星野 あかり", 700, 700);
            petit.SetPetitGirls(new List<string> { "p3" });
            Total(new DeckCalc(), CalcType.攻援, main, new List<string> { "dcE", "dcF" }, petit, out _, out bonusInfo);
            SelectionBonusManager.SetAtkCurrentUseInfo(bonusInfo.SelectionBonusList);
            Assert.Equal("Lv.2 (1/1):スイーツ部 (2girls/1petit)", atk["スイーツ部"].Display);
            Assert.Equal(SelectionBonusManager.SelectionBonusStatus.適用範囲内, atk["スイーツ部"].Status);

            var def = SelectionBonusManager.GetDefSelectionBonusInfo().ToDictionary(b => b.Name, b => b.Count);
            Assert.Equal(2, def["図書委員会"]);
            Assert.Equal(2, def["月見の会"]);
            Assert.Equal(1, def["雨の日の傘"]);
        }
    }
}
