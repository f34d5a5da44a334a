using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

using GirlFriendCommon;
using static GirlFriendDeck.GirlFriendDeckCommon;
using static GirlFriendDeck.DeckCalc;

using GirlFriendDeck.DataSets;
using GirlFriendDeck.Controls;
using GirlFriendDeck.Systems;
using System.Windows.Media.Imaging;
using GirlFriendDeck.Utilities;
using System.Windows.Threading;
using GirlFriendDeck.Statistics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.IO;

namespace GirlFriendDeck
{
	/// <summary>
	/// MainWindow.xaml の相互作用ロジック
	/// </summary>
	public partial class MainWindow : GFMainWindow
	{
		#region イベント

		private void Window_Loaded_1( object sender, RoutedEventArgs e )
		{
			isEvent = false;
			isReCalc = false;
			// コンボボックスの初期化
			InitComboBox();
			// 設定の読み込み
			var ds = SettingsManager.LoadSettings<DsSetting>();
			var setting = ds.User[ 0 ];
			CalcCommon.Attribute = setting.Attribute;
			CalcCommon.Club = setting.Club;
			CalcCommon.Role = setting.Role;
			CalcCommon.HasRocker = setting.HasRocker;
			CalcCommon.HasWhiteBoard = setting.HasWhiteBoard;
			CalcCommon.HasTv = setting.HasTV;
			CalcCommon.AtkCost = setting.AtkCost;
			CalcCommon.DefCost = setting.DefCost;
			// 最愛・デートの読み込み
			CalcCommon.FavoriteID = ds.Card[ 0 ].Favorite;
			CalcCommon.DateID = ds.Card[ 0 ].Date;
			if( ds.Bonus[ 0 ].UseBirthday ) {
				CalcCommon.Birthday = DateTime.Today.ToString( "M月d日" );
			}
			costMax = setting.AtkCost;
			CalcCommon.AppendSub = setting.Sub;
			CalcCommon.SubMax = GirlFriendDeckCommon.Utility.GetSubMax( setting.Lv.ToString(), setting.Sub );
			LblSubMax.Content = "/" + CalcCommon.SubMax;

			CalcCommon.IsRaidSubAll = ds.Bonus[ 0 ].RaidSubAll;
			CalcCommon.IsHuntersSubAll = ds.Bonus[ 0 ].HuntersSubAll;
			// CSV出力形式
			CsvUtility.CsvOutput = (CsvUtility.CSVOutput)Enum.Parse( typeof( CsvUtility.CSVOutput ), ds.Etc[ 0 ].CSVOutput );
			isEvent = true;
			PetitBonusCalc.InitPetitBonusList();

			// 所持カード更新用の所属・声優情報の取得
			GirlFriendDeckCommon.InitSkill();
			// システム設定の読み込み
			SystemSettings.Load();

			// 技コンボボックスの設定
			CmbCardGirlSkill.DisplayMemberPath = "Name";
			CmbCardGirlSkill.SelectedValuePath = "Name";
			CmbCardGirlSkill.ItemsSource = GirlFriendDeckCommon.Skills.Values;

			// RaidBoss名リストの作成
			var raidBossList = new Dictionary<RaidBoss, string>();
			raidBossList.Add( RaidBoss.Normal, "通常" );
			raidBossList.Add( RaidBoss.Sweet, "Sweet" );
			raidBossList.Add( RaidBoss.Cool, "Cool" );
			raidBossList.Add( RaidBoss.Pop, "Pop" );
			raidBossList.Add( RaidBoss.House, "悪館" );
			// RaidBoss名コンボボックスの設定
			CmbRaidBossType.DisplayMemberPath = "Value";
			CmbRaidBossType.SelectedValuePath = "Key";
			CmbRaidBossType.ItemsSource = raidBossList;
			CmbRaidBossType.SelectedIndex = 0;

			// ポップアップ属性リストの作成
			var attrList = new Dictionary<string, string>();
			attrList.Add( string.Empty, string.Empty );
			foreach( var atr in Status.AttrList ) {
				attrList.Add( atr.Key, atr.Value );
			}
			// ポップアップ属性コンボボックス
				// デッキ探しポップアップ
			CmbPopSearchDeckAttr.SelectedValuePath = "Key";
			CmbPopSearchDeckAttr.DisplayMemberPath = "Value";
			CmbPopSearchDeckAttr.ItemsSource = attrList;
			CmbPopSearchDeckAttr.SelectedIndex = 0;
				// カード情報ポップアップ
			CmbPopSearchOwnCardAttr.SelectedValuePath = "Key";
			CmbPopSearchOwnCardAttr.DisplayMemberPath = "Value";
			CmbPopSearchOwnCardAttr.ItemsSource = attrList;
			CmbPopSearchOwnCardAttr.SelectedIndex = 0;

			var clubList = new Dictionary<string, string>();
			clubList.Add( string.Empty, string.Empty );
			foreach( var club in Status.ClubList ) {
				if( club != "なし" ) {
					clubList.Add( club, club );
				}
			}
			CmbPopSearchDeckClub.SelectedValuePath = "Key";
			CmbPopSearchDeckClub.DisplayMemberPath = "Value";
			CmbPopSearchDeckClub.ItemsSource = clubList;
			CmbPopSearchDeckClub.SelectedIndex = 0;
			CmbPopSearchOwnCardClub.SelectedValuePath = "Key";
			CmbPopSearchOwnCardClub.DisplayMemberPath = "Value";
			CmbPopSearchOwnCardClub.ItemsSource = clubList;
			CmbPopSearchOwnCardClub.SelectedIndex = 0;

			var gradeList = new Dictionary<string, string>();
			gradeList.Add( string.Empty, string.Empty );
			foreach( var grade in Status.GradeList ) {
				gradeList.Add( grade, grade );
			}
			CmbPopSearchDeckGrade.SelectedValuePath = "Key";
			CmbPopSearchDeckGrade.DisplayMemberPath = "Value";
			CmbPopSearchDeckGrade.ItemsSource = gradeList;
			CmbPopSearchDeckGrade.SelectedIndex = 0;

			if( DataSetManager.Exists<DsGirls>() ) {
				var girls = DataSetManager.LoadData<DsGirls>();
				if( girls.Girls.Count == 0 ) {
					DialogWindow.Show( this, "Girls.xml読み込みエラー\n最新版のGirls.xmlに更新してください。", DialogWindow.MessageType.Error );
					Close();
					return;
				}
				// デッキ構築用にデータベースタブを改造する
				LoadGirls( girls );

			}
			else {
				DialogWindow.Show( this, "Girls.xml読み込みエラー\n最新版のGirls.xmlに更新してください。", DialogWindow.MessageType.Error );
				Close();
				return;
			}


			if( DataSetManager.Exists<DsPetitGirls>() ) {
				var petitGirls = DataSetManager.LoadData<DsPetitGirls>();
				if( petitGirls.PetitGirls.Count == 0 ) {
					DialogWindow.Show( this, "petitgirls.xml読み込みエラー\n最新版のpetitgirls.xmlに更新してください。", DialogWindow.MessageType.Error );
					Close();
					return;
				}
				LoadPetitGirls( petitGirls );
			}
			else {
				DialogWindow.Show( this, "petitgirls.xml読み込みエラー\n最新版のpetitgirls.xmlに更新してください。", DialogWindow.MessageType.Error );
				Close();
				return;
			}


			SetSelectionBonusInfo();

			if( DataSetManager.Exists<DsCards>() ) {

				dsCards = DataSetManager.LoadData<DsCards>();
				ConvertCards( dsCards );

				// 所持カードからカード情報の構築
				ReadCards();
			}
			else {
				dsCards = new DsCards();
			}


			if( DataSetManager.Exists<DsMyPetitGirls>() ) {
				// スキーマ名の置換を行う
				var content = File.ReadAllText( GirlFriendCommon.Utility.GetFilePath( DataSetManager.FileName<DsMyPetitGirls>() ) );
				if( content.Contains( "DsGirls.xsd" ) ) {
					content = content.Replace( "DsGirls.xsd", "DsMyPetitGirls.xsd" );
					File.WriteAllText( GirlFriendCommon.Utility.GetFilePath( DataSetManager.FileName<DsMyPetitGirls>() ), content );
				}

				dsMyPetitGirls = DataSetManager.LoadData<DsMyPetitGirls>();
				ReadPetitGirls( dsMyPetitGirls );
			}
			else {
				dsMyPetitGirls = new DsMyPetitGirls();
			}

			CommonData.MyPetitGirls = dsMyPetitGirls;
			ReadPetitSetting();

			DgCards.ItemsSource = dsDispCard.DispCard.OrderBy( r => r.表示順 ).AsDataView();
			DgDeckCards.ItemsSource = dsDeckCard.DeckCard.OrderBy( r => r.表示順 ).AsDataView();
			DgDeckMain.ItemsSource = dsMainSelect.Card;
			DgDeckSub.ItemsSource = dsSubSelect.Card.OrderBy( r => r.No ).AsDataView();

			isEvent = false;
			CmbFaveGirl.ItemsSource = dsDispCard.DispCard.OrderBy( r => r.表示順 ).AsDataView();
			CmbFaveGirl.DisplayMemberPath = "名前";
			CmbFaveGirl.SelectedValuePath = "ID";
			CmbFaveGirl.SelectedValue = CalcCommon.FavoriteID;
			CmbDateGirl.ItemsSource = dsDispCard.DispCard.OrderBy( r => r.表示順 ).AsDataView();
			CmbDateGirl.DisplayMemberPath = "名前";
			CmbDateGirl.SelectedValuePath = "ID";
			CmbDateGirl.SelectedValue = CalcCommon.DateID;
			isEvent = true;

			var deckInfo = DeckManager.GetDeckInfoAll();
			foreach( var type in Enum.GetValues( typeof( CalcType ) ) ) {
				var firstDeck = deckInfo.FirstOrDefault( r => r.Type == type.ToString() && r.DisplayIndex == 1 );
				if( firstDeck != null ) {
					editCalcNumber[ (CalcType)type ] = firstDeck.Number;
				}
			}

			deckManager.ChangeCalcType( CalcType.攻援.ToString() );
			CreateDeckDisplayIndex();
			CmbDeck.DisplayMemberPath = "Name";
			CmbDeck.SelectedValuePath = "Number";
			CmbDeck.ItemsSource = deckManager.GetDeckInfoList().AsDataView();
			CmbDeck.SelectedIndex = 0;
			LblOwnGirlsCount.Content = dsCards.Cards.Rows.Count;

			// 列情報の設定ファイルが未作成の場合は初期化(補完で作るようになったので不要だけど保険で残しておく)
			if( !SettingsManager.Exists<DsColumnSetting>() ) {
				SettingsManager.SaveSettings<DsColumnSetting>( new DsColumnSetting() );
			}

			var gridInfo = new Dictionary<DataGrid, DataGridColumnManager.GridInfo>();
			gridInfo.Add( DgCards, new DataGridColumnManager.GridInfo() {
				DataSet = dsDispCard, Grid = DgCards, Title = "所持カード", GridType = DataGridColumnManager.GridType.Common
			} );
			gridInfo.Add( DgDeckCards, new DataGridColumnManager.GridInfo() {
				DataSet = dsDeckCard, Grid = DgDeckCards, Title = "選抜選択", GridType = DataGridColumnManager.GridType.Variable
			} );
			gridInfo.Add( DgDeckMain, new DataGridColumnManager.GridInfo() {
				DataSet = dsMainSelect, Grid = DgDeckMain, Title = "主選抜", GridType = DataGridColumnManager.GridType.Variable
			} );
			gridInfo.Add( DgDeckSub, new DataGridColumnManager.GridInfo() {
				DataSet = dsSubSelect, Grid = DgDeckSub, Title = "副選抜", GridType = DataGridColumnManager.GridType.Variable
			} );
			dataGridColumnManager.DataGridColumnChanged += dataGridColumnManager_DataGridColumnChanged;
			dataGridColumnManager.SetDataGridInfo( gridInfo );
			if( ds.Etc[0].EditColumn ) {
				dataGridColumnManager.UseEditColumn = true;
			}
			else {
				dataGridColumnManager.ChangeType( calcType );
			}

			// 選抜ボーナス情報の初期化
			SelectionBonusManager.InitializeAtkSelectionBonusInfo();
			SelectionBonusManager.InitializeAtkSelectionBonusInfo( dsCards );
			SelectionBonusManager.InitializeAtkSelectionBonusInfo( dsMyPetitGirls );
			SelectionBonusManager.InitializeDefSelectionBonusInfo();
			SelectionBonusManager.InitializeDefSelectionBonusInfo( dsCards );
			SelectionBonusManager.InitializeDefSelectionBonusInfo( dsMyPetitGirls );

			isReCalc = true;

			int deckNumber = (int)CmbDeck.SelectedValue;
			LoadDeckNumber( CalcType.攻援, deckNumber );

			LblMainInfo.Content = dsMainSelect.Card.Count.ToString();
			SetSubInfo( dsSubSelect.Card.Count );
			ReCalcPetit();
			ClearCardInput();

			SldTop.ValueChanged += SldTop_ValueChanged;

			// グラフ用データの作成
			CreateDispGraphData();

			// 背景イメージの表示
			TBtnSelectAllDeck.IsChecked = true;

			LoadBackgroundImage( ds );
		}

