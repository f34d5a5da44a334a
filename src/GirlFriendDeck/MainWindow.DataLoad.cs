/*
 * Loads girl, petit girl and card data into the main window's lists and combo boxes, upgrades card
 * data saved in older formats, and handles tab switches, card additions and reloads requested by
 * child panels. Master data goes from the DataSets into GirlFriendDeckCommon, whose shared lists
 * then back the bindings here, and ReadCards passes each owned card row in dsCards to
 * CreateDispCardRow and CreateDeckCardRow. The isEvent field is cleared around programmatic source
 * and selection changes so that selection handlers only react to the user. Recalculation is partly
 * deferred: the Settings tab sets NeedReCalc and ReCalcPetit sets NeedReCalcPetit, and the Deck
 * tab runs ReCalcAll on its next visit, while the reload callbacks recalculate at once.
 */
using GirlFriendCommon;
using GirlFriendDeck.Controls;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace GirlFriendDeck
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : GFMainWindow
    {
        /// <summary>
        /// Fills the special selection bonus combo with a blank first entry followed by only the
        /// bonuses flagged IsAppend or IsSpecial, so no bonus can be chosen. Because both the
        /// display path and the value path are Name, the selected value is the bonus name string.
        /// </summary>
        private void SetSelectionBonusInfo()
        {
            CmbCardGirlSpSelectionBonus.DisplayMemberPath = "Name";
            CmbCardGirlSpSelectionBonus.SelectedValuePath = "Name";
            List<SelectionBonus.SelectionBonusInfo> l = new List<SelectionBonus.SelectionBonusInfo>();
            l.Add(new SelectionBonus.SelectionBonusInfo() { Name = string.Empty });
            l.AddRange(SelectionBonus.GetSelectionBonusInfo(r => r.IsAppend || r.IsSpecial));
            CmbCardGirlSpSelectionBonus.ItemsSource = l;
        }

        /// <summary>
        /// Saves the window position and size, then the deck card numbers, while the window closes.
        /// Any exception is written to the error log and swallowed, so a failed save does not stop
        /// the close, and e.Cancel is never touched.
        /// </summary>
        private void Window_Closing_1(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try 
	        {
                    // ウィンドウ位置・サイズの保存
                    SettingsManager.SaveSettings<DataSets.DsSetting>(dsSetting =>
                    {
                        // Only the first Window row is updated. When the settings hold no Window
                        // row, position and size are not stored.
                        if (dsSetting.Window.Count > 0)
                        {
                            var window = dsSetting.Window[0];
                            window.PosX = this.Left;
                            window.PosY = this.Top;
                            window.Height = this.Height;
                            window.Width = this.Width;
                        }
                    });

                    // 編成カードシリアルナンバーの保存
                    SaveDeckNumber();
	        }
	        catch (Exception ex)
	        {
                GFLogger.WriteErrorLog(ex);
	        }
        }

        /// <summary>
        /// Initializes the shared girl data and the girl selection bonuses from dsGirls, then binds
        /// the name lists. The card name combo and the Girls-tab name list share
        /// GirlFriendDeckCommon.GirlsNameInfoList directly. The girlfriend combo and the girlfriend
        /// list share one separate filtered list. ReLoadGirls also calls this method, and the
        /// rebinding replaces the earlier sources.
        /// </summary>
        private void LoadGirls(DataSets.DsGirls dsGirls)
        {
            GirlFriendDeckCommon.InitGirls(dsGirls);
            SelectionBonus.InitGirlSelectionBonus(dsGirls);

            // カードタブのコンボボックスの設定
            CmbCardGirlName.SelectedValuePath = "Name";
            CmbCardGirlName.DisplayMemberPath = "Display";
            CmbCardGirlName.ItemsSource = GirlFriendDeckCommon.GirlsNameInfoList;

            // カードタブのガールフレンド用のコンボボックスの設定
            List<NameInfo> girlsFriendNameInfoList = new List<NameInfo>(GirlFriendDeckCommon.GirlsNameInfoList.Count + 1);
            // The girlfriend list starts with an all-empty NameInfo so an empty choice exists, and
            // it drops every name containing "&". Its capacity is Count + 1 to make room for that
            // blank entry.
            girlsFriendNameInfoList.Add(new NameInfo() { Name = string.Empty, Hiragana = string.Empty, Roma = string.Empty, Attr = string.Empty });
            girlsFriendNameInfoList.AddRange(GirlFriendDeckCommon.GirlsNameInfoList.Where(r => !r.Name.Contains("&")));
            CmbCardGirlFriendName.SelectedValuePath = "Name";
            CmbCardGirlFriendName.DisplayMemberPath = "Display";
            CmbCardGirlFriendName.ItemsSource = girlsFriendNameInfoList;

            // ガールズタブのガール名リストボックスの設定
            LstGirlsName.SelectedValuePath = "Name";
            LstGirlsName.DisplayMemberPath = "Display";
            LstGirlsName.ItemsSource = GirlFriendDeckCommon.GirlsNameInfoList;

            // ガールズタブのガールフレンド名リストボックスの設定
            LstGirlsFriendName.SelectedValuePath = "Name";
            LstGirlsFriendName.DisplayMemberPath = "Display";
            LstGirlsFriendName.ItemsSource = girlsFriendNameInfoList;
        }

        /// <summary>
        /// Refreshes the shared petit girl data from dsPetitGirls first, then calls the petit bonus
        /// initializer, which takes no arguments.
        /// </summary>
        private static void LoadPetitGirls(DataSets.DsPetitGirls dsPetitGirls)
        {
            GirlFriendDeckCommon.InitPetitGirls(dsPetitGirls);
            PetitGirlBonus.InitializedPetitGirlBonus();
        }

        /// <summary>
        /// Rebuilds the display data and the shared card lookup from dsCards. cardMax is raised to
        /// the largest numeric ID seen, so AddCardRow can hand out the next ID. For example, IDs
        /// "3" and "17" leave cardMax at 17, and the next new card gets "18". Every ID must parse
        /// as an Int32 or Convert.ToInt32 throws. This method only raises cardMax and never resets
        /// it.
        /// </summary>
        private void ReadCards()
        {
            // ユーザデータの読み取り / 描画データ / 編成データ 　それぞれで分ける
            dsDispCard.Clear();
            GirlFriendDeckCommon.CardsList.Clear();
            foreach (DataSets.DsCards.CardsRow row in dsCards.Cards)
            {
                CreateDispCardRow(row);
                CreateDeckCardRow(row);

                // CardIDの最大値チェック
                if (Convert.ToInt32(row.ID) > cardMax)
                {
                    cardMax = Convert.ToInt32(row.ID);
                }

                // カードIDをキーとしてカードリストを登録
                // ※カード読込から描画用データと編成用データを生成されるので、カードIDは永続的にユニークになるよう注意する
                if (!GirlFriendDeckCommon.CardsList.ContainsKey(row.ID))
                {
                    // With duplicate IDs, the first row keeps the CardsList entry, but every row
                    // still gets display and deck rows.
                    GirlFriendDeckCommon.CardsList.Add(row.ID, row);
                }
            }
        }

        private static void ReadPetitGirls(DataSets.DsMyPetitGirls dsMyPetitGirls)
        {
            GirlFriendDeckCommon.InitMyPetitGirls(dsMyPetitGirls);
        }

        /// <summary>
        /// Upgrades cards saved in older formats when the System row's version differs from
        /// VersionCards. Null columns are filled with defaults. Skill attributes and attributes are
        /// copied from the girl master through GirlFriendDeckCommon.GirlsList, so that list must
        /// already hold every card's girl name. Changes are committed and saved only when something
        /// was modified.
        /// </summary>
        private static void ConvertCards(DataSets.DsCards dsCards)
        {
            bool isUpdate = false;

            // When the stored version matches, the method returns before any row is touched.
            if (dsCards.System.Count > 0 && dsCards.System[0].Version == VersionCards)
            { // バージョン一致、変換不要
                return;
            }

            if (dsCards.System.Count == 0)
            {
                // A file without a System row gets one stamped with VersionCards and is therefore
                // always saved.
                dsCards.System.AddSystemRow(VersionCards);
                isUpdate = true;
            }

            // スキル属性の変換
            if (dsCards.Cards.Count > 0 && dsCards.Cards[0].Isスキル属性Null())
            {
                // The first card row alone decides whether a column conversion runs. When it does
                // run, only rows whose own value is null are filled, and values that are already
                // set are kept.
                foreach (DataSets.DsCards.CardsRow row in dsCards.Cards)
                {
                    if (row.Isスキル属性Null())
                    {
                        // A card with 全属性スキル set gets all three attributes, "Sweet;Cool;Pop;". Any
                        // other card gets its girl's own attribute followed by ";", for example
                        // "Cool;".
                        if (row.全属性スキル)
                        {
                            row.スキル属性 = "Sweet;Cool;Pop;";
                        }
                        else
                        {
                            // GirlsListから属性を参照する
                            var girlRow = GirlFriendDeckCommon.GirlsList[row.名前];
                            row.スキル属性 = girlRow.属性 + ";";
                        }
                        isUpdate = true;
                    }
                }
            }
            // 特殊センバツの変換
            if (dsCards.Cards.Count > 0 && dsCards.Cards[0].Is特殊センバツNull())
            {
                foreach (DataSets.DsCards.CardsRow row in dsCards.Cards)
                {
                    if (row.Is特殊センバツNull())
                    {
                        // Null 特殊センバツ becomes an empty string, and null 仲良し below gets the same
                        // treatment.
                        row.特殊センバツ = string.Empty;
                        isUpdate = true;
                    }
                }
            }
            // プラス副選抜の変換
            if (dsCards.Cards.Count > 0 && dsCards.Cards[0].Isプラス副選抜Null())
            {
                foreach (DataSets.DsCards.CardsRow row in dsCards.Cards)
                {
                    if (row.Isプラス副選抜Null())
                    {
                        row.プラス副選抜 = false;
                        isUpdate = true;
                    }
                }
            }
            // 属性の変換
            // GirlsListから属性を参照する
            if (dsCards.Cards.Count > 0 && dsCards.Cards[0].Is属性Null())
            {
                foreach (DataSets.DsCards.CardsRow row in dsCards.Cards)
                {
                    if (row.Is属性Null())
                    {
                        var girlRow = GirlFriendDeckCommon.GirlsList[row.名前];
                        row.属性 = girlRow.属性;
                        isUpdate = true;
                    }
                }
            }
            // 副なのにスキル属性が設定されていないものの修正
            foreach (DataSets.DsCards.CardsRow row in dsCards.Cards)
            {
                // Unlike the conversions above, this pass checks every card without a first-row
                // test. A card qualifies when its skill starts with 副, 全属性スキル is not set, and its
                // スキル属性 names none of Sweet, Pop or Cool. Such a card is switched to an
                // all-attribute skill.
                if (!string.IsNullOrEmpty(row.スキル) && row.スキル.StartsWith("副") && !row.全属性スキル
                    && !row.スキル属性.Contains("Sweet") && !row.スキル属性.Contains("Pop") && !row.スキル属性.Contains("Cool"))
                {
                    row.全属性スキル = true;
                    row.スキル属性 = "Sweet;Pop;Cool";
                    isUpdate = true;
                }
            }
            // 仲良しの変換
            if (dsCards.Cards.Count > 0 && dsCards.Cards[0].Is仲良しNull())
            {
                foreach (DataSets.DsCards.CardsRow row in dsCards.Cards)
                {
                    if (row.Is仲良しNull())
                    {
                        row.仲良し = string.Empty;
                        isUpdate = true;
                    }
                }
            }
            // スイッチの変換
            if (dsCards.Cards.Count > 0 && dsCards.Cards[0].IsスイッチNull())
            {
                foreach (DataSets.DsCards.CardsRow row in dsCards.Cards)
                {
                    if (row.IsスイッチNull())
                    {
                        // スイッチ and スイッチモード are filled together, but only the null state of スイッチ is
                        // checked.
                        row.スイッチ = false;
                        row.スイッチモード = false;
                        isUpdate = true;
                    }
                }
            }
            // 同ガールスキルの変換
            if (dsCards.Cards.Count > 0 && dsCards.Cards[0].Is同ガールスキルNull())
            {
                foreach (DataSets.DsCards.CardsRow row in dsCards.Cards)
                {
                    if (row.Is同ガールスキルNull())
                    {
                        row.同ガールスキル = false;
                        isUpdate = true;
                    }
                }
            }

            if (isUpdate)
            {
                // The version is stamped only when something changed. AcceptChanges clears the row
                // states before the data set is written.
                dsCards.System[0].Version = VersionCards;
                dsCards.AcceptChanges();

                DataSetManager.SaveData<DataSets.DsCards>(dsCards);
            }
        }

        /// <summary>
        /// タブのダブルクリック時の動作
        /// </summary>
        /// <param name="sender">タブのヘッダ部分</param>
        /// <param name="e">左クリックされた時の情報</param>
        private void TabHeaderDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Double-clicking a tab header toggles the window size through the shared GFMainWindow
            // helper.
            GFMainWindow.ChangeWindowMaximum(this);
        }

        /// <summary>
        /// タブを掴んで左クリックした時の動作
        /// </summary>
        /// <param name="sender">タブのヘッダ部分</param>
        /// <param name="e">左クリックされた時の情報</param>
        private void TabHeaderMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // DragMove lets the user move the window by dragging a tab header.
            DragMove();
        }

        private static void ReCalcPetit()
        {
            // Only raises the flag. The petit recalculation itself happens wherever
            // NeedReCalcPetit is read.
            GirlFriendDeckCommon.CommonData.NeedReCalcPetit = true;
        }
 
        private System.Threading.Tasks.Task<DataTable> GetEmptyDispCardTable()
        {
            // Builds a fresh table for the date girl combo on a thread pool thread. A blank row
            // with 表示順 -1 is unioned with the current display rows, and the result is sorted by
            // 表示順, so the blank row comes first. Union compares DataRow references, so no display
            // row is merged away. CopyToDataTable returns a copy, and dsDispCard itself is left
            // unchanged.
            return System.Threading.Tasks.Task.Run(() =>
            {
                DataSets.DsDispCard dsDispCardEmpty = new DataSets.DsDispCard();
                DataSets.DsDispCard.DispCardRow row0 = dsDispCardEmpty.DispCard.NewDispCardRow();
                row0.ID = string.Empty;
                // -1 sorts this row ahead of every display row whose 表示順 is not negative.
                row0.表示順 = -1;
                row0.名前 = string.Empty;
                row0.姓名 = string.Empty;
                row0.なまえ = string.Empty;
                row0.Name = string.Empty;
                dsDispCardEmpty.DispCard.AddDispCardRow(row0);

                return dsDispCard.DispCard.AsEnumerable().Union(dsDispCardEmpty.DispCard.AsEnumerable()).OrderBy(r => r.表示順).CopyToDataTable();
            });
        }

        /// <summary>
        /// Tidies up the tab being left, then prepares the tab being entered.
        /// </summary>
        private void TabMain_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged bubbles up from the combo boxes and grids inside the tabs, so this
            // Source check limits the work to real tab switches.
            if (e.Source == TabMain)
            {
                if (e.RemovedItems != null && e.RemovedItems.Count > 0)
                {
                    TabItem removeItem = e.RemovedItems[0] as TabItem;
                    if (removeItem != null)
                    {
                        if (removeItem == TabMain.Items[(int)MainWindowTab.Deck])
                        {
                            // Leaving the Deck tab stores the deck card numbers, just as closing
                            // the window does.
                            SaveDeckNumber();
                        }
                        else if (removeItem == TabMain.Items[(int)MainWindowTab.MyCard])
                        {
                            // isEvent is cleared so that dropping the sources does not reach
                            // CmbFaveGirl_SelectionChanged. Otherwise that handler would blank and
                            // save the favorite.
                            isEvent = false;
                            CmbFaveGirl.ItemsSource = null;
                            CmbDateGirl.ItemsSource = null;
                            isEvent = true;
                        }
                        else if (removeItem == TabMain.Items[(int)MainWindowTab.Girls])
                        {
                            // Each panel tab hands its panel to TabHelper when left. An optional
                            // callback receives the panel as its first argument.
                            Utilities.TabHelper.RemoveOrDeactive<Panels.GirlsPanel>(GrdGirls);
                        }
                        else if (removeItem == TabMain.Items[(int)MainWindowTab.MyPetit])
                        {
                            Utilities.TabHelper.RemoveOrDeactive<Panels.MyPetitGirlsPanel>(GrdMyPetit, (p, b) => 
                            {
                                if (GirlFriendDeckCommon.CommonData.NeedReCalc)
                                { // 再計算が必要ならぷちセットを読み直す
                                    // Runs only when the shared NeedReCalc flag is set. A null
                                    // SelectedValue means the chosen petit set no longer exists,
                                    // so the first set is selected instead. Otherwise the same set
                                    // number is applied again so its changed contents are used.
                                    if (CmbDeckPetitSet.SelectedValue == null)
                                    { // 選択中のぷちセットが削除されたので先頭を選ぶ
                                        CmbDeckPetitSet.SelectedIndex = 0;
                                    }
                                    else
                                    {
                                        int deckPetitSetValue = (int)CmbDeckPetitSet.SelectedValue;
                                        SetDeckPetitSet(deckPetitSetValue);
                                    }
                                }
                            });
                        }
                        else if (removeItem == TabMain.Items[(int)MainWindowTab.Petit])
                        {
                            Utilities.TabHelper.RemoveOrDeactive<Panels.PetitGirlsPanel>(GrdPetitGirls);
                        }
                        else if (removeItem == TabMain.Items[(int)MainWindowTab.Indicate])
                        {
                            Utilities.TabHelper.RemoveOrDeactive<Panels.IndicatePanel>(GrdIndicate);
                        }
                        else if (removeItem == TabMain.Items[(int)MainWindowTab.Settings])
                        {
                            Utilities.TabHelper.RemoveOrDeactive<Panels.SettingPanel>(GrdSetting, (p, b) =>
                            {
                                // When the settings panel reports a change, the sub-select info
                                // and the cost cap are refreshed. NeedReCalc is then set so the
                                // Deck tab recalculates on its next visit.
                                if (p.NeedReCalc)
                                {
                                    SetSubInfo(dsSubSelect.Card.Count);
                                    costMax = GetCurrentCostMax();
                                    GirlFriendDeckCommon.CommonData.NeedReCalc = true;
                                }
                            });
                        }
                    }
                }

                switch ((MainWindowTab)TabMain.SelectedIndex)
                {
                    case MainWindowTab.Deck:
                        // The sub-select limit label reads, for example, "/10" when
                        // CalcCommon.SubMax is 10.
                        LblSubMax.Content = "/" + CalcCommon.SubMax.ToString();

                        // まだ描画をしていない状態なら描画する
                        if (GirlFriendDeckCommon.CommonData.NeedReCalc)
                        {
                            // Drawing is deferred until the Deck tab is shown. The current petit
                            // set is applied first so that ReCalcAll works with it.
                            SetDeckPetitSet(currentPetitIndex);
                            ReCalcAll();
                        }
                        break;
                    case MainWindowTab.MyCard:
                        // The favorite combo is filled at once. The date combo is disabled and
                        // filled later, at Background priority, from GetEmptyDispCardTable, so the
                        // tab appears before that copy is built.
                        isEvent = false;
                        CmbFaveGirl.ItemsSource = dsDispCard.DispCard.OrderBy(r => r.表示順).AsDataView();
                        CmbFaveGirl.SelectedValue = CalcCommon.FavoriteID;
                        CmbDateGirl.IsEnabled = false;
                        this.Dispatcher.BeginInvoke(new Action(async () =>
                        {
                            // The handler reset isEvent to true before this deferred work runs, so
                            // the lambda clears it again around its own changes.
                            isEvent = false;
                            CmbDateGirl.ItemsSource = (await GetEmptyDispCardTable()).AsDataView();
                            CmbDateGirl.SelectedValue = CalcCommon.DateID;
                            CmbDateGirl.IsEnabled = true;
                            isEvent = true;
                        }), System.Windows.Threading.DispatcherPriority.Background, null);
                        isEvent = true;

                        // Refreshes each card's deck membership flags every time the tab is
                        // entered.
                        SetDeckUse();
                        break;
                    case MainWindowTab.Girls:
                        // Entering a panel tab creates or reactivates its panel. The callbacks
                        // connect panel delegates back to this window; for example, the Girls
                        // panel reaches ReLoadGirls through its LoadGirls delegate.
                        Utilities.TabHelper.CreateOrActive<Panels.GirlsPanel>(GrdGirls, (p, b) => 
                        {
                            p.LoadGirls = ReLoadGirls; 
                        });
                        break;
                    case MainWindowTab.MyPetit:
                        Utilities.TabHelper.CreateOrActive<Panels.MyPetitGirlsPanel>(GrdMyPetit);
                        break;
                    case MainWindowTab.Petit:
                        Utilities.TabHelper.CreateOrActive<Panels.PetitGirlsPanel>(GrdPetitGirls, (p, b) =>
                        {
                            p.LoadPetitGirls = ReLoadPetitGirls;
                        });
                        break;
                    case MainWindowTab.Indicate:
                        Utilities.TabHelper.CreateOrActive<Panels.IndicatePanel>(GrdIndicate, (p, b) =>
                        {
                            p.AddRow = AddCardRow;
                        });
                        break;
                    case MainWindowTab.Settings:
                        Utilities.TabHelper.CreateOrActive<Panels.SettingPanel>(GrdSetting, (p, b) =>
                        {
                            p.ImageList = this.imageList;
                        });
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Adds a card whose fields are filled by the caller's inputRow. AcceptChanges runs first
        /// so that RejectChanges in the catch undoes only this addition. 表示順 is one past the
        /// highest existing value, so a highest value of 12 gives 13, and an empty table gives 1.
        /// On success the row is registered in CardsList, given display and deck rows, and saved.
        /// Any exception shows an input error instead.
        /// </summary>
        private void AddCardRow(Action<DataSets.DsCards.CardsRow> inputRow)
        {
            dsCards.AcceptChanges();

            try
            {
                DataSets.DsCards.CardsRow newRow = dsCards.Cards.NewCardsRow();
                // cardMax is incremented before inputRow runs, so a failed add still consumes that
                // ID number.
                newRow.ID = (++cardMax).ToString();
                inputRow(newRow);

                newRow.表示順 = (dsCards.Cards.Count > 0) ? dsCards.Cards.Max(r => r.表示順) + 1 : 1;
                dsCards.Cards.AddCardsRow(newRow);
                ReDispOrder(newRow);

                // The owned card counter shows the row count after the addition.
                this.LblOwnGirlsCount.Content = dsCards.Cards.Rows.Count;

                // 全カードから使用していないカードを検索するので、再計算フラグは立てない
                if (!GirlFriendDeckCommon.CardsList.ContainsKey(newRow.ID))
                {
                    GirlFriendDeckCommon.CardsList.Add(newRow.ID, newRow);
                }
                CreateDispCardRow(newRow);
                CreateDeckCardRow(newRow);

                DataSetManager.SaveData<DataSets.DsCards>(dsCards);
                DialogWindow.Show(this, "所持カードを追加しました", "Infomation", DialogWindow.MessageType.Infomation);
            }
            catch (Exception)
            {
                dsCards.RejectChanges();
                DialogWindow.Show(this, "未入力か、不正な値が入力されています", "入力エラー", DialogWindow.MessageType.Error);
            }
        }

        /// <summary>
        /// Reload callback for the petit panel. It reinitializes the petit data, recalculates
        /// everything, raises the petit flag and returns true. Any exception is swallowed and
        /// reported only by returning false.
        /// </summary>
        private bool ReLoadPetitGirls(DataSets.DsPetitGirls dsPetitGirls)
        {
            try
            {
                LoadPetitGirls(dsPetitGirls);

                ReCalcAll();
                ReCalcPetit();

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Reload callback for the Girls panel. After the girl data is reloaded and the selection
        /// bonus info rebuilt, the per-girl bonus columns are copied into every display, deck,
        /// main-select and sub-select row whose 名前 matches. Calculation then restarts from scratch,
        /// and the deck view and card input are refreshed. Any exception makes it return false.
        /// </summary>
        private bool ReLoadGirls(DataSets.DsGirls dsGirls)
        {
            try
            {
                LoadGirls(dsGirls);

                // 選抜ボーナス情報の初期化 (新しいボーナス名を含めて作り直す)
                SelectionBonusManager.InitializeAtkSelectionBonusInfo();
                // Attack and defense are each rebuilt in the same three calls: the base call
                // without arguments, then from the owned cards, then from the owned petit girls.
                SelectionBonusManager.InitializeAtkSelectionBonusInfo(dsCards);
                SelectionBonusManager.InitializeAtkSelectionBonusInfo(dsMyPetitGirls);
                SelectionBonusManager.InitializeDefSelectionBonusInfo();
                SelectionBonusManager.InitializeDefSelectionBonusInfo(dsCards);
                SelectionBonusManager.InitializeDefSelectionBonusInfo(dsMyPetitGirls);

                // The loop visits all four tables once per girl, so the work grows with the number
                // of girls times the number of rows.
                foreach (DataSets.DsGirls.GirlsRow row in dsGirls.Girls)
                {
                    // 描画用情報に入っている副選抜ボーナスを更新
                    foreach (DataSets.DsDispCard.DispCardRow r in dsDispCard.DispCard)
                    {
                        if (r.名前 == row.名前)
                        {
                            CopySelectionBonusRow(row, r);
                        }
                    }
                    // デッキに入っているカードの副選抜ボーナスを更新
                    foreach (DataSets.DsDeckCard.DeckCardRow r in dsDeckCard.DeckCard)
                    {
                        if (r.名前 == row.名前)
                        {
                            CopySelectionBonusRow(row, r);
                        }
                    }
                    // 選抜済みの副選抜ボーナスを更新
                    foreach (DataSets.DsSelectCard.CardRow r in dsMainSelect.Card)
                    {
                        if (r.名前 == row.名前)
                        {
                            CopySelectionBonusRow(row, r);
                        }
                    }
                    foreach (DataSets.DsSelectCard.CardRow r in dsSubSelect.Card)
                    {
                        if (r.名前 == row.名前)
                        {
                            CopySelectionBonusRow(row, r);
                        }
                    }
                }

                // ここはメンバーの加入日選抜による影響がないので、計算を付け根からやり直す
                currentPetitCalc.ClearCalcResult();
                ReCalcAll();
                ReCalcPetit();

                // デッキ単位のスキル指数と攻合計・守合計も再計算して描画
                RefreshDeckCard();

                ClearCardInput();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// For each slot n from 1 to 6, copies source column 攻援n to 攻選抜ボーナスn and 守援n to 守選抜ボーナスn.
        /// Both parameters are plain DataRow, so the destination can be any row type that has those
        /// twelve columns. The as string cast turns a non-string value, such as DBNull, into null.
        /// </summary>
        private static void CopySelectionBonusRow(DataRow src, DataRow dest)
        {
            for (int i = 1; i <= 6; i++)
            {
                dest["攻選抜ボーナス" + i.ToString()] = src["攻援" + i.ToString()] as string;
                dest["守選抜ボーナス" + i.ToString()] = src["守援" + i.ToString()] as string;
            }
        }

        /// <summary>
        /// メイン・サブで使用しているカードの情報を取得
        /// </summary>
        /// <returns>設定項目：計算種別 ⇒ 値：使用しているカードIDの一覧</returns>
        private static Dictionary<CalcType, HashSet<string>> GetDeckAllUse()
        {
            // For each of the four calc types, every saved deck is loaded and its main and sub IDs
            // are collected into one HashSet, so a card used in several decks counts once. For
            // example, 攻援 decks holding "5","7" and "7","9" give {"5","7","9"}.
            Dictionary<CalcType, HashSet<string>> result = new Dictionary<CalcType, HashSet<string>>();

            foreach (CalcType c in new CalcType[] { CalcType.攻援, CalcType.守援, CalcType.レイド, CalcType.ハンターズ })
            {
                HashSet<string> ids = new HashSet<string>();
                string calcType = c.ToString();
                foreach (DataSets.DsDeckInfo.DeckInfoRow row in DeckManager.GetDeckInfoList(calcType))
                {
                    List<string> mainList;
                    List<string> subList;
                    DeckManager.LoadDeck(calcType, row.Number, out mainList, out subList);

                    mainList.ForEach(id => ids.Add(id));
                    subList.ForEach(id => ids.Add(id));
                }

                result.Add(c, ids);
            }

            return result;
        }

        private void SetDeckUse()
        {
            // Loading every saved deck only happens when at least one of the five deck columns is
            // visible. Otherwise the deck picker is hidden and its source is dropped.
            if (DgCards.Columns.Any(c => (c.Header as string == "使用デッキ" && (c.Visibility == System.Windows.Visibility.Visible))
                || (c.Header as string == "攻デッキ" && (c.Visibility == System.Windows.Visibility.Visible))
                || (c.Header as string == "守デッキ" && (c.Visibility == System.Windows.Visibility.Visible))
                || (c.Header as string == "レイドデッキ" && (c.Visibility == System.Windows.Visibility.Visible))
                || (c.Header as string == "ハンターズデッキ" && (c.Visibility == System.Windows.Visibility.Visible))))
            {
                var result = GetDeckAllUse();

                if (DgCards.Columns.Any(c => c.Header as string == "使用デッキ" && (c.Visibility == System.Windows.Visibility.Visible)))
                {
                    this.GrdMyGirlsDeck.Visibility = System.Windows.Visibility.Visible;
                    // The source is set while isEvent is cleared. SelectedIndex 0 is set only
                    // after isEvent is restored, so the selection handler runs for the first deck
                    // and fills 使用デッキ.
                    this.isEvent = false;
                    CmbMyGirlsDeck.DisplayMemberPath = "Name";
                    CmbMyGirlsDeck.SelectedValuePath = "Number";
                    CmbMyGirlsDeck.ItemsSource = deckManager.GetDeckInfoList();
                    this.isEvent = true;
                    CmbMyGirlsDeck.SelectedIndex = 0;
                }
                else
                {
                    this.GrdMyGirlsDeck.Visibility = System.Windows.Visibility.Hidden;
                    CmbMyGirlsDeck.ItemsSource = null;
                }

                // All four flags are set on every display row, whichever of those columns is
                // visible.
                foreach (DataSets.DsDispCard.DispCardRow row in dsDispCard.DispCard)
                {
                    row.攻デッキ = result[CalcType.攻援].Contains(row.ID);
                    row.守デッキ = result[CalcType.守援].Contains(row.ID);
                    row.レイドデッキ = result[CalcType.レイド].Contains(row.ID);
                    row.ハンターズデッキ = result[CalcType.ハンターズ].Contains(row.ID);
                }
            }
            else
            {
                this.GrdMyGirlsDeck.Visibility = System.Windows.Visibility.Hidden;
                CmbMyGirlsDeck.ItemsSource = null;
            }
        }

        private void CmbMyGirlsDeck_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Marks each display row whose ID is in the selected deck and sets the rest to false.
            // The window's current calcType chooses which kind of deck is loaded. Nothing happens
            // while isEvent is false or when no item was added.
            if (this.isEvent && e.AddedItems != null && e.AddedItems.Count > 0)
            {
                HashSet<string> ids = new HashSet<string>();

                List<string> mainList;
                List<string> subList;
                var info = e.AddedItems[0] as DataSets.DsDeckInfo.DeckInfoRow;
                DeckManager.LoadDeck(calcType.ToString(), info.Number, out mainList, out subList);

                mainList.ForEach(id => 
                {
                    if (!ids.Contains(id))
                    {
                        ids.Add(id);
                    }
                });

                subList.ForEach(id => 
                {
                    if (!ids.Contains(id))
                    {
                        ids.Add(id);
                    }
                });

                foreach (DataSets.DsDispCard.DispCardRow row in dsDispCard.DispCard)
                {
                    row.使用デッキ = ids.Contains(row.ID);
                }
            }
        }

        private void TxtSearchOwnCard_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox control = sender as TextBox;
            // Non-empty text filters the card grid by name through SearchUtility. Clearing the
            // text restores the full list sorted by 表示順.
            if (!string.IsNullOrEmpty(control.Text))
            {
                Utilities.SearchUtility.SearchName(control, this.DgCards, dsDispCard);
            }
            else
            {
                Utilities.DataGridUtility.SetDataGrid(this.DgCards, dsDispCard.DispCard.OrderBy(r => r.表示順).AsDataView());
            }
        }

        private void CmbFaveGirl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // When the user picks a favorite, its ID goes to CalcCommon.FavoriteID, and its image
            // is shown in both the image control and its tooltip. An empty selection clears the ID
            // instead. In either case everything is recalculated, the petit flag is raised, and
            // the ID is saved to the first Card row of the settings.
            if (isEvent)
            {
                if (CmbFaveGirl.SelectedValue != null)
                {
                    string id = CmbFaveGirl.SelectedValue as string;
                    CalcCommon.FavoriteID = id;
                    var drow = dsDispCard.DispCard.FirstOrDefault(r => r.ID == id);
                    if (drow != null)
                    {
                        ImgFaveGirl.Source = drow.画像 as System.Windows.Media.ImageSource;
                        (ImgFaveGirl.ToolTip as Image).Source = drow.画像 as System.Windows.Media.ImageSource;
                    }
                }
                else
                {
                    CalcCommon.FavoriteID = string.Empty;
                }
                ReCalcAll();
                ReCalcPetit();
                SettingsManager.SaveSettings<DataSets.DsSetting>(dsSetting =>
                {
                    dsSetting.Card[0].Favorite = CalcCommon.FavoriteID;
                });
            }
        }
    }
}
