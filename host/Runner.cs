// The example host: runs the game's frames and turns typed command lines into mouse and keyboard
// input. The program reads them from standard input; tests call Run with the same lines.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Each instance drives one game session through the shared Engine. Run returns what a command
/// printed, and once Stopped is set every later line returns an empty string without running
/// anything.
/// </summary>
public class Runner
{
	/// <summary>
	/// An object counts as on screen within half of each size from an active camera, 10 units
	/// across and 5.625 up or down; the z distance is not checked.
	/// </summary>
	const float ViewWidth = 20f;
	const float ViewHeight = 11.25f;

	/// <summary>
	/// Holds every writable static field of the game's assembly with the value it had at the first
	/// ResetStatics call in the process. Later Runners restore these values, so they start from
	/// that first state rather than from the fields' initialisers. For a reference-type field the
	/// same object is restored, so changes made inside that object are not undone.
	/// </summary>
	static Dictionary<FieldInfo, object> firstStatics;

	public bool Stopped { get; private set; }

	/// <summary>
	/// Starts a new game from nothing: the engine, the game's static state and the Steam
	/// stand-in are reset, the scenes registered, and the first scene runs for a second.
	/// </summary>
	public Runner(string startScene, out string output)
	{
		// Static state is restored before the engine reset and scene registration, so those steps
		// work on restored state.
		ResetStatics();
		Engine.Reset();
		// Achievements earned by an earlier Runner are cleared so they do not carry into this one.
		Steamworks.SteamUserStats.achievements.Clear();
		Scenes.Register();
		// The first scene's load and its first second of frames are captured and handed out
		// through the out parameter.
		output = Capture(() => {
			Engine.LoadScene(startScene);
			Wait(1f);
		});
	}

	/// <summary>
	/// For callers that do not need the startup output.
	/// </summary>
	public Runner(string startScene) : this(startScene, out string ignored)
	{
	}

