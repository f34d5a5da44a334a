/*
 * Shows a modal message box over an owner window and returns whether the user confirmed it. Show
 * builds a fresh window, fills in the title and message, and hides the cancel button for every
 * type except Confirm. The OK and cancel handlers set DialogResult and close the window, which
 * ends the ShowDialog call inside Show. The loaded handler corrects the window position, and
 * pressing the left button on the border lets the user drag the window.
 */
using GirlFriendCommon;
using System.Windows;
using System.Windows.Input;

namespace GirlFriendDeck
{
    /// <summary>
    /// メッセージダイアログ
    /// </summary>
    public partial class DialogWindow : GFWindowBase
    {
        /// <summary>
        /// Only Confirm changes behaviour, by keeping the cancel button; the overload without a
        /// title shows the member name as it is spelled here.
        /// </summary>
        public enum MessageType
        {
            Infomation,
            Confirm,
            Warning,
            Error,
        }

        #region コンストラクタ
        public DialogWindow()
        {
            InitializeComponent();
        }
        #endregion コンストラクタ

        /// <summary>
        /// タイトルに種別名を出してダイアログを表示します。
        /// </summary>
        public static bool Show(Window owner, string message, MessageType type)
        {
            // type.ToString() gives the enum member name, so MessageType.Error puts "Error" in the
            // title.
            return Show(owner, message, type.ToString(), type);
        }

        /// <summary>
        /// ダイアログをオーナーの上にモーダルで表示します。
        /// </summary>
        /// <returns>OKならtrue、確認でキャンセルならfalse</returns>
        public static bool Show(Window owner, string message, string title, MessageType type)
        {
            var dlg = new DialogWindow();
            dlg.Owner = owner;
            dlg.LblWindowTitle.Content = title;
            dlg.TxtMessage.Text = message;
            // キャンセルは確認の時だけ
            if (type != MessageType.Confirm)
            {
                dlg.BtnCancel.Visibility = Visibility.Collapsed;
            }
            // ShowDialog returns a nullable bool, so closing the window without either button
            // counts the same as Cancel and returns false.
            return dlg.ShowDialog() == true;
        }

        #region フォイベントハンドラ
        /// <summary>
        /// ウィンドウがロードされた時の処理です。
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベント引数</param>
        private void Window_Loaded_1(object sender, RoutedEventArgs e)
        {
            CorrectWindowPosition(this);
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
            // This true value is what ShowDialog hands back to Show.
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
            // DragMove needs the left button to be held down, and this handler only runs on a left
            // button press.
            this.DragMove();
        }
    }
}
