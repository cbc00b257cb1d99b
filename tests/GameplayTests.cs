// A chapter played wave by wave, driven through the Host as the start program drives it.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Ralvelia;
using Xunit;

public class GameplayTests {
	// Runs frames until the condition holds, failing after max frames.
	static void Until(Host host, Func<bool> done, int max, string what) {
		for (int i = 0; i < max && !done(); i++) {
			host.Frame();
		}
		Assert.True(done(), "never " + what + "\n" + host.Show());
	}

	// Main menu, PLAY, chapter 1, START: the chapter's story, up to its TAP TO CONTINUE.
	static Host StoryOfChapter1(Host host) {
		Game.Tap(host, "PLAY");
		UIElement tile = host.game.ui_manager[1].ui_element.First(e => e.alive && e.type == UIElementType.MODE_ITEM && e.display_string2 == "1");
		host.Tap(tile.position.x, tile.position.y);
		host.Frames(40);
		Game.Tap(host, "START");
		Until(host, () => Game.Element(host, "TAP TO CONTINUE") != null, 600, "story end");
		return host;
	}

	// Then tap through the story: gameplay on wave 1 behind its TUTORIAL overlay.
	static Host StartChapter1(Host host = null) {
		StoryOfChapter1(host = host ?? Game.Start());
		Game.Tap(host, "TAP TO CONTINUE");
		Assert.Equal(GameState.GS_GAMEPLAY, host.game.game_state);
		Assert.NotNull(host.game.ui_manager[2].ui_element.FirstOrDefault(e => e.alive && e.type == UIElementType.TUTORIAL));
		return host;
	}

	// A tap anywhere dismisses a tutorial overlay, once it has been up for half a second.
	static void Dismiss(Host host) {
		Assert.True(host.game.tutorial_screen);
		Until(host, () => host.game.pause_timer > 0.5f, 60, "tutorial ready");
		host.Tap(640, 400);
		host.Frames(5);
		Assert.False(host.game.tutorial_screen);
	}

	// The Tab key (the game's own delete-all-enemies key, RGame.Gameplay.cs) once the wave is out: killing them by play takes minutes.
	static void ClearWave(Host host) {
		Until(host, () => host.game.done_spawning && host.game.sub_state == 3, 1200, "done spawning");
		host.Hold(KeyCode.Tab, 1);
		Assert.Equal(4, host.game.sub_state);
	}

	static void DieOnce(Host host) {
		host.game.player_manager.player[0].health = 1; // one hit from death: being worn down from full takes long
		// Sweeping along the edge runs into the enemy fire.
		for (int i = 0; i < 30 && host.game.sub_state == 3; i++) {
			host.Hold(i % 2 == 0 ? KeyCode.LeftArrow : KeyCode.RightArrow, 60);
		}
		Until(host, () => host.game.sub_state == 5, 10, "destroyed");
		Assert.True(host.game.player_manager.Killed());
		Until(host, () => Game.Element(host, "CONTINUE") != null, 200, "death menu");
		host.Frames(40);
	}

