using UnityEngine;

/// <summary>
/// Types text onto its TextMesh a few characters a frame.
/// </summary>
public class TextReveal : MonoBehaviour {

	public int charactersPerFrame = 6;

	private TextMesh textMesh;
	private string revealText = string.Empty;
	private int shown;

	void Awake() {
		textMesh = GetComponent<TextMesh>();
	}

	void Update() {
		if (shown < revealText.Length) {
			shown = Mathf.Min(shown + charactersPerFrame, revealText.Length);
			textMesh.text = revealText.Substring(0, shown);
		}
	}

	public void SetRevealText(string newText) {
		revealText = newText;
		shown = 0;
		textMesh.text = string.Empty;
	}
}
