/*
 * Runs two pause-time screens as per-frame state machines keyed on pause_state and timed by
 * pause_timer: the upgrade shop, where player 0 places upgrade points on a grid and can buy
 * temporary points or a permanent unlock with victory points, and the pause menu. On entering a
 * page, a state destroys or rebuilds elements in ui_manager[2] and stores their indices in menu_ui
 * and their hit areas in menu_rect; later states read those same slots. TryToUnlock,
 * GetTempUpgradeCost, UpgradeFill and SetUpgradeValue are the shop's helpers. UnlockWaveStart
 * records the best wave reached and announces wave-start unlocks.
 */
using UnityEngine;
using System;

namespace Ralvelia
{
	//The main game class
	public partial class RGame
	{
		public void UpgradeShop()
		{
			// pos is rebuilt from SCREEN_CENTER on every call, so code in later states that reads
			// it starts from the screen centre again, not from the offsets applied in state 0.
			Vector2 pos = SCREEN_CENTER;
			// The time accumulates across frames and is reset to zero at the end of state 0, so
			// state 1 ignores input for the first second after the shop opens.
			pause_timer += RGame.FRAMETIME_ACTUAL;
			
			switch(pause_state)
			{
			case 0:
			{
				// The panel index is kept so later states can set anim_state3 on it.
				this.ui_player_shop = this.ui_manager[2].CreateUIElement(pos, 7500, UIElementType.UPGRADE_PLAYER);
				
				this.upgrade_select = 0;
				// A column of -1 means no grid button is currently held.
				this.upgrade_column = -1;
				this.ResetInput();
				
				// upgrade_rect holds five buttons per upgrade at index u*5+col, where col is the
				// level that button sets. The first half of the upgrades go to the left block and
				// the second half to the right, with the row given by u%5. If there were ten
				// upgrades, upgrades 5..9 would land in rows 0..4 of the right block.
				for(int i = 0; i < MAX_UPGRADES/2; i++)
				{
					this.upgrade_rect[i*5+0] = this.RectButtonUpgrade(new Vector2(this.US_LEFT_COLUMN - this.US_COLUMN_SPACING*4.5f, this.US_ROW_TOP + this.US_ROW_SPACING*(i%5)));
					this.upgrade_rect[i*5+1] = this.RectButtonUpgrade(new Vector2(this.US_LEFT_COLUMN - this.US_COLUMN_SPACING*3f, this.US_ROW_TOP + this.US_ROW_SPACING*(i%5)));
					this.upgrade_rect[i*5+2] = this.RectButtonUpgrade(new Vector2(this.US_LEFT_COLUMN - this.US_COLUMN_SPACING*1f, this.US_ROW_TOP + this.US_ROW_SPACING*(i%5)));
					this.upgrade_rect[i*5+3] = this.RectButtonUpgrade(new Vector2(this.US_LEFT_COLUMN + this.US_COLUMN_SPACING*1f, this.US_ROW_TOP + this.US_ROW_SPACING*(i%5)));
					this.upgrade_rect[i*5+4] = this.RectButtonUpgrade(new Vector2(this.US_LEFT_COLUMN + this.US_COLUMN_SPACING*3f, this.US_ROW_TOP + this.US_ROW_SPACING*(i%5)));
				}
				
				for(int i = MAX_UPGRADES/2; i < MAX_UPGRADES; i++)
				{
					this.upgrade_rect[i*5+0] = this.RectButtonUpgrade(new Vector2(this.US_RIGHT_COLUMN - this.US_COLUMN_SPACING*4.5f, this.US_ROW_TOP + this.US_ROW_SPACING*(i%5)));
					this.upgrade_rect[i*5+1] = this.RectButtonUpgrade(new Vector2(this.US_RIGHT_COLUMN - this.US_COLUMN_SPACING*3f, this.US_ROW_TOP + this.US_ROW_SPACING*(i%5)));
					this.upgrade_rect[i*5+2] = this.RectButtonUpgrade(new Vector2(this.US_RIGHT_COLUMN - this.US_COLUMN_SPACING*1f, this.US_ROW_TOP + this.US_ROW_SPACING*(i%5)));
					this.upgrade_rect[i*5+3] = this.RectButtonUpgrade(new Vector2(this.US_RIGHT_COLUMN + this.US_COLUMN_SPACING*1f, this.US_ROW_TOP + this.US_ROW_SPACING*(i%5)));
					this.upgrade_rect[i*5+4] = this.RectButtonUpgrade(new Vector2(this.US_RIGHT_COLUMN + this.US_COLUMN_SPACING*3f, this.US_ROW_TOP + this.US_ROW_SPACING*(i%5)));
				}
				
				
				// AUTOFILL sits 250 left and 310 below centre, and DONE sits 500 to its right.
				// Both depend on NeedToUpgrade: AUTOFILL is enabled only while it is true, and
				// DONE is flagged special while it is true.
				pos.x -= 250.0f;
				pos.y += 310.0f;
				this.menu_ui[0] = this.ui_manager[2].CreateUIElement(pos, 8000, UIElementType.MENU_ITEM, "AUTOFILL");
				this.menu_rect[0] = this.RectButtonLarge(pos);
				this.ui_manager[2].ui_element[this.menu_ui[0]].unlocked = NeedToUpgrade();
				
				pos.x += 500.0f;
				this.menu_ui[1] = this.ui_manager[2].CreateUIElement(pos, 8000, UIElementType.MENU_ITEM, "DONE");
				this.menu_rect[1] = this.RectButtonLarge(pos);
				this.ui_manager[2].ui_element[this.menu_ui[1]].special = NeedToUpgrade();

				pos.y = SCREEN_CENTER.y - 320.0f;
				pos.x = SCREEN_CENTER.x;
				this.menu_ui[2] = this.ui_manager[2].CreateUIElement(pos, 8000, UIElementType.MENU_ITEM, "GET MORE");
				this.menu_rect[2] = this.RectButtonLarge(pos);
				// GET MORE is disabled only when all three temporary tiers are bought and the
				// permanent unlock is complete, because nothing would be left to buy.
				if (temp_upgrade_value > 2 && this.unlocks.unlock_complete[UNLOCK_UPGRADES_BASE])
				{
					this.ui_manager[2].ui_element[this.menu_ui[2]].unlocked = false;
				}

				this.pause_state = 1;
				this.pause_timer = 0.0f;
			}
			break;
			case 1:
			
			if(pause_timer > 1.0f)
			{
				// The hit test encodes its result in one index. Values 0..MAX_UPGRADES*5-1 are
				// grid cells, and MAX_UPGRADES*5 plus 0, 1 or 2 are AUTOFILL, DONE or GET MORE.
				// The loop does not break, so if rects overlap the last match wins. Menu buttons
				// are checked only when no cell is hit and only if their element is unlocked.
				int was_touching = -1;
				//For each button, make action occur if touched.
				for(int i = 0; i < (MAX_UPGRADES*5); i++)
				{
					if(upgrade_rect[i].Contains(mouse_position))
					{
						was_touching = i;
					}
				}

				if (was_touching < 0)
				{
					for (int i = 0; i < 3; i++)
					{
						if (menu_rect[i].Contains(mouse_position) && this.ui_manager[2].ui_element[this.menu_ui[i]].unlocked)
						{
							was_touching = i + MAX_UPGRADES * 5;
						}
					}
				}

				if(this.Touching() && was_touching > -1)
				{
					//At target upgrade button
					if(was_touching < MAX_UPGRADES*5)
					{
						//Upgrade Select To Column X
						this.upgrade_select = was_touching/5;
						// For example, index 13 selects upgrade 2 and column 3, which means set
						// upgrade 2 to level 3.
						this.upgrade_column = was_touching%5;
						
						//Set new values
						Player this_player = this.player_manager.player[0];
						
						// The value is captured before and after the change, so the sound plays
						// only when the level actually moved and not when adding or removing was
						// refused.
						int old_upgrade_value = this_player.upgrade[this.upgrade_select];
						
						this.SetUpgradeValue(this.upgrade_select, this.upgrade_column);

						int new_upgrade_value = this_player.upgrade[this.upgrade_select];

						if(old_upgrade_value != new_upgrade_value)
						{
							audio.PlayCueUI(GameSounds.GS_UI_UPGRADE_POINT_BUTTON);
						}
					}
					else
					{
						// Menu buttons clear the grid highlight. Their actions also need
						// PressedEnter, while grid cells act on touch alone.
						this.upgrade_column = -1;

						if (this.PressedEnter(-1, false))
						{

							//You may autofill to get upgrade points left to 5.
							if (was_touching == (MAX_UPGRADES * 5)) //Autofill
							{
								audio.PlayCueUI(GameSounds.GS_UI_BUTTON);
								this.ui_manager[2].ui_element[this.ui_player_shop].anim_state3 = 1.0f;
								UpgradeFill(this.player_manager.player[0]);
							}
							else if (was_touching == (MAX_UPGRADES * 5 + 1)) //Done
							{
								// Pressing DONE while NeedToUpgrade holds opens a confirm page in
								// state 3 instead of closing. AUTOFILL and BACK go into menu_ui
								// and menu_rect slots 0 and 1, so their positions match state 3's
								// selection indices 0 and 1. pause_selection is set to -1 so
								// nothing starts selected.
								if (this.NeedToUpgrade())
								{
									this.pause_state = 3;

									this.ui_manager[2].ui_element[this.menu_ui[1]].flash = true;
									this.ui_manager[2].DestroyAll();

									Vector2 v = pos;
									v.y -= RGame.MENU_SPACING_LARGE;
									this.ui_manager[2].CreateUIElement(v, 7500, UIElementType.SMALL_POPUP, "MORE THAN 5 UPGRADE POINTS REMAINING");

									v.y += RGame.MENU_SPACING_LARGE;
									this.menu_ui[0] = this.ui_manager[2].CreateUIElement(v, 7500, UIElementType.MEDIUM_MENU_ITEM, "AUTOFILL");
									this.menu_rect[0] = this.RectButtonLarge(v);
									v.y += RGame.MENU_SPACING_LARGE;
									this.menu_ui[1] = this.ui_manager[2].CreateUIElement(v, 7500, UIElementType.MEDIUM_MENU_ITEM, "BACK");
									this.menu_rect[1] = this.RectButtonLarge(v);
									this.pause_selection = -1;

									audio.PlayCueUI(GameSounds.GS_UI_BUTTON);
									// This break leaves the pause_state switch, so the flag
									// refresh below does not run against menu_ui slots that now
									// point at the confirm page's items.
									break;
								}
								else
								{
									audio.PlayCueUI(GameSounds.GS_UI_BUTTON);
									this.ui_manager[2].ui_element[this.ui_player_shop].anim_state3 = 1.0f;
									this.ui_manager[2].ui_element[this.menu_ui[1]].flash = true;
									// State 2 closes the shop on the next call.
									this.pause_state = 2;
								}
							}
							else if (was_touching == (MAX_UPGRADES * 5 + 2)) //Get More
							{
								this.ui_manager[2].ui_element[this.menu_ui[2]].flash = true;
								this.pause_state = 4;

								audio.PlayCueUI(GameSounds.GS_UI_BUTTON);
							}
						}
					}
					// After any touch, DONE's special flag and AUTOFILL's enabled flag are
					// recomputed, so they track points spent during this frame.
					if(this.NeedToUpgrade() == false)
					{
						this.ui_manager[2].ui_element[this.menu_ui[1]].special = false;
					}
					else
					{
						this.ui_manager[2].ui_element[this.menu_ui[1]].special = true;
					}


					if (this.NeedToUpgrade() == true)
					{
						this.ui_manager[2].ui_element[this.menu_ui[0]].unlocked = true;
					}
					else
					{
						this.ui_manager[2].ui_element[this.menu_ui[0]].unlocked = false;
					}
				}
				else
				{
					this.upgrade_column = -1;
				}
			}
			break;
			case 2:
			// Closing the shop removes the panel and its menu items, clears pause_shop and paused,
			// and returns to state 0 so the next opening rebuilds everything.
			this.ui_manager[2].DestroyType(UIElementType.UPGRADE_PLAYER);
			this.ui_manager[2].DestroyType(UIElementType.MENU_ITEM);
			this.pause_shop = false;
				this.pause_state = 0;
				this.pause_timer = 0.0f;
				this.paused = false;
				this.player_manager.SetHealth();
			break;
			case 3: //Confirm that you haven't put all your money in
			{
				// Selection 0 autofills and closes through state 2. Selection 1 goes back to state
				// 0, which rebuilds the shop with the player's current allocation.
				this.UpdatePauseSelection(2, 2); //Circle through options

				if (this.PressedEnter(1, true))
				{
					this.HighlightSelection(2, 2, this.pause_selection);
					
					switch(pause_selection)
					{
						case 0: //Autofill
							UpgradeFill(this.player_manager.player[0]);
							audio.PlayCueUI(GameSounds.GS_UI_BUTTON);
							this.pause_state = 2;
							this.ui_manager[2].DestroyAll();
						break;
						
						case 1: //Back
							audio.PlayCueUI(GameSounds.GS_UI_BUTTON);
							this.pause_state = 0;
							this.ui_manager[2].DestroyAll();
						break;
					}
				}
			}
			break;
			case 4: //GET MORE SHOP
			{
				// The Get More page is rebuilt each time it is entered, whether from the shop or
				// back from states 6 and 7. It then moves straight to state 5, so it is built once
				// per entry.
				this.ui_manager[2].DestroyAll();

				Vector2 v = pos - Vector2.up * 300.0f;
				// The title's third string starts as U_BASE, and state 5 overwrites it every frame
				// with GetUpgradePoints().
				this.menu_ui[6] = this.ui_manager[2].CreateUIElement(v, 7500, UIElementType.SCREEN_TITLE, "GET MORE UPGRADE POINTS",string.Empty, "CURRENT - " + RGame.U_BASE);
				

				v.y += 90.0f;
				this.ui_subheader = this.ui_manager[2].CreateUIElement(v, 7500, UIElementType.SMALL_POPUP, "TEMPORARY - EXPIRE ON DEATH");
				this.ui_manager[2].ui_element[this.ui_subheader].display_string2 = "0/"+(15)+" TEMPORARY UPGRADE POINTS";

				v.y += 85.0f;
				v.x = SCREEN_CENTER.x - MORE_MENU_OFFSET1;
				// Each tier row has a label on the left and a price button MORE_MENU_OFFSET2 to
				// its right. The price is the cumulative cost from GetTempUpgradeCost(n) of
				// reaching tier n from the current tier.
				this.ui_bonus_up1 = this.ui_manager[2].CreateUIElement(v, 7000, UIElementType.SMALL_POPUP, "+" + (5).ToString() + " TOTAL UPGRADE POINTS");
				this.ui_manager[2].ui_element[this.ui_bonus_up1].special = true;
				v.x += MORE_MENU_OFFSET2;
				this.menu_ui[0] = this.ui_manager[2].CreateUIElement(v, 7500, UIElementType.MENU_ITEM, ConvertToScore(GetTempUpgradeCost(1)));
			    this.ui_manager[2].ui_element[this.menu_ui[0]].special2 = 1;
				this.menu_rect[0] = RectButtonSmall(v);

				v.y += MENU_SPACING_SMALL;
				v.x = SCREEN_CENTER.x - MORE_MENU_OFFSET1;
				this.ui_bonus_up2 = this.ui_manager[2].CreateUIElement(v, 7000, UIElementType.SMALL_POPUP, "+" + (RGame.U_BASE).ToString() + " TOTAL UPGRADE POINTS");
				this.ui_manager[2].ui_element[this.ui_bonus_up2].special = true;
				v.x += MORE_MENU_OFFSET2;
				this.menu_ui[1] = this.ui_manager[2].CreateUIElement(v, 7500, UIElementType.MENU_ITEM, ConvertToScore(GetTempUpgradeCost(2)));
			    this.ui_manager[2].ui_element[this.menu_ui[1]].special2 = 1;
				this.menu_rect[1] = RectButtonSmall(v);

				v.y += MENU_SPACING_SMALL;
				v.x = SCREEN_CENTER.x - MORE_MENU_OFFSET1;
				this.ui_bonus_up3 = this.ui_manager[2].CreateUIElement(v, 7000, UIElementType.SMALL_POPUP, "+" + (15).ToString() + " TOTAL UPGRADE POINTS");
				this.ui_manager[2].ui_element[this.ui_bonus_up3].special = true;
				v.x += MORE_MENU_OFFSET2;
				this.menu_ui[2] = this.ui_manager[2].CreateUIElement(v, 7500, UIElementType.MENU_ITEM, ConvertToScore(GetTempUpgradeCost(3)));
			    this.ui_manager[2].ui_element[this.menu_ui[2]].special2 = 1;
				this.menu_rect[2] = RectButtonSmall(v);

				v.x = SCREEN_CENTER.x;
				v.y += MENU_SPACING_SMALL;
				this.ui_manager[2].CreateUIElement(v, 7500, UIElementType.SMALL_POPUP, "PERMANENT UNLOCK");

				v.y += 60.0f;
				// The permanent unlock is menu_ui[3] and stays enabled only while it is not yet
				// complete.
				this.menu_ui[3] = this.ui_manager[2].CreateUIElement(v, 7000, UIElementType.UNLOCK, unlocks.unlock_name[UNLOCK_UPGRADES_BASE], ConvertToScore(unlocks.unlock_vp[UNLOCK_UPGRADES_BASE]));
				this.ui_manager[2].ui_element[this.menu_ui[3]].unlocked = !unlocks.unlock_complete[UNLOCK_UPGRADES_BASE];
				this.menu_rect[3] = this.RectButtonSmall(v);


				v.y += MENU_SPACING_LARGE;
				v.x = SCREEN_CENTER.x;
				// BACK is selection 4. The title sits in menu_ui[6], outside the selectable range
				// 0..4.
				this.menu_ui[4] = this.ui_manager[2].CreateUIElement(v, 7000, UIElementType.MEDIUM_MENU_ITEM, "BACK");
				this.menu_rect[4] = this.RectButtonLarge(v);
				
				this.pause_selection = -1;
				this.pause_state = 5;
			}
			break;
			case 5:
			{
				overlay_victory_pulse = 1.0f;
				// There are 5 selectable items here: the 3 temporary tiers, the unlock and BACK.
				// The title is stored at menu_ui[6].
				this.UpdatePauseSelection(5, 2); //Circle through options

				// Selection indices 0..4 follow menu_ui slots 0..4. TryToUnlock reads
				// pause_selection, so it must still hold the chosen item when these calls run.
				if (this.PressedEnter(4, true))
				{
					this.HighlightSelection(5, 2, this.pause_selection);

					switch(pause_selection)
					{
						case 0: //Add Up
							this.TryToUnlock(GetTempUpgradeCost(1), "+5 TOTAL UPGRADE POINTS", "TEMPORARY - EXPIRES ON DEATH");
							audio.PlayCueUI(GameSounds.GS_UI_BUTTON);
							break;
						
						case 1: //Add Up
							this.TryToUnlock(GetTempUpgradeCost(2), "+10 TOTAL UPGRADE POINTS", "TEMPORARY - EXPIRES ON DEATH");
							audio.PlayCueUI(GameSounds.GS_UI_BUTTON);
							break;
						
						case 2: //Add Up
							this.TryToUnlock(GetTempUpgradeCost(3), "+15 TOTAL UPGRADE POINTS", "TEMPORARY - EXPIRES ON DEATH");
							audio.PlayCueUI(GameSounds.GS_UI_BUTTON);
							break;

						case 3: //Unlock Up
							// The permanent unlock's cost, name and description all come from the
							// unlocks tables at UNLOCK_UPGRADES_BASE.
							this.TryToUnlock(unlocks.unlock_vp[UNLOCK_UPGRADES_BASE], unlocks.unlock_name[UNLOCK_UPGRADES_BASE], unlocks.unlock_desc[UNLOCK_UPGRADES_BASE]);
							audio.PlayCueUI(GameSounds.GS_UI_BUTTON);
							break;
						
						case 4: //Back
							audio.PlayCueUI(GameSounds.GS_UI_BUTTON);
							this.pause_state = 0;
							this.ui_manager[2].DestroyAll();
							break;
					}
				}

				// Choosing BACK destroys the page and leaves state 5, so the refresh is skipped to
				// avoid writing to destroyed element indices.
				if(this.pause_state == 5) //Didn't destroy page
				{
					// Tier n is disabled and shows ACTIVE once temp_upgrade_value reaches n. For
					// example, with value 2, tiers 1 and 2 read ACTIVE and tier 3 shows
					// GetTempUpgradeCost(3) = 300.
					if (temp_upgrade_value > 0)
					{
						this.ui_manager[2].ui_element[this.menu_ui[0]].unlocked = false;
						this.ui_manager[2].ui_element[this.ui_bonus_up1].unlocked = false;
					}

					if (temp_upgrade_value > 1)
					{
						this.ui_manager[2].ui_element[this.menu_ui[1]].unlocked = false;
						this.ui_manager[2].ui_element[this.ui_bonus_up2].unlocked = false;
					}

					if (temp_upgrade_value > 2)
					{
						this.ui_manager[2].ui_element[this.menu_ui[2]].unlocked = false;
						this.ui_manager[2].ui_element[this.ui_bonus_up3].unlocked = false;
					}

					// Each tier adds 5 points, so with value 2 the subheader shows "10/15".
					this.ui_manager[2].ui_element[this.ui_subheader].display_string2 = ((temp_upgrade_value * 5)) + "/15 TEMPORARY UPGRADE POINTS";

					this.ui_manager[2].ui_element[this.menu_ui[0]].display_string = temp_upgrade_value > 0 ? "ACTIVE" : ConvertToScore(GetTempUpgradeCost(1));
					this.ui_manager[2].ui_element[this.menu_ui[1]].display_string = temp_upgrade_value > 1 ? "ACTIVE" : ConvertToScore(GetTempUpgradeCost(2));
					this.ui_manager[2].ui_element[this.menu_ui[2]].display_string = temp_upgrade_value > 2 ? "ACTIVE" : ConvertToScore(GetTempUpgradeCost(3));
					this.ui_manager[2].ui_element[this.menu_ui[3]].unlocked = !unlocks.unlock_complete[UNLOCK_UPGRADES_BASE];
					this.ui_manager[2].ui_element[this.menu_ui[6]].display_string3 = "CURRENT - " + GetUpgradePoints();
				}
			}
			break;
			case 6: //ConfirmUnlock
			{
				this.UpdatePauseSelection(2, 2); //Circle through options

				if (this.PressedEnter(1, true))
				{
					this.HighlightSelection(2, 2, this.pause_selection);

					switch (pause_selection)
					{
						case 0: //Unlock
						audio.PlayCueUI(GameSounds.GS_UI_SELL_UPGRADE);

						// unlock_selection is the pause_selection saved by TryToUnlock, so 0..2
						// are tiers 1..3 and 3 is the permanent unlock.
						switch(unlock_selection)
						{
							case 0:
							case 1:
							case 2:
								// Only the difference in tiers is granted. Going from tier 1 to
								// tier 3 adds (3-1)*5 = 10 points and charges
								// GetTempUpgradeCost(3) = 200+300 = 500. The cost must be read
								// before temp_upgrade_value is raised on the next line, because
								// afterwards it would be 0.
								this.player_manager.player[0].upgrade_points = this.player_manager.player[0].upgrade_points + ((unlock_selection + 1) - temp_upgrade_value) * 5;
								this.victory_points -= GetTempUpgradeCost(unlock_selection + 1);
								this.temp_upgrade_value = unlock_selection + 1;
							break;
							case 3:
							// The permanent unlock takes its victory-point cost from the unlocks
							// table, marks the unlock complete and calls NewUnlock for it.
							this.victory_points -= unlocks.unlock_vp[UNLOCK_UPGRADES_BASE];
								this.unlocks.unlock_complete[UNLOCK_UPGRADES_BASE] = true;
								unlocks.NewUnlock(UNLOCK_UPGRADES_BASE);
							break;
						}
						
							// Returning to state 4 rebuilds the Get More page so it shows the new
							// tier and balance.
							this.pause_state = 4;
							this.ui_manager[2].DestroyAll();
						break;
						
						case 1: //Back
							audio.PlayCueUI(GameSounds.GS_UI_BUTTON);
							this.pause_state = 4;
							this.ui_manager[2].DestroyAll();
						break;
					}
				}
			}
			break;
			case 7: //Not Enough Victory Points
			{
				// This page has only BACK, which returns to the rebuilt Get More page.
				this.UpdatePauseSelection(1, 2); //Circle through options

				if (this.PressedEnter(0, true))
				{
					this.HighlightSelection(1, 2, this.pause_selection);

					switch (pause_selection)
					{
						case 0: //Back
						audio.PlayCueUI(GameSounds.GS_UI_BUTTON);
						this.pause_state = 4;

						this.ui_manager[2].DestroyAll();
						break;
					}
				}
			}
			break;
			}
			
			//Update the text positions.
            this.ui_manager[0].Update(true);
			// The three UI managers are updated on every call, whatever state ran.
			this.ui_manager[1].Update(true);
			this.ui_manager[2].Update(true);
		}
		
