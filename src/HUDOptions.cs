/*
 * Runs the settings panel for fullscreen, resolution, music volume and sound volume. Row widgets
 * are cloned from templates on the first show. Each left and right arrow carries its row number as
 * a string, which PressLeft and PressRight switch on to change pending values that UpdateDisplay
 * shows. Apply pushes the pending values to the screen and engine and saves them to PlayerPrefs,
 * while Cancel only closes the bar. LoadOptions restores saved values at Start and on every show,
 * which drops any changes that were not applied.
 */
using UnityEngine;

public class HUDOptions : MonoBehaviour {

	public MainEngine gameEngine;
	public GameObject optionName;
	public GameObject optionValue;
	public GameObject optionLeft;
	public GameObject optionRight;
	/// <summary>
	/// Value texts by row, indexed with optionIndex.
	/// </summary>
	private TextMesh[] optionValueTextSet;
	
	private bool populated = false;
	/// <summary>
	/// Position of the chosen resolution in Screen.resolutions, or -1 when the current size matches
	/// none of them.
	/// </summary>
	private int currentScreenIndex = -1;
	private bool currentFull;
	private int currentWidth;
	private int currentHeight;
	private int currentMusic;
	private int currentSound;

	void Start () {
		LoadOptions();
	}
	
	void Update () {
	
	}
	
	public void ShowScreen() {
		if(!populated) {
			Populate();
			populated = true;
		}
		LoadOptions();

		currentScreenIndex = -1;
		Resolution[] _screenSet = Screen.resolutions;
		// If the current size appears more than once in the list, the last match wins.
		for(int i = 0; i < _screenSet.Length; i++) {
			if(_screenSet[i].width == Screen.width && _screenSet[i].height == Screen.height) {
				currentScreenIndex = i;
			}
		}
		currentFull = Screen.fullScreen;
		currentWidth = Screen.width;
		currentHeight = Screen.height;
		UpdateDisplay();
	}
	
	/// <summary>
	/// Builds four rows, each 0.6 below the last, by copying the name, value and both arrow
	/// templates. The templates are hidden afterwards.
	/// </summary>
	private void Populate() {
		int _setLength = 4;
		float _offset = 0.6f;
		optionValueTextSet = new TextMesh[_setLength];
		for(int i = 0; i < _setLength; i++) {
			GameObject _newOption = Instantiate(optionName) as GameObject;
			_newOption.transform.parent = transform;
			_newOption.transform.localPosition = optionName.transform.localPosition - (new Vector3(0f, _offset, 0f) * i);
			TextMesh _optionMesh = _newOption.GetComponent<TextMesh>();
			_optionMesh.text = OptionNameString(i);
			
			GameObject _newValue = Instantiate(optionValue) as GameObject;
			_newValue.transform.parent = transform;
			_newValue.transform.localPosition = optionValue.transform.localPosition - (new Vector3(0f, _offset, 0f) * i);
			optionValueTextSet[i] = _newValue.GetComponent<TextMesh>();
			
			GameObject _newLeft = Instantiate(optionLeft) as GameObject;
			_newLeft.transform.parent = transform;
			_newLeft.transform.localPosition = optionLeft.transform.localPosition  - (new Vector3(0f, _offset, 0f) * i);
			_newLeft.SendMessage("SetCommandArgument", i.ToString());
			
			GameObject _newRight = Instantiate(optionRight) as GameObject;
			_newRight.transform.parent = transform;
			_newRight.transform.localPosition = optionRight.transform.localPosition - (new Vector3(0f, _offset, 0f) * i);
			_newRight.SendMessage("SetCommandArgument", i.ToString());
			
		}
		optionName.SetActive(false);
		optionValue.SetActive(false);
		optionLeft.SetActive(false);
		optionRight.SetActive(false);
		
	}
	
	private void UpdateDisplay() {
	
		if(currentFull == true) {
			optionValueTextSet[(int)optionIndex.FULLSCREEN].text = "Fullscreen";
		} else {
			optionValueTextSet[(int)optionIndex.FULLSCREEN].text = "Windowed";
		}
	
		if(currentScreenIndex >= 0) {
			Resolution[] _screenSet = Screen.resolutions;
			optionValueTextSet[(int)optionIndex.RESOLUTION].text = _screenSet[currentScreenIndex].width + " x " + _screenSet[currentScreenIndex].height;
		} else {
			// With no matching list entry, the raw width and height are shown instead.
			optionValueTextSet[(int)optionIndex.RESOLUTION].text = currentWidth + " x " + currentHeight;
		}
	
		optionValueTextSet[(int)optionIndex.MUSIC].text = currentMusic.ToString();
		optionValueTextSet[(int)optionIndex.SOUND].text = currentSound.ToString();
	}
	
