/*
 * Slides the game's panels in and out of view, tells each panel when it appears or goes away, and
 * shows the hotbar and its floating label. Most Show and Hide pairs just choose a panel for two
 * shared helpers, and a few also pass an argument, such as a target object, a name or a ticket. No
 * record is kept of which panel is open, so several panels can be at y 0 at once, and callers such
 * as DressForm check the engine's current panel themselves.
 */
using UnityEngine;

/// <summary>
/// Switchboard for the panels. Each panel is a root object parked at y 15; showing one slides it
/// to y 0 and sends it ShowScreen (or ShowScreenSelect), hiding sends HideScreen and slides it
/// back.
/// </summary>
public class HUDControl : MonoBehaviour {

	public MainEngine gameEngine;

	public GameObject playerStatScreen;
	public GameObject scheduleScreen;
	public GameObject shoppingSelectScreen;
	public GameObject wardrobeScreen;
	public GameObject contactsScreen;
	public GameObject refScreen;
	public GameObject calendarScreen;
	public GameObject optionsScreen;
	public GameObject quitScreen;
	public GameObject closeupScreen;
	public GameObject progressScreen;
	public GameObject shoppingScreen;
	public GameObject shoppingUpgrade;
	public GameObject eventScreen;
	public GameObject makeScreen;
	public GameObject jobScreen;

	public GameObject hotbar;
	public GameObject hotbarLabel;
	public TextMesh hotbarLabelText;

	/// <summary>
	/// Both the starting place set in Start and the target of every hide, so changing it moves
	/// where all panels rest.
	/// </summary>
	private float parkedY = 15f;

	void Start() {
		// All sixteen panel fields must be assigned, because each one is parked here. The hotbar
		// is not parked and stays where it is.
		GameObject[] panels = {playerStatScreen, scheduleScreen, shoppingSelectScreen, wardrobeScreen, contactsScreen, refScreen, calendarScreen,
			optionsScreen, quitScreen, closeupScreen, progressScreen, shoppingScreen, shoppingUpgrade, eventScreen, makeScreen, jobScreen};
		foreach (GameObject panel in panels) {
			SimpleHelper.SetY(panel.transform, parkedY);
		}
		hotbarLabel.SetActive(false);
	}

	void Update() {

	}

	private void ShowPanel(GameObject panel, string message, object argument) {
		// The tween runs over half a second while the message is sent at once, so the panel's
		// handler runs while it is still sliding into view.
		iTween.MoveTo(panel, iTween.Hash("y", 0f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutQuad));
		// Sent without requiring a receiver, so private ShowScreen methods and panels without one
		// both work.
		panel.SendMessage(message, argument, SendMessageOptions.DontRequireReceiver);
	}

	private void ShowPanel(GameObject panel) {
		ShowPanel(panel, "ShowScreen", null);
	}

	private void HidePanel(GameObject panel) {
		// HideScreen is sent before the slide starts, so the panel acts while it is still in view.
		panel.SendMessage("HideScreen", SendMessageOptions.DontRequireReceiver);
		iTween.MoveTo(panel, iTween.Hash("y", parkedY, "time", 0.5f, "easetype", iTween.EaseType.easeInOutQuad));
	}

	public void ShowPlayerStatScreen() { ShowPanel(playerStatScreen); }
	public void HidePlayerStatScreen() { HidePanel(playerStatScreen); }

	public void ShowScheduleScreen() { ShowPanel(scheduleScreen); }
	public void HideScheduleScreen() { HidePanel(scheduleScreen); }

	public void ShowShoppingSelectScreen() { ShowPanel(shoppingSelectScreen); }
	public void HideShoppingSelectScreen() { HidePanel(shoppingSelectScreen); }

	public void ShowWardrobeScreen() { ShowPanel(wardrobeScreen); }
	/// <summary>
	/// The object is handed on through ShowScreenSelect; DressForm passes itself here.
	/// </summary>
	public void ShowWardrobeScreenSelect(GameObject target) { ShowPanel(wardrobeScreen, "ShowScreenSelect", target); }
	public void HideWardrobeScreen() { HidePanel(wardrobeScreen); }

	public void ShowContactsScreen() { ShowPanel(contactsScreen); }
	public void ShowContactsScreenSelect(string panelName) { ShowPanel(contactsScreen, "ShowScreenSelect", panelName); }
	public void HideContactsScreen() { HidePanel(contactsScreen); }

	public void ShowRefScreen() { ShowPanel(refScreen); }
	public void ShowRefScreenSelect(GameObject target) { ShowPanel(refScreen, "ShowScreenSelect", target); }
	public void HideRefScreen() { HidePanel(refScreen); }

	public void ShowCalendarScreen() { ShowPanel(calendarScreen); }
	public void HideCalendarScreen() { HidePanel(calendarScreen); }

	public void ShowOptionsScreen() { ShowPanel(optionsScreen); }
	public void HideOptionsScreen() { HidePanel(optionsScreen); }

	public void ShowQuitScreen() { ShowPanel(quitScreen); }
	public void HideQuitScreen() { HidePanel(quitScreen); }

	public void ShowCloseupScreen() { ShowPanel(closeupScreen); }
	public void HideCloseupScreen() { HidePanel(closeupScreen); }

	public void ShowProgressScreen() { ShowPanel(progressScreen); }
	public void HideProgressScreen() { HidePanel(progressScreen); }

	public void ShowShoppingScreen() { ShowPanel(shoppingScreen); }
	public void HideShoppingScreen() { HidePanel(shoppingScreen); }

	public void ShowShoppingUpgrade() { ShowPanel(shoppingUpgrade); }
	public void HideShoppingUpgrade() { HidePanel(shoppingUpgrade); }

	/// <summary>
	/// The ticket is passed as the argument of ShowScreen.
	/// </summary>
	public void ShowEventScreen(EventTicket ticket) { ShowPanel(eventScreen, "ShowScreen", ticket); }
	public void HideEventScreen() { HidePanel(eventScreen); }

	public void ShowMakeScreen(string panelName) { ShowPanel(makeScreen, "ShowScreen", panelName); }
	public void HideMakeScreen() { HidePanel(makeScreen); }

	public void ShowJobScreen(string panelName) { ShowPanel(jobScreen, "ShowScreen", panelName); }
	public void HideJobScreen() { HidePanel(jobScreen); }

	public void ShowHotbar() {
		hotbar.SetActive(true);
	}

	public void HideHotbar() {
		// Hiding the hotbar also hides its label, but showing the hotbar does not bring the label
		// back.
		hotbar.SetActive(false);
		hotbarLabel.SetActive(false);
	}

	public void ShowHotbarLabel(float xPos, string label) {
		hotbarLabelText.text = label;
		// Only x is set, so the label keeps its height from the scene.
		SimpleHelper.SetX(hotbarLabel.transform, xPos);
		hotbarLabel.SetActive(true);
	}

	public void HideHotbarLabel() {
		hotbarLabel.SetActive(false);
	}
}
