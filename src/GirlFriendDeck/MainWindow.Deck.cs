/*
 * Handles the deck side of the main window: switching, adding, deleting, locking and reordering
 * decks, the deck's cost limit, highlighting of cards that carry selected selection bonuses, the
 * petit set, the pop-up panels and automatic filling of the sub selection. Deck edits go through
 * deckManager callbacks that change the current deck info row. The cost handlers then copy the
 * limit into the shared costMax field before SetCostInfo redraws it. Bonus highlighting sets the
 * 選抜選択 flag on rows of dsMainSelect, dsSubSelect and dsDeckCard, after first clearing every flag.
 * Deck switching, petit set changes and automatic sub filling end in ReCalcAll.
 */
using GirlFriendDeck.Controls;
using GirlFriendDeck.DataSets;
using GirlFriendDeck.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Threading;
using Microsoft.Win32;

namespace GirlFriendDeck
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : GFMainWindow
    {

        /// <summary>
        /// 選抜ボーナスの表示をクリアします
        /// </summary>
        private void ClearSelectionBonusDisplay()
        {
            // Resets the highlight flag in all three tables (main selection, sub selection and
            // deck box), so that a later marking pass starts from nothing highlighted.
            foreach (DsSelectCard.CardRow row in dsMainSelect.Card)
            {
                row.選抜選択 = false;
            }
            foreach (DsSelectCard.CardRow row in dsSubSelect.Card)
            {
                row.選抜選択 = false;
            }
            foreach (DsDeckCard.DeckCardRow row in dsDeckCard.DeckCard)
            {
                row.選抜選択 = false;
            }
        }

        /// <summary>
        /// 対象のカード行の持つ選抜ボーナスが選択中の選抜ボーナスに含まれるか判定します
        /// </summary>
        /// <param name="row">対象のカード行</param>
        /// <returns>
        /// 選択中の選抜ボーナスにカード行の持つ選抜ボーナスが含まれる場合にtrue、
        /// 選択した選抜ボーナスがnullである or 含まれない場合にfalse
        /// </returns>
        private bool IsSelectionBonusSelection(DataRow row)
        {
            // With no bonus selected the method falls through to false, so nothing gets
            // highlighted.
            if (LstBonus.SelectedItems != null && LstBonus.SelectedItems.Count > 0)
            {
                // OfType skips any list item that is not a bonus info object, and the names are
                // put in a set so each column check is a single lookup; the set is rebuilt on
                // every call, which means once per row checked.
                var sbiList = LstBonus.SelectedItems.OfType<SelectionBonusManager.SelectionBonusCurrentInfo>().ToList();
                var bonusList = new HashSet<string>();
                sbiList.ForEach(b => bonusList.Add(b.Name));

                var bonusItems = new string[]
                {
                    "攻選抜ボーナス1",
                    "攻選抜ボーナス2",
                    "攻選抜ボーナス3",
                    "攻選抜ボーナス4",
                    "攻選抜ボーナス5",
                    "攻選抜ボーナス6",
                    "守選抜ボーナス1",
                    "守選抜ボーナス2",
                    "守選抜ボーナス3",
                    "守選抜ボーナス4",
                    "守選抜ボーナス5",
                    "守選抜ボーナス6"
                };
                // Only the six columns whose names start with the current mode's prefix are read.
                // For example, in attack mode a row whose 攻選抜ボーナス3 holds a selected name returns
                // true, while a match only in 守選抜ボーナス3 does not.
                foreach (var item in bonusItems.Where(i => i.StartsWith(IsAttack() ? "攻" : "守")))
                {
                    // A row matches when any one of its six bonus columns for the current mode,
                    // attack or defence, holds the name of a selected bonus. A null column value
                    // does not match, because names come from the selection list.
                    if (bonusList.Contains(row[item] as string))
                    {
                        return true;
                    }
                }
            }
            // Reached when nothing is selected or none of the six mode columns matched.
            return false;
        }

        private void LstBonus_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // isEvent is checked so that selection changes made while event handling is turned off
            // leave the highlights alone.
            if (isEvent)
            {
                //選択状態をクリア
                ClearSelectionBonusDisplay();

                // When the selection has just been emptied, the earlier clear is the whole effect
                // and no row stays highlighted.
                if (LstBonus.SelectedItems != null && LstBonus.SelectedItems.Count > 0)
                {
                    // Row selection in the three grids is dropped whenever a bonus highlight is
                    // applied.
                    DgDeckMain.SelectedItem = null;
                    DgDeckSub.SelectedItem = null;
                    DgDeckCards.SelectedItem = null;

                    //選択中の選抜ボーナスの名前一覧を作成
                    var sbiList = LstBonus.SelectedItems.OfType<SelectionBonusManager.SelectionBonusCurrentInfo>().ToList();
                    var bonusList = new HashSet<string>();
                    sbiList.ForEach(b => bonusList.Add(b.Name));

                    //アクティブ表示を有効化
                    if (IsAttack())
                    {
                        // Both branches mark the same rows, since IsSelectionBonusSelection reads
                        // the columns of the current mode itself.
                        foreach (var row in dsMainSelect.Card.Where(r =>
                        {
                            return IsSelectionBonusSelection(r);
                        }))
                        {
                            row.選抜選択 = true;
                        }
                        foreach (var row in dsSubSelect.Card.Where(r =>
                        {
                            return IsSelectionBonusSelection(r);
                        }))
                        {
                            row.選抜選択 = true;
                        }
                        foreach (var row in dsDeckCard.DeckCard.Where(r =>
                        {
                            return IsSelectionBonusSelection(r);
                        }))
                        {
                            row.選抜選択 = true;
                        }
                    }
                    else
                    {
                        foreach (var row in dsMainSelect.Card.Where(r =>
                        {
                            return IsSelectionBonusSelection(r);
                        }))
                        {
                            row.選抜選択 = true;
                        }
                        foreach (var row in dsSubSelect.Card.Where(r =>
                        {
                            return IsSelectionBonusSelection(r);
                        }))
                        {
                            row.選抜選択 = true;
                        }
                        foreach (var row in dsDeckCard.DeckCard.Where(r =>
                        {
                            return IsSelectionBonusSelection(r);
                        }))
                        {
                            row.選抜選択 = true;
                        }
                    }

                }
            }
        }

        /// <summary>
        /// 現在の攻援/守援に応じたコスト制限を取得します
        /// </summary>
        /// <returns>コスト制限</returns>
        private int GetCostMax()
        {
            // Attack, raid and hunters all share the attack cost limit and defence uses its own;
            // any other mode falls back to 20.
            switch (calcType)
            {
                case CalcType.攻援:
                case CalcType.レイド:
                case CalcType.ハンターズ:
                    return CalcCommon.AtkCost;
                case CalcType.守援:
                    return CalcCommon.DefCost;
                default:
                    return 20;
            }
        }

        /// <summary>
        /// 現在選択されているデッキ情報に設定されたコスト制限を取得します
        /// </summary>
        /// <returns>コスト制限</returns>
        private int GetCurrentCostMax()
        {
            // The current deck's own limit takes precedence; the mode limit is used only when the
            // deck is not flagged as cost limited.
            DsDeckInfo.DeckInfoRow deckInfo = deckManager.CurrentDeckInfo;
            int costMax = 20;
            // The starting value of 20 is replaced in both branches, so it is never returned.
            if (deckInfo.IsCostLimited)
            {
                costMax = deckInfo.LimitedCost;
            }
            else
            {
                costMax = GetCostMax();
            }

            return costMax;
        }

        /// <summary>
        /// デッキボックスの表示を更新します
        /// </summary>
        /// <param name="resetDataGrid">デッキボックスのデータを再設定するかどうか</param>
        private void RefreshDeckCard(bool resetDataGrid)
        {
            // The attribute filter toggles go back to showing all cards, matching the full list
            // that is bound below.
            TBtnSelectAllDeck.IsChecked = true;
            TBtnSelectCoolDeck.IsChecked = false;
            TBtnSelectPopDeck.IsChecked = false;
            TBtnSelectSweetDeck.IsChecked = false;

            if (resetDataGrid)
            {
                // The grid is bound to a DataView of the rows sorted by 表示順, so the deck box shows
                // the stored display order rather than the order the rows were added.
                DataGridUtility.SetDataGrid(DgDeckCards, dsDeckCard.DeckCard.OrderBy(r => r.表示順).AsDataView());
            }

            // The grid may have been rebound, so the highlight flags and the bonus selection are
            // both reset to keep them consistent.
            ClearSelectionBonusDisplay();

            //選抜ボーナスを解除
            LstBonus.SelectedItem = null;
        }

        /// <summary>
        /// Shorthand that always rebinds the deck box grid.
        /// </summary>
        private void RefreshDeckCard()
        {
            RefreshDeckCard(true);
        }

        /// <summary>
        /// メイン・サブ選抜の表示を更新します
        /// </summary>
        private void RefreshSelectionCards()
        {
            // Only the highlight state is reset here; the selection tables themselves are not
            // touched.
            ClearSelectionBonusDisplay();

            //選抜ボーナスを解除
            LstBonus.SelectedItem = null;
        }

        /// <summary>
        /// Writes the lock state into the current deck info; an indeterminate (null) check state is
        /// stored as unlocked.
        /// </summary>
        private void ChkDeckLock_Click(object sender, RoutedEventArgs e)
        {
            deckManager.EditDeckInfo(row =>
            {
                row.Lock = ChkDeckLock.IsChecked ?? false;
            });
        }

        private void ChkDeckLock_Checked(object sender, RoutedEventArgs e)
        {
            // Only the lock icon is swapped here; the stored lock value is written by the Click
            // handler. FindResource throws if the key is missing, and the Fill ends up null if the
            // resource is not a Brush.
            ChkLockIco.Fill = FindResource("IcoLock") as Brush;
        }

        private void ChkDeckLock_Unchecked(object sender, RoutedEventArgs e)
        {
            ChkLockIco.Fill = FindResource("IcoUnLock") as Brush;
        }

        /// <summary>
        /// The deck name is stored only when the box loses focus, not on every keystroke.
        /// </summary>
        private void TxtDeckName_LostFocus(object sender, RoutedEventArgs e)
        {
            deckManager.EditDeckInfo(row =>
            {
                row.Name = TxtDeckName.Text;
            });
        }

        /// <summary>
        /// The limit is stored when the box loses focus, and costMax is updated in the same step so
        /// the cost display reflects it immediately.
        /// </summary>
        private void TxtDeckLimitedCost_LostFocus(object sender, RoutedEventArgs e)
        {
            deckManager.EditDeckInfo(row =>
            {
                int cost;
                // Text that is not an integer is replaced by 100 in both the box and the row. For
                // example, "abc" becomes 100, while "12" is stored as 12.
                if (!int.TryParse(TxtDeckLimitedCost.Text, out cost))
                {
                    TxtDeckLimitedCost.Text = "100";
                    cost = 100;
                }
                row.LimitedCost = cost;
                costMax = cost;
            });
            SetCostInfo();
        }

        /// <summary>
        /// Mirrors GetCurrentCostMax: once the flag is stored, costMax takes the deck's own limit
        /// when limited and the mode limit otherwise, and SetCostInfo then redraws it.
        /// </summary>
        private void ChkDeckCostLimited_Click(object sender, RoutedEventArgs e)
        {
            deckManager.EditDeckInfo(row =>
            {
                row.IsCostLimited = ChkDeckCostLimited.IsChecked ?? false;
                if (row.IsCostLimited)
                {
                    costMax = row.LimitedCost;
                }
                else
                {
                    costMax = GetCostMax();
                }
            });
            SetCostInfo();
        }

        /// <summary>
        /// The limit box can be edited only while the deck is cost limited.
        /// </summary>
        private void ChkDeckCostLimited_Checked(object sender, RoutedEventArgs e)
        {
            TxtDeckLimitedCost.IsEnabled = true;
        }

        private void ChkDeckCostLimited_Unchecked(object sender, RoutedEventArgs e)
        {
            TxtDeckLimitedCost.IsEnabled = false;
        }

        /// <summary>
        /// The current deck is saved before the new one is added, so its edits are not lost when
        /// the selection moves to the new deck.
        /// </summary>
        private void BtnDeckAdd_Click(object sender, RoutedEventArgs e)
        {
            SaveDeckNumber();

            DsDeckInfo.DeckInfoRow newDeck = null;
            // AddDeckInfo returns the new deck's number, and the callback captures the row so its
            // name can be shown in the message.
            var number = deckManager.AddDeckInfo(row =>
            {
                newDeck = row;
            });

            // Display indexes are rebuilt so the new deck gets a place in the ordering before it
            // is selected.
            CreateDeckDisplayIndex();

            SaveDeckNumber();

            // Selecting the new number raises CmbDeck_SelectionChanged when the value changes, and
            // that handler loads the deck.
            CmbDeck.SelectedValue = number;
            DialogWindow.Show(this, "[" + newDeck.Name + "]を追加しました", DialogWindow.MessageType.Infomation);
        }

        private void BtnDeckDel_Click(object sender, RoutedEventArgs e)
        {
            // The last remaining deck cannot be deleted.
            if (CmbDeck.Items.Count == 1)
            {
                DialogWindow.Show(this, "削除できないデッキです", DialogWindow.MessageType.Error);
                return;
            }
            if (IsDeckLock())
            {
                DialogWindow.Show(this, "デッキがロックされているため削除できません", DialogWindow.MessageType.Error);
                return;
            }

            // The callback asks for confirmation; returning false keeps the deck and returning
            // true lets deckManager delete it.
            deckManager.DeleteDeckInfo(row =>
            {
                if (!DialogWindow.Show(this, "[" + row.Name + "]を削除してもよろしいですか？", "確認", DialogWindow.MessageType.Confirm))
                {
                    return false;
                }
                DialogWindow.Show(this, "[" + row.Name + "]を削除しました", DialogWindow.MessageType.Infomation);
                return true;
            });

            // These two steps run whether or not the user confirmed, so the first deck in the list
            // always ends up selected.
            CreateDeckDisplayIndex();

            CmbDeck.SelectedIndex = 0;
        }

        private void CmbDeck_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Events with no added item are ignored; a removed item means a deck was already
            // loaded, and that deck is saved before the switch.
            if (e.AddedItems.Count > 0)
            {
                if (e.RemovedItems.Count > 0)
                {
                    SaveDeckNumber();
                }

                // Recalculation is suspended while the deck loads, so the many row changes do not
                // each trigger one. The old setting is then restored and a single ReCalcAll runs.
                var isReCalcOld = isReCalc;
                isReCalc = false;
                var number = e.AddedItems[0].GetRowByItem<DsDeckInfo.DeckInfoRow>().Number;

                LoadDeckNumber(calcType, number);
                // Records which deck is being edited for the current calc type.
                editCalcNumber[calcType] = number;

                isReCalc = isReCalcOld;
                ReCalcAll();
            }
        }

        private void BtnDeckEdit_Click(object sender, RoutedEventArgs e)
        {
            PopDeckEdit.IsOpen = !PopDeckEdit.IsOpen;
        }

        private void CmbDeckDisplay_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Moves one deck to a new display position and shifts the others. Example with indexes
            // 1 to 4, moving 4 to 2: the list 1,2,3,4 becomes 1,2,3 and then 1,4,2,3, so deck 4
            // gets index 2, deck 2 gets 3, deck 3 gets 4 and deck 1 keeps 1.
            if (isEvent)
            {
                var oldDisplayIndex = (int)e.RemovedItems[0];
                var newDisplayIndex = (int)e.AddedItems[0];
                deckManager.EditDeckInfoList(deckInfoList =>
                {
                    // Indexes are assumed to run from 1 to the maximum with no gaps; a row whose
                    // index is missing from the list gets IndexOf −1 plus 1, which is 0.
                    var indexList = Enumerable.Range(1, deckInfoList.Max(r => r.DisplayIndex)).ToList();

                    indexList.Remove(oldDisplayIndex);
                    indexList.Insert(newDisplayIndex - 1, oldDisplayIndex);

                    foreach (var row in deckInfoList)
                    {
                        row.DisplayIndex = indexList.IndexOf(row.DisplayIndex) + 1;
                    }
                });
            }
        }

        /// <summary>
        /// The detail panel is created each time the popup opens and dropped when it closes, so it
        /// always reads the current selections and calc type; the menu check mirrors the popup
        /// state.
        /// </summary>
        private void BtnDeckDetail_Click(object sender, RoutedEventArgs e)
        {
            PopShowDetail.IsOpen = !PopShowDetail.IsOpen;
            if (PopShowDetail.IsOpen)
            {
                //チェックすると生成
                var panel = new GirlFriendDeck.Panels.DeckDetailPanel();
                panel.CalcType = calcType;
                panel.MainSelect = dsMainSelect;
                panel.SubSelect = dsSubSelect;
                PopShowDetail.Child = panel;
                MenuDeckDetail.IsChecked = true;
            }
            else
            {
                PopShowDetail.Child = null;
                MenuDeckDetail.IsChecked = false;
            }
        }

        /// <summary>
        /// Releases the panel when the popup closes by any route, not only by the button.
        /// </summary>
        private void PopShowDetail_Closed(object sender, EventArgs e)
        {
            PopShowDetail.Child = null;
        }

        /// <summary>
        /// On opening, one card panel is built per main and sub selection row; on closing, both
        /// containers are emptied.
        /// </summary>
        private void BtnShowDeck_Click_1(object sender, RoutedEventArgs e)
        {
            PopShowDeck.IsOpen = !PopShowDeck.IsOpen;
            if (PopShowDeck.IsOpen)
            {
                //チェックすると生成
                //メイン
                foreach (DsSelectCard.CardRow selectCard in dsMainSelect.Card)
                {
                    // FirstOrDefault returns null when no display row has this ID, and that null
                    // is passed on to SetCardId.
                    var dispCard = dsDispCard.DispCard
                        .FirstOrDefault(r => { return r.ID == selectCard.ID; });
                    var card = new Panels.UserCardPanel();
                    card.ClipToBounds = false;
                    card.SetCardId(selectCard.ID,dispCard,selectCard);
                    SPnlMainDeck.Children.Add(card);
                }
                //サブ
                foreach (DsSelectCard.CardRow selectCard in dsSubSelect.Card)
                {
                    // Same lookup as for the main cards; sub panels go into a separate container.
                    var dispCard = dsDispCard.DispCard
                        .FirstOrDefault(r => { return r.ID == selectCard.ID; });
                    var card = new Panels.UserCardPanel();
                    card.SetCardId(selectCard.ID, dispCard, selectCard);
                    card.ClipToBounds = false;
                    WPnlSubDeck.Children.Add(card);
                }
                MenuShowDeck.IsChecked = true;
            }
            else
            {
                //チェックはずすと削除
                MenuShowDeck.IsChecked = false;
                // Opening adds panels without clearing first, so it relies on these two clears
                // having run when the popup last closed.
                SPnlMainDeck.Children.Clear();
                WPnlSubDeck.Children.Clear();
            }
        }

        private void BtnCompareDeck_Click(object sender, RoutedEventArgs e)
        {
            // Like the detail popup, the compare panel is rebuilt on every open and receives only
            // the calc type.
            PopShowCompare.IsOpen = !PopShowCompare.IsOpen;
            if (PopShowCompare.IsOpen)
            {
                //チェックすると生成
                var panel = new GirlFriendDeck.Panels.DeckComparePanel();
                panel.CalcType = calcType;
                PopShowCompare.Child = panel;
                MenuCompareDeck.IsChecked = true;
            }
            else
            {
                PopShowCompare.Child = null;
                MenuCompareDeck.IsChecked = false;
            }
        }

        private void BtnStatisticsDeck_Click(object sender, RoutedEventArgs e)
        {
            // The statistics panel is given both selection datasets when it opens and is released
            // when it closes.
            PopShowStatistics.IsOpen = !PopShowStatistics.IsOpen;
            if (PopShowStatistics.IsOpen)
            {
                //チェックすると生成
                var panel = new GirlFriendDeck.Panels.DeckStatisticsPanel();
                panel.SetData(dsMainSelect, dsSubSelect);
                PopShowStatistics.Child = panel;
                MenuStatisticsDeck.IsChecked = true;
            }
            else
            {
                PopShowStatistics.Child = null;
                MenuStatisticsDeck.IsChecked = false;
            }
        }

        private void CmbDeckPetitSet_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The chosen petit set index is kept in currentPetitIndex, applied to the calculator
            // and its list, and then everything is recalculated.
            if (e.AddedItems != null && e.AddedItems.Count > 0)
            {
                var index = e.AddedItems[0].GetRowByItem<DsPetitSetting.PetitSetRow>().Index;
                currentPetitIndex = index;
                SetDeckPetitSet(index);
                ReCalcAll();
            }
        }

        /// <summary>
        /// 選択したプチ設定をデッキリストに表示します
        /// </summary>
        /// <param name="index"></param>
        private void SetDeckPetitSet(int index)
        {
            // The set's girl IDs go to the petit calculator first; the grid is then unbound,
            // rebuilt from a new dataset and bound again.
            var favePetit = PetitSetManager.GetPetitSetId(index);
            currentPetitCalc.SetPetitGirls(favePetit);

            DataGridUtility.SetDataGrid(DgPopFavePetitGirls, null);

            var dsDisp = new DsDispMyPetitGirls();
            SetDispPetitGirls(favePetit, dsDisp);

            DataGridUtility.SetDataGrid(DgPopFavePetitGirls, dsDisp.PetitGirls.AsDataView());
        }

        private static void SetDispPetitGirls(List<string> favePetit, DsDispMyPetitGirls dsDisp)
        {
            // One display row is created per ID, in the order the IDs are listed; each ID is
            // looked up in MyPetitGirlsList.
            dsDisp.PetitGirls.Clear();

            foreach (var id in favePetit)
            {
                CardUtility.Petit.CreateDispMyPetitRow(GirlFriendDeckCommon.MyPetitGirlsList[id], dsDisp);
            }
        }

        private void BtnDeckPetitBonus_Click(object sender, RoutedEventArgs e)
        {
            PopShowPetitBonus.IsOpen = !PopShowPetitBonus.IsOpen;
        }

        private void BtnSubAuto_Click(object sender, RoutedEventArgs e)
        {
            // A locked deck cannot have its sub selection filled.
            if (IsDeckLock())
            {
                DialogWindow.Show(this, "デッキがロックされているため編集できません", DialogWindow.MessageType.Error);
                return;
            }

            // The current main and sub IDs, plus the active skill IDs derived from them, are what
            // the chosen automatic routine works from.
            List<string> mainIDs = dsMainSelect.Card.Select(r => r.ID).ToList();
            List<string> subIDs = dsSubSelect.Card.Select(r => r.ID).ToList();
            List<string> activeSkillIDs = GetActiveSkillIDs(mainIDs, subIDs);

            List<string> selectSubIDs;
            // Each supported mode has its own routine, all drawing on the deck box cards; any
            // other mode picks no cards.
            if (calcType == CalcType.攻援)
            {
                //攻援の自動編成
                selectSubIDs = AutoCalc.AutoCalcAtk(mainIDs, subIDs,
                    activeSkillIDs, dsDeckCard, currentPetitCalc);
            }
            else if (calcType == CalcType.守援)
            {
                //守援の自動編成
                selectSubIDs = AutoCalc.AutoCalcDef(mainIDs, subIDs,
                    activeSkillIDs, dsDeckCard, currentPetitCalc);

            }
            else if (calcType == CalcType.レイド)
            {
                //レイド用の自動編成
                selectSubIDs = AutoCalc.AutoCalcRaid(mainIDs, subIDs,
                    activeSkillIDs, dsDeckCard, currentPetitCalc);
            }
            else if (calcType == CalcType.ハンターズ)
            {
                //ハンターズ用の自動編成
                selectSubIDs = AutoCalc.AutoCalcHunters(mainIDs, subIDs,
                    activeSkillIDs, dsDeckCard, currentPetitCalc);
            }
            else
            {
                selectSubIDs = new List<string>();
            }

            //選んだサブカードを追加する
            foreach (var id in selectSubIDs)
            {
                // The chosen IDs are added to the sub selection one by one, then the sub count
                // display and both calculations are refreshed.
                AddSelect(id, dsSubSelect);
            }

            SetSubInfo(dsSubSelect.Card.Count);

            ReCalcAll();
            ReCalcPetit();
        }

        /// <summary>
        /// 全自動編成を実行します
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnSubFullAuto_Click(object sender, RoutedEventArgs e)
        {
            // The full search works from the whole card set (dsCards) and the cost limit, so it
            // first asks for confirmation.
            if (IsDeckLock())
            {
                DialogWindow.Show(this, "デッキがロックされているため編集できません", DialogWindow.MessageType.Error);
                return;
            }
            if (!DialogWindow.Show(this, "時間がかなりかかる可能性がありますがよろしいですか？", "確認", DialogWindow.MessageType.Confirm))
            {
                return;
            }

            List<string> mainIDs = dsMainSelect.Card.Select(r => r.ID).ToList();
            List<string> subIDs = dsSubSelect.Card.Select(r => r.ID).ToList();
            List<string> activeSkillIDs = GetActiveSkillIDs(mainIDs, subIDs);

            var autoCalcFull = new AutoCalcFull();
            // The running instance is kept in autoCalc so the cancel button can reach it.
            autoCalc = autoCalcFull;
            autoCalcFull.Initializing += delegate(object s, AutoCalcFull.CalcDispEventArgs dispArgs)
            {
                // The bar is 200 units wide at most and shrinks as the remaining count falls. For
                // example, with 40 of 50 remaining the integer arithmetic gives (50−40)×200/50 =
                // 40.
                LblAutoCalcRemain.Content = "残り：" + dispArgs.CalcNum + "/" + dispArgs.MaxCalcNum;
                BdrFullCalcRemain.Width = (dispArgs.MaxCalcNum - dispArgs.CalcNum) * 200 / dispArgs.MaxCalcNum;
            };

            autoCalcFull.Processing += delegate(object s, AutoCalcFull.CalcDispEventArgs dispArgs)
            {
                try
                {
                    var currentCalcNum = dispArgs.CalcNum;
                    // A negative remaining count is shown as 0.
                    if (currentCalcNum < 0)
                    {
                        //たまに-が発生するので・・・
                        currentCalcNum = 0;
                    }
                    // Progress is drawn only when the total is positive, which also avoids a
                    // division by zero; the bar length is clamped to 0–200.
                    if (dispArgs.MaxCalcNum > 0)
                    {
                        LblAutoCalcRemain.Content = "残り：" + currentCalcNum + "/" + dispArgs.MaxCalcNum;
                        var barLength = (double)(dispArgs.MaxCalcNum - currentCalcNum) / dispArgs.MaxCalcNum * 200;
                        if (barLength < 0)
                        {
                            barLength = 0;
                        }
                        if (barLength > 200)
                        {
                            barLength = 200;
                        }
                        BdrFullCalcRemain.Width = barLength;
                    }
                }
                catch (Exception)
                {
                }
                // Each progress event sleeps 40 ms on whichever thread raised it, and display
                // errors are swallowed so they cannot stop the search.
                System.Threading.Thread.Sleep(40);
            };

            autoCalcFull.Completed += delegate(object s, AutoCalcFull.CalcResultEventArgs resultArgs)
            {
                try
                {
                    // The blocking overlay is hidden whether the run finished or was cancelled.
                    BdrLock.Visibility = Visibility.Collapsed;
                    if (!resultArgs.IsCansel)
                    {
                        //選んだサブカードを追加する
                        foreach (var id in resultArgs.SelectSubIds)
                        {
                            // IDs already in the sub selection when the search started are
                            // skipped, so existing cards are not added twice.
                            if (!subIDs.Contains(id))
                            {
                                AddSelect(id, dsSubSelect);
                            }
                        }

                        SetSubInfo(dsSubSelect.Card.Count);

                        ReCalcAll();
                        ReCalcPetit();
                    }
                    // Clearing autoCalc leaves the cancel button with nothing to act on.
                    autoCalc = null;
                }
                catch (Exception)
                {
                    BdrLock.Visibility = Visibility.Collapsed;
                }
            };

            // Only attack and defence have a full search. Raid and hunters return before the
            // overlay is shown, leaving the handlers attached to a search that never starts.
            if (calcType == CalcType.攻援)
            {
                //攻援の自動編成
                autoCalcFull.AutoCalcFullAtk(mainIDs, subIDs,
                    activeSkillIDs, costMax, dsCards, currentPetitCalc);
            }
            else if (calcType == CalcType.守援)
            {
                //守援の自動編成
                autoCalcFull.AutoCalcFullDef(mainIDs, subIDs,
                    activeSkillIDs, costMax, dsCards, currentPetitCalc);

            }
            else if (calcType == CalcType.レイド)
            {
                return;
            }
            else if (calcType == CalcType.ハンターズ)
            {
                return;
            }

            // The overlay is shown after the search has been started and stays until Completed
            // hides it.
            BdrLock.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// 実行中の全自動編成をキャンセルします
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnAutoCalcCansel_Click(object sender, RoutedEventArgs e)
        {
            // Does nothing when no full search is held in autoCalc.
            var autoCalcF = autoCalc as AutoCalcFull;
            if (autoCalcF != null)
            {
                autoCalcF.Cansel();
            }
        }

        private void BtnSearchDeck_Click(object sender, RoutedEventArgs e)
        {
            PopSearchDeck.IsOpen = !PopSearchDeck.IsOpen;
            // Closing the search popup also clears the search conditions.
            if (!PopSearchDeck.IsOpen)
            {
                //閉じたときはクリア
                SeachDeckClearAll();
            }
        }
    }
}
