/*
 * Shows a grid of contact cards, one per sprite in cardSet, built once from a template card. Each
 * card's index is also the character id into DataModel.friendRep. RaiseCard and LowerCard enlarge
 * and restore one card. DisplayCard either pops up the friendship grade or, in select mode, stores
 * the character as the parameter of the task panel that opened the screen.
 */
using UnityEngine;

public class HUDContacts : MonoBehaviour {
	
	public MainEngine gameEngine;
	public GameObject sampleCard;
	public Sprite[] cardSet;
	private GameObject[] cardObjects;
	public Dialog dialogEngine;
	
	private bool initialised = false;
	private string selectModePanel = string.Empty;
	private bool selectMode = false;
	private int currentCard = -1;
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	/// <summary>
	/// In select mode the chosen id goes to the day, night or weekend task parameter named by the
	/// panel. Any other panel name stores nothing, but the screen is still hidden.
	/// </summary>
	public void DisplayCard(int charID) {
		if(!selectMode) {
			gameEngine.ShowPopup(DataModel.CharName(charID) + "\n\nFriendship Rating: " + RelationshipMap(DataModel.friendRep[charID]), dialogEngine.portraitSet[currentCard]);
		} else {
			switch(selectModePanel) {
				case "plateDays":
					DataModel.dayTaskParam = charID;
					break;
				case "plateNights":
					DataModel.nightTaskParam = charID;
					break;
				case "plateWeekend":
					DataModel.weekendTaskParam = charID;
					break;
			}
			gameEngine.gameHUD.HideContactsScreen();
		}
		
	}
	
	/// <summary>
	/// Maps friendship to a grade by band: 45 gives C, 85 gives A+, and 100 or more gives SS.
	/// Anything below 0 stays N/A.
	/// </summary>
	private string RelationshipMap(float repNumber) {
		string _return = "N/A";
		if(repNumber >= 0f && repNumber < 10f) { _return = "F"; }	
		if(repNumber >= 10f && repNumber < 20f) { _return = "E"; }	
		if(repNumber >= 20f && repNumber < 40f) { _return = "D"; }	
		if(repNumber >= 40f && repNumber < 50f) { _return = "C"; }	
		if(repNumber >= 50f && repNumber < 70f) { _return = "B"; }	
		if(repNumber >= 70f && repNumber < 80f) { _return = "A"; }	
		if(repNumber >= 80f && repNumber < 90f) { _return = "A+"; }	
		if(repNumber >= 90f && repNumber < 100f) { _return = "S"; }	
		if(repNumber >= 100) { _return = "SS"; }	
	
		return _return;
	}
	
	public void ShowScreen() {
		selectMode = false;
		if(!initialised) {
			SpawnCards();
			initialised = true;
		}
		UpdateCards();
	}
	
	/// <summary>
	/// ShowScreen clears selectMode, so it must run before the mode and panel are set.
	/// </summary>
	public void ShowScreenSelect(string panelName) {
		ShowScreen();
		selectMode = true;
		selectModePanel = panelName;
	}
	
	public void HideScreen() {
	
	}
	
	public void RaiseCard(int cardNumber) {
		if(cardNumber != currentCard) {
			currentCard = cardNumber;
			UpdateCards();
		}
	}
	
	/// <summary>
	/// Only the raised card can lower itself, so a late call from another card leaves the current
	/// one raised.
	/// </summary>
	public void LowerCard(int cardNumber) {
		if(cardNumber == currentCard) {
			currentCard = -1;
			UpdateCards();
		}
	}
	
	/// <summary>
	/// Lays clones out in rows of four from the template's position, spaced 3.15 across and 1.75
	/// down. X resets after cards 3 and 7, so card 5 sits in the second column of the second row.
	/// The template is hidden only after cloning, so the clones start active.
	/// </summary>
	private void SpawnCards() {
		float _xo = sampleCard.transform.position.x;
		float _x = sampleCard.transform.position.x;
		float _y = sampleCard.transform.position.y;
		float _z = sampleCard.transform.position.z;
		
		float _xspacing = 3.15f;
		float _yspacing = 1.75f;
		
		cardObjects = new GameObject[cardSet.Length];
		for(int i = 0; i < cardSet.Length; i++) {
			GameObject _newObject = Instantiate(sampleCard, new Vector3(_x, _y, _z), Quaternion.identity) as GameObject;
			_newObject.transform.parent = transform;
			_newObject.SendMessage("SetID", i);
			SpriteRenderer _localSprite = _newObject.GetComponent<SpriteRenderer>();
			_localSprite.sprite = cardSet[i];
			cardObjects[i] = _newObject;
			
			_x = _x + _xspacing;
			if(i == 3 || i == 7) {
				_x = _xo;
				_y = _y - _yspacing;
			}
		}
		
		sampleCard.SetActive(false);
	}
	
	private void UpdateCards() {
		
		for(int i = 0; i < cardSet.Length; i++) {
			if(DataModel.friendRep != null) {
				// A rating above -1 shows the card; -1 or lower hides it.
				if(DataModel.friendRep[i] > -1f) {
					cardObjects[i].SetActive(true);
				} else {
					cardObjects[i].SetActive(false);
				}
			} 
			
			Vector3 _backup = cardObjects[i].transform.localPosition;
			// The raised card grows from 0.24 to 0.4 scale and moves to z -0.1, in front of the
			// others.
			if(i == currentCard) {
				cardObjects[i].transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
				cardObjects[i].transform.localPosition = new Vector3(_backup.x, _backup.y, -0.1f);
			} else {
				cardObjects[i].transform.localScale = new Vector3(0.24f, 0.24f, 0.24f);
				cardObjects[i].transform.localPosition = new Vector3(_backup.x, _backup.y, 0f);
			}
				
			
		}
	}
}
