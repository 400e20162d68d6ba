using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays a game through the host's runner in a fresh working directory, so that saves and
/// preferences start from nothing.
/// </summary>
public sealed class Game : IDisposable
{
	readonly string home = Directory.GetCurrentDirectory();
	public Runner runner;
	public string output;

	public Game(string scene = "MainGame")
	{
		string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		Directory.SetCurrentDirectory(folder);
		UnityEngine.Random.InitState(1);
		runner = new Runner(scene, out output);
	}

	/// <summary>
	/// A new game in the room, its intro story closed.
	/// </summary>
	public static Game Started()
	{
		Game game = new Game();
		game.Dismiss();
		return game;
	}

	/// <summary>
	/// Puts a finished costume of that pattern into the wardrobe.
	/// </summary>
	public static Costume Hang(string costumeID, float quality)
	{
		Costume made = new Costume { reference = (DataCostume)DataModel.itemCostumes[costumeID], quality = quality };
		DataModel.costumeWardrobe[costumeID] = made;
		return made;
	}

	/// <summary>
	/// Starts the game again in the same working directory, as a player who comes back.
	/// </summary>
	public void Restart(string scene = "MainGame")
	{
		runner = new Runner(scene, out output);
	}

	/// <summary>
	/// Runs command lines and returns all they printed.
	/// </summary>
	public string Do(params string[] lines)
	{
		string printed = string.Empty;
		foreach (string line in lines) {
			printed += runner.Run(line);
		}
		output += printed;
		return printed;
	}

	public string Look()
	{
		return Do("look");
	}

	/// <summary>
	/// Whether a visible text reads exactly so.
	/// </summary>
	public bool Sees(string text)
	{
		return ("\n" + Look()).Contains("\n  " + text + "\n");
	}

	/// <summary>
	/// Clicks through the open dialog and popups until neither is showing.
	/// </summary>
	public void Dismiss()
	{
		for (int i = 0; i < 30 && (Sees("Next") || Sees("OK")); i++) {
			Do(Sees("Next") ? "click Next" : "click OK");
		}
	}

	/// <summary>
	/// Runs a scheduled week to its results, dismissing what shows on the way.
	/// </summary>
	public void RunWeek()
	{
		Do("click \"Run Week\"");
		for (int i = 0; i < 60 && !Look().Contains("WEEK COMPLETE"); i++) {
			Do("wait 3");
			Dismiss();
		}
		Do("wait 1");
	}

	/// <summary>
	/// A component of the scene object with that name.
	/// </summary>
	public static T Part<T>(string name)
	{
		foreach (UnityEngine.GameObject item in UnityEngine.Engine.Objects) {
			if (item.name == name && item.GetComponent<T>() != null) {
				return item.GetComponent<T>();
			}
		}
		return default(T);
	}

	public void Dispose()
	{
		Directory.SetCurrentDirectory(home);
	}
}
