/*
 * Runs the per-frame logic for the music player, achievements, more games, unlocks, controls and
 * options screens, each as a small state machine keyed on sub_state. Each screen's sub_state 0
 * builds its UI elements, stores their ids in menu_ui and their hit areas in menu_rect, then moves
 * to sub_state 1. In sub_state 1 it waits until state_timer passes MENU_DELAY and then handles
 * input through UpdateMenuSelection, PressedEnter and HighlightSelection. A screen leaves by
 * destroying its elements, resetting sub_state to 0 and setting next_game_state. MenuUpdate runs
 * last on every frame. Music player, achievements and more games use ui_manager[1]; the other
 * screens use ui_manager[2].
 */
using System;
using UnityEngine;

namespace Ralvelia
{
    public partial class RGame
    {
		/////////////////////////////////////
		// MusicPlayer
		/////////////////////////////////////

		public void MusicPlayerUpdate ()
		{
			// Sub_state 0 builds the screen and loads the chosen track paused, 1 handles input,
			// and 2 restores the music setting and returns to the main menu. location starts at
			// the screen centre and is moved step by step to lay out the controls.
			Vector2 location = SCREEN_CENTER;

			// Real frame time accumulates here, so input is ignored until MENU_DELAY has passed
			// since the screen was built or last reset.
			state_timer += FRAMETIME_ACTUAL;

			switch (sub_state)
			{
				case 0:
					// initialize music player state
					music_was_enabled = audio.music_enabled;
					// Music is forced on so tracks can play even when the player has switched
					// music off; the saved value goes back in case 2.
					audio.music_enabled = true;
					ui_manager[1].CreateUIElement (SCREEN_CENTER - Vector2.up * 300.0f,
						7000, UIElementType.SCREEN_TITLE, "SUPER MUSIC PLAYER");
					location.y -= 230.0f;

					// VERY LEFT = PREV BUTTON, VERY RIGHT = NEXT BUTTON
					location.x -= 400.0f;
					// The menu_ui/menu_rect index of each control is the menu_selection value
					// tested in case 1: 0 prev, 1 play/pause, 2 next, 3 and 4 the held seek
					// buttons, 5 filter, 6 pitch, 7 reset, 8 done. PREV, PLAY and NEXT sit 400
					// units apart on one row.
					menu_ui[0] = ui_manager[1].CreateUIElement (location, 7000,
						UIElementType.MENU_FADE, "PREV");
					menu_rect[0] = RectButtonSmall (location);

					location.x += 400.0f;
					menu_ui[1] = ui_manager[1].CreateUIElement (location, 7000,
						UIElementType.MENU_FADE, "PLAY");
					menu_rect[1] = RectButtonSmall (location);

					location.x += 400.0f;
					menu_ui[2] = ui_manager[1].CreateUIElement (location, 7000,
						UIElementType.MENU_FADE, "NEXT");
					menu_rect[2] = RectButtonSmall (location);

					// SECOND LEFT = SLOW BUTTON, SECOND RIGHT = FAST BUTTON
					location.x = SCREEN_CENTER.x;
					location.y += 95.0f;
					// The track label is not a selectable item; its text is rewritten every frame
					// at the end of the method.
					ui_mp_track = ui_manager[1].CreateUIElement (location, 7000,
						UIElementType.MEDIUM_POPUP, audio.GetTrackName (mp_track), "TRACK");

					location.x = SCREEN_CENTER.x - 250.0f;
					location.y += 65.0f;
					menu_ui[3] = ui_manager[1].CreateUIElement (location, 7000,
						UIElementType.MENU_FORWARD);
					ui_manager[1].ui_element[menu_ui[3]].special = true;
					// Both seek buttons start locked because the track starts paused, and they are
					// unlocked whenever playback starts.
					ui_manager[1].ui_element[menu_ui[3]].unlocked = false;
					menu_rect[3] = RectButtonSmall (location);

					location.x = SCREEN_CENTER.x + 250.0f;
					menu_ui[4] = ui_manager[1].CreateUIElement (location, 7000,
						UIElementType.MENU_FORWARD);
					ui_manager[1].ui_element[menu_ui[4]].unlocked = false;
					menu_rect[4] = RectButtonSmall (location);

					// OPTIONS
					location.x = SCREEN_CENTER.x;
					location.y += 105.0f;
					menu_ui[5] = ui_manager[1].CreateUIElement (location, 7000,
						UIElementType.SLIDER_CONTROL, "FILTER");
					menu_rect[5] = RectButtonLarge (location);

					location.y += 100.0f;
					menu_ui[6] = ui_manager[1].CreateUIElement (location, 7000,
						UIElementType.SLIDER_CONTROL, "PITCH");
					menu_rect[6] = RectButtonLarge (location);

					location.y += 100.0f;
					menu_ui[7] = ui_manager[1].CreateUIElement (location, 7000,
						UIElementType.MENU_FADE, "RESET");
					menu_rect[7] = RectButtonSmall (location);

					location.y += 80.0f;
					menu_ui[8] = ui_manager[1].CreateUIElement (location, 7000,
						UIElementType.MENU_ITEM, "DONE");
					menu_rect[8] = RectButtonSmall (location);

					// default musicplayer state
					mp_paused = true;
					// These defaults match what RESET restores; on the 0..2 slider range pitch 1.0
					// is the midpoint and filter 2.0 the top.
					mp_filter = 2.0f;
					mp_pitch = 1.0f;
					state_timer = 0.0f;
					sub_state = 1;
					// The track is started and then paused at once, so pressing PLAY only needs
					// UnPauseMusic. mp_track is not reset here, so the previous choice carries
					// over.
					PlayMusicTrack (mp_track);
					audio.PauseMusic ();
					break;
				case 1:
					// wait for user input
					if (state_timer > MENU_DELAY)
					{
						UpdateMenuSelection (9, 1);

						// Enter only acts when an item is actually selected, because
						// menu_selection is -1 when none is.
						if (PressedEnter (8, false) && menu_selection > -1)
						{
							HighlightSelection (9, 1, menu_selection);

							if (menu_selection == 0)
							{
								mp_paused = false;
								// Adding 8 before the modulo steps back one of 9 tracks without a
								// negative result: track 0 gives (0 + 8) % 9 = 8, and track 5
								// gives 4.
								mp_track = (mp_track + (9 - 1)) % 9;
								audio.PlayMusic (mp_track, false);
								// Prev and next always start playback, so the play button shows
								// PAUSE and the seek buttons unlock, the same as the unpause
								// branch below.
								ui_manager[1].ui_element[menu_ui[1]].display_string = "PAUSE";
								ui_manager[1].ui_element[menu_ui[3]].unlocked = true;
								ui_manager[1].ui_element[menu_ui[4]].unlocked = true;
							}

							else if (menu_selection == 1)
							{
								// The label shows what the next press will do; mp_paused is
								// flipped only after the audio call that matches its old value.
								if (mp_paused)
								{
									audio.UnPauseMusic ();
									ui_manager[1].ui_element[menu_ui[1]].display_string = "PAUSE";
									ui_manager[1].ui_element[menu_ui[3]].unlocked = true;
									ui_manager[1].ui_element[menu_ui[4]].unlocked = true;
								}
								else
								{
									audio.PauseMusic ();
									ui_manager[1].ui_element[menu_ui[1]].display_string = "PLAY";
									ui_manager[1].ui_element[menu_ui[3]].unlocked = false;
									ui_manager[1].ui_element[menu_ui[4]].unlocked = false;
								}

								mp_paused = !mp_paused;
							}

							else if (menu_selection == 2)
							{
								mp_paused = false;
								// Steps forward one track, wrapping 8 back to 0.
								mp_track = (mp_track + 1) % 9;
								audio.PlayMusic (mp_track, false);
								ui_manager[1].ui_element[menu_ui[1]].display_string = "PAUSE";
								ui_manager[1].ui_element[menu_ui[3]].unlocked = true;
								ui_manager[1].ui_element[menu_ui[4]].unlocked = true;
							}

							else if (menu_selection == 7)
							{
								// RESET only sets the values; they reach the audio through
								// CustomFilter and CustomPitch at the end of this frame.
								mp_filter = 2.0f;
								mp_pitch = 1.0f;
							}

							else if (menu_selection == 8)
							{
								// Leaving happens in case 2 on the next frame, where the music
								// setting is restored.
								sub_state = 2;
								state_timer = 0.0f; 
								audio.PlayCueUI (35);
							}
						}

						// Seek and slider items react while a touch is held rather than on Enter,
						// so they act on every frame of the hold. The seek step is 0.3 scaled by
						// FRAMETIME_RATIO.
						if (touch.active)
						{
							if (menu_selection == 3)
							{
								ui_manager[1].ui_element[menu_ui[3]].flash = true;
								audio.RewindMusic (0.3f * FRAMETIME_RATIO);
							}

							else if (menu_selection == 4)
							{
								ui_manager[1].ui_element[menu_ui[4]].flash = true;
								audio.FastForwardMusic (0.3f * FRAMETIME_RATIO);
							}

							else if (menu_selection == 5)
							{
								// The horizontal pointer offset from the screen centre maps to
								// 0..2 as (x - centre.x) / 220 + 1: the centre gives 1.0, 110
								// right gives 1.5, and 220 or more to the left clamps to 0.
								float temp_f = SCREEN_CENTER.x - mouse_position.x;
								temp_f /= -220.0f;
								mp_filter = Mathf.Clamp (temp_f + 1.0f, 0.0f, +2.0f);
							}

							else if (menu_selection == 6)
							{
								// Same mapping as the filter slider, so a pointer at the centre
								// gives the default pitch of 1.0.
								float temp_f = SCREEN_CENTER.x - mouse_position.x;
								temp_f /= -220.0f;
								mp_pitch = Mathf.Clamp (temp_f + 1.0f, 0.0f, +2.0f);
							}
						}
					}
					break;
				case 2:
					// The saved music setting is restored before returning to the main menu, and
					// applied to the current track, which the main menu keeps if it is the title.
					audio.music_enabled = music_was_enabled;
					audio.PlayCurrentTrack (false);
					ui_manager[1].DestroyAll ();
					// Resetting sub_state lets the main menu, or a later visit to this screen,
					// start from its build step.
					sub_state = 0;
					next_game_state = GameState.GS_MAIN_MENU;
					break;
			}

			// These refreshes run in every sub_state, so the track name and the slider positions
			// in anim_state4 follow the latest values each frame.
			ui_manager[1].ui_element[ui_mp_track].display_string = audio.GetTrackName (mp_track);
			ui_manager[1].ui_element[menu_ui[5]].anim_state4 = mp_filter;
			ui_manager[1].ui_element[menu_ui[6]].anim_state4 = mp_pitch;
			MenuUpdate ();

			// Applied every frame, so slider drags and RESET take effect at once.
			audio.CustomFilter (mp_filter);
			audio.CustomPitch (mp_pitch);
		}

