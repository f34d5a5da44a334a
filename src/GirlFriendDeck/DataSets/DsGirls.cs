/*
 * Defines a typed DataSet that holds one table, Girls, with twenty-nine columns. Six of them are
 * ints (ID, 身長, 体重, B, W and H), and the other twenty-three are strings, among them six 攻援 and six
 * 守援 columns. Building the DataSet creates the table, whose InitClass adds every column and keeps
 * a field for each. GirlsRow keeps a reference to its table, and each property casts the stored
 * value through those column fields. The table has no typed add or new-row helpers, only Count.
 * Clone on the DataSet and on the table both end with InitVars so the table and column fields
 * refer to the clone.
 */
using System;
using System.Data;

namespace GirlFriendDeck.DataSets
{
	/// <summary>
	/// ガール (Girls.xml)
	/// </summary>
	public partial class DsGirls : DataSet
	{
		/// <summary>
		/// The one table this DataSet holds. The Girls property returns it, and InitVars replaces
		/// it after a clone.
		/// </summary>
		private GirlsDataTable tableGirls;

		public DsGirls()
		{
			// DataSetName and Namespace set the root element name and the XML namespace used when
			// this DataSet is serialized to or from XML.
			DataSetName = "DsGirls";
			Namespace = "http://tempuri.org/DsGirls.xsd";
			tableGirls = new GirlsDataTable();
			Tables.Add(tableGirls);
		}

		public GirlsDataTable Girls
		{
			get { return tableGirls; }
		}

		public override DataSet Clone()
		{
			// The base class rebuilds the tables in the copy, so the field left by the constructor
			// is refreshed by looking up Girls by name.
			var cln = (DsGirls)base.Clone();
			cln.InitVars();
			return cln;
		}

		internal void InitVars()
		{
			// If no table named Girls exists, the cast gives null and the InitVars call on the
			// next line throws NullReferenceException.
			tableGirls = (GirlsDataTable)Tables["Girls"];
			tableGirls.InitVars();
		}

		public partial class GirlsDataTable : TypedTableBase<GirlsRow>
		{
			/// <summary>
			/// Every GirlsRow property indexes through one of these columns, so each must match a
			/// column in this table's own Columns.
			/// </summary>
			internal DataColumn columnID;
			internal DataColumn column名前;
			internal DataColumn columnなまえ;
			internal DataColumn columnName;
			internal DataColumn column姓;
			internal DataColumn column名;
			internal DataColumn column属性;
			internal DataColumn column攻援1;
			internal DataColumn column攻援2;
			internal DataColumn column攻援3;
			internal DataColumn column攻援4;
			internal DataColumn column攻援5;
			internal DataColumn column攻援6;
			internal DataColumn column守援1;
			internal DataColumn column守援2;
			internal DataColumn column守援3;
			internal DataColumn column守援4;
			internal DataColumn column守援5;
			internal DataColumn column守援6;
			internal DataColumn column学年;
			internal DataColumn column誕生日;
			internal DataColumn column身長;
			internal DataColumn column体重;
			internal DataColumn columnB;
			internal DataColumn columnW;
			internal DataColumn columnH;
			internal DataColumn column部活;
			internal DataColumn column部室;
			internal DataColumn columnCV;

			public GirlsDataTable()
			{
				TableName = "Girls";
				InitClass();
			}

			/// <summary>
			/// Counts every entry in Rows, including rows marked Deleted that have not yet been
			/// accepted. For example, with 3 rows and one Delete call before AcceptChanges, Count
			/// is still 3.
			/// </summary>
			public int Count
			{
				get { return Rows.Count; }
			}

			public override DataTable Clone()
			{
				// The base Clone creates the copy through CreateInstance and copies the columns,
				// so InitVars rebinds every field by name to the copy's columns.
				var cln = (GirlsDataTable)base.Clone();
				cln.InitVars();
				return cln;
			}

			/// <summary>
			/// Returning the typed class keeps the result of base.Clone a GirlsDataTable, so the
			/// cast in Clone succeeds.
			/// </summary>
			protected override DataTable CreateInstance()
			{
				return new GirlsDataTable();
			}

