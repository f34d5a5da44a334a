/*
 * Reads and writes the app's card, girl and petit-girl tables as CSV files. Each of the three
 * static classes pairs a Load, which fills typed dataset rows through a per-row callback, with a
 * Save, which sets the column order to write; both go through CsvUtility. CsvUtility.Load picks
 * the file's encoding by looking for the 名前 column in the header, and it builds one
 * header-to-index map that every row's Values shares. It drops any row whose callback returns
 * false or throws. Card loading matches each name against GirlFriendDeckCommon.GirlsList, so that
 * list must be filled first or every card is rejected. The static CsvOutput setting chooses the
 * encoding that Save writes, and LoadFile and SaveFile wrap these calls in file dialogs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using GirlFriendDeck.DataSets;

namespace GirlFriendDeck
{
    static class CsvCards
    {
        /// <summary>
        /// Returns null when the file can't be read or parsed as a whole, but errList is set in
        /// every case. It gathers both lines with an unmatched name and lines whose callback threw,
        /// and each entry ends in CRLF.
        /// </summary>
        public static DsCards Load(string fileName, out List<string> errList)
        {
            List<string> tmpErrorList = new List<string>();

            var ds = CsvUtility.Load<DsCards, DsCards.CardsRow>(fileName, (row, values) =>
            {
                row.ID = values["ID"];
                row.名前 = values["名前"];
                // Matches against each girl's full name while ignoring case, symbols, kana type
                // and width, so full-width and half-width spellings of one name count as equal;
                // the first match wins.
                var girl = (from r in GirlFriendDeckCommon.GirlsList.Values
                            where string.Compare(r.名前, row.名前, CultureInfo.CurrentCulture,
                                CompareOptions.IgnoreCase | CompareOptions.IgnoreSymbols | CompareOptions.IgnoreKanaType | CompareOptions.IgnoreWidth) == 0
                            select r).FirstOrDefault();

                DsGirls.GirlsRow girlFriends = null;
                if (girl == null)
                {
                    // Only when no full name matches is the name read as a pair joined by a half-
                    // or full-width ampersand. The first part is matched exactly against each
                    // girl's given name (名) and becomes the card's girl; the second part becomes
                    // the partner.
                    if (row.名前.Contains("&") || row.名前.Contains("＆"))
                    {
                        // 二人ガールの場合
                        var name = row.名前.Split(new[] { "&", "＆" }, StringSplitOptions.RemoveEmptyEntries)[0];
                        girl = (from r in GirlFriendDeckCommon.GirlsList.Values
                                where r.名 == name
                                select r).FirstOrDefault();
                        // With only one non-empty part, [1] throws and Load lists the row as an error.
                        var friendsName = row.名前.Split(new[] { "&", "＆" }, StringSplitOptions.RemoveEmptyEntries)[1];
                        // A partner that isn't found leaves girlFriends null, which only leaves
                        // 仲良し empty later; whether the card loads depends on the first part alone.
                        girlFriends = (from r in GirlFriendDeckCommon.GirlsList.Values
                                       where r.名 == friendsName
                                       select r).FirstOrDefault();
                    }
                }

                // ガールが存在していればガール名を正規化
                if (girl != null)
                {
                    // The stored name becomes the girl's full name, so a pair card ends up named
                    // after its first girl.
                    row.名前 = girl.名前;
                }
                // 属性 is optional in the file. Without that column the card takes its girl's
                // attribute, or an empty string when no girl matched.
                if (values.ContainsKey("属性"))
                {
                    row.属性 = values["属性"];
                }
                else
                {
                    row.属性 = girl == null ? string.Empty : girl.属性;
                }
                // These columns are read through the indexer, so a file lacking any of them makes
                // every row throw and go to the error list. The Value<int> reads instead fall back
                // to 0.
                row.種別 = values["種別"];
                row.レア = values["レア"];
                row.Lv = values.Value<int>("Lv");
                row.成長 = values.Value<int>("成長");
                row.進展 = values.Value<int>("進展");
                row.好感度 = values.Value<int>("好感度");
                row.コスト = values.Value<int>("コスト");
                row.攻援 = values.Value<int>("攻援");
                row.守援 = values.Value<int>("守援");
                row.スキル = values["スキル"];
                row.全属性スキル = values.Value<bool>("全属性スキル");

                var skillType = GirlFriendDeckCommon.Skills[row.スキル];

                // Unlike the Value<bool> reads, an empty cell gives false here, but any text
                // Convert.ToBoolean can't parse (such as "1") throws and rejects the row.
                if (values.ContainsKey("自身スキル"))
                {
                    row.自身スキル = string.IsNullOrEmpty(values["自身スキル"]) ? false : Convert.ToBoolean(values["自身スキル"]);
                }
                else
                {
                    row.自身スキル = false;
                }
                if (values.ContainsKey("同ガールスキル"))
                {
                    row.同ガールスキル = string.IsNullOrEmpty(values["同ガールスキル"]) ? false : Convert.ToBoolean(values["同ガールスキル"]);
                }
                else
                {
                    row.同ガールスキル = false;
                }

                // A missing column and an unparsable cell both give false here, because
                // Value<bool> returns default or new bool().
                if (values.ContainsKey("プラス副選抜"))
                {
                    row.プラス副選抜 = values.Value<bool>("プラス副選抜");
                }
                else
                {
                    row.プラス副選抜 = false;
                }

                // Clamps the skill level to at least 1. A missing or unparsable cell gives 0 from
                // Value<int>, which becomes 1, while a level of 3 stays 3.
                var upToMinOne = new Func<int, int>((t) =>
                {
                    return t < 1 ? 1 : t;
                });

                row.スキルLv = upToMinOne(values.Value<int>("スキルLv"));
                row.スキル属性 = values["スキル属性"];
                row.ボーナス有無 = values.Value<bool>("ボーナス有無");
                row.ボーナス = values.Value<int>("ボーナス");
                // Without this column, a card gets the fixed special selection only when its 種別 is
                // exactly the half-width ｷﾗ★ｶﾞｰﾙ. The == comparison is ordinal, so any other
                // spelling gets an empty value.
                if (values.ContainsKey("特殊センバツ"))
                {
                    row.特殊センバツ = values["特殊センバツ"];
                }
                else
                {
                    if (row.種別 == "ｷﾗ★ｶﾞｰﾙ")
                    {
                        row.特殊センバツ = "シャイニング★スプラッシュ";
                    }
                    else
                    {
                        row.特殊センバツ = string.Empty;
                    }
                }
                // Without this column, the partner's full name found from a pair name is used.
                if (values.ContainsKey("仲良し"))
                {
                    row.仲良し = values["仲良し"];
                }
                else
                {
                    if (girlFriends == null)
                    {
                        row.仲良し = string.Empty;
                    }
                    else
                    {
                        row.仲良し = girlFriends.名前;
                    }
                }
                // Without this column, the flag is true exactly when 種別 equals ｽｲｯﾁｶﾞｰﾙ.
                if (values.ContainsKey("スイッチ"))
                {
                    row.スイッチ = values.Value<bool>("スイッチ");
                }
                else
                {
                    if (row.種別 == "ｽｲｯﾁｶﾞｰﾙ")
                    {
                        row.スイッチ = true;
                    }
                    else
                    {
                        row.スイッチ = false;
                    }
                }
                if (values.ContainsKey("スイッチモード"))
                {
                    row.スイッチモード = values.Value<bool>("スイッチモード");
                }
                else
                {
                    row.スイッチモード = false;
                }
                // ダミー and 表示順 fall back to false and 0 when missing, while the three free-text
                // columns and 画像 are required.
                row.ダミー = values.Value<bool>("ダミー");
                row.表示順 = values.Value<int>("表示順");
                row.フリー1 = values["フリー1"];
                row.フリー2 = values["フリー2"];
                row.フリー3 = values["フリー3"];
                row.画像 = values["画像"];

                // 指定したガール名が存在しなければロードしない。
                if (girl != null)
                {
                    return true;
                }
                else
                {
                    // Every column has been filled before this check, so a row with an unmatched
                    // name is fully parsed before it is rejected. It is listed here with its raw
                    // line, and because Load lists nothing on a false return, each such row
                    // appears once.
                    tmpErrorList.Add("【名前不正エラー】：" + values.Line + "\r\n");
                    return false;
                }
            }, tmpErrorList);

            errList = tmpErrorList;
            return ds;
        }

        /// <summary>
        /// Writes only these columns, in this order, from the dataset's first table. Load looks
        /// columns up by header name, so it reads the file back whatever the order.
        /// </summary>
        public static void Save(string fileName, DsCards dsCards)
        {
            var columns = new List<string>(new[] { // デザイナー上の並びに注意
                "ID",
                "名前",
                "属性",
                "種別",
                "レア",
                "進展",
                "好感度",
                "コスト",
                "Lv",
                "成長",
                "攻援",
                "守援",
                "スキル",
                "全属性スキル",
                "自身スキル",
                "同ガールスキル",
                "スキルLv",
                "スキル属性",
                "プラス副選抜",
                "仲良し",
                "ボーナス有無",
                "ボーナス",
                "スイッチ",
                "スイッチモード",
                "特殊センバツ",
                "ダミー",
                "表示順",
                "フリー1",
                "フリー2",
                "フリー3",
                "画像"
            });

            CsvUtility.Save(fileName, dsCards, columns);
        }
    }

    static class CsvGirls
    {
        /// <summary>
        /// Every text column is required. A missing one makes each row throw, and since no error
        /// list is passed, those rows are dropped without any record. The numeric columns fall back
        /// to 0.
        /// </summary>
        public static DsGirls Load(string fileName)
        {
            return CsvUtility.Load<DsGirls, DsGirls.GirlsRow>(fileName, (row, values) =>
            {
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

        public static void Save(string fileName, DsGirls dsGirls)
        {
            var columns = new List<string>(new[] {
                "ID",
                "名前",
                "なまえ",
                "Name",
                "姓",
                "名",
                "属性",
                "攻援1",
                "攻援2",
                "攻援3",
                "攻援4",
                "攻援5",
                "攻援6",
                "守援1",
                "守援2",
                "守援3",
                "守援4",
                "守援5",
                "守援6",
                "学年",
                "誕生日",
                "身長",
                "体重",
                "B",
                "W",
                "H",
                "部活",
                "部室",
                "CV"});
            CsvUtility.Save(fileName, dsGirls, columns);
        }
    }

    static class CsvPetitGirls
    {
        public static DsPetitGirls Load(string fileName)
        {
            return CsvUtility.Load<DsPetitGirls, DsPetitGirls.PetitGirlsRow>(fileName, (row, values) =>
            {
                row.ID = values.Value<int>("ID");
                row.名前 = values["名前"];

                // 属性 starts as the attribute of the girl whose name is a GirlsList key. If 種別 is
                // itself a key of the attribute list, 種別 replaces it, and with neither, this
                // callback leaves 属性 unset.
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

        public static void Save(string fileName, DsPetitGirls dsPetitGirls)
        {
            var columns = new List<string>(new[] {
                "ID",
                "名前",
                "種別",
                "レア",
                "センバツボーナス",
                "ボーナス1",
                "ボーナス2",
                "ボーナス3",
                "ボーナス4",
                "ボーナス5",
                "ボーナス6"
            });

            CsvUtility.Save(fileName, dsPetitGirls, columns);
        }
    }

    class CsvUtility
    {
        public enum CSVOutput
        {
            UTF8,
            SJIS,
        }
        /// <summary>
        /// Chooses the encoding Save writes. Its default is the first enum member, UTF8.
        /// </summary>
        public static CSVOutput CsvOutput { get; set; }

        /// <summary>
        /// Any value outside the two members also gives UTF-8. With Encoding.UTF8, StreamWriter
        /// writes a byte-order mark at the start of the file.
        /// </summary>
        static Encoding GetOutputEncoding()
        {
            switch (CsvOutput)
            {
                case CSVOutput.UTF8:
                    return Encoding.UTF8;
                case CSVOutput.SJIS:
                    return Encoding.GetEncoding("Shift_JIS");

                default:
                    return Encoding.UTF8;
            }
        }

        /// <summary>
        /// Shows an open dialog for .csv or .txt files and passes the chosen path to loadAction,
        /// whose bool picks the success or error message. Cancelling the dialog does nothing.
        /// </summary>
        public static void LoadFile(Func<string, bool> loadAction)
        {
            var openDialog = new OpenFileDialog();
            openDialog.Filter = "CSV(*.csv;*.txt)|*.csv;*.txt";
            if (openDialog.ShowDialog() == DialogResult.OK)
            {
                if (loadAction(openDialog.FileName))
                {
                    DialogWindow.Show(App.Current.MainWindow, "CSV読み込み完了", DialogWindow.MessageType.Infomation);
                }
                else
                {
                    DialogWindow.Show(App.Current.MainWindow, "CSV読み込みエラー", DialogWindow.MessageType.Error);
                }
            }

        }

        /// <summary>
        /// Follows the same flow for saving. AddExtension with DefaultExt appends .csv when the
        /// typed name has no extension.
        /// </summary>
        public static void SaveFile(Func<string, bool> saveAction)
        {
            var saveDialog = new SaveFileDialog();
            saveDialog.AddExtension = true;
            saveDialog.DefaultExt = "csv";
            saveDialog.Filter = "CSV|*.csv";
            if (saveDialog.ShowDialog() == DialogResult.OK)
            {
                if (saveAction(saveDialog.FileName))
                {
                    DialogWindow.Show(App.Current.MainWindow, "CSV書き込み完了", DialogWindow.MessageType.Infomation);
                }
                else
                {
                    DialogWindow.Show(App.Current.MainWindow, "CSV書き込みエラー", DialogWindow.MessageType.Error);
                }
            }
        }

        /// <summary>
        /// Holds one data line split into cells, which are read by header name through the column
        /// map that every row of one Load shares.
        /// </summary>
        public sealed class Values
        {
            Dictionary<string, int> csvColumn;
            string[] cells;

            string lowLine;

            public Values(Dictionary<string, int> csvColumn, string line)
            {
                this.lowLine = line;
                this.cells = SplitCells(line);
                this.csvColumn = csvColumn;
            }

            /// <summary>
            /// Splits the line on the commas outside quotes. A quoted cell loses its quotes and ""
            /// inside it is one quote, as Save writes it; a quote not followed by a comma or the
            /// line's end stays in the value.
            /// </summary>
            static string[] SplitCells(string line)
            {
                var cells = new List<string>();
                var cell = new StringBuilder();
                bool quoted = false;
                for (int i = 0; i < line.Length; i++)
                {
                    char c = line[i];
                    // Example: the line "a""b",c gives the cells a"b and c. The opening quote
                    // starts quoted mode because the cell is empty, the doubled quote adds one
                    // quote and skips its twin, and the quote before the comma ends quoted mode.
                    if (quoted && c == '"')
                    {
                        if (i + 1 < line.Length && line[i + 1] == '"')
                        {
                            cell.Append(c);
                            i++;
                        }
                        else if (i + 1 == line.Length || line[i + 1] == ',')
                        {
                            quoted = false;
                        }
                        else
                        {
                            cell.Append(c);
                        }
                    }
                    else if (!quoted && c == '"' && cell.Length == 0)
                    {
                        // A quote opens quoted mode only at a cell's start, so in ab"c the quote
                        // stays as text.
                        quoted = true;
                    }
                    else if (!quoted && c == ',')
                    {
                        cells.Add(cell.ToString());
                        cell.Clear();
                    }
                    else
                    {
                        cell.Append(c);
                    }
                }
                // The last cell has no comma after it, so it is added after the loop. An empty
                // line gives one empty cell, and a trailing comma gives a final empty cell.
                cells.Add(cell.ToString());
                return cells.ToArray();
            }

            /// <summary>
            /// Serves non-string types: string has no parameterless constructor, so text cells go
            /// through the indexer instead. A missing column gives default(T). A failed conversion,
            /// such as an empty cell, "1" for bool, or a line with fewer cells than the header,
            /// gives new T(), which is 0 for int and false for bool.
            /// </summary>
            public T Value<T>(string key) where T : new()
            {
                try
                {
                    if (!this.csvColumn.ContainsKey(key)) return default(T);
                    return (T)Convert.ChangeType(cells[csvColumn[key]], typeof(T));
                }
                catch (Exception)
                {
                    return new T();
                }
            }

            /// <summary>
            /// Unlike Value, this throws when the header lacks the column or the line has too few
            /// cells, and inside Load's callback that drops the row.
            /// </summary>
            public string this[string key]
            {
                get
                {
                    return cells[csvColumn[key]];
                }
            }

            public bool ContainsKey(string key)
            {
                return csvColumn.ContainsKey(key);
            }

            public string Line
            {
                get { return lowLine; }
            }
        }

        /// <summary>
        /// A row whose callback throws is not loaded; it is listed in errorList when one is given.
        /// </summary>
        public static T Load<T, S>(string fileName, Func<S, Values, bool> action, List<string> errorList = null)
            where T : DataSet, new()
            where S : DataRow
        {
            try
            {
                // The encoding is found by trial: the header must contain 名前, a column every
                // loader here reads. The first read uses File's default, then Shift_JIS, then
                // UTF-16 little-endian; if none shows it, the last read is kept. An empty file
                // gives an empty dataset.
                string[] lines = System.IO.File.ReadAllLines(fileName);
                // もしShift_JISならエンコードしなおし
                if (lines.Length > 0 && !lines[0].Contains("名前"))
                    lines = System.IO.File.ReadAllLines(fileName, Encoding.GetEncoding( "Shift_JIS"));
                // もしUnicodeならエンコードしなおし
                if (lines.Length > 0 && !lines[0].Contains("名前"))
                    lines = System.IO.File.ReadAllLines(fileName, Encoding.Unicode);

                var ds = new T();
                var columnDic = new Dictionary<string, int>();

                int lineIndex = 0;
                var className = typeof(S).Name;
                // Takes the table name from the row type's name minus its last three characters;
                // for example, CardsRow gives Cards and PetitGirlsRow gives PetitGirls. A table
                // that isn't found throws, and the whole load then returns null.
                var tableName = className.Remove(className.Length - 3);
                foreach (string line in lines)
                {
                    // Only the first line is the header. Every later line, even an empty one, goes
                    // through the callback as a data row.
                    if (lineIndex++ > 0)
                    {
                        var row = ds.Tables[tableName].NewRow();
                        var values = new Values(columnDic, line);

                        try
                        {
                            // Adds the row to the dataset's first table, which Save also reads,
                            // only when the callback returns true; on a false return Load lists
                            // nothing.
                            if (action(row as S, values))
                            {
                                ds.Tables[0].Rows.Add(row);
                            }
                        }
                        catch
                        {
                            // Any exception from the row callback drops that row: a missing column
                            // read through the indexer, a bad bool in a skill flag, an unknown
                            // skill, or a two-girl name with only one part.
                            if (errorList != null)
                            {
                                errorList.Add("【データ不正エラー】：" + line + "\r\n");
                            }
                            continue;
                        }
                    }
                    else
                    {
                        // The header is split on every comma and surrounding quotes are trimmed
                        // from each name, so Save's quoted header maps back to bare names. A
                        // repeated name makes Add throw, which ends the whole load with null.
                        string[] titleCells = line.Split(',');
                        for (int cIndx = 0; cIndx < titleCells.Length; cIndx++)
                        {
                            columnDic.Add(titleCells[cIndx].Trim('"'), cIndx);
                        }
                    }
                    ++lineIndex;
                }

                return ds;
            }
            catch (Exception ex)
            {
                // Failures outside a row callback, such as an unreadable file, are logged and give
                // null, so callers never receive a partial dataset.
                GFLogger.WriteErrorLog(ex);
                return null;
            }
        }

        public static void Save(string fileName, DataSet dsData, List<string> columns)
        {
            // FileMode.Create overwrites any existing file.
            using (FileStream fs = File.Open(fileName, FileMode.Create))
            {
                using (StreamWriter sw = new StreamWriter(fs, GetOutputEncoding()))
                {
                    var sbc = new StringBuilder();
                    // Header and values are all wrapped in quotes, and a quote in a value is
                    // doubled, so a value with a quote or comma reads back as one cell.
                    columns.ForEach(c =>
                    {
                        sbc.Append('"');
                        sbc.Append(c);
                        sbc.Append('"');
                        sbc.Append(',');
                    });
                    // Removes the comma left after the last header name.
                    sbc.Length--;
                    sw.WriteLine(sbc.ToString());

                    // Rows come from the dataset's first table. row[c] throws if a listed column
                    // isn't in that table, and nothing here catches it.
                    foreach (DataRow row in dsData.Tables[0].Rows)
                    {
                        StringBuilder sb = new StringBuilder();
                        columns.ForEach(c =>
                        {
                            sb.Append('"');
                            // A DBNull cell writes as an empty quoted value, because DBNull's
                            // ToString is empty.
                            sb.Append(row[c].ToString().Replace("\"", "\"\""));
                            sb.Append('"');
                            sb.Append(',');
                        });
                        sb.Length--;
                        sw.WriteLine(sb.ToString());
                    }
                }
            }
        }
    }
}