	[Fact]
	public void PlayAWave() {
		Host host = StartChapter1();
		RGame g = host.game;
		Player p = g.player_manager.player[0];
		Dismiss(host);
		Assert.Equal(3, g.sub_state);

		// Enemies spawn into their grid cells and the grid moves.
		Until(host, () => g.enemy_manager.num_enemies >= 5, 300, "enemies");
		Vector2 cell = g.row_manager.CalculatePosition(0, 0);
		host.Frames(30);
		Assert.NotEqual(cell, g.row_manager.CalculatePosition(0, 0));
		// Enemies place themselves before the grid steps on, so they trail their cell by one frame's move.
		foreach (Enemy e in g.enemy_manager.enemy.Where(e => e.alive && e.locked && !e.mega)) {
			Assert.True((g.row_manager.CalculatePosition(e.row, e.column) - e.position).magnitude < 3.0f);
		}

		// The ship fires by itself; its shots kill enemies for score and gems.
		Assert.Contains(g.projectile_manager.projectile, s => s.alive && s.player_num == 0 && s.type == ProjectileType.PLAYER_VULCAN);
		Until(host, () => g.score_total > 0 && g.item_manager.item.Any(i => i.alive && i.type == ItemType.ORB), 600, "a kill");

		// The arrow keys move it along its edge.
		float x = p.position.x;
		host.Hold(KeyCode.LeftArrow, 20);
		Assert.True(p.position.x < x - 50);
		x = p.position.x;
		host.Hold(KeyCode.RightArrow, 20);
		Assert.True(p.position.x > x + 50);

		// Warp (gamepad button 0) flips it to the top edge, where the gems resting there are pulled in.
		host.Hold(KeyCode.JoystickButton0, 1);
		Assert.True(p.warping);
		Until(host, () => !p.warping, 120, "warp end");
		Assert.True(p.flipped && p.position.y < 100);
		for (int i = 0; i < 10 && p.orb_meter == 0 && p.segments_full == 0; i++) {
			host.Frames(120);
			host.Hold(KeyCode.JoystickButton0, 1);
		}
		Assert.True(p.orb_meter > 0 || p.segments_full > 0, "no gem collected");

		// Super fire (gamepad button 2) spends a full segment on missiles. A segment takes dozens of gems, so two are
		// given; the first full segment brings up the superfire tutorial.
		p.segments_full = 2;
		host.Frames(2);
		Dismiss(host);
		host.Hold(KeyCode.JoystickButton2, 1);
		host.Frames(10);
		Assert.Equal(1, p.segments_full);
		Assert.Contains(g.projectile_manager.projectile, s => s.alive && s.type == ProjectileType.PLAYER_MISSILE);

		// Enemy shots cost health.
		int health = p.health;
		Until(host, () => p.health < health, 3000, "hit");
		Assert.True(g.hit_count > 0);

		// A gem's pitched cue sounds where the plain cues at the ship do (clips of 1 s, so that their objects stay).
		host.audio.sound_effects[28].length = host.audio.sound_effects[30].length = 1.0f;
		g.sound_super_full = g.sound_ammo = 0;
		p.segments_full = 0;
		p.AddPower(1.0f);
		Assert.Equal(GameObject.Find("One shot audio").transform.position, GameObject.Find("Pitched Sound effect").transform.position);

		// When the ship warps, a warper whose row is full elsewhere keeps its own cell.
		host.Hold(KeyCode.Tab, 1);
		int[] row = Enumerable.Range(0, 12).Select(c => g.enemy_manager.CreateEnemy(g.row_manager.CalculatePosition(2, c), c == 5 ? EnemyType.WARPER : EnemyType.DRONE, 2, c)).ToArray();
		g.enemy_manager.PlayerWarp(p);
		Assert.Equal(row, Enumerable.Range(0, 12).Select(c => g.row_manager.row_enemy[2, c]).ToArray());

		// A blaster that spawns on the frame the grid turns flips before it has faded in, then fades in.
		Enemy blaster = g.enemy_manager.enemy[g.enemy_manager.CreateEnemy(g.row_manager.CalculatePosition(0, 0), EnemyType.BLASTER, 0, 0)];
		blaster.hp = 1e6f;
		g.row_manager.accelerator = 1.0f; // as early in a wave, when a blaster flips on the grid's first turn
		g.enemy_manager.RowFlip();
		Until(host, () => blaster.alpha > 0.99f, 120, "blaster faded in");
	}

