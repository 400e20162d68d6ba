/*
 * Covers the main room: starting with and without a save, the hotbar panels, options, quitting,
 * help, the tutorial, screenshots and the progress map. Most tests start from Game.Started(), a
 * room that is already playing, and act on the shared static DataModel between commands. Restart
 * reloads from disk, so anything asserted after it must have been saved.
 */
using System.IO;
using System.Linq;
using Xunit;

public class RoomTests
{
	[Fact]
	public void NewGamePlaysTheIntroStory()
	{
		using (Game game = new Game()) {
			// With no save on disk, the new-game path logs the missing file and queues the first
			// story dialog.
			Assert.Contains("Save File Not Found", game.output);
			Assert.Contains("Playing Dialog STORY1", game.output);
			game.Do("wait 2");
			Assert.True(game.Sees("I have always loved costumes. This year I am going to make my own!"));
			game.Dismiss();
			// Dismissing the opening dialog moves the story from 0 to 1.
			Assert.Equal(1, DataModel.storyState);
		}
	}

	[Fact]
	public void SavedGameLoadsBackMoneyCostumeAndUnlocks()
	{
		using (Game game = Game.Started()) {
			// Picks the sailor pattern as the current costume, then reopens Ideas so that panel
			// closes again before the shop is used.
			game.Do("click Ideas", "click \"Sailor Uniform\"", "click \"Make This Costume\"", "click OK", "click Ideas");
			game.Do("click Shop", "click Materials", "click Cotton", "click Buy");

			// Nothing is saved explicitly here, so these values only survive if making a choice or
			// buying already writes the save.
			game.Restart();
			Assert.DoesNotContain("Playing Dialog STORY1", game.output);
			// After buying one black cotton, money reads $95 and the stock count is 1.
			Assert.True(game.Sees("$95"));
			Assert.True(game.Sees("Sailor Uniform"));
			Assert.True((bool)DataModel.unlockedCostumes["sailor"]);
			Assert.Equal(1, ((PlayerStock)DataModel.playerStock["cotton-black"]).quantity);
		}
	}

	[Fact]
	public void EachHotbarPanelOpensAndClosesOnTheSecondClick()
	{
		using (Game game = Game.Started()) {
			// The two arrays pair up by index, so a button and its panel title must stay in the
			// same position in both.
			string[] buttons = { "Stats", "Schedule", "Shop", "Wardrobe", "Contacts", "Ideas", "Calendar", "Options", "Quit", "Progress" };
			string[] titles = { "PLAYER STATS", "SCHEDULE", "SHOPPING", "WARDROBE", "CONTACTS", "IDEAS", "CALENDAR", "OPTIONS", "QUIT", "PROGRESS" };
			for (int i = 0; i < buttons.Length; i++) {
				game.Do("click " + buttons[i]);
				Assert.True(game.Sees(titles[i]), titles[i]);
				game.Do("click " + buttons[i]);
				// A second click on the same button must close the panel it opened.
				Assert.False(game.Sees(titles[i]), titles[i]);
			}
			// Any exception raised while toggling panels would appear in the captured log.
			Assert.DoesNotContain("Exception", game.output);
		}
	}

	[Fact]
	public void PlayerStatsShowSkillsInspirationObjectiveAndCostumes()
	{
		using (Game game = Game.Started()) {
			// A skill level of 0.5 is expected to show as 50%.
			DataModel.skillLevels[0] = 0.5f;
			game.Do("click Stats");
			Assert.True(game.Sees("Sewing"));
			Assert.True(game.Sees("50%"));
			Assert.True(game.Sees("0 of 1 pts"));
			Assert.True(game.Sees("Sign up for an event on the calendar and attend it."));
			Assert.True(game.Sees("Costumes made:"));
		}
	}

