/*
 * Filters the deck card table from the search popup's controls, recalculates the deck for the
 * current calculation type, and refreshes the bonus lists and labels that depend on that result.
 * Card rows for display and deck tables are built here too, and card images are loaded in the
 * background and then copied into every row that shows the same card ID. The isEvent flag is
 * shared by all the search handlers: while it is false, control changes made by code do not
 * trigger SearchDeck. Recalculation also depends on isReCalc and on which tab is showing, and it
 * records a pending recalculation in CommonData.NeedReCalc when it has to wait.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Data;
using System.Threading.Tasks;
using GirlFriendDeck.Controls;
using GirlFriendDeck.Utilities;

namespace GirlFriendDeck
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : GFMainWindow
    {
        /// <summary>
        /// 全て選択をクリアする。
        /// </summary>
        private void SeachDeckClearAll()
        {
            // Turned off so that clearing each control below does not fire the change handlers and
            // run a search once per control; one search runs at the end instead.
            this.isEvent = false;
            this.TxtPopSearchDeckName.Text = string.Empty;

            // Setting SelectedItem to null clears the bonus list's selection, so SearchDeck then
            // skips the bonus filter.
            this.LstPopSearchDeckBonus.SelectedItem = null;

            this.TxtPopSearchDeckAtkUp.Text = string.Empty;
            this.TxtPopSearchDeckAtkDown.Text = string.Empty;
            this.TxtPopSearchDeckCostDown.Text = string.Empty;
            this.TxtPopSearchDeckCostUp.Text = string.Empty;
            this.TxtPopSearchDeckDefDown.Text = string.Empty;
            this.TxtPopSearchDeckDefUp.Text = string.Empty;

            // An empty SelectedValue is what SearchDeck treats as "no filter" for these three
            // combo boxes.
            this.CmbPopSearchDeckAttr.SelectedValue = string.Empty;
            this.CmbPopSearchDeckClub.SelectedValue = string.Empty;
            this.CmbPopSearchDeckGrade.SelectedValue = string.Empty;

            // Turned back on before the final search so that later user edits trigger searches
            // again.
            this.isEvent = true;

            this.SearchDeck();
        }

        /// <summary>
        /// テキストボックスのイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TxtPopSearchDeck_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Skipped while isEvent is false, that is, while clearing or recalculation is changing
            // controls from code.
            if (this.isEvent)
            {
                this.TBtnSelectAllDeck.IsChecked = true;
                this.SearchDeck();
            }
        }

        /// <summary>
        /// Builds one deferred LINQ query over the first table of dsDeckCard and adds a Where
        /// clause for each criterion that is set. The criteria combine with AND, and the result is
        /// sorted and bound to DgDeckCards as a DataView. An empty criterion adds nothing, so with
        /// every control cleared the grid shows all rows.
        /// </summary>
        private void SearchDeck()
        {
            var query = this.dsDeckCard.Tables[0].AsEnumerable();

            // The rules for matching the name text belong to SearchUtility.SearchText, which
            // returns the narrowed query.
            query = SearchUtility.SearchText(this.TxtPopSearchDeckName.Text, query);

            // The bonus filter keeps a row if any of its twelve bonus columns (six attack, six
            // defense) names a selected bonus. For example, with A and B selected, a card whose
            // 守選抜ボーナス3 is B is kept.
            if (this.LstPopSearchDeckBonus.SelectedItems != null && this.LstPopSearchDeckBonus.SelectedItems.Count > 0)
            {
                var items = this.LstPopSearchDeckBonus.SelectedItems
                                .OfType<SelectionBonusManager.SelectionBonusCurrentInfo>()
                                .ToList();
                // A set gives fast lookups for the twelve checks made on each row and ignores
                // duplicate names.
                var bonusList = new HashSet<string>();
                items.ForEach(b =>
                {
                    bonusList.Add(b.Name);
                });

                query = query.Where(r =>
                        bonusList.Contains(r["攻選抜ボーナス1"] as string)
                     || bonusList.Contains(r["攻選抜ボーナス2"] as string)
                     || bonusList.Contains(r["攻選抜ボーナス3"] as string)
                     || bonusList.Contains(r["攻選抜ボーナス4"] as string)
                     || bonusList.Contains(r["攻選抜ボーナス5"] as string)
                     || bonusList.Contains(r["攻選抜ボーナス6"] as string)
                     || bonusList.Contains(r["守選抜ボーナス1"] as string)
                     || bonusList.Contains(r["守選抜ボーナス2"] as string)
                     || bonusList.Contains(r["守選抜ボーナス3"] as string)
                     || bonusList.Contains(r["守選抜ボーナス4"] as string)
                     || bonusList.Contains(r["守選抜ボーナス5"] as string)
                     || bonusList.Contains(r["守選抜ボーナス6"] as string)
                     );
            }

            // Lower bounds: each box that holds an integer adds a ">=" filter on its column. Text
            // that does not parse is ignored rather than reported. For example, "10" in the cost
            // box keeps rows whose コスト is at least 10.
            var values = new[]
            {
                new { t = this.TxtPopSearchDeckCostUp, col = "コスト" },
                new { t = this.TxtPopSearchDeckAtkUp, col = "攻援" },
                new { t = this.TxtPopSearchDeckDefUp, col = "守援" }
            };
            foreach (var v in values)
            {
                if (!string.IsNullOrEmpty(v.t.Text))
                {
                    int num = 0;
                    if (int.TryParse(v.t.Text, out num))
                    {
                        // v and num are declared inside the loop, so each deferred lambda keeps
                        // its own column and bound. A null or DBNull cell becomes a null int?, the
                        // comparison is false, and the row is dropped.
                        query = query.Where(r => (r[v.col] as int?) >= num);
                    }
                }
            }
            // The anonymous type has the same shape, so the variable can be reused. These boxes
            // add "<=" upper bounds. Together with the boxes above they form an inclusive range:
            // cost boxes of 10 and 20 keep costs 10 through 20.
            values = new[]
            {
                new { t = this.TxtPopSearchDeckCostDown, col = "コスト" },
                new { t = this.TxtPopSearchDeckAtkDown, col = "攻援" },
                new { t = this.TxtPopSearchDeckDefDown, col = "守援" }
            };
            foreach (var v in values)
            {
                if (!string.IsNullOrEmpty(v.t.Text))
                {
                    int num = 0;
                    if (int.TryParse(v.t.Text, out num))
                    {
                        query = query.Where(r => (r[v.col] as int?) <= num);
                    }
                }
            }

            // Attribute, grade and club filters use exact string equality. The lambda reads the
            // combo box's SelectedValue when the query is evaluated, not when the filter is added
            // here.
            if (!string.IsNullOrEmpty(this.CmbPopSearchDeckAttr.SelectedValue as string))
            {
                query = query.Where(r => (r["属性"] as string) == (this.CmbPopSearchDeckAttr.SelectedValue as string));
            }
            if (!string.IsNullOrEmpty(this.CmbPopSearchDeckGrade.SelectedValue as string))
            {
                query = query.Where(r => (r["学年"] as string) == (this.CmbPopSearchDeckGrade.SelectedValue as string));
            }
            if (!string.IsNullOrEmpty(this.CmbPopSearchDeckClub.SelectedValue as string))
            {
                query = query.Where(r => (r["部活"] as string) == (this.CmbPopSearchDeckClub.SelectedValue as string));
            }

            // Sorting on the 表示順 column keeps results in the table's display order whichever
            // filters are applied.
            var displayIndexColumn = this.dsDeckCard.DeckCard.表示順Column;

            DataGridUtility.SetDataGrid(this.DgDeckCards, query.OrderBy(r => r[displayIndexColumn]).AsDataView());
        }

        /// <summary>
        /// Same guard as the text handler, so rebuilding the bonus list's ItemsSource during
        /// recalculation does not trigger a search.
        /// </summary>
        private void LstPopSearchDeckBonus_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.isEvent)
            {
                this.TBtnSelectAllDeck.IsChecked = true;
                this.SearchDeck();
            }
        }

        private void BtnPopSearchDeckClearAll_Click(object sender, RoutedEventArgs e)
        {
            this.SeachDeckClearAll();
        }

        /// <summary>
        /// If a bonus was selected, clearing it raises SelectionChanged, and the handler above
        /// reruns the search.
        /// </summary>
        private void BtnPopSearchDeckClearBonus_Click(object sender, RoutedEventArgs e)
        {
            this.LstPopSearchDeckBonus.SelectedItem = null;
        }

        private void CmbPopSearchDeck_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.isEvent)
            {
                this.TBtnSelectAllDeck.IsChecked = true;
                this.SearchDeck();
            }
        }

        /// <summary>
        /// 画像を読み込む
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static Task<ImageSource> LoadImage(string fileName)
        {
            // Runs the small-image load on the thread pool so that callers can await it without
            // blocking the UI thread.
            return Task.Run(() => ImageManager.LoadSmallImage(fileName));
        }

        /// <summary>
        /// DispCardに行を作成する
        /// </summary>
        /// <param name="cardRow"></param>
        public void CreateDispCardRow(DataSets.DsCards.CardsRow cardRow)
        {
            // CardUtility builds the display row and passes it to this callback. The callback
            // queues the image load at Background priority on the dispatcher, so row creation
            // returns without waiting for images. The row's ID is passed to the queued action as
            // its argument.
            CardUtility.Disp.CreateDispCardRow(this.dsDispCard, cardRow, dispRow =>
            {
                this.Dispatcher.BeginInvoke(new Action<string>(async id =>
                {
                    try
                    {
                        // A card ID missing from CardsList is skipped, and its rows get no image.
                        if (GirlFriendDeckCommon.CardsList.ContainsKey(id))
                        {
                            var card = GirlFriendDeckCommon.CardsList[id];
                            var iDispRow = this.dsDispCard.DispCard.FirstOrDefault(r2 => r2.ID == id);

                            // The lambda runs on the dispatcher, so the code after this await
                            // resumes on the UI thread. That is why the data rows and Image
                            // controls below can be assigned directly.
                            iDispRow.画像 = await LoadImage(card.画像);

                            // 既存の行に画像を割り当てる

                            var deckRow = this.dsDeckCard.DeckCard.FirstOrDefault(r2 => r2.ID == id);
                            if (deckRow != null)
                            {
                                deckRow.画像 = iDispRow.画像;
                            }
                            // The same loaded image is copied into matching rows in the main and
                            // sub selection tables, so every view shows one image per ID.
                            var selectRow = this.dsMainSelect.Card.FirstOrDefault(r2 => r2.ID == id);
                            if (selectRow != null)
                            {
                                selectRow.画像 = iDispRow.画像;
                            }
                            selectRow = this.dsSubSelect.Card.FirstOrDefault(r2 => r2.ID == id);
                            if (selectRow != null)
                            {
                                selectRow.画像 = iDispRow.画像;
                            }

                            // The favorite and date girl images and their tooltip Images follow
                            // the loaded card only when that card's ID is the current favorite or
                            // date ID.
                            if (CalcCommon.FavoriteID == id)
                            {
                                this.ImgFaveGirl.Source = iDispRow.画像 as ImageSource;
                                (this.ImgFaveGirl.ToolTip as Image).Source = iDispRow.画像 as ImageSource;
                            }
                            if (CalcCommon.DateID == id)
                            {
                                this.ImgDateGirl.Source = iDispRow.画像 as ImageSource;
                                (this.ImgDateGirl.ToolTip as Image).Source = iDispRow.画像 as ImageSource;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors from the lookup or the load are logged here rather than passed to
                        // the dispatcher.
                        GFLogger.WriteErrorLog(ex);
                    }
                }), System.Windows.Threading.DispatcherPriority.Background, dispRow.ID);
            });
        }

        /// <summary>
        /// CardsListからデッキカードに行を作成する
        /// </summary>
        /// <param name="cardRow"></param>
        private void CreateDeckCardRow(DataSets.DsCards.CardsRow cardRow)
        {
            // A deck row is filled from the card and from the girl looked up by the card's 名前.
            var newRow = this.dsDeckCard.DeckCard.NewDeckCardRow();

            // プロパティ設定
            var girl = GirlFriendDeckCommon.GirlsList[cardRow.名前];
            CardUtility.Deck.SetDeckRow(newRow, cardRow, girl);

            // 選択ボーナスの場合は自動チェックを入れる
            newRow.選抜選択 = this.IsSelectionBonusSelection(newRow);

            // The row is added only after all its properties, including 選抜選択, are set.
            this.dsDeckCard.DeckCard.AddDeckCardRow(newRow);
        }

        /// <summary>
        /// 有効なスキル発動者を選択し、その優先度順IDリストを出力する。
        /// </summary>
        /// <returns></returns>
        private List<string> GetActiveSkillIDs(List<string> mainIDs, List<string> subIDs)
        {
            // Result order: the first main ID is always included whatever its skill flag. Next
            // come main table rows from the second row on that have スキル発動 set and are in mainIDs,
            // then switch rows in the sub table. For example, with mainIDs [a,b,c] where b has the
            // skill flag and c does not, the main part is [a,b].
            var result = new List<string>();

            // メインのスキルの選択
            if (mainIDs.Count > 0)
            {
                result.Add(mainIDs[0]);
                if (mainIDs.Count > 1)
                {
                    // Skip(1) relies on the table's first row being mainIDs[0]; ReCalcAll builds
                    // mainIDs from this same table in row order.
                    foreach (var row in this.dsMainSelect.Card.Skip(1)) // 1番目はやったので、2番目からが対象
                    {
                        if (row.スキル発動 == true && mainIDs.Contains(row.ID))
                        {
                            result.Add(row.ID);
                        }
                    }
                }
            }

            // スイッチのスキルの選択
            if (subIDs.Count > 0)
            {
                // A sub card counts only if it has スイッチ set, スイッチモード unset and スキル発動 set.
                foreach (var row in this.dsSubSelect.Card.Where(r => r.スイッチ && !r.スイッチモード && r.スキル発動))
                {
                    if (subIDs.Contains(row.ID))
                    {
                        result.Add(row.ID);
                    }
                }
            }

            return result;
        }

        private void ReCalcAll()
        {
            // With isReCalc false the whole recalculation is skipped, including the NeedReCalc
            // update.
            if (!this.isReCalc)
            {
                return;
            }

            // When a tab other than the first is showing, this only records that a recalculation
            // is pending and returns.
            if (this.TabMain.SelectedIndex != 0)
            {
                GirlFriendDeckCommon.CommonData.NeedReCalc = true;
                return;
            }

            // IDs are taken in table row order, which GetActiveSkillIDs relies on.
            var mainIDs = this.dsMainSelect.Card.Select(r => r.ID).ToList();
            var subIDs = this.dsSubSelect.Card.Select(r => r.ID).ToList();
            IEnumerable<SelectionBonusManager.SelectionBonusCurrentInfo> selectionBonusList;
            DeckCalc.BonusInfo deckBonus;
            List<PetitCalc.EffectivePetitBonusInfo> petitBonus;

            // Each variant fills the same three out values. Any calculation type other than 攻援, 守援
            // and レイド goes to ReCalcHunters.
            switch (this.calcType)
            {
                case CalcType.攻援:
                    this.ReCalcAtk(mainIDs, subIDs, this.currentPetitCalc, out selectionBonusList, out deckBonus, out petitBonus);
                    break;

                case CalcType.守援:
                    this.ReCalcDef(mainIDs, subIDs, this.currentPetitCalc, out selectionBonusList, out deckBonus, out petitBonus);
                    break;

                case CalcType.レイド:
                    this.ReCalcRaid(mainIDs, subIDs, this.currentPetitCalc, out selectionBonusList, out deckBonus, out petitBonus);
                    break;

                default:
                    this.ReCalcHunters(mainIDs, subIDs, this.currentPetitCalc, out selectionBonusList, out deckBonus, out petitBonus);
                    break;
            }

            this.SetBonusLabel(deckBonus);
            this.SetCostInfo();

            // A zero or negative cost shows 0 instead of dividing.
            if (this.currentCost > 0)
            {
                this.LblCostPer.Content = this.currentPower / this.currentCost;
            }
            else
            {
                this.LblCostPer.Content = 0;
            }

            // 下に表示するプチ情報の設定
            double costDownBonus;
            string costBonusName;
            // A cost-down bonus greater than 0 is appended to the petit list as an entry named
            // "Deck", so it appears with the petit bonuses in the popup and the label.
            this.currentPetitCalc.GetCostDown(out costBonusName, out costDownBonus);
            if (costDownBonus > 0)
            {
                petitBonus.Add(new PetitCalc.EffectivePetitBonusInfo() { BonusName = costBonusName, Power = costDownBonus, BonusPower = costDownBonus, PetitGirlName = "Deck" });
            }
            var showPetit = GetPetitBonusInfo(petitBonus);
            this.SetPopPetitBonusList(showPetit);
            this.SetPetitBonusLabel(showPetit);

            // 選抜ボーナスの並び替え
            this.isEvent = false;
            // The closed five-slot bonus display is refreshed only for attack and defense
            // calculations.
            if (this.calcType == CalcType.攻援 || this.calcType == CalcType.守援)
            {
                this.SetClosedSelectionBonus(selectionBonusList);
            }

            this.LstPopSearchDeckBonus.DisplayMemberPath = "Display";
            this.LstPopSearchDeckBonus.SelectedValuePath = "Name";
            // Uses the same four-key descending order as SetClosedSelectionBonus, so both lists
            // rank bonuses identically.
            this.LstPopSearchDeckBonus.ItemsSource = selectionBonusList
                                                        .OrderByDescending(r => r.EffectionCount)
                                                        .ThenByDescending(r => r.UsePetitCount)
                                                        .ThenByDescending(r => r.UseCount)
                                                        .ThenByDescending(r => r.Count)
                                                        .ToList();

            this.isEvent = true;

            // Cleared only after a full recalculation has run on the first tab.
            GirlFriendDeckCommon.CommonData.NeedReCalc = false;
        }

        /// <summary>
        /// 選抜ボーナスの5+1個＋その他の設定を行う
        /// </summary>
        /// <param name="selectionBonusInfo"></param>
        private void SetClosedSelectionBonus(IEnumerable<SelectionBonusManager.SelectionBonusCurrentInfo> selectionBonusInfo)
        {
            // PetitBonusの数 and ボーナスのStackPanelの処理
            var selectBonusList = selectionBonusInfo
                                        .OrderByDescending(r => r.EffectionCount)
                                        .ThenByDescending(r => r.UsePetitCount)
                                        .ThenByDescending(r => r.UseCount)
                                        .ThenByDescending(r => r.Count)
                                        .ToList();
            // LstBonus shows every bonus in ranked order; the five slots below show only the top
            // five.
            this.LstBonus.DisplayMemberPath = "Display";
            this.LstBonus.SelectedValuePath = "Name";
            this.LstBonus.ItemsSource = selectBonusList;

            // The slots are found by name with suffixes 1 to 5. Indexing the list assumes it holds
            // at least five entries.
            for (int i = 1; i <= 5; i++)
            {
                var b = selectBonusList[i - 1];

                var stackPanel = this.FindName("BarClosedSelectionBonusSelect" + i.ToString()) as FrameworkElement;
                var label = this.FindName("LblClosedSelectionBonusLv" + i.ToString()) as Label;
                var selectLabel = this.FindName("LblClosedSelectionBonusSelectLv" + i.ToString()) as Label;
                var petitBar = this.FindName("BarClosedSelectionBonusPetit" + i.ToString()) as SelectionBonusBar;

                // The slot's bar is collapsed in both branches; only the labels and petit bar
                // change visibility.
                stackPanel.Visibility = Visibility.Collapsed;
                if (b.IsActive && !b.IsAdditional)
                {
                    label.Visibility = Visibility.Visible;
                    selectLabel.Visibility = Visibility.Visible;
                    petitBar.Visibility = Visibility.Visible;

                    // The Tag holds the bonus name for an active, non-additional slot and an empty
                    // string otherwise.
                    stackPanel.Tag = b.Name;
                    selectLabel.Content = b.EffectionCount;
                    selectLabel.ToolTip = b.Display;
                    petitBar.PetitBonus = b.UsePetitCount;
                }
                else
                {
                    label.Visibility = Visibility.Collapsed;
                    selectLabel.Visibility = Visibility.Collapsed;
                    petitBar.Visibility = Visibility.Collapsed;

                    stackPanel.Tag = string.Empty;
                }
            }

            // 追加獲得ボーナス
            var addBonus = selectionBonusInfo.FirstOrDefault(r => r.IsAdditional);
            this.BarClosedSelectionBonusSelectAdd.Visibility = Visibility.Collapsed;
            if (addBonus != null)
            {
                this.LblClosedSelectionBonusLvAdd.Visibility = Visibility.Visible;
                this.LblClosedSelectionBonusSelectLvAdd.Visibility = Visibility.Visible;
                this.LblClosedSelectionBonusSelectLvAdd.Content = addBonus.EffectionCount;
                this.LblClosedSelectionBonusSelectLvAdd.ToolTip = addBonus.Display;
                this.BarClosedSelectionBonusSelectAdd.Tag = addBonus.Name;
            }
            else
            {
                this.LblClosedSelectionBonusLvAdd.Visibility = Visibility.Collapsed;
                this.LblClosedSelectionBonusSelectLvAdd.Visibility = Visibility.Collapsed;
                this.BarClosedSelectionBonusSelectAdd.Tag = string.Empty;
            }

            // 6個目以降の選抜ボーナス
            this.BarClosedSelectionBonusSelectEtc.Visibility = Visibility.Collapsed;
            // minCount is the lowest EffectionCount among active bonuses, including additional
            // ones.
            int minCount = 0;
            if (selectionBonusInfo.Any(r => r.IsActive))
            {
                minCount = selectionBonusInfo
                                    .Where(r => r.IsActive)
                                    .Min(r => r.EffectionCount);
            }

            // The overflow group shows only when more than five active, non-additional bonuses
            // share the lowest EffectionCount; minCount stays 0 when nothing is active, which
            // hides the group.
            if (minCount > 0 && selectionBonusInfo.Count(r => r.IsActive == true && r.EffectionCount == minCount && !r.IsAdditional) > 5)
            {
                this.LblClosedSelectionBonusEtc.Visibility = Visibility.Visible;
                this.BarClosedSelectionBonusPetitEtc.Visibility = Visibility.Visible;

                // The overflow petit bar shows the highest UsePetitCount among active,
                // non-additional bonuses above minCount, or 0 if there are none. For example, with
                // minCount 2 and bonuses at counts 3 (petit 1) and 4 (petit 2), it shows 2.
                if (selectionBonusInfo.Count(r => r.IsActive == true && r.EffectionCount > minCount && !r.IsAdditional) > 0)
                {
                    this.BarClosedSelectionBonusPetitEtc.PetitBonus = selectionBonusInfo
                                                                            .Where(r => r.IsActive == true && r.EffectionCount > minCount && !r.IsAdditional)
                                                                            .Max(r => r.UsePetitCount);
                }
                else
                {
                    this.BarClosedSelectionBonusPetitEtc.PetitBonus = 0;
                }

                StringBuilder tip = new StringBuilder();
                StringBuilder tag = new StringBuilder();
                // The Tag joins the tied bonus names with a trailing ";" each, as in "A;B;", and
                // the tooltip lists one Display per line.
                foreach (var b in selectionBonusInfo.Where(r => r.IsActive == true && r.EffectionCount == minCount && !r.IsAdditional))
                {
                    tag.Append(b.Name);
                    tag.Append(";");
                    tip.AppendLine(b.Display);
                }
                this.BarClosedSelectionBonusSelectEtc.Tag = tag.ToString();
                this.LblClosedSelectionBonusEtc.ToolTip = tip.ToString();
            }
            else
            {
                this.LblClosedSelectionBonusEtc.Visibility = Visibility.Collapsed;
                this.BarClosedSelectionBonusPetitEtc.Visibility = Visibility.Collapsed;
                this.BarClosedSelectionBonusSelectEtc.Tag = string.Empty;
            }
        }
    }
}
