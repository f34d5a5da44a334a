/*
 * Copies card data and the girl master row into rows of several typed datasets: display rows,
 * selection rows and deck rows, plus petit girl display rows. Common holds the pieces every
 * builder shares: bonus-raised attack and defense values, and copying the twelve selection bonus
 * columns. Each builder fetches the girl row from GirlFriendDeckCommon.GirlsList by the card's 名前.
 * The builders fill identity columns once, then call a core setter. That core setter also serves
 * as the refresh path, so identity columns, flags and images set at creation survive an update.
 */
using GirlFriendCommon;
using GirlFriendDeck.DataSets;
using System;
using System.Data;

namespace GirlFriendDeck
{
    static class CardUtility
    {
        public static class Common
        {
            /// <summary>
            /// Fills 攻選抜ボーナス1..6 and 守選抜ボーナス1..6 through the DataRow indexer from the girl's 攻援1..6
            /// and 守援1..6 columns. On each side, the first slot holding "-" takes the card's 特殊センバツ
            /// text if that bonus applies to that side. For example, with girl slots "A", "-", "-"
            /// and an attack bonus, slot 1 stays "A", slot 2 gets 特殊センバツ and slot 3 stays "-".
            /// </summary>
            public static void CopySelectionBonus(DataRow copyRow, DsCards.CardsRow cardRow, DsGirls.GirlsRow girlsRow)
            {
                // カードがセンバツボーナスを持っている場合、情報取得
                SelectionBonus.SelectionBonusInfo selectionBonus = null;
                // With no 特殊センバツ, selectionBonus stays null, and every slot is copied from the
                // girl row unchanged.
                if (!string.IsNullOrEmpty(cardRow.特殊センバツ))
                {
                    selectionBonus = SelectionBonus.GetSelectionBonusInfo(cardRow.特殊センバツ);
                }

                // 攻援バリエーション
                var hasAttackVariation = false;
                // i runs 1 to 6 to match the six numbered column suffixes.
                for (int i = 1; i < 7; i++)
                {
                    // A value that is not a string becomes null here; null never equals "-", so it
                    // is passed through as is.
                    var selectionString = girlsRow[$"攻援{i}"] as string;
                    if (selectionString == "-")
                    {
                        if (selectionBonus != null && selectionBonus.IsAttack && !hasAttackVariation)
                        {
                            copyRow[$"攻選抜ボーナス{i}"] = cardRow.特殊センバツ;
                            // The flag limits the card's bonus to a single "-" slot; later "-"
                            // slots keep "-".
                            hasAttackVariation = true;
                        }
                        else
                        {
                            copyRow[$"攻選抜ボーナス{i}"] = selectionString;
                        }
                    }
                    else
                    {
                        copyRow[$"攻選抜ボーナス{i}"] = selectionString;
                    }
                }
                // 守援バリエーション
                var hasDefenseVariation = false;
                for (int i = 1; i < 7; i++)
                {
                    var selectionString = girlsRow[$"守援{i}"] as string;
                    if (selectionString == "-")
                    {
                        // The defense side has its own flag, so a bonus that is both IsAttack and
                        // IsDefense fills one slot on each side.
                        if (selectionBonus != null && selectionBonus.IsDefense && !hasDefenseVariation)
                        {
                            copyRow[$"守選抜ボーナス{i}"] = cardRow.特殊センバツ;
                            hasDefenseVariation = true;
                        }
                        else
                        {
                            copyRow[$"守選抜ボーナス{i}"] = selectionString;
                        }
                    }
                    else
                    {
                        copyRow[$"守選抜ボーナス{i}"] = selectionString;
                    }
                }
            }

