/*
 * A reusable on-screen widget whose appearance and animation are chosen by its UIElementType. The
 * constructor leaves it dead, and each Create call revives it with new position, type and text.
 * Update runs a shared alpha fade and then a per-type step that advances pulses, delays and
 * countdowns. Draw sends each type to its own routine, and all routines draw through the RGame
 * instance, which also supplies colors, button sizes and player 0's state. The general fields
 * anim_state to anim_state4, special, special2, special3 and flash mean different things per type.
 * Several Draw routines write anim_state3 or anim_state4 themselves, so Update and Draw share that
 * state.
 */
using System;
using UnityEngine;

namespace Ralvelia
{
	public class UIElement
	{
		/// <summary>
		/// The game instance used for every draw call, color, layout size and read of player 0; set
		/// once in the constructor.
		/// </summary>
		private RGame game;
		/// <summary>
		/// Full travel width for DrawScroller: the thumb takes SCROLLER_WIDTH × anim_state3 and
		/// slides over what remains.
		/// </summary>
		public const float SCROLLER_WIDTH = 600f;
		public const float STAT_OFFSET = 300f;
		/// <summary>
		/// Base text sizes that the DrawString helpers multiply by their scale argument; e.g.
		/// DrawStringLarge at 1.1 gives 28 × 1.1 = 30.8, DrawStringSmall at 1.5 gives 14 × 1.5 =
		/// 21.
		/// </summary>
		public const float LARGE_STRING = 28f;
		public const float SMALL_STRING = 14f;
		public int element_num;
		/// <summary>
		/// Picks both the Update branch and the Draw routine; only Create assigns it.
		/// </summary>
		public UIElementType type;
		public int sort;
		/// <summary>
		/// False from the constructor until Create; Update sets it false again once a fade-out
		/// started by FadeAndDie has brought alpha to 0.
		/// </summary>
		public bool alive;
		public bool menu;
		public Vector2 position;
		public float rotation;
		/// <summary>
		/// Opacity in 0..1 driven by the fade in Update; most quads and all DrawString helpers
		/// except DrawStringSmallAlpha use it as their alpha or a fraction of it.
		/// </summary>
		public float alpha;
		public int owner;
		/// <summary>
		/// fade_in picks the direction of the alpha ramp; fade_die marks that the element dies once
		/// that ramp reaches 0.
		/// </summary>
		public bool fade_in;
		public bool fade_die;
		/// <summary>
		/// Alpha change per unit of RGame.FRAMETIME_ACTUAL; at the default 2, a full fade takes 0.5
		/// of accumulated frame time.
		/// </summary>
		public float fade_speed;
		/// <summary>
		/// General animation values whose meaning depends on type: a 0..1 pulse, a phase in
		/// radians, a delay, a slide factor or a size. Initialize zeroes all four.
		/// </summary>
		public float anim_state;
		public float anim_state2;
		public float anim_state3;
		public float anim_state4;
		/// <summary>
		/// Up to four texts for the type's Draw routine; Create resets them to string.Empty, and
		/// several routines draw optional lines only when a string is not empty.
		/// </summary>
		public string display_string;
		public string display_string2;
		public string display_string3;
		public string display_string4;
		public bool unlocked;
		/// <summary>
		/// Countdown used by the popup, VICTORY_ADD and ACHIEVEMENT_ADD types to start FadeAndDie;
		/// Initialize sets -1, which the &gt; 0 checks treat as no countdown.
		/// </summary>
		public float death_timer;
		/// <summary>
		/// Per-type meaning: a lasting highlight for menu items and popups, a one-shot pulse
		/// trigger for MENU_IMAGE and the MENU_FADE group, and a started flag for story scrolls.
		/// </summary>
		public bool flash;
		/// <summary>
		/// Per-type flags and selectors; e.g. special2 picks the tutorial page and the rainbow
		/// flag, and for POWER_METER it remembers the previous segments_full.
		/// </summary>
		public bool special;
		public int special2;
		public bool special3;
		/// <summary>
		/// Alpha multipliers for DrawBackgroundUI: BG_FADE2 for the two large lines, BG_FADE1 for
		/// the smaller ones.
		/// </summary>
		public float BG_FADE1 = 0.7f;
		public float BG_FADE2 = 0.9f;
		/// <summary>
		/// Segment size for power-meter drawing. DrawPlayerPowerMeter overwrites it with 12 or 6 on
		/// each call and the supermeter tutorial page with 42, so it holds whatever the last of
		/// those wrote.
		/// </summary>
		public float PM_SIZE = 16f;
		/// <summary>
		/// Scale factors on PM_SIZE for full and empty diamond segments; at PM_SIZE 12 a full
		/// segment is 11.1 and an empty one 10.2.
		/// </summary>
		public static float PM_POWER_FULL = 0.925f;
		public static float PM_POWER_EMPTY = 0.85f;

		/// <summary>
		/// Only wires the game and marks the element dead; other fields mean nothing until Create
		/// runs.
		/// </summary>
		public UIElement(RGame g)
		{
			this.game = g;
			this.alive = false;
		}

		/// <summary>
		/// Each string overload calls the five-argument Create first because that call clears every
		/// display string; assigning the strings before it would lose them.
		/// </summary>
		public void Create(Vector2 pos, int e_num, int s, UIElementType ut, int o, string s1)
		{
			this.Create(pos, e_num, s, ut, o);
			this.display_string = s1;
		}

		public void Create(Vector2 pos, int e_num, int s, UIElementType ut, int o, string s1, string s2)
		{
			this.Create(pos, e_num, s, ut, o);
			this.display_string = s1;
			this.display_string2 = s2;
		}

		public void Create(Vector2 pos, int e_num, int s, UIElementType ut, int o, string s1, string s2, string s3)
		{
			this.Create(pos, e_num, s, ut, o);
			this.display_string = s1;
			this.display_string2 = s2;
			this.display_string3 = s3;
		}

		/// <summary>
		/// Sets identity and layout fields, clears every display string, then calls Initialize so a
		/// reused element starts with fresh fade and animation state.
		/// </summary>
		public void Create(Vector2 pos, int e_num, int s, UIElementType ut, int o)
		{
			this.position = pos;
			this.type = ut;
			this.element_num = e_num;
			this.sort = s;
			this.display_string = string.Empty;
			this.display_string2 = string.Empty;
			this.display_string3 = string.Empty;
			this.display_string4 = string.Empty;
			this.owner = o;
			this.Initialize();
		}

		/// <summary>
		/// Revives the element and starts a fade-in from alpha 0; flags go to defaults and
		/// death_timer to -1, so no countdown runs until a caller sets one.
		/// </summary>
		public void Initialize()
		{
			this.alive = true;
			this.menu = false;
			this.unlocked = true;
			this.alpha = 0f;
			this.fade_in = true;
			this.fade_die = false;
			this.flash = false;
			this.special = false;
			this.special2 = 0;
			this.special3 = false;
			this.fade_speed = 2f;
			this.anim_state = 0f;
			this.anim_state2 = 0f;
			this.anim_state3 = 0f;
			this.anim_state4 = 0f;
			this.rotation = 0f;
			this.death_timer = -1f;
			if (this.type == UIElementType.POWER_METER)
			{
				this.fade_speed = 2f;
			}
		}

		/// <summary>
		/// Called once per frame: the shared alpha fade first, then this type's branch. Timers and
		/// fades scale by RGame.FRAMETIME_ACTUAL, phase steps by RGame.FRAMETIME_RATIO.
		/// </summary>
		public void Update()
		{
			// Fade-in stops at 1 and fade-out at 0, both clamped.
			if (this.fade_in)
			{
				if (this.alpha < 1f)
				{
					this.alpha = Mathf.Min(1f, this.alpha + this.fade_speed * RGame.FRAMETIME_ACTUAL);
				}
			}
			else if (this.alpha > 0f)
			{
				this.alpha = Mathf.Max(0f, this.alpha - this.fade_speed * RGame.FRAMETIME_ACTUAL);
			}
			else if (this.fade_die && this.alive)
			{
				// Because this is an else-if after the alpha > 0 branch, death comes one Update
				// after alpha reaches 0; e.g. at fade_speed 2 from alpha 1, alpha hits 0 after 0.5
				// of frame time and alive flips on the next call.
				this.alive = false;
			}
			switch (this.type)
			{
			case UIElementType.POWER_METER:
				// While dying, the meter skips player tracking and only the generic fade drives
				// alpha.
				if (!this.fade_die)
				{
					// x is pinned at 640; only y follows the player.
					this.position.x = 640f;
					if (this.game.player_manager.player[0].warping)
					{
						// While warping, alpha drops a further 0.15 per frame-ratio unit and is
						// then scaled by the player's alpha, so the meter vanishes with the ship.
						this.alpha = Mathf.Max(0f, this.alpha - 0.15f * RGame.FRAMETIME_RATIO);
						this.alpha *= this.game.player_manager.player[0].alpha;
					}
					else
					{
						// y follows the player's position from FlipPositionScaled with factor
						// 0.98. Alpha is multiplied by the player's alpha every frame, so a player
						// alpha below 1 keeps pulling the meter down even while it is being
						// raised.
						this.position.y = this.game.FlipPositionScaled(this.game.player_manager.player[0].position, 0.98f).y;
						this.alpha = Mathf.Min(1f, this.alpha + 0.05f * RGame.FRAMETIME_RATIO);
						this.alpha *= this.game.player_manager.player[0].alpha;
					}
				}
				// special2 holds segments_full from the previous Update, so a rise sets
				// anim_state3 to 1 and starts the burst that DrawPlayerPowerMeter draws above
				// 0.01. Initialize sets special2 to 0, so a player who already has full segments
				// gets one burst on the first Update.
				if (this.game.player_manager.player[0].segments_full > this.special2)
				{
					this.anim_state3 = 1f;
				}
				else if (this.anim_state3 > 0f)
				{
					this.anim_state3 = Mathf.Max(0f, this.anim_state3 - RGame.FRAMETIME_ACTUAL);
				}
				this.special2 = this.game.player_manager.player[0].segments_full;
				break;
			case UIElementType.UPGRADE_PLAYER:
				// anim_state is a phase wrapped at 2π; anim_state2 turns it into a 0..1 pulse for
				// the points text and level boxes, and anim_state3 decays toward 0 to tint the
				// bottom bar.
				this.anim_state = (this.anim_state + 0.05f * RGame.FRAMETIME_RATIO) % 6.2831855f;
				this.anim_state2 = 0.5f + Mathf.Sin(this.anim_state) * 0.5f;
				this.anim_state3 = Mathf.Max(0f, this.anim_state3 - RGame.FRAMETIME_ACTUAL);
				break;
			case UIElementType.ROUND_BONUS:
				// anim_state is a highlight that decays at 4 per unit of frame time, so a value of
				// 1 is gone after 0.25.
				if (this.anim_state > 0f)
				{
					this.anim_state = Mathf.Max(0f, this.anim_state - RGame.FRAMETIME_ACTUAL * 4f);
				}
				break;
			case UIElementType.MEDIUM_POPUP:
			case UIElementType.SMALL_POPUP:
			case UIElementType.BIG_POPUP:
				// While flash is set, anim_state2 advances as a phase and anim_state pulses
				// between 0 and 0.8; without flash the highlight decays at 4 per unit of frame
				// time.
				if (this.flash)
				{
					this.anim_state2 = (this.anim_state2 + 0.08f * RGame.FRAMETIME_RATIO) % 6.2831855f;
					this.anim_state = 0.4f + 0.4f * Mathf.Sin(this.anim_state2);
				}
				else if (this.anim_state > 0f)
				{
					this.anim_state = Mathf.Max(0f, this.anim_state - RGame.FRAMETIME_ACTUAL * 4f);
				}
				// Counts down only while positive; the step that reaches 0 calls FadeAndDie once,
				// and later frames skip because the timer then stays at 0.
				if (this.death_timer > 0f)
				{
					this.death_timer = Mathf.Max(0f, this.death_timer - RGame.FRAMETIME_ACTUAL);
					if (this.death_timer <= 0f)
					{
						this.FadeAndDie();
					}
				}
				break;
			case UIElementType.MEDIUM_MENU_ITEM:
			case UIElementType.MENU_ITEM:
			case UIElementType.MENU_CONTROL:
			case UIElementType.MODE_ITEM:
			case UIElementType.WAVE_ITEM:
			case UIElementType.DIFFICULTY_ITEM:
			case UIElementType.SURVIVAL_ITEM:
				// Same pulse as the popups, but when not flashing the phase is parked at π/2, so
				// the next flash starts at the sine peak, anim_state 0.4 + 0.4 × 1 = 0.8.
				if (this.flash)
				{
					this.anim_state2 = (this.anim_state2 + 0.08f * RGame.FRAMETIME_RATIO) % 6.2831855f;
					this.anim_state = 0.4f + 0.4f * Mathf.Sin(this.anim_state2);
				}
				else
				{
					this.anim_state2 = 1.5707964f;
					if (this.anim_state > 0f)
					{
						this.anim_state = Mathf.Max(0f, this.anim_state - RGame.FRAMETIME_ACTUAL * 4f);
					}
				}
				break;
			case UIElementType.SCROLLER:
				// A continuous 0..1 sine pulse whose speed is set by the phase step; at 0.08 per
				// frame-ratio unit the period is 2π / 0.08 ≈ 78.5 units. Several cases below use
				// the same form with other steps.
				this.anim_state2 = (this.anim_state2 + 0.08f * RGame.FRAMETIME_RATIO) % 6.2831855f;
				this.anim_state = 0.5f + 0.5f * Mathf.Sin(this.anim_state2);
				break;
			case UIElementType.SLIDER_CONTROL:
				this.anim_state2 = (this.anim_state2 + 0.07f * RGame.FRAMETIME_RATIO) % 6.2831855f;
				this.anim_state = 0.5f + 0.5f * Mathf.Sin(this.anim_state2);
				break;
			case UIElementType.TITLE_CROSSFIRE:
				this.anim_state2 = (this.anim_state2 + 0.04f * RGame.FRAMETIME_RATIO) % 6.2831855f;
				this.anim_state = 0.5f + 0.5f * Mathf.Sin(this.anim_state2);
				break;
			case UIElementType.BACKGROUND_UI:
			case UIElementType.SURVIVAL_INFO:
				this.anim_state2 = (this.anim_state2 + 0.06f * RGame.FRAMETIME_RATIO) % 6.2831855f;
				this.anim_state = 0.5f + 0.5f * Mathf.Sin(this.anim_state2);
				break;
			case UIElementType.CONGRATS:
				this.anim_state2 = (this.anim_state2 + 0.08f * RGame.FRAMETIME_RATIO) % 6.2831855f;
				this.anim_state = 0.5f + 0.5f * Mathf.Sin(this.anim_state2);
				// Once the fade-in is nearly complete, anim_state3 climbs from 0 to 2 and
				// anim_state4 = 1 − |1 − anim_state3| rises to 1 and falls back to 0; e.g. 1.5
				// gives 0.5. DrawCongrats uses it as a one-time flash band alpha.
				if (this.alpha > 0.99f)
				{
					this.anim_state3 = Mathf.Min(2f, this.anim_state3 + RGame.FRAMETIME_ACTUAL);
					this.anim_state4 = 1f - Mathf.Abs(1f - this.anim_state3);
				}
				break;
			case UIElementType.SCREEN_TITLE:
				this.anim_state2 = (this.anim_state2 + 0.06f * RGame.FRAMETIME_RATIO) % 6.2831855f;
				this.anim_state = 0.5f + 0.5f * Mathf.Sin(this.anim_state2);
				break;
			case UIElementType.SCOREBOARD:
			case UIElementType.MODE_SCORE:
			case UIElementType.MODE_ARROW:
				this.anim_state2 = (this.anim_state2 + 0.04f * RGame.FRAMETIME_RATIO) % 6.2831855f;
				this.anim_state = 0.5f + 0.5f * Mathf.Sin(this.anim_state2);
				break;
			case UIElementType.STORY_TEXT:
				// anim_state4 is a start delay: while positive, alpha is forced back to 0 after
				// the generic fade, so the line stays hidden.
				this.anim_state4 = Mathf.Max(0f, this.anim_state4 - RGame.FRAMETIME_ACTUAL);
				if (this.anim_state4 > 0f)
				{
					this.alpha = 0f;
				}
				// Once visible, anim_state runs 0 to 2 at twice frame time, and anim_state2 forms
				// the same 0→1→0 triangle as CONGRATS, here the glow band alpha in DrawStoryText.
				if (this.alpha > 0.99f)
				{
					this.anim_state = Mathf.Min(2f, this.anim_state + RGame.FRAMETIME_ACTUAL * 2f);
					this.anim_state2 = 1f - Mathf.Abs(1f - this.anim_state);
				}
				break;
			case UIElementType.STORY_SCROLL:
			case UIElementType.STORY_MAJOR:
				// anim_state4 is the state_timer value at which this line starts; before it, flash
				// stays false and alpha is held at 0, so DrawStoryScroll draws nothing.
				if (this.anim_state4 < this.game.state_timer)
				{
					this.flash = true;
					if (this.alpha > 0.99f)
					{
						this.anim_state = Mathf.Min(2f, this.anim_state + RGame.FRAMETIME_ACTUAL * 2f);
						this.anim_state2 = 1f - Mathf.Abs(1f - this.anim_state);
					}
					// anim_state3 is the scroll distance, 30 per unit of state_timer past the
					// start, which DrawStoryScroll subtracts from a 250 offset; past 400, about
					// 13.3 units after the start, the line begins to fade out.
					this.anim_state3 = (this.game.state_timer - this.anim_state4) * 30f;
					if (this.anim_state3 > 400f)
					{
						this.FadeAndDie();
					}
				}
				else
				{
					this.flash = false;
					this.alpha = 0f;
				}
				break;
			case UIElementType.VICTORY_ADD:
			case UIElementType.ACHIEVEMENT_ADD:
				// anim_state3 is a start delay that holds alpha at 0; Draw skips both types while
				// alpha is 0.
				if (this.anim_state3 > 0f)
				{
					this.alpha = 0f;
					this.anim_state3 = Mathf.Max(0f, this.anim_state3 - RGame.FRAMETIME_ACTUAL);
				}
				else
				{
					// For ACHIEVEMENT_ADD with special set, cue 39 plays once when alpha first
					// passes 0.5; clearing special stops a repeat.
					if (this.special && this.alpha > 0.5f && this.type == UIElementType.ACHIEVEMENT_ADD)
					{
						this.special = false;
						this.game.audio.PlayCueUI(39);
					}
					this.anim_state2 = (this.anim_state2 + 0.08f * RGame.FRAMETIME_RATIO) % 6.2831855f;
					this.anim_state = 0.5f + 0.5f * Mathf.Sin(this.anim_state2);
					// Same countdown as the popups: the step that reaches 0 starts the fade-out.
					if (this.death_timer > 0f)
					{
						this.death_timer = Mathf.Max(0f, this.death_timer - RGame.FRAMETIME_ACTUAL);
						if (this.death_timer <= 0f)
						{
							this.FadeAndDie();
						}
					}
				}
				break;
			case UIElementType.MENU_IMAGE:
				// flash is a one-shot trigger here: Update clears it and resets anim_state to 1,
				// which then decays to 0 over one unit of frame time and drives the highlight
				// color.
				if (this.flash)
				{
					this.flash = false;
					this.anim_state = 1f;
				}
				else
				{
					this.anim_state = Mathf.Max(0f, this.anim_state - RGame.FRAMETIME_ACTUAL);
				}
				break;
			case UIElementType.MENU_FADE:
			case UIElementType.MENU_FORWARD:
			case UIElementType.MENU_OPTION:
			case UIElementType.UNLOCK:
			case UIElementType.MENU_CRYSTAL:
				// anim_state3 carries a slow 0..1 pulse that DrawUnlock reads for locked items,
				// while flash retriggers anim_state to 1 as for MENU_IMAGE.
				this.anim_state2 = (this.anim_state2 + 0.05f * RGame.FRAMETIME_RATIO) % 6.2831855f;
				this.anim_state3 = 0.5f + 0.5f * Mathf.Sin(this.anim_state2);
				if (this.flash)
				{
					this.flash = false;
					this.anim_state = 1f;
				}
				else
				{
					this.anim_state = Mathf.Max(0f, this.anim_state - RGame.FRAMETIME_ACTUAL);
				}
				break;
			case UIElementType.RAINBOW:
				// anim_state is a hue offset cycling through 0..1; special2 0, 1 or 2 picks which
				// game rainbow flag is copied into special, and any other value leaves special as
				// it was.
				this.anim_state = (this.anim_state + 0.01f * RGame.FRAMETIME_RATIO) % 1f;
				switch (this.special2)
				{
				case 0:
					this.special = this.game.rainbow_shots;
					break;
				case 1:
					this.special = this.game.rainbow_explode;
					break;
				case 2:
					this.special = this.game.rainbow_super;
					break;
				}
				// anim_state3 eases toward 1 while the flag is on and toward 0 while it is off,
				// one unit per unit of frame time; DrawRainbow fades the icon with it.
				if (this.special)
				{
					this.anim_state3 = Mathf.Min(1f, this.anim_state3 + RGame.FRAMETIME_ACTUAL);
				}
				else
				{
					this.anim_state3 = Mathf.Max(0f, this.anim_state3 - RGame.FRAMETIME_ACTUAL);
				}
				break;
			case UIElementType.TUTORIAL:
				// Two independent 0..1 loops: anim_state (step 0.005) drives the slide and upgrade
				// demos, anim_state2 (step 0.008) the warp and superfire demos.
				this.anim_state = (this.anim_state + 0.005f * RGame.FRAMETIME_RATIO) % 1f;
				this.anim_state2 = (this.anim_state2 + 0.008f * RGame.FRAMETIME_RATIO) % 1f;
				break;
			}
		}