	[Fact]
	public void InGameOptionsChangeApplyAndCancel()
	{
		using (Game game = Game.Started()) {
			game.Do("click Options");
			Assert.True(game.Sees("Music Volume"));
			// The right arrow clone is found at 4,0.8, and the clicks below reach the arrows by
			// those coordinates rather than by name.
			Assert.Contains(">(Clone) at 4,0.8;", game.Do("show \"Options Panel\""));
			// After these steps the prefs file must show fullscreen at 1 and music at 9.
			game.Do("click \"<(Clone)\"", "click 4,0.8", "click -0.5,0.8", "click -0.5,0.8", "click Apply");
			Assert.False(game.Sees("OPTIONS"));
			Assert.Contains("CosplayMakerFull=1", File.ReadAllText("playerprefs.txt"));
			Assert.Contains("CosplayMakerMusic=9", File.ReadAllText("playerprefs.txt"));

			// Changes made before Cancel are discarded, and the panel must still open again
			// afterwards.
			game.Do("click Options", "click \"<(Clone)\"", "click Cancel", "click Options");
			Assert.True(game.Sees("Fullscreen"));
		}
	}

	[Fact]
	public void QuitYesSavesAndQuitsAndNoCloses()
	{
		using (Game game = Game.Started()) {
			// No only closes the dialog; the runner keeps going and no save is required.
			game.Do("click Quit", "click No");
			Assert.False(game.Sees("QUIT"));
			Assert.False(game.runner.Stopped);
			game.Do("click Quit", "click Yes");
			Assert.True(game.runner.Stopped);
			// Yes writes slot 1 to CosplayMaker1.sav before stopping the runner.
			Assert.True(File.Exists("CosplayMaker1.sav"));
		}
	}

	[Fact]
	public void HelpShowsItsTextAndCloses()
	{
		using (Game game = Game.Started()) {
			game.Do("click Schedule", "click ?");
			Assert.Contains("Plan your week", game.Look());
			game.Do("click \"Close Help\"");
			Assert.DoesNotContain("Plan your week", game.Look());
		}
	}

	[Fact]
	public void TutorialStepsAdvance()
	{
		using (Game game = Game.Started()) {
			Assert.True(game.Sees("1) Select a costume to make from / IDEAS."));
			game.Do("click Ideas", "click \"Make This Costume\"", "click OK", "wait 2");
			// The two-second wait gives the tutorial text time to move on to step 2.
			Assert.Contains("2) In SCHEDULE", game.Look());
		}
	}

	[Fact]
	public void ScreenshotIsSavedWithANotification()
	{
		using (Game game = Game.Started()) {
			game.Do("key ctrl+s", "wait 1");
			Assert.True(game.Sees("Screenshot / Saved"));
			// Exactly one screenshot file is expected, so an older one left in the working
			// directory would fail this.
			Assert.Single(Directory.GetFiles(".", "CosplayMaker-Screenshot-*.png"));
		}
	}

	[Fact]
	public void ProgressMilestonesTickAfterTheirPriorOnesAndDraggingPans()
	{
		using (Game game = Game.Started()) {
			game.Do("click Progress", "wait 1");
			// At the start only the first milestone has a tick.
			Assert.Contains("; Tick at", game.Do("show progressComp1"));
			Assert.DoesNotContain("Tick", game.Do("show progressComp2"));
			DataModel.eventLevel = 3;
			// Closing and reopening the panel rebuilds it from the new eventLevel, which ticks
			// milestone 3 and leaves 4 and the first time milestone unticked.
			game.Do("click Progress", "click Progress", "wait 1");
			Assert.Contains("; Tick at", game.Do("show progressComp3"));
			Assert.DoesNotContain("Tick", game.Do("show progressComp4"));
			Assert.DoesNotContain("Tick", game.Do("show progressTime1"));

			string before = game.Do("show \"Progress Canvas\"");
			// Dragging inside the drag area must move the canvas, so its description changes.
			game.Do("drag \"Progress Drag Area\" Comp1");
			Assert.NotEqual(before, game.Do("show \"Progress Canvas\""));
		}
	}
}
