/*
 * Defines a typed DataSet with one table, PetitGirls, of nine columns: a string ID, an int
 * PetitGirlID, a string 名前, and six double columns from ボーナス値1 to ボーナス値6. The constructors create
 * the table and columns and keep them in fields, rows keep their table, and each property casts
 * through the column fields. Besides adding rows, this table can remove them. Both Clone overrides
 * call InitVars so the fields point at the clone's table and columns.
 */
using System;
using System.Data;

namespace GirlFriendDeck.DataSets
{
	/// <summary>
	/// 所持ぷちガール (myPetitGirls.xml)
	/// </summary>
	public partial class DsMyPetitGirls : DataSet
	{
		/// <summary>
		/// The one table of this DataSet. InitVars reassigns it after a clone.
		/// </summary>
		private PetitGirlsDataTable tablePetitGirls;

		public DsMyPetitGirls()
		{
			// DataSetName and Namespace give the root element name and XML namespace used when
			// this DataSet is written or read as XML.
			DataSetName = "DsMyPetitGirls";
			Namespace = "http://tempuri.org/DsMyPetitGirls.xsd";
			tablePetitGirls = new PetitGirlsDataTable();
			Tables.Add(tablePetitGirls);
		}

		public PetitGirlsDataTable PetitGirls
		{
			get { return tablePetitGirls; }
		}

		public override DataSet Clone()
		{
			// The copy's tables come from the base class, so InitVars finds PetitGirls again by
			// name and rebinds its columns.
			var cln = (DsMyPetitGirls)base.Clone();
			cln.InitVars();
			return cln;
		}

		internal void InitVars()
		{
			tablePetitGirls = (PetitGirlsDataTable)Tables["PetitGirls"];
			tablePetitGirls.InitVars();
		}

		public partial class PetitGirlsDataTable : TypedTableBase<PetitGirlsRow>
		{
			internal DataColumn columnID;
			internal DataColumn columnPetitGirlID;
			internal DataColumn column名前;
			internal DataColumn columnボーナス値1;
			internal DataColumn columnボーナス値2;
			internal DataColumn columnボーナス値3;
			internal DataColumn columnボーナス値4;
			internal DataColumn columnボーナス値5;
			internal DataColumn columnボーナス値6;

			public PetitGirlsDataTable()
			{
				TableName = "PetitGirls";
				InitClass();
			}

			/// <summary>
			/// Rows.Add throws ArgumentException for a row that already belongs to a table, so pass
			/// a fresh row from NewPetitGirlsRow.
			/// </summary>
			public void AddPetitGirlsRow(PetitGirlsRow row)
			{
				Rows.Add(row);
			}

			public PetitGirlsRow NewPetitGirlsRow()
			{
				return (PetitGirlsRow)NewRow();
			}

			/// <summary>
			/// Rows.Remove takes the row out at once, as Delete followed by AcceptChanges would, so
			/// no Deleted row is left for change tracking.
			/// </summary>
			public void RemovePetitGirlsRow(PetitGirlsRow row)
			{
				Rows.Remove(row);
			}

			public override DataTable Clone()
			{
				// The clone's columns are new objects created by the base Clone, and InitVars
				// points the fields at them by name.
				var cln = (PetitGirlsDataTable)base.Clone();
				cln.InitVars();
				return cln;
			}

			protected override DataTable CreateInstance()
			{
				return new PetitGirlsDataTable();
			}

			internal void InitVars()
			{
				// A name missing from Columns leaves its field null.
				columnID = Columns["ID"];
				columnPetitGirlID = Columns["PetitGirlID"];
				column名前 = Columns["名前"];
				columnボーナス値1 = Columns["ボーナス値1"];
				columnボーナス値2 = Columns["ボーナス値2"];
				columnボーナス値3 = Columns["ボーナス値3"];
				columnボーナス値4 = Columns["ボーナス値4"];
				columnボーナス値5 = Columns["ボーナス値5"];
				columnボーナス値6 = Columns["ボーナス値6"];
			}

			private void InitClass()
			{
				columnID = new DataColumn("ID", typeof(string));
				Columns.Add(columnID);
				columnPetitGirlID = new DataColumn("PetitGirlID", typeof(int));
				Columns.Add(columnPetitGirlID);
				column名前 = new DataColumn("名前", typeof(string));
				Columns.Add(column名前);
				// The ボーナス値 columns are doubles here, while the ボーナス columns in DsDispMyPetitGirls
				// are strings.
				columnボーナス値1 = new DataColumn("ボーナス値1", typeof(double));
				Columns.Add(columnボーナス値1);
				columnボーナス値2 = new DataColumn("ボーナス値2", typeof(double));
				Columns.Add(columnボーナス値2);
				columnボーナス値3 = new DataColumn("ボーナス値3", typeof(double));
				Columns.Add(columnボーナス値3);
				columnボーナス値4 = new DataColumn("ボーナス値4", typeof(double));
				Columns.Add(columnボーナス値4);
				columnボーナス値5 = new DataColumn("ボーナス値5", typeof(double));
				Columns.Add(columnボーナス値5);
				columnボーナス値6 = new DataColumn("ボーナス値6", typeof(double));
				Columns.Add(columnボーナス値6);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				// NewRow and the base table call this, which makes every row a PetitGirlsRow.
				return new PetitGirlsRow(builder);
			}

			protected override Type GetRowType()
			{
				return typeof(PetitGirlsRow);
			}
		}

		public partial class PetitGirlsRow : DataRow
		{
			private PetitGirlsDataTable tablePetitGirls;

			internal PetitGirlsRow(DataRowBuilder rb) : base(rb)
			{
				// Keeps the owning table so properties reach its column fields directly.
				tablePetitGirls = (PetitGirlsDataTable)Table;
			}

			public string ID
			{
				get { return (string)this[tablePetitGirls.columnID]; }
				set { this[tablePetitGirls.columnID] = value; }
			}

			public int PetitGirlID
			{
				get { return (int)this[tablePetitGirls.columnPetitGirlID]; }
				set { this[tablePetitGirls.columnPetitGirlID] = value; }
			}

			public string 名前
			{
				get { return (string)this[tablePetitGirls.column名前]; }
				set { this[tablePetitGirls.column名前] = value; }
			}

			public double ボーナス値1
			{
				// Unboxing to double throws InvalidCastException while the column holds DBNull,
				// which is the state of every column in a new row.
				get { return (double)this[tablePetitGirls.columnボーナス値1]; }
				set { this[tablePetitGirls.columnボーナス値1] = value; }
			}

			public double ボーナス値2
			{
				get { return (double)this[tablePetitGirls.columnボーナス値2]; }
				set { this[tablePetitGirls.columnボーナス値2] = value; }
			}

			public double ボーナス値3
			{
				get { return (double)this[tablePetitGirls.columnボーナス値3]; }
				set { this[tablePetitGirls.columnボーナス値3] = value; }
			}

			public double ボーナス値4
			{
				get { return (double)this[tablePetitGirls.columnボーナス値4]; }
				set { this[tablePetitGirls.columnボーナス値4] = value; }
			}

			public double ボーナス値5
			{
				get { return (double)this[tablePetitGirls.columnボーナス値5]; }
				set { this[tablePetitGirls.columnボーナス値5] = value; }
			}

			public double ボーナス値6
			{
				// ボーナス値6 behaves like the other five: it must be set before it is read.
				get { return (double)this[tablePetitGirls.columnボーナス値6]; }
				set { this[tablePetitGirls.columnボーナス値6] = value; }
			}
		}
	}
}
