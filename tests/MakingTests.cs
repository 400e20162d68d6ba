/*
 * Drives the costume-making loop through Game's text commands: browsing ideas, buying materials
 * and upgrades, filling the schedule, running a week and wearing a finished costume. Each test
 * checks what the screen shows through Sees and Look, and also the DataModel fields behind it.
 * MakeSailor is the shared first step for tests that need a costume in progress.
 */
using System.Linq;
using Xunit;

public class MakingTests
{
	/// <summary>
	/// Picks the sailor uniform as the costume in progress, uses OK to close the "Now Making"
	/// message, then clicks Ideas once more.
	/// </summary>
	static void MakeSailor(Game game)
	{
		game.Do("click Ideas", "click \"Sailor Uniform\"", "click \"Make This Costume\"", "click OK", "click Ideas");
	}

	[Fact]
	public void IdeasBrowseScrollMakeAndAbandon()
	{
		using (Game game = Game.Started()) {
			game.Do("click Ideas", "click \"Sailor Uniform\"");
			Assert.True(game.Sees("A classic black sailor suit."));
			Assert.Contains("Sewing [Easy] / Patterns [Easy] /", game.Look());
			Assert.True(game.Sees("Cotton"));
			// The scroll position counts clicks: two downs give 2, and three ups from there give 0
			// rather than -1, so the list stops at its top.
			Assert.Contains("Scroll Down 2", game.Do("click \"Scroll Down\"", "click \"Scroll Down\""));
			Assert.Contains("Scroll Up 0", game.Do("click \"Scroll Up\"", "click \"Scroll Up\"", "click \"Scroll Up\""));
			game.Do("click \"Sailor Uniform\"", "click \"Make This Costume\"");
			Assert.True(game.Sees("Now Making Sailor Uniform"));
			Assert.Equal("sailor", DataModel.currentCostume.reference.id);

			game.Do("click OK", "click \"Make This Costume\"");
			Assert.Contains("abandon your current costume", game.Look());
			game.Do("click No");
			Assert.NotNull(DataModel.currentCostume);
			game.Do("click \"Make This Costume\"", "click Yes");
			Assert.Null(DataModel.currentCostume);

			// One scroll down per pattern runs past the end of the list, which must raise no
			// exception and still leave a description shown.
			for (int i = 0; i < DataModel.itemCostumes.Count; i++) {
				game.Do("click \"Scroll Down\"");
			}
			Assert.DoesNotContain("Exception", game.output);
			Assert.NotEqual(string.Empty, Game.Part<HUDReferences>("Ideas Panel").descriptionText.text);
		}
	}

	[Fact]
	public void IdeasListsDataWithFewerPatternsThanRows()
	{
		using (Game game = Game.Started()) {
			// The keys are copied with ToList before any removal, since the collection cannot
			// change while it is being enumerated. Only the sailor pattern is left.
			foreach (string id in DataModel.itemCostumes.Keys.Cast<string>().Where(id => id != "sailor").ToList()) {
				DataModel.itemCostumes.Remove(id);
			}
			game.Do("click Ideas");
			Assert.True(game.Sees("A classic black sailor suit."));
		}
	}

	[Fact]
	public void MaterialsShopBuysColourAndQuantityAndTicksTheCostume()
	{
		using (Game game = Game.Started()) {
			MakeSailor(game);
			game.Do("click Shop", "click Materials", "click Cotton");
			Assert.True(game.Sees("Jet Black"));
			// Two pluses and one minus leave two units of black cotton, priced at $10.
			game.Do("click +", "click +", "click -");
			Assert.True(game.Sees("$10"));
			Assert.DoesNotContain("Tick", game.Do("show \"Costume Stock(Clone)\""));
			game.Do("click Buy");
			Assert.True(game.Sees("$90"));
			Assert.Equal(2, ((PlayerStock)DataModel.playerStock["cotton-black"]).quantity);
			Assert.Contains("Tick", game.Do("show \"Costume Stock(Clone)\""));
			Assert.Contains("Colour Button(Clone) at -2.5,3.5;", game.Do("show \"Materials Shop Panel\""));
			game.Do("click -2.5,3.5", "click Buy");
			Assert.True(game.Sees("Snow White"));
			Assert.Equal(1, ((PlayerStock)DataModel.playerStock["cotton-white"]).quantity);

			game.Do("click Buttons", "click Buy");
			Assert.Equal(1, ((PlayerStock)DataModel.playerStock["buttons--"]).quantity);
			// Of the $100 the player starts with, 17 is spent by this point, so 83 remains. That
			// is the amount checked after the wig purchase is refused.
			Assert.Equal(17, DataModel.totalSpend);
			game.Do("click \"Page Down\"");
			Assert.DoesNotContain("inactive", game.Do("show \"Player Stock(Clone)\""));
			game.Do("click \"Page Up\"");
			Assert.Contains("active at", game.Do("show \"Player Stock(Clone)\""));

			// One unit plus five clicks asks for six long wigs, more than the 83 left can pay, so
			// the buy is refused and money stays unchanged.
			game.Do("click \"Long Wig\"");
			for (int i = 0; i < 5; i++) {
				game.Do("click +");
			}
			game.Do("click Buy");
			Assert.True(game.Sees("Not enough money."));
			Assert.Equal(83, DataModel.money);
		}
	}

