using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using GirlFriendCommon;

namespace GirlFriendDeck
{
    /// <summary>
    /// Mirrors DataSetManager for settings files, but starts empty: every type must be registered
    /// before Exists, Load or Save, or the lookup throws.
    /// </summary>
    static class SettingsManager
    {
        static Dictionary<Type, String> settingFile = new Dictionary<Type, string>();

        public static void SetFileName(Dictionary<Type, String> fileName)
        {
            foreach (KeyValuePair<Type, String> item in fileName)
            {
                SetFileName(item.Key, item.Value);
            }
        }

        public static void SetFileName(Type type, String fileName)
        {
            if (!settingFile.ContainsKey(type))
            {
                settingFile.Add(type, fileName);
            }
        }

        public static Boolean Exists<T>()
        {
            return File.Exists(Utility.GetFilePath(settingFile[typeof(T)]));
        }

        public static String GetFileName<T>()
        {
            return settingFile[typeof(T)];
        }

        public static T LoadSettings<T>() where T : DataSet, new()
        {
            T retData = new T();

            String fileName = settingFile[typeof(T)];
            retData.ReadXml(Utility.GetFilePath(fileName));

            return retData;
        }

        /// <summary>
        /// Reads from an explicit file name instead of the registered one, so the type does not
        /// need to be registered.
        /// </summary>
        public static T LoadSettings<T>(String fileName) where T : DataSet, new()
        {
            T retData = new T();
            retData.ReadXml(Utility.GetFilePath(fileName));
            return retData;
        }

        public static void SaveSettings<T>(T dsSetting) where T : DataSet, new()
        {
            String fileName = settingFile[typeof(T)];
            dsSetting.WriteXml(Utility.GetFilePath(fileName));
        }

        public static void SaveSettings<T>(Action<T> action) where T : DataSet, new()
        {
            T dsSetting = new T();
            String fileName = settingFile[typeof(T)];
            dsSetting.ReadXml(Utility.GetFilePath(fileName));

            action(dsSetting);

            dsSetting.WriteXml(Utility.GetFilePath(fileName));
        }

        /// <summary>
        /// Writes back only when the action returns true, so a false return leaves the file as it
        /// was.
        /// </summary>
        public static void SaveSettings<T>(Func<T, Boolean> action) where T : DataSet, new()
        {
            T dsSettings = new T();
            String fileName = settingFile[typeof(T)];
            dsSettings.ReadXml(Utility.GetFilePath(fileName));

            if (action(dsSettings))
            {
                dsSettings.WriteXml(Utility.GetFilePath(fileName));
            }
        }
    }
}