		/// <summary>
		/// Reverses the fade so Update clears alive once alpha reaches 0; the slide routines also
		/// read fade_die to move the element out toward the side opposite its entry.
		/// </summary>
		public void FadeAndDie()
		{
			this.fade_die = true;
			this.fade_in = false;
		}

		/// <summary>
		/// MENU_OPTION is drawn only when unlocked and the two ADD types only while alpha is above
		/// 0; a type without a case draws nothing. Many routines write anim_state3 or anim_state4
		/// as they draw, so drawing changes element state.
		/// </summary>
		public void Draw()
		{
			switch (this.type)
			{
			case UIElementType.SCREEN_TITLE:
				this.DrawScreenTitle();
				break;
			case UIElementType.ROUND_BONUS:
				this.DrawRoundBonus();
				break;
			case UIElementType.POWER_METER:
				this.DrawPowerMeter();
				break;
			case UIElementType.BIG_POPUP:
				this.DrawBigPopup();
				break;
			case UIElementType.SMALL_POPUP:
				this.DrawSmallPopup();
				break;
			case UIElementType.MEDIUM_POPUP:
				this.DrawMediumPopup();
				break;
			case UIElementType.TITLE_CROSSFIRE:
				this.DrawTitleCrossfire();
				break;
			case UIElementType.MEDIUM_MENU_ITEM:
				this.DrawMediumMenuItem();
				break;
			case UIElementType.MENU_FORWARD:
				this.DrawMenuForward();
				break;
			case UIElementType.MENU_IMAGE:
				this.DrawMenuImage();
				break;
			case UIElementType.MENU_FADE:
				this.DrawMenuFade();
				break;
			case UIElementType.MENU_CRYSTAL:
				this.DrawMenuCrystal();
				break;
			case UIElementType.MENU_ITEM:
				this.DrawMenuItem();
				break;
			case UIElementType.SURVIVAL_INFO:
				this.DrawSurvivalInfo();
				break;
			case UIElementType.SURVIVAL_ITEM:
				this.DrawSurvivalItem();
				break;
			case UIElementType.MODE_ITEM:
				this.DrawModeItem();
				break;
			case UIElementType.MODE_SCORE:
				this.DrawModeScore();
				break;
			case UIElementType.MODE_ARROW:
				this.DrawModeArrow();
				break;
			case UIElementType.WAVE_ITEM:
				this.DrawWaveItem();
				break;
			case UIElementType.DIFFICULTY_ITEM:
				this.DrawDifficultyItem();
				break;
			case UIElementType.MENU_OPTION:
				if (this.unlocked)
				{
					this.DrawMenuOption();
				}
				break;
			case UIElementType.MENU_CONTROL:
				this.DrawMenuControl();
				break;
			case UIElementType.SCOREBOARD:
				this.DrawScoreboard();
				break;
			case UIElementType.CONGRATS:
				this.DrawCongrats();
				break;
			case UIElementType.BACKGROUND_UI:
				this.DrawBackgroundUI();
				break;
			case UIElementType.UPGRADE_PLAYER:
				this.DrawUpgradePlayer();
				break;
			case UIElementType.SELECT_BACKDROP:
				this.DrawSelectBackdrop();
				break;
			case UIElementType.SCROLLER:
				this.DrawScroller();
				break;
			case UIElementType.SLIDER_CONTROL:
				this.DrawSliderControl();
				break;
			case UIElementType.STORY_BARS:
				this.DrawStoryBars();
				break;
			case UIElementType.STORY_TEXT:
				this.DrawStoryText();
				break;
			case UIElementType.STORY_SCROLL:
				this.DrawStoryScroll(false);
				break;
			case UIElementType.STORY_MAJOR:
				this.DrawStoryScroll(true);
				break;
			case UIElementType.VICTORY_ADD:
				if (this.alpha > 0f)
				{
					this.DrawVictoryAdd();
				}
				break;
			case UIElementType.ACHIEVEMENT_ADD:
				if (this.alpha > 0f)
				{
					this.DrawAchievementAdd();
				}
				break;
			case UIElementType.UNLOCK:
				this.DrawUnlock();
				break;
			case UIElementType.RAINBOW:
				this.DrawRainbow();
				break;
			case UIElementType.TUTORIAL:
				this.DrawTutorial();
				break;
			}
		}