		/// <summary>
		/// ペチJSONファイル作成
		/// </summary>
		/// <param name="dsPetitGirls"></param>
		private static void CreatePetitGirlsJSON( DsPetitGirls dsPetitGirls ) {
			var builder = new StringBuilder();
			foreach( var row in dsPetitGirls.PetitGirls ) {
				builder.Append( $"{row.ID} :{{ 名前:\"{row.名前}\",種別:\"{row.種別}\",属性:\"{row.属性}\",レア:\"{row.レア}\",センバツ:\"{row.センバツボーナス}\"," );
				builder.Append( "ボーナス:[" );
				bool appendBonous = false;
				for( int i = 1; i < 7; ++i ) {
					string bonus = row[ "ボーナス" + i.ToString() ] as string;
					if( bonus != "-" && !string.IsNullOrWhiteSpace( bonus ) ) {
						builder.Append( $"\"{bonus}\"," );
						appendBonous = true;
					}
				}
				if( appendBonous ) {
					--builder.Length;		// 最後のコンマを削る
				}
				builder.Append( "]},\n" );
			}
			File.WriteAllText( GirlFriendCommon.Utility.GetFilePath( "petitgirls.json" ), builder.ToString() );
		}
		/// <summary>
		/// girlsJSONファイル作成
		/// </summary>
		/// <param name="dsGirls"></param>
		private static void CreateGirlsJSON( DsGirls dsGirls ) {
			var builder = new StringBuilder();
			foreach( var row in dsGirls.Girls ) {
				builder.Append( $"\"{row.名前}\":{{ 名前:\"{row.名前}\", 名:\"{row.名}\",属性:\"{row.属性}\",学年:\"{row.学年}\",誕生日:\"{row.誕生日}\",部室:\"{row.部室}\"," );
				builder.Append( "攻センバツ:[" );
				bool appendBonous = false;
				for( int i = 1; i < 7; ++i ) {
					string bonus = row[ "攻援" + i.ToString() ] as string;
					if( bonus != "-" ) {
						builder.Append( $"\"{bonus}\"," );
						appendBonous = true;
					}
				}
				if( appendBonous ) {
					--builder.Length;       // 最後のコンマを削る
				}
				builder.Append( "]," );
				builder.Append( "守センバツ:[" );
				appendBonous = false;
				for( int i = 1; i < 7; ++i ) {
					string bonus = row[ "守援" + i.ToString() ] as string;
					if( bonus != "-" ) {
						builder.Append( $"\"{bonus}\"," );
						appendBonous = true;
					}
				}
				if( appendBonous ) {
					--builder.Length;       // 最後のコンマを削る
				}
				builder.Append( "]},\n" );
			}
			File.WriteAllText( GirlFriendCommon.Utility.GetFilePath( "girls.json" ), builder.ToString() );
		}


