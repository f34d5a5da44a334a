/*
 * Shows the stored girl list in a grid and lets the user filter it by name text or by attack or
 * defense bonus selections, which are kept mutually exclusive. Choosing bonuses empties the search
 * text and the other bonus list, and typing clears both bonus lists. Selecting a girl flags her
 * bonuses and moves them to the top, and shows her profile image when the popup is open. CSV
 * buttons export the data set or import one, which replaces it once the LoadGirls callback accepts
 * it. Initialize must run before any handler, since they use dsGirls and the bonus list sources it
 * sets up.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using GirlFriendDeck.DataSets;
using GirlFriendDeck.Utilities;

namespace GirlFriendDeck.Panels
{
	/// <summary>
	/// GirlsPanel.xaml の相互作用ロジック
	/// </summary>
	public partial class GirlsPanel : UserControl, ITabPanel
	{
		public GirlsPanel()
		{
			InitializeComponent();
		}

		void ITabPanel.Initialize()
		{
			//データベースからガール一覧を取得
			dsGirls = DataSetManager.LoadData<DsGirls>();
			//画面に反映
			DataGridUtility.SetDataGrid(DgGirls, dsGirls.Girls);

			LstAtkBonus.SelectedValuePath = "Name";
			LstAtkBonus.DisplayMemberPath = "Name";
			// Each list is a List of wrapper objects, so the selection handler can later set
			// IsBonusSelected on the same objects the list box shows.
			LstAtkBonus.ItemsSource = SelectionBonus.AtkBonus.Select(r => new SelectionBonusListInfo { Name = r }).ToList();
			LstDefBonus.SelectedValuePath = "Name";
			LstDefBonus.DisplayMemberPath = "Name";
			LstDefBonus.ItemsSource = SelectionBonus.DefBonus.Select(r => new SelectionBonusListInfo { Name = r }).ToList();
		}

		void ITabPanel.Active()
		{
		}

		void ITabPanel.Deactive()
		{
		}

		void ITabPanel.Remove()
		{
			// Drops the callback that the CSV import calls.
			LoadGirls = null;
		}

		TabPanelPeriod ITabPanel.PanelPeriod
		{
			get { return TabPanelPeriod.Removable; }
		}

		/// <summary>
		/// ガールを読み込めた場合のイベント
		/// </summary>
		public Func<DsGirls, bool> LoadGirls { get; set; }

		/// <summary>
		/// ガールデータセット
		/// </summary>
		DsGirls dsGirls;

        #region 制御ロジック

        #region 検索
		/// <summary>
		/// 検索文字が入力された場合
		/// </summary>
		private void TxtSearchGirls_TextChanged(object sender, TextChangedEventArgs e)
		{
			// Emptied by a bonus selection: that bonus search is kept.
			if (TxtSearchGirls.Text.Length == 0 && (LstAtkBonus.SelectedItems.Count > 0 || LstDefBonus.SelectedItems.Count > 0))
			{
				// Without this return, the bonus handler's own clearing of the text would come
				// back here and undo the bonus selection just made.
				return;
			}

			//ボーナス選択をクリア
			LstAtkBonus.SelectedItem = null;
			// Clearing these raises their SelectionChanged with nothing added, which resets the
			// grid to every girl before the name search below filters it.
			LstDefBonus.SelectedItem = null;

			//名前の検索
			SearchUtility.SearchName(sender as TextBox, DgGirls, dsGirls);
		}

		/// <summary>
		/// ガール一覧の選択が変わった場合
		/// </summary>
		private void DgGirls_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			//行選択した場合
			if (DgGirls.SelectedItem != null)
			{
				//ガール情報を取得
				var girlData = ControlUtility.GetRowByItem<DsGirls.GirlsRow>(DgGirls.SelectedItem);

				//ガール画像を表示
				ShowGirl();

				//一覧を取得
				var atkBonusInfo = LstAtkBonus.ItemsSource as IEnumerable<SelectionBonusListInfo>;
				var defBonusInfo = LstDefBonus.ItemsSource as IEnumerable<SelectionBonusListInfo>;

				//ガールの補正を取得
                var selectionBonus = SelectionBonus.GetGirlsSelectionBonus(girlData.名前);

				//ガールの補正リストにある補正を選択
				foreach (var item in atkBonusInfo)
				{
					// A bonus is flagged only if the girl's bonus set names it; every other item
					// is unflagged, so flags from the previous girl do not linger.
					if (selectionBonus.AtkBonus.Contains(item.Name))
					{
						item.IsBonusSelected = true;
					}
					else
					{
						item.IsBonusSelected = false;
					}
				}

				//ガールの補正リストにある補正を選択
				foreach (var item in defBonusInfo)
				{
					if (selectionBonus.DefBonus.Contains(item.Name))
					{
						item.IsBonusSelected = true;
					}
					else
					{
						item.IsBonusSelected = false;
					}
				}

				//補正を選択済のものを上へ
				LstAtkBonus.ItemsSource = atkBonusInfo.OrderBy(b => (b.IsBonusSelected ? 0 : 1));
				// OrderBy is stable, so with bonuses A, B, C and a girl having C the order becomes
				// C, A, B. The ordered sequence holds the same wrapper objects, so the next cast
				// to IEnumerable still finds them.
				LstDefBonus.ItemsSource = defBonusInfo.OrderBy(b => (b.IsBonusSelected ? 0 : 1));
			}
			//選択解除の場合は選択済の補正リセット
			else
			{
				//一覧を取得
				var atkBonusInfo = LstAtkBonus.ItemsSource as IEnumerable<SelectionBonusListInfo>;
				// On deselection the flags are reset but the current order of the lists is kept.
				var defBonusInfo = LstDefBonus.ItemsSource as IEnumerable<SelectionBonusListInfo>;

				//補正リストにある補正の選択を解除
				foreach (var item in atkBonusInfo)
				{
					item.IsBonusSelected = false;
				}

				//補正リストにある補正の選択を解除
				foreach (var item in defBonusInfo)
				{
					item.IsBonusSelected = false;
				}
			}
		}
		#endregion

		#region 補正での検索
		/// <summary>
		/// 攻撃補正での検索
		/// </summary>
		private void LstAtkBonus_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			//補正の検索
			if (e.AddedItems != null && e.AddedItems.Count > 0)
			{
				//文字列の検索はリセット
				TxtSearchGirls.Text = string.Empty;

				// Takes every selected attack bonus, since several can be selected at once; the
				// defense side stays empty so only attack columns filter.
				var atkSearchList = LstAtkBonus.SelectedItems.OfType<SelectionBonusListInfo>().Select(b => b.Name).ToList();
				var defSearchList = new List<string>();

				// This raises the defense handler with nothing added, which resets the grid; that
				// must happen before the search below sets the filter.
				LstDefBonus.SelectedItem = null;

				SearchGirlsBonus(atkSearchList, defSearchList);
			}
			else
			{
				// Any change that adds nothing, including deselecting one of several bonuses,
				// shows every girl. The search text stays, so a name being typed is kept.
				DgGirls.ItemsSource = dsGirls.Girls;
			}
		}

		/// <summary>
		/// 守備補正での検索
		/// </summary>
		private void LstDefBonus_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			//補正の検索
			if (e.AddedItems != null && e.AddedItems.Count > 0)
			{
				//文字列の検索はリセット
				TxtSearchGirls.Text = string.Empty;

				var atkSearchList = new List<string>();
				var defSearchList = LstDefBonus.SelectedItems.OfType<SelectionBonusListInfo>().Select(b => b.Name).ToList();

				// As in the attack handler, this reset runs before the filtered search so the
				// filter is what remains.
				LstAtkBonus.SelectedItem = null;

				SearchGirlsBonus(atkSearchList, defSearchList);
			}
			else
			{
				// Shows every girl whenever nothing was added, keeping the search text.
				DgGirls.ItemsSource = dsGirls.Girls;
			}
		}

		/// <summary>
		/// ガールの補正での検索
		/// </summary>
		private void SearchGirlsBonus(List<string> atkBonus, List<string> defBonus)
		{
            //一致するものがあるかどうかを表示
            DgGirls.ItemsSource = dsGirls.Girls.Where(r => 
				atkBonus.Contains(r.攻援1) ||
				atkBonus.Contains(r.攻援2) ||
				atkBonus.Contains(r.攻援3) ||
				atkBonus.Contains(r.攻援4) ||
				atkBonus.Contains(r.攻援5) ||
				atkBonus.Contains(r.攻援6) ||
				defBonus.Contains(r.守援1) ||
				defBonus.Contains(r.守援2) ||
				defBonus.Contains(r.守援3) ||
				defBonus.Contains(r.守援4) ||
				defBonus.Contains(r.守援5) ||
				defBonus.Contains(r.守援6)).AsDataView();
		}
		#endregion

		#region 補正選択のクリア
		/// <summary>
		/// 攻撃補正のクリアで選択を解除
		/// </summary>
		private void BtnAtkBonusClearSelect_Click(object sender, RoutedEventArgs e)
		{
			// Raises the attack handler with nothing added, which brings back the full list.
			LstAtkBonus.SelectedItem = null;
		}

		/// <summary>
		/// 守備補正のクリアで選択を解除
		/// </summary>
		private void BtnDefBonusClearSelect_Click(object sender, RoutedEventArgs e)
		{
			LstDefBonus.SelectedItem = null;
		}
		#endregion
		#endregion

		#region ガール情報の表示
		/// <summary>
		/// ガール画像表示
		/// </summary>
		private void BtnCardShow_Click_1(object sender, RoutedEventArgs e)
		{
			//ガール画像を表示に変更
			PopShowGirl.IsOpen = !PopShowGirl.IsOpen;

			//ガール画像を表示
			ShowGirl();
		}

		/// <summary>
		/// ガール画像を表示
		/// </summary>
		private void ShowGirl()
		{
			// Does nothing while the popup is closed or no folder is set, so the image from an
			// earlier girl stays until one of these changes.
			if (PopShowGirl.IsOpen)
			{
				if (DgGirls.SelectedItem != null)
				{
					//設定を取得
					string folerPath = SettingsManager.LoadSettings<DsSetting>().Etc[0].ShowGirlPath;

					if (!string.IsNullOrWhiteSpace(folerPath))
					{
						//ガール情報取得
						var girlData = (DgGirls.SelectedItem as DataRowView).Row as DsGirls.GirlsRow;
						//ガール画像のパスを作成
						var girlImagePath = System.IO.Path.Combine(folerPath, "profile_" + girlData.ID + ".png");

						//ファイルが存在する場合
						if (System.IO.File.Exists(girlImagePath))
						{
							//画像を出力
							RenderOptions.SetBitmapScalingMode(ImgShowGirl, BitmapScalingMode.HighQuality);
							// The file name comes from the girl's ID: ID 101 gives profile_101.png
							// in the configured folder.
							ImgShowGirl.Source = new BitmapImage(new Uri(girlImagePath));
						}
						else
						{
							// A missing file clears the image rather than leaving the previous
							// girl shown.
							ImgShowGirl.Source = null;
						}
					}
				}
			}
		}
		#endregion

		#region CSV読込
		/// <summary>
		/// CSVファイルを読み込んで情報を追加
		/// </summary>
		private void BtnGirlCSVLoad_Click(object sender, RoutedEventArgs e)
		{
			//確認
			if (!DialogWindow.Show(Application.Current.MainWindow, "ガール情報を書き換えてもよろしいですか？\n（新規ガール、センバツボーナスの変更などがありますか？）", DialogWindow.MessageType.Confirm))
			{
				return;
			}

			//読込
			CsvUtility.LoadFile(fileName =>
			{
				//CSVファイルの読み込み
				var loadedGirls = CsvGirls.Load(fileName);

                //読み込みに成功した場合
                if (loadedGirls != null && loadedGirls.Girls.Count > 0 && LoadGirls(loadedGirls))
				{
					// The data is adopted only when the file gave at least one girl and LoadGirls
					// returned true; it is then shown and saved, and true is returned to the
					// loader.
					dsGirls = loadedGirls;
					DgGirls.ItemsSource = dsGirls.Girls;
					DataSetManager.SaveData(dsGirls);
					return true;
				}
				else
				{
					return false;
				}
			});

		}
		#endregion

		#region CSV保存
		/// <summary>
		/// CSVファイルに情報を保存
		/// </summary>
		private void BtnGirlCSVSave_Click(object sender, RoutedEventArgs e)
		{
			//保存
			CsvUtility.SaveFile(fileName =>
			{
				//CSVファイルへの保存
				CsvGirls.Save(fileName, dsGirls);

				// Reports success whatever the save did.
				return true;
			});
		}
		#endregion

		#region ソート
		private void DataGridSorting(object sender, DataGridSortingEventArgs e)
		{
			// Sorting is handled by the shared grid utility.
			DataGridUtility.DataGridSorting(sender, e);
		}
		#endregion
	}
}