		/// <summary>
		/// Draws the tutorial page chosen by special2 (0 to 4) in a darkened panel with two rules,
		/// then a continue hint; each page lays out rows by increasing pos.y step by step.
		/// </summary>
		public void DrawTutorial()
		{
			Vector2 pos = this.position;
			Vector2 offset = Vector2.zero;
			// Panel color is C_ui_backdrop0 mixed 75% toward black.
			Color color = Color.Lerp(this.game.C_ui_backdrop0, Color.black, 0.75f);
			this.game.DrawQuadUI(pos, 1500f, 400f, color, this.alpha, 60);
			pos.y += 310f;
			this.game.DrawQuadUI(pos, 800f, 8f, this.game.C_ui_backdrop2, this.alpha, 60);
			// After +310 then −610, pos sits at position.y − 300, the start point for every page's
			// rows.
			pos.y -= 610f;
			this.game.DrawQuadUI(pos, 800f, 8f, this.game.C_ui_backdrop2, this.alpha, 60);
			switch (this.special2)
			{
			case 0:
			{
				pos.y += 50f;
				this.game.DrawQuadUI(pos, 600f, 30f, this.game.C_ui_outline1, this.alpha, 62);
				this.DrawStringLarge("MOVEMENT", pos + Vector2.up * 2f, 1.1f, StringOffset.CENTER, this.game.C_ui_highlight2);
				pos.y += 80f;
				offset.x = 200f;
				color = this.game.C_ui_outline2;
				color.a = this.alpha;
				this.game.DrawQuadRotatedFadedLR(pos + offset, Vector2.one * 40f, 3.1415927f, color, 70, false);
				this.game.DrawQuadRotatedFadedLR(pos - offset, Vector2.one * 40f, 0f, color, 70, false);
				pos.y += 20f;
				// Triangle wave of anim_state: 0..0.5..0 minus 0.25, times 1.5, gives
				// −0.375..0.375, so with offset.x 200 the ship sprite swings up to 75 units either
				// way.
				float swing = (((!(this.anim_state > 0.5f)) ? this.anim_state : (1f - this.anim_state)) - 0.25f) * 1.5f;
				// A quad beside the ship whose height is re-randomized between 50 and 60 every
				// frame, at 0.8 of the element alpha.
				this.game.DrawQuadUI(pos + offset * swing - Vector2.up * 20f + Vector2.right * 45f, 15f, UnityEngine.Random.Range(50f, 60f), this.game.C_ui_outline2, 0.8f * this.alpha, 9);
				this.game.DrawQuadUIRotatedFlip(pos + offset * swing, 60f, 45f, 3.1415927f, this.game.C_ui_highlight1, this.alpha, 78);
				pos.y += 70f;
				this.DrawStringLarge("SLIDE TO MOVE SHIP", pos, 0.7f, StringOffset.CENTER, this.game.C_ui_outline2);
				pos.y += 80f;
				this.game.DrawQuadUI(pos, 600f, 30f, this.game.C_ui_outline1, this.alpha, 62);
				this.DrawStringLarge("WARP", pos + Vector2.up * 2f, 1.1f, StringOffset.CENTER, this.game.C_ui_highlight2);
				pos.y += 100f;
				this.DrawWarpTutorial(pos);
				pos.y += 90f;
				this.DrawStringLarge("MULTI-TOUCH TO WARP", pos, 0.7f, StringOffset.CENTER, this.game.C_ui_outline2);
				pos.y += 50f;
				this.DrawStringLarge("GO THRU ENEMIES AND SHOTS", pos, 0.7f, StringOffset.CENTER, this.game.C_ui_outline2);
				break;
			}
			case 3:
				pos.y += 50f;
				this.game.DrawQuadUI(pos, 600f, 30f, this.game.C_ui_outline1, this.alpha, 62);
				this.DrawStringLarge("WARP REMINDER", pos + Vector2.up * 2f, 1.1f, StringOffset.CENTER, this.game.C_ui_highlight2);
				pos.y += 100f;
				this.DrawWarpTutorial(pos);
				pos.y += 90f;
				this.DrawStringLarge("MULTI-TOUCH TO WARP", pos, 0.7f, StringOffset.CENTER, this.game.C_ui_outline2);
				pos.y += 50f;
				this.DrawStringLarge("USE ANY TWO FINGERS", pos, 0.7f, StringOffset.CENTER, this.game.C_ui_outline2);
				pos.y += 100f;
				this.DrawStringLarge("GO THRU ENEMIES AND SHOTS", pos, 0.7f, StringOffset.CENTER, this.game.C_ui_outline2);
				pos.y += 50f;
				this.DrawStringLarge("WARP TO COLLECT GEMS", pos, 0.7f, StringOffset.CENTER, this.game.C_ui_outline2);
				pos.y += 100f;
				this.DrawStringLarge("CONFIGURE CONTROLS IN OPTIONS", pos, 0.7f, StringOffset.CENTER, this.game.C_ui_outline2);
				break;
			case 1:
			case 4:
			{
				pos.y += 50f;
				// Page 1 adds the supermeter demo before the superfire demo; page 4 shows only
				// superfire plus extra reminder lines.
				if (this.special2 == 1)
				{
					this.game.DrawQuadUI(pos, 600f, 30f, this.game.C_ui_outline1, this.alpha, 62);
					this.DrawStringLarge("SUPERMETER", pos + Vector2.up * 2f, 1.1f, StringOffset.CENTER, this.game.C_ui_highlight2);
					pos.y += 90f;
					offset.x = -100f;
					// Writes the shared PM_SIZE field, which DrawPlayerPowerMeter resets on its
					// next call.
					this.PM_SIZE = 42f;
					int segments = 3;
					// The supermeter demo fills one segment every quarter of the cycle. From
					// anim_state 0.75 on, segments_full = 3, so all segments show full and fill is clamped
					// to 1.
					int segments_full = (int)(this.anim_state / 0.25f);
					// E.g. anim_state 0.6 gives segments_full 2 and fill 0.4 for the third
					// segment.
					float fill = (segments_full >= segments) ? 1f : (this.anim_state / 0.25f % 1f);
					// The hues are re-randomized in their range every frame so filled segments
					// shimmer, the same palette DrawPlayerPowerMeter uses without rainbow_super.
					Color fill_color = HSBColor.ConvertToColor(UnityEngine.Random.Range(0.775f, 0.825f), 1f, 0.75f);
					Color glow_color = HSBColor.ConvertToColor(UnityEngine.Random.Range(0.7f, 0.9f), 0.7f, 1f);
					Color empty_color = HSBColor.ConvertToColor(0.8f, 1f, 0.5f);
					for (int i = 0; i < segments; i++)
					{
						// Each of the three segments, 100 units apart, is full, partly filled with
						// an inner diamond scaled by fill (the one right after the full ones), or
						// empty.
						if (segments_full > i)
						{
							this.game.DrawQuadUIRotated(pos + offset, this.PM_SIZE * PM_POWER_FULL, this.PM_SIZE * PM_POWER_FULL, 0.7853982f, fill_color, this.alpha, 67);
							this.game.DrawQuadUIRotated(pos + offset, this.PM_SIZE * PM_POWER_FULL, this.PM_SIZE * PM_POWER_FULL, 0.7853982f, glow_color, this.alpha, 66);
						}
						else if (segments_full + 1 > i)
						{
							this.game.DrawQuadUIRotated(pos + offset, this.PM_SIZE * PM_POWER_EMPTY, this.PM_SIZE * PM_POWER_EMPTY, 0.7853982f, empty_color, this.alpha, 67);
							this.game.DrawQuadUIRotated(pos + offset, this.PM_SIZE * PM_POWER_EMPTY * fill, this.PM_SIZE * PM_POWER_EMPTY * fill, 0.7853982f, fill_color, this.alpha, 66);
						}
						else
						{
							this.game.DrawQuadUIRotated(pos + offset, this.PM_SIZE * PM_POWER_EMPTY, this.PM_SIZE * PM_POWER_EMPTY, 0.7853982f, empty_color, this.alpha, 67);
						}
						offset.x += 100f;
					}
					pos.y += 80f;
					this.DrawStringLarge("COLLECT GEMS TO FILL METER", pos, 0.7f, StringOffset.CENTER, this.game.C_ui_outline2);
					pos.y += 80f;
				}
				this.game.DrawQuadUI(pos, 600f, 30f, this.game.C_ui_outline1, this.alpha, 62);
				this.DrawStringLarge((this.special2 == 1) ? "SUPERFIRE" : "SUPERFIRE REMINDER", pos + Vector2.up * 2f, 1.1f, StringOffset.CENTER, this.game.C_ui_highlight2);
				pos.y += 85f;
				offset.x = 0f;
				// swing is the centered triangle of anim_state2 (−0.25..0.25). anim_state3 is 0 in
				// the first half of the loop, then jumps near 1 and falls to 0; e.g. anim_state2
				// 0.75 gives 0.5. That value lights the button, the icon and the label together.
				float swing = ((!(this.anim_state2 > 0.5f)) ? this.anim_state2 : (1f - this.anim_state2)) - 0.25f;
				this.anim_state3 = (((!(this.anim_state2 > 0.5f)) ? 0f : (1f - this.anim_state2)) * 2f);
				color = Color.Lerp(this.game.C_ui_outline1, this.game.C_ui_highlight2, this.anim_state3);
				Color button_color = Color.Lerp(this.game.C_ui_backdrop2, this.game.C_ui_highlight1, this.anim_state3);
				this.game.DrawQuadUI(pos, 40f, 40f, button_color, this.alpha, 71);
				this.game.DrawQuadUIRotated(pos + Vector2.right * 55f - Vector2.up * (-25f + 30f * swing), 60f, 45f, 0f, color, this.alpha, 78);
				// DrawStringSmallAlpha lets the label's alpha follow anim_state3 × alpha instead
				// of alpha alone.
				this.DrawStringSmallAlpha("SUPERFIRE!", pos - Vector2.right * 60f, 1.5f, StringOffset.RIGHT, color, this.anim_state3 * this.alpha);
				pos.y += 100f;
				this.DrawStringLarge("USES ONE SEGMENT OF METER", pos, 0.7f, StringOffset.CENTER, this.game.C_ui_outline2);
				// Row spacing is 50 on page 1, where the meter demo used space, and 100 on page 4.
				pos.y += ((this.special2 == 1) ? 50f : 100f);
				this.DrawStringLarge("DAMAGES SHIELDED ENEMIES", pos, 0.7f, StringOffset.CENTER, this.game.C_ui_outline2);
				if (this.special2 == 4)
				{
					pos.y += 100f;
					this.DrawStringLarge("FIRES STREAM OF SHOTS", pos, 0.7f, StringOffset.CENTER, this.game.C_ui_outline2);
					pos.y += 100f;
					this.DrawStringLarge("COLLECT GEMS TO FILL METER", pos, 0.7f, StringOffset.CENTER, this.game.C_ui_outline2);
				}
				break;
			}
			case 2:
			{
				pos.y += 50f;
				this.game.DrawQuadUI(pos, 600f, 30f, this.game.C_ui_outline1, this.alpha, 62);
				this.DrawStringLarge("UPGRADES", pos + Vector2.up * 2f, 1.1f, StringOffset.CENTER, this.game.C_ui_highlight2);
				pos.y += 90f;
				// Mirrors one row of DrawUpgradePoints: the slot box at −4.5 column spacings, then
				// four level boxes 2 spacings apart starting 1.5 spacings further right.
				offset = Vector2.right * (this.game.US_COLUMN_SPACING * -4.5f);
				// Triangle of anim_state scaled by 8.6 and rounded: 0 at the ends, (int)(0.25 ×
				// 8.6 + 0.5) = 2 at a quarter and (int)(0.5 × 8.6 + 0.5) = 4 at the middle, so all
				// four boxes light before counting back.
				int levels_lit = (int)(((!(this.anim_state > 0.5f)) ? this.anim_state : (1f - this.anim_state)) * 8.6f + 0.5f);
				float pulse = Mathf.Sin(this.anim_state * 6.2831855f);
				// The slot box gets an extra 32-unit frame only while no level is lit, like an
				// unbought selected slot in DrawUpgradePoints.
				color = ((levels_lit > 0) ? this.game.C_ui_outline1 : this.game.C_ui_backdrop1);
				this.game.DrawQuadUI(pos + offset, 27f, 27f, color, this.alpha, 75);
				if (levels_lit == 0)
				{
					this.game.DrawQuadUI(pos + offset, 32f, 32f, color, this.alpha, 75);
				}
				offset.x += this.game.US_COLUMN_SPACING * 1.5f;
				for (int j = 0; j < 4; j++)
				{
					if (levels_lit > j)
					{
						color = Color.Lerp(this.game.C_ui_highlight2, this.game.C_ui_outline2, pulse);
						this.game.DrawQuadUI(pos + offset, 44f + pulse * 2f, 44f + pulse * 2f, color, this.alpha, 56);
						color = this.game.C_ui_highlight1;
						color.a = this.alpha;
						// The box label is 3 + j / 2 with integer division, giving 3, 3, 4, 4
						// across the four boxes.
						this.game.DrawStringAlignCenter((3 + j / 2).ToString(), pos + offset, this.game.US_BUTTON_SIZE * 0.6f, color);
					}
					else
					{
						color = this.game.C_ui_outline1;
						this.game.DrawQuadUI(pos + offset, 42f, 42f, color, this.alpha, 75);
						color = this.game.C_ui_outline2;
						color.a = this.alpha;
						this.game.DrawStringAlignCenter((3 + j / 2).ToString(), pos + offset, this.game.US_BUTTON_SIZE * 0.5f, color);
					}
					// The last lit box gets a 49-unit frame in the current color, the marker
					// DrawUpgradePoints uses for the cursor.
					if (j == levels_lit - 1)
					{
						this.game.DrawQuadUI(pos + offset, 49f, 49f, color, this.alpha, 75);
					}
					offset.x += this.game.US_COLUMN_SPACING * 2f;
				}
				offset.x = 350f;
				// The pointer sweeps ±175 units (triangle × 2 × 350) along the row in step with
				// levels_lit.
				float swing = (((!(this.anim_state > 0.5f)) ? this.anim_state : (1f - this.anim_state)) - 0.25f) * 2f;
				this.game.DrawQuadUIRotatedFlip(pos + offset * swing - Vector2.right * 70f + Vector2.up * 30f, 60f, 45f, 3.1415927f, this.game.C_ui_highlight1, this.alpha, 78);
				pos.y += 110f;
				this.DrawStringLarge("ALLOCATE POINTS TO UPGRADE", pos, 0.7f, StringOffset.CENTER, this.game.C_ui_outline2);
				pos.y += 100f;
				this.DrawStringLarge("BETTER UPGRADES COST MORE", pos, 0.7f, StringOffset.CENTER, this.game.C_ui_outline2);
				pos.y += 100f;
				this.DrawStringLarge("UPGRADE EVERY 5 WAVES", pos, 0.7f, StringOffset.CENTER, this.game.C_ui_outline2);
				pos.y += 100f;
				this.DrawStringLarge("UPGRADE PHASE REPAIRS SHIP", pos, 0.7f, StringOffset.CENTER, this.game.C_ui_outline2);
				break;
			}
			}
			// The continue hint is placed from the element's origin, because pos was moved by
			// the page-specific layout above.
			pos.x = this.position.x;
			pos.y = this.position.y + 330f;
			this.DrawStringSmall("TAP TO CONTINUE", pos, 1f, StringOffset.CENTER, this.game.C_ui_backdrop2);
		}

		/// <summary>
		/// Draws the warp demo around pos: guide lines, a ship at −170 with a trail, and a ship at
		/// +170 that flashes in as anim_state3 rises. It overwrites anim_state3 from anim_state2
		/// with the superfire demo's formula.
		/// </summary>
		public void DrawWarpTutorial(Vector2 pos)
		{
			this.game.DrawQuadUI(pos - Vector2.up * 60f, 270f, 3f, this.game.C_ui_backdrop1, this.alpha, 60);
			this.game.DrawQuadUI(pos + Vector2.up * 60f, 390f, 3f, this.game.C_ui_backdrop1, this.alpha, 60);
			this.game.DrawQuadUIRotated(pos + Vector2.right * 330f, 75f, 3f, 0.7853982f, this.game.C_ui_backdrop1, this.alpha, 60);
			this.game.DrawQuadUIRotated(pos - Vector2.right * 330f, 75f, 3f, -0.7853982f, this.game.C_ui_backdrop1, this.alpha, 60);
			float swing = ((!(this.anim_state2 > 0.5f)) ? this.anim_state2 : (1f - this.anim_state2)) - 0.25f;
			this.anim_state3 = (((!(this.anim_state2 > 0.5f)) ? 0f : (1f - this.anim_state2)) * 2f);
			Vector2 offset = Vector2.zero;
			offset.x = 170f;
			for (int i = 0; i < 4; i++)
			{
				// Four trail quads grow with i + anim_state2 and fade with 1 − 0.25 × (i +
				// anim_state2); as anim_state2 wraps from 1 to 0, quad i ends where quad i + 1
				// began, so the trail loops without a jump, and the last quad reaches alpha 0 at
				// anim_state2 1.
				this.game.DrawQuadUI(pos - offset - Vector2.up * 20f + Vector2.right * 45f, 15f * ((float)i + this.anim_state2), 7.5f * ((float)i + this.anim_state2), this.game.C_ui_highlight1, this.alpha * (1f - 0.25f * (float)i - this.anim_state2 * 0.25f), 76);
			}
			this.game.DrawQuadUIRotatedFlip(pos - offset, 60f, 45f, 3.1415927f, this.game.C_ui_highlight1, this.alpha, 78);
			Color color = Color.Lerp(this.game.C_ui_outline1, this.game.C_ui_highlight2, this.anim_state3);
			// As anim_state3 falls from 1 to 0, this quad grows from 15 × 7.5 to 85 × 42.5 while
			// its alpha follows anim_state3 down to 0.
			this.game.DrawQuadUI(pos + offset - Vector2.up * 20f - Vector2.right * 45f, 15f + 70f * (1f - this.anim_state3), 7.5f + 35f * (1f - this.anim_state3), this.game.C_ui_highlight1, this.alpha * this.anim_state3, 76);
			this.game.DrawQuadUIRotated(pos + offset - Vector2.up * (30f * swing), 60f, 45f, 0f, color, this.alpha, 78);
			this.DrawStringSmallAlpha("WARP!", pos, 1.5f, StringOffset.CENTER, color, this.anim_state3 * this.alpha);
		}

