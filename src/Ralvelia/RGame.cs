using UnityEngine;


namespace Ralvelia
{
	public partial class RGame
	{
		public const int NUM_TRACERS = 20;

		public const float BORDERS_THICK = 100f;

		public const float TILE_SIZE = 1280f / 32f;
		public const int NUM_TEXT_CHARS = 256;
		const float STRING_OFFSET = 0.41f;

		public int atlas_width, atlas_height;

		public AtlasCoord[] atlas_coordinates;

		public int extra_gfx;
		public int extra_min;
		public int extra_max;
		public int extra_recommended;

		public const int OVERLAY_UI_MAX_QUADS = 25;
		public float OVERLAY_LEFT;
		public float OVERLAY_TOP;
		public float OVERLAY_RIGHT;
		public float OVERLAY_BOTTOM;

		public float pause_fade;
		public float overlay_fade_all;
		public float overlay_fade_pause;
		public float overlay_fade_score;
		public float overlay_score_pulse;
		public float overlay_fade_buttons;
		public float overlay_fade_dpad;
		public float overlay_fade_left;
		public float overlay_fade_right;
		public float overlay_fade_warp;
		public float overlay_fade_super;
		public float overlay_fade_victory;
		public float overlay_victory_pulse;

		public float OVERLAY_BTN_FADE1, OVERLAY_BTN_FADE2;

		public const int X_QUADS_MIN = 256;
		public const int X_STEPS = 40;

		public const float MENU_DELAY = 0.5f;
		public const int UNLOCKS_MAX = 12;

		public const float MENU_SPACING_SMALL = 80f;
		public const float MENU_SPACING_LARGE = 120f;
		public bool show_slider_position;

		public Vector2[] tracer_pos;
		public float[] tracer_fade, tracer_rot;
		public Color[] tracer_color;
		public bool tracer_show;
		public int tracer_next;

		public string debug_text1, debug_text2, debug_text3;

		public bool border_fade_out;
		public float border_fade; // 0 to 1

		public Vector2[] atlas_left_top, atlas_right_bottom;
		public Vector2[] text_left_top, text_right_bottom, text_width_height, text_offset;
		public float[] text_advance;

		public Vector3[] u_vertices, b_vertices, vertices;
		public Vector2[] u_UVs, b_UVs, UVs;
		public Color[] u_colors, b_colors, colors;
		public int[] u_triIndices, b_triIndices, triIndices;

		const float UPGRADE_BUFFER = 4f;

		public int numTotalQuads;
		public int quadIndex;
		public int prevXSteps;
		public bool meshReset;

		const float LARGE_BUFFER = 12f;
		const float SMALL_BUFFER = 8f;
		const float WAVE_BUFFER = 8f;

		public float z_offset, z_offset_inc;

		public int X_QUADS_STEP;

		public int[] XnumQuads;
		public Vector3[][] Xvertices;
		public Vector2[][] XUVs;
		public Color[][] Xcolors;
		public int[][] XtriIndices;

		public int MXnumQuads;
		public Vector3[] MXvertices;
		public Vector2[] MXUVs;
		public Color[] MXcolors;
		public int[] MXtriIndices;

		public float rot;

		int end_index = 48;

		public CharacterInfo[] char_infos;

		public int char_res_w, char_res_h, char_height, char_base;

		public const int U_ADD = 3;
		public const int U_ADD_HYPER = 5;
		public const int U_BASE = 10;
		public const int U_BASE_HYPER = 60;

		public const string HYPER_NAME = "DARK";

		public PlayerManager player_manager;
		public ParticleManager particle_manager;
		public EnemyManager enemy_manager;
		public ProjectileManager projectile_manager;
		public ItemManager item_manager;
		public SpawnManager spawn_manager;
		public RowManager row_manager;

		public GameCamera camera;

		public UIManager[] ui_manager;

		public bool alternate_frame;

		public GameState next_game_state, game_state;
		public int sub_state, old_sub_state;
		public float state_timer;

		public AudioLayer audio;

		// main game
		public UnityManager game_manager;
		public int active_wait, mp_track;
		public bool mp_paused;
		public float mp_filter, mp_pitch;
		public int ui_mp_track;

		public Rect rect_filter, rect_pitch;

		// interface
		public bool music_was_enabled;

		public int unlock_selection;
		public int CONTROLS_MAX;

		public bool ingame_options;
		public int OPTIONS2_MAX;

		public const int OPTIONS_MAX = 9;

		public const float OO_RIGHT = 300f;
		public const float OO_LEFT = 750f;

		float time_delay_total;

