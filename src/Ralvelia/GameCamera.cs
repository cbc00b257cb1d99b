/*
 * Tracks the screen-space camera: a view centre that follows player 0 during gameplay or sways
 * sideways on menus, plus a sum of short keyframed shake offsets. PlayShake stores shakes in a
 * ring of MAX_ACTIVE_SHAKES slots. CalculateShakes evaluates each active slot's strength curve
 * from camera_shake and adds a random jitter vector per type into shake. CalculateCenter or
 * CalculateCenter2 then turns focus, scale and shake into the drawing offset center.
 * InitializeCamera must run before either centre method, because it sets the world bounds and the
 * scaled edge buffer they read.
 */
using UnityEngine;
namespace Ralvelia
{
    public class GameCamera
    {
        public const int MAX_ACTIVE_SHAKES = 10;
        public int next_shake;
        public CameraShakeType[] shake_type;
        public float[] shake_time;
        public float[] shake_strength;
        public bool[] shake_active;
        public Vector2 focus;
        public Vector2 edge_buffer;
        public Vector2 edge_buffer_scaled;
        public Vector2 world_topleft;
        public Vector2 world_bottomright;
        public Vector2 shake;
        /// <summary>
        /// One row per shake type, indexed by the type's integer value and laid out as (time,
        /// strength) pairs read left to right; a negative time ends the row. Row 2, for example,
        /// has strength 2 at time 0, 0.8 at 0.2, 0.2 at 0.5 and 0 at 1.2.
        /// </summary>
        public float[,] camera_shake = new float[,]{
            {0f,1f,0.2f,0f,-1f,0f,-1f,0f,-1f},
            {0f,1f,0.2f,0.3f,0.5f,0f,-1f,0f,-1f},
            {0f,2f,0.2f,0.8f,0.5f,0.2f,1.2f,0f,-1f},
            {0f,1f,0.3f,0.6f,0.6f,0.3f,1.2f,0f,-1f},
            {0f,1f,0.2f,0f,-1f,0f,-1f,0f,-1f}
        };
        public Vector3 old_mouse_position = Vector3.zero;
        public Vector2 screen_center;
        public Vector2 center;
        public float scale;
        public RGame game;
        public float menu_sway;
        public bool flipped;
        public GameCamera(RGame g)
        {
            this.game = g;
            this.shake_type = new CameraShakeType[GameCamera.MAX_ACTIVE_SHAKES];
            this.shake_strength = new float[GameCamera.MAX_ACTIVE_SHAKES];
            this.shake_time = new float[GameCamera.MAX_ACTIVE_SHAKES];
            this.shake_active = new bool[GameCamera.MAX_ACTIVE_SHAKES];
            this.next_shake = 0;
        }

        public void InitializeCamera(Vector2 f, Vector2 eb, Vector2 w1, Vector2 w2, Vector2 sc, float s)
        {
            this.focus = f;
            this.edge_buffer = eb;
            this.world_topleft = w1;
            this.world_bottomright = w2;
            this.screen_center = sc;
            this.scale = s;
            // Dividing by scale stores the buffer in world units. The clamps multiply it back by
            // scale, so eb acts in screen units: with eb.x 100 and scale 2, edge_buffer_scaled.x
            // is 50 and the clamp edge sits 100 screen units inside the scaled world edge.
            this.edge_buffer_scaled = eb / s;
        }