		/// <summary>
		/// A backdrop whose alpha runs from 0.1 to 1 of the element alpha as anim_state3 goes 0 to
		/// 1, then one of three hue-cycling icons chosen by special2, all faded by anim_state3.
		/// </summary>
		public void DrawRainbow()
		{
			this.game.DrawQuadUI(this.position, this.game.button_wave.x - 10f, this.game.button_wave.y - 10f, this.game.C_ui_backdrop2, this.alpha * (0.1f + this.anim_state3 * 0.9f), 61);
			if (this.special2 == 1)
			{
				// 20 spokes at 2π / 20 spacing: even ones at radius 28 and length 26, odd ones at
				// radius 33, thinner and at 0.8 alpha. Hue steps 0.05 per spoke, so the ring spans
				// one full hue turn.
				for (int i = 0; i < 20; i++)
				{
					Color color = HSBColor.ConvertToColor(this.anim_state + 0.05f * (float)i, 0.8f, 1f);
					float angle = (float)i * 6.2831855f / 20f;
					if (i % 2 == 0)
					{
						Vector2 offset = this.game.AngleToVector(angle) * 28f;
						this.game.DrawQuadUIRotated(this.position + offset, 4f, 26f, angle, color, this.alpha * this.anim_state3, 23);
					}
					else
					{
						Vector2 offset = this.game.AngleToVector(angle) * 33f;
						this.game.DrawQuadUIRotated(this.position + offset, 3f, 28f, angle, color, this.alpha * this.anim_state3 * 0.8f, 23);
					}
				}
			}
			else if (this.special2 == 2)
			{
				// Four squares at quarter turns, radius 20, hues 0.25 apart.
				for (int j = 0; j < 4; j++)
				{
					Vector2 offset = this.game.AngleToVector((float)j * 1.5707964f) * 20f;
					Color color = HSBColor.ConvertToColor(this.anim_state + 0.25f * (float)j, 0.8f, 1f);
					this.game.DrawQuadUI(this.position + offset, 18f, 18f, color, this.alpha * this.anim_state3, 7);
				}
			}
			else
			{
				// Seven vertical bars 12 units apart centered on position, with k = 3 at the
				// center and hues 0.1 apart.
				for (int k = 0; k < 7; k++)
				{
					Color color = HSBColor.ConvertToColor(this.anim_state + 0.1f * (float)k, 0.8f, 1f);
					this.game.DrawQuadUI(this.position + Vector2.up * 4f + Vector2.right * ((3f - (float)k) * 12f), 10f, 36f, color, this.alpha * this.anim_state3, 20);
				}
			}
		}

		/// <summary>
		/// anim_state4 = (1 − alpha)² eases the slide: the badge enters from −250 and leaves toward
		/// +250 after FadeAndDie; e.g. alpha 0.5 gives 0.25 and 62.5 units. The two bars narrow or
		/// widen by the same factor.
		/// </summary>
		public void DrawVictoryAdd()
		{
			this.anim_state4 = (1f - this.alpha) * (1f - this.alpha);
			Vector2 offset = Vector2.right * (this.anim_state4 * ((!this.fade_die) ? -250f : 250f));
			Color color = Color.Lerp(this.game.C_ui_highlight1, this.game.C_ui_highlight2, this.anim_state);
			this.game.DrawQuadUI(this.position, 600f - this.anim_state4 * 250f, 15f, this.game.C_ui_highlight2, this.alpha * 0.4f, 58);
			this.game.DrawQuadUI(this.position, 250f + this.anim_state4 * 250f, 35f, color, this.alpha, 62);
			this.game.DrawQuadUI(this.position + offset, 88f, 32f, this.game.C_ui_outline2, this.alpha, 74);
			Vector2 label_offset = Vector2.up * -40f;
			this.DrawStringSmall(this.display_string, this.position + label_offset, 0.9f, StringOffset.CENTER, this.game.C_ui_outline2);
			label_offset.y = 1f;
			// The large text moves by −offset while the badge moves by +offset, so the two cross
			// as they settle.
			this.DrawStringLargeOutline(this.display_string2, this.position + label_offset - offset, 1f, StringOffset.CENTER, this.game.C_ui_outline1, this.game.C_ui_highlight2);
		}

		/// <summary>
		/// Same slide and bars as DrawVictoryAdd, plus the achievement name on a band 48 units less
		/// in y and an ACHIEVEMENT caption band 30 units beyond it.
		/// </summary>
		public void DrawAchievementAdd()
		{
			this.anim_state4 = (1f - this.alpha) * (1f - this.alpha);
			Vector2 offset = Vector2.right * (this.anim_state4 * ((!this.fade_die) ? -250f : 250f));
			Color color = Color.Lerp(this.game.C_ui_highlight1, this.game.C_ui_highlight2, this.anim_state);
			this.game.DrawQuadUI(this.position, 600f - this.anim_state4 * 250f, 15f, this.game.C_ui_highlight2, this.alpha * 0.4f, 58);
			this.game.DrawQuadUI(this.position, 250f + this.anim_state4 * 250f, 35f, color, this.alpha, 62);
			this.game.DrawQuadUI(this.position + offset, 88f, 32f, this.game.C_ui_outline2, this.alpha, 74);
			Vector2 label_offset = Vector2.up * -48f;
			this.game.DrawQuadUI(this.position + label_offset, 700f, 16f, this.game.C_ui_backdrop2, this.alpha, 61);
			label_offset.y += 1f;
			this.DrawStringSmall(this.display_string, this.position + label_offset, 1.15f, StringOffset.CENTER, this.game.C_ui_highlight1);
			label_offset.y -= 30f;
			this.game.DrawQuadUI(this.position + label_offset, 500f, 14f, this.game.C_ui_backdrop1, this.alpha, 60);
			label_offset.y += 1f;
			this.DrawStringSmall("ACHIEVEMENT", this.position + label_offset, 1f, StringOffset.CENTER, this.game.C_ui_outline2);
			label_offset.y = 1f;
			this.DrawStringLargeOutline(this.display_string2, this.position + label_offset - offset, 1f, StringOffset.CENTER, this.game.C_ui_outline1, this.game.C_ui_highlight2);
		}

		/// <summary>
		/// Draws only once Update has set flash. The bar starts 250 units along y from position and
		/// moves back by anim_state3; major lines use a brighter bar and larger highlighted text 20
		/// units further left.
		/// </summary>
		public void DrawStoryScroll(bool major)
		{
			if (this.flash)
			{
				Vector2 offset = Vector2.up * (250f - this.anim_state3);
				this.game.DrawQuadUI(this.position + offset, 600f, 20f, (!major) ? this.game.C_ui_backdrop2 : this.game.C_ui_outline1, this.alpha, 62);
				// The wide glow band takes its alpha from anim_state2, the 0→1→0 triangle Update
				// builds.
				this.game.DrawQuadUI(this.position + offset, 800f, 40f, this.game.C_ui_highlight1, this.alpha * this.anim_state2, 58);
				offset.y += 1f;
				offset.x -= 400f;
				if (major)
				{
					offset.x -= 20f;
					this.DrawStringSmall(this.display_string, this.position + offset, 1.2f, StringOffset.LEFT, this.game.C_ui_highlight1);
				}
				else
				{
					this.DrawStringSmall(this.display_string, this.position + offset, 1.1f, StringOffset.LEFT, this.game.C_ui_outline2);
				}
			}
		}

		/// <summary>
		/// Lines shift in x by their y: offset x = (360 − y) × −0.25 − 40, so y 360 gives −40 and y
		/// 200 gives −80. Text is left-aligned 400 units left of the band center.
		/// </summary>
		public void DrawStoryText()
		{
			Vector2 offset = Vector2.right * ((360f - this.position.y) * -0.25f - 40f);
			this.game.DrawQuadUI(this.position + offset, 600f, 20f, this.game.C_ui_backdrop2, this.alpha, 62);
			this.game.DrawQuadUI(this.position + offset, 800f, 40f, this.game.C_ui_highlight1, this.alpha * this.anim_state2, 58);
			offset.y += 1f;
			offset.x -= 400f;
			this.DrawStringSmall(this.display_string, this.position + offset, 1.1f, StringOffset.LEFT, this.game.C_ui_outline2);
		}

		/// <summary>
		/// Two 800-wide bars 300 units either side of position in y, sliding in from −250 and out
		/// toward +250 with (1 − alpha)².
		/// </summary>
		public void DrawStoryBars()
		{
			this.anim_state4 = (1f - this.alpha) * (1f - this.alpha);
			Vector2 offset = Vector2.right * (this.anim_state4 * ((!this.fade_die) ? -250f : 250f));
			this.game.DrawQuadUI(this.position + offset - Vector2.up * 300f, 800f, 14f, this.game.C_ui_backdrop2, this.alpha, 60);
			this.game.DrawQuadUI(this.position + offset + Vector2.up * 300f, 800f, 14f, this.game.C_ui_backdrop2, this.alpha, 60);
		}

		/// <summary>
		/// anim_state4 is the slider value; the thumb sits at (anim_state4 − 1) × (button_large.x −
		/// 120), so 1 centers it on the track and 0 moves it the full range toward −x. anim_state
		/// pulses its color.
		/// </summary>
		public void DrawSliderControl()
		{
			float slide_range = this.game.button_large.x - 120f;
			Vector2 offset = Vector2.right * ((this.anim_state4 - 1f) * slide_range);
			this.game.DrawQuadUI(this.position, this.game.button_large.x, this.game.button_large.y - 5f, this.game.C_ui_backdrop1, this.alpha * 1f, 61);
			Color color = Color.Lerp(this.game.C_ui_outline2, this.game.C_ui_highlight1, this.anim_state);
			this.game.DrawQuadUI(this.position + offset, 70f, this.game.button_large.y - 20f, color, this.alpha * 0.9f, 61);
			this.DrawStringSmall(this.display_string, this.position - Vector2.up * 45f, 1.2f, StringOffset.CENTER, this.game.C_ui_outline1);
		}

		/// <summary>
		/// anim_state3 sets the thumb's share of SCROLLER_WIDTH and anim_state4, clamped to 0..1 in
		/// place, its position: (anim_state4 − 0.5) × (600 − width). E.g. anim_state3 0.25 gives
		/// width 150 and travel from −225 to +225.
		/// </summary>
		public void DrawScroller()
		{
			float x = SCROLLER_WIDTH * this.anim_state3;
			this.anim_state4 = Mathf.Clamp01(this.anim_state4);
			Vector2 offset = Vector2.right * ((this.anim_state4 - 0.5f) * (SCROLLER_WIDTH - x));
			this.game.DrawQuadUI(this.position, 330f, 14f, this.game.C_ui_backdrop1, this.alpha * 1f, 61);
			Color color = Color.Lerp(this.game.C_ui_outline2, this.game.C_ui_highlight2, this.anim_state);
			this.game.DrawQuadUI(this.position + offset, x * 0.5f, 8f, color, this.alpha * 1f, 60);
		}

		/// <summary>
		/// 19 rows 29 units apart, starting at position.y − 235; coming-soon rows get a placeholder
		/// only while game.dark_coming_soon is set, and every other row goes through
		/// DrawAchievement with its value passed through ConvertToScore.
		/// </summary>
		public void DrawAchievements()
		{
			Vector2 pos = this.position - Vector2.up * 235f;
			float row_spacing = 29f;
			Achievements achievements = this.game.achievements;
			for (int i = 0; i < 19; i++)
			{
				if (achievements.achieve_coming_soon[i] && this.game.dark_coming_soon)
				{
					this.game.DrawQuadUI(pos, 600f, 14f, this.game.C_ui_backdrop1, this.alpha * 0.8f, 60);
					this.DrawStringSmall("NEW ACHIEVEMENT COMING SOON", pos, 1.1f, StringOffset.CENTER, this.game.C_ui_outline1);
				}
				else
				{
					this.DrawAchievement(achievements.achieve_complete[i], achievements.achieve_vp[i], achievements.achieve_names[i], this.game.ConvertToScore(achievements.achieve_value[i]), pos);
				}
				pos.y += row_spacing;
			}
		}

		/// <summary>
		/// Completed rows get a wider pulsing band with name and value in highlight colors; the
		/// rest show the VP reward badge at −420 and move the name right to make room.
		/// </summary>
		public void DrawAchievement(bool achieved, int vp, string s, string s2, Vector2 pos)
		{
			Color color;
			Color text_color;
			if (achieved)
			{
				color = Color.Lerp(this.game.C_ui_outline1, this.game.C_ui_highlight1, this.anim_state);
				text_color = this.game.C_ui_highlight2;
				this.game.DrawQuadUI(pos, 700f, 16f, color, this.alpha, 61);
			}
			else
			{
				color = this.game.C_ui_backdrop1;
				text_color = this.game.C_ui_outline2;
				this.game.DrawQuadUI(pos, 600f, 14f, color, this.alpha * 0.8f, 60);
			}
			if (achieved)
			{
				this.DrawStringSmall(s, pos - Vector2.right * 475f, 1.1f, StringOffset.LEFT, text_color);
				this.DrawStringSmall(s2, pos + Vector2.right * 475f, 1f, StringOffset.RIGHT, this.game.C_ui_highlight1);
			}
			else
			{
				this.DrawVP(pos - Vector2.right * 420f, 1f, this.game.ConvertToScore(vp), true);
				this.DrawStringSmall(s, pos - Vector2.right * 355f, 1f, StringOffset.LEFT, text_color);
				this.DrawStringSmall(s2, pos + Vector2.right * 475f, 1f, StringOffset.RIGHT, text_color);
			}
		}

		/// <summary>
		/// special picks the arrow rotation, 0 or π; unlocked picks its color.
		/// </summary>
		public void DrawMenuForward()
		{
			this.anim_state4 = (1f - this.alpha) * (1f - this.alpha);
			Color color = Color.Lerp(this.game.C_ui_outline1, this.game.C_ui_highlight1, this.anim_state);
			Color arrow_color = (!this.unlocked) ? this.game.C_ui_outline1 : this.game.C_ui_highlight2;
			this.game.DrawQuadUI(this.position, this.game.button_small.x, this.game.button_small.y, color, this.alpha, 62);
			this.game.DrawQuadUIRotated(this.position, 24f, 28f, (!this.special) ? 3.1415927f : 0f, arrow_color, this.alpha, 63);
		}

		public void DrawMenuFade()
		{
			this.anim_state4 = (1f - this.alpha) * (1f - this.alpha);
			Color color = Color.Lerp(this.game.C_ui_outline1, this.game.C_ui_highlight1, this.anim_state);
			this.game.DrawQuadUI(this.position, this.game.button_small.x, this.game.button_small.y, color, this.alpha, 62);
			this.DrawStringSmall(this.display_string, this.position, 1.5f, StringOffset.CENTER, this.game.C_ui_highlight2);
		}

		/// <summary>
		/// anim_state2 and anim_state3 serve as the image quad's width and height and special2 as
		/// its last DrawQuadUI argument; Update only decays anim_state for this type, so these come
		/// from whoever set up the element.
		/// </summary>
		public void DrawMenuImage()
		{
			this.anim_state4 = (1f - this.alpha) * (1f - this.alpha);
			Vector2 offset = Vector2.right * (this.anim_state4 * ((!this.fade_die) ? -200f : 200f));
			Color color = Color.Lerp(this.game.C_ui_backdrop2, this.game.C_ui_highlight1, this.anim_state);
			Color image_color = (!this.unlocked) ? this.game.C_ui_outline1 : this.game.C_ui_highlight2;
			this.game.DrawQuadUI(this.position + offset, this.game.button_wave.x - 10f, this.game.button_wave.y - 10f, color, this.alpha, 61);
			this.game.DrawQuadUI(this.position + offset, this.anim_state2, this.anim_state3, image_color, this.alpha, this.special2);
		}

