/*
 * Defines a typed DataSet of six unrelated tables, User, Window, Etc, Card, Bonus and
 * BackgroundImage, each with its own typed row class. The set caches one field per table and each
 * table caches its DataColumn objects, so the set's Clone and each table's Clone call InitVars
 * after base.Clone to re-read them by name from the copy. Rows index cells through the cached
 * column fields, and value-typed getters throw on DBNull. For that reason, columns that may be
 * absent have Is...Null helpers, and the three User flags default to false. The nested Card types
 * here are separate from the Card types in DsSelectCard.
 */
using System;
using System.Data;

namespace GirlFriendDeck.DataSets
{
	/// <summary>
	/// 設定 (settings.xml)
	/// </summary>
	public partial class DsSetting : DataSet
	{
		private UserDataTable tableUser;
		private WindowDataTable tableWindow;
		/// <summary>
		/// There is one cached field per table, and InitVars refreshes each one so the typed
		/// properties match the tables held in Tables.
		/// </summary>
		private EtcDataTable tableEtc;
		private CardDataTable tableCard;
		private BonusDataTable tableBonus;
		private BackgroundImageDataTable tableBackgroundImage;

		public DsSetting()
		{
			DataSetName = "DsSetting";
			// Becomes the namespace of XML written from this set, with DataSetName as the root
			// element name.
			Namespace = "http://tempuri.org/DsSetting.xsd";
			tableUser = new UserDataTable();
			Tables.Add(tableUser);
			tableWindow = new WindowDataTable();
			Tables.Add(tableWindow);
			tableEtc = new EtcDataTable();
			Tables.Add(tableEtc);
			tableCard = new CardDataTable();
			Tables.Add(tableCard);
			tableBonus = new BonusDataTable();
			Tables.Add(tableBonus);
			tableBackgroundImage = new BackgroundImageDataTable();
			// Tables are added in this order, so their positions in Tables run from 0 for User to
			// 5 for BackgroundImage.
			Tables.Add(tableBackgroundImage);
		}

		public UserDataTable User
		{
			get { return tableUser; }
		}

		public WindowDataTable Window
		{
			get { return tableWindow; }
		}

		public EtcDataTable Etc
		{
			get { return tableEtc; }
		}

		public CardDataTable Card
		{
			get { return tableCard; }
		}

		public BonusDataTable Bonus
		{
			get { return tableBonus; }
		}

		public BackgroundImageDataTable BackgroundImage
		{
			get { return tableBackgroundImage; }
		}

		public override DataSet Clone()
		{
			var cln = (DsSetting)base.Clone();
			cln.InitVars();
			return cln;
		}

		internal void InitVars()
		{
			// Each table is looked up by the name its constructor sets and is then asked to
			// refresh its own column fields. A missing name gives null, and the following InitVars
			// call then throws.
			tableUser = (UserDataTable)Tables["User"];
			tableUser.InitVars();
			tableWindow = (WindowDataTable)Tables["Window"];
			tableWindow.InitVars();
			tableEtc = (EtcDataTable)Tables["Etc"];
			tableEtc.InitVars();
			tableCard = (CardDataTable)Tables["Card"];
			tableCard.InitVars();
			tableBonus = (BonusDataTable)Tables["Bonus"];
			tableBonus.InitVars();
			tableBackgroundImage = (BackgroundImageDataTable)Tables["BackgroundImage"];
			tableBackgroundImage.InitVars();
		}

		public partial class UserDataTable : TypedTableBase<UserRow>
		{
			/// <summary>
			/// User has no Count property; its rows are reached by position through the indexer or
			/// through Rows.
			/// </summary>
			internal DataColumn columnLv;
			internal DataColumn columnRole;
			internal DataColumn columnClub;
			internal DataColumn columnAtkCost;
			internal DataColumn columnDefCost;
			internal DataColumn columnAttribute;
			internal DataColumn columnSub;
			internal DataColumn columnHasRocker;
			internal DataColumn columnHasWhiteBoard;
			internal DataColumn columnHasTV;

			public UserDataTable()
			{
				TableName = "User";
				InitClass();
			}

			public UserRow this[int index]
			{
				// Throws IndexOutOfRangeException when the table has no row at index, for example
				// this[0] on an empty table.
				get { return (UserRow)Rows[index]; }
			}

			public void AddUserRow(UserRow row)
			{
				Rows.Add(row);
			}

			public UserRow NewUserRow()
			{
				return (UserRow)NewRow();
			}

