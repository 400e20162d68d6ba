/*
 * Lets the player pick a job for one schedule slot. Titles unlock as DataModel.workEthic passes
 * 25, 50 and 75. A click on an unlocked job stores its number, 1 to 4, as that slot's task
 * parameter, then closes the panel and restores modal 0 and the hot bar.
 */
using System;
using UnityEngine;

public class JobSelect : MonoBehaviour
{
	public MainEngine gameEngine;
	public TextMesh[] jobTitles;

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
		// The slot name decides which task parameter ClickJob writes.
		this.selectPanel = panelName;

		UpdateTitles();

		DataModel.buttonModalID = 2;
		gameEngine.HideHotBar();
	}

	private void UpdateTitles()
	{
		this.jobTitles[0].text = "Fast Food";
		this.jobTitles[1].text = "Locked";
		this.jobTitles[2].text = "Locked";
		this.jobTitles[3].text = "Locked";

		if (DataModel.workEthic > 25) {
			this.jobTitles[1].text = "Hairdressing";
		}
		if (DataModel.workEthic > 50) {
			this.jobTitles[2].text = "Secretary";
		}
		if (DataModel.workEthic > 75) {
			this.jobTitles[3].text = "Game Tester";
		}
	}

	public void ClickJob(string jobText)
	{
		int jobID = Int32.Parse(jobText);
		bool allow = false;

		// These thresholds repeat those in UpdateTitles, so a job shown as Locked cannot be
		// chosen; workEthic 50 allows only jobs 1 and 2, since job 3 needs more than 50.
		switch (jobID) {
		case 1:
			allow = true;
			break;
		case 2:
			if (DataModel.workEthic > 25) {
				allow = true;
			}
			break;
		case 3:
			if (DataModel.workEthic > 50) {
				allow = true;
			}
			break;
		case 4:
			if (DataModel.workEthic > 75) {
				allow = true;
			}
			break;
		}

		// A locked job leaves the panel open, while an unknown slot name still closes it without
		// storing anything.
		if (allow) {
			switch (this.selectPanel) {
			case "plateDays":
				DataModel.dayTaskParam = jobID;
				break;
			case "plateNights":
				DataModel.nightTaskParam = jobID;
				break;
			case "plateWeekend":
				DataModel.weekendTaskParam = jobID;
				break;
			}

			gameEngine.gameHUD.HideJobScreen();
			DataModel.buttonModalID = 0;
			gameEngine.ShowHotBar();
		}

	}
}
