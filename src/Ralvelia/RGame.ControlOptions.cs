/*
 * Turns the saved control settings (movement type, sensitivity, alignment, warp_touch, button
 * layout, d-pad width) into the runtime values the game reads: movement-mode flags, touch range
 * and offset, virtual d-pad sizes, tilt dead zone and range, the static Player.quick_in/quick_out
 * pair, and the chosen ButtonLayoutType. UpdateControlOptions does this translation and then calls
 * SetButtons, so the buttons are built from the layout it has just picked. GetSliderSize and
 * UpdateDynamicSlider turn TOUCH_RANGE, TOUCH_OFFSET and the overlay bounds into screen positions
 * for the two ends of the touch slider, stored in buttons_center[0] and [1]. For the SPECIAL
 * layout with warp_touch, UpdateDynamicSlider also places button 3 between those ends. Both slider
 * methods read TOUCH_RANGE and TOUCH_OFFSET, which only the TOUCH branch of UpdateControlOptions
 * assigns.
 */
using UnityEngine;

namespace Ralvelia
{
    public partial class RGame
    {
        /// <summary>
        /// Each movement type has its own branch, and every branch sets touch_button from
        /// warp_touch before picking button_type, because the layout tables are split on
        /// touch_button. Values a branch does not touch, such as TOUCH_RANGE in the BUTTONS and
        /// TILT branches, keep whatever they held before.
        /// </summary>
        public void UpdateControlOptions()
        {
            // These defaults apply if move_type matches no case: touch movement on, tilt off. In
            // that case no ranges or button_type are changed, but SetButtons still runs.
            this.tilt_movement = false;
            this.touch_movement = true;

            switch (this.control_options.move_type)
            {
                case MoveInputType.TOUCH:
                    {
                        this.tilt_movement = false;
                        this.touch_movement = true;
                        // Sensitivity 0 and 1 are tested explicitly, and any other value falls to
                        // the last branch. Higher sensitivity gives a smaller TOUCH_RANGE. On a
                        // phone that is 3.33, then 2.35, then 1.81. Tablets use larger ranges: 5,
                        // 3.75 and 3.
                        if (this.control_options.sensitivity == 0)
                        {
                            this.TOUCH_RANGE = ((!UnityManager.tablet) ? 3.33f : 5f);
                        }
                        else if (this.control_options.sensitivity == 1)
                        {
                            this.TOUCH_RANGE = ((!UnityManager.tablet) ? 2.35f : 3.75f);
                        }
                        else
                        {
                            this.TOUCH_RANGE = ((!UnityManager.tablet) ? 1.81f : 3f);
                        }
                        // Alignment 2 turns on relative touch with no offset. Alignment 0 keeps
                        // absolute touch centered. Alignment 1, or any value other than 0 and 2,
                        // uses absolute touch with an offset taken from the range.
                        if (this.control_options.alignment == 2)
                        {
                            this.TOUCH_OFFSET = 0f;
                            this.touch_relative = true;
                        }
                        else
                        {
                            this.touch_relative = false;
                            if (this.control_options.alignment == 0)
                            {
                                this.TOUCH_OFFSET = 0f;
                            }
                            else
                            {
                                // The offset grows as the range grows. With a phone at sensitivity
                                // 0, TOUCH_RANGE is 3.33, so the offset is 1 - 1/3.33 ≈ 0.70. On a
                                // tablet, 5 gives 1 - 0.2 = 0.8. UpdateDynamicSlider multiplies
                                // this fraction by the overlay width to shift the slider along x.
                                this.TOUCH_OFFSET = 1f - 1f / this.TOUCH_RANGE;
                            }
                        }
                        // touch_button just mirrors warp_touch here and in the other two branches.
                        // It then picks which of the two layout tables is used below.
                        if (this.control_options.warp_touch)
                        {
                            this.touch_button = true;
                        }
                        else
                        {
                            this.touch_button = false;
                        }
                        // button_layout picks one of three layouts per alignment. A value outside
                        // 0 to 2 matches no case, so button_type keeps its previous value. The
                        // layout tables are keyed on alignment 2, then 1, then everything else.
                        // Alignment 0 and any unexpected value share the last pair of tables.
                        if (this.control_options.alignment == 2)
                        {
                            if (this.touch_button)
                            {
                                switch (this.control_options.button_layout)
                                {
                                    case 0:
                                        // This is the only place SPECIAL is chosen: touch
                                        // movement, alignment 2, warp_touch on, button_layout 0.
                                        // UpdateDynamicSlider checks for this combination to place
                                        // button 3.
                                        this.control_options.button_type = ButtonLayoutType.SPECIAL;
                                        break;
                                    case 1:
                                        this.control_options.button_type = ButtonLayoutType.SD_CORNER;
                                        break;
                                    case 2:
                                        this.control_options.button_type = ButtonLayoutType.SD_SIDE;
                                        break;
                                }
                            }
                            else
                            {
                                switch (this.control_options.button_layout)
                                {
                                    case 0:
                                        this.control_options.button_type = ButtonLayoutType.WS_R_SIDE;
                                        break;
                                    case 1:
                                        this.control_options.button_type = ButtonLayoutType.WS_L_SIDE;
                                        break;
                                    case 2:
                                        this.control_options.button_type = ButtonLayoutType.WSD_CORNER_SIDES;
                                        break;
                                }
                            }
                        }
                        else if (this.control_options.alignment == 1)
                        {
                            if (this.touch_button)
                            {
                                switch (this.control_options.button_layout)
                                {
                                    case 0:
                                        this.control_options.button_type = ButtonLayoutType.S_L_BOTTOM;
                                        break;
                                    case 1:
                                        this.control_options.button_type = ButtonLayoutType.S_L_SIDE;
                                        break;
                                    case 2:
                                        this.control_options.button_type = ButtonLayoutType.S_L_CORNER;
                                        break;
                                }
                            }
                            else
                            {
                                switch (this.control_options.button_layout)
                                {
                                    case 0:
                                        this.control_options.button_type = ButtonLayoutType.WS_L_BOTTOM;
                                        break;
                                    case 1:
                                        this.control_options.button_type = ButtonLayoutType.WS_L_SIDE;
                                        break;
                                    case 2:
                                        this.control_options.button_type = ButtonLayoutType.WS_L_DIAGONAL;
                                        break;
                                }
                            }
                        }
                        else if (this.touch_button)
                        {
                            switch (this.control_options.button_layout)
                            {
                                case 0:
                                    this.control_options.button_type = ButtonLayoutType.S_R_BOTTOM;
                                    break;
                                case 1:
                                    this.control_options.button_type = ButtonLayoutType.S_R_SIDE;
                                    break;
                                case 2:
                                    this.control_options.button_type = ButtonLayoutType.S_R_CORNER;
                                    break;
                            }
                        }
                        else
                        {
                            switch (this.control_options.button_layout)
                            {
                                case 0:
                                    this.control_options.button_type = ButtonLayoutType.WS_R_BOTTOM;
                                    break;
                                case 1:
                                    this.control_options.button_type = ButtonLayoutType.WS_R_SIDE;
                                    break;
                                case 2:
                                    this.control_options.button_type = ButtonLayoutType.WS_R_DIAGONAL;
                                    break;
                            }
                        }
                        break;
                    }
                // Button movement turns off both touch and tilt movement. Only the d-pad size, its
                // offset and the Player.quick_in/quick_out pair depend on the options.
                case MoveInputType.BUTTONS:
                    {
                        this.tilt_movement = false;
                        this.touch_movement = false;
                        // With alignment 2 the d-pad is square: 150 on a phone, 120 on a tablet.
                        // VDPAD_OFFSET is not assigned on this path and keeps its last value.
                        if (this.control_options.alignment == 2)
                        {
                            this.VDPAD_SIZE_X = ((!UnityManager.tablet) ? 150f : 120f);
                            this.VDPAD_SIZE_Y = ((!UnityManager.tablet) ? 150f : 120f);
                        }
                        else
                        {
                            // For the other alignments the d-pad is twice as tall as it is wide:
                            // 100 by 200 on a phone, 80 by 150 on a tablet. dpad_width then picks
                            // the offset. On a phone that is 200, 225 or 250, and on a tablet 160,
                            // 180 or 200. Any value other than 0 or 1 uses the widest setting.
                            this.VDPAD_SIZE_X = ((!UnityManager.tablet) ? 100f : 80f);
                            this.VDPAD_SIZE_Y = ((!UnityManager.tablet) ? 200f : 150f);
                            if (this.control_options.dpad_width == 0)
                            {
                                this.VDPAD_OFFSET = ((!UnityManager.tablet) ? 200f : 160f);
                            }
                            else if (this.control_options.dpad_width == 1)
                            {
                                this.VDPAD_OFFSET = ((!UnityManager.tablet) ? 225f : 180f);
                            }
                            else
                            {
                                this.VDPAD_OFFSET = ((!UnityManager.tablet) ? 250f : 200f);
                            }
                        }
                        // Player.quick_in rises with sensitivity: 0.1, 0.15, then 0.2. Here and in
                        // the TILT branch, quick_out is always set to 1 minus quick_in, so the two
                        // add up to 1. At sensitivity 1 that is 0.15 and 0.85. These are static
                        // fields on Player, so the change applies wherever Player reads them.
                        if (this.control_options.sensitivity == 0)
                        {
                            Player.quick_in = 0.1f;
                            Player.quick_out = 1f - Player.quick_in;
                        }
                        else if (this.control_options.sensitivity == 1)
                        {
                            Player.quick_in = 0.15f;
                            Player.quick_out = 1f - Player.quick_in;
                        }
                        else
                        {
                            Player.quick_in = 0.2f;
                            Player.quick_out = 1f - Player.quick_in;
                        }
                        if (this.control_options.warp_touch)
                        {
                            this.touch_button = true;
                        }
                        else
                        {
                            this.touch_button = false;
                        }
                        // Alignment 2 has its own tables for button movement. Alignment 1 and the
                        // other alignments reuse the same tables as the TOUCH branch.
                        if (this.control_options.alignment == 2)
                        {
                            if (this.touch_button)
                            {
                                switch (this.control_options.button_layout)
                                {
                                    case 0:
                                        this.control_options.button_type = ButtonLayoutType.SD_SIDE;
                                        break;
                                    case 1:
                                        this.control_options.button_type = ButtonLayoutType.SD_BOTTOM;
                                        break;
                                    case 2:
                                        this.control_options.button_type = ButtonLayoutType.S_MIDDLE;
                                        break;
                                }
                            }
                            else
                            {
                                switch (this.control_options.button_layout)
                                {
                                    case 0:
                                        this.control_options.button_type = ButtonLayoutType.WSD_NORMAL;
                                        break;
                                    case 1:
                                        this.control_options.button_type = ButtonLayoutType.WSD_NORMAL_SWAP;
                                        break;
                                    case 2:
                                        this.control_options.button_type = ButtonLayoutType.WSD_BOTTOM_MIDDLE;
                                        break;
                                }
                            }
                        }
                        else if (this.control_options.alignment == 1)
                        {
                            if (this.touch_button)
                            {
                                switch (this.control_options.button_layout)
                                {
                                    case 0:
                                        this.control_options.button_type = ButtonLayoutType.S_L_BOTTOM;
                                        break;
                                    case 1:
                                        this.control_options.button_type = ButtonLayoutType.S_L_SIDE;
                                        break;
                                    case 2:
                                        this.control_options.button_type = ButtonLayoutType.S_L_CORNER;
                                        break;
                                }
                            }
                            else
                            {
                                switch (this.control_options.button_layout)
                                {
                                    case 0:
                                        this.control_options.button_type = ButtonLayoutType.WS_L_BOTTOM;
                                        break;
                                    case 1:
                                        this.control_options.button_type = ButtonLayoutType.WS_L_SIDE;
                                        break;
                                    case 2:
                                        this.control_options.button_type = ButtonLayoutType.WS_L_DIAGONAL;
                                        break;
                                }
                            }
                        }
                        else if (this.touch_button)
                        {
                            switch (this.control_options.button_layout)
                            {
                                case 0:
                                    this.control_options.button_type = ButtonLayoutType.S_R_BOTTOM;
                                    break;
                                case 1:
                                    this.control_options.button_type = ButtonLayoutType.S_R_SIDE;
                                    break;
                                case 2:
                                    this.control_options.button_type = ButtonLayoutType.S_R_CORNER;
                                    break;
                            }
                        }
                        else
                        {
                            switch (this.control_options.button_layout)
                            {
                                case 0:
                                    this.control_options.button_type = ButtonLayoutType.WS_R_BOTTOM;
                                    break;
                                case 1:
                                    this.control_options.button_type = ButtonLayoutType.WS_R_SIDE;
                                    break;
                                case 2:
                                    this.control_options.button_type = ButtonLayoutType.WS_R_DIAGONAL;
                                    break;
                            }
                        }
                        break;
                    }
                // Tilt movement ignores alignment entirely. It also leaves TOUCH_RANGE,
                // TOUCH_OFFSET and touch_relative as they were.
                case MoveInputType.TILT:
                    {
                        this.tilt_movement = true;
                        this.touch_movement = false;
                        // Higher sensitivity narrows both the dead zone and the full-deflection
                        // range. Tablets use smaller values than phones at each level. For
                        // example, sensitivity 1 gives a dead zone of 0.05 and a range of 0.25 on
                        // a phone, and 0.03 and 0.12 on a tablet. quick_in rises only slightly
                        // across the levels, from 0.18 to 0.2.
                        if (this.control_options.sensitivity == 0)
                        {
                            this.TILT_DEADZONE = ((!UnityManager.tablet) ? 0.06f : 0.04f);
                            this.TILT_RANGE = ((!UnityManager.tablet) ? 0.35f : 0.16f);
                            Player.quick_in = 0.18f;
                            Player.quick_out = 1f - Player.quick_in;
                        }
                        else if (this.control_options.sensitivity == 1)
                        {
                            this.TILT_DEADZONE = ((!UnityManager.tablet) ? 0.05f : 0.03f);
                            this.TILT_RANGE = ((!UnityManager.tablet) ? 0.25f : 0.12f);
                            Player.quick_in = 0.19f;
                            Player.quick_out = 1f - Player.quick_in;
                        }
                        else
                        {
                            this.TILT_DEADZONE = ((!UnityManager.tablet) ? 0.04f : 0.02f);
                            this.TILT_RANGE = ((!UnityManager.tablet) ? 0.15f : 0.08f);
                            Player.quick_in = 0.2f;
                            Player.quick_out = 1f - Player.quick_in;
                        }
                        if (this.control_options.warp_touch)
                        {
                            this.touch_button = true;
                        }
                        else
                        {
                            this.touch_button = false;
                        }
                        // With no alignment split, tilt has just one pair of tables. It reuses the
                        // touch-button layouts from button movement with alignment 2, and has its
                        // own non-touch layouts.
                        if (this.touch_button)
                        {
                            switch (this.control_options.button_layout)
                            {
                                case 0:
                                    this.control_options.button_type = ButtonLayoutType.SD_SIDE;
                                    break;
                                case 1:
                                    this.control_options.button_type = ButtonLayoutType.SD_BOTTOM;
                                    break;
                                case 2:
                                    this.control_options.button_type = ButtonLayoutType.S_MIDDLE;
                                    break;
                            }
                        }
                        else
                        {
                            switch (this.control_options.button_layout)
                            {
                                case 0:
                                    this.control_options.button_type = ButtonLayoutType.WSD_CORNER_BOTTOM;
                                    break;
                                case 1:
                                    this.control_options.button_type = ButtonLayoutType.WS_CORNERS;
                                    break;
                                case 2:
                                    this.control_options.button_type = ButtonLayoutType.WS_CORNERS_SWAP;
                                    break;
                            }
                        }
                        break;
                    }
            }
            // SetButtons is called last, so it sees the button_type, touch_button and size values
            // chosen above.
            this.SetButtons();
        }


