/*
 * Lays out the on-screen virtual controls and turns raw touch, tilt, mouse and gamepad state into
 * per-frame input fields on the game object. InitInput sets device-dependent button sizes and row
 * offsets and initializes the touch and control_options state. SetButtons reads those values and
 * places the pause button, the movement slider or d-pad and the super and warp buttons as Rects
 * around centres in overlay coordinates, so InitInput has to run first. UpdateTouch runs every
 * frame: it clears one-frame flags, reads tilt and up to two touches, sorts them into taps, double
 * taps and swipes, maps the touch or mouse onto the world by a raycast, calls
 * ProcessVirtualButtons, and then polls the gamepad axis and keys. ConfigureControllerButtons
 * picks joystick key codes by platform, and UpdateMouse stands in for touch when no finger is
 * down.
 */
using UnityEngine;

namespace Ralvelia{
public partial class RGame{

    public void SetButtons(){
        // Half-extent of the pause hit area, since RectButtonVirtual doubles it; for example, with
        // VBUTTON_PAUSE at 40 on a phone the half-extent is 90 and the Rect is 180 by 180, while
        // tablets pad by SWIPE_DIST instead of 50.
        float pause_corner_size = VBUTTON_PAUSE + ((UnityManager.tablet) ? SWIPE_DIST : 50.0f);
        // The pause centre sits VBUTTON_PAUSE in from the top and right overlay edges; y grows
        // from OVERLAY_TOP towards OVERLAY_BOTTOM, which is why later subtractions from the bottom
        // row move buttons up.
        pause_center		= Vector2.up 		* (OVERLAY_TOP + VBUTTON_PAUSE) + 		Vector2.right 	* (OVERLAY_RIGHT - VBUTTON_PAUSE);
        pause_button 		= RectButtonVirtual (pause_center, pause_corner_size, pause_corner_size);
        // Baseline row 54 units above the overlay bottom. The movement switch below only changes
        // x, so the button switch still starts from this y; cases that subtract VOFFSET_SIDE lift
        // a button one row above it.
        Vector2 	temp_button_vector = Vector2.up * (OVERLAY_BOTTOM - 54.0f);

        //Move Slider or Dpad Buttons_Active
        switch (control_options.move_type)
        {
            // In TOUCH mode the LEFT and RIGHT alignments only store the two slider end centres
            // and build no Rects in buttons[0] and buttons[1].
            case MoveInputType.TOUCH:
                //Slider input measures via touches on screen, not just finger tap but virtual dpad placed on screen via buttons drawn
                if (control_options.alignment == (int)Alignment.DOUBLE)
                {
                    //Two sliders on ends of screen, that slide
                    UpdateDynamicSlider();
                }
                else if (control_options.alignment == (int)Alignment.LEFT)
                {
                    // Left slider: end 0 sits at the left margin and end 1 one slider length to
                    // its right, e.g. OVERLAY_LEFT 0 and a slider size of 300 give x 54 and 354.
                    temp_button_vector.x = OVERLAY_LEFT 	+ 54.0f;
                    buttons_center [0] = temp_button_vector;
                    temp_button_vector.x += GetSliderSize();
                    buttons_center [1] = temp_button_vector;
                }
                else
                {
                    // Mirrored for the right side: end 1 stays at the outer edge and end 0 is
                    // placed inward, so index 0 is still the left end.
                    temp_button_vector.x = OVERLAY_RIGHT - 54.0f;
                    buttons_center [1] = temp_button_vector;
                    temp_button_vector.x -= GetSliderSize();
                    buttons_center [0] = temp_button_vector;
                }
                break;
            // Each d-pad button is a Rect of half-extents VDPAD_SIZE_X by VDPAD_SIZE_Y; index 0 is
            // the left arrow and index 1 the right arrow in every alignment.
            case MoveInputType.BUTTONS:
                //Two dpad buttons with specified alignment
                if (control_options.alignment == (int)Alignment.DOUBLE)
                {
                    //DPAD Left
                    temp_button_vector.x = OVERLAY_LEFT 	+ 54.0f;
                    // DOUBLE puts one arrow at each edge of the baseline row.
                    buttons [0]			= RectButtonVirtual (temp_button_vector, VDPAD_SIZE_X, VDPAD_SIZE_Y);
                    buttons_center [0] = temp_button_vector;

                    //DPAD Right
                    temp_button_vector.x = OVERLAY_RIGHT - 54.0f;
                    buttons [1]			= RectButtonVirtual (temp_button_vector, VDPAD_SIZE_X, VDPAD_SIZE_Y);
                    buttons_center [1]	= temp_button_vector;
                }
                else if (control_options.alignment == (int)Alignment.LEFT)
                {
                    //DPAD LEFT
                    temp_button_vector.x = OVERLAY_LEFT 	+ 54.0f;
                    buttons [0]			= RectButtonVirtual (temp_button_vector, VDPAD_SIZE_X, VDPAD_SIZE_Y);
                    buttons_center [0]	= temp_button_vector;

                    //DPAD RIGHT
                    temp_button_vector.x += VDPAD_OFFSET;
                    buttons [1]			= RectButtonVirtual (temp_button_vector, VDPAD_SIZE_X, VDPAD_SIZE_Y);
                    buttons_center [1] = temp_button_vector;
                }
                else
                {
                    //DPAD RIGHT
                    temp_button_vector.x = OVERLAY_RIGHT 		- 54.0f;
                    buttons [1]			= RectButtonVirtual (temp_button_vector, VDPAD_SIZE_X, VDPAD_SIZE_Y);
                    buttons_center [1] = temp_button_vector;

                    //DPAD LEFT
                    temp_button_vector.x -= VDPAD_OFFSET;
                    buttons [0]			= RectButtonVirtual (temp_button_vector, VDPAD_SIZE_X, VDPAD_SIZE_Y);
                    buttons_center [0] = temp_button_vector;
                }
                break;
        }

        // The second copy of a doubled button is stored at 2 plus its ButtonList index.
        int warp_index 		= (int)ButtonList.WARP;
        int super_index 	= (int)ButtonList.SUPER;
        // Both flags start false so that only the layouts below that set them mark the copies at 2
        // + index as in use.
        double_button_super = double_button_warp = false;
        switch (control_options.button_type){
            // Single-super layouts place only the super button; the warp slot is not assigned by
            // these cases.
            case ButtonLayoutType.S_R_CORNER:
                temp_button_vector.x = OVERLAY_RIGHT 	- 54.0f;
                buttons[super_index]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_X, VBUTTON_SIZE_Y);
                buttons_center[super_index] = temp_button_vector;
                break;
            case ButtonLayoutType.S_R_BOTTOM:
                // BOTTOM variants move the button inward along the baseline row by VOFFSET_BOTTOM.
                temp_button_vector.x = OVERLAY_RIGHT 	- 54.0f - VOFFSET_BOTTOM;
                buttons [super_index]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_X, VBUTTON_SIZE_Y);
                buttons_center [super_index]	= temp_button_vector;
                break;
            case ButtonLayoutType.S_R_SIDE:
                temp_button_vector.x = OVERLAY_RIGHT 	- 54.0f;
                // SIDE variants keep the edge x and lift the button one row by VOFFSET_SIDE.
                temp_button_vector.y -= VOFFSET_SIDE;
                buttons [super_index]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_X, VBUTTON_SIZE_Y);
                buttons_center [super_index]	= temp_button_vector;
                break;
            case ButtonLayoutType.S_L_CORNER:
                temp_button_vector.x = OVERLAY_LEFT 	+ 54.0f;
                buttons [super_index]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_X, VBUTTON_SIZE_Y);
                buttons_center [super_index]	= temp_button_vector;
                break;
            case ButtonLayoutType.S_L_BOTTOM:
                temp_button_vector.x = OVERLAY_LEFT 	+ 54.0f + VOFFSET_BOTTOM;
                buttons [super_index]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_X, VBUTTON_SIZE_Y);
                buttons_center [super_index]	= temp_button_vector;
                break;
            case ButtonLayoutType.S_L_SIDE:
                temp_button_vector.x = OVERLAY_LEFT 	+ 54.0f;
                temp_button_vector.y -= VOFFSET_SIDE;
                buttons [super_index]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_X, VBUTTON_SIZE_Y);
                buttons_center [super_index]	= temp_button_vector;
                break;
            case ButtonLayoutType.S_MIDDLE:
                // Horizontal midpoint of the overlay, e.g. OVERLAY_LEFT 0 and OVERLAY_RIGHT 1280
                // give x 640.
                temp_button_vector.x = OVERLAY_LEFT + (OVERLAY_RIGHT - OVERLAY_LEFT) * 0.5f;
                buttons [super_index]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_X, VBUTTON_SIZE_Y);
                buttons_center [super_index]	= temp_button_vector;
                break;
            // SD layouts place super on the right and a mirrored copy at the same height on the
            // left, stored at 2 + super_index.
            case ButtonLayoutType.SD_CORNER:
                double_button_super = true;
                temp_button_vector.x = OVERLAY_RIGHT 	- 54.0f;
                buttons [super_index]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_X, VBUTTON_SIZE_Y);
                buttons_center [super_index]	= temp_button_vector;
                temp_button_vector.x = OVERLAY_LEFT 	+ 54.0f;
                buttons [(2 + super_index)]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_X, VBUTTON_SIZE_Y);
                buttons_center [(2 + super_index)]	= temp_button_vector;
                break;
            case ButtonLayoutType.SD_BOTTOM:
                double_button_super = true;
                temp_button_vector.x = OVERLAY_RIGHT 	- 54.0f - VOFFSET_BOTTOM;
                buttons [super_index]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_X, VBUTTON_SIZE_Y);
                buttons_center [super_index]	= temp_button_vector;
                temp_button_vector.x = OVERLAY_LEFT 	+ 54.0f + VOFFSET_BOTTOM;
                buttons [(2 + super_index)]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_X, VBUTTON_SIZE_Y);
                buttons_center [(2 + super_index)]	= temp_button_vector;
                break;
            case ButtonLayoutType.SD_SIDE:
                double_button_super = true;
                // y is lifted before either copy is placed, so both super buttons share the upper
                // row.
                temp_button_vector.y -= VOFFSET_SIDE;
                temp_button_vector.x = OVERLAY_RIGHT - 54.0f;
                buttons [super_index]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_X, VBUTTON_SIZE_Y);
                buttons_center [super_index]	= temp_button_vector;
                temp_button_vector.x = OVERLAY_LEFT 	+ 54.0f;
                buttons [(2 + super_index)]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_X, VBUTTON_SIZE_Y);
                buttons_center [(2 + super_index)]	= temp_button_vector;
                break;
            // WS layouts place warp and super as one pair on one side.
            case ButtonLayoutType.WS_R_BOTTOM:
                temp_button_vector.x = OVERLAY_RIGHT 	- 54.0f;
                buttons [warp_index]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_X, VBUTTON_SIZE_Y);
                buttons_center [warp_index]	= temp_button_vector;
                // Super sits VOFFSET_BOTTOM inward from warp on the same row.
                temp_button_vector.x -= VOFFSET_BOTTOM;
                buttons [super_index]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_X, VBUTTON_SIZE_Y);
                buttons_center [super_index]	= temp_button_vector;
                break;
            case ButtonLayoutType.WS_R_DIAGONAL:
                // Diagonal: warp is inset by VOFFSET_DIAGONAL on the baseline and super goes back
                // to the edge one row up; on a phone that is 125 inward and 250 up.
                temp_button_vector.x = OVERLAY_RIGHT 	- 54.0f - VOFFSET_DIAGONAL;
                buttons [warp_index]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_X, VBUTTON_SIZE_Y);
                buttons_center [warp_index]	= temp_button_vector;
                temp_button_vector.x += VOFFSET_DIAGONAL;
                // The y change persists only within this case, since each call restarts from the
                // baseline set above.
                temp_button_vector.y -= VOFFSET_SIDE;
                buttons [super_index]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_X, VBUTTON_SIZE_Y);
                buttons_center [super_index]	= temp_button_vector;
                break;
            case ButtonLayoutType.WS_R_SIDE:
                temp_button_vector.x = OVERLAY_RIGHT 	- 54.0f;
                buttons [warp_index]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_X, VBUTTON_SIZE_Y);
                buttons_center [warp_index]	= temp_button_vector;
                temp_button_vector.y -= VOFFSET_SIDE;
                buttons [super_index]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_X, VBUTTON_SIZE_Y);
                buttons_center [super_index]	= temp_button_vector;
                break;
            case ButtonLayoutType.WS_L_BOTTOM:
                temp_button_vector.x = OVERLAY_LEFT 	+ 54.0f;
                buttons [warp_index]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_X, VBUTTON_SIZE_Y);
                buttons_center [warp_index]	= temp_button_vector;
                temp_button_vector.x += VOFFSET_BOTTOM;
                buttons [super_index]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_X, VBUTTON_SIZE_Y);
                buttons_center [super_index]	= temp_button_vector;
                break;
            case ButtonLayoutType.WS_L_DIAGONAL:
                // Left-hand mirror of the diagonal layout: warp inset to the right, super at the
                // left edge one row up.
                temp_button_vector.x = OVERLAY_LEFT 	+ 54.0f + VOFFSET_DIAGONAL;
                buttons [warp_index]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_X, VBUTTON_SIZE_Y);
                buttons_center [warp_index]	= temp_button_vector;
                temp_button_vector.x -= VOFFSET_DIAGONAL;
                temp_button_vector.y -= VOFFSET_SIDE;
                buttons [super_index]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_X, VBUTTON_SIZE_Y);
                buttons_center [super_index]	= temp_button_vector;
                break;
            case ButtonLayoutType.WS_L_SIDE:
                temp_button_vector.x = OVERLAY_LEFT 	+ 54.0f;
                buttons [warp_index]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_X, VBUTTON_SIZE_Y);
                buttons_center [warp_index]	= temp_button_vector;
                temp_button_vector.y -= VOFFSET_SIDE;
                buttons [super_index]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_X, VBUTTON_SIZE_Y);
                buttons_center [super_index]	= temp_button_vector;
                break;
            // Both buttons are lifted one row first, then warp goes to the right edge and super to
            // the left; the SWAP variant exchanges the sides.
            case ButtonLayoutType.WS_SIDES:
                temp_button_vector.y -= VOFFSET_SIDE;
                temp_button_vector.x = OVERLAY_RIGHT - 54.0f;
                buttons [warp_index]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_X, VBUTTON_SIZE_Y);
                buttons_center [warp_index]	= temp_button_vector;
                temp_button_vector.x = OVERLAY_LEFT + 54.0f;
                buttons [super_index]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_X, VBUTTON_SIZE_Y);
                buttons_center [super_index]	= temp_button_vector;
                break;
            case ButtonLayoutType.WS_SIDES_SWAP:
                temp_button_vector.y -= VOFFSET_SIDE;
                temp_button_vector.x = OVERLAY_RIGHT - 54.0f;
                buttons [super_index]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_X, VBUTTON_SIZE_Y);
                buttons_center [super_index]	= temp_button_vector;
                temp_button_vector.x = OVERLAY_LEFT + 54.0f;
                buttons [warp_index]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_X, VBUTTON_SIZE_Y);
                buttons_center [warp_index]	= temp_button_vector;
                break;
            // CORNERS keeps both on the baseline row, warp right and super left; the SWAP variant
            // exchanges them.
            case ButtonLayoutType.WS_CORNERS:
                temp_button_vector.x = OVERLAY_RIGHT - 54.0f;
                buttons [warp_index]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_X, VBUTTON_SIZE_Y);
                buttons_center [warp_index]	= temp_button_vector;
                temp_button_vector.x = OVERLAY_LEFT + 54.0f;
                buttons [super_index]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_X, VBUTTON_SIZE_Y);
                buttons_center [super_index]	= temp_button_vector;
                break;
            case ButtonLayoutType.WS_CORNERS_SWAP:
                temp_button_vector.x = OVERLAY_RIGHT - 54.0f;
                buttons [super_index]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_X, VBUTTON_SIZE_Y);
                buttons_center [super_index]	= temp_button_vector;
                temp_button_vector.x = OVERLAY_LEFT + 54.0f;
                buttons [warp_index]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_X, VBUTTON_SIZE_Y);
                buttons_center [warp_index]	= temp_button_vector;
                break;
            // Warp is doubled on the baseline inset by VOFFSET_BOTTOM from each edge, and super is
            // doubled one row up at the edges.
            case ButtonLayoutType.WSD_NORMAL:
                double_button_super	= double_button_warp = true;
                temp_button_vector.x = OVERLAY_RIGHT 	- 54.0f - VOFFSET_BOTTOM;
                buttons [warp_index]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_X, VBUTTON_SIZE_Y);
                buttons_center [warp_index]	= temp_button_vector;
                temp_button_vector.x = OVERLAY_LEFT 	+ 54.0f + VOFFSET_BOTTOM;
                buttons [(2 + warp_index)]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_X, VBUTTON_SIZE_Y);
                buttons_center [(2 + warp_index)]	= temp_button_vector;
                // y is lifted only after the bottom pair is placed, so the bottom pair stays on
                // the baseline.
                temp_button_vector.y -= VOFFSET_SIDE;
                temp_button_vector.x = OVERLAY_RIGHT - 54.0f;
                // The size arguments are passed as Y then X here; with the equal X and Y values
                // InitInput sets, the Rect is the same square either way.
                buttons [super_index]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_Y, VBUTTON_SIZE_X);
                buttons_center [super_index]	= temp_button_vector;
                temp_button_vector.x = OVERLAY_LEFT + 54.0f;
                buttons [(2 + super_index)]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_Y, VBUTTON_SIZE_X);
                buttons_center [(2 + super_index)]	= temp_button_vector;
                break;
            // Same placement as WSD_NORMAL with the roles exchanged: super pair inset on the
            // baseline, warp pair one row up at the edges.
            case ButtonLayoutType.WSD_NORMAL_SWAP:
                double_button_super	= double_button_warp = true;
                temp_button_vector.x = OVERLAY_RIGHT 	- 54.0f - VOFFSET_BOTTOM;
                buttons [super_index]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_X, VBUTTON_SIZE_Y);
                buttons_center [super_index]	= temp_button_vector;
                temp_button_vector.x = OVERLAY_LEFT 	+ 54.0f + VOFFSET_BOTTOM;
                buttons [(2 + super_index)]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_X, VBUTTON_SIZE_Y);
                buttons_center [(2 + super_index)]	= temp_button_vector;
                temp_button_vector.y -= VOFFSET_SIDE;
                temp_button_vector.x = OVERLAY_RIGHT - 54.0f;
                buttons [warp_index]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_Y, VBUTTON_SIZE_X);
                buttons_center [warp_index]	= temp_button_vector;
                temp_button_vector.x = OVERLAY_LEFT + 54.0f;
                buttons [(2 + warp_index)]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_Y, VBUTTON_SIZE_X);
                buttons_center [(2 + warp_index)]	= temp_button_vector;
                break;
            // All four buttons share the baseline row: the super pair is inset by VOFFSET_BOTTOM
            // and the warp pair sits at the corners.
            case ButtonLayoutType.WSD_CORNER_BOTTOM:
                double_button_super	= double_button_warp = true;
                temp_button_vector.x = OVERLAY_RIGHT 	- 54.0f - VOFFSET_BOTTOM;
                buttons [super_index]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_X, VBUTTON_SIZE_Y);
                buttons_center [super_index]	= temp_button_vector;
                temp_button_vector.x = OVERLAY_LEFT 	+ 54.0f + VOFFSET_BOTTOM;
                buttons [(2 + super_index)]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_X, VBUTTON_SIZE_Y);
                buttons_center [(2 + super_index)]	= temp_button_vector;
                temp_button_vector.x = OVERLAY_RIGHT    - 54.0f;
                buttons [warp_index]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_Y, VBUTTON_SIZE_X);
                buttons_center [warp_index]	= temp_button_vector;
                temp_button_vector.x = OVERLAY_LEFT + 54.0f;
                buttons [(2 + warp_index)]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_Y, VBUTTON_SIZE_X);
                buttons_center [(2 + warp_index)]	= temp_button_vector;
                break;
            // The warp pair takes the baseline corners and the super pair sits one row above them.
            case ButtonLayoutType.WSD_CORNER_SIDES:
                double_button_super	= double_button_warp = true;
                temp_button_vector.x = OVERLAY_RIGHT - 54.0f;
                buttons [warp_index]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_Y, VBUTTON_SIZE_X);
                buttons_center [warp_index]	= temp_button_vector;
                temp_button_vector.x = OVERLAY_LEFT + 54.0f;
                buttons [(2 + warp_index)]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_Y, VBUTTON_SIZE_X);
                buttons_center [(2 + warp_index)]	= temp_button_vector;
                temp_button_vector.y -= VOFFSET_SIDE;
                temp_button_vector.x = OVERLAY_RIGHT - 54.0f;
                buttons [super_index]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_X, VBUTTON_SIZE_Y);
                buttons_center [super_index]	= temp_button_vector;
                temp_button_vector.x = OVERLAY_LEFT + 54.0f;
                buttons [(2 + super_index)]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_X, VBUTTON_SIZE_Y);
                buttons_center [(2 + super_index)]	= temp_button_vector;
                break;
            // One super button in the middle of the baseline and a warp pair inset from each edge;
            // only the warp flag is set.
            case ButtonLayoutType.WSD_BOTTOM_MIDDLE:
                double_button_super	= false;
                double_button_warp	= true;
                temp_button_vector.x = OVERLAY_LEFT + (OVERLAY_RIGHT - OVERLAY_LEFT) * 0.5f;
                buttons [super_index]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_X, VBUTTON_SIZE_Y);
                buttons_center [super_index]	= temp_button_vector;
                temp_button_vector.x = OVERLAY_RIGHT 	- 54.0f - VOFFSET_BOTTOM;
                buttons [warp_index]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_Y, VBUTTON_SIZE_X);
                buttons_center [warp_index]	= temp_button_vector;
                temp_button_vector.x = OVERLAY_LEFT 	+ 54.0f + VOFFSET_BOTTOM;
                buttons [(2 + warp_index)]	= RectButtonVirtual (temp_button_vector, VBUTTON_SIZE_Y, VBUTTON_SIZE_X);
                buttons_center [(2 + warp_index)]	= temp_button_vector;
                break;
            // Unlisted layout values leave every button slot as it was.
            default:
                break;
        }
        // Every virtual button and the pause button start inactive after a relayout.
        for (int i = 0; i < (int)ButtonList.NUM_BUTTONS; ++i)
            buttons_active [i]	= 0;
        pause_active = 0;
    }

    /// <summary>
    /// width and height are half-extents: the Rect spans center ± width by center ± height, e.g.
    /// center (100, 200) with 80 and 80 gives Rect(20, 120, 160, 160).
    /// </summary>
    public Rect RectButtonVirtual(Vector2 center, float width, float height)
    {
        return new Rect( center.x - (width), center.y - (height), width * 2.0f, height * 2.0f);
    }
    public void InitInput()
    {
        // Tablets get smaller offsets and buttons than phones; SetButtons reads all five values,
        // so it must run after this.
        VOFFSET_SIDE 		= (!UnityManager.tablet) ? 250.0f	: 200.0f;
        VOFFSET_DIAGONAL 	= (!UnityManager.tablet) ? 125.0f  	: 100.0f;
        VOFFSET_BOTTOM 		= (!UnityManager.tablet) ? 250.0f 	: 200.0f;
        VBUTTON_SIZE_X = (!UnityManager.tablet) ? 100.0f : 80.0f;
        VBUTTON_SIZE_Y = (!UnityManager.tablet) ? 100.0f : 80.0f;

        // Screen size is captured once here and is not refreshed by the per-frame code in this
        // class.
        screen_size = new Vector2(Screen.width, Screen.height);

        touch.Initialize();
        control_options.Initialize();
        // Set after control_options.Initialize so this device-based value replaces whatever
        // Initialize left there.
        control_options.button_layout = (UnityManager.tablet) ? 1 : 0;
    }

    /// <summary>
    /// Per-frame input update; returns at once while a popup is drawn, leaving every touch and
    /// gamepad field as it was.
    /// </summary>
    public void UpdateTouch(){
        // Check if we are currently touching the Director Menu popup, disregard input if true
        if (PopupManager.DRAWING_POPUP)	return;

        // tapped, double_tap and ended are one-frame signals: cleared here and raised again only
        // on the frame that earns them.
        touch.tapped = false;
        touch.double_tap = false;
        touch.ended = false;

        // Landscape left and right set the camera flip; any other orientation leaves it unchanged.
        if (tilt_movement){
            if (Moga_Input.deviceOrientation == DeviceOrientation.LandscapeLeft)
                camera.flipped = false;
            else if (Moga_Input.deviceOrientation == DeviceOrientation.LandscapeRight)
                camera.flipped = true;
            // Tilt is dead-zoned then scaled to -1..1, e.g. with a dead zone of 0.1 and range of
            // 0.3, an x of 0.25 gives 0.15 / 0.3 = 0.5 and an x of 0.5 clamps to 1.
            float raw_input = Moga_Input.acceleration.x;
            if (raw_input > 0)
            {
                raw_input = Mathf.Max(0, raw_input - TILT_DEADZONE);
                touch.tilt_y = Mathf.Min(1.0f, raw_input * (1.0f/TILT_RANGE));
            }
            else
            {
                raw_input = Mathf.Min(0, raw_input + TILT_DEADZONE);
                touch.tilt_y = Mathf.Max(-1.0f, raw_input * (1.0f/TILT_RANGE));
            }
        }

        // Only the first touch drives position, swipe and tap state; a second touch is just
        // recorded in pos_two.
        if ( Moga_Input.touchCount > 0 )
        {
            Touch current = Moga_Input.GetTouch(0);
            // Counts frames the touch has been held; reset to 0 once no touch is present.
            touch.frames++;

            // If we are just pressing, set end to false;
            touch.ended = false;
            // If our finger has been touching the screen, update the prev pos
            if (touch.active)
                touch.pos_prev = touch.pos;
            else{
                // We have begun touching, log the inputs
                touch.time_start 	= Time.time;
                // Start time and position anchor the swipe test below and the tap test at the end
                // of the touch.
                touch.pos_start 	= current.position;
                touch.pos_prev 		= current.position;
                touch.active		= true;
            }

            // On the first frame of a touch pos_prev equals pos, so the per-frame delta starts at
            // zero.
            touch.pos 	= current.position;

            // A swipe is decided once per touch: when either axis moves past SWIPE_DIST, the
            // larger axis wins, e.g. a move of (60, -20) with SWIPE_DIST 50 is horizontal; both
            // flags stay set until the touch ends.
            if (!touch.swipe_horiz && !touch.swipe_vert){
                if (Mathf.Abs(touch.pos.x - touch.pos_start.x) > SWIPE_DIST
                    || Mathf.Abs(touch.pos.y - touch.pos_start.y) > SWIPE_DIST
                ){
                    if (Mathf.Abs(touch.pos.x - touch.pos_start.x) > Mathf.Abs(touch.pos.y - touch.pos_start.y))
                        touch.swipe_horiz = true;		// Swiped horizontally
                    else
                        touch.swipe_vert = true;		// Swiped vertically
                }
            }

            // frames2 counts consecutive frames with a second finger down.
            if (Moga_Input.touchCount > 1){
                touch.frames2++;
                touch.two_touches 	= true;
                touch.pos_two		= Moga_Input.GetTouch(1).position;
            }
            else{
                touch.frames2	 	= 0;
                touch.two_touches 	= false;
                touch.pos_two		= Vector2.zero;
            }

            // If our finger has left the screen, log the end of the touch
            if (current.phase == TouchPhase.Ended || current.phase == TouchPhase.Canceled){

                // A finger lifting or a cancelled touch ends this touch this frame.
                touch.ended 	= true;
                touch.active 	= false;

                // With fewer than three touches, two_touches is cleared on the end frame even when
                // a second touch was read just above.
                if (Moga_Input.touchCount < 3){
                    touch.two_touches = false;
                }
            }

            // Any touch leaves gamepad mode; the system sleep timeout is restored only on that
            // switch.
            if (use_gamepad)
                Screen.sleepTimeout = SleepTimeout.SystemSetting;
            use_gamepad = false;
        }
        // No Touch, but still active
        else{

            // A touch that vanished from the count without an end phase still counts as ended
            // once; after that ended stays false.
            if (touch.active)
                touch.ended = true;
            else
                touch.ended = false;

            touch.active 	= false;
            touch.frames 	= 0;
        }

        // End-of-touch handling: swipe flags reset for the next touch, and the end time shifts
        // into time_prev_end so consecutive taps can be compared.
        if (touch.ended){
            touch.active = false;
            touch.swipe_horiz = false;
            touch.swipe_vert = false;
            touch.time_prev_end = touch.time_end;
            touch.time_end = Time.time;
            Vector2 temp = touch.pos - touch.pos_start;
            // A tap moved less than the square root of TAP_MAX_DIST_SQ and lasted under half a
            // second.
            if (temp.sqrMagnitude < TAP_MAX_DIST_SQ
                && touch.time_end - touch.time_start < 0.5f
            ){
                // A tap is a double tap when the previous touch ended under half a second earlier
                // and near the same point, e.g. ends at 1.0 s and 1.3 s; it then sets only
                // double_tap, not tapped.
                if (   touch.time_end - touch.time_prev_end < 0.5f
                    && (touch.pos - touch.pos_prev_end).sqrMagnitude < DOUBLE_TAP_MAX_DIST_SQ
                ){
                    touch.double_tap = true;
                }
                else
                    touch.tapped = true;
            }
            // Stored after the double-tap test so that test compares against the previous touch's
            // end point.
            touch.pos_prev_end = touch.pos;
        }
        // While idle, pos is zeroed unless touch_movement is on, in which case the last position
        // is kept.
        if (!touch.ended && !touch.active && !touch_movement)
            touch.pos = Vector2.zero;

        // The touch point is projected onto game_manager.box; y is negated, and on a miss
        // mouse_position keeps its last value.
        if (touch.active || touch.ended){
            if (game_manager.box.Raycast(Camera.main.ScreenPointToRay(touch.pos), out raycast_hit, Mathf.Infinity)){
                mouse_position.x = raycast_hit.point.x;
                mouse_position.y = -raycast_hit.point.y;
            }
        }
        else{
            // With no touch this frame the mouse stands in, and UpdateMouse may raise ended and
            // tapped itself.
            UpdateMouse();
        }
        // Runs after the touch state and mouse_position are settled for this frame.
        ProcessVirtualButtons();

        // Digital left and right keys override the analog axis with full deflection.
        stick_move_axis = Mathf.Clamp(Moga_Input.GetAxisRaw("Horizontal"), -1.0f, 1.0f);

        if ( Moga_Input.GetKey(kc_gp_left)){
            stick_move_axis = -1.0f;
        }
        else if ( Moga_Input.GetKey(kc_gp_right)){
            stick_move_axis = 1.0f;
        }
        // Deflection past 0.5 counts as gamepad use and keeps the screen from sleeping.
        if (Mathf.Abs(stick_move_axis) > 0.5f){
            if (!use_gamepad)
                Screen.sleepTimeout = SleepTimeout.NeverSleep;
            use_gamepad = true;
        }

        // stick_super counts consecutive frames held and drops to 0 on release, so a value of 1
        // marks the press frame; warp and pause below follow the same rule.
        if ( Moga_Input.GetKey(kc_gp_super)){
            ++stick_super;
            if (!use_gamepad)
                Screen.sleepTimeout = SleepTimeout.NeverSleep;
            use_gamepad = true;
        }
        else stick_super = 0;

        if ( Moga_Input.GetKey(kc_gp_warp)){
            ++stick_warp;
            if (!use_gamepad)
                Screen.sleepTimeout = SleepTimeout.NeverSleep;
            if (!use_gamepad)
                Screen.sleepTimeout = SleepTimeout.NeverSleep;
            use_gamepad = true;
        }
        else stick_warp = 0;

        // pause
        if ( Moga_Input.GetKey(kc_gp_pause)){
            ++stick_pause;
            if (!use_gamepad)
                Screen.sleepTimeout = SleepTimeout.NeverSleep;
            use_gamepad = true;
        }
        else stick_pause = 0;

    }

    /// <summary>
    /// Super and warp use the same joystick buttons on every platform; only pause differs, 7 in the
    /// editor and Windows player and 10 elsewhere.
    /// </summary>
    public void ConfigureControllerButtons(){
        if (Application.isEditor || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            kc_gp_super 	= KeyCode.JoystickButton2;
            kc_gp_warp 		= KeyCode.JoystickButton0;
            kc_gp_pause 	= KeyCode.JoystickButton7;
        }
        else{
            kc_gp_super 	= KeyCode.JoystickButton2;
            kc_gp_warp 		= KeyCode.JoystickButton0;
            kc_gp_pause 	= KeyCode.JoystickButton10;
        }
    }
    /// <summary>
    /// Mouse fallback for when no touch is active.
    /// </summary>
    public void UpdateMouse()
	{
        // Get mouse position from the UI and update engine data
        if (game_manager.box.Raycast(Camera.main.ScreenPointToRay(Moga_Input.mousePosition), out raycast_hit, Mathf.Infinity)){
            mouse_position.x	= raycast_hit.point.x;
            mouse_position.y	= -raycast_hit.point.y;
        }

        // Then get mouse buttons
        if (Moga_Input.GetMouseButtonUp(0)){
            // Releasing the left button counts as a completed tap, raised only on the frame the
            // button comes up.
            touch.ended 	= true;
            touch.tapped 	= true;
        }
        else {
            touch.ended 	= false;
            touch.tapped 	= false;
        }
	}
}
}
