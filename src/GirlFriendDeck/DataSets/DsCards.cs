using System;
using System.Data;

namespace GirlFriendDeck.DataSets
{
	/// <summary>
	/// 所持カード (cards.xml)
	/// </summary>
	public partial class DsCards : DataSet
	{
		private CardsDataTable tableCards;
		private SystemDataTable tableSystem;

		/// <summary>
		/// Holds two tables, Cards and System; Clone and InitVars look them up by these table
		/// names.
		/// </summary>
		public DsCards()
		{
			DataSetName = "DsCards";
			Namespace = "http://tempuri.org/DsCards.xsd";
			tableCards = new CardsDataTable();
			Tables.Add(tableCards);
			tableSystem = new SystemDataTable();
			Tables.Add(tableSystem);
		}

		public CardsDataTable Cards
		{
			get { return tableCards; }
		}

		/// <summary>
		/// Inside DsCards and its nested types the simple name System binds to this property, so
		/// framework types there have to come through using directives or global::System.
		/// </summary>
		public SystemDataTable System
		{
			get { return tableSystem; }
		}

		public override DataSet Clone()
		{
			// base.Clone creates new tables, so InitVars must rebind tableCards, tableSystem and
			// every cached column or they keep pointing at tables outside the clone.
			var cln = (DsCards)base.Clone();
			cln.InitVars();
			return cln;
		}

		internal void InitVars()
		{
			// Table names here must match TableName set in each table constructor, or the cast
			// yields null and the next InitVars call throws.
			tableCards = (CardsDataTable)Tables["Cards"];
			tableCards.InitVars();
			tableSystem = (SystemDataTable)Tables["System"];
			tableSystem.InitVars();
		}

		public partial class CardsDataTable : TypedTableBase<CardsRow>
		{
			internal DataColumn columnID;
			internal DataColumn column名前;
			internal DataColumn column属性;
			internal DataColumn column種別;
			internal DataColumn columnレア;
			internal DataColumn column進展;
			internal DataColumn column好感度;
			internal DataColumn columnコスト;
			internal DataColumn columnLv;
			internal DataColumn column成長;
			internal DataColumn column攻援;
			internal DataColumn column守援;
			internal DataColumn columnスキル;
			internal DataColumn column全属性スキル;
			internal DataColumn column自身スキル;
			internal DataColumn column同ガールスキル;
			internal DataColumn columnスキルLv;
			internal DataColumn columnスキル属性;
			internal DataColumn columnプラス副選抜;
			internal DataColumn column仲良し;
			internal DataColumn columnボーナス有無;
			internal DataColumn columnボーナス;
			internal DataColumn columnスイッチ;
			internal DataColumn columnスイッチモード;
			internal DataColumn column特殊センバツ;
			internal DataColumn columnダミー;
			internal DataColumn column表示順;
			internal DataColumn columnフリー1;
			internal DataColumn columnフリー2;
			internal DataColumn columnフリー3;
			internal DataColumn column画像;

			public CardsDataTable()
			{
				TableName = "Cards";
				InitClass();
			}

			/// <summary>
			/// Count includes rows marked Deleted until their changes are accepted.
			/// </summary>
			public int Count
			{
				get { return Rows.Count; }
			}

			/// <summary>
			/// Indexes the underlying row collection; an index outside 0 to Count-1 throws.
			/// </summary>
			public CardsRow this[int index]
			{
				get { return (CardsRow)Rows[index]; }
			}

			/// <summary>
			/// The row must come from NewCardsRow on this table; Rows.Add rejects a row that
			/// already belongs to a table.
			/// </summary>
			public void AddCardsRow(CardsRow row)
			{
				Rows.Add(row);
			}

			public CardsRow NewCardsRow()
			{
				return (CardsRow)NewRow();
			}

			/// <summary>
			/// Rows.Remove drops the row outright instead of marking it Deleted, so RejectChanges
			/// cannot bring it back.
			/// </summary>
			public void RemoveCardsRow(CardsRow row)
			{
				Rows.Remove(row);
			}

