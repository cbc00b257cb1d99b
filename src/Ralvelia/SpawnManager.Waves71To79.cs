/*
 * Nine methods, waves 71 through 79, each load SpawnManager's shared spawn state for one wave and
 * queue its enemies. Every method follows the same order: reset spawn_count to 0, set row movement
 * speed to 1.5 and accel_max to 2.2, turn ufo_can_spawn off, pick a six-flag row movement pattern,
 * make a fixed run of AddEnemy calls, then set accel_start and finally derive num_spawns from
 * spawn_count. The waves differ only in the enemy layout, the movement pattern flags and
 * accel_start. In every wave, accel_start is exactly 0.75 times the number of AddEnemy calls it
 * makes.
 */
using UnityEngine;

namespace Ralvelia {
	public partial class SpawnManager
	{
		/// <summary>
		/// Lays out 32 BURNERs mirrored across the fourth argument, where position c pairs with 11
		/// − c. Third-argument values 1 and 4 fill all twelve positions 0–11, and values 2 and 3
		/// use 2, 5, 6 and 9. The last flag is true only at 2 and 9. The fifth flag is true for
		/// values 1 and 2 and false for 3 and 4.
		/// </summary>
		public void WaveOriginal71()
		{
			// Zeroed first because num_spawns at the end is computed from whatever spawn_count
			// holds after the AddEnemy calls; without the reset, a value left by an earlier wave
			// would feed into num_spawns.
			spawn_count = 0;
			// The speed 1.5, accel_max 2.2 and ufo_can_spawn = false are identical in all nine
			// waves, so changing that baseline means editing each method.
			SetRowMovementSpeed(1.5f);
			accel_max = 2.2f;
			this.ufo_can_spawn = false;
			// In waves 71–75, only the fourth of the six flags is set.
			SetRowMovementPattern(false, false, false, true, false, false);
			// Every AddEnemy call in these waves passes 0.1f as the second argument; the third
			// argument stays within 0–5 and the fourth within 0–11.
			AddEnemy(EnemyType.BURNER, 0.1f, 1, 0, true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 1, 1, true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 1, 2, true, true);
			AddEnemy(EnemyType.BURNER, 0.1f, 1, 3, true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 1, 4, true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 1, 5, true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 1, 6, true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 1, 7, true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 1, 8, true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 1, 9, true, true);
			AddEnemy(EnemyType.BURNER, 0.1f, 1, 10, true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 1, 11, true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 2, 2, true, true);
			AddEnemy(EnemyType.BURNER, 0.1f, 2, 5, true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 2, 6, true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 2, 9, true, true);
			AddEnemy(EnemyType.BURNER, 0.1f, 3, 2, false, true);
			AddEnemy(EnemyType.BURNER, 0.1f, 3, 5, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 3, 6, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 3, 9, false, true);
			AddEnemy(EnemyType.BURNER, 0.1f, 4, 0, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 4, 1, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 4, 2, false, true);
			AddEnemy(EnemyType.BURNER, 0.1f, 4, 3, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 4, 4, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 4, 5, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 4, 6, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 4, 7, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 4, 8, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 4, 9, false, true);
			AddEnemy(EnemyType.BURNER, 0.1f, 4, 10, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 4, 11, false, false);
			
			// 24 is 0.75 × the 32 AddEnemy calls above, a ratio every wave in this file keeps, so
			// adding or removing an enemy means recomputing this value to preserve it.
			this.accel_start = 24f;
			
			// One more than spawn_count after the calls above; it is assigned last so it sees any
			// change those AddEnemy calls made to spawn_count.
			num_spawns = spawn_count+1;
		}
		
