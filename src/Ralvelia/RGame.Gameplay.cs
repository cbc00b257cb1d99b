/*
 * Runs the in-game part of RGame as a per-frame state machine keyed on sub_state, covering run
 * start, wave setup, live play with tutorial prompts, end-of-wave scoring, chapter completion and
 * death. GameplayUpdate is called once per frame. While not paused it advances state_timer, runs
 * the current sub-state, then updates the player, enemy, projectile, item, spawn, row, UI and
 * particle managers. While paused it services only the tutorial screen, the upgrade shop or the
 * pause menu. Sub-states go 0/1 → 8 → 2 → 3, then to 4 on a cleared wave or 5 on death; 4 returns
 * to 2 or ends a chapter in 9 or 6, and 5 leads to 7.
 */
using UnityEngine;


namespace Ralvelia
{
public partial class RGame
{
	/// <summary>
	/// Clears all three UI layers and sets every cached element index to -1, the same value
	/// CreateUIElement results are checked against (index &gt; -1), so nothing later treats a stale
	/// index as a live element.
	/// </summary>
	public void ResetUI()
	{
		ui_manager[(int)U_UI.LAYER_OVERLAY].DestroyAll();
		ui_manager[(int)U_UI.LAYER_HUD].DestroyAll();
		ui_manager[(int)U_UI.LAYER_ARENA].DestroyAll();

		ui_score = -1;
		ui_wave = -1;
		ui_wave_popup = -1;
		ui_time_bonus = -1;
		ui_hit_bonus = -1;
		ui_bonus_gems = -1;			
	}
	
