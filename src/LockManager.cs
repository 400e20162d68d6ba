using UnityEngine;

/// <summary>
/// Shows or hides the lock overlay by activating or deactivating the whole lockObject.
/// </summary>
public class LockManager : MonoBehaviour {

	public GameObject lockObject;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void LockShow () {
		lockObject.SetActive(true);
	}
	
	public void LockHide () {
		lockObject.SetActive(false);
	}
}