	[Fact]
	public void WaveResultsBonusWaveAndUpgradePoints() {
		Host host = StartChapter1();
		RGame g = host.game;
		Player p = g.player_manager.player[0];
		g.wave_num = 9; // the run's first spawn is wave 9: playing 1-8 takes minutes
		Dismiss(host);
		ClearWave(host);
		long vp = g.victory_points;

		UIElement vp_popup = Game.Element(host, "WAVE COMPLETE");
		Assert.Equal("10", vp_popup.display_string2);
		UIElement speed = Game.Element(host, "SPEED BONUS");
		Assert.True(g.time_bonus > 0);
		Assert.Equal(g.ConvertToScore(g.time_bonus), speed.display_string2);
		Assert.Equal(g.hit_count == 0 ? "2,500" : "0", Game.Element(host, "PERFECT BONUS").display_string2);
		Assert.NotNull(Game.Element(host, "WAVE 10"));
		long score = g.score_total;
		int bonus = g.score_bonus;
		Assert.Equal(g.time_bonus + g.hit_bonus, bonus);

		// After 2 s the bonus is banked and wave 10, a bonus wave, starts.
		Until(host, () => g.wave_num == 10 && g.sub_state == 3, 200, "wave 10");
		Assert.True(g.score_total >= score + bonus);
		Assert.NotNull(Game.Element(host, "BONUS WAVE!"));

		ClearWave(host);
		Assert.Equal(vp + 15, g.victory_points);
		Assert.Equal("15", Game.Element(host, "BONUS WAVE COMPLETE").display_string2);
		UIElement next = Game.Element(host, "WAVE 11");
		Assert.Equal("UPGRADE!", next.display_string2);

		// Wave 11 is an upgrade wave: 3 points, and the first one shows the upgrade tutorial and opens the shop.
		int points = p.upgrade_points;
		Until(host, () => g.wave_num == 11, 200, "wave 11");
		Assert.Equal(points + 3, p.upgrade_points);
		Assert.True(g.paused && g.pause_shop && g.upgrade_screen_unlocked);
		Dismiss(host);
		Assert.NotNull(g.ui_manager[2].ui_element.FirstOrDefault(e => e.alive && e.type == UIElementType.UPGRADE_PLAYER));
	}

	[Fact]
	public void UpgradeShop() {
		Host host = StartChapter1();
		RGame g = host.game;
		Player p = g.player_manager.player[0];
		g.wave_num = 5; // the run's first spawn is wave 5, so wave 6 (an upgrade wave) comes next
		Dismiss(host);
		ClearWave(host);
		Until(host, () => g.wave_num == 6 && g.tutorial_screen, 200, "upgrade tutorial");
		Dismiss(host);
		host.Frames(60); // the shop ignores input for its first second
		Assert.True(g.paused && g.pause_shop);

		// Tapping a cell sets that level: SHOT POWER (upgrade 3, left column, row 3) to level 1.
		int points = p.upgrade_points;
		Assert.Equal(0, p.upgrade[3]);
		host.Tap(g.US_LEFT_COLUMN - g.US_COLUMN_SPACING * 3f, g.US_ROW_TOP + g.US_ROW_SPACING * 3);
		host.Frames(5);
		Assert.Equal(1, p.upgrade[3]);
		Assert.Equal(points - p.UpgradeCostLevel(3, 0), p.upgrade_points);
		// and a lower cell takes it back down, refunding the points.
		host.Tap(g.US_LEFT_COLUMN - g.US_COLUMN_SPACING * 4.5f, g.US_ROW_TOP + g.US_ROW_SPACING * 3);
		host.Frames(5);
		Assert.Equal(0, p.upgrade[3]);
		Assert.Equal(points, p.upgrade_points);

		// GET MORE: +5 temporary points for 100 victory points; the 2000-point permanent unlock is out of reach.
		points = p.upgrade_points;
		long vp = g.victory_points;
		Game.Tap(host, "GET MORE");
		// The +10 tier answers too, though an earlier screen's button stood over it.
		Game.Tap(host, "300");
		Assert.Equal("300 VICTORY POINTS", Game.Element(host, "+10 TOTAL UPGRADE POINTS").display_string3);
		Game.Tap(host, "CANCEL");
		Game.Tap(host, "100");
		Assert.NotNull(Game.Element(host, "+5 TOTAL UPGRADE POINTS"));
		Game.Tap(host, "UNLOCK");
		Assert.Equal(points + 5, p.upgrade_points);
		Assert.Equal(vp - 100, g.victory_points);
		Assert.Equal("ACTIVE", g.ui_manager[2].ui_element[g.menu_ui[0]].display_string);
		Game.Tap(host, "UPGRADED");
		Assert.NotNull(Game.Element(host, "NOT ENOUGH VICTORY POINTS TO UNLOCK"));
		Assert.Equal(vp - 100, g.victory_points);
		Game.Tap(host, "BACK");
		Game.Tap(host, "BACK");
		host.Frames(30);

		// More than 5 points left: AUTOFILL spends them; DONE closes the shop and the wave starts.
		Assert.True(g.NeedToUpgrade());
		Game.Tap(host, "AUTOFILL");
		Assert.False(g.NeedToUpgrade());
		Game.Tap(host, "DONE");
		Assert.False(g.paused || g.pause_shop);
		Assert.Equal(3, g.sub_state);
		Assert.True(g.enemy_manager.num_enemies > 0);
	}

