// The engine's part, which Unity plays in the shipped game: it makes the scene objects that the game looks up
// by name, runs the frames and feeds the input typed on standard input, one command a line (see README.md).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Ralvelia;

public class Host {
	public const float FRAME_TIME = 1.0f / 60.0f;
	private const BindingFlags ANY = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	public UnityManager manager;
	public PopupManager popup;
	public RGame game;
	public AudioLayer audio;
	public int frame_count;

	private static List<GameObject> scene = new List<GameObject>();

	public Host() {
		Screen.width = 1280;
		Screen.height = 720;
		Time.time = 0.0f;
		Time.timeSinceLevelLoad = 0.0f;
		// The phone lies level in landscape until a `tilt` command.
		Input.acceleration = Vector3.zero;
		Input.deviceOrientation = DeviceOrientation.LandscapeLeft;
		Application.quitRequested = false;
		foreach (GameObject old in scene) {
			UnityEngine.Object.Destroy(old);
		}
		scene.Clear();

		GameObject audio_object = NewObject("AudioLayer");
		audio = audio_object.AddComponent<AudioLayer>();
		for (int i = 0; i < audio.sound_effects.Length; i++) {
			audio.sound_effects[i] = new AudioClip();
		}
		for (int i = 0; i < audio.music_clips.Length; i++) {
			audio.music_clips[i] = new AudioClip();
		}
		NewCamera("Overlay Camera");
		NewCamera("Main Camera");
		NewRenderLayer("RenderLayerBase");
		NewRenderLayer("RenderLayerUI");
		popup = NewObject("PopupManager").AddComponent<PopupManager>();
		popup.bg_tex = new Texture2D();
		popup.x_tex = new Texture2D();
		popup.skin = new GUISkin();

		// The input plane spans the arena: x 0..1280, y -720..0 (the game negates y), at z = 0.
		GameObject game_object = NewObject("UnityManager");
		game_object.transform.position = new Vector3(640.0f, -360.0f, 0.0f);
		game_object.AddComponent<BoxCollider>().size = new Vector3(1280.0f, 720.0f, 0.0f);
		manager = game_object.AddComponent<UnityManager>();

		Call(manager, "Awake");
		popup.Start();
		game = (RGame)typeof(UnityManager).GetField("game", ANY).GetValue(manager);
		// The overlay camera shows the overlay bounds across the whole screen, as the game reads a finger on its
		// slider: a fraction of the screen's width is that fraction of the overlay's width (RGame.ControlOptions.cs, UpdateDynamicSlider).
		Camera overlay = manager.overlay_camera;
		overlay.transform.position = new Vector3((game.OVERLAY_LEFT + game.OVERLAY_RIGHT) * 0.5f, -(game.OVERLAY_TOP + game.OVERLAY_BOTTOM) * 0.5f,
			-(game.OVERLAY_BOTTOM - game.OVERLAY_TOP) * 0.5f * Mathf.Sqrt(3.0f));
		overlay.aspect = (game.OVERLAY_RIGHT - game.OVERLAY_LEFT) / (game.OVERLAY_BOTTOM - game.OVERLAY_TOP);
	}

	private static GameObject NewObject(string name) {
		GameObject obj = new GameObject(name);
		scene.Add(obj);
		return obj;
	}

	private static void NewRenderLayer(string name) {
		GameObject obj = NewObject(name);
		obj.AddComponent<MeshFilter>();
		obj.AddComponent<RenderLayer>();
	}

	private static void NewCamera(string name) {
		GameObject camera_object = NewObject(name);
		camera_object.transform.position = new Vector3(640.0f, -360.0f, -600.0f);
		camera_object.AddComponent<Camera>();
	}

	private static void Call(object target, string method) {
		target.GetType().GetMethod(method, ANY, null, Type.EmptyTypes, null).Invoke(target, null);
	}

	public void Frame() {
		Time.deltaTime = FRAME_TIME;
		Time.time += FRAME_TIME;
		Time.timeSinceLevelLoad += FRAME_TIME;
		Call(manager, "Update");
		Call(manager, "LateUpdate");
		manager.OnGUI();
		popup.OnGUI();
		Input.EndFrame();
		frame_count++;
	}

	public void Frames(int n) {
		for (int i = 0; i < n && !Application.quitRequested; i++) {
			Frame();
		}
	}

	// A game point (the coordinates of menu_rect and the UI elements) as a screen point of the main camera.
	public Vector3 ScreenPoint(float x, float y) {
		return Camera.main.WorldToScreenPoint(new Vector3(x, -y, 0.0f));
	}

	// Mouse button 0 pressed for one frame, then released; the menu camera drifts, so the point is aimed anew each frame.
	public void Click(Func<Vector3> screen) {
		Input.mousePosition = screen();
		Input.SetMouseButton(0, true);
		Frame();
		Input.mousePosition = screen();
		Input.SetMouseButton(0, false);
		Frame();
	}

	// Where a finger lands: in play (not paused) on the on-screen controls, which the overlay camera draws;
	// elsewhere as ScreenPoint.
	public Vector3 TouchPoint(float x, float y) {
		if (game.game_state == GameState.GS_GAMEPLAY && !game.paused) {
			return manager.overlay_camera.WorldToScreenPoint(new Vector3(x, -y, 0.0f));
		}
		return ScreenPoint(x, y);
	}

	public void Tap(float x, float y) {
		Click(() => ScreenPoint(x, y));
	}

	public void Hold(KeyCode key, int frames) {
		Input.SetKey(key, true);
		Frames(frames);
		Input.SetKey(key, false);
		Frame();
	}

	// One finger held at game point X,Y for N frames (the hold actions).
	public void Touch(float x, float y, int frames) {
		Swipe(x, y, x, y, frames);
	}

