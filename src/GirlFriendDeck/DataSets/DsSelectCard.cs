/*
 * Defines a typed DataSet with a single Card table of fifty-three columns: twenty-six strings,
 * sixteen ints, eight bools, two doubles and one untyped object column. Rows are created with
 * NewCardRow and filled through the typed properties of CardRow. AddCardRow and RemoveCardRow put
 * them in or take them out, and the indexer returns them by position. CardRow indexes every cell
 * through the internal column fields of CardDataTable, which InitClass sets on construction and
 * InitVars resets after a clone, so the two methods must list the same column names. Only スキル発動
 * has a default value, so every other cell starts as DBNull until assigned.
 */
using System;
using System.Data;

namespace GirlFriendDeck.DataSets
{
	/// <summary>
	/// 主選抜・副選抜のカード (メモリのみ)
	/// </summary>
	public partial class DsSelectCard : DataSet
	{
		/// <summary>
		/// Refers to the same object as Tables["Card"]. The Card property returns it, and InitVars
		/// refreshes it.
		/// </summary>
		private CardDataTable tableCard;

		public DsSelectCard()
		{
			DataSetName = "DsSelectCard";
			Namespace = "http://tempuri.org/DsSelectCard.xsd";
			tableCard = new CardDataTable();
			// The table's constructor has already created all of its columns before the table
			// joins the set.
			Tables.Add(tableCard);
		}

		public CardDataTable Card
		{
			get { return tableCard; }
		}

		public override DataSet Clone()
		{
			var cln = (DsSelectCard)base.Clone();
			// Without this refresh, the copy's Card property could point at a table outside the
			// copy's Tables collection.
			cln.InitVars();
			return cln;
		}

		internal void InitVars()
		{
			// The cast expects the table named Card to be a CardDataTable, which CreateInstance
			// ensures when tables are copied.
			tableCard = (CardDataTable)Tables["Card"];
			tableCard.InitVars();
		}

		public partial class CardDataTable : TypedTableBase<CardRow>
		{
			/// <summary>
			/// No is a plain int column with no auto-increment and no uniqueness, so its values
			/// come entirely from the code that fills the row.
			/// </summary>
			internal DataColumn columnNo;
			internal DataColumn columnID;
			internal DataColumn column名前;
			internal DataColumn column姓名;
			internal DataColumn columnなまえ;
			internal DataColumn columnName;
			internal DataColumn column学年;
			internal DataColumn column部活;
			/// <summary>
			/// Twelve bonus columns in two numbered groups of six, 攻選抜ボーナス1 to 6 and 守選抜ボーナス1 to 6,
			/// all stored as strings.
			/// </summary>
			internal DataColumn column攻選抜ボーナス1;
			internal DataColumn column攻選抜ボーナス2;
			internal DataColumn column攻選抜ボーナス3;
			internal DataColumn column攻選抜ボーナス4;
			internal DataColumn column攻選抜ボーナス5;
			internal DataColumn column攻選抜ボーナス6;
			internal DataColumn column守選抜ボーナス1;
			internal DataColumn column守選抜ボーナス2;
			internal DataColumn column守選抜ボーナス3;
			internal DataColumn column守選抜ボーナス4;
			internal DataColumn column守選抜ボーナス5;
			internal DataColumn column守選抜ボーナス6;
			/// <summary>
			/// These two bool columns have no default value, so a row must have them set before
			/// 選抜選択 or 選択 is read.
			/// </summary>
			internal DataColumn column選抜選択;
			internal DataColumn column選択;
			/// <summary>
			/// 画像 is typed object, so the column accepts any value and its row property returns the
			/// cell without a cast, including DBNull.Value for an unset cell.
			/// </summary>
			internal DataColumn column画像;
			internal DataColumn column属性;
			internal DataColumn columnLv;
			internal DataColumn column成長;
			internal DataColumn column進展;
			internal DataColumn column好感度;
			/// <summary>
			/// コスト, 応援値 and コスパ are int columns, as are Lv, 成長, 進展 and 好感度 just above them.
			/// </summary>
			internal DataColumn columnコスト;
			internal DataColumn columnレア;
			internal DataColumn column応援値;
			internal DataColumn columnコスパ;
			/// <summary>
			/// 攻スキル and 守スキル are the only double columns; every other numeric column holds int.
			/// </summary>
			internal DataColumn column攻スキル;
			internal DataColumn column守スキル;
			internal DataColumn columnスキル;
			internal DataColumn columnスキル対象;
			internal DataColumn column自スキル;
			internal DataColumn columnDownスキル;
			internal DataColumn columnボーナス;
			internal DataColumn columnスイッチ;
			internal DataColumn columnスイッチモード;
			internal DataColumn columnダミー;
			/// <summary>
			/// フリー1 to フリー3 are three string columns with no default and no constraint on their
			/// content.
			/// </summary>
			internal DataColumn columnフリー1;
			internal DataColumn columnフリー2;
			internal DataColumn columnフリー3;
			/// <summary>
			/// The columns from 発揮値 through スキル発揮 are ints. They are followed by the bool スキル発動,
			/// which is the last column and the only one with a default.
			/// </summary>
			internal DataColumn column発揮値;
			internal DataColumn columnセンバツ値;
			internal DataColumn columnぷち効果;
			internal DataColumn column選抜コスパ;
			internal DataColumn columnスキル効果;
			internal DataColumn column除外総発揮値;
			internal DataColumn columnスキル発揮;
			internal DataColumn columnスキル発動;

