using GirlFriendCommon;
using GirlFriendDeck.DataSets;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GirlFriendDeck
{
    /// <summary>
    /// DataGridの表示項目設定ダイアログ
    /// </summary>
    public partial class ColumnSettingWindow : GFWindowBase
    {
        #region 公開プロパティ
        /// <summary>
        /// 設定するDataGridの名前
        /// </summary>
        public string GridName { get; set; }

        /// <summary>
        /// タイトルに出すDataGridの表示名
        /// </summary>
        public string WindowTitle { get; set; }

        /// <summary>
        /// The dialog ticks the rows of this data set directly, so the caller hands it a copy and
        /// reads the edited rows back when ShowDialog returns true.
        /// </summary>
        public DsColumnSetting Setting { get; set; }
        #endregion 公開プロパティ

        #region コンストラクタ
        public ColumnSettingWindow()
        {
            InitializeComponent();
        }
        #endregion コンストラクタ

        #region フォイベントハンドラ
        /// <summary>
        /// ウィンドウがロードされた時の処理です。
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベント引数</param>
        private void Window_Loaded_1(object sender, RoutedEventArgs e)
        {
            CorrectWindowPosition(this);

            LblWindowTitle.Content = "表示項目設定：" + WindowTitle;
            // 絞込タイプ (共通・攻援・守援・イベント) ごとに設定がある
            CmbType.ItemsSource = Setting.Column.Where(r => r.GridName == GridName).Select(r => r.Type).Distinct().ToList();
            CmbType.SelectedIndex = 0;
        }
        #endregion フォイベントハンドラ

        #region コントロールイベントハンドラ
        /// <summary>
        /// 絞込タイプが選ばれた時の処理です。そのタイプの列を表示順に並べます。
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベント引数</param>
        private void CmbType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var type = CmbType.SelectedItem as string;
            LstColumn.ItemsSource = Setting.Column
                .Where(r => r.GridName == GridName && r.Type == type)
                .OrderBy(r => r.Index)
                .AsDataView();
        }

        /// <summary>
        /// OKボタンが押された時の処理です。
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベント引数</param>
        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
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
            this.DragMove();
        }
    }
}
