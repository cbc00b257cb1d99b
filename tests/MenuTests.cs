// The screens reached from the main menu, driven as the start program drives them.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Ralvelia;
using Xunit;

public class MenuTests {
	/// <summary>
	/// Every screen change is checked only after this helper runs 40 frames past the tap, the same
	/// count Escape uses, so assertions read the screen as it stands after the tap is handled.
	/// </summary>
	static void TapAt(Host host, float x, float y) {
		host.Tap(x, y);
		host.Frames(40);
	}

	// An option row (MENU_OPTION) is drawn and hit 300 to the right of its position.
	static void Row(Host host, string text) {
		// The failure message appends host.Show(), so a missing row reports what the screen held
		// at that moment.
		UIElement e = Game.Element(host, text);
		Assert.True(e != null, "no row " + text + " in\n" + host.Show());
		TapAt(host, e.position.x + RGame.OO_RIGHT, e.position.y);
	}

	/// <summary>
	/// Reads display_string2, the setting text shown on an option row, such as "HIGH" for CAMERA
	/// TILT. There is no null check, so a missing row ends in a NullReferenceException rather than
	/// an assertion message.
	/// </summary>
	static string Value(Host host, string row) {
		return Game.Element(host, row).display_string2;
	}

	static void Escape(Host host) {
		// Output from the command is dropped into TextWriter.Null, and 40 frames follow so the
		// screen it leads to is built before the caller asserts.
		host.Command("key Escape", TextWriter.Null);
		host.Frames(40);
	}

	static bool Unlocked(Host host, string text) {
		// The tests read this flag before tapping an element, then tap it anyway to show that a
		// locked element leaves the state as it was.
		return Game.Element(host, text).unlocked;
	}

	[Fact]
	public void MainMenuItemsLeadToTheirScreensAndMusicIsLocked() {
		Host host = Game.Start();
		RGame g = host.game;
		// MUSIC starts locked, so the tap on it must leave the game on the main menu.
		Assert.False(Unlocked(host, "MUSIC"));
		Game.Tap(host, "MUSIC");
		Assert.Equal(GameState.GS_MAIN_MENU, g.game_state);

		(string item, GameState state, string title)[] items = {
			("UNLOCKS", GameState.GS_UNLOCKS, "UNLOCKS"),
			("ACHIEVEMENTS", GameState.GS_ACHIEVEMENTS, "BACK"),
			("OPTIONS", GameState.GS_OPTIONS, "OPTIONS"),
			("SURVIVAL", GameState.GS_SURVIVAL_SELECT, "SURVIVAL SELECT"),
			("PLAY", GameState.GS_MODE_SELECT, "CHAPTER SELECT"),
		};
		// Each item is entered, identified by its state and an element on its screen, then left
		// with Escape. The PLAY check confirms that the main menu was rebuilt before the next item
		// is tapped. ACHIEVEMENTS is identified by its BACK element rather than by a title.
		foreach (var i in items) {
			Game.Tap(host, i.item);
			Assert.Equal(i.state, g.game_state);
			Assert.NotNull(Game.Element(host, i.title));
			Escape(host);
			Assert.Equal(GameState.GS_MAIN_MENU, g.game_state);
			Assert.NotNull(Game.Element(host, "PLAY"));
		}
		// MORE GAMES comes last because the test does not return from it.
		Game.Tap(host, "MORE GAMES");
		Assert.Equal(GameState.GS_MORE_GAMES, g.game_state);
	}

	[Fact]
	public void RainbowAnswersOnlyAfterSevenAchievements() {
		Host host = Game.Start();
		RGame g = host.game;
		// Searches every UI manager for the first alive RAINBOW element. First throws if there is
		// none. The position is read once and all three taps use it.
		UIElement rainbow = host.game.ui_manager.SelectMany(m => m.ui_element).First(e => e.alive && e.type == UIElementType.RAINBOW);
		TapAt(host, rainbow.position.x, rainbow.position.y);
		// With fewer than seven achievements complete, the tap sets nothing.
		Assert.False(g.rainbow_super);
		// Seven achievements would take hours of play.
		for (int i = 0; i < 7; i++) g.achievements.achieve_complete[i] = true;
		// Once seven are complete, one tap sets all three flags and the next tap clears all three.
		TapAt(host, rainbow.position.x, rainbow.position.y);
		Assert.True(g.rainbow_super && g.rainbow_explode && g.rainbow_shots);
		TapAt(host, rainbow.position.x, rainbow.position.y);
		Assert.False(g.rainbow_super || g.rainbow_explode || g.rainbow_shots);
	}

