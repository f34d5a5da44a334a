using System;
using System.Data;

namespace GirlFriendDeck.DataSets
{
	/// <summary>
	/// センバツボーナス (bonusInfo.xml)
	/// </summary>
	public partial class DsBonusInfo : DataSet
	{
		private SelectionBonusDataTable tableSelectionBonus;

		public DsBonusInfo()
		{
			DataSetName = "DsBonusInfo";
			Namespace = "http://tempuri.org/DsBonusInfo.xsd";
			tableSelectionBonus = new SelectionBonusDataTable();
			Tables.Add(tableSelectionBonus);
		}

		public SelectionBonusDataTable SelectionBonus
		{
			get { return tableSelectionBonus; }
		}

		/// <summary>
		/// base.Clone builds the new set with fresh tables, so the cached table field and its
		/// column fields must be rebound by name or they point at tables outside the clone.
		/// </summary>
		public override DataSet Clone()
		{
			var cln = (DsBonusInfo)base.Clone();
			cln.InitVars();
			return cln;
		}

		internal void InitVars()
		{
			// The name must match TableName in the table constructor; a mismatch yields null and
			// InitVars then throws.
			tableSelectionBonus = (SelectionBonusDataTable)Tables["SelectionBonus"];
			tableSelectionBonus.InitVars();
		}

		public partial class SelectionBonusDataTable : TypedTableBase<SelectionBonusRow>
		{
			internal DataColumn columnName;
			internal DataColumn columnAttack;
			internal DataColumn columnDefense;
			internal DataColumn columnAppend;
			internal DataColumn columnSpecial;
			internal DataColumn columnIsUser;

			public SelectionBonusDataTable()
			{
				TableName = "SelectionBonus";
				InitClass();
			}

			public int Count
			{
				get { return Rows.Count; }
			}

			public SelectionBonusRow this[int index]
			{
				get { return (SelectionBonusRow)Rows[index]; }
			}

			public SelectionBonusRow AddSelectionBonusRow(string Name, bool Attack, bool Defense, bool Append, bool Special, bool IsUser)
			{
				var row = (SelectionBonusRow)NewRow();
				// Values are positional and must follow the column order of InitClass: Name,
				// Attack, Defense, Append, Special, IsUser.
				row.ItemArray = new object[] { Name, Attack, Defense, Append, Special, IsUser };
				Rows.Add(row);
				return row;
			}

			public override DataTable Clone()
			{
				var cln = (SelectionBonusDataTable)base.Clone();
				cln.InitVars();
				return cln;
			}

			/// <summary>
			/// DataTable.Clone uses this to create the copy; returning a plain table would make the
			/// cast in Clone throw.
			/// </summary>
			protected override DataTable CreateInstance()
			{
				return new SelectionBonusDataTable();
			}

			internal void InitVars()
			{
				columnName = Columns["Name"];
				columnAttack = Columns["Attack"];
				columnDefense = Columns["Defense"];
				columnAppend = Columns["Append"];
				columnSpecial = Columns["Special"];
				columnIsUser = Columns["IsUser"];
			}

			private void InitClass()
			{
				columnName = new DataColumn("Name", typeof(string));
				Columns.Add(columnName);
				columnAttack = new DataColumn("Attack", typeof(bool));
				Columns.Add(columnAttack);
				columnDefense = new DataColumn("Defense", typeof(bool));
				Columns.Add(columnDefense);
				columnAppend = new DataColumn("Append", typeof(bool));
				Columns.Add(columnAppend);
				columnSpecial = new DataColumn("Special", typeof(bool));
				Columns.Add(columnSpecial);
				columnIsUser = new DataColumn("IsUser", typeof(bool));
				Columns.Add(columnIsUser);
			}

			/// <summary>
			/// Makes NewRow return a SelectionBonusRow, which the cast in AddSelectionBonusRow
			/// relies on.
			/// </summary>
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new SelectionBonusRow(builder);
			}

			protected override Type GetRowType()
			{
				return typeof(SelectionBonusRow);
			}
		}

		public partial class SelectionBonusRow : DataRow
		{
			private SelectionBonusDataTable tableSelectionBonus;

			internal SelectionBonusRow(DataRowBuilder rb) : base(rb)
			{
				tableSelectionBonus = (SelectionBonusDataTable)Table;
			}

			public string Name
			{
				// No column has a default, so every getter throws InvalidCastException on DBNull;
				// only IsUser can be tested first.
				get { return (string)this[tableSelectionBonus.columnName]; }
				set { this[tableSelectionBonus.columnName] = value; }
			}

			public bool Attack
			{
				get { return (bool)this[tableSelectionBonus.columnAttack]; }
				set { this[tableSelectionBonus.columnAttack] = value; }
			}

			public bool Defense
			{
				get { return (bool)this[tableSelectionBonus.columnDefense]; }
				set { this[tableSelectionBonus.columnDefense] = value; }
			}

			public bool Append
			{
				get { return (bool)this[tableSelectionBonus.columnAppend]; }
				set { this[tableSelectionBonus.columnAppend] = value; }
			}

			public bool Special
			{
				get { return (bool)this[tableSelectionBonus.columnSpecial]; }
				set { this[tableSelectionBonus.columnSpecial] = value; }
			}

			public bool IsUser
			{
				get { return (bool)this[tableSelectionBonus.columnIsUser]; }
				set { this[tableSelectionBonus.columnIsUser] = value; }
			}

			/// <summary>
			/// Call before reading IsUser on rows not built by AddSelectionBonusRow.
			/// </summary>
			public bool IsIsUserNull()
			{
				return IsNull(tableSelectionBonus.columnIsUser);
			}
		}
	}
}
