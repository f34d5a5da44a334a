/*
 * Moves girls out of the sub selection table (dsSubSelect) back into the deck card table, toggles
 * skill and selection flags from grid clicks, and keeps the deck, main and sub grids mutually
 * exclusive in what they select. When one grid gains a selection, the other two are cleared and
 * SelectBonusList marks that girl's bonuses in LstBonus and shows the matching bonus bars; when it
 * loses its selection, ClearSelectionBonusInfo resets them. A floating count popup is shown per
 * grid while more than one row is selected. The four calc-type toggle handlers save state, switch
 * calcType, run ChangeCalcType, reload 応援値 for every main and sub row from the card list, and
 * finish with ReCalcAll.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows;
using System.Linq;
using System.Data;
using Microsoft.Win32;
using GirlFriendDeck.DataSets;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Windows.Input;
using GirlFriendDeck.Utilities;
using GirlFriendDeck.Panels;
using GirlFriendDeck.Controls;

namespace GirlFriendDeck
{
	public partial class MainWindow : GFMainWindow
	{
		#region EventHandler - Click - BtnSubRemove
		/// <summary>サブのガールを下部へ送るボタンがクリックされたときのイベント</summary>
		private void BtnSubRemove_Click(object sender, RoutedEventArgs e)
		{
			// ロック状態チェック
			if(IsDeckLock()) {
				// The lock check comes first, so a locked deck is never touched; the method
				// returns before reading any selection.
				DialogWindow.Show(this, "デッキがロックされているため編集できません", DialogWindow.MessageType.Error);
				return;
			}
			// 中断時は何もしない
			if(DgDeckSub.SelectedItem == null)
				return;

			// 現在のガールボーナス選択を保存しておく
			string selectedGirlBonusKey = string.Empty;
			// The current bonus key is captured before any rows move, because the recalculations
			// below can change LstBonus; it is written back at the end of the method.
			if(LstBonus.SelectedIndex >= 0) {
				selectedGirlBonusKey = LstBonus.SelectedValue.ToString();
			}

			// 複数選択ならWaitWindowを出す
			if(DgDeckSub.SelectedItems.Count > 1) {
				// The selected rows are copied into a separate list because SelectedItems is a
				// live collection: removing rows from dsSubSelect.Card while looping over it would
				// change the collection during the loop.
				List<DataRowView> selectedRows = new List<DataRowView>();
				foreach(DataRowView drv in DgDeckSub.SelectedItems) {
					selectedRows.Add(drv);
				}

				// DataGridSubをスタンバイ
				DataGridUtility.SetDataGrid(DgDeckCards, GetCurrentDeckCards(), () => {
					// DataGridMainをスタンバイ
					DataGridUtility.SetDataGrid(DgDeckSub, dsSubSelect.Card.AsDataView(), () => {
						// Inside the nested SetDataGrid callbacks, each copied row is mapped by ID
						// to its master card, added to the deck through CreateDeckCardRow, and
						// then removed from the sub table, so a girl is never left in both places.
						foreach(DataRowView drv in selectedRows) {
							DsSelectCard.CardRow sCardRow = drv.Row as DsSelectCard.CardRow;
							DsCards.CardsRow cardRow = GirlFriendDeckCommon.CardsList[sCardRow.ID];

							CreateDeckCardRow(cardRow);

							dsSubSelect.Card.RemoveCardRow(sCardRow);
						}
					});
				});
			}
			else {
				// A single selection takes the direct path with no SetDataGrid wrapping, but it
				// performs the same add-then-remove steps as the multi-select loop.
				DsSelectCard.CardRow selectCardRow = (DgDeckSub.SelectedItem as DataRowView).Row as DsSelectCard.CardRow;
				DsCards.CardsRow cardRow = GirlFriendDeckCommon.CardsList[selectCardRow.ID];

				CreateDeckCardRow(cardRow);

				dsSubSelect.Card.RemoveCardRow(selectCardRow);
			}

			// Noの並び変えを行う
			List<DsSelectCard.CardRow> sortedRows = dsSubSelect.Card.OrderBy(r => r.No).ToList();
			// Renumbers the remaining sub rows to be gap-free in their old order. For example, if
			// rows numbered 1, 2, 3 and 4 remain after removing 2, the rows that were 1, 3 and 4
			// become 1, 2 and 3. AcceptChanges then commits the edits and the removals.
			int currentNo = 1;
			sortedRows.ForEach(r => r.No = currentNo++);
			dsSubSelect.AcceptChanges();

			// The sub count label is refreshed from the table's new row count before the totals
			// are recalculated.
			SetSubInfo(dsSubSelect.Card.Count);

			ReCalcAll();
			ReCalcPetit();

			// ボーナスのイベントを一時止め
			isEvent = false;
			// Writes back the bonus captured earlier, with isEvent held false around the
			// assignment and restored to true right after.
			LstBonus.SelectedValue = selectedGirlBonusKey;
			// ボーナスのイベント再開
			isEvent = true;
		}
		#endregion

		#region AddSelect
		/// <summary>デッキのガールを追加</summary>
		/// <param name="id"></param>
		/// <param name="dsSelect"></param>
		private void AddSelect(string id, DsSelectCard dsSelect)
		{
			// The card is added through CardUtility.Select for the current calcType, and then any
			// deck card row with the same ID is removed. If no such row exists, FirstOrDefault
			// yields null and nothing is removed.
			CardUtility.Select.AddSelect(calcType, id, dsSelect);
			DsDeckCard.DeckCardRow dcRow = dsDeckCard.DeckCard.FirstOrDefault(r => r.ID == id);
			if(dcRow != null)
				dsDeckCard.DeckCard.RemoveDeckCardRow(dcRow);
		}
		#endregion

		#region EventHandler - Click - BtnClearSubSelect
		/// <summary>中央パネルのチェック解除ボタンがクリックされたときのイベント</summary>
		private void BtnClearSubSelect_Click(object sender, RoutedEventArgs e)
		{
			// Clears the 選択 check on every row of the sub table, without recalculating.
			foreach(var row in dsSubSelect.Card) {
				row.選択 = false;
			}
		}
		#endregion

		#region DataGrid - EventHandler - DgDeckMain_MouseLeftButtonUp
		/// <summary>デッキのガール一覧をクリックされたときのイベント</summary>
		private void DgDeckMain_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			// Only clicks that land on a check-box column act; other cells fall through untouched.
			DataGridCellInfo cell = (sender as DataGrid).CurrentCell;
			if(cell.Column is DataGridCheckBoxColumn) {
				DataRowView rowView = cell.Item as DataRowView;
				if(rowView != null) {
					DsSelectCard.CardRow selectCardRow = rowView.Row as DsSelectCard.CardRow;
					if(selectCardRow != null) {
						// The condition reduces to "not スイッチ, or スイッチモード". Here the main grid
						// toggles スキル発動 and recalculates, while the sub grid handles only the
						// opposite case (スイッチ set and スイッチモード clear).
						if(!selectCardRow.スイッチ || (selectCardRow.スイッチ && selectCardRow.スイッチモード)) {
							selectCardRow.スキル発動 = !selectCardRow.スキル発動;
							ReCalcAll();
						}
					}
				}
			}
		}
		#endregion

		#region DataGrid - EventHandler - DgDeckSub_MouseLeftButtonUp
		/// <summary>選択肢のガール一覧をクリックされたときのイベント</summary>
		private void DgDeckSub_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			DataGridCellInfo cell = (sender as DataGrid).CurrentCell;
			if(cell.Column is DataGridCheckBoxColumn) {
				DataRowView rowView = cell.Item as DataRowView;
				if(rowView != null) {
					DsSelectCard.CardRow selectCardRow = rowView.Row as DsSelectCard.CardRow;
					if(selectCardRow != null) {
						// The column is told apart by its header text. The スキル発動 column toggles
						// only for スイッチ rows whose スイッチモード is off, and only that column triggers
						// ReCalcAll. Any other check-box column flips 選択 without a recalculation.
						if((cell.Column.Header as string) == "スキル発動") {
							if(selectCardRow.スイッチ && !selectCardRow.スイッチモード) {
								selectCardRow.スキル発動 = !selectCardRow.スキル発動;
								ReCalcAll();
							}
						}
						else {
							selectCardRow.選択 = !selectCardRow.選択;
						}
					}
				}
			}

		}
		#endregion

		#region 選択数の表示
		/// <summary>指定されたグリッドの選択数を表示</summary>
		/// <param name="grid"></param>
		private void DispDataGridSelectionCount(DataGrid grid)
		{
			// 複数のガールが選択されている場合
			if(grid.SelectedItem != null && grid.SelectedItems.Count > 1) {
				// 既表示なら選択数だけ更新する
				Popup existPopup = FindName("PopCount" + grid.Name) as Popup;
				// One popup per grid is kept under the name "PopCount" plus the grid name. A popup
				// found through FindName is reused: it is reopened, retargeted and has its label
				// updated.
				if(existPopup != null) {
					existPopup.IsOpen = true;
					// The label is reached through the Grid, Border and Label chain built in the
					// else branch, so that structure must stay as it is. For example, three
					// selected rows show "3ガール選択中".
					existPopup.PlacementTarget = grid;
					(((existPopup.Child as Grid).Children[0] as Border).Child as Label).Content = grid.SelectedItems.Count + "ガール選択中";
				}
				else {
					// popupの作成
					Popup popup = new Popup();
					// The popup and all of its children have IsHitTestVisible set to false, so the
					// overlay never takes mouse input away from the grid beneath it.
					Grid grd = new Grid();
					grd.Background = new SolidColorBrush(Color.FromArgb(0x00, 0x00, 0x00, 0x00));
					grd.IsHitTestVisible = false;
					Border b = new Border();
					b.CornerRadius = new CornerRadius(4);
					b.Background = new SolidColorBrush(Color.FromArgb(140, 10, 30, 120));
					b.IsHitTestVisible = false;
					Label l = new Label();
					l.Content = grid.SelectedItems.Count + "ガール選択中";
					l.Margin = new Thickness(8, 2, 8, 2);
					l.IsHitTestVisible = false;
					b.Child = l;
					grd.Children.Add(b);
					popup.Child = grd;
					popup.IsHitTestVisible = false;
					// AllowsTransparency is needed for the transparent Grid background and the
					// semi-transparent rounded Border to render as see-through.
					popup.AllowsTransparency = true;
					popup.Placement = PlacementMode.Top;
					popup.PlacementTarget = grid;
					popup.PopupAnimation = PopupAnimation.Slide;
					popup.Focusable = false;
					popup.AllowDrop = false;
					popup.IsEnabled = false;
					popup.IsOpen = true;
					popup.Name = "PopCount" + grid.Name;
					// Registering the name is what lets FindName locate this popup on later calls.
					RegisterName(popup.Name, popup);
				}
			}
			else {
				// When one row or none is selected, the popup is closed, detached and
				// unregistered. The next multi-selection therefore builds a fresh popup instead of
				// finding this one.
				Popup existPopup = FindName("PopCount" + grid.Name) as Popup;
				if(existPopup != null) {
					existPopup.IsOpen = false;
					existPopup.PlacementTarget = null;
					UnregisterName(existPopup.Name);
				}
			}
		}
		#endregion

		#region
		/// <summary>
		/// Builds the view for the deck cards grid, sorted by 表示順. A toggle whose IsChecked is null
		/// counts as checked because of the "?? true". When the all-deck toggle is off, the rows
		/// are filtered by 属性: Sweet or Cool if that toggle is checked, otherwise Pop as the
		/// fallback.
		/// </summary>
		private DataView GetCurrentDeckCards()
		{
			DataView data;

			// 全ガール
			if(TBtnSelectAllDeck.IsChecked ?? true) {
				data = dsDeckCard.DeckCard.OrderBy(r => r.表示順).AsDataView();
			}
			// ガールの属性
			else {
				string searchAttr;
				if(TBtnSelectSweetDeck.IsChecked ?? true) {
					searchAttr = "Sweet";
				}
				else if(TBtnSelectCoolDeck.IsChecked ?? true) {
					searchAttr = "Cool";
				}
				else {
					searchAttr = "Pop";
				}
				data = dsDeckCard.DeckCard.Where(r => r.属性 == searchAttr).OrderBy(r => r.表示順).AsDataView();
			}
			return data;
		}
		#endregion

		#region Event - SelectChanged - DgDeckCards
		/// <summary>デッキにいるガールの一覧の選択が変更されたとき</summary>
		private void DgDeckCards_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// デッキのガール側を選択したので、選択肢側の選択を解除
			// 選択肢のガールの諸情報、選択するボーナス一覧を自動的に下部に表示する。
			if(DgDeckCards.SelectedItem != null) {
				// 選択変更イベントが発生するのでイベントは動かさない
				DgDeckSub.SelectedItem = null;
				// Clearing the other grids raises their own SelectionChanged, and each of those
				// runs ClearSelectionBonusInfo and closes its popup. That happens before
				// SelectBonusList below, so the marks for this grid's girl are the ones that
				// remain.
				DgDeckMain.SelectedItem = null;
				LstBonus.SelectedItem = null;

				// Only the first selected row drives the bonus display, even when several rows are
				// selected.
				DsDeckCard.DeckCardRow deckCard = (DgDeckCards.SelectedItem as DataRowView).Row as DsDeckCard.DeckCardRow;
				SelectBonusList(deckCard.ID);
			}
			else {
				ClearSelectionBonusInfo();
			}

			DispDataGridSelectionCount(DgDeckCards);
		}
		/// <summary>
		/// Unmarks every bonus entry when LstBonus holds a SelectionBonusCurrentInfo list, and
		/// collapses all seven closed-panel bonus bars.
		/// </summary>
		private void ClearSelectionBonusInfo()
		{
			List<SelectionBonusManager.SelectionBonusCurrentInfo> selBList = LstBonus.ItemsSource as List<SelectionBonusManager.SelectionBonusCurrentInfo>;
			if(selBList != null) {
				foreach(var r in selBList)
					r.IsBonusSelected = false;
			}

			BarClosedSelectionBonusSelect1.Visibility = System.Windows.Visibility.Collapsed;
			BarClosedSelectionBonusSelect2.Visibility = System.Windows.Visibility.Collapsed;
			BarClosedSelectionBonusSelect3.Visibility = System.Windows.Visibility.Collapsed;
			BarClosedSelectionBonusSelect4.Visibility = System.Windows.Visibility.Collapsed;
			BarClosedSelectionBonusSelect5.Visibility = System.Windows.Visibility.Collapsed;
			BarClosedSelectionBonusSelectAdd.Visibility = System.Windows.Visibility.Collapsed;
			BarClosedSelectionBonusSelectEtc.Visibility = System.Windows.Visibility.Collapsed;
		}
		#endregion

		#region Event - SelectChanged - DgDeckMain
		/// <summary>選択肢のガールの出力一覧の選択が変更されたとき</summary>
		private void DgDeckMain_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// 選択肢のガール側を選択したので、デッキ側の選択を解除
			// 選択肢のガールの諸情報、選択するボーナス一覧を自動的に下部に表示する。
			if(DgDeckMain.SelectedItem != null) {
				// 選択変更イベントが発生するのでイベントは動かさない
				DgDeckSub.SelectedItem = null;
				// Same clearing order as the deck grid handler: the other selections are cleared
				// first, then the bonuses for this grid's girl are marked.
				DgDeckCards.SelectedItem = null;
				LstBonus.SelectedItem = null;

				DsSelectCard.CardRow selectCard = (DgDeckMain.SelectedItem as DataRowView).Row as DsSelectCard.CardRow;
				SelectBonusList(selectCard.ID);
			}
			else {
				ClearSelectionBonusInfo();
			}

			DispDataGridSelectionCount(DgDeckMain);
		}
		#endregion

		#region Event - SelectChanged - DgDeckSub
		/// <summary>選択肢のガールの一覧の選択が変更されたとき</summary>
		private void DgDeckSub_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// 選択肢のガール側を選択したので、デッキ側の選択を解除
			// 選択肢のガールの諸情報、選択するボーナス一覧を自動的に下部に表示する。
			if(DgDeckSub.SelectedItem != null) {
				// 選択変更イベントが発生するのでイベントは動かさない
				DgDeckMain.SelectedItem = null;
				// Same clearing order as the deck grid handler: the other selections are cleared
				// first, then the bonuses for this grid's girl are marked.
				DgDeckCards.SelectedItem = null;
				LstBonus.SelectedItem = null;

				DsSelectCard.CardRow selectCard = (DgDeckSub.SelectedItem as DataRowView).Row as DsSelectCard.CardRow;
				SelectBonusList(selectCard.ID);
			}
			else {
				ClearSelectionBonusInfo();
			}

			DispDataGridSelectionCount(DgDeckSub);
		}
		#endregion

		#region 選択するボーナス一覧を取得
		/// <summary>選択肢のガールの一覧からデータを取得、選択するボーナス一覧を取得する</summary>
		private void SelectBonusList(string id)
		{
			// When LstBonus is not bound to a SelectionBonusCurrentInfo list, the cast yields null
			// and the method changes nothing.
			List<SelectionBonusManager.SelectionBonusCurrentInfo> currentBonusInfos = LstBonus.ItemsSource as List<SelectionBonusManager.SelectionBonusCurrentInfo>;

			// 現在設定されているボーナスがないと何もしない。
			if(currentBonusInfos != null) {

				DsCards.CardsRow cardRow = GirlFriendDeckCommon.CardsList[id];
				// The bonus set is looked up by the card's 名前 rather than by its ID.
				SelectionBonus.GirlsSelectionBonus sBonus = SelectionBonus.GetGirlsSelectionBonus(cardRow.名前);
				// 攻援
				if(IsAttack()) {
					// 所持しているボーナスを選択状態にする。
					foreach(var c in currentBonusInfos) {
						// Every entry is set, not only the matching ones, so marks left from an
						// earlier girl are cleared in the same pass.
						c.IsBonusSelected = sBonus.AtkBonus.Contains(c.Name);
					}
					// 5つまでは個別に表示
					for(int i = 1; i <= 5; i++) {
						FrameworkElement bar = FindName("BarClosedSelectionBonusSelect" + i.ToString()) as FrameworkElement;
						// Bars 1 to 5 are found by name and shown when their Tag is in the girl's
						// bonus list. For example, if AtkBonus holds the value in bar 3's Tag,
						// only bar 3 becomes visible among the five.
						if(sBonus.AtkBonus.Contains(bar.Tag)) {
							bar.Visibility = System.Windows.Visibility.Visible;
						}
						else {
							bar.Visibility = System.Windows.Visibility.Collapsed;
						}
					}
					// 6つ以上なら、下のバーにまとめて表示
					BarClosedSelectionBonusSelectEtc.Visibility = sBonus.AtkBonus.Any(b => (BarClosedSelectionBonusSelectEtc.Tag as string).Contains(b)) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
				}
				else {
					// 所持しているボーナスを選択状態にする。
					foreach(var c in currentBonusInfos) {
						// Every calc type other than attack uses DefBonus here; this branch also
						// mirrors the attack branch's bar logic.
						c.IsBonusSelected = sBonus.DefBonus.Contains(c.Name);
					}
					// 5つまでは個別に表示
					for(int i = 1; i <= 5; i++) {
						FrameworkElement bar = FindName("BarClosedSelectionBonusSelect" + i.ToString()) as FrameworkElement;
						if(sBonus.DefBonus.Contains(bar.Tag)) {
							bar.Visibility = System.Windows.Visibility.Visible;
						}
						else {
							bar.Visibility = System.Windows.Visibility.Collapsed;
						}
					}
					// 6つ以上なら、下のバーにまとめて表示
					BarClosedSelectionBonusSelectEtc.Visibility = sBonus.DefBonus.Any(b => (BarClosedSelectionBonusSelectEtc.Tag as string).Contains(b)) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
				}

				// 特殊センバツ
				if(!String.IsNullOrEmpty(cardRow.特殊センバツ)) {
					// 特殊センバツのボーナスを選択状態にする。
					SelectionBonusManager.SelectionBonusCurrentInfo bonusInfo = currentBonusInfos.FirstOrDefault(r => r.Name == cardRow.特殊センバツ);
					// The 特殊センバツ mark is applied after the attack or defence marks, so it adds to
					// them rather than replacing them. The Add bar appears only when its Tag
					// equals that name exactly.
					if(bonusInfo != null)
						bonusInfo.IsBonusSelected = true;
					BarClosedSelectionBonusSelectAdd.Visibility = (BarClosedSelectionBonusSelectAdd.Tag as string) == cardRow.特殊センバツ ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
				}
				else {
					BarClosedSelectionBonusSelectAdd.Visibility = System.Windows.Visibility.Collapsed;
				}
			}
		}
		#endregion

		#region 計算方法の切り替え
		/// <summary>攻援と守援の切り替え</summary>
		private void ChangeCalcType()
		{
			// コンボボックスを入れ替え

			string strCalcType = this.calcType.ToString();
			// deckManager is switched before GetDeckInfoList is called, so the combo box gets the
			// deck list for the new type; the deck number stored in editCalcNumber for that type
			// is then reselected.
			deckManager.ChangeCalcType(strCalcType);

			CreateDeckDisplayIndex();
			CmbDeck.ItemsSource = deckManager.GetDeckInfoList().AsDataView();
			CmbDeck.SelectedValue = editCalcNumber[this.calcType];

			// The brushes are looked up through resource keys indexed by the calc type's string
			// form, so each CalcType value needs an entry in both resource maps.
			LblTotal.Foreground = FindResource(GirlFriendDeckResource.CalcForegroundResource[strCalcType]) as Brush;

			dataGridColumnManager.ChangeType(calcType);

			LblMainInfo.Content = dsMainSelect.Card.Count.ToString();
			SetSubInfo(dsSubSelect.Card.Count);

			// ポップアップが出ていたら、計算種別を変更する。
			if(PopShowCompare.Child != null) {
				// An open compare panel is told the new calc type; when the popup holds nothing,
				// or holds something other than a DeckComparePanel, nothing changes.
				DeckComparePanel dcp = PopShowCompare.Child as DeckComparePanel;
				if(dcp != null){
					dcp.CalcType = this.calcType;
				}
			}

			// タイトル上部の種別カラーを変更
			BdrStatus.Background = FindResource(GirlFriendDeckResource.CalcBackgroundResource[strCalcType])as LinearGradientBrush;
		}
		#endregion

		#region TBtnAtk_Checked
		private void TBtnAtk_Checked(object sender, RoutedEventArgs e)
		{
			// The IsLoaded guard skips this work while the window is still initialising.
			if(this.IsLoaded) {
				// SaveDeckNumber runs while calcType still holds the old type.
				SaveDeckNumber();

				// Only the first checked sibling found is unchecked, which is enough as long as at
				// most one other toggle was checked.
				if(TBtnDef.IsChecked == true) {
					TBtnDef.IsChecked = false;
				}
				else if(TBtnEvent.IsChecked == true) {
					TBtnEvent.IsChecked = false;
				}
				else if(TBtnEventHunters.IsChecked == true) {
					TBtnEventHunters.IsChecked = false;
				}

				GrdRaidBossType.Visibility = System.Windows.Visibility.Hidden;
				LstBonus.Visibility = System.Windows.Visibility.Visible;
				GrdRaidBossInfo.Visibility = System.Windows.Visibility.Collapsed;
				BtnSubFullAuto.Visibility = System.Windows.Visibility.Visible;
				GrdClosedRaidBossInfo.Visibility = System.Windows.Visibility.Collapsed;
				GrdClosedSelectionBonusInfo.Visibility = System.Windows.Visibility.Visible;
				// The closed bonus area's height follows the selection-bonus grid, including its
				// top margin.
				GrdColseDeckBonusInfo.Height = GrdClosedSelectionBonusInfo.Height + GrdClosedSelectionBonusInfo.Margin.Top;

				// 画面表示を行う前に、ボーナスの画面の開閉状態を保存しておく
				this.openDeckBonusInfo[calcType] = ExpDeckBonusInfo.IsOpened;

				// The previous isReCalc is kept, and the flag stays false across the type change
				// and the per-row 応援値 updates; it is restored just before the single ReCalcAll.
				bool orgIsReCalc = isReCalc;
				isReCalc = false;
				this.calcType = CalcType.攻援;
				ChangeCalcType();

				// ボーナスの開閉状態を取得
				ExpDeckBonusInfo.IsOpened = openDeckBonusInfo[calcType]; 

				// 計算種別が変更されたので、メインのガールと選択肢を計算しなおす
				foreach(DsSelectCard.CardRow r in dsMainSelect.Card) {
					DsCards.CardsRow cardRow = GirlFriendDeckCommon.CardsList[r.ID];
					// Attack, レイド and ハンターズ all load 応援値 from 攻援; only the defence handler uses
					// 守援.
					r.応援値 = cardRow.攻援;
				}

				// サブのガールも計算しなおす
				foreach(DsSelectCard.CardRow r in dsSubSelect.Card) {
					DsCards.CardsRow cardRow = GirlFriendDeckCommon.CardsList[r.ID];
					r.応援値 = cardRow.攻援;
				}
				isReCalc = orgIsReCalc;
				ReCalcAll();
			}
		}
		#endregion
		#region TBtnDef_Checked
		private void TBtnDef_Checked(object sender, RoutedEventArgs e)
		{
			if(this.IsLoaded) {
				SaveDeckNumber();

				// Same sequence as TBtnAtk_Checked, with 守援 as the calc type.
				if(TBtnAtk.IsChecked == true) {
					TBtnAtk.IsChecked = false;
				}
				else if(TBtnEvent.IsChecked == true) {
					TBtnEvent.IsChecked = false;
				}
				else if(TBtnEventHunters.IsChecked == true) {
					TBtnEventHunters.IsChecked = false;
				}

				GrdRaidBossType.Visibility = System.Windows.Visibility.Hidden;
				LstBonus.Visibility = System.Windows.Visibility.Visible;
				GrdRaidBossInfo.Visibility = System.Windows.Visibility.Collapsed;
				BtnSubFullAuto.Visibility = System.Windows.Visibility.Visible;
				GrdClosedRaidBossInfo.Visibility = System.Windows.Visibility.Collapsed;
				GrdClosedSelectionBonusInfo.Visibility = System.Windows.Visibility.Visible;
				GrdColseDeckBonusInfo.Height = GrdClosedSelectionBonusInfo.Height + GrdClosedSelectionBonusInfo.Margin.Top;

				// 画面表示を行う前に、ボーナスの画面の開閉状態を保存しておく
				this.openDeckBonusInfo[calcType] = ExpDeckBonusInfo.IsOpened;

				bool orgIsReCalc = isReCalc;
				isReCalc = false;
				this.calcType = CalcType.守援;
				ChangeCalcType();

				// ボーナスの開閉状態を取得
				ExpDeckBonusInfo.IsOpened = openDeckBonusInfo[calcType];

				// 計算種別が変更されたので、メインのガールと選択肢を計算しなおす
				foreach(DsSelectCard.CardRow r in dsMainSelect.Card) {
					DsCards.CardsRow cardRow = GirlFriendDeckCommon.CardsList[r.ID];
					// Defence is the only type that reloads 応援値 from 守援 and also reinitialises the
					// defence selection bonus info before the recalculation.
					r.応援値 = cardRow.守援;
				}

				// サブのガールも計算しなおす
				foreach(DsSelectCard.CardRow r in dsSubSelect.Card) {
					DsCards.CardsRow cardRow = GirlFriendDeckCommon.CardsList[r.ID];
					r.応援値 = cardRow.守援;
				}
				SelectionBonusManager.InitializeDefSelectionBonusInfo(dsCards);

				isReCalc = orgIsReCalc;
				ReCalcAll();
			}
		}
		#endregion
		#region TBtnEvent_Checked
		private void TBtnEvent_Checked(object sender, RoutedEventArgs e)
		{
			if(this.IsLoaded) {
				SaveDeckNumber();

				if(TBtnDef.IsChecked == true) {
					TBtnDef.IsChecked = false;
				}
				else if(TBtnAtk.IsChecked == true) {
					TBtnAtk.IsChecked = false;
				}
				else if(TBtnEventHunters.IsChecked == true) {
					TBtnEventHunters.IsChecked = false;
				}

				// Raid shows the boss type and info panels in place of the bonus list and
				// full-auto button. The closed area is sized from the raid info grid.
				GrdRaidBossType.Visibility = System.Windows.Visibility.Visible;
				LstBonus.Visibility = System.Windows.Visibility.Hidden;
				GrdRaidBossInfo.Visibility = System.Windows.Visibility.Visible;
				BtnSubFullAuto.Visibility = System.Windows.Visibility.Hidden;
				GrdClosedRaidBossInfo.Visibility = System.Windows.Visibility.Visible;
				GrdClosedSelectionBonusInfo.Visibility = System.Windows.Visibility.Collapsed;
				GrdColseDeckBonusInfo.Height = GrdClosedRaidBossInfo.Height + GrdClosedRaidBossInfo.Margin.Top;

				// 画面表示を行う前に、ボーナスの画面の開閉状態を保存しておく
				this.openDeckBonusInfo[calcType] = ExpDeckBonusInfo.IsOpened;

				bool orgIsReCalc = isReCalc;
				isReCalc = false;
				this.calcType = CalcType.レイド;
				ChangeCalcType();
				// ボーナスの開閉状態を取得
				ExpDeckBonusInfo.IsOpened = openDeckBonusInfo[calcType];
				// 計算種別が変更されたので、メインのガールと選択肢を計算しなおす
				foreach(DsSelectCard.CardRow r in dsMainSelect.Card) {
					DsCards.CardsRow cardRow = GirlFriendDeckCommon.CardsList[r.ID];
					// Raid values come from 攻援, the same as attack.
					r.応援値 = cardRow.攻援;
				}

				// サブのガールも計算しなおす
				foreach(DsSelectCard.CardRow r in dsSubSelect.Card) {
					DsCards.CardsRow cardRow = GirlFriendDeckCommon.CardsList[r.ID];
					r.応援値 = cardRow.攻援;
				}
				isReCalc = orgIsReCalc;
				ReCalcAll();
			}
		}
		#endregion
		#region TBtnEventHunters_Checked
		private void TBtnEventHunters_Checked(object sender, RoutedEventArgs e)
		{
			if(this.IsLoaded) {
				SaveDeckNumber();

				if(TBtnDef.IsChecked == true) {
					TBtnDef.IsChecked = false;
				}
				else if(TBtnAtk.IsChecked == true) {
					TBtnAtk.IsChecked = false;
				}
				else if(TBtnEvent.IsChecked == true) {
					TBtnEvent.IsChecked = false;
				}

				GrdRaidBossType.Visibility = System.Windows.Visibility.Hidden;
				LstBonus.Visibility = System.Windows.Visibility.Collapsed;
				GrdRaidBossInfo.Visibility = System.Windows.Visibility.Collapsed;
				BtnSubFullAuto.Visibility = System.Windows.Visibility.Hidden;
				GrdClosedRaidBossInfo.Visibility = System.Windows.Visibility.Collapsed;
				GrdClosedSelectionBonusInfo.Visibility = System.Windows.Visibility.Collapsed;
				// Both closed info grids are collapsed for ハンターズ, so the closed area's height is
				// set to zero.
				GrdColseDeckBonusInfo.Height = 0;

				// 画面表示を行う前に、ボーナスの画面の開閉状態を保存しておく
				this.openDeckBonusInfo[calcType] = ExpDeckBonusInfo.IsOpened;

				bool orgIsReCalc = isReCalc;
				isReCalc = false;
				this.calcType = CalcType.ハンターズ;
				ChangeCalcType();
				// ボーナスの開閉状態を取得
				ExpDeckBonusInfo.IsOpened = openDeckBonusInfo[calcType];
				// 計算種別が変更されたので、メインのガールと選択肢を計算しなおす
				foreach(DsSelectCard.CardRow r in dsMainSelect.Card) {
					DsCards.CardsRow cardRow = GirlFriendDeckCommon.CardsList[r.ID];
					r.応援値 = cardRow.攻援;
				}

				// サブのガールも計算しなおす
				foreach(DsSelectCard.CardRow r in dsSubSelect.Card) {
					DsCards.CardsRow cardRow = GirlFriendDeckCommon.CardsList[r.ID];
					r.応援値 = cardRow.攻援;
				}
				isReCalc = orgIsReCalc;
				ReCalcAll();
			}
		}
		#endregion

		private void TBtnEventHunters_Click(object sender, RoutedEventArgs e)
		{
			// A click toggles the button before Click is raised. Forcing IsChecked back to true
			// means clicking the active button cannot leave all four unchecked.
			TBtnEventHunters.IsChecked = true;
		}
		private void TBtnDef_Click(object sender, RoutedEventArgs e)
		{
			TBtnDef.IsChecked = true;
		}
		private void TBtnAtk_Click(object sender, RoutedEventArgs e)
		{
			TBtnAtk.IsChecked = true;
		}
		private void TBtnEvent_Click(object sender, RoutedEventArgs e)
		{
			TBtnEvent.IsChecked = true;
		}

		private void LstBonus_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			// A double-click clears the bonus list selection and then calls
			// ClearSelectionBonusDisplay.
			LstBonus.SelectedItem = null;
			ClearSelectionBonusDisplay();
		}
	}
}
