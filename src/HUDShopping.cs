/*
 * Runs a shop screen that lists ten rows of DataModel.shopStock at a time. It keeps a basket of
 * pending counts in purchaseList, indexed by stock position. Start clones the row templates once
 * and tags each plus and minus button with its row number; Plus and Minus add shopOffset to that
 * number to find the stock item. ShowScreen empties the basket, every change redraws the rows and
 * the basket total, and Buy settles the basket against DataModel.money.
 */
using UnityEngine;

public class HUDShopping : MonoBehaviour {

    public MainEngine gameEngine;
    public GameObject itemName;
    public GameObject itemStockPrice;
    public GameObject itemOwned;
    public GameObject itemPlusButton;
    public GameObject itemMinusButton;

    GameObject[] itemNameSet;
    GameObject[] itemStockPriceSet;
    GameObject[] itemOwnedSet;
    GameObject[] itemPlusButtonSet;
    GameObject[] itemMinusButtonSet;

    Color standardColor;

    public TextMesh totalPrice;

    /// <summary>
    /// Pending counts per shopStock index, not per row. It is sized in ShowScreen, so ShowScreen
    /// must run before Plus, Minus or any list update.
    /// </summary>
    int[] purchaseList;
    /// <summary>
    /// Index of the stock item shown in row 0.
    /// </summary>
    int shopOffset;
    int shopListSize = 10;

