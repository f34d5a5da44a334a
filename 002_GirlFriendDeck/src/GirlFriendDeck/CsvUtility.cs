using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using MessageBox = System.Windows.MessageBox;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;

namespace GirlFriendDeck
{

    /// <summary>
    /// girlsのデータセットhelper
    /// </summary>
    internal static class CsvGirls
    {
        /// <summary>
        /// Columns are looked up by header name, so their order in the file may vary. A missing
        /// string column throws, which drops that row. A missing or unparseable int column becomes
        /// 0.
        /// </summary>
        public static DataSets.DsGirls Load(string fileName)
        {
            return CsvUtility.Load<DataSets.DsGirls, DataSets.DsGirls.GirlsRow>(fileName, (row, values) =>
            {
                // あとから追加したりするのでCSVのカラム名を厳密に指定
                row.ID = values.Value<int>("ID");
                row.名前 = values["名前"];
                row.なまえ = values["なまえ"];
                row.Name = values["Name"];
                row.姓 = values["姓"];
                row.名 = values["名"];
                row.属性 = values["属性"];
                row.攻援1 = values["攻援1"];
                row.攻援2 = values["攻援2"];
                row.攻援3 = values["攻援3"];
                row.攻援4 = values["攻援4"];
                row.攻援5 = values["攻援5"];
                row.攻援6 = values["攻援6"];
                row.守援1 = values["守援1"];
                row.守援2 = values["守援2"];
                row.守援3 = values["守援3"];
                row.守援4 = values["守援4"];
                row.守援5 = values["守援5"];
                row.守援6 = values["守援6"];
                row.学年 = values["学年"];
                row.誕生日 = values["誕生日"];
                row.身長 = values.Value<int>("身長");
                row.体重 = values.Value<int>("体重");
                row.B = values.Value<int>("B");
                row.W = values.Value<int>("W");
                row.H = values.Value<int>("H");
                row.部活 = values["部活"];
                row.部室 = values["部室"];
                row.CV = values["CV"];

                return true;
            });
        }

        public static void Save(string fileName, DataSets.DsGirls dsGirls)
        {
            CsvUtility.Save(fileName, dsGirls, new List<string>()
            {
                "ID","名前","なまえ","Name","姓","名","属性",
                "攻援1","攻援2","攻援3","攻援4","攻援5","攻援6",
                "守援1","守援2","守援3","守援4","守援5","守援6",
                "学年","誕生日","身長","体重","B","W","H","部活","部室","CV"
            });
        }
    }

    /// <summary>
    /// petitCardsのデータセットhelper
    /// </summary>
    internal static class CsvPetitGirls
    {
        public static DataSets.DsPetitGirls Load(string fileName)
        {
            return CsvUtility.Load<DataSets.DsPetitGirls, DataSets.DsPetitGirls.PetitGirlsRow>(fileName, (row, values) =>
            {
                // あとから追加したりするのでCSVのカラム名を厳密に指定
                row.ID = values.Value<int>("ID");
                row.名前 = values["名前"];
                // The attribute is first taken from the girls list. If 種別 is itself an attribute
                // name, it overrides that value.
                if (GirlFriendDeckCommon.GirlsList.ContainsKey(row.名前))
                {
                    row.属性 = GirlFriendDeckCommon.GirlsList[row.名前].属性;
                }
                row.種別 = values["種別"];
                if (GirlFriendCommon.Status.AttrList.ContainsKey(row.種別))
                {
                    row.属性 = row.種別;
                }
                row.レア = values["レア"];
                row.センバツボーナス = values["センバツボーナス"];
                row.ボーナス1 = values["ボーナス1"];
                row.ボーナス2 = values["ボーナス2"];
                row.ボーナス3 = values["ボーナス3"];
                row.ボーナス4 = values["ボーナス4"];
                row.ボーナス5 = values["ボーナス5"];
                row.ボーナス6 = values["ボーナス6"];

                return true;
            });
        }

        public static void Save(string fileName, DataSets.DsPetitGirls dsCards)
        {
            CsvUtility.Save(fileName, dsCards, new List<string>()
            {
                "ID","名前","種別","レア",
                "センバツボーナス","ボーナス1","ボーナス2","ボーナス3","ボーナス4","ボーナス5","ボーナス6"
            });
        }
    }

    /// <summary>
    /// CSV入出力ヘルパー
    /// </summary>
    class CsvUtility
    {
        public enum CSVOutput
        {
            UTF8,
            SJIS,
        }

        public static CSVOutput CsvOutput { get; set; }

        private static Encoding GetOutputEncoding()
        {
            switch (CsvOutput)
            {
                case CSVOutput.UTF8: return Encoding.UTF8;
                // Shift_JIS is available by name on .NET Framework without registering a provider.
                case CSVOutput.SJIS: return Encoding.GetEncoding("Shift_JIS");
                default: break;
            }
            return Encoding.UTF8;
        }


        public static void LoadFile(Func<string, bool> loadAction)
        {
            var dialog = new OpenFileDialog();
            dialog.Filter= "CSV(*.csv;*.txt)|*.csv;*.txt";
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (loadAction(dialog.FileName))
                {
                    DialogWindow.Show(Application.Current.MainWindow, "CSV読み込み完了", DialogWindow.MessageType.Infomation);
                }
                else
                {
                    DialogWindow.Show(Application.Current.MainWindow, "CSV読み込みエラー", DialogWindow.MessageType.Error);
                }
            }
        }

