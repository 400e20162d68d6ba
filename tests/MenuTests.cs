using System.IO;
using Xunit;

public class MenuTests
{
	[Fact]
	public void OptionsCycleApplySavesAndCancelDiscards()
	{
		using (Game game = new Game("MainMenu")) {
			game.Do("click Options", "click Resolution", "click \"Music Volume\"", "click Fullscreen");
			Assert.True(game.Sees("Resolution: 1920 x 1080"));
			Assert.True(game.Sees("Music Volume: 0"));
			Assert.True(game.Sees("Fullscreen: Yes"));
			game.Do("click Apply");
			Assert.Contains("CosplayMakerMusic=0", File.ReadAllText("playerprefs.txt"));
			Assert.True(game.Sees("New Game"));

			game.Do("click Options", "click \"Sound Volume\"", "click Cancel");
			Assert.Contains("CosplayMakerSound=10", File.ReadAllText("playerprefs.txt"));
		}
	}

	[Fact]
	public void MenuItemsRequestTheirScenesAndExitQuits()
	{
		using (Game game = new Game("MainMenu")) {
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
