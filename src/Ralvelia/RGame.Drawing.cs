/*
 * Draws each frame of the game. Draw picks a pipeline from game_state: MenuDraw draws only the UI,
 * borders and debug layers, and GameplayDraw adds glows, items, particles, players, projectiles
 * and enemies between the borders and the front UI. Both pipelines follow the same order:
 * StartDrawing, the layer calls, PauseFade, the top UI and the touch tracer, EndDrawing, and then
 * a separate overlay pass between StartOverlayDrawing and EndOverlayDrawing. The fade values used
 * here (pause_fade, overlay_fade_*, tracer_fade) are fields that persist between frames. Each call
 * moves them a step toward a target instead of setting them outright. InitAtlas writes fixed pixel
 * rectangles into atlas_coordinates entries 0 to 78.
 */
using System;
using UnityEngine;
using Ralvelia;

namespace Ralvelia {
public partial class RGame {

	#region constants

	/// <summary>
	/// Both centres start at (640, 360). They are public, static and not readonly, so either one
	/// can be reassigned on its own, and nothing keeps the two equal.
	/// </summary>
	public static UnityEngine.Vector2 SCREEN_CENTER = new UnityEngine.Vector2(640f, 360f);
	public static UnityEngine.Vector2 ARENA_CENTER = new UnityEngine.Vector2(640f, 360f);

	public static float EDGE = 100f;
	/// <summary>
	/// Eight alpha steps that fall from 1.0 at index 0 to 0.15 at index 7. Any index outside 0 to 7
	/// throws.
	/// </summary>
	public static float[] grid_alpha = {1.0f, 0.9f, 0.8f, 0.7f, 0.6f, 0.45f, 0.3f, 0.15f};
	public static int MAX_UPGRADES = 10;

	public static float FRAMETIME_RATIO = 0f;
	/// <summary>
	/// Every fade in this file scales its step by this value times a rate. For example, with 0.016
	/// and a rate of 2, a fade moves 0.032 per frame and goes from 0 to 1 in about 31 frames.
	/// </summary>
	public static float FRAMETIME_ACTUAL = 0f;				// This is real-world elapsed time

	/// <summary>
	/// AtlasCoord is a mutable struct. Because of that, atlas_coordinates[i].left = ... writes
	/// straight into the array element and does not change a temporary copy.
	/// </summary>
	public struct AtlasCoord {
		public int left, top, width, height;
	};

	#endregion
	#region members

	public static string[] ios_lb_names = new string[] {
		"MAIN_1LIFE", "MAIN_COMP", "DARK_1LIFE", "DARK_COMP", "SURVIVAL1", "SURVIVAL2", "SURVIVAL3"
	};

