/*
 * Runs one player ship in an arena whose ships sit on either the bottom edge or the top edge
 * (flipped). Each frame, Update fades the ship in, ticks its timers and shield, then calls
 * ProcessInput, ShowMoveParticles, UpdateColor, UpdateMotionPlayer and PlayerConstraints in that
 * order. A warp sends the ship vertically to the opposite edge, where PlayerConstraints ends it
 * and calls WarpHitEffects. Upgrade points buy levels in the upgrade array, and those levels index
 * the speed, shot, meter and attraction tables. The super meter fills orb_meter through AddPower,
 * turns full meters into segments in UpdateSuperMeter, and spends one segment per BeginUsePower,
 * which UsePower then drains by firing missiles.
 */
using UnityEngine;

namespace Ralvelia
{
	public class Player : EntityBase
	{
		/// <summary>
		/// Keyboard horizontal speed caps, indexed by the ship speed level upgrade[1] (levels 0 to
		/// 4). Respawn starts from entry 0.
		/// </summary>
		public static float[]	MAX_H_SPEED 		= new float[]{7.0f, 8.5f, 10.0f, 12.0f, 14.0f};
		public static float[]	MAX_H_SPEED_MOUSE 	= new float[]{8.0f, 10.0f, 12.0f, 15.0f, 18.0f};
		/// <summary>
		/// Multiplies the mouse or touch gap in UpdateSpeed. For example, at level 0 a gap of 200
		/// gives 200*0.01 = 2, so the cap becomes 8*2 = 16. Any gap under 100 leaves the factor at
		/// 1.
		/// </summary>
		public static float[]	MOUSE_ACCEL 		= new float[]{0.01f, 0.015f, 0.02f, 0.025f, 0.03f};
		/// <summary>
		/// Vertical speed caps, used while warping. Respawn derives v_acceleration from entry 0:
		/// 35*0.2 = 7 per frame.
		/// </summary>
		public static float[]	MAX_V_SPEED 		= new float[]{35.0f, 40.0f, 45.0f, 50.0f, 55.0f};
		public static float[]	DAMAGE_FLASH		= new float[]{0.8f, 0.8f, 0, 0, 0, 0.8f};
		/// <summary>
		/// Extra margin, added to size, that keeps the ship away from the arena's left and right
		/// walls in PlayerConstraints.
		/// </summary>
		public static float 	PLAYER_SIDE_BUFFER 	= 80;
		/// <summary>
		/// Blend weight in SetMoveSpeed: each call keeps 75% of the old horizontal speed and takes
		/// 25% of the target. From 0 toward a target of 8, the speed goes 2, 3.5, 4.625 and so on.
		/// </summary>
		public static float 	quick_in 			= 0.25f;
		public static float 	quick_out 			= 1.0f - quick_in;
		public int 		player_num;
		public float 	alpha;
		public Color 	color_back;
		public Color 	color0;
		public Color 	color;
		public Color 	color2;
		public Color 	color3;
		public Vector2 	scale;
		public float 	pulse;
		public float 	pulse_out;
		public float 	max_v_speed;
		public float 	max_h_speed;
		public float 	v_acceleration;
		/// <summary>
		/// Scales the keyboard speed cap. It drops to 1/4 when the pressed direction reverses, then
		/// grows by frame time back to 1.
		/// </summary>
		public float 	accel_factor 	= 1f/4f;
		/// <summary>
		/// flipped means the ship belongs on the top edge with rotation PI. draw_flipped is flipped
		/// XOR warping, so a warping ship keeps its old look until it lands.
		/// </summary>
		public bool 	flipped;
		public bool 	flipping;
		public bool 	draw_flipped;
		public bool 	warping;
		public float 	warp_refire;
		public float 	shield_timer;
		/// <summary>
		/// Whole-second thresholds for the shield beeps. It counts 3, 2, 1 as shield_timer falls
		/// below each value.
		/// </summary>
		public int 		shield_count_down = 3;
		public float 	attraction;
		/// <summary>
		/// The landing multiplier: WarpHitEffects sets attraction to 10 times the entry for
		/// upgrade[9]. ProcessInput overwrites attraction every frame with attraction_no_fire, so
		/// the landing value only lasts until the next ProcessInput.
		/// </summary>
		public float[] 	attraction_upgrade 		= new float[]{0.75f,1f,1.2f, 1.4f, 1.6f};
		public float[] 	attraction_no_fire 		= new float[]{7.0f, 15, 29, 44, 60};
		public int 		upgrade_points;
		public bool 	power_active;
		/// <summary>
		/// Fraction (0 to 1) of the next super segment. segments_full counts charged segments and
		/// never exceeds super_segments after UpdateSuperMeter.
		/// </summary>
		public float 	orb_meter;
		public int 		super_segments;
		public int 		segments_full;
		public float 	meter_flash;
		/// <summary>
		/// Upgrade level per slot, in the same order as upgrade_string. Slot 0 raises maximum
		/// health, 1 speed, 2 shot count, 4 fire rate, 5 spread, 7 super usage, 8 segments and 9
		/// attraction.
		/// </summary>
		public int[] 	upgrade 		= new int[10];
		/// <summary>
		/// Flat table of four rows (levels 0 to 3) with ten slot columns, read at slot + 10*level.
		/// For example, slot 2 at level 1 reads index 12, which is 5.
		/// </summary>
		public int[] 	upgrade_cost 	= new int[]
		{
			4,2,4,3,4,1,1,3,3,1,5,2,5,3,5,1,1,3,3,1,6,2,6,4,6,1,1,3,3,1,6,2,6,5,6,1,1,3,3,1,
		};
		public string[] upgrade_string	= new string[]
		{
			"SHIP ARMOR", "SHIP SPEED", "NUMBER OF SHOTS", "SHOT POWER", "FIRING RATE", "SHOT SPREAD", "SHOT SPEED", "SUPER POWER", "SUPER SEGMENTS", "GEM MAGNETISM",
		};
		public int 		health;
		/// <summary>
		/// Frame counter. While it is nonzero, ApplyDamage takes no health. It is held at 121
		/// during the fade-in and counts down by one per Update.
		/// </summary>
		public int 		damage_flash	= 0;
		public float 	vibr_left;
		public float 	vibr_right;
		/// <summary>
		/// Handle into game.ui_manager[1]; -1 means no meter element exists.
		/// </summary>
		public int 		ui_meter;
		/// <summary>
		/// Shot cooldown, in FRAMETIME_RATIO units.
		/// </summary>
		public float 	refire;
		public float 	respawn_delay;
		public int 		original_health;
		/// <summary>
		/// Sign of the last keyboard direction, compared each frame to detect a reversal.
		/// </summary>
		public int 		accel_dir;
		public int 		superfire_count;
		public bool normal_controls = true;
		public bool warp_blocked;

