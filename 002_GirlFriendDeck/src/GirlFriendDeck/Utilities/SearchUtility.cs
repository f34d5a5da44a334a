using System;
using System.Linq;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using GirlFriendCommon;

namespace GirlFriendDeck.Utilities
{
    static class SearchUtility
    {
        /// <summary>
        /// Returns the distinct 名前 values of the rows in the first table that match the query.
        /// </summary>
        public static HashSet<string> SearchName(string searchText, DataSet ds)
        {
            var readSet = new HashSet<string>();
            var search = SearchText(searchText, ds.Tables[0].AsEnumerable());

            // Null when the search returns no rows, but the loop then does not run.
            var namaeColumn = DataGridUtility.GetColumn("名前", search);
            foreach (var row in search)
            {
                var name = ((string)row[namaeColumn]);
                if (readSet.Contains(name)==false)
                {
                    readSet.Add(name);
                }
            }
            return readSet;
        }

        /// <summary>
        /// 名前検索
        /// </summary>
        public static HashSet<string> SearchName(string searchText, List<NameInfo> girlNameInfoList)
        {
            var readSet = new HashSet<string>();

            // Splits on both ASCII and full-width spaces. Words are upper-cased, so romaji
            // matching depends on the stored Roma text also being upper case.
            var texts = searchText.Split(new[] { ' ', '　' }, StringSplitOptions.RemoveEmptyEntries);
            if (texts.Length > 0)
            {
                var searchWords = new List<string>();
                foreach (var words in texts)
                {
                    searchWords.Add(words.ToUpper());
                }
                //単語数が1つの時
                IEnumerable<NameInfo> search;
                // One word matches any of the three name forms. With several words, every word
                // must match at least one form, though not all in the same form.
                if (searchWords.Count == 1)
                {
                    var searchWord = searchWords[0];
                    search = girlNameInfoList.Where(r =>
                    {
                        if (r.Name.Contains(searchWord))
                        {
                            return true;
                        }
                        if (r.Hiragana.Contains(searchWord))
                        {
                            return true;
                        }
                        if (r.Roma.Contains(searchWord))
                        {
                            return true;
                        }
                        return false;
                    });
                }
                else
                {
                    search = girlNameInfoList.Where(r =>
                    {
                        return searchWords.All(word =>
                        {
                            if (r.Name.Contains(word))
                            {
                                return true;
                            }
                            if (r.Hiragana.Contains(word))
                            {
                                return true;
                            }
                            if (r.Roma.Contains(word))
                            {
                                return true;
                            }
                            return false;
                        });
                    });
                }
                foreach (var row in search)
                {
                    var name = (row.Name);
                    if (readSet.Contains(name) == false)
                    {
                        readSet.Add(name);
                    }
                }
            }
            return readSet;
        }

        /// <summary>
        /// Keeps only the rows whose 名前 is in the given set. The filter runs lazily, so later
        /// changes to the set affect the result.
        /// </summary>
        public static EnumerableRowCollection<DataRow> SearchText(HashSet<string> searchText, EnumerableRowCollection<DataRow> search)
        {
            var nameColumn = DataGridUtility.GetColumn("名前", search);
            search = search.Where(r => searchText.Contains(((string)r[nameColumn])));
            return search;
        }

        /// <summary>
        /// 検索
        /// </summary>
        public static EnumerableRowCollection<DataRow> SearchText(string searchText, EnumerableRowCollection<DataRow> search)
        {
            // An empty query or an empty table returns the input unfiltered. The row check also
            // ensures that First() and GetColumn below have a row to work with.
            if (string.IsNullOrEmpty(searchText) == false && search.GetEnumerator().MoveNext())
            {
                var texts = searchText.Split(new[] { ' ', '　' }, StringSplitOptions.RemoveEmptyEntries);
                if (texts.Length > 0)
                {
                    var searchWords = new List<string>();
                    foreach (var words in texts)
                    {
                        searchWords.Add(words.ToUpper());
                    }
                    var namaeColumn = DataGridUtility.GetColumn("名前", search);
                    //単語数が1つの時
                    if (searchWords.Count == 1)
                    {
                        var searchWord = searchWords[0];
                        // The なまえ and Name columns are searched only when the table has a Name
                        // column. Their null or empty values count as no match, whereas 名前 is cast
                        // directly and must hold a string.
                        if (search.First().Table.Columns.Contains("Name"))
                        {
                            var なまえColumn = DataGridUtility.GetColumn("なまえ", search);
                            var nameColumn = DataGridUtility.GetColumn("Name", search);
                            search = search.Where(r =>
                            {
                                if (((string)r[namaeColumn]).Contains(searchWord))
                                {
                                    return true;
                                }
                                string value1 = r[なまえColumn] as string;
                                if (string.IsNullOrEmpty(value1) == false && value1.Contains(searchWord))
                                {
                                    return true;
                                }
                                string value2 = r[nameColumn] as string;
                                if (string.IsNullOrEmpty(value2) == false && value2.Contains(searchWord))
                                {
                                    return true;
                                }
                                return false;
                            });
                        }
                        else
                        {
                            search = search.Where(r =>
                            {
                                if (((string)r[namaeColumn]).Contains(searchWord))
                                {
                                    return true;
                                }
                                return false;
                            });
                        }
                    }
                    else
                    {
                        if (search.First().Table.Columns.Contains("Name"))
                        {
                            var なまえColumn = DataGridUtility.GetColumn("なまえ", search);
                            var nameColumn = DataGridUtility.GetColumn("Name", search);
                            search = search.Where(r =>
                            {
                                return searchWords.All(word =>
                                {
                                    if (((string)r[namaeColumn]).Contains(word))
                                    {
                                        return true;
                                    }
                                    string value1 = r[なまえColumn] as string;
                                    if (string.IsNullOrEmpty(value1) == false && value1.Contains(word))
                                    {
                                        return true;
                                    }
                                    string value2 = r[nameColumn] as string;
                                    if (string.IsNullOrEmpty(value2) == false && value2.Contains(word))
                                    {
                                        return true;
                                    }
                                    return false;
                                });
                            });
                        }
                        else
                        {
                            search = search.Where(r =>
                            {
                                return searchWords.All(word =>
                                {
                                    if (((string)r[namaeColumn]).Contains(word))
                                    {
                                        return true;
                                    }
                                    return false;
                                });
                            });
                        }
                    }
                }
            }
            return search;
        }