	[Fact]
	public void PauseMenu() {
		Host host = StartChapter1();
		RGame g = host.game;
		Dismiss(host);
		host.Frames(30);
		host.Hold(KeyCode.JoystickButton10, 1); // the gamepad pause on this platform
		Assert.True(g.paused);
		host.Frames(40);
		Assert.Equal("CHAPTER 1 - WAVE 1", Game.Element(host, "PAUSED").display_string2);
		float timer = g.state_timer;
		host.Frames(30);
		Assert.Equal(timer, g.state_timer);
		Game.Tap(host, "RESUME");
		Assert.False(g.paused);

		host.Hold(KeyCode.JoystickButton10, 1);
		host.Frames(40);
		Game.Tap(host, "OPTIONS");
		Assert.Equal(GameState.GS_OPTIONS, g.game_state);
		Game.Tap(host, "DONE");
		Assert.Equal(GameState.GS_GAMEPLAY, g.game_state);
		Assert.Equal(3, g.sub_state);
		Game.Tap(host, "UNLOCKS");
		Assert.Equal(GameState.GS_UNLOCKS, g.game_state);
		Game.Tap(host, "BACK");
		Assert.Equal(GameState.GS_GAMEPLAY, g.game_state);
		Assert.True(g.paused);

		Game.Tap(host, "QUIT");
		Assert.NotNull(Game.Element(host, "CONFIRM QUIT"));
		Game.Tap(host, "NO");
		Assert.NotNull(Game.Element(host, "PAUSED"));
		long score = g.score_chapter;
		Game.Tap(host, "QUIT");
		Game.Tap(host, "YES");
		Assert.Equal(GameState.GS_MAIN_MENU, g.game_state);
		Assert.Equal(score, g.stats[0].high_score); // the chapter score is recorded (and saved) on the way out
	}

	[Fact]
	public void DeathMenuContinueReconfigureQuit() {
		Host host = Game.Start();
		RGame g = host.game;
		// A save that has reached wave 11 (LoadStats unlocks the shop for it), so the run starts at wave 11 with the shop.
		g.stats[0].high_wave = 11;
		g.upgrade_screen_unlocked = true;
		Game.Tap(host, "PLAY");
		UIElement tile = g.ui_manager[1].ui_element.First(e => e.alive && e.type == UIElementType.MODE_ITEM && e.display_string2 == "1");
		host.Tap(tile.position.x, tile.position.y);
		host.Frames(40);
		Game.Tap(host, "11");
		Game.Tap(host, "START");
		Assert.True(g.pause_shop);
		host.Frames(30);
		Game.Tap(host, "AUTOFILL");
		Game.Tap(host, "DONE");
		Assert.False(g.paused);

		DieOnce(host);
		Assert.NotNull(Game.Element(host, "GAME OVER"));
		Assert.Contains(g.ui_manager[2].ui_element, e => e.alive && e.display_string3 == "FINAL SCORE" && e.display_string == g.ConvertToScore(g.score_total));
		Game.Tap(host, "CONTINUE");
		Assert.Equal(11, g.wave_num);
		Assert.Equal(0, g.score_total);
		Assert.False(g.pause_shop);
		Assert.True(g.player_manager.player[0].alive);

		// A pause first: its QUIT stood where RECONFIGURE now stands.
		host.Hold(KeyCode.JoystickButton10, 1);
		host.Frames(40);
		Game.Tap(host, "RESUME");
		host.Frames(60);
		DieOnce(host);
		Game.Tap(host, "RECONFIGURE");
		Assert.True(g.paused && g.pause_shop);
		host.Frames(30);
		Game.Tap(host, "AUTOFILL");
		Game.Tap(host, "DONE");
		Assert.False(g.paused);

		DieOnce(host);
		Game.Tap(host, "QUIT");
		Assert.Equal(GameState.GS_MAIN_MENU, g.game_state);
	}