			public CardDataTable()
			{
				TableName = "Card";
				InitClass();
			}

			/// <summary>
			/// Counts every row in Rows, including any marked Deleted but not yet accepted.
			/// </summary>
			public int Count
			{
				get { return Rows.Count; }
			}

			public CardRow this[int index]
			{
				// Throws IndexOutOfRangeException when index is negative or not less than Count.
				// For example, this[0] throws on an empty table.
				get { return (CardRow)Rows[index]; }
			}

			public void AddCardRow(CardRow row)
			{
				// Rows.Add expects a row made by this table's NewCardRow. A row created by another
				// table, or one already added, is refused with ArgumentException.
				Rows.Add(row);
			}

			public CardRow NewCardRow()
			{
				// Returns a detached row whose cells are all DBNull except スキル発動, which is false.
				// The row joins the table only when it is passed to AddCardRow.
				return (CardRow)NewRow();
			}

			public void RemoveCardRow(CardRow row)
			{
				// Removes the row completely, as Delete plus AcceptChanges would, so no Deleted
				// row stays in Rows.
				Rows.Remove(row);
			}

			public override DataTable Clone()
			{
				// The base copy receives its columns from this table's schema, so the copy's
				// column fields are refreshed by name right afterwards.
				var cln = (CardDataTable)base.Clone();
				cln.InitVars();
				return cln;
			}

			protected override DataTable CreateInstance()
			{
				// Keeps copies made by the base class typed as CardDataTable, which the cast in
				// Clone depends on.
				return new CardDataTable();
			}

			internal void InitVars()
			{
				// All fifty-three names must match those in InitClass. A name that is not found
				// returns null, and the matching CardRow property then fails on use.
				columnNo = Columns["No"];
				columnID = Columns["ID"];
				column名前 = Columns["名前"];
				column姓名 = Columns["姓名"];
				columnなまえ = Columns["なまえ"];
				columnName = Columns["Name"];
				column学年 = Columns["学年"];
				column部活 = Columns["部活"];
				column攻選抜ボーナス1 = Columns["攻選抜ボーナス1"];
				column攻選抜ボーナス2 = Columns["攻選抜ボーナス2"];
				column攻選抜ボーナス3 = Columns["攻選抜ボーナス3"];
				column攻選抜ボーナス4 = Columns["攻選抜ボーナス4"];
				column攻選抜ボーナス5 = Columns["攻選抜ボーナス5"];
				column攻選抜ボーナス6 = Columns["攻選抜ボーナス6"];
				column守選抜ボーナス1 = Columns["守選抜ボーナス1"];
				column守選抜ボーナス2 = Columns["守選抜ボーナス2"];
				column守選抜ボーナス3 = Columns["守選抜ボーナス3"];
				column守選抜ボーナス4 = Columns["守選抜ボーナス4"];
				column守選抜ボーナス5 = Columns["守選抜ボーナス5"];
				column守選抜ボーナス6 = Columns["守選抜ボーナス6"];
				column選抜選択 = Columns["選抜選択"];
				column選択 = Columns["選択"];
				column画像 = Columns["画像"];
				column属性 = Columns["属性"];
				columnLv = Columns["Lv"];
				column成長 = Columns["成長"];
				column進展 = Columns["進展"];
				column好感度 = Columns["好感度"];
				columnコスト = Columns["コスト"];
				columnレア = Columns["レア"];
				column応援値 = Columns["応援値"];
				columnコスパ = Columns["コスパ"];
				column攻スキル = Columns["攻スキル"];
				column守スキル = Columns["守スキル"];
				columnスキル = Columns["スキル"];
				columnスキル対象 = Columns["スキル対象"];
				column自スキル = Columns["自スキル"];
				columnDownスキル = Columns["Downスキル"];
				columnボーナス = Columns["ボーナス"];
				columnスイッチ = Columns["スイッチ"];
				columnスイッチモード = Columns["スイッチモード"];
				columnダミー = Columns["ダミー"];
				columnフリー1 = Columns["フリー1"];
				columnフリー2 = Columns["フリー2"];
				columnフリー3 = Columns["フリー3"];
				column発揮値 = Columns["発揮値"];
				columnセンバツ値 = Columns["センバツ値"];
				columnぷち効果 = Columns["ぷち効果"];
				column選抜コスパ = Columns["選抜コスパ"];
				columnスキル効果 = Columns["スキル効果"];
				column除外総発揮値 = Columns["除外総発揮値"];
				columnスキル発揮 = Columns["スキル発揮"];
				columnスキル発動 = Columns["スキル発動"];
			}

