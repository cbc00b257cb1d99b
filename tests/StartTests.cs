/*
 * Starts the game, checks the main menu lists all seven items, then taps PLAY and expects the
 * mode-select state showing CHAPTER SELECT.
 */
using Ralvelia;
using Xunit;

public class StartTests {
	[Fact]
	public void BootsToTheMainMenuAndPlayOpensChapterSelect() {
		Host host = Game.Start();
		Assert.Equal(GameState.GS_MAIN_MENU, host.game.game_state);
		foreach (string item in new string[] { "PLAY", "SURVIVAL", "UNLOCKS", "ACHIEVEMENTS", "OPTIONS", "MORE GAMES", "MUSIC" }) {
			Assert.NotNull(Game.Element(host, item));
		}
		Game.Tap(host, "PLAY");
		Assert.Equal(GameState.GS_MODE_SELECT, host.game.game_state);
		Assert.NotNull(Game.Element(host, "CHAPTER SELECT"));
	}
}
