using System;
using System.Collections.Generic;
using System.IO;
using System.Data;

using GirlFriendCommon;

namespace GirlFriendDeck
{
    static class DataSetManager
    {
        static Dictionary<Type, String>
            xmlFile = new Dictionary<Type,string>()
                      {
                          {typeof(DataSets.DsCards),   "cards.xml"},
                          {typeof(DataSets.DsGirls),   "Girls.xml"},
                      };

        /// <summary>
        /// Registers only types not yet present, so an existing mapping is never replaced and
        /// calling this again with the same type does nothing.
        /// </summary>
        public static void SetFileName(Dictionary<Type, String> fileName)
        {
            foreach (KeyValuePair<Type, String> item in fileName)
            {
                if (!xmlFile.ContainsKey(item.Key))
                {
                    xmlFile.Add(item.Key, item.Value);
                }
            }
        }

        public static String FileName<T>()
        {
            return xmlFile[typeof(T)];
        }

        public static Boolean Exists<T>()
        {
            return File.Exists(Utility.GetFilePath(xmlFile[typeof(T)]));
        }

        /// <summary>
        /// Throws KeyNotFoundException for an unregistered type; a missing file surfaces as the
        /// exception ReadXml raises.
        /// </summary>
        public static T LoadData<T>() where T : DataSet, new()
        {
            T retData = new T();

            String fileName = xmlFile[typeof(T)];
            retData.ReadXml(Utility.GetFilePath(fileName));

            return retData;
        }

        public static void SaveData<T>(T dsData) where T : DataSet, new()
        {
            String fileName = xmlFile[typeof(T)];
            dsData.WriteXml(Utility.GetFilePath(fileName));
        }

        /// <summary>
        /// Reads the current file, lets the action edit it, then writes it back; the file must
        /// already exist, and an exception in the action leaves it unchanged.
        /// </summary>
        public static void SaveData<T>(Action<T> action) where T : DataSet, new()
        {
            T dsData = new T();
            String fileName = xmlFile[typeof(T)];
            dsData.ReadXml(Utility.GetFilePath(fileName));

            action(dsData);

            dsData.WriteXml(Utility.GetFilePath(fileName));
        }
    }
}
