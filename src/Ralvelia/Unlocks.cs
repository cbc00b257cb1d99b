/*
 * Describes the unlockable rewards, each indexed by an RGame UNLOCK_ constant in ten-slot arrays.
 * The arrays hold each unlock's cost in victory points, name, description and status flags. The
 * constructor fills the tables, and NewUnlock applies an unlock's one-time effect to the game when
 * it is granted. Only the Darkness and upgrade-points unlocks change game state here; the other
 * cases do nothing.
 */
using UnityEngine;
using Ralvelia;

namespace Ralvelia {
	public class Unlocks {
		public RGame game;
		public bool[] unlock_complete = new bool[10];
		public bool[] unlock_coming_soon = new bool[10];
		public int[] unlock_vp = new int[10];
		public string[] unlock_name = new string[10];
		public string[] unlock_desc = new string[10];
		public Unlocks(RGame gm) {
			game                                  = gm;
			for(int i=0; i<10; i++) {
				unlock_complete[i]                = false;
				unlock_coming_soon[i]             = false;
			}
			// Darkness is the only unlock marked coming soon at the start.
			unlock_coming_soon[RGame.UNLOCK_DARKNESS] = true;
			
			unlock_vp[RGame.UNLOCK_DARKNESS]			 = 1000;
			unlock_name[RGame.UNLOCK_DARKNESS]			 = "DARKNESS";
			unlock_desc[RGame.UNLOCK_DARKNESS]			 = "ALL DARK CHAPTERS";
		
			unlock_vp[RGame.UNLOCK_ACE]					 = 500;
			unlock_name[RGame.UNLOCK_ACE]				 = "ACE";
			unlock_desc[RGame.UNLOCK_ACE]				 = "ACE DIFFICULTY LEVEL";
			
			unlock_vp[RGame.UNLOCK_MUSIC]				 = 250;
			unlock_name[RGame.UNLOCK_MUSIC]				 = "MUSICIAN";
			unlock_desc[RGame.UNLOCK_MUSIC]				 = "MUSIC PLAYER WITH FILTERS";
			
			unlock_vp[RGame.UNLOCK_PERFECTION]			 = 500;
			unlock_name[RGame.UNLOCK_PERFECTION]		 = "PERFECTION";
			unlock_desc[RGame.UNLOCK_PERFECTION]		 = "EXTRA VICTORY POINTS FOR PERFECT WAVES";
			
			unlock_vp[RGame.UNLOCK_ENEMY_GEM_BOOST]		 = 500;
			unlock_name[RGame.UNLOCK_ENEMY_GEM_BOOST]	 = "DOUBLER";
			unlock_desc[RGame.UNLOCK_ENEMY_GEM_BOOST]	 = "ENEMIES AND GEMS ARE WORTH DOUBLE POINTS";
			
			unlock_vp[RGame.UNLOCK_END_OF_WAVE_GEM]		 = 1000;
			unlock_name[RGame.UNLOCK_END_OF_WAVE_GEM]	 = "LOOT DROP";
			unlock_desc[RGame.UNLOCK_END_OF_WAVE_GEM]	 = "10 GEMS DROP AFTER EVERY WAVE";
			
			unlock_vp[RGame.UNLOCK_WARP_BULLETS]		 = 1000;
			unlock_name[RGame.UNLOCK_WARP_BULLETS]		 = "WARP WIPE";
			unlock_desc[RGame.UNLOCK_WARP_BULLETS]		 = "WARPING WIPES OUT ENEMY PROJECTILES";
			
			unlock_vp[RGame.UNLOCK_UPGRADES_BASE]		 = 2000;
			unlock_name[RGame.UNLOCK_UPGRADES_BASE]		 = "UPGRADED";
			unlock_desc[RGame.UNLOCK_UPGRADES_BASE]		 = "+10 PERMANENT UPGRADE POINTS";
			
			unlock_vp[RGame.UNLOCK_EXTRA_SHOT]     		 = 2000;
			unlock_name[RGame.UNLOCK_EXTRA_SHOT]    	 = "EXTRA SHOT";
			unlock_desc[RGame.UNLOCK_EXTRA_SHOT]    	 = "FIRE AN EXTRA SHOT";
			
			unlock_vp[RGame.UNLOCK_TRIPLE_SUPER] 		 = 2000;
			unlock_name[RGame.UNLOCK_TRIPLE_SUPER] 		 = "SUPER BLAST";
			unlock_desc[RGame.UNLOCK_TRIPLE_SUPER] 		 = "WIDE BLAST OF SHOTS ON SUPER ATTACK";
		}
		/// <summary>
		/// Does not set unlock_complete and keeps no record of earlier calls, so each call applies
		/// the effect again.
		/// </summary>
		public void NewUnlock(int type) {
			switch(type) {
			case RGame.UNLOCK_DARKNESS:
				game.upgrade_screen_unlocked = true;
				// Besides opening the upgrade screen, sets high_wave_hyper of the first stats
				// entry to 1.
				game.stats[0].high_wave_hyper = 1;
				break;
			case RGame.UNLOCK_ACE:
				break;
			case RGame.UNLOCK_MUSIC:
				break;
			case RGame.UNLOCK_PERFECTION:
				break;
			case RGame.UNLOCK_ENEMY_GEM_BOOST:
				break;
			case RGame.UNLOCK_END_OF_WAVE_GEM:
				break;
			case RGame.UNLOCK_WARP_BULLETS:
				break;
			case RGame.UNLOCK_UPGRADES_BASE:
				// Adds points to the first player only; a second call adds another 10.
				game.player_manager.player[0].upgrade_points += 10;
				break;
			case RGame.UNLOCK_EXTRA_SHOT:
				break;
			case RGame.UNLOCK_TRIPLE_SUPER:
				break;
			}
		}
	}
}
