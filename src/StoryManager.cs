using UnityEngine;

/// <summary>
/// The story ladder. storyState 0 plays the intro (STORY1), the first event attended plays STORY2,
/// placing at the highest open contest level opens the next one (STORY3 to STORY5), and placing
/// at the International contest plays STORY19, which the end of that week turns into the ending.
/// </summary>
public class StoryManager : MonoBehaviour {

	public MainEngine gameEngine;
	public Photos photos;

	void Start() {

	}

	void Update() {

	}

	public int StoryCheck() {
		if (DataModel.storyState == 0) {
			return 1;
		}
		return 0;
	}

	public void TriggerStory(int storyNumber) {
		DataModel.storyState = storyNumber;
		gameEngine.EnterDialog("STORY" + storyNumber.ToString());
	}

	/// <summary>
	/// Stage 1 is attending the event on Saturday, stage 2 the contest results on Sunday, with a
	/// placement of -1 (not entered), 0 (unplaced) or 1 to 3 (bronze to gold).
	/// </summary>
	public void EventCheck(string flagID, int stage, int placement) {
		EventTicket ticket = DataModel.eventTickets[flagID] as EventTicket;

		switch (stage) {
			case 1:
				photos.ShowPhoto(ticket.type - 1);
				MeetFriend(ticket);
				if (DataModel.storyState == 1) {
					TriggerStory(2);
				}
				break;
			case 2:
				if (placement == 0) {
					gameEngine.ShowPopup("You did not place in the " + ticket.GetEventName() + " contest.");
				}
				if (placement > 0) {
					gameEngine.ShowPopup("You won " + PlaceName(placement) + " in the " + ticket.GetEventName() + " contest!");

					if (ticket.type == 4) {
						TriggerStory(19);
					} else if (ticket.type == DataModel.eventLevel) {
						DataModel.eventLevel++;
						TriggerStory(DataModel.eventLevel + 1);
					}
				}
				break;
		}
	}

	// The next friend not yet met (friendRep -1) is met at the event.
	private void MeetFriend(EventTicket ticket) {
		for (int i = 0; i < DataModel.friendRep.Length; i++) {
			if (DataModel.friendRep[i] == -1) {
				DataModel.friendRep[i] = 0;
				gameEngine.ShowPopup("You met " + DataModel.CharName(i) + " at the " + ticket.GetEventName() + ".", gameEngine.dialogSystemEngine.portraitSet[i]);
				gameEngine.AchivementCheck("makeFriends");
				return;
			}
		}
	}

	private string PlaceName(int placement) {
		string placeName = string.Empty;
		switch (placement) {
			case 1:
				placeName = "Bronze";
				break;
			case 2:
				placeName = "Silver";
				break;
			case 3:
				placeName = "Gold";
				break;
		}
		return placeName;
	}

	/// <summary>
	/// Plays the unplayed story dialog for this friend at the current story state, if the dialog
	/// data has one.
	/// </summary>
	public bool SocialCheck(int charID) {
		string dialogID = "STORY" + DataModel.storyState.ToString() + "-" + charID.ToString();
		if (gameEngine.GetDialogLine(dialogID) != string.Empty && !DataModel.dialogPlayed.ContainsKey(dialogID)) {
			gameEngine.EnterDialog(dialogID);
			return true;
		}
		return false;
	}

	public static string Objective(int storyState) {
		string objective = string.Empty;
		switch (storyState) {
			case 0:
				objective = "Start your cosplay journey.";
				break;
			case 1:
				objective = "Sign up for an event on the calendar and attend it.";
				break;
			case 2:
				objective = "Place in a Comic Market contest.";
				break;
			case 3:
				objective = "Place in a Convention contest.";
				break;
			case 4:
				objective = "Place in an Expo contest.";
				break;
			case 5:
				objective = "Place in the International Cosplay contest.";
				break;
			case 19:
				objective = "Finish the week to see how your story ends.";
				break;
			case 20:
				objective = "Story complete. Keep making costumes!";
				break;
		}
		return objective;
	}
}
