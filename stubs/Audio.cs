// A plain stand-in for the Unity engine's sound (AudioSource, AudioClip, AudioLowPassFilter),
// written for this project. It is a sound device: settings are kept, nothing is played.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		// Seconds; set by the host program.
		public float length { get; set; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public float time { get; set; }
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
			time = 0f;
		}

		public void Pause()
		{
			isPlaying = false;
		}

		// As in the engine: a temporary object plays the clip and is removed after its length.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			GameObject obj = new GameObject("One shot audio");
			obj.transform.position = position;
			AudioSource source = obj.AddComponent<AudioSource>();
			source.clip = clip;
			source.volume = volume;
			source.Play();
			Destroy(obj, clip.length);
		}
	}

	public class AudioLowPassFilter : Behaviour
	{
		public float cutoffFrequency { get; set; } = 5000f;
		public float lowpassResonaceQ { get; set; } = 1f;
	}
}
