using UnityEngine;

namespace Ralvelia
{
// Base class of the main game object
public partial class RGame
{

	#region Options2 (Advanced Options) Screen

	public void Options2Update()
	{
		Vector2 center = SCREEN_CENTER;	// Just a shortcut to our center, but may be offset to suit menu layout

		// Counts up all the time
		state_timer += FRAMETIME_ACTUAL;

		// State machine representation
		switch (sub_state)
		{
			case 0:	// Start
			{
				// Index used for various Arrays
				int index = 0;

				center = SCREEN_CENTER;

				ui_manager[2].CreateUIElement(center - Vector2.up * 300, 7500, UIElementType.SCREEN_TITLE, "GRAPHICS SETTINGS");

				// Display menu item for settings
				center = SCREEN_CENTER - Vector2.up * 220;
				menu_ui[index] = ui_manager[2].CreateUIElement(center, 7500, UIElementType.MENU_OPTION, "AWESOMENESS", "HIGH");
				menu_rect[index] = RectButtonSmall(center + Vector2.right * OO_RIGHT);

 				// Indicate recommendation
				center.y = center.y + MENU_SPACING_SMALL;
				ui_manager[2].CreateUIElement(center, 7500, UIElementType.SMALL_POPUP, "RECOMMENDED SETTING - " + (extra_recommended == 2 ? "HIGH" : (extra_recommended == 1 ? "MEDIUM" : "LOW")));

				center.y = center.y + MENU_SPACING_LARGE;

				ui_manager[2].CreateUIElement(center, 7500, UIElementType.SMALL_POPUP, "RECOMMENDED AND AVAILABLE SETTINGS");
				center.y = center.y + 60;
				ui_manager[2].CreateUIElement(center, 7500, UIElementType.SMALL_POPUP, "ARE BASED ON YOUR DEVICE");

				center.y = center.y + MENU_SPACING_LARGE;

				++index;

				// Done button
				menu_ui[index] = ui_manager[2].CreateUIElement(center, 7500, UIElementType.MEDIUM_MENU_ITEM, "DONE");
				menu_rect[index] = RectButtonLarge(center);

				// -1 means nothing is selected, so Enter is ignored until UpdateMenuSelection
				// picks an item.
				menu_selection = -1;

				sub_state = 1;
				state_timer = 0;

				break;
			}
			case 1:	// Running
			{
				// Input is held back for half a second after the screen is built so the press that
				// opened it does not also select an option.
				if (state_timer > MENU_DELAY)
				{
					UpdateMenuSelection(OPTIONS2_MAX, 2);

					if (PressedEnter(1) && menu_selection > -1)
					{
						HighlightSelection(OPTIONS2_MAX, 2, menu_selection);

						switch (menu_selection)
						{
							case 0:	// Graphics switch
							{
								// Cycles through the device's allowed range, wrapping from
								// extra_max back to extra_min.
								extra_gfx++;
								if (extra_gfx > extra_max)
									extra_gfx = extra_min;

								// Particle counts depend on the graphics level, so they are
								// refreshed as soon as it changes.
								enemy_manager.UpdateParticlesAmount();

								audio.PlayCueUI(31);

								break;
							}
							case 1:	// Exit options screen
							{
								ui_manager[2].DestroyAll();

								next_game_state = GameState.GS_OPTIONS;
								sub_state = 0;

								audio.PlayCueUI(35);

								break;
							}
						}
					}
				}
				break;
			}
		}

		// Value here will change during Running if pressed
		ui_manager[2].ui_element[menu_ui[0]].display_string2 =  extra_gfx == 2 ? "HIGH" : (extra_gfx == 1 ? "MEDIUM" : "LOW");

		MenuUpdate();
	}

	#endregion
	#region Ending: Epilogue and Credits Screens

