/*
 * Defines a pooled pickup, either an orb or one of three powerups, each with its own texture,
 * size, hue range and pulse. Create resets every field for reuse. Update fades the item in, moves
 * it and animates it. CollideWithPlayers pulls orbs toward player 0 and calls Destroy on contact.
 * Destroy with a player index applies the reward, sounds and particles; with -1 it only marks the
 * item dead, and both paths decrement item_manager.num_items.
 */
using UnityEngine;
namespace Ralvelia
{
    public class Item : EntityBase
    {
        public const float POWERUP_SIZE = 28f;
        public int item_num;
        public int texture_index;
        /// <summary>
        /// Index of the player an orb is being pulled toward; -1 means none yet.
        /// </summary>
        public int attract_player = -1;
        public float alpha;
        public Color color;
        public Vector2 scale;
        public float pulse_out;
        public float fade_speed;
        public float counter;
        public float timer;
        public ItemType type;
        /// <summary>
        /// Pull weight toward the attracting player. It grows each frame and is squared when
        /// blending positions.
        /// </summary>
        public float closeness;
        public bool flipped;
        public bool hit_border;
        public bool fade_die;
        public float hue_min;
        public float hue_max;
        /// <summary>
        /// While set, Update pins the item to a row_manager cell and ItemManager skips its player
        /// collision.
        /// </summary>
        public bool locked;
        public int row;
        public int column;

        public Item(RGame g)
        {
            this.game = g;
        }

