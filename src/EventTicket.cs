using System;

/// <summary>
/// An event on the calendar. Status 0 is not attending and 1 attending; type is the event type
/// that HUDCalendar.EventType gives.
/// </summary>
[Serializable]
public class EventTicket {

	public DateTime eventDate;
	public int type;
	public int price;
	public int status;
	public string costumeID = string.Empty;
	public bool compEntry;

	public EventTicket(DateTime eventDate, int type, int price) {
		this.eventDate = eventDate;
		this.type = type;
		this.price = price;
	}

	public string GetEventName() {
		string eventName = string.Empty;
		switch (type) {
			case 0:
				eventName = "X-Mas Party";
				break;
			case 1:
				eventName = "Comic Market";
				break;
			case 2:
				eventName = "Convention";
				break;
			case 3:
				eventName = "Expo";
				break;
			case 4:
				eventName = "International Cosplay";
				break;
		}
		return eventName;
	}

	// The key of eventTickets: year, month and day with no zero padding, as every reader builds it.
	public string GetEventID() {
		return eventDate.Year + "-" + eventDate.Month + "-" + eventDate.Day;
	}
}
