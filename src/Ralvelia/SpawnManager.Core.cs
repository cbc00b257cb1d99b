using UnityEngine;

namespace Ralvelia
{
	/// <summary>
	/// Queues a wave's enemies (the WaveOriginal layouts in SpawnManager.Waves63To70.cs and SpawnManager.Waves71To79.cs)
	/// and releases them one by one into the row grid, then flags the wave as fully spawned. Also
	/// sends the bonus ship (UFO) across when a wave allows it.
	/// </summary>
	public partial class SpawnManager
	{
		public static int MAX_SPAWNS = EnemyManager.MAX_ENEMIES;

		// The layouts that exist: WaveOriginal63 to WaveOriginal79.
		public const int FIRST_LAYOUT = 63;
		public const int NUM_LAYOUTS = 17;

		// Seconds between two bonus ships, and their lanes just outside the formation.
		public const float UFO_DELAY_MIN = 15.0f;
		public const float UFO_DELAY_MAX = 25.0f;
		public const float UFO_LANE = 4.0f * RowManager.CELL_SIZE;

		public RGame game;

		public int spawn_count;
		public int num_spawns;
		public float accel_start;
		public float accel_max;

		public bool ufo_can_spawn;
		// Set when a bonus ship is shot down on the player's side (Enemy.cs); no other ship comes
		// in that wave.
		public bool ufo_spawn_wave;
		public float ufo_timer;

		public EnemyType[] spawn_type;
		public float[] spawn_delay;
		public int[] spawn_row;
		public int[] spawn_column;
		public bool[] spawn_flipped;
		public bool[] spawn_cue;

		public int next_spawn;
		public float spawn_timer;

		public SpawnManager(RGame g)
		{
			game = g;

			spawn_type = new EnemyType[MAX_SPAWNS];
			spawn_delay = new float[MAX_SPAWNS];
			spawn_row = new int[MAX_SPAWNS];
			spawn_column = new int[MAX_SPAWNS];
			spawn_flipped = new bool[MAX_SPAWNS];
			spawn_cue = new bool[MAX_SPAWNS];

			accel_start = 0.0f;
			accel_max = 1.0f;

			Reset();
		}

		/// <summary>
		/// Drops any queued spawns; nothing is spawning until the next SpawnNextWave.
		/// </summary>
		public void Reset()
		{
			spawn_count = 0;
			num_spawns = 0;
			next_spawn = 0;
			spawn_timer = 0.0f;
			game.done_spawning = false;

			ResetUFO(true);
		}

		/// <summary>
		/// Clears this wave's UFO state and restarts the wait before the next ship. full also
		/// blocks the ship until a wave allows it again.
		/// </summary>
		public void ResetUFO(bool full)
		{
			ufo_spawn_wave = false;
			ufo_timer = Random.Range(UFO_DELAY_MIN, UFO_DELAY_MAX);
			if(full)
				ufo_can_spawn = false;
		}

		/// <summary>
		/// Queues one enemy for grid cell (row, column). It appears delay seconds after the
		/// previous one, facing the other way when flipped is set; only enemies with cue set play
		/// the spawn sound.
		/// </summary>
		public void AddEnemy(EnemyType type, float delay, int row, int column, bool flipped, bool cue)
		{
			if(spawn_count < MAX_SPAWNS)
			{
				spawn_type[spawn_count] = type;
				spawn_delay[spawn_count] = delay;
				spawn_row[spawn_count] = row;
				spawn_column[spawn_count] = column;
				spawn_flipped[spawn_count] = flipped;
				spawn_cue[spawn_count] = cue;
				spawn_count++;
			}
		}

		public void SetRowMovementSpeed(float speed)
		{
			game.row_manager.row_speed = speed;
		}

		public void SetRowMovementPattern(bool p0, bool p1, bool p2, bool p3, bool p4, bool p5)
		{
			bool[] pattern = game.row_manager.pattern;
			pattern[0] = p0;
			pattern[1] = p1;
			pattern[2] = p2;
			pattern[3] = p3;
			pattern[4] = p4;
			pattern[5] = p5;
		}

		/// <summary>
		/// Waves 63 to 79 play their own layout. Every other wave plays one of those 17, picked
		/// from its number n within its chapter (GetWaveNumConverted, which also folds the dark
		/// chapters from 101 and the survival sets from 161): layout 63 + (n - 1) mod 17. Every
		/// chapter thus opens with layout 63, the drones-only one, and walks through the set.
		/// </summary>
		public int LayoutForWave(int wave)
		{
			if(wave >= FIRST_LAYOUT && wave < FIRST_LAYOUT + NUM_LAYOUTS)
				return wave;

			int n = game.GetWaveNumConverted(wave) - 1;
			return FIRST_LAYOUT + ((n % NUM_LAYOUTS) + NUM_LAYOUTS) % NUM_LAYOUTS;
		}

