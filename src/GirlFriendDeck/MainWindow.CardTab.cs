/*
 * Edits cards on the main window's card tab. The form is read into a DsCards row, and changes are
 * pushed into the display, deck and selection tables. The update and delete handlers write the
 * card dataset and save it through DataSetManager. They then clear the deck and petit calculators'
 * cached results for that card and recalculate. ReDispOrder and UpdateCardRow keep display order
 * and the derived tables in step, while the checkbox handlers keep the skill options consistent
 * and popup search lists fill the girl name and friend name combo boxes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GirlFriendCommon;
using GirlFriendDeck.Controls;
using GirlFriendDeck.DataSets;
using GirlFriendDeck.Utilities;
using Microsoft.Win32;

namespace GirlFriendDeck
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : GFMainWindow
    {
        #region カードタブ処理

        /// <summary>
        /// 入力された値をカード情報データセットの行にセット
        /// </summary>
        /// <param name="cardRow">カード情報データセット行</param>
        private void GetInputCardInfo(DsCards.CardsRow cardRow)
        {
            // Copies every form control into the given row. Empty numeric text boxes fall back to
            // defaults: cost, level and skill level 1; growth, attack, defence and bonus 0;
            // display order 99999. Non-empty text goes through Convert.ToInt32, so non-numeric
            // input throws and reaches the catch in BtnCardUpd_Click.
            cardRow.名前 = this.CmbCardGirlName.SelectedValue.ToString();
            cardRow.属性 = this.CmbCardGirlAttr.SelectedValue.ToString();
            cardRow.コスト = string.IsNullOrEmpty(this.TxtCardGirlCost.Text) ? 1 : Convert.ToInt32(this.TxtCardGirlCost.Text);
            cardRow.Lv = string.IsNullOrEmpty(this.TxtCardGirlLv.Text) ? 1 : Convert.ToInt32(this.TxtCardGirlLv.Text);
            cardRow.成長 = string.IsNullOrEmpty(this.TxtCardGirlProgress.Text) ? 0 : Convert.ToInt32(this.TxtCardGirlProgress.Text);
            cardRow.スキル = this.CmbCardGirlSkill.SelectedValue.ToString();
            cardRow.スキルLv = string.IsNullOrEmpty(this.TxtCardGirlSkillLv.Text) ? 1 : Convert.ToInt32(this.TxtCardGirlSkillLv.Text);
            cardRow.レア = this.CmbCardGirlRare.SelectedValue.ToString();
            cardRow.攻援 = string.IsNullOrEmpty(this.TxtCardGirlAtk.Text) ? 0 : Convert.ToInt32(this.TxtCardGirlAtk.Text);
            cardRow.守援 = string.IsNullOrEmpty(this.TxtCardGirlDef.Text) ? 0 : Convert.ToInt32(this.TxtCardGirlDef.Text);
            cardRow.種別 = this.TxtCardGirlType.Text;
            // Unlike the numeric text boxes, the rank combo text has no empty-text default and is
            // converted directly.
            cardRow.進展 = Convert.ToInt32(this.CmbCardGirlRank.Text);
            cardRow.好感度 = (int)this.CmbCardGirlFavor.SelectedValue;
            cardRow.全属性スキル = ChkCardGirlAllSkill.IsChecked ?? false;
            cardRow.自身スキル = ChkCardGirlOwnSkill.IsChecked ?? false;
            cardRow.同ガールスキル = ChkCardGirlSameSkill.IsChecked ?? false;
            cardRow.プラス副選抜 = ChkCardGirlSubAddSkill.IsChecked ?? false;
            // Builds a semicolon-terminated list in the fixed order Sweet, Cool, Pop; with Sweet
            // and Pop checked the value is "Sweet;Pop;".
            cardRow.スキル属性 =
                (ChkCardGirlSkillSweet.IsChecked ?? false ? "Sweet;" : "") +
                (ChkCardGirlSkillCool.IsChecked ?? false ? "Cool;" : "") +
                (ChkCardGirlSkillPop.IsChecked ?? false ? "Pop;" : "");
            // With no attribute box checked the card's own attribute is used, so attribute Cool
            // yields "Cool;" and the stored value is never empty.
            if (string.IsNullOrEmpty(cardRow.スキル属性))
            {
                cardRow.スキル属性 = cardRow.属性 + ";";
            }
            cardRow.ボーナス有無 = ChkCardGirlBonus.IsChecked ?? false;
            cardRow.ボーナス = string.IsNullOrEmpty(this.TxtCardGirlBonus.Text) ? 0 : Convert.ToInt32(this.TxtCardGirlBonus.Text);
            cardRow.仲良し = this.CmbCardGirlFriendName.SelectedValue.ToString();
            cardRow.ダミー = ChkCardGirlDummy.IsChecked ?? false;
            // The as cast yields null when nothing is selected, instead of calling ToString as the
            // other combo reads do.
            cardRow.特殊センバツ = this.CmbCardGirlSpSelectionBonus.SelectedValue as string;
            cardRow.スイッチ = ChkCardGirlSwitch.IsChecked ?? false;
            cardRow.スイッチモード = ChkCardGirlSwitchMode.IsChecked ?? false;
            cardRow.画像 = this.TxtCardGirlImageName.Text;
            cardRow.表示順 = string.IsNullOrEmpty(this.TxtCardGirlDispOrder.Text) ? 99999 : Convert.ToInt32(this.TxtCardGirlDispOrder.Text);
            cardRow.フリー1 = this.TxtCardGirlFree1.Text;
            cardRow.フリー2 = this.TxtCardGirlFree2.Text;
            cardRow.フリー3 = this.TxtCardGirlFree3.Text;
        }

        #region ボタン制御

        /// <summary>
        /// カード削除ボタンクリック時 (イベントハンドラ)
        /// </summary>
        /// <param name="sender">制御コード</param>
        /// <param name="e">イベント引数</param>
        private void BtnCardDel_Click(object sender, RoutedEventArgs e)
        {
            // Nothing happens unless a card is loaded for editing; currentEditID identifies that
            // card.
            if (!string.IsNullOrEmpty(currentEditID))
            {
                if (!DialogWindow.Show(this, "削除してもよろしいですか？", "確認", DialogWindow.MessageType.Confirm))
                {
                    return;
                }

                // カード情報を削除
                var delRow = this.dsCards.Cards.FirstOrDefault(r => r.ID == currentEditID);
                // The card leaves the shared CardsList dictionary as well as the dataset, so both
                // stay in step.
                if (GirlFriendDeckCommon.CardsList.ContainsKey(delRow.ID))
                {
                    GirlFriendDeckCommon.CardsList.Remove(delRow.ID);
                }
                this.dsCards.Cards.RemoveCardsRow(delRow);

                // カード情報を保存
                DataSetManager.SaveData<DsCards>(this.dsCards);

                // 攻撃・防御選抜カードリストの初期化
                SelectionBonusManager.InitializeAtkSelectionBonusInfo(this.dsCards);
                SelectionBonusManager.InitializeDefSelectionBonusInfo(this.dsCards);

                // 当該カードの各種値をクリア
                this.currentDeckCalc.ClearCacheByID(currentEditID);
                this.currentPetitCalc.ClearCalcResultByID(currentEditID);

                // ガールズ総数更新
                this.LblOwnGirlsCount.Content = this.dsCards.Cards.Rows.Count;

                // 各種一覧からカード情報削除
                this.DeleteCardRow(currentEditID);

                // レイアウトを再表示
                this.RefreshDeckCard();

                // デッキ計算
                this.ReCalcAll();

                // プチコン再計算
                ReCalcPetit();

                // 入力欄クリア
                this.DgCards.SelectedItem = null;
                this.ClearCardInput();
            }
        }

        #endregion

        #region テキストボックス値変更

        #region ガール名称変更

        #region その他編集ボタン制御

        /// <summary>
        /// その他編集ボタンクリック時 (イベントハンドラ)
        /// </summary>
        /// <param name="sender">制御コード</param>
        /// <param name="e">イベント引数</param>
        private void BtnCardGirlEtc_Click(object sender, RoutedEventArgs e)
        {
            // Toggles the extra-fields popup, then restyles the button from the current values.
            this.PopCardGirlEdit.IsOpen = !this.PopCardGirlEdit.IsOpen;
            SetCardGirlEtcButton();
        }

        /// <summary>
        /// その他編集ボタンの切替
        /// </summary>
        private void SetCardGirlEtcButton()
        {
            // The button stays BorderButton only while every extra field is at its default: dummy,
            // bonus and switch unchecked; all three free texts empty; special-selection and friend
            // combos at index 0 or unselected; bonus text empty or "0". Any other value turns it
            // BlueButton. The switch-mode box is not part of the test.
            if (!(this.ChkCardGirlDummy.IsChecked ?? false)
                && string.IsNullOrEmpty(this.TxtCardGirlFree1.Text)
                && string.IsNullOrEmpty(this.TxtCardGirlFree2.Text)
                && string.IsNullOrEmpty(this.TxtCardGirlFree3.Text)
                && this.CmbCardGirlSpSelectionBonus.SelectedIndex <= 0
                && !(this.ChkCardGirlBonus.IsChecked ?? false)
                && !(this.ChkCardGirlSwitch.IsChecked ?? false)
                && this.CmbCardGirlFriendName.SelectedIndex <= 0
                && (string.IsNullOrEmpty(this.TxtCardGirlBonus.Text)
                || this.TxtCardGirlBonus.Text == "0"))
            {
                this.BtnCardGirlEtc.Style = this.FindResource("BorderButton") as Style;
            }
            else
            {
                this.BtnCardGirlEtc.Style = this.FindResource("BlueButton") as Style;
            }
        }

        #endregion

        #region 画像選択ボタン制御

        /// <summary>
        /// 表示順並び変え
        /// </summary>
        private void ReDispOrder(DsCards.CardsRow cardRow)
        {
            // 登録重複確認
            var wkRow = this.dsCards.Cards.FirstOrDefault(
                r => r.ID != cardRow.ID && r.表示順 == cardRow.表示順);
            // Shifting happens only when another card already holds the edited card's display
            // order.
            if (wkRow != null)
            {
                // Takes the other cards at or after that order, sorted ascending.
                var wkRows = this.dsCards.Cards.Where(r => r.表示順 >= cardRow.表示順 && r.ID != cardRow.ID).OrderBy(r => r.表示順).ToList();
                int reOrder = cardRow.表示順;
                // Walks the run of consecutive orders, bumping each by one until a gap absorbs the
                // shift. For example, with others at 5, 6, 7, 9 and the edited card set to 5, they
                // become 6, 7, 8; the 9 stays because it is not 8.
                foreach (var row in wkRows)
                {
                    if (row.表示順 != reOrder)
                    {
                        break;
                    }
                    row.表示順 = ++reOrder;
                    // Each shifted card's display, deck and selection rows are refreshed as well.
                    this.UpdateCardRow(row);
                }
                // Commits the shifted orders in the dataset; BtnCardUpd_Click saves the dataset
                // afterwards, so these changes are written with the edited card.
                dsCards.AcceptChanges();
            }
        }

        #endregion
        #endregion

        #region カード更新ボタン制御

        /// <summary>
        /// カード更新ボタンクリック時 (イベントハンドラ)
        /// </summary>
        /// <param name="sender">制御コード</param>
        /// <param name="e">イベント引数</param>
        private void BtnCardUpd_Click(object sender, RoutedEventArgs e)
        {
            // Nothing happens unless a card is loaded for editing.
            if (!string.IsNullOrEmpty(this.currentEditID))
            {
                try
                {
                    // カード情報更新
                    var updRow = this.dsCards.Cards.FirstOrDefault(r => r.ID == currentEditID);
                    // Writes the form into the existing row. A conversion error thrown here skips
                    // every later step, including saving, and lands in the catch.
                    this.GetInputCardInfo(updRow);
                    // Commits the edited values as the row's current version.
                    updRow.AcceptChanges();

                    // 表示順並び変え
                    this.ReDispOrder(updRow);

                    // 各種一覧のカードテーブル更新
                    this.UpdateCardRow(updRow);

                    // カード情報を保存
                    DataSetManager.SaveData<DsCards>(this.dsCards);

                    // 当該カードの各種値をクリア
                    PetitCalc.CurrentPetitCalc.ClearCalcResultByID(currentEditID);
                    // Both calculators forget their results for this ID, so ReCalcAll and
                    // ReCalcPetit rebuild them from the new values.
                    this.currentDeckCalc.ClearCacheByID(currentEditID);

                    // デッキ計算
                    this.ReCalcAll();

                    // プチコン再計算
                    ReCalcPetit();

                    // 入力欄クリア
                    this.DgCards.SelectedItem = null;
                    this.ClearCardInput();
                }
                catch (Exception)
                {
                    // Any exception from the steps above is reported as missing or invalid input.
                    // ClearCardInput is not reached, so the form keeps the entered values for
                    // correction.
                    DialogWindow.Show(this, "未入力か、不正な値が入力されています", "入力エラー", DialogWindow.MessageType.Error);
                }
            }
        }

        #endregion

        #region カード登録ボタン制御

        /// <summary>
        /// カードクリアボタンクリック時 (イベントハンドラ)
        /// </summary>
        /// <param name="sender">制御コード</param>
        /// <param name="e">イベント引数</param>
        private void BtnCardClear_Click(object sender, RoutedEventArgs e)
        {
            // 入力欄クリア
            this.DgCards.SelectedItem = null;
            // The selection is cleared first so the SelectionChanged handler ignores it rather
            // than reloading the form.
            this.ClearCardInput();
        }

        #endregion

        #region 一覧リストクリック

        /// <summary>
        /// カード情報のリストをクリック時 (イベントハンドラ)
        /// </summary>
        /// <param name="sender">制御コード</param>
        /// <param name="e">イベント引数</param>
        private void DgCards_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A null selection, as set by the clear, update and delete handlers, is ignored; only
            // a real row selection is loaded into the form through SelectDgCardsRow.
            if (this.DgCards.SelectedItem != null)
            {
                this.SelectDgCardsRow();
            }
        }

        #endregion

        #region カード画像読み込み

        /// <summary>
        /// カード画像読み込みボタンクリック時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnCardGirlImage_Click(object sender, RoutedEventArgs e)
        {
            // This is the Microsoft.Win32 dialog, whose ShowDialog returns a nullable bool; null
            // is treated like cancel.
            var dlg = new OpenFileDialog();

            // 表示するファイルの種類を指定
            dlg.Filter = "イメージファイル(*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.wdp;*.tiff)|*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.wdp;*.tiff";

            if (dlg.ShowDialog() ?? false)
            {
                this.SetCardGirlImage(dlg.FileName);
            }
            else
            {
                // A cancelled dialog clears the image name and resets the button rather than
                // keeping the previous file.
                this.SetCardGirlImage(string.Empty);
            }
        }

        /// <summary>
        /// 画像情報セット
        /// </summary>
        /// <param name="fileName"></param>
        private void SetCardGirlImage(string fileName)
        {
            // There are three outcomes. An empty name resets the button to BorderButton with no
            // tooltips. A name whose small image loads gives BlueButton with a 320-high preview
            // tooltip at 0.8 opacity. A name that fails to load gives RedButton with no preview,
            // while the text box still keeps the path.
            if (!string.IsNullOrEmpty(fileName))
            {
                this.TxtCardGirlImageName.Text = fileName;
                this.TxtCardGirlImageName.ToolTip = fileName;
                var img = ImageManager.LoadSmallImage(fileName);
                if (img != null)
                {
                    this.BtnCardGirlImage.Style = this.FindResource("BlueButton") as Style;
                    this.BtnCardGirlImage.ToolTip = new Image
                    {
                        Opacity = 0.8,
                        Height = 320d,
                        Source = img
                    };
                }
                else
                {
                    this.BtnCardGirlImage.Style = this.FindResource("RedButton") as Style;
                    this.BtnCardGirlImage.ToolTip = null;
                }
            }
            else
            {
                this.TxtCardGirlImageName.Text = string.Empty;
                this.TxtCardGirlImageName.ToolTip = null;
                this.BtnCardGirlImage.Style = this.FindResource("BorderButton") as Style;
                this.BtnCardGirlImage.ToolTip = null;
            }
        }

        #endregion

        #region 仲良しガール名称変更
        /// <summary>
        /// 仲良しガール検索ボタンクリック時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnSearchGirlFriendName_Click(object sender, RoutedEventArgs e)
        {
            // Clearing the search text each time the popup opens starts it from an empty filter.
            this.TxtPopSearchGirlFriendName.Text = string.Empty;
            this.PopSearchGirlFriendName.IsOpen = true;
        }

        /// <summary>
        /// ガール名称検索テキスト変更時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TxtPopSearchGirlFriendName_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Filters LstGirlsFriendName by the typed text against the shared girl name list; the
            // girl name search below uses the same helper and source list.
            SearchUtility.SearchListName(
                sender as TextBox,
                this.LstGirlsFriendName,
                GirlFriendDeckCommon.GirlsNameInfoList);
        }

        #region ガール名称リストクリック

        /// <summary>
        /// ガール名称のリストをクリック時 (イベントハンドラ)
        /// </summary>
        /// <param name="sender">制御コード</param>
        /// <param name="e">イベント引数</param>
        private void LstGirlsFriendName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Setting SelectedValue to null at the end re-raises this event with no value, which
            // this guard ignores.
            if (LstGirlsFriendName.SelectedValue == null)
            {
                return;
            }
            // Copies the picked name into the friend combo and closes the popup.
            this.CmbCardGirlFriendName.SelectedValue = LstGirlsFriendName.SelectedValue;
            this.PopSearchGirlFriendName.IsOpen = false;
            // Clearing the list selection lets the same name be picked again on the next search.
            this.LstGirlsFriendName.SelectedValue = null;
        }

        #endregion

        #endregion

        #region ガール名称検索
        /// <summary>
        /// ガール名称検索ボタンクリック時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnSearchGirlName_Click(object sender, RoutedEventArgs e)
        {
            // Same pattern as the friend search: the text is emptied and the popup opened.
            this.TxtPopSearchGirlName.Text = string.Empty;
            this.PopSearchGirlName.IsOpen = true;
        }

        /// <summary>
        /// ガール名称検索テキスト変更時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TxtPopSearchGirlName_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Filters LstGirlsName with the same helper and shared name list as the friend search.
            SearchUtility.SearchListName(
                sender as TextBox,
                this.LstGirlsName,
                GirlFriendDeckCommon.GirlsNameInfoList);
        }

        #region ガール名称リストクリック

        /// <summary>
        /// ガール名称のリストをクリック時 (イベントハンドラ)
        /// </summary>
        /// <param name="sender">制御コード</param>
        /// <param name="e">イベント引数</param>
        private void LstGirlsName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The null that is set at the end re-enters here and is ignored, as in the friend list
            // handler.
            if (LstGirlsName.SelectedValue == null)
            {
                return;
            }
            // Setting the girl combo raises CmbCardGirlName_SelectionChanged, which updates the
            // attribute fields.
            this.CmbCardGirlName.SelectedValue = LstGirlsName.SelectedValue;
            this.PopSearchGirlName.IsOpen = false;
            this.LstGirlsName.SelectedValue = null;
        }

        #endregion


        /// <summary>
        /// ガール名称のコンボボックス値変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CmbCardGirlName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems != null && e.AddedItems.Count > 0)
            {
                // The new item is read from AddedItems and must be a NameInfo; other item types
                // are ignored.
                var nameInfo = e.AddedItems[0] as NameInfo;
                if (nameInfo != null)
                {
                    string wkName = nameInfo.Name;

                    // Looks the girl up by name in the shared GirlsList and copies her attribute
                    // into the attribute combo.
                    var girlsRow = GirlFriendDeckCommon.GirlsList[wkName];
                    this.CmbCardGirlAttr.SelectedValue = girlsRow.属性;
                    // The three attribute boxes follow the girl's attribute by substring match
                    // only while all-attribute is off, so a card marked all-attribute keeps all
                    // three checked.
                    if (!(this.ChkCardGirlAllSkill.IsChecked ?? false))
                    {
                        this.ChkCardGirlSkillSweet.IsChecked = girlsRow.属性.Contains("Sweet");
                        this.ChkCardGirlSkillCool.IsChecked = girlsRow.属性.Contains("Cool");
                        this.ChkCardGirlSkillPop.IsChecked = girlsRow.属性.Contains("Pop");
                    }
                }
            }
        }
        #endregion

        #region スキルチェックボックス制御

        /// <summary>
        /// [レア]コンボボックス値変更時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CmbCardGirlRare_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Acts only while isEvent is true; otherwise the level and growth text keep their
            // current values.
            if (this.isEvent)
            {
                if (e.AddedItems != null && e.AddedItems.Count > 0)
                {
                    // The rarity combo's items are KeyValuePair<Rare, string>. The Rare key gives
                    // the level through Card.GetMaxLv, and growth is set to 100.
                    var addData = (KeyValuePair<Rare, string>)e.AddedItems[0];
                    this.TxtCardGirlLv.Text = GirlFriendCommon.Card.GetMaxLv(addData.Key).ToString();
                    this.TxtCardGirlProgress.Text = "100";
                }
            }
        }

        /// <summary>
        /// [プラス副選抜]チェック制御
        /// </summary>
        /// <param name="isEnabled"></param>
        private void SetChkCardGirlSubAddSkill(bool isEnabled)
        {
            // Disabling also unchecks the box, so a disabled option is never saved as set;
            // enabling leaves its checked state as it was.
            if (!isEnabled)
            {
                this.ChkCardGirlSubAddSkill.IsChecked = false;
                this.ChkCardGirlSubAddSkill.IsEnabled = false;
            }
            else
            {
                this.ChkCardGirlSubAddSkill.IsEnabled = true;
            }
        }

        /// <summary>
        /// [全属性][Sweet][Cool][Pop]チェック制御
        /// </summary>
        /// <param name="isEnabled"></param>
        private void SetChkCardGirlAttrSkill(bool isEnabled)
        {
            // Disabling locks four boxes the way SetChkCardGirlSubAddSkill locks one. Enabling
            // restores only IsEnabled and leaves the attribute boxes' checked states as they are.
            if (!isEnabled)
            {
                // The all-attribute box is unchecked first, so the check below always passes. The
                // three attribute boxes are then reset from the girl's own attribute.
                this.ChkCardGirlAllSkill.IsChecked = false;
                this.ChkCardGirlAllSkill.IsEnabled = false;
                this.ChkCardGirlSkillSweet.IsEnabled = false;
                this.ChkCardGirlSkillCool.IsEnabled = false;
                this.ChkCardGirlSkillPop.IsEnabled = false;
                // With no girl selected the attribute boxes are disabled but keep their checked
                // states.
                string wkName = this.CmbCardGirlName.SelectedValue as string;
                if (!string.IsNullOrEmpty(wkName))
                {
                    var girlsRow = GirlFriendDeckCommon.GirlsList[wkName];
                    if (!(this.ChkCardGirlAllSkill.IsChecked ?? false))
                    {
                        this.ChkCardGirlSkillSweet.IsChecked = girlsRow.属性.Contains("Sweet");
                        this.ChkCardGirlSkillCool.IsChecked = girlsRow.属性.Contains("Cool");
                        this.ChkCardGirlSkillPop.IsChecked = girlsRow.属性.Contains("Pop");
                    }
                }
            }
            else
            {
                this.ChkCardGirlAllSkill.IsEnabled = true;
                this.ChkCardGirlSkillSweet.IsEnabled = true;
                this.ChkCardGirlSkillCool.IsEnabled = true;
                this.ChkCardGirlSkillPop.IsEnabled = true;
            }
        }

        /// <summary>
        /// [自身スキル]チェック制御
        /// </summary>
        private void ChkCardGirlOwnSkill_Click(object sender, RoutedEventArgs e)
        {
            // Delegates to SetChkCardGirlOwnSkill, which holds the actual rules.
            this.SetChkCardGirlOwnSkill();
        }

        /// <summary>
        /// [自身スキル]チェック制御
        /// </summary>
        private void SetChkCardGirlOwnSkill()
        {
            // Own skill and same-girl skill exclude each other, so checking own skill unchecks and
            // locks same-girl. Own skill also locks plus-sub-selection and the attribute boxes,
            // which SetChkCardGirlAttrSkill resets to the girl's attribute.
            if (this.ChkCardGirlOwnSkill.IsChecked ?? false)
            {
                this.ChkCardGirlSameSkill.IsChecked = false;
                this.ChkCardGirlSameSkill.IsEnabled = false;
            }
            else
            {
                this.ChkCardGirlSameSkill.IsEnabled = true;
            }
            this.SetChkCardGirlSubAddSkill(!(this.ChkCardGirlOwnSkill.IsChecked ?? false));
            this.SetChkCardGirlAttrSkill(!(this.ChkCardGirlOwnSkill.IsChecked ?? false));
        }

        /// <summary>
        /// [プラス副選抜]チェック制御
        /// </summary>
        private void ChkCardGirlSubAddSkill_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// [同ガールスキル]チェック制御
        /// </summary>
        private void ChkCardGirlSameSkill_Click(object sender, RoutedEventArgs e)
        {
            // Delegates to SetChkCardGirlSameSkill.
            this.SetChkCardGirlSameSkill();
        }

        /// <summary>
        /// [同ガールスキル]チェック制御
        /// </summary>
        private void SetChkCardGirlSameSkill()
        {
            // Mirrors SetChkCardGirlOwnSkill, except that same-girl skill locks only the attribute
            // boxes and leaves plus-sub-selection untouched.
            if (this.ChkCardGirlSameSkill.IsChecked ?? false)
            {
                this.ChkCardGirlOwnSkill.IsChecked = false;
                this.ChkCardGirlOwnSkill.IsEnabled = false;
            }
            else
            {
                this.ChkCardGirlOwnSkill.IsEnabled = true;
            }
            this.SetChkCardGirlAttrSkill(!(this.ChkCardGirlSameSkill.IsChecked ?? false));
        }

        /// <summary>
        /// [全属性スキル]チェック制御
        /// </summary>
        private void ChkCardGirlAllSkill_Click(object sender, RoutedEventArgs e)
        {
            // Checking all-attribute checks all three boxes and unchecking clears all three;
            // ChkCardGirlSkill_Click handles the reverse direction.
            if (this.ChkCardGirlAllSkill.IsChecked ?? false)
            {
                this.ChkCardGirlSkillSweet.IsChecked = true;
                this.ChkCardGirlSkillCool.IsChecked = true;
                this.ChkCardGirlSkillPop.IsChecked = true;
            }
            else
            {
                this.ChkCardGirlSkillSweet.IsChecked = false;
                this.ChkCardGirlSkillCool.IsChecked = false;
                this.ChkCardGirlSkillPop.IsChecked = false;
            }
        }

        /// <summary>
        /// [全属性スキル]チェック制御
        /// </summary>
        private void ChkCardGirlSkill_Click(object sender, RoutedEventArgs e)
        {
            // All three boxes checked sets all-attribute; if any one is unchecked, all-attribute
            // is cleared.
            if ((this.ChkCardGirlSkillSweet.IsChecked ?? false)
                && (this.ChkCardGirlSkillCool.IsChecked ?? false)
                && (this.ChkCardGirlSkillPop.IsChecked ?? false))
            {
                this.ChkCardGirlAllSkill.IsChecked = true;
            }
            else
            {
                this.ChkCardGirlAllSkill.IsChecked = false;
            }
        }
        #endregion

        /// <summary>
        /// カード情報一覧からカードテーブル行を削除
        /// </summary>
        /// <param name="editId">編集ID</param>
        private void DeleteCardRow(string editId)
        {
            // ドロップダウンリストのリストアイテムを削除
            var deleteDispCard = this.dsDispCard.DispCard.FirstOrDefault(r => r.ID == editId);
            // The display table is treated as holding a row for each card and is removed directly;
            // the deck, main-selection and sub-selection tables hold only some cards, hence their
            // null checks.
            this.dsDispCard.DispCard.RemoveDispCardRow(deleteDispCard);
            // Each table's removal is committed at once with AcceptChanges.
            this.dsDispCard.AcceptChanges();

            // デッキリストのカードを削除
            var deleteDeckCard = this.dsDeckCard.DeckCard.FirstOrDefault(r => r.ID == editId);
            if (deleteDeckCard != null)
            {
                this.dsDeckCard.DeckCard.RemoveDeckCardRow(deleteDeckCard);
                this.dsDeckCard.AcceptChanges();
            }

            // 主選抜カード一覧テーブルを削除
            var deleteMainCard = this.dsMainSelect.Card.FirstOrDefault(r => r.ID == editId);
            if (deleteMainCard != null)
            {
                this.dsMainSelect.Card.RemoveCardRow(deleteMainCard);
                this.dsMainSelect.AcceptChanges();
            }

            // 副選抜カード一覧テーブルを削除
            var deleteSubCard = this.dsSubSelect.Card.FirstOrDefault(r => r.ID == editId);
            if (deleteSubCard != null)
            {
                this.dsSubSelect.Card.RemoveCardRow(deleteSubCard);
                this.dsSubSelect.AcceptChanges();
            }
        }

        /// <summary>
        /// カード情報一覧からカードテーブル行を更新
        /// </summary>
        /// <param name="cardRow">カードテーブル行</param>
        private void UpdateCardRow(DsCards.CardsRow cardRow)
        {
            // 編集ID
            string editId = cardRow.ID;
            // ドロップダウンリスト用
            var updateDispCard = this.dsDispCard.DispCard.FirstOrDefault(r => r.ID == editId);
            // The display row is rebuilt first from the card and the girl's master row, because
            // the deck and selection rows below copy their image and bonus columns from it.
            var girlsRow = GirlFriendDeckCommon.GirlsList[cardRow.名前];
            CardUtility.Disp.SetDispCardRow(cardRow, updateDispCard, girlsRow);
            // The small image is loaded once here, and that same object is assigned to the deck
            // and selection rows below.
            updateDispCard.画像 = ImageManager.LoadSmallImage(cardRow.画像); //小サイズ
            updateDispCard.AcceptChanges();

            // 現在の好感度、デート中に変更した場合に更新
            if (CalcCommon.FavoriteID == editId)
            {
                // If this card is the current favourite or date girl per the CalcCommon IDs, the
                // window's image for that role is replaced too.
                this.ImgFaveGirl.Source = updateDispCard.画像 as System.Windows.Media.ImageSource;
            }
            if (CalcCommon.DateID == editId)
            {
                this.ImgDateGirl.Source = updateDispCard.画像 as System.Windows.Media.ImageSource;
            }

            // 編集行の計算情報を削除
            this.currentDeckCalc.ClearCacheByID(cardRow.ID);

            #region デッキリスト用

            // デッキリスト用
            var updateDeckCard = this.dsDeckCard.DeckCard.FirstOrDefault(r => r.ID == editId);
            if (updateDeckCard != null)
            {
                // Only cards already in the deck list have a row here to refresh.
                CardUtility.Deck.UpdateDeckRow(updateDeckCard, cardRow, girlsRow);
                updateDeckCard.画像 = updateDispCard.画像;
            }
            #endregion

            #region 選抜リスト用

            // 選抜リスト（主）用
            var updateMainCard = this.dsMainSelect.Card.FirstOrDefault(r => r.ID == editId);
            if (updateMainCard != null)
            {
                // Selection rows are refreshed for the current attack or defence mode, as reported
                // by IsAttack().
                CardUtility.Select.UpdateSelectCardRow(updateMainCard, cardRow, this.IsAttack());
                // 選抜ボーナスは専用表示用の値参照
                for (int i = 1; i < 7; i++)
                {
                    // The loop runs i from 1 to 6, copying six attack and six defence
                    // selection-bonus columns by name from the display row.
                    updateMainCard["攻選抜ボーナス" + i.ToString()] = updateDispCard["攻選抜ボーナス" + i.ToString()];
                    updateMainCard["守選抜ボーナス" + i.ToString()] = updateDispCard["守選抜ボーナス" + i.ToString()];
                }
                updateMainCard.画像 = updateDispCard.画像;
            }

            // 選抜リスト（副）用
            var updateSubCard = this.dsSubSelect.Card.FirstOrDefault(r => r.ID == editId);
            if (updateSubCard != null)
            {
                // Same refresh as the main-selection row, applied to the sub-selection row.
                CardUtility.Select.UpdateSelectCardRow(updateSubCard, cardRow, this.IsAttack());
                // 選抜ボーナスは専用表示用の値参照
                for (int i = 1; i < 7; i++)
                {
                    updateSubCard["攻選抜ボーナス" + i.ToString()] = updateDispCard["攻選抜ボーナス" + i.ToString()];
                    updateSubCard["守選抜ボーナス" + i.ToString()] = updateDispCard["守選抜ボーナス" + i.ToString()];
                }
                updateSubCard.画像 = updateDispCard.画像;
            }
            #endregion

        }
        #endregion

        #endregion
    }
}
