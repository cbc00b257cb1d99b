/*
 * Runs the game-over menu as a small state machine that is called once per frame, and rolls back
 * upgrades the player can no longer afford. It also classifies waves (story, score attack, bonus,
 * powerup, upgrade, final) and maps them to modes, and derives the UI palette from the current
 * mode. It drives a wrapping background starfield and pulse, builds button hit rectangles, and
 * loads and saves progress and options through PreviewLabs.PlayerPrefs. InitializeGlobals must
 * allocate stats, achievements and unlocks before LoadStats writes into them. LoadStats and
 * SaveStats must keep identical keys and loop counts. Most wave helpers have a parameterless
 * overload that uses wave_num.
 */
using UnityEngine;
using System;
using PreviewLabs;

namespace Ralvelia
{
	public partial class RGame
	{
        
        //UI DeathMenu

        public void DeathMenu()
        {
            // DeathMenu advances one step per call, with pause_state as the step. State 0 builds
            // the elements in ui_manager[2] and state 1 zeroes the timer. State 2 waits half a
            // second and then handles the three-slot selection. State 3 is a two-item handler.
            // State 4 leaves for the main menu.
            overlay_victory_pulse = 1.5F;

            Vector2 pos = SCREEN_CENTER;

            // The timer grows on every call, whatever the state, so case 2's 0.5 second guard
            // counts from the moment case 1 zeroed it.
            pause_timer = pause_timer + FRAMETIME_ACTUAL;
            switch (pause_state)
            {
                case 0:
                    // The title goes 300 units from centre, and each later element steps back by
                    // adding to pos.y, so the layout reads downward from the title.
                    pos = pos - Vector2.up * 300f;
                    int element_index = ui_manager[2].CreateUIElement(pos, 7000, UIElementType.SCREEN_TITLE, "GAME OVER");

                    if (survival_mode)
                    {
                        pos.y += 150;

                        element_index = ui_manager[2].CreateUIElement(pos, 7000, UIElementType.BIG_POPUP, ConvertToScore(score_total));
                        ui_manager[2].ui_element[element_index].display_string3 = "SURVIVAL " + (survival_mode_num + 1) + " - FINAL SCORE";
                        ui_manager[2].ui_element[element_index].display_string2 = "BEST - " + ConvertToScore(survival_score[survival_mode_num]);

                        pos.y += 150;

                        // Slots 0 and 1 share the same RESTART element and rect, so the three-slot
                        // selection used in state 2 still works with two visible buttons. Slot 0
                        // restarts with re_upgrade false and slot 1 with re_upgrade true.
                        menu_ui[0] = menu_ui[1] = ui_manager[2].CreateUIElement(pos, 7000, UIElementType.MEDIUM_MENU_ITEM, "RESTART");
                        menu_rect[0] = menu_rect[1] = RectButtonLarge(pos);

                        pos.y += MENU_SPACING_LARGE;
                        menu_ui[2] = ui_manager[2].CreateUIElement(pos, 7000, UIElementType.MEDIUM_MENU_ITEM, "QUIT");
                        menu_rect[2] = RectButtonLarge(pos);
                    }
                    else
                    {

                        pos.y += 110;

                        element_index = ui_manager[2].CreateUIElement(pos, 7000, UIElementType.BIG_POPUP, ConvertToScore(score_total));
                        ui_manager[2].ui_element[element_index].display_string3 = "FINAL SCORE";
                        // The overall best shown depends on hyper_mode: high_score_dark when it is
                        // set, high_score_normal otherwise.
                        ui_manager[2].ui_element[element_index].display_string2 = "BEST - " + ConvertToScore((!hyper_mode) ? high_score_normal : high_score_dark);

                        pos.y += 130;

                        element_index = ui_manager[2].CreateUIElement(pos, 7000, UIElementType.MEDIUM_POPUP, ConvertToScore(score_chapter));
                        ui_manager[2].ui_element[element_index].display_string2 = GetWorldName(wave_num) + " SCORE";
                        // The chapter best is read from stats at the mode index of the current
                        // wave. It uses the hyper or normal field to match the run.
                        ui_manager[2].ui_element[element_index].display_string3 = "BEST - " + ConvertToScore((!hyper_mode) ? stats[GetModeNum(wave_num)].high_score : stats[GetModeNum(wave_num)].high_score_hyper);

                        // State 0 runs only once per visit before moving to state 1, so this save
                        // happens once per game-over screen.
                        player_manager.SaveHealth();

                        pos.y += 110;

                        menu_ui[0] = ui_manager[2].CreateUIElement(pos, 7000, UIElementType.MEDIUM_MENU_ITEM, "CONTINUE");
                        menu_rect[0] = RectButtonLarge(pos);

                        pos.y += MENU_SPACING_LARGE;
                        menu_ui[1] = ui_manager[2].CreateUIElement(pos, 7000, UIElementType.MEDIUM_MENU_ITEM, "RECONFIGURE");
                        menu_rect[1] = RectButtonLarge(pos);

                        pos.y += MENU_SPACING_LARGE;
                        menu_ui[2] = ui_manager[2].CreateUIElement(pos, 7000, UIElementType.MEDIUM_MENU_ITEM, "QUIT");
                        menu_rect[2] = RectButtonLarge(pos);
                    }

                    // -1 means nothing is selected until UpdatePauseSelection changes it.
                    pause_selection = -1;
                    pause_state = 1;
                    break;
                case 1:
                    pause_timer = 0;
                    pause_state = 2;
                    break;
                case 2:
                    // Input is ignored for the first half second after state 2 begins.
                    if (pause_timer > 0.5F)
                    {
                        UpdatePauseSelection(3, 2);

                        if (PressedEnter(2, true))
                        {
                            HighlightSelection(3, 2, pause_selection);

                            switch (pause_selection)
                            {
                                // CONTINUE and RECONFIGURE both trim unaffordable upgrades and set
                                // sub_state to 1, differing only in re_upgrade. Resetting
                                // pause_state to 0 makes the next death rebuild the screen from
                                // scratch.
                                case 0:
                                    FixUpgradeOverage();
                                    re_upgrade = false;
                                    sub_state = 1;
                                    ui_manager[2].DestroyAll();
                                    pause_state = 0;
                                    break;
                                case 1:
                                    FixUpgradeOverage();
                                    re_upgrade = true;
                                    sub_state = 1;
                                    ui_manager[2].DestroyAll();
                                    pause_state = 0;
                                    break;
                                // QUIT only tears down the UI here. GoToMenu runs on the next call
                                // through state 4.
                                case 2:
                                    ui_manager[2].DestroyAll();
                                    pause_state = 4;
                                    audio.PlayCueUI((int)MenuSounds.MENU_2);
                                    break;
                                // Selection 3 plays the cue and leaves pause_state at 2, so the
                                // menu stays up.
                                case 3:
                                    audio.PlayCueUI((int)MenuSounds.MENU_2);
                                    break;
                            }
                        }
                    }
                    break;
                // Selection 0 sends the menu out through state 4. Selection 1 destroys the
                // elements and returns to state 0, which rebuilds the game-over screen on the next
                // call.
                case 3:
                    UpdatePauseSelection(2, 2);

                    if (PressedEnter(1, true))
                    {
                        HighlightSelection(2, 2, pause_selection);

                        switch (pause_selection)
                        {
                            case 0:
                                audio.PlayCueUI((int)MenuSounds.MENU_2);
                                pause_state = 4;
                                break;
                            case 1:
                                audio.PlayCueUI((int)MenuSounds.MENU_2);
                                pause_state = 0;
                                ui_manager[2].DestroyAll();
                                break;
                        }
                    }
                    break;
                case 4:
                    // GoToMenu already sets pause_state to 0. The assignment below repeats it.
                    GoToMenu();
                    pause_state = 0;
                    break;
            }
        }

