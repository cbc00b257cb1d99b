namespace Ralvelia
{
	/// <summary>
	/// Top-level screen the game is on. Listed in the order of the dispatch in RGame.Update;
	/// GS_INIT is first, so a fresh RGame starts there.
	/// </summary>
	public enum GameState
	{
		GS_INIT,
		GS_MAIN_MENU,
		GS_MODE_SELECT,
		GS_WAVE_SELECT,
		GS_STORY,
		GS_OPTIONS,
		GS_OPTIONS2,
		GS_CONTROLS,
		GS_GAMEPLAY,
		GS_ENDING,
		GS_MUSIC_PLAYER,
		GS_ACHIEVEMENTS,
		GS_UNLOCKS,
		GS_MORE_GAMES,
		GS_SURVIVAL_SELECT,
		GS_SURVIVAL_INFO
	}

	/// <summary>
	/// Kind of a UIElement, which picks how it is laid out, updated and drawn.
	/// </summary>
	public enum UIElementType
	{
		SCREEN_TITLE,
		ROUND_BONUS,
		POWER_METER,
		BIG_POPUP,
		SMALL_POPUP,
		MEDIUM_POPUP,
		TITLE_CROSSFIRE,
		MEDIUM_MENU_ITEM,
		MENU_FORWARD,
		MENU_IMAGE,
		MENU_FADE,
		MENU_CRYSTAL,
		MENU_ITEM,
		SURVIVAL_INFO,
		SURVIVAL_ITEM,
		MODE_ITEM,
		MODE_SCORE,
		MODE_ARROW,
		WAVE_ITEM,
		DIFFICULTY_ITEM,
		MENU_OPTION,
		MENU_CONTROL,
		SCOREBOARD,
		CONGRATS,
		BACKGROUND_UI,
		UPGRADE_PLAYER,
		SELECT_BACKDROP,
		SCROLLER,
		SLIDER_CONTROL,
		STORY_BARS,
		STORY_TEXT,
		STORY_SCROLL,
		STORY_MAJOR,
		VICTORY_ADD,
		ACHIEVEMENT_ADD,
		UNLOCK,
		RAINBOW,
		TUTORIAL
	}

	/// <summary>
	/// Enemy kinds, 0 to 18 in the order Enemy.Create sets them up. The value indexes
	/// Achievements.enemy_type_killed[19] (Enemy.cs: AchieveVariety(RGame.ACHIEVE_ENEMY_VARIETY_PACK, (int)type)), so the 19 values
	/// must stay dense from 0.
	/// </summary>
	public enum EnemyType
	{
		DRONE,
		BLASTER,
		WARPER,
		REFLECTOR,
		BURNER,
		MEGAREFLECTOR,
		MEGABURNER,
		MEGADRONE,
		MEGASHIELD,
		SUPERVISOR,
		MINE,
		SPREAD,
		SPRAY,
		MEGAX,
		MEGABLOCKER,
		MEGASPINNER,
		MEGABOMBER,
		UFO1,
		UFO2
	}

	/// <summary>
	/// Pickups. The three power-ups follow ORB so that (int)type - 1 gives 0 to 2, the index into
	/// Achievements.items_collected[3] (Item.cs). Their order is the rotation used by
	/// SpawnRandomPowerup: BOMB, ORB, SHIELD.
	/// </summary>
	public enum ItemType
	{
		ORB = 0,
		POWERUP_BOMB = 1,
		POWERUP_ORB = 2,
		POWERUP_SHIELD = 3,
		IT_CHARM_GEM = 4
	}

	/// <summary>
	/// Camera shake kinds. The value is the row of GameCamera.camera_shake[5, 9] that gives the
	/// strength curve, so the five values are 0 to 4.
	/// </summary>
	public enum CameraShakeType
	{
		PLAYER_HIT = 0,
		ENEMY_DESTROY = 1,
		WARP_FAIL = 2,
		BIG_EXPLOSION = 3,
		LASER = 4
	}

	/// <summary>
	/// Horizontal anchoring of a drawn string relative to its position.
	/// </summary>
	public enum StringOffset
	{
		LEFT,
		CENTER,
		RIGHT
	}

	/// <summary>
	/// Movement control scheme. Saved as an int under "CONTROL_MODE", so the values are part of
	/// the save format. TOUCH (0) is the default, and the options screen cycles
	/// TOUCH, BUTTONS, TILT.
	/// </summary>
	public enum MoveInputType
	{
		TOUCH = 0,
		BUTTONS = 1,
		TILT = 2
	}

	/// <summary>
	/// On-screen button arrangement chosen by UpdateControlOptions and placed by SetButtons.
	/// S = slider, SD = split d-pad, WS = warp and super buttons, WSD = buttons with a d-pad;
	/// R/L = right/left-handed.
	/// </summary>
	public enum ButtonLayoutType
	{
		S_R_CORNER,
		S_R_BOTTOM,
		S_R_SIDE,
		S_L_CORNER,
		S_L_BOTTOM,
		S_L_SIDE,
		S_MIDDLE,
		SD_CORNER,
		SD_BOTTOM,
		SD_SIDE,
		WS_R_BOTTOM,
		WS_R_DIAGONAL,
		WS_R_SIDE,
		WS_L_BOTTOM,
		WS_L_DIAGONAL,
		WS_L_SIDE,
		WS_SIDES,
		WS_SIDES_SWAP,
		WS_CORNERS,
		WS_CORNERS_SWAP,
		WSD_NORMAL,
		WSD_NORMAL_SWAP,
		WSD_CORNER_BOTTOM,
		WSD_CORNER_SIDES,
		WSD_BOTTOM_MIDDLE,
		SPECIAL
	}

	/// <summary>
	/// Values of ControlStruct.alignment, which cycles 0, 1, 2: left, right, and double
	/// (dynamic slider for touch, split pads for buttons).
	/// </summary>
	public enum Alignment
	{
		LEFT = 0,
		DOUBLE = 2
	}

	/// <summary>
	/// Store/platform the build targets; GameServices.InitPlatform sets GOOGLE.
	/// </summary>
	public enum GamePlatform
	{
		IOS,
		GOOGLE,
		AMAZON,
		WP8
	}

	/// <summary>
	/// Kind of a projectile. The burner beams are enemy projectiles drawn without a glow quad.
	/// </summary>
	public enum ProjectileType
	{
		PLAYER_VULCAN,
		PLAYER_MISSILE,
		ENEMY_BURNER,
		ENEMY_BURNER_LIGHT
	}

	/// <summary>
	/// Platform achievement ids follow the RGame.ACHIEVE_* indices; NUM is their count (19).
	/// </summary>
	public enum ACHIEVEMENT
	{
		NUM = RGame.ACHIEVE_5G_VP_SCORE + 1
	}

	/// <summary>
	/// Gameplay UI layers, as indices into RGame.ui_manager[3]: 0 is drawn first (behind the
	/// play field), 1 over the play field, 2 on top of everything.
	/// </summary>
	public enum U_UI
	{
		LAYER_ARENA = 0,
		LAYER_HUD = 1,
		LAYER_OVERLAY = 2
	}

	/// <summary>
	/// Menu sound cues, as AudioLayer cue indices. MENU_2 is the confirm/back sound that the
	/// menus otherwise play as PlayCueUI(35).
	/// </summary>
	public enum MenuSounds
	{
		MENU_2 = 35
	}

	/// <summary>
	/// UI sound cues as AudioLayer cue indices (0 to 40), passed straight to PlayCueUI(int).
	/// They match the literal cues the other menus use for the same actions.
	/// </summary>
	public static class GameSounds
	{
		/// <summary>Confirm/back on a menu button, as PlayCueUI(35) in the other menus.</summary>
		public const int GS_UI_BUTTON = 35;
		/// <summary>A level value changed, as the option toggles' PlayCueUI(31).</summary>
		public const int GS_UI_UPGRADE_POINT_BUTTON = 31;
		/// <summary>Victory points spent on an unlock, as the purchases' PlayCueUI(23).</summary>
		public const int GS_UI_SELL_UPGRADE = 23;
	}

	/// <summary>
	/// Music tracks as AudioLayer.music_clips indices (0 to 8), passed straight to
	/// RGame.PlayMusicTrack(int). Chapters 1 to 5 are tracks 0 to 4 ("CHAPTER 1".."CHAPTER 5") and
	/// the final chapter is track 5 ("UNKNOWN"); 6, 7 and 8 (title, ending, story) are only used
	/// as literals.
	/// </summary>
	public static class U_MUSIC
	{
		public const int MONOMORA = 0;
		public const int MONOMORA_INTRO = 1;
		public const int BINARY_DEPTHS = 2;
		public const int BINARY_EXPLORE = 3;
		public const int BINARY_INTRO = 4;
		public const int FINAL_CHAPTER = 5;
	}

	/// <summary>
	/// One glyph of the bitmap font: its rectangle in the font image (x, y, width, height), the
	/// drawing offset from the pen position and the pen advance, all in font pixels. Filled by
	/// RGame.InitCharInfo.
	/// </summary>
	public struct CharacterInfo
	{
		public int x;
		public int y;
		public int width;
		public int height;
		public int xoffset;
		public int yoffset;
		public int xadvance;
	}
}
