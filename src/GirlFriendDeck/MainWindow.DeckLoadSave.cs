/*
 * Switches the deck card list between Sweet, Cool, Pop and all cards, loads a numbered deck from
 * deckManager into the main and sub selection tables, and saves it back with its summary figures.
 * LoadDeckNumber calls SelectDeck, then reads the deck's ID lists into LoadDeck, copies the deck
 * info into the form controls, sets costMax and recalculates. SaveDeckNumber writes the current
 * power, cost and counts, then hands deckManager the selected IDs in table order. The file also
 * sets tab background images and switches the window between transparent and opaque.
 */
using GirlFriendDeck.Controls;
using GirlFriendDeck.DataSets;
using GirlFriendDeck.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace GirlFriendDeck
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : GFMainWindow
    {
        #region Event

        /// <summary>
        /// The four toggle handlers act as one radio group: each unchecks the other three, rebinds
        /// DgDeckCards to the DeckCard rows ordered by 表示順 (filtered by 属性 except for All), and
        /// clears the LstBonus selection.
        /// </summary>
        private void TBtnSelectAllDeck_Checked(object sender, RoutedEventArgs e)
        {
            TBtnSelectCoolDeck.IsChecked = false;
            TBtnSelectSweetDeck.IsChecked = false;
            TBtnSelectPopDeck.IsChecked = false;
            DataGridUtility.SetDataGrid(DgDeckCards,
                dsDeckCard.DeckCard.OrderBy(r => r.表示順).AsDataView());
            LstBonus.SelectedItem = null;
        }

        private void TBtnSelectSweetDeck_Checked(object sender, RoutedEventArgs e)
        {
            TBtnSelectCoolDeck.IsChecked = false;
            TBtnSelectAllDeck.IsChecked = false;
            TBtnSelectPopDeck.IsChecked = false;
            DataGridUtility.SetDataGrid(DgDeckCards,
                dsDeckCard.DeckCard.Where(r => r.属性 == "Sweet").OrderBy(r => r.表示順).AsDataView());
            LstBonus.SelectedItem = null;
        }

        private void TBtnSelectCoolDeck_Checked(object sender, RoutedEventArgs e)
        {
            TBtnSelectAllDeck.IsChecked = false;
            TBtnSelectSweetDeck.IsChecked = false;
            TBtnSelectPopDeck.IsChecked = false;
            DataGridUtility.SetDataGrid(DgDeckCards,
                dsDeckCard.DeckCard.Where(r => r.属性 == "Cool").OrderBy(r => r.表示順).AsDataView());
            LstBonus.SelectedItem = null;
        }

        private void TBtnSelectPopDeck_Checked(object sender, RoutedEventArgs e)
        {
            TBtnSelectCoolDeck.IsChecked = false;
            TBtnSelectSweetDeck.IsChecked = false;
            TBtnSelectAllDeck.IsChecked = false;
            DataGridUtility.SetDataGrid(DgDeckCards,
                dsDeckCard.DeckCard.Where(r => r.属性 == "Pop").OrderBy(r => r.表示順).AsDataView());
            LstBonus.SelectedItem = null;
        }
        #endregion

        #region Deck処理

        /// <summary>
        /// 選択デッキをロードします。
        /// </summary>
        private void LoadDeck(List<string> mainIDs, List<string> subIDs)
        {
            // All three grids are unbound here and bound again only at the end, once the tables
            // have been rebuilt.
            DgDeckMain.ItemsSource = null;
            DgDeckSub.ItemsSource = null;
            DgDeckCards.ItemsSource = null;

            // Each card in the current main and sub selections is looked up by ID in CardsList and
            // passed to CreateDeckCardRow; this has to happen before the Clear calls below drop
            // those rows.
            foreach (DsSelectCard.CardRow cardRow in dsMainSelect.Card)
            {
                var card = GirlFriendDeckCommon.CardsList[cardRow.ID];
                CreateDeckCardRow(card);
            }

            foreach (DsSelectCard.CardRow cardRow in dsSubSelect.Card)
            {
                var card = GirlFriendDeckCommon.CardsList[cardRow.ID];
                CreateDeckCardRow(card);
            }

            dsMainSelect.Card.Clear();
            dsSubSelect.Card.Clear();

            // AddSelect is called once per ID in list order, so the order of mainIDs and subIDs
            // becomes the row order of the selection tables.
            foreach (string cardId in mainIDs)
            {
                AddSelect(cardId, dsMainSelect);
            }

            foreach (string cardId in subIDs)
            {
                AddSelect(cardId, dsSubSelect);
            }

            DataGridUtility.SetDataGrid(DgDeckMain, dsMainSelect.Card);
            DataGridUtility.SetDataGrid(DgDeckSub, dsSubSelect.Card);
            DataGridUtility.SetDataGrid(DgDeckCards, GetCurrentDeckCards());
        }
        /// <summary>
        /// 選択デッキの番号で選択デッキをロードします。
        /// </summary>
        private void LoadDeckNumber(CalcType calc, int loadNumber)
        {
            // SelectDeck must come first, because LoadDeck and CurrentDeckInfo both read the deck
            // chosen here.
            deckManager.SelectDeck(loadNumber);

            deckManager.LoadDeck(out List<string> mainIDs, out List<string> subIDs);
            LoadDeck(mainIDs, subIDs);
            var deckInfo = deckManager.CurrentDeckInfo;
            ChkDeckLock.IsChecked = deckInfo.Lock;
            TxtDeckName.Text = deckInfo.Name;
            ChkDeckCostLimited.IsChecked = deckInfo.IsCostLimited;
            TxtDeckLimitedCost.Text = deckInfo.LimitedCost.ToString();
            // isEvent is cleared while the display combo's value is set from code and is restored
            // right after; CreateDeckDisplayIndex wraps its ItemsSource change the same way.
            this.isEvent = false;
            CmbDeckDisplay.SelectedValue = deckInfo.DisplayIndex;
            this.isEvent = true;
            // With IsCostLimited true and LimitedCost 300, costMax becomes 300; otherwise it comes
            // from GetCostMax().
            if (deckInfo.IsCostLimited)
            {
                costMax = deckInfo.LimitedCost;
            }
            else
            {
                costMax = GetCostMax();
            }
            // The counts come from the tables that LoadDeck just refilled, and ReCalcAll runs
            // last, after costMax is set.
            LblMainInfo.Content = dsMainSelect.Card.Count.ToString();
            SetSubInfo(dsSubSelect.Card.Count);
            ReCalcAll();
        }
        /// <summary>
        /// デッキを保存します
        /// </summary>
        private void SaveDeckNumber()
        {
            // The stored Power, BasePower and Cost are whatever the current fields hold at call
            // time, so they reflect the most recent calculation rather than being recomputed here.
            deckManager.EditDeckInfo(deckInfoRow =>
            {
                deckInfoRow.Power = currentPower;
                deckInfoRow.BasePower = currentBasePower;
                deckInfoRow.Cost = currentCost;
                deckInfoRow.MainCount = dsMainSelect.Card.Count;
                deckInfoRow.SubCount = dsSubSelect.Card.Count;
            });

            // IDs are passed in table row order, which is the order LoadDeck later restores
            // through AddSelect.
            deckManager.SaveDeck(dsMainSelect.Card.Select(r => r.ID).ToList(), dsSubSelect.Card.Select(r => r.ID).ToList());
        }
        private bool IsDeckLock()
        {
            // When there is no current deck info, the null-conditional yields null, which is not
            // true, so the deck counts as unlocked.
            return deckManager.CurrentDeckInfo?.Lock == true;
        }

        private void CreateDeckDisplayIndex()
        {
            this.isEvent = false;
            // The combo lists 1 through the highest DisplayIndex across all decks; for example, a
            // highest value of 5 gives 1, 2, 3, 4, 5.
            CmbDeckDisplay.ItemsSource = Enumerable.Range(1, deckManager.GetDeckInfoList().Max(r => r.DisplayIndex));
            this.isEvent = true;
        }
        #endregion


        /// <summary>
        /// Clicking a toggle that is already checked would uncheck it, so it is forced back on and
        /// one of the deck filters always stays selected.
        /// </summary>
        private void TBtn_Click(object sender, RoutedEventArgs e)
        {
            ((System.Windows.Controls.Primitives.ToggleButton)sender).IsChecked = true;
        }

        private void DataGridSorting(object sender, DataGridSortingEventArgs e)
        {
            DataGridUtility.DataGridSorting(sender, e);
        }

        /// <summary>
        /// 指定したタブに背景画像を設定します
        /// </summary>
        /// <param name="index">対象index</param>
        /// <param name="source">対象画像</param>
        /// <param name="stretch">縦:[VTop,VCenter,VBottom] 横[HLeft,HCenter,HRight]</param>
        internal void SetBackgroundImage(int index, BitmapImage source, string stretch)
        {
            // An image that is wider than the window in proportion gets its vertical anchor turned
            // into the matching horizontal one. A 1000×500 image (ratio 0.5) in an 800×600 window
            // (0.75) turns VTop into HLeft. Horizontal values pass through unchanged.
            if (source.Height / source.Width < this.Height / this.Width)
            {
                switch (stretch)
                {
                    case "VTop":
                        stretch = "HLeft"; break;
                    case "VCenter":
                        stretch = "HCenter"; break;
                    case "VBottom":
                        stretch = "HRight"; break;
                }
            }
            // index is cast to MainWindowTab and used as the key into imageList.
            MainWindowTab tab = (MainWindowTab)index;
            var image = imageList[tab];
            image.Source = source;
            ImageUtility.SetBackgroundImageStretch(image, stretch);
        }
        /// <summary>
        /// ウインドウの透明/不透明を設定します
        /// </summary>
        /// <param name="isTransparency"></param>
        public void ChangeWindowsTransparency(bool isTransparency)
        {
            // Transparent mode sets every tab image to 0.7 opacity and the window background to
            // Transparent. Opaque mode restores opacity 1 and the WindowBackground resource, and
            // the `as` cast leaves the background null if that resource is not a Brush.
            if (isTransparency)
            {
                foreach (KeyValuePair<MainWindowTab, Image> tabImage in imageList)
                {
                    tabImage.Value.Opacity = 0.7;
                }
                this.Background = System.Windows.Media.Brushes.Transparent;
            }
            else
            {
                foreach (KeyValuePair<MainWindowTab, Image> tabImage in imageList)
                {
                    tabImage.Value.Opacity = 1;
                }
                this.Background = FindResource("WindowBackground") as System.Windows.Media.Brush;
            }
        }
    }
}