        /// <summary>
        /// 名前検索
        /// </summary>
        public static void SearchName(TextBox textBox, DataGrid grid, DataSet ds)
        {
            // Runs at Background priority, so the filter is applied after pending input such as
            // the keystroke that triggered it.
            System.Windows.Application.Current.MainWindow.Dispatcher.BeginInvoke(new Action(() =>
            {
                // The DataGridUtility.SetDataGrid overload used here does not keep the previous
                // sort descriptions.
                var view = SearchText(textBox.Text, ds.Tables[0].AsEnumerable()).AsDataView();
                DataGridUtility.SetDataGrid(grid, view);
            }), System.Windows.Threading.DispatcherPriority.Background);
        }

        /// <summary>
        /// 名前検索
        /// </summary>
        public static void SearchListName(TextBox textBox, ListBox list, List<NameInfo> girlNameInfoList)
        {
            if (string.IsNullOrEmpty(textBox.Text))
            {
                list.ItemsSource = girlNameInfoList;
                return;
            }
            var texts = textBox.Text.Split(new[] { ' ', '　' }, StringSplitOptions.RemoveEmptyEntries);
            if (texts.Length > 0)
            {
                var searchWord = new List<string>();
                foreach (var words in texts)
                {
                    searchWord.Add(words.ToUpper());
                }

                // Every word must match the display text or one of the name forms.
                list.ItemsSource = girlNameInfoList.Where(r =>
                {
                    return searchWord.All(word =>
                    {
                        if (r.Display.Contains(word))
                        {
                            return true;
                        }
                        if (r.Name.Contains(word))
                        {
                            return true;
                        }
                        if (r.Hiragana.Contains(word))
                        {
                            return true;
                        }
                        if (r.Roma.Contains(word))
                        {
                            return true;
                        }
                        return false;
                    });
                });
            }
            else
            {
                list.ItemsSource = girlNameInfoList;
            }
        }

        /// <summary>
        /// 名前検索
        /// </summary>
        public static void SearchListPetitName(TextBox textBox, ListBox list, List<PetitNameInfo> petitGirlNameInfoList, List<NameInfo> girlNameInfoList)
        {
            if (string.IsNullOrEmpty(textBox.Text))
            {
                list.ItemsSource = petitGirlNameInfoList;
                return;
            }

            // The names are found through the character list, so a word matches a petit entry
            // either by its Kind or by its character's name.
            var names = SearchName(textBox.Text, girlNameInfoList);

            var texts = textBox.Text.Split(new[] { ' ', '　' }, StringSplitOptions.RemoveEmptyEntries);
            if (texts.Length > 0)
            {
                var searchWord = new List<string>();
                foreach (var words in texts)
                {
                    searchWord.Add(words.ToUpper());
                }

                list.ItemsSource = petitGirlNameInfoList.Where(r =>
                {
                    return searchWord.All(word =>
                    {
                        if (r.Kind.Contains(word))
                        {
                            return true;
                        }
                        // Name matching uses the whole query, not the single word, so one word
                        // that matches only Kind can combine with another word that matches the
                        // name.
                        if (names.Contains(r.Name))
                        {
                            return true;
                        }
                        return false;
                    });
                });
            }
            else
            {
                list.ItemsSource = petitGirlNameInfoList;
            }
        }
    }
}