	public void EndingUpdate()
	{
		Vector2 center = SCREEN_CENTER + Vector2.up * 150;   // Just a shortcut to our center, but may be offset to suit menu layout

		// Counts up all the time
		state_timer += FRAMETIME_ACTUAL;

		// State machine representation
		switch (sub_state)
		{
			case 0:	// Start
			{
				PlayMusicTrack(7);
				border_fade_out = true;
				time_delay_total = 0;

				// Story borders fly in
				center.y = SCREEN_CENTER.y;
				ui_manager[1].CreateUIElement(center, 4000, UIElementType.STORY_BARS);
				ui_manager[1].CreateUIElement(center - Vector2.up * 260, 8000, UIElementType.SCREEN_TITLE, "SUPER CROSSFIGHTER");

				// Skip button
				show_skip = false;
				if (hyper_mode)
				{
					if (stats[5].high_wave_hyper > 0)
						show_skip = true;
				}
				else
				{
					if (stats[5].high_wave > 0)
						show_skip = true;
				}

				if (show_skip)
				{
					center.y = center.y + 300;
					menu_ui[0] = ui_manager[1].CreateUIElement(center, 7500, UIElementType.MENU_ITEM, "SKIP");
					menu_rect[0] = RectButtonSmall(center);
				}

				// Save everything
				SaveStats();

				// Move on
				sub_state = 1;
				state_timer = 0;

				break;
			}
			case 1:	// Create individual story lines
			{
				// For creating...
				int idx;

				// Time delay specific

				// Prologue
				float time_each_total   = 1.6f;
				float time_major_total = 0.5f;

				for (int i = 0; i < 5; i++)
				{
					AddStoryLine(GetWorldName2(GetStartWave(i), false), time_major_total, true,  string.Empty);
					AddStoryLine(GetStory1(i), time_each_total,  false, string.Empty);
					AddStoryLine(GetStory2(i), time_each_total,  false, string.Empty);
					AddStoryLine(GetStory3(i), time_each_total,  false, string.Empty);
					AddStoryLine(GetStory4(i), time_each_total,  false, string.Empty);

					// The first chapter heading appears after only 0.5 seconds; every later
					// heading waits 3.2 seconds, and that value is then reused for the epilogue
					// and credit headings.
					time_major_total = 3.2f;
				}

				AddStoryLine("FINAL CHAPTER", time_major_total, true,  string.Empty);

				// Small epilogue
				for (idx = 0; idx < end_strings.Length - 1; idx++)
					AddStoryLine(GetEndStory(idx), time_each_total,  false, string.Empty);

				// Last of epilogue
				AddStoryLine(GetEndStory(end_strings.Length - 1), time_major_total,  false, string.Empty);

				// Big gap between end of story and credits
				AddStoryLine("CREDITS", time_major_total * 2, true,  string.Empty);

				AddStoryLine("DEVELOPED BY RALVELIA", time_major_total, true,  string.Empty);
				AddStoryLine("JORDAN BLAKE", time_each_total,  false, string.Empty);

				// Credits
				AddStoryLine("SPECIAL THANKS", time_major_total,  true,  string.Empty);
				AddStoryLine("MARA, LENA, AND IRIS",  time_each_total, false, string.Empty);
				AddStoryLine("SAM RIVERS", time_each_total,  false, string.Empty);

				AddStoryLine("PUBLISHED BY BRIGHTWAVE", time_major_total,  true,  string.Empty);

				AddStoryLine("PRODUCER", time_major_total,  true,  string.Empty);
				AddStoryLine("CHRIS HOLLOWAY", time_each_total,  false, string.Empty);

				// Thank the player!
				AddStoryLine("THANKS FOR PLAYING!", time_major_total * 2, false,  string.Empty);

				// Padding after the last line keeps the final credit onscreen for four major
				// delays before case 2 may leave; with time_major_total at 3.2 that adds 12.8
				// seconds.
				time_delay_total += time_major_total * 4;

				sub_state = 2;

				break;
			}
			case 2:	// Wait until time expires and we can continue
			{
				// Skipping is only offered once the survival stats show a wave reached, and input
				// is ignored for the first half second so the tap that opened the screen does not
				// skip it.
				if (show_skip && state_timer > MENU_DELAY)
				{
					UpdateMenuSelection(1, 1);

					if (PressedEnter(0) && menu_selection > -1)
					{
						sub_state = 3;
						state_timer = 0;
					}
				}

				// touch will speed it up
				if (touch.active)
					state_timer += FRAMETIME_ACTUAL * 5f;

				if (state_timer > time_delay_total)
				{
					sub_state = 3;
					state_timer = 0;
				}

				break;
			}
			case 3:
			{
				ui_manager[1].DestroyAll();

				// Prologue should go right to the game when finished
				next_chapter = true;
				next_game_state = GameState.GS_STORY;
				sub_state = 0;
				// GetStartWave(5) is used because the loop above covers chapters 0 to 4, so index
				// 5 is the chapter that follows.
				start_wave = wave_num = GetStartWave(5);

				state_timer = 0;

				break;
			}
		}

		MenuUpdate();
	}

