/*
 * Shows the player's costumes as hanger sprites on a sliding rail, with a 15-row name list beside
 * it. It is used either to pick the main outfit or, in select mode, to hand a chosen costume ID
 * back to another object. ShowScreen builds the text rows once, rebuilds the hangers and the
 * parallel ID and name arrays from DataModel.costumeWardrobe plus the basic outfits, refreshes the
 * list and selects index 0. SelectCostume takes an index string, slides the rail and fills the
 * rank, difficulty and award labels; ButtonSelect then acts on currentID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HUDWardrobe : MonoBehaviour
{
	public MainEngine gameEngine;
	public GameObject wardrobeCamera;
	public GameObject rail;
	public GameObject hangerItem;
	public GameObject hangerText;
	public GameObject selectBox;
	public GameObject selectButton;
	public TextMesh rank;
	public TextMesh award;
	public TextMesh diff;
	public GameObject[] extraModalObjects;

	/// <summary>
	/// Local x distance between neighbouring hangers; SelectCostume reuses it so that sliding the
	/// rail brings hanger n to where hanger 0 started.
	/// </summary>
	private readonly float costumeSpacing = 1.5f;
	/// <summary>
	/// Number of text rows built by Initialize and refreshed by UpdateTextList, whatever the number
	/// of costumes.
	/// </summary>
	private readonly int textSize = 15;
	private bool init;
	/// <summary>
	/// hangerItemSet, hangIDs and hangNames are parallel arrays rebuilt together by
	/// RegenerateWardrobe, so one index names the same costume in all three.
	/// </summary>
	private GameObject[] hangerItemSet;
	private GameObject[] hangerTextSet;

	private string[] hangIDs;
	private string[] hangNames;
	/// <summary>
	/// Stays empty when there is nothing to select, and that empty value is what ButtonSelect
	/// passes on.
	/// </summary>
	private string currentID = String.Empty;
	/// <summary>
	/// Index of the costume shown in the first text row; ScrollUp and ScrollDown keep it between 0
	/// and the last costume index.
	/// </summary>
	private int textOffset;

	private bool selectMode;
	private GameObject selectTarget;
	private int oldModalID;

	void Start()
	{
		// The hanger and text objects serve as templates for Instantiate, so they are hidden and
		// only their clones are shown.
		this.wardrobeCamera.SetActive(false);
		this.hangerItem.SetActive(false);
		this.hangerText.SetActive(false);
	}
	
	void Update()
	{

	}

	public void ShowScreen()
	{
		this.currentID = String.Empty;

		// Text rows are created on the first call only and reused afterwards, while hangers are
		// rebuilt on every call because the wardrobe and the unlocked outfits can change.
		if (!this.init) {
			this.Initialize();
		}

		this.RegenerateWardrobe();
		this.UpdateTextList();
		this.wardrobeCamera.SetActive(true);

		this.selectMode = false;
		this.selectButton.SetActive(true);
		this.selectBox.SetActive(true);

		if (this.hangIDs.Length > 0) {
			this.SelectCostume("0");
		}

		// Must come after Initialize, since it walks hangerTextSet.
		this.SetCurrentModal(0);
	}

	public void ShowScreenSelect(GameObject newTarget)
	{
		this.selectTarget = newTarget;
		this.selectMode = true;
		this.ShowScreen();
		// ShowScreen rebuilds the hangers while selectMode is still true, so the basic outfits are
		// left out, but it then clears the flag; setting it again here makes ButtonSelect hand the
		// choice to selectTarget.
		this.selectMode = true;
		this.selectButton.SetActive(true);
		this.selectBox.SetActive(true);

		if (this.hangIDs.Length > 0) {
			this.SelectCostume("0");
		}

		// The caller's modal ID is saved before switching to 2 so ButtonSelect can restore it.
		this.oldModalID = DataModel.buttonModalID;
		DataModel.buttonModalID = 2;
		this.SetCurrentModal(2);

		gameEngine.HideHotBar();
	}

	public void HideScreen()
	{
		this.selectMode = false;
		this.wardrobeCamera.SetActive(false);
	}

	private void SetCurrentModal(int modalID)
	{
		// Each receiver needs a SetModalID handler, since SendMessage here requires one.
		foreach (GameObject modalObject in this.hangerTextSet) {
			modalObject.SendMessage("SetModalID", modalID);
		}

		this.selectBox.SendMessage("SetModalID", modalID);

		foreach (GameObject modalObject in this.extraModalObjects) {
			modalObject.SendMessage("SetModalID", modalID);
		}
	}

	private void ButtonSelect()
	{
		// In select mode the chosen ID goes to selectTarget and the screen closes; otherwise the
		// costume becomes the main outfit and the screen stays open.
		if (this.selectMode) {

			this.selectTarget.SendMessage("WardrobeSelect", this.currentID, SendMessageOptions.DontRequireReceiver);
			gameEngine.gameHUD.HideWardrobeScreen();

			DataModel.buttonModalID = this.oldModalID;
			// The hot bar comes back only if the screen that opened select mode was at modal 0.
			if (this.oldModalID == 0) {
				gameEngine.ShowHotBar();
			}

		} else {
			gameEngine.SetMainOutfit(this.currentID);
		}
	}

	public void SelectCostume(string costumeID)
	{
		// Rows past the end of the list carry an empty argument, so such calls change nothing.
		if (costumeID == String.Empty) {
			return;
		}

		// The argument is an index into hangIDs, not a costume ID; a non-numeric string makes
		// Int32.Parse throw.
		int iPos = Int32.Parse(costumeID);
		this.currentID = this.hangIDs[iPos];

		// Moves the rail left by index times spacing; for example, index 3 gives x = -4.5, which
		// brings hanger 3 to hanger 0's starting spot over 0.2 seconds.
		iTween.MoveTo(this.rail, iTween.Hash(
			"x", -iPos * this.costumeSpacing, 
			"time", 0.2f,
			"easetype", iTween.EaseType.easeInQuad,
			"islocal", true
		));

		// Any ID that does not resolve to a Costume blanks all three labels.
		Costume costume = DataModel.costumeWardrobe[currentID] as Costume;
		if (costume != null) {

			rank.text = QualityMap(costume.quality);

			string awardText = string.Empty;

			switch (costume.reference.CalculateDifficulty()) {
			case 1:
				diff.text = "Easy";
				break;
			case 2:
				diff.text = "Medium";
				break;
			case 3:
				diff.text = "Hard";
				break;
			}

			// Each tier with a place above zero adds one line, so Con 2 and Expo 1 give
			// "Convention 2nd" then "Expo 1st"; with no placings the label reads None.
			if (costume.compPlaceLocal > 0) {
				awardText = awardText + "Comic Market " + this.AwardLevel(costume.compPlaceLocal) + "\n";
			}

			if (costume.compPlaceCon > 0) {
				awardText = awardText + "Convention " + this.AwardLevel(costume.compPlaceCon) + "\n";
			}

			if (costume.compPlaceExpo > 0) {
				awardText = awardText + "Expo " + this.AwardLevel(costume.compPlaceExpo) + "\n";
			}

			if (costume.compPlaceInt > 0) {
				awardText = awardText + "International " + this.AwardLevel(costume.compPlaceInt) + "\n";
			}

			if (awardText == string.Empty) {
				awardText = "None";
			}

			award.text = awardText;

		} else {
			award.text = string.Empty;
			rank.text = string.Empty;
			diff.text = string.Empty;
		}
	}

	/// <summary>
	/// Places 1 to 3 become ordinals; any other number yields an empty string, leaving only the
	/// tier name.
	/// </summary>
	private string AwardLevel(int number)
	{
		string returnValue = string.Empty;

		switch (number) {
		case 1:
			returnValue = "1st";
			break;
		case 2:
			returnValue = "2nd";
			break;
		case 3:
			returnValue = "3rd";
			break;
		}

		return returnValue;
	}

	private void Initialize()
	{
		this.init = true;
		this.hangerTextSet = new GameObject[this.textSize];

		GameObject textRow;
		// Clones the template as children, each 0.35 units below the previous one; row 4, for
		// example, sits 1.4 below the template.
		for (int i = 0; i < this.textSize; i++) {
			textRow = Instantiate(this.hangerText, Vector3.zero, Quaternion.identity) as GameObject;
			textRow.transform.parent = this.transform;
			textRow.transform.localPosition = hangerText.transform.localPosition - new Vector3(0, i * 0.35f, 0);

			textRow.SetActive(true);
			this.hangerTextSet[i] = textRow;
		}
	}

	private void UpdateTextList()
	{
		TextMesh tm;
		int iPos = 0;

		for (int i = 0; i < this.textSize; i++) {

			tm = this.hangerTextSet[i].GetComponent<TextMesh>();

			// Row i shows costume i + textOffset and stores that index as its argument; with
			// textOffset 3, row 0 shows hangNames[3] and carries "3".
			if (i + this.textOffset < this.hangIDs.Length) {
				tm.text = this.hangNames[i + this.textOffset];
				iPos = i + this.textOffset;
				this.hangerTextSet[i].SendMessage("SetCommandArgument", iPos.ToString());

			} else {
				tm.text = string.Empty;
				this.hangerTextSet[i].SendMessage("SetCommandArgument", string.Empty);
			}
		}
	}

	public void ScrollUp()
	{
		this.textOffset--;
		if (this.textOffset < 0) {
			this.textOffset = 0;
		}

		this.UpdateTextList();
	}

	public void ScrollDown()
	{
		this.textOffset++;
		// Stops at the last hanger index so at least one name stays listed; with no hangers,
		// Mathf.Max keeps the offset at 0.
		if (this.textOffset >= this.hangerItemSet.Length - 1) {
			this.textOffset = Mathf.Max(this.hangerItemSet.Length - 1, 0);
		}

		this.UpdateTextList();
	}

	private void RegenerateWardrobe()
	{
		// The rail returns to its origin before new hangers spawn, so their positions, taken from
		// the template, line up with a rail at x 0.
		this.rail.transform.localPosition = new Vector3(0, 0, 0);

		if (this.hangerItemSet != null && this.hangerItemSet.Length > 0) {
			for (int k = 0; k < this.hangerItemSet.Length; k++) {
				Destroy(this.hangerItemSet[k].gameObject);
			}
		}

		// Outside select mode there is one extra slot for Basic01 and one for each unlocked outfit
		// upgrade; in select mode only wardrobe costumes appear.
		int costumeCount = DataModel.costumeWardrobe.Keys.Count;
		if (!this.selectMode) {
			costumeCount++;

			if (gameEngine.UpgradeUnlocked("outfit2")) {
				costumeCount++;
			}

			if (gameEngine.UpgradeUnlocked("outfit3")) {
				costumeCount++;
			}
		}
		this.hangerItemSet = new GameObject[costumeCount];
		this.hangIDs = new string[costumeCount];
		this.hangNames = new string[costumeCount];

		GameObject hanger;
		SpriteRenderer sr;

		int iPos = 0;
		List<string> keyList = DataModel.costumeWardrobe.Keys.Cast<string>().ToList();
		foreach (string key in keyList) {

			Costume temp = DataModel.costumeWardrobe[key] as Costume;
			// Each hanger sits costumeSpacing further right and uses its index as sortingOrder, so
			// later hangers draw above earlier ones.
			hanger = Instantiate(this.hangerItem, this.hangerItem.transform.position + new Vector3(iPos * this.costumeSpacing, 0, 0), Quaternion.identity) as GameObject;
			hanger.transform.parent = this.rail.transform;

			hanger.SetActive(true);
			sr = hanger.GetComponent<SpriteRenderer>();
			sr.sprite = this.GetSpriteByName(temp.reference.id);
			sr.sortingOrder = iPos;

			this.hangerItemSet[iPos] = hanger;
			this.hangIDs[iPos] = temp.reference.id;
			this.hangNames[iPos] = temp.reference.name;

			iPos++;
		}

		// Basic01 takes the next index and each unlocked upgrade the one after, so outfit3 sits
		// right after Basic01 when outfit2 is locked.
		if (!this.selectMode) {
			hanger = Instantiate(this.hangerItem, this.hangerItem.transform.position + new Vector3(iPos * this.costumeSpacing, 0, 0), Quaternion.identity) as GameObject;
			hanger.transform.parent = this.rail.transform;

			hanger.SetActive(true);
			sr = hanger.GetComponent<SpriteRenderer>();
			sr.sprite = DataModel.basicHangarSprites[0];
			sr.sortingOrder = iPos;

			this.hangerItemSet[iPos] = hanger;
			this.hangIDs[iPos] = "Basic01";
			this.hangNames[iPos] = "Basic Outfit";

			if (gameEngine.UpgradeUnlocked("outfit2")) {
				iPos++;
				hanger = Instantiate(this.hangerItem, this.hangerItem.transform.position + new Vector3(iPos * this.costumeSpacing, 0, 0), Quaternion.identity) as GameObject;
				hanger.transform.parent = this.rail.transform;

				hanger.SetActive(true);
				sr = hanger.GetComponent<SpriteRenderer>();
				sr.sprite = DataModel.basicHangarSprites[1];
				sr.sortingOrder = iPos;

				this.hangerItemSet[iPos] = hanger;
				this.hangIDs[iPos] = "basic02";
				this.hangNames[iPos] = "Dress Outfit";
			}

			if (gameEngine.UpgradeUnlocked("outfit3")) {
				iPos++;
				hanger = Instantiate(this.hangerItem, this.hangerItem.transform.position + new Vector3(iPos * this.costumeSpacing, 0, 0), Quaternion.identity) as GameObject;
				hanger.transform.parent = this.rail.transform;

				hanger.SetActive(true);
				sr = hanger.GetComponent<SpriteRenderer>();
				sr.sprite = DataModel.basicHangarSprites[2];
				sr.sortingOrder = iPos;

				this.hangerItemSet[iPos] = hanger;
				this.hangIDs[iPos] = "basic03";
				this.hangNames[iPos] = "Lolita Outfit";
			}
		}
	}

	/// <summary>
	/// Returns the last sprite whose name equals the ID, or null when none match.
	/// </summary>
	private Sprite GetSpriteByName(string costumeID)
	{
		Sprite hangerSprite = null;

		foreach (Sprite sprite in DataModel.costumeHangarsSprites) {
			if (sprite.name == costumeID) {
				hangerSprite = sprite;
			}
		}

		return hangerSprite;
	}

	/// <summary>
	/// Uses non-overlapping half-open ranges, so 0.45 gives C and 1.2 gives SS; negative values
	/// stay N/A.
	/// </summary>
	private string QualityMap(float repNumber)
	{
		string returnValue = "N/A";

		if (repNumber >= 0f && repNumber < 0.1f) {
			returnValue = "F";
		}

		if (repNumber >= 0.1f && repNumber < 0.2f) {
			returnValue = "E";
		}

		if (repNumber >= 0.2f && repNumber < 0.4f) {
			returnValue = "D";
		}

		if (repNumber >= 0.4f && repNumber < 0.5f) {
			returnValue = "C";
		}

		if (repNumber >= 0.5f && repNumber < 0.7f) {
			returnValue = "B";
		}

		if (repNumber >= 0.7f && repNumber < 0.8f) {
			returnValue = "A";
		}

		if (repNumber >= 0.8f && repNumber < 0.9f) {
			returnValue = "A+";
		}

		if (repNumber >= 0.9f && repNumber < 1f) {
			returnValue = "S";
		}

		if (repNumber >= 1f) {
			returnValue = "SS";
		}

		return returnValue;
	}
}