	/// <summary>
	/// Each line sets all four fields of one entry, covering indices 0 through 78. The array must
	/// therefore hold at least 79 elements, or this throws IndexOutOfRangeException. Entries past
	/// 78 are left as they were, and calling the method again only rewrites the same constants.
	/// </summary>
	public void InitAtlas() {

		atlas_coordinates[0].left = 971; atlas_coordinates[0].top = 391; atlas_coordinates[0].width = 32; atlas_coordinates[0].height = 32;
		atlas_coordinates[1].left = 965; atlas_coordinates[1].top = 749; atlas_coordinates[1].width = 32; atlas_coordinates[1].height = 32;
		atlas_coordinates[2].left = 965; atlas_coordinates[2].top = 715; atlas_coordinates[2].width = 32; atlas_coordinates[2].height = 32;
		atlas_coordinates[3].left = 343; atlas_coordinates[3].top = 387; atlas_coordinates[3].width = 32; atlas_coordinates[3].height = 32;
		atlas_coordinates[4].left = 1005; atlas_coordinates[4].top = 279; atlas_coordinates[4].width = 16; atlas_coordinates[4].height = 16;
		atlas_coordinates[5].left = 293; atlas_coordinates[5].top = 387; atlas_coordinates[5].width = 48; atlas_coordinates[5].height = 48;
		atlas_coordinates[6].left = 715; atlas_coordinates[6].top = 945; atlas_coordinates[6].width = 128; atlas_coordinates[6].height = 32;
		atlas_coordinates[7].left = 965; atlas_coordinates[7].top = 817; atlas_coordinates[7].width = 32; atlas_coordinates[7].height = 32;
		atlas_coordinates[8].left = 517; atlas_coordinates[8].top = 895; atlas_coordinates[8].width = 32; atlas_coordinates[8].height = 32;
		atlas_coordinates[9].left = 971; atlas_coordinates[9].top = 1; atlas_coordinates[9].width = 32; atlas_coordinates[9].height = 128;
		atlas_coordinates[10].left = 971; atlas_coordinates[10].top = 131; atlas_coordinates[10].width = 32; atlas_coordinates[10].height = 128;
		atlas_coordinates[11].left = 585; atlas_coordinates[11].top = 439; atlas_coordinates[11].width = 144; atlas_coordinates[11].height = 144;
		atlas_coordinates[12].left = 825; atlas_coordinates[12].top = 293; atlas_coordinates[12].width = 144; atlas_coordinates[12].height = 144;
		atlas_coordinates[13].left = 825; atlas_coordinates[13].top = 1; atlas_coordinates[13].width = 144; atlas_coordinates[13].height = 144;
		atlas_coordinates[14].left = 83; atlas_coordinates[14].top = 761; atlas_coordinates[14].width = 80; atlas_coordinates[14].height = 80;
		atlas_coordinates[15].left = 1; atlas_coordinates[15].top = 761; atlas_coordinates[15].width = 80; atlas_coordinates[15].height = 80;
		atlas_coordinates[16].left = 719; atlas_coordinates[16].top = 797; atlas_coordinates[16].width = 80; atlas_coordinates[16].height = 80;
		atlas_coordinates[17].left = 801; atlas_coordinates[17].top = 797; atlas_coordinates[17].width = 80; atlas_coordinates[17].height = 80;
		atlas_coordinates[18].left = 733; atlas_coordinates[18].top = 585; atlas_coordinates[18].width = 128; atlas_coordinates[18].height = 128;
		atlas_coordinates[19].left = 977; atlas_coordinates[19].top = 585; atlas_coordinates[19].width = 32; atlas_coordinates[19].height = 128;
		atlas_coordinates[20].left = 1; atlas_coordinates[20].top = 533; atlas_coordinates[20].width = 64; atlas_coordinates[20].height = 144;
		atlas_coordinates[21].left = 1005; atlas_coordinates[21].top = 131; atlas_coordinates[21].width = 16; atlas_coordinates[21].height = 128;
		atlas_coordinates[22].left = 971; atlas_coordinates[22].top = 261; atlas_coordinates[22].width = 32; atlas_coordinates[22].height = 128;
		atlas_coordinates[23].left = 1005; atlas_coordinates[23].top = 1; atlas_coordinates[23].width = 16; atlas_coordinates[23].height = 128;
		atlas_coordinates[24].left = 1; atlas_coordinates[24].top = 1; atlas_coordinates[24].width = 384; atlas_coordinates[24].height = 384;
		atlas_coordinates[25].left = 213; atlas_coordinates[25].top = 533; atlas_coordinates[25].width = 48; atlas_coordinates[25].height = 48;
		atlas_coordinates[26].left = 1; atlas_coordinates[26].top = 679; atlas_coordinates[26].width = 64; atlas_coordinates[26].height = 64;
		atlas_coordinates[27].left = 883; atlas_coordinates[27].top = 715; atlas_coordinates[27].width = 80; atlas_coordinates[27].height = 80;
		atlas_coordinates[28].left = 883; atlas_coordinates[28].top = 797; atlas_coordinates[28].width = 80; atlas_coordinates[28].height = 80;
		atlas_coordinates[29].left = 411; atlas_coordinates[29].top = 813; atlas_coordinates[29].width = 80; atlas_coordinates[29].height = 80;
		atlas_coordinates[30].left = 679; atlas_coordinates[30].top = 147; atlas_coordinates[30].width = 144; atlas_coordinates[30].height = 144;
		atlas_coordinates[31].left = 825; atlas_coordinates[31].top = 147; atlas_coordinates[31].width = 144; atlas_coordinates[31].height = 144;
		atlas_coordinates[32].left = 533; atlas_coordinates[32].top = 293; atlas_coordinates[32].width = 144; atlas_coordinates[32].height = 144;
		atlas_coordinates[33].left = 387; atlas_coordinates[33].top = 1; atlas_coordinates[33].width = 144; atlas_coordinates[33].height = 144;
		atlas_coordinates[34].left = 387; atlas_coordinates[34].top = 293; atlas_coordinates[34].width = 144; atlas_coordinates[34].height = 144;
		atlas_coordinates[35].left = 533; atlas_coordinates[35].top = 147; atlas_coordinates[35].width = 144; atlas_coordinates[35].height = 144;
		atlas_coordinates[36].left = 293; atlas_coordinates[36].top = 439; atlas_coordinates[36].width = 144; atlas_coordinates[36].height = 144;
		atlas_coordinates[37].left = 147; atlas_coordinates[37].top = 387; atlas_coordinates[37].width = 144; atlas_coordinates[37].height = 144;
		atlas_coordinates[38].left = 493; atlas_coordinates[38].top = 813; atlas_coordinates[38].width = 80; atlas_coordinates[38].height = 80;
		atlas_coordinates[39].left = 247; atlas_coordinates[39].top = 813; atlas_coordinates[39].width = 80; atlas_coordinates[39].height = 80;
		atlas_coordinates[40].left = 329; atlas_coordinates[40].top = 813; atlas_coordinates[40].width = 80; atlas_coordinates[40].height = 80;
		atlas_coordinates[41].left = 165; atlas_coordinates[41].top = 813; atlas_coordinates[41].width = 80; atlas_coordinates[41].height = 80;
		atlas_coordinates[42].left = 719; atlas_coordinates[42].top = 715; atlas_coordinates[42].width = 80; atlas_coordinates[42].height = 80;
		atlas_coordinates[43].left = 877; atlas_coordinates[43].top = 439; atlas_coordinates[43].width = 144; atlas_coordinates[43].height = 144;
		atlas_coordinates[44].left = 1; atlas_coordinates[44].top = 387; atlas_coordinates[44].width = 144; atlas_coordinates[44].height = 144;
		atlas_coordinates[45].left = 801; atlas_coordinates[45].top = 715; atlas_coordinates[45].width = 80; atlas_coordinates[45].height = 80;
		atlas_coordinates[46].left = 603; atlas_coordinates[46].top = 585; atlas_coordinates[46].width = 128; atlas_coordinates[46].height = 128;
		atlas_coordinates[47].left = 213; atlas_coordinates[47].top = 585; atlas_coordinates[47].width = 128; atlas_coordinates[47].height = 128;
		atlas_coordinates[48].left = 583; atlas_coordinates[48].top = 945; atlas_coordinates[48].width = 64; atlas_coordinates[48].height = 64;
		atlas_coordinates[49].left = 575; atlas_coordinates[49].top = 813; atlas_coordinates[49].width = 128; atlas_coordinates[49].height = 64;
		atlas_coordinates[50].left = 197; atlas_coordinates[50].top = 715; atlas_coordinates[50].width = 128; atlas_coordinates[50].height = 96;
		atlas_coordinates[51].left = 343; atlas_coordinates[51].top = 585; atlas_coordinates[51].width = 128; atlas_coordinates[51].height = 128;
		atlas_coordinates[52].left = 679; atlas_coordinates[52].top = 293; atlas_coordinates[52].width = 144; atlas_coordinates[52].height = 144;
		atlas_coordinates[53].left = 533; atlas_coordinates[53].top = 1; atlas_coordinates[53].width = 144; atlas_coordinates[53].height = 144;
		atlas_coordinates[54].left = 731; atlas_coordinates[54].top = 439; atlas_coordinates[54].width = 144; atlas_coordinates[54].height = 144;
		atlas_coordinates[55].left = 679; atlas_coordinates[55].top = 1; atlas_coordinates[55].width = 144; atlas_coordinates[55].height = 144;
		atlas_coordinates[56].left = 387; atlas_coordinates[56].top = 147; atlas_coordinates[56].width = 144; atlas_coordinates[56].height = 144;
		atlas_coordinates[57].left = 1; atlas_coordinates[57].top = 843; atlas_coordinates[57].width = 144; atlas_coordinates[57].height = 48;
		atlas_coordinates[58].left = 473; atlas_coordinates[58].top = 585; atlas_coordinates[58].width = 128; atlas_coordinates[58].height = 128;
		atlas_coordinates[59].left = 67; atlas_coordinates[59].top = 533; atlas_coordinates[59].width = 144; atlas_coordinates[59].height = 128;
		atlas_coordinates[60].left = 259; atlas_coordinates[60].top = 895; atlas_coordinates[60].width = 256; atlas_coordinates[60].height = 64;
		atlas_coordinates[61].left = 1; atlas_coordinates[61].top = 895; atlas_coordinates[61].width = 256; atlas_coordinates[61].height = 64;
		atlas_coordinates[62].left = 575; atlas_coordinates[62].top = 879; atlas_coordinates[62].width = 256; atlas_coordinates[62].height = 64;
		atlas_coordinates[63].left = 863; atlas_coordinates[63].top = 585; atlas_coordinates[63].width = 112; atlas_coordinates[63].height = 128;
		atlas_coordinates[64].left = 1005; atlas_coordinates[64].top = 261; atlas_coordinates[64].width = 16; atlas_coordinates[64].height = 16;
		atlas_coordinates[65].left = 947; atlas_coordinates[65].top = 945; atlas_coordinates[65].width = 64; atlas_coordinates[65].height = 16;
		atlas_coordinates[66].left = 965; atlas_coordinates[66].top = 783; atlas_coordinates[66].width = 32; atlas_coordinates[66].height = 32;
		atlas_coordinates[67].left = 845; atlas_coordinates[67].top = 945; atlas_coordinates[67].width = 32; atlas_coordinates[67].height = 32;
		atlas_coordinates[68].left = 913; atlas_coordinates[68].top = 945; atlas_coordinates[68].width = 32; atlas_coordinates[68].height = 32;
		atlas_coordinates[69].left = 879; atlas_coordinates[69].top = 945; atlas_coordinates[69].width = 32; atlas_coordinates[69].height = 32;
		atlas_coordinates[70].left = 523; atlas_coordinates[70].top = 715; atlas_coordinates[70].width = 96; atlas_coordinates[70].height = 96;
		atlas_coordinates[71].left = 621; atlas_coordinates[71].top = 715; atlas_coordinates[71].width = 96; atlas_coordinates[71].height = 96;
		atlas_coordinates[72].left = 327; atlas_coordinates[72].top = 715; atlas_coordinates[72].width = 96; atlas_coordinates[72].height = 96;
		atlas_coordinates[73].left = 649; atlas_coordinates[73].top = 945; atlas_coordinates[73].width = 64; atlas_coordinates[73].height = 64;
		atlas_coordinates[74].left = 833; atlas_coordinates[74].top = 879; atlas_coordinates[74].width = 176; atlas_coordinates[74].height = 64;
		atlas_coordinates[75].left = 439; atlas_coordinates[75].top = 439; atlas_coordinates[75].width = 144; atlas_coordinates[75].height = 144;
		atlas_coordinates[76].left = 517; atlas_coordinates[76].top = 945; atlas_coordinates[76].width = 64; atlas_coordinates[76].height = 64;
		atlas_coordinates[77].left = 425; atlas_coordinates[77].top = 715; atlas_coordinates[77].width = 96; atlas_coordinates[77].height = 96;
		atlas_coordinates[78].left = 67; atlas_coordinates[78].top = 663; atlas_coordinates[78].width = 128; atlas_coordinates[78].height = 96;
	}

