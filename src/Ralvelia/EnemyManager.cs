/*
 * Keeps a fixed pool of enemies, allocated once, and runs group operations on it: spawning into a
 * free slot, per-frame updates, mass or ranged destruction, and reactions to player warps. Slots
 * are reused by toggling each Enemy's alive flag, and CreateEnemy returns the slot index callers
 * keep. Each Update clears every super flag, lets each living SUPERVISOR or MEGASHIELD mark nearby
 * enemies super through MakeSuper, and only then updates the living enemies, so the flags they
 * read are current for that frame. Particle counts live in static fields shared by all instances
 * and follow the game's extra_gfx level.
 */
using UnityEngine;

namespace Ralvelia
{
	public class EnemyManager
	{
		public static int EXP_PARTICLES1;
		public static int EXP_PARTICLES2;
		public static int EXP_PARTICLES3;
		public static int EXT_PARTICLES1;
		public static int EXT_PARTICLES2;
		public static int EXT_PARTICLES3;

		public static int MAX_ENEMIES=75;
		public int num_enemies;
		public int next_enemy;
		public int exp_count;

		public Enemy[] enemy;
		public int[] sorter;
		public RGame game;

		public float final_pulse;
		public float final_pulse_out;

		/// <summary>
		/// EXP counts switch at extra_gfx above 0 and EXT counts at above 1, so extra_gfx 1 gives
		/// 20/30/40 and 10/15/20, while 2 gives 20/30/40 for both; the values only change when this
		/// runs.
		/// </summary>
		public void UpdateParticlesAmount()
		{
			EXP_PARTICLES1 = game.extra_gfx<=0 ? 15 : 20;
			EXP_PARTICLES2 = game.extra_gfx<=0 ? 25 : 30;
			EXP_PARTICLES3 = game.extra_gfx<=0 ? 35 : 40;

			EXT_PARTICLES1 = game.extra_gfx<=1 ? 10 : 20;
			EXT_PARTICLES2 = game.extra_gfx<=1 ? 15 : 30;
			EXT_PARTICLES3 = game.extra_gfx<=1 ? 20 : 40;
		}

		public EnemyManager(RGame g)
		{
			game = g;

			UpdateParticlesAmount();

			// Every slot is allocated here once; later spawns reuse these objects instead of
			// creating new ones.
			sorter = new int[MAX_ENEMIES];

			enemy = new Enemy[MAX_ENEMIES];
			for(int i=0;i<MAX_ENEMIES;i++)
			{
				enemy[i] = new Enemy(game);
			}
		}

		public void SortEnemies()
		{
			// Packs indices of living enemies into the front of sorter in slot order; entries
			// after the last living one keep values from earlier calls.
			int nextsort = 0;
			for(int i=0;i<MAX_ENEMIES;i++)
			{
				if(enemy[i].alive)
				{
					sorter[nextsort] = i;
					nextsort++;
				}
			}
		}

		/// <summary>
		/// Only clears alive flags without calling Destroy, so no explosion happens;
		/// DestroyAllExplode does the same reset with Destroy(true).
		/// </summary>
		public void DestroyAll()
		{
			for(int i=0;i<MAX_ENEMIES;i++)
			{
				enemy[i].alive = false;
			}
			num_enemies = 0;
			next_enemy = 0;
		}

		public void DestroyAllExplode()
		{
			for(int i=0;i<MAX_ENEMIES;i++)
			{
				if(enemy[i].alive)
					enemy[i].Destroy(true);
			}
			num_enemies = 0;
			next_enemy = 0;
		}

		/// <summary>
		/// Bounds are exclusive, so an enemy exactly at x1 or x2 survives.
		/// </summary>
		public void DestroyRange(float x1, float x2)
		{
			for(int i=0;i<MAX_ENEMIES;i++)
			{
				if(enemy[i].alive && enemy[i].position.x > x1 && enemy[i].position.x < x2)
					enemy[i].Destroy(true);
			}
		}

		/// <summary>
		/// Only BURNER and MEGABURNER within range on x are touched: refire is raised to at least
		/// 30 and larger values are left alone.
		/// </summary>
		public void WarpWipe(float x, float range)
		{
			for(int i=0;i<MAX_ENEMIES;i++)
			{
				if(enemy[i].alive)
				{
					if(enemy[i].type == EnemyType.BURNER || enemy[i].type==EnemyType.MEGABURNER)
					{
						if(Mathf.Abs(x - enemy[i].position.x) < range)
						{
							enemy[i].refire=Mathf.Max(30f,enemy[i].refire);
						}
					}
				}
			}
		}

