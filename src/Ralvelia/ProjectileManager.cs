using UnityEngine;

namespace Ralvelia
{
	/// <summary>
	/// One pooled shot. player_num is the firing player (0 or 1) for player shots and -1 for enemy
	/// shots; movement is the per-frame velocity and rotation the drawn angle.
	/// </summary>
	public class Projectile : EntityBase
	{
		public ProjectileType type;
		public int player_num;
		public int texture_index;
		public Vector2 scale;
		public Color color;
		public Color color2;
		public float damage;
		public float spin;

		public Projectile(RGame g)
		{
			game = g;
			alive = false;
		}
	}

	/// <summary>
	/// Player and enemy shots share one fixed pool; the sorters list the live slots of each side
	/// for drawing.
	/// </summary>
	public class ProjectileManager
	{
		public static int MAX_PROJECTILES = 500;

		// Player shot speeds are per frame at 60 fps, like the enemy shot speeds Enemy.cs passes.
		// SHOT SPEED (upgrade 6) and SHOT POWER (upgrade 3) run 0 to 4.
		public const float VULCAN_SPEED = 14.0f;
		public const float VULCAN_SPEED_UP = 2.5f;
		public const float VULCAN_DAMAGE = 10.0f;
		public const float VULCAN_DAMAGE_UP = 2.5f;
		public const float MISSILE_SPEED = 16.0f;
		public const float MISSILE_DAMAGE = 20.0f;
		// Enemy shots move at this fraction of their speed while the slowdown power-up runs.
		public const float TIME_BOMB_RATE = 0.5f;
		// Only the core of the ship counts for enemy shots; the full size is its pickup radius.
		public const float PLAYER_HIT_SCALE = 0.5f;

		public int num_player_projectiles;
		public int num_enemy_projectiles;
		public int next_projectile;

		public Projectile[] projectile;
		public int[] player_sorter;
		public int[] enemy_sorter;
		public RGame game;

		public ProjectileManager(RGame g)
		{
			game = g;

			player_sorter = new int[MAX_PROJECTILES];
			enemy_sorter = new int[MAX_PROJECTILES];

			projectile = new Projectile[MAX_PROJECTILES];
			for(int i=0;i<MAX_PROJECTILES;i++)
			{
				projectile[i] = new Projectile(game);
			}
		}

		/// <summary>
		/// Returns a dead slot, searching on from the last one used, or -1 when the pool is full
		/// (the shot is then dropped).
		/// </summary>
		private int FindFreeProjectile()
		{
			int j;
			for(int i=0;i<MAX_PROJECTILES;i++)
			{
				j = (next_projectile + i) % MAX_PROJECTILES;
				if(!projectile[j].alive)
				{
					next_projectile = (j + 1) % MAX_PROJECTILES;
					return j;
				}
			}
			return -1;
		}

		/// <summary>
		/// Missiles (the super) pierce shields; vulcan shots get speed and damage from the
		/// firing player's SHOT SPEED and SHOT POWER. Damage is scaled by the difficulty's
		/// d_damage.
		/// </summary>
		public void CreateProjectile(Vector2 pos, float rot, ProjectileType pt, int p_num)
		{
			int n = FindFreeProjectile();
			if(n < 0)
				return;

			Player p = game.player_manager.player[p_num];
			Projectile s = projectile[n];
			float spd;
			float sz;
			if(pt == ProjectileType.PLAYER_MISSILE)
			{
				spd = MISSILE_SPEED;
				sz = 10.0f;
				s.damage = MISSILE_DAMAGE * game.d_damage[game.difficulty];
				s.texture_index = 19;
				s.scale.x = 7.0f;
				s.scale.y = 22.0f;
				s.color = HSBColor.ConvertToColor(Random.Range(0.5f, 0.56f), 0.6f, 1.0f);
			}
			else
			{
				spd = VULCAN_SPEED + VULCAN_SPEED_UP * p.upgrade[6];
				sz = 6.0f;
				s.damage = (VULCAN_DAMAGE + VULCAN_DAMAGE_UP * p.upgrade[3]) * game.d_damage[game.difficulty];
				s.texture_index = 20;
				s.scale.x = 5.0f;
				s.scale.y = 16.0f;
				// Player.MaybeFire steps rainbow_shots_cycle before each shot, so a volley fans
				// through the hues.
				if(game.rainbow_shots)
					s.color = HSBColor.ConvertToColor(game.rainbow_shots_cycle, 0.8f, 1.0f);
				else
					s.color = HSBColor.ConvertToColor(Random.Range(0.58f, 0.65f), 0.8f, 1.0f);
			}
			s.Create(pos, game.AngleToVector(rot), spd, rot, sz);
			s.type = pt;
			s.player_num = p_num;
			s.color2 = s.color;
			s.spin = 0.0f;
		}