	// Adds new story line
	public void AddStoryLine(string s, float delay_time, bool major, string s2)
	{
		// Delays accumulate, so each line's display time is the sum of every delay added before
		// it, including its own.
		time_delay_total += delay_time;

		int index;
			
		index = ui_manager[1].CreateUIElement(SCREEN_CENTER, 7000, major ? UIElementType.STORY_MAJOR : UIElementType.STORY_SCROLL, s, s2);
		// Story elements show themselves once anim time passes this value, which is why lines must
		// be added in display order.
		ui_manager[1].ui_element[index].anim_state4 = time_delay_total;	// Specific time at which this item is displayed onscreen ("x" is visible at "y" seconds into anim time)
	}

	#endregion
	#region Story (Pre-Episode) Screen

	public void StoryUpdate()
	{
		float storytime_setup   = hyper_mode ? 0.1f  : 0.25f; // fly in + initial pause
		float storytime_each    = hyper_mode ? 0.25f : 0.50f; // Same to new line

		Vector2 center = SCREEN_CENTER;   // Just a shortcut to our center, but may be offset to suit menu layout

		// Counts up all the time
		state_timer += FRAMETIME_ACTUAL;

		// State machine representation
		switch (sub_state)
		{
			case 0:	// Start
			{
				PlayMusicTrack(8);
				UpdateUIColors();

				state_timer = 0;

				center.y = center.y - 200;
				ui_manager[1].CreateUIElement(center, 7500, UIElementType.BIG_POPUP, GetWorldName(wave_num));

				center.y = center.y + 160.0f;
				int index = ui_manager[1].CreateUIElement(center, 7500, UIElementType.STORY_TEXT, GetStory1(GetModeNum(wave_num)));
				// Each line appears storytime_each later than the one before; in normal mode the
				// lines show at 0.25, 0.75, 1.25 and 1.75 seconds.
				ui_manager[1].ui_element[index].anim_state4 = storytime_setup + storytime_each * 0;

				center.y = center.y + 80.0f;
				index = ui_manager[1].CreateUIElement(center, 7500, UIElementType.STORY_TEXT, GetStory2(GetModeNum(wave_num)));
				ui_manager[1].ui_element[index].anim_state4 = storytime_setup + storytime_each * 1;

				center.y = center.y + 80.0f;
				index = ui_manager[1].CreateUIElement(center, 7500, UIElementType.STORY_TEXT, GetStory3(GetModeNum(wave_num)));
				ui_manager[1].ui_element[index].anim_state4 = storytime_setup + storytime_each * 2;

				center.y = center.y + 80.0f;
				index = ui_manager[1].CreateUIElement(center, 7500, UIElementType.STORY_TEXT, GetStory4(GetModeNum(wave_num)));
				ui_manager[1].ui_element[index].anim_state4 = storytime_setup + storytime_each * 3;

				// Story borders fly in
				center.y = SCREEN_CENTER.y;
				ui_manager[1].CreateUIElement(center, 7000, UIElementType.STORY_BARS);

				if (wave_num == 1)
				{
					if (upgrade_screen_unlocked && !hyper_mode)
					{
						// SHOW TUTORIAL button
						menu_ui[0] = ui_manager[1].CreateUIElement(center - Vector2.up * 300, 7500, UIElementType.MENU_ITEM, "SHOW TUTORIAL");
						menu_rect[0] = RectButtonMode(center- Vector2.up * 300);
					}
				}

				sub_state = 1;

				break;
			}
			case 1:	// Wait for player to move on
			{
				if ((PressedEnter(0)) && state_timer > 0.25f)
				{
					sub_state = 2;

					// This is checked under the same conditions that create the tutorial button;
					// menu_rect[0] may otherwise hold a stale rectangle from an earlier screen.
					if (wave_num == 1 && upgrade_screen_unlocked && !hyper_mode && (menu_rect[0].Contains(mouse_position)))
					{
						ui_manager[1].ui_element[menu_ui[0]].flash = true;
						tutorial_force = true;
					}
				}

				// The tap prompt appears only once all four story lines have had their slot;
				// TypeExists stops a new popup being created every frame.
				if (state_timer > storytime_setup + (storytime_each * 4)  && !ui_manager[1].TypeExists(UIElementType.SMALL_POPUP))
					ui_manager[1].CreateUIElement(center + Vector2.up * 300, 7500, UIElementType.SMALL_POPUP, "TAP TO CONTINUE");

				break;
			}
			case 2:
			{
				ui_manager[1].DestroyAll();

				next_game_state = GameState.GS_GAMEPLAY;

				border_fade_out = false;

				sub_state = 0;

				break;
			}
		}

		MenuUpdate();

		audio.AdjustMusicFilter(0, hyper_mode);
	}