		/// <summary>
		/// Shows a confirm page when vp is at most victory_points; an equal balance counts as
		/// enough. It stores pause_selection in unlock_selection for state 6 and sets state 6.
		/// Otherwise it shows a "not enough" page with only BACK and sets state 7. Both pages
		/// replace all of ui_manager[2] and show the name, cost and description.
		/// </summary>
		public void TryToUnlock(long vp, string name, string desc)
		{
			Vector2 pos;
			if(vp <= this.victory_points)
			{
				this.unlock_selection = this.pause_selection;

				this.ui_manager[2].DestroyAll();
				
				pos = SCREEN_CENTER - Vector2.up * 240.0f;
				this.ui_manager[2].CreateUIElement(pos, 8000, UIElementType.SCREEN_TITLE, name, string.Empty, ConvertToScore(vp) + " VICTORY POINTS");
				pos.y += RGame.MENU_SPACING_LARGE;
				this.ui_manager[2].CreateUIElement(pos, 7000, UIElementType.SMALL_POPUP, desc);
				
				pos.y += RGame.MENU_SPACING_LARGE;
				this.menu_ui[0] = this.ui_manager[2].CreateUIElement(pos, 8000, UIElementType.MEDIUM_MENU_ITEM, "UNLOCK");
				this.menu_rect[0] = this.RectButtonSmall(pos);
				
				pos.y += RGame.MENU_SPACING_LARGE;
				this.menu_ui[1] = this.ui_manager[2].CreateUIElement(pos, 8000, UIElementType.MEDIUM_MENU_ITEM, "CANCEL");
				this.menu_rect[1] = this.RectButtonSmall(pos);
				
				this.pause_state = 6;
			}
			else
			{
				this.ui_manager[2].DestroyAll();
				
				pos = SCREEN_CENTER - Vector2.up * 240.0f;
				this.ui_manager[2].CreateUIElement(pos, 8000, UIElementType.SCREEN_TITLE, name, string.Empty, ConvertToScore(vp) + " VICTORY POINTS");
				pos.y += RGame.MENU_SPACING_LARGE;
				this.ui_manager[2].CreateUIElement(pos, 7000, UIElementType.SMALL_POPUP, desc);
				
				pos.y += 160.0f;
				this.ui_manager[2].CreateUIElement(pos, 7000, UIElementType.SMALL_POPUP, "NOT ENOUGH VICTORY POINTS TO UNLOCK");
				
				pos.y += RGame.MENU_SPACING_LARGE;
				this.menu_ui[0] = this.ui_manager[2].CreateUIElement(pos, 8000, UIElementType.MEDIUM_MENU_ITEM, "BACK");
				this.menu_rect[0] = this.RectButtonSmall(pos);
				
				this.pause_state = 7;
			}
			
		}
		
