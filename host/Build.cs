// The example host: helpers that make the scene objects the scripts expect, with placeholder
// sprites and clips named as the data and code ask for them.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Creates Unity scene objects for the example host. Each helper makes a named GameObject at a
/// local position under an optional parent, adds the components a script expects and returns the
/// component. Text, Picture, Collider and Button build on Make and Add, so a button is a text mesh
/// with a box collider on a layer plus a HUDTextButton. Sprites and clips are blank objects that
/// carry only a name, and clips also a length. The Data helpers read CSV files from a Data folder
/// under the program's base directory.
/// </summary>
public static class Build
{
	/// <summary>
	/// Layer numbers are used both for GameObject.layer and, shifted as 1 &lt;&lt; layer, for
	/// masks: 1 &lt;&lt; 5 is 32 for the GUI and 1 &lt;&lt; 8 is 256 for drop targets.
	/// </summary>
	public const int GuiLayer = 5;
	public const int DropLayer = 8;

	public static GameObject Make(string name, Transform parent, float x, float y, float z = 0f)
	{
		GameObject made = new GameObject(name);
		if (parent != null) {
			made.transform.parent = parent;
		}
		// For a root object the local position is also its world position.
		made.transform.localPosition = new Vector3(x, y, z);
		return made;
	}

	public static T Add<T>(GameObject target) where T : Component, new()
	{
		return target.AddComponent<T>();
	}

	public static TextMesh Text(string name, Transform parent, float x, float y, string text, float z = 0f)
	{
		TextMesh mesh = Add<TextMesh>(Make(name, parent, x, y, z));
		Add<MeshRenderer>(mesh.gameObject);
		mesh.text = text;
		return mesh;
	}

	public static SpriteRenderer Picture(string name, Transform parent, float x, float y, Sprite sprite = null, float z = 0f)
	{
		SpriteRenderer picture = Add<SpriteRenderer>(Make(name, parent, x, y, z));
		picture.sprite = sprite;
		return picture;
	}

	public static BoxCollider Collider(GameObject target, float width, float height, int layer = GuiLayer)
	{
		BoxCollider box = Add<BoxCollider>(target);
		box.size = new Vector3(width, height, 1f);
		target.layer = layer;
		return box;
	}

	/// <summary>
	/// A text button of the game's own kind (HUDTextButton) with a collider on the GUI layer.
	/// </summary>
	public static HUDTextButton Button(string text, Transform parent, float x, float y, GameObject target, string command, string argument = "", int modal = 0, float z = 0f)
	{
		TextMesh mesh = Text(text, parent, x, y, text, z);
		// Width grows with the label at 0.2 per character plus 0.2, and never drops below 0.6.
		// "OK" gets 0.6 and "Make This Costume" (17 characters) gets 3.6, while the height is
		// fixed at 0.4.
		Collider(mesh.gameObject, Math.Max(0.6f, 0.2f * text.Length + 0.2f), 0.4f);
		HUDTextButton button = Add<HUDTextButton>(mesh.gameObject);
		button.commandTarget = target;
		button.command = command;
		button.commandArgument = argument;
		button.modalID = modal;
		return button;
	}

	public static Sprite Sprite(string name)
	{
		return new Sprite { name = name };
	}

	public static Sprite[] Sprites(IEnumerable<string> names)
	{
		List<Sprite> sprites = new List<Sprite>();
		foreach (string name in names) {
			sprites.Add(Sprite(name));
		}
		return sprites.ToArray();
	}

	public static AudioClip[] Clips(float length, params string[] names)
	{
		List<AudioClip> clips = new List<AudioClip>();
		foreach (string name in names) {
			clips.Add(new AudioClip { name = name, length = length });
		}
		return clips.ToArray();
	}

	public static AudioSource Audio(string name, Transform parent, params AudioClip[] clips)
	{
		AudioSource source = Add<AudioSource>(Make(name, parent, 0f, 0f));
		// The source takes only the first clip; with no clips it has none.
		source.clip = clips.Length > 0 ? clips[0] : null;
		return source;
	}

	public static Camera Camera(string name, float x, float y, bool main = false)
	{
		Camera view = Add<Camera>(Make(name, null, x, y, -10f));
		if (main) {
			view.gameObject.tag = "MainCamera";
		}
		return view;
	}

	public static string DataPath(string file)
	{
		// Files are looked up under the program's base directory, not the working directory.
		return Path.Combine(AppContext.BaseDirectory, "Data", file);
	}

	public static TextAsset Data(string file)
	{
		return new TextAsset(File.ReadAllText(DataPath(file)));
	}

	/// <summary>
	/// The first column of a data file, header and empty rows left out: the ids that placeholders
	/// are named after.
	/// </summary>
	public static List<string> DataIDs(string file, int column = 0)
	{
		List<string> ids = new List<string>();
		string[,] grid = CSVReader.SplitCsvGrid(File.ReadAllText(DataPath(file)));
		// The grid is indexed [column, row]. Row 0 is the header and is skipped, and blank cells
		// are left out, so the ids keep file order with no gaps.
		for (int row = 1; row < grid.GetLength(1); row++) {
			if (grid[column, row].Length > 0) {
				ids.Add(grid[column, row]);
			}
		}
		return ids;
	}
}
