/*
 * Runs the per-frame logic for three menu screens: chapter select, which has a normal page and a
 * dark page that scroll sideways; starting-wave and difficulty select; and the main menu, which
 * also holds a rate-the-game prompt and a quit fade. Each screen uses sub_state 0 to build its
 * elements in ui_manager[UI_SYS], storing element indices in menu_ui and hit rectangles in
 * menu_rect under shared slot numbers, then moves to 1, where it hit-tests the mouse after
 * MENU_DELAY and acts on PressedEnter. Most screen changes call DestroyAll, set next_game_state
 * and reset sub_state to 0, so the next screen starts by rebuilding. The shared helpers pick the
 * hovered unlocked slot and flash it, and every screen handler ends with MenuUpdate.
 */
using UnityEngine;
using System;

namespace Ralvelia
{
	public partial class RGame
	{
		/// <summary>
		/// Chapter select. Slots 0-5 are the normal chapters on page one. Slots 6 up to
		/// UNLOCKS_MAX-1 are the dark versions, laid out one MS_PAGE_WIDTH to the right. Slot
		/// UNLOCKS_MAX is BACK and slot 13 is the leaderboard button.
		/// </summary>
		public void ModeSelectUpdate()
		{
			Vector2 pos = Vector2.zero;
			// sub_state changes reset state_timer to 0, so the MENU_DELAY check in case 1 counts
			// from when the current UI was built.
			state_timer += FRAMETIME_ACTUAL;

			switch( sub_state )
			{
				//--------------------------------------------------//
				case 0:
					pos = SCREEN_CENTER;
					
					ui_manager[ UI_SYS ].CreateUIElement( pos - Vector2.up * 300, 7500, UIElementType.SCREEN_TITLE, "CHAPTER SELECT" );
					ui_manager[ UI_SYS ].CreateUIElement( pos - Vector2.up * 220, 7500, UIElementType.MODE_SCORE, ConvertToScore( high_score_normal ), ConvertToScore( score_comp_normal ) );
					ui_manager[ UI_SYS ].CreateUIElement( pos - Vector2.up * 220 + Vector2.right * MS_PAGE_WIDTH, 7500, UIElementType.MODE_SCORE, ConvertToScore( high_score_dark ), ConvertToScore( score_comp_dark ) );
					ui_manager[ UI_SYS ].CreateUIElement( SCREEN_CENTER + Vector2.up * MS_SMALL_Y_OFFSET, 1000, UIElementType.SELECT_BACKDROP );
					
					mode_select_scroll = 0;
					
					// Stays true until one locked chapter is marked special3 (offered for early
					// purchase with victory points). Only the first locked chapter in slot order
					// that victory_points can afford gets this mark; every other unreached chapter
					// is drawn locked. A special3 chapter keeps unlocked true, so hover can still
					// select it.
					bool maybe_hover = true;
					
					for( int m = 0; m < 6; m++ )
					{
						// The grid position comes from the mode_offsets tables scaled by
						// MS_OFFSET_X and MS_OFFSET_Y.
						pos = SCREEN_CENTER + Vector2.right * ( mode_offsets_x[m] * MS_OFFSET_X ) + Vector2.up * ( mode_offsets_y[m] * MS_OFFSET_Y + MS_SMALL_Y_OFFSET );

						// If we are starting, move Endless and Dark down
						if( stats[5].high_wave == 0 && stats[5].high_wave_hyper == 0 )
						{
							// While the epilogue (stats[5]) has no wave reached in either mode,
							// its button moves 2000 units down, off-screen. Slots 3 and 4 then
							// shift half a column right to close the gap.
							if( m == 5 )		{ pos.y += 2000; }
							else if( m == 4 || m == 3 )	{ pos.x += MS_OFFSET_X * 0.5f; }
						}
						
						menu_ui[m] = ui_manager[ UI_SYS ].CreateUIElement( pos, 7500, UIElementType.MODE_ITEM, m != 5 ? "CHAPTER" : "EPILOGUE" );
						menu_rect[m] = RectButtonMode( pos );
						
						if( stats[m].high_wave < 1 )
						{
							if( maybe_hover && ( victory_points >= GetModeUnlockCost(m) ) )
							{
								ui_manager[ UI_SYS ].ui_element[menu_ui[m]].special3 = true;
								maybe_hover = false;
							}
							else
							{
								ui_manager[ UI_SYS ].ui_element[menu_ui[m]].unlocked = false;
							}
						}
						
						// special2 holds the 1-based chapter number and display_string3 holds the
						// best score.
						ui_manager[ UI_SYS ].ui_element[menu_ui[m]].special2 = m + 1;
						ui_manager[ UI_SYS ].ui_element[menu_ui[m]].display_string3 = ConvertToScore( stats[m].high_score );
					}
					
					if( !maybe_hover )
					{
						// Pulses the victory-point overlay when a chapter was offered for
						// purchase.
						overlay_victory_pulse = 1.5f;
					}
					
					// Dark page. Slot m reuses the layout entry and stats entry of slot m-6. It is
					// locked by high_wave_hyper instead, and special=true marks it as dark.
					for( int m = 6; m < UNLOCKS_MAX; m++ )
					{
						pos = SCREEN_CENTER + Vector2.right * ( mode_offsets_x[m - 6] * MS_OFFSET_X + MS_PAGE_WIDTH ) + Vector2.up * ( mode_offsets_y[m - 6] * MS_OFFSET_Y + MS_SMALL_Y_OFFSET );

						// If we are starting, move Endless and Dark down
						if( stats[5].high_wave == 0 && stats[5].high_wave_hyper == 0 )
						{
							if( m == 11 )		{ pos.y += 2000; }
							else if( m == 10 || m == 9 )	{ pos.x += MS_OFFSET_X * 0.5f; }
						}
						
						menu_ui[m] = ui_manager[ UI_SYS ].CreateUIElement( pos, 7500, UIElementType.MODE_ITEM, m != 11 ? "CHAPTER" : "EPILOGUE" );
						menu_rect[m] = RectButtonMode( pos );
						
						if( stats[m - 6].high_wave_hyper < 1 ) { ui_manager[ UI_SYS ].ui_element[menu_ui[m]].unlocked = false; }
						ui_manager[ UI_SYS ].ui_element[menu_ui[m]].special = true;
						ui_manager[ UI_SYS ].ui_element[menu_ui[m]].special2 = m - 6+1;
						ui_manager[ UI_SYS ].ui_element[menu_ui[m]].display_string3 = ConvertToScore( stats[m - 6].high_score_hyper );
					}
					
					// 'Dark Coming Soon' popup
					if( dark_coming_soon )
					{
						pos = SCREEN_CENTER + Vector2.right * MS_PAGE_WIDTH + Vector2.up * ( MS_SMALL_Y_OFFSET );
						// Shown over the dark page only when dark_coming_soon is set.
						int popup_ui = ui_manager[ UI_SYS ].CreateUIElement( pos, 5000, UIElementType.BIG_POPUP, "COMING SOON", string.Empty, "DARK CHAPTERS" );
						ui_manager[ UI_SYS ].ui_element[popup_ui].special = true;
					}
					
					pos = SCREEN_CENTER + Vector2.up * 225;
					// The page indicator. After the switch, anim_state4 is set each frame to
					// -mode_select_scroll / MS_PAGE_WIDTH, so it reads 0 on page one and 1 on page
					// two.
					scroller_ui = ui_manager[ UI_SYS ].CreateUIElement( pos, 7000, UIElementType.SCROLLER );
					ui_manager[ UI_SYS ].ui_element[scroller_ui].anim_state3 = 0.5f;
					
					// The page arrows appear only once dark chapter 1 has been reached. The first
					// goes 480 right of centre and the second 960 further left, at 480 left of
					// centre; the left one is flagged special.
					if( stats[0].high_wave_hyper > 0 ) 
					{ 
						pos.x += 480; 
						ui_manager[ UI_SYS ].CreateUIElement( pos, 8000, UIElementType.MODE_ARROW );
						pos.x -= 960;
						int arrow_ui = ui_manager[ UI_SYS ].CreateUIElement( pos, 8000, UIElementType.MODE_ARROW );
						ui_manager[ UI_SYS ].ui_element[arrow_ui].special = true;
					}
					
					pos = SCREEN_CENTER + Vector2.up * 300;
					if( GameServices.ShowServiceButtons() ) { pos.x = ( SCREEN_CENTER.x ); }
					menu_ui[UNLOCKS_MAX] = ui_manager[ UI_SYS ].CreateUIElement( pos, 7500, UIElementType.MENU_ITEM, "BACK" );
					menu_rect[UNLOCKS_MAX] = RectButtonSmall( pos );
					
					if( GameServices.ShowServiceButtons() )
					{
						pos = SCREEN_CENTER + Vector2.up * 300 - Vector2.right * 350;
						// The leaderboard button uses fixed slot 13 and exists only when service
						// buttons are shown.
						menu_ui[13] = ui_manager[ UI_SYS ].CreateUIElement( pos, 7500, UIElementType.MENU_CRYSTAL, "LEADERBOARDS" );
						menu_rect[13] = RectButtonIcon( pos );
					}
					
					// -1 means no slot is hovered.
					menu_selection = -1;
					
					// Starts on the page that was last targeted, so returning from wave select
					// shows the same page.
					mode_select_scroll = mode_select_destination;
					
					sub_state = 1;
					state_timer = 0;
				break;
				
				//--------------------------------------------------//
				case 1:
					if( state_timer > MENU_DELAY )
					{
						// Update scrolling
						if( touch.swipe_horiz )
						{
							// While dragging, the offset follows the finger at three times its
							// travel since the drag began, relative to the offset saved at that
							// moment in mode_select_old.
							mode_select_scroll = mode_select_old + (touch.pos.x - touch.pos_start.x)*3;
							
							// Horizontal movement this frame, scaled to a 1024-unit-wide screen so
							// the thresholds below behave the same at any resolution.
							float speed = (touch.pos.x - touch.pos_prev.x) / (Screen.width / 1024.0f);
							
							// A fast flick right targets page one (0) and a fast flick left
							// targets page two (-MS_PAGE_WIDTH). A slow drag (|speed| < 2) snaps
							// to whichever page the offset is nearer, split at half a page. Speeds
							// in between keep the previous destination.
							if( speed*FRAMETIME_ACTUAL > .2 || speed > 8 ) 	{ mode_select_destination = 0; }
							else if( speed*FRAMETIME_ACTUAL < -.2 || speed < -8 ) { mode_select_destination = -MS_PAGE_WIDTH; }
							else if( Mathf.Abs(speed) < 2 ) { mode_select_destination = (mode_select_scroll > -MS_PAGE_WIDTH/2) ? 0 : -MS_PAGE_WIDTH; }
							
							// When the drag overshoots either end, the drag origin moves to the
							// current finger position. Reversing direction then scrolls back at
							// once instead of first having to undo the overshoot.
							if( mode_select_scroll > 0 || mode_select_scroll < -MS_PAGE_WIDTH ) 
							{
								touch.pos_start.x = touch.pos.x;
								mode_select_old = mode_select_scroll;
							}
							
							mode_select_scroll = Mathf.Clamp( mode_select_scroll, -MS_PAGE_WIDTH, 0 );
						}
						else
						{
							// Without a drag, the offset eases 7% of the remaining distance toward
							// the destination on each call. For example, going from 0 to -W gives
							// -0.07W after one call and about -0.52W after ten.
							mode_select_scroll = mode_select_scroll*.93f + mode_select_destination *.07f;
							mode_select_scroll = Mathf.Clamp( mode_select_scroll, -MS_PAGE_WIDTH, 0 );
							// Keeps mode_select_old in step so the next drag starts from where the
							// page currently sits.
							mode_select_old = mode_select_scroll;
						}
						
						// Chapter slots below UNLOCKS_MAX are hit-tested with the scroll offset
						// applied; BACK and leaderboard stay fixed on screen.
						UpdateMenuSelectionScroll( UNLOCKS_MAX, MENU_OPTIONS, UI_SYS, mode_select_scroll );
						
						if( PressedEnter( UNLOCKS_MAX ) )
						{
							HighlightSelection( MENU_OPTIONS, UI_SYS, menu_selection );
							
							if( menu_selection > -1 )
							{
								if( menu_selection == 13 )
								{
									audio.PlayCueUI(35);
									GameServices.ShowGSLeaderboard(0);
								}
								else if( menu_selection < (UNLOCKS_MAX) )
								{
									// A chapter marked for purchase opens a confirm dialog instead
									// of starting. The chosen slot is kept in unlock_selection,
									// and UNLOCK and CANCEL take slots 0 and 1 for sub_state 2.
									if( ui_manager[UI_SYS].ui_element[menu_ui[menu_selection]].special3 )
									{
										audio.PlayCueUI(35);
										
										unlock_selection = menu_selection;
										ui_manager[ UI_SYS ].DestroyAll();
										
										pos = SCREEN_CENTER - Vector2.up*240;
										ui_manager[ UI_SYS ].CreateUIElement( pos, 8000, UIElementType.SCREEN_TITLE, "CHAPTER " + (menu_selection+1), string.Empty, ConvertToScore( GetModeUnlockCost(menu_selection) )+" VICTORY POINTS" );
										pos.y += MENU_SPACING_LARGE;
										ui_manager[ UI_SYS ].CreateUIElement( pos, 7000, UIElementType.SMALL_POPUP, "UNLOCK CHAPTER "+(menu_selection+1 )+" EARLY" );
										pos.y += MENU_SPACING_LARGE;
										
										menu_ui[0] = ui_manager[ UI_SYS ].CreateUIElement( pos, 8000, UIElementType.MEDIUM_MENU_ITEM, "UNLOCK" );
										menu_rect[0] = RectButtonSmall( pos );
										pos.y += MENU_SPACING_LARGE;
										menu_ui[1] = ui_manager[ UI_SYS ].CreateUIElement( pos, 8000, UIElementType.MEDIUM_MENU_ITEM, "CANCEL" );
										menu_rect[1] = RectButtonSmall( pos );
										
										sub_state = 2;
										state_timer = 0;
									}
									else
									{
										ui_manager[ UI_SYS ].DestroyAll();
										// hyper_mode is true only for a dark-page slot and only
										// when dark_coming_soon is off. mode_start folds both
										// pages onto chapters 0-5; for example, slot 8 gives
										// mode_start 2 in hyper mode.
										hyper_mode = dark_coming_soon ? false : (menu_selection < 6) ? false : true;
										mode_start = (menu_selection >= 6) ? (menu_selection-6) : menu_selection;
										wave_start = 0;
										// A negative (unset) difficulty defaults to 0 for normal
										// or 1 for dark. A 0 carried into dark is raised to 1,
										// matching wave select, which locks difficulty 0 in dark.
										if ( difficulty < 0 )                        difficulty = !hyper_mode ? 0 : 1;
										else if( difficulty == 0 && hyper_mode )     difficulty = 1;
										// Both hold the chapter's first wave until wave select
										// adds the chosen starting offset.
										wave_num = start_wave = GetStartWave( mode_start );
										next_game_state = GameState.GS_WAVE_SELECT;
										sub_state = 0;
										audio.PlayCueUI(35);
										UpdateUIColors();
									}
								}
								else
								{
									// Every remaining slot reached here is BACK.
									ui_manager[ UI_SYS ].DestroyAll();
									next_game_state = GameState.GS_MAIN_MENU;
									sub_state = 0;
									audio.PlayCueUI(35);
								}
							}
						}
					}
				break;
				
				//--------------------------------------------------//
				case 2:
					// Keeps the victory-point overlay pulsing while the purchase dialog is open.
					overlay_victory_pulse = 1.5f;
					UpdateMenuSelection( CONFIRM_OPTIONS, UI_SYS );
					
					if( PressedEnter( 1 ) )
					{
						HighlightSelection( CONFIRM_OPTIONS, UI_SYS, menu_selection );
						
						switch( menu_selection )
						{
							case 0:
								audio.PlayCueUI(23);
								victory_points -= GetModeUnlockCost(unlock_selection);
								// Confirming deducts the cost and records the chapter's start wave
								// as its best wave, so the chapter counts as reached. Returning to
								// sub_state 0 rebuilds the grid with the chapter unlocked.
								// Cancelling rebuilds it without spending anything.
								stats[unlock_selection].high_wave = start_waves[unlock_selection];
								upgrade_screen_unlocked = true;
								sub_state = 0;
								state_timer = 0;
							
								ui_manager[ UI_SYS ].DestroyAll();
							break;
							case 1:
								audio.PlayCueUI(35);
								sub_state = 0;
								state_timer = 0;
							
								ui_manager[ UI_SYS ].DestroyAll();
							break;
						}
					}
				break;
			}
			
			// Update scroller thingie
			ui_manager[ UI_SYS ].ui_element[scroller_ui].anim_state4 = -mode_select_scroll / MS_PAGE_WIDTH;
			
			MenuUpdate();
		}
		