	public void GameplayUpdate()
	{
		// A local that is reset every frame, so the upward offset applied in case 2 only affects
		// popups created in that same frame; popups made in case 3 on later frames sit at
		// SCREEN_CENTER.
		Vector2 screen_center = SCREEN_CENTER;
		if(paused == false)
		{
			// state_timer only advances while unpaused, so the timed steps in cases 4, 5, 6 and 9
			// freeze during tutorials, the shop and the pause menu.
			state_timer += FRAMETIME_ACTUAL;
			
			switch(sub_state)
			{ 
				// Cases 0 and 1 share the run-start code and both leave for case 8 within the same
				// frame.
				case 0:	
				case 1:
					if(Debug.isDebugBuild) Debug.Log("GAMEPLAY: Game Starting");

					player_manager.CreatePlayers(ARENA_CENTER);
					
					// start_wave records the wave as it is before the block rounding below
					// (survival overwrites both values).
					start_wave = wave_num;
	
					// saved_score is snapshotted at each wave start in case 2 and after a chapter
					// is completed, so a restarted run resumes from that score unless ResetScore
					// is called below.
					score_total = saved_score;
					// -1 marks no death yet; case 5 stores the row accelerator here when the
					// player dies.
					dead_acc = -1;
					
					if(!next_chapter)
						ResetScore();
					else
					{
						// Coming from case 9 of the previous chapter, the meter stored there is
						// restored and only the per-chapter score starts again from zero.
						player_manager.RestoreMeter();
						next_chapter = false;
						score_chapter = 0;
					}
					// check for tutorial
					if(wave_num < 11 && stats[0].high_wave < 11 && stats[0].high_wave_hyper < 11 && !survival_mode)
					{
						// Tutorial progress counters are cleared only for early runs by players
						// whose best normal and hyper waves are both below 11, outside survival.
						double_tap_count = 0;
						swipe_count = 0;
						used_warp = false;
						tutorial_superfire = false;
						used_warp2 = 0;
						used_super = 0;
						
						wave7_hint = false;
						
						tutorial_force = true;
					}
					else if(wave_num >= 11 || hyper_mode || survival_mode)
					{
						// Marks the super tutorial as already seen, so the wave 13 prompt in case
						// 3 is skipped for later starts, hyper and survival.
						used_super = 1;
					}
					
					time_bomb = 0.0f;
					
					state_timer = 0;
					spawn_manager.ResetUFO(true);
					
					if(survival_mode)
					{
						// Survival starts on a fixed block per survival number, e.g.
						// survival_mode_num 2 gives wave 181, and its difficulty cycle begins at 0
						// (normal, difficulty 0).
						start_wave = wave_num = 161 + 10 * survival_mode_num;
						survival_cycle = 0;
						UpdateSurvivalCycle();
					}
					
					if(hyper_mode == false)
					{
						// Normal mode rounds a start wave down to the first wave of its five-wave
						// block: wave 9 gives ((9-1)/5)*5+1 = 6, while 6 already satisfies 6%5 ==
						// 1 and stays.
						if(wave_num% 5 != 1)
						{
							wave_num = ((wave_num - 1)/5) * 5 + 1;
						}
					}
					else
					{
						if(wave_num % 10 != 1)
						{
							// Hyper mode uses ten-wave blocks: wave 17 gives ((17-1)/10)*10+1 =
							// 11.
							wave_num = ((wave_num - 1)/10) * 10 + 1;
						}					
					}
					
					if(StoryWave())
						ach_no_antishield = true;
					
					// super starter?
					if(super_starter && victory_points >= SEGMENT_START_COST)
					{
						// Spends victory points to start with two full segments;
						// tutorial_superfire is set so the superfire prompt in case 3 does not
						// fire for segments the player bought.
						victory_points -= SEGMENT_START_COST;
						player_manager.player[0].segments_full = 2;
						
						tutorial_superfire = true;
						
						overlay_victory_pulse = 1.0f;
						
						used_super = 1; // I want the tutorial to pop up later
						tutorial_force = false;
					}
					// Cleared whether or not the player could afford the cost, so the starter
					// applies to one start attempt only.
					super_starter = false;
					
					sub_state = 8;
					PlayGameplayMusic();
				break;
				
				case 8:
					if(survival_mode == false)
					{
						// Without a usable shop (screen still locked, auto-upgrade on, or tutorial
						// forced) the ship is filled automatically and health segments
						// recalculated from the new upgrades.
						if(upgrade_screen_unlocked == false || auto_upgrade == true || tutorial_force == true)
						{
							UpgradeFill(player_manager.player[0]);
							player_manager.SetHealth(); // update health segments
							
							if(upgrade_screen_unlocked == false)
							{
								tutorial_force = true;
							}
						}
						else
						{
							// The shop opens here only when re_upgrade is already true; it is set
							// true further down for every later entry into this state.
							if(re_upgrade == true)
							{
								if(UpgradeWave(wave_num) == true)	
								{
									{
									pause_state = 0;
									pause_shop = true;
									paused = true; 								
									}
								}
							}
						}	
						
						if(tutorial_force)
						{
							// Tutorial type 0 is shown with the game paused, and
							// tutorial_superfire is cleared so the superfire prompt can appear
							// once segments fill.
							int t_index = ui_manager[(int)U_UI.LAYER_OVERLAY].CreateUIElement(SCREEN_CENTER, 9000, UIElementType.TUTORIAL);
							ui_manager[(int)U_UI.LAYER_OVERLAY].ui_element[t_index].special2 = 0;
							tutorial_screen_type = 0;
							paused = true;
							tutorial_screen = true;
							tutorial_superfire = false;
							pause_timer = 0.0f;
						}
						
						re_upgrade = true;
						
						// The arena layer is rebuilt with just its background element in both
						// branches before the first wave spawns.
						ui_manager[(int)U_UI.LAYER_ARENA].DestroyAll();
						ui_manager[(int)U_UI.LAYER_ARENA].CreateUIElement(ARENA_CENTER, 1000, UIElementType.BACKGROUND_UI);
					}
					else
					{
						// Survival skips the shop and tutorial and loads upgrades from
						// LoadPlayerUpgrades instead.
						LoadPlayerUpgrades();
						
						ui_manager[(int)U_UI.LAYER_ARENA].DestroyAll();
						ui_manager[(int)U_UI.LAYER_ARENA].CreateUIElement(ARENA_CENTER, 1000, UIElementType.BACKGROUND_UI);
					}
					
					sub_state = 2;	
				break;
				
				case 2:							
					if(Debug.isDebugBuild) Debug.Log("GAMEPLAY: Wave Spawning");

					wave_timer = 0.0f;
					hit_count = 0;
					// Snapshot of the score at the start of this wave, read back at the next run
					// start.
					saved_score = score_total;
					
					spawn_manager.SpawnNextWave(wave_num);
					
					// Set before the popups below; the wave begins running in case 3 on the next
					// frame.
					sub_state = 3;	
					
					if(UpgradeWave(wave_num) == true)	
					{
						// Players are respawned on upgrade waves, after the shop or auto-fill has
						// changed their ship.
						player_manager.RespawnPlayers(ARENA_CENTER);
					}
					{
						// Removes the previous wave's results popups, which case 4 leaves up when
						// it returns here.
						ui_manager[(int)U_UI.LAYER_HUD].DestroyType(UIElementType.ROUND_BONUS);
						ui_manager[(int)U_UI.LAYER_HUD].DestroyType(UIElementType.BIG_POPUP);
					}

					screen_center = SCREEN_CENTER + Vector2.up * 100.0f;
					if(BonusWave() == true)
					{
						int index = ui_manager[(int)U_UI.LAYER_HUD].CreateUIElement(screen_center, 4000, UIElementType.MEDIUM_POPUP, "BONUS WAVE!");
					
						if(index > -1)
						{
							ui_manager[(int)U_UI.LAYER_HUD].ui_element[index].death_timer = 2.0f;
							ui_manager[(int)U_UI.LAYER_HUD].ui_element[index].flash = true;

						}
					}
					else if(FinalWave() == true)
					{
						int index = ui_manager[(int)U_UI.LAYER_HUD].CreateUIElement(screen_center, 4000, UIElementType.MEDIUM_POPUP, "FINAL WAVE!");
					
						if(index > -1)
						{
							ui_manager[(int)U_UI.LAYER_HUD].ui_element[index].display_string2 = GetWorldName(wave_num);
							ui_manager[(int)U_UI.LAYER_HUD].ui_element[index].death_timer = 2.0f;
							ui_manager[(int)U_UI.LAYER_HUD].ui_element[index].flash = true;
						}
					}
					
					if(survival_mode == false)
					{
						// Called on every non-survival wave start for the unlocks tied to reaching
						// waves.
						UnlockWaveStart(); // for the 'darkness' unlocks
					}

				break;	
				
				case 3:	
					// wave_timer restarts at zero in case 2 and drives both the speed bonus and
					// the wave 7 hint delay.
					wave_timer += FRAMETIME_ACTUAL;
					play_time += FRAMETIME_ACTUAL;
					
					if(wave_num < 3)
					{
						if(touch.double_tap)
							double_tap_count++;
						
						// swipe_vert_frames counts consecutive swiping frames, so swipe_count
						// rises only on the first frame of each swipe rather than on every frame
						// it lasts.
						if(touch.swipe_vert)
							swipe_vert_frames++;
						else
							swipe_vert_frames = 0;
						
						if(swipe_vert_frames == 1)
							swipe_count++;
						
						if(used_warp == false)
						{ 
							// The warp tutorial opens after a second double tap or a second
							// separate swipe in waves 1 and 2, and only once per run since
							// used_warp stays set.
							if(double_tap_count > 1 || swipe_count > 1)
							{
								used_warp = true;
								int t_index = ui_manager[(int)U_UI.LAYER_OVERLAY].CreateUIElement(SCREEN_CENTER, 9000, UIElementType.TUTORIAL);
								ui_manager[(int)U_UI.LAYER_OVERLAY].ui_element[t_index].special2 = 3;
								tutorial_screen_type = 3;
								paused = true;
								tutorial_screen = true;
								pause_timer = 0.0f;
							}
						}
					}
					else if(wave_num == 3) // slight hint that you've not collected gems
					{ 
						// If no warp tutorial was triggered in waves 1 and 2, wave 3 shows a
						// five-second reminder popup instead, once.
						if(used_warp == false)
						{ 
							used_warp = true;
							int index = ui_manager[(int)U_UI.LAYER_HUD].CreateUIElement(screen_center, 4000, UIElementType.MEDIUM_POPUP, "WARP TO COLLECT GEMS");
							
							if(index > -1)
							{
								ui_manager[(int)U_UI.LAYER_HUD].ui_element[index].death_timer = 5.0f;
								ui_manager[(int)U_UI.LAYER_HUD].ui_element[index].flash = true;
								ui_manager[(int)U_UI.LAYER_HUD].ui_element[index].display_string2 = "REMINDER";
							}
						} 
					}			
					else if(wave_num == 4)
					{
						// Setting used_warp2 to 3 makes this prompt show once on wave 4.
						if(used_warp2 < 3)
						{
							used_warp2 = 3;
							int t_index = ui_manager[(int)U_UI.LAYER_OVERLAY].CreateUIElement(SCREEN_CENTER, 9000, UIElementType.TUTORIAL);
							ui_manager[(int)U_UI.LAYER_OVERLAY].ui_element[t_index].special2 = 3; // re-use the warp2 later - who cares
							tutorial_screen_type = 3;
							paused = true;
							tutorial_screen = true;
							pause_timer = 0.0f;
						}					
					}
					else if(wave_num == 7)
					{
						// After 20 seconds of wave 7, for players who have never passed wave 7,
						// alive shielded (super) enemies are counted; wave7_hint is set either way
						// so the scan runs only once.
						if(wave_timer > 20.0f && wave7_hint == false && stats[0].high_wave < 8)
						{
							int shields = 0;
							for(int i = 0; i < EnemyManager.MAX_ENEMIES; i++)
							{
								if(enemy_manager.enemy[i].alive == true && enemy_manager.enemy[i].super == true)
								{
									shields++;
								}
							}
							if(shields > 0)
							{
								wave7_hint = true;
								int index = ui_manager[(int)U_UI.LAYER_HUD].CreateUIElement(screen_center, 4000, UIElementType.MEDIUM_POPUP, "DESTROY THE GENERATOR");
							
								if(index > -1)
								{
									ui_manager[(int)U_UI.LAYER_HUD].ui_element[index].death_timer = 5.0f;
									ui_manager[(int)U_UI.LAYER_HUD].ui_element[index].flash = true;
									ui_manager[(int)U_UI.LAYER_HUD].ui_element[index].display_string2 = "SHIELDED ENEMIES";
								}
							}
							else
							{
								wave7_hint = true;
							}
						}
					}
					else if(wave_num == 13)
					{
						// Shows the super tutorial on wave 13 unless used_super was already set at
						// run start or by the super starter.
						if(used_super < 1)
						{
							int t_index = ui_manager[(int)U_UI.LAYER_OVERLAY].CreateUIElement(SCREEN_CENTER, 9000, UIElementType.TUTORIAL);
							ui_manager[(int)U_UI.LAYER_OVERLAY].ui_element[t_index].special2 = 4;
							tutorial_screen_type = 4;
							paused = true;
							tutorial_screen = true;
							pause_timer = 0.0f;
							used_super = 1;
						}					
					}
					
					if(tutorial_superfire == false)
					{
						// The superfire prompt fires the first frame any segment is full while
						// tutorial_superfire is still false.
						if(player_manager.player[0].segments_full > 0)
						{
							int t_index = ui_manager[(int)U_UI.LAYER_OVERLAY].CreateUIElement(SCREEN_CENTER, 9000, UIElementType.TUTORIAL);
							ui_manager[(int)U_UI.LAYER_OVERLAY].ui_element[t_index].special2 = 1;
							tutorial_screen_type = 1;
							paused = true;
							tutorial_screen = true;
							tutorial_superfire = true;
							pause_timer = 0.0f;
						}
						
					}

					// Wave clear needs both the spawner to be finished and no enemies left; the
					// results phase in case 4 then runs for two seconds of state_timer.
					if(done_spawning == true && enemy_manager.num_enemies == 0)
					{
						audio.PlayCue(0, SCREEN_CENTER);
					
						state_timer = 0;
						sub_state = 4;
						
						if(hyper_mode)
							state_timer = 0.25f;
						
						// gain victory points
						int vp_base = 10;
						string popup = "WAVE COMPLETE";
						
						if(BonusWave(wave_num))
						{
							vp_base = 15;
							popup = "BONUS WAVE COMPLETE";
						}
						else if(FinalWave(wave_num))
						{
							vp_base = 25;
							popup = "CHAPTER COMPLETE";
						}
						
						// A perfect wave only counts when unlock_complete[UNLOCK_PERFECTION] is set. Then it adds
						// 5 VP and changes the popup wording.
						if(unlocks.unlock_complete[UNLOCK_PERFECTION] == true && hit_count == 0)
						{
							vp_base += 5;
							popup = "PERFECT " + popup;
						}
							
						// VP are vp_base times the score multiplier, plus vp_base once more in
						// survival; e.g. a perfect bonus wave with multiplier 2 in survival gives
						// (15+5)*2 + 20 = 60.
						NewVP(popup, vp_base * ScoreMultiplier() + (survival_mode == true? vp_base : 0));
						
						achievements.AchieveAdd(ACHIEVE_WAVES_COMPLETE_ONE_K);
						
						// ach_no_antishield counts consecutive qualifying waves for the
						// achievement; it is set true again after each wave and on story waves at
						// run start.
						if(ach_no_antishield == true)
						{
							ach_no_antishield_count++;
							achievements.AchieveMax(ACHIEVE_WAVES_COMPLETE_10_NO_WARP, ach_no_antishield_count);
						}
						else
							ach_no_antishield_count = 0;
						
						ach_no_antishield = true;
						
						ach_consecutive_waves++;
						achievements.AchieveMax(ACHIEVE_WAVES_1_LIFE, ach_consecutive_waves);

						screen_center = SCREEN_CENTER; 
						
						// Each whole second under 30 is worth 250 times the multiplier: clearing
						// in 12.4 s gives (int)17.6 = 17, so 4250 at multiplier 1; clearing after
						// 30 s gives nothing.
						time_bonus = Mathf.Max(0,(int)(30.0f - wave_timer)) * 250 * ScoreMultiplier();
						
						if(survival_mode)
							time_bonus *= 5; // need to level the playing field with other modes

						ui_time_bonus = ui_manager[(int)U_UI.LAYER_HUD].CreateUIElement(screen_center + Vector2.up*140.0f, 7500, UIElementType.ROUND_BONUS);

						if(ui_time_bonus > -1)
						{
							ui_manager[(int)U_UI.LAYER_HUD].ui_element[ui_time_bonus].display_string = "SPEED BONUS";
							ui_manager[(int)U_UI.LAYER_HUD].ui_element[ui_time_bonus].display_string2 = ConvertToScore(time_bonus);
						}

						// hit bonus
						hit_bonus = 0;
						if(hit_count == 0)
						{
							// A wave with no hits adds 2500 times the multiplier and extends the
							// no-damage streak; any hit resets the streak.
							hit_bonus = 2500 * ScoreMultiplier();
							ach_nohit_waves++;	
							achievements.AchieveMax(ACHIEVE_WAVES_COMPLETE_20_NO_DAMAGE, ach_nohit_waves);
						}
						else
						{
							hit_bonus = 0 * ScoreMultiplier();
							ach_nohit_waves = 0;
						}
						
						// total score bonuses for this wave
						score_bonus = hit_bonus + time_bonus;

						ui_hit_bonus = ui_manager[(int)U_UI.LAYER_HUD].CreateUIElement(screen_center + Vector2.up*200.0f, 7500, UIElementType.ROUND_BONUS);
						
						if(ui_hit_bonus > -1)
						{
							ui_manager[(int)U_UI.LAYER_HUD].ui_element[ui_hit_bonus].display_string = "PERFECT BONUS";
							ui_manager[(int)U_UI.LAYER_HUD].ui_element[ui_hit_bonus].display_string2 = ConvertToScore(hit_bonus);
						}
							

						// wave or zone
						if(survival_mode)
						{
							ui_wave_popup = ui_manager[(int)U_UI.LAYER_HUD].CreateUIElement(screen_center, 7500, UIElementType.BIG_POPUP);
								
							if(ui_wave_popup > -1)
							{
								// Survival labels the next wave with its converted number plus one
								// and the survival number, counted from 1.
								ui_manager[(int)U_UI.LAYER_HUD].ui_element[ui_wave_popup].display_string = "WAVE " + (GetWaveNumConverted(wave_num) + 1);
								ui_manager[(int)U_UI.LAYER_HUD].ui_element[ui_wave_popup].display_string3 = "SURVIVAL " + (survival_mode_num + 1);
							}
						}
						else
						{
							if(FinalWave())
							{
								ui_wave_popup = ui_manager[(int)U_UI.LAYER_HUD].CreateUIElement(screen_center, 7500, UIElementType.BIG_POPUP);
								
								if(ui_wave_popup > -1)
								{
									ui_manager[(int)U_UI.LAYER_HUD].ui_element[ui_wave_popup].display_string = GetWorldName(wave_num);
									ui_manager[(int)U_UI.LAYER_HUD].ui_element[ui_wave_popup].display_string2 = "COMPLETE";
								}
							}
							else
							{
								ui_wave_popup = ui_manager[(int)U_UI.LAYER_HUD].CreateUIElement(screen_center, 7500, UIElementType.BIG_POPUP);
								
								if(ui_wave_popup > -1)
								{
									// The next-wave popup names wave_num + 1 and tags it when that
									// wave gives an upgrade or a powerup the player does not
									// already hold.
									ui_manager[(int)U_UI.LAYER_HUD].ui_element[ui_wave_popup].display_string = "WAVE " + GetWaveNumName(wave_num + 1);
									ui_manager[(int)U_UI.LAYER_HUD].ui_element[ui_wave_popup].display_string3 = GetWorldName(wave_num);
									
									if(UpgradeWave(wave_num + 1) == true)
										ui_manager[(int)U_UI.LAYER_HUD].ui_element[ui_wave_popup].display_string2 = "UPGRADE!";
									else if(PowerupWave(wave_num + 1) == true && item_manager.CurrentPowerups() == 0)
										ui_manager[(int)U_UI.LAYER_HUD].ui_element[ui_wave_popup].display_string2 = "BONUS POWERUP!";
								}
							}
						}
						
						// Bonus waves drop 20 orbs during results. Normal waves drop 10 only with
						// unlock_complete[UNLOCK_END_OF_WAVE_GEM]. A final wave keeps whatever count it had.
						if(BonusWave() == true)
						{
							orb_drop_count = 20;
						}
						else if(FinalWave() == false)
						{
							orb_drop_count = unlocks.unlock_complete[UNLOCK_END_OF_WAVE_GEM] == true? 10 : 0;
						}
					} 
					
					// Checked after the wave-clear block, so if both happen in one frame sub_state
					// ends at 5 and the death sequence wins.
					if(player_manager.Killed() == true) 
					{ 
						state_timer = 0; 
						sub_state = 5; 
						// Keeps the row accelerator value at the moment of death.
						dead_acc = row_manager.accelerator; 
						
						brightness_overload = 1.0f;
					} 
				break;
				
				case 4:
					// drop some orbs!
					if(orb_drop_count > 0)
					{
						// One orb drops per frame until the count set in case 3 runs out.
						DropOrb();
						orb_drop_count--;
					}
					
					if(state_timer >= 2.0f)
					{
						// After two seconds enemy projectiles are cleared and the stored bonus is
						// added through AddScoreNoBonus, since it already carries the multiplier.
						projectile_manager.DestroyEnemyAll();
						AddScoreNoBonus(score_bonus);
					
						score_bonus = 0;					
					
						wave_num++;

						if(survival_mode == true)
						{
							// Survival replays a ten-wave block: after wave 180 of survival 1,
							// wave_num becomes 181, wraps back to 171, and survival_cycle advances
							// to raise difficulty.
							if(wave_num%10 == 1)
							{
								wave_num -= 10;
								survival_cycle++;
								UpdateSurvivalCycle();
							}
							
							ui_manager[(int)U_UI.LAYER_HUD].DestroyType(UIElementType.ROUND_BONUS);
							ui_manager[(int)U_UI.LAYER_HUD].DestroyType(UIElementType.BIG_POPUP);
							
							sub_state = 2;
							
							// Stores the best converted wave reached for this survival number.
							survival_wave[survival_mode_num] = Mathf.Max(survival_wave[survival_mode_num], GetWaveNumConverted(wave_num));
							
							if(PowerupWave() && item_manager.CurrentPowerups() == 0)
							{
								audio.PlayCue(1, SCREEN_CENTER);
								SpawnRandomPowerup(ARENA_CENTER);
							}
							
							hit_count = 0;
						}
						else if(FinalWave(wave_num-1))
						{
							if(hyper_mode == true)
								achievements.AchieveVariety(ACHIEVE_FINISH_ALL_DARK_WAVES, GetModeNum(wave_num - 1));
							else
								achievements.AchieveVariety(ACHIEVE_FINISH_ALL_NORMAL_WAVES, GetModeNum(wave_num - 1));
								
							// Steps back to the completed final wave, so the world name and
							// chapter score below refer to the finished chapter.
							wave_num--;
							
							border_fade_out = true;
							
							ui_manager[(int)U_UI.LAYER_HUD].DestroyAll();
							ui_manager[(int)U_UI.LAYER_ARENA].DestroyAll();
							
							int index = ui_manager[(int)U_UI.LAYER_HUD].CreateUIElement(SCREEN_CENTER - Vector2.up*140.0f, 7500, UIElementType.CONGRATS, GetWorldName(wave_num));

							if(index > -1)
							{
								ui_manager[(int)U_UI.LAYER_HUD].ui_element[index].alpha = 1.0f;
							}
							
							// Chapter completion pays 50000 through AddScore before the chapter
							// score and score achievements are recorded.
							AddScore(50000); // chapter completion bonus

							ChapterScoreUpdate(GetModeNum(wave_num-1), score_chapter);
							
							achievements.AchieveMax(ACHIEVE_SCORE_5MIL_1_LIFE, score_total);
							
							achievements.AchieveVariety(ACHIEVE_500K_ALL, 0);

							index = ui_manager[(int)U_UI.LAYER_HUD].CreateUIElement(SCREEN_CENTER + Vector2.up*20.0f, 7000, UIElementType.BIG_POPUP, ConvertToScore(score_total));
							ui_manager[(int)U_UI.LAYER_HUD].ui_element[index].display_string3 = "TOTAL SCORE";
							ui_manager[(int)U_UI.LAYER_HUD].ui_element[index].display_string2 = "BEST - " + ConvertToScore(hyper_mode == false? high_score_normal : high_score_dark);
							
							// The displayed bonus is recomputed from ScoreMultiplier, as AddScore
							// applies it, and is not read back from AddScore. Both must agree if the
							// scoring rules change. The long casts stop the product from
							// overflowing an int.
							index = ui_manager[(int)U_UI.LAYER_HUD].CreateUIElement(SCREEN_CENTER + Vector2.up*150.0f, 7000, UIElementType.MEDIUM_POPUP, ConvertToScore((long)50000 * (long)ScoreMultiplier()));
							ui_manager[(int)U_UI.LAYER_HUD].ui_element[index].display_string2 = "COMPLETION BONUS";
							
							index = ui_manager[(int)U_UI.LAYER_HUD].CreateUIElement(SCREEN_CENTER + Vector2.up*240, 7000, UIElementType.MEDIUM_POPUP, ConvertToScore(score_chapter));
							ui_manager[(int)U_UI.LAYER_HUD].ui_element[index].display_string2 = GetWorldName(wave_num) + " SCORE";
							ui_manager[(int)U_UI.LAYER_HUD].ui_element[index].display_string3 = "BEST - " + (hyper_mode == false? ConvertToScore(stats[GetModeNum(wave_num)].high_score) : ConvertToScore(stats[GetModeNum(wave_num)].high_score_hyper));

							// Every chapter except mode 4 goes to case 9 for the next chapter or
							// the menu; mode 4 goes to case 6 and then the ending.
							if(GetModeNum(wave_num - 1) != 4)
							{	
								sub_state = 9; // go straight to credits, no ending
								state_timer = 0;
								GameplayEnd(false);
							}
							else
							{
								brightness_overload = 0.5f;
								// Starting at -1 gives case 6 an extra second, and its music
								// volume formula starts at (5 - (-1)) * 0.2 = 1.2.
								state_timer = -1;
								player_manager.StoreMeter();
								
								sub_state = 6;
								GameplayEnd(false);
							}
							
							saved_score = score_total;
						}
						else
						{
							sub_state = 2;
							
							// Hyper-mode upgrade waves grant U_ADD_HYPER points and open the shop
							// unless auto-upgrade is on; non-upgrade powerup waves spawn a random
							// powerup if none is held.
							if(hyper_mode == true)
							{
								if(UpgradeWave(wave_num) == true)
								{
									if(auto_upgrade == true)
									{
										UpgradeFill(player_manager.player[0]);
										player_manager.SetHealth(); // update health segments - don't allow this in survival
										
										int index = ui_manager[(int)U_UI.LAYER_HUD].CreateUIElement(SCREEN_CENTER, 7000, UIElementType.MEDIUM_POPUP, "AUTO-UPGRADED!");
										ui_manager[(int)U_UI.LAYER_HUD].ui_element[index].display_string3 = "SHIP REPAIRED";
										ui_manager[(int)U_UI.LAYER_HUD].ui_element[index].death_timer = 2.5f;
									}
									else
									{
										player_manager.AddUpgradePoints(U_ADD_HYPER);
									
										pause_state = 0;
										pause_shop = true;
										paused = true; 
									}
								}								
								else if(PowerupWave(wave_num) == true && item_manager.CurrentPowerups() == 0)
								{
									audio.PlayCue(1, SCREEN_CENTER);
									SpawnRandomPowerup(ARENA_CENTER);
								}
							}
							else if(UpgradeWave(wave_num) == true)
							{
								if(auto_upgrade == true)
								{
									UpgradeFill(player_manager.player[0]);
									player_manager.SetHealth(); // update health segments - don't allow this in survival
									
									int index = ui_manager[(int)U_UI.LAYER_HUD].CreateUIElement(SCREEN_CENTER, 7000, UIElementType.MEDIUM_POPUP, "AUTO-UPGRADED!");
									ui_manager[(int)U_UI.LAYER_HUD].ui_element[index].display_string3 = "SHIP REPAIRED";
									ui_manager[(int)U_UI.LAYER_HUD].ui_element[index].death_timer = 2.5f;
								}
								else
								{
									// Normal mode grants U_ADD points and opens the shop on
									// upgrade waves unless auto-upgrade is on; it has no powerup
									// spawn here.
									player_manager.AddUpgradePoints(U_ADD);
									
									pause_state = 0;
									pause_shop = true;
									paused = true; 
								}
							}
							
							
						
							{
								ui_manager[(int)U_UI.LAYER_HUD].DestroyType(UIElementType.ROUND_BONUS);
								ui_manager[(int)U_UI.LAYER_HUD].DestroyType(UIElementType.BIG_POPUP);
								if(UpgradeWave(wave_num) == true)
								{
									// The first upgrade wave after the screen was locked, or while
									// the tutorial is forced, unlocks the shop and shows tutorial
									// type 2 unless auto-upgrade is on; the paused branch then
									// leads from that tutorial into the shop.
									if(upgrade_screen_unlocked == false || tutorial_force == true)
									{
										upgrade_screen_unlocked = true;
									
										if(auto_upgrade == false)
										{
											int t_index = ui_manager[(int)U_UI.LAYER_OVERLAY].CreateUIElement(SCREEN_CENTER, 9000, UIElementType.TUTORIAL);
											ui_manager[(int)U_UI.LAYER_OVERLAY].ui_element[t_index].special2 = 2;
											tutorial_screen_type = 2;
											paused = true;
											pause_timer = 0.0f;
											tutorial_screen = true;
										}
										tutorial_force = false;
									}
								}
							}
						
							// Hits are counted again from zero for the next wave.
							hit_count = 0;
						}
					}
				break;

				case 9:
					// Fades music over five seconds: volume 1.0 at 0 s, 0.5 at 2.5 s, 0 at 5 s.
					audio.AdjustMusicVolume((5.0f - state_timer) * 0.2f);
					
					if(state_timer > 5.0f)
					{
						if(ui_manager[(int)U_UI.LAYER_HUD].TypeExists(UIElementType.SMALL_POPUP) == false)
						{
							ui_manager[(int)U_UI.LAYER_HUD].CreateUIElement(screen_center + Vector2.up*320.0f, 7500, UIElementType.SMALL_POPUP, "TAP TO CONTINUE");
						}
					}
					else
					{
						overlay_victory_pulse = 1.5f;
					}
				
					UpdateMenuSelection(1, 1);
					// Input is ignored for the first second; menu selection 0 only highlights, any
					// other selection continues.
					if(PressedEnter(1, false) == true && state_timer > 1.0f)
					{
						if(menu_selection == 0)
						{
							audio.PlayCueUI(35);
							HighlightSelection(1, 1, menu_selection);
						}
						else
						{
							audio.StopMusic();
							audio.AdjustMusicVolume(1.0f);
							
							ui_manager[(int)U_UI.LAYER_HUD].DestroyAll();
							
							// Modes below 5 continue to the story screen for the next chapter,
							// storing the meter and setting next_chapter for case 0/1 to read; the
							// last mode saves lifetime score and stats and returns to the main
							// menu.
							if(GetModeNum(wave_num) < 5)
							{										
								next_chapter = true;
								next_game_state = GameState.GS_STORY;
								sub_state = 0;
								start_wave = wave_num = GetStartWave(GetModeNum(wave_num) + 1);
								player_manager.StoreMeter();
							}
							else
							{
								AddToLifetimeScore();
								SaveStats();
								ResetGameplay();
								
								next_game_state = GameState.GS_MAIN_MENU;
								sub_state = 0;
							}
						}
					}
				break;
				
				case 6:
					// Same fade as case 9, but with state_timer starting at -1 it lasts six
					// seconds.
					audio.AdjustMusicVolume((5.0f - state_timer) * 0.2f);
					
					if(state_timer > 5.0f && ui_manager[(int)U_UI.LAYER_HUD].TypeExists(UIElementType.SMALL_POPUP) == false)
					{
						ui_manager[(int)U_UI.LAYER_HUD].CreateUIElement(screen_center + Vector2.up*320.0f, 7500, UIElementType.SMALL_POPUP, "TAP TO CONTINUE");
					}
				
					UpdateMenuSelection(1, 1);
					if(PressedEnter(1, false) == true && state_timer > 1.0f)
					{
						if(menu_selection == 0)
						{
							audio.PlayCueUI(35);
							HighlightSelection(1, 1, menu_selection);
						}
						else
						{
							audio.StopMusic();
							audio.AdjustMusicVolume(1.0f);
							
							state_timer = 0;
							pause_state = 0;
							ui_manager[(int)U_UI.LAYER_HUD].DestroyAll();
							paused = false;

							brightness_overload = 0.5f;
							// Moves to the ending with the game unpaused and the HUD layer
							// cleared.
							next_game_state = GameState.GS_ENDING;
							sub_state = 0;
						}
					}

				break;
				
				case 5:
					// explode effect
					float left = ARENA_CENTER.x - ARENA_CENTER.x*state_timer*0.5f;
					float right = ARENA_CENTER.x + ARENA_CENTER.x*state_timer*0.5f;
					
					item_manager.DestroyRange(left, right);
					enemy_manager.DestroyRange(left, right);
					projectile_manager.DestroyRange(left, right);
					
					// Death breaks the consecutive-waves streak.
					ach_consecutive_waves = 0;
					
					if(state_timer >= 2.0f)
					{
						// After two seconds the chapter score, score achievements, lifetime score
						// and stats are saved before the UI is cleared and the death menu takes
						// over in case 7.
						ChapterScoreUpdate(GetModeNum(wave_num), score_chapter);
						achievements.AchieveVariety(ACHIEVE_500K_ALL, 0);
						
						achievements.AchieveMax(ACHIEVE_SCORE_5MIL_1_LIFE, score_total);
						
						AddToLifetimeScore();
						SaveStats();
						
						ui_manager[(int)U_UI.LAYER_HUD].DestroyAll();
						ResetUI();
						
						sub_state = 7;
						pause_state = 0;
						DeathMenu();
					}
				break;
				
				case 7:
					DeathMenu();
				break;			
				
			}
			
			// Sound counts are reset before the managers update, so each frame starts from zero.
			ResetSoundCounts();
			
			// updates
			player_manager.Update();
			// Managers run in a fixed order every unpaused frame; none of them update while
			// paused.
			enemy_manager.Update();
			projectile_manager.Update();
			item_manager.Update();
			spawn_manager.Update();
			row_manager.Update();
	
			ui_manager[(int)U_UI.LAYER_ARENA].Update(true);
			ui_manager[(int)U_UI.LAYER_HUD].Update(true);
			ui_manager[(int)U_UI.LAYER_OVERLAY].Update(true);	
			
			particle_manager.Update();
			
			BackgroundUpdate();
			
			if(rainbow_super)
			{
				// Cycles through 0 to 1 at 0.2 per second, one full cycle every five seconds.
				rainbow_super_cycle = (rainbow_super_cycle + FRAMETIME_ACTUAL*0.2f)%1.0f;
			}
			
			if(Input.GetKeyDown(KeyCode.Tab)) // delete all enemies
			{
				// Clears enemies and their projectiles over the whole arena width on a Tab key
				// press.
				enemy_manager.DestroyRange(ARENA_LEFT, ARENA_RIGHT);
				projectile_manager.DestroyRange(ARENA_LEFT, ARENA_RIGHT);
			}
		}
		else
		{
			if(tutorial_screen == true)
			{
				pause_timer += FRAMETIME_ACTUAL;
				// Input is ignored for half a second after a tutorial appears so a held tap does
				// not dismiss it at once.
				if(pause_timer > 0.5f)
				{
					if(PressedEnter(0, false))
					{
						// Dismissing the upgrade tutorial (type 2) on an upgrade wave keeps the
						// game paused and hands control to the shop; any other tutorial unpauses.
						if(UpgradeWave() == true && tutorial_screen_type == 2)
						{
							pause_timer = 0.0f;
							ui_manager[(int)U_UI.LAYER_OVERLAY].DestroyType(UIElementType.TUTORIAL);
							tutorial_screen = false;
							pause_shop = true;
						}
						else
						{
							paused = false;
							tutorial_screen = false;
							pause_timer = 0.0f;
							ui_manager[(int)U_UI.LAYER_OVERLAY].DestroyType(UIElementType.TUTORIAL);
						}
					}
				}
				
				// UI layers keep updating under a tutorial so the overlay still animates while
				// gameplay is frozen.
				ui_manager[(int)U_UI.LAYER_ARENA].Update(true);
				ui_manager[(int)U_UI.LAYER_HUD].Update(true);
				ui_manager[(int)U_UI.LAYER_OVERLAY].Update(true);					
			}
			else if(pause_shop == true)
			{
				UpgradeShop();
			}
			else
				PauseMenu();
			
			BackgroundUpdate();
		}
		
		// Projectiles and enemies are sorted every frame, paused or not.
		projectile_manager.SortProjectiles();
		enemy_manager.SortEnemies();
	}
	