            /// <summary>
            /// Adds ボーナス percent of 攻援 when ボーナス有無 is true, rounding only the added part up. For
            /// example, 攻援 1234 with ボーナス 10 gives 123.4, which becomes 124, for a total of 1358.
            /// With the flag off, the result is 攻援 itself.
            /// </summary>
            public static int GetAtkBonus(DsCards.CardsRow cardRow)
            {
                return cardRow.攻援 + (int)Math.Ceiling(cardRow.攻援 * (cardRow.ボーナス有無 ? cardRow.ボーナス : 0d) / 100d);
            }

            /// <summary>
            /// Same calculation as GetAtkBonus, applied to 守援: ceiling of 守援 × ボーナス / 100 is added
            /// only when ボーナス有無 is true.
            /// </summary>
            public static int GetDefBonus(DsCards.CardsRow cardRow)
            {
                return cardRow.守援 + (int)Math.Ceiling(cardRow.守援 * (cardRow.ボーナス有無 ? cardRow.ボーナス : 0d) / 100d);
            }
        }

        public static class Disp
        {
            /// <summary>
            /// Overwrites every display column except ID and なまえ, so it can refresh an existing row
            /// as well as fill a new one. The deck flags and 選択 are reset to false on each call.
            /// </summary>
            public static void SetDispCardRow(DsCards.CardsRow cardRow, DsDispCard.DispCardRow dispRow, DsGirls.GirlsRow girlRow)
            {
                dispRow.名前 = GirlFriendDeckCommon.Card.GetDispName(cardRow);
                dispRow.姓名 = GirlFriendDeckCommon.Card.GetSortName(cardRow);
                dispRow.Name = girlRow.Name;
                dispRow.属性 = cardRow.属性;
                dispRow.進展 = cardRow.進展;
                dispRow.好感度 = cardRow.好感度;
                dispRow.コスト = cardRow.コスト;
                dispRow.Lv = cardRow.Lv;
                dispRow.成長 = cardRow.成長;
                dispRow.レア = cardRow.レア;
                dispRow.攻援 = cardRow.攻援;
                // Cost performance is computed from raw 攻援, not from the bonus-raised 攻ボーナス.
                dispRow.攻コスパ = cardRow.攻援 / cardRow.コスト;
                dispRow.攻ボーナス = Common.GetAtkBonus(cardRow);
                dispRow.守援 = cardRow.守援;
                dispRow.守コスパ = cardRow.守援 / cardRow.コスト;
                dispRow.守ボーナス = Common.GetDefBonus(cardRow);
                // The total uses the raw values, without ボーナス.
                dispRow.総攻守 = cardRow.攻援 + cardRow.守援;
                dispRow.スキル = GirlFriendDeckCommon.Card.GetSkillName(cardRow);
                dispRow.スキルLv = cardRow.スキルLv;
                dispRow.攻スキル = GirlFriendDeckCommon.Card.GetAtkSkillPower(cardRow);
                dispRow.守スキル = GirlFriendDeckCommon.Card.GetDefSkillPower(cardRow);
                dispRow.スキル対象 = cardRow.スキル属性;
                dispRow.自スキル = cardRow.自身スキル;
                dispRow.Downスキル = GirlFriendDeckCommon.Card.IsDownSkill(cardRow);
                // Unlike the select and deck rows, this row keeps ボーナス as stored, with its flag
                // alongside, instead of zeroing it.
                dispRow.ボーナス = cardRow.ボーナス;
                dispRow.ボーナス有無 = cardRow.ボーナス有無;
                // Requires the 攻選抜ボーナス and 守選抜ボーナス columns on the display table, because they are
                // written by name.
                Common.CopySelectionBonus(dispRow, cardRow, girlRow);
                dispRow.学年 = girlRow.学年;
                dispRow.部活 = girlRow.部室;
                dispRow.ダミー = cardRow.ダミー;
                dispRow.スイッチ = cardRow.スイッチ;
                dispRow.スイッチモード = cardRow.スイッチモード;
                dispRow.画像 = ImageManager.LoadSmallImageByCache(cardRow.画像);
                dispRow.表示順 = cardRow.表示順;
                // Each call clears all four deck membership flags, whatever they held before.
                dispRow.使用デッキ = false;
                dispRow.攻デッキ = false;
                dispRow.守デッキ = false;
                dispRow.レイドデッキ = false;
                dispRow.ハンターズデッキ = false;
                dispRow.フリー1 = cardRow.フリー1;
                dispRow.フリー2 = cardRow.フリー2;
                dispRow.フリー3 = cardRow.フリー3;
                dispRow.選択 = false;
            }