		/// <summary>
		/// ツールチップ用グラフデータの作成
		/// </summary>
		private void CreateDispGraphData() {
			var dispRowData = new GraphRowData<DsDispCard.DispCardRow>();
			dispRowData.AddCondition( "Sweet", r => r.Sweet_可, r => 1.0 );
			dispRowData.AddCondition( "Cool", r => r.Cool_可, r => 1.0 );
			dispRowData.AddCondition( "Pop", r => r.Pop_可, r => 1.0 );
			dispRowData.SetOrder( r => r.表示順, GraphSortOrder.Descending );
			dispRowData.SetDataView( dsDispCard.DispCard.AsDataView() );
			GrphAttr.ShowXaxis = true;
			GrphAttr.SetData( dispRowData, GraphValue.Count );
			GrphAttrTotal.SetData( dispRowData );

			dispRowData = new GraphRowData<DsDispCard.DispCardRow>();
			dispRowData.AddCondition( "3年", r => r.学年 == Status.GRADE_3, r => 1.0 );
			dispRowData.AddCondition( "2年", r => r.学年 == Status.GRADE_2, r => 1.0 );
			dispRowData.AddCondition( "1年", r => r.学年 == Status.GRADE_1, r => 1.0 );
			dispRowData.AddCondition( "その他", r => r.学年 != Status.GRADE_1 && r.学年 != Status.GRADE_2 && r.学年 != Status.GRADE_3, r => 1.0 );
			dispRowData.SetOrder( r => r.表示順, GraphSortOrder.Descending );
			dispRowData.SetDataView( dsDispCard.DispCard.AsDataView() );
			GrphGrade.ShowXaxis = true;
			GrphGrade.SetData( dispRowData, GraphValue.Count );
			GrphGradeTotal.SetData( dispRowData );

			var dispGroupData = new GraphGroupData<DsDispCard.DispCardRow>();
			dispGroupData.SetCondition( r => r.部活, r => 1.0 );
			dispGroupData.SetOrder( r => r.表示順, GraphSortOrder.Descending );
			dispGroupData.SetDataView( dsDispCard.DispCard.AsDataView() );
			GrphClub.ShowXaxis = true;
			GrphClub.SetData( dispGroupData, GraphValue.Count );
			GrphClubTotal.SetData( dispGroupData );
		}