			private void InitClass()
			{
				// Column order here decides ItemArray positions, so No is position 0 and ID is
				// position 1. Inserting or moving a column shifts every later position.
				columnNo = new DataColumn("No", typeof(int));
				Columns.Add(columnNo);
				columnID = new DataColumn("ID", typeof(string));
				Columns.Add(columnID);
				column名前 = new DataColumn("名前", typeof(string));
				Columns.Add(column名前);
				column姓名 = new DataColumn("姓名", typeof(string));
				Columns.Add(column姓名);
				columnなまえ = new DataColumn("なまえ", typeof(string));
				Columns.Add(columnなまえ);
				columnName = new DataColumn("Name", typeof(string));
				Columns.Add(columnName);
				column学年 = new DataColumn("学年", typeof(string));
				Columns.Add(column学年);
				column部活 = new DataColumn("部活", typeof(string));
				Columns.Add(column部活);
				column攻選抜ボーナス1 = new DataColumn("攻選抜ボーナス1", typeof(string));
				Columns.Add(column攻選抜ボーナス1);
				column攻選抜ボーナス2 = new DataColumn("攻選抜ボーナス2", typeof(string));
				Columns.Add(column攻選抜ボーナス2);
				column攻選抜ボーナス3 = new DataColumn("攻選抜ボーナス3", typeof(string));
				Columns.Add(column攻選抜ボーナス3);
				column攻選抜ボーナス4 = new DataColumn("攻選抜ボーナス4", typeof(string));
				Columns.Add(column攻選抜ボーナス4);
				column攻選抜ボーナス5 = new DataColumn("攻選抜ボーナス5", typeof(string));
				Columns.Add(column攻選抜ボーナス5);
				column攻選抜ボーナス6 = new DataColumn("攻選抜ボーナス6", typeof(string));
				Columns.Add(column攻選抜ボーナス6);
				column守選抜ボーナス1 = new DataColumn("守選抜ボーナス1", typeof(string));
				Columns.Add(column守選抜ボーナス1);
				column守選抜ボーナス2 = new DataColumn("守選抜ボーナス2", typeof(string));
				Columns.Add(column守選抜ボーナス2);
				column守選抜ボーナス3 = new DataColumn("守選抜ボーナス3", typeof(string));
				Columns.Add(column守選抜ボーナス3);
				column守選抜ボーナス4 = new DataColumn("守選抜ボーナス4", typeof(string));
				Columns.Add(column守選抜ボーナス4);
				column守選抜ボーナス5 = new DataColumn("守選抜ボーナス5", typeof(string));
				Columns.Add(column守選抜ボーナス5);
				column守選抜ボーナス6 = new DataColumn("守選抜ボーナス6", typeof(string));
				Columns.Add(column守選抜ボーナス6);
				column選抜選択 = new DataColumn("選抜選択", typeof(bool));
				Columns.Add(column選抜選択);
				column選択 = new DataColumn("選択", typeof(bool));
				Columns.Add(column選択);
				column画像 = new DataColumn("画像", typeof(object));
				Columns.Add(column画像);
				column属性 = new DataColumn("属性", typeof(string));
				Columns.Add(column属性);
				columnLv = new DataColumn("Lv", typeof(int));
				Columns.Add(columnLv);
				column成長 = new DataColumn("成長", typeof(int));
				Columns.Add(column成長);
				column進展 = new DataColumn("進展", typeof(int));
				Columns.Add(column進展);
				column好感度 = new DataColumn("好感度", typeof(int));
				Columns.Add(column好感度);
				columnコスト = new DataColumn("コスト", typeof(int));
				Columns.Add(columnコスト);
				columnレア = new DataColumn("レア", typeof(string));
				Columns.Add(columnレア);
				column応援値 = new DataColumn("応援値", typeof(int));
				Columns.Add(column応援値);
				columnコスパ = new DataColumn("コスパ", typeof(int));
				Columns.Add(columnコスパ);
				column攻スキル = new DataColumn("攻スキル", typeof(double));
				Columns.Add(column攻スキル);
				column守スキル = new DataColumn("守スキル", typeof(double));
				Columns.Add(column守スキル);
				columnスキル = new DataColumn("スキル", typeof(string));
				Columns.Add(columnスキル);
				columnスキル対象 = new DataColumn("スキル対象", typeof(string));
				Columns.Add(columnスキル対象);
				column自スキル = new DataColumn("自スキル", typeof(bool));
				Columns.Add(column自スキル);
				columnDownスキル = new DataColumn("Downスキル", typeof(bool));
				Columns.Add(columnDownスキル);
				columnボーナス = new DataColumn("ボーナス", typeof(int));
				Columns.Add(columnボーナス);
				columnスイッチ = new DataColumn("スイッチ", typeof(bool));
				Columns.Add(columnスイッチ);
				columnスイッチモード = new DataColumn("スイッチモード", typeof(bool));
				Columns.Add(columnスイッチモード);
				columnダミー = new DataColumn("ダミー", typeof(bool));
				Columns.Add(columnダミー);
				columnフリー1 = new DataColumn("フリー1", typeof(string));
				Columns.Add(columnフリー1);
				columnフリー2 = new DataColumn("フリー2", typeof(string));
				Columns.Add(columnフリー2);
				columnフリー3 = new DataColumn("フリー3", typeof(string));
				Columns.Add(columnフリー3);
				column発揮値 = new DataColumn("発揮値", typeof(int));
				Columns.Add(column発揮値);
				columnセンバツ値 = new DataColumn("センバツ値", typeof(int));
				Columns.Add(columnセンバツ値);
				columnぷち効果 = new DataColumn("ぷち効果", typeof(int));
				Columns.Add(columnぷち効果);
				column選抜コスパ = new DataColumn("選抜コスパ", typeof(int));
				Columns.Add(column選抜コスパ);
				columnスキル効果 = new DataColumn("スキル効果", typeof(int));
				Columns.Add(columnスキル効果);
				column除外総発揮値 = new DataColumn("除外総発揮値", typeof(int));
				Columns.Add(column除外総発揮値);
				columnスキル発揮 = new DataColumn("スキル発揮", typeof(int));
				Columns.Add(columnスキル発揮);
				columnスキル発動 = new DataColumn("スキル発動", typeof(bool));
				Columns.Add(columnスキル発動);
				// The default applies to rows created after this point, so every new row reads
				// false for スキル発動 and reading that property does not throw.
				columnスキル発動.DefaultValue = false;
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				// DataTable.NewRow calls this, so NewCardRow and the indexer can cast their
				// results to CardRow.
				return new CardRow(builder);
			}

