/*
 * Copies Girls.xml and petitGirls.xml from the test run's base directory into the temporary data
 * folder. It registers the file names for DataSetManager and SettingsManager, then loads the girls
 * and petit girls into GirlFriendDeckCommon's lists. Load calls CopyShipped before any LoadData,
 * so the copied files and registered names are in place first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GirlFriendDeck.DataSets;

namespace GirlFriendDeck.Tests
{
    /// <summary>
    /// Puts the shipped Girls.xml and petitGirls.xml in the data folder and registers the file
    /// names as MainWindow's constructor does.
    /// </summary>
    static class MasterData
    {
        public static void CopyShipped()
        {
            foreach (var file in new[] { "Girls.xml", "petitGirls.xml" })
            {
                // Overwrite is true, so a copy left in the folder by an earlier test is replaced
                // instead of making File.Copy throw an IOException.
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file), Path.Combine(DataFolder.Path, file), true);
            }
            DataSetManager.SetFileName(new Dictionary<Type, string>()
            {
                {typeof(DsPetitGirls), "petitGirls.xml"},
                {typeof(DsMyPetitGirls), "myPetitGirls.xml"}
            });
            SettingsManager.SetFileName(new Dictionary<Type, string>()
            {
                { typeof(DsPetitSetting), "petitSettings.xml" },
                { typeof(DsSetting), "settings.xml" },
                { typeof(DsSystemSetting), "system_settings.xml"},
                { typeof(DsBonusInfo), "bonusInfo.xml" },
                { typeof(DsColumnSetting), "columnSetting.xml"}
            });
        }

        /// <summary>Loads the shipped girls and petit girls into GirlFriendDeckCommon's lists.</summary>
        public static DsGirls Load()
        {
            CopyShipped();
            GirlFriendDeckCommon.InitSkill();
            // The loaded DsGirls is passed to InitGirls and also returned, so
            // OwnedCards.LoadMasterData can give the same set to
            // SelectionBonus.InitGirlSelectionBonus.
            var girls = DataSetManager.LoadData<DsGirls>();
            GirlFriendDeckCommon.InitGirls(girls);
            GirlFriendDeckCommon.InitPetitGirls(DataSetManager.LoadData<DsPetitGirls>());
            return girls;
        }
    }
}
