using UnityEngine;

namespace Ralvelia
{
	/// <summary>
	/// The enemy formation: a grid of 6 rows by 12 columns whose cells move together. Locked
	/// enemies (and mega enemies from their top-left cell) read their position from
	/// CalculatePosition every frame, so moving the grid moves them.
	/// </summary>
	public class RowManager
	{
		public const int NUM_ROWS = 6;
		public const int NUM_COLUMNS = 12;

		// One cell is 58 units each way: a mega sits 29 (half a cell) down and right of its
		// top-left cell to centre on its 2x2 block (Enemy.cs).
		public const float CELL_SIZE = 58.0f;

		// Widest sideways travel of the grid centre that keeps the outer columns inside the
		// player area: 640 - 80 - 6 cells = 212.
		public static float SWEEP_X = RGame.ARENA_WIDTH * 0.5f - Player.PLAYER_SIDE_BUFFER - CELL_SIZE * NUM_COLUMNS * 0.5f;
		public const float SPLIT_X = 58.0f;
		public const float SWEEP_Y = 40.0f;
		public const float SPLIT_Y = 40.0f;
		public const float SHEAR_X = 58.0f;
		public const float SHEAR_Y = 20.0f;

		// While the slowdown power-up runs (time_bomb above 0) the accelerator, and with it row
		// speed and enemy fire, is scaled by this.
		public const float SLOWDOWN = 0.5f;

		public RGame game;

		public int[,] row_enemy;

		// Multiplies row speed, enemy refire and spinner rotation (Enemy.cs).
		public float accelerator;

		// Set by each wave through SpawnManager.SetRowMovementSpeed, in units per ideal frame.
		public float row_speed;

		// Set by each wave through SpawnManager.SetRowMovementPattern. Each flag adds one motion:
		// 0 the whole grid sweeps sideways, 1 the left and right halves part and close, 2 the
		// whole grid sweeps up and down, 3 the top and bottom halves part and close, 4 the top
		// and bottom halves slide sideways against each other, 5 the left and right halves slide
		// up and down against each other.
		public bool[] pattern;

		// All motions follow travel, which runs between -1 and 1 and turns at each end.
		public float travel;
		public float travel_dir;

		public RowManager(RGame g)
		{
			game = g;

			row_enemy = new int[NUM_ROWS, NUM_COLUMNS];
			pattern = new bool[6];

			accelerator = 1.0f;
			row_speed = 0.0f;

			Reset();
		}

		/// <summary>
		/// Empties the grid and brings the formation back to its centre, for a new wave.
		/// </summary>
		public void Reset()
		{
			for(int r=0;r<NUM_ROWS;r++)
			{
				for(int c=0;c<NUM_COLUMNS;c++)
				{
					row_enemy[r, c] = -1;
				}
			}
			travel = 0.0f;
			travel_dir = 1.0f;
		}

		public Vector2 CalculatePosition(int row, int column)
		{
			Vector2 pos;
			pos.x = RGame.ARENA_CENTER.x + (column - (NUM_COLUMNS - 1) * 0.5f) * CELL_SIZE;
			pos.y = RGame.ARENA_CENTER.y + (row - (NUM_ROWS - 1) * 0.5f) * CELL_SIZE;

			bool left = column < NUM_COLUMNS / 2;
			bool top = row < NUM_ROWS / 2;
			// Parting motions open from closed (travel -1) to fully apart (travel 1).
			float open = (travel + 1.0f) * 0.5f;

			if(pattern[0])
				pos.x += travel * SweepRangeX();
			if(pattern[1])
				pos.x += (left ? -SPLIT_X : SPLIT_X) * open;
			if(pattern[2])
				pos.y += travel * SWEEP_Y;
			if(pattern[3])
				pos.y += (top ? -SPLIT_Y : SPLIT_Y) * open;
			if(pattern[4])
				pos.x += (top ? SHEAR_X : -SHEAR_X) * travel;
			if(pattern[5])
				pos.y += (left ? SHEAR_Y : -SHEAR_Y) * travel;

			return pos;
		}

		/// <summary>
		/// The sideways sweep shrinks by the room the other sideways motions take, so the outer
		/// columns stay inside the player area.
		/// </summary>
		public float SweepRangeX()
		{
			return Mathf.Max(0.0f, SWEEP_X - (pattern[1] ? SPLIT_X : 0.0f) - (pattern[4] ? SHEAR_X : 0.0f));
		}

		/// <summary>
		/// The accelerator starts each wave at the difficulty's d_accelerator. Once the wave has
		/// fully spawned and fewer than accel_start enemies remain, it climbs toward accel_max
		/// (scaled by d_accel_max) as the rest are destroyed.
		/// </summary>
		public void UpdateAccelerator()
		{
			float low = game.d_accelerator[game.difficulty];
			float high = Mathf.Max(low, game.spawn_manager.accel_max * game.d_accel_max[game.difficulty]);
			float start = game.spawn_manager.accel_start;
			float ramp = 0.0f;

			if(game.done_spawning && start > 0.0f && game.enemy_manager.num_enemies < start)
			{
				ramp = 1.0f - game.enemy_manager.num_enemies / start;
			}

			accelerator = low + (high - low) * ramp;

			// time_bomb is counted down by ProjectileManager; here it only slows the enemies.
			if(game.time_bomb > 0.0f)
			{
				accelerator *= SLOWDOWN;
			}
		}

		public void Update()
		{
			UpdateAccelerator();

			bool moving = false;
			for(int i=0;i<pattern.Length;i++)
			{
				if(pattern[i])
					moving = true;
			}
			if(!moving)
				return;

			// One full sweep from side to side takes the same time whatever the pattern: the
			// sideways sweep moves row_speed units per frame at accelerator 1.
			travel += travel_dir * row_speed * accelerator * RGame.FRAMETIME_RATIO / SWEEP_X;

			// At each turn the enemies react to the change of direction (re-aim or flip).
			if(travel >= 1.0f)
			{
				travel = 1.0f;
				travel_dir = -1.0f;
				game.enemy_manager.RowFlip();
			}
			else if(travel <= -1.0f)
			{
				travel = -1.0f;
				travel_dir = 1.0f;
				game.enemy_manager.RowFlip();
			}
		}
	}
}
