/*
 * Holds the program's settings in memory as a DataSet with four typed tables. System has one
 * string Version column, Bonus has seven int columns, 声援 has a string name, five double values and
 * three bool flags, and センバツ has five int columns named Lv1 to Lv5. The constructor builds each
 * table and registers it, and each table's own constructor declares its columns. The typed row
 * classes read and write cells through column fields cached on their owning table. Clone, on the
 * set or on a table, copies the structure and then calls InitVars, which rebinds those cached
 * fields by table and column name.
 */
using System;
using System.Data;

namespace GirlFriendDeck.DataSets
{
	/// <summary>
	/// システム設定 (system_settings.xml)
	/// </summary>
	public partial class DsSystemSetting : DataSet
	{
		/// <summary>
		/// These cached table references are set by the constructor and set again from Tables by
		/// name in InitVars after a clone.
		/// </summary>
		private SystemDataTable tableSystem;
		private BonusDataTable tableBonus;
		private 声援DataTable table声援;
		private センバツDataTable tableセンバツ;

		/// <summary>
		/// The order of the Add calls fixes the order of Tables. The table names set in each table
		/// constructor are the same strings InitVars looks up, and DataSet XML reading and writing
		/// uses them as element names, so renaming one without the other breaks the lookup.
		/// </summary>
		public DsSystemSetting()
		{
			DataSetName = "DsSystemSetting";
			Namespace = "http://tempuri.org/DsSystemSetting.xsd";
			tableSystem = new SystemDataTable();
			Tables.Add(tableSystem);
			tableBonus = new BonusDataTable();
			Tables.Add(tableBonus);
			table声援 = new 声援DataTable();
			Tables.Add(table声援);
			tableセンバツ = new センバツDataTable();
			Tables.Add(tableセンバツ);
		}

		public SystemDataTable System
		{
			get { return tableSystem; }
		}

		public BonusDataTable Bonus
		{
			get { return tableBonus; }
		}

		public 声援DataTable 声援
		{
			get { return table声援; }
		}

		public センバツDataTable センバツ
		{
			get { return tableセンバツ; }
		}

		/// <summary>
		/// base.Clone returns a DsSystemSetting with the same tables but no rows. InitVars then
		/// points the copy's typed properties at the copy's own tables.
		/// </summary>
		public override DataSet Clone()
		{
			var cln = (DsSystemSetting)base.Clone();
			cln.InitVars();
			return cln;
		}

		/// <summary>
		/// Each lookup casts the table found under that name. A missing name gives null, and the
		/// InitVars call that follows throws NullReferenceException.
		/// </summary>
		internal void InitVars()
		{
			tableSystem = (SystemDataTable)Tables["System"];
			tableSystem.InitVars();
			tableBonus = (BonusDataTable)Tables["Bonus"];
			tableBonus.InitVars();
			table声援 = (声援DataTable)Tables["声援"];
			table声援.InitVars();
			tableセンバツ = (センバツDataTable)Tables["センバツ"];
			tableセンバツ.InitVars();
		}

		public partial class SystemDataTable : TypedTableBase<SystemRow>
		{
			/// <summary>
			/// SystemRow reads its cell through this handle, so it must be set before any row
			/// accessor runs.
			/// </summary>
			internal DataColumn columnVersion;

			public SystemDataTable()
			{
				TableName = "System";
				InitClass();
			}

			public int Count
			{
				get { return Rows.Count; }
			}

			/// <summary>
			/// The index is zero-based over Rows, and an index outside 0 to Count-1 throws from the
			/// row collection.
			/// </summary>
			public SystemRow this[int index]
			{
				get { return (SystemRow)Rows[index]; }
			}

			/// <summary>
			/// Creates, fills and attaches a row in one call. ItemArray is positional, so the
			/// single value lands in Version only because Version is the only column; adding
			/// columns means extending this array in column order. Example: AddSystemRow("a")
			/// raises Count by one, and the new row's Version is "a".
			/// </summary>
			public SystemRow AddSystemRow(string Version)
			{
				var row = (SystemRow)NewRow();
				row.ItemArray = new object[] { Version };
				Rows.Add(row);
				return row;
			}

			public override DataTable Clone()
			{
				var cln = (SystemDataTable)base.Clone();
				cln.InitVars();
				return cln;
			}

			/// <summary>
			/// DataTable.Clone calls this to create the copy, so it must return the typed class or
			/// the cast in Clone fails.
			/// </summary>
			protected override DataTable CreateInstance()
			{
				return new SystemDataTable();
			}

