/*
 * Manages the user's saved decks: a shared DsDeckInfo table of deck metadata persisted to
 * deckinfo.xml, plus one XML file per deck holding its main and sub card IDs. The static table is
 * loaded lazily on the first GetDeckInfoAll or GetDeckInfoList call, and seeded with default decks
 * if no file exists. The Current instance tracks a selected calc type and deck number.
 * ChangeCalcType and SelectDeck set that selection, and SaveDeck, AddDeckInfo, EditDeckInfo and
 * DeleteDeckInfo act on it. Each metadata edit rewrites deckinfo.xml immediately.
 */
using GirlFriendCommon;
using GirlFriendDeck.DataSets;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

namespace GirlFriendDeck
{
	class DeckManager
	{
		const string fileName = "deckinfo.xml";

		/// <summary>
		/// Maps each calc type name to the prefix used in deck file names, for example
		/// AtkDeck_3.xml, and to the deck type written by SaveDeck. Its keys are also the only
		/// types that CreateDeckInfo seeds with default decks.
		/// </summary>
		private static Dictionary<string, string> calcName = new Dictionary<string, string> {
			{ CalcType.攻援.ToString(), "Atk" },
			{ CalcType.守援.ToString(), "Def" },
			{ CalcType.レイド.ToString(), "Event" },
			{ CalcType.ハンターズ.ToString(), "EventH" }
		};

		/// <summary>
		/// Shared by every instance and by the static methods. It stays null until Initialize runs.
		/// </summary>
		static DsDeckInfo deckInfo;
		public DsDeckInfo.DeckInfoRow CurrentDeckInfo { get { return currentDeckRow; } }
		public string CurrentCalcType { get { return currentCalcType; } }

		public static DeckManager Current
		{
			get
			{
				if (_current == null)
				{
					_current = new DeckManager();
				}
				return _current;
			}
		}

		static DeckManager _current;
		/// <summary>
		/// The selection starts on 攻援. currentNumber stays 0 and currentDeckRow stays null until
		/// ChangeCalcType or SelectDeck sets them.
		/// </summary>
		private string currentCalcType = CalcType.攻援.ToString();
		private int currentNumber;
		DsDeckInfo.DeckInfoRow currentDeckRow;

		public static EnumerableRowCollection<DsDeckInfo.DeckInfoRow> GetDeckInfoAll()
		{
			if (deckInfo == null)
			{
				Initialize();
			}
			return deckInfo.DeckInfo.AsEnumerable();
		}

		public static EnumerableRowCollection<DsDeckInfo.DeckInfoRow> GetDeckInfoList(string type)
		{
			if (deckInfo == null)
			{
				Initialize();
			}
			// Rows come back ordered by DisplayIndex, so this order is the on-screen order that
			// DeleteDeckInfo renumbers.
			return deckInfo.DeckInfo.Where(r => r.Type == type).OrderBy(r => r.DisplayIndex);
		}

		/// <summary>
		/// Unlike the instance LoadDeck, this drops any saved ID that is not in
		/// GirlFriendDeckCommon.CardsList, so cards that are no longer loaded vanish from the
		/// result. It reads deckInfo without initializing it, so the table must already have been
		/// loaded by a GetDeckInfo call. It returns null when no row matches.
		/// </summary>
		public static DsDeckInfo.DeckInfoRow LoadDeck(string calcType, int number, out List<string> mainIDs, out List<string> subIDs)
		{
			List<string> _mainIDs, _subIDs;
			LoadUserDeck(calcType, number, out _mainIDs, out _subIDs);
			mainIDs = new List<string>();
			foreach (var v in _mainIDs)
			{
				if (GirlFriendDeckCommon.CardsList.ContainsKey(v))
				{
					mainIDs.Add(v);
				}
			}
			subIDs = new List<string>();
			foreach (var v in _subIDs)
			{
				if (GirlFriendDeckCommon.CardsList.ContainsKey(v))
				{
					subIDs.Add(v);
				}
			}
			return deckInfo.DeckInfo.Where(r => r.Type == calcType && r.Number == number).FirstOrDefault();
		}

		/// <summary>
		/// Resets the number to 1 but leaves currentDeckRow as it was, so SelectDeck must follow
		/// for CurrentDeckInfo to match the new type.
		/// </summary>
		public void ChangeCalcType(string calcType)
		{
			currentCalcType = calcType;
			currentNumber = 1;
		}

