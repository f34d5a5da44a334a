/*
 * Holds card rows for display in a typed DataSet with one DispCard table of 59 columns built in
 * code. The DsDispCard constructor creates the table, and the table's constructor runs InitClass,
 * which adds the columns and keeps each in a field. DispCardRow properties read and write through
 * those fields. Three bool columns are expressions that ADO.NET computes from 属性, so they change
 * whenever 属性 does. Cloning the set or the table rebinds the fields by name through InitVars.
 */
using System;
using System.Data;

namespace GirlFriendDeck.DataSets
{
	/// <summary>
	/// 所持カードの表示用 (メモリのみ)
	/// </summary>
	public partial class DsDispCard : DataSet
	{
		/// <summary>
		/// Typed handle to the only table. InitVars reassigns it after cloning so it points at the
		/// table inside the clone.
		/// </summary>
		private DispCardDataTable tableDispCard;

		public DsDispCard()
		{
			DataSetName = "DsDispCard";
			Namespace = "http://tempuri.org/DsDispCard.xsd";
			tableDispCard = new DispCardDataTable();
			Tables.Add(tableDispCard);
		}

		public DispCardDataTable DispCard
		{
			get { return tableDispCard; }
		}

		/// <summary>
		/// DataSet.Clone copies the schema without rows, including the three expression columns.
		/// InitVars then binds the clone's field to its own DispCard table.
		/// </summary>
		public override DataSet Clone()
		{
			var cln = (DsDispCard)base.Clone();
			cln.InitVars();
			return cln;
		}

		/// <summary>
		/// The lookup uses the name "DispCard". A table missing under that name, or of another
		/// class, makes this throw NullReferenceException or InvalidCastException.
		/// </summary>
		internal void InitVars()
		{
			tableDispCard = (DispCardDataTable)Tables["DispCard"];
			tableDispCard.InitVars();
		}

		public partial class DispCardDataTable : TypedTableBase<DispCardRow>
		{
			/// <summary>
			/// Fields for the 59 columns, filled by InitClass and refilled by InitVars after a
			/// clone. The row properties index through them, so a null field makes the matching
			/// property throw.
			/// </summary>
			internal DataColumn columnID;
			internal DataColumn column名前;
			internal DataColumn column姓名;
			internal DataColumn columnなまえ;
			internal DataColumn columnName;
			internal DataColumn column属性;
			internal DataColumn column進展;
			internal DataColumn column好感度;
			internal DataColumn columnコスト;
			internal DataColumn columnLv;
			internal DataColumn column成長;
			internal DataColumn columnレア;
			internal DataColumn column攻援;
			internal DataColumn column攻コスパ;
			internal DataColumn column攻ボーナス;
			internal DataColumn column守援;
			internal DataColumn column守コスパ;
			internal DataColumn column守ボーナス;
			internal DataColumn column総攻守;
			internal DataColumn columnスキル;
			internal DataColumn columnスキルLv;
			internal DataColumn column攻スキル;
			internal DataColumn column守スキル;
			internal DataColumn columnスキル対象;
			internal DataColumn column自スキル;
			internal DataColumn columnDownスキル;
			internal DataColumn columnボーナス;
			internal DataColumn columnボーナス有無;
			internal DataColumn column攻選抜ボーナス1;
			internal DataColumn column攻選抜ボーナス2;
			internal DataColumn column攻選抜ボーナス3;
			internal DataColumn column攻選抜ボーナス4;
			internal DataColumn column攻選抜ボーナス5;
			internal DataColumn column攻選抜ボーナス6;
			internal DataColumn column守選抜ボーナス1;
			internal DataColumn column守選抜ボーナス2;
			internal DataColumn column守選抜ボーナス3;
			internal DataColumn column守選抜ボーナス4;
			internal DataColumn column守選抜ボーナス5;
			internal DataColumn column守選抜ボーナス6;
			internal DataColumn column学年;
			internal DataColumn column部活;
			internal DataColumn columnダミー;
			internal DataColumn columnスイッチ;
			internal DataColumn columnスイッチモード;
			internal DataColumn column画像;
			internal DataColumn column表示順;
			internal DataColumn column使用デッキ;
			internal DataColumn column攻デッキ;
			internal DataColumn column守デッキ;
			internal DataColumn columnレイドデッキ;
			internal DataColumn columnハンターズデッキ;
			internal DataColumn columnフリー1;
			internal DataColumn columnフリー2;
			internal DataColumn columnフリー3;
			internal DataColumn column選択;
			internal DataColumn columnSweet_可;
			internal DataColumn columnCool_可;
			internal DataColumn columnPop_可;

