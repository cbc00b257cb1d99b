// A plain stand-in for the Unity engine's Input (with Touch, TouchPhase, DeviceOrientation and
// KeyCode), written for this project. The host program sets the state of keys, mouse, touches
// and sensors, and calls EndFrame after each frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		private static HashSet<KeyCode> keys_held = new HashSet<KeyCode>();
		private static HashSet<KeyCode> keys_prev = new HashSet<KeyCode>();
		private static HashSet<int> buttons_held = new HashSet<int>();
		private static HashSet<int> buttons_prev = new HashSet<int>();
		private static Touch[] touches = new Touch[0];

		/// <summary>
		/// Settable here; in Unity, mousePosition, acceleration and deviceOrientation are read-only
		/// and come from the device.
		/// </summary>
		public static Vector3 mousePosition { get; set; }
		public static Vector3 acceleration { get; set; }
		public static DeviceOrientation deviceOrientation { get; set; }

		public static int touchCount
		{
			get { return touches.Length; }
		}

		public static void SetKey(KeyCode key, bool held)
		{
			if (held) keys_held.Add(key);
			else keys_held.Remove(key);
		}

		public static void SetMouseButton(int button, bool held)
		{
			if (held) buttons_held.Add(button);
			else buttons_held.Remove(button);
		}

		public static void SetTouches(Touch[] touches)
		{
			Input.touches = touches;
		}

		// What is held now is what the next frame's Down/Up queries compare against.
		public static void EndFrame()
		{
			keys_prev = new HashSet<KeyCode>(keys_held);
			buttons_prev = new HashSet<int>(buttons_held);
		}

		public static bool GetKey(KeyCode key)
		{
			return keys_held.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keys_held.Contains(key) && !keys_prev.Contains(key);
		}

		public static bool GetMouseButton(int button)
		{
			return buttons_held.Contains(button);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return buttons_held.Contains(button) && !buttons_prev.Contains(button);
		}

		public static bool GetMouseButtonUp(int button)
		{
			return !buttons_held.Contains(button) && buttons_prev.Contains(button);
		}

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		// "Horizontal" and "Vertical" read the arrow keys: -1, 0 or 1.
		public static float GetAxisRaw(string axisName)
		{
			KeyCode plus, minus;
			if (axisName == "Horizontal") {
				plus = KeyCode.RightArrow;
				minus = KeyCode.LeftArrow;
			} else if (axisName == "Vertical") {
				plus = KeyCode.UpArrow;
				minus = KeyCode.DownArrow;
			} else {
				throw new ArgumentException("Input Axis " + axisName + " is not setup.");
			}
			return (GetKey(plus) ? 1f : 0f) - (GetKey(minus) ? 1f : 0f);
		}
	}

	/// <summary>
	/// Unity's Touch also carries a finger id, delta position, tap count and more; this stub keeps
	/// only position and phase.
	/// </summary>
	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}

	/// <summary>
	/// Unity's enum also has Portrait, PortraitUpsideDown, FaceUp and FaceDown; the values kept
	/// here match Unity's numbering.
	/// </summary>
	public enum DeviceOrientation
	{
		Unknown = 0,
		LandscapeLeft = 3,
		LandscapeRight = 4
	}

	/// <summary>
	/// Only a few of Unity's key codes are declared, with Unity's numbers.
	/// </summary>
	public enum KeyCode
	{
		None = 0,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		A = 97,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		RightShift = 303,
		LeftShift = 304,
		RightControl = 305,
		LeftControl = 306,
		JoystickButton0 = 330,
		JoystickButton1 = 331,
		JoystickButton2 = 332,
		JoystickButton3 = 333,
		JoystickButton4 = 334,
		JoystickButton5 = 335,
		JoystickButton6 = 336,
		JoystickButton7 = 337,
		JoystickButton8 = 338,
		JoystickButton9 = 339,
		JoystickButton10 = 340,
		JoystickButton11 = 341,
		JoystickButton12 = 342,
		JoystickButton13 = 343,
		JoystickButton14 = 344,
		JoystickButton15 = 345,
		JoystickButton16 = 346,
		JoystickButton17 = 347,
		JoystickButton18 = 348,
		JoystickButton19 = 349
	}
}