        /// <summary>
        /// p is the collecting player's index, or -1 to remove the item without any reward or
        /// effects.
        /// </summary>
        public void Destroy(int p)
        {
            if (p > -1)
            {
                switch (this.type)
                {
                    case ItemType.ORB:
                        this.game.achievements.AchieveAdd(RGame.ACHIEVE_HARVEST_100K_GEMS);
                        this.alive = false;
                        this.game.player_manager.player[p].AddPower(this.game.d_orb_value[this.game.difficulty]);
                        // Each orb scores 50, doubled to 100 once the enemy gem boost unlock is
                        // complete.
                        this.game.AddScore(50 * (!this.game.unlocks.unlock_complete[RGame.UNLOCK_ENEMY_GEM_BOOST] ? 1 : 2));
                        this.game.particle_manager.CreateParticlePulse(8, this.position, this.game.RandomUnitVector(), UnityEngine.Random.Range(0f, 0.5f), 0.005f, 0f, 0f, Vector2.one * 9f, Vector2.one * 0.7f, this.hue_min, this.hue_max, 0.8f, 1.2f, UnityEngine.Random.Range(1.8f, 2.5f));
                        // The extra dot burst plays only at extra_gfx 2 or higher.
                        if (this.game.extra_gfx > 1)
                        {
                            this.game.particle_manager.CreateDotPulse(25, this.position, 4, 0.2f, 0.6f, 0.006f, Vector2.one * 9f, -0.07f, -0.09f, this.hue_min, this.hue_max, 0.7f, 1f, 0.1f, 0.125f);
                        }
                        break;
                    case ItemType.POWERUP_BOMB:
                    case ItemType.POWERUP_ORB:
                    case ItemType.POWERUP_SHIELD:
                        // The variety achievement index is the type's enum value minus one.
                        this.game.achievements.AchieveVariety(RGame.ACHIEVE_POWERUP_VARIETY_PACK, (int)this.type - 1);
                        this.alive = false;
                        this.game.particle_manager.CreateParticlePulse(this.texture_index, this.position, Vector2.zero, 0f, 0f, 0f, 0f, this.scale * 0.9f, Vector2.one * 0.5f, this.hue_min, this.hue_max, 0.75f, 0.8f, 1f);
                        this.game.particle_manager.CreateParticlePulse(15, this.position, Vector2.zero, 0f, 0f, 0f, 0f, this.scale, Vector2.one * 0.8f, this.hue_min, this.hue_max, 0.75f, 1f, 1.2f);
                        if (this.type == ItemType.POWERUP_ORB)
                        {
                            this.game.player_manager.player[p].AddMaxPower();
                            this.game.player_manager.player[p].meter_flash = 1f;
                            this.game.audio.PlayCue(23, this.position);
                            // Four pulses start 8 units out along right, left, up and down and
                            // move outward along those axes.
                            float distance = 8f;
                            float pulse_speed = 0.2f;
                            this.game.particle_manager.CreateParticlePulse(8, this.position + Vector2.right * distance, Vector2.right, pulse_speed, 0.003f, 0f, 0f, Vector2.one * 12f, Vector2.one * 0.2f, this.hue_min, this.hue_max, 0.7f, 1.1f, UnityEngine.Random.Range(0.6f, 0.7f));
                            this.game.particle_manager.CreateParticlePulse(8, this.position + Vector2.right * -distance, -Vector2.right, pulse_speed, 0.003f, 0f, 0f, Vector2.one * 12f, Vector2.one * 0.2f, this.hue_min, this.hue_max, 0.7f, 1.1f, UnityEngine.Random.Range(0.6f, 0.7f));
                            this.game.particle_manager.CreateParticlePulse(8, this.position + Vector2.up * distance, Vector2.up, pulse_speed, 0.003f, 0f, 0f, Vector2.one * 12f, Vector2.one * 0.2f, this.hue_min, this.hue_max, 0.7f, 1.1f, UnityEngine.Random.Range(0.6f, 0.7f));
                            this.game.particle_manager.CreateParticlePulse(8, this.position + Vector2.up * -distance, -Vector2.up, pulse_speed, 0.003f, 0f, 0f, Vector2.one * 12f, Vector2.one * 0.2f, this.hue_min, this.hue_max, 0.7f, 1.1f, UnityEngine.Random.Range(0.6f, 0.7f));
                            if (this.game.extra_gfx > 0)
                            {
                                // Dot counts scale with extra_gfx: at 2 they are 30 and 10.
                                this.game.particle_manager.CreateDotPulse(25, this.position, this.game.extra_gfx * 15, 0.5f, 3f, 0.002f, Vector2.one * 10f, -0.06f, -0.08f, this.hue_min, this.hue_max, 0.7f, 1f, 0.1f, 0.125f);
                                this.game.particle_manager.CreateDotPulse(25, this.position, this.game.extra_gfx * 5, 0.25f, 1f, 0.002f, Vector2.one * 12f, -0.06f, -0.08f, this.hue_min, this.hue_max, 0.7f, 1f, 0.1f, 0.125f);
                            }
                        }
                        else if (this.type == ItemType.POWERUP_BOMB)
                        {
                            // time_bomb is set to 10 and the slowdown kill count used by its
                            // achievement starts over.
                            this.game.time_bomb = 10f;
                            this.game.ach_slowdown_kills = 0;
                            this.game.audio.PlayCue(22, this.position);
                            float pulse_speed = 0.1f;
                            float pulse_accel = 0.003f;
                            // A tall thin pulse, 4 wide and 14 high, that widens slowly and grows
                            // fast vertically. Four copies at x offsets ±4 and ±12 move outward to
                            // the left and right.
                            Vector2 pulse_scale = Vector2.right * 4f + Vector2.up * 14f;
                            Vector2 pulse_scale_speed = Vector2.right * 0.05f + Vector2.up * 0.8f;
                            this.game.particle_manager.CreateParticlePulse(9, this.position + Vector2.right * 4f, Vector2.right, pulse_speed * 1f, pulse_accel, 0f, 0f, pulse_scale, pulse_scale_speed, this.hue_min, this.hue_max, 0.7f, 0.8f, 0.4f);
                            this.game.particle_manager.CreateParticlePulse(9, this.position + Vector2.right * 12f, Vector2.right, pulse_speed * 1f, pulse_accel, 0f, 0f, pulse_scale, pulse_scale_speed, this.hue_min, this.hue_max, 0.7f, 0.8f, 0.4f);
                            this.game.particle_manager.CreateParticlePulse(9, this.position + Vector2.right * -4f, -Vector2.right, pulse_speed * 1f, pulse_accel, 0f, 0f, pulse_scale, pulse_scale_speed, this.hue_min, this.hue_max, 0.7f, 0.8f, 0.4f);
                            this.game.particle_manager.CreateParticlePulse(9, this.position + Vector2.right * -12f, -Vector2.right, pulse_speed * 1f, pulse_accel, 0f, 0f, pulse_scale, pulse_scale_speed, this.hue_min, this.hue_max, 0.7f, 0.8f, 0.4f);
                            if (this.game.extra_gfx > 0)
                            {
                                pulse_scale.x = 4f;
                                pulse_scale.y = 45f;
                                pulse_scale_speed.x = -0.02f;
                                pulse_scale_speed.y = -0.2f;
                                this.game.particle_manager.CreatePulseBurst(21, this.position, this.game.extra_gfx * 10, 3.5f, 4.5f, 0.009f, pulse_scale, pulse_scale_speed, this.hue_min, this.hue_max, 0.7f, 1f, 0.1f, 0.125f);
                                this.game.particle_manager.CreatePulseBurst(21, this.position, this.game.extra_gfx * 10, 1.5f, 4f, 0.008f, pulse_scale, pulse_scale_speed * 0.8f, this.hue_min, this.hue_max, 0.7f, 1f, 0.1f, 0.125f);
                            }
                        }
                        else
                        {
                            // The remaining powerup type, POWERUP_SHIELD, starts the player's
                            // shield timer.
                            this.game.player_manager.player[p].StartShieldTimer();
                            this.game.audio.PlayCue(27, this.position);
                            this.game.particle_manager.CreateParticlePulse(46, this.position, Vector2.zero, 0f, 0f, 0f, 0f, this.scale * 0.4f, Vector2.one * 0.5f, this.hue_min, this.hue_max, 0.7f, 1f, 1f);
                            if (this.game.extra_gfx > 0)
                            {
                                this.game.particle_manager.CreateGradientPulseOffset(9, this.position, this.game.extra_gfx * 15, 20f, 35f, 3f, 4.5f, 0.008f, Vector2.up * 30f + Vector2.right * 4f, Vector2.up * -0.3f + Vector2.right * -0.04f, 1.5f, this.hue_min, this.hue_max, 0.8f, 1f, 0.2f);
                            }
                        }
                        break;

                }
            }
            else
            {
                // Items removed without a player get no effects; only the alive flag is cleared.
                switch (this.type)
                {
                    case ItemType.ORB:
                    case ItemType.POWERUP_BOMB:
                    case ItemType.POWERUP_ORB:
                    case ItemType.POWERUP_SHIELD:
                        this.alive = false;
                        break;
                }

            }
            // Runs on both paths, so each call lowers the manager's live count by one.
            this.game.item_manager.num_items--;
        }