		/// <summary>
		/// Field initialisers read Screen.width once, when the object is constructed.
		/// </summary>
		public float 	mouse_x 		= Screen.width/2f;
		public float 	mouse_percent;
		public float 	player_mouse;
		/// <summary>
		/// Converts screen pixels to a 1280-wide coordinate space. ProcessInput recomputes it with
		/// TOUCH_RANGE.
		/// </summary>
		public float 	mouse_scale 	= 1280f/Screen.width;
		public float 	mouse_gap;
		public bool 	mouse_anchor;
		public float 	mouse_anchor_offset;
		public Vector2 	move_vec 		= Vector2.zero;
		public bool 	power_alternate;
		public float 	super_refire;
		public float 	orb_meter_active;
		/// <summary>
		/// Amount of orb_meter_active one missile costs, indexed by upgrade[7]. A full meter of 1
		/// lasts about 83 missiles at level 0 and 100 at level 4.
		/// </summary>
		public float[] 	super_usage 	= new float[]{0.012f, 0.0115f, 0.011f, 0.0105f, 0.010f};
		private const float FLIP_W = 15f;
		private const float FLIP_H = 10f;
		private const int FLIP_CNT = 15;
		private const float FLIP_SPD1 = 3f;
		private const float FLIP_SPD2 = 15f;
		private const float FLIP_GRW1 = -0.02f;
		private const float FLIP_GRW2 = -0.012f;
		private const float FLIP_Y1 = 0.5f;
		private const float FLIP_Y2 = 0.9f;

		/// <summary>
		/// The player starts not alive. Create or Respawn must run before Update, because those set
		/// the position, the tables' base values and the UI meter handle.
		/// </summary>
		public Player(RGame g)
		{
			game = g;
			alive = false;
		}
	
		/// <summary>
		/// Respawn runs first so player_num is set before the branch below. Health is computed
		/// after the upgrade reset, because GetHealthMax reads upgrade[0].
		/// </summary>
		public void Create(Vector2 p, int p_num)
		{
			Respawn(p, p_num);
			if (game.new_upgrades)
			{
				upgrade_points = game.GetUpgradePoints();
				for (int i = 0; i < RGame.MAX_UPGRADES; ++i)
				{
					upgrade[i] = 0;
				}
			}
			health = GetHealthMax();
			if (player_num == 0)
			{
				position = p;
				flipped = false;
				rotation = 0f;
			}
			else
			{
				// Mirrors the spawn point about the arena's centre line. For example, p.y = centre
				// + 300 becomes centre - 300. This assignment replaces the position Respawn had
				// already clamped.
				position = p - Vector2.up * 2.0f * (p.y - RGame.ARENA_CENTER.y);
				flipped = true;
				rotation = Mathf.PI;
			}
		}

		/// <summary>
		/// Resets motion, timers and the super meter but leaves health and upgrades untouched. Each
		/// call creates a new power-meter UI element; Destroy releases it.
		/// </summary>
		public void Respawn(Vector2 p, int p_num)
		{
			position = p;
			player_num = p_num;
			entity_num = player_num;
			alpha = 0.0f;
			UpdateColor();
			size = 26;
			scale.x = 29;
			scale.y = 29;
			direction = Vector2.zero;
			movement = Vector2.zero;
			speed = 0;
			warp_refire = 5.0f;
			max_v_speed = 35.0f;
			max_h_speed = MAX_H_SPEED[0];
			max_speed = max_h_speed;
			v_acceleration = MAX_V_SPEED[0]*0.2f;
			flipping = false;
			draw_flipped = false;
			warping = false;
			vibr_left = 0f;
			vibr_right = 0f;
			// A starting cooldown, so the first shot is not instant.
			refire = 10f;
			attraction = 5f;
			power_active = false;
			orb_meter = 0f;
			pulse = 0;
			pulse_out = 0.5f;
			meter_flash = 0f;
			respawn_delay = 0f;
			shield_timer = 0f;
			alive = true;
			// Snaps the ship to the edge that matches the current flipped value.
			PlayerConstraints();
			super_segments = 2;
			segments_full = 0;
			orb_meter_active = 0f;
			ui_meter = game.ui_manager[1].CreateUIElement(position, 1000, UIElementType.POWER_METER);
		}

		/// <summary>
		/// Plays the effects for a hit that does not kill. It then sets damage_flash from the
		/// difficulty table, which blocks further health loss in ApplyDamage until Update counts it
		/// back to 0.
		/// </summary>
		public void DamageMe()
		{
			if (game.extra_gfx > 1)
			{
				game.particle_manager.CreateDotPulse(4, position, 50, 3.5f, 5f, 0.005f, Vector2.one*7.0f, -0.035f, -0.050f, 0.55f, 0.7f,0.8f,1.0f, 0.2f, 0.25f);
			}
			game.particle_manager.CreateParticlePulse(54, position, Vector2.zero, 0, 0, rotation, 0, scale, scale*0.02f, 0.50f, 0.76f, 0.8f, 1f, 0.9f);
			game.particle_manager.CreateParticlePulse(53, position, Vector2.zero, 0, 0, rotation, 0, scale, scale*0.04f, 0.50f, 0.76f, 0.8f, 1f, 0.9f);
			Vector2 streak_scale = Vector2.right*3.5f + Vector2.up*50;
			Vector2 streak_scale_speed = Vector2.right*-0.02f + Vector2.up*-0.5f;
			game.particle_manager.CreatePulseBurst(21, position, 50, 6.0f, 8.0f, 0.005f, streak_scale, streak_scale_speed, 0.55f,0.7f,0.8f,0.9f, 0.18f, 0.20f);
			game.particle_manager.CreatePulseBurst(23, position, 35, 4.0f, 5.0f, 0.0065f, streak_scale, streak_scale_speed*0.5f, 0.55f,0.7f,0.8f,1f, 0.2f, 0.25f);
			game.camera.PlayShake(CameraShakeType.BIG_EXPLOSION, 0.75f, true);
			game.audio.PlayCue(19, position);
			damage_flash = game.d_player_flash[game.difficulty];
		}

