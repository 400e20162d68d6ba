using UnityEngine;

public class Photos : MonoBehaviour
{
	public GameObject[] photoSet;

	private bool photoShowing = false;
	private float clearTimer;

	// Use this for initialization
	void Start()
	{
		SimpleHelper.SetX(transform, 15f);
	}
	
	// Update is called once per frame
	void Update()
	{
		if (this.photoShowing) {
			clearTimer += Time.deltaTime;
		}

		// Clicks in the first second after a photo appears are ignored.
		if (this.photoShowing && Input.GetMouseButtonDown(0) && this.clearTimer > 1f) {
			iTween.MoveTo(
				gameObject, 
				iTween.Hash(
					"x", 
					15f, 
					"time", 
					1f, 
					"easetype", 
					iTween.EaseType.linear
				)
			);
		}
	}

	/// <summary>
	/// photoID must be a valid index into photoSet. All other photos are hidden first.
	/// </summary>
	public void ShowPhoto(int photoID)
	{
		// Turn off all photos
		foreach (GameObject showIt in this.photoSet) {
			showIt.SetActive(false);
		}

		this.clearTimer = 0f;

		// Turn on one
		this.photoSet[photoID].SetActive(true);
		
		// Move it
		iTween.MoveTo(
			gameObject,
			iTween.Hash(
				"x", 
				0f, 
				"time", 
				1f, 
				"easetype", 
				iTween.EaseType.linear
			)
		);

		this.photoShowing = true;
	}
}