		//--------------------------------------------------------------------------------------//
		//--------------------------------------------------------------------------------------//
		//--------------------------------------------------------------------------------------//
		
		public void WaveSelectUpdate()
		{
			Vector2 pos = Vector2.zero;
			state_timer += FRAMETIME_ACTUAL;
			
			// Recomputed every frame from mode_start. Slots 0 to WAVE_STARTS-1 are starting waves;
			// after them come three difficulties, the superfire toggle, START and BACK.
			WAVE_STARTS = GetModeStarts( mode_start );
			
			
			
			switch( sub_state )
			{
				case 0:
					pos = SCREEN_CENTER - Vector2.up * 300;
					
					ui_manager[ UI_SYS ].CreateUIElement( pos, 7500, UIElementType.SCREEN_TITLE, GetWorldName(start_wave) );
					
					pos.y += 50;
					ui_manager[ UI_SYS ].CreateUIElement( pos, 7500, UIElementType.SMALL_POPUP, "STARTING WAVE" );	
					pos.y += MENU_SPACING_SMALL;
					
					Vector2 col_off = Vector2.zero;
					
					for( int w = 0; w < WAVE_STARTS; w++ )
					{
						// With fewer than 3 starts, the buttons share the centre position.
						// Otherwise button w sits (w-1) steps from centre, so three starts fall at
						// -1, 0 and +1 steps.
						if( WAVE_STARTS < 3 ) { col_off = Vector2.zero; }
						else 		      { col_off = Vector2.right * ( (w-1)*WS_STEP_WIDTH ); }
						
						// Each start is U_BASE waves after the previous one. Button w is labelled
						// w*U_BASE+1: 1 for w=0, U_BASE+1 for w=1.
						int first_wave = GetStartWave( mode_start ) + w*U_BASE;
						
						menu_ui[w] = ui_manager[ UI_SYS ].CreateUIElement( pos + col_off, 7500, UIElementType.WAVE_ITEM, (first_wave-GetStartWave(mode_start)+1).ToString() );
						menu_rect[w] = RectButtonWave( pos + col_off );
						
						// A start is locked until the player's best wave in the current mode has
						// reached it.
						if( hyper_mode ) { if( stats[mode_start].high_wave_hyper < first_wave ) { ui_manager[ UI_SYS ].ui_element[menu_ui[w]].unlocked = false; } }
						else		 { if( stats[mode_start].high_wave < first_wave ) 	 { ui_manager[ UI_SYS ].ui_element[menu_ui[w]].unlocked = false; } }
						
						ui_manager[ UI_SYS ].ui_element[menu_ui[w]].display_string2 = GetUpgradePoints(first_wave).ToString();
					}
					
					pos.y += MENU_SPACING_SMALL;
					ui_manager[ UI_SYS ].CreateUIElement( pos, 7500, UIElementType.SMALL_POPUP, "DIFFICULTY" );	
					pos.y += MENU_SPACING_SMALL;
					
					// The three difficulty buttons are 380 apart around centre. The left one is
					// locked in dark and the right one needs UNLOCK_ACE.
					pos.x -= 380;
					menu_ui[WAVE_STARTS] = ui_manager[ UI_SYS ].CreateUIElement( pos, 7500, UIElementType.DIFFICULTY_ITEM, d_name[0] );
					if( hyper_mode ) 
					{
						ui_manager[ UI_SYS ].ui_element[menu_ui[WAVE_STARTS]].unlocked = false;
						ui_manager[ UI_SYS ].ui_element[menu_ui[WAVE_STARTS]].display_string2 = "NOT IN DARK";
					}
					else  { ui_manager[ UI_SYS ].ui_element[menu_ui[WAVE_STARTS]].display_string2 = "1X SCORE"; }
					menu_rect[WAVE_STARTS] = RectButtonSmall( pos );
					
					pos.x += 380;
					menu_ui[WAVE_STARTS+1] = ui_manager[ UI_SYS ].CreateUIElement( pos, 7500, UIElementType.DIFFICULTY_ITEM, d_name[1] );
					ui_manager[ UI_SYS ].ui_element[menu_ui[WAVE_STARTS+1]].display_string2 = !hyper_mode ? "2X SCORE" : "3X SCORE";
					menu_rect[WAVE_STARTS+1] = RectButtonSmall( pos );
					
					pos.x += 380;
					menu_ui[WAVE_STARTS+2] = ui_manager[ UI_SYS ].CreateUIElement( pos, 7500, UIElementType.DIFFICULTY_ITEM, d_name[2] );
					ui_manager[ UI_SYS ].ui_element[menu_ui[WAVE_STARTS+2]].display_string2 = !hyper_mode ? "3X SCORE" : "5X SCORE";
					if( !unlocks.unlock_complete[UNLOCK_ACE] ) { ui_manager[UI_SYS].ui_element[menu_ui[WAVE_STARTS+2]].unlocked = false; }
					menu_rect[WAVE_STARTS+2] = RectButtonSmall( pos );
					
					pos.x = SCREEN_CENTER.x;
					
					pos.y += 90;
					starter_ui = ui_manager[ UI_SYS ].CreateUIElement( pos, 7500, UIElementType.SMALL_POPUP, "START WITH 2 SUPERFIRE SEGMENTS - OFF" );	
					pos.y += 50;
					menu_ui[WAVE_STARTS+3] = ui_manager[ UI_SYS ].CreateUIElement( pos, 7500, UIElementType.MENU_ITEM, ConvertToScore( SEGMENT_START_COST ) );
					ui_manager[ UI_SYS ].ui_element[menu_ui[WAVE_STARTS+3]].special2 = 1;
					// The superfire toggle is selectable only when victory_points covers
					// SEGMENT_START_COST.
					ui_manager[ UI_SYS ].ui_element[menu_ui[WAVE_STARTS+3]].unlocked = (victory_points>=SEGMENT_START_COST);
					menu_rect[WAVE_STARTS+3] = RectButtonSmall( pos );
					
					pos = SCREEN_CENTER + Vector2.up * 220;
					menu_ui[WAVE_STARTS+4] = ui_manager[ UI_SYS ].CreateUIElement( pos, 7500, UIElementType.MEDIUM_MENU_ITEM, "START" );
					menu_rect[WAVE_STARTS+4] = RectButtonLarge( pos );
					
					pos = SCREEN_CENTER + Vector2.up * 300;
					menu_ui[WAVE_STARTS+5] = ui_manager[ UI_SYS ].CreateUIElement( pos, 7500, UIElementType.MENU_ITEM, "BACK" );
					menu_rect[WAVE_STARTS+5] = RectButtonSmall( pos );
					
					menu_selection = -1;
					
					sub_state = 1;
					state_timer = 0;
				break;
				
				
				
				case 1:
					if( state_timer > MENU_DELAY )
					{
						UpdateMenuSelection( WAVE_STARTS+6, UI_SYS );
						
						if( PressedEnter( WAVE_STARTS+5 ) )
						{
							HighlightSelection(  WAVE_STARTS+6, UI_SYS, menu_selection );
						
							if( menu_selection > -1 )
							{
								
								if( menu_selection < (WAVE_STARTS) )
								{
									wave_start = menu_selection;
									audio.PlayCueUI(31);
								}
								else if( menu_selection < (WAVE_STARTS+3) )
								{
									difficulty = menu_selection-WAVE_STARTS;
									audio.PlayCueUI(31);
								}
								else if( menu_selection < (WAVE_STARTS+4) )
								{
									// Selecting the toggle only flips the flag and swaps the two
									// labels between the price and "USED ON START".
									super_starter = !super_starter; 

									ui_manager[ UI_SYS ].ui_element[starter_ui].display_string = "START WITH 2 SUPERFIRE SEGMENTS - " + ((!super_starter) ? "OFF" : "ON"); 
									ui_manager[ UI_SYS ].ui_element[menu_ui[WAVE_STARTS+3]].display_string = (!super_starter) ? ConvertToScore( SEGMENT_START_COST ) : "USED ON START";
									
									if( super_starter) { audio.PlayCueUI(28); } else { audio.PlayCueUI(29); }
								}
								else if( menu_selection < (WAVE_STARTS+5) )
								{
									ui_manager[ UI_SYS ].DestroyAll();

									// The final start wave is the chapter start plus the chosen
									// offset. For example, wave_start 2 gives
									// GetStartWave(mode_start) + 2*U_BASE.
									start_wave = wave_num = GetStartWave( mode_start ) + wave_start * U_BASE;
									new_upgrades = true;
									ach_consecutive_waves = 0;
									next_chapter = false;
									audio.PlayCueUI(35);
									
									// Starting at the first wave goes through the story screen;
									// later starts go straight to gameplay with border_fade_out
									// cleared.
									if( wave_start == 0 ) { next_game_state = GameState.GS_STORY; }
									else 					   { next_game_state = GameState.GS_GAMEPLAY;
																border_fade_out = false; }
									
									sub_state = 0;
								}
								else if( menu_selection < (WAVE_STARTS+6) )
								{
									ui_manager[ UI_SYS ].DestroyAll();
									next_game_state = GameState.GS_MODE_SELECT;
									// Going back clears the superfire choice so it does not carry
									// into the next chapter.
									super_starter = false;
									sub_state = 0;
									audio.PlayCueUI(35);
								}
							}
						}
					}
				break;
			}
		
			// Runs after every sub-state and overrides HighlightSelection's single flash. The
			// current difficulty and starting wave stay lit together, which needs difficulty in
			// 0-2 and wave_start below WAVE_STARTS.
			for( int d = 0; d < 3; d++ ) { ui_manager[ UI_SYS ].ui_element[menu_ui[ WAVE_STARTS+d ]].flash = false; }
			ui_manager[ UI_SYS ].ui_element[menu_ui[ WAVE_STARTS + difficulty ]].flash = true;
			for( int m = 0; m < WAVE_STARTS; m++ )  { ui_manager[ UI_SYS ].ui_element[menu_ui[ m ]].flash = false; }
			ui_manager[ UI_SYS ].ui_element[menu_ui[ wave_start ]].flash = true;
			
			MenuUpdate();
		}
		
