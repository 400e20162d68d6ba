/*
 * Drives the menu scenes through a Game harness that takes clicks, hovers, keys and waits as text
 * commands, then checks the screen, the log and playerprefs.txt. Each test owns its Game in a
 * using block, and Restart reloads a scene while the stored preferences stay.
 */
using System.IO;
using Xunit;

public class MenuTests
{
	[Fact]
	public void OptionsCycleApplySavesAndCancelDiscards()
	{
		using (Game game = new Game("MainMenu")) {
			// Each click steps one option once, and the asserts show the values reached from the
			// defaults; only Apply writes them to the prefs file.
			game.Do("click Options", "click Resolution", "click \"Music Volume\"", "click Fullscreen");
			Assert.True(game.Sees("Resolution: 1920 x 1080"));
			Assert.True(game.Sees("Music Volume: 0"));
			Assert.True(game.Sees("Fullscreen: Yes"));
			game.Do("click Apply");
			Assert.Contains("CosplayMakerMusic=0", File.ReadAllText("playerprefs.txt"));
			Assert.True(game.Sees("New Game"));

			// Sound Volume is stepped and then cancelled, so the file must still hold the earlier
			// 10.
			game.Do("click Options", "click \"Sound Volume\"", "click Cancel");
			Assert.Contains("CosplayMakerSound=10", File.ReadAllText("playerprefs.txt"));

			game.Restart("MainMenu");
			game.Do("click Options");
			Assert.True(game.Sees("Resolution: 1920 x 1080"));
		}
	}

	/// <summary>
	/// Heights are compared to two decimal places, after a one-second wait that lets the selector
	/// finish moving.
	/// </summary>
	static float Y(string name)
	{
		return Game.Part<UnityEngine.Transform>(name).position.y;
	}

	[Fact]
	public void SelectorsMoveBesideTheHoveredItem()
	{
		using (Game game = new Game("MainMenu")) {
			foreach (string item in new[] { "Exit", "Continue" }) {
				game.Do("hover " + item, "wait 1");
				Assert.Equal(Y(item), Y("Menu Select"), 2);
			}
			game.Do("click Options", "hover Cancel", "wait 1");
			Assert.Equal(Y("Cancel"), Y("Option Select"), 2);
		}
	}

	[Fact]
	public void MenuItemsRequestTheirScenesAndExitQuits()
	{
		using (Game game = new Game("MainMenu")) {
			// None of these scenes is in the test build, so each request shows up as the error
			// text and the menu stays loaded.
			Assert.Contains("Scene 'SignUp' is not in this build", game.Do("click \"New Game\""));
			Assert.Contains("Scene 'SignUp' is not in this build", game.Do("click Continue"));
			Assert.Contains("Scene 'Credits' is not in this build", game.Do("click Credits"));
			Assert.Contains("Scene MainMenu", game.Look());
			game.Do("click Exit");
			Assert.True(game.runner.Stopped);
		}
	}

	[Fact]
	public void IntroSkipsThroughLoadingIntoTheRoom()
	{
		using (Game game = new Game("Intro")) {
			game.Do("key space", "wait 0.5");
			Assert.Contains("Scene LoadMainGame", game.Look());
			game.Do("wait 1");
			Assert.Contains("Scene MainGame", game.Look());
		}
	}
}