	/// <summary>
	/// Maps the survival cycle to mode and difficulty: 0 is normal at 0, 1 normal at 1, 2 hyper at
	/// 1, and 3 or more hyper at 2, then refreshes UI colours to match.
	/// </summary>
	public void UpdateSurvivalCycle()
	{
		switch(survival_cycle)
		{
		default:
			hyper_mode = true;
			difficulty = 2;
			break;
			
		case 0:
			hyper_mode = false;
			difficulty = 0;
		break;
			
		case 1:
			hyper_mode = false;
			difficulty = 1;
			break;

		case 2:
			hyper_mode = true;
			difficulty = 1;
			break;			
			
		}
		
		UpdateUIColors();
	}
		
	/// <summary>
	/// Survival numbers 0 to 2 each pick a track, and other survival numbers start none; story
	/// modes 0 to 5 map to their tracks, and any other mode number falls back to the mode 0 track.
	/// </summary>
	public void PlayGameplayMusic()
	{
		if(survival_mode == true)
		{
			switch(survival_mode_num)
			{
			case 0:
				PlayMusicTrack(U_MUSIC.MONOMORA);
				break;
				
			case 1:
				PlayMusicTrack(U_MUSIC.MONOMORA_INTRO);
				break;
				
			case 2:
				PlayMusicTrack(U_MUSIC.BINARY_DEPTHS);
				break;
			}
			
		}
		else
		{
			switch(GetModeNum())
			{
			default:	
			case 0:
				PlayMusicTrack(U_MUSIC.MONOMORA);
				break;
				
			case 1:
				PlayMusicTrack(U_MUSIC.MONOMORA_INTRO);
				break;			
				
			case 2:
				PlayMusicTrack(U_MUSIC.BINARY_DEPTHS);
				break;				
				
			case 3:
				PlayMusicTrack(U_MUSIC.BINARY_EXPLORE);
				break;
			

			case 4:
				PlayMusicTrack(U_MUSIC.BINARY_INTRO);
				break;
				
			case 5:
				PlayMusicTrack(U_MUSIC.FINAL_CHAPTER);
				break;

			}
		}
	}
	
}

}