			public DispCardDataTable()
			{
				// Must stay "DispCard" for DsDispCard.InitVars to find it. InitClass then adds the
				// columns in the order that fixes their ordinals.
				TableName = "DispCard";
				InitClass();
			}

			/// <summary>
			/// The only column exposed publicly. The other column fields are internal to the
			/// assembly.
			/// </summary>
			public DataColumn 表示順Column
			{
				get { return column表示順; }
			}

			/// <summary>
			/// The row must come from NewDispCardRow and not already be in a table. Otherwise
			/// DataRowCollection.Add throws ArgumentException.
			/// </summary>
			public void AddDispCardRow(DispCardRow row)
			{
				Rows.Add(row);
			}

			/// <summary>
			/// The cast holds because NewRow goes through NewRowFromBuilder. On the new row every
			/// column except the three expression columns is DBNull until set.
			/// </summary>
			public DispCardRow NewDispCardRow()
			{
				return (DispCardRow)NewRow();
			}

			/// <summary>
			/// Removes the row outright rather than marking it Deleted, so it no longer appears in
			/// GetChanges.
			/// </summary>
			public void RemoveDispCardRow(DispCardRow row)
			{
				Rows.Remove(row);
			}

			/// <summary>
			/// CreateInstance makes the clone a DispCardDataTable, which lets the cast succeed.
			/// InitVars then rebinds all 59 fields to the clone's columns by name.
			/// </summary>
			public override DataTable Clone()
			{
				var cln = (DispCardDataTable)base.Clone();
				cln.InitVars();
				return cln;
			}

			protected override DataTable CreateInstance()
			{
				return new DispCardDataTable();
			}

			/// <summary>
			/// Rebinds by name, so a typo here fails only at run time, the first time a row
			/// property uses the null field.
			/// </summary>
			internal void InitVars()
			{
				columnID = Columns["ID"];
				column名前 = Columns["名前"];
				column姓名 = Columns["姓名"];
				columnなまえ = Columns["なまえ"];
				columnName = Columns["Name"];
				column属性 = Columns["属性"];
				column進展 = Columns["進展"];
				column好感度 = Columns["好感度"];
				columnコスト = Columns["コスト"];
				columnLv = Columns["Lv"];
				column成長 = Columns["成長"];
				columnレア = Columns["レア"];
				column攻援 = Columns["攻援"];
				column攻コスパ = Columns["攻コスパ"];
				column攻ボーナス = Columns["攻ボーナス"];
				column守援 = Columns["守援"];
				column守コスパ = Columns["守コスパ"];
				column守ボーナス = Columns["守ボーナス"];
				column総攻守 = Columns["総攻守"];
				columnスキル = Columns["スキル"];
				columnスキルLv = Columns["スキルLv"];
				column攻スキル = Columns["攻スキル"];
				column守スキル = Columns["守スキル"];
				columnスキル対象 = Columns["スキル対象"];
				column自スキル = Columns["自スキル"];
				columnDownスキル = Columns["Downスキル"];
				columnボーナス = Columns["ボーナス"];
				columnボーナス有無 = Columns["ボーナス有無"];
				column攻選抜ボーナス1 = Columns["攻選抜ボーナス1"];
				column攻選抜ボーナス2 = Columns["攻選抜ボーナス2"];
				column攻選抜ボーナス3 = Columns["攻選抜ボーナス3"];
				column攻選抜ボーナス4 = Columns["攻選抜ボーナス4"];
				column攻選抜ボーナス5 = Columns["攻選抜ボーナス5"];
				column攻選抜ボーナス6 = Columns["攻選抜ボーナス6"];
				column守選抜ボーナス1 = Columns["守選抜ボーナス1"];
				column守選抜ボーナス2 = Columns["守選抜ボーナス2"];
				column守選抜ボーナス3 = Columns["守選抜ボーナス3"];
				column守選抜ボーナス4 = Columns["守選抜ボーナス4"];
				column守選抜ボーナス5 = Columns["守選抜ボーナス5"];
				column守選抜ボーナス6 = Columns["守選抜ボーナス6"];
				column学年 = Columns["学年"];
				column部活 = Columns["部活"];
				columnダミー = Columns["ダミー"];
				columnスイッチ = Columns["スイッチ"];
				columnスイッチモード = Columns["スイッチモード"];
				column画像 = Columns["画像"];
				column表示順 = Columns["表示順"];
				column使用デッキ = Columns["使用デッキ"];
				column攻デッキ = Columns["攻デッキ"];
				column守デッキ = Columns["守デッキ"];
				columnレイドデッキ = Columns["レイドデッキ"];
				columnハンターズデッキ = Columns["ハンターズデッキ"];
				columnフリー1 = Columns["フリー1"];
				columnフリー2 = Columns["フリー2"];
				columnフリー3 = Columns["フリー3"];
				column選択 = Columns["選択"];
				columnSweet_可 = Columns["Sweet_可"];
				columnCool_可 = Columns["Cool_可"];
				columnPop_可 = Columns["Pop_可"];
			}