        public void Update()
        {
            // The camera follows the player only in unpaused gameplay that is not changing state
            // and not in sub-states 0, 1, 7 or 8. Every other case runs the menu sway.
            if (this.game.game_state == GameState.GS_GAMEPLAY && !this.game.paused && this.game.sub_state != 7 && this.game.sub_state != 1 && this.game.sub_state != 0 && this.game.sub_state != 8 && this.game.next_game_state == GameState.GS_GAMEPLAY)
            {
                this.CalculateShakes();
                this.screen_center.x = this.game.player_manager.player[0].position.x;
                this.screen_center.y = this.game.player_manager.player[0].position.y;
                this.game.game_manager.bloom.UpdateCamera(this.screen_center, this.shake);
            }
            else
            {
                this.menu_sway = (this.menu_sway + RGame.FRAMETIME_ACTUAL * 0.4f) % RGame.DEGREES_360;
                // The offset from SCREEN_CENTER.x is 190 plus or minus 80, so 110 to 270. It is to
                // the right normally and mirrored to the left in hyper mode.
                this.screen_center.x = RGame.SCREEN_CENTER.x + (!this.game.hyper_mode ? 1f : -1f) * (190f + Mathf.Sin(this.menu_sway) * 80f);
                this.screen_center.y = this.game.menu_camera_offset;
                this.game.game_manager.bloom.UpdateCameraMenu(this.screen_center);
            }
        }

        /// <summary>
        /// For each axis, passes the full scaled world span and the span shrunk by the edge buffer
        /// to MapRange. It then subtracts the result from screen_center so the focus lands there.
        /// Shake is added last, scaled to screen units.
        /// </summary>
        public void CalculateCenter()
        {
            Vector2 new_center = this.focus * this.scale;
            new_center.x = this.game.MapRange(this.world_bottomright.x * this.scale, this.world_topleft.x * this.scale, new_center.x, (this.world_bottomright.x - this.edge_buffer_scaled.x) * this.scale, (this.world_topleft.x + this.edge_buffer_scaled.x) * this.scale);
            new_center.y = this.game.MapRange(this.world_bottomright.y * this.scale, this.world_topleft.y * this.scale, new_center.y, (this.world_bottomright.y - this.edge_buffer_scaled.y) * this.scale, (this.world_topleft.y + this.edge_buffer_scaled.y) * this.scale);
            new_center.x = this.screen_center.x - new_center.x;
            new_center.y = this.screen_center.y - new_center.y;
            new_center += this.shake * this.scale;
            this.center = new_center;
        }

        public void CalculateCenter2()
        {
            // screen_center minus focus times scale puts focus at screen_center. The checks clamp
            // it as if focus were limited to world_topleft plus the buffer through
            // world_bottomright minus the buffer, so a focus left of that range gives the same
            // centre as the bound.
            Vector2 new_center = this.screen_center - this.focus * this.scale;
            if (new_center.x > this.screen_center.x - (this.world_topleft.x + this.edge_buffer_scaled.x) * this.scale)
            {
                new_center.x = this.screen_center.x - (this.world_topleft.x + this.edge_buffer_scaled.x) * this.scale;
            }
            else if (new_center.x < this.screen_center.x - (this.world_bottomright.x - this.edge_buffer_scaled.x) * this.scale)
            {
                new_center.x = this.screen_center.x - (this.world_bottomright.x - this.edge_buffer_scaled.x) * this.scale;
            }
            if (new_center.y > this.screen_center.y - (this.world_topleft.y + this.edge_buffer_scaled.y) * this.scale)
            {
                new_center.y = this.screen_center.y - (this.world_topleft.y + this.edge_buffer_scaled.y) * this.scale;
            }
            else if (new_center.y < this.screen_center.y - (this.world_bottomright.y - this.edge_buffer_scaled.y) * this.scale)
            {
                new_center.y = this.screen_center.y - (this.world_bottomright.y - this.edge_buffer_scaled.y) * this.scale;
            }
            new_center += this.shake * this.scale;
            this.center = new_center;
        }

