/*
 * Walks the player through five steps tracked by DataModel.tutorialProgress, where the step shown
 * is progress plus one. While progress is below 5, the panel slides up to y -4.5 and its text
 * refreshes each frame. Every two seconds CheckTutorial tests the current step's condition and
 * advances on success. Finishing step five raises progress to 5 and slides the panel down, after
 * which Update no longer reopens it.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour
{
	public TextMesh tutorialText;

	private float tutorialTimer;
	private bool showing;

	// Used for initialization
	void Start()
	{
	
	}
	
	// Called once per frame
	void Update()
	{		
		if (!this.showing && DataModel.tutorialProgress < 5) {
			this.ShowTutorial();
		}

		if (this.showing) {
			this.tutorialText.text = DataModel.ResolveTextSize(this.TutorialMessage(DataModel.tutorialProgress + 1), 35);
			this.tutorialTimer += Time.deltaTime;

			// The timer resets after each check, so conditions are polled once every two seconds
			// rather than every frame.
			if (this.tutorialTimer > 2f) {
				this.CheckTutorial();
				this.tutorialTimer = 0f;
			}
		}
	}

	private void HideTutorial()
	{
		this.showing = false;

		iTween.MoveTo(
			gameObject,
			iTween.Hash(
				"y", 
				-6f, 
				"time", 
				0.5f, 
				"easetype", 
				iTween.EaseType.linear
			)
		);
	}

	public void ShowTutorial()
	{
		this.showing = true;

		iTween.MoveTo(
			gameObject,
			iTween.Hash(
				"y", 
				-4.5f, 
				"time", 
				0.5f, 
				"easetype", 
				iTween.EaseType.linear
			)
		);
	}

	private void CheckTutorial()
	{
		switch (DataModel.tutorialProgress + 1) {
		case 1:
			if (DataModel.currentCostume != null) {
				this.AdvanceTutorial();
			}
			break;
		case 2:
			// Step 2 waits until money is above 147.
			if (DataModel.money > 147) {
				this.AdvanceTutorial();
			}
			break;
		case 3:
			// Starts true so step 3 cannot pass without a current costume; with one, any missing
			// or short component blocks it, using the same key format as Schedule.
			bool missing = true;

			if (DataModel.currentCostume != null) {
				missing = false;
				DataCostume costume = DataModel.currentCostume.reference;

				for (int i = 0; i < costume.componentCount; i++) {
					string key = costume.componentStock[i] + "-" + costume.componentColor[i];

					PlayerStock pStock = DataModel.playerStock[key] as PlayerStock;
					if (pStock == null) {
						missing = true;
					} else if (pStock.quantity < costume.componentQuantity[i]) {
						missing = true;
					}
				}
			}
		
			if (!missing) {
				this.AdvanceTutorial();
			}
			break;
		case 4:
			// Step 4 passes once the wardrobe holds any costume.
			if (DataModel.costumeWardrobe.Count > 0) {
				this.AdvanceTutorial();
			}
			break;
		case 5:
			if (DataModel.storyState == 2) {
				this.AdvanceTutorial();
				this.HideTutorial();
			}
			break;
		}
	}

	private void AdvanceTutorial()
	{
		DataModel.tutorialProgress++;
		// After the last step the message for 6 is empty, so the text blanks as the panel leaves.
		this.tutorialText.text = DataModel.ResolveTextSize(this.TutorialMessage(DataModel.tutorialProgress + 1), 35);
	}

	private string TutorialMessage(int tutorialID)
	{
		string returnValue = string.Empty;

		switch (tutorialID) {
		case 1:
			returnValue = "1) Select a costume to make from IDEAS.";
			break;
		case 2:
			returnValue = "2) In SCHEDULE plan and run a week to earn money for costume materials.";
			break;
		case 3:
			returnValue = "3) Use SHOPPING to buy all the materials for your costume.";
			break;
		case 4:
			returnValue = "4) SCHEDULE and run weeks until your costume is completed.";
			break;
		case 5:
			returnValue = "5) From CALENDAR sign up for an event and take your new costume. Run weeks until that event happens.";
			break;
		}

		return returnValue;
	}
}
