/*
 * Runs the upgrade shop: a grid with one button per upgrade, a detail panel for the selected
 * upgrade, and purchases that respect prerequisites and trigger one-off effects. Pressing Space
 * calls ShowScreen, which builds the grid once through Initialise, refreshes the bought ticks and
 * lock icons, and selects "dressform". Each clone is renamed to its upgrade id, and UpdateTicks
 * and UpdateLocks look upgrades up by that name. Buy checks the lock, the bought flag in
 * DataModel.unlockedUpgrades and the money, in that order. It then records the purchase, refreshes
 * ticks and locks, and calls RunUpgrade for the effect tied to that id.
 */
using UnityEngine;

public class HUDShoppingUpgrade : MonoBehaviour {
	public GameObject upgradeStockItem;
	public Sprite[] upgradeIcons;
	
	public TextMesh itemName;
	public TextMesh itemDescription;
	public TextMesh itemPrice;
	
	/// <summary>
	/// One clone per upgrade, in the order given by DataModel.upgradeSorting.
	/// </summary>
	private GameObject[] upgradeIconSet;
	/// <summary>
	/// Set by SetStock. Buy reads it for the lock check, price and id.
	/// </summary>
	private UpgradeStock currentStockItem;
	
	// Initialized
	private bool init = false;
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// In the code shown, the Space key is what opens this screen.
		if (Input.GetKeyDown(KeyCode.Space)) {
			ShowScreen();
		}
	}
	
	/// <summary>
	/// Initialise must run first, since UpdateTicks and UpdateLocks loop over upgradeIconSet.
	/// </summary>
	private void ShowScreen() {
		if (!init) {
			Initialise ();
		}
		UpdateTicks();
		UpdateLocks();
		SetStock ("dressform");
	}
	
	private void Initialise() {
		init = true;
		
		// show all upgrades
		int totalUpgradeItems = DataModel.itemUpgrades.Count;
		// Sized by itemUpgrades.Count, so upgradeSorting must hold at least that many ids.
		upgradeIconSet = new GameObject[totalUpgradeItems];
		
		// With seven per row, item 9 sits at row 1, column 2, an offset of (2.2, -1.1).
		int row = 0;
		int column = 0;
		float offsetX = 1.1f;
		float offsetY = -1.1f;
		
		for (int i = 0; i < totalUpgradeItems; i++) {
			GameObject newItem = GameObject.Instantiate(upgradeStockItem) as GameObject;
			newItem.transform.parent = transform;
			newItem.transform.localPosition = upgradeStockItem.transform.localPosition + new Vector3( 
				offsetX * column, 
				offsetY * row, 
				0);
			
			// Grid order comes from upgradeSorting rather than from the dictionary's enumeration.
			string upgradeID = DataModel.upgradeSorting[i];
			UpgradeStock thisStock = (UpgradeStock)DataModel.itemUpgrades[upgradeID];
			
			// squeeze text
			string stockName = DataModel.ResolveTextSize (thisStock.name, 15);
			
			newItem.SendMessage("SetName", stockName);
			newItem.SendMessage("HideColor");
			newItem.SendMessage("HideQuantity");
			
			// set icon
			foreach (Sprite thisIcon in upgradeIcons) {
				// Sprites are matched against the upgrade's icon field rather than its id.
				if (thisIcon.name == thisStock.icon) {
					newItem.SendMessage("SetIcon", thisIcon);
				}
			}
			
			// command to select the object
			newItem.SendMessage("SetCommandArgument", thisStock.id);
			// The clone's name is the key that UpdateTicks and UpdateLocks use to find its
			// upgrade.
			newItem.name = thisStock.id;
			upgradeIconSet[i] = newItem;
			
			column++;
			// Wraps after column 6, so each row holds seven buttons.
			if (column > 6) {
				// grid is 7 wide - increase rows
				column = 0;
				row++;
			}
		}
		
		// remove original template
		upgradeStockItem.SetActive(false);	
	}
	
	public void SetStock(string stockID) {
		// If the id is not found, the panel keeps the text of the previous selection.
		currentStockItem = (UpgradeStock)DataModel.itemUpgrades[stockID];
		
		if (currentStockItem != null) {
			itemName.text = currentStockItem.name;
			// Descriptions get a size of 25 where grid names get 15.
			itemDescription.text = DataModel.ResolveTextSize(currentStockItem.description, 25);
			itemPrice.text = "$" + currentStockItem.price.ToString();
		}
	}
	
	public void Buy() {
		// A locked upgrade is refused before money or the bought flag are checked.
		if (!LockCheck(currentStockItem)) {
		
			bool alreadyBought = false;
			
			// pre-populate 
			if (DataModel.unlockedUpgrades.ContainsKey(currentStockItem.id)) {
				// An id missing from unlockedUpgrades counts as not bought.
				alreadyBought = (bool)DataModel.unlockedUpgrades[currentStockItem.id];
			}
			
			// "ending" skips the already-bought check, so it can be bought again.
			if (!alreadyBought || currentStockItem.id == "ending") {
				// check funds
				if (DataModel.money >= currentStockItem.price) {
					// purchase item
					DataModel.money -= currentStockItem.price;
					// Buy itself does not call SaveGame; only the "ending" case in RunUpgrade
					// saves.
					DataModel.totalSpend += currentStockItem.price;
					// The flag is set before the refresh, so the new tick shows and any upgrade
					// that needs this one unlocks at once.
					DataModel.unlockedUpgrades[currentStockItem.id] = true;		
					UpdateTicks();
					UpdateLocks();
					
					// run custom script
					RunUpgrade (currentStockItem.id);
					
					// achivement
					DataModel.gameEngine.AchivementCheck("spend10k");
				}
				else {
					// insufficient funds
					DataModel.gameEngine.ShowPopup("Not enough money");
				}
			}
			else {
				DataModel.gameEngine.ShowPopup("You've already bought that item");
			}
		}
		else {
			DataModel.gameEngine.ShowPopup("Item is currently locked.");
		}
	}
	
	private void UpdateTicks() {
		// update list
		foreach (GameObject thisObject in upgradeIconSet) {
			// Ticks are only ever shown here, never hidden.
			if (DataModel.unlockedUpgrades.ContainsKey(thisObject.name)) {
				bool unlockCheck = (bool)DataModel.unlockedUpgrades[thisObject.name]; 
				if (unlockCheck) {
					thisObject.SendMessage("TickShow");
				}
			}
		}
	}
	
	private void UpdateLocks() {
		// update list
		foreach (GameObject thisObject in upgradeIconSet) {
			// The upgrade is found through the clone's name, which Initialise set to its id.
			UpgradeStock thisStock = (UpgradeStock)DataModel.itemUpgrades[thisObject.name];
			
			if (LockCheck (thisStock)) {
				thisObject.SendMessage("LockShow");
			}
			else {
				thisObject.SendMessage("LockHide");	
			}
		}	
	}
	
	/// <summary>
	/// An empty prereq never locks. Otherwise the upgrade stays locked until gameEngine reports its
	/// prerequisite as unlocked.
	/// </summary>
	private bool LockCheck(UpgradeStock upgradeCheck) {
		bool locked = false;
		
		// are there pre-reqs?
		if (upgradeCheck.prereq.Length > 0) {
			locked = !DataModel.gameEngine.UpgradeUnlocked(upgradeCheck.prereq);
		}
		
		return locked;
	}
	
	// custom action for upgrades
	private void RunUpgrade(string upgradeID) {
		// Ids not listed here only get the unlocked flag set in Buy. Magazines add 0.05 and books
		// add 0.1.
		switch (upgradeID) {
			
			case "dressform":
				// UpdateRoom is called so the new furniture appears in the room.
				DataModel.gameEngine.UpdateRoom();
				DataModel.gameEngine.ShowPopup("Dress form added to your room. Click on the dress form to hang completed costumed on it.");
				break;
			
			case "wighead":
				DataModel.gameEngine.UpdateRoom();
				DataModel.gameEngine.ShowPopup("Wig head added to your room. Click on the wig head to hang wigs from completed costumed on it.");
				break;
			
			case "sewing1":
				// Each sewing case assigns its level directly rather than adding to the current
				// one.
				DataModel.sewingMachineLevel = 1;
				DataModel.gameEngine.UpdateRoom();
				DataModel.gameEngine.ShowPopup("Basic sewing machine purchased. You can now complete costumes more quickly.");
				break;	
			case "sewing2":
				DataModel.sewingMachineLevel = 2;
				DataModel.gameEngine.UpdateRoom();
				DataModel.gameEngine.ShowPopup("Intermedia sewing machine purchased. You can now complete costumes more quickly.");
				break;
			case "sewing3":
				DataModel.sewingMachineLevel = 3;
				DataModel.gameEngine.UpdateRoom();
				DataModel.gameEngine.ShowPopup("Advanced sewing machine purchased. You can now complete costumes more quickly.");
				break;
			
			// Outfit cases only show a message; the unlocked flag set in Buy is what records them.
			case "outfit2":
				DataModel.gameEngine.ShowPopup("Dress outfit unlocked. You can now coose this outfit from your wardrobe.");
				break;
			case "outfit3":
				DataModel.gameEngine.ShowPopup("Lolita outfit unlocked. You can now coose this outfit from your wardrobe.");
				break;
			
			case "sewingmag":
				// The skill is passed to BoostSkill as the int value of the DataModel.Skills
				// member.
				DataModel.gameEngine.BoostSkill((int)DataModel.Skills.sewing, 0.05f);
				DataModel.gameEngine.ShowPopup("You read the sewing magazine. [5% bonus to sewing skill]");
				break;
			
			case "sewingbook":
				DataModel.gameEngine.BoostSkill((int)DataModel.Skills.sewing, 0.1f);
				DataModel.gameEngine.ShowPopup("You read the sewing book. [10% bonus to sewing skill]");
				break;
			
			case "patternmag":
				DataModel.gameEngine.BoostSkill((int)DataModel.Skills.patterns, 0.05f);
				DataModel.gameEngine.ShowPopup("You read the patterns magazine. [5% bonus to patterns skill]");
				break;
			
			case "patternbook":
				DataModel.gameEngine.BoostSkill((int)DataModel.Skills.patterns, 0.1f);
				DataModel.gameEngine.ShowPopup("You read the patterns book. [10% bonus to patterns skill]");
				break;
				
			case "leathermag":
				DataModel.gameEngine.BoostSkill((int)DataModel.Skills.leather, 0.05f);
				DataModel.gameEngine.ShowPopup("You read the leather work magazine. [5% bonus to leather work skill]");
				break;
			
			case "leatherbook":
				DataModel.gameEngine.BoostSkill((int)DataModel.Skills.leather, 0.1f);
				DataModel.gameEngine.ShowPopup("You read the leather work book. [10% bonus to leather work skill]");
				break;
			
			case "armormag":
				DataModel.gameEngine.BoostSkill((int)DataModel.Skills.armor, 0.05f);
				DataModel.gameEngine.ShowPopup("You read the armor magazine. [5% bonus to armor skill]");
				break;
			
			case "armorbook":
				DataModel.gameEngine.BoostSkill((int)DataModel.Skills.armor, 0.1f);
				DataModel.gameEngine.ShowPopup("You read the armor book. [10% bonus to armor skill]");
				break;
			
			case "propmag":
				DataModel.gameEngine.BoostSkill((int)DataModel.Skills.props, 0.05f);
				DataModel.gameEngine.ShowPopup("You read the props magazine. [5% bonus to props skill]");
				break;
			
			case "propbook":
				DataModel.gameEngine.BoostSkill((int)DataModel.Skills.props, 0.1f);
				DataModel.gameEngine.ShowPopup("You read the props book. [10% bonus to props skill]");
				break;
			
			case "paintmag":
				DataModel.gameEngine.BoostSkill((int)DataModel.Skills.painting, 0.05f);
				DataModel.gameEngine.ShowPopup("You read the painting magazine. [5% bonus to painting skill]");
				break;
			
			case "paintbook":
				DataModel.gameEngine.BoostSkill((int)DataModel.Skills.painting, 0.1f);
				DataModel.gameEngine.ShowPopup("You read the painting book. [10% bonus to painting skill]");
				break;
				
			case "elecmag":
				DataModel.gameEngine.BoostSkill((int)DataModel.Skills.electronics, 0.05f);
				DataModel.gameEngine.ShowPopup("You read the electronics magazine. [5% bonus to electronics skill]");
				break;
			
			case "elecbook":
				DataModel.gameEngine.BoostSkill((int)DataModel.Skills.electronics, 0.1f);
				DataModel.gameEngine.ShowPopup("You read the electronics book. [10% bonus to electronics skill]");
				break;
			
			case "wigmag":
				DataModel.gameEngine.BoostSkill((int)DataModel.Skills.wig, 0.05f);
				DataModel.gameEngine.ShowPopup("You read the wig making magazine. [5% bonus to wig making skill]");
				break;
			
			case "wigbook":
				DataModel.gameEngine.BoostSkill((int)DataModel.Skills.wig, 0.1f);
				DataModel.gameEngine.ShowPopup("You read the wig making book. [10% bonus to wig making skill]");
				break;
			
			case "makeupmag":
				DataModel.gameEngine.BoostSkill((int)DataModel.Skills.makeup, 0.05f);
				DataModel.gameEngine.ShowPopup("You read the makeup magazine. [5% bonus to makeup skill]");
				break;
			
			case "makeupbook":
				DataModel.gameEngine.BoostSkill((int)DataModel.Skills.makeup, 0.1f);
				DataModel.gameEngine.ShowPopup("You read the makeup book. [10% bonus to makeup skill]");
				break;
				
			case "ending":
				// final stats update
				DataModel.SaveGame();
				Application.LoadLevel ("Comedy");
				break;	
			
		}
	}
}
