/*
 * Checks the game's number rules by calling MainEngine and HUDCalendar directly inside a started
 * room and then reading the shared DataModel statics. The Entered helper sets up a judged contest
 * by hanging a costume in the wardrobe, filing a paid ticket for 25 April 2020 and moving the date
 * to the next day. Where a step uses UnityEngine.Random, the seed is reset right before the call
 * so the placing is repeatable.
 */
using System;
using System.Reflection;
using Xunit;

/// <summary>
/// The rules the jobs rest on, run through the game's own code in a started room.
/// </summary>
public class RuleTests
{
	static MainEngine Engine
	{
		get { return DataModel.gameEngine; }
	}

	/// <summary>
	/// Costume patterns are kept as DataCostume values in the itemCostumes table, keyed by id.
	/// </summary>
	static DataCostume Pattern(string id)
	{
		return (DataCostume)DataModel.itemCostumes[id];
	}

	[Fact]
	public void MakingAddsProgressByLabourAndMachineAndQualityBySkill()
	{
		using (Game.Started()) {
			DataModel.currentCostume = new Costume { reference = Pattern("sailor") };
			DataModel.sewingMachineLevel = 2;
			// With sewing machine level 2, one activity of type 0 at 1f must add 0.075 progress
			// and use 10 energy, from 100 down to 90.
			Engine.ProcessActivity(0, 1f, 1);
			Assert.Equal(0.075f, DataModel.currentCostume.progress, 4);
			// Expected quality is (2.3 - 0.96) * 1.5 / 100 = 0.0201.
			Assert.Equal((2.3f - 0.96f) * 1.5f / 100f, DataModel.currentCostume.quality, 4);
			Assert.Equal(90f, DataModel.energy);

			Engine.ProcessActivity(0, 1f, 2);
			// A second call with the third argument at 2 adds 0.105, for a total of 0.18.
			Assert.Equal(0.075f + 0.105f, DataModel.currentCostume.progress, 4);
			Engine.BoostProgress(500f);
			Engine.DrainQuality(500f);
			// Boosting and draining by 500 pins progress at its upper bound 1 and quality at its
			// lower bound 0.
			Assert.Equal(1f, DataModel.currentCostume.progress);
			Assert.Equal(0f, DataModel.currentCostume.quality);
		}
	}

	[Fact]
	public void StaminaScalesWorkBelowHalfAndStaysWithinBounds()
	{
		using (Game.Started()) {
			DataModel.energy = 30f;
			// At 30 energy the modifier is 0.8, and at 0 energy it bottoms out at 0.5, as asserted
			// below.
			Assert.Equal(0.8f, Engine.StaminaModifier(), 4);
			Engine.ProcessActivity(1, 1f, 4);
			// Work activity 1 brings money to 150 and energy from 30 down to 10, and work ethic
			// reaches 1.
			Assert.Equal(150, DataModel.money);
			Assert.Equal(10f, DataModel.energy);
			Assert.Equal(1f, DataModel.workEthic);
			Engine.DrainStamina(50f);
			// Draining 50 from 10 energy stops at 0 rather than going negative.
			Assert.Equal(0f, DataModel.energy);
			Assert.Equal(0.5f, Engine.StaminaModifier(), 4);
			Engine.ProcessActivity(2, 10f, 0);
			// A large rest activity is capped at 100 energy.
			Assert.Equal(100f, DataModel.energy);
		}
	}

	static EventTicket Entered(string costumeID, float quality, int entries, int type)
	{
		// Entries counts earlier contests with this costume, and a higher count is judged less
		// kindly.
		Game.Hang(costumeID, quality).compEntries = entries;
		EventTicket ticket = new EventTicket(new DateTime(2020, 4, 25), type, 0) { status = 1, costumeID = costumeID, compEntry = true };
		// The ticket is filed under its own event id so that processing the event can find it.
		DataModel.eventTickets[ticket.GetEventID()] = ticket;
		DataModel.currentDate = new DateTime(2020, 4, 26);
		return ticket;
	}