			protected override Type GetRowType()
			{
				return typeof(CardRow);
			}
		}

		public partial class CardRow : DataRow
		{
			private CardDataTable tableCard;

			internal CardRow(DataRowBuilder rb) : base(rb)
			{
				// Caches the owning table once so that each property can reach its column object
				// directly.
				tableCard = (CardDataTable)Table;
			}

			public int No
			{
				// Every value-typed getter here unboxes the raw cell, so it throws
				// InvalidCastException on DBNull. This row has no Is...Null helpers to test with
				// first.
				get { return (int)this[tableCard.columnNo]; }
				set { this[tableCard.columnNo] = value; }
			}

			public string ID
			{
				// String getters also cast the raw cell and throw on DBNull rather than returning
				// null.
				get { return (string)this[tableCard.columnID]; }
				set { this[tableCard.columnID] = value; }
			}

			public string 名前
			{
				get { return (string)this[tableCard.column名前]; }
				set { this[tableCard.column名前] = value; }
			}

			public string 姓名
			{
				get { return (string)this[tableCard.column姓名]; }
				set { this[tableCard.column姓名] = value; }
			}

			public string なまえ
			{
				get { return (string)this[tableCard.columnなまえ]; }
				set { this[tableCard.columnなまえ] = value; }
			}

			public string Name
			{
				get { return (string)this[tableCard.columnName]; }
				set { this[tableCard.columnName] = value; }
			}