	[Fact]
	public void ChapterCompleteLeadsToTheNextChaptersStory() {
		Host host = StartChapter1();
		RGame g = host.game;
		g.wave_num = 30; // the run's first spawn is the chapter's final wave
		Dismiss(host);
		Assert.Equal("CHAPTER 1", Game.Element(host, "FINAL WAVE!").display_string2);
		ClearWave(host);
		Assert.Equal("25", Game.Element(host, "CHAPTER COMPLETE").display_string2);

		Until(host, () => g.sub_state == 9, 200, "chapter complete screen");
		Assert.NotNull(g.ui_manager[1].ui_element.FirstOrDefault(e => e.alive && e.type == UIElementType.CONGRATS && e.display_string == "CHAPTER 1"));
		Assert.NotNull(Game.Element(host, "COMPLETION BONUS"));
		long score = g.score_total;
		Until(host, () => Game.Element(host, "TAP TO CONTINUE") != null, 400, "continue prompt");
		Game.Tap(host, "TAP TO CONTINUE");
		Assert.Equal(GameState.GS_STORY, g.game_state);
		Assert.Equal(101, g.wave_num);
		Assert.NotNull(Game.Element(host, "CHAPTER 2"));

		// Chapter 2 carries the total score on and starts its own chapter score.
		Until(host, () => Game.Element(host, "TAP TO CONTINUE") != null, 600, "story end");
		Game.Tap(host, "TAP TO CONTINUE");
		Assert.Equal(GameState.GS_GAMEPLAY, g.game_state);
		Assert.Equal(101, g.wave_num);
		Assert.Equal(g.score_total - score, g.score_chapter);
	}

	[Fact]
	public void DarkChapterCompleteShowsTheBonusItAdds() {
		Host host = StartChapter1();
		RGame g = host.game;
		g.hyper_mode = true; // dark HOTSHOT scores 3 times; reaching a dark chapter's end by play takes long
		g.difficulty = 1;
		g.wave_num = 30;
		Dismiss(host);
		ClearWave(host);
		Until(host, () => g.sub_state == 9, 200, "chapter complete screen");
		Assert.Equal("150,000", Game.Element(host, "COMPLETION BONUS").display_string);
	}

	// Only waves 63-79 have layouts; the others play one of those. Chapter 5 (waves 61-90) walks through all 17 and
	// past them, and its end leads to the ending.
	[Fact]
	public void EveryWaveOfTheLastChapterSpawnsAndEndsThenTheEnding() {
		Host host = StartChapter1();
		RGame g = host.game;
		g.wave_num = 61; // the run's first spawn is chapter 5's first wave
		g.auto_upgrade = true; // the option: upgrade waves fill in by themselves instead of opening the shop
		Dismiss(host);
		for (int wave = 61; wave <= 90; wave++) {
			Assert.Equal(wave, g.wave_num);
			// Tab every half second also clears the enemy shots, so the ship lives through 30 waves.
			for (int i = 0; i < 40 && g.sub_state != 4; i++) {
				if (g.tutorial_screen) Dismiss(host);
				host.Frames(30);
				host.Hold(KeyCode.Tab, 1);
			}
			Assert.True(g.sub_state == 4, "wave " + wave + " did not end");
			Until(host, () => g.sub_state != 4, 200, "results end");
		}
		Assert.Equal(6, g.sub_state);
		Until(host, () => Game.Element(host, "TAP TO CONTINUE") != null, 500, "continue prompt");
		Game.Tap(host, "TAP TO CONTINUE");
		Assert.Equal(GameState.GS_ENDING, g.game_state);
	}