		bool show_skip;

		public bool survival_mode;
		public int survival_mode_num;
		public int survival_cycle;
		public bool survival_select;
		public bool[] survival_locked;
		public int[] survival_wave;
		public long[] survival_score;
		public int[] survival1_upgrades;
		public int[] survival2_upgrades;
		public int[] survival3_upgrades;
		public int[] preset_upgrades;

		public const int SURVIVAL_COST = 250;
		public const int SURVIVAL_OPTIONS = 5;

		public int mode_start;
		public float MS_PAGE_WIDTH = 1280f;
		public float MS_OFFSET_Y = 100f;
		public float MS_OFFSET_X = 0f;
		public float MS_SMALL_Y_OFFSET = 50f;
		public float[] mode_offsets_x;
		public float[] mode_offsets_y;
		public float mode_select_scroll;
		public float mode_select_destination, mode_select_old, mode_select_vel;
		public bool mode_select_set;
		public int scroller_ui;

		public const int MENU_OPTIONS = 14;

		public int WAVE_STARTS;

		public float WS_STEP_WIDTH;

		public int wave_start;

		public const int SEGMENT_START_COST = 250;

		public bool super_starter;

		public int starter_ui;

		public int[] menu_ui;
		public Rect[] menu_rect;
		public int menu_selection;

		public bool mouse_selected;
		public bool mouse_select_enabled;

		public const int MAIN_MENU_OPTIONS = 9;
		public const int TEMP_UPGRADE_STEP = 5;

		public bool rate_the_game_done;
		public int rate_the_game_time;

		// in play
		public float play_time;
		public float dead_acc;
		public float wave_timer;
		public int orb_drop_count;
		public int ui_score, ui_wave, ui_wave_popup, ui_time_bonus, ui_hit_bonus, ui_bonus_gems;
		public long saved_score;
		public int hit_count;
		public int score_bonus, hit_bonus, time_bonus;

		public bool wave7_hint;
		public bool used_warp;
		public int used_warp2;
		public int used_super;

		public int start_wave;

		public int story_state;
		public bool re_upgrade, next_chapter;

		// tutorial
		public bool tutorial_screen, tutorial_superfire, tutorial_force;
		public int tutorial_screen_type;
		public int double_tap_count;
		public int swipe_vert_frames, swipe_count;

		// upgrade screen
		public bool pause_shop;
		public int UPGRADE_OPTIONS;
		public int upgrade_select, upgrade_column;

		public int ui_player_shop, ui_bonus_up1, ui_bonus_up2, ui_bonus_up3, ui_subheader;

		public Rect[] upgrade_rect;

		public float US_LEFT_COLUMN = (1280 - 80 - 500);
		public float US_RIGHT_COLUMN = 40 + 500;

		public float US_BUTTON_SIZE = 500 - 40;

		public float US_ROW_TOP = 150;
		public float US_ROW_SPACING = 60;

		public float US_COLUMN_SPACING = (40 + 500) - (1280 - 80 - 500);

		public float MORE_MENU_OFFSET1 = 70;
		public float MORE_MENU_OFFSET2 = 70;

		public int temp_upgrade_value;

		// pause menu
		public int pause_state;
		public float pause_timer;

		public int pause_selection;

		public const int PAUSE_OPTIONS = 4;
		public const int CONFIRM_OPTIONS = 2;

		public int old_color;
		public bool old_hyper;

		public float brightness_overload;

		// levels
		public float bg_hue, bg_hue_hi, bg_saturation, bg_value;

		// stars
		public const int NUM_STARS = 64;
		public const float STAR_RANGE_Y = 250f;
		public float star_speed_min, star_speed_max;
		public Vector2[] star_pos;
		public float[] star_speed;

		public const int VIEWPORT_WIDTH = 1280;
		public const int VIEWPORT_HEIGHT = 720;

		public const float FRAMETIME_IDEAL = 1f / 60f;
		public const float FRAMETIME_MINIMUM = 1f / 20f;
		public const float FRAMETIME_RATIO_MAXIMUM = 20.0f;
		public float FRAMETIME_TOO_SLOW;
		public bool slow_frametime;

		// arena
		public const float TOP_BORDER = 45f;
		public const float SIDE_BORDER = 0f;
		public const float ARENA_WIDTH = 1280f;
		public const float ARENA_HEIGHT = 630f;
		public const float ARENA_LEFT = 0f;
		public const float ARENA_RIGHT = 1280f;
		public const float ARENA_TOP = 45f;
		public const float ARENA_BOTTOM = 675f;

