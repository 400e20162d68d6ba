using UnityEngine;

public class IntroScript : MonoBehaviour {

	public GameObject ringPrefab;
	public GameObject circlePrefab;
	public GameObject blackFader;
	
	public GameObject loadBar;
	
	//Do this just once
	private bool doneTriggered;
	
	private float barWidth = 6.7f;
	
	//Componet cache
	public AudioSource musicSource;
	
	void Start () {
		//Set the music volume
		musicSource.volume = PlayerPrefs.GetInt("CosplayMakerMusic", 10)/10f;
		
		loadBar.SetActive(false);
		blackFader.SetActive(false);
		
		Cursor.visible = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Space, Escape or Return skips the intro.
		if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Return)) {
			Done ();
		}
	}
	
	public void FireRing () {
		GameObject newRing = Instantiate (ringPrefab, new Vector3(1.5f, 15, 2), ringPrefab.transform.rotation) as GameObject;
		// The ring shrinks to 0.3 scale over 2 seconds and is passed along so this script's
		// completion handler can destroy it.
		iTween.ScaleTo(newRing, iTween.Hash("scale", new Vector3(0.3f, 0.3f, 0.3f), "time", 2f, "easetype", iTween.EaseType.linear,
			"oncomplete", "DeleteMe", "oncompleteparam", newRing, "oncompletetarget", gameObject));
	}
	
	public void FireCricle () {
		GameObject newRing = Instantiate (circlePrefab, new Vector3(1.5f, 15, 2), ringPrefab.transform.rotation) as GameObject;
		iTween.ScaleTo(newRing, iTween.Hash("scale", new Vector3(0.3f, 0.3f, 0.3f), "time", 2f, "easetype", iTween.EaseType.linear));
	}
	
	public void DeleteMe (GameObject deleteObject) {
		Destroy (deleteObject);
	}
	
	public void Done () {
		// Guards against repeat key presses restarting the fade or loading twice.
		if (!doneTriggered) {
			doneTriggered = true;
			
			blackFader.SetActive(true);
			//Use itween to fade out the game
			blackFader.GetComponent<Renderer>().material.color = new Color(0, 0, 0, 0);
			
			loadBar.SetActive(true);
			loadBar.transform.localScale = new Vector3(0, 0.15f, 1);
			// Fades alpha from 0 to 1 over 0.5 seconds through SetBlackColor, then LoadingScreen
			// switches scene.
			iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "onupdate", "SetBlackColor", "time", 0.5f, "easetype", iTween.EaseType.linear,
				"oncomplete", "LoadingScreen"));
		}
	}
	
	public void SetBlackColor (float newAlpha) {
		blackFader.GetComponent<Renderer>().material.color = new Color(0, 0, 0, newAlpha);
	}
	
	public void LoadingScreen () {
		Application.LoadLevel("LoadMainGame");
	}
}
