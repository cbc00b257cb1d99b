/*
 * Moves and aims the scene's "Main Camera" in response to a 2D position. Init must run first: it
 * finds the camera and derives the field of view and horizontal slide from the aspect ratio. Each
 * frame, UpdateCamera (in play) or UpdateCameraMenu (in menus) computes a raw position and focus
 * from the point's offset from (640, 360). It blends them into the _final fields with exponential
 * smoothing, then sets the camera's position, rotation and fov. camera_menu_game links the two
 * modes: the menu update resets it to 0, and the play update ramps it back to 1 over one second,
 * easing the smoothing weights between them.
 */
using UnityEngine;

public class CameraBloom {
	/// <summary>
	/// The 16:9 ratio; narrower aspect ratios widen the fov and increase the slide.
	/// </summary>
	public const float DEFAULT_RATIO 					= 1.777777778f;
	public const float DEFAULT_ORTHO_SIZE 				= 340.0f;

	public Camera overlay;
	public Vector3 overlay_pos;
	public Quaternion overlay_rot;

	private const float CAM_CENTER_X 					= 640.0f;
	private const float CAM_CENTER_Y 					= 360.0f;
	private const float CAM_CENTER_Z 					= -600.0f;
	private const float CAM_LENGTH						= 600.0f;
	private const float CAM_LENGTH_MENU					= 600.0f;
	private const float CAM_SMOOTHING_IN 				= 0.225f;
	private const float CAM_SMOOTHING_OUT 				= 0.775f;
	private const float CAM_SMOOTHING_IN_MENU 			= 0.05f;
	private const float CAM_SMOOTHING_OUT_MENU 			= 0.95f;
	private const float CAM_IOS_OFFSET 					= -3.0f;

	private static Vector3 CAM_OFFSET 					= new Vector3(640.0f, -360.0f, 0.0f);

	public GameObject camera_object;
	public Camera camera;
	public Vector3 cam_position;
	public Vector3 cam_position_final;
	public Vector3 cam_focus;
	public Vector3 cam_focus_final;
	public Quaternion cam_rotation;
	public float camera_menu_game;
	public float camera_slide = 1.0f;
	public float default_fov = 65.0f;
	/// <summary>
	/// Static, so these values are shared by every instance; SetCameraCraziness writes them.
	/// </summary>
	public static float camera_craziness = 1.5f;
	public static float camera_craziness_x = 1.5f;
	public static float camera_craziness_menu = 1.0f;

	/// <summary>
	/// The in and out weights sum to 1 at both ends of the lerp, so a smoothed value settles
	/// exactly on its target.
	/// </summary>
	public float camera_smooth_in = CAM_SMOOTHING_IN_MENU;
	public float camera_smooth_out = CAM_SMOOTHING_OUT_MENU;

	public void Init(float ratio, Camera ovrly) {
		// GameObject.Find returns null when no object has this name, and the GetComponent call
		// then throws.
		camera_object = GameObject.Find("Main Camera");
		camera = camera_object.GetComponent<Camera>();
		// At 16:9 the fov is 60 and the slide is 1. At 4:3 the fov is 60 × √1.333 ≈ 69.3 and the
		// slide is 1.333² ≈ 1.78.
		default_fov = 60.0f*Mathf.Sqrt(CameraBloom.DEFAULT_RATIO/ratio);
		camera.fov = default_fov;
		camera_slide = CameraBloom.DEFAULT_RATIO/ratio * (CameraBloom.DEFAULT_RATIO/ratio);
		cam_position = cam_position_final = camera.transform.position;
		cam_rotation = camera.transform.rotation;
		overlay = ovrly;
		overlay_pos	= overlay.transform.position;
		overlay_rot = overlay.transform.rotation;
	}

	//Game uses separate settings to accomodate being set inside a menu
	public void SetCameraCraziness(float game, float menu) {
		camera_craziness = game;
		// Horizontal strength grows more slowly than the game value: 0 gives 0.5, and 1.5 gives
		// 1.5.
		camera_craziness_x = 0.5f + game*0.66667f;
		camera_craziness_menu = menu;
	}

