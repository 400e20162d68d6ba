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
	public readonly Runner runner;
	public string output;

	public Game(string scene = "MainGame", int seed = 1)
	{
		string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		Directory.SetCurrentDirectory(folder);
		UnityEngine.Random.InitState(seed);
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

	public void Dispose()
	{
		Directory.SetCurrentDirectory(home);
	}
}