	#endregion
	#region functional

	/// <summary>
	/// There is no default branch. A game_state value that is not listed here, including any new
	/// enum member, draws nothing at all until a case is added for it.
	/// </summary>
	public void Draw() {
		switch(game_state) {
			case GameState.GS_INIT:
			case GameState.GS_MAIN_MENU:
			case GameState.GS_MODE_SELECT:
			case GameState.GS_WAVE_SELECT:
			case GameState.GS_STORY:
			case GameState.GS_ENDING:
			case GameState.GS_ACHIEVEMENTS:
			case GameState.GS_MUSIC_PLAYER:
			case GameState.GS_MORE_GAMES:
			case GameState.GS_SURVIVAL_SELECT:
			case GameState.GS_SURVIVAL_INFO: {
				MenuDraw();
			} break;
			case GameState.GS_UNLOCKS:
			case GameState.GS_OPTIONS:
			case GameState.GS_OPTIONS2:
			case GameState.GS_CONTROLS: {
				// When these screens are opened with ingame_options set, the full gameplay scene
				// is drawn behind them instead of the menu scene.
				if(ingame_options) {
					GameplayDraw();
				} else {
					MenuDraw();
				}
			} break;
			case GameState.GS_GAMEPLAY: {
				GameplayDraw();
			} break;
		}
	}

