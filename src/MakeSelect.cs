/*
 * Asks how fast to make a costume for one schedule slot and stores 0 for careful, 1 for normal or
 * 2 for rush as that slot's task parameter.
 */
using UnityEngine;

public class MakeSelect : MonoBehaviour
{
	public MainEngine gameEngine;

	private string selectPanel = string.Empty;

	// Used for initialization
	void Start()
	{
	}
	
	// Called once per frame
	void Update()
	{
	
	}

	public void ShowScreen(string panelName)
	{
		this.selectPanel = panelName;

		DataModel.buttonModalID = 1;
		gameEngine.HideHotBar();
	}

	public void ClickCareful()
	{
		this.SetSpeed(0);
	}

	public void ClickNormal()
	{
		this.SetSpeed(1);
	}

	public void ClickRush()
	{
		this.SetSpeed(2);
	}

	private void SetSpeed(int newSpeed)
	{
		// An unrecognised slot name stores nothing, but the panel still closes and modal 0 and the
		// hot bar return.
		switch (this.selectPanel) {
		case "plateDays":
			DataModel.dayTaskParam = newSpeed;
			break;
		case "plateNights":
			DataModel.nightTaskParam = newSpeed;
			break;
		case "plateWeekend":
			DataModel.weekendTaskParam = newSpeed;
			break;
		}

		gameEngine.gameHUD.HideMakeScreen();
		DataModel.buttonModalID = 0;
		gameEngine.ShowHotBar();
	}
}
