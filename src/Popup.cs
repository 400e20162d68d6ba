/*
 * Shows queued messages one at a time in a panel that slides up to y 0, each with an optional
 * portrait. DataModel.popupQueue and popupQueueSprite are parallel lists consumed from the front
 * together, and a null sprite means no portrait. While the panel shows, game time stops through
 * timeModifier, modal ID 5 applies and the hot bar is hidden. ClosePopup moves to the next
 * message, or, once the queue is empty, restores all three and slides the panel to y -13.
 */
using System;
using UnityEngine;

public class Popup : MonoBehaviour
{
	public GameObject portraitPlate;
	public SpriteRenderer portraitImage;
	public GameObject textObject;
	public TextMesh textObjectText;

	private bool previousHotbarShow;
	private bool showing;
	private int previousModalID = -1;

	// Use this for initialization
	void Start()
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}

	public void ShowPopup() {
		
		// A call while already showing does nothing; the new message waits in the queue until
		// ClosePopup reaches it.
		if (!this.showing)
		{
			this.showing = true;
			DataModel.popupShowing = true;
			DataModel.timeModifier = 0f;

			this.ProcessQueue();

			iTween.MoveTo(
				gameObject, 
				iTween.Hash(
					"y", 
					0f, 
					"time", 
					0.5f, 
					"easetype", 
					iTween.EaseType.linear
				)
			);

			// The modal ID and hot bar state are saved before being changed so ClosePopup can put
			// them back.
			this.previousModalID = DataModel.buttonModalID;
			DataModel.buttonModalID = 5;

			this.previousHotbarShow = DataModel.hotbarShowing;

			if (DataModel.hotbarShowing) {
				DataModel.gameEngine.HideHotBar();
			}
		}
	}

	private void ProcessQueue() {
				
		// Both lists must hold at least one entry here, or indexing 0 throws.
		string holding = DataModel.popupQueue[0];
		this.SetText(holding);
		DataModel.popupQueue.RemoveAt(0);

		if (DataModel.popupQueueSprite[0] == null) {
			this.HideImage();
			
		} else {
			Sprite popupImage = DataModel.popupQueueSprite[0];
			this.ShowImage(popupImage);
		}

		DataModel.popupQueueSprite.RemoveAt(0);
	}

	private void ShowImage(Sprite popupImage) {
		
		// With a portrait the text starts at x -2.8 to leave room for the plate; without one it
		// moves to -4.8.
		this.textObject.transform.localPosition = new Vector3(-2.8f, 1.75f, 0);
		this.portraitPlate.SetActive(true);
		this.portraitImage.sprite = popupImage;
		this.portraitImage.enabled = true;
	}

	private void HideImage() {
		
		this.textObject.transform.localPosition = new Vector3(-4.8f, 1.75f, 0);
		this.portraitPlate.SetActive(false);
		this.portraitImage.enabled = false;
	}

	private void SetText(string newText)
	{
		this.textObjectText.gameObject.SendMessage("SetRevealText", newText);
	}

	public void ClosePopup()
	{
		if (DataModel.popupQueue.Count == 0)
		{
			DataModel.timeModifier = 1f;

			iTween.MoveTo(
				gameObject, 
				iTween.Hash(
					"y", 
					-13f, 
					"time", 
					0.5f, 
					"easetype", 
					iTween.EaseType.linear
				)
			);
			this.showing = false;
			DataModel.popupShowing = false;
			DataModel.buttonModalID = this.previousModalID;

			if (this.previousHotbarShow) {
				DataModel.gameEngine.ShowHotBar();
			}

		} else {
			this.ProcessQueue();
		}
	}
}
