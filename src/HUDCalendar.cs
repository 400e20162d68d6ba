/*
 * Draws a Monday-first month grid with one marked event per month and a marker on today. Start
 * clones the label and cell templates once into 7 weekday labels and 42 cells (6 rows of 7), then
 * hides the templates. UpdateMonth fills and shows the cells for the month currentMonthOffset
 * months after DataModel.startDate, then calls ShowEvent, which places the event plate relative to
 * that month's last Saturday. EventType and EventPrice turn a month into an event type and a
 * VIP-adjusted price, and ClickEvent packs date, type and price into a new EventTicket for the
 * game engine. ShowScreen sets the offset from the current date; Left and Right step it by one
 * month.
 */
using UnityEngine;

public class HUDCalendar : MonoBehaviour {

	public MainEngine gameEngine;

	public TextMesh titleMessage;
	
	public GameObject dateLabel;

	public GameObject dayPlate;
	public GameObject dayText;

	public GameObject eventPlate;
	public TextMesh eventText;
	
	public GameObject todayPlate;

	/// <summary>
	/// Cell arrays in row-major order: cell index = row * 7 + column, filled in Start.
	/// </summary>
	GameObject[] dayPlateSet;
	GameObject[] dayTextSet;

	/// <summary>
	/// Number of months after DataModel.startDate being shown; Left keeps it at zero or above.
	/// </summary>
	int currentMonthOffset;
	/// <summary>
	/// Grid column of the month's first day, 0 for Monday to 6 for Sunday; set by UpdateMonth and
	/// read by ShowEvent.
	/// </summary>
	int currentDayOffset;

	System.DateTime currentMonth;

