/*
 * Shows one card as a tile. SetCardId takes the image from the owned card row and every text from
 * the display row, with cost, attack and defence shown after a label. SetScale resizes the whole
 * tile through the ScaleCard transform.
 */
using System.Windows.Controls;

using GirlFriendDeck.DataSets;

namespace GirlFriendDeck.Panels
{
    /// <summary>
    /// 所持カード一覧表示 (PopCardsShow) のカード1枚。何も設定しなければ空白になります。
    /// </summary>
    public partial class ShowCardPanel : UserControl
    {
        public ShowCardPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// カードを表示します。
        /// </summary>
        /// <param name="number">表示順の番号</param>
        /// <param name="cardRow">所持カード</param>
        /// <param name="dispRow">所持カードの表示行</param>
        public void SetCardId(string number, DsCards.CardsRow cardRow, DsDispCard.DispCardRow dispRow)
        {
            this.TxtNumber.Text = number;
            this.TxtName.Text = dispRow.名前;
            // Only the image comes from cardRow; every text below comes from dispRow.
            this.ImgCard.Source = ImageManager.LoadSmallImage(cardRow.画像);
            this.TxtRare.Text = dispRow.レア;
            // The label is prefixed to the value, so a cost of 12 shows as "コスト 12".
            this.TxtCost.Text = "コスト " + dispRow.コスト;
            this.TxtAtk.Text = "攻援 " + dispRow.攻援;
            this.TxtDef.Text = "守援 " + dispRow.守援;
            this.TxtSkill.Text = dispRow.スキル;
        }

        /// <summary>
        /// 表示倍率を設定します。
        /// </summary>
        public void SetScale(double x, double y)
        {
            // x and y are set separately, so unequal values stretch the tile.
            this.ScaleCard.ScaleX = x;
            this.ScaleCard.ScaleY = y;
        }
    }
}
