/*
 * Lets the user enter a card's base attack and defense, projects four values for each (D3, MAX3,
 * D4, MAX4) from a chosen base status and two favor levels, and adds the card as a new row through
 * the host-supplied AddRow delegate. ITabPanel.Initialize fills and presets the combo boxes, then
 * sets isEvent, which the selection handlers check before reacting. Typing in a base text box, or
 * changing favor, base status or the radio choice, calls CalcIndicationBaseAtk/Def, which call the
 * static CalcIndication. Its result fills the labels and, for the checked radio button, the attack
 * or defense box that the add button later reads.
 */
namespace GirlFriendDeck.Panels
{
    using static GirlFriendDeck.DataSets.DsCards;
    using GirlFriendDeck.Utilities;
    using Microsoft.Win32;
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// IndicatePanel.xaml の相互作用ロジック
    /// </summary>
    public partial class IndicatePanel : UserControl, ITabPanel
    {
        #region 内部型
        /// <summary>
        /// Holds the four projected values that one CalcIndication call returns; each is already
        /// rounded up with Math.Ceiling.
        /// </summary>
        private sealed class IndicationPower
        {
            public int D3 { get; set; }
            public int MAX3 { get; set; }

            public int D4 { get; set; }
            public int MAX4 { get; set; }
        }
        // 元ステ情報
        public enum StatusType { ST, ST3, D3, MAX3, ST4, D4, MAX4 };
        #endregion

        #region フィールド
        /// <summary>
        /// False while ITabPanel.Initialize fills and presets the controls, and true from its last
        /// step on; the favor, base status, radio and rarity handlers do nothing while it is false.
        /// </summary>
        private bool isEvent;
        #endregion

        #region インスタンス
        // 行追加実体
        public Action<Action<CardsRow>> AddRow { get; set; }
        #endregion

        #region 初期化
        public IndicatePanel()
        {
            InitializeComponent();
        }
        #endregion

        #region 特訓指標
        #region イベントハンドラ
        /// <summary>
        /// Clearing the search text raises TextChanged, so the name list is refreshed for an empty
        /// query before the popup opens.
        /// </summary>
        private void BtnSearchIndicationGirlName_Click(object sender, RoutedEventArgs e)
        {
            TxtPopSearchIndicationGirlName.Text = string.Empty;
            PopSearchIndicationGirlName.IsOpen = true;
        }

        private void TxtPopSearchIndicationGirlName_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Runs on every keystroke and refreshes LstIndicationGirlsName from GirlsNameInfoList
            // through SearchUtility using the typed text.
            SearchUtility.SearchListName(sender as TextBox, this.LstIndicationGirlsName, GirlFriendDeckCommon.GirlsNameInfoList);
        }

