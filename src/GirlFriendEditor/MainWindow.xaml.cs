/*
 * Main window of the editor, built on GFWindowBase. Its one handler opens PetitGirlLoadWindow as a
 * dialog owned by this window and, once the dialog is accepted, shows the dialog's LoadType and
 * UseBackup in a message box.
 */
using GirlFriendCommon;
using System.Windows;

namespace GirlFriendEditor
{
    public partial class MainWindow : GFWindowBase
    {
        #region コンストラクタ
        public MainWindow()
        {
            InitializeComponent();
        }
        #endregion コンストラクタ

        #region コントロールイベントハンドラ
        /// <summary>
        /// 助っ人データ読込ボタンが押された時の処理です。
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベント引数</param>
        private void BtnPetitGirlLoad_Click(object sender, RoutedEventArgs e)
        {
            var window = new PetitGirlLoadWindow();
            window.Owner = this;
            // ShowDialog returns a nullable bool, so a null result is treated like false and
            // nothing is shown.
            if (window.ShowDialog() ?? false)
            {
                MessageBox.Show(this, string.Format("LoadType: {0}\nUseBackup: {1}", window.LoadType, window.UseBackup));
            }
        }
        #endregion コントロールイベントハンドラ
    }
}
