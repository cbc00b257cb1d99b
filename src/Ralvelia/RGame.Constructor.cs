/*
 * Builds the starting state of the game object from the UnityManager it is given. It first fills
 * layout constants, per-difficulty and per-mode tables, story text, colour palettes and input
 * bindings. It then reads the manager's flags to pick the graphics range and overlay bounds. Next
 * it runs InitInput and InitializeGlobals. Last it creates the gameplay managers and the three UI
 * managers, each handed this instance. All of that happens only after every field above has its
 * value.
 */
using UnityEngine;


namespace Ralvelia 
{
public partial class RGame
{
        public RGame(UnityManager gm)
        {

                // These are placeholders: every branch of the switch on gm.ipowerful further down
                // assigns extra_max and extra_recommended again, so these values never survive
                // construction.
                extra_max = 2;
                extra_recommended = 1;
                
                // Defaults only; the device branch further down overwrites all four bounds, and
                // its final else repeats these same numbers.
                OVERLAY_LEFT = 310.0f;
                OVERLAY_TOP = 15.0f;
                OVERLAY_RIGHT = 1160.0f;
                OVERLAY_BOTTOM = 705.0f;

                pause_fade = 1.0f;

                overlay_victory_pulse = 5.0f;
                OVERLAY_BTN_FADE1 = 0.3f;
                OVERLAY_BTN_FADE2 = 0.4f;

                // The four tracer arrays share one length, NUM_TRACERS, so a single slot index
                // addresses position, fade, rotation and colour together.
                tracer_pos = new Vector2[ NUM_TRACERS ];
                tracer_fade = new float[ NUM_TRACERS ];
                tracer_rot = new float[ NUM_TRACERS ];
                tracer_color = new Color[ NUM_TRACERS ];
                tracer_show = true;

                debug_text1 = string.Empty;
                debug_text2 = string.Empty;
                debug_text3 = string.Empty;

                border_fade_out = true;

                X_QUADS_STEP = 64;

                // Only the outer X_STEPS arrays are allocated here; each inner vertex, UV, colour
                // and index array starts null and must be assigned before it is read.
                XnumQuads       = new int[ X_STEPS ];
                Xvertices       = new Vector3[ X_STEPS ][];
                XUVs            = new Vector2[ X_STEPS ][];
                Xcolors         = new Color[ X_STEPS ][];
                XtriIndices     = new int[ X_STEPS ][];

                char_infos = new CharacterInfo[ NUM_TEXT_CHARS ];
                char_res_w = 384;
                char_res_h = 384;
                char_height =100;
                char_base = 80;

                alternate_frame = true;
                mp_paused = true;

                // Like the other ui_ handles, menu_ui, scroller_ui and starter_ui below, this
                // starts at -1 rather than 0.
                ui_mp_track = -1;

                CONTROLS_MAX = 5;

                OPTIONS2_MAX = 2;

                // The three survival arrays are parallel by index; all three start locked, and
                // wave and score start at zero from default array initialisation.
                survival_locked = new bool[ 3 ] { true, true, true };                
                survival_wave   = new int[ 3 ];
                survival_score  = new long[ 3 ];

		// Each survival upgrade table holds ten entries, and the three tables line up index by
		// index.
		survival1_upgrades = new int[10] { 3, 1, 2, 3, 3, 2, 2, 0, 0, 1 };
		survival2_upgrades = new int[10] { 4, 2, 3, 4, 3, 4, 3, 1, 1, 2 };
		survival3_upgrades = new int[10] { 4, 3, 2, 4, 4, 1, 4, 2, 1, 1 };

		MS_PAGE_WIDTH = 1280.0f; 

		MS_OFFSET_Y = 90;
		MS_OFFSET_X = 360;
		MS_SMALL_Y_OFFSET = 5.0f;

		// The six offset pairs form a 3-by-2 grid: x cycles -1, 0, 1 and y is -1 for the first
		// three and 1 for the last three, so index 4 gives (0, 1).
		mode_offsets_x = new float[ 6 ] { -1.0f, 0.0f, 1.0f, -1.0f, 0.0f, 1.0f };
		mode_offsets_y = new float[ 6 ] { -1.0f, -1.0f, -1.0f, 1.0f, 1.0f, 1.0f };

		scroller_ui = -1;

		WAVE_STARTS = 1;
		WS_STEP_WIDTH = 260.0f;


		starter_ui = -1;

		// menu_ui and menu_rect are both 17 long and indexed alike; every rect starts as a
		// default, all-zero Rect.
		menu_ui = new int[ 17 ] { -1,
			-1, -1, -1, -1, -1, -1, -1, -1, -1, -1,
			-1, -1, -1, -1, -1, -1 };

		menu_rect = new Rect[ 17 ] { new Rect(),
			new Rect(), new Rect(), new Rect(), new Rect(), new Rect(), new Rect(), new Rect(), new Rect(), new Rect(), 
			new Rect(), new Rect(), new Rect(), new Rect(), new Rect(), new Rect(), new Rect() };

		rate_the_game_time = 1800;


                dead_acc = -1.0f;

                ui_score    = -1;
                ui_wave     = -1;
                ui_wave_popup = -1;
                ui_time_bonus = -1;
                ui_hit_bonus = -1;
                ui_bonus_gems = -1;


                // shop setup

                re_upgrade = true;
                tutorial_superfire = true;

                // Leaves room for exactly one option beyond MAX_UPGRADES.
                UPGRADE_OPTIONS = MAX_UPGRADES + 1;
                upgrade_select = -1;

                ui_player_shop = -1;

                ui_bonus_up1 = -1;
                ui_bonus_up2 = -1;
                ui_bonus_up3 = -1;

                ui_subheader = -1;

                // for 50 x upgrades:

		upgrade_rect = new Rect[ 50 ] {
			new Rect(), new Rect(), new Rect(), new Rect(), new Rect(), new Rect(), new Rect(), new Rect(), new Rect(), new Rect(), 
			new Rect(), new Rect(), new Rect(), new Rect(), new Rect(), new Rect(), new Rect(), new Rect(), new Rect(), new Rect(), 
			new Rect(), new Rect(), new Rect(), new Rect(), new Rect(), new Rect(), new Rect(), new Rect(), new Rect(), new Rect(), 
			new Rect(), new Rect(), new Rect(), new Rect(), new Rect(), new Rect(), new Rect(), new Rect(), new Rect(), new Rect(), 
			new Rect(), new Rect(), new Rect(), new Rect(), new Rect(), new Rect(), new Rect(), new Rect(), new Rect(), new Rect(), };

		// The two upgrade columns sit 500 units apart horizontally (390 and 890), with rows
		// beginning at 160 and stepping by 107.
		US_LEFT_COLUMN = 390.0f;
		US_RIGHT_COLUMN = 890.0f;
		US_BUTTON_SIZE = 42.0f;
		US_ROW_TOP = 160.0f;
		US_ROW_SPACING = 107.0f;
		US_COLUMN_SPACING = 45.0f;
                
		MORE_MENU_OFFSET1 = 250.0f;
		MORE_MENU_OFFSET2 = 450.0f;

		pause_selection = -1;

                // bg
                old_color = -1;

                bg_hue_hi = 0.16f;
                bg_saturation = 1.0f;
                bg_value = 1.0f;

                // Both star speeds are negative, and min is the more negative one, so any speed
                // between them lies in the range -1.0 to -0.5.
                star_speed_min = -1.0f;
                star_speed_max = -0.5f;

                // Star position and speed arrays share the length NUM_STARS and are indexed
                // together.
                star_pos = new Vector2[ NUM_STARS ];
                star_speed = new float[ NUM_STARS ];

                // This is one thirtieth of a second as a float, so a frame longer than this means
                // a rate below 30 frames per second.
                FRAMETIME_TOO_SLOW = 0.033333335f;
                
		// The working palette colours without a suffix start black; the sets suffixed _0, _1 and
		// _2 below hold three alternative palettes with the same member names.
		C_ui_backdrop0 = new Color( 0.0f,  0.0f,  0.0f );
		C_ui_backdrop1 = new Color( 0.0f,  0.0f,  0.0f );
		C_ui_backdrop2 = new Color( 0.0f,  0.0f,  0.0f );
		C_ui_outline1 = new Color( 0.0f, 0.0f, 0.0f );
		C_ui_outline2 = new Color( 0.0f, 0.0f, 0.0f );
		C_ui_highlight1  = new Color( 0.0f, 0.0f, 0.0f );
		C_ui_highlight2  = new Color( 0.0f, 0.0f, 0.0f );
	       	C_stars1 = new Color( 0.0f, 0.0f, 0.0f );
		C_stars2 = new Color( 0.0f, 0.0f, 0.0f );

		// Set 0 is given as three values passed through HSBColor.ConvertToColor, while sets 1 and
		// 2 are written directly as RGB Color literals.
		C_ui_backdrop0_0 = HSBColor.ConvertToColor( 0.0f,  1.0f,  0.1f ); 
		C_ui_backdrop1_0 = HSBColor.ConvertToColor( 0.02f, 1.0f, 0.3f );
		C_ui_backdrop2_0 = HSBColor.ConvertToColor( 0.04f, 1.0f, 0.5f ); 

		C_ui_outline1_0  = HSBColor.ConvertToColor( 0.06f, 0.9f, 0.7f );
		C_ui_outline2_0  = HSBColor.ConvertToColor( 0.08f, 0.8f,  0.8f );

		C_ui_highlight1_0 = HSBColor.ConvertToColor( 0.16f,  0.6f,  0.9f );
		C_ui_highlight2_0 = HSBColor.ConvertToColor( 0.16f,  0.5f,  1.0f );

		C_stars1_0 = HSBColor.ConvertToColor( 0.04f,  1.0f,  0.2f );
		C_stars2_0 = HSBColor.ConvertToColor( 0.08f,  0.9f,  0.7f );

		C_ui_backdrop0_1 = new Color( 0.0f,  0.0f,  0.2f ); 
		C_ui_backdrop1_1 = new Color( 0.0f,  0.07f, 0.4f );
		C_ui_backdrop2_1 = new Color( 0.02f, 0.14f, 0.6f ); 

	       	C_ui_outline1_1  = new Color( 0.05f, 0.45f,  0.8f );
		C_ui_outline2_1  = new Color( 0.1f, 0.75f,  0.9f );

		C_ui_highlight1_1  = new Color( 0.45f, 0.55f,  1.0f );
		C_ui_highlight2_1  = new Color( 0.75f, 0.85f,  1.0f );

		C_stars1_1 = new Color( 0.0f, 0.1f, 0.4f );
	       	C_stars2_1 = new Color( 0.2f, 0.45f, 0.85f );

		C_ui_backdrop0_2 = new Color( 0.05f, 0.0f,  0.15f );
		C_ui_backdrop1_2 = new Color( 0.15f, 0.02f, 0.35f );
		C_ui_backdrop2_2 = new Color( 0.25f, 0.05f, 0.55f ); 

		C_ui_outline1_2  = new Color( 0.25f, 0.15f,  0.85f );
		C_ui_outline2_2  = new Color( 0.55f, 0.35f,  0.95f );

		C_ui_highlight1_2  = new Color( 0.7f, 0.35f,  1.0f );
		C_ui_highlight2_2  = new Color( 0.9f, 0.55f,  1.0f );

		C_stars1_2 = new Color( 0.2f,  0.05f,  0.35f );
		C_stars2_2 = new Color( 0.45f, 0.2f,  0.85f );

		// playr0 colors (pink)

		C_p0_0 = new Color( 0.67f, 0.08f, 0.78f );
		// In every player ramp no channel decreases from one step to the next, so each of the
		// three ramps brightens from _0 toward _4.
		C_p0_1 = new Color( 0.78f, 0.2f,  0.98f );
		C_p0_2 = new Color( 0.86f, 0.47f, 0.98f );
		C_p0_3 = new Color( 0.92f, 0.78f, 1.0f );
		C_p0_4 = new Color( 0.96f, 0.86f, 1.0f );

		// Only player 0 has these _s variants, and only for steps 0 and 3.
		C_p0_0s = new Color( 0.55f, 0.24f, 0.78f );
		C_p0_3s = new Color( 0.82f, 0.75f, 1.0f );

		// playr1 colors (blue)

		C_p1_0 = new Color( 0.00f, 0.39f, 0.86f );
		C_p1_1 = new Color( 0.16f, 0.71f, 0.98f );
		C_p1_2 = new Color( 0.39f, 0.78f, 0.98f );
		C_p1_3 = new Color( 0.59f, 0.86f, 1.00f );
		C_p1_4 = new Color( 0.71f, 0.94f, 1.00f );

		// playr2 colors 

		C_p2_0 = new Color( 0.00f, 0.67f, 0.27f );
		C_p2_1 = new Color( 0.00f, 0.78f, 0.59f );
		C_p2_2 = new Color( 0.12f, 0.86f, 0.71f );
		C_p2_3 = new Color( 0.31f, 0.92f, 0.82f );
		C_p2_4 = new Color( 0.51f, 0.94f, 0.94f );

		// The shield colours come in three steps, and the super and enemy colours below in four
		// steps each, numbered from the darkest entry upward.
		C_shield_color = new Color( 0.59f, 0.31f, 0.00f );
		C_shield_color2 = new Color( 0.94f, 0.71f, 0.08f );
		C_shield_color3 = new Color( 0.98f, 0.94f, 0.59f );

		C_super_color0 = new Color( 0.08f, 0.30f, 0.00f );
		C_super_color1 = new Color( 0.25f, 0.50f, 0.05f );
		C_super_color2 = new Color( 0.50f, 0.75f, 0.10f );
		C_super_color3 = new Color( 0.70f, 0.90f, 0.20f );

		C_enemy_yellow0 = new Color( 0.67f, 0.31f, 0.00f );
		C_enemy_yellow1 = new Color( 0.76f, 0.45f, 0.02f );
		C_enemy_yellow2 = new Color( 0.88f, 0.80f, 0.16f );
		C_enemy_yellow3 = new Color( 1.00f, 0.92f, 0.31f );

		C_enemy_red0 = new Color( 0.69f, 0.02f, 0.01f );
		C_enemy_red1 = new Color( 0.76f, 0.10f, 0.08f );
		C_enemy_red2 = new Color( 0.88f, 0.31f, 0.31f );
		C_enemy_red3 = new Color( 1.00f, 0.75f, 0.75f );

		C_enemy_blue0 = new Color( 0.20f, 0.16f, 0.69f );
		C_enemy_blue1 = new Color( 0.39f, 0.24f, 0.78f );
		C_enemy_blue2 = new Color( 0.59f, 0.39f, 0.88f );
		C_enemy_blue3 = new Color( 0.78f, 0.60f, 1.00f );

		C_white = new Color( 0.95f, 0.95f, 0.95f );
		C_white2 = new Color( 1.00f, 1.00f, 1.00f );
		C_gray = new Color( 0.55f, 0.55f, 0.55f );
		C_black = new Color( 0.00f, 0.00f, 0.00f );

		// Sound effects, music and mouse controls all start enabled.
		option_sfx = true;
		option_music = true;

		mouse_controls = true;
		mouse_tilt = 2;

		ray_coords = string.Empty;

		button_large = Vector2.zero;
		button_small = Vector2.zero;
		button_wave = Vector2.zero;
		button_mode = Vector2.zero;
		button_upgrade = Vector2.zero;

		// Every d_ table holds three entries in the order of d_name, so index 2 is ACE: d_damage
		// 0.85, d_player_health 1, d_player_flash 120, d_orb_value 0.020. Adding a difficulty
		// means growing all of them together.
		d_accelerator		= new float[ 3 ] { 0.65f, 0.90f, 1.10f };
		d_accel_max		= new float[ 3 ] { 0.95f, 1.05f, 1.15f };
		d_enemy_shots 		= new float[ 3 ] { 0.75f, 0.90f, 1.00f };
		d_damage		= new float[ 3 ] { 1.45f, 1.08f, 0.85f };
		d_player_super		= new float[ 3 ] { 0.85f, 1.00f, 1.10f };
		d_player_flash		= new int[ 3 ] { 180, 150, 120 };
		d_player_health		= new int[ 3 ] { 3, 2, 1 };
		d_orb_value		= new float[ 3 ] { 0.025f, 0.022f, 0.020f };

		d_name			= new string[ 3 ] { "ROOKIE", "HOTSHOT", "ACE" };

		// death_tip and death_tip2 are one-element arrays paired by index.
		death_tip = new string[ 1 ] { "HEALTH UPGRADE" };
		death_tip2 = new string[ 1 ] { "TAKE MORE HITS BEFORE DYING" };


		{

			// The new and open hyper entries sit 100 above their normal counterparts (1 and 101,
			// 31 and 131), while the survival pair is 61 and 91.
			start_waves = new int[ 6 ] { 1, 101, 31, 131, 61, 91 };	// new normal, new hyper, open normal, open hyper, survival normal, survival hyper
			// story_strings1 to story_strings4 each hold six entries, and entry i of the four
			// arrays reads on as consecutive lines, as entry 0 shows. All four must keep the same
			// length and order.
			story_strings1 = new string[ 6 ] { 
				"WE GOT LUCKY, IN A WAY.",
				"THEIR INTENTIONS WERE CLEAR",
                                "THEY EXPECTED US TO RUN,",
				"IN WAR, THE BEST DEFENSE",
                                "BUT ONE EXPERIMENT, ONE SHIP",
                                "IT WASN'T AN OPTION"
			};

			story_strings2 = new string[ 6 ] {
				"WE SAW THEM COMING",
				"FROM THE MOMENT WE MET.",
				"READY TO HUNT US DOWN.",
				"IS AN OVERWHELMING OFFENSE.",
				"FULFILLED ITS DESTINY.",
				"TO LET THEM FLEE."
			};

                	story_strings3 = new string[ 6 ] {
				"BEFORE THEY MEANT US TO,",
                                "FIRST CONTACT WAS A MASSACRE,",
				"BUT IT'S NOT ENOUGH TO SURVIVE",
                                "MOST OF OUR ASSAULTS FAILED.",
                                "THE NAME OF HUMANITY'S SAVIOR:",
                                "THEY'D COME BACK EVENTUALLY,"
			};

                	story_strings4 = new string[ 6 ] {
				"AND WE PREPARED FOR THE WORST.",
				"BUT WE RECOVERED QUICKLY.",
                                "TO FIGHT ANOTHER DAY.",
                                "MOST OF OUR PEOPLE DIED.",
                                "THE CROSSFIGHTER PROJECT.",
                                "SO WE KILLED THEM ALL."

			};

			// end_strings holds five lines, one fewer than each story block array.
			end_strings = new string[ 5 ] {
                                "THEY TRIED TO SURRENDER.",
                                "THEY OFFERED TO TEACH US.",
                                "BUT WE'D ALREADY LEARNED",
                                "THE MOST IMPORTANT LESSON:",
                                "SHOW NO MERCY"
			};

                        // The hyper story arrays follow the same four-array, six-entry layout.
                        // Their lengths come from the initialisers, so an entry added to one must
                        // be added to all four. end_hyper again holds five lines.
                        story_hyper1 = new string[] { 
                                "IT WAS A PERFECT PLANET,",
                                "JUST ANOTHER ANNOYANCE,",
                                "THEY STOOD THEIR GROUND",
                                "THEY WERE DESPERATE AND DYING,",
                                "WE WERE NEARLY VICTORIOUS",
                                "IF WE COULD JUST ESCAPE"
                        };

                        story_hyper2 = new string[] {
                                "BETTER THAN OUR HOMEWORLD.",
                                "WE KNEW WHAT TO EXPECT.",
                                "AND PAID THE PRICE.",
                                "THEIR DEATH WAS INEVITABLE.",
                                "WHEN SOMETHING HAPPENED.",
                                "AND LEARN FROM OUR MISTAKES."
                        };

                        story_hyper3 = new string[] { 
                                "THERE WAS ONE MINOR PROBLEM:",
                                "THEY WOULD RUN LIKE THE REST.",
                                "THE MORE THEY FOUGHT BACK",
                                "WE COULDN'T UNDERSTAND",
                                "WHERE DID THAT SHIP COME FROM?",
                                "BUT THEY NEVER GAVE US THE CHANCE"
                        };

                        story_hyper4 = new string[] {
                                "IT WAS OCCUPIED.",
                                "THEY WOULD DIE LIKE THE REST.",
                                "THE MORE WE ENJOYED KILLING THEM.",
                                "WHY THEY KEPT FIGHTING.",
                                "AND HOW IS IT KILLING US?",
                                "TO SEEK OUR REVENGE."

                        };

                        end_hyper = new string[] {
                                "WE TRIED TO SURRENDER",
                                "BUT THEY WOULD NOT STOP.",
                                "THEY KILLED US QUICKLY",
                                "AND WITHOUT MERCY.",
                                "JUST THE WAY WE WOULD HAVE DONE."
                        };

			// Both wave HP tables have six entries, and each hyper value is higher than the normal
			// value at the same index; index 3, for example, gives 1.00 against 1.20.
			w_enemy_hp = new float[ 6 ] { 0.80f, 0.90f, 0.95f, 1.00f, 1.05f, 1.15f };
			w_enemy_hp_hyper = new float[ 6 ] { 1.05f, 1.10f, 1.15f, 1.20f, 1.25f, 1.35f };

			d_score_multiplier = new int[ 3 ] { 1, 2, 3 };	// rookie, hotshot, ace
			d_hyper_multiplier = new int[ 3 ] { 0, 3, 5 };	// hyper start count per difficulty

		}


		// All three button arrays take their length from the integer value of
		// ButtonList.NUM_BUTTONS, so they stay the same size and share indices.
		buttons = new Rect[ (int)ButtonList.NUM_BUTTONS ];
		buttons_center = new Vector2[ (int)ButtonList.NUM_BUTTONS ];
		buttons_active = new int[ (int)ButtonList.NUM_BUTTONS ];

		touch_button = true;
		TOUCH_RANGE = 1.0f;

		TILT_DEADZONE = 0.05f;
		TILT_RANGE	= 0.20f;

		VDPAD_SIZE_X	= 150.0f;
		VDPAD_SIZE_Y	= 150.0f;

		VBUTTON_SIZE_X	= 150.0f;
		VBUTTON_SIZE_Y	= 150.0f;



		// JoystickButton0 is bound both here as kc_gp_pause and below as input_gp_fire.
		// JoystickButton5 likewise appears as kc_gp_right and as input_gp_warp_alt.
		kc_gp_super	= KeyCode.JoystickButton15;
		kc_gp_warp	= KeyCode.JoystickButton14;
		kc_gp_pause	= KeyCode.JoystickButton0;
		kc_gp_left	= KeyCode.JoystickButton7;
		kc_gp_right	= KeyCode.JoystickButton5;

		mouse_first = Vector2.zero;
		mouse_second = Vector2.zero;


		// input - mouse
		ANALOG_INVERTER = 3000.0f;

		input_mouse_super = 2;
		input_mouse_warp = 1;

		MAX_MOUSE_CONTROLS = 6;

		// input - keyboard
		input_kb_fire = KeyCode.LeftControl;
		input_kb_fire_alt = KeyCode.RightControl;
		input_kb_super = KeyCode.LeftShift;
		input_kb_super_alt = KeyCode.RightShift;
		input_kb_warp = KeyCode.Space;
		input_kb_warp_alt = KeyCode.UpArrow;

		MAX_KEYBOARD_CONTROLS = 4;


		// input - gamepad

		input_gp_fire = KeyCode.JoystickButton0;
		input_gp_super = KeyCode.JoystickButton2;
		input_gp_warp = KeyCode.JoystickButton4;
		input_gp_warp_alt = KeyCode.JoystickButton5;

		MAX_GAMEPAD_CONTROLS = 5;




                // atlas info

                atlas_width = 1024;
                atlas_height = 1024;


                // The 79 atlas slots start as default AtlasCoord values inside a 1024 by 1024
                // atlas.
                atlas_coordinates = new AtlasCoord[ 79 ];



                {
                        // Stored first so that the device checks below can read flags through
                        // game_manager.
                        game_manager = gm;


                        // In every case extra_recommended equals extra_gfx, and this is the only
                        // place extra_min is set. Value 0 gives level 0 with range 0-1; value 1
                        // gives level 1 with range 0-2; value 2 gives level 2 with range 0-2. Any
                        // other value, negative ones included, gives level 2 with range 1-2.
                        switch( gm.ipowerful )
                        {
                                case 0:
                                        extra_gfx = 0;
                                        extra_recommended = 0;
                                        extra_max = 1;
                                        extra_min = 0;
                                        break;
                                case 1:
                                        extra_gfx = 1;
                                        extra_recommended = 1;
                                        extra_max = 2;
                                        extra_min = 0;
                                        break;
                                case 2:
                                        extra_gfx = 2;
                                        extra_recommended = 2;
                                        extra_max = 2;
                                        extra_min = 0;
                                        break;

                                default:
                                        extra_gfx = 2;
                                        extra_recommended = 2;
                                        extra_max = 2;
                                        extra_min = 1;
                                        break;
                        }
                        // Logged in every build, unlike the start message further down, which is
                        // logged only when Debug.isDebugBuild is true.
                        Debug.Log( "GFX range: " + extra_min + "-" + extra_max );

                        // The ipad flag is tested first, so it wins if UnityManager.iphone5 is
                        // also set. Top and bottom stay the same on every path; only the
                        // horizontal span changes: 920 wide for ipad, 1010 for iphone5 and 850
                        // otherwise.
                        if( game_manager.ipad )
                        {
                                OVERLAY_LEFT = 180.0f;
                                OVERLAY_TOP = 15f;
                                OVERLAY_RIGHT = 1100.0f;
                                OVERLAY_BOTTOM = 705.0f;                               

                        }
                        else if( UnityManager.iphone5 )
                        {
                                OVERLAY_LEFT = 240.0f;
                                OVERLAY_TOP = 15f;
                                OVERLAY_RIGHT = 1250.0f;
                                OVERLAY_BOTTOM = 705.0f;                               

                        }
                        else
                        {
                                OVERLAY_LEFT = 310.0f;
                                OVERLAY_TOP = 15.0f;
                                OVERLAY_RIGHT = 1160.0f;
                                OVERLAY_BOTTOM = 705.0f;
                        }

                        if( Debug.isDebugBuild ) Debug.Log( "Starting Super Crossfire" );


			// Runs only after the graphics range and overlay bounds are final, and before any
			// manager exists.
			InitInput();


                        // Called after InitInput and before the managers are created, so each
                        // manager is built after both have run.
                        InitializeGlobals();

                        // Each manager receives this partly built instance; they are created in
                        // the order listed, and a manager's constructor runs before any manager
                        // listed after it exists.
                        player_manager = new PlayerManager( this );
                        particle_manager = new ParticleManager( this );
                        enemy_manager = new EnemyManager( this );
                        projectile_manager = new ProjectileManager( this );
                        item_manager = new ItemManager( this );
                        spawn_manager = new SpawnManager( this );
                        row_manager = new RowManager( this );
                        camera = new GameCamera( this );
                        // Audio is not created here; the instance comes from the UnityManager's
                        // audio_layer_script.
                        audio = gm.audio_layer_script;
			
			brighten = true;


                        // Construction and initialisation are split into two loops, so all three
                        // UIManager instances are already in the array before Initialize runs on
                        // any of them.
                        ui_manager = new UIManager[ 3 ];
                        for( int i = 0; i < 3; i++ )
                        {
				ui_manager[ i ] = new UIManager( this ); 
                        }

                        for( int i = 0; i < 3; i++ )
                        {
                                // Each UI manager is initialised with its own index, 0, 1 or 2.
                                ui_manager[ i ].Initialize( i );
                        }
                }
        }



}

}