	public void UpdateCamera(Vector2 position, Vector2 shake) {
		// Adds the frame time, so the blend from menu smoothing to play smoothing takes one
		// second.
		camera_menu_game 					= Mathf.Min(1.0f, camera_menu_game+Time.deltaTime);
		camera_smooth_in					= Mathf.Lerp(CAM_SMOOTHING_IN_MENU, CAM_SMOOTHING_IN, camera_menu_game);
		camera_smooth_out					= Mathf.Lerp(CAM_SMOOTHING_OUT_MENU, CAM_SMOOTHING_OUT, camera_menu_game);
		// Shake is added each frame and then decays by smooth_out, giving a short jolt that
		// settles back.
		cam_focus.x 				= shake.x * 0.5f + cam_focus.x * camera_smooth_out + 
			(CAM_CENTER_X - position.x) * -0.15f * camera_slide * camera_craziness_x * camera_smooth_in;
		cam_focus.y 				= shake.y * 0.5f + cam_focus.y * camera_smooth_out + 
			(CAM_CENTER_Y - position.y) * 0.15f 	* camera_craziness 		* camera_smooth_in;
		cam_focus.z					= 0.0f;


		cam_position.x 				= (CAM_CENTER_X - position.x) * -0.15f * camera_craziness_x * camera_slide;
		cam_position.y 				= (CAM_CENTER_Y - position.y) * 0.6f 	* camera_craziness;
		cam_position.z 				= CAM_CENTER_Z + 0.2f * camera_craziness * Mathf.Abs(CAM_CENTER_Y - position.y);
		//Normalize the camera vector and then stretch it out based on craziness
		//This ensures the camera is always the same distance away
		//Keep x component (left and right) unnormalized though
		float cam_x = cam_position.x;
		cam_position.x = 0.0f;
		cam_position.Normalize();
		cam_position.x = cam_x;
		cam_position.y *= (560.0f - 10.0f*camera_craziness);
		cam_position.z *= (560.0f - 10.0f*camera_craziness);

		cam_position_final.x 		= cam_position_final.x*(camera_smooth_out) + (cam_position.x * (camera_smooth_in)); 
		cam_position_final.y 		= cam_position_final.y*(camera_smooth_out) + (cam_position.y * (camera_smooth_in)); 
		cam_position_final.z 		= cam_position_final.z*(camera_smooth_out) + (cam_position.z * (camera_smooth_in));

		// Focus x was already smoothed above, so it is copied without a second blend.
		cam_focus_final.x			= cam_focus.x;
		cam_focus_final.y			= cam_focus_final.y*(camera_smooth_out) + (cam_focus.y * (camera_smooth_in)); 
		cam_focus_final.z			= cam_focus_final.z*(camera_smooth_out) + (cam_focus.z * (camera_smooth_in));


		//Go ever-so-slightly angled downwards above the median line, to compensate for 
		//parallax making things look more skewed at the top. A little hacky.
		float camera_angle_offset	= 0.0f;
		// For example, a position.y of 460 gives an extra offset of 3.5, so both focus and
		// position drop by 6.5.
		if(position.y > CAM_CENTER_Y) {
			camera_angle_offset 	= (position.y - CAM_CENTER_Y)*0.035f;
		}
		cam_focus_final.y 			+= (CAM_IOS_OFFSET - camera_angle_offset);
		cam_position_final.y 		+= (CAM_IOS_OFFSET - camera_angle_offset);

		//Create camera rotation
		Vector3 target_direction 	= cam_focus_final - cam_position_final;
		// The direction is taken before CAM_OFFSET is added to the position, so the offset moves
		// the camera without changing where it points.
		cam_rotation				= Quaternion.LookRotation(target_direction);

		//Actually move the camera, finally.
		camera.transform.position 	= cam_position_final+CAM_OFFSET;
		camera.transform.rotation 	= cam_rotation;
		camera.fov					= default_fov;
	}

	//Uses different settings to keep it afloat
	public void UpdateCameraMenu(Vector2 position) {
		// Resetting to 0 selects menu smoothing here and makes the next UpdateCamera ramp up from
		// the start.
		camera_menu_game 					= 0;
		camera_smooth_in					= Mathf.Lerp(CAM_SMOOTHING_IN_MENU, CAM_SMOOTHING_IN, camera_menu_game);
		camera_smooth_out					= Mathf.Lerp(CAM_SMOOTHING_OUT_MENU, CAM_SMOOTHING_OUT, camera_menu_game);
		cam_focus.x 				= cam_focus.x*(camera_smooth_out) + (CAM_CENTER_X - position.x) * 
			-0.15f 	* camera_craziness_menu	* 	camera_smooth_in; 
		cam_focus.y 				= cam_focus.y*(camera_smooth_out) + (CAM_CENTER_Y - position.y) * 
			0.12f 	* camera_craziness_menu * 	camera_smooth_in;
		cam_focus.z = 0.0f;

		cam_position.x 				= (CAM_CENTER_X - position.x) * -0.5f 	* camera_craziness_menu;
		cam_position.y 				= (CAM_CENTER_Y - position.y) * 0.12f 	* camera_craziness_menu;
		// Depth grows with horizontal distance from the center, whereas play mode uses vertical
		// distance.
		cam_position.z 				= CAM_CENTER_Z + 0.3f * camera_craziness_menu * Mathf.Abs(CAM_CENTER_X - position.x);
		//Normalize the camera vector and then stretch it out based on craziness
		//This ensures the camera is always the same distance away
		//Keep y component unnormalized though
		float cam_y = cam_position.y;
		cam_position.y = 0.0f;
		cam_position.Normalize();
		cam_position.y = cam_y;
		cam_position.x *= (CAM_LENGTH_MENU - 15.0f*camera_craziness_menu);
		cam_position.z *= (CAM_LENGTH_MENU - 15.0f*camera_craziness_menu);

		cam_position_final.x 		= cam_position_final.x*(camera_smooth_out) + (cam_position.x * (camera_smooth_in)); 
		cam_position_final.y 		= cam_position_final.y*(camera_smooth_out) + (cam_position.y * (camera_smooth_in)); 
		cam_position_final.z 		= cam_position_final.z*(camera_smooth_out) + (cam_position.z * (camera_smooth_in));

		// Unlike play mode, focus x is blended a second time here, so menu pans lag more.
		cam_focus_final.x			= cam_focus_final.x*(camera_smooth_out) + (cam_focus.x * (camera_smooth_in)); 
		cam_focus_final.y			= cam_focus_final.y*(camera_smooth_out) + (cam_focus.y * (camera_smooth_in)); 
		cam_focus_final.z			= cam_focus_final.z*(camera_smooth_out) + (cam_focus.z * (camera_smooth_in));


		//Create camera rotation
		Vector3 target_direction 	= cam_focus_final - cam_position_final;
		cam_rotation				= Quaternion.LookRotation(target_direction);

		//Actually move the camera, finally.
		camera.transform.position 	= cam_position_final+CAM_OFFSET;
		camera.transform.rotation 	= cam_rotation;
		camera.fov					= default_fov;
	}

	public void SetCameraBG(Color c) {
		camera.backgroundColor = c;
	}
}
