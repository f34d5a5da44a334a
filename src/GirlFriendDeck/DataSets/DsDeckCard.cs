/*
 * Keeps deck card rows in memory in a typed DataSet holding one DeckCard table, with every column
 * built in code rather than read from a schema. The DsDeckCard constructor creates a
 * DeckCardDataTable, whose own constructor runs InitClass to create the columns and keep each
 * DataColumn in a field. DeckCardRow properties read and write through those fields. Cloning the
 * set or the table runs InitVars, which finds the fields again by column name, so every name
 * string in InitClass must match its twin in InitVars. No key or constraint is declared, so
 * several rows may carry the same ID.
 */
using System;
using System.Data;

namespace GirlFriendDeck.DataSets
{
	/// <summary>
	/// 選抜選択のカード (メモリのみ)
	/// </summary>
	public partial class DsDeckCard : DataSet
	{
		/// <summary>
		/// Typed handle to the single table, handed out by the DeckCard property. InitVars
		/// reassigns it after a clone so that it points at the table held in that set's own Tables
		/// collection.
		/// </summary>
		private DeckCardDataTable tableDeckCard;

		public DsDeckCard()
		{
			// DataSetName and Namespace are the root element name and XML namespace ADO.NET uses
			// when the set is written or read as XML. Nothing in memory depends on them.
			DataSetName = "DsDeckCard";
			Namespace = "http://tempuri.org/DsDeckCard.xsd";
			tableDeckCard = new DeckCardDataTable();
			// Adding the table is what makes it findable as "DeckCard" through Tables. After this
			// constructor the set holds exactly that one table.
			Tables.Add(tableDeckCard);
		}

		public DeckCardDataTable DeckCard
		{
			get { return tableDeckCard; }
		}

		/// <summary>
		/// DataSet.Clone copies structure but not rows. The result is cast back to DsDeckCard and
		/// passed through InitVars so that its typed field refers to the DeckCard table inside the
		/// clone.
		/// </summary>
		public override DataSet Clone()
		{
			var cln = (DsDeckCard)base.Clone();
			cln.InitVars();
			return cln;
		}

		/// <summary>
		/// The lookup goes by the name "DeckCard". If no such table is present, the indexer yields
		/// null and the next call throws NullReferenceException. A table of another class makes the
		/// cast throw InvalidCastException.
		/// </summary>
		internal void InitVars()
		{
			tableDeckCard = (DeckCardDataTable)Tables["DeckCard"];
			tableDeckCard.InitVars();
		}

		public partial class DeckCardDataTable : TypedTableBase<DeckCardRow>
		{
			/// <summary>
			/// Each field holds one column created in InitClass. Row properties index by these
			/// DataColumn objects rather than by name, so a field left null makes the matching
			/// DeckCardRow property throw when it is used.
			/// </summary>
			internal DataColumn columnID;
			internal DataColumn column名前;
			internal DataColumn column姓名;
			internal DataColumn columnなまえ;
			internal DataColumn columnName;
			internal DataColumn column属性;
			internal DataColumn columnLv;
			internal DataColumn column成長;
			internal DataColumn columnコスト;
			internal DataColumn column進展;
			internal DataColumn column好感度;
			internal DataColumn columnレア;
			internal DataColumn column攻援;
			internal DataColumn column攻コスパ;
			internal DataColumn column攻ボーナス;
			internal DataColumn column守援;
			internal DataColumn column守コスパ;
			internal DataColumn column守ボーナス;
			internal DataColumn columnスキル;
			internal DataColumn column攻スキル;
			internal DataColumn column守スキル;
			internal DataColumn columnスキル対象;
			internal DataColumn column自スキル;
			internal DataColumn columnDownスキル;
			internal DataColumn columnボーナス;
			internal DataColumn columnスイッチ;
			internal DataColumn columnスイッチモード;
			internal DataColumn columnダミー;
			internal DataColumn column表示順;
			internal DataColumn columnフリー1;
			internal DataColumn columnフリー2;
			internal DataColumn columnフリー3;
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
			internal DataColumn column学年;
			internal DataColumn column部活;
			internal DataColumn column画像;
			internal DataColumn column選抜選択;
			internal DataColumn columnぷち効果;
			internal DataColumn column主センバツ;
			internal DataColumn column主総発揮値;
			internal DataColumn column副センバツ;
			internal DataColumn column副総発揮値;