        public static void SaveFile(Func<string, bool> saveAction)
        {
            var dialog = new SaveFileDialog();
            dialog.AddExtension = true;
            dialog.DefaultExt = "csv";
            dialog.Filter = "CSV|*.csv";
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (saveAction(dialog.FileName))
                {
                    DialogWindow.Show(Application.Current.MainWindow, "CSV書き込み完了", DialogWindow.MessageType.Infomation);
                }
                else
                {
                    DialogWindow.Show(Application.Current.MainWindow, "CSV書き込みエラー", DialogWindow.MessageType.Error);
                }
            }
        }

        /// <summary>
        /// csv値ヘルパー
        /// </summary>
        public sealed class Values
        {
            private Dictionary<string, int> csvColumn;

            private string[] cells;

            private string lowLine;

            public Values(Dictionary<string, int> csvColumn, string line)
            {
                this.lowLine = line;
                // This is a plain split on commas. A quoted value that contains a comma shifts
                // every later cell.
                this.cells = line.Split(',');
                this.csvColumn = csvColumn;
            }

            public T Value<T>(string key) where T : new ()
            {
                try
                {
                    if (!csvColumn.ContainsKey(key))
                    {
                        return default(T);
                    }
                    // Surrounding quotes are stripped before conversion. A missing column gives
                    // default(T). A bad value or a short row gives new T(), which is 0 for int.
                    return (T)Convert.ChangeType(cells[csvColumn[key]].Trim('"'), typeof(T));
                }
                catch (Exception)
                {
                    return new T();
                }
            }

            public string this[string key]
            {
                get
                {
                    // Unlike Value, this throws for a missing column or a row with too few cells.
                    return cells[csvColumn[key]].Trim('"');
                }
            }

            public bool ContainsKey(string key)
            {
                return csvColumn.ContainsKey(key);
            }

            public string Line
            {
                get
                {
                    return lowLine;
                }
            }
        }

        /// <summary>
        /// CSVファイルを読み込む
        /// </summary>
        /// <typeparam name="T">データセットの型</typeparam>
        /// <typeparam name="S">dataRowの型</typeparam>
        /// <param name="fileName">ファイル名</param>
        /// <param name="action">読み込んで任意の処理をする処理.trueで行データを追加する</param>
        public static T Load<T, S>(string fileName, Func<S, Values, bool> action) where T : DataSet, new ()
            where S : DataRow
        {
            try
            {
                var lines = File.ReadAllLines(fileName);
                // The encoding is guessed by requiring "名前" in the header: UTF-8 first, then
                // Shift_JIS, then UTF-16. If none of these match, the last read is used anyway.
                if (lines.Length > 0 && !lines[0].Contains("名前"))
                {
                    lines = File.ReadAllLines(fileName, Encoding.GetEncoding("Shift_JIS"));
                }
                if (lines.Length > 0 && !lines[0].Contains("名前"))
                {
                    lines = File.ReadAllLines(fileName, Encoding.Unicode);
                }
                var ds = new T();
                var column = new Dictionary<string, int>();

                int i = 0;
                foreach (var line in lines)
                {
                    if (i == 0)
                    {
                        // １行目
                        var split = line.Split(',');
                        for (int j = 0; j < split.Length; j++)
                        {
                            // A duplicate header name throws here, and the whole load then returns
                            // null.
                            column.Add(split[j].Trim('"'), j);
                        }
                    }
                    else
                    {
                        // The table name is the row type's name minus its last three characters.
                        // For example, "GirlsRow" gives "Girls".
                        var dataRow = ds.Tables[typeof(S).Name.Remove(typeof(S).Name.Length - 3)].NewRow();
                        var csv = new Values(column, line);
                        // A row whose delegate throws is skipped. The continue also skips i++, but
                        // i is only compared with 0, so this has no effect.
                        try
                        {
                            // delegateで読み込み処理を任せる
                            if (action(dataRow as S, csv))
                            {
                                ds.Tables[0].Rows.Add(dataRow);
                            }
                        }
                        catch
                        {
                            // だめでした
                            continue;
                        }
                    }

                    i++;
                }

                return ds;
            }
            catch
            {
                // だめでした
                return default(T);
            }
        }

        /// <summary>
        /// CSVファイルを保存する.最初の行はcolumnsでheader作成
        /// </summary>
        public static void Save(string fileName, DataSet dsData, List<string> columns)
        {
            // FileMode.Create truncates an existing file. Unlike Load, exceptions here reach the
            // caller.
            using (var fileStream = File.Open(fileName, FileMode.Create))
            {
                // Encoding.UTF8 writes a byte order mark at the start of the file.
                using (var writer = new StreamWriter(fileStream, GetOutputEncoding()))
                {
                    StringBuilder sbc = new StringBuilder();
                    columns.ForEach(c =>
                    {
                        sbc.Append('"');
                        sbc.Append(c);
                        sbc.Append('"'); sbc.Append(',');
                    });
                    // This drops the trailing comma. An empty columns list would make Length
                    // negative and throw.
                    sbc.Length -= 1;
                    writer.WriteLine(sbc.ToString());

                    foreach (DataRow row in dsData.Tables[0].Rows)
                    {
                        StringBuilder sb = new StringBuilder();
                        columns.ForEach(c =>
                        {
                            sb.Append('"');
                            // Values are written without escaping quotes inside them. DBNull is
                            // written as an empty string.
                            sb.Append(row[c]);
                            sb.Append('"'); sb.Append(',');
                        });
                        sb.Length -= 1;
                        writer.WriteLine(sb.ToString());
                    }
                }
            }
        }

    }
}