		/// <summary>
		/// Marks the ship dead, plays the large burst, and releases the UI meter so a later Respawn
		/// can create a fresh one.
		/// </summary>
		public void Destroy()
		{
			alive = false;
			if (game.extra_gfx > 1)
			{
				game.particle_manager.CreateDotPulse(4, position, 90, 0.5f, 4f, 0.007f, Vector2.one*7.5f, -0.03f, -0.045f, 0.55f, 0.7f,0.8f,1.0f, 0.2f, 0.25f);
				game.particle_manager.CreateDotPulse(4, position, 90, 5.0f, 5.5f, 0.006f, Vector2.one*7.5f, -0.03f, -0.045f, 0.55f, 0.7f,0.8f,1.0f, 0.2f, 0.25f);
			}
			game.particle_manager.CreateParticlePulse(53, position, Vector2.zero, 0, 0, rotation, 0, scale, scale*0.03f, 0.5f, 0.76f, 0.85f, 1f, 0.8f);
			game.particle_manager.CreateParticlePulse(53, position, Vector2.zero, 0, 0, rotation, 0, scale, scale*0.05f, 0.5f, 0.76f, 0.80f, 1f, 0.775f);
			game.particle_manager.CreateParticlePulse(53, position, Vector2.zero, 0, 0, rotation, 0, scale, scale*0.07f, 0.5f, 0.76f, 0.75f, 1f, 0.75f);
			Vector2 streak_scale = Vector2.right*3.5f + Vector2.up*60;
			Vector2 streak_scale_speed = Vector2.right*-0.02f + Vector2.up*-0.5f;
			game.particle_manager.CreatePulseBurst(22, position, 75, 6.5f, 8.5f, 0.005f, streak_scale, streak_scale_speed, 0.55f,0.7f,0.8f,0.9f, 0.18f, 0.20f);
			game.particle_manager.CreatePulseBurst(21, position, 80, 3.0f, 6.0f, 0.0065f, streak_scale, streak_scale_speed*0.5f, 0.55f,0.7f,0.8f,1f, 0.175f, 0.25f);
			game.camera.PlayShake(CameraShakeType.BIG_EXPLOSION, 1.25f, true);
			game.audio.PlayCue(20, position);
			if (ui_meter > -1)
			{
				game.ui_manager[1].Destroy(ui_meter);
				ui_meter = -1;
			}
			alpha = 0f;
		}

		public void Update()
		{
			// Mathf.Max clamps the respawn countdown to exactly 0, so the living branch runs only
			// once the delay has fully elapsed.
			if (respawn_delay == 0)
			{
				if (alpha < 1f)
				{
					// The spawn cue plays only on the first fade frame, while alpha is still
					// exactly 0.
					if (alpha == 0f)
					{
						game.audio.PlayCue(21, position);
					}
					if (alpha > 0.0f)
					{
						game.particle_manager.CreateParticlePulse(13, position, Vector2.zero, 0, 0, rotation, 0, scale*2*(2-alpha), scale*-0.08f, 0.6f, 0.66f, 0.8f, 0f, Random.Range(-0.6f, -0.7f));
					}
					alpha = Mathf.Min(1f, alpha + 1f*RGame.FRAMETIME_ACTUAL);
					// Holds the ship invulnerable for the whole fade-in; the countdown only starts
					// once alpha reaches 1.
					damage_flash = 121;
					if (alpha == 1.0f)
					{
						game.particle_manager.CreateParticlePulse(13, position, Vector2.zero, 0, 0, rotation, 0, scale, scale*0.02f, 0.5f, 0.76f, 0.8f, 0.8f, 1.4f);
					}
				}

				// pulse wraps at 2π. pulse_out swings between 0 and 1 and drives the hue shifts in
				// UpdateColor.
				pulse = (pulse + 0.05f) % (Mathf.PI*2f);
				pulse_out = 0.5f + Mathf.Sin(pulse)*0.5f;
				refire = Mathf.Max(0f, refire - 1f*RGame.FRAMETIME_RATIO);
				meter_flash = Mathf.Max(0f, meter_flash - (RGame.FRAMETIME_ACTUAL*0.75f));
				damage_flash = Mathf.Max(0, damage_flash - 1);
				// While the shield is up, it clears nearby projectiles every frame. With the timer
				// starting at 11, a beep sounds as it falls below 3, 2 and 1. On expiry, a larger
				// splash of radius 550 fires once.
				if (shield_timer > 0f)
				{
					shield_timer = Mathf.Max(0f, shield_timer - RGame.FRAMETIME_ACTUAL);
					if (shield_timer > 0f)
					{
						game.projectile_manager.PlayerSplash(position, 50f, true);
						if (shield_timer < shield_count_down)
						{
							shield_count_down--;
							game.audio.PlayCue(40, position);
							game.particle_manager.CreateGradientPulseOffset(9, position, game.extra_gfx*8, 40f, 43f, 1f, 1.5f, .007f, Vector2.up*25f + Vector2.right*4f, Vector2.up*-0.5f + Vector2.right*-0.08f, 1.5f, 0.15f, 0.2f, 0.8f, 1f, 0.4f);

						}
					}
					else
					{
						game.particle_manager.CreateParticlePulse(48, position, Vector2.zero, 0, 0, 0f, 0, Vector2.one*40f, Vector2.one*5.0f, 0.05f, 0.3f, 0.7f, 0.6f, 1.2f);
						game.particle_manager.CreateParticlePulse(46, position, Vector2.zero, 0, 0, rotation, 1.5f, Vector2.one*44f, Vector2.one*1.5f, 0.05f, 0.3f, 0.8f, 0.5f, 1f);
						game.particle_manager.CreateGradientPulseOffset(9, position, game.extra_gfx*8, 40f, 43f, 1f, 1.5f, .007f, Vector2.up*25f + Vector2.right*4f, Vector2.up*-0.5f + Vector2.right*-0.08f, 1.5f, 0.15f, 0.2f, 0.8f, 1f, 0.4f);
						game.particle_manager.CreateGradientPulseOffset(9, position, game.extra_gfx*15, 40f, 45f, 2f, 6f, .005f, Vector2.up*30f + Vector2.right*6f, Vector2.up*-0.5f + Vector2.right*-0.08f, 1.5f, 0.15f, 0.2f, 0.8f, 1f, 0.25f);
						game.camera.PlayShake(CameraShakeType.WARP_FAIL, 0.1f, false);
						game.projectile_manager.PlayerSplash(position, 550f, false);
						game.audio.PlayCue(26, position);
					}
				}
				// Order matters. Input sets movement, motion integrates it, and PlayerConstraints
				// clamps the result and may end a warp, so it must run after the motion step.
				ProcessInput();
				ShowMoveParticles();
				UpdateColor();
				UpdateMotionPlayer();
				PlayerConstraints();
				if ((flipped && !warping) || (!flipped && warping))
				{
					draw_flipped = true;
				}
				else
				{
					draw_flipped = false;
				}
				if (ui_meter > -1)
				{
					// The UI meter animates from the current partial segment fraction.
					game.ui_manager[1].ui_element[ui_meter].anim_state = orb_meter;
				}
			}
			else
			{
				respawn_delay = Mathf.Max(0, respawn_delay - RGame.FRAMETIME_ACTUAL);
				// When the delay runs out, the ship respawns at the arena centre;
				// PlayerConstraints inside Respawn then snaps it to its edge.
				if (respawn_delay <= 0)
				{
					Respawn(RGame.ARENA_CENTER, player_num);
				}
			}
		}