        private void LstIndicationGirlsName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LstIndicationGirlsName.SelectedValue == null)
            {
                return;
            }
            // The combo box and the list share SelectedValuePath "Name", so the list's value
            // selects the same girl in the combo box.
            CmbIndicationCardGirlName.SelectedValue = LstIndicationGirlsName.SelectedValue;
            PopSearchIndicationGirlName.IsOpen = false;
            LstIndicationGirlsName.SelectedValue = null;
        }

        private void ChkIndicationCardGirlAllSkill_Click(object sender, RoutedEventArgs e)
        {
            // Checking the all-attribute box checks all three attribute boxes, and unchecking it
            // clears all three; an indeterminate (null) state counts as unchecked.
            if (ChkIndicationCardGirlAllSkill.IsChecked ?? false)
            {
                ChkIndicationCardGirlSkillSweet.IsChecked = true;
                ChkIndicationCardGirlSkillCool.IsChecked = true;
                ChkIndicationCardGirlSkillPop.IsChecked = true;
            }
            else
            {
                ChkIndicationCardGirlSkillSweet.IsChecked = false;
                ChkIndicationCardGirlSkillCool.IsChecked = false;
                ChkIndicationCardGirlSkillPop.IsChecked = false;
            }
        }
        private void ChkIndicationCardGirlSkill_Click(object sender, RoutedEventArgs e)
        {
            // Keeps the all-attribute box in step: it is checked only when Sweet, Cool and Pop are
            // all checked.
            if ((ChkIndicationCardGirlSkillSweet.IsChecked ?? false)
             && (ChkIndicationCardGirlSkillCool.IsChecked ?? false)
             && (ChkIndicationCardGirlSkillPop.IsChecked ?? false))
            {
                ChkIndicationCardGirlAllSkill.IsChecked = true;
            }
            else
            {
                ChkIndicationCardGirlAllSkill.IsChecked = false;
            }
        }
        /// <summary>
        /// Not gated by isEvent, so every edit recalculates, including the clear done by
        /// ClearIndicationInput.
        /// </summary>
        private void TxtIndicationCardGirlBaseAtk_TextChanged(object sender, TextChangedEventArgs e)
        {
            CalcIndicationBaseAtk();
        }
        private void TxtIndicationCardGirlBaseDef_TextChanged(object sender, TextChangedEventArgs e)
        {
            CalcIndicationBaseDef();
        }

        private void CmbIndicationCardGirlFavor_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Favor feeds both the attack and the defense projection, so both are recalculated.
            if (isEvent)
            {
                CalcIndicationBaseAtk();
                CalcIndicationBaseDef();
            }
        }
        private void CmbIndicationCardGirlBaseStatus_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isEvent)
            {
                CalcIndicationBaseAtk();
                CalcIndicationBaseDef();
            }
        }

        private void RBtnIndicationCardGirl_Checked(object sender, RoutedEventArgs e)
        {
            if (isEvent)
            {
                CalcIndicationBaseAtk();
                CalcIndicationBaseDef();
            }
        }
        private void CmbIndicationCardGirlRare_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isEvent)
            {
                // Changing rarity resets the level to that rarity's maximum and the progress to
                // 100.
                var rare = (GirlFriendCommon.Rare)CmbIndicationCardGirlRare.SelectedValue;
                TxtIndicationCardGirlLv.Text = GirlFriendCommon.Card.GetMaxLv(rare).ToString();
                TxtIndicationCardGirlProgress.Text = "100";
            }
        }
        private void BtnIndicationCardGirlImage_Click(object sender, RoutedEventArgs e)
        {
            var openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "イメージファイル(*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.wdp;*.tiff)|*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.wdp;*.tiff";

            // ShowDialog returns a nullable bool; a cancelled dialog clears the current image
            // choice instead of keeping it.
            if (openFileDialog.ShowDialog() == true)
            {
                SetCardGirlImage(openFileDialog.FileName);
            }
            else
            {
                SetCardGirlImage(string.Empty);
            }
        }
        private void SetCardGirlImage(string fileName)
        {
            // An empty name resets the text, the tooltip and the plain border style.
            if (string.IsNullOrEmpty(fileName))
            {
                TxtIndicationCardGirlImageName.Text = string.Empty;
                TxtIndicationCardGirlImageName.ToolTip = null;
                TxtIndicationCardGirlImageName.Style = FindResource("BorderButton") as Style;
                TxtIndicationCardGirlImageName.ToolTip = null;
            }
            else
            {
                TxtIndicationCardGirlImageName.Text = fileName;
                TxtIndicationCardGirlImageName.ToolTip = fileName;
                // The 240x240 size is passed by ref, so the preview uses whatever size LoadImage
                // leaves in it.
                var imageSize = new Size() { Width = 240, Height = 240 };
                var bitmap = ImageUtility.LoadImage(fileName, ref imageSize);
                // The blue style and an image tooltip at 0.8 opacity mark a file that loaded; the
                // red style with no tooltip marks one that did not.
                if (bitmap != null)
                {
                    TxtIndicationCardGirlImageName.Style = FindResource("BlueButton") as Style;
                    TxtIndicationCardGirlImageName.ToolTip = new Image
                    {
                        Opacity = 0.8,
                        Width = imageSize.Width,
                        Height = imageSize.Height,
                        Source = bitmap
                    };
                }
                else
                {
                    TxtIndicationCardGirlImageName.Style = FindResource("RedButton") as Style;
                    TxtIndicationCardGirlImageName.ToolTip = null;
                }
            }
        }

        private void BtnIndicationCardAdd_Click(object sender, RoutedEventArgs e)
        {
            // The host's delegate is called with a filler that writes every column of a CardsRow.
            // AddRow must be assigned before this button is used, and ITabPanel.Remove sets it
            // back to null. Invoking a null delegate throws NullReferenceException.
            AddRow(cardRow =>
                        {
                            cardRow.名前 = CmbIndicationCardGirlName.SelectedValue.ToString();
                            // The attribute is not entered on this panel; it is looked up in
                            // GirlsList by the selected name, so the name must be a key there.
                            cardRow.属性 = GirlFriendDeckCommon.GirlsList[cardRow.名前].属性;
                            // Blank numeric boxes fall back to defaults: cost, level and skill
                            // level 1, growth 100, attack and defense 0. Non-numeric text makes
                            // Convert.ToInt32 throw.
                            cardRow.コスト = string.IsNullOrEmpty(TxtIndicationCardGirlCost.Text) 
                                                ? 1
                                                : Convert.ToInt32(TxtIndicationCardGirlCost.Text);
                            cardRow.Lv = string.IsNullOrEmpty(TxtIndicationCardGirlLv.Text) 
                                                ? 1
                                                : Convert.ToInt32(TxtIndicationCardGirlLv.Text);
                            cardRow.成長 = string.IsNullOrEmpty(TxtIndicationCardGirlProgress.Text) 
                                                ? 100
                                                : Convert.ToInt32(TxtIndicationCardGirlProgress.Text);
                            cardRow.スキル = CmbIndicationCardGirlSkill.SelectedValue.ToString();
                            cardRow.スキルLv = string.IsNullOrEmpty(TxtIndicationCardGirlSkillLv.Text) 
                                                ? 1 
                                                : Convert.ToInt32(TxtIndicationCardGirlSkillLv.Text);
                            cardRow.レア = CmbIndicationCardGirlRare.SelectedValue.ToString();
                            cardRow.攻援 = string.IsNullOrEmpty(TxtIndicationCardGirlAtk.Text) 
                                                ? 0 
                                                : Convert.ToInt32(TxtIndicationCardGirlAtk.Text);
                            cardRow.守援 = string.IsNullOrEmpty(TxtIndicationCardGirlDef.Text) 
                                                ? 0 
                                                : Convert.ToInt32(TxtIndicationCardGirlDef.Text);
                            cardRow.種別 = TxtIndicationCardGirlType.Text;
                            // Unlike the text boxes, the rank combo text has no blank default and
                            // goes straight to Convert.ToInt32.
                            cardRow.進展 = Convert.ToInt32(CmbIndicationCardGirlRank.Text);
                            cardRow.好感度 = (int)CmbIndicationCardGirlFavor.SelectedValue;
                            cardRow.全属性スキル = ChkIndicationCardGirlAllSkill.IsChecked ?? false;
                            cardRow.自身スキル = false;
                            cardRow.プラス副選抜 = false;
                            // The ?? operator binds tighter than ?:, so each unchecked or null box
                            // adds an empty string. Sweet and Pop checked gives "Sweet;Pop;".
                            cardRow.スキル属性 = (ChkIndicationCardGirlSkillSweet.IsChecked ?? false ? "Sweet;" : "")
                                              + (ChkIndicationCardGirlSkillCool.IsChecked ?? false ? "Cool;" : "")
                                              + (ChkIndicationCardGirlSkillPop.IsChecked ?? false ? "Pop;" : "");
                            cardRow.ボーナス有無 = false;
                            cardRow.ボーナス = 0;
                            cardRow.仲良し = string.Empty;
                            cardRow.特殊センバツ = string.Empty;
                            cardRow.スイッチ = false;
                            cardRow.スイッチモード = false;
                            cardRow.ダミー = ChkIndicationCardGirlDummy.IsChecked ?? false;
                            cardRow.画像 = TxtIndicationCardGirlImageName.Text;
                            cardRow.フリー1 = string.Empty;
                            cardRow.フリー2 = string.Empty;
                            cardRow.フリー3 = string.Empty;
                        });
        }
        private void BtnIndicationCardClear_Click(object sender, RoutedEventArgs e)
        {
            ClearIndicationInput();
        }
        #endregion
        #region private関数
        private void ClearIndicationInput()
        {
            TxtIndicationCardGirlType.Text = string.Empty;
            TxtIndicationCardGirlCost.Text = string.Empty;
            TxtIndicationCardGirlBaseAtk.Text = string.Empty;
            TxtIndicationCardGirlBaseDef.Text = string.Empty;
            // Index 2 is the same rank preset that Initialize uses; the name, rarity, favor and
            // base status choices are kept.
            CmbIndicationCardGirlRank.SelectedIndex = 2;
            TxtIndicationCardGirlAtk.Text = string.Empty;
            TxtIndicationCardGirlDef.Text = string.Empty;
            // The level resets to the current rarity's maximum when a rarity is selected, and is
            // left blank otherwise.
            if (CmbIndicationCardGirlRare.SelectedValue != null)
            {
                var rare = (GirlFriendCommon.Rare)CmbIndicationCardGirlRare.SelectedValue;
                TxtIndicationCardGirlLv.Text = GirlFriendCommon.Card.GetMaxLv(rare).ToString();
            }
            else
            {
                TxtIndicationCardGirlLv.Text = string.Empty;
            }
            TxtIndicationCardGirlProgress.Text = "100";
            TxtIndicationCardGirlSkillLv.Text = "1";
            CmbIndicationCardGirlSkill.SelectedIndex = -1;
            // The dummy box is checked after a clear, while the attribute boxes are all unchecked.
            ChkIndicationCardGirlDummy.IsChecked = true;
            ChkIndicationCardGirlAllSkill.IsChecked = false;
            ChkIndicationCardGirlSkillSweet.IsChecked = false;
            ChkIndicationCardGirlSkillCool.IsChecked = false;
            ChkIndicationCardGirlSkillPop.IsChecked = false;
        }
        private void CalcIndicationBaseAtk()
        {
            int Atk;
            // Only a base value that parses as an int is projected; a blank or non-numeric value
            // sets all four labels to "0" and leaves the attack box as it was.
            if (int.TryParse(TxtIndicationCardGirlBaseAtk.Text, out Atk))
            {
                var baseFavor = (int)CmbIndicationCardGirlBaseFavor.SelectedValue;
                var baseStatus = (StatusType)CmbIndicationCardGirlBaseStatus.SelectedValue;
                var favor = (int)CmbIndicationCardGirlFavor.SelectedValue;

                var power = CalcIndication(Atk, baseStatus, baseFavor, favor);
                LblIndicationCardGirl3DAtk.Content = power.D3;
                LblIndicationCardGirl3MaxAtk.Content = power.MAX3;
                LblIndicationCardGirl4DAtk.Content = power.D4;
                LblIndicationCardGirl4MaxAtk.Content = power.MAX4;
                // Only the checked radio button's value goes into the attack box. With none
                // checked the box is not changed; Initialize checks 4Max.
                if (RBtnIndicationCardGirl3D.IsChecked ?? false)
                {
                    TxtIndicationCardGirlAtk.Text = power.D3.ToString();
                }
                else if (RBtnIndicationCardGirl3Max.IsChecked ?? false)
                {
                    TxtIndicationCardGirlAtk.Text = power.MAX3.ToString();
                }
                else if (RBtnIndicationCardGirl4D.IsChecked ?? false)
                {
                    TxtIndicationCardGirlAtk.Text = power.D4.ToString();
                }
                else if (RBtnIndicationCardGirl4Max.IsChecked ?? false)
                {
                    TxtIndicationCardGirlAtk.Text = power.MAX4.ToString();
                }
            }
            else
            {
                LblIndicationCardGirl3DAtk.Content = "0";
                LblIndicationCardGirl3MaxAtk.Content = "0";
                LblIndicationCardGirl4DAtk.Content = "0";
                LblIndicationCardGirl4MaxAtk.Content = "0";
            }
        }
        /// <summary>
        /// Mirrors CalcIndicationBaseAtk for defense, writing the defense labels and the defense
        /// box from the same three combo values.
        /// </summary>
        private void CalcIndicationBaseDef()
        {
            int Def;
            if (int.TryParse(TxtIndicationCardGirlBaseDef.Text, out Def))
            {
                var baseFavor = (int)CmbIndicationCardGirlBaseFavor.SelectedValue;
                var baseStatus = (StatusType)CmbIndicationCardGirlBaseStatus.SelectedValue;
                var favor = (int)CmbIndicationCardGirlFavor.SelectedValue;

                var power = CalcIndication(Def, baseStatus, baseFavor, favor);
                LblIndicationCardGirl3DDef.Content = power.D3;
                LblIndicationCardGirl3MaxDef.Content = power.MAX3;
                LblIndicationCardGirl4DDef.Content = power.D4;
                LblIndicationCardGirl4MaxDef.Content = power.MAX4;
                if (RBtnIndicationCardGirl3D.IsChecked ?? false)
                {
                    TxtIndicationCardGirlDef.Text = power.D3.ToString();
                }
                else if (RBtnIndicationCardGirl3Max.IsChecked ?? false)
                {
                    TxtIndicationCardGirlDef.Text = power.MAX3.ToString();
                }
                else if (RBtnIndicationCardGirl4D.IsChecked ?? false)
                {
                    TxtIndicationCardGirlDef.Text = power.D4.ToString();
                }
                else if (RBtnIndicationCardGirl4Max.IsChecked ?? false)
                {
                    TxtIndicationCardGirlDef.Text = power.MAX4.ToString();
                }
            }
            else
            {
                LblIndicationCardGirl3DDef.Content = "0";
                LblIndicationCardGirl3MaxDef.Content = "0";
                LblIndicationCardGirl4DDef.Content = "0";
                LblIndicationCardGirl4MaxDef.Content = "0";
            }
        }
        /// <summary>
        /// First divides the entered value by the base favor factor 1 + (baseFavor - 1) * 0.05, so
        /// a base favor of 3 divides by 1.1 and 1 leaves it unchanged. ST then applies its own four
        /// multipliers and returns early. D3, MAX3, D4 and MAX4 divide by their own multiplier,
        /// which the shared formula at the end multiplies back. ST3 and ST4 match no case and reach
        /// the shared formula unchanged. Every result is rounded up.
        /// </summary>
        private static IndicationPower CalcIndication(int basePower, StatusType baseStatus, int baseFavor, int favor)
        {
            var power = new IndicationPower();
            double baseCardAdjust = basePower;
            if (baseFavor > 1)
            {
                baseCardAdjust = baseCardAdjust / (1 + (baseFavor - 1) * 0.05);
            }

            switch (baseStatus)
            {
                // The favor term is added to each multiplier here, not multiplied in. With base
                // 800, base favor 1 and favor 1, D4 = ceil(800 * 1.2) = 960.
                case StatusType.ST:
                    power.D3 = (int)Math.Ceiling(baseCardAdjust * (1.18 + (favor - 1) * 0.05));
                    power.MAX3 = (int)Math.Ceiling(baseCardAdjust * (1.191 + (favor - 1) * 0.05));
                    power.D4 = (int)Math.Ceiling(baseCardAdjust * (1.2 + (favor - 1) * 0.05));
                    power.MAX4 = (int)Math.Ceiling(baseCardAdjust * (1.224 + (favor - 1) * 0.05));
                    return power;
                // With base status D3, base 1125, base favor 1 and favor 1: 1125 / 1.125 = 1000,
                // and the shared formula gives D3 = ceil(1000 * 1.125) = 1125, so the entered
                // value comes back as its own status.
                case StatusType.D3:
                    baseCardAdjust = baseCardAdjust / 1.125;
                    break;
                case StatusType.MAX3:
                    baseCardAdjust = baseCardAdjust / 1.136;
                    break;
                case StatusType.D4:
                    baseCardAdjust = baseCardAdjust / 1.14;
                    break;
                case StatusType.MAX4:
                    baseCardAdjust = baseCardAdjust / 1.162;
                    break;
            }
            // In the shared formula the favor factor 1 + (favor - 1) * 0.05 multiplies the status
            // multiplier; favor 5 gives a factor of 1.2.
            power.D3 = (int)Math.Ceiling(baseCardAdjust * 1.125 * (1 + (favor - 1) * 0.05));
            power.MAX3 = (int)Math.Ceiling(baseCardAdjust * 1.136 * (1 + (favor - 1) * 0.05));
            power.D4 = (int)Math.Ceiling(baseCardAdjust * 1.14 * (1 + (favor - 1) * 0.05));
            power.MAX4 = (int)Math.Ceiling(baseCardAdjust * 1.162 * (1 + (favor - 1) * 0.05));
            return power;
        }
        #endregion
        #endregion
        #region ITabPanelの実装
        void ITabPanel.Initialize()
        {
            // Keeps the selection handlers idle while the ItemsSource and SelectedValue
            // assignments below raise selection events.
            isEvent = false;
            CmbIndicationCardGirlSkill.DisplayMemberPath = "Name";
            CmbIndicationCardGirlSkill.SelectedValuePath = "Name";
            CmbIndicationCardGirlSkill.ItemsSource = GirlFriendDeckCommon.Skills.Values;
            CmbIndicationCardGirlBaseFavor.SelectedValuePath = "Key";
            CmbIndicationCardGirlBaseFavor.DisplayMemberPath = "Value";
            // Keys and values are both 1 to 10, and "Key" is the selected value path, so the
            // handlers unbox an int favor level. Base favor starts at 1, which skips the base
            // divisor.
            CmbIndicationCardGirlBaseFavor.ItemsSource = new Dictionary<int, int> { { 1, 1 }, { 2, 2 }, { 3, 3 }, { 4, 4 }, { 5, 5 }, { 6, 6 }, { 7, 7 }, { 8, 8 }, { 9, 9 }, { 10, 10 } };
            CmbIndicationCardGirlBaseFavor.SelectedValue = 1;
            CmbIndicationCardGirlFavor.SelectedValuePath = "Key";
            CmbIndicationCardGirlFavor.DisplayMemberPath = "Value";
            CmbIndicationCardGirlFavor.ItemsSource = new Dictionary<int, int> { { 1, 1 }, { 2, 2 }, { 3, 3 }, { 4, 4 }, { 5, 5 }, { 6, 6 }, { 7, 7 }, { 8, 8 }, { 9, 9 }, { 10, 10 } };
            CmbIndicationCardGirlFavor.SelectedValue = 5;
            CmbIndicationCardGirlBaseStatus.SelectedValuePath = "Key";
            CmbIndicationCardGirlBaseStatus.DisplayMemberPath = "Value";
            // The display order here differs from the enum order; values are looked up by key, so
            // only the StatusType values matter.
            CmbIndicationCardGirlBaseStatus.ItemsSource = new Dictionary<StatusType, string> { { StatusType.ST, "スト" }, { StatusType.ST3, "３スト" }, { StatusType.ST4, "４スト" }, { StatusType.D3, "３直" }, { StatusType.MAX3, "３MAX" }, { StatusType.D4, "４直" }, { StatusType.MAX4, "４MAX" } };
            CmbIndicationCardGirlBaseStatus.SelectedValue = StatusType.ST3;
            CmbIndicationCardGirlRank.SelectedIndex = 2;
            CmbIndicationCardGirlFavor.SelectedValue = 5;
            TxtIndicationCardGirlSkillLv.Text = "1";
            ControlUtility.SetComboBox<GirlFriendCommon.Rare>(CmbIndicationCardGirlRare, GirlFriendCommon.SortOrder.None);
            // Preselects 4Max, so the attack and defense boxes receive the MAX4 projection unless
            // the user picks another radio button.
            RBtnIndicationCardGirl4Max.IsChecked = true;
            CmbIndicationCardGirlName.SelectedValuePath = "Name";
            CmbIndicationCardGirlName.DisplayMemberPath = "Display";
            CmbIndicationCardGirlName.ItemsSource = GirlFriendDeckCommon.GirlsNameInfoList;
            LstIndicationGirlsName.SelectedValuePath = "Name";
            LstIndicationGirlsName.DisplayMemberPath = "Display";
            LstIndicationGirlsName.ItemsSource = GirlFriendDeckCommon.GirlsNameInfoList;
            // From here on, favor, base status, radio and rarity changes recalculate or reset
            // fields.
            isEvent = true;
        }
        void ITabPanel.Active()
        {
        }
        void ITabPanel.Deactive()
        {
        }
        /// <summary>
        /// Drops the host's delegate when the panel is removed; the add button then has no delegate
        /// to call.
        /// </summary>
        void ITabPanel.Remove()
        {
            AddRow = null;
        }
        TabPanelPeriod ITabPanel.PanelPeriod
        {
            // Reports this panel's lifetime as Instant to the host that reads PanelPeriod.
            get { return TabPanelPeriod.Instant; }
        }
        #endregion
    }
}