			public override DataTable Clone()
			{
				var cln = (CardsDataTable)base.Clone();
				cln.InitVars();
				return cln;
			}

			/// <summary>
			/// Used by DataTable.Clone and Copy to create the typed table that Clone casts to.
			/// </summary>
			protected override DataTable CreateInstance()
			{
				return new CardsDataTable();
			}

			/// <summary>
			/// Column names must match InitClass exactly; a renamed column leaves its field null
			/// and its property throws.
			/// </summary>
			internal void InitVars()
			{
				columnID = Columns["ID"];
				column名前 = Columns["名前"];
				column属性 = Columns["属性"];
				column種別 = Columns["種別"];
				columnレア = Columns["レア"];
				column進展 = Columns["進展"];
				column好感度 = Columns["好感度"];
				columnコスト = Columns["コスト"];
				columnLv = Columns["Lv"];
				column成長 = Columns["成長"];
				column攻援 = Columns["攻援"];
				column守援 = Columns["守援"];
				columnスキル = Columns["スキル"];
				column全属性スキル = Columns["全属性スキル"];
				column自身スキル = Columns["自身スキル"];
				column同ガールスキル = Columns["同ガールスキル"];
				columnスキルLv = Columns["スキルLv"];
				columnスキル属性 = Columns["スキル属性"];
				columnプラス副選抜 = Columns["プラス副選抜"];
				column仲良し = Columns["仲良し"];
				columnボーナス有無 = Columns["ボーナス有無"];
				columnボーナス = Columns["ボーナス"];
				columnスイッチ = Columns["スイッチ"];
				columnスイッチモード = Columns["スイッチモード"];
				column特殊センバツ = Columns["特殊センバツ"];
				columnダミー = Columns["ダミー"];
				column表示順 = Columns["表示順"];
				columnフリー1 = Columns["フリー1"];
				columnフリー2 = Columns["フリー2"];
				columnフリー3 = Columns["フリー3"];
				column画像 = Columns["画像"];
			}

			private void InitClass()
			{
				// Declaration order fixes ItemArray order; every column accepts DBNull, so a new
				// row holds DBNull everywhere except 同ガールスキル.
				columnID = new DataColumn("ID", typeof(string));
				Columns.Add(columnID);
				column名前 = new DataColumn("名前", typeof(string));
				Columns.Add(column名前);
				column属性 = new DataColumn("属性", typeof(string));
				Columns.Add(column属性);
				column種別 = new DataColumn("種別", typeof(string));
				Columns.Add(column種別);
				columnレア = new DataColumn("レア", typeof(string));
				Columns.Add(columnレア);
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
				column攻援 = new DataColumn("攻援", typeof(int));
				Columns.Add(column攻援);
				column守援 = new DataColumn("守援", typeof(int));
				Columns.Add(column守援);
				columnスキル = new DataColumn("スキル", typeof(string));
				Columns.Add(columnスキル);
				column全属性スキル = new DataColumn("全属性スキル", typeof(bool));
				Columns.Add(column全属性スキル);
				column自身スキル = new DataColumn("自身スキル", typeof(bool));
				Columns.Add(column自身スキル);
				column同ガールスキル = new DataColumn("同ガールスキル", typeof(bool));
				Columns.Add(column同ガールスキル);
				// The only default in this table: a fresh row reads 同ガールスキル as false instead of
				// throwing, while the other int and bool getters throw until set.
				column同ガールスキル.DefaultValue = false;
				columnスキルLv = new DataColumn("スキルLv", typeof(int));
				Columns.Add(columnスキルLv);
				columnスキル属性 = new DataColumn("スキル属性", typeof(string));
				Columns.Add(columnスキル属性);
				columnプラス副選抜 = new DataColumn("プラス副選抜", typeof(bool));
				Columns.Add(columnプラス副選抜);
				column仲良し = new DataColumn("仲良し", typeof(string));
				Columns.Add(column仲良し);
				columnボーナス有無 = new DataColumn("ボーナス有無", typeof(bool));
				Columns.Add(columnボーナス有無);
				columnボーナス = new DataColumn("ボーナス", typeof(int));
				Columns.Add(columnボーナス);
				columnスイッチ = new DataColumn("スイッチ", typeof(bool));
				Columns.Add(columnスイッチ);
				columnスイッチモード = new DataColumn("スイッチモード", typeof(bool));
				Columns.Add(columnスイッチモード);
				column特殊センバツ = new DataColumn("特殊センバツ", typeof(string));
				Columns.Add(column特殊センバツ);
				columnダミー = new DataColumn("ダミー", typeof(bool));
				Columns.Add(columnダミー);
				column表示順 = new DataColumn("表示順", typeof(int));
				Columns.Add(column表示順);
				columnフリー1 = new DataColumn("フリー1", typeof(string));
				Columns.Add(columnフリー1);
				columnフリー2 = new DataColumn("フリー2", typeof(string));
				Columns.Add(columnフリー2);
				columnフリー3 = new DataColumn("フリー3", typeof(string));
				Columns.Add(columnフリー3);
				column画像 = new DataColumn("画像", typeof(string));
				Columns.Add(column画像);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new CardsRow(builder);
			}