			/// <summary>
			/// The name "DeckCard" must agree with the name DsDeckCard.InitVars looks up. InitClass
			/// then adds the columns in a fixed sequence, so ordinals follow it: ID is 0, 名前 is 1
			/// and 副総発揮値 is the last.
			/// </summary>
			public DeckCardDataTable()
			{
				TableName = "DeckCard";
				InitClass();
			}

			/// <summary>
			/// Only 表示順 has a public DataColumn accessor. The other column fields are internal, so
			/// code outside this assembly reaches those columns only by name through Columns.
			/// </summary>
			public DataColumn 表示順Column
			{
				get { return column表示順; }
			}

			/// <summary>
			/// The row should come from NewDeckCardRow on this same table. DataRowCollection.Add
			/// throws ArgumentException for a row that already belongs to this or another table.
			/// </summary>
			public void AddDeckCardRow(DeckCardRow row)
			{
				Rows.Add(row);
			}

			/// <summary>
			/// NewRow builds the row through NewRowFromBuilder, which is why this cast holds. The
			/// row stays detached until AddDeckCardRow. Every column starts as DBNull because none
			/// sets a DefaultValue, so each typed getter except 画像 throws InvalidCastException
			/// until that column is assigned.
			/// </summary>
			public DeckCardRow NewDeckCardRow()
			{
				return (DeckCardRow)NewRow();
			}

			/// <summary>
			/// Rows.Remove takes the row out at once instead of leaving it in the Deleted state. No
			/// pending deletion is left for GetChanges or RejectChanges to see.
			/// </summary>
			public void RemoveDeckCardRow(DeckCardRow row)
			{
				Rows.Remove(row);
			}

			/// <summary>
			/// The base clone makes its copy through CreateInstance, so the result really is a
			/// DeckCardDataTable and the cast succeeds. It carries columns but no rows. InitVars
			/// then points the column fields at the clone's own columns.
			/// </summary>
			public override DataTable Clone()
			{
				var cln = (DeckCardDataTable)base.Clone();
				cln.InitVars();
				return cln;
			}

			/// <summary>
			/// The base DataTable calls this whenever it needs a fresh instance for a clone or
			/// copy, which keeps such copies of the typed class rather than plain DataTable.
			/// </summary>
			protected override DataTable CreateInstance()
			{
				return new DeckCardDataTable();
			}

			/// <summary>
			/// Every assignment is a lookup by name. A string that does not match InitClass leaves
			/// its field null, and the failure shows only at run time, the first time a row
			/// property uses that field.
			/// </summary>
			internal void InitVars()
			{
				columnID = Columns["ID"];
				column名前 = Columns["名前"];
				column姓名 = Columns["姓名"];
				columnなまえ = Columns["なまえ"];
				columnName = Columns["Name"];
				column属性 = Columns["属性"];
				columnLv = Columns["Lv"];
				column成長 = Columns["成長"];
				columnコスト = Columns["コスト"];
				column進展 = Columns["進展"];
				column好感度 = Columns["好感度"];
				columnレア = Columns["レア"];
				column攻援 = Columns["攻援"];
				column攻コスパ = Columns["攻コスパ"];
				column攻ボーナス = Columns["攻ボーナス"];
				column守援 = Columns["守援"];
				column守コスパ = Columns["守コスパ"];
				column守ボーナス = Columns["守ボーナス"];
				columnスキル = Columns["スキル"];
				column攻スキル = Columns["攻スキル"];
				column守スキル = Columns["守スキル"];
				columnスキル対象 = Columns["スキル対象"];
				column自スキル = Columns["自スキル"];
				columnDownスキル = Columns["Downスキル"];
				columnボーナス = Columns["ボーナス"];
				columnスイッチ = Columns["スイッチ"];
				columnスイッチモード = Columns["スイッチモード"];
				columnダミー = Columns["ダミー"];
				column表示順 = Columns["表示順"];
				columnフリー1 = Columns["フリー1"];
				columnフリー2 = Columns["フリー2"];
				columnフリー3 = Columns["フリー3"];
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
				column学年 = Columns["学年"];
				column部活 = Columns["部活"];
				column画像 = Columns["画像"];
				column選抜選択 = Columns["選抜選択"];
				columnぷち効果 = Columns["ぷち効果"];
				column主センバツ = Columns["主センバツ"];
				column主総発揮値 = Columns["主総発揮値"];
				column副センバツ = Columns["副センバツ"];
				column副総発揮値 = Columns["副総発揮値"];
			}