		//--------------------------------------------------------------------------------------//
		
		public bool WaveUnlocked( int wave, bool hyper )
		{
			// -1 is never unlocked. Any other wave is checked against the best wave of the chapter
			// that GetModeNum assigns it to, in the chosen mode.
			if( wave == -1 ) { return false; }
			else
			{
				int mode = GetModeNum(wave);
				if( hyper ) { return stats[mode].high_wave_hyper >= wave; }
				else 	    { return stats[mode].high_wave >= wave; }
			}
		}
		
		//--------------------------------------------------------------------------------------//

		public void MainMenuUpdate()
		{
			Vector2 pos = Vector2.zero;
			state_timer += FRAMETIME_ACTUAL;

			switch( sub_state )
			{
				case 0:
					if( Debug.isDebugBuild ) { Debug.Log( "Starting Game" ); }

					// Creates the title only when none exists, so repeated entries do not stack
					// copies.
					if( !ui_manager[ UI_SYS ].TypeExists( UIElementType.TITLE_CROSSFIRE ) )
					{
						int title = ui_manager[ UI_SYS ].CreateUIElement( SCREEN_CENTER - Vector2.up * 180, 8000, UIElementType.TITLE_CROSSFIRE );
						ui_manager[ UI_SYS ].ui_element[title].special = true;
					}
					
					Debug.Log( "PLAY TIME, ETC = " + play_time + " / " + rate_the_game_time + " / " + rate_the_game_done );
 				
					// The rate prompt replaces the menu while it has not been answered and
					// play_time has passed rate_the_game_time. The prompt runs in sub_state 3.
					if( !rate_the_game_done && rate_the_game_time < play_time )
					{

						sub_state = 3;
						
						pos = SCREEN_CENTER;
						pos.y -= 50;

						ui_manager[ UI_SYS ].CreateUIElement( pos, 7500, UIElementType.SMALL_POPUP, "RATE SUPER CROSSFIGHTER NOW?" );
						
						pos.y += 100;

						menu_ui[0] = ui_manager[ UI_SYS ].CreateUIElement( pos, 7500, UIElementType.MEDIUM_MENU_ITEM, "RATE IT" );
						menu_rect[0] = RectButtonLarge( pos );
						
						pos.y += 100;

						// The decline button reads "NOT YET" while the threshold is 1800 and "NO
						// THANKS" after it has been raised.
						menu_ui[1] = ui_manager[ UI_SYS ].CreateUIElement( pos, 7500, UIElementType.MEDIUM_MENU_ITEM, rate_the_game_time == 1800 ? "NOT YET" : "NO THANKS" );
						menu_rect[1] = RectButtonSmall( pos );

						menu_selection = -1;
					}
					else
					{
						
						
						sub_state = 1;
						
						pos = SCREEN_CENTER;
						pos.y -= 70;
						// Slots are 0 PLAY, 4 SURVIVAL, 1 UNLOCKS, 2 ACHIEVEMENTS, 3 OPTIONS, 5
						// the rainbow icon, 6 a rectangle placed off-screen, 7 MORE GAMES and 8
						// MUSIC.
						menu_ui[0] = ui_manager[ UI_SYS ].CreateUIElement( pos, 7500, UIElementType.MEDIUM_MENU_ITEM, "PLAY" );
						menu_rect[0] = RectButtonLarge( pos );
						pos.y += 100;
						menu_ui[4] = ui_manager[ UI_SYS ].CreateUIElement( pos, 7500, UIElementType.MEDIUM_MENU_ITEM, "SURVIVAL" );
						menu_rect[4] = RectButtonSmall( pos );
						pos.y += 100;
						menu_ui[1] = ui_manager[ UI_SYS ].CreateUIElement( pos, 7500, UIElementType.MENU_ITEM, "UNLOCKS" );
						menu_rect[1] = RectButtonSmall( pos );
						pos.y += MENU_SPACING_SMALL;
						menu_ui[2] = ui_manager[ UI_SYS ].CreateUIElement( pos, 7500, UIElementType.MENU_ITEM, "ACHIEVEMENTS" );
						menu_rect[2] = RectButtonSmall( pos );
						pos.y += MENU_SPACING_SMALL;
						menu_ui[3] = ui_manager[ UI_SYS ].CreateUIElement( pos, 7500, UIElementType.MENU_ITEM, "OPTIONS" );
						menu_rect[3] = RectButtonSmall( pos );
						
						
						// Hidden Unlocks
						pos = SCREEN_CENTER + Vector2.up * 300 + Vector2.right * 450;
						menu_ui[5] = ui_manager[ UI_SYS ].CreateUIElement( pos, 7500, UIElementType.RAINBOW );
						ui_manager[ UI_SYS ].ui_element[menu_ui[5]].special2 = 1;
						menu_rect[5] = RectButtonWave( pos );
						
						pos = SCREEN_CENTER + Vector2.up * 2000;
						menu_rect[6] = RectButtonWave( pos );
					
						// This sets an absolute y, placing MORE GAMES and MUSIC on a row near the
						// top, 700 apart.
						pos.y = MENU_SPACING_SMALL;
						pos.x = SCREEN_CENTER.x - 360;
						menu_ui[7] = ui_manager[ UI_SYS ].CreateUIElement( pos, 7500, UIElementType.MENU_ITEM, "MORE GAMES" );
						// special2 becomes 2 when MoreGames.NewGameExists(4) reports a new game,
						// otherwise 0.
						ui_manager[ UI_SYS ].ui_element[menu_ui[7]].special2 = MoreGames.NewGameExists( 4 ) ? 2:0;
						menu_rect[7] = RectButtonSmall( pos );
						pos.x += 700;
						menu_ui[8] = ui_manager[ UI_SYS ].CreateUIElement( pos, 7500, UIElementType.MENU_ITEM, "MUSIC" );
						menu_rect[8] = RectButtonSmall( pos );
						// MUSIC can be hovered only once UNLOCK_MUSIC is complete.
						ui_manager[ UI_SYS ].ui_element[menu_ui[8]].unlocked = unlocks.unlock_complete[UNLOCK_MUSIC];
						
						menu_selection = -1;
						
						player_manager.num_players = 1;
						
						sub_state = 1;
						MoreGames.MaybeShowNews( 2 );
					}

					
					// Runs on every rebuild of the main menu, including after the rate prompt
					// closes.
					PlayMusicTrack( 6 );

					state_timer = 0.0f;
					
					
					
				break;

				case 1:
					if( sub_state == 1 && state_timer > MENU_DELAY )
					{
						UpdateMenuSelection( MAIN_MENU_OPTIONS, UI_SYS );
					
						if( PressedEnter( 6 ) )
						{
							if( menu_selection > -1 )
							{
								audio.PlayCueUI(35);
								HighlightSelection( MAIN_MENU_OPTIONS, UI_SYS, menu_selection );
								
								switch( menu_selection )
								{
									case 0:
										survival_mode = false;
										next_game_state = GameState.GS_MODE_SELECT;
										ui_manager[ UI_SYS ].DestroyAll();
										sub_state = 0;
										state_timer = 0;
									break;
									
									case 1:
										ingame_options = false;					
										next_game_state = GameState.GS_UNLOCKS;
										sub_state = 0;
										state_timer = 0;
										ui_manager[ UI_SYS ].DestroyAll();
									break;
									
									case 2:
										next_game_state = GameState.GS_ACHIEVEMENTS;
										sub_state = 0;
										state_timer = 0;
										ui_manager[ UI_SYS ].DestroyAll();
									break;
									
									case 3:
										ingame_options = false;
										next_game_state = GameState.GS_OPTIONS;
										sub_state = 0;
										state_timer = 0;
										ui_manager[ UI_SYS ].DestroyAll();
									break;
									
									case 4:
									{
										next_game_state = GameState.GS_SURVIVAL_SELECT;
										sub_state = 0;
										state_timer = 0;
										ui_manager[ UI_SYS ].DestroyAll();
										break;
									}
									case 8:
										next_game_state = GameState.GS_MUSIC_PLAYER;
										sub_state = 0;
										state_timer = 0;
										ui_manager[ UI_SYS ].DestroyAll();
									break;
									
									case 5:
										// The rainbow icon flips all three rainbow flags together,
										// but only once at least 7 achievements are earned;
										// otherwise pressing it does nothing.
										if( achievements.GetAchievementCount() >= 7 )
										{
											rainbow_super = !rainbow_super;
											rainbow_explode = !rainbow_explode;
											rainbow_shots = !rainbow_shots;
									
											audio.PlayCueUI(22);
										}
									break;
									
									case 6:
										// The off-screen slot 6 starts the quit sequence in
										// sub_state 2 instead of changing game state.
										sub_state = 2;

										state_timer = 0;
										ui_manager[ UI_SYS ].DestroyAll();
									break;

									case 7:
										next_game_state = GameState.GS_MORE_GAMES;
										sub_state = 0;
										state_timer = 0;
										ui_manager[ UI_SYS ].DestroyAll();
									break;
								}
							}
						}				
					}

					break;
				case 2:
					// state_timer runs from 0 to 1 here, sweeping the music filter up and the
					// volume down before the application quits.
					audio.AdjustMusicFilter( state_timer, hyper_mode );
					audio.AdjustMusicVolume( ( 1.0f - state_timer ) );

					
					if( state_timer > 1 ) 	{ 
												Application.Quit(); 
											}
					break;
				case 3:
					if( state_timer > MENU_DELAY )
					{
						UpdateMenuSelection( CONFIRM_OPTIONS, UI_SYS );
					
						if( PressedEnter( 1 ) )
						{
							if( menu_selection > -1 )
							{
								audio.PlayCueUI(35);
								HighlightSelection( CONFIRM_OPTIONS, UI_SYS, menu_selection );
								switch( menu_selection )
								{
									case 0:
										rate_the_game_done = true;
										
										// Accepting marks the prompt done before calling
										// MoreGames.OpenThisGame. SaveStats keeps that flag, and
										// sub_state 0 then builds the normal menu because the
										// prompt condition no longer holds.
										MoreGames.OpenThisGame();
											
										SaveStats();
										ui_manager[ UI_SYS ].DestroyAll();
										menu_selection = -1;
										sub_state = 0;
										state_timer = 0;
									break;
									
									case 1:
										// The first decline pushes the threshold to 5400 so the
										// prompt returns later. A decline when it is already 5400
										// ends the prompt for good.
										if( rate_the_game_time == 5400 )
										{
											rate_the_game_done = true;
										}
										else
											rate_the_game_time = 5400;
									
										SaveStats();
										ui_manager[ UI_SYS ].DestroyAll();
										menu_selection = -1;
										sub_state = 0;
										state_timer = 0;
										

									break;									
								}
							}
						}				
					}
				break;
			}
			
			MenuUpdate();
		}
		