        /// <summary>
        /// Items are reused from the pool, so every per-instance field is reset here before the
        /// type-specific values are applied. r and c are kept for the locked row placement.
        /// </summary>
        public void Create(Vector2 pos, int i_num, ItemType it, int r, int c)
        {
            this.position = pos;
            this.item_num = i_num;
            this.entity_num = this.item_num;
            // The default size 10 and scale 0.3 remain only for types outside the switch.
            this.size = 10f;
            this.scale.x = (this.scale.y = 0.3f);
            this.alpha = 0f;
            this.color = this.game.C_white;
            this.counter = 0f;
            this.timer = 0f;
            this.type = it;
            this.rotation = 0f;
            this.alive = true;
            this.closeness = 0f;
            this.hit_border = false;
            this.fade_die = false;
            this.fade_speed = 2f;
            this.pulse_out = 0f;
            this.locked = false;
            this.row = r;
            this.column = c;
            this.attract_player = -1;
            this.hue_min = 0.5f;
            this.hue_max = 0.5f;
            this.texture_index = 0;

            switch (this.type)
            {
                case ItemType.ORB:
                    this.texture_index = 25;
                    this.scale.x = (this.scale.y = 13f);
                    this.size = 6f;
                    this.fade_speed = 10f;
                    this.hue_min = 0.6f;
                    this.hue_max = 0.95f;
                    // Phase offset for the size pulse, taken from spawn x. An x of 640 gives 0.64
                    // % 0.5 = 0.14, so orbs spawned side by side do not pulse in step.
                    this.timer = pos.x * 0.001f % 0.5f;
                    // Sets flipped from the closest player's position, which decides the orb's
                    // drift direction in Update.
                    this.AvoidClosestPlayer();
                    break;
                case ItemType.POWERUP_BOMB:
                    this.texture_index = 14;
                    this.scale.x = (this.scale.y = 28f);
                    this.size = 22f;
                    this.hue_min = 0.35f;
                    this.hue_max = 0.65f;
                    this.timer = 0f;
                    this.fade_speed = 7f;
                    break;
                case ItemType.POWERUP_ORB:
                    this.texture_index = 16;
                    this.scale.x = (this.scale.y = 28f);
                    this.hue_min = 0.6f;
                    this.hue_max = 0.95f;
                    this.size = 22f;
                    this.timer = 0f;
                    this.fade_speed = 7f;
                    break;
                case ItemType.POWERUP_SHIELD:
                    this.texture_index = 17;
                    this.scale.x = (this.scale.y = 28f);
                    this.hue_min = 0.1f;
                    this.hue_max = 0.25f;
                    this.size = 22f;
                    this.timer = 0f;
                    this.fade_speed = 7f;
                    break;
                default:
                    break;
            }
            // Powerups get a spawn pulse; orbs appear only by fading in.
            if (this.type != ItemType.ORB)
            {
                this.game.particle_manager.CreateParticlePulse(15, this.position, Vector2.zero, 0f, 0f, 0f, 0f, this.scale, Vector2.one * 0.4f, this.hue_min, this.hue_max, 0.9f, 1f, 1.2f);
            }
        }

