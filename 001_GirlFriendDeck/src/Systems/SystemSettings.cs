using GirlFriendCommon;
using GirlFriendDeck.DataSets;
using System;
using System.Collections.Generic;

namespace GirlFriendDeck.Systems
{
	using Systems = GirlFriendDeck; // CalcCommon lives in GirlFriendDeck

	internal static class SystemSettings
	{
		// システム設定のバージョン
		private const string VersionSystemSetting = "20150710_1";

		// システム設定のロード
		public static void Load()
		{
			// システム設定が無いときは作る
			if( SettingsManager.Exists<DsSystemSetting>() ) {
				var dsSystemSetting = SettingsManager.LoadSettings<DsSystemSetting>();

				// バージョンが違っていたら作り直し
				if( dsSystemSetting.System.Count == 0 || dsSystemSetting.System[0].Version != VersionSystemSetting ) {
					CreateSystemSetting();
					return;
				}
				LoadSystemBonus( dsSystemSetting );
				return;
			}

			CreateSystemSetting();
			return;
		}

		// システムボーナスのロード
		private static void LoadSystemBonus( DsSystemSetting dsSystemSetting )
		{
			// Bonus[0] and センバツ[0] are read without a check; only the System table's row count is
			// checked before this method runs.
			var BonusRow = dsSystemSetting.Bonus[0];
			Systems.CalcCommon.SameAttributeBonus = BonusRow.同属性;
			Systems.CalcCommon.ClubSameBonus = BonusRow.部室;
			Systems.CalcCommon.ClubItemBonus = BonusRow.備品;
			Systems.CalcCommon.ClubLeaderBonus = BonusRow.部長;
			Systems.CalcCommon.ClubSubLeaderBonus = BonusRow.副部長;
			Systems.CalcCommon.ClubAtkBonus = BonusRow.攻援隊長;
			Systems.CalcCommon.ClubDefBonus = BonusRow.守援隊長;

			foreach( var reShousinRow in dsSystemSetting.声援 ) {
				// 設定値を読み込んで存在チェック
				GirlFriendDeckCommon.Skills.TryGetValue( reShousinRow.名前, out var skillInfo );
				// ある
				if( skillInfo != null ) {
					skillInfo.Power = reShousinRow.Power;
					skillInfo.OwnPower = reShousinRow.自Power;
					skillInfo.SamePower = reShousinRow.同Power;
					skillInfo.AllPower = reShousinRow.全属Power;
					skillInfo.MultiPower = reShousinRow.複属Power;
					skillInfo.IsAttack = reShousinRow.攻援;
					skillInfo.IsDefense = reShousinRow.守援;
					skillInfo.IsDown = reShousinRow.DOWN;
				}
				// 新規だったので追加
				else {
					GirlFriendDeckCommon.Skills.Add( reShousinRow.名前, new SkillInfo() {
						Name = reShousinRow.名前,
						IsAttack = reShousinRow.攻援,
						IsDefense = reShousinRow.守援,
						IsDown = reShousinRow.DOWN,
						OwnPower = reShousinRow.自Power,
						SamePower = reShousinRow.同Power,
						Power = reShousinRow.Power,
						AllPower = reShousinRow.全属Power,
						MultiPower = reShousinRow.複属Power
					} );
				}
			}

			var SenbatuRow = dsSystemSetting.センバツ[0];
			var list = new List<int>();
			for( int i = 0; i < 5; i++ ) {
				list.Add( Convert.ToInt32( SenbatuRow["Lv" + ( i + 1 ).ToString()] ) );
			}
			for( int i = 5; i < 10; i++ ) {
				// Only levels 1 to 5 come from settings. Levels 6 to 10 are fixed at 3 + i*5,
				// which gives 28, 33, 38, 43 and 48.
				list.Add( 3 + ( i ) * 5);
			}
			Systems.CalcCommon.SelectBonus = list;
		}

		// システム設定の作成
		private static void CreateSystemSetting()
		{
			var dsSystemSetting = new DsSystemSetting();
			var Bonus = dsSystemSetting.Bonus.NewBonusRow();
			Bonus.同属性 = Systems.CalcCommon.SameAttributeBonus;
			Bonus.部室 = Systems.CalcCommon.ClubSameBonus;
			Bonus.備品 = Systems.CalcCommon.ClubItemBonus;
			Bonus.部長 = Systems.CalcCommon.ClubLeaderBonus;
			Bonus.副部長 = Systems.CalcCommon.ClubSubLeaderBonus;
			Bonus.攻援隊長 = Systems.CalcCommon.ClubAtkBonus;
			Bonus.守援隊長 = Systems.CalcCommon.ClubDefBonus;
			dsSystemSetting.Bonus.AddBonusRow( Bonus );

			foreach( var skillInfo in GirlFriendDeckCommon.Skills.Values ) {
				var reShousin = dsSystemSetting.声援.New声援Row();
				reShousin.名前 = skillInfo.Name;
				reShousin.攻援 = skillInfo.IsAttack;
				reShousin.守援 = skillInfo.IsDefense;
				reShousin.DOWN = skillInfo.IsDown;
				reShousin.Power = skillInfo.Power;
				reShousin.自Power = skillInfo.OwnPower;
				reShousin.同Power = skillInfo.SamePower;
				reShousin.全属Power = skillInfo.AllPower;
				reShousin.複属Power = skillInfo.MultiPower;
				dsSystemSetting.声援.Add声援Row( reShousin );
			}

			var Senbatu = dsSystemSetting.センバツ.NewセンバツRow();
			for( int i = 0; i < 5; i++ ) {
				// Only the first five SelectBonus entries are saved; this matches the loader,
				// which rebuilds the rest.
				Senbatu["Lv" + (i + 1).ToString()] = Systems.CalcCommon.SelectBonus[i];
			}
			dsSystemSetting.センバツ.AddセンバツRow( Senbatu );

			// The version is written last, together with the rest, so a later Load can tell the
			// file is current.
			dsSystemSetting.System.AddSystemRow( VersionSystemSetting );

			SettingsManager.SaveSettings( dsSystemSetting );
		}
	}
}
