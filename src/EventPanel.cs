/*
 * Shows and edits one event ticket. ShowScreen swaps in the saved copy of the ticket if one
 * exists. Each action (sign-up, cancel confirmation, competition toggle, costume pick) changes
 * currentEvent and then calls UpdateEventPanel, which redraws the texts, writes the ticket back
 * into DataModel.eventTickets and saves the game. pastEvent is set once per ShowScreen and blocks
 * sign-up, competition and costume changes for events dated before DataModel.currentDate. While
 * open, the panel sets buttonModalID to 1 and hides the hot bar; Close reverses both.
 */
using UnityEngine;

public class EventPanel : MonoBehaviour {

	public MainEngine gameEngine;

	public TextMesh textType;
	public TextMesh textDate;
	public TextMesh textPrice;
	public TextMesh textStatus;
	public TextMesh textCostume;
	public TextMesh compTick;
	public GameObject clickMessage;
	public TextMesh signupText;
	public GameObject costume;

	private EventTicket currentEvent;
	private bool pastEvent;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void ShowScreen(EventTicket tempEvent)
	{
		currentEvent = tempEvent;
		// The price passed in is kept across LoadTicket, which may replace currentEvent with the
		// stored ticket, so a stored ticket shows the price just computed by the caller rather
		// than its saved one.
		int cachePrice = currentEvent.price;
		LoadTicket();
		currentEvent.price = cachePrice;

		if(currentEvent.eventDate < DataModel.currentDate)
		{
			pastEvent = true;
		}
		else
		{
			pastEvent = false;
		}

		UpdateEventPanel();

		DataModel.buttonModalID = 1;
		gameEngine.HideHotBar();
	}

	void UpdateEventPanel()
	{
		// update and save
		textPrice.text = "$" + currentEvent.price.ToString();
		string eventname = currentEvent.GetEventName();
		textType.text = eventname;
		textDate.text = currentEvent.eventDate.ToLongDateString();

		// Only statuses 0 and 1 update these texts; any other value leaves the previous texts in
		// place.
		switch(currentEvent.status)
		{
		case 0:
			textStatus.text = "Not attending";
			signupText.text = "Sign Up";
			break;
		case 1:
			textStatus.text = "Attending";
			signupText.text = "Cancel";
			break;
		}

		if(currentEvent.costumeID == string.Empty)
		{
			textCostume.text = "No costume selected";
			clickMessage.SetActive(true);
			costume.SetActive(false);
		}
		else
		{
			// An ID that resolves to no DataCostume is displayed the same way as having no
			// costume.
			DataCostume inspectCostume = DataModel.itemCostumes[currentEvent.costumeID] as DataCostume;
			if(inspectCostume != null)
			{
				textCostume.text = inspectCostume.name;
			
				costume.SetActive(true);
				clickMessage.SetActive(false);
				
				costume.GetComponent<SpriteRenderer>().sprite = GetSpriteByName(currentEvent.costumeID);
			}
			else
			{
				textCostume.text = "No costume selected";
				clickMessage.SetActive(true);
				costume.SetActive(false);
			}

		}

		if(currentEvent.compEntry)
		{
			compTick.text = "X";
		}
		else
		{
			compTick.text = string.Empty;
		}

		SaveTicket();
		DataModel.SaveGame();
	}

	public void Close()
	{
		gameEngine.gameHUD.HideEventScreen();
		DataModel.buttonModalID = 0;
		gameEngine.ShowHotBar();
	}

	public void ButtonSignUp()
	{
		if(!pastEvent)
		{
			switch(currentEvent.status)
			{
			case 0:
				// Equal money is enough: with 50 and a price of 50 the player is left with 0.
				if(DataModel.money >= currentEvent.price)
				{
					DataModel.money -= currentEvent.price;
					DataModel.totalSpend += currentEvent.price;
					currentEvent.status = 1;
					DataModel.gameEngine.AchivementCheck("spend10k");

					DataModel.SaveGame();
				}
				else
				{
					gameEngine.ShowPopup("Not enough money.");
				}
				break;
			case 1:
				gameEngine.ShowConfirmation("Are you sure you wish to cancel attending this event? You will not be refunded the attendance fee.", gameObject);
				break;
			}
		
			UpdateEventPanel();
		}
	}

	public void ConfirmYes()
	{
		// Resets the ticket to not attending and also drops the competition entry and costume,
		// since both require attendance; the fee stays spent.
		currentEvent.compEntry = false;
		currentEvent.costumeID = string.Empty;
		currentEvent.status = 0;
		UpdateEventPanel();
	}

	public void ConfirmNo()
	{
		// no action
	}

	public void CompToggle()
	{
		if(!pastEvent)
		{

			// Turning the entry off is always allowed; turning it on needs attendance and a chosen
			// costume, otherwise the click only redraws.
			if(currentEvent.compEntry)
			{
				currentEvent.compEntry = false;
			}
			else
			{
				if(currentEvent.status == 1)
				{
					if(currentEvent.costumeID != string.Empty)
					{
						currentEvent.compEntry = true;
					}
				}
			}

			UpdateEventPanel();
		}
	}

	public void SelectCostume()
	{
		// Costumes can only be picked for an attended event that has not yet passed.
		if(!pastEvent && currentEvent.status == 1)
		{
			gameEngine.gameHUD.ShowWardrobeScreenSelect(gameObject);
		}
	}

	public void WardrobeSelect(string costumeID)
	{
		currentEvent.costumeID = costumeID;
		UpdateEventPanel();
	}

	Sprite GetSpriteByName(string costumeID)
	{
		Sprite retSprite = null;

		// There is no early exit, so with duplicate names the last matching sprite wins; null is
		// returned if none matches.
		foreach(Sprite costsprite in DataModel.costumeHangarsSprites)
		{
			if(costsprite.name == costumeID)
			{
				retSprite = costsprite;
			}
		}

		return retSprite;
	}

	void LoadTicket()
	{
		// Tickets are keyed by GetEventID, so a ticket built fresh for an event that is already
		// stored is replaced by the stored object.
		if(DataModel.eventTickets.ContainsKey(currentEvent.GetEventID()))
		{
			currentEvent = DataModel.eventTickets[currentEvent.GetEventID()] as EventTicket;
		}
	}

	void SaveTicket()
	{
		DataModel.eventTickets[currentEvent.GetEventID()] = currentEvent;
	}

	void ClearTicket()
	{
		DataModel.eventTickets.Remove(currentEvent.GetEventID());
	}
}