		public int CreateEnemy(Vector2 p,EnemyType et, int r, int c)
		{
			// Refusing once num_enemies reaches MAX_ENEMIES-1 keeps next_enemy from being -1 when
			// indexed; a refusal returns -1 and changes nothing.
			if(num_enemies<MAX_ENEMIES-1)
			{
				enemy[next_enemy].Create(p,next_enemy,et,r,c);
				num_enemies++;
				int t = next_enemy;
				FindNextEnemy();
				return t;
			}
			return -1;
		}

		public int CreateEnemyFlipped(Vector2 p,EnemyType et, int r, int c)
		{
			if(num_enemies<MAX_ENEMIES-1)
			{
				enemy[next_enemy].Create(p,next_enemy,et,r,c);
				// The flip and MEGASPINNER's extra quarter turn (PI/2 radians) are applied after
				// Create, on top of what Create set.
				enemy[next_enemy].flipped = true;
				if(et==EnemyType.MEGASPINNER)
					enemy[next_enemy].rotation+=Mathf.PI/2;

				num_enemies++;
				int t = next_enemy;
				FindNextEnemy();
				return t;
			}
			return -1;
		}

		/// <summary>
		/// Picks the lowest dead slot; if none is dead, next_enemy keeps its old value, and it
		/// becomes -1 only when num_enemies reaches MAX_ENEMIES.
		/// </summary>
		public void FindNextEnemy()
		{
			if(num_enemies<MAX_ENEMIES)
			{
				for(int i=0;i<MAX_ENEMIES;i++)
				{
					if(!enemy[i].alive)
					{
						next_enemy = i;
						break;
					}
				}
			}
			else next_enemy = -1;
		}

		/// <summary>
		/// Explodes living enemies like DestroyAllExplode but leaves num_enemies and next_enemy
		/// untouched.
		/// </summary>
		public void KillAll()
		{
			for(int i=0;i<MAX_ENEMIES;i++)
			{
				if(enemy[i].alive)
				{
					enemy[i].Destroy(true);
				}
			}

		}

		public void Update()
		{
			for(int i=0;i<MAX_ENEMIES;i++)
			{
				enemy[i].super = false;
			}

			for(int i=0;i<MAX_ENEMIES;i++)
			{
				if(enemy[i].alive)
				{
					if(enemy[i].type == EnemyType.SUPERVISOR || enemy[i].type == EnemyType.MEGASHIELD)
						MakeSuper(enemy[i].row,enemy[i].column,enemy[i].position,enemy[i].type!=EnemyType.MEGASHIELD ? 1.5f : 2);
				}
			}

			for(int i=0;i<MAX_ENEMIES;i++)
			{
				if(enemy[i].alive)
				{
					enemy[i].Update();
					enemy[i].CollideWithPlayers();
				}
			}

			if(game.FinalWave())
			{
				SetFinalWaveColors();
			}

			// Cleared only after this frame's enemy updates have run.
			exp_count = 0;
		}

		public void SetFinalWaveColors()
		{
		}

		public void RowFlip()
		{
			for(int i=0;i<MAX_ENEMIES;i++)
			{
				if(enemy[i].alive)
				{
					enemy[i].RowFlip();
				}
			}
		}
		
		public void PlayerWarp(Player p)
		{
			for(int i=0;i<MAX_ENEMIES;i++)
			{
				if(enemy[i].alive)
				{
					enemy[i].WarpReact(p);
				}
			}
		}

		public void MakeSuper(int r, int c, Vector2 pos, float range)
		{
			for(int i=0;i<MAX_ENEMIES;i++)
			{
				if(enemy[i].alive)
				{
					
					// A row or column within 2 passes the grid test, then a box test: SUPERVISOR
					// range 1.5 allows |dx| < 102 and |dy| < 99, MEGASHIELD range 2 allows |dx| <
					// 131 and |dy| < 127. Buffing types and UFOs are never marked.
					if(Mathf.Abs(enemy[i].column -c)<=2 || Mathf.Abs(enemy[i].row -r)<=2)
					{
						if(Mathf.Abs(enemy[i].position.x - pos.x) < 58.0f*range+15 && Mathf.Abs(enemy[i].position.y - pos.y) <56*range+15
						   && enemy[i].type!=EnemyType.SUPERVISOR && enemy[i].type!=EnemyType.MEGASHIELD && enemy[i].type!=EnemyType.UFO1 && enemy[i].type!=EnemyType.UFO2
							)
							enemy[i].super = true;
					}
				}
			}
		}
	}
}