			public override DataTable Clone()
			{
				var cln = (UserDataTable)base.Clone();
				// Refreshes the column fields so that UserRow properties index the copy's own
				// columns.
				cln.InitVars();
				return cln;
			}

			protected override DataTable CreateInstance()
			{
				// Lets copies made by the base class come back as UserDataTable, which the cast in
				// Clone needs.
				return new UserDataTable();
			}

			internal void InitVars()
			{
				// Names must match those given in InitClass; a misspelt name leaves the field
				// null.
				columnLv = Columns["Lv"];
				columnRole = Columns["Role"];
				columnClub = Columns["Club"];
				columnAtkCost = Columns["AtkCost"];
				columnDefCost = Columns["DefCost"];
				columnAttribute = Columns["Attribute"];
				columnSub = Columns["Sub"];
				columnHasRocker = Columns["HasRocker"];
				columnHasWhiteBoard = Columns["HasWhiteBoard"];
				columnHasTV = Columns["HasTV"];
			}

			private void InitClass()
			{
				// Lv, AtkCost, DefCost and Sub are int columns without defaults, so their getters
				// throw on rows where they were never set.
				columnLv = new DataColumn("Lv", typeof(int));
				Columns.Add(columnLv);
				columnRole = new DataColumn("Role", typeof(string));
				Columns.Add(columnRole);
				columnClub = new DataColumn("Club", typeof(string));
				Columns.Add(columnClub);
				columnAtkCost = new DataColumn("AtkCost", typeof(int));
				Columns.Add(columnAtkCost);
				columnDefCost = new DataColumn("DefCost", typeof(int));
				Columns.Add(columnDefCost);
				columnAttribute = new DataColumn("Attribute", typeof(string));
				Columns.Add(columnAttribute);
				columnSub = new DataColumn("Sub", typeof(int));
				Columns.Add(columnSub);
				columnHasRocker = new DataColumn("HasRocker", typeof(bool));
				Columns.Add(columnHasRocker);
				// The default applies to rows created afterwards, so HasRocker, HasWhiteBoard and
				// HasTV read false on a new row. No Is...Null helpers exist for these three
				// columns.
				columnHasRocker.DefaultValue = false;
				columnHasWhiteBoard = new DataColumn("HasWhiteBoard", typeof(bool));
				Columns.Add(columnHasWhiteBoard);
				columnHasWhiteBoard.DefaultValue = false;
				columnHasTV = new DataColumn("HasTV", typeof(bool));
				Columns.Add(columnHasTV);
				columnHasTV.DefaultValue = false;
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new UserRow(builder);
			}

			protected override Type GetRowType()
			{
				return typeof(UserRow);
			}
		}

		public partial class UserRow : DataRow
		{
			private UserDataTable tableUser;

			internal UserRow(DataRowBuilder rb) : base(rb)
			{
				// Caches the owning table. The cast holds because the table's NewRowFromBuilder
				// creates this row.
				tableUser = (UserDataTable)Table;
			}

			public int Lv
			{
				get { return (int)this[tableUser.columnLv]; }
				set { this[tableUser.columnLv] = value; }
			}

			public string Role
			{
				get { return (string)this[tableUser.columnRole]; }
				set { this[tableUser.columnRole] = value; }
			}

			public string Club
			{
				get { return (string)this[tableUser.columnClub]; }
				set { this[tableUser.columnClub] = value; }
			}

			public int AtkCost
			{
				get { return (int)this[tableUser.columnAtkCost]; }
				set { this[tableUser.columnAtkCost] = value; }
			}

			public int DefCost
			{
				get { return (int)this[tableUser.columnDefCost]; }
				set { this[tableUser.columnDefCost] = value; }
			}

			public string Attribute
			{
				get { return (string)this[tableUser.columnAttribute]; }
				set { this[tableUser.columnAttribute] = value; }
			}

			public int Sub
			{
				get { return (int)this[tableUser.columnSub]; }
				set { this[tableUser.columnSub] = value; }
			}

			public bool HasRocker
			{
				get { return (bool)this[tableUser.columnHasRocker]; }
				set { this[tableUser.columnHasRocker] = value; }
			}

			public bool HasWhiteBoard
			{
				get { return (bool)this[tableUser.columnHasWhiteBoard]; }
				set { this[tableUser.columnHasWhiteBoard] = value; }
			}

			public bool HasTV
			{
				get { return (bool)this[tableUser.columnHasTV]; }
				set { this[tableUser.columnHasTV] = value; }
			}
		}