		/////////////////////////////////////
		// Achievements
		/////////////////////////////////////

		public void AchievementsUpdate ()
		{
			// Builds a scoreboard, a BACK button at index 0 and, when
			// GameServices.ShowServiceButtons() is true, a service button at index 1.
			Vector2 location = SCREEN_CENTER;

			state_timer += FRAMETIME_ACTUAL;

			switch (sub_state)
			{
				case 0:
					ui_manager[1].CreateUIElement (SCREEN_CENTER - Vector2.up * 45.0f,
						7000, UIElementType.SCOREBOARD);

					location = SCREEN_CENTER + Vector2.up * 300.0f;
					// Called once, while the screen is built, before its buttons are created.
					AllAchievementsUpdate ();

					// BACK BUTTON
					if (GameServices.ShowServiceButtons ())
					{
						location.x = SCREEN_CENTER.x;
					}
					else
					{
						location.x = SCREEN_CENTER.x;
					}
					menu_ui[0] = ui_manager[1].CreateUIElement (location, 7500,
						UIElementType.MENU_ITEM, "BACK");
					menu_rect[0] = RectButtonSmall (location);

					if (GameServices.ShowServiceButtons ())
					{
						// The service button sits on the same row as BACK, 350 units to its left,
						// and is labelled with the service name.
						location = SCREEN_CENTER + Vector2.up * 300.0f - Vector2.right * 350.0f;
						menu_ui[1] = ui_manager[1].CreateUIElement (location, 7500,
							UIElementType.MENU_CRYSTAL,  GameServices.ServiceName ());
						menu_rect[1] = RectButtonIcon (location);
					}

					sub_state = 1;
					PlayMusicTrack (6);
					break;
				case 1:
					if (state_timer > MENU_DELAY)
					{
						UpdateMenuSelection (2, 1);

						if (PressedEnter (0, false) && menu_selection > -1)
						{
							HighlightSelection (2, 1, menu_selection);
							// The cue plays for any confirmed item before the action is chosen.
							audio.PlayCueUI (35);

							if (menu_selection == 0)
							{
								ui_manager[1].DestroyAll ();
								next_game_state = GameState.GS_MAIN_MENU;
								sub_state = 0;
								state_timer = 0.0f;
							}
							else if (menu_selection == 1)
							{
								// Opens the platform achievements view; this screen stays in
								// sub_state 1.
								GameServices.ShowGSAchievements ();
							}
						}
					}
					break;
			}

			MenuUpdate ();
		}