            /// <summary>
            /// The caller's action runs on the filled row before it joins the table, so its changes
            /// are in place at add time. A null action throws before anything is added.
            /// </summary>
            public static void CreateDispCardRow(DsDispCard dsDispCard, DsCards.CardsRow cardRow, Action<DsDispCard.DispCardRow> action)
            {
                var dispRow = dsDispCard.DispCard.NewDispCardRow();
                var girlRow = GirlFriendDeckCommon.GirlsList[cardRow.名前];

                dispRow.ID = cardRow.ID;
                dispRow.なまえ = girlRow.なまえ;

                // ID and なまえ are set here rather than in SetDispCardRow, which is why that method
                // can be reused for refreshes.
                SetDispCardRow(cardRow, dispRow, girlRow);
                action(dispRow);

                // 追加
                dsDispCard.DispCard.AddDispCardRow(dispRow);

            }
        }

        public static class Select
        {
            /// <summary>
            /// An id that GetCardRow cannot resolve adds nothing and raises no error.
            /// </summary>
            public static void AddSelect(CalcType calcType, string id, DsSelectCard dsSelect)
            {
                var cardRow = GirlFriendDeckCommon.GetCardRow(id);
                if (cardRow != null)
                {
                    var addRow = dsSelect.Card.NewCardRow();
                    SetSelectCardRow(calcType, id, addRow, cardRow);
                    // No is the current row count plus one, taken before the add. With two rows
                    // present, the new row gets 3.
                    addRow.No = dsSelect.Card.Count + 1;
                    dsSelect.Card.AddCardRow(addRow);
                }
            }

            /// <summary>
            /// Sets the fields fixed for the row's life: ID, girl columns, selection bonus slots,
            /// cleared selection flags and image. It then calls the core setter, which chooses the
            /// attack or defense side from calcType.
            /// </summary>
            private static void SetSelectCardRow(CalcType calcType, string id, DsSelectCard.CardRow addRow, DsCards.CardsRow cardRow)
            {
                var girlRow = GirlFriendDeckCommon.GirlsList[cardRow.名前];
                addRow.ID = id;
                addRow.なまえ = girlRow.なまえ;
                addRow.Name = girlRow.Name;
                addRow.学年 = girlRow.学年;
                addRow.部活 = girlRow.部室;
                Common.CopySelectionBonus(addRow, cardRow, girlRow);
                addRow.選抜選択 = false;
                addRow.選択 = false;
                addRow.画像 = ImageManager.LoadSmallImageByCache(cardRow.画像);
                SetSelectCardRowCore(addRow, cardRow, GirlFriendDeckCommon.Utility.IsAttack(calcType));
            }