		public void StartShieldTimer()
		{
			shield_timer = 11f;
			shield_count_down = 3;
			game.audio.PlayCue(27, position);
		}
		public void SaveHealth()
		{
			original_health = health;
		}
		/// <summary>
		/// Restores the health saved by SaveHealth, capped by the current maximum. For example,
		/// saved health 5 with a maximum of 4 gives 4.
		/// </summary>
		public void UpdateHealth()
		{
			health = Mathf.Min(GetHealthMax(), original_health);
		}

		/// <summary>
		/// Survival mode uses a base of 2; otherwise the base comes from the difficulty table. Both
		/// add the armor level.
		/// </summary>
		public int GetHealthMax()
		{
			if (game.survival_mode)
			{
				return 2 + upgrade[0];
			}
			else
			{
				return game.d_player_health[game.difficulty] + upgrade[0];
			}
		}

		/// <summary>
		/// Capacity is 2 plus the segments upgrade. A full orb_meter is turned into one segment.
		/// For example, with upgrade[8] = 1 there are 3 segments, so segments_full 2 with orb_meter
		/// 1 becomes 3 with 0. At capacity, orb_meter is held at 0.
		/// </summary>
		public void UpdateSuperMeter()
		{
			super_segments = 2+upgrade[8];
			segments_full = Mathf.Min(super_segments, segments_full);
			if (segments_full == super_segments)
			{
				orb_meter = 0;
			}
			else if (orb_meter >= 1)
			{
				segments_full += 1;
				orb_meter = 0;
			}
		}

		/// <summary>
		/// Hues move with pulse_out. For example, color_back ranges from hue 0.6 to 0.66 over one
		/// pulse.
		/// </summary>
		public void UpdateColor()
		{
			color_back = HSBColor.ConvertToColor(0.6f+pulse_out*0.06f, 1f, 0.3f);
			color0 = HSBColor.ConvertToColor(0.6f+pulse_out*0.04f, 0.9f, 0.5f);
			color = HSBColor.ConvertToColor(0.65f-pulse_out*0.06f, 0.8f, 1f);
			color2 = HSBColor.ConvertToColor(0.65f-pulse_out*0.06f, 0.6f, 1f);
			color3 = HSBColor.ConvertToColor(0.6f+pulse_out*0.1f, 0.2f, 1f);
		}

		/// <summary>
		/// Dropping alpha below 1 re-enters the fade-in branch of Update, which replays the
		/// materialise particles and pins damage_flash. The spawn cue is not replayed, because
		/// alpha is not 0.
		/// </summary>
		public void PlayHeal()
		{
			alpha = Mathf.Min(0.75f, alpha);
		}

		/// <summary>
		/// Charges the cost of the current level, then raises it. For example, slot 0 at level 0
		/// costs 4, and the level rises to 1.
		/// </summary>
		public bool UpgradeAdd(int u)
		{
			if (upgrade_points >= UpgradeCost(u, false) && upgrade[u] < game.MaxUpgrade())
			{
				upgrade_points -= UpgradeCost(u, false);
				upgrade[u]++;
				return true;
			}
			return false;
		}
		public bool CanUpgradeAdd(int u)
		{
			if (upgrade_points >= UpgradeCost(u, false) && upgrade[u] < game.MaxUpgrade())
			{
				return true;
			}
			return false;
		}

		public int UpgradeCost(int upgrade_slot, bool next)
		{
			// The level is capped at 3, the last row of upgrade_cost. Passing next asks for the
			// price one level further on.
			int level = Mathf.Min(upgrade[upgrade_slot] + (next ? 1 : 0), 3);
			return UpgradeCostLevel(upgrade_slot, level);
		}
		public int UpgradeCostLevel(int upgrade_slot, int level)
		{
			return upgrade_cost[upgrade_slot + 10*level];
		}

		/// <summary>
		/// Adds the cost of every level bought. For example, upgrade[2] = 2 sums level 0 (4) and
		/// level 1 (5), giving 9.
		/// </summary>
		public int UpgradeSpent()
		{
			int spent = 0;
			for (int i = 0; i < RGame.MAX_UPGRADES; ++i)
			{
				for (int l = 1; l <= upgrade[i]; ++l)
				{
					spent += UpgradeCostLevel(i, l - 1);
				}
			}
			return spent;
		}