		/// <summary>
		/// special picks the large button with text at 1.3 or a half-width small one at 0.9; with
		/// an empty display_string an icon quad is drawn instead, with special2 or 77 as its last
		/// argument.
		/// </summary>
		public void DrawMenuCrystal()
		{
			this.anim_state4 = (1f - this.alpha) * (1f - this.alpha);
			Vector2 offset = Vector2.right * (this.anim_state4 * ((!this.fade_die) ? -200f : 200f));
			Color color = Color.Lerp(this.game.C_ui_outline1, this.game.C_ui_highlight1, this.anim_state);
			if (this.special)
			{
				this.game.DrawQuadUI(this.position + offset, this.game.button_large.x, this.game.button_large.y, color, this.alpha, 62);
				if (this.display_string != string.Empty)
				{
					this.DrawStringSmall(this.display_string, this.position + offset, 1.3f, StringOffset.CENTER, this.game.C_ui_highlight2);
				}
				else
				{
					this.game.DrawQuadUI(this.position + offset, 32f, 32f, this.game.C_ui_highlight2, this.alpha, this.special2);
				}
			}
			else
			{
				this.game.DrawQuadUI(this.position + offset, this.game.button_small.x * 0.5f, this.game.button_small.y, color, this.alpha, 62);
				if (this.display_string != string.Empty)
				{
					this.DrawStringSmall(this.display_string, this.position + offset, 0.9f, StringOffset.CENTER, this.game.C_ui_highlight2);
				}
				else
				{
					this.game.DrawQuadUI(this.position + offset, 25f, 25f, this.game.C_ui_highlight2, this.alpha, 77);
				}
			}
		}

		/// <summary>
		/// Unlocked items pulse with anim_state; locked ones use the slow anim_state3 pulse from
		/// Update plus an extra 300-wide band. The label below is chosen by special first, then by
		/// unlocked.
		/// </summary>
		public void DrawUnlock()
		{
			Color color;
			Color c;
			if (this.unlocked)
			{
				color = Color.Lerp(this.game.C_ui_outline1, this.game.C_ui_highlight1, this.anim_state);
				c = this.game.C_ui_highlight2;
			}
			else
			{
				color = this.game.C_ui_backdrop2;
				c = this.game.C_ui_outline2;
				color = Color.Lerp(this.game.C_ui_backdrop2, this.game.C_ui_highlight1, this.anim_state3);
				this.game.DrawQuadUI(this.position, 300f, 13f, color, this.alpha * 0.8f, 48);
			}
			this.game.DrawQuadUI(this.position, this.game.button_small.x + 20f, this.game.button_small.y - 3f, color, this.alpha, 61);
			this.DrawStringSmall(this.display_string, this.position, 1.4f, StringOffset.CENTER, c);
			if (this.special)
			{
				color = this.game.C_ui_backdrop1;
				this.game.DrawQuadUI(this.position + Vector2.up * 40f, 200f, 18f, color, this.alpha, 60);
				color = this.game.C_ui_outline2;
				this.DrawStringSmall("COMING SOON", this.position + Vector2.up * 41f, 1f, StringOffset.CENTER, color);
			}
			else if (this.unlocked)
			{
				this.DrawVP(this.position + Vector2.up * 42f, 1f, this.display_string2, true);
			}
			else
			{
				color = this.game.C_ui_backdrop1;
				this.game.DrawQuadUI(this.position + Vector2.up * 40f, 200f, 18f, color, this.alpha, 60);
				color = this.game.C_ui_outline2;
				this.DrawStringSmall("UNLOCKED", this.position + Vector2.up * 41f, 1f, StringOffset.CENTER, color);
			}
		}

		/// <summary>
		/// Badge for a point value: an optional 200 × 20 backdrop, a 49.5 × 18 plate and centered
		/// text, all scaled by scl. pos is a struct copy, so the 1-unit text nudge does not reach
		/// the caller.
		/// </summary>
		public void DrawVP(Vector2 pos, float scl, string vp_string, bool backdrop)
		{
			Color c;
			if (backdrop)
			{
				c = this.game.C_ui_outline1;
				this.game.DrawQuadUI(pos, 200f * scl, 20f * scl, c, this.alpha, 62);
			}
			c = this.game.C_ui_outline2;
			this.game.DrawQuadUI(pos, 49.5f * scl, 18f * scl, c, this.alpha, 74);
			c = this.game.C_ui_highlight2;
			pos.y += 1f;
			this.DrawStringSmall(vp_string, pos, 0.9f * scl, StringOffset.CENTER, c);
		}

		/// <summary>
		/// A header plus optional subtitles 40 units either side in y, each only if its string is
		/// non-empty; the group slides in from −250 and out toward +250 with (1 − alpha)².
		/// </summary>
		public void DrawScreenTitle()
		{
			this.anim_state4 = (1f - this.alpha) * (1f - this.alpha);
			Vector2 offset = Vector2.right * (this.anim_state4 * ((!this.fade_die) ? -250f : 250f));
			this.DrawHeader(this.position + offset, this.display_string, this.anim_state);
			if (this.display_string2 != string.Empty)
			{
				this.game.DrawQuadUI(this.position + offset - Vector2.up * 40f, 450f, 16f, this.game.C_ui_backdrop1, this.alpha, 60);
				this.DrawStringSmall(this.display_string2, this.position + offset - Vector2.up * 39f, 1.2f, StringOffset.CENTER, this.game.C_ui_outline2);
			}
			if (this.display_string3 != string.Empty)
			{
				this.game.DrawQuadUI(this.position + offset + Vector2.up * 40f, 450f, 16f, this.game.C_ui_backdrop1, this.alpha, 60);
				this.DrawStringSmall(this.display_string3, this.position + offset + Vector2.up * 41f, 1.2f, StringOffset.CENTER, this.game.C_ui_outline2);
			}
		}

		/// <summary>
		/// Two 700-wide rules 185 units either side of position, with a wider 550-unit slide.
		/// </summary>
		public void DrawSelectBackdrop()
		{
			this.anim_state4 = (1f - this.alpha) * (1f - this.alpha);
			Vector2 offset = Vector2.right * (this.anim_state4 * ((!this.fade_die) ? -550f : 550f));
			Color c = this.game.C_ui_outline1;
			this.game.DrawQuadUI(this.position + offset + Vector2.up * 185f, 700f, 6f, c, this.alpha * 0.8f, 60);
			this.game.DrawQuadUI(this.position + offset - Vector2.up * 185f, 700f, 6f, c, this.alpha * 0.8f, 60);
		}

		/// <summary>
		/// Locked items use backdrop colors for the number and captions; unlocked ones brighten
		/// while flash is set, which also draws a pulsing inner quad.
		/// </summary>
		public void DrawWaveItem()
		{
			this.anim_state4 = (1f - this.alpha) * (1f - this.alpha);
			Vector2 offset = Vector2.right * (this.anim_state4 * ((!this.fade_die) ? -350f : 350f));
			Color color = (!this.unlocked) ? this.game.C_ui_backdrop1 : this.game.C_ui_backdrop2;
			this.game.DrawQuadUI(this.position + offset, this.game.button_wave.x * 1.1f, this.game.button_wave.y * 1f, color, this.alpha * 1f, 62);
			if (this.flash)
			{
				color = Color.Lerp(this.game.C_ui_highlight1, this.game.C_ui_outline2, this.anim_state);
				this.game.DrawQuadUI(this.position + offset, this.game.button_wave.x * 1f, this.game.button_wave.y * 0.9f, color, this.alpha * 0.7f, 60);
			}
			Color caption_color;
			if (this.unlocked)
			{
				color = ((!this.flash) ? this.game.C_ui_highlight1 : this.game.C_ui_highlight2);
				caption_color = ((!this.flash) ? this.game.C_ui_outline1 : this.game.C_ui_outline2);
			}
			else
			{
				color = this.game.C_ui_backdrop1;
				caption_color = this.game.C_ui_backdrop1;
			}
			offset.y = -20f;
			this.DrawStringSmall(this.display_string, this.position + offset, 2f, StringOffset.CENTER, color);
			offset.y = 15f;
			this.DrawStringSmall("POINTS", this.position + offset, 0.75f, StringOffset.CENTER, caption_color);
			offset.y = 35f;
			this.DrawStringSmall(this.display_string2, this.position + offset, 1f, StringOffset.CENTER, caption_color);
		}

		/// <summary>
		/// anim_state3 sets arrow visibility from game.mode_select_scroll. With special false it is
		/// fully shown at scroll ≥ 0 and fades to 0 by −320 (−160 gives 0.5); with special true it
		/// is fully shown at scroll ≤ −MS_PAGE_WIDTH and fades to 0 over the next 320.
		/// </summary>
		public void DrawModeArrow()
		{
			this.anim_state4 = (1f - this.alpha) * (1f - this.alpha);
			Vector2 offset = Vector2.right * (this.anim_state4 * ((!this.fade_die) ? -350f : 350f));
			Color color = Color.Lerp(this.game.C_ui_highlight1, this.game.C_ui_outline1, this.anim_state);
			if (!this.special)
			{
				if (this.game.mode_select_scroll < 0f)
				{
					this.anim_state3 = Mathf.Max(0f, 1f + this.game.mode_select_scroll / 320f);
				}
				else
				{
					this.anim_state3 = 1f;
				}
			}
			else if (this.game.mode_select_scroll > -this.game.MS_PAGE_WIDTH)
			{
				this.anim_state3 = Mathf.Max(0f, 1f - (this.game.mode_select_scroll + this.game.MS_PAGE_WIDTH) / 320f);
			}
			else
			{
				this.anim_state3 = 1f;
			}
			this.game.DrawQuadUIRotated(this.position + offset, 21f, 24f, (!this.special) ? 3.1415927f : 0f, color, this.alpha * this.anim_state3, 63);
		}

		/// <summary>
		/// Two score panels at −300 and +300 that move with mode_select_scroll plus the fade slide.
		/// </summary>
		public void DrawModeScore()
		{
			this.anim_state4 = (1f - this.alpha) * (1f - this.alpha);
			Vector2 offset = Vector2.right * (this.game.mode_select_scroll + this.anim_state4 * ((!this.fade_die) ? -350f : 350f));
			offset.x -= 300f;
			this.game.DrawQuadUI(this.position + offset, 350f, 18f, this.game.C_ui_backdrop0, this.alpha, 60);
			offset.y += 1f;
			this.DrawStringSmall(this.display_string, this.position + offset, 1.2f, StringOffset.CENTER, this.game.C_ui_outline2);
			offset.y = -25f;
			this.DrawStringSmall("HIGH 1-LIFE SCORE", this.position + offset, 0.9f, StringOffset.CENTER, this.game.C_ui_outline1);
			offset.x += 600f;
			offset.y = 0f;
			this.game.DrawQuadUI(this.position + offset, 350f, 18f, this.game.C_ui_backdrop0, this.alpha, 60);
			offset.y += 1f;
			this.DrawStringSmall(this.display_string2, this.position + offset, 1.2f, StringOffset.CENTER, this.game.C_ui_outline2);
			offset.y = -25f;
			this.DrawStringSmall("COMPOSITE SCORE", this.position + offset, 0.9f, StringOffset.CENTER, this.game.C_ui_outline1);
		}

		/// <summary>
		/// Items with special set are hidden while dark_coming_soon is on; the rest move with
		/// mode_select_scroll plus the fade slide.
		/// </summary>
		public void DrawModeItem()
		{
			if (this.game.dark_coming_soon && this.special)
			{
				return;
			}
			this.anim_state4 = (1f - this.alpha) * (1f - this.alpha);
			Vector2 offset = Vector2.right * (this.game.mode_select_scroll + this.anim_state4 * ((!this.fade_die) ? -350f : 350f));
			Color color = (!this.unlocked) ? this.game.C_ui_backdrop1 : this.game.C_ui_backdrop2;
			offset.y = 75f;
			this.game.DrawQuadUI(this.position + offset, this.game.button_mode.x - 20f, 14f, this.game.C_ui_backdrop1, this.alpha, 60);
			this.DrawStringSmall(this.display_string3, this.position + offset + Vector2.up * 1f, 1f, StringOffset.CENTER, ((!this.unlocked) ? this.game.C_ui_outline1 : this.game.C_ui_outline2));
			// special3 shows an unlock-early panel in place of the normal card, with a world name
			// from GetStartWave(special2 − 1) and a cost from GetModeUnlockCost(special2 − 1),
			// both indexed one below special2, and returns.
			if (this.special3)
			{
				offset.y = -45f;
				this.DrawStringSmall(this.game.GetWorldName2(this.game.GetStartWave(this.special2 - 1), this.special), this.position + offset, 0.9f, StringOffset.CENTER, this.game.C_ui_outline2);
				offset.y = -22f;
				this.game.DrawQuadUI(this.position + offset, this.game.button_mode.x - 20f, 15f, this.game.C_ui_backdrop1, this.alpha, 60);
				this.DrawStringSmall("UNLOCK EARLY", this.position + offset, 0.9f, StringOffset.CENTER, this.game.C_ui_outline2);
				offset.y = 25f;
				this.game.DrawQuadUI(this.position + offset, this.game.button_mode.x - 10f, 35f, this.game.C_ui_backdrop2, this.alpha, 62);
				if (this.flash)
				{
					color = this.game.C_ui_highlight1;
					this.game.DrawQuadUI(this.position + offset, this.game.button_mode.x - 10f, 35f, color, this.alpha * (0.5f + 0.5f * this.anim_state), 61);
				}
				this.DrawVP(this.position + offset, 1.8f, this.game.ConvertToScore(this.game.GetModeUnlockCost(this.special2 - 1)), false);
				return;
			}
			offset.y = -5f;
			this.game.DrawQuadUI(this.position + offset, this.game.button_mode.x, this.game.button_mode.y, color, this.alpha * 0.8f, 62);
			if (this.flash)
			{
				color = this.game.C_ui_highlight1;
				this.game.DrawQuadUI(this.position + offset, this.game.button_mode.x, this.game.button_mode.y, color, this.alpha * (0.5f + 0.5f * this.anim_state), 61);
			}
			if (this.unlocked && !this.special3)
			{
				color = this.game.C_ui_highlight2;
			}
			else
			{
				color = this.game.C_ui_backdrop1;
			}
			offset.y = -20f;
			// display_string2 is rewritten on every draw: empty when special2 is 6, which also
			// moves the name 20 units, otherwise special2 as text.
			if (this.special2 == 6)
			{
				offset.y += 20f;
				this.display_string2 = string.Empty;
			}
			else
			{
				this.display_string2 = this.special2.ToString();
			}
			if (this.special)
			{
				offset.y -= 15f;
				this.DrawStringSmall("DARK", this.position + offset, 1.2f, StringOffset.CENTER, color);
				offset.y += 30f;
				this.DrawStringSmall(this.display_string, this.position + offset, 1.2f, StringOffset.CENTER, color);
			}
			else
			{
				this.DrawStringSmall(this.display_string, this.position + offset, 1.2f, StringOffset.CENTER, color);
			}
			offset.y += 38f;
			this.DrawStringSmall(this.display_string2, this.position + offset, 2f, StringOffset.CENTER, color);
		}