		public void SelectDeck(int number)
		{
			currentNumber = number;
			currentDeckRow = this.GetDeckInfoList().Where(r => r.Number == number).FirstOrDefault();
		}

		public EnumerableRowCollection<DsDeckInfo.DeckInfoRow> GetDeckInfoList()
		{
			return GetDeckInfoList(currentCalcType);
		}

		/// <summary>
		/// Returns the saved IDs unfiltered, including IDs no longer in CardsList.
		/// </summary>
		public void LoadDeck(out List<string> mainIDs, out List<string> subIDs)
		{
			LoadUserDeck(currentCalcType, currentNumber, out mainIDs, out subIDs);
		}

		/// <summary>
		/// Builds a fresh DsUserDeck and overwrites the current deck's file. The header row copies
		/// name, cost and power from currentDeckRow, so a deck must be selected first. IDs that
		/// GetCardRow cannot resolve are skipped silently.
		/// </summary>
		public void SaveDeck(List<string> mainIDs, List<string> subIDs)
		{
			var data = new DsUserDeck();
			var newDeckRow = data.デッキ情報.Newデッキ情報Row();
			newDeckRow.名前 = currentDeckRow.Name;
			newDeckRow.デッキタイプ = calcName[currentCalcType];
			newDeckRow.コスト = currentDeckRow.Cost;
			newDeckRow.総発揮値 = currentDeckRow.Power;
			data.デッキ情報.Addデッキ情報Row(newDeckRow);

			foreach (var v in mainIDs)
			{
				var cardRow = GirlFriendDeckCommon.GetCardRow(v);
				if (cardRow != null)
				{
					var newRow = data.MainDeck.NewMainDeckRow();
					newRow.ID = v;
					newRow.名前 = GirlFriendDeckCommon.Card.GetDispName(cardRow);
					newRow.コスト = cardRow.コスト;
					newRow.スキル = GirlFriendDeckCommon.Card.GetSkillName(cardRow);
					newRow.属性 = cardRow.属性;
					newRow.攻援 = cardRow.攻援;
					newRow.守援 = cardRow.守援;
					data.MainDeck.AddMainDeckRow(newRow);
				}
			}

			foreach (var v in subIDs)
			{
				var cardRow = GirlFriendDeckCommon.GetCardRow(v);
				if (cardRow != null)
				{
					var newRow = data.SubDeck.NewSubDeckRow();
					newRow.ID = v;
					newRow.名前 = GirlFriendDeckCommon.Card.GetDispName(cardRow);
					newRow.コスト = cardRow.コスト;
					newRow.スキル = GirlFriendDeckCommon.Card.GetSkillName(cardRow);
					newRow.属性 = cardRow.属性;
					newRow.攻援 = cardRow.攻援;
					newRow.守援 = cardRow.守援;
					data.SubDeck.AddSubDeckRow(newRow);
				}
			}

			data.WriteXml(Utility.GetFilePath(GetDeckNumberName(currentCalcType, currentNumber)));
		}

		/// <summary>
		/// The new deck takes the next number and the next display slot within the current type.
		/// For example, decks numbered 1 to 5 give number 6 and the name 攻援デッキ6. Max needs at least
		/// one existing deck of this type. The action runs before the row is added, so it can
		/// override any default. The new deck becomes the selection.
		/// </summary>
		public int AddDeckInfo(Action<DsDeckInfo.DeckInfoRow> action)
		{
			var rows = this.GetDeckInfoList();
			var number = rows.Max(r => r.Number) + 1;
			var maxIndex = rows.Max(r => r.DisplayIndex) + 1;
			var newDeckInfo = deckInfo.DeckInfo.NewDeckInfoRow();
			newDeckInfo.Number = number;
			newDeckInfo.Name = currentCalcType + "デッキ" + number;
			newDeckInfo.Type = currentCalcType;
			newDeckInfo.Cost = 0;
			newDeckInfo.Power = 0;
			newDeckInfo.BasePower = 0;
			newDeckInfo.MainCount = 0;
			newDeckInfo.SubCount = 0;
			newDeckInfo.Lock = false;
			newDeckInfo.IsCostLimited = false;
			newDeckInfo.LimitedCost = 100;
			newDeckInfo.DisplayIndex = maxIndex;
			action(newDeckInfo);
			deckInfo.DeckInfo.AddDeckInfoRow(newDeckInfo);
			SaveDeckInfo();
			currentNumber = number;
			currentDeckRow = newDeckInfo;
			return number;
		}