			internal void InitVars()
			{
				columnVersion = Columns["Version"];
			}

			/// <summary>
			/// Declares the schema. Each column name here must match the string InitVars looks up.
			/// </summary>
			private void InitClass()
			{
				columnVersion = new DataColumn("Version", typeof(string));
				Columns.Add(columnVersion);
			}

			/// <summary>
			/// Makes NewRow, and rows loaded into the table, come back as SystemRow, so the casts
			/// in the indexer and AddSystemRow succeed.
			/// </summary>
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new SystemRow(builder);
			}

			/// <summary>
			/// Reports the row type to the base table, and it must agree with NewRowFromBuilder.
			/// </summary>
			protected override Type GetRowType()
			{
				return typeof(SystemRow);
			}
		}

		public partial class SystemRow : DataRow
		{
			/// <summary>
			/// The owning table is captured once at construction and used to reach its cached
			/// column handles.
			/// </summary>
			private SystemDataTable tableSystem;

			internal SystemRow(DataRowBuilder rb) : base(rb)
			{
				tableSystem = (SystemDataTable)Table;
			}

			/// <summary>
			/// The column has no default value, so a row whose Version was never set holds DBNull,
			/// and the getter's cast throws InvalidCastException.
			/// </summary>
			public string Version
			{
				get { return (string)this[tableSystem.columnVersion]; }
				set { this[tableSystem.columnVersion] = value; }
			}
		}

		public partial class BonusDataTable : TypedTableBase<BonusRow>
		{
			/// <summary>
			/// Seven int bonus columns, in the order InitClass adds them.
			/// </summary>
			internal DataColumn column同属性;
			internal DataColumn column部室;
			internal DataColumn column備品;
			internal DataColumn column部長;
			internal DataColumn column副部長;
			internal DataColumn column攻援隊長;
			internal DataColumn column守援隊長;

			public BonusDataTable()
			{
				TableName = "Bonus";
				InitClass();
			}

			public BonusRow this[int index]
			{
				get { return (BonusRow)Rows[index]; }
			}

			/// <summary>
			/// Expects a row from NewBonusRow with its values already set. Adding a row that
			/// already belongs to a table throws ArgumentException.
			/// </summary>
			public void AddBonusRow(BonusRow row)
			{
				Rows.Add(row);
			}

			/// <summary>
			/// Returns a detached row with this table's schema and DBNull in every column. Set the
			/// properties you will read, then pass the row to AddBonusRow.
			/// </summary>
			public BonusRow NewBonusRow()
			{
				return (BonusRow)NewRow();
			}

			public override DataTable Clone()
			{
				var cln = (BonusDataTable)base.Clone();
				cln.InitVars();
				return cln;
			}

			protected override DataTable CreateInstance()
			{
				return new BonusDataTable();
			}

			internal void InitVars()
			{
				// Rebinds all seven handles by name after a clone. A name missing from Columns
				// leaves its field null, and any accessor using it then fails.
				column同属性 = Columns["同属性"];
				column部室 = Columns["部室"];
				column備品 = Columns["備品"];
				column部長 = Columns["部長"];
				column副部長 = Columns["副部長"];
				column攻援隊長 = Columns["攻援隊長"];
				column守援隊長 = Columns["守援隊長"];
			}

			private void InitClass()
			{
				column同属性 = new DataColumn("同属性", typeof(int));
				Columns.Add(column同属性);
				column部室 = new DataColumn("部室", typeof(int));
				Columns.Add(column部室);
				column備品 = new DataColumn("備品", typeof(int));
				Columns.Add(column備品);
				column部長 = new DataColumn("部長", typeof(int));
				Columns.Add(column部長);
				column副部長 = new DataColumn("副部長", typeof(int));
				Columns.Add(column副部長);
				column攻援隊長 = new DataColumn("攻援隊長", typeof(int));
				Columns.Add(column攻援隊長);
				column守援隊長 = new DataColumn("守援隊長", typeof(int));
				Columns.Add(column守援隊長);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new BonusRow(builder);
			}

			protected override Type GetRowType()
			{
				return typeof(BonusRow);
			}
		}

		public partial class BonusRow : DataRow
		{
			private BonusDataTable tableBonus;

			internal BonusRow(DataRowBuilder rb) : base(rb)
			{
				tableBonus = (BonusDataTable)Table;
			}

			/// <summary>
			/// As with every accessor in this class, the getter unboxes the cell as int, so a cell
			/// never assigned (DBNull) throws InvalidCastException.
			/// </summary>
			public int 同属性
			{
				get { return (int)this[tableBonus.column同属性]; }
				set { this[tableBonus.column同属性] = value; }
			}