		public void SpawnNextWave(int wave)
		{
			next_spawn = 0;
			spawn_timer = 0.0f;
			game.done_spawning = false;

			game.row_manager.Reset();
			ResetUFO(false);

			switch(LayoutForWave(wave))
			{
			case 63: WaveOriginal63(); break;
			case 64: WaveOriginal64(); break;
			case 65: WaveOriginal65(); break;
			case 66: WaveOriginal66(); break;
			case 67: WaveOriginal67(); break;
			case 68: WaveOriginal68(); break;
			case 69: WaveOriginal69(); break;
			case 70: WaveOriginal70(); break;
			case 71: WaveOriginal71(); break;
			case 72: WaveOriginal72(); break;
			case 73: WaveOriginal73(); break;
			case 74: WaveOriginal74(); break;
			case 75: WaveOriginal75(); break;
			case 76: WaveOriginal76(); break;
			case 77: WaveOriginal77(); break;
			case 78: WaveOriginal78(); break;
			case 79: WaveOriginal79(); break;
			}
		}

		/// <summary>
		/// num_spawns (spawn_count + 1, set by the layout) counts the steps of the sequence: one
		/// per queued enemy, then a last step one delay after the last enemy that marks the wave
		/// as fully spawned.
		/// </summary>
		public void Update()
		{
			if(next_spawn < num_spawns)
			{
				spawn_timer += RGame.FRAMETIME_ACTUAL;

				while(next_spawn < num_spawns)
				{
					// The last step waits the same delay as the last enemy.
					float delay = 0.0f;
					if(spawn_count > 0)
						delay = spawn_delay[next_spawn < spawn_count ? next_spawn : spawn_count - 1];
					if(spawn_timer < delay)
						break;

					spawn_timer -= delay;
					if(next_spawn < spawn_count)
						SpawnEnemy(next_spawn);
					else
						game.done_spawning = true;
					next_spawn++;
				}
			}

			UpdateUFO();
		}

		public void SpawnEnemy(int i)
		{
			int r = spawn_row[i];
			int c = spawn_column[i];
			Vector2 pos = game.row_manager.CalculatePosition(r, c);

			// Enemy.Create plays the spawn sound only while these per-frame counters are below 1,
			// so holding them at 1 mutes an enemy without a cue.
			int sound_spawn = game.sound_spawn;
			int sound_mega_spawn = game.sound_mega_spawn;
			if(!spawn_cue[i])
			{
				game.sound_spawn = 1;
				game.sound_mega_spawn = 1;
			}

			if(spawn_flipped[i])
				game.enemy_manager.CreateEnemyFlipped(pos, spawn_type[i], r, c);
			else
				game.enemy_manager.CreateEnemy(pos, spawn_type[i], r, c);

			if(!spawn_cue[i])
			{
				game.sound_spawn = sound_spawn;
				game.sound_mega_spawn = sound_mega_spawn;
			}
		}

		/// <summary>
		/// When the wave allows it, a ship comes in from a random side once the formation is out,
		/// on a lane above or below it, one at a time, until one is shot down on the player's side.
		/// </summary>
		public void UpdateUFO()
		{
			if(!ufo_can_spawn || ufo_spawn_wave || !game.done_spawning || game.enemy_manager.num_enemies == 0)
				return;

			for(int i=0;i<EnemyManager.MAX_ENEMIES;i++)
			{
				Enemy e = game.enemy_manager.enemy[i];
				if(e.alive && (e.type == EnemyType.UFO1 || e.type == EnemyType.UFO2))
					return;
			}

			ufo_timer -= RGame.FRAMETIME_ACTUAL;
			if(ufo_timer <= 0.0f)
			{
				ufo_timer = Random.Range(UFO_DELAY_MIN, UFO_DELAY_MAX);

				Vector2 pos;
				// Just inside 0 to 1280, the range outside which a UFO removes itself.
				pos.x = Random.Range(0, 2) == 0 ? 1.0f : RGame.ARENA_WIDTH - 1.0f;
				pos.y = RGame.ARENA_CENTER.y + (Random.Range(0, 2) == 0 ? -UFO_LANE : UFO_LANE);

				game.enemy_manager.CreateEnemy(pos, Random.Range(0, 2) == 0 ? EnemyType.UFO1 : EnemyType.UFO2, -1, -1);
			}
		}
	}
}
