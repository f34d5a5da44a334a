/*
 * Builds a read-only breakdown table of a deck's bonuses inside the grid GrdShowDetailData, once
 * the control has loaded. Show adds grid rows, draws the two row headers and the attribute, club
 * and role headings, then runs the DeckCalc method chosen by CalcType to get per-card power data,
 * deck-wide bonus totals and the petit-secretary bonuses. ShowMain then fills rows 0 to 4 with the
 * main selection and ShowSub fills the rows after that with the sub selection. Every cell is a
 * Border with a Label or TextBlock laid over it in the same grid cell, made by one of three
 * helpers that differ in border style and text format. MainSelect, SubSelect and CalcType must be
 * set before the Loaded event fires.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

using GirlFriendDeck.DataSets;

namespace GirlFriendDeck.Panels
{
	/// <summary>
	/// DeckDetailPanel.xaml の相互作用ロジック
	/// </summary>
	public partial class DeckDetailPanel : UserControl
	{
		/// <summary>
		/// Card source for rows 0 to 4; its first card is also passed to the calculation as the
		/// leader.
		/// </summary>
		public DsSelectCard MainSelect { get; set; }
		/// <summary>
		/// Card source for the rows below the main block; its card count also decides how many grid
		/// rows are added.
		/// </summary>
		public DsSelectCard SubSelect { get; set; }
		/// <summary>
		/// Chooses which DeckCalc total is run and whether the event-bonus and per-bonus columns
		/// are shown.
		/// </summary>
		public CalcType CalcType { get; set; }

		/// <summary>
		/// Builds nothing at construction; the whole table is produced when the control loads.
		/// </summary>
		public DeckDetailPanel()
		{
			InitializeComponent();

			// コントロールとデータの表示を遅らせる。
			//   コードビハインド後ろの[this.Loaded]イベントにて行なう
			this.Loaded += (s, e) =>
			{
				// Show reads MainSelect, SubSelect and CalcType, so it runs here, after the owner
				// has had the chance to set them, and the control is made visible only once the
				// cells exist.
				Show();
				this.Visibility = Visibility.Visible;
			};
		}

		/// <summary>詳細データを表示する</summary>
		private void Show()
		{
			// 詳細情報を表示する
			int allCount = SubSelect.Card.Count();

			// 表示するデータ行数
			//   足りない行数分を追加
			if (allCount + 5 > GrdShowDetailData.RowDefinitions.Count)
			{
				// The main block always takes 5 rows, so 8 sub cards need 13 rows; if the grid
				// already has 10, this adds 3 rows of 30 px.
				int addCount = allCount + 5 - GrdShowDetailData.RowDefinitions.Count;
				for (int i = 0; i < addCount; i++)
				{
					GrdShowDetailData.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(30, GridUnitType.Pixel) });
				}
			}

			// 行ヘッダー作成
			CreateShowDetailRowHeader();

			// 属性
			LblDeckDetailColumnAttr.Content = CalcCommon.Attribute;
			// An attribute other than these three keeps the heading's background from the XAML.
			switch (CalcCommon.Attribute)
			{
				case "Pop":
					this.BdrDeckDetailColumnAttr.Background = this.FindResource("PopBackground") as Brush;
					break;
				case "Cool":
					this.BdrDeckDetailColumnAttr.Background = this.FindResource("CoolBackground") as Brush;
					break;
				case "Sweet":
					this.BdrDeckDetailColumnAttr.Background = this.FindResource("SweetBackground") as Brush;
					break;
			}
			// 部活
			LblDeckDetailColumnClub.Text = CalcCommon.Club;
			// 役職
			LblDeckDetailColumnRole.Content = CalcCommon.Role;

			// 表示するカードID
			List<string> mainCardIDList = MainSelect.Card.Select(r => r.ID).ToList();
			// Only IDs are passed to the calculation; the rows are read again later for name,
			// rarity, cost and power.
			List<string> subCardIDList = SubSelect.Card.Select(r => r.ID).ToList();
			// Take(1) gives a list of the first main card ID, or an empty list when there are no
			// main cards.
			List<string> leaderCardIDList = mainCardIDList.Take(1).ToList();

			// 計算結果取得
			DeckCalc deckCalc = new DeckCalc();
			// The same petit-secretary state is passed to whichever calculation runs below.
			PetitCalc pc = PetitCalc.CurrentPetitCalc;

			// 結果格納先
			DeckCalc.BonusInfo bonusInfoTotal = new DeckCalc.BonusInfo();
			// The empty list, the BonusInfo and the dictionary are replaced by the out parameters;
			// if CalcType matches no branch below, these empty instances are what ShowMain and
			// ShowSub receive.
			List<PetitCalc.EffectivePetitBonusInfo> effectivePetitBonusInfo = new List<PetitCalc.EffectivePetitBonusInfo>();
			#region カードID：個々の発揮値情報
			Dictionary<string, PowerInfo> powerList = new Dictionary<string, PowerInfo>();
			#endregion // カードID：個々の発揮値情報

			// 結果セット
			{
				// Attack and defence hide the two event-bonus columns by giving them zero width;
				// raid and hunters show them at 50 px.
				if (this.CalcType == GirlFriendDeck.CalcType.攻援)
				{
					deckCalc.CalcTotalAtk(mainCardIDList, subCardIDList, leaderCardIDList, pc, out powerList, out bonusInfoTotal, out effectivePetitBonusInfo);
					// イベントボーナスの列は隠す
					ClmEventBonusHeader.Width = new GridLength(00.0, GridUnitType.Pixel);
					ClmEventBonus.Width = new GridLength(00.0, GridUnitType.Pixel);
				}
				else if (this.CalcType == GirlFriendDeck.CalcType.守援)
				{
					deckCalc.CalcTotalDef(mainCardIDList, subCardIDList, leaderCardIDList, pc, out powerList, out bonusInfoTotal, out effectivePetitBonusInfo);
					// イベントボーナスの列は隠す
					ClmEventBonusHeader.Width = new GridLength(00.0, GridUnitType.Pixel);
					ClmEventBonus.Width = new GridLength(00.0, GridUnitType.Pixel);
				}
				else if (this.CalcType == GirlFriendDeck.CalcType.レイド)
				{
					deckCalc.CalcTotalEvent_Raid(mainCardIDList, subCardIDList, leaderCardIDList, pc, out powerList, out bonusInfoTotal, out effectivePetitBonusInfo);
					// イベントボーナスの列は表示する
					ClmEventBonusHeader.Width = new GridLength(50.0, GridUnitType.Pixel);
					ClmEventBonus.Width = new GridLength(50.0, GridUnitType.Pixel);
				}
				else if (this.CalcType == GirlFriendDeck.CalcType.ハンターズ)
				{
					deckCalc.CalcTotalEvent_Hunters(mainCardIDList, subCardIDList, leaderCardIDList, pc, out powerList, out bonusInfoTotal, out effectivePetitBonusInfo);
					// イベントボーナスの列は表示する
					ClmEventBonusHeader.Width = new GridLength(50.0, GridUnitType.Pixel);
					ClmEventBonus.Width = new GridLength(50.0, GridUnitType.Pixel);
				}
			}

			#region 結果表示

			// 総合センバツボーナス
			int selectionBonusTotal = bonusInfoTotal.Selection;

			// 表示行数
			int rowNum = 0;

			// メインデッキ情報を表示する
			rowNum = ShowMain(effectivePetitBonusInfo, powerList, selectionBonusTotal, rowNum);

			// 立候補者が足りない分は空で表示する
			if (rowNum < 5) rowNum = 5;

			// サブデッキ情報を表示する
			rowNum = ShowSub(effectivePetitBonusInfo, powerList, selectionBonusTotal, rowNum);
			#endregion // 結果表示
		}

		/// <summary>サブセンバツの(応援結束)情報を表示する</summary>
		/// <param name="effectivePetitBonusInfo">カードID：倍率情報</param>
		/// <param name="powerList">カードID：個々の発揮値情報</param>
		/// <param name="selectionBonusTotal"></param>
		/// <param name="rowNum">表示行数(これまでの表示行数)</param>
		/// <returns>表示行数(計算後の行数)</returns>
		private int ShowSub(List<PetitCalc.EffectivePetitBonusInfo> effectivePetitBonusInfo, Dictionary<string, PowerInfo> powerList, int selectionBonusTotal, int rowNum)
		{
			// Counts the 5 main rows plus one per sub card, so that the last sub row index is
			// allCount - 1: with 3 sub cards allCount is 8 and the thick bottom line goes on row
			// 7.
			int allCount = 5 + SubSelect.Card.Count();

			foreach (DsSelectCard.CardRow selectRow in SubSelect.Card)
			{
				#region (位置)
				// 表の最終行かどうか。最終行だったら下線を太く表示する
				bool isEnd = rowNum == allCount - 1;
				#endregion // (位置)

				#region 順番
				// Column 1 holds the name; columns 2 to 17 follow in fixed positions shared with
				// ShowMain.
				CreateShowDetailDataName(selectRow, rowNum, 1, false, isEnd);
				#endregion // 順番

				#region レア度
				CreateShowDetailDataCommon(selectRow.レア, rowNum, 2, false, isEnd);
				#endregion // レア度

				#region コスト
				CreateShowDetailDataCommon(selectRow.コスト.ToString(), rowNum, 3, false, isEnd);
				#endregion // コスト

				string id = selectRow.ID;

				#region (結束度)
				// The deck-wide selection bonus is the same for every row.
				CreateShowDetailData(selectionBonusTotal.ToString(), rowNum, 4, false, isEnd);
				#endregion // (結束度)

				#region スキル
				// For attack and defence, skill is the last bonus column drawn, so isEnd adds a
				// right edge in column 6 to close the block; for raid and hunters, columns 6 to 11
				// follow and no extra edge is added.
				CreateShowDetailData(powerList[id].BonusSkill.ToString(), rowNum, 5, CalcType == CalcType.レイド || CalcType == CalcType.ハンターズ ? false : true, isEnd);
				#endregion // スキル

				// Outside raid and hunters, the cells of columns 6 to 11 are not drawn for sub
				// rows, although their values still go into the total below.
				if (CalcType == CalcType.レイド || CalcType == CalcType.ハンターズ)
				{
					#region 属性ボーナス
					CreateShowDetailData(powerList[id].BonusAttr.ToString(), rowNum, 6, false, isEnd);
					#endregion //属性ボーナス

					#region 部活動ボーナス
					CreateShowDetailData(powerList[id].BonusClub.ToString(), rowNum, 7, false, isEnd);
					#endregion // 部活動ボーナス

					#region アイテムボーナス
					// The item bonus goes into column 8, 9 or 10 depending on the card's
					// attribute; the other two get "0", which CreateShowDetailData draws as an
					// empty bordered cell. Any other attribute leaves all three columns undrawn.
					switch(selectRow.属性)
					{
						case "Pop":
							CreateShowDetailData(powerList[id].BonusItem.ToString(), rowNum, 8, false, isEnd);
							CreateShowDetailData("0", rowNum, 9, false, isEnd);
							CreateShowDetailData("0", rowNum, 10, false, isEnd);
							break;
						case "Cool":
							CreateShowDetailData("0", rowNum, 8, false, isEnd);
							CreateShowDetailData(powerList[id].BonusItem.ToString(), rowNum, 9, false, isEnd);
							CreateShowDetailData("0", rowNum, 10, false, isEnd);
							break;
						case "Sweet":
							CreateShowDetailData("0", rowNum, 8, false, isEnd);
							CreateShowDetailData("0", rowNum, 9, false, isEnd);
							CreateShowDetailData(powerList[id].BonusItem.ToString(), rowNum, 10, false, isEnd);
							break;
					}
					#endregion // アイテムボーナス

					#region 役職ボーナス
					CreateShowDetailData(powerList[id].BonusRole.ToString(), rowNum, 11, false, isEnd);
					#endregion // 役職ボーナス
				}

				#region (その他)
				CreateShowDetailData(powerList[id].BonusEtc.ToString(), rowNum, 12, false, isEnd);	// (その他)
				#endregion // (その他)

				#region プチ秘書
				// Sums the BonusPower of the entries for this card whose Power is above zero; a
				// card with no such entry gets 0.
				double bonusPetitTotal = effectivePetitBonusInfo.Where(bi => bi.CardID == id && bi.Power > 0).Sum(bi => bi.BonusPower);
				CreateShowDetailData(bonusPetitTotal.ToString(), rowNum, 13, false, isEnd);		// プチ秘書
				#endregion // プチ秘書

				#region 合計
				// Adds the selection bonus, every per-card bonus and the petit bonus rounded up;
				// with selection 10, skill 20 and a petit sum of 2.5 the total is 10 + 20 + 3 =
				// 33, shown as "33%", while column 13 shows 2.5.
				double total = selectionBonusTotal + powerList[id].BonusEtc + powerList[id].BonusAttr + powerList[id].BonusClub + powerList[id].BonusItem + powerList[id].BonusRole + powerList[id].BonusSkill + (int)Math.Ceiling(bonusPetitTotal);
				CreateShowDetailDataCommon(total.ToString() + "%", rowNum, 14, false, isEnd);	// 合計
				#endregion // 合計

				#region 応援値
				CreateShowDetailDataCommon(selectRow.応援値.ToString(), rowNum, 15, false, isEnd);		// 応援値
				#endregion // 応援値

				#region コスト
				// Sub rows show half of CalcCommon.AtkCost, where main rows show the full value.
				CreateShowDetailDataCommon((CalcCommon.AtkCost / 2).ToString(), rowNum, 16, false, isEnd);		// 総コスト
				#endregion // コスト

				#region 発揮値
				// Column 17 is the rightmost, so isEnd is true here to draw the thick right edge.
				CreateShowDetailDataCommon(selectRow.発揮値.ToString(), rowNum, 17, true, isEnd);		// 発揮値
				#endregion // 発揮値

				// The returned index is the next free row.
				rowNum++;
			}
			return rowNum;
		}

		/// <summary>メインセンバツの(上値_上応援値)情報を表示する</summary>
		/// <param name="effectivePetitBonusInfo">カードID：倍率情報</param>
		/// <param name="powerList">カードID：個々の発揮値情報</param>
		/// <param name="selectionBonusTotal"></param>
		/// <param name="rowNum">表示行数(これまでの表示行数)</param>
		/// <returns>表示行数(計算後の行数)</returns>
		private int ShowMain(List<PetitCalc.EffectivePetitBonusInfo> effectivePetitBonusInfo, Dictionary<string, PowerInfo> powerList, int selectionBonusTotal, int rowNum)
		{
			// Rows are numbered from the rowNum passed in, which Show sets to 0.
			foreach (DsSelectCard.CardRow selectRow in MainSelect.Card)
			{
				#region (位置)
				// 表の最終行かどうか。最終行だったら下線を太く表示する
				bool isEnd = rowNum == 4 ? true : false;
				#endregion // (位置)

				#region 順番
				CreateShowDetailDataName(selectRow, rowNum, 1, false, isEnd);
				#endregion // 順番

				#region レア度
				CreateShowDetailDataCommon(selectRow.レア, rowNum, 2, false, isEnd);
				#endregion // レア度

				#region コスト
				CreateShowDetailDataCommon(selectRow.コスト.ToString(), rowNum, 3, false, isEnd);
				#endregion // コスト

				string id = selectRow.ID;

				#region (結束度)
				CreateShowDetailData(selectionBonusTotal.ToString(), rowNum, 4, false, isEnd);
				#endregion // (結束度)

				#region スキル
				// Unlike ShowSub, the main block always draws columns 6 to 11, whatever CalcType
				// is.
				CreateShowDetailData(powerList[id].BonusSkill.ToString(), rowNum, 5, false, isEnd);
				#endregion // スキル

				#region 属性ボーナス
				CreateShowDetailData(powerList[id].BonusAttr.ToString(), rowNum, 6, false, isEnd);
				#endregion //属性ボーナス

				#region 部活動ボーナス
				CreateShowDetailData(powerList[id].BonusClub.ToString(), rowNum, 7, false, isEnd);
				#endregion // 部活動ボーナス

				#region アイテムボーナス
				// The same attribute-to-column mapping as in ShowSub: one of columns 8 to 10 gets
				// the item bonus and the other two stay blank.
				switch (selectRow.属性)
				{
					case "Pop":
						CreateShowDetailData(powerList[id].BonusItem.ToString(), rowNum, 8, false, isEnd);
						CreateShowDetailData("0", rowNum, 9, false, isEnd);
						CreateShowDetailData("0", rowNum, 10, false, isEnd);
						break;
					case "Cool":
						CreateShowDetailData("0", rowNum, 8, false, isEnd);
						CreateShowDetailData(powerList[id].BonusItem.ToString(), rowNum, 9, false, isEnd);
						CreateShowDetailData("0", rowNum, 10, false, isEnd);
						break;
					case "Sweet":
						CreateShowDetailData("0", rowNum, 8, false, isEnd);
						CreateShowDetailData("0", rowNum, 9, false, isEnd);
						CreateShowDetailData(powerList[id].BonusItem.ToString(), rowNum, 10, false, isEnd);
						break;
				}
				#endregion // アイテムボーナス

				#region 役職ボーナス
				CreateShowDetailData(powerList[id].BonusRole.ToString(), rowNum, 11, false, isEnd);
				#endregion // 役職ボーナス

				#region (その他)
				CreateShowDetailData(powerList[id].BonusEtc.ToString(), rowNum, 12, false, isEnd);	// (その他)
				#endregion // (その他)

				#region プチ秘書
				double bonusPetitTotal = effectivePetitBonusInfo.Where(bi => bi.CardID == id && bi.Power > 0).Sum(bi => bi.BonusPower);
				CreateShowDetailData(bonusPetitTotal.ToString(), rowNum, 13, false, isEnd);		// プチ秘書
				#endregion // プチ秘書

				#region 合計
				// The same sum as in ShowSub: the petit bonus is rounded up before it is added,
				// and the other bonuses are added as they are.
				double total = selectionBonusTotal + powerList[id].BonusEtc+ powerList[id].BonusAttr + powerList[id].BonusClub + powerList[id].BonusItem + powerList[id].BonusRole + powerList[id].BonusSkill + (int)Math.Ceiling(bonusPetitTotal);
				CreateShowDetailDataCommon(total.ToString() + "%", rowNum, 14, false, isEnd);	// 合計
				#endregion // 合計

				#region 応援値
				CreateShowDetailDataCommon(selectRow.応援値.ToString(), rowNum, 15, false, isEnd);		// 応援値
				#endregion // 応援値

				#region コスト
				// The full cost is shown for main rows.
				CreateShowDetailDataCommon((CalcCommon.AtkCost).ToString(), rowNum, 16, false, isEnd);		// 総コスト
				#endregion // コスト

				#region 発揮値
				CreateShowDetailDataCommon(selectRow.発揮値.ToString(), rowNum, 17, true, isEnd);		// 発揮値
				#endregion // 発揮値

				rowNum++;
			}
			return rowNum;
		}

		/// <summary>デッキ情報詳細の行ヘッダーを作成する</summary>
		private void CreateShowDetailRowHeader()
		{
			#region メインデッキの枠
			// 一番下に境界線を入れるため、矩形で枠を作成する。
			Border insideBd = new Border();
			// Covers column 0 across rows 0 to 4, behind the main-block header text.
			insideBd.Background = new SolidColorBrush(Color.FromArgb(0x66, 0x44, 0x00, 0xee));
			insideBd.BorderBrush = new SolidColorBrush(Color.FromArgb(0xCC, 0xC0, 0xC0, 0xC0));
			insideBd.BorderThickness = new Thickness(2, 2, 2, 2);
			Grid.SetColumn(insideBd, 0);
			// Spans 5 rows, matching the fixed size of the main block that Show pads to.
			Grid.SetRowSpan(insideBd, 5);
			GrdShowDetailData.Children.Add(insideBd);

			// 文字は、前述の矩形の上に表示する
			Label insideLbl = new Label();
			// Added after its Border, so it is drawn on top of it in the same cells.
			insideLbl.Content = "主センバツ";
			insideLbl.Style = this.FindResource("LblShowDetailRowHeader") as Style;
			Grid.SetColumn(insideLbl, 0);
			Grid.SetRowSpan(insideLbl, 5);
			GrdShowDetailData.Children.Add(insideLbl);
			#endregion // メインデッキの枠

			#region サブデッキの枠
			// 一番下に境界線を入れるため、矩形で枠を作成する。
			Border outsideBd = new Border();
			// Starts at row 5, directly under the main block.
			outsideBd.Background = new SolidColorBrush(Color.FromArgb(0x66, 0x08, 0xee, 0x44));
			outsideBd.BorderBrush = new SolidColorBrush(Color.FromArgb(0xCC, 0xC0, 0xC0, 0xC0));
			// The top edge is 0 because the main-block border above already draws that line.
			outsideBd.BorderThickness = new Thickness(2, 0, 2, 2);
			Grid.SetColumn(outsideBd, 0);
			Grid.SetRow(outsideBd, 5);
			// Spans 50 rows to reach past the last sub row; WPF clamps a span to the rows that
			// exist.
			Grid.SetRowSpan(outsideBd, 50);
			GrdShowDetailData.Children.Add(outsideBd);

			// 文字は、前述の矩形の上に表示する
			Label outsideLbl = new Label();
			// Drawn over the sub-block border in the same rows.
			outsideLbl.Content = "副センバツ";
			outsideLbl.Style = this.FindResource("LblShowDetailRowHeader") as Style;
			Grid.SetColumn(outsideBd, 0);
			Grid.SetRow(outsideLbl, 5);
			Grid.SetRowSpan(outsideLbl, 50);
			GrdShowDetailData.Children.Add(outsideLbl);
			#endregion // サブデッキの枠
		}

		/// <summary>デッキ情報詳細に「名前」情報を追加する</summary>
		/// <param name="selectRow">デッキ情報</param>
		/// <param name="row">行番号(0から開始)</param>
		/// <param name="column">列番号(0から開始)</param>
		/// <param name="isEnd">最終列かどうか</param>
		/// <param name="isBottom">最終行かどうか</param>
		private void CreateShowDetailDataName(DsSelectCard.CardRow selectRow, int row, int column, bool isEnd, bool isBottom)
		{
			#region 外枠
			// Holds the attribute colour and the borders of the name cell; the TextBlock below is
			// laid over it.
			Border bd = new Border();

			// 背景と枠は、属性に合わせて変える
			bd.Style = this.FindResource("BdrShowDetailDataCommon") as Style;
			// The left edge is always 2; the right edge is 2 only for the last column and the
			// bottom is 2 on a block's last row, otherwise 1.
			double right = isEnd ? 2 : 0;
			double bottom = isBottom ? 2 : 1;
			bd.BorderThickness = new Thickness(2, 0, right, bottom);
			// An attribute other than these three keeps the background set by the
			// BdrShowDetailDataCommon style.
			switch (selectRow.属性)
			{
				case "Pop":
					bd.Background = this.FindResource("PopBackground") as Brush;
					break;
				case "Cool":
					bd.Background = this.FindResource("CoolBackground") as Brush;
					break;
				case "Sweet":
					bd.Background = this.FindResource("SweetBackground") as Brush;
					break;
			}

			Grid.SetColumn(bd, column);
			Grid.SetRow(bd, row);
			GrdShowDetailData.Children.Add(bd);
			#endregion // 外枠

			#region 名前
			// 外枠の矩形に重ねて名前(TextBlock)を表示する
			TextBlock lbl = new TextBlock();
			// Long names are cut to fit the cell with an ellipsis; the full name stays in the
			// tooltip.
			lbl.FontSize = 9;
			// 名前は省略しする
			lbl.Text = selectRow.名前;
			lbl.ToolTip = selectRow.名前;
			lbl.Margin = new Thickness(4, 4, 4, 4);
			lbl.TextTrimming = TextTrimming.CharacterEllipsis;
			lbl.HorizontalAlignment = HorizontalAlignment.Left;
			lbl.VerticalAlignment = VerticalAlignment.Center;
			Grid.SetColumn(lbl, column);
			Grid.SetRow(lbl, row);
			GrdShowDetailData.Children.Add(lbl);
			#endregion // 名前
		}

		/// <summary>デッキ情報詳細に「詳細データ:共通部分」を追加する</summary>
		/// <param name="value">表示する値・文字列</param>
		/// <param name="row">行番号(0から開始)</param>
		/// <param name="column">列番号(0から開始)</param>
		/// <param name="isEnd">最終列かどうか</param>
		/// <param name="isBottom">最終行かどうか</param>
		private void CreateShowDetailDataCommon(string value, int row, int column, bool isEnd, bool isBottom)
		{
			#region 矩形
			// Uses the same border rules as the name cell, but with no attribute colour.
			Border bd = new Border();
			bd.Style = this.FindResource("BdrShowDetailDataCommon") as Style;
			// The bottom line is 2 on a block's last row and 1 elsewhere; the right edge is drawn
			// only when isEnd is true.
			double bottom = isBottom ? 2 : 1;
			double right = isEnd ? 2 : 0;
			bd.BorderThickness = new Thickness(2, 0, right, bottom);

			Grid.SetColumn(bd, column);
			Grid.SetRow(bd, row);
			GrdShowDetailData.Children.Add(bd);
			#endregion // 矩形

			#region 文字
			// Unlike CreateShowDetailData, the value is shown as given, with no "%" added and no
			// blanking of "0".
			Label lbl = new Label();
			lbl.Content = value;
			// 文字は、数値(発揮値以降)は右寄せ、それ以外は中央寄せで表示する
			if (column >= 12)
			{
				// Column 12 and above are numbers; of the calls shown, the total, support, cost
				// and power cells in columns 14 to 17 are right-aligned and rarity and cost in
				// columns 2 and 3 are centred.
				lbl.HorizontalAlignment = HorizontalAlignment.Right;
			}
			else
			{
				lbl.HorizontalAlignment = HorizontalAlignment.Center;
			}
			lbl.VerticalAlignment = VerticalAlignment.Center;
			Grid.SetColumn(lbl, column);
			Grid.SetRow(lbl, row);
			GrdShowDetailData.Children.Add(lbl);
			#endregion // 文字
		}

		/// <summary>デッキ情報詳細に「詳細データ」を追加する</summary>
		/// <param name="value">表示する値・文字列</param>
		/// <param name="row">行番号(0から開始)</param>
		/// <param name="column">列番号(0から開始)</param>
		/// <param name="isEnd">最終列かどうか</param>
		/// <param name="isBottom">最終行かどうか</param>
		private void CreateShowDetailData(string value, int row, int column, bool isEnd, bool isBottom)
		{
			#region 矩形

			// 通常の詳細データの枠線を設定する
			Border bd = new Border();
			// A bonus cell always has a left line and never a right line, so the block is closed
			// by the next cell's left line.
			bd.Style = this.FindResource("BdrShowDetailData") as Style;
			double bottom = isBottom ? 2 : 1;
			bd.BorderThickness = new Thickness(2, 0, 0, bottom);
			Grid.SetColumn(bd, column);
			Grid.SetRow(bd, row);
			GrdShowDetailData.Children.Add(bd);

			// 最終列の場合は、右側に線を引くために
			// 次の列に左の線だけを持つもう一つのBorderを追加する
			if (isEnd)
			{
				// Closes the bonus block with a right edge by drawing only a left line in the next
				// column, over whatever that column already holds.
				Border bd2 = new Border();
				bd2.Style = this.FindResource("BdrShowDetailData") as Style;
				bd2.Background = Brushes.Transparent;
				bd2.BorderThickness = new Thickness(2, 0, 0, 0);
				Grid.SetColumn(bd2, column+1);
				Grid.SetRow(bd2, row);
				GrdShowDetailData.Children.Add(bd2);
			}
			#endregion // 矩形

			#region 文字
			// A value of exactly "0" leaves the cell empty; any other value is shown with "%"
			// added, so 20 shows as "20%".
			if (value != "0")
			{
				Label lbl = new Label();
				lbl.Content = value + "%";
				lbl.HorizontalAlignment = HorizontalAlignment.Center;
				lbl.VerticalAlignment = VerticalAlignment.Center;
				Grid.SetColumn(lbl, column);
				Grid.SetRow(lbl, row);
				GrdShowDetailData.Children.Add(lbl);
			}
			#endregion // 文字
		}
	}
}