			public int 部室
			{
				get { return (int)this[tableBonus.column部室]; }
				set { this[tableBonus.column部室] = value; }
			}

			public int 備品
			{
				get { return (int)this[tableBonus.column備品]; }
				set { this[tableBonus.column備品] = value; }
			}

			public int 部長
			{
				get { return (int)this[tableBonus.column部長]; }
				set { this[tableBonus.column部長] = value; }
			}

			public int 副部長
			{
				get { return (int)this[tableBonus.column副部長]; }
				set { this[tableBonus.column副部長] = value; }
			}

			public int 攻援隊長
			{
				get { return (int)this[tableBonus.column攻援隊長]; }
				set { this[tableBonus.column攻援隊長] = value; }
			}

			public int 守援隊長
			{
				get { return (int)this[tableBonus.column守援隊長]; }
				set { this[tableBonus.column守援隊長] = value; }
			}
		}

		public partial class 声援DataTable : TypedTableBase<声援Row>
		{
			/// <summary>
			/// Columns are a string name, five double values and three bool flags.
			/// </summary>
			internal DataColumn column名前;
			internal DataColumn columnPower;
			internal DataColumn column自Power;
			internal DataColumn column同Power;
			internal DataColumn column全属Power;
			internal DataColumn column複属Power;
			internal DataColumn column攻援;
			internal DataColumn column守援;
			internal DataColumn columnDOWN;

			public 声援DataTable()
			{
				TableName = "声援";
				InitClass();
			}

			public void Add声援Row(声援Row row)
			{
				Rows.Add(row);
			}

			/// <summary>
			/// Returns a detached row with every cell DBNull. Fill it before calling Add声援Row.
			/// </summary>
			public 声援Row New声援Row()
			{
				return (声援Row)NewRow();
			}

			public override DataTable Clone()
			{
				var cln = (声援DataTable)base.Clone();
				cln.InitVars();
				return cln;
			}

			protected override DataTable CreateInstance()
			{
				return new 声援DataTable();
			}

			internal void InitVars()
			{
				column名前 = Columns["名前"];
				columnPower = Columns["Power"];
				column自Power = Columns["自Power"];
				column同Power = Columns["同Power"];
				column全属Power = Columns["全属Power"];
				column複属Power = Columns["複属Power"];
				column攻援 = Columns["攻援"];
				column守援 = Columns["守援"];
				columnDOWN = Columns["DOWN"];
			}

			/// <summary>
			/// The Power columns are double, while 攻援, 守援 and DOWN are bool. The deck tables use
			/// int for their 攻援 and 守援 columns, so values under those names do not carry over
			/// between the two schemas.
			/// </summary>
			private void InitClass()
			{
				column名前 = new DataColumn("名前", typeof(string));
				Columns.Add(column名前);
				columnPower = new DataColumn("Power", typeof(double));
				Columns.Add(columnPower);
				column自Power = new DataColumn("自Power", typeof(double));
				Columns.Add(column自Power);
				column同Power = new DataColumn("同Power", typeof(double));
				Columns.Add(column同Power);
				column全属Power = new DataColumn("全属Power", typeof(double));
				Columns.Add(column全属Power);
				column複属Power = new DataColumn("複属Power", typeof(double));
				Columns.Add(column複属Power);
				column攻援 = new DataColumn("攻援", typeof(bool));
				Columns.Add(column攻援);
				column守援 = new DataColumn("守援", typeof(bool));
				Columns.Add(column守援);
				columnDOWN = new DataColumn("DOWN", typeof(bool));
				Columns.Add(columnDOWN);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new 声援Row(builder);
			}

			protected override Type GetRowType()
			{
				return typeof(声援Row);
			}
		}

		public partial class 声援Row : DataRow
		{
			private 声援DataTable table声援;

			internal 声援Row(DataRowBuilder rb) : base(rb)
			{
				table声援 = (声援DataTable)Table;
			}

			public string 名前
			{
				get { return (string)this[table声援.column名前]; }
				set { this[table声援.column名前] = value; }
			}

			public double Power
			{
				// Unboxes as double, so a DBNull cell throws rather than reading as zero.
				get { return (double)this[table声援.columnPower]; }
				set { this[table声援.columnPower] = value; }
			}

			public double 自Power
			{
				get { return (double)this[table声援.column自Power]; }
				set { this[table声援.column自Power] = value; }
			}

