/*
 * Holds one deck in memory as a DataSet of three typed tables. デッキ情報 holds deck-level values: a
 * name, a type, a cost and a total. MainDeck and SubDeck declare the same seven columns: string
 * ID, 名前, スキル and 属性, and int コスト, 攻援 and 守援. Rows are created with a table's New…Row, filled
 * through typed properties that reach cells via column fields cached on the table, and attached
 * with Add…Row. Clone copies the structure, and InitVars then rebinds the cached table and column
 * fields by name.
 */
using System;
using System.Data;

namespace GirlFriendDeck.DataSets
{
	/// <summary>
	/// デッキの中身 (Deck/&lt;Atk|Def|Event|EventH&gt;Deck_&lt;番号&gt;.xml)
	/// </summary>
	public partial class DsUserDeck : DataSet
	{
		/// <summary>
		/// Set in the constructor and set again by InitVars after a clone.
		/// </summary>
		private デッキ情報DataTable tableデッキ情報;
		private MainDeckDataTable tableMainDeck;
		private SubDeckDataTable tableSubDeck;

		/// <summary>
		/// The table names registered here must match the strings InitVars uses in Tables[...].
		/// </summary>
		public DsUserDeck()
		{
			DataSetName = "DsUserDeck";
			Namespace = "http://tempuri.org/DsUserDeck.xsd";
			tableデッキ情報 = new デッキ情報DataTable();
			Tables.Add(tableデッキ情報);
			tableMainDeck = new MainDeckDataTable();
			Tables.Add(tableMainDeck);
			tableSubDeck = new SubDeckDataTable();
			Tables.Add(tableSubDeck);
		}

		public デッキ情報DataTable デッキ情報
		{
			get { return tableデッキ情報; }
		}

		public MainDeckDataTable MainDeck
		{
			get { return tableMainDeck; }
		}

		public SubDeckDataTable SubDeck
		{
			get { return tableSubDeck; }
		}

		/// <summary>
		/// The copy has the same schema and no rows. InitVars makes MainDeck, SubDeck and デッキ情報
		/// return the copy's tables.
		/// </summary>
		public override DataSet Clone()
		{
			var cln = (DsUserDeck)base.Clone();
			cln.InitVars();
			return cln;
		}

		/// <summary>
		/// If a table name is missing, the cast yields null and the InitVars call after it throws
		/// NullReferenceException.
		/// </summary>
		internal void InitVars()
		{
			tableデッキ情報 = (デッキ情報DataTable)Tables["デッキ情報"];
			tableデッキ情報.InitVars();
			tableMainDeck = (MainDeckDataTable)Tables["MainDeck"];
			tableMainDeck.InitVars();
			tableSubDeck = (SubDeckDataTable)Tables["SubDeck"];
			tableSubDeck.InitVars();
		}

		public partial class デッキ情報DataTable : TypedTableBase<デッキ情報Row>
		{
			/// <summary>
			/// 名前 and デッキタイプ are strings; コスト and 総発揮値 are ints.
			/// </summary>
			internal DataColumn column名前;
			internal DataColumn columnデッキタイプ;
			internal DataColumn columnコスト;
			internal DataColumn column総発揮値;

			public デッキ情報DataTable()
			{
				TableName = "デッキ情報";
				InitClass();
			}

			public void Addデッキ情報Row(デッキ情報Row row)
			{
				Rows.Add(row);
			}

			/// <summary>
			/// The new row is detached and every cell is DBNull until assigned.
			/// </summary>
			public デッキ情報Row Newデッキ情報Row()
			{
				return (デッキ情報Row)NewRow();
			}

			public override DataTable Clone()
			{
				var cln = (デッキ情報DataTable)base.Clone();
				cln.InitVars();
				return cln;
			}

			protected override DataTable CreateInstance()
			{
				return new デッキ情報DataTable();
			}

			/// <summary>
			/// A name missing from Columns leaves its field null, and every accessor that uses that
			/// field then fails.
			/// </summary>
			internal void InitVars()
			{
				column名前 = Columns["名前"];
				columnデッキタイプ = Columns["デッキタイプ"];
				columnコスト = Columns["コスト"];
				column総発揮値 = Columns["総発揮値"];
			}

			private void InitClass()
			{
				column名前 = new DataColumn("名前", typeof(string));
				Columns.Add(column名前);
				columnデッキタイプ = new DataColumn("デッキタイプ", typeof(string));
				Columns.Add(columnデッキタイプ);
				columnコスト = new DataColumn("コスト", typeof(int));
				Columns.Add(columnコスト);
				column総発揮値 = new DataColumn("総発揮値", typeof(int));
				Columns.Add(column総発揮値);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new デッキ情報Row(builder);
			}

