/*
 * Keeps the bonus values, the 声援 skill table and the first five センバツ levels in step between static
 * state (CalcCommon and GirlFriendDeckCommon.Skills) and a DsSystemSetting stored through
 * SettingsManager. Load copies a stored setting into that static state when one exists and its
 * version row matches. Otherwise CreateSystemSetting writes the current static values out as a new
 * setting. Load therefore expects the static values to be filled in before it runs, because a
 * missing or outdated setting is rebuilt from whatever they hold.
 */
using GirlFriendCommon;
using GirlFriendDeck.DataSets;
using System;
using System.Collections.Generic;

namespace GirlFriendDeck.Systems
{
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
			// Only the first Bonus row is used, matching the single row CreateSystemSetting
			// writes.
			var BonusRow = dsSystemSetting.Bonus[0];
			CalcCommon.SameAttributeBonus = BonusRow.同属性;
			CalcCommon.ClubSameBonus = BonusRow.部室;
			CalcCommon.ClubItemBonus = BonusRow.備品;
			CalcCommon.ClubLeaderBonus = BonusRow.部長;
			CalcCommon.ClubSubLeaderBonus = BonusRow.副部長;
			CalcCommon.ClubAtkBonus = BonusRow.攻援隊長;
			CalcCommon.ClubDefBonus = BonusRow.守援隊長;

			// A stored 声援 row overwrites the in-memory skill with the same 名前, or adds a new skill
			// when the name is unknown. Stored values therefore win, and skills absent from the
			// file are kept as they were.
			foreach( var seienRow in dsSystemSetting.声援 ) {
				// 設定値を読み込んで存在チェック
				GirlFriendDeckCommon.Skills.TryGetValue( seienRow.名前, out var skillInfo );
				// ある
				if( skillInfo != null ) {
					skillInfo.Power = seienRow.Power;
					skillInfo.OwnPower = seienRow.自Power;
					skillInfo.SamePower = seienRow.同Power;
					skillInfo.AllPower = seienRow.全属Power;
					skillInfo.MultiPower = seienRow.複属Power;
					skillInfo.IsAttack = seienRow.攻援;
					skillInfo.IsDefense = seienRow.守援;
					skillInfo.IsDown = seienRow.DOWN;
				}
				// 新規だったので追加
				else {
					GirlFriendDeckCommon.Skills.Add( seienRow.名前, new SkillInfo() {
						Name = seienRow.名前,
						IsAttack = seienRow.攻援,
						IsDefense = seienRow.守援,
						IsDown = seienRow.DOWN,
						OwnPower = seienRow.自Power,
						SamePower = seienRow.同Power,
						Power = seienRow.Power,
						AllPower = seienRow.全属Power,
						MultiPower = seienRow.複属Power
					} );
				}
			}

			var SenbatuRow = dsSystemSetting.センバツ[0];
			var selectBonus = new List<int>();
			// Levels one to five come from columns Lv1 to Lv5. Levels six to ten are computed as 3
			// + i*5, so index 5 gives 28 and index 9 gives 48.
			for( int i = 0; i < 5; i++ ) {
				selectBonus.Add( Convert.ToInt32( SenbatuRow["Lv" + ( i + 1 ).ToString()] ) );
			}
			for( int i = 5; i < 10; i++ ) {
				selectBonus.Add( 3 + ( i ) * 5);
			}
			// The whole list is replaced, so SelectBonus ends with ten entries.
			CalcCommon.SelectBonus = selectBonus;
		}

		// システム設定の作成
		private static void CreateSystemSetting()
		{
			var dsSystemSetting = new DsSystemSetting();
			var Bonus = dsSystemSetting.Bonus.NewBonusRow();
			Bonus.同属性 = CalcCommon.SameAttributeBonus;
			Bonus.部室 = CalcCommon.ClubSameBonus;
			Bonus.備品 = CalcCommon.ClubItemBonus;
			Bonus.部長 = CalcCommon.ClubLeaderBonus;
			Bonus.副部長 = CalcCommon.ClubSubLeaderBonus;
			Bonus.攻援隊長 = CalcCommon.ClubAtkBonus;
			Bonus.守援隊長 = CalcCommon.ClubDefBonus;
			dsSystemSetting.Bonus.AddBonusRow( Bonus );

			// Every in-memory skill becomes one 声援 row, which Load later maps back to the skill by
			// 名前.
			foreach( var skillInfo in GirlFriendDeckCommon.Skills.Values ) {
				var seien = dsSystemSetting.声援.New声援Row();
				seien.名前 = skillInfo.Name;
				seien.攻援 = skillInfo.IsAttack;
				seien.守援 = skillInfo.IsDefense;
				seien.DOWN = skillInfo.IsDown;
				seien.Power = skillInfo.Power;
				seien.自Power = skillInfo.OwnPower;
				seien.同Power = skillInfo.SamePower;
				seien.全属Power = skillInfo.AllPower;
				seien.複属Power = skillInfo.MultiPower;
				dsSystemSetting.声援.Add声援Row( seien );
			}

			var Senbatu = dsSystemSetting.センバツ.NewセンバツRow();
			// Only SelectBonus[0] to [4] are saved, as Lv1 to Lv5; the higher levels are
			// recomputed on each load. SelectBonus must hold at least five entries here.
			for( int i = 0; i < 5; i++ ) {
				Senbatu["Lv" + (i + 1).ToString()] = CalcCommon.SelectBonus[i];
			}
			dsSystemSetting.センバツ.AddセンバツRow( Senbatu );

			// This version row is what Load compares on the next start.
			dsSystemSetting.System.AddSystemRow( VersionSystemSetting );

			SettingsManager.SaveSettings( dsSystemSetting );
		}
	}
}
