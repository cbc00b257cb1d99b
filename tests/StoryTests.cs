// The chapter story intro and the ending (credits, then the epilogue's story): StoryUpdate, EndingUpdate and
// AddStoryLine (RGame.StoryAndSurvival.cs) with the story elements of UIElement.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Ralvelia;
using Xunit;

public class StoryTests {
	// The alive elements of the front layer (not fading out) other than the given types, in slot (creation) order.
	private static List<UIElement> Lines(Host host, params UIElementType[] others) {
		return host.game.ui_manager[1].ui_element.Where(e => e.alive && !e.fade_die && !others.Contains(e.type)).ToList();
	}

	// Sets the game as RGame.Gameplay.cs (GameplayUpdate sub 6) does when the player taps on after the last chapter
	// (mode 4, waves 61-90): reaching it by play takes five chapters.
	private static void EndingAfterLastChapter(Host host) {
		RGame game = host.game;
		game.wave_num = 90;
		game.state_timer = 0;
		game.pause_state = 0;
		game.ui_manager[1].DestroyAll();
		game.paused = false;
		game.brightness_overload = 0.5f;
		game.next_game_state = GameState.GS_ENDING;
		game.sub_state = 0;
	}

	[Fact]
	public void StartOnAChapterShowsItsStoryLineByLineThenTapPlays() {
		Host host = Game.Start();
		RGame game = host.game;
		Game.Tap(host, "PLAY");
		host.Tap(280, 275);	// the CHAPTER 1 tile
		host.Frames(40);
		UIElement start = Game.Element(host, "START");
		host.Tap(start.position.x, start.position.y);
		for (int i = 0; i < 20 && game.game_state != GameState.GS_STORY; i++) host.Frame();
		Assert.Equal(GameState.GS_STORY, game.game_state);
		Assert.Equal(game.GetWorldName(1), Game.Element(host, game.GetWorldName(1)).display_string);
		// A fresh save has the upgrade shop locked, so there is no SHOW TUTORIAL.
		Assert.Null(Game.Element(host, "SHOW TUTORIAL"));

		string[] story = { game.GetStory1(0), game.GetStory2(0), game.GetStory3(0), game.GetStory4(0) };
		int[] shown = { -1, -1, -1, -1 };
		int prompt = -1;
		for (int frame = 0; frame < 180; frame++) {
			host.Frame();
			for (int i = 0; i < 4; i++) {
				if (shown[i] < 0 && Game.Element(host, story[i]).alpha > 0) shown[i] = frame;
			}
			if (prompt < 0 && Game.Element(host, "TAP TO CONTINUE") != null) prompt = frame;
		}
		Assert.True(shown[0] >= 0 && shown[0] < shown[1] && shown[1] < shown[2] && shown[2] < shown[3] && shown[3] < prompt,
			"lines shown at frames " + string.Join(",", shown) + ", prompt at " + prompt);

		Game.Tap(host, "TAP TO CONTINUE");
		Assert.Equal(GameState.GS_GAMEPLAY, game.game_state);
		Assert.Null(Game.Element(host, story[0]));
	}

	[Fact]
	public void ShowTutorialOnTheFirstWaveForcesTheTutorial() {
		Host host = Game.Start();
		// Set as the first upgrade wave's results do (RGame.Gameplay.cs, GameplayUpdate sub 4); reaching it by play takes waves.
		host.game.upgrade_screen_unlocked = true;
		Game.Tap(host, "PLAY");
		host.Tap(280, 275);
		host.Frames(40);
		Game.Tap(host, "START");
		UIElement tutorial = Game.Element(host, "SHOW TUTORIAL");
		Assert.False(host.game.tutorial_force);
		host.Tap(tutorial.position.x, tutorial.position.y);
		// Read before the wave starts, which forces the tutorial by itself for new players (RGame.Gameplay.cs).
		Assert.True(host.game.tutorial_force);
		Assert.True(tutorial.flash);
		host.Frames(40);
		Assert.Equal(GameState.GS_GAMEPLAY, host.game.game_state);
	}

