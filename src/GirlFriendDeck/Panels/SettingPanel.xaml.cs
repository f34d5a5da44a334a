/*
 * Shows the stored user, bonus, display and background settings in the settings tab and writes
 * each change straight back through SettingsManager.SaveSettings<DsSetting>. Each change is also
 * pushed to where it takes effect: the static CalcCommon values, DataGridColumnManager, CsvUtility
 * or the main window. ITabPanel.Initialize fills the controls while isEvent is false, so the
 * handlers that check that flag save nothing. Initialize ends by selecting the first background
 * tab, and that tab's handler turns isEvent on. Calculation settings set NeedReCalc once they are
 * saved. Background images are stored per MainWindowTab, in a row keyed by the tab's integer
 * value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using GirlFriendDeck.DataSets;
using GirlFriendDeck.Utilities;

namespace GirlFriendDeck.Panels
{
    /// <summary>
    /// 設定タブ用パネル
    /// </summary>
    public partial class SettingPanel : UserControl, ITabPanel
    {
        /// <summary>
        /// 画面の変更を設定に書き込むかどうか。
        /// </summary>
        private bool isEvent = false;

        /// <summary>
        /// 計算に関わる設定が変更されたかどうかを取得します。
        /// </summary>
        public bool NeedReCalc { get; private set; }

        /// <summary>
        /// タブごとの背景画像を取得・設定します。
        /// </summary>
        public Dictionary<MainWindowTab, Image> ImageList { get; set; }

        /// <summary>
        /// SettingPanelクラスのインスタンスを初期化します。
        /// </summary>
        public SettingPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 計算に関わる数値が入力された時に設定を保存します。
        /// </summary>
        /// <param name="sender">イベントの発生源。</param>
        /// <param name="e">イベント データ。</param>
        private void CalcSetting_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The TextChanged, SelectionChanged and Click handlers of the calculation controls all
            // end in SaveCalcSetting, which rewrites every user field from the current screen, not
            // only the one that changed.
            this.SaveCalcSetting();
        }

        /// <summary>
        /// 計算に関わる選択肢が選択された時に設定を保存します。
        /// </summary>
        /// <param name="sender">イベントの発生源。</param>
        /// <param name="e">イベント データ。</param>
        private void CalcSetting_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.SaveCalcSetting();
        }

        /// <summary>
        /// 計算に関わるチェックが変更された時に設定を保存します。
        /// </summary>
        /// <param name="sender">イベントの発生源。</param>
        /// <param name="e">イベント データ。</param>
        private void CalcSetting_Click(object sender, RoutedEventArgs e)
        {
            this.SaveCalcSetting();
        }

        /// <summary>
        /// ユーザーとボーナスの設定を保存し、計算に反映します。
        /// </summary>
        private void SaveCalcSetting()
        {
            int lv, atkCost, defCost, sub;
            // The values are saved on every change rather than when a box loses focus: leaving the
            // tab reads NeedReCalc before the box would lose its focus. Text that is not a number
            // yet saves nothing.
            if (!this.isEvent
                || !int.TryParse(this.TxtUserLv.Text, out lv)
                || !int.TryParse(this.TxtUserAtkCost.Text, out atkCost)
                || !int.TryParse(this.TxtUserDefCost.Text, out defCost)
                || !int.TryParse(this.TxtUserSub.Text, out sub))
            {
                return;
            }

            // Row 0 of User and Bonus is edited inside the SaveSettings callback, and the same
            // values are copied into CalcCommon there too, so the stored settings and the
            // calculation state change together.
            SettingsManager.SaveSettings<DsSetting>(dsSetting =>
            {
                var user = dsSetting.User[0];
                user.Lv = lv;
                // SelectedItem is a string from RoleList or ClubList; with nothing selected, the
                // as cast gives null rather than throwing.
                user.Role = this.CmbUserRole.SelectedItem as string;
                user.Club = this.CmbUserClub.SelectedItem as string;
                // SelectedValue is the Key of the chosen AttrList entry because Initialize sets
                // SelectedValuePath to Key.
                user.Attribute = this.CmbUserAttribute.SelectedValue as string;
                user.AtkCost = atkCost;
                user.DefCost = defCost;
                user.Sub = sub;
                // IsChecked is a bool?, so comparing with true stores false for both unchecked and
                // indeterminate.
                user.HasRocker = this.ChkUserHasRocker.IsChecked == true;
                user.HasWhiteBoard = this.ChkUserHasWhiteBoard.IsChecked == true;
                user.HasTV = this.ChkUserHasTV.IsChecked == true;
                dsSetting.Bonus[0].UseBirthday = this.ChkBonusUseBirthday.IsChecked == true;

                //計算に反映 (起動時と同じ)
                CalcCommon.Attribute = user.Attribute;
                CalcCommon.Club = user.Club;
                CalcCommon.Role = user.Role;
                CalcCommon.HasRocker = user.HasRocker;
                CalcCommon.HasWhiteBoard = user.HasWhiteBoard;
                CalcCommon.HasTv = user.HasTV;
                CalcCommon.AtkCost = user.AtkCost;
                CalcCommon.DefCost = user.DefCost;
                // Unchecked gives the state the program starts with when the bonus is off.
                CalcCommon.Birthday = dsSetting.Bonus[0].UseBirthday ? DateTime.Today.ToString("M月d日") : null;
                CalcCommon.AppendSub = user.Sub;
                // SubMax is derived from the level, passed as text, together with the sub value,
                // so it is refreshed whenever either box changes and parses.
                CalcCommon.SubMax = GirlFriendDeckCommon.Utility.GetSubMax(user.Lv.ToString(), user.Sub);
            });
            // Set only after a save has gone through; nothing here resets it, so once true it
            // stays true for this panel instance.
            this.NeedReCalc = true;
        }

        /// <summary>
        /// 表示項目編集の使用を切り替えます。
        /// </summary>
        /// <param name="sender">イベントの発生源。</param>
        /// <param name="e">イベント データ。</param>
        private void ChkEtcEditColumn_Click(object sender, RoutedEventArgs e)
        {
            // Click is not raised when Initialize sets IsChecked, so this handler needs no isEvent
            // check; it saves the flag first and then applies it to DataGridColumnManager.Current.
            SettingsManager.SaveSettings<DsSetting>(dsSetting =>
            {
                dsSetting.Etc[0].EditColumn = this.ChkEtcEditColumn.IsChecked == true;
            });
            DataGridColumnManager.Current.UseEditColumn = this.ChkEtcEditColumn.IsChecked == true;
        }

        /// <summary>
        /// ウインドウの透明表示を切り替えます。
        /// </summary>
        /// <param name="sender">イベントの発生源。</param>
        /// <param name="e">イベント データ。</param>
        private void ChkWindowTransparency_Click(object sender, RoutedEventArgs e)
        {
            // Same order as the edit column box: the flag is saved first, then passed to the main
            // window's ChangeWindowsTransparency.
            SettingsManager.SaveSettings<DsSetting>(dsSetting =>
            {
                dsSetting.Window[0].Transparency = this.ChkWindowTransparency.IsChecked == true;
            });
            (Application.Current.MainWindow as MainWindow).ChangeWindowsTransparency(this.ChkWindowTransparency.IsChecked == true);
        }

        /// <summary>
        /// ガール画像のフォルダが入力された時に設定を保存します。
        /// </summary>
        /// <param name="sender">イベントの発生源。</param>
        /// <param name="e">イベント データ。</param>
        private void TxtEtcShowGirlPath_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The isEvent check stops Initialize's own assignment of the text from being saved
            // back; the path is stored as typed, with no check that the folder exists.
            if (this.isEvent)
            {
                SettingsManager.SaveSettings<DsSetting>(dsSetting =>
                {
                    dsSetting.Etc[0].ShowGirlPath = this.TxtEtcShowGirlPath.Text;
                });
            }
        }

        /// <summary>
        /// CSV出力形式が選択された時に設定を保存し、CSV出力に反映します。
        /// </summary>
        /// <param name="sender">イベントの発生源。</param>
        /// <param name="e">イベント データ。</param>
        private void CmbEtcCSVOutput_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.isEvent)
            {
                // The items are CSVOutput member names put in by SetComboBoxString, so Enum.Parse
                // below maps the chosen string back to that member.
                string csvOutput = this.CmbEtcCSVOutput.SelectedValue as string;
                SettingsManager.SaveSettings<DsSetting>(dsSetting =>
                {
                    dsSetting.Etc[0].CSVOutput = csvOutput;
                });
                CsvUtility.CsvOutput = (CsvUtility.CSVOutput)Enum.Parse(typeof(CsvUtility.CSVOutput), csvOutput);
            }
        }

        /// <summary>
        /// 背景画像のタブが選択された時に、そのタブの背景画像を表示します。
        /// </summary>
        /// <param name="sender">イベントの発生源。</param>
        /// <param name="e">イベント データ。</param>
        private void CmbBackgroundTab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedValue is the MainWindowTab key set by SetComboBox, cast to its integer to
            // match the Index column of BackgroundImage rows.
            int index = (int)(MainWindowTab)this.CmbBackgroundTab.SelectedValue;
            var row = SettingsManager.LoadSettings<DsSetting>().BackgroundImage.FirstOrDefault(r => r.Index == index);

            // isEvent is turned off while the stored values are shown, so
            // CmbBackgroundStretch_SelectionChanged does not save them back; turning it on
            // afterwards is what first enables saving after Initialize.
            this.isEvent = false;
            this.TxtBackgroundImage.Text = row == null ? string.Empty : row.Image;
            // A tab with no saved row shows an empty path and VStretch.
            this.CmbBackgroundStretch.SelectedValue = row == null ? "VStretch" : row.Stretch;
            this.isEvent = true;
        }

        /// <summary>
        /// 背景画像を選択します。
        /// </summary>
        /// <param name="sender">イベントの発生源。</param>
        /// <param name="e">イベント データ。</param>
        private void BtnBackgroundImage_Click(object sender, RoutedEventArgs e)
        {
            var dlg = new OpenFileDialog();

            // 表示するファイルの種類を指定
            dlg.Filter = "イメージファイル(*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.wdp;*.tiff)|*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.wdp;*.tiff";

            // Cancelling the dialog takes the background image away, as the card image dialogs
            // clear their image.
            this.TxtBackgroundImage.Text = (dlg.ShowDialog() ?? false) ? dlg.FileName : string.Empty;
            // No isEvent check is needed, since the button click comes only from the user; the
            // stretch currently shown is saved along with the path.
            this.SaveBackgroundImage();
        }

        /// <summary>
        /// 背景画像の表示位置が選択された時に設定を保存します。
        /// </summary>
        /// <param name="sender">イベントの発生源。</param>
        /// <param name="e">イベント データ。</param>
        private void CmbBackgroundStretch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Guarded so that the stretch set by CmbBackgroundTab_SelectionChanged while switching
            // tabs is not written back.
            if (this.isEvent)
            {
                this.SaveBackgroundImage();
            }
        }

        /// <summary>
        /// 選択中のタブの背景画像を保存し、タブの背景に反映します。
        /// </summary>
        private void SaveBackgroundImage()
        {
            // All three values are read into locals before SaveSettings, so the callback works
            // from what the screen showed when saving began.
            var tab = (MainWindowTab)this.CmbBackgroundTab.SelectedValue;
            string fileName = this.TxtBackgroundImage.Text;
            string stretch = this.CmbBackgroundStretch.SelectedValue as string;

            SettingsManager.SaveSettings<DsSetting>(dsSetting =>
            {
                // Rows are looked up by tab index, and this method adds a row only when none
                // exists for the tab, so repeated saves update the same row.
                var row = dsSetting.BackgroundImage.FirstOrDefault(r => r.Index == (int)tab);
                if (row == null)
                {
                    row = dsSetting.BackgroundImage.NewBackgroundImageRow();
                    row.Index = (int)tab;
                    dsSetting.BackgroundImage.AddBackgroundImageRow(row);
                }
                row.Image = fileName;
                row.Stretch = stretch;
            });

            //背景に反映
            var source = ImageUtility.LoadImage(fileName);
            // The settings are saved before the image is loaded, so a path that fails to load is
            // still stored.
            if (source != null)
            {
                (Application.Current.MainWindow as MainWindow).SetBackgroundImage((int)tab, source, stretch);
            }
            else
            {
                // An empty name, or a file gone since it was chosen, leaves the tab without a
                // background, as the start does.
                this.ImageList[tab].Source = null;
            }
        }

        /// <summary>
        /// 初期化を行います。
        /// </summary>
        void ITabPanel.Initialize()
        {
            // Runs while isEvent is false, so the Text and SelectedValue assignments here raise
            // change handlers that return without saving.
            var ds = SettingsManager.LoadSettings<DsSetting>();

            //ユーザー
            var user = ds.User[0];
            this.TxtUserLv.Text = user.Lv.ToString();
            // ItemsSource is set before SelectedItem so the stored string can be found among the
            // items.
            this.CmbUserRole.ItemsSource = GirlFriendCommon.Status.RoleList;
            this.CmbUserRole.SelectedItem = user.Role;
            this.CmbUserClub.ItemsSource = GirlFriendCommon.Status.ClubList;
            this.CmbUserClub.SelectedItem = user.Club;
            // The paths are set before ItemsSource and SelectedValue, so the stored attribute is
            // matched against each entry's Key and shown by its Value.
            this.CmbUserAttribute.SelectedValuePath = "Key";
            this.CmbUserAttribute.DisplayMemberPath = "Value";
            this.CmbUserAttribute.ItemsSource = GirlFriendCommon.Status.AttrList;
            this.CmbUserAttribute.SelectedValue = user.Attribute;
            this.TxtUserAtkCost.Text = user.AtkCost.ToString();
            this.TxtUserDefCost.Text = user.DefCost.ToString();
            this.TxtUserSub.Text = user.Sub.ToString();
            this.ChkUserHasRocker.IsChecked = user.HasRocker;
            this.ChkUserHasWhiteBoard.IsChecked = user.HasWhiteBoard;
            this.ChkUserHasTV.IsChecked = user.HasTV;

            //ボーナス
            this.ChkBonusUseBirthday.IsChecked = ds.Bonus[0].UseBirthday;

            //その他
            this.ChkEtcEditColumn.IsChecked = ds.Etc[0].EditColumn;
            this.ChkWindowTransparency.IsChecked = ds.Window[0].Transparency;
            this.TxtEtcShowGirlPath.Text = ds.Etc[0].ShowGirlPath;
            // Fills the box with the CSVOutput names as both key and value, so the stored name
            // selects the matching entry.
            ControlUtility.SetComboBoxString<CsvUtility.CSVOutput>(this.CmbEtcCSVOutput);
            this.CmbEtcCSVOutput.SelectedValue = ds.Etc[0].CSVOutput;

            //背景画像 (選択したタブの設定を表示した後、変更を受け付ける)
            this.CmbBackgroundTab.SetComboBox<MainWindowTab>();
            // Selecting the first tab raises CmbBackgroundTab_SelectionChanged, which shows that
            // tab's background and then sets isEvent to true. This must stay the last step,
            // because any setting assigned after it would be saved back.
            this.CmbBackgroundTab.SelectedIndex = 0;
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
                // A panel made anew each time reads the settings again and starts with NeedReCalc
                // false.
                return TabPanelPeriod.Instant;
            }
        }
    }
}
