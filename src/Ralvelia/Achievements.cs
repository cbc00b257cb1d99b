/*
 * Holds progress for each achievement, indexed by the RGame ACHIEVE_ constants, in arrays sized by
 * ACHIEVEMENT.NUM. Counter achievements grow through AchieveAdd, AchieveAddValue or AchieveMax.
 * Collection achievements go through AchieveVariety, which sets a flag for the item seen and
 * recounts the flags. Each path calls AchieveCompare only while the achievement is incomplete, and
 * that call marks it complete, reports its name and reward to the game and saves stats. All
 * progress arrays are public, so the owning game can read and change them directly.
 */
using UnityEngine;
using Ralvelia;


namespace Ralvelia {
	public class Achievements {
		public string[] achieve_names;
		public int[] achieve_vp;
		public long[] achieve_goal;
		public long[] achieve_value;
		public bool[] achieve_complete;
		public bool[] achieve_coming_soon;

		// This group is for tracking which powerups have been collected.
		public bool[] items_collected = new bool[3];
		
		// These are for tracking which enemies have already been destroyed
		public bool[] enemy_type_killed = new bool[19];
		/// <summary>
		/// One flag per chapter, indexed 0 to 5.
		/// </summary>
		public bool[] normal_defeated = new bool[6];
		public bool[] dark_defeated = new bool[6];
		/// <summary>
		/// Twelve slots each; the constructor clears them as i and i+6 inside its six-step loop.
		/// </summary>
		public bool[] ace_defeated = new bool[12];
		public bool[] half_million = new bool[12];

		/// <summary>
		/// Receives achievement notices and save requests, and supplies the per-chapter high scores
		/// counted by Ach500KAll.
		/// </summary>
		private RGame game;

