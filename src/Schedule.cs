/*
 * Plans one week as three slots (days, nights and weekend), each given an activity by drag and
 * drop; make and work also open a panel that fills the slot's parameter. ShowScreen clears all
 * slots to -1 and lets a confirmed event five days ahead claim the weekend. It also works out from
 * energy and costume materials whether making and working are blocked, showing the matching
 * warning boxes. RunWeek starts the week only when all three slots have an activity.
 */
using System;
using UnityEngine;

public class Schedule : MonoBehaviour
{
	public MainEngine gameEngine;
	public TextMesh days;
	public TextMesh nights;
	public TextMesh weekend;
	public GameObject problemBox1;
	public GameObject problemBox2;
	public GameObject problemBox3;
	public GameObject problemBox4;

	private bool weekendLocked;
	private bool costumeLocked;
	private bool workLocked;

	void Start()
	{
	}
	
	void Update()
	{
	}

	public void ShowScreen()
	{
		DataModel.dayTask = -1;
		DataModel.dayTaskParam = -1;
		this.days.text = "Days";

		DataModel.nightTask = -1;
		DataModel.nightTaskParam = -1;
		this.nights.text = "Nights";

		DataModel.weekendTask = -1;
		DataModel.weekendTaskParam = -1;
		this.weekend.text = "Weekend";

		this.weekendLocked = false;

		this.CheckEvent();

		this.problemBox1.SetActive(false);
		this.problemBox2.SetActive(false);
		this.problemBox3.SetActive(false);
		this.problemBox4.SetActive(false);

		this.costumeLocked = false;
		this.workLocked = false;

		// Low energy blocks both making and working; otherwise making is blocked when there is no
		// current costume or any component is short.
		if (DataModel.energy < 10) {
			this.problemBox3.SetActive(true);
			this.problemBox4.SetActive(true);
			this.costumeLocked = true;
			this.workLocked = true;

		} else if (DataModel.currentCostume == null) {
			this.problemBox1.SetActive(true);
			this.costumeLocked = true;
		} else {
			bool missing = false;
			DataCostume costume = DataModel.currentCostume.reference;
			for (int i = 0; i < costume.componentCount; i++) {
				// Stock is keyed by stock ID and colour joined with a dash; an entry that is
				// absent or holds less than the needed quantity counts as missing.
				string key = costume.componentStock[i] + "-" + costume.componentColor[i];

				PlayerStock pStock = DataModel.playerStock[key] as PlayerStock;
				if (pStock == null) {
					missing = true;
					Debug.Log("Missing " + key);
				} else if (pStock.quantity < costume.componentQuantity[i]) {
					missing = true;
					Debug.Log("Missing " + key);
				}
			}
		
			if (missing) {
				this.problemBox2.SetActive(true);
				this.costumeLocked = true;
			}
		}
	}

	private void CheckEvent()
	{
		DateTime dateCheck = DataModel.currentDate.AddDays(5);
		// The key uses year, month and day without zero padding, so it matches only tickets stored
		// in that same format.
		string dateKey = dateCheck.Year.ToString() + "-" + dateCheck.Month.ToString() + "-" + dateCheck.Day.ToString();
		
		if (DataModel.eventTickets.ContainsKey(dateKey)) {
			EventTicket eventCheck = DataModel.eventTickets[dateKey] as EventTicket;
			// Only status 1 locks the weekend, setting the convention task with the event's type as
			// the parameter.
			if (eventCheck.status == 1) {			
				this.weekendLocked = true;
				this.weekend.text = "Weekend\n[" + eventCheck.GetEventName() + "]";
				DataModel.weekendTask = (int)DataModel.Activity.convention;
				DataModel.weekendTaskParam = eventCheck.type;
			}
		}
	}

	private void DragDrop(string command)
	{
		int newValue = -1;
		// The command has the form activity/slot, so sections[1] must exist for every activity.
		string[] sections = command.Split('/');

		switch (sections[0]) {
			case "MakeCostume":
				newValue = (int)DataModel.Activity.make;
				// A blocked activity returns before the slot is touched, so the slot's earlier
				// choice remains.
				if (this.costumeLocked) {
					return;
				}
				this.gameEngine.gameHUD.ShowMakeScreen(sections[1]);
				break;
			case "Work":
				newValue = (int)DataModel.Activity.work;
				if (this.workLocked) {
					return;
				}
				this.gameEngine.gameHUD.ShowJobScreen(sections[1]);
				break;
			case "Relax":
				newValue = (int)DataModel.Activity.relax;
				break;
			case "Research":
				newValue = (int)DataModel.Activity.research;
				break;
			case "Social Media":
				newValue = (int)DataModel.Activity.socialmedia;
			break;
			case "Friends":
				newValue = (int)DataModel.Activity.friends;
				this.gameEngine.gameHUD.ShowContactsScreenSelect(sections[1]);
				break;
		}

		// An activity not listed leaves newValue at -1, which clears the slot; a locked weekend
		// keeps the event's convention task.
		switch (sections[1]) {
		case "plateDays":
			DataModel.dayTask = newValue;
			this.days.text = "Days\n[" + DataModel.ActivityName(newValue) + "]";
			break;
		case "plateNights":
			DataModel.nightTask = newValue;
			this.nights.text = "Nights\n[" + DataModel.ActivityName(newValue) + "]";
			break;
		case "plateWeekend":
			if (!this.weekendLocked) {
				DataModel.weekendTask = newValue;
				this.weekend.text = "Weekend\n[" + DataModel.ActivityName(newValue) + "]";
			}
			break;
		}
	}

	public void RunWeek()
	{
		// Only the task IDs are checked, so parameters may still be -1.
		if (DataModel.dayTask != -1 && DataModel.nightTask != -1 && DataModel.weekendTask != -1) {
			gameEngine.ToggleBar("10");
		} else {
			gameEngine.ShowPopup("Week not fully scheduled");
		}
	}
}