		private void SldTop_ValueChanged( object sender, RoutedPropertyChangedEventArgs<double> e ) {
			// RepeatButtonの生成タイミングを取ることが出来ないので苦渋の変更イベントハンドラで対応
			var slider = sender as Slider;
			if( slider != null ) {
				double value = Math.Round( (slider.Value - slider.Minimum) / slider.SmallChange ) * slider.SmallChange;
				if( slider.Value - slider.Minimum != value ) {
					slider.Value = slider.Minimum + value;
				}
			}
		}

		// GrabGridのインスタンスはMainWindow.xamlでのみ生成されるので、ここで定義することに
		private void dataGridColumnManager_DataGridColumnChanged( object sender, DataGridColumnManager.DataGridColumnChangedArgs e ) {
			if( e.Target == DgCards ) {
				// 選抜使用可を列を書き換える
				SetDeckUse();
			}
		}

		/// <summary>
		/// 背景イメージのロード
		/// </summary>
		/// <param name="dsSetting"></param>
		private void LoadBackgroundImage( DsSetting dsSetting ) {
			bool isDataRemove = false;
			foreach( var row in dsSetting.BackgroundImage ) {
				if( !string.IsNullOrEmpty( row.Image ) ) {
					int index = row.Index;
					string fileName = row.Image;
					string stretch = row.Stretch;
					if( System.IO.File.Exists( fileName ) ) {
						this.Dispatcher.BeginInvoke( new Action( () => {
							SetBackgroundImage( index, new BitmapImage( new Uri( fileName ) ), stretch );
						} ), DispatcherPriority.Background, null );
					}
					else {
						row.Image = string.Empty;
						isDataRemove = true;
					}
				}
			}
			// ファイルが存在しない場合は空文字でオーバーライトする
			if( isDataRemove ) {
				SettingsManager.SaveSettings( dsSetting );
			}
		}