		/// <summary>
		/// Recursively sums the costs from the current level up to level, inclusive, and returns 0
		/// once level falls below the current one. For example, with upgrade[2] = 1 and level 2,
		/// the result is 6 + 5 + 0 = 11.
		/// </summary>
		public int TotalCost(int upgrade_slot, int level)
		{
			if (level < upgrade[upgrade_slot])
			{
				return 0;
			}
			return UpgradeCostLevel(upgrade_slot, level) + TotalCost(upgrade_slot, level - 1);
		}

		/// <summary>
		/// The level is decremented before the refund, so UpgradeCost returns the price that
		/// UpgradeAdd charged for that level. For example, level 2 goes to 1 and refunds row 1's 5
		/// for slot 0.
		/// </summary>
		public bool UpgradeRemove(int u)
		{
			if (upgrade[u] > 0)
			{
				upgrade[u]--;
				upgrade_points += UpgradeCost(u, false);
				return true;
			}
			return false;
		}

		public void ShowMoveParticles()
		{
			if (warping)
			{
				game.particle_manager.CreateParticlePulse(53, position, Vector2.zero, 0, 0, rotation, 0, scale, Vector2.one*-0.01f, 0.58f, 0.67f, 0.9f, 0.55f, 3.0f);
				Vector2 streak_scale = Vector2.right*3.5f + Vector2.up*50;
				Vector2 streak_scale_speed = Vector2.right*-0.02f + Vector2.up*-0.5f;
				// The streak count uses integer division: speed levels 0 to 4 give 2, 2, 3, 3, 4
				// streaks.
				game.particle_manager.CreateParticleStreaks(23, position, 25f, 20f, 2 + upgrade[1]/2, rotation, streak_scale, streak_scale_speed, 1f, 10f, 0.015f, 0.55f,0.7f,0.8f,1.0f, 1.5f, 3.00f);
				if (game.extra_gfx > 0)
				{
					game.particle_manager.CreateParticleStreaks(21, position, 25f, 20f, 1 + game.extra_gfx, rotation, streak_scale, streak_scale_speed, 2.0f, 10f, 0.015f, 0.55f,0.7f,0.8f,1.0f, 1.5f, 2.00f);
				}
			}
			// flipping is a one-frame flag set by the warp in ProcessInput and cleared here after
			// the burst.
			if (flipping)
			{
				flipping = false;
				game.particle_manager.CreateParticlePulse(53, position, Vector2.zero, 0, 0, rotation, 0, scale, Vector2.one*0.5f, 0.6f, 0.66f, 0.8f, 0.55f, 1.02f);
				game.particle_manager.CreateParticlePulse(53, position, Vector2.zero, 0, 0, rotation, 0, scale, Vector2.one*1f, 0.6f, 0.66f, 0.8f, 0.55f, 1.01f);
				game.particle_manager.CreateParticlePulse(53, position, Vector2.zero, 0, 0, rotation, 0, scale, Vector2.one*1.5f, 0.6f, 0.66f, 0.8f, 0.55f, 1f);
			}
		}

		/// <summary>
		/// When not warping, the ship is pinned to its edge (ARENA_TOP side when flipped,
		/// ARENA_BOTTOM side otherwise) and has no vertical speed. During a warp, touching an edge
		/// clamps the ship there, but it ends the warp only at the edge matching flipped, which the
		/// warp already toggled to the destination. The 0.1 tolerance keeps a ship resting exactly
		/// on an edge from triggering it.
		/// </summary>
		public void PlayerConstraints()
		{
			if (!warping)
			{
				movement.y = 0f;
				if (flipped)
				{
					position.y = RGame.ARENA_TOP + size;
				}
				else
				{
					position.y = RGame.ARENA_BOTTOM-size;
				}
			}
			else if (position.y < RGame.ARENA_TOP + size-0.1f)
			{
				position.y = RGame.ARENA_TOP + size;
				if (flipped)
				{
					warping = false;
					rotation = Mathf.PI;
					WarpHitEffects();
				}
			}
			else if (position.y > RGame.ARENA_BOTTOM-size+0.1f)
			{
				position.y = RGame.ARENA_BOTTOM-size;
				if (!flipped)
				{
					warping = false;
					rotation = 0f;
					WarpHitEffects();
				}
			}
			// Horizontal clamp: positions within size + PLAYER_SIDE_BUFFER of a wall are pushed
			// back, and the horizontal speed is zeroed.
			bool constr = false;
			float x_fix = position.x;
			if (position.x < RGame.ARENA_LEFT + size + PLAYER_SIDE_BUFFER)
			{
				constr = true;
				x_fix = RGame.ARENA_LEFT + size + PLAYER_SIDE_BUFFER;
			}
			else if (position.x > RGame.ARENA_RIGHT - size - PLAYER_SIDE_BUFFER)
			{
				constr = true;
				x_fix = RGame.ARENA_RIGHT - size - PLAYER_SIDE_BUFFER;
			}
			if (constr)
			{
				movement.x = 0;
				position.x = x_fix;
			}
		}

		/// <summary>
		/// Plays warp effects, then hides the ship, centres it horizontally and marks it not alive.
		/// </summary>
		public void FakeWarp()
		{
			game.particle_manager.CreateParticlePulse(48, position, Vector2.zero, 0, 0, 0, 0, scale, Vector2.one*1.7f, 0.55f, 0.75f, 0.7f, 0.7f, 1.2f);
			game.particle_manager.CreateParticlePulse(48, position, Vector2.zero, 0, 0, 0, 0, scale*0.5f, Vector2.one*3.0f, 0.55f, 0.75f, 0.7f, 0.7f, 1.2f);
			game.particle_manager.CreateParticlePulse(53, position, Vector2.zero, 0, 0, rotation, 0, scale, Vector2.one*0.2f, 0.58f, 0.68f, 0.8f, 0.9f, 1.1f);
			game.particle_manager.CreateParticlePulse(53, position, Vector2.zero, 0, 0, rotation, 0, scale, Vector2.one*0.4f, 0.58f, 0.68f, 0.8f, 0.85f, 1.1f);
			game.particle_manager.CreateParticlePulse(53, position, Vector2.zero, 0, 0, rotation, 0, scale, Vector2.one*0.6f, 0.58f, 0.68f, 0.8f, 0.8f, 1.1f);
			game.particle_manager.CreateParticlePulse(53, position, Vector2.zero, 0, 0, rotation, 0, scale*1.1f, Vector2.one*1f, 0.58f, 0.68f, 0.8f, 1f, 1.1f);
			game.camera.PlayShake(CameraShakeType.BIG_EXPLOSION, 0.6f, true);
			game.audio.PlayCue(38, position);
			alpha = 0f;
			position.x = RGame.ARENA_CENTER.x;
			alive = false;
		}

