/*
 * Recomputes the deck being built and pushes the results into the main window. There are four mode
 * variants: hunters, defender, raid and attack. Each sets the window's calcType on currentDeckCalc
 * and currentPetitCalc, then calls CalcTotal to get the deck total and a PowerInfo per card ID. It
 * writes totals to labels, passes the selection bonus list to SelectionBonusManager, and finally
 * calls RecalcCommon. RecalcCommon copies per-card values into dsMainSelect, dsSubSelect and
 * dsDeckCard, and runs extra what-if CalcTotal passes only for grid columns that are visible. The
 * other helpers use the same results to draw the cost bar, the bonus labels, the skill bars and
 * the petit bonus list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Serialization;
using GirlFriendDeck.Controls;
using GirlFriendDeck.DataSets;
using GirlFriendDeck.Properties;

namespace GirlFriendDeck
{
    public partial class MainWindow
    {
        /// <summary>
        /// 現在編成中デッキを再計算。
        /// </summary>
        private void RecalcCommon(List<String> mainIDs, List<String> subIDs, PetitCalc petitCalc,
            Dictionary<String, PowerInfo> atkList, List<String> activeSkillIDs)
        {
            // 発揮値・属性値を設定
            foreach (DsSelectCard.CardRow row in this.dsMainSelect.Card)
            {
                // atkList is indexed by each row's ID, so every card in the main selection table
                // needs an entry in the dictionary, or the indexer throws KeyNotFoundException.
                row.発揮値 = atkList[row.ID].Power;
                row.センバツ値 = atkList[row.ID].SelectionPower;
                row.ぷち効果 = atkList[row.ID].PetitPower;
                // Cost performance is selection power plus petit power, divided by cost. For
                // example, (1000 + 200) / 20 = 60.
                row.選抜コスパ = (row.センバツ値 + row.ぷち効果) / row.コスト;
                row.スキル効果 = atkList[row.ID].SkillPower;
            }
            // The sub selection rows get the same five values as the main rows, from the same
            // atkList.
            foreach (DsSelectCard.CardRow row in this.dsSubSelect.Card)
            {
                row.発揮値 = atkList[row.ID].Power;
                row.センバツ値 = atkList[row.ID].SelectionPower;
                row.ぷち効果 = atkList[row.ID].PetitPower;
                row.選抜コスパ = (row.センバツ値 + row.ぷち効果) / row.コスト;
                row.スキル効果 = atkList[row.ID].SkillPower;
            }

            // 現在のぷち子による、カード毎の効果ぷちボーナス再計算
            PetitCalc petit = new PetitCalc();
            // A separate PetitCalc gets the petit girls from petitCalc and the current calc type.
            // The per-card lookups below therefore run on their own calculator instead of the one
            // passed in.
            petit.SetPetitGirls(petitCalc.GetPetitGirls());
            petit.SetCalcType(this.calcType);

            // For every card in the deck card table, the petit bonus is computed as if that card
            // were used, and its attack and defence cost performance are refreshed.
            foreach (DsDeckCard.DeckCardRow row in this.dsDeckCard.DeckCard)
            {
                List<PetitCalc.EffectivePetitBonusInfo> list;

                // The girl lookup uses the card's 名前 as its key. The ID must be in CardsList, and
                // that name must be in GirlsList.
                DsCards.CardsRow card = GirlFriendDeckCommon.CardsList[row.ID];
                DsGirls.GirlsRow girl = GirlFriendDeckCommon.GirlsList[card.名前];

                // Only the returned bonus is used. The per-bonus detail in list is discarded.
                double petitBonusPower = petit.CalcPetitBonus(card, girl, out list);
                // The int cast truncates the fractional bonus, so 250.9 is stored as 250.
                row.ぷち効果 = (int)petitBonusPower;
                // The cost performance uses the untruncated bonus before the cast. For example,
                // (5000 + 250.6) / 20 = 262.53, which is stored as 262.
                row.攻コスパ = (int)((row.攻援 + petitBonusPower) / row.コスト);
                row.守コスパ = (int)((row.守援 + petitBonusPower) / row.コスト);
            }

            // 除外総発揮値の再計算
            if (this.DgDeckSub.Columns.FirstOrDefault(c => c.Header as String == "除外総発揮値").Visibility == Visibility.Visible)
            {
                // This block runs only while the 除外総発揮値 column is visible, because it costs one
                // full CalcTotal per sub card. The main list is copied once and reused for every
                // sub row.
                List<String> newList = new List<String>(mainIDs);
                foreach (DsSelectCard.CardRow row in this.dsSubSelect.Card)
                {
                    // A fresh copy of subIDs is taken for each row, so removing one card never
                    // carries over to the next. Remove drops only the first matching ID.
                    List<String> newSub = new List<String>(subIDs);
                    String ID = row.ID;
                    int total = 0;
                    newSub.Remove(ID);
                    Dictionary<String, PowerInfo> list;
                    total = this.currentDeckCalc.CalcTotal(newList, newSub, activeSkillIDs, petitCalc, out list);
                    // The stored value is the whole deck's total with this sub card left out,
                    // still using the current active skill IDs.
                    row.除外総発揮値 = total;
                }
            }

            // スキル発揮値の再計算
            if (this.DgDeckMain.Columns.FirstOrDefault(c => c.Header as String == "スキル発揮").Visibility == Visibility.Visible)
            {
                Dictionary<String, PowerInfo> list;
                // The baseline is computed with an empty skill list, so no skill is active in it.
                int nowBasePower = this.currentDeckCalc.CalcTotal(mainIDs, subIDs, new List<string>(), petitCalc, out list);

                foreach (DsSelectCard.CardRow row in this.dsMainSelect.Card)
                {
                    String ID = row.ID;
                    int total = 0;
                    Dictionary<String, PowerInfo> list2;
                    // Each main card is then recalculated with only its own skill active.
                    total = this.currentDeckCalc.CalcTotal(mainIDs, subIDs, new List<string>() { ID }, petitCalc, out list2);
                    // The difference is what that skill alone adds over the skill-less baseline.
                    // For example, 120000 - 100000 = 20000.
                    row.スキル発揮 = total - nowBasePower;
                }
            }

            // カード毎のセンバツ値・総発揮値の再計算
            if (this.DgDeckCards.Columns.FirstOrDefault(c => c.Header as String == "主センバツ").Visibility == Visibility.Visible ||
                this.DgDeckCards.Columns.FirstOrDefault(c => c.Header as String == "副センバツ").Visibility == Visibility.Visible ||
                this.DgDeckCards.Columns.FirstOrDefault(c => c.Header as String == "主総発揮値").Visibility == Visibility.Visible ||
                this.DgDeckCards.Columns.FirstOrDefault(c => c.Header as String == "副総発揮値").Visibility == Visibility.Visible)
            {

                // This runs when any of the four columns is visible. Each deck card gets one or
                // two CalcTotal passes: one as an added sub card and, when main has room, one as
                // an added main card.
                foreach (DsDeckCard.DeckCardRow row in this.dsDeckCard.DeckCard)
                {
                    String ID = row.ID;
                    int total = 0;

                    Dictionary<String, PowerInfo> list;

                    // 主センバツ値
                    if (mainIDs.Count >= 5)
                    {
                        // Once main already holds five or more IDs there is no room for another
                        // main card, so both main values are set to 0 instead of being calculated.
                        row.主センバツ = 0;
                        row.主総発揮値 = 0;
                    }
                    else
                    {
                        // Main list is copied so that adding the candidate card leaves mainIDs
                        // unchanged for the sub pass below.
                        List<String> mainIDsWk = new List<String>(mainIDs);
                        mainIDsWk.Add(ID);
                        total = this.currentDeckCalc.CalcTotal(mainIDsWk, subIDs, activeSkillIDs, petitCalc, out list);

                        // list[ID].Power is the candidate's own power inside the hypothetical
                        // deck. The total is the whole deck's total with the candidate included.
                        row.主センバツ = list[ID].Power;
                        row.主総発揮値 = total;
                    }

                    // 副センバツ値
                    List<String> subIDsWk = new List<String>(subIDs);
                    // Sub has no count check here, so the candidate is always tried as an extra
                    // sub card.
                    subIDsWk.Add(ID);
                    total = this.currentDeckCalc.CalcTotal(mainIDs, subIDsWk, activeSkillIDs, petitCalc, out list);

                    row.副センバツ = list[ID].Power;
                    row.副総発揮値 = total;
                }
            }
        }

        /// <summary>
        /// 現在編成中デッキを再計算。（アタッカー）
        /// </summary>
        private void ReCalcHunters(List<String> mainIDs, List<String> subIDs, PetitCalc petitCalc,
            out IEnumerable<SelectionBonusManager.SelectionBonusCurrentInfo> selectionBonusInfo,
            out DeckCalc.BonusInfo bonusInfo, out List<PetitCalc.EffectivePetitBonusInfo> effectivePetitBonusInfo)
        {
            // 総発揮値を再計算
            Dictionary<String, PowerInfo> atkList;
            // The active skills depend on which cards are in main and sub, so they are recomputed
            // from the lists passed in.
            List<String> activeSkillIDs = this.GetActiveSkillIDs(mainIDs, subIDs);
            // Both shared calculators receive the current calc type before CalcTotal runs.
            this.currentDeckCalc.SetCalcType(this.calcType);
            this.currentPetitCalc.SetCalcType(this.calcType);

            // Besides the total, CalcTotal fills per-card powers, the bonus summary and the petit
            // bonus details, and the caller receives the last two.
            this.currentPower = this.currentDeckCalc.CalcTotal(
                mainIDs, subIDs, activeSkillIDs, petitCalc, out atkList, out bonusInfo, out effectivePetitBonusInfo);
            this.LblTotal.Content = this.currentPower.ToString();

            // The displayed base total is the sum of each card's BasePower. It is kept in
            // currentBasePower as well as shown.
            this.currentBasePower = atkList.Sum(p => p.Value.BasePower);
            this.LblTotalDisp.Content = this.currentBasePower.ToString();

            // 現在のぷちえっち総発揮値
            this.LblPopPetitTotalPower.Content = atkList.Sum(r => r.Value.PetitPower);

            // センバツボーナスの再計算
            SelectionBonusManager.SetAtkCurrentUseInfo(bonusInfo.SelectionBonusList);
            // The getter is called after the setter has received this deck's selection bonus list,
            // and its result goes back to the caller. The hunter mode uses the attack side of
            // SelectionBonusManager.
            selectionBonusInfo = SelectionBonusManager.GetAtkSelectionBonusInfo();

            // 共通部分の再計算
            this.RecalcCommon(mainIDs, subIDs, petitCalc, atkList, activeSkillIDs);
        }

        /// <summary>
        /// 現在編成中デッキを再計算。（ディフェンダー）
        /// </summary>
        private void ReCalcDef(List<String> mainIDs, List<String> subIDs, PetitCalc petitCalc,
            out IEnumerable<SelectionBonusManager.SelectionBonusCurrentInfo> selectionBonusInfo,
            out DeckCalc.BonusInfo bonusInfo, out List<PetitCalc.EffectivePetitBonusInfo> effectivePetitBonusInfo)
        {
            // 総発揮値を再計算
            Dictionary<String, PowerInfo> atkList;
            // This follows the same steps as the hunter variant, but the base total below is only
            // displayed and currentBasePower is left unchanged.
            List<String> activeSkillIDs = this.GetActiveSkillIDs(mainIDs, subIDs);
            this.currentDeckCalc.SetCalcType(this.calcType);
            this.currentPetitCalc.SetCalcType(this.calcType);

            this.currentPower = this.currentDeckCalc.CalcTotal(
                mainIDs, subIDs, activeSkillIDs, petitCalc, out atkList, out bonusInfo, out effectivePetitBonusInfo);
            this.LblTotal.Content = this.currentPower.ToString();

            this.LblTotalDisp.Content = atkList.Sum(p => p.Value.BasePower).ToString();

            // 現在のぷちえっち総発揮値
            this.LblPopPetitTotalPower.Content = atkList.Sum(r => r.Value.PetitPower);

            // センバツボーナスの再計算
            SelectionBonusManager.SetDefCurrentUseInfo(bonusInfo.SelectionBonusList);
            // The defender mode uses the defence side of SelectionBonusManager, which the other
            // three variants do not.
            selectionBonusInfo = SelectionBonusManager.GetDefSelectionBonusInfo();

            // 共通部分の再計算
            this.RecalcCommon(mainIDs, subIDs, petitCalc, atkList, activeSkillIDs);
        }

        /// <summary>
        /// 現在編成中デッキを再計算。（レイド）
        /// </summary>
        private void ReCalcRaid(List<String> mainIDs, List<String> subIDs, PetitCalc petitCalc,
            out IEnumerable<SelectionBonusManager.SelectionBonusCurrentInfo> selectionBonusInfo,
            out DeckCalc.BonusInfo bonusInfo, out List<PetitCalc.EffectivePetitBonusInfo> effectivePetitBonusInfo)
        {
            // 総発揮値を再計算
            Dictionary<String, PowerInfo> atkList;
            // Raid mode computes the deck total like the other modes, then adds one extra
            // calculation for each raid boss type.
            List<String> activeSkillIDs = this.GetActiveSkillIDs(mainIDs, subIDs);
            this.currentDeckCalc.SetCalcType(this.calcType);
            this.currentPetitCalc.SetCalcType(this.calcType);

            this.currentPower = this.currentDeckCalc.CalcTotal(
                mainIDs, subIDs, activeSkillIDs, petitCalc, out atkList, out bonusInfo, out effectivePetitBonusInfo);
            this.LblTotal.Content = this.currentPower.ToString();


            // The adjusted total depends on the boss type currently set on currentDeckCalc. House
            // bosses use GetEventTotalHouse and all others use GetEventTotal.
            int adjustPower = 0;
            if (this.currentDeckCalc.RaidBossType == DeckCalc.RaidBoss.House)
            {
                DeckCalc.GetEventTotalHouse(atkList, out adjustPower);
            }
            else
            {
                DeckCalc.GetEventTotal(atkList, out adjustPower);
            }
            // The label shows the adjusted value for the current boss type, not the base power.
            this.LblTotalDisp.Content = adjustPower.ToString();

            // 現在のぷちえっち総発揮値
            this.LblPopPetitTotalPower.Content = atkList.Sum(r => r.Value.PetitPower);

            // 各ボスの総発揮値を計算
            // ー通常時情報を計算
            Dictionary<String, PowerInfo> atkListWk = new Dictionary<String, PowerInfo>();
            // The per-boss totals use a separate DeckCalc, so switching its RaidBossType never
            // changes currentDeckCalc.
            DeckCalc deckCalc = new DeckCalc();

            int raidPowerNormal, raidPowerSweet, raidPowerCool, raidPowerPop;
            int normalAdjustPower;
            int sweetAdjustPower;
            int coolAdjustPower;
            int popAdjustPower;

            deckCalc.RaidBossType = DeckCalc.RaidBoss.Normal;
            // Each boss pass overwrites atkListWk and then rounds it through GetEventTotal.
            raidPowerNormal = deckCalc.CalcTotalEvent_Raid(mainIDs, subIDs, activeSkillIDs, petitCalc, out atkListWk);

            // いべぽ効果適応前の値(家以外)に丸める
            DeckCalc.GetEventTotal(atkListWk, out normalAdjustPower);
            // adjustPower is reused to hold the normal-boss adjusted value, which becomes the
            // baseline for the differences shown for the other bosses.
            adjustPower = normalAdjustPower;

            this.LblRaidBossPowerNormal.Content = raidPowerNormal;
            this.LblRaidBossDispNormal.Content = normalAdjustPower;

            deckCalc.RaidBossType = DeckCalc.RaidBoss.Sweet;
            raidPowerSweet = deckCalc.CalcTotalEvent_Raid(mainIDs, subIDs, activeSkillIDs, petitCalc, out atkListWk);
            DeckCalc.GetEventTotal(atkListWk, out sweetAdjustPower);

            // The format "+0;-0" signs the difference. For example, 105000 against a normal 100000
            // shows "105000(+5000)", and an equal value shows "(+0)".
            this.LblRaidBossPowerSweet.Content = raidPowerSweet + "(" + (raidPowerSweet - raidPowerNormal).ToString("+0;-0") + ")";
            // The adjusted label compares against the normal-boss adjusted value, not against the
            // current-boss value shown in LblTotalDisp.
            this.LblRaidBossDispSweet.Content = sweetAdjustPower + "(" + (sweetAdjustPower - adjustPower).ToString("+0;-0") + ")";

            // The closed info panel shows only the raw Sweet-boss power, without the difference.
            this.LblClosedRaidBossInfoSweet.Content = raidPowerSweet;

            // The Cool boss repeats the Sweet pattern with the same baselines.
            deckCalc.RaidBossType = DeckCalc.RaidBoss.Cool;
            raidPowerCool = deckCalc.CalcTotalEvent_Raid(mainIDs, subIDs, activeSkillIDs, petitCalc, out atkListWk);
            DeckCalc.GetEventTotal(atkListWk, out coolAdjustPower);

            this.LblRaidBossPowerCool.Content = raidPowerCool + "(" + (raidPowerCool - raidPowerNormal).ToString("+0;-0") + ")";
            this.LblRaidBossDispCool.Content = coolAdjustPower + "(" + (coolAdjustPower - adjustPower).ToString("+0;-0") + ")";

            this.LblClosedRaidBossInfoCool.Content = raidPowerCool;

            // The Pop boss repeats the Sweet pattern with the same baselines.
            deckCalc.RaidBossType = DeckCalc.RaidBoss.Pop;
            raidPowerPop = deckCalc.CalcTotalEvent_Raid(mainIDs, subIDs, activeSkillIDs, petitCalc, out atkListWk);
            DeckCalc.GetEventTotal(atkListWk, out popAdjustPower);

            this.LblRaidBossPowerPop.Content = raidPowerPop + "(" + (raidPowerPop - raidPowerNormal).ToString("+0;-0") + ")";
            this.LblRaidBossDispPop.Content = popAdjustPower + "(" + (popAdjustPower - adjustPower).ToString("+0;-0") + ")";

            this.LblClosedRaidBossInfoPop.Content = raidPowerPop;


            // センバツボーナスの再計算
            SelectionBonusManager.SetAtkCurrentUseInfo(bonusInfo.SelectionBonusList);
            // Raid uses the attack side of SelectionBonusManager.
            selectionBonusInfo = SelectionBonusManager.GetAtkSelectionBonusInfo();

            // 共通部分の再計算
            this.RecalcCommon(mainIDs, subIDs, petitCalc, atkList, activeSkillIDs);
        }

        /// <summary>
        /// 現在編成中デッキを再計算。（攻援）
        /// </summary>
        private void ReCalcAtk(List<String> mainIDs, List<String> subIDs, PetitCalc petitCalc,
            out IEnumerable<SelectionBonusManager.SelectionBonusCurrentInfo> selectionBonusInfo,
            out DeckCalc.BonusInfo bonusInfo, out List<PetitCalc.EffectivePetitBonusInfo> effectivePetitBonusInfo)
        {
            // 総発揮値を再計算
            Dictionary<String, PowerInfo> powerList;
            // The attack variant follows the same steps as the hunter variant, under different
            // local names.
            List<String> skillIDs = this.GetActiveSkillIDs(mainIDs, subIDs);
            this.currentDeckCalc.SetCalcType(this.calcType);
            this.currentPetitCalc.SetCalcType(this.calcType);

            this.currentPower = this.currentDeckCalc.CalcTotal(
                mainIDs, subIDs, skillIDs, petitCalc, out powerList, out bonusInfo, out effectivePetitBonusInfo);
            this.LblTotal.Content = this.currentPower.ToString();

            this.currentBasePower = powerList.Sum(p => p.Value.BasePower);
            this.LblTotalDisp.Content = this.currentBasePower.ToString();

            // 現在のぷちえっち総発揮値
            this.LblPopPetitTotalPower.Content = powerList.Sum(r => r.Value.PetitPower);

            // センバツボーナスの再計算
            SelectionBonusManager.SetAtkCurrentUseInfo(bonusInfo.SelectionBonusList);
            selectionBonusInfo = SelectionBonusManager.GetAtkSelectionBonusInfo();

            // 共通部分の再計算
            this.RecalcCommon(mainIDs, subIDs, petitCalc, powerList, skillIDs);
        }

        /// <summary>
        /// コスト情報の表示を設定。
        /// </summary>
        private void SetCostInfo()
        {
            // Raw cost is the sum of the cost column over every main and sub selection row.
            int totalCost = this.dsMainSelect.Card.Sum(r => r.コスト) + this.dsSubSelect.Card.Sum(r => r.コスト);

            int backupCost = totalCost;
            int downCost = 0;
            // costDown is a percentage. The reduction is applied only when it is positive.
            double costDown = this.currentPetitCalc.GetCostDown();
            if (costDown > 0)
            {
                // The reduction is rounded up. For example, 203 at 5% gives 10.15, which becomes
                // 11, so the total is 192.
                downCost = (int)Math.Ceiling(totalCost * costDown / 100d);
            }
            totalCost -= downCost;

            this.currentCost = totalCost;
            // The remaining cost goes negative when the deck is over its limit.
            int remainCost = this.costMax - this.currentCost;

            this.LblRemainCost.Content = remainCost.ToString();

            // コストバー表示設定
            int barWidth = this.currentCost * CostBarWidth / this.costMax;
            // The bar width is the cost's share of the full width, multiplied before dividing to
            // keep integer precision. At or above the limit it is clamped to the full width, so it
            // never grows past its frame.
            if (barWidth >= CostBarWidth)
            {
                barWidth = CostBarWidth;
                // 最大の場合バーの枠線を調整。（途中でとまる用）
                this.BdrCostBar.BorderThickness = new Thickness(1);
            }
            else
            {
                // Below full width, the right border is dropped so the bar looks like it stops
                // partway.
                this.BdrCostBar.BorderThickness = new Thickness(1, 1, 0, 1);
            }

            this.BdrCostBar.Width = barWidth;

            // 色設定
            if (this.currentCost > this.costMax)
            {
                // Over the limit, both labels use the over colour, and the cost-down and
                // low-remaining colours are not applied.
                this.LblTotalCost.Foreground = this.FindResource("OverForeground") as SolidColorBrush;
                this.LblRemainCost.Foreground = this.FindResource("OverForeground") as SolidColorBrush;
            }
            else
            {
                // A positive cost reduction marks the total cost label with its own colour.
                if (costDown > 0)
                {
                    this.LblTotalCost.Foreground = this.FindResource("DownForeground") as SolidColorBrush;
                }
                else
                {
                    this.LblTotalCost.Foreground = this.FindResource("DefaultForeground") as SolidColorBrush;
                }

                // A remaining cost of 0 to 9 is shown in the warning colour.
                if (remainCost < 10)
                {
                    this.LblRemainCost.Foreground = this.FindResource("WarnForeground") as SolidColorBrush;
                }
                else
                {
                    this.LblRemainCost.Foreground = this.FindResource("DefaultForeground") as SolidColorBrush;
                }
            }

            this.LblTotalCost.Content = totalCost;

            // The tooltip shows the raw cost, the reduction and the final cost on separate lines.
            this.LblTotalCost.ToolTip = "コスト:" + backupCost.ToString() + "\nコストDown:" + downCost.ToString() + "\n総コスト:" + totalCost.ToString();

            this.LblMaxCost.Content = "/" + this.costMax.ToString();
        }

        /// <summary>
        /// 現在のボーナス状況を表示。
        /// </summary>
        private void SetBonusLabel(DeckCalc.BonusInfo bonusInfo)
        {
            // センバツ値ボーナス
            this.LblTotalSelectionBonus.Content = bonusInfo.Selection.ToString();

            // The selection bonus values are joined with "+", and the trailing "+" is removed. For
            // example, 10 and 5 give "10+5", and an empty list gives an empty string.
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<String, int> row in bonusInfo.SelectionList)
            {
                sb.Append(row.Value.ToString());
                sb.Append("+");
            }
            if (sb.Length > 0) sb.Length--;

            this.LblSelectionBonus.Content = sb.ToString();

            // Sweet
            double bonusSweet = bonusInfo.Role + bonusInfo.Items["Sweet"] + (bonusInfo.AttributeTarget == "Sweet" ? bonusInfo.Attribute : 0);
            // The Sweet bonus is Role plus the Sweet item bonus, plus Attribute only when
            // AttributeTarget is "Sweet". For example, Role 10, item 5 and Attribute 20 targeting
            // Sweet give 35, while the same data gives 15 for Cool.
            double currentSweet = 0;
            double currentSweetDown = 0;
            double currentSweetSub = 0;

            // Up, down and sub skill totals for Sweet come from the active skills in bonusInfo.
            GetSkillBonusPower(bonusInfo, "Sweet", out currentSweet, out currentSweetDown, out currentSweetSub);
            var bonusSweetSkill = bonusSweet + currentSweet;

            // The skill-inclusive total is added in parentheses only when an up skill applies. For
            // example, 35 with a 20 skill shows "S:35(55)".
            this.LblBonusSweet.Content = "S:" + bonusSweet.ToString() + (currentSweet > 0 ? "(" + bonusSweetSkill.ToString() + ")" : string.Empty);
            this.LblBonusSweet.ToolTip = "Sweetボーナス"
                + "\r\n属性・備品・役職ボーナス: " + bonusSweet.ToString() + "%Up"
                + "\r\n" + (currentSweet > 0 ? "声援ボーナス: " + currentSweet.ToString() + "%Up" + "\r\n" : string.Empty)
                + "Total: " + bonusSweetSkill.ToString() + "%UP";

            // Each bar is 0.2 px per percent and capped at 20 px. For example, 50 gives 10 px, and
            // anything over 100 stays at 20 px.
            this.LblSkillCurrentSweetUp.Content = currentSweet;
            this.LblSkillCurrentSweetDown.Content = currentSweetDown;
            this.BarSkillCurrentSweetUp.Height = currentSweet > 100 ? 20 : currentSweet * 0.2;
            this.BarSkillCurrentSweetDown.Height = currentSweetDown > 100 ? 20 : currentSweetDown * 0.2;

            this.LblSkillCurrentSubSweetUp.Content = currentSweetSub;
            this.BarSkillCurrentSubSweetUp.Height = currentSweetSub > 100 ? 20 : currentSweetSub * 0.2;


            // Cool
            double bonusCool = bonusInfo.Role + bonusInfo.Items["Cool"] + (bonusInfo.AttributeTarget == "Cool" ? bonusInfo.Attribute : 0);
            // Cool repeats the Sweet calculation with the Cool item bonus and attribute target.
            double currentCool = 0;
            double currentCoolDown = 0;
            double currentCoolSub = 0;

            GetSkillBonusPower(bonusInfo, "Cool", out currentCool, out currentCoolDown, out currentCoolSub);
            var bonusCoolSkill = bonusCool + currentCool;

            this.LblBonusCool.Content = "C:" + bonusCool.ToString() + (currentCool > 0 ? "(" + bonusCoolSkill.ToString() + ")" : string.Empty);
            this.LblBonusCool.ToolTip = "Coolボーナス"
                + "\r\n属性・備品・役職ボーナス: " + bonusCool.ToString() + "%Up"
                + "\r\n" + (currentCool > 0 ? "声援ボーナス: " + currentCool.ToString() + "%Up" + "\r\n" : string.Empty)
                + "Total: " + bonusCoolSkill.ToString() + "%Up";

            this.LblSkillCurrentCoolUp.Content = currentCool;
            this.LblSkillCurrentCoolDown.Content = currentCoolDown;
            this.BarSkillCurrentCoolUp.Height = currentCool > 100 ? 20 : currentCool * 0.2;
            this.BarSkillCurrentCoolDown.Height = currentCoolDown > 100 ? 20 : currentCoolDown * 0.2;

            this.LblSkillCurrentSubCoolUp.Content = currentCoolSub;
            this.BarSkillCurrentSubCoolUp.Height = currentCoolSub > 100 ? 20 : currentCoolSub * 0.2;


            // Pop
            double bonusPop = bonusInfo.Role + bonusInfo.Items["Pop"] + (bonusInfo.AttributeTarget == "Pop" ? bonusInfo.Attribute : 0);
            // Pop repeats the Sweet calculation with the Pop item bonus and attribute target.
            double currentPop = 0;
            double currentPopDown = 0;
            double currentPopSub = 0;

            GetSkillBonusPower(bonusInfo, "Pop", out currentPop, out currentPopDown, out currentPopSub);
            var bonusPopSkill = bonusPop + currentPop;

            this.LblBonusPop.Content = "P:" + bonusPop.ToString() + (currentPop > 0 ? "(" + bonusPopSkill.ToString() + ")" : string.Empty);
            this.LblBonusPop.ToolTip = "Popボーナス"
                + "\r\n属性・備品・役職ボーナス: " + bonusPop.ToString() + "%Up"
                + "\r\n" + (currentPop > 0 ? "声援ボーナス: " + currentPop.ToString() + "%Up" + "\r\n" : string.Empty)
                + "Total: " + bonusPopSkill.ToString() + "%Up";

            this.LblSkillCurrentPopUp.Content = currentPop;
            this.LblSkillCurrentPopDown.Content = currentPopDown;
            this.BarSkillCurrentPopUp.Height = currentPop > 100 ? 20 : currentPop * 0.2;
            this.BarSkillCurrentPopDown.Height = currentPopDown > 100 ? 20 : currentPopDown * 0.2;

            this.LblSkillCurrentSubPopUp.Content = currentPopSub;
            this.BarSkillCurrentSubPopUp.Height = currentPopSub > 100 ? 20 : currentPopSub * 0.2;
        }

        /// <summary>
        /// ぷちボーナスの状況を表示。
        /// </summary>
        private void SetPetitBonusLabel(List<SelectionPetitBonusInfo> bonusInfo)
        {
            // "守" is used for the defence calc type and "攻" for every other type. The attribute
            // keys are upper-cased to "SWEET", "COOL" and "POP" before matching.
            String typeName = (this.calcType == CalcType.守援 ? "守" : "攻");

            // 属性
            SetPetitBonusLabel(this.LblPetitBonusSweet, new HashSet<String>() { "Sweet".ToUpper(), typeName}, bonusInfo);
            SetPetitBonusLabel(this.LblPetitBonusCool, new HashSet<String>() { "Cool".ToUpper(), typeName }, bonusInfo);
            SetPetitBonusLabel(this.LblPetitBonusPop, new HashSet<String>() { "Pop".ToUpper(), typeName }, bonusInfo);

            // 学年
            SetPetitBonusLabel(this.LblPetitBonusG1, new HashSet<String>() { "1年", typeName }, bonusInfo);
            // Grade labels are matched on the grade name together with the same attack or defence
            // marker.
            SetPetitBonusLabel(this.LblPetitBonusG2, new HashSet<String>() { "2年", typeName }, bonusInfo);
            SetPetitBonusLabel(this.LblPetitBonusG3, new HashSet<String>() { "3年", typeName }, bonusInfo);
        }

        /// <summary>
        /// A row is summed only when its BonusName contains every string in the set as a substring.
        /// For example, a name containing both "SWEET" and "攻" counts for the Sweet attack label.
        /// An empty list gives 0.
        /// </summary>
        private static void SetPetitBonusLabel(Label label, HashSet<String> bonusName, List<SelectionPetitBonusInfo> bonusInfo)
        {
            double ret = bonusInfo.Where(r => bonusName.All(b => r.BonusName.Contains(b)))
                .Sum(r => r.BonusPower);

            label.Content = ret;
        }

        /// <summary>
        /// コレ化時のスキルの発揮の情報を取得。
        /// </summary>
        private static void GetSkillBonusPower(DeckCalc.BonusInfo bonusInfo, String attr, out double bonusSkill,
            out double bonusSkillDown, out double bonusSkillSub)
        {
            // All three totals start at zero, so a deck with no qualifying skill shows 0.
            bonusSkill = 0;
            bonusSkillDown = 0;
            bonusSkillSub = 0;

            foreach (DeckCalc.ActiveSkill skill in bonusInfo.Skills)
            {
                // Null, inactive, own and same skills are skipped. The remaining skills count only
                // if they are IsAll or their Attr contains the attribute.
                if (skill == null) continue;
                if (!skill.IsActive) continue;
                if (skill.IsOwn) continue;
                if (skill.IsSame) continue;
                if (!skill.IsAll && !skill.Attr.Contains(attr)) continue;

                // A main-effect skill adds its Power to the up or down total. An up skill with
                // IsAddSub also adds its SubPower to the sub total.
                if (!skill.IsSub)
                {
                    // メイン効果のスキル
                    if (skill.IsUp)
                    {
                        bonusSkill += skill.Power;
                        if (skill.IsAddSub) bonusSkillSub += skill.SubPower;
                    }
                    else
                    {
                        bonusSkillDown += skill.Power;
                    }

                }
                else
                {
                    // サブ効果のスキル（ダウン情報はみない）
                    if (skill.IsUp)
                    {
                        // A sub-effect skill counts only when it raises power. For example, a sub
                        // up of 10 plus a main up of 20 with a SubPower of 5 gives a sub total of
                        // 15.
                        bonusSkillSub += skill.Power;
                    }
                }
            }
        }

        /// <summary>
        /// サブ人数表示の設定。
        /// </summary>
        private void SetSubInfo(Int32 count)
        {
            // The label shows the count passed in, but the over-limit check uses the row count of
            // dsSubSelect compared with CalcCommon.SubMax.
            this.LblSubInfo.Content = count.ToString();
            if (this.dsSubSelect.Card.Count > CalcCommon.SubMax)
            {
                this.LblSubInfo.Foreground = this.FindResource("OverForeground") as Brush;
                this.BdrSubCount.Visibility = Visibility.Visible;
            }
            else
            {

                this.LblSubInfo.Foreground = this.FindResource("DefaultForeground") as Brush;
                // Hidden keeps the border's layout space, unlike Collapsed.
                this.BdrSubCount.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// ぷちボーナス一覧を表示。
        /// </summary>
        private void SetPopPetitBonusList(List<SelectionPetitBonusInfo> bonusInfo)
        {
            // The list is bound directly as ItemsSource.
            this.LstPopPetitBonus.ItemsSource = bonusInfo;
        }

        /// <summary>
        /// ぷち子効果達成情報から、リスト情報を作成する。
        /// </summary>
        private static List<SelectionPetitBonusInfo> GetPetitBonusInfo(List<PetitCalc.EffectivePetitBonusInfo> effectivePetitBonusInfo)
        {
            // The effective petit bonuses are grouped by BonusName into one row per name, in order
            // of first appearance.
            List<SelectionPetitBonusInfo> ret = new List<SelectionPetitBonusInfo>();

            // Each key pairs the petit girl's name with the bonus name, so that a girl's rate is
            // counted once per bonus.
            HashSet<String> appearedGirls = new HashSet<string>();

            double addedAllPetitGirlBonusPower = 0;
            foreach (PetitCalc.EffectivePetitBonusInfo row in effectivePetitBonusInfo)
            {
                // スルー項目
                String bonusName = row.BonusName;
                // Rows without a bonus name are ignored entirely.
                if (String.IsNullOrEmpty(bonusName)) continue;

                addedAllPetitGirlBonusPower += row.Power;

                // ぷち子単位のスルー項目
                String girlKey = row.PetitGirlName + "/" + row.BonusName;
                // BonusPower is added only the first time a girl and bonus pair appears, while
                // Power is rounded up and added for every row. For example, two rows for the same
                // girl and bonus with rate 5 and powers 10.2 and 3.1 give BonusPower 5 and Power
                // 11 + 4 = 15. The lookup after this branch always finds a row, because the branch
                // or an earlier row with the same name created one.
                if (!appearedGirls.Contains(girlKey))
                {
                    appearedGirls.Add(girlKey);

                    // 既に存在しているならそれに倍率を足す
                    // 存在していないなら新規に登録
                    SelectionPetitBonusInfo beforeRow = ret.FirstOrDefault(b => b.BonusName == bonusName);
                    if (beforeRow != null)
                    {
                        beforeRow.BonusPower += row.BonusPower;
                    }
                    else
                    {
                        ret.Add(new SelectionPetitBonusInfo()
                        {
                            BonusName = bonusName,
                            BonusPower = row.BonusPower,
                        });
                    }
                }

                // 既に存在しているならそれに値を足す
                // 存在していないなら新規に登録
                ret.FirstOrDefault(b => b.BonusName == bonusName).Power += (Int32)Math.Ceiling(row.Power);
            }

            // Each name appears in the result once, with the summed rates of distinct girls and
            // the summed rounded-up powers.
            return ret;
        }
    }
}