	[Fact]
	public void UpgradeShopBuysLocksRefusesAndTakesEffect()
	{
		using (Game game = Game.Started()) {
			game.Do("click Shop", "click Upgrades");
			Assert.True(game.Sees("Dress Form"));
			// The starting money cannot pay for the first upgrade in the list.
			game.Do("click \"Buy Upgrade\"");
			Assert.True(game.Sees("Not enough money"));
			game.Dismiss();

			DataModel.money = 5000;
			game.Do("click \"Buy Upgrade\"");
			Assert.Contains("Dress form added to your room.", game.Look());
			Assert.Contains("Dress Form active", game.Do("show \"Dress Form\""));
			game.Dismiss();
			game.Do("click \"Buy Upgrade\"");
			Assert.True(game.Sees("You've already bought that item"));
			game.Dismiss();

			// sewing2 stays locked until sewing1 is bought. After that its Lock marker is gone and
			// the sewing machine shows the sewing1 sprite.
			game.Do("click sewing2", "click \"Buy Upgrade\"");
			Assert.True(game.Sees("Item is currently locked."));
			game.Dismiss();
			game.Do("click sewing1", "click \"Buy Upgrade\"");
			game.Dismiss();
			Assert.Contains("sprite sewing1", game.Do("show \"Sewing Machine\""));
			Assert.DoesNotContain("Lock", game.Do("show sewing2"));

			game.Do("click outfit2", "click \"Buy Upgrade\"");
			game.Dismiss();
			game.Do("click outfit3");
			Assert.True(game.Sees("Lolita Outfit"));
			game.Do("click \"Buy Upgrade\"");
			game.Dismiss();
			game.Do("click sewingmag", "click \"Buy Upgrade\"");
			game.Dismiss();
			Assert.Equal(0.06f, DataModel.skillLevels[0], 3);
			// The five upgrades cost 2100 in all, leaving 2900 of the 5000, and the whole 2100
			// counts toward totalSpend.
			Assert.Equal(5000 - 300 - 400 - 500 - 800 - 100, DataModel.money);
			Assert.Equal(300 + 400 + 500 + 800 + 100, DataModel.totalSpend);
			game.Do("click Wardrobe");
			Assert.True(game.Sees("Dress Outfit"));
			Assert.True(game.Sees("Lolita Outfit"));
		}
	}

	[Fact]
	public void ScheduleTakesActivitiesAndRefusesWhatCannotBeDone()
	{
		using (Game game = Game.Started()) {
			game.Do("click Schedule");
			Assert.True(game.Sees("No costume chosen to make"));
			game.Do("drag \"Make Costume\" plateDays");
			Assert.True(game.Sees("Days"));
			game.Do("click \"Run Week\"");
			Assert.True(game.Sees("Week not fully scheduled"));
			game.Do("drag Relax plateNights");
			Assert.False(game.Sees("Nights / [Relax]"));
			game.Dismiss();

			// Job 2 is locked. Job 1 fills the days slot and stores 1 as its parameter.
			game.Do("drag Work plateDays", "click \"Job 2\"");
			Assert.True(game.Sees("Locked"));
			game.Do("click \"Job 1\"");
			Assert.True(game.Sees("Days / [Work Job]"));
			Assert.Equal(1, DataModel.dayTaskParam);

			game.Do("drag Friends plateNights", "hover \"Card(Clone)\"", "click \"Card(Clone)\"");
			Assert.True(game.Sees("Nights / [Friend Time]"));
			Assert.Equal(1, DataModel.nightTaskParam);
			game.Do("drag \"Social Media\" plateWeekend");
			Assert.True(game.Sees("Weekend / [Social Media]"));
			Assert.Equal(4, DataModel.weekendTask);
		}
	}