			/// <summary>
			/// Column order differs from DeckCardDataTable. Here 進展 and 好感度 come before コスト and Lv,
			/// so values copied between the two tables must be matched by name, not by ordinal.
			/// Apart from the three expression columns, no column has a default or constraint.
			/// </summary>
			private void InitClass()
			{
				columnID = new DataColumn("ID", typeof(string));
				Columns.Add(columnID);
				column名前 = new DataColumn("名前", typeof(string));
				Columns.Add(column名前);
				column姓名 = new DataColumn("姓名", typeof(string));
				Columns.Add(column姓名);
				columnなまえ = new DataColumn("なまえ", typeof(string));
				Columns.Add(columnなまえ);
				columnName = new DataColumn("Name", typeof(string));
				Columns.Add(columnName);
				column属性 = new DataColumn("属性", typeof(string));
				Columns.Add(column属性);
				column進展 = new DataColumn("進展", typeof(int));
				Columns.Add(column進展);
				column好感度 = new DataColumn("好感度", typeof(int));
				Columns.Add(column好感度);
				columnコスト = new DataColumn("コスト", typeof(int));
				Columns.Add(columnコスト);
				columnLv = new DataColumn("Lv", typeof(int));
				Columns.Add(columnLv);
				column成長 = new DataColumn("成長", typeof(int));
				Columns.Add(column成長);
				columnレア = new DataColumn("レア", typeof(string));
				Columns.Add(columnレア);
				column攻援 = new DataColumn("攻援", typeof(int));
				Columns.Add(column攻援);
				column攻コスパ = new DataColumn("攻コスパ", typeof(int));
				Columns.Add(column攻コスパ);
				column攻ボーナス = new DataColumn("攻ボーナス", typeof(int));
				Columns.Add(column攻ボーナス);
				column守援 = new DataColumn("守援", typeof(int));
				Columns.Add(column守援);
				column守コスパ = new DataColumn("守コスパ", typeof(int));
				Columns.Add(column守コスパ);
				column守ボーナス = new DataColumn("守ボーナス", typeof(int));
				Columns.Add(column守ボーナス);
				// 総攻守 is a stored int, not an expression. It does not follow changes to 攻援 or 守援,
				// so whatever fills the row has to set it.
				column総攻守 = new DataColumn("総攻守", typeof(int));
				Columns.Add(column総攻守);
				columnスキル = new DataColumn("スキル", typeof(string));
				Columns.Add(columnスキル);
				columnスキルLv = new DataColumn("スキルLv", typeof(int));
				Columns.Add(columnスキルLv);
				column攻スキル = new DataColumn("攻スキル", typeof(double));
				Columns.Add(column攻スキル);
				column守スキル = new DataColumn("守スキル", typeof(double));
				Columns.Add(column守スキル);
				columnスキル対象 = new DataColumn("スキル対象", typeof(string));
				Columns.Add(columnスキル対象);
				column自スキル = new DataColumn("自スキル", typeof(bool));
				Columns.Add(column自スキル);
				columnDownスキル = new DataColumn("Downスキル", typeof(bool));
				Columns.Add(columnDownスキル);
				columnボーナス = new DataColumn("ボーナス", typeof(int));
				Columns.Add(columnボーナス);
				columnボーナス有無 = new DataColumn("ボーナス有無", typeof(bool));
				Columns.Add(columnボーナス有無);
				column攻選抜ボーナス1 = new DataColumn("攻選抜ボーナス1", typeof(string));
				Columns.Add(column攻選抜ボーナス1);
				column攻選抜ボーナス2 = new DataColumn("攻選抜ボーナス2", typeof(string));
				Columns.Add(column攻選抜ボーナス2);
				column攻選抜ボーナス3 = new DataColumn("攻選抜ボーナス3", typeof(string));
				Columns.Add(column攻選抜ボーナス3);
				column攻選抜ボーナス4 = new DataColumn("攻選抜ボーナス4", typeof(string));
				Columns.Add(column攻選抜ボーナス4);
				column攻選抜ボーナス5 = new DataColumn("攻選抜ボーナス5", typeof(string));
				Columns.Add(column攻選抜ボーナス5);
				column攻選抜ボーナス6 = new DataColumn("攻選抜ボーナス6", typeof(string));
				Columns.Add(column攻選抜ボーナス6);
				column守選抜ボーナス1 = new DataColumn("守選抜ボーナス1", typeof(string));
				Columns.Add(column守選抜ボーナス1);
				column守選抜ボーナス2 = new DataColumn("守選抜ボーナス2", typeof(string));
				Columns.Add(column守選抜ボーナス2);
				column守選抜ボーナス3 = new DataColumn("守選抜ボーナス3", typeof(string));
				Columns.Add(column守選抜ボーナス3);
				column守選抜ボーナス4 = new DataColumn("守選抜ボーナス4", typeof(string));
				Columns.Add(column守選抜ボーナス4);
				column守選抜ボーナス5 = new DataColumn("守選抜ボーナス5", typeof(string));
				Columns.Add(column守選抜ボーナス5);
				column守選抜ボーナス6 = new DataColumn("守選抜ボーナス6", typeof(string));
				Columns.Add(column守選抜ボーナス6);
				column学年 = new DataColumn("学年", typeof(string));
				Columns.Add(column学年);
				column部活 = new DataColumn("部活", typeof(string));
				Columns.Add(column部活);
				columnダミー = new DataColumn("ダミー", typeof(bool));
				Columns.Add(columnダミー);
				columnスイッチ = new DataColumn("スイッチ", typeof(bool));
				Columns.Add(columnスイッチ);
				columnスイッチモード = new DataColumn("スイッチモード", typeof(bool));
				Columns.Add(columnスイッチモード);
				column画像 = new DataColumn("画像", typeof(object));
				Columns.Add(column画像);
				column表示順 = new DataColumn("表示順", typeof(int));
				Columns.Add(column表示順);
				// 使用デッキ and the four deck flags after it are independent stored bools. No column
				// is derived from the others, so they can disagree unless the code that fills them
				// keeps them in step.
				column使用デッキ = new DataColumn("使用デッキ", typeof(bool));
				Columns.Add(column使用デッキ);
				column攻デッキ = new DataColumn("攻デッキ", typeof(bool));
				Columns.Add(column攻デッキ);
				column守デッキ = new DataColumn("守デッキ", typeof(bool));
				Columns.Add(column守デッキ);
				columnレイドデッキ = new DataColumn("レイドデッキ", typeof(bool));
				Columns.Add(columnレイドデッキ);
				columnハンターズデッキ = new DataColumn("ハンターズデッキ", typeof(bool));
				Columns.Add(columnハンターズデッキ);
				columnフリー1 = new DataColumn("フリー1", typeof(string));
				Columns.Add(columnフリー1);
				columnフリー2 = new DataColumn("フリー2", typeof(string));
				Columns.Add(columnフリー2);
				columnフリー3 = new DataColumn("フリー3", typeof(string));
				Columns.Add(columnフリー3);
				column選択 = new DataColumn("選択", typeof(bool));
				Columns.Add(column選択);
				// Giving Sweet_可 an expression makes ADO.NET compute it from 属性 and mark it
				// read-only. A row whose 属性 is "Sweet" reads true, while "Cool" or "Pop" read
				// false. The comparison follows the table's CaseSensitive setting, which is left
				// at its default here.
				columnSweet_可 = new DataColumn("Sweet_可", typeof(bool), "属性 = 'Sweet'");
				Columns.Add(columnSweet_可);
				columnCool_可 = new DataColumn("Cool_可", typeof(bool), "属性 = 'Cool'");
				Columns.Add(columnCool_可);
				// These three columns are added after 属性 because an expression is bound when its
				// column joins the table. Adding them before 属性, or renaming 属性, would make
				// Columns.Add throw because the referenced column could not be found.
				columnPop_可 = new DataColumn("Pop_可", typeof(bool), "属性 = 'Pop'");
				Columns.Add(columnPop_可);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new DispCardRow(builder);
			}

