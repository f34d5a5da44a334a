/*
 * Drives the petit girl tab. Initialize loads the saved data set and fills two filter list boxes
 * with the distinct selection-bonus and bonus names. It then appends a "(n%)" maximum value to
 * each bonus column and binds the rows to the grid. Typing text or selecting in either list box
 * reruns SearchPetitGirl, which narrows the rows with AND-combined filters and shows them sorted
 * by ID. The two list boxes are kept mutually exclusive, and selecting a grid row flags which
 * bonus items that girl owns. The CSV buttons import a file into the search source and saved data,
 * or export the saved data.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GirlFriendDeck;
using GirlFriendDeck.Controls;
using GirlFriendDeck.DataSets;
using GirlFriendDeck.Calc;
using GirlFriendDeck.Utilities;

namespace GirlFriendDeck.Panels
{
    /// <summary>
    /// 呼魔娘タブ用パネル
    /// </summary>
    public partial class PetitGirlsPanel : UserControl, ITabPanel
    {
        /// <summary>
        /// 呼魔娘カードのデータセット。
        /// </summary>
        private DsPetitGirls dsPetitGirls = null;

        /// <summary>
        /// 呼魔娘カードのデータを読み込むメソッドを取得・設定します。
        /// </summary>
        public Func<DsPetitGirls, bool> LoadPetitGirls { get; set; }

        /// <summary>
        /// PetitGirlsPanelクラスのインスタンスを初期化します。
        /// </summary>
        public PetitGirlsPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 呼魔娘のCSV読み込み。
        /// </summary>
        /// <param name="sender">イベントの発生源。</param>
        /// <param name="e">イベント データ。</param>
        private void BtnPetitCardCSVLoad_Click(object sender, RoutedEventArgs e)
        {
            //ファイル選択ダイアログの生成
            System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog();
            // A single filter entry accepts both .csv and .txt files.
            dialog.Filter = "CSV(*.csv;*.txt)|*.csv;*.txt";

            //ファイル選択・読み込み
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                //CSVファイル読み込み
                DsPetitGirls dsPetitGirls = CsvPetitGirls.Load(dialog.FileName);
                // Data is kept, saved and success reported only when both the CSV parse and
                // LoadPetitGirls succeed. A null from Load goes straight to the error message.
                if (dsPetitGirls != null && this.LoadPetitGirls(dsPetitGirls))
                {
                    // The local variable shadows the field, so the field is replaced only on
                    // success and a failed load leaves the previous rows searchable. The new rows
                    // do not pass through Initialize, so their bonus columns hold whatever the CSV
                    // gives. IsBonusMatch compares both suffixed and bare values.
                    this.dsPetitGirls = dsPetitGirls;
                    //データ保存
                    DataSetManager.SaveData(this.dsPetitGirls);
                    DialogWindow.Show(Application.Current.MainWindow, "CSV読み込み完了", DialogWindow.MessageType.Infomation);
                }
                else
                {
                    DialogWindow.Show(Application.Current.MainWindow, "CSV読み込みエラー", DialogWindow.MessageType.Error);
                }
            }
        }

        /// <summary>
        /// 呼魔娘のCSV書き込み。
        /// </summary>
        /// <param name="sender">イベントの発生源。</param>
        /// <param name="e">イベント データ。</param>
        private void BtnPetitCardCSVSave_Click(object sender, RoutedEventArgs e)
        {
            //ファイル選択ダイアログの生成
            var dialog = new System.Windows.Forms.SaveFileDialog();
            // With AddExtension and DefaultExt set, a file name typed without an extension gets
            // ".csv" appended by the dialog.
            dialog.AddExtension = true;
            dialog.DefaultExt = "csv";
            dialog.Filter = "CSV|*.csv";

            //ファイル選択・保存
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Writes the saved petit girls: the panel's rows carry the "(n%)" that Initialize
                // appends for display, which a later CSV load would keep in the bonus names.
                CsvPetitGirls.Save(dialog.FileName, DataSetManager.LoadData<DsPetitGirls>());
                DialogWindow.Show(Application.Current.MainWindow, "CSV書き込み完了", DialogWindow.MessageType.Infomation);
            }
        }

        /// <summary>
        /// 特性・効果・武器防具の選択解除を行います。
        /// </summary>
        /// <param name="sender">イベントの発生源。</param>
        /// <param name="e">イベント データ。</param>
        private void BtnPetitGirlSelectionBonusClearSelect_Click(object sender, RoutedEventArgs e)
        {
            // Clearing the selection raises the list's SelectionChanged handler, which reruns the
            // search without this filter.
            this.LstSearchPetitGirlsSelectionBonus.SelectedItem = null;
        }

        /// <summary>
        /// ボーナスの選択解除を行います。
        /// </summary>
        /// <param name="sender">イベントの発生源。</param>
        /// <param name="e">イベント データ。</param>
        private void BtnPetitGirlBonusClearSelect_Click(object sender, RoutedEventArgs e)
        {
            // Clearing the selection raises the list's SelectionChanged handler, which reruns the
            // search without the bonus filter.
            this.LstSearchPetitGirlsBonus.SelectedItem = null;
        }

        /// <summary>
        /// 特性・効果・武器防具で検索する選択肢が選択された時に呼魔娘の検索を行います。
        /// </summary>
        /// <param name="sender">イベントの発生源。</param>
        /// <param name="e">イベント データ。</param>
        private void LstSearchPetitGirlsSelectionBonus_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //他方のリストボックスの選択を解除
            if (this.LstSearchPetitGirlsSelectionBonus.SelectedItems != null && this.LstSearchPetitGirlsSelectionBonus.SelectedItems.Count > 0)
            {
                // Clearing the other list fires that list's SelectionChanged handler too, which
                // also searches. Its guard then sees an empty selection, so it does not clear this
                // list back.
                this.LstSearchPetitGirlsBonus.SelectedItem = null;
            }

            //呼魔娘検索
            this.SearchPetitGirl();
        }

        /// <summary>
        /// ボーナスで検索する選択肢が選択された時に呼魔娘の検索を行います。
        /// </summary>
        /// <param name="sender">イベントの発生源。</param>
        /// <param name="e">イベント データ。</param>
        private void LstSearchPetitGirlsBonus_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //他方のリストボックスの選択を解除
            if (this.LstSearchPetitGirlsBonus.SelectedItems != null && this.LstSearchPetitGirlsBonus.SelectedItems.Count > 0)
            {
                // Clearing the other list fires that list's SelectionChanged handler as well. Its
                // guard finds no selection there, so this list's choice is kept.
                this.LstSearchPetitGirlsSelectionBonus.SelectedItem = null;
            }

            //呼魔娘検索
            this.SearchPetitGirl();
        }

        /// <summary>
        /// 呼魔娘一覧で行が選択された時に、所持しているボーナスの表示を行います。
        /// </summary>
        /// <param name="sender">イベントの発生源。</param>
        /// <param name="e">イベント データ。</param>
        private void DgPetitGirls_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.DgPetitGirls.SelectedItem != null)
            {
                // Converts the grid's selected item to its typed row so the ID can be read.
                DsPetitGirls.PetitGirlsRow selectedRow = ControlUtility.GetRowByItem<DsPetitGirls.PetitGirlsRow>(this.DgPetitGirls.SelectedItem);

                // Names of the bonuses this girl owns, looked up by ID and compared against the
                // list items by exact name.
                List<string> bonus = PetitGirlBonus.GetPetitGirlBonus(selectedRow.ID);
                // Initialize set ItemsSource to a List<SelectionBonusListInfo>, so the cast
                // matches that list.
                var list = this.LstSearchPetitGirlsBonus.ItemsSource as List<SelectionBonusListInfo>;
                list.ForEach((row) =>
                {
                    // Sets a per-item flag rather than the list's selection, so the grid filter is
                    // unaffected. Every item is rewritten, so flags from the previous row are
                    // cleared too.
                    row.IsBonusSelected = bonus.Contains(row.Name);
                });
            }
            else
            {
                var list = this.LstSearchPetitGirlsBonus.ItemsSource as List<SelectionBonusListInfo>;
                list.ForEach((row) =>
                {
                    // With no row selected, every flag is turned off, and only items already
                    // flagged are written.
                    if (row.IsBonusSelected)
                    {
                        row.IsBonusSelected = false;
                    }
                });
            }
        }

        /// <summary>
        /// 検索用のテキストが入力された時に検索処理を呼び出します。
        /// </summary>
        /// <param name="sender">イベントの発生源。</param>
        /// <param name="e">イベント データ。</param>
        private void TxtSearchPetitGirls_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.SearchPetitGirl();
        }

        /// <summary>
        /// 呼魔娘を検索する。
        /// </summary>
        private void SearchPetitGirl()
        {
            // Requires dsPetitGirls to be set, either by Initialize or by a successful CSV load,
            // before any filter event fires. Each filter step wraps the previous query, so all
            // active filters must hold for a row to be shown.
            EnumerableRowCollection<DataRow> query = this.dsPetitGirls.Tables[0].AsEnumerable();

            #region 検索
            //テキスト
            if (!string.IsNullOrWhiteSpace(this.TxtSearchPetitGirls.Text))
            {
                // The typed text is first resolved against the shared girls name list, and the
                // result then narrows the query.
                query = SearchUtility.SearchText(SearchUtility.SearchName(this.TxtSearchPetitGirls.Text, GirlFriendDeckCommon.GirlsNameInfoList), query);
            }

            //特性・効果・武器防具
            if (this.LstSearchPetitGirlsSelectionBonus.SelectedItems != null && this.LstSearchPetitGirlsSelectionBonus.SelectedItems.Count > 0)
            {
                // Selected items here are plain strings, because Initialize bound this list to a
                // HashSet<string>.
                List<string> list = this.LstSearchPetitGirlsSelectionBonus.SelectedItems.OfType<string>().ToList();
                HashSet<string> bonusList = new HashSet<string>();
                list.ForEach((l) =>
                {
                    bonusList.Add(l);
                });
                // Exact match on センバツボーナス with no suffix stripping; Initialize appends "(n%)" only
                // to the ボーナス columns. Selecting several values keeps rows whose value equals any
                // of them.
                query = query.Where(r => bonusList.Contains(r["センバツボーナス"] as string));
            }

            //ボーナス
            if (this.LstSearchPetitGirlsBonus.SelectedItems != null && this.LstSearchPetitGirlsBonus.SelectedItems.Count > 0)
            {
                // These items are SelectionBonusListInfo objects, and they are matched by their
                // Name.
                List<SelectionBonusListInfo> list = this.LstSearchPetitGirlsBonus.SelectedItems.OfType<SelectionBonusListInfo>().ToList();
                HashSet<string> bonusList = new HashSet<string>();
                list.ForEach((l) =>
                {
                    bonusList.Add(l.Name);
                });
                // A row matches when any of ボーナス1 to ボーナス6 names any selected bonus (OR). The
                // text, selection bonus and bonus filters combine with AND.
                query = query.Where(r => IsBonusMatch(bonusList, r["ボーナス1"] as string) ||
                                         IsBonusMatch(bonusList, r["ボーナス2"] as string) ||
                                         IsBonusMatch(bonusList, r["ボーナス3"] as string) ||
                                         IsBonusMatch(bonusList, r["ボーナス4"] as string) ||
                                         IsBonusMatch(bonusList, r["ボーナス5"] as string) ||
                                         IsBonusMatch(bonusList, r["ボーナス6"] as string));
            }
            #endregion

            #region ソート
            // The grid shows the filtered rows in ascending ID order. Column-header sorting
            // afterwards goes through DataGridSorting.
            DataColumn keyColumn = this.dsPetitGirls.PetitGirls.IDColumn;
            #endregion

            //表示
            DataGridUtility.SetDataGrid(this.DgPetitGirls, query.OrderBy(r => r[keyColumn]).AsDataView());
        }

        /// <summary>
        /// リストボックスで選択されたボーナス名が、呼魔娘のボーナス一覧に含まれるかどうか。
        /// </summary>
        /// <param name="bonusSelectedItemList">リストボックスで選択されたボーナス名。</param>
        /// <param name="bonus">呼魔娘のボーナス一覧。</param>
        /// <returns>true:含まれる、false:含まれない。</returns>
        private static bool IsBonusMatch(HashSet<string> bonusSelectedItemList, string bonus)
        {
            // Initialize appends a "(n%)" value to each bonus column, so the part before the first
            // "(" is the bare name used in the lists. For example, "Name(5%)" compares as "Name".
            // A value with no "(" (N rarity gets no suffix) compares whole.
            if (!string.IsNullOrEmpty(bonus) && bonus.Contains("("))
            {
                // Cuts at the first "(", so any later parentheses are dropped along with the
                // suffix.
                string pureBonusName = bonus.Substring(0, bonus.IndexOf("("));
                return bonusSelectedItemList.Contains(pureBonusName);
            }
            else
            {
                // Covers empty or null values and unsuffixed names. Selected names are never
                // blank, so an empty column never matches.
                return bonusSelectedItemList.Contains(bonus);
            }
        }

        /// <summary>
        /// データグリッドのソートを行います。
        /// </summary>
        /// <param name="sender">イベントの発生源。</param>
        /// <param name="e">イベント データ。</param>
        private void DataGridSorting(object sender, DataGridSortingEventArgs e)
        {
            // Header-click sorting for the grid is delegated to the shared utility.
            DataGridUtility.DataGridSorting(sender, e);
        }

        /// <summary>
        /// ボーナス名称とレアリティから効果値の文字列を返却します。
        /// </summary>
        /// <param name="bonusName">ボーナス名称。</param>
        /// <param name="rare">レアリティ。</param>
        /// <returns>ボーナス名称とレアリティに対応する効果値の文字列。データなしの場合は空文字が返却されます。</returns>
        private string SetBonusValue(string bonusName, GirlFriendCommon.Rare rare)
        {
            // N rarity and empty names get no suffix. For any other rarity the bonus's maximum
            // value is formatted, so a max of 5 yields "(5%)".
            if (!string.IsNullOrEmpty(bonusName) && rare != GirlFriendCommon.Rare.N)
            {
                return string.Format("({0}%)", PetitBonus.GetMax(bonusName, rare));
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 初期化を行います。
        /// </summary>
        void ITabPanel.Initialize()
        {
            // Reloads the saved data, so the lists and suffixes below are rebuilt from the stored
            // rows each time Initialize runs.
            this.dsPetitGirls = DataSetManager.LoadData<DsPetitGirls>();

            //特性・効果・防具
            HashSet<string> selectionBonusList = new HashSet<string>();
            foreach (var row in this.dsPetitGirls.PetitGirls)
            {
                // Blank values are skipped, and each distinct selection-bonus name is listed once.
                if (!string.IsNullOrWhiteSpace(row.センバツボーナス) && !selectionBonusList.Contains(row.センバツボーナス))
                {
                    selectionBonusList.Add(row.センバツボーナス);
                }
            }
            this.LstSearchPetitGirlsSelectionBonus.ItemsSource = selectionBonusList;

            //検索用ボーナスリストボックス
            HashSet<string> bonusList = new HashSet<string>();
            foreach (var row in this.dsPetitGirls.PetitGirls)
            {
                // Bonus names are collected from all six columns before the "(n%)" suffix is
                // appended below. This keeps the list names bare, matching what IsBonusMatch
                // strips to.
                for (int i = 1; i <= 6; i++)
                {
                    string bonusName = row["ボーナス" + i.ToString()] as string;
                    if (!string.IsNullOrWhiteSpace(bonusName) && !bonusList.Contains(bonusName))
                    {
                        bonusList.Add(bonusName);
                    }
                }
            }
            List<SelectionBonusListInfo> bonusSource = new List<SelectionBonusListInfo>();
            // Orders the distinct names with the default string comparer so the list is
            // alphabetical.
            foreach (var row in bonusList.OrderBy(r => r))
            {
                bonusSource.Add(new SelectionBonusListInfo() { Name = row });
            }
            // The list shows each item's Name property; IsBonusSelected is the flag toggled when a
            // grid row is selected.
            this.LstSearchPetitGirlsBonus.DisplayMemberPath = "Name";
            this.LstSearchPetitGirlsBonus.ItemsSource = bonusSource;

            //ボーナス値付与
            foreach (var row in this.dsPetitGirls.PetitGirls)
            {
                // レア must equal a Rare member name exactly. Otherwise Enum.Parse throws, and
                // initialization stops.
                GirlFriendCommon.Rare rare = (GirlFriendCommon.Rare)Enum.Parse(typeof(GirlFriendCommon.Rare), row.レア);
                // Each column keeps its name and gains the value suffix, for example "Name"
                // becomes "Name(5%)". N rarity and empty columns stay unchanged.
                row.ボーナス1 = row.ボーナス1 + this.SetBonusValue(row.ボーナス1, rare);
                row.ボーナス2 = row.ボーナス2 + this.SetBonusValue(row.ボーナス2, rare);
                row.ボーナス3 = row.ボーナス3 + this.SetBonusValue(row.ボーナス3, rare);
                row.ボーナス4 = row.ボーナス4 + this.SetBonusValue(row.ボーナス4, rare);
                row.ボーナス5 = row.ボーナス5 + this.SetBonusValue(row.ボーナス5, rare);
                row.ボーナス6 = row.ボーナス6 + this.SetBonusValue(row.ボーナス6, rare);
            }

            //呼魔娘リスト
            DataGridUtility.SetDataGrid(this.DgPetitGirls, this.dsPetitGirls.PetitGirls);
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
        /// パネルの有効期間を取得します。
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