		// angles
		public const float DEGREES_360 = 6.2831855f;
		public const float DEGREES_270 = 4.712389f;
		public const float DEGREES_180 = 3.1415927f;
		public const float DEGREES_135 = 2.3561945f;
		public const float DEGREES_120 = 2.0943952f;
		public const float DEGREES_90 = 1.5707964f;
		public const float DEGREES_60 = 1.0471976f;
		public const float DEGREES_45 = 0.7853982f;
		public const float DEGREES_30 = 0.5235988f;
		public const float DEGREES_15 = 0.2617994f;
		public const float DEGREES_1 = 0.017453292f;
		public const float DEGREES_0 = 0f;

		public const int SAVE_ID = 255;

		// colors
		public Color C_ui_backdrop0, C_ui_backdrop1, C_ui_backdrop2;
		public Color C_ui_outline1, C_ui_outline2;
		public Color C_ui_highlight1, C_ui_highlight2;
		public Color C_stars1, C_stars2;

		public Color C_ui_backdrop0_0, C_ui_backdrop1_0, C_ui_backdrop2_0;
		public Color C_ui_outline1_0, C_ui_outline2_0;
		public Color C_ui_highlight1_0, C_ui_highlight2_0;
		public Color C_stars1_0, C_stars2_0;

		public Color C_ui_backdrop0_1, C_ui_backdrop1_1, C_ui_backdrop2_1;
		public Color C_ui_outline1_1, C_ui_outline2_1;
		public Color C_ui_highlight1_1, C_ui_highlight2_1;
		public Color C_stars1_1, C_stars2_1;

		public Color C_ui_backdrop0_2, C_ui_backdrop1_2, C_ui_backdrop2_2;
		public Color C_ui_outline1_2, C_ui_outline2_2;
		public Color C_ui_highlight1_2, C_ui_highlight2_2;
		public Color C_stars1_2, C_stars2_2;

		public Color C_p0_0, C_p0_1, C_p0_2, C_p0_3, C_p0_4, C_p0_0s, C_p0_3s;
		public Color C_p1_0, C_p1_1, C_p1_2, C_p1_3, C_p1_4;
		public Color C_p2_0, C_p2_1, C_p2_2, C_p2_3, C_p2_4;

		public Color C_shield_color, C_shield_color2, C_shield_color3;
		public Color C_super_color0, C_super_color1, C_super_color2, C_super_color3;

		public Color C_enemy_yellow0, C_enemy_yellow1, C_enemy_yellow2, C_enemy_yellow3;
		public Color C_enemy_red0, C_enemy_red1, C_enemy_red2, C_enemy_red3;
		public Color C_enemy_blue0, C_enemy_blue1, C_enemy_blue2, C_enemy_blue3;

		public Color C_white, C_white2, C_gray, C_black;

		public float bg_gradient_mod;
		public float bg_fill_flash;
		public int bg_texture_index;

		public Random random;

		public int bloom_settings;

		// effects
		public float pulse, pulse_out;
		public float time_bomb;

		// stats
		public Stats[] stats;
		public Achievements achievements;
		public Unlocks unlocks;
		public long victory_points;
		public long victory_points_crystal;
		public long high_score_normal, high_score_dark;
		public long score_comp_normal, score_comp_dark;
		public long score_chapter;
		public long score_total;
		public bool upgrade_screen_unlocked, auto_upgrade;

		public int ach_slowdown_kills;
		public int ach_nohit_waves;
		public int ach_consecutive_waves;
		public bool ach_no_antishield;
		public int ach_no_antishield_count;

		public bool rainbow_shots;
		public float rainbow_shots_cycle;
		public bool rainbow_explode;
		public float rainbow_explode_cycle;
		public bool rainbow_super;
		public float rainbow_super_cycle;

		public bool done_spawning;
		public int wave_num;
		public bool cheat_inv;

		public bool dark_coming_soon;
		public bool paused;
		public int pause_player;
		public float menu_camera_offset;
		public bool half_speed;
		public bool option_sfx;
		public bool option_music;
		public bool option_vibration;
		public bool pause_hide;

		public float timer1, timer2;
		public bool running_slow;

		public bool trial_mode;
		public bool hyper_mode;
		public bool score_attack;
		public bool new_game_plus;
		public bool new_upgrades;

		public bool brighten;

		// controls
		public bool mouse_controls;
		public bool mouse_auto_fire;
		public int mouse_tilt;
		public Vector2 mouse_position;
		public RaycastHit raycast_hit;
		public string ray_coords;