		/// <summary>
		/// Two columns 200 units either side of RGame.SCREEN_CENTER, each with half of the preset
		/// upgrades 70 apart, then best score on the left and highest wave on the right, both
		/// indexed by game.survival_mode_num.
		/// </summary>
		public void DrawSurvivalInfo()
		{
			Vector2 pos;
			pos.x = RGame.SCREEN_CENTER.x - 200f;
			pos.y = RGame.SCREEN_CENTER.y - 220f;
			for (int i = 0; i < RGame.MAX_UPGRADES / 2; i++)
			{
				this.DrawUpgradeMinor(pos, this.game.preset_upgrades[i], i, this.anim_state);
				pos.y += 70f;
			}
			pos.y -= 20f;
			this.DrawStringSmall("BEST SCORE", pos, 0.9f, StringOffset.CENTER, this.game.C_ui_outline1);
			pos.y += 30f;
			this.game.DrawQuadUI(pos, 200f, 15f, this.game.C_ui_backdrop1, this.alpha, 60);
			this.DrawStringSmall(this.game.ConvertToScore(this.game.survival_score[this.game.survival_mode_num]), pos, 1f, StringOffset.CENTER, this.game.C_ui_highlight1);
			pos.x = RGame.SCREEN_CENTER.x + 200f;
			pos.y = RGame.SCREEN_CENTER.y - 220f;
			for (int j = RGame.MAX_UPGRADES / 2; j < RGame.MAX_UPGRADES; j++)
			{
				this.DrawUpgradeMinor(pos, this.game.preset_upgrades[j], j, this.anim_state);
				pos.y += 70f;
			}
			pos.y -= 20f;
			this.DrawStringSmall("HIGHEST WAVE", pos, 0.9f, StringOffset.CENTER, this.game.C_ui_outline1);
			pos.y += 30f;
			this.game.DrawQuadUI(pos, 200f, 15f, this.game.C_ui_backdrop1, this.alpha, 60);
			this.DrawStringSmall(this.game.ConvertToScore(this.game.survival_wave[this.game.survival_mode_num]), pos, 1f, StringOffset.CENTER, this.game.C_ui_highlight1);
		}

		/// <summary>
		/// Draws a label at y − 30, then four pips 40 apart starting 60 left of pos; the first
		/// points pips are filled and grow with blink.
		/// </summary>
		public void DrawUpgradeMinor(Vector2 pos, int points, int upgrade_slot, float blink)
		{
			Player player = this.game.player_manager.player[0];
			Vector2 draw_pos = pos - Vector2.up * 30f;
			this.game.DrawQuadUI(draw_pos, 200f, 13f, this.game.C_ui_backdrop1, this.alpha, 60);
			this.DrawStringSmall(player.upgrade_string[upgrade_slot], draw_pos, 0.9f, StringOffset.CENTER, this.game.C_ui_outline1);
			draw_pos = pos - Vector2.right * 60f;
			float full_size = 16f + blink * 1f;
			Color color = Color.Lerp(this.game.C_ui_highlight1, this.game.C_ui_highlight2, blink);
			for (int i = 0; i < 4; i++)
			{
				if (points > i)
				{
					this.game.DrawQuadUI(draw_pos, full_size, full_size, color, this.alpha, 56);
				}
				else
				{
					this.game.DrawQuadUI(draw_pos, 15f, 15f, this.game.C_ui_backdrop2, this.alpha, 75);
				}
				draw_pos.x += 40f;
			}
		}

		/// <summary>
		/// special marks a priced item showing 250 via ConvertToScore, drawn differently by
		/// unlocked; special and locked items both get the muted footer colors.
		/// </summary>
		public void DrawSurvivalItem()
		{
			this.anim_state4 = (1f - this.alpha) * (1f - this.alpha);
			Vector2 offset = Vector2.right * (this.anim_state4 * ((!this.fade_die) ? -350f : 350f));
			Color color = (!this.unlocked) ? this.game.C_ui_backdrop0 : this.game.C_ui_backdrop1;
			if (this.flash)
			{
				color = this.game.C_ui_highlight1;
				this.game.DrawQuadUI(this.position + offset + Vector2.up * (this.game.button_mode.y - 8f), this.game.button_mode.x, 4f, color, this.alpha, 60);
				this.game.DrawQuadUI(this.position + offset - Vector2.up * (this.game.button_mode.y - 8f), this.game.button_mode.x, 4f, color, this.alpha, 60);
			}
			this.game.DrawQuadUI(this.position + offset, this.game.button_mode.x, this.game.button_mode.y, color, this.alpha * 0.8f, 60);
			if (this.unlocked && !this.special)
			{
				color = this.game.C_ui_highlight2;
			}
			else
			{
				color = this.game.C_ui_backdrop1;
			}
			this.DrawStringSmall("SURVIVAL", this.position + offset - Vector2.up * 45f, 1f, StringOffset.CENTER, color);
			this.DrawStringLarge(this.display_string, this.position + offset + Vector2.up * 5f, 1.5f, StringOffset.CENTER, color);
			if (this.special)
			{
				if (this.unlocked)
				{
					this.game.DrawQuadUI(this.position + offset, this.game.button_mode.x - 10f, 35f, this.game.C_ui_outline1, this.alpha, 61);
					this.DrawVP(this.position + offset, 1.8f, this.game.ConvertToScore(250L), false);
				}
				else
				{
					this.game.DrawQuadUI(this.position + offset, this.game.button_mode.x - 10f, 35f, this.game.C_ui_backdrop2, this.alpha, 62);
					this.game.DrawQuadUI(this.position + offset, 79.200005f, 28.800001f, this.game.C_ui_backdrop2, this.alpha, 74);
					this.DrawStringSmall(this.game.ConvertToScore(250L), this.position + offset, 1.4f, StringOffset.CENTER, this.game.C_ui_outline2);
				}
			}
			offset.y = 60f;
			this.game.DrawQuadUI(this.position + offset, this.game.button_mode.x - 10f, 15f, (!this.unlocked || this.special) ? this.game.C_ui_outline1 : this.game.C_ui_highlight1, this.alpha, 60);
			this.DrawStringSmall(this.display_string2, this.position + offset, 1f, StringOffset.CENTER, (!this.unlocked || this.special) ? this.game.C_ui_backdrop2 : this.game.C_ui_backdrop1);
		}

		/// <summary>
		/// Same color logic as DrawWaveItem on a 0.9 × 0.7 button_mode-sized card.
		/// </summary>
		public void DrawDifficultyItem()
		{
			this.anim_state4 = (1f - this.alpha) * (1f - this.alpha);
			Vector2 offset = Vector2.right * (this.anim_state4 * ((!this.fade_die) ? -350f : 350f));
			Color color = (!this.unlocked) ? this.game.C_ui_backdrop1 : this.game.C_ui_backdrop2;
			this.game.DrawQuadUI(this.position + offset, this.game.button_mode.x * 0.9f, this.game.button_mode.y * 0.7f, color, this.alpha * 1f, 62);
			if (this.flash)
			{
				color = Color.Lerp(this.game.C_ui_highlight1, this.game.C_ui_outline2, this.anim_state);
				this.game.DrawQuadUI(this.position + offset, this.game.button_mode.x * 0.85f, this.game.button_mode.y * 0.63f, color, this.alpha * 0.7f, 60);
			}
			Color caption_color;
			if (this.unlocked)
			{
				color = ((!this.flash) ? this.game.C_ui_highlight1 : this.game.C_ui_highlight2);
				caption_color = ((!this.flash) ? this.game.C_ui_outline1 : this.game.C_ui_outline2);
			}
			else
			{
				color = this.game.C_ui_backdrop1;
				caption_color = this.game.C_ui_backdrop1;
			}
			offset.y = -20f;
			this.DrawStringSmall(this.display_string, this.position + offset, 1.5f, StringOffset.CENTER, color);
			offset.y = 30f;
			this.DrawStringSmall(this.display_string2, this.position + offset, 1f, StringOffset.CENTER, caption_color);
		}

		/// <summary>
		/// The header shows upgrade_points and pulses only while points remain. Slots below
		/// MAX_UPGRADES / 2 go in the left column and the rest in the right, with row slot % 5;
		/// e.g. slot 7 lands on row 2.
		/// </summary>
		public void DrawUpgradePlayer()
		{
			this.anim_state4 = (1f - this.alpha) * (1f - this.alpha);
			Vector2 pos = this.position - Vector2.up * 276f;
			Player player = this.game.player_manager.player[0];
			int upgrade_points = player.upgrade_points;
			Color color = (upgrade_points <= 0) ? this.game.C_ui_backdrop0 : this.game.C_ui_backdrop1;
			this.game.DrawQuadUI(pos, 600f, 14f, color, this.alpha, 60);
			color = ((upgrade_points <= 0) ? this.game.C_ui_outline1 : Color.Lerp(this.game.C_ui_highlight1, this.game.C_ui_highlight2, this.anim_state2));
			this.DrawStringSmall("UPGRADE POINTS: " + upgrade_points.ToString(), pos + Vector2.up * 1f, 1f, StringOffset.CENTER, color);
			for (int i = 0; i < RGame.MAX_UPGRADES / 2; i++)
			{
				pos.x = this.game.US_LEFT_COLUMN;
				pos.y = this.game.US_ROW_TOP + this.game.US_ROW_SPACING * (float)(i % 5);
				this.DrawUpgradePoints(pos, player.upgrade[i], i, this.anim_state2);
			}
			for (int j = RGame.MAX_UPGRADES / 2; j < RGame.MAX_UPGRADES; j++)
			{
				pos.x = this.game.US_RIGHT_COLUMN;
				pos.y = this.game.US_ROW_TOP + this.game.US_ROW_SPACING * (float)(j % 5);
				this.DrawUpgradePoints(pos, player.upgrade[j], j, this.anim_state2);
			}
			pos.x = 640f;
			// Bottom bar at (640, 670) tinted by anim_state3, which Update decays toward 0.
			pos.y = 670f;
			color = Color.Lerp(this.game.C_ui_backdrop0, this.game.C_ui_outline1, this.anim_state3);
			this.game.DrawQuadUI(pos, 800f, 34f, color, this.alpha, 60);
		}

		/// <summary>
		/// One upgrade row: the label is right-aligned for left-column slots and left-aligned for
		/// right-column ones, then a slot box, then level boxes drawn only for levels below
		/// game.MaxUpgrade().
		/// </summary>
		public void DrawUpgradePoints(Vector2 pos, int points, int upgrade_slot, float blink)
		{
			Player player = this.game.player_manager.player[0];
			Vector2 offset = Vector2.up * (this.game.US_BUTTON_SIZE + 8f);
			this.game.DrawQuadUI(pos - offset, 340f, 12f, this.game.C_ui_backdrop0, this.alpha, 60);
			if (upgrade_slot < RGame.MAX_UPGRADES / 2)
			{
				this.DrawStringSmall(player.upgrade_string[upgrade_slot], pos - offset + Vector2.right * (this.game.US_COLUMN_SPACING * 3.75f), 1f, StringOffset.RIGHT, this.game.C_ui_outline1);
			}
			else
			{
				this.DrawStringSmall(player.upgrade_string[upgrade_slot], pos - offset - Vector2.right * (this.game.US_COLUMN_SPACING * 3.75f), 1f, StringOffset.LEFT, this.game.C_ui_outline1);
			}
			offset = Vector2.right * (this.game.US_COLUMN_SPACING * -4.5f);
			Color c;
			if (points > 0)
			{
				c = this.game.C_ui_outline1;
				this.game.DrawQuadUI(pos + offset, 27f, 27f, c, this.alpha, 75);
			}
			else
			{
				this.game.DrawQuadUI(pos + offset, 27f, 27f, this.game.C_ui_backdrop1, this.alpha, 75);
				// upgrade_column 0 selects the slot box itself; columns 1 to 4 select level boxes,
				// hence the i == upgrade_column − 1 test below.
				if (this.game.upgrade_column == 0 && upgrade_slot == this.game.upgrade_select)
				{
					this.game.DrawQuadUI(pos + offset, 32f, 32f, this.game.C_ui_backdrop1, this.alpha, 75);
				}
			}
			offset.x += this.game.US_COLUMN_SPACING * 1.5f;
			for (int i = 0; i < 4; i++)
			{
				int level_cost = 0;
				int total_cost = 0;
				if (i < this.game.MaxUpgrade())
				{
					level_cost = player.UpgradeCostLevel(upgrade_slot, i);
					total_cost = player.TotalCost(upgrade_slot, i);
					// Bought levels (points > i) pulse with blink; others are bright only when
					// upgrade_points covers TotalCost for that level, e.g. 3 points against 4
					// draws it dimmed. Each box is labeled with UpgradeCostLevel.
					if (points > i)
					{
						c = Color.Lerp(this.game.C_ui_highlight2, this.game.C_ui_outline2, blink);
						this.game.DrawQuadUI(pos + offset, 44f + blink * 2f, 44f + blink * 2f, c, this.alpha, 56);
						c = this.game.C_ui_highlight1;
						c.a = this.alpha;
						this.game.DrawStringAlignCenter(level_cost.ToString(), pos + offset, this.game.US_BUTTON_SIZE * 0.6f, c);
					}
					else
					{
						c = ((player.upgrade_points < total_cost) ? this.game.C_ui_backdrop0 : this.game.C_ui_outline1);
						this.game.DrawQuadUI(pos + offset, 42f, 42f, c, this.alpha, 75);
						c = ((player.upgrade_points < total_cost) ? this.game.C_ui_backdrop1 : this.game.C_ui_outline2);
						c.a = this.alpha;
						this.game.DrawStringAlignCenter(level_cost.ToString(), pos + offset, this.game.US_BUTTON_SIZE * 0.5f, c);
					}
					// The cursor frame reuses c, the label color just chosen, so it matches the
					// box state.
					if (i == this.game.upgrade_column - 1 && upgrade_slot == this.game.upgrade_select)
					{
						this.game.DrawQuadUI(pos + offset, 49f, 49f, c, this.alpha, 75);
					}
				}
				offset.x += this.game.US_COLUMN_SPACING * 2f;
			}
		}

		/// <summary>
		/// Faint stacked stats: wave and world name, difficulty with ScoreMultiplier, total score,
		/// then chapter score and victory points as pairs 300 units out. Large lines use BG_FADE2,
		/// small ones BG_FADE1, on top of alpha.
		/// </summary>
		public void DrawBackgroundUI()
		{
			Vector2 offset = Vector2.up * -130f;
			string s = "WAVE " + this.game.GetWaveNumName(this.game.wave_num);
			this.DrawStringLarge(s, this.position + offset, 1.25f, StringOffset.CENTER, this.game.C_ui_backdrop1, this.BG_FADE2);
			offset.y -= 40f;
			s = this.game.GetWorldName(this.game.wave_num);
			this.DrawStringLarge(s, this.position + offset, 0.5f, StringOffset.CENTER, this.game.C_ui_backdrop1, this.BG_FADE1);
			offset.y += 80f;
			this.DrawStringLarge(this.game.d_name[this.game.difficulty] + " - " + this.game.ScoreMultiplier().ToString() + "X", this.position + offset, 0.5f, StringOffset.CENTER, this.game.C_ui_backdrop1, this.BG_FADE1);
			offset.y += 80f;
			this.DrawStringLarge("TOTAL SCORE", this.position + offset, 0.5f, StringOffset.CENTER, this.game.C_ui_backdrop1, this.BG_FADE1);
			offset.y += 40f;
			this.DrawStringLarge(this.game.ConvertToScore(this.game.score_total), this.position + offset, 1.25f, StringOffset.CENTER, this.game.C_ui_backdrop1, this.BG_FADE2);
			offset.y += 80f;
			offset.x = -300f;
			this.DrawStringLarge("CHAPTER SCORE", this.position + offset, 0.5f, StringOffset.LEFT, this.game.C_ui_backdrop1, this.BG_FADE1);
			offset.x = 300f;
			this.DrawStringLarge(this.game.ConvertToScore(this.game.score_chapter), this.position + offset, 0.5f, StringOffset.RIGHT, this.game.C_ui_backdrop1, this.BG_FADE1);
			offset.y += 50f;
			offset.x = -300f;
			this.DrawStringLarge("VICTORY POINTS", this.position + offset, 0.5f, StringOffset.LEFT, this.game.C_ui_backdrop1, this.BG_FADE1);
			offset.x = 300f;
			this.DrawStringLarge(this.game.ConvertToScore(this.game.victory_points), this.position + offset, 0.5f, StringOffset.RIGHT, this.game.C_ui_backdrop1, this.BG_FADE1);
		}