		/////////////////////////////////////
		// MoreGames
		/////////////////////////////////////

		public void MoreGamesUpdate ()
		{
			// Lists four games from MoreGames, each with a name item and a description popup, plus
			// BACK at index 4.
			Vector2 location = SCREEN_CENTER;

			state_timer += FRAMETIME_ACTUAL;

			switch (sub_state)
			{
				case 0:
					location.y -= 300.0f;
					ui_manager[1].CreateUIElement (location, 7500, UIElementType.SCREEN_TITLE, "MORE GAMES");
					location.y += MENU_SPACING_SMALL;

					// Entries are 130 apart, starting MENU_SPACING_SMALL below the title, and each
					// entry's index is the game index later passed to OpenGameLink.
					for (int i = 0; i < 4; i++)
					{
						menu_ui[i] = ui_manager[1].CreateUIElement (location, 7500, UIElementType.MENU_ITEM,
							MoreGames.GetGameName (i).ToUpper ());
						// special2 is 2 for games that GetGameIsNew reports as new and 0
						// otherwise.
						ui_manager[1].ui_element[menu_ui[i]].special2 = (MoreGames.GetGameIsNew (i)) ?  2 : 0;
						menu_rect[i] = RectButtonSmall (location);
						// The description sits 50 units below its name and is not selectable.
						ui_manager[1].CreateUIElement (location + Vector2.up * 50.0f,
							7500, UIElementType.SMALL_POPUP, MoreGames.GetGameDesc1 (i).ToUpper ());
						location.y += 130.0f;
					}

					location.y = SCREEN_CENTER.y + 300.0f;
					menu_ui[4] = ui_manager[1].CreateUIElement (location, 7500, UIElementType.MENU_ITEM, "BACK");
					menu_rect[4] = RectButtonSmall (location);

					sub_state = 1;
					PlayMusicTrack (6);
					break;
				case 1:
					if (state_timer > MENU_DELAY)
					{
						UpdateMenuSelection (5, 1);
	
						if (PressedEnter (4, false) && menu_selection > -1)
						{
							HighlightSelection (5, 1, menu_selection);
							audio.PlayCueUI (35);

							switch (menu_selection)
							{
								case 0:
								case 1:
								case 2:
								case 3:
									// Items 0 to 3 pass the selection straight through as the game
									// index, and the screen stays open.
									MoreGames.OpenGameLink (menu_selection);
									break;
								case 4:
									// The screen is recorded as used only when it is left through
									// BACK.
									MoreGames.SetMoreGamesUsed ();
									ui_manager[1].DestroyAll ();
									next_game_state = GameState.GS_MAIN_MENU;
									sub_state = 0;
									break;
							}
						}
					}
					break;
			}

			MenuUpdate ();
		}

