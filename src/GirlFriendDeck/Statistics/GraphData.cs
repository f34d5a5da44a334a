/*
 * Computes chart series from the rows of a DataView: GraphRowData sums and counts the rows
 * matching each of a fixed list of labelled conditions, while GraphGroupData groups rows by a
 * string key and reports the five largest groups. Both build a deferred query over the view, which
 * can be sorted by an integer key and cut to the first N rows. Both keep ObservableCollections of
 * sums and counts and bring them up to date when the view raises ListChanged, so bound consumers
 * get per-item notifications. Conditions must be set before SetDataView, which subscribes to the
 * view and fills the collections; once a view is set, SetOrder and SetTop recalculate.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;

namespace GirlFriendDeck.Statistics {
  #region Tables

  /// <summary>
  /// データテーブル用グラフデータ生成クラス
  /// </summary>
  /// <typeparam name="TRow">対応データテーブル型</typeparam>
  public sealed class GraphRowData<TRow> : IGraphData
      where TRow : DataRow {
    /// <summary>
    /// Each entry is (axis label, row filter, value selector). The position of an entry is also its
    /// index in values and counts, so every entry must be added before SetDataView.
    /// </summary>
    private List<Tuple<string, Func<TRow, bool>, Func<TRow, double>>> conditions = new List<Tuple<string, Func<TRow, bool>, Func<TRow, double>>>();

    private DataView _dataView;
    /// <summary>
    /// Deferred query, not a snapshot: each enumeration in Recalc rereads the view's current rows
    /// and applies the stored sort and limit.
    /// </summary>
    private IEnumerable<TRow> _rows;
    private int _top = 0;

    /// <summary>
    /// One slot per condition, in condition order: the sum of selected values over matching rows,
    /// and the number of matching rows stored as a double.
    /// </summary>
    private ObservableCollection<double> values = new ObservableCollection<double>();
    private ObservableCollection<double> counts = new ObservableCollection<double>();

    private Func<TRow, int> orderKeySelector;
    private GraphSortOrder _sortOrder = GraphSortOrder.Unspecified;

    /// <summary>
    /// データテーブル用行抽出条件設定
    /// </summary>
    /// <param name="predicate">行条件</param>
    /// <param name="selector">抽出フィールド条件</param>
    public void AddCondition(string s, Func<TRow, bool> predicate, Func<TRow, double> selector) {
      conditions.Add(new Tuple<string, Func<TRow, bool>, Func<TRow, double>>(s, predicate, selector));
    }

    /// <summary>
    /// データテーブル用行ソート条件設定
    /// </summary>
    /// <param name="keySelector">行ソート条件</param>
    /// <param name="order">ソートの昇降</param>
    public void SetOrder(Func<TRow, int> keySelector, GraphSortOrder order) {
      // Before SetDataView this only stores the settings, because ResetRows finds no rows and
      // skips Recalc.
      orderKeySelector = keySelector;
      _sortOrder = order;
      ResetRows();
    }

    /// <summary>
    /// リストデータ（IBindingList）設定
    /// </summary>
    /// <param name="dataView">リストの参照</param>
    /// <remarks>DataView.Tableプロパティが対象の抽出条件となる型にキャスト可能である必要がある。</remarks>
    public void SetDataView(DataView dataView) {
      _dataView = dataView;
      // From here on, changes to the view reach Recalc through this handler.
      _dataView.ListChanged += _dataView_ListChanged;


      _rows = GetRows();

      // Appends one sum per condition; Recalc assumes these slots exist and overwrites them by
      // index. Example: a condition matching two rows with values 3 and 4 gives a value of 7 and a
      // count of 2.
      foreach (var d in from d in conditions
                        select _rows.Where(d.Item2).Select(d.Item3).Sum()) {
        values.Add(d);
      }

      foreach (var d in from d in conditions
                        select _rows.Where(d.Item2).Count()) {
        counts.Add(d);
      }
    }

    private void _dataView_ListChanged(object sender, ListChangedEventArgs e) {
      // Every change except ItemChanged triggers a recalculation; an edited cell triggers one only
      // when its column is 攻援 or 守援, because edits to other fields leave the sums and counts
      // unchanged. An edited row that names no column (several cells in one edit) triggers one too.
      if ((e.ListChangedType != ListChangedType.ItemChanged) || (e.ListChangedType == ListChangedType.ItemChanged && (e.PropertyDescriptor == null || e.PropertyDescriptor.Name == "攻援" || e.PropertyDescriptor.Name == "守援"))) {
        Recalc();
      }
    }

    private void Recalc() {
      int x = 0;
      foreach (var d in conditions) {
        var wk = (from r in _rows
                  where d.Item2(r)
                  select d.Item3(r)).Sum();
        // Assigning only when the value differs avoids a Replace notification for unchanged slots,
        // so a bound chart only sees the axes that changed.
        if (values[x] != wk) {
          values[x] = wk;
        }
        var c = (from r in _rows
                 where d.Item2(r)
                 select r).Count();
        if (counts[x] != c) {
          counts[x] = c;
        }
        x++;
      }
    }

    /// <summary>
    /// 最大抽出数設定
    /// </summary>
    /// <param name="top">最大抽出数</param>
    /// <remarks>0以下を指定した場合はすべての行を対象とする。</remarks>
    public void SetTop(int top) {
      // Zero or a negative value keeps all rows and also turns off sorting in GetRowsOrder.
      _top = top;
      ResetRows();
    }

    #region IGraphData

    /// <summary>
    /// Fixed at the number of conditions, which is why IsVariable is false.
    /// </summary>
    public int AxisCount {
      get {
        return conditions.Count;
      }
    }

    public List<string> GetValueLabel() {
      return (from x in conditions
              select x.Item1).ToList();
    }

    public ObservableCollection<double> GetValues() {
      return values;
    }

    public ObservableCollection<double> GetCounts() {
      return counts;
    }

    public bool IsVariable {
      get {
        return false;
      }
    }

    #endregion IGraphData

    #region Setupers

    /// <summary>
    /// TRowが固定ならソート条件でデータ条件を再集計
    /// </summary>
    private void ResetRows() {
      // Rebuilds the query so new sort and limit settings take effect; _rows stays null until a
      // view is set.
      _rows = GetRows();
      if (_rows != null) {
        Recalc();
      }
    }

    /// <summary>
    /// ソートと件数制限設定
    /// </summary>
    /// <returns>整形済みデータ</returns>
    private IEnumerable<TRow> GetRows() {
      IEnumerable<TRow> rows = GetAllSource();
      if (rows != null) {
        return GetRowsTop(GetRowsOrder(rows));
      }
      return null;
    }

    /// <summary>
    /// 元データ取得（並びも最大数も変更しない）
    /// </summary>
    /// <returns>対象テーブル型の元データ（キャスト不可はnull）</returns>
    private IEnumerable<TRow> GetAllSource() {
      if (_dataView != null) {
        return from r in _dataView.Cast<DataRowView>()
               select r.Row as TRow;
      }
      return null;
    }

    private IEnumerable<TRow> GetRowsOrder(IEnumerable<TRow> rows) {
      // Order does not affect sums or counts; it matters only for which rows Take keeps, so it is
      // skipped when there is no limit. Example: top 3, Descending, keys 5, 9, 1, 7 keeps the rows
      // with keys 9, 7 and 5.
      if (_sortOrder == GraphSortOrder.Unspecified || _top <= 0) {
        return rows;
      } else {
        if (_sortOrder == GraphSortOrder.Descending) {
          return rows.OrderByDescending(orderKeySelector);
        } else {
          return rows.OrderBy(orderKeySelector);
        }
      }
    }

    private IEnumerable<TRow> GetRowsTop(IEnumerable<TRow> rows) {
      // Take keeps at most _top rows; a shorter sequence passes through whole.
      if (_top > 0) {
        return rows.Take(_top);
      }
      return rows;
    }

    #endregion Setupers
  }

  #endregion Tables

  #region Classifications

  /// <summary>
  /// 汎用グラフデータ生成クラス
  /// </summary>
  /// <typeparam name="TRow">型不明のデータテーブル型（分類化）</typeparam>
  public sealed class GraphGroupData<TRow> : IGraphData
      where TRow : DataRow {
    /// <summary>
    /// Item1 gives each row's group key, which becomes the label, and Item2 gives the value summed
    /// within the group.
    /// </summary>
    private Tuple<Func<TRow, string>, Func<TRow, double>> groupSelector;

    private ObservableCollection<double> values = new ObservableCollection<double>();
    private ObservableCollection<double> counts = new ObservableCollection<double>();
    /// <summary>
    /// Returned by reference from GetValueLabel and cleared and refilled by each Recalc, so a
    /// caller holding the list sees the current labels.
    /// </summary>
    private List<string> labels = new List<string>();

    private DataView _dataView;
    private IEnumerable<TRow> _rows;
    private int _top = 0;
    private Func<TRow, int> orderKeySelector;
    private GraphSortOrder _sortOrder = GraphSortOrder.Unspecified;

    /// <summary>
    /// データテーブル用行分類化条件設定
    /// </summary>
    /// <param name="predicate">行分類抽出条件</param>
    /// <param name="selector">分類要素選択条件</param>
    public void SetCondition(Func<TRow, string> predicate, Func<TRow, double> selector) {
      // Must be called before SetDataView, which groups rows with it at once.
      groupSelector = new Tuple<Func<TRow, string>, Func<TRow, double>>(predicate, selector);
    }

    /// <summary>
    /// データテーブル用行ソート条件設定
    /// </summary>
    /// <param name="keySelector">行ソート条件</param>
    /// <param name="order">ソートの昇降</param>
    public void SetOrder(Func<TRow, int> keySelector, GraphSortOrder order) {
      orderKeySelector = keySelector;
      _sortOrder = order;
      ResetRows();
    }

    /// <summary>
    /// データソース設定
    /// </summary>
    /// <param name="dataView">The DataView. DataViewのDataSourceはあらかじめ設定済みでSortで行データの絞り込みを行っていることが前提。</param>
    public void SetDataView(DataView dataView) {
      _dataView = dataView;
      _dataView.ListChanged += _dataView_ListChanged;


      _rows = GetRows();

      labels.Clear();

      // Groups are sorted by row count, largest first, and cut to five. Groups with equal counts
      // keep the order in which their key first appears, because GroupBy keeps first-occurrence
      // order and orderby is stable. Example: keys A, B, A, C, B, A give A (3), B (2), C (1).
      foreach (var d in (from g in _rows.GroupBy(groupSelector.Item1)
                         orderby g.Count() descending
                         select g).Take(5)) {
        labels.Add(d.Key);
        values.Add(d.Select(groupSelector.Item2).Sum());
        counts.Add(d.Count());
      }
    }

    /// <summary>
    /// Same rule as in GraphRowData: any structural change, an edit to 攻援 or 守援, or a row edit
    /// that names no column.
    /// </summary>
    private void _dataView_ListChanged(object sender, ListChangedEventArgs e) {
      if ((e.ListChangedType != ListChangedType.ItemChanged) || (e.ListChangedType == ListChangedType.ItemChanged && (e.PropertyDescriptor == null || e.PropertyDescriptor.Name == "攻援" || e.PropertyDescriptor.Name == "守援"))) {
        Recalc();
      }
    }

    /// <summary>
    /// Rebuilds labels and puts the new sums and counts into temporary lists. It then brings values
    /// and counts to the new length with replace, remove and add operations, so bound views get
    /// per-item notifications and keep the same collections.
    /// </summary>
    private void Recalc() {
      labels.Clear();
      List<double> wkval = new List<double>();
      List<int> wkcnt = new List<int>();
      foreach (var d in (from g in _rows.GroupBy(groupSelector.Item1)
                         orderby g.Count() descending
                         select g).Take(5)) {
        labels.Add(d.Key);
        wkval.Add(d.Select(groupSelector.Item2).Sum());
        wkcnt.Add(d.Count());
      }
      // No groups remain, so every entry is removed.
      if (wkval.Count == 0) {
        while (values.Count > 0) {
          values.RemoveAt(0);
        }
      } else {
        // Each of the five slots is either overwritten when present in both lists, trimmed from
        // the end when surplus, or appended when new. Example: five old and three new gives slots
        // 0 to 2 replaced, the last two removed at slot 3, and nothing at slot 4; two old and four
        // new gives slots 0 to 1 replaced and slots 2 to 3 appended.
        for (int i = 0; i < 5; i++) {
          if (values.Count > i && wkval.Count > i) {
            values[i] = wkval[i];
          }
          while (wkval.Count <= i && values.Count > i) {
            values.RemoveAt(values.Count - 1);
          }
          if (wkval.Count > i && values.Count <= i) {
            values.Add(wkval[i]);
          }
        }
      }

      if (wkcnt.Count == 0) {
        while (counts.Count > 0) {
          counts.RemoveAt(0);
        }
      } else {

        // Same reconciliation as for values, with counts widened from int to double.
        for (int i = 0; i < 5; i++) {
          if (counts.Count > i && wkcnt.Count > i) {
            counts[i] = wkcnt[i];
          }
          while (wkcnt.Count <= i && counts.Count > i) {
            counts.RemoveAt(counts.Count - 1);
          }
          if (wkcnt.Count > i && counts.Count <= i) {
            counts.Add(wkcnt[i]);
          }
        }
      }

    }

    /// <summary>
    /// 最大抽出数設定
    /// </summary>
    /// <param name="top">最大抽出数</param>
    public void SetTop(int top) {
      _top = top;
      ResetRows();
    }
    #region IGraphData

    /// <summary>
    /// Follows the number of groups found, from zero up to five, which is why IsVariable is true.
    /// </summary>
    public int AxisCount {
      get {
        return labels.Count;
      }
    }

    public List<string> GetValueLabel() {
      return labels;
    }

    public ObservableCollection<double> GetValues() {
      return values;
    }

    public ObservableCollection<double> GetCounts() {
      return counts;
    }

    public bool IsVariable {
      get {
        return true;
      }
    }

    #endregion

    #region 設定

    /// <summary>
    /// TRowが固定ならソート条件でデータ条件を再集計
    /// </summary>
    private void ResetRows() {
      // Once a view is set, a new order or limit regroups the rows straight away.
      _rows = GetRows();
      if (_rows != null) {
        Recalc();
      }
    }

    /// <summary>
    /// ソートと件数制限設定
    /// </summary>
    /// <returns>整形済みデータ</returns>
    private IEnumerable<TRow> GetRows() {
      IEnumerable<TRow> rows = GetAllSource();
      if (rows != null) {
        return GetRowsTop(GetRowsOrder(rows));
      }
      return null;
    }

    /// <summary>
    /// 元データ取得（並びも最大数も変更しない）
    /// </summary>
    /// <returns>対象テーブル型の元データ（キャスト不可はnull）</returns>
    private IEnumerable<TRow> GetAllSource() {
      if (_dataView != null) {
        return from r in _dataView.Cast<DataRowView>()
               select r.Row as TRow;
      }
      return null;
    }

    private IEnumerable<TRow> GetRowsOrder(IEnumerable<TRow> rows) {
      // As in GraphRowData, sorting applies only with a positive limit. Groups are then formed
      // from the kept rows only: for example, top 10 Descending groups just the ten rows with the
      // highest keys.
      if (_sortOrder == GraphSortOrder.Unspecified || _top <= 0) {
        return rows;
      } else {
        if (_sortOrder == GraphSortOrder.Descending) {
          return rows.OrderByDescending(orderKeySelector);
        } else {
          return rows.OrderBy(orderKeySelector);
        }
      }
    }

    private IEnumerable<TRow> GetRowsTop(IEnumerable<TRow> rows) {
      if (_top > 0) {
        return rows.Take(_top);
      }
      return rows;
    }

    #endregion

  }

  #endregion Classifications
}