	static void ResetStatics()
	{
		List<FieldInfo> fields = new List<FieldInfo>();
		foreach (Type type in typeof(DataModel).Assembly.GetTypes()) {
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
				// Constants cannot be set through reflection, and readonly fields are left alone,
				// so only plain static fields are snapshotted and restored.
				if (!field.IsLiteral && !field.IsInitOnly) {
					fields.Add(field);
				}
			}
		}
		if (firstStatics == null) {
			firstStatics = fields.ToDictionary(field => field, field => field.GetValue(null));
		}
		foreach (FieldInfo field in fields) {
			field.SetValue(null, firstStatics[field]);
		}
	}

	static string Capture(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter captured = new StringWriter();
		Console.SetOut(captured);
		// Console.Out is put back even if the action throws, but in that case the captured text is
		// not returned.
		try {
			action();
		} finally {
			Console.SetOut(console);
		}
		return captured.ToString();
	}

	/// <summary>
	/// Runs one command line and returns what it printed, the game's log included.
	/// </summary>
	public string Run(string line)
	{
		List<string> words = Split(line);
		// A blank line or a stopped runner runs no frames.
		if (words.Count == 0 || Stopped) {
			return string.Empty;
		}
		string output = Capture(() => Execute(words));
		// Checked after the command, so a quit the game asks for stops all later commands, as the
		// "quit" command does directly.
		if (Engine.quitRequested) {
			Stopped = true;
		}
		return output;
	}

	void Execute(List<string> words)
	{
		string argument = words.Count > 1 ? words[1] : string.Empty;
		switch (words[0]) {
			case "wait":
				// The invariant culture makes "0.5" parse the same on any system locale.
				Wait(float.Parse(argument, CultureInfo.InvariantCulture));
				break;
			case "click":
				// A frame runs between the move, the press and the release, so the game sees each
				// as a separate frame. A second of frames then follows.
				if (MoveOnto(argument)) {
					Frame();
					Input.PressMouse(true);
					Frame();
					Input.PressMouse(false);
					Frame();
					Wait(1f);
				}
				break;
			case "hover":
				if (MoveOnto(argument)) {
					Frame();
				}
				break;
			case "drag":
				if (MoveOnto(argument)) {
					Frame();
					Input.PressMouse(true);
					Frame();
					// The target is the third word. If it cannot be found, the button is released
					// where the drag started.
					if (MoveOnto(words.Count > 2 ? words[2] : string.Empty)) {
						Frame();
					}
					Input.PressMouse(false);
					Frame();
					Wait(1f);
				}
				break;
			case "key":
				// An unknown key name gives an empty array, so one frame still runs with no key
				// pressed.
				Input.PressKeys(Keys(argument));
				Frame();
				break;
			case "look":
				Look();
				break;
			case "show":
				Show(argument);
				break;
			case "quit":
				Stopped = true;
				break;
			default:
				Console.WriteLine("Unknown command: " + words[0]);
				break;
		}
	}

	static KeyCode[] Keys(string name)
	{
		switch (name) {
			case "space":
				return new[] { KeyCode.Space };
			case "escape":
				return new[] { KeyCode.Escape };
			case "return":
				return new[] { KeyCode.Return };
			case "ctrl+s":
				return new[] { KeyCode.LeftControl, KeyCode.S };
		}
		Console.WriteLine("Unknown key: " + name);
		return new KeyCode[0];
	}

	void Frame()
	{
		// After the game asks to quit, no more frames run, so later waits and clicks do nothing.
		if (!Engine.quitRequested) {
			Engine.Frame();
		}
	}

	void Wait(float seconds)
	{
		// Counts whole frame steps, and the 0.001 margin keeps float rounding from adding one
		// more. With a step of 0.25, "wait 1" runs at t = 0, 0.25, 0.5 and 0.75: four frames. Zero
		// or negative seconds run none.
		for (float t = 0f; t < seconds - 0.001f; t += Engine.frameStep) {
			Frame();
		}
	}

	static List<string> Split(string line)
	{
		List<string> words = new List<string>();
		StringBuilder word = new StringBuilder();
		bool quoted = false;
		// The added space flushes the last word. Quotes toggle and are dropped, so click "New
		// Game" gives two words: click and New Game. An unclosed quote takes the rest of the line.
		foreach (char c in line.Trim() + " ") {
			if (c == '"') {
				quoted = !quoted;
			} else if (c == ' ' && !quoted) {
				if (word.Length > 0) {
					words.Add(word.ToString());
				}
				word.Length = 0;
			} else {
				word.Append(c);
			}
		}
		return words;
	}

	static string Shown(string text)
	{
		// Multi-line text becomes one line, so it can be typed as a target and printed by look.
		return text.Replace("\n", " / ");
	}

	static string TextOf(GameObject item)
	{
		TextMesh mesh = item.GetComponent<TextMesh>();
		UnityEngine.UI.Text label = item.GetComponent<UnityEngine.UI.Text>();
		// A TextMesh wins over a UI Text, and an object with neither has empty text.
		return mesh != null ? mesh.text : (label != null ? label.text : string.Empty);
	}

	/// <summary>
	/// Active and inside the 20 x 11.25 view of an active camera.
	/// </summary>
	static bool Visible(GameObject item)
	{
		if (!item.activeInHierarchy) {
			return false;
		}
		Vector3 place = item.transform.position;
		foreach (GameObject viewer in Engine.Objects) {
			Vector3 eye = viewer.transform.position;
			if (viewer.GetComponent<Camera>() != null && viewer.activeInHierarchy
				&& Math.Abs(place.x - eye.x) <= ViewWidth / 2f && Math.Abs(place.y - eye.y) <= ViewHeight / 2f) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The visible object with that name or text; of several, the one nearest the camera.
	/// </summary>
	static GameObject Find(string target)
	{
		GameObject found = null;
		foreach (GameObject item in Engine.Objects) {
			if ((item.name == target || Shown(TextOf(item)) == target) && Visible(item)
				&& (found == null || item.transform.position.z < found.transform.position.z)) {
				found = item;
			}
		}
		if (found == null) {
			Console.WriteLine("Nothing visible is called \"" + target + "\"");
		}
		return found;
	}

	/// <summary>
	/// Moves the mouse onto a point "x,y" in the room, or onto the object with that name or text.
	/// </summary>
	static bool MoveOnto(string target)
	{
		// "3,-2" is read as x 3 and y -2. Any other text, including a name with one comma and a
		// non-number part, is looked up as an object.
		string[] point = target.Split(',');
		float x, y;
		Vector3 place;
		if (point.Length == 2 && float.TryParse(point[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
			&& float.TryParse(point[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y)) {
			place = new Vector3(x, y, 0f);
		} else {
			GameObject found = Find(target);
			if (found == null) {
				return false;
			}
			place = found.transform.position;
			BoxCollider box = found.GetComponent<BoxCollider>();
			if (box != null) {
				// Aims at the collider's centre scaled by the object's scale; rotation is ignored.
				// A centre of (0,1,0) with a scale of 2 lands 2 units above the object's position.
				place = place + Vector3.Scale(box.center, found.transform.lossyScale);
			}
		}
		Vector3 eye = Camera.main.transform.position;
		// The mouse position is the offset from the main camera in world units. A point at (3,2)
		// with the camera at (1,0) gives (2,2).
		Input.mousePosition = new Vector3(place.x - eye.x, place.y - eye.y, 0f);
		return true;
	}

	static void Look()
	{
		Console.WriteLine("Scene " + Engine.sceneName);
		foreach (GameObject item in Engine.Objects) {
			string text = TextOf(item);
			if (text.Length > 0 && Visible(item)) {
				Console.WriteLine("  " + Shown(text));
			}
		}
	}

	static void Show(string target)
	{
		GameObject found = null;
		foreach (GameObject item in Engine.Objects) {
			// Unlike Find, this ignores visibility. A match replaces the current one only when the
			// current one is inactive and the new one active, so the first active match wins, or
			// else the first match.
			if ((item.name == target || Shown(TextOf(item)) == target) && (found == null || !found.activeInHierarchy && item.activeInHierarchy)) {
				found = item;
			}
		}
		if (found == null) {
			Console.WriteLine("No object is called \"" + target + "\"");
			return;
		}
		StringBuilder line = new StringBuilder(found.name);
		line.Append(found.activeInHierarchy ? " active" : " inactive").Append(" at ").Append(found.transform.position);
		if (TextOf(found).Length > 0) {
			line.Append(" text \"").Append(Shown(TextOf(found))).Append('"');
		}
		SpriteRenderer picture = found.GetComponent<SpriteRenderer>();
		if (picture != null) {
			line.Append(" sprite ").Append(picture.sprite == null ? "none" : picture.sprite.name);
		}
		Renderer look = found.GetComponent<Renderer>();
		if (look != null) {
			line.Append(" colour ").Append(look.material.color);
		}
		SkeletonAnimation skeleton = found.GetComponent<SkeletonAnimation>();
		if (skeleton != null) {
			line.Append(" skin ").Append(skeleton.skeleton.skin).Append(" animation ").Append(skeleton.state.animation);
		}
		List<string> children = new List<string>();
		foreach (GameObject item in Engine.Objects) {
			// Only direct children that are themselves active are listed, with up to two decimals,
			// for example "Hat at 1.5,-2".
			if (item.transform.parent == found.transform && item.activeSelf) {
				children.Add(string.Format(CultureInfo.InvariantCulture, "{0} at {1:0.##},{2:0.##}", item.name, item.transform.position.x, item.transform.position.y));
			}
		}
		if (children.Count > 0) {
			line.Append(" children ").Append(string.Join("; ", children));
		}
		Console.WriteLine(line);
	}
}
