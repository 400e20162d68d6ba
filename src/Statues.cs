using UnityEngine;

/// <summary>
/// The statue shelf: six slots, filled from the ideas screen.
/// </summary>
public class Statues : MonoBehaviour {

	public SpriteRenderer[] statueSlots;

	void Start() {

	}

	void Update() {

	}

	public void LoadStatues() {
		string[] statueIDs = {DataModel.statue1ID, DataModel.statue2ID, DataModel.statue3ID, DataModel.statue4ID, DataModel.statue5ID, DataModel.statue6ID};

		for (int i = 0; i < statueSlots.Length; i++) {
			statueSlots[i].sprite = null;
			foreach (Sprite statueSprite in DataModel.statueSprites) {
				if (statueSprite.name == statueIDs[i]) {
					statueSlots[i].sprite = statueSprite;
				}
			}
		}
	}

	// A click with no panel open chooses a statue on the ideas screen.
	public void Trigger() {
		if (DataModel.gameEngine.currentPanel == 0 && DataModel.buttonModalID == 0) {
			DataModel.gameEngine.gameHUD.ShowRefScreenSelect(gameObject);
		}
	}

	/// <summary>
	/// The statue goes into the first empty slot. With all six full, the oldest goes.
	/// </summary>
	public void ReferenceSelect(string costumeID) {
		if (DataModel.statue1ID == string.Empty) {
			DataModel.statue1ID = costumeID;
		} else if (DataModel.statue2ID == string.Empty) {
			DataModel.statue2ID = costumeID;
		} else if (DataModel.statue3ID == string.Empty) {
			DataModel.statue3ID = costumeID;
		} else if (DataModel.statue4ID == string.Empty) {
			DataModel.statue4ID = costumeID;
		} else if (DataModel.statue5ID == string.Empty) {
			DataModel.statue5ID = costumeID;
		} else if (DataModel.statue6ID == string.Empty) {
			DataModel.statue6ID = costumeID;
		} else {
			DataModel.statue1ID = DataModel.statue2ID;
			DataModel.statue2ID = DataModel.statue3ID;
			DataModel.statue3ID = DataModel.statue4ID;
			DataModel.statue4ID = DataModel.statue5ID;
			DataModel.statue5ID = DataModel.statue6ID;
			DataModel.statue6ID = costumeID;
		}
		LoadStatues();
		DataModel.SaveGame();
	}
}