	/// <summary>
	/// Both arrows flip fullscreen. Resolution and volume step through their range and wrap, so
	/// music at 0 goes to 10. From index -1, a left press goes to the last resolution and a right
	/// press to the first.
	/// </summary>
	public void PressLeft(string optionID) {
		switch(optionID) {
			case "0":
				currentFull = !currentFull;
				break;
			case "1":
				Resolution[] _screenSet = Screen.resolutions;
				currentScreenIndex--;
				if(currentScreenIndex < 0) {
					currentScreenIndex = _screenSet.Length - 1;
				}
				currentWidth = _screenSet[currentScreenIndex].width;
				currentHeight = _screenSet[currentScreenIndex].height;
				break;
			case "2":
				currentMusic--;
				if(currentMusic < 0) { currentMusic = 10; }
				break;
			case "3":
				currentSound--;
				if(currentSound < 0) { currentSound = 10; }
				break;
		}
		
		UpdateDisplay();
	}
	
	public void PressRight(string optionID) {
		switch(optionID) {
			case "0":
				currentFull = !currentFull;
				break;
			case "1":
				Resolution[] _screenSet = Screen.resolutions;
				currentScreenIndex++;
				if(currentScreenIndex >= _screenSet.Length) {
					currentScreenIndex = 0;
				}
				currentWidth = _screenSet[currentScreenIndex].width;
				currentHeight = _screenSet[currentScreenIndex].height;
				break;
			case "2":
				currentMusic++;
				if(currentMusic > 10) { currentMusic = 0; }
				break;
			case "3":
				currentSound++;
				if(currentSound > 10) { currentSound = 0; }
				break;
		}
		
		UpdateDisplay();
	}
	
	private string OptionNameString(int optionID) {
		string _return = string.Empty;
		switch(optionID) {
			case (int)optionIndex.FULLSCREEN:
				_return = "Fullscreen";
				break;
			case (int)optionIndex.RESOLUTION:
				_return = "Resolution";
				break;
			case (int)optionIndex.MUSIC:
				_return = "Music Volume";
				break;
			case (int)optionIndex.SOUND:
				_return = "Sound Volume";
				break;
		}
		return _return;
	}
	
	/// <summary>
	/// Volumes and the bar are only handled when gameEngine is set; the resolution is applied and
	/// all values are saved either way.
	/// </summary>
	public void Apply() {
		Screen.SetResolution(currentWidth, currentHeight, currentFull);
		if(gameEngine != null) {
			gameEngine.SetMusicVolume(currentMusic);
			gameEngine.SetSoundVolume(currentSound);
		}
		if(gameEngine != null) {
			gameEngine.HideBar();
		}
		SaveOptions();
	}
	
	public void SaveOptions() {
		if(currentFull) {
			PlayerPrefs.SetInt("CosplayMakerFull", 1);
		} else {
			PlayerPrefs.SetInt("CosplayMakerFull", 0);
		}
		PlayerPrefs.SetInt("CosplayMakerWidth", currentWidth);
		PlayerPrefs.SetInt("CosplayMakerHeight", currentHeight);
		PlayerPrefs.SetInt("CosplayMakerMusic", currentMusic);
		PlayerPrefs.SetInt("CosplayMakerSound", currentSound);

	}
	
	public void LoadOptions() {
		
		// Volumes default to 10, the top of the 0 to 10 range the arrows allow, and always load.
		currentMusic = PlayerPrefs.GetInt("CosplayMakerMusic", 10);
		currentSound = PlayerPrefs.GetInt("CosplayMakerSound", 10);
		if(gameEngine != null) {
			gameEngine.SetMusicVolume(currentMusic);
			gameEngine.SetSoundVolume(currentSound);
		}

		// Resolution is restored only after a save has written the fullscreen key; until then the
		// screen is left as it is, and missing sizes fall back to 1280 x 720.
		if(PlayerPrefs.HasKey("CosplayMakerFull")) {

			if(PlayerPrefs.GetInt("CosplayMakerFull", 0) == 1) {
				currentFull = true;
			} else {
				currentFull = false;
			}
			currentWidth = PlayerPrefs.GetInt("CosplayMakerWidth", 1280);
			currentHeight = PlayerPrefs.GetInt("CosplayMakerHeight", 720);
			Screen.SetResolution(currentWidth, currentHeight, currentFull);
		} 
		
	}
	
	/// <summary>
	/// Pending changes are not reverted here; the next ShowScreen reloads the saved values.
	/// </summary>
	public void Cancel() {
		if(gameEngine != null) {
			gameEngine.HideBar();
		}
	}
	
}