		/// <summary>
		/// Landing effects for a finished warp. Both refire and warp_refire are set to 12, so the
		/// ship can neither shoot nor warp again straight away. The warp-bullets unlock passes the
		/// landing x and 70 to the projectile and enemy WarpWipe calls; without the unlock, a
		/// radius-45 splash is used instead.
		/// </summary>
		public void WarpHitEffects()
		{
			game.particle_manager.CreateParticlePulse(48, position, Vector2.zero, 0, 0, 0, 0, scale, Vector2.one*1.7f, 0.55f, 0.75f, 0.7f, 0.7f, 1.2f);
			if (game.extra_gfx > 1)
			{
				Vector2 streak_scale = Vector2.up*45f + Vector2.right*3.0f;
				Vector2 streak_scale_speed = Vector2.zero;
				streak_scale_speed.x = -0.04f;
				streak_scale_speed.y = -1f;
				game.particle_manager.CreateParticleStreaks(21, position, 30f, 20f, 20, Mathf.PI, streak_scale, streak_scale_speed, 2.5f, 6.5f, 0.005f, 0.55f,0.7f,0.8f,1.5f, 1.5f, 2.50f);
				game.particle_manager.CreateParticleStreaks(21, position, 30f, 20f, 20, 0f, streak_scale, streak_scale_speed, 2.5f, 6.5f, 0.005f, 0.55f,0.7f,0.8f,1.5f, 1.5f, 2.50f);
				streak_scale.y = 55f;
				game.particle_manager.CreateParticleStreaks(9, position, 30f, 30f, 8, 0f, streak_scale, streak_scale_speed, 0f, 0f, 0.005f, 0.55f,0.7f,0.8f,1.5f, 1.5f, 2.00f);
			}
			game.particle_manager.CreateParticlePulse(53, position, Vector2.zero, 0, 0, rotation, 0, scale, Vector2.one*0.2f, 0.58f, 0.68f, 0.8f, 0.9f, 1.1f);
			game.particle_manager.CreateParticlePulse(53, position, Vector2.zero, 0, 0, rotation, 0, scale, Vector2.one*0.4f, 0.58f, 0.68f, 0.8f, 0.85f, 1.1f);
			game.particle_manager.CreateParticlePulse(53, position, Vector2.zero, 0, 0, rotation, 0, scale, Vector2.one*0.6f, 0.58f, 0.68f, 0.8f, 0.8f, 1.1f);
			game.audio.PlayCue(37, position);
			game.camera.PlayShake(CameraShakeType.PLAYER_HIT, 1f, false);
			attraction = 10f * attraction_upgrade[upgrade[9]];
			refire = 12;
			warp_refire = 12;
			if (game.unlocks.unlock_complete[RGame.UNLOCK_WARP_BULLETS])
			{
				Vector2 pp = position;
				pp.y = RGame.ARENA_CENTER.y*0.6f;
				Vector2 ps = 630f * Vector2.up;
				ps.x = 6;
				game.particle_manager.CreateParticlePulse(59, pp, Vector2.zero, 0f, 0, rotation, 0f, ps, Vector2.right*2.5f, 0.58f, 0.68f, 0.9f, 0.8f, 2.5f);
				game.particle_manager.CreateParticlePulse(59, pp, Vector2.zero, 0f, 0, rotation, 0f, ps, Vector2.right*1f, 0.58f, 0.68f, 0.8f, 0.8f, 1.9f);
				game.projectile_manager.WarpWipe(position.x, 70);
				game.enemy_manager.WarpWipe(position.x, 70);
			}
			else
			{
				game.projectile_manager.PlayerSplash(position, 45f, false);
			}
		}
	
		public void UpdateMotionPlayer()
		{
			// A NaN magnitude would spread through direction and position, so movement is reset to
			// zero.
			speed = movement.magnitude;
			if (float.IsNaN(speed))
			{
				movement = Vector2.zero;
				speed = 0;
			}

			direction = movement;
			if (speed > 0)
			{
				direction.x = movement.x/speed;
				direction.y = movement.y/speed;
			}
			else
			{
				direction.x = 0;
				direction.y = 0;
			}

			// The cap is the vertical limit while warping and the horizontal one otherwise. For
			// example, movement (0, -60) while warping with max_v_speed 35 becomes (0, -35).
			max_speed = warping ? max_v_speed : max_h_speed;
			if (max_speed > 0 && speed > max_speed)
				speed = max_speed;
			if (speed < min_speed)
				speed = min_speed;

			movement.x = direction.x * speed;
			movement.y = direction.y * speed;
			position.x += movement.x * RGame.FRAMETIME_RATIO;
			position.y += movement.y * RGame.FRAMETIME_RATIO;
		}
	
		public void ApplyDamage()
		{
			// Only sub_state 3 counts. hit_count still rises during damage_flash, when no health
			// is lost.
			if (game.sub_state == 3 && !game.cheat_inv && shield_timer <= 0f)
			{
				game.hit_count++;
				if (damage_flash == 0)
				{
					health--;
					if (health <= 0)
					{
						Destroy();
					}
					else
					{
						DamageMe();
					}
				}
			}
		}
		/// <summary>
		/// spd is move_vec.x, a multiple of max_h_speed, eased in through quick_in and quick_out.
		/// </summary>
		public void SetMoveSpeed(float spd)
		{
			float mspeed = spd*max_h_speed;
			movement.x = movement.x*quick_out + mspeed*quick_in;
		}

