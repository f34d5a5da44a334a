/*
 * Searches for the set of sub cards that, added to fixed main cards and already chosen sub cards,
 * gives the highest attack or defense total within a cost limit. AutoCalcFullBase computes
 * per-card power and selection-bonus names, ranks the remaining cards by Number and precomputes
 * best two-card pairs. Worker threads started by ExecuteCalc take first cards from a locked shared
 * queue and recurse through AutoCalcCore, which adds cards in ascending Number, prunes by cost and
 * by a bonus-adjusted sub total, and calls DeckCalc only at leaves. The last thread to end reports
 * through Completed on the WPF dispatcher.
 */
using GirlFriendDeck.DataSets;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace GirlFriendDeck
{
    /// <summary>
    /// Each call to AutoCalcFullAtk or AutoCalcFullDef replaces commonParam and overwrites the
    /// displayInfo counters, so Cansel and progress always refer to the most recent run; the call
    /// returns as soon as the worker threads are started.
    /// </summary>
    public class AutoCalcFull
    {
        /// <summary>
        /// Raised synchronously on the calling thread before any worker thread starts, and only
        /// when the estimated step count is positive.
        /// </summary>
        public event EventHandler<CalcDispEventArgs> Initializing;
        /// <summary>
        /// Posted through the dispatcher from worker threads at Input priority; CalcNum counts down
        /// from MaxCalcNum as progress-level subtrees finish.
        /// </summary>
        public event EventHandler<CalcDispEventArgs> Processing;
        /// <summary>
        /// Raised on the dispatcher by whichever worker thread brings RemainThread to zero;
        /// IsCansel tells a canceled run from a finished one.
        /// </summary>
        public event EventHandler<CalcResultEventArgs> Completed;

        /// <summary>
        /// Shared state of the latest run; it stays null until the first run, which is why Cansel
        /// checks it.
        /// </summary>
        private CalcCommonManager commonParam;
        /// <summary>
        /// Chooses attack or defense values, petit bonus, selection-bonus names and DeckCalc total
        /// throughout one run.
        /// </summary>
        private enum AutoCalcType
        {
            Attack = 0, Defense
        }

        /// <summary>
        /// State shared by all worker threads of one run: a queue of first cards handed out under
        /// lockObj, a result list filled under lockResultObj, the remaining-thread counter and the
        /// cancel flag.
        /// </summary>
        private sealed class CalcCommonManager
        {
            private object lockObj = new object();
            private object lockResultObj = new object();
            private List<AutoCalcResult> results = new List<AutoCalcResult>();

            internal int MaxThread { get; set; }
            /// <summary>
            /// Starts at MaxThread and is decremented with Interlocked by each thread as it ends;
            /// the thread that brings it to zero sends the final notification.
            /// </summary>
            internal int RemainThread;
            /// <summary>
            /// The list given here is itself emptied by GetCalcCard, so it must not double as the
            /// candidate pool; AutoCalcFullBase passes a separate list for that.
            /// </summary>
            internal List<AuoCalcCommon.CardInfo> CalcCards { private get; set; }
            /// <summary>
            /// Set by Cansel and polled by workers between first cards and inside the AutoCalcCore
            /// loops, so a search stops only at its next check.
            /// </summary>
            internal bool IsCancel;

            internal void AddResult(AutoCalcResult acr)
            {
                // Several threads can finish at the same moment, so List.Add is serialized.
                lock (this.lockResultObj)
                {
                    this.results.Add(acr);
                }
            }
            internal AutoCalcResult GetResult()
            {
                // Picks the highest Result among the per-thread results; on equal values the
                // earlier-added one wins because OrderByDescending is stable. First throws on an
                // empty list, but the only call follows the calling thread's own AddResult.
                return this.results.OrderByDescending(r => r.Result).First();
            }
            internal AuoCalcCommon.CardInfo GetCalcCard()
            {
                AuoCalcCommon.CardInfo ci;

                lock (this.lockObj)
                {
                    // An empty queue returns null, which tells the worker thread to stop taking
                    // cards.
                    if (this.CalcCards.Count == 0)
                    {

                        return null;
                    }
                    else
                    {

                        // Cards leave in list order, i.e. ascending Number, so the first cards
                        // with the most later candidates, and so the largest subtrees, are started
                        // first.
                        ci = this.CalcCards[0];
                        this.CalcCards.RemoveAt(0);
                    }
                }
                return ci;
            }
        }
        /// <summary>
        /// AutoCalcCore builds a new instance for every improvement instead of modifying one, so
        /// the starting instance handed to every thread is not changed.
        /// </summary>
        private sealed class AutoCalcResult
        {
            /// <summary>
            /// Full sub-card list, chosen plus added, copied from AddIds at the moment of
            /// improvement.
            /// </summary>
            internal List<string> SelectSubIds { get; set; }
            /// <summary>
            /// Total from DeckCalc including skills; the starting instance holds 0, so any positive
            /// total replaces it.
            /// </summary>
            internal int Result { get; set; }
        }

        /// <summary>
        /// 計算進捗の表示情報
        /// </summary>
        private CalcDisplayInfo displayInfo = new CalcDisplayInfo();

        /// <summary>
        /// Progress counters shared by all threads of a run; CalcNum is decremented with
        /// Interlocked and dispFlag limits how often Processing is posted.
        /// </summary>
        internal sealed class CalcDisplayInfo
        {
            /// <summary>
            /// Number of posted progress updates not yet handled by the dispatcher; IsDisp is true
            /// only at zero.
            /// </summary>
            private int dispFlag;

            /// <summary>
            /// Estimated number of progress steps from SetDisplayInfo; unchanged while the run goes
            /// on.
            /// </summary>
            internal int MaxCalcNum;
            /// <summary>
            /// Counts down from MaxCalcNum; subtrees cut by cost can leave it above zero at the
            /// end.
            /// </summary>
            internal int CalcNum;
            /// <summary>
            /// Open slots left below the progress level: AutoCalcCore counts a step when
            /// AddIds.Count plus DispCount equals SubMax.
            /// </summary>
            internal int DispCount { get; set; }

            /// <summary>
            /// 表示してよい
            /// </summary>
            public bool IsDisp
            {
                get { return dispFlag == 0; }
            }

            /// <summary>
            /// 表示するのを止める
            /// </summary>
            public void DispOn()
            {
                // Marks an update as pending so other threads skip posting until DispOff runs; the
                // IsDisp check in AutoCalcCore and this increment are separate steps, so two
                // threads can both post.
                System.Threading.Interlocked.Increment(ref dispFlag);
            }
            /// <summary>
            /// 表示続ける
            /// </summary>
            public void DispOff()
            {
                // Called by the dispatcher callback after Processing has been raised, so posting
                // is enabled again.
                System.Threading.Interlocked.Decrement(ref dispFlag);
            }
        }

        public sealed class CalcDispEventArgs : EventArgs
        {
            public int MaxCalcNum;
            public int CalcNum;
        }
        /// <summary>
        /// Payload of Completed; SelectSubIds and Result are left unset when IsCansel is true.
        /// </summary>
        public sealed class CalcResultEventArgs : EventArgs
        {
            /// <summary>
            /// 最適なデッキ構成の副カードIDリスト
            /// </summary>
            public List<string> SelectSubIds { get; set; }
            /// <summary>
            /// 最適なデッキのスキル込みパワー
            /// </summary>
            public int Result { get; set; }
            /// <summary>
            /// キャンセルされたか
            /// </summary>
            public bool IsCansel { get; set; }
        }
        #region クラス定義
        /// <summary>
        /// カード選出時の計算情報
        /// </summary>
        private sealed class CardSelectionBonusInfo
        {
            /// <summary>
            /// 元のパワー
            /// </summary>
            internal int Power { get; set; }
            /// <summary>
            /// 選出時の効果でボーナスするスキル
            /// </summary>
            internal List<string> Bonus { get; set; }
        }
        /// <summary>
        /// 計算スレッド用のパラメータ
        /// </summary>
        private sealed class CalcThreadParam
        {
            /// <summary>
            /// The same starting AutoCalcResult for every thread, serving as each thread's first
            /// best.
            /// </summary>
            internal AutoCalcResult Result { get; set; }
            /// <summary>
            /// Per-thread copy of the starting deck state, so threads change bonus counts and
            /// caches independently.
            /// </summary>
            internal AutoCalcInfo CalcInfo { get; set; }
            internal CalcCommonManager CommonParam { get; set; }
            /// <summary>
            /// Per-thread working area with its own DeckCalc, so no DeckCalc instance is shared
            /// between threads.
            /// </summary>
            internal AutoCalcParam AutoCalcParam { get; set; }
        }
        /// <summary>
        /// デッキ組の自動計算に必要な共通項目
        /// </summary>
        private sealed class AutoCalCommonParam
        {
            /// <summary>
            /// Base (petit-free) power and selection-bonus names per card ID; read by all threads
            /// and not changed after setup.
            /// </summary>
            internal Dictionary<string, CardSelectionBonusInfo> CardSelectionBonusInfo { get; set; }
            /// <summary>
            /// Best-pair table from CreateAddCalcCard: outer key is a first card's Number, inner
            /// key a cost limit.
            /// </summary>
            internal Dictionary<int, Dictionary<int, AuoCalcCommon.CardInfo>> AddCalcCard { get; set; }
            /// <summary>
            /// Total sub-card slots, from CalcCommon.SubMax; a deck is complete when AddIds reaches
            /// it.
            /// </summary>
            internal int SubMax { get; set; }
            internal int MaxCost { get; set; }
            internal List<string> MainIds { get; set; }
            internal List<string> ActiveSkillIDs { get; set; }
            internal PetitCalc PetitCalc { get; set; }
            internal AutoCalcType CalcType { get; set; }
        }
        /// <summary>
        /// デッキ組への自動計算に必要な情報
        /// </summary>
        private sealed class AutoCalcParam
        {
            internal DeckCalc DeckCalc { get; set; }
            /// <summary>
            /// Working sub-card list: reset to the already chosen sub cards for each first card,
            /// then grown and shrunk by AutoCalcCore as it recurses.
            /// </summary>
            internal List<string> AddIds { get; set; }
            /// <summary>
            /// Working state matching AddIds; each AddSubCalcInfo in AutoCalcCore is paired with a
            /// RemoveSubCalcInfo before the method returns.
            /// </summary>
            internal AutoCalcInfo CurrentCalcInfo { get; set; }
        }

        /// <summary>
        /// クラス内での計算用のデッキ計算情報
        /// </summary>
        private sealed class AutoCalcInfo
        {
            /// <summary>
            /// Cached value of Result; -1 means stale. AddSubCalcInfo and RemoveSubCalcInfo reset
            /// it because SubTotal changes.
            /// </summary>
            private int subResult = -1;
            /// <summary>
            /// Tells whether isMaxSelectionBonus holds a value valid for the current counts.
            /// </summary>
            private bool isCalcMaxSelectionBonus;
            private bool isMaxSelectionBonus;
            /// <summary>
            /// Tells whether selectionBonusTotal holds the percentage for the current counts; it
            /// survives a change only when the added or removed card has no bonus names.
            /// </summary>
            private bool isCalcSelectionBonus;
            private int selectionBonusTotal;

            /// <summary>
            /// メインカードの総合力
            /// </summary>
            internal int MainTotal { get; set; }
            /// <summary>
            /// 副カードの総合力
            /// </summary>
            internal int SubTotal { get; set; }
            /// <summary>
            /// 副カードの選択ボーナス組合せ情報
            /// </summary>
            internal Dictionary<string, int> SelectionBonus { get; set; }
            /// <summary>
            /// 計算されたデッキの総合力を返します。
            /// </summary>
            internal int Result
            {
                get
                {
                    // Computed on first read after a change; it covers sub cards only, MainTotal
                    // is not added.
                    if (this.subResult < 0)
                    {
                        this.subResult = this.CalcSubTotal();
                    }
                    return this.subResult;
                }
            }
            /// <summary>
            /// 選択ボーナスが最大かの判定結果を返します。
            /// </summary>
            internal bool IsMaxSelectionBonus
            {
                get
                {
                    if (!this.isCalcMaxSelectionBonus)
                    {
                        // Maximum means at least five bonus names each counted five or more times;
                        // counts include main and sub cards, as seeded by
                        // CreateAutoCalcInfoAtk/Def and AddBonus.
                        this.isMaxSelectionBonus = this.SelectionBonus.Where(b => b.Value >= 5).Count() >= 5;
                        isCalcMaxSelectionBonus = true;
                    }
                    return this.isMaxSelectionBonus;
                }
            }
            /// <summary>
            /// 現在の計算状況をコピーします。
            /// </summary>
            /// <returns>現在の計算状況</returns>
            internal AutoCalcInfo Copy()
            {
                // Builds an independent state: totals and caches are copied and the bonus
                // dictionary is rebuilt, so later changes to either object leave the other alone.
                AutoCalcInfo aci = new AutoCalcInfo();
                aci.MainTotal = this.MainTotal;
                aci.SubTotal = this.SubTotal;
                aci.subResult = this.subResult;
                aci.isCalcMaxSelectionBonus = this.isCalcMaxSelectionBonus;
                aci.isMaxSelectionBonus = this.isMaxSelectionBonus;
                aci.isCalcSelectionBonus = this.isCalcSelectionBonus;
                aci.selectionBonusTotal = this.selectionBonusTotal;

                // A new dictionary is needed because AddBonus and RemoveSubCalcInfo change counts
                // in place.
                Dictionary<string, int> sb = new Dictionary<string, int>(this.SelectionBonus.Count);
                foreach (KeyValuePair<string, int> b in this.SelectionBonus)
                {
                    sb.Add(b.Key, b.Value);
                }
                aci.SelectionBonus = sb;


                return aci;
            }
            /// <summary>
            /// 副カード総合力を算出します。
            /// </summary>
            /// <returns>副カード総合力</returns>
            private int CalcSubTotal()
            {
                int percent = 0;
                // With the maximum known, all five counted bonuses take the top level
                // SelectBonus[4]; this path leaves selectionBonusTotal untouched.
                if (this.isCalcMaxSelectionBonus && this.isMaxSelectionBonus)
                {
                    percent = CalcCommon.SelectBonus[4] * 5;
                }
                else if (this.isCalcSelectionBonus)
                {
                    percent = this.selectionBonusTotal;
                }
                else
                {
                    //選択ボーナス5人分を計上
                    foreach (KeyValuePair<string, int> b in this.SelectionBonus.Where(b => b.Value > 0).OrderByDescending(b => b.Value).Take(5))
                    {
                        // A count is clamped to 5 and used as a 1-based index, so counts above 5
                        // score like 5; zero counts were filtered out, so the index is never
                        // negative.
                        percent += CalcCommon.SelectBonus[(b.Value > 5 ? 5 : b.Value) - 1];
                    }
                    this.selectionBonusTotal = percent;
                    this.isCalcSelectionBonus = true;
                }

                // SubTotal counts at 80% plus the bonus percentage, truncated to int. SubTotal
                // 10000 with percent 0 gives 8000; with percent 10 it gives 8000 + 1000 = 9000.
                return (int)(this.SubTotal * 0.8 + (double)this.SubTotal * percent / 100.0);
            }

            /// <summary>
            /// デッキに副カードを追加。
            /// </summary>
            /// <param name="id">追加カード</param>
            /// <param name="cardSelectionBonusInfo">副カードの選択ボーナス</param>
            internal void AddSubCalcInfo(string id, Dictionary<string, CardSelectionBonusInfo> cardSelectionBonusInfo)
            {
                // Uses the card's base power from cardSelectionBonusInfo, not the petit-adjusted
                // Power of CardInfo.
                this.SubTotal += cardSelectionBonusInfo[id].Power;
                AutoCalcFull.AddBonus(this.SelectionBonus, id, cardSelectionBonusInfo);

                // The cached percentage stays valid only if the card adds no bonus names, since
                // any name changes the counts.
                this.isCalcSelectionBonus = this.isCalcSelectionBonus && (cardSelectionBonusInfo[id].Bonus.Count == 0);

                this.subResult = -1;
                // Adding a card can only raise counts, so a known maximum stays a maximum; a known
                // non-maximum must be recomputed.
                this.isCalcMaxSelectionBonus = this.isCalcMaxSelectionBonus && this.isMaxSelectionBonus;
            }
            /// <summary>
            /// デッキから副カードを取り除く
            /// </summary>
            /// <param name="id">取り除くカード</param>
            /// <param name="cardSelectionBonusInfo">副カードの選択ボーナス</param>
            internal void RemoveSubCalcInfo(string id, Dictionary<string, CardSelectionBonusInfo> cardSelectionBonusInfo)
            {
                this.SubTotal -= cardSelectionBonusInfo[id].Power;
                // Each of the card's bonus names must already be a key, or the indexer throws.
                cardSelectionBonusInfo[id].Bonus.ForEach(b => this.SelectionBonus[b] = this.SelectionBonus[b] - 1);

                this.isCalcSelectionBonus = this.isCalcSelectionBonus && (cardSelectionBonusInfo[id].Bonus.Count == 0);

                this.subResult = -1;
                // Removing a card with bonus names can lower counts, so the cached flag is
                // dropped; with none, the counts and the cached flag stay as they were.
                this.isCalcMaxSelectionBonus = this.isCalcMaxSelectionBonus && (cardSelectionBonusInfo[id].Bonus.Count == 0);
            }
        }
        #endregion

        /// <summary>
        /// 選択ボーナスの件数を加算
        /// </summary>
        /// <param name="bonus"></param>
        /// <param name="id"></param>
        /// <param name="cardSelectionBonusInfo"></param>
        private static void AddBonus(Dictionary<string, int> bonus, string id, Dictionary<string, CardSelectionBonusInfo> cardSelectionBonusInfo)
        {
            // Every bonus name of the card must already be a key of bonus, which is seeded from
            // SelectionBonus.AtkBonus or DefBonus, or the indexer throws KeyNotFoundException; a
            // name listed twice for one card is counted twice.
            cardSelectionBonusInfo[id].Bonus.ForEach(b => bonus[b] = bonus[b] + 1);
        }

        /// <summary>
        /// 残りのカード候補を作成する
        /// </summary>
        /// <param name="mainIds">メインカードのIDリスト</param>
        /// <param name="subIds">副カードのID</param>
        /// <param name="dsCards">カード情報</param>
        /// <param name="idCardList">全カード情報リスト</param>
        /// <param name="cardSelectionBonusInfo">選択ボーナス情報リスト</param>
        /// <returns>残りのカード候補</returns>
        private static Dictionary<string, AuoCalcCommon.CardInfo> CreateRemainCards(List<string> mainIds, List<string> subIds,
                                                            DsCards dsCards, Dictionary<string, AuoCalcCommon.CardInfo> idCardList,
                                                            Dictionary<string, CardSelectionBonusInfo> cardSelectionBonusInfo)
        {
            // A shallow copy: the CardInfo objects are the same as in idCardList, so the Number
            // and Bonus written below change those objects too.
            Dictionary<string, AuoCalcCommon.CardInfo> remainCards = new Dictionary<string, AuoCalcCommon.CardInfo>();

            foreach (var c in idCardList)
            {
                remainCards.Add(c.Key, c.Value);
            }
            // Removing an absent ID does nothing, so main or sub IDs not in idCardList cause no
            // error here.
            foreach (var id in mainIds)
            {
                remainCards.Remove(id);
            }
            foreach (var id in subIds)
            {
                remainCards.Remove(id);
            }

            // Cards flagged ダミー are never candidates.
            foreach (var c in dsCards.Cards.Where(r => r.ダミー))
            {
                remainCards.Remove(c.ID);
            }


            /*
             * 選択ボーナス数・コスト・パワーの大きい順で採番
             */
            int number = 0;
            // Number is the rank used everywhere after this: AutoCalcCore only adds cards with a
            // higher Number than the last one, so each combination is visited once, and a card
            // whose Bonus is 0 is followed only by cards whose Bonus is also 0.
            foreach (var c in remainCards.OrderByDescending(c => cardSelectionBonusInfo[c.Key].Bonus.Count).ThenByDescending(c => c.Value.Cost).ThenByDescending(c => c.Value.Power))
            {
                c.Value.Number = number++;
                c.Value.Bonus = cardSelectionBonusInfo[c.Key].Bonus.Count;
            }


            return remainCards;
        }

        /// <summary>
        /// 特定のカードを除いた残りのカード候補を追加順に作成する
        /// </summary>
        /// <param name="remainCards">残りのカード候補</param>
        /// <returns>除いたカードを指定したキーで検索できる残りのカード候補群</returns>
        private static Dictionary<int, Dictionary<int, AuoCalcCommon.CardInfo>> CreateAddCalcCard(Dictionary<string, AuoCalcCommon.CardInfo> remainCards)
        {
            Dictionary<int, Dictionary<int, AuoCalcCommon.CardInfo>> addRemainCards = new Dictionary<int, Dictionary<int, AuoCalcCommon.CardInfo>>();

            // With two or fewer candidates the table stays empty.
            if(remainCards.Count > 2)
            { 
                // For each first card i (all but the last by Number), entry [i][k] holds the
                // highest-Power pair of i with a later card whose combined cost is at most k.
                // Example: #0 cost 10 power 100, #1 8/90, #2 5/70 give nj 18 and [0] = {15, 16,
                // 17: 170 via #2; 18: 190 via #1}.
                for (int i = 0; i < remainCards.Count - 1; i++)
                {
                    AuoCalcCommon.CardInfo temp = remainCards.FirstOrDefault(c => c.Value.Number == i).Value;
                    addRemainCards.Add(i, new Dictionary<int, AuoCalcCommon.CardInfo>());

                    // nj is the largest cost any pair starting at i can need, so limits above it
                    // are not stored; AutoCalcCore scans the entries when its remaining cost is
                    // higher.
                    int nj = temp.Cost + remainCards.Where(c => c.Value.Number > i).Max(c => c.Value.Cost);
                    for (int j = i + 1; j < remainCards.Count ; j++)
                    {
                        AuoCalcCommon.CardInfo tcj = remainCards.FirstOrDefault(c => c.Value.Number == j).Value;

                        // A pair is stored as one CardInfo with summed Cost and Power and the
                        // second card's Number, which AutoCalcCore uses to find that card again.
                        AuoCalcCommon.CardInfo tempj = new AuoCalcCommon.CardInfo
                        {
                            Cost = temp.Cost + tcj.Cost,
                            Power = temp.Power + tcj.Power,
                            Number = tcj.Number
                        };

                        for (int k = tempj.Cost; k <= nj; k++)
                        {
                            if (!addRemainCards[i].ContainsKey(k))
                            {
                                addRemainCards[i].Add(k, tempj);
                            }
                            else if (addRemainCards[i][k].Power < tempj.Power)
                            {
                                addRemainCards[i][k] = tempj;
                            }
                        }
                    }
                }
            }

            return addRemainCards;
        }

        /// <summary>
        /// 全力攻撃用のデッキ組情報を作成する。
        /// </summary>
        /// <param name="mainIds"></param>
        /// <param name="subIds"></param>
        /// <param name="cardSelectionBonusInfo"></param>
        /// <returns></returns>
        private static AutoCalcInfo CreateAutoCalcInfoAtk(List<string> mainIds, List<string> subIds, Dictionary<string, CardSelectionBonusInfo> cardSelectionBonusInfo)
        {
            AutoCalcInfo calcInfo = new AutoCalcInfo();
            // Every main and sub ID must be a key of cardSelectionBonusInfo, because AddBonus
            // below indexes it directly; totals use base power.
            calcInfo.MainTotal = cardSelectionBonusInfo.Where(id => mainIds.Contains(id.Key)).Sum(cbi => cbi.Value.Power);
            calcInfo.SubTotal = cardSelectionBonusInfo.Where(id => subIds.Contains(id.Key)).Sum(cbi => cbi.Value.Power);
            calcInfo.SelectionBonus = new Dictionary<string, int>();

            // Every attack bonus name starts at 0, so the increments below and the filtering in
            // CalcSubTotal see all of them.
            foreach (var b in SelectionBonus.AtkBonus)
            {
                calcInfo.SelectionBonus.Add(b, 0);
            }

            mainIds.ForEach(id => AddBonus(calcInfo.SelectionBonus, id, cardSelectionBonusInfo));
            subIds.ForEach(id => AddBonus(calcInfo.SelectionBonus, id, cardSelectionBonusInfo));

            return calcInfo;
        }

        /// <summary>
        /// 全力防御用のデッキ組情報を作成する。
        /// </summary>
        /// <param name="mainIds"></param>
        /// <param name="subIds"></param>
        /// <param name="cardSelectionBonusInfo"></param>
        /// <returns></returns>
        private static AutoCalcInfo CreateAutoCalcInfoDef(List<string> mainIds, List<string> subIds, Dictionary<string, CardSelectionBonusInfo> cardSelectionBonusInfo)
        {
            // Same as CreateAutoCalcInfoAtk except that bonus names are seeded from
            // SelectionBonus.DefBonus.
            AutoCalcInfo calcInfo = new AutoCalcInfo();
            calcInfo.MainTotal = cardSelectionBonusInfo.Where(id => mainIds.Contains(id.Key)).Sum(cbi => cbi.Value.Power);
            calcInfo.SubTotal = cardSelectionBonusInfo.Where(id => subIds.Contains(id.Key)).Sum(cbi => cbi.Value.Power);
            calcInfo.SelectionBonus = new Dictionary<string, int>();

            foreach (var b in SelectionBonus.DefBonus)
            {
                calcInfo.SelectionBonus.Add(b, 0);
            }

            mainIds.ForEach(id => AddBonus(calcInfo.SelectionBonus, id, cardSelectionBonusInfo));
            subIds.ForEach(id => AddBonus(calcInfo.SelectionBonus, id, cardSelectionBonusInfo));

            return calcInfo;
        }

        public void AutoCalcFullAtk(List<string> mainIds, List<string> subIds, List<string> activeSkillIds, int maxCost, DsCards dsCards, PetitCalc petitCalc)
        {
            // Returns once the worker threads are started; the outcome arrives through Completed.
            this.AutoCalcFullBase(mainIds, subIds, activeSkillIds, maxCost, dsCards, petitCalc, AutoCalcType.Attack);
        }
        public void AutoCalcFullDef(List<string> mainIds, List<string> subIds, List<string> activeSkillIds, int maxCost, DsCards dsCards, PetitCalc petitCalc)
        {
            this.AutoCalcFullBase(mainIds, subIds, activeSkillIds, maxCost, dsCards, petitCalc, AutoCalcType.Defense);
        }
        /// <summary>
        /// 現在の計算のみキャンセル
        /// </summary>
        public void Cansel()
        {
            if (this.commonParam != null)
            {
                // Only flags the current run; threads notice at their next check, and the last one
                // to end raises Completed with IsCansel set if it sees the flag.
                this.commonParam.IsCancel = true;
            }
        }

        /// <summary>
        /// 自動デッキ組み算出
        /// </summary>
        /// <param name="mainIds"></param>
        /// <param name="subIds"></param>
        /// <param name="activeSkillIds"></param>
        /// <param name="maxCost"></param>
        /// <param name="dsCards"></param>
        /// <param name="petitCalc"></param>
        /// <param name="calcType"></param>
        private void AutoCalcFullBase(List<string> mainIds, List<string> subIds, List<string> activeSkillIds, int maxCost, DsCards dsCards, PetitCalc petitCalc, AutoCalcType calcType)
        {
            Dictionary<string, DsGirls.GirlsRow> idList = new Dictionary<string, DsGirls.GirlsRow>();
            foreach (DsCards.CardsRow crow in dsCards.Cards)
            {
                DsGirls.GirlsRow grow = GirlFriendDeckCommon.GirlsList[crow.名前];
                idList.Add(crow.ID, grow);
            }

            Dictionary<string, AuoCalcCommon.CardInfo> idCardList = new Dictionary<string, AuoCalcCommon.CardInfo>();

            foreach (DsCards.CardsRow crow in dsCards.Cards)
            {
                DsGirls.GirlsRow grow = GirlFriendDeckCommon.GirlsList[crow.名前];
                // Each card name must be a key of GirlFriendDeckCommon.GirlsList; the base value
                // is chosen by calcType.
                int powerBase = calcType == AutoCalcType.Attack ? crow.攻援 : crow.守援;

                List<PetitCalc.EffectivePetitBonusInfo> effectivePetitBonus;
                // Petit bonus is rounded up, so 12.1 becomes 13; Power includes it while
                // OriginalPower keeps the base.
                int powerAdd = calcType == AutoCalcType.Attack ?
                    (int)Math.Ceiling(petitCalc.CalcPetitAtkBonus(crow, grow, out effectivePetitBonus)) :
                    (int)Math.Ceiling(petitCalc.CalcPetitDefBonus(crow, grow, out effectivePetitBonus));

                AuoCalcCommon.CardInfo ci = new AuoCalcCommon.CardInfo
                {
                    ID = crow.ID,
                    Name = crow.名前,
                    Cost = crow.コスト,
                    Power = powerBase + powerAdd,
                    OriginalPower = powerBase
                };
                // With duplicate IDs the first row is kept.
                if (!idCardList.ContainsKey(crow.ID))
                {
                    idCardList.Add(crow.ID, ci);
                }
            }

            Dictionary<string, CardSelectionBonusInfo> cardSelectionBonusInfo = new Dictionary<string, CardSelectionBonusInfo>();

            foreach (var ici in idCardList)
            {
                CardSelectionBonusInfo csbi = new CardSelectionBonusInfo();
                // Selection-bonus totals work on base power, while pair ranking and pruning of
                // candidates use the petit-adjusted Power.
                csbi.Power = ici.Value.OriginalPower;
                csbi.Bonus = new List<string>();

                foreach (var b in calcType == AutoCalcType.Attack ? SelectionBonus.GetGirlsSelectionBonus(ici.Value.Name).AtkBonus :
                    SelectionBonus.GetGirlsSelectionBonus(ici.Value.Name).DefBonus)
                {
                    csbi.Bonus.Add(b);
                }

                cardSelectionBonusInfo.Add(ici.Key, csbi);
            }

            AutoCalcInfo calcInfo = calcType == AutoCalcType.Attack ?
                CreateAutoCalcInfoAtk(mainIds, subIds, cardSelectionBonusInfo) :
                CreateAutoCalcInfoDef(mainIds, subIds, cardSelectionBonusInfo);
            // Assigns Number and Bonus to each candidate; CreateAddCalcCard and the lists below
            // depend on those values, so this must come first.
            Dictionary<string, AuoCalcCommon.CardInfo> remainCards = CreateRemainCards(mainIds, subIds, dsCards, idCardList, cardSelectionBonusInfo);
            Dictionary<int, Dictionary<int, AuoCalcCommon.CardInfo>> addCalcCard = CreateAddCalcCard(remainCards);


            // Two lists with the same content: allCards stays whole as the candidate pool for
            // recursion, while calcRemainCards becomes the shared queue that GetCalcCard empties.
            List<AuoCalcCommon.CardInfo> allCards = remainCards.OrderBy(c => c.Value.Number).Select(c => c.Value).ToList();
            List<AuoCalcCommon.CardInfo> calcRemainCards = remainCards.OrderBy(c => c.Value.Number).Select(c => c.Value).ToList();

            // Cost already used by main and chosen sub cards; each ID must be a key of
            // GirlFriendDeckCommon.CardsList.
            int totalCost = mainIds.Sum(id => GirlFriendDeckCommon.CardsList[id].コスト) + subIds.Sum(id => GirlFriendDeckCommon.CardsList[id].コスト);

            SetDisplayInfo(subIds, allCards, calcRemainCards);

            // Skipped when there are no candidates.
            if (this.displayInfo.CalcNum > 0 && this.Initializing != null)
            {
                this.Initializing.Invoke(this, new CalcDispEventArgs { MaxCalcNum = displayInfo.MaxCalcNum, CalcNum = this.displayInfo.CalcNum });
            }

            // About 20% more threads than logical processors, rounded up: 8 processors give
            // ceil(9.6) = 10 threads.
            int maxCpu = (int)Math.Ceiling(Environment.ProcessorCount * 1.2);

            this.commonParam = new CalcCommonManager
            {
                CalcCards = calcRemainCards,
                MaxThread = maxCpu,
                RemainThread = maxCpu,
                IsCancel = false,
            };


            // Starting best of score 0 with the current sub cards, so a run that finds no positive
            // total reports those sub cards with Result 0.
            AutoCalcResult result = new AutoCalcResult
            {
                Result = 0,
                SelectSubIds = new List<string>(subIds)
            };
            List<CalcThreadParam> ctp = new List<CalcThreadParam>();

            AutoCalCommonParam ap = new AutoCalCommonParam
            {
                AddCalcCard = addCalcCard,
                CardSelectionBonusInfo = cardSelectionBonusInfo,
                MaxCost = maxCost,
                SubMax = CalcCommon.SubMax,
                MainIds = mainIds,
                ActiveSkillIDs = activeSkillIds,
                PetitCalc = petitCalc,
                CalcType = calcType
            };

            // One parameter object per thread, each with its own starting-state copy and DeckCalc,
            // sharing the starting result and commonParam.
            for (int i = 0; i < this.commonParam.MaxThread; i++)
            {
                ctp.Add(new CalcThreadParam
                {
                    Result = result,
                    CommonParam = this.commonParam,
                    CalcInfo = calcInfo.Copy(),
                    AutoCalcParam = new AutoCalcParam
                    {
                        DeckCalc = new DeckCalc()
                    }
                });
            }

            this.ExecuteCalc(ap, subIds, totalCost, allCards, ctp);
        }

        private void SetDisplayInfo(List<string> subIds, List<AuoCalcCommon.CardInfo> remainCardList, List<AuoCalcCommon.CardInfo> calcRemainCards)
        {
            decimal d = default(decimal);

            // Default estimate: one step per candidate card.
            int CalcAddNum = calcRemainCards.Count;
            // Number of open sub-card slots.
            int count = CalcCommon.SubMax - subIds.Count;
            int numberProgress = 4;

            // With more than four open slots and candidates, d is built as a binomial coefficient
            // one factor at a time, C(n,1), C(n,2) and so on up to C(n, count-3), n being the
            // candidate count. Example: n 20 and count 6 give 20, 190, 1140, with DispCount 4.
            if (count > numberProgress && remainCardList.Count > numberProgress)
            {
                d = calcRemainCards.Count;
                for (int i = 0; i < (count - numberProgress); i++)
                {
                    decimal cd = d * (remainCardList.Count - 1 - i) / (i + 2);
                    if (cd > int.MaxValue)
                    {
                        // If the next coefficient would pass int.MaxValue, the previous one, C(n,
                        // i+1), is kept and DispCount becomes count - i, so steps are counted at a
                        // shallower level where that many occur.
                        numberProgress = count - i;
                        break;
                    }
                    d = cd;
                }

                // Each step yields an exact integer, so the cast loses nothing.
                CalcAddNum = (int)d;
            }

            this.displayInfo.MaxCalcNum = CalcAddNum;
            this.displayInfo.CalcNum = CalcAddNum;
            this.displayInfo.DispCount = numberProgress;
        }

        /// <summary>
        /// 計算の実行処理
        /// </summary>
        private void ExecuteCalc(AutoCalCommonParam param, List<string> subIds, int totalCost, List<AuoCalcCommon.CardInfo> remainCardList,
                                                        List<CalcThreadParam> calcThreadParam)
        {
            // Starts MaxThread threads; each works until the queue is empty or the run is
            // canceled.
            for (int i = 0; i < this.commonParam.MaxThread; i++)
            {
                System.Threading.Thread th = new System.Threading.Thread((o) =>
                {
                    CalcThreadParam ctr = o as CalcThreadParam;

                    AutoCalcResult result = ctr.Result;
                    AutoCalcInfo calcInfo = ctr.CalcInfo;
                    // calcInfo, the thread's pruning bar, is only ever replaced through ref and
                    // never has its cards or counts changed in place, so currentCalcInfo keeps the
                    // starting state for every first card.
                    AutoCalcInfo currentCalcInfo = ctr.CalcInfo;
                    while (true)
                    {
                        if (ctr.CommonParam.IsCancel)
                        {
                            break;
                        }

                        AuoCalcCommon.CardInfo ci = ctr.CommonParam.GetCalcCard();
                        if (ci == null)
                        {
                            break;
                        }

                        AutoCalcParam ap = ctr.AutoCalcParam;
                        // Each first card starts from the already chosen sub cards and a fresh
                        // copy of the starting state.
                        ap.AddIds = new List<string>(subIds);
                        ap.CurrentCalcInfo = currentCalcInfo.Copy();
                        // The thread's best result and best state carry over to its next first
                        // card, so pruning tightens as the thread goes on.
                        result = AutoCalcCore(param, ap, totalCost, result, ref calcInfo, ci, remainCardList);
                    }
                    if (ctr.CommonParam.IsCancel)
                    {
                        // Only the last thread to end reports; the others just decrement.
                        if (System.Threading.Interlocked.Decrement(ref ctr.CommonParam.RemainThread) == 0)
                        {
                            // Completed is raised on the UI thread, so it is posted through the
                            // application's dispatcher.
                            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                this.NotifyCanceled();
                            }));
                        }
                    }
                    else
                    {
                        // The thread's best over all its first cards is collected for GetResult.
                        ctr.CommonParam.AddResult(result);

                        if (System.Threading.Interlocked.Decrement(ref ctr.CommonParam.RemainThread) == 0)
                        {
                            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                if (this.Completed != null)
                                {
                                    AutoCalcResult acr = ctr.CommonParam.GetResult();
                                    this.Completed.Invoke(this, new CalcResultEventArgs { IsCansel = false, Result = acr.Result, SelectSubIds = acr.SelectSubIds });
                                }
                            }));
                        }
                    }
                });
                th.Start(calcThreadParam[i]);

                // The first two threads get higher priority; it is set right after Start, so they
                // may run briefly at normal priority first.
                if (i < 2)
                {
                    th.Priority = System.Threading.ThreadPriority.AboveNormal;
                }
            }
        }
        private void NotifyCanceled()
        {
            if (this.Completed != null)
            {
                this.Completed.Invoke(this, new CalcResultEventArgs { IsCansel = true });
            }
        }

        /// <summary>
        /// 総当たり計算本体
        /// </summary>
        /// <param name="param">共通計算用パラメータ</param>
        /// <param name="calcParam">カード組み用パラメータ</param>
        /// <param name="currentCost">現在合計コスト</param>
        /// <param name="currentResut">現在最適カード整理</param>
        /// <param name="calcInfo">デッキ組み計算情報</param>
        /// <param name="addCard">デッキに加えるカード計算情報</param>
        /// <returns></returns>
        private AutoCalcResult AutoCalcCore(AutoCalCommonParam param, AutoCalcParam calcParam, int currentCost,
                                                                            AutoCalcResult currentResut, ref AutoCalcInfo calcInfo, 
                                                                            AuoCalcCommon.CardInfo addCard, List<AuoCalcCommon.CardInfo> remainCards)
        {
            // Adds addCard to the working deck, then tries later-numbered candidates that still
            // fit, returning the best result of this subtree or currentResut if nothing beat it.
            // AddIds and CurrentCalcInfo are as on entry whenever it returns.
            AutoCalcResult result = currentResut;

            int calcSubMax = param.SubMax;

            // 副カードが上限に達していればそのままリターン
            if (calcParam.AddIds.Count == calcSubMax)
            {
                return currentResut;
            }

            // currentCost excludes addCard.
            int total = currentCost + addCard.Cost;

            // コストオーバー
            if (total > param.MaxCost)
            {
                return currentResut;
            }

            int remainCost = param.MaxCost - total;

            // Only cards ranked after addCard and still affordable remain; sorting by Number keeps
            // the order that First and Last below rely on.
            List<AuoCalcCommon.CardInfo> calcRemainCards = remainCards.Where(c => c.Number > addCard.Number && c.Cost <= remainCost).ToList().OrderBy(c => c.Number).ToList();

            calcParam.AddIds.Add(addCard.ID);
            calcParam.CurrentCalcInfo.AddSubCalcInfo(addCard.ID, param.CardSelectionBonusInfo);

            // A leaf is reached when every slot is filled or nothing more fits.
            if (calcParam.AddIds.Count == calcSubMax || calcRemainCards.Count == 0)
            {
                // 計算
                /*
                 * 副カード総合力が現在の最適値を超えない組合せはスキル計算をせずに切り捨て。
                 */

                if (calcParam.CurrentCalcInfo.Result > calcInfo.Result)
                {
                    int calc = 0;
                    Dictionary<string, PowerInfo> powerInfo;
                    if (param.CalcType == AutoCalcType.Attack)
                    {
                        // The full total with skills is computed only for decks that pass the
                        // sub-total cut above, using the thread's own DeckCalc.
                        calc = calcParam.DeckCalc.CalcTotalAtk(param.MainIds, calcParam.AddIds, param.ActiveSkillIDs, param.PetitCalc, out powerInfo);
                    }
                    else
                    {

                        calc = calcParam.DeckCalc.CalcTotalDef(param.MainIds, calcParam.AddIds, param.ActiveSkillIDs, param.PetitCalc, out powerInfo);
                    }
                    // At a leaf currentResut and result are the same object.
                    if (calc > currentResut.Result)
                    {
                        result = new AutoCalcResult
                        {
                            Result = calc,
                            SelectSubIds = new List<string>(calcParam.AddIds)
                        };
                        // The improved state becomes the new pruning bar; it is copied because
                        // CurrentCalcInfo keeps changing.
                        calcInfo = calcParam.CurrentCalcInfo.Copy();
                    }
                }

                // Undo the add before returning so the caller's lists match its own level.
                calcParam.AddIds.Remove(addCard.ID);
                calcParam.CurrentCalcInfo.RemoveSubCalcInfo(addCard.ID, param.CardSelectionBonusInfo);

                return result;
            }

            //後2枚足して最大数に到達する場合、カード選択ボーナスが最大なら残りでベストな組合せを考える
            if (calcParam.AddIds.Count + 2 == calcSubMax)
            {
                // Candidates are sorted by bonus count, so a first candidate with Bonus 0 means
                // none left has bonus names; in either case the percentage cannot change, so only
                // the single highest-Power affordable pair from AddCalcCard is tried instead of
                // all pairs.
                if (calcParam.CurrentCalcInfo.IsMaxSelectionBonus || calcRemainCards.First().Bonus == 0)
                {
                    AuoCalcCommon.CardInfo maxCard = null;
                    int maxNumber = 0;
                    // i runs over possible first cards of the pair after addCard, stopping before
                    // the last candidate, which cannot be a first card.
                    for (int i = addCard.Number + 1; i < calcRemainCards.Last().Number; i ++)
                    {
                        // An entry at exactly remainCost is already the best pair costing at most
                        // remainCost.
                        if (param.AddCalcCard[i].ContainsKey(remainCost))
                        {
                            if (maxCard == null || maxCard.Power < param.AddCalcCard[i][remainCost].Power)
                            {
                                maxCard = param.AddCalcCard[i][remainCost];
                                maxNumber = i;
                            }
                        }
                        else if (param.AddCalcCard[i].Count > 0)
                        {
                            // remainCost lies outside the stored limits, so the stored pairs that
                            // fit are scanned for the highest Power.
                            List<KeyValuePair<int, AuoCalcCommon.CardInfo>> lmaxCards = param.AddCalcCard[i].Where(c => c.Value.Cost <= remainCost).OrderByDescending(c => c.Value.Power).ToList();
                            if (lmaxCards.Count > 0)
                            {
                                if (maxCard == null || maxCard.Power < lmaxCards[0].Value.Power)
                                {
                                    maxCard = lmaxCards[0].Value;
                                    maxNumber = i;
                                }
                            }
                        }
                    }
                    // i starts at addCard.Number + 1, which is at least 1, so 0 means no pair fit.
                    if (maxNumber != 0)
                    {
                        // ct, the pair's first card, is added here; cm, its second card, is passed
                        // as addCard, so the recursion adds it, fills the deck and evaluates it.
                        AuoCalcCommon.CardInfo ct = calcRemainCards.FirstOrDefault(c => c.Number == maxNumber);
                        AuoCalcCommon.CardInfo cm = calcRemainCards.FirstOrDefault(c => c.Number == maxCard.Number);
                        calcParam.AddIds.Add(ct.ID);
                        calcParam.CurrentCalcInfo.AddSubCalcInfo(ct.ID, param.CardSelectionBonusInfo);
                        // total now includes ct; cm's cost is added inside the call.
                        total += ct.Cost;
                        result = AutoCalcCore(param, calcParam, total, result, ref calcInfo, cm, calcRemainCards);
                        calcParam.AddIds.Remove(ct.ID);
                        calcParam.CurrentCalcInfo.RemoveSubCalcInfo(ct.ID, param.CardSelectionBonusInfo);
                    }

                }
                else
                {
                    foreach (AuoCalcCommon.CardInfo c in calcRemainCards)
                    {
                        if (this.commonParam.IsCancel)
                        {
                            break;
                        }
                        result = AutoCalcCore(param, calcParam, total, result, ref calcInfo, c, calcRemainCards);
                    }

                }
            }
            else if (calcParam.AddIds.Count + 1 == calcSubMax)
            {
                if (calcParam.CurrentCalcInfo.IsMaxSelectionBonus)
                {
                    // With the maximum reached the percentage is fixed, so only the highest-Power
                    // candidate is tried.
                    AuoCalcCommon.CardInfo maxCard = calcRemainCards.OrderByDescending(c => c.Power).First();
                    result = AutoCalcCore(param, calcParam, total, result, ref calcInfo, maxCard, calcRemainCards);
                }
                else if (calcRemainCards.Any(c => c.Bonus == 0))
                {
                    // Among cards without bonus names only the highest-Power one is tried, since
                    // none of them changes the bonus counts; cards with bonus names are all tried
                    // because each can change the percentage.
                    AuoCalcCommon.CardInfo maxCard = calcRemainCards.Where(c => c.Bonus == 0).OrderByDescending(c => c.Power).First();
                    result = AutoCalcCore(param, calcParam, total, result, ref calcInfo, maxCard, calcRemainCards);

                    foreach (AuoCalcCommon.CardInfo c in calcRemainCards.Where(c => c.Bonus > 0))
                    {
                        if (this.commonParam.IsCancel)
                        {
                            break;
                        }
                        result = AutoCalcCore(param, calcParam, total, result, ref calcInfo, c, calcRemainCards);
                    }
                }
                else
                {
                    foreach (AuoCalcCommon.CardInfo c in calcRemainCards)
                    {
                        if (this.commonParam.IsCancel)
                        {
                            break;
                        }
                        result = AutoCalcCore(param, calcParam, total, result, ref calcInfo, c, calcRemainCards);
                    }
                }
            }
            else if (calcParam.AddIds.Count + this.displayInfo.DispCount == calcSubMax)
            {
                // Progress level: each finished child subtree counts as one step.
                foreach (AuoCalcCommon.CardInfo c in calcRemainCards)
                {
                    if (this.commonParam.IsCancel)
                    {
                        break;
                    }
                    result = AutoCalcCore(param, calcParam, total, result, ref calcInfo, c, calcRemainCards);
                    System.Threading.Interlocked.Decrement(ref this.displayInfo.CalcNum);
                    // Posts an update only when none is pending, at Input priority so the UI stays
                    // responsive.
                    if (this.displayInfo.IsDisp)
                    {
                        this.displayInfo.DispOn();
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            if (this.Processing != null)
                            {
                                // CalcNum is read when the dispatcher runs, so it may be lower
                                // than when the update was posted.
                                this.Processing.Invoke(this, new CalcDispEventArgs { MaxCalcNum = displayInfo.MaxCalcNum, CalcNum = this.displayInfo.CalcNum });
                            }
                            this.displayInfo.DispOff();
                        }), System.Windows.Threading.DispatcherPriority.Input);
                    }

                }
            }
            else
            {
                foreach (AuoCalcCommon.CardInfo c in calcRemainCards)
                {
                    if (this.commonParam.IsCancel)
                    {
                        break;
                    }
                    result = AutoCalcCore(param, calcParam, total, result, ref calcInfo, c, calcRemainCards);
                }

            }



            // Undo addCard so the caller continues from its own state.
            calcParam.CurrentCalcInfo.RemoveSubCalcInfo(addCard.ID, param.CardSelectionBonusInfo);
            calcParam.AddIds.Remove(addCard.ID);
            return result;
        }

    }

}