		/// <summary>
		/// Returns the summed price of every tier above the current temp_upgrade_value up to
		/// upgrade_value, at 100, 200 and 300 for tiers 1 to 3. From tier 0, tier 3 costs 600, and
		/// from tier 1 it costs 500. A target at or below the current tier costs 0.
		/// </summary>
		public int GetTempUpgradeCost(int upgrade_value)
		{
			int cost = 0;
			if (temp_upgrade_value < 1 && upgrade_value >= 1)
			{
				cost = cost + 100;
			}
			if (temp_upgrade_value < 2 && upgrade_value >= 2)
			{
				cost = cost + 200;
			}
			if (temp_upgrade_value < 3 && upgrade_value >= 3)
			{
				cost = cost + 300;
			}

			return cost;
		}

		/// <summary>
		/// Fills evenly, level by level: each pass adds one point to every upgrade sitting exactly
		/// at u_level, so all upgrades reach level 1 before any reaches 2. The point check is made
		/// only at the start of each level. The loop stops early once any upgrade is not above
		/// u_level after the pass, and the top level reached is 4.
		/// </summary>
		public void UpgradeFill(Player p)
		{
			//Cycle through the upgrade level for each upgrade.
			//If there's still points to spend, it goes through an upgrade
			//level and attempts to add complete the upgrade.
			
			for(int u_level = 0; u_level < 4; u_level++)
			{
				if(p.upgrade_points > 0)
				{
					int max_count = 0;
					
					for(int i = 0; i < RGame.MAX_UPGRADES; i++)
					{
						if(p.upgrade[i] == u_level)
						{
							p.UpgradeAdd(i);
						}
						
						// This runs after the possible add for the same i, so it counts upgrades
						// that ended the pass above u_level.
						if(p.upgrade[i] > u_level)
						{
							max_count++;
						}
					}
					
					if(max_count < RGame.MAX_UPGRADES)
					{
						break;
					}
				}
			}
		}
		