	[Fact]
	public void RatePromptPostponesThenOpensTheStoreLink() {
		Host host = Game.Start();
		RGame g = host.game;
		// play_time grows only in play; 1800 s of it would take half an hour.
		g.play_time = 1801;
		// Entering OPTIONS and leaving with DONE returns to the main menu. With play_time past the
		// threshold, that return shows the rate prompt (sub_state 3) in place of the menu items.
		Game.Tap(host, "OPTIONS");
		Game.Tap(host, "DONE");
		Assert.Equal(3, g.sub_state);
		Assert.Null(Game.Element(host, "PLAY"));
		// NOT YET raises the threshold to 5400 without marking the prompt done, so the prompt can
		// come back.
		Game.Tap(host, "NOT YET");
		Assert.Equal(5400, g.rate_the_game_time);
		Assert.False(g.rate_the_game_done);
		Assert.NotNull(Game.Element(host, "PLAY"));

		// 5401 is just past the new threshold, so the same OPTIONS and DONE round trip shows the
		// prompt again.
		g.play_time = 5401;
		Game.Tap(host, "OPTIONS");
		Game.Tap(host, "DONE");
		Assert.NotNull(Game.Element(host, "NO THANKS"));
		// Console.Out is swapped to capture the store-link call. The finally block restores it
		// even if the tap throws, so later tests still write to the real console.
		StringWriter output = new StringWriter();
		TextWriter stdout = Console.Out;
		Console.SetOut(output);
		try {
			Game.Tap(host, "RATE IT");
		} finally {
			Console.SetOut(stdout);
		}
		Assert.Contains("OpenURL: ", output.ToString());
		Assert.True(g.rate_the_game_done);
		Assert.NotNull(Game.Element(host, "PLAY"));
	}