        /// <summary>
        /// Lowers upgrade levels until the points spent no longer exceed GetUpgradePoints. The
        /// outer loop walks levels 4 down to 1, because upgrade value i+1 matches cost level i. The
        /// inner loop walks upgrades from the highest index down, so every level-4 upgrade is
        /// reduced before any level-3 one. An upgrade dropped from 4 to 3 can be lowered again on
        /// the next pass. Example: 12 spent, 9 available, overage 3. One level-4 upgrade refunding
        /// 5 leaves overage -2, and upgrade_points becomes 2.
        /// </summary>
        public void FixUpgradeOverage()
        {
            // This is cleared on every call, before the overage is measured.
            temp_upgrade_value = 0;
            Player p = player_manager.player[0];
            // When this is zero or less, nothing is removed, and the unspent points are written
            // back as -overage.
            int overage = p.UpgradeSpent() - GetUpgradePoints();
            for (int i = 3; i >= 0; i--)
            {
                for (int j = MAX_UPGRADES - 1; j >= 0; j--)
                {
                    if (overage > 0 && p.upgrade[j] == i + 1)
                    {
                        p.upgrade[j]--;
                        overage -= p.UpgradeCostLevel(j, i);
                    }
                }
            }
            // Negative overage means the last refund went past the debt, and the excess becomes
            // spendable points.
            p.upgrade_points = -overage;
        }

        /// <summary>
        /// Uses the same reset path as GoToMenu, but clears ingame_options instead of
        /// tutorial_force and leaves ui_manager[1] alone. The state change is only requested
        /// through next_game_state, with border_fade_out set alongside it.
        /// </summary>
        public void ReturnToMenu()
        {
            ingame_options = false;
            ResetUI();
            border_fade_out = true;
            pause_state = 0;
            paused = false;
            next_game_state = GameState.GS_MAIN_MENU;
            sub_state = 0;
            ResetGameplay();
        }

        /// <summary>
        /// This is the exit used by the death menu's state 4. Besides the shared reset, it destroys
        /// every element in ui_manager[1] and clears tutorial_force.
        /// </summary>
        public void GoToMenu()
        {
            tutorial_force = false;
            ui_manager[1].DestroyAll();
            ResetUI();
            border_fade_out = true;
            pause_state = 0;
            paused = false;
            next_game_state = GameState.GS_MAIN_MENU;
            sub_state = 0;
            ResetGameplay();
        }

        //Functional UI aspects

