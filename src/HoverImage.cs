using UnityEngine;

public class HoverImage : MonoBehaviour {

	public GameObject hoverObject;
	public bool cosemticLock;

	// Use this for initialization
	void Start () {
		hoverObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void MouseEnter () {
		// With cosemticLock set, the preview shows only while currentPanel is 0.
		if (!cosemticLock || DataModel.gameEngine.currentPanel == 0) {
			hoverObject.SetActive(true);
		}
	}
	
	public void MouseLeave () {
		hoverObject.SetActive(false);
	}
}