			/// <summary>
			/// Creates all 53 columns with only a name and a CLR type. AllowDBNull stays true, and
			/// there is no DefaultValue, MaxLength or expression, so stored values are checked only
			/// against the column type. Inserting a column anywhere shifts the ordinal of every
			/// later one.
			/// </summary>
			private void InitClass()
			{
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
				column属性 = new DataColumn("属性", typeof(string));
				Columns.Add(column属性);
				// The numeric columns are int. Typed properties can only pass int, but a value set
				// through the name indexer that cannot convert, such as "abc", makes the DataRow
				// indexer throw ArgumentException.
				columnLv = new DataColumn("Lv", typeof(int));
				Columns.Add(columnLv);
				column成長 = new DataColumn("成長", typeof(int));
				Columns.Add(column成長);
				columnコスト = new DataColumn("コスト", typeof(int));
				Columns.Add(columnコスト);
				column進展 = new DataColumn("進展", typeof(int));
				Columns.Add(column進展);
				column好感度 = new DataColumn("好感度", typeof(int));
				Columns.Add(column好感度);
				columnレア = new DataColumn("レア", typeof(string));
				Columns.Add(columnレア);
				column攻援 = new DataColumn("攻援", typeof(int));
				Columns.Add(column攻援);
				column攻コスパ = new DataColumn("攻コスパ", typeof(int));
				Columns.Add(column攻コスパ);
				column攻ボーナス = new DataColumn("攻ボーナス", typeof(int));
				Columns.Add(column攻ボーナス);
				column守援 = new DataColumn("守援", typeof(int));
				Columns.Add(column守援);
				column守コスパ = new DataColumn("守コスパ", typeof(int));
				Columns.Add(column守コスパ);
				column守ボーナス = new DataColumn("守ボーナス", typeof(int));
				Columns.Add(column守ボーナス);
				columnスキル = new DataColumn("スキル", typeof(string));
				Columns.Add(columnスキル);
				// 攻スキル and 守スキル are the only double columns in this table. Their getters unbox to
				// double, so the stored fraction, for example 0.25, reaches the caller unrounded.
				column攻スキル = new DataColumn("攻スキル", typeof(double));
				Columns.Add(column攻スキル);
				column守スキル = new DataColumn("守スキル", typeof(double));
				Columns.Add(column守スキル);
				columnスキル対象 = new DataColumn("スキル対象", typeof(string));
				Columns.Add(columnスキル対象);
				// The bool columns, 自スキル, Downスキル, スイッチ, スイッチモード, ダミー and 選抜選択, have no default
				// either. On a new row they hold DBNull rather than false, and their getters throw
				// until they are set.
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
				column表示順 = new DataColumn("表示順", typeof(int));
				Columns.Add(column表示順);
				columnフリー1 = new DataColumn("フリー1", typeof(string));
				Columns.Add(columnフリー1);
				columnフリー2 = new DataColumn("フリー2", typeof(string));
				Columns.Add(columnフリー2);
				columnフリー3 = new DataColumn("フリー3", typeof(string));
				Columns.Add(columnフリー3);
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
				column学年 = new DataColumn("学年", typeof(string));
				Columns.Add(column学年);
				column部活 = new DataColumn("部活", typeof(string));
				Columns.Add(column部活);
				// 画像 is typed object. It accepts a value of any type, and its row property hands
				// the stored value back without a cast.
				column画像 = new DataColumn("画像", typeof(object));
				Columns.Add(column画像);
				column選抜選択 = new DataColumn("選抜選択", typeof(bool));
				Columns.Add(column選抜選択);
				columnぷち効果 = new DataColumn("ぷち効果", typeof(int));
				Columns.Add(columnぷち効果);
				column主センバツ = new DataColumn("主センバツ", typeof(int));
				Columns.Add(column主センバツ);
				column主総発揮値 = new DataColumn("主総発揮値", typeof(int));
				Columns.Add(column主総発揮値);
				column副センバツ = new DataColumn("副センバツ", typeof(int));
				Columns.Add(column副センバツ);
				column副総発揮値 = new DataColumn("副総発揮値", typeof(int));
				Columns.Add(column副総発揮値);
			}

