/*
 * Keeps a list of owned petit girls and groups them into petit sets. Each owned girl is a master
 * petit girl plus six bonus values. Choosing a master entry in the name list, or an owned row in
 * the grid, fills the input area through SetInput, which records inputPetitGirl and currentEditID.
 * The add, update and delete buttons then act on those two fields. Every change to the owned list
 * goes through SaveMyPetitGirls, which saves the data set, refreshes the shared lists and
 * selection bonus data, flags a deck recalculation and redraws both grids. Initialize has to run
 * before any handler, because it sets up the data set, the set manager and the bonus control
 * arrays.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GirlFriendCommon;
using GirlFriendDeck.DataSets;
using GirlFriendDeck.Utilities;

namespace GirlFriendDeck.Panels
{
    /// <summary>
    /// 所持ぷちガールタブ用パネル
    /// </summary>
    public partial class MyPetitGirlsPanel : UserControl, ITabPanel
    {
        /// <summary>
        /// 所持ぷちガールのデータセット。
        /// </summary>
        private DsMyPetitGirls dsMyPetitGirls = null;

        /// <summary>
        /// ぷちセットの管理。現在のセットを編集します。
        /// </summary>
        private PetitSetManager petitSetManager = null;

        /// <summary>
        /// 入力欄に表示しているぷちガール。
        /// </summary>
        private DsPetitGirls.PetitGirlsRow inputPetitGirl = null;

        /// <summary>
        /// 入力欄で編集している所持ぷちガールのID。新規の場合はnull。
        /// </summary>
        private string currentEditID = null;

        /// <summary>
        /// ボーナス1～6の名前と値の入力欄。
        /// </summary>
        private TextBlock[] lblBonus;
        /// <summary>
        /// Index i in this array pairs with lblBonus[i] and with the master column "ボーナス" + (i +
        /// 1); both arrays stay null until Initialize fills them with six controls.
        /// </summary>
        private TextBox[] txtBonusValue;

        /// <summary>
        /// MyPetitGirlsPanelクラスのインスタンスを初期化します。
        /// </summary>
        public MyPetitGirlsPanel()
        {
            InitializeComponent();
        }

        #region 所持ぷちガール
        /// <summary>
        /// 検索用のテキストが入力された時にぷちガールの名前を検索します。
        /// </summary>
        /// <param name="sender">イベントの発生源。</param>
        /// <param name="e">イベント データ。</param>
        private void TxtSearchPetitName_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Refilters LstPetitName on every text change, using the petit name list and the girls
            // name info list.
            SearchUtility.SearchListPetitName(this.TxtSearchPetitName, this.LstPetitName, GirlFriendDeckCommon.PetitNameList, GirlFriendDeckCommon.GirlsNameInfoList);
        }

        /// <summary>
        /// ぷちガールが選択された時に、新しく追加する所持ぷちガールの入力欄を表示します。
        /// </summary>
        /// <param name="sender">イベントの発生源。</param>
        /// <param name="e">イベント データ。</param>
        private void LstPetitName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The as-cast gives null when the selection is cleared, for example by
            // DgMyPetitGirls_SelectionChanged; in that case the input area is left as it is.
            var petitName = this.LstPetitName.SelectedItem as PetitNameInfo;
            if (petitName != null)
            {
                // PetitNameListはぷちガールの名前・種別・属性・レアから作られている
                var petitGirl = GirlFriendDeckCommon.PetitGirlsList.Values.First(r =>
                    r.名前 == petitName.Name && r.種別 == petitName.Kind && r.属性 == petitName.Attr && r.レア == petitName.Rare);
                // Clearing the grid selection, and then passing null to SetInput, turns the input
                // area into a new entry with currentEditID null, so update and delete do nothing.
                this.DgMyPetitGirls.SelectedItem = null;
                this.SetInput(petitGirl, null);
            }
        }

        /// <summary>
        /// 所持ぷちガールが選択された時に、その値を編集する入力欄を表示します。
        /// </summary>
        /// <param name="sender">イベントの発生源。</param>
        /// <param name="e">イベント データ。</param>
        private void DgMyPetitGirls_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // 一覧の作り直しで選択が外れても入力欄はそのまま
            var dispRow = this.DgMyPetitGirls.SelectedItem.GetRowByItem<DsDispMyPetitGirls.PetitGirlsRow>();
            if (dispRow != null)
            {
                // The owned entry is found by the display row's ID, and its master row is then
                // found by its PetitGirlID.
                var myPetitGirl = GirlFriendDeckCommon.MyPetitGirlsList[dispRow.ID];
                // The name list handler ignores the null selection that this line causes, so it
                // does not overwrite the input set up below.
                this.LstPetitName.SelectedItem = null;
                this.SetInput(GirlFriendDeckCommon.PetitGirlsList[myPetitGirl.PetitGirlID], myPetitGirl);
            }
        }

        /// <summary>
        /// 入力欄のぷちガールを所持ぷちガールに追加します。
        /// </summary>
        /// <param name="sender">イベントの発生源。</param>
        /// <param name="e">イベント データ。</param>
        private void BtnMyPetitAdd_Click(object sender, RoutedEventArgs e)
        {
            if (this.inputPetitGirl != null)
            {
                try
                {
                    // Everything up to AddPetitGirlsRow runs inside the try, so a FormatException
                    // from the bonus parsing, or a non-numeric existing ID in Convert.ToInt32,
                    // shows the error dialog and skips the save. For the new ID, existing IDs "1",
                    // "2" and "5" give "6"; with no rows, DefaultIfEmpty supplies 0, so the first
                    // ID is "1".
                    var newRow = this.dsMyPetitGirls.PetitGirls.NewPetitGirlsRow();
                    // IDは所持ぷちガールのIDの最大値+1
                    newRow.ID = (this.dsMyPetitGirls.PetitGirls.Select(r => Convert.ToInt32(r.ID)).DefaultIfEmpty(0).Max() + 1).ToString();
                    newRow.PetitGirlID = this.inputPetitGirl.ID;
                    newRow.名前 = GirlFriendDeckCommon.Petit.GetPetitGirlName(this.inputPetitGirl);
                    this.SetInputBonusValues(newRow);
                    // The row is added last, so a failure in any earlier step leaves the table
                    // unchanged.
                    this.dsMyPetitGirls.PetitGirls.AddPetitGirlsRow(newRow);
                }
                catch (Exception)
                {
                    DialogWindow.Show(Application.Current.MainWindow, "未入力か、不正な値が入力されています", "入力エラー", DialogWindow.MessageType.Error);
                    return;
                }

                this.SaveMyPetitGirls();
                DialogWindow.Show(Application.Current.MainWindow, "所持ぷちガールを追加しました", "Infomation", DialogWindow.MessageType.Infomation);
            }
        }

        /// <summary>
        /// 編集中の所持ぷちガールのボーナス値を更新します。
        /// </summary>
        /// <param name="sender">イベントの発生源。</param>
        /// <param name="e">イベント データ。</param>
        private void BtnMyPetitUpd_Click(object sender, RoutedEventArgs e)
        {
            if (this.currentEditID != null)
            {
                try
                {
                    // Writes into the row that MyPetitGirlsList returns for currentEditID; nothing
                    // is saved if parsing throws.
                    this.SetInputBonusValues(GirlFriendDeckCommon.MyPetitGirlsList[this.currentEditID]);
                }
                catch (Exception)
                {
                    DialogWindow.Show(Application.Current.MainWindow, "未入力か、不正な値が入力されています", "入力エラー", DialogWindow.MessageType.Error);
                    return;
                }

                this.SaveMyPetitGirls();
            }
        }

        /// <summary>
        /// 編集中の所持ぷちガールを削除し、全てのぷちセットから外します。
        /// </summary>
        /// <param name="sender">イベントの発生源。</param>
        /// <param name="e">イベント データ。</param>
        private void BtnMyPetitDel_Click(object sender, RoutedEventArgs e)
        {
            if (this.currentEditID != null)
            {
                // Show returns false for Cancel, or when the window is closed without OK, and that
                // abandons the delete.
                if (!DialogWindow.Show(Application.Current.MainWindow, "削除してもよろしいですか？", "確認", DialogWindow.MessageType.Confirm))
                {
                    return;
                }

                // The ID is taken out of the petit sets before the row is removed and before
                // currentEditID is cleared, because both of these calls use that ID.
                PetitSetManager.DeletePetitGirl(this.currentEditID);
                this.dsMyPetitGirls.PetitGirls.RemovePetitGirlsRow(GirlFriendDeckCommon.MyPetitGirlsList[this.currentEditID]);
                // The input boxes still show the old values, but update and delete stop acting on
                // the removed ID.
                this.currentEditID = null;
                this.SaveMyPetitGirls();
            }
        }

        /// <summary>
        /// 入力欄にぷちガールのボーナスと値を表示します。
        /// </summary>
        /// <param name="petitGirl">ぷちガール。</param>
        /// <param name="myPetitGirl">編集する所持ぷちガール。新規の場合はnull。</param>
        private void SetInput(DsPetitGirls.PetitGirlsRow petitGirl, DsMyPetitGirls.PetitGirlsRow myPetitGirl)
        {
            // These two fields decide which buttons work: Add needs inputPetitGirl, while update
            // and delete need currentEditID.
            this.inputPetitGirl = petitGirl;
            this.currentEditID = myPetitGirl == null ? null : myPetitGirl.ID;
            this.LblPetitGirlName.Text = GirlFriendDeckCommon.Petit.GetPetitGirlName(petitGirl);

            // Columns use a number suffix: i = 3 reads "ボーナス3" from the master row and "ボーナス値3"
            // from the owned row, and uses the controls at index 2.
            for (int i = 1; i <= 6; i++)
            {
                // ボーナスのある枠だけ値を入力する
                string bonusName = petitGirl["ボーナス" + i.ToString()] as string;
                // The as-cast gives null for a value that is not a string, such as DBNull, so that
                // slot counts as having no bonus.
                this.lblBonus[i - 1].Text = bonusName;
                // A disabled box is read as 0 by SetInputBonusValues.
                this.txtBonusValue[i - 1].IsEnabled = !string.IsNullOrEmpty(bonusName);
                // For a new entry, or a slot with no bonus, the box is emptied; otherwise it shows
                // the stored value through ToString.
                this.txtBonusValue[i - 1].Text = (myPetitGirl != null && !string.IsNullOrEmpty(bonusName)) ? myPetitGirl["ボーナス値" + i.ToString()].ToString() : string.Empty;
            }
        }

        /// <summary>
        /// 入力欄のボーナス値を所持ぷちガールに設定します。ボーナスのない枠は0です。
        /// </summary>
        /// <param name="myPetitGirl">所持ぷちガール。</param>
        /// <exception cref="FormatException">ボーナス値が数値でない場合。値は設定されません。</exception>
        private void SetInputBonusValues(DsMyPetitGirls.PetitGirlsRow myPetitGirl)
        {
            // All six values are parsed before any is written, so a FormatException, which an
            // enabled but empty box also causes, leaves the row untouched. For example, enabled
            // boxes "12.5" and "3" with four disabled ones give 12.5, 3, 0, 0, 0, 0.
            List<double> values = this.txtBonusValue.Select(t => t.IsEnabled ? double.Parse(t.Text) : 0).ToList();
            for (int i = 1; i <= 6; i++)
            {
                // values[i - 1] goes into column "ボーナス値" + i, matching the box order set in
                // Initialize.
                myPetitGirl["ボーナス値" + i.ToString()] = values[i - 1];
            }
        }

        /// <summary>
        /// 所持ぷちガールを保存し、共通データとぷちのセンバツボーナス数に反映して、デッキの再計算を要求します。
        /// </summary>
        private void SaveMyPetitGirls()
        {
            // ShowPetitSet at the end looks up each set ID in MyPetitGirlsList, so the redraw runs
            // after InitMyPetitGirls has been given the current data set. NeedReCalc is set
            // because the bonus data the deck calculation reads has just been rebuilt.
            DataSetManager.SaveData<DsMyPetitGirls>(this.dsMyPetitGirls);
            GirlFriendDeckCommon.InitMyPetitGirls(this.dsMyPetitGirls);
            GirlFriendDeckCommon.CommonData.MyPetitGirls = this.dsMyPetitGirls;
            SelectionBonusManager.InitializeAtkSelectionBonusInfo(this.dsMyPetitGirls);
            SelectionBonusManager.InitializeDefSelectionBonusInfo(this.dsMyPetitGirls);
            GirlFriendDeckCommon.CommonData.NeedReCalc = true;

            ShowPetitGirls(this.DgMyPetitGirls, this.dsMyPetitGirls.PetitGirls);
            this.ShowPetitSet();
        }

        /// <summary>
        /// 所持ぷちガールを表示用に変換してデータグリッドに表示します。
        /// </summary>
        /// <param name="grid">表示先。</param>
        /// <param name="myPetitGirls">所持ぷちガール。</param>
        private static void ShowPetitGirls(DataGrid grid, IEnumerable<DsMyPetitGirls.PetitGirlsRow> myPetitGirls)
        {
            // A new display data set is built on each call, so the grid never keeps rows from an
            // earlier call.
            var dsDisp = new DsDispMyPetitGirls();
            foreach (var row in myPetitGirls)
            {
                CardUtility.Petit.CreateDispMyPetitRow(row, dsDisp);
            }

            // Rows appear in the order of the input sequence; for the set grid, that is the order
            // of the IDs in the set.
            DataGridUtility.SetDataGrid(grid, dsDisp.PetitGirls.AsDataView());
        }
        #endregion

        #region ぷちセット
        /// <summary>
        /// ぷちセットが選択された時に、そのセットを編集対象にします。
        /// </summary>
        /// <param name="sender">イベントの発生源。</param>
        /// <param name="e">イベント データ。</param>
        private void CmbPetitSet_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // 削除で選択が外れた場合は何もしない
            if (e.AddedItems != null && e.AddedItems.Count > 0)
            {
                // The combo items are rows of the set list view. The Index of the picked row makes
                // that set CurrentPetitSet, which the name box and ShowPetitSet then read.
                this.petitSetManager.ChangePetitSet(e.AddedItems[0].GetRowByItem<DsPetitSetting.PetitSetRow>().Index);
                this.TxtPetitSetName.Text = this.petitSetManager.CurrentPetitSet.Name;
                this.ShowPetitSet();
            }
        }

        /// <summary>
        /// ぷちセットを追加して選択します。
        /// </summary>
        /// <param name="sender">イベントの発生源。</param>
        /// <param name="e">イベント データ。</param>
        private void BtnPetitSetAdd_Click(object sender, RoutedEventArgs e)
        {
            // Selects the new set's Index through SelectedValuePath "Index"; the selection change
            // that follows runs CmbPetitSet_SelectionChanged.
            this.CmbPetitSet.SelectedValue = this.petitSetManager.AddPetitSetInfo().Index;
        }

        /// <summary>
        /// 選択中のぷちセットを削除します。最後のセットは削除できません。
        /// </summary>
        /// <param name="sender">イベントの発生源。</param>
        /// <param name="e">イベント データ。</param>
        private void BtnPetitSetDel_Click(object sender, RoutedEventArgs e)
        {
            // The set is captured before asking, so both the message and the delete refer to the
            // same set.
            var petitSet = this.petitSetManager.CurrentPetitSet;
            if (!DialogWindow.Show(Application.Current.MainWindow, "[" + petitSet.Name + "]を削除してもよろしいですか？", "確認", DialogWindow.MessageType.Confirm))
            {
                return;
            }

            // A false return means the set was not deleted, and nothing else is changed.
            if (!this.petitSetManager.DeletePetitSetInfo(petitSet.Index))
            {
                DialogWindow.Show(Application.Current.MainWindow, "最後のぷちセットは削除できません", DialogWindow.MessageType.Error);
                return;
            }

            GirlFriendDeckCommon.CommonData.NeedReCalc = true;
            // Deleting clears the combo selection, which the selection handler ignores; selecting
            // index 0 makes a set current again.
            this.CmbPetitSet.SelectedIndex = 0;
        }

        /// <summary>
        /// 選択中のぷちセットの名前を変更します。
        /// </summary>
        /// <param name="sender">イベントの発生源。</param>
        /// <param name="e">イベント データ。</param>
        private void BtnPetitSetRename_Click(object sender, RoutedEventArgs e)
        {
            // The combo shows Name through DisplayMemberPath.
            this.petitSetManager.EditPetitSetInfo(r => r.Name = this.TxtPetitSetName.Text);
        }

        /// <summary>
        /// 選択中の所持ぷちガールをぷちセットに入れます。1セット3人までです。
        /// </summary>
        /// <param name="sender">イベントの発生源。</param>
        /// <param name="e">イベント データ。</param>
        private void BtnPetitSetGirlAdd_Click(object sender, RoutedEventArgs e)
        {
            // The ID comes from the owned grid; an ID already in the current set is skipped
            // without a message.
            var dispRow = this.DgMyPetitGirls.SelectedItem.GetRowByItem<DsDispMyPetitGirls.PetitGirlsRow>();
            // 同じぷちガールは二度入れない
            if (dispRow != null && !this.petitSetManager.GetPetitSetId().Contains(dispRow.ID))
            {
                // A false return is reported to the user as the set already holding three girls.
                if (!this.petitSetManager.AddPetitGirl(dispRow.ID, GirlFriendDeckCommon.MyPetitGirlsList[dispRow.ID].名前))
                {
                    DialogWindow.Show(Application.Current.MainWindow, "ぷちセットに入れられるのは3人までです", DialogWindow.MessageType.Error);
                    return;
                }

                // Set contents feed the deck calculation, so every change to a set flags
                // NeedReCalc and redraws the set grid.
                GirlFriendDeckCommon.CommonData.NeedReCalc = true;
                this.ShowPetitSet();
            }
        }

        /// <summary>
        /// ぷちセットで選択中のぷちガールをセットから外します。
        /// </summary>
        /// <param name="sender">イベントの発生源。</param>
        /// <param name="e">イベント データ。</param>
        private void BtnPetitSetGirlDel_Click(object sender, RoutedEventArgs e)
        {
            // The set grid uses the same display row type, so its ID is also an owned ID.
            var dispRow = this.DgPetitSetGirls.SelectedItem.GetRowByItem<DsDispMyPetitGirls.PetitGirlsRow>();
            if (dispRow != null)
            {
                this.petitSetManager.RemovePetitGirl(dispRow.ID);
                GirlFriendDeckCommon.CommonData.NeedReCalc = true;
                this.ShowPetitSet();
            }
        }

        /// <summary>
        /// 現在のぷちセットのぷちガールを表示します。
        /// </summary>
        private void ShowPetitSet()
        {
            // Every ID in the set is looked up in MyPetitGirlsList; both delete paths remove an ID
            // from the sets before the list is rebuilt.
            ShowPetitGirls(this.DgPetitSetGirls, this.petitSetManager.GetPetitSetId().Select(id => GirlFriendDeckCommon.MyPetitGirlsList[id]));
        }
        #endregion

        #region CSV
        /// <summary>
        /// CSVファイルを読み込んで所持ぷちガールを置き換えます。
        /// </summary>
        /// <param name="sender">イベントの発生源。</param>
        /// <param name="e">イベント データ。</param>
        private void BtnMyPetitCSVLoad_Click(object sender, RoutedEventArgs e)
        {
            //確認
            if (!DialogWindow.Show(Application.Current.MainWindow, "所持ぷちガールを書き換えてもよろしいですか？", DialogWindow.MessageType.Confirm))
            {
                return;
            }

            // The callback gets the chosen file name and returns true only when the file's data
            // was accepted.
            CsvUtility.LoadFile(fileName =>
            {
                // The result can be null, and the condition below checks for that.
                var loadedPetitGirls = CsvMyPetitGirls.Load(fileName);

                // 1件以上あり、IDが重複せず、どれもぷちガール一覧にある場合だけ置き換える
                if (loadedPetitGirls != null && loadedPetitGirls.PetitGirls.Any()
                    && loadedPetitGirls.PetitGirls.Select(r => r.ID).Distinct().Count() == loadedPetitGirls.PetitGirls.Count()
                    && loadedPetitGirls.PetitGirls.All(r => GirlFriendDeckCommon.PetitGirlsList.ContainsKey(r.PetitGirlID)))
                {
                    // なくなった所持ぷちガールはぷちセットから外す
                    foreach (var id in GirlFriendDeckCommon.MyPetitGirlsList.Keys.Except(loadedPetitGirls.PetitGirls.Select(r => r.ID)))
                    {
                        // IDs that are owned now but missing from the file are taken out of the
                        // sets. For example, owning 1, 2 and 3 and loading 1 and 3 removes 2. This
                        // keeps ShowPetitSet lookups valid after the save.
                        PetitSetManager.DeletePetitGirl(id);
                    }

                    // The loaded data set replaces the field; SaveMyPetitGirls then gives it to
                    // CommonData.
                    this.dsMyPetitGirls = loadedPetitGirls;
                    // The old edit ID may not exist in the new data, so editing is reset.
                    this.currentEditID = null;
                    this.SaveMyPetitGirls();
                    return true;
                }
                else
                {
                    // Reached for a missing or empty file, duplicate IDs such as "1", "2", "2", or
                    // an unknown PetitGirlID; the current data is left as it was.
                    return false;
                }
            });
        }

        /// <summary>
        /// 所持ぷちガールをCSVファイルに保存します。
        /// </summary>
        /// <param name="sender">イベントの発生源。</param>
        /// <param name="e">イベント データ。</param>
        private void BtnMyPetitCSVSave_Click(object sender, RoutedEventArgs e)
        {
            CsvUtility.SaveFile(fileName =>
            {
                // Writes the current data set as it is and always reports success.
                CsvMyPetitGirls.Save(fileName, this.dsMyPetitGirls);

                return true;
            });
        }
        #endregion

        /// <summary>
        /// データグリッドのソートを行います。
        /// </summary>
        /// <param name="sender">イベントの発生源。</param>
        /// <param name="e">イベント データ。</param>
        private void DataGridSorting(object sender, DataGridSortingEventArgs e)
        {
            DataGridUtility.DataGridSorting(sender, e);
        }

        /// <summary>
        /// 初期化を行います。
        /// </summary>
        void ITabPanel.Initialize()
        {
            // 起動時に読み込まれた所持ぷちガール
            this.dsMyPetitGirls = GirlFriendDeckCommon.CommonData.MyPetitGirls;
            // The manager is created before the combo is bound, because selecting a set reads
            // CurrentPetitSet.
            this.petitSetManager = new PetitSetManager();
            // Array order 1 to 6 is the index order that SetInput and SetInputBonusValues rely on.
            this.lblBonus = new[] { this.LblBonus1, this.LblBonus2, this.LblBonus3, this.LblBonus4, this.LblBonus5, this.LblBonus6 };
            this.txtBonusValue = new[] { this.TxtBonusValue1, this.TxtBonusValue2, this.TxtBonusValue3, this.TxtBonusValue4, this.TxtBonusValue5, this.TxtBonusValue6 };

            //ぷちガールの名前リスト
            this.LstPetitName.DisplayMemberPath = "Display";
            this.LstPetitName.ItemsSource = GirlFriendDeckCommon.PetitNameList;

            //所持ぷちガール一覧
            ShowPetitGirls(this.DgMyPetitGirls, this.dsMyPetitGirls.PetitGirls);

            //ぷちセット（選択で現在のセットを表示）
            this.CmbPetitSet.SelectedValuePath = "Index";
            this.CmbPetitSet.DisplayMemberPath = "Name";
            this.CmbPetitSet.ItemsSource = PetitSetManager.GetPetitSetList().AsDataView();
            // Setting SelectedValue raises CmbPetitSet_SelectionChanged, which uses
            // petitSetManager and ShowPetitSet, so this step comes after the fields above are set.
            this.CmbPetitSet.SelectedValue = this.petitSetManager.CurrentPetitSet.Index;
        }

        /// <summary>
        /// タブが選択された時に呼ばれます。
        /// </summary>
        void ITabPanel.Active()
        {
        }

        /// <summary>
        /// 別のタブが選択された時に呼ばれます。
        /// </summary>
        void ITabPanel.Deactive()
        {
        }

        /// <summary>
        /// タブが破棄される時に呼ばれます。
        /// </summary>
        void ITabPanel.Remove()
        {
        }

        /// <summary>
        /// パネルの有効期間を取得します。毎回作り直して、ぷちガール一覧の読み直しを反映します。
        /// </summary>
        TabPanelPeriod ITabPanel.PanelPeriod
        {
            get
            {
                return TabPanelPeriod.Instant;
            }
        }
    }
}