			public string 学年
			{
				get { return (string)this[tableCard.column学年]; }
				set { this[tableCard.column学年] = value; }
			}

			public string 部活
			{
				get { return (string)this[tableCard.column部活]; }
				set { this[tableCard.column部活] = value; }
			}

			public string 攻選抜ボーナス1
			{
				get { return (string)this[tableCard.column攻選抜ボーナス1]; }
				set { this[tableCard.column攻選抜ボーナス1] = value; }
			}

			public string 攻選抜ボーナス2
			{
				get { return (string)this[tableCard.column攻選抜ボーナス2]; }
				set { this[tableCard.column攻選抜ボーナス2] = value; }
			}

			public string 攻選抜ボーナス3
			{
				get { return (string)this[tableCard.column攻選抜ボーナス3]; }
				set { this[tableCard.column攻選抜ボーナス3] = value; }
			}

			public string 攻選抜ボーナス4
			{
				get { return (string)this[tableCard.column攻選抜ボーナス4]; }
				set { this[tableCard.column攻選抜ボーナス4] = value; }
			}

			public string 攻選抜ボーナス5
			{
				get { return (string)this[tableCard.column攻選抜ボーナス5]; }
				set { this[tableCard.column攻選抜ボーナス5] = value; }
			}

			public string 攻選抜ボーナス6
			{
				get { return (string)this[tableCard.column攻選抜ボーナス6]; }
				set { this[tableCard.column攻選抜ボーナス6] = value; }
			}

			public string 守選抜ボーナス1
			{
				get { return (string)this[tableCard.column守選抜ボーナス1]; }
				set { this[tableCard.column守選抜ボーナス1] = value; }
			}

			public string 守選抜ボーナス2
			{
				get { return (string)this[tableCard.column守選抜ボーナス2]; }
				set { this[tableCard.column守選抜ボーナス2] = value; }
			}

			public string 守選抜ボーナス3
			{
				get { return (string)this[tableCard.column守選抜ボーナス3]; }
				set { this[tableCard.column守選抜ボーナス3] = value; }
			}

			public string 守選抜ボーナス4
			{
				get { return (string)this[tableCard.column守選抜ボーナス4]; }
				set { this[tableCard.column守選抜ボーナス4] = value; }
			}

			public string 守選抜ボーナス5
			{
				get { return (string)this[tableCard.column守選抜ボーナス5]; }
				set { this[tableCard.column守選抜ボーナス5] = value; }
			}

			public string 守選抜ボーナス6
			{
				get { return (string)this[tableCard.column守選抜ボーナス6]; }
				set { this[tableCard.column守選抜ボーナス6] = value; }
			}

			public bool 選抜選択
			{
				// A bool without a default throws here until the row has been given a value.
				get { return (bool)this[tableCard.column選抜選択]; }
				set { this[tableCard.column選抜選択] = value; }
			}

			public bool 選択
			{
				get { return (bool)this[tableCard.column選択]; }
				set { this[tableCard.column選択] = value; }
			}

			public object 画像
			{
				// The value is returned uncast, so callers get DBNull.Value rather than null for
				// an unset cell and must cast it themselves.
				get { return this[tableCard.column画像]; }
				set { this[tableCard.column画像] = value; }
			}

			public string 属性
			{
				get { return (string)this[tableCard.column属性]; }
				set { this[tableCard.column属性] = value; }
			}

			public int Lv
			{
				get { return (int)this[tableCard.columnLv]; }
				set { this[tableCard.columnLv] = value; }
			}

			public int 成長
			{
				get { return (int)this[tableCard.column成長]; }
				set { this[tableCard.column成長] = value; }
			}

			public int 進展
			{
				get { return (int)this[tableCard.column進展]; }
				set { this[tableCard.column進展] = value; }
			}

			public int 好感度
			{
				get { return (int)this[tableCard.column好感度]; }
				set { this[tableCard.column好感度] = value; }
			}

