using UnityEngine;

public class HUDQuit : MonoBehaviour {

    public MainEngine gameEngine;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Saving comes before exit so the game state is written before the engine shuts down.
    /// </summary>
    public void Yes() {
        DataModel.SaveGame();
        gameEngine.ExitGame();
    }

    public void No() {
        gameEngine.ToggleBar("0");
    }
}