		public partial class WindowDataTable : TypedTableBase<WindowRow>
		{
			/// <summary>
			/// Position and size are doubles, and Transparency is the only column in this table
			/// with an Is...Null helper.
			/// </summary>
			internal DataColumn columnPosX;
			internal DataColumn columnPosY;
			internal DataColumn columnHeight;
			internal DataColumn columnWidth;
			internal DataColumn columnTransparency;

			public WindowDataTable()
			{
				TableName = "Window";
				InitClass();
			}

			/// <summary>
			/// Counts every row in Rows, including rows marked Deleted but not yet accepted.
			/// </summary>
			public int Count
			{
				get { return Rows.Count; }
			}

			public WindowRow this[int index]
			{
				get { return (WindowRow)Rows[index]; }
			}

			public void AddWindowRow(WindowRow row)
			{
				Rows.Add(row);
			}

			public WindowRow NewWindowRow()
			{
				return (WindowRow)NewRow();
			}

			public override DataTable Clone()
			{
				var cln = (WindowDataTable)base.Clone();
				cln.InitVars();
				return cln;
			}

			protected override DataTable CreateInstance()
			{
				return new WindowDataTable();
			}

			internal void InitVars()
			{
				columnPosX = Columns["PosX"];
				columnPosY = Columns["PosY"];
				columnHeight = Columns["Height"];
				columnWidth = Columns["Width"];
				columnTransparency = Columns["Transparency"];
			}

			private void InitClass()
			{
				// PosX, PosY, Height and Width have no default and no null check, so each must be
				// set before its getter is read.
				columnPosX = new DataColumn("PosX", typeof(double));
				Columns.Add(columnPosX);
				columnPosY = new DataColumn("PosY", typeof(double));
				Columns.Add(columnPosY);
				columnHeight = new DataColumn("Height", typeof(double));
				Columns.Add(columnHeight);
				columnWidth = new DataColumn("Width", typeof(double));
				Columns.Add(columnWidth);
				columnTransparency = new DataColumn("Transparency", typeof(bool));
				Columns.Add(columnTransparency);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new WindowRow(builder);
			}

			protected override Type GetRowType()
			{
				return typeof(WindowRow);
			}
		}

		public partial class WindowRow : DataRow
		{
			private WindowDataTable tableWindow;

			internal WindowRow(DataRowBuilder rb) : base(rb)
			{
				tableWindow = (WindowDataTable)Table;
			}

			public double PosX
			{
				get { return (double)this[tableWindow.columnPosX]; }
				set { this[tableWindow.columnPosX] = value; }
			}

			public double PosY
			{
				get { return (double)this[tableWindow.columnPosY]; }
				set { this[tableWindow.columnPosY] = value; }
			}

			public double Height
			{
				get { return (double)this[tableWindow.columnHeight]; }
				set { this[tableWindow.columnHeight] = value; }
			}

			public double Width
			{
				get { return (double)this[tableWindow.columnWidth]; }
				set { this[tableWindow.columnWidth] = value; }
			}

			public bool Transparency
			{
				get { return (bool)this[tableWindow.columnTransparency]; }
				set { this[tableWindow.columnTransparency] = value; }
			}

			/// <summary>
			/// Transparency has no default, so a row without it stores DBNull. Test this before
			/// reading the Transparency property, which would throw.
			/// </summary>
			public bool IsTransparencyNull()
			{
				return IsNull(tableWindow.columnTransparency);
			}
		}

		public partial class EtcDataTable : TypedTableBase<EtcRow>
		{
			/// <summary>
			/// Etc has an indexer but no Count. EditColumn is a bool, while ShowGirlPath and
			/// CSVOutput are strings.
			/// </summary>
			internal DataColumn columnEditColumn;
			internal DataColumn columnShowGirlPath;
			internal DataColumn columnCSVOutput;

			public EtcDataTable()
			{
				TableName = "Etc";
				InitClass();
			}

			public EtcRow this[int index]
			{
				get { return (EtcRow)Rows[index]; }
			}

			public void AddEtcRow(EtcRow row)
			{
				Rows.Add(row);
			}

			public EtcRow NewEtcRow()
			{
				return (EtcRow)NewRow();
			}

			public override DataTable Clone()
			{
				var cln = (EtcDataTable)base.Clone();
				cln.InitVars();
				return cln;
			}

			protected override DataTable CreateInstance()
			{
				return new EtcDataTable();
			}

			internal void InitVars()
			{
				columnEditColumn = Columns["EditColumn"];
				columnShowGirlPath = Columns["ShowGirlPath"];
				columnCSVOutput = Columns["CSVOutput"];
			}