	// One finger dragged from game point X1,Y1 to X2,Y2 over N frames, then lifted (the chapter select's page swipe).
	public void Swipe(float x1, float y1, float x2, float y2, int frames) {
		Touch t = new Touch();
		for (int i = 0; i <= frames; i++) {
			t.position = TouchPoint(x1 + (x2 - x1) * i / frames, y1 + (y2 - y1) * i / frames);
			t.phase = (i == 0 ? TouchPhase.Began : TouchPhase.Moved);
			Input.SetTouches(new Touch[] { t });
			Frame();
		}
		t.phase = TouchPhase.Ended;
		Input.SetTouches(new Touch[] { t });
		Frame();
		Input.SetTouches(new Touch[0]);
		Frame();
	}

	public string Show() {
		StringWriter w = new StringWriter();
		w.WriteLine("state " + game.game_state + " sub " + game.sub_state + " wave " + game.wave_num + " score " + game.score_total
			+ " vp " + game.victory_points + " music " + (audio.current_track < 0 ? "-" : audio.GetTrackName(audio.current_track)));
		if (game.game_state == GameState.GS_GAMEPLAY) {
			// What gameplay draws but no UI element carries: the ship, its upgrades, and the counts on the field.
			Player p = game.player_manager.player[0];
			w.WriteLine("  ship (" + p.position.x.ToString("0") + "," + p.position.y.ToString("0") + ")" + (p.alive ? "" : " destroyed")
				+ " health " + p.health + " segments " + p.segments_full + " upgrades " + string.Join(",", p.upgrade) + " points " + p.upgrade_points
				+ " | enemies " + game.enemy_manager.num_enemies + " shots " + game.projectile_manager.num_player_projectiles + "/" + game.projectile_manager.num_enemy_projectiles
				+ " items " + game.item_manager.num_items + (game.paused ? " | paused" : ""));
			w.WriteLine("  controls" + Controls());
		}
		for (int layer = 0; layer < game.ui_manager.Length; layer++) {
			foreach (UIElement e in game.ui_manager[layer].ui_element) {
				if (e == null || !e.alive) continue;
				w.Write("  " + layer + " " + e.type + " (" + e.position.x.ToString("0") + "," + e.position.y.ToString("0") + ")");
				foreach (string s in new string[] { e.display_string, e.display_string2, e.display_string3, e.display_string4 }) {
					if (!string.IsNullOrEmpty(s)) w.Write(" | " + s);
				}
				w.WriteLine(e.alpha > 0.0f ? "" : " (hidden)");
			}
		}
		if (PopupManager.SHOW_POPUP) w.WriteLine("  news popup");
		return w.ToString();
	}

	// The on-screen controls of the chosen layout, as the game draws them (RGame.Drawing.cs): index, centre, size, held.
	private string Controls() {
		string s = "";
		for (int i = 0; i < game.buttons.Length; i++) {
			bool shown = (i < 2 ? !game.tilt_movement : i == 3 || (i == 5 && game.double_button_super)
				|| (!game.touch_button && (i == 2 || (i == 4 && game.double_button_warp))));
			if (!shown) continue;
			s += " | " + i + " (" + game.buttons_center[i].x.ToString("0") + "," + game.buttons_center[i].y.ToString("0") + ") "
				+ (i < 2 && game.touch_movement ? "slider" : game.buttons[i].width.ToString("0") + "x" + game.buttons[i].height.ToString("0"))
				+ (game.buttons_active[i] > 0 ? " held" : "");
		}
		return s + " | pause (" + game.pause_center.x.ToString("0") + "," + game.pause_center.y.ToString("0") + ") "
			+ game.pause_button.width.ToString("0") + "x" + game.pause_button.height.ToString("0") + (game.pause_active > 0 ? " held" : "");
	}

	// Runs one command; false once the program is to end.
	public bool Command(string line, TextWriter output) {
		string[] a = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0) return true;
		switch (a[0]) {
			case "frames": Frames(int.Parse(a[1])); break;
			case "tap": Tap(float.Parse(a[1]), float.Parse(a[2])); break;
			case "click": Click(() => new Vector3(float.Parse(a[1]), Screen.height - float.Parse(a[2]), 0.0f)); break;
			case "key": Hold((KeyCode)Enum.Parse(typeof(KeyCode), a[1]), 1); break;
			case "hold": Hold((KeyCode)Enum.Parse(typeof(KeyCode), a[1]), int.Parse(a[2])); break;
			case "touch": Touch(float.Parse(a[1]), float.Parse(a[2]), int.Parse(a[3])); break;
			case "swipe": Swipe(float.Parse(a[1]), float.Parse(a[2]), float.Parse(a[3]), float.Parse(a[4]), int.Parse(a[5])); break;
			case "tilt": Input.acceleration = new Vector3(float.Parse(a[1]), 0.0f, 0.0f); break;
			case "show": output.Write(Show()); break;
			case "quit": return false;
			default: output.WriteLine("unknown command: " + a[0]); break;
		}
		return !Application.quitRequested;
	}

	public void Quit() {
		manager.OnApplicationQuit();
	}

	public static void Main(string[] args) {
		// $RELEASE_URL (a URL or folder) stands in for the game's release folder: the more-games list and the news.
		string release = Environment.GetEnvironmentVariable("RELEASE_URL");
		if (!string.IsNullOrEmpty(release)) {
			MoreGames.release_file_url = release + "/MoreGamesData.txt";
			MoreGames.news_file_url = release + "/NewsData.txt";
			MoreGames.news_texture_url = release + "/NewsImage.png";
		}
		Host host = new Host();
		string line;
		while ((line = Console.ReadLine()) != null && host.Command(line, Console.Out)) {
		}
		host.Quit();
	}
}