        public bool StoryWave()
        {
            // Like the other parameterless wave helpers below, this forwards the current wave_num.
            return StoryWave(wave_num);
        }
        public bool StoryWave(int wave)
        {
            // Only waves 1, 61, 101 and 151 count. By GetModeNum they open modes 0, 4, 1 and 3.
            switch (wave)
            {
                case 1:
                case 61:
                case 101:
                case 151:
                    return true;
            }
            return false;
        }

        public bool ScoreAttack()
        {
            return ScoreAttack(wave_num);
        }

        public bool ScoreAttack(int wave)
        {
            // Bounds are exclusive, so waves 60 and 100 themselves are not included.
            // Every wave above 150 counts.
            if (((wave > 60) && (wave < 100)) || (wave > 150))
            {
                return true;
            }
            return false;
        }

        public bool BonusWave()
        {
            return BonusWave(wave_num);
        }

        public bool BonusWave(int wave)
        {
            // A wave counts when it is a whole multiple of U_BASE, unless FinalWave lists it. The
            // fixed final waves therefore never double as bonus waves.
            if (wave % U_BASE == 0 && !FinalWave(wave))
            {
                return true;
            }
            return false;
        }

        public bool PowerupWave()
        {
            return PowerupWave(wave_num);
        }

        public bool PowerupWave(int wave)
        {
            // Outside hyper_mode no wave is a powerup wave. In hyper_mode the wave must leave
            // remainder 1 after division by 5. It must not leave remainder 1 after division by
            // U_BASE, because UpgradeWave claims those waves in hyper_mode.
            if (hyper_mode)
            {
                if (wave % 5 == 1 && wave % U_BASE != 1)
                {
                    return true;
                }
                return false;
            }
            return false;
        }

        public bool UpgradeWave()
        {
            return UpgradeWave(wave_num);
        }

        public bool UpgradeWave(int wave)
        {
            // Survival runs never stop for upgrades.
            if (survival_mode)
            {
                return false;
            }
            if (hyper_mode)
            {
                if (wave % U_BASE == 1)
                {
                    return true;
                }
                return false;
            }
            else
            {
                // In normal mode, waves 1, 6, 11, 16 and so on are upgrade waves.
                if (wave % 5 == 1)
                {
                    return true;
                }
                return false;
            }
        }

        public bool FinalWave()
        {
            return FinalWave(wave_num);
        }

        public bool FinalWave(int wave)
        {
            // These are the last waves of the GetModeNum bands (30, 60, 90, 100 and 130), plus 160
            // inside the open-ended last band.
            switch (wave)
            {
                case 30:
                case 60:
                case 90:
                case 100:
                case 130:
                case 160:
                    return true;
            }
            return false;
        }

		public void DropOrb()
		{
			// The vertical offset stays within 50 of the arena centre. The horizontal spread
			// widens with state_timer as 100 + 200 × state_timer each way, so at state_timer 0.5
			// the orb lands within 200 of centre.
			Vector2 pos = Vector2.up * (ARENA_CENTER.y + UnityEngine.Random.Range(-50f, 50f)) + Vector2.right * (ARENA_CENTER.x + UnityEngine.Random.Range(-100f + state_timer * -200f, 100f + state_timer * 200f));
			int i = item_manager.CreateItem(pos, ItemType.ORB, -1, -1);
			// CreateItem's result is used only when above -1. That test reads as i > -1.
			if (i >- 1)
				item_manager.item [i].flipped = !item_manager.item [i].flipped;
		}

		public void BackgroundUpdate()
		{
			// The camera updates on every call, even while paused.
			camera.Update();

			if (brightness_overload > 0)
			{
				// The value is clamped to 0..1 after subtracting the frame time. UpdateUIColors
				// sets it to 1 on a palette change. The backdrop then eases from C_ui_backdrop2
				// toward black, and on the call that reaches 0 it is set to pure black. After that
				// the block stops running.
				brightness_overload = Mathf.Max (0, Mathf.Min (1, brightness_overload - FRAMETIME_ACTUAL));
				Color bg_color = Color.Lerp (Color.black, C_ui_backdrop2, brightness_overload);
				game_manager.bloom.SetCameraBG (bg_color);
			}

			// This flips on every call, paused or not.
			alternate_frame = !alternate_frame;

			if (!paused)
			{ 
				StarfieldUpdate();

				// The pulse wraps modulo DEGREES_360, and pulse_out maps its sine into the 0..1
				// range.
				pulse = (pulse + FRAMETIME_MINIMUM) % DEGREES_360;
				pulse_out = 0.5F + 0.5F * Mathf.Sin(pulse);
			}
		}

