/*
 * Keeps a list of decks in a typed DataSet with one DeckInfo table of twelve columns created in
 * code. The DsDeckInfo constructor builds the table, whose constructor adds the columns and keeps
 * them in fields. DeckInfoRow properties go through those fields. Clone on the set or the table
 * rebinds the fields by name through InitVars.
 */
using System;
using System.Data;

namespace GirlFriendDeck.DataSets
{
	/// <summary>
	/// デッキ一覧 (deckinfo.xml)
	/// </summary>
	public partial class DsDeckInfo : DataSet
	{
		/// <summary>
		/// Typed handle to the only table. InitVars reassigns it after a clone so it refers to the
		/// table inside the cloned set.
		/// </summary>
		private DeckInfoDataTable tableDeckInfo;

		public DsDeckInfo()
		{
			DataSetName = "DsDeckInfo";
			Namespace = "http://tempuri.org/DsDeckInfo.xsd";
			tableDeckInfo = new DeckInfoDataTable();
			Tables.Add(tableDeckInfo);
		}

		public DeckInfoDataTable DeckInfo
		{
			get { return tableDeckInfo; }
		}

		public override DataSet Clone()
		{
			var cln = (DsDeckInfo)base.Clone();
			cln.InitVars();
			return cln;
		}

		/// <summary>
		/// Finds the table by the name "DeckInfo", which must match the TableName given in the
		/// table's constructor. A missing table leads to NullReferenceException on the next call.
		/// </summary>
		internal void InitVars()
		{
			tableDeckInfo = (DeckInfoDataTable)Tables["DeckInfo"];
			tableDeckInfo.InitVars();
		}

		public partial class DeckInfoDataTable : TypedTableBase<DeckInfoRow>
		{
			internal DataColumn columnNumber;
			internal DataColumn columnName;
			internal DataColumn columnType;
			internal DataColumn columnCost;
			internal DataColumn columnPower;
			internal DataColumn columnBasePower;
			internal DataColumn columnMainCount;
			internal DataColumn columnSubCount;
			internal DataColumn columnLock;
			internal DataColumn columnIsCostLimited;
			internal DataColumn columnLimitedCost;
			internal DataColumn columnDisplayIndex;

			public DeckInfoDataTable()
			{
				TableName = "DeckInfo";
				InitClass();
			}

			/// <summary>
			/// DataRowCollection.Add throws ArgumentException if the row already belongs to a
			/// table. Use a row from NewDeckInfoRow that has not been added yet.
			/// </summary>
			public void AddDeckInfoRow(DeckInfoRow row)
			{
				Rows.Add(row);
			}

			public DeckInfoRow NewDeckInfoRow()
			{
				return (DeckInfoRow)NewRow();
			}

			public void RemoveDeckInfoRow(DeckInfoRow row)
			{
				Rows.Remove(row);
			}

			public override DataTable Clone()
			{
				var cln = (DeckInfoDataTable)base.Clone();
				cln.InitVars();
				return cln;
			}

			protected override DataTable CreateInstance()
			{
				return new DeckInfoDataTable();
			}

			/// <summary>
			/// The name strings must match those in InitClass exactly. A mismatch leaves a field
			/// null, and the matching DeckInfoRow property then throws.
			/// </summary>
			internal void InitVars()
			{
				columnNumber = Columns["Number"];
				columnName = Columns["Name"];
				columnType = Columns["Type"];
				columnCost = Columns["Cost"];
				columnPower = Columns["Power"];
				columnBasePower = Columns["BasePower"];
				columnMainCount = Columns["MainCount"];
				columnSubCount = Columns["SubCount"];
				columnLock = Columns["Lock"];
				columnIsCostLimited = Columns["IsCostLimited"];
				columnLimitedCost = Columns["LimitedCost"];
				columnDisplayIndex = Columns["DisplayIndex"];
			}