		public Achievements(RGame gm) {
			for(int i=0; i<3; i++) {
				items_collected[i] = false;
			}
			for(int i=0; i<19; i++) {
				enemy_type_killed[i] = false;
			}
			for(int i=0; i<6; i++) {
				normal_defeated[i] = false;
				dark_defeated[i] = false;
				ace_defeated[i] = false;
				ace_defeated[i+6] = false;
				half_million[i] = false;
				half_million[i+6] = false;
			}

			game                                   = gm;
			achieve_names                          = new string[(int)ACHIEVEMENT.NUM];
			achieve_vp                             = new int[(int)ACHIEVEMENT.NUM];
			achieve_goal                           = new long[(int)ACHIEVEMENT.NUM];
			achieve_value                          = new long[(int)ACHIEVEMENT.NUM];
			achieve_complete                       = new bool[(int)ACHIEVEMENT.NUM];
			achieve_coming_soon                    = new bool[(int)ACHIEVEMENT.NUM];
			// Values start at 0. Only the indices set below get a name, reward and goal; any other
			// index keeps a null name and a goal of 0.
			for(int i = 0; i < (int)ACHIEVEMENT.NUM; i ++) {
				achieve_value[i]                     = 0;
				achieve_complete[i]                  = false;
				achieve_coming_soon[i]               = false;
			}

			int index;
			index=RGame.ACHIEVE_5G_VP_SCORE;
			achieve_names[index]                     = "ACQUIRE 5,000 VICTORY POINTS";
			achieve_vp[index]						 = 500;
			achieve_goal[index]                      = 5000;
			index=RGame.ACHIEVE_SURVIVE_3_TIMES;
			achieve_names[index]                     = "SCORE 1,000,000 - SURVIVALS";
			achieve_vp[index]						 = 3000;
			achieve_goal[index]                      = 3;
			index=RGame.ACHIEVE_FINISH_ALL_DARK_WAVES;
			achieve_names[index]                     = "FINISH ALL DARK CHAPTERS";
			achieve_vp[index]						 = 2000;
			achieve_goal[index]                      = 6;
			index=RGame.ACHIEVE_FINISH_ALL_NORMAL_WAVES;
			achieve_names[index]                     = "FINISH ALL NORMAL CHAPTERS";
			achieve_vp[index]						 = 1000;
			achieve_goal[index]                      = 6;
			index=RGame.ACHIEVE_500_ENEMY_KILLS;
			achieve_names[index]                     = "DESTROY 1,000 ENEMIES";
			achieve_vp[index]						 = 300;
			achieve_goal[index]                      = 1000;
			index=RGame.ACHIEVE_50_ENEMY_KILLS_NO_WARP;
			achieve_names[index]                     = "DESTROY 50 ENEMIES - 1 SLOWDOWN";
			achieve_vp[index]						 = 300;
			achieve_goal[index]                      = 50;
			index=RGame.ACHIEVE_ENEMY_VARIETY_PACK;
			achieve_names[index]                     = "DESTROY EVERY ENEMY TYPE";
			achieve_vp[index]						 = 300;
			achieve_goal[index]                      = 19;
			index=RGame.ACHIEVE_POWERUP_VARIETY_PACK;
			achieve_names[index]                     = "COLLECT EVERY POWERUP TYPE";
			achieve_vp[index]						 = 100;
			achieve_goal[index]                      = 3;
			index=RGame.ACHIEVE_500K_ALL;
			achieve_names[index]                     = "SCORE 1,000,000 - ALL CHAPTERS";
			achieve_vp[index]						 = 2500;
			// A goal of 12 equals six chapters counted twice, once per score table in Ach500KAll.
			achieve_goal[index]                      = 12;
			index=RGame.ACHIEVE_SCORE_30MIL;
			achieve_names[index]                     = "SCORE 10,000,000 - COMPOSITE";
			achieve_vp[index]						 = 2500;
			achieve_goal[index]                      = 10000000;
			index=RGame.ACHIEVE_SCORE_5MIL_1_LIFE;
			achieve_names[index]                     = "SCORE 5,000,000 - 1-LIFE";
			achieve_vp[index]						 = 1500;
			achieve_goal[index]                      = 5000000;
			index=RGame.ACHIEVE_SCORE_100MIL;
			achieve_names[index]                     = "SCORE 100,000,000 - TOTAL";
			achieve_vp[index]						 = 5000;
			achieve_goal[index]                      = 100000000;
			index=RGame.ACHIEVE_HARVEST_100K_GEMS;
			achieve_names[index]                     = "COLLECT 10,000 GEMS";
			achieve_vp[index]						 = 500;
			achieve_goal[index]                      = 10000;
			index=RGame.ACHIEVE_500_ENEMY_KILLS_HYPER;
			achieve_names[index]                     = "DESTROY 1,000 ENEMIES - SUPER";
			achieve_vp[index]						 = 500;
			achieve_goal[index]                      = 1000;
			index=RGame.ACHIEVE_WARP_100X;
			achieve_names[index]                     = "WARP 100 TIMES";
			achieve_vp[index]						 = 100;
			achieve_goal[index]                      = 100;

			index=RGame.ACHIEVE_WAVES_COMPLETE_10_NO_WARP;
			achieve_names[index]                     = "COMPLETE 10 WAVES - NO SUPER";
			achieve_vp[index]						 = 300;
			achieve_goal[index]                      = 10;
			index=RGame.ACHIEVE_WAVES_COMPLETE_ONE_K;
			achieve_names[index]                     = "COMPLETE 1,000 WAVES";
			achieve_vp[index]						 = 2500;
			achieve_goal[index]                      = 1000;
			index=RGame.ACHIEVE_WAVES_1_LIFE;
			achieve_names[index]                     = "COMPLETE ALL WAVES - 1-LIFE";
			achieve_vp[index]						 = 2000;
			achieve_goal[index]                      = 160;
			index=RGame.ACHIEVE_WAVES_COMPLETE_20_NO_DAMAGE;
			achieve_names[index]                     = "COMPLETE 20 WAVES - PERFECT";
			achieve_vp[index]						 = 1000;
			achieve_goal[index]                      = 20;
		}