		/////////////////////////////////////
		// Unlocks
		/////////////////////////////////////

		public void UnlocksUpdate ()
		{
			// Ten unlock entries are laid out in two columns of five, plus BACK. An affordable
			// locked entry opens a confirmation dialog (sub_state 2), and one that costs too much
			// opens a message (sub_state 4); both return to 0, which rebuilds the list. BACK goes
			// through sub_state 3.
			Vector2 location = SCREEN_CENTER;

			state_timer += FRAMETIME_ACTUAL;

			// feed 1.5 here to make the MENU_ beat nice
			overlay_victory_pulse = 1.5f;

			switch (sub_state)
			{
				case 0:
					location = SCREEN_CENTER;
					ui_manager[2].CreateUIElement (location - Vector2.up * 300.0f,
						7500, UIElementType.SCREEN_TITLE, "UNLOCKS");

					// left list of unlocks
					int count = 0;
					// The columns sit 280 units either side of the centre, with rows 100 apart
					// starting 230 units from the centre.
					location = SCREEN_CENTER - Vector2.up * 230.0f - Vector2.right * 280.0f;
					for (count = 0; count < 5; count++)
					{
						menu_ui[count] = ui_manager[2].CreateUIElement (location,
							7000, UIElementType.UNLOCK, unlocks.unlock_name[count], ConvertToScore (unlocks.unlock_vp[count]));
						// The element's unlocked flag is true while the unlock is not complete and
						// false once it is.
						ui_manager[2].ui_element[menu_ui[count]].unlocked = (unlocks.unlock_complete[count]) ? false : true;
						menu_rect[count] = RectButtonSmall (location);
						location.y += 100.0f;
					}

					if (dark_coming_soon)
					{
						// With dark_coming_soon set, entry 0 is marked special, and case 1 refuses
						// coming-soon entries in this mode.
						ui_manager[2].ui_element[menu_ui[0]].special = true;
					}

					// right list of unlocks
					location = SCREEN_CENTER - Vector2.up * 230.0f + Vector2.right * 280.0f;
					for (count = 5; count < 10; count++)
					{
						menu_ui[count] = ui_manager[2].CreateUIElement (location,
							7000, UIElementType.UNLOCK, unlocks.unlock_name[count], ConvertToScore (unlocks.unlock_vp[count]));
						ui_manager[2].ui_element[menu_ui[count]].unlocked = (unlocks.unlock_complete[count]) ? false : true;
						menu_rect[count] = RectButtonSmall (location);
						location.y += 100.0f;
					}

					// BACK BUTTON
					count++;
					location.x = SCREEN_CENTER.x;
					location.y += 20.0f;
					menu_ui[count] = ui_manager[2].CreateUIElement (location, 7000, UIElementType.MENU_ITEM, "BACK");
					menu_rect[count] = RectButtonLarge (location);

					// With no item selected, Enter is ignored until the player picks one.
					menu_selection = -1;
					sub_state = 1;
					state_timer = 0.0f;
					break;
				case 1:
					if (state_timer > MENU_DELAY)
					{
						UpdateMenuSelection (UNLOCKS_MAX, 2);
	
						if (PressedEnter (UNLOCKS_MAX - 1, false) && menu_selection > -1)
						{
							HighlightSelection (UNLOCKS_MAX, 2, menu_selection);
							audio.PlayCueUI (35);

							if (menu_selection == UNLOCKS_MAX - 1)
							{
								// The exit is handled in sub_state 3 on the next frame.
								sub_state = 3;
								state_timer = 0.0f;
							}

							else if (!unlocks.unlock_complete[menu_selection])
							{
								// A coming-soon entry is refused only when dark_coming_soon is
								// set; the break leaves the switch, and MenuUpdate still runs.
								if (unlocks.unlock_coming_soon[menu_selection])
								{
									if (dark_coming_soon)
									{
										break;
									}
								}

								// A cost equal to the player's points is affordable: with 500
								// points, a 500-point unlock passes.
								if (unlocks.unlock_vp[menu_selection] <= victory_points)
								{
									// present confirmation dialog
									unlock_selection = menu_selection;
									// The list is destroyed and the dialog is built in its place,
									// which overwrites menu_ui and menu_rect slots 0 and 1.
									ui_manager[2].DestroyAll ();
									location = SCREEN_CENTER - Vector2.up * 240.0f;
									ui_manager[2].CreateUIElement (location,
										8000, UIElementType.SCREEN_TITLE, unlocks.unlock_name[menu_selection],
										string.Empty, ConvertToScore (unlocks.unlock_vp[menu_selection]) + " VICTORY POINTS");
									location.y += MENU_SPACING_LARGE;

									ui_manager[2].CreateUIElement (location,
										7000, UIElementType.SMALL_POPUP, unlocks.unlock_desc[menu_selection]);
									location.y += MENU_SPACING_LARGE;

									menu_ui[0] = ui_manager[2].CreateUIElement (location,
										8000, UIElementType.MEDIUM_MENU_ITEM, "UNLOCK");
									menu_rect[0] = RectButtonSmall (location);
									location.y += MENU_SPACING_LARGE;

									menu_ui[1] = ui_manager[2].CreateUIElement (location,
										8000, UIElementType.MEDIUM_MENU_ITEM, "CANCEL");
									menu_rect[1] = RectButtonSmall (location);

									sub_state = 2;
									state_timer = 0.0f;
								}
								else
								{
									ui_manager[2].DestroyAll ();
									location = SCREEN_CENTER - Vector2.up * 240.0f;
									ui_manager[2].CreateUIElement (location,
										8000, UIElementType.SCREEN_TITLE, unlocks.unlock_name[menu_selection],
										string.Empty, ConvertToScore (unlocks.unlock_vp[menu_selection]) + " VICTORY POINTS");
									location.y += MENU_SPACING_LARGE;

									ui_manager[2].CreateUIElement (location,
										7000, UIElementType.SMALL_POPUP, unlocks.unlock_desc[menu_selection]);
									location.y += 160.0f;

									ui_manager[2].CreateUIElement (location,
										7000, UIElementType.SMALL_POPUP, "NOT ENOUGH VICTORY POINTS TO UNLOCK");
									location.y += MENU_SPACING_LARGE;

									menu_ui[0] = ui_manager[2].CreateUIElement (location,
										8000, UIElementType.MEDIUM_MENU_ITEM, "BACK");
									menu_rect[0] = RectButtonSmall (location);

									sub_state = 4;
									state_timer = 0.0f;
								}
							}
						}
					}
					break;
				case 2:
					// Unlike case 1, no MENU_DELAY wait applies here. A selection of -1 matches no
					// case below, so Enter does nothing then.
					UpdateMenuSelection (CONFIRM_OPTIONS, 2);
					if (PressedEnter (1, false))
					{
						HighlightSelection (CONFIRM_OPTIONS, 2, menu_selection);

						switch (menu_selection)
						{
							case 0:
								audio.PlayCueUI (23);
								// Confirming spends the cost, marks the unlock complete and
								// reports it through NewUnlock. Returning to sub_state 0 rebuilds
								// the list with the new state.
								victory_points -= unlocks.unlock_vp[unlock_selection];
								unlocks.unlock_complete[unlock_selection] = true;
								unlocks.NewUnlock(unlock_selection);
								sub_state = 0;
								state_timer = 0.0f;
								ui_manager[2].DestroyAll ();
								break;
							case 1:
								audio.PlayCueUI (35);
								sub_state = 0;
								state_timer = 0.0f;
								ui_manager[2].DestroyAll ();
								break;
						}
					}
					break;
				case 3:
					// Returning to gameplay restores old_sub_state and clears pause_state;
					// otherwise the screen goes to the main menu with a fresh sub_state.
					if (ingame_options == true)
					{
						ui_manager[2].DestroyAll ();
						next_game_state = GameState.GS_GAMEPLAY;
						sub_state = old_sub_state;
						pause_state = 0;
					}
					else
					{
						ui_manager[2].DestroyAll ();
						next_game_state = GameState.GS_MAIN_MENU;
						sub_state = 0;
					}
					break;
				case 4:
					// This message screen has only a BACK item, which returns to the rebuilt list.
					UpdateMenuSelection (1, 2);
	
					if (PressedEnter (0, false))
					{
						HighlightSelection (1, 2, menu_selection);

						if (menu_selection == 0)
						{
							audio.PlayCueUI (35);
							sub_state = 0;
							state_timer = 0.0f;
							ui_manager[2].DestroyAll ();
						}
					}
					break;
			}
	
			MenuUpdate ();
		}