		/// <summary>
		/// 28 enemies: BURNERs, with MEGABOMBERs at (1,1), (1,9), (3,3) and (3,7); the third
		/// argument skips 4 entirely. The fifth flag is true for values 0–2 and false for 3 and 5.
		/// The last flag is true for row 2 at 0, 3, 8 and 11, and for the BURNERs with third
		/// argument 3.
		/// </summary>
		public void WaveOriginal72()
		{
			
			spawn_count = 0;
			SetRowMovementSpeed(1.5f);
			accel_max = 2.2f;
			this.ufo_can_spawn = false;
			SetRowMovementPattern(false, false, false, true, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 0, 0, true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 0, 3, true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 0, 4, true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 0, 5, true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 0, 6, true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 0, 7, true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 0, 8, true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 0, 11, true, false);
			AddEnemy(EnemyType.MEGABOMBER, 0.1f, 1, 1, true, false);
			AddEnemy(EnemyType.MEGABOMBER, 0.1f, 1, 9, true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 2, 0, true, true);
			AddEnemy(EnemyType.BURNER, 0.1f, 2, 3, true, true);
			AddEnemy(EnemyType.BURNER, 0.1f, 2, 8, true, true);
			AddEnemy(EnemyType.BURNER, 0.1f, 2, 11, true, true);
			AddEnemy(EnemyType.BURNER, 0.1f, 3, 2, false, true);
			AddEnemy(EnemyType.MEGABOMBER, 0.1f, 3, 3, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 3, 5, false, true);
			AddEnemy(EnemyType.BURNER, 0.1f, 3, 6, false, true);
			AddEnemy(EnemyType.MEGABOMBER, 0.1f, 3, 7, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 3, 9, false, true);
			AddEnemy(EnemyType.BURNER, 0.1f, 5, 0, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 5, 1, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 5, 2, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 5, 5, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 5, 6, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 5, 9, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 5, 10, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 5, 11, false, false);
			
			// 21 = 28 × 0.75.
			this.accel_start = 21f;
			num_spawns = spawn_count+1;
		}
		
		/// <summary>
		/// 42 enemies: BLASTERs plus six MEGABOMBERs at (0,5), (1,0), (1,10), (3,0), (3,10) and
		/// (4,5). The fifth flag is true for third-argument values 0–2 and false for 3–5. The last
		/// flag is true only at (0,4), (0,5), (0,7), (1,3), (1,8), (4,3), (4,5), (4,8), (5,4) and
		/// (5,7).
		/// </summary>
		public void WaveOriginal73()
		{
			
			spawn_count = 0;
			SetRowMovementSpeed(1.5f);
			accel_max = 2.2f;
			this.ufo_can_spawn = false;
			SetRowMovementPattern(false, false, false, true, false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 0, 2, true, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 0, 3, true, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 0, 4, true, true);
			AddEnemy(EnemyType.MEGABOMBER, 0.1f, 0, 5, true, true);
			AddEnemy(EnemyType.BLASTER, 0.1f, 0, 7, true, true);
			AddEnemy(EnemyType.BLASTER, 0.1f, 0, 8, true, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 0, 9, true, false);
			AddEnemy(EnemyType.MEGABOMBER, 0.1f, 1, 0, true, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 1, 2, true, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 1, 3, true, true);
			AddEnemy(EnemyType.BLASTER, 0.1f, 1, 8, true, true);
			AddEnemy(EnemyType.BLASTER, 0.1f, 1, 9, true, false);
			AddEnemy(EnemyType.MEGABOMBER, 0.1f, 1, 10, true, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 2, 2, true, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 2, 3, true, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 2, 4, true, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 2, 5, true, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 2, 6, true, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 2, 7, true, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 2, 8, true, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 2, 9, true, false);
			AddEnemy(EnemyType.MEGABOMBER, 0.1f, 3, 0, false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 3, 2, false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 3, 3, false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 3, 4, false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 3, 5, false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 3, 6, false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 3, 7, false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 3, 8, false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 3, 9, false, false);
			AddEnemy(EnemyType.MEGABOMBER, 0.1f, 3, 10, false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 4, 2, false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 4, 3, false, true);
			AddEnemy(EnemyType.MEGABOMBER, 0.1f, 4, 5, false, true);
			AddEnemy(EnemyType.BLASTER, 0.1f, 4, 8, false, true);
			AddEnemy(EnemyType.BLASTER, 0.1f, 4, 9, false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 5, 2, false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 5, 3, false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 5, 4, false, true);
			AddEnemy(EnemyType.BLASTER, 0.1f, 5, 7, false, true);
			AddEnemy(EnemyType.BLASTER, 0.1f, 5, 8, false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 5, 9, false, false);

			// 31.5 = 42 × 0.75; the fractional result is kept as is.
			this.accel_start = 31.5f;
			
			num_spawns = spawn_count+1;
		}
		
