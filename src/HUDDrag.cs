using UnityEngine;

/// <summary>
/// Box control that highlights on hover and, on release over a dropTarget collider, sends command
/// to commandTarget with "commandArgument/colliderName".
/// </summary>
public class HUDDrag : MonoBehaviour {

	//#############
	//#### Var ####
	//#############

	//public
	public MainEngine gameEngine;
	public GameObject commandTarget;
	public string command = string.Empty;
	public string commandArgument = string.Empty;
	public string label = string.Empty;
	public Sprite inactiveBox;
	public Sprite activeBox;
	
	public GameObject dragIcon;
	private Sprite dragIconSprite;
	
	public LayerMask dropTarget;
	
	private bool isActive;
	public int modalID;
	
	//Component cache
	private SpriteRenderer currentRenderer;
	
	//#####################
	//#### Main Methods ###
	//#####################
	void Start () {
		currentRenderer = GetComponent<SpriteRenderer>();
		
		
		// dragIcon must carry a SpriteRenderer; its sprite is read once here, so later changes to
		// it are not picked up.
		SpriteRenderer dragSpriteRenderer = dragIcon.GetComponent<SpriteRenderer>();
		dragIconSprite = dragSpriteRenderer.sprite;
	}

	void Update () {
	
	}
	
	//#####################
	//#### Custom Methods #
	//#####################
	
	//Mouse Events
	public void MouseEnter () {
		// Only highlights while this control's modalID matches the current
		// DataModel.buttonModalID.
		if (DataModel.buttonModalID == modalID) {
			isActive = true;
			UpdateDisplay();
		}
	}
	
	public void MouseLeave () {
		// Always clears the highlight, even if the modal changed since the enter.
		isActive = false;
		UpdateDisplay();
	}
	
	public void Trigger () {
		if (DataModel.buttonModalID == modalID) {
			//Set the drag icon here
			gameEngine.SetDragIcon(dragIconSprite);
		}
	}

	public void Release () {
		// The icon is hidden on every release, whether or not the drag started under a matching
		// modal.
		gameEngine.HideDragIcon();
		
		Ray currentRay = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit currentHit;
		// Casts at most 100 units and only against dropTarget layers; a miss, or a release while
		// another modal is open, sends nothing.
		if (DataModel.buttonModalID == modalID && Physics.Raycast(currentRay, out currentHit, 100, dropTarget)) {
			// For example, commandArgument "Hat" dropped on collider "Slot2" sends "Hat/Slot2".
			string sendArg = commandArgument + "/" + currentHit.collider.name;
			commandTarget.SendMessage(command, sendArg, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	//Do the display graphic update here!
	private void UpdateDisplay () {
		if (isActive) {
			currentRenderer.sprite = activeBox;
		} else {
			currentRenderer.sprite = inactiveBox;
		}
	}
}