		/////////////////////////////////////
		// Controls
		/////////////////////////////////////

		public void ControlsUpdate ()
		{
			// Builds up to six option rows, depending on whether tilt or touch movement is active,
			// and records the count in CONTROLS_MAX for case 1 and the per-frame refresh.
			Vector2 location = SCREEN_CENTER;

			state_timer += FRAMETIME_ACTUAL;

			switch (sub_state)
			{
				case 0:
					location = SCREEN_CENTER;
					ui_manager[2].CreateUIElement (location - Vector2.up * 300.0f,
						7500, UIElementType.SCREEN_TITLE, GetMoveTypeName () + " CONTROLS - CUSTOMIZE");

					int count = 0;
					location = SCREEN_CENTER - Vector2.up * 220.0f;
					menu_ui[count] = ui_manager[2].CreateUIElement (location,
						7500, UIElementType.MENU_OPTION, "ALIGNMENT", "LEFT");
					menu_rect[count] = RectButtonSmall (location + Vector2.right * OO_RIGHT);
					// With tilt, the alignment row is locked and location is not advanced, so the
					// next row takes the same position.
					if (!tilt_movement)
					{
						location.y += 80.0f;
					}
					else
					{
						ui_manager[2].ui_element[menu_ui[count]].unlocked = false;
					}

					count++;
					menu_ui[count] = ui_manager[2].CreateUIElement (location,
						7500, UIElementType.MENU_OPTION, "SENSITIVITY", "NORMAL");
					menu_rect[count] = RectButtonSmall (location + Vector2.right * OO_RIGHT);
					location.y += 80.0f;

					// Row 1 is labelled ACCELERATION for button movement (neither tilt nor touch),
					// SLIDER SIZE for touch, and keeps SENSITIVITY for tilt.
					if (!tilt_movement && !touch_movement)
					{
						ui_manager[2].ui_element[menu_ui[count]].display_string = "ACCELERATION";
					}
					else if (touch_movement)
					{
						ui_manager[2].ui_element[menu_ui[count]].display_string = "SLIDER SIZE";
					}


					count++;
					// ypos keeps a free row for MOVEMENT WIDTH only in button mode; it stays 0
					// otherwise, and the test below relies on that.
					float ypos = 0.0f;
					if (!tilt_movement && !touch_movement)
					{
						ypos = location.y;
						location.y += 80.0f;
					}
					else
					{
						location.y += 40.0f;
					}
					menu_ui[count] = ui_manager[2].CreateUIElement (location,
						7500, UIElementType.MENU_OPTION, "WARP ACTION", "BUTTON");
					menu_rect[count] = RectButtonSmall (location + Vector2.right * OO_RIGHT);

					count++;
					location.y += 80.0f;
					menu_ui[count] = ui_manager[2].CreateUIElement (location,
						7500, UIElementType.MENU_OPTION, "ACTION LAYOUT", "TYPE 1");
					menu_rect[count] = RectButtonSmall (location + Vector2.right * OO_RIGHT);

					count++;
					if (!tilt_movement && !touch_movement)
					{
						location.y = SCREEN_CENTER.y + 200.0f;
					}
					else
					{
						location.y = SCREEN_CENTER.y + 180.0f;
					}
					// DONE is always index 4, so MOVEMENT WIDTH becomes index 5 even though it is
					// drawn higher, back at ypos; index order is not screen order.
					menu_ui[count] = ui_manager[2].CreateUIElement (location,
						7500, UIElementType.MEDIUM_MENU_ITEM, "DONE");
					menu_rect[count] = RectButtonLarge (location);

					if (ypos > 0.0f)
					{
						location.y = ypos;
						count++;
						menu_ui[count] = ui_manager[2].CreateUIElement (location,
							7500, UIElementType.MENU_OPTION, "MOVEMENT WIDTH", "NORMAL");
						menu_rect[count] = RectButtonSmall (location + Vector2.right * OO_RIGHT);
						CONTROLS_MAX = 6;
					}
					else
					{
						CONTROLS_MAX = 5;
					}

					menu_selection = -1;
					sub_state = 1;
					state_timer = 0.0f;
					break;
				case 1:
					if (state_timer > MENU_DELAY)
					{
						UpdateMenuSelection (CONTROLS_MAX, 2);
	
						if (PressedEnter (4, false) && menu_selection > -1)
						{
							HighlightSelection (CONTROLS_MAX, 2, menu_selection);

							// alignment
							if (menu_selection == 0)
							{
								// Each three-way option cycles 0, 1, 2 and back to 0, and
								// UpdateControlOptions applies the new value straight away.
								control_options.alignment = (control_options.alignment + 1) % 3;
								UpdateControlOptions ();
								audio.PlayCueUI (31);
							}

							else if (menu_selection == 1)
							{
								control_options.sensitivity = (control_options.sensitivity + 1) % 3;
								UpdateControlOptions ();
								audio.PlayCueUI (31);
							}

							else if (menu_selection == 2)
							{
								control_options.warp_touch = !control_options.warp_touch;
								UpdateControlOptions ();
								audio.PlayCueUI (31);
							}

							else if (menu_selection == 3)
							{
								control_options.button_layout = (control_options.button_layout + 1) % 3;
								UpdateControlOptions ();
								audio.PlayCueUI (31);
							}

							// done
							else if (menu_selection == 4)
							{
								ui_manager[2].DestroyAll ();
								// DONE returns to the main options screen rather than the main
								// menu.
								next_game_state = GameState.GS_OPTIONS;
								sub_state = 0;
								audio.PlayCueUI (35);
							}

							else if (menu_selection == 5)
							{
								control_options.dpad_width = (control_options.dpad_width + 1) % 3;
								UpdateControlOptions ();
								audio.PlayCueUI (31);
							}
						}
					}
					break;
			}
	
			// Labels are rebuilt from control_options every frame, so a change shows on the same
			// frame; button_layout 0..2 shows as TYPE 1..3.
			ui_manager[2].ui_element[menu_ui[0]].display_string2 = GetInputAlignmentName ();
			ui_manager[2].ui_element[menu_ui[1]].display_string2 = GetInputSensitivityName ();
			ui_manager[2].ui_element[menu_ui[2]].display_string2 = GetInputWarpName ();
			ui_manager[2].ui_element[menu_ui[3]].display_string2 = "TYPE " + (control_options.button_layout + 1);

			// The movement width row exists only when six items were built; it is locked while
			// alignment is 2 and shows its value otherwise.
			if (CONTROLS_MAX == 6)
			{
				if (control_options.alignment == 2)
				{
					ui_manager[2].ui_element[menu_ui[5]].unlocked = false;
				}
				else
				{
					ui_manager[2].ui_element[menu_ui[5]].unlocked = true;
					ui_manager[2].ui_element[menu_ui[5]].display_string2 = GetInputDpadWidthName ();
				}
			}

			MenuUpdate ();
		}