		/// <summary>
		/// Moves upgrade u one level per recursive call until its level equals col, or until
		/// UpgradeRemove or UpgradeAdd returns false. From level 1 with col 3, it makes two adds
		/// and then stops. The recursion depth is the level difference.
		/// </summary>
		public void SetUpgradeValue(int u, int col)
		{
			//Set Upgrade Value
			Player p = player_manager.player[0];
			
			if(p.upgrade[u] > col)
			{
		    	if(p.UpgradeRemove(u))
				{
					SetUpgradeValue(u, col);
				}
			}
			else if(p.upgrade[u] < col)
			{
		    	if(p.UpgradeAdd(u))
				{
					SetUpgradeValue(u, col);
				}
			}
		}
		
		/// <summary>
		/// Thin wrappers that index a player by p rather than always using player 0.
		/// </summary>
		public bool AddUpgradePoint(int p, int u)
		{
			return this.player_manager.player[p].UpgradeAdd(u);
		}
		
		public bool RemoveUpgradePoint(int p, int u)
		{
			return this.player_manager.player[p].UpgradeRemove(u);
		}
		
		public int MaxUpgrade()
		{
			return 4;
		}
		
		/// <summary>
		/// True only when player 0 has more than 5 unspent points and UpgradeSpent() is below 110.
		/// With exactly 5 points it is false. Its result enables AUTOFILL, flags DONE, and decides
		/// whether DONE asks for confirmation.
		/// </summary>
		public bool NeedToUpgrade()
		{
			if(this.player_manager.player[0].upgrade_points > 5)
			{
				if(this.player_manager.player[0].UpgradeSpent() < 110)
				{
					return true;
				}
				
				return false;
			}
			else
			{
				return false;
			}
		}
		