			protected override Type GetRowType()
			{
				return typeof(デッキ情報Row);
			}
		}

		public partial class デッキ情報Row : DataRow
		{
			private デッキ情報DataTable tableデッキ情報;

			internal デッキ情報Row(DataRowBuilder rb) : base(rb)
			{
				tableデッキ情報 = (デッキ情報DataTable)Table;
			}

			public string 名前
			{
				get { return (string)this[tableデッキ情報.column名前]; }
				set { this[tableデッキ情報.column名前] = value; }
			}

			public string デッキタイプ
			{
				get { return (string)this[tableデッキ情報.columnデッキタイプ]; }
				set { this[tableデッキ情報.columnデッキタイプ] = value; }
			}

			public int コスト
			{
				get { return (int)this[tableデッキ情報.columnコスト]; }
				set { this[tableデッキ情報.columnコスト] = value; }
			}

			/// <summary>
			/// Unboxes as int, so an unset cell throws InvalidCastException.
			/// </summary>
			public int 総発揮値
			{
				get { return (int)this[tableデッキ情報.column総発揮値]; }
				set { this[tableデッキ情報.column総発揮値] = value; }
			}
		}

		public partial class MainDeckDataTable : TypedTableBase<MainDeckRow>
		{
			/// <summary>
			/// Has the same columns as SubDeckDataTable, but the row types differ. Moving a card
			/// between the two tables means creating a row in the target table and copying each
			/// property.
			/// </summary>
			internal DataColumn columnID;
			internal DataColumn column名前;
			internal DataColumn columnコスト;
			internal DataColumn columnスキル;
			internal DataColumn column属性;
			internal DataColumn column攻援;
			internal DataColumn column守援;

			public MainDeckDataTable()
			{
				TableName = "MainDeck";
				InitClass();
			}

			/// <summary>
			/// Throws ArgumentException if the row already belongs to a table, including SubDeck.
			/// </summary>
			public void AddMainDeckRow(MainDeckRow row)
			{
				Rows.Add(row);
			}

			public MainDeckRow NewMainDeckRow()
			{
				return (MainDeckRow)NewRow();
			}

			public override DataTable Clone()
			{
				var cln = (MainDeckDataTable)base.Clone();
				cln.InitVars();
				return cln;
			}

			protected override DataTable CreateInstance()
			{
				return new MainDeckDataTable();
			}

			internal void InitVars()
			{
				columnID = Columns["ID"];
				column名前 = Columns["名前"];
				columnコスト = Columns["コスト"];
				columnスキル = Columns["スキル"];
				column属性 = Columns["属性"];
				column攻援 = Columns["攻援"];
				column守援 = Columns["守援"];
			}

			/// <summary>
			/// Here 攻援 and 守援 are int columns, unlike the bool columns with those names in the
			/// settings 声援 table.
			/// </summary>
			private void InitClass()
			{
				columnID = new DataColumn("ID", typeof(string));
				Columns.Add(columnID);
				column名前 = new DataColumn("名前", typeof(string));
				Columns.Add(column名前);
				columnコスト = new DataColumn("コスト", typeof(int));
				Columns.Add(columnコスト);
				columnスキル = new DataColumn("スキル", typeof(string));
				Columns.Add(columnスキル);
				column属性 = new DataColumn("属性", typeof(string));
				Columns.Add(column属性);
				column攻援 = new DataColumn("攻援", typeof(int));
				Columns.Add(column攻援);
				column守援 = new DataColumn("守援", typeof(int));
				Columns.Add(column守援);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new MainDeckRow(builder);
			}

			protected override Type GetRowType()
			{
				return typeof(MainDeckRow);
			}
		}

		public partial class MainDeckRow : DataRow
		{
			private MainDeckDataTable tableMainDeck;

			internal MainDeckRow(DataRowBuilder rb) : base(rb)
			{
				tableMainDeck = (MainDeckDataTable)Table;
			}

			/// <summary>
			/// ID is a string, and its getter throws while the cell is DBNull.
			/// </summary>
			public string ID
			{
				get { return (string)this[tableMainDeck.columnID]; }
				set { this[tableMainDeck.columnID] = value; }
			}

			public string 名前
			{
				get { return (string)this[tableMainDeck.column名前]; }
				set { this[tableMainDeck.column名前] = value; }
			}

			public int コスト
			{
				get { return (int)this[tableMainDeck.columnコスト]; }
				set { this[tableMainDeck.columnコスト] = value; }
			}

