using Xunit;

public class SmokeTests
{
	[Fact]
	public void RoomStarts()
	{
		using (Game game = new Game()) {
			Assert.Contains("Playing Dialog STORY1", game.output);
		}
	}
}