            /// <summary>
            /// Holds the columns that change with the card. UpdateSelectCardRow reuses it, leaving
            /// identity, flags and image untouched.
            /// </summary>
            private static void SetSelectCardRowCore(DsSelectCard.CardRow selectRow, DsCards.CardsRow cardRow, bool isAttack)
            {
                selectRow.名前 = GirlFriendDeckCommon.Card.GetDispName(cardRow);
                selectRow.姓名 = GirlFriendDeckCommon.Card.GetSortName(cardRow);
                selectRow.属性 = cardRow.属性;
                selectRow.Lv = cardRow.Lv;
                selectRow.成長 = cardRow.成長;
                selectRow.進展 = cardRow.進展;
                selectRow.好感度 = cardRow.好感度;
                selectRow.コスト = cardRow.コスト;
                selectRow.レア = cardRow.レア;
                // 応援値 carries one side only. For example, if IsAttack is true, 攻援 is used and 守援
                // is ignored.
                selectRow.応援値 = isAttack ? cardRow.攻援 : cardRow.守援;
                // コスパ is derived from the side chosen above, so it switches along with 応援値.
                selectRow.コスパ = selectRow.応援値 / cardRow.コスト;
                selectRow.攻スキル = GirlFriendDeckCommon.Card.GetAtkSkillPower(cardRow);
                selectRow.守スキル = GirlFriendDeckCommon.Card.GetDefSkillPower(cardRow);
                selectRow.スキル = GirlFriendDeckCommon.Card.GetSkillName(cardRow);
                selectRow.スキル対象 = cardRow.スキル属性;
                selectRow.自スキル = cardRow.自身スキル;
                selectRow.Downスキル = GirlFriendDeckCommon.Card.IsDownSkill(cardRow);
                // Stores 0 when ボーナス有無 is false, so this row carries no separate flag.
                selectRow.ボーナス = cardRow.ボーナス有無 ? cardRow.ボーナス : 0;
                selectRow.スイッチ = cardRow.スイッチ;
                selectRow.スイッチモード = cardRow.スイッチモード;
                selectRow.ダミー = cardRow.ダミー;
                selectRow.フリー1 = cardRow.フリー1;
                selectRow.フリー2 = cardRow.フリー2;
                selectRow.フリー3 = cardRow.フリー3;
            }

            /// <summary>
            /// Refreshes the card-dependent columns of an existing selection row. It keeps ID,
            /// names, selection flags, bonus slots and image.
            /// </summary>
            public static void UpdateSelectCardRow(DsSelectCard.CardRow selectRow, DsCards.CardsRow cardRow, bool isAttack)
            {
                SetSelectCardRowCore(selectRow, cardRow, isAttack);
            }
        }

        public static class Deck
        {
            /// <summary>
            /// Refreshes a deck row from the card without touching ID, names, 学年, 部活 or 画像.
            /// </summary>
            public static void UpdateDeckRow(DsDeckCard.DeckCardRow deckRow, DsCards.CardsRow cardRow, DsGirls.GirlsRow girlRow)
            {
                SetDeckRowCore(deckRow, cardRow, girlRow);
                Common.CopySelectionBonus(deckRow, cardRow, girlRow);
            }

            /// <summary>
            /// Fills the card-dependent deck columns. The ボーナス column is zeroed when the flag is
            /// off, while 攻ボーナス and 守ボーナス get the bonus-raised values.
            /// </summary>
            private static void SetDeckRowCore(DsDeckCard.DeckCardRow deckRow, DsCards.CardsRow cardRow, DsGirls.GirlsRow girlRow)
            {
                deckRow.名前 = GirlFriendDeckCommon.Card.GetDispName(cardRow);
                deckRow.属性 = cardRow.属性;
                deckRow.Lv = cardRow.Lv;
                deckRow.成長 = cardRow.成長;
                deckRow.コスト = cardRow.コスト;
                deckRow.進展 = cardRow.進展;
                deckRow.好感度 = cardRow.好感度;
                deckRow.レア = cardRow.レア;
                deckRow.攻援 = cardRow.攻援;
                deckRow.攻コスパ = cardRow.攻援 / cardRow.コスト;
                deckRow.攻ボーナス = Common.GetAtkBonus(cardRow);
                deckRow.守援 = cardRow.守援;
                deckRow.守コスパ = cardRow.守援 / cardRow.コスト;
                deckRow.守ボーナス = Common.GetDefBonus(cardRow);
                deckRow.スキル = GirlFriendDeckCommon.Card.GetSkillName(cardRow);
                deckRow.攻スキル = GirlFriendDeckCommon.Card.GetAtkSkillPower(cardRow);
                deckRow.守スキル = GirlFriendDeckCommon.Card.GetDefSkillPower(cardRow);
                deckRow.スキル対象 = cardRow.スキル属性;
                deckRow.自スキル = cardRow.自身スキル;
                deckRow.Downスキル = GirlFriendDeckCommon.Card.IsDownSkill(cardRow);
                deckRow.ボーナス = cardRow.ボーナス有無 ? cardRow.ボーナス : 0;
                deckRow.スイッチ = cardRow.スイッチ;
                deckRow.スイッチモード = cardRow.スイッチモード;
                deckRow.ダミー = cardRow.ダミー;
                deckRow.表示順 = cardRow.表示順;
                deckRow.フリー1 = cardRow.フリー1;
                deckRow.フリー2 = cardRow.フリー2;
                deckRow.フリー3 = cardRow.フリー3;
                Common.CopySelectionBonus(deckRow, cardRow, girlRow);
            }