	#endregion
	#region Survival Select Screen

	// Used to determine if we should show an option to buy all the bonus content
	public bool AllSurvivalsUnlocked()
	{
		// Returns true only when none of the three challenges is locked.
		bool value = true;

		for (int i = 0; i < 3; i++)
		{
			if (survival_locked[i])
				value = false;
		}

		return value;
	}

	public void SurvivalSelectUpdate()
	{
		Vector2 center = SCREEN_CENTER;   // Just a shortcut to our center, but may be offset to suit menu layout

		// Counts up all the time
		state_timer += FRAMETIME_ACTUAL;

		// State machine representation
		switch (sub_state)
		{
			case 0:	// Create UI for the upgrade select screen.
			{
				// Screen title
				center.y = center.y - 300;
				ui_manager[1].CreateUIElement(center, 7500, UIElementType.SCREEN_TITLE, "SURVIVAL SELECT");

				center.y = center.y + 75;
					ui_manager[1].CreateUIElement(center, 7500, UIElementType.SMALL_POPUP, "SURVIVAL CHALLENGES CONSIST OF 10 WAVES THAT");

				center.y = center.y + 45;
					ui_manager[1].CreateUIElement(center, 7500, UIElementType.SMALL_POPUP, "REPEAT INFINITELY AND GET HARDER EACH CYCLE");

				center.y = center.y + 70;
					ui_manager[1].CreateUIElement(center, 7500, UIElementType.SMALL_POPUP, "UPGRADES ARE PRESET AND CANNOT BE MODIFIED");

				center.y = center.y + 45;
					ui_manager[1].CreateUIElement(center, 7500, UIElementType.SMALL_POPUP, "YOUR SHIP IS NEVER REPAIRED, SO BE CAREFUL");

				center.y = center.y + 70;
					ui_manager[1].CreateUIElement(center, 7500, UIElementType.SMALL_POPUP, "SPEED BONUS IS WORTH 5 TIMES NORMAL");

				center.x = SCREEN_CENTER.x - 350;
				center.y = center.y + 135;

				for (int i = 0; i < 3; i++)
				{
					// Wave items R
					menu_ui[i] = ui_manager[1].CreateUIElement(center, 7500, UIElementType.SURVIVAL_ITEM, (i + 1).ToString());

					// Adjust the item if it has not been unlocked
					if (survival_locked[i])
					{
						// A locked challenge is only flagged unlockable when the player already
						// holds the 250 points that the purchase in sub_state 2 deducts.
						ui_manager[1].ui_element[menu_ui[i]].unlocked = victory_points >= SURVIVAL_COST;
						ui_manager[1].ui_element[menu_ui[i]].special = true;
						ui_manager[1].ui_element[menu_ui[i]].display_string2 = "0";
					}
					else
					{
						ui_manager[1].ui_element[menu_ui[i]].display_string2 = ConvertToScore(survival_score[i]);
					}

					menu_rect[i] = RectButtonMode(center);

					center.x = center.x + 350;
				}

				// Our top level UI buttons to buy all of the wave challenges (if we haven't bought them all), and the "back" button.
				bool SHOW_BUY_ALL_OPTION = false;
				if (SHOW_BUY_ALL_OPTION)
				{
					center.x = SCREEN_CENTER.x + OO_RIGHT;
				}
				else
				{
					center.x = SCREEN_CENTER.x;
				}
				center.y = SCREEN_CENTER.y + 300;
				menu_ui[3] = ui_manager[1].CreateUIElement(center, 7500, UIElementType.MENU_ITEM, "BACK");
				menu_rect[3] = RectButtonSmall(center);

				if (SHOW_BUY_ALL_OPTION)
				{
					center.x = SCREEN_CENTER.x - OO_RIGHT;
					menu_ui[4] = ui_manager[1].CreateUIElement(center, 7500, UIElementType.MENU_ITEM, "BUY");
					ui_manager[1].ui_element[menu_ui[4]].special2 = 1; // One idx to "BUY"
					menu_rect[4] = RectButtonSmall(center);
				}

				sub_state = 1;

				PlayMusicTrack(6);

				break;
			}
			case 1:	// Standard menu running...
			{
				if (state_timer > MENU_DELAY)
				{
					// We can select any menu option available from any one row or column
					UpdateMenuSelection(SURVIVAL_OPTIONS, 1);

					if (PressedEnter(3) && menu_selection > -1)
					{
						HighlightSelection(SURVIVAL_OPTIONS, 1, menu_selection);

						audio.PlayCueUI(35);

						switch (menu_selection)
						{
							case 0:
							case 1:
							case 2:
							{
								// Buy unlocks like this
								if (survival_locked[menu_selection])
								{
									survival_mode_num = menu_selection;

									ui_manager[1].DestroyAll();

									center = SCREEN_CENTER - Vector2.up * 240;
									// survival_mode_num keeps the chosen slot so the purchase in
									// sub_state 2 unlocks the right challenge after menu_ui and
									// menu_rect are reused.
									ui_manager[1].CreateUIElement(center, 8000, UIElementType.SCREEN_TITLE, "SURVIVAL " + (menu_selection + 1), string.Empty, ConvertToScore(SURVIVAL_COST) + " VICTORY POINTS");

									center.y = center.y + MENU_SPACING_LARGE;
									ui_manager[1].CreateUIElement(center, 7000, UIElementType.SMALL_POPUP, "UNLOCK SURVIVAL CHALLENGE");

									center.y = center.y + MENU_SPACING_LARGE;
									menu_ui[0] = ui_manager[1].CreateUIElement(center, 8000, UIElementType.MEDIUM_MENU_ITEM, "UNLOCK");
									menu_rect[0] = RectButtonSmall(center);

									center.y = center.y + MENU_SPACING_LARGE;
									menu_ui[1] = ui_manager[1].CreateUIElement(center, 8000, UIElementType.MEDIUM_MENU_ITEM, "CANCEL");
									menu_rect[1] = RectButtonSmall(center);

									sub_state = 2;
									state_timer = 0;
								}
								else
								{
									// Cycle, mode flag and challenge number must all be set before
									// UpdateSurvivalCycle runs, and hyper mode is forced off so
									// the survival run never inherits it.
									survival_cycle = 0;
									survival_mode = true;
									survival_mode_num = menu_selection;

									hyper_mode = false;
										// Survival waves start at 161 and each challenge owns a
										// block of ten, so selection 0 starts at wave 161, 1 at
										// 171 and 2 at 181.
										start_wave = wave_num = 161 + (menu_selection * 10);
									UpdateSurvivalCycle();

									ui_manager[1].DestroyAll();

									next_game_state = GameState.GS_SURVIVAL_INFO;
									sub_state = 0;
								}

								break;
							}
							case 3:	// Exit normally
							{
								// Exit survival
								survival_mode = false;

								ui_manager[1].DestroyAll();

								next_game_state = GameState.GS_MAIN_MENU;
								sub_state = 0;

								break;
							}
							case 4:	// BUY ALL
							{
								Debug.Log("REMOVE THIS BUTTON!");
								break;
							}
						}
					}
				}

				break;
			}
			case 2:	// Buying a new survival
			{
				// Reassigned every frame while the unlock popup is open so the victory point
				// display keeps pulsing.
				overlay_victory_pulse = 1.5f;

				// We can select any menu option available from any one row or column
				UpdateMenuSelection(CONFIRM_OPTIONS, 1);

				if (PressedEnter(1))
				{
					HighlightSelection(CONFIRM_OPTIONS, 1, menu_selection);

					switch (menu_selection)
					{
						case 0:	// Buy and unlock
						{
							audio.PlayCueUI(23);

							// No balance check here: the unlock popup is opened for any locked
							// slot, so this relies on the points having been available when the
							// item was shown.
							victory_points -= SURVIVAL_COST;
							survival_locked[survival_mode_num] = false;
							upgrade_screen_unlocked = true;

							// Back
							sub_state = 0;
							state_timer = 0;

							ui_manager[1].DestroyAll();

							break;
						}
						case 1:
						{
							audio.PlayCueUI(35);

							// Back
							sub_state = 0;
							state_timer = 0;

							ui_manager[1].DestroyAll();

							break;
						}
					}
				}

				break;
			}
		}

		MenuUpdate();
	}

