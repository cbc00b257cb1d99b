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
		Time.timeSinceLevelLoad = 0.0f;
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

	public void Tap(float x, float y) {
		Click(() => ScreenPoint(x, y));
	}

	public void Hold(KeyCode key, int frames) {
		Input.SetKey(key, true);
		Frames(frames);
		Input.SetKey(key, false);
		Frame();
	}

	public void Touch(float x, float y, int frames) {
		Touch t = new Touch();
		t.position = ScreenPoint(x, y);
		for (int i = 0; i < frames; i++) {
			t.phase = (i == 0 ? TouchPhase.Began : TouchPhase.Stationary);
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
		for (int layer = 0; layer < game.ui_manager.Length; layer++) {
			foreach (UIElement e in game.ui_manager[layer].ui_element) {
				if (e == null || !e.alive) continue;
				w.Write("  " + layer + " " + e.type + " (" + e.position.x.ToString("0") + "," + e.position.y.ToString("0") + ")");
				foreach (string s in new string[] { e.display_string, e.display_string2, e.display_string3, e.display_string4 }) {
					if (!string.IsNullOrEmpty(s)) w.Write(" | " + s);
				}
				w.WriteLine();
			}
		}
		return w.ToString();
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
		Host host = new Host();
		string line;
		while ((line = Console.ReadLine()) != null && host.Command(line, Console.Out)) {
		}
		host.Quit();
	}
}
