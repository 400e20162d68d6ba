/*
 * Holds the game's shared state as static fields, loads the item tables from CSV text assets, and
 * saves or loads that state as a JSON file for each save slot. Start runs once on the scene's
 * instance. It copies inspector references and sprite arrays into statics, parses the color,
 * stock, costume and upgrade tables, and builds empty lookup tables and the friend and skill
 * arrays. Then, when the stored load flag is set, it loads the chosen slot and moves the date
 * forward to a Monday. Saving writes scalar values directly as JSON, while arrays, dates and
 * object values are binary-formatted and stored as Base64 strings, which loading reverses. Other
 * code reads and writes the statics directly, and the static helpers turn IDs and reputation
 * values into display text.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

using System.Runtime.Serialization.Formatters.Binary;
using System.IO;


using SimpleJSON;

public class DataModel : MonoBehaviour
{
	/// <summary>
	/// Player's display name; ResolveTextSize puts it in place of name placeholders in dialog text,
	/// and it is written to and read from the save file.
	/// </summary>
	public static string badgeName = string.Empty;
	
	// Money data

		public static int money = 100;
		public static int likes = 1;
		public static float energy = 100;
	
	// Costume Parameters

		public static int eventLevel = 1;
	
	// Costumes

		public static string normalOutfit = "Basic01";
		/// <summary>
		/// wearOutfit is passed to gameEngine.SetMainOutfit after a load; both outfit strings keep
		/// these defaults when the saved text is empty.
		/// </summary>
		public static string wearOutfit = "Basic01";

		/// <summary>
		/// These IDs start as empty strings, and loading replaces each one only when its saved text
		/// is non-empty.
		/// </summary>
		public static string dressformID = string.Empty;
		public static string wigheadID = string.Empty;

		public static string statue1ID = string.Empty;
		public static string statue2ID = string.Empty;
		public static string statue3ID = string.Empty;
		public static string statue4ID = string.Empty;
		public static string statue5ID = string.Empty;
		public static string statue6ID = string.Empty;

	// Gameobject references

		public static MainEngine gameEngine;

	// GUI Control Flags

		public static float timeModifier = 1f;

		public static bool guiEnabled = true;
		public static bool hotbarShowing = true;

	// Scheduled Event Tasks & Params

		public static int dayTask = -1;
		/// <summary>
		/// Each task and parameter pair starts at -1 and is not written to the save file.
		/// </summary>
		public static int dayTaskParam = -1;

		public static int nightTask = -1;
		public static int nightTaskParam = -1;

		public static int weekendTask = -1;
		public static int weekendTaskParam = -1;

	/// <summary>
	/// Inspector reference copied into the static gameEngine in Start; it must be set before
	/// LoadGame runs, because loading calls UnlockCostume on it.
	/// </summary>
	public MainEngine gameEngineReference;
	public static float playTime;
	public static int totalSpend;

	/// <summary>
	/// Day offset from startDate; ForceMonday keeps currentDate equal to startDate plus this many
	/// days as it advances.
	/// </summary>
	public static int date;

	public static float workEthic;
	public static float inspiration;

	public static int inspirationUnlock;

	/// <summary>
	/// Sizes skillLevels and the per-costume skill columns read from the costume table; it has to
	/// match the nine members of Skills and the cases in SkillName.
	/// </summary>
	public static int skillCount = 9;

	public static int sewingMachineLevel;

	public static int storyState;
	public enum Skills {sewing, patterns, leather, armor, props, painting, electronics, wig, makeup};
	/// <summary>
	/// Indexed in Skills order; Start fills every entry with 0.01, and loading clamps saved values
	/// above 1 down to 1.
	/// </summary>
	public static float[] skillLevels;

	public static Costume currentCostume;

	/// <summary>
	/// SaveGame casts every key to string and binary-serializes each value, and LoadGame reads the
	/// values back as Costume.
	/// </summary>
	public static Hashtable costumeWardrobe;

	public static List<Stock> shopStock;

	/// <summary>
	/// Keys must be strings for saving; loaded values come back as PlayerStock.
	/// </summary>
	public static Hashtable playerStock;

	public enum Activity {make, work, relax, research, socialmedia, friends, convention};

	// Time Stuff

		public static DateTime startDate;
		public static DateTime currentDate;

	// Preset Loaded Tables

		public static Hashtable progressTriggers;
		/// <summary>
		/// progressTriggers, dialogPlayed, unlockedCostumes and unlockedUpgrades must hold bool
		/// values under string keys, because SaveGame casts each value to bool.
		/// </summary>
		public static Hashtable dialogPlayed;
		/// <summary>
		/// Values are binary-serialized on save and read back as EventTicket.
		/// </summary>
		public static Hashtable eventTickets;

		public static Hashtable unlockedCostumes;
		public static Hashtable unlockedUpgrades;

	// Date Stuff

		public static float[] friendRep;
		/// <summary>
		/// Per-friend arrays of length ten, indexed like CharName; every reputation and cap starts
		/// at -1 except the reputation of friends 1 and 4, which starts at 0.
		/// </summary>
		public static float[] friendRepCap;

		public static bool[] friendDating;

		public static int endingChoice;

		public static int minigameMatch;
		public static int minigameRunner;

		public static int vipStatus;

		// Tutorial progress

			public static int tutorialProgress;

	// Popup modals related stuff
		
		public static int buttonModalID;
		
		/// <summary>
		/// False while Start builds state and loads a save, and set to true only after the room has
		/// been updated.
		/// </summary>
		public static bool gameLoaded;
		public static bool dialogShowing;
		public static bool popupShowing;
		public static bool hotbarLocked;
		public static bool confirmShowing;
		
	// Stats for the week

		public static int weekStartMoney;
		public static int weekStartLikes;
		public static float weekStartEnergy;
		public static float weekStartInspiration;
		public static float weekStartProgress;
		
		/// <summary>
		/// Both popup lists are created empty in Start and are not saved.
		/// </summary>
		public static List<string> popupQueue;
		public static List<Sprite> popupQueueSprite;
		
	// CSV Data

		public TextAsset dialogCSV;
		public TextAsset relationshipDialogCSV;
		public TextAsset colorData;
		public TextAsset stockData;
		public TextAsset costumeData;
		public TextAsset upgradeData;
		
		/// <summary>
		/// Lookup tables built by LoadCostumeData, each keyed by the ID in column 0 of its CSV row.
		/// </summary>
		public static Hashtable itemColors;
		public static Hashtable itemStock;
		public static Hashtable itemCostumes;
		public static Hashtable itemUpgrades;
		/// <summary>
		/// Upgrade IDs in CSV row order, where entry i-1 holds row i; a row with an empty ID leaves
		/// its slot null.
		/// </summary>
		public static string[] upgradeSorting;
		
		/// <summary>
		/// Parsed dialog grids, left unset when the matching text asset is not assigned.
		/// </summary>
		public static string[,] dialogGrid;
		public static string[,] relationshipGrid;
		
	// Sprites
		
		public static List<CostumeReferences> costumeRefs;
		
		/// <summary>
		/// Each static sprite array is given the matching inspector array in Start, so both names
		/// refer to the same array instance.
		/// </summary>
		public static Sprite[] costumeHangarsSprites;
		public Sprite[] costumeHangars;

		public static Sprite[] basicHangarSprites;
		public Sprite[] basicHangars;

		public static Sprite[] statueSprites;
		public Sprite[] statues;

		public static Sprite[] dressSprites;
		public Sprite[] dressforms;

		public static Sprite[] stockIconSprites;
		public Sprite[] stockIcons;

		public static Sprite[] wigSprites;
		public Sprite[] wigs;


	// Use this for initialization
	void Start ()
	{
		// Assigned before LoadGame, which calls gameEngine.UnlockCostume for each unlocked costume
		// key.
		gameEngine = gameEngineReference;
		gameLoaded = false;
		
		// Item tables are parsed before any save is loaded.
		LoadCostumeData();
		
		startDate = new DateTime(2020,4,6);
		currentDate = startDate;
		
		// Ten slots, one for each character ID handled by CharName.
		int friendCount = 10;
		friendRep = new float[friendCount];
		friendRepCap = new float[friendCount];
		friendDating = new bool[friendCount];
		
		for(int i = 0; i < friendCount; i++)
		{
			friendRep[i] = -1;
			friendRepCap[i] = -1;
			friendDating[i] = false;
		}
		
		friendRep[1] = 0;
		friendRep[4] = 0;
		
		skillLevels = new float[skillCount];
		
		for(int i = 0; i < skillCount; i++)
		{
			skillLevels[i] = 0.01f;
		}
		
		costumeHangarsSprites = costumeHangars;
		basicHangarSprites = basicHangars;
		statueSprites = statues;
		dressSprites = dressforms;
		wigSprites = wigs;
		stockIconSprites = stockIcons;
		
		if(dialogCSV != null)
		{ 
			dialogGrid = CSVReader.SplitCsvGrid(dialogCSV.text);
		}
		
		if(relationshipDialogCSV != null)
		{ 
			relationshipGrid = CSVReader.SplitCsvGrid(relationshipDialogCSV.text);
		}
		
		// These tables must exist before LoadGame runs, because it writes loaded entries into them
		// by key rather than replacing them.
		dialogPlayed = new Hashtable();
		unlockedCostumes = new Hashtable();
		unlockedUpgrades = new Hashtable();
		costumeWardrobe = new Hashtable();
		progressTriggers = new Hashtable();
		playerStock = new Hashtable();
		eventTickets = new Hashtable();
		
		popupQueue = new List<string>();
		popupQueueSprite = new List<Sprite>();
		
		// Falls back to a default name when no preference is stored.
		badgeName = PlayerPrefs.GetString("BadgeName", "BiscuitLover");
		
		// The preference defaults to 1, so a game is loaded unless it holds another value; a
		// missing save file only logs and leaves the defaults in place.
		if(PlayerPrefs.GetInt("LoadGame", 1) == 1)
		{ 
			LoadGame(PlayerPrefs.GetInt("SaveSlot",1));
			
			// Runs even when no save file was found, in which case the default outfit is used.
			gameEngine.SetMainOutfit(wearOutfit);
			
			// Moves the date forward so the session resumes on a Monday.
			ForceMonday();
		}
		
		gameEngine.UpdateRoom();
		
		gameLoaded = true;
	}

	// Update is called once per frame
	void Update ()
	{
	}

	// Serialization data

		private static string SerializeData(object serialObject)
	{
		// Null gives an empty string, so an absent object is stored as empty text in the save.
		if(serialObject == null)
		{ 
			return string.Empty;
		}
		
		
		BinaryFormatter binFormatter = new BinaryFormatter();

		MemoryStream memStream = new MemoryStream();

		binFormatter.Serialize(memStream, serialObject);

		// The binary bytes are Base64-encoded so they fit in a JSON string value.
		return System.Convert.ToBase64String(memStream.ToArray());
	}

	/// <summary>
	/// Reverses SerializeData: it decodes the Base64 text and deserializes it with a SaveBinder as
	/// the type binder. Callers either use "as", which gives null on a type mismatch, or a direct
	/// cast, which throws.
	/// </summary>
	private static object DeserializeData(string serialData)
	{
		BinaryFormatter binFormatter = new BinaryFormatter();
		binFormatter.Binder = new SaveBinder();
		
		MemoryStream memStream = new MemoryStream(System.Convert.FromBase64String(serialData));
		
		return binFormatter.Deserialize(memStream);
	}
	
	/// <summary>
	/// Saves to the slot in the SaveSlot preference, default 1, except in the macOS editor, where
	/// only the log message appears.
	/// </summary>
	public static void SaveGame()
	{
		Debug.Log("Game Saved");
		
		if(Application.platform != RuntimePlatform.OSXEditor)
		{
			SaveGame(PlayerPrefs.GetInt("SaveSlot", 1));
		}
	}

	/// <summary>
	/// Builds one JSON object and writes it to a file named from the slot number. Scalars are
	/// stored as JSON values, arrays, DateTime values and objects go through SerializeData, and
	/// each table becomes a nested object keyed by its string keys.
	/// </summary>
	public static void SaveGame(int saveSlot)
	{
		JSONClass _saveFile = new JSONClass();
		
		// LoadGame reads only files whose version is 1, so any layout change needs a new number
		// and a matching branch there.
		_saveFile["version"].AsInt = 1;

		_saveFile["badgeName"] = badgeName;

		_saveFile["playTime"].AsFloat = playTime;
		_saveFile["totalSpend"].AsInt = totalSpend;

		_saveFile["money"].AsInt = money;
		_saveFile["likes"].AsInt = likes;
		_saveFile["date"].AsInt = date;
		_saveFile["energy"].AsFloat = energy;
		_saveFile["workEthic"].AsFloat = workEthic;
		_saveFile["inspiration"].AsFloat = inspiration;
		_saveFile["inspirationUnlock"].AsInt = inspirationUnlock;

		_saveFile["eventLevel"].AsInt = eventLevel;
		_saveFile["storyState"].AsInt = storyState;
		_saveFile["sewingMachineLevel"].AsInt = sewingMachineLevel;
		_saveFile["normalOutfit"] = normalOutfit;
		_saveFile["wearOutfit"] = wearOutfit;
		_saveFile["endingChoice"].AsInt = endingChoice;

		// skillLevels must already exist here; Start creates it.
		if(skillLevels.Length > 0)
		{
			_saveFile["skillLevels"] = SerializeData(skillLevels);
		}
		
		if(currentCostume != null)
		{
			_saveFile["currentCostume"] = SerializeData(currentCostume);
		}
		
		List<string> _tempKeys;
		
		// Keys are copied to a list first, and every key must be a string or Cast throws.
		_tempKeys = Enumerable.ToList<string>(costumeWardrobe.Keys.Cast<string>());
		foreach(string _key in _tempKeys)
		{
			_saveFile["costumeWardrobe"][_key] = SerializeData(costumeWardrobe[_key]);
		}

		_tempKeys = Enumerable.ToList<string>(playerStock.Keys.Cast<string>());
		foreach(string _key in _tempKeys)
		{
			_saveFile["playerStock"][_key] = SerializeData(playerStock[_key]);
		}
		
		_saveFile["startDate"] = SerializeData(startDate);
		_saveFile["currentDate"] = SerializeData(currentDate);
		
		_tempKeys = Enumerable.ToList<string>(progressTriggers.Keys.Cast<string>());
		foreach(string _key in _tempKeys)
		{
			// The direct cast throws if any value in this table is not a bool.
			_saveFile["progressTriggers"][_key].AsBool = (bool) progressTriggers[_key];
		}

		_tempKeys = Enumerable.ToList<string>(dialogPlayed.Keys.Cast<string>());
		foreach(string _key in _tempKeys)
		{
			_saveFile["dialogPlayed"][_key].AsBool = (bool) dialogPlayed[_key];
		}

		_tempKeys = Enumerable.ToList<string>(unlockedCostumes.Keys.Cast<string>());
		foreach(string _key in _tempKeys)
		{
			_saveFile["unlockedCostumes"][_key].AsBool = (bool) unlockedCostumes[_key];
		}

		_tempKeys = Enumerable.ToList<string>(unlockedUpgrades.Keys.Cast<string>());
		foreach(string _key in _tempKeys)
		{
			_saveFile["unlockedUpgrades"][_key].AsBool = (bool) unlockedUpgrades[_key];
		}

		_tempKeys = Enumerable.ToList<string>(eventTickets.Keys.Cast<string>());
		foreach(string _key in _tempKeys)
		{
			_saveFile["eventTickets"][_key] = SerializeData(eventTickets[_key]);
		}
		
		_saveFile["friendRep"] = SerializeData(friendRep);
		_saveFile["friendRepCap"] = SerializeData(friendRepCap);
		_saveFile["friendDating"] = SerializeData(friendDating);

		_saveFile["dressformID"] = dressformID;
		_saveFile["wigheadID"] = wigheadID;
		_saveFile["statue1ID"] = statue1ID;
		_saveFile["statue2ID"] = statue2ID;
		_saveFile["statue3ID"] = statue3ID;
		_saveFile["statue4ID"] = statue4ID;
		_saveFile["statue5ID"] = statue5ID;
		_saveFile["statue6ID"] = statue6ID;
		
		_saveFile["minigameRunner"].AsInt = minigameRunner;
		_saveFile["minigameMatch"].AsInt = minigameMatch;
		_saveFile["tutorialProgress"].AsInt = tutorialProgress;

		// The relative file name resolves against the process's current working directory.
		_saveFile.SaveToFile("CosplayMaker" + saveSlot.ToString() + ".sav");
		
		Debug.Log(_saveFile.ToString());
	}

	/// <summary>
	/// Reads the slot's file and overwrites the static state from it, but only for version 1; a
	/// missing file or another version leaves all state as it was.
	/// </summary>
	public static void LoadGame(int saveSlot)
	{
		if(!File.Exists("CosplayMaker" + saveSlot.ToString() + ".sav"))
			{ 
				Debug.Log("Save File Not Found");
				return;
			}
		
		JSONClass _saveFile = JSONNode.LoadFromFile("CosplayMaker" + saveSlot.ToString() + ".sav") as JSONClass;
		
		if(_saveFile["version"].AsInt == 1)
			{ 
				Debug.Log("Loading");

				badgeName = _saveFile["badgeName"];

				// Fields read behind a length test keep their current value when the node's text
				// is empty; money, likes, date, energy, workEthic, inspiration, eventLevel and
				// storyState are assigned without that test.
				if(_saveFile["playTime"].ToString().Length > 0)
				{
					playTime = _saveFile["playTime"].AsFloat;
				}

				if(_saveFile["totalSpend"].ToString().Length > 0)
				{
					totalSpend = _saveFile["totalSpend"].AsInt;
				}

				money = _saveFile["money"].AsInt;
				likes = _saveFile["likes"].AsInt;
				date = _saveFile["date"].AsInt;
				energy = _saveFile["energy"].AsFloat;
				workEthic = _saveFile["workEthic"].AsFloat;
				inspiration = _saveFile["inspiration"].AsFloat;
				eventLevel = _saveFile["eventLevel"].AsInt;
				storyState = _saveFile["storyState"].AsInt;
				
				if(_saveFile["sewingMachineLevel"].ToString().Length > 0)
				{
					sewingMachineLevel = _saveFile["sewingMachineLevel"].AsInt;
				}

				if(_saveFile["inspirationUnlock"].ToString().Length > 0)
				{
					inspirationUnlock = _saveFile["inspirationUnlock"].AsInt;
				}

				if(_saveFile["normalOutfit"].ToString().Length > 0)
				{
					normalOutfit = _saveFile["normalOutfit"];
				}
				if(_saveFile["wearOutfit"].ToString().Length > 0)
				{
					wearOutfit = _saveFile["wearOutfit"];
				}
				
				if(_saveFile["endingChoice"].ToString().Length > 0)
				{
					endingChoice = _saveFile["endingChoice"].AsInt;
				}

				if(_saveFile["skillLevels"].ToString().Length > 0)
				{
					skillLevels = DeserializeData(_saveFile["skillLevels"]) as float[];
					
					// Clamps each skill to at most 1, so a saved 1.3 loads as 1.0; values of 1 or
					// less are kept.
					for(int i = 0; i < skillLevels.Length; i++)
					{ 
						if(skillLevels[i] > 1)
						{
							skillLevels[i] = 1.0f;
						}
					}
				}
				
				if(_saveFile["currentCostume"].ToString().Length > 0)
				{
					currentCostume = DeserializeData(_saveFile["currentCostume"]) as Costume;
				}
				
				// Loaded entries are added to the existing table or overwrite it by key, and keys
				// not in the file remain.
				if(_saveFile["costumeWardrobe"].Count > 0)
				{
					JSONClass _tempWardrobe = _saveFile["costumeWardrobe"] as JSONClass;
					
					for(int i = 0; i < _tempWardrobe.Count; i++)
					{ 
						string itemKey = _tempWardrobe.GetKey(i);
						
						costumeWardrobe[itemKey] = DeserializeData(_tempWardrobe[itemKey]) as Costume;
					}
				}
				
				if(_saveFile["playerStock"].Count > 0)
				{
					JSONClass _tempPlayerStock = _saveFile["playerStock"] as JSONClass;
					
					for(int i = 0; i < _tempPlayerStock.Count; i++)
					{ 
						string itemKey = _tempPlayerStock.GetKey(i);
						
						playerStock[itemKey] = DeserializeData(_tempPlayerStock[itemKey]) as PlayerStock;
					}
				}
				
				if(_saveFile["startDate"].ToString().Length > 0)
				{
					// Direct cast: a value that does not deserialize to a DateTime throws here.
					startDate = (DateTime) DeserializeData(_saveFile["startDate"]);
				}
				if(_saveFile["currentDate"].ToString().Length > 0)
				{
					currentDate = (DateTime) DeserializeData(_saveFile["currentDate"]);
				}
				
				if(_saveFile["progressTriggers"].Count > 0)
				{
					JSONClass _tempProgress = _saveFile["progressTriggers"] as JSONClass;
					
					for(int i = 0; i < _tempProgress.Count; i++)
					{ 
						string itemKey = _tempProgress.GetKey(i);
						
						progressTriggers[itemKey] = _tempProgress[itemKey].AsBool;
					}
				}

				if(_saveFile["dialogPlayed"].Count > 0)
				{
					JSONClass _tempPlayed = _saveFile["dialogPlayed"] as JSONClass;
					
					for(int i = 0; i < _tempPlayed.Count; i++)
					{ 
						string itemKey = _tempPlayed.GetKey(i);
						
						dialogPlayed[itemKey] = _tempPlayed[itemKey].AsBool;
					}
				}

				if(_saveFile["unlockedCostumes"].Count > 0)
				{
					JSONClass _tempUnlocks = _saveFile["unlockedCostumes"] as JSONClass;
					
					for(int i = 0; i < _tempUnlocks.Count; i++)
					{ 
						string itemKey = _tempUnlocks.GetKey(i);
						
						unlockedCostumes[itemKey] = _tempUnlocks[itemKey].AsBool;
						// The engine is told about every key in this table, whether its value is
						// true or false.
						gameEngine.UnlockCostume(itemKey);
					}
				}

				if(_saveFile["unlockedUpgrades"].Count > 0)
				{
					JSONClass _tempUnlocks = _saveFile["unlockedUpgrades"] as JSONClass;
					
					for(int i = 0; i < _tempUnlocks.Count; i++)
					{ 
						string itemKey = _tempUnlocks.GetKey(i);
						
						unlockedUpgrades[itemKey] = _tempUnlocks[itemKey].AsBool;
					}
				}

				if(_saveFile["eventTickets"].Count > 0)
				{
					JSONClass _tempTicket = _saveFile["eventTickets"] as JSONClass;
					
					for(int i = 0; i < _tempTicket.Count; i++)
					{ 
						string itemKey = _tempTicket.GetKey(i);
						eventTickets[itemKey] = DeserializeData(_tempTicket[itemKey]) as EventTicket;
					}
				}
				
				if(_saveFile["friendRep"].ToString().Length > 0)
				{
					friendRep = DeserializeData(_saveFile["friendRep"]) as float[];
				}
				
				if(_saveFile["friendRepCap"].ToString().Length > 0)
				{
					friendRepCap = DeserializeData(_saveFile["friendRepCap"]) as float[];
				}
				
				if(_saveFile["friendDating"].ToString().Length > 0)
				{
					friendDating = DeserializeData(_saveFile["friendDating"]) as bool[];
				}
				
				if(_saveFile["dressformID"].ToString().Length > 0)
				{
					dressformID = _saveFile["dressformID"];
				}

				if(_saveFile["wigheadID"].ToString().Length > 0)
				{
					wigheadID = _saveFile["wigheadID"];
				}

				if(_saveFile["statue1ID"].ToString().Length > 0)
				{
					statue1ID = _saveFile["statue1ID"];
				}

				if(_saveFile["statue2ID"].ToString().Length > 0)
				{
					statue2ID = _saveFile["statue2ID"];
				}

				if(_saveFile["statue3ID"].ToString().Length > 0)
				{
					statue3ID = _saveFile["statue3ID"];
				}

				if(_saveFile["statue4ID"].ToString().Length > 0)
				{
					statue4ID = _saveFile["statue4ID"];
				}

				if(_saveFile["statue5ID"].ToString().Length > 0)
				{
					statue5ID = _saveFile["statue5ID"];
				}

				if(_saveFile["statue6ID"].ToString().Length > 0)
				{
					statue6ID = _saveFile["statue6ID"];
				}

				if(_saveFile["minigameMatch"].ToString().Length > 0)
				{
					minigameMatch = _saveFile["minigameMatch"].AsInt;
				}

				if(_saveFile["minigameRunner"].ToString().Length > 0)
				{
					minigameRunner = _saveFile["minigameRunner"].AsInt;
				}

				if(_saveFile["tutorialProgress"].ToString().Length > 0)
				{
					tutorialProgress = _saveFile["tutorialProgress"].AsInt;
				}
			}
		else
		{
			// Other versions are only logged, and no state is changed.
			Debug.Log("Unrecognised save file [Version " + (string) _saveFile["version"] + "]");
			Debug.Log(_saveFile.ToString());
		}
	}

	/// <summary>
	/// Steps date forward one day at a time, recomputing currentDate from startDate, until it falls
	/// on a Monday. From a Thursday the loop runs four times; on a Monday it does nothing.
	/// </summary>
	private void ForceMonday()
	{
		while(currentDate.DayOfWeek != DayOfWeek.Monday)
		{
			date++;
			currentDate = startDate.AddDays(date);
		}
	}

	/// <summary>
	/// Parses the four CSV assets into lookup tables. Grids are indexed as [column, row]: row 0 is
	/// skipped as a header, the final row is not read, and rows with an empty first column are
	/// ignored. A missing asset only logs a message and leaves its table unset.
	/// </summary>
	private void LoadCostumeData()
	{
		if(colorData != null)
			{ 
				string[,] dataGrid = CSVReader.SplitCsvGrid(colorData.text);
				itemColors = new Hashtable();
				
				DataColor colorEntry;
				
				Color tempColor;
				
				string tempName = string.Empty;
				
				float tempR = 1;
				float tempB = 1;
				float tempG = 1;
				
				for(int i = 1; i < dataGrid.GetLength(1)-1; i++)
				{ 
					if(dataGrid[0, i].Length > 0)
						{ 
							// Display name is column 5, a space, then column 1.
							tempName = dataGrid[5, i] + " " + dataGrid[1, i];
							
							// Channels are 0 to 255 in the file, so 255, 128, 0 becomes 1.0, about
							// 0.502 and 0.0.
							tempR = float.Parse(dataGrid[2, i]) / 255.0f;
							tempG = float.Parse(dataGrid[3, i]) / 255.0f;
							tempB = float.Parse(dataGrid[4, i]) / 255.0f;
							
							tempColor = new Color(tempR, tempG, tempB);
							
							colorEntry = new DataColor(dataGrid[0, i],tempName, tempColor);

							itemColors[dataGrid[0, i]] = colorEntry;
						}
				}
			}
		else
			{ 
				Debug.Log("COLOUR DATA MISSING!");
			}
		
		if(stockData != null)
			{ 
				string[,] dataGrid = CSVReader.SplitCsvGrid(stockData.text);
				itemStock = new Hashtable();
				
				DataStock stockEntry;
				
				for(int i = 1; i < dataGrid.GetLength(1)-1; i++)
				{ 
					if(dataGrid[0, i].Length > 0)
						{ 
							// Column 2 holds comma-separated categories, and column 3 must parse
							// as an int or this throws.
							string[] categoryList = dataGrid[2,i].Split(','); // Categories
							
							stockEntry = new DataStock(dataGrid[0, i],dataGrid[1, i],int.Parse(dataGrid[3, i]),dataGrid[4, i],dataGrid[5, i],categoryList);
							
							itemStock[dataGrid[0, i]] = stockEntry;
						}
				}
			}
		else
			{ 
				Debug.Log("STOCK DATA MISSING!");
			}
			
		if(costumeData != null)
			{ 
				string[,] dataGrid = CSVReader.SplitCsvGrid(costumeData.text);
				itemCostumes = new Hashtable();
				
				DataCostume costumeEntry;
				
				for(int i = 1; i < dataGrid.GetLength(1)-1; i++)
				{ 
					if(dataGrid[0, i].Length > 0)
						{ 
							bool tempUnlocked = false;
							
							// Column 29 marks the costume unlocked only when it is exactly a
							// lowercase y.
							if(dataGrid[29, i] == "y")
								{ 
									tempUnlocked = true;
								}
							
							costumeEntry = new DataCostume(dataGrid[0, i],dataGrid[1, i],dataGrid[2, i],dataGrid[3, i],dataGrid[28, i],tempUnlocked);
			
							// Columns 4 to 18 give fifteen component entries.
							for(int j = 4; j < 19; j++)
								{ 
									costumeEntry.AddComponent(dataGrid[j, i]);
								}
							
							for(int j = 0; j < skillCount; j++)
								{ 
									// Columns 19 to 27 hold the nine skill levels in Skills order.
									costumeEntry.skillLevels[j] = int.Parse(dataGrid[19+j, i]);
								}
											
							itemCostumes[dataGrid[0, i]] = costumeEntry;
						}
				}
			}
		else
			{ 
				Debug.Log("COSTUME DATA MISSING!");
			}

		if(upgradeData != null)
			{ 
				string[,] dataGrid = CSVReader.SplitCsvGrid(upgradeData.text);
				itemUpgrades = new Hashtable();

				upgradeSorting = new string[dataGrid.GetLength(1) - 1];

				UpgradeStock upgradeEntry;
				
				for(int i = 1; i < dataGrid.GetLength(1)-1; i++)
				{ 
					if(dataGrid[0, i].Length > 0)
						{ 
							// Column 4 is parsed as an int and passed before column 3, so the
							// argument order differs from the column order.
							upgradeEntry = new UpgradeStock(dataGrid[0, i],dataGrid[1, i],dataGrid[2, i],int.Parse(dataGrid[4, i]),dataGrid[3, i],dataGrid[5, i]);
							
							itemUpgrades[dataGrid[0, i]] = upgradeEntry;

							upgradeSorting[i-1] = dataGrid[0, i];
						}
				}
			}
		else
			{ 
				Debug.Log("UPGRADE DATA MISSING!");
			}
	}
	
	/// <summary>
	/// Replaces name placeholders with badgeName, then wraps greedily at spaces so that each line
	/// stays within lineLength characters wherever a single word allows. Each candidate line
	/// carries a leading space, which the final Substring removes. With lineLength 10, "aa bb cc
	/// dd" builds " aa bb cc" (9 characters); adding "dd" makes 12, so the result is "aa bb
	/// cc\ndd".
	/// </summary>
	public static string ResolveTextSize(string input, int lineLength)
	{ 
		// Parse through and find / replace all keywords first
		input = input.Replace("<YOU>", badgeName);
		input = input.Replace("<you>", badgeName);

		input = input.Replace("<Name>", badgeName);
		input = input.Replace("<name>", badgeName);

		string[] words = input.Split(' ');

		string returnLine = string.Empty;
		string nextLine = string.Empty;

		foreach(string word in words)
		{
			// The first line's length includes its leading space, so it holds one character fewer
			// than later lines.
			string testLine = nextLine + " " + word;

			if(testLine.Length > lineLength)
			{
				returnLine += nextLine + "\n";
				// A word longer than lineLength still goes on a line of its own rather than being
				// split.
				nextLine = word;
			}
			else 
			{
				nextLine = testLine;
			}
		}

		returnLine += nextLine;

		return returnLine.Substring(1, returnLine.Length - 1);
	}

	/// <summary>
	/// Cases follow the Skills enum order; any other ID returns an empty string.
	/// </summary>
	public static string SkillName(int skillID)
	{
		string skillName = string.Empty;

		switch(skillID)
		{
			case 0 : skillName = "Sewing"; break;
			case 1 : skillName = "Patterns"; break;
			case 2 : skillName = "Leather Work"; break;
			case 3 : skillName = "Armor Making"; break;
			case 4 : skillName = "Prop Construction"; break;
			case 5 : skillName = "Painting"; break;
			case 6 : skillName = "Electronics"; break;
			case 7 : skillName = "Wig Styling"; break;
			case 8 : skillName = "Makeup"; break;
		}

		return skillName;
	}

	/// <summary>
	/// Cases follow the Activity enum order; any other ID returns an empty string.
	/// </summary>
	public static string ActivityName(int activityID)
	{
		string activityName = string.Empty;

		switch(activityID)
		{
			case 0 : activityName = "Make Costume"; break;
			case 1 : activityName = "Work Job"; break;
			case 2 : activityName = "Relax"; break;
			case 3 : activityName = "Cosplay Research"; break;
			case 4 : activityName = "Social Media"; break;
			case 5 : activityName = "Friend Time"; break;
			case 6 : activityName = "Event"; break;
		}

		return activityName;
	}

	/// <summary>
	/// IDs 0 to 9 match the ten friend array slots; any other ID returns an empty string.
	/// </summary>
	public static string CharName(int charID)
	{
		string charName = string.Empty;

		switch(charID)
		{
			case 0 : charName = "Selene Hartt"; break;
			case 1 : charName = "Monty Wong"; break;
			case 2 : charName = "Sabine Labreton"; break;
			case 3 : charName = "Felix Newlin"; break;
			case 4 : charName = "Lita Inwood"; break;
			case 5 : charName = "Florentine Price"; break;
			case 6 : charName = "Reynold Cale"; break;
			case 7 : charName = "Stone Ashline"; break;
			case 8 : charName = "Jenny Valour"; break;
			case 9 : charName = "Amelie Munroe"; break;
		}

		return charName;
	}

	/// <summary>
	/// Maps a value to a letter grade. The ranges do not overlap, so at most one branch sets the
	/// result. Negative values such as the -1 starting reputation give N/A, 0.45 gives C, and
	/// anything from 1.0 up gives SS.
	/// </summary>
	public static string QualityMap(float repNumber)
	{
		string outString = "N/A";

		if(repNumber >= 0.0f && repNumber < 0.1f)
		{ 
			outString = "F";
		}
		if(repNumber >= 0.1f && repNumber < 0.2f)
		{ 
			outString = "E";
		}
		if(repNumber >= 0.2f && repNumber < 0.4f)
		{ 
			outString = "D";
		}
		if(repNumber >= 0.4f && repNumber < 0.5f)
		{ 
			outString = "C";
		}
		if(repNumber >= 0.5f && repNumber < 0.7f)
		{ 
			outString = "B";
		}
		if(repNumber >= 0.7f && repNumber < 0.8f)
		{ 
			outString = "A";
		}
		if(repNumber >= 0.8f && repNumber < 0.9f)
		{ 
			outString = "A+";
		}
		if(repNumber >= 0.9f && repNumber < 1.0f)
		{ 
	 		outString = "S";
		}
		if(repNumber >= 1.0f)
		{ 
			outString = "SS";
		}

		return outString;
	}
}