			protected override Type GetRowType()
			{
				return typeof(DispCardRow);
			}
		}

		public partial class DispCardRow : DataRow
		{
			private DispCardDataTable tableDispCard;

			internal DispCardRow(DataRowBuilder rb) : base(rb)
			{
				// Caches the owning table so the properties can index by its column fields. A
				// builder from another table class makes the cast throw.
				tableDispCard = (DispCardDataTable)Table;
			}

			public string ID
			{
				// Like every getter here except 画像, this cast throws InvalidCastException when the
				// column holds DBNull. Check IsNull before reading a column that may be unset.
				get { return (string)this[tableDispCard.columnID]; }
				set { this[tableDispCard.columnID] = value; }
			}

			public string 名前
			{
				get { return (string)this[tableDispCard.column名前]; }
				set { this[tableDispCard.column名前] = value; }
			}

			public string 姓名
			{
				get { return (string)this[tableDispCard.column姓名]; }
				set { this[tableDispCard.column姓名] = value; }
			}

			public string なまえ
			{
				get { return (string)this[tableDispCard.columnなまえ]; }
				set { this[tableDispCard.columnなまえ] = value; }
			}

			public string Name
			{
				get { return (string)this[tableDispCard.columnName]; }
				set { this[tableDispCard.columnName] = value; }
			}