			/// <summary>
			/// Rows made by NewRow come through here, so they are DeckCardRow instances. That is
			/// what allows the cast in NewDeckCardRow.
			/// </summary>
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new DeckCardRow(builder);
			}

			/// <summary>
			/// Reports DeckCardRow to the base DataTable as the row class of this table, matching
			/// what NewRowFromBuilder produces.
			/// </summary>
			protected override Type GetRowType()
			{
				return typeof(DeckCardRow);
			}
		}

		public partial class DeckCardRow : DataRow
		{
			/// <summary>
			/// Cached once from the row's Table at construction. Each property can then reach its
			/// column field without recasting, and the link holds even while the row is detached.
			/// </summary>
			private DeckCardDataTable tableDeckCard;

			/// <summary>
			/// The cast succeeds for builders handed out by DeckCardDataTable. A builder coming
			/// from a table of another class makes it throw InvalidCastException.
			/// </summary>
			internal DeckCardRow(DataRowBuilder rb) : base(rb)
			{
				tableDeckCard = (DeckCardDataTable)Table;
			}

			public string ID
			{
				// Each getter is a direct cast of the indexer result. A DBNull value throws
				// InvalidCastException instead of giving null or zero, so test with IsNull(column)
				// before reading a column that may be unset.
				get { return (string)this[tableDeckCard.columnID]; }
				// Setters write through the DataRow indexer. That raises the table's
				// ColumnChanging and ColumnChanged events, and on an attached row the new value
				// becomes the current version until AcceptChanges or RejectChanges.
				set { this[tableDeckCard.columnID] = value; }
			}

			public string 名前
			{
				get { return (string)this[tableDeckCard.column名前]; }
				set { this[tableDeckCard.column名前] = value; }
			}

			public string 姓名
			{
				get { return (string)this[tableDeckCard.column姓名]; }
				set { this[tableDeckCard.column姓名] = value; }
			}

			public string なまえ
			{
				get { return (string)this[tableDeckCard.columnなまえ]; }
				set { this[tableDeckCard.columnなまえ] = value; }
			}

			public string Name
			{
				get { return (string)this[tableDeckCard.columnName]; }
				set { this[tableDeckCard.columnName] = value; }
			}

			public string 属性
			{
				get { return (string)this[tableDeckCard.column属性]; }
				set { this[tableDeckCard.column属性] = value; }
			}

			public int Lv
			{
				// For int properties the cast is an unboxing. Besides failing on DBNull it needs
				// the stored box to be exactly int, which the column type enforces because the
				// indexer converts on write.
				get { return (int)this[tableDeckCard.columnLv]; }
				set { this[tableDeckCard.columnLv] = value; }
			}

			public int 成長
			{
				get { return (int)this[tableDeckCard.column成長]; }
				set { this[tableDeckCard.column成長] = value; }
			}

			public int コスト
			{
				get { return (int)this[tableDeckCard.columnコスト]; }
				set { this[tableDeckCard.columnコスト] = value; }
			}

			public int 進展
			{
				get { return (int)this[tableDeckCard.column進展]; }
				set { this[tableDeckCard.column進展] = value; }
			}

