/*
 * Filters girl name data for search boxes, lists and grids. Search text is split on half-width and
 * full-width spaces and each word is upper-cased. A row matches only when every word appears as a
 * substring in one of its fields. For DataRows these fields are 名前, plus なまえ and Name when the
 * table has a Name column; for NameInfo they are Name, Hiragana and Roma, with Display added in
 * the list view. Results are lazy LINQ queries, so matching runs when a grid, list or loop
 * enumerates them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GirlFriendCommon;

namespace GirlFriendDeck.Utilities
{
	internal static class SearchUtility
	{
		// 名前に対する検索結果を列挙
		public static HashSet<string> SearchName( string searchText, DataSet ds )
		{
			// Several rows can share a 名前, and the set collapses them to one entry.
			var searchNameList = new HashSet<string>();
			var search = SearchText( searchText, ds.Tables[0].AsEnumerable() );
			// GetColumn returns null for an empty result, but in that case the loop below never
			// runs.
			var columnName = DataGridUtility.GetColumn( "名前", search );
			foreach( DataRow r in search ) {
				// 名前を追加
				string baseName = (string)r[columnName];
				if( !searchNameList.Contains( baseName ) ) {
					searchNameList.Add( baseName );
				}
			}
			return searchNameList;
		}

		// 名前に対する検索結果を列挙
		public static HashSet<string> SearchName( string searchText, List<NameInfo> girlNameInfoList )
		{
			var names = new HashSet<string>();
			// Text made only of spaces leaves searchArray empty, and an empty set is returned.
			string[] searchArray = searchText.Split( new char[] { ' ', '　' }, StringSplitOptions.RemoveEmptyEntries );
			if( searchArray.Length > 0 ) {
				// 検索ワードを単語に分解
				var searchWords = new List<string>();
				foreach( string word in searchArray ) {
					// Only the words are upper-cased. Contains is case-sensitive, so a field
					// matches only where it holds the same upper-case text.
					searchWords.Add( word.ToUpper() );
				}

				// 検索ワードを一つずつかける
				IEnumerable<NameInfo> filterRecord;
				if( searchWords.Count == 1 ) {
					var searchWord = searchWords[0];
					filterRecord = girlNameInfoList.Where(
						// 検索ワードを含むものをリストに入れる
						r => {
							if( r.Name.Contains( searchWord ) ) return true;
							if( r.Hiragana.Contains( searchWord ) ) return true;
							if( r.Roma.Contains( searchWord ) ) return true;
							return false;
						}
					);
				}
				else {
					filterRecord = girlNameInfoList.Where(
						// 検索ワードを含むものをリストに入れる
						r => searchWords.All( word => {
							if( r.Name.Contains( word ) ) return true;
							if( r.Hiragana.Contains( word ) ) return true;
							if( r.Roma.Contains( word ) ) return true;
							return false;
						} )
					);
				}
				foreach( var r in filterRecord ) {
					// 列挙
					var baseName = r.Name;
					if( !names.Contains( baseName ) ) {
						names.Add( baseName );
					}
				}
			}
			return names;
		}

		// 検索ワードに含まれる要素だけ取り出す
		public static System.Data.EnumerableRowCollection<System.Data.DataRow> SearchText( HashSet<string> searchText, EnumerableRowCollection<DataRow> search )
		{
			// 名前列を取得
			var nameColumn = DataGridUtility.GetColumn( "名前", search );

			// Keeps rows whose 名前 equals one of the given names exactly, such as a set returned by
			// SearchName, rather than matching substrings.
			search = search.Where(
				// 検索ワードを含むものをリストに入れる
				r => searchText.Contains( (string)r[nameColumn] )
			);
			return search;
		}

		// 検索ワードに含まれる要素だけ取り出す
		public static System.Data.EnumerableRowCollection<System.Data.DataRow> SearchText( string searchText, EnumerableRowCollection<DataRow> search )
		{
			// 文字有り　且つ　検索結果あり
			if( !string.IsNullOrEmpty( searchText ) && search.GetEnumerator().MoveNext() ) {
				// 検索ワードを分解

				// nullとかString.Emptyをはじくため半角全角おCharArray
				string[] searchArray = searchText.Split( new char[] { ' ', '　' }, StringSplitOptions.RemoveEmptyEntries );
				// nullとかString.Emptyを除くなら検索結果は含まれるし・・
				if( searchArray.Length > 0 ) {
					// 検索ワードを単語に分解
					var searchWords = new List<string>();
					// This point is reached only with non-empty text, at least one row and at
					// least one word. Otherwise search comes back unfiltered, so an empty box
					// shows every row, and the First() calls below always have a row.
					foreach( string word in searchArray ) {
						searchWords.Add( word.ToUpper() );
					}

					// 名前列を取得
					var nameColumn = DataGridUtility.GetColumn( "名前", search );

					// 検索ワードを一つずつかける
					if( searchWords.Count == 1 ) {
						// 一つなので合致を見つける編
						var searchWord = searchWords[0];
						// 呉視露衛門リストのときは存在するがスキルだと無い場合があるとかどうとか
						if( search.First().Table.Columns.Contains( "Name" ) ) {
							// なまえ列取得
							var columnNamae = DataGridUtility.GetColumn( "なまえ", search );
							// Name列取得
							var columnName = DataGridUtility.GetColumn( "Name", search );

							// A row can also match through なまえ or Name. These are read with as
							// string and checked for empty, so DBNull values just fail to match,
							// while 名前 is cast directly and must hold a string.
							search = search.Where(
								// 検索ワードを含むものをリストに入れる
								r => {
									if( ((string)r[nameColumn]).Contains( searchWord ) ) {
										// 名前あり
										return true;
									}

									// なまえあり
									string namae = ( r[columnNamae] as string );
									if( !string.IsNullOrEmpty( namae ) && namae.Contains( searchWord ) ) {
										return true;
									}

									// Nameあり
									string name = ( r[columnName] as string );
									if( !string.IsNullOrEmpty( name ) && name.Contains( searchWord ) ) {
										return true;
									}
									return false;
								}
							);
						}
						else {
							// A table without a Name column is matched on 名前 alone.
							search = search.Where(
								// 検索ワードを含むものをリストに入れる
								r => {
									if( ((string)r[nameColumn]).Contains( searchWord ) ) {
										return true;
									}
									return false;
								}
							);
						}
					}
					else {
						// 続けて足切りで反復
						if( search.First().Table.Columns.Contains( "Name" ) ) {
							// なまえ列取得
							var columnNamae = DataGridUtility.GetColumn( "なまえ", search );
							// Name列取得
							var columnName = DataGridUtility.GetColumn( "Name", search );

							// Every word must match, but each word may match a different field.
							// For "A B", A found in 名前 and B found in Name is a hit.
							search = search.Where(
								// 検索ワードを含むものをリストに入れる
								r => searchWords.All( word => {
									// 名前判定
									if( ((string)r[nameColumn]).Contains( word ) ) {
										return true;
									}

									// なまえ判定
									string namae = r[columnNamae] as string;
									if( !string.IsNullOrEmpty( namae ) && namae.Contains( word ) ) {
										return true;
									}

									// Name判定
									string name = r[columnName] as string;
									if( !string.IsNullOrEmpty( name ) && name.Contains( word ) ) {
										return true;
									}
									return false;
								} )
							);
						}
						else {
							search = search.Where(
								// 検索ワードを含むものをリストに入れる
								r => searchWords.All( word => {
									if( ((string)r[nameColumn]).Contains( word ) ) {
										return true;
									}
									return false;
								} )
							);
						}
					}
				}
			}
			return search;
		}

		// 名前検索
		public static void SearchName( TextBox textBox, DataGrid grid, DataSet ds )
		{
			// 最後に実行した処理以外を落とす
			Application.Current.MainWindow.Dispatcher.BeginInvoke( new Action( () => {
				// 一瞬のフリーズで大量に呼び出されることがあるから検索しなおす
				var newList = SearchText( textBox.Text, ds.Tables[0].AsEnumerable() );
				// The text is read when this Background-priority work runs, not when SearchName
				// was called. Several calls queued during typing therefore all filter the latest
				// text. AsDataView turns the filtered rows into a view the grid can bind.
				var newSource = newList.AsDataView();

				// 検索結果をリストに反映
				DataGridUtility.SetDataGrid( grid, newSource );
			}
			), System.Windows.Threading.DispatcherPriority.Background );
		}

		// 名前検索リストビュー
		public static void SearchListName( TextBox textBox, ListBox list, List<NameInfo> girlNameInfoList )
		{
			// Empty text shows the whole list. Text made only of spaces reaches the fallback at
			// the end and gives the same result.
			if( string.IsNullOrEmpty( textBox.Text ) ) {
				list.ItemsSource = girlNameInfoList;
				return;
			}

			// 検索ワードを分解
			string[] searchArray = textBox.Text.Split( new char[] { ' ', '　' }, StringSplitOptions.RemoveEmptyEntries );
			if( searchArray.Length > 0 ) {
				// 検索ワードを単語に分解
				List<string> searchWord = new List<string>();
				foreach( string word in searchArray ) {
					searchWord.Add( word.ToUpper() );
				}
				// ItemsSource receives the lazy query, so the filter runs when the list enumerates
				// it.
				list.ItemsSource = girlNameInfoList.Where(
					// 検索ワードを含むものをリストに入れる
					r => searchWord.All( word => {
						if( r.Display.Contains( word ) ) return true;
						if( r.Name.Contains( word ) ) return true;
						if( r.Hiragana.Contains( word ) ) return true;
						if( r.Roma.Contains( word ) ) return true;
						return false;
					} )
				);
				return;
			}

			// nullとかの時は全表示させる奴
			list.ItemsSource = girlNameInfoList;
		}

		// 二つ名検索リストビュー専用
		public static void SearchListPetitName( TextBox textBox, ListBox list, List<PetitNameInfo> petitGirlNameInfoList, List<NameInfo> girlNameInfoList )
		{
			if( string.IsNullOrEmpty( textBox.Text ) ) {
				list.ItemsSource = petitGirlNameInfoList;
				return;
			}

			// 名前のリストを取得する
			var names = SearchName( textBox.Text, girlNameInfoList );

			// 検索ワードを分解
			string[] searchArray = textBox.Text.Split( new char[] { ' ', '　' }, StringSplitOptions.RemoveEmptyEntries );
			if( searchArray.Length > 0 ) {
				// 検索ワードを単語に分解
				List<string> searchWord = new List<string>();
				foreach( string word in searchArray ) {
					searchWord.Add( word.ToUpper() );
				}
				list.ItemsSource = petitGirlNameInfoList.Where(
					// 検索ワードを含むものをリストに入れる
					r => searchWord.All( word => {
						if( r.Kind.Contains( word ) ) return true;
						// こいつをサイドチェインに乗せた結果
						if( names.Contains( r.Name ) ) return true;
						return false;
					} )
				);
				return;
			}

			// nullとかの時は全表示させる奴
			list.ItemsSource = petitGirlNameInfoList;
		}
	}
}
