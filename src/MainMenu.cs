/*
 * Runs the title menu and its options panel. Both panels slide sideways by 7 units with iTween
 * from x positions recorded in Start, and a selector marker slides 30 units per row to the hovered
 * entry. Options are edited in the current* fields and shown by UpdateDisplay. Only ApplyOptions
 * pushes them to the screen and audio sources and writes them to PlayerPrefs, which LoadOptions
 * reads back on start.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {

	public GameObject menuSelect;
	private float startSelectY;

	public GameObject mainMenu;
	private float mainMenuStartX;

	public GameObject optionMenuSelect;
	private float optionSelectStartY;

	public GameObject optionMenu;
	private float optionMenuStartX;

	public Text[] optionValueTextSet;

	public AudioSource musicSource;
	public AudioSource soundSource;

	public CanvasScaler scaler;

	/// <summary>
	/// Index into Screen.resolutions of the chosen mode, or -1 when the window size matches none of
	/// them.
	/// </summary>
	private int currentScreenIndex = -1;
	
	private bool currentFull;
	private int currentWidth;
	private int currentHeight;
	private int currentMusic;
	private int currentSound;

	// Use this for initialization
	void Start () 
	{
		Cursor.visible = true;
		startSelectY = menuSelect.transform.localPosition.y;
		mainMenuStartX = mainMenu.transform.position.x;
		optionMenuStartX = optionMenu.transform.position.x;
		optionSelectStartY = optionMenuSelect.transform.localPosition.y;
		// Drifts the whole menu 0.1 units back and forth, 30 seconds per leg, with no end.
		iTween.MoveBy(gameObject, iTween.Hash("amount", new Vector3(0.1f, 0.1f, 0.0f), "time", 30f, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.easeInOutQuad));
		currentScreenIndex = -1;

		Resolution[] resolutions = Screen.resolutions;
		for(int index = 0; index < resolutions.Length; index++)
		{
			// If several entries share this size (for example, with different refresh rates), the
			// last one is kept.
			if(resolutions[index].width == Screen.width && resolutions[index].height == Screen.height)
			{
				currentScreenIndex = index;
			}
		}

		LoadOptions();

		// Read after LoadOptions, so these values come from Screen rather than from the saved
		// settings.
		currentFull = Screen.fullScreen;
		currentWidth = Screen.width;
		currentHeight = Screen.height;

		UpdateDisplay();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void UpdateDisplay()
	{
		if(currentFull) { optionValueTextSet[0].text = "Fullscreen: Yes"; }
		else { optionValueTextSet[0].text = "Fullscreen: No"; }

		// Falls back to the raw width and height when no listed mode matched.
		if(currentScreenIndex >= 0)
		{
			optionValueTextSet[1].text = "Resolution: " + Screen.resolutions[currentScreenIndex].width + " x " + Screen.resolutions[currentScreenIndex].height;
		}
		else
		{
			optionValueTextSet[1].text = "Resolution: " + currentWidth + " x " + currentHeight;
		}

		optionValueTextSet[2].text = "Music Volume: " + currentMusic.ToString();
		optionValueTextSet[3].text = "Sound Volume: " + currentSound.ToString();
	}

	public void hideMainMenu()
	{
		iTween.Stop(menuSelect);
		iTween.MoveTo(mainMenu, iTween.Hash("x", mainMenuStartX + 7f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutQuad));
	}

	public void showMainMenu()
	{
		iTween.Stop(menuSelect);
		iTween.MoveTo(mainMenu, iTween.Hash("x", mainMenuStartX, "time", 0.5f, "easetype", iTween.EaseType.easeInOutQuad));
	}

	public void menuSelectNewGame()
	{
		moveSelect(0);
	}

	public void menuSelectContinue()
	{
		moveSelect(0);
	}

	public void menuSelectOptions()
	{
		moveSelect(1);
	}

	public void menuSelectCredits()
	{
		moveSelect(2);
	}

	public void menuSelectExit()
	{
		moveSelect(3);
	}

	public void moveSelect(float moveValue)
	{
		// Rows are 30 units apart in local y, so row 3 sits 90 below the recorded start.
		iTween.MoveTo(menuSelect, iTween.Hash("y", startSelectY - (moveValue * 30f), "time", 0.3f, "easetype", iTween.EaseType.easeInOutQuad, "islocal", true));
	}

	public void menuNewGame()
	{
		Application.LoadLevel("SignUp");
	}

	public void menuContinue()
	{
		Application.LoadLevel("SignUp");
	}

	public void menuOptions()
	{
		PlayClick();
		hideMainMenu();
		showOptionMenu();
	}

	public void menuExit()
	{
		Application.Quit();
	}

	public void menuCredits()
	{
		Application.LoadLevel("Credits");
	}

	public void hideOptionMenu()
	{
		iTween.Stop(optionMenuSelect);
		iTween.MoveTo(optionMenu, iTween.Hash("x", optionMenuStartX, "time", 0.5f, "easetype", iTween.EaseType.easeInOutQuad));
	}

	public void showOptionMenu()
	{
		iTween.Stop(optionMenuSelect);
		iTween.MoveTo(optionMenu, iTween.Hash("x", optionMenuStartX - 7f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutQuad));
	}

	public void moveOptionSelect(float moveValue)
	{
		iTween.MoveTo(optionMenuSelect, iTween.Hash("y", optionSelectStartY - (moveValue * 30f), "time", 0.3f, "easetype", iTween.EaseType.easeInOutQuad, "islocal", true));
	}

	public void optionResolution()
	{
		Resolution[] resolutions = Screen.resolutions;
		// Wraps to 0 after the last mode; starting from -1, the first press picks mode 0.
		currentScreenIndex++;
		if(currentScreenIndex >= resolutions.Length) { currentScreenIndex = 0; }

		currentWidth = resolutions[currentScreenIndex].width;
		currentHeight = resolutions[currentScreenIndex].height;

		UpdateDisplay();
	}
	
	public void optionFullscreen()
	{
		PlayClick();
		currentFull = !currentFull;
		UpdateDisplay();
	}

	public void optionSound()
	{
		PlayClick();
		currentSound++;
		// Volume steps from 0 to 10 and wraps from 10 back to 0.
		if(currentSound > 10) { currentSound = 0; }
		UpdateDisplay();
	}
	
	public void optionMusic()
	{
		PlayClick();
		currentMusic++;
		if(currentMusic > 10) { currentMusic = 0; }
		UpdateDisplay();
	}

	public void optionApply()
	{
		PlayClick();
		ApplyOptions();
		iTween.Stop(optionMenuSelect);
		hideOptionMenu();
		showMainMenu();
	}

	/// <summary>
	/// Closes the panel without applying or saving; the edited values stay in the fields until the
	/// next apply or scene load.
	/// </summary>
	public void optionCancel()
	{
		PlayClick();
		iTween.Stop(optionMenuSelect);
		hideOptionMenu();
		showMainMenu();
	}
	
	public void optionSelectResolution()
	{
		moveOptionSelect(0);
	}
	
	public void optionSelectFullscreen()
	{
		moveOptionSelect(1);
	}

	public void optionSelectSound()
	{
		moveOptionSelect(2);
	}
	
	public void optionSelectMusic()
	{
		moveOptionSelect(3);
	}

	public void optionSelectApply()
	{
		moveOptionSelect(4);
	}

	public void optionSelectCancel()
	{
		moveOptionSelect(5);
	}

	public void ApplyOptions()
	{
		Screen.SetResolution(currentWidth, currentHeight, currentFull);
		// The 0 to 10 steps map to AudioSource volume 0.0 to 1.0, so 7 gives 0.7.
		musicSource.volume = currentMusic / 10f;
		soundSource.volume = currentSound / 10f;

		SaveOptions();
	}

	public void SaveOptions()
	{
		// Full screen is stored as 1 or 0 because PlayerPrefs has no bool type.
		if(currentFull)
		{
			PlayerPrefs.SetInt("CosplayMakerFull", 1);
		}
		else
		{
			PlayerPrefs.SetInt("CosplayMakerFull", 0);
		}
		PlayerPrefs.SetInt("CosplayMakerWidth", currentWidth);
		PlayerPrefs.SetInt("CosplayMakerHeight", currentHeight);
		PlayerPrefs.SetInt("CosplayMakerMusic", currentMusic);
		PlayerPrefs.SetInt("CosplayMakerSound", currentSound);
	}
	
	public void LoadOptions()
	{
		currentMusic = PlayerPrefs.GetInt("CosplayMakerMusic", 10);
		currentSound = PlayerPrefs.GetInt("CosplayMakerSound", 10);
		musicSource.volume = currentMusic / 10f;
		soundSource.volume = currentSound / 10f;
		// SaveOptions writes all keys together, so the fullscreen key shows that display settings
		// were saved; without it the current screen mode is left alone. Volumes default to 10
		// (full) either way.
		if(PlayerPrefs.HasKey("CosplayMakerFull"))
		{
			if(PlayerPrefs.GetInt("CosplayMakerFull", 0) == 1)
			{
				currentFull = true;
			}
			else
			{
				currentFull = false;
			}
			currentWidth = PlayerPrefs.GetInt("CosplayMakerWidth", 1280);
			currentHeight = PlayerPrefs.GetInt("CosplayMakerHeight", 720);
			
			Screen.SetResolution(currentWidth, currentHeight, currentFull);
		}
	}

	public void PlayClick()
	{
		soundSource.Play();
	}
}
