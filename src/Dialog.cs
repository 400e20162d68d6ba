using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Conversation panel. Dialog rows are id, speaker (0 to 9, empty for the player), text and
/// script; a conversation is the row with its id and the rows after it with an empty id.
/// Relationship dialogs take each line of a level from the friend's column.
/// </summary>
public class Dialog : MonoBehaviour {

	public MainEngine gameEngine;
	public Sprite[] portraitSet;
	public TextMesh speakerName;
	public SpriteRenderer portrait;
	public TextMesh dialogText;

	private List<string> lines = new List<string>();
	private List<int> speakers = new List<int>();
	private int currentLine;
	private int previousModalID;

	void Start() {

	}

	void Update() {

	}

	private int FindRow(string textID) {
		if (DataModel.dialogGrid != null) {
			for (int i = 1; i < DataModel.dialogGrid.GetLength(1); i++) {
				if (DataModel.dialogGrid[0, i] == textID) {
					return i;
				}
			}
		}
		return -1;
	}

	public string GetTextLine(string textID) {
		int row = FindRow(textID);
		if (row < 0) {
			return string.Empty;
		}
		return DataModel.dialogGrid[2, row];
	}

	public string GetScriptLine(string textID) {
		int row = FindRow(textID);
		if (row < 0) {
			return string.Empty;
		}
		return DataModel.dialogGrid[3, row];
	}

	public void EnterDialog(string startID) {
		lines.Clear();
		speakers.Clear();

		int row = FindRow(startID);
		if (row > 0) {
			do {
				lines.Add(DataModel.dialogGrid[2, row]);
				speakers.Add(SpeakerID(DataModel.dialogGrid[1, row]));
				row++;
			} while (row < DataModel.dialogGrid.GetLength(1) - 1 && DataModel.dialogGrid[0, row] == string.Empty && DataModel.dialogGrid[2, row] != string.Empty);
		}

		StartLines();
	}

	public void EnterRelationshipDialog(int charID, int dialogLevel) {
		lines.Clear();
		speakers.Clear();

		for (int i = 1; i < DataModel.relationshipGrid.GetLength(1); i++) {
			if (DataModel.relationshipGrid[0, i] == dialogLevel.ToString()) {
				lines.Add(DataModel.relationshipGrid[charID + 1, i]);
				speakers.Add(charID);
			}
		}

		StartLines();
	}

	private int SpeakerID(string speaker) {
		int speakerID;
		if (int.TryParse(speaker, out speakerID)) {
			return speakerID;
		}
		return -1;
	}

	private void StartLines() {
		previousModalID = DataModel.buttonModalID;
		DataModel.buttonModalID = 3;
		currentLine = 0;
		ShowLine();
	}

	private void ShowLine() {
		if (currentLine >= lines.Count) {
			DataModel.buttonModalID = previousModalID;
			gameEngine.ExitDialog();
			return;
		}

		// Speaker -1 is the player, shown by badge name and without a portrait.
		int speaker = speakers[currentLine];
		if (speaker < 0) {
			speakerName.text = DataModel.badgeName;
			portrait.sprite = null;
		} else {
			speakerName.text = DataModel.CharName(speaker);
			portrait.sprite = portraitSet[speaker];
		}

		dialogText.gameObject.SendMessage("SetRevealText", DataModel.ResolveTextSize(lines[currentLine], 70));
	}

	public void NextLine() {
		currentLine++;
		ShowLine();
	}
}
