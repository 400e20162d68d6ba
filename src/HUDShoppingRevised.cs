/*
 * Runs a shop screen where the player picks a stock item, a color and a quantity, pays from
 * DataModel.money, and then sees their inventory and the needs of the current costume redrawn.
 * ShowScreen is the entry point. On first use, Init clones the templates into grids and keeps the
 * clones in arrays; every call then redraws the costume and player lists and selects "cotton".
 * Clones are given ids through SetCommandArgument. The public SetStock, SetColor, quantity and Buy
 * methods read and change currentStockSelected, currentColorID and currentQty. Purchases and
 * ownership checks share one inventory key: stock id, a dash, then color id.
 */
using UnityEngine;
using System.Collections;

public class HUDShoppingRevised : MonoBehaviour {
	
	// Stock item objects 
	public GameObject stockItemTemplate;
	
	// Color selection template
	public GameObject colorButtonTemplate;
	/// <summary>
	/// Swatch whose material color shows the selected color. SetStock hides it for stock that has
	/// no color options.
	/// </summary>
	public GameObject currentColor;
	public TextMesh currentColorName;
	
	// Player inventory item template
	public GameObject playerStockTemplate;
	/// <summary>
	/// Fifteen slots built once in Init. UpdatePlayerStock reuses them for whichever page of
	/// inventory is shown.
	/// </summary>
	private GameObject[] playerStockObjects;
	
	// Selected costume inventory item template
	public GameObject costumeStockTemplate;
	/// <summary>
	/// Fifteen slots built once in Init, filled from the components of DataModel.currentCostume.
	/// </summary>
	private GameObject[] costumeStockObjects;
	
	// Player inventory page offset
	private int playerStockOffset = 0;
	
	// Currently selected stock item (spec for purchase)
	private string currentColorID = string.Empty;
	public TextMesh stockQty;
	public TextMesh stockPrice;
	/// <summary>
	/// Kept between 1 and 100 by IncreaseQty and DecreaseQty. Reset to 1 whenever the stock changes
	/// and after each purchase.
	/// </summary>
	private int currentQty = 1;
	
	public Sprite[] stockIcons;
	/// <summary>
	/// One clone per entry in DataModel.itemColors, in that dictionary's order. SetStock refills
	/// these slots from index 0 for each item.
	/// </summary>
	private GameObject[] colorIconObjects;
	
	// Currently selected item for purchase
	private DataStock currentStockSelected;
	
	// Initialized
	private bool initialized = false;
	// Start is called before the first frame update
	void Start() {
	
	}
	
	// Update is called once per frame
	void Update() {
	
	}
	
	/// <summary>
	/// Init has to run before the two update calls, because they index the slot arrays that Init
	/// creates.
	/// </summary>
	public void ShowScreen() {
		if (!initialized) {
			Init ();
		}
		
		UpdateCostumeStock ();
		UpdatePlayerStock ();
		// Picking a default stock here also sets currentStockSelected, which SetColor, UpdatePrice
		// and Buy all read.
		SetStock ("cotton");
	}
	