		/////////////////////////////////////
		// Options
		/////////////////////////////////////

		public void OptionsUpdate ()
		{
			// Builds the main options list of eight items: five value rows, CUSTOMIZE, then DONE
			// at index 6 and GRAPHICS at index 7.
			Vector2 location = SCREEN_CENTER;

			state_timer += FRAMETIME_ACTUAL;

			switch (sub_state)
			{
				case 0:
					int count = 0;

					// left list of options
					location = SCREEN_CENTER;
					ui_manager[2].CreateUIElement (location - Vector2.up * 300.0f,
						7500, UIElementType.SCREEN_TITLE, "OPTIONS");

					location = SCREEN_CENTER - Vector2.up * 220.0f;
					menu_ui[count] = ui_manager[2].CreateUIElement (location,
						7500, UIElementType.MENU_OPTION, "CAMERA TILT", "HIGH");
					menu_rect[count] = RectButtonSmall (location + Vector2.right * OO_RIGHT);

					count++;
					location.y += MENU_SPACING_SMALL;
					menu_ui[count] = ui_manager[2].CreateUIElement (location,
						7500, UIElementType.MENU_OPTION, "AUTO-UPGRADE", "OFF");
					menu_rect[count] = RectButtonSmall (location + Vector2.right * OO_RIGHT);

					count++;
					location.y += MENU_SPACING_SMALL;
					menu_ui[count] = ui_manager[2].CreateUIElement (location,
						7500, UIElementType.MENU_OPTION, "SOUND EFFECTS", "ON");
					menu_rect[count] = RectButtonSmall (location + Vector2.right * OO_RIGHT);

					count++;
					location.y += MENU_SPACING_SMALL;
					menu_ui[count] = ui_manager[2].CreateUIElement (location,
						7500, UIElementType.MENU_OPTION, "MUSIC", "ON");
					menu_rect[count] = RectButtonSmall (location + Vector2.right * OO_RIGHT);

					count++;
					location.y += MENU_SPACING_SMALL;
					menu_ui[count] = ui_manager[2].CreateUIElement (location,
						7500, UIElementType.MENU_OPTION, "CONTROLS", "TOUCH");
					menu_rect[count] = RectButtonSmall (location + Vector2.right * OO_RIGHT);

					count++;
					location.y += MENU_SPACING_SMALL;
					// CUSTOMIZE is a plain item drawn in the value column, at the same offset as
					// the values above it.
					menu_ui[count] = ui_manager[2].CreateUIElement (location + Vector2.right * OO_RIGHT,
						7500, UIElementType.MENU_ITEM, "CUSTOMIZE");
					menu_rect[count] = RectButtonSmall (location + Vector2.right * OO_RIGHT);

					count++;
					location.y += MENU_SPACING_LARGE;
					// DONE ends up 250 units right of centre, and moving 500 back puts GRAPHICS
					// 250 left on the same row.
					location.x += 250.0f;
					menu_ui[count] = ui_manager[2].CreateUIElement (location,
						7500, UIElementType.MENU_ITEM, "DONE");
					menu_rect[count] = RectButtonSmall (location);

					// moar options here
					count++;
					location.x -= 500.0f;
					menu_ui[count] = ui_manager[2].CreateUIElement (location,
						7500, UIElementType.MENU_ITEM, "GRAPHICS");
					menu_rect[count] = RectButtonSmall (location);

					menu_selection = -1;
					sub_state = 1;
					state_timer = 0.0f;
					break;
				case 1:
					if (state_timer > MENU_DELAY)
					{
						UpdateMenuSelection (8, 2);
	
						if (PressedEnter (6, false) && menu_selection > -1)
						{
							HighlightSelection (8, 2, menu_selection);

							switch (menu_selection)
							{
								case 0:
									// Camera tilt cycles 0, 1, 2; at level 2 the camera gets 1.5
									// and 1.0, and level 0 gives zero for both.
									mouse_tilt = (mouse_tilt + 1) % 3;
									game_manager.bloom.SetCameraCraziness (mouse_tilt * 0.75f, mouse_tilt * 0.5f);
									audio.PlayCueUI (31);
									break;
								case 1:
									auto_upgrade = !auto_upgrade;
									audio.PlayCueUI (31);
									break;
								case 2:
									option_sfx = !option_sfx;
									// Sound effects are switched through the volume, and the label
									// below reads that volume back rather than option_sfx.
									game_manager.audio_layer_script.volume_fx = (option_sfx) ? 1.0f : 0.0f;
									audio.PlayCueUI (31);
									break;
								case 3:
									option_music = !option_music;
									game_manager.audio_layer_script.music_enabled = option_music;
									// The current track is replayed right after the flag changes,
									// so turning music on or off takes effect immediately.
									game_manager.audio_layer_script.PlayCurrentTrack (hyper_mode);
									audio.PlayCueUI (31);
									break;
								case 4:
									// Movement input cycles TILT to TOUCH to BUTTONS and back to
									// TILT.
									switch (control_options.move_type)
									{
										case MoveInputType.TILT:
											SetControlType (MoveInputType.TOUCH);
											break;
										case MoveInputType.BUTTONS:
											SetControlType (MoveInputType.TILT);
											break;
										case MoveInputType.TOUCH:
											SetControlType (MoveInputType.BUTTONS);
											break;
									}
									audio.PlayCueUI (31);
									break;
								case 5:
									next_game_state = GameState.GS_CONTROLS;
									sub_state = 0;
									state_timer = 0.0f;
									ui_manager[2].DestroyAll ();
									audio.PlayCueUI (35);
									break;
								case 6:
									// Stats are saved only on DONE; going to CUSTOMIZE or GRAPHICS
									// does not call SaveStats here.
									SaveStats ();
									if (ingame_options == true)
									{
										ui_manager[2].DestroyAll ();
										next_game_state = GameState.GS_GAMEPLAY;
										sub_state = old_sub_state;
										pause_state = 0;
										audio.PlayCueUI (35);
									}
									else
									{
										ui_manager[2].DestroyAll ();
										next_game_state = GameState.GS_MAIN_MENU;
										sub_state = 0;
										audio.PlayCueUI (35);
									}
									break;
								case 7:
									next_game_state = GameState.GS_OPTIONS2;
									sub_state = 0;
									state_timer = 0.0f;
									ui_manager[2].DestroyAll ();
									audio.PlayCueUI (35);
									break;
							}
						}
					}
					break;
			}
	
			// Tilt level 2 shows HIGH, 1 shows LOW and any other value shows OFF.
			ui_manager[2].ui_element[menu_ui[0]].display_string2 = (mouse_tilt == 2) ? "HIGH" : (mouse_tilt == 1) ?  "LOW" : "OFF";
			ui_manager[2].ui_element[menu_ui[1]].display_string2 = (auto_upgrade) ?  "ON" : "OFF";
			ui_manager[2].ui_element[menu_ui[2]].display_string2 = (game_manager.audio_layer_script.volume_fx > 0.0f) ? "ON" : "OFF";
			ui_manager[2].ui_element[menu_ui[3]].display_string2 = (game_manager.audio_layer_script.music_enabled) ? "ON" : "OFF";
			ui_manager[2].ui_element[menu_ui[4]].display_string2 = GetMoveTypeName ();
			MenuUpdate ();
		}
    }
}
