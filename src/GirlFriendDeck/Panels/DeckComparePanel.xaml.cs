/*
 * Shows a saved deck next to the current one so the two can be compared, recalculating its power
 * under the chosen calculation type. Setting CalcType refills the deck list for that type and
 * restyles the total label and grid columns. Choosing a deck loads its main and sub card IDs into
 * new card tables, runs the deck calculation over them and binds the results to the two grids. The
 * last loaded deck's cost is kept so the power-per-cost label can be worked out.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using GirlFriendDeck.DataSets;
using GirlFriendDeck.Utilities;

namespace GirlFriendDeck.Panels
{
    /// <summary>
    /// DeckComparePanel.xaml の相互作用ロジック
    /// </summary>
    public partial class DeckComparePanel : UserControl
    {
        private CalcType calcType;

        public CalcType CalcType
        {
            get { return calcType; }
            // The calculator must get the new type before Show runs, because resetting the deck
            // list can fire SelectionChanged and reload a deck with it.
            set
            {
                this.calcType = value;
                this.currentDeckCalc.SetCalcType(value);
                Show();
            }
        }

        private DeckCalc currentDeckCalc = new DeckCalc();
        /// <summary>
        /// Taken once when the panel is built and then passed to every CalcTotal call.
        /// </summary>
        private PetitCalc currentPetitCalc = PetitCalc.CurrentPetitCalc;
        /// <summary>
        /// Cost of the last loaded deck; zero until a deck has been loaded.
        /// </summary>
        private int currentCost;

        public DeckComparePanel()
        {
            InitializeComponent();
        }

        private void Show()
        {
            this.CmbCmpDeck.DisplayMemberPath = "Name";
            this.CmbCmpDeck.SelectedValuePath = "Number";
            this.CmbCmpDeck.ItemsSource = DeckManager.GetDeckInfoList(this.calcType.ToString());
            // Choosing index 0 on the new list can raise SelectionChanged, which loads the first
            // deck of this type.
            this.CmbCmpDeck.SelectedIndex = 0;
            switch (this.CalcType)
            {
                case CalcType.攻援:
                    this.LblCmpTotal.Foreground = this.FindResource("AtkForeground") as Brush;
                    break;
                case CalcType.守援:
                    this.LblCmpTotal.Foreground = this.FindResource("DefForeground") as Brush;
                    break;
                case CalcType.レイド:
                    this.LblCmpTotal.Foreground = this.FindResource("EventForeground") as Brush;
                    break;
                case CalcType.ハンターズ:
                    this.LblCmpTotal.Foreground = this.FindResource("EventForeground") as Brush;
                    break;
            }

            DataGridColumnManager.SetDataGridColumn(this.DgCmpDeckMain, "DgDeckMain", this.calcType);
            DataGridColumnManager.SetDataGridColumn(this.DgCmpDeckSub, "DgDeckSub", this.calcType);
        }

        private void CmbCmpDeck_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing the list or deselecting leaves AddedItems empty, so nothing is loaded.
            if (e.AddedItems != null && e.AddedItems.Count > 0)
            {
                var row = (DsDeckInfo.DeckInfoRow)e.AddedItems[0];
                int deckNumber = row.Number;
                LoadCmpDeckNumber(this.CalcType, deckNumber);
            }
        }

        private void ReCalcCmp(DsSelectCard dsCmpMain, DsSelectCard dsCmpSub)
        {
            List<String> main = dsCmpMain.Card.Select(r => r.ID).ToList();
            List<String> sub = dsCmpSub.Card.Select(r => r.ID).ToList();
            // Only the first main card is passed as leader; an empty main deck gives an empty
            // leader list.
            List<String> leader = main.Take(1).ToList();
            Dictionary<String, PowerInfo> powerInfoDic = new Dictionary<string, PowerInfo>();
            // Fills powerInfoDic with per-card power keyed by card ID; the rows below read it by
            // indexer, so an ID absent from it throws KeyNotFoundException.
            var total = this.currentDeckCalc.CalcTotal(main, sub, leader, this.currentPetitCalc, out powerInfoDic);

            this.LblCmpTotal.Content = total.ToString();
            // A cost of zero shows 0 instead of dividing.
            if (this.currentCost > 0)
                this.LblCmpCostPer.Content = total / this.currentCost;
            else
                this.LblCmpCostPer.Content = 0;

            foreach (var row in dsCmpMain.Card)
            {
                row.発揮値 = powerInfoDic[row.ID].Power;
                row.センバツ値 = powerInfoDic[row.ID].SelectionPower;
                row.ぷち効果 = powerInfoDic[row.ID].PetitPower;
                row.選抜コスパ = row.センバツ値 / row.コスト;
                row.スキル効果 = powerInfoDic[row.ID].SkillPower;
            }
            foreach (var row in dsCmpSub.Card)
            {
                row.発揮値 = powerInfoDic[row.ID].Power;
                row.センバツ値 = powerInfoDic[row.ID].SelectionPower;
                row.ぷち効果 = powerInfoDic[row.ID].PetitPower;
                row.選抜コスパ = row.センバツ値 / row.コスト;
                row.スキル効果 = powerInfoDic[row.ID].SkillPower;
            }
            // Per-card skill gain is computed only while the "スキル発揮" column is visible.
            if (this.DgCmpDeckMain.Columns.FirstOrDefault(c => c.Header as string == "スキル発揮").Visibility == Visibility.Visible)
            {
                var dicNoUseSkill = new Dictionary<String, PowerInfo>();
                // Baseline total with an empty third list, meaning no card's skill is applied.
                var coTotal = this.currentDeckCalc.CalcTotal(main, sub, new List<string>(), this.currentPetitCalc, out dicNoUseSkill);

                foreach (var row in dsCmpSub.Card)
                {
                    var targetSubId = row.ID;
                    var calc = 0;

                    Dictionary<String, PowerInfo> dicUseSkillEachSub;

                    calc = this.currentDeckCalc.CalcTotal(main, sub,
                                                          new List<string>() { targetSubId },
                                                          this.currentPetitCalc,
                                                          out dicUseSkillEachSub);

                    // The gain is this card's total minus the baseline; for example 1150 against a
                    // baseline of 1000 stores 150.
                    row.スキル発揮 = calc - coTotal;
                }
            }

        }

        private void LoadCmpDeckNumber(CalcType calc,
                                       int loadNumber)
        {
            List<String> main;
            List<String> sub;

            // Fills main and sub with the saved card IDs and returns the saved deck row, whose
            // cost and power are used below.
            var row = DeckManager.LoadDeck(calc.ToString(), loadNumber, out main, out sub);

            var dsCmpMain = new DsSelectCard();
            var dsCmpSub = new DsSelectCard();

            foreach (var id in main)
            {
                // Each ID is added as a row of a fresh table, so earlier comparison rows never
                // carry over.
                CardUtility.Select.AddSelect(calc, id, dsCmpMain);
            }
            foreach (var id in sub)
            {
                CardUtility.Select.AddSelect(calc, id, dsCmpSub);
            }

            // Computed values must be written to the rows before the tables are bound to the
            // grids.
            this.ReCalcCmp(dsCmpMain, dsCmpSub);

            DataGridUtility.SetDataGrid(this.DgCmpDeckMain, dsCmpMain.Card.AsDataView());
            DataGridUtility.SetDataGrid(this.DgCmpDeckSub, dsCmpSub.Card.AsDataView());
            this.LblCmpCost.Content = row.Cost;
            this.currentCost = row.Cost;
            // The saved power then replaces the total and cost-per values shown by ReCalcCmp.
            this.LblCmpTotal.Content = row.Power;
            if (row.Cost > 0)
                this.LblCmpCostPer.Content = row.Power / row.Cost;
            else
                this.LblCmpCostPer.Content = 0;
        }

        private void DataGridSorting(object sender, DataGridSortingEventArgs e)
        {
            // Sorting is handled by the shared grid helper.
            DataGridUtility.DataGridSorting(sender, e);
        }
    }
}