		public void UpdateSpeed()
		{
			if (game.mouse_controls)
			{
				// The mouse cap grows with the distance from the ship to the pointer (mouse_gap).
				// The keyboard cap is scaled by accel_factor instead.
				max_h_speed = MAX_H_SPEED_MOUSE[upgrade[1]] * Mathf.Max(1f, Mathf.Abs(mouse_gap)*MOUSE_ACCEL[upgrade[1]]);
			}
			else
			{
				max_h_speed = MAX_H_SPEED[upgrade[1]] * accel_factor;
			}
			max_v_speed = MAX_V_SPEED[upgrade[1]];
		}

		public void ProcessInput()
		{
			// Touch steering applies only when the stick axis is idle.
			if (game.touch_movement && game.stick_move_axis == 0f)
			{
				if (game.touch.active)
				{
					mouse_scale = 1280f*game.TOUCH_RANGE/Screen.width;
					float plpos = position.x/mouse_scale;
					if (game.touch_relative)
					{
						// In relative mode, the first frame of a touch stores the offset between
						// the finger and the ship (in scaled units) and re-centres TOUCH_OFFSET,
						// so the ship does not jump to the finger.
						if (!mouse_anchor)
						{
							mouse_anchor_offset = plpos - game.touch.pos.x;
							mouse_anchor = true;
							float now_percent = position.x/1280f;
							game.TOUCH_OFFSET = game.touch.pos.x/Screen.width - 0.5f + (0.5f - now_percent)/game.TOUCH_RANGE;
							game.UpdateDynamicSlider();
						}
					}
					else
					{
						mouse_anchor_offset =-game.TOUCH_OFFSET*Screen.width;
					}
					mouse_x = game.touch.pos.x + mouse_anchor_offset;
					mouse_percent = (mouse_x/(Screen.width/game.TOUCH_RANGE));
					// Pointer positions outside -0.25 to 1.25 of the slider width are ignored, and
					// a second touch is tried instead.
					if (mouse_percent > 1.25f || mouse_percent < -0.25f)
					{
						if (game.touch.two_touches)
						{
							mouse_x = game.touch.pos_two.x + mouse_anchor_offset;
							mouse_percent = (mouse_x/(Screen.width/game.TOUCH_RANGE));
							if (mouse_percent > 1.25f || mouse_percent < -0.25f)
							{
								game.show_slider_position = false;
								move_vec.x = 0;
							}
							else
							{
								mouse_gap = mouse_x - plpos;
								// The gap becomes a speed multiple: a 100-unit gap gives 3, which
								// SetMoveSpeed multiplies by max_h_speed.
								move_vec.x = mouse_gap*0.03f;
								mouse_percent = Mathf.Clamp01((mouse_percent - 0.08f)*1.18f);
								game.show_slider_position = true;
							}
						}
						else
						{
							game.show_slider_position = false;
							move_vec.x = 0;
						}
					}
					else
					{
						mouse_gap = mouse_x - plpos;
						move_vec.x = mouse_gap*0.03f;
						// Remaps the slider percentage for display. For example, 0.5 becomes (0.5
						// - 0.08)*1.18 = 0.4956, clamped to 0 to 1.
						mouse_percent = Mathf.Clamp01((mouse_percent - 0.08f)*1.18f);
						game.show_slider_position = true;
					}
				}
				else
				{
					mouse_anchor = false;
					move_vec.x = 0;
					game.show_slider_position = false;
				}
			}
			else
			{
				move_vec.x = game.PressingDirection();
				int prev_accel_dir = accel_dir;
				if (move_vec.x == 0)
				{
					accel_dir = 0;
				}
				else if (move_vec.x > 0)
				{
					accel_dir = 1;
				}
				else
				{
					accel_dir = -1;
				}
				// Holding the same direction, or releasing, lets accel_factor climb toward 1. A
				// reversal drops it to 1/4.
				if (accel_dir == prev_accel_dir || accel_dir == 0)
				{
					accel_factor = Mathf.Min(1f, accel_factor + RGame.FRAMETIME_ACTUAL);
				}
				else
				{
					accel_factor = 1f/4f;
				}
			}
			
			UpdateSpeed();
			// During a warp, vertical acceleration replaces horizontal steering. Flipped ships
			// head toward smaller y, the top edge.
			if (warping)
			{
				if (flipped)
				{
					AddMotion(Vector2.up * -v_acceleration);
				}
				else
				{
					AddMotion(Vector2.up * v_acceleration);
				}
			}
			else
			{
				SetMoveSpeed(move_vec.x);
			}
			attraction = attraction_no_fire[upgrade[9]];
			UpdateSuperMeter();
			// A press starts the super only when none is running. With no charged segment, it just
			// plays the empty pulse.
			if (game.PressedSuperFire() && orb_meter_active <= 0)
			{
				game.overlay_fade_super = 1f;
				if (segments_full > 0)
				{
					BeginUsePower();
					game.used_super++;
				}
				else
				{
					OutOfAmmoPulse();
				}
			}
			if (orb_meter_active > 0)
			{
				UsePower();
				power_active = true;
			}
			else
			{
				power_active = false;
			}
			if (game.PressingFire())
			{
				if (!warping && !power_active)
				{
					MaybeFire();
				}
			}
			// rotation takes the pre-flip orientation before flipped toggles. That is why
			// draw_flipped keeps the old look until landing.
			if (game.PressedWarp() && warp_refire <= 0 && !warping)
			{
				
				game.overlay_fade_warp = 1f;
				warp_blocked = false;
				movement.x = 0;
				warping = true;
				game.used_warp = true;
				game.used_warp2++;
				rotation = !flipped ? 0f : Mathf.PI;
				flipped = !flipped;
				flipping = true;
				game.enemy_manager.PlayerWarp(this);
				game.audio.PlayCue(38, position);
				game.achievements.AchieveAdd(RGame.ACHIEVE_WARP_100X);
			}
			// The cooldown ticks after the check, in FRAMETIME_RATIO units. Respawn sets it to 5,
			// landing to 12.
			warp_refire = Mathf.Max(0f, warp_refire - 1f*RGame.FRAMETIME_RATIO);
			if (game.PressedPause())
			{
				if (game.sub_state == 3 ||
					(game.sub_state == 4 && !game.FinalWave()))
				{
					game.overlay_fade_pause = 1f;
					game.audio.PlayCueUI(35);
					game.paused = true;
					game.pause_player = player_num;
				}
			}
		}