	[Fact]
	public void EscapeOnTheMainMenuRampsTheMusicDownAndQuits() {
		Host host = Game.Start();
		AudioSource music = host.audio.GetComponent<AudioSource>();
		float volume = music.volume;
		// After Escape, quitting waits for a volume ramp. At 30 frames the game is in sub_state 2,
		// has not asked to quit and has cut the volume below 70% of its start value. By 70 frames
		// it has asked to quit.
		host.Command("key Escape", TextWriter.Null);
		host.Frames(30);
		Assert.Equal(2, host.game.sub_state);
		Assert.False(Application.quitRequested);
		Assert.True(music.volume < volume * 0.7f);
		host.Frames(40);
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void ChapterSelectLocksAndSellsChaptersAndShowsTheDarkPage() {
		Host host = Game.Start();
		RGame g = host.game;
		Game.Tap(host, "PLAY");
		// A fresh profile: chapter 1 open, chapter 2 offered early for 200, the others locked.
		UIElement[] tiles = Enumerable.Range(0, 12).Select(m => g.ui_manager[RGame.UI_SYS].ui_element[g.menu_ui[m]]).ToArray();
		Assert.True(tiles[0].unlocked && !tiles[0].special3);
		Assert.True(tiles[1].special3);
		Assert.False(tiles[2].unlocked || tiles[6].unlocked);
		// Chapter 3 is locked, so the tap on it leaves sub_state at 1.
		TapAt(host, tiles[2].position.x, tiles[2].position.y);
		Assert.Equal(1, g.sub_state);

		// Tapping the early offer on chapter 2 opens the purchase prompt in sub_state 2. Escape
		// backs out without spending, which is why victory points stay at 1000.
		TapAt(host, tiles[1].position.x, tiles[1].position.y);
		Assert.Equal(2, g.sub_state);
		Assert.NotNull(Game.Element(host, "UNLOCK CHAPTER 2 EARLY"));
		Escape(host);
		Assert.Equal(1000, g.victory_points);
		Assert.NotNull(Game.Element(host, "CHAPTER SELECT"));
		TapAt(host, tiles[1].position.x, tiles[1].position.y);
		Game.Tap(host, "UNLOCK");
		// 1000 - 200 = 800. The purchase also sets chapter 2's high_wave to 101, the wave that
		// chapter starts from. The tile is then read again to confirm the unlock.
		Assert.Equal(800, g.victory_points);
		Assert.Equal(101, g.stats[1].high_wave);
		UIElement chapter2 = g.ui_manager[RGame.UI_SYS].ui_element[g.menu_ui[1]];
		Assert.True(chapter2.unlocked && !chapter2.special3);
		// A bought chapter 2 enters wave select as a normal chapter: mode_start 1, wave 101,
		// difficulty 0.
		TapAt(host, chapter2.position.x, chapter2.position.y);
		Assert.Equal(GameState.GS_WAVE_SELECT, g.game_state);
		Assert.False(g.hyper_mode);
		Assert.Equal(1, g.mode_start);
		Assert.Equal(101, g.wave_num);
		Assert.Equal(0, g.difficulty);
		// The first BACK returns to chapter select and the second to the main menu.
		Game.Tap(host, "BACK");

		// The DARKNESS unlock (bought in the unlocks test) opens dark chapter 1.
		Game.Tap(host, "BACK");
		// high_wave_hyper at 1 on chapter 1 is what opens its dark page.
		g.stats[0].high_wave_hyper = 1;
		Game.Tap(host, "PLAY");
		// A swipe from x 900 to x 300 in 20 steps turns to the next page, whose destination offset
		// is minus one page width.
		host.Command("swipe 900 360 300 360 20", TextWriter.Null);
		host.Frames(60);
		Assert.Equal(-g.MS_PAGE_WIDTH, g.mode_select_destination);
		UIElement dark1 = g.ui_manager[RGame.UI_SYS].ui_element[g.menu_ui[6]];
		Assert.True(dark1.unlocked);
		// Tile positions stay in first-page coordinates, so the tap subtracts MS_PAGE_WIDTH to hit
		// the tile as it is drawn on the turned page.
		TapAt(host, dark1.position.x - g.MS_PAGE_WIDTH, dark1.position.y);
		Assert.Equal(GameState.GS_WAVE_SELECT, g.game_state);
		Assert.True(g.hyper_mode);
		Assert.Equal(0, g.mode_start);
		Assert.Equal(1, g.difficulty);
		Assert.NotNull(Game.Element(host, "DARK CHAPTER 1"));
		// ROOKIE is locked in dark mode and shows "NOT IN DARK". Tapping it leaves difficulty at
		// 1.
		Assert.False(Unlocked(host, "ROOKIE"));
		Assert.Equal("NOT IN DARK", Value(host, "ROOKIE"));
		Game.Tap(host, "ROOKIE");
		Assert.Equal(1, g.difficulty);
		// A dark chapter starts through the story screen at wave 1, with hyper_mode still set.
		Game.Tap(host, "START");
		Assert.Equal(GameState.GS_STORY, g.game_state);
		Assert.Equal(1, g.wave_num);
		Assert.True(g.hyper_mode);
	}

	[Fact]
	public void WaveSelectPicksStartDifficultyAndSuperStarter() {
		Host host = Game.Start();
		RGame g = host.game;
		Game.Tap(host, "PLAY");
		UIElement chapter1 = g.ui_manager[RGame.UI_SYS].ui_element[g.menu_ui[0]];
		TapAt(host, chapter1.position.x, chapter1.position.y);
		Assert.Equal(GameState.GS_WAVE_SELECT, g.game_state);
		// Starting from wave 11 is locked until that wave has been reached, so wave_start stays at
		// index 0.
		Assert.False(Unlocked(host, "11"));
		Game.Tap(host, "11");
		Assert.Equal(0, g.wave_start);
		Game.Tap(host, "HOTSHOT");
		Assert.Equal(1, g.difficulty);
		// ACE is locked without its unlock, so difficulty stays at HOTSHOT's 1.
		Assert.False(Unlocked(host, "ACE"));
		Game.Tap(host, "ACE");
		Assert.Equal(1, g.difficulty);
		// The "250" option turns on super_starter and changes its row text. BACK to chapter select
		// turns it off again.
		Game.Tap(host, "250");
		Assert.True(g.super_starter);
		Assert.NotNull(Game.Element(host, "START WITH 2 SUPERFIRE SEGMENTS - ON"));
		Assert.NotNull(Game.Element(host, "USED ON START"));
		Game.Tap(host, "BACK");
		Assert.Equal(GameState.GS_MODE_SELECT, g.game_state);
		Assert.False(g.super_starter);

		// With the ACE unlock (bought in the unlocks test) ACE answers; once wave 11 is reached (minutes of play) it is a start.
		g.unlocks.unlock_complete[1] = true;
		g.stats[0].high_wave = 11;
		TapAt(host, chapter1.position.x, chapter1.position.y);
		Game.Tap(host, "ACE");
		Assert.Equal(2, g.difficulty);
		// wave_start index 1 is the wave-11 start, so START begins gameplay directly at wave 11,
		// with no story screen.
		Game.Tap(host, "11");
		Assert.Equal(1, g.wave_start);
		Game.Tap(host, "START");
		Assert.Equal(GameState.GS_GAMEPLAY, g.game_state);
		Assert.Equal(11, g.start_wave);
		Assert.Equal(11, g.wave_num);
	}

	[Fact]
	public void SurvivalChallengesAreBoughtThenStarted() {
		Host host = Game.Start();
		RGame g = host.game;
		Game.Tap(host, "SURVIVAL");
		// On a fresh profile challenge 1 is locked, and tapping it opens the purchase prompt
		// instead of the challenge.
		Assert.True(g.survival_locked[0]);
		Game.Tap(host, "1");
		Assert.NotNull(Game.Element(host, "UNLOCK SURVIVAL CHALLENGE"));
		Escape(host);
		Assert.Equal(1000, g.victory_points);
		Assert.True(g.survival_locked[0]);
		Game.Tap(host, "1");
		Game.Tap(host, "UNLOCK");
		// The challenge costs 250: 1000 - 250 = 750. The game then returns to the survival select
		// screen.
		Assert.Equal(750, g.victory_points);
		Assert.False(g.survival_locked[0]);
		Assert.NotNull(Game.Element(host, "SURVIVAL SELECT"));
		Game.Tap(host, "BACK");
		Assert.Equal(GameState.GS_MAIN_MENU, g.game_state);

		// Too few victory points: the locked challenges do not answer.
		g.victory_points = 200;
		Game.Tap(host, "SURVIVAL");
		Assert.False(Unlocked(host, "2"));
		Game.Tap(host, "2");
		Assert.Equal(1, g.sub_state);
		Assert.Null(Game.Element(host, "UNLOCK SURVIVAL CHALLENGE"));

		// An unlocked challenge opens its info screen first, with survival_mode set and the wave
		// set to 161. START is only reached from there.
		Game.Tap(host, "1");
		Assert.Equal(GameState.GS_SURVIVAL_INFO, g.game_state);
		Assert.NotNull(Game.Element(host, "SURVIVAL 1 INFO"));
		Assert.True(g.survival_mode);
		Assert.Equal(161, g.wave_num);
		Game.Tap(host, "BACK");
		Assert.Equal(GameState.GS_SURVIVAL_SELECT, g.game_state);
		Game.Tap(host, "1");
		Game.Tap(host, "START");
		Assert.Equal(GameState.GS_GAMEPLAY, g.game_state);
		Assert.True(g.survival_mode);
	}

	[Fact]
	public void OptionsGraphicsAndControlsCycleAndDoneKeepsThem() {
		Host host = Game.Start();
		// The save folder is kept so that Game.Start(data) can later reopen the same saved
		// settings.
		string data = Application.persistentDataPath;
		RGame g = host.game;
		Game.Tap(host, "OPTIONS");
		// CAMERA TILT cycles HIGH, OFF, LOW. After the restart LOW reads back as mouse_tilt 1.
		Assert.Equal("HIGH", Value(host, "CAMERA TILT"));
		Row(host, "CAMERA TILT");
		Assert.Equal("OFF", Value(host, "CAMERA TILT"));
		Row(host, "CAMERA TILT");
		Assert.Equal("LOW", Value(host, "CAMERA TILT"));
		// One tap on each row flips it. Sound effects OFF sets volume_fx to 0 and music OFF clears
		// music_enabled immediately, before any save.
		Row(host, "AUTO-UPGRADE");
		Row(host, "SOUND EFFECTS");
		Row(host, "MUSIC");
		Assert.Equal(new[] { "ON", "OFF", "OFF" }, new[] { Value(host, "AUTO-UPGRADE"), Value(host, "SOUND EFFECTS"), Value(host, "MUSIC") });
		Assert.Equal(0.0f, host.audio.volume_fx);
		Assert.False(host.audio.music_enabled);
		Assert.Equal("SLIDER", Value(host, "CONTROLS"));
		// ARCADE is the setting that reloads as MoveInputType.BUTTONS.
		Row(host, "CONTROLS");
		Assert.Equal("ARCADE", Value(host, "CONTROLS"));

		Game.Tap(host, "GRAPHICS");
		Assert.Equal(GameState.GS_OPTIONS2, g.game_state);
		// Only a change in AWESOMENESS is checked. extra_gfx is read after the change, so the
		// restart can compare against the new value.
		string gfx = Value(host, "AWESOMENESS");
		Row(host, "AWESOMENESS");
		Assert.NotEqual(gfx, Value(host, "AWESOMENESS"));
		int extra_gfx = g.extra_gfx;
		Game.Tap(host, "DONE");
		Assert.Equal(GameState.GS_OPTIONS, g.game_state);

		Game.Tap(host, "CUSTOMIZE");
		Assert.Equal(GameState.GS_CONTROLS, g.game_state);
		Assert.NotNull(Game.Element(host, "ARCADE CONTROLS - CUSTOMIZE"));
		Row(host, "ALIGNMENT");
		Row(host, "ACCELERATION");
		Row(host, "WARP ACTION");
		Row(host, "ACTION LAYOUT");
		Row(host, "MOVEMENT WIDTH");
		// After one tap on each customize row, the values saved below are alignment 2, sensitivity
		// 2, button_layout 1, dpad_width 2 and warp_touch on.
		Assert.Equal(new[] { "RIGHT", "HIGH", "MULTI-TOUCH", "TYPE 2", "WIDE" },
			new[] { "ALIGNMENT", "ACCELERATION", "WARP ACTION", "ACTION LAYOUT", "MOVEMENT WIDTH" }.Select(r => Value(host, r)).ToArray());
		// At the third alignment (SPLIT) the width row is locked.
		Row(host, "ALIGNMENT");
		Assert.False(Unlocked(host, "MOVEMENT WIDTH"));
		// The locked width row ignores the tap, so dpad_width keeps the WIDE value of 2.
		Row(host, "MOVEMENT WIDTH");
		Assert.Equal(2, g.control_options.dpad_width);
		// This DONE returns to OPTIONS. The second DONE leaves for the main menu and saves, which
		// is what the reload below relies on.
		Game.Tap(host, "DONE");
		Assert.Equal(GameState.GS_OPTIONS, g.game_state);
		Game.Tap(host, "DONE");
		Assert.Equal(GameState.GS_MAIN_MENU, g.game_state);

		// DONE saved them: a new start on the same save folder has them.
		host = Game.Start(data);
		g = host.game;
		Assert.Equal(1, g.mouse_tilt);
		Assert.True(g.auto_upgrade);
		Assert.Equal(0.0f, host.audio.volume_fx);
		Assert.False(host.audio.music_enabled);
		Assert.Equal(extra_gfx, g.extra_gfx);
		Assert.Equal(MoveInputType.BUTTONS, g.control_options.move_type);
		Assert.Equal(new[] { 2, 2, 1, 2 }, new[] { g.control_options.alignment, g.control_options.sensitivity, g.control_options.button_layout, g.control_options.dpad_width });
		Assert.True(g.control_options.warp_touch);
	}

	[Fact]
	public void MusicPlayerChangesTracksSeeksAndFilters() {
		Host host = Game.Start();
		RGame g = host.game;
		Game.Tap(host, "UNLOCKS");
		// MUSICIAN is unlock index 2 and costs 250 (1000 - 250 = 750). Buying it unlocks the MUSIC
		// item on the main menu.
		Game.Tap(host, "MUSICIAN");
		Game.Tap(host, "UNLOCK");
		Assert.True(g.unlocks.unlock_complete[2]);
		Assert.Equal(750, g.victory_points);
		Game.Tap(host, "BACK");
		Assert.True(Unlocked(host, "MUSIC"));
		Game.Tap(host, "MUSIC");
		Assert.Equal(GameState.GS_MUSIC_PLAYER, g.game_state);
		AudioSource music = host.audio.GetComponent<AudioSource>();
		// The player opens on CHAPTER 1 without playing. NEXT both changes the track and starts
		// playback, and the play button then reads PAUSE.
		Assert.False(music.isPlaying);
		Assert.NotNull(Game.Element(host, "CHAPTER 1"));

		Game.Tap(host, "NEXT");
		Assert.NotNull(Game.Element(host, "CHAPTER 2"));
		Assert.True(music.isPlaying);
		Assert.NotNull(Game.Element(host, "PAUSE"));
		// Two PREV taps from CHAPTER 2 reach STORY, which is track 8.
		Game.Tap(host, "PREV");
		Game.Tap(host, "PREV");
		Assert.NotNull(Game.Element(host, "STORY"));
		Assert.Equal(8, host.audio.current_track);
		Game.Tap(host, "PAUSE");
		Assert.False(music.isPlaying);
		Assert.NotNull(Game.Element(host, "PLAY"));
		// Paused, the seek buttons do not answer.
		UIElement back = g.ui_manager[1].ui_element[g.menu_ui[3]], forward = g.ui_manager[1].ui_element[g.menu_ui[4]];
		Assert.False(back.unlocked || forward.unlocked);
		host.Touch(forward.position.x, forward.position.y, 30);
		Assert.Equal(0.0f, music.time);
		Game.Tap(host, "PLAY");
		Assert.True(music.isPlaying);
		// While playing, holding forward for 30 moves playback past 5 seconds, and holding back
		// for 10 moves it earlier.
		host.Touch(forward.position.x, forward.position.y, 30);
		Assert.True(music.time > 5.0f, "time " + music.time);
		float time = music.time;
		host.Touch(back.position.x, back.position.y, 10);
		Assert.True(music.time < time);

		UIElement filter = Game.Element(host, "FILTER"), pitch = Game.Element(host, "PITCH");
		// A touch 110 left of the screen centre on the FILTER row sets it near 0.5. A touch 110
		// right on the PITCH row sets it near 1.5, giving an AudioSource pitch of 0.5 + 1.5 * 0.5
		// = 1.25.
		host.Touch(RGame.SCREEN_CENTER.x - 110, filter.position.y, 20);
		Assert.InRange(g.mp_filter, 0.45f, 0.55f);
		host.Touch(RGame.SCREEN_CENTER.x + 110, pitch.position.y, 20);
		Assert.InRange(g.mp_pitch, 1.45f, 1.55f);
		Assert.Equal(0.5f + g.mp_pitch * 0.5f, music.pitch);
		// RESET restores filter 2.0 and pitch 1.0.
		Game.Tap(host, "RESET");
		Assert.Equal(2.0f, g.mp_filter);
		Assert.Equal(1.0f, g.mp_pitch);
		// NEXT from track 8 wraps to track 0, so 8 is the last index.
		Game.Tap(host, "NEXT");
		Assert.Equal(0, host.audio.current_track);
		// Left paused on TITLE, the main menu's own track, which plays again there. Back leaves by DONE.
		for (int i = 0; i < 3; i++) Game.Tap(host, "PREV");
		Game.Tap(host, "PAUSE");
		Assert.NotNull(Game.Element(host, "TITLE"));
		Escape(host);
		Assert.Equal(GameState.GS_MAIN_MENU, g.game_state);
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void AchievementsListAndAnAchievementEarnedInPlay() {
		Host host = Game.Start();
		RGame g = host.game;
		Game.Tap(host, "ACHIEVEMENTS");
		Assert.Equal(GameState.GS_ACHIEVEMENTS, g.game_state);
		// The achievements screen shows its list as a SCOREBOARD element in manager 1.
		Assert.Contains(g.ui_manager[1].ui_element, e => e.alive && e.type == UIElementType.SCOREBOARD);
		Game.Tap(host, "BACK");
		Assert.Equal(GameState.GS_MAIN_MENU, g.game_state);

		// A survival run kills enemies with its automatic fire; the 1,000th kill would take many minutes.
		Game.Tap(host, "SURVIVAL");
		// The first tap on 1 buys the challenge, which returns to the select screen. The second
		// tap opens the info screen and START begins the run.
		Game.Tap(host, "1");
		Game.Tap(host, "UNLOCK");
		Game.Tap(host, "1");
		Game.Tap(host, "START");
		Assert.Equal(GameState.GS_GAMEPLAY, g.game_state);
		// At 999 the next kill completes the achievement. The loop runs up to 60 batches of 30
		// frames and stops as soon as the achievement completes.
		g.achievements.achieve_value[RGame.ACHIEVE_500_ENEMY_KILLS] = 999;
		long vp = g.victory_points;
		for (int i = 0; i < 60 && !g.achievements.achieve_complete[RGame.ACHIEVE_500_ENEMY_KILLS]; i++) host.Frames(30);
		Assert.True(g.achievements.achieve_complete[RGame.ACHIEVE_500_ENEMY_KILLS]);
		// Completing the achievement adds its achieve_vp to victory points and shows an
		// ACHIEVEMENT_ADD popup.
		Assert.Equal(vp + g.achievements.achieve_vp[RGame.ACHIEVE_500_ENEMY_KILLS], g.victory_points);
		UIElement popup = Game.Element(host, "DESTROY 1,000 ENEMIES");
		Assert.NotNull(popup);
		Assert.Equal(UIElementType.ACHIEVEMENT_ADD, popup.type);
	}

	[Fact]
	public void UnlocksAreBoughtWithEnoughVictoryPoints() {
		Host host = Game.Start();
		RGame g = host.game;
		Game.Tap(host, "UNLOCKS");
		Game.Tap(host, "UPGRADED");
		// UPGRADED, unlock index 7, costs more than 1000, so its prompt shows the shortfall and no
		// UNLOCK button.
		Assert.NotNull(Game.Element(host, "NOT ENOUGH VICTORY POINTS TO UNLOCK"));
		Assert.Null(Game.Element(host, "UNLOCK"));
		Escape(host);
		Assert.Equal(1000, g.victory_points);
		Assert.False(g.unlocks.unlock_complete[7]);

		Game.Tap(host, "DARKNESS");
		Assert.NotNull(Game.Element(host, "ALL DARK CHAPTERS"));
		// CANCEL closes the prompt without buying.
		Game.Tap(host, "CANCEL");
		Assert.False(g.unlocks.unlock_complete[0]);
		Game.Tap(host, "DARKNESS");
		Game.Tap(host, "UNLOCK");
		// DARKNESS costs all 1000 points. It also sets high_wave_hyper on chapter 1 and opens the
		// upgrade screen.
		Assert.Equal(0, g.victory_points);
		Assert.True(g.unlocks.unlock_complete[0]);
		Assert.Equal(1, g.stats[0].high_wave_hyper);
		Assert.True(g.upgrade_screen_unlocked);
		// A bought unlock is marked locked, so tapping it again leaves sub_state at 1.
		Assert.False(Unlocked(host, "DARKNESS"));
		Game.Tap(host, "DARKNESS");
		Assert.Equal(1, g.sub_state);
		Game.Tap(host, "ACE");
		Assert.NotNull(Game.Element(host, "NOT ENOUGH VICTORY POINTS TO UNLOCK"));
		Game.Tap(host, "BACK");

		// Earning 9,750 victory points would take hours of play.
		g.victory_points = 9750;
		int points = g.player_manager.player[0].upgrade_points;
		// Each unlock is found by its unlock_name and must cost exactly its unlock_vp. Together
		// the nine purchases add 10 upgrade points.
		for (int u = 1; u < 10; u++) {
			string name = g.unlocks.unlock_name[u];
			long before = g.victory_points;
			Game.Tap(host, name);
			Game.Tap(host, "UNLOCK");
			Assert.True(g.unlocks.unlock_complete[u], name);
			Assert.Equal(before - g.unlocks.unlock_vp[u], g.victory_points);
		}
		Assert.Equal(0, g.victory_points);
		Assert.Equal(points + 10, g.player_manager.player[0].upgrade_points);
		Game.Tap(host, "BACK");
		Assert.Equal(GameState.GS_MAIN_MENU, g.game_state);
		// MUSIC answers again because MUSICIAN, index 2, was among the nine unlocks bought.
		Assert.True(Unlocked(host, "MUSIC"));
	}
}
