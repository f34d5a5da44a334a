using System;
using System.Data;

namespace GirlFriendDeck.DataSets
{
	/// <summary>
	/// 列の表示設定 (columnSetting.xml)
	/// </summary>
	public partial class DsColumnSetting : DataSet
	{
		private ColumnDataTable tableColumn;

		public DsColumnSetting()
		{
			DataSetName = "DsColumnSetting";
			Namespace = "http://tempuri.org/DsColumnSetting.xsd";
			tableColumn = new ColumnDataTable();
			Tables.Add(tableColumn);
		}

		public ColumnDataTable Column
		{
			get { return tableColumn; }
		}

		public override DataSet Clone()
		{
			// Clone rebinds tableColumn and its cached columns through InitVars; skipping it
			// leaves them on tables outside the clone.
			var cln = (DsColumnSetting)base.Clone();
			cln.InitVars();
			return cln;
		}

		internal void InitVars()
		{
			tableColumn = (ColumnDataTable)Tables["Column"];
			tableColumn.InitVars();
		}

		public partial class ColumnDataTable : TypedTableBase<ColumnRow>
		{
			internal DataColumn columnColumnName;
			internal DataColumn columnGridName;
			internal DataColumn columnType;
			internal DataColumn columnIndex;
			internal DataColumn columnWidth;
			internal DataColumn columnVisibility;

			public ColumnDataTable()
			{
				TableName = "Column";
				InitClass();
			}

			public int Count
			{
				get { return Rows.Count; }
			}

			/// <summary>
			/// The row must come from NewColumnRow on this table; the table has no typed indexer,
			/// so rows are read through Rows or enumeration.
			/// </summary>
			public void AddColumnRow(ColumnRow row)
			{
				Rows.Add(row);
			}

			public ColumnRow NewColumnRow()
			{
				return (ColumnRow)NewRow();
			}

			public override DataTable Clone()
			{
				var cln = (ColumnDataTable)base.Clone();
				cln.InitVars();
				return cln;
			}

			protected override DataTable CreateInstance()
			{
				return new ColumnDataTable();
			}

			internal void InitVars()
			{
				columnColumnName = Columns["ColumnName"];
				columnGridName = Columns["GridName"];
				columnType = Columns["Type"];
				columnIndex = Columns["Index"];
				columnWidth = Columns["Width"];
				columnVisibility = Columns["Visibility"];
			}

			private void InitClass()
			{
				// No column has a default and the row has no null checks, so Index, Width and
				// Visibility throw on read until a value is set.
				columnColumnName = new DataColumn("ColumnName", typeof(string));
				Columns.Add(columnColumnName);
				columnGridName = new DataColumn("GridName", typeof(string));
				Columns.Add(columnGridName);
				columnType = new DataColumn("Type", typeof(string));
				Columns.Add(columnType);
				columnIndex = new DataColumn("Index", typeof(int));
				Columns.Add(columnIndex);
				columnWidth = new DataColumn("Width", typeof(double));
				Columns.Add(columnWidth);
				columnVisibility = new DataColumn("Visibility", typeof(bool));
				Columns.Add(columnVisibility);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new ColumnRow(builder);
			}

			protected override Type GetRowType()
			{
				return typeof(ColumnRow);
			}
		}

		public partial class ColumnRow : DataRow
		{
			private ColumnDataTable tableColumn;

			internal ColumnRow(DataRowBuilder rb) : base(rb)
			{
				tableColumn = (ColumnDataTable)Table;
			}

			public string ColumnName
			{
				get { return (string)this[tableColumn.columnColumnName]; }
				set { this[tableColumn.columnColumnName] = value; }
			}

			public string GridName
			{
				get { return (string)this[tableColumn.columnGridName]; }
				set { this[tableColumn.columnGridName] = value; }
			}

			/// <summary>
			/// Inside ColumnRow the simple name Type binds to this string property, not
			/// System.Type.
			/// </summary>
			public string Type
			{
				get { return (string)this[tableColumn.columnType]; }
				set { this[tableColumn.columnType] = value; }
			}

			public int Index
			{
				get { return (int)this[tableColumn.columnIndex]; }
				set { this[tableColumn.columnIndex] = value; }
			}

			/// <summary>
			/// Width is stored as double, so a value like 120 reads back as 120.0.
			/// </summary>
			public double Width
			{
				get { return (double)this[tableColumn.columnWidth]; }
				set { this[tableColumn.columnWidth] = value; }
			}

			public bool Visibility
			{
				get { return (bool)this[tableColumn.columnVisibility]; }
				set { this[tableColumn.columnVisibility] = value; }
			}
		}
	}
}