		/// <summary>
		/// light marks the small burst shots (mine and blocker stars, sprays, reflector bounces).
		/// The hue is the enemy's, varied by up to spread; spin turns the sprite only, not its
		/// path. Speed is scaled by the difficulty's d_enemy_shots.
		/// </summary>
		public void CreateEnemyProjectile(Vector2 pos, float rot, bool light, float spd, float hue, float spread, float saturation, float spin)
		{
			int n = FindFreeProjectile();
			if(n < 0)
				return;

			Projectile s = projectile[n];
			s.Create(pos, game.AngleToVector(rot), spd * game.d_enemy_shots[game.difficulty], rot, light ? 5.0f : 7.0f);
			s.player_num = -1;
			s.damage = 0.0f;
			s.spin = spin;
			if(light)
			{
				s.type = ProjectileType.ENEMY_BURNER_LIGHT;
				s.texture_index = 3;
				s.scale.x = 8.0f;
				s.scale.y = 8.0f;
			}
			else
			{
				s.type = ProjectileType.ENEMY_BURNER;
				s.texture_index = 5;
				s.scale.x = 11.0f;
				s.scale.y = 11.0f;
			}
			s.color = HSBColor.ConvertToColor(hue + Random.Range(-spread, spread), saturation, 1.0f);
			s.color2 = s.color;
			s.color2.a = 0.35f;
		}

		/// <summary>
		/// Fills the sorters with the live slots of each side in slot order and sets the two
		/// counts the draw loops run to.
		/// </summary>
		public void SortProjectiles()
		{
			num_player_projectiles = 0;
			num_enemy_projectiles = 0;
			for(int i=0;i<MAX_PROJECTILES;i++)
			{
				if(projectile[i].alive)
				{
					if(projectile[i].player_num < 0)
					{
						enemy_sorter[num_enemy_projectiles] = i;
						num_enemy_projectiles++;
					}
					else
					{
						player_sorter[num_player_projectiles] = i;
						num_player_projectiles++;
					}
				}
			}
		}

		/// <summary>
		/// Moves every shot one frame, ends those that leave the arena (x 0 to 1280, y 45 to
		/// ARENA_BOTTOM) and tests the rest against their targets. Nothing else counts the
		/// slowdown down, so time_bomb runs down here in real seconds; while it is above 0 enemy
		/// shots move at TIME_BOMB_RATE.
		/// </summary>
		public void Update()
		{
			float enemy_rate = 1.0f;
			if(game.time_bomb > 0.0f)
			{
				game.time_bomb = Mathf.Max(0.0f, game.time_bomb - RGame.FRAMETIME_ACTUAL);
				enemy_rate = TIME_BOMB_RATE;
			}

			Projectile s;
			for(int i=0;i<MAX_PROJECTILES;i++)
			{
				s = projectile[i];
				if(s.alive)
				{
					if(s.player_num < 0)
					{
						s.position.x += s.movement.x * RGame.FRAMETIME_RATIO * enemy_rate;
						s.position.y += s.movement.y * RGame.FRAMETIME_RATIO * enemy_rate;
						s.rotation += s.spin * RGame.FRAMETIME_RATIO * enemy_rate;
					}
					else
					{
						s.UpdateMotionSimple();
					}

					if(s.position.x < RGame.ARENA_LEFT || s.position.x > RGame.ARENA_RIGHT || s.position.y < RGame.ARENA_TOP || s.position.y > RGame.ARENA_BOTTOM)
					{
						s.alive = false;
					}
					else if(s.player_num < 0)
					{
						CollideWithPlayers(s);
					}
					else
					{
						CollideWithEnemies(s);
					}
				}
			}
		}