		public void UpdateUIColors()
		{
			int color;
			// Survival picks from its own mode number, adding 3 on odd survival_cycle values. For
			// example, survival_mode_num 1 on cycle 3 gives 4, which the table below maps to
			// palette 1. Other runs use the wave's mode.
			if (survival_mode)
			{
				color = survival_mode_num + (survival_cycle % 2 != 1 ? 0 : 3);
			}
			else
			{
				color = GetModeNum();
			}
			// This is a fixed permutation from mode to palette: 0→3, 1→0, 2→5, 3→2, 4→1, 5→4. Any
			// other value falls back to 3. For example, wave 45 is mode 2, which maps to palette 5
			// with hue 0.78.
			switch (color)
			{
				case 0:
					color = 3;
					break;
				case 1:
					color = 0;
					break;
				case 2:
					color = 5;
					break;
				case 3:
					color = 2;
					break;
				case 4:
					color = 1;
					break;
				case 5:
					color = 4;
					break;
				default:
					color = 3;
					break;
			}
			// The first call compares against whatever old_color and old_hyper start with. Any
			// palette or hyper change restarts the backdrop fade in BackgroundUpdate.
			if (color != old_color || hyper_mode != old_hyper)
			{
				brightness_overload = 1.0f;
			}
			switch (color)
			{
				case 0:
					bg_hue = 0f;
					bg_hue_hi = 0.16F;
					bg_saturation = 1.0F;
					bg_value = 0.95F;
					break;
				case 1:
					bg_hue = 0f;
					bg_hue_hi = 0.55F;
					bg_saturation = 1.0F;
					bg_value = 1.0F;
					break;
				case 2:
					bg_hue = 0.58F;
					bg_hue_hi = 0.41F;
					bg_saturation = 1.0F;
					bg_value = 0.95F;
					break;
				case 3:
					bg_hue = 0.67F;
					bg_hue_hi = 0.83F;
					bg_saturation = 1.0F;
					bg_value = 1.05F;
					break;
				case 4:
					bg_hue = 0.06f;
					bg_hue_hi = 0.60F;
					bg_saturation = 1.05F;
					bg_value = 0.6F;
					break;
				case 5:
					bg_hue = 0.78f;
					bg_hue_hi = 0.06F;
					bg_saturation = 0.9F;
					bg_value = 0.95F;
					break;
			}


			// In hyper_mode, the backdrops and outlines use zero saturation with brightness
			// stepping from 0 to 0.46. Only the two highlights keep colour, from bg_hue.
			if (hyper_mode)
			{
				brighten = false;
				bg_saturation = 0;
				C_ui_backdrop0 = HSBColor.ConvertToColorBrighten(bg_hue, 0f, 0.0f, brighten);
				C_ui_backdrop1 = HSBColor.ConvertToColorBrighten(bg_hue, 0f, 0.12f, brighten);
				C_ui_backdrop2 = HSBColor.ConvertToColorBrighten(bg_hue, 0f, 0.24f, brighten);
				C_ui_outline1 = HSBColor.ConvertToColorBrighten(bg_hue, 0f, 0.35f, brighten);
				C_ui_outline2 = HSBColor.ConvertToColorBrighten(bg_hue, 0f, 0.46f, brighten);
				C_ui_highlight1 = HSBColor.ConvertToColorBrighten(bg_hue, 0.95f, 0.9f, brighten);
				C_ui_highlight2 = HSBColor.ConvertToColorBrighten(bg_hue, 0.75F, 1.0F, brighten);
			}
			else
			{
				// In normal mode, the ramp runs from backdrop0 to outline2. Saturation scales from
				// 1.1 down to 0.8 of bg_saturation, and brightness from 0.26 up to 0.9 of
				// bg_value. The highlights use the second hue, bg_hue_hi.
				brighten = true;
				C_ui_backdrop0 = HSBColor.ConvertToColorBrighten(bg_hue, bg_saturation * 1.1f, bg_value * 0.26f, brighten);
				C_ui_backdrop1 = HSBColor.ConvertToColorBrighten(bg_hue, bg_saturation * 1.05F, bg_value * 0.44f, brighten);
				C_ui_backdrop2 = HSBColor.ConvertToColorBrighten(bg_hue, bg_saturation * 1.0F, bg_value * 0.62f, brighten);
				C_ui_outline1 = HSBColor.ConvertToColorBrighten(bg_hue, bg_saturation * 0.9f, bg_value * 0.81f, brighten);
				C_ui_outline2 = HSBColor.ConvertToColorBrighten(bg_hue, bg_saturation * 0.8f, bg_value * 0.9f, brighten);
				C_ui_highlight1 = HSBColor.ConvertToColorBrighten(bg_hue_hi, 0.75F, 0.98F, brighten);
				C_ui_highlight2 = HSBColor.ConvertToColorBrighten(bg_hue_hi, 0.55F, 1.0F, brighten);
			}

			// These remembered values feed the change test on the next call.
			old_color = color;
			old_hyper = hyper_mode;
			
		}

		public void StarfieldInit()
		{
			// Stars start uniformly within 1000 either side of the arena centre horizontally, each
			// with its own speed drawn from star_speed_min to star_speed_max.
			for (int i = 0; i < NUM_STARS; i++)
			{
				star_pos[i].x = ARENA_CENTER.x + UnityEngine.Random.Range(-1000f, 1000f);
				star_pos[i].y = StarfieldY();
				star_speed[i] = UnityEngine.Random.Range(star_speed_min, star_speed_max);
			}
		}

