using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GirlFriendDeck.DataSets;

namespace GirlFriendDeck.Tests
{
    /// <summary>
    /// Owned cards of the shipped girls, registered in CardsList as MainWindow registers the cards
    /// it reads, after the master data is loaded as MainWindow loads it.
    /// </summary>
    static class OwnedCards
    {
        /// <summary>MasterData.Load, then what MainWindow's LoadGirls, LoadPetitGirls and Window_Loaded add.</summary>
        public static void LoadMasterData()
        {
            var girls = MasterData.Load();
            SelectionBonus.InitGirlSelectionBonus(girls);
            PetitGirlBonus.InitializedPetitGirlBonus();
            PetitBonusCalc.InitPetitBonusList();
        }

        /// <summary>An SR card (進展 1, cost 10, no skill, no card bonus) of the girl, in her attribute.</summary>
        public static DsCards.CardsRow Add(DsCards cards, string id, string name, int atk, int def)
        {
            var row = cards.Cards.NewCardsRow();
            row.ID = id; row.名前 = name; row.属性 = GirlFriendDeckCommon.GirlsList[name].属性; row.種別 = string.Empty;
            row.レア = "SR"; row.進展 = 1; row.好感度 = 0; row.コスト = 10; row.Lv = 1; row.成長 = 0;
            row.攻援 = atk; row.守援 = def; row.スキル = "なし"; row.スキルLv = 1; row.スキル属性 = row.属性 + ";";
            row.全属性スキル = false; row.自身スキル = false; row.同ガールスキル = false; row.プラス副選抜 = false;
            row.ボーナス有無 = false; row.ボーナス = 0; row.仲良し = string.Empty; row.ダミー = false; row.特殊センバツ = string.Empty;
            row.スイッチ = false; row.スイッチモード = false; row.画像 = string.Empty; row.表示順 = cards.Cards.Rows.Count + 1;
            row.フリー1 = string.Empty; row.フリー2 = string.Empty; row.フリー3 = string.Empty;
            cards.Cards.AddCardsRow(row);
            GirlFriendDeckCommon.AddCardRow(row);
            return row;
        }

        /// <summary>
        /// The deck's card list, filled as MainWindow.CreateDeckCardRow fills it through
        /// CardUtility.Deck.SetDeckRow, whose image cache Mono cannot load: its other columns are set
        /// here and the rest by UpdateDeckRow, as SetDeckRow does.
        /// </summary>
        public static DsDeckCard DeckCards(IEnumerable<DsCards.CardsRow> rows)
        {
            var deckCard = new DsDeckCard();
            foreach (var cardRow in rows)
            {
                var newRow = deckCard.DeckCard.NewDeckCardRow();
                var girlRow = GirlFriendDeckCommon.GirlsList[cardRow.名前];
                newRow.ID = cardRow.ID;
                newRow.姓名 = GirlFriendDeckCommon.Card.GetSortName(cardRow);
                newRow.なまえ = girlRow.なまえ;
                newRow.Name = girlRow.Name;
                newRow.学年 = girlRow.学年;
                newRow.部活 = girlRow.部室;
                CardUtility.Deck.UpdateDeckRow(newRow, cardRow, girlRow);
                deckCard.DeckCard.AddDeckCardRow(newRow);
            }
            return deckCard;
        }
    }

    /// <summary>Puts every CalcCommon setting back as it was when the test began.</summary>
    sealed class CalcCommonBackup : IDisposable
    {
        readonly Dictionary<PropertyInfo, object> values = typeof(CalcCommon)
            .GetProperties(BindingFlags.Public | BindingFlags.Static)
            .ToDictionary(p => p, p => p.GetValue(null));

        public void Dispose()
        {
            foreach (var value in values)
            {
                value.Key.SetValue(null, value.Value);
            }
        }
    }
}