		public Vector2 button_large;
		public Vector2 button_small;
		public Vector2 button_wave;
		public Vector2 button_mode;
		public Vector2 button_upgrade;

		public int sa_repeat;

		// difficulty
		public int difficulty;
		public float[] d_accelerator;
		public float[] d_accel_max;
		public float[] d_enemy_shots;
		public float[] d_damage;
		public float[] d_player_super;
		public int[] d_player_flash;
		public int[] d_player_health;
		public float[] d_orb_value;
		public string[] d_name;

		// in game ui
		public string[] death_tip, death_tip2;

		public bool [] alternating;
		public int sound_spawn;
		public int sound_mega_spawn;
		public int sound_hit;
		public int sound_shield;
		public int sound_deflect;
		public int sound_small_explode;
		public int sound_flip;
		public int sound_ammo;
		public int sound_super_full;
		public int sound_warp;

		public int[] start_waves;
		public string[] story_strings1;
		public string[] story_strings2;
		public string[] story_strings3;
		public string[] story_strings4;
		public string[] end_strings;

		public string[] story_hyper1;
		public string[] story_hyper2;
		public string[] story_hyper3;
		public string[] story_hyper4;

		public string[] end_hyper;
		public float[] w_enemy_hp;
		public float[] w_enemy_hp_hyper;

		public float achieve_timer;

		public int[] d_score_multiplier;
		public int[] d_hyper_multiplier;

		public int TURBO_BONUS = 250;

		public ItemType last_it;


		// touch controls: left, right, shoot, power
		public float VOFFSET_SIDE = 20;
		public float VOFFSET_DIAGONAL = 30;
		public float VOFFSET_BOTTOM = 42;

		public Rect [] buttons;
		public Vector2 [] buttons_center;
		public int [] buttons_active;
		public bool double_button_super, double_button_warp;
		public Rect pause_button;
		public Vector2 pause_center;
		public int pause_active;

		public Vector2 screen_size;

#if UNITY_ANDROID || UNITY_IOS || UNITY_IPHONE
		public bool touch_movement = true;
#else
		public bool touch_movement = false;
#endif
		public bool touch_relative = false;
		public bool tilt_movement = false;
		public bool touch_button = true;

	
		public TouchStruct touch = new TouchStruct();

		public ControlStruct control_options = new ControlStruct();

		public float TOUCH_RANGE = 768;
		public float TOUCH_OFFSET = 360;
		public float TILT_DEADZONE = 0.2f;
		public float TILT_RANGE = 0.6f;

		public float VDPAD_OFFSET = 300;
		public float VDPAD_SIZE_X = 768;
		public float VDPAD_SIZE_Y = 384;

		public float VBUTTON_OFFSET = 128;
		public float VBUTTON_SIZE_X = 768;
		public float VBUTTON_SIZE_Y = 512;

		public const float VBUTTON_NORMAL = 54;
		public const float VBUTTON_PAUSE = 36;
		public const float VBUTTON_BORDER = 54;
		public const float VBUTTON_DRAW = 0.9f;

		public bool use_gamepad;

		public KeyCode kc_gp_super, kc_gp_warp, kc_gp_pause, kc_gp_left, kc_gp_right;

		Vector2 mouse_first, mouse_second;

		public float ANALOG_INVERTER = 1;

		public bool stick_left, stick_right;
		public int stick_warp, stick_super, stick_pause;
		public float stick_move_axis;

		// mouse
		public const float SWIPE_DIST = 30;
		public const float TAP_MAX_DIST_SQ = 6400; // 40
		public const float DOUBLE_TAP_MAX_DIST_SQ = 22500; // 150
		public const float TAP_MAX_TIME = 0.5f;

		public int input_mouse_fire, input_mouse_super, input_mouse_warp;
		public int MAX_MOUSE_CONTROLS;
		public int mouse_control_type;

		// keyboard
		public KeyCode input_kb_fire, input_kb_fire_alt;
		public KeyCode input_kb_super, input_kb_super_alt;
		public KeyCode input_kb_warp, input_kb_warp_alt;
		public int MAX_KEYBOARD_CONTROLS;
		public int keyboard_control_type;

		// gamepad
		public KeyCode input_gp_fire, input_gp_fire_alt;
		public KeyCode input_gp_super, input_gp_super_alt;
		public KeyCode input_gp_warp, input_gp_warp_alt;
		public int MAX_GAMEPAD_CONTROLS;
		public int gamepad_control_type;

		public const int NUM_LEADERBOARDS = 7;

		// sa
		public int super_fire_count;
		public int warp_count;
		int up_frames, down_frames, left_frames, right_frames;
	}
}