        public void AvoidClosestPlayer()
        {
            this.FacePosition(this.game.ClosestPlayerPosition(this.position));
        }

        /// <summary>
        /// flipped is true when pos has a greater y than the item, and Update then moves a flipped
        /// orb toward smaller y, away from that position. Equal y counts as not flipped.
        /// </summary>
        public void FacePosition(Vector2 pos)
        {
            if (pos.y > this.position.y)
            {
                this.flipped = true;
                return;
            }
            this.flipped = false;
        }

        public void Update()
        {
            // Fade-in stops once fade_die is set. With fade_speed 10, alpha reaches 1 after 0.1 of
            // accumulated FRAMETIME_ACTUAL.
            if (!this.fade_die && this.alpha < 1f)
            {
                this.alpha = Mathf.Min(1f, this.alpha + RGame.FRAMETIME_ACTUAL * this.fade_speed);
            }
            
            switch (this.type)
            {
                case ItemType.ORB:
                    // Orbs drift vertically at 1.8 per frame ratio, or 2.2 in hyper mode, until
                    // they reach y 55 or 665. There they are clamped, made fully opaque and their
                    // counter starts.
                    if (!this.hit_border)
                    {
                        if (this.flipped)
                        {
                            this.position.y -= (!this.game.hyper_mode ? 1.8f : 2.2f) * RGame.FRAMETIME_RATIO;
                        }
                        else
                        {
                            this.position.y += (!this.game.hyper_mode ? 1.8f : 2.2f) * RGame.FRAMETIME_RATIO;
                        }
                        if (this.position.y < 55f)
                        {
                            this.hit_border = true;
                            this.position.y = 55f;
                            this.alpha = 1f;
                            this.counter = 0f;
                        }
                        else if (this.position.y > 665f)
                        {
                            this.hit_border = true;
                            this.position.y = 665f;
                            this.alpha = 1f;
                            this.counter = 0f;
                        }
                    }
                    else
                    {
                        // After hitting the border, an orb waits 5 units of FRAMETIME_ACTUAL. It
                        // then fades at 1 per unit and is destroyed with no reward when alpha
                        // reaches 0, about 6 units in all.
                        this.counter += RGame.FRAMETIME_ACTUAL;
                        if (this.counter > 5f)
                        {
                            this.fade_die = true;
                            this.alpha = Mathf.Max(0f, this.alpha - RGame.FRAMETIME_ACTUAL * 1f);
                            if (this.alpha <= 0f)
                            {
                                this.Destroy(-1);
                            }
                        }
                    }
                    if (this.game.rainbow_super)
                    {
                        // The rainbow hue moves with the game cycle and is offset by x, one full
                        // hue turn per 500 units, so neighbouring orbs differ.
                        this.hue_min = (this.hue_max = (this.game.rainbow_super_cycle + this.position.x / 500f) % 1f);
                        this.color = HSBColor.ConvertToColor(this.hue_min, 0.9f, 1f);
                    }
                    else
                    {
                        // A new random hue in the range each frame makes the orb flicker between
                        // hue_min and hue_max.
                        this.color = HSBColor.ConvertToColor(UnityEngine.Random.Range(this.hue_min, this.hue_max), 0.9f, 1f);
                    }
                    this.timer = (this.timer + 0.1f * RGame.FRAMETIME_RATIO) % RGame.DEGREES_360;
                    // Orb scale oscillates between 11.5 and 14.5.
                    float osc = Mathf.Sin(this.timer) * 1.5f;
                    this.scale.x = (this.scale.y = 13f + osc);
                    break;
                case ItemType.POWERUP_BOMB:
                case ItemType.POWERUP_ORB:
                case ItemType.POWERUP_SHIELD:
                    if (this.type == ItemType.POWERUP_ORB && this.game.rainbow_super)
                    {
                        this.hue_min = (this.hue_max = (this.game.rainbow_super_cycle * 2f + this.position.x / 500f) % 1f);
                        this.color = HSBColor.ConvertToColor(this.hue_min, 0.9f, 1f);
                    }
                    else
                    {
                        this.color = HSBColor.ConvertToColor(UnityEngine.Random.Range(this.hue_min, this.hue_max), 0.75f, 1f);
                    }
                    this.timer = (this.timer + 0.08f * RGame.FRAMETIME_RATIO) % RGame.DEGREES_360;
                    // osc was declared in the ORB section, and switch sections share one scope, so
                    // this assigns the same local. Powerup scale oscillates between 26 and 30.
                    osc = Mathf.Sin(this.timer) * 2f;
                    this.scale.x = (this.scale.y = 28f + osc);
                    break;
                default:
                    break;
            }
            if (this.locked)
            {
                // Locked items follow their row cell, offset by POWERUP_SIZE along Vector2.up.
                this.position = this.game.row_manager.CalculatePosition(this.row, this.column) + Vector2.up * POWERUP_SIZE;
            }
        }

