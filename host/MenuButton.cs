// The example host's stand-in for the menu's uGUI buttons and their event system: while the mouse
// is over the button's box it sends the enter method, and a press sends the click method.
using UnityEngine;

public class MenuButton : MonoBehaviour
{
	public GameObject target;
	public string enterMethod;
	public string clickMethod;
	public Vector3 size = new Vector3(3f, 0.6f, 0f);

	private bool over;

	void Update()
	{
		Vector3 mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		Vector3 place = transform.position;
		bool inside = System.Math.Abs(mouse.x - place.x) <= size.x / 2f && System.Math.Abs(mouse.y - place.y) <= size.y / 2f;
		if (inside && !over) {
			target.SendMessage(enterMethod);
		}
		over = inside;
		if (over && Input.GetMouseButtonDown(0)) {
			target.SendMessage(clickMethod);
		}
	}
}
