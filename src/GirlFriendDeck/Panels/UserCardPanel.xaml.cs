using System.Windows.Controls;

using GirlFriendDeck.DataSets;

namespace GirlFriendDeck.Panels
{
    /// <summary>
    /// デッキ表示 (PopShowDeck) のカード1枚
    /// </summary>
    public partial class UserCardPanel : UserControl
    {
        public UserCardPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// カードの画像・名前・数値を表示します。
        /// </summary>
        /// <param name="id">カードID</param>
        /// <param name="dispCard">所持カードの表示行 (無ければnull)</param>
        /// <param name="selectCard">デッキのカード行</param>
        public void SetCardId(string id, DsDispCard.DispCardRow dispCard, DsSelectCard.CardRow selectCard)
        {
            var cardRow = GirlFriendDeckCommon.GetCardRow(id);
            if (cardRow != null)
            {
                this.ImgCard.Source = ImageManager.LoadSmallImage(cardRow.画像);
            }
            this.TxtName.Text = selectCard.名前;
            this.TxtName.ToolTip = selectCard.名前;
            this.TxtRareCost.Text = selectCard.レア + " / " + selectCard.コスト;
            if (dispCard != null)
            {
                this.TxtAtk.Text = dispCard.攻援.ToString();
                this.TxtDef.Text = dispCard.守援.ToString();
            }
            // 発揮値 is written by the deck calculation; it is blank until the deck is calculated.
            this.TxtPower.Text = selectCard["発揮値"].ToString();
            this.TxtSkill.Text = selectCard.スキル;
        }
    }
}