		/// <summary>
		/// プチ関連コンボボックス
		/// </summary>
		private void ReadPetitSetting() {
			isEvent = false;
			CmbMenuPetit.SelectedValuePath = "Index";
			CmbMenuPetit.DisplayMemberPath = "Name";
			CmbMenuPetit.ItemsSource = PetitSetManager.GetPetitSetList().AsDataView();
			CmbDeckPetitSet.SelectedValuePath = "Index";
			CmbDeckPetitSet.DisplayMemberPath = "Name";
			CmbDeckPetitSet.ItemsSource = PetitSetManager.GetPetitSetList().AsDataView();
			isEvent = true;
			CmbDeckPetitSet.SelectedIndex = 0;
		}

		/// <summary>
		/// 設定ファイルの作成
		/// </summary>
		private void CreateSettings() {
			var setting = new DsSetting();
			var userSetting = setting.User.NewUserRow();
			userSetting.Lv = 1;
			userSetting.Role = "なし";
			userSetting.Club = "なし";
			userSetting.AtkCost = 20;
			userSetting.DefCost = 20;
			userSetting.Attribute = "Sweet";
			userSetting.Sub = 0;
			setting.User.AddUserRow( userSetting );
			var windowSetting = setting.Window.NewWindowRow();
			windowSetting.PosX = Left;
			windowSetting.PosY = Top;
			windowSetting.Height = Height;
			windowSetting.Width = Width;
			setting.Window.AddWindowRow( windowSetting );
			var etcSetting = setting.Etc.NewEtcRow();
			etcSetting.EditColumn = true;
			etcSetting.ShowGirlPath = string.Empty;
			etcSetting.CSVOutput = CsvUtility.CSVOutput.UTF8.ToString();
			setting.Etc.AddEtcRow( etcSetting );
			var cardSetting = setting.Card.NewCardRow();
			cardSetting.Favorite = string.Empty;
			setting.Card.AddCardRow( cardSetting );
			var bonusSetting = setting.Bonus.NewBonusRow();
			bonusSetting.UseBirthday = false;
			setting.Bonus.AddBonusRow( bonusSetting );
			SettingsManager.SaveSettings<DsSetting>( setting );
		}
		#endregion

		#region メソッド

		/// <summary>
		/// コンボボックスの初期化
		/// </summary>
		private void InitComboBox() {
			// カード情報関連
			CmbCardGirlAttr.SelectedValuePath = "Key";
			CmbCardGirlAttr.DisplayMemberPath = "Value";
			CmbCardGirlAttr.ItemsSource = Status.AttrList;
			// 好感度設定
			var cardFavor = new Dictionary<int, string>() { { 1, "1" }, { 2, "2" }, { 3, "3" }, { 4, "4" }, { 5, "5" }, { 6, "6" }, { 7, "7" }, { 8, "8" }, { 9, "9" }, { 10, "10" }, };
			CmbCardGirlFavor.SelectedValuePath = "Key";
			CmbCardGirlFavor.DisplayMemberPath = "Value";
			CmbCardGirlFavor.ItemsSource = cardFavor;
			// レアリティ設定
			CmbCardGirlRare.SetComboBox<Rare>( SortOrder.Descending );
		}
		#endregion
	}
}