		/// <summary>
		/// The normal and hyper modes keep separate best waves for the current mode number, and
		/// Mathf.Max raises the stored best only if wave_num beats it.
		/// </summary>
		public void UnlockWaveStart()
		{
			int old_wave = -1;
			int new_wave = -1;
			
			int stat;
			
			int i = -1;
			Vector2 v = RGame.SCREEN_CENTER;
			
			stat = this.GetModeNum();

			if (hyper_mode)
			{
				old_wave = this.stats[stat].high_wave_hyper;
				
				//Record stat
				this.stats[stat].high_wave_hyper = Mathf.Max(this.stats[stat].high_wave_hyper, this.wave_num);
				
				// Get new high points
				new_wave = this.stats[stat].high_wave_hyper;
			}
			else
			{
				old_wave = this.stats[stat].high_wave;
				
				//Record stat
				this.stats[stat].high_wave = Mathf.Max(this.stats[stat].high_wave, this.wave_num);
				
				// Get new high points
				new_wave = this.stats[stat].high_wave;
			}

			
			// When the best changed, new_wave equals wave_num, so the world name below describes
			// the same wave. A popup appears only when the converted wave is 1, 11 or 21.
			if(old_wave != new_wave)
			{
				switch(this.GetWaveNumConverted(new_wave))
				{
					case 1:
						i = this.ui_manager[1].CreateUIElement(v, 7000, UIElementType.MEDIUM_POPUP, "WAVE 1 START UNLOCKED", this.GetWorldName(this.wave_num));
					break;
					case 11:
						i = this.ui_manager[1].CreateUIElement(v, 7000, UIElementType.MEDIUM_POPUP, "WAVE 11 START UNLOCKED", this.GetWorldName(this.wave_num));
					break;
					case 21:
						i = this.ui_manager[1].CreateUIElement(v, 7000, UIElementType.MEDIUM_POPUP, "WAVE 21 START UNLOCKED", this.GetWorldName(this.wave_num));
					break;
				}
			} 
			
			// i stays -1 when no popup was made; otherwise the popup gets a 2.5 second
			// death_timer.
			if(i > -1)
			{
				this.ui_manager[1].ui_element[i].death_timer = 2.5f;
			}
		}
		