		/// <summary>
		/// Header 280 units less in y than position, then the achievement list.
		/// </summary>
		public void DrawScoreboard()
		{
			Vector2 offset = Vector2.zero;
			offset = Vector2.up * -280f;
			this.DrawHeader(this.position + offset, "ACHIEVEMENTS", this.anim_state);
			this.DrawAchievements();
		}

		/// <summary>
		/// An outline bar, a half-alpha inner bar whose color follows pulse, and centered title
		/// text.
		/// </summary>
		public void DrawHeader(Vector2 pos, string s, float pulse)
		{
			this.game.DrawQuadUI(pos, 750f, 26f, this.game.C_ui_outline2, this.alpha, 62);
			Color color = Color.Lerp(this.game.C_ui_backdrop2, this.game.C_ui_highlight1, pulse);
			this.game.DrawQuadUI(pos, 600f, 20f, color, this.alpha * 0.5f, 60);
			this.DrawStringSmall(s, pos, 1.4f, StringOffset.CENTER, this.game.C_ui_highlight2);
		}

		/// <summary>
		/// The offset uses anim_state4 as left by the previous call, since it is recomputed only
		/// after the offset; the slide reaches button_large.x either way.
		/// </summary>
		public void DrawMediumMenuItem()
		{
			Vector2 offset = Vector2.right * (this.anim_state4 * ((!this.fade_die) ? (-this.game.button_large.x) : this.game.button_large.x));
			Color color = Color.Lerp(this.game.C_ui_backdrop2, this.game.C_ui_highlight1, this.anim_state);
			this.game.DrawQuadUI(this.position + offset, this.game.button_large.x, this.game.button_large.y, color, this.alpha, 62);
			color = this.game.C_ui_outline2;
			if (this.flash)
			{
				color = this.game.C_ui_highlight1;
				this.game.DrawQuadUI(this.position + offset, this.game.button_large.x, this.game.button_large.y, color, this.alpha, 61);
			}
			// special draws an empty VP plate at scale 1.85 under the text.
			if (this.special)
			{
				this.DrawVP(this.position + offset, 1.85f, string.Empty, false);
			}
			this.anim_state4 = (1f - this.alpha) * (1f - this.alpha);
			if (this.unlocked)
			{
				this.DrawStringSmall(this.display_string, this.position + offset + Vector2.up * 1f, 2f, StringOffset.CENTER, this.game.C_ui_highlight2);
			}
			else
			{
				this.DrawStringSmall(this.display_string, this.position + offset + Vector2.up * 1f, 2f, StringOffset.CENTER, this.game.C_ui_outline1);
			}
		}

		public void DrawMenuItem()
		{
			this.anim_state4 = (1f - this.alpha) * (1f - this.alpha);
			this.DrawMenuItem2(this.display_string, this.position, this.flash, this.unlocked, this.anim_state, 1f, this.anim_state4);
		}

		/// <summary>
		/// slide is the (1 − alpha)² factor from DrawMenuItem, moving the button up to
		/// button_small.x; the flash overlay alpha is alpha × (0.5 + 0.5 × pulse).
		/// </summary>
		public void DrawMenuItem2(string s, Vector2 pos, bool flash, bool unlocked, float pulse, float growth, float slide)
		{
			Color c = this.game.C_ui_backdrop2;
			Vector2 size = Vector2.zero;
			Vector2 b = Vector2.right * (slide * ((!this.fade_die) ? (-this.game.button_small.x) : this.game.button_small.x));
			size.x = this.game.button_small.x;
			size.y = this.game.button_small.y;
			c.a = this.alpha;
			this.game.DrawQuad(pos + b, size, c, 62);
			c = this.game.C_ui_outline2;
			if (flash)
			{
				c = this.game.C_ui_highlight1;
				c.a = this.alpha * (0.5f + 0.5f * pulse);
				this.game.DrawQuad(pos + b, size, c, 61);
			}
			// special2 1 adds an empty VP plate at this.position plus b rather than at pos;
			// special2 2 adds a NEW! tag 38 units less in y on unlocked items.
			if (this.special2 == 1)
			{
				this.DrawVP(this.position + b, 1.5f, string.Empty, false);
			}
			// special forces the dimmed text color even on unlocked items.
			if (unlocked && !this.special)
			{
				this.DrawStringSmall(s, pos + b - Vector2.right * 0f, 1.5f, StringOffset.CENTER, this.game.C_ui_highlight2);
				if (this.special2 == 2)
				{
					this.game.DrawQuadUI(pos + b - Vector2.up * 38f, 150f, 13f, this.game.C_ui_highlight2, this.alpha, 60);
					this.DrawStringSmall("NEW!", pos + b - Vector2.up * 38f, 0.8f, StringOffset.CENTER, this.game.C_ui_backdrop1);
				}
			}
			else
			{
				this.DrawStringSmall(s, pos + b - Vector2.right * 0f, 1.5f, StringOffset.CENTER, this.game.C_ui_outline1);
			}
		}

		/// <summary>
		/// The button sits 300 units right of position; the label is left-aligned 750 left of it,
		/// i.e. 450 left of position, and display_string2 is centered on the button.
		/// </summary>
		public void DrawMenuOption()
		{
			this.anim_state4 = (1f - this.alpha) * (1f - this.alpha);
			Vector2 offset = Vector2.right * (300f + this.anim_state4 * ((!this.fade_die) ? (-this.game.button_small.x) : this.game.button_small.x));
			Color color = Color.Lerp(this.game.C_ui_outline1, this.game.C_ui_highlight1, this.anim_state);
			this.game.DrawQuadUI(this.position + offset, this.game.button_small.x, this.game.button_small.y, color, this.alpha, 62);
			this.DrawStringSmall(this.display_string, this.position + offset - Vector2.right * 750f, 1.5f, StringOffset.LEFT, this.game.C_ui_highlight2);
			this.DrawStringSmall(this.display_string2, this.position + offset + Vector2.right * 0f, 1.5f, StringOffset.CENTER, this.game.C_ui_highlight2);
		}

		/// <summary>
		/// The button and flash overlay work like DrawMenuItem2, followed by three faint 600-wide
		/// bands at 43, 78 and 113 units along y.
		/// </summary>
		public void DrawMenuControl()
		{
			this.anim_state4 = (1f - this.alpha) * (1f - this.alpha);
			Vector2 offset = Vector2.right * (this.anim_state4 * ((!this.fade_die) ? (-this.game.button_small.x) : this.game.button_small.x));
			Color c = this.game.C_ui_backdrop2;
			Vector2 size = Vector2.zero;
			size.x = this.game.button_small.x;
			size.y = this.game.button_small.y;
			c.a = this.alpha;
			this.game.DrawQuad(this.position + offset, size, c, 62);
			c = this.game.C_ui_outline2;
			if (this.flash)
			{
				c = this.game.C_ui_highlight1;
				c.a = this.alpha * (0.5f + 0.5f * this.anim_state);
				this.game.DrawQuad(this.position + offset, size, c, 61);
			}
			if (this.unlocked)
			{
				this.DrawStringSmall(this.display_string, this.position + offset, 1.3f, StringOffset.CENTER, this.game.C_ui_highlight2);
				c = ((!this.flash) ? this.game.C_ui_outline2 : this.game.C_ui_highlight2);
			}
			else
			{
				this.DrawStringSmall(this.display_string, this.position + offset, 1.3f, StringOffset.CENTER, this.game.C_ui_highlight2);
				c = ((!this.flash) ? this.game.C_ui_outline1 : this.game.C_ui_highlight1);
			}
			offset.y += 43f;
			this.game.DrawQuadUI(this.position + offset, 600f, 16f, this.game.C_ui_backdrop1, this.alpha * 0.5f, 60);
			offset.y += 35f;
			this.game.DrawQuadUI(this.position + offset, 600f, 16f, this.game.C_ui_backdrop1, this.alpha * 0.5f, 60);
			offset.y += 35f;
			this.game.DrawQuadUI(this.position + offset, 600f, 16f, this.game.C_ui_backdrop1, this.alpha * 0.5f, 60);
		}

		/// <summary>
		/// anim_state3 holds the (1 − alpha)² slide over 400 units; the two title words move in
		/// opposite directions and swap fill and shadow colors.
		/// </summary>
		public void DrawTitleCrossfire()
		{
			this.anim_state3 = (1f - this.alpha) * (1f - this.alpha);
			Color a;
			Vector2 b = Vector2.right * (((!this.fade_die) ? -400f : 400f) * this.anim_state3);
			a = Color.Lerp(this.game.C_ui_backdrop1, this.game.C_ui_outline2, 0.5f + 0.5f * this.anim_state);
			this.game.DrawQuadUI(this.position, 1600f, 38f, a, this.alpha, 62);
			a = Color.Lerp(this.game.C_ui_highlight1, this.game.C_ui_highlight2, this.anim_state);
			this.game.DrawQuadUI(this.position, 750f, 32f, a, this.alpha * 0.8f, 60);
			a = Color.Lerp(this.game.C_ui_highlight2, this.game.C_ui_outline2, this.anim_state);
			Color color = Color.Lerp(this.game.C_ui_backdrop2, this.game.C_ui_backdrop1, this.anim_state);
			this.DrawStringLargeShadow("SUPER", this.position - b - Vector2.up * 60f, 1f, StringOffset.CENTER, a, color);
			this.DrawStringLargeShadow("CROSSFIGHTER", this.position + b + Vector2.up * 2f, 1.25f, StringOffset.CENTER, color, a);
		}

		/// <summary>
		/// Draws the meter at position at size 12 and, unless warping, a size-6 copy 31 units from
		/// the ship on the side given by flipped.
		/// </summary>
		public void DrawPowerMeter()
		{
			this.DrawPlayerPowerMeter(this.position, 12f);
			Player player = this.game.player_manager.player[0];
			if (!player.warping)
			{
				this.DrawPlayerPowerMeter(player.position + Vector2.up * ((!player.flipped) ? 31f : -31f), 6f);
			}
		}

		/// <summary>
		/// Centers super_segments diamonds on pos: x starts at −(count − 1) × size and steps 2 ×
		/// size, e.g. 3 segments at size 12 sit at −24, 0 and +24. Segments are full, partly filled
		/// (scaled by anim_state) or empty.
		/// </summary>
		public void DrawPlayerPowerMeter(Vector2 pos, float size)
		{
			this.PM_SIZE = size;
			Player player = this.game.player_manager.player[0];
			Vector2 offset = Vector2.zero;
			Color glow_color;
			Color c;
			Color color = glow_color = (c = Color.black);
			// Without rainbow_super the colors are picked once per call with random jitter; with
			// it, each segment's hue is rainbow_super_cycle + 0.1 × i.
			if (!this.game.rainbow_super)
			{
				c = HSBColor.ConvertToColor(UnityEngine.Random.Range(0.775f, 0.825f), 1f, 0.75f);
				glow_color = HSBColor.ConvertToColor(UnityEngine.Random.Range(0.7f, 0.9f), 0.7f, 1f);
				color = HSBColor.ConvertToColor(0.8f, 1f, 0.5f);
			}
			int count = player.super_segments;
			int segments_full = player.segments_full;
			offset.x = (float)(count - 1) * -this.PM_SIZE;
			for (int i = 0; i < count; i++)
			{
				if (this.game.rainbow_super)
				{
					float hue = this.game.rainbow_super_cycle + (float)i * 0.1f;
					c = HSBColor.ConvertToColor(hue, 1f, 0.725f);
					glow_color = HSBColor.ConvertToColor(UnityEngine.Random.Range(hue - 0.1f, hue + 0.1f), 0.65f, 1f);
					color = HSBColor.ConvertToColor(hue, 1f, 0.45f);
				}
				if (segments_full > i)
				{
					this.game.DrawQuadUIRotated(pos + offset, this.PM_SIZE * PM_POWER_FULL, this.PM_SIZE * PM_POWER_FULL, 0.7853982f, c, this.alpha, 67);
					this.game.DrawQuadUIRotated(pos + offset, this.PM_SIZE * PM_POWER_FULL, this.PM_SIZE * PM_POWER_FULL, 0.7853982f, glow_color, this.alpha, 66);
				}
				else if (segments_full + 1 > i)
				{
					this.game.DrawQuadUIRotated(pos + offset, this.PM_SIZE * PM_POWER_EMPTY, this.PM_SIZE * PM_POWER_EMPTY, 0.7853982f, color, this.alpha, 67);
					this.game.DrawQuadUIRotated(pos + offset, this.PM_SIZE * PM_POWER_EMPTY * this.anim_state, this.PM_SIZE * PM_POWER_EMPTY * this.anim_state, 0.7853982f, c, this.alpha, 66);
				}
				else
				{
					this.game.DrawQuadUIRotated(pos + offset, this.PM_SIZE * PM_POWER_EMPTY, this.PM_SIZE * PM_POWER_EMPTY, 0.7853982f, color, this.alpha, 67);
				}
				offset.x += this.PM_SIZE * 2f;
			}
			// Burst on the newest full segment: size (6.1 − 5 × anim_state3) × PM_SIZE × 0.925
			// grows from 1.1 to nearly 6.1 times as anim_state3 decays, while alpha 1 − (1 −
			// anim_state3)³ stays high longer, e.g. 0.875 at 0.5.
			if (this.anim_state3 > 0.01f)
			{
				offset.x = (float)(count - 1) * -this.PM_SIZE;
				for (int j = 0; j < count; j++)
				{
					if (segments_full - 1 == j)
					{
						if (this.game.rainbow_super)
						{
							float hue = this.game.rainbow_super_cycle + (float)j * 0.1f;
							glow_color = HSBColor.ConvertToColor(UnityEngine.Random.Range(hue - 0.1f, hue + 0.1f), 0.65f, 1f);
						}
						float burst_size = (6.1f - this.anim_state3 * 5f) * this.PM_SIZE * PM_POWER_FULL;
						float burst_alpha = 1f - (1f - this.anim_state3) * (1f - this.anim_state3) * (1f - this.anim_state3);
						this.game.DrawQuadUIRotated(pos + offset, burst_size, burst_size, 0.7853982f, glow_color, burst_alpha * this.alpha, 66);
					}
					offset.x += this.PM_SIZE * 2f;
				}
			}
			// Health pips sit 2 × PM_SIZE away on the side given by flipped, centered the same way
			// over GetHealthMax() slots.
			offset = Vector2.up * ((!player.flipped) ? (this.PM_SIZE * 2f) : (-this.PM_SIZE * 2f));
			count = player.GetHealthMax();
			int health = player.health;
			offset.x = (float)(count - 1) * -this.PM_SIZE;
			for (int k = 0; k < count; k++)
			{
				if (health > k)
				{
					c = HSBColor.ConvertToColor(0.6f, 0.6f, 1f);
					this.game.DrawQuadUI(pos + offset, this.PM_SIZE, this.PM_SIZE, c, this.alpha, 69);
				}
				else
				{
					c = HSBColor.ConvertToColor(0.6f, 0.7f, 1f);
					this.game.DrawQuadUI(pos + offset, this.PM_SIZE, this.PM_SIZE, c, this.alpha, 68);
				}
				offset.x += this.PM_SIZE * 2f;
			}
		}

