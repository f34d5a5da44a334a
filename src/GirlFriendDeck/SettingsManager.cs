/*
 * Keeps the same type-to-file mapping as DataSetManager, but it starts empty, so each settings
 * type must be registered through SetFileName before Exists, GetFileName, LoadSettings or
 * SaveSettings, or the lookup throws KeyNotFoundException. Loading creates a fresh DataSet and
 * fills it from the path resolved by Utility.GetFilePath; the string overload of LoadSettings
 * skips the map entirely. SaveSettings either writes a DataSet the caller already holds, or
 * reloads the file, passes it to a callback and writes it back: always for an Action, only on a
 * true result for a Func.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

using GirlFriendCommon;

namespace GirlFriendDeck
{
    /// <summary>
    /// xmlファイル管理クラス
    /// </summary>
    static class SettingsManager
    {
        /// <summary>
        /// ファイル名
        /// </summary>
        static Dictionary<Type, string> settingFile = new Dictionary<Type, string>();

        /// <summary>
        /// ファイル名群を設定する
        /// </summary>
        /// <param name="fileName"></param>
        public static void SetFileName(Dictionary<Type, string> fileName)
        {
            foreach (var file in fileName)
            {
                // Each pair goes through the single-type overload, so earlier registrations win
                // over later ones.
                SetFileName(file.Key, file.Value);
            }
        }

        /// <summary>
        /// ファイル名を設定する
        /// </summary>
        /// <param name="type"></param>
        /// <param name="fileName"></param>
        public static void SetFileName(Type type, string fileName)
        {
            // A type already registered keeps its first file name; later calls for it do nothing.
            if (!settingFile.ContainsKey(type))
            {
                settingFile.Add(type, fileName);
            }
        }

        /// <summary>
        /// 指定したファイルが存在するかどうかを検査する
        /// </summary>
        public static bool Exists<T>()
        {
            return File.Exists(Utility.GetFilePath(settingFile[typeof(T)]));
        }

        /// <summary>
        /// 指定したファイルの設定ファイルを取得する
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static string GetFileName<T>()
        {
            // Returns the registered name as given, not the path resolved by Utility.GetFilePath.
            return settingFile[typeof(T)];
        }

        /// <summary>
        /// 指定したファイルの設定ファイルを読み込んで新しいDataSetを返す
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static T LoadSettings<T>() where T : DataSet , new()
        {
            var dsSettings = new T();
            var fileName = settingFile[typeof(T)];
            dsSettings.ReadXml(Utility.GetFilePath(fileName));
            return dsSettings;
        }

        /// <summary>
        /// 指定したファイルの設定ファイルを読み込んで新しいDataSetを返す
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static T LoadSettings<T>(string fileName) where T : DataSet, new()
        {
            var dsSettings = new T();
            // The name is resolved by Utility.GetFilePath without consulting the map, so T does
            // not need to be registered.
            dsSettings.ReadXml(Utility.GetFilePath(fileName));
            return dsSettings;
        }

        /// <summary>
        /// 指定したファイルの設定ファイルを保存する
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dsSetting"></param>
        public static void SaveSettings<T>(T dsSetting) where T : DataSet, new()
        {
            string fileName = settingFile[typeof(T)];
            // Replaces the whole file with the contents of dsSetting.
            dsSetting.WriteXml(Utility.GetFilePath(fileName));
        }

        public static void SaveSettings<T>(Action<T> action) where T : DataSet, new()
        {
            var dsSetting = new T();
            var fileName = settingFile[typeof(T)];
            dsSetting.ReadXml(Utility.GetFilePath(fileName));
            // If the callback throws, WriteXml is never reached and the file stays unchanged.
            action(dsSetting);
            dsSetting.WriteXml(Utility.GetFilePath(fileName));
        }

        public static void SaveSettings<T>(Func<T,bool> action) where T : DataSet, new()
        {
            var dsSetting = new T();
            var fileName = settingFile[typeof(T)];
            dsSetting.ReadXml(Utility.GetFilePath(fileName));
            // Returning false throws away the edits made to the freshly loaded copy and leaves the
            // file untouched.
            if (action(dsSetting))
            {
                dsSetting.WriteXml(Utility.GetFilePath(fileName));
            }
        }
    }
}