		/// <summary>
		/// Counts only completed flags, not partial progress.
		/// </summary>
		public int GetAchievementCount() {
			int achievements										= 0;
			for(int i = 0; i < (int)ACHIEVEMENT.NUM; i ++) {
				if(achieve_complete[i]) {
					achievements ++;
				}
			}
			return achievements;
		}

		/// <summary>
		/// Only replaces goals, mostly with lower values; values and completion flags are
		/// untouched. An achievement whose value already meets its new goal completes on its next
		/// progress call. Two goals are set to the same values as in the constructor.
		/// </summary>
		public void AchieveCheat() {
			achieve_goal[RGame.ACHIEVE_500K_ALL]                 = 2;
			achieve_goal[RGame.ACHIEVE_5G_VP_SCORE]              = 5000;
			achieve_goal[RGame.ACHIEVE_SURVIVE_3_TIMES]          = 3;
			achieve_goal[RGame.ACHIEVE_FINISH_ALL_DARK_WAVES]    = 1;
			achieve_goal[RGame.ACHIEVE_FINISH_ALL_NORMAL_WAVES]  = 1;
			achieve_goal[RGame.ACHIEVE_500_ENEMY_KILLS]          = 50;
			achieve_goal[RGame.ACHIEVE_50_ENEMY_KILLS_NO_WARP]   = 10;
			achieve_goal[RGame.ACHIEVE_ENEMY_VARIETY_PACK]       = 10;
			achieve_goal[RGame.ACHIEVE_POWERUP_VARIETY_PACK]     = 2;
			achieve_goal[RGame.ACHIEVE_SCORE_100MIL]             = 200000;
			achieve_goal[RGame.ACHIEVE_SCORE_30MIL]              = 500000;
			achieve_goal[RGame.ACHIEVE_SCORE_5MIL_1_LIFE]        = 100000;
			achieve_goal[RGame.ACHIEVE_HARVEST_100K_GEMS]        = 100;
			achieve_goal[RGame.ACHIEVE_500_ENEMY_KILLS_HYPER]    = 50;
			achieve_goal[RGame.ACHIEVE_WARP_100X]                = 10;
			achieve_goal[RGame.ACHIEVE_WAVES_COMPLETE_10_NO_WARP] = 1;
			achieve_goal[RGame.ACHIEVE_WAVES_COMPLETE_ONE_K]     = 10;
			achieve_goal[RGame.ACHIEVE_WAVES_1_LIFE]             = 5;
			achieve_goal[RGame.ACHIEVE_WAVES_COMPLETE_20_NO_DAMAGE] = 2;
		}

		/// <summary>
		/// Does not check achieve_complete itself. Every caller in this class checks it first, so a
		/// completed achievement is not announced or saved twice.
		/// </summary>
		public bool AchieveCompare(int type) {
			if(achieve_value[type] >= achieve_goal[type]) {
				achieve_complete[type] = true;
				game.NewAchievement(achieve_names[type],achieve_vp[type],type);
				game.SaveStats();
				return true;
			} else {
				return false;
			}
		}		

		public bool AchieveAdd(int type) {
			// The value keeps counting after completion; only the comparison is skipped.
			achieve_value[type]++;
			if(!achieve_complete[type]) {
				return AchieveCompare(type);
			}		
			return false;
		}

		public bool AchieveAddValue(int type, long new_value) {
			// Adds the given amount in one step; a long holds totals past the 100,000,000 goal.
			achieve_value[type] = achieve_value[type] + new_value;
			if(!achieve_complete[type]) {
				return AchieveCompare(type);
			}		
			return false;
		}

		public bool AchieveMax(int type, long new_value) {
			// Keeps the best value seen. With 3,000,000 stored, a new value of 2,000,000 leaves it
			// at 3,000,000.
			achieve_value[type] = new_value > achieve_value[type] ? new_value : achieve_value[type];
			if(!achieve_complete[type]) {
				return AchieveCompare(type);
			}
			return false;
		}

