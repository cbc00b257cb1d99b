// A plain stand-in for the Unity engine's application services (Time, Screen, SleepTimeout,
// SystemInfo, Application, RuntimePlatform, Debug), written for this project. The host program
// sets the clock and the screen size.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; set; } = 1f / 60f;
		public static float time { get; set; }
		public static float timeSinceLevelLoad { get; set; }
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
		public static float dpi { get; set; } = 96f;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class SystemInfo
	{
		// This machine's memory in megabytes.
		public static int systemMemorySize
		{
			get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); }
		}
	}

	public enum RuntimePlatform
	{
		WindowsPlayer = 2,
		Android = 11
	}

	public static class Application
	{
		private static string persistent_data_path;

		public static bool isEditor
		{
			get { return false; }
		}

		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		public static int targetFrameRate { get; set; }

		// Set by Quit; the host program reads it and stops.
		public static bool quitRequested { get; set; }

		// $PERSISTENT_DATA_PATH if set, else a "Ralvelia" folder in the user's local application
		// data; created on first read.
		public static string persistentDataPath
		{
			get
			{
				if (persistent_data_path == null) {
					persistent_data_path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
					if (string.IsNullOrEmpty(persistent_data_path)) {
						persistent_data_path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Ralvelia");
					}
				}
				Directory.CreateDirectory(persistent_data_path);
				return persistent_data_path;
			}
			set { persistent_data_path = value; }
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL: " + url);
		}

		public static void Quit()
		{
			quitRequested = true;
		}

		public static void CaptureScreenshot(string filename, int superSize)
		{
			// Nothing is rendered, so there is no picture to save.
		}
	}

	public static class Debug
	{
		public static bool isDebugBuild
		{
			get { return false; }
		}

		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}
	}
}
