/*
 * Handles the owned-card tab of the main window: choosing the date girl, filtering the owned-card
 * grid through a search popup, importing and exporting cards as CSV, loading a grid row into the
 * card input area, and adding a new card. Every filter control feeds SearchOwnCard, which rebuilds
 * one query over dsDispCard from all filter values and rebinds DgCards. The shared isEvent flag
 * gates the handlers; code that changes several controls at once clears it, so each change does
 * not rerun the search, then sets it again and searches once. CSV import runs through
 * CardCsvLoadWindow and then a full or partial merge into dsCards. After the merge, selection
 * bonus info, counts, calculations and deck cards are refreshed and dsCards is saved.
 */
using GirlFriendCommon;
using GirlFriendDeck.Controls;
using GirlFriendDeck.DataSets;
using GirlFriendDeck.Utilities;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace GirlFriendDeck
{
  /// <summary>
  /// MainWindow.xaml の相互作用ロジック
  /// </summary>
  public partial class MainWindow : GFMainWindow
  {
    /// <summary>
    /// デートガールの選択エリア
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void CmbDateGirl_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // Runs only while isEvent is set, so selection changes made in code with the flag cleared do
      // not recalculate or save settings.
      if (isEvent)
      {
        if (CmbDateGirl.SelectedValue != null)
        {
          // CalcCommon.DateID is set here, before ReCalcAll and ReCalcPetit run below, and it is
          // also the value written to settings.
          var id = CmbDateGirl.SelectedValue as String;
          CalcCommon.DateID = id;
          // If no display row has this ID, both the image and its tooltip image are cleared
          // instead.
          var row = dsDispCard.DispCard.FirstOrDefault(r => r.ID == id);
          if (row != null)
          {
            ImgDateGirl.Source = row.画像 as ImageSource;
            // The tooltip holds an Image, so the main image and the tooltip both show the same
            // picture.
            var img = ImgDateGirl.ToolTip as Image;
            img.Source = row.画像 as ImageSource;
          }
          else
          {
            ImgDateGirl.Source = null;
            var img = ImgDateGirl.ToolTip as Image;
            img.Source = null;
          }
        }
        else
        {
          // A cleared selection stores an empty DateID but still recalculates and saves.
          CalcCommon.DateID = string.Empty;
        }
        //再計算
        ReCalcAll();
        ReCalcPetit();

        //設定保存
        SettingsManager.SaveSettings<DsSetting>(dsSetting =>
        {
          // Only the Date of the first Card row in the settings is written.
          dsSetting.Card[0].Date = CalcCommon.DateID;
        });
      }
    }

    /// <summary>
    /// カード検索
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void BtnSearchOwnCard_Click(object sender, RoutedEventArgs e)
    {
      // Opening the popup binds the bonus lists to the attack and defense bonus sets. Closing it
      // resets every filter, which also reruns the search.
      PopSearchOwnCard.IsOpen = !PopSearchOwnCard.IsOpen;
      if (PopSearchOwnCard.IsOpen)
      {
        LstPopSearchOwnCardBonusAtk.ItemsSource = SelectionBonus.AtkBonus;
        LstPopSearchOwnCardBonusDef.ItemsSource = SelectionBonus.DefBonus;
      }
      else
      {
        SeachOwnCardClearAll();
      }
    }

    /// <summary>
    /// 所持カード検索全クリア
    /// </summary>
    private void SeachOwnCardClearAll()
    {
      // isEvent is cleared so that resetting each control does not fire its handler and search
      // again. It is restored at the end, and a single search runs with all filters empty.
      isEvent = false;

      TxtPopSearchOwnCardName.Text = string.Empty;
      LstPopSearchOwnCardBonusAtk.SelectedItem = null;
      LstPopSearchOwnCardBonusDef.SelectedItem = null;
      TxtPopSearchOwnCardAtkUp.Text = string.Empty;
      TxtPopSearchOwnCardAtkDown.Text = string.Empty;
      TxtPopSearchOwnCardCostDown.Text = string.Empty;
      TxtPopSearchOwnCardCostUp.Text = string.Empty;
      TxtPopSearchOwnCardDefDown.Text = string.Empty;
      TxtPopSearchOwnCardDefUp.Text = string.Empty;
      // An empty SelectedValue counts as no filter in SearchOwnCard.
      CmbPopSearchOwnCardAttr.SelectedValue = string.Empty;
      CmbPopSearchOwnCardClub.SelectedValue = string.Empty;

      isEvent = true;

      SearchOwnCard();
    }

    /// <summary>
    /// カード検索実施
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void TxtPopSearchOwnCard_TextChanged(object sender, TextChangedEventArgs e)
    {
      if (isEvent)
      {
        // Any popup filter change clears the main search box before filtering.
        TxtSearchOwnCard.Text = string.Empty;
        SearchOwnCard();
      }
    }

    /// <summary>
    /// カード検索
    /// </summary>
    private void SearchOwnCard()
    {
      // Starts from every row of the first table. Each active filter wraps the query in another
      // Where, and nothing is evaluated until the ordered view is built at the end.
      var rows = dsDispCard.Tables[0].AsEnumerable();
      // The name text filter is applied first, through SearchUtility.
      rows = SearchUtility.SearchText(TxtPopSearchOwnCardName.Text, rows);
      if (LstPopSearchOwnCardBonusAtk.SelectedItems != null && LstPopSearchOwnCardBonusAtk.SelectedItems.Count > 0)
      {
        // A row is kept if any of its six columns 攻選抜ボーナス1 to 攻選抜ボーナス6 holds one of the selected
        // bonuses. For example, with bonus A selected, a row with A in column 4 passes.
        var list = LstPopSearchOwnCardBonusAtk.SelectedItems.OfType<string>().ToList();
        var hashSet = new HashSet<string>();
        list.ForEach((b) => hashSet.Add(b));
        rows = rows.Where(
          r => Enumerable.Range(1, 6).Any(
            x => hashSet.Contains(r["攻選抜ボーナス" + x.ToString()] as string)));
      }
      // Works the same way for the defense columns. Selecting in one bonus list clears the other,
      // so normally only one of these two filters applies.
      if (LstPopSearchOwnCardBonusDef.SelectedItems != null && LstPopSearchOwnCardBonusDef.SelectedItems.Count > 0)
      {
        var list = LstPopSearchOwnCardBonusDef.SelectedItems.OfType<string>().ToList();
        var hashSet = new HashSet<string>();
        list.ForEach((b) => hashSet.Add(b));
        rows = rows.Where(
          r => Enumerable.Range(1, 6).Any(
            x => hashSet.Contains(r["守選抜ボーナス" + x.ToString()] as string)));
      }

      //上限
      var upList = new[]{
        new { Text = TxtPopSearchOwnCardCostUp, Column = "コスト" },
        new { Text = TxtPopSearchOwnCardAtkUp, Column = "攻援" },
        new { Text = TxtPopSearchOwnCardDefUp, Column = "守援" },
      };
      // Each upper-bound box that is non-empty and parses as an int adds the condition column <=
      // value. Text that does not parse is ignored. A row whose column is null fails the lifted
      // comparison and is dropped. For example, a cost box of "10" keeps cards costing 10 or less.
      for (int i = 0; i < upList.Length; i++)
      {
        // t and num are declared inside the loop, so each deferred Where lambda captures its own
        // entry and bound rather than the last one.
        var t = upList[i];
        if (!string.IsNullOrEmpty(t.Text.Text))
        {
          int num = 0;
          if (int.TryParse(t.Text.Text, out num))
          {
            rows = rows.Where(r => (r[t.Column] as int?) <= num);
          }
        }
      }
      //下限
      var downList = new[]{
        new { Text = TxtPopSearchOwnCardCostDown, Column = "コスト" },
        new { Text = TxtPopSearchOwnCardAtkDown, Column = "攻援" },
        new { Text = TxtPopSearchOwnCardDefDown, Column = "守援" },
      };
      // Lower bounds work the same way with >=. Together with the upper bounds they form an
      // inclusive range; for example, 攻援 from 1000 to 2000 keeps values 1000 through 2000.
      for (int i = 0; i < downList.Length; i++)
      {
        var t = downList[i];
        if (!string.IsNullOrEmpty(t.Text.Text))
        {
          int num = 0;
          if (int.TryParse(t.Text.Text, out num))
          {
            rows = rows.Where(r => (r[t.Column] as int?) >= num);
          }
        }
      }

      //属性
      if (!string.IsNullOrEmpty(CmbPopSearchOwnCardAttr.SelectedValue as string))
      {
        // The lambda reads the combo's SelectedValue when the query is enumerated, which happens
        // right away when the view is built below.
        rows = rows.Where(r => (r["属性"] as string) == CmbPopSearchOwnCardAttr.SelectedValue as string);
      }
      //部活
      if (!string.IsNullOrEmpty(CmbPopSearchOwnCardClub.SelectedValue as string))
      {
        rows = rows.Where(r => (r["部活"] as string) == CmbPopSearchOwnCardClub.SelectedValue as string);
      }

      // Results are sorted by the 表示順 column and handed to DataGridUtility as a DataView.
      var dispOrderColumn = dsDispCard.DispCard.表示順Column;
      DataGridUtility.SetDataGrid(DgCards, rows.OrderBy(r => r[dispOrderColumn]).AsDataView());
    }

    /// <summary>
    /// 攻選抜ボーナス変更
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void LstPopSearchOwnCardBonusAtk_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      if (isEvent)
      {
        TxtSearchOwnCard.Text = string.Empty;

        // Choosing an attack bonus clears the defense list with isEvent off, so the defense
        // handler does not search as well. This keeps the two bonus filters mutually exclusive.
        isEvent = false;
        LstPopSearchOwnCardBonusDef.SelectedItem = null;
        isEvent = true;
        SearchOwnCard();
      }
    }

    /// <summary>
    /// 守選抜ボーナス変更
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void LstPopSearchOwnCardBonusDef_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      if (isEvent)
      {
        TxtSearchOwnCard.Text = string.Empty;

        // Mirrors the attack handler: the attack list is cleared silently before searching.
        isEvent = false;
        LstPopSearchOwnCardBonusAtk.SelectedItem = null;
        isEvent = true;

        SearchOwnCard();
      }
    }

    /// <summary>
    /// 全クリア
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void BtnPopSearchOwnCardClearAll_Click(object sender, RoutedEventArgs e)
    {
      SeachOwnCardClearAll();
    }

    /// <summary>
    /// 攻選抜ボーナスのみクリア
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void BtnPopSearchOwnCardClearBonusAtk_Click(object sender, RoutedEventArgs e)
    {
      // Only clears the selection; while isEvent is set, the list's SelectionChanged handler then
      // reruns the search.
      LstPopSearchOwnCardBonusAtk.SelectedItem = null;
    }

    //守選抜ボーナスクリア
    private void BtnPopSearchOwnCardClearBonusDef_Click(object sender, RoutedEventArgs e)
    {
      LstPopSearchOwnCardBonusDef.SelectedItem = null;
    }

    /// <summary>
    /// 属性変更
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void CmbPopSearchOwnCardAttr_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // Attribute and club changes clear the main search box and refilter, like the other popup
      // controls.
      if (isEvent)
      {
        TxtSearchOwnCard.Text = string.Empty;

        SearchOwnCard();
      }
    }

    /// <summary>
    /// 部活変更
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void CmbPopSearchOwnCardClub_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      if (isEvent)
      {
        TxtSearchOwnCard.Text = string.Empty;

        SearchOwnCard();
      }
    }

    /// <summary>
    ///  所持カードCSV入力ボタン押下
    /// </summary>
    private void BtnOwnCardCSVLoad_Click(object sender, RoutedEventArgs e)
    {
      // A WinForms dialog limited to .csv and .txt files; cancelling it does nothing.
      var dlg = new System.Windows.Forms.OpenFileDialog();
      dlg.Filter = "CSV(*.csv;*.txt)|*.csv;*.txt";
      if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
      {
        // Collects one line per card that failed to load. The lines are shown in the warning
        // dialog or in the error dialog.
        var errList = new List<string>();
        try
        {
          var fileName = dlg.FileName; //選択してファイル
          // The load window receives the file name and the current display cards. When it closes
          // with OK, its LoadType chooses the merge: Normal replaces the owned list with the CSV,
          // while All, Selection and Diff share the add/update path driven by the window's AddId
          // and UpdateId.
          var window = new CardCsvLoadWindow();
          window.Owner = this;
          window.FileName = fileName;
          window.SetCurrentCard(dsDispCard);
          if (window.ShowDialog() == true)
          {
            bool isLoaded = false;
            // Any other LoadType leaves isLoaded false, so nothing is refreshed or saved.
            switch (window.LoadType)
            {
              case CardCsvLoadType.Normal:
                {
                  isLoaded = OwnCadCsvLoadNormal(window, errList);
                  break;
                }
              case CardCsvLoadType.All:
              case CardCsvLoadType.Selection:
              case CardCsvLoadType.Diff:
                {
                  isLoaded = OwnCadCsvLoadEtc(window, errList);
                  break;
                }
            }

            // The refresh steps below run only when a merge helper reported a load.
            if (isLoaded)
            {
              //画面再描画
              DgCards.ItemsSource = dsDispCard.DispCard.OrderBy(r => r.表示順).AsDataView();

              //選抜情報を初期化
              SelectionBonusManager.InitializeAtkSelectionBonusInfo(dsCards);
              SelectionBonusManager.InitializeDefSelectionBonusInfo(dsCards);

              //カード数更新
              LblOwnGirlsCount.Content = dsCards.Cards.Rows.Count;

              //プチ計算クリア
              PetitCalc.CurrentPetitCalc.ClearCalcResult();
              //部活カウントクリア
              currentDeckCalc.ClearCache();

              //カード全再計算処理
              ReCalcAll();

              //デッキカードリスト更新
              RefreshDeckCard();

              //カード入力エリアクリア
              ClearCardInput();

              //保存
              DataSetManager.SaveData<DsCards>(dsCards);

              // Each error line already ends in CRLF, so appending them lists one card per line.
              if (errList.Count == 0)
              {
                DialogWindow.Show(this, "CSV読み込み完了", DialogWindow.MessageType.Infomation);
              }
              else
              {
                var sb = new System.Text.StringBuilder();
                errList.ForEach(s => sb.Append(s));
                DialogWindow.Show(this, "CSV一部読み込みエラー\r\n"
                  + "エラー以外のカード情報を読み込みました。\r\n"
                  + sb.ToString(), "一部読み込み完了", DialogWindow.MessageType.Warning);
              }
            }
          }
        }
        catch (Exception)
        {
          // An exception escaping anywhere in the import shows the error dialog with whatever
          // per-card errors were collected before it.
          var sb = new System.Text.StringBuilder();
          errList.ForEach(s => sb.Append(s));
          DialogWindow.Show(this, "CSV読み込みエラー\r\n" + sb.ToString(), DialogWindow.MessageType.Error);
        }
      }
    }

    /// <summary>
    /// OwnCadCsvLoadハンドラ
    /// </summary>
    /// <param name="errList"></param>
    /// <returns></returns>
    private bool OwnCadCsvLoadEtc(CardCsvLoadWindow window, List<string> errList)
    {
      // With nothing to add or update, returns false, so the caller refreshes nothing and shows no
      // message.
      if (window.AddId.Count == 0 && window.UpdateId.Count == 0)
      {
        return false;
      }
      var loadDs = window.CsvCard;

      //追加
      foreach (var id in window.AddId)
      {
        // The IDs from the load window refer to rows in its CSV dataset, not to owned cards.
        var r = loadDs.Cards.First(r2 => r2.ID == id);
        try
        {
          // Each added card receives a new ID. A failure is recorded as a data error and the loop
          // continues with the next card.
          AppendCsvLoadCard(r);
        }
        catch (Exception)
        {
          errList.Add(string.Concat("【データ不正エラー】："
            , GirlFriendDeckCommon.Card.GetDispName(r), ",レア:", r.レア, ",コスト:", r.コスト.ToString(), "\r\n"));
        }
      }

      //更新
      foreach (var id in window.UpdateId)
      {
        var r = loadDs.Cards.First(r2 => r2.ID == id);
        try
        {
          // The owned card is matched by name, type, 進展 and rarity, not by ID. Only 攻援, 守援, Lv,
          // スキルLv and 好感度 are copied. With no match, same is null, the assignment throws, and the
          // card is logged as a data error.
          var same = GetSameCard(r);
          same.攻援 = r.攻援;
          same.守援 = r.守援;
          same.Lv = r.Lv;
          same.スキルLv = r.スキルLv;
          same.好感度 = r.好感度;

          UpdateCardRow(same);
        }
        catch (Exception)
        {
          errList.Add(string.Concat("【データ不正エラー】："
            , GirlFriendDeckCommon.Card.GetDispName(r), ",レア:", r.レア, ",コスト:", r.コスト.ToString(), "\r\n"));
        }
      }
      // Returns true even if every card failed; the caller then refreshes and shows the warning
      // listing the errors.
      return true;
    }

    /// <summary>
    /// Returns the first owned card with the same name, type, 進展 and rarity, or null if none
    /// matches.
    /// </summary>
    private DsCards.CardsRow GetSameCard(DsCards.CardsRow r)
    {
      return dsCards.Cards.FirstOrDefault(d =>
        d.名前 == r.名前
        && d.種別 == r.種別
        && d.進展 == r.進展
        && d.レア == r.レア);
    }

    /// <summary>
    /// CSVロードハンドラ
    /// </summary>
    /// <param name="errorList"></param>
    /// <returns></returns>
    private bool OwnCadCsvLoadNormal(CardCsvLoadWindow window, List<string> errorList)
    {
      var loadDs = window.CsvCard;
      // A CSV with no cards loads nothing: no owned card is deleted, nothing is saved and the
      // caller shows no message.
      if (loadDs.Cards.Count == 0)
      {
        return false;
      }

      //現在データが読込みデータに存在しないものは削除
      dsCards.Cards.Where(r => loadDs.Cards.Count(x => x.ID == r.ID) == 0)
        .Select(r => r.ID).ToList().ForEach(id =>
      {
        // Owned cards whose ID is missing from the CSV are deleted. Their IDs are gathered into a
        // list first, so rows are not removed from the table while it is being enumerated. Each is
        // removed from CardsList and from the table, with changes accepted at once, and then from
        // the card views.
        var rr = dsCards.Cards.FirstOrDefault(r => r.ID == id);
        if (GirlFriendDeckCommon.CardsList.ContainsKey(rr.ID))
        {
          GirlFriendDeckCommon.CardsList.Remove(rr.ID);
        }

        dsCards.Cards.RemoveCardsRow(rr);
        dsCards.AcceptChanges();

        //カード情報削除
        DeleteCardRow(id);
      });

      //カードごとCSV情報を入力
      foreach (var loadCardRow in loadDs.Cards)
      {
        try
        {
          // A CSV row with a matching ID overwrites every column of the owned row by column name,
          // so the CSV dataset must contain every column. A row without a match is appended under
          // a new ID, so the ID from the CSV is not kept.
          var row = dsCards.Cards.FirstOrDefault(r => r.ID == loadCardRow.ID);
          if (row != null)
          {
            foreach (DataColumn column in dsCards.Cards.Columns)
            {
              row[column] = loadCardRow[column.ColumnName];
            }
            UpdateCardRow(row);
          }
          else
          {
            AppendCsvLoadCard(loadCardRow);
          }
        }
        catch (Exception)
        {
          // Failed cards are listed by display name, rarity and cost, one per line.
          errorList.Add(GirlFriendDeckCommon.Card.GetDispName(loadCardRow) + ",レア:" + loadCardRow.レア + ",コスト:" + loadCardRow.コスト.ToString() + "\r\n");
        }
      }
      // Always true at this point, because an empty CSV returned earlier.
      return loadDs.Cards.Count > 0;
    }

    /// <summary>
    /// Csvカードを読込んで新規追加する
    /// </summary>
    /// <param name="loadCardRow"></param>
    private void AppendCsvLoadCard(DsCards.CardsRow loadCardRow)
    {
      // A new card's ID comes from incrementing cardMax; for example, a cardMax of 120 gives
      // "121". Every other column is copied by name from the CSV row.
      var row = dsCards.Cards.NewCardsRow();
      row.ID = (++this.cardMax).ToString();
      foreach (DataColumn column in dsCards.Cards.Columns)
      {
        if (column.ColumnName != "ID")
        {
          row[column] = loadCardRow[column.ColumnName];
        }
      }

      dsCards.Cards.AddCardsRow(row);

      // The card is registered in CardsList under its new ID, and then its display and deck rows
      // are built from it.
      if (!GirlFriendDeckCommon.CardsList.ContainsKey(row.ID))
      {
        GirlFriendDeckCommon.CardsList.Add(row.ID, row);
      }

      CreateDispCardRow(row);

      CreateDeckCardRow(row);
    }

    /// <summary>
    /// CSV出力ボタン押下ハンドラ
    /// </summary>
    private void BtnOwnCardCSVSave_Click(object sender, RoutedEventArgs e)
    {
      {
        // CsvUtility supplies the chosen file name, and the whole dsCards dataset is written to
        // it.
        CsvUtility.SaveFile(fileName =>
        {
          CsvCards.Save(fileName, dsCards);
          return true;
        });
      }
    }


    /// <summary>
    /// カード一覧選択
    /// </summary>
    private void SelectDgCardsRow()
    {
      // The selected grid item is a DataRowView over a display row. The full owned card is fetched
      // from CardsList under the same ID.
      var r = (DgCards.SelectedItem as DataRowView).Row as DsDispCard.DispCardRow;
      DsCards.CardsRow cardRow = GirlFriendDeckCommon.CardsList[r.ID];
      //入力エリアに値を入力
      this.CmbCardGirlName.SelectedValue = cardRow.名前;
      // The stored rarity string is parsed into the Rare enum; Enum.Parse throws if the text names
      // no member.
      this.CmbCardGirlRare.SelectedValue = (Rare)Enum.Parse(typeof(Rare), cardRow.レア);
      this.TxtCardGirlType.Text = cardRow.種別;
      this.CmbCardGirlRank.Text = cardRow.進展.ToString();
      this.CmbCardGirlFavor.SelectedValue = cardRow.好感度;
      this.TxtCardGirlCost.Text = cardRow.コスト.ToString();
      this.TxtCardGirlLv.Text = (cardRow.Lv).ToString();
      this.TxtCardGirlProgress.Text = (cardRow.成長).ToString();
      this.TxtCardGirlAtk.Text = (cardRow.攻援).ToString();
      this.TxtCardGirlDef.Text = (cardRow.守援).ToString();
      this.CmbCardGirlSkill.SelectedValue = cardRow.スキル;
      this.ChkCardGirlAllSkill.IsChecked = (cardRow.全属性スキル);
      this.ChkCardGirlSubAddSkill.IsChecked = (cardRow.プラス副選抜);
      // The own-skill and same-girl checkboxes are mutually exclusive: each is disabled while the
      // other is set on the card.
      this.ChkCardGirlOwnSkill.IsEnabled = !cardRow.同ガールスキル;
      this.ChkCardGirlOwnSkill.IsChecked = (cardRow.自身スキル);
      this.ChkCardGirlSameSkill.IsEnabled = !cardRow.自身スキル;
      this.ChkCardGirlSameSkill.IsChecked = (cardRow.同ガールスキル);
      // The skill kind decides the flags passed to the two helpers. Same-girl passes true for
      // sub-add and false for attribute, own-skill passes false for both, and any other card
      // passes true for both.
      if (cardRow.同ガールスキル)
      {
        this.SetChkCardGirlSubAddSkill(true);
        this.SetChkCardGirlAttrSkill(false);
      }
      else if (cardRow.自身スキル)
      {
        this.SetChkCardGirlAttrSkill(false);
        this.SetChkCardGirlSubAddSkill(false);
      }
      else
      {
        this.SetChkCardGirlAttrSkill(true);
        this.SetChkCardGirlSubAddSkill(true);
      }
      // The skill attribute string is searched for each of the three names, so it can set more
      // than one checkbox.
      this.ChkCardGirlSkillSweet.IsChecked = (cardRow.スキル属性.Contains("Sweet"));
      this.ChkCardGirlSkillCool.IsChecked = (cardRow.スキル属性.Contains("Cool"));
      this.ChkCardGirlSkillPop.IsChecked = (cardRow.スキル属性.Contains("Pop"));
      this.TxtCardGirlSkillLv.Text = cardRow.スキルLv.ToString();
      this.CmbCardGirlAttr.SelectedValue = (cardRow.属性);
      this.CmbCardGirlFriendName.SelectedValue = cardRow.仲良し;
      this.TxtCardGirlBonus.Text = (cardRow.ボーナス).ToString();
      this.ChkCardGirlBonus.IsChecked = (cardRow.ボーナス有無);
      this.ChkCardGirlDummy.IsChecked = (cardRow.ダミー);
      this.CmbCardGirlSpSelectionBonus.SelectedValue = cardRow.特殊センバツ;
      this.ChkCardGirlSwitch.IsChecked = (cardRow.スイッチ);
      this.ChkCardGirlSwitchMode.IsChecked = (cardRow.スイッチモード);
      this.TxtCardGirlDispOrder.Text = (cardRow.表示順).ToString();
      this.TxtCardGirlFree1.Text = cardRow.フリー1;
      this.TxtCardGirlFree2.Text = cardRow.フリー2;
      this.TxtCardGirlFree3.Text = cardRow.フリー3;

      //編集用の情報を入れる
      SetCardGirlImage(cardRow.画像);
      SetCardGirlEtcButton();

      // currentEditID records the card being edited. Name entry, add and name search are disabled
      // and update is enabled, so the loaded card is updated rather than added again.
      currentEditID = r.ID;

      CmbCardGirlName.IsEnabled = false;
      BtnCardAdd.IsEnabled = false;
      BtnSearchGirlName.IsEnabled = false;
      BtnCardUpd.IsEnabled = true;
    }

    /// <summary>
    /// 追加ボタン押下
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void BtnCardAdd_Click(object sender, RoutedEventArgs e)
    {
      try
      {
        //カード情報
        DsCards.CardsRow r = dsCards.Cards.NewCardsRow();
        // The ID is taken from the incremented cardMax before inputs are read. Any exception in
        // this block shows the input error dialog.
        r.ID = (++this.cardMax).ToString();
        GetInputCardInfo(r);
        dsCards.Cards.AddCardsRow(r);

        //選抜情報を初期化
        SelectionBonusManager.InitializeAtkSelectionBonusInfo(dsCards);
        SelectionBonusManager.InitializeDefSelectionBonusInfo(dsCards);

        //表示順繰り返し
        ReDispOrder(r);

        //保存
        DataSetManager.SaveData<DsCards>(dsCards);

        LblOwnGirlsCount.Content = dsCards.Cards.Rows.Count;

        if (!GirlFriendDeckCommon.CardsList.ContainsKey(r.ID))
        {
          GirlFriendDeckCommon.CardsList.Add(r.ID, r);
        }

        // cardMax still equals the new row's ID here, so this points currentEditID at the card
        // just added.
        currentEditID = (this.cardMax).ToString();

        //所持カードと編成一覧を追加
        CreateDispCardRow(r);
        // The display and deck rows are created after saving; then everything is recalculated and
        // the input area is cleared.
        CreateDeckCardRow(r);

        //カード全再計算処理
        ReCalcAll();

        //カード入力エリアクリア
        ClearCardInput();
      }
      catch (Exception)
      {
        DialogWindow.Show(this, "未入力か、不正な値が入力されています", "入力エラー", DialogWindow.MessageType.Error);
      }
    }
  }
}