	// Use this for initialization
	void Start () 
	{
		for(int x = 0; x < 7; x++)
		{
			GameObject dateTemp = Instantiate(dateLabel, Vector3.zero, Quaternion.identity) as GameObject;
			dateTemp.transform.parent = transform;
			// Labels sit 1.6 units apart, the same column spacing as the day cells below them.
			dateTemp.transform.localPosition = dateLabel.transform.localPosition + (new Vector3(x * 1.6f, 0f, 0f));

			TextMesh textTemp = dateTemp.GetComponent<TextMesh>();
			switch(x)
			{
			case 0:
				textTemp.text = "Monday";
				break;

			case 1:
				textTemp.text = "Tuesday";
				break;

			case 2:
				textTemp.text = "Wednesday";
				break;

			case 3:
				textTemp.text = "Thursday";
				break;

			case 4:
				textTemp.text = "Friday";
				break;

			case 5:
				textTemp.text = "Saturday";
				break;
				
			case 6:
				textTemp.text = "Sunday";
				break;
			}

		}

		dateLabel.SetActive(false);

		dayPlateSet = new GameObject[42];
		dayTextSet = new GameObject[42];
		int currentIndex = 0;
		for(int y = 0; y < 6; y++)
		{
			for(int x = 0; x < 7; x++)
			{
				GameObject dayTemp = Instantiate(dayPlate, Vector3.zero, Quaternion.identity) as GameObject;
				dayTemp.transform.parent = transform;
				// Columns step 1.6 units right and rows 1 unit down, with the template positions
				// marking cell (0,0).
				dayTemp.transform.localPosition = dayPlate.transform.localPosition + (new Vector3(x * 1.6f, y * -1f, 0f));
				
				dayPlateSet[currentIndex] = dayTemp;

				GameObject dTextTemp = Instantiate(dayText, Vector3.zero, Quaternion.identity) as GameObject;
				dTextTemp.transform.parent = transform;
				dTextTemp.transform.localPosition = dayText.transform.localPosition + (new Vector3(x * 1.6f, y * -1f, 0f));
				
				TextMesh textTemp = dTextTemp.GetComponent<TextMesh>();
				textTemp.text = string.Empty;

				dayTextSet[currentIndex] = dTextTemp;

				currentIndex++;
			}
		}

		dayPlate.SetActive(false);
		dayText.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void UpdateMonth()
	{
		System.DateTime dateTemp = DataModel.startDate.AddMonths(currentMonthOffset);

		string monthName = string.Empty;

		switch(dateTemp.Month)
		{
		case 1:
			monthName = "January";
			break;

		case 2:
			monthName = "February";
			break;

		case 3:
			monthName = "March";
			break;

		case 4:
			monthName = "April";
			break;

		case 5:
			monthName = "May";
			break;

		case 6:
			monthName = "June";
			break;

		case 7:
			monthName = "July";
			break;

		case 8:
			monthName = "August";
			break;

		case 9:
			monthName = "September";
			break;

		case 10:
			monthName = "October";
			break;

		case 11:
			monthName = "November";
			break;

		case 12:
			monthName = "December";
			break;
		}
		
		titleMessage.text = monthName + " " + dateTemp.Year;

		System.DateTime firstDate = new System.DateTime(dateTemp.Year, dateTemp.Month, 1);
		// DayOfWeek counts Sunday as 0, so subtracting 1 makes Monday 0 and Sunday -1, which wraps
		// to the last column 6. A month starting on Wednesday (3) gets offset 2, so day 1 sits in
		// cell 2.
		currentDayOffset = (int) firstDate.DayOfWeek - 1;
		if(currentDayOffset == -1){ currentDayOffset = 6; }

		int currentID = 0;
		int currentDays = System.DateTime.DaysInMonth(dateTemp.Year, dateTemp.Month);
		for(int y = 0; y < 6; y++)
		{
			for(int x = 0; x < 7; x++)
			{
				// Cells before the first day and after the last are blanked. For example, offset 6
				// with 31 days fills cells 6 to 36, which is why a sixth row is needed.
				if(currentID >= currentDayOffset && currentID < currentDayOffset + currentDays)
				{
					int currentDay = currentID - currentDayOffset + 1;
					
					TextMesh textTemp = dayTextSet[currentID].GetComponent<TextMesh>();
					textTemp.text = currentDay.ToString();
					
					dayPlateSet[currentID].SetActive(true);
				}
				else
				{
					TextMesh textTemp = dayTextSet[currentID].GetComponent<TextMesh>();
					textTemp.text = string.Empty;
											
					dayPlateSet[currentID].SetActive(false);
				}
				currentID++;
			}
		}

		ShowEvent();

		if(dateTemp.Month == DataModel.currentDate.Month && dateTemp.Year == DataModel.currentDate.Year)
		{
			todayPlate.SetActive(true);
			// Day d sits in cell d + offset - 1; the marker is drawn 0.3 units below that cell.
			Vector3 positionTemp = dayPlateSet[DataModel.currentDate.Day + currentDayOffset - 1].transform.localPosition;
			todayPlate.transform.localPosition = new Vector3(positionTemp.x, positionTemp.y - 0.3f, todayPlate.transform.localPosition.z);

		}
		else
		{
			todayPlate.SetActive(false);
		}
	}

	public void Left()
	{
		if(currentMonthOffset > 0)
		{
			currentMonthOffset--;
			UpdateMonth();
		}
	}

	public void Right()
	{
		// There is no upper limit on how many months ahead can be shown.
		currentMonthOffset++;
		UpdateMonth();
	}
	
	public void ShowScreen()
	{
		System.DateTime calendarStart = new System.DateTime(2020, 4, 1);
		int monthsSince = GetMonthsBetween(calendarStart, DataModel.currentDate);

		currentMonthOffset = monthsSince;

		UpdateMonth();
	}

	int GetMonthsBetween(System.DateTime from, System.DateTime to) 
	{
		// Reversed arguments are swapped, so the result is never negative.
		if (from > to) return GetMonthsBetween(to, from);
		
		// Counts calendar months as year * 12 + month; April 2020 to July 2020 gives 3.
		var monthDiff = System.Math.Abs((to.Year * 12 + (to.Month - 1)) - (from.Year * 12 + (from.Month - 1)));

		// Drops one month when the day of month hasn't been reached yet: 20 April to 15 July gives
		// 2, while 1 April to 15 July stays 3.
		if (from.AddMonths(monthDiff) > to || to.Day < from.Day)
		{
			return monthDiff - 1;
		}
		else
		{
			return monthDiff;
		}
	}

	public void HideScreen()
	{
	
	}

	public void ShowEvent()
	{
		System.DateTime dateTemp = DataModel.startDate.AddMonths(currentMonthOffset);

		int eventDay = EventDay(dateTemp.Year, dateTemp.Month);

		// The plate is positioned from cell eventDay + offset, then moved left by 0.8 (half the
		// 1.6 column spacing) and down by 0.3.
		Vector3 positionTemp = dayPlateSet[eventDay + currentDayOffset].transform.localPosition;
		eventPlate.transform.localPosition = new Vector3(positionTemp.x - 0.8f, positionTemp.y - 0.3f, eventPlate.transform.localPosition.z);

		int currentType =  EventType(dateTemp.Month);
		// Types above DataModel.eventLevel stay hidden; type -1 passes this test when eventLevel
		// is -1 or more, and is hidden in its own case instead.
		if(currentType <= DataModel.eventLevel)
		{
			eventPlate.SetActive(true);
			switch(currentType)
			{
				case -1:
					eventText.text = string.Empty;
					eventPlate.SetActive(false);
					break;
				case 0:
					eventText.text = "X-Mas Party";
					break;
				case 1:
					eventText.text = "Comic Market";
					break;
				case 2:
					eventText.text = "Convention";
					break;
				case 3:					
					eventText.text = "Expo";
					break;
				case 4:
					eventText.text = "International Cosplay";
					break;
			}
		}
		else
		{
			eventText.text = string.Empty;
			eventPlate.SetActive(false);
		}
	}

	public int EventType(int month)
	{
		// Months that leave this at -1 (January and December) have no event; types 1 to 4 are
		// spread over the other months.
		int retEvent = -1;
		switch(month)
		{
		case 1:
			retEvent = -1;
			break;
		
		case 2:
			retEvent = 1;
			break;
		
		case 3:
			retEvent = 2;
			break;

		case 4:
			retEvent = 1;
			break;

		case 5:
			retEvent = 3;
			break;

		case 6:
			retEvent = 1;
			break;

		case 7:
			retEvent = 4;
			break;
		
		case 8:
			retEvent = 1;
			break;

		case 9:
			retEvent = 2;
			break;

		case 10:
			retEvent = 1;
			break;

		case 11:
			retEvent = 3;
			break;

		case 12:
			break;
		}

		return retEvent;
	}

	public int EventPrice(int currentType)
	{
		int retPrice = 0;
		// Each paid type has a full price, half price from one VIP level, and free entry from a
		// higher level. The later check wins, so type 1 costs 50, then 25 from vipStatus 1, then 0
		// from vipStatus 3. Types outside 0 to 4 cost 0.
		switch(currentType)
		{
		case 0:
			retPrice = 0;
			break;
		case 1:
			retPrice = 50;
			if(DataModel.vipStatus >= 1)
			{
				retPrice = 25;
			}
			if(DataModel.vipStatus >= 3)
			{
				retPrice = 0;
			}
			break;
		case 2:
			retPrice = 150;
			if(DataModel.vipStatus >= 2)
			{
				retPrice = 75;
			}
			if(DataModel.vipStatus >= 5)
			{
				retPrice = 0;
			}
			break;
		case 3:
			retPrice = 450;
			if(DataModel.vipStatus >= 4)
			{
				retPrice = 225;
			}
			if(DataModel.vipStatus >= 7)
			{
				retPrice = 0;
			}
			break;
		case 4:
			retPrice = 1500;
			if(DataModel.vipStatus >= 6)
			{
				retPrice = 750;
			}
			if(DataModel.vipStatus >= 8)
			{
				retPrice = 0;
			}
			break;
		}

		return retPrice;
	}

	public int EventDay(int year, int month)
	{
		int retDay = -1;

		// Reaches the last day of the month by adding a month to the 1st and taking one day off,
		// which handles months of 28 to 31 days and leap years.
		System.DateTime firstDate = new System.DateTime(year, month, 1);
		firstDate = firstDate.AddMonths(1);
		firstDate = firstDate.AddDays(-1);


		// Any 7 consecutive days contain exactly one Saturday, so this always finds the last
		// Saturday. For April 2020, which ends on Thursday the 30th, it finds the 25th.
		for(int x = 0; x < 7; x++)
		{
			System.DateTime lastdate = firstDate.AddDays(-x);
			if(lastdate.DayOfWeek == System.DayOfWeek.Saturday)
			{
				retDay = lastdate.Day;
			}
		}

		return retDay;
	}

	public void ClickEvent()
	{
		System.DateTime dateTemp = DataModel.startDate.AddMonths(currentMonthOffset);
		
		int eventDay = EventDay(dateTemp.Year, dateTemp.Month);
		// Uses the same month and last Saturday as ShowEvent. For January or December the type is
		// -1 and the price is 0.
		System.DateTime cEventDate = new System.DateTime(dateTemp.Year, dateTemp.Month, eventDay);

		int currentType =  EventType(dateTemp.Month);
		int currentPrice = EventPrice(currentType);

		EventTicket tempTicket = new EventTicket(cEventDate, currentType, currentPrice);
		gameEngine.ShowEventDialog(tempTicket);
	}
}