	private void Init() {
		initialized = true;
		
		// Cells are filled left to right, five per row. The seventh entry (index 6) reaches gridX
		// 1, gridY 1, so it sits one unit right of and one unit below the template.
		int gridX = 0;
		int gridY = 0;
		float offsetX = 1.0f;
		float offsetY = -1.0f;
		
		// show all stock	
		foreach (DictionaryEntry browseStock in DataModel.itemStock) {
			GameObject newItem = GameObject.Instantiate(stockItemTemplate) as GameObject;
			newItem.transform.parent = transform;
			newItem.transform.localPosition = stockItemTemplate.transform.localPosition + new Vector3( 
				offsetX * gridX, 
				offsetY * gridY, 
				0);
			
			DataStock thisStock = (DataStock)browseStock.Value;
			newItem.SendMessage("SetName", thisStock.name);
			newItem.SendMessage("HideColor");
			newItem.SendMessage("HideQuantity");
			
			// set icon
			foreach (Sprite thisIcon in DataModel.stockIconSprites) {
				// The icon is matched by sprite name equal to the stock id. If no sprite matches,
				// SetIcon is never sent for that item.
				if (thisIcon.name == thisStock.id) {
					newItem.SendMessage("SetIcon", thisIcon);
				}
			}
			
			newItem.SendMessage("SetCommandArgument", thisStock.id);
			gridX++;
			if (gridX > 4) {
				// grid is 5 wide - increase rows
				gridX = 0;
				gridY++;
			}
		}
		
		// remove original template
		stockItemTemplate.SetActive(false);
		
		// Show all colors
		int totalColors = DataModel.itemColors.Count;
		int gridX2 = 0;
		int gridY2 = 0;
		// Color buttons use half the spacing of the stock grid, so index 6 lands at (0.5, -0.5)
		// from the template.
		float offsetX2 = 0.5f;
		float offsetY2 = -0.5f;
		
		colorIconObjects = new GameObject[totalColors];
		int colorSlot = 0;
		foreach (DictionaryEntry browseColor in DataModel.itemColors) {
			GameObject newItem = GameObject.Instantiate(colorButtonTemplate) as GameObject;
			newItem.transform.parent = transform;
			newItem.transform.localPosition = colorButtonTemplate.transform.localPosition + new Vector3( 
			offsetX2 * gridX2, 
			offsetY2 * gridY2, 
			0);
			
			DataColor thisColor = (DataColor)browseColor.Value;
			newItem.SendMessage("SetCommandArgument", thisColor.id);
			newItem.GetComponent<Renderer>().material.color = thisColor.colorData;
			
			// The array is sized to the color count, so every color gets exactly one slot.
			colorIconObjects[colorSlot] = newItem;
			colorSlot++;
			
			gridX2++;
			if (gridX2 > 4) {
				// grid is 5 wide - increase rows
				gridX2 = 0;
				gridY2++;
			}
		}
		
		// remove original template
		colorButtonTemplate.SetActive (false);
		
		
		// Show Costume Stock
		costumeStockObjects = new GameObject[15];
		
		// Fifteen slots make three rows of five, whatever the costume actually needs.
		int gridX3 = 0;
		int gridY3 = 0;
		float offsetX3 = 1.0f;
		float offsetY3 = -1.0f;
		for (int i = 0;i < 15; i++) {
			GameObject newItem = GameObject.Instantiate(costumeStockTemplate) as GameObject;
			newItem.transform.parent = transform;
			newItem.transform.localPosition = costumeStockTemplate.transform.localPosition + new Vector3( 
				offsetX3 * gridX3, 
				offsetY3 * gridY3, 
				0);
			
			costumeStockObjects[i] = newItem;
			
			gridX3++;
			if (gridX3 > 4) {
				// grid is 5 wide - increase rows
				gridX3 = 0;
				gridY3++;
			}
		}
		
		// remove original template
		costumeStockTemplate.SetActive(false);
		
		// Show Player Stock
		playerStockObjects = new GameObject[15];
		
		int gridX4 = 0;
		int gridY4 = 0;
		// This grid reuses offsetX3 and offsetY3, so it has the same one-unit spacing as the
		// costume grid.
		for (int i = 0;i < 15; i++) {
			GameObject newItem = GameObject.Instantiate(playerStockTemplate) as GameObject;
			newItem.transform.parent = transform;
			newItem.transform.localPosition = playerStockTemplate.transform.localPosition + new Vector3( 
				offsetX3 * gridX4, 
				offsetY3 * gridY4, 
				0);
			
			playerStockObjects[i] = newItem;
			
			gridX4++;
			if (gridX4 > 4) {
				// grid is 5 wide - increase rows
				gridX4 = 0;
				gridY4++;
			}
		}
		
		// remove original template
		playerStockTemplate.SetActive(false);
	}
	
