/*
 * Holds the main window's working state and prepares the window at startup: the calculation type,
 * the card and deck data sets, and per-calculation deck numbers and bonus panel states (each of
 * the four types starts at deck 1, and only ハンターズ starts with its bonus panel closed). The
 * constructor binds data and settings types to XML file names before anything is checked or
 * loaded. It then loads the settings, fills missing values, migrates column settings, saves once
 * if needed, maps tabs to background images and applies the saved window geometry.
 */
using GirlFriendDeck.Controls;
using GirlFriendDeck.DataSets;
using System.Windows;
using System.Windows.Controls;
using System;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Windows.Interop;
using System.Media;

namespace GirlFriendDeck
{
	/// <summary>
	/// MainWindow.xaml の相互作用ロジック
	/// </summary>
	public partial class MainWindow : GFMainWindow
	{
		private const string VersionCards = "20150711_1";

		// 計算タイプ
		private CalcType calcType;

		// イベント状態
		private bool isEvent;
		// 攻援かどうか
		private bool IsAttack()
		{
			return GirlFriendDeckCommon.Utility.IsAttack(calcType);
		}
		// 再計算するかどうか
		private bool isReCalc = true;
		
		// カードリストのデータセット
		private DsCards dsCards;
		// 表示用データセット
		private DsDispCard dsDispCard = new DsDispCard();
		// デッキ用データセット
		private DsDeckCard dsDeckCard = new DsDeckCard();
		// メインデッキ用データセット
		private DsSelectCard dsMainSelect = new DsSelectCard();
		// サブデッキ用データセット
		private DsSelectCard dsSubSelect = new DsSelectCard();
		// マイぷちガールズのデータセット
		private DsMyPetitGirls dsMyPetitGirls;

		// 現在のコスト
		private int currentCost;
		// 現在のパワー
		private int currentPower;
		// 現在の基本攻撃
		private int currentBasePower;

		// カード最大数
		private int cardMax;
		// 最大コスト
		private int costMax;

		// デッキマネージャ
		private DeckManager deckManager = DeckManager.Current;
		
		// 計算ごとの追加デッキ番号
		private Dictionary<CalcType, int> editCalcNumber = new Dictionary<CalcType, int>() 
		{{CalcType.攻援, 1}, {CalcType.守援, 1}, {CalcType.レイド, 1}, {CalcType.ハンターズ, 1}};
		// デッキボーナス欄状態
		private Dictionary<CalcType, bool> openDeckBonusInfo = new Dictionary<CalcType, bool>()
		{{CalcType.攻援, true}, {CalcType.守援, true}, {CalcType.レイド, true}, {CalcType.ハンターズ, false}};
		
		// 編集中のデッキ名
		private string currentEditID = string.Empty;

		// ぷちボーナス計算
		private PetitCalc currentPetitCalc = PetitCalc.CurrentPetitCalc;

		// 現在のぷちボーナスタブ
		private int currentPetitIndex = 1;

		// 現在のデッキ スキル計算
		private DeckCalc currentDeckCalc = new DeckCalc();
		// マイガールズ用データカラムマネージャ
		private DataGridColumnManager dataGridColumnManager = DataGridColumnManager.Current;
		
		// コストバーのWidth
		private const int CostBarWidth = 90;

		// デッキ画面の背景
		private Dictionary<MainWindowTab, Image> imageList;

		// 自動計算
		private object autoCalc;

