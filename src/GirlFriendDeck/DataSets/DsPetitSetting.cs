/*
 * Builds a typed DataSet holding two unrelated tables, PetitSet and Favorite, with no relation or
 * key between them. A PetitSet row holds a Name, an int Index and three pairs of PetitGirl and
 * PetitGirlName strings. Such a row can be added either as a ready row or from eight values given
 * in column order. A Favorite row holds a string ID and a 名前. Each table caches its DataColumn
 * fields and each row indexes cells through them, so every Clone override refreshes the cached
 * fields with InitVars after base.Clone.
 */
using System;
using System.Data;

namespace GirlFriendDeck.DataSets
{
	/// <summary>
	/// ぷちセット (petitSettings.xml)
	/// </summary>
	public partial class DsPetitSetting : DataSet
	{
		private PetitSetDataTable tablePetitSet;
		private FavoriteDataTable tableFavorite;

		public DsPetitSetting()
		{
			DataSetName = "DsPetitSetting";
			Namespace = "http://tempuri.org/DsPetitSetting.xsd";
			tablePetitSet = new PetitSetDataTable();
			Tables.Add(tablePetitSet);
			// Tables are added in this order, so PetitSet is Tables[0] and Favorite is Tables[1].
			tableFavorite = new FavoriteDataTable();
			Tables.Add(tableFavorite);
		}

		public PetitSetDataTable PetitSet
		{
			get { return tablePetitSet; }
		}

		public FavoriteDataTable Favorite
		{
			get { return tableFavorite; }
		}

		public override DataSet Clone()
		{
			var cln = (DsPetitSetting)base.Clone();
			// Refreshes both cached table fields from the copy's Tables, looking them up by the
			// names PetitSet and Favorite.
			cln.InitVars();
			return cln;
		}

		internal void InitVars()
		{
			tablePetitSet = (PetitSetDataTable)Tables["PetitSet"];
			tablePetitSet.InitVars();
			tableFavorite = (FavoriteDataTable)Tables["Favorite"];
			tableFavorite.InitVars();
		}

		public partial class PetitSetDataTable : TypedTableBase<PetitSetRow>
		{
			/// <summary>
			/// These are the column handles used by PetitSetRow. The three numbered pairs are plain
			/// separate columns, and nothing links a PetitGirl value to its PetitGirlName.
			/// </summary>
			internal DataColumn columnName;
			internal DataColumn columnIndex;
			internal DataColumn columnPetitGirl1;
			internal DataColumn columnPetitGirlName1;
			internal DataColumn columnPetitGirl2;
			internal DataColumn columnPetitGirlName2;
			internal DataColumn columnPetitGirl3;
			internal DataColumn columnPetitGirlName3;

			public PetitSetDataTable()
			{
				TableName = "PetitSet";
				InitClass();
			}

			public int Count
			{
				get { return Rows.Count; }
			}

			public void AddPetitSetRow(PetitSetRow row)
			{
				Rows.Add(row);
			}

			/// <summary>
			/// Builds a row and fills it through ItemArray, whose positions follow the column order
			/// in InitClass. For example, passing "A" and 0 as the first two arguments puts "A" in
			/// Name and 0 in Index. Reordering the columns in InitClass would move these values
			/// into other columns. The row is already in the table when it is returned.
			/// </summary>
			public PetitSetRow AddPetitSetRow(string Name, int Index, string PetitGirl1, string PetitGirlName1, string PetitGirl2, string PetitGirlName2, string PetitGirl3, string PetitGirlName3)
			{
				var row = (PetitSetRow)NewRow();
				row.ItemArray = new object[] { Name, Index, PetitGirl1, PetitGirlName1, PetitGirl2, PetitGirlName2, PetitGirl3, PetitGirlName3 };
				// No key or constraint is defined on this table, so rows with duplicate Name or
				// Index values are accepted.
				Rows.Add(row);
				return row;
			}

			public PetitSetRow NewPetitSetRow()
			{
				return (PetitSetRow)NewRow();
			}

			public void RemovePetitSetRow(PetitSetRow row)
			{
				// Rows.Remove drops the row outright, like Delete followed by AcceptChanges, so no
				// Deleted row stays behind.
				Rows.Remove(row);
			}

			public override DataTable Clone()
			{
				var cln = (PetitSetDataTable)base.Clone();
				// The base copy builds its own columns, so the column fields are re-read from the
				// copy.
				cln.InitVars();
				return cln;
			}

			protected override DataTable CreateInstance()
			{
				return new PetitSetDataTable();
			}

			internal void InitVars()
			{
				columnName = Columns["Name"];
				columnIndex = Columns["Index"];
				columnPetitGirl1 = Columns["PetitGirl1"];
				columnPetitGirlName1 = Columns["PetitGirlName1"];
				columnPetitGirl2 = Columns["PetitGirl2"];
				columnPetitGirlName2 = Columns["PetitGirlName2"];
				columnPetitGirl3 = Columns["PetitGirl3"];
				columnPetitGirlName3 = Columns["PetitGirlName3"];
			}

