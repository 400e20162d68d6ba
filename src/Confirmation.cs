using UnityEngine;

/// <summary>
/// Yes / No question. The answer is sent to the target as ConfirmYes or ConfirmNo.
/// </summary>
public class Confirmation : MonoBehaviour {

	public TextMesh confirmText;

	private GameObject confirmTarget;
	private int previousModalID;

	void Start() {

	}

	void Update() {

	}

	public void ShowConfirm(string newText, GameObject newTarget) {
		confirmText.text = newText;
		confirmTarget = newTarget;

		previousModalID = DataModel.buttonModalID;
		DataModel.buttonModalID = 6;

		iTween.MoveTo(gameObject, iTween.Hash("y", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
	}

	public void ClickYes() {
		Answer("ConfirmYes");
	}

	public void ClickNo() {
		Answer("ConfirmNo");
	}

	// The previous modal is back before the target acts, so a popup it opens returns to it.
	private void Answer(string answer) {
		DataModel.buttonModalID = previousModalID;
		iTween.MoveTo(gameObject, iTween.Hash("y", 15f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		confirmTarget.SendMessage(answer, SendMessageOptions.DontRequireReceiver);
	}
}
