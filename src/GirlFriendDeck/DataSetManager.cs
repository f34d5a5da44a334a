/*
 * Maps DataSet subclasses to XML file names, and reads or writes those DataSets at paths resolved
 * by Utility.GetFilePath. Two types are registered up front, and SetFileName can add more but
 * never replaces an existing mapping. Every lookup indexes the dictionary by typeof(T), so a type
 * that was never registered throws KeyNotFoundException before any file is touched. The Action
 * overload of SaveData loads the file, lets the caller edit that fresh DataSet, then writes it
 * back to the same path.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

using GirlFriendCommon;

namespace GirlFriendDeck
{
    /// <summary>
    /// データセットXMLファイル管理クラス
    /// </summary>
    static class DataSetManager
    {
        /// <summary>
        /// ファイル名
        /// </summary>
        static Dictionary<Type, string> xmlFile = new Dictionary<Type, string>
        {
            {typeof(GirlFriendDeck.DataSets.DsCards) , "cards.xml"},
            {typeof(GirlFriendDeck.DataSets.DsGirls) , "Girls.xml"},
        };

        /// <summary>
        /// ファイル名群を設定する
        /// </summary>
        /// <param name="fileName"></param>
        public static void SetFileName(Dictionary<Type, string> fileName)
        {
            foreach (var file in fileName)
            {
                // Existing keys win: a second registration for the same type, including the two
                // built-in ones, is silently ignored, so call order decides the file name.
                if (!xmlFile.ContainsKey(file.Key))
                {
                    xmlFile.Add(file.Key, file.Value);
                }
            }
        }

        /// <summary>
        /// ファイル名を取得する
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static string FileName<T>()
        {
            // Returns the bare registered name; Exists, LoadData and SaveData pass it through
            // Utility.GetFilePath before touching the disk.
            return xmlFile[typeof(T)];
        }

        /// <summary>
        /// 指定したファイルが存在するかどうかを検査する
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static bool Exists<T>()
        {
            return File.Exists(Utility.GetFilePath(xmlFile[typeof(T)]));
        }

        /// <summary>
        /// 指定したファイルXMLファイルを読み込んで新しいDataSetを返す
        /// </summary>
        public static T LoadData<T>() where T : DataSet, new()
        {
            // 新しいDataSetを作成する
            T dsData = new T();
            // 新しいファイルから読み込む
            string fileName = xmlFile[typeof(T)];
            // ReadXml fills the newly created empty DataSet; if the file is absent ReadXml throws,
            // so callers can check Exists<T>() first.
            dsData.ReadXml(Utility.GetFilePath(fileName));
            return dsData;
        }

        /// <summary>
        /// 指定したファイルにDataSetを保存する
        /// </summary>
        public static void SaveData<T>(T dsData) where T : DataSet, new()
        {
            // 保存先ファイルを指定して保存する
            string fileName = xmlFile[typeof(T)];
            // WriteXml replaces the whole file with the current contents of dsData.
            dsData.WriteXml(Utility.GetFilePath(fileName));
        }


        /// <summary>
        /// 指定したファイルを変更する
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="action"></param>
        public static void SaveData<T>(Action<T> action) where T : DataSet, new()
        {
            T dsData = new T();
            // 新しいファイルから読み込む
            var fileName = xmlFile[typeof(T)];
            // Read, modify, write: the callback edits a freshly loaded copy, and if it throws,
            // WriteXml is never reached and the file stays as it was.
            dsData.ReadXml(Utility.GetFilePath(fileName));
            action(dsData);
            dsData.WriteXml(Utility.GetFilePath(fileName));
        }
    }
}