		/// <summary>
		/// 52 enemies, the largest layout here. For third-argument values 0, 1, 4 and 5, BURNERs
		/// sit at 0, 1, 5, 6, 10 and 11, with BLASTERs at 3 and 8; values 2 and 3 are BLASTER bands
		/// over 1–10. The BLASTERs at 3 always take a false fifth flag and those at 8 a true one.
		/// In bands 2 and 3, the fifth flag is false for 1–5 and true for 6–10, and the last flag
		/// is true at 2, 4, 7 and 9.
		/// </summary>
		public void WaveOriginal74()
		{

			spawn_count = 0;
			SetRowMovementSpeed(1.5f);
			accel_max = 2.2f;
			this.ufo_can_spawn = false;
			SetRowMovementPattern(false, false, false, true, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 0, 0, true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 0, 1, true, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 0, 3, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 0, 5, true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 0, 6, true, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 0, 8, true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 0, 10, true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 0, 11, true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 1, 0, true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 1, 1, true, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 1, 3, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 1, 5, true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 1, 6, true, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 1, 8, true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 1, 10, true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 1, 11, true, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 2, 1, false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 2, 2, false, true);
			AddEnemy(EnemyType.BLASTER, 0.1f, 2, 3, false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 2, 4, false, true);
			AddEnemy(EnemyType.BLASTER, 0.1f, 2, 5, false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 2, 6, true, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 2, 7, true, true);
			AddEnemy(EnemyType.BLASTER, 0.1f, 2, 8, true, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 2, 9, true, true);
			AddEnemy(EnemyType.BLASTER, 0.1f, 2, 10, true, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 3, 1, false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 3, 2, false, true);
			AddEnemy(EnemyType.BLASTER, 0.1f, 3, 3, false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 3, 4, false, true);
			AddEnemy(EnemyType.BLASTER, 0.1f, 3, 5, false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 3, 6, true, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 3, 7, true, true);
			AddEnemy(EnemyType.BLASTER, 0.1f, 3, 8, true, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 3, 9, true, true);
			AddEnemy(EnemyType.BLASTER, 0.1f, 3, 10, true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 4, 0, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 4, 1, false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 4, 3, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 4, 5, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 4, 6, false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 4, 8, true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 4, 10, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 4, 11, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 5, 0, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 5, 1, false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 5, 3, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 5, 5, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 5, 6, false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 5, 8, true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 5, 10, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 5, 11, false, false);

			// 39 = 52 × 0.75.
			this.accel_start = 39f;
			
			num_spawns = spawn_count+1;
		}
		
