/*
 * Exercises the social side: the contacts cards, calendar sign-up and contest entry, a full event
 * weekend, friend nights and the dating question. Tests drive the UI with Game commands, and some
 * of them seed DataModel first, for example by hanging a costume or marking dialogs as played.
 * RunWeek and the shared ScheduleFriendNights helper move time forward so that the scheduled
 * activities take effect.
 */
using System.IO;
using Xunit;

public class SocialTests
{
	[Fact]
	public void ContactsShowMetFriendsRaiseOnHoverAndTellTheFriendship()
	{
		using (Game game = Game.Started()) {
			game.Do("click Contacts");
			Assert.Contains("sprite card Monty", game.Do("show \"Card(Clone)\""));
			game.Do("hover \"Card(Clone)\"");
			// Hovering a card must scale it to 0.4 on x.
			Assert.Contains(UnityEngine.Engine.Objects, card => card.name == "Card(Clone)" && card.transform.localScale.x == 0.4f);
			game.Do("click \"Card(Clone)\"");
			// A newly met friend shows a rating of F.
			Assert.Contains("Monty Wong /  / Friendship Rating: F", game.Look());
		}
	}

	[Fact]
	public void CalendarPagesAndTheEventPanelSignsUpCancelsAndEnters()
	{
		using (Game game = Game.Started()) {
			Game.Hang("sailor", 0.5f);
			game.Do("click Calendar");
			Assert.True(game.Sees("April 2020"));
			Assert.True(game.Sees("30"));
			game.Do("click >");
			Assert.True(game.Sees("May 2020"));
			Assert.False(game.Sees("Expo"));
			game.Do("click <", "click \"Comic Market\"");
			Assert.True(game.Sees("Saturday, 25 April 2020"));
			Assert.True(game.Sees("Not attending"));

			game.Do("click \"Sign Up\"");
			Assert.True(game.Sees("Attending"));
			// The Comic Market tier costs 50, and money stays at 50 after a cancel, so signing up
			// is not refunded.
			Assert.Equal(50, DataModel.money);
			game.Do("click Cancel", "click Yes");
			Assert.True(game.Sees("Not attending"));
			Assert.Equal(50, DataModel.money);

			game.Do("click \"Sign Up\"", "click \"Choose Costume\"", "click \"Sailor Uniform\"", "click Select");
			Assert.True(game.Sees("Sailor Uniform"));
			// Entry needs a chosen costume, and once entered the panel shows X.
			game.Do("click \"Enter Contest\"");
			Assert.True(game.Sees("X"));
			EventTicket ticket = (EventTicket)DataModel.eventTickets["2020-4-25"];
			Assert.True(ticket.compEntry);
			Assert.Equal("sailor", ticket.costumeID);
			// After the second sign-up and the entry, money is 0.
			Assert.Equal(0, DataModel.money);
		}
	}

	[Fact]
	public void EventWeekendMeetsAFriendAndJudgesTheContest()
	{
		using (Game game = Game.Started()) {
			Game.Hang("sailor", 0.9f);
			game.Do("click Calendar", "click \"Comic Market\"", "click \"Sign Up\"", "click \"Choose Costume\"", "click \"Sailor Uniform\"", "click Select", "click \"Enter Contest\"", "click \"Close Event\"", "click Calendar");
			// Each week every plate is set to Relax; three runs reach the event on 25 April.
			for (int week = 0; week < 3; week++) {
				game.Do("click Schedule", "drag Relax plateDays", "drag Relax plateNights", "drag Relax plateWeekend");
				game.RunWeek();
				game.Do("click Close");
			}
			Assert.Contains("[Photo: Comic Market]", game.output);
			// The close-up's first animation must be idle and more than 5 seconds in, which shows
			// the scene played on.
			SkeletonAnimation atEvent = Game.Part<HUDCloseUp>("Week Panel").skellyWags[0];
			Assert.Equal("idle", atEvent.AnimationName);
			Assert.True(atEvent.state.time > 5f);
			Assert.Contains("You met Selene Hartt at the Comic Market.", game.output);
			Assert.Contains("Playing Dialog STORY2", game.output);
			// A friend met at the event starts at 0 rep.
			Assert.Equal(0f, DataModel.friendRep[0]);
			Costume entered = (Costume)DataModel.costumeWardrobe["sailor"];
			Assert.Equal(1, entered.compEntries);
			Assert.True(entered.compPlaceLocal > 0);
			Assert.Contains("in the Comic Market contest!", game.output);
			// Entering and placing at the first event raises eventLevel to 2 and plays STORY3.
			Assert.Equal(2, DataModel.eventLevel);
			Assert.Contains("Playing Dialog STORY3", game.output);
		}
	}

	/// <summary>
	/// Plans friend time on the nights with the card at that point: Monty's is -3.85,3 and Lita's
	/// -7,1.25.
	/// </summary>
	static void ScheduleFriendNights(Game game, string card = "-3.85,3")
	{
		// Friend nights make Run Week open Contacts for a pick; the card is hovered and clicked by
		// position, and the week is run again.
		game.Do("click Schedule", "drag Relax plateDays", "drag Friends plateNights", "click \"Run Week\"");
		Assert.True(game.Sees("CONTACTS"));
		game.Do("hover " + card, "click " + card, "drag Relax plateWeekend", "click \"Run Week\"");
	}

	[Fact]
	public void FriendTimePlaysStoryThenRelationshipDialogs()
	{
		using (Game game = Game.Started()) {
			ScheduleFriendNights(game, "-7,1.25");
			game.RunWeek();
			Assert.Contains("Playing Dialog STORY1-4", game.output);
			Assert.Contains("If you ever need a wig styled just bring it over.", game.output);
			// Friend time with Lita plays her story dialog first and then the level 0 relationship
			// dialog.
			Assert.True((bool)DataModel.dialogPlayed["DATING-4-0"]);
			Assert.True(DataModel.friendRep[4] > 0f);
			Assert.DoesNotContain("Exception", game.output);
		}
	}

	[Theory]
	[InlineData("Yes", true, -1f)]
	[InlineData("No", false, 89f)]
	public void DatingQuestionIsAnswered(string answer, bool dating, float cap)
	{
		using (Game game = Game.Started()) {
			DataModel.dialogPlayed["STORY1-1"] = true;
			// Levels 0 to 8 are marked played and rep sits just under 90, so the next friend night
			// leads to the dating question.
			for (int level = 0; level < 9; level++) {
				DataModel.dialogPlayed["DATING-1-" + level] = true;
			}
			DataModel.friendRep[1] = 89.9f;
			ScheduleFriendNights(game);
			// Waits and dismisses one second at a time, for at most 40 rounds, until the question
			// appears.
			for (int i = 0; i < 40 && !game.Look().Contains("Do you want to date Monty Wong"); i++) {
				game.Do("wait 1");
				game.Dismiss();
			}
			game.Do("click " + answer, "wait 2");
			Assert.True(game.Sees(DataModel.relationshipGrid[2, dating ? 60 : 61]));
			Assert.Equal(dating, DataModel.friendDating[1]);
			// Yes sets dating and a cap of -1, while No keeps the cap at 89; only Yes grants the
			// dating achievement.
			Assert.Equal(cap, DataModel.friendRepCap[1]);
			Assert.Equal(dating, Steamworks.SteamUserStats.achievements.Contains("dating"));
		}
	}
}