	// Show 3 lines of player stock, at playerStockOffset
	private void UpdatePlayerStock() {
		// hide all
		for (int i = 0; i <  playerStockObjects.Length;i++) {
			playerStockObjects[i].SetActive(false);	
		}
		
		// itemsShown counts filled slots; itemOffset counts entries skipped for paging.
		int itemsShown = 0;
		int itemOffset = 0;
		
		// update visual list
		foreach (DictionaryEntry thisPlayerStock in DataModel.playerStock) {
			// we are still scrolling, don't show
			if (itemOffset < (playerStockOffset * 5)) {
				// Each page step skips one row of five entries, so an offset of 2 skips the first
				// 10 entries in the dictionary's enumeration order.
				itemOffset++;
				continue;
			}
			
			// slots are filled
			if (itemsShown >= 15) {
				// Once all 15 slots are full, the loop keeps going without drawing, so the
				// remaining entries are only passed over.
				continue;
			}
			
			PlayerStock readPlayerStock = (PlayerStock)thisPlayerStock.Value;
			
			playerStockObjects[itemsShown].SetActive(true);
			
			int qty = readPlayerStock.quantity;
			playerStockObjects[itemsShown].SendMessage("SetQuantity", qty);
			
			// A color id of "-" marks stock bought without a color, matching the "-" that SetStock
			// stores for colorless items.
			if (readPlayerStock.colorid == "-") {
				playerStockObjects[itemsShown].SendMessage("HideColor");
			}
			else {
				// resolve color
				DataColor thisColor = (DataColor)DataModel.itemColors[readPlayerStock.colorid];
				playerStockObjects[itemsShown].SendMessage("ShowColor");
				playerStockObjects[itemsShown].SendMessage("SetColor", thisColor.colorData);
			}
			
			// resolve display
			DataStock thisStock = (DataStock)DataModel.itemStock[readPlayerStock.stockid];
			// The entry is looked up by its stockid in DataModel.itemStock to get the display name
			// and icon id.
			if (thisStock == null) {
				Debug.Log ("DEBUG: broken stock icon " + readPlayerStock.stockid);
			}
			playerStockObjects[itemsShown].SendMessage("SetName", thisStock.name);
			playerStockObjects[itemsShown].SendMessage("SetIconByID", thisStock.id);
			
			itemsShown++;
		}
	}
	
	/// <summary>
	/// The offset never goes below zero, so the first page is the top of the list.
	/// </summary>
	public void PlayerUp() {
		if (playerStockOffset > 0) {
			playerStockOffset--;
			UpdatePlayerStock();
		}
	}
	
	public void PlayerDown() {
		// Paging stops once the last entry is among the 15 slots shown.
		if (playerStockOffset * 5 + playerStockObjects.Length < DataModel.playerStock.Count) {
			// With 23 entries, offset 0 gives 0+15<23, so it pages to 1 (entries 5–19). At 1,
			// 5+15<23 pages to 2 (entries 10–22). At 2, 25 is not below 23, so it stops.
			playerStockOffset++;
			UpdatePlayerStock();
		}
	}
	