	[Fact]
	public void ContestJudgesQualityLessEarlierEntriesAgainstTheEventType()
	{
		using (Game.Started()) {
			Entered("pirate", 0.75f, 1, 4);
			Engine.ProcessActivity(6, 1f, 4);
			Costume judged = (Costume)DataModel.costumeWardrobe["pirate"];
			// At quality 0.75 with one earlier entry, the type 4 event gives no place (0), yet the
			// entry is still counted, making 2.
			Assert.Equal(0, judged.compPlaceInt);
			Assert.Equal(2, judged.compEntries);

			DataModel.eventLevel = 3;
			Entered("pirate", 0.75f, 1, 3);
			UnityEngine.Random.InitState(1);
			// With seed 1, the type 3 event places the pirate third at an expo, raises eventLevel
			// from 3 to 4, moves the story to 5 and grants the first-contest achievement.
			Engine.ProcessActivity(6, 1f, 3);
			Assert.Equal(3, ((Costume)DataModel.costumeWardrobe["pirate"]).compPlaceExpo);
			Assert.Equal(4, DataModel.eventLevel);
			Assert.Equal(5, DataModel.storyState);
			Assert.Contains("firstContest", Steamworks.SteamUserStats.achievements);
			Assert.False(Engine.UpgradeUnlocked("ending"));

			Entered("cloud", 1f, 0, 1);
			UnityEngine.Random.InitState(1);
			Engine.ProcessActivity(6, 1f, 1);
			// A perfect new costume at the type 1 event unlocks the ending that the expo placing
			// did not.
			Assert.True(Engine.UpgradeUnlocked("ending"));
		}
	}