        /// <summary>
        /// Only player 0 is tested. The attraction zone is the summed radii squared times the
        /// player's attraction. Pickup needs the summed radii squared, times 0.25 when locked,
        /// which is half the distance. Once attract_player is set, the pull goes on even outside
        /// the zone.
        /// </summary>
        public void CollideWithPlayers()
        {
            Vector2 to_player = Vector2.zero;
            float dist_sq;
            float unlocked_mult = !this.locked ? 1f : 0.25f;
            for (int p = 0; p < 1; p++)
            {
                if (this.game.player_manager.player[p].alive && this.game.player_manager.player[p].alpha > 0f)
                {
                    to_player = this.game.player_manager.player[p].position - this.position;
                    dist_sq = to_player.sqrMagnitude;
                    if (dist_sq < (this.size + this.game.player_manager.player[p].size) * (this.size + this.game.player_manager.player[p].size) * this.game.player_manager.player[p].attraction || this.attract_player == p)
                    {
                        if (dist_sq < (this.size + this.game.player_manager.player[p].size) * (this.size + this.game.player_manager.player[p].size) * unlocked_mult)
                        {
                            // Fading powerups cannot be collected; orbs can be collected even
                            // while fading.
                            if (!this.fade_die || this.type == ItemType.ORB)
                            {
                                this.Destroy(p);
                            }
                        }
                        else if (this.type == ItemType.ORB)
                        {
                            // The first qualifying frame only claims the orb. After that,
                            // closeness grows 0.03 per frame ratio and the position blends toward
                            // the player by closeness squared. After 10 frames at ratio 1,
                            // closeness is 0.3 and the orb moves 9 percent of the remaining way
                            // each frame.
                            if (this.attract_player == p)
                            {
                                this.closeness += 0.03f * RGame.FRAMETIME_RATIO;
                                this.position = this.position * (1f - this.closeness * this.closeness) + this.game.player_manager.player[p].position * this.closeness * this.closeness;
                                // Trail particles are skipped when slow_frametime is set.
                                if (!this.game.slow_frametime)
                                {
                                    this.game.particle_manager.CreateParticlePulse(25, this.position, Vector2.zero, 0f, 0.005f, 0f, 0f, this.scale, Vector2.one * -0.3f, this.hue_min, this.hue_max, 1f, 1f * this.closeness, 2f);
                                }
                            }
                            else if (this.attract_player == -1)
                            {
                                this.attract_player = p;
                            }
                        }
                    }
                }
            }
        }
    }
}