		public void StarfieldUpdate() 
		{
			// The scale is FRAMETIME_RATIO, times 1.5 in story, times -1.5 in hyper_mode, which
			// reverses the drift. Story plus hyper gives -2.25 × FRAMETIME_RATIO.
			float speed_scale = FRAMETIME_RATIO * ((game_state != GameState.GS_STORY) ? 1.0F : 1.5F) * ((!hyper_mode) ? 1.0F : -1.5F);

			for (int i = 0; i < NUM_STARS; i++)
			{
				star_pos[i].x += star_speed[i] * speed_scale;

				// A star leaving one edge of the 2000-wide band re-enters at the opposite edge
				// with a fresh height and speed. Checking both edges keeps the wrap working in
				// either drift direction.
				if (star_pos[i].x < ARENA_CENTER.x - 1000f)
				{
					star_pos[i].x = ARENA_CENTER.x + 1000f;
					star_pos[i].y = StarfieldY();
					star_speed[i] = UnityEngine.Random.Range(star_speed_min, star_speed_max);
				}
				else if (star_pos[i].x > ARENA_CENTER.x + 1000f)
				{
					star_pos[i].x = ARENA_CENTER.x - 1000f;
					star_pos[i].y = StarfieldY();
					star_speed[i] = UnityEngine.Random.Range(star_speed_min, star_speed_max);
				}
			}
		}

		public float StarfieldY()
		{
			float offset = UnityEngine.Random.Range(-1.0F, 1.0F);
			// Cubing keeps the -1..1 range and the sign but bunches values toward 0, so stars
			// cluster near the centre line. For example, 0.5 becomes 0.125.
			offset = offset * offset * offset;

			return ARENA_CENTER.y + STAR_RANGE_Y * offset;
		}

		/// <summary>
		/// Unity's Color.Lerp clamps range to 0..1. Range 0 gives the red shade and 1 the yellow,
		/// and each index 0–3 pairs matching red and yellow fields.
		/// </summary>
		public Color EnemyColor0(float range) { return Color.Lerp(C_enemy_red0, C_enemy_yellow0, range); }
		public Color EnemyColor1(float range) { return Color.Lerp(C_enemy_red1, C_enemy_yellow1, range); }
		public Color EnemyColor2(float range) { return Color.Lerp(C_enemy_red2, C_enemy_yellow2, range); }
		public Color EnemyColor3(float range) { return Color.Lerp(C_enemy_red3, C_enemy_yellow3, range); }

		/// <summary>
		/// These use the same blend, but toward the blue shades.
		/// </summary>
		public Color EnemyColor0Alt(float range) { return Color.Lerp(C_enemy_red0, C_enemy_blue0, range); }
		public Color EnemyColor1Alt(float range) { return Color.Lerp(C_enemy_red1, C_enemy_blue1, range); }
		public Color EnemyColor2Alt(float range) { return Color.Lerp(C_enemy_red2, C_enemy_blue2, range); }
		public Color EnemyColor3Alt(float range) { return Color.Lerp(C_enemy_red3, C_enemy_blue3, range); }

		public void PlayMusicTrack(int track)
		{
			// The second argument is true only in hyper_mode during GS_GAMEPLAY.
			audio.PlayMusic(track, hyper_mode && game_state == GameState.GS_GAMEPLAY);
		}
		public void ResetSoundCounts()
		{
			sound_spawn = 0;
			sound_mega_spawn = 0;
			sound_hit = 0;
			sound_shield = 0;
			sound_deflect = 0;
			sound_small_explode = 0;
			sound_flip = 0;
			sound_ammo = 0;
			sound_super_full = 0;
			sound_warp = 0;
		}

		/// <summary>
		/// The order matters here. Defaults such as stats[0].high_wave and victory_points must be
		/// in place before LoadStats, because each load falls back to the current value. The audio
		/// settings are applied after loading so that the saved options take effect.
		/// </summary>
		public void InitializeGlobals()
		{
			random = new UnityEngine.Random();
			bloom_settings = 0;

			alternating = new bool[NUM_TRACERS];
			for (int i = 0; i < NUM_TRACERS; i++)
				alternating[i] = RandomBool();

			// Six Stats entries match the 0..5 mode indices returned by GetModeNum and used by
			// LoadStats and SaveStats.
			stats = new Stats[6];
			for (int i = 0; i < 6; i++)
			{
				stats[i] = new Stats();
			}

			achievements = new Achievements(this);
			unlocks = new Unlocks(this);
			victory_points = 1000;

			stats[0].high_wave = start_waves[0];

			Debug.Log("Loading stats");
			LoadStats ();
			UpdateAllLeaderboards ();

			game_manager.audio_layer_script.volume_fx = (option_sfx) ? 1f : 0f;
			game_manager.audio_layer_script.music_enabled = option_music;
			// The upgrade screen opens after passing U_BASE waves in mode 0, any recorded progress
			// in mode 1, or any hyper progress in mode 0.
			if(stats[0].high_wave > U_BASE || stats[1].high_wave > 0 || stats[0].high_wave_hyper > 0)
			{
				upgrade_screen_unlocked = true;
			}
			else
			{
				upgrade_screen_unlocked = false;
			}

			ConfigureControllerButtons();

			UpdateControlOptions();
			CompositeScoresUpdate();

			option_vibration = true;

			cheat_inv = false;
			trial_mode = false;
			new_game_plus = false;
			score_attack = false;
			pause_hide = false;
			half_speed = true;
			time_bomb = 0;

			pulse_out = 0;
			pulse = 0;

			menu_camera_offset = SCREEN_CENTER.y;

			// These are half-extents: the RectButton helpers add a buffer and double them to get
			// full widths.
			button_large.x = 350f;
			button_large.y = 40f;
			button_small.x = 250f;
			button_small.y = 32f;
			button_wave.x = 130f;
			button_wave.y = 60f;
			button_mode.x = 220f;
			button_mode.y = 70f;
			button_upgrade.x = US_BUTTON_SIZE;
			button_upgrade.y = US_BUTTON_SIZE;
		}