			internal void InitVars()
			{
				// Each field is reassigned by exact name; a name absent from Columns leaves that
				// field null.
				columnID = Columns["ID"];
				column名前 = Columns["名前"];
				columnなまえ = Columns["なまえ"];
				columnName = Columns["Name"];
				column姓 = Columns["姓"];
				column名 = Columns["名"];
				column属性 = Columns["属性"];
				column攻援1 = Columns["攻援1"];
				column攻援2 = Columns["攻援2"];
				column攻援3 = Columns["攻援3"];
				column攻援4 = Columns["攻援4"];
				column攻援5 = Columns["攻援5"];
				column攻援6 = Columns["攻援6"];
				column守援1 = Columns["守援1"];
				column守援2 = Columns["守援2"];
				column守援3 = Columns["守援3"];
				column守援4 = Columns["守援4"];
				column守援5 = Columns["守援5"];
				column守援6 = Columns["守援6"];
				column学年 = Columns["学年"];
				column誕生日 = Columns["誕生日"];
				column身長 = Columns["身長"];
				column体重 = Columns["体重"];
				columnB = Columns["B"];
				columnW = Columns["W"];
				columnH = Columns["H"];
				column部活 = Columns["部活"];
				column部室 = Columns["部室"];
				columnCV = Columns["CV"];
			}

			private void InitClass()
			{
				// ID is stored as an int here, while both petit-girl tables keep their ID as a
				// string.
				columnID = new DataColumn("ID", typeof(int));
				Columns.Add(columnID);
				column名前 = new DataColumn("名前", typeof(string));
				Columns.Add(column名前);
				columnなまえ = new DataColumn("なまえ", typeof(string));
				Columns.Add(columnなまえ);
				columnName = new DataColumn("Name", typeof(string));
				Columns.Add(columnName);
				column姓 = new DataColumn("姓", typeof(string));
				Columns.Add(column姓);
				column名 = new DataColumn("名", typeof(string));
				Columns.Add(column名);
				column属性 = new DataColumn("属性", typeof(string));
				Columns.Add(column属性);
				// The six 攻援 and six 守援 columns are typed as strings, so any numeric use of them
				// needs a conversion elsewhere.
				column攻援1 = new DataColumn("攻援1", typeof(string));
				Columns.Add(column攻援1);
				column攻援2 = new DataColumn("攻援2", typeof(string));
				Columns.Add(column攻援2);
				column攻援3 = new DataColumn("攻援3", typeof(string));
				Columns.Add(column攻援3);
				column攻援4 = new DataColumn("攻援4", typeof(string));
				Columns.Add(column攻援4);
				column攻援5 = new DataColumn("攻援5", typeof(string));
				Columns.Add(column攻援5);
				column攻援6 = new DataColumn("攻援6", typeof(string));
				Columns.Add(column攻援6);
				column守援1 = new DataColumn("守援1", typeof(string));
				Columns.Add(column守援1);
				column守援2 = new DataColumn("守援2", typeof(string));
				Columns.Add(column守援2);
				column守援3 = new DataColumn("守援3", typeof(string));
				Columns.Add(column守援3);
				column守援4 = new DataColumn("守援4", typeof(string));
				Columns.Add(column守援4);
				column守援5 = new DataColumn("守援5", typeof(string));
				Columns.Add(column守援5);
				column守援6 = new DataColumn("守援6", typeof(string));
				Columns.Add(column守援6);
				column学年 = new DataColumn("学年", typeof(string));
				Columns.Add(column学年);
				column誕生日 = new DataColumn("誕生日", typeof(string));
				Columns.Add(column誕生日);
				// 身長 and 体重, like B, W and H below, are int columns.
				column身長 = new DataColumn("身長", typeof(int));
				Columns.Add(column身長);
				column体重 = new DataColumn("体重", typeof(int));
				Columns.Add(column体重);
				columnB = new DataColumn("B", typeof(int));
				Columns.Add(columnB);
				columnW = new DataColumn("W", typeof(int));
				Columns.Add(columnW);
				columnH = new DataColumn("H", typeof(int));
				Columns.Add(columnH);
				column部活 = new DataColumn("部活", typeof(string));
				Columns.Add(column部活);
				column部室 = new DataColumn("部室", typeof(string));
				Columns.Add(column部室);
				columnCV = new DataColumn("CV", typeof(string));
				Columns.Add(columnCV);
			}

			/// <summary>
			/// The base DataTable calls this whenever it creates a row, so every row in Girls is a
			/// GirlsRow.
			/// </summary>
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new GirlsRow(builder);
			}

			/// <summary>
			/// Gives the row type the base table uses when it allocates row arrays. This must agree
			/// with NewRowFromBuilder.
			/// </summary>
			protected override Type GetRowType()
			{
				return typeof(GirlsRow);
			}
		}

		public partial class GirlsRow : DataRow
		{
			private GirlsDataTable tableGirls;

			internal GirlsRow(DataRowBuilder rb) : base(rb)
			{
				// Keeps the owning table so that each property can reach the column fields
				// directly.
				tableGirls = (GirlsDataTable)Table;
			}