	[Fact]
	public void MakeScreenSetsTheSpeedWhenMaterialsAreThere()
	{
		using (Game game = Game.Started()) {
			MakeSailor(game);
			game.Do("click Schedule");
			// Making is refused until cotton and buttons are in stock. After they are bought, Rush
			// stores 2 as the night parameter.
			Assert.True(game.Sees("Materials missing for the costume"));
			game.Do("click Close", "click Shop", "click Materials", "click Cotton", "click +", "click Buy", "click Buttons", "click Buy");
			game.Do("click Schedule", "drag \"Make Costume\" plateNights", "click Rush");
			Assert.True(game.Sees("Nights / [Make Costume]"));
			Assert.Equal(2, DataModel.nightTaskParam);
		}
	}

	[Fact]
	public void WeekRunsDayCardsEffectsAndResults()
	{
		using (Game game = Game.Started()) {
			DataModel.workEthic = 26f;
			game.Do("click Schedule", "drag Work plateDays", "click Hairdressing", "drag Relax plateNights", "drag Research plateWeekend");
			game.Do("click \"Run Week\"");
			Assert.True(game.Sees("Monday"));
			// Four seconds into the week, Monday's card shows the chosen job, and Stats appears
			// only on the results screen.
			game.Do("wait 4");
			Assert.True(game.Sees("[Hairdressing]"));
			Assert.False(game.Sees("Stats"));
			game.RunWeek();
			Assert.True(game.Sees("$60"));
			Assert.Contains("WEEK COMPLETE", game.Look());
			Assert.True(game.Sees("13"));
			// Money rises from 100 by 5 × 12, the $60 shown in the results.
			Assert.Equal(100 + 5 * 12, DataModel.money);
			Assert.True(DataModel.workEthic > 28.9f);
			Assert.True(game.Sees("Stats"));
		}
	}

	[Fact]
	public void FinishedCostumeGoesToTheWardrobeAndUsesItsMaterials()
	{
		using (Game game = Game.Started()) {
			MakeSailor(game);
			game.Do("click Shop", "click Materials", "click Cotton", "click +", "click +", "click Buy", "click Buttons", "click Buy");
			// Progress is set close to done, so that one week of making finishes the costume.
			DataModel.currentCostume.progress = 0.95f;
			game.Do("click Schedule", "drag \"Make Costume\" plateDays", "click Normal", "drag Relax plateNights", "drag Relax plateWeekend");
			game.RunWeek();
			Assert.Contains("Sailor Uniform completed!", game.Look());
			Assert.Null(DataModel.currentCostume);
			Assert.True(DataModel.costumeWardrobe.ContainsKey("sailor"));
			// Three black cotton were bought and one is left, so the sailor uniform used two. The
			// single buttons unit was used up and its entry removed.
			Assert.Equal(1, ((PlayerStock)DataModel.playerStock["cotton-black"]).quantity);
			Assert.False(DataModel.playerStock.ContainsKey("buttons--"));
			Assert.Contains("firstCostume", Steamworks.SteamUserStats.achievements);
		}
	}

	[Fact]
	public void WardrobeListsSelectsShowsRankAndWearsAnOutfit()
	{
		using (Game game = Game.Started()) {
			Game.Hang("pirate", 0.75f).compPlaceCon = 2;
			game.Do("click Wardrobe");
			Assert.True(game.Sees("Deck Pirate"));
			Assert.True(game.Sees("Basic Outfit"));
			game.Do("click \"Deck Pirate\"");
			Assert.True(game.Sees("A"));
			Assert.True(game.Sees("Easy"));
			Assert.Contains("Convention 2nd /", game.Look());
			game.Do("click Select");
			// Selecting the outfit changes the player's skin and records the outfit in wearOutfit.
			Assert.Contains("skin pirate animation idle_withprop", game.Do("show Player"));
			Assert.Equal("pirate", DataModel.wearOutfit);
		}
	}
}