		public void LoadStats()
		{
			// Each read passes the current in-memory value as the default, so a missing key leaves
			// the field unchanged. The key strings and loop counts must match SaveStats exactly,
			// or values are lost between sessions.
			for (int mode = 0; mode < 6; mode++)
			{
				stats[mode].high_wave = PreviewLabs.PlayerPrefs.GetInt("MODE_WAVE_" + mode.ToString(), stats[mode].high_wave);
				stats[mode].high_wave_hyper = PreviewLabs.PlayerPrefs.GetInt("HYPER_WAVE_" + mode.ToString(), stats[mode].high_wave_hyper);
				stats[mode].high_score = PreviewLabs.PlayerPrefs.GetLong("MODE_SCORE_" + mode.ToString(), stats[mode].high_score);
				stats[mode].high_score_hyper = PreviewLabs.PlayerPrefs.GetLong("HYPER_SCORE_" + mode.ToString(), stats[mode].high_score_hyper);
			}
			victory_points = PreviewLabs.PlayerPrefs.GetLong("VICTORY_POINTS", victory_points);
			high_score_dark = PreviewLabs.PlayerPrefs.GetLong("HIGH_SCORE_DARK", high_score_dark);
			high_score_normal = PreviewLabs.PlayerPrefs.GetLong("HIGH_SCORE_NORMAL", high_score_normal);

			for (int mode = 0; mode < 3; mode++)
			{
				survival_locked[mode] = PreviewLabs.PlayerPrefs.GetBool("SURVIVAL_LOCKED" + mode.ToString(), survival_locked[mode]);
				survival_score[mode] = PreviewLabs.PlayerPrefs.GetLong("SURVIVAL_SCORE" + mode.ToString(), survival_score[mode]);
				survival_wave[mode] = PreviewLabs.PlayerPrefs.GetInt("SURVIVAL_WAVE" + mode.ToString(), survival_wave[mode]);
			}

			rate_the_game_done = PreviewLabs.PlayerPrefs.GetBool("RTG_DONE", rate_the_game_done);
			rate_the_game_time = PreviewLabs.PlayerPrefs.GetInt("RTG_TIME", rate_the_game_time);
			// play_time is cast to int for the default, matching how SaveStats stores it.
			play_time = PreviewLabs.PlayerPrefs.GetInt("RTG_PLAY_TIME", (int)play_time);


			for (int unlock = 0; unlock < 10; unlock++)
			{
				unlocks.unlock_complete[unlock] = PreviewLabs.PlayerPrefs.GetBool("UNLOCK" + unlock.ToString(), unlocks.unlock_complete[unlock]);
			}

			for (int ach = 0; ach < 19; ach++)
			{
				achievements.achieve_value[ach] = PreviewLabs.PlayerPrefs.GetLong("ACH_VALUE" + ach.ToString(), achievements.achieve_value[ach]);
				achievements.achieve_complete[ach] = PreviewLabs.PlayerPrefs.GetBool("ACH_COMPLETE" + ach.ToString(), achievements.achieve_complete[ach]);
			}
			for (int ach = 0; ach < 3; ach++)
			{
				achievements.items_collected[ach] = PreviewLabs.PlayerPrefs.GetBool("ACH_VARIETY_POWERUP" + ach.ToString(), achievements.items_collected[ach]);
			}
			for (int ach = 0; ach < 19; ach++)
			{
				achievements.enemy_type_killed[ach] = PreviewLabs.PlayerPrefs.GetBool("ACH_VARIETY_ENEMY" + ach.ToString(), achievements.enemy_type_killed[ach]);
			}
			// ace_defeated holds twelve flags, filled as mode and mode + 6 on each pass.
			for (int mode = 0; mode < 6; mode++)
			{
				achievements.normal_defeated[mode] = PreviewLabs.PlayerPrefs.GetBool("ACH_VARIETY_NORMAL" + mode.ToString(), achievements.normal_defeated[mode]);
				achievements.dark_defeated[mode] = PreviewLabs.PlayerPrefs.GetBool("ACH_VARIETY_DARK" + mode.ToString(), achievements.dark_defeated[mode]);
				achievements.ace_defeated[mode] = PreviewLabs.PlayerPrefs.GetBool("ACH_VARIETY_ACE" + mode.ToString(), achievements.ace_defeated[mode]);
				achievements.ace_defeated[mode + 6] = PreviewLabs.PlayerPrefs.GetBool("ACH_VARIETY_ACE" + (mode + 6).ToString(), achievements.ace_defeated[mode + 6]);
			}



			mouse_tilt = PreviewLabs.PlayerPrefs.GetInt("OPT_TILT", mouse_tilt);
			// The tilt setting is pushed to the bloom camera as soon as it is read.
			game_manager.bloom.SetCameraCraziness(mouse_tilt * 0.75f, mouse_tilt * 0.5f);
			option_sfx = PreviewLabs.PlayerPrefs.GetBool("OPT_SOUNDFX", option_sfx);
			option_music = PreviewLabs.PlayerPrefs.GetBool("OPT_MUSIC", option_music);
			auto_upgrade = PreviewLabs.PlayerPrefs.GetBool("OPT_AUTO_UPGRADE", auto_upgrade);
			extra_gfx = PreviewLabs.PlayerPrefs.GetInt("OPT_EXTRA_GFX", extra_gfx);

			// The enum is stored as its int value and cast back here.
			control_options.move_type = (MoveInputType)PreviewLabs.PlayerPrefs.GetInt("CONTROL_MODE", (int)control_options.move_type);
			control_options.alignment = PreviewLabs.PlayerPrefs.GetInt("CONTROL_ALIGNMENT", control_options.alignment);
			control_options.sensitivity = PreviewLabs.PlayerPrefs.GetInt("CONTROL_SENSITIVITY", control_options.sensitivity);
			control_options.warp_touch = PreviewLabs.PlayerPrefs.GetBool("CONTROL_WARP_TOUCH", control_options.warp_touch);
			control_options.button_layout = PreviewLabs.PlayerPrefs.GetInt("CONTROL_BUTTON_LAYOUT", control_options.button_layout);
			control_options.dpad_width = PreviewLabs.PlayerPrefs.GetInt("CONTROL_DPAD_WIDTH", control_options.dpad_width);

		}