		/// <summary>
		/// Pulsing bands follow anim_state; a wide flash band uses anim_state4 from Update as
		/// alpha, and display_string sits 70 units less in y than the FINISHED title.
		/// </summary>
		public void DrawCongrats()
		{
			Color c = Color.Lerp(this.game.C_ui_backdrop1, this.game.C_ui_backdrop2, 0.5f + 0.5f * this.anim_state);
			this.game.DrawQuadUI(this.position, 1200f, 54f, c, this.alpha, 62);
			c = Color.Lerp(this.game.C_ui_outline2, this.game.C_ui_highlight1, this.anim_state);
			this.game.DrawQuadUI(this.position, 650f, 54f, c, this.alpha, 61);
			this.game.DrawQuadUI(this.position, 1200f, 80f, this.game.C_ui_highlight1, this.alpha * this.anim_state4, 58);
			c = Color.Lerp(this.game.C_ui_outline2, this.game.C_ui_highlight2, this.anim_state);
			this.DrawStringSmall(this.display_string, this.position - Vector2.up * 70f, 1.5f, StringOffset.CENTER, this.game.C_ui_outline2);
			this.DrawStringLargeOutline("FINISHED", this.position, 1.5f, StringOffset.CENTER, c, this.game.C_ui_outline1);
		}

		/// <summary>
		/// Label left-aligned 350 left and value right-aligned 350 right, both sliding with (1 −
		/// alpha)²; the bar color follows the decaying anim_state highlight.
		/// </summary>
		public void DrawRoundBonus()
		{
			Color color = Color.Lerp(this.game.C_ui_backdrop2, this.game.C_ui_highlight1, this.anim_state);
			this.anim_state3 = 3f - 2f * this.alpha;
			this.game.DrawQuadUI(this.position, 500f, 24f, color, this.alpha, 62);
			this.anim_state4 = (1f - this.alpha) * (1f - this.alpha);
			Vector2 offset = Vector2.right * (this.anim_state4 * ((!this.fade_die) ? -350f : 350f));
			this.DrawStringSmall(this.display_string, this.position + offset - Vector2.right * 350f, 1.3f, StringOffset.LEFT, this.game.C_ui_highlight2);
			this.DrawStringSmall(this.display_string2, this.position + offset + Vector2.right * 350f, 1.3f, StringOffset.RIGHT, this.game.C_ui_highlight2);
		}

		/// <summary>
		/// special adds mode_select_scroll to the offset so the popup moves with the mode pages;
		/// optional lines sit at +50 and −48 in y.
		/// </summary>
		public void DrawBigPopup()
		{
			Color color = Color.Lerp(this.game.C_ui_backdrop2, this.game.C_ui_highlight1, this.anim_state);
			this.anim_state3 = 3f - 2f * this.alpha;
			this.anim_state4 = (1f - this.alpha) * (1f - this.alpha);
			Vector2 offset = Vector2.right * ((this.special ? this.game.mode_select_scroll : 0f) + this.anim_state4 * ((!this.fade_die) ? -450f : 450f));
			this.game.DrawQuadUI(this.position + offset, 500f, 36f, color, this.alpha, 61);
			if (this.display_string2 != string.Empty)
			{
				this.DrawStringSmall(this.display_string2, this.position + offset + Vector2.up * 50f, 1.2f, StringOffset.CENTER, this.game.C_ui_outline2);
			}
			if (this.display_string3 != string.Empty)
			{
				this.DrawStringSmall(this.display_string3, this.position + offset - Vector2.up * 48f, 1.2f, StringOffset.CENTER, this.game.C_ui_outline2);
			}
			this.DrawStringLarge(this.display_string, this.position + offset + Vector2.up * 1f, 1.2f, StringOffset.CENTER, this.game.C_ui_highlight2);
		}

		/// <summary>
		/// special hides the backdrop bar; unlocked picks the highlight or the muted text color.
		/// </summary>
		public void DrawSmallPopup()
		{
			this.anim_state3 = 3f - 2f * this.alpha;
			Color color = this.game.C_ui_backdrop1;
			if (!this.special)
			{
				this.game.DrawQuadUI(this.position, 650f, 18f, color, this.alpha, 60);
			}
			this.anim_state4 = (1f - this.alpha) * (1f - this.alpha);
			Vector2 offset = Vector2.right * (this.anim_state4 * ((!this.fade_die) ? -250f : 250f)) + Vector2.up * 1f;
			if (this.unlocked)
			{
				this.DrawStringSmall(this.display_string, this.position + offset, 1f, StringOffset.CENTER, this.game.C_ui_highlight1);
			}
			else
			{
				this.DrawStringSmall(this.display_string, this.position + offset, 1f, StringOffset.CENTER, this.game.C_ui_outline1);
			}
			if (this.display_string2 != string.Empty)
			{
				this.DrawStringSmall(this.display_string2, this.position + offset + Vector2.up * 28f, 1f, StringOffset.CENTER, this.game.C_ui_outline2);
			}
		}

		/// <summary>
		/// Title at scale 1.8 with optional lines at −31 and +33 in y, sliding over 350 units.
		/// </summary>
		public void DrawMediumPopup()
		{
			Color color = Color.Lerp(this.game.C_ui_backdrop2, this.game.C_ui_highlight1, this.anim_state);
			this.anim_state3 = 3f - 2f * this.alpha;
			this.game.DrawQuadUI(this.position, 450f, 22f, color, this.alpha, 60);
			this.anim_state4 = (1f - this.alpha) * (1f - this.alpha);
			Vector2 offset = Vector2.right * (this.anim_state4 * ((!this.fade_die) ? -350f : 350f));
			this.DrawStringSmall(this.display_string, this.position + offset + Vector2.up * 1f, 1.8f, StringOffset.CENTER, this.game.C_ui_highlight2);
			if (this.display_string2 != string.Empty)
			{
				this.DrawStringSmall(this.display_string2, this.position + offset - Vector2.up * 31f, 1.1f, StringOffset.CENTER, this.game.C_ui_outline2);
			}
			if (this.display_string3 != string.Empty)
			{
				this.DrawStringSmall(this.display_string3, this.position + offset + Vector2.up * 33f, 1.1f, StringOffset.CENTER, this.game.C_ui_outline2);
			}
		}

		/// <summary>
		/// Four c2 copies offset 2 units diagonally, then c1 on top. c2's alpha is alpha³, so the
		/// outline lags during fades: alpha 0.5 gives 0.125. Color is a struct, so these changes
		/// stay local; an unknown StringOffset draws nothing.
		/// </summary>
		public void DrawStringLargeOutline(string s, Vector2 pos, float scale, StringOffset so, Color c1, Color c2)
		{
			c1.a = this.alpha;
			c2.a = this.alpha * this.alpha * this.alpha;
			switch (so)
			{
			case StringOffset.CENTER:
				this.game.DrawStringAlignCenter(s, pos + Vector2.right * 2f + Vector2.up * 2f, LARGE_STRING * scale, c2);
				this.game.DrawStringAlignCenter(s, pos - Vector2.right * 2f + Vector2.up * 2f, LARGE_STRING * scale, c2);
				this.game.DrawStringAlignCenter(s, pos + Vector2.right * 2f - Vector2.up * 2f, LARGE_STRING * scale, c2);
				this.game.DrawStringAlignCenter(s, pos - Vector2.right * 2f - Vector2.up * 2f, LARGE_STRING * scale, c2);
				this.game.DrawStringAlignCenter(s, pos, LARGE_STRING * scale, c1);
				return;
			case StringOffset.RIGHT:
				this.game.DrawStringAlignRight(s, pos + Vector2.right * 2f + Vector2.up * 2f, LARGE_STRING * scale, c2);
				this.game.DrawStringAlignRight(s, pos - Vector2.right * 2f + Vector2.up * 2f, LARGE_STRING * scale, c2);
				this.game.DrawStringAlignRight(s, pos + Vector2.right * 2f - Vector2.up * 2f, LARGE_STRING * scale, c2);
				this.game.DrawStringAlignRight(s, pos - Vector2.right * 2f - Vector2.up * 2f, LARGE_STRING * scale, c2);
				this.game.DrawStringAlignRight(s, pos, LARGE_STRING * scale, c1);
				return;
			case StringOffset.LEFT:
				this.game.DrawStringAlignLeft(s, pos + Vector2.right * 2f + Vector2.up * 2f, LARGE_STRING * scale, c2);
				this.game.DrawStringAlignLeft(s, pos - Vector2.right * 2f + Vector2.up * 2f, LARGE_STRING * scale, c2);
				this.game.DrawStringAlignLeft(s, pos + Vector2.right * 2f - Vector2.up * 2f, LARGE_STRING * scale, c2);
				this.game.DrawStringAlignLeft(s, pos - Vector2.right * 2f - Vector2.up * 2f, LARGE_STRING * scale, c2);
				this.game.DrawStringAlignLeft(s, pos, LARGE_STRING * scale, c1);
				return;
			default:
				return;
			}
		}

		/// <summary>
		/// One c2 copy offset (2, 2) under c1, both at the element alpha.
		/// </summary>
		public void DrawStringLargeShadow(string s, Vector2 pos, float scale, StringOffset so, Color c1, Color c2)
		{
			c1.a = this.alpha;
			c2.a = this.alpha;
			switch (so)
			{
			case StringOffset.CENTER:
				this.game.DrawStringAlignCenter(s, pos + Vector2.one * 2f, LARGE_STRING * scale, c2);
				this.game.DrawStringAlignCenter(s, pos, LARGE_STRING * scale, c1);
				return;
			case StringOffset.RIGHT:
				this.game.DrawStringAlignRight(s, pos + Vector2.one * 2f, LARGE_STRING * scale, c2);
				this.game.DrawStringAlignRight(s, pos, LARGE_STRING * scale, c1);
				return;
			case StringOffset.LEFT:
				this.game.DrawStringAlignLeft(s, pos + Vector2.one * 2f, LARGE_STRING * scale, c2);
				this.game.DrawStringAlignLeft(s, pos, LARGE_STRING * scale, c1);
				return;
			default:
				return;
			}
		}

		public void DrawStringLarge(string s, Vector2 pos, float scale, StringOffset so, Color c1)
		{
			c1.a = this.alpha;
			switch (so)
			{
			case StringOffset.CENTER:
				this.game.DrawStringAlignCenter(s, pos, LARGE_STRING * scale, c1);
				return;
			case StringOffset.RIGHT:
				this.game.DrawStringAlignRight(s, pos, LARGE_STRING * scale, c1);
				return;
			case StringOffset.LEFT:
				this.game.DrawStringAlignLeft(s, pos, LARGE_STRING * scale, c1);
				return;
			default:
				return;
			}
		}

		/// <summary>
		/// Same as DrawStringLarge with alpha multiplied by alpha_mod, as the background stats use.
		/// </summary>
		public void DrawStringLarge(string s, Vector2 pos, float scale, StringOffset so, Color c1, float alpha_mod)
		{
			c1.a = this.alpha * alpha_mod;
			switch (so)
			{
			case StringOffset.CENTER:
				this.game.DrawStringAlignCenter(s, pos, LARGE_STRING * scale, c1);
				return;
			case StringOffset.RIGHT:
				this.game.DrawStringAlignRight(s, pos, LARGE_STRING * scale, c1);
				return;
			case StringOffset.LEFT:
				this.game.DrawStringAlignLeft(s, pos, LARGE_STRING * scale, c1);
				return;
			default:
				return;
			}
		}

		/// <summary>
		/// Overwrites the alpha of the color passed in with the element alpha, so a caller's color
		/// alpha has no effect.
		/// </summary>
		public void DrawStringSmall(string s, Vector2 pos, float scale, StringOffset so, Color c1)
		{
			c1.a = this.alpha;
			switch (so)
			{
			case StringOffset.CENTER:
				this.game.DrawStringAlignCenter(s, pos, SMALL_STRING * scale, c1);
				return;
			case StringOffset.RIGHT:
				this.game.DrawStringAlignRight(s, pos, SMALL_STRING * scale, c1);
				return;
			case StringOffset.LEFT:
				this.game.DrawStringAlignLeft(s, pos, SMALL_STRING * scale, c1);
				return;
			default:
				return;
			}
		}

		/// <summary>
		/// Uses a as the alpha directly, ignoring the element alpha, so callers fold it in
		/// themselves.
		/// </summary>
		public void DrawStringSmallAlpha(string s, Vector2 pos, float scale, StringOffset so, Color c1, float a)
		{
			c1.a = a;
			switch (so)
			{
			case StringOffset.CENTER:
				this.game.DrawStringAlignCenter(s, pos, SMALL_STRING * scale, c1);
				return;
			case StringOffset.RIGHT:
				this.game.DrawStringAlignRight(s, pos, SMALL_STRING * scale, c1);
				return;
			case StringOffset.LEFT:
				this.game.DrawStringAlignLeft(s, pos, SMALL_STRING * scale, c1);
				return;
			default:
				return;
			}
		}

		/// <summary>
		/// Small-text shadow offset by (1, 1), both copies at the element alpha.
		/// </summary>
		public void DrawStringSmallShadow(string s, Vector2 pos, float scale, StringOffset so, Color c1, Color c2)
		{
			c1.a = this.alpha;
			c2.a = this.alpha;
			switch (so)
			{
			case StringOffset.CENTER:
				this.game.DrawStringAlignCenter(s, pos + Vector2.one * 1f, SMALL_STRING * scale, c2);
				this.game.DrawStringAlignCenter(s, pos, SMALL_STRING * scale, c1);
				return;
			case StringOffset.RIGHT:
				this.game.DrawStringAlignRight(s, pos + Vector2.one * 1f, SMALL_STRING * scale, c2);
				this.game.DrawStringAlignRight(s, pos, SMALL_STRING * scale, c1);
				return;
			case StringOffset.LEFT:
				this.game.DrawStringAlignLeft(s, pos + Vector2.one * 1f, SMALL_STRING * scale, c2);
				this.game.DrawStringAlignLeft(s, pos, SMALL_STRING * scale, c1);
				return;
			default:
				return;
			}
		}
	}
}
