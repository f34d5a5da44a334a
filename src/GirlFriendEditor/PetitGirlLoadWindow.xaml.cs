/*
 * Shows a dialog that asks whether to load own or opposite petit girl data and whether to use a
 * backup. The caller reads LoadType and UseBackup after the dialog closes, choosing by
 * DialogResult. OK copies the radio and checkbox choices into those properties, and Cancel sets
 * DialogResult to false.
 */
using GirlFriendCommon;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GirlFriendEditor
{
    public partial class PetitGirlLoadWindow : GFWindowBase
    {
        #region 公開プロパティ
        /// <summary>
        /// Set only when OK is pressed; if neither radio button is checked, it keeps its earlier or
        /// default value.
        /// </summary>
        public PetitGirlLoadType LoadType { get; private set; }
        public bool UseBackup { get; private set; }
        #endregion 公開プロパティ

        #region コンストラクタ
        public PetitGirlLoadWindow()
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
            CorrectWindowPosition( this);

            // Copies the checkbox's starting state so that UseBackup holds it even if the dialog
            // is cancelled.
            this.UseBackup = ChkBackup.IsChecked ?? false;
        }

        #endregion フォイベントハンドラ

        #region コントロールイベントハンドラ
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

        /// <summary>
        /// OKボタンが押された時の処理です。
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベント引数</param>
        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            // A null IsChecked counts as unchecked.
            if (RBtnOwn.IsChecked ?? false)
            {
                this.LoadType = PetitGirlLoadType.Own;
            }
            else if (RBtnOpposite.IsChecked ?? false)
            {
                this.LoadType = PetitGirlLoadType.Opposite;
            }
            this.UseBackup = ChkBackup.IsChecked ?? false;
            this.Close();
        }
        #endregion コントロールイベントハンドラ

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Lets the user move the window by dragging this border with the left mouse button.
            this.DragMove();
        }
    }
}