	[Fact]
	public void EventPricesFallWithVipStatusAndLikesRaiseOneTierAtATime()
	{
		using (Game.Started()) {
			HUDCalendar calendar = Game.Part<HUDCalendar>("Calendar Panel");
			// Base prices for tiers 1 to 4 are 50, 150, 450 and 1500; VIP status 2 halves the
			// first two tiers, and status 8 makes every tier free.
			Assert.Equal(new[] { 50, 150, 450, 1500 }, new[] { calendar.EventPrice(1), calendar.EventPrice(2), calendar.EventPrice(3), calendar.EventPrice(4) });
			DataModel.vipStatus = 2;
			Assert.Equal(new[] { 25, 75, 450, 1500 }, new[] { calendar.EventPrice(1), calendar.EventPrice(2), calendar.EventPrice(3), calendar.EventPrice(4) });
			DataModel.vipStatus = 8;
			Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { calendar.EventPrice(1), calendar.EventPrice(2), calendar.EventPrice(3), calendar.EventPrice(4) });

			DataModel.vipStatus = 0;
			DataModel.likes = 100000;
			// BoostLikes is not public, so it is reached by reflection on the engine instance.
			MethodInfo boostLikes = typeof(MainEngine).GetMethod("BoostLikes", BindingFlags.Instance | BindingFlags.NonPublic);
			boostLikes.Invoke(Engine, new object[] { 1f });
			// From 100000 likes, a boost of 1 gives 140000, yet VIP status rises by only one step
			// to 1.
			Assert.Equal(140000, DataModel.likes);
			Assert.Equal(1, DataModel.vipStatus);
			Assert.Contains("thousandLikes", Steamworks.SteamUserStats.achievements);
		}
	}

	[Fact]
	public void CalendarPutsDaysUnderTheirWeekdaysAndTheEventOnTheLastSaturday()
	{
		using (Game game = Game.Started()) {
			HUDCalendar calendar = Game.Part<HUDCalendar>("Calendar Panel");
			// The event falls on the last Saturday: 25 April 2020 and 28 November 2020; December
			// has no event type (-1).
			Assert.Equal(25, calendar.EventDay(2020, 4));
			Assert.Equal(28, calendar.EventDay(2020, 11));
			Assert.Equal(-1, calendar.EventType(12));
			game.Do("click Calendar");
			// Columns are 1.6 apart, so Wednesday sits two columns right of the first weekday
			// label.
			float wednesday = Game.Part<UnityEngine.TextMesh>("Weekday(Clone)").transform.position.x + 2 * 1.6f;
			// 1 April 2020 is a Wednesday, and each day number sits 0.4 left of its column.
			Assert.Equal(wednesday - 0.4f, DayNumber("1").transform.position.x, 3);
			// The 6th falls two columns left of Wednesday on the next row, which is the column the
			// Today marker uses.
			Assert.Equal(wednesday - 0.4f - 1.6f * 2, DayNumber("6").transform.position.x, 3);
			Assert.Contains("Today active at (" + (wednesday - 1.6f * 2).ToString("0.##"), game.Do("show Today"));
			// Eight pages forward from April reach December, where no event or Today marker is
			// shown.
			for (int i = 0; i < 8; i++) {
				game.Do("click >");
			}
			Assert.True(game.Sees("December 2020"));
			Assert.False(game.Sees("Comic Market"));
			Assert.Contains("Today inactive", game.Do("show Today"));
		}
	}

	/// <summary>
	/// Scans every live object for a day-number clone with the given text and returns the first
	/// match, or null if none is found.
	/// </summary>
	static UnityEngine.TextMesh DayNumber(string day)
	{
		foreach (UnityEngine.GameObject item in UnityEngine.Engine.Objects) {
			if (item.name == "Day Number(Clone)" && item.GetComponent<UnityEngine.TextMesh>().text == day) {
				return item.GetComponent<UnityEngine.TextMesh>();
			}
		}
		return null;
	}

	[Fact]
	public void FriendshipPlaysOneLevelAtATimeGivesPresentsAndRespectsTheCap()
	{
		using (Game game = Game.Started()) {
			DataModel.dialogPlayed["STORY1-1"] = true;
			// With STORY1-1 played, the first boost for friend 1 plays the level 0 dating dialog.
			Engine.BoostSocialLink(1f, 1);
			Assert.True(DataModel.dialogPlayed.ContainsKey("DATING-1-0"));
			game.Dismiss();

			DataModel.friendRep[1] = 29.5f;
			// Rep starts at 29.5, and after this boost only the next dialog, 1-1, plays while 1-2
			// is held back.
			Engine.BoostSocialLink(1f, 1);
			Assert.True(DataModel.dialogPlayed.ContainsKey("DATING-1-1"));
			Assert.False(DataModel.dialogPlayed.ContainsKey("DATING-1-2"));
			DataModel.dialogPlayed["DATING-1-2"] = true;
			game.Dismiss();
			// With 1-2 marked as played, the next boost goes on to a scene that gives a magazine
			// as a present.
			Engine.BoostSocialLink(1f, 1);
			game.Do("wait 1");
			game.Dismiss();
			Assert.Contains("magazine as a present.", game.output);

			DataModel.friendRepCap[1] = 9f;
			DataModel.friendRep[1] = 5f;
			// With the third argument set to true, 5 + 10 stops at the cap of 9.
			Engine.BoostSocialLink(10f, 1, true);
			Assert.Equal(9f, DataModel.friendRep[1]);
		}
	}

	[Fact]
	public void InspirationUnlocksAnIdeaAtEachSquareAndSaysWhenNoneAreLeft()
	{
		using (Game game = Game.Started()) {
			Engine.BoostInspiration(1.5f);
			// The totals 1.5, 3.5 and 4.5 cross the thresholds 1 and 4 once each, so the unlock
			// count goes 1, 1, 2.
			Assert.Equal(1, DataModel.inspirationUnlock);
			game.Do("wait 1");
			Assert.Contains("New costume idea unlocked:", game.Look());
			Engine.BoostInspiration(2f);
			Assert.Equal(1, DataModel.inspirationUnlock);

			foreach (System.Collections.DictionaryEntry entry in DataModel.itemCostumes) {
				// Marking every sofa-type pattern as unlocked leaves nothing for the next unlock
				// to pick, so a notice is queued.
				if (((DataCostume)entry.Value).type == "sofa") {
					((DataCostume)entry.Value).unlocked = true;
				}
			}
			Engine.BoostInspiration(1f);
			Assert.Equal(2, DataModel.inspirationUnlock);
			Assert.Contains("No more costumes to unlock through inspiration.", string.Join("\n", DataModel.popupQueue));
		}
	}

	[Fact]
	public void SaveLoadsBackCostumesStockTicketsAndUnlocks()
	{
		using (Game game = Game.Started()) {
			DataModel.currentCostume = new Costume { reference = Pattern("ninja"), progress = 0.5f, quality = 0.25f };
			Game.Hang("pirate", 0.8f).compPlaceLocal = 3;
			DataModel.playerStock["satin-red"] = new PlayerStock("satin-red", "satin", "red") { quantity = 4 };
			DataModel.eventTickets["2020-5-30"] = new EventTicket(new DateTime(2020, 5, 30), 3, 450) { status = 1, costumeID = "pirate" };
			Engine.UnlockCostume("ninja");
			Engine.UnlockUpgrade("sewing1");
			DataModel.skillLevels[3] = 0.5f;
			DataModel.statue2ID = "ninja";
			// Saves explicitly, so every value set above must come back after the restart.
			DataModel.SaveGame();

			game.Restart();
			Assert.Equal("ninja", DataModel.currentCostume.reference.id);
			Assert.Equal(0.5f, DataModel.currentCostume.progress);
			Assert.Equal(3, ((Costume)DataModel.costumeWardrobe["pirate"]).compPlaceLocal);
			Assert.Equal(4, ((PlayerStock)DataModel.playerStock["satin-red"]).quantity);
			EventTicket ticket = (EventTicket)DataModel.eventTickets["2020-5-30"];
			Assert.Equal("pirate", ticket.costumeID);
			Assert.Equal(1, ticket.status);
			Assert.True(Pattern("ninja").unlocked);
			Assert.True(Engine.UpgradeUnlocked("sewing1"));
			Assert.Equal(0.5f, DataModel.skillLevels[3]);
			Assert.Equal("ninja", DataModel.statue2ID);
			// The loaded date lands on a Monday.
			Assert.Equal(DayOfWeek.Monday, DataModel.currentDate.DayOfWeek);
		}
	}
}