		/// <summary>
		/// 36 enemies: MEGABOMBERs at (1,0), (1,10), (3,0) and (3,10), BURNERs at 2 and 9 for every
		/// third-argument value 0–5, and BLASTERs between them. The fifth flag is true only for
		/// BURNERs and MEGABOMBERs with third argument 0–2. The last flag is true only for the
		/// BLASTERs at 4 and 7 with values 1 and 4.
		/// </summary>
		public void WaveOriginal75()
		{

			spawn_count = 0;
			SetRowMovementSpeed(1.5f);
			accel_max = 2.2f;
			this.ufo_can_spawn = false;
			SetRowMovementPattern(false, false, false, true, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 0, 2, true, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 0, 3, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 0, 5, true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 0, 6, true, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 0, 8, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 0, 9, true, false);
			AddEnemy(EnemyType.MEGABOMBER, 0.1f, 1, 0, true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 1, 2, true, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 1, 4, false, true);
			AddEnemy(EnemyType.BLASTER, 0.1f, 1, 7, false, true);
			AddEnemy(EnemyType.BURNER, 0.1f, 1, 9, true, false);
			AddEnemy(EnemyType.MEGABOMBER, 0.1f, 1, 10, true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 2, 2, true, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 2, 3, false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 2, 5, false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 2, 6, false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 2, 8, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 2, 9, true, false);
			AddEnemy(EnemyType.MEGABOMBER, 0.1f, 3, 0, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 3, 2, false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 3, 3, false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 3, 5, false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 3, 6, false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 3, 8, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 3, 9, false, false);
			AddEnemy(EnemyType.MEGABOMBER, 0.1f, 3, 10, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 4, 2, false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 4, 4, false, true);
			AddEnemy(EnemyType.BLASTER, 0.1f, 4, 7, false, true);
			AddEnemy(EnemyType.BURNER, 0.1f, 4, 9, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 5, 2, false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 5, 3, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 5, 5, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 5, 6, false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 5, 8, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 5, 9, false, false);
			
			// 27 = 36 × 0.75.
			this.accel_start = 27f;
			num_spawns = spawn_count+1;
		}
		
		/// <summary>
		/// 36 enemies: BURNERs, with MEGABURNERs at (1,2), (1,8), (3,2) and (3,8). The last flag is
		/// true only at 1, 4, 7 and 10 for third-argument values 0 and 5. The fifth flag is true
		/// for values 0–2 and false for 3–5, except for the MEGABURNERs at (1,8) and (3,2), which
		/// are reversed.
		/// </summary>
		public void WaveOriginal76()
		{
			
			spawn_count = 0;
			SetRowMovementSpeed(1.5f);
			accel_max = 2.2f;
			this.ufo_can_spawn = false;
			// Waves 76–79 share this pattern with the second, fourth and fifth flags set, where
			// 71–75 set only the fourth.
			SetRowMovementPattern(false, true, false, true, true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 0, 1, true, true);
			AddEnemy(EnemyType.BURNER, 0.1f, 0, 4, true, true);
			AddEnemy(EnemyType.BURNER, 0.1f, 0, 7, true, true);
			AddEnemy(EnemyType.BURNER, 0.1f, 0, 10, true, true);
			AddEnemy(EnemyType.BURNER, 0.1f, 1, 0, true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 1, 1, true, false);
			AddEnemy(EnemyType.MEGABURNER, 0.1f, 1, 2, true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 1, 4, true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 1, 5, true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 1, 6, true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 1, 7, true, false);
			AddEnemy(EnemyType.MEGABURNER, 0.1f, 1, 8, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 1, 10, true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 1, 11, true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 2, 0, true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 2, 5, true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 2, 6, true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 2, 11, true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 3, 0, false, false);
			AddEnemy(EnemyType.MEGABURNER, 0.1f, 3, 2, true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 3, 5, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 3, 6, false, false);
			AddEnemy(EnemyType.MEGABURNER, 0.1f, 3, 8, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 3, 11, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 4, 0, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 4, 1, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 4, 4, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 4, 5, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 4, 6, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 4, 7, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 4, 10, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 4, 11, false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 5, 1, false, true);
			AddEnemy(EnemyType.BURNER, 0.1f, 5, 4, false, true);
			AddEnemy(EnemyType.BURNER, 0.1f, 5, 7, false, true);
			AddEnemy(EnemyType.BURNER, 0.1f, 5, 10, false, true);
			
			// 27 = 36 × 0.75, the same as wave 75 because both make 36 calls.
			this.accel_start = 27f;
			
			num_spawns = spawn_count+1;
		}
		