		/// <summary>
		/// This mirrors LoadStats key for key, so any field added to one must be added to the
		/// other. Flush runs once after all the Set calls.
		/// </summary>
		public void SaveStats()
		{
			for (int mode = 0; mode < 6; mode++)
			{
				PreviewLabs.PlayerPrefs.SetInt("MODE_WAVE_" + mode.ToString(), stats[mode].high_wave);
				PreviewLabs.PlayerPrefs.SetInt("HYPER_WAVE_" + mode.ToString(), stats[mode].high_wave_hyper);
				PreviewLabs.PlayerPrefs.SetLong("MODE_SCORE_" + mode.ToString(), stats[mode].high_score);
				PreviewLabs.PlayerPrefs.SetLong("HYPER_SCORE_" + mode.ToString(), stats[mode].high_score_hyper);
			}
			PreviewLabs.PlayerPrefs.SetLong("VICTORY_POINTS", victory_points);
			PreviewLabs.PlayerPrefs.SetLong("HIGH_SCORE_DARK", high_score_dark);
			PreviewLabs.PlayerPrefs.SetLong("HIGH_SCORE_NORMAL", high_score_normal);
			for (int mode = 0; mode < 3; mode++)
			{
				PreviewLabs.PlayerPrefs.SetBool("SURVIVAL_LOCKED" + mode.ToString(), survival_locked[mode]);
				PreviewLabs.PlayerPrefs.SetLong("SURVIVAL_SCORE" + mode.ToString(), survival_score[mode]);
				PreviewLabs.PlayerPrefs.SetInt("SURVIVAL_WAVE" + mode.ToString(), survival_wave[mode]);
			}
			PreviewLabs.PlayerPrefs.SetBool("RTG_DONE", rate_the_game_done);
			PreviewLabs.PlayerPrefs.SetInt("RTG_TIME", rate_the_game_time);
			PreviewLabs.PlayerPrefs.SetInt("RTG_PLAY_TIME", (int)play_time);

			for (int unlock = 0; unlock < 10 ; unlock++)
			{
				PreviewLabs.PlayerPrefs.SetBool("UNLOCK" + unlock.ToString(), unlocks.unlock_complete[unlock]);
			}
			for (int ach = 0; ach < 19; ach++)
			{
				PreviewLabs.PlayerPrefs.SetLong("ACH_VALUE" + ach.ToString(), achievements.achieve_value[ach]);
				PreviewLabs.PlayerPrefs.SetBool("ACH_COMPLETE" + ach.ToString(), achievements.achieve_complete[ach]);
			}
			for (int ach = 0; ach < 3; ach++)
			{
				PreviewLabs.PlayerPrefs.SetBool("ACH_VARIETY_POWERUP" + ach.ToString(), achievements.items_collected[ach]);
			}
			for (int ach = 0; ach < 19; ach++)
			{
				PreviewLabs.PlayerPrefs.SetBool("ACH_VARIETY_ENEMY" + ach.ToString(), achievements.enemy_type_killed[ach]);
			}
			for (int mode = 0; mode < 6; mode++)
			{
				PreviewLabs.PlayerPrefs.SetBool("ACH_VARIETY_NORMAL" + mode.ToString(), achievements.normal_defeated[mode]);
				PreviewLabs.PlayerPrefs.SetBool("ACH_VARIETY_DARK" + mode.ToString(), achievements.dark_defeated[mode]);
				PreviewLabs.PlayerPrefs.SetBool("ACH_VARIETY_ACE" + mode.ToString(), achievements.ace_defeated[mode]);
				PreviewLabs.PlayerPrefs.SetBool("ACH_VARIETY_ACE" + (mode + 6).ToString(), achievements.ace_defeated[mode + 6]);
			}
			PreviewLabs.PlayerPrefs.SetInt("OPT_TILT", mouse_tilt);
			PreviewLabs.PlayerPrefs.SetBool("OPT_SOUNDFX", option_sfx);
			PreviewLabs.PlayerPrefs.SetBool("OPT_MUSIC", option_music);
			PreviewLabs.PlayerPrefs.SetBool("OPT_AUTO_UPGRADE", auto_upgrade);
			PreviewLabs.PlayerPrefs.SetInt("OPT_EXTRA_GFX", extra_gfx);

			PreviewLabs.PlayerPrefs.SetInt("CONTROL_MODE", (int)control_options.move_type);
			PreviewLabs.PlayerPrefs.SetInt("CONTROL_ALIGNMENT", control_options.alignment);
			PreviewLabs.PlayerPrefs.SetInt("CONTROL_SENSITIVITY", control_options.sensitivity);
			PreviewLabs.PlayerPrefs.SetBool("CONTROL_WARP_TOUCH", control_options.warp_touch);
			PreviewLabs.PlayerPrefs.SetInt("CONTROL_BUTTON_LAYOUT", control_options.button_layout);
			PreviewLabs.PlayerPrefs.SetInt("CONTROL_DPAD_WIDTH", control_options.dpad_width);

			PreviewLabs.PlayerPrefs.Flush();
		}

