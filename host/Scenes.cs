// The example host: the scene builders for the menu, the intro and the loading screen. The room
// is built by RoomScene. The sign-up, credits, computer and comedy scenes are not in these files.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder runs when Engine loads its registered name and creates that scene's objects from
/// code.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		// These names are what LoadScene accepts; "MainGame" is built by RoomScene.Build.
		Engine.RegisterScene("MainMenu", MainMenuScene);
		Engine.RegisterScene("Intro", IntroScene);
		Engine.RegisterScene("LoadMainGame", LoadMainGameScene);
		Engine.RegisterScene("MainGame", RoomScene.Build);
	}

	static Text UiText(string name, Transform parent, float x, float y, string text)
	{
		Text label = Build.Add<Text>(Build.Make(name, parent, x, y));
		label.text = text;
		return label;
	}

	/// <summary>
	/// The label is also the object's name, so a command can target "New Game" by either. The two
	/// method names are given to a MenuButton that points at the target object.
	/// </summary>
	static void MenuItem(string text, Transform parent, float x, float y, GameObject target, string enterMethod, string clickMethod)
	{
		AddMenuButton(UiText(text, parent, x, y, text).gameObject, target, enterMethod, clickMethod);
	}

	static void MainMenuScene()
	{
		// Each scene makes its own active camera at the origin. Runner needs one to judge
		// visibility and uses Camera.main to place the mouse.
		Build.Camera("Main Camera", 0f, 0f, true);
		GameObject menuObject = Build.Make("Menu", null, 0f, 0f);
		MainMenu menu = Build.Add<MainMenu>(menuObject);
		menu.scaler = Build.Add<CanvasScaler>(menuObject);
		menu.musicSource = Build.Audio("Music", menuObject.transform, Build.Clips(120f, "Menu Theme"));
		menu.soundSource = Build.Audio("Sound", menuObject.transform, Build.Clips(0.2f, "Click"));
		Build.Text("Title", menuObject.transform, -5f, 3f, "MAIN MENU");

		// The menu code moves its selectors 30 local units a slot, so both menus are laid out in
		// those units and scaled to the view.
		GameObject main = Build.Make("Main Menu", menuObject.transform, 4f, 0f);
		// 30 local units make one world unit. New Game at local (0,60) sits at world (4,2), and
		// Continue at local (90,60) sits at world (7,2).
		main.transform.localScale = Vector3.one * (1f / 30f);
		menu.mainMenu = main;
		menu.menuSelect = Build.Picture("Menu Select", main.transform, -60f, 60f, Build.Sprite("selector")).gameObject;
		MenuItem("New Game", main.transform, 0f, 60f, menuObject, "menuSelectNewGame", "menuNewGame");
		MenuItem("Continue", main.transform, 90f, 60f, menuObject, "menuSelectContinue", "menuContinue");
		MenuItem("Options", main.transform, 0f, 30f, menuObject, "menuSelectOptions", "menuOptions");
		MenuItem("Credits", main.transform, 0f, 0f, menuObject, "menuSelectCredits", "menuCredits");
		MenuItem("Exit", main.transform, 0f, -30f, menuObject, "menuSelectExit", "menuExit");

		// With the camera at x 0, x 11 lies past the 10-unit half width that Runner treats as
		// visible, so these options cannot be targeted where they are built.
		GameObject options = Build.Make("Option Menu", menuObject.transform, 11f, 0f);
		options.transform.localScale = Vector3.one * (1f / 30f);
		menu.optionMenu = options;
		menu.optionMenuSelect = Build.Picture("Option Select", options.transform, -60f, 75f, Build.Sprite("selector")).gameObject;
		// The array order, 0 Fullscreen, 1 Resolution, 2 Music and 3 Sound, is not the
		// top-to-bottom order. These labels start empty, so only their names identify them.
		menu.optionValueTextSet = new Text[4];
		menu.optionValueTextSet[0] = UiText("Fullscreen", options.transform, 0f, 45f, string.Empty);
		menu.optionValueTextSet[1] = UiText("Resolution", options.transform, 0f, 75f, string.Empty);
		menu.optionValueTextSet[2] = UiText("Music Volume", options.transform, 0f, -15f, string.Empty);
		menu.optionValueTextSet[3] = UiText("Sound Volume", options.transform, 0f, 15f, string.Empty);
		// The buttons are attached from top to bottom: Resolution at 75, Fullscreen at 45, Sound
		// at 15, Music at -15.
		AddMenuButton(menu.optionValueTextSet[1].gameObject, menuObject, "optionSelectResolution", "optionResolution");
		AddMenuButton(menu.optionValueTextSet[0].gameObject, menuObject, "optionSelectFullscreen", "optionFullscreen");
		AddMenuButton(menu.optionValueTextSet[3].gameObject, menuObject, "optionSelectSound", "optionSound");
		AddMenuButton(menu.optionValueTextSet[2].gameObject, menuObject, "optionSelectMusic", "optionMusic");
		// Apply and Cancel continue the 30-unit steps below Music.
		MenuItem("Apply", options.transform, 0f, -45f, menuObject, "optionSelectApply", "optionApply");
		MenuItem("Cancel", options.transform, 0f, -75f, menuObject, "optionSelectCancel", "optionCancel");
	}

	static void AddMenuButton(GameObject item, GameObject target, string enterMethod, string clickMethod)
	{
		// Stores the object and the two method names that the button is wired to.
		MenuButton button = Build.Add<MenuButton>(item);
		button.target = target;
		button.enterMethod = enterMethod;
		button.clickMethod = clickMethod;
	}

	static void IntroScene()
	{
		Build.Camera("Main Camera", 0f, 0f, true);
		GameObject introObject = Build.Make("Intro", null, 0f, 0f);
		IntroScript intro = Build.Add<IntroScript>(introObject);
		Build.Add<IntroAnimation>(introObject).intro = intro;
		Build.Text("Intro Title", introObject.transform, -3f, 1f, "A story about making costumes");
		// These two are made without a parent at y 30, far outside the view's 5.625-unit half
		// height, so they never count as visible.
		intro.ringPrefab = Build.Picture("Ring", null, 0f, 30f, Build.Sprite("ring")).gameObject;
		intro.circlePrefab = Build.Picture("Circle", null, 0f, 30f, Build.Sprite("circle")).gameObject;
		intro.blackFader = Build.Picture("Black Fader", introObject.transform, 0f, 0f, Build.Sprite("black"), -5f).gameObject;
		intro.loadBar = Build.Text("Load Bar", introObject.transform, -3f, -4f, "Loading").gameObject;
		intro.musicSource = Build.Audio("Intro Music", introObject.transform, Build.Clips(30f, "Intro Theme"));
	}

	static void LoadMainGameScene()
	{
		Build.Camera("Main Camera", 0f, 0f, true);
		GameObject loading = Build.Make("Loading", null, 0f, 0f);
		// LoadMainGame receives the picture as its button; the text below is only a label.
		Build.Add<LoadMainGame>(loading).button = Build.Picture("Loading Button", loading.transform, 0f, 0f, Build.Sprite("button")).gameObject;
		Build.Text("Loading Text", loading.transform, -1f, -1.5f, "Loading...");
	}
}