		/// <summary>
		/// The first living enemy within both sizes takes the hit and the shot ends, blocked or
		/// not. A shot moving toward +y came from the top edge, which is the flip_attack side.
		/// </summary>
		private void CollideWithEnemies(Projectile s)
		{
			Enemy e;
			Vector2 d;
			float r;
			for(int i=0;i<EnemyManager.MAX_ENEMIES;i++)
			{
				e = game.enemy_manager.enemy[i];
				if(e.alive)
				{
					d = e.position - s.position;
					r = e.size + s.size;
					if(d.sqrMagnitude < r * r)
					{
						s.alive = false;
						e.ApplyDamage(s.damage, s.movement.y > 0.0f, s.position, s.type == ProjectileType.PLAYER_MISSILE);
						return;
					}
				}
			}
		}

		/// <summary>
		/// Warping ships pass through shots, as they pass the burner beams; ApplyDamage decides
		/// whether the hit costs health.
		/// </summary>
		private void CollideWithPlayers(Projectile s)
		{
			Player p;
			Vector2 d;
			float r;
			for(int i=0;i<game.player_manager.num_players;i++)
			{
				p = game.player_manager.player[i];
				if(p.alive && p.alpha > 0.0f && !p.warping)
				{
					d = p.position - s.position;
					r = p.size * PLAYER_HIT_SCALE + s.size;
					if(d.sqrMagnitude < r * r)
					{
						s.alive = false;
						p.ApplyDamage();
						return;
					}
				}
			}
		}

		/// <summary>
		/// Ends the enemy shots within radius of pos. With effects each one leaves a shield-coloured
		/// flash (the running shield); the one-off splashes draw their own burst.
		/// </summary>
		public void PlayerSplash(Vector2 pos, float radius, bool effects)
		{
			Projectile s;
			for(int i=0;i<MAX_PROJECTILES;i++)
			{
				s = projectile[i];
				if(s.alive && s.player_num < 0 && (s.position - pos).sqrMagnitude < radius * radius)
				{
					s.alive = false;
					if(effects)
					{
						game.particle_manager.CreateParticlePulse(46, s.position, Vector2.zero, 0.0f, 0.0f, 0.0f, 0.0f, Vector2.one * 8.0f, Vector2.one * 0.5f, 0.15f, 0.2f, 0.8f, 0.9f, 1.2f);
					}
				}
			}
		}

		/// <summary>
		/// Ends the enemy shots in the column within range of x, as EnemyManager.WarpWipe stalls
		/// the burners there.
		/// </summary>
		public void WarpWipe(float x, float range)
		{
			for(int i=0;i<MAX_PROJECTILES;i++)
			{
				if(projectile[i].alive && projectile[i].player_num < 0 && Mathf.Abs(x - projectile[i].position.x) < range)
				{
					projectile[i].alive = false;
				}
			}
		}

		/// <summary>
		/// Ends every shot, of either side, whose x lies strictly between x1 and x2.
		/// </summary>
		public void DestroyRange(float x1, float x2)
		{
			for(int i=0;i<MAX_PROJECTILES;i++)
			{
				if(projectile[i].alive && projectile[i].position.x > x1 && projectile[i].position.x < x2)
				{
					projectile[i].alive = false;
				}
			}
		}

		public void DestroyEnemyAll()
		{
			for(int i=0;i<MAX_PROJECTILES;i++)
			{
				if(projectile[i].player_num < 0)
				{
					projectile[i].alive = false;
				}
			}
			num_enemy_projectiles = 0;
		}

		/// <summary>
		/// The counts are cleared too, so a draw before the next sort shows nothing.
		/// </summary>
		public void DestroyAll()
		{
			for(int i=0;i<MAX_PROJECTILES;i++)
			{
				projectile[i].alive = false;
			}
			num_player_projectiles = 0;
			num_enemy_projectiles = 0;
			next_projectile = 0;
		}
	}
}
