/*
 * Moves the petit-girl dataset to and from a CSV file, leaving file handling to CsvUtility. Load
 * fills each row from named columns, turning PetitGirlID into an int and the six bonus values into
 * doubles. Save writes the same nine columns.
 */
using GirlFriendDeck.DataSets;
using System.Collections.Generic;

namespace GirlFriendDeck
{
    /// <summary>
    /// 私のぷちガールファイルのCSV読み込みクラス
    /// </summary>
    internal static class CsvMyPetitGirls
    {
        /// <summary>
        /// CSVを読み込む
        /// </summary>
        /// <param name="fileName">読み込むCSVのFQPN</param>
        /// <returns>CSVから取得したぷちガールのデータ セット</returns>
        public static DsMyPetitGirls Load(string fileName)
        {
            // The callback always returns true, so no row is filtered or checked here.
            return CsvUtility.Load<DsMyPetitGirls, DsMyPetitGirls.PetitGirlsRow>(fileName, (row, values) =>
            {
                row.ID = values["ID"];
                // Value<T> converts the named column's text to the requested type; the plain
                // indexer on the lines around it keeps the text as a string.
                row.PetitGirlID = values.Value<int>("PetitGirlID");
                row.名前 = values["名前"];
                row.ボーナス値1 = values.Value<double>("ボーナス値1");
                row.ボーナス値2 = values.Value<double>("ボーナス値2");
                row.ボーナス値3 = values.Value<double>("ボーナス値3");
                row.ボーナス値4 = values.Value<double>("ボーナス値4");
                row.ボーナス値5 = values.Value<double>("ボーナス値5");
                row.ボーナス値6 = values.Value<double>("ボーナス値6");

                return true;
            });
        }

        /// <summary>
        /// CSVファイルのセーブ
        /// </summary>
        /// <param name="fileName">保存先ファイル名</param>
        /// <param name="dsMyPetitGirls">保存対象のデータセット</param>
        public static void Save(string fileName, DsMyPetitGirls dsMyPetitGirls)
        {
            // This list names the same nine columns that Load reads, so a saved file can be read
            // back. A column added to one side must also be added to the other.
            CsvUtility.Save(fileName, dsMyPetitGirls, new List<string>
                {
                    "ID"
                    , "PetitGirlID"
                    , "名前"
                    , "ボーナス値1"
                    , "ボーナス値2"
                    , "ボーナス値3"
                    , "ボーナス値4"
                    , "ボーナス値5"
                    , "ボーナス値6"
                });
        }
    }
}
