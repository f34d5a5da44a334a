/*
 * Manages named sets of up to three petit-girl IDs and names. Each set is a row of a settings
 * dataset that SettingsManager saves to petitSettings.xml. The dataset is static and loaded lazily
 * by Initialize, so all instances share it and each instance only tracks its own current row. The
 * constructor, GetPetitSetId(int) and GetPetitSetList call Initialize first. Each change saves the
 * whole dataset at once, and filled slots in a row stay packed toward slot 1, with empty strings
 * in unused slots.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Controls;

namespace GirlFriendDeck
{
    internal class PetitSetManager
    {
        /// <summary>
        /// 装備設定情報
        /// </summary>
        private static DataSets.DsPetitSetting setting;

        /// <summary>
        /// The static constructor runs before the first static or instance use, so the file name is
        /// registered before any load or save of this dataset type.
        /// </summary>
        static PetitSetManager()
        {
            SettingsManager.SetFileName(typeof(DataSets.DsPetitSetting), "petitSettings.xml");
        }

        public PetitSetManager()
        {
            Initialize();

            // Initialize adds a row when loading finds none, and DeletePetitSetInfo refuses to
            // remove the last one, so First has a row to return. The set with the lowest Index
            // becomes current.
            _currentSet = setting.PetitSet.OrderBy(r => r.Index).First();
        }

        public static List<string> GetPetitSetId(int index)
        {
            Initialize();

            return GetPetitId(GetPetitSetRow(index));
        }

        public static EnumerableRowCollection<DataSets.DsPetitSetting.PetitSetRow> GetPetitSetList()
        {
            Initialize();

            return setting.PetitSet.AsEnumerable();
        }

        public List<string> ChangePetitSet(int index)
        {
            _currentSet = GetPetitSetRow(index);

            return GetPetitId(_currentSet);
        }

        public static void DeletePetitGirl(string id)
        {
            // The ID is removed from every set, not only the current one, and then the dataset is
            // saved once.
            foreach (DataSets.DsPetitSetting.PetitSetRow row in setting.PetitSet)
            {
                RemovePetitGirl(row, id);
            }

            SettingsManager.SaveSettings(setting);
        }

        public List<string> GetPetitSetId()
        {
            return GetPetitId(_currentSet);
        }

        public bool AddPetitGirl(string id, string name)
        {
            // Takes the first empty slot from 1 to 3; since removal shifts later slots up, that is
            // the slot after the last filled one. For example, A, empty, empty puts the new ID in
            // slot 2. When all three slots are full it returns false and saves nothing, and it
            // does not check for duplicate IDs.
            for (int i = 1; i <= 3; i++)
            {
                // An as-string cast turns DBNull into null, so unset slots and empty-string slots
                // both count as empty.
                if (string.IsNullOrEmpty(_currentSet["PetitGirl" + i] as string))
                {
                    _currentSet["PetitGirl" + i] = id;
                    _currentSet["PetitGirlName" + i] = name;
                    SettingsManager.SaveSettings(setting);
                    return true;
                }
            }

            return false;
        }

        public void RemovePetitGirl(string id)
        {
            RemovePetitGirl(_currentSet, id);
            SettingsManager.SaveSettings(setting);
        }

        public DataSets.DsPetitSetting.PetitSetRow AddPetitSetInfo()
        {
            var newRow = setting.PetitSet.NewPetitSetRow();
            // The new Index is one above the current maximum, so gaps left by deletions are not
            // reused. For example, indexes 1 and 3 give 4, and the name becomes お気にぷち4.
            newRow.Index = setting.PetitSet.Max(r => r.Index) + 1;
            newRow.Name = "お気にぷち" + newRow.Index;
            newRow.PetitGirl1 = string.Empty;
            newRow.PetitGirlName1 = string.Empty;
            newRow.PetitGirl2 = string.Empty;
            newRow.PetitGirlName2 = string.Empty;
            newRow.PetitGirl3 = string.Empty;
            newRow.PetitGirlName3 = string.Empty;

            setting.PetitSet.AddPetitSetRow(newRow);
            SettingsManager.SaveSettings(setting);

            _currentSet = newRow;

            return newRow;
        }

        public bool DeletePetitSetInfo(int index)
        {
            // The last remaining set cannot be deleted, and the method returns false.
            if (setting.PetitSet.Count == 1)
            {
                return false;
            }

            // An Index that matches no row gives null, and the method returns false without
            // saving.
            var delRow = GetPetitSetRow(index);
            if (delRow != null)
            {
                setting.PetitSet.RemovePetitSetRow(delRow);
                SettingsManager.SaveSettings(setting);

                // A deleted current set is replaced by the set with the lowest Index, as at start.
                if (delRow == _currentSet)
                {
                    _currentSet = setting.PetitSet.OrderBy(r => r.Index).First();
                }

                return true;
            }

            return false;
        }

        public void EditPetitSetInfo(Action<DataSets.DsPetitSetting.PetitSetRow> edit)
        {
            // The caller changes the current row through the delegate, and the save that follows
            // stores whatever it changed.
            edit(_currentSet);
            SettingsManager.SaveSettings(setting);
        }

        private static void Initialize()
        {
            // The dataset loads once per process, and later calls reuse the static instance.
            if (setting == null)
            {
                if (SettingsManager.Exists<DataSets.DsPetitSetting>())
                {
                    setting = SettingsManager.LoadSettings<DataSets.DsPetitSetting>();

                    // A loaded file with no sets is migrated: up to three Favorite rows fill slots
                    // 1 to 3 of set 1, then Favorite is cleared and the dataset saved, so this
                    // runs only once. With two Favorite rows, slots 1 and 2 take their ID and 名前
                    // and slot 3 stays empty.
                    if (setting.PetitSet.Count == 0)
                    {
                        var newRow = setting.PetitSet.NewPetitSetRow();
                        newRow.Name = "お気にぷち1";
                        newRow.Index = 1;
                        newRow.PetitGirl1 = setting.Favorite.Count > 0 ? setting.Favorite[0].ID : string.Empty;
                        newRow.PetitGirlName1 = setting.Favorite.Count > 0 ? setting.Favorite[0].名前 : string.Empty;
                        newRow.PetitGirl2 = setting.Favorite.Count > 1 ? setting.Favorite[1].ID : string.Empty;
                        newRow.PetitGirlName2 = setting.Favorite.Count > 1 ? setting.Favorite[1].名前 : string.Empty;
                        newRow.PetitGirl3 = setting.Favorite.Count > 2 ? setting.Favorite[2].ID : string.Empty;
                        newRow.PetitGirlName3 = setting.Favorite.Count > 2 ? setting.Favorite[2].名前 : string.Empty;

                        setting.PetitSet.AddPetitSetRow(newRow);
                        setting.Favorite.Clear();
                        SettingsManager.SaveSettings(setting);
                    }
                }
                else
                {
                    setting = new DataSets.DsPetitSetting();
                    // With no file present, a fresh dataset gets one empty set with Index 1, and
                    // saving it creates the file.
                    setting.PetitSet.AddPetitSetRow("お気にぷち1", 1, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                    SettingsManager.SaveSettings(setting);
                }
            }
        }

        private static void RemovePetitGirl(DataSets.DsPetitSetting.PetitSetRow row, string id)
        {
            for (int i = 1; i <= 3; i++)
            {
                // A match shifts every later slot down one place and clears slot 3. For example,
                // removing A from A, B, C leaves B, C, empty.
                if (row["PetitGirl" + i] as string == id)
                {
                    for (int j = i; j < 3; j++)
                    {
                        row["PetitGirl" + j] = row["PetitGirl" + (j + 1)];
                        row["PetitGirlName" + j] = row["PetitGirlName" + (j + 1)];
                    }
                    row["PetitGirl3"] = string.Empty;
                    row["PetitGirlName3"] = string.Empty;
                }
            }
        }

        private static DataSets.DsPetitSetting.PetitSetRow GetPetitSetRow(int index)
        {
            // Matches on the Index column, not on row position, and returns null when no row has
            // that Index.
            return setting.PetitSet.FirstOrDefault(r => r.Index == index);
        }

        private static List<string> GetPetitId(DataSets.DsPetitSetting.PetitSetRow setRow)
        {
            var result = new List<string>();

            for (int i = 1; i <= 3; i++)
            {
                // DBNull becomes null here, so unset slots are skipped along with empty ones.
                string id = setRow["PetitGirl" + i] as string;

                if (!string.IsNullOrEmpty(id))
                {
                    result.Add(id);
                }
            }

            return result;
        }

        public DataSets.DsPetitSetting.PetitSetRow CurrentPetitSet
        {
            get
            {
                return _currentSet;
            }
        }

        /// <summary>
        /// This is the row that the instance methods read and edit. The constructor,
        /// ChangePetitSet, AddPetitSetInfo and DeletePetitSetInfo set it.
        /// </summary>
        DataSets.DsPetitSetting.PetitSetRow _currentSet;
    }
}