		public bool AchieveVariety(int type, int variety) {
			// Types without a case return false and change nothing. The variety argument is
			// ignored for ACHIEVE_500K_ALL, which recounts from the stats instead.
			switch(type) {
			case RGame.ACHIEVE_FINISH_ALL_DARK_WAVES:
				return AchChaptersDark(type, variety);
			case RGame.ACHIEVE_FINISH_ALL_NORMAL_WAVES:
				return AchChaptersNormal(type, variety);
			case RGame.ACHIEVE_ENEMY_VARIETY_PACK:
				return AchEveryEnemy(type, variety);
			case RGame.ACHIEVE_POWERUP_VARIETY_PACK:
				return AchEveryPowerup(type, variety);
			case RGame.ACHIEVE_500K_ALL:
				return Ach500KAll(type);
			}
			return false;
		}

		public bool Ach500KAll(int type) {
			if(!achieve_complete[type]) {
				// Recounted from zero on each call, so repeated calls don't double count. Scores
				// must be strictly greater than 1,000,000; a score of exactly 1,000,000 does not
				// count.
				achieve_value[type] = 0;
				for(int i=0; i<6; i++) {
					if(game.stats[i].high_score > 1000000) {
						achieve_value[type] += 1;
					}
					if(game.stats[i].high_score_hyper > 1000000) {
						achieve_value[type] += 1;
					}
				}
				return AchieveCompare(type);
			}
			return false;
		}

		public bool AchChaptersAceAll(int type, int variety) {
			// Counts all twelve ace flags. AchieveVariety has no case for this method, so it runs
			// only when called directly.
			ace_defeated[variety] = true;
			if(!achieve_complete[type]) {
				achieve_value[type] = 0;
				for(int i=0; i<ace_defeated.Length; i++) {
					if(ace_defeated[i]) {
						achieve_value[type]++;
					}
				}
				return AchieveCompare(type);
			}
			return false;
		}

		public bool AchChaptersDark(int type, int variety) {
			// variety must be 0 to 5, the size of dark_defeated.
			dark_defeated[variety] = true;
			if(!achieve_complete[type]) {
				achieve_value[type] = 0;
				for(int i=0; i<6; i++) {
					if(dark_defeated[i]) {
						achieve_value[type]++;
					}
				}
				return AchieveCompare(type);
			}
			return false;
		}

		public bool AchChaptersNormal(int type, int variety) {
			// As with the dark chapters, the flag is set even after completion, and the recount
			// runs only while the achievement is incomplete.
			normal_defeated[variety] = true;
			if(!achieve_complete[type]) {
				achieve_value[type] = 0;
				for(int i=0; i<6; i++) {
					if(normal_defeated[i]) {
						achieve_value[type]++;
					}
				}
				return AchieveCompare(type);
			}
			return false;
		}

		public bool AchEveryEnemy(int type, int variety) {
			// variety must be 0 to 18. A repeated type is still counted once, so reporting types
			// 4, 4 and 7 gives a value of 2.
			enemy_type_killed[variety] = true;
			if(!achieve_complete[type]) {
				achieve_value[type] = 0;
				for(int i=0; i<19; i++) {
					if(enemy_type_killed[i]) {
						achieve_value[type]++;
					}
				}
				return AchieveCompare(type);
			}
			return false;
		}
		
		public bool AchEveryPowerup(int type, int variety) {
			// variety must be 0 to 2; all three types must be seen to reach the goal of 3.
			items_collected[variety]=true;
			if(!achieve_complete[type]) {
				achieve_value[type] = 0;
				for(int i=0; i<3; i++) {
					if(items_collected[i]) {
						achieve_value[type]++;
					}
				}
				return AchieveCompare(type);
			}
			return false;
		}
	}
}