	// Use this for initialization
	void Start () {
        float spacing = 0.43f;

        standardColor = totalPrice.color;

        itemNameSet = new GameObject[shopListSize];
        itemStockPriceSet = new GameObject[shopListSize];
        itemOwnedSet = new GameObject[shopListSize];
        itemPlusButtonSet = new GameObject[shopListSize];
        itemMinusButtonSet = new GameObject[shopListSize];

        // generate individual items
        for (int i = 0; i < shopListSize; i++) {
            GameObject tempGO = Instantiate(itemName);
            tempGO.transform.parent = this.transform;
            // Row i of each column sits i*0.43 below its template.
            tempGO.transform.localPosition = itemName.transform.localPosition - (new Vector3(0,spacing,0) * i);
            itemNameSet[i] = tempGO;

            tempGO = Instantiate(itemStockPrice);
            tempGO.transform.parent = this.transform;
            tempGO.transform.localPosition = itemStockPrice.transform.localPosition - (new Vector3(0, spacing, 0) * i);
            itemStockPriceSet[i] = tempGO;

            tempGO = Instantiate(itemOwned);
            tempGO.transform.parent = this.transform;
            tempGO.transform.localPosition = itemOwned.transform.localPosition - (new Vector3(0, spacing, 0) * i);
            itemOwnedSet[i] = tempGO;

            tempGO = Instantiate(itemPlusButton);
            tempGO.transform.parent = this.transform;
            tempGO.transform.localPosition = itemPlusButton.transform.localPosition - (new Vector3(0, spacing, 0) * i);
            itemPlusButtonSet[i] = tempGO;
            // The button's argument is its row number as text, which Plus or Minus later parses.
            tempGO.SendMessage("SetCommandArgument", i.ToString());

            tempGO = Instantiate(itemMinusButton);
            tempGO.transform.parent = this.transform;
            tempGO.transform.localPosition = itemMinusButton.transform.localPosition - (new Vector3(0, spacing, 0) * i);
            itemMinusButtonSet[i] = tempGO;
            tempGO.SendMessage("SetCommandArgument", i.ToString());
        }

        // hide templates
        itemName.SetActive(false);
        itemStockPrice.SetActive(false);
        itemOwned.SetActive(false);
        itemPlusButton.SetActive(false);
        itemMinusButton.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ShowScreen() {
        // A fresh array drops any counts left from an earlier visit.
        purchaseList = new int[DataModel.shopStock.Count];
        UpdateShopList();
        UpdateTotalPrice();
    }

    private void UpdateShopList() {
        for(int i = 0; i < shopListSize; i++) {
            // Every row is filled, so shopStock needs at least shopListSize + shopOffset items.
            Stock tempS = DataModel.shopStock[i + shopOffset];
            // Shows the stock as it will be after the purchase. For example, with 8 in the shop, 2
            // owned and 3 pending, it shows [5] in the shop and 5 owned.
            int quant = tempS.shopQuantity - purchaseList[i + shopOffset];
            int ownedQ = tempS.playerQuantity + purchaseList[i + shopOffset];

            TextMesh tempTM = itemNameSet[i].GetComponent<TextMesh>();
            tempTM.text = tempS.itemName;

            tempTM = itemStockPriceSet[i].GetComponent<TextMesh>();
            tempTM.text = "$" + tempS.price + " per " + tempS.unit + " [" + quant + "]";

            tempTM = itemOwnedSet[i].GetComponent<TextMesh>();
            tempTM.text = ownedQ + " " + tempS.unit;
            // Red marks an owned figure that includes pending purchases.
            if (purchaseList[i + shopOffset] > 0) {
                tempTM.color = Color.red;
            } else {
                tempTM.color = standardColor;
            }
        }
    }

    private void UpdateTotalPrice() {
        int totalCost = 0;
        for (int i = 0; i < DataModel.shopStock.Count; i++) {
            // For example, 3 pending at a price of 4 plus 2 pending at a price of 10 gives $32.
            totalCost = totalCost + ((purchaseList[i]) * DataModel.shopStock[i].price);
        }
        totalPrice.text = "$" + totalCost;
    }

    public void Plus(string itemNumberString) {
        int itemNumber = int.Parse(itemNumberString);
        // The row number plus the offset gives the stock index; with an offset of 3, row "2"
        // changes item 5.
        purchaseList[itemNumber + shopOffset] += 1;
        // Clamped to 0..shopQuantity, so the basket cannot exceed what the shop holds.
        purchaseList[itemNumber + shopOffset] = Mathf.Clamp(purchaseList[itemNumber + shopOffset], 0, DataModel.shopStock[itemNumber + shopOffset].shopQuantity);
        UpdateShopList();
        UpdateTotalPrice();
    }

    public void Minus(string itemNumberString) {
        int itemNumber = int.Parse(itemNumberString);
        purchaseList[itemNumber + shopOffset] -= 1;
        // Clamping at 0 keeps the count from going negative.
        purchaseList[itemNumber + shopOffset] = Mathf.Clamp(purchaseList[itemNumber + shopOffset], 0, DataModel.shopStock[itemNumber + shopOffset].shopQuantity);
        UpdateShopList();
        UpdateTotalPrice();
    }

    public void ScrollUp() {
        shopOffset -= 1;
        // The upper bound keeps the last page full; with 14 items, the offset stays within 0..4.
        shopOffset = Mathf.Clamp(shopOffset, 0, DataModel.shopStock.Count - shopListSize);
        UpdateShopList();
    }

    public void ScrollDown() {
        shopOffset += 1;
        shopOffset = Mathf.Clamp(shopOffset, 0, DataModel.shopStock.Count - shopListSize);
        UpdateShopList();
    }

    /// <summary>
    /// Each item with a pending count is charged, moved from shop stock to player stock, and then
    /// reset to 0, so a second Buy charges nothing. A basket that costs more than the money buys
    /// nothing.
    /// </summary>
    public void Buy() {
        // The whole basket is totalled first, so the money check covers all items together.
        int cost = 0;
        for (int i = 0; i < DataModel.shopStock.Count; i++) {
            cost += purchaseList[i] * DataModel.shopStock[i].price;
        }
        if (cost > DataModel.money) {
            gameEngine.ShowPopup("Not enough money.");
            return;
        }
        for (int i = 0; i < DataModel.shopStock.Count; i++) {
            if (purchaseList[i] > 0) {
                // Each item is charged separately, and the charges add up to the total checked
                // above.
                cost = (purchaseList[i]) * DataModel.shopStock[i].price;
                DataModel.money -= cost;
                DataModel.shopStock[i].shopQuantity -= purchaseList[i];
                DataModel.shopStock[i].playerQuantity += purchaseList[i];
                purchaseList[i] = 0;
            }
        }
        UpdateShopList();
        UpdateTotalPrice();
    }
}