	public void MenuDraw() {
		DrawingInit();

		StartDrawing();
		// The 200 offset applies only to DrawUIBack and is removed right after it. z_offset is a
		// field that lives across frames, so if this pair were unbalanced the offset would drift
		// further with every frame.
		z_offset += 200f;
		DrawUIBack();
		z_offset -= 200f;
		DrawBordersBack();
		DrawBorders();
		DrawDebug();
		DrawUIFront();

		// PauseFade sits after the front UI and before the top UI, tracer and overlay pass, in the
		// same place as in GameplayDraw.
		PauseFade();

		DrawUITop();

		DrawTouchTracer();

		EndDrawing();

		// The overlay pass has its own Start/End pair, separate from the main drawing bracket
		// above. DrawOverlay is only called from here and from GameplayDraw.
		StartOverlayDrawing();
		DrawOverlay();
		EndOverlayDrawing();
	}

	public void GameplayDraw() {
		DrawingInit();

		StartDrawing();
		z_offset += 200f;
		DrawUIBack();
		z_offset -= 200f;
		DrawBordersBack();
		DrawBorders();
		DrawDebug();
		// Glows are drawn only when extra_gfx is 2 or more, so the values 0 and 1 skip them. They
		// come before every entity call, so they are queued ahead of the items, players and
		// enemies.
		if(extra_gfx > 1) {
			DrawBGGlows();
		}
		DrawItemsTop();
		DrawParticlesBase();
		DrawPlayersBase();
		DrawProjectilesPlayer();
		DrawEnemiesBase();
		DrawEnemiesTop();
		DrawProjectilesEnemy();
		DrawUIFront();

		PauseFade();

		DrawUITop();

		DrawTouchTracer();

		EndDrawing();

		StartOverlayDrawing();
		DrawOverlay();
		EndOverlayDrawing();
	}

