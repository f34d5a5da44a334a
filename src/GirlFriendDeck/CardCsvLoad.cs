using GirlFriendDeck.DataSets;
using System.Collections.Generic;
using System.Linq;

namespace GirlFriendDeck
{
    /// <summary>
    /// 所持カードCSVの読込種別ごとに、追加するカードと更新するカードを振り分けます。
    /// </summary>
    static class CardCsvLoad
    {
        /// <summary>
        /// 追加・更新するCSVカードのIDを取得します。
        /// A CSV card is the same as an owned card when 名前, 種別, 進展 and レア match, as in
        /// MainWindow.GetSameCard; a card with no such owned card is added, the others updated.
        /// Normal replaces the owned cards with the whole CSV, so it fills neither list.
        /// </summary>
        /// <param name="loadType">読込種別</param>
        /// <param name="csvCards">CSVのカード</param>
        /// <param name="selectedCards">選択したCSVのカード (Selectionのみ使用)</param>
        /// <param name="ownCards">所持カード</param>
        /// <param name="addId">追加するCSVカードのID</param>
        /// <param name="updateId">更新するCSVカードのID</param>
        public static void GetLoadId(CardCsvLoadType loadType, IEnumerable<DsCards.CardsRow> csvCards,
            ICollection<DsCards.CardsRow> selectedCards, IEnumerable<DsCards.CardsRow> ownCards,
            out List<string> addId, out List<string> updateId)
        {
            addId = new List<string>();
            updateId = new List<string>();
            if (loadType == CardCsvLoadType.Normal)
            {
                return;
            }

            foreach (var r in csvCards)
            {
                if (loadType == CardCsvLoadType.Selection && !selectedCards.Contains(r))
                {
                    continue;
                }
                var same = ownCards.FirstOrDefault(d =>
                    d.名前 == r.名前
                    && d.種別 == r.種別
                    && d.進展 == r.進展
                    && d.レア == r.レア);
                if (same == null)
                {
                    addId.Add(r.ID);
                }
                // 差分は更新する値 (攻援・守援・Lv・スキルLv・好感度) が違うカードだけ
                else if (loadType != CardCsvLoadType.Diff
                    || same.攻援 != r.攻援
                    || same.守援 != r.守援
                    || same.Lv != r.Lv
                    || same.スキルLv != r.スキルLv
                    || same.好感度 != r.好感度)
                {
                    updateId.Add(r.ID);
                }
            }
        }
    }
}
