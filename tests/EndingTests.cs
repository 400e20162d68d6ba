/*
 * Plays the late game through Game's text commands. It checks that upgrades display the chosen
 * costumes and keep them after a restart, that the spending and story achievements are recorded,
 * and that requested scenes are reported by the host as "not in this build" lines in the output.
 */
using System.IO;
using Xunit;

public class EndingTests
{
	[Fact]
	public void DressFormWigHeadAndStatuesShowWhatWasChosenAfterAReload()
	{
		using (Game game = Game.Started()) {
			DataModel.money = 1000;
			game.Do("click Shop", "click Upgrades", "click \"Buy Upgrade\"");
			game.Dismiss();
			game.Do("click wighead", "click \"Buy Upgrade\"");
			game.Dismiss();
			game.Do("click Close", "hover \"Dress Form\"");
			Assert.True(game.Sees("Hang a costume"));
			game.Do("click \"Dress Form\"", "click Down", "click Select");
			Assert.DoesNotContain("Exception", game.output);

			// Puts a pirate costume straight into the wardrobe, so the dress form, wig head and
			// statues have something to select without it being made.
			Game.Hang("pirate", 0.5f);

			game.Do("click \"Dress Form\"", "click \"Deck Pirate\"", "click Select");
			game.Do("click \"Wig Head\"", "click \"Deck Pirate\"", "click Select");
			game.Do("click \"Statue Shelf\"", "click \"Sailor Uniform\"", "click \"Select This Costume\"");
			Assert.False(game.Sees("IDEAS"));

			// The new runner works in the same temporary folder, so the sprites checked below have
			// to come through the restart.
			game.Restart();
			Assert.Contains("sprite pirate", game.Do("show \"Dress Form\""));
			Assert.Contains("sprite pirate", game.Do("show \"Wig Head\""));
			Assert.Contains("sprite sailor", game.Do("show \"Statue 1\""));
		}
	}

	[Fact]
	public void SpendingPastTenThousandRecordsTheSpendAchievement()
	{
		using (Game game = Game.Started()) {
			DataModel.money = 20000;
			game.Do("click Shop", "click Materials", "click \"Long Wig\"");
			for (int buy = 0; buy < 3; buy++) {
				Assert.DoesNotContain("spend10k", Steamworks.SteamUserStats.achievements);
				for (int i = 1; i < 100; i++) {
					// Calls the runner directly rather than Do, so the text of these 99 clicks is
					// not added to output.
					game.runner.Run("click +");
				}
				game.Do("click Buy");
			}
			// Three equal buys total 12000, so each costs 4000. The achievement is still missing
			// at 8000 and appears once spending passes 10000.
			Assert.Equal(12000, DataModel.totalSpend);
			Assert.Contains("spend10k", Steamworks.SteamUserStats.achievements);
		}
	}

	[Fact]
	public void StoryEndingRequestsTheCredits()
	{
		using (Game game = Game.Started()) {
			// One step before the story's end; a week of relaxing moves it to 20.
			DataModel.storyState = 19;
			game.Do("click Schedule", "drag Relax plateDays", "drag Relax plateNights", "drag Relax plateWeekend");
			game.RunWeek();
			Assert.Contains("Scene 'Credits' is not in this build", game.output);
			Assert.Equal(20, DataModel.storyState);
			Assert.Contains("storyDone", Steamworks.SteamUserStats.achievements);
		}
	}

	[Fact]
	public void SecretEndingRequestsItsSceneOnceUnlocked()
	{
		using (Game game = Game.Started()) {
			game.Do("click Shop", "click Upgrades", "click ending", "click \"Buy Upgrade\"");
			Assert.True(game.Sees("Item is currently locked."));
			game.Dismiss();
			DataModel.unlockedUpgrades["ending"] = true;
			Assert.Contains("Scene 'Comedy' is not in this build", game.Do("click \"Buy Upgrade\""));
		}
	}

	[Fact]
	public void ComputerSavesAndRequestsItsScene()
	{
		using (Game game = Game.Started()) {
			Assert.Contains("Scene 'Computer' is not in this build", game.Do("click Computer"));
			Assert.True(File.Exists("CosplayMaker1.sav"));
		}
	}
}