			/// <summary>
			/// Like the other int properties, this unboxes directly, so the cell must hold an int
			/// and not DBNull.
			/// </summary>
			public int コスト
			{
				get { return (int)this[tableCard.columnコスト]; }
				set { this[tableCard.columnコスト] = value; }
			}

			public string レア
			{
				get { return (string)this[tableCard.columnレア]; }
				set { this[tableCard.columnレア] = value; }
			}

			public int 応援値
			{
				get { return (int)this[tableCard.column応援値]; }
				set { this[tableCard.column応援値] = value; }
			}

			public int コスパ
			{
				get { return (int)this[tableCard.columnコスパ]; }
				set { this[tableCard.columnコスパ] = value; }
			}

			public double 攻スキル
			{
				get { return (double)this[tableCard.column攻スキル]; }
				set { this[tableCard.column攻スキル] = value; }
			}

			public double 守スキル
			{
				get { return (double)this[tableCard.column守スキル]; }
				set { this[tableCard.column守スキル] = value; }
			}

			/// <summary>
			/// スキル and スキル対象 are strings whose getters throw on DBNull, like every other string
			/// property in this row.
			/// </summary>
			public string スキル
			{
				get { return (string)this[tableCard.columnスキル]; }
				set { this[tableCard.columnスキル] = value; }
			}

			public string スキル対象
			{
				get { return (string)this[tableCard.columnスキル対象]; }
				set { this[tableCard.columnスキル対象] = value; }
			}

			public bool 自スキル
			{
				get { return (bool)this[tableCard.column自スキル]; }
				set { this[tableCard.column自スキル] = value; }
			}

			public bool Downスキル
			{
				get { return (bool)this[tableCard.columnDownスキル]; }
				set { this[tableCard.columnDownスキル] = value; }
			}

			public int ボーナス
			{
				get { return (int)this[tableCard.columnボーナス]; }
				set { this[tableCard.columnボーナス] = value; }
			}

			public bool スイッチ
			{
				get { return (bool)this[tableCard.columnスイッチ]; }
				set { this[tableCard.columnスイッチ] = value; }
			}

			public bool スイッチモード
			{
				get { return (bool)this[tableCard.columnスイッチモード]; }
				set { this[tableCard.columnスイッチモード] = value; }
			}

			public bool ダミー
			{
				get { return (bool)this[tableCard.columnダミー]; }
				set { this[tableCard.columnダミー] = value; }
			}

			public string フリー1
			{
				get { return (string)this[tableCard.columnフリー1]; }
				set { this[tableCard.columnフリー1] = value; }
			}

			public string フリー2
			{
				get { return (string)this[tableCard.columnフリー2]; }
				set { this[tableCard.columnフリー2] = value; }
			}

			public string フリー3
			{
				get { return (string)this[tableCard.columnフリー3]; }
				set { this[tableCard.columnフリー3] = value; }
			}

			/// <summary>
			/// The int properties from here to スキル発揮 have no column default, so each must be
			/// assigned before it is read.
			/// </summary>
			public int 発揮値
			{
				get { return (int)this[tableCard.column発揮値]; }
				set { this[tableCard.column発揮値] = value; }
			}

			public int センバツ値
			{
				get { return (int)this[tableCard.columnセンバツ値]; }
				set { this[tableCard.columnセンバツ値] = value; }
			}

			public int ぷち効果
			{
				get { return (int)this[tableCard.columnぷち効果]; }
				set { this[tableCard.columnぷち効果] = value; }
			}

			public int 選抜コスパ
			{
				get { return (int)this[tableCard.column選抜コスパ]; }
				set { this[tableCard.column選抜コスパ] = value; }
			}

			public int スキル効果
			{
				get { return (int)this[tableCard.columnスキル効果]; }
				set { this[tableCard.columnスキル効果] = value; }
			}

			public int 除外総発揮値
			{
				get { return (int)this[tableCard.column除外総発揮値]; }
				set { this[tableCard.column除外総発揮値] = value; }
			}

			public int スキル発揮
			{
				get { return (int)this[tableCard.columnスキル発揮]; }
				set { this[tableCard.columnスキル発揮] = value; }
			}

			public bool スキル発動
			{
				get { return (bool)this[tableCard.columnスキル発動]; }
				// Unlike the other bool properties, this one reads false on a new row because of
				// the column default set in InitClass.
				set { this[tableCard.columnスキル発動] = value; }
			}
		}
	}
}