			private void InitClass()
			{
				// EditColumn has no default, so its getter throws on a row where it was never set.
				columnEditColumn = new DataColumn("EditColumn", typeof(bool));
				Columns.Add(columnEditColumn);
				columnShowGirlPath = new DataColumn("ShowGirlPath", typeof(string));
				Columns.Add(columnShowGirlPath);
				columnCSVOutput = new DataColumn("CSVOutput", typeof(string));
				Columns.Add(columnCSVOutput);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new EtcRow(builder);
			}

			protected override Type GetRowType()
			{
				return typeof(EtcRow);
			}
		}

		public partial class EtcRow : DataRow
		{
			private EtcDataTable tableEtc;

			internal EtcRow(DataRowBuilder rb) : base(rb)
			{
				tableEtc = (EtcDataTable)Table;
			}

			public bool EditColumn
			{
				get { return (bool)this[tableEtc.columnEditColumn]; }
				set { this[tableEtc.columnEditColumn] = value; }
			}

			public string ShowGirlPath
			{
				get { return (string)this[tableEtc.columnShowGirlPath]; }
				set { this[tableEtc.columnShowGirlPath] = value; }
			}

			public string CSVOutput
			{
				get { return (string)this[tableEtc.columnCSVOutput]; }
				set { this[tableEtc.columnCSVOutput] = value; }
			}

			/// <summary>
			/// CSVOutput is the only Etc column with a null check; ShowGirlPath and EditColumn have
			/// none.
			/// </summary>
			public bool IsCSVOutputNull()
			{
				return IsNull(tableEtc.columnCSVOutput);
			}
		}

		public partial class CardDataTable : TypedTableBase<CardRow>
		{
			/// <summary>
			/// This CardDataTable is nested in DsSetting and holds only the Favorite and Date
			/// strings. It shares its name, but not its columns, with DsSelectCard.CardDataTable.
			/// </summary>
			internal DataColumn columnFavorite;
			internal DataColumn columnDate;

			public CardDataTable()
			{
				TableName = "Card";
				InitClass();
			}

			public CardRow this[int index]
			{
				get { return (CardRow)Rows[index]; }
			}

			public void AddCardRow(CardRow row)
			{
				Rows.Add(row);
			}

			public CardRow NewCardRow()
			{
				return (CardRow)NewRow();
			}

			public override DataTable Clone()
			{
				var cln = (CardDataTable)base.Clone();
				cln.InitVars();
				return cln;
			}

			protected override DataTable CreateInstance()
			{
				return new CardDataTable();
			}

			internal void InitVars()
			{
				columnFavorite = Columns["Favorite"];
				columnDate = Columns["Date"];
			}

			private void InitClass()
			{
				// Favorite and Date are both strings with no default, and only Date has a null
				// check.
				columnFavorite = new DataColumn("Favorite", typeof(string));
				Columns.Add(columnFavorite);
				// Date is stored as a string, so no date parsing or validation happens when it is
				// set or read.
				columnDate = new DataColumn("Date", typeof(string));
				Columns.Add(columnDate);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new CardRow(builder);
			}

			protected override Type GetRowType()
			{
				return typeof(CardRow);
			}
		}

		public partial class CardRow : DataRow
		{
			private CardDataTable tableCard;

			internal CardRow(DataRowBuilder rb) : base(rb)
			{
				tableCard = (CardDataTable)Table;
			}

			public string Favorite
			{
				get { return (string)this[tableCard.columnFavorite]; }
				set { this[tableCard.columnFavorite] = value; }
			}

			public string Date
			{
				get { return (string)this[tableCard.columnDate]; }
				set { this[tableCard.columnDate] = value; }
			}

			/// <summary>
			/// Test this before reading Date, because its getter throws on DBNull.
			/// </summary>
			public bool IsDateNull()
			{
				return IsNull(tableCard.columnDate);
			}
		}

		public partial class BonusDataTable : TypedTableBase<BonusRow>
		{
			/// <summary>
			/// Three bool flags with no defaults. RaidSubAll and HuntersSubAll have Is...Null
			/// helpers, while UseBirthday has none and must be set before it is read.
			/// </summary>
			internal DataColumn columnUseBirthday;
			internal DataColumn columnRaidSubAll;
			internal DataColumn columnHuntersSubAll;

			public BonusDataTable()
			{
				TableName = "Bonus";
				InitClass();
			}

			public BonusRow this[int index]
			{
				get { return (BonusRow)Rows[index]; }
			}