			protected override Type GetRowType()
			{
				return typeof(CardsRow);
			}
		}

		public partial class CardsRow : DataRow
		{
			private CardsDataTable tableCards;

			internal CardsRow(DataRowBuilder rb) : base(rb)
			{
				tableCards = (CardsDataTable)Table;
			}

			/// <summary>
			/// Getters unbox directly, so reading any column still holding DBNull throws
			/// InvalidCastException.
			/// </summary>
			public string ID
			{
				get { return (string)this[tableCards.columnID]; }
				set { this[tableCards.columnID] = value; }
			}

			public string 名前
			{
				get { return (string)this[tableCards.column名前]; }
				set { this[tableCards.column名前] = value; }
			}

			public string 属性
			{
				get { return (string)this[tableCards.column属性]; }
				set { this[tableCards.column属性] = value; }
			}

			public string 種別
			{
				get { return (string)this[tableCards.column種別]; }
				set { this[tableCards.column種別] = value; }
			}

			public string レア
			{
				get { return (string)this[tableCards.columnレア]; }
				set { this[tableCards.columnレア] = value; }
			}

			public int 進展
			{
				get { return (int)this[tableCards.column進展]; }
				set { this[tableCards.column進展] = value; }
			}

			public int 好感度
			{
				get { return (int)this[tableCards.column好感度]; }
				set { this[tableCards.column好感度] = value; }
			}

			public int コスト
			{
				get { return (int)this[tableCards.columnコスト]; }
				set { this[tableCards.columnコスト] = value; }
			}

			public int Lv
			{
				get { return (int)this[tableCards.columnLv]; }
				set { this[tableCards.columnLv] = value; }
			}

			public int 成長
			{
				get { return (int)this[tableCards.column成長]; }
				set { this[tableCards.column成長] = value; }
			}

			public int 攻援
			{
				get { return (int)this[tableCards.column攻援]; }
				set { this[tableCards.column攻援] = value; }
			}

			public int 守援
			{
				get { return (int)this[tableCards.column守援]; }
				set { this[tableCards.column守援] = value; }
			}

			public string スキル
			{
				get { return (string)this[tableCards.columnスキル]; }
				set { this[tableCards.columnスキル] = value; }
			}

			public bool 全属性スキル
			{
				get { return (bool)this[tableCards.column全属性スキル]; }
				set { this[tableCards.column全属性スキル] = value; }
			}

			public bool 自身スキル
			{
				get { return (bool)this[tableCards.column自身スキル]; }
				set { this[tableCards.column自身スキル] = value; }
			}

			public bool 同ガールスキル
			{
				get { return (bool)this[tableCards.column同ガールスキル]; }
				set { this[tableCards.column同ガールスキル] = value; }
			}

			public int スキルLv
			{
				get { return (int)this[tableCards.columnスキルLv]; }
				set { this[tableCards.columnスキルLv] = value; }
			}

			public string スキル属性
			{
				get { return (string)this[tableCards.columnスキル属性]; }
				set { this[tableCards.columnスキル属性] = value; }
			}

