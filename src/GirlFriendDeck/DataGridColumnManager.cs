/*
 * Keeps, for every registered DataGrid, which columns are visible and in what order for each
 * filter type, stored as rows of a DsColumnSetting dataset loaded and saved through
 * SettingsManager. SetDataGridInfo must run first: it stores the grid map, hooks mouse and
 * column-reorder handlers, and adds setting rows for columns that have none. Turning UseEditColumn
 * on gives each grid a popup of type toggles plus a 設定 button; checking a toggle applies that
 * type's stored layout, and the button opens ColumnSettingWindow and writes visibility back.
 * ChangeType moves Variable grids to a new type and keeps Common grids on 共通. The static
 * isSystemSetting flag stops layout changes made by this code from being saved as user reordering.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using GirlFriendDeck.DataSets;
using GirlFriendDeck.Utilities;

namespace GirlFriendDeck
{
    /// <summary>
    /// DataGridの表示項目を管理するクラス
    /// </summary>
    class DataGridColumnManager
    {
        /// <summary>
        /// 表示項目を管理するDataGridの情報を維持するクラス
        /// </summary>
        public sealed class GridInfo
        {
            public DataGrid Grid { get; set; }
            public Popup Popup { get; set; }
            /// <summary>
            /// The grid's current filter type; SetDataGridColumnButton and tbtn_Checked update it,
            /// and the reorder handler uses it to pick which setting rows to update.
            /// </summary>
            public CalcType CalcType { get; set; }
            /// <summary>
            /// Column names of Tables[0] are matched against the grid's column headers in
            /// InitDataGridSet to decide which columns get setting rows.
            /// </summary>
            public System.Data.DataSet DataSet { get; set; }
            public GridType GridType { get; set; }
            /// <summary>
            /// Used as the title of the column settings window.
            /// </summary>
            public string Title { get; set; }
        }
        /// <summary>
        /// Variable grids follow ChangeType; Common grids stay on the 共通 layout.
        /// </summary>
        public enum GridType
        {
            Common,
            Variable
        }

        private static DataGridColumnManager _current;
        public static DataGridColumnManager Current
        {
            get
            {
                // Created on first access; the constructor is public, so other instances can still
                // be created separately.
                if (_current == null) _current = new DataGridColumnManager();
                return _current;
            }
        }

        /// <summary>
        /// Raised with the grid and its CalcType after ChangeType, a toggle check, or a confirmed
        /// settings dialog.
        /// </summary>
        public event EventHandler<DataGridColumnChangedArgs> DataGridColumnChanged;

        // 絞込タイプ
        private string currentCalcType = CalcType.攻援.ToString();
        // 表示項目編集を使用するかどうか
        private bool isUseEditColumn = false;
        public bool UseEditColumn
        {
            get { return isUseEditColumn; }
            // True builds a new popup for every registered grid; false drops them, so the grid
            // mouse handlers, which check UseEditColumn, stop opening any.
            set
            {
                isUseEditColumn = value;
                if (value)
                {
                    foreach (var dset in dataGridSet)
                    {
                        dset.Value.Popup = CreatePopUp(dset.Key);
                        var tbs = dset.Value.Popup.Child.GetChilds<ToggleButton>();
                        if(dset.Value.GridType == GridType.Variable)
                        {
                            tbs.ForEach(t =>
                            {
                                // currentCalcType holds the label form from GetDataGridCalcType,
                                // so レイド and ハンターズ both check the "イベント" toggle. Setting IsChecked
                                // to true raises Checked, handled by tbtn_Checked.
                                t.IsChecked = (t.Content as string) == currentCalcType;
                            });
                        }
                        else
                        {
                            tbs.ForEach(t =>
                            {
                                t.IsChecked = (t.Content as string) == CalcType.共通.ToString();
                            });

                        }
                    }
                }
                else
                {
                    foreach (var dset in dataGridSet)
                    {
                        dset.Value.Popup = null;
                    }
                }
            }
        }

        // 表示項目設定管理
        private static bool isSystemSetting = false;
        /// <summary>
        /// Keyed by the grid itself, because the event handlers look entries up with the sender
        /// cast to DataGrid.
        /// </summary>
        private Dictionary<DataGrid, GridInfo> dataGridSet = new Dictionary<DataGrid, GridInfo>();

        // コンストラクタ
        public DataGridColumnManager()
        {
        }

        /// <summary>
        /// 表示項目を管理するDataGridの情報設定
        /// </summary>
        /// <param name="dataGridInfo"></param>
        public void SetDataGridInfo(Dictionary<DataGrid, GridInfo> dataGridInfo)
        {
            // Assigned before InitDataGridSet because the reorder handler it installs reads this
            // field, not the argument.
            dataGridSet = dataGridInfo;
            InitDataGridSet(dataGridInfo);
        }

        /// <summary>
        /// 絞込タイプ変更
        /// </summary>
        /// <param name="calcType"></param>
        public void ChangeType(CalcType calcType)
        {
            // Stored in label form, e.g. CalcType.ハンターズ becomes "イベント", so later popup rebuilds
            // check the matching toggle.
            currentCalcType = GetDataGridCalcType(calcType);
            foreach (var dset in dataGridSet)
            {
                if(dset.Value.GridType == GridType.Variable)
                {
                    SetDataGridColumnButton(dset.Key, calcType);
                }
                else
                {
                    SetDataGridColumnButton(dset.Key, CalcType.共通);
                }
                // Raised for every grid, including Common grids whose layout did not change.
                RaiseDataGridColumnChanged(dset.Value);
            }
        }

        // DataGrid表示項目設定
        public static void SetDataGridColumn(DataGrid dg, string dgName, CalcType calcType)
        {
            // Reads the settings from SettingsManager on every call, so a layout is applied from
            // stored data rather than from an in-memory copy.
            var setting = SettingsManager.LoadSettings<DsColumnSetting>();
            SetDataGridColumn(dg, dgName, calcType, setting);
        }

        // DataGrid表示項目設定
        private static void SetDataGridColumn(DataGrid dg, string dgName, CalcType calcType, DsColumnSetting dsSetting)
        {
            // While true, the ColumnDisplayIndexChanged handler skips saving, so the reorder below
            // is not written back as a user change.
            isSystemSetting = true;
            string currentType = GetDataGridCalcType(calcType);
            // Rows are applied in ascending Index so that each later assignment places its column
            // after those already placed; headers are cast to string, so a non-string header
            // throws.
            foreach (var columnRow in dsSetting.Column.Where(c => (c.GridName == dgName) && (c.Type == currentType)).OrderBy(c => c.Index))
            {
                var dgColumn = dg.Columns.FirstOrDefault(c => (string)c.Header == columnRow.ColumnName);
                if(dgColumn != null)
                {
                    // Clamps stored positions past the end: with 5 columns, an Index of 7 becomes
                    // DisplayIndex 4.
                    dgColumn.DisplayIndex = (columnRow.Index >= dg.Columns.Count) ? dg.Columns.Count - 1 : columnRow.Index;
                    dgColumn.Visibility = columnRow.Visibility ? Visibility.Visible : Visibility.Collapsed;
                }
            }
            isSystemSetting = false;
        }

        /// <summary>
        /// ポップアップ作成
        /// </summary>
        /// <param name="dataGrid"></param>
        /// <returns></returns>
        private Popup CreatePopUp(DataGrid dataGrid)
        {
            var popup = new Popup();
            popup.Name = "PopDeckSubColumn";
            popup.AllowsTransparency = true;
            // Shown to the left of the grid; the brushes are frozen because they are never changed
            // after creation.
            popup.Placement = PlacementMode.Left;
            popup.PlacementTarget = dataGrid;
            popup.PopupAnimation = PopupAnimation.Fade;
            var bd = new Border();
            bd.CornerRadius = new CornerRadius(2);
            bd.BorderThickness = new Thickness(1);
            bd.BorderBrush = new SolidColorBrush() { Color = Color.FromArgb(230, 0, 0, 0) };
            bd.BorderBrush.Freeze();
            bd.Background = new SolidColorBrush() { Color = Color.FromArgb(160, 32, 32, 32) };
            bd.Background.Freeze();
            var pnl = new Grid();
            pnl.Width = 60;
            pnl.Margin = new Thickness(8);
            var toggleButtons = new[]{
                new { Content = "共通", Style = "AllToggleButtonStyle"},
                new { Content = "攻援", Style = "ToggleButtonAtkStyle"},
                new { Content = "守援", Style = "ToggleButtonDefStyle"},
                new { Content = "イベント", Style = "ToggleButtonEventStyle"},
            };
            // Five rows: the four type toggles in rows 0 to 3 and the settings button in row 4.
            for (int i=0; i<5; i++)
            {
                pnl.RowDefinitions.Add(new RowDefinition());
                if(i < 4)
                {
                    var tbtn = new ToggleButton();
                    tbtn.Content = toggleButtons[i].Content;
                    // FindResource throws if the named style cannot be found from the grid.
                    tbtn.Style = dataGrid.FindResource(toggleButtons[i].Style) as Style;
                    Grid.SetRow(tbtn, i);
                    tbtn.Margin = new Thickness(2);
                    tbtn.Height = 24;
                    // A click on an already checked toggle first unchecks it; tbtn_Click re-checks
                    // it, which raises Checked again and reapplies the same layout.
                    tbtn.Click += tbtn_Click;
                    tbtn.Checked += tbtn_Checked;
                    pnl.Children.Add(tbtn);
                }
                else
                {
                    var btn = new Button();
                    btn.Content = "設定";
                    Grid.SetRow(btn, 4);
                    btn.Height = 24;
                    btn.Margin = new Thickness(2,8,2,2);
                    btn.Click += btn_Click;
                    pnl.Children.Add(btn);
                }
            }
            // The popup stays open while the pointer is over it and closes on leaving unless the
            // pointer went back onto the grid; the grid handlers mirror this.
            popup.MouseEnter += (s, mea) =>
            {
                if (UseEditColumn) ((Popup)s).IsOpen = true;
            };
            popup.MouseLeave += (s, mea) =>
            {
                if (!dataGrid.IsMouseOver) ((Popup)s).IsOpen = false;
            };
            bd.Child = pnl;
            popup.Child = bd;
            return popup;
        }

        /// <summary>
        /// カラム項目設定表示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Click(object sender, RoutedEventArgs e)
        {
            // Finds the popup holding the clicked button, then the GridInfo whose Popup is that
            // same instance.
            var popup = (sender as FrameworkElement).GetParent<Popup>();
            if (popup != null)
            {
                // All edits are made on the dataset handed to the SaveSettings callback.
                SettingsManager.SaveSettings<DsColumnSetting>((dsSetting) =>
                {
                    var gi = dataGridSet.FirstOrDefault(g => g.Value.Popup == popup).Value;
                    // 設定画面表示
                    ColumnSettingWindow dlg = new ColumnSettingWindow();
                    dlg.GridName = gi.Grid.Name;
                    dlg.WindowTitle = gi.Title;
                    // The dialog edits a copy, so cancelling leaves the stored rows untouched.
                    dlg.Setting = (DsColumnSetting)dsSetting.Copy();
                    bool? ret = dlg.ShowDialog();
                    if(ret == true)
                    {
                        // 設定反映
                        foreach (var columnRow in dlg.Setting.Column.Where(r => (r.GridName == gi.Grid.Name)))
                        {
                            // Only Visibility is copied back from the dialog; each row is matched
                            // by grid name, column name and type.
                            dsSetting.Column
                                .FirstOrDefault(r => (
                                    (r.GridName == columnRow.GridName) &&
                                    (r.ColumnName == columnRow.ColumnName) &&
                                    (r.Type == columnRow.Type)))
                                .Visibility = columnRow.Visibility;
                        }
                        // AcceptChanges commits the pending row edits in the dataset.
                        dsSetting.AcceptChanges();
                        // 再表示
                        SetDataGridColumn(gi.Grid, gi.Grid.Name, gi.CalcType, dsSetting);
                        // 表示項目の変更
                        RaiseDataGridColumnChanged(gi);

                    }
                    return;
                });
            }
        }

        private void tbtn_Checked(object sender, RoutedEventArgs e)
        {
            var popup = (sender as FrameworkElement).GetParent<Popup>();
            if (popup != null)
            {
                var gi = dataGridSet.FirstOrDefault(g => g.Value.Popup == popup).Value;
                // Maps the toggle label to a CalcType: "イベント" becomes レイド, since it is not an enum
                // name; others such as "守援" parse directly, and an unknown label makes Enum.Parse
                // throw.
                var toggleTypeName = (sender as ToggleButton).Content as string;
                if (toggleTypeName == "イベント") toggleTypeName = CalcType.レイド.ToString();
                CalcType calcType = (CalcType)Enum.Parse(typeof(CalcType), toggleTypeName);
                gi.CalcType = calcType;
                SetDataGridColumn(gi.Grid, gi.Grid.Name, calcType);
                // Unchecks every other toggle so only one stays checked; unchecking raises
                // Unchecked, not Checked, so this handler does not rerun for them.
                popup.Child.GetChilds<ToggleButton>().ForEach(t =>
                {
                    t.IsChecked = (t == (sender as ToggleButton));
                });
                RaiseDataGridColumnChanged(gi);
            }
        }

        private void tbtn_Click(object sender, RoutedEventArgs e)
        {
            (sender as ToggleButton).IsChecked = true;
        }


        /// <summary>
        /// Gives both the Type value of setting rows and a toggle label: レイド and ハンターズ share
        /// "イベント", e.g. CalcType.攻援 gives "攻援".
        /// </summary>
        private static string GetDataGridCalcType(CalcType calcType)
        {
            string currentType = calcType.ToString();
            if (calcType == CalcType.レイド || calcType == CalcType.ハンターズ) currentType = "イベント";
            return currentType;

        }
        private void SetDataGridColumnButton(System.Windows.Controls.DataGrid dg, CalcType calcType)
        {
            string currentType = GetDataGridCalcType(calcType);
            // Records the new type before touching the toggles, so the reorder handler and event
            // arguments see it.
            dataGridSet[dg].CalcType = calcType;
            if (dataGridSet[dg].Popup != null)
            {
                dataGridSet[dg].Popup.Child.GetChilds<ToggleButton>().ForEach(t =>
                {
                    t.IsChecked = (t.Content as string) == currentType;
                });
                // With a popup, the layout is applied through the checked toggle's Checked
                // handler; if that toggle was already checked, no Checked event fires and the
                // layout is left as it is.
                return;
            }
            // Without a popup the layout is applied directly.
            SetDataGridColumn(dg, dg.Name, calcType);

        }

        private void RaiseDataGridColumnChanged(GridInfo gi)
        {
            // Does nothing when no handler is subscribed.
            if (DataGridColumnChanged != null)
                DataGridColumnChanged(this, new DataGridColumnChangedArgs(gi.CalcType, gi.Grid));
        }
        public sealed class DataGridColumnChangedArgs : EventArgs
        {
            public DataGridColumnChangedArgs(CalcType calcType, DataGrid target)
            {
                CalcType = calcType;
                Target = target;
            }
            /// <summary>
            /// 絞込タイプ
            /// </summary>
            public CalcType CalcType { get; private set; }
            /// <summary>
            /// 変更されたDataGrid
            /// </summary>
            public DataGrid Target { get; private set; }
        }

        /// <summary>
        /// DataGrid初期化
        /// </summary>
        /// <param name="dataGridSet"></param>
        // プライベート設定の読み込み
        private void InitDataGridSet(Dictionary<DataGrid, GridInfo> dataGridSet)
        {
            // Settings are loaded once and saved at the end only if rows were added.
            var settings = SettingsManager.LoadSettings<DsColumnSetting>();
            bool isChanged = false;
            foreach (var dset in dataGridSet)
            {
                dset.Value.Grid.MouseEnter += (s, mea) =>
                {
                    // The popup is only touched when UseEditColumn is true, which is when popups
                    // exist.
                    if (UseEditColumn) dataGridSet[s as DataGrid].Popup.IsOpen = true;
                };
                dset.Value.Grid.MouseLeave += (s, mea) =>
                {
                    var p = dataGridSet[s as DataGrid].Popup;
                    if (p != null && !p.IsMouseOver) p.IsOpen = false;
                };
                // A user reorder updates the Index of the row matching the grid, its current type
                // label and the column header.
                dset.Key.ColumnDisplayIndexChanged += (s, mea) =>
                {
                    if (!isSystemSetting)
                    {
                        SettingsManager.SaveSettings<DsColumnSetting>((ds) =>
                        {
                            var gridInfo = this.dataGridSet[s as DataGrid];
                            string currentType = GetDataGridCalcType(gridInfo.CalcType);
                            var columnRow = ds.Column
                                .FirstOrDefault(c => (
                                    (c.GridName == gridInfo.Grid.Name) &&
                                    (c.Type == currentType) &&
                                    (c.ColumnName == mea.Column.Header as string)));
                            if (columnRow != null) columnRow.Index = mea.Column.DisplayIndex;
                        });
                    }
                };
                // Headers become dictionary keys, so duplicate or null headers throw here.
                var columns = dset.Key.Columns.ToDictionary(c => c.Header as string, c => c);
                var calcTypes = Enum.GetNames(typeof(CalcType));
                foreach (string type in calcTypes)
                {
                    // ハンターズ is skipped because its rows are the same "イベント" rows as レイド.
                    if(type == CalcType.ハンターズ.ToString()) continue;
                    string currentType = type;
                    if (type == CalcType.レイド.ToString()) currentType = "イベント";
                    var exsitRows = settings.Column.Where(c => (
                        (c.GridName == dset.Key.Name) &&
                        (c.Type == currentType)
                    )).ToList();
                    // Only columns present both in the data table and among the grid headers get
                    // new rows; existing rows are not changed except for the index shift below.
                    foreach (System.Data.DataColumn dc in dset.Value.DataSet.Tables[0].Columns)
                    {
                        var columnRow = exsitRows.FirstOrDefault(c => c.ColumnName == dc.ColumnName);
                        if (columnRow == null && columns.ContainsKey(dc.ColumnName))
                        {
                            var dgColumn = columns[dc.ColumnName];
                            // 追加された項目は設定を追加
                            columnRow = settings.Column.NewColumnRow();
                            columnRow.ColumnName = dc.ColumnName;
                            columnRow.GridName = dset.Key.Name;
                            columnRow.Type = currentType;
                            // DisplayIndex is -1 before the grid assigns one, so the column's
                            // position in Columns is used instead.
                            columnRow.Index = (dgColumn.DisplayIndex < 0) ? dset.Key.Columns.IndexOf(dgColumn) : dgColumn.DisplayIndex;
                            // If the new index is taken, every row at or after it moves down one:
                            // existing 0, 1, 2 and a new column at 1 give 0, 2, 3 with the new row
                            // at 1.
                            if (exsitRows.FirstOrDefault(r => r.Index == columnRow.Index) != null)
                            {
                                // 順位の調整
                                foreach (var r in exsitRows.Where(r => r.Index >= columnRow.Index))
                                {
                                    r.Index++;
                                }
                            }
                            // New rows get a fixed width of 100 and start visible only if the grid
                            // column is visible.
                            columnRow.Width = 100;
                            columnRow.Visibility = (dgColumn.Visibility == Visibility.Visible);
                            // Columns starting with 攻 start hidden under 守援; those starting with 守
                            // start hidden under 攻援 and the イベント rows built from レイド.
                            if(dc.ColumnName.StartsWith("攻"))
                            {
                                if (type == CalcType.守援.ToString()) columnRow.Visibility = false;
                            }
                            if(dc.ColumnName.StartsWith("守"))
                            {
                                if (type == CalcType.攻援.ToString() || type == CalcType.レイド.ToString() || type == CalcType.ハンターズ.ToString()) columnRow.Visibility = false;
                            }
                            settings.Column.AddColumnRow(columnRow);
                            // A later new column in this grid and type shifts this one too.
                            exsitRows.Add(columnRow);
                            isChanged = true;
                        }
                    }
                }
            }
            // 追加された項目があったので次の起動時の為に保存しておく
            if (isChanged)
            {
                // The whole dataset is saved once after all grids and types are processed.
                SettingsManager.SaveSettings<DsColumnSetting>(settings);
            }
        }
    }
}
