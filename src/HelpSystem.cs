/*
 * Slides a help panel from y 15 down to 0 showing a dialog line looked up by ID, and Close slides
 * it back up.
 */
using UnityEngine;

public class HelpSystem : MonoBehaviour
{
	public TextMesh helpText;

	private int oldModalID;

	// Used for initialization
	void Start()
	{
		SimpleHelper.SetY(transform, 15f);
	}
	
	// Called once per frame
	void Update()
	{	
	}

	public void ShowHelp(string textID)
	{
		// Snapping back to 15 first makes every show start off screen, even if a Close tween is
		// still running.
		SimpleHelper.SetY(transform, 15f);

		string helpLine = DataModel.gameEngine.GetDialogLine(textID);
		// Both escaped forms become real line breaks before the text is fitted to width 85.
		helpLine = helpLine.Replace("\\N", "\n");
		helpLine = helpLine.Replace("\\n", "\n");

		this.helpText.text = DataModel.ResolveTextSize(helpLine, 85);

		iTween.MoveTo(
			gameObject, 
			iTween.Hash(
				"y", 
				0f, 
				"time", 
				0.5f, 
				"easetype", 
				iTween.EaseType.linear
			)
		);
	}

	public void Close()
	{
		iTween.MoveTo(
			gameObject, 
			iTween.Hash(
				"y", 
				15f, 
				"time", 
				0.5f, 
				"easetype", 
				iTween.EaseType.linear
			)
		);
	}
}