        /// <summary>
        /// With replace set, an active slot of the same type restarts at time 0 with the new
        /// strength instead of taking a new slot. Otherwise the shake goes into next_shake, so an
        /// eleventh new shake overwrites the slot of the first.
        /// </summary>
        public void PlayShake(CameraShakeType cst, float s, bool replace)
        {
            if (replace)
            {
                for (int i = 0; i < GameCamera.MAX_ACTIVE_SHAKES; i++)
                {
                    if (cst == this.shake_type[i] && this.shake_active[i])
                    {
                        this.shake_time[i] = 0f;
                        this.shake_strength[i] = s;
                        return;
                    }
                }
            }
            this.shake_type[this.next_shake] = cst;
            this.shake_time[this.next_shake] = 0f;
            this.shake_strength[this.next_shake] = s;
            this.shake_active[this.next_shake] = true;
            this.next_shake = (this.next_shake + 1) % GameCamera.MAX_ACTIVE_SHAKES;
        }

        public void CalculateShakes()
        {
            this.shake = Vector2.zero;
            for (int i = 0; i < GameCamera.MAX_ACTIVE_SHAKES; i++)
            {
                if (this.shake_active[i])
                {
                    int j = (int)this.shake_type[i];
                    float t = this.shake_time[i];
                    // The curve strength at this slot's age is scaled by the strength given to
                    // PlayShake. The slot's time then advances by FRAMETIME_ACTUAL.
                    float current_strength = this.GetCameraShakeStrength(j, t);
                    current_strength *= this.shake_strength[i];
                    this.shake += this.ProcessShake(this.shake_type[i], t, current_strength);
                    this.shake_time[i] += RGame.FRAMETIME_ACTUAL;
                }
            }
        }

        /// <summary>
        /// Walks the row two entries at a time. An exact key time returns its strength, a time
        /// before the next key passes the previous and next keys to MapRange, and reaching the
        /// negative terminator returns 0. Example, row 0 at t 0.1: index 0 fails, then at index 2
        /// 0.1 &lt; 0.2, so MapRange gets times 0 and 0.2 and strengths 1 and 0. At t 0.3 the walk
        /// reaches -1 at index 4 and returns 0.
        /// </summary>
        public float GetCameraShakeStrength(int st, float t)
        {
            bool in_bounds = false;
            int count = 0;
            while (!in_bounds)
            {
                if (t == this.camera_shake[st, count])
                {
                    return this.camera_shake[st, count + 1];
                }
                if (t < this.camera_shake[st, count])
                {
                    return this.game.MapRange(this.camera_shake[st, count - 2], this.camera_shake[st, count], t, this.camera_shake[st, count - 1], this.camera_shake[st, count + 1]);
                }
                if (this.camera_shake[st, count] < 0f)
                {
                    return 0f;
                }
                count += 2;
            }
            return 0f;
        }

        /// <summary>
        /// Each type scales a random unit vector by its own factor and squashes one axis.
        /// WARP_FAIL, for example, is 100 times the strength with x cut to a tenth, so it shakes
        /// mostly vertically. Types not listed give no offset.
        /// </summary>
        public Vector2 ProcessShake(CameraShakeType st, float time, float current_strength)
        {
            Vector2 shake = Vector2.zero;
            switch (st)
            {
                case CameraShakeType.PLAYER_HIT:
                    shake = this.game.RandomUnitVector() * (current_strength * 5f);
                    shake.x = shake.x * 0.3f;
                    return shake;
                case CameraShakeType.ENEMY_DESTROY:
                    shake = this.game.RandomUnitVector() * (current_strength * 8f);
                    shake.y = shake.y * 0.5f;
                    return shake;
                case CameraShakeType.WARP_FAIL:
                    shake = this.game.RandomUnitVector() * (current_strength * 100f);
                    shake.x = shake.x * 0.1f;

                    return shake;
                case CameraShakeType.BIG_EXPLOSION:
                    return this.game.RandomUnitVector() * (current_strength * 20f);
                case CameraShakeType.LASER:
                    shake = this.game.RandomUnitVector() * (current_strength * 1f);
                    shake.x = shake.x * 0.1f;
                    return shake;
            }
            return Vector2.zero;
        }
    }
}
