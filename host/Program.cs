// The example host: plays the engine's part. It starts the menu scene, or the scene named on the
// command line, and reads commands from standard input (see README.md).
using System;

public static class Program
{
	public static void Main(string[] args)
	{
		string output;
		Runner runner = new Runner(args.Length > 0 ? args[0] : "MainMenu", out output);
		Console.Write(output);
		string line;
		while (!runner.Stopped && (line = Console.ReadLine()) != null) {
			Console.Write(runner.Run(line));
		}
	}
}