	[Fact]
	public void EndingScrollsItsLinesInOrderFasterWhileTouchedThenTheEpilogueStory() {
		Host host = Game.Start();
		RGame game = host.game;
		EndingAfterLastChapter(host);
		host.Frames(2);
		Assert.Equal(GameState.GS_ENDING, game.game_state);
		// The epilogue was never reached on a fresh save, so there is no SKIP.
		Assert.Null(Game.Element(host, "SKIP"));
		List<UIElement> lines = Lines(host, UIElementType.STORY_BARS, UIElementType.SCREEN_TITLE);
		Assert.Equal(game.GetWorldName2(game.GetStartWave(0), false), lines[0].display_string);
		Assert.Equal(game.GetStory1(0), lines[1].display_string);
		Assert.Contains(lines, e => e.display_string == "CREDITS");
		Assert.Equal("THANKS FOR PLAYING!", lines[lines.Count - 1].display_string);

		int[] shown = Enumerable.Repeat(-1, lines.Count).ToArray();
		int[] gone = Enumerable.Repeat(-1, lines.Count).ToArray();
		Touch t = new Touch();
		t.position = host.ScreenPoint(640, 360);
		float timer_before_touch = 0;
		int frame = 0;
		for (; frame < 2400 && game.game_state == GameState.GS_ENDING; frame++) {
			// Unhurried for 20 s, then a finger held until the end.
			if (frame == 1200) timer_before_touch = game.state_timer;
			if (frame >= 1200) {
				t.phase = (frame == 1200 ? TouchPhase.Began : TouchPhase.Stationary);
				Input.SetTouches(new Touch[] { t });
			}
			host.Frame();
			if (frame == 1200 + 120) {
				// Two seconds held run the timeline six times as fast.
				Assert.InRange(game.state_timer - timer_before_touch, 11.5f, 12.5f);
			}
			for (int i = 0; i < lines.Count; i++) {
				if (shown[i] < 0 && lines[i].alpha > 0) shown[i] = frame;
				if (gone[i] < 0 && (!lines[i].alive || lines[i].fade_die)) gone[i] = frame;
			}
		}
		Input.SetTouches(new Touch[0]);
		host.Frame();
		Assert.Equal(GameState.GS_STORY, game.game_state);
		// Each line showed after the one before, and all but the last went away by itself before the end.
		for (int i = 0; i < lines.Count; i++) {
			Assert.True(shown[i] >= 0 && (i == 0 || shown[i] > shown[i - 1]), "line " + i + " shown at " + shown[i]);
			if (i < lines.Count - 1) {
				Assert.True(gone[i] > shown[i] && gone[i] < frame - 1 && (i == 0 || gone[i] >= gone[i - 1]), "line " + i + " gone at " + gone[i]);
			}
		}

		host.Frames(10);
		Assert.True(game.next_chapter);
		Assert.Equal(game.GetStartWave(5), game.wave_num);
		Assert.NotNull(Game.Element(host, game.GetWorldName(game.wave_num)));
		Assert.NotNull(Game.Element(host, game.GetStory1(5)));
	}

	[Fact]
	public void SkipOnceTheEpilogueWasReachedLeadsToTheEpilogue() {
		Host host = Game.Start();
		// As UnlockWaveStart (RGame.UpgradeShop.cs) records once an epilogue wave has been played.
		host.game.stats[5].high_wave = host.game.GetStartWave(5);
		EndingAfterLastChapter(host);
		host.Frames(40);
		host.Tap(640, 200);	// a tap off SKIP does not skip
		Assert.Equal(GameState.GS_ENDING, host.game.game_state);
		Game.Tap(host, "SKIP");
		Assert.Equal(GameState.GS_STORY, host.game.game_state);
		Assert.Equal(host.game.GetStartWave(5), host.game.wave_num);
	}
}
