/*
 * Turns touches, on-screen buttons, sticks, mouse, keyboard and gamepad into per-frame input
 * queries for the game. ProcessVirtualButtons maps up to two touch points onto the overlay plane
 * and counts, per button region, how many consecutive frames a contact has been inside it. The
 * Pressed methods then treat a count of exactly 1 as a new press, while the Pressing methods
 * accept any count above 0. Preset numbers are turned into mouse, keyboard and gamepad bindings by
 * the Set methods, and the Name methods turn bindings back into labels. State such as touch,
 * buttons_active, warp_count and the direction frame counters is shared across calls, so the order
 * of calls within a frame matters.
 */
using UnityEngine;

namespace Ralvelia
{
	public partial class RGame
	{
			/// <summary>
			/// Values index buttons and buttons_active; each DOUBLE entry sits exactly two after
			/// its single button (WARP 2 and WARP_DOUBLE 4, SUPER 3 and SUPER_DOUBLE 5), which is
			/// why b+2 is used below.
			/// </summary>
			public enum ButtonList
			{
				LEFT,RIGHT,WARP,SUPER,WARP_DOUBLE,SUPER_DOUBLE,NUM_BUTTONS
			}

		public struct ControlStruct
			{
				public MoveInputType move_type;
				public int alignment;
				public int sensitivity;
				public bool warp_touch;
				public int button_layout;
				public int dpad_width;
				public ButtonLayoutType button_type;

				/// <summary>
				/// Resets to the default touch layout; the struct's fields start zeroed until this
				/// is called.
				/// </summary>
				public void Initialize()
				{
					move_type = MoveInputType.TOUCH;
					alignment = 0;
					sensitivity = 1;
					dpad_width = 1;
					warp_touch = true;
					button_layout = 0;
					button_type = ButtonLayoutType.S_R_BOTTOM;
				}
			}

			public struct TouchStruct
			{
				public Vector2 pos;
				public Vector2 pos_start;
				public Vector2 pos_prev;
				public Vector2 pos_prev_end;
				public Vector2 pos_two;
				public int frames;
				public int frames2;
				public float time_start;
				public float time_end;
				public float time_prev_end;
				public float tilt_x;
				public float tilt_y;
				public float tilt_z;
				public bool active;
				public bool swipe_horiz;
				public bool swipe_vert;
				public bool two_touches;
				public bool ended;
				public bool tapped;
				public bool double_tap;

				/// <summary>
				/// Clears every tracked field so stale positions or flags from a previous touch
				/// can't be read as new input.
				/// </summary>
				public void Initialize()
				{
					pos = Vector2.zero;
					pos_start = Vector2.zero;
					pos_prev = Vector2.zero;
					pos_prev_end = Vector2.zero;
					tilt_x= tilt_y = tilt_z = 0;
					frames = 0;
					frames2 = 0;
					time_start = 0;
					time_end = 0;
					time_prev_end = 0;
					active = false;
					swipe_horiz = swipe_vert = false;
					tapped = false;
					ended = false;
					double_tap = false;
					pos_two = Vector2.zero;
					two_touches = false;
				}
			}