		/// <summary>
		/// The caller changes the selected row in place, and the whole table is then saved.
		/// </summary>
		public void EditDeckInfo(Action<DsDeckInfo.DeckInfoRow> action)
		{
			action(currentDeckRow);
			SaveDeckInfo();
		}

		public void EditDeckInfoList(Action<EnumerableRowCollection<DsDeckInfo.DeckInfoRow>> action)
		{
			action(this.GetDeckInfoList());
			SaveDeckInfo();
		}

		/// <summary>
		/// The predicate receives the selected row and acts as a confirmation; returning false
		/// leaves everything unchanged.
		/// </summary>
		public void DeleteDeckInfo(Func<DsDeckInfo.DeckInfoRow, bool> action)
		{
			if (action(currentDeckRow))
			{
				deckInfo.DeckInfo.RemoveDeckInfoRow(currentDeckRow);
				deckInfo.AcceptChanges();
				// Closes the gap in the display order. For example, indexes 1, 2, 4 become 1, 2,
				// 3. Deck numbers are not renumbered. ToList fixes the set of rows before any
				// DisplayIndex is changed.
				var displayIndex = 1;
				foreach (var v in this.GetDeckInfoList().ToList())
				{
					v.DisplayIndex = displayIndex++;
				}
				// Uses currentNumber, which still holds the deleted deck's number, so the deleted
				// deck's card file is what gets removed.
				var path = GetDeckNumberName(currentCalcType, currentNumber);
				if (File.Exists(path))
				{
					File.Delete(path);
				}
				SaveDeckInfo();
			}
		}

		private static string GetDeckNumberName(string calc, int number)
		{
			return Path.Combine(Utility.GetFilePath("Deck"), calcName[calc] + "Deck_" + number + ".xml");
		}

		private static void SaveDeckInfo()
		{
			// Commits pending row changes before the table is written out.
			deckInfo.AcceptChanges();
			deckInfo.WriteXml(Utility.GetFilePath(fileName));
		}

		private static void Initialize()
		{
			deckInfo = new DsDeckInfo();
			// Creates the Deck folder up front so later deck file writes have a folder to go into.
			if (!Directory.Exists(Utility.GetFilePath("Deck")))
			{
				Directory.CreateDirectory(Utility.GetFilePath("Deck"));
			}
			if (File.Exists(Utility.GetFilePath(fileName)))
			{
				deckInfo.ReadXml(Utility.GetFilePath(fileName));
			}
			else
			{
				CreateDeckInfo();
			}
		}

		/// <summary>
		/// Seeds five decks, numbered 1 to 5, for each calcName key, which makes 20 rows. They are
		/// saved at once, so the next run reads them from the file.
		/// </summary>
		private static void CreateDeckInfo()
		{
			foreach (var calc in calcName.Keys)
			{
				for (var i = 1; i <= 5; i++)
				{
					var newRow = deckInfo.DeckInfo.NewDeckInfoRow();
					newRow.Number = i;
					newRow.Name = calc + "デッキ" + i;
					newRow.Type = calc;
					newRow.Lock = false;
					newRow.IsCostLimited = false;
					newRow.LimitedCost = 100;
					newRow.DisplayIndex = i;
					newRow.Power = 0;
					newRow.MainCount = 0;
					newRow.BasePower = 0;
					newRow.SubCount = 0;
					newRow.Cost = 0;
					deckInfo.DeckInfo.AddDeckInfoRow(newRow);
				}
			}
			SaveDeckInfo();
		}

		private static void LoadUserDeck(string calcType, int number, out List<string> mainIDs, out List<string> subIDs)
		{
			var data = new DsUserDeck();
			var path = GetDeckNumberName(calcType, number);
			// A deck with no file yet yields two empty lists instead of an error.
			if (File.Exists(path))
			{
				data.ReadXml(path);
			}
			mainIDs = data.MainDeck.Select(r => r.ID).ToList();
			subIDs = data.SubDeck.Select(r => r.ID).ToList();
		}

	}
}