		/// <summary>
		/// 24 enemies, the smallest layout here, mixing BLASTERs, MEGABOMBERs and MEGABURNERs; the
		/// third argument skips 4. The fifth flag is mostly false for fourth-argument values 0–5
		/// and true for 6–11, with exceptions at (1,1), which is true, and (3,7), which is false.
		/// The last flag is false in every call.
		/// </summary>
		public void WaveOriginal77()
		{
			
			spawn_count = 0;
			SetRowMovementSpeed(1.5f);
			accel_max = 2.2f;
			this.ufo_can_spawn = false;
			SetRowMovementPattern(false, true, false, true, true, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 0, 2 , false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 0, 3 , false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 0, 8 , true, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 0, 9 , true, false);
			AddEnemy(EnemyType.MEGABOMBER, 0.1f, 1, 1 , true, false);
			AddEnemy(EnemyType.MEGABURNER, 0.1f, 1, 3 , false, false);
			AddEnemy(EnemyType.MEGABURNER, 0.1f, 1, 7 , true, false);
			AddEnemy(EnemyType.MEGABOMBER, 0.1f, 1, 9 , true, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 2, 0 , false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 2, 5 , false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 2, 6 , true, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 2, 11 , true, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 3, 0 , false, false);
			AddEnemy(EnemyType.MEGABURNER, 0.1f, 3, 1 , false, false);
			AddEnemy(EnemyType.MEGABOMBER, 0.1f, 3, 3 , false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 3, 5 , false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 3, 6 , true, false);
			AddEnemy(EnemyType.MEGABOMBER, 0.1f, 3, 7 , false, false);
			AddEnemy(EnemyType.MEGABURNER, 0.1f, 3, 9 , true, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 3, 11 , true, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 5, 2 , false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 5, 3 , false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 5, 8 , true, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 5, 9 , true, false);

			// 18 = 24 × 0.75.
			this.accel_start = 18f;
			num_spawns = spawn_count+1;
		}
		
		/// <summary>
		/// 26 enemies; the third argument skips 5. The last flag is true only for the eight
		/// BLASTERs at 2, 3, 8 and 9 with values 2 and 3. The fifth flag is true only for
		/// non-BLASTERs with third argument 0–2, except for the MEGABURNER at (0,2).
		/// </summary>
		public void WaveOriginal78()
		{
			
			spawn_count = 0;
			SetRowMovementSpeed(1.5f);
			accel_max = 2.2f;
			this.ufo_can_spawn = false;
			SetRowMovementPattern(false, true, false, true, true, false);
			AddEnemy(EnemyType.MEGABURNER, 0.1f, 0, 2 , false, false);
			AddEnemy(EnemyType.MEGABOMBER, 0.1f, 0, 7 , true, false);
			AddEnemy(EnemyType.MEGABOMBER, 0.1f, 0, 9 , true, false);
			AddEnemy(EnemyType.MEGABOMBER, 0.1f, 1, 0 , true, false);
			AddEnemy(EnemyType.MEGABOMBER, 0.1f, 1, 4 , true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 1, 6 , true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 1, 11 , true, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 2, 2 , false, true);
			AddEnemy(EnemyType.BLASTER, 0.1f, 2, 3 , false, true);
			AddEnemy(EnemyType.BURNER, 0.1f, 2, 6 , true, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 2, 8 , false, true);
			AddEnemy(EnemyType.BLASTER, 0.1f, 2, 9 , false, true);
			AddEnemy(EnemyType.BURNER, 0.1f, 2, 11 , true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 3, 0 , false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 3, 2 , false, true);
			AddEnemy(EnemyType.BLASTER, 0.1f, 3, 3 , false, true);
			AddEnemy(EnemyType.BURNER, 0.1f, 3, 5 , false, false);
			AddEnemy(EnemyType.MEGABOMBER, 0.1f, 3, 6 , false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 3, 8 , false, true);
			AddEnemy(EnemyType.BLASTER, 0.1f, 3, 9 , false, true);
			AddEnemy(EnemyType.MEGABOMBER, 0.1f, 3, 10 , false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 4, 0 , false, false);
			AddEnemy(EnemyType.MEGABOMBER, 0.1f, 4, 1 , false, false);
			AddEnemy(EnemyType.MEGABOMBER, 0.1f, 4, 3 , false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 4, 5 , false, false);
			AddEnemy(EnemyType.MEGABURNER, 0.1f, 4, 8 , false, false);

			// 19.5 = 26 × 0.75.
			this.accel_start = 19.5f;
			num_spawns = spawn_count+1;
		}
		
