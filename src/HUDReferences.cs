/*
 * Shows the list of unlocked costume references and, for the chosen one, its material icons,
 * description, statue sprite and skill levels. Init builds pooled text rows and stock icons once.
 * ShowScreen refreshes the list through UpdateRefList, which fills the rows from
 * DataModel.itemCostumes and then calls ClickRef for the first entry shown, and ClickRef rebuilds
 * the right-hand panel. Rows are wired through SendMessage so that clicking one calls ClickRef
 * with its costume ID. In select mode, MakeCostume hands the selected ID to a target object;
 * otherwise it starts or abandons DataModel.currentCostume.
 */
using UnityEngine;
using System.Collections;

public class HUDReferences : MonoBehaviour {

    public MainEngine gameEngine;

    /// <summary>
    /// Guards Init, so the row and icon pools are built only on the first ShowScreen.
    /// </summary>
    bool initialised;

    public GameObject refItem;
    public GameObject stockItemTemplate;
    /// <summary>
    /// Pool of 20 text rows; UpdateRefList never shows more than 20 at once.
    /// </summary>
    GameObject[] refItemSet;
    public GameObject[] refStockIconSet;

    /// <summary>
    /// The vertical gap between reference rows, then the column and row steps of the stock icon
    /// grid.
    /// </summary>
    float textSpacing = 0.28f;
    float horizSpace = 1.0f;
    float vertSpacing = -1.0f;
    public TextMesh descriptionText;
    public SpriteRenderer statueSlot;
    public TextMesh skillText;

    public TextMesh buttonText;

    /// <summary>
    /// The reference last shown by ClickRef; MakeCostume acts on it.
    /// </summary>
    DataCostume currentRef;
    /// <summary>
    /// The number of itemCostumes entries skipped from the start, locked ones included.
    /// </summary>
    int offset;
    /// <summary>
    /// When true, MakeCostume passes the selection to selectTarget instead of starting a costume.
    /// </summary>
    bool selectMode;
    GameObject selectTarget;