			public string スキル
			{
				get { return (string)this[tableMainDeck.columnスキル]; }
				set { this[tableMainDeck.columnスキル] = value; }
			}

			public string 属性
			{
				get { return (string)this[tableMainDeck.column属性]; }
				set { this[tableMainDeck.column属性] = value; }
			}

			/// <summary>
			/// Unboxes as int, so it throws InvalidCastException until a value is assigned.
			/// </summary>
			public int 攻援
			{
				get { return (int)this[tableMainDeck.column攻援]; }
				set { this[tableMainDeck.column攻援] = value; }
			}

			public int 守援
			{
				get { return (int)this[tableMainDeck.column守援]; }
				set { this[tableMainDeck.column守援] = value; }
			}
		}

		public partial class SubDeckDataTable : TypedTableBase<SubDeckRow>
		{
			internal DataColumn columnID;
			internal DataColumn column名前;
			internal DataColumn columnコスト;
			internal DataColumn columnスキル;
			internal DataColumn column属性;
			internal DataColumn column攻援;
			internal DataColumn column守援;

			public SubDeckDataTable()
			{
				TableName = "SubDeck";
				InitClass();
			}

			/// <summary>
			/// Accepts only a SubDeckRow, normally one from NewSubDeckRow that has not yet been
			/// attached.
			/// </summary>
			public void AddSubDeckRow(SubDeckRow row)
			{
				Rows.Add(row);
			}

			public SubDeckRow NewSubDeckRow()
			{
				return (SubDeckRow)NewRow();
			}

			public override DataTable Clone()
			{
				var cln = (SubDeckDataTable)base.Clone();
				cln.InitVars();
				return cln;
			}

			protected override DataTable CreateInstance()
			{
				return new SubDeckDataTable();
			}

			internal void InitVars()
			{
				columnID = Columns["ID"];
				column名前 = Columns["名前"];
				columnコスト = Columns["コスト"];
				columnスキル = Columns["スキル"];
				column属性 = Columns["属性"];
				column攻援 = Columns["攻援"];
				column守援 = Columns["守援"];
			}

			/// <summary>
			/// Must stay in step with MainDeckDataTable.InitClass if both decks are to carry the
			/// same fields; nothing in the code checks this.
			/// </summary>
			private void InitClass()
			{
				columnID = new DataColumn("ID", typeof(string));
				Columns.Add(columnID);
				column名前 = new DataColumn("名前", typeof(string));
				Columns.Add(column名前);
				columnコスト = new DataColumn("コスト", typeof(int));
				Columns.Add(columnコスト);
				columnスキル = new DataColumn("スキル", typeof(string));
				Columns.Add(columnスキル);
				column属性 = new DataColumn("属性", typeof(string));
				Columns.Add(column属性);
				column攻援 = new DataColumn("攻援", typeof(int));
				Columns.Add(column攻援);
				column守援 = new DataColumn("守援", typeof(int));
				Columns.Add(column守援);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new SubDeckRow(builder);
			}

			protected override Type GetRowType()
			{
				return typeof(SubDeckRow);
			}
		}

		public partial class SubDeckRow : DataRow
		{
			private SubDeckDataTable tableSubDeck;

			/// <summary>
			/// Caches the owning table so property accessors can reach the column handles.
			/// </summary>
			internal SubDeckRow(DataRowBuilder rb) : base(rb)
			{
				tableSubDeck = (SubDeckDataTable)Table;
			}

			public string ID
			{
				get { return (string)this[tableSubDeck.columnID]; }
				set { this[tableSubDeck.columnID] = value; }
			}

			public string 名前
			{
				get { return (string)this[tableSubDeck.column名前]; }
				set { this[tableSubDeck.column名前] = value; }
			}

			public int コスト
			{
				get { return (int)this[tableSubDeck.columnコスト]; }
				set { this[tableSubDeck.columnコスト] = value; }
			}

			public string スキル
			{
				get { return (string)this[tableSubDeck.columnスキル]; }
				set { this[tableSubDeck.columnスキル] = value; }
			}

			public string 属性
			{
				get { return (string)this[tableSubDeck.column属性]; }
				set { this[tableSubDeck.column属性] = value; }
			}

			/// <summary>
			/// Unboxes as int, so a cell that was never set throws rather than reading as zero.
			/// </summary>
			public int 攻援
			{
				get { return (int)this[tableSubDeck.column攻援]; }
				set { this[tableSubDeck.column攻援] = value; }
			}

			public int 守援
			{
				get { return (int)this[tableSubDeck.column守援]; }
				set { this[tableSubDeck.column守援] = value; }
			}
		}
	}
}