        /// <summary>
        /// Returns the slider length in overlay units: the overlay width divided by 1.05 times
        /// TOUCH_RANGE, minus 54. For example, a width of 1000 with TOUCH_RANGE 2.35 gives 1000 /
        /// 2.4675 ≈ 405.3, and 405.3 - 54 ≈ 351.3. A larger range, which means lower sensitivity,
        /// gives a shorter slider.
        /// </summary>
        public float GetSliderSize()
        {
            return (this.OVERLAY_RIGHT - this.OVERLAY_LEFT) / (this.TOUCH_RANGE * 1.05f) - 54f;
        }


        public void UpdateDynamicSlider()
        {
            // Both slider ends share this y, 54 units in from OVERLAY_BOTTOM. Only x differs
            // between them.
            Vector2 button_pos = Vector2.up * (this.OVERLAY_BOTTOM - 54f);
            float half_size = this.GetSliderSize() / 2f;
            // TOUCH_OFFSET is a fraction of the overlay width. It is zero for alignments 0 and 2,
            // so the slider stays centered in those cases.
            float offset_x = (this.OVERLAY_RIGHT - this.OVERLAY_LEFT) * this.TOUCH_OFFSET;
            // The ends sit half the slider length either side of the screen center, and both are
            // shifted by offset_x. For example, a center x of 640, half_size 175.65 and offset 0
            // give 464.35 and 815.65. Index 0 holds the lower x and index 1 the higher x.
            button_pos.x = RGame.SCREEN_CENTER.x - half_size + offset_x;
            this.buttons_center[0] = button_pos;
            button_pos.x = RGame.SCREEN_CENTER.x + half_size + offset_x;
            this.buttons_center[1] = button_pos;
            // Both conditions are needed: UpdateControlOptions chooses SPECIAL only when
            // warp_touch is on, but warp_touch could change later without button_type being
            // recomputed.
            if (this.control_options.button_type == ButtonLayoutType.SPECIAL && this.control_options.warp_touch)
            {
                // double_button_super is cleared whenever this layout places button 3 here. Other
                // layouts leave it unchanged.
                this.double_button_super = false;
                // Button 3 goes at the slider's midpoint in x. Its y is moved from the slider line
                // by 0.7 times VOFFSET_SIDE.
                button_pos.x = RGame.SCREEN_CENTER.x + offset_x;
                button_pos.y -= this.VOFFSET_SIDE * 0.7f;
                // The rectangle is rebuilt from the new center, using the standard virtual button
                // size. buttons_center[3] stores the same point so the rectangle and its recorded
                // center stay in step.
                this.buttons[3] = RectButtonVirtual(button_pos, this.VBUTTON_SIZE_X, this.VBUTTON_SIZE_Y);
                this.buttons_center[3] = button_pos;
            }
        }
    }
}