	// Use this for initialization
	void Start () {
        descriptionText.text = string.Empty;
        statueSlot.sprite = null;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    // GENERAL----------------------------------------------------
    public void ShowScreen() {
        if (initialised == false) {
            Init();
        }

        UpdateRefList();
        selectMode = false;
        if (DataModel.currentCostume == null) {
            buttonText.text = "Make This Costume";
        } else {
            buttonText.text = "Abandon Current Costume";
        }
    }

    public void ShowScreenSelect(GameObject newTarget) {
        selectTarget = newTarget;
        selectMode = true;
        ShowScreen();
        // Set again because ShowScreen sets selectMode to false.
        selectMode = true;
        buttonText.text = "Select This Costume";
    }

    public void HideScreen() {
        
    }

    private void Init() {

        gameEngine.UnlockCostume("sailor");

        refItemSet = new GameObject[20];
        
        // generate ref list
        GameObject tempGO;
        for(int i = 0; i < 20; i++) {
            tempGO = Instantiate(refItem);
            tempGO.transform.parent = this.transform;
            // Row i sits i*0.28 below the template; for example, row 3 is 0.84 lower.
            tempGO.transform.localPosition = refItem.transform.localPosition - ((new Vector3(0, textSpacing, 0)) * i);
            refItemSet[i] = tempGO;
        }
        // The template is hidden so that only its clones show.
        refItem.SetActive(false);

        // generate stock list
        int horizOffset = 0;
        int verticOffset = 0;
        refStockIconSet = new GameObject[15];
        // The icons fill rows of five: icon i goes to column i%5 and row i/5. Icon 7 therefore
        // sits at (2.0, -1.0) from the template.
        for (int i = 0; i < 15; i++) {
            tempGO = Instantiate(stockItemTemplate);
            tempGO.transform.parent = this.transform;
            tempGO.transform.localPosition = stockItemTemplate.transform.localPosition + new Vector3(horizSpace*horizOffset, vertSpacing*verticOffset, 0);
            refStockIconSet[i] = tempGO;
            tempGO.SetActive(false);
            horizOffset++;
            if (horizOffset > 4) {
                horizOffset = 0;
                verticOffset++;
            }
        }
        stockItemTemplate.SetActive(false);

        initialised = true;
    }

    // LEFT HAND SIDE--------------------------------------------
    public void ScrollUp() {
        offset -= 1;
        if (offset < 0) {
            offset = 0;
        }
        UpdateRefList();
        Debug.Log("Scroll Up " + offset.ToString());
    }

    public void ScrollDown() {
        offset += 1;
        UpdateRefList();
        Debug.Log("Scroll Down " + offset.ToString());
    }

    private void UpdateRefList() {

        // Every row is hidden first, so rows left from a longer earlier list do not stay visible.
        for (int i = 0; i < 20; i++) {
            refItemSet[i].SetActive(false);
        }

        int skipper = 0;
        int displayCount = 0;
        string firstCostume = string.Empty;
        foreach(DictionaryEntry de in DataModel.itemCostumes) {
            DataCostume tempCostume = de.Value as DataCostume;
            // skipper counts every entry, locked or not, so offset is measured in dictionary
            // entries. For example, an offset of 2 skips the first two entries even if one of them
            // is locked.
            if (tempCostume.unlocked == true && skipper >= offset && displayCount < 20) {
                refItemSet[displayCount].SetActive(true);
                TextMesh tempTM = refItemSet[displayCount].GetComponent<TextMesh>();
                tempTM.text = tempCostume.name;
                // Wires the row so that clicking it calls ClickRef on this object with the costume
                // ID.
                refItemSet[displayCount].SendMessage("SetCommand", "ClickRef");
                refItemSet[displayCount].SendMessage("SetCommandArgument", tempCostume.id);
                refItemSet[displayCount].SendMessage("SetCommandTarget", this.gameObject);
                if (firstCostume == string.Empty) {
                    firstCostume = tempCostume.id;
                }
                displayCount += 1;
            }
            skipper++;
            
        }

        // Scrolled past the last unlocked pattern: the offset steps back until one shows.
        if (firstCostume == string.Empty && offset > 0) {
            // The recursion stops once an unlocked entry shows or offset reaches 0.
            offset -= 1;
            UpdateRefList();
            return;
        }

        // The first row shown becomes the selected reference.
        ClickRef(firstCostume);
    }
    // RIGHT HAND SIDE------------------------------------------
    public void ClickRef(string refItemString) {

        currentRef = DataModel.itemCostumes[refItemString] as DataCostume;

        // clear stock list
        for(int i = 0; i < refStockIconSet.Length; i++) {
            refStockIconSet[i].SetActive(false);
        }

        // add new stock
        for (int i = 0; i < currentRef.componentCount; i++) {
            // Icons map one to one onto components, so componentCount must not exceed the 15
            // pooled icons.
            refStockIconSet[i].SetActive(true);

            // set quantity
            int tempQ = currentRef.componentQuantity[i];
            refStockIconSet[i].SendMessage("SetQuantity", tempQ);

            // set color
            if (currentRef.componentColor[i] == "-") {
                refStockIconSet[i].SendMessage("HideColor");
            } else {
                DataColor tempC = DataModel.itemColors[currentRef.componentColor[i]] as DataColor;
                refStockIconSet[i].SendMessage("ShowColor");
                refStockIconSet[i].SendMessage("SetColor", tempC.colorData);
            }

            // set stock
            
            DataStock tempDS = DataModel.itemStock[currentRef.componentStock[i]] as DataStock;
            if (tempDS == null) {
                Debug.Log("DEBUG: broken stock icon " + currentRef.componentStock[i]);
            }
            refStockIconSet[i].SendMessage("SetName", tempDS.name);
            refStockIconSet[i].SendMessage("SetIconByID", tempDS.id);
        }

        // set description
        descriptionText.text = ResolveTextSize(currentRef.description, 40);

        // set sprite
        statueSlot.sprite = GetSpriteByName(refItemString);

        // set skills
        string skillString = string.Empty;
        // Only skills above level 0 are listed, one per line. For example, a level 2 skill reads
        // "Name [Moderate]".
        for(int i = 0; i < DataModel.skillCount; i++) {
            if (currentRef.skillLevels[i] > 0) {
                skillString += DataModel.SkillName(i) + " [" + DifficultyMap(currentRef.skillLevels[i]) + "]\n";
            }
        }
        skillText.text = skillString;
    }

    /// <summary>
    /// Levels outside 1 to 3 give an empty string, which leaves the brackets empty.
    /// </summary>
    private string DifficultyMap(int difficultyLevel) {
        string outString = string.Empty;
        switch (difficultyLevel) {
            case (1): {
                outString = "Easy";
                break;
            }
            case (2): {
                outString = "Moderate";
                break;
            }
            case (3): {
                outString = "Hard";
                break;
            }
        }
        return outString;
    }

    private Sprite GetSpriteByName(string costumeID) {
        Sprite outSprite = null;
        // Scans every sprite, so if several share the ID the last one wins. If none matches, the
        // result is null, which clears the slot.
        foreach(Sprite item in DataModel.statueSprites) {
            if(item.name == costumeID) {
                outSprite = item;
            }
        }
        return outSprite;
    }

    public void MakeCostume() {
        if (selectMode) {
            // DontRequireReceiver lets the message go to a target that has no ReferenceSelect
            // handler without an error being raised.
            selectTarget.SendMessage("ReferenceSelect", currentRef.id, SendMessageOptions.DontRequireReceiver);
            gameEngine.gameHUD.HideRefScreen();
        } else {
            if (DataModel.currentCostume == null) {
                if (currentRef != null) {
                    Costume tempC = new Costume();
                    tempC.reference = currentRef;
                    DataModel.currentCostume = tempC;
                    DataModel.SaveGame();
                    gameEngine.ShowPopup("Now Making " + tempC.reference.name);
                } else {
                    gameEngine.ShowPopup("No costume selected");
                }
            } else {
                // Clearing the costume is left to ConfirmYes. The button text changes before any
                // answer is given.
                gameEngine.ShowConfirmation("Are you sure you wish to abandon your current costume? All progress will be lost.", this.gameObject);
                buttonText.text = "Make This Costume";
            }
        }
    }

    public void ConfirmYes() {
        DataModel.currentCostume = null;
        DataModel.SaveGame();
    }

    public void ConfirmNo() {

    }

    /// <summary>
    /// Greedily wraps words at lineLength. For "a bb ccc" with a length of 5: " a" then " a bb"
    /// (length 5, still fits), then " a bb ccc" (length 9) breaks, giving " a bb\nccc".
    /// </summary>
    private string ResolveTextSize(string input, int lineLength) {
        string[] strSet = input.Split(" "[0]);
        string outString = string.Empty;
        string temp = string.Empty;
        foreach (string item in strSet) {
            string test = temp + " " + item;
            if (test.Length > lineLength) {
                outString += temp + "\n";
                temp = item;
            } else {
                temp = test;
            }
        }
        outString += temp;
        // Drops the leading space that the first join adds, so the example above returns "a
        // bb\nccc".
        return outString.Substring(1, outString.Length - 1);
    }
}