		/// <summary>
		/// 40 enemies. BLASTERs sit at 2, 3, 8 and 9 for every third-argument value 0–5, with the
		/// fifth flag false at 2–3 and true at 8–9; only those with values 2 and 3 carry the last
		/// flag. BURNERs at 1, 4, 7 and 10 with values 0 and 5 also carry it, with the fifth flag
		/// true at 0 and false at 5. The MEGABURNERs at 0, 4, 6 and 10 with values 1 and 3 have the
		/// fifth flag true at 0 and 4 and false at 6 and 10.
		/// </summary>
		public void WaveOriginal79()
		{
			
			spawn_count = 0;
			SetRowMovementSpeed(1.5f);
			accel_max = 2.2f;
			this.ufo_can_spawn = false;
			SetRowMovementPattern(false, true, false, true, true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 0, 1 , true, true);
			AddEnemy(EnemyType.BLASTER, 0.1f, 0, 2 , false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 0, 3 , false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 0, 4 , true, true);
			AddEnemy(EnemyType.BURNER, 0.1f, 0, 7 , true, true);
			AddEnemy(EnemyType.BLASTER, 0.1f, 0, 8 , true, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 0, 9 , true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 0, 10 , true, true);
			AddEnemy(EnemyType.MEGABURNER, 0.1f, 1, 0 , true, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 1, 2 , false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 1, 3 , false, false);
			AddEnemy(EnemyType.MEGABURNER, 0.1f, 1, 4 , true, false);
			AddEnemy(EnemyType.MEGABURNER, 0.1f, 1, 6 , false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 1, 8 , true, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 1, 9 , true, false);
			AddEnemy(EnemyType.MEGABURNER, 0.1f, 1, 10 , false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 2, 2 , false, true);
			AddEnemy(EnemyType.BLASTER, 0.1f, 2, 3 , false, true);
			AddEnemy(EnemyType.BLASTER, 0.1f, 2, 8 , true, true);
			AddEnemy(EnemyType.BLASTER, 0.1f, 2, 9 , true, true);
			AddEnemy(EnemyType.MEGABURNER, 0.1f, 3, 0 , true, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 3, 2 , false, true);
			AddEnemy(EnemyType.BLASTER, 0.1f, 3, 3 , false, true);
			AddEnemy(EnemyType.MEGABURNER, 0.1f, 3, 4 , true, false);
			AddEnemy(EnemyType.MEGABURNER, 0.1f, 3, 6 , false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 3, 8 , true, true);
			AddEnemy(EnemyType.BLASTER, 0.1f, 3, 9 , true, true);
			AddEnemy(EnemyType.MEGABURNER, 0.1f, 3, 10 , false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 4, 2 , false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 4, 3 , false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 4, 8 , true, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 4, 9 , true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 5, 1 , false, true);
			AddEnemy(EnemyType.BLASTER, 0.1f, 5, 2 , false, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 5, 3 , false, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 5, 4 , false, true);
			AddEnemy(EnemyType.BURNER, 0.1f, 5, 7 , false, true);
			AddEnemy(EnemyType.BLASTER, 0.1f, 5, 8 , true, false);
			AddEnemy(EnemyType.BLASTER, 0.1f, 5, 9 , true, false);
			AddEnemy(EnemyType.BURNER, 0.1f, 5, 10 , false, true);
			
			// 30 = 40 × 0.75.
			this.accel_start = 30f;
			num_spawns = spawn_count+1;
		}
	}
}
