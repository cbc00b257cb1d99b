namespace Ralvelia
{
	public partial class RGame
	{
		// Unlock indices into Unlocks' arrays (10 entries). Saved progress keys each slot by its
		// index ("UNLOCK" + index), so the values are fixed.
		public const int UNLOCK_DARKNESS = 0;
		public const int UNLOCK_ACE = 1;
		public const int UNLOCK_MUSIC = 2;
		public const int UNLOCK_PERFECTION = 3;
		public const int UNLOCK_ENEMY_GEM_BOOST = 4;
		public const int UNLOCK_END_OF_WAVE_GEM = 5;
		public const int UNLOCK_WARP_BULLETS = 6;
		public const int UNLOCK_UPGRADES_BASE = 7;
		public const int UNLOCK_EXTRA_SHOT = 8;
		public const int UNLOCK_TRIPLE_SUPER = 9;

		// Achievement indices into Achievements' arrays (19 entries), also the platform
		// achievement ids, so the values are fixed.
		public const int ACHIEVE_WARP_100X = 0;
		public const int ACHIEVE_HARVEST_100K_GEMS = 1;
		public const int ACHIEVE_POWERUP_VARIETY_PACK = 2;
		public const int ACHIEVE_ENEMY_VARIETY_PACK = 3;
		public const int ACHIEVE_500_ENEMY_KILLS = 4;
		public const int ACHIEVE_500_ENEMY_KILLS_HYPER = 5;
		public const int ACHIEVE_50_ENEMY_KILLS_NO_WARP = 6;
		public const int ACHIEVE_WAVES_COMPLETE_10_NO_WARP = 7;
		public const int ACHIEVE_WAVES_COMPLETE_20_NO_DAMAGE = 8;
		public const int ACHIEVE_WAVES_1_LIFE = 9;
		public const int ACHIEVE_WAVES_COMPLETE_ONE_K = 10;
		public const int ACHIEVE_FINISH_ALL_NORMAL_WAVES = 11;
		public const int ACHIEVE_FINISH_ALL_DARK_WAVES = 12;
		public const int ACHIEVE_500K_ALL = 13;
		public const int ACHIEVE_SCORE_5MIL_1_LIFE = 14;
		public const int ACHIEVE_SCORE_30MIL = 15;
		public const int ACHIEVE_SCORE_100MIL = 16;
		public const int ACHIEVE_SURVIVE_3_TIMES = 17;
		public const int ACHIEVE_5G_VP_SCORE = 18;

		// Menu UI layers, as indices into ui_manager[3] in draw order: UI_BACK is drawn first
		// (DrawUIBack), UI_SYS over it (DrawUIFront) and UI_FORE last (DrawUITop).
		public const int UI_BACK = 0;
		public const int UI_SYS = 1;
		public const int UI_FORE = 2;
	}
}