		/// <summary>
		/// Fires one missile every 0.0158 of frame time, alternating 35 units right and left. Only
		/// the right-hand shot plays the cue. Each missile costs super_usage; when the meter
		/// empties, the empty pulse plays.
		/// </summary>
		public void UsePower()
		{
			super_refire -= RGame.FRAMETIME_ACTUAL;
			if (super_refire <= 0)
			{
				float su = 0;
				su = super_usage[upgrade[7]];
				Vector2 offset = Vector2.right*35f;
				if (power_alternate)
				{
					game.projectile_manager.CreateProjectile(position+offset, rotation, ProjectileType.PLAYER_MISSILE, player_num);
					game.audio.PlayCue(18, position);
				}
				else
				{
					game.projectile_manager.CreateProjectile(position-offset, rotation, ProjectileType.PLAYER_MISSILE, player_num);
				}
				power_alternate = !power_alternate;
				game.camera.PlayShake(CameraShakeType.LASER, 0.1f, true);
				orb_meter_active = Mathf.Max(0, orb_meter_active - su);
				if (orb_meter_active <= 0)
				{
					OutOfAmmoPulse();
				}
				super_refire = 0.015833333f;
			}
			
		}

		/// <summary>
		/// Adds four segments at once, clipped to capacity.
		/// </summary>
		public void AddMaxPower()
		{
			orb_meter = 0;
			segments_full += 4;
			if (segments_full >= super_segments)
			{
				orb_meter = 0f;
				segments_full = super_segments;
			}
		}

		/// <summary>
		/// The meter fills only while there is room for another segment. The sound_super_full and
		/// sound_ammo counters on game allow at most one cue each until something else lowers them.
		/// meter_flash rises by 25 times pow: for example, pow 0.02 adds 0.5.
		/// </summary>
		public void AddPower(float pow)
		{
			if (super_segments > segments_full)
			{
				orb_meter = Mathf.Min(1f, orb_meter + pow);
				if (orb_meter >= 1f && game.sound_super_full < 1)
				{
					game.sound_super_full++;
					game.audio.PlayCue(28, position);
				}
			}
			meter_flash = Mathf.Min(1f, meter_flash + pow*25f);
			if (game.sound_ammo < 1)
			{
				game.sound_ammo++;
				game.audio.PlayCuePitched(30, position, orb_meter);
			}
		}

		/// <summary>
		/// Spends one segment and starts a full active meter. With the triple-super unlock, it also
		/// fires 21 missiles whose angle offsets step by π/30 from -9π/30 to 11π/30, because
		/// start_angle increases before each shot.
		/// </summary>
		public void BeginUsePower()
		{
			segments_full--;
			game.camera.PlayShake(CameraShakeType.PLAYER_HIT, 0.5f, false);
			if (game.unlocks.unlock_complete[RGame.UNLOCK_TRIPLE_SUPER])
			{
				Vector2 offset = Vector2.zero;
				offset.y = !flipped ? -10f : 10f;
				float start_angle = -Mathf.PI/3f;
				for (int i = 0; i < 21; ++i)
				{
					if (game.rainbow_super)
					{
						orb_meter_active = 0.5f + i*0.05f;
					}
					start_angle += Mathf.PI/30f;
					game.projectile_manager.CreateProjectile(position+offset, rotation + start_angle, ProjectileType.PLAYER_MISSILE, player_num);
				}
			}
			orb_meter_active = 1f;
		}

		/// <summary>
		/// Plays only for a fully faded-in ship.
		/// </summary>
		public void OutOfAmmoPulse()
		{
			if (alpha > 0.99f)
			{
				game.particle_manager.CreateParticlePulse(53, position, Vector2.zero, 0, 0, rotation, 0, scale, Vector2.one*1.2f, 0.7f, 0.95f, 0.8f, 0.6f, 1.60f);
				game.particle_manager.CreateParticlePulse(48, position, Vector2.zero, 0, 0, rotation, 0, scale, Vector2.one*2.4f, 0.7f, 0.95f, 0.8f, 0.7f, 1.80f);
				game.camera.PlayShake(CameraShakeType.PLAYER_HIT, 0.25f, false);
				game.audio.PlayCue(29, position);
			}
		}
		/// <summary>
		/// The shot count is 2, or 3 with the unlock, plus upgrade[2]. vary is
		/// upgrade[5]*6/num_shots. For example, 3 shots at spread level 2 give vary 4 and angles
		/// -0.08, 0 and 0.08. The cooldown then becomes 9 - upgrade[4].
		/// </summary>
		public void MaybeFire()
		{
			if (refire <= 0)
			{
				float vary;
				float angle;
				Vector2 offset = Vector2.zero;
				offset.x = 0;
				offset.y = !flipped ? -20 : 20;
				int num_shots = (!game.unlocks.unlock_complete[RGame.UNLOCK_EXTRA_SHOT] ? 2 : 3) + upgrade[2];
				vary = upgrade[5]*6f/num_shots;
				for (int i = 0; i < num_shots; ++i)
				{
					if (game.rainbow_shots)
					{
						game.rainbow_shots_cycle = (game.rainbow_shots_cycle + 0.012f) % 1f;
					}
					// Shots are centred on the ship, 11 units apart. For num_shots=3 the offsets are
					// -11, 0 and 11, mirrored for the flipped side.
					offset.x = (0.5f + num_shots*-0.5f + i)*(!flipped?1:-1)*11f;
					angle = (0.5f + num_shots*-0.5f + i)*0.02f*vary;
					game.projectile_manager.CreateProjectile(position+offset, rotation + angle, ProjectileType.PLAYER_VULCAN, player_num);

				}
				refire = 9f-upgrade[4];
				game.audio.PlayCue(17, position);
			}
		}

	}
}