	#endregion
	#region Survival Info Screen

	public void SurvivalInfoUpdate()
	{
		Vector2 center = SCREEN_CENTER;   // Just a shortcut to our center, but may be offset to suit menu layout

		// Counts up all the time
		state_timer += FRAMETIME_ACTUAL;

		// State machine representation
		switch (sub_state)
		{
			case 0:	// Create UI for the upgrade select screen.
			{
				// Screen title
				center.y = center.y - 300;
				ui_manager[1].CreateUIElement(center, 7500, UIElementType.SCREEN_TITLE, "SURVIVAL " + (survival_mode_num + 1) + " INFO");

				// Select preset
				switch (survival_mode_num)
				{
					case 0:
						preset_upgrades = survival1_upgrades;
						break;
					case 1:
						preset_upgrades = survival2_upgrades;
						break;
					case 2:
						preset_upgrades = survival3_upgrades;
						break;
				}

				// Survival Info screen display
				center.y = SCREEN_CENTER.y;
				ui_manager[1].CreateUIElement(center, 7500, UIElementType.SURVIVAL_INFO);

				// Buttons
				center.y = SCREEN_CENTER.y + 210;

				menu_ui[0] = ui_manager[1].CreateUIElement(center, 7500, UIElementType.MEDIUM_MENU_ITEM, "START");
				menu_rect[0] = RectButtonLarge(center);

				if (GameServices.ShowServiceButtons())
				{
					center.x = SCREEN_CENTER.x;
				}
				else
				{
					center.x = SCREEN_CENTER.x;
				}
				center.y = SCREEN_CENTER.y + 300;
				menu_ui[1] = ui_manager[1].CreateUIElement(center, 7500, UIElementType.MENU_ITEM, "BACK");
				menu_rect[1] = RectButtonSmall(center);

				if (GameServices.ShowServiceButtons())
				{
					center.x = SCREEN_CENTER.x - 350;
					menu_ui[2] = ui_manager[1].CreateUIElement(center, 7500, UIElementType.MENU_CRYSTAL, "LEADERBOARDS");
					menu_rect[2] = RectButtonIcon(center);
				}

				sub_state = 1;

				PlayMusicTrack(6);
				break;
			}
			case 1:	// Standard menu running...
			{
				if (state_timer > MENU_DELAY)
				{
					// We can select any menu option available from any one row or column
					UpdateMenuSelection(3, 1);

					if (PressedEnter(1) && menu_selection > -1)
					{
						HighlightSelection(3, 1, menu_selection);

						audio.PlayCueUI(35);

						switch (menu_selection)
						{
							case 0:	// Start
							{
								ui_manager[1].DestroyAll();

								next_game_state = GameState.GS_GAMEPLAY;
								// Survival runs always use difficulty 1, whatever the player chose
								// for the story.
								difficulty = 1; // This stuff is always on hard

								UpdateUIColors();

								border_fade_out = false;

								// Back
								sub_state = 0;

								break;
							}
							case 1:	// Back
							{
								ui_manager[1].DestroyAll();

								next_game_state = GameState.GS_SURVIVAL_SELECT;
								sub_state = 0;

								break;
							}
							case 2:	// Leaderboards
							{
								// Survival leaderboards follow on from index 4, one per challenge,
								// so index 4, 5 and 6.
								GameServices.ShowGSLeaderboard(4 + survival_mode_num);
								break;
							}
						}
					}
				}

				break;
			}
		}
		MenuUpdate();
	}

	#endregion
	#region Load Player Upgrades

	// Make sure all of the upgrades are as they should be during a continue/survival/start
	public void LoadPlayerUpgrades()
	{
		Player player = player_manager.player[0];

		for (int i = 0; i < MAX_UPGRADES; i++)
			player.upgrade[i] = preset_upgrades[i];

		// Health is recalculated after the copy so it reflects the new upgrades.
		player_manager.SetHealth();
	}

	#endregion

}

} // End namespace