	private void UpdateCostumeStock() {
		// reset stock list view
		for (int i = 0; i <  costumeStockObjects.Length;i++) {
			// All slots are hidden first, so with no current costume the list stays empty.
			costumeStockObjects[i].SetActive(false);
		}
		
		// are we working on a costume?
		if (DataModel.currentCostume != null) {
			DataCostume thisDataCostume = DataModel.currentCostume.reference; 
			
			// Assumes the costume has no more components than the 15 slots created in Init.
			for (int i = 0; i < thisDataCostume.componentCount;i++) {
				costumeStockObjects[i].SetActive(true);
			
				int qty = thisDataCostume.componentQuantity[i];
				costumeStockObjects[i].SendMessage("SetQuantity", qty);
				
				// A component color of "-" means the component has no color. It is checked in
				// inventory under a key ending in "--".
				if (thisDataCostume.componentColor[i] == "-") {
					costumeStockObjects[i].SendMessage("HideColor");
				}
				else {
					// resolve color
					DataColor thisColor = (DataColor)DataModel.itemColors[thisDataCostume.componentColor[i]];
					costumeStockObjects[i].SendMessage("ShowColor");
					costumeStockObjects[i].SendMessage("SetColor", thisColor.colorData);	
				}
				
				// resolve display
				DataStock thisStock = (DataStock)DataModel.itemStock[thisDataCostume.componentStock[i]];
				if (thisStock == null) {
					Debug.Log ("DEBUG: broken stock icon " + thisDataCostume.componentStock[i]);
				}
				// The tick shown below depends on the player's inventory, so this method is called
				// again after every purchase.
				costumeStockObjects[i].SendMessage("SetName", thisStock.name);
				costumeStockObjects[i].SendMessage("SetIconByID", thisStock.id);
				
				// check we have enough
				if (CheckInventory(thisDataCostume.componentStock[i], 
				                   thisDataCostume.componentColor[i], 
				                   thisDataCostume.componentQuantity[i])) {
		
					// show check
					costumeStockObjects[i].SendMessage("TickShow");
				}
				else {
					// hide check
					costumeStockObjects[i].SendMessage("TickHide");	
				}
			}
		}
	}
	
	/// <summary>
	/// Builds the same key format as Buy, such as "cotton-red". The check passes only if that entry
	/// exists and holds at least the requested quantity; needing 3 while owning 2 returns false.
	/// </summary>
	private bool CheckInventory(string stockID, string color, int quantity) {
		bool checkPassed = false;
		string playerStockid = stockID+"-"+color;
		
		PlayerStock thisStock = (PlayerStock)DataModel.playerStock[playerStockid];
		
		if (thisStock != null) {
			if (thisStock.quantity >= quantity) {
				checkPassed = true;
			}
		}
		
		return checkPassed;
	}
	
	/// <summary>
	/// Reads currentStockSelected.id, so a stock must already be selected. SetStock sets it before
	/// calling this.
	/// </summary>
	public void SetColor(string colorID) {
		DataColor thisColor = (DataColor)DataModel.itemColors[colorID];
		currentColor.GetComponent<Renderer>().material.color = thisColor.colorData;
		currentColorID = colorID;
		currentColorName.text = thisColor.name;
		
		// post-fixed color names
		switch (currentStockSelected.id) {
			// For the three wig ids, only the displayed name changes ("Blonde", "Ginger");
			// currentColorID keeps the id that was passed in.
			case "wigshort":
			case "wigmedium":
			case "wiglong":
				if (colorID == "yellow") {
					currentColorName.text = "Blonde";
				}
				if (colorID == "orange") {
					currentColorName.text = "Ginger";
				}
				break;
		}
	}
	