			/// <summary>
			/// Adds twelve columns in order, from Number first to DisplayIndex last. Name and Type
			/// are strings, Lock and IsCostLimited are bools and the rest are int. No primary key
			/// or unique constraint is set, so two rows may share a Number.
			/// </summary>
			private void InitClass()
			{
				columnNumber = new DataColumn("Number", typeof(int));
				Columns.Add(columnNumber);
				columnName = new DataColumn("Name", typeof(string));
				Columns.Add(columnName);
				columnType = new DataColumn("Type", typeof(string));
				Columns.Add(columnType);
				columnCost = new DataColumn("Cost", typeof(int));
				Columns.Add(columnCost);
				columnPower = new DataColumn("Power", typeof(int));
				Columns.Add(columnPower);
				columnBasePower = new DataColumn("BasePower", typeof(int));
				Columns.Add(columnBasePower);
				columnMainCount = new DataColumn("MainCount", typeof(int));
				Columns.Add(columnMainCount);
				columnSubCount = new DataColumn("SubCount", typeof(int));
				Columns.Add(columnSubCount);
				columnLock = new DataColumn("Lock", typeof(bool));
				Columns.Add(columnLock);
				columnIsCostLimited = new DataColumn("IsCostLimited", typeof(bool));
				Columns.Add(columnIsCostLimited);
				columnLimitedCost = new DataColumn("LimitedCost", typeof(int));
				Columns.Add(columnLimitedCost);
				columnDisplayIndex = new DataColumn("DisplayIndex", typeof(int));
				Columns.Add(columnDisplayIndex);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new DeckInfoRow(builder);
			}

			protected override Type GetRowType()
			{
				return typeof(DeckInfoRow);
			}
		}

		public partial class DeckInfoRow : DataRow
		{
			private DeckInfoDataTable tableDeckInfo;

			internal DeckInfoRow(DataRowBuilder rb) : base(rb)
			{
				// Caches the owning table from the builder so the properties can index by its
				// column fields. The cast throws if the builder belongs to another table class.
				tableDeckInfo = (DeckInfoDataTable)Table;
			}

			public int Number
			{
				// Rows start with every column DBNull because no defaults are set. This and every
				// other getter here throws InvalidCastException until its column is assigned.
				get { return (int)this[tableDeckInfo.columnNumber]; }
				set { this[tableDeckInfo.columnNumber] = value; }
			}

			public string Name
			{
				get { return (string)this[tableDeckInfo.columnName]; }
				set { this[tableDeckInfo.columnName] = value; }
			}

			public string Type
			{
				get { return (string)this[tableDeckInfo.columnType]; }
				set { this[tableDeckInfo.columnType] = value; }
			}

			public int Cost
			{
				get { return (int)this[tableDeckInfo.columnCost]; }
				set { this[tableDeckInfo.columnCost] = value; }
			}

			public int Power
			{
				get { return (int)this[tableDeckInfo.columnPower]; }
				set { this[tableDeckInfo.columnPower] = value; }
			}

			public int BasePower
			{
				get { return (int)this[tableDeckInfo.columnBasePower]; }
				set { this[tableDeckInfo.columnBasePower] = value; }
			}

			public int MainCount
			{
				get { return (int)this[tableDeckInfo.columnMainCount]; }
				set { this[tableDeckInfo.columnMainCount] = value; }
			}

			public int SubCount
			{
				get { return (int)this[tableDeckInfo.columnSubCount]; }
				set { this[tableDeckInfo.columnSubCount] = value; }
			}

			/// <summary>
			/// Lock and IsCostLimited are independent stored flags. Nothing here ties LimitedCost
			/// to IsCostLimited, so each must be set on its own.
			/// </summary>
			public bool Lock
			{
				get { return (bool)this[tableDeckInfo.columnLock]; }
				set { this[tableDeckInfo.columnLock] = value; }
			}

			public bool IsCostLimited
			{
				get { return (bool)this[tableDeckInfo.columnIsCostLimited]; }
				set { this[tableDeckInfo.columnIsCostLimited] = value; }
			}

			public int LimitedCost
			{
				get { return (int)this[tableDeckInfo.columnLimitedCost]; }
				set { this[tableDeckInfo.columnLimitedCost] = value; }
			}

			public int DisplayIndex
			{
				get { return (int)this[tableDeckInfo.columnDisplayIndex]; }
				set { this[tableDeckInfo.columnDisplayIndex] = value; }
			}
		}
	}
}