		public void ProcessVirtualButtons()
		{
			// When paused or outside gameplay nothing is updated, so button counters keep their
			// last values.
			if(paused || game_state != GameState.GS_GAMEPLAY)
				return;

			//detect points of contact
			if(touch.active || touch.ended)
			{
				// Positions are raycast from the overlay camera onto game_manager.box, and y is
				// negated before the rectangle tests; a miss gives Vector2.zero.
				if(game_manager.box.Raycast(game_manager.overlay_camera.ScreenPointToRay(touch.pos),out raycast_hit, Mathf.Infinity))
				{
					mouse_first.x = raycast_hit.point.x;
					mouse_first.y = -raycast_hit.point.y;
				}
				else
				{
					mouse_first = Vector2.zero;
				}

				if(touch.two_touches && game_manager.box.Raycast(game_manager.overlay_camera.ScreenPointToRay(touch.pos_two),out raycast_hit, Mathf.Infinity))
				{
					mouse_second.x = raycast_hit.point.x;
					mouse_second.y = -raycast_hit.point.y;
				}
				else
				{
					mouse_second = Vector2.zero;
				}
			}
			else
			{
				mouse_first = Vector2.zero;
				mouse_second = Vector2.zero;
			}

			// With touch movement the left and right counters aren't updated here, and
			// PressingLeft and PressingRight ignore them.
			if(!touch_movement)
			{
				//detect left/right
				if(buttons[0].Contains(mouse_first) || buttons[0].Contains(mouse_second))
				{
					buttons_active[0]++;
				}
				else buttons_active[0] = 0;

				if(buttons[1].Contains(mouse_first) || buttons[1].Contains(mouse_second))
				{
					buttons_active[1]++;
				}
				else buttons_active[1] = 0;
			}

			int b = (int)ButtonList.WARP;

			// In touch_button mode the warp counter isn't updated here, because PressedWarp reads
			// touches directly instead.
			if(!touch_button)
			{
				//detect warp
				if(!double_button_warp)
				{
					if(buttons[b].Contains(mouse_first) || buttons[b].Contains(mouse_second))
					{
						buttons_active[b]+=1;
					}
					else buttons_active[b] = 0;
				}
				else
				{
					// Either the single warp rectangle or its double counts, and both feed the one
					// counter at WARP.
					if(buttons[b].Contains(mouse_first) || buttons[b].Contains(mouse_second)
					|| buttons[b+2].Contains(mouse_first) || buttons[b+2].Contains(mouse_second))
					{
						buttons_active[b]+=1;	
					}
					else buttons_active[b] = 0;
				}
			}

			b = (int)ButtonList.SUPER;

			if(!double_button_super)
			{
				//detect super
				if(buttons[b].Contains(mouse_first) || buttons[b].Contains(mouse_second))
				{
					buttons_active[b]+=1;
				}
				else buttons_active[b] = 0;
			}
			else
			{
				if(buttons[b].Contains(mouse_first) || buttons[b].Contains(mouse_second)
				|| buttons[b+2].Contains(mouse_first) || buttons[b+2].Contains(mouse_second))
				{
					buttons_active[b]+=1;	
				}
				else buttons_active[b] = 0;
			}

			//pause
			if(pause_button.Contains(mouse_first) || pause_button.Contains(mouse_second))
			{
				pause_active++;
				// Forcing warp_count to 2 or more keeps PressedWarp's touch mode, which fires only
				// at exactly 1, from treating the pause touch as a warp; the touch flags are
				// cleared so the same contact isn't read as movement, tap or enter.
				warp_count = Mathf.Max(2,warp_count+1);
				touch.active = false;
				touch.ended = false;
				touch.two_touches = false;
				touch.double_tap = false;
			}
			else pause_active = 0;
		}

		public void SetMouseControls(int type)
		{
			// Preset numbers other than 0 to 5 leave the bindings unchanged; a fire value of -1 is
			// labelled AUTO by MouseButtonName.
			switch(type)
			{
				case 0:
					input_mouse_fire = 0;
					input_mouse_super = 2;
					input_mouse_warp = 1;
					break;
				case 1:
					input_mouse_fire = 0;
					input_mouse_super = 1;
					input_mouse_warp = 2;
					break;
				case 2:
					input_mouse_fire = 1;
					input_mouse_super = 2;
					input_mouse_warp = 0;
					break;
				case 3:
					input_mouse_fire = 1;
					input_mouse_super = 0;
					input_mouse_warp = 2;
					break;
				case 4:
					input_mouse_fire = -1;
					input_mouse_super = 0;
					input_mouse_warp = 1;
					break;
				case 5:
					input_mouse_fire = -1;
					input_mouse_super = 1;
					input_mouse_warp = 0;
					break;
			}
		}

		public string MouseButtonName(int b)
		{
			switch(b)
			{
				case 0:
					return "LEFT MB";
				case 1:
					return "RIGHT MB";
				case 2:
					return "MIDDLE MB";
				case -1:
					return "AUTO";
				default:
					return "-ERR-";
			}
		}