			public string 属性
			{
				get { return (string)this[tableDispCard.column属性]; }
				set { this[tableDispCard.column属性] = value; }
			}

			public int 進展
			{
				get { return (int)this[tableDispCard.column進展]; }
				set { this[tableDispCard.column進展] = value; }
			}

			public int 好感度
			{
				get { return (int)this[tableDispCard.column好感度]; }
				set { this[tableDispCard.column好感度] = value; }
			}

			public int コスト
			{
				get { return (int)this[tableDispCard.columnコスト]; }
				set { this[tableDispCard.columnコスト] = value; }
			}

			public int Lv
			{
				get { return (int)this[tableDispCard.columnLv]; }
				set { this[tableDispCard.columnLv] = value; }
			}

			public int 成長
			{
				get { return (int)this[tableDispCard.column成長]; }
				set { this[tableDispCard.column成長] = value; }
			}

			public string レア
			{
				get { return (string)this[tableDispCard.columnレア]; }
				set { this[tableDispCard.columnレア] = value; }
			}

			public int 攻援
			{
				get { return (int)this[tableDispCard.column攻援]; }
				set { this[tableDispCard.column攻援] = value; }
			}

			public int 攻コスパ
			{
				get { return (int)this[tableDispCard.column攻コスパ]; }
				set { this[tableDispCard.column攻コスパ] = value; }
			}

			public int 攻ボーナス
			{
				get { return (int)this[tableDispCard.column攻ボーナス]; }
				set { this[tableDispCard.column攻ボーナス] = value; }
			}

			public int 守援
			{
				get { return (int)this[tableDispCard.column守援]; }
				set { this[tableDispCard.column守援] = value; }
			}

