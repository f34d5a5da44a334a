using GirlFriendCommon;
using GirlFriendDeck.DataSets;
using GirlFriendDeck.Utilities;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace GirlFriendDeck
{
    /// <summary>
    /// 所持カードCSVの読込ダイアログ
    /// </summary>
    public partial class CardCsvLoadWindow : GFWindowBase
    {
        /// <summary>
        /// Set only by SetCurrentCard and read without a null check in BtnOK_Click, so
        /// SetCurrentCard must be called before the dialog is shown.
        /// </summary>
        private DsDispCard currentCard;

        #region 公開プロパティ
        /// <summary>
        /// 読み込むCSVファイル。表示する前に設定します。
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Read these only after ShowDialog returns true.
        /// </summary>
        public CardCsvLoadType LoadType { get; private set; }
        public DsCards CsvCard { get; private set; }
        public List<string> AddId { get; private set; }
        public List<string> UpdateId { get; private set; }
        #endregion 公開プロパティ

        #region コンストラクタ
        public CardCsvLoadWindow()
        {
            InitializeComponent();
        }
        #endregion コンストラクタ

        /// <summary>
        /// 所持カードを設定します。
        /// </summary>
        public void SetCurrentCard(DsDispCard dsDispCard)
        {
            this.currentCard = dsDispCard;
            DgCurrentCard.ItemsSource = dsDispCard.DispCard.OrderBy(r => r.表示順).AsDataView();
        }

        #region フォイベントハンドラ
        /// <summary>
        /// ウィンドウがロードされた時の処理です。CSVを読み込んで表示します。
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベント引数</param>
        private void Window_Loaded_1(object sender, RoutedEventArgs e)
        {
            CorrectWindowPosition(this);

            LblWindowTitle.Content = "所持カードCSV読込：" + System.IO.Path.GetFileName(FileName);
            List<string> errList;
            // errList is read below even when Load returns null, so Load must assign a list on
            // every path.
            CsvCard = CsvCards.Load(FileName, out errList);
            if (CsvCard == null)
            {
                // 読めないファイルは読み込めない
                errList.Add("CSV読み込みエラー");
                // OK stays disabled here because BtnOK_Click dereferences CsvCard, which is null
                // on this path.
                BtnOK.IsEnabled = false;
            }
            else
            {
                DgCsvCard.ItemsSource = CsvCard.Cards.AsDataView();
            }
            if (errList.Count > 0)
            {
                // Concat adds no separator, so messages run together unless each one carries its
                // own line break.
                TxtError.Text = string.Concat(errList);
                TxtError.Visibility = Visibility.Visible;
            }
        }
        #endregion フォイベントハンドラ

        #region コントロールイベントハンドラ
        /// <summary>
        /// OKボタンが押された時の処理です。
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベント引数</param>
        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is nullable; an indeterminate button counts as unchecked, and with none
            // checked the type falls back to Normal.
            if (RBtnAll.IsChecked ?? false)
            {
                this.LoadType = CardCsvLoadType.All;
            }
            else if (RBtnSelection.IsChecked ?? false)
            {
                this.LoadType = CardCsvLoadType.Selection;
            }
            else if (RBtnDiff.IsChecked ?? false)
            {
                this.LoadType = CardCsvLoadType.Diff;
            }
            else
            {
                this.LoadType = CardCsvLoadType.Normal;
            }

            List<string> addId;
            List<string> updateId;
            // Selected grid items are mapped back to their CardsRow, and every ID of the current
            // cards must resolve in CardsList or the lookup fails.
            CardCsvLoad.GetLoadId(this.LoadType, CsvCard.Cards,
                DgCsvCard.SelectedItems.Cast<object>().Select(i => i.GetRowByItem<DsCards.CardsRow>()).ToList(),
                currentCard.DispCard.Select(r => GirlFriendDeckCommon.CardsList[r.ID]),
                out addId, out updateId);
            this.AddId = addId;
            this.UpdateId = updateId;

            DialogResult = true;
            Close();
        }

        /// <summary>
        /// キャンセルボタンが押された時の処理です。
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベント引数</param>
        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
        #endregion コントロールイベントハンドラ

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove needs the left button held down, which this event handler guarantees.
            this.DragMove();
        }
    }
}