			public bool プラス副選抜
			{
				get { return (bool)this[tableCards.columnプラス副選抜]; }
				set { this[tableCards.columnプラス副選抜] = value; }
			}

			public string 仲良し
			{
				get { return (string)this[tableCards.column仲良し]; }
				set { this[tableCards.column仲良し] = value; }
			}

			public bool ボーナス有無
			{
				get { return (bool)this[tableCards.columnボーナス有無]; }
				set { this[tableCards.columnボーナス有無] = value; }
			}

			public int ボーナス
			{
				get { return (int)this[tableCards.columnボーナス]; }
				set { this[tableCards.columnボーナス] = value; }
			}

			public bool スイッチ
			{
				get { return (bool)this[tableCards.columnスイッチ]; }
				set { this[tableCards.columnスイッチ] = value; }
			}

			public bool スイッチモード
			{
				get { return (bool)this[tableCards.columnスイッチモード]; }
				set { this[tableCards.columnスイッチモード] = value; }
			}

			public string 特殊センバツ
			{
				get { return (string)this[tableCards.column特殊センバツ]; }
				set { this[tableCards.column特殊センバツ] = value; }
			}

			public bool ダミー
			{
				get { return (bool)this[tableCards.columnダミー]; }
				set { this[tableCards.columnダミー] = value; }
			}

			public int 表示順
			{
				get { return (int)this[tableCards.column表示順]; }
				set { this[tableCards.column表示順] = value; }
			}

			public string フリー1
			{
				get { return (string)this[tableCards.columnフリー1]; }
				set { this[tableCards.columnフリー1] = value; }
			}

			public string フリー2
			{
				get { return (string)this[tableCards.columnフリー2]; }
				set { this[tableCards.columnフリー2] = value; }
			}

			public string フリー3
			{
				get { return (string)this[tableCards.columnフリー3]; }
				set { this[tableCards.columnフリー3] = value; }
			}

			public string 画像
			{
				get { return (string)this[tableCards.column画像]; }
				set { this[tableCards.column画像] = value; }
			}

			/// <summary>
			/// Null checks exist only for these seven columns; test them here before calling the
			/// matching getter.
			/// </summary>
			public bool Is属性Null()
			{
				return IsNull(tableCards.column属性);
			}

			public bool Is同ガールスキルNull()
			{
				return IsNull(tableCards.column同ガールスキル);
			}

			public bool Isスキル属性Null()
			{
				return IsNull(tableCards.columnスキル属性);
			}

			public bool Isプラス副選抜Null()
			{
				return IsNull(tableCards.columnプラス副選抜);
			}

			public bool Is仲良しNull()
			{
				return IsNull(tableCards.column仲良し);
			}

			public bool IsスイッチNull()
			{
				return IsNull(tableCards.columnスイッチ);
			}

			public bool Is特殊センバツNull()
			{
				return IsNull(tableCards.column特殊センバツ);
			}
		}

		public partial class SystemDataTable : TypedTableBase<SystemRow>
		{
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

			public SystemRow this[int index]
			{
				get { return (SystemRow)Rows[index]; }
			}

			/// <summary>
			/// Version is the sole column, so the item array has one entry.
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

			protected override DataTable CreateInstance()
			{
				return new SystemDataTable();
			}

			internal void InitVars()
			{
				columnVersion = Columns["Version"];
			}

			private void InitClass()
			{
				columnVersion = new DataColumn("Version", typeof(string));
				Columns.Add(columnVersion);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new SystemRow(builder);
			}

			protected override Type GetRowType()
			{
				return typeof(SystemRow);
			}
		}

		public partial class SystemRow : DataRow
		{
			private SystemDataTable tableSystem;

			internal SystemRow(DataRowBuilder rb) : base(rb)
			{
				tableSystem = (SystemDataTable)Table;
			}

			/// <summary>
			/// Throws on DBNull; there is no IsVersionNull check, so a System row needs Version
			/// set.
			/// </summary>
			public string Version
			{
				get { return (string)this[tableSystem.columnVersion]; }
				set { this[tableSystem.columnVersion] = value; }
			}
		}
	}
}