		public void SetKeyboardControls(int type)
		{
			switch(type)
			{
				case 0:
					input_kb_fire = KeyCode.LeftControl;
					input_kb_fire_alt = KeyCode.RightControl;
					input_kb_super = KeyCode.LeftShift;
					input_kb_super_alt = KeyCode.RightShift;
					input_kb_warp = KeyCode.Space;
					input_kb_warp_alt = KeyCode.None;
					break;
				case 1:
					input_kb_fire = KeyCode.LeftShift;
					input_kb_fire_alt = KeyCode.RightShift;
					input_kb_super = KeyCode.LeftControl;
					input_kb_super_alt = KeyCode.RightControl;
					input_kb_warp = KeyCode.Space;
					input_kb_warp_alt = KeyCode.None;
					break;
				case 2:
					input_kb_fire = KeyCode.Space;
					input_kb_fire_alt = KeyCode.None;
					input_kb_super = KeyCode.LeftShift;
					input_kb_super_alt = KeyCode.LeftControl;
					input_kb_warp = KeyCode.DownArrow;
					input_kb_warp_alt = KeyCode.UpArrow;
					break;
				case 3:
					input_kb_fire = KeyCode.LeftShift;
					input_kb_fire_alt = KeyCode.LeftControl;
					input_kb_super = KeyCode.Space;
					input_kb_super_alt = KeyCode.None;
					input_kb_warp = KeyCode.DownArrow;
					input_kb_warp_alt = KeyCode.UpArrow;
					break;
			}
		}

		public string KeyboardButtonName(KeyCode k)
		{
			switch(k)
			{
				case KeyCode.Space:
					return "SPACE";
				case KeyCode.UpArrow:
					return "UP";
				case KeyCode.DownArrow:
					return "DOWN";
				case KeyCode.LeftShift:
					return "LSHIFT";
				case KeyCode.LeftControl:
					return "LCONTROL";
				case KeyCode.RightShift:
					return "RSHIFT";
				case KeyCode.RightControl:
					return "RCONTROL";
				case KeyCode.None:
					return "--";
				default:
					return "-ERR-";
			}
		}

		public void SetGamepadControls(int type)
		{
			switch(type)
			{
				case 0:
					input_gp_fire = KeyCode.JoystickButton0;
					input_gp_fire_alt = KeyCode.None;
					input_gp_super = KeyCode.JoystickButton2;
					input_gp_super_alt = KeyCode.JoystickButton1;
					input_gp_warp = KeyCode.JoystickButton4;
					input_gp_warp_alt = KeyCode.JoystickButton5;
					break;
				case 1:
					input_gp_fire = KeyCode.JoystickButton0;
					input_gp_fire_alt = KeyCode.None;
					input_gp_super = KeyCode.JoystickButton5;
					input_gp_super_alt = KeyCode.JoystickButton2;
					input_gp_warp = KeyCode.JoystickButton4;
					input_gp_warp_alt = KeyCode.JoystickButton3;
					break;
				case 2:
					input_gp_fire = KeyCode.JoystickButton0;
					input_gp_fire_alt = KeyCode.None;
					input_gp_super = KeyCode.JoystickButton4;
					input_gp_super_alt = KeyCode.JoystickButton2;
					input_gp_warp = KeyCode.JoystickButton5;
					input_gp_warp_alt = KeyCode.JoystickButton3;
					break;
				case 3:
					input_gp_fire = KeyCode.JoystickButton4;
					input_gp_fire_alt = KeyCode.None;
					input_gp_super = KeyCode.JoystickButton5;
					input_gp_super_alt = KeyCode.None;
					input_gp_warp = KeyCode.JoystickButton0;
					input_gp_warp_alt = KeyCode.JoystickButton2;
					break;
				case 4:
					input_gp_fire = KeyCode.JoystickButton5;
					input_gp_fire_alt = KeyCode.None;
					input_gp_super = KeyCode.JoystickButton4;
					input_gp_super_alt = KeyCode.None;
					input_gp_warp = KeyCode.JoystickButton0;
					input_gp_warp_alt = KeyCode.JoystickButton2;
					break;
			}
		}

