/*
 * One node of a progress chart. Each frame, while the parent HUDProgress reports its icons
 * visible, the node ticks itself and turns its plate dark green. This happens once the parent's
 * CheckTrigger passes for progressID and the linked prior node, if any, is already ticked, so
 * chained nodes complete in order.
 */
using UnityEngine;

public class ProgressIcon : MonoBehaviour
{
	public HUDProgress parentSystem;
	public string progressID = string.Empty;
	public GameObject priorLink;
	private ProgressIcon priorIcon;
	public GameObject backgroundPlate;
	public GameObject tickImage;

	public LineRenderer linkLine;

	private bool triggered;
	/// <summary>
	/// Defaults to true so a node with no prior link depends only on its own check.
	/// </summary>
	private bool priorTrigger = true;

	private bool visible;

	// Use this for initialization
	void Start()
	{
		if (this.tickImage != null) {
			this.tickImage.SetActive(false);
		}

		if (this.priorLink != null) {
			// The link line's second point is the vector from this node to the prior one.
			this.linkLine.SetPosition(1, this.priorLink.transform.position - transform.position);
			this.priorIcon = this.priorLink.GetComponent<ProgressIcon>();
		}
	}

	public bool IsTriggered()
	{
		return this.triggered;
	}

	public void Trigger(bool showNotifications)
	{
		this.triggered = true;

		if (this.tickImage != null) {
			this.tickImage.SetActive(true);
		}

		Renderer plateRenderer = this.backgroundPlate.GetComponent<Renderer>();
		plateRenderer.material.color = new Color(0f, 0.3f, 0f);
	}

	// Update is called once per frame
	void Update()
	{
		visible = this.parentSystem.IconsVisible();

		if (this.priorLink != null) {
			this.priorTrigger = priorIcon.IsTriggered();		
		}

		if (visible && !this.triggered && this.parentSystem.CheckTrigger(this.progressID) && this.priorTrigger) {
			this.Trigger(true);
		}
	}
}