			public int 好感度
			{
				get { return (int)this[tableDeckCard.column好感度]; }
				set { this[tableDeckCard.column好感度] = value; }
			}

			public string レア
			{
				get { return (string)this[tableDeckCard.columnレア]; }
				set { this[tableDeckCard.columnレア] = value; }
			}

			public int 攻援
			{
				get { return (int)this[tableDeckCard.column攻援]; }
				set { this[tableDeckCard.column攻援] = value; }
			}

			public int 攻コスパ
			{
				get { return (int)this[tableDeckCard.column攻コスパ]; }
				set { this[tableDeckCard.column攻コスパ] = value; }
			}

			public int 攻ボーナス
			{
				get { return (int)this[tableDeckCard.column攻ボーナス]; }
				set { this[tableDeckCard.column攻ボーナス] = value; }
			}

			public int 守援
			{
				get { return (int)this[tableDeckCard.column守援]; }
				set { this[tableDeckCard.column守援] = value; }
			}

			public int 守コスパ
			{
				get { return (int)this[tableDeckCard.column守コスパ]; }
				set { this[tableDeckCard.column守コスパ] = value; }
			}

			public int 守ボーナス
			{
				get { return (int)this[tableDeckCard.column守ボーナス]; }
				set { this[tableDeckCard.column守ボーナス] = value; }
			}

			public string スキル
			{
				get { return (string)this[tableDeckCard.columnスキル]; }
				set { this[tableDeckCard.columnスキル] = value; }
			}

			public double 攻スキル
			{
				// As with the int columns, the unboxing fails only on DBNull, since the column
				// converts any accepted value to double when it is stored.
				get { return (double)this[tableDeckCard.column攻スキル]; }
				set { this[tableDeckCard.column攻スキル] = value; }
			}

			public double 守スキル
			{
				get { return (double)this[tableDeckCard.column守スキル]; }
				set { this[tableDeckCard.column守スキル] = value; }
			}

			public string スキル対象
			{
				get { return (string)this[tableDeckCard.columnスキル対象]; }
				set { this[tableDeckCard.columnスキル対象] = value; }
			}

			public bool 自スキル
			{
				get { return (bool)this[tableDeckCard.column自スキル]; }
				set { this[tableDeckCard.column自スキル] = value; }
			}

			public bool Downスキル
			{
				get { return (bool)this[tableDeckCard.columnDownスキル]; }
				set { this[tableDeckCard.columnDownスキル] = value; }
			}

			public int ボーナス
			{
				get { return (int)this[tableDeckCard.columnボーナス]; }
				set { this[tableDeckCard.columnボーナス] = value; }
			}

			public bool スイッチ
			{
				get { return (bool)this[tableDeckCard.columnスイッチ]; }
				set { this[tableDeckCard.columnスイッチ] = value; }
			}

			public bool スイッチモード
			{
				get { return (bool)this[tableDeckCard.columnスイッチモード]; }
				set { this[tableDeckCard.columnスイッチモード] = value; }
			}

			public bool ダミー
			{
				get { return (bool)this[tableDeckCard.columnダミー]; }
				set { this[tableDeckCard.columnダミー] = value; }
			}

			public int 表示順
			{
				get { return (int)this[tableDeckCard.column表示順]; }
				set { this[tableDeckCard.column表示順] = value; }
			}

			public string フリー1
			{
				get { return (string)this[tableDeckCard.columnフリー1]; }
				set { this[tableDeckCard.columnフリー1] = value; }
			}

			public string フリー2
			{
				get { return (string)this[tableDeckCard.columnフリー2]; }
				set { this[tableDeckCard.columnフリー2] = value; }
			}

			public string フリー3
			{
				get { return (string)this[tableDeckCard.columnフリー3]; }
				set { this[tableDeckCard.columnフリー3] = value; }
			}

			public string 攻選抜ボーナス1
			{
				get { return (string)this[tableDeckCard.column攻選抜ボーナス1]; }
				set { this[tableDeckCard.column攻選抜ボーナス1] = value; }
			}