		public string JoystickButtonName(KeyCode k)
		{
			if(k == KeyCode.None)
				return "--";

			// Counts from JoystickButton0, so JoystickButton5 gives "BUTTON 5".
			int n = (int)k - (int)KeyCode.JoystickButton0;

			return "BUTTON " + n.ToString();
		}

		public bool PressingFire()
		{
			return true;
		}

		public bool PressedFire()
		{
			// Mouse mode checks the mouse, otherwise the gamepad; the keyboard counts in both, and
			// only a press that began this frame counts.
			if(mouse_controls)
			{
				if(IMouseFireDown() || IKeyboardFireDown())
					return true;
			}
			else if(IGamepadFireDown() || IKeyboardFireDown())
				return true;
			
			return false;
		}

		public bool Touching()
		{
			// Also true on the frame a touch ends, not only while it is held.
			if(touch.active || touch.ended)
				return true;
			
			return false;
		}

		public bool PressedEnter(int back = -1, bool pause = false)
		{
			if(touch.tapped || touch.double_tap || stick_warp == 1)
				return true;

			// With back set, Escape writes back into pause_selection or menu_selection and
			// confirms it, so PressedEnter(3) on Escape sets menu_selection to 3 and returns true.
			if(back >= 0 && Moga_Input.GetKeyDown(KeyCode.Escape))
			{
				if(pause)
					pause_selection = back;
				else menu_selection = back;
				return true;
			}

			return false;
		}

		public float PressingDirection()
		{
			// A non-zero stick axis always wins; tilt comes next, then the on-screen buttons,
			// where holding exactly one gives -1 or 1 and holding both falls through to the stick
			// directions.
			if(stick_move_axis != 0)
				return stick_move_axis;

			if(!touch_movement)
			{
				if(tilt_movement)
				{
					return touch.tilt_y;
				}
				else
				{
					if(buttons_active[0]>0 && buttons_active[1]==0)
						return -1;
					if(buttons_active[1]>0 && buttons_active[0]==0)
						return 1;
					
					if(stick_left)
						return -1;
					if(stick_right)
						return 1;
				}
			}

			return 0;
		}
		
		public bool PressingLeft()
		{
			if(!touch_movement && buttons_active[0]>0)
				return true;
			return false;
		}
		
		public bool PressingRight()
		{
			if(!touch_movement && buttons_active[1]>0)
				return true;
			return false;
		}

		public bool PressedSuperFire()
		{
			// Fires only on the first frame the super button is held. Bumping warp_count means
			// that if this runs before PressedWarp in the same frame, that touch can't also start
			// a warp.
			if(buttons_active[3] == 1)
			{
				warp_count++;
				return true;
			}

			if(stick_super == 1)
				return true;
			
			return false;
		}
		
		public bool PressedWarp()
		{
			if(touch_button)
			{
				// Parsed as (tilt_movement && touch.active) || touch.two_touches; warp_count
				// counts frames this holds and fires only when it reaches 1, then resets to 0 once
				// the condition drops.
				if(tilt_movement && touch.active || touch.two_touches)
				{
					warp_count++;
					if(warp_count == 1)
						return true;
				}
				else
				{
					warp_count = 0;
				}
			}
			else if(buttons_active[2] == 1)
			{	return true;	
			}

			if(stick_warp == 1)
				return true;

			return false;
		}

		public bool PressedPause()
		{
			if(pause_active == 1)
			{
				return true;
			}

			if(stick_pause == 1)
				return true;

			return false;
		}

		public void ResetInput()
		{
			// Setting the counters to 1 means a direction already held won't register again until
			// it is released and pressed anew.
			up_frames = down_frames = left_frames = right_frames = 1;
		}