		/// <summary>
		/// Sets every mode's normal and hyper high wave 20 past its start wave and sets
		/// victory_points to 20000. It does not call SaveStats.
		/// </summary>
		public void CheatUnlockAll()
		{
			for (int mode = 0; mode < 6; mode++)
			{
				stats[mode].high_wave = start_waves[mode] + 20;
				stats[mode].high_wave_hyper = start_waves[mode] + 20;
			}
			victory_points = 20000;
		}
		public Rect RectButtonLarge(Vector2 center)
		{
			// The rect's corner sits at the centre minus (half-size + buffer), and its size is
			// twice that. With button_large.x 350 and a centre x of 640, the left edge is 290 −
			// LARGE_BUFFER and the width is 700 + 2 × LARGE_BUFFER.
			return new Rect(center.x - (button_large.x + LARGE_BUFFER), center.y - (button_large.y + LARGE_BUFFER), (button_large.x + LARGE_BUFFER) * 2, (button_large.y + LARGE_BUFFER) * 2);
		}
		public Rect RectButtonSmall(Vector2 center)
		{
			return new Rect(center.x - (button_small.x + SMALL_BUFFER), center.y - (button_small.y + SMALL_BUFFER), (button_small.x + SMALL_BUFFER) * 2, (button_small.y + SMALL_BUFFER) * 2);
		}
		public Rect RectButtonIcon(Vector2 center)
		{
			// The icon rect uses half the small button's half-width, but its full height.
			return new Rect(center.x - (button_small.x * 0.5F + SMALL_BUFFER), center.y - (button_small.y + SMALL_BUFFER), (button_small.x * 0.5F + SMALL_BUFFER) * 2, (button_small.y + SMALL_BUFFER) * 2);
		}
		public Rect RectButtonWave(Vector2 center)
		{
			return new Rect(center.x - (button_wave.x + WAVE_BUFFER), center.y - (button_wave.y + WAVE_BUFFER), (button_wave.x + WAVE_BUFFER) * 2, (button_wave.y + WAVE_BUFFER) * 2);
		}
		public Rect RectButtonMode(Vector2 center)
		{
			// Mode buttons use a literal 8-unit buffer instead of a named one.
			return new Rect(center.x - (button_mode.x + 8F), center.y - (button_mode.y + 8F), (button_mode.x + 8F) * 2, (button_mode.y + 8F) * 2);
		}
		public Rect RectButtonUpgrade(Vector2 center)
		{
			return new Rect(center.x - (button_upgrade.x + UPGRADE_BUFFER), center.y - (button_upgrade.y + UPGRADE_BUFFER), (button_upgrade.x + UPGRADE_BUFFER) * 2, (button_upgrade.y + UPGRADE_BUFFER) * 2);
		}

		//Cost of next
		public int GetModeUnlockCost(int mode)
		{
			// Mode 0 costs 100 and mode 2 costs 300.
			return (mode + 1) * 100;
		}

		public int GetModeNum(int wave)
		{
			// The bands are 1–30 → 0, 31–60 → 2, 61–90 → 4, 91–100 → 5, 101–130 → 1 and 131 upward
			// → 3. Waves at or below 0 also give 0. For example, wave 95 gives mode 5.
			if (wave < 31)
			{
				return 0;
			}
			if (wave < 61)
			{
				return 2;
			}
			if (wave < 91)
			{
				return 4;
			}
			if (wave < 101)
			{
				return 5;
			}
			if (wave < 131)
			{
				return 1;
			}
			return 3;
		}
		public int GetModeNum()
		{
			return GetModeNum(wave_num);
		}
		public int GetModeStarts(int mode)
		{
			// hyper_mode does not change the result. The count is the mode's wave total divided by
			// U_BASE, using integer division.
			if (hyper_mode)
			{
				return GetModeWaves(mode) / U_BASE;
			}
			return GetModeWaves(mode) / U_BASE;
		}
		public int GetStartWave (int mode)
		{
			return start_waves[mode];
		}
		public int GetModeWaves(int mode)
		{
			// Modes 0–4 span 30 waves each. Mode 5 and above span U_BASE waves.
			if (mode < 5)
			{
				return 30;
			}
			return U_BASE;
		}
    }
}