			private void InitClass()
			{
				columnName = new DataColumn("Name", typeof(string));
				Columns.Add(columnName);
				// Index is the only int column in this table; the other seven columns are strings.
				columnIndex = new DataColumn("Index", typeof(int));
				Columns.Add(columnIndex);
				columnPetitGirl1 = new DataColumn("PetitGirl1", typeof(string));
				Columns.Add(columnPetitGirl1);
				columnPetitGirlName1 = new DataColumn("PetitGirlName1", typeof(string));
				Columns.Add(columnPetitGirlName1);
				columnPetitGirl2 = new DataColumn("PetitGirl2", typeof(string));
				Columns.Add(columnPetitGirl2);
				columnPetitGirlName2 = new DataColumn("PetitGirlName2", typeof(string));
				Columns.Add(columnPetitGirlName2);
				columnPetitGirl3 = new DataColumn("PetitGirl3", typeof(string));
				Columns.Add(columnPetitGirl3);
				columnPetitGirlName3 = new DataColumn("PetitGirlName3", typeof(string));
				Columns.Add(columnPetitGirlName3);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new PetitSetRow(builder);
			}

			protected override Type GetRowType()
			{
				return typeof(PetitSetRow);
			}
		}

		public partial class PetitSetRow : DataRow
		{
			private PetitSetDataTable tablePetitSet;

			internal PetitSetRow(DataRowBuilder rb) : base(rb)
			{
				// The row is built by the table's NewRowFromBuilder, so Table is a
				// PetitSetDataTable.
				tablePetitSet = (PetitSetDataTable)Table;
			}

			public string Name
			{
				// Each getter casts the raw cell, so reading a column left as DBNull throws. This
				// row has no Is...Null helpers.
				get { return (string)this[tablePetitSet.columnName]; }
				set { this[tablePetitSet.columnName] = value; }
			}

			public int Index
			{
				get { return (int)this[tablePetitSet.columnIndex]; }
				set { this[tablePetitSet.columnIndex] = value; }
			}

			public string PetitGirl1
			{
				get { return (string)this[tablePetitSet.columnPetitGirl1]; }
				set { this[tablePetitSet.columnPetitGirl1] = value; }
			}

			public string PetitGirlName1
			{
				get { return (string)this[tablePetitSet.columnPetitGirlName1]; }
				set { this[tablePetitSet.columnPetitGirlName1] = value; }
			}

			public string PetitGirl2
			{
				get { return (string)this[tablePetitSet.columnPetitGirl2]; }
				set { this[tablePetitSet.columnPetitGirl2] = value; }
			}

			public string PetitGirlName2
			{
				get { return (string)this[tablePetitSet.columnPetitGirlName2]; }
				set { this[tablePetitSet.columnPetitGirlName2] = value; }
			}

			public string PetitGirl3
			{
				get { return (string)this[tablePetitSet.columnPetitGirl3]; }
				set { this[tablePetitSet.columnPetitGirl3] = value; }
			}

			public string PetitGirlName3
			{
				get { return (string)this[tablePetitSet.columnPetitGirlName3]; }
				set { this[tablePetitSet.columnPetitGirlName3] = value; }
			}
		}

		public partial class FavoriteDataTable : TypedTableBase<FavoriteRow>
		{
			/// <summary>
			/// ID is a string column here, unlike the int ID of the PetitGirls table.
			/// </summary>
			internal DataColumn columnID;
			internal DataColumn column名前;

			public FavoriteDataTable()
			{
				TableName = "Favorite";
				InitClass();
			}

			public int Count
			{
				get { return Rows.Count; }
			}

			public FavoriteRow this[int index]
			{
				// Gives positional access. An index below zero, or at or above Count, throws
				// IndexOutOfRangeException.
				get { return (FavoriteRow)Rows[index]; }
			}

			public override DataTable Clone()
			{
				var cln = (FavoriteDataTable)base.Clone();
				cln.InitVars();
				return cln;
			}

			protected override DataTable CreateInstance()
			{
				return new FavoriteDataTable();
			}

			internal void InitVars()
			{
				columnID = Columns["ID"];
				column名前 = Columns["名前"];
			}

			private void InitClass()
			{
				columnID = new DataColumn("ID", typeof(string));
				Columns.Add(columnID);
				column名前 = new DataColumn("名前", typeof(string));
				Columns.Add(column名前);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new FavoriteRow(builder);
			}

			protected override Type GetRowType()
			{
				return typeof(FavoriteRow);
			}
		}

		public partial class FavoriteRow : DataRow
		{
			private FavoriteDataTable tableFavorite;

			internal FavoriteRow(DataRowBuilder rb) : base(rb)
			{
				tableFavorite = (FavoriteDataTable)Table;
			}

			public string ID
			{
				get { return (string)this[tableFavorite.columnID]; }
				set { this[tableFavorite.columnID] = value; }
			}

			public string 名前
			{
				get { return (string)this[tableFavorite.column名前]; }
				set { this[tableFavorite.column名前] = value; }
			}
		}
	}
}