	public void SetStock(string stockID) {

		// hide all toggles
		foreach (GameObject thisColorToggle in colorIconObjects) {
			// Every toggle is hidden first, so slots from the previously selected item don't stay
			// visible when the new item offers fewer colors.
			thisColorToggle.SetActive(false);
		}
		
		DataStock data = (DataStock)DataModel.itemStock[stockID];
		int colorSlot = 0;
		
		// Must be assigned before the SetColor calls below, since SetColor switches on this item's
		// id.
		currentStockSelected = data;
		
		DataColor thisColor;
		bool firstColor = true;
		
		// color check
		if (data.allColors) {
			// all colours
			string[] posibleColors = new string[] {
				"black",
				"grey",
				"white",
				"pink",
				"red",
				"brown",
				"orange",
				"yellow",
				"darkgreen",
				"green",
				"cyan",
				"blue",
				"violet"};
			// All-color stock always offers these 13 ids in this order. Each must exist in
			// itemColors, and at least 13 color slots must exist; "black" becomes the current
			// color.
			currentColor.SetActive(true);
			
			foreach (string lookupColor in posibleColors) {
				thisColor = (DataColor)DataModel.itemColors[lookupColor];
				colorIconObjects[colorSlot].SetActive(true);
				colorIconObjects[colorSlot].SendMessage("SetCommandArgument", thisColor.id);
				colorIconObjects[colorSlot].GetComponent<Renderer>().material.color = thisColor.colorData;
				
				if (firstColor) {
					// set current color to first in list
					SetColor (thisColor.id);
					firstColor = false;
				}
				
				colorSlot++;
			}
		}
		
		// Colorless stock sets the color id to "-", so Buy stores it under the stock id followed
		// by two dashes.
		if (data.noColors) {
			// no colour option
			currentColorID = "-";
			currentColor.SetActive(false);
			
			foreach (DictionaryEntry posibleColor in DataModel.itemColors) {
				// This only hides slots again, one for each color entry, since all were already
				// hidden above.
				colorIconObjects[colorSlot].SetActive(false);
				colorSlot++;
			}
		}
		
		// The three checks are separate ifs. Only stock with neither flag takes this branch, where
		// the first id in validColors becomes the current color.
		if (!data.allColors && !data.noColors) {
			// limited colours
			currentColor.SetActive(true);
			
			// show current colors
			foreach (string thisColorID in data.validColors) {
				thisColor = (DataColor)DataModel.itemColors[thisColorID];
				colorIconObjects[colorSlot].SetActive(true);
				colorIconObjects[colorSlot].SendMessage("SetCommandArgument", thisColor.id);
				colorIconObjects[colorSlot].GetComponent<Renderer>().material.color = thisColor.colorData;
				
				if (firstColor) {
					// set current color to first in list
					SetColor (thisColor.id);
					firstColor = false;
				}
				
				colorSlot++;
			}
		}
		
		// Resets quantity to 1 and refreshes the price for the newly selected item.
		SetQty (1);
	}
	
	public void IncreaseQty() {
		// Caps a single purchase at 100 units.
		if (currentQty < 100) {
			SetQty (currentQty + 1);
		}
	}
	
	public void DecreaseQty() {
		if (currentQty > 1) {
			SetQty (currentQty - 1);
		}
	}
	
	/// <summary>
	/// Not clamped itself; only the increase and decrease buttons enforce the 1–100 range.
	/// </summary>
	public void SetQty(int newQty) {
		currentQty = newQty;
		stockQty.text = currentQty.ToString();
		
		UpdatePrice();
	}
	
	public void UpdatePrice() {
		// With a price of 12 and a quantity of 3, the label shows "$36".
		int totalPrice = currentStockSelected.price * currentQty;
		stockPrice.text = "$" + totalPrice.ToString();
	}
	
	public void Buy() {
		// Same total as UpdatePrice, so the charge matches the price shown.
		int totalPrice = currentStockSelected.price * currentQty;
		
		// check funds
		if (totalPrice <= DataModel.money) {
			// Key is stock id, dash, color id, the same format CheckInventory looks up.
			string buyStockPointer = currentStockSelected.id + "-" + currentColorID; 
			
			// resolve item already in inventory
			if (!DataModel.playerStock.ContainsKey(buyStockPointer)) {
				// create new inventory item
				DataModel.playerStock[buyStockPointer] = new PlayerStock(buyStockPointer, 
					currentStockSelected.id, currentColorID);
			}
			
			// The entry is guaranteed to exist at this point; it is either found or created just
			// above.
			PlayerStock thisInventory = (PlayerStock)DataModel.playerStock[buyStockPointer];
			thisInventory.quantity += currentQty;
			// Stores the entry back under the same key after the quantity changes.
			DataModel.playerStock[buyStockPointer] = thisInventory;
			DataModel.money -= totalPrice;
			DataModel.totalSpend += totalPrice;
			
			// update ui
			SetQty(1);
			// Both lists are redrawn, since the costume ticks depend on the quantities just
			// changed.
			UpdatePlayerStock();
			UpdateCostumeStock();
			
			// achivements
			DataModel.gameEngine.AchivementCheck("spend10k");
			
			// save
			DataModel.SaveGame();
			
		} else {
			// insufficient funds
			DataModel.gameEngine.ShowPopup("Not enough money.");
		}
	}
}