			public void AddBonusRow(BonusRow row)
			{
				Rows.Add(row);
			}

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
				columnUseBirthday = Columns["UseBirthday"];
				columnRaidSubAll = Columns["RaidSubAll"];
				columnHuntersSubAll = Columns["HuntersSubAll"];
			}

			private void InitClass()
			{
				// Column order here gives the ItemArray order: UseBirthday, RaidSubAll,
				// HuntersSubAll.
				columnUseBirthday = new DataColumn("UseBirthday", typeof(bool));
				Columns.Add(columnUseBirthday);
				columnRaidSubAll = new DataColumn("RaidSubAll", typeof(bool));
				Columns.Add(columnRaidSubAll);
				columnHuntersSubAll = new DataColumn("HuntersSubAll", typeof(bool));
				Columns.Add(columnHuntersSubAll);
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

			public bool UseBirthday
			{
				get { return (bool)this[tableBonus.columnUseBirthday]; }
				set { this[tableBonus.columnUseBirthday] = value; }
			}

			public bool RaidSubAll
			{
				get { return (bool)this[tableBonus.columnRaidSubAll]; }
				set { this[tableBonus.columnRaidSubAll] = value; }
			}

			public bool HuntersSubAll
			{
				get { return (bool)this[tableBonus.columnHuntersSubAll]; }
				set { this[tableBonus.columnHuntersSubAll] = value; }
			}

			public bool IsRaidSubAllNull()
			{
				return IsNull(tableBonus.columnRaidSubAll);
			}

			public bool IsHuntersSubAllNull()
			{
				return IsNull(tableBonus.columnHuntersSubAll);
			}
		}

		public partial class BackgroundImageDataTable : TypedTableBase<BackgroundImageRow>
		{
			/// <summary>
			/// BackgroundImage has neither an indexer nor a Count. Rows are reached through Rows or
			/// by enumerating the table, which TypedTableBase makes enumerable as
			/// BackgroundImageRow.
			/// </summary>
			internal DataColumn columnIndex;
			internal DataColumn columnImage;
			internal DataColumn columnStretch;

			public BackgroundImageDataTable()
			{
				TableName = "BackgroundImage";
				InitClass();
			}

			public void AddBackgroundImageRow(BackgroundImageRow row)
			{
				// Accepts only a row made by this table's NewBackgroundImageRow that has not yet
				// been added; any other row makes Rows.Add throw ArgumentException.
				Rows.Add(row);
			}

			public BackgroundImageRow NewBackgroundImageRow()
			{
				return (BackgroundImageRow)NewRow();
			}

			public override DataTable Clone()
			{
				var cln = (BackgroundImageDataTable)base.Clone();
				cln.InitVars();
				return cln;
			}

			protected override DataTable CreateInstance()
			{
				return new BackgroundImageDataTable();
			}

			internal void InitVars()
			{
				columnIndex = Columns["Index"];
				columnImage = Columns["Image"];
				columnStretch = Columns["Stretch"];
			}

			private void InitClass()
			{
				// Index is an int with no uniqueness constraint, so several rows may share the
				// same value.
				columnIndex = new DataColumn("Index", typeof(int));
				Columns.Add(columnIndex);
				columnImage = new DataColumn("Image", typeof(string));
				Columns.Add(columnImage);
				columnStretch = new DataColumn("Stretch", typeof(string));
				Columns.Add(columnStretch);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new BackgroundImageRow(builder);
			}

			protected override Type GetRowType()
			{
				return typeof(BackgroundImageRow);
			}
		}

		public partial class BackgroundImageRow : DataRow
		{
			private BackgroundImageDataTable tableBackgroundImage;

			internal BackgroundImageRow(DataRowBuilder rb) : base(rb)
			{
				// Caches the owning table so that each property indexes its column object
				// directly.
				tableBackgroundImage = (BackgroundImageDataTable)Table;
			}

			public int Index
			{
				get { return (int)this[tableBackgroundImage.columnIndex]; }
				set { this[tableBackgroundImage.columnIndex] = value; }
			}

			public string Image
			{
				// Image is a string cell without a null check, so its getter throws on DBNull.
				get { return (string)this[tableBackgroundImage.columnImage]; }
				set { this[tableBackgroundImage.columnImage] = value; }
			}

			public string Stretch
			{
				get { return (string)this[tableBackgroundImage.columnStretch]; }
				set { this[tableBackgroundImage.columnStretch] = value; }
			}

			/// <summary>
			/// Stretch is the only column here with a null check; the Index and Image getters throw
			/// on DBNull.
			/// </summary>
			public bool IsStretchNull()
			{
				return IsNull(tableBackgroundImage.columnStretch);
			}
		}
	}
}
