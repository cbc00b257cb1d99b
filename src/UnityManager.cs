/*
 * Scene entry component. In Awake it classifies the device, then sets up audio, cameras, bloom,
 * the RGame instance and two render layers. Each frame, Update advances the game, and LateUpdate
 * has it draw and then copies its arrays into the layer meshes. It also saves stats on quit or
 * pause and keeps a five-line debug log.
 */
using UnityEngine;
using Ralvelia;

public class UnityManager : MonoBehaviour {

	private RGame game;

	public GameObject render_layer;
	public RenderLayer render_layer_script;

	public GameObject render_layer_ui;
	public RenderLayer render_layer_ui_script;

	public GameObject audio_layer;
	public AudioLayer audio_layer_script;

	public Camera overlay_camera;
	public Camera main_camera;

	public CameraBloom bloom;
	public BoxCollider box;

	public static bool iphone5 = false;
	public bool ipad;
	public static bool tablet = false;
	public string resolution;
	public int ipowerful = 3;

	public static string[] debug_strings = {"","","","",""};
	public static bool debug_overlay = false;

	public bool first_time = true;

	void Awake () {
		Application.targetFrameRate = 60;
		StartGame();
	}

	// Use this for initialization
	void StartGame () {

		int mem = SystemInfo.systemMemorySize;
		// Screen.dpi is 0 when unknown, so it is floored at 128; a 1280 px wide screen then counts
		// as 10 inches wide, which makes it a tablet.
		float dpi = Mathf.Max(128f,Screen.dpi);
		float wid = Screen.width;
		float hei = Screen.height;

		float wi = wid/dpi;
		float hi = hei/dpi;

		Debug.Log("MEM: " + mem.ToString() + " WI / HI - DPI: " + wi.ToString() + " / " + hi.ToString() + " - " + dpi.ToString() );
		if( wi > 6.5f ) {
			tablet = true;
		}
		else {
			tablet = false;
		}
		
		// trying to determine "OK" screen sizes here
		float rr = ((float)Screen.width) / ((float)Screen.height);
		// Width over height picks the layout: 1024x768 gives 1.33 and the ipad ratio of 1.36,
		// while 1920x1080 gives 1.78, which sets iphone5 and a ratio of 1.53.
		if( rr < 1.4f ) {
			ipad = true;
		}
		else {
			ipad = false;
			// if we're wider than 1.7:1 we're probably an iPhone5
			if( rr > 1.7f ) {
				iphone5 = true;
			}
		}

		if( !Application.isEditor ) {
			Moga_Input.RegisterMogaController();
		}

		// System memory in MB sets ipowerful: over 600 gives 3, over 300 gives 2, anything else 1;
		// the editor always uses 2.
		if( mem > 600 ) {
			ipowerful = 3;
		}
		else if( mem > 300 ) {
			ipowerful = 2;
		}
		else {
			ipowerful = 1;
		}
		if( Application.isEditor ) {
			ipowerful = 2;
		}

		if( !Application.isEditor ) {
			ImmersiveMode.AddCurrentActivity();
		}

		float screen_ratio = ( ipad ? 1.36f: (iphone5 ? 1.53f: 1.5f) );

		box = GetComponent<BoxCollider>();
		audio_layer = GameObject.Find("AudioLayer");
		audio_layer_script = audio_layer.GetComponent<AudioLayer>();
		audio_layer_script.InitAudio();

		overlay_camera = GameObject.Find("Overlay Camera").GetComponent<Camera>();
		main_camera = GameObject.Find("Main Camera").GetComponent<Camera>();

		// INIT User / Game data
		bloom = new CameraBloom();
		bloom.Init( screen_ratio, overlay_camera);

		game = new RGame(this);
		game.Initialize();
		game.InitAtlasUVs();

		render_layer = GameObject.Find("RenderLayerBase");
		render_layer_script = render_layer.GetComponent<RenderLayer>();
		render_layer_script.InitRenderLayer(500);
		render_layer_ui = GameObject.Find("RenderLayerUI");
		render_layer_ui_script = render_layer_ui.GetComponent<RenderLayer>();
		render_layer_ui_script.InitRenderLayer(1000);

		game.InitXArrays();
		render_layer_script.InitializeArrays(game.vertices, game.UVs,game.colors, game.triIndices);
		render_layer_ui_script.InitializeArrays(game.u_vertices, game.u_UVs,game.u_colors, game.u_triIndices);
	}

	void Update () {
		game.Update();
		// Each frame the bounds become a 1000-unit cube around bloom.cam_position, which Unity
		// then uses to cull the meshes.
		render_layer_script.mesh.bounds = new Bounds(bloom.cam_position,Vector3.one*1000);
		render_layer_ui_script.mesh.bounds = new Bounds(bloom.cam_position,Vector3.one*1000);
	}


	void LateUpdate() {
		game.Draw();
		
		// Triangles are reassigned only when the game reports meshReset; clearing first lets the
		// vertex count change without clashing with the old indices.
		if( game.meshReset ) {
			render_layer_script.mesh.Clear();
		}
		render_layer_script.mesh.vertices = game.b_vertices;
		render_layer_script.mesh.uv = game.b_UVs;
		render_layer_script.mesh.colors = game.b_colors;
		
		if( game.meshReset ) {
			render_layer_script.mesh.triangles = game.b_triIndices;
		}


		// The UI triangles are set once, on the first LateUpdate, and later frames only refresh
		// vertices, UVs and colours, so the UI arrays must keep their length.
		if( first_time ) {
			render_layer_ui_script.mesh.Clear();
		}
		render_layer_ui_script.mesh.vertices = game.u_vertices;
		render_layer_ui_script.mesh.uv = game.u_UVs;
		render_layer_ui_script.mesh.colors = game.u_colors;

		if( first_time ) {
			render_layer_ui_script.mesh.triangles = game.u_triIndices;
			first_time = false;
		}

	}

	public void OnApplicationQuit() {
		game.SaveStats();
	}
	public void OnApplicationPause() {
		// Play is paused only during gameplay, but stats are saved in every state.
		if( game.game_state == GameState.GS_GAMEPLAY ) {
			game.paused = true;
		}
		game.SaveStats();

	}
	
	public void OnGUI() {
		if( debug_overlay ) {
			GUI.skin.label.normal.textColor = Color.yellow;
			for( int i=0; i < debug_strings.Length; ++i ) {
				GUILayout.Label(debug_strings[i]);
			}
		}
	}

	/// <summary>
	/// With the overlay on, the newest message goes to slot 0 and the oldest of the five drops off;
	/// otherwise it is logged only in the editor.
	/// </summary>
	public static void DebugOut(string s) {
		if( debug_overlay ) {
			for( int i=(debug_strings.Length-1); i > 0; --i ) {
				debug_strings[i] = debug_strings[i-1];
			}
			debug_strings[0] = s;
		}
		else if( Application.isEditor ) {
			Debug.Log("==DEBUG OUT== " + s );
		}
	}
}
