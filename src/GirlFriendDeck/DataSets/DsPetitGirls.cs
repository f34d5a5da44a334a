/*
 * Builds a typed DataSet with a single PetitGirls table of twelve columns, an int ID followed by
 * eleven strings, and exposes each cell through a typed property on PetitGirlsRow. The table keeps
 * its DataColumn objects in internal fields, and rows index cells through those fields directly,
 * so the fields must name columns the instance really holds. InitClass fills them on construction.
 * Both Clone overrides refill them, along with the set's table field, through InitVars after
 * base.Clone has built the copy.
 */
using System;
using System.Data;

namespace GirlFriendDeck.DataSets
{
	/// <summary>
	/// ぷちガール (petitGirls.xml)
	/// </summary>
	public partial class DsPetitGirls : DataSet
	{
		/// <summary>
		/// Refers to the same object as Tables["PetitGirls"], so the PetitGirls property can return
		/// it without a lookup.
		/// </summary>
		private PetitGirlsDataTable tablePetitGirls;

		public DsPetitGirls()
		{
			// These two values become the root element name and the namespace of XML written from
			// this set.
			DataSetName = "DsPetitGirls";
			Namespace = "http://tempuri.org/DsPetitGirls.xsd";
			tablePetitGirls = new PetitGirlsDataTable();
			Tables.Add(tablePetitGirls);
		}

		public PetitGirlsDataTable PetitGirls
		{
			get { return tablePetitGirls; }
		}

		public override DataSet Clone()
		{
			var cln = (DsPetitGirls)base.Clone();
			// base.Clone fills the copy's Tables collection itself, so the copy's field is re-read
			// by name to match the table the copy actually holds.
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
			/// <summary>
			/// Rows index cells through these objects rather than by name, so a null or foreign
			/// column here makes every accessor that uses it fail.
			/// </summary>
			internal DataColumn columnID;
			internal DataColumn column名前;
			internal DataColumn column種別;
			internal DataColumn column属性;
			internal DataColumn columnレア;
			internal DataColumn columnセンバツボーナス;
			internal DataColumn columnボーナス1;
			internal DataColumn columnボーナス2;
			internal DataColumn columnボーナス3;
			internal DataColumn columnボーナス4;
			internal DataColumn columnボーナス5;
			internal DataColumn columnボーナス6;

			public PetitGirlsDataTable()
			{
				TableName = "PetitGirls";
				InitClass();
			}

			public DataColumn IDColumn
			{
				get { return columnID; }
			}

			public int Count
			{
				get { return Rows.Count; }
			}

			public override DataTable Clone()
			{
				// The base copy is made through CreateInstance and then given its columns, so
				// InitVars re-reads each field from the copy's Columns.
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
				columnID = Columns["ID"];
				column名前 = Columns["名前"];
				column種別 = Columns["種別"];
				column属性 = Columns["属性"];
				columnレア = Columns["レア"];
				columnセンバツボーナス = Columns["センバツボーナス"];
				columnボーナス1 = Columns["ボーナス1"];
				columnボーナス2 = Columns["ボーナス2"];
				columnボーナス3 = Columns["ボーナス3"];
				columnボーナス4 = Columns["ボーナス4"];
				columnボーナス5 = Columns["ボーナス5"];
				columnボーナス6 = Columns["ボーナス6"];
			}

			private void InitClass()
			{
				// Column order sets the ItemArray order: ID, 名前, 種別, 属性, レア, センバツボーナス, then ボーナス1
				// to ボーナス6. No column has a default, so every cell of a new row starts as DBNull.
				columnID = new DataColumn("ID", typeof(int));
				Columns.Add(columnID);
				column名前 = new DataColumn("名前", typeof(string));
				Columns.Add(column名前);
				column種別 = new DataColumn("種別", typeof(string));
				Columns.Add(column種別);
				column属性 = new DataColumn("属性", typeof(string));
				Columns.Add(column属性);
				columnレア = new DataColumn("レア", typeof(string));
				Columns.Add(columnレア);
				columnセンバツボーナス = new DataColumn("センバツボーナス", typeof(string));
				Columns.Add(columnセンバツボーナス);
				columnボーナス1 = new DataColumn("ボーナス1", typeof(string));
				Columns.Add(columnボーナス1);
				columnボーナス2 = new DataColumn("ボーナス2", typeof(string));
				Columns.Add(columnボーナス2);
				columnボーナス3 = new DataColumn("ボーナス3", typeof(string));
				Columns.Add(columnボーナス3);
				columnボーナス4 = new DataColumn("ボーナス4", typeof(string));
				Columns.Add(columnボーナス4);
				columnボーナス5 = new DataColumn("ボーナス5", typeof(string));
				Columns.Add(columnボーナス5);
				columnボーナス6 = new DataColumn("ボーナス6", typeof(string));
				Columns.Add(columnボーナス6);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				// DataTable.NewRow calls this, which is why rows of this table can be cast to
				// PetitGirlsRow.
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
				tablePetitGirls = (PetitGirlsDataTable)Table;
			}

			public int ID
			{
				// The cast unboxes the stored value, so reading any of these properties on a
				// DBNull cell throws InvalidCastException. Is種別Null is the one null check this row
				// offers.
				get { return (int)this[tablePetitGirls.columnID]; }
				set { this[tablePetitGirls.columnID] = value; }
			}

			public string 名前
			{
				get { return (string)this[tablePetitGirls.column名前]; }
				set { this[tablePetitGirls.column名前] = value; }
			}

			public string 種別
			{
				get { return (string)this[tablePetitGirls.column種別]; }
				set { this[tablePetitGirls.column種別] = value; }
			}

			public string 属性
			{
				get { return (string)this[tablePetitGirls.column属性]; }
				set { this[tablePetitGirls.column属性] = value; }
			}

			public string レア
			{
				get { return (string)this[tablePetitGirls.columnレア]; }
				set { this[tablePetitGirls.columnレア] = value; }
			}

			public string センバツボーナス
			{
				get { return (string)this[tablePetitGirls.columnセンバツボーナス]; }
				set { this[tablePetitGirls.columnセンバツボーナス] = value; }
			}

			public string ボーナス1
			{
				get { return (string)this[tablePetitGirls.columnボーナス1]; }
				set { this[tablePetitGirls.columnボーナス1] = value; }
			}

			public string ボーナス2
			{
				get { return (string)this[tablePetitGirls.columnボーナス2]; }
				set { this[tablePetitGirls.columnボーナス2] = value; }
			}

			public string ボーナス3
			{
				get { return (string)this[tablePetitGirls.columnボーナス3]; }
				set { this[tablePetitGirls.columnボーナス3] = value; }
			}

			public string ボーナス4
			{
				get { return (string)this[tablePetitGirls.columnボーナス4]; }
				set { this[tablePetitGirls.columnボーナス4] = value; }
			}

			public string ボーナス5
			{
				get { return (string)this[tablePetitGirls.columnボーナス5]; }
				set { this[tablePetitGirls.columnボーナス5] = value; }
			}

			public string ボーナス6
			{
				get { return (string)this[tablePetitGirls.columnボーナス6]; }
				set { this[tablePetitGirls.columnボーナス6] = value; }
			}

			public bool Is種別Null()
			{
				// Lets callers test 種別 before reading it, since its getter throws on DBNull.
				return IsNull(tablePetitGirls.column種別);
			}
		}
	}
}