		//--------------------------------------------------------------------------------------//
		
		public void UpdateMenuSelectionScroll( int SCROLLS, int COUNT, int UI_LAYER, float scroll )
		{
			int new_menu_selection = -1;
			// Scrolled buttons keep their rectangles at unscrolled layout positions, so the mouse
			// is shifted back by the scroll instead. On page two (scroll = -MS_PAGE_WIDTH) the
			// mouse moves a full page right, onto the dark-page rectangles.
			Vector2 scroll_mouse = mouse_position - ( Vector2.right * scroll );
			
			for( int m = 0; m < COUNT; m++ )
			{
				if( m < SCROLLS )
				{
					// A slot counts only if it is unlocked. When rectangles overlap, the highest
					// matching slot wins, and no match leaves -1.
					if( menu_rect[m].Contains( scroll_mouse ) && ui_manager[ UI_LAYER ].ui_element[menu_ui[m]].unlocked ) { new_menu_selection = m; }
				}
				else
				{
					if( menu_rect[m].Contains( mouse_position ) && ui_manager[ UI_LAYER ].ui_element[menu_ui[m]].unlocked ) { new_menu_selection = m; }
				}
			}
			
			if( menu_selection != new_menu_selection )
			{
				menu_selection = new_menu_selection;
			}
		}
		