		public bool PressedDown()
		{
			// Axis beyond -0.5 counts as held; only the first held frame returns true, and any
			// held frame turns off mouse selection.
			if(Moga_Input.GetAxisRaw ("Vertical") < -0.5f)
			{
				down_frames++;
				mouse_select_enabled = false;
				if(down_frames == 1)
					return true;
			}
			else down_frames = 0;
			return false;
		}
		public bool PressedUp()
		{
			if(Moga_Input.GetAxisRaw ("Vertical") > 0.5f)
			{
				up_frames++;
				mouse_select_enabled = false;
				if(up_frames == 1)
					return true;
			}
			else up_frames = 0;
			return false;
		}
		public bool PressedLeft()
		{
			if(Moga_Input.GetAxisRaw ("Horizontal") < -0.5f)
			{
				left_frames++;
				mouse_select_enabled = false;
				if(left_frames == 1)
					return true;
			}
			else left_frames = 0;
			return false;
		}
		public bool PressedRight()
		{
			if(Moga_Input.GetAxisRaw ("Horizontal") > 0.5f)
			{
				right_frames++;
				mouse_select_enabled = false;
				if(right_frames == 1)
					return true;
			}
			else right_frames = 0;
			return false;
		}

		/// <summary>
		/// The I-prefixed methods read one device's raw state; the Down variants report only a
		/// press that began this frame.
		/// </summary>
		public bool IKeyboardSuperFire()
		{
			if(Moga_Input.GetKey (input_kb_super) || Moga_Input.GetKey(input_kb_super_alt))
				return true;
			return false;
		}

		public bool IGamepadSuperFire()
		{
			if(Moga_Input.GetKey (input_gp_super) || Moga_Input.GetKey(input_gp_super_alt))
				return true;
			return false;
		}

		public bool IMouseSuperFire()
		{
			if(Moga_Input.GetMouseButton(input_mouse_super))
				return true;
			return false;
		}

		public bool IKeyboardFire()
		{
			if(Moga_Input.GetKey ( input_kb_fire) || Moga_Input.GetKey(input_kb_fire_alt))
				return true;
			return false;
		}

		public bool IGamepadFire()
		{
			if(Moga_Input.GetKey (input_gp_fire) || Moga_Input.GetKey(input_gp_fire_alt))
				return true;
			return false;
		}
		
		public bool IMouseFire()
		{
			if(mouse_auto_fire || Moga_Input.GetMouseButton(input_mouse_fire))
				return true;
			return false;
		}

		public bool IKeyboardFireDown()
		{
			if(Moga_Input.GetKeyDown ( input_kb_fire) || Moga_Input.GetKeyDown(input_kb_fire_alt))
				return true;
			return false;
		}
		
		public bool IGamepadFireDown()
		{
			if(Moga_Input.GetKeyDown ( input_gp_fire) || Moga_Input.GetKeyDown(input_gp_fire_alt))
				return true;
			return false;
		}
		
		public bool IMouseFireDown()
		{
			if(Moga_Input.GetMouseButtonDown(input_mouse_fire))
				return true;
			return false;
		}

		public bool IKeyboardWarpDown()
		{
			if(Moga_Input.GetKeyDown(input_kb_warp) || Moga_Input.GetKeyDown(input_kb_warp_alt))
				return true;
			return false;
		}

		public bool IGamepadWarpDown()
		{
			if(Moga_Input.GetKeyDown(input_gp_warp) || Moga_Input.GetKeyDown(input_gp_warp_alt))
				return true;
			return false;
		}

		public bool IMouseWarpDown()
		{
			if(Moga_Input.GetMouseButtonDown(input_mouse_warp))
				return true;
			return false;
		}

		public void StartGameServices()
		{
			// IOS and AMAZON run the same setup with the same leaderboard names; GOOGLE and any
			// other platform start nothing here.
			switch(GameServices.platform)
			{
				case GamePlatform.IOS:
				GameServices.InitAchievements(null);
				GameServices.InitLeaderboards(ios_lb_names);
				GameServices.InitGameServices();
					break;
				case GamePlatform.GOOGLE:
					break;
				case GamePlatform.AMAZON:
				UnityManager.DebugOut("Starting Amazon services");
				GameServices.InitAchievements(null);
				GameServices.InitLeaderboards(ios_lb_names);
				GameServices.InitGameServices();
					break;
			}
		}

		public void ForcePreviousAchievements()
		{
			// Re-reports each of the first 19 stored achievements that are marked complete.
			for(int j=0;j<19;j++)
			{
				if(achievements.achieve_complete[j])
					GameServices.SetAchievementComplete(j);
			}
		}
	}
}
