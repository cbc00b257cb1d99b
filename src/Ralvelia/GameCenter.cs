namespace Ralvelia.GameCenter
{
	/// <summary>
	/// Leaderboard ids, as indices into the names registered with GameServices.InitLeaderboards
	/// (RGame.ios_lb_names): MAIN_1LIFE, MAIN_COMP, DARK_1LIFE, DARK_COMP, SURVIVAL1..3.
	/// RGame.NUM_LEADERBOARDS is their count.
	/// </summary>
	public enum LEADERBOARDS
	{
		NORMAL_HIGHSCORE = 0,
		NORMAL_COMPOSITE = 1,
		DARK_HIGHSCORE = 2,
		DARK_COMPOSITE = 3,
		SURVIVAL1 = 4,
		SURVIVAL2 = 5,
		SURVIVAL3 = 6
	}
}
