using UnityEngine;

/// <summary>
/// The dress form in the room, or with wigHead set the wig head. It shows the finished costume
/// chosen for it through the wardrobe.
/// </summary>
public class DressForm : MonoBehaviour {

	public bool wigHead;
	public SpriteRenderer display;

	void Start() {
		UpdateDressForm();
	}

	void Update() {

	}

	public void UpdateDressForm() {
		string shownID = wigHead ? DataModel.wigheadID : DataModel.dressformID;
		Sprite[] sprites = wigHead ? DataModel.wigSprites : DataModel.dressSprites;

		display.sprite = null;
		foreach (Sprite costumeSprite in sprites) {
			if (costumeSprite.name == shownID) {
				display.sprite = costumeSprite;
			}
		}
	}

	// A click with no panel open chooses a costume from the wardrobe.
	public void Trigger() {
		if (DataModel.gameEngine.currentPanel == 0 && DataModel.buttonModalID == 0) {
			DataModel.gameEngine.gameHUD.ShowWardrobeScreenSelect(gameObject);
		}
	}

	public void WardrobeSelect(string costumeID) {
		if (wigHead) {
			DataModel.wigheadID = costumeID;
		} else {
			DataModel.dressformID = costumeID;
		}
		UpdateDressForm();
		DataModel.SaveGame();
	}
}