            /// <summary>
            /// Fills a deck row completely: identity and girl columns first, then the shared core.
            /// </summary>
            public static void SetDeckRow(DsDeckCard.DeckCardRow deckRow, DsCards.CardsRow cardRow, DsGirls.GirlsRow girlRow)
            {
                deckRow.ID = cardRow.ID;
                deckRow.姓名 = GirlFriendDeckCommon.Card.GetSortName(cardRow);
                deckRow.なまえ = girlRow.なまえ;
                deckRow.Name = girlRow.Name;
                deckRow.学年 = girlRow.学年;
                deckRow.部活 = girlRow.部室;

                SetDeckRowCore(deckRow, cardRow, girlRow);

                // With an empty 画像, the image column keeps whatever it held before.
                if (!string.IsNullOrEmpty(cardRow.画像))
                {
                    deckRow.画像 = ImageManager.LoadSmallImageByCache(cardRow.画像);
                }
            }
        }

        public static class Petit
        {
            /// <summary>
            /// Builds a display row for an owned petit girl. It combines the master row, found in
            /// PetitGirlsList by PetitGirlID, with the owned row's per-slot values.
            /// </summary>
            public static void CreateDispMyPetitRow(DsMyPetitGirls.PetitGirlsRow myPetitGirlRow, DsDispMyPetitGirls dsDispMyPetitGirls)
            {
                var dispRow = dsDispMyPetitGirls.PetitGirls.NewPetitGirlsRow();
                var petitGirlRow = GirlFriendDeckCommon.PetitGirlsList[myPetitGirlRow.PetitGirlID];
                dispRow.ID = myPetitGirlRow.ID;
                dispRow.PetitGirlID = myPetitGirlRow.PetitGirlID;
                // Prefixes "[種別]" only when 種別 has text. For example, 種別 "X" and 名前 "Y" give
                // "[X]Y".
                dispRow.名前 = (string.IsNullOrEmpty(petitGirlRow.種別) ?  string.Empty : $"[{petitGirlRow.種別}]") + petitGirlRow.名前;
                dispRow.レア = petitGirlRow.レア;
                dispRow.属性 = petitGirlRow.属性;
                dispRow.センバツボーナス = petitGirlRow.センバツボーナス;

                // There are six bonus slots. An empty master slot leaves that display column
                // unset.
                for (int i = 1; i <= 6; i++)
                {
                    var bonustring = petitGirlRow[$"ボーナス{i}"] as string;
                    if (!string.IsNullOrEmpty(bonustring))
                    {
                        // Joins the master bonus text with the owned value as a percentage. For
                        // example, "B" with 5 gives "B(5%)".
                        dispRow[$"ボーナス{i}"] = bonustring + "(" + myPetitGirlRow[$"ボーナス値{i}"].ToString() + "%)";
                    }
                }

                // 追加
                dsDispMyPetitGirls.PetitGirls.AddPetitGirlsRow(dispRow);
            }
        }
    }
}
