/*
 * Handles deck editing on the main window: resetting the card input form, deleting or renumbering
 * owned cards, showing a scrollable gallery of card panels, and moving cards between the
 * owned-card grid and the main and sub selection tables. Most deck edits follow one path: refuse
 * when IsDeckLock is true, change dsMainSelect or dsSubSelect, create or drop rows in the deck
 * card grid, then call ReCalcAll and ReCalcPetit. Where the bonus list selection must survive an
 * edit, it is saved first and restored while isEvent is false, so handlers that check isEvent,
 * such as the raid boss one, skip their work.
 */
using GirlFriendDeck.Controls;
using GirlFriendDeck.DataSets;
using GirlFriendDeck.Panels;
using GirlFriendDeck.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace GirlFriendDeck
{
	/// <summary>
	/// MainWindow.xaml の相互作用ロジック
	/// </summary>
	// メソッドの抽出をスルー
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502")]
	public partial class MainWindow : GFMainWindow
	{
		/// <summary>
		/// カード編集欄をクリアします
		/// </summary>
		private void ClearCardInput()
		{
			// The form's defaults come from the girl currently chosen in CmbCardGirlName, so that
			// combo must already hold a key of GirlsList.
			string selectedGirl = this.CmbCardGirlName.SelectedValue as string;
			var girl = GirlFriendDeckCommon.GirlsList[selectedGirl];

			this.CmbCardGirlAttr.SelectedValue = girl.属性;
			this.CmbCardGirlRare.SelectedValue = GirlFriendCommon.Rare.SSR;
			this.TxtCardGirlType.Text = string.Empty;
			this.CmbCardGirlRank.Text = "3";
			this.CmbCardGirlFavor.SelectedValue = 5;
			this.TxtCardGirlCost.Text = string.Empty;
			this.TxtCardGirlAtk.Text = string.Empty;
			this.TxtCardGirlDef.Text = string.Empty;
			this.CmbCardGirlSkill.SelectedValue = string.Empty;
			this.ChkCardGirlAllSkill.IsChecked = false;
			this.ChkCardGirlOwnSkill.IsChecked = false;
			this.ChkCardGirlOwnSkill.IsEnabled = true;
			this.ChkCardGirlSameSkill.IsChecked = false;
			this.ChkCardGirlSameSkill.IsEnabled = true;
			this.ChkCardGirlSubAddSkill.IsChecked = false;
			this.ChkCardGirlSubAddSkill.IsEnabled = true;
			// Each attribute skill checkbox starts ticked when the girl's attribute contains that
			// attribute's name.
			this.ChkCardGirlSkillSweet.IsChecked = girl.属性.Contains("Sweet");
			this.ChkCardGirlSkillCool.IsChecked = girl.属性.Contains("Cool");
			this.ChkCardGirlSkillPop.IsChecked = girl.属性.Contains("Pop");
			this.SetChkCardGirlAttrSkill(true);
			this.TxtCardGirlSkillLv.Text = "1";
			this.CmbCardGirlFriendName.SelectedIndex = 0;
			this.TxtCardGirlBonus.Text = "0";
			this.ChkCardGirlBonus.IsChecked = false;
			this.ChkCardGirlDummy.IsChecked = false;
			this.CmbCardGirlSpSelectionBonus.SelectedValue = string.Empty;
			this.ChkCardGirlSwitch.IsChecked = false;
			this.ChkCardGirlSwitchMode.IsChecked = false;
			this.TxtCardGirlFree1.Text = string.Empty;
			this.TxtCardGirlFree2.Text = string.Empty;
			this.TxtCardGirlFree3.Text = string.Empty;
			this.SetCardGirlImage(string.Empty);
			// The next display order is one past the highest existing 表示順, so a maximum of 12
			// gives "13"; the count check avoids calling Max on an empty table and yields "1"
			// instead.
			this.TxtCardGirlDispOrder.Text = dsCards.Cards.Count > 0
						 ? (dsCards.Cards.Max(r => r.表示順) + 1).ToString()
						 : "1";

			this.SetCardGirlEtcButton();

			// Clearing currentEditID while enabling add and disabling update leaves the form ready
			// for a new card rather than an edit of an existing one.
			this.currentEditID = string.Empty;

			this.CmbCardGirlName.IsEnabled = true;
			this.BtnCardAdd.IsEnabled = true;
			this.BtnSearchGirlName.IsEnabled = true;
			this.BtnCardUpd.IsEnabled = false;

			this.CmbCardGirlName.Focus();
		}

		private void BtnOwnCardDeleteAll_Click(object sender, RoutedEventArgs e)
		{
			if (!DialogWindow.Show(this, "全所持カードを削除してもよろしいですか？\n削除されたカードは戻せません。\nデッキ内容もすべて失われます。", "確認", DialogWindow.MessageType.Confirm))
			{
				return;
			}

			// The IDs are copied into a list first because rows are removed from dsCards.Cards
			// inside the loop, which would break a live enumeration of the table.
			dsCards.Cards
				.Select(r => r.ID)
				.ToList()
				.ForEach(id =>
				   {
					   var card = dsCards.Cards.FirstOrDefault(r => r.ID == id);
					   // The shared CardsList entry is removed only when present, so a card
					   // missing from it does not stop the deletion.
					   if (GirlFriendDeckCommon.CardsList.ContainsKey(card.ID))
					   {
						   GirlFriendDeckCommon.CardsList.Remove(card.ID);
					   }
					   dsCards.Cards.RemoveCardsRow(card);
					   dsCards.AcceptChanges();
					   // Each row is committed and then passed to DeleteCardRow by ID before the
					   // next one is handled.
					   this.DeleteCardRow(id);
				   });
			// Once every card is gone, both calculators drop their cached results and cardMax
			// returns to 0 before recalculation, so no old card data feeds the new totals.
			currentDeckCalc.ClearCache();
			currentPetitCalc.ClearCalcResult();
			this.cardMax = 0;

			this.ReCalcAll();
			ReCalcPetit();
			// Called after the table is empty, so the display order box is reset to "1".
			this.ClearCardInput();

			DataSetManager.SaveData<DsCards>(dsCards);
		}

		private void BtnOwnCardReDispOrder_Click(object sender, RoutedEventArgs e)
		{
			// Renumbering is refused while the owned-card search popup is open.
			if (PopSearchOwnCard.IsOpen)
			{
				DialogWindow.Show(this, "検索中は表示順の更新はできません", DialogWindow.MessageType.Error);
				return;
			}

			if (!DialogWindow.Show(this, "現在の並び順で表示順の更新を行いますか？", "確認", DialogWindow.MessageType.Confirm))
			{
				return;
			}

			List<DsDispCard.DispCardRow> lstCard = new List<DsDispCard.DispCardRow>();

			// DgCards.Items follows the grid's current sort, so the new numbering matches the
			// order the user sees.
			foreach (DataRowView item in DgCards.Items)
			{
				lstCard.Add(item.Row as DsDispCard.DispCardRow);
			}

			for (int i = 0; i < lstCard.Count; i++)
			{
				// Each card gets its 1-based grid position; the third row gets 表示順 3, and
				// UpdateCardRow is called with the changed card.
				var card = GirlFriendDeckCommon.CardsList[lstCard[i].ID];
				card.表示順 = i + 1;
				this.UpdateCardRow(card);
			}

			DataSetManager.SaveData<DsCards>(dsCards);

			DialogWindow.Show(this, "表示順を更新しました", DialogWindow.MessageType.Infomation);
		}

		private void BtnOwnCardShow_Click(object sender, RoutedEventArgs e)
		{
			PopCardsShow.IsOpen = !PopCardsShow.IsOpen;

			if (PopCardsShow.IsOpen)
			{
				// A blank ShowCardPanel is placed before and after the cards; the scroll handler
				// skips the last child, so the trailing blank panel is never rescaled.
				ShowCardPanel panel = new ShowCardPanel();
				this.PnlCardsShow.Children.Add(panel);

				int cnt = 1;

				foreach (var row in dsDispCard.DispCard.OrderBy(r => r.表示順))
				{
					ShowCardPanel p = new ShowCardPanel();
					// cnt gives each panel a 1-based label in 表示順 order, independent of the stored
					// 表示順 values.
					p.SetCardId(cnt.ToString(), GirlFriendDeckCommon.CardsList[row.ID], row);
					cnt++;

					this.PnlCardsShow.Children.Add(p);
				}

				ShowCardPanel panel2 = new ShowCardPanel();
				this.PnlCardsShow.Children.Add(panel2);
			}
			else
			{
				this.PnlCardsShow.Children.Clear();
			}
		}

		private void PopCardsShow_Closed(object sender, EventArgs e)
		{
			// Closing the popup by any route empties the panel, so the next open builds the
			// gallery again from current data.
			this.PnlCardsShow.Children.Clear();
		}

		private void ScrollViewer_ScrollChanged_1(object sender, ScrollChangedEventArgs e)
		{
			ScrollViewer scroll = sender as ScrollViewer;

			//コントロールの表示中央位置をスクロール位置から取得
			var startX = e.HorizontalOffset + scroll.ViewportWidth /2;

			// Hit-tests the viewport's horizontal centre at a fixed height of 200 to find the
			// panel under it.
			var item = PnlCardsShow.InputHitTest(new Point(startX, 200)) as FrameworkElement;

			var parent = ControlUtility.GetParent(item, PnlCardsShow);
			// When the centre falls in a gap, the test is retried 20 pixels to the left and then
			// 20 pixels to the right.
			if (parent == null)
			{
				item = PnlCardsShow.InputHitTest(new Point(startX - 20, 200)) as FrameworkElement;
				parent = ControlUtility.GetParent(item, PnlCardsShow);
			}
			if (parent == null)
			{
				item = PnlCardsShow.InputHitTest(new Point(startX + 20, 200)) as FrameworkElement;
				parent = ControlUtility.GetParent(item, PnlCardsShow);
			}
			if (parent != null)
			{
				var panel = parent as ShowCardPanel;
				var index = PnlCardsShow.Children.IndexOf(panel);

				var adjAdd = 0.0;

				// Rescales the centre panel and up to two neighbours on each side.
				for (int i = -2; i < 3; i++)
				{
					// Indexes below zero and the last child are skipped.
					if (index + i >= 0 && index + i < PnlCardsShow.Children.Count - 1)
					{
						var dispPnl = PnlCardsShow.Children[index + i] as ShowCardPanel;
						// The distance assumes a 180-pixel slot per panel, shifted by adjAdd,
						// which is the extra width already given to enlarged panels earlier in
						// this loop, plus a quarter of the panel's actual width.
						var dis = Math.Abs(((index + i) * 180) + adjAdd - startX + (dispPnl.ActualWidth / 4));
						// Scale is 180 divided by the distance, clamped to 0.5–0.8: a distance of
						// 200 gives 0.9 and is capped to 0.8, 300 gives 0.6, and 500 gives 0.36
						// and is raised to 0.5.
						var scale = 180 / dis;
						if (scale > 0.8)
						{
							scale = 0.8;
						}
						if (scale < 0.5)
						{
							scale = 0.5;
						}
						if (scale > 0.5)
						{
							// A panel above 0.5 pushes later ones right by 360 × (scale − 0.5); at
							// 0.8 that is 108 pixels.
							adjAdd += 360 * (scale - 0.5);
						}
						dispPnl.SetScale(scale, scale);
					}
				}
			}
		}


		/// <summary>
		/// 総コストを設定
		/// </summary>
		/// <param name="cost">総コスト</param>
		private void SetNewCost(int cost)
		{
			// A cost-limited deck uses its fixed limit instead of the passed cost; with no current
			// deck info costMax is left unchanged, but SetCostInfo still runs.
			var deckInfo = deckManager.CurrentDeckInfo;
			if (deckInfo != null)
			{
				if (deckInfo.IsCostLimited)
				{
					this.costMax = deckInfo.LimitedCost;
				}
				else
				{
					this.costMax = cost;
				}
			}
			this.SetCostInfo();
		}

		private void CmbRaidBossType_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Skipped while isEvent is false, so setting the combo in code does not trigger
			// recalculation.
			if (this.isEvent)
			{
				currentDeckCalc.RaidBossType = (DeckCalc.RaidBoss)CmbRaidBossType.SelectedValue;
				this.ReCalcAll();
			}
		}

		private void BtnClearMain_Click(object sender, RoutedEventArgs e)
		{
			if (this.IsDeckLock())
			{
				DialogWindow.Show(this, "デッキがロックされているため編集できません", DialogWindow.MessageType.Error);
				return;
			}

			// Every main card is first returned to the deck card list, and the main selection is
			// cleared only after the selection view is refreshed.
			foreach (var row in dsMainSelect.Card)
			{
				var card = GirlFriendDeckCommon.CardsList[row.ID];
				this.CreateDeckCardRow(card);
			}

			this.RefreshSelectionCards();

			this.dsMainSelect.Clear();
			LblMainInfo.Content = this.dsMainSelect.Card.Count.ToString();

			this.ReCalcAll();
			ReCalcPetit();
		}

		private void BtnClearSub_Click(object sender, RoutedEventArgs e)
		{
			if (this.IsDeckLock())
			{
				DialogWindow.Show(this, "デッキがロックされているため編集できません", DialogWindow.MessageType.Error);
				return;
			}

			// Sub cards are returned to the deck card list inside the callback given to
			// SetDataGrid for DgDeckCards.
			DataGridUtility.SetDataGrid(this.DgDeckCards, this.GetCurrentDeckCards(), () =>
			{
				foreach (var row in dsSubSelect.Card)
				{
					var card = GirlFriendDeckCommon.CardsList[row.ID];
					this.CreateDeckCardRow(card);
				}
			});

			this.RefreshSelectionCards();

			// The sub grid is unbound before its table is cleared and then bound again to the
			// empty view.
			DgDeckSub.ItemsSource = null;
			this.dsSubSelect.Clear();
			DataGridUtility.SetDataGrid(this.DgDeckSub, this.dsSubSelect.Card.AsDataView());

			this.SetSubInfo(this.dsSubSelect.Card.Count);

			this.ReCalcAll();
			ReCalcPetit();
		}

		private void BtnMainUp_Click(object sender, RoutedEventArgs e)
		{
			if (this.IsDeckLock())
			{
				DialogWindow.Show(this, "デッキがロックされているため編集できません", DialogWindow.MessageType.Error);
				return;
			}

			if (DgDeckMain.SelectedItem != null)
			{
				// The top row cannot move up.
				if (DgDeckMain.SelectedIndex == 0)
				{
					return;
				}

				var index = DgDeckMain.SelectedIndex;
				// Rebuilds the table with the selected row and the one above it swapped; with
				// index 2 among four rows the new order is 0, 2, 1, 3.
				var sel = new DsSelectCard();

				for (int i = 0; i < dsMainSelect.Card.Count; i++)
				{
					if (i == index)
					{
						sel.Card.ImportRow(dsMainSelect.Card[i - 1]);
					}
					else if (i == index - 1)
					{
						sel.Card.ImportRow(dsMainSelect.Card[i + 1]);
					}
					else
					{
						sel.Card.ImportRow(dsMainSelect.Card[i]);
					}
				}

				// dsMainSelect is replaced by the new set and the grid is rebound to it, so any
				// other reference to the old set no longer matches the main deck.
				this.dsMainSelect = sel;
				DgDeckMain.ItemsSource = sel.Card.DefaultView;

				this.ReCalcAll();
				ReCalcPetit();

				// The selection follows the moved card to its new position.
				DgDeckMain.SelectedIndex = index - 1;
			}
		}

		private void BtnMainDown_Click(object sender, RoutedEventArgs e)
		{
			if (this.IsDeckLock())
			{
				DialogWindow.Show(this, "デッキがロックされているため編集できません", DialogWindow.MessageType.Error);
				return;
			}

			if (DgDeckMain.SelectedItem != null)
			{
				// The bottom row cannot move down.
				if (DgDeckMain.SelectedIndex == dsMainSelect.Card.Count - 1)
				{
					return;
				}

				var index = DgDeckMain.SelectedIndex;
				var sel = new DsSelectCard();

				for (int i = 0; i < dsMainSelect.Card.Count; i++)
				{
					if (i == index)
					{
						// Mirror of the move up: the selected row and the one below are swapped,
						// so index 1 among four rows gives 0, 2, 1, 3.
						sel.Card.ImportRow(dsMainSelect.Card[i + 1]);
					}
					else if (i == index + 1)
					{
						sel.Card.ImportRow(dsMainSelect.Card[i - 1]);
					}
					else
					{
						sel.Card.ImportRow(dsMainSelect.Card[i]);
					}

				}

				this.dsMainSelect = sel;
				DgDeckMain.ItemsSource = sel.Card.DefaultView;

				this.ReCalcAll();
				ReCalcPetit();

				DgDeckMain.SelectedIndex = index + 1;
			}
		}

		private void BtnMainAdd_Click(object sender, RoutedEventArgs e)
		{
			if (this.IsDeckLock())
			{
				DialogWindow.Show(this, "デッキがロックされているため編集できません", DialogWindow.MessageType.Error);
				return;
			}

			if (DgDeckCards.SelectedItem != null)
			{
				// The main deck holds at most five cards; a full deck ignores the click, and a
				// multi-row add stops as soon as the fifth card is in.
				if (this.dsMainSelect.Card.Count == 5)
				{
					return;
				}

				var currentBonus = LstBonus.SelectedIndex >= 0 ? LstBonus.SelectedValue.ToString() : string.Empty;

				if (DgDeckCards.SelectedItems.Count > 1)
				{
					// The selected rows are copied to a list so the loop works on a fixed snapshot
					// while AddSelect runs.
					var selectedRows = new List<DataRowView>();
					foreach (DataRowView rowView in DgDeckCards.SelectedItems)
					{
						selectedRows.Add(rowView);
					}

					foreach (var rowView in selectedRows)
					{
						if (this.dsMainSelect.Card.Count == 5)
						{
							break;
						}

						var cardID = ((rowView.Row) as DsDeckCard.DeckCardRow).ID;
						this.AddSelect(cardID, this.dsMainSelect);
					}
				}
				else
				{
					var deckRow = (DgDeckCards.SelectedItem as DataRowView).Row as DsDeckCard.DeckCardRow;
					var cardID = deckRow.ID;
					this.AddSelect(cardID, this.dsMainSelect);
				}
				LblMainInfo.Content = this.dsMainSelect.Card.Count.ToString();

				this.ReCalcAll();
				ReCalcPetit();

				this.isEvent = false;
				// The remembered bonus is reapplied with isEvent off, so handlers that check
				// isEvent do not run.
				LstBonus.SelectedValue = currentBonus;
				this.isEvent = true;
			}
		}

		private void BtnSubAdd_Click(object sender, RoutedEventArgs e)
		{
			if (this.IsDeckLock())
			{
				DialogWindow.Show(this, "デッキがロックされているため編集できません", DialogWindow.MessageType.Error);
				return;
			}

			if (DgDeckCards.SelectedItem != null)
			{
				// Unlike the main deck, the sub table has no card limit here.
				var currentBonus = LstBonus.SelectedIndex >= 0 ? LstBonus.SelectedValue.ToString() : string.Empty;

				if (DgDeckCards.SelectedItems.Count > 1)
				{
					var selectedRows = new List<DataRowView>();
					foreach (DataRowView rowView in DgDeckCards.SelectedItems)
					{
						selectedRows.Add(rowView);
					}

					// For several rows, the adds run inside nested SetDataGrid callbacks for the
					// deck card grid and the sub grid.
					DataGridUtility.SetDataGrid(this.DgDeckCards, this.GetCurrentDeckCards(), () =>
					{
						DataGridUtility.SetDataGrid(this.DgDeckSub, this.dsSubSelect.Card.AsDataView(), () =>
						{
							foreach (var rowView in selectedRows)
							{
								var cardID = ((rowView.Row) as DsDeckCard.DeckCardRow).ID;
								this.AddSelect(cardID, this.dsSubSelect);
							}
						});
					});
				}
				else
				{
					var deckRow = (DgDeckCards.SelectedItem as DataRowView).Row as DsDeckCard.DeckCardRow;
					var cardID = deckRow.ID;
					this.AddSelect(cardID, this.dsSubSelect);
				}

				this.SetSubInfo(this.dsSubSelect.Card.Count);

				this.ReCalcAll();
				ReCalcPetit();

				this.isEvent = false;
				LstBonus.SelectedValue = currentBonus;
				this.isEvent = true;
			}
		}

		private void BtnSubUp_Click(object sender, RoutedEventArgs e)
		{
			if (this.IsDeckLock())
			{
				DialogWindow.Show(this, "デッキがロックされているため編集できません", DialogWindow.MessageType.Error);
				return;
			}

			if (DgDeckSub.SelectedItem != null)
			{
				var dataRow = (DgDeckSub.SelectedItem as DataRowView).Row as DsSelectCard.CardRow;
				// Rows are moved by their 1-based No column, not by grid index.
				var no = dataRow.No;

				if (no == 1)
				{
					return;
				}

				// The No values of the selected row and the one above are swapped before the row
				// itself is moved.
				var upRow = dsSubSelect.Card.First(r => r.No == no);
				var downRow = dsSubSelect.Card.First(r => r.No == no - 1);
				downRow.No = no;
				upRow.No = no - 1;

				var newRow = dsSubSelect.Card.NewCardRow();

				foreach (DataColumn column in dsSubSelect.Card.Columns)
				{
					newRow[column] = upRow[column];
				}

				dsSubSelect.Card.RemoveCardRow(upRow);
				// A copy of the moved row is inserted at no − 2, the 0-based slot for its new No
				// of no − 1; moving No 3 puts it at index 1. This relies on table order matching
				// No order.
				dsSubSelect.Card.Rows.InsertAt(newRow, no - 2);


				DataGridUtility.SetDataGrid(this.DgDeckSub, this.dsSubSelect.Card.AsDataView());

				this.DgDeckSub.SelectedIndex = no - 2;

				// Recalculation is run only when the first main card or any main card with スキル発動
				// has プラス副選抜 or a skill starting with "副"; otherwise the reorder triggers no
				// recalculation.
				if (this.dsMainSelect.Card.Count > 0 &&

					(GirlFriendDeckCommon.CardsList[this.dsMainSelect.Card[0].ID].プラス副選抜 ||
					 this.dsMainSelect.Card.Any(r => r.スキル発動 && GirlFriendDeckCommon.CardsList[r.ID].プラス副選抜) ||
					 GirlFriendDeckCommon.CardsList[this.dsMainSelect.Card[0].ID].スキル.StartsWith("副") ||
					 this.dsMainSelect.Card.Any(r => r.スキル発動 && GirlFriendDeckCommon.CardsList[r.ID].スキル.StartsWith("副"))))
				{
					this.ReCalcAll();
				}
			}
		}

		private void BtnSubDown_Click(object sender, RoutedEventArgs e)
		{
			if (this.IsDeckLock())
			{
				DialogWindow.Show(this, "デッキがロックされているため編集できません", DialogWindow.MessageType.Error);
				return;
			}

			if (DgDeckSub.SelectedItem != null)
			{
				var dataRow = (DgDeckSub.SelectedItem as DataRowView).Row as DsSelectCard.CardRow;
				var no = dataRow.No;

				// The last row by No cannot move down.
				if (no == dsSubSelect.Card.Count)
				{
					return;
				}

				var downRow = dsSubSelect.Card.First(r => r.No == no);
				var upRow = dsSubSelect.Card.First(r => r.No == no + 1);
				upRow.No = no;
				downRow.No = no + 1;
				var newRow = dsSubSelect.Card.NewCardRow();

				foreach (DataColumn column in dsSubSelect.Card.Columns)
				{
					newRow[column] = downRow[column];
				}

				dsSubSelect.Card.RemoveCardRow(downRow);
				// The copy is inserted at index no, the 0-based slot for its new No of no + 1;
				// moving No 2 puts it at index 2.
				dsSubSelect.Card.Rows.InsertAt(newRow, no);
				DataGridUtility.SetDataGrid(this.DgDeckSub, this.dsSubSelect.Card.AsDataView());

				this.DgDeckSub.SelectedIndex = no;

				if (this.dsMainSelect.Card.Count > 0 &&

					(GirlFriendDeckCommon.CardsList[this.dsMainSelect.Card[0].ID].プラス副選抜 ||
					 this.dsMainSelect.Card.Any(r => r.スキル発動 && GirlFriendDeckCommon.CardsList[r.ID].プラス副選抜) ||
					 GirlFriendDeckCommon.CardsList[this.dsMainSelect.Card[0].ID].スキル.StartsWith("副") ||
					 this.dsMainSelect.Card.Any(r => r.スキル発動 && GirlFriendDeckCommon.CardsList[r.ID].スキル.StartsWith("副"))))
				{
					this.ReCalcAll();
				}
			}
		}

		private void BtnMainRemove_Click(object sender, RoutedEventArgs e)
		{
			if (this.IsDeckLock())
			{
				DialogWindow.Show(this, "デッキがロックされているため編集できません", DialogWindow.MessageType.Error);
				return;
			}

			if (DgDeckMain.SelectedItem != null)
			{
				var currentBonus = LstBonus.SelectedIndex >= 0 ? LstBonus.SelectedValue.ToString() : string.Empty;
				if (DgDeckMain.SelectedItems.Count > 1)
				{
					var selectedRows = new List<DataRowView>();
					foreach (DataRowView rowView in DgDeckMain.SelectedItems)
					{
						selectedRows.Add(rowView);
					}

					foreach (var rowView in selectedRows)
					{
						var dataRow = (rowView.Row) as DsSelectCard.CardRow;
						var card = GirlFriendDeckCommon.CardsList[dataRow.ID];
						// Each removed card is recreated in the deck card list before its row
						// leaves the main table.
						this.CreateDeckCardRow(card);
						dsMainSelect.Card.RemoveCardRow(dataRow);
					}
				}
				else
				{
					var dataRow = (DgDeckMain.SelectedItem as DataRowView).Row as DsSelectCard.CardRow;
					var card = GirlFriendDeckCommon.CardsList[dataRow.ID];
					this.CreateDeckCardRow(card);
					dsMainSelect.Card.RemoveCardRow(dataRow);
				}

				// Changes are committed after all removals so the deleted rows are gone from the
				// table before the count is shown.
				this.dsMainSelect.AcceptChanges();
				LblMainInfo.Content = this.dsMainSelect.Card.Count.ToString();

				this.ReCalcAll();
				ReCalcPetit();

				this.isEvent = false;
				LstBonus.SelectedValue = currentBonus;
				this.isEvent = true;
			}
		}

	}
}