		/// <summary>
		/// State 0 builds the menu, state 1 restarts the timer, state 2 handles choices after 0.5
		/// seconds, state 3 confirms quitting, and state 4 saves and leaves for the main menu.
		/// </summary>
		public void PauseMenu()
		{
			Vector2 v2 = Vector2.zero;
			v2 = RGame.SCREEN_CENTER;
			int ui;
			
			pause_timer += RGame.FRAMETIME_ACTUAL;
			
			switch(pause_state)
			{
				case 0:
				//Create the buttons.
				if(pause_hide == false)
				{
					overlay_victory_pulse = 1.5f;

					v2 -= Vector2.up * 250.0f;
					ui = this.ui_manager[2].CreateUIElement(v2, 7000, UIElementType.SCREEN_TITLE, "PAUSED");
					this.ui_manager[2].ui_element[ui].display_string2 = this.GetWorldName(this.wave_num) + " - WAVE " + this.GetWaveNumName(this.wave_num);
					
					// The health snapshot is taken only when the menu is actually built, not when
					// pause_hide is set.
					this.player_manager.SaveHealth();
					
					v2.y += 110.0f;
					this.menu_ui[0] = this.ui_manager[2].CreateUIElement(v2, 7000, UIElementType.MEDIUM_MENU_ITEM, "RESUME");
					this.menu_rect[0] = this.RectButtonLarge(v2);

					v2.y += RGame.MENU_SPACING_LARGE;
					this.menu_ui[1] = this.ui_manager[2].CreateUIElement(v2, 7000, UIElementType.MEDIUM_MENU_ITEM, "OPTIONS");
					this.menu_rect[1] = this.RectButtonLarge(v2);

					v2.y += RGame.MENU_SPACING_LARGE;
					this.menu_ui[2] = this.ui_manager[2].CreateUIElement(v2, 7000, UIElementType.MEDIUM_MENU_ITEM, "UNLOCKS");
					this.menu_rect[2] = this.RectButtonLarge(v2);

					v2.y += RGame.MENU_SPACING_LARGE;
					this.menu_ui[3] = this.ui_manager[2].CreateUIElement(v2, 7000, UIElementType.MEDIUM_MENU_ITEM, "QUIT");
					this.menu_rect[3] = this.RectButtonLarge(v2);
					
					this.pause_selection = -1;
				}
				
				// The state advances even when pause_hide skips building, so state 2 still runs
				// its input handling with no buttons made.
				this.pause_state = 1;
				break;
				
				case 1:
				{
					// The timer restarts one call after building, so the 0.5 second delay in state
					// 2 counts from this point.
					this.pause_state = 2;
					this.pause_timer = 0.0f;
				}
				break;
				
				case 2:
				
					if(this.pause_timer > 0.5f)
					{
						this.UpdatePauseSelection(4, 2); //Circle through options
						
						// A stick_pause value of 1 forces selection 0 and acts as a press, so it
						// resumes at once.
						if(this.stick_pause == 1)
						{
							pause_selection = 0;
						}

						if (this.PressedEnter(0, true) || this.stick_pause == 1)
						{
							this.HighlightSelection(4, 2, this.pause_selection);
							
							switch(this.pause_selection)
							{
								case 0: //Resume
								this.audio.PlayCueUI(GameSounds.GS_UI_BUTTON);
								this.pause_state = 0;
								this.paused = false;
								this.ui_manager[2].DestroyAll();
								break;

								case 1: //Options
								// Options and Unlocks leave pause_state at 2. They save sub_state
								// into old_sub_state, zero it, and hand off through
								// next_game_state with ingame_options set.
								this.ingame_options = true;
								this.ui_manager[2].DestroyAll();
								this.audio.PlayCueUI(GameSounds.GS_UI_BUTTON);
								this.next_game_state = GameState.GS_OPTIONS;
								this.old_sub_state = this.sub_state;
								this.sub_state = 0;
								break;

								case 2: //View Unlocks
								this.ingame_options = true;
								this.ui_manager[2].DestroyAll();
								this.audio.PlayCueUI(GameSounds.GS_UI_BUTTON);
								this.next_game_state = GameState.GS_UNLOCKS;
								this.old_sub_state = this.sub_state;
								this.sub_state = 0;
								break;
								case 3: //Quit
								this.pause_state = 3;
								this.ui_manager[2].DestroyAll();
								
								//Create the buttons.
								v2.y -= RGame.MENU_SPACING_LARGE;
								this.ui_manager[2].CreateUIElement(v2, 7500, UIElementType.SMALL_POPUP, "CONFIRM QUIT");
								
								v2.y += RGame.MENU_SPACING_LARGE;
								this.menu_ui[0] = this.ui_manager[2].CreateUIElement(v2, 7500, UIElementType.MEDIUM_MENU_ITEM, "YES");
								this.menu_rect[0] = this.RectButtonLarge(v2);
								
								v2.y += RGame.MENU_SPACING_LARGE;
								this.menu_ui[1] = this.ui_manager[2].CreateUIElement(v2, 7500, UIElementType.MEDIUM_MENU_ITEM, "NO");
								this.menu_rect[1] = this.RectButtonLarge(v2);
								
								this.pause_selection = -1;
								
								this.audio.PlayCueUI(GameSounds.GS_UI_BUTTON);
								
								break;
							}
						}
					}
				break;
				case 3: //Confirm quit
				{
					this.UpdatePauseSelection(2, 2); //Circle through options
					
					if (this.PressedEnter(1, true))
					{
						this.HighlightSelection(2, 2, this.pause_selection);
						
						switch(this.pause_selection)
						{
							case 0: //Exit To Menu
								this.audio.PlayCueUI(GameSounds.GS_UI_BUTTON);
								// Exiting only moves to state 4; the saving happens on the next
								// call.
								this.pause_state = 4;
							break;
							
							case 1: //Back
								this.audio.PlayCueUI(GameSounds.GS_UI_BUTTON);
								this.pause_state = 0;
								this.ui_manager[2].DestroyAll();
							break;
						}
					}
				}
				break;
				case 4: //Save and exit
				// The bonus is banked and then zeroed so it cannot be added twice. The chapter
				// score, achievements, lifetime score and stats are then updated before GoToMenu.
				this.AddScoreNoBonus(score_bonus);
				score_bonus = 0;

				ChapterScoreUpdate(this.GetModeNum(this.wave_num), this.score_chapter);
				this.achievements.AchieveVariety(RGame.ACHIEVE_500K_ALL, 0);
				this.achievements.AchieveMax(RGame.ACHIEVE_SCORE_5MIL_1_LIFE, this.score_total);
				
				this.AddToLifetimeScore();
				this.SaveStats();
				this.GoToMenu();
				this.overlay_victory_pulse = 1.5f;
				break;
			}
			
			//Update the text positions.
			this.ui_manager[0].Update(true);
			this.ui_manager[1].Update(true);
			this.ui_manager[2].Update(true);
		}
	}
	
}