	/// <summary>
	/// Queues one translucent quad behind every live item, every listed player projectile, every
	/// live player and every live enemy. Each quad uses the entity's position and a colour with a
	/// reduced alpha.
	/// </summary>
	public void DrawBGGlows() {
		Color tempcol;

		for(int i=0;i<ItemManager.MAX_ITEMS;i++) {
			if(item_manager.item[i].alive) {
				// Charm gems get a slightly fainter and smaller glow (alpha × 0.2, scale × 2) than
				// other items (alpha × 0.25, scale × 2.2).
				if(item_manager.item[i].type == ItemType.IT_CHARM_GEM) {
					// Color is a struct, so changing tempcol.a leaves the item's stored colour
					// untouched.
					tempcol = item_manager.item[i].color;
					tempcol.a = item_manager.item[i].alpha * 0.2f;
					DrawQuad(item_manager.item[i].position, item_manager.item[i].scale * 2f, tempcol, 48);
				} else {
					tempcol = item_manager.item[i].color;
					tempcol.a = item_manager.item[i].alpha * 0.25f;
					DrawQuad(item_manager.item[i].position, item_manager.item[i].scale * 2.2f, tempcol, 48);
				}
			}
		}

		int j;
		// Only the first num_player_projectiles entries of player_sorter are read, and each one is
		// an index into projectile. There is no alive check here, and the glow has a fixed alpha
		// of 0.25 and a size of 50.
		for(int i=0;i<projectile_manager.num_player_projectiles;i++) {
			j = projectile_manager.player_sorter[i];

			tempcol = projectile_manager.projectile[j].color;
			tempcol.a = 0.25f;
			DrawQuad(projectile_manager.projectile[j].position, UnityEngine.Vector2.one * 50f, tempcol, 48);
		}

		// Only the first num_players players are visited, and among those only live ones get a
		// glow. Its alpha is the player's alpha × 0.25.
		for(int i=0;i<player_manager.num_players;i++) {
			if(player_manager.player[i].alive) {
				tempcol = player_manager.player[i].color;
				tempcol.a = player_manager.player[i].alpha * 0.25f;
				DrawQuad(player_manager.player[i].position, UnityEngine.Vector2.one * 80f, tempcol, 48);
			}
		}

		Enemy temp;
		for(int i=0;i<EnemyManager.MAX_ENEMIES;i++) {
			if(enemy_manager.enemy[i].alive) {
				temp = enemy_manager.enemy[i];
				// The hue offset is rerolled in the range ±0.1 on every frame, so the enemy glow
				// flickers in colour. Saturation is raised by 0.1 and brightness is fixed at 0.7.
				tempcol = HSBColor.ConvertToColor(temp.c_hue + UnityEngine.Random.Range(-0.1f, 0.1f), temp.c_saturation + 0.1f, 0.7f);
				// For example, an enemy with alpha 0.5 gets a glow alpha of 0.1, and its quad size
				// is 130 if mega or 65 otherwise.
				tempcol.a = 0.2f * temp.alpha;
				DrawQuad(temp.position, UnityEngine.Vector2.one * (temp.mega ? 130f : 65f), tempcol, 48);
			}
		}
	}

