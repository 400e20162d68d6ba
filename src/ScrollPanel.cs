/*
 * Turns a mouse drag into panning. Trigger records the pointer's world position, and each
 * following frame sends the change since the last frame to commandTarget's Pan handler until
 * Release or MouseLeave stops it.
 */
using UnityEngine;

public class ScrollPanel : MonoBehaviour
{
	public GameObject commandTarget;

	private bool dragging;
	private Vector3 lastKnownPos;

	void Start()
	{
	}
	
	void Update()
	{
		if (this.dragging) {
			// Positions come from Camera.main, so the delta is in that camera's world units.
			Vector3 curPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			Vector3 diffPos = curPos - this.lastKnownPos;

			commandTarget.SendMessage("Pan", diffPos);
			this.lastKnownPos = curPos;
		}
	}

	public void Trigger()
	{
		this.dragging = true;
		this.lastKnownPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
	}

	public void Release()
	{
		this.StopDragging();
	}

	public void MouseLeave()
	{
		this.StopDragging();
	}

	private void StopDragging()
	{
		this.dragging = false;
	}
}