	// The slowdown power-up (Item.cs) sets time_bomb to 10 s: enemies move at half speed until it has run down.
	[Fact]
	public void SlowdownPowerUpHalvesEnemySpeedForTenSeconds() {
		Host host = StartChapter1();
		RGame g = host.game;
		Dismiss(host);
		host.Frames(10);
		float normal = g.row_manager.accelerator;
		Assert.Equal(g.d_accelerator[g.difficulty], normal);
		// Power-ups come from bonus ships and dark power-up waves; this one is put at the ship.
		g.item_manager.CreateItem(g.player_manager.player[0].position, ItemType.POWERUP_BOMB, -1, -1);
		host.Frames(2);
		Assert.InRange(g.time_bomb, 9.9f, 10.0f);
		Assert.Equal(normal * RowManager.SLOWDOWN, g.row_manager.accelerator);
		host.Frames(300);
		Assert.InRange(g.time_bomb, 4.9f, 5.1f);
		Until(host, () => g.time_bomb == 0.0f, 400, "slowdown end");
		host.Frame();
		Assert.True(g.row_manager.accelerator >= normal);
	}

	// Options, CONTROLS stepped on `steps` times (SLIDER, ARCADE, TILT), DONE, then wave 1 of chapter 1 in play.
	static Host PlayWithControls(int steps) {
		Host host = Game.Start();
		Game.Tap(host, "OPTIONS");
		UIElement controls = Game.Element(host, "CONTROLS");
		for (int i = 0; i < steps; i++) {
			host.Tap(controls.position.x + 300, controls.position.y);
			host.Frames(40);
		}
		Game.Tap(host, "DONE");
		Dismiss(StartChapter1(host));
		return host;
	}

	// A finger on the on-screen controls where `show` prints them, aimed as the start program aims it in play, and the tilt.
	[Fact]
	public void TouchAndTiltControlsAnswerInPlay() {
		Host host = PlayWithControls(0);
		RGame g = host.game;
		Player p = g.player_manager.player[0];
		Assert.True(g.touch_movement);
		host.Touch(g.buttons_center[0].x, g.buttons_center[0].y, 60);
		Assert.True(p.position.x < 400, host.Show());
		host.Touch(g.buttons_center[1].x, g.buttons_center[1].y, 60);
		Assert.True(p.position.x > 900, host.Show());

		host = PlayWithControls(1);
		g = host.game;
		p = g.player_manager.player[0];
		Assert.False(g.touch_movement || g.touch_button);
		host.Touch(g.buttons_center[0].x, g.buttons_center[0].y, 60);
		Assert.True(p.position.x < 400, host.Show());
		float x = p.position.x;
		host.Touch(g.buttons_center[1].x, g.buttons_center[1].y, 60);
		Assert.True(p.position.x > x + 300, host.Show());
		host.Touch(g.buttons_center[2].x, g.buttons_center[2].y, 2);
		Assert.True(p.flipped);
		p.segments_full = 2;
		host.Frames(2);
		Dismiss(host);
		host.Touch(g.buttons_center[3].x, g.buttons_center[3].y, 2);
		Assert.Equal(1, p.segments_full);

		host = PlayWithControls(2);
		p = host.game.player_manager.player[0];
		Assert.True(host.game.tilt_movement);
		host.Command("tilt 0.4", TextWriter.Null);
		host.Frames(30);
		Assert.True(p.position.x > 800, host.Show());
		host.Command("tilt -0.4", TextWriter.Null);
		host.Frames(60);
		Assert.True(p.position.x < 500, host.Show());
	}

	// The clock times a touch: held for 2 s it is no tap, a short one is, and two short ones close together are a double tap.
	[Fact]
	public void ATouchHeldLongIsNoTapAndTwoQuickOnesAreADoubleTap() {
		Host host = StoryOfChapter1(Game.Start());
		host.Touch(640, 660, 120);
		host.Frames(30);
		Assert.Equal(GameState.GS_STORY, host.game.game_state);
		host.Touch(640, 660, 5);
		host.Frames(30);
		Assert.Equal(GameState.GS_GAMEPLAY, host.game.game_state);
		Dismiss(host);
		host.Touch(640, 300, 3);
		Assert.Equal(0, host.game.double_tap_count);
		host.Touch(640, 300, 3);
		Assert.Equal(1, host.game.double_tap_count);
	}
}
