/*
 * Rewrites the top bar from DataModel every frame: money, energy, likes with their icon, and the
 * current costume's progress and name. It also shows the date as a two-digit day and a
 * three-letter month.
 */
using UnityEngine;

public class HUDGlobalStats : MonoBehaviour {

	public TextMesh day;
	public TextMesh month;
	public TextMesh money;
	public TextMesh energy;
	public TextMesh likes;
	public TextMesh progress;
	public TextMesh costume;
	public GameObject likeIcon;
	/// <summary>
	/// Starts true so that the first frame with no likes hides the icon. The flag keeps SetActive
	/// from being called every frame.
	/// </summary>
	private bool likeShowing = true;
	
	void Start () {
	
	}
	
	void Update () {
	
		money.text = "$" + DataModel.money;
		energy.text = DataModel.energy + "%";
		if(DataModel.likes >= 1) { likes.text = DataModel.likes.ToString("N0");
			if(!likeShowing) {
				likeIcon.SetActive(true);
				likeShowing = true;
			}
		} else {
			if(likeShowing) {
				likeIcon.SetActive(false);
				likeShowing = false;
			}
			likes.text = string.Empty;
		}
		
		if(DataModel.currentCostume != null) {
			float _currentProgress = (DataModel.currentCostume.progress * 100);
			// The cast drops the fraction, so 0.379 progress shows 37%.
			int _progressRound = (int)_currentProgress;
			progress.text = _progressRound.ToString() + "%";
			costume.text = DataModel.ResolveTextSize(DataModel.currentCostume.reference.name, 18);
		} else {
			progress.text = string.Empty;
			costume.text = string.Empty;
		}
		
		int _localDay = DataModel.currentDate.Day;
		// Days below 10 get a leading zero, so 7 shows as 07.
		if(_localDay > 9) {
			day.text = _localDay.ToString();
		} else {
			day.text = "0" + _localDay.ToString();
		}
		
		switch(DataModel.currentDate.Month) {
			case 1:
				month.text = "JAN";
				break;
			case 2:
				month.text = "FEB";
				break;
			case 3:
				month.text = "MAR";
				break;
			case 4:
				month.text = "APR";
				break;
			case 5:
				month.text = "MAY";
				break;
			case 6:
				month.text = "JUN";
				break;
			case 7:
				month.text = "JUL";
				break;
			case 8:
				month.text = "AUG";
				break;
			case 9:
				month.text = "SEP";
				break;
			case 10:
				month.text = "OCT";
				break;
			case 11:
				month.text = "NOV";
				break;
			case 12:
				month.text = "DEC";
				break;
		}
	}
	
	
}
