/*
 * Sets up eight fixed enemy waves on shared SpawnManager fields. Each method zeroes spawn_count,
 * sets the row speed, accel_max and the UFO flag, and picks a row movement pattern. It then queues
 * its enemies through AddEnemy, writes accel_start, and derives num_spawns from the final
 * spawn_count. None takes arguments, so each call overwrites what the previous wave method left.
 * In every method accel_start equals 0.75 times its number of AddEnemy calls. Across all eight
 * tables, each MEGADRONE or MEGASHIELD whose third and fourth arguments are (r, c) leaves (r,
 * c+1), (r+1, c) and (r+1, c+1) free of other entries.
 */
using UnityEngine;

namespace Ralvelia
{
    public partial class SpawnManager
    {
        /// <summary>
        /// Builds a 40-entry wave from DRONE and MEGADRONE only, laid out as a mirror image. A
        /// DRONE at fourth argument c pairs with one at 11 − c, and a MEGADRONE at c pairs with one
        /// at 10 − c. Each mirrored pair takes opposite values of the first boolean and equal
        /// values of the second. For example, (0, 1) is true, true and (0, 10) is false, true.
        /// </summary>
        public void WaveOriginal63()
        {
            // Zeroed before any AddEnemy call so the count read at the end starts from this wave,
            // not from whatever an earlier wave method left in the field.
            this.spawn_count = 0;
            // Speed 1.5f and accel_max 2.2f are shared by WaveOriginal63 through 69; only
            // WaveOriginal70 raises them, to 1.7f and 2.5f.
            this.SetRowMovementSpeed(1.5f);
            this.accel_max = 2.2f;
            // Every wave method in this file leaves ufo_can_spawn false, so none of them turns it
            // back on.
            this.ufo_can_spawn = false;
            // Only the first flag is set; WaveOriginal64, 65 and 70 pass this same pattern, while
            // 66 to 69 also set the fourth flag.
            this.SetRowMovementPattern(true, false, false, false, false, false);
            // Every AddEnemy call in this file passes 0.1f second, a third argument from 0 to 5
            // and a fourth from 0 to 11. Within each method the calls run in ascending order of
            // the third argument and then the fourth.
            this.AddEnemy(EnemyType.DRONE, 0.1f, 0, 1, true, true);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 0, 2, true, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 0, 3, true, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 0, 4, true, true);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 0, 7, false, true);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 0, 8, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 0, 9, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 0, 10, false, true);
            // Rows 1 and 3 put MEGADRONE at 0, 4, 6 and 10; the values right after each, 1, 5, 7
            // and 11, stay unused in those rows, as do 4 to 7 in rows 2 and 4 below.
            this.AddEnemy(EnemyType.MEGADRONE, 0.1f, 1, 0, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 1, 2, true, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 1, 3, true, false);
            this.AddEnemy(EnemyType.MEGADRONE, 0.1f, 1, 4, false, false);
            this.AddEnemy(EnemyType.MEGADRONE, 0.1f, 1, 6, true, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 1, 8, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 1, 9, false, false);
            this.AddEnemy(EnemyType.MEGADRONE, 0.1f, 1, 10, true, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 2, 2, true, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 2, 3, true, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 2, 8, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 2, 9, false, false);
            // Row 3 repeats row 1 entry for entry, and row 4 repeats row 2, so changing one
            // without the other breaks the symmetry of this wave.
            this.AddEnemy(EnemyType.MEGADRONE, 0.1f, 3, 0, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 3, 2, true, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 3, 3, true, false);
            this.AddEnemy(EnemyType.MEGADRONE, 0.1f, 3, 4, false, false);
            this.AddEnemy(EnemyType.MEGADRONE, 0.1f, 3, 6, true, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 3, 8, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 3, 9, false, false);
            this.AddEnemy(EnemyType.MEGADRONE, 0.1f, 3, 10, true, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 4, 2, true, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 4, 3, true, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 4, 8, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 4, 9, false, false);
            // Row 5 repeats row 0 exactly, including the second boolean set at 1, 4, 7 and 10.
            this.AddEnemy(EnemyType.DRONE, 0.1f, 5, 1, true, true);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 5, 2, true, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 5, 3, true, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 5, 4, true, true);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 5, 7, false, true);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 5, 8, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 5, 9, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 5, 10, false, true);
            // 40 calls × 0.75 = 30. This literal does not follow the entry count by itself, so
            // adding or removing an entry leaves it unchanged. It is written after the AddEnemy
            // calls, so while they run the field still holds the previous value.
            this.accel_start = 30f;
            // Read after the last AddEnemy so the result reflects every call above; num_spawns is
            // one more than whatever spawn_count those calls left.
            this.num_spawns = this.spawn_count + 1;
        }

		/// <summary>
		/// Builds a 54-entry wave of DRONE and SUPERVISOR, the largest table in the file and not
		/// mirrored. Fourth-argument values 5 and 6 are never used in any row. In rows 0 to 2 every
		/// DRONE has the first boolean true and every SUPERVISOR false, while every entry in rows 3
		/// to 5 has it false. The second boolean is set on six scattered DRONE entries: (0,8),
		/// (0,10), (2,2), (3,9), (5,1) and (5,3).
		/// </summary>
		public void WaveOriginal64()
        {
            this.spawn_count = 0;
            this.SetRowMovementSpeed(1.5f);
            this.accel_max = 2.2f;
            this.ufo_can_spawn = false;
            this.SetRowMovementPattern(true, false, false, false, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 0, 0, true, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 0, 2, true, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 0, 4, true, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 0, 7, true, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 0, 8, true, true);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 0, 9, true, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 0, 10, true, true);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 0, 11, true, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 1, 0, true, false);
            // SUPERVISOR entries in rows 1 to 4 cluster at 1 and 3 on the low side and at 8 to 10
            // on the high side; (1,9) and (3,9) are SUPERVISOR and DRONE respectively.
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 1, 1, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 1, 2, true, false);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 1, 3, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 1, 4, true, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 1, 7, true, false);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 1, 8, false, false);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 1, 9, false, false);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 1, 10, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 1, 11, true, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 2, 0, true, false);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 2, 1, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 2, 2, true, true);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 2, 3, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 2, 4, true, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 2, 7, true, false);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 2, 8, false, false);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 2, 10, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 2, 11, true, false);
            // From here to the end of this method the first boolean is false on every entry, DRONE
            // included, unlike rows 0 to 2.
            this.AddEnemy(EnemyType.DRONE, 0.1f, 3, 0, false, false);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 3, 1, false, false);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 3, 3, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 3, 4, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 3, 7, false, false);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 3, 8, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 3, 9, false, true);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 3, 10, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 3, 11, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 4, 0, false, false);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 4, 1, false, false);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 4, 2, false, false);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 4, 3, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 4, 4, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 4, 7, false, false);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 4, 8, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 4, 9, false, false);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 4, 10, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 4, 11, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 5, 0, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 5, 1, false, true);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 5, 2, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 5, 3, false, true);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 5, 4, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 5, 7, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 5, 9, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 5, 11, false, false);
            // 54 × 0.75 = 40.5, which is why this literal is fractional while the other waves' are
            // whole.
            this.accel_start = 40.5f;
            this.num_spawns = this.spawn_count + 1;
        }

		/// <summary>
		/// Builds a 52-entry wave whose first boolean is true only on its four MEGADRONE entries,
		/// at 2 and 8 of rows 1 and 3. Rows 0 and 5 are complete DRONE lines over all twelve values
		/// 0 to 11. Rows 2 and 3 hold SUPERVISOR at 1, 4, 7 and 10.
		/// </summary>
		public void WaveOriginal65()
        {
            this.spawn_count = 0;
            this.SetRowMovementSpeed(1.5f);
            this.accel_max = 2.2f;
            this.ufo_can_spawn = false;
            this.SetRowMovementPattern(true, false, false, false, false, false);
            // Row 0 is an unbroken run of twelve DRONE entries, values 0 through 11, repeated by
            // row 5 further down.
            this.AddEnemy(EnemyType.DRONE, 0.1f, 0, 0, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 0, 1, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 0, 2, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 0, 3, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 0, 4, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 0, 5, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 0, 6, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 0, 7, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 0, 8, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 0, 9, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 0, 10, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 0, 11, false, false);
            // Rows 1 and 4 both have DRONE at 0, 5, 6 and 11 with the second boolean true. In row
            // 1 the values 3 and 9, right after each MEGADRONE, are left empty.
            this.AddEnemy(EnemyType.DRONE, 0.1f, 1, 0, false, true);
            this.AddEnemy(EnemyType.MEGADRONE, 0.1f, 1, 2, true, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 1, 5, false, true);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 1, 6, false, true);
            this.AddEnemy(EnemyType.MEGADRONE, 0.1f, 1, 8, true, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 1, 11, false, true);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 2, 0, false, false);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 2, 1, false, false);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 2, 4, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 2, 5, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 2, 6, false, false);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 2, 7, false, false);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 2, 10, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 2, 11, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 3, 0, false, false);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 3, 1, false, false);
            this.AddEnemy(EnemyType.MEGADRONE, 0.1f, 3, 2, true, false);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 3, 4, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 3, 5, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 3, 6, false, false);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 3, 7, false, false);
            this.AddEnemy(EnemyType.MEGADRONE, 0.1f, 3, 8, true, false);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 3, 10, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 3, 11, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 4, 0, false, true);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 4, 5, false, true);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 4, 6, false, true);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 4, 11, false, true);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 5, 0, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 5, 1, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 5, 2, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 5, 3, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 5, 4, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 5, 5, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 5, 6, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 5, 7, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 5, 8, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 5, 9, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 5, 10, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 5, 11, false, false);
            // 52 × 0.75 = 39, the same as WaveOriginal66, which also has 52 entries.
            this.accel_start = 39f;
            this.num_spawns = this.spawn_count + 1;
        }

		/// <summary>
		/// Builds a 52-entry wave, mostly SUPERVISOR in rows 1 to 4, with MEGADRONE at 2 and 8 of
		/// rows 0 and 4. The first boolean is true exactly on the DRONE and MEGADRONE entries whose
		/// fourth argument is 6 or more; every SUPERVISOR has it false.
		/// </summary>
		public void WaveOriginal66()
        {
            this.spawn_count = 0;
            this.SetRowMovementSpeed(1.5f);
            this.accel_max = 2.2f;
            this.ufo_can_spawn = false;
            // Sets the fourth flag as well as the first; WaveOriginal66 through 69 share this
            // pattern.
            this.SetRowMovementPattern(true, false, false, true, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 0, 0, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 0, 1, false, false);
            this.AddEnemy(EnemyType.MEGADRONE, 0.1f, 0, 2, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 0, 4, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 0, 5, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 0, 6, true, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 0, 7, true, false);
            this.AddEnemy(EnemyType.MEGADRONE, 0.1f, 0, 8, true, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 0, 10, true, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 0, 11, true, false);
            // Rows 1 and 4 share the SUPERVISOR layout 0, 1, 4, 5, 6, 7, 10, 11, with the second
            // boolean true at 0, 5, 6 and 11. Row 4 adds MEGADRONE at 2 and 8, with 3 and 9 left
            // empty.
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 1, 0, false, true);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 1, 1, false, false);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 1, 4, false, false);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 1, 5, false, true);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 1, 6, false, true);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 1, 7, false, false);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 1, 10, false, false);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 1, 11, false, true);
            // Rows 2 and 3 are identical: SUPERVISOR at 1, 4, 7 and 10 and DRONE at 2, 3, 8 and 9,
            // with only the right-hand DRONE pair's first boolean set.
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 2, 1, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 2, 2, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 2, 3, false, false);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 2, 4, false, false);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 2, 7, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 2, 8, true, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 2, 9, true, false);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 2, 10, false, false);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 3, 1, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 3, 2, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 3, 3, false, false);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 3, 4, false, false);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 3, 7, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 3, 8, true, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 3, 9, true, false);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 3, 10, false, false);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 4, 0, false, true);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 4, 1, false, false);
            this.AddEnemy(EnemyType.MEGADRONE, 0.1f, 4, 2, false, false);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 4, 4, false, false);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 4, 5, false, true);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 4, 6, false, true);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 4, 7, false, false);
            this.AddEnemy(EnemyType.MEGADRONE, 0.1f, 4, 8, true, false);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 4, 10, false, false);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 4, 11, false, true);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 5, 0, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 5, 1, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 5, 4, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 5, 5, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 5, 6, true, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 5, 7, true, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 5, 10, true, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 5, 11, true, false);
            // 52 × 0.75 = 39.
            this.accel_start = 39f;
            this.num_spawns = this.spawn_count + 1;
        }

		/// <summary>
		/// Builds a 40-entry wave with the first boolean false on every entry. Its MEGADRONE
		/// positions, 0, 4, 6 and 10 of rows 1 and 3, match WaveOriginal63's. Rows 0 and 5 are
		/// identical, with SUPERVISOR at 1, 4, 7 and 10 and DRONE at 0, 5, 6 and 11, the DRONE ones
		/// having the second boolean set.
		/// </summary>
		public void WaveOriginal67()
        {
            this.spawn_count = 0;
            this.SetRowMovementSpeed(1.5f);
            this.accel_max = 2.2f;
            this.ufo_can_spawn = false;
            this.SetRowMovementPattern(true, false, false, true, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 0, 0, false, true);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 0, 1, false, false);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 0, 4, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 0, 5, false, true);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 0, 6, false, true);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 0, 7, false, false);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 0, 10, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 0, 11, false, true);
            this.AddEnemy(EnemyType.MEGADRONE, 0.1f, 1, 0, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 1, 2, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 1, 3, false, false);
            this.AddEnemy(EnemyType.MEGADRONE, 0.1f, 1, 4, false, false);
            this.AddEnemy(EnemyType.MEGADRONE, 0.1f, 1, 6, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 1, 8, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 1, 9, false, false);
            this.AddEnemy(EnemyType.MEGADRONE, 0.1f, 1, 10, false, false);
            // Row 2 holds only SUPERVISOR at 2, 3, 8 and 9, and row 3 places SUPERVISOR at those
            // same values between its MEGADRONE entries.
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 2, 2, false, false);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 2, 3, false, false);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 2, 8, false, false);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 2, 9, false, false);
            this.AddEnemy(EnemyType.MEGADRONE, 0.1f, 3, 0, false, false);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 3, 2, false, false);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 3, 3, false, false);
            this.AddEnemy(EnemyType.MEGADRONE, 0.1f, 3, 4, false, false);
            this.AddEnemy(EnemyType.MEGADRONE, 0.1f, 3, 6, false, false);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 3, 8, false, false);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 3, 9, false, false);
            this.AddEnemy(EnemyType.MEGADRONE, 0.1f, 3, 10, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 4, 2, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 4, 3, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 4, 8, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 4, 9, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 5, 0, false, true);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 5, 1, false, false);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 5, 4, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 5, 5, false, true);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 5, 6, false, true);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 5, 7, false, false);
            this.AddEnemy(EnemyType.SUPERVISOR, 0.1f, 5, 10, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 5, 11, false, true);
            // 40 × 0.75 = 30, matching WaveOriginal63, which has the same count.
            this.accel_start = 30f;
            this.num_spawns = this.spawn_count + 1;
        }

		/// <summary>
		/// Builds a 28-entry wave, the first table here to use MEGASHIELD, at 0, 4, 6 and 10 of
		/// rows 1 and 3. MEGADRONE sits at 2 and 8 of rows 0 and 4. The first boolean is true on
		/// entries whose fourth argument is 6 or more, except MEGASHIELD, which always has it
		/// false. The second boolean is set on each DRONE of rows 0 and 5.
		/// </summary>
		public void WaveOriginal68()
        {
            this.spawn_count = 0;
            this.SetRowMovementSpeed(1.5f);
            this.accel_max = 2.2f;
            this.ufo_can_spawn = false;
            this.SetRowMovementPattern(true, false, false, true, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 0, 1, false, true);
            this.AddEnemy(EnemyType.MEGADRONE, 0.1f, 0, 2, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 0, 4, false, true);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 0, 7, true, true);
            this.AddEnemy(EnemyType.MEGADRONE, 0.1f, 0, 8, true, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 0, 10, true, true);
            // Row 1 holds only MEGASHIELD; values 1, 5, 7 and 11 beside them, and the same values
            // in row 2, stay empty.
            this.AddEnemy(EnemyType.MEGASHIELD, 0.1f, 1, 0, false, false);
            this.AddEnemy(EnemyType.MEGASHIELD, 0.1f, 1, 4, false, false);
            this.AddEnemy(EnemyType.MEGASHIELD, 0.1f, 1, 6, false, false);
            this.AddEnemy(EnemyType.MEGASHIELD, 0.1f, 1, 10, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 2, 2, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 2, 3, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 2, 8, true, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 2, 9, true, false);
            this.AddEnemy(EnemyType.MEGASHIELD, 0.1f, 3, 0, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 3, 2, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 3, 3, false, false);
            this.AddEnemy(EnemyType.MEGASHIELD, 0.1f, 3, 4, false, false);
            this.AddEnemy(EnemyType.MEGASHIELD, 0.1f, 3, 6, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 3, 8, true, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 3, 9, true, false);
            this.AddEnemy(EnemyType.MEGASHIELD, 0.1f, 3, 10, false, false);
            this.AddEnemy(EnemyType.MEGADRONE, 0.1f, 4, 2, false, false);
            this.AddEnemy(EnemyType.MEGADRONE, 0.1f, 4, 8, true, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 5, 1, false, true);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 5, 4, false, true);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 5, 7, true, true);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 5, 10, true, true);
            // 28 × 0.75 = 21.
            this.accel_start = 21f;
            this.num_spawns = this.spawn_count + 1;
        }

		/// <summary>
		/// Builds a 28-entry wave that swaps the roles of WaveOriginal68: MEGADRONE at 0, 4, 6 and
		/// 10 of rows 0 and 4, and MEGASHIELD at 2 and 8 of rows 1 and 3. The first boolean is
		/// again true only on non-MEGASHIELD entries at 6 or more. The second boolean is set on the
		/// DRONE pairs of rows 0 and 5.
		/// </summary>
		public void WaveOriginal69()
        {
            this.spawn_count = 0;
            this.SetRowMovementSpeed(1.5f);
            this.accel_max = 2.2f;
            this.ufo_can_spawn = false;
            this.SetRowMovementPattern(true, false, false, true, false, false);
            this.AddEnemy(EnemyType.MEGADRONE, 0.1f, 0, 0, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 0, 2, false, true);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 0, 3, false, true);
            this.AddEnemy(EnemyType.MEGADRONE, 0.1f, 0, 4, false, false);
            this.AddEnemy(EnemyType.MEGADRONE, 0.1f, 0, 6, true, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 0, 8, true, true);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 0, 9, true, true);
            this.AddEnemy(EnemyType.MEGADRONE, 0.1f, 0, 10, true, false);
            this.AddEnemy(EnemyType.MEGASHIELD, 0.1f, 1, 2, false, false);
            this.AddEnemy(EnemyType.MEGASHIELD, 0.1f, 1, 8, false, false);
            // Rows 2 and 3 put DRONE at 1, 4, 7 and 10, skipping 2, 3, 8 and 9 below the row 1
            // MEGASHIELD entries.
            this.AddEnemy(EnemyType.DRONE, 0.1f, 2, 1, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 2, 4, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 2, 7, true, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 2, 10, true, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 3, 1, false, false);
            this.AddEnemy(EnemyType.MEGASHIELD, 0.1f, 3, 2, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 3, 4, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 3, 7, true, false);
            this.AddEnemy(EnemyType.MEGASHIELD, 0.1f, 3, 8, false, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 3, 10, true, false);
            this.AddEnemy(EnemyType.MEGADRONE, 0.1f, 4, 0, false, false);
            this.AddEnemy(EnemyType.MEGADRONE, 0.1f, 4, 4, false, false);
            this.AddEnemy(EnemyType.MEGADRONE, 0.1f, 4, 6, true, false);
            this.AddEnemy(EnemyType.MEGADRONE, 0.1f, 4, 10, true, false);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 5, 2, false, true);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 5, 3, false, true);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 5, 8, true, true);
            this.AddEnemy(EnemyType.DRONE, 0.1f, 5, 9, true, true);
            // Same 21 as WaveOriginal68, since both have 28 entries.
            this.accel_start = 21f;
            this.num_spawns = this.spawn_count + 1;
        }

		/// <summary>
		/// Builds a 16-entry wave of MEGADRONE and MEGASHIELD only, using rows 0, 2 and 4 and
		/// leaving 1, 3 and 5 empty. It is the only method here without DRONE or SUPERVISOR. Rows 0
		/// and 4 are identical, with MEGADRONE at 0, 4, 6 and 10 and MEGASHIELD, second boolean
		/// set, at 2 and 8.
		/// </summary>
		public void WaveOriginal70()
        {
            this.spawn_count = 0;
            // Raised from the 1.5f used by every other wave in this file, together with accel_max
            // just below.
            this.SetRowMovementSpeed(1.7f);
            this.accel_max = 2.5f;
            this.ufo_can_spawn = false;
            // Back to the first flag alone, as in WaveOriginal63, 64 and 65.
            this.SetRowMovementPattern(true, false, false, false, false, false);
            this.AddEnemy(EnemyType.MEGADRONE, 0.1f, 0, 0, false, false);
            this.AddEnemy(EnemyType.MEGASHIELD, 0.1f, 0, 2, false, true);
            this.AddEnemy(EnemyType.MEGADRONE, 0.1f, 0, 4, false, false);
            this.AddEnemy(EnemyType.MEGADRONE, 0.1f, 0, 6, true, false);
            this.AddEnemy(EnemyType.MEGASHIELD, 0.1f, 0, 8, false, true);
            this.AddEnemy(EnemyType.MEGADRONE, 0.1f, 0, 10, true, false);
            // Row 2 places MEGASHIELD at the odd values 1, 3, 7 and 9, between the positions used
            // in rows 0 and 4.
            this.AddEnemy(EnemyType.MEGASHIELD, 0.1f, 2, 1, false, false);
            this.AddEnemy(EnemyType.MEGASHIELD, 0.1f, 2, 3, false, false);
            this.AddEnemy(EnemyType.MEGASHIELD, 0.1f, 2, 7, false, false);
            this.AddEnemy(EnemyType.MEGASHIELD, 0.1f, 2, 9, false, false);
            this.AddEnemy(EnemyType.MEGADRONE, 0.1f, 4, 0, false, false);
            this.AddEnemy(EnemyType.MEGASHIELD, 0.1f, 4, 2, false, true);
            this.AddEnemy(EnemyType.MEGADRONE, 0.1f, 4, 4, false, false);
            this.AddEnemy(EnemyType.MEGADRONE, 0.1f, 4, 6, true, false);
            this.AddEnemy(EnemyType.MEGASHIELD, 0.1f, 4, 8, false, true);
            this.AddEnemy(EnemyType.MEGADRONE, 0.1f, 4, 10, true, false);
            // 16 × 0.75 = 12, the lowest accel_start in this file.
            this.accel_start = 12f;
            this.num_spawns = this.spawn_count + 1;
        }
    }
}