			public int ID
			{
				// Unboxing fails with InvalidCastException while ID still holds DBNull; no default
				// value is set on any column here.
				get { return (int)this[tableGirls.columnID]; }
				set { this[tableGirls.columnID] = value; }
			}

			public string 名前
			{
				// Each string property casts the stored object, so a DBNull in the column throws
				// rather than giving null or an empty string.
				get { return (string)this[tableGirls.column名前]; }
				set { this[tableGirls.column名前] = value; }
			}

			public string なまえ
			{
				get { return (string)this[tableGirls.columnなまえ]; }
				set { this[tableGirls.columnなまえ] = value; }
			}

			public string Name
			{
				get { return (string)this[tableGirls.columnName]; }
				set { this[tableGirls.columnName] = value; }
			}

			public string 姓
			{
				get { return (string)this[tableGirls.column姓]; }
				set { this[tableGirls.column姓] = value; }
			}

			public string 名
			{
				get { return (string)this[tableGirls.column名]; }
				set { this[tableGirls.column名] = value; }
			}

			public string 属性
			{
				get { return (string)this[tableGirls.column属性]; }
				set { this[tableGirls.column属性] = value; }
			}

			/// <summary>
			/// 攻援1 to 攻援6 read and write raw strings, and no parsing happens in these accessors.
			/// </summary>
			public string 攻援1
			{
				get { return (string)this[tableGirls.column攻援1]; }
				set { this[tableGirls.column攻援1] = value; }
			}

			public string 攻援2
			{
				get { return (string)this[tableGirls.column攻援2]; }
				set { this[tableGirls.column攻援2] = value; }
			}

			public string 攻援3
			{
				get { return (string)this[tableGirls.column攻援3]; }
				set { this[tableGirls.column攻援3] = value; }
			}

			public string 攻援4
			{
				get { return (string)this[tableGirls.column攻援4]; }
				set { this[tableGirls.column攻援4] = value; }
			}

			public string 攻援5
			{
				get { return (string)this[tableGirls.column攻援5]; }
				set { this[tableGirls.column攻援5] = value; }
			}

			public string 攻援6
			{
				get { return (string)this[tableGirls.column攻援6]; }
				set { this[tableGirls.column攻援6] = value; }
			}

			public string 守援1
			{
				get { return (string)this[tableGirls.column守援1]; }
				set { this[tableGirls.column守援1] = value; }
			}

			public string 守援2
			{
				get { return (string)this[tableGirls.column守援2]; }
				set { this[tableGirls.column守援2] = value; }
			}

			public string 守援3
			{
				get { return (string)this[tableGirls.column守援3]; }
				set { this[tableGirls.column守援3] = value; }
			}

			public string 守援4
			{
				get { return (string)this[tableGirls.column守援4]; }
				set { this[tableGirls.column守援4] = value; }
			}

			public string 守援5
			{
				get { return (string)this[tableGirls.column守援5]; }
				set { this[tableGirls.column守援5] = value; }
			}

			public string 守援6
			{
				get { return (string)this[tableGirls.column守援6]; }
				set { this[tableGirls.column守援6] = value; }
			}

			public string 学年
			{
				get { return (string)this[tableGirls.column学年]; }
				set { this[tableGirls.column学年] = value; }
			}

			public string 誕生日
			{
				get { return (string)this[tableGirls.column誕生日]; }
				set { this[tableGirls.column誕生日] = value; }
			}

			public int 身長
			{
				// 身長 is unboxed as an int, so the column must hold a boxed int and not another
				// numeric type.
				get { return (int)this[tableGirls.column身長]; }
				set { this[tableGirls.column身長] = value; }
			}

			public int 体重
			{
				get { return (int)this[tableGirls.column体重]; }
				set { this[tableGirls.column体重] = value; }
			}

			public int B
			{
				// B, W and H follow the same int unboxing as 身長 and 体重.
				get { return (int)this[tableGirls.columnB]; }
				set { this[tableGirls.columnB] = value; }
			}

			public int W
			{
				get { return (int)this[tableGirls.columnW]; }
				set { this[tableGirls.columnW] = value; }
			}

			public int H
			{
				get { return (int)this[tableGirls.columnH]; }
				set { this[tableGirls.columnH] = value; }
			}

			public string 部活
			{
				get { return (string)this[tableGirls.column部活]; }
				set { this[tableGirls.column部活] = value; }
			}

			public string 部室
			{
				get { return (string)this[tableGirls.column部室]; }
				set { this[tableGirls.column部室] = value; }
			}

			public string CV
			{
				// CV is the last column added in InitClass, so it is also the last element of each
				// row's ItemArray.
				get { return (string)this[tableGirls.columnCV]; }
				set { this[tableGirls.columnCV] = value; }
			}
		}
	}
}