		//--------------------------------------------------------------------------------------//
		
		public void UpdateMenuSelection( int COUNT, int UI_LAYER )
		{
			// Same hit test as the scrolled version with no offset. Every slot below COUNT needs a
			// valid menu_ui entry.
			int new_menu_selection = -1;
			
			for( int m = 0; m < COUNT; m++ )
			{
				if( menu_rect[m].Contains( mouse_position ) && ui_manager[ UI_LAYER ].ui_element[menu_ui[m]].unlocked ) { new_menu_selection = m; }
			}
			
			if( menu_selection != new_menu_selection )
			{
				menu_selection = new_menu_selection;
			}
		}
		
		//--------------------------------------------------------------------------------------//
		
		public void HighlightSelection( int COUNT, int UI_LAYER, int selection )
		{
			// Does nothing for -1. Otherwise it clears flash on the first COUNT slots and lights
			// only the chosen one, skipping slots whose menu_ui is -1.
			if( selection > -1 )
			{
				for( int m = 0; m < COUNT; m++ ) { if( menu_ui[m] > -1 ) { ui_manager[ UI_LAYER ].ui_element[menu_ui[m]].flash = false; } }
				
				if( menu_ui[selection] > -1 ) { ui_manager[ UI_LAYER ].ui_element[menu_ui[selection]].flash = true; }
			}
		}
		
