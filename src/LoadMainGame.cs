/*
 * Loads the MainGame scene asynchronously in a coroutine started from Start, turning the button
 * object each frame in step with the load's progress until it finishes.
 */
using UnityEngine;
using System.Collections;

public class LoadMainGame : MonoBehaviour {

	public GameObject button;
	private float buttonRotation;

	// Use this for initialization
	void Start () {
		StartCoroutine (LoadNextLevel());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator LoadNextLevel () {
		AsyncOperation async = Application.LoadLevelAsync("MainGame");
		while (!async.isDone) {
			
			// Progress maps onto a full turn, so 0.5 gives 180 degrees, applied negated on z.
			buttonRotation = 360 * async.progress;
			button.transform.localEulerAngles = new Vector3(0, 0, -buttonRotation);
			
			yield return null;
		}
		yield return async;
	}
}