	/// <summary>
	/// pause_fade falls at 2 units per time unit down to a floor of 0.3 while paused or in gameplay
	/// sub-state 7. Otherwise it rises back toward 1. For example, with FRAMETIME_ACTUAL 0.05 it
	/// falls by 0.1 per frame, reaches 0.3 after 7 frames and stays there, and takes the same 7
	/// frames to climb back.
	/// </summary>
	public void PauseFade() {
		if(paused || (game_state == GameState.GS_GAMEPLAY && sub_state == 7)) {
			pause_fade = UnityEngine.Mathf.Max(0.3f, pause_fade - FRAMETIME_ACTUAL * 2f);
		} else {
			pause_fade = UnityEngine.Mathf.Min(1.0f, pause_fade + FRAMETIME_ACTUAL * 2f);
		}

		// FadeQuads is skipped entirely once pause_fade is back at exactly 1.
		if(pause_fade < 1.0f) {
			FadeQuads(pause_fade);
		}
	}

	/// <summary>
	/// Draws the HUD: a victory-points banner, the score panel, the pause button, the movement pad
	/// and the super and warp buttons. Each element has its own persistent fade value, which rises
	/// or falls by FRAMETIME_ACTUAL times a rate and is clamped to the range 0 to 1.
	/// </summary>
	private void DrawOverlay() {
		UnityEngine.Vector2 screen_pos = UnityEngine.Vector2.zero;
		Color tempcol;

		// overlay_victory_pulse decays by 1 per time unit, and the visible fade is that pulse
		// capped at 1. A pulse set above 1 therefore keeps full opacity longer: a pulse of 2.5
		// stays fully opaque for 1.5 time units before it starts to fade.
		overlay_victory_pulse = Mathf.Max(overlay_victory_pulse - FRAMETIME_ACTUAL * 1f, 0f);
		overlay_fade_victory = Mathf.Min(overlay_victory_pulse, 1f);

		if(overlay_fade_victory > 0.01f) {
			tempcol = C_ui_outline1;
			tempcol.a = overlay_fade_victory;
			screen_pos.x = 640f;
			screen_pos.y = OVERLAY_TOP + 20f;
			DrawQuad(screen_pos, UnityEngine.Vector2.right*200f + UnityEngine.Vector2.up * 20f, tempcol, 62);

			tempcol = C_ui_outline2;
			tempcol.a = overlay_fade_victory;
			DrawQuad(screen_pos, UnityEngine.Vector2.right*49.5f + UnityEngine.Vector2.up * 18f, tempcol, 74);

			tempcol = C_ui_highlight2;
			tempcol.a = overlay_fade_victory;
			// The points text is shifted by 1 on y relative to the two backing quads.
			screen_pos.y += 1f;
			DrawStringAlignCenter(ConvertToScore(victory_points), screen_pos, 15f, tempcol);
		}

		bool active_overlay = false;
		// The overlay counts as active only when the game is not paused, player 0 is alive and
		// sub_state is neither 6 nor 9. overlay_fade_all then rises at rate 2 and otherwise falls
		// at rate 4, so hiding takes half as long as showing.
		if(!paused && player_manager.player[0].alive && sub_state != 6 && sub_state != 9) {
			active_overlay = true;
			overlay_fade_all = UnityEngine.Mathf.Min(overlay_fade_all + FRAMETIME_ACTUAL * 2f, 1f);
		} else {
			overlay_fade_all = UnityEngine.Mathf.Max(overlay_fade_all - FRAMETIME_ACTUAL * 4f, 0f);
		}

		// The pause button is skipped with a gamepad. In this file overlay_fade_pause only ever
		// decays.
		if(!use_gamepad) {
			overlay_fade_pause = UnityEngine.Mathf.Max(overlay_fade_pause - FRAMETIME_ACTUAL * 3f, 0f);

			tempcol = UnityEngine.Color.Lerp(C_ui_backdrop2, C_ui_highlight1, overlay_fade_pause);
			// The lerped colour's own alpha is multiplied rather than replaced, so the backdrop
			// colour's transparency carries through. The overall fade multiplies a base of
			// OVERLAY_BTN_FADE1 plus up to OVERLAY_BTN_FADE2 while the pause highlight is lit.
			tempcol.a = tempcol.a * (overlay_fade_all * (OVERLAY_BTN_FADE1 + OVERLAY_BTN_FADE2 * overlay_fade_pause));
			DrawQuad(pause_center, UnityEngine.Vector2.one * 32.399998f, tempcol, 73);
		}

		// The score panel has no visibility check. It is always queued, and overlay_fade_all and
		// VBUTTON_DRAW alone decide how visible it is.
		overlay_score_pulse = Mathf.Max(overlay_score_pulse - FRAMETIME_ACTUAL * 1f, 0f);
		tempcol = UnityEngine.Color.Lerp(C_ui_backdrop1, C_ui_highlight1, overlay_score_pulse);
		tempcol.a = overlay_fade_all * VBUTTON_DRAW;
		screen_pos.x = OVERLAY_LEFT + 125f;
		screen_pos.y = OVERLAY_TOP + 18f;
		DrawQuad(screen_pos, UnityEngine.Vector2.right*190f + UnityEngine.Vector2.up * 16f, tempcol, 60);
		tempcol = C_ui_highlight1;
		tempcol.a = overlay_fade_all;
		screen_pos.x += 1f;
		// The font size drops from 16 to 15 once the score exceeds 2,000,000. For example,
		// 2,000,000 uses 16 and 2,000,001 uses 15.
		DrawStringAlignCenter(ConvertToScore(score_total), screen_pos, score_total <= 2000000 ? 16f : 15f, tempcol);

		// The movement pad fades in only without tilt movement or a gamepad, and only on the
		// controls screen or while the overlay is active.
		if(!tilt_movement && !use_gamepad && (game_state == GameState.GS_CONTROLS || active_overlay)) {
			overlay_fade_dpad = UnityEngine.Mathf.Min(overlay_fade_dpad + FRAMETIME_ACTUAL * 2f, 1f);
		} else {
			overlay_fade_dpad = UnityEngine.Mathf.Max(overlay_fade_dpad - FRAMETIME_ACTUAL * 4f, 0f);
		}

		if(overlay_fade_dpad > 0f) {
			// In touch-movement mode, both arrows are drawn with a fixed base alpha and do not
			// light up on press.
			if(touch_movement) {
				tempcol = C_ui_backdrop2;
				tempcol.a = overlay_fade_dpad * OVERLAY_BTN_FADE1;
				DrawQuadRotatedFadedLR(buttons_center[0], UnityEngine.Vector2.one * 48.6f, 0, tempcol, 70, false);
				tempcol = C_ui_backdrop2;
				tempcol.a = overlay_fade_dpad * OVERLAY_BTN_FADE1;
				DrawQuadRotatedFadedLR(buttons_center[1], UnityEngine.Vector2.one * 48.6f, DEGREES_180, tempcol, 70, false);

				if(show_slider_position && game_state == GameState.GS_GAMEPLAY) {
					tempcol = this.C_ui_outline2;
					tempcol.a = overlay_fade_dpad * 0.8f;
					screen_pos = buttons_center[0];
					float mouse_percent = player_manager.player[0].mouse_percent;
					// The marker's x is a linear blend between the two arrow centres. For example,
					// with the left arrow at 100, the right at 300 and mouse_percent 0.25, the
					// result is 100×0.75 + 300×0.25 = 150.
					screen_pos.x = buttons_center[0].x * (1f-mouse_percent) + buttons_center[1].x * mouse_percent;

					// The marker's height is rerolled between 50 and 60 on every frame, which
					// makes it shimmer.
					DrawQuad(screen_pos, UnityEngine.Vector2.right*15f + UnityEngine.Vector2.up * UnityEngine.Random.Range(50f, 60f), tempcol, 9);
				}
			} else {

				// The highlight is copied straight from buttons_active each frame with no ramp, so
				// the arrow brightness follows the button state at once.
				overlay_fade_left = buttons_active[0];

				tempcol = UnityEngine.Color.Lerp(C_ui_backdrop2, C_ui_highlight1, overlay_fade_left);
				tempcol.a = overlay_fade_dpad * (OVERLAY_BTN_FADE1 + overlay_fade_left * OVERLAY_BTN_FADE2);
				DrawQuadRotated(buttons_center[0], UnityEngine.Vector2.one * 48.6f, 0, tempcol, 70);

				overlay_fade_right = buttons_active[1];

				tempcol = UnityEngine.Color.Lerp(C_ui_backdrop2, C_ui_highlight1, overlay_fade_right);
				tempcol.a = overlay_fade_dpad * (OVERLAY_BTN_FADE1 + overlay_fade_right * OVERLAY_BTN_FADE2);
				DrawQuadRotated(buttons_center[1], UnityEngine.Vector2.one * 48.6f, DEGREES_180, tempcol, 70);
			}
		}

		if(!use_gamepad && (game_state == GameState.GS_CONTROLS || active_overlay)) {
			overlay_fade_buttons = UnityEngine.Mathf.Min(overlay_fade_buttons + FRAMETIME_ACTUAL * 2f, 1f);
		} else {
			overlay_fade_buttons = UnityEngine.Mathf.Max(overlay_fade_buttons - FRAMETIME_ACTUAL * 4f, 0f);
		}

		if(overlay_fade_buttons > 0f) {
			// While a full segment exists, the super button first pulses with pulse_out. It is
			// then blended further toward the highlight by overlay_fade_super, which decays at
			// rate 4.
			overlay_fade_super = UnityEngine.Mathf.Max(overlay_fade_super - FRAMETIME_ACTUAL * 4f, 0f);
			if(player_manager.player[0].segments_full > 0) {
				tempcol = UnityEngine.Color.Lerp(C_ui_backdrop2, C_ui_highlight1, pulse_out);
				tempcol = UnityEngine.Color.Lerp(tempcol, C_ui_highlight1, overlay_fade_super);
			} else {
				tempcol = UnityEngine.Color.Lerp(C_ui_backdrop2, C_ui_highlight1, overlay_fade_super);
			}
			tempcol.a = overlay_fade_buttons * (OVERLAY_BTN_FADE1 + overlay_fade_super * OVERLAY_BTN_FADE2);
			DrawQuad(buttons_center[3], UnityEngine.Vector2.one * 48.6f, tempcol, 71);
			// When double_button_super is set, the same colour is reused for a second super button
			// at buttons_center[5].
			if(double_button_super) {
				DrawQuad(buttons_center[5], UnityEngine.Vector2.one * 48.6f, tempcol, 71);
			}

			// The warp buttons are left out entirely when touch_button is set. double_button_warp
			// adds a second one at buttons_center[4].
			if(!touch_button) {
				overlay_fade_warp = UnityEngine.Mathf.Max(overlay_fade_warp - FRAMETIME_ACTUAL * 4f, 0f);

				tempcol = UnityEngine.Color.Lerp(C_ui_backdrop2, C_ui_highlight1, overlay_fade_warp);
				tempcol.a = overlay_fade_buttons * (OVERLAY_BTN_FADE1 + overlay_fade_warp * OVERLAY_BTN_FADE2);
				DrawQuad(buttons_center[2], UnityEngine.Vector2.one * 48.6f, tempcol, 72);
				if(double_button_warp) {
					DrawQuad(buttons_center[4], UnityEngine.Vector2.one * 48.6f, tempcol, 72);
				}
			}
		}
	}


