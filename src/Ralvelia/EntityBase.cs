/*
 * Holds the shared 2D motion state for game entities and the ways it is advanced each frame.
 * Create seeds position, direction and speed and derives movement from them. AddMotion and
 * UpdateMotionComplex keep speed and direction consistent with the movement vector, while
 * UpdateMotionSimple only adds movement to position. CollideWithBorders then pushes the entity
 * back inside the RGame arena bounds and stops its motion on any axis it crossed.
 */
using UnityEngine;
namespace Ralvelia
{
    public class EntityBase
    {
        public Vector2 position;
        public int entity_num;
        public Vector2 direction;
        public float speed;
        /// <summary>
        /// A value of zero or below disables the upper speed clamp in UpdateMotionComplex, so the
        /// default of -1 leaves speed unbounded.
        /// </summary>
        public float max_speed = -1f;
        public Vector2 movement;
        public float rotation;
        public float min_speed;
        public float size;
        public bool alive;
        public RGame game;

        public EntityBase()
        {
            this.alive = false;
        }

        public virtual void Create(Vector2 pos, Vector2 dir, float spd, float rot, float sz)
        {
            this.position.x = pos.x;
            this.position.y = pos.y;
            this.direction.x = dir.x;
            this.direction.y = dir.y;
            this.speed = spd;
            // movement is the velocity that is integrated into position; with dir (0.6,0.8) and
            // spd 5 it becomes (3,4).
            this.movement = this.speed * this.direction;
            this.rotation = rot;
            this.size = sz;
            this.alive = true;
        }

        /// <summary>
        /// Adds an impulse to the velocity, then re-derives speed and unit direction from it. If
        /// the result is exactly zero, the old direction is kept.
        /// </summary>
        public void AddMotion(Vector2 motion)
        {
            this.movement.x += motion.x;
            this.movement.y += motion.y;
            this.speed = this.movement.magnitude;
            if (this.speed > 0f)
            {
                this.direction.x = this.movement.x / this.speed;
                this.direction.y = this.movement.y / this.speed;
            }
        }

        /// <summary>
        /// Renormalises velocity, clamps its length and moves the entity. Example: movement (3,4)
        /// with max_speed 4 gives speed 5, direction (0.6,0.8), clamped speed 4 and movement
        /// (2.4,3.2).
        /// </summary>
        public void UpdateMotionComplex()
        {
            this.speed = this.movement.magnitude;
            if (float.IsNaN(this.speed))
            {
                this.movement = Vector2.zero;
                this.speed = 0f;
            }
            this.direction = this.movement;
            if (this.speed > 0f)
            {
                this.direction.x = this.movement.x / this.speed;
                this.direction.y = this.movement.y / this.speed;
            }
            else
            {
                this.direction.x = 0f;
                this.direction.y = 0f;
            }
            if (this.max_speed > 0f && this.speed > this.max_speed)
            {
                this.speed = this.max_speed;
            }
            // The minimum is applied after the maximum, so min_speed wins if it is the larger.
            // With zero velocity the direction is zero, so movement stays zero whatever min_speed
            // is.
            if (this.speed < this.min_speed)
            {
                this.speed = this.min_speed;
            }
            this.movement.x = this.direction.x * this.speed;
            this.movement.y = this.direction.y * this.speed;
            this.position.x += this.movement.x * RGame.FRAMETIME_RATIO;
            this.position.y += this.movement.y * RGame.FRAMETIME_RATIO;
        }


        public void UpdateMotionSimple()
        {
            this.position.x += this.movement.x * RGame.FRAMETIME_RATIO;
            this.position.y += this.movement.y * RGame.FRAMETIME_RATIO;
        }

        /// <summary>
        /// Each axis is tested on its own. An entity whose centre is closer than size to a wall is
        /// placed 0.25 inside that margin and loses that axis of movement. Example: size 10 at
        /// ARENA_LEFT + 5 moves to ARENA_LEFT + 10.25. speed and direction are not updated. Returns
        /// true if either axis hit.
        /// </summary>
        public bool CollideWithBorders()
        {
            bool hit_border = false;
            bool hit = false;
            float pos = 0f;
            if (this.position.x < RGame.ARENA_LEFT + this.size)
            {
                hit = true;
                pos = RGame.ARENA_LEFT + this.size + 0.25f;
            }
            else if (this.position.x > RGame.ARENA_RIGHT - this.size)
            {
                hit = true;
                pos = RGame.ARENA_RIGHT - this.size - 0.25f;
            }
            if (hit)
            {
                this.movement.x = this.movement.x * 0f;
                this.position.x = pos;
            }
            hit_border = hit;
            hit = false;
            if (this.position.y < RGame.ARENA_TOP + this.size)
            {
                hit = true;
                pos = RGame.ARENA_TOP + this.size + 0.25f;
            }
            else if (this.position.y > RGame.ARENA_BOTTOM - this.size)
            {
                hit = true;
                pos = RGame.ARENA_BOTTOM - this.size - 0.25f;
            }
            if (hit)
            {
                this.movement.y = this.movement.y * 0f;
                this.position.y = pos;
            }
            hit_border |= hit;
            return hit_border;
        }
    }
}