			public int 守コスパ
			{
				get { return (int)this[tableDispCard.column守コスパ]; }
				set { this[tableDispCard.column守コスパ] = value; }
			}

			public int 守ボーナス
			{
				get { return (int)this[tableDispCard.column守ボーナス]; }
				set { this[tableDispCard.column守ボーナス] = value; }
			}

			public int 総攻守
			{
				get { return (int)this[tableDispCard.column総攻守]; }
				set { this[tableDispCard.column総攻守] = value; }
			}

			public string スキル
			{
				get { return (string)this[tableDispCard.columnスキル]; }
				set { this[tableDispCard.columnスキル] = value; }
			}

			public int スキルLv
			{
				get { return (int)this[tableDispCard.columnスキルLv]; }
				set { this[tableDispCard.columnスキルLv] = value; }
			}

			public double 攻スキル
			{
				get { return (double)this[tableDispCard.column攻スキル]; }
				// 攻スキル and 守スキル are the only double columns. The unboxing fails only on DBNull,
				// because the column converts values to double when they are stored.
				set { this[tableDispCard.column攻スキル] = value; }
			}

			public double 守スキル
			{
				get { return (double)this[tableDispCard.column守スキル]; }
				set { this[tableDispCard.column守スキル] = value; }
			}

			public string スキル対象
			{
				get { return (string)this[tableDispCard.columnスキル対象]; }
				set { this[tableDispCard.columnスキル対象] = value; }
			}

			public bool 自スキル
			{
				get { return (bool)this[tableDispCard.column自スキル]; }
				set { this[tableDispCard.column自スキル] = value; }
			}

			public bool Downスキル
			{
				get { return (bool)this[tableDispCard.columnDownスキル]; }
				set { this[tableDispCard.columnDownスキル] = value; }
			}

			public int ボーナス
			{
				get { return (int)this[tableDispCard.columnボーナス]; }
				set { this[tableDispCard.columnボーナス] = value; }
			}

			public bool ボーナス有無
			{
				get { return (bool)this[tableDispCard.columnボーナス有無]; }
				set { this[tableDispCard.columnボーナス有無] = value; }
			}

			public string 攻選抜ボーナス1
			{
				get { return (string)this[tableDispCard.column攻選抜ボーナス1]; }
				set { this[tableDispCard.column攻選抜ボーナス1] = value; }
			}

			public string 攻選抜ボーナス2
			{
				get { return (string)this[tableDispCard.column攻選抜ボーナス2]; }
				set { this[tableDispCard.column攻選抜ボーナス2] = value; }
			}

			public string 攻選抜ボーナス3
			{
				get { return (string)this[tableDispCard.column攻選抜ボーナス3]; }
				set { this[tableDispCard.column攻選抜ボーナス3] = value; }
			}

			public string 攻選抜ボーナス4
			{
				get { return (string)this[tableDispCard.column攻選抜ボーナス4]; }
				set { this[tableDispCard.column攻選抜ボーナス4] = value; }
			}

			public string 攻選抜ボーナス5
			{
				get { return (string)this[tableDispCard.column攻選抜ボーナス5]; }
				set { this[tableDispCard.column攻選抜ボーナス5] = value; }
			}

			public string 攻選抜ボーナス6
			{
				get { return (string)this[tableDispCard.column攻選抜ボーナス6]; }
				set { this[tableDispCard.column攻選抜ボーナス6] = value; }
			}

			public string 守選抜ボーナス1
			{
				get { return (string)this[tableDispCard.column守選抜ボーナス1]; }
				set { this[tableDispCard.column守選抜ボーナス1] = value; }
			}

			public string 守選抜ボーナス2
			{
				get { return (string)this[tableDispCard.column守選抜ボーナス2]; }
				set { this[tableDispCard.column守選抜ボーナス2] = value; }
			}

			public string 守選抜ボーナス3
			{
				get { return (string)this[tableDispCard.column守選抜ボーナス3]; }
				set { this[tableDispCard.column守選抜ボーナス3] = value; }
			}