			public double 同Power
			{
				get { return (double)this[table声援.column同Power]; }
				set { this[table声援.column同Power] = value; }
			}

			public double 全属Power
			{
				get { return (double)this[table声援.column全属Power]; }
				set { this[table声援.column全属Power] = value; }
			}

			public double 複属Power
			{
				get { return (double)this[table声援.column複属Power]; }
				set { this[table声援.column複属Power] = value; }
			}

			/// <summary>
			/// For a row where this flag was never set, the cast throws instead of returning false.
			/// </summary>
			public bool 攻援
			{
				get { return (bool)this[table声援.column攻援]; }
				set { this[table声援.column攻援] = value; }
			}

			public bool 守援
			{
				get { return (bool)this[table声援.column守援]; }
				set { this[table声援.column守援] = value; }
			}

			public bool DOWN
			{
				get { return (bool)this[table声援.columnDOWN]; }
				set { this[table声援.columnDOWN] = value; }
			}
		}

		public partial class センバツDataTable : TypedTableBase<センバツRow>
		{
			/// <summary>
			/// Five int columns, Lv1 to Lv5, added in that order.
			/// </summary>
			internal DataColumn columnLv1;
			internal DataColumn columnLv2;
			internal DataColumn columnLv3;
			internal DataColumn columnLv4;
			internal DataColumn columnLv5;

			public センバツDataTable()
			{
				TableName = "センバツ";
				InitClass();
			}

			/// <summary>
			/// Zero-based access over Rows; use Rows.Count for the upper bound.
			/// </summary>
			public センバツRow this[int index]
			{
				get { return (センバツRow)Rows[index]; }
			}

			public void AddセンバツRow(センバツRow row)
			{
				Rows.Add(row);
			}

			/// <summary>
			/// Returns a detached row with all five levels DBNull. Set them, then attach it with
			/// AddセンバツRow.
			/// </summary>
			public センバツRow NewセンバツRow()
			{
				return (センバツRow)NewRow();
			}

			public override DataTable Clone()
			{
				var cln = (センバツDataTable)base.Clone();
				cln.InitVars();
				return cln;
			}

			protected override DataTable CreateInstance()
			{
				return new センバツDataTable();
			}

			/// <summary>
			/// Rebinds the five level handles by name, as the set-level InitVars requires after
			/// Clone.
			/// </summary>
			internal void InitVars()
			{
				columnLv1 = Columns["Lv1"];
				columnLv2 = Columns["Lv2"];
				columnLv3 = Columns["Lv3"];
				columnLv4 = Columns["Lv4"];
				columnLv5 = Columns["Lv5"];
			}

			private void InitClass()
			{
				columnLv1 = new DataColumn("Lv1", typeof(int));
				Columns.Add(columnLv1);
				columnLv2 = new DataColumn("Lv2", typeof(int));
				Columns.Add(columnLv2);
				columnLv3 = new DataColumn("Lv3", typeof(int));
				Columns.Add(columnLv3);
				columnLv4 = new DataColumn("Lv4", typeof(int));
				Columns.Add(columnLv4);
				columnLv5 = new DataColumn("Lv5", typeof(int));
				Columns.Add(columnLv5);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new センバツRow(builder);
			}

			protected override Type GetRowType()
			{
				return typeof(センバツRow);
			}
		}

		public partial class センバツRow : DataRow
		{
			private センバツDataTable tableセンバツ;

			internal センバツRow(DataRowBuilder rb) : base(rb)
			{
				tableセンバツ = (センバツDataTable)Table;
			}

			/// <summary>
			/// Like Lv2 to Lv5, this getter throws InvalidCastException until a value has been
			/// assigned.
			/// </summary>
			public int Lv1
			{
				get { return (int)this[tableセンバツ.columnLv1]; }
				set { this[tableセンバツ.columnLv1] = value; }
			}

			public int Lv2
			{
				get { return (int)this[tableセンバツ.columnLv2]; }
				set { this[tableセンバツ.columnLv2] = value; }
			}

			public int Lv3
			{
				get { return (int)this[tableセンバツ.columnLv3]; }
				set { this[tableセンバツ.columnLv3] = value; }
			}

			public int Lv4
			{
				get { return (int)this[tableセンバツ.columnLv4]; }
				set { this[tableセンバツ.columnLv4] = value; }
			}

			public int Lv5
			{
				get { return (int)this[tableセンバツ.columnLv5]; }
				set { this[tableセンバツ.columnLv5] = value; }
			}
		}
	}
}
