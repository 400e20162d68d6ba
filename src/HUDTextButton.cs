using UnityEngine;

/// <summary>
/// Text button whose colour shows hover state and sends a command with a click sound.
/// </summary>
public class HUDTextButton : MonoBehaviour {

	//#############
	//#### Var ####
	//#############
	
	//Public
	public GameObject commandTarget;
	public string command = string.Empty;
	public string commandArgument = string.Empty;
	public string soundOverride = string.Empty;
	
	public Color normalColor = new Color(0.36f, 0.36f, 0.69f, 1f);
	public Color activeColor = new Color(0.39f, 0.39f, 1f, 1f);
	public Color hoverColor = new Color(0.24f, 0.24f, 0.39f, 1f);
	
	//The modal to activate with
	public int modalID;
	
	//Private
	private TextMesh textObject;
	private MeshRenderer textRender;
	private bool isActive;
	private bool isSelected;

	//#####################
	//### Start / Update ##
	//#####################
	// Use this for initialization
	void Start () {
		//Cache Components
		textObject = GetComponent<TextMesh>();
		textRender = GetComponent<MeshRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	//#####################
	//##### Custom Meths ##
	//#####################
	
	//Changes the currently attached command
	public void SetCommand (string newCommand) {
		// These setters let other scripts re-point the button at runtime.
		command = newCommand;
	}
	
	//Changes the currently attached command argument
	public void SetCommandArgument (string newArgument) {
		commandArgument = newArgument;
	}
	
	//Changes the current command target
	public void SetCommandTarget (GameObject newTarget) {
		commandTarget = newTarget;
	}
	
	//Changes the current modal
	public void SetModalID (int newModalID) {
		modalID = newModalID;
	}
	
	//Mouse Events
	public void MouseEnter () {
		if (DataModel.buttonModalID == modalID) {
			isActive = true;
			UpdateDisplay();
		}
	}
	
	public void MouseLeave () {
		isActive = false;
		UpdateDisplay();
	}
	
	public void Trigger () {
		// Needs both a target and a matching modal; otherwise neither the command nor the sound
		// fires.
		if ((commandTarget != null) && (DataModel.buttonModalID == modalID)) {
			commandTarget.SendMessage(command, commandArgument, SendMessageOptions.DontRequireReceiver);
			
			//Play the sound effect
			if (soundOverride == string.Empty) {
				// An empty soundOverride plays the default "Click", "None" plays nothing, and any
				// other value is used as the sound name.
				DataModel.gameEngine.PlaySound("Click");
			} else if (soundOverride != "None") {
				DataModel.gameEngine.PlaySound(soundOverride);
			}
		}
	}
	
	//Do the display graphic update here!
	private void UpdateDisplay () {
		// Selected colour wins over hover, and hover wins over normal.
		if (isSelected) {
			textObject.color = activeColor;
			// TextMesh colour and material colour are both set so the rendered text matches.
			textRender.material.color = activeColor;
		} else if (isActive) {
			textObject.color = hoverColor;
			textRender.material.color = hoverColor;
		} else {
			textObject.color = normalColor;
			textRender.material.color = normalColor;
		}
	}
}