			public string 守選抜ボーナス4
			{
				get { return (string)this[tableDispCard.column守選抜ボーナス4]; }
				set { this[tableDispCard.column守選抜ボーナス4] = value; }
			}

			public string 守選抜ボーナス5
			{
				get { return (string)this[tableDispCard.column守選抜ボーナス5]; }
				set { this[tableDispCard.column守選抜ボーナス5] = value; }
			}

			public string 守選抜ボーナス6
			{
				get { return (string)this[tableDispCard.column守選抜ボーナス6]; }
				set { this[tableDispCard.column守選抜ボーナス6] = value; }
			}

			public string 学年
			{
				get { return (string)this[tableDispCard.column学年]; }
				set { this[tableDispCard.column学年] = value; }
			}

			public string 部活
			{
				get { return (string)this[tableDispCard.column部活]; }
				set { this[tableDispCard.column部活] = value; }
			}

			public bool ダミー
			{
				get { return (bool)this[tableDispCard.columnダミー]; }
				set { this[tableDispCard.columnダミー] = value; }
			}

			public bool スイッチ
			{
				get { return (bool)this[tableDispCard.columnスイッチ]; }
				set { this[tableDispCard.columnスイッチ] = value; }
			}

			public bool スイッチモード
			{
				get { return (bool)this[tableDispCard.columnスイッチモード]; }
				set { this[tableDispCard.columnスイッチモード] = value; }
			}

			public object 画像
			{
				// No cast, so an unset 画像 comes back as DBNull.Value instead of throwing. Callers
				// must test for that before treating it as an image.
				get { return this[tableDispCard.column画像]; }
				set { this[tableDispCard.column画像] = value; }
			}

			public int 表示順
			{
				get { return (int)this[tableDispCard.column表示順]; }
				set { this[tableDispCard.column表示順] = value; }
			}

			public bool 使用デッキ
			{
				get { return (bool)this[tableDispCard.column使用デッキ]; }
				set { this[tableDispCard.column使用デッキ] = value; }
			}

			public bool 攻デッキ
			{
				get { return (bool)this[tableDispCard.column攻デッキ]; }
				set { this[tableDispCard.column攻デッキ] = value; }
			}

			public bool 守デッキ
			{
				get { return (bool)this[tableDispCard.column守デッキ]; }
				set { this[tableDispCard.column守デッキ] = value; }
			}

			public bool レイドデッキ
			{
				get { return (bool)this[tableDispCard.columnレイドデッキ]; }
				set { this[tableDispCard.columnレイドデッキ] = value; }
			}

			public bool ハンターズデッキ
			{
				get { return (bool)this[tableDispCard.columnハンターズデッキ]; }
				set { this[tableDispCard.columnハンターズデッキ] = value; }
			}

			public string フリー1
			{
				get { return (string)this[tableDispCard.columnフリー1]; }
				set { this[tableDispCard.columnフリー1] = value; }
			}

			public string フリー2
			{
				get { return (string)this[tableDispCard.columnフリー2]; }
				set { this[tableDispCard.columnフリー2] = value; }
			}

			public string フリー3
			{
				get { return (string)this[tableDispCard.columnフリー3]; }
				set { this[tableDispCard.columnフリー3] = value; }
			}

			public bool 選択
			{
				get { return (bool)this[tableDispCard.column選択]; }
				set { this[tableDispCard.column選択] = value; }
			}

			public bool Sweet_可
			{
				// The value is recomputed from 属性 on every read, so it always reflects the current
				// 属性 of the row.
				get { return (bool)this[tableDispCard.columnSweet_可]; }
				// Assigning through this setter throws ReadOnlyException, because the column is an
				// expression. Change 属性 to change the result.
				set { this[tableDispCard.columnSweet_可] = value; }
			}

			public bool Cool_可
			{
				get { return (bool)this[tableDispCard.columnCool_可]; }
				set { this[tableDispCard.columnCool_可] = value; }
			}

			public bool Pop_可
			{
				get { return (bool)this[tableDispCard.columnPop_可]; }
				// Same as the other two expression setters: any assignment throws, and Pop_可
				// changes only through 属性.
				set { this[tableDispCard.columnPop_可] = value; }
			}
		}
	}
}