		public MainWindow()
		{
			// Runs first so that named elements such as ImgBackgroundDeck exist before imageList
			// is built below.
			InitializeComponent();
			// OriginalSource is the element that actually took focus, so a TextBox nested anywhere
			// in the window gets its whole text selected. Focus on any other element is ignored.
			this.GotKeyboardFocus += ((s, e) =>
			{
				var txt = e.OriginalSource as TextBox;
				if (txt != null)
				{
					txt.SelectAll();
				}
			});

			// ファイル名紐付
			DataSetManager.SetFileName(new Dictionary<Type, string>()
			{
				{typeof(DsPetitGirls), "petitGirls.xml"},
				{typeof(DsMyPetitGirls), "myPetitGirls.xml"}
			});
			// 設定ファイル名を紐付け
			SettingsManager.SetFileName(new Dictionary<Type, string>()
			{
				{ typeof(DsPetitSetting), "petitSettings.xml" }, 
				{ typeof(DsSetting), "settings.xml" }, 
				{ typeof(DsSystemSetting), "system_settings.xml"}, 
				{ typeof(DsBonusInfo), "bonusInfo.xml" }, 
				{ typeof(DsColumnSetting), "columnSetting.xml"}
			});

			// 設定ファイルがない場合は作成
			if (!SettingsManager.Exists<DsSetting>())
			{
				// Called only when no DsSetting file exists yet.
				CreateSettings();
			}

			// 設定ファイル読み込み
			var setting = SettingsManager.LoadSettings<DsSetting>();

			// 以降、設定必須のためそろえる
			var reSave = false;
			// 背景画像リストでストレッチ未設定のものに既定値を設定
			foreach (DsSetting.BackgroundImageRow backgroundImage in setting.BackgroundImage)
			{
				// Only rows with no Stretch value get the "VStretch" default. Rows that already
				// have a value keep it.
				if (backgroundImage.IsStretchNull())
				{
					backgroundImage.Stretch = "VStretch";
					// reSave gathers every change below, so the settings file is written at most
					// once, at the end.
					reSave = true;
				}
			}
			
			// Indexing row 0 needs the Etc table to hold at least one row. The same holds for
			// Card, Window and Bonus below.
			var etc = setting.Etc[0];

			// CSV出力形式
			if (etc.IsCSVOutputNull())
			{
				etc.CSVOutput = CsvUtility.CSVOutput.UTF8.ToString();
				reSave = true;
			}

			var card = setting.Card[0];

			// 最終日時
			if (card.IsDateNull())
			{
				card.Date = string.Empty;
				reSave = true;
			}
			var window = setting.Window[0];

			// 透明表示
			if (window.IsTransparencyNull())
			{
				window.Transparency = false;
				reSave = true;
			}
			var bonus = setting.Bonus[0];

			// レイドマガジンのサブ全消し
			if (bonus.IsRaidSubAllNull() || bonus.RaidSubAll)
			{
				// Unlike the other defaults, this is also reset when it is true, so every start
				// ends with the flag false and triggers a save if it was true.
				bonus.RaidSubAll = false;
				reSave = true;
			}
			// ハンターズマガジンのサブ全消し
			if (bonus.IsHuntersSubAllNull() || bonus.HuntersSubAll)
			{
				bonus.HuntersSubAll = false;
				reSave = true;
			}

			// 設定ファイルにカラム設定が残っていればカラム保存ファイルへ移す
			var dsColumnSetting = SettingsManager.LoadSettings<DsColumnSetting>(
				SettingsManager.GetFileName<DsSetting>());

			// The column data is read from the DsSetting file name. If it holds any rows, they are
			// written to DsColumnSetting's own file and the main settings are saved again.
			if (dsColumnSetting.Column.Count > 0)
			{
				SettingsManager.SaveSettings<DsColumnSetting>(dsColumnSetting);
				reSave = true;
			}

			// The file is written only if a default was filled, a flag was reset or columns were
			// moved.
			if (reSave)
			{
				SettingsManager.SaveSettings<DsSetting>(setting);
			}
			
			imageList = new Dictionary<MainWindowTab, Image>()
			{
				{MainWindowTab.Deck, ImgBackgroundDeck},
				{MainWindowTab.MyCard, ImgBackgroundOwnCard},
				{MainWindowTab.Girls, ImgBackgroundGirls},
				{MainWindowTab.MyPetit, ImgBackgroundMyPetit},
				{MainWindowTab.Petit, ImgBackgroundPetitGirl},
				{MainWindowTab.Indicate, ImgBackgroundCalcPower},
				{MainWindowTab.Settings, ImgBackgroundSettings}
			};
			
			// 設定をウインドウに適用させる
			Height = window.Height;
			// Size and position come from the saved Window row, and transparency is applied after
			// them.
			Width = window.Width;
			Left = window.PosX;
			Top = window.PosY;
			ChangeWindowsTransparency(window.Transparency);
		}
	}
}