			public string 攻選抜ボーナス2
			{
				get { return (string)this[tableDeckCard.column攻選抜ボーナス2]; }
				set { this[tableDeckCard.column攻選抜ボーナス2] = value; }
			}

			public string 攻選抜ボーナス3
			{
				get { return (string)this[tableDeckCard.column攻選抜ボーナス3]; }
				set { this[tableDeckCard.column攻選抜ボーナス3] = value; }
			}

			public string 攻選抜ボーナス4
			{
				get { return (string)this[tableDeckCard.column攻選抜ボーナス4]; }
				set { this[tableDeckCard.column攻選抜ボーナス4] = value; }
			}

			public string 攻選抜ボーナス5
			{
				get { return (string)this[tableDeckCard.column攻選抜ボーナス5]; }
				set { this[tableDeckCard.column攻選抜ボーナス5] = value; }
			}

			public string 攻選抜ボーナス6
			{
				get { return (string)this[tableDeckCard.column攻選抜ボーナス6]; }
				set { this[tableDeckCard.column攻選抜ボーナス6] = value; }
			}

			public string 守選抜ボーナス1
			{
				get { return (string)this[tableDeckCard.column守選抜ボーナス1]; }
				set { this[tableDeckCard.column守選抜ボーナス1] = value; }
			}

			public string 守選抜ボーナス2
			{
				get { return (string)this[tableDeckCard.column守選抜ボーナス2]; }
				set { this[tableDeckCard.column守選抜ボーナス2] = value; }
			}

			public string 守選抜ボーナス3
			{
				get { return (string)this[tableDeckCard.column守選抜ボーナス3]; }
				set { this[tableDeckCard.column守選抜ボーナス3] = value; }
			}

			public string 守選抜ボーナス4
			{
				get { return (string)this[tableDeckCard.column守選抜ボーナス4]; }
				set { this[tableDeckCard.column守選抜ボーナス4] = value; }
			}

			public string 守選抜ボーナス5
			{
				get { return (string)this[tableDeckCard.column守選抜ボーナス5]; }
				set { this[tableDeckCard.column守選抜ボーナス5] = value; }
			}

			public string 守選抜ボーナス6
			{
				get { return (string)this[tableDeckCard.column守選抜ボーナス6]; }
				set { this[tableDeckCard.column守選抜ボーナス6] = value; }
			}

			public string 学年
			{
				get { return (string)this[tableDeckCard.column学年]; }
				set { this[tableDeckCard.column学年] = value; }
			}

			public string 部活
			{
				get { return (string)this[tableDeckCard.column部活]; }
				set { this[tableDeckCard.column部活] = value; }
			}

			public object 画像
			{
				// Without a cast this getter never throws on an unset row. It returns
				// DBNull.Value, so callers must test for it before using the value as an image or
				// other object.
				get { return this[tableDeckCard.column画像]; }
				set { this[tableDeckCard.column画像] = value; }
			}

			public bool 選抜選択
			{
				// 選抜選択 is a plain stored bool like the other flags. Nothing here derives it from
				// other columns, so whoever fills the row decides its value.
				get { return (bool)this[tableDeckCard.column選抜選択]; }
				set { this[tableDeckCard.column選抜選択] = value; }
			}

			public int ぷち効果
			{
				get { return (int)this[tableDeckCard.columnぷち効果]; }
				set { this[tableDeckCard.columnぷち効果] = value; }
			}

			public int 主センバツ
			{
				get { return (int)this[tableDeckCard.column主センバツ]; }
				set { this[tableDeckCard.column主センバツ] = value; }
			}

			public int 主総発揮値
			{
				get { return (int)this[tableDeckCard.column主総発揮値]; }
				set { this[tableDeckCard.column主総発揮値] = value; }
			}

			public int 副センバツ
			{
				get { return (int)this[tableDeckCard.column副センバツ]; }
				set { this[tableDeckCard.column副センバツ] = value; }
			}

			public int 副総発揮値
			{
				get { return (int)this[tableDeckCard.column副総発揮値]; }
				set { this[tableDeckCard.column副総発揮値] = value; }
			}
		}
	}
}