		//--------------------------------------------------------------------------------------//
		
		public void UpdatePauseSelection( int COUNT, int UI_LAYER )
		{
			// Same hit test as UpdateMenuSelection, but the result goes to pause_selection.
			int new_pause_selection = -1;
			
			for( int m = 0; m < COUNT; m++ )
			{
				if( menu_rect[m].Contains( mouse_position ) && ui_manager[ UI_LAYER ].ui_element[menu_ui[m]].unlocked ) { new_pause_selection = m; }
			}
			
			if( pause_selection != new_pause_selection )
			{
				pause_selection = new_pause_selection;
			}
		}
		
		//--------------------------------------------------------------------------------------//
		//--------------------------------------------------------------------------------------//
		//--------------------------------------------------------------------------------------//
		
		public void MenuUpdate()
		{
			// Ticks the camera, then the back, system and fore UI layers in that order, then the
			// background.
			camera.Update();
			
			ui_manager[ UI_BACK ].Update(true);
			ui_manager[ UI_SYS ].Update(true);
			ui_manager[ UI_FORE ].Update(true);
			BackgroundUpdate();
			
			// Resets the music filter unless options were opened from in-game. The hyper flag is
			// passed only on the ending screen in dark mode.
			if( !ingame_options ) audio.AdjustMusicFilter(0, (game_state == GameState.GS_ENDING && hyper_mode) );
		}
		
		//--------------------------------------------------------------------------------------//
		//--------------------------------------------------------------------------------------//
		//--------------------------------------------------------------------------------------//
		
		
		
		public void GameplayEnd( bool reset_score )
		{
			// Clears player 0 with FakeWarp and removes projectiles and items, leaving enemies in
			// place; the score is reset only on request.
			player_manager.player[0].FakeWarp();
			
			projectile_manager.DestroyAll();
			item_manager.DestroyAll();
			
			if( reset_score ) { ResetScore(); }
		}
		
		public void ResetGameplay()
		{
			// Full teardown: players, enemies, projectiles, items and particles are destroyed and
			// the spawn manager is reset before the score is cleared.
			player_manager.DestroyAll();
			enemy_manager.DestroyAll();
			projectile_manager.DestroyAll();
			item_manager.DestroyAll();

			spawn_manager.Reset();
			particle_manager.DestroyAll();
			
			ResetScore();
		}
		
		public void ResetScore()
		{
			// Clears the running scores together with the per-run achievement counters and
			// temp_upgrade_value.
			score_total = 0;
			score_chapter = 0;
			saved_score = 0;
			ach_nohit_waves = 0;
			ach_no_antishield_count = 0;
			temp_upgrade_value = 0;
		}
	}
}