	/// <summary>
	/// Keeps a ring buffer of NUM_TRACERS fading marks under the pointer. While a touch is active
	/// outside live play (paused, another game state, or gameplay sub-state 7), one mark is written
	/// per frame at the pointer position. Each mark gets ±1 of position jitter, a random tilt of
	/// ±0.3, and a colour near the background hue.
	/// </summary>
	private void DrawTouchTracer() {
		if(touch.active && (paused || game_state != GameState.GS_GAMEPLAY || sub_state == 7)) {
			tracer_pos[tracer_next] = mouse_position;
			tracer_pos[tracer_next].x += UnityEngine.Random.Range(-1.0f, 1.0f);
			tracer_pos[tracer_next].y += UnityEngine.Random.Range(-1.0f, 1.0f);
			tracer_fade[tracer_next] = 1f;
			tracer_rot[tracer_next] = UnityEngine.Random.Range(-0.3f, 0.3f);
			tracer_color[tracer_next] = HSBColor.ConvertToColor(bg_hue + UnityEngine.Random.Range(-0.15f, 0.15f), bg_saturation + 0.2f, 0.5f);

			// The modulo wraps the write index, so once the buffer is full the oldest mark is
			// overwritten.
			tracer_next = (tracer_next + 1) % NUM_TRACERS;
		}
		UnityEngine.Vector2 tracer_size = UnityEngine.Vector2.one * 22f;
		for(int i=0;i<NUM_TRACERS;i++) {
			// Marks decay by FRAMETIME_MINIMUM rather than FRAMETIME_ACTUAL. Their lifetime is
			// therefore a fixed number of frames, however long each frame really takes.
			tracer_fade[i] = Mathf.Max(0f, tracer_fade[i] - FRAMETIME_MINIMUM);
			if(tracer_fade[i] > 0.01f) {
				tracer_color[i].a = tracer_fade[i] * 0.2f;
				// Marks grow as they fade. At fade 1 the size is 22 × 0.5 = 11, and it approaches
				// 22 as the fade nears 0. The alpha is fade × 0.2, and marks at 0.01 or below are
				// not drawn.
				DrawQuadRotated(tracer_pos[i], tracer_size * (1f-tracer_fade[i] * 0.5f), tracer_rot[i], tracer_color[i], 76);
			}
		}
	}

	#endregion

}

}
