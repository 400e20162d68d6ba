using UnityEngine;

/// <summary>
/// A friend's card on the contacts screen. Hovering raises it, a click shows it.
/// </summary>
public class ContactCard : MonoBehaviour {

	public HUDContacts contacts;

	private int cardID;

	void Start() {

	}

	void Update() {

	}

	public void SetID(int newID) {
		cardID = newID;
	}

	public void MouseEnter() {
		contacts.RaiseCard(cardID);
	}

	public void MouseLeave() {
		contacts.LowerCard(cardID);
	}

	public void Trigger() {
		if (DataModel.buttonModalID == 0) {
			contacts.DisplayCard(cardID);
		}
	}
}
